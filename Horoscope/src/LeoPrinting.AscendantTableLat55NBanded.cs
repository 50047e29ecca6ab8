/*
 * Lays out one printed ascendant-table page for a single latitude as a WPF visual tree.
 * BuildChartLayout3 picks font sizes from the page scale and fills a fixed reference chart set
 * with that latitude. Panchang then computes two value arrays, and each value is placed as a
 * TextBlock in a 9-column grid separated by thin Border rules. The grid is wrapped in a Border, a
 * Viewbox and a one-cell page grid, which is added to Page. Along the way the method replaces
 * Latitudes and GlobalFunction.ActiveSet and leaves them changed, while the ayanamsa index it sets
 * is restored before returning.
 */
namespace Horoscope {
	using System.Windows;
	using System.Windows.Documents;
	using System.Windows.Controls;
	using System.Windows.Media;  // for class FontFamily 
	using System.Resources;
	using DallaRa;
	using System.Windows.Media.TextFormatting;

	/// <summary>
	/// Interaction logic for LeoPrinting.xaml
	/// </summary>
	public sealed partial class LeoPrinting : UserControl {

		/// <summary>
		/// Builds one ascendant-table page: a 9-column grid (a 40-wide label column and eight
		/// 75-wide data columns, all scaled by ScaleX) with a title, a latitude heading and three
		/// bands of eight columns each, then adds it to Page inside a Viewbox.
		/// </summary>
		void BuildChartLayout3(double ww, double ts, double la, double le, double tw, double th) {
			// The parameters are copied to locals under other names: ww becomes the left offset
			// and la the top offset, both scaled below. ts and le are used unscaled as the right
			// and bottom margins of grdPage.
			double hm = ww;
			double be = ts;
			double bm = le;
			double @do = la;
			StartPage();
			BaseOffset = 0;
			// ComputeScale is called with the page size tw by th before ScaleX and ScaleY are read
			// anywhere below.
			ComputeScale(tw, th);
			double hs = ScaleHorizontal(hm);
			double ps = ScaleVertical(@do);
			// Fonts scale by the smaller of ScaleX and ScaleY, so text fits in whichever direction is
			// tighter.
			double pn = ScaleX;
			if (ScaleX > ScaleY)
				pn = ScaleY;

			// For ChartType 0 or 11, the small and cell fonts are both BaseSize + 3 and the second
			// title uses BaseSize. Other types use BaseSize + 5 for the small font, BaseSize + 1
			// for cells and TitleBaseSize for the second title. The casts truncate: with BaseSize
			// 10, Padding 0 and pn 0.8, type 0 gives (int)(13 * 0.8) = 10 for both the small and
			// cell fonts.
			if (ChartType != 0 && ChartType != 11) {
				SmallFontSize2 = (int)((BaseSize  + 5 + Padding) * pn);
				TitleFontSize = (int)((TitleFontBase + 2 + Padding) * pn);
				TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * pn);
				CellFontSize = (int)((BaseSize + 1 + Padding) * pn);
			} else {
				SmallFontSize2 = (int)((BaseSize + 3 + Padding) * pn);
				TitleFontSize = (int)((TitleFontBase + 2 + Padding) * pn);
				TitleFontSize2 = (int)((BaseSize + 1 + Padding) * pn);
				CellFontSize = (int)((BaseSize + 3 + Padding) * pn);
			}

			CalculationHelpers calcHelper = new CalculationHelpers();

