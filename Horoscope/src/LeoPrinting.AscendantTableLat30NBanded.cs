/*
 * Builds one printed page with an ascendant table for latitude 30:00N. The page has a title, a
 * subtitle with the latitude and a list of places, and three bands of eight hourly columns. Each
 * band has a header row of hours, a unit row and six ten-minute rows of values. BuildChartLayout
 * starts a page, derives scale factors and font sizes, builds a nine-column WPF Grid and fills it
 * from the two arrays returned by Panchang.CallAscTableReportForPrint. It then nests the grid in a
 * Border, a Viewbox and an outer Grid that is appended to Page. It sets
 * GlobalFunction.OptAyanamsaIndex to 7 and replaces GlobalFunction.ActiveSet before computing,
 * restores only the ayanamsa index at the end, and leaves ActiveSet pointing at the set built
 * here.
 */
namespace Horoscope
{
	using DallaRa;

	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Media;

	public sealed partial class LeoPrinting : UserControl
	{
        #region Graph creation befor print
        /// <summary>
		/// For creating tabular graph
		/// </summary>
		private void BuildChartLayout(double t, double l, double r, double b, double w, double h)
		{
			// The first parameter gives the unscaled left offset, r is scaled into the top offset,
			// and l and b are used unscaled as the right and bottom margins; w and h size both
			// grids.
			double unscaledLeft = t;
			double rightMargin = l;
			double bottomMargin = b;
			// StartPage runs before any scaling or layout; the finished outer grid is appended to
			// Page only as the last layout step.
			StartPage();

			BaseOffset = 0;
			// ComputeScale receives the page size before any value is scaled below.
			ComputeScale(w, h);
			double scaledLeft = ScaleHorizontal(unscaledLeft);
			double scaledTop = ScaleVertical(r);
			double fontScale = ScaleX;
			// fontScale is the smaller of ScaleX and RowScale; for example, ScaleX 1.2 with
			// RowScale 0.9 gives 0.9.
			if (ScaleX > RowScale)
				fontScale = RowScale;

			// Chart types 0 and 11 use their own font scaling; all other types use the other set
			// of sizes. fontScale caps the scale at RowScale so text cannot grow larger than the rows.
			if (ChartType != 0 && ChartType != 11)
			{
				// Each size is (base + offset + Padding) times fontScale, truncated by the int
				// cast; for example, BaseSize 8, Padding 0 and fontScale 0.9 give SmallFontSize2 =
				// (int)(13 × 0.9) = 11.
				SmallFontSize2 = (int)((BaseSize + 5 + Padding) * fontScale);
				TitleFontSize = (int)((TitleFontBase + 2 + Padding) * fontScale);
				TitleFontSize2 = (int)((SubtitleSize + 1 + Padding) * fontScale);
				CellFontSize = (int)((BaseSize + 1 + Padding) * fontScale);
			}
			else
			{
				// In this branch the small and cell sizes share BaseSize + 3, and the second title
				// size is built from BaseSize instead of SubtitleSize.
				SmallFontSize2 = (int)((BaseSize + 3 + Padding) * fontScale);
				TitleFontSize = (int)((TitleFontBase + 2 + Padding) * fontScale);
				TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
				CellFontSize = (int)((BaseSize + 3 + Padding) * fontScale);
			}

			//Adding Graph Structure container to PPC Surface
			CalculationHelpers formatter = new CalculationHelpers();
			// f1 is the table grid, sized to the same w × h box, scaled by WidthScale and
			// HeightScale, as the outer grid f2.
			Grid f1 = new Grid();
			f1.Width = w * WidthScale;
			f1.Height = h * HeightScale;

			// Column 0 (40 × ScaleX) holds the minute labels, and columns 1 to 8 (75 × ScaleX
			// each) hold one hour per band; at ScaleX 1 the total width is 40 + 8 × 75 = 640.
			ColumnDefinition defn = new ColumnDefinition();
			defn.Width = new System.Windows.GridLength(40 * ScaleX);
			f1.ColumnDefinitions.Add(defn);
			defn = new ColumnDefinition();
			defn.Width = new System.Windows.GridLength(75 * ScaleX);
			f1.ColumnDefinitions.Add(defn);
			defn = new ColumnDefinition();
			defn.Width = new System.Windows.GridLength(75 * ScaleX);
			f1.ColumnDefinitions.Add(defn);
			defn = new ColumnDefinition();
			defn.Width = new System.Windows.GridLength(75 * ScaleX);
			f1.ColumnDefinitions.Add(defn);
			defn = new ColumnDefinition();
			defn.Width = new System.Windows.GridLength(75 * ScaleX);
			f1.ColumnDefinitions.Add(defn);
			defn = new ColumnDefinition();
			defn.Width = new System.Windows.GridLength(75 * ScaleX);
			f1.ColumnDefinitions.Add(defn);
			defn = new ColumnDefinition();
			defn.Width = new System.Windows.GridLength(75 * ScaleX);
			f1.ColumnDefinitions.Add(defn);
			defn = new ColumnDefinition();
			defn.Width = new System.Windows.GridLength(75 * ScaleX);
			f1.ColumnDefinitions.Add(defn);
			defn = new ColumnDefinition();
			defn.Width = new System.Windows.GridLength(75 * ScaleX);
			f1.ColumnDefinitions.Add(defn);

			TextBlock hd1;

			// r1 tracks the grid row being written; starting at -1 makes the first increment land
			// on row 0.
			int r1 = -1;
			Grid f2 = new Grid();
			f2.RowDefinitions.Add(new RowDefinition());
			f2.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox v = new Viewbox();
			// Only f2 carries the page offsets; f1 is placed inside it through the Viewbox.
			f2.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
			f2.Width = w * WidthScale;
			f2.Height = h * HeightScale;
			f2.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(v, 0);
			Grid.SetColumn(v, 0);
			v.HorizontalAlignment = HorizontalAlignment.Left;
			// Stretch.Fill lets the Viewbox scale its content to fill the space, without keeping
			// the aspect ratio.
			v.Stretch = Stretch.Fill;

			// Latitudes and dirs are parallel one-entry arrays: dirs[o] is printed in the
			// subtitle, and Latitudes[o] sets both the direction word and the latitude of the
			// computed table, so the o loop runs once.
			Latitudes = new string[] { "30:00N" };
			string[] dirs = { "30:00" };
			int cx;
			string tstr = "";
			string[] tstrar;
            string[] timg;

			Border brdr;

			// Chart type 0 takes the English title and place list; every other type takes the
			// alternative strings.
			if (ChartType == 0)
			{
                tstr = "Ascendent Table- Based on Sidereal Time";
                tstrar = new string[] { "(Saharanpur 29:58, Hissar 29:10, Dehradun 30:19, Ambala 30:23)" };
                // An empty timg entry skips the separator segment of the subtitle.
                timg = new string[] { "" };
			}
			else
			{
                tstr = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
				tstrar = new string[] { "¼lgkjuiqj 29%58] fglkj 29%10] nsgjknwu 30%19] vEckyk 30%23½" };
                timg = new string[] { "" };
			}

			// These three labels fill the unit row for every chart type other than 0.
			string[] labels = { "jk", "d", "fo" };
			// Rows 0 and 1 hold the main title, which spans both rows and all nine columns.
			f1.RowDefinitions.Add(new RowDefinition());
			r1++;
			f1.RowDefinitions.Add(new RowDefinition());
			r1++;
			//Adding title to stack panel
			hd1 = new TextBlock();
			// The main title uses TitleFontSize; every other text uses the smaller sizes derived
			// above.
			hd1.FontSize = TitleFontSize; hd1.FontFamily = Fonts.TextFamily08; hd1.FontWeight = FontWeights.Bold;
			hd1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(hd1, r1 - 1); Grid.SetRowSpan(hd1, (2));
			Grid.SetColumn(hd1, 0); Grid.SetColumnSpan(hd1, 9);
			hd1.HorizontalAlignment = HorizontalAlignment.Center;
			hd1.VerticalAlignment = VerticalAlignment.Center;
			hd1.Text = tstr;
			f1.Children.Add(hd1);


			// arrAyns and arrAys stay null until the report call fills them through out
			// parameters.
			double[] arrAyns = null;

			DallaRa.Panchang pnch = new Panchang();
			DtType udt = new DtType();
			SetClass lp = new SetClass();

			if (Astronomy == null)
			{
				// Astronomy is created only when the field is still null, so later calls reuse the
				// same instance.
				Astronomy = new DallaRa.Astronomy();
			}
			// ut is reused for every column header to parse the formatted time and read its hour.
			TmType ut = new TmType();

            string tg = null;
			int vl2;
			double[] arrAys = null;

			System.Windows.Documents.Run ro;
            // The global ayanamsa option is saved in ok and forced to 7 while the table is
            // computed; it is put back as the final statement.
            byte ok = GlobalFunction.OptAyanamsaIndex;

            GlobalFunction.OptAyanamsaIndex = 7;

			for (int o = 0; o < 1; o++)
			{
				// Rows 2 and 3 get a fixed height of 16 × RowScale and carry the subtitle; all
				// other rows keep the default star height and share the remaining space.
				f1.RowDefinitions.Add(new RowDefinition());
				r1++;
				f1.RowDefinitions[r1].Height = new GridLength(16 * RowScale);
				f1.RowDefinitions.Add(new RowDefinition());
				r1++;
				f1.RowDefinitions[r1].Height = new GridLength(16 * RowScale);
                //Adding title to stack panel
                hd1 = new TextBlock();
				hd1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(hd1, r1 - 1); Grid.SetRowSpan(hd1, (2));
				Grid.SetColumn(hd1, 0); Grid.SetColumnSpan(hd1, 9);
				hd1.HorizontalAlignment = HorizontalAlignment.Center;
				hd1.VerticalAlignment = VerticalAlignment.Center;
                ro = new System.Windows.Documents.Run();
                // Segment 7 of the expanded lBirthDetails resource starts the subtitle; the
                // latitude text and the direction word follow it.
                ro.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                ro.FontFamily = Fonts.TextFamily11; ro.FontSize = TitleFontSize2; ro.FontWeight = FontWeights.Bold;
				hd1.Inlines.Add(ro);
				ro = new System.Windows.Documents.Run(" " + dirs[o] + " ");
				ro.FontFamily = Fonts.TextFamily25;
                // Chart types other than 0 and 11 print the latitude text 4 points smaller than
                // the rest of the subtitle.
                if (ChartType == 0 || ChartType == 11)
                    ro.FontSize = TitleFontSize2;
                else
                    ro.FontSize = TitleFontSize2 - 4;
                ro.FontWeight = FontWeights.Bold;
				hd1.Inlines.Add(ro);
                ro = new System.Windows.Documents.Run();
				// The direction word comes from the latitude this table is computed for.
				lp.Latitude.StrToLatLongType(Latitudes[o]);
				// GlobalFunction.DirectionLbl turns the parsed latitude direction into an index
				// into the expanded DirectionLabelsFullNm list.
				ro.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(lp.Latitude.Direction)];
				ro.FontFamily = Fonts.TextFamily11; ro.FontSize = TitleFontSize2; ro.FontWeight = FontWeights.Bold;
				hd1.Inlines.Add(ro);
                if (timg[o] != "")
                {
                    ro = new System.Windows.Documents.Run();
                    ro.Text = separatorText + " " + timg[o];
                    ro.FontFamily = Fonts.TextFamily11; ro.FontSize = TitleFontSize2; ro.FontWeight = FontWeights.Bold;
                    hd1.Inlines.Add(ro);
                }
                // The place list is appended with a size that depends on the chart type: one below
                // SmallFontSize2 for types 0 and 11, one above for the others.
                if (tstrar[o] != "")
                {
                    ro = new System.Windows.Documents.Run();
                    ro.Text = " " + tstrar[o];
                    ro.FontFamily = Fonts.TextFamily11;
                    if (ChartType == 0 || ChartType == 11)
                        ro.FontSize = SmallFontSize2 - 1;
                    else
                        ro.FontSize = SmallFontSize2 + 1;
                    hd1.Inlines.Add(ro);
                }
				f1.Children.Add(hd1);
				// A thin rule along the bottom of row 3 closes the subtitle.
				brdr = new Border(); brdr.BorderThickness = new Thickness(0, .25, 0, 0); brdr.CornerRadius = new CornerRadius(BorderRadius);
				brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				brdr.HorizontalAlignment = HorizontalAlignment.Stretch;
				brdr.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(brdr, r1); Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 9);
				f1.Children.Add(brdr);


