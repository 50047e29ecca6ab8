/*
 * Builds one printable ascendant table for a single fixed latitude and adds it to Page. The method
 * sets the ayanamsa option to a fixed index, installs a synthetic birth set carrying that
 * latitude, asks Panchang for two arrays of values, and lays them out in a nine-column WPF grid.
 * The grid holds a title, then three bands of eight columns, where each column has an hour header,
 * a unit row and six value rows. The grid is wrapped in a Border and a Viewbox inside a page-sized
 * Grid placed by the margins, and the saved ayanamsa index is put back at the end.
 */
using System;
using System.Text;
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
		/// <summary>
		/// Only b and p pass through ScaleHorizontal and ScaleVertical to become the left and top
		/// margin; e and s go into the margin exactly as passed.
		/// </summary>
		private void BuildAscendantTable6(double b, double e, double p, double s, double pageWidth, double pageHeight) {
			double l, t, sc;
			int i, j, cn;
			String c;
			Grid gr1, gr;
			TextBlock tb1;
			Viewbox vb1;
			ColumnDefinition cd;
			int rrw;
			int start;
			String[] aLatsForLivePrint;
			String[] plcCntry = new String[] { "" };
			String[] strAyanamsa = new String[] { "" };
			Run rn;
			Border brd;

			BaseOffset = 0;
			ComputeScale(pageWidth, pageHeight);
			l = ScaleHorizontal(b);
			t = ScaleVertical(p);
			// The smaller of the two scales drives every font size, so text fits along both axes.
			// For example, with ColumnScale 1.2 and RowScale 0.8, sc is 0.8. With BaseSize 10 and
			// Padding 0, CellFontSize for chart type 0 is (10+3)*0.8 = 10.4, truncated to 10.
			sc = ColumnScale;
			if (ColumnScale > RowScale) sc = RowScale;

			// Chart types 0 and 11 share one set of sizes, and every other type gets the other
			// set.
			if (ChartType != 0 && ChartType != 11)
			{
				SmallFontSize2 = (int)((BaseSize + 5 + Padding) * sc);
				TitleFontSize = (int)((HeadingBaseSize + 2 + Padding) * sc);
				TitleFontSize2 = (int)((SubtitleBaseSize + 1 + Padding) * sc);
				CellFontSize = (int)((BaseSize + 1 + Padding) * sc);
			}
			else
			{
				SmallFontSize2 = (int)((BaseSize + 3 + Padding) * sc);
				TitleFontSize = (int)((HeadingBaseSize + 2 + Padding) * sc);
				TitleFontSize2 = (int)((BaseSize + 1 + Padding) * sc);
				CellFontSize = (int)((BaseSize + 3 + Padding) * sc);
			}

			CalculationHelpers o1 = new CalculationHelpers();
			gr1 = new Grid();
			gr1.Width = pageWidth * WidthScale;
			gr1.Height = pageHeight * HeightScale;
			cd = new ColumnDefinition();
			// Column 0 is a narrow label column and columns 1 to 8 hold values. At ColumnScale 1
			// the columns total 40 + 8*75 = 640.
			cd.Width = new GridLength(40.0 * ColumnScale);
			gr1.ColumnDefinitions.Add(cd);
			for (i = 1; i < 9; i++)
			{
				cd = new ColumnDefinition();
				cd.Width = new GridLength(75.0 * ColumnScale);
				gr1.ColumnDefinitions.Add(cd);
			}
			// cn is the current grid row. It starts at -1 so the first increment lands on row 0.
			cn = -1;

			gr = new Grid();
			gr.RowDefinitions.Add(new RowDefinition());
			gr.ColumnDefinitions.Add(new ColumnDefinition());
			vb1 = new Viewbox();
			gr.Margin = new Thickness(l, t, e, s);
			gr.Width = pageWidth * WidthScale;
			gr.Height = pageHeight * HeightScale;
			gr.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(vb1, 0);
			Grid.SetColumn(vb1, 0);
			vb1.HorizontalAlignment = HorizontalAlignment.Left;
			// Stretch.Fill lets the Viewbox scale width and height independently to fill gr.
			vb1.Stretch = Stretch.Fill;

			// The Latitudes field is replaced with a single entry. aLatsForLivePrint holds the
			// same latitude without the hemisphere letter for the title, and both arrays are
			// indexed by j.
			Latitudes = new string[] { "26:27N" };
			aLatsForLivePrint = new string[] { "26:27" };
			rrw = 9;
			// Only ChartType 0 gets the first pair of place and note strings. Every other type,
			// including 11, gets the second pair.
			if (ChartType == 0)
			{
				strAyanamsa = new String[] { "(Gwalior 26:14, Muzaffarpur 26:07, Rae Bareli 26:16)" };
                		plcCntry = new string[] { "Kanpur, Ajmer" };
			}
			else
			{
				strAyanamsa = new String[] { "¼Xokfy;j 26%14] eqt¶Qjiqj 26%07] jk;cjsyh 26%16½" };
                		plcCntry = new string[] { "dkuiqj] vtesj" };
			}

			start = 0;
			SetClass s1 = new SetClass();
			if (Astronomy == null)
			{
				Astronomy = new DallaRa.Astronomy();
			}
			TmType tm = new TmType();
			// The global ayanamsa index is saved, forced to 7 for the astronomy calls below, and
			// restored after the table is placed on Page.
			byte saveAyanamsaIndex = GlobalFunction.OptAyanamsaIndex;
			GlobalFunction.OptAyanamsaIndex = 7;
			// This runs once, matching the single entry in each per-table array.
			for (j = 0; j < 1; j++)
			{
				// Two rows of 16*RowScale are added, and the title block spans both of them across
				// all nine columns.
				gr1.RowDefinitions.Add(new RowDefinition());
				cn++;
				gr1.RowDefinitions[cn].Height = new GridLength(16.0 * RowScale);
				gr1.RowDefinitions.Add(new RowDefinition());
				cn++;
				gr1.RowDefinitions[cn].Height = new GridLength(16.0 * RowScale);
				tb1 = new TextBlock();
				tb1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(tb1, cn - 1);
				Grid.SetRowSpan(tb1, 2);
				Grid.SetColumn(tb1, 0);
				Grid.SetColumnSpan(tb1, 9);
				tb1.HorizontalAlignment = HorizontalAlignment.Center;
				tb1.VerticalAlignment = VerticalAlignment.Center;

				rn = new Run();
				// The title begins with segment 7 of the expanded lBirthDetails resource.
				rn.Text = GlobalState.ExpandTemplateSegments(resMgr.GetString("lBirthDetails"), ref resMgr)[7];
				rn.FontFamily = Fonts.TextFamily11;
				rn.FontSize = TitleFontSize2;
				rn.FontWeight = FontWeights.Bold;
				tb1.Inlines.Add(rn);

				rn = new Run();
				rn.Text = " " + aLatsForLivePrint[j] + " ";
				rn.FontFamily = Fonts.TextFamily25;
				// The latitude figure is 4 points smaller for chart types other than 0 and 11.
				if (ChartType == 0 || ChartType == 11)
				    rn.FontSize = TitleFontSize2;
				else 
				    rn.FontSize = TitleFontSize2 - 4;
				
				rn.FontWeight = FontWeights.Bold;
				tb1.Inlines.Add(rn);


                rn = new Run();
				// The direction is read from the table's own latitude.
				s1.Latitude.StrToLatLongType(Latitudes[j]);
				// The value returned by DirectionLbl, cast to int, selects the segment of
				// DirectionLabelsFullNm.
				rn.Text = GlobalState.ExpandTemplateSegments(resMgr.GetString("DirectionLabelsFullNm"), ref resMgr)[(int)GlobalFunction.DirectionLbl(s1.Latitude.Direction)];   
				rn.FontFamily = Fonts.TextFamily11;
				rn.FontSize = TitleFontSize2;
				rn.FontWeight = FontWeights.Bold;
				tb1.Inlines.Add(rn);
				

				// The place and note runs are added only when their strings are non-empty.
				if (plcCntry[j] != "")
				{
					rn = new Run();
					rn.Text = separatorText + " " + plcCntry[j];
					rn.FontFamily = Fonts.TextFamily11;
					rn.FontSize = TitleFontSize2;
					rn.FontWeight = FontWeights.Bold;
					tb1.Inlines.Add(rn);
				}

				if (strAyanamsa[j] != "")
				{
					rn = new Run();
					rn.Text = " " + strAyanamsa[j];
					rn.FontFamily = Fonts.TextFamily11;
					if (ChartType == 0 || ChartType == 11)
					    rn.FontSize = SmallFontSize2 - 1;
					else
                        rn.FontSize = SmallFontSize2 + 1;
					tb1.Inlines.Add(rn);
				}
				gr1.Children.Add(tb1);

				// A thin rule is drawn along the bottom of title row 1.
				brd = new Border();
				brd.BorderThickness = new Thickness(0, 0.25, 0, 0);
				brd.CornerRadius = new CornerRadius(BorderRadius);
				brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				brd.HorizontalAlignment = HorizontalAlignment.Stretch;
				brd.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(brd, cn);
				Grid.SetColumn(brd, 0);
				Grid.SetColumnSpan(brd, 9);
				gr1.Children.Add(brd);


				String[] str = new String[] { "jk", "d", "fo" };

				// 24 rows are added for 3 bands of 8 rows each. They keep the default star height,
				// so they share equally whatever height remains after the two title rows.
				for (i = 0; i < 24; i++) gr1.RowDefinitions.Add(new RowDefinition());
				cn++;
				// start marks the first row of the current band, which is row 2 for the first
				// band.
				start = cn;
				tb1 = new TextBlock();
				tb1.FontSize = SmallFontSize2;
				tb1.FontFamily = Fonts.TextFamily06;
				tb1.FontWeight = FontWeights.Bold;
				tb1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(tb1, cn);
				Grid.SetColumn(tb1, 0);
				tb1.HorizontalAlignment = HorizontalAlignment.Center;
				tb1.VerticalAlignment = VerticalAlignment.Center;
				tb1.Text = GlobalState.ExpandTemplateSegments(resMgr.GetString("PanchHMS"), ref resMgr)[1];
				gr1.Children.Add(tb1);

				// A fresh SetClass is built with a fixed date, midnight time and fixed longitude
				// and zone. The 00:00N latitude is replaced two steps later by the table's
				// latitude.
				s1 = new SetClass();
				s1.DOB.StrToDtType("01/01/2001");
				s1.TOB.StrToTmType("00:00:00");
				s1.Latitude.StrToLatLongType("00:00N");
				s1.Longitude.StrToLatLongType("82:30E");
				s1.Zone.StrToLatLongType("82:30E");
				s1.City = "Delhi";
				s1.Country = "India";
				s1.TCor = 0;
			       
				s1.Latitude.StrToLatLongType(Latitudes[j]);
				
				GlobalFunction.ActiveSet = null;
				// s1 is made the global active set before SetAstroData and the table call run.
				GlobalFunction.ActiveSet = s1;
               
				Astronomy.SetAstroData();
                Panchang pnc = new Panchang();
				DtType dt = new DtType();

				// dt is filled through a string round-trip of the set's date rather than by
				// sharing s1.DOB.
				dt.StrToDtType(s1.DOB.DateToStr());			

				double[] v = null, a = null;
				// The loops below read v up to index 138 and a up to index 143, so both arrays
				// must be at least that long.
				pnc.CallAscTableReportForPrint(dt, out v, out a);


				// One counter serves both arrays. It advances only in the value rows, so each
				// header reads v at a multiple of 6. For example, band 1, column 3 reads
				// v[(8+2)*6] = v[60].
				int cnt = 0;

				// k picks the band, and i walks value columns 1 to 8 within it.
				for (int k = 0; k < 3; k++)
				{
					for (i = 1; i < 9; i++)
					{
						int gg = i;

						tb1 = new TextBlock();
						tb1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
						Grid.SetRow(tb1, cn);
						Grid.SetColumn(tb1, gg);
						tb1.HorizontalAlignment = HorizontalAlignment.Center;
						tb1.VerticalAlignment = VerticalAlignment.Center;

						// v[cnt] is formatted, parsed into tm, and only its hour is shown,
						// followed by the first time-unit label.
						c = o1.FormatMinuteSecondRounded(v[cnt]);
						tm.StrToTmType(c);

						rn = new Run(tm.Hour.ToString() + " ");
						rn.FontSize = CellFontSize;
						rn.FontWeight = FontWeights.Bold;
						rn.FontFamily = Fonts.TextFamily25;
						tb1.Inlines.Add(rn);

						rn = new Run();
						rn.Text = TimeUnitLabels[0];
						rn.FontSize = SmallFontSize2;
						rn.FontWeight = FontWeights.Bold;
						rn.FontFamily = Fonts.TextFamily05;
						tb1.Inlines.Add(rn);

						gr1.Children.Add(tb1);

						// Every column's pass adds full-width top and bottom rules on the header
						// row.
						brd = new Border();
						brd.BorderThickness = new Thickness(0, 0.25, 0, 0);
						brd.CornerRadius = new CornerRadius(BorderRadius);
						brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						brd.HorizontalAlignment = HorizontalAlignment.Stretch;
						brd.VerticalAlignment = VerticalAlignment.Top;
						Grid.SetRow(brd, cn);
						Grid.SetColumn(brd, 0);
						Grid.SetColumnSpan(brd, 9);
						gr1.Children.Add(brd);


						brd = new Border();
						brd.BorderThickness = new Thickness(0, 0.25, 0, 0);
						brd.CornerRadius = new CornerRadius(BorderRadius);
						brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						brd.HorizontalAlignment = HorizontalAlignment.Stretch;
						brd.VerticalAlignment = VerticalAlignment.Bottom;
						Grid.SetRow(brd, cn);
						Grid.SetColumn(brd, 0);
						Grid.SetColumnSpan(brd, 9);
						gr1.Children.Add(brd);



						// The next row is the unit row under the header.
						cn++;


						// Only ChartType 0 gets the symbol form. Type 11 takes the else branch
						// even though it shares font sizes with type 0.
						if (ChartType == 0)
						{
							tb1 = new TextBlock();
							tb1.FontSize = CellFontSize;
							tb1.FontFamily = Fonts.TextFamily25;
							tb1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
							Grid.SetRow(tb1, cn);
							Grid.SetColumn(tb1, gg);
							tb1.HorizontalAlignment = HorizontalAlignment.Center;
							tb1.VerticalAlignment = VerticalAlignment.Center;

							rn = new Run("s  :  ");
							rn.BaselineAlignment = BaselineAlignment.Center;
							rn.FontSize = CellFontSize;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily25;
							tb1.Inlines.Add(rn);

							rn = new Run("o");
							rn.BaselineAlignment = BaselineAlignment.Superscript;
							// The superscript marks are drawn at half the cell font size.
							rn.FontSize = CellFontSize * .5;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily25;
							tb1.Inlines.Add(rn);

							rn = new Run("  :  ");
							rn.BaselineAlignment = BaselineAlignment.Center;
							rn.FontSize = CellFontSize;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily25;
							tb1.Inlines.Add(rn);

							rn = new Run("'");
							rn.BaselineAlignment = BaselineAlignment.Superscript;
							rn.FontSize = CellFontSize * .5;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily25;
							tb1.Inlines.Add(rn);

							gr1.Children.Add(tb1);
						}
						else
						{
							tb1 = new TextBlock();
							tb1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
							Grid.SetRow(tb1, cn);
							Grid.SetColumn(tb1, gg);
							tb1.HorizontalAlignment = HorizontalAlignment.Center;
							tb1.VerticalAlignment = VerticalAlignment.Center;

							rn = new Run();
							rn.Text = str[0];
							rn.FontSize = SmallFontSize2 - 1;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily06;
							tb1.Inlines.Add(rn);

							rn = new Run(" : ");
							rn.FontSize = CellFontSize - 1;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily25;
							tb1.Inlines.Add(rn);

							rn = new Run();
							rn.Text = str[1];
							rn.FontSize = SmallFontSize2 - 1;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily06;
							tb1.Inlines.Add(rn);

							rn = new Run(" : ");
							rn.FontSize = CellFontSize - 1;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily25;
							tb1.Inlines.Add(rn);

							rn = new Run();
							rn.Text = str[2];
							rn.FontSize = SmallFontSize2 - 1;
							rn.FontWeight = FontWeights.Bold;
							rn.FontFamily = Fonts.TextFamily06;
							tb1.Inlines.Add(rn);

							gr1.Children.Add(tb1);
						}


						// Six value rows fill rows start+2 to start+7 for this column.
						for (int r = 0; r < 6; r++)
						{
							cn++;

							// Row labels are written only while filling column 1, so each band
							// gets one set: 00, 10, 20, 30, 40, 50.
							if (gg == 1)
							{
								tb1 = new TextBlock();
								tb1.FontSize = CellFontSize;
								tb1.FontFamily = Fonts.TextFamily25;
								tb1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
								Grid.SetRow(tb1, cn);
								Grid.SetColumn(tb1, 0);
								tb1.HorizontalAlignment = HorizontalAlignment.Center;
								tb1.VerticalAlignment = VerticalAlignment.Center;
								tb1.Text = String.Format("{0:D2}",r*10);
								gr1.Children.Add(tb1);

							}

							// The value is read before cnt advances, so value row r of column
							// position p in band k uses a[(k*8+p)*6+r].
							c = o1.FormatZodiacPosition(a[cnt]);

							cnt++;
							tb1 = new TextBlock();
							tb1.FontSize = CellFontSize;
							tb1.FontFamily = Fonts.TextFamily25;
							tb1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							Grid.SetRow(tb1, cn);
							Grid.SetColumn(tb1, gg);
							tb1.HorizontalAlignment = HorizontalAlignment.Center;
							tb1.VerticalAlignment = VerticalAlignment.Center;
							tb1.Text = c;
							gr1.Children.Add(tb1);
						}

						// A right rule is added to column 0 once per band. It spans cn-start+1 = 8
						// rows.
						if (gg == 1)
						{
							brd = new Border();
							brd.BorderThickness = new Thickness(0.25, 0, 0, 0);
							brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
							brd.HorizontalAlignment = HorizontalAlignment.Right;
							brd.VerticalAlignment = VerticalAlignment.Stretch;
							Grid.SetRow(brd, start );
							Grid.SetColumn(brd, 0);
							Grid.SetRowSpan(brd, cn - start + 1);
							gr1.Children.Add(brd);
						}

					    
						brd = new Border();
						brd.BorderThickness = new Thickness(0.25, 0, 0, 0);
						brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						brd.HorizontalAlignment = HorizontalAlignment.Right;
						brd.VerticalAlignment = VerticalAlignment.Stretch;
						Grid.SetRow(brd, start );
						Grid.SetColumn(brd, gg);
						Grid.SetRowSpan(brd, cn - start + 1);
						gr1.Children.Add(brd);
						// cn returns to the band's first row for the next column. After column 8
						// it stays at start+7, so the increment below moves to the next band. The
						// bands occupy rows 2-9, 10-17 and 18-25, and cn ends at 26.
						if (gg < 8) cn = start;
					}
					cn++;
					start = cn;
				}
			}

			brd = new Border();
			brd.BorderThickness = new Thickness(0, 0.5, 0, 0);
			brd.CornerRadius = new CornerRadius(BorderRadius);
			brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			brd.HorizontalAlignment = HorizontalAlignment.Stretch;
			brd.VerticalAlignment = VerticalAlignment.Top;
			// This is a heavier rule on top of row 2, where the first band begins.
			Grid.SetRow(brd, 2);
			Grid.SetColumn(brd, 0);
			Grid.SetColumnSpan(brd, 9);
			gr1.Children.Add(brd);

			brd = new Border();
			brd.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
			brd.CornerRadius = new CornerRadius(BorderRadius);
			brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			brd.HorizontalAlignment = HorizontalAlignment.Stretch;
			brd.VerticalAlignment = VerticalAlignment.Bottom;
			// This is the heavier bottom rule, placed after the last band row.
			Grid.SetRow(brd, cn+1);
			Grid.SetColumn(brd, 0);
			Grid.SetColumnSpan(brd, 9);
			gr1.Children.Add(brd);


			// Side rules are added only when the outer border is off.
			if (!BordersEnabled)
			{
				brd = new Border();
				brd.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
				brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				brd.HorizontalAlignment = HorizontalAlignment.Left;
				brd.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brd, 2);
				Grid.SetColumn(brd, 0);
				Grid.SetRowSpan(brd, cn + 1);
				gr1.Children.Add(brd);


				brd = new Border();
				brd.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
				brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				brd.HorizontalAlignment = HorizontalAlignment.Right;
				brd.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brd, 2);
				Grid.SetColumn(brd, 14);
				Grid.SetRowSpan(brd, cn + 1);
				gr1.Children.Add(brd);
           
			}



			// The wrapping Border gets a visible outline only when BordersEnabled is set.
			// Otherwise it just hosts the grid.
			brd = new Border();
                        if (BordersEnabled)
                        {
                                brd.BorderThickness = new Thickness(1,1,1,1);
                                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                                brd.CornerRadius = new CornerRadius(BorderRadius);
                        }

			rrw = 9;
			// These helpers receive gr1 by reference and add more rules. They are passed rrw = 9
			// and a row count of cn+1.
			AddVerticalRules(ref gr1, 4, cn + 1, rrw);
			AddRowRules(ref gr1, new int[] { 1, 2, 3 }, rrw + 1, 3);
			AddRangeRowRules(ref gr1, 5, rrw+1, cn);
			AddVerticalRulesAt(ref gr1, 3, new int[] {17, 20, 23}, 1);

			// The nesting is grid inside border inside Viewbox inside the page-sized Grid gr,
			// which is then added to Page.
			brd.Child = gr1;
			vb1.Child = brd;
			gr.Children.Add(vb1);

			Page.Children.Add(gr);
			// The caller's ayanamsa index is restored only after the table has been added to Page.
			GlobalFunction.OptAyanamsaIndex = saveAyanamsaIndex;

		}



        
    }

    
}