			// gridOuter holds the whole table: column 0 carries the row labels and columns 1 to 8
			// the data. With ScaleX 1 the widths total 40 + 8 * 75 = 640.
			Grid gridOuter = new Grid();
			gridOuter.Width = tw * WidthScale;
			gridOuter.Height = th * HeightScale;
			ColumnDefinition aCol = new ColumnDefinition();
			aCol.Width = new GridLength(40 * ScaleX);
			gridOuter.ColumnDefinitions.Add(aCol);
			aCol = new ColumnDefinition();
			aCol.Width = new GridLength(75 * ScaleX);
			gridOuter.ColumnDefinitions.Add(aCol);
			aCol = new ColumnDefinition();
			aCol.Width = new GridLength(75 * ScaleX);
			gridOuter.ColumnDefinitions.Add(aCol);
			aCol = new ColumnDefinition();
			aCol.Width = new GridLength(75 * ScaleX);
			gridOuter.ColumnDefinitions.Add(aCol);
			aCol = new ColumnDefinition();
			aCol.Width = new GridLength(75 * ScaleX);
			gridOuter.ColumnDefinitions.Add(aCol);
			aCol = new ColumnDefinition();
			aCol.Width = new GridLength(75 * ScaleX);
			gridOuter.ColumnDefinitions.Add(aCol);
			aCol = new ColumnDefinition();
			aCol.Width = new GridLength(75 * ScaleX);
			gridOuter.ColumnDefinitions.Add(aCol);
			aCol = new ColumnDefinition();
			aCol.Width = new GridLength(75 * ScaleX);
			gridOuter.ColumnDefinitions.Add(aCol);
			aCol = new ColumnDefinition();
			aCol.Width = new GridLength(75 * ScaleX);
			gridOuter.ColumnDefinitions.Add(aCol);

			TextBlock tblckDt;
			int row = -1;
			RowDefinition dRow;

			//main grid set
			Grid grdPage = new Grid();
			// grdPage has a single cell, which hosts the Viewbox; its margin combines the scaled
			// left and top offsets with the unscaled right and bottom ones.
			RowDefinition RowPage = new RowDefinition();
			ColumnDefinition ColPage = new ColumnDefinition();
			grdPage.RowDefinitions.Add(RowPage);
			grdPage.ColumnDefinitions.Add(ColPage);

			Viewbox vbx1 = new Viewbox();
			grdPage.Margin = new Thickness(hs, ps, be, bm);
			grdPage.Width = tw * WidthScale;
			grdPage.Height = th * HeightScale;
			grdPage.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

			Grid.SetRow(vbx1, 0);
			Grid.SetColumn(vbx1, 0);
			vbx1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			// Stretch.Fill lets the Viewbox scale the table independently in width and height to
			// fill its cell, rather than keeping its proportions.
			vbx1.Stretch = System.Windows.Media.Stretch.Fill;

			// Only one latitude is printed. Assigning NoLat to the Latitudes member replaces
			// whatever list it held, and it stays replaced after the method returns. NoLon holds
			// the number shown in the heading, and both arrays are indexed by RowPrintingNo.
			string[] NoLat = new string[1];
			NoLat[0] = "55:00N";
			Latitudes = NoLat;
			string[] NoLon = new string[1];
			NoLon[0] = "55:00";

			string llbl = "";
			int cCol = 0;
			int gCol = 9;
			// ChartType 0 uses the English title; every other type uses the string in the else
			// branch, drawn in the same font.
			if (ChartType == 0) {
				llbl = "Ascendent Table- Based on Sidereal Time";
			} else {
				llbl = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
			}
			// row starts at -1 and is incremented after each row added here, so it holds the index
			// of the last defined row. After these two rows it is 1, and the title spans rows 0
			// and 1 across all nine columns.
			dRow = new RowDefinition();
			gridOuter.RowDefinitions.Add(dRow);
			row++;
			dRow = new RowDefinition();
			gridOuter.RowDefinitions.Add(dRow);
			row++;
			tblckDt = new TextBlock();
			tblckDt.FontSize = TitleFontSize;
			tblckDt.FontFamily = Fonts.TextFamily08;
			tblckDt.FontWeight = FontWeights.Bold;
			tblckDt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(tblckDt, row - 1);
			Grid.SetRowSpan(tblckDt, 2);
			Grid.SetColumn(tblckDt, 0);
			Grid.SetColumnSpan(tblckDt, 9);
			tblckDt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			tblckDt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			tblckDt.Text = llbl;
			gridOuter.Children.Add(tblckDt);
			int t1 = 0;
			Panchang p1 = new Panchang();
			TmType Tm1 = new TmType();
			DtType Dt1 = new DtType();
			SetClass sc1 = new SetClass();
			if (Astronomy == null) {
				Astronomy = new Astronomy();
			}
			// The ayanamsa option is saved in aya and set to 7 while the table is computed. It is
			// put back as the last step, so the global value seen by later callers is the one they
			// had before.
			byte aya = GlobalFunction.OptAyanamsaIndex;
			GlobalFunction.OptAyanamsaIndex = 7;