				// 24 rows = 3 bands × 8 rows (a header row, a unit row and six ten-minute rows),
				// which become rows 4 to 27.
				for (int j32 = 0; j32 < 24; j32++)
				{
					f1.RowDefinitions.Add(new RowDefinition());
				}
				r1++;
				// gs1 marks the header row of the current band; each column writes downward from
				// it, and r1 is rewound to it between columns.
				int gs1 = r1;

				hd1 = new TextBlock();
				hd1.FontSize = SmallFontSize2; hd1.FontFamily = Fonts.TextFamily06; hd1.FontWeight = FontWeights.Bold;
				hd1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(hd1, r1); Grid.SetColumn(hd1, 0);
				hd1.HorizontalAlignment = HorizontalAlignment.Center;
				hd1.VerticalAlignment = VerticalAlignment.Center;
				// The corner cell of the first header row shows segment 1 of the expanded PanchHMS
				// resource.
				hd1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
				f1.Children.Add(hd1);

				// A new SetClass with fixed default date, time, place and zone is built, and its
				// latitude is then overwritten from Latitudes[o].
				lp = new SetClass();
                lp.DOB.StrToDtType("01/01/2001");
                lp.TOB.StrToTmType("00:00:00");
                lp.Latitude.StrToLatLongType("00:00N");
                lp.Longitude.StrToLatLongType("82:30E");
                lp.Zone.StrToLatLongType("82:30E");
                lp.City = "Delhi";
                lp.Country = "India";
                lp.TCor = 0.0;

