/*
 * Builds one printed page holding an ascendant table for a single latitude, 23:11N, laid out as a
 * WPF Grid with one narrow label column and eight data columns. RenderChart2 sizes fonts from the
 * page scale and writes a two-row title. It adds a header line with the latitude and place, then
 * fills 24 rows as three bands of eight rows each. All cell values come from one call to
 * Panchang.CallAscTableReportForPrint against a fixed SetClass made globally active, with
 * GlobalFunction.OptAyanamsaIndex switched to 7 while it runs and restored at the end. The grid is
 * wrapped in a border and a filling Viewbox and added to Page.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.IO.Packaging;
using System.Windows.Threading;
using System.Windows.Resources;
using System.Data.SQLite;
using DallaRa;
using System.Data;


namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{
		void RenderChart2(double lg, double tp, double lf, double bt, double w, double h)
		{
			// lf is the parameter converted for the top margin below, while tp and bt are kept raw
			// in t and b for the right and bottom margins.
			double l = lg, t = tp, b = bt;
			StartPage();
			BaseOffset = 0;
			SetScaleFactors(w, h);
			// Font sizes follow the smaller of ScaleX and ScaleY, so text still fits when
			// the page is scaled more in one direction than the other.
			double ml = ToPageX(l), mt = ToPageY(lf), msp = ScaleX;
			// msp becomes the smaller scale: with ScaleX 1.2 and ScaleY 0.9, msp is 0.9, so if
			// BaseSize + 1 + Padding were 11, CellFontSize would be (int)9.9 = 9.
			if (ScaleX > ScaleY)
				msp = ScaleY;
			// Chart types 0 and 11 share the smaller sizes for SmallFontSize2 and CellFontSize;
			// every other type gets a larger small font and a smaller cell font, and bases
			// TitleFontSize2 on headerBaseSize.
			if (ChartType != 0 && ChartType != 11)
			{
				SmallFontSize2 = (int)((BaseSize + 5 + Padding) * msp);
				TitleFontSize = (int)((TitleFontBase + 2 + Padding) * msp);
				TitleFontSize2 = (int)((headerBaseSize + 1 + Padding) * msp);
				CellFontSize = (int)((BaseSize + 1 + Padding) * msp);
			}
			else
			{
				SmallFontSize2 = (int)((BaseSize + 3 + Padding) * msp);
				TitleFontSize = (int)((TitleFontBase + 2 + Padding) * msp);
				TitleFontSize2 = (int)((BaseSize + 1 + Padding) * msp);
				CellFontSize = (int)((BaseSize + 3 + Padding) * msp);
			}
			CalculationHelpers fmt = new CalculationHelpers();
			Grid gApsc = new Grid();
			gApsc.Width = w * WidthScale;
			gApsc.Height = h * HeightScale;
			ColumnDefinition cl = new ColumnDefinition();
			// Column 0 is the 40-unit label column; the loop adds eight 75-unit data columns,
			// numbered 1 to 8, giving the nine columns that every ColumnSpan of 9 below relies on.
			cl.Width = new GridLength((double)(40) * ScaleX);
			gApsc.ColumnDefinitions.Add(cl);
			for (int nc = 1; nc < 9; nc++)
			{
				cl = new ColumnDefinition();
				cl.Width = new GridLength((double)(75) * ScaleX);
				gApsc.ColumnDefinitions.Add(cl);
			}
			TextBlock lb;
			// nr tracks the index of the last grid row used; starting at -1 means the first
			// RowDefinition added makes it 0.
			int nr = -1;
			Grid gd = new Grid();
			RowDefinition rd;
			gd.RowDefinitions.Add(new RowDefinition());
			gd.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox vb = new Viewbox();
			// Left and top margins go through ToPageX and ToPageY, but the right and bottom
			// margins are tp and bt exactly as passed in.
			gd.Margin = new Thickness(ml, mt, t, b);
			gd.Width = w * WidthScale;
			gd.Height = h * HeightScale;
			gd.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(vb, 0); Grid.SetColumn(vb, 0);
			vb.HorizontalAlignment = HorizontalAlignment.Left;
			// Stretch.Fill lets the Viewbox scale the table unevenly to fill gd's w * WidthScale
			// by h * HeightScale area, so the grid's own pixel column widths only set proportions.
			vb.Stretch = Stretch.Fill;
			// Latitudes, dtArr, ujArr and imgArr each hold one entry and are indexed by ctr, which
			// only takes the value 0.
			Latitudes = new string[] { "23:11N" };
			string[] dtArr, ujArr, imgArr;
			int cn;
			string myStr = "";
			Border bd;
			int crow = 0;
			// Only chart type 0 gets the English title, city note and place label; every other
			// type, 11 included, uses the alternative strings.
			if (ChartType == 0)
			{
				myStr = "Ascendent Table- Based on Sidereal Time";
				ujArr = new string[] { "(Aasansole 23:42, Vidisha 23:32, Bhopal 23:16)" };
				imgArr = new string[] { "Ujjain" };
			}
			else
			{
				myStr = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
				ujArr = new string[] { "¼vklulksy 23%42] fofn'kk 23%32] Hkksiky 23%16½" };
				imgArr = new string[] { "mTtSu" };
			}
			dtArr = new string[] { "23:11" };
			gApsc.RowDefinitions.Add(new RowDefinition());
			nr++;
			gApsc.RowDefinitions.Add(new RowDefinition());
			nr++;
			lb = new TextBlock();
			lb.FontSize = (double)TitleFontSize;
			lb.FontFamily = Fonts.TextFamily08;
			lb.FontWeight = FontWeights.Bold;
			lb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			// After the two rows above, nr is 1, so the title spans rows 0 and 1 across all nine
			// columns.
			Grid.SetRow(lb, nr - 1); Grid.SetRowSpan(lb, 2);
			Grid.SetColumn(lb, 0); Grid.SetColumnSpan(lb, 9);
			lb.HorizontalAlignment = HorizontalAlignment.Center;
			lb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			lb.Text = myStr;
			gApsc.Children.Add(lb);

			Panchang pn = new Panchang();
			DtType dtDt = new DtType();
			SetClass oa = new SetClass();
			if (Astronomy == null) Astronomy = new Astronomy();
			TmType tmTm = new TmType();
			// The global ayanamsa option is saved here and put back on the method's last line;
			// between them any code reading GlobalFunction.OptAyanamsaIndex sees 7.
			byte ayOp = GlobalFunction.OptAyanamsaIndex;
			GlobalFunction.OptAyanamsaIndex = 7;
			// One pass adds two fixed-height header rows and 24 data rows, so the finished grid
			// has rows 0 to 27.
			for (int ctr = 0; ctr < 1; ctr++)
			{
				rd = new RowDefinition();
				// These header rows are 16 * ScaleY high; the 24 data rows added later have no
				// height set and share the remaining space.
				rd.Height = new GridLength(16 * ScaleY);
				gApsc.RowDefinitions.Add(rd);
				nr++;
				rd = new RowDefinition();
				rd.Height = new GridLength(16 * ScaleY);
				gApsc.RowDefinitions.Add(rd);
				nr++;
				lb = new TextBlock();
				lb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				// nr is now 3, so this header line spans rows 2 and 3.
				Grid.SetRow(lb, nr - 1); Grid.SetRowSpan(lb, 2);
				Grid.SetColumn(lb, 0); Grid.SetColumnSpan(lb, 9);
				lb.HorizontalAlignment = HorizontalAlignment.Center;
				lb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				Run rn = new Run();
				// The header text is assembled from inline runs: segment 7 of the lBirthDetails
				// resource, the latitude text, the direction name and the place.
				rn.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
				rn.FontFamily = Fonts.TextFamily11;
				rn.FontSize = TitleFontSize2;
				rn.FontWeight = FontWeights.Bold;
				lb.Inlines.Add(rn);
				rn = new Run();
				rn.Text = " " + dtArr[ctr] + " ";
				rn.FontFamily = Fonts.TextFamily25;
				if (ChartType == 0 || ChartType == 11)
					rn.FontSize = TitleFontSize2;
				else
					rn.FontSize = TitleFontSize2 - 4;
				rn.FontWeight = FontWeights.Bold;
				lb.Inlines.Add(rn);
				rn = new Run();
				// The direction name is picked from the DirectionLabelsFullNm segments using the
				// direction parsed from the latitude string, so the label follows whatever
				// hemisphere Latitudes holds.
				oa.Latitude.StrToLatLongType(Latitudes[ctr]);
				rn.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(oa.Latitude.Direction)];
				rn.FontFamily = Fonts.TextFamily11;
				rn.FontSize = TitleFontSize2;
				rn.FontWeight = FontWeights.Bold;
				lb.Inlines.Add(rn);
				// Both optional runs are skipped when their entry is an empty string; the place
				// label is prefixed with separatorText.
				if (imgArr[ctr] != "")
				{
					rn = new Run();
					rn.Text = separatorText + " " + imgArr[ctr];
					rn.FontFamily = Fonts.TextFamily11;
					rn.FontSize = TitleFontSize2;
					rn.FontWeight = FontWeights.Bold;
					lb.Inlines.Add(rn);
				}

				if (ujArr[ctr] != "")
				{
					rn = new Run();
					rn.Text = " " + ujArr[ctr];
					rn.FontFamily = Fonts.TextFamily11;
					if (ChartType == 0 || ChartType == 11)
						rn.FontSize = SmallFontSize2 - 1;
					else
						rn.FontSize = SmallFontSize2 + 1;
					lb.Inlines.Add(rn);
				}
				gApsc.Children.Add(lb);
				bd = new Border();
				bd.BorderThickness = new Thickness(0, 0.25, 0, 0);
				bd.CornerRadius = new CornerRadius(BorderRadius);
				bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				bd.HorizontalAlignment = HorizontalAlignment.Stretch;
				bd.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
				// This border draws a thin line at the bottom of row 3, under the header.
				Grid.SetRow(bd, nr);
				Grid.SetColumn(bd, 0);
				Grid.SetColumnSpan(bd, 9);
				gApsc.Children.Add(bd);
				string[] hmsLabels = { "jk", "d", "fo" };
				// 24 rows hold three bands of eight rows: a column header row, a units row and six
				// value rows.
				for (int rw = 0; rw < 24; rw++)
				{
					rd = new RowDefinition();
					gApsc.RowDefinitions.Add(rd);
				}
				nr++;
				// crow marks the first row of the current band; every vertical rule below spans
				// from crow down to nr.
				crow = nr;
				lb = new TextBlock();
				lb.FontSize = SmallFontSize2;
				lb.FontFamily = Fonts.TextFamily06;
				lb.FontWeight = FontWeights.Bold;
				lb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(lb, nr); Grid.SetColumn(lb, 0);
				lb.HorizontalAlignment = HorizontalAlignment.Center;
				lb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				// Segment 1 of the PanchHMS resource labels column 0 in the first band's header
				// row, row 4.
				lb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
				gApsc.Children.Add(lb);

				// A fresh SetClass is filled with fixed birth data; the latitude set to 00:00N is
				// then overwritten on the later line from Latitudes, so only the table latitude is
				// used.
				oa = new SetClass();
				oa.DOB.StrToDtType("01/01/2001");
				oa.TOB.StrToTmType("00:00:00");
				oa.Latitude.StrToLatLongType("00:00N");
				oa.Longitude.StrToLatLongType("82:30E");
				oa.Zone.StrToLatLongType("82:30E");
				oa.City = "Delhi";
				oa.Country = "India";
				oa.TCor = 0;
				oa.Latitude.StrToLatLongType(Latitudes[ctr]);
				GlobalFunction.ActiveSet = null;
				// The fixed set is installed as GlobalFunction.ActiveSet before SetAstroData and
				// CallAscTableReportForPrint run.
				GlobalFunction.ActiveSet = oa;
				Astronomy.SetAstroData();
				dtDt.StrToDtType(oa.DOB.DateToStr());
				double[] aa = null, at = null;
				// aa supplies one column-header value per column and at supplies the six cell
				// values per column; both are read through the shared counter jk.
				pn.CallAscTableReportForPrint(dtDt, out aa, out at);
				// jk only grows inside the six-row loop, so at is read in order jk = mno * 48 +
				// (jr - 1) * 6 + crr; for band 1, column 3, row 2 that is 48 + 12 + 2 = 62, and aa
				// is read at the column's starting jk, a multiple of 6.
				int jk = 0;
				for (int mno = 0; mno < 3; mno++)
				{
					for (int jr = 1; jr < 9; jr++)
					{
						cn = jr;
						lb = new TextBlock();
						lb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
						Grid.SetRow(lb, nr); Grid.SetColumn(lb, cn);
						lb.HorizontalAlignment = HorizontalAlignment.Center;
						lb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						// The header value is formatted and parsed back into a time so that only
						// its hour is shown, followed by the first entry of TimeUnitLabels.
						myStr = fmt.FormatMinuteSecondRounded(aa[jk]);
						tmTm.StrToTmType(myStr);
						rn = new Run(tmTm.Hour.ToString() + " ");
						rn.FontSize = CellFontSize;
						rn.FontWeight = FontWeights.Bold;
						rn.FontFamily = Fonts.TextFamily25;
						lb.Inlines.Add(rn);
						rn = new Run();
						rn.Text = TimeUnitLabels[0];
						rn.FontSize = SmallFontSize2;
						rn.FontWeight = FontWeights.Bold;
						rn.FontFamily = Fonts.TextFamily05;
						lb.Inlines.Add(rn);
						gApsc.Children.Add(lb);
						// Each of the eight columns adds the same full-width top and bottom rules
						// on the header row, so these lines are drawn eight times over one
						// another.
						bd = new Border();
						bd.BorderThickness = new Thickness(0, 0.25, 0, 0);
						bd.CornerRadius = new CornerRadius(BorderRadius);
						bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						bd.HorizontalAlignment = HorizontalAlignment.Stretch;
						bd.VerticalAlignment = System.Windows.VerticalAlignment.Top;
						Grid.SetRow(bd, nr);
						Grid.SetColumn(bd, 0);
						Grid.SetColumnSpan(bd, 9);
						gApsc.Children.Add(bd);

						bd = new Border();
						bd.BorderThickness = new Thickness(0, 0.25, 0, 0);
						bd.CornerRadius = new CornerRadius(BorderRadius);
						bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						bd.HorizontalAlignment = HorizontalAlignment.Stretch;
						bd.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
						Grid.SetRow(bd, nr);
						Grid.SetColumn(bd, 0);
						Grid.SetColumnSpan(bd, 9);
						gApsc.Children.Add(bd);

						// nr moves to the units row, which shows unit markers for the column:
						// superscript degree and minute marks for chart type 0, the three
						// hmsLabels entries for any other type.
						nr++;
						if (ChartType == 0)
						{
							lb = new TextBlock();
							lb.FontSize = CellFontSize;
							lb.FontFamily = Fonts.TextFamily25;
							lb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
							Grid.SetRow(lb, nr); Grid.SetColumn(lb, jr);
							lb.HorizontalAlignment = HorizontalAlignment.Center;
							lb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							rn = new Run("s  :  ");
							rn.BaselineAlignment = BaselineAlignment.Center;
							rn.FontSize = CellFontSize;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily25;
							lb.Inlines.Add(rn);
							rn = new Run("o");
							rn.BaselineAlignment = BaselineAlignment.Superscript;
							rn.FontSize = (double)CellFontSize * 0.5;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily25;
							lb.Inlines.Add(rn);
							rn = new Run("  :  ");
							rn.BaselineAlignment = BaselineAlignment.Center;
							rn.FontSize = CellFontSize;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily25;
							lb.Inlines.Add(rn);
							rn = new Run("'");
							rn.BaselineAlignment = BaselineAlignment.Superscript;
							rn.FontSize = (double)CellFontSize * 0.5;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily25;
							lb.Inlines.Add(rn);
							gApsc.Children.Add(lb);
						}
						else
						{
							lb = new TextBlock();
							lb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
							Grid.SetRow(lb, nr); Grid.SetColumn(lb, jr);
							lb.HorizontalAlignment = HorizontalAlignment.Center;
							lb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							rn = new Run();
							rn.Text = hmsLabels[0];
							rn.FontSize = SmallFontSize2 - 1;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily06;
							lb.Inlines.Add(rn);
							rn = new Run(" : ");
							rn.FontSize = CellFontSize - 1;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily25;
							lb.Inlines.Add(rn);
							rn = new Run();
							rn.Text = hmsLabels[1];
							rn.FontSize = SmallFontSize2 - 1;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily06;
							lb.Inlines.Add(rn);
							rn = new Run(" : ");
							rn.FontSize = CellFontSize - 1;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily25;
							lb.Inlines.Add(rn);
							rn = new Run();
							rn.Text = hmsLabels[2];
							rn.FontSize = SmallFontSize2 - 1;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily06;
							lb.Inlines.Add(rn);
							gApsc.Children.Add(lb);
						}

						// Each pass moves nr down one row and writes one value from at in column
						// cn; the first column also writes the row labels 00, 10 … 50 in column 0
						// through the D2 format.
						for (int crr = 0; crr < 6; crr++)
						{
							nr++;
							if (cn == 1)
							{
								lb = new TextBlock();
								lb.FontSize = CellFontSize;
								lb.FontFamily = Fonts.TextFamily25;
								lb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
								Grid.SetRow(lb, nr); Grid.SetColumn(lb, 0);
								lb.HorizontalAlignment = HorizontalAlignment.Center;
								lb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
								lb.Text = String.Format("{0:D2}", crr * 10);
								gApsc.Children.Add(lb);
							}
							myStr = fmt.FormatZodiacPosition(at[jk]); jk++;
							lb = new TextBlock();
							lb.FontSize = CellFontSize;
							lb.FontFamily = Fonts.TextFamily25;
							lb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							Grid.SetRow(lb, nr); Grid.SetColumn(lb, cn);
							lb.HorizontalAlignment = HorizontalAlignment.Center;
							lb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							lb.Text = myStr;
							gApsc.Children.Add(lb);

						}
						// The rule on the right of column 0 is added once per band, when the first
						// data column is drawn, and spans the band's rows from crow to nr.
						if (cn == 1)
						{
							bd = new Border();
							bd.BorderThickness = new Thickness(0.25, 0, 0, 0);
							bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
							bd.HorizontalAlignment = HorizontalAlignment.Right;
							bd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
							Grid.SetRow(bd, crow);
							Grid.SetColumn(bd, 0);
							Grid.SetRowSpan(bd, nr - crow + 1);
							gApsc.Children.Add(bd);
						}

						// Each data column gets its own right-edge rule over the same span.
						bd = new Border();
						bd.BorderThickness = new Thickness(0.25, 0, 0, 0);
						bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						bd.HorizontalAlignment = HorizontalAlignment.Right;
						bd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
						Grid.SetRow(bd, crow);
						Grid.SetColumn(bd, cn);
						Grid.SetRowSpan(bd, nr - crow + 1);
						gApsc.Children.Add(bd);
						// Columns 1 to 7 rewind nr to the band's first row so the next column
						// fills the same rows; after column 8 nr stays on the band's last value
						// row.
						if (cn < 8)
							nr = crow;
					}
					// Moving past the last value row starts the next band, so the bands begin at
					// rows 4, 12 and 20, and nr ends at 28.
					nr++;
					crow = nr;
				}
			}
			bd = new Border();
			bd.BorderThickness = new Thickness(0, 0.5, 0, 0);
			bd.CornerRadius = new CornerRadius(BorderRadius);
			bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			bd.HorizontalAlignment = HorizontalAlignment.Stretch;
			bd.VerticalAlignment = System.Windows.VerticalAlignment.Top;
			// A heavier rule along the top of row 2 separates the title from the header line.
			Grid.SetRow(bd, 2); Grid.SetColumn(bd, 0); Grid.SetColumnSpan(bd, 9);
			gApsc.Children.Add(bd);

			bd = new Border();
			bd.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
			bd.CornerRadius = new CornerRadius(BorderRadius);
			bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			bd.HorizontalAlignment = HorizontalAlignment.Stretch;
			bd.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
			// nr + 1 is 29, past the last row; Grid clamps a row index beyond its rows to the last
			// one, so this rule lands on the bottom of row 27.
			Grid.SetRow(bd, nr + 1); Grid.SetColumn(bd, 0); Grid.SetColumnSpan(bd, 9);
			gApsc.Children.Add(bd);

			// Without the outer border, separate left and right rules frame the table from row 2
			// down; column 14 is clamped to the last of the nine columns, which puts the second
			// rule on the right edge.
			if (!showBorder)
			{
				bd = new Border();
				bd.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
				bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				bd.HorizontalAlignment = HorizontalAlignment.Left;
				bd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				Grid.SetRow(bd, 2);
				Grid.SetColumn(bd, 0);
				Grid.SetRowSpan(bd, nr + 1);
				gApsc.Children.Add(bd);

				bd = new Border();
				bd.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
				bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				bd.HorizontalAlignment = HorizontalAlignment.Right;
				bd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				Grid.SetRow(bd, 2); Grid.SetColumn(bd, 14);
				Grid.SetRowSpan(bd, nr + 1);
				gApsc.Children.Add(bd);
			}
			Border bdr = new Border();
			// With showBorder set, a full one-unit rounded border around the whole grid replaces
			// the side rules.
			if (showBorder)
			{
				bdr.BorderThickness = new Thickness(1, 1, 1, 1);
				bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				bdr.CornerRadius = new CornerRadius(BorderRadius);
			}
			// cn is reused as the column count, 9, and passed to the rule helpers together with
			// row indices based on nr.
			cn = 9;
			AddVerticalRules(ref gApsc, 4, nr + 1, cn);
			AddRowRules(ref gApsc, new int[3] { 1, 2, 3 }, cn + 1, 3);
			AddRangeRowRules(ref gApsc, 5, cn + 1, nr);
			AddVerticalRulesAt(ref gApsc, 3, new int[3] { 17, 20, 23 }, 1);
			// The grid sits inside the border, which sits inside the Viewbox, which fills gd; gd
			// is then added to the page's children.
			bdr.Child = gApsc;
			vb.Child = bdr;
			gd.Children.Add(vb);
			Page.Children.Add(gd);
			// Restoring the saved ayanamsa index must stay the last step, after all table values
			// have been computed.
			GlobalFunction.OptAyanamsaIndex = ayOp;
		}

	}
}
