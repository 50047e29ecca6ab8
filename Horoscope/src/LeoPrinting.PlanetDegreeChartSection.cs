/*
 * Lays out a printable table of per-planet values for one page region. The method scales fonts and
 * geometry from the region size, pulls its figures from several calculation objects and shared
 * global sets, and builds a fourteen-column WPF grid with one header row and ten data rows. Header
 * labels come from localized resource templates, while cell text comes from lookup arrays indexed
 * by the calculated values. The grid is wrapped in a border that is styled only when borders are
 * enabled, stretched into a Viewbox inside a positioned outer grid, and appended to Page.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Text;
using System.Drawing.Printing;
using System.Windows.Xps.Packaging;
using System.Printing;
using System.Windows.Xps;
using System.IO.Packaging;
using System.Windows.Threading;
using System.Security.Permissions;
using DallaRa;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        #region Function
		#region Mze
		/// <summary>
		/// Left and top are scaled into page coordinates, right and bottom go into the outer margin
		/// as passed, and width and height size both grids through WidthScale and HeightScale.
		/// ComputeScale runs before any use of ScaleX or ScaleY here.
		/// </summary>
		private void BuildChart(double left, double right, double top, double bottom, double width, double height)
		{
			double X1 = left; double X2 = right; double Y1 = top; double Y2 = bottom;
			BaseOffset = 0;
			ComputeScale(width, height);
			double PNowLeft = ScaleHorizontal(X1);
			double PNowTop = ScaleVertical(Y1);
			// Fonts scale by the smaller of ScaleX and ScaleY so text fits the tighter axis.
			double CurDensity = ScaleX;
			if (ScaleX > ScaleY)
			{
				CurDensity = ScaleY;
}
			// Each size is the base plus Padding, times the density, truncated by the int cast.
			// For example, a base of 10 with Padding 2 at density 0.75 gives (10 + 2) * 0.75 = 9,
			// and at density 0.8 gives 9.6, which truncates to 9.
			SmallFontSize2 = (int)((BaseSize + Padding) * CurDensity);
			HeaderFontSize = (int)((HeaderFontBase + Padding)*CurDensity);
			LabelFontSize = (int)((LabelBaseSize + Padding) * CurDensity);
			TitleFontSize2 = (int)((TitleBaseSize + Padding) * CurDensity);
			CellFontSize = (int)((ValueBaseSize + Padding) * CurDensity);
			CalculationHelpers formatter = new CalculationHelpers();
			int row = -1;
			int i, j;
			// This shared global is set before the calculation objects below are created and
			// called, so any code that reads it during those calls sees 12. It stays set after the
			// method returns.
			DallaRa.GlobalFunction.gPackageType = 12;
			double[] ArrPlanetDegree;
			byte[] ArrBirthnakshatralord;
			byte[] ArrKarak;
			byte[] ArrOwner;
			int[] ArrOwnerClr;
			int ArrOwnerFnt;
			double ArrKalanalam;
			Teva ArrObj = new Teva();
			// The data loop reads ArrPlanetDegree, ArrBirthnakshatralord, ArrKarak, ArrOwner and
			// ArrOwnerClr at indexes 0 to 9, so each must hold at least ten entries.
			ArrObj.CallPlanetDegreeCalc(out ArrPlanetDegree, out ArrBirthnakshatralord, out ArrKarak, out ArrOwner, out ArrOwnerClr, out ArrOwnerFnt, out ArrKalanalam);
			Grid img = new Grid();
			TextBlock tb;
            // The thirty pieces form fourteen header labels joined by SegmentSeparator, one per
            // table column. Three labels carry two spaces of padding, which the header loop trims
            // off. Each entry re-expands its resource template and keeps one segment by index.
            string[] SPlanetDegree = new string[30];
            SPlanetDegree[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[0];
            SPlanetDegree[1] = GlobalState.SegmentSeparator;
            SPlanetDegree[2] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[1];
            SPlanetDegree[3] = GlobalState.SegmentSeparator;
            SPlanetDegree[4] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[2];
            SPlanetDegree[5] = GlobalState.SegmentSeparator;
            SPlanetDegree[6] = "  ";
            SPlanetDegree[7] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[4];
            SPlanetDegree[8] = GlobalState.SegmentSeparator;
            SPlanetDegree[9] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[0];
            SPlanetDegree[10] = GlobalState.SegmentSeparator;
            SPlanetDegree[11] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5];
            SPlanetDegree[12] = GlobalState.SegmentSeparator;
            SPlanetDegree[13] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[1];
            SPlanetDegree[14] = GlobalState.SegmentSeparator;
            SPlanetDegree[15] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[2];
            SPlanetDegree[16] = GlobalState.SegmentSeparator;
            SPlanetDegree[17] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[3];
            SPlanetDegree[18] = GlobalState.SegmentSeparator;
            SPlanetDegree[19] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[4];
            SPlanetDegree[20] = GlobalState.SegmentSeparator;
            SPlanetDegree[21] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[6];
            SPlanetDegree[22] = GlobalState.SegmentSeparator;
            SPlanetDegree[23] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[2];
            SPlanetDegree[24] = "  ";
            SPlanetDegree[25] = GlobalState.SegmentSeparator;
            SPlanetDegree[26] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[1];
            SPlanetDegree[27] = "  ";
            SPlanetDegree[28] = GlobalState.SegmentSeparator;
            SPlanetDegree[29] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[7];
            // The joined text is expanded once more, and the header loop places Latitudes[i] in
            // column i. The label order here must therefore match the column order of the data
            // cells.
            Latitudes = GlobalState.ExpandTemplateSegments(string.Concat(SPlanetDegree), ref LanguageResources);
			StackPanel sp = new StackPanel();
			sp.Orientation = Orientation.Vertical;
			// g is the positioned one-cell host, and the Viewbox fills its only cell.
			Grid g = new Grid();
			g.RowDefinitions.Add(new RowDefinition());
			g.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb = new Viewbox();
			// Left and top pass through ScaleHorizontal and ScaleVertical, while right and bottom are used as passed.
			g.Margin = new Thickness(PNowLeft, PNowTop, X2, Y2);
			g.Width = width * WidthScale;
			g.Height = height * HeightScale;
			g.HorizontalAlignment = HorizontalAlignment.Left;
			Grid.SetRow(vb, 0);
			Grid.SetColumn(vb, 0);
			// Fill scales width and height independently, so the table is stretched to exactly g's
			// box even if that changes its proportions.
			vb.Stretch = Stretch.Fill;
			vb.HorizontalAlignment = HorizontalAlignment.Left;
			vb.VerticalAlignment = VerticalAlignment.Center;
			img.VerticalAlignment = VerticalAlignment.Top;
			img.Width = width * WidthScale;
			img.Height = height * HeightScale;
			string sDegree = "";
			// These are fourteen widths in base units times ScaleX, in column order. They sum to
			// 640, so with ScaleX 1 the grid is 640 wide before the Viewbox scales it.
			ColumnDefinition clm = new ColumnDefinition();
			clm.Width = new GridLength(35 * ScaleX);
			img.ColumnDefinitions.Add(clm);
			clm = new ColumnDefinition();
            clm.Width = new GridLength(17 * ScaleX);
			img.ColumnDefinitions.Add(clm);
			clm = new ColumnDefinition();
			clm.Width = new GridLength(18 * ScaleX);
			img.ColumnDefinitions.Add(clm);
			clm = new ColumnDefinition();
			clm.Width = new GridLength(60 * ScaleX);
			img.ColumnDefinitions.Add(clm);
			clm = new ColumnDefinition();
			clm.Width = new GridLength(45 * ScaleX);
			img.ColumnDefinitions.Add(clm);
			clm = new ColumnDefinition();
			clm.Width = new GridLength(70 * ScaleX);
			img.ColumnDefinitions.Add(clm);
			clm = new ColumnDefinition();
			clm.Width = new GridLength(40 * ScaleX);
			img.ColumnDefinitions.Add(clm);
			clm = new ColumnDefinition();
			clm.Width = new GridLength(40 * ScaleX);
			img.ColumnDefinitions.Add(clm);
			clm = new ColumnDefinition();
			clm.Width = new GridLength(40 * ScaleX);
			img.ColumnDefinitions.Add(clm);
			clm = new ColumnDefinition();
			clm.Width = new GridLength(63 * ScaleX);
			img.ColumnDefinitions.Add(clm);
			clm = new ColumnDefinition();
			clm.Width = new GridLength(42 * ScaleX);
			img.ColumnDefinitions.Add(clm);
			clm = new ColumnDefinition();
			clm.Width = new GridLength(50 * ScaleX);
			img.ColumnDefinitions.Add(clm);
			clm = new ColumnDefinition();
			clm.Width = new GridLength(50 * ScaleX);
			img.ColumnDefinitions.Add(clm);
			clm = new ColumnDefinition();
			clm.Width = new GridLength(70 * ScaleX);
			img.ColumnDefinitions.Add(clm);
			byte[] Arrtara;
			ArrObj.CallGrahTaraCalc(out Arrtara);
			// Astronomy is created on first use and kept in the field, so later builds reuse the
			// same instance.
			if (Astronomy == null)
			{
				Astronomy = new DallaRa.Astronomy();
			}
			double[][] ARRShadBal;
			// The data loop reads ARRShadBal[9] at indexes 0 to 6, so that inner array needs at
			// least seven entries.
			Astronomy.CallShadBalCalc(out ARRShadBal);
			Jamini Arr=new Jamini();
			short[] ArrKarakamsha;
			// The loop subtracts one from ArrKarakamsha[j] for j 1 to 9, so those values count
			// from 1. A zero would index KarakNames at -1 and throw.
			Arr.CallKarakCalc(out ArrKarakamsha);
			// row starts at -1, so this first increment makes the header row 0. After the data
			// loop row is 10, with rows 1 to 10 holding the ten entries.
			img.RowDefinitions.Add(new RowDefinition());
			row++;
			// Grid treats a column index past the last column as the last column. Any Latitudes
			// entry beyond the fourteenth would therefore land in column 13 on top of that header.
			for (i = 0; i < Latitudes.Length; i++)
			{
				tb = new TextBlock();
				tb.FontSize = HeaderFontSize;
				tb.FontFamily = Fonts.TextFamily08;
				tb.FontWeight = GetFontWeight(Fonts.TextStyle08);
				tb.FontStyle = GetFontStyle(Fonts.TextStyle08);
				Grid.SetRow(tb, row);
				Grid.SetColumn(tb, i);
				// The degree heading is centred to match the centred degree values in column 3.
				// The other headings are indented by BorderPadLeft.
				if (i == 3)
				{
					tb.HorizontalAlignment = HorizontalAlignment.Center;
				}
				else
				{
					tb.HorizontalAlignment = HorizontalAlignment.Left;
					tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				}
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				tb.Text = Latitudes[i].Trim();
				img.Children.Add(tb);
			}
			// Each pass adds one row for entry j, from 0 to 9. Columns 0 to 9 are filled on every
			// row. Column 10 is filled for j 0 to 7 and left blank for 8 and 9, and columns 11 to
			// 13 are filled for j 1 to 9 and left blank on the first data row.
			for (j = 0; j <= 9; j++)
			{
				img.RowDefinitions.Add(new RowDefinition());
				row++;
				tb = new TextBlock();
				tb.FontSize = LabelFontSize;
				tb.FontFamily = Fonts.TextFamily03;
				tb.FontWeight = GetFontWeight(Fonts.TextStyle03);
				tb.FontStyle = GetFontStyle(Fonts.TextStyle03);
				Grid.SetRow(tb, row);
				Grid.SetColumn(tb, 0);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				tb.VerticalAlignment = VerticalAlignment.Center;
				// Column 0 shows PlanetNames2 by position j. Columns 7 and 8 reuse the same array,
				// indexed by the NakshatraLord and SubLord values, so those values must also be
				// valid positions in it.
				tb.Text = PlanetNames2[j];
				img.Children.Add(tb);
				tb = new TextBlock();
				tb.FontSize = SmallFontSize2;
				tb.FontFamily = Fonts.TextFamily05;
				tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
				tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(tb, row);
				Grid.SetColumn(tb, 1);
				tb.HorizontalAlignment = HorizontalAlignment.Center;
				tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tb.VerticalAlignment = VerticalAlignment.Center;
				// The Retro value is used as an index, so it must fall within RetroNames. The same holds
				// for Combust with CombustNames and for every lookup array in this loop.
				tb.Text = RetroNames[(int)DallaRa.GlobalFunction.ActiveSet.Retro[j]];
				img.Children.Add(tb);
				tb = new TextBlock();
				tb.FontSize = SmallFontSize2;
				tb.FontFamily = Fonts.TextFamily05;
				tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
				tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(tb, row);
				Grid.SetColumn(tb, 2);
				tb.HorizontalAlignment = HorizontalAlignment.Center;
				tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Text = CombustNames[(int)DallaRa.GlobalFunction.ActiveSet.Combust[j]];
				img.Children.Add(tb);
				tb = new TextBlock();
				tb.FontSize = SmallFontSize2;
				tb.FontFamily = Fonts.TextFamily05;
				tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
				tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(tb, row);
				Grid.SetColumn(tb, 4);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				tb.VerticalAlignment = VerticalAlignment.Center;
				// Cells are added in the column order 0, 1, 2, 4, 3. This has no effect on layout,
				// because placement comes from Grid.SetColumn and not from child order.
				tb.Text = SignNames[(int)ArrBirthnakshatralord[j]];
				img.Children.Add(tb);
				// sDegree is overwritten on every pass before the column 3 cell reads it.
				formatter.FormatHourMinuteSecondRound(ArrPlanetDegree[j], out sDegree);
				tb = new TextBlock();
				tb.FontSize = CellFontSize;
				tb.FontFamily = Fonts.TextFamily25;
				tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
				tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(tb, row);
				Grid.SetColumn(tb, 3);
				tb.HorizontalAlignment = HorizontalAlignment.Center;
				tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Text = sDegree;
				img.Children.Add(tb);
				tb = new TextBlock();
				tb.FontSize = SmallFontSize2;
				tb.FontFamily = Fonts.TextFamily05;
				tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
				tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(tb, row);
				Grid.SetColumn(tb, 5);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Text = NakshatraNames3[(int)ArrKarak[j]];
				img.Children.Add(tb);
				tb = new TextBlock();
				tb.FontSize = CellFontSize;
				tb.FontFamily = Fonts.TextFamily25;
				tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
				tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(tb, row);
				Grid.SetColumn(tb, 6);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				tb.VerticalAlignment = VerticalAlignment.Center;
				// Column 6 prints the integer as it stands, with no lookup array.
				tb.Text = ArrOwnerClr[j].ToString();
				img.Children.Add(tb);
				tb = new TextBlock();
				tb.FontSize = SmallFontSize2;
				tb.FontFamily = Fonts.TextFamily05;
				tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
				tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(tb, row);
				Grid.SetColumn(tb, 7);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Text = PlanetNames2[(int)DallaRa.GlobalFunction.ActiveSet.NakshatraLord[j]];
				img.Children.Add(tb);
				tb = new TextBlock();
				tb.FontSize = SmallFontSize2;
				tb.FontFamily = Fonts.TextFamily05;
				tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
				tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(tb, row);
				Grid.SetColumn(tb, 8);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Text = PlanetNames2[(int)DallaRa.GlobalFunction.ActiveSet.SubLord[j]];
				img.Children.Add(tb);
				tb = new TextBlock();
				tb.FontSize = SmallFontSize2;
				tb.FontFamily = Fonts.TextFamily05;
				tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
				tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(tb, row);
				Grid.SetColumn(tb, 9);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				tb.VerticalAlignment = VerticalAlignment.Center;
				if (j < 10)
				{
					tb.Text = NakshatraNames[(int)ArrOwner[j]];
				}
				else
				{
					tb.Text = NakshatraNames[0];
				}
				img.Children.Add(tb);
				// Column 10 reads ARRShadBal[9] shifted by one, so row j shows entry j - 1: j 1
				// shows entry 0 and j 7 shows entry 6. Row 0 gets the fixed text 0:00 instead.
				if (j > 0 && j < 8)
				{
					tb = new TextBlock();
					tb.FontSize = CellFontSize;
					tb.FontFamily = Fonts.TextFamily25;
					tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
					tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
					Grid.SetRow(tb, row);
					Grid.SetColumn(tb, 10);
					tb.HorizontalAlignment = HorizontalAlignment.Left;
					tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
					tb.VerticalAlignment = VerticalAlignment.Center;
					// F2 rounds to two decimals using the current culture. For example, 3.456
					// prints as 3.46, and the decimal mark follows that culture.
					tb.Text = string.Format("{0:F2}", ARRShadBal[9][j - 1]);
					img.Children.Add(tb);
				}
				else if (j == 0)
				{
					tb = new TextBlock();
					tb.FontSize = CellFontSize;
					tb.FontFamily = Fonts.TextFamily25;
					tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
					tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
					Grid.SetRow(tb, row);
					Grid.SetColumn(tb, 10);
					tb.HorizontalAlignment = HorizontalAlignment.Left;
					tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
					tb.VerticalAlignment = VerticalAlignment.Center;
					tb.Text = "0:00";
					img.Children.Add(tb);
				}
				// Columns 11 to 13 start at j 1. Column 12 reads PlanetNames4 shifted by one, so j
				// 1 shows its entry 0 and j 9 its entry 8.
				if (j > 0 && j < 10)
				{
					tb = new TextBlock();
					tb.FontSize = SmallFontSize2;
					tb.FontFamily = Fonts.TextFamily05;
					tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
					tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
					Grid.SetRow(tb, row);
					Grid.SetColumn(tb, 12);
					tb.HorizontalAlignment = HorizontalAlignment.Left;
					tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
					tb.VerticalAlignment = VerticalAlignment.Center;
					tb.Text = PlanetNames4[j - 1];
					img.Children.Add(tb);
					tb = new TextBlock();
					tb.FontSize = SmallFontSize2;
					tb.FontFamily = Fonts.TextFamily05;
					tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
					tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
					Grid.SetRow(tb, row);
					Grid.SetColumn(tb, 11);
					tb.HorizontalAlignment = HorizontalAlignment.Left;
					tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
					tb.VerticalAlignment = VerticalAlignment.Center;
					tb.Text = KarakNames[ArrKarakamsha[j] - 1];
					img.Children.Add(tb);
					tb = new TextBlock();
					tb.FontSize = SmallFontSize2;
					tb.FontFamily = Fonts.TextFamily05;
					tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
					tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
					Grid.SetRow(tb, row);
					Grid.SetColumn(tb, 13);
					tb.HorizontalAlignment = HorizontalAlignment.Left;
					tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
					tb.VerticalAlignment = VerticalAlignment.Center;
					// Arrtara is indexed by j without a shift, so it needs entries up to index 9
					// even though index 0 is never read here.
					tb.Text = StarNames[(int)Arrtara[j]];
					img.Children.Add(tb);
				}
			}
			// The border always wraps the table. Thickness, colour and corner radius are set only
			// when BordersEnabled is true.
			Border bdr = new Border();
			if (BordersEnabled)
			{
				bdr.BorderThickness = new Thickness(1, 1, 1, 1);
				bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				bdr.CornerRadius = new CornerRadius(BorderRadius);
			}
			// The rule helpers run only after every cell exists. With row at 10, this call gets
			// 11, the header plus ten data rows. img is passed by ref, so a helper may replace it;
			// bdr.Child is set afterwards, so it always takes the final grid.
			AddVerticalRules(ref img, 0, row + 1, 13);
			int[] CC = new int[1];
			// CC is a one-element array holding 0.
			AddRowRules(ref img, CC, 15, 1);
			AddRangeRowRules(ref img, 1, 14, row);
			// The nesting is table inside border, border inside Viewbox, Viewbox inside the outer
			// grid, and the outer grid inside Page.
			bdr.Child = img;
			vb.Child = bdr;
			g.Children.Add(vb);
			// g is added to Page without clearing it first, so each call appends another section
			// to whatever Page already holds.
			Page.Children.Add(g);
		}
#endregion
#endregion
    }
}
