/*
 * Builds a two-page table of dates for fifty consecutive years starting at StartYear, with one row
 * per year, using two WPF Grids, Bx_1 and Bx_2. Both grids get the same header rows: a title over
 * rows 0–1, a location line in row 2, month names in row 3 and paksha labels in row 4. The fifty
 * data rows follow. For each year, one database row supplies 26 month-and-paksha values in a fixed
 * order, and these are split 13 to the first grid and 13 to the second. When both grids are filled
 * and ruled, the first is wrapped and added to Page, PrintChartPage is called, and the page
 * counters are updated. The method stops there if the MaxPages limit is reached. Otherwise it
 * starts a fresh page for the second grid.
 */
using DallaRa;
using System;
using System.Data;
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
		/// Lays out both pages in one pass. left and top are converted through ToLeftMargin and
		/// ToTopMargin, while right and bottom go into the outer margin unchanged. pageWidth and
		/// pageHeight drive ComputeScale and the size of every grid built here.
		/// </summary>
		private void DrawPanchangPage(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
		{
			double leftValue = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			// The page is started and ComputeScale is called with the page size before ScaleX and
			// ScaleY are read for the font sizes and column widths below.
			StartPage();
			BaseOffset = 0;
			ComputeScale(pageWidth, pageHeight);
			// ltMargin and tpMargin are computed once and reused for the second page's outer grid,
			// so both pages get the same offsets.
			double ltMargin = ToLeftMargin(leftValue);
			double tpMargin = ToTopMargin(top);
			// Font scaling is capped at ScaleY, but the column widths below still use the
			// uncapped ScaleX. With ScaleX 1.5 and ScaleY 1.2, fonts scale by 1.2
			// while columns scale by 1.5.
			double piRatio = ScaleX;
			if (ScaleX > ScaleY)
				piRatio = ScaleY;
			// Chart types 0 and 11 take their sizes from the second set of bases. Every other type
			// uses BaseSize and TitleFontBase.
			if (ChartType != 0 && ChartType != 11)
			{
				// The casts to int truncate rather than round. With BaseSize 10, Padding 1 and
				// piRatio 1.2, SmallFontSize2 is (int)(11 × 1.2) = (int)13.2 = 13.
				SmallFontSize2 = (int)((BaseSize + Padding) * piRatio);
				TitleFontSize = (int)((TitleFontBase + Padding) * piRatio);
				TitleFontSize2 = (int)((BaseSize - 1) * piRatio);
				CellFontSize = (int)((BaseSize - 3 + Padding) * piRatio);
			}
			else
			{
				// In this branch, TitleFontSize and TitleFontSize2 take no Padding, while the
				// small and cell sizes still do.
				SmallFontSize2 = (int)((BaseSize - 2 + Padding) * piRatio);
				TitleFontSize = (int)((HeaderFontBase - 1) * piRatio);
				TitleFontSize2 = (int)((SubHeaderFontBase - 1) * piRatio);
				CellFontSize = (int)((ValueBaseSize - 2 + Padding) * piRatio);
			}
			var cls = new DallaRa.Panchang();
			DtType dt = new DtType();

			// StartYear is truncated to an int and taken as 1 January, so dt always holds Day 1
			// and Month 1. A year outside 1..9999 makes the DateTime constructor throw here.
			// StartYear 1 throws later, when one year is subtracted.
			DateTime tdt = new DateTime((int)StartYear, 1, 1);
			dt.Day = tdt.Day;
			dt.Month = tdt.Month;
			dt.Year = tdt.Year;

			//Report 1
			Grid Bx_1 = new Grid();
			// Fourteen columns: column 0 is the year, and columns 1..13 hold one fortnight cell
			// each. Every column index and span of 14 below assumes this count. Total width is 42
			// + 13 × 46 = 640 times ScaleX.
			Bx_1.Width = pageWidth * WidthScale;
			// No RowDefinition below is given a height, so all rows share the grid height equally.
			// The title, which spans two rows, gets twice the height of a data row.
			Bx_1.Height = pageHeight * HeightScale;
			// The same cd variable is reassigned for each column. Each one must be a new
			// ColumnDefinition, because a definition can belong to only one grid.
			ColumnDefinition cd = new ColumnDefinition();
			cd.Width = new GridLength(42 * ScaleX);
			Bx_1.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_1.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_1.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_1.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_1.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_1.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_1.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_1.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_1.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_1.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_1.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_1.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_1.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_1.ColumnDefinitions.Add(cd);

			//Report 2
			Grid Bx_2 = new Grid();
			// Bx_2 repeats Bx_1's fourteen columns exactly. Both grids are addressed with the same
			// column indexes and spans of 14, so their layouts must stay identical.
			Bx_2.Width = pageWidth * WidthScale;
			Bx_2.Height = pageHeight * HeightScale;
			cd = new ColumnDefinition();
			cd.Width = new GridLength(42 * ScaleX);
			Bx_2.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_2.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_2.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_2.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_2.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_2.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_2.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_2.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_2.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_2.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_2.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_2.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_2.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(46 * ScaleX);
			Bx_2.ColumnDefinitions.Add(cd);


			DateTime date;
			TextBlock tbk;
			// firstPageRow and secondPageRow are the current row of Bx_1 and Bx_2. They start at -1 so the first
			// increment gives row 0, and they move in step, always holding the same value.
			int firstPageRow = -1;
			int secondPageRow = -1;
			// bx is a single-cell outer grid that carries the page margins and hosts the Viewbox.
			// Bx_1 itself is not placed on the page directly.
			Grid bx = new Grid();
			bx.RowDefinitions.Add(new RowDefinition());
			bx.ColumnDefinitions.Add(new ColumnDefinition());

			// With Stretch.Fill, the Viewbox scales the bordered table to fill bx in both
			// directions independently, so the fixed column widths do not need to add up to
			// bx.Width.
			Viewbox imgBx = new Viewbox();

			bx.Margin = new Thickness(ltMargin, tpMargin, rightMargin, bottomMargin);
			bx.Width = pageWidth * WidthScale;
			bx.Height = pageHeight * HeightScale;
			bx.HorizontalAlignment = HorizontalAlignment.Stretch;

			Grid.SetRow(imgBx, 0);
			Grid.SetColumn(imgBx, 0);
			imgBx.HorizontalAlignment = HorizontalAlignment.Left;
			imgBx.Stretch = Stretch.Fill;

			#region "Header"

			//Report 1
			Bx_1.RowDefinitions.Add(new RowDefinition());
			// Two rows are added before the title is placed, so firstPageRow - 1 is row 0 and the title
			// spans rows 0 and 1.
			firstPageRow++;
			Bx_1.RowDefinitions.Add(new RowDefinition());
			firstPageRow++;
			tbk = new TextBlock();
			tbk.HorizontalAlignment = HorizontalAlignment.Center;
			tbk.VerticalAlignment = VerticalAlignment.Center;
			// Only the title gets horizontal text margins. The other header lines are centred
			// without them.
			tbk.Margin = new Thickness(textMarginLeft, 0, textMarginRight, 0);
			Grid.SetRow(tbk, firstPageRow - 1);
			Grid.SetRowSpan(tbk, 2);
			Grid.SetColumn(tbk, 0);
			Grid.SetColumnSpan(tbk, 14);
			

			// For chart type 1, the title is built from five runs so that the years use DigitFont
			// at three points below TitleFontSize. For example, with TitleFontSize 18, the years
			// are drawn at 15.
			if (ChartType == 1)
			{

				Run objRun1 = new Run();
				objRun1.FontSize = TitleFontSize;
				objRun1.FontWeight = FontWeights.Bold;
				objRun1.FontFamily = Fonts.TitleFont;
				objRun1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);

				// Each SplitResourceText result is indexed directly, so the resource strings must
				// contain at least as many parts as the highest index used, or the lookup throws.
				objRun1.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnJainRpt"), ref LanguageResources)[0] + " " + Separator + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";

				tbk.Inlines.Add(objRun1);

				objRun1 = new Run();
				objRun1.FontSize = TitleFontSize - 3;
				objRun1.FontWeight = FontWeights.Bold;
				objRun1.FontFamily = Fonts.DigitFont;
				objRun1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				objRun1.Text = dt.Year.ToString() + " ";
				tbk.Inlines.Add(objRun1);

				objRun1 = new Run();
				objRun1.FontSize = TitleFontSize;
				objRun1.FontWeight = FontWeights.Bold;
				objRun1.FontFamily = Fonts.TitleFont;
				objRun1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				objRun1.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
				tbk.Inlines.Add(objRun1);

				objRun1 = new Run();
				objRun1.FontSize = TitleFontSize - 3;
				objRun1.FontWeight = FontWeights.Bold;
				objRun1.FontFamily = Fonts.DigitFont;
				objRun1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				// dt.Year + 49 is the last of the fifty years printed, because iMax below is 50.
				// The two values have to change together.
				objRun1.Text = (dt.Year + 49).ToString() + " ";
				tbk.Inlines.Add(objRun1);

				objRun1 = new Run();
				objRun1.FontSize = TitleFontSize;
				objRun1.FontWeight = FontWeights.Bold;
				objRun1.FontFamily = Fonts.TitleFont;
				objRun1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				objRun1.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
				tbk.Inlines.Add(objRun1);

				Bx_1.Children.Add(tbk);
			}
			else
			{

				// Other chart types put the whole title into one run at TitleFontSize2, with the
				// years in TitleFont instead of DigitFont.
				Run objRun1 = new Run();
				objRun1.FontSize = TitleFontSize2;
				objRun1.FontWeight = FontWeights.Bold;
				objRun1.FontFamily = Fonts.TitleFont;
				objRun1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				objRun1.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnJainRpt"), ref LanguageResources)[0] + " - "
					+ ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " "
					+ dt.Year.ToString() + " " + ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9]
					+ " " + (dt.Year + 49).ToString();

				tbk.Inlines.Add(objRun1);

				Bx_1.Children.Add(tbk);
			}


			//End Report 1

			//Report 2
			Bx_2.RowDefinitions.Add(new RowDefinition());
			// The second page's header is built the same way. The only difference is PrnJainRpt
			// part 1 in place of part 0, which gives each page its own heading.
			secondPageRow++;
			Bx_2.RowDefinitions.Add(new RowDefinition());
			secondPageRow++;
			tbk = new TextBlock();
			tbk.HorizontalAlignment = HorizontalAlignment.Center;
			tbk.VerticalAlignment = VerticalAlignment.Center;
			tbk.Margin = new Thickness(textMarginLeft, 0, textMarginRight, 0);
			Grid.SetRow(tbk, secondPageRow - 1);
			Grid.SetRowSpan(tbk, 2);
			Grid.SetColumn(tbk, 0);
			Grid.SetColumnSpan(tbk, 14);

			if (ChartType == 1)
			{

				Run objRun1 = new Run();
				objRun1.FontSize = TitleFontSize;
				objRun1.FontWeight = FontWeights.Bold;
				objRun1.FontFamily = Fonts.TitleFont;
				objRun1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				objRun1.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnJainRpt"), ref LanguageResources)[1] + " " + Separator + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";

				tbk.Inlines.Add(objRun1);

				objRun1 = new Run();
				objRun1.FontSize = TitleFontSize - 3;
				objRun1.FontWeight = FontWeights.Bold;
				objRun1.FontFamily = Fonts.DigitFont;
				objRun1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				objRun1.Text = dt.Year.ToString() + " ";
				tbk.Inlines.Add(objRun1);

				objRun1 = new Run();
				objRun1.FontSize = TitleFontSize;
				objRun1.FontWeight = FontWeights.Bold;
				objRun1.FontFamily = Fonts.TitleFont;
				objRun1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				objRun1.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
				tbk.Inlines.Add(objRun1);

				objRun1 = new Run();
				objRun1.FontSize = TitleFontSize - 3;
				objRun1.FontWeight = FontWeights.Bold;
				objRun1.FontFamily = Fonts.DigitFont;
				objRun1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				objRun1.Text = (dt.Year + 49).ToString() + " ";
				tbk.Inlines.Add(objRun1);

				objRun1 = new Run();
				objRun1.FontSize = TitleFontSize;
				objRun1.FontWeight = FontWeights.Bold;
				objRun1.FontFamily = Fonts.TitleFont;
				objRun1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				objRun1.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
				tbk.Inlines.Add(objRun1);

				Bx_2.Children.Add(tbk);
			}
			else
			{

				Run objRun1 = new Run();
				objRun1.FontSize = TitleFontSize2;
				objRun1.FontWeight = FontWeights.Bold;
				objRun1.FontFamily = Fonts.TitleFont;
				objRun1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				objRun1.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnJainRpt"), ref LanguageResources)[1] + " - "
					+ ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " "
					+ dt.Year.ToString() + " " + ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9]
					+ " " + (dt.Year + 49).ToString();

				tbk.Inlines.Add(objRun1);

				Bx_2.Children.Add(tbk);
			}



			#endregion

			#region "BirthDetails"

			// The same chart-type test that picks the font bases also picks the location literal.
			// Chart types 0 and 11 get "Delhi".
			string dText = "Delhi";

			if (ChartType != 0 && ChartType != 11)
				dText = "fnYyh";

			//Report 1
			Bx_1.RowDefinitions.Add(new RowDefinition());
			// This is row 2, the location line, which spans all fourteen columns.
			firstPageRow++;

			tbk = new TextBlock();
			tbk.HorizontalAlignment = HorizontalAlignment.Center;
			tbk.VerticalAlignment = VerticalAlignment.Center;


			Grid.SetRow(tbk, firstPageRow);
			Grid.SetColumn(tbk, 0);
			Grid.SetColumnSpan(tbk, 14);
			Run objRun = new Run();
			objRun.FontSize = SmallFontSize2;
			objRun.FontWeight = FontWeights.Bold;
			objRun.FontFamily = Fonts.LabelFont;
			objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			// The numeric parts of this line are fixed literals drawn in DigitFont at
			// CellFontSize. Only the two direction labels come from GlobalFunction.ActiveSet.
			objRun.Text = dText + separatorText + " " + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
			tbk.Inlines.Add(objRun);


			objRun = new Run();
			objRun.FontSize = CellFontSize;
			objRun.FontWeight = FontWeights.Bold;
			objRun.FontFamily = Fonts.DigitFont;
			objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			objRun.Text = " : " + "28:39" + " ";
			tbk.Inlines.Add(objRun);


			//hour,min,latitude/longitude direcion

			objRun = new Run();
			objRun.FontSize = SmallFontSize2;
			objRun.FontWeight = FontWeights.Bold;
			objRun.FontFamily = Fonts.LabelFont;
			objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			// The direction value is mapped through DirectionLbl and cast to int to pick one part
			// of the DirectionLabels resource.
			objRun.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[
					(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)]
				+ " " + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];

			tbk.Inlines.Add(objRun);

			objRun = new Run();
			objRun.FontSize = CellFontSize;
			objRun.FontWeight = FontWeights.Bold;
			objRun.FontFamily = Fonts.DigitFont;
			objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			objRun.Text = " : " + "77:13" + " ";
			tbk.Inlines.Add(objRun);

			objRun = new Run();
			objRun.FontSize = SmallFontSize2;
			objRun.FontWeight = FontWeights.Bold;
			objRun.FontFamily = Fonts.LabelFont;
			objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			objRun.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[
				(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)];
			tbk.Inlines.Add(objRun);
			Bx_1.Children.Add(tbk);

			//End Report 1

			//Report 2
			Bx_2.RowDefinitions.Add(new RowDefinition());
			// The second page repeats the same location line in its own row 2.
			secondPageRow++;

			tbk = new TextBlock();
			tbk.HorizontalAlignment = HorizontalAlignment.Center;
			tbk.VerticalAlignment = VerticalAlignment.Center;


			Grid.SetRow(tbk, secondPageRow);
			Grid.SetColumn(tbk, 0);
			Grid.SetColumnSpan(tbk, 14);
			objRun = new Run();
			objRun.FontSize = SmallFontSize2;
			objRun.FontWeight = FontWeights.Bold;
			objRun.FontFamily = Fonts.LabelFont;
			objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			objRun.Text = dText + separatorText + " " + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
			tbk.Inlines.Add(objRun);


			objRun = new Run();
			objRun.FontSize = CellFontSize;
			objRun.FontWeight = FontWeights.Bold;
			objRun.FontFamily = Fonts.DigitFont;
			objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			objRun.Text = " : " + "28:39" + " ";
			tbk.Inlines.Add(objRun);


			//hour,min,latitude/longitude direcion

			objRun = new Run();
			objRun.FontSize = SmallFontSize2;
			objRun.FontWeight = FontWeights.Bold;
			objRun.FontFamily = Fonts.LabelFont;
			objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			objRun.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[
					(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)]
				+ " " + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];

			tbk.Inlines.Add(objRun);

			objRun = new Run();
			objRun.FontSize = CellFontSize;
			objRun.FontWeight = FontWeights.Bold;
			objRun.FontFamily = Fonts.DigitFont;
			objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			objRun.Text = " : " + "77:13" + " ";
			tbk.Inlines.Add(objRun);

			objRun = new Run();
			objRun.FontSize = SmallFontSize2;
			objRun.FontWeight = FontWeights.Bold;
			objRun.FontFamily = Fonts.LabelFont;
			objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			objRun.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[
				(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)];
			tbk.Inlines.Add(objRun);
			Bx_2.Children.Add(tbk);


			#endregion

			#region "Pakshanth"

			//Report 1
			Bx_1.RowDefinitions.Add(new RowDefinition());
			// This is row 3. Column 0 holds a label over the year column, and the month names
			// follow in the columns to its right.
			firstPageRow++;
			tbk = new TextBlock();
			tbk.FontSize = SmallFontSize2;
			tbk.FontWeight = FontWeights.Bold;
			tbk.FontFamily = Fonts.LabelFont;
			tbk.HorizontalAlignment = HorizontalAlignment.Center;
			tbk.VerticalAlignment = VerticalAlignment.Center;
			tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			Grid.SetRow(tbk, firstPageRow);
			Grid.SetColumn(tbk, 0);
			tbk.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4];
			Bx_1.Children.Add(tbk);

			//End Report 1

			//Report 2
			Bx_2.RowDefinitions.Add(new RowDefinition());
			secondPageRow++;
			tbk = new TextBlock();
			tbk.FontSize = SmallFontSize2;
			tbk.FontWeight = FontWeights.Bold;
			tbk.FontFamily = Fonts.LabelFont;
			tbk.HorizontalAlignment = HorizontalAlignment.Center;
			tbk.VerticalAlignment = VerticalAlignment.Center;
			tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			Grid.SetRow(tbk, secondPageRow);
			Grid.SetColumn(tbk, 0);
			tbk.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4];
			Bx_2.Children.Add(tbk);



			// Month indexes 9 to 15 are wrapped by FloorRemainderFloat(iM, 12), giving 9, 10, 11,
			// 0, 1, 2 and 3. They are placed at columns 1, 3, 5 and so on up to 13, each spanning
			// two columns. The last one starts at column 13, so its span is clamped by the Grid to
			// that single column, which holds only the first half of month 3.
			int iM = 9;
			for (int jcc1 = 0; jcc1 < 7; jcc1++)
			{
				tbk = new TextBlock();
				tbk.FontSize = SmallFontSize2;
				tbk.FontWeight = FontWeights.Bold;
				tbk.FontFamily = Fonts.LabelFont;
				tbk.HorizontalAlignment = HorizontalAlignment.Center;
				tbk.VerticalAlignment = VerticalAlignment.Center;
				tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				Grid.SetRow(tbk, firstPageRow);
				Grid.SetColumn(tbk, (jcc1 * 2) + 1);
				Grid.SetColumnSpan(tbk, 2);

				tbk.Text = FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(iM, 12f)];
				Bx_1.Children.Add(tbk);

				iM += 1;
			}

			// The second page continues where the first left off. Month 3 sits alone in column 1,
			// and months 4 to 9 follow in pairs at columns 2–3 through 12–13. This matches where
			// the data pass puts the 14th to 26th cells of each year.
			iM = 3;
			tbk = new TextBlock();
			tbk.FontSize = SmallFontSize2;
			tbk.FontWeight = FontWeights.Bold;
			tbk.FontFamily = Fonts.LabelFont;
			tbk.HorizontalAlignment = HorizontalAlignment.Center;
			tbk.VerticalAlignment = VerticalAlignment.Center;
			tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			Grid.SetRow(tbk, secondPageRow);
			Grid.SetColumn(tbk, 1);
			tbk.Text = FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(iM, 12f)];
			Bx_2.Children.Add(tbk);
			iM += 1;

			for (int jcc1 = 1; jcc1 < 7; jcc1++)
			{
				tbk = new TextBlock();
				tbk.FontSize = SmallFontSize2;
				tbk.FontWeight = FontWeights.Bold;
				tbk.FontFamily = Fonts.LabelFont;
				tbk.HorizontalAlignment = HorizontalAlignment.Center;
				tbk.VerticalAlignment = VerticalAlignment.Center;
				tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				Grid.SetRow(tbk, secondPageRow);
				Grid.SetColumn(tbk, (jcc1 * 2));
				Grid.SetColumnSpan(tbk, 2);
				tbk.Text = FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(iM, 12f)];
				Bx_2.Children.Add(tbk);
                iM += 1;
			}

			// This is row 4, the paksha labels, and the last header row. firstPageRow reaches 4
			// here.
			Bx_1.RowDefinitions.Add(new RowDefinition());
			firstPageRow++;

			tbk = new TextBlock();
			tbk.FontSize = SmallFontSize2;
			tbk.FontWeight = FontWeights.Bold;
			tbk.FontFamily = Fonts.LabelFont;
			tbk.HorizontalAlignment = HorizontalAlignment.Center;
			tbk.VerticalAlignment = VerticalAlignment.Center;
			tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			Grid.SetRow(tbk, firstPageRow);
			Grid.SetColumn(tbk, 0);
			tbk.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
			Bx_1.Children.Add(tbk);

			// On the first page, odd columns 1–13 sit over pakshaIndex 0 cells and get
			// AstroPakshaNm part 1. Even columns 2–12 sit over pakshaIndex 1 cells and get part 0.
			// The icc1 < 6 test leaves column 13 with one label, because it holds only the first
			// half of month 3.
			for (int icc1 = 0; icc1 < 7; icc1++)
			{
				tbk = new TextBlock();
				tbk.FontSize = SmallFontSize2;
				tbk.FontWeight = FontWeights.Bold;
				tbk.FontFamily = Fonts.LabelFont;
				tbk.HorizontalAlignment = HorizontalAlignment.Center;
				tbk.VerticalAlignment = VerticalAlignment.Center;
				tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				Grid.SetRow(tbk, firstPageRow);
				Grid.SetColumn(tbk, (icc1 * 2) + 1);
				tbk.Text = ChartData.SplitResourceText(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[1];
				Bx_1.Children.Add(tbk);


				if (icc1 < 6)
				{
					tbk = new TextBlock();
					tbk.FontSize = SmallFontSize2;
					tbk.FontWeight = FontWeights.Bold;
					tbk.FontFamily = Fonts.LabelFont;
					tbk.HorizontalAlignment = HorizontalAlignment.Center;
					tbk.VerticalAlignment = VerticalAlignment.Center;
					tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
					Grid.SetRow(tbk, firstPageRow);
					Grid.SetColumn(tbk, (icc1 * 2) + 2);
					tbk.Text = ChartData.SplitResourceText(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[0];
					Bx_1.Children.Add(tbk);
				}
			}

			//End Report 1
			//Report 2

			Bx_2.RowDefinitions.Add(new RowDefinition());
			secondPageRow++;

			tbk = new TextBlock();
			tbk.FontSize = SmallFontSize2;
			tbk.FontWeight = FontWeights.Bold;
			tbk.FontFamily = Fonts.LabelFont;
			tbk.HorizontalAlignment = HorizontalAlignment.Center;
			tbk.VerticalAlignment = VerticalAlignment.Center;
			tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			Grid.SetRow(tbk, secondPageRow);
			Grid.SetColumn(tbk, 0);
			tbk.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
			Bx_2.Children.Add(tbk);

			// The pattern is reversed here because column 1 of the second page holds pakshaIndex 1
			// of month 3. Odd columns get part 0 and even columns get part 1.
			for (int iCC = 0; iCC < 7; iCC++)
			{
				tbk = new TextBlock();
				tbk.FontSize = SmallFontSize2;
				tbk.FontWeight = FontWeights.Bold;
				tbk.FontFamily = Fonts.LabelFont;
				tbk.HorizontalAlignment = HorizontalAlignment.Center;
				tbk.VerticalAlignment = VerticalAlignment.Center;
				tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				Grid.SetRow(tbk, secondPageRow);
				Grid.SetColumn(tbk, (iCC * 2) + 1);
				tbk.Text = ChartData.SplitResourceText(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[0];
				Bx_2.Children.Add(tbk);


				if (iCC < 6)
				{
					tbk = new TextBlock();
					tbk.FontSize = SmallFontSize2;
					tbk.FontWeight = FontWeights.Bold;
					tbk.FontFamily = Fonts.LabelFont;
					tbk.HorizontalAlignment = HorizontalAlignment.Center;
					tbk.VerticalAlignment = VerticalAlignment.Center;
					tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
					Grid.SetRow(tbk, secondPageRow);
					Grid.SetColumn(tbk, (iCC * 2) + 2);
					tbk.Text = ChartData.SplitResourceText(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[1];
					Bx_2.Children.Add(tbk);
				}
            }




			//End Report 2
			#endregion

			#region Postion

			//Report 1

			int iMax = 50;
			// Fifty data rows follow the five header rows, giving 55 rows numbered 0 to 54 in each
			// grid.
			for (int iCtr = 0; iCtr < iMax; iCtr++)
			{
				Bx_1.RowDefinitions.Add(new RowDefinition());
			}

			//Report 2
			for (int iCtr1 = 0; iCtr1 < iMax; iCtr1++)
			{
				Bx_2.RowDefinitions.Add(new RowDefinition());
			}

			//End Report 2
			#endregion

			#region Print
			int icT = 0;

			// The date starts one year before StartYear so that the AddYears(1) at the top of each
			// iteration yields StartYear first. Rows 5 to 54 then hold StartYear to StartYear +
			// 49.
			date = new DateTime((dt.Year - 1), dt.Month, dt.Day);
			DtType tDt = new DtType();
			// lastHeaderRow keeps the last header row (4). The date pass rewinds to it so both passes fill
			// the same rows 5..54.
			int lastHeaderRow = firstPageRow;

			//year column
			for (int iYr = 0; iYr < iMax; iYr++)
			{
				// The year column is filled on both pages with the same values, so each page can
				// be read on its own.
				date = date.AddYears(1);

				//Report 1
				firstPageRow++;
				tbk = new TextBlock();
				tbk.FontSize = CellFontSize;
				tbk.FontFamily = Fonts.DigitFont;
				tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				Grid.SetRow(tbk, firstPageRow);
				Grid.SetColumn(tbk, 0);
				tbk.HorizontalAlignment = HorizontalAlignment.Center;
				tbk.VerticalAlignment = VerticalAlignment.Center;
				tbk.Text = date.Year.ToString();
				Bx_1.Children.Add(tbk);

				//Report 2
				secondPageRow++;
				tbk = new TextBlock();
				tbk.FontSize = CellFontSize;
				tbk.FontFamily = Fonts.DigitFont;
				tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				Grid.SetRow(tbk, secondPageRow);
				Grid.SetColumn(tbk, 0);
				tbk.HorizontalAlignment = HorizontalAlignment.Center;
				tbk.VerticalAlignment = VerticalAlignment.Center;
				tbk.Text = date.Year.ToString();
				Bx_2.Children.Add(tbk);
			}

			// The second pass walks the same fifty years again and fills the date cells.
			int monthKeyIndex = 0;
			date = new DateTime((dt.Year - 1), dt.Month, dt.Day);
			// Both counters are rewound to the last header row so that the increments at the top
			// of each year land on rows 5 to 54 again.
			firstPageRow = secondPageRow = lastHeaderRow;
			int targetPage = 1;
			int icCPrn = 0;
			TextBlock tblTim;
			string sTimList, sTimListhr;

			// Each year fills 26 cells. The first two are month index 9 read before the inner
			// loop. The next 24 are months 10, 11, 0 … 9, two per month. icCPrn is the column of
			// the current cell, and targetPage says which page it goes to.
			for (int iYr = 0; iYr < iMax; iYr++)
			{
				// iM, targetPage and icCPrn are reset for each year, so every row starts at month
				// 9 on the first page, column 0.
				iM = 9;
				targetPage = 1;
				firstPageRow++;
				secondPageRow++;
				icCPrn = 0;
				date = date.AddYears(1);
				tDt.Day = date.Day;
				tDt.Month = date.Month;
				tDt.Year = date.Year;

				//festival dates
				DataTable dtbFest = DBModule.GetDataTable("Select * from Festival_JainAshtami_Delhi where year=" + date.Year, "LeoMaster", true);
				// When the year has no row, both data loops are skipped. The first page then shows
				// only the year in that row, and the filler loop below puts dashes on the second
				// page.
				icT = dtbFest.Rows.Count;

				if (icT > 0)
				{
					// The first two cells read monthKeys[9] with the "_0_" suffix only. Unlike the
					// loop below, they never check for a second date.
					monthKeyIndex = iM;
					for (int pakshaIndex = 0; pakshaIndex < 2; pakshaIndex++)
					{
						sTimList = monthKeys[monthKeyIndex] + "_0_" + pakshaKeys[pakshaIndex];
						// A value must split on spaces into exactly two parts to be shown. A
						// DBNull or empty value converts to "", which splits into one part, so it
						// is drawn as "----".
						string[] sTim = dtbFest.Rows[0][sTimList].ToString().Split(' ');
						if (sTim.Length == 2)
						{
							// These two cells always land in columns 1 and 2 of the first page, so
							// they are added to Bx_1 directly without the page-overflow check.
							icCPrn++;
							tblTim = new TextBlock();
							tblTim.HorizontalAlignment = HorizontalAlignment.Right;
							tblTim.VerticalAlignment = VerticalAlignment.Center;
							tblTim.Margin = new Thickness(0, 0, 1, 0);

							objRun = new Run();
							objRun.FontFamily = Fonts.DigitFont;
							objRun.Text = sTim[0] + " ";
							objRun.FontSize = CellFontSize;
							objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
							tblTim.Inlines.Add(objRun);

							objRun = new Run();
							objRun.FontFamily = Fonts.HybridFont;
							objRun.Text = LookupMonthName(sTim[1]);
							objRun.FontSize = SmallFontSize2;
							objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
							tblTim.Inlines.Add(objRun);

							Grid.SetColumn(tblTim, icCPrn);
							Grid.SetRow(tblTim, firstPageRow);
							Bx_1.Children.Add(tblTim);
						}
						else
						{
							icCPrn++;
							tblTim = new TextBlock();
							tblTim.HorizontalAlignment = HorizontalAlignment.Center;
							tblTim.VerticalAlignment = VerticalAlignment.Center;

							objRun = new Run();
							objRun.FontFamily = Fonts.DigitFont;
							objRun.Text = "----";
							objRun.FontSize = CellFontSize;
							objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
							tblTim.Inlines.Add(objRun);

							Grid.SetColumn(tblTim, icCPrn);
							Grid.SetRow(tblTim, firstPageRow);
							Bx_1.Children.Add(tblTim);
						}

					}

				}


				// Only ic1 1 to 12 produce cells; ic1 13 ends at the break below. The icT > 0 test
				// in the loop condition skips the whole loop for a year without data.
				for (int ic1 = 1; icT > 0 && ic1 < 14; ic1++)
				{
					// The month index steps through 10, 11, 0, 1 and so on. It is 9 again at ic1
					// 12 and 10 at ic1 13.
					iM = (int)CalculationHelpers.FloorRemainderFloat(iM + 1, 12f);

					for (int pakshaIndex = 0; pakshaIndex < 2; pakshaIndex++)
					{
						monthKeyIndex = iM;
						// At ic1 13, the month index wraps back to 10, and this break fires before
						// any cell is made. That leaves 12 months × 2 = 24 cells. The ic1 > 10
						// test keeps month 10 at ic1 1 from being skipped.
						if (iM == 10 && ic1 > 10)
						{
							break;
						}
						// Month 9 here is its second appearance in the year, at ic1 12. The "1_0_"
						// and "1_1_" suffixes read columns separate from the month-9 pair already
						// shown at columns 1 and 2.
						if (iM == 9)
						{
							sTimList = monthKeys[monthKeyIndex] + "1_0_" + pakshaKeys[pakshaIndex];
							sTimListhr = monthKeys[monthKeyIndex] + "1_1_" + pakshaKeys[pakshaIndex];
						}
						else
						{
							sTimList = monthKeys[monthKeyIndex] + "_0_" + pakshaKeys[pakshaIndex];
							sTimListhr = monthKeys[monthKeyIndex] + "_1_" + pakshaKeys[pakshaIndex];
						}
						string[] sTim = dtbFest.Rows[0][sTimList].ToString().Split(' ');
						if (sTim.Length == 2)
						{
							// If the companion column is empty, the cell shows one right-aligned
							// date, with a one-unit right margin that keeps it off the column
							// rule.
							if (dtbFest.Rows[0][sTimListhr].ToString() == "")
							{
								icCPrn++;
								tblTim = new TextBlock();
								tblTim.HorizontalAlignment = HorizontalAlignment.Right;
								tblTim.VerticalAlignment = VerticalAlignment.Center;
								tblTim.Margin = new Thickness(0, 0, 1, 0);

								objRun = new Run();
								objRun.FontFamily = Fonts.DigitFont;
								objRun.Text = sTim[0] + " ";
								objRun.FontSize = CellFontSize;
								objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
								tblTim.Inlines.Add(objRun);

								objRun = new Run();
								objRun.FontFamily = Fonts.HybridFont;
								objRun.Text = LookupMonthName(sTim[1]);
								objRun.FontSize = SmallFontSize2;
								objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
								tblTim.Inlines.Add(objRun);
							}
							else
							{
								// When there are two dates, the order depends on the paksha.
								// pakshaIndex 0 shows the "_0_" value, then "/" and the "_1_"
								// value. pakshaIndex 1 shows them the other way round. Both values
								// must split into two parts, since sTim[1] is read from each.
								if (pakshaIndex == 1)
								{
									sTim = dtbFest.Rows[0][sTimListhr].ToString().Split(' ');
								}
								else
								{
									sTim = dtbFest.Rows[0][sTimList].ToString().Split(' ');
								}
								icCPrn++;
								tbk = new TextBlock();
								tbk.HorizontalAlignment = HorizontalAlignment.Left;
								tbk.VerticalAlignment = VerticalAlignment.Center;

								objRun = new Run();
								objRun.FontFamily = Fonts.DigitFont;
								objRun.Text = sTim[0];
								objRun.FontSize = CellFontSize;
								objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
								tbk.Inlines.Add(objRun);

								objRun = new Run();
								objRun.FontFamily = Fonts.HybridFont;
								objRun.Text = LookupMonthName(sTim[1]);
								objRun.FontSize = SmallFontSize2;
								objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
								tbk.Inlines.Add(objRun);

								if (pakshaIndex == 0)
								{
									sTim = dtbFest.Rows[0][sTimListhr].ToString().Split(' ');
								}
								else
								{
									sTim = dtbFest.Rows[0][sTimList].ToString().Split(' ');
								}

								// Both dates are put in one TextBlock inside a Viewbox with
								// Stretch.Fill, so the pair is squeezed to the cell width. Chart
								// type 0 adds a two-unit margin above and below.
								Viewbox vk = new Viewbox();
								vk.Stretch = Stretch.Fill;
								if (ChartType == 0)
								{
									vk.Margin = new Thickness(0, 2, 0, 2);
								}
								// In this branch, tblTim carries only the Viewbox as an inline,
								// and tbk holds the text. tblTim is the element later placed in
								// the grid.
								tblTim = new TextBlock();
								tblTim.HorizontalAlignment = HorizontalAlignment.Right;
								tblTim.VerticalAlignment = VerticalAlignment.Center;
								tblTim.Margin = new Thickness(1, 0, 1, 0);
								tblTim.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);

								objRun = new Run();
								objRun.FontFamily = Fonts.DigitFont;
								objRun.Text = "/" + sTim[0];
								objRun.FontSize = CellFontSize;
								objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
								tbk.Inlines.Add(objRun);

								objRun = new Run();
								objRun.FontFamily = Fonts.HybridFont;
								objRun.Text = LookupMonthName(sTim[1]);
								objRun.FontSize = SmallFontSize2;
								objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
								tbk.Inlines.Add(objRun);
								vk.Child = tbk;
								Grid.SetColumn(vk, icCPrn);
								Grid.SetRow(vk, firstPageRow);
								tblTim.Inlines.Add(vk);
							}
						}
						else
						{
							// A cell whose value does not split into two parts is drawn as a
							// centred "----".
							icCPrn++;
							tblTim = new TextBlock();
							tblTim.HorizontalAlignment = HorizontalAlignment.Center;
							tblTim.VerticalAlignment = VerticalAlignment.Center;

							objRun = new Run();
							objRun.FontFamily = Fonts.DigitFont;
							objRun.Text = "----";
							objRun.FontSize = CellFontSize;
							objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
							tblTim.Inlines.Add(objRun);
						}


						// The 14th cell of a year pushes icCPrn to 14, which switches to the
						// second page at column 1. The first page ends with month 3, pakshaIndex 0
						// in column 13. Month 3, pakshaIndex 1 opens the second page, and the
						// second month-9 pair ends in column 13.
						if (icCPrn > 13)
						{
							targetPage = targetPage + 1;
							icCPrn = 1;
						}

						// targetPage 1 writes to the first page in row firstPageRow, and targetPage 2 writes to
						// the second page in row secondPageRow.
						if ((targetPage) == 1)
						{
							Grid.SetColumn(tblTim, icCPrn);
							Grid.SetRow(tblTim, firstPageRow);
							Bx_1.Children.Add(tblTim);
						}
						else if ((targetPage) == 2)
						{
							Grid.SetColumn(tblTim, icCPrn);
							Grid.SetRow(tblTim, secondPageRow);
							Bx_2.Children.Add(tblTim);
						}
					}

				}
				// For a year with data, icCPrn ends at 13 and this loop adds nothing. For a year
				// without data, icCPrn is 0, so columns 1 to 13 of that year's row on the second
				// page are filled with "----". This loop writes only to Bx_2.
				for (int icV = icCPrn + 1; icV < 14; icV++)
				{
					tblTim = new TextBlock();
					tblTim.HorizontalAlignment = HorizontalAlignment.Center;
					tblTim.VerticalAlignment = VerticalAlignment.Center;

					objRun = new Run();
					objRun.FontFamily = Fonts.DigitFont;
					objRun.Text = "----";
					objRun.FontSize = CellFontSize;
					objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
					tblTim.Inlines.Add(objRun);
					Grid.SetColumn(tblTim, icV);
					Grid.SetRow(tblTim, secondPageRow);
					Bx_2.Children.Add(tblTim);
				}

			}

			#region "Border"

			//Report 1
			Border brBxhk = new Border();
			// This rule runs under row 2 and separates the title and location line from the column
			// headers.
			brBxhk.BorderThickness = new Thickness(0, 0, 0, 1);
			brBxhk.CornerRadius = new CornerRadius(cornerRadius);
			brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			brBxhk.HorizontalAlignment = HorizontalAlignment.Stretch;
			brBxhk.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(brBxhk, 2);
			Grid.SetColumn(brBxhk, 0);
			Grid.SetColumnSpan(brBxhk, 14);
			Bx_1.Children.Add(brBxhk);

			brBxhk = new Border();
			brBxhk.BorderThickness = new Thickness(0, 0, 0, 1);
			brBxhk.CornerRadius = new CornerRadius(cornerRadius);
			brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			brBxhk.HorizontalAlignment = HorizontalAlignment.Stretch;
			brBxhk.VerticalAlignment = VerticalAlignment.Bottom;
			// The rule under the month names starts at column 1, leaving the year column open
			// across rows 3 and 4. Its span of 14 from column 1 is clamped to the 13 columns that
			// remain.
			Grid.SetRow(brBxhk, 3);
			Grid.SetColumn(brBxhk, 1);
			Grid.SetColumnSpan(brBxhk, 14);
			Bx_1.Children.Add(brBxhk);

			brBxhk = new Border();
			brBxhk.BorderThickness = new Thickness(0, 0, 0, 1);
			brBxhk.CornerRadius = new CornerRadius(cornerRadius);
			brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			brBxhk.HorizontalAlignment = HorizontalAlignment.Stretch;
			brBxhk.VerticalAlignment = VerticalAlignment.Bottom;
			// This full-width rule under row 4 separates the header block from the fifty data
			// rows.
			Grid.SetRow(brBxhk, 4);
			Grid.SetColumn(brBxhk, 0);
			Grid.SetColumnSpan(brBxhk, 14);
			Bx_1.Children.Add(brBxhk);

			// Light rules every five years. firstPageRow is 54 here, so jc runs 1..9 and rules fall under
			// rows 9, 14, … 49. The last group is closed by the outer bottom rule or by the frame.
			for (int jc = 1; jc < firstPageRow / 5; jc++)
			{
				brBxhk = new Border();
				brBxhk.BorderThickness = new Thickness(0, 0, 0, .5);
				brBxhk.CornerRadius = new CornerRadius(cornerRadius);
				brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.LightBorderColor);
				brBxhk.HorizontalAlignment = HorizontalAlignment.Stretch;
				brBxhk.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(brBxhk, (jc * 5) + 4);
				Grid.SetColumn(brBxhk, 0);
				Grid.SetColumnSpan(brBxhk, 14);
				Bx_1.Children.Add(brBxhk);
			}

			// Grid clamps a RowSpan that passes the last row, so firstPageRow here just means down to the
			// bottom.
			int[] jt = { 0 };
			// The single index 0 draws the right edge of the year column from row 3 down.
			foreach (int ji in jt)
			{
				brBxhk = new Border();
				brBxhk.BorderThickness = new Thickness(1, 0, 0, 0);
				brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				brBxhk.HorizontalAlignment = HorizontalAlignment.Right;
				brBxhk.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brBxhk, 3);
				Grid.SetColumn(brBxhk, ji);
				Grid.SetRowSpan(brBxhk, firstPageRow);
				Bx_1.Children.Add(brBxhk);
			}

			// On the first page, months occupy columns 1–2, 3–4 and so on up to 11–12. The right
			// edges of the even columns are therefore month boundaries, and they start at row 3 so
			// that they pass through the month-name row.
			int[] jtt = { 2, 4, 6, 8, 10, 12 };
			foreach (int ji in jtt)
			{

				brBxhk = new Border();
				brBxhk.BorderThickness = new Thickness(.5, 0, 0, 0);
				brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				brBxhk.HorizontalAlignment = HorizontalAlignment.Right;
				brBxhk.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brBxhk, 3);
				Grid.SetColumn(brBxhk, ji);
				Grid.SetRowSpan(brBxhk, firstPageRow);
				Bx_1.Children.Add(brBxhk);
			}

			// The odd-column rules split each month into its two paksha halves. They start at row
			// 4 so that they do not cut through month names spanning two columns.
			int[] jtas = { 1, 3, 5, 7, 9, 11 };
			foreach (int ji in jtas)
			{

				brBxhk = new Border();
				brBxhk.BorderThickness = new Thickness(.5, 0, 0, 0);
				brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				brBxhk.HorizontalAlignment = HorizontalAlignment.Right;
				brBxhk.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brBxhk, 4);
				Grid.SetColumn(brBxhk, ji);
				Grid.SetRowSpan(brBxhk, firstPageRow);
				Bx_1.Children.Add(brBxhk);
			}



			// Without a frame, the outer left, right and bottom edges are drawn as rules. The row
			// span of firstPageRow + 1 (55) is clamped to the rows below row 3.
			if (!framedBorder)
			{

				brBxhk = new Border();
				brBxhk.BorderThickness = new Thickness(1, 0, 0, 0);
				brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				brBxhk.HorizontalAlignment = HorizontalAlignment.Right;
				brBxhk.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brBxhk, 3);
				Grid.SetColumn(brBxhk, 13);
				Grid.SetRowSpan(brBxhk, firstPageRow + 1);
				Bx_1.Children.Add(brBxhk);

				brBxhk = new Border();
				brBxhk.BorderThickness = new Thickness(1, 0, 0, 0);
				brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				brBxhk.HorizontalAlignment = HorizontalAlignment.Left;
				brBxhk.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brBxhk, 3);
				Grid.SetColumn(brBxhk, 0);
				Grid.SetRowSpan(brBxhk, firstPageRow + 1);
				Bx_1.Children.Add(brBxhk);

				brBxhk = new Border();
				brBxhk.BorderThickness = new Thickness(0, 0, 0, 1);
				brBxhk.CornerRadius = new CornerRadius(cornerRadius);
				brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				brBxhk.HorizontalAlignment = HorizontalAlignment.Stretch;
				brBxhk.VerticalAlignment = VerticalAlignment.Bottom;
				// firstPageRow is 54 here, so this rule closes the last data row.
				Grid.SetRow(brBxhk, firstPageRow);
				Grid.SetColumn(brBxhk, 0);
				Grid.SetColumnSpan(brBxhk, 14);
				Bx_1.Children.Add(brBxhk);
			}

			//End Report 1

			//Report 2
			brBxhk = new Border();
			brBxhk.BorderThickness = new Thickness(0, 0, 0, 1);
			brBxhk.CornerRadius = new CornerRadius(cornerRadius);
			brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			brBxhk.HorizontalAlignment = HorizontalAlignment.Stretch;
			brBxhk.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(brBxhk, 2);
			Grid.SetColumn(brBxhk, 0);
			Grid.SetColumnSpan(brBxhk, 14);
			Bx_2.Children.Add(brBxhk);

			brBxhk = new Border();
			brBxhk.BorderThickness = new Thickness(0, 0, 0, 1);
			brBxhk.CornerRadius = new CornerRadius(cornerRadius);
			brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			brBxhk.HorizontalAlignment = HorizontalAlignment.Stretch;
			brBxhk.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(brBxhk, 3);
			Grid.SetColumn(brBxhk, 1);
			Grid.SetColumnSpan(brBxhk, 14);
			Bx_2.Children.Add(brBxhk);

			brBxhk = new Border();
			brBxhk.BorderThickness = new Thickness(0, 0, 0, 1);
			brBxhk.CornerRadius = new CornerRadius(cornerRadius);
			brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			brBxhk.HorizontalAlignment = HorizontalAlignment.Stretch;
			brBxhk.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(brBxhk, 4);
			Grid.SetColumn(brBxhk, 0);
			Grid.SetColumnSpan(brBxhk, 14);
			Bx_2.Children.Add(brBxhk);


			// The second page gets the same five-year rules. secondPageRow is also 54, because the
			// counters move in step.
			for (int jc = 1; jc < secondPageRow / 5; jc++)
			{
				brBxhk = new Border();
				brBxhk.BorderThickness = new Thickness(0, 0, 0, .5);
				brBxhk.CornerRadius = new CornerRadius(cornerRadius);
				brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.LightBorderColor);
				brBxhk.HorizontalAlignment = HorizontalAlignment.Stretch;
				brBxhk.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(brBxhk, (jc * 5) + 4);
				Grid.SetColumn(brBxhk, 0);
				Grid.SetColumnSpan(brBxhk, 14);
				Bx_2.Children.Add(brBxhk);
			}

			int[] jt1 = { 0 };
			foreach (int ji in jt1)
			{
				brBxhk = new Border();
				brBxhk.BorderThickness = new Thickness(1, 0, 0, 0);
				brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				brBxhk.HorizontalAlignment = HorizontalAlignment.Right;
				brBxhk.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brBxhk, 3);
				Grid.SetColumn(brBxhk, ji);
				Grid.SetRowSpan(brBxhk, secondPageRow);
				Bx_2.Children.Add(brBxhk);
			}

			// On the second page, month boundaries fall after the odd columns: month 3 alone in
			// column 1, then pairs at 2–3 and onward. So the even-column paksha rules start at row
			// 4 and the odd-column month rules start at row 3, the reverse of the first page.
			int[] jtt1 = { 2, 4, 6, 8, 10, 12 };
			foreach (int ji in jtt1)
			{

				brBxhk = new Border();
				brBxhk.BorderThickness = new Thickness(.5, 0, 0, 0);
				brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				brBxhk.HorizontalAlignment = HorizontalAlignment.Right;
				brBxhk.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brBxhk, 4);
				Grid.SetColumn(brBxhk, ji);
				Grid.SetRowSpan(brBxhk, secondPageRow);
				Bx_2.Children.Add(brBxhk);
			}

			int[] jtas1 = { 1, 3, 5, 7, 9, 11 };
			foreach (int ji in jtas1)
			{
				brBxhk = new Border();
				brBxhk.BorderThickness = new Thickness(.5, 0, 0, 0);
				brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				brBxhk.HorizontalAlignment = HorizontalAlignment.Right;
				brBxhk.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brBxhk, 3);
				Grid.SetColumn(brBxhk, ji);
				Grid.SetRowSpan(brBxhk, secondPageRow);
				Bx_2.Children.Add(brBxhk);
			}


			if (!framedBorder)
			{
				brBxhk = new Border();
				brBxhk.BorderThickness = new Thickness(1, 0, 0, 0);
				brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				brBxhk.HorizontalAlignment = HorizontalAlignment.Right;
				brBxhk.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brBxhk, 3);
				Grid.SetColumn(brBxhk, 13);
				Grid.SetRowSpan(brBxhk, secondPageRow + 1);
				Bx_2.Children.Add(brBxhk);

				brBxhk = new Border();
				brBxhk.BorderThickness = new Thickness(1, 0, 0, 0);
				brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				brBxhk.HorizontalAlignment = HorizontalAlignment.Left;
				brBxhk.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brBxhk, 3);
				Grid.SetColumn(brBxhk, 0);
				Grid.SetRowSpan(brBxhk, secondPageRow + 1);
				Bx_2.Children.Add(brBxhk);

				brBxhk = new Border();
				brBxhk.BorderThickness = new Thickness(0, 0, 0, 1);
				brBxhk.CornerRadius = new CornerRadius(cornerRadius);
				brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				brBxhk.HorizontalAlignment = HorizontalAlignment.Stretch;
				brBxhk.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(brBxhk, secondPageRow);
				Grid.SetColumn(brBxhk, 0);
				Grid.SetColumnSpan(brBxhk, 14);
				Bx_2.Children.Add(brBxhk);
			}
			//End Report 2
			Border brhkz = new Border();
			if (framedBorder)
			{
				brhkz.BorderThickness = new Thickness(1, 1, 1, 1);
				brhkz.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				brhkz.CornerRadius = new CornerRadius(cornerRadius);
			}
			int jcz = 5;
			// These calls run after all 55 rows exist, with firstPageRow at 54. They receive the
			// start row 2 and jcz + 1 = 6.
			AddRangeRowRules(ref Bx_1, 2, jcz + 1, firstPageRow);
			int[] jtbs = { 0, 2, 4 };
			AddVerticalRulesAt(ref Bx_1, 1, jtbs, firstPageRow);
			// The elements nest as Bx_1 inside the frame, inside the Viewbox, inside the margin
			// grid bx, which is then added to Page.
			brhkz.Child = Bx_1;
			imgBx.Child = brhkz;
			bx.Children.Add(imgBx);
			Page.Children.Add(bx);

			//End Report 1
			PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");

			// With limitPages set and PageNumber2 already at MaxPages, the method returns before
			// the second page is built. Otherwise, only PageNumber2 advances.
			if (limitPages)
			{
				if (MaxPages == PageNumber2)
				{
					return;
				}
				else
				{
					PageNumber2 += 1;
				}
			}
			else
			{
				// Without a page limit, the finished page is stored by AddCurrentPage between the
				// counter updates. The label pairs the new PageNumber with PageNumber2. For
				// example, a prefix "P" with PageNumber2 becoming 3 gives "P-[3]".
				PageNumber += 1;
				AddCurrentPage();
				PageNumber2 += 1;
				PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
			}
			#endregion
			// The second page repeats the first page's setup. BaseOffset is reset and the scale is
			// recomputed from the same page size, while the margins computed earlier are reused.
			StartPage();
			BaseOffset = 0;
			ComputeScale(pageWidth, pageHeight);
			//Report 2

			bx = new Grid();
			bx.RowDefinitions.Add(new RowDefinition());
			bx.ColumnDefinitions.Add(new ColumnDefinition());

			imgBx = new Viewbox();

			bx.Margin = new Thickness(ltMargin, tpMargin, rightMargin, bottomMargin);
			bx.Width = pageWidth * WidthScale;
			bx.Height = pageHeight * HeightScale;
			bx.HorizontalAlignment = HorizontalAlignment.Stretch;

			Grid.SetRow(imgBx, 0);
			Grid.SetColumn(imgBx, 0);
			imgBx.HorizontalAlignment = HorizontalAlignment.Left;
			imgBx.Stretch = Stretch.Fill;

			// The brBxhk variable is reused here as the second page's outer frame, styled under
			// the same framedBorder rule as the first.
			brBxhk = new Border();
			if (framedBorder)
			{
				brBxhk.BorderThickness = new Thickness(1, 1, 1, 1);
				brBxhk.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				brBxhk.CornerRadius = new CornerRadius(cornerRadius);
			}
			jcz = 5;
			// The same rule helpers are called for Bx_2 with the same arguments, using
			// secondPageRow, which is 54.
			AddRangeRowRules(ref Bx_2, 2, jcz + 1, secondPageRow);
			jtbs = new int[] { 0, 2, 4 };
			AddVerticalRulesAt(ref Bx_2, 1, jtbs, secondPageRow);
			brBxhk.Child = Bx_2;
			imgBx.Child = brBxhk;
			bx.Children.Add(imgBx);
			// The second page is only added to Page here. No PrintChartPage call or page-counter
			// update follows it in this method.
			Page.Children.Add(bx);
			#endregion
		}
	}
}
