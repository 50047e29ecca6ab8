/*
 * Three grid builders fill the same ChartGrid control, each first clearing its children, rows and
 * columns and then adding bordered or plain TextBlocks cell by cell. BuildNakshatraGrid lays out a
 * fixed five-row, three-column table of two charts' values, with a prediction text across the
 * bottom row. BuildPlanetDegreeGrid3 and BuildAshtakootGrid both swap GlobalFunction.ActiveSet for
 * a fresh set, run Astronomy.SetAstroData on it, read the results, and then rebuild ActiveSet from
 * what was saved or selected at the start. Code that reads ActiveSet while one of them runs sees
 * the temporary set. Both finish by drawing separators with hideSeparators forced on for that call
 * only.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls; //UserControl
using System.Windows.Media;
using System.Diagnostics;
using System.Data;
using System.Resources;
//
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Builds a table with row headings in column 0 and two value columns, filled from
        /// nakshatraHeadings, HeaderLabels, ActiveSet.Nakshatra, chartSigns and chartHouses. Rows 1
        /// to 3 show, for value columns 1 and 2, a nakshatra name, a planetNames entry and a short
        /// text from the SexNm3 resource.
        /// </summary>
        private void BuildNakshatraGrid()
        {
            //  initialise prediction
            nakshatraHeadings = GlobalState.ExpandTemplateSegments(resources.GetString("NakshatraLeftHead"), ref resources);
            // Only segments 1 and 2 of the expanded AstroPlanetNm resource are kept, so
            // HeaderLabels has two entries here and the border tests below depend on that count.
            HeaderLabels = (string[])(new string[] { GlobalState.ExpandTemplateSegments(resources.GetString("AstroPlanetNm"), ref resources)[1], GlobalState.ExpandTemplateSegments(resources.GetString("AstroPlanetNm"), ref resources)[2] }); ;
            // Short texts indexed by chartHouses values in row 3.
            string[] msgShortSexName = GlobalState.ExpandTemplateSegments(resources.GetString("SexNm3"), ref resources);
            //
            ChartGrid.Children.Clear();
            // Rows and columns are cleared along with the children so a grid left by another
            // builder does not keep its layout.
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            // The layout is designed on a 310-unit square, and these ratios scale it to the actual
            // chart size; the three column widths below add up to 104 + 103 + 103 = 310 units.
            longitudeRatio = chartWidth / 310;
            latitudeRatio = chartHeight / 310;
            ChartGrid.Width = chartWidth;
            ChartGrid.Height = chartHeight;
            //
            ColumnDefinition c = new ColumnDefinition(); c.Width = new GridLength(104d * longitudeRatio); ChartGrid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition(); c.Width = new GridLength(103d * longitudeRatio); ChartGrid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition(); c.Width = new GridLength(103d * longitudeRatio); ChartGrid.ColumnDefinitions.Add(c);
            //
            TextBlock tb;
            Border bd;
            // Starts at -1 so the first increment in the heading loop puts the first heading in
            // row 0.
            int RowNo = -1;
            //
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            // Five rows in all: the heading row, three value rows and the prediction row.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            //
            //add headings first
            double l_vHM = longitudeRatio;
            if (latitudeRatio < longitudeRatio) { l_vHM = latitudeRatio; }
            // Fonts scale by the average of the two ratios. For a 620 by 310 chart the ratios are
            // 2 and 1, so the scale is 1.5 and a base size of 12 becomes 18.
            l_vHM = (longitudeRatio + latitudeRatio) / 2;
            // Casting to int truncates, so a scaled size of 17.9 becomes 17.
            int h1 = (int)(fontSettings.TextSize23 * l_vHM);
            int h2 = (int)(fontSettings.TextSize21 * l_vHM);
            int h3 = (int)(fontSettings.TextSize24 * l_vHM);
            //
            for (byte POSI = 0; POSI < nakshatraHeadings.Length; POSI++)
            {
                // Each heading gets its own row in column 0, from row 0 onward.
                RowNo += 1;
                //
                bd = new Border(); bd.BorderThickness = new Thickness(1, 1, 0, 0); bd.BorderBrush = Brushes.Blue;
                tb = new TextBlock(); tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); tb.FontSize = h2; tb.FontFamily = fontSettings.TextFamily21; Grid.SetRow(bd, RowNo); Grid.SetColumn(bd, 0); tb.HorizontalAlignment = HorizontalAlignment.Left; tb.Text = nakshatraHeadings[POSI]; bd.Child = tb; ChartGrid.Children.Add(bd);
            }
            // Column labels go in row 0, sharing it with the first row heading, which sits in
            // column 0.
            RowNo = 0;
            for (byte POSI = 0; POSI < HeaderLabels.Length; POSI++)
            {
                // Only the last label cell gets a right border, which closes the table on its
                // right edge; with two labels that is column 2.
                bd = new Border(); if (POSI < HeaderLabels.Length - 1) { bd.BorderThickness = new Thickness(1, 1, 0, 0); } else { bd.BorderThickness = new Thickness(1, 1, 1, 0); } bd.BorderBrush = Brushes.Blue;
                tb = new TextBlock(); tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03); tb.FontSize = h2; tb.FontFamily = fontSettings.TextFamily22; Grid.SetRow(bd, RowNo); Grid.SetColumn(bd, POSI + 1); tb.HorizontalAlignment = HorizontalAlignment.Left; tb.Text = HeaderLabels[POSI]; bd.Child = tb; ChartGrid.Children.Add(bd);
            }
            //  
            RowNo += 1;
            //columns header
            for (int POSI = 0; POSI < (2); POSI++)
            {
                // The same border test against HeaderLabels.Length is used here, so with two
                // labels column 1 has no right border and column 2 has one.
                bd = new Border(); if (POSI < HeaderLabels.Length - 1) { bd.BorderThickness = new Thickness(1, 1, 0, 0); } else { bd.BorderThickness = new Thickness(1, 1, 1, 0); } bd.BorderBrush = Brushes.Blue;
                tb = new TextBlock(); tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); tb.FontSize = h1; tb.FontFamily = fontSettings.TextFamily23; Grid.SetRow(bd, RowNo); Grid.SetColumn(bd, POSI + 1); tb.HorizontalAlignment = HorizontalAlignment.Left;
                // Nakshatra entries 1 and 2 of the active set are read, and subtracting 1 turns
                // each 1-based value into an index into NakshatraNames2; a value of 5 selects
                // NakshatraNames2[4].
                tb.Text = NakshatraNames2[GlobalFunction.ActiveSet.Nakshatra[POSI + 1] - 1];
                bd.Child = tb;
                ChartGrid.Children.Add(bd);
            }
            RowNo += 1;
            //
            for (int POSI = 0; POSI < (2); POSI++)
            {
                bd = new Border(); if (POSI < HeaderLabels.Length - 1) { bd.BorderThickness = new Thickness(1, 1, 0, 0); } else { bd.BorderThickness = new Thickness(1, 1, 1, 0); } bd.BorderBrush = Brushes.Blue;
                // chartSigns holds indexes into planetNames, one for each value column.
                tb = new TextBlock(); tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); tb.FontSize = h1; tb.FontFamily = fontSettings.TextFamily23; Grid.SetRow(bd, RowNo); Grid.SetColumn(bd, POSI + 1); tb.HorizontalAlignment = HorizontalAlignment.Left; tb.Text = planetNames[chartSigns[POSI]];
                bd.Child = tb;
                ChartGrid.Children.Add(bd);
            }
            RowNo += 1;
            for (int POSI = 0; POSI < (2); POSI++)
            {
                bd = new Border(); if (POSI < HeaderLabels.Length - 1) { bd.BorderThickness = new Thickness(1, 1, 0, 0); } else { bd.BorderThickness = new Thickness(1, 1, 1, 0); } bd.BorderBrush = Brushes.Blue;
                // chartHouses holds indexes into the SexNm3 texts, one for each value column.
                tb = new TextBlock(); tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); tb.FontSize = h1; tb.FontFamily = fontSettings.TextFamily23; Grid.SetRow(bd, RowNo); Grid.SetColumn(bd, POSI + 1); tb.HorizontalAlignment = HorizontalAlignment.Left; tb.Text = msgShortSexName[chartHouses[POSI]];
                bd.Child = tb;
                ChartGrid.Children.Add(bd);
            }
            // The last row holds the prediction text across all three columns, with only a top
            // border.
            RowNo += 1;
            bd = new Border(); bd.BorderThickness = new Thickness(0, 1, 0, 0); bd.BorderBrush = Brushes.Blue;
            tb = new TextBlock(); tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor25); tb.FontSize = h3;
            // Sign indexes 0 and 11 take TextFamily11 for the prediction text, and every other
            // index takes TextFamily27.
            if (SignIndex == 0 || SignIndex == 11)
            {
                tb.FontFamily = fontSettings.TextFamily11;
            }
            else
            {
                tb.FontFamily = fontSettings.TextFamily27;
            }
            // The text is read from the shared GlobalFunction.gPredictionText, so it must be set
            // before this grid is built.
            Grid.SetRow(bd, RowNo); Grid.SetColumn(bd, 0); Grid.SetColumnSpan(bd, 3); tb.HorizontalAlignment = HorizontalAlignment.Left; tb.Text = DallaRa.GlobalFunction.gPredictionText; bd.Child = tb; ChartGrid.Children.Add(bd);
        }
        /// <summary>
        /// Shows planet longitudes in a seven-column grid: planet names in column 0, then a sign
        /// name and a degree within the sign for each of three sets of values. The values come from
        /// ChartDataBuilder.ParseDegreeValues, which combines the active set's PlanetDegree list
        /// with the result of CalcPlnDegreeSayan for the same birth date and time. Any exception is
        /// shown in a message box together with this method's name.
        /// </summary>
        private void BuildPlanetDegreeGrid3()
        {
            // True when no ActiveSet exists on entry; it chooses where the working set is built
            // from now and what ActiveSet is rebuilt from at the end.
            bool bAstroOptionsChanged = false;
            SetClass setTemp = null;
            try
            {
                // With no active set, the data comes from the set chosen by ActiveSetNo instead of
                // from a saved copy.
                if (GlobalFunction.ActiveSet == null)
                {
                    bAstroOptionsChanged = true;
                }
                setTemp = new SetClass();
                if (!bAstroOptionsChanged)
                {
                    // Inputs, calculations, astro options and horary data are copied first,
                    // because ActiveSet is replaced next and setTemp is the only copy used to
                    // restore it.
                    setTemp.CopyInputVars(ref GlobalFunction.ActiveSet);
                    setTemp.CopyCalculations(ref GlobalFunction.ActiveSet);
                    setTemp.CopyAstroOptions(ref GlobalFunction.ActiveSet);
                    setTemp.CopyHoraryData(ref GlobalFunction.ActiveSet);
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = new SetClass();
                    // The new ActiveSet starts with input variables only, so SetAstroData below
                    // computes its results from those inputs.
                    GlobalFunction.ActiveSet.CopyInputVars(ref setTemp);
                }
                else
                {
                    // Makes the set numbered ActiveSetNo current in GlobalState.CurrentSet, which
                    // supplies the inputs on the next lines.
                    GlobalState.SelectSet(GlobalState.ActiveSetNo);
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = new SetClass();
                    GlobalFunction.ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
                }
                Astronomy astto = new Astronomy();
                // Runs on the fresh ActiveSet, so PlanetDegree read next holds values computed
                // from the copied inputs.
                astto.SetAstroData();
                // Both degree lists are passed on as comma-joined strings, which is the form
                // ParseDegreeValues accepts.
                string mD1 = string.Join(",", GlobalFunction.ActiveSet.PlanetDegree);
                double lt = astto.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                // The day count from birth date and time is used here with option 2, giving a
                // second list of planet degrees for the same moment.
                double[] tPD = astto.CalcPlnDegreeSayan(lt, 2);
                string mD2 = string.Join(",", tPD);
                //calculate and show
                ChartDataBuilder dByUgn = new ChartDataBuilder();
                // Clearing rows, columns and children removes any layout left by another builder
                // before the seven columns are added.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                Viewbox viewbox = new Viewbox();
                viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

                //
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                TextBlock tb;
                int RowNo = -1;
                //  
                HeaderLabels = (string[])(new string[] { "Pln", "Geo", "Helio", "MixAll" });
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                RowNo += 1;
                //================================================
                int tv = 0;
                // Next free column for a two-column header; it steps 1, 3, 5 for the labels after
                // the first.
                int tt = 1;
                for (tv = 0; tv < (HeaderLabels.Length); tv++)
                {
                    tb = new TextBlock(); tb.FontSize = fontSettings.TextSize22;
                    tb.FontFamily = fontSettings.TextFamily22;
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    Grid.SetRow(tb, RowNo);
                    if (tv > 0)
                    {
                        //
                        Grid.SetColumn(tb, tt);
                        Grid.SetColumnSpan(tb, 2);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        // For example "Geo" takes columns 1 and 2, and the next label starts at
                        // column 3.
                        tt += 2;
                    }
                    else
                    {
                        Grid.SetColumn(tb, tv);
                        tb.HorizontalAlignment = HorizontalAlignment.Left; tb.VerticalAlignment = VerticalAlignment.Center;
                    }
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = HeaderLabels[tv];
                    ChartGrid.Children.Add(tb);
                }
                //================================================
                //row headings : 10 planets
                int NextForTitleRow = RowNo;
                // Ten planet rows follow the header row, in rows 1 to 10, with names taken from
                // the first ten planetNames entries.
                for (tv = 0; tv < 10; tv++)
                {
                    ChartGrid.RowDefinitions.Add(new RowDefinition());
                    RowNo += 1;
                    tb = new TextBlock(); tb.FontSize = fontSettings.TextSize21;
                    tb.FontFamily = fontSettings.TextFamily21;
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    Grid.SetRow(tb, RowNo); Grid.SetColumn(tb, 0); tb.HorizontalAlignment = HorizontalAlignment.Left; tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = planetNames[tv];
                    ChartGrid.Children.Add(tb);
                }
                // Starting column of the sign and degree pair for the current set of values.
                int tp = 1;
                string NAKSHATRA = "";
                double lgd = 0;
                // i takes the values 0, 1, 2 and 3, and each value except 2 is passed to
                // ParseDegreeValues as a selector.
                for (int i = 0; i < (4); i++)
                {
                    // tp advances only inside this branch, so i = 0, 1 and 3 fill column pairs
                    // 1–2, 3–4 and 5–6 with no gap.
                    if (i != 2) //Helio
                    {
                        double[] SigY = dByUgn.ParseDegreeValues((byte)i, mD1, mD2);
                        // GetZodiacSign maps each degree to a sign number, which is used below as
                        // a 1-based index into signNames.
                        byte[] SigYUi = SigY.Select<double, byte>(GetZodiacSign).ToArray();
                        for (tv = 0; tv < 10; tv++)
                        {
                            // Keeps the position within the 30-degree sign; for example 75.5
                            // becomes 15.5, in the fourth sign.
                            lgd = CalculationHelpers.FloorRemainder(SigY[tv], 30);
                            // The degree within the sign is formatted into NAKSHATRA, which is
                            // then used only as the degree cell text.
                            degreeFormatter.FormatHourMinuteSecondRound(lgd, out NAKSHATRA);
                            tb = new TextBlock(); tb.FontSize = fontSettings.TextSize23;
                            tb.FontFamily = fontSettings.TextFamily23;

                            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                            // Rows are offset from the header row, so planet tv lines up with the
                            // name placed in row tv + 1 above.
                            Grid.SetRow(tb, NextForTitleRow + tv + 1);
                            Grid.SetColumn(tb, tp + 1);
                            tb.HorizontalAlignment = HorizontalAlignment.Left; tb.VerticalAlignment = VerticalAlignment.Center;
                            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                            tb.Text = NAKSHATRA;
                            ChartGrid.Children.Add(tb);
                            //
                            tb = new TextBlock(); tb.FontSize = fontSettings.TextSize23;
                            tb.FontFamily = fontSettings.TextFamily23;
                            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                            Grid.SetRow(tb, NextForTitleRow + tv + 1);
                            Grid.SetColumn(tb, tp);
                            tb.HorizontalAlignment = HorizontalAlignment.Left; tb.VerticalAlignment = VerticalAlignment.Center;
                            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                            // Subtracting 1 turns the 1-based sign number into an index; sign 4
                            // shows signNames[3].
                            tb.Text = signNames[SigYUi[tv] - 1];
                            ChartGrid.Children.Add(tb);
                        }
                        tp += 2;
                    }
                }

                // ActiveSet is rebuilt from scratch, so the temporary set with only copied inputs
                // and fresh results is dropped.
                GlobalFunction.ActiveSet = null; //restore original object
                if (!bAstroOptionsChanged)
                {
                    // A saved set is restored in all four parts, in the same order in which it was
                    // copied.
                    GlobalFunction.ActiveSet = new SetClass();
                    GlobalFunction.ActiveSet.CopyInputVars(ref setTemp);
                    GlobalFunction.ActiveSet.CopyCalculations(ref setTemp);
                    GlobalFunction.ActiveSet.CopyAstroOptions(ref setTemp);
                    GlobalFunction.ActiveSet.CopyHoraryData(ref setTemp);
                }
                else
                {
                    // With no saved copy, ActiveSet is rebuilt in full from the ActiveSetNo set.
                    GlobalState.SelectSet(GlobalState.ActiveSetNo);
                    // With no saved set, ActiveSet is filled in all four parts from the
                    // ActiveSetNo set instead of being left null.
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = new SetClass();
                    GlobalFunction.ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
                    GlobalFunction.ActiveSet.CopyCalculations(ref GlobalState.CurrentSet);
                    GlobalFunction.ActiveSet.CopyAstroOptions(ref GlobalState.CurrentSet);
                    GlobalFunction.ActiveSet.CopyHoraryData(ref GlobalState.CurrentSet);
                }
                // hideSeparators is forced on for these two calls and then set back, so the user's
                // setting outlasts this build.
                bool s1 = hideSeparators;
                hideSeparators = true;
                {
                    int NSSR = 6;
                    // Vertical separators go at columns 0, 2 and 4, across RowNo + 1 rows, which
                    // is 11 here: the header row and ten planet rows.
                    AddVerticalSeparatorsAtColumns(ref ChartGrid, 0, new int[] { 0, 2, 4 }, RowNo + 1);
                    AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, NSSR + 1, 1);
                }
                hideSeparators = s1;
            }
            catch (Exception ex)
            {
                // The method name from the current stack frame is added to the message so it shows
                // which builder failed.
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Computes matching marks between two stored charts and shows them, with a probability
        /// looked up from a database table. The female and male sets are loaded by index in turn
        /// into ActiveSet, computed with SetAstroData and copied into FemaleSet and MaleSet before
        /// the Matrimony calculation runs. ActiveSet is set back afterwards to what it was on
        /// entry.
        /// </summary>
        private void BuildAshtakootGrid()
        {
            // The calculator is created on first use and kept for later calls.
            if (Calculator == null)
            {
                Calculator = new Matrimony();
            }
            int[][] arrarrUnobe = null;
            //
            bool bGLob = false;
            // When there is no ActiveSet on entry, nothing is saved, and ActiveSet is left null
            // again at the end.
            if (GlobalFunction.ActiveSet == null)
            {
                bGLob = true;
            }
            SetClass origset = new SetClass();
            Astronomy ast = new Astronomy();
            if (!bGLob)
            {
                //save original object
                origset.CopyInputVars(ref GlobalFunction.ActiveSet); origset.CopyCalculations(ref GlobalFunction.ActiveSet); origset.CopyAstroOptions(ref GlobalFunction.ActiveSet); origset.CopyHoraryData(ref GlobalFunction.ActiveSet);
                //replace with local object
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = new SetClass();
                // The temporary set keeps only the input variables of the saved one.
                GlobalFunction.ActiveSet.CopyInputVars(ref origset);
            }
            //
            //Bride
            //change global set
            GlobalState.SelectSet(this.FemalePersonIndex);
            // SelectSet has just made the female chart current, so this ActiveSet takes its inputs
            // from it.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = new SetClass();
            GlobalFunction.ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
            ast.SetAstroData();
            // FemaleSet keeps both the inputs and the computed results, because ActiveSet is
            // overwritten for the male chart next.
            GlobalFunction.FemaleSet = new SetClass();
            GlobalFunction.FemaleSet.CopyInputVars(ref GlobalFunction.ActiveSet);
            GlobalFunction.FemaleSet.CopyCalculations(ref GlobalFunction.ActiveSet);
            //
            //Groom            
            GlobalState.SelectSet(this.MalePersonIndex);
            // The same steps as for the female chart, using MalePersonIndex.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = new SetClass();
            GlobalFunction.ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
            ast.SetAstroData();
            GlobalFunction.MaleSet = new SetClass();
            GlobalFunction.MaleSet.CopyInputVars(ref GlobalFunction.ActiveSet);
            GlobalFunction.MaleSet.CopyCalculations(ref GlobalFunction.ActiveSet);
            // The calculation runs only after FemaleSet and MaleSet are both filled, and it
            // returns the marks text shown below together with the values, weights, labels and
            // names held in fields.
            Calculator.CallAshtakootChartCalc_Research(out AshtakootValues, out AshtakootWeights, out AshtakootLabels, out AshtakootNames, out arrarrUnobe, out MatchingMarksText);
            //
            //
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            //
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Two columns: labels on the left and values on the right.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock tb;
            int RowNo = -1;
            //  
            HeaderLabels = (string[])(new string[] { "Pln", "Geo", "Helio", "MixAll" });
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            RowNo += 1;
            tb = new TextBlock(); tb.FontSize = fontSettings.TextSize21;
            tb.FontFamily = fontSettings.TextFamily21;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(tb, RowNo); Grid.SetColumn(tb, 0); tb.HorizontalAlignment = HorizontalAlignment.Left; tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Row 0 pairs this label with MatchingMarksText in column 1.
            tb.Text = "Ashtakoot Marks : ";
            ChartGrid.Children.Add(tb);
            tb = new TextBlock(); tb.FontSize = fontSettings.TextSize23;
            tb.FontFamily = fontSettings.TextFamily23;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            Grid.SetRow(tb, RowNo); Grid.SetColumn(tb, 1); tb.HorizontalAlignment = HorizontalAlignment.Left; tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tb.Text = MatchingMarksText;
            ChartGrid.Children.Add(tb);
            // Row 1 holds either the probability or a message that the table is missing.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            RowNo += 1;
            string dbpath = "LeoMaster";
            string query = "";
            string tableToSearch = "ResearchMatch_AshtakootMilan";
            // The schema list of tables is scanned by TABLE_NAME, so the query below runs only
            // when the table exists.
            DataTable dtbschema = DallaRa.DBModule.GetDataTableSchema(
                "Tables", dbpath, true);
            bool tableExists = false;
            for (int lft = 0; lft < dtbschema.Rows.Count; lft++)
            {
                if (dtbschema.Rows[lft]["TABLE_NAME"].ToString() == tableToSearch)
                {
                    tableExists = true;
                    break;
                }
            }
            // Table exists
            if (tableExists)
            {
                string[] mResposne = null;
                query = "Select * from [" + tableToSearch + "]";
                DataTable dt = DallaRa.DBModule.GetDataTable(query, dbpath, true);
                // Only the first row is read: Points and Array hold comma-separated lists that
                // match position by position.
                string rst = dt.Rows[0]["Points"].ToString();
                string[] pnt = (rst).Split(',');
                rst = dt.Rows[0]["Array"].ToString();
                mResposne = (rst).Split(',');
                string qResult = "";
                for (int i = 0; i < pnt.Length; i++)
                {
                    // Values are compared as floats, so "18" and "18.0" match. For example, with
                    // Points "17,18,18.5", Array "40,45,50" and marks "18", index 1 matches and 45
                    // is shown.
                    if (Convert.ToSingle(pnt[i]) == Convert.ToSingle(MatchingMarksText))
                    {
                        // The first match is used; if none matches, qResult stays empty and only
                        // "%" is shown.
                        qResult = mResposne[i];
                        break;
                    }
                }
                tb = new TextBlock(); tb.FontSize = fontSettings.TextSize21;
                tb.FontFamily = fontSettings.TextFamily21;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tb, RowNo); Grid.SetColumn(tb, 0); tb.HorizontalAlignment = HorizontalAlignment.Left; tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = "Probability : ";
                ChartGrid.Children.Add(tb);
                tb = new TextBlock(); tb.FontSize = fontSettings.TextSize23;
                tb.FontFamily = fontSettings.TextFamily23;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, RowNo); Grid.SetColumn(tb, 1); tb.HorizontalAlignment = HorizontalAlignment.Left; tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = qResult + "%";
                ChartGrid.Children.Add(tb);

            }
            else
            {
                tb = new TextBlock(); tb.FontSize = fontSettings.TextSize23;
                tb.FontFamily = fontSettings.TextFamily23;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                // The message spans both columns because there is no value to pair it with.
                Grid.SetRow(tb, RowNo); Grid.SetColumn(tb, 0); Grid.SetColumnSpan(tb, 2);
                tb.HorizontalAlignment = HorizontalAlignment.Left; tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = "No Table found for result.";
                ChartGrid.Children.Add(tb);
            }
            //switchback
            GlobalFunction.ActiveSet = null; //restore original object
            // ActiveSet was set to null just above; it is rebuilt in all four parts only when a
            // set was saved on entry, so a null ActiveSet on entry stays null.
            if (!bGLob)
            {
                GlobalFunction.ActiveSet = new SetClass();
                GlobalFunction.ActiveSet.CopyInputVars(ref origset);
                GlobalFunction.ActiveSet.CopyCalculations(ref origset);
                GlobalFunction.ActiveSet.CopyAstroOptions(ref origset);
                GlobalFunction.ActiveSet.CopyHoraryData(ref origset);
            }
            //check box settings
            bool s1 = hideSeparators;
            // hideSeparators is forced on for these two calls and then set back, so the user's
            // setting outlasts this build.
            hideSeparators = true;
            {
                int NSSR = 6;
                // Here RowNo + 1 is 2, so the vertical separators cover the marks row and the
                // probability row.
                AddVerticalSeparatorsAtColumns(ref ChartGrid, 0, new int[] { 0, 2, 4 }, RowNo + 1);
                AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, NSSR + 1, 1);
            }
            hideSeparators = s1;

        }
    }
}
