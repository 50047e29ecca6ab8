/*
 * Builds one printed almanac page that covers four months in a row, starting 4 × MonthOffset2
 * months after January of StartYear. Per-day tables come from DallaRa.Panchang.CallPanchang4Report
 * and are laid into a ten-column WPF Grid. The grid holds a two-row title, then two blocks, and
 * each block shows two months side by side with five columns per month. Row indices are tracked by
 * hand in lyrw, so each RowDefinition must be added in step with it for the closing rule helpers
 * to get the right row count. The finished grid is wrapped in a Border and a Viewbox and appended
 * to Page.Children.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections;
namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{
		        		
                /// <summary>
                /// Takes margins in page units plus the page width and height. Left and top go
                /// through ScaleHorizontal and ScaleVertical, while right and bottom are used as
                /// given for grd2's margin. Font sizes, column widths and the table contents are
                /// all computed inside, so one call adds one finished page.
                /// </summary>
                private void BuildCalendarGrid2(double left, double right, double top, double bottom, double width, double height) {
				// CallPanchang4Report fills each table, keyed by the zero-based day row of the
				// month. Hashtable matches keys with Equals, so the keys must be boxed int values
				// for the int i4 lookups below to find them; a missing key leaves its cell text
				// empty.
				Hashtable dates=null, weekdays=null, pakshas=null, tithis=null, tithiEnds=null, nakshatras=null, nakshatraEnds=null, yogas=null, yogaEnds=null;
				Hashtable karanas=null, karanaEnds=null, lunarMonths=null, extraValues1=null, extraValues2=null, monthSuffixes=null;
				double marginLeft = left;
				double marginRight = right;
				double marginBottom = bottom;
				
				// StartPage and the BaseOffset reset come first, and ScaleX, ScaleY and the Scale
				// helpers are read only after SetPageScale(width, height) has run, so this order
				// is kept.
				StartPage();
				BaseOffset = 0;
                                SetPageScale(width,height);
				double scaledLeft = ScaleHorizontal(marginLeft);
                                double scaledTop = ScaleVertical(top);
                                double scale=ScaleX;
				// The scale is capped at ScaleY so fonts stop growing on large pages. The column
				// widths above still use the uncapped ScaleX.
				if (ScaleX>ScaleY)
				{
					scale=ScaleY;
				}
				// Each size is (base + Padding) × scale, truncated to int. For example, a base of
				// 8, a Padding of 2 and a scale of 1.5 give 15.
				SmallFontSize2=(int)((BaseSize + Padding)*scale);
				TitleFontSize=(int)((TitleFontBase + Padding)*scale);
				TitleFontSize2=(int)((SubtitleBaseSize + Padding)*scale);
				CellFontSize=(int)((ValueBaseSize + Padding)*scale);
				// rc carries the year, month and day of each month's first day into
				// CallPanchang4Report.
				DallaRa.Panchang panchang = new DallaRa.Panchang();
				DallaRa.DtType rc = new DallaRa.DtType();
				DateTime dtpr;
				
				CalculationHelpers formatter = new CalculationHelpers();
				// lyoutgr holds the whole table. Its ten columns are two runs of five, with widths
				// 46, 82, 64, 64 and 64 times ScaleX: date, tithi, nakshatra, yoga and karana for
				// each month.
				Grid lyoutgr = new Grid();
				lyoutgr.Width = width * WidthScale;
				lyoutgr.Height = height * HeightScale;
				lyoutgr.ColumnDefinitions.Add(new ColumnDefinition(){Width = new GridLength(46 * ScaleX)});
				lyoutgr.ColumnDefinitions.Add(new ColumnDefinition(){Width = new GridLength(82 * ScaleX)});
				lyoutgr.ColumnDefinitions.Add(new ColumnDefinition(){Width = new GridLength(64 * ScaleX)});
				lyoutgr.ColumnDefinitions.Add(new ColumnDefinition(){Width = new GridLength(64 * ScaleX)});
				lyoutgr.ColumnDefinitions.Add(new ColumnDefinition(){Width = new GridLength(64 * ScaleX)});
				lyoutgr.ColumnDefinitions.Add(new ColumnDefinition(){Width = new GridLength(46 * ScaleX)});
				lyoutgr.ColumnDefinitions.Add(new ColumnDefinition(){Width = new GridLength(82 * ScaleX)});
				lyoutgr.ColumnDefinitions.Add(new ColumnDefinition(){Width = new GridLength(64 * ScaleX)});
				lyoutgr.ColumnDefinitions.Add(new ColumnDefinition(){Width = new GridLength(64 * ScaleX)});
				lyoutgr.ColumnDefinitions.Add(new ColumnDefinition(){Width = new GridLength(64 * ScaleX)});
				TextBlock tb;
				Border brd;
				// lyrw is the index of the last row placed. Starting at -1 makes the first
				// RowDefinition index 0, and when the method ends lyrw + 1 equals the number of
				// rows.
				int lyrw = -1;
				
				// grd2 places the table on the page through its margin, and its single cell holds
				// the Viewbox.
				Grid grd2 = new Grid();
				grd2.RowDefinitions.Add(new RowDefinition(){});
				grd2.ColumnDefinitions.Add(new ColumnDefinition(){});
				Viewbox vbx = new Viewbox();
				grd2.Margin = new Thickness(scaledLeft, scaledTop, marginRight, marginBottom);
				grd2.Width = width * WidthScale;
				grd2.Height = height * HeightScale;
				grd2.HorizontalAlignment = HorizontalAlignment.Stretch;
				
				Grid.SetRow(vbx, 0);
				Grid.SetColumn(vbx, 0);
				vbx.HorizontalAlignment = HorizontalAlignment.Left;
				// Stretch.Fill scales the table to fill grd2 in width and height separately, so
				// text is stretched unevenly when the table's natural aspect ratio differs from
				// grd2's.
				vbx.Stretch = Stretch.Fill;
				string[] dayNames;
				// ExpandTemplateSegments splits each resource string into an array that is later
				// indexed by the numbers in the panchang tables, as in dayNames[weekday] or
				// nakshatraNames[nakshatra].
				dayNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DayNm2"), ref LanguageResources);
				string[] yogaNames;
				yogaNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("YogaNm2"), ref LanguageResources);
				string[] karanaNames;
				karanaNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("KaranNm2"), ref LanguageResources);
				string[] nakshatraNames;
				nakshatraNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("NakshatraNm2"), ref LanguageResources);
				string[] mhn;
				mhn = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MahNm2"), ref LanguageResources);
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesPakshaNm"), ref LanguageResources);
				int row = 0;
				int col = 0;
				int crw = 0;
				int ccl = 0;
				string td2 = "";
				int npan = 9;
				bool ekaadasi = false;

				// Latitudes holds the four headings shown over columns 1 to 4 of each month, each
				// picked by a fixed index from a resource array.
				Latitudes = new String[4] {GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[1], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[10]};
                                // i is the offset of the page's first month from January of
                                // StartYear. MonthOffset2 = 2 gives 8, so dtpr becomes 1
                                // September. AddMonths carries past December, so MonthOffset2 = 3
                                // starts at January of the next year.
                                int i = 4 * MonthOffset2;
								dtpr = new DateTime((int) StartYear,1,1);
				dtpr = dtpr.AddMonths(i);
				// Two rows are added for the title, leaving lyrw at 1, and the title TextBlock
				// starts at lyrw - 1 = 0 and spans both rows.
				lyoutgr.RowDefinitions.Add(new RowDefinition());
				lyrw++;
				lyoutgr.RowDefinitions.Add(new RowDefinition());
				lyrw++;
				tb = new TextBlock();
				tb.FontWeight = FontWeights.Bold;
				Grid.SetRow(tb, lyrw-1);
				Grid.SetRowSpan(tb, 2);
				Grid.SetColumn(tb, 0);
				// The span of 26 is larger than the grid's ten columns. WPF limits a span to the
				// columns that exist, so the title covers the full width and is centered on it.
				Grid.SetColumnSpan(tb, 26);
				tb.HorizontalAlignment = HorizontalAlignment.Center;
				tb.VerticalAlignment = VerticalAlignment.Center;
				Run rn;
				rn = new Run();
				rn.FontFamily = Fonts.TextFont;
				// The title text joins a resource label, the first month's short name and the
				// short name of the month three later. With dtpr in September, the second name is
				// December's.
				rn.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBPackageTypeNm"), ref LanguageResources)[7].Trim() + " " + Separator + " " + ShortMonthNames[dtpr.Month-1] + Separator + ShortMonthNames[(dtpr.AddMonths(3)).Month-1] + separatorText + "   ";
				rn.FontSize = TitleFontSize;
				rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				tb.Inlines.Add(rn);
				rn = new Run();
				rn.FontFamily = Fonts.NumberFont;
				rn.Text = dtpr.Year.ToString();
				// The year uses the number font. For chart types other than 0 and 11 it is sized
				// from HeaderFontBase - 3 instead of the title size.
				if ((ChartType!=0) && (ChartType!=11))
				{
					rn.FontSize = (int)((HeaderFontBase - 3) * scale);
				}
				else
				{
				rn.FontSize = TitleFontSize;
				}
				rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				tb.Inlines.Add(rn);
				lyoutgr.Children.Add(tb);
				col = 0;
				row = 0;
				ccl = -1;
				crw = -1;
				td2 = "";
				npan = 9;
				ekaadasi = false;
				// Each i1 pass draws one block: i1 = 0 covers months i and i + 1, and i1 = 1
				// covers i + 2 and i + 3. The block's header row is added first.
				for (int i1 = 0; i1 < 2; i1++)
				{
					lyoutgr.RowDefinitions.Add(new RowDefinition());
					lyrw++;
					dtpr = new DateTime((int) StartYear,1,1);
					// dtpr is rebuilt from January of StartYear instead of being stepped, so each
					// block's month comes straight from i + 2 × i1.
					dtpr = dtpr.AddMonths(i + 2 * i1);
					rc.Day = dtpr.Day;
					rc.Month = dtpr.Month;
					rc.Year = dtpr.Year;
					
					col = -1;
					// Fills the header row: i2 = 0 fills columns 0 to 4 and i2 = 1 fills columns 5
					// to 9, each with the month name and then the four Latitudes headings. col
					// starts at -1 so the first increment gives 0, and the first pass ends at 4,
					// so the second pass starts at 5.
					for (int i2 = 0; i2 < 2; i2++)
					{
						col++;
						brd = new Border();
						brd.BorderThickness = new Thickness(0,0.25,0,0.25);
						brd.Background = new SolidColorBrush(GlobalState.DefaultScheme.HeaderBackColor);
						brd.HorizontalAlignment = HorizontalAlignment.Stretch;
						brd.VerticalAlignment = VerticalAlignment.Stretch;
						Grid.SetRow(brd, lyrw);
						Grid.SetColumn(brd, col);
						// The header background spans ten columns from col. For i2 = 1 that starts
						// at column 5, and WPF trims the span at the last column.
						Grid.SetColumnSpan(brd, 10);
						lyoutgr.Children.Add(brd);
						tb = new TextBlock();
						tb.FontSize = SmallFontSize2;
						tb.FontFamily = Fonts.HeaderFont;
						tb.FontWeight = FontWeights.Bold;
						tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.HeaderTextColor);
						Grid.SetRow(tb, lyrw);
						Grid.SetColumn(tb, col);
						tb.Margin = new Thickness(0, 0, 2, 0);
						tb.HorizontalAlignment = HorizontalAlignment.Right;
						tb.VerticalAlignment = VerticalAlignment.Center;
						// rc.Month + i2 - 1 turns the one-based month into a zero-based index. It
						// gives the block's first month for i2 = 0 and the next month for i2 = 1,
						// matching what i3 = 0 and i3 = 1 fill below.
						tb.Text = ShortMonthNames[rc.Month + i2 - 1];
						lyoutgr.Children.Add(tb);
						col++;
						tb = new TextBlock();
						tb.FontSize = SmallFontSize2;
						tb.FontFamily = Fonts.HeaderFont;
						tb.FontWeight = FontWeights.Bold;
						tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.HeaderTextColor);
						Grid.SetRow(tb, lyrw);
						Grid.SetColumn(tb, col);
						tb.Margin = new Thickness(0, 0, 2, 0);
						tb.HorizontalAlignment = HorizontalAlignment.Right;
						tb.VerticalAlignment = VerticalAlignment.Center;
						tb.Text = Latitudes[0];
						lyoutgr.Children.Add(tb);
						col++;
						tb = new TextBlock();
						tb.FontSize = SmallFontSize2;
						tb.FontFamily = Fonts.HeaderFont;
						tb.FontWeight = FontWeights.Bold;
						tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.HeaderTextColor);
						Grid.SetRow(tb, lyrw);
						Grid.SetColumn(tb, col);
						tb.Margin = new Thickness(0, 0, 2, 0);
						tb.HorizontalAlignment = HorizontalAlignment.Right;
						tb.VerticalAlignment = VerticalAlignment.Center;
						tb.Text = Latitudes[1];
						lyoutgr.Children.Add(tb);
						col++;
						tb = new TextBlock();
						tb.FontSize = SmallFontSize2;
						tb.FontFamily = Fonts.HeaderFont;
						tb.FontWeight = FontWeights.Bold;
						tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.HeaderTextColor);
						Grid.SetRow(tb, lyrw);
						Grid.SetColumn(tb, col);
						tb.Margin = new Thickness(0, 0, 2, 0);
						tb.HorizontalAlignment = HorizontalAlignment.Right;
						tb.VerticalAlignment = VerticalAlignment.Center;
						tb.Text = Latitudes[2];
						lyoutgr.Children.Add(tb);
						col++;
						tb = new TextBlock();
						tb.FontSize = SmallFontSize2;
						tb.FontFamily = Fonts.HeaderFont;
						tb.FontWeight = FontWeights.Bold;
						tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.HeaderTextColor);
						Grid.SetRow(tb, lyrw);
						Grid.SetColumn(tb, col);
						tb.Margin = new Thickness(0, 0, 2, 0);
						tb.HorizontalAlignment = HorizontalAlignment.Right;
						tb.VerticalAlignment = VerticalAlignment.Center;
						tb.Text = Latitudes[3];
						lyoutgr.Children.Add(tb);
					}
					col = 0;
					// crw keeps the header row, so both months of the block fill from the row
					// after it and the block's frame lines are anchored there.
					crw = lyrw;
					for (int i3 = 0; i3 < 2; i3++)
					{
						dtpr = new DateTime((int) StartYear,1,1);
						// For i = 8, i1 = 1 and i3 = 1 this is 8 + 2 + 1 = 11 months after
						// January, which is December.
						dtpr = dtpr.AddMonths(i + 2 * i1 + i3);
						rc.Day = dtpr.Day;
						rc.Month = dtpr.Month;
						rc.Year = dtpr.Year;
						// The return value is the number of day rows, i4 from 0 to row - 1. Any
						// table may lack a key for a row, so each cell checks Contains and shows
						// an empty string when the key is missing.
						row = panchang.CallPanchang4Report(rc, out dates, out weekdays, out pakshas, out tithis, out tithiEnds, out nakshatras, out nakshatraEnds, out yogas,out yogaEnds,out karanas, out karanaEnds,out lunarMonths, out monthSuffixes,out extraValues1,out extraValues2);
						CalculationHelpers.UpdateFebruaryDays(rc.Year);
						td2 = "";
						// Both months restart at the row after the header, so the second month's
						// cells share the first month's rows, five columns to the right. ekaadasi
						// is cleared so a flag left over from the previous month does not carry
						// into this one.
						lyrw = crw;
						ekaadasi = false;
						for (int i4 = 0; i4 < row; i4++)
						{
							// Every day of the first month adds a row. For the second month a row
							// is added only once lyrw reaches ccl, the last row the first month
							// used. With 30 rows from the first month and 31 days in the second,
							// one extra row is added, for the 31st.
							if ((i3 == 0) || (lyrw >= ccl))
							{
								lyoutgr.RowDefinitions.Add(new RowDefinition());
								ccl = lyrw;
							}
							lyrw++;
							// col = i3 * 5 puts the first month in columns 0 to 4 and the second
							// in columns 5 to 9.
							col = i3 * 5;
							tb = new TextBlock();
							tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
							tb.Margin = new Thickness(0, 0, 2, 0);
							tb.HorizontalAlignment = HorizontalAlignment.Right;
							tb.VerticalAlignment = VerticalAlignment.Center;
							// Each cell pairs a name run in the text font at SmallFontSize2 with a
							// number run in the number font at CellFontSize. The date cell uses
							// the weekday name and the day number.
							if (weekdays.Contains(i4))
							{
								td2 = dayNames[Convert.ToInt32(weekdays[i4])];
							}
							else
							{
								td2 = "";
							}
							rn = new Run();
							rn.FontFamily = Fonts.TextFont;
							rn.Text = td2;
							rn.FontSize = SmallFontSize2;
							rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
							tb.Inlines.Add(rn);
							if (dates.Contains(i4))
							{
								// D2 pads the day to two digits, so 5 prints as 05.
								td2 = string.Format("{0:" + "D2" + "}",Convert.ToInt32(dates[i4]));
								// A date of 1 sets ekaadasi, which makes the next tithi cell drawn
								// show the lunar month label. If this row has no tithi end, the
								// flag stays set and the label moves to the next row that has one.
								if (Convert.ToInt32(dates[i4])==1)
								{
									ekaadasi = true;
								}
							}
							else
							{
								td2 = "";
							}
							rn = new Run();
							rn.FontFamily = Fonts.NumberFont;
							rn.Text = " " + td2;
							rn.FontSize = CellFontSize;
							rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
							tb.Inlines.Add(rn);
							// Only the date cell is wrapped in a CellBackColor Border; the other
							// four cells are bare TextBlocks placed directly in the grid.
							brd = new Border();
							brd.Background = new SolidColorBrush(GlobalState.DefaultScheme.CellBackColor);
							brd.HorizontalAlignment = HorizontalAlignment.Stretch;
							brd.VerticalAlignment = VerticalAlignment.Stretch;
							Grid.SetRow(brd, lyrw);
							Grid.SetColumn(brd, col);
							brd.Child = tb;
							lyoutgr.Children.Add(brd);
							col++;
							// The tithi TextBlock is created only for a row with a non-zero tithi
							// end. A row with a zero or missing end gets no tithi cell and leaves
							// ekaadasi unchanged.
							if (tithiEnds.Contains(i4) && Math.Abs(Convert.ToDouble(tithiEnds[i4])) > 0)
							{
								if (lunarMonths.Contains(i4))
								{
									if (tithis.Contains(i4))
									{
										// The lunar month and paksha label appears on rows whose
										// tithi is 1, or while the ekaadasi flag is set; all other
										// rows leave it empty.
										if ((Convert.ToInt32(tithis[i4]) == 1) || ekaadasi)
										{
											// A positive suffix is added after the month name. A
											// missing key gives null from the Hashtable indexer,
											// which Convert.ToInt32 turns into 0, so the plain
											// month and paksha form is used.
											if (Convert.ToInt32(monthSuffixes[i4])>0)
											{
												
												td2 = mhn[Convert.ToInt32(lunarMonths[i4])] + monthSuffixes[i4].ToString() + " " + PakshaTableNames[Convert.ToInt32(pakshas[i4])];
											}
											else
											{
												td2 = mhn[Convert.ToInt32(lunarMonths[i4])] + " " + PakshaTableNames[Convert.ToInt32(pakshas[i4])];
											}
										}
										else
										{
											td2 = "";
										}
									}
									else
									{
										td2 = "";
									}
								}
								else
								{
									td2 = "";
								}
								// The flag is cleared whenever a tithi cell is drawn, whether or
								// not the label was shown, so each date of 1 yields at most one
								// label.
								ekaadasi = false;
								tb = new TextBlock();
								tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
								Grid.SetRow(tb, lyrw);
								Grid.SetColumn(tb, col);
								tb.Margin = new Thickness(0, 0, 2, 0);
								tb.HorizontalAlignment = HorizontalAlignment.Right;
								tb.VerticalAlignment = VerticalAlignment.Center;
								rn = new Run();
								rn.FontFamily = Fonts.TextFont;
								rn.Text = td2;
								rn.FontSize = SmallFontSize2;
								rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
								tb.Inlines.Add(rn);
								if (tithiEnds.Contains(i4))
								{
									if (Math.Abs(Convert.ToDouble(tithiEnds[i4])) >0)
									{
										if (tithis.Contains(i4))
										{
											// The tithi number is padded to two digits. It is
											// followed by the end value, which
											// FormatDegreeMinuteSecond turns into text through its
											// out parameter.
											td2 = string.Format("{0:" + "D2" + "}", Convert.ToInt32(tithis[i4]));
										}
										else
										{
											td2 = "";
										}
									}
									else
									{
										td2 = "";
									}
								}
								else
								{
									td2 = "";
								}
								rn = new Run();
								rn.FontFamily = Fonts.NumberFont;
								rn.Text = " " + td2;
								rn.FontSize = CellFontSize;
								rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
								tb.Inlines.Add(rn);
								td2 = "";
								if (tithiEnds.Contains(i4))
								{
									if (Math.Abs(Convert.ToDouble(tithiEnds[i4])) >0)
									{
										formatter.FormatDegreeMinuteSecond(Convert.ToDouble(tithiEnds[i4]),out td2);
									}
									else
									{
										td2 = "";
									}
								}
								else
								{
									td2 = "";
								}
								rn = new Run();
								rn.FontFamily = Fonts.NumberFont;
								rn.Text = " " + td2;
								rn.FontSize = CellFontSize;
								rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
								tb.Inlines.Add(rn);
								lyoutgr.Children.Add(tb);
							}
							// Nakshatra and yoga follow one rule: the name and end appear only
							// when the end key exists and is non-zero. Otherwise the TextBlock is
							// still added with empty text.
							if (nakshatraEnds.Contains(i4))
							{
								if (Math.Abs(Convert.ToDouble(nakshatraEnds[i4])) > 0)
								{
									if (nakshatras.Contains(i4))
									{
										td2 = nakshatraNames[Convert.ToInt32(nakshatras[i4])];
									}
									else
									{
										td2 = "";
									}
								}
								else
								{
									td2 = "";
								}
							}
							else
							{
								td2 = "";
							}
							// col moves past the tithi column whether or not a tithi cell was
							// drawn, so nakshatra lands at i3 * 5 + 2, yoga at + 3 and karana at +
							// 4.
							col++;
							tb = new TextBlock();
							Grid.SetRow(tb, lyrw);
							Grid.SetColumn(tb, col);
							tb.Margin = new Thickness(0, 0, 2, 0);
							tb.HorizontalAlignment = HorizontalAlignment.Right;
							tb.VerticalAlignment = VerticalAlignment.Center;
							rn = new Run();
							rn.FontFamily = Fonts.TextFont;
							rn.Text = td2;
							rn.FontSize = SmallFontSize2;
							rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
							tb.Inlines.Add(rn);
							td2 = "";
							if (nakshatraEnds.Contains(i4))
							{
								if (Math.Abs(Convert.ToDouble(nakshatraEnds[i4])) >0)
								{
									formatter.FormatDegreeMinuteSecond(Convert.ToDouble(nakshatraEnds[i4]),out td2);
								}
								else
								{
									td2 = "";
								}
							}
							else
							{
								td2 = "";
							}
							rn = new Run();
							rn.FontFamily = Fonts.NumberFont;
							rn.Text = " " + td2;
							rn.FontSize = CellFontSize;
							rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
							tb.Inlines.Add(rn);
							lyoutgr.Children.Add(tb);
							if (yogaEnds.Contains(i4))
							{
								if (Math.Abs(Convert.ToDouble(yogaEnds[i4])) > 0)
								{
									if (yogas.Contains(i4))
									{
										td2 = yogaNames[Convert.ToInt32(yogas[i4])];
									}
									else
									{
										td2 = "";
									}
								}
								else
								{
									td2 = "";
								}
							}
							else
							{
								td2 = "";
							}
							col++;
							tb = new TextBlock();
							Grid.SetRow(tb, lyrw);
							Grid.SetColumn(tb, col);
							tb.Margin = new Thickness(0, 0, 2, 0);
							tb.HorizontalAlignment = HorizontalAlignment.Right;
							tb.VerticalAlignment = VerticalAlignment.Center;
							rn = new Run();
							rn.FontFamily = Fonts.TextFont;
							rn.Text = td2;
							rn.FontSize = SmallFontSize2;
							rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
							tb.Inlines.Add(rn);
							td2 = "";
							if (yogaEnds.Contains(i4))
							{
								if (Math.Abs(Convert.ToDouble(yogaEnds[i4])) >0)
								{
									formatter.FormatDegreeMinuteSecond(Convert.ToDouble(yogaEnds[i4]),out td2);
								}
								else
								{
									td2 = "";
								}
							}
							else
							{
								td2 = "";
							}
							rn = new Run();
							rn.FontFamily = Fonts.NumberFont;
							rn.Text = " " + td2;
							rn.FontSize = CellFontSize;
							rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
							tb.Inlines.Add(rn);
							lyoutgr.Children.Add(tb);
							// The karana name and end are shown whenever the end key exists.
							// Unlike nakshatra and yoga, there is no check that the end value is
							// non-zero.
							if (karanaEnds.Contains(i4))
							{
								if (karanas.Contains(i4))
								{
									td2 = karanaNames[Convert.ToInt32(karanas[i4])];
								}
								else
								{
									td2 = "";
								}
							}
							else
							{
								td2 = "";
							}
							col++;
							tb = new TextBlock();
							Grid.SetRow(tb, lyrw);
							Grid.SetColumn(tb, col);
							tb.Margin = new Thickness(0, 0, 2, 0);
							tb.HorizontalAlignment = HorizontalAlignment.Right;
							tb.VerticalAlignment = VerticalAlignment.Center;
							rn = new Run();
							rn.FontFamily = Fonts.TextFont;
							rn.Text = td2;
							rn.FontSize = SmallFontSize2;
							rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
							tb.Inlines.Add(rn);
							if (karanaEnds.Contains(i4))
							{
								formatter.FormatDegreeMinuteSecond(Convert.ToDouble(karanaEnds[i4]),out td2);
							}
							else
							{
								td2 = "";
							}
							rn = new Run();
							rn.FontFamily = Fonts.NumberFont;
							rn.Text = " " + td2;
							rn.FontSize = CellFontSize;
							rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
							tb.Inlines.Add(rn);
							lyoutgr.Children.Add(tb);
						}
						// When the second month has fewer rows than the first, its empty date
						// cells below its last day get a CellBackColor Border, and lyrw jumps to
						// ccl so the block ends on the longer month's last row. With 31 rows then
						// 30, one filler cell goes in column 5.
						if (ccl > lyrw)
						{
							for (int t = lyrw+1; t <= ccl; t++)
							{
								col = i3 * 5;
								brd = new Border();
								brd.Background = new SolidColorBrush(GlobalState.DefaultScheme.CellBackColor);
								brd.HorizontalAlignment = HorizontalAlignment.Stretch;
								brd.VerticalAlignment = VerticalAlignment.Stretch;
								Grid.SetRow(brd, t);
								Grid.SetColumn(brd, col);
								lyoutgr.Children.Add(brd);
							}
							lyrw = ccl;
						}
						// After the first month, this is the bound that the second month's row
						// check compares against.
						ccl = lyrw;
					}
					// These frame lines are childless Borders aligned to a row edge, so their
					// height is only their thickness. They draw a line on top of the header row,
					// one under it, and one under the block's last row.
					brd = new Border();
					brd.BorderThickness = new Thickness(0,0.5,0,0);
					brd.CornerRadius = new CornerRadius(BorderRadius);
					brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineColor);
					brd.HorizontalAlignment = HorizontalAlignment.Stretch;
					brd.VerticalAlignment = VerticalAlignment.Top;
					Grid.SetRow(brd, crw);
					Grid.SetColumn(brd, 0);
					Grid.SetColumnSpan(brd, 10);
					lyoutgr.Children.Add(brd);
					brd = new Border();
					brd.BorderThickness = new Thickness(0,0.5,0,0);
					brd.CornerRadius = new CornerRadius(BorderRadius);
					brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineColor);
					brd.HorizontalAlignment = HorizontalAlignment.Stretch;
					brd.VerticalAlignment = VerticalAlignment.Bottom;
					Grid.SetRow(brd, crw);
					Grid.SetColumn(brd, 0);
					Grid.SetColumnSpan(brd, 10);
					lyoutgr.Children.Add(brd);
					brd = new Border();
					brd.BorderThickness = new Thickness(0,0.5,0,0.5);
					brd.CornerRadius = new CornerRadius(BorderRadius);
					brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineColor);
					brd.HorizontalAlignment = HorizontalAlignment.Stretch;
					brd.VerticalAlignment = VerticalAlignment.Bottom;
					Grid.SetRow(brd, lyrw);
					Grid.SetColumn(brd, 0);
					Grid.SetColumnSpan(brd, 10);
					lyoutgr.Children.Add(brd);
					npan = 9;
					// Nine right-aligned separators on columns 0 to 8 draw the lines between the
					// ten columns. Each spans from the header row to the block's last row, lyrw -
					// crw + 1 rows.
					for (int t = 0; t < npan; t++)
					{
						brd = new Border();
						brd.BorderThickness = new Thickness(0.25,0,0,0);
						brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineColor);
						brd.HorizontalAlignment = HorizontalAlignment.Right;
						brd.VerticalAlignment = VerticalAlignment.Stretch;
						Grid.SetRow(brd, crw);
						Grid.SetColumn(brd, t);
						Grid.SetRowSpan(brd, lyrw-crw+1);
						lyoutgr.Children.Add(brd);
					}
					// After the first block only, one empty row is added as a gap before the
					// second block's header.
					if (i1==0)
					{
						lyoutgr.RowDefinitions.Add(new RowDefinition());
						lyrw++;
					}
					
				}
				// Without an outer border, left and right edge lines start at row 2, the first
				// block's header. Their span of lyrw rows reaches the last row because WPF limits
				// a span to the rows that exist.
				if ((!DrawOuterBorder))
				{
					brd = new Border();
					brd.BorderThickness = new Thickness(0.5,0,0.5,0);
					brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineColor);
					brd.HorizontalAlignment = HorizontalAlignment.Left;
					brd.VerticalAlignment = VerticalAlignment.Stretch;
					Grid.SetRow(brd, 2);
					Grid.SetColumn(brd, 0);
					Grid.SetRowSpan(brd, lyrw);
					lyoutgr.Children.Add(brd);
					brd = new Border();
					brd.BorderThickness = new Thickness(0.5,0,0.5,0);
					brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineColor);
					brd.HorizontalAlignment = HorizontalAlignment.Right;
					brd.VerticalAlignment = VerticalAlignment.Stretch;
					Grid.SetRow(brd, 2);
					Grid.SetColumn(brd, 9);
					Grid.SetRowSpan(brd, lyrw);
					lyoutgr.Children.Add(brd);
				}
				Border brdr = new Border();
				// With DrawOuterBorder set, brdr draws a rounded frame 1 unit thick around the
				// table. Otherwise it only holds the table and shows no edge.
				if ((DrawOuterBorder))
				{
					brdr.BorderThickness = new Thickness(1,1,1,1);
					brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineColor);
					brdr.CornerRadius = new CornerRadius(BorderRadius);

				}
				npan = 9;
				// These helpers receive the grid by ref and run only after every row exists. lyrw
				// + 1 is the final row count, and npan = 9 and npan + 1 = 10 match the nine
				// separators and ten columns used above.
				AddVerticalRules(ref lyoutgr, 4, lyrw+1, npan);
				AddRowRules(ref lyoutgr, new int[]{1,2,3}, npan+1, 3);
				AddRangeRowRules(ref lyoutgr, 5, npan+1, lyrw);
				AddVerticalRulesAt(ref lyoutgr, 3, new int[]{17,20,23}, 1);
				// The table goes inside the frame Border, which goes inside the Viewbox and then
				// grd2. Only then is grd2 appended to Page.Children, so nothing reaches the page
				// before the table is complete.
				brdr.Child = lyoutgr;
				vbx.Child = brdr;
				grd2.Children.Add(vbx);
				Page.Children.Add(grd2);
			}
	}
}
