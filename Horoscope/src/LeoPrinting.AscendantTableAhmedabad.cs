/*
 * Builds one printable page that holds an ascendant table for a single latitude, 23:03N, labelled
 * Ahmedabad, and appends it to Page. BuildChartLayout2 scales margins and font sizes to the print
 * area and lays out a seven-column WPF grid. The grid has a title, a place header and a 32-row
 * data block, filled as six columns of four hours, each hour with six ten-minute rows. The values
 * come from Panchang.CallAscTableReportForPrint, called after a fixed SetClass becomes
 * GlobalFunction.ActiveSet and Astronomy.SetAstroData runs. The global ayanamsa index is switched
 * for that calculation and put back at the end, and ChartType chooses the title strings, font
 * sizes and unit labels.
 */
using System.Data;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Media;
using System.ComponentModel.Design.Serialization;
using DallaRa;



namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPrinting.xaml
	/// </summary>
	public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// By how they are used, blPr and tpPr are the left and top margins and pass through
		/// ScaleHorizontal and ScaleVertical. brPr and btPr are the right and bottom margins, and
		/// wPr and hPr the print-area size that drives ComputeScale and the grid size. The page is
		/// built in one pass: each row is added before any element that points at its index, and
		/// every element ends up nested in grid1, a border, a Viewbox and prPage.
		/// </summary>
		private void BuildChartLayout2(double blPr, double brPr, double tpPr, 
			double btPr, double wPr, double hPr)
		{
            double bp=blPr;
            double tp = tpPr;
            double bt = btPr;

            // StartPage runs and BaseOffset is reset before ComputeScale, so ScaleHorizontal,
            // ScaleVertical, ScaleX and ScaleY are read only after the scale for this wPr and hPr
            // is in place.
            StartPage();
            BaseOffset = 0;
            ComputeScale(wPr, hPr);

            double ML = ScaleHorizontal(bp);
            double MT = ScaleVertical(tp);
            // The smaller of the two scale factors drives all font sizes, so text fits both
            // dimensions. For example, ScaleX 1.2 and ScaleY 0.9 give 0.9.
            double scFact = ScaleX;
            if (ScaleX > ScaleY) scFact = ScaleY;

            // ChartType 0 and 11 take the second set of sizes and every other type the first. The
            // casts to int truncate. For example, BaseSize 10, Padding 0 and scFact 0.9 give
            // CellFontSize (10+3)*0.9 = 11.7, stored as 11, for types 0 and 11, and (10+1)*0.9 =
            // 9.9, stored as 9, for the rest.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * scFact);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scFact);
                TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * scFact);
                CellFontSize = (int)((BaseSize + 1 + Padding) * scFact);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * scFact);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scFact);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scFact);
                CellFontSize = (int)((BaseSize + 3 + Padding) * scFact);
            }

            // bP is used only to format the calculated values: FormatMinuteSecondRounded for the
            // hour labels and FormatZodiacPosition for the table cells.
            CalculationHelpers bP = new CalculationHelpers();

            // Set Default Grid

            System.Windows.Controls.Grid grid1 = new System.Windows.Controls.Grid();
            // The grid takes the same scaled size as prPage, so the Viewbox starts from content
            // that already matches its container.
            grid1.Width = wPr * WidthScale;
            grid1.Height = hPr * HeightScale;
            // Set Default 7 Col

            System.Windows.Controls.ColumnDefinition objCol = new System.Windows.Controls.ColumnDefinition();
            // Column 0 (40 units) holds the ten-minute labels. Columns 1–6 (100 units each) hold
            // one group of four hours each. All widths scale with ScaleX.
            objCol.Width = new System.Windows.GridLength(40 * ScaleX);
            grid1.ColumnDefinitions.Add(objCol);

            objCol = new System.Windows.Controls.ColumnDefinition();
            objCol.Width = new System.Windows.GridLength(100 * ScaleX);
            grid1.ColumnDefinitions.Add(objCol);
            objCol = new System.Windows.Controls.ColumnDefinition();
            objCol.Width = new System.Windows.GridLength(100 * ScaleX);
            grid1.ColumnDefinitions.Add(objCol);
            objCol = new System.Windows.Controls.ColumnDefinition();
            objCol.Width = new System.Windows.GridLength(100 * ScaleX);
            grid1.ColumnDefinitions.Add(objCol);
            objCol = new System.Windows.Controls.ColumnDefinition();
            objCol.Width = new System.Windows.GridLength(100 * ScaleX);
            grid1.ColumnDefinitions.Add(objCol);
            objCol = new System.Windows.Controls.ColumnDefinition();
            objCol.Width = new System.Windows.GridLength(100 * ScaleX);
            grid1.ColumnDefinitions.Add(objCol);
            objCol = new System.Windows.Controls.ColumnDefinition();
            objCol.Width = new System.Windows.GridLength(100 * ScaleX);
            grid1.ColumnDefinitions.Add(objCol);

            TextBlock objTxt;
            System.Windows.Controls.Border objBor;
            // i tracks the index of the row being filled. Each RowDefinitions.Add is followed by i
            // += 1, so after the two title rows i is 1, and after the two header rows it is 3.
            int i=-1;

            // Define Chart

            Grid prPage = new Grid();
            prPage.RowDefinitions.Add(new RowDefinition());
            prPage.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox vbar = new Viewbox();
            // Left and top margins go through ScaleHorizontal and ScaleVertical. Right and bottom use the raw values.
            prPage.Margin = new Thickness(ML, MT, brPr, bt);
            prPage.Width = wPr * WidthScale;
            prPage.Height = hPr * HeightScale;
            prPage.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(vbar, 0);
            Grid.SetColumn(vbar, 0);
            vbar.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill scales the table to fill prPage in both directions on its own terms, so
            // width and height can stretch by different amounts.
            vbar.Stretch = System.Windows.Media.Stretch.Fill;

            // Latitudes, strV, strE and strg each hold one entry, and the k1 loop below indexes
            // all four with the same k1.
            Latitudes = new[] { "23:03N" };

            string[] strV,strE,strg;
            strV = new[] { "23:03" };
            // iV holds the grid column, 1 to 6, of the four-hour group being filled. It is set
            // from j and used for column placement and the column-0 checks.
            int iV=0;
            string Tmp = "";

            // ChartType 0 takes the English title and note. Every other ChartType, 11 included,
            // takes the second set of title, note and place strings.
            if (ChartType == 0)
            {
                Tmp = "Ascendent Table- Based on Sidereal Time";
                strE = new[] { "(Hugali 22:54, Jamshedpur 22:47)" };
                strg = new[] { "Ahmedabad" };
            }
            else
            {
                Tmp = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                strE = new[] {"¼gqxyh 22%54] te'ksniqj 22%47½"};
                strg = new[] { "vgenkckn" };
            }

            // Two rows with default star height are added for the title, which spans both of them
            // and all seven columns.
            grid1.RowDefinitions.Add(new RowDefinition());
            i+=1;
            grid1.RowDefinitions.Add(new RowDefinition());
            i+=1;

            objTxt = new TextBlock();
            objTxt.FontSize = TitleFontSize;
            objTxt.FontFamily = Fonts.TextFamily08;
            objTxt.FontWeight = FontWeights.Bold;
            objTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(objTxt, i - 1);
            Grid.SetRowSpan(objTxt, 2);
            Grid.SetColumn(objTxt, 0);
            Grid.SetColumnSpan(objTxt, 7);
            objTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            objTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            objTxt.Text = Tmp;
            grid1.Children.Add(objTxt);
            // lR will hold the first row of the 32-row data block. Each of the six columns rewinds
            // i to it so that all columns fill the same rows.
            var lR = 0;

            Panchang objSur = new Panchang();
       
            DtType TDT = new DtType();
            SetClass ST = new SetClass();
            // Astronomy is created only when it is still null, so a later call reuses the instance
            // that already exists.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            TmType TT = new TmType();

            double[] Lng = null, Bet = null;
            // The current ayanamsa index is saved in BkAy and replaced with 7 for the table
            // calculation. The last line of the method writes BkAy back, so callers see the same
            // global setting once the method returns.
            byte BkAy = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;
			// Latitudes and its companion arrays hold one entry each, so this loop runs once, with
			// k1 = 0.
			for (int k1=0;k1<1;k1++)
			{
                grid1.RowDefinitions.Add(new RowDefinition());
                i+=1;
				// The two header rows get a fixed height of 16*ScaleY. Rows added without a height
				// keep the default star size and share the rest of the grid height equally.
				grid1.RowDefinitions[i].Height = new GridLength(16*ScaleY);
                grid1.RowDefinitions.Add(new RowDefinition());
                i+=1;
				grid1.RowDefinitions[i].Height = new GridLength(16*ScaleY);

                objTxt = new TextBlock();
                objTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(objTxt, i - 1);
                Grid.SetRowSpan(objTxt, 2);
                Grid.SetColumn(objTxt, 0);
                Grid.SetColumnSpan(objTxt, 7);
                objTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                objTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				
				// The header line is assembled from separate runs: a label taken from segment 7 of
				// the lBirthDetails template, the latitude value, the direction name, then the
				// place and the note. Each run carries its own font family and size.
				Run arvm=new System.Windows.Documents.Run();
                arvm.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                arvm.FontFamily = Fonts.TextFamily11;
                arvm.FontSize = TitleFontSize2;
                arvm.FontWeight = FontWeights.Bold;
				objTxt.Inlines.Add(arvm);
                arvm = new System.Windows.Documents.Run();
                arvm.Text = " " + strV[k1]+" ";
                arvm.FontFamily = Fonts.TextFamily25;
                // For ChartType 0 and 11 the latitude value uses the full TitleFontSize2. For
                // other types it is 4 points smaller.
                if (ChartType == 0 || ChartType == 11)
                {
                    arvm.FontSize = TitleFontSize2;
                }
                else
                {
                    arvm.FontSize = TitleFontSize2-4;
                }
                arvm.FontWeight = FontWeights.Bold;
				objTxt.Inlines.Add(arvm);
                arvm = new System.Windows.Documents.Run();
                // The latitude string is parsed into ST only so that its direction can pick a name
                // from DirectionLabelsFullNm. ST is replaced by a new SetClass before the
                // calculation.
                ST.Latitude.StrToLatLongType(Latitudes[k1]);
                arvm.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(ST.Latitude.Direction)];
                arvm.FontFamily = Fonts.TextFamily11;
                arvm.FontSize = TitleFontSize2;
				arvm.FontWeight =FontWeights.Bold;
				objTxt.Inlines.Add(arvm);
                // An empty place or note string skips its run, so no separator or leading space is
                // printed for it.
                if (strg[k1] != "")
                {
                    arvm = new System.Windows.Documents.Run();
                    arvm.Text = separatorText + " " + strg[k1];
                    arvm.FontFamily = Fonts.TextFamily11;
                    arvm.FontSize = TitleFontSize2;
                    arvm.FontWeight = FontWeights.Bold;
                    objTxt.Inlines.Add(arvm);
                }
                if (strE[k1] != "")
                {
                    arvm = new System.Windows.Documents.Run();
                    arvm.Text = " " + strE[k1];
                    arvm.FontFamily = Fonts.TextFamily11;
                    // The note after the place drops one point below SmallFontSize2 for ChartType
                    // 0 and 11, and rises one point above it otherwise.
                    if (ChartType == 0 || ChartType == 11)
                    {
                        arvm.FontSize = (int)(SmallFontSize2 - 1);
                    }
                    else
                    {
                        arvm.FontSize = (int)(SmallFontSize2 + 1);
                    }
                    objTxt.Inlines.Add(arvm);
                }
				grid1.Children.Add(objTxt);

                // A hairline is drawn at the bottom edge of the second header row. A border with
                // only a top thickness and bottom alignment draws a single line there.
                objBor = new System.Windows.Controls.Border();
                objBor.BorderThickness = new Thickness(0, 0.25, 0, 0);
                objBor.CornerRadius = new CornerRadius(BorderRadius);
                objBor.BorderBrush = new SolidColorBrush (GlobalState.DefaultScheme.ThemeColor31);
                objBor.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                objBor.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(objBor, i);
                Grid.SetColumn(objBor, 0);
                Grid.SetColumnSpan(objBor, 7);
                grid1.Children.Add(objBor);

                // TmStr holds the three unit labels shown in the unit row when ChartType is not 0.
                // They are drawn in Fonts.TextFamily06.
                string[] TmStr = { "jk", "d", "fo" };
                // The data block needs 32 rows: four hours per column times eight rows per hour,
                // namely one hour row, one unit row and six ten-minute rows.
                for (int col = 0; col < 32; col++)
                {
                    grid1.RowDefinitions.Add(new RowDefinition());
                }
                // i moves onto the first data row, index 4 after the two title and two header
                // rows, and lR remembers that row.
                i += 1; lR = i;
    			
                objTxt = new TextBlock();
                objTxt.FontSize = SmallFontSize2;
                objTxt.FontFamily = Fonts.TextFamily06;
                objTxt.FontWeight = FontWeights.Bold;
                objTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(objTxt, i);
                Grid.SetColumn(objTxt, 0);
                objTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                objTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				// Column 0 of the first data row shows segment 1 of the PanchHMS template, above
				// the ten-minute labels.
				objTxt.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
				grid1.Children.Add(objTxt);

                // A fresh SetClass is filled with a fixed date, midnight, longitude, zone, city
                // and country, and TCor is set to 0. Only its latitude comes from the table data.
                ST = new SetClass();

                ST.DOB.StrToDtType("01/01/2001");
                ST.TOB.StrToTmType("00:00:00");
                ST.Latitude.StrToLatLongType("00:00N");
                ST.Longitude.StrToLatLongType("82:30E");
                ST.Zone.StrToLatLongType("82:30E");
                ST.City = "Delhi";
                ST.Country = "India";
                ST.TCor = 0;

                // This overrides the 00:00N set a few lines above, so the calculation runs for the
                // table latitude.
                ST.Latitude.StrToLatLongType(Latitudes[k1]);

                // ST is fully filled in before it becomes GlobalFunction.ActiveSet, and the
                // assignment comes before SetAstroData and CallAscTableReportForPrint.
                GlobalFunction.ActiveSet = null; 
                GlobalFunction.ActiveSet = ST;

				Astronomy.SetAstroData();
                TDT.StrToDtType(ST.DOB.DateToStr());

                // Lng and Bet are read with the same running index x. The loops below read 144 Bet
                // entries and Lng entries up to index 138.
                objSur.CallAscTableReportForPrint(TDT, out Lng, out Bet);
                // x advances only in the ten-minute loop, so it counts cells across the whole
                // table in column-major order.
                int x = 0;
                // Six columns of four hours cover the 24 hours. Column j holds hours 4*(j-1) to
                // 4*(j-1)+3.
                for (int j = 1; j < 7; j++)
                {
                    // Each column starts again at the first data row, so column j lines up with
                    // column 1 row for row.
                    i = lR;
                    iV = j;
                    for (int k = 0; k < 4; k++)
                    {
                        objTxt = new TextBlock();
                        objTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(objTxt, i);
                        Grid.SetColumn(objTxt, iV);
                        objTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        objTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        // The hour label takes Lng at the first ten-minute cell of its hour. For
                        // example, j=2 and k=1 give x = 24 + 6 = 30. The value is formatted as a
                        // time string and parsed into TT, and only TT.Hour is shown.
                        Tmp = bP.FormatMinuteSecondRounded(Lng[x]);
                        TT.StrToTmType(Tmp);

                        // The hour number uses CellFontSize and is followed by the first entry of
                        // TimeUnitLabels in the smaller font.
                        Run arvs = new System.Windows.Documents.Run(TT.Hour + " ");
                        arvs.FontSize = CellFontSize;
                        arvs.FontWeight = FontWeights.Bold;
                        arvs.FontFamily = Fonts.TextFamily25;
                        objTxt.Inlines.Add(arvs);
                        arvs = new System.Windows.Documents.Run();
                        arvs.Text = TimeUnitLabels[0];
                        arvs.FontSize = SmallFontSize2;
                        arvs.FontWeight = FontWeights.Bold;
                        arvs.FontFamily = Fonts.TextFamily05;
                        objTxt.Inlines.Add(arvs);

                        grid1.Children.Add(objTxt);
                        // Each hour row gets a hairline along its top and another along its bottom
                        // across all seven columns. Columns 2 to 6 redraw the same lines on the
                        // same rows.
                        objBor = new System.Windows.Controls.Border();
                        objBor.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        objBor.CornerRadius = new CornerRadius(BorderRadius);
                        objBor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        objBor.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        objBor.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        Grid.SetRow(objBor, i);
                        Grid.SetColumn(objBor, 0);
                        Grid.SetColumnSpan(objBor, 7);
                        grid1.Children.Add(objBor);

                        objBor = new System.Windows.Controls.Border();
                        objBor.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        objBor.CornerRadius = new CornerRadius(BorderRadius);
                        objBor.BorderBrush = new SolidColorBrush (GlobalState.DefaultScheme.ThemeColor31);
                        objBor.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        objBor.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        Grid.SetRow(objBor, i);
                        Grid.SetColumn(objBor, 0);
                        Grid.SetColumnSpan(objBor, 7);
                        grid1.Children.Add(objBor);
                        // i moves to the unit row under the hour row.
                        i += 1;
                        // Only ChartType 0 uses this unit row built from runs with half-size
                        // superscripts. ChartType 11, although it shares font sizes with type 0,
                        // takes the else branch with TmStr.
                        if (ChartType == 0 )
                        {
                            objTxt = new TextBlock();
                            objTxt.FontSize = CellFontSize;
                            objTxt.FontFamily = Fonts.TextFamily25;
                            objTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(objTxt, i);
                            Grid.SetColumn(objTxt, j);
                            objTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            objTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            arvs = new System.Windows.Documents.Run("s  :  ");
                            arvs.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            arvs.FontSize = CellFontSize;
                            arvs.FontWeight = FontWeights.Bold;
                            arvs.FontFamily = Fonts.TextFamily25;
                            objTxt.Inlines.Add(arvs);
                            arvs = new System.Windows.Documents.Run("o");
                            // The superscript runs use half of CellFontSize so that they sit as
                            // small raised marks between the separators.
                            arvs.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            arvs.FontSize = CellFontSize * 0.5;
                            arvs.FontWeight = FontWeights.Bold;
                            arvs.FontFamily = Fonts.TextFamily25;
                            objTxt.Inlines.Add(arvs);
                            arvs = new System.Windows.Documents.Run("  :  ");
                            arvs.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            arvs.FontSize = CellFontSize;
                            arvs.FontWeight = FontWeights.Bold;
                            arvs.FontFamily = Fonts.TextFamily25;
                            objTxt.Inlines.Add(arvs);
                            arvs = new System.Windows.Documents.Run("'");
                            arvs.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            arvs.FontSize = CellFontSize * 0.5;
                            arvs.FontWeight = FontWeights.Bold;
                            arvs.FontFamily = Fonts.TextFamily25;
                            objTxt.Inlines.Add(arvs);

                            grid1.Children.Add(objTxt);
                        }
                        else
                        {
                            // The unit row uses the three TmStr labels in Fonts.TextFamily06, one
                            // point below SmallFontSize2, with " : " separators in
                            // Fonts.TextFamily25.
                            objTxt = new TextBlock();
                            objTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(objTxt, i);
                            Grid.SetColumn(objTxt, j);
                            objTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            objTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            arvs = new System.Windows.Documents.Run();
                            arvs.Text = TmStr[0];
                            arvs.FontSize = (int)(SmallFontSize2 - 1);
                            arvs.FontWeight = FontWeights.Bold;
                            arvs.FontFamily = Fonts.TextFamily06;
                            objTxt.Inlines.Add(arvs);
                            arvs = new System.Windows.Documents.Run(" : ");
                            arvs.FontSize = (int)(CellFontSize - 1);
                            arvs.FontWeight = FontWeights.Bold;
                            arvs.FontFamily = Fonts.TextFamily25;
                            objTxt.Inlines.Add(arvs);
                            arvs = new System.Windows.Documents.Run();
                            arvs.Text = TmStr[1];
                            arvs.FontSize = (int)(SmallFontSize2 - 1);
                            arvs.FontWeight = FontWeights.Bold;
                            arvs.FontFamily = Fonts.TextFamily06;
                            objTxt.Inlines.Add(arvs);
                            arvs = new System.Windows.Documents.Run(" : ");
                            arvs.FontSize = (int)(CellFontSize - 1);
                            arvs.FontWeight = FontWeights.Bold;
                            arvs.FontFamily = Fonts.TextFamily25;
                            objTxt.Inlines.Add(arvs);
                            arvs = new System.Windows.Documents.Run();
                            arvs.Text = TmStr[2];
                            arvs.FontSize = (int)(SmallFontSize2 - 1);
                            arvs.FontWeight = FontWeights.Bold;
                            arvs.FontFamily = Fonts.TextFamily06;
                            objTxt.Inlines.Add(arvs);
                            grid1.Children.Add(objTxt);
                        }
                       // Six ten-minute rows follow each unit row. i is advanced before each
                       // write, so the values land on the six rows after the unit row.
                       for (int l = 0; l < 6; l++)
                        {
                            i += 1;
                            // The ten-minute labels in column 0 are written only while filling
                            // column 1. The other five columns reuse the same rows, so the labels
                            // appear once.
                            if (iV == 1)
                            {
                                objTxt = new TextBlock();
                                objTxt.FontSize = CellFontSize;
                                objTxt.FontFamily = Fonts.TextFamily25;
                                objTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(objTxt, i);
                                Grid.SetColumn(objTxt, 0);
                                objTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                objTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                // D2 pads the minute to two digits: l=0 gives "00" and l=5 gives
                                // "50".
                                objTxt.Text = string.Format("{0:D2}", l * 10);
                                grid1.Children.Add(objTxt);
                            }
                            // Bet[x] is formatted and x advances, so the next cell, the next hour
                            // and the next column keep moving through the array in order.
                            Tmp = bP.FormatZodiacPosition(Bet[x]);
                            x += 1;
                            objTxt = new TextBlock();
                            objTxt.FontSize = CellFontSize;
                            objTxt.FontFamily = Fonts.TextFamily25;
                            objTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(objTxt, i);
                            Grid.SetColumn(objTxt, iV);
                            objTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            objTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            objTxt.Text = Tmp;
                            grid1.Children.Add(objTxt);
                        }
                        // This steps past the last ten-minute row onto the next hour row. After
                        // k=3, i is lR+32, the row just below the data block.
                        i += 1;
                    }
                    // While filling column 1, a vertical rule is also drawn at the right edge of
                    // column 0, spanning i - lR = 32 rows.
                    if (iV == 1)
                    {
                        objBor = new System.Windows.Controls.Border();
                        objBor.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        objBor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        objBor.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        objBor.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        Grid.SetRow(objBor, lR);
                        Grid.SetColumn(objBor, 0);
                        Grid.SetRowSpan(objBor, i - lR);
                        grid1.Children.Add(objBor);
                    }

                    // A vertical rule at the right edge of the current column spans the whole
                    // 32-row block, which separates the hour groups.
                    objBor = new System.Windows.Controls.Border();
                    objBor.BorderThickness = new Thickness(0.25, 0, 0, 0);
                    objBor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    objBor.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    objBor.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    Grid.SetRow(objBor, lR);
                    Grid.SetColumn(objBor, iV);
                    Grid.SetRowSpan(objBor, i - lR);
                    grid1.Children.Add(objBor);
                }
             }
            // A heavier 0.5 rule at the top of row 2 separates the title from the header.
            objBor = new System.Windows.Controls.Border();
            objBor.BorderThickness = new Thickness(0, 0.5, 0, 0);
            objBor.CornerRadius = new CornerRadius(BorderRadius);
            objBor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            objBor.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            objBor.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(objBor, 2);
            Grid.SetColumn(objBor, 0);
            Grid.SetColumnSpan(objBor, 7);
            grid1.Children.Add(objBor);

            // This rule has 0.5 thickness on both top and bottom and is placed at row i+1, after
            // the data block.
            objBor = new System.Windows.Controls.Border();
            objBor.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            objBor.CornerRadius = new CornerRadius(BorderRadius);
            objBor.BorderBrush = new SolidColorBrush (GlobalState.DefaultScheme.ThemeColor31);
            objBor.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            objBor.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(objBor, i + 1);
            Grid.SetColumn(objBor, 0);
            Grid.SetColumnSpan(objBor, 7);
            grid1.Children.Add(objBor);

            // Side rules starting at row 2 are drawn only when BordersEnabled is off. The framed
            // variant below draws the outer edges instead.
            if (!BordersEnabled)
            {
                objBor = new System.Windows.Controls.Border();
                objBor.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                objBor.BorderBrush = new SolidColorBrush (GlobalState.DefaultScheme.ThemeColor31);
                objBor.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                objBor.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(objBor, 2);
                Grid.SetColumn(objBor, 0);
                Grid.SetRowSpan(objBor, i + 1);
                grid1.Children.Add(objBor);

                objBor = new System.Windows.Controls.Border();
                objBor.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                objBor.BorderBrush = new SolidColorBrush (GlobalState.DefaultScheme.ThemeColor31);
                objBor.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                objBor.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(objBor, 2);
                Grid.SetColumn(objBor, 14);
                Grid.SetRowSpan(objBor, i + 1);
                grid1.Children.Add(objBor);
            }
            // With BordersEnabled the outer border draws a 1-unit frame with rounded corners. Otherwise it
            // keeps zero thickness and only wraps the grid.
            objBor = new System.Windows.Controls.Border();
            if (BordersEnabled)
            {
                objBor.BorderThickness = new Thickness(1, 1, 1, 1);
                objBor.BorderBrush = new SolidColorBrush (GlobalState.DefaultScheme.ThemeColor31);
                objBor.CornerRadius = new CornerRadius(BorderRadius);
            }
            // sM is passed to the rule helpers both as is and plus one. It sets where their row
            // rules begin.
            int sM = 9;

            // The rule helpers run last and receive the final row index i, so they see the full
            // set of rows and cells.
            AddVerticalRules(ref grid1, 4, i + 1, sM);

            AddRowRules(ref grid1, new int[] { 1, 2, 3 }, sM + 1, 3);
            
            AddRangeRowRules(ref grid1, 5, sM + 1, i);
            // lx lists the row indices passed to AddVerticalRulesAt.
            int[] lx = new int[] { 17, 20, 23 };
            AddVerticalRulesAt(ref grid1, 3, lx, 1);
            // The nesting is grid1 inside the optional frame, inside the Viewbox, inside prPage,
            // and prPage is added to Page as the last child of this call.
            objBor.Child = grid1;
            vbar.Child = objBor;
            prPage.Children.Add(vbar);
            Page.Children.Add(prPage);
            // The ayanamsa index saved before the calculation is restored here, after the whole
            // table has been read from Lng and Bet.
            GlobalFunction.OptAyanamsaIndex = BkAy;
        }
	}
}