			// The body runs once, for RowPrintingNo 0, which is the only entry of NoLat and NoLon.
			for (int RowPrintingNo = 0; RowPrintingNo < 1; RowPrintingNo++) {
				// Two rows, each 16 * ScaleY high (indices 2 and 3), carry the latitude heading.
				// The heading has three runs: segment 7 of the lBirthDetails resource, the NoLon
				// number, and a direction word picked by the direction of the parsed latitude.
				dRow = new RowDefinition();
				gridOuter.RowDefinitions.Add(dRow);
				row++;
				gridOuter.RowDefinitions[row].Height = new System.Windows.GridLength(16 * ScaleY);
				dRow = new RowDefinition();
				gridOuter.RowDefinitions.Add(dRow);
				row++;
				gridOuter.RowDefinitions[row].Height = new System.Windows.GridLength(16 * ScaleY);
				tblckDt = new TextBlock();
				tblckDt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(tblckDt, row - 1);
				Grid.SetRowSpan(tblckDt, 2);
				Grid.SetColumn(tblckDt, 0);
				Grid.SetColumnSpan(tblckDt, 9);
				tblckDt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				tblckDt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				Run runTimeZoneLbl = new Run();
				runTimeZoneLbl.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
				runTimeZoneLbl.FontFamily = Fonts.TextFamily11;
				runTimeZoneLbl.FontSize = TitleFontSize2;
				runTimeZoneLbl.FontWeight = FontWeights.Bold;
				tblckDt.Inlines.Add(runTimeZoneLbl);
				runTimeZoneLbl = new Run();
				runTimeZoneLbl.Text = " " + NoLon[RowPrintingNo] + " ";
				runTimeZoneLbl.FontFamily = Fonts.TextFamily25;
				// The number run is 4 points smaller than the surrounding label for types other
				// than 0 and 11.
				if (ChartType == 0 || ChartType == 11)
					runTimeZoneLbl.FontSize = TitleFontSize2;
				else
					runTimeZoneLbl.FontSize = TitleFontSize2 - 4;
				runTimeZoneLbl.FontWeight = FontWeights.Bold;
				tblckDt.Inlines.Add(runTimeZoneLbl);
				runTimeZoneLbl = new Run();
				sc1.Latitude.StrToLatLongType(Latitudes[RowPrintingNo]);
				runTimeZoneLbl.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(sc1.Latitude.Direction)];
				runTimeZoneLbl.FontFamily = Fonts.TextFamily11;
				runTimeZoneLbl.FontSize = TitleFontSize2;
				runTimeZoneLbl.FontWeight = FontWeights.Bold;
				tblckDt.Inlines.Add(runTimeZoneLbl);
				gridOuter.Children.Add(tblckDt);

