/*
 * Builds one printed page with an ascendant table for a single latitude. The table is a WPF Grid:
 * a title, a latitude heading, then six data columns, each holding four blocks headed by a time
 * and followed by six rows of values. Font sizes and column widths come from the scale set by
 * InitializeScale. The values come from Panchang.CallAscTableReportForPrint, run after a SetClass
 * for the latitude is made the global ActiveSet and the global ayanamsa option is switched to 7.
 * The option is put back at the end, and the Grid is wrapped in a Border, a Viewbox and a margin
 * frame before being added to Page.
 */
using DallaRa;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{
		/// <summary>
		/// Draws the whole table in one call. It reads the instance's scale, font, language and
		/// theme state, and changes global DallaRa settings, restoring only the ayanamsa option.
		/// </summary>
		private void RenderAscendantTable(double left, double right, double top, double bottom, double width, double height)
		{
			double leftOffset = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			// A new page is started and the scale is initialised from width and height before
			// ToPageX, ToPageY, ScaleX and RowScale are read below.
			StartPage();
			this.BaseOffset = 0;
			this.InitializeScale(width, height);
			// Only left and top go through the page conversion. Right and bottom go into the frame
			// margin as they were given.
			double leftMargin = this.ToPageX(leftOffset);
			double topMargin = this.ToPageY(top);
			double scale = this.ScaleX;
			// Fonts use the smaller of the horizontal and row scales so text fits both ways. With
			// ScaleX 1.2, RowScale 0.9, BaseSize 8 and Padding 0, ChartType 0 gets
			// CellFontSize (8+3)*0.9 = 9.9, which the cast cuts to 9.
			if (this.ScaleX > this.RowScale)
			{
				scale = this.RowScale;
			}
			// ChartType 0 and 11 share the second set of sizes, and every other type uses the
			// first. For another type with BaseSize 8, Padding 0 and scale 0.9, SmallFontSize2 is
			// (8+5)*0.9 = 11.7, cut to 11, and CellFontSize is (8+1)*0.9 = 8.1, cut to 8.
			if (this.ChartType != 0 && this.ChartType != 11)
			{
				this.SmallFontSize2 = (int)((this.BaseSize + 5 + this.Padding) * scale);
				this.TitleFontSize = (int)((this.TitleFontBase + 2 + this.Padding) * scale);
				// Outside types 0 and 11, the latitude heading size comes from HeaderSize instead
				// of BaseSize.
				this.TitleFontSize2 = (int)((this.HeaderSize + 1 + this.Padding) * scale);
				this.CellFontSize = (int)((this.BaseSize + 1 + this.Padding) * scale);
			}
			else
			{
				this.SmallFontSize2 = (int)((this.BaseSize + 3 + this.Padding) * scale);
				this.TitleFontSize = (int)((this.TitleFontBase + 2 + this.Padding) * scale);
				this.TitleFontSize2 = (int)((this.BaseSize + 1 + this.Padding) * scale);
				this.CellFontSize = (int)((this.BaseSize + 3 + this.Padding) * scale);
			}
			CalculationHelpers helpers = new CalculationHelpers();
			// The Grid is sized in page units, and the Viewbox below stretches it to the frame,
			// which has the same size.
			Grid table = new Grid();
			table.Width = width * this.WidthScale;
			table.Height = height * this.HeightScale;

			var columnDefinition1 = new ColumnDefinition();
			// Column 0 holds the minute labels at 40 units, and the six data columns take 100
			// units each. That is 640 units in all, or 640 when ScaleX is 1.
			columnDefinition1.Width = new GridLength(40.0 * ScaleX);
			table.ColumnDefinitions.Add(columnDefinition1);

			var columnDefinition2 = new ColumnDefinition();
			columnDefinition2.Width = new GridLength(100.0 * ScaleX);
			table.ColumnDefinitions.Add(columnDefinition2);

			var columnDefinition3 = new ColumnDefinition();
			columnDefinition3.Width = new GridLength(100.0 * ScaleX);
			table.ColumnDefinitions.Add(columnDefinition3);

			var columnDefinition4 = new ColumnDefinition();
			columnDefinition4.Width = new GridLength(100.0 * ScaleX);
			table.ColumnDefinitions.Add(columnDefinition4);

			var columnDefinition5 = new ColumnDefinition();
			columnDefinition5.Width = new GridLength(100.0 * ScaleX);
			table.ColumnDefinitions.Add(columnDefinition5);

			var columnDefinition6 = new ColumnDefinition();
			columnDefinition6.Width = new GridLength(100.0 * ScaleX);
			table.ColumnDefinitions.Add(columnDefinition6);

			var columnDefinition7 = new ColumnDefinition();
			columnDefinition7.Width = new GridLength(100.0 * ScaleX);
			table.ColumnDefinitions.Add(columnDefinition7);

			TextBlock textBlock;
			// rowIndex is the last row added so far. Starting at -1 makes the first increment
			// point at row 0.
			int rowIndex = -1;

			// The outer one-cell Grid carries the page margins and hosts the Viewbox that holds
			// the table.
			Grid frame = new Grid();

			var rowDefinition1 = new RowDefinition();
			frame.RowDefinitions.Add(rowDefinition1);

			var columnDefinition = new ColumnDefinition();
			frame.ColumnDefinitions.Add(columnDefinition);

			Viewbox viewbox = new Viewbox();
			frame.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			frame.Width = width * this.WidthScale;
			frame.Height = height * this.HeightScale;
			frame.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			// Stretch.Fill scales the content to fill the frame in both directions without keeping
			// its aspect ratio.
			viewbox.Stretch = Stretch.Fill;
			double[] ascendantTimes = null;
			double[] ascendantDegrees = null;
			// Latitudes is stored on the instance and parsed into SetClass further down.
			// latitudeTexts is the text shown in the heading, so the two arrays must stay
			// index-aligned.
			this.Latitudes = new string[] { "23:11N" };
			string[] latitudeTexts = new string[] { "23:11" };
			string[] noteTexts;
			string[] placeTexts;
			int columnIndex;
			int ruleRow;
			string text;
			Border border;
			// ChartType 0 gets the English title, note and place. Any other type gets the
			// alternative strings, each a one-element array read with latitudeIndex.
			if (this.ChartType == 0)
			{
				text = "Ascendent Table- Based on Sidereal Time";
				noteTexts = new string[] { "(Aasansole 23:42, Vidisha 23:32, Bhopal 23:16)" };
				placeTexts = new string[] { "Ujjain" };
			}
			else
			{
				text = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
				noteTexts = new string[] { "¼vklulksy 23%42] fofn'kk 23%32] Hkksiky 23%16½" };
				placeTexts = new string[] { "mTtSu" };
			}
			RowDefinition rowDefinition;


			// Rows 0 and 1 hold the title, which spans both rows and all seven columns.
			rowDefinition = new RowDefinition();
			table.RowDefinitions.Add(rowDefinition);
			rowIndex++;

			rowDefinition = new RowDefinition();
			table.RowDefinitions.Add(rowDefinition);
			rowIndex++;

			textBlock = new TextBlock();
			textBlock.FontSize = (double)this.TitleFontSize;
			textBlock.FontFamily = this.Fonts.TextFamily08;
			textBlock.FontWeight = FontWeights.Bold;
			textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(textBlock, rowIndex - 1);
			Grid.SetRowSpan(textBlock, 2);
			Grid.SetColumn(textBlock, 0);
			Grid.SetColumnSpan(textBlock, 7);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Text = text;
			table.Children.Add(textBlock);
			int firstDataRow = 0;
			// The Panchang, SetClass and default DtType and TmType are reused for each latitude
			// pass.
			Panchang panchang = new DallaRa.Panchang();
			DtType dtType = default(DtType);
			SetClass setClass = new DallaRa.SetClass();
			// Astronomy is created on first use and kept on the instance for later calls.
			if (this.Astronomy == null)
			{
				this.Astronomy = new DallaRa.Astronomy();
			}
			TmType tmType = default(TmType);
			// The current global ayanamsa index is saved so it can be restored after the table is
			// built. Everything computed in between runs with index 7.
			byte savedAyanamsa = DallaRa.GlobalFunction.OptAyanamsaIndex;
			DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
			// The loop runs once, matching the one-element Latitudes, latitudeTexts, noteTexts and
			// placeTexts arrays. More passes would need more entries in each array and more rows.
			for (int latitudeIndex = 0; latitudeIndex < 1; latitudeIndex++)
			{
				// Rows 2 and 3, each 16 units scaled by RowScale, hold the latitude heading.
				table.RowDefinitions.Add(new RowDefinition());
				rowIndex++;
				table.RowDefinitions[rowIndex].Height = new GridLength(16.0 * this.RowScale);

				rowDefinition = new RowDefinition();
				table.RowDefinitions.Add(rowDefinition);
				rowIndex++;
				table.RowDefinitions[rowIndex].Height = new GridLength(16.0 * this.RowScale);

				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(textBlock, rowIndex - 1);
				Grid.SetRowSpan(textBlock, 2);
				Grid.SetColumn(textBlock, 0);
				Grid.SetColumnSpan(textBlock, 7);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				Run run;
				run = new Run();
				// ExpandTemplateSegments splits the resource text into segments, and segment 7 of
				// "lBirthDetails" is the first heading run.
				run.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("lBirthDetails"), ref this.LanguageResources)[7];
				run.FontFamily = this.Fonts.TextFamily11;
				run.FontSize = (double)this.TitleFontSize2;
				run.FontWeight = FontWeights.Bold;
				textBlock.Inlines.Add(run);
				string[] series3 = new string[] { " ", latitudeTexts[latitudeIndex], " " };
				string text3 = string.Concat(series3);
				run = new Run();
				run.Text = text3;
				run.FontFamily = this.Fonts.TextFamily25;
				// Type 0 and 11 keep the latitude digits at the heading size. Other types draw
				// them 4 points smaller.
				if (this.ChartType == 0 || this.ChartType == 11)
				{
					run.FontSize = (double)this.TitleFontSize2;
				}
				else
				{
					run.FontSize = (double)(this.TitleFontSize2 - 4);
				}
				run.FontWeight = FontWeights.Bold;
				textBlock.Inlines.Add(run);
				run = new Run();
				// The latitude must be parsed here, before its Direction is read on the next line
				// to pick the direction word from the "DirectionLabelsFullNm" segments.
				setClass.Latitude.StrToLatLongType(this.Latitudes[latitudeIndex]);
				run.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DirectionLabelsFullNm"), ref this.LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(setClass.Latitude.Direction)];
				run.FontFamily = this.Fonts.TextFamily11;
				run.FontSize = (double)this.TitleFontSize2;
				run.FontWeight = FontWeights.Bold;
				textBlock.Inlines.Add(run);
				// Place and note runs are added only when their text is non-empty, so an empty
				// entry leaves the heading with just the label, latitude and direction.
				if (placeTexts[latitudeIndex] != "")
				{
					run = new Run();
					run.Text = this.separatorText + " " + placeTexts[latitudeIndex];
					run.FontFamily = this.Fonts.TextFamily11;
					run.FontSize = (double)this.TitleFontSize2;
					run.FontWeight = FontWeights.Bold;
					textBlock.Inlines.Add(run);
				}
				if (noteTexts[latitudeIndex] != "")
				{
					run = new Run();
					run.Text = " " + noteTexts[latitudeIndex];
					run.FontFamily = this.Fonts.TextFamily11;
					// For type 0 and 11 the note is one point below SmallFontSize2, and otherwise
					// one point above. With SmallFontSize2 11 that gives 10 or 12.
					if (this.ChartType == 0 || this.ChartType == 11)
					{
						run.FontSize = (double)(this.SmallFontSize2 - 1);
					}
					else
					{
						run.FontSize = (double)(this.SmallFontSize2 + 1);
					}
					textBlock.Inlines.Add(run);
				}
				table.Children.Add(textBlock);
				// A rule along the bottom of row 3 separates the heading from the data.
				border = new Border();
				border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
				border.CornerRadius = new CornerRadius(BorderRadius);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				border.HorizontalAlignment = HorizontalAlignment.Stretch;
				border.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(border, rowIndex);
				Grid.SetColumn(border, 0);
				Grid.SetColumnSpan(border, 7);
				table.Children.Add(border);
				// These three strings form the label row of each block when ChartType is not 0.
				string[] signLabels = new string[] { "jk", "d", "fo" };

				// 32 rows cover four blocks of eight rows: one time row, one label row and six
				// value rows.
				for (int rowCount = 0; rowCount < 32; rowCount++)
				{
					table.RowDefinitions.Add(new RowDefinition());
				}
				// rowIndex becomes 4, so data occupies rows 4 through 35. firstDataRow stays fixed
				// at 4 for every column.
				rowIndex++;
				firstDataRow = rowIndex;

				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.SmallFontSize2;
				textBlock.FontFamily = this.Fonts.TextFamily06;
				textBlock.FontWeight = FontWeights.Bold;
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(textBlock, rowIndex);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				// Segment 1 of "PanchHMS" labels column 0 in the first data row.
				textBlock.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PanchHMS"), ref this.LanguageResources)[1];
				table.Children.Add(textBlock);
				// A fresh SetClass is filled with fixed values. Its latitude is then parsed again
				// from Latitudes, which replaces the zero latitude set just before it.
				setClass = new DallaRa.SetClass();
				setClass.DOB.StrToDtType("01/01/2001");
				setClass.TOB.StrToTmType("00:00:00");
				setClass.Latitude.StrToLatLongType("00:00N");
				setClass.Longitude.StrToLatLongType("82:30E");
				setClass.Zone.StrToLatLongType("82:30E");
				setClass.City = "Delhi";
				setClass.Country = "India";
				setClass.TCor = 0.0;
				setClass.Latitude.StrToLatLongType(this.Latitudes[latitudeIndex]);
				// ActiveSet is pointed at this set before SetAstroData and the report call run, so
				// both see this latitude.
				DallaRa.GlobalFunction.ActiveSet = null;
				DallaRa.GlobalFunction.ActiveSet = setClass;
				this.Astronomy.SetAstroData();
				dtType.StrToDtType(setClass.DOB.DateToStr());
				// The report fills both arrays. The loops below read ascendantDegrees at indexes 0
				// to 143 and ascendantTimes at 0 to 138, so shorter arrays throw
				// IndexOutOfRangeException.
				panchang.CallAscTableReportForPrint(dtType, out ascendantTimes, out ascendantDegrees);
				// valueIndex runs on across all columns. Column 1 uses values 0 to 23, column 2
				// starts at 24, and column 6 ends at 143.
				int valueIndex = 0;
				for (int column = 1; column <= 6; column++)
				{
					// Each column starts again at row 4. It fills rows 4 to 35 and leaves rowIndex
					// at 36.
					rowIndex = firstDataRow;
					columnIndex = column;
					// Blocks start at rows 4, 12, 20 and 28. Each block takes the time row, one
					// label row and six value rows, and the increment after the value loop moves
					// to the next block's time row.
					for (int block = 0; block <= 3; block++)
					{
						textBlock = new TextBlock();
						textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
						Grid.SetRow(textBlock, rowIndex);
						Grid.SetColumn(textBlock, columnIndex);
						textBlock.HorizontalAlignment = HorizontalAlignment.Center;
						textBlock.VerticalAlignment = VerticalAlignment.Center;
						// valueIndex is a multiple of 6 here, so each block's time comes from the
						// entry paired with its first value. Column 1 block 2 reads
						// ascendantTimes[12].
						text = helpers.FormatMinuteSecondRounded(ascendantTimes[valueIndex]);
						tmType.StrToTmType(text);


						run = new Run();
						run.FontSize = (double)this.CellFontSize;
						run.FontWeight = FontWeights.Bold;
						run.FontFamily = this.Fonts.TextFamily25;
						// Only the Hour of the parsed time is shown, followed by the first
						// TimeUnitLabels entry. Any minutes and seconds in the formatted text are
						// not displayed.
						run.Text = tmType.Hour.ToString() + " ";

						textBlock.Inlines.Add(run);
						run = new Run();
						run.Text = this.TimeUnitLabels[0];
						run.FontSize = (double)this.SmallFontSize2;
						run.FontWeight = FontWeights.Bold;
						run.FontFamily = this.Fonts.TextFamily05;
						textBlock.Inlines.Add(run);
						table.Children.Add(textBlock);
						// These rules span all seven columns and are added inside the column loop.
						// Each time row therefore gets the same top and bottom rules once per
						// column, six times in all.
						border = new Border();
						border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
						border.CornerRadius = new CornerRadius(BorderRadius);
						border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						border.HorizontalAlignment = HorizontalAlignment.Stretch;
						border.VerticalAlignment = VerticalAlignment.Top;
						Grid.SetRow(border, rowIndex);
						Grid.SetColumn(border, 0);
						Grid.SetColumnSpan(border, 7);
						table.Children.Add(border);
						border = new Border();
						border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
						border.CornerRadius = new CornerRadius(BorderRadius);
						border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						border.HorizontalAlignment = HorizontalAlignment.Stretch;
						border.VerticalAlignment = VerticalAlignment.Bottom;
						Grid.SetRow(border, rowIndex);
						Grid.SetColumn(border, 0);
						Grid.SetColumnSpan(border, 7);
						table.Children.Add(border);
						rowIndex++;
						// Only ChartType 0 takes the first label style. Type 11, though it shares
						// font sizes with 0, takes the signLabels branch.
						bool isEnglish = this.ChartType == 0;
						if (isEnglish)
						{
							textBlock = new TextBlock();
							textBlock.FontSize = (double)this.CellFontSize;
							textBlock.FontFamily = this.Fonts.TextFamily25;
							textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
							Grid.SetRow(textBlock, rowIndex);
							Grid.SetColumn(textBlock, column);
							textBlock.HorizontalAlignment = HorizontalAlignment.Center;
							textBlock.VerticalAlignment = VerticalAlignment.Center;
							run = new Run();
							// The "o" and "'" runs are drawn as superscripts at half the cell
							// size, so with CellFontSize 9 they are 4.5 points.
							run.Text = "s  :  ";
							run.BaselineAlignment = BaselineAlignment.Center;
							run.FontSize = (double)this.CellFontSize;
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily25;
							textBlock.Inlines.Add(run);
							run = new Run();
							run.Text = "o";
							run.BaselineAlignment = BaselineAlignment.Superscript;
							run.FontSize = this.CellFontSize * 0.5;
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily25;
							textBlock.Inlines.Add(run);
							run = new Run();
							run.Text = "  :  ";
							run.BaselineAlignment = BaselineAlignment.Center;
							run.FontSize = (double)this.CellFontSize;
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily25;
							textBlock.Inlines.Add(run);
							run = new Run();
							run.Text = "'";
							run.BaselineAlignment = BaselineAlignment.Superscript;
							run.FontSize = this.CellFontSize * 0.5;
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily25;
							textBlock.Inlines.Add(run);
							table.Children.Add(textBlock);
						}
						else
						{
							// The three signLabels use TextFamily06 one point under
							// SmallFontSize2. The " : " separators use TextFamily25 one point
							// under CellFontSize.
							textBlock = new TextBlock();
							textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
							Grid.SetRow(textBlock, rowIndex);
							Grid.SetColumn(textBlock, column);
							textBlock.HorizontalAlignment = HorizontalAlignment.Center;
							textBlock.VerticalAlignment = VerticalAlignment.Center;
							run = new Run();
							run.Text = signLabels[0];
							run.FontSize = (double)(this.SmallFontSize2 - 1);
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily06;
							textBlock.Inlines.Add(run);
							run = new Run();
							run.Text = " : ";
							run.FontSize = (double)(this.CellFontSize - 1);
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily25;
							textBlock.Inlines.Add(run);
							run = new Run();
							run.Text = signLabels[1];
							run.FontSize = (double)(this.SmallFontSize2 - 1);
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily06;
							textBlock.Inlines.Add(run);
							run = new Run();
							run.Text = " : ";
							run.FontSize = (double)(this.CellFontSize - 1);
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily25;
							textBlock.Inlines.Add(run);
							run = new Run();
							run.Text = signLabels[2];
							run.FontSize = (double)(this.SmallFontSize2 - 1);
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily06;
							textBlock.Inlines.Add(run);
							table.Children.Add(textBlock);
						}
						// Six value rows follow the label row, and each consumes one entry of
						// ascendantDegrees.
						for (int step = 0; step <= 5; step++)
						{
							rowIndex++;
							// The minute labels in column 0 are written only while filling column
							// 1, so each is added once. Step 0 gives "00" and step 5 gives "50".
							if (columnIndex == 1)
							{
								textBlock = new TextBlock();
								textBlock.FontSize = (double)this.CellFontSize;
								textBlock.FontFamily = this.Fonts.TextFamily25;
								textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
								Grid.SetRow(textBlock, rowIndex);
								Grid.SetColumn(textBlock, 0);
								textBlock.HorizontalAlignment = HorizontalAlignment.Center;
								textBlock.VerticalAlignment = VerticalAlignment.Center;
								textBlock.Text = string.Format("{0:D2}", step * 10);
								table.Children.Add(textBlock);
							}
							// The degree value is formatted by FormatZodiacPosition and drawn in
							// ThemeColor10, while the minute labels use ThemeColor05.
							text = helpers.FormatZodiacPosition(ascendantDegrees[valueIndex]);
							valueIndex = valueIndex + 1;
							textBlock = new TextBlock();
							textBlock.FontSize = (double)this.CellFontSize;
							textBlock.FontFamily = this.Fonts.TextFamily25;
							textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							Grid.SetRow(textBlock, rowIndex);
							Grid.SetColumn(textBlock, columnIndex);
							textBlock.HorizontalAlignment = HorizontalAlignment.Center;
							textBlock.VerticalAlignment = VerticalAlignment.Center;
							textBlock.Text = text;
							table.Children.Add(textBlock);
						}
						// This skips past the last value row, so the next block's time row starts
						// eight rows after this block's.
						rowIndex++;
					}
					// Column 0's right rule is added once, with column 1. Every data column then
					// gets its own right rule.
					if (columnIndex == 1)
					{
						border = new Border();
						border.BorderThickness = new Thickness(0.25, 0.0, 0.0, 0.0);
						border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						border.HorizontalAlignment = HorizontalAlignment.Right;
						border.VerticalAlignment = VerticalAlignment.Stretch;
						Grid.SetRow(border, firstDataRow);
						Grid.SetColumn(border, 0);
						// The span is 36 - 4 = 32 rows, covering all four blocks.
						Grid.SetRowSpan(border, rowIndex - firstDataRow);
						table.Children.Add(border);
					}
					border = new Border();
					border.BorderThickness = new Thickness(0.25, 0.0, 0.0, 0.0);
					border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
					border.HorizontalAlignment = HorizontalAlignment.Right;
					border.VerticalAlignment = VerticalAlignment.Stretch;
					Grid.SetRow(border, firstDataRow);
					Grid.SetColumn(border, columnIndex);
					Grid.SetRowSpan(border, rowIndex - firstDataRow);
					table.Children.Add(border);
				}
			}
			// A heavier 0.5 rule tops row 2, above the latitude heading.
			border = new Border();
			border.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.0);
			border.CornerRadius = new CornerRadius(BorderRadius);
			border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			border.HorizontalAlignment = HorizontalAlignment.Stretch;
			border.VerticalAlignment = VerticalAlignment.Top;
			Grid.SetRow(border, 2);
			Grid.SetColumn(border, 0);
			Grid.SetColumnSpan(border, 7);
			table.Children.Add(border);
			border = new Border();
			border.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.5);
			border.CornerRadius = new CornerRadius(BorderRadius);
			border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			border.HorizontalAlignment = HorizontalAlignment.Stretch;
			border.VerticalAlignment = VerticalAlignment.Bottom;
			// rowIndex is 36, so this asks for row 37. Grid places a child whose row index exceeds
			// the row count in the last row, so the rule sits at the bottom of row 35.
			Grid.SetRow(border, rowIndex + 1);
			Grid.SetColumn(border, 0);
			Grid.SetColumnSpan(border, 7);
			table.Children.Add(border);
			// Side rules are drawn only when no frame border is used. With the frame border, the
			// enclosing Border below gives a 1.0 outline all round instead.
			if (!LeoPrinting.UseFrameBorder)
			{
				border = new Border();
				border.BorderThickness = new Thickness(0.5, 0.0, 0.5, 0.0);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				border.HorizontalAlignment = HorizontalAlignment.Left;
				border.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(border, 2);
				Grid.SetColumn(border, 0);
				Grid.SetRowSpan(border, rowIndex + 1);
				table.Children.Add(border);
				border = new Border();
				border.BorderThickness = new Thickness(0.5, 0.0, 0.5, 0.0);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				border.HorizontalAlignment = HorizontalAlignment.Right;
				border.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(border, 2);
				// With seven columns, Grid puts column 14 in the last column, so this rule lands
				// on column 6's right edge.
				Grid.SetColumn(border, 14);
				Grid.SetRowSpan(border, rowIndex + 1);
				table.Children.Add(border);
			}
			Border child = new Border();
			if (LeoPrinting.UseFrameBorder)
			{
				child.BorderThickness = new Thickness(1.0);
				child.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				child.CornerRadius = new CornerRadius(BorderRadius);
			}
			// The rule helpers below get the table by ref, with ruleRow 9, ruleRow + 1 = 10, and
			// the final rowIndex of 36 or 37 as rowIndex + 1. They run after all cells exist and
			// before the table is handed to the Viewbox.
			ruleRow = 9;
			this.AddVerticalRules(ref table, 4, rowIndex + 1, ruleRow);
			int[] ruleColumns = new int[] { 1, 2, 3 };
			this.AddRowRules(ref table, ruleColumns, ruleRow + 1, 3);
			this.AddRangeRowRules(ref table, 5, ruleRow + 1, rowIndex);
			this.AddVerticalRulesAt(ref table, 3, new int[] { 17, 20, 23 }, 1);
			// The nesting is frame, then Viewbox, then Border, then table, and only the frame is
			// added to Page.
			child.Child = table;
			viewbox.Child = child;
			frame.Children.Add(viewbox);
			this.Page.Children.Add(frame);
			// The saved ayanamsa index is restored only here, after all values have been read and
			// all cells built.
			DallaRa.GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
		}
	}
}