                lp.Latitude.StrToLatLongType(Latitudes[o]);
				// ActiveSet is cleared and then set to this set before SetAstroData and the report
				// call run, and udt copies the set's date for that call.
				GlobalFunction.ActiveSet = null;
				GlobalFunction.ActiveSet = lp;
				Astronomy.SetAstroData();
				udt.StrToDtType(lp.DOB.DateToStr());

				// arrAys feeds the hour in each column header and arrAyns feeds the cell values;
				// vl2 reads 3 × 8 × 6 = 144 entries of arrAyns.
				pnch.CallAscTableReportForPrint(udt, out arrAys, out arrAyns);

				// vl2 grows by one per value row, so at each header it equals 6 × (band × 8 +
				// column − 1); for example, band 1, column 3 reads arrAys[60] for its header and
				// arrAyns[60] to [65] below it.
				vl2 = 0;
				for (int oj35 = 0; oj35 < 3; oj35++)
				{
					for (int j32 = 1; j32 < 9; j32++)
					{
						cx = j32;
						hd1 = new TextBlock();
						hd1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
						Grid.SetRow(hd1, r1); Grid.SetColumn(hd1, cx);
						hd1.HorizontalAlignment = HorizontalAlignment.Center;
						hd1.VerticalAlignment = VerticalAlignment.Center;

						// The value is formatted with FormatMinuteSecondRounded and parsed back
						// into a time; only its Hour is shown, followed by the first time unit
						// label.
						tstr = formatter.FormatMinuteSecondRounded(arrAys[vl2]);
						ut.StrToTmType(tstr);
						ro = new System.Windows.Documents.Run(ut.Hour.ToString() + " ");
						ro.FontSize = CellFontSize; ro.FontWeight = FontWeights.Bold; ro.FontFamily = Fonts.TextFamily25;
						hd1.Inlines.Add(ro);
						ro = new System.Windows.Documents.Run();
						ro.Text = TimeUnitLabels[0];
						ro.FontSize = SmallFontSize2; ro.FontWeight = FontWeights.Bold; ro.FontFamily = Fonts.TextFamily05;
						hd1.Inlines.Add(ro);
						f1.Children.Add(hd1);

						// Thin rules at the top and bottom of the header row span all nine
						// columns.
						brdr = new Border(); brdr.BorderThickness = new Thickness(0, .25, 0, 0); brdr.CornerRadius = new CornerRadius(BorderRadius);
						brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						brdr.HorizontalAlignment = HorizontalAlignment.Stretch;
						brdr.VerticalAlignment = VerticalAlignment.Top;
						Grid.SetRow(brdr, r1); Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 9);
						f1.Children.Add(brdr);
						brdr = new Border(); brdr.BorderThickness = new Thickness(0, .25, 0, 0); brdr.CornerRadius = new CornerRadius(BorderRadius);
						brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						brdr.HorizontalAlignment = HorizontalAlignment.Stretch;
						brdr.VerticalAlignment = VerticalAlignment.Bottom;
						Grid.SetRow(brdr, r1); Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 9);
						f1.Children.Add(brdr);
						// r1 moves from the header row to the band's unit row.
						r1++;
                        // Only chart type 0 shows the symbol unit row with two half-size
                        // superscript marks; every other type, including 11, joins the three
                        // labels with colons.
                        if (ChartType == 0)
                        {
                            //Adding title to stack panel
                            
                            hd1 = new TextBlock();
                            hd1.FontSize = CellFontSize; hd1.FontFamily = Fonts.TextFamily25;
                            hd1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(hd1, r1); Grid.SetColumn(hd1, cx);
                            hd1.HorizontalAlignment = HorizontalAlignment.Center;
                            hd1.VerticalAlignment = VerticalAlignment.Center;
                            ro = new System.Windows.Documents.Run("s  :  ");
                            ro.BaselineAlignment = BaselineAlignment.Center;
                            ro.FontSize = CellFontSize;
                            ro.FontWeight = FontWeights.Bold;
                            ro.FontFamily = Fonts.TextFamily25;
                            hd1.Inlines.Add(ro);
                            ro = new System.Windows.Documents.Run("o");
                            ro.BaselineAlignment = BaselineAlignment.Superscript;
                            ro.FontSize = CellFontSize * .5;
                            ro.FontWeight = FontWeights.Bold;
                            ro.FontFamily = Fonts.TextFamily25;
                            hd1.Inlines.Add(ro);
                            ro = new System.Windows.Documents.Run("  :  ");
                            ro.BaselineAlignment = BaselineAlignment.Center;
                            ro.FontSize = CellFontSize;
                            ro.FontWeight = FontWeights.Bold;
                            ro.FontFamily = Fonts.TextFamily25;
                            hd1.Inlines.Add(ro);
                            ro = new System.Windows.Documents.Run("'");
                            ro.BaselineAlignment = BaselineAlignment.Superscript;
                            ro.FontSize = CellFontSize * .5;
                            ro.FontWeight = FontWeights.Bold;
                            ro.FontFamily = Fonts.TextFamily25;
                            hd1.Inlines.Add(ro);
                            f1.Children.Add(hd1);
                        }
                        else
                        {
                            //Adding title to stack panel
                            hd1 = new TextBlock();
                            hd1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(hd1, r1); Grid.SetColumn(hd1, cx);
                            hd1.HorizontalAlignment = HorizontalAlignment.Center;
                            hd1.VerticalAlignment = VerticalAlignment.Center;
                            ro = new System.Windows.Documents.Run();
                            ro.Text = labels[0];
                            ro.FontSize = SmallFontSize2 - 1; ro.FontWeight = FontWeights.Bold; ro.FontFamily = Fonts.TextFamily06;
                            hd1.Inlines.Add(ro);
                            ro = new System.Windows.Documents.Run(" : "); 
                            ro.FontSize = CellFontSize - 1; ro.FontWeight = FontWeights.Bold; ro.FontFamily = Fonts.TextFamily25;
                            hd1.Inlines.Add(ro);
                            ro = new System.Windows.Documents.Run();
                            ro.Text = labels[1];
                            ro.FontSize = SmallFontSize2 - 1; ro.FontWeight = FontWeights.Bold; ro.FontFamily = Fonts.TextFamily06;
                            hd1.Inlines.Add(ro);
                            ro = new System.Windows.Documents.Run(" : "); 
                            ro.FontSize = CellFontSize - 1; ro.FontWeight = FontWeights.Bold; ro.FontFamily = Fonts.TextFamily25;
                            hd1.Inlines.Add(ro);
                            ro = new System.Windows.Documents.Run();
                            ro.Text = labels[2];
                            ro.FontSize = SmallFontSize2 - 1; ro.FontWeight = FontWeights.Bold; ro.FontFamily = Fonts.TextFamily06;
                            hd1.Inlines.Add(ro);
                            f1.Children.Add(hd1);
                        }

						
						// Six value rows follow the unit row, one for each ten-minute step of the
						// hour.
						for (int l1 = 0; l1 < 6; l1++)
						{
							r1++;
							// Minute labels in column 0 are written only while column 1 is filled,
							// so each band gets them once: 00, 10, 20, 30, 40, 50.
							if (cx == 1)
							{
								hd1 = new TextBlock();
								hd1.FontSize = CellFontSize; hd1.FontFamily = Fonts.TextFamily25; 
								hd1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
								Grid.SetRow(hd1, r1); Grid.SetColumn(hd1, 0);
								hd1.HorizontalAlignment = HorizontalAlignment.Center;
								hd1.VerticalAlignment = VerticalAlignment.Center;
                                hd1.Text = string.Format("{0:D2}", l1 * 10);
                                f1.Children.Add(hd1);
							}
							tg = formatter.FormatZodiacPosition(arrAyns[vl2]);
							vl2++;
							hd1 = new TextBlock();
							hd1.FontSize = CellFontSize; hd1.FontFamily = Fonts.TextFamily25; 
							hd1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							Grid.SetRow(hd1, r1); Grid.SetColumn(hd1, cx);
							hd1.HorizontalAlignment = HorizontalAlignment.Center;
							hd1.VerticalAlignment = VerticalAlignment.Center;
							hd1.Text = tg;
							f1.Children.Add(hd1);

						}
						//Column decoration
						if (cx == 1)
						{
							// After the six rows r1 is gs1 + 7, so each vertical rule spans the
							// band's eight rows (r1 − gs1 + 1 = 8); column 1 also draws the rule
							// on the right of column 0.
							brdr = new Border(); brdr.BorderThickness = new Thickness(.25, 0, 0, 0);
							brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
							brdr.HorizontalAlignment = HorizontalAlignment.Right;
							brdr.VerticalAlignment = VerticalAlignment.Stretch;
							Grid.SetRow(brdr, gs1); Grid.SetColumn(brdr, 0); Grid.SetRowSpan(brdr, r1 - gs1 + 1);
							f1.Children.Add(brdr);
						}
						brdr = new Border(); brdr.BorderThickness = new Thickness(.25, 0, 0, 0);
						brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						brdr.HorizontalAlignment = HorizontalAlignment.Right;
						brdr.VerticalAlignment = VerticalAlignment.Stretch;
						Grid.SetRow(brdr, gs1); Grid.SetColumn(brdr, cx); Grid.SetRowSpan(brdr, r1 - gs1 + 1);

