/*
 * Builds a printable daily almanac page for the date in DallaRa.GlobalFunction.ActiveSet.DOB. It
 * draws on two sources from one Panchang object: the DataTable filled by
 * CallPanchDetailsForDailyPanchang, and the notes table returned by PanchangMonthWise. Rows are
 * appended one at a time, with mnRwN holding the index of the last row added. Each section is a
 * bold heading row, a horizontal rule, and a block of label and value rows with vertical rules
 * over that block. The shared Latitudes field is replaced several times, once per block, so each
 * block reads it only after its own assignment. ChartType picks the label strings, the font size
 * pairing, and where the name arrays given to Panchang come from.
 */
#pragma warning disable 1591

namespace Horoscope {
    /// <summary>
    /// LeoPrinting
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Lays out the whole almanac page as one three-column Grid. The grid goes inside a
        /// Viewbox, which goes inside a margin holder, which is added to Page. Every value comes
        /// from the DataTable filled by CallPanchDetailsForDailyPanchang. Rows are picked out by
        /// Category, and sometimes by Name, and ordered by SNO. Where the table holds no 'Day' row
        /// (or no Category column), the weekday, the sections and their rules are skipped, so the
        /// page prints its frame, heading and date. Otherwise most categories are read at drArr[0]
        /// with no length check, so a category with no rows throws
        /// IndexOutOfRangeException. Length is tested only for Gandmool, Bhadra, Panchak, the later
        /// rows of tithi, nakshatra, yoga, karan and Moon sign, and the optional good and bad
        /// periods.
        /// </summary>
        private void BuildPanchangGrid8(double left, double right, double top, double bottom, double pageWidth, double pageHeight) {
            // StartPage runs first. BaseOffset is then set to 0 on every call, so a value left by
            // an earlier build never carries into this one.
            StartPage();
            BaseOffset = 0;
            
            // ComputeScale gets the full page size and runs before the first read of ScaleX and
            // ScaleY below. Only the left and top margins pass through ScaleLeftMargin and
            // ScaleTopMargin; right and bottom are used as given in the innerGrd margin.
            ComputeScale(pageWidth, pageHeight);
            double leftMargin = ScaleLeftMargin(left), topMargin = ScaleTopMargin(top);

            // Font sizes use ScaleX capped at ScaleY. The column widths below use
            // ScaleX uncapped. For example, ScaleX 1.5 with ScaleY 1.2 scales the
            // fonts by 1.2 but widens the columns by 1.5, so text grows more slowly than the table
            // once the cap is reached.
            double scale = ScaleX; if (ScaleX > ScaleY) {
                scale = ScaleY;
            }
            // Each size is a base plus an offset plus Padding, times the capped scale, then cut
            // down by the int cast. For example, BaseSize 10, Padding 0 and scale 1.25 give
            // SmallFontSize2 = 12 × 1.25 = 15, TitleFontSize2 = 14 × 1.25 = 17.5, truncated to 17,
            // and CellFontSize = 8 × 1.25 = 10. Column 0 labels and local-script names use
            // SmallFontSize2. English-font times use CellFontSize. Headings use TitleFontSize and
            // TitleFontSize2.
            SmallFontSize2 = (int)((BaseSize + 2 + Padding) * scale);
            TitleFontSize = (int)((TitleFontBase + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((BaseSize + 4 + Padding) * scale);
            CellFontSize = (int)((BaseSize - 2 + Padding) * scale);

            // One Panchang instance serves both data calls. It fills the DataTable at the top, and
            // near the end, after its name arrays are set, it runs PanchangMonthWise for the notes
            // section.
            DallaRa.Panchang pnc = new DallaRa.Panchang();

            // mnGrd is the table itself. Its nominal size is the page size times WidthScale and
            // HeightScale, while its three fixed columns add up to 640 × ScaleX. The Viewbox
            // further out then scales the whole result to the space the holder gives it.
            System.Windows.Controls.Grid mnGrd = new System.Windows.Controls.Grid();
            mnGrd.Width=pageWidth * WidthScale; mnGrd.Height=pageHeight * HeightScale;
            System.Windows.Controls.ColumnDefinition mnCD = new System.Windows.Controls.ColumnDefinition();
            // Three fixed columns of 140, 120 and 380 units, each times ScaleX: label, value
            // and changeover detail. With ScaleX 1 that is 640 units in all. Every SetColumn
            // below uses 0, 1 or 2, and full-width items span all 3.
            mnCD.Width = new System.Windows.GridLength(140d*ScaleX); mnGrd.ColumnDefinitions.Add(mnCD);
            mnCD = new System.Windows.Controls.ColumnDefinition();
            mnCD.Width = new System.Windows.GridLength(120d*ScaleX); mnGrd.ColumnDefinitions.Add(mnCD);
            mnCD = new System.Windows.Controls.ColumnDefinition();
            mnCD.Width = new System.Windows.GridLength(380d*ScaleX); mnGrd.ColumnDefinitions.Add(mnCD);
           
            // lbl is scratch text reused for headings and cell values. mnRwN starts at -1 so that
            // the first RowDefinition added makes it 0, and after every Add it equals the index of
            // the newest row.
            string lbl="";
            System.Windows.Controls.TextBlock mTB;
            int mnRwN = -1;
            // innerGrd is a one-cell holder. Its margin places the content on the page, and its
            // single row and column hold the Viewbox.
            System.Windows.Controls.Grid innerGrd = new System.Windows.Controls.Grid();
            innerGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            innerGrd.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox vBForPrn=new System.Windows.Controls.Viewbox();
            
            // With right set to 20, for example, the holder keeps a 20-unit right margin whatever
            // ScaleX is, while the left margin follows ScaleLeftMargin.
            innerGrd.Margin=new System.Windows.Thickness(leftMargin, topMargin, right, bottom);
            innerGrd.Width = pageWidth * WidthScale; innerGrd.Height = pageHeight * HeightScale;
            innerGrd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            // The Viewbox sits in the holder's only cell, aligned left.
            System.Windows.Controls.Grid.SetRow(vBForPrn,0); System.Windows.Controls.Grid.SetColumn(vBForPrn,0);
            vBForPrn.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill lets the Viewbox scale its child separately in width and height. The
            // grid's width and its auto-sized rows are both stretched to the available space
            // without keeping their aspect ratio, so a longer page with more optional rows is
            // squeezed vertically rather than cut off.
            vBForPrn.Stretch = System.Windows.Media.Stretch.Fill;
            // pDT starts empty and is passed by ref. Every later Select reads this one table. Once
            // a 'Day' row is present, the columns Category, Name, Value, Time and SNO must all
            // exist, and the categories read at drArr[0] must each have rows.
            System.Data.DataTable pDT=new System.Data.DataTable();
            // The Category check below stops Select from running against a table that lacks that
            // column, because a filter naming a missing column cannot be evaluated.
            pnc.CallPanchDetailsForDailyPanchang(ref pDT);
            // The 'Day' value is a 1-based index into DayNames, so value 1 reads DayNames[0]. A
            // value of 0 throws. Without a 'Day' row (or a Category column) dayRows is false.
            System.Data.DataRow[] drArr = pDT.Columns.Contains("Category") ? pDT.Select("Category='Day'","SNO ASC") : new System.Data.DataRow[0];
            // dayRows is worked out once from this first select. drArr is then reused for every
            // later category, so this flag is the only record of whether the weekday row was
            // found.
            bool dayRows = drArr.Length > 0;

            // Two rows are added for the title, taking mnRwN from -1 to 1. The title TextBlock
            // starts at mnRwN - 1 = 0, spans both rows, and is centred across all three columns.
            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            // Bold is set on the TextBlock, and each Run below also sets Bold and its own size,
            // family and brush, so the Runs do not depend on TextBlock settings.
            mTB = new System.Windows.Controls.TextBlock();mTB.FontWeight = System.Windows.FontWeights.Bold;
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN-1);System.Windows.Controls.Grid.SetRowSpan(mTB,2);
            System.Windows.Controls.Grid.SetColumn(mTB,0); System.Windows.Controls.Grid.SetColumnSpan(mTB,3);
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                
            // Only ChartType 0 gets the English title text here, and every other value, 11
            // included, gets the other string. The section headings further down treat 11 like 0,
            // so a ChartType 11 page mixes the two.
            if (ChartType == 0) {
                lbl = "Daily Panchang Date ";
            } else { lbl = "nSfud iapkax fnukad "; }

            // The title is built from several Runs in one TextBlock, so local-script text can use
            // FontResources.LocalFont while the date and brackets use FontResources.EnglishFont at
            // their own size.
            System.Windows.Documents.Run rn = new System.Windows.Documents.Run(); 
            rn.FontFamily = FontResources.LocalFont; rn.FontSize = TitleFontSize; rn.FontWeight = System.Windows.FontWeights.Bold;
            rn.Text = lbl; rn.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            mTB.Inlines.Add(rn);

            // allng is the size for English-font runs in the title. Outside ChartType 0 and 11 it
            // is 4 less than the local-font size, so TitleFontSize 20 gives 16, and the date
            // digits print smaller than the local text beside them.
            int allng=TitleFontSize;
            if (ChartType != 0 && ChartType != 11) {
                allng=TitleFontSize-4;
            }
            // rn1 gets a new Run before each use, so each Run object goes into the inlines only
            // once. The Run made here is replaced at once in both branches.
            System.Windows.Documents.Run rn1 = new System.Windows.Documents.Run();
            if (ChartType == 0) {
                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = TitleFontSize; rn1.FontWeight = System.Windows.FontWeights.Bold;
                rn1.FontFamily = FontResources.EnglishFont; rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // For ChartType 0 the date and weekday share one English run, such as the date
                // text, then " (", the weekday name and ") ". Without a Day row only a trailing
                // space follows the date, and DayNames is never read.
                rn1.Text = DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr()+(dayRows ? " ("+DayNames[System.Convert.ToInt32(drArr[0]["Value"])-1]+") " : " ");
                mTB.Inlines.Add(rn1);
            }
            else{
                // Other chart types split the title into up to four runs: the date, " (", the
                // weekday, and ") ". The weekday comes from the same 1-based DayNames lookup but
                // is drawn in LocalFont at full TitleFontSize, while the brackets stay in
                // EnglishFont at allng.
                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = allng; rn1.FontWeight = System.Windows.FontWeights.Bold;
                rn1.FontFamily = FontResources.EnglishFont; rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                rn1.Text = DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr();
                mTB.Inlines.Add(rn1);
                if (dayRows) {
                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = allng; rn1.FontWeight = System.Windows.FontWeights.Bold;
                rn1.FontFamily = FontResources.EnglishFont; rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                rn1.Text = " (";
                mTB.Inlines.Add(rn1);

                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = TitleFontSize; rn1.FontWeight = System.Windows.FontWeights.Bold;
                rn1.FontFamily = FontResources.LocalFont; rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                rn1.Text = DayNames[System.Convert.ToInt32(drArr[0]["Value"])-1];
                mTB.Inlines.Add(rn1);
    
                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = allng;rn1.FontWeight = System.Windows.FontWeights.Bold;
                rn1.FontFamily = FontResources.EnglishFont;rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                rn1.Text = ") ";
                mTB.Inlines.Add(rn1);
                }
            }
            mnGrd.Children.Add(mTB);
            // Horizontal rules on this page all follow this pattern: a Border with no child and
            // only a top edge, aligned Bottom. It shrinks to a line at the foot of its row and
            // spans all three columns. This one sits on row 1, under the two-row title.
            System.Windows.Controls.Border bdr = new System.Windows.Controls.Border();
            bdr.BorderThickness = new System.Windows.Thickness(0.0, 1.0, 0.0, 0.0);
            bdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(bdr, mnRwN);
            System.Windows.Controls.Grid.SetColumn(bdr, 0);
            System.Windows.Controls.Grid.SetColumnSpan(bdr, 3);
            mnGrd.Children.Add(bdr);
            // Everything from here to the matching closing brace reads the table and relies on the
            // Day row. Without that row the build goes straight to the notes section and the outer
            // borders.
            if (dayRows) {
            // Row 2 is the almanac line. The month, fortnight and tithi names and the two samvat
            // pairs run from the left across all columns, and the Calendar '7' value sits at the
            // right end of column 2 on the same row.
            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            // allng is reset from TitleFontSize2 for this line, again 4 less outside ChartType 0
            // and 11. Local-font runs on this row use TitleFontSize2 in full, and English-font
            // values use allng.
            allng = TitleFontSize2;
            if (ChartType != 0 && ChartType != 11) {
                allng=TitleFontSize2-4;
            }
            // Mah and Paksh values are 1-based: value 1 reads FestivalNames[0] or PakshaNames[0],
            // and value 0 throws IndexOutOfRangeException.
            drArr = pDT.Select("Category='Mah'","SNO ASC");
            mTB = new System.Windows.Controls.TextBlock();mTB.FontWeight = System.Windows.FontWeights.Bold;
            // This TextBlock spans all three columns. The Calendar '7' TextBlock added later
            // shares row 2 in column 2 and, being added after it, is drawn over its right end.
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0); System.Windows.Controls.Grid.SetColumnSpan(mTB,3);
            // A left margin of 5 is the inset used by every left-aligned cell on the page.
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                
            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = TitleFontSize2; rn1.FontWeight = System.Windows.FontWeights.Bold;
            rn1.FontFamily = FontResources.LocalFont; rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // The trailing space keeps the month name apart from the fortnight name run that
            // follows.
            rn1.Text = FestivalNames[System.Convert.ToInt32(drArr[0]["Value"])-1]+" ";
            mTB.Inlines.Add(rn1);
            // pakInt is a scratch integer. It is reused for each category's value and later for
            // the first row of each ruled block.
            int pakInt = 0;
            drArr = pDT.Select("Category='Paksh'","SNO ASC"); pakInt = System.Convert.ToInt32(drArr[0]["Value"]);
            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = TitleFontSize2; rn1.FontWeight = System.Windows.FontWeights.Bold;
            rn1.FontFamily = FontResources.LocalFont; rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            rn1.Text = PakshaNames[pakInt-1]+" ";
            mTB.Inlines.Add(rn1);
                
            drArr = pDT.Select("Category='Tithi'","SNO ASC");
            // tNm is split once here and reused by the tithi row below, so both lookups use the
            // same name array.
            string[] tNm=ChartData.SplitResourceText(LanguageResources.GetString("PanchKaranTithiNm"), ref LanguageResources);
            // Tithi value 30 is shown with name index 16, that is tNm[15]. Values above 15 are
            // reduced by 15 to reuse the fifteen names, as for the following tithi below. Other
            // values index tNm 1-based, so 5 reads tNm[4].
            int trs=System.Convert.ToInt32(drArr[0]["Value"]);if(trs==30){trs=16;}
            else if(trs>15){trs=(int)CalculationHelpers.FloorRemainderFloat(trs, 15f);}
                
            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = TitleFontSize2; rn1.FontWeight = System.Windows.FontWeights.Bold;
            rn1.FontFamily = FontResources.LocalFont; rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            rn1.Text = tNm[trs-1];
            mTB.Inlines.Add(rn1);

            // SetSamvatLabels replaces Latitudes with three labels. The runs below read
            // Latitudes[2], [0] and [1] from that set, so this call must come before them and the
            // SetPanchangLabels call must come after.
            SetSamvatLabels();
               
            // The Calendar '6' select must yield at least two rows in SNO order. The second row's
            // Value prints first, after Latitudes[2], and the first row's Value follows
            // Latitudes[0]. With fewer than two rows, drArr[1] throws IndexOutOfRangeException.
            drArr = pDT.Select("Category='Calendar' and Name='6'","SNO ASC");
                
            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = TitleFontSize2; rn1.FontWeight = System.Windows.FontWeights.Bold;
            rn1.FontFamily = FontResources.LocalFont; rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // The three-space runs only separate the groups on this line; they are local-font text
            // at TitleFontSize2.
            rn1.Text = "   ";
            mTB.Inlines.Add(rn1);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = TitleFontSize2; rn1.FontWeight = System.Windows.FontWeights.Bold;
            rn1.FontFamily = FontResources.LocalFont; rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            rn1.Text = Latitudes[2]+" ";
            mTB.Inlines.Add(rn1);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = allng; rn1.FontWeight = System.Windows.FontWeights.Bold;
            rn1.FontFamily = FontResources.EnglishFont; rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // drArr[1] is read before drArr[0], so the later row by SNO appears first on the line.
            rn1.Text = drArr[1]["Value"].ToString();
            mTB.Inlines.Add(rn1);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = TitleFontSize2; rn1.FontWeight = System.Windows.FontWeights.Bold;
            rn1.FontFamily = FontResources.LocalFont; rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            rn1.Text = "   ";
            mTB.Inlines.Add(rn1);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = TitleFontSize2; rn1.FontWeight = System.Windows.FontWeights.Bold;
            rn1.FontFamily = FontResources.LocalFont; rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            rn1.Text = Latitudes[0]+" ";
            mTB.Inlines.Add(rn1);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = allng; rn1.FontWeight = System.Windows.FontWeights.Bold;
            rn1.FontFamily = FontResources.EnglishFont; rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            rn1.Text = drArr[0]["Value"].ToString();
            mTB.Inlines.Add(rn1);

            mnGrd.Children.Add(mTB);
                
            // The Calendar '7' value goes in a second TextBlock on row 2. It is placed in column
            // 2, aligned right, with a 20-unit right margin, so it ends short of the table's right
            // edge. This select also needs at least one row.
            drArr = pDT.Select("Category='Calendar' and Name='7'","SNO ASC");
            mTB = new System.Windows.Controls.TextBlock();mTB.FontWeight = System.Windows.FontWeights.Bold;
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,2);
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Right; mTB.Margin = new System.Windows.Thickness(0, 0, 20, 0);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = TitleFontSize2; rn1.FontWeight = System.Windows.FontWeights.Bold;
            rn1.FontFamily = FontResources.LocalFont; rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            rn1.Text = Latitudes[1];
            mTB.Inlines.Add(rn1);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = allng; rn1.FontWeight = System.Windows.FontWeights.Bold;
            rn1.FontFamily = FontResources.EnglishFont; rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            rn1.Text = " (";
            mTB.Inlines.Add(rn1);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = TitleFontSize2; rn1.FontWeight = System.Windows.FontWeights.Bold;
            rn1.FontFamily = FontResources.LocalFont; rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // AstroCalendarTypeNm is split again here, and item 7 prints between brackets before
            // the Calendar '7' value, so the resource must split into at least eight parts.
            rn1.Text = ChartData.SplitResourceText(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[7];
            mTB.Inlines.Add(rn1);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = allng; rn1.FontWeight = System.Windows.FontWeights.Bold;
            rn1.FontFamily = FontResources.EnglishFont; rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // The closing bracket and the Calendar '7' value share one English-font run, such as
            // ") " followed by the value text.
            rn1.Text = ") "+drArr[0]["Value"].ToString();
            mTB.Inlines.Add(rn1);

            mnGrd.Children.Add(mTB);

            bdr = new System.Windows.Controls.Border();
            bdr.BorderThickness = new System.Windows.Thickness(0.0, 1.0, 0.0, 0.0);
            bdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(bdr, mnRwN);
            System.Windows.Controls.Grid.SetColumn(bdr, 0);
            System.Windows.Controls.Grid.SetColumnSpan(bdr, 3);
            mnGrd.Children.Add(bdr);
                            
            // SetPanchangLabels now replaces Latitudes with eleven labels. The rows from tithi to
            // season read them as Latitudes[0] to [10], one per row, with Gola and Season each
            // reading theirs twice.
            SetPanchangLabels();
            // tillTxt[0] prints after each end time and tillTxt[1] before the following name. Only
            // ChartType 0 switches to the English pair, so ChartType 11 keeps the other strings
            // here even though its headings are English.
            string[] tillTxt={"rd", "rnqijkUr"};
            if (ChartType == 0) {
                // With ChartType 0, tillTxt[0] is empty, so only the leading space of its run
                // prints. A cell reads, for example, "10:30  then " followed by the next name, a
                // space and the second time.
                tillTxt=new string[] {"", "then"};
            }
            
            // The tithi row has its label, the current name, and in column 2 the end time followed
            // by the next name. The 30-to-16 mapping and the reduction by 15 from the header are
            // repeated so both places show the same name.
            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            // The tithi rows are selected again because drArr has held other categories since the
            // header. drArr[0] gives the current value and its end time, and drArr[1], when
            // present, gives the time printed after the next name.
            drArr = pDT.Select("Category='Tithi'","SNO ASC");
            trs=System.Convert.ToInt32(drArr[0]["Value"]);
            if(trs==30){trs=16;}
            else if(trs>15){trs=(int)CalculationHelpers.FloorRemainderFloat(trs, 15f);}
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Column 0 holds the label from SetPanchangLabels, column 1 the current name, and
            // column 2 a TextBlock of runs with the change-over. The same three-cell pattern
            // repeats for nakshatra, yoga, karan and Moon sign.
            mTB.Text = Latitudes[0];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // trs was worked out again from the fresh select above, so this name matches the one
            // in the header line.
            mTB.Text = tNm[trs-1];
            mnGrd.Children.Add(mTB);
                
            mTB = new System.Windows.Controls.TextBlock();
            // The column-2 TextBlock sets no Foreground itself; each Run carries the TextColor
            // brush instead.
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,2);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                
            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = CellFontSize; rn1.FontFamily= FontResources.EnglishFont;
            rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            // The end time goes in EnglishFont at CellFontSize, while the linking words around it
            // use LocalFont at SmallFontSize2, as in every change-over cell below.
            rn1.Text = drArr[0]["Time"].ToString();
            mTB.Inlines.Add(rn1);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
            rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            rn1.Text = " "+tillTxt[0];
            mTB.Inlines.Add(rn1);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
            rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            rn1.Text = " "+tillTxt[1]+" ";mTB.Inlines.Add(rn1);

            // The following tithi is value + 1. A result of 30 maps to 16 as in the header; other
            // results above 15 are reduced by 15 through FloorRemainderFloat so they reuse the
            // fifteen names. For example, value 20 gives 21, then 6, read as tNm[5].
            trs=System.Convert.ToInt32(drArr[0]["Value"])+1;
            if(trs==30){trs=16;}
            else if(trs>15){trs=(int)CalculationHelpers.FloorRemainderFloat(trs, 15f);}

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
            rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            // The next name is followed by a space so that an optional second time does not run
            // into it.
            rn1.Text = tNm[trs-1]+" ";
            mTB.Inlines.Add(rn1);
            // With one tithi row the cell stops after the next name. A second row adds its Time
            // and tillTxt[0], and rows after the second are never read.
            if(drArr.Length>1){
                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = CellFontSize; rn1.FontFamily= FontResources.EnglishFont;
                rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                rn1.Text = drArr[1]["Time"].ToString();
                mTB.Inlines.Add(rn1);

                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
                rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                rn1.Text = " "+tillTxt[0];
                mTB.Inlines.Add(rn1);
            }
            mnGrd.Children.Add(mTB);

            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            // Rows with Category Nakshatra and Name Moon supply the current value in drArr[0].
            // NakshatraNames3 is indexed by the value itself, with no -1 as tithi and karan use,
            // so value 3 reads NakshatraNames3[3].
            drArr = pDT.Select("Category='Nakshatra' and Name='Moon'","SNO ASC");
            pakInt = System.Convert.ToInt32(drArr[0]["Value"]);
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[1];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = NakshatraNames3[pakInt];
            mnGrd.Children.Add(mTB);
                
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,2);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            
            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = CellFontSize; rn1.FontFamily= FontResources.EnglishFont;
            rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            // drArr[0] Time is the end of the current nakshatra and prints before the linking
            // words.
            rn1.Text = drArr[0]["Time"].ToString();
            mTB.Inlines.Add(rn1);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
            rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            rn1.Text = " "+tillTxt[0];
            mTB.Inlines.Add(rn1);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
            rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            rn1.Text = " "+tillTxt[1]+" ";mTB.Inlines.Add(rn1);

