/*
 * Builds one printable page with an ascendant table for a single latitude, 10:00N, as a WPF grid
 * that is wrapped in a Border and a Viewbox and then appended to the current page. Font sizes come
 * from the page scale. Heading strings come from ChartType and the language resources. Table
 * values come from DallaRa.Panchang.CallAscTableReportForPrint, run against a fixed chart whose
 * latitude is the table's own. The global ayanamsa index is swapped while the calculation runs and
 * put back at the end. The grid holds three stacked blocks of eight value columns, each column
 * with a header row, a label row and six value rows, beside a narrow label column.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Xps;
using System.Windows.Xps.Serialization;
using System.Windows.Xps.Packaging;


using GlobalFunction = DallaRa.GlobalFunction;

namespace Horoscope
{
    public sealed partial class LeoPrinting
    {
        /// <summary>
        /// Lays the page out in a fixed order: scale and font sizes, the empty nine-column grid,
        /// the title and heading rows, the calculated table, the frame rules, and last the nesting
        /// into the page. pageWidth and pageHeight feed ComputeScale and also size both grids
        /// through WidthScale and HeightScale.
        /// </summary>
        private void BuildAscendantPage3(double leftMargin, double rightMargin, double topMargin, double bottomMargin, double pageWidth, double pageHeight)
        {
            var X = leftMargin;
            var XR = rightMargin;
            var L = bottomMargin;
            StartPage();

            BaseOffset = 0;

            // ScaleX and ScaleY are read only after this call, and the margins, every column
            // width, the heading row heights and the font sizes below all depend on them.
            ComputeScale(pageWidth, pageHeight);
            var t = ScaleHorizontal(X);
            var n = ScaleVertical(topMargin);
            // The scale factor is the smaller of ScaleX and ScaleY, so fonts fit the tighter of the
            // two dimensions.
            var nt = ScaleX;
            if (ScaleX > ScaleY)
                nt = ScaleY;
            // Two font sets. ChartType 0 or 11 uses BaseSize for TitleFontSize2 and a cell font
            // two points larger. Any other value uses TitleBaseSize and a larger SmallFontSize2.
            // The int cast truncates: with BaseSize 9, Padding 0 and nt 1.45, the first set gives
            // CellFontSize (9 + 3 + 0) × 1.45 = 17.4, stored as 17.
            if (ChartType == 0 || ChartType == 11)
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * nt);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * nt);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * nt);
                CellFontSize = (int)((BaseSize + 3 + Padding) * nt);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * nt);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * nt);
                TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * nt);
                CellFontSize = (int)((BaseSize + 1 + Padding) * nt);
            }

            // One formatter turns the raw doubles from the calculation into both the header time
            // strings and the cell position strings.
            CalculationHelpers formatter = new CalculationHelpers();

            // Nine columns in all: a 40-unit label column followed by eight 75-unit value columns.
            // With ScaleX 1 they take 40 + 8 × 75 = 640 units. These are the columns 0 to 8 that
            // Column = 9 spans.
            Grid grdMain = new Grid() { Width = pageWidth * WidthScale, Height = pageHeight * HeightScale };
            grdMain.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(40d * ScaleX) });
            for (int c = 0; c < 8; c++)
            {
                grdMain.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(75d * ScaleX) });
            }

            TextBlock tblkTitle;
            // Rw holds the index of the last row added or being filled. Starting at -1 means the
            // first add followed by the increment lands on row 0.
            int Rw = -1;

            Grid grdPage = new Grid();
            grdPage.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grdPage.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            Viewbox vwb = new Viewbox();
            // Only the left and top margins pass through ScaleHorizontal and ScaleVertical. The right and bottom
            // margins are used as given.
            grdPage.Margin = new Thickness(t, n, XR, L);
            grdPage.Width = pageWidth * WidthScale;
            grdPage.Height = pageHeight * HeightScale;
            grdPage.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vwb, 0);
            Grid.SetColumn(vwb, 0);
            vwb.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill makes the Viewbox scale the framed grid to fill the cell of grdPage,
            // stretching width and height independently.
            vwb.Stretch = System.Windows.Media.Stretch.Fill;

            var owner = this;

            string[] Str, AbSt, Img;
            int CurCol;
            string strTm;
            Border brd;
            int Column, RowFirst;
            System.Windows.Documents.Run inl;
            DallaRa.Panchang ac;
            DallaRa.DtType DiTms;
            DallaRa.SetClass SetItms;
            DallaRa.TmType ttms;

            // Latitudes, Str, AbSt and Img are parallel arrays indexed by the table counter j.
            // Each holds one entry, which matches the single pass of the j loop.
            owner.Latitudes = new string[] { "10:00N" };
            Str = new string[] { "10:00" };
            AbSt = new string[] { "" };
            Img = new string[] { "" };
            CurCol = 0;
            strTm = "";
            // Column is the span used by every full-width title and rule, equal to the nine grid
            // columns.
            Column = 9;

            // Only ChartType 0 gets the first title and note. Every other value, 11 included,
            // takes the second pair of strings.
            if (ChartType == 0)
            {
                strTm = "Ascendent Table- Based on Sidereal Time";
                AbSt = new string[] { "(Rameshwaram 9:18, Cochin 9:58, Madurai 9:58, Coimbattore 11:00)" };
                Img = new string[] { "" };
            }
            else
            {
                strTm = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                AbSt = new string[] { "¼jkes'oje 9%18] dksphu 9%58] enqjbZ 9%58] dks;EcVwj 11%00½" };
                Img = new string[] { "" };
            }

            // Rows 0 and 1 hold the page title, which spans both rows and all nine columns. After
            // these two adds Rw is 1, so Rw - 1 addresses row 0.
            grdMain.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            Rw += 1;
            grdMain.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            Rw += 1;

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = TitleFontSize;
            tblkTitle.FontFamily = Fonts.TextFamily08;
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(tblkTitle, Rw - 1);
            Grid.SetRowSpan(tblkTitle, 2);
            Grid.SetColumn(tblkTitle, 0);
            Grid.SetColumnSpan(tblkTitle, Column);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = VerticalAlignment.Center;
            tblkTitle.Text = strTm;
            grdMain.Children.Add(tblkTitle);

            RowFirst = 0;

            ac = new DallaRa.Panchang();
            DiTms = new DallaRa.DtType();
            SetItms = new DallaRa.SetClass();
            // Astronomy is created only while it is still null, so an existing instance is reused.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            ttms = new DallaRa.TmType();
            // The current ayanamsa index is saved before it is forced to 7 for the table
            // calculation. It is written back as the method's last step.
            var ayanamsaIndex = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;

            for (int j = 0; j < 1; j++)
            {
                grdMain.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                Rw += 1;
                // Only the two heading rows get a fixed height of 16 × ScaleY. The title rows and
                // the table rows keep the default star height and share the rest of the grid.
                grdMain.RowDefinitions[Rw].Height = new GridLength(16d * ScaleY);

                grdMain.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                Rw += 1;
                grdMain.RowDefinitions[Rw].Height = new GridLength(16d * ScaleY);

                tblkTitle = new TextBlock();
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(tblkTitle, Rw - 1);
                Grid.SetRowSpan(tblkTitle, 2);
                Grid.SetColumn(tblkTitle, 0);
                Grid.SetColumnSpan(tblkTitle, Column);
                tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
                tblkTitle.VerticalAlignment = VerticalAlignment.Center;
                // The heading is one TextBlock built from Runs: segment 7 of the expanded
                // lBirthDetails resource, the latitude digits from Str, the direction name, then
                // the AbSt note. Each Run carries its own font, so mixed families share one
                // centred line spanning rows 2 and 3.
                inl = new System.Windows.Documents.Run() { Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] };
                inl.FontFamily = Fonts.TextFamily11;
                inl.FontSize = TitleFontSize2;
                inl.FontWeight = FontWeights.Bold;
                tblkTitle.Inlines.Add(inl);
                inl = new System.Windows.Documents.Run() { Text = " " + Str[j] + " " };
                inl.FontFamily = Fonts.TextFamily25;
                if (ChartType == 0 || ChartType == 11)
                {
                    inl.FontSize = TitleFontSize2;
                }
                else
                {
                    // Outside ChartType 0 and 11, the latitude digits are drawn 4 points smaller
                    // than the rest of the heading.
                    inl.FontSize = TitleFontSize2 - 4;
                }
                inl.FontWeight = FontWeights.Bold;
                tblkTitle.Inlines.Add(inl);
                // The direction is read from the table's own latitude.
                SetItms.Latitude.StrToLatLongType(Latitudes[j]);
                inl = new System.Windows.Documents.Run() { Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(SetItms.Latitude.Direction)] };
                inl.FontFamily = Fonts.TextFamily11;
                inl.FontSize = TitleFontSize2;
                inl.FontWeight = FontWeights.Bold;
                tblkTitle.Inlines.Add(inl);
                if (Img[j] != "")
                {
                    inl = new System.Windows.Documents.Run() { Text = separatorText + " " + Img[j] };
                    inl.FontFamily = Fonts.TextFamily11;
                    inl.FontSize = TitleFontSize2;
                    inl.FontWeight = FontWeights.Bold;
                    tblkTitle.Inlines.Add(inl);
                }
                if (AbSt[j] != "")
                {
                    inl = new System.Windows.Documents.Run() { Text = " " + AbSt[j] };
                    inl.FontFamily = Fonts.TextFamily11;
                    // The note is one point below SmallFontSize2 for ChartType 0 and 11 and one
                    // point above it otherwise. With the sizes chosen earlier, that is BaseSize +
                    // 2 against BaseSize + 6 before scaling.
                    if (ChartType == 0 || ChartType == 11)
                    {
                        inl.FontSize = SmallFontSize2 - 1;
                    }
                    else
                    {
                        inl.FontSize = SmallFontSize2 + 1;
                    }
                    tblkTitle.Inlines.Add(inl);
                }
                grdMain.Children.Add(tblkTitle);

                // A Border with only a top edge, aligned to the bottom of row 3, draws a hairline
                // under the heading across all nine columns.
                brd = new Border();
                brd.BorderThickness = new Thickness(0d, 0.25d, 0d, 0d);
                brd.CornerRadius = new CornerRadius(BorderRadius);
                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brd.HorizontalAlignment = HorizontalAlignment.Stretch;
                brd.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(brd, Rw);
                Grid.SetColumn(brd, 0);
                Grid.SetColumnSpan(brd, Column);
                grdMain.Children.Add(brd);

                string[] HMS = new string[] { "jk", "d", "fo" };

                // The 24 rows are exactly what the three blocks use. Each block takes 8 rows (a
                // header row, a label row and six value rows), so rows 4 to 27 are added here and
                // RowFirst starts at 4.
                for (int k = 0; k < 24; k++)
                {
                    grdMain.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                }
                Rw += 1;
                RowFirst = Rw;

                // The corner label in column 0 is placed once, on the header row of the first
                // block. The later blocks leave that cell empty.
                tblkTitle = new TextBlock();
                tblkTitle.FontSize = SmallFontSize2;
                tblkTitle.FontFamily = Fonts.TextFamily06;
                tblkTitle.FontWeight = FontWeights.Bold;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(tblkTitle, Rw);
                Grid.SetColumn(tblkTitle, 0);
                tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
                tblkTitle.VerticalAlignment = VerticalAlignment.Center;
                tblkTitle.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                grdMain.Children.Add(tblkTitle);

                // A fresh SetClass replaces the one used for the heading. It holds a fixed date of
                // 01/01/2001, midnight, a zero time correction and a fixed longitude and zone. Its
                // latitude is first set to 00:00N and then overwritten with Latitudes[j], so
                // latitude is the only input taken from this table.
                SetItms = new DallaRa.SetClass();
                SetItms.DOB.StrToDtType("01/01/2001");
                SetItms.TOB.StrToTmType("00:00:00");
                SetItms.Latitude.StrToLatLongType("00:00N");
                SetItms.Longitude.StrToLatLongType("82:30E");
                SetItms.Zone.StrToLatLongType("82:30E");
                SetItms.City = "Delhi";
                SetItms.Country = "India";
                SetItms.TCor = 0d;

                SetItms.Latitude.StrToLatLongType(Latitudes[j]);
                GlobalFunction.ActiveSet = null;
                // SetItms becomes the active set before SetAstroData and the table calculation are
                // called.
                GlobalFunction.ActiveSet = SetItms;
                Astronomy.SetAstroData();
                // DiTms gets the same date by printing SetItms.DOB to a string and parsing it
                // back.
                DiTms.StrToDtType(SetItms.DOB.DateToStr());
                double[] retdeout = null;
                double[] retascourse = null;
                // The calculation fills two arrays. retdeout is read once per column, at the
                // column's starting offset. retascourse is read once per value cell, so 3 blocks ×
                // 8 columns × 6 rows consume its indexes 0 to 143.
                ac.CallAscTableReportForPrint(DiTms, out retdeout, out retascourse);
                // cc is the running index into both arrays and advances only in the six-row loop.
                // Each column header therefore reads retdeout at a multiple of 6: block 0 column 2
                // reads retdeout[6], block 1 column 1 reads retdeout[48], and the last column
                // reads retdeout[138].
                var cc = 0;
                // The three blocks stack vertically. Inside each, l runs from 1 to 8 across the
                // value columns, and each column is filled top to bottom before Rw returns to the
                // block's first row.
                for (int blk = 0; blk < 3; blk++)
                {
                    for (int l = 1; l < 9; l++)
                    {
                        CurCol = l;
                        tblkTitle = new TextBlock();
                        tblkTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(tblkTitle, Rw);
                        Grid.SetColumn(tblkTitle, CurCol);
                        tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
                        tblkTitle.VerticalAlignment = VerticalAlignment.Center;
                        // The header value is formatted as a time string and parsed into ttms so
                        // that only its hour is printed. The first TimeUnitLabels entry follows in
                        // the smaller font.
                        strTm = formatter.FormatMinuteSecondRounded(retdeout[cc]);
                        ttms.StrToTmType(strTm);
                        inl = new System.Windows.Documents.Run(ttms.Hour.ToString() + " ");
                        inl.FontSize = CellFontSize;
                        inl.FontWeight = FontWeights.Bold;
                        inl.FontFamily = Fonts.TextFamily25;
                        tblkTitle.Inlines.Add(inl);
                        inl = new System.Windows.Documents.Run() { Text = TimeUnitLabels[0] };
                        inl.FontSize = SmallFontSize2;
                        inl.FontWeight = FontWeights.Bold;
                        inl.FontFamily = Fonts.TextFamily05;
                        tblkTitle.Inlines.Add(inl);
                        grdMain.Children.Add(tblkTitle);

                        // Each column pass adds a top and a bottom hairline across all nine
                        // columns of the block's header row, ruling it above and below.
                        brd = new Border();
                        brd.BorderThickness = new Thickness(0d, 0.25d, 0d, 0d);
                        brd.CornerRadius = new CornerRadius(BorderRadius);
                        brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        brd.HorizontalAlignment = HorizontalAlignment.Stretch;
                        brd.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(brd, Rw);
                        Grid.SetColumn(brd, 0);
                        Grid.SetColumnSpan(brd, Column);
                        grdMain.Children.Add(brd);

                        brd = new Border();
                        brd.BorderThickness = new Thickness(0d, 0.25d, 0d, 0d);
                        brd.CornerRadius = new CornerRadius(BorderRadius);
                        brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        brd.HorizontalAlignment = HorizontalAlignment.Stretch;
                        brd.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(brd, Rw);
                        Grid.SetColumn(brd, 0);
                        Grid.SetColumnSpan(brd, Column);
                        grdMain.Children.Add(brd);

                        Rw += 1;

                        // The label row depends on ChartType. For 0 it is built from Runs with two
                        // half-size superscript marks between colon separators. Otherwise it uses
                        // the three HMS strings in Fonts.TextFamily06 joined by colons. Unlike the
                        // font choice above, ChartType 11 takes the second form here.
                        if (ChartType == 0)
                        {
                            tblkTitle = new TextBlock();
                            tblkTitle.FontSize = CellFontSize;
                            tblkTitle.FontFamily = Fonts.TextFamily25;
                            tblkTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(tblkTitle, Rw);
                            Grid.SetColumn(tblkTitle, l);
                            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
                            tblkTitle.VerticalAlignment = VerticalAlignment.Center;
                            inl = new System.Windows.Documents.Run("s  :  ");
                            inl.BaselineAlignment = BaselineAlignment.Center;
                            inl.FontSize = CellFontSize;
                            inl.FontWeight = FontWeights.Bold;
                            inl.FontFamily = Fonts.TextFamily25;
                            tblkTitle.Inlines.Add(inl);
                            inl = new System.Windows.Documents.Run("o");
                            inl.BaselineAlignment = BaselineAlignment.Superscript;
                            // The superscript size is half of CellFontSize as a double, so it can
                            // be fractional; for example, CellFontSize 17 gives 8.5.
                            inl.FontSize = CellFontSize * 0.5d;
                            inl.FontWeight = FontWeights.Bold;
                            inl.FontFamily = Fonts.TextFamily25;
                            tblkTitle.Inlines.Add(inl);
                            inl = new System.Windows.Documents.Run("  :  ");
                            inl.BaselineAlignment = BaselineAlignment.Center;
                            inl.FontSize = CellFontSize;
                            inl.FontWeight = FontWeights.Bold;
                            inl.FontFamily = Fonts.TextFamily25;
                            tblkTitle.Inlines.Add(inl);
                            inl = new System.Windows.Documents.Run("'");
                            inl.BaselineAlignment = BaselineAlignment.Superscript;
                            inl.FontSize = CellFontSize * 0.5d;
                            inl.FontWeight = FontWeights.Bold;
                            inl.FontFamily = Fonts.TextFamily25;
                            tblkTitle.Inlines.Add(inl);
                            grdMain.Children.Add(tblkTitle);
                        }
                        else
                        {
                            tblkTitle = new TextBlock();
                            tblkTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(tblkTitle, Rw);
                            Grid.SetColumn(tblkTitle, l);
                            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
                            tblkTitle.VerticalAlignment = VerticalAlignment.Center;
                            inl = new System.Windows.Documents.Run() { Text = HMS[0] };
                            inl.FontSize = SmallFontSize2 - 1;
                            inl.FontWeight = FontWeights.Bold;
                            inl.FontFamily = Fonts.TextFamily06;
                            tblkTitle.Inlines.Add(inl);
                            inl = new System.Windows.Documents.Run() { Text = " : " };
                            inl.FontSize = CellFontSize - 1;
                            inl.FontWeight = FontWeights.Bold;
                            inl.FontFamily = Fonts.TextFamily25;
                            tblkTitle.Inlines.Add(inl);
                            inl = new System.Windows.Documents.Run() { Text = HMS[1] };
                            inl.FontSize = SmallFontSize2 - 1;
                            inl.FontWeight = FontWeights.Bold;
                            inl.FontFamily = Fonts.TextFamily06;
                            tblkTitle.Inlines.Add(inl);
                            inl = new System.Windows.Documents.Run() { Text = " : " };
                            inl.FontSize = CellFontSize - 1;
                            inl.FontWeight = FontWeights.Bold;
                            inl.FontFamily = Fonts.TextFamily25;
                            tblkTitle.Inlines.Add(inl);
                            inl = new System.Windows.Documents.Run() { Text = HMS[2] };
                            inl.FontSize = SmallFontSize2 - 1;
                            inl.FontWeight = FontWeights.Bold;
                            inl.FontFamily = Fonts.TextFamily06;
                            tblkTitle.Inlines.Add(inl);
                            grdMain.Children.Add(tblkTitle);
                        }

                        // Six value rows per column. Rw advances before each row is filled, so for
                        // the first block the values land in rows 6 to 11, after the header in row
                        // 4 and the label row in row 5.
                        for (int k = 0; k < 6; k++)
                        {
                            Rw += 1;

                            // Row labels in column 0 are written only while the first value column
                            // is filled, once per block. k × 10 formatted with D2 gives 00, 10,
                            // 20, 30, 40 and 50.
                            if (CurCol == 1)
                            {
                                tblkTitle = new TextBlock();
                                tblkTitle.FontSize = CellFontSize;
                                tblkTitle.FontFamily = Fonts.TextFamily25;
                                tblkTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(tblkTitle, Rw);
                                Grid.SetColumn(tblkTitle, 0);
                                tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
                                tblkTitle.VerticalAlignment = VerticalAlignment.Center;
                                tblkTitle.Text = String.Format("{0:D2}", k * 10);
                                grdMain.Children.Add(tblkTitle);
                            }

                            // Each cell takes the next retascourse value, formatted as a zodiac
                            // position. cc moves on after the read, so the next cell, or the next
                            // column's header, uses the following index.
                            strTm = formatter.FormatZodiacPosition(retascourse[cc]);
                            cc += 1;
                            tblkTitle = new TextBlock();
                            tblkTitle.FontSize = CellFontSize;
                            tblkTitle.FontFamily = Fonts.TextFamily25;
                            tblkTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(tblkTitle, Rw);
                            Grid.SetColumn(tblkTitle, CurCol);
                            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
                            tblkTitle.VerticalAlignment = VerticalAlignment.Center;
                            tblkTitle.Text = strTm;
                            grdMain.Children.Add(tblkTitle);
                        }

                        // The right-edge rule of the label column is added along with the first
                        // value column and spans the whole block: Rw - RowFirst + 1 gives 11 - 4 +
                        // 1 = 8 rows for the first block.
                        if (CurCol == 1)
                        {
                            brd = new Border();
                            brd.BorderThickness = new Thickness(0.25d, 0d, 0d, 0d);
                            brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            brd.HorizontalAlignment = HorizontalAlignment.Right;
                            brd.VerticalAlignment = VerticalAlignment.Stretch;
                            Grid.SetRow(brd, RowFirst);
                            Grid.SetColumn(brd, 0);
                            Grid.SetRowSpan(brd, (Rw - RowFirst) + 1);
                            grdMain.Children.Add(brd);
                        }

                        // Every value column gets a right-edge rule over the same 8 rows, which
                        // draws the vertical lines between columns.
                        brd = new Border();
                        brd.BorderThickness = new Thickness(0.25d, 0d, 0d, 0d);
                        brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        brd.HorizontalAlignment = HorizontalAlignment.Right;
                        brd.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(brd, RowFirst);
                        Grid.SetColumn(brd, CurCol);
                        Grid.SetRowSpan(brd, (Rw - RowFirst) + 1);
                        grdMain.Children.Add(brd);

                        // Rw returns to the block's first row so the next column fills the same
                        // rows. After column 8 it stays on the block's last row, so the increment
                        // below moves to the next block's header row, for example from 11 to 12.
                        if (CurCol < 8)
                        {
                            Rw = RowFirst;
                        }
                    }

                    // The new header row becomes RowFirst, the anchor for that block's row spans
                    // and its per-column resets. After the third block Rw is 28.
                    Rw += 1;
                    RowFirst = Rw;
                }
            }

            // A 0.5-unit rule along the top of row 2 and a ruled row at Rw + 1 close the table
            // band top and bottom across all nine columns.
            brd = new Border();
            brd.BorderThickness = new Thickness(0d, 0.5d, 0d, 0d);
            brd.CornerRadius = new CornerRadius(BorderRadius);
            brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            brd.HorizontalAlignment = HorizontalAlignment.Stretch;
            brd.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(brd, 2);
            Grid.SetColumn(brd, 0);
            Grid.SetColumnSpan(brd, Column);
            grdMain.Children.Add(brd);

            brd = new Border();
            brd.BorderThickness = new Thickness(0d, 0.5d, 0d, 0.5d);
            brd.CornerRadius = new CornerRadius(BorderRadius);
            brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            brd.HorizontalAlignment = HorizontalAlignment.Stretch;
            brd.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(brd, Rw + 1);
            Grid.SetColumn(brd, 0);
            Grid.SetColumnSpan(brd, Column);
            grdMain.Children.Add(brd);

            // When BordersEnabled is set, the grid gets a full 1-unit frame from the wrapping Border below
            // instead of separate left and right rules.
            if (!BordersEnabled)
            {
                brd = new Border();
                brd.BorderThickness = new Thickness(0.5d, 0d, 0.5d, 0d);
                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brd.HorizontalAlignment = HorizontalAlignment.Left;
                brd.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(brd, 2);
                Grid.SetColumn(brd, 0);
                Grid.SetRowSpan(brd, Rw + 1);
                grdMain.Children.Add(brd);

                brd = new Border();
                brd.BorderThickness = new Thickness(0.5d, 0d, 0.5d, 0d);
                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brd.HorizontalAlignment = HorizontalAlignment.Right;
                brd.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(brd, 2);
                Grid.SetColumn(brd, 14);
                Grid.SetRowSpan(brd, Rw + 1);
                grdMain.Children.Add(brd);
            }

            brd = new Border();

            // The wrapping stroke uses the same BorderRadius corners as the horizontal rules.
            if (BordersEnabled)
            {
                brd.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brd.CornerRadius = new CornerRadius(BorderRadius);
            }

            // The remaining rules are added after all cells, so they receive the final Rw, 28
            // after three blocks, and Column + 1 = 10 as arguments.
            Column = 9;
            AddVerticalRules(ref grdMain, 4, Rw + 1, Column);

            AddRowRules(ref grdMain, new int[] { 1, 2, 3 }, Column + 1, 3);

            AddRangeRowRules(ref grdMain, 5, Column + 1, Rw);

            AddVerticalRulesAt(ref grdMain, 3, new int[] { 17, 20, 23 }, 1);

            // The Border is created even when BordersEnabled is false. In that case it has no stroke and
            // only wraps the grid.
            brd.Child = grdMain;
            // The nesting runs grdMain inside the Border, the Border inside the Viewbox, the
            // Viewbox in the single cell of grdPage, and grdPage onto the page.
            vwb.Child = brd;
            grdPage.Children.Add(vwb);
            owner.Page.Children.Add(grdPage);

            // Restores the ayanamsa index saved before the calculation, so the forced value 7 does
            // not carry past this page.
            GlobalFunction.OptAyanamsaIndex = ayanamsaIndex;
        }
    }
}
