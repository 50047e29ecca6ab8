/*
 * Lays out two print blocks for a match report on the shared Page canvas. The first is a
 * seven-column table that puts each planet's degree, sign and retro mark for the male and female
 * charts side by side. The second is a single text line with the ashtakoot total and three
 * results. Both methods derive ScaleX and ScaleY from the block size through ComputeScale and size
 * every font by the smaller of the two, then nest their content in a Grid and a Viewbox (and, for
 * the table, a Border) before adding the outer grid to Page. The planet table swaps
 * DallaRa.GlobalFunction.ActiveSet between the male and female sets around two calls of the same
 * degree calculation. The ashtakoot line returns early without drawing anything when the MixMode
 * evaluation check fails or throws.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Adds one table to Page with a header row, then one row per entry of the male degree
        /// array: male values in columns 0 to 2, the planet name in column 3 and female values in
        /// columns 4 to 6. left and top pass through ScaleHorizontal and ScaleVertical, while right
        /// and bottom go into the outer margin unscaled.
        /// </summary>
        private void BuildPlanetTable(double left, double right, double top, double bottom, double width, double height)
        {
            double unscaledLeft = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // BaseOffset is reset to zero before ComputeScale runs for this block's width and
            // height, and ScaleX and ScaleY are read only after that call.
            BaseOffset = 0;
            ComputeScale(width, height);
            double scaledLeft = ScaleHorizontal(unscaledLeft);
            double scaledTop = ScaleVertical(top);
            // Every font size is scaled by the smaller of ScaleX and ScaleY, so text never grows past
            // what the tighter direction allows.
            double smallValueAsIs = ScaleX;
            if (ScaleX > ScaleY)
            {
                smallValueAsIs = ScaleY;
            }

            // Each size truncates to int. For example, a base plus Padding of 10 with ScaleX 0.8
            // and ScaleY 0.75 gives 10 × 0.75 = 7.5, printed at 7.
            SmallFontSize2 = (int) ((BaseSize + Padding) * smallValueAsIs);
            HeaderFontSize = (int) ((HeaderFontBase + Padding) * smallValueAsIs);
            LabelFontSize = (int) ((LabelBaseSize + Padding) * smallValueAsIs);
            TitleFontSize2 = (int) ((TitleBaseSize + Padding) * smallValueAsIs);
            CellFontSize = (int) ((ValueBaseSize + Padding) * smallValueAsIs);


            // One formatter is reused for every degree cell. FormatHourMinuteSecondRound writes
            // its text into chartPage, which the next degree cell reads right after the call.
            CalculationHelpers formatter = new CalculationHelpers();

            // Segment 4 of tPlanetDegree, segment 1 of tLKPlanetDegree and segment 0 of tPlanetSub
            // are joined with SegmentSeparator and expanded again, and the header cells read
            // indexes 0 to 2 of the result. Each template must yield enough segments for the index
            // taken from it.
            string[] planetAndSign = GlobalState.ExpandTemplateSegments(
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[4]
                + GlobalState.SegmentSeparator
                + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLKPlanetDegree"), ref LanguageResources)[1]
                + GlobalState.SegmentSeparator
                + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetSub"), ref LanguageResources)[0], ref LanguageResources);

            Grid table = new Grid();
            // The table gets the same scaled size as the outer grid alpa set up below.
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;

            // Seven columns in mirror order: male degree, male sign, male retro, planet name,
            // female retro, female sign, female degree. With ScaleX 1.2 their total width is 250 ×
            // 1.2 = 300.
            ColumnDefinition colDef1 = new ColumnDefinition();
            // The 60/30/20/30/20/30/60 widths are scaled by ScaleX only, so the table stays
            // symmetric around the planet-name column.
            colDef1.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(colDef1);
            colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(30 * ScaleX);
            table.ColumnDefinitions.Add(colDef1);
            colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(20 * ScaleX);
            table.ColumnDefinitions.Add(colDef1);
            colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(30 * ScaleX);
            table.ColumnDefinitions.Add(colDef1);
            colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(20 * ScaleX);
            table.ColumnDefinitions.Add(colDef1);
            colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(30 * ScaleX);
            table.ColumnDefinitions.Add(colDef1);
            colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(colDef1);

            // x99 always holds the index of the last row added. It starts at -1 and is incremented
            // right after each RowDefinition, so the header lands in row 0 and planet i in row i +
            // 1.
            int x99 = -1;
            RowDefinition rowDef1 = new RowDefinition();
            table.RowDefinitions.Add(rowDef1);
            x99++;


            // alpa is the outer one-cell grid that carries the block's position through its
            // margin. It hosts the Viewbox, which hosts the Border, which hosts the table.
            Grid alpa = new Grid();
            alpa.RowDefinitions.Add(new RowDefinition());
            alpa.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox boxAll = new Viewbox();

            alpa.Margin = new Thickness(scaledLeft, scaledTop, right, bottomMargin);
            alpa.Width = width * WidthScale;
            alpa.Height = height * HeightScale;
            alpa.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(boxAll, 0);
            Grid.SetColumn(boxAll, 0);
            boxAll.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill lets the Viewbox scale the bordered table separately in each direction
            // to fill alpa's cell, so the table's proportions follow the block size.
            boxAll.Stretch = Stretch.Fill;
            string chartPage = "";

            // gPackageType is shared state read by the DallaRa calculations below, so it has to be
            // set before either CallPlanetDegreeCalc.
            DallaRa.GlobalFunction.gPackageType = 12;
            // The same Teva instance is called twice, and only ActiveSet changes between the
            // calls: MaleSet first, then FemaleSet. The first call's out arrays feed the male
            // columns and the second call's feed the female columns.
            DallaRa.Teva lst = new DallaRa.Teva();
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
            lst.CallPlanetDegreeCalc(
                out double[] nSETPlanetDegree,
                out byte[] pLanetSignNumber,
                out byte[] male_NaxtraNumber,
                out byte[] mPlanetRetroNumber,
                out int[] nAvShah,
                out int nSETCheshtaRuler,
                out double nSETDIVTIHora);
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
            lst.CallPlanetDegreeCalc(
                out double[] _day,
                out byte[] femalePlanetSignNumber,
                out byte[] female_NaxtraNumber,
                out byte[] male_mPlanetRetroNumber1,
                out int[] nAvShah0,
                out int male_nSETCheshtaRuler,
                out double male_nSETDIVTIHora);
            // Leaves ActiveSet null once both charts have been read.
            DallaRa.GlobalFunction.ActiveSet = null;

            // In the header row, columns 0 and 6 share planetAndSign[0] and columns 1 and 5 share
            // planetAndSign[1], mirroring the layout, while column 3 takes planetAndSign[2]. The
            // retro columns 2 and 4 get no header.
            TextBlock chartData = new TextBlock();
            chartData.FontSize = HeaderFontSize;
            chartData.FontFamily = Fonts.TextFamily08;
            chartData.FontWeight = TextFontWeight(Fonts.TextStyle08);
            chartData.FontStyle = TextFontStyle(Fonts.TextStyle08);
            chartData.HorizontalAlignment = HorizontalAlignment.Left;
            chartData.VerticalAlignment = VerticalAlignment.Center;
            chartData.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            chartData.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(chartData, x99);
            Grid.SetColumn(chartData, 0);
            chartData.Text = planetAndSign[0];
            table.Children.Add(chartData);

            chartData = new TextBlock();
            chartData.FontSize = HeaderFontSize;
            chartData.FontFamily = Fonts.TextFamily08;
            chartData.FontWeight = TextFontWeight(Fonts.TextStyle08);
            chartData.FontStyle = TextFontStyle(Fonts.TextStyle08);
            chartData.HorizontalAlignment = HorizontalAlignment.Left;
            chartData.VerticalAlignment = VerticalAlignment.Center;
            chartData.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            chartData.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(chartData, x99);
            Grid.SetColumn(chartData, 1);
            chartData.Text = planetAndSign[1];
            table.Children.Add(chartData);

            chartData = new TextBlock();
            chartData.FontSize = HeaderFontSize;
            chartData.FontFamily = Fonts.TextFamily08;
            chartData.FontWeight = TextFontWeight(Fonts.TextStyle08);
            chartData.FontStyle = TextFontStyle(Fonts.TextStyle08);
            chartData.HorizontalAlignment = HorizontalAlignment.Left;
            chartData.VerticalAlignment = VerticalAlignment.Center;
            chartData.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            chartData.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(chartData, x99);
            Grid.SetColumn(chartData, 3);
            chartData.Text = planetAndSign[2];
            table.Children.Add(chartData);

            chartData = new TextBlock();
            chartData.FontSize = HeaderFontSize;
            chartData.FontFamily = Fonts.TextFamily08;
            chartData.FontWeight = TextFontWeight(Fonts.TextStyle08);
            chartData.FontStyle = TextFontStyle(Fonts.TextStyle08);
            chartData.HorizontalAlignment = HorizontalAlignment.Left;
            chartData.VerticalAlignment = VerticalAlignment.Center;
            chartData.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            chartData.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(chartData, x99);
            Grid.SetColumn(chartData, 5);
            chartData.Text = planetAndSign[1];
            table.Children.Add(chartData);

            chartData = new TextBlock();
            chartData.FontSize = HeaderFontSize;
            chartData.FontFamily = Fonts.TextFamily08;
            chartData.FontWeight = TextFontWeight(Fonts.TextStyle08);
            chartData.FontStyle = TextFontStyle(Fonts.TextStyle08);
            // The column 6 header is centred with no left padding, matching the female degree
            // cells below it.
            chartData.HorizontalAlignment = HorizontalAlignment.Center;
            chartData.VerticalAlignment = VerticalAlignment.Center;
            chartData.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(chartData, x99);
            Grid.SetColumn(chartData, 6);
            chartData.Text = planetAndSign[0];
            table.Children.Add(chartData);

            // The row count follows nSETPlanetDegree.Length. Every other per-planet array read
            // here (both sign arrays, _day, PlanetNames2 and both sets' Retro) is indexed with the
            // same i, so each must be at least that long.
            for (int i = 0; i < nSETPlanetDegree.Length; i++)
            {
                RowDefinition rowDef = new RowDefinition();
                table.RowDefinitions.Add(rowDef);
                x99++;

                // The male degree is formatted into chartPage just before the column 0 cell reads
                // it.
                formatter.FormatHourMinuteSecondRound(nSETPlanetDegree[i], out chartPage);


                chartData = new TextBlock();
                // Degree cells use CellFontSize and TextFamily25, while the text cells in columns
                // 1 to 5 use SmallFontSize2 and TextFamily05.
                chartData.FontSize = CellFontSize;
                chartData.FontFamily = Fonts.TextFamily25;
                chartData.FontWeight = TextFontWeight(Fonts.TextStyle05);
                chartData.FontStyle = TextFontStyle(Fonts.TextStyle05);
                chartData.HorizontalAlignment = HorizontalAlignment.Left;
                chartData.VerticalAlignment = VerticalAlignment.Center;
                chartData.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                chartData.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(chartData, x99);
                Grid.SetColumn(chartData, 0);
                chartData.Text = chartPage;
                table.Children.Add(chartData);

                chartData = new TextBlock();
                chartData.FontSize = SmallFontSize2;
                chartData.FontFamily = Fonts.TextFamily05;
                chartData.FontWeight = TextFontWeight(Fonts.TextStyle05);
                chartData.FontStyle = TextFontStyle(Fonts.TextStyle05);
                chartData.HorizontalAlignment = HorizontalAlignment.Left;
                chartData.VerticalAlignment = VerticalAlignment.Center;
                chartData.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                chartData.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(chartData, x99);
                Grid.SetColumn(chartData, 1);
                // SignNames is indexed by the sign number the male calculation returned for this
                // planet, so each number must be a valid SignNames index.
                chartData.Text = SignNames[pLanetSignNumber[i]];
                table.Children.Add(chartData);

                chartData = new TextBlock();
                chartData.FontSize = SmallFontSize2;
                chartData.FontFamily = Fonts.TextFamily05;
                chartData.FontWeight = TextFontWeight(Fonts.TextStyle05);
                chartData.FontStyle = TextFontStyle(Fonts.TextStyle05);
                chartData.HorizontalAlignment = HorizontalAlignment.Left;
                chartData.VerticalAlignment = VerticalAlignment.Center;
                chartData.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                chartData.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(chartData, x99);
                Grid.SetColumn(chartData, 2);
                // The retro mark comes from the set's Retro array, indexed into RetroNames, so each
                // value must be a valid RetroNames index.
                chartData.Text = RetroNames[DallaRa.GlobalFunction.MaleSet.Retro[i]];
                table.Children.Add(chartData);

                chartData = new TextBlock();
                chartData.FontSize = SmallFontSize2;
                chartData.FontFamily = Fonts.TextFamily05;
                chartData.FontWeight = TextFontWeight(Fonts.TextStyle05);
                chartData.FontStyle = TextFontStyle(Fonts.TextStyle05);
                chartData.HorizontalAlignment = HorizontalAlignment.Left;
                chartData.VerticalAlignment = VerticalAlignment.Center;
                chartData.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                chartData.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(chartData, x99);
                Grid.SetColumn(chartData, 3);
                // Column 3 shows the planet name once for both charts.
                chartData.Text = PlanetNames2[i];
                table.Children.Add(chartData);

                chartData = new TextBlock();
                chartData.FontSize = SmallFontSize2;
                chartData.FontFamily = Fonts.TextFamily05;
                chartData.FontWeight = TextFontWeight(Fonts.TextStyle05);
                chartData.FontStyle = TextFontStyle(Fonts.TextStyle05);
                chartData.HorizontalAlignment = HorizontalAlignment.Left;
                chartData.VerticalAlignment = VerticalAlignment.Center;
                chartData.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                chartData.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(chartData, x99);
                Grid.SetColumn(chartData, 4);
                // The female retro mark comes from FemaleSet.Retro in the same way, indexed into
                // RetroNames.
                chartData.Text = RetroNames[DallaRa.GlobalFunction.FemaleSet.Retro[i]];
                table.Children.Add(chartData);

                chartData = new TextBlock();
                chartData.FontSize = SmallFontSize2;
                chartData.FontFamily = Fonts.TextFamily05;
                chartData.FontWeight = TextFontWeight(Fonts.TextStyle05);
                chartData.FontStyle = TextFontStyle(Fonts.TextStyle05);
                chartData.HorizontalAlignment = HorizontalAlignment.Left;
                chartData.VerticalAlignment = VerticalAlignment.Center;
                chartData.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                chartData.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(chartData, x99);
                Grid.SetColumn(chartData, 5);
                // The female sign number is indexed into SignNames under the same range rule as
                // column 1.
                chartData.Text = SignNames[femalePlanetSignNumber[i]];
                table.Children.Add(chartData);

                // chartPage is overwritten with the female degree only after the male degree cell
                // has taken its text.
                formatter.FormatHourMinuteSecondRound(_day[i], out chartPage);


                chartData = new TextBlock();
                chartData.FontSize = CellFontSize;
                chartData.FontFamily = Fonts.TextFamily25;
                chartData.FontWeight = TextFontWeight(Fonts.TextStyle05);
                chartData.FontStyle = TextFontStyle(Fonts.TextStyle05);
                chartData.HorizontalAlignment = HorizontalAlignment.Center;
                chartData.VerticalAlignment = VerticalAlignment.Center;
                chartData.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(chartData, x99);
                Grid.SetColumn(chartData, 6);
                chartData.Text = chartPage;
                table.Children.Add(chartData);
            }

            Border brdMisc1 = new Border();

            // The rounded border is drawn only when BordersEnabled is set. Otherwise the Border is still
            // used as a plain wrapper.
            if (BordersEnabled)
            {
                brdMisc1.BorderThickness = new Thickness(1, 1, 1, 1);
                brdMisc1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brdMisc1.CornerRadius = new CornerRadius(BorderRadius);
            }

            // block + 1 is 7, the table's column count. After the loop x99 equals the planet
            // count, so x99 + 1 is the total row count, for example 10 for nine planets plus the
            // header.
            int block = 6;
            AddVerticalRules(ref table, 0, x99 + 1, block);


            // m6 is a one-element array whose only value is 0, the header row's index.
            int[] m6 = new int[1];


            AddRowRules(ref table, m6, block + 1, 1);


            // AddRangeRowRules gets the first planet row, 1, and the last row index, x99.
            AddRangeRowRules(ref table, 1, block + 1, x99);

            // The nesting order is table in the border, border in the Viewbox, Viewbox in alpa,
            // and alpa on Page. Only alpa carries the position margin.
            brdMisc1.Child = table;
            boxAll.Child = brdMisc1;
            alpa.Children.Add(boxAll);
            Page.Children.Add(alpa);
        }

        /// <summary>
        /// Adds one centred text line to Page with the ashtakoot total out of 36 followed by three
        /// labelled results. In MixMode it adds nothing unless the evaluation check succeeds.
        /// </summary>
        private void BuildAshtakootRow(double left, double right, double top, double bottom, double width, double height)
        {
            double unscaledLeft = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double scaledLeft = ScaleHorizontal(unscaledLeft);
            double scaledTop = ScaleVertical(top);
            // Same rule as the planet table: fonts follow the smaller of ScaleX and ScaleY.
            double smallValueAsIs = ScaleX;
            if (ScaleX > ScaleY)
            {
                smallValueAsIs = ScaleY;
            }


            SmallFontSize2 = (int) ((BaseSize + Padding) * smallValueAsIs);
            // ChartType 0 keeps the number run at the base size, and any other chart type takes 3
            // off the base first. With BaseSize 12, Padding 0 and a scale of 1, the total prints
            // at 9 instead of 12.
            if (ChartType == 0)
            {
                CellFontSize = (int) ((BaseSize + Padding) * smallValueAsIs);
            }
            else
            {
                CellFontSize = (int) ((BaseSize - 3 + Padding) * smallValueAsIs);
            }


            // grdRasiFil holds the single TextBlock and sits in a horizontal StackPanel inside
            // boxRasi. boxRasi's Stretch is left at the WPF default, Uniform, so the line scales
            // to fit grdRasi without distortion.
            Grid grdRasiFil = new Grid();
            grdRasiFil.ColumnDefinitions.Add(new ColumnDefinition());

            StackPanel stackP7 = new StackPanel();
            stackP7.Orientation = Orientation.Horizontal;

            TextBlock alpa;


            // x99 follows the same rule as in the planet table and becomes 0 for the one row added
            // below.
            int x99 = -1;

            Grid grdRasi = new Grid();
            grdRasi.RowDefinitions.Add(new RowDefinition());

            grdRasi.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox boxRasi = new Viewbox();

            grdRasi.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            grdRasi.Width = width * WidthScale;
            grdRasi.Height = height * HeightScale;
            grdRasi.HorizontalAlignment = HorizontalAlignment.Center;
            Grid.SetRow(boxRasi, 0);
            Grid.SetColumn(boxRasi, 0);

            // p2[0] is the text shown when a result flag is "*", and p2[1] is shown otherwise.
            string[] p2 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroYesNoNm"), ref LanguageResources);

            string matchStrt = "";
            string s3 = "";

            short[] firstValues = null;
            short[] secondValues = null;
            string[] kootTexts = null;
            string[] matchFlags = null;

            string totalPoints = null;

            DallaRa.Matrimony chk = new DallaRa.Matrimony();

            // In MixMode the evaluation check gates printing. A false result or any exception
            // returns before anything is added to Page, so the block is left out entirely.
            if (GlobalState.CalculationMode == "MixMode")
            {
                bool stopPrinting = true;
                try
                {
                    if (chk.LeoStarEvaluationData() == true)
                    {
                        stopPrinting = false;
                    }
                }
                catch (Exception)
                {
                    stopPrinting = true;
                }

                if (stopPrinting == true)
                {
                    return;
                }
            }

            // Only totalPoints and matchFlags are read below. matchFlags must have at least eight
            // entries because indexes 5 to 7 are checked.
            chk.CallAshtakootChartCalc(out firstValues, out secondValues, out kootTexts, out matchFlags, out totalPoints);

            grdRasiFil.RowDefinitions.Add(new RowDefinition());
            x99++;
            alpa = new TextBlock();
            alpa.FontWeight = TextFontWeight(Fonts.TextStyle01);
            alpa.FontStyle = TextFontStyle(Fonts.TextStyle01);
            alpa.HorizontalAlignment = HorizontalAlignment.Center;
            alpa.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(alpa, x99);
            Grid.SetColumn(alpa, 0);

            // The line is built from three runs: the label (segment 0 of PrnMAshtakootStr), the
            // total in the number font and size, and the three results collected in s3.
            Run runtxt2 = new Run();
            runtxt2.FontFamily = Fonts.TextFamily01;
            runtxt2.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMAshtakootStr"), ref LanguageResources)[0];
            runtxt2.FontSize = SmallFontSize2;
            runtxt2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            alpa.Inlines.Add(runtxt2);
            runtxt2 = new Run();
            runtxt2.FontFamily = Fonts.TextFamily25;
            // The total is preceded by a space and followed by "/36.0, ", so a total of 24.5 reads
            // " 24.5/36.0, ".
            runtxt2.Text = " " + string.Format("{0:f1}", totalPoints) + "/36.0, ";
            runtxt2.FontSize = CellFontSize;
            runtxt2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            alpa.Inlines.Add(runtxt2);

            // matchFlags 5, 6 and 7 each pick p2[0] or p2[1] for one labelled result, taken from
            // segments 1, 2 and 3 of PrnMAshtakootStr. Any value other than "*" takes p2[1].
            if (matchFlags[5] == "*")
            {
                matchStrt = p2[0];
            }
            else
            {
                matchStrt = p2[1];
            }

            // The first result is appended to the empty s3 with no leading separator, and the next
            // two are prefixed with separatorText.
            s3 += GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMAshtakootStr"), ref LanguageResources)[1] + " " +
                  matchStrt;
            if (matchFlags[6] == "*")
            {
                matchStrt = p2[0];
            }
            else
            {
                matchStrt = p2[1];
            }

            // separatorText separates the three results within the one run.
            s3 += separatorText + GlobalState
                .ExpandTemplateSegments(LanguageResources.GetString("PrnMAshtakootStr"), ref LanguageResources)[2] + " " +
                  matchStrt;
            if (matchFlags[7] == "*")
            {
                matchStrt = p2[0];
            }
            else
            {
                matchStrt = p2[1];
            }

            s3 += separatorText + GlobalState
                .ExpandTemplateSegments(LanguageResources.GetString("PrnMAshtakootStr"), ref LanguageResources)[3] + " " +
                  matchStrt;
            // The results run uses the label's font and size, not the number font.
            runtxt2 = new Run();
            runtxt2.FontFamily = Fonts.TextFamily01;
            runtxt2.Text = s3;
            runtxt2.FontSize = SmallFontSize2;
            runtxt2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            alpa.Inlines.Add(runtxt2);


            // The TextBlock goes into row 0, the only row of grdRasiFil. The stack, Viewbox and
            // grdRasi are then nested, and grdRasi is added to Page.
            grdRasiFil.Children.Add(alpa);

            stackP7.Children.Add(grdRasiFil);
            boxRasi.Child = stackP7;
            grdRasi.Children.Add(boxRasi);
            Page.Children.Add(grdRasi);
        }
    }
}