            // The next nakshatra is value + 1, reduced through FloorRemainderFloat by 27. With the
            // remainder behaviour the tithi code relies on, value 26 gives 27 and then index 0, so
            // the list wraps to its start.
            pakInt = System.Convert.ToInt32(drArr[0]["Value"])+1;
            pakInt =(int)CalculationHelpers.FloorRemainderFloat(pakInt, 27f);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
            rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            rn1.Text = NakshatraNames3[pakInt]+" ";
            mTB.Inlines.Add(rn1);
            // As for tithi, only a second row adds a second end time, and only the first row's
            // value sets the next name.
            if(drArr.Length>1){
                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = CellFontSize; rn1.FontFamily= FontResources.EnglishFont;
                rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                rn1.Text = drArr[1]["Time"].ToString();
                mTB.Inlines.Add(rn1);

                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
                rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                rn1.Text = " "+tillTxt[0];
                mTB.Inlines.Add(rn1);
            }
            mnGrd.Children.Add(mTB);

            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            // Yoga uses the same layout and the same wrap by 27 as nakshatra. YogaNames is indexed
            // by the raw value for both the current and the next name.
            drArr = pDT.Select("Category='Yoga'","SNO ASC");
            pakInt = System.Convert.ToInt32(drArr[0]["Value"]);
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[2];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = YogaNames[pakInt];
            mnGrd.Children.Add(mTB);
                
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,2);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            
            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = CellFontSize; rn1.FontFamily= FontResources.EnglishFont;
            rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            rn1.Text = drArr[0]["Time"].ToString();
            mTB.Inlines.Add(rn1);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
            rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            rn1.Text = " "+tillTxt[0];
            mTB.Inlines.Add(rn1);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
            rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            rn1.Text = " "+tillTxt[1]+" ";mTB.Inlines.Add(rn1);

            pakInt = System.Convert.ToInt32(drArr[0]["Value"])+1;
            pakInt =(int)CalculationHelpers.FloorRemainderFloat(pakInt, 27f);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
            rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            rn1.Text = YogaNames[pakInt]+" ";
            mTB.Inlines.Add(rn1);
            if(drArr.Length>1){
                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = CellFontSize; rn1.FontFamily= FontResources.EnglishFont;
                rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                rn1.Text = drArr[1]["Time"].ToString();
                mTB.Inlines.Add(rn1);

                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
                rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                rn1.Text = " "+tillTxt[0];
                mTB.Inlines.Add(rn1);
            }
            mnGrd.Children.Add(mTB);

            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            // Karan works differently. KaranNames is 1-based, so value 1 reads item 0 and 0
            // throws. Each following karan is not computed but read from the next row's Value, so
            // one cell can show up to three karans from rows 0, 1 and 2.
            drArr = pDT.Select("Category='Karan'","SNO ASC");
            pakInt = System.Convert.ToInt32(drArr[0]["Value"]);
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[3];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = KaranNames[pakInt-1];
            mnGrd.Children.Add(mTB);
                
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,2);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            
            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = CellFontSize; rn1.FontFamily= FontResources.EnglishFont;
            rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            rn1.Text = drArr[0]["Time"].ToString();
            mTB.Inlines.Add(rn1);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
            rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            rn1.Text = " "+tillTxt[0];
            mTB.Inlines.Add(rn1);

            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
            rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            // tillTxt[1] is written before the row-count check, so with a single karan row the
            // cell ends on that linking text with no name after it.
            rn1.Text = " "+tillTxt[1]+" ";mTB.Inlines.Add(rn1);

            if (drArr.Length>1){
                // The second karan name comes straight from drArr[1] Value, with no +1 or wrap, so
                // the table itself must supply it.
                pakInt = System.Convert.ToInt32(drArr[1]["Value"]);
                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
                rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                rn1.Text = KaranNames[pakInt-1]+" ";
                mTB.Inlines.Add(rn1);
                    
                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = CellFontSize; rn1.FontFamily= FontResources.EnglishFont;
                rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                rn1.Text = drArr[1]["Time"].ToString();
                mTB.Inlines.Add(rn1);

                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
                rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                rn1.Text = " "+tillTxt[0];
                mTB.Inlines.Add(rn1);
            }
            // A third row adds a second linking run, then the third name and its end time. Rows
            // after the third are not read.
            if (drArr.Length>2){
                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
                rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                rn1.Text = " "+tillTxt[1]+" ";mTB.Inlines.Add(rn1);

                pakInt = System.Convert.ToInt32(drArr[2]["Value"]);
                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
                rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                rn1.Text = KaranNames[pakInt-1]+" ";
                mTB.Inlines.Add(rn1);
                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = CellFontSize; rn1.FontFamily= FontResources.EnglishFont;
                rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                rn1.Text = drArr[2]["Time"].ToString();
                mTB.Inlines.Add(rn1);

                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
                rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                rn1.Text = " "+tillTxt[0];
                mTB.Inlines.Add(rn1);
            }
            mnGrd.Children.Add(mTB);

            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            // The Moon sign uses Rasi rows with Name Moon. RasiNames is indexed by the raw value,
            // and the next sign wraps by 12.
            drArr = pDT.Select("Category='Rasi' and Name='Moon'","SNO ASC");
            pakInt = System.Convert.ToInt32(drArr[0]["Value"]);
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[4];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = RasiNames[pakInt];
            mnGrd.Children.Add(mTB);
                
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,2);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            
            // An empty Time means the sign does not change within the day. A DBNull Time also
            // converts to an empty string, and either case becomes "---" with nothing after it.
            // Only a non-empty time gets the linking text, the next sign and, from a second row,
            // its time.
            string rasiTime=drArr[0]["Time"].ToString();
            if(rasiTime==null || rasiTime==""){rasiTime = "---";}
            rn1 = new System.Windows.Documents.Run();
            rn1.FontSize = CellFontSize; rn1.FontFamily= FontResources.EnglishFont;
            rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            rn1.Text = rasiTime;
            mTB.Inlines.Add(rn1);
            if (!(rasiTime=="---")){
                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
                rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                rn1.Text = " "+tillTxt[0];
                mTB.Inlines.Add(rn1);

                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
                rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                rn1.Text = " "+tillTxt[1]+" ";mTB.Inlines.Add(rn1);

                // For example, value 11 gives 12, which the wrap by 12 turns into 0 under the same
                // remainder behaviour, so the sign after index 11 is index 0.
                pakInt = System.Convert.ToInt32(drArr[0]["Value"])+1;
                pakInt =(int)CalculationHelpers.FloorRemainderFloat(pakInt, 12f);

                rn1 = new System.Windows.Documents.Run();
                rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
                rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                rn1.Text = RasiNames[pakInt]+" ";
                mTB.Inlines.Add(rn1);
                if(drArr.Length>1){
                    rn1 = new System.Windows.Documents.Run();
                    rn1.FontSize = CellFontSize; rn1.FontFamily= FontResources.EnglishFont;
                    rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    rn1.Text = drArr[1]["Time"].ToString();
                    mTB.Inlines.Add(rn1);

                    rn1 = new System.Windows.Documents.Run();
                    rn1.FontSize = SmallFontSize2; rn1.FontFamily= FontResources.LocalFont;
                    rn1.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    rn1.Text = " "+tillTxt[0];
                    mTB.Inlines.Add(rn1);
                }
            }
            mnGrd.Children.Add(mTB);

            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            // The Niryan and Sayan Sun signs share one row. Each label is joined to its sign name
            // with Separator, in columns 0 and 1, and column 2 stays empty. Both selects need a
            // row, or drArr[0] throws.
            drArr = pDT.Select("Category='SunRasi' and Name='Niryan'","SNO ASC");
            pakInt = System.Convert.ToInt32(drArr[0]["Value"]);
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[5]+Separator+RasiNames[pakInt];
            mnGrd.Children.Add(mTB);

            drArr = pDT.Select("Category='SunRasi' and Name='Sayan'","SNO ASC");
            pakInt = System.Convert.ToInt32(drArr[0]["Value"]);
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[6]+Separator+RasiNames[pakInt];
            mnGrd.Children.Add(mTB);

            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            // The Sun's nakshatra shows only the current name from NakshatraNames3 by raw index,
            // with no time and no next name.
            drArr = pDT.Select("Category='Nakshatra' and Name='Sun'","SNO ASC");
            pakInt = System.Convert.ToInt32(drArr[0]["Value"]);
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[7];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text =NakshatraNames3[pakInt];
            mnGrd.Children.Add(mTB);

            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            // Ayan, Gola and Season values are 1-based indexes into AyanNames, GolaNames and
            // SeasonNames. Gola and Season also add their own label after the name, so
            // Latitudes[9] and [10] each appear twice in their rows.
            drArr = pDT.Select("Category='Ayan'","SNO ASC");
            pakInt = System.Convert.ToInt32(drArr[0]["Value"]);
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[8];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text= AyanNames[pakInt-1];
            mnGrd.Children.Add(mTB);

            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            drArr = pDT.Select("Category='Gola'","SNO ASC");
            pakInt = System.Convert.ToInt32(drArr[0]["Value"]);
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[9];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text= GolaNames[pakInt-1]+" "+Latitudes[9];
            mnGrd.Children.Add(mTB);

            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            drArr = pDT.Select("Category='Season'","SNO ASC");
            pakInt = System.Convert.ToInt32(drArr[0]["Value"]);
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[10];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = SeasonNames[pakInt-1]+" "+Latitudes[10];
            mnGrd.Children.Add(mTB);
            // This rule closes the season row, the last of the rows from tithi to season, before
            // the vertical rules for that block are drawn.
            bdr = new System.Windows.Controls.Border();
            bdr.BorderThickness = new System.Windows.Thickness(0.0, 1.0, 0.0, 0.0);
            bdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(bdr, mnRwN);
            System.Windows.Controls.Grid.SetColumn(bdr, 0);
            System.Windows.Controls.Grid.SetColumnSpan(bdr, 3);
            mnGrd.Children.Add(bdr);

            //vertical border
            int[] borVar=new int[]{0,1,2};
            // Each rule is a Border with only a 0.5-unit left edge, aligned Right, so the line
            // falls on the right side of columns 0, 1 and 2. With mnRwN at 12 after the season
            // row, starting at row 3 with span mnRwN - 2 = 10 covers rows 3 to 12. The title and
            // almanac line in rows 0 to 2 stay without rules.
            for(int i=0;i<borVar.Length;i++){
                bdr = new System.Windows.Controls.Border();
                bdr.BorderThickness = new System.Windows.Thickness(0.5, 0.0, 0.0, 0.0);
                bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(bdr, 3);
                System.Windows.Controls.Grid.SetColumn(bdr, borVar[i]);
                System.Windows.Controls.Grid.SetRowSpan(bdr, mnRwN-2);
                mnGrd.Children.Add(bdr);
            }
            // pakInt is cleared here. From now on it holds the first data row of each block, so
            // the block's vertical rules start below its heading.
            pakInt=0;
            // Section headings use the English strings for ChartType 0 and 11 and the other
            // strings otherwise. Each heading row spans all three columns at TitleFontSize2 and is
            // followed by a rule.
            lbl="GandMool, Bhadra and Panchak";
            if (ChartType != 0 && ChartType != 11) {
                lbl="xaMewy] Hknzk ,oa iapd";
            }
            // Each heading row is added and filled before the rows it heads, so a block's first
            // data row is the heading row plus 1; here the heading is row 13 and Gandmool is row
            // 14.
            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            mTB = new System.Windows.Controls.TextBlock();mTB.FontWeight = System.Windows.FontWeights.Bold;
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);System.Windows.Controls.Grid.SetColumnSpan(mTB,3);
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            mTB.FontSize = TitleFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = lbl;
            mnGrd.Children.Add(mTB);

            bdr = new System.Windows.Controls.Border();
            // This heading rule is 0.5 units thick, where the other horizontal rules are 1.
            bdr.BorderThickness = new System.Windows.Thickness(0.0, 0.5, 0.0, 0.0);
            bdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(bdr, mnRwN);
            System.Windows.Controls.Grid.SetColumn(bdr, 0);
            System.Windows.Controls.Grid.SetColumnSpan(bdr, 3);
            mnGrd.Children.Add(bdr);

            // Latitudes now holds items 10 to 12 of ReportsOptNm, the labels for the Gandmool,
            // Bhadra and Panchak rows. ReportsOptNm is split three times and must split into at
            // least thirteen parts.
            Latitudes = new string[] {
                ChartData.SplitResourceText(LanguageResources.GetString("ReportsOptNm"), ref LanguageResources)[10],
                ChartData.SplitResourceText(LanguageResources.GetString("ReportsOptNm"), ref LanguageResources)[11],
                ChartData.SplitResourceText(LanguageResources.GetString("ReportsOptNm"), ref LanguageResources)[12]
            };
            // panchLabels holds the words placed around a time. Item 0 goes before a start time,
            // item 1 after an end time, and item 2 stands alone when the Name is neither start nor
            // end.
            string[] panchLabels=ChartData.SplitResourceText(LanguageResources.GetString("PanchLableNm"), ref LanguageResources);
            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            // pakInt keeps the Gandmool row, the first of this block, so the vertical rules below
            // can start there.
            pakInt = mnRwN;
            // Three Separators are what prints when the category has no rows at all.
            lbl=Separator+Separator+Separator;
            drArr = pDT.Select("Category='Gandmool'","SNO ASC");
            if (drArr.Length>0){
                // Only the first row's Name decides the text. For example, Name 'GandmoolEnd' with
                // Time '14:20' gives the time with its colon replaced by TimeSeparator, then a
                // space and panchLabels[1].
                if (drArr[0]["Name"].ToString()=="GandmoolStart"){
                    lbl=drArr[0]["Time"].ToString().Replace(":", TimeSeparator);
                    lbl=panchLabels[0]+" "+lbl;
                }
                else if (drArr[0]["Name"].ToString()=="GandmoolEnd"){
                    lbl=drArr[0]["Time"].ToString().Replace(":", TimeSeparator);
                    lbl=lbl+" "+panchLabels[1];
                }
                else{
                    // Any other Name gives panchLabels[2] on its own, with no time.
                    lbl=panchLabels[2];
                }
            }
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Latitudes[0] here is the ReportsOptNm label set just above, not the tithi label from
            // SetPanchangLabels.
            mTB.Text = Latitudes[0];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = lbl;
            mnGrd.Children.Add(mTB);
                
            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            lbl=Separator+Separator+Separator;
            drArr = pDT.Select("Category='Bhadra'","SNO ASC");
            // With two or more rows, Bhadra prints the first and second times joined by Separator,
            // with no labels. With one row, 'BhadraStart' puts panchLabels[0] before the time and
            // any other Name puts panchLabels[1] after it, so Bhadra has no stand-alone
            // panchLabels[2] case.
            if (drArr.Length>1){
                lbl=drArr[0]["Time"].ToString().Replace(":", TimeSeparator)+Separator+drArr[1]["Time"].ToString().Replace(":", TimeSeparator);
            }
            else if (drArr.Length>0){
                if (drArr[0]["Name"].ToString()=="BhadraStart"){
                    lbl=drArr[0]["Time"].ToString().Replace(":", TimeSeparator);
                    lbl=panchLabels[0]+" "+lbl;
                }
                else{
                    lbl=drArr[0]["Time"].ToString().Replace(":", TimeSeparator);
                    lbl=lbl+" "+panchLabels[1];
                }
            }
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[1];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = lbl;
            mnGrd.Children.Add(mTB);

            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            lbl=Separator+Separator+Separator;
            drArr = pDT.Select("Category='Panchak'","SNO ASC");
            // Panchak follows the same three cases as Gandmool, using the Names 'PanchakStart' and
            // 'PanchakEnd'.
            if (drArr.Length>0){
                if (drArr[0]["Name"].ToString()=="PanchakStart"){
                    lbl=drArr[0]["Time"].ToString().Replace(":", TimeSeparator);
                    lbl=panchLabels[0]+" "+lbl;
                }
                else if (drArr[0]["Name"].ToString()=="PanchakEnd"){
                    lbl=drArr[0]["Time"].ToString().Replace(":", TimeSeparator);
                    lbl=lbl+" "+panchLabels[1];
                }
                else{
                    lbl=panchLabels[2];
                }
            }
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[2];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = lbl;
            mnGrd.Children.Add(mTB);

            // pakInt is the Gandmool row and mnRwN the Panchak row, so the span (mnRwN - pakInt) +
            // 1 is 3, and each rule covers just this block's three rows, for example rows 14 to
            // 16.
            for(int i=0;i<borVar.Length;i++){
                bdr = new System.Windows.Controls.Border();
                bdr.BorderThickness = new System.Windows.Thickness(0.5, 0.0, 0.0, 0.0);
                bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(bdr, pakInt);
                System.Windows.Controls.Grid.SetColumn(bdr, borVar[i]);
                System.Windows.Controls.Grid.SetRowSpan(bdr, (mnRwN-pakInt)+1);
                mnGrd.Children.Add(bdr);
            }

            // This rule closes the Panchak row before the next heading.
            bdr = new System.Windows.Controls.Border();
            bdr.BorderThickness = new System.Windows.Thickness(0.0, 1.0, 0.0, 0.0);
            bdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(bdr, mnRwN);
            System.Windows.Controls.Grid.SetColumn(bdr, 0);
            System.Windows.Controls.Grid.SetColumnSpan(bdr, 3);
            mnGrd.Children.Add(bdr);

            lbl="Sun, Moon - Rise-Set";
            if (ChartType != 0 && ChartType != 11) {
                lbl="lw;Z] pUnz & mn;kLr";
            }
            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            mTB = new System.Windows.Controls.TextBlock();mTB.FontWeight = System.Windows.FontWeights.Bold;
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);System.Windows.Controls.Grid.SetColumnSpan(mTB,3);
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            mTB.FontSize = TitleFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = lbl;
            mnGrd.Children.Add(mTB);

            bdr = new System.Windows.Controls.Border();
            bdr.BorderThickness = new System.Windows.Thickness(0.0, 1.0, 0.0, 0.0);
            bdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(bdr, mnRwN);
            System.Windows.Controls.Grid.SetColumn(bdr, 0);
            System.Windows.Controls.Grid.SetColumnSpan(bdr, 3);
            mnGrd.Children.Add(bdr);
            // Latitudes becomes four labels. Items 2 and 3 of lSeasons label sunrise and sunset,
            // and items 2 and 3 of tPanchangMoonRise label moonrise and moonset.
            Latitudes = new string[] {
                ChartData.SplitResourceText(LanguageResources.GetString("lSeasons"), ref LanguageResources)[2],
                ChartData.SplitResourceText(LanguageResources.GetString("lSeasons"), ref LanguageResources)[3],
                ChartData.SplitResourceText(LanguageResources.GetString("tPanchangMoonRise"), ref LanguageResources)[2],
                ChartData.SplitResourceText(LanguageResources.GetString("tPanchangMoonRise"), ref LanguageResources)[3]
            };
            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            // pakInt moves to the sunrise row, the first of the four rise and set rows.
            pakInt = mnRwN;
            lbl=Separator+Separator+Separator;
            // SunRise, SunSet, MoonRise and MoonSet each need at least one row, or drArr[0]
            // throws. The first row's Time prints as it is, without the TimeSeparator replacement
            // used for Gandmool, Bhadra and Panchak.
            drArr = pDT.Select("Category='SunRise'","SNO ASC");
            lbl=drArr[0]["Time"].ToString();
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[0];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            // Times in column 1 use EnglishFont at CellFontSize, while the labels in column 0 use
            // LocalFont at SmallFontSize2.
            mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = lbl;
            mnGrd.Children.Add(mTB);
                
            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            lbl=Separator+Separator+Separator;
            drArr = pDT.Select("Category='SunSet'","SNO ASC");
            lbl=drArr[0]["Time"].ToString();
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[1];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = lbl;
            mnGrd.Children.Add(mTB);

            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            lbl=Separator+Separator+Separator;
            drArr = pDT.Select("Category='MoonRise'","SNO ASC");
            lbl=drArr[0]["Time"].ToString();
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[2];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = lbl;
            mnGrd.Children.Add(mTB);
                
            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            lbl=Separator+Separator+Separator;
            drArr = pDT.Select("Category='MoonSet'","SNO ASC");
            lbl=drArr[0]["Time"].ToString();
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[3];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = lbl;
            mnGrd.Children.Add(mTB);                

            // These rules run from the sunrise row to the moonset row, four rows, so the span is
            // 4.
            for(int i=0;i<borVar.Length;i++){
                bdr = new System.Windows.Controls.Border();
                bdr.BorderThickness = new System.Windows.Thickness(0.5, 0.0, 0.0, 0.0);
                bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(bdr, pakInt);
                System.Windows.Controls.Grid.SetColumn(bdr, borVar[i]);
                System.Windows.Controls.Grid.SetRowSpan(bdr, (mnRwN-pakInt)+1);
                mnGrd.Children.Add(bdr);
            }

            bdr = new System.Windows.Controls.Border();
            bdr.BorderThickness = new System.Windows.Thickness(0.0, 1.0, 0.0, 0.0);
            bdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(bdr, mnRwN);
            System.Windows.Controls.Grid.SetColumn(bdr, 0);
            System.Windows.Controls.Grid.SetColumnSpan(bdr, 3);
            mnGrd.Children.Add(bdr);
            lbl="Inauspicious Time";
            if (ChartType != 0 && ChartType != 11) {
                lbl="v'kqHk le;";
            }
            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            mTB = new System.Windows.Controls.TextBlock();mTB.FontWeight = System.Windows.FontWeights.Bold;
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);System.Windows.Controls.Grid.SetColumnSpan(mTB,3);
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            mTB.FontSize = TitleFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = lbl;
            mnGrd.Children.Add(mTB);

            bdr = new System.Windows.Controls.Border();
            bdr.BorderThickness = new System.Windows.Thickness(0.0, 1.0, 0.0, 0.0);
            bdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(bdr, mnRwN);
            System.Windows.Controls.Grid.SetColumn(bdr, 0);
            System.Windows.Controls.Grid.SetColumnSpan(bdr, 3);
            mnGrd.Children.Add(bdr);

            // Latitudes takes items 9 to 11 of lRahuKaal for the three fixed periods. Items 12 and
            // 13 of the same resource label the Abhijit rows later.
            Latitudes = new string[] {
                ChartData.SplitResourceText(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[9],
                ChartData.SplitResourceText(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[10],
                ChartData.SplitResourceText(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[11]
            };
            // pakInt moves to the RahuKaal row, where this block's vertical rules will start.
            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            pakInt = mnRwN;
            lbl=Separator+Separator+Separator;
            // RahuKaal, GulikKaal and YamKaal need two rows each. The first row's Time is the
            // start and the second's the end, joined by '-', giving for example '07:30-09:00'.
            // Fewer than two rows throws IndexOutOfRangeException.
            drArr = pDT.Select("Category='RahuKaal'","SNO ASC");
            lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[0];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = lbl;
            mnGrd.Children.Add(mTB);

            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            lbl=Separator+Separator+Separator;
            drArr = pDT.Select("Category='GulikKaal'","SNO ASC");
            // GulikKaal and YamKaal below follow the same two-row rule as RahuKaal.
            lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[1];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = lbl;
            mnGrd.Children.Add(mTB);
                
            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            lbl=Separator+Separator+Separator;
            drArr = pDT.Select("Category='YamKaal'","SNO ASC");
            lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = Latitudes[2];
            mnGrd.Children.Add(mTB);

            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = lbl;
            mnGrd.Children.Add(mTB);
                
            // The other bad periods are optional and shown only when their category has exactly
            // two rows, so one or three rows leave the period out. Each adds its own row before
            // filling it, so mnRwN ends on the last period shown.
            drArr = pDT.Select("Category='Mrityu'","SNO ASC");
            if(drArr.Length==2){
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // TablesBadYoga is split again for each period. Items 0 to 5 go to Mrityu,
                // KaalYoga, Dagdha, Vish, Hutashan and Yamghant, in that order.
                mTB.Text = ChartData.SplitResourceText(LanguageResources.GetString("TablesBadYoga"),ref LanguageResources)[0];
                mnGrd.Children.Add(mTB);

                // Joined the same way as the fixed periods: the start from row 0 and the end from
                // row 1.
                lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
                mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);
            }

            drArr = pDT.Select("Category='KaalYoga'","SNO ASC");
            if(drArr.Length==2){
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = ChartData.SplitResourceText(LanguageResources.GetString("TablesBadYoga"),ref LanguageResources)[1];
                mnGrd.Children.Add(mTB);

                lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
                mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);
            }
            drArr = pDT.Select("Category='Dagdha'","SNO ASC");
            if (drArr.Length==2){
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = ChartData.SplitResourceText(LanguageResources.GetString("TablesBadYoga"),ref LanguageResources)[2];
                mnGrd.Children.Add(mTB);

                lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
                mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);
            }
            drArr = pDT.Select("Category='Vish'","SNO ASC");
            if (drArr.Length==2){
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = ChartData.SplitResourceText(LanguageResources.GetString("TablesBadYoga"),ref LanguageResources)[3];
                mnGrd.Children.Add(mTB);

                lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
                mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);
            }
            drArr = pDT.Select("Category='Hutashan'","SNO ASC");
            if(drArr.Length==2){
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = ChartData.SplitResourceText(LanguageResources.GetString("TablesBadYoga"),ref LanguageResources)[4];
                mnGrd.Children.Add(mTB);

                lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
                mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);
            }
            drArr = pDT.Select("Category='Yamghant'","SNO ASC");
            if(drArr.Length==2){
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = ChartData.SplitResourceText(LanguageResources.GetString("TablesBadYoga"),ref LanguageResources)[5];
                mnGrd.Children.Add(mTB);

                lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
                mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);
            }

            // pakInt is still the RahuKaal row, so the span covers the three fixed periods plus
            // the optional ones shown. With RahuKaal at row 23 and two optional periods, mnRwN is
            // 27 and the span is (27 - 23) + 1 = 5.
            for(int i=0;i<borVar.Length;i++){
                bdr = new System.Windows.Controls.Border();
                bdr.BorderThickness = new System.Windows.Thickness(0.5, 0.0, 0.0, 0.0);
                bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(bdr, pakInt);
                System.Windows.Controls.Grid.SetColumn(bdr, borVar[i]);
                System.Windows.Controls.Grid.SetRowSpan(bdr, (mnRwN-pakInt)+1);
                mnGrd.Children.Add(bdr);
            }
            bdr = new System.Windows.Controls.Border();
            bdr.BorderThickness = new System.Windows.Thickness(0.0, 1.0, 0.0, 0.0);
            bdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(bdr, mnRwN);
            System.Windows.Controls.Grid.SetColumn(bdr, 0);
            System.Windows.Controls.Grid.SetColumnSpan(bdr, 3);
            mnGrd.Children.Add(bdr);

            // Like the other headings, this one takes the English string for ChartType 0 and 11.
            lbl="Auspicious Time";
            if (ChartType != 0 && ChartType != 11) {
                lbl="'kqHk le;";
            }
            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            mTB = new System.Windows.Controls.TextBlock();mTB.FontWeight = System.Windows.FontWeights.Bold;
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);System.Windows.Controls.Grid.SetColumnSpan(mTB,3);
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            mTB.FontSize = TitleFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = lbl;
            mnGrd.Children.Add(mTB);

            bdr = new System.Windows.Controls.Border();
            bdr.BorderThickness = new System.Windows.Thickness(0.0, 1.0, 0.0, 0.0);
            bdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(bdr, mnRwN);
            System.Windows.Controls.Grid.SetColumn(bdr, 0);
            System.Windows.Controls.Grid.SetColumnSpan(bdr, 3);
            mnGrd.Children.Add(bdr);

            // Latitudes is now the whole TablesGoodYoga split. Items 0 to 6 label SarvSiddhi
            // through Prashast, and SidhiNakshtra splits the same resource again for item 9.
            Latitudes = ChartData.SplitResourceText(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources);
            // This block adds one row in advance. Each period shown fills the current row and then
            // adds the next one, so no row is left empty between periods, and the Abhijit day row
            // lands on whichever row the last period left open.
            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            // pakInt records that first row, so the rules below start at the first good period or,
            // when none is shown, at the Abhijit day row.
            pakInt = mnRwN;

            drArr = pDT.Select("Category='SarvSiddhi'","SNO ASC");
            // Like the bad periods, each good period is shown only with exactly two rows: the
            // start from row 0 and the end from row 1.
            if (drArr.Length==2){
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = Latitudes[0];
                mnGrd.Children.Add(mTB);

                lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
                mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);
                // The row is added after this period fills its own, so the next period or the
                // Abhijit day row goes into it.
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            }

            drArr = pDT.Select("Category='Siddhi'","SNO ASC");
            if (drArr.Length==2){
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = Latitudes[1];
                mnGrd.Children.Add(mTB);

                lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
                mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            }

            drArr = pDT.Select("Category='Amrit'","SNO ASC");
            if (drArr.Length==2){
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = Latitudes[2];
                mnGrd.Children.Add(mTB);

                lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
                mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            }

            drArr = pDT.Select("Category='Tripuskar'","SNO ASC");
            if (drArr.Length==2){
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = Latitudes[3];
                mnGrd.Children.Add(mTB);

                lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
                mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            }

            drArr = pDT.Select("Category='Dwipuskar'","SNO ASC");
            if (drArr.Length==2){
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = Latitudes[4];
                mnGrd.Children.Add(mTB);

                lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
                mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            }

            drArr = pDT.Select("Category='AmritSiddhi'","SNO ASC");
            if (drArr.Length==2){
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = Latitudes[5];
                mnGrd.Children.Add(mTB);

                lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
                mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            }

            drArr = pDT.Select("Category='RaviPushya'","SNO ASC");
            if(drArr.Length==2){
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // RaviPushya, GuruPushya and RajPrad build their labels from PanchOthersYogaNm
                // items 0, 1 and 2, each followed by a space and item 3.
                mTB.Text = ChartData.SplitResourceText(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[0]+" "+ChartData.SplitResourceText(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[3];
                mnGrd.Children.Add(mTB);

                lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
                mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            }

            drArr = pDT.Select("Category='GuruPushya'","SNO ASC");
            if(drArr.Length==2){
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = ChartData.SplitResourceText(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[1]+" "+ChartData.SplitResourceText(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[3];
                mnGrd.Children.Add(mTB);

                lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
                mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            }

            drArr = pDT.Select("Category='RajPrad'","SNO ASC");
            if (drArr.Length==2){
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = ChartData.SplitResourceText(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[2]+" "+ChartData.SplitResourceText(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[3];
                mnGrd.Children.Add(mTB);

                lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
                mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            }

            drArr = pDT.Select("Category='Prashast'","SNO ASC");
            if (drArr.Length==2){
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = Latitudes[6];
                mnGrd.Children.Add(mTB);

                lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
                mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            }

            drArr = pDT.Select("Category='SidhiNakshtra'","SNO ASC");
            if (drArr.Length==2){
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // SidhiNakshtra splits TablesGoodYoga afresh and takes item 9. Items 7 and 8 of
                // the array in Latitudes are not read here.
                mTB.Text =ChartData.SplitResourceText(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[9];
                mnGrd.Children.Add(mTB);

                lbl=drArr[0]["Time"].ToString()+"-"+drArr[1]["Time"].ToString();
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
                mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
            }

            // The Abhijit rows are not optional: the Day and Night selects each need at least one
            // row, or drArr[0] throws. One row holds the whole period, with its Value printed as
            // the start and its Time as the end; for example Value '11:50' and Time '12:40' give
            // '11:50-12:40'.
            drArr = pDT.Select("Category='Abhijit' and Name='Day'","SNO ASC");
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // The Abhijit labels are items 12 and 13 of lRahuKaal, so that resource must split
            // into at least fourteen parts.
            mTB.Text = ChartData.SplitResourceText(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[12];
            mnGrd.Children.Add(mTB);

            lbl=drArr[0]["Value"].ToString()+"-"+drArr[0]["Time"].ToString();
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = lbl;
            mnGrd.Children.Add(mTB);
            // Only the day row is followed by a new row, so the night row is the last row of this
            // block and mnRwN ends on it.
            mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;

            drArr = pDT.Select("Category='Abhijit' and Name='Night'","SNO ASC");
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);
            mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = ChartData.SplitResourceText(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[13];
            mnGrd.Children.Add(mTB);

            // The night Abhijit uses the same Value-to-Time form from its own first row.
            lbl=drArr[0]["Value"].ToString()+"-"+drArr[0]["Time"].ToString();
            mTB = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,1);
            mTB.FontSize = CellFontSize; mTB.FontFamily= FontResources.EnglishFont;
            mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
            mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mTB.Text = lbl;
            mnGrd.Children.Add(mTB);
            // These rules span from pakInt, the first good-period row, to the Abhijit night row.
            for(int i=0;i<borVar.Length;i++){
                bdr = new System.Windows.Controls.Border();
                bdr.BorderThickness = new System.Windows.Thickness(0.5, 0.0, 0.0, 0.0);
                bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(bdr, pakInt);
                System.Windows.Controls.Grid.SetColumn(bdr, borVar[i]);
                System.Windows.Controls.Grid.SetRowSpan(bdr, (mnRwN-pakInt)+1);
                mnGrd.Children.Add(bdr);
            }            
            // This rule under the Abhijit night row closes the last data block of the Day section.
            bdr = new System.Windows.Controls.Border();
            bdr.BorderThickness = new System.Windows.Thickness(0.0, 1.0, 0.0, 0.0);
            bdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(bdr, mnRwN);
            System.Windows.Controls.Grid.SetColumn(bdr, 0);
            System.Windows.Controls.Grid.SetColumnSpan(bdr, 3);
            mnGrd.Children.Add(bdr);
            }

            // The five tables are passed as out arguments to PanchangMonthWise. Only ht is read
            // afterwards, and the new tables created here are replaced by the call.
            System.Collections.Hashtable ht=new System.Collections.Hashtable();
            System.Collections.Hashtable ht1=new System.Collections.Hashtable();
            System.Collections.Hashtable ht2=new System.Collections.Hashtable();
            System.Collections.Hashtable ht3=new System.Collections.Hashtable();
            System.Collections.Hashtable ht4=new System.Collections.Hashtable();

            // The names given to the Panchang object come from resource manager 0 for every
            // ChartType except 1. ChartType 1 passes the control's own arrays instead.
            if(ChartType!=1){
                System.Resources.ResourceManager mrmof=ChartData.GetResourceManager(0);
                // Each array is split from one string of manager 0. mrmof is passed by ref to
                // SplitResourceText, as LanguageResources is elsewhere.
                string[] karNm1=ChartData.SplitResourceText(mrmof.GetString("AstroKaranNm"), ref mrmof);
                string[] nakName1=ChartData.SplitResourceText(mrmof.GetString("AstroNakshatraNm3"), ref mrmof);
                string[] rName1=ChartData.SplitResourceText(mrmof.GetString("AstroRasiNm3"), ref mrmof);
                string[] rName4=ChartData.SplitResourceText(mrmof.GetString("AstroRasiNm"), ref mrmof);
                string[] yogName1=ChartData.SplitResourceText(mrmof.GetString("AstroYogaNm"), ref mrmof);
                
                // The Rasi arrays cross over: SetRasiNm gets AstroRasiNm (rName4) and SetRasiNm3
                // gets AstroRasiNm3 (rName1). In the ChartType 1 branch they get RasiNames and
                // SignNames, and SetNakshatraNm gets NakshatraNames2, not the NakshatraNames3 used
                // for display above.
                pnc.SetKaranNm=karNm1;pnc.SetNakshatraNm=nakName1;pnc.SetRasiNm=rName4;pnc.SetRasiNm3=rName1;pnc.SetYogaNm=yogName1;
            }
            else{pnc.SetKaranNm=KaranNames;pnc.SetNakshatraNm=NakshatraNames2;pnc.SetRasiNm=RasiNames;pnc.SetRasiNm3=SignNames;pnc.SetYogaNm=YogaNames;}
            // The call uses DallaRa.GlobalFunction.ActiveSet.DOB, the same date shown in the
            // title. FillSubEventFlag is cleared first.
            pnc.FillSubEventFlag=false;pnc.PanchangMonthWise(DallaRa.GlobalFunction.ActiveSet.DOB,"All",0,out ht, out ht1, out ht2, out ht3, out ht4, ChartType);
            // lbl1 joins the ht entries read with int keys 0 to Count - 1, so the keys must run
            // from 0 with no gaps. Each entry is followed by separatorText and a space, so two
            // entries 'A' and 'B' give 'A' + separatorText + ' B' + separatorText + ' '.
            string lbl1="";
            if(ht.Count>0){
                for(int i=0;i<ht.Count;i++){
                    // Only for ChartType 1, colons inside an entry become TimeSeparator and commas
                    // become separatorText before the entry is added.
                    if(ChartType==1){
                       lbl1=lbl1+ht[i].ToString().Replace(":", TimeSeparator).Replace(",", separatorText)+separatorText+" ";}
                    else{lbl1=lbl1+ht[i].ToString()+separatorText+" ";}
                }
            }
            // This runs outside the dayRows block, so the notes section is added whenever lbl1 is
            // non-empty, even on a page that shows only the title.
            if(!(lbl1.Length==0)){            
                lbl="Important Details";
                if (ChartType != 0 && ChartType != 11) {
                    lbl="eq[; fooj.k";
                }
                // The notes heading, like the others, uses the English string for ChartType 0 and
                // 11, spans three columns, and gets a rule under it.
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
                mTB = new System.Windows.Controls.TextBlock();mTB.FontWeight = System.Windows.FontWeights.Bold;
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN); System.Windows.Controls.Grid.SetColumn(mTB,0);System.Windows.Controls.Grid.SetColumnSpan(mTB,3);
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                mTB.FontSize = TitleFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mTB.Text = lbl;
                mnGrd.Children.Add(mTB);

                bdr = new System.Windows.Controls.Border();
                bdr.BorderThickness = new System.Windows.Thickness(0.0, 1.0, 0.0, 0.0);
                bdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(bdr, mnRwN);
                System.Windows.Controls.Grid.SetColumn(bdr, 0);
                System.Windows.Controls.Grid.SetColumnSpan(bdr, 3);
                mnGrd.Children.Add(bdr);

                // Three rows are added, and one TextBlock starts at mnRwN - 2 with a span of 3,
                // giving the notes three rows of height. For example, after a heading on row 40
                // the text takes rows 41 to 43 and the closing rule sits on row 43.
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
                mnGrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());mnRwN++;
                mTB = new System.Windows.Controls.TextBlock();
                System.Windows.Controls.Grid.SetRow(mTB,mnRwN-2); System.Windows.Controls.Grid.SetColumn(mTB,0);System.Windows.Controls.Grid.SetColumnSpan(mTB,3);
                System.Windows.Controls.Grid.SetRowSpan(mTB,3);
                mTB.FontSize = SmallFontSize2; mTB.FontFamily= FontResources.LocalFont;
                mTB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;mTB.Margin=new System.Windows.Thickness(5,0,0,0);
                mTB.Foreground=new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                mTB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                // Wrap with Justify lets the notes fill the full width of the three spanned
                // columns, and Top alignment keeps the text at the start of its three rows.
                mTB.TextWrapping=System.Windows.TextWrapping.Wrap;
                mTB.TextAlignment=System.Windows.TextAlignment.Justify;
                mTB.Text = lbl1;
                mnGrd.Children.Add(mTB);
                bdr = new System.Windows.Controls.Border();
                bdr.BorderThickness = new System.Windows.Thickness(0.0, 1.0, 0.0, 0.0);
                bdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(bdr, mnRwN);
                System.Windows.Controls.Grid.SetColumn(bdr, 0);
                System.Windows.Controls.Grid.SetColumnSpan(bdr, 3);
                mnGrd.Children.Add(bdr);
            }
            // Without the outer border, two 1-unit vertical lines starting at row 2 draw the
            // table's sides instead. The right one is aligned Right with column index 14, which a
            // Grid places in its last column, and the left one is aligned Left in column 0. A row
            // span of mnRwN + 1 is likewise limited by the Grid to the rows that exist.
            if(!UseOuterBorder){
                bdr = new System.Windows.Controls.Border();
                bdr.BorderThickness = new System.Windows.Thickness(1.0, 0.0, 0.0, 0.0);
                bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(bdr, 2);
                System.Windows.Controls.Grid.SetColumn(bdr, 14);
                System.Windows.Controls.Grid.SetRowSpan(bdr, mnRwN+1);
                mnGrd.Children.Add(bdr);

                bdr = new System.Windows.Controls.Border();
                bdr.BorderThickness = new System.Windows.Thickness(1.0, 0.0, 0.0, 0.0);
                bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                bdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(bdr, 2);
                System.Windows.Controls.Grid.SetColumn(bdr, 0);
                System.Windows.Controls.Grid.SetRowSpan(bdr, mnRwN+1);
                mnGrd.Children.Add(bdr);
            }
            // bdr is always created and always holds the grid. Only with UseOuterBorder does it
            // get a 1-unit edge on all sides and rounded corners; otherwise it has no visible edge
            // and only wraps mnGrd.
            bdr = new System.Windows.Controls.Border();
            if(UseOuterBorder){
                bdr.BorderThickness = new System.Windows.Thickness(1.0, 1.0, 1.0, 1.0);
                bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }
            if (dayRows) {
            // AddVerticalRules and AddRangeRowRules run only when the Day row was found. ml is 13,
            // passed as it is to the first call and as 14 to the second, together with the row
            // count mnRwN + 1 and the last row mnRwN.
            int ml=13;AddVerticalRules(ref mnGrd, 3, mnRwN+1,ml);
            AddRangeRowRules(ref mnGrd, 4, ml+1,mnRwN);
            }
            // The nesting goes grid, Border, Viewbox, innerGrd, Page. innerGrd is added to Page
            // last, after every row of the grid exists.
            bdr.Child = mnGrd;
            vBForPrn.Child=bdr;
            innerGrd.Children.Add(vBForPrn);
            Page.Children.Add(innerGrd);
        }
    }
}
