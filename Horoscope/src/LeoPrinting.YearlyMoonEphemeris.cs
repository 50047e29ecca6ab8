/*
 * Builds one printed page: a yearly table of the Moon's entries, starting from January 1 of
 * StartYear, laid out as a WPF Grid. Page setup runs first (StartPage, then ComputeScale), so the
 * ScaleX and ScaleY values read afterwards are the ones for this page. The Panchang engine then
 * returns the samvat and seven hashtables keyed by entry index, and RoL gives the number of
 * entries. Rows are added in a fixed order: two title rows, two header rows, one row per group of
 * up to seven entries, optional vertical rules, then a footer legend. The grid is wrapped in a
 * Border and a Viewbox and added to Page; font sizes and Latitudes are class fields set along the
 * way.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPrinting.xaml
	/// </summary>
	public sealed partial class LeoPrinting : UserControl
    {
		/// <summary>
		/// Left and top are scaled into the outer margin, while right and bottom pass into it
		/// unscaled. Width and height, multiplied by WidthScale and HeightScale, set both the table
		/// grid and its outer grid. The row index trw starts at -1 and goes up by one with every
		/// RowDefinition added, so it always names the newest row.
		/// </summary>
		private void BuildPanchangPage5(double left, double right, double top, double bottom, double width, double height)
		{
			double leftEdge = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			double leftOffset, rw;
			double blc;

			StartPage();
			ComputeScale(width, height);

			BaseOffset = 0;
			// LeftOffset and rw become the left and top of innGrd_T's margin below.
			leftOffset = ScaleHorizontal(leftEdge);
			rw = ScaleVertical(top);
			// Fonts scale by the smaller of the column factor (ScaleX) and the row factor
			// (ScaleY). For example, 1.2 and 0.9 give 0.9, so BaseSize + Padding of 10 becomes
			// 9. The int cast truncates, so 9.5 also becomes 9.
			blc = ScaleX;
			if (ScaleX > ScaleY)
			{
				blc = ScaleY;
			}
			SmallFontSize2 = (int)((BaseSize + Padding) * blc);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * blc);
			LabelFontSize = (int)((LabelBaseSize + Padding) * blc);
			TitleFontSize2 = (int)((SubTitleBaseSize + Padding) * blc);
			CellFontSize = (int)((ValueBaseSize + Padding) * blc);
			TitleFontSize = (int)(TitleBaseSize * blc);

			DallaRa.Panchang panchang = new DallaRa.Panchang();
			DallaRa.DtType DateOfPunchang;
			DateOfPunchang = new DallaRa.DtType();
			// The engine is given only this January 1 date. Everything in the table comes from the
			// entries it returns for that start.
			DateTime aDt = new DateTime(StartYear, 1, 1);
			DateOfPunchang.Day = aDt.Day;
			DateOfPunchang.Month = aDt.Month;
			DateOfPunchang.Year = aDt.Year;

			// After the engine call, each table is read with an int key from 0 up to RoL. MNCHT
			// holds DtType dates, MDMHT and MDAHT hold indexes into SignNames3 and
			// PakshaTableNames, MikHT holds a sign suffix where "0" means none, and MNPHT, MPHT
			// and MDTHT hold numbers shown in the cells.
			Hashtable MNCHT = null, MDTHT = null, MPHT = null, MDAHT = null, MNPHT = null, MDMHT = null, MikHT = null;
			int iSamvat = 0;
			panchang.CallForSamvat(DateOfPunchang, out iSamvat);

			// RoL is the entry count and bounds every index used in the data loop.
			int RoL = panchang.CallEphemeriesMoonDegree(DateOfPunchang, out MNCHT, out MDTHT, out MPHT, out MDAHT, out MNPHT, out MDMHT, out MikHT);

			CalculationHelpers calc = new CalculationHelpers();

			Grid grdCalDetails = new Grid();

			grdCalDetails.Width = width * WidthScale;
			grdCalDetails.Height = height * HeightScale;

			// The table has eleven columns: month, day, sign, paksha, then seven weekday columns
			// (4 to 10). Their widths are 41, 30, 41, 30, six of 71 and one of 72, which totals
			// 640 × ScaleX. The column spans of 11 used below depend on this count.
			ColumnDefinition gridCol_1 = new ColumnDefinition();
			gridCol_1.Width = new GridLength(41d * ScaleX);
			grdCalDetails.ColumnDefinitions.Add(gridCol_1);
			gridCol_1 = new ColumnDefinition();
			gridCol_1.Width = new GridLength(30d * ScaleX);
			grdCalDetails.ColumnDefinitions.Add(gridCol_1);

			gridCol_1 = new ColumnDefinition();
			gridCol_1.Width = new GridLength(41d * ScaleX);
			grdCalDetails.ColumnDefinitions.Add(gridCol_1);
			gridCol_1 = new ColumnDefinition();
			gridCol_1.Width = new GridLength(30d * ScaleX);
			grdCalDetails.ColumnDefinitions.Add(gridCol_1);

			gridCol_1 = new ColumnDefinition();
			gridCol_1.Width = new GridLength(71d * ScaleX);
			grdCalDetails.ColumnDefinitions.Add(gridCol_1);
			gridCol_1 = new ColumnDefinition();
			gridCol_1.Width = new GridLength(71d * ScaleX);
			grdCalDetails.ColumnDefinitions.Add(gridCol_1);
			gridCol_1 = new ColumnDefinition();
			gridCol_1.Width = new GridLength(71d * ScaleX);
			grdCalDetails.ColumnDefinitions.Add(gridCol_1);
			gridCol_1 = new ColumnDefinition();
			gridCol_1.Width = new GridLength(71d * ScaleX);
			grdCalDetails.ColumnDefinitions.Add(gridCol_1);
			gridCol_1 = new ColumnDefinition();
			gridCol_1.Width = new GridLength(71d * ScaleX);
			grdCalDetails.ColumnDefinitions.Add(gridCol_1);
			gridCol_1 = new ColumnDefinition();
			gridCol_1.Width = new GridLength(71d * ScaleX);
			grdCalDetails.ColumnDefinitions.Add(gridCol_1);
			gridCol_1 = new ColumnDefinition();
			gridCol_1.Width = new GridLength(72d * ScaleX);
			grdCalDetails.ColumnDefinitions.Add(gridCol_1);

			String tmptxt;
			string tm = "";
			int trw = -1;

			#region For Title
			// The one-cell outer grid holds a Viewbox with Stretch.Fill, so the finished table is
			// stretched to fill innGrd_T whatever its natural size.
			Grid innGrd_T = new Grid();
			innGrd_T.RowDefinitions.Add(new RowDefinition());
			ColumnDefinition ColDef_T = new ColumnDefinition();
			innGrd_T.ColumnDefinitions.Add(ColDef_T);
			Viewbox vbx_T = new Viewbox();

			innGrd_T.Margin = new Thickness(leftOffset, rw, rightMargin, bottomMargin);
			innGrd_T.Width = width * WidthScale;
			innGrd_T.Height = height * HeightScale;
			innGrd_T.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(vbx_T, 0);
			Grid.SetColumn(vbx_T, 0);
			vbx_T.HorizontalAlignment = HorizontalAlignment.Left;
			vbx_T.Stretch = Stretch.Fill;
			#endregion

			#region First Row, Title
			grdCalDetails.RowDefinitions.Add(new RowDefinition());
			trw = trw + 1;
			// Only this title row has a fixed height, 20 × ScaleY. Every other RowDefinition keeps
			// the WPF default of one star, so those rows share the remaining height equally.
			grdCalDetails.RowDefinitions[trw].Height = new GridLength(20d * ScaleY);

			// For a ChartType other than 0 or 11, the parentheses runs are set 3 points smaller
			// than the title text; a TitleFontSize of 18 gives 15.
			int ayks = TitleFontSize;
			if ((ChartType != (byte)0) && (ChartType != (byte)11))
			{
				ayks = TitleFontSize - 3;
			}
			TextBlock PTlR1 = new TextBlock();
			PTlR1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(PTlR1, trw);
			Grid.SetColumn(PTlR1, 0);
			Grid.SetColumnSpan(PTlR1, 11);
			PTlR1.HorizontalAlignment = HorizontalAlignment.Center;
			PTlR1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			Run PTlR1_R1 = new Run();
			PTlR1_R1.FontSize = TitleFontSize;
			PTlR1_R1.FontFamily = Fonts.TextFamily09;
			PTlR1_R1.FontWeight = System.Windows.FontWeights.Bold;
			PTlR1_R1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			// The title joins two localized template segments with Separator and ends with the
			// year taken from DateOfPunchang.
			PTlR1_R1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEphMoonRpt"), ref LanguageResources)[0] + " " +
				Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3]
				+ " " + DateOfPunchang.Year;
			PTlR1.Inlines.Add(PTlR1_R1);

			PTlR1_R1 = new Run();
			PTlR1_R1.FontSize = ayks;
			PTlR1_R1.FontFamily = Fonts.TextFamily25;
			PTlR1_R1.FontWeight = System.Windows.FontWeights.Bold;
			PTlR1_R1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			PTlR1_R1.Text = " (";
			PTlR1.Inlines.Add(PTlR1_R1);
			PTlR1_R1 = new Run();
			PTlR1_R1.FontSize = TitleFontSize;
			PTlR1_R1.FontFamily = Fonts.TextFamily09;
			PTlR1_R1.FontWeight = System.Windows.FontWeights.Bold;
			PTlR1_R1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			// The samvat range shows the full number and then the last two digits of the next
			// year. For iSamvat 2080, Substring(2) of "2081" gives "81", so the text reads 2080,
			// Separator, 81.
			PTlR1_R1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Samvat"), ref LanguageResources)[0] + " " + iSamvat + Separator + (iSamvat + 1).ToString().Substring(2);
			PTlR1.Inlines.Add(PTlR1_R1);
			PTlR1_R1 = new Run();
			PTlR1_R1.FontSize = ayks;
			PTlR1_R1.FontFamily = Fonts.TextFamily25;
			PTlR1_R1.FontWeight = System.Windows.FontWeights.Bold;
			PTlR1_R1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			PTlR1_R1.Text = ")";
			PTlR1.Inlines.Add(PTlR1_R1);
			grdCalDetails.Children.Add(PTlR1);
			#endregion

			#region Second Row, Title
			grdCalDetails.RowDefinitions.Add(new RowDefinition());
			trw = trw + 1;

			double utime = DallaRa.GlobalFunction.ActiveSet.dZone / 15.0d;
			calc.FormatDegreeMinuteSecond(utime, out tm);

			// This value is the birth-time hour as a decimal, minus dZone / 15, plus TCor. For TOB
			// 5:30:00 and dZone 82.5, that is 5.5 − 5.5 = 0 plus TCor. Its formatted form in tm is
			// printed at the start of the second title row.
			double ist = DallaRa.GlobalFunction.ActiveSet.TOB.Hour + DallaRa.GlobalFunction.ActiveSet.TOB.Minute / 60.0d + DallaRa.GlobalFunction.ActiveSet.TOB.Second / 3600.0d - DallaRa.GlobalFunction.ActiveSet.dZone / 15.0d + DallaRa.GlobalFunction.ActiveSet.TCor;
			calc.FormatMinuteSecondOffset(ist, out tm);

			tmptxt = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEphMoonRpt"), ref LanguageResources)[1];
			// The suffix after the TOB time is template segment 1 before noon and segment 2 from
			// hour 12 onward.
			if (DallaRa.GlobalFunction.ActiveSet.TOB.Hour >= 12)
			{
				tmptxt = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEphMoonRpt"), ref LanguageResources)[2];
			}

			ayks = HeaderFontSize;
			if ((ChartType != (byte)0) && (ChartType != (byte)11))
			{
				ayks = HeaderFontSize - 3;
			}
			PTlR1 = new TextBlock();
			PTlR1.FontWeight = System.Windows.FontWeights.Bold;
			Grid.SetRow(PTlR1, trw);
			Grid.SetColumn(PTlR1, 0);
			Grid.SetColumnSpan(PTlR1, 11);
			PTlR1.HorizontalAlignment = HorizontalAlignment.Center;
			PTlR1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			PTlR1_R1 = new Run();
			PTlR1_R1.FontSize = ayks;
			PTlR1_R1.FontFamily = Fonts.TextFamily25;
			PTlR1_R1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			PTlR1_R1.Text = tm + " ";
			PTlR1.Inlines.Add(PTlR1_R1);
			PTlR1_R1 = new Run();
			PTlR1_R1.FontSize = HeaderFontSize;
			PTlR1_R1.FontFamily = Fonts.TextFamily06;
			PTlR1_R1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			PTlR1_R1.Text = TimeUnitLabels[0];
			PTlR1.Inlines.Add(PTlR1_R1);
			PTlR1_R1 = new Run();
			PTlR1_R1.FontSize = ayks;
			PTlR1_R1.FontFamily = Fonts.TextFamily25;
			PTlR1_R1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			PTlR1_R1.Text = " U.T., " + DallaRa.GlobalFunction.ActiveSet.TOB.TimeToStr();
			PTlR1.Inlines.Add(PTlR1_R1);

			PTlR1_R1 = new Run();
			PTlR1_R1.FontSize = HeaderFontSize;
			PTlR1_R1.FontFamily = Fonts.TextFamily06;
			PTlR1_R1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			PTlR1_R1.Text = " " + tmptxt;
			PTlR1.Inlines.Add(PTlR1_R1);
			PTlR1_R1 = new Run();
			PTlR1_R1.FontSize = ayks;
			PTlR1_R1.FontFamily = Fonts.TextFamily25;
			PTlR1_R1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			PTlR1_R1.Text = " IST";
			PTlR1.Inlines.Add(PTlR1_R1);
			grdCalDetails.Children.Add(PTlR1);
			#endregion

			#region Rows, fs_ChHeading
			grdCalDetails.RowDefinitions.Add(new RowDefinition());
			trw = trw + 1;

			// These lines, 0.5 thick at top and bottom, sit at the bottom of the second title row
			// and span all eleven columns. They separate the titles from the headers.
			Border abr1 = new Border();
			Border abr;

			abr1.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
			abr1.CornerRadius = new CornerRadius(BorderRadius);
			abr1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			abr1.HorizontalAlignment = HorizontalAlignment.Stretch;
			abr1.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(abr1, trw - 1);
			Grid.SetColumn(abr1, 0);
			Grid.SetColumnSpan(abr1, 11);
			grdCalDetails.Children.Add(abr1);

			// Latitudes is overwritten with the two localized headings for the first two column
			// pairs; any earlier contents are replaced.
			Latitudes = new string[2];
			Latitudes[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0];
			Latitudes[1] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[6];

			PTlR1 = new TextBlock();
			PTlR1.FontSize = HeaderFontSize;
			PTlR1.FontFamily = Fonts.TextFamily08;
			PTlR1.FontWeight = System.Windows.FontWeights.Bold;
			PTlR1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(PTlR1, trw);
			Grid.SetColumn(PTlR1, 0);
			Grid.SetColumnSpan(PTlR1, 2);
			PTlR1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			PTlR1.Text = Latitudes[0];
			grdCalDetails.Children.Add(PTlR1);

			PTlR1 = new TextBlock();
			PTlR1.FontSize = HeaderFontSize;
			PTlR1.FontFamily = Fonts.TextFamily08;
			PTlR1.FontWeight = System.Windows.FontWeights.Bold;
			PTlR1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(PTlR1, trw);
			Grid.SetColumn(PTlR1, 2);
			Grid.SetColumnSpan(PTlR1, 2);
			PTlR1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			PTlR1.Text = Latitudes[1];
			grdCalDetails.Children.Add(PTlR1);

			// Loop values 1 to 7 map to columns 4 to 10 and to WeekdayNames indexes 0 to 6, so
			// WeekdayNames needs at least seven entries.
			for (int iic = 1; iic < 8; iic++)
			{
				PTlR1 = new TextBlock();
				PTlR1.FontSize = HeaderFontSize;
				PTlR1.FontFamily = Fonts.TextFamily08;
				PTlR1.FontWeight = System.Windows.FontWeights.Bold;
				PTlR1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(PTlR1, trw);
				Grid.SetColumn(PTlR1, iic + 3);
				PTlR1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				PTlR1.Text = WeekdayNames[iic - 1];
				grdCalDetails.Children.Add(PTlR1);
			}
			#endregion

			#region Third Row, fs_ChHeading
			grdCalDetails.RowDefinitions.Add(new RowDefinition());
			trw = trw + 1;

			PTlR1 = new TextBlock();
			PTlR1.FontSize = HeaderFontSize;
			PTlR1.FontFamily = Fonts.TextFamily08;
			PTlR1.FontWeight = System.Windows.FontWeights.Bold;
			PTlR1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(PTlR1, trw);
			Grid.SetColumn(PTlR1, 2);
			Grid.SetColumnSpan(PTlR1, 2);
			PTlR1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			PTlR1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[1];
			grdCalDetails.Children.Add(PTlR1);

			// The second header row puts the same localized label, followed by a degree and minute
			// marker, over each of the seven weekday columns.
			for (int iic = 1; iic < 8; iic++)
			{
				PTlR1 = new TextBlock();
				Grid.SetRow(PTlR1, trw);
				Grid.SetColumn(PTlR1, iic + 3);
				PTlR1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				PTlR1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				PTlR1.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
				PTlR1_R1 = new Run();
				PTlR1_R1.FontSize = HeaderFontSize;
				PTlR1_R1.FontFamily = Fonts.TextFamily08;
				PTlR1_R1.FontWeight = System.Windows.FontWeights.Bold;
				PTlR1_R1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				PTlR1_R1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPunchEphPlanetRpt"), ref LanguageResources)[5];
				PTlR1.Inlines.Add(PTlR1_R1);
				PTlR1_R1 = new Run();
				PTlR1_R1.FontSize = HeaderFontSize;
				PTlR1_R1.FontFamily = Fonts.TextFamily25;
				PTlR1_R1.FontWeight = System.Windows.FontWeights.Bold;
				PTlR1_R1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				PTlR1_R1.Text = "  ˚    '";
				PTlR1.Inlines.Add(PTlR1_R1);
				grdCalDetails.Children.Add(PTlR1);
			}
			#endregion

			// Tt holds the last month name printed and tp the last sign text printed. Both start
			// empty, so the first data row always prints a month and a sign.
			string tt = "";
			string tm1 = "";
			string tp = "";
			string tg = "";

			DallaRa.DtType dttemp = new DallaRa.DtType();
			// Rpt + 1 gives 11, the same number as the table's columns, and is passed to both
			// row-rule helpers.
			int rpt = 10;

			#region For Mid Rest of Month
			for (int iic = 0; iic < RoL; iic++)
			{
				grdCalDetails.RowDefinitions.Add(new RowDefinition());
				trw = trw + 1;

				// A MikHT value of "0" adds nothing. Any other value is appended to the sign name
				// in column 2.
				tm = MikHT[iic].ToString();
				if (tm == "0")
				{
					tm = "";
				}

				// The month, day, sign and paksha columns come only from the row's first entry,
				// index iic. The weekday cells use all of the row's entries.
				dttemp = ((DallaRa.DtType)MNCHT[iic]);
				tm1 = MonthNames[dttemp.Month - 1];
				tg = SignNames3[System.Convert.ToInt32(MDMHT[iic])] + tm;

				if (tt != tm1)
				{
					TextBlock atxtblk_left = new TextBlock();
					atxtblk_left.FontSize = SmallFontSize2;
					atxtblk_left.FontFamily = Fonts.TextFamily05;
					atxtblk_left.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					Grid.SetRow(atxtblk_left, trw);
					Grid.SetColumn(atxtblk_left, 0);
					atxtblk_left.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					atxtblk_left.Text = tm1 + " ";

					grdCalDetails.Children.Add(atxtblk_left);
				}

				#region For Time_Range

				// A sign label is printed only when its text, including the MikHT suffix, changes.
				// Tp is updated at once.
				if (tp != tg)
				{
					tp = tg;

					TextBlock atxtblk1 = new TextBlock();
					atxtblk1.FontSize = SmallFontSize2;
					atxtblk1.FontFamily = Fonts.TextFamily05;
					atxtblk1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					Grid.SetRow(atxtblk1, trw);
					Grid.SetColumn(atxtblk1, 2);
					atxtblk1.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					atxtblk1.Text = tg + " ";

					grdCalDetails.Children.Add(atxtblk1);
				}
				#endregion

				TextBlock atxtblk5 = new TextBlock();
				atxtblk5.FontSize = CellFontSize;
				atxtblk5.FontFamily = Fonts.TextFamily25;
				atxtblk5.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(atxtblk5, trw);
				Grid.SetColumn(atxtblk5, 1);
				atxtblk5.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				atxtblk5.Text = dttemp.Day.ToString();

				grdCalDetails.Children.Add(atxtblk5);

				TextBlock atxtblk6 = new TextBlock();
				Grid.SetRow(atxtblk6, trw);
				Grid.SetColumn(atxtblk6, 3);
				atxtblk6.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				Run atxtblk6_R1 = new Run();
				atxtblk6_R1.FontFamily = Fonts.TextFamily05;
				// Column 3 shows the PakshaTableNames text picked by MDAHT, followed by the MNPHT
				// number in the numeric font.
				atxtblk6_R1.Text = PakshaTableNames[System.Convert.ToInt32(MDAHT[iic])];
				atxtblk6_R1.FontSize = SmallFontSize2;
				atxtblk6_R1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				atxtblk6.Inlines.Add(atxtblk6_R1);
				atxtblk6_R1 = new Run();
				atxtblk6_R1.FontFamily = Fonts.TextFamily25;
				atxtblk6_R1.Text = MNPHT[iic].ToString();
				atxtblk6_R1.FontSize = CellFontSize;
				atxtblk6_R1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				atxtblk6.Inlines.Add(atxtblk6_R1);
				grdCalDetails.Children.Add(atxtblk6);

				int impIdx, bl;
				String rt;
				int ii_Dg, ii_Sg, ii_N_Dg, ii_N_Sg;
				ii_N_Dg = 0;
				ii_Dg = 0;
				ii_N_Sg = 0;
				ii_Sg = 0;
				impIdx = iic;
				rt = "";
				// Bl starts at 1 and goes up after every cell. A cell sets it to 0 only when a
				// mark applies, so the "#" or "$" prefix appears only on the cell that set it; rt
				// keeps its last value but is shown only when bl is 0.
				bl = 1;

				for (int i = 1; i < 8; i++)
				{
					// For the row's last entry of the year, impIdx + 1 equals RoL. If that key is
					// absent, the Hashtable indexer returns null and Convert.ToInt32 turns it into
					// 0.
					ii_Dg = System.Convert.ToInt32(MNPHT[impIdx]);
					ii_Sg = System.Convert.ToInt32(MDAHT[impIdx]);
					ii_N_Dg = System.Convert.ToInt32(MNPHT[impIdx + 1]);
					ii_N_Sg = System.Convert.ToInt32(MDAHT[impIdx + 1]);
					// Each entry is compared with the next. The mark is "#" when MDAHT and MNPHT
					// both match, and "$" when MDAHT matches and the next MNPHT is two higher.
					// When MDAHT differs, "$" is also used if FloorRemainderFloat with 15, plus 1,
					// is equal for the next MNPHT and for the current MNPHT + 2.
					if (ii_N_Sg == ii_Sg)
					{
						if (ii_N_Dg == ii_Dg)
						{
							bl = 0;
							rt = "#";
						}
						else if (ii_N_Dg == (ii_Dg + 2))
						{
							bl = 0;
							rt = "$";
						}
					}
					else if (ii_N_Sg != ii_Sg && (CalculationHelpers.FloorRemainderFloat(ii_N_Dg, 15f) + 1f) == (CalculationHelpers.FloorRemainderFloat(ii_Dg + 2, 15f) + 1f))
					{
						bl = 0;
						rt = "$";
					}
					// The cell text is MPHT padded to two digits, so 7 gives "07", then a colon
					// and the MDTHT value formatted by FormatDegreeMinuteSecond, with any mark in
					// front.
					calc.FormatDegreeMinuteSecond(System.Convert.ToDouble(MDTHT[impIdx]), out tm);

					TextBlock atxtblk7 = new TextBlock();
					atxtblk7.FontSize = CellFontSize;
					atxtblk7.FontFamily = Fonts.TextFamily25;
					atxtblk7.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					Grid.SetRow(atxtblk7, trw);
					Grid.SetColumn(atxtblk7, i + 3);
					atxtblk7.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					atxtblk7.Margin = new Thickness(0, 0, 4, 0);
					if (bl == 0)
					{
						atxtblk7.Text = rt + string.Format("{0:D2}", System.Convert.ToInt32(MPHT[impIdx])) + ":" + tm;
					}
					else
					{
						atxtblk7.Text = string.Format("{0:D2}", System.Convert.ToInt32(MPHT[impIdx])) + ":" + tm;
					}
					grdCalDetails.Children.Add(atxtblk7);

					impIdx += 1;
					bl++;
					// This stops a short final row once all RoL entries are placed. Its remaining
					// weekday columns stay empty.
					if (impIdx >= RoL)
					{
						break;
					}
				}
				iic = impIdx - 1;

				// The first row of a new month gets a 0.25 line at the bottom of the row above,
				// spanning all columns. That row is the second header row on the first pass. Rows
				// within the same month instead get rules from AddRangeRowRules for the previous
				// row.
				if (tt != tm1)
				{
					tt = tm1;

					abr = new Border();
					abr.BorderThickness = new Thickness(0, 0.25, 0, 0);
					abr.CornerRadius = new CornerRadius(BorderRadius);
					abr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
					abr.HorizontalAlignment = HorizontalAlignment.Stretch;
					abr.VerticalAlignment = VerticalAlignment.Bottom;
					Grid.SetRow(abr, trw - 1);
					Grid.SetColumn(abr, 0);
					Grid.SetColumnSpan(abr, 11);

					grdCalDetails.Children.Add(abr);
				}
				else
				{
					AddRangeRowRules(ref grdCalDetails, trw - 1, rpt + 1, trw);
				}
			}
			#endregion

			// Without the outer border, vertical lines are drawn on the right of columns 1, 3 and
			// 10 and on the left of column 0. Each starts at row 2 and spans trw − 1 rows, which
			// reaches row trw, the last data row. A 0.5 double line then closes the bottom of that
			// row.
			if (BordersEnabled == false)
			{
				#region For Vertical Lines
				int[] PL2 = new int[] { 1, 3, 10 };
				for (int iip = 0; iip < PL2.Length; iip++)
				{
					abr = new Border();
					abr.BorderThickness = new Thickness(1, 0, 0, 0);
					abr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
					abr.HorizontalAlignment = HorizontalAlignment.Right;
					abr.VerticalAlignment = VerticalAlignment.Stretch;
					Grid.SetRow(abr, 2);
					Grid.SetColumn(abr, PL2[iip]);
					Grid.SetRowSpan(abr, trw - 1);
					grdCalDetails.Children.Add(abr);
				}

				abr = new Border();
				abr.BorderThickness = new Thickness(1, 0, 0, 0);
				abr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				abr.HorizontalAlignment = HorizontalAlignment.Left;
				abr.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(abr, 2);
				Grid.SetColumn(abr, 0);
				Grid.SetRowSpan(abr, trw - 1);
				grdCalDetails.Children.Add(abr);

				abr1 = new Border();
				abr1.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
				abr1.CornerRadius = new CornerRadius(BorderRadius);
				abr1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				abr1.HorizontalAlignment = HorizontalAlignment.Stretch;
				abr1.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(abr1, trw);
				Grid.SetColumn(abr1, 0);
				Grid.SetColumnSpan(abr1, 11);
				grdCalDetails.Children.Add(abr1);
				#endregion
			}

			#region LastRow
			// The footer symbols use a base 3 points smaller before scaling for a ChartType other
			// than 0 or 11. With FooterBaseSize 10, Padding 0 and blc 0.9, the text is 9 and the
			// symbols (int)(7 × 0.9) = 6.
			FooterFontSize = (int)((FooterBaseSize + Padding) * blc);
			AdjustedFontSize = (int)((FooterBaseSize + Padding) * blc);
			if ((ChartType != (byte)0) && (ChartType != (byte)11))
			{
				AdjustedFontSize = (int)((FooterBaseSize - 3 + Padding) * blc);
			}

			grdCalDetails.RowDefinitions.Add(new RowDefinition());
			trw = trw + 1;

			// The footer legend gives localized text for the "#" and "$" prefixes written in the
			// weekday cells.
			TextBlock PTlR1R = new TextBlock();
			PTlR1R.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
			Grid.SetRow(PTlR1R, trw);
			Grid.SetColumn(PTlR1R, 1);
			Grid.SetColumnSpan(PTlR1R, 11);
			PTlR1R.HorizontalAlignment = HorizontalAlignment.Left;
			Run PTlR5_R1 = new Run();
			PTlR5_R1.Text = "(#) ";
			PTlR5_R1.FontSize = AdjustedFontSize;
			PTlR5_R1.FontFamily = Fonts.TextFamily25;
			PTlR1R.Inlines.Add(PTlR5_R1);

			PTlR5_R1 = new Run();
			PTlR5_R1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAdhikNm"), ref LanguageResources)[1] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Tithi"), ref LanguageResources)[0];
			PTlR5_R1.FontSize = FooterFontSize;
			PTlR5_R1.FontFamily = Fonts.TextFamily01;
			PTlR1R.Inlines.Add(PTlR5_R1);

			PTlR5_R1 = new Run();
			PTlR5_R1.Text = ", ($) ";
			PTlR5_R1.FontSize = AdjustedFontSize;
			PTlR5_R1.FontFamily = Fonts.TextFamily25;
			PTlR1R.Inlines.Add(PTlR5_R1);

			PTlR5_R1 = new Run();
			PTlR5_R1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAdhikNm"), ref LanguageResources)[2] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Tithi"), ref LanguageResources)[0];
			PTlR5_R1.FontSize = FooterFontSize;
			PTlR5_R1.FontFamily = Fonts.TextFamily01;
			PTlR1R.Inlines.Add(PTlR5_R1);
			grdCalDetails.Children.Add(PTlR1R);
			#endregion

			Border LMgBrd = new Border();
			// The outer border is drawn only when BordersEnabled is true. Otherwise the Border has
			// no thickness, and the vertical lines drawn above frame the table instead.
			if (BordersEnabled)
			{
				LMgBrd.BorderThickness = new Thickness(1, 1, 1, 1);
				LMgBrd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				LMgBrd.CornerRadius = new CornerRadius(BorderRadius);
			}

			// These rules are added after the footer row exists, so trw here is the footer row's
			// index and is what AddVerticalRulesAt receives.
			int[] PS1 = new int[] { 1, 2 };
			AddRowRules(ref grdCalDetails, PS1, rpt + 1, 2);

			int[] ii = { 1, 3, 4, 5, 6, 7, 8, 9 };
			AddVerticalRulesAt(ref grdCalDetails, 3, ii, trw);

			// The nesting is fixed: the table grid goes into the Border, the Border into the
			// Viewbox, the Viewbox into the outer grid, and the outer grid onto Page.
			LMgBrd.Child = grdCalDetails;
			vbx_T.Child = LMgBrd;
			innGrd_T.Children.Add(vbx_T);
			Page.Children.Add(innGrd_T);
		}
	}
}