						f1.Children.Add(brdr);
						// Columns 1 to 7 rewind r1 to the header row so the next column fills the
						// same rows; after column 8, r1 stays on the last value row.
						if (cx < 8)
							r1 = gs1;
					}
					// Stepping past the last value row starts the next band; for example, band 0
					// covers rows 4 to 11 and band 1 begins at row 12.
					r1++;
					gs1 = r1;
				}
			}

			//Horizontal border
			brdr = new Border(); brdr.BorderThickness = new Thickness(0, .5, 0, 0); brdr.CornerRadius = new CornerRadius(BorderRadius);
			brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			brdr.HorizontalAlignment = HorizontalAlignment.Stretch;
			brdr.VerticalAlignment = VerticalAlignment.Top;
			// Row 2 is the first subtitle row, so this rule on its top edge separates the title
			// from the subtitle.
			Grid.SetRow(brdr, 2); Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 9);
			f1.Children.Add(brdr);
			brdr = new Border(); brdr.BorderThickness = new Thickness(0, .5, 0, .5); brdr.CornerRadius = new CornerRadius(BorderRadius);
			brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			brdr.HorizontalAlignment = HorizontalAlignment.Stretch;
			brdr.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(brdr, r1 + 1); Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 9);
			f1.Children.Add(brdr);

			//Vertical border
			if (!BordersEnabled)
			{
				// When BordersEnabled is false, thin left and right rules starting at row 2 stand
				// in for a frame; when it is true, bf1 gets a full one-unit frame instead.
				brdr = new Border(); brdr.BorderThickness = new Thickness(.5, 0, .5, 0);
				brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				brdr.HorizontalAlignment = HorizontalAlignment.Left;
				brdr.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brdr, 2); Grid.SetColumn(brdr, 0); Grid.SetRowSpan(brdr, r1 + 1);
				f1.Children.Add(brdr);
				brdr = new Border(); brdr.BorderThickness = new Thickness(.5, 0, .5, 0);
				brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				brdr.HorizontalAlignment = HorizontalAlignment.Right;
				brdr.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brdr, 2); Grid.SetColumn(brdr, 14); Grid.SetRowSpan(brdr, r1 + 1);
				f1.Children.Add(brdr);
			}

			Border bf1 = new Border();
			if (BordersEnabled)
			{
				bf1.BorderThickness = new Thickness(1, 1, 1, 1);
				bf1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				bf1.CornerRadius = new CornerRadius(BorderRadius);
			}

			// mx1 is the column count, 9; it and r1 are passed to the helper calls that add
			// further rules to the grid.
			int mx1 = 9;
			AddVerticalRules(ref f1, 4, r1 + 1, mx1);
			AddRowRules(ref f1, new int[] { 1, 2, 3 }, mx1 + 1, 3);
			AddRangeRowRules(ref f1, 5, mx1 + 1, r1);
			AddVerticalRulesAt(ref f1, 3, new int[] { 17, 20, 23 }, 1);
			// Nesting order is table grid f1 inside frame bf1, inside Viewbox v, inside the
			// positioned outer grid f2, which is then appended to Page.
			bf1.Child = f1;
			v.Child = bf1;
			f2.Children.Add(v);
			Page.Children.Add(f2);
			// Restores the ayanamsa option saved before the table was computed.
			GlobalFunction.OptAyanamsaIndex = ok;
		}
        #endregion
	}
}
