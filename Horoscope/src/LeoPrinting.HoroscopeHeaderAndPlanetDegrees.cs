/*
 * Builds two print blocks for a page of the LeoPrinting control. The first is a three-row header
 * with the chart's name, birth date, time, city, latitude, longitude and zone. The second is a
 * table of ten planets with retrograde and combust marks, degree, sign and nakshatra. Both methods
 * compute scale factors from the page size, derive a label font size and a value font size from
 * the smaller factor, and add a Grid positioned by its Margin to Page. Before building, each
 * copies GlobalFunction.ActiveSet into a local SetClass snapshot and switches to the chart stored
 * under MonthOffset + 1 when one exists. At the end each clears GlobalFunction.ActiveSet and
 * rebuilds WorkingSet from that snapshot.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;

using DallaRa;

namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPrinting.xaml
	/// </summary>
	public sealed partial class LeoPrinting : UserControl
	{
		#region method to Add a heading Header with user and other astro details
		/// <summary>
		/// Lays out the header as three Viewbox rows in one single-column Grid. Row 0 holds the
		/// name, row 1 the date, time and city, and row 2 the latitude, longitude and zone, each
		/// followed by a direction word. Labels come from language resources and values come from
		/// the selected chart. The Grid is added to Page and WorkingSet is rebuilt from the
		/// snapshot before returning.
		/// </summary>
		private void BuildHoroscopeHeader(Double left, Double right, Double top, Double bottom, Double pWidth, Double pHeight)
		{
			Double x1 = left, x2 = right, x3 = bottom;
			// initialize
			BaseOffset = 0;
			// ComputeScale runs first with the page size, ahead of every read of ScaleHorizontal,
			// ScaleVertical, ScaleX and ScaleY below.
			ComputeScale(pWidth, pHeight);
			Double XPos = ScaleHorizontal(x1);
			Double YPos = ScaleVertical(top);
			// Use the smaller of the two scale factors so text fits both ways; with ScaleX 1.2 and
			// ScaleY 0.9, scaleFact1 is 0.9.
			double scaleFact1 = ScaleX;
			if (ScaleX > ScaleY)
			{
				scaleFact1 = ScaleY;
			}
			// The int cast truncates. If BaseSize plus Padding were 12 and scaleFact1 were 0.9,
			// 10.8 would become 10. SmallFontSize2 sizes the label Runs and CellFontSize sizes
			// most value Runs.
			SmallFontSize2 = (int)((BaseSize + Padding) * scaleFact1);
			CellFontSize = (int)((ValueBaseSize + Padding) * scaleFact1);
			LeoPrinting wi = this;
			// get the header labels
			string headerDetails = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Name"), ref LanguageResources)[0] + GlobalState.SegmentSeparator
		   + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0] + GlobalState.SegmentSeparator
		   + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] + GlobalState.SegmentSeparator
		   + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("City"), ref LanguageResources)[0] + GlobalState.SegmentSeparator
		   + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Latitude"), ref LanguageResources)[0] + GlobalState.SegmentSeparator
		   + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Longitude"), ref LanguageResources)[0] + GlobalState.SegmentSeparator
		   + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Zone"), ref LanguageResources)[0]);
			// Seven resource labels, each reduced to its first segment, are joined with
			// SegmentSeparator and expanded once more. The Runs below read HeaderTexts[0] through
			// [6] in the order Name, Date, Time, City, Latitude, Longitude, Zone, so the expansion
			// must yield at least seven entries.
			wi.HeaderTexts = GlobalState.ExpandTemplateSegments(headerDetails, ref LanguageResources);
			// Three rows in one column, with one Viewbox per row holding that row's text.
			Grid synthesis = new Grid();
			synthesis.RowDefinitions.Add(new RowDefinition());
			synthesis.RowDefinitions.Add(new RowDefinition());
			synthesis.RowDefinitions.Add(new RowDefinition());
			synthesis.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox header;
			// Description Panel
			header = new Viewbox();
			// Uniform stretch scales each row's text to fit its cell while keeping its
			// proportions.
			header.Stretch = Stretch.Uniform;



			// The left and top margins are converted through ScaleHorizontal and ScaleVertical, but right and bottom
			// are used as given.
			synthesis.Margin = new Thickness(XPos, YPos, right, bottom);
			// The block's size is the page size times WidthScale and HeightScale, independent of
			// the scaled left and top.
			synthesis.Width = pWidth * WidthScale;
			synthesis.Height = pHeight * HeightScale;
			synthesis.HorizontalAlignment = HorizontalAlignment.Stretch;

			// Row 0, the first Viewbox, carries the name line.
			Grid.SetRow(header, 0);
			Grid.SetColumn(header, 0);
			header.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

			header.Stretch = Stretch.Uniform;
			StackPanel textContent = new StackPanel();
			textContent.Orientation = Orientation.Horizontal;
			textContent.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			StackPanel line = new StackPanel();
			line.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			// create a line with header and user details
			// Name

			SetClass fnt = new SetClass();
			// Snapshot the current active chart into fnt before switching, so its inputs,
			// calculations and options can be restored into WorkingSet at the end.
			fnt.CopyInputVars(ref GlobalFunction.ActiveSet);
			fnt.CopyCalculations(ref GlobalFunction.ActiveSet);
			fnt.CopyAstroOptions(ref GlobalFunction.ActiveSet);
			// Chart keys are looked up one above MonthOffset. If no chart has that key, nothing is
			// switched and the header reads whatever WorkingSet and GlobalFunction.ActiveSet already
			// hold.
			if ((GlobalState.SetCharts.ContainsKey(MonthOffset + 1)))
			{
				GlobalFunction.ActiveSet = null;
				GlobalState.SelectSet(MonthOffset + 1);
				WorkingSet = null;
				WorkingSet = new SetClass();
				// After SelectSet, WorkingSet and GlobalFunction.ActiveSet both refer to
				// GlobalState.CurrentSet, so the calculation below and the values read afterwards
				// come from the selected chart.
				WorkingSet = GlobalState.CurrentSet;
				GlobalFunction.ActiveSet = WorkingSet;
				// When the selected chart's planet degrees have not been calculated, SetAstroData
				// runs on it and InitReq is cleared. The Astronomy helper is created on first use.
				if (WorkingSet.PlanetDegreeCalcFlag == false)
				{
					if (Astronomy == null)
					{
						Astronomy = new Astronomy();
					}

					Astronomy.SetAstroData();
					WorkingSet.InitReq = false;
				}
			}


			// Each line is one TextBlock of Runs: a label Run in TextFamily03, ThemeColor05 and
			// SmallFontSize2, followed by a value Run in TextFamily25 and ThemeColor10.
			TextBlock textblock = new TextBlock();
			List<Run> texts = new List<Run>();

			Run text;

			text = new Run();
			// The name label is followed by the Colon field between single spaces, while the other
			// labels end with the two-space separator instead.
			text.Text = HeaderTexts[0] + " " + Colon + " ";
			text.FontSize = SmallFontSize2;
			text.FontFamily = Fonts.TextFamily03;
			text.FontWeight = GetFontWeight(Fonts.TextStyle03);
			text.FontStyle = GetFontStyle(Fonts.TextStyle03);
			text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			texts.Add(text);
			Run Userdetail;
			Userdetail = new Run();
			Userdetail.FontFamily = Fonts.TextFamily25;
			// The name comes from GlobalFunction.ActiveSet while the other fields come from WorkingSet.
			// They are the same chart only when the switch above ran.
			Userdetail.Text = GlobalFunction.ActiveSet.Name;
			Userdetail.FontWeight = FontWeights.Bold;
			Userdetail.FontSize = CellFontSize;
			Userdetail.FontWeight = GetFontWeight(Fonts.TextStyle05);
			Userdetail.FontStyle = GetFontStyle(Fonts.TextStyle05);
			Userdetail.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			texts.Add(Userdetail);

			foreach (Run element in texts)
			{
				textblock.Inlines.Add(element);
			}



			// In row 0 the TextBlock goes into the horizontal textContent panel, which goes into
			// line, which becomes the Viewbox child.
			textContent.Children.Add(textblock);
			line.Children.Add(textContent);
			header.Child = line;
			synthesis.Children.Add(header);
			header = new Viewbox();
			header.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			header.Stretch = Stretch.Uniform;
			// The second Viewbox, in row 1, carries date, time and city.
			Grid.SetRow(header, 1);
			Grid.SetColumn(header, 0);

			//Instructions
			textContent = new StackPanel();
			textContent.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			line = new StackPanel();
			line.Orientation = Orientation.Horizontal;
			line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			textblock = new TextBlock();
			texts = new List<Run>();
			// Label date/time
			string space = "  ";
			text = new Run();
			text.Text = HeaderTexts[1] + space;
			text.FontSize = SmallFontSize2;
			text.FontFamily = Fonts.TextFamily03;
			text.FontWeight = GetFontWeight(Fonts.TextStyle03);
			text.FontStyle = GetFontStyle(Fonts.TextStyle03);
			text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			texts.Add(text);
			//
			Userdetail = new Run();
			Userdetail.FontFamily = Fonts.TextFamily25;
			// Each value Run ends with the two-space separator so the next label does not touch
			// it. The city Run, last on its line, has no separator.
			Userdetail.Text = WorkingSet.DOB.DateToStr() + space;
			Userdetail.FontSize = CellFontSize;
			Userdetail.FontWeight = GetFontWeight(Fonts.TextStyle05);
			Userdetail.FontStyle = GetFontStyle(Fonts.TextStyle05);
			Userdetail.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			texts.Add(Userdetail);
			//
			text = new Run();
			text.Text = HeaderTexts[2] + space;
			text.FontSize = SmallFontSize2;
			text.FontFamily = Fonts.TextFamily03;
			text.FontWeight = GetFontWeight(Fonts.TextStyle03);
			text.FontStyle = GetFontStyle(Fonts.TextStyle03);
			text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			texts.Add(text);
			Userdetail = new Run();
			Userdetail.FontFamily = Fonts.TextFamily25;
			Userdetail.Text = WorkingSet.TOB.TimeToStrFull() + space;
			Userdetail.FontSize = CellFontSize;
			Userdetail.FontWeight = GetFontWeight(Fonts.TextStyle05);
			Userdetail.FontStyle = GetFontStyle(Fonts.TextStyle05);
			Userdetail.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			texts.Add(Userdetail);
			//Label place
			text = new Run();
			text.Text = HeaderTexts[3] + space;
			text.FontSize = SmallFontSize2;
			text.FontFamily = Fonts.TextFamily03;
			text.FontWeight = GetFontWeight(Fonts.TextStyle03);
			text.FontStyle = GetFontStyle(Fonts.TextStyle03);
			text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			texts.Add(text);
			Userdetail = new Run();
			Userdetail.FontFamily = Fonts.TextFamily25;
			Userdetail.Text = WorkingSet.City;
			Userdetail.FontSize = CellFontSize;
			Userdetail.FontWeight = GetFontWeight(Fonts.TextStyle05);
			Userdetail.FontStyle = GetFontStyle(Fonts.TextStyle05);
			Userdetail.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			texts.Add(Userdetail);

			//Render to screen
			foreach (Run element in texts)
			{
				textblock.Inlines.Add(element);
			}
			line.Children.Add(textblock);
			// In rows 1 and 2 the TextBlock goes into the horizontal line panel and that panel
			// into textContent, the reverse of row 0's nesting.
			textContent.Children.Add(line);
			//
			header.Child = textContent;
			synthesis.Children.Add(header);

			header = new Viewbox();
			header.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			header.Stretch = Stretch.Uniform;
			// The third Viewbox, in row 2, carries the coordinates and zone, each value followed
			// by a direction word.
			Grid.SetRow(header, 2);
			Grid.SetColumn(header, 0);

			textContent = new StackPanel();
			textContent.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			line = new StackPanel();
			line.Orientation = Orientation.Horizontal;
			line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;


			// line 2

			textblock = new TextBlock();
			texts = new List<Run>();
			// Latitude
			text = new Run();
			text.Text = HeaderTexts[4] + space;
			text.FontFamily = Fonts.TextFamily03;
			text.FontWeight = GetFontWeight(Fonts.TextStyle03);
			text.FontStyle = GetFontStyle(Fonts.TextStyle03);
			text.FontSize = SmallFontSize2;
			text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			texts.Add(text);

			//GPS
			string latiStr = WorkingSet.Latitude.LatLongToStrShort();
			//Label
			Userdetail = new Run();
			Userdetail.Text = latiStr + space;
			Userdetail.FontSize = CellFontSize;
			Userdetail.FontFamily = Fonts.TextFamily25;
			Userdetail.FontWeight = GetFontWeight(Fonts.TextStyle05);
			Userdetail.FontStyle = GetFontStyle(Fonts.TextStyle05);
			Userdetail.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			texts.Add(Userdetail);
			//Direction
			string dirStr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(WorkingSet.Latitude.Direction)];
			//Label
			Userdetail = new Run();
			// dirStr is picked from the DirectionLabelsFullNm segments by the integer that
			// DirectionLbl returns for the latitude's Direction, so that value must fall within
			// the segment count. Direction words use SmallFontSize2 and TextFamily05, unlike the
			// CellFontSize value before them.
			Userdetail.Text = dirStr + space;
			Userdetail.FontSize = SmallFontSize2;
			Userdetail.FontFamily = Fonts.TextFamily05;
			Userdetail.FontWeight = GetFontWeight(Fonts.TextStyle05);
			Userdetail.FontStyle = GetFontStyle(Fonts.TextStyle05);
			Userdetail.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			texts.Add(Userdetail);

			//  Longitude
			//Title
			text = new Run();
			text.Text = HeaderTexts[5] + space;
			text.FontSize = SmallFontSize2;
			text.FontFamily = Fonts.TextFamily03;
			text.FontWeight = GetFontWeight(Fonts.TextStyle03);
			text.FontStyle = GetFontStyle(Fonts.TextStyle03);
			text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			texts.Add(text);
			string lngStr = WorkingSet.Longitude.LatLongToStrShort();
			//Label
			Userdetail = new Run();
			Userdetail.Text = lngStr + space;
			Userdetail.FontSize = CellFontSize;
			Userdetail.FontFamily = Fonts.TextFamily25;
			Userdetail.FontWeight = GetFontWeight(Fonts.TextStyle05);
			Userdetail.FontStyle = GetFontStyle(Fonts.TextStyle05);
			Userdetail.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			texts.Add(Userdetail);

			//Direction

			dirStr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(WorkingSet.Longitude.Direction)];
			//Label
			Userdetail = new Run();
			Userdetail.Text = dirStr + space;
			Userdetail.FontSize = SmallFontSize2;
			Userdetail.FontFamily = Fonts.TextFamily05;
			Userdetail.FontWeight = GetFontWeight(Fonts.TextStyle05);
			Userdetail.FontStyle = GetFontStyle(Fonts.TextStyle05);
			Userdetail.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			texts.Add(Userdetail);

			//  Timezone
			//Title
			text = new Run();
			text.Text = HeaderTexts[6] + space;
			text.FontSize = SmallFontSize2;
			text.FontFamily = Fonts.TextFamily03;
			text.FontWeight = GetFontWeight(Fonts.TextStyle03);
			text.FontStyle = GetFontStyle(Fonts.TextStyle03);
			text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			texts.Add(text);
			// The zone is formatted with the same LatLongToStrShort call as the coordinates and
			// gets its own direction word the same way.
			string zoneStr = WorkingSet.Zone.LatLongToStrShort();
			//Label
			Userdetail = new Run();
			Userdetail.Text = zoneStr + space;
			Userdetail.FontSize = CellFontSize;
			Userdetail.FontFamily = Fonts.TextFamily25;
			Userdetail.FontWeight = GetFontWeight(Fonts.TextStyle05);
			Userdetail.FontStyle = GetFontStyle(Fonts.TextStyle05);
			Userdetail.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			texts.Add(Userdetail);

			//Direction

			dirStr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(WorkingSet.Zone.Direction)];
			//Label
			Userdetail = new Run();
			Userdetail.Text = dirStr + space;
			Userdetail.FontSize = SmallFontSize2;
			Userdetail.FontFamily = Fonts.TextFamily05;
			Userdetail.FontWeight = GetFontWeight(Fonts.TextStyle05);
			Userdetail.FontStyle = GetFontStyle(Fonts.TextStyle05);
			Userdetail.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			texts.Add(Userdetail);


			foreach (Run element in texts)
			{
				textblock.Inlines.Add(element);
			}
			//renders
			line.Children.Add(textblock);
			textContent.Children.Add(line);
			//
			header.Child = textContent;
			synthesis.Children.Add(header);

			// The Grid lands on Page at the place its Margin sets; nothing else positions it.
			Page.Children.Add(synthesis);
			// clean up
			GlobalFunction.ActiveSet = null;
			WorkingSet = null;
			WorkingSet = new SetClass();
			// WorkingSet becomes a new SetClass filled from the snapshot fnt, not the object it
			// held before the call. GlobalFunction.ActiveSet stays null after return.
			WorkingSet.CopyInputVars(ref fnt);
			WorkingSet.CopyCalculations(ref fnt);
			WorkingSet.CopyAstroOptions(ref fnt);
		}
		#endregion method to Add a heading Header with user and other astro details

		#region method to Add a Planet Grid
		/// <summary>
		/// Builds a six-column table of planet positions for the chart under MonthOffset + 1. It
		/// has a heading row, then ten rows with name, retrograde mark, combust mark, degree, sign
		/// and nakshatra. Scaling, chart switching and restoring follow the same steps as
		/// BuildHoroscopeHeader.
		/// </summary>
		private void BuildPlanetDegreeTable(Double left, Double right, Double top, Double bottom, Double pWidth, Double pHeight)
		{
			Double x1 = left, x2 = right, x3 = bottom;
			// initialize
			BaseOffset = 0;
			ComputeScale(pWidth, pHeight);
			Double XPos = ScaleHorizontal(x1);
			Double YPos = ScaleVertical(top);
			// The smaller of ScaleX and ScaleY sets both font sizes, as in the header method.
			double scaleFact1 = ScaleX;
			if (ScaleX > ScaleY)
			{
				scaleFact1 = ScaleY;
			}
			SmallFontSize2 = (int)((BaseSize + Padding) * scaleFact1);
			CellFontSize = (int)((ValueBaseSize + Padding) * scaleFact1);
			// formatter turns each planet's degree into display text inside the row loop.
			CalculationHelpers formatter = new CalculationHelpers();
			// switch to the chart of this page
			SetClass fnt = new SetClass();
			fnt.CopyInputVars(ref GlobalFunction.ActiveSet);
			fnt.CopyCalculations(ref GlobalFunction.ActiveSet);
			fnt.CopyAstroOptions(ref GlobalFunction.ActiveSet);
			// The snapshot, switch and lazy SetAstroData match the header method. Without a chart
			// at MonthOffset + 1, the table reads whatever GlobalFunction.ActiveSet already holds.
			if ((GlobalState.SetCharts.ContainsKey(MonthOffset + 1)))
			{
				GlobalFunction.ActiveSet = null;
				GlobalState.SelectSet(MonthOffset + 1);
				WorkingSet = null;
				WorkingSet = new SetClass();
				WorkingSet = GlobalState.CurrentSet;
				GlobalFunction.ActiveSet = WorkingSet;
				if (WorkingSet.PlanetDegreeCalcFlag == false)
				{
					if (Astronomy == null)
					{
						Astronomy = new Astronomy();
					}

					Astronomy.SetAstroData();
					WorkingSet.InitReq = false;
				}
			}
			LeoPrinting gi = this;
			// main stack for the Planet Table
			Grid synthesis = new Grid();
			synthesis.RowDefinitions.Add(new RowDefinition());
			synthesis.ColumnDefinitions.Add(new ColumnDefinition());
			// Description Panel
			Viewbox header;
			header = new Viewbox();
			header.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			// Left and top are scaled while right and bottom are used as given, the same as in the
			// header.
			synthesis.Margin = new Thickness(XPos, YPos, right, bottom);
			synthesis.Width = pWidth * WidthScale;
			synthesis.Height = pHeight * HeightScale;
			synthesis.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			//
			Grid.SetRow(header, 0);
			Grid.SetColumn(header, 0);
			header.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			header.VerticalAlignment = VerticalAlignment.Top;
			// rasiContent is the table itself. It gets the same fixed size as the outer Grid and
			// sits in a Viewbox whose default Uniform stretch scales it to fit.
			Grid rasiContent = new Grid();
			rasiContent.VerticalAlignment = VerticalAlignment.Top;
			rasiContent.Width = pWidth * WidthScale;
			rasiContent.Height = pHeight * HeightScale;
			//
			string space = "  ";
			// Grids for planet table
			ColumnDefinition newCol = new ColumnDefinition();
			// Column widths scale with ScaleX only, not the smaller factor: 30, 10, 15, 60, 35 and
			// 35 units. With ScaleX 2 they become 60, 20, 30, 120, 70 and 70.
			newCol.Width = new GridLength(30 * ScaleX);
			rasiContent.ColumnDefinitions.Add(newCol);

			newCol = new ColumnDefinition();
			newCol.Width = new GridLength(10 * ScaleX);
			rasiContent.ColumnDefinitions.Add(newCol);

			newCol = new ColumnDefinition();
			newCol.Width = new GridLength(15 * ScaleX);
			rasiContent.ColumnDefinitions.Add(newCol);

			newCol = new ColumnDefinition();
			newCol.Width = new GridLength(60 * ScaleX);
			rasiContent.ColumnDefinitions.Add(newCol);

			newCol = new ColumnDefinition();
			newCol.Width = new GridLength(35 * ScaleX);
			rasiContent.ColumnDefinitions.Add(newCol);

			newCol = new ColumnDefinition();
			newCol.Width = new GridLength(35 * ScaleX);
			rasiContent.ColumnDefinitions.Add(newCol);
			byte[] grahaTara;
			// The package type is set globally to PLANET_DETAILS before the calculation calls and
			// is left set when the method returns.
			GlobalFunction.gPackageType = GlobalFunction.packageType.PLANET_DETAILS;
			// Navagrahas
			Teva planetDegCal = new Teva();
			// CallPlanetDegreeCalc returns per-planet arrays. The row loop reads planetDegrees,
			// rasiIndex and nakshatraIndex at indices 0 to 9.
			planetDegCal.CallPlanetDegreeCalc(out double[] planetDegrees, out byte[] rasiIndex, out byte[] nakshatraIndex, out byte[] thirdIndex, out int[] intResults, out int intResult, out double doubleResult);
			// create a line with the column headings
			string planetDetails = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[0] + GlobalState.SegmentSeparator
		   + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[1] + GlobalState.SegmentSeparator
		   + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[2] + GlobalState.SegmentSeparator // Retro
		   + space + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[4] + GlobalState.SegmentSeparator
		   + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[0] + GlobalState.SegmentSeparator
		   + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5]);

			// The heading string has six segments: tPlanetDegree entries 0, 1, 2 and 4 (the fourth
			// prefixed with two spaces), PrnPlanetDegStr entry 0, and tPlanetDegree entry 5. Entry
			// 3 is skipped. If the expansion yields six entries, each heading lands in its own
			// column.
			gi.Latitudes = GlobalState.ExpandTemplateSegments(planetDetails, ref LanguageResources);

			TextBlock textContent;
			// Ypos starts at -1 and is incremented before every row, so the heading is row 0 and
			// the planets fill rows 1 to 10.
			int Ypos = -1;
			int xPos;
			// Graha Tara, Shad Bala and Karaka calculations
			planetDegCal.CallGrahTaraCalc(out grahaTara);
			// Astronomy is created here as well, because the switch block above may have been
			// skipped and left it null.
			if (Astronomy == null)
			{
				Astronomy = new Astronomy();
			}
			Astronomy.CallShadBalCalc(out double[][] shadBala);
			Jamini jamini = new Jamini();
			jamini.CallKarakCalc(out short[] karakas);

			rasiContent.RowDefinitions.Add(new RowDefinition());
			Ypos++;
			// Header line
			for (xPos = 0; xPos < Latitudes.Length; xPos++)
			{
				textContent = new TextBlock();
				textContent.FontSize = SmallFontSize2;
				textContent.FontFamily = Fonts.TextFamily08;
				textContent.FontWeight = GetFontWeight(Fonts.TextStyle08);
				textContent.FontStyle = GetFontStyle(Fonts.TextStyle08);
				Grid.SetRow(textContent, Ypos);
				Grid.SetColumn(textContent, xPos);
				textContent.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textContent.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				// Trim removes surrounding spaces from each heading, including the two added
				// before the fourth segment.
				textContent.Text = Latitudes[xPos].Trim();
				rasiContent.Children.Add(textContent);
			}
			// For each planet
			for (xPos = 0; xPos <= 9; xPos++)
			{
				// next row
				rasiContent.RowDefinitions.Add(new RowDefinition());
				Ypos++;
				// planet name
				textContent = new TextBlock();
				textContent.FontSize = SmallFontSize2;
				textContent.FontFamily = Fonts.TextFamily03;
				textContent.FontWeight = GetFontWeight(Fonts.TextStyle03);
				textContent.FontStyle = GetFontStyle(Fonts.TextStyle03);
				Grid.SetRow(textContent, Ypos);
				Grid.SetColumn(textContent, 0);
				textContent.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textContent.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				// PlanetNames2 supplies the planet name for column 0, in label styling.
				textContent.Text = PlanetNames2[xPos];
				rasiContent.Children.Add(textContent);
				//
				// Retro
				string temp;
				textContent = new TextBlock();
				textContent.FontSize = SmallFontSize2;
				textContent.FontFamily = Fonts.TextFamily05;
				textContent.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textContent.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textContent, Ypos);
				Grid.SetColumn(textContent, 1);
				// The Retro mark spans columns 1 and 2, so it shares column 2 with the combust
				// mark added next. Both are left-aligned within their cells.
				Grid.SetColumnSpan(textContent, 2);
				textContent.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textContent.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// The Retro value is used directly as an index into RetroNames, so every value it can
				// hold needs an entry there.
				textContent.Text = RetroNames[GlobalFunction.ActiveSet.Retro[xPos]];
				rasiContent.Children.Add(textContent);
				// Comb
				textContent = new TextBlock();
				textContent.FontSize = SmallFontSize2;
				textContent.FontFamily = Fonts.TextFamily05;
				textContent.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textContent.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textContent, Ypos);
				Grid.SetColumn(textContent, 2);
				textContent.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textContent.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// The Combust value is likewise an index into CombustNames.
				textContent.Text = CombustNames[GlobalFunction.ActiveSet.Combust[xPos]];
				rasiContent.Children.Add(textContent);
				// planet degree
				formatter.FormatHourMinuteSecondRound(planetDegrees[xPos], out temp);
				textContent = new TextBlock();
				textContent.FontSize = CellFontSize;
				textContent.FontFamily = Fonts.TextFamily25;
				textContent.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textContent.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textContent, Ypos);
				Grid.SetColumn(textContent, 3);
				textContent.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textContent.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				textContent.Text = temp;
				rasiContent.Children.Add(textContent);
				//
				// Rasi
				textContent = new TextBlock();
				textContent.FontSize = SmallFontSize2;
				textContent.FontFamily = Fonts.TextFamily05;
				textContent.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textContent.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textContent, Ypos);
				Grid.SetColumn(textContent, 4);
				textContent.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textContent.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// rasiIndex gives this planet's index into SignNames for column 4.
				textContent.Text = SignNames[rasiIndex[xPos]];
				rasiContent.Children.Add(textContent);
				//
				// Nakshatra
				textContent = new TextBlock();
				textContent.FontSize = SmallFontSize2;
				textContent.FontFamily = Fonts.TextFamily05;
				textContent.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textContent.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textContent, Ypos);
				Grid.SetColumn(textContent, 5);
				textContent.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textContent.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// nakshatraIndex likewise indexes NakshatraNames2 for column 5.
				textContent.Text = NakshatraNames2[nakshatraIndex[xPos]];
				rasiContent.Children.Add(textContent);
				//
			}
			//
			header.Child = rasiContent;
			synthesis.Children.Add(header);
			// The table Grid is added to Page before the chart state is rebuilt from the snapshot.
			Page.Children.Add(synthesis);


			// clean up
			GlobalFunction.ActiveSet = null;
			WorkingSet = null;
			WorkingSet = new SetClass();
			// This is the same restoring step as in the header method. ActiveSet is left null and
			// WorkingSet is refilled from fnt's copied inputs, calculations and options.
			WorkingSet.CopyInputVars(ref fnt);
			WorkingSet.CopyCalculations(ref fnt);
			WorkingSet.CopyAstroOptions(ref fnt);
		}
		#endregion method to Add a Planet Grid
	}
}
