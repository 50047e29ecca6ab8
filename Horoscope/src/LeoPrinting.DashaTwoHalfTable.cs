/*
 * Lays out a two-half table of period results as WPF elements and adds it to Page for one printed
 * page of the LeoPrinting control. BuildDashaGrid2 runs a Dashas calculation twice. Each pass
 * fills the shared DashaResults, DashaCount, DateStrings and TimeStrings fields, and those values
 * become TextBlocks in a four-column Grid: columns 0 and 1 for the first pass, 2 and 3 for the
 * second. Name tables chosen by pageNo turn the numeric codes in DashaResults into text. The table
 * is wrapped in an optional Border, scaled by a Viewbox and placed by an outer Grid's margin. A
 * "00/00/0000" end date sets HasEmptyDate, and while it stays set any later call returns at once.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds one table from the page number, the chosen set, the header option, a position and
        /// a size. X and Y become the left and top margins after scaling, while DivLineOffRight and
        /// DivLineOffBottom are used unscaled as the right and bottom margins. gender reaches only
        /// the first calculation, because the second pass replaces it with 1.
        /// </summary>
        private void BuildDashaGrid2(sbyte gender, byte activeSet, int pageNo, byte dashaOption, double X, double DivLineOffRight, double Y, double DivLineOffBottom, double width, double height)
        {
            // HasEmptyDate is a field, not a local. Once an earlier call has seen a "00/00/0000"
            // end date, every call returns here and draws nothing while the field stays true.
            if (HasEmptyDate == true) return;

            double width3 = X, off_right = DivLineOffRight, off_bottom = DivLineOffBottom;
            BaseOffset = 0;
            // ScaleX and ScaleY are read right after this call, so it must run before them for
            // this width and height.
            ComputeScale(width, height);

            double borderX = ScaleHorizontal(width3);
            double borderY = ScaleVertical(Y);
            // Taking the smaller of the two factors keeps text from outgrowing the tighter
            // direction. For example, ScaleX 1.2 and ScaleY 0.8 give a scale of 0.8.
            double scale = ScaleX;
            if (ScaleY < ScaleX)
                scale = ScaleY;
            // The int cast truncates both sizes to whole points. For example, BaseSize 10, Padding
            // 2 and scale 0.8 give SmallFontSize2 = (int)9.6 = 9. SmallFontSize2 is used for
            // labels and names, and CellFontSize for numbers and dates.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);

            {
                // CDashColDefi is the table itself, and every cell below is added to it. It starts
                // with no rows, and rows are appended as cells are placed on the first pass.
                Grid CDashColDefi = new Grid()
                {
                    Width = width * WidthScale,
                    Height = height * HeightScale,
                };

                // The column widths are 40, 100, 40 and 100, each times ScaleX. That gives a narrow
                // name column and a wide date column for each half of the table.
                var oneColum = new ColumnDefinition() { Width = new GridLength(40 * ScaleX) };

                CDashColDefi.ColumnDefinitions.Add(oneColum);

                oneColum = new ColumnDefinition()
                {
                    Width = new GridLength(100 * ScaleX)
                };

                CDashColDefi.ColumnDefinitions.Add(oneColum);

                oneColum = new ColumnDefinition() { Width = new GridLength(40 * ScaleX) };

                CDashColDefi.ColumnDefinitions.Add(oneColum);

                oneColum = new ColumnDefinition()
                {
                    Width = new GridLength(100 * ScaleX)
                };

                CDashColDefi.ColumnDefinitions.Add(oneColum);


                // grid2 is a one-cell host that holds the Viewbox and places the table on the page
                // through its margin.
                Grid grid2 = new Grid();
                grid2.RowDefinitions.Add(new RowDefinition());
                grid2.ColumnDefinitions.Add(new ColumnDefinition());

                var viewBox = new Viewbox();


                // Only the left and top values go through ScaleHorizontal and ScaleVertical. The
                // right and bottom offsets are used as given.
                grid2.Margin = new Thickness(borderX, borderY, off_right, off_bottom);
                grid2.Width = width * WidthScale;
                grid2.Height = height * HeightScale;
                grid2.HorizontalAlignment = HorizontalAlignment.Stretch;


                Grid.SetRow(viewBox, 0);
                Grid.SetColumn(viewBox, 0);
                viewBox.HorizontalAlignment = HorizontalAlignment.Center;
                viewBox.VerticalAlignment = VerticalAlignment.Top;
                // Uniform stretch scales the table by one factor in both directions, so the column
                // ratios and text proportions are kept when it is fitted into grid2.
                viewBox.Stretch = System.Windows.Media.Stretch.Uniform;

                TextBlock grdDasaName = new TextBlock();

                // RowNo1 starts at -1 so that the first increment puts the header in row 0. cVal
                // indexes DateStrings and TimeStrings, and RowNo is set again on each pass further
                // down.
                int RowNo1 = -1, RowNo, j, cVal = 0;

                // Latitudes holds the expanded segments of the tDasha resource. Segments 1 to 3
                // become the labels that follow the three numbers in the summary line.
                Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tDasha"), ref LanguageResources);
                // HeaderTexts joins the DasaOptNm resource with segment 1 of the expanded
                // VPDashaOptNm resource, using SegmentSeparator, and then expands the result.
                // dashaOption must be a valid index into that result.
                HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DasaOptNm") + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPDashaOptNm"), ref LanguageResources)[1], ref LanguageResources);

                Run run = new Run();
                string txt_sbCdashalordA = "";

                // The name tables depend on pageNo. Page 7 fills slots 1 to 8, pages 8 and 9 fill
                // slots 1 to 12, and any other page fills slots 0 to 12. Codes read from
                // DashaResults are used as indices here, so they must land in the range filled for
                // the page.
                if (pageNo == 7)
                {
                    for (j = 1; j <= 8; j++)
                    {
                        // LongNames feeds the sub-period name column and is filled the same way
                        // whatever activeSet is.
                        LongNames[j] = DashaNames[j - 1];

                        // With activeSet below 3, the short forms are used in DisplayNames, which feeds
                        // the lord line. From 3 up, full names are used.
                        if (activeSet < 3)
                            DisplayNames[j] = DashaAbbrevs[j - 1];
                        else
                            DisplayNames[j] = DashaNames[j - 1];

                    }
                }
                else if (pageNo > 7 && pageNo < 10)
                {
                    for (j = 1; j <= 12; j++)
                    {
                        LongNames[j] = SignNames[j - 1];

                        if (activeSet < 3)
                            DisplayNames[j] = RasiNames[j - 1];
                        else
                            DisplayNames[j] = SignNames[j - 1];
                    }
                }
                else
                {
                    // Unlike the two branches above, this one also fills slot 0, so a code of 0
                    // resolves to a name here.
                    for (j = 0; j <= 12; j++)
                    {
                        LongNames[j] = PlanetNames2[j];

                        if (activeSet < 3)
                            DisplayNames[j] = PlanetNames[j];
                        else
                            DisplayNames[j] = PlanetNames2[j];
                    }
                }



                // Each call makes a new Dashas object, and both passes below use it.
                DashaData = new Dashas();

                DashaMode = 1;
                Dashas.FlagPrint = false;
                int ColNum = 0;
                // Each pass overwrites DashaResults, DashaCount, DateStrings and TimeStrings.
                // Anything from the first half must therefore be drawn before the loop comes round
                // again.
                for (int counter = 0; counter < 2; counter++)
                {
                    cVal = 0;

                    // DashaMode is 1 on the first pass and 0 on the second, so each half of the table
                    // comes from a different CallDashaCalc overload.
                    if (DashaMode == 1)
                    {
                        DashaData.CallDashaCalc(DashaMode, gender, activeSet, pageNo, ref DashaResults, ref DashaCount);
                    }
                    else if (DashaMode == 0)
                    {
                        DashaData.CallDashaCalc(gender, activeSet, pageNo, ref DashaResults, ref DashaCount);
                    }
                    else
                    {
                        DashaData.CallDashaCalc(activeSet, pageNo, ref DashaResults, ref DashaCount);
                    }

                    // Even indices 20 to 44 hold 13 date values, which go into slots 0 to 12 of
                    // DateStrings and TimeStrings. DashaResults[20] gives slot 0, DashaResults[22]
                    // gives slot 1, and DashaResults[44] gives slot 12. Slot 0 is printed as the
                    // first date of the half, and later slots are the sub-period dates.
                    for (j = 20; j <= 44; j = j + 2)
                    {
                        GetDateAndTimeText(DashaResults[j], out DateStrings[cVal], out TimeStrings[cVal]);
                        ++cVal;
                    }

                    // The header and the summary line are built only on the first pass and span
                    // all four columns, so the second half has neither of its own.
                    if (counter == 0)
                    {
                        CDashColDefi.RowDefinitions.Add(new RowDefinition());
                        ++RowNo1;

                        grdDasaName = new TextBlock();
                        grdDasaName.FontSize = SmallFontSize2;
                        grdDasaName.FontFamily = Fonts.TextFamily11;
                        grdDasaName.FontWeight = FontWeights.Bold;
                        Grid.SetRow(grdDasaName, RowNo1);
                        Grid.SetColumn(grdDasaName, ColNum);
                        Grid.SetColumnSpan(grdDasaName, 4);
                        grdDasaName.VerticalAlignment = VerticalAlignment.Center;
                        grdDasaName.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        grdDasaName.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        // dashaOption picks the header text from HeaderTexts.
                        grdDasaName.Text = HeaderTexts[dashaOption];

                        CDashColDefi.Children.Add(grdDasaName);

                        run = new Run();
                        txt_sbCdashalordA = "";
                        grdDasaName = new TextBlock();

                        // DashaResults[14] indexes DisplayNames, so it must fall inside the range filled
                        // above for this pageNo.
                        j = (int)DashaResults[14];
                        // The summary line is one TextBlock of seven Runs. The name from
                        // DisplayNames and the three Latitudes labels use TextFamily11 at
                        // SmallFontSize2, and they alternate with DashaResults[6], [7] and [8] in
                        // TextFamily25 at CellFontSize.
                        txt_sbCdashalordA = DisplayNames[j];
                        txt_sbCdashalordA = txt_sbCdashalordA + " ";
                        run = new Run();
                        run.FontFamily = Fonts.TextFamily11;
                        run.Text = txt_sbCdashalordA;
                        run.FontSize = SmallFontSize2;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        grdDasaName.Inlines.Add(run);

                        txt_sbCdashalordA = DashaResults[6].ToString();
                        run = new Run();
                        run.FontFamily = Fonts.TextFamily25;
                        run.Text = txt_sbCdashalordA;
                        run.FontSize = CellFontSize;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        grdDasaName.Inlines.Add(run);

                        txt_sbCdashalordA = Latitudes[1] + " ";
                        run = new Run();
                        run.FontFamily = Fonts.TextFamily11;
                        run.Text = txt_sbCdashalordA;
                        run.FontSize = SmallFontSize2;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        grdDasaName.Inlines.Add(run);

                        txt_sbCdashalordA = DashaResults[7].ToString();
                        run = new Run();
                        run.FontFamily = Fonts.TextFamily25;
                        run.Text = txt_sbCdashalordA;
                        run.FontSize = CellFontSize;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        grdDasaName.Inlines.Add(run);

                        txt_sbCdashalordA = Latitudes[2] + " ";
                        run = new Run();
                        run.FontFamily = Fonts.TextFamily11;
                        run.Text = txt_sbCdashalordA;
                        run.FontSize = SmallFontSize2;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        grdDasaName.Inlines.Add(run);

                        txt_sbCdashalordA = DashaResults[8].ToString();
                        run = new Run();
                        run.FontFamily = Fonts.TextFamily25;
                        run.Text = txt_sbCdashalordA;
                        run.FontSize = CellFontSize;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        grdDasaName.Inlines.Add(run);

                        txt_sbCdashalordA = Latitudes[3];
                        run = new Run();
                        run.FontFamily = Fonts.TextFamily11;
                        run.Text = txt_sbCdashalordA;
                        run.FontSize = SmallFontSize2;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        grdDasaName.Inlines.Add(run);

                        // The summary line takes row 1, below the header in row 0.
                        CDashColDefi.RowDefinitions.Add(new RowDefinition());
                        ++RowNo1;


                        Grid.SetRow(grdDasaName, RowNo1);
                        Grid.SetColumn(grdDasaName, ColNum);
                        Grid.SetColumnSpan(grdDasaName, 4);
                        grdDasaName.VerticalAlignment = VerticalAlignment.Center;
                        grdDasaName.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

                        CDashColDefi.Children.Add(grdDasaName);
                    }


                    // RowNo selects the date that closes the period, and it also caps how many
                    // sub-period rows are printed. By default it is DashaCount, the count returned by
                    // the calculation. Page 8 forces 12, and page 11 with activeSet above 1 forces
                    // 3.
                    RowNo = DashaCount;

                    if ((pageNo == 8))
                    {
                        // With RowNo at 12, the end date comes from slot 12, the value converted
                        // from DashaResults[44].
                        RowNo = 12;
                    }
                    else if ((pageNo == 11 && activeSet > 1))
                    {
                        RowNo = 3;
                    }

                    // The check uses the RowNo slot, the date printed as the end of the period.
                    // Setting the flag does not stop this call: the table is still finished and
                    // added, and only later calls return early.
                    if (DateStrings[RowNo] == "00/00/0000")
                    {
                        HasEmptyDate = true;
                    }


                    // With activeSet up to 3, dates are printed alone. Above 3, each date is
                    // followed by a space and its TimeStrings entry. The sub-period loop repeats
                    // the same split.
                    if (activeSet <= 3)
                    {
                        // Row definitions are added only on the first pass. The second pass reuses
                        // the same rows, which it reaches because RowNo1 is reset to 1 at the end
                        // of the first pass.
                        if (counter == 0)
                            CDashColDefi.RowDefinitions.Add(new RowDefinition());

                        ++RowNo1;
                        grdDasaName = new TextBlock();
                        grdDasaName.FontSize = CellFontSize;
                        grdDasaName.FontFamily = Fonts.TextFamily25;

                        Grid.SetRow(grdDasaName, RowNo1);
                        Grid.SetColumn(grdDasaName, ColNum);
                        Grid.SetColumnSpan(grdDasaName, 2);
                        grdDasaName.HorizontalAlignment = HorizontalAlignment.Center;
                        grdDasaName.VerticalAlignment = VerticalAlignment.Center;
                        grdDasaName.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        // The first date spans both the name and date columns of this half.
                        grdDasaName.Text = DateStrings[0];

                        CDashColDefi.Children.Add(grdDasaName);



                        if (counter == 0)
                            CDashColDefi.RowDefinitions.Add(new RowDefinition());

                        ++RowNo1;
                        grdDasaName = new TextBlock();
                        grdDasaName.FontSize = CellFontSize;
                        grdDasaName.FontFamily = Fonts.TextFamily25;

                        Grid.SetRow(grdDasaName, RowNo1);
                        Grid.SetColumn(grdDasaName, ColNum);
                        Grid.SetColumnSpan(grdDasaName, 2);
                        grdDasaName.HorizontalAlignment = HorizontalAlignment.Center;
                        grdDasaName.VerticalAlignment = VerticalAlignment.Center;
                        grdDasaName.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        // This pass fills only slots 0 to 12, so RowNo must fall in that range.
                        grdDasaName.Text = DateStrings[RowNo];

                        CDashColDefi.Children.Add(grdDasaName);
                    }
                    else
                    {

                        if (counter == 0)
                            CDashColDefi.RowDefinitions.Add(new RowDefinition());

                        ++RowNo1;
                        grdDasaName = new TextBlock();
                        grdDasaName.HorizontalAlignment = HorizontalAlignment.Center;
                        grdDasaName.VerticalAlignment = VerticalAlignment.Center;
                        grdDasaName.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        grdDasaName.FontSize = CellFontSize;
                        grdDasaName.FontFamily = Fonts.TextFamily25;
                        Grid.SetRow(grdDasaName, RowNo1);
                        Grid.SetColumn(grdDasaName, ColNum);
                        Grid.SetColumnSpan(grdDasaName, 2);
                        grdDasaName.Text = DateStrings[0] + " " + TimeStrings[0];

                        CDashColDefi.Children.Add(grdDasaName);



                        if (counter == 0)
                            CDashColDefi.RowDefinitions.Add(new RowDefinition());

                        ++RowNo1;
                        grdDasaName = new TextBlock();
                        grdDasaName.HorizontalAlignment = HorizontalAlignment.Center;
                        grdDasaName.VerticalAlignment = VerticalAlignment.Center;
                        grdDasaName.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        grdDasaName.FontSize = CellFontSize;
                        grdDasaName.FontFamily = Fonts.TextFamily25;
                        Grid.SetRow(grdDasaName, RowNo1);
                        Grid.SetColumn(grdDasaName, ColNum);
                        Grid.SetColumnSpan(grdDasaName, 2);
                        grdDasaName.Text = DateStrings[RowNo] + " " + TimeStrings[RowNo];

                        CDashColDefi.Children.Add(grdDasaName);
                    }


                    // cVal restarts at 1 because slot 0 was already printed as the first date
                    // above.
                    cVal = 1;

                    // Odd indices 21 to 43 hold twelve name codes, and each is paired with the
                    // even-indexed date that follows it. j = 21 goes with cVal 1, which came from
                    // DashaResults[22], and j = 43 goes with cVal 12, from DashaResults[44].
                    for (j = 21; j <= 43; j = j + 2)
                    {

                        if (activeSet <= 3)
                        {
                            if (counter == 0)
                                CDashColDefi.RowDefinitions.Add(new RowDefinition());

                            ++RowNo1;
                            grdDasaName = new TextBlock();
                            grdDasaName.HorizontalAlignment = HorizontalAlignment.Center;
                            grdDasaName.VerticalAlignment = VerticalAlignment.Center;
                            grdDasaName.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                            grdDasaName.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                            grdDasaName.FontSize = SmallFontSize2;
                            grdDasaName.FontFamily = Fonts.TextFamily11;
                            Grid.SetRow(grdDasaName, RowNo1);
                            Grid.SetColumn(grdDasaName, ColNum);

                            // The name is left blank, but the date is still printed, when the date
                            // is "00/00/0000" or equals the string from
                            // GlobalFunction.ActiveSet.DOB.DateToStr(). The comparison is on
                            // strings, so both sides must come out in the same format.
                            if (DateStrings[cVal] == "00/00/0000" || DateStrings[cVal] == GlobalFunction.ActiveSet.DOB.DateToStr())
                                grdDasaName.Text = "";
                            else
                                grdDasaName.Text = LongNames[(int)DashaResults[j]];
                            CDashColDefi.Children.Add(grdDasaName);



                            grdDasaName = new TextBlock();
                            grdDasaName.HorizontalAlignment = HorizontalAlignment.Center;
                            grdDasaName.VerticalAlignment = VerticalAlignment.Center;
                            // The name cell is padded on the left by BorderPadLeft and the date
                            // cell on the right by BorderPadRight. This keeps the text clear of
                            // the outer edges of its pair of columns.
                            grdDasaName.Margin = new Thickness(0, 0, BorderPadRight, 0);
                            grdDasaName.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            grdDasaName.FontSize = CellFontSize;
                            grdDasaName.FontFamily = Fonts.TextFamily25;
                            Grid.SetRow(grdDasaName, RowNo1);
                            Grid.SetColumn(grdDasaName, ColNum + 1);
                            grdDasaName.Text = DateStrings[cVal];
                            CDashColDefi.Children.Add(grdDasaName);
                        }
                        else
                        {
                            // This branch builds the same two cells as the one above, except that
                            // the date cell also carries the time.
                            if (counter == 0)
                                CDashColDefi.RowDefinitions.Add(new RowDefinition());

                            ++RowNo1;
                            grdDasaName = new TextBlock();
                            grdDasaName.HorizontalAlignment = HorizontalAlignment.Center;
                            grdDasaName.VerticalAlignment = VerticalAlignment.Center;
                            grdDasaName.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                            grdDasaName.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                            grdDasaName.FontSize = SmallFontSize2;
                            grdDasaName.FontFamily = Fonts.TextFamily11;
                            Grid.SetRow(grdDasaName, RowNo1);
                            Grid.SetColumn(grdDasaName, ColNum);

                            if (DateStrings[cVal] == "00/00/0000" || DateStrings[cVal] == GlobalFunction.ActiveSet.DOB.DateToStr())
                                grdDasaName.Text = "";
                            else
                                grdDasaName.Text = LongNames[(int)DashaResults[j]];
                            CDashColDefi.Children.Add(grdDasaName);



                            grdDasaName = new TextBlock();
                            grdDasaName.HorizontalAlignment = HorizontalAlignment.Center;
                            grdDasaName.VerticalAlignment = VerticalAlignment.Center;
                            grdDasaName.Margin = new Thickness(0, 0, BorderPadRight, 0);
                            grdDasaName.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            grdDasaName.FontSize = CellFontSize;
                            grdDasaName.FontFamily = Fonts.TextFamily25;
                            Grid.SetRow(grdDasaName, RowNo1);
                            Grid.SetColumn(grdDasaName, ColNum + 1);
                            grdDasaName.Text = DateStrings[cVal] + " " + TimeStrings[cVal];
                            CDashColDefi.Children.Add(grdDasaName);
                        }

                        // cVal moves to the next slot before the limit check, so at that point it
                        // equals the number of sub-period rows already printed.
                        ++cVal;
                        // This stops after min(DashaCount, RowNo) sub-periods, with at most 12 coming
                        // from the loop bounds. For example, with DashaCount = 9 and RowNo = 3, only
                        // three sub-period rows are printed.
                        if (cVal > DashaCount || cVal > RowNo)
                            break;
                    }

                    // Before the second pass, output moves to columns 2 and 3 and the calculation
                    // switches to the overload without a mode argument. gender is fixed at 1 for
                    // that call, and RowNo1 goes back to 1 so the second half starts at row 2,
                    // level with the first half's first date.
                    ColNum = 2;
                    DashaMode = 0;
                    gender = 1;
                    RowNo1 = 1;
                }

                // With BordersEnabled, horizontal rules, vertical rules and an outer frame are
                // added. Otherwise the bare grid goes into the Viewbox.
                if ((BordersEnabled))
                {
                    // Rows 0 and 3 each get an empty Border aligned to the row's bottom, so it
                    // draws as a thin line there. The lines fall under the header and under the
                    // first half's end date, which sits in row 3 after the header, summary line
                    // and first date.
                    int[] nums = { 0, 3 };
                    for (j = 0; j < 2; j++)
                    {
                        Border ovalPath = new Border();
                        ovalPath.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                        ovalPath.CornerRadius = new CornerRadius(3);
                        ovalPath.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        ovalPath.HorizontalAlignment = HorizontalAlignment.Stretch;
                        ovalPath.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(ovalPath, nums[j]);
                        Grid.SetColumn(ovalPath, 0);
                        Grid.SetColumnSpan(ovalPath, 4);

                        CDashColDefi.Children.Add(ovalPath);
                    }

                    Border BorderPath = new Border();
                    BorderPath.BorderThickness = new Thickness(1, 1, 1, 1);
                    BorderPath.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    // The outer frame takes its corner radius from BorderRadius, while the inner
                    // rules use a fixed radius of 3.
                    BorderPath.CornerRadius = new CornerRadius(BorderRadius);

                    int Col3Total = 3;

                    // The vertical rules and the row rules use the row count reached at the end of
                    // the second pass. That count is taken from the grid's row definitions.
                    AddVerticalRules(ref CDashColDefi, 4, CDashColDefi.RowDefinitions.Count, Col3Total);
                    // Both helpers run only after both passes have placed every cell, so the rows
                    // they see are all the rows the first pass created.
                    AddRangeRowRules(ref CDashColDefi, 3, Col3Total + 1, CDashColDefi.RowDefinitions.Count - 1);
                    // The frame becomes the grid's parent and the Viewbox scales the frame, so the
                    // border line is scaled together with the table.
                    BorderPath.Child = CDashColDefi;
                    viewBox.Child = BorderPath;
                }
                else
                {
                    viewBox.Child = CDashColDefi;
                }

                grid2.Children.Add(viewBox);

                // Each call adds a new grid2 to Page. Calling again for the same page adds a
                // second table instead of replacing the first.
                Page.Children.Add(grid2);
            }
        }
    }
}