				// This rule runs along the bottom of row 3, separating the heading from the table
				// body.
				Border aL = new Border();
				aL.BorderThickness = new Thickness(0, 0.25, 0, 0);
				aL.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
				aL.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				aL.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				aL.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
				Grid.SetRow(aL, row);
				Grid.SetColumn(aL, 0);
				Grid.SetColumnSpan(aL, 9);
				gridOuter.Children.Add(aL);
				string[] Planets = new string[3];
				Planets[0] = "jk";
				Planets[1] = "d";
				Planets[2] = "fo";
				// All 24 body rows are defined at once: three bands of eight rows each, namely a
				// time row, a column-heading row and six value rows. The body therefore fills rows
				// 4 to 27, and the grid has 28 rows in all.
				for (int i = 0; i < 24; i++) {
					dRow = new RowDefinition();
					gridOuter.RowDefinitions.Add(dRow);
				}
				// row moves to 4, the first body row. chk keeps the first row of the current band,
				// so each column can restart there and the vertical rules can span the band.
				row++;
				int chk = row;
				// The column-0 heading comes from segment 1 of the PanchHMS resource. It is placed
				// only once, in row 4 of the first band.
				tblckDt = new TextBlock();
				tblckDt.FontSize = SmallFontSize2;
				tblckDt.FontFamily = Fonts.TextFamily06;
				tblckDt.FontWeight = FontWeights.Bold;
				tblckDt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(tblckDt, row);
				Grid.SetColumn(tblckDt, 0);
				tblckDt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				tblckDt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				tblckDt.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1]; ;
				gridOuter.Children.Add(tblckDt);
				// A fresh SetClass replaces sc1 with fixed reference values. Its latitude is first
				// parsed as 00:00N and then overwritten by the page latitude, so only the date,
				// time, longitude, zone and place fields stay fixed.
				sc1 = new SetClass();
				sc1.DOB.StrToDtType("01/01/2001");
				sc1.TOB.StrToTmType("00:00:00");
				sc1.Latitude.StrToLatLongType("00:00N");
				sc1.Longitude.StrToLatLongType("82:30E");
				sc1.Zone.StrToLatLongType("82:30E");
				sc1.City = "Delhi";
				sc1.Country = "India";
				sc1.TCor = 0;
				sc1.Latitude.StrToLatLongType(Latitudes[RowPrintingNo]);
				// The reference set is made active before SetAstroData and
				// CallAscTableReportForPrint run, and it is still active when the method returns.
				GlobalFunction.ActiveSet = null;
				GlobalFunction.ActiveSet = sc1;
				Astronomy.SetAstroData();
				Dt1.StrToDtType(sc1.DOB.DateToStr());
				double[] Values1 = null;
				double[] Values2 = null;
				// Values1 and Values2 share the cursor t1. Values1 is read once per cell, at t1 =
				// 0, 6, 12 … 138. Values2 is read six times per cell, at t1 = 0 to 143. The arrays
				// must therefore hold at least 139 and 144 entries.
				p1.CallAscTableReportForPrint(Dt1, out Values1, out Values2);
				// j picks the band and i the data column from 1 to 8, giving 24 cells. Each cell
				// is eight rows tall and is written downward from chk.
				for (int j = 0; j < 3; j++) {
					for (int i = 1; i < 9; i++) {
						cCol = i;
						tblckDt = new TextBlock();
						tblckDt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
						Grid.SetRow(tblckDt, row);
						Grid.SetColumn(tblckDt, cCol);
						tblckDt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
						tblckDt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						// The cell's time row formats the Values1 entry into a string and parses
						// it into Tm1. Only Tm1.Hour is shown, followed by the first
						// TimeUnitLabels entry in a smaller font.
						string a4 = calcHelper.FormatMinuteSecondRounded(Values1[t1]);
						Tm1.StrToTmType(a4);
						Run TK = new Run(Tm1.Hour.ToString() + " ");
						TK.FontSize = CellFontSize;
						TK.FontWeight = FontWeights.Bold;
						TK.FontFamily = Fonts.TextFamily25;
						tblckDt.Inlines.Add(TK);
						TK = new Run();
						TK.Text = TimeUnitLabels[0]; ;
						TK.FontSize = SmallFontSize2;
						TK.FontWeight = FontWeights.Bold;
						TK.FontFamily = Fonts.TextFamily05;
						tblckDt.Inlines.Add(TK);
						gridOuter.Children.Add(tblckDt);
						// The time row gets a rule along both its top and bottom edges, each
						// spanning all nine columns.
						Border aL1 = new Border();
						aL1.BorderThickness = new Thickness(0, 0.25, 0, 0);
						aL1.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
						aL1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						aL1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
						aL1.VerticalAlignment = System.Windows.VerticalAlignment.Top;
						Grid.SetRow(aL1, row);
						Grid.SetColumn(aL1, 0);
						Grid.SetColumnSpan(aL1, 9);
						gridOuter.Children.Add(aL1);
						Border aB1 = new Border();
						aB1.BorderThickness = new Thickness(0, 0.25, 0, 0);
						aB1.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
						aB1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						aB1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
						aB1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
						Grid.SetRow(aB1, row);
						Grid.SetColumn(aB1, 0);
						Grid.SetColumnSpan(aB1, 9);
						gridOuter.Children.Add(aB1);
						// The next row is the column-heading row. For ChartType 0 it shows s and
						// colons with half-size superscript o and ' marks. For any other type it
						// shows the three Planets strings joined by colons, drawn one point below
						// SmallFontSize2.
						row++;
						if (ChartType == 0) {
							tblckDt = new TextBlock();
							tblckDt.FontSize = CellFontSize;
							tblckDt.FontFamily = Fonts.TextFamily25;
							tblckDt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
							Grid.SetRow(tblckDt, row);
							Grid.SetColumn(tblckDt, i);
							tblckDt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
							tblckDt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							TK = new Run("s  :  ");
							TK.BaselineAlignment = System.Windows.BaselineAlignment.Center;
							TK.FontSize = CellFontSize;
							TK.FontWeight = FontWeights.Bold;
							TK.FontFamily = Fonts.TextFamily25;
							tblckDt.Inlines.Add(TK);
							TK = new Run("o");
							TK.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
							TK.FontSize = CellFontSize * 0.5;
							TK.FontWeight = FontWeights.Bold;
							TK.FontFamily = Fonts.TextFamily25;
							tblckDt.Inlines.Add(TK);
							TK = new Run("  :  ");
							TK.BaselineAlignment = System.Windows.BaselineAlignment.Center;
							TK.FontSize = CellFontSize;
							TK.FontWeight = FontWeights.Bold;
							TK.FontFamily = Fonts.TextFamily25;
							tblckDt.Inlines.Add(TK);
							TK = new Run("'");
							TK.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
							TK.FontSize = CellFontSize * 0.5;
							TK.FontWeight = FontWeights.Bold;
							TK.FontFamily = Fonts.TextFamily25;
							tblckDt.Inlines.Add(TK);
							gridOuter.Children.Add(tblckDt);
						} else {
							tblckDt = new TextBlock();
							tblckDt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
							Grid.SetRow(tblckDt, row);
							Grid.SetColumn(tblckDt, i);
							tblckDt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
							tblckDt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							TK = new Run();
							TK.Text = Planets[0]; ;
							TK.FontSize = SmallFontSize2 - 1;
							TK.FontWeight = FontWeights.Bold;
							TK.FontFamily = Fonts.TextFamily06;
							tblckDt.Inlines.Add(TK);
							TK = new Run(" : ");
							TK.FontSize = CellFontSize - 1;
							TK.FontWeight = FontWeights.Bold;
							TK.FontFamily = Fonts.TextFamily25;
							tblckDt.Inlines.Add(TK);
							TK = new Run();
							TK.Text = Planets[1]; ;
							TK.FontSize = SmallFontSize2 - 1;
							TK.FontWeight = FontWeights.Bold;
							TK.FontFamily = Fonts.TextFamily06;
							tblckDt.Inlines.Add(TK);
							TK = new Run(" : ");
							TK.FontSize = CellFontSize - 1;
							TK.FontWeight = FontWeights.Bold;
							TK.FontFamily = Fonts.TextFamily25;
							tblckDt.Inlines.Add(TK);
							TK = new Run();
							TK.Text = Planets[2]; ;
							TK.FontSize = SmallFontSize2 - 1;
							TK.FontWeight = FontWeights.Bold;
							TK.FontFamily = Fonts.TextFamily06;
							tblckDt.Inlines.Add(TK);
							gridOuter.Children.Add(tblckDt);
						}
						// Six value rows follow. In column 1 only, column 0 also gets the labels
						// 00, 10, 20, 30, 40 and 50 (k * 10 as two digits), so each band is
						// labelled once.
						for (int k = 0; k < 6; k++) {
							row++;
							if (cCol == 1) {
								tblckDt = new TextBlock();
								tblckDt.FontSize = CellFontSize;
								tblckDt.FontFamily = Fonts.TextFamily25;
								tblckDt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
								Grid.SetRow(tblckDt, row);
								Grid.SetColumn(tblckDt, 0);
								tblckDt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
								tblckDt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
								tblckDt.Text = string.Format("{0:D2}", k * 10); ;
								gridOuter.Children.Add(tblckDt);
							}
							// Each value row consumes the next Values2 entry, so t1 advances
							// column by column. Band 0 column 1 uses entries 0 to 5, column 2 uses
							// 6 to 11, and band 2 column 8 ends at 143.
							a4 = calcHelper.FormatZodiacPosition(Values2[t1]);
							t1++;
							tblckDt = new TextBlock();
							tblckDt.FontSize = CellFontSize;
							tblckDt.FontFamily = Fonts.TextFamily25;
							tblckDt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							Grid.SetRow(tblckDt, row);
							Grid.SetColumn(tblckDt, cCol);
							tblckDt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
							tblckDt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							tblckDt.Text = a4;
							gridOuter.Children.Add(tblckDt);
						}
						// After a column is written, row is chk + 7, so the span row - chk + 1 is
						// 8. The rule on the right edge of column 0 then covers the whole band.
						if (cCol == 1) {
							Border aL2 = new Border();
							aL2.BorderThickness = new Thickness(0.25, 0, 0, 0);
							aL2.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
							aL2.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
							aL2.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
							Grid.SetRow(aL2, chk);
							Grid.SetColumn(aL2, 0);
							Grid.SetRowSpan(aL2, row - chk + 1);
							gridOuter.Children.Add(aL2);
						}
						Border aR = new Border();
						aR.BorderThickness = new Thickness(0.25, 0, 0, 0);
						aR.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						aR.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
						aR.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
						Grid.SetRow(aR, chk);
						Grid.SetColumn(aR, cCol);
						Grid.SetRowSpan(aR, row - chk + 1);
						gridOuter.Children.Add(aR);
						// Columns 1 to 7 rewind row to chk, so the next column starts at the top
						// of the band. After column 8, row stays at chk + 7, and the increment
						// below moves to the next band's first row: 12, then 20, then 28 after the
						// last band.
						if (cCol < 8)
							row = chk;
					}
					row++;
					chk = row;
				}
			}
			// A half-point rule across the top of row 2 frames the top of the latitude heading.
			Border aTL = new Border();
			aTL.BorderThickness = new Thickness(0, 0.5, 0, 0);
			aTL.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
			aTL.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			aTL.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			aTL.VerticalAlignment = System.Windows.VerticalAlignment.Top;
			Grid.SetRow(aTL, 2);
			Grid.SetColumn(aTL, 0);
			Grid.SetColumnSpan(aTL, 9);
			gridOuter.Children.Add(aTL);
			Border aM = new Border();
			aM.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
			aM.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
			aM.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			aM.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			aM.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
			Grid.SetRow(aM, row + 1);
			Grid.SetColumn(aM, 0);
			Grid.SetColumnSpan(aM, 9);
			gridOuter.Children.Add(aM);
			// The side rules are added only when BordersEnabled is false; otherwise aOL below
			// draws a full frame instead.
			if (!BordersEnabled) {
				Border aL1 = new Border();
				aL1.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
				aL1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				aL1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				aL1.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				Grid.SetRow(aL1, 2);
				Grid.SetColumn(aL1, 0);
				Grid.SetRowSpan(aL1, row + 1);
				gridOuter.Children.Add(aL1);
				Border aR1 = new Border();
				aR1.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
				aR1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				aR1.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				aR1.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				Grid.SetRow(aR1, 2);
				Grid.SetColumn(aR1, 14);
				Grid.SetRowSpan(aR1, row + 1);
				gridOuter.Children.Add(aR1);
			}
			// aOL always wraps the grid. It draws an outer frame only when BordersEnabled is set; otherwise
			// the side rules above are used.
			Border aOL = new Border();
			if (BordersEnabled) {
				aOL.BorderThickness = new Thickness(1, 1, 1, 1);
				aOL.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				aOL.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
			}
			gCol = 9;
			// More rules come from helpers, which receive the grid by ref together with the final
			// row value (28 after the bands) and gCol + 1 = 10.
			AddVerticalRules(ref gridOuter, 4, row + 1, gCol);
			AddRowRules(ref gridOuter, new int[] { 1, 2, 3 }, (gCol + 1), 3);
			AddRangeRowRules(ref gridOuter, 5, (gCol + 1), row);
			AddVerticalRulesAt(ref gridOuter, 3, new int[] { 17, 20, 23 }, 1);
			// The nesting runs gridOuter inside aOL, aOL inside the Viewbox, the Viewbox in
			// grdPage's single cell, and grdPage on Page.
			aOL.Child = gridOuter;
			vbx1.Child = aOL;
			grdPage.Children.Add(vbx1);
            Page.Children.Add(grdPage);
			// The ayanamsa index saved before the calculation is restored only here, at the end.
			GlobalFunction.OptAyanamsaIndex = aya;
		}
	}
}
