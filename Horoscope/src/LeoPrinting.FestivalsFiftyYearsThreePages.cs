/*
 * Builds a printed table of festival dates for fifty years in a row, starting at StartYear, spread
 * over three pages of fifteen festivals each. The grids for all three pages are built together in
 * memory. Fonts are sized from the current scale, and two Panchang report calls supply the
 * database column names and the header labels. For each year, one row is read from an Ujjain table
 * and one from a Delhi table, and each value is routed to one of the three grids. Each cell shows
 * the Ujjain date, with one of two marks when it falls before or after the Delhi date. The grids
 * are then framed and placed on pages one after another, with page-count steps between them, so a
 * multi-print run can stop after the first or second page.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Drawing;
using System.Windows.Threading;
using DallaRa;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{
		/// <summary>
		/// Draws three consecutive pages into Page. ULeft and UTop are scaled into the page
		/// position. URight and UBottom are used unscaled as the right and bottom margins. Cols and
		/// Rows size every page grid as Cols * WidthScale by Rows * HeightScale. The call order
		/// matters. StartPage and ComputeScale run first, because ScaleX, ScaleY, WidthScale and
		/// HeightScale are only read after that. Page building and printing must also alternate,
		/// because each later page starts with its own StartPage.
		/// </summary>
		private void BuildFestivalGrids(double ULeft, double URight, double UTop, double UBottom, double Cols, double Rows)
		{
			// _TempL is only used once, through ScaleHorizontal. _TempR and _TempB go unscaled
			// into the right and bottom margins of each page's outer grid, on all three pages.
			double _TempL = ULeft;
			double _TempR = URight;
			double _TempB = UBottom;
			// BaseOffset is zeroed before ComputeScale runs, and the same three steps are repeated
			// before each later page. This keeps every page measured from the same starting state.
			StartPage();
			BaseOffset = 0;
			ComputeScale(Cols, Rows);
			// _X and _Y are worked out once, here, and reused as the left and top margins of all
			// three pages. The later ComputeScale calls do not move them.
			double _X = ScaleHorizontal(_TempL);
			double _Y = ScaleVertical(UTop);
			double _Ratio = ScaleX;
			// ScaleX is capped at ScaleY for the font sizes only; the column widths
			// below use the uncapped ScaleX. Example: BaseSize 12, Padding 1 and a ratio of
			// 1.2 give (12 + 1) * 1.2 = 15.6, and the cast cuts it to 15.
			if (ScaleX > ScaleY)
			{
				_Ratio = ScaleY;
			}
			// ChartType 0 and 11 take the second set of formulas, and every other ChartType takes
			// the first. Example with BaseSize 12, Padding 0 and _Ratio 1: TitleFontSize2 is (12 -
			// 1) = 11 in the first set and (12 + 1) = 13 in the second. CellFontSize is built from
			// BaseSize in the first set and from ValueBaseSize in the second.
			if (ChartType != 0 && ChartType != 11)
			{
				SmallFontSize2 = (int)((BaseSize + Padding) * _Ratio);
				TitleFontSize = (int)((TitleFontBase + Padding) * _Ratio);
				TitleFontSize2 = (int)((BaseSize - 1) * _Ratio);
				CellFontSize = (int)((BaseSize - 3 + Padding) * _Ratio);
			}
			else
			{
				SmallFontSize2 = (int)((BaseSize - 3 + Padding) * _Ratio);
				TitleFontSize = (int)((HeaderFontBase - 1) * _Ratio);
				TitleFontSize2 = (int)((BaseSize + 1) * _Ratio);
				CellFontSize = (int)((ValueBaseSize - 3 + Padding) * _Ratio);
			}
			// The Panchang report is always asked for with this fixed start date, not with
			// StartYear. Only the titles and the year rows depend on StartYear.
			DtType _date = new DtType();
			_date.StrToDtType("01/01/1931");
			Panchang _panchang = new Panchang();
			DtType _BirthDt = new DtType();
			// _BirthDt is always January 1 of StartYear, and the int cast drops any fraction. Its
			// Year is the first year printed, and Year + 49 is the last, giving fifty years.
			// Example: StartYear 2000 gives rows and titles from 2000 to 2049.
			DateTime _temp_BirthDt = new DateTime((int)StartYear, 1, 1);
			_BirthDt.Day = _temp_BirthDt.Day;
			_BirthDt.Month = _temp_BirthDt.Month;
			_BirthDt.Year = _temp_BirthDt.Year;
			// _EphType and the argument 2 are passed unchanged to both report calls. Only the last
			// argument differs between them.
			string _EphType = "EphemeriesFestivalReport";
			Hashtable _FestivalLabels, _fth_val, _Dal, _ExtraVal, _ColumnNames, _DayType, _v_SkMahindraList;
			// This call, with a last argument of 0, is kept only for _ColumnNames, the names used
			// later to pick database columns. Its other out values are overwritten by the next
			// call. So the _DayType read in the header loop comes from the second call, and
			// swapping the two calls would change the headers.
			_panchang.PanchangYearlyFestivalReport(_date, _EphType, 2, out _ColumnNames, out _fth_val, out _ExtraVal, out _DayType, out _v_SkMahindraList, 0);

			// This call, with ChartType, supplies the header texts in _FestivalLabels, plus the
			// _DayType and _Dal entries that can add a month line to them. Its return value is not
			// used for layout, because _NumberOfSh is later replaced by the table column count.
			int _NumberOfSh = _panchang.PanchangYearlyFestivalReport(_date, _EphType, 2, out _FestivalLabels, out _fth_val, out _Dal, out _DayType, out _v_SkMahindraList, ChartType);
			// _subgrid_2 is the first page printed, _subgrid_1 the second and _subgrid_0 the
			// third. Each has the same size as the page grid that will hold it.
			Grid _subgrid_2 = new Grid();
			_subgrid_2.Width = Cols * WidthScale;
			_subgrid_2.Height = Rows * HeightScale;
			// Builds sixteen columns of 40 * ScaleX each: column 0 for the year and columns 1
			// to 15 for one festival each. All three pages get the same layout, and the column
			// spans of 16 below depend on it.
			ColumnDefinition _gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_2.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_2.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_2.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_2.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_2.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_2.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_2.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_2.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_2.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_2.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_2.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_2.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_2.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_2.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_2.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_2.ColumnDefinitions.Add(_gridCol);
			// Grid for the second page. Its sixteen columns match the first page, so the same
			// column indexes and spans work on it.
			Grid _subgrid_1 = new Grid();
			_subgrid_1.Width = Cols * WidthScale;
			_subgrid_1.Height = Rows * HeightScale;
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_1.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_1.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_1.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_1.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_1.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_1.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_1.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_1.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_1.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_1.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_1.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_1.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_1.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_1.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_1.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_1.ColumnDefinitions.Add(_gridCol);
			// Grid for the third page, laid out with the same sixteen columns of 40 * ScaleX.
			Grid _subgrid_0 = new Grid(); _subgrid_0.Width = Cols * WidthScale;
			_subgrid_0.Height = Rows * HeightScale;
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_0.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_0.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_0.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_0.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_0.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_0.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_0.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_0.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_0.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_0.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_0.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_0.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_0.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_0.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_0.ColumnDefinitions.Add(_gridCol);
			_gridCol = new ColumnDefinition();
			_gridCol.Width = new GridLength(40.0 * ScaleX); _subgrid_0.ColumnDefinitions.Add(_gridCol);
			TextBlock _tb;
			Run _r_Festival;
			// Each _row_ counter holds the index of the last row added to its grid. It starts at
			// -1, so the first RowDefinitions.Add brings it to 0. All three counters move in step
			// through the header and reach 9 before the year rows start.
			int _row_2 = -1;
			int _row_1 = -1;
			int _row_0 = -1;
			// _picgrid_3 and viewBox3 form the outer holder of one page. Stretch.Fill scales the
			// framed grid inside to the holder's width and height separately, so the table fills
			// the area without keeping its own aspect ratio.
			Grid _picgrid_3 = new Grid();
			_picgrid_3.RowDefinitions.Add(new RowDefinition());
			_picgrid_3.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox viewBox3 = new Viewbox();
			_picgrid_3.Margin = new Thickness(_X, _Y, _TempR, _TempB);
			_picgrid_3.Width = Cols * WidthScale;
			_picgrid_3.Height = Rows * HeightScale;
			_picgrid_3.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewBox3, 0);
			Grid.SetColumn(viewBox3, 0);
			viewBox3.HorizontalAlignment = HorizontalAlignment.Left;
			viewBox3.Stretch = Stretch.Fill;
			// Rows 0 and 1 hold the title. The TextBlock is placed at _row_2 - 1, which is 0 at
			// this point, with a row span of 2 and a column span across all sixteen columns.
			_subgrid_2.RowDefinitions.Add(new RowDefinition()); _row_2++;
			_subgrid_2.RowDefinitions.Add(new RowDefinition()); _row_2++;
			_tb = new TextBlock();
			_tb.FontWeight = FontWeights.Bold;
			_tb.HorizontalAlignment = HorizontalAlignment.Center;
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
			Grid.SetRow(_tb, _row_2 - 1);
			Grid.SetRowSpan(_tb, 2);
			Grid.SetColumn(_tb, 0);
			Grid.SetColumnSpan(_tb, 16);
			// ChartType 1 builds the title from five runs, so the two years can use NumberFont at
			// TitleFontSize - 3 between TitleFont texts. Any other ChartType uses one run at
			// TitleFontSize2. The three pages differ only in the PrnFestivalList item they start
			// with: 0 here, 1 on the second page and 2 on the third.
			if (ChartType == 1)
			{
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize;
				_r_Festival.FontFamily = Fonts.TitleFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				// SplitResourceText results are picked by position. So items 3, 4, 5 and 6 of
				// PrnPanchEkadashiRpt, and items 0 to 2 of PrnFestivalList, must exist in the
				// loaded LanguageResources, or indexing the split result fails.
				_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnFestivalList"), ref LanguageResources)[0] + " " + Separator + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
				_tb.Inlines.Add(_r_Festival);
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize - 3;
				_r_Festival.FontFamily = Fonts.NumberFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				_r_Festival.Text = _BirthDt.Year.ToString() + " ";
				_tb.Inlines.Add(_r_Festival);
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize;
				_r_Festival.FontFamily = Fonts.TitleFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
				_tb.Inlines.Add(_r_Festival);
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize - 3;
				_r_Festival.FontWeight = FontWeights.Bold;
				_r_Festival.FontFamily = Fonts.NumberFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				// Year + 49 is the last of the fifty year rows filled below. With StartYear 2000
				// this run shows 2049. Only this end-year run sets Bold on itself, but the
				// TextBlock is already bold.
				_r_Festival.Text = (_BirthDt.Year + 49).ToString() + " ";
				_tb.Inlines.Add(_r_Festival);
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize;
				_r_Festival.FontFamily = Fonts.TitleFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
				_tb.Inlines.Add(_r_Festival);
				_subgrid_2.Children.Add(_tb);
			}
			else
			{
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize2;
				_r_Festival.FontFamily = Fonts.TitleFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				// One run holds the whole title, with both years joined as plain text. It also
				// uses items 8 and 9 of the tKPTable resource, which the ChartType 1 form does not
				// use.
				_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnFestivalList"), ref LanguageResources)[0] + " - " + ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + _BirthDt.Year.ToString() + " " + ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (_BirthDt.Year + 49).ToString();
				_tb.Inlines.Add(_r_Festival);
				_subgrid_2.Children.Add(_tb);
			}
			// Second page title. It is built with the same steps and spans as the first, but
			// starts with PrnFestivalList item 1.
			_subgrid_1.RowDefinitions.Add(new RowDefinition()); _row_1++;
			_subgrid_1.RowDefinitions.Add(new RowDefinition()); _row_1++;
			_tb = new TextBlock();
			_tb.FontWeight = FontWeights.Bold;
			_tb.HorizontalAlignment = HorizontalAlignment.Center;
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
			Grid.SetRow(_tb, _row_1 - 1);
			Grid.SetRowSpan(_tb, 2);
			Grid.SetColumn(_tb, 0);
			Grid.SetColumnSpan(_tb, 16);
			if (ChartType == 1)
			{
				// Same five-run layout as the first page for ChartType 1. Only the first run's
				// PrnFestivalList index differs.
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize;
				_r_Festival.FontFamily = Fonts.TitleFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnFestivalList"), ref LanguageResources)[1] + " " + Separator + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
				_tb.Inlines.Add(_r_Festival);
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize - 3;
				_r_Festival.FontFamily = Fonts.NumberFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				_r_Festival.Text = _BirthDt.Year.ToString() + " ";
				_tb.Inlines.Add(_r_Festival);
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize;
				_r_Festival.FontFamily = Fonts.TitleFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
				_tb.Inlines.Add(_r_Festival);
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize - 3;
				_r_Festival.FontFamily = Fonts.NumberFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				_r_Festival.Text = (_BirthDt.Year + 49).ToString() + " ";
				_tb.Inlines.Add(_r_Festival);
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize;
				_r_Festival.FontFamily = Fonts.TitleFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
				_tb.Inlines.Add(_r_Festival);
				_subgrid_1.Children.Add(_tb);
			}
			else
			{
				// Single-run title for the second page when ChartType is not 1.
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize2;
				_r_Festival.FontFamily = Fonts.TitleFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnFestivalList"), ref LanguageResources)[1] + " - " + ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + _BirthDt.Year.ToString() + " " + ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (_BirthDt.Year + 49).ToString();
				_tb.Inlines.Add(_r_Festival);
				_subgrid_1.Children.Add(_tb);
			}
			// Third page title, starting with PrnFestivalList item 2 and otherwise the same as the
			// other pages.
			_subgrid_0.RowDefinitions.Add(new RowDefinition()); _row_0++;
			_subgrid_0.RowDefinitions.Add(new RowDefinition()); _row_0++;
			_tb = new TextBlock();
			_tb.FontWeight = FontWeights.Bold;
			_tb.HorizontalAlignment = HorizontalAlignment.Center;
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
			Grid.SetRow(_tb, _row_0 - 1);
			Grid.SetRowSpan(_tb, 2);
			Grid.SetColumn(_tb, 0);
			Grid.SetColumnSpan(_tb, 16);
			if (ChartType == 1)
			{
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize;
				_r_Festival.FontFamily = Fonts.TitleFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnFestivalList"), ref LanguageResources)[2] + " " + Separator + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
				_tb.Inlines.Add(_r_Festival);
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize - 3;
				_r_Festival.FontFamily = Fonts.NumberFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				_r_Festival.Text = _BirthDt.Year.ToString() + " ";
				_tb.Inlines.Add(_r_Festival);
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize;
				_r_Festival.FontFamily = Fonts.TitleFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
				_tb.Inlines.Add(_r_Festival);
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize - 3;
				_r_Festival.FontFamily = Fonts.NumberFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				_r_Festival.Text = (_BirthDt.Year + 49).ToString() + " ";
				_tb.Inlines.Add(_r_Festival);
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize;
				_r_Festival.FontFamily = Fonts.TitleFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
				_tb.Inlines.Add(_r_Festival);
				_subgrid_0.Children.Add(_tb);
			}
			else
			{
				// Single-run title for the third page when ChartType is not 1.
				_r_Festival = new Run();
				_r_Festival.FontSize = TitleFontSize2;
				_r_Festival.FontFamily = Fonts.TitleFont;
				_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnFestivalList"), ref LanguageResources)[2] + " - " + ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + _BirthDt.Year.ToString() + " " + ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (_BirthDt.Year + 49).ToString();
				_tb.Inlines.Add(_r_Festival);
				_subgrid_0.Children.Add(_tb);
			}
			// _CityName is Ujjain only for ChartType 0 and 11, the same split used for the font
			// formulas. Other chart types get the other fixed string. The data cells always come
			// from the Ujjain table, whatever this label shows.
			string _CityName = "Ujjain";
			if (ChartType != 0 && ChartType != 11) _CityName = "mTtSu";
			// Row 2 is the information line. On the left it shows the city and two fixed numeric
			// texts, each followed by a direction label taken from GlobalFunction.ActiveSet. On
			// the right it shows the legend for ComparisonSymbols[1].
			_subgrid_2.RowDefinitions.Add(new RowDefinition()); _row_2++;
			_tb = new TextBlock();
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Margin = new Thickness(4, 0, 0, 0);
			Grid.SetRow(_tb, _row_2);
			Grid.SetColumn(_tb, 0);
			// On this page the left text spans eight columns. The second and third pages use
			// seven, while the legend on all pages starts at column 8 and is right aligned.
			Grid.SetColumnSpan(_tb, 8);
			_r_Festival = new Run();
			_r_Festival.FontSize = SmallFontSize2;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.LabelFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = _CityName + separatorText + " " + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
			_tb.Inlines.Add(_r_Festival);
			_r_Festival = new Run();
			_r_Festival.FontSize = CellFontSize;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.NumberFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			// The numbers in this run and the matching one below are fixed text, not read from
			// ActiveSet. Only the direction labels after them change with the active settings.
			_r_Festival.Text = " : 23:11 ";
			_tb.Inlines.Add(_r_Festival);
			_r_Festival = new Run();
			_r_Festival.FontSize = SmallFontSize2;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.LabelFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			// DirectionLbl turns the active latitude direction into a position in the split
			// DirectionLabels resource, and the result is cast to int for indexing. The longitude
			// label further on does the same with the longitude direction.
			_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " " + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
			_tb.Inlines.Add(_r_Festival);
			_r_Festival = new Run();
			_r_Festival.FontSize = CellFontSize;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.NumberFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = " : 82:30 ";
			_tb.Inlines.Add(_r_Festival);
			_r_Festival = new Run();
			_r_Festival.FontSize = SmallFontSize2;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.LabelFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)];
			_tb.Inlines.Add(_r_Festival);
			_subgrid_2.Children.Add(_tb);
			_tb = new TextBlock();
			_tb.HorizontalAlignment = HorizontalAlignment.Right;
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Margin = new Thickness(0, 0, 4, 0);
			Grid.SetRow(_tb, _row_2);
			Grid.SetColumn(_tb, 8);
			Grid.SetColumnSpan(_tb, 14);
			_r_Festival = new Run();
			_r_Festival.FontSize = SmallFontSize2 - 3;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.SymbolFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			// The legend explains ComparisonSymbols[1], the mark a cell gets when its Ujjain date
			// is later than the Delhi date. It is drawn in SymbolFont, three points smaller than
			// the label text.
			_r_Festival.Text = ComparisonSymbols[1] + " ";
			_tb.Inlines.Add(_r_Festival);
			_r_Festival = new Run();
			_r_Festival.FontSize = SmallFontSize2;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.LabelFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[1];
			_tb.Inlines.Add(_r_Festival);
			_subgrid_2.Children.Add(_tb);
			// Second page information line. It has the same runs and order as the first, but the
			// left text spans seven columns.
			_subgrid_1.RowDefinitions.Add(new RowDefinition()); _row_1++;
			_tb = new TextBlock();
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Margin = new Thickness(4, 0, 0, 0);
			Grid.SetRow(_tb, _row_1);
			Grid.SetColumn(_tb, 0);
			Grid.SetColumnSpan(_tb, 7);
			_r_Festival = new Run();
			_r_Festival.FontSize = SmallFontSize2;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.LabelFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = _CityName + separatorText + " " + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
			_tb.Inlines.Add(_r_Festival);
			_r_Festival = new Run();
			_r_Festival.FontSize = CellFontSize;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.NumberFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = " : 23:11 ";
			_tb.Inlines.Add(_r_Festival);
			_r_Festival = new Run();
			_r_Festival.FontSize = SmallFontSize2;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.LabelFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " " + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
			_tb.Inlines.Add(_r_Festival);
			_r_Festival = new Run();
			_r_Festival.FontSize = CellFontSize;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.NumberFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = " : 82:30 ";
			_tb.Inlines.Add(_r_Festival);
			_r_Festival = new Run();
			_r_Festival.FontSize = SmallFontSize2;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.LabelFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)];
			_tb.Inlines.Add(_r_Festival);
			_subgrid_1.Children.Add(_tb);
			_tb = new TextBlock();
			_tb.HorizontalAlignment = HorizontalAlignment.Right;
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Margin = new Thickness(0, 0, 4, 0);
			Grid.SetRow(_tb, _row_1);
			Grid.SetColumn(_tb, 8);
			Grid.SetColumnSpan(_tb, 14);
			_r_Festival = new Run();
			_r_Festival.FontSize = SmallFontSize2 - 3;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.SymbolFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = ComparisonSymbols[1] + " ";
			_tb.Inlines.Add(_r_Festival);
			_r_Festival = new Run();
			_r_Festival.FontSize = SmallFontSize2;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.LabelFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[1];
			_tb.Inlines.Add(_r_Festival);
			_subgrid_1.Children.Add(_tb);
			// Third page information line, identical to the second page's.
			_subgrid_0.RowDefinitions.Add(new RowDefinition()); _row_0++;
			_tb = new TextBlock();
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Margin = new Thickness(4, 0, 0, 0);
			Grid.SetRow(_tb, _row_0);
			Grid.SetColumn(_tb, 0);
			Grid.SetColumnSpan(_tb, 7);
			_r_Festival = new Run();
			_r_Festival.FontSize = SmallFontSize2;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.LabelFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = _CityName + separatorText + " " + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
			_tb.Inlines.Add(_r_Festival);
			_r_Festival = new Run();
			_r_Festival.FontSize = CellFontSize;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.NumberFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = " : 23:11 ";
			_tb.Inlines.Add(_r_Festival);
			_r_Festival = new Run();
			_r_Festival.FontSize = SmallFontSize2;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.LabelFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " " + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
			_tb.Inlines.Add(_r_Festival);
			_r_Festival = new Run();
			_r_Festival.FontSize = CellFontSize;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.NumberFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = " : 82:30 ";
			_tb.Inlines.Add(_r_Festival);
			_r_Festival = new Run();
			_r_Festival.FontSize = SmallFontSize2;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.LabelFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)];
			_tb.Inlines.Add(_r_Festival);
			_subgrid_0.Children.Add(_tb);
			_tb = new TextBlock();
			_tb.HorizontalAlignment = HorizontalAlignment.Right;
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Margin = new Thickness(0, 0, 4, 0);
			Grid.SetRow(_tb, _row_0);
			Grid.SetColumn(_tb, 8);
			Grid.SetColumnSpan(_tb, 14);
			_r_Festival = new Run();
			_r_Festival.FontSize = SmallFontSize2 - 3;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.SymbolFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = ComparisonSymbols[1] + " ";
			_tb.Inlines.Add(_r_Festival);
			_r_Festival = new Run();
			_r_Festival.FontSize = SmallFontSize2;
			_r_Festival.FontWeight = FontWeights.Bold;
			_r_Festival.FontFamily = Fonts.LabelFont;
			_r_Festival.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			_r_Festival.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[1];
			_tb.Inlines.Add(_r_Festival);
			_subgrid_0.Children.Add(_tb);
			// Six more rows, 3 to 8, are added here. Together with the single row added with each
			// rotated label below, which becomes row 9, they make the seven-row header band. Every
			// festival name and the year label span this band.
			_subgrid_2.RowDefinitions.Add(new RowDefinition()); _row_2++;
			_subgrid_2.RowDefinitions.Add(new RowDefinition()); _row_2++;
			_subgrid_2.RowDefinitions.Add(new RowDefinition()); _row_2++;
			_subgrid_2.RowDefinitions.Add(new RowDefinition()); _row_2++;
			_subgrid_2.RowDefinitions.Add(new RowDefinition()); _row_2++;
			_subgrid_2.RowDefinitions.Add(new RowDefinition()); _row_2++;
			_subgrid_1.RowDefinitions.Add(new RowDefinition()); _row_1++;
			_subgrid_1.RowDefinitions.Add(new RowDefinition()); _row_1++;
			_subgrid_1.RowDefinitions.Add(new RowDefinition()); _row_1++;
			_subgrid_1.RowDefinitions.Add(new RowDefinition()); _row_1++;
			_subgrid_1.RowDefinitions.Add(new RowDefinition()); _row_1++;
			_subgrid_1.RowDefinitions.Add(new RowDefinition()); _row_1++;
			_subgrid_0.RowDefinitions.Add(new RowDefinition()); _row_0++;
			_subgrid_0.RowDefinitions.Add(new RowDefinition()); _row_0++;
			_subgrid_0.RowDefinitions.Add(new RowDefinition()); _row_0++;
			_subgrid_0.RowDefinitions.Add(new RowDefinition()); _row_0++;
			_subgrid_0.RowDefinitions.Add(new RowDefinition()); _row_0++;
			_subgrid_0.RowDefinitions.Add(new RowDefinition()); _row_0++;
			_subgrid_2.RowDefinitions.Add(new RowDefinition()); _row_2++;
			_tb = new TextBlock();
			// LayoutTransform rotates the text before layout measures it. So the -90 degree label
			// takes its height from the seven header rows and reads from bottom to top in column
			// 0.
			_tb.LayoutTransform = new RotateTransform(-90);
			_tb.FontSize = SmallFontSize2;
			_tb.FontWeight = FontWeights.Bold;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.HorizontalAlignment = HorizontalAlignment.Center;
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			Grid.SetRow(_tb, 3);
			Grid.SetRowSpan(_tb, 7);
			Grid.SetColumn(_tb, 0);
			_tb.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
			_subgrid_2.Children.Add(_tb);
			// Row 9 of the second page is added here, just before its rotated year label, keeping
			// _row_1 level with _row_2.
			_subgrid_1.RowDefinitions.Add(new RowDefinition()); _row_1++;
			_tb = new TextBlock();
			_tb.LayoutTransform = new RotateTransform(-90);
			_tb.FontSize = SmallFontSize2;
			_tb.FontWeight = FontWeights.Bold;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.HorizontalAlignment = HorizontalAlignment.Center;
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			Grid.SetRow(_tb, 3);
			Grid.SetRowSpan(_tb, 7);
			Grid.SetColumn(_tb, 0);
			_tb.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
			_subgrid_1.Children.Add(_tb);
			// Row 9 of the third page, added before its rotated year label.
			_subgrid_0.RowDefinitions.Add(new RowDefinition()); _row_0++;
			_tb = new TextBlock();
			_tb.LayoutTransform = new RotateTransform(-90);
			_tb.FontSize = SmallFontSize2;
			_tb.FontWeight = FontWeights.Bold;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.HorizontalAlignment = HorizontalAlignment.Center;
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			Grid.SetRow(_tb, 3);
			Grid.SetRowSpan(_tb, 7);
			Grid.SetColumn(_tb, 0);
			_tb.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
			_subgrid_0.Children.Add(_tb);
			// _MuhuratDescription is cleared before each page's entry in the loop. A label whose
			// _DayType is not 2 then shows only its _FestivalLabels text.
			string _MuhuratDescription = "";
			int _pNum, _pDeg;
			long _MDT;
			// Each pass fills column i + 1 on all three pages at once, from entries i, i + 15 and
			// i + 30. So _FestivalLabels needs keys 0 to 44: a Hashtable returns null for a
			// missing key, and ToString on that throws. A missing _DayType key reaches
			// Convert.ToInt32 as null and reads as 0, so no month line is added for it.
			for (int i = 0; i < 15; i++)
			{
				_MuhuratDescription = "";
				// A _DayType of 2 marks an entry whose _Dal value is split into hundreds and the
				// rest. Example: 520 gives _pNum 5 and _pDeg 20, and 507 gives _pNum 5 and _pDeg
				// 7.
				if (Convert.ToInt32(_DayType[i]) == 2)
				{
					_MDT = Convert.ToInt32(_Dal[i]);
					_pNum = Convert.ToInt32(Math.Floor((double)_MDT / 100));
					_pDeg = Convert.ToInt32(_MDT % 100);
					// _MDT is reused for the result of FloorRemainderFloat on _pDeg and 15. A
					// result of 0 picks a MuhuratPakshAmavasPurnima text. Any other result picks a
					// PakshaNames entry followed by the number itself.
					_MDT = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(_pDeg, 15f));
					if (_MDT == 0)
					{
						// If _pDeg is above 15, FestivalNames[_pNum] is used, after _pNum is
						// reduced with FloorRemainderFloat against 12. If _pDeg is 15 or below,
						// FestivalNames[_pNum - 1] is used with no reduction, so _pNum must then
						// be at least 1.
						if (_pDeg > 15)
						{
							_pNum = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(_pNum, 12f));
							// The leading line break starts the month text on a second line inside
							// the wrapped, rotated label. The two branches differ in using item 3
							// or item 1 of the split resource.
							_MuhuratDescription = "\r\n" + FestivalNames[_pNum] + " " + ChartData.SplitResourceText(LanguageResources.GetString("MuhuratPakshAmavasPurnima"), ref LanguageResources)[3];
						}
						else
						{
							_MuhuratDescription = "\r\n" + FestivalNames[_pNum - 1] + " " + ChartData.SplitResourceText(LanguageResources.GetString("MuhuratPakshAmavasPurnima"), ref LanguageResources)[1];
						}
					}
					else
					{
						// Example: 507 gives _pNum 5 and _pDeg 7. The result is not 0 and _pDeg is
						// 15 or below, so the text is FestivalNames[4], then PakshaNames[0], then
						// the number held in _MDT.
						if (_pDeg > 15)
						{
							_pNum = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(_pNum, 12f));
							_MuhuratDescription = "\r\n" + FestivalNames[_pNum] + " " + PakshaNames[1];
						}
						else
						{
							_MuhuratDescription = "\r\n" + FestivalNames[_pNum - 1] + " " + PakshaNames[0];
						}
						// The number appended is _MDT, the value FloorRemainderFloat gave for
						// _pDeg and 15, not _pDeg itself.
						_MuhuratDescription = _MuhuratDescription + " " + _MDT;
					}
				}
				_tb = new TextBlock();
				_tb.LayoutTransform = new RotateTransform(-90);
				_tb.FontSize = SmallFontSize2;
				_tb.FontWeight = FontWeights.Bold;
				_tb.TextWrapping = TextWrapping.Wrap;
				_tb.TextAlignment = TextAlignment.Center;
				_tb.FontFamily = Fonts.LabelFont;
				_tb.HorizontalAlignment = HorizontalAlignment.Center;
				_tb.VerticalAlignment = VerticalAlignment.Center;
				_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				Grid.SetRow(_tb, 3);
				Grid.SetRowSpan(_tb, 7);
				Grid.SetColumn(_tb, i + 1);
				// The label text is the festival label plus the month line when one was built.
				// TextWrapping and centring apply along the rotated direction, within the column's
				// 40 * ScaleX width.
				_tb.Text = _FestivalLabels[i].ToString() + _MuhuratDescription;
				_subgrid_2.Children.Add(_tb);
				_MuhuratDescription = "";
				// The same decoding steps as above are applied to entry i + 15, for column i + 1
				// of the second page.
				if (Convert.ToInt32(_DayType[i + 15]) == 2)
				{
					_MDT = Convert.ToInt32(_Dal[i + 15]);
					_pNum = Convert.ToInt32(Math.Floor((double)_MDT / 100));
					_pDeg = Convert.ToInt32(_MDT % 100);
					_MDT = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(_pDeg, 15f));
					if (_MDT == 0)
					{
						if (_pDeg > 15)
						{
							_pNum = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(_pNum, 12f));
							_MuhuratDescription = "\r\n" + FestivalNames[_pNum] + " " + ChartData.SplitResourceText(LanguageResources.GetString("MuhuratPakshAmavasPurnima"), ref LanguageResources)[3];
						}
						else
						{
							_MuhuratDescription = "\r\n" + FestivalNames[_pNum - 1] + " " + ChartData.SplitResourceText(LanguageResources.GetString("MuhuratPakshAmavasPurnima"), ref LanguageResources)[1];
						}
					}
					else
					{
						if (_pDeg > 15)
						{
							_pNum = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(_pNum, 12f));
							_MuhuratDescription = "\r\n" + FestivalNames[_pNum] + " " + PakshaNames[1];
						}
						else
						{
							_MuhuratDescription = "\r\n" + FestivalNames[_pNum - 1] + " " + PakshaNames[0];
						}
						_MuhuratDescription = _MuhuratDescription + " " + _MDT;
					}
				}
				// Rotated header label for the second page, styled the same as the first page's.
				_tb = new TextBlock();
				_tb.LayoutTransform = new RotateTransform(-90);
				_tb.FontSize = SmallFontSize2;
				_tb.FontWeight = FontWeights.Bold;
				_tb.TextWrapping = TextWrapping.Wrap;
				_tb.TextAlignment = TextAlignment.Center;
				_tb.FontFamily = Fonts.LabelFont;
				_tb.HorizontalAlignment = HorizontalAlignment.Center;
				_tb.VerticalAlignment = VerticalAlignment.Center;
				_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				Grid.SetRow(_tb, 3);
				Grid.SetRowSpan(_tb, 7);
				Grid.SetColumn(_tb, i + 1);
				_tb.Text = _FestivalLabels[i + 15].ToString() + _MuhuratDescription;
				_subgrid_1.Children.Add(_tb);
				_MuhuratDescription = "";
				// The same decoding is applied to entry i + 30, for column i + 1 of the third
				// page.
				if (Convert.ToInt32(_DayType[i + 30]) == 2)
				{
					_MDT = Convert.ToInt32(_Dal[i + 30]);
					_pNum = Convert.ToInt32(Math.Floor((double)_MDT / 100));
					_pDeg = Convert.ToInt32(_MDT % 100);
					_MDT = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(_pDeg, 15f));
					if (_MDT == 0)
					{
						if (_pDeg > 15)
						{
							_pNum = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(_pNum, 12f));
							_MuhuratDescription = "\r\n" + FestivalNames[_pNum] + " " + ChartData.SplitResourceText(LanguageResources.GetString("MuhuratPakshAmavasPurnima"), ref LanguageResources)[3];
						}
						else
						{
							_MuhuratDescription = "\r\n" + FestivalNames[_pNum - 1] + " " + ChartData.SplitResourceText(LanguageResources.GetString("MuhuratPakshAmavasPurnima"), ref LanguageResources)[1];
						}
					}
					else
					{
						if (_pDeg > 15)
						{
							_pNum = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(_pNum, 12f));
							_MuhuratDescription = "\r\n" + FestivalNames[_pNum] + " " + PakshaNames[1];
						}
						else
						{
							_MuhuratDescription = "\r\n" + FestivalNames[_pNum - 1] + " " + PakshaNames[0];
						}
						_MuhuratDescription = _MuhuratDescription + " " + _MDT;
					}
				}
				// Rotated header label for the third page.
				_tb = new TextBlock();
				_tb.LayoutTransform = new RotateTransform(-90);
				_tb.FontSize = SmallFontSize2;
				_tb.FontWeight = FontWeights.Bold;
				_tb.TextWrapping = TextWrapping.Wrap;
				_tb.TextAlignment = TextAlignment.Center;
				_tb.FontFamily = Fonts.LabelFont;
				_tb.HorizontalAlignment = HorizontalAlignment.Center;
				_tb.VerticalAlignment = VerticalAlignment.Center;
				_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				Grid.SetRow(_tb, 3);
				Grid.SetRowSpan(_tb, 7);
				Grid.SetColumn(_tb, i + 1);
				_tb.Text = _FestivalLabels[i + 30].ToString() + _MuhuratDescription;
				_subgrid_0.Children.Add(_tb);
			}
			// LoopSize is the number of years. It is used to add rows and in both year loops. The
			// titles' Year + 49 matches it only while it stays 50.
			int LoopSize = 50;
			// These rows are added without moving the _row_ counters, which stay at 9. The year
			// loop below brings them to 59, so each grid ends with 60 rows, 0 to 59.
			for (int i = 0; i < LoopSize; i++)
			{
				_subgrid_2.RowDefinitions.Add(new RowDefinition());
				_subgrid_1.RowDefinitions.Add(new RowDefinition());
				_subgrid_0.RowDefinitions.Add(new RowDefinition());
			}
			// _TempDt starts one year before StartYear because each pass adds a year before
			// writing, so row 10 shows StartYear itself. Month and day are always January 1, so
			// AddYears never has to adjust a 29 February.
			DateTime _TempDt = new DateTime(_BirthDt.Year - 1, _BirthDt.Month, _BirthDt.Day);
			// _StartRow keeps the value 9, so the data loop can rewind all three counters after
			// the year column is filled.
			int _StartRow = _row_2;
			for (int z = 0; z < LoopSize; z++)
			{
				_TempDt = _TempDt.AddYears(1);
				_row_2++;
				// Year number for column 0. It is written in the same row on all three pages, so a
				// row's year matches across pages.
				_tb = new TextBlock();
				_tb.FontSize = CellFontSize;
				_tb.FontFamily = Fonts.NumberFont;
				_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				Grid.SetRow(_tb, _row_2);
				Grid.SetColumn(_tb, 0);
				_tb.HorizontalAlignment = HorizontalAlignment.Center;
				_tb.VerticalAlignment = VerticalAlignment.Center;
				_tb.Text = _TempDt.Year.ToString();
				_subgrid_2.Children.Add(_tb);
				_row_1++;
				_tb = new TextBlock();
				_tb.FontSize = CellFontSize;
				_tb.FontFamily = Fonts.NumberFont;
				_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				Grid.SetRow(_tb, _row_1);
				Grid.SetColumn(_tb, 0);
				_tb.HorizontalAlignment = HorizontalAlignment.Center;
				_tb.VerticalAlignment = VerticalAlignment.Center;
				_tb.Text = _TempDt.Year.ToString();
				_subgrid_1.Children.Add(_tb);
				_row_0++;
				_tb = new TextBlock();
				_tb.FontSize = CellFontSize;
				_tb.FontFamily = Fonts.NumberFont;
				_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				Grid.SetRow(_tb, _row_0);
				Grid.SetColumn(_tb, 0);
				_tb.HorizontalAlignment = HorizontalAlignment.Center;
				_tb.VerticalAlignment = VerticalAlignment.Center;
				_tb.Text = _TempDt.Year.ToString();
				_subgrid_0.Children.Add(_tb);
			}
			// The date and row counters are rewound so the data loop walks the same fifty rows, 10
			// to 59, with the same years as the year column.
			_TempDt = new DateTime(_BirthDt.Year - 1, _BirthDt.Month, _BirthDt.Day);
			_row_0 = _StartRow;
			_row_1 = _StartRow;
			_row_2 = _StartRow;
			int _MRowNum;
			Run _RunVar;
			string _DisplayText;
			int _TempCol;
			for (int z = 0; z < LoopSize; z++)
			{
				// _MRowNum chooses the page for a column: 1 is the first page, 2 the second, and
				// anything higher the third. _TempCol is the column within that page. Both restart
				// for each year.
				_MRowNum = 1;
				_row_2++;
				_row_1++;
				_row_0++;
				_TempCol = 0;
				_TempDt = _TempDt.AddYears(1);
				// Each year makes two reads from LeoMaster, one per city table, so fifty years
				// make a hundred queries. The year goes into the SQL text as an integer. Only
				// Rows[0] is read below, so both tables need a row for every printed year, or the
				// row indexer throws.
				DataTable _UjjainTblEq = DBModule.GetDataTable("Select * from Festival_Eph_Ujjain where year=" + _TempDt.Year, "LeoMaster", true);
				DataTable _DelhiTblEq = DBModule.GetDataTable("Select * from Festival_Eph_Delhi where year=" + _TempDt.Year, "LeoMaster", true);
				// _NumberOfSh now holds the Ujjain table's column count, and the loop reads one
				// fewer than that. The Delhi table is read with the same column names, so it must
				// have every column used.
				_NumberOfSh = _UjjainTblEq.Columns.Count;
				// i indexes _ColumnNames, not the table's own columns. Each name has its spaces
				// turned into underscores to match a table column name.
				for (int i = 0; i < _NumberOfSh - 1; i++)
				{
					// i values of 15, 30, 45 and so on start a new page, and the i > 3 test keeps
					// i = 0 from counting. Example: i from 0 to 14 fills columns 1 to 15 of the
					// first page, 15 to 29 the second, and 30 to 44 the third.
					if (((i % 15 == 0) && (i > 3)))
					{
						_TempCol = 0;
						_MRowNum++;
					}
					// Each stored value is split on spaces into day, month name and year, in that
					// order. The result of IndexOfMonth plus 1 becomes the month. A value that
					// does not split this way, or does not form a valid date, throws in
					// Convert.ToInt32 or in the DateTime constructor.
					string[] _UjjainTblEqVal = _UjjainTblEq.Rows[0][_ColumnNames[i].ToString().Replace(' ', '_')].ToString().Split(' ');
					string[] _DelhiTblEqVal = _DelhiTblEq.Rows[0][_ColumnNames[i].ToString().Replace(' ', '_')].ToString().Split(' ');
					DateTime _UjjainEqDT = new DateTime(Convert.ToInt32(_UjjainTblEqVal[2]), IndexOfMonth(_UjjainTblEqVal[1]) + 1, Convert.ToInt32(_UjjainTblEqVal[0]));
					DateTime _DelhiEqDT = new DateTime(Convert.ToInt32(_DelhiTblEqVal[2]), IndexOfMonth(_DelhiTblEqVal[1]) + 1, Convert.ToInt32(_DelhiTblEqVal[0]));
					_DisplayText = "";
					// Only the Ujjain date is shown, and the Delhi date only chooses the mark. An
					// earlier Ujjain date gives ComparisonSymbols[0], a later one gives
					// ComparisonSymbols[1], and equal dates leave the mark empty.
					if (_UjjainEqDT.CompareTo(_DelhiEqDT) < 0)
					{
						_DisplayText = ComparisonSymbols[0];
					}
					else if (_UjjainEqDT.CompareTo(_DelhiEqDT) > 0)
					{
						_DisplayText = ComparisonSymbols[1];
					}
					_tb = new TextBlock();
					_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
					_tb.HorizontalAlignment = HorizontalAlignment.Right;
					_tb.VerticalAlignment = VerticalAlignment.Center;
					_tb.Margin = new Thickness(0, 0, 1, 0);

					// The mark goes first, in SymbolFont three points below SmallFontSize2, in its
					// own run so it can use a different font from the day.
					_RunVar = new Run();
					_RunVar.FontFamily = Fonts.SymbolFont;
					_RunVar.Text = _DisplayText;
					_RunVar.FontSize = SmallFontSize2 - 3;
					_RunVar.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
					_tb.Inlines.Add(_RunVar);
					_RunVar = new Run();


					_RunVar.FontSize = CellFontSize;
					_RunVar.FontFamily = Fonts.NumberFont;
					// A one-character mark is followed by the day with no space. An empty mark,
					// meaning the same date, or a longer one gets a space after the day. The D2
					// format prints day 5 as 05.
					if (_DisplayText.Length == 1)
					{
						_RunVar.Text = String.Format("{0:D2}", _UjjainEqDT.Day);
					}
					else
					{
						_RunVar.Text = String.Format("{0:D2}", _UjjainEqDT.Day) + " ";
					}
					_tb.Inlines.Add(_RunVar);
					_RunVar = new Run();

					_RunVar.FontSize = SmallFontSize2;
					_RunVar.FontFamily = Fonts.TitleFont;
					// MonthNames is indexed by Month - 1, so entry 0 must be January's name and
					// the array needs twelve entries.
					_RunVar.Text = MonthNames[_UjjainEqDT.Month - 1];
					_tb.Inlines.Add(_RunVar);
					// The cell goes to the grid that _MRowNum chose, in that grid's current year
					// row, at column _TempCol + 1, because column 0 holds the year.
					if (_MRowNum == 1)
					{
						Grid.SetRow(_tb, _row_2);
						Grid.SetColumn(_tb, _TempCol + 1);
						_subgrid_2.Children.Add(_tb);
					}
					else if (_MRowNum == 2)
					{
						Grid.SetRow(_tb, _row_1);
						Grid.SetColumn(_tb, _TempCol + 1);
						_subgrid_1.Children.Add(_tb);
					}
					else
					{
						Grid.SetRow(_tb, _row_0);
						Grid.SetColumn(_tb, _TempCol + 1);
						_subgrid_0.Children.Add(_tb);
					}
					_TempCol++;
				}
			}
			Border _border;

			// Two lines mark the header band across all sixteen columns: one at the top of row 3
			// and one at the bottom of row 9.
			_border = new Border();
			_border.BorderThickness = new Thickness(0, 0, 0, 1);
			_border.CornerRadius = new CornerRadius(BorderCornerRadius);
			_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			_border.HorizontalAlignment = HorizontalAlignment.Stretch;
			_border.VerticalAlignment = VerticalAlignment.Top;
			Grid.SetRow(_border, 3);
			Grid.SetColumn(_border, 0);
			Grid.SetColumnSpan(_border, 16);
			_subgrid_2.Children.Add(_border);
			_border = new Border();
			_border.BorderThickness = new Thickness(0, 0, 0, 1);
			_border.CornerRadius = new CornerRadius(BorderCornerRadius);
			_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			_border.HorizontalAlignment = HorizontalAlignment.Stretch;
			_border.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(_border, 9);
			Grid.SetColumn(_border, 0);
			Grid.SetColumnSpan(_border, 16);
			_subgrid_2.Children.Add(_border);
			// This draws a thin line under every fifth year. _row_2 is 59, so t runs from 1 to 10
			// and the lines fall under rows 14, 19 and so on up to 59, the last one under the
			// fiftieth year.
			for (int t = 1; t < _row_2 / 5; t++)
			{
				_border = new Border();
				_border.BorderThickness = new Thickness(0, 0, 0, 0.5);
				_border.CornerRadius = new CornerRadius(BorderCornerRadius);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.GridLineColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(_border, (t * 5) + 9);
				Grid.SetColumn(_border, 0);
				Grid.SetColumnSpan(_border, 16);
				_subgrid_2.Children.Add(_border);
			}
			// This draws a thin line on the right edge of columns 0 to 14, from row 3 down through
			// the year rows, separating the year column and each festival column.
			for (int p = 0; p < 15; p++)
			{
				_border = new Border();
				_border.BorderThickness = new Thickness(0.25, 0, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				_border.HorizontalAlignment = HorizontalAlignment.Right;
				_border.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(_border, 3);
				Grid.SetColumn(_border, p);
				Grid.SetRowSpan(_border, _row_2 + 1);
				_subgrid_2.Children.Add(_border);
			}
			// Without BordersEnabled there is no frame, so the outer lines are drawn here instead:
			// right of column 15, left of column 0 and under the last row. With BordersEnabled,
			// the frame border set later draws all four sides.
			if (!BordersEnabled)
			{
				_border = new Border();
				_border.BorderThickness = new Thickness(1, 0, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				_border.HorizontalAlignment = HorizontalAlignment.Right;
				_border.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(_border, 3);
				Grid.SetColumn(_border, 15);
				Grid.SetRowSpan(_border, _row_2 + 1);
				_subgrid_2.Children.Add(_border);
				_border = new Border();
				_border.BorderThickness = new Thickness(1, 0, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				_border.HorizontalAlignment = HorizontalAlignment.Left;
				_border.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(_border, 3);
				Grid.SetColumn(_border, 0);
				Grid.SetRowSpan(_border, _row_2 + 1);
				_subgrid_2.Children.Add(_border);
				_border = new Border();
				_border.BorderThickness = new Thickness(0, 0, 0, 1);
				_border.CornerRadius = new CornerRadius(BorderCornerRadius);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(_border, _row_2);
				Grid.SetColumn(_border, 0);
				Grid.SetColumnSpan(_border, 16);
				_subgrid_2.Children.Add(_border);
			}
			// Second page borders. They use the same rows, columns and rules as the first page,
			// measured with _row_1.
			_border = new Border();
			_border.BorderThickness = new Thickness(0, 0, 0, 1);
			_border.CornerRadius = new CornerRadius(BorderCornerRadius);
			_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			_border.HorizontalAlignment = HorizontalAlignment.Stretch;
			_border.VerticalAlignment = VerticalAlignment.Top;
			Grid.SetRow(_border, 3);
			Grid.SetColumn(_border, 0);
			Grid.SetColumnSpan(_border, 16);
			_subgrid_1.Children.Add(_border);
			_border = new Border();
			_border.BorderThickness = new Thickness(0, 0, 0, 1);
			_border.CornerRadius = new CornerRadius(BorderCornerRadius);
			_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			_border.HorizontalAlignment = HorizontalAlignment.Stretch;
			_border.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(_border, 9);
			Grid.SetColumn(_border, 0);
			Grid.SetColumnSpan(_border, 16);
			_subgrid_1.Children.Add(_border);
			// Fifth-year lines for the second page. _row_1 is also 59, so it gets the same ten
			// lines.
			for (int t = 1; t < _row_1 / 5; t++)
			{
				_border = new Border();
				_border.BorderThickness = new Thickness(0, 0, 0, 0.5);
				_border.CornerRadius = new CornerRadius(BorderCornerRadius);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.GridLineColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(_border, (t * 5) + 9);
				Grid.SetColumn(_border, 0);
				Grid.SetColumnSpan(_border, 16);
				_subgrid_1.Children.Add(_border);
			}
			for (int p = 0; p < 15; p++)
			{
				_border = new Border();
				_border.BorderThickness = new Thickness(0.25, 0, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				_border.HorizontalAlignment = HorizontalAlignment.Right;
				_border.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(_border, 3);
				Grid.SetColumn(_border, p);
				Grid.SetRowSpan(_border, _row_1 + 1);
				_subgrid_1.Children.Add(_border);
			}
			// Outer lines for the second page, used only when no frame border is drawn.
			if (!BordersEnabled)
			{
				_border = new Border();
				_border.BorderThickness = new Thickness(1, 0, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				_border.HorizontalAlignment = HorizontalAlignment.Right;
				_border.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(_border, 3);
				Grid.SetColumn(_border, 15);
				Grid.SetRowSpan(_border, _row_1 + 1);
				_subgrid_1.Children.Add(_border);
				_border = new Border();
				_border.BorderThickness = new Thickness(1, 0, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				_border.HorizontalAlignment = HorizontalAlignment.Left;
				_border.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(_border, 3);
				Grid.SetColumn(_border, 0);
				Grid.SetRowSpan(_border, _row_1 + 1);
				_subgrid_1.Children.Add(_border);
				_border = new Border();
				_border.BorderThickness = new Thickness(0, 0, 0, 1);
				_border.CornerRadius = new CornerRadius(BorderCornerRadius);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(_border, _row_1);
				Grid.SetColumn(_border, 0);
				Grid.SetColumnSpan(_border, 16);
				_subgrid_1.Children.Add(_border);
			}
			// Third page borders, laid out the same as the other two and measured with _row_0.
			_border = new Border();
			_border.BorderThickness = new Thickness(0, 0, 0, 1);
			_border.CornerRadius = new CornerRadius(BorderCornerRadius);
			_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			_border.HorizontalAlignment = HorizontalAlignment.Stretch;
			_border.VerticalAlignment = VerticalAlignment.Top;
			Grid.SetRow(_border, 3);
			Grid.SetColumn(_border, 0);
			Grid.SetColumnSpan(_border, 16);
			_subgrid_0.Children.Add(_border);
			_border = new Border();
			_border.BorderThickness = new Thickness(0, 0, 0, 1);
			_border.CornerRadius = new CornerRadius(BorderCornerRadius);
			_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			_border.HorizontalAlignment = HorizontalAlignment.Stretch;
			_border.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(_border, 9);
			Grid.SetColumn(_border, 0);
			Grid.SetColumnSpan(_border, 16);
			_subgrid_0.Children.Add(_border);
			// Fifth-year lines for the third page.
			for (int t = 1; t < _row_0 / 5; t++)
			{
				_border = new Border();
				_border.BorderThickness = new Thickness(0, 0, 0, 0.5);
				_border.CornerRadius = new CornerRadius(BorderCornerRadius);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.GridLineColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(_border, (t * 5) + 9);
				Grid.SetColumn(_border, 0);
				Grid.SetColumnSpan(_border, 16);
				_subgrid_0.Children.Add(_border);
			}
			for (int p = 0; p < 15; p++)
			{
				_border = new Border();
				_border.BorderThickness = new Thickness(0.25, 0, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				_border.HorizontalAlignment = HorizontalAlignment.Right;
				_border.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(_border, 3);
				Grid.SetColumn(_border, p);
				Grid.SetRowSpan(_border, _row_0 + 1);
				_subgrid_0.Children.Add(_border);
			}
			// Outer lines for the third page, used only when BordersEnabled is false.
			if (!BordersEnabled)
			{
				_border = new Border();
				_border.BorderThickness = new Thickness(1, 0, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				_border.HorizontalAlignment = HorizontalAlignment.Right;
				_border.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(_border, 3);
				Grid.SetColumn(_border, 15);
				Grid.SetRowSpan(_border, _row_0 + 1);
				_subgrid_0.Children.Add(_border);
				_border = new Border();
				_border.BorderThickness = new Thickness(1, 0, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				_border.HorizontalAlignment = HorizontalAlignment.Left;
				_border.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(_border, 3);
				Grid.SetColumn(_border, 0);
				Grid.SetRowSpan(_border, _row_0 + 1);
				_subgrid_0.Children.Add(_border);
				_border = new Border();
				_border.BorderThickness = new Thickness(0, 0, 0, 1);
				_border.CornerRadius = new CornerRadius(BorderCornerRadius);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(_border, _row_0);
				Grid.SetColumn(_border, 0);
				Grid.SetColumnSpan(_border, 16);
				_subgrid_0.Children.Add(_border);
			}
			// _borderFrame gets a 1-unit rounded frame only when BordersEnabled is set. Otherwise
			// it is a plain container, and the outer lines drawn above stand in for the frame.
			Border _borderFrame = new Border();
			if (BordersEnabled)
			{
				_borderFrame.BorderThickness = new Thickness(1, 1, 1, 1);
				_borderFrame.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				_borderFrame.CornerRadius = new CornerRadius(BorderCornerRadius);
			}
			// AddRangeRowRules and AddVerticalRulesAt receive the grid by ref, along with its last
			// row index. Their other arguments are the same on all three pages: 2, _SizeCol + 1
			// (6), column 1, and a row array of {0, 2, 4}, where item 0 keeps its default value.
			int _SizeCol = 5;
			AddRangeRowRules(ref _subgrid_2, 2, _SizeCol + 1, _row_2);
			int _TriggerCol = 1;
			int[] _TriggerRow = new int[3];
			_TriggerRow[1] = 2;
			_TriggerRow[2] = 4;
			AddVerticalRulesAt(ref _subgrid_2, _TriggerCol, _TriggerRow, _row_2);
			// The nesting is grid, then frame, then Viewbox, then page holder, then Page. The
			// first page is then completed with PrintChartPage, using the same fixed layout
			// strings as the second page.
			_borderFrame.Child = _subgrid_2;
			viewBox3.Child = _borderFrame;
			_picgrid_3.Children.Add(viewBox3); Page.Children.Add(_picgrid_3);
			PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");
			// In multi-print mode, the method returns here when PageNumber2 already equals
			// MaxPages, so the second and third pages are never placed; otherwise only PageNumber2
			// moves. In normal mode, example: PageNumber 3, PageNumber2 1 and prefix P give
			// PageNumber 4, then AddCurrentPage, then PageNumber2 2, and page 4 is labeled P-[2].
			if (IS_MODE_MULTIPRINT)
			{
				if (MaxPages == PageNumber2)
					return;
				else
					PageNumber2 = PageNumber2 + 1;
			}
			else
			{
				PageNumber = PageNumber + 1;
				AddCurrentPage();
				PageNumber2 = PageNumber2 + 1;
				PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
			}
			// Each new page repeats StartPage, the BaseOffset reset and ComputeScale
			// before its grid is added. The position _X, _Y worked out for the first page is
			// reused.
			StartPage();
			BaseOffset = 0;
			ComputeScale(Cols, Rows);
			// A new holder and Viewbox are created because the first ones already belong to the
			// previous page, and a WPF element can have only one parent.
			_picgrid_3 = new Grid();
			_picgrid_3.RowDefinitions.Add(new RowDefinition());
			_picgrid_3.ColumnDefinitions.Add(new ColumnDefinition());
			viewBox3 = new Viewbox();
			_picgrid_3.Margin = new Thickness(_X, _Y, _TempR, _TempB);
			_picgrid_3.Width = Cols * WidthScale;
			_picgrid_3.Height = Rows * HeightScale;
			_picgrid_3.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewBox3, 0);
			Grid.SetColumn(viewBox3, 0);
			viewBox3.HorizontalAlignment = HorizontalAlignment.Left;
			viewBox3.Stretch = Stretch.Fill;
			// This page reuses the _border variable for its frame, with the same settings that
			// _borderFrame got on the first page.
			_border = new Border();
			if (BordersEnabled)
			{
				_border.BorderThickness = new Thickness(1, 1, 1, 1);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				_border.CornerRadius = new CornerRadius(BorderCornerRadius);
			}
			_SizeCol = 5;
			// Same rule calls as on the first page, now given _subgrid_1 and _row_1.
			AddRangeRowRules(ref _subgrid_1, 2, _SizeCol + 1, _row_1);
			_TriggerCol = 1;
			_TriggerRow = new int[3];
			_TriggerRow[1] = 2;
			_TriggerRow[2] = 4;
			AddVerticalRulesAt(ref _subgrid_1, _TriggerCol, _TriggerRow, _row_1);
			_border.Child = _subgrid_1;
			viewBox3.Child = _border;
			_picgrid_3.Children.Add(viewBox3); Page.Children.Add(_picgrid_3);
			// The second page is completed with the same PrintChartPage strings as the first.
			PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");
			// The same page counting as after the first page. In multi-print mode, reaching
			// MaxPages here returns before the third page is built.
			if (IS_MODE_MULTIPRINT)
			{
				if (MaxPages == PageNumber2)
					return;
				else
					PageNumber2 = PageNumber2 + 1;
			}
			else
			{
				PageNumber = PageNumber + 1;
				AddCurrentPage();
				PageNumber2 = PageNumber2 + 1;
				PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
			}
			// The third page starts with the same steps and reuses the _X and _Y position.
			StartPage();
			BaseOffset = 0;
			ComputeScale(Cols, Rows);
			_picgrid_3 = new Grid();
			_picgrid_3.RowDefinitions.Add(new RowDefinition());
			_picgrid_3.ColumnDefinitions.Add(new ColumnDefinition());
			viewBox3 = new Viewbox();
			_picgrid_3.Margin = new Thickness(_X, _Y, _TempR, _TempB);
			_picgrid_3.Width = Cols * WidthScale;
			_picgrid_3.Height = Rows * HeightScale;
			_picgrid_3.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewBox3, 0);
			Grid.SetColumn(viewBox3, 0);
			viewBox3.HorizontalAlignment = HorizontalAlignment.Left;
			viewBox3.Stretch = Stretch.Fill;
			_border = new Border();
			if (BordersEnabled)
			{
				_border.BorderThickness = new Thickness(1, 1, 1, 1);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				_border.CornerRadius = new CornerRadius(BorderCornerRadius);
			}
			_SizeCol = 5;
			// Rule calls for the third page, given _subgrid_0 and _row_0.
			AddRangeRowRules(ref _subgrid_0, 2, _SizeCol + 1, _row_0);
			_TriggerCol = 1;
			_TriggerRow = new int[3];
			_TriggerRow[1] = 2;
			_TriggerRow[2] = 4;
			AddVerticalRulesAt(ref _subgrid_0, _TriggerCol, _TriggerRow, _row_0);
			_border.Child = _subgrid_0;
			viewBox3.Child = _border;
			// The third page is added to Page, but this method makes no PrintChartPage call and no
			// page-count change for it before returning.
			_picgrid_3.Children.Add(viewBox3); Page.Children.Add(_picgrid_3);
		}
	}
}
