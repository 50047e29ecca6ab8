/*
 * Builds one printed page that holds an ascendant table as a nine-column WPF grid: a title, a
 * subtitle with latitude and place captions, then three banded blocks of eight data columns. Font
 * sizes come from the smaller of the two page scales. A fixed latitude is parsed into a SetClass,
 * which becomes the global active set before Panchang.CallAscTableReportForPrint fills two value
 * arrays. The nested loops walk those arrays with one running index, while mrw tracks the current
 * grid row and sz the first row of the current band. The finished grid is wrapped in a Border, a
 * Viewbox and an outer Grid, then appended to Page, and the global ayanamsa option is changed for
 * the computation and set back at the end.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using DallaRa;
using System.Resources; 
namespace Horoscope {
    public sealed partial class LeoPrinting : UserControl {

		/// <summary>
		/// left and top are converted to page coordinates through ToPageX and ToPageY, while right
		/// and bottom go into the outer margin unchanged; pageWidth and pageHeight feed
		/// ComputeScale and the grid size.
		/// </summary>
		private void BuildAscendantTable5(double left, double right, double top, double bottom,
					double pageWidth, double pageHeight)
		{
				double marginLeft = left, marginRight = right, marginBottom = bottom;

				// StartPage, BaseOffset and ComputeScale run first, so every later read of ScaleX,
				// RowScale and the page conversions happens after scaling is computed.
				StartPage();
				BaseOffset = 0;
				ComputeScale(pageWidth, pageHeight);
				double pageLeft = ToPageX(marginLeft), pageTop = ToPageY(top);
				double dblMargin = ScaleX;
				// The scale factor is the smaller of ScaleX and RowScale.
				if (ScaleX > RowScale)
						dblMargin = RowScale;

				// Any ChartType other than 0 and 11 uses different offsets and takes the heading
				// size from HeadingBaseSize. Each size is truncated by the int cast: for example,
				// if BaseSize + 3 + Padding is 12 and dblMargin is 0.8, the else branch sets
				// CellFontSize to (int)9.6 = 9.
				if (ChartType != 0 && ChartType != 11)
				{
						SmallFontSize2 = (int)((BaseSize + 5 + Padding) * dblMargin);
						TitleFontSize = (int)((TitleFontBase + 2 + Padding) * dblMargin);
						TitleFontSize2 = (int)((HeadingBaseSize + 1 + Padding) * dblMargin);
						CellFontSize = (int)((BaseSize + 1 + Padding) * dblMargin);
				}
				else
				{
						SmallFontSize2 = (int)((BaseSize + 3 + Padding) * dblMargin);
						TitleFontSize = (int)((TitleFontBase + 2 + Padding) * dblMargin);
						TitleFontSize2 = (int)((BaseSize + 1 + Padding) * dblMargin);
						CellFontSize = (int)((BaseSize + 3 + Padding) * dblMargin);
				}

				DegreeFormatter formatter = new DegreeFormatter();
				Grid grd = new Grid();
				grd.Width = pageWidth * WidthScale;
				grd.Height = pageHeight * HeightScale;

				// The first column is a narrow 40-unit label column, and eight 75-unit data
				// columns follow it, for 640 * ScaleX in total; columns 1 to 8 receive the table
				// values.
				grd.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40 * ScaleX) });
				grd.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(75 * ScaleX) });
				grd.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(75 * ScaleX) });
				grd.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(75 * ScaleX) });
				grd.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(75 * ScaleX) });
				grd.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(75 * ScaleX) });
				grd.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(75 * ScaleX) });
				grd.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(75 * ScaleX) });
				grd.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(75 * ScaleX) });

				TextBlock cntrl;
				// mrw starts at -1, so the first increment below lands on row 0.
				int mrw = -1;

				Grid grd1 = new Grid();
				grd1.RowDefinitions.Add(new RowDefinition());
				grd1.ColumnDefinitions.Add(new ColumnDefinition());
				Viewbox vwr = new Viewbox();

				grd1.Margin = new Thickness(pageLeft, pageTop, marginRight, marginBottom);
				grd1.Width = pageWidth * WidthScale;
				grd1.Height = pageHeight * HeightScale;
				grd1.HorizontalAlignment = HorizontalAlignment.Stretch;

				Grid.SetRow(vwr, 0);
				Grid.SetColumn(vwr, 0);
				vwr.HorizontalAlignment = HorizontalAlignment.Left;
				vwr.Stretch = Stretch.Fill;

				LeoPrinting objLeoPrg = this;
				string[] ActCap, MKDSCap, MKDSTimelbl;
				int sz = 0;
				string Cpt = "";
				// Column-label texts used only when ChartType is not 0, drawn in
				// Fonts.TextFamily06.
				string[] strCA = { "jk", "d", "fo" };
				string cellText = "";

				// Each caption array has a single entry, indexed by j in the one-pass loop below.
				objLeoPrg.Latitudes = new string[] { "22:30N" };
				MKDSCap = new string[] { "22:30" };
				MKDSTimelbl = new string[] { "" };
				ActCap = new string[] { "" };
				// Only ChartType 0 gets the English captions; every other value, including 11,
				// gets the strings meant for the non-Latin text fonts.
				if (ChartType == 0)
				{
						Cpt = "Ascendent Table- Based on Sidereal Time";
						MKDSTimelbl = new string[] { "(Vadodara 22:19, Rajkot 22:18, Indore 22:42)" };
						ActCap = new string[] { "Kolkata" };
				}
				else
				{
						Cpt = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
						MKDSTimelbl = new string[] { "¼cM+ksnjk 22%19] jktdksV 22%18] bUn©j 22%42½" };
						ActCap = new string[] { "d¨ydkrk" };
				}

				// Rows 0 and 1 are created here, and the title below spans both of them across all
				// nine columns.
				grd.RowDefinitions.Add(new RowDefinition());
				mrw++;

				grd.RowDefinitions.Add(new RowDefinition());
				mrw++;

				// sub header 

				cntrl = new TextBlock();
				cntrl.FontSize = TitleFontSize;
				cntrl.FontFamily = Fonts.TextFamily08;
				cntrl.FontWeight = FontWeights.Bold;
				cntrl.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				Grid.SetRow(cntrl, mrw - 1);
				Grid.SetRowSpan(cntrl, 2);
				Grid.SetColumn(cntrl, 0);
				Grid.SetColumnSpan(cntrl, 9);
				cntrl.HorizontalAlignment = HorizontalAlignment.Center;
				cntrl.VerticalAlignment = VerticalAlignment.Center;
				cntrl.Text = Cpt;
				grd.Children.Add(cntrl);

				Panchang objTble = new Panchang();
				DtType Dta = new DtType();
				SetClass ssc = new SetClass();
				if (Astronomy == null)
				{
						Astronomy = new DallaRa.Astronomy();
				}
				TmType tms = new TmType();
				// OptAyanamsaIndex is global state, so its current value is kept in ay and written
				// back on the method's last line, after the table is computed with index 7.
				byte ay = DallaRa.GlobalFunction.OptAyanamsaIndex;
				DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
				// This loop runs exactly once, with j = 0.
				for (int j = 0; j < 1; j++)
				{
						grd.RowDefinitions.Add(new RowDefinition());
						mrw++;

						// Only the two subtitle rows get a fixed height of 16 * RowScale; all
						// other rows keep WPF's default star height and share whatever remains of
						// grd.Height.
						grd.RowDefinitions[mrw].Height = new GridLength(16 * RowScale);
						grd.RowDefinitions.Add(new RowDefinition());
						mrw++;

						grd.RowDefinitions[mrw].Height = new GridLength(16 * RowScale);

						cntrl = new TextBlock();
						cntrl.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
						Grid.SetRow(cntrl, mrw - 1);
						Grid.SetRowSpan(cntrl, 2);
						Grid.SetColumn(cntrl, 0);
						Grid.SetColumnSpan(cntrl, 9);
						cntrl.HorizontalAlignment = HorizontalAlignment.Center;
						cntrl.VerticalAlignment = VerticalAlignment.Center;

						Run rn = new Run();

						// The split resource text supplies element 7 as the leading caption;
						// LanguageResources is passed by ref to SplitResourceText.
						rn.Text = ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
						rn.FontFamily = Fonts.TextFamily11;
						rn.FontSize = TitleFontSize2;
						rn.FontWeight = FontWeights.Bold;
						cntrl.Inlines.Add(rn);

						rn = new Run();
						rn.Text = " " + MKDSCap[j] + " ";
						rn.FontFamily = Fonts.TextFamily25;
						if (ChartType == 0 || ChartType == 11)
								rn.FontSize = TitleFontSize2;
						else
								rn.FontSize = (TitleFontSize2 - 4);
						rn.FontWeight = FontWeights.Bold;
						cntrl.Inlines.Add(rn);

						rn = new Run();

						// This reads the direction from the latitude this table is computed for.
						ssc.Latitude.StrToLatLongType(Latitudes[j]);
						// DirectionLbl turns the parsed latitude's Direction into an index into
						// the split DirectionLabelsFullNm list, so the "N" in "22:30N" chooses the
						// label.
						rn.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(ssc.Latitude.Direction)];
						rn.FontFamily = Fonts.TextFamily11;
						rn.FontSize = TitleFontSize2;
						rn.FontWeight = FontWeights.Bold;
						cntrl.Inlines.Add(rn);

						// An empty place or time caption adds no run, so no separator is drawn.
						if (ActCap[j] != "")
						{
								rn = new Run();

								rn.Text = separatorText + " " + ActCap[j];
								rn.FontFamily = Fonts.TextFamily11;
								rn.FontSize = TitleFontSize2;
								rn.FontWeight = FontWeights.Bold;
								cntrl.Inlines.Add(rn);
						}
						if (MKDSTimelbl[j] != "")
						{
								rn = new Run();

								rn.Text = " " + MKDSTimelbl[j];
								rn.FontFamily = Fonts.TextFamily11;
								// The time note is one point smaller than SmallFontSize2 for
								// ChartType 0 and 11, and one point larger for other types.
								if (this.ChartType == 0 || ChartType == 11)
										rn.FontSize = (this.SmallFontSize2 - 1);
								else
										rn.FontSize = (this.SmallFontSize2 + 1);
								cntrl.Inlines.Add(rn);
						}

						grd.Children.Add(cntrl);

						Border myLn = new Border();
						myLn.BorderThickness = new Thickness(0, .25, 0, 0);
						myLn.CornerRadius = new CornerRadius(BorderCornerRadius);
						myLn.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
						myLn.HorizontalAlignment = HorizontalAlignment.Stretch;
						myLn.VerticalAlignment = VerticalAlignment.Bottom;
						Grid.SetRow(myLn, mrw);
						Grid.SetColumn(myLn, 0);
						Grid.SetColumnSpan(myLn, 9);
						grd.Children.Add(myLn);

						// 24 rows are three bands of eight rows each: a time heading, a
						// column-label row and six value rows, so the grid now has rows 0 to 27.
						for (int i = 0; i < 24; i++)
								grd.RowDefinitions.Add(new RowDefinition());

						// Row 4 is the first band's heading row; sz stores it so that each column
						// can return to it later.
						mrw++;
						sz = mrw;

						cntrl = new TextBlock();
						cntrl.FontSize = SmallFontSize2;
						cntrl.FontFamily = Fonts.TextFamily06;
						cntrl.FontWeight = FontWeights.Bold;
						cntrl.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
						Grid.SetRow(cntrl, mrw);
						Grid.SetColumn(cntrl, 0);
						cntrl.HorizontalAlignment = HorizontalAlignment.Center;
						cntrl.VerticalAlignment = VerticalAlignment.Center;
						cntrl.Text = ChartData.SplitResourceText(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
						grd.Children.Add(cntrl);




						// A new SetClass gets fixed birth data, but its latitude is overwritten on
						// the next lines with Latitudes[j], which is the only value that varies
						// here.
						ssc = new SetClass();

						ssc.DOB.StrToDtType("01/01/2001");
						ssc.TOB.StrToTmType("00:00:00");
						ssc.Latitude.StrToLatLongType("00:00N");
						ssc.Longitude.StrToLatLongType("82:30E");
						ssc.Zone.StrToLatLongType("82:30E");
						ssc.City = "Delhi";
						ssc.Country = "India";
						ssc.TCor = 0;

						ssc.Latitude.StrToLatLongType(Latitudes[j]);
						// The global active set is replaced with ssc before SetAstroData and the
						// report call, and the shown code does not restore it.
						GlobalFunction.ActiveSet = null;
						GlobalFunction.ActiveSet = ssc;
						Astronomy.SetAstroData();
						// Dta is built by converting DOB to a string and parsing it back, which
						// gives the report call its own date object.
						Dta.StrToDtType(ssc.DOB.DateToStr());

						double[] arg = null, arg1 = null;
						objTble.CallAscTableReportForPrint(Dta, out arg, out arg1);
						// valueIndex is shared by all bands and columns and advances by six per
						// column, so arg1 is read at indices 0 to 143 in order.
						int valueIndex = 0;
						// Three bands of eight columns each; mrw is the heading row of the current
						// band.
						for (int i = 0; i < 3; i++)
						{
								for (int k = 1; k < 9; k++)
								{
										int sz4 = k;

										cntrl = new TextBlock();
										cntrl.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
										Grid.SetRow(cntrl, mrw);
										Grid.SetColumn(cntrl, sz4);
										cntrl.HorizontalAlignment = HorizontalAlignment.Center;
										cntrl.VerticalAlignment = VerticalAlignment.Center;
										// arg is read before that column's six increments, so its
										// index is 6 * (8 * i + k - 1); for example, band 1,
										// column 3 reads arg[60].
										cellText = formatter.FormatMinuteSecondRounded(arg[valueIndex]);

										// The formatted text is parsed back into tms, and only its
										// Hour is shown, followed by the first TimeUnitLabels
										// entry.
										tms.StrToTmType(cellText);


										rn = new Run(tms.Hour + " ");
										rn.FontSize = CellFontSize;
										rn.FontWeight = FontWeights.Bold;
										rn.FontFamily = Fonts.TextFamily25;
										cntrl.Inlines.Add(rn);

										rn = new Run();
										rn.Text = TimeUnitLabels[0];
										rn.FontSize = SmallFontSize2;
										rn.FontWeight = FontWeights.Bold;
										rn.FontFamily = Fonts.TextFamily05;
										cntrl.Inlines.Add(rn);
										grd.Children.Add(cntrl);

										// Rules on the top and bottom of the heading row span all
										// nine columns; they are added again for every k at the
										// same place.
										myLn = new Border();
										myLn.BorderThickness = new Thickness(0, .25, 0, 0);
										myLn.CornerRadius = new CornerRadius(BorderCornerRadius);
										myLn.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
										myLn.HorizontalAlignment = HorizontalAlignment.Stretch;
										myLn.VerticalAlignment = VerticalAlignment.Top;
										Grid.SetRow(myLn, mrw);
										Grid.SetColumn(myLn, 0);
										Grid.SetColumnSpan(myLn, 9);
										grd.Children.Add(myLn);

										myLn = new Border();
										myLn.BorderThickness = new Thickness(0, .25, 0, 0);
										myLn.CornerRadius = new CornerRadius(BorderCornerRadius);
										myLn.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
										myLn.HorizontalAlignment = HorizontalAlignment.Stretch;
										myLn.VerticalAlignment = VerticalAlignment.Bottom;
										Grid.SetRow(myLn, mrw);
										Grid.SetColumn(myLn, 0);
										Grid.SetColumnSpan(myLn, 9);
										grd.Children.Add(myLn);
										// Moves to the column-label row, one below the heading.
										mrw++;


										// ChartType 0 labels the column with degree and minute
										// marks set as half-size superscripts between centred
										// separators.
										if (ChartType == 0)
										{
												cntrl = new TextBlock();
												cntrl.FontSize = CellFontSize;
												cntrl.FontFamily = Fonts.TextFamily25;
												cntrl.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
												Grid.SetRow(cntrl, mrw);
												Grid.SetColumn(cntrl, sz4);
												cntrl.HorizontalAlignment = HorizontalAlignment.Center;
												cntrl.VerticalAlignment = VerticalAlignment.Center;
												rn = new Run("s  :  ");
												rn.BaselineAlignment = BaselineAlignment.Center;
												rn.FontSize = CellFontSize;
												rn.FontWeight = FontWeights.Bold;
												rn.FontFamily = Fonts.TextFamily25;
												cntrl.Inlines.Add(rn);
												rn = new Run("o");
												rn.BaselineAlignment = BaselineAlignment.Superscript;
												rn.FontSize = CellFontSize * .5;
												rn.FontWeight = FontWeights.Bold;
												rn.FontFamily = Fonts.TextFamily25;
												cntrl.Inlines.Add(rn);
												rn = new Run("  :  ");
												rn.BaselineAlignment = BaselineAlignment.Center;
												rn.FontSize = CellFontSize;
												rn.FontWeight = FontWeights.Bold;
												rn.FontFamily = Fonts.TextFamily25;
												cntrl.Inlines.Add(rn);
												rn = new Run("'");
												rn.BaselineAlignment = BaselineAlignment.Superscript;
												rn.FontSize = CellFontSize * .5;
												rn.FontWeight = FontWeights.Bold;
												rn.FontFamily = Fonts.TextFamily25;
												cntrl.Inlines.Add(rn);
												grd.Children.Add(cntrl);
										}
										else
										{
												cntrl = new TextBlock();
												cntrl.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
												Grid.SetRow(cntrl, mrw);
												Grid.SetColumn(cntrl, sz4);
												cntrl.HorizontalAlignment = HorizontalAlignment.Center;
												cntrl.VerticalAlignment = VerticalAlignment.Center;
												rn = new Run();
												rn.Text = strCA[0];
												rn.FontSize = SmallFontSize2 - 1;
												rn.FontWeight = FontWeights.Bold;
												rn.FontFamily = Fonts.TextFamily06;
												cntrl.Inlines.Add(rn);
												rn = new Run(" : ");
												rn.FontSize = CellFontSize - 1;
												rn.FontWeight = FontWeights.Bold;
												rn.FontFamily = Fonts.TextFamily25;
												cntrl.Inlines.Add(rn);
												rn = new Run();
												rn.Text = strCA[1];
												rn.FontSize = SmallFontSize2 - 1;
												rn.FontWeight = FontWeights.Bold;
												rn.FontFamily = Fonts.TextFamily06;
												cntrl.Inlines.Add(rn);
												rn = new Run(" : ");
												rn.FontSize = CellFontSize - 1;
												rn.FontWeight = FontWeights.Bold;
												rn.FontFamily = Fonts.TextFamily25;
												cntrl.Inlines.Add(rn);
												rn = new Run();
												rn.Text = strCA[2];
												rn.FontSize = SmallFontSize2 - 1;
												rn.FontWeight = FontWeights.Bold;
												rn.FontFamily = Fonts.TextFamily06;
												cntrl.Inlines.Add(rn);
												grd.Children.Add(cntrl);
										}


										// Six value rows follow the label row, and mrw ends on the
										// band's last row, sz + 7.
										for (int j1 = 0; j1 < 6; j1++)
										{
												mrw++;
												if (sz4 == 1)
												{
														cntrl = new TextBlock();
														cntrl.FontSize = CellFontSize;
														cntrl.FontFamily = Fonts.TextFamily25;
														cntrl.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
														Grid.SetRow(cntrl, mrw);
														Grid.SetColumn(cntrl, 0);
														cntrl.HorizontalAlignment = HorizontalAlignment.Center;
														cntrl.VerticalAlignment = VerticalAlignment.Center;
														// Only the first data column writes the row labels
														// in column 0: j1 * 10 padded to two digits, so
														// "00", "10" up to "50".
														cntrl.Text = String.Format("{0:D2}", (j1 * 10));
														grd.Children.Add(cntrl);
												}

												// Each arg1 value is read once, and the index
												// advances right after the read.
												cellText = formatter.FormatZodiacPosition(arg1[valueIndex]);
												valueIndex++;


												cntrl = new TextBlock();
												cntrl.FontSize = CellFontSize;
												cntrl.FontFamily = Fonts.TextFamily25;
												cntrl.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
												Grid.SetRow(cntrl, mrw);
												Grid.SetColumn(cntrl, sz4);
												cntrl.HorizontalAlignment = HorizontalAlignment.Center;
												cntrl.VerticalAlignment = VerticalAlignment.Center;
												cntrl.Text = cellText;
												grd.Children.Add(cntrl);

										}


										// The rule to the right of column 0 is added once per
										// band, while k is 1.
										if (sz4 == 1)
										{
												myLn = new Border();
												myLn.BorderThickness = new Thickness(.25, 0, 0, 0);
												myLn.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
												myLn.HorizontalAlignment = HorizontalAlignment.Right;
												myLn.VerticalAlignment = VerticalAlignment.Stretch;
												Grid.SetRow(myLn, sz);
												Grid.SetColumn(myLn, 0);
												// For example, in band 1, sz is 12 and mrw is 19, so
												// the span is 8 and the rule covers rows 12 to 19.
												Grid.SetRowSpan(myLn, mrw - sz + 1);
												grd.Children.Add(myLn);
										}

										myLn = new Border();
										myLn.BorderThickness = new Thickness(.25, 0, 0, 0);
										myLn.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
										myLn.HorizontalAlignment = HorizontalAlignment.Right;
										myLn.VerticalAlignment = VerticalAlignment.Stretch;
										Grid.SetRow(myLn, sz);
										Grid.SetColumn(myLn, sz4);
										Grid.SetRowSpan(myLn, mrw - sz + 1);
										grd.Children.Add(myLn);

										// Every column but the last returns mrw to the band's
										// heading row, so the next column fills the same rows;
										// after column 8, mrw stays on the band's last row.
										if (sz4 < 8)
										{
												mrw = sz;
										}
								}
								// Moves past the band's last row to the next band's heading: band
								// 0 ends on row 11, so sz becomes 12, and after the third band mrw
								// is 28, one past the last row.
								mrw++;
								sz = mrw;
						}
				}

				Border myLnn = new Border();
				myLnn.BorderThickness = new Thickness(0, .5, 0, 0);
				myLnn.CornerRadius = new CornerRadius(BorderCornerRadius);
				myLnn.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				myLnn.HorizontalAlignment = HorizontalAlignment.Stretch;
				myLnn.VerticalAlignment = VerticalAlignment.Top;
				// A rule at the top of row 2 separates the title from the subtitle.
				Grid.SetRow(myLnn, 2);
				Grid.SetColumn(myLnn, 0);
				Grid.SetColumnSpan(myLnn, 9);
				grd.Children.Add(myLnn);

				myLnn = new Border();
				myLnn.BorderThickness = new Thickness(0, .5, 0, .5);
				myLnn.CornerRadius = new CornerRadius(BorderCornerRadius);
				myLnn.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				myLnn.HorizontalAlignment = HorizontalAlignment.Stretch;
				myLnn.VerticalAlignment = VerticalAlignment.Bottom;
				// mrw + 1 is 29 here, beyond the last row; WPF Grid places an element whose row
				// index is too large in the last row.
				Grid.SetRow(myLnn, mrw + 1);
				Grid.SetColumn(myLnn, 0);
				Grid.SetColumnSpan(myLnn, 9);
				grd.Children.Add(myLnn);

				// Without the outer border, left and right rules are drawn instead; column 14 is
				// beyond the nine columns, and WPF places it in the last column.
				if (!UseOuterBorder)
				{
						myLnn = new Border();
						myLnn.BorderThickness = new Thickness(.5, 0, .5, 0);
						myLnn.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
						myLnn.HorizontalAlignment = HorizontalAlignment.Left;
						myLnn.VerticalAlignment = VerticalAlignment.Stretch;
						Grid.SetRow(myLnn, 2);
						Grid.SetColumn(myLnn, 0);
						Grid.SetRowSpan(myLnn, mrw + 1);
						grd.Children.Add(myLnn);

						myLnn = new Border();
						myLnn.BorderThickness = new Thickness(.5, 0, .5, 0);
						myLnn.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
						myLnn.HorizontalAlignment = HorizontalAlignment.Right;
						myLnn.VerticalAlignment = VerticalAlignment.Stretch;
						Grid.SetRow(myLnn, 2);
						Grid.SetColumn(myLnn, 14);
						Grid.SetRowSpan(myLnn, mrw + 1);
						grd.Children.Add(myLnn);
				}

				// myLn1 always wraps the grid, but it has a visible border only when
				// UseOuterBorder is set.
				Border myLn1 = new Border();
				if (UseOuterBorder)
				{
						myLn1.BorderThickness = new Thickness(1, 1, 1, 1);
						myLn1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
						myLn1.CornerRadius = new CornerRadius(BorderCornerRadius);
				}

				// sz is reused from here on as the column count, 9, instead of a row index.
				sz = 9;

				AddVerticalRules(ref grd, 4, mrw + 1, sz);
				AddRowRules(ref grd, new int[] { 1, 2, 3 }, sz + 1, 3);

				AddRangeRowRules(ref grd, 5, sz + 1, mrw);
				AddVerticalRulesAt(ref grd, 3, new int[] { 17, 20, 23 }, 1);
				// The nesting is grd inside myLn1, inside the filling Viewbox, inside grd1; the
				// Viewbox stretches the fixed-size table to grd1's area.
				myLn1.Child = grd;
				vwr.Child = myLn1;

				grd1.Children.Add(vwr);
				this.Page.Children.Add(grd1);
				// Writes back the ayanamsa index saved before the computation.
				DallaRa.GlobalFunction.OptAyanamsaIndex = ay;
		}
  }
}
