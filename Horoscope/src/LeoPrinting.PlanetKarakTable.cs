/*
 * Builds a printed table of planet positions for one chart and adds it to the page. The method
 * works out scales and font sizes and saves a copy of the global ActiveSet. If a chart exists for
 * the key MonthOffset + 1, it switches the shared state to that chart. It then runs the degree,
 * tara, strength and karak calculations and lays the results out as a twelve-column WPF Grid
 * inside a Viewbox, with one header row and ten planet rows. The rows read ActiveSet arrays
 * directly, so the chart switch must come before the grid is filled. At the end, WorkingSet is
 * rebuilt from the saved copy and ActiveSet is left null.
 */
using Microsoft.Win32;
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using System.Windows.Xps.Packaging;
using System.Windows.Markup;
using System.Windows.Documents.DocumentStructures;
using System.Windows.Xps.Serialization;
using System.Windows.Xps;
using System.Windows.Markup.Primitives;
using System.Printing;
using System.Windows.Controls.Primitives;
using System.Windows.Resources;
using MessageBox = System.Windows.MessageBox;
using Image = System.Windows.Controls.Image;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{

		#region Planet degree table
		/// <summary>
		/// left and top are passed through ScaleHorizontal and ScaleVertical to form the outer
		/// margin, while right and bottom go into that margin unscaled. widthScale and heightScale
		/// size both grids through WidthScale and HeightScale.
		/// </summary>
		private void BuildPlanetGrid2(double left, double right, double top, double bottom, double widthScale,
			double heightScale)
		{
			int rc;
			double leftEdge, rightEdge, bottomEdge;
			double marginLeft, marginTop;
			double scale;

			leftEdge = left;
			rightEdge = right;
			bottomEdge = bottom;

            BaseOffset = 0;
			// Called before ScaleHorizontal, ScaleVertical, ScaleX and ScaleY are used below, so
			// it has to stay ahead of them.
			ComputeScale(widthScale, heightScale);

			marginLeft = ScaleHorizontal(leftEdge);
			marginTop = ScaleVertical(top);

			// The smaller of the two scales is used so text fits both directions, for example
			// ScaleX 1.2 and ScaleY 0.9 give 0.9.
			scale = ScaleX;
			if (ScaleX > ScaleY)
				scale = ScaleY;

			// The cast truncates rather than rounds, so with BaseSize + Padding equal to 12 and
			// scale 0.9 the size is 10.8, stored as 10.
			SmallFontSize2 = (int)((BaseSize + Padding) * scale);
			CellFontSize = (int)((ValueBaseSize + Padding) * scale);

			CalculationHelpers formatter;
			formatter = new CalculationHelpers();

			// Charts are keyed from one, so MonthOffset 0 selects key 1. If the key is absent,
			// ActiveSet keeps whatever set it already held and every calculation below runs on
			// that.
			rc = MonthOffset + 1;

			// Snapshot of the global ActiveSet before it is swapped for the selected chart. The
			// end of the method copies it back into WorkingSet from this snapshot.
			DallaRa.SetClass tempActiveSet = new DallaRa.SetClass();
			tempActiveSet.CopyInputVars(ref DallaRa.GlobalFunction.ActiveSet);
			tempActiveSet.CopyCalculations(ref DallaRa.GlobalFunction.ActiveSet);
			tempActiveSet.CopyAstroOptions(ref DallaRa.GlobalFunction.ActiveSet);

			if (GlobalState.SetCharts.ContainsKey(rc))
			{
				DallaRa.GlobalFunction.ActiveSet = null;
				GlobalState.SelectSet(rc);
				WorkingSet = null;
				// This new SetClass is replaced at once by CurrentSet, so WorkingSet and ActiveSet end
				// up as the same object as GlobalState.CurrentSet.
				WorkingSet = new DallaRa.SetClass();
				WorkingSet = GlobalState.CurrentSet;
				DallaRa.GlobalFunction.ActiveSet = WorkingSet;
				// Astronomy data is recomputed only when the selected set has not had its degrees
				// calculated. Afterwards InitReq is cleared, and the Astronomy instance is created
				// on first use.
				if (!WorkingSet.PlanetDegreeCalcFlag)
				{
					if (Astronomy == null)
					{
						Astronomy = new DallaRa.Astronomy();
					}
					Astronomy.SetAstroData();
					WorkingSet.InitReq = false;
				}
			}
			DallaRa.GlobalFunction.gPackageType = 12;
			double[] deg;
			byte[] clr, fnt, tara;
			int[] stt;
			int gat;
			double img;
			DallaRa.Teva tav = new DallaRa.Teva();
			// Of the out arrays, deg feeds the degree column, clr indexes SignNames, fnt indexes
			// NakshatraNames2, stt is printed as a number, and tara indexes NakshatraNames, each
			// indexed by planet row k.
			tav.CallPlanetDegreeCalc(out deg, out clr, out fnt, out tara, out stt, out gat, out img);

			Grid grid = new Grid();

			TextBlock tbx;
			int row = -1;
			// The header text is assembled from 24 pieces taken from three resource templates,
			// joined by SegmentSeparator, with a two-space piece at index 6. The joined string is
			// split again into Latitudes, one segment per header cell, and segment k lands in
			// column k. A change in the number of segments therefore shifts which header sits over
			// which data column.
			string[] HFileBox = new string[24];
			HFileBox[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[0];
			HFileBox[1] = GlobalState.SegmentSeparator;
			HFileBox[2] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[1];
			HFileBox[3] = GlobalState.SegmentSeparator;
			HFileBox[4] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[2];
			HFileBox[5] = GlobalState.SegmentSeparator;
			HFileBox[6] = "  ";
			HFileBox[7] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[4];
			HFileBox[8] = GlobalState.SegmentSeparator;
			HFileBox[9] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[0];
			HFileBox[10] = GlobalState.SegmentSeparator;
			HFileBox[11] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5];
			HFileBox[12] = GlobalState.SegmentSeparator;
			HFileBox[13] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[1];
			HFileBox[14] = GlobalState.SegmentSeparator;
			HFileBox[15] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[2];
			HFileBox[16] = GlobalState.SegmentSeparator;
			HFileBox[17] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[3];
			HFileBox[18] = GlobalState.SegmentSeparator;
			HFileBox[19] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[4];
			HFileBox[20] = GlobalState.SegmentSeparator;
			HFileBox[21] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[6];
			HFileBox[22] = GlobalState.SegmentSeparator;
			HFileBox[23] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[2];
			Latitudes = GlobalState.ExpandTemplateSegments(HFileBox[0] + HFileBox[1] + HFileBox[2] + HFileBox[3] + HFileBox[4] + HFileBox[5] +
					   HFileBox[6] + HFileBox[7] + HFileBox[8] + HFileBox[9] + HFileBox[10] + HFileBox[11] +
					   HFileBox[12] + HFileBox[13] + HFileBox[14] + HFileBox[15] + HFileBox[16] + HFileBox[17] +
					   HFileBox[18] + HFileBox[19] + HFileBox[20] + HFileBox[21] + HFileBox[22] + HFileBox[23], ref LanguageResources);

			StackPanel spn = new StackPanel();
			spn.Orientation = Orientation.Vertical;

			// grd is a one-cell outer grid that carries the position margin and fixed size. It
			// holds the Viewbox, which scales the inner grid to fit inside it.
			Grid grd = new Grid();
			grd.RowDefinitions.Add(new RowDefinition());
			grd.ColumnDefinitions.Add(new ColumnDefinition());

			Viewbox vb = new Viewbox();

			// Only the left and top margins are scaled here; right and bottom are used exactly as
			// passed in.
			grd.Margin = new Thickness(marginLeft, marginTop, rightEdge, bottomEdge);
			grd.Width = widthScale * WidthScale;
			grd.Height = heightScale * HeightScale;
			grd.HorizontalAlignment = HorizontalAlignment.Left;

			Grid.SetRow(vb, 0);
			Grid.SetColumn(vb, 0);
			vb.HorizontalAlignment = HorizontalAlignment.Left;
			vb.VerticalAlignment = VerticalAlignment.Top;

			grid.VerticalAlignment = VerticalAlignment.Top;
			grid.Width = widthScale * WidthScale;
			grid.Height = heightScale * HeightScale;

			string str = "";

			ColumnDefinition grd3 = new ColumnDefinition();

			// Column widths are relative units times ScaleX, giving twelve columns numbered 0 to 11.
			// The cell writes below use these index numbers, so adding or reordering a column
			// means updating every SetColumn call.
			grd3.Width = new GridLength(30 * ScaleX);
			grid.ColumnDefinitions.Add(grd3);

			grd3 = new ColumnDefinition();
			grd3.Width = new GridLength(10 * ScaleX);
			grid.ColumnDefinitions.Add(grd3);

			grd3 = new ColumnDefinition();
			grd3.Width = new GridLength(15 * ScaleX);
			grid.ColumnDefinitions.Add(grd3);

			grd3 = new ColumnDefinition();
			grd3.Width = new GridLength(60 * ScaleX);
			grid.ColumnDefinitions.Add(grd3);

			grd3 = new ColumnDefinition();
			grd3.Width = new GridLength(35 * ScaleX);
			grid.ColumnDefinitions.Add(grd3);

			grd3 = new ColumnDefinition();
			grd3.Width = new GridLength(35 * ScaleX);
			grid.ColumnDefinitions.Add(grd3);

			grd3 = new ColumnDefinition();
			grd3.Width = new GridLength(30 * ScaleX);
			grid.ColumnDefinitions.Add(grd3);

			grd3 = new ColumnDefinition();
			grd3.Width = new GridLength(40 * ScaleX);
			grid.ColumnDefinitions.Add(grd3);

			grd3 = new ColumnDefinition();
			grd3.Width = new GridLength(40 * ScaleX);
			grid.ColumnDefinitions.Add(grd3);

			grd3 = new ColumnDefinition();
			grd3.Width = new GridLength(70 * ScaleX);
			grid.ColumnDefinitions.Add(grd3);

			grd3 = new ColumnDefinition();
			grd3.Width = new GridLength(35 * ScaleX);
			grid.ColumnDefinitions.Add(grd3);

			grd3 = new ColumnDefinition();
			grd3.Width = new GridLength(50 * ScaleX);
			grid.ColumnDefinitions.Add(grd3);
			tav.CallGrahTaraCalc(out byte[] stat);
			if (Astronomy == null)
			{
				Astronomy = new DallaRa.Astronomy();
			}

			// Only args[9] is read, in the strength column for rows 1 to 7.
			Astronomy.CallShadBalCalc(out double[][] args);
			DallaRa.Jamini jmn = new DallaRa.Jamini();
			// kar0 is read for rows 1 to 9, and 1 is subtracted before indexing KarakNames, so
			// karak values are treated as one-based.
			jmn.CallKarakCalc(out short[] kar0);
			grid.RowDefinitions.Add(new RowDefinition());
			row++;

			// Row 0 is the header row, drawn bold in ThemeColor03, with one TextBlock per template
			// segment.
			for (int k = 0; k < Latitudes.Length; k++)
			{
				tbx = new TextBlock();
				tbx.FontSize = SmallFontSize2;
				tbx.FontFamily = Fonts.TextFamily11;
				tbx.FontWeight = FontWeights.Bold;
				Grid.SetRow(tbx, row);
				Grid.SetColumn(tbx, k);
				tbx.HorizontalAlignment = HorizontalAlignment.Left;
				tbx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

				tbx.Text = Latitudes[k].Trim();
				grid.Children.Add(tbx);
			}

			// There are ten planet rows, k from 0 to 9, filling grid rows 1 to 10. Columns hold,
			// in order: name, retro, combust, degree, sign, nakshatra, stt value, nakshatra lord,
			// sub lord, tara name, strength and karak.
			for (int k = 0; k <= 9; k++)
			{
				grid.RowDefinitions.Add(new RowDefinition());
				row++;

				tbx = new TextBlock();
				tbx.FontSize = SmallFontSize2;
				tbx.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(tbx, row);
				Grid.SetColumn(tbx, 0);
				tbx.HorizontalAlignment = HorizontalAlignment.Left;
				tbx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);


				tbx.Text = PlanetNames2[k];
				grid.Children.Add(tbx);

				tbx = new TextBlock();
				tbx.FontSize = SmallFontSize2;
				tbx.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(tbx, row);
				Grid.SetColumn(tbx, 1);
				// The retro text spans columns 1 and 2, and the combust text is also placed in
				// column 2, so the two share that space.
				Grid.SetColumnSpan(tbx, 2);
				tbx.HorizontalAlignment = HorizontalAlignment.Left;
				tbx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tbx.Text = RetroNames[DallaRa.GlobalFunction.ActiveSet.Retro[k]];
				grid.Children.Add(tbx);

				tbx = new TextBlock();
				tbx.FontSize = SmallFontSize2;
				tbx.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(tbx, row);
				Grid.SetColumn(tbx, 2);
				tbx.HorizontalAlignment = HorizontalAlignment.Left;
				tbx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tbx.Text = CombustNames[DallaRa.GlobalFunction.ActiveSet.Combust[k]];
				grid.Children.Add(tbx);

				tbx = new TextBlock();
				tbx.FontSize = SmallFontSize2;
				tbx.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(tbx, row);
				Grid.SetColumn(tbx, 4);
				tbx.HorizontalAlignment = HorizontalAlignment.Left;
				tbx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tbx.Text = SignNames[clr[k]];
				grid.Children.Add(tbx);

				// The degree is formatted into str before its TextBlock is built. It uses
				// CellFontSize and TextFamily25, as the other numeric cells do.
				formatter.FormatHourMinuteSecondRound(deg[k], out str);
				tbx = new TextBlock();
				tbx.FontSize = CellFontSize;
				tbx.FontFamily = Fonts.TextFamily25;
				Grid.SetRow(tbx, row);
				Grid.SetColumn(tbx, 3);
				tbx.HorizontalAlignment = HorizontalAlignment.Left;
				tbx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tbx.Text = str;
				grid.Children.Add(tbx);

				tbx = new TextBlock();
				tbx.FontSize = SmallFontSize2;
				tbx.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(tbx, row);
				Grid.SetColumn(tbx, 5);
				tbx.HorizontalAlignment = HorizontalAlignment.Left;
				tbx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tbx.Text = NakshatraNames2[fnt[k]];
				grid.Children.Add(tbx);

				tbx = new TextBlock();
				tbx.FontSize = SmallFontSize2;
				tbx.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(tbx, row);
				Grid.SetColumn(tbx, 6);
				tbx.HorizontalAlignment = HorizontalAlignment.Left;
				tbx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tbx.Text = stt[k].ToString();
				grid.Children.Add(tbx);

				tbx = new TextBlock();
				tbx.FontSize = SmallFontSize2;
				tbx.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(tbx, row);
				Grid.SetColumn(tbx, 7);
				tbx.HorizontalAlignment = HorizontalAlignment.Left;
				tbx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// NakshatraLord and SubLord values are planet indices, so both columns reuse
				// PlanetNames2 to show the names.
				tbx.Text = PlanetNames2[DallaRa.GlobalFunction.ActiveSet.NakshatraLord[k]];
				grid.Children.Add(tbx);

				tbx = new TextBlock();
				tbx.FontSize = SmallFontSize2;
				tbx.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(tbx, row);
				Grid.SetColumn(tbx, 8);
				tbx.HorizontalAlignment = HorizontalAlignment.Left;
				tbx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tbx.Text = PlanetNames2[DallaRa.GlobalFunction.ActiveSet.SubLord[k]];
				grid.Children.Add(tbx);

				tbx = new TextBlock();
				tbx.FontSize = SmallFontSize2;
				tbx.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(tbx, row);
				Grid.SetColumn(tbx, 9);
				tbx.HorizontalAlignment = HorizontalAlignment.Left;
				tbx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// The tara column indexes NakshatraNames, unlike column 5, which uses
				// NakshatraNames2.
				if (k < 10)
				{
					tbx.Text = NakshatraNames[tara[k]];
				}
				else
				{
					tbx.Text = NakshatraNames[0];
				}
				grid.Children.Add(tbx);

				// Rows 1 to 7 show args[9][k - 1] to two decimals, so k = 1 reads args[9][0]. Row
				// 0 shows the fixed text "0:00", and rows 8 and 9 leave the strength cell empty.
				if (k > 0 && k < 8)
				{
					tbx = new TextBlock();
					tbx.FontSize = CellFontSize;
					tbx.FontFamily = Fonts.TextFamily25;
					Grid.SetRow(tbx, row);
					Grid.SetColumn(tbx, 10);
					tbx.HorizontalAlignment = HorizontalAlignment.Left;
					tbx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					tbx.Text = string.Format("{0:F2}", args[9][k - 1]);
					grid.Children.Add(tbx);
				}
				else if (k == 0)
				{
					tbx = new TextBlock();
					tbx.FontSize = CellFontSize;
					tbx.FontFamily = Fonts.TextFamily25;
					Grid.SetRow(tbx, row);
					Grid.SetColumn(tbx, 10);
					tbx.HorizontalAlignment = HorizontalAlignment.Left;
					tbx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					tbx.Text = "0:00";
					grid.Children.Add(tbx);
				}

				// Row 0 leaves the karak cell empty. For the other rows, a kar0[k] of 1 shows
				// KarakNames[0].
				if (k > 0 && k < 10)
				{
					tbx = new TextBlock();
					tbx.FontSize = SmallFontSize2;
					tbx.FontFamily = Fonts.TextFamily11;
					Grid.SetRow(tbx, row);
					Grid.SetColumn(tbx, 11);
					tbx.HorizontalAlignment = HorizontalAlignment.Left;
					tbx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					tbx.Text = KarakNames[kar0[k] - 1];
					grid.Children.Add(tbx);
				}
			}
			
			// The nesting order is inner grid into Viewbox, Viewbox into grd, and grd onto Page;
			// only grd is added to the page.
			vb.Child = grid;
			grd.Children.Add(vb);
			Page.Children.Add(grd);

			// Only WorkingSet receives a copy of the snapshot. ActiveSet stays null after this method
			// returns, and the earlier global state is not put back into it here.
			DallaRa.GlobalFunction.ActiveSet = null;
			WorkingSet = null;
			// A fresh SetClass means WorkingSet no longer points at GlobalState.CurrentSet, so
			// later changes to WorkingSet leave the selected chart untouched.
			WorkingSet = new DallaRa.SetClass();
			WorkingSet.CopyInputVars(ref tempActiveSet);
			WorkingSet.CopyCalculations(ref tempActiveSet);
			WorkingSet.CopyAstroOptions(ref tempActiveSet);
		}

		#endregion Planet degree table

	}
}
