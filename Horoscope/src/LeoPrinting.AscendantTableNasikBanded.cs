/*
 * Builds one printable table page in a WPF grid for a single fixed latitude, 20:00N. BuildLayout4
 * picks font sizes from the smaller scale factor, lays out a nine-column grid and writes a two-row
 * title. It then makes a fixed chart DallaRa's active set and asks Panchang for two value arrays,
 * which fill three stacked blocks of eight columns by six value rows. While computing, it swaps
 * the global ayanamsa index to 7 and restores it at the end. The grid is wrapped in an optional
 * border, a filling Viewbox and a margin grid, and is added to Page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Resources;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, IComponentConnector
    {
        /// <summary>
        /// Draws the whole table into a new lGrid appended to Page. mLeft and mtop pass through
        /// ScaleHorizontal and ScaleVertical, while mRight and mBottom are used as given. Lit1Width
        /// and Lit1Height, times WidthScale and HeightScale, give the table size. It reads and
        /// changes shared state: ChartType, the font-size fields, Latitudes, Astronomy (created if
        /// null), DallaRa.GlobalFunction.ActiveSet and OptAyanamsaIndex.
        /// </summary>
        private void BuildLayout4(double mLeft, double mRight, double mtop, double mBottom, double Lit1Width, double Lit1Height)
        {
            BaseOffset = 0;
            // ComputeScale receives the unscaled table size and runs before every ScaleX and
            // ScaleY read below and before the two Scale helpers.
            ComputeScale(Lit1Width, Lit1Height);
            double left = ScaleHorizontal(mLeft);
            double top = ScaleVertical(mtop);
            // Fonts follow the smaller of ScaleX and ScaleY so text fits the tighter axis; for
            // example, ScaleX 1.2 and ScaleY 0.9 give scale 0.9.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // ChartType 0 and 11 share one set of sizes, and every other type gets a larger
            // small-font offset and a smaller cell offset. The (int) cast truncates: with BaseSize
            // 10, Padding 0 and scale 0.9, CellFontSize is (int)(11 × 0.9) = 9 for other types and
            // (int)(13 × 0.9) = 11 for types 0 and 11.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 1 + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 3 + Padding) * scale);
            }
            // _calc supplies the two formatters that turn the returned numbers into the header and
            // cell strings.
            CalculationHelpers _calc = new CalculationHelpers();
            Grid rc = new Grid();
            // rc is sized from the requested table size, independent of the 640 × ScaleX total of
            // its column widths; the Viewbox below stretches the framed grid to the space it gets.
            rc.Width = Lit1Width * WidthScale;
            rc.Height = Lit1Height * HeightScale;
            // One 40-wide label column plus eight 75-wide value columns, all multiplied by ScaleX:
            // 640 × ScaleX in total, e.g. 640 at ScaleX 1. Nine columns is why every full-width span
            // below is 9.
            ColumnDefinition lcol = new ColumnDefinition();
            lcol.Width = new GridLength(40 * ScaleX);
            rc.ColumnDefinitions.Add(lcol);
            for (int colNo = 0; colNo < 8; colNo++)
            {
                lcol = new ColumnDefinition();
                lcol.Width = new GridLength(75 * ScaleX);
                rc.ColumnDefinitions.Add(lcol);
            }
            // lGrid is a single-cell host whose one row and column hold the Viewbox, and it is the
            // element finally added to Page.
            Grid lGrid = new Grid();
            lGrid.RowDefinitions.Add(new RowDefinition());
            lGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox _vbx = new Viewbox();
            // lGrid carries the page margins. Left and top pass through ScaleHorizontal and ScaleVertical; right and
            // bottom are used as given.
            lGrid.Margin = new Thickness(left, top, mRight, mBottom);
            lGrid.Width = Lit1Width * WidthScale;
            lGrid.Height = Lit1Height * HeightScale;
            lGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(_vbx, 0);
            Grid.SetColumn(_vbx, 0);
            _vbx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // With Stretch.Fill the Viewbox scales its content separately in width and height, so
            // the grid's aspect ratio is not kept.
            _vbx.Stretch = Stretch.Fill;

            string[] strDateTime, strBsNo, strBsName;
            // Latitudes is a shared field replaced here. The title and the calculation index it
            // with i, as they do strDateTime, strBsNo and strBsName, so all four arrays must be at
            // least as long as the loop count below.
            Latitudes = new string[] { "20:00N" };
            strDateTime = new string[] { "20:00" };
            // ChartType 0 takes the first pair of place strings; every other type, including 11,
            // takes the second pair.
            if (ChartType == 0)
            {
                strBsNo = new string[] { "(Cuttack 20:29, Bhubaneshwar 20:15, Aurangabad 19:52)" };
                strBsName = new string[] { "Nasik" };
            }
            else
            {
                strBsNo = new string[] { "¼dVd 20%29] Hkqous'oj 20%15] vkSjaxkckn 19%52½" };
                strBsName = new string[] { "ukfld" };
            }

            int i;

            // lblText is reused for both the header string and each cell string, and lblCol is the
            // grid column being filled.
            string lblText = "";
            int lblCol = 0;

            // lblRw is the index of the last row added or filled, so it starts at -1 and the first
            // increment gives row 0. lblEnd is 9 and feeds the rule helpers at the end.
            int lblRw = -1;
            int lblEnd = 9;
            DallaRa.Panchang _panchang = new DallaRa.Panchang();
            DallaRa.DtType _dateData = new DallaRa.DtType();
            DallaRa.SetClass tmpSet = new DallaRa.SetClass();
            // Astronomy is created only when missing and is kept in the field, so later calls
            // reuse the same instance.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            DallaRa.TmType _tmData = new DallaRa.TmType();

            // The global ayanamsa index is saved and set to 7 for the calculation; the saved value
            // is written back as the method's last step.
            byte prevAyana = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
            // Runs once, because the arrays above hold one entry each; i selects the latitude,
            // time and place strings.
            for (i = 0; i < 1; i++)
            {
                rc.RowDefinitions.Add(new RowDefinition());
                lblRw = lblRw + 1;
                // Two fixed rows of 16 × ScaleY hold the title, which spans both rows (0 and 1)
                // and all nine columns.
                rc.RowDefinitions[lblRw].Height = new GridLength((16) * ScaleY);
                rc.RowDefinitions.Add(new RowDefinition());
                lblRw = lblRw + 1;
                rc.RowDefinitions[lblRw].Height = new GridLength((16) * ScaleY);

                TextBlock _titleDate1 = new TextBlock();
                _titleDate1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(_titleDate1, lblRw - 1);
                Grid.SetRowSpan(_titleDate1, 2);
                Grid.SetColumn(_titleDate1, 0);
                Grid.SetColumnSpan(_titleDate1, 9);
                _titleDate1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                _titleDate1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Run lrun = new Run();
                // The title opens with segment 7 of the expanded lBirthDetails resource, followed
                // by the time string and the direction word.
                lrun.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                lrun.FontFamily = this.Fonts.TextFamily11;
                lrun.FontSize = TitleFontSize2;
                lrun.FontWeight = FontWeights.Bold;
                _titleDate1.Inlines.Add(lrun);
                lrun = new Run();
                lrun.Text = " " + strDateTime[i] + " ";
                lrun.FontFamily = this.Fonts.TextFamily25;
                // ChartType 0 and 11 print the time at the title size; other types print it 4
                // units smaller.
                if (ChartType == 0 || ChartType == 11)
                    lrun.FontSize = TitleFontSize2;
                else lrun.FontSize = TitleFontSize2 - 4;
                lrun.FontWeight = FontWeights.Bold;
                _titleDate1.Inlines.Add(lrun);
                lrun = new Run();
                // The direction label comes from the latitude this table is computed for.
                tmpSet.Latitude.StrToLatLongType(Latitudes[i]);
                // DirectionLbl turns the parsed direction into an index into the expanded
                // direction-label list, so the N of 20:00N selects its label.
                lrun.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(tmpSet.Latitude.Direction)];
                lrun.FontFamily = this.Fonts.TextFamily11;
                lrun.FontSize = TitleFontSize2;
                lrun.FontWeight = FontWeights.Bold;
                _titleDate1.Inlines.Add(lrun);

                // The place name and the place list are each added only when non-empty. Both are
                // set non-empty above, so both appear.
                if (strBsName[i] != "")
                {
                    lrun = new Run();
                    // separatorText is a shared field placed before the place name.
                    lrun.Text = separatorText + " " + strBsName[i];
                    lrun.FontFamily = this.Fonts.TextFamily11;
                    lrun.FontSize = TitleFontSize2;
                    lrun.FontWeight = FontWeights.Bold;
                    _titleDate1.Inlines.Add(lrun);
                }
                if (strBsNo[i] != "")
                {
                    lrun = new Run();
                    lrun.Text = " " + strBsNo[i];
                    lrun.FontFamily = this.Fonts.TextFamily11;
                    // The place list is one unit smaller than SmallFontSize2 for types 0 and 11
                    // and one unit larger for the rest.
                    if (ChartType == 0 || ChartType == 11)
                        lrun.FontSize = SmallFontSize2 - 1;
                    else lrun.FontSize = SmallFontSize2 + 1;
                    _titleDate1.Inlines.Add(lrun);
                }
                rc.Children.Add(_titleDate1);
                // A border with only a 0.25 top edge, bottom-aligned in row 1, draws a rule under
                // the title across all nine columns.
                Border lBrd = new Border();
                lBrd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                lBrd.CornerRadius = new CornerRadius(BorderRadius);
                lBrd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                lBrd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                lBrd.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(lBrd, lblRw);
                Grid.SetColumn(lBrd, 0);
                Grid.SetColumnSpan(lBrd, 9);
                rc.Children.Add(lBrd);
                // hms holds the three sub-heading strings used when ChartType is not 0; ChartType
                // 0 builds its sub-heading from inline runs instead.
                string[] hms = new string[3] { "jk", "d", "fo" };
                // These are default star-sized rows. After the two fixed 16 * ScaleY header rows,
                // these 24 split the rest of rc.Height equally. 24 = 3 blocks × 8 rows, matching
                // the loops below.
                for (int nextHour = 0; nextHour < 24; nextHour++)
                {
                    rc.RowDefinitions.Add(new RowDefinition());
                }

                // lblRw moves from 1 to 2, the first of the 24 data rows. lblRwStart keeps each
                // block's first row for the vertical rules.
                lblRw = lblRw + 1;

                int lblRwStart = lblRw;

                // Row 2, column 0 gets segment 1 of the expanded PanchHMS resource as the
                // label-column heading, and only the first block gets it.
                TextBlock _eaDATE1 = new TextBlock();
                _eaDATE1.FontSize = SmallFontSize2;
                _eaDATE1.FontFamily = this.Fonts.TextFamily06;
                _eaDATE1.FontWeight = FontWeights.Bold;
                _eaDATE1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(_eaDATE1, lblRw);
                Grid.SetColumn(_eaDATE1, 0);
                _eaDATE1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                _eaDATE1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                _eaDATE1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                rc.Children.Add(_eaDATE1);
                // A fresh set replaces the one used for the title's direction. It is filled with
                // fixed date, time, place and zone values, and its 00:00N latitude is then
                // overwritten with Latitudes[i].
                tmpSet = new DallaRa.SetClass();
                tmpSet.DOB.StrToDtType("01/01/2001");
                tmpSet.TOB.StrToTmType("00:00:00");
                tmpSet.Latitude.StrToLatLongType("00:00N");
                tmpSet.Longitude.StrToLatLongType("82:30E");
                tmpSet.Zone.StrToLatLongType("82:30E");
                tmpSet.City = "Delhi";
                tmpSet.Country = "India";
                tmpSet.TCor = 0;
                tmpSet.Latitude.StrToLatLongType(Latitudes[i]);
                // From here on, every DallaRa call reads tmpSet. SetAstroData has to come after
                // this assignment so it computes for the table's latitude.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = tmpSet;
                // This call sits between the ActiveSet assignment and the report call, so the
                // report works from data computed for tmpSet.
                Astronomy.SetAstroData();
                // _dateData copies the fixed date from tmpSet, so the report is produced for that
                // date.
                _dateData.StrToDtType(tmpSet.DOB.DateToStr());
                double[] panchayntua = null;
                double[] ashtotarytua = null;
                // Each column header reads panchayntua at kCount before its six cells advance
                // kCount, so headers use indexes 0, 6, 12 … 138. Cells read ashtotarytua at 0 to
                // 143 in order (3 blocks × 8 columns × 6 rows = 144). The arrays therefore need at
                // least 139 and 144 entries.
                _panchang.CallAscTableReportForPrint(_dateData, out panchayntua, out ashtotarytua);
                int kCount = 0;

                // Three blocks are stacked down the page, each eight rows tall: a header row, a
                // sub-heading row and six value rows. Columns 1 to 8 are filled one after another,
                // each starting again from the block's first row.
                for (int Colcunt = 0; Colcunt < 3; Colcunt++)
                {
                    for (int kCauntC = 1; kCauntC < 9; kCauntC++)
                    {
                        lblCol = kCauntC;
                        _eaDATE1 = new TextBlock();
                        _eaDATE1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(_eaDATE1, lblRw);
                        Grid.SetColumn(_eaDATE1, lblCol);
                        _eaDATE1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        _eaDATE1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The header value passes through FormatMinuteSecondRounded and is parsed
                        // back into _tmData. Only its Hour field is printed, followed by
                        // TimeUnitLabels[0] in a smaller font.
                        lblText = _calc.FormatMinuteSecondRounded(panchayntua[kCount]);
                        _tmData.StrToTmType(lblText);
                        lrun = new Run(_tmData.Hour.ToString() + " ");
                        lrun.FontSize = CellFontSize;
                        lrun.FontWeight = FontWeights.Bold;
                        lrun.FontFamily = this.Fonts.TextFamily25;
                        _eaDATE1.Inlines.Add(lrun);
                        lrun = new Run();
                        lrun.Text = TimeUnitLabels[0];
                        lrun.FontSize = SmallFontSize2;
                        lrun.FontWeight = FontWeights.Bold;
                        lrun.FontFamily = this.Fonts.TextFamily05;
                        _eaDATE1.Inlines.Add(lrun);
                        rc.Children.Add(_eaDATE1);
                        // Top and bottom 0.25 rules across all nine columns frame the header row.
                        // They are added for every column at the same row and span.
                        Border _eaBRD = new Border();
                        _eaBRD.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        _eaBRD.CornerRadius = new CornerRadius(BorderRadius);
                        _eaBRD.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        _eaBRD.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        _eaBRD.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        Grid.SetRow(_eaBRD, lblRw);
                        Grid.SetColumn(_eaBRD, 0);
                        Grid.SetColumnSpan(_eaBRD, 9);
                        rc.Children.Add(_eaBRD);
                        _eaBRD = new Border();
                        _eaBRD.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        _eaBRD.CornerRadius = new CornerRadius(BorderRadius);
                        _eaBRD.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        _eaBRD.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        _eaBRD.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        Grid.SetRow(_eaBRD, lblRw);
                        Grid.SetColumn(_eaBRD, 0);
                        Grid.SetColumnSpan(_eaBRD, 9);
                        rc.Children.Add(_eaBRD);

                        // The next row is the sub-heading row of the current column.
                        lblRw = lblRw + 1;

                        // ChartType 0 writes an 's' run and then colons separating two half-size
                        // superscript marks. Other types write the three hms strings in
                        // TextFamily06, separated by colons in TextFamily25.
                        if (ChartType == 0)
                        {
                            _eaDATE1 = new TextBlock();
                            _eaDATE1.FontSize = CellFontSize;
                            _eaDATE1.FontFamily = this.Fonts.TextFamily25;
                            _eaDATE1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(_eaDATE1, lblRw);
                            Grid.SetColumn(_eaDATE1, kCauntC);
                            _eaDATE1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            _eaDATE1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            lrun = new Run("s  :  ");
                            lrun.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            lrun.FontSize = CellFontSize;
                            lrun.FontWeight = FontWeights.Bold;
                            lrun.FontFamily = this.Fonts.TextFamily25;
                            _eaDATE1.Inlines.Add(lrun);
                            lrun = new Run("o");
                            lrun.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            lrun.FontSize = CellFontSize * 0.5;
                            lrun.FontWeight = FontWeights.Bold;
                            lrun.FontFamily = this.Fonts.TextFamily25;
                            _eaDATE1.Inlines.Add(lrun);
                            lrun = new Run("  :  ");
                            lrun.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            lrun.FontSize = CellFontSize;
                            lrun.FontWeight = FontWeights.Bold;
                            lrun.FontFamily = this.Fonts.TextFamily25;
                            _eaDATE1.Inlines.Add(lrun);
                            lrun = new Run("'");
                            lrun.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            lrun.FontSize = CellFontSize * 0.5;
                            lrun.FontWeight = FontWeights.Bold;
                            lrun.FontFamily = this.Fonts.TextFamily25;
                            _eaDATE1.Inlines.Add(lrun);
                            rc.Children.Add(_eaDATE1);
                        }
                        else
                        {
                            _eaDATE1 = new TextBlock();
                            _eaDATE1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(_eaDATE1, lblRw);
                            Grid.SetColumn(_eaDATE1, kCauntC);
                            _eaDATE1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            _eaDATE1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            lrun = new Run();
                            lrun.Text = hms[0];
                            lrun.FontSize = SmallFontSize2 - 1;
                            lrun.FontWeight = FontWeights.Bold;
                            lrun.FontFamily = this.Fonts.TextFamily06;
                            _eaDATE1.Inlines.Add(lrun);
                            lrun = new Run(" : ");
                            lrun.FontSize = CellFontSize - 1;
                            lrun.FontWeight = FontWeights.Bold;
                            lrun.FontFamily = this.Fonts.TextFamily25;
                            _eaDATE1.Inlines.Add(lrun);
                            lrun = new Run();
                            lrun.Text = hms[1];
                            lrun.FontSize = SmallFontSize2 - 1;
                            lrun.FontWeight = FontWeights.Bold;
                            lrun.FontFamily = this.Fonts.TextFamily06;
                            _eaDATE1.Inlines.Add(lrun);
                            lrun = new Run(" : ");
                            lrun.FontSize = CellFontSize - 1;
                            lrun.FontWeight = FontWeights.Bold;
                            lrun.FontFamily = this.Fonts.TextFamily25;
                            _eaDATE1.Inlines.Add(lrun);
                            lrun = new Run();
                            lrun.Text = hms[2];
                            lrun.FontSize = SmallFontSize2 - 1;
                            lrun.FontWeight = FontWeights.Bold;
                            lrun.FontFamily = this.Fonts.TextFamily06;
                            _eaDATE1.Inlines.Add(lrun);
                            rc.Children.Add(_eaDATE1);
                        }
                        // Six value rows follow the sub-heading. Only while column 1 is filled
                        // does column 0 get row labels, nextHour × 10 as two digits (00, 10, 20,
                        // 30, 40, 50), so each block gets its labels once.
                        for (int nextHour = 0; nextHour < 6; nextHour++)
                        {
                            lblRw = lblRw + 1;
                            if (lblCol == 1)
                            {
                                _eaDATE1 = new TextBlock();
                                _eaDATE1.FontSize = CellFontSize;
                                _eaDATE1.FontFamily = this.Fonts.TextFamily25;
                                _eaDATE1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(_eaDATE1, lblRw);
                                Grid.SetColumn(_eaDATE1, 0);
                                _eaDATE1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                _eaDATE1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                _eaDATE1.Text = string.Format("{0:D2}", nextHour * 10);
                                rc.Children.Add(_eaDATE1);
                            }
                            // Each cell takes the next ashtotarytua entry through
                            // FormatZodiacPosition. kCount advances only here, once per cell,
                            // which moves the next header's panchayntua index on by 6.
                            lblText = _calc.FormatZodiacPosition(ashtotarytua[kCount]);
                            kCount++;
                            _eaDATE1 = new TextBlock();
                            _eaDATE1.FontSize = CellFontSize;
                            _eaDATE1.FontFamily = this.Fonts.TextFamily25;
                            _eaDATE1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(_eaDATE1, lblRw);
                            Grid.SetColumn(_eaDATE1, lblCol);
                            _eaDATE1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            _eaDATE1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            _eaDATE1.Text = lblText;
                            rc.Children.Add(_eaDATE1);

                        }
                        // After column 1's cells, the right edge of column 0 gets a rule over the
                        // block's rows: lblRw - lblRwStart + 1 = 7 + 1 = 8.
                        if (lblCol == 1)
                        {
                            _eaBRD = new Border();
                            _eaBRD.BorderThickness = new Thickness(0.25, 0, 0, 0);
                            _eaBRD.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            _eaBRD.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            _eaBRD.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            Grid.SetRow(_eaBRD, lblRwStart);
                            Grid.SetColumn(_eaBRD, 0);
                            Grid.SetRowSpan(_eaBRD, lblRw - lblRwStart + 1);
                            rc.Children.Add(_eaBRD);

                        }
                        // Each value column gets its own right-edge rule over the same eight rows.
                        _eaBRD = new Border();
                        _eaBRD.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        _eaBRD.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        _eaBRD.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        _eaBRD.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        Grid.SetRow(_eaBRD, lblRwStart);
                        Grid.SetColumn(_eaBRD, lblCol);
                        Grid.SetRowSpan(_eaBRD, lblRw - lblRwStart + 1);
                        rc.Children.Add(_eaBRD);
                        // Columns 1 to 7 send lblRw back to the block's first row for the next
                        // column. Column 8 leaves it on the block's last row, so the increment
                        // below starts the next block: rows 2–9, 10–17 and 18–25, after which
                        // lblRw is 26.
                        if (lblCol < 8)
                            lblRw = lblRwStart;
                    }
                    lblRw = lblRw + 1;
                    lblRwStart = lblRw;
                }
            }



            // A 0.5 rule on top of row 2, the first block's header row, heavier than the 0.25
            // rules inside the blocks.
            Border bdr_ChartBorder1;
            bdr_ChartBorder1 = new Border();
            bdr_ChartBorder1.BorderThickness = new Thickness(0, 0.5, 0, 0);
            bdr_ChartBorder1.CornerRadius = new CornerRadius(BorderRadius);
            bdr_ChartBorder1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bdr_ChartBorder1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bdr_ChartBorder1.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(bdr_ChartBorder1, 2);
            Grid.SetColumn(bdr_ChartBorder1, 0);
            Grid.SetColumnSpan(bdr_ChartBorder1, 9);
            rc.Children.Add(bdr_ChartBorder1);

            // A second full-width border, bottom-aligned, with 0.5 lines on top and bottom, placed
            // from lblRw as the loops left it.
            bdr_ChartBorder1 = new Border();
            bdr_ChartBorder1.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            bdr_ChartBorder1.CornerRadius = new CornerRadius(BorderRadius);
            bdr_ChartBorder1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bdr_ChartBorder1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bdr_ChartBorder1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(bdr_ChartBorder1, lblRw + 1);
            Grid.SetColumn(bdr_ChartBorder1, 0);
            Grid.SetColumnSpan(bdr_ChartBorder1, 9);
            rc.Children.Add(bdr_ChartBorder1);
            // BordersEnabled chooses the frame. When it is set, chk draws a full border around the grid;
            // otherwise only side lines are drawn inside the grid.
            if (!BordersEnabled)
            {
                bdr_ChartBorder1 = new Border();
                bdr_ChartBorder1.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                bdr_ChartBorder1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bdr_ChartBorder1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                bdr_ChartBorder1.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(bdr_ChartBorder1, 2);
                Grid.SetColumn(bdr_ChartBorder1, 0);
                Grid.SetRowSpan(bdr_ChartBorder1, lblRw + 1);
                rc.Children.Add(bdr_ChartBorder1);
                bdr_ChartBorder1 = new Border();
                bdr_ChartBorder1.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                bdr_ChartBorder1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bdr_ChartBorder1.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bdr_ChartBorder1.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(bdr_ChartBorder1, 2);
                Grid.SetColumn(bdr_ChartBorder1, 14);
                Grid.SetRowSpan(bdr_ChartBorder1, lblRw + 1);
                rc.Children.Add(bdr_ChartBorder1);

            }

            Border chk = new Border();
            // chk always wraps rc. Without BordersEnabled it has no thickness and adds no line.
            if (BordersEnabled)
            {
                chk.BorderThickness = new Thickness(1, 1, 1, 1);
                chk.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                chk.CornerRadius = new CornerRadius(BorderRadius);
            }



            // The rule helpers take rc by reference and run before rc is placed in chk; with the
            // counts above, lblRw + 1 is 27 and lblEnd + 1 is 10.
            AddVerticalRules(ref rc, 4, lblRw + 1, lblEnd);

            AddRowRules(ref rc, new int[] { 1, 2, 3 }, lblEnd + 1, 3);

            AddRangeRowRules(ref rc, 5, lblEnd + 1, lblRw);
            AddVerticalRulesAt(ref rc, 3, new int[] { 17, 20, 23 }, 1);
            // Nesting order: rc inside chk, chk inside the Viewbox, the Viewbox in lGrid's single
            // cell, and lGrid added to Page.
            chk.Child = rc;
            _vbx.Child = chk;

            lGrid.Children.Add(_vbx);
            Page.Children.Add(lGrid);
            // Writes back the ayanamsa index saved before the calculation. ActiveSet is not
            // restored and stays set to tmpSet.
            DallaRa.GlobalFunction.OptAyanamsaIndex = prevAyana;
        }
    }
}
