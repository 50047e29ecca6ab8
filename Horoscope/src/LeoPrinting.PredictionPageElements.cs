/*
 * Builds the separate blocks of a printed prediction page. Each Add method takes a box given as
 * left, right, top, bottom, width and height, builds WPF panels and text blocks for it, and
 * appends them to the shared Page panel. Most methods first look for a language-specific font
 * scheme named FontSchemeName plus "1" and a "Print-spl-color1" colour scheme in the LeoMaster
 * database, and fall back to the control's Fonts and GlobalState.DefaultScheme when none is found.
 * Text comes from a query over the Strings table passed to GlobalFunction.GetUserPrediction and is
 * read back from GlobalFunction.gPredictionText, so each fetch replaces the previous text. The
 * body methods share instance state (ContentPanel, SectionStack, PredictionBlock, OverflowState,
 * EmptyLineCount and SmallFontSize2), so each one runs its column layout and ResetMeasure before
 * it builds the text block.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using Microsoft.Win32;
using DallaRa;
using System.Windows.Controls;
using System.Data;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using System.Windows.Documents.Serialization;
using System.Windows.Xps;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string. For example, O'Hara becomes O''Hara.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        //Creates page for To print data 
        private void AddGenderSymbols(double left, double right, double top, double bottom, double width, double height)
        {

            // Draws a three-row block: the male name in row 0, one glyph from the LeoPalmSymbol
            // font in row 1 and the female name in row 2. Each sits in its own uniformly
            // stretching Viewbox, so its content scales to fill its grid cell. Only the left and
            // top edges are scaled; right and bottom go into the margin unchanged.
            double left1 = left;
            double right1 = right;
            double bottom1 = bottom;

            // BaseOffset is cleared before ComputeScale runs. ScaleX and ScaleY are read right
            // after that call, and the later ScaleHorizontal and ScaleVertical calls depend on the
            // same state.
            BaseOffset = 0;
            ComputeScale(width, height);

            // This method takes the larger of the two ratios, unlike the date stamps. With ScaleX
            // 1.2 and ScaleY 0.9, b is 1.2, so a TextSize25 of 12 gives (int)14.4 = 14.
            double b = ScaleX;
            if (ScaleX < ScaleY)
            {
                b = ScaleY;
            }

            ThemePalette tmpFontType;

            string UP1 = FontSchemeName + "1";
            DataTable Dt = new DataTable();
            // Use the language-specific scheme "<FontSchemeName>1" only when a row exists for the current
            // language. Otherwise fall back to the control's Fonts.
            Dt = DallaRa.DBModule.GetDataTable("select schval from fontmaster where Schname='" + EscapeSql(UP1) + "' and schlang='" + EscapeSql(GlobalState.TableLangName) + "'", "LeoMaster", true);
            // A hit also overwrites GlobalState.FontSchemeName and calls ApplyFontScheme before
            // BuildControlFontScheme builds the palette. The global scheme name therefore stays
            // changed after this method returns.
            if (Dt.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                tmpFontType = GlobalState.BuildControlFontScheme();
            }
            else
            {
                tmpFontType = Fonts;
            }

            // Both sizes get the same value. SmallFontSize2 is an instance field, and
            // AddDisclaimerText and AddSelectionText pass it to FormatText without setting it, so
            // this assignment also sets their text size.
            SmallFontSize2 = (int)(tmpFontType.TextSize25 * b);
            CellFontSize = (int)(tmpFontType.TextSize25 * b);

            double pgLeft = ScaleHorizontal(left1);
            double pgTop = ScaleVertical(top);

            // The print colour scheme replaces the default only when colormaster has a row whose
            // name matches "Print-spl-color1". Otherwise ThemeColor03 comes from
            // GlobalState.DefaultScheme.
            ThemePalette Pcolor = GlobalState.DefaultScheme;
            string colorCode = "Print-spl-color1";
            Dt = new DataTable();

            Dt = DallaRa.DBModule.GetDataTable("select schvalue from colormaster where schname like '" + colorCode + "'", "LeoMaster", true);
            if (Dt.Rows.Count > 0)
            {
                Pcolor = GlobalState.LoadColorSettings(colorCode);
            }

            StackPanel stpanel = new StackPanel();
            stpanel.Width = width * WidthScale;
            stpanel.Height = height * HeightScale;
            // The left and top margins are converted by ScaleHorizontal and ScaleVertical, but
            // right1 and bottom1 are the raw values passed in.
            stpanel.Margin = new Thickness(pgLeft, pgTop, right1, bottom1);


            StackPanel stpanel2 = new StackPanel();
            stpanel2.Width = width * WidthScale;
            stpanel2.Height = height * HeightScale;
            stpanel2.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            StackPanel stpanelform = new StackPanel();

            // One column and three rows. A new RowDefinition defaults to a star height of 1, so
            // the rows share the grid height equally.
            Grid mainGrid = new Grid
            {
                Width = width * WidthScale,
                Height = height * HeightScale
            };

            mainGrid.ColumnDefinitions.Add(new ColumnDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());

            Viewbox viewbox1 = new Viewbox
            {
                Stretch = System.Windows.Media.Stretch.Uniform
            };


            // All three rows follow the same pattern: a fresh StackPanel holds one TextBlock, goes
            // inside a fresh Viewbox, and the Viewbox is placed with Grid.SetRow. New instances
            // are needed each time because a WPF element can have only one parent.
            TextBlock coltxbk1 = new TextBlock();
            stpanelform = new StackPanel();
            stpanelform.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            stpanelform.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            viewbox1 = new Viewbox();
            viewbox1.Stretch = System.Windows.Media.Stretch.Uniform;

            coltxbk1 = new TextBlock();
            coltxbk1.FontSize = (double)(CellFontSize);
            coltxbk1.FontFamily = tmpFontType.TextFamily25;
            coltxbk1.FontWeight = FontWeights.Bold;
            coltxbk1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // The top row shows GlobalFunction.MaleSet.Name in bold, in the scheme's slot-25
            // family.
            coltxbk1.Text = GlobalFunction.MaleSet.Name;
            coltxbk1.Foreground = new SolidColorBrush(Pcolor.ThemeColor03);
            coltxbk1.TextAlignment = TextAlignment.Justify;
            coltxbk1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(viewbox1, 0);
            Grid.SetColumn(viewbox1, 0);
            stpanelform.Children.Add(coltxbk1);
            viewbox1.Child = stpanelform;
            mainGrid.Children.Add(viewbox1);

            //Middle Content
            stpanelform = new StackPanel();
            stpanelform.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            stpanelform.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            viewbox1 = new Viewbox();
            viewbox1.Stretch = System.Windows.Media.Stretch.Uniform;

            coltxbk1 = new TextBlock();
            coltxbk1.FontSize = SmallFontSize2;
            // The middle glyph uses a fixed symbol font instead of the scheme family, is not bold,
            // and uses SmallFontSize2. Its on-page size still comes from the Viewbox scaling.
            coltxbk1.FontFamily = new FontFamily("LeoPalmSymbol");
            coltxbk1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            coltxbk1.Text = @"@";
            coltxbk1.Foreground = new SolidColorBrush(Pcolor.ThemeColor03);
            coltxbk1.TextAlignment = TextAlignment.Justify;
            coltxbk1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(viewbox1, 1);
            Grid.SetColumn(viewbox1, 0);
            stpanelform.Children.Add(coltxbk1);
            viewbox1.Child = stpanelform;
            mainGrid.Children.Add(viewbox1);


            stpanelform = new StackPanel();
            stpanelform.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            stpanelform.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            viewbox1 = new Viewbox();
            viewbox1.Stretch = System.Windows.Media.Stretch.Uniform;

            coltxbk1 = new TextBlock();
            coltxbk1.FontSize = (double)(CellFontSize);
            coltxbk1.FontFamily = tmpFontType.TextFamily25;
            coltxbk1.FontWeight = FontWeights.Bold;
            coltxbk1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // The bottom row mirrors the top row but shows GlobalFunction.FemaleSet.Name.
            coltxbk1.Text = GlobalFunction.FemaleSet.Name;
            coltxbk1.Foreground = new SolidColorBrush(Pcolor.ThemeColor03);
            coltxbk1.TextAlignment = TextAlignment.Justify;
            coltxbk1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(viewbox1, 2);
            Grid.SetColumn(viewbox1, 0);
            stpanelform.Children.Add(coltxbk1);
            viewbox1.Child = stpanelform;
            mainGrid.Children.Add(viewbox1);

            // Final nesting is Page, then stpanel (placed by its margin), then stpanel2 (centred
            // vertically), then mainGrid.
            stpanel2.Children.Add(mainGrid);
            stpanel.Children.Add(stpanel2);
            Page.Children.Add(stpanel);
        }

        /// <summary>
        /// Adds a "Date: " line with today's date, aligned right and top inside a panel the size of
        /// the box. The whole panel is scaled uniformly by a Viewbox. Its body matches
        /// AddDateStampScaled step for step, so keep the two in step when changing either.
        /// </summary>
        private void AddDateStamp(double left, double right, double top, double bottom, double width, double height)
        {
            double left1 = left;
            double right1 = right;
            double bottom1 = bottom;

            BaseOffset = 0;
            // This uses ComputeScale with ScaleHorizontal and ScaleVertical. AddDateStampScaled differs only
            // in using ComputeScale with ScaleHorizontal and ScaleVertical.
            ComputeScale(width, height);

            // Take the smaller ratio so the date text fits both axes. For example, ScaleX 1.2 and
            // ScaleY 0.9 give 0.9.
            double b = ScaleX;
            if (ScaleX > ScaleY)
            {
                b = ScaleY;
            }

            ThemePalette tmpFontType;

            string UP1 = FontSchemeName + "1";
            DataTable Dt = new DataTable();
            Dt = DallaRa.DBModule.GetDataTable("select schval from fontmaster where Schname='" + EscapeSql(UP1) + "' and schlang='" + EscapeSql(GlobalState.TableLangName) + "'", "LeoMaster", true);
            if (Dt.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                tmpFontType = GlobalState.BuildControlFontScheme();
            }
            else
            {
                tmpFontType = Fonts;
            }

            // Padding is added before scaling and the result is truncated. TextSize25 10, Padding
            // 2 and b 0.9 give (int)10.8 = 10.
            TitleFontSize2 = (int)((tmpFontType.TextSize25 + Padding) * b);
            double pgLeft = ScaleHorizontal(left1);
            double pgTop = ScaleVertical(top);

            ThemePalette Pcolor = GlobalState.DefaultScheme;
            string colorCode = "Print-spl-color1";
            Dt = new DataTable();

            Dt = DallaRa.DBModule.GetDataTable("select schvalue from colormaster where schname like '" + colorCode + "'", "LeoMaster", true);
            if (Dt.Rows.Count > 0)
            {
                Pcolor = GlobalState.LoadColorSettings(colorCode);
            }

            StackPanel stpanel = new StackPanel();
            stpanel.Width = width * WidthScale;
            stpanel.Height = height * HeightScale;
            stpanel.Margin = new Thickness(pgLeft, pgTop, right1, bottom1);

            Viewbox viewbox = new Viewbox
            {
                Stretch = System.Windows.Media.Stretch.Uniform
            };

            // Today's date is copied field by field into a DtType, so DateToStr produces the stamp
            // text in that type's own format.
            DtType spd = new DtType();
            spd.Day = DateTime.Now.Day;
            spd.Month = DateTime.Now.Month;
            spd.Year = DateTime.Now.Year;

            StackPanel stpanel2 = new StackPanel();
            stpanel2.Width = width * WidthScale;
            stpanel2.Height = height * HeightScale;
            stpanel2.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            TextBlock coltxbk1 = new TextBlock();
            coltxbk1.FontSize = (double)(TitleFontSize2);
            coltxbk1.FontFamily = tmpFontType.TextFamily25;
            coltxbk1.FontWeight = GetFontWeight(tmpFontType.TextStyle25);
            coltxbk1.FontStyle = GetFontStyle(tmpFontType.TextStyle25);
            coltxbk1.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            coltxbk1.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // The stamp colour is ThemeColor25 of whichever scheme was chosen above. Its weight
            // and style are decoded from TextStyle25 by GetFontWeight and GetFontStyle.
            coltxbk1.Foreground = new SolidColorBrush(Pcolor.ThemeColor25);
            coltxbk1.Text = "Date: " + spd.DateToStr();
            stpanel2.Children.Add(coltxbk1);
            // The Viewbox wraps the fixed-size stpanel2, not the bare TextBlock. The whole panel
            // is scaled to fit, so the text keeps its right and top placement within it.
            viewbox.Child = stpanel2;
            stpanel.Children.Add(viewbox);
            Page.Children.Add(stpanel);
        }
        /// <summary>
        /// Produces the same date stamp as AddDateStamp. Every scale, font lookup, colour lookup
        /// and element setting here is identical.
        /// </summary>
        private void AddDateStampScaled(double left, double right, double top, double bottom, double width, double height)
        {
            double left1 = left;
            double right1 = right;
            double bottom1 = bottom;

            BaseOffset = 0;
            ComputeScale(width, height);

            double b = ScaleX;
            if (ScaleX > ScaleY)
            {
                b = ScaleY;
            }

            ThemePalette tmpFontType;

            string UP1 = FontSchemeName + "1";
            DataTable Dt = new DataTable();
            Dt = DallaRa.DBModule.GetDataTable("select schval from fontmaster where Schname='" + EscapeSql(UP1) + "' and schlang='" + EscapeSql(GlobalState.TableLangName) + "'", "LeoMaster", true);
            if (Dt.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                tmpFontType = GlobalState.BuildControlFontScheme();
            }
            else
            {
                tmpFontType = Fonts;
            }

            TitleFontSize2 = (int)((tmpFontType.TextSize25 + Padding) * b);
            // Position comes from ScaleHorizontal and ScaleVertical after ComputeScale. This is the only difference
            // from AddDateStamp.
            double pgLeft = ScaleHorizontal(left1);
            double pgTop = ScaleVertical(top);

            ThemePalette Pcolor = GlobalState.DefaultScheme;
            string colorCode = "Print-spl-color1";
            Dt = new DataTable();

            Dt = DallaRa.DBModule.GetDataTable("select schvalue from colormaster where schname like '" + colorCode + "'", "LeoMaster", true);
            if (Dt.Rows.Count > 0)
            {
                Pcolor = GlobalState.LoadColorSettings(colorCode);
            }

            StackPanel stpanel = new StackPanel();
            stpanel.Width = width * WidthScale;
            stpanel.Height = height * HeightScale;
            stpanel.Margin = new Thickness(pgLeft, pgTop, right1, bottom1);

            Viewbox viewbox = new Viewbox
            {
                Stretch = System.Windows.Media.Stretch.Uniform
            };

            DtType spd = new DtType();
            spd.Day = DateTime.Now.Day;
            spd.Month = DateTime.Now.Month;
            spd.Year = DateTime.Now.Year;

            StackPanel stpanel2 = new StackPanel();
            stpanel2.Width = width * WidthScale;
            stpanel2.Height = height * HeightScale;
            stpanel2.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            TextBlock coltxbk1 = new TextBlock();
            coltxbk1.FontSize = (double)(TitleFontSize2);
            coltxbk1.FontFamily = tmpFontType.TextFamily25;
            coltxbk1.FontWeight = GetFontWeight(tmpFontType.TextStyle25);
            coltxbk1.FontStyle = GetFontStyle(tmpFontType.TextStyle25);
            coltxbk1.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            coltxbk1.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            coltxbk1.Foreground = new SolidColorBrush(Pcolor.ThemeColor25);
            coltxbk1.Text = "Date: " + spd.DateToStr();
            stpanel2.Children.Add(coltxbk1);
            viewbox.Child = stpanel2;
            stpanel.Children.Add(viewbox);
            Page.Children.Add(stpanel);
        }

        /// <summary>
        /// Reads the Header column of the Strings row whose SelectionType is Disclaimer. It then
        /// hands that text to AddStretchedTitle, which lays it out in the same box.
        /// </summary>
        private void AddDisclaimerHeader(double left, double right, double top, double bottom, double width, double height)
        {
            string tmpQuery = "";
            string wholeColumn = "Strings";
            tmpQuery = "Select Header from " + wholeColumn + " where SelectionType like 'Disclaimer'";
            GlobalFunction.GetUserPrediction(tmpQuery, wholeColumn, ChartType);
            AddStretchedTitle(GlobalFunction.gPredictionText, left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Renders the disclaimer Text column line by line into a justified, wrapping
        /// PredictionBlock inside ContentPanel. Each line is fitted by AppendFittedLine, and a
        /// small spacer is added at the end.
        /// </summary>
        private void AddDisclaimerText(double left, double right, double top, double bottom, double width, double height)
        {
            string tmpQuery = "";
            string wholeColumn = "Strings";
            tmpQuery = "Select Text from " + wholeColumn + " where SelectionType like 'Disclaimer'";
            GlobalFunction.GetUserPrediction(tmpQuery, wholeColumn, ChartType);
            // Trailing CR-LF pairs are removed so the split below yields no trailing empty
            // entries. For example, "A\r\nB\r\n\r\n" becomes "A\r\nB" and splits into two lines.
            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }

            // PredictionFont changes only when PredictionFontFamily is 1 or 2; any other value
            // keeps whatever PredictionFont already held. The weight and style set below come from
            // Fonts.TextStyle11, not from pH.
            ThemePalette pH = GlobalState.LoadFontSchemeWithCount();
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                PredictionFont = pH.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                PredictionFont = pH.TextFamily16;
            }

            // Layout must be set before ResetMeasure and before ContentPanel.Width is read below.
            SetupColumnLayout(left, right, top, bottom, width, height);
            ResetMeasure();

            string fulltxt;
            string temp;
            string[] tmpPrintText = null;

            // SectionStack and PredictionBlock are shared fields replaced here. The block gets no
            // font size or family of its own; FormatText supplies them for each run it adds.
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

            tmpPrintText = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            int lineCount;
            for (lineCount = 0; lineCount < tmpPrintText.Length; lineCount++)
            {
                fulltxt = tmpPrintText[lineCount];

                // Blank lines are skipped while OverflowState is 0. Once it is non-zero, blank
                // lines are kept and each one adds to EmptyLineCount.
                if (OverflowState != 0 || tmpPrintText[lineCount] != "")
                {
                    if (fulltxt.Length == 0)
                        EmptyLineCount++;

                    // AppendFittedLine receives the usable width (width × ScaleX), the block
                    // height and the line with its CR-LF restored. It fills temp and may change
                    // OverflowState through the ref argument. A blank line skips fitting, so temp
                    // is empty.
                    if (fulltxt.Length > 0)
                        AppendFittedLine(width * ScaleX, BlockHeight2, fulltxt + "\r\n", LineSpacing2, out temp, ref OverflowState, tmpPrintText.Length);
                    else
                        temp = "";

                    // FormatText gets both the fitted text and the original line. It draws in
                    // ThemeColor27 of the default scheme at SmallFontSize2, whatever value an
                    // earlier method left there.
                    TextLayout.FormatText(temp, fulltxt, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                }
            }

            // After the loop, one more empty line is counted. An empty TextBlock of 6 × FontScale
            // with half the normal line height is then appended inline as a trailing spacer.
            EmptyLineCount++;
            temp = "";

            TextBlock htb1 = new TextBlock();
            htb1.FontSize = 6d * FontScale;
            htb1.Text = temp;
            htb1.LineHeight = LineSpacing * FontScale / 2d;
            htb1.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(htb1);

            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Renders the prediction Text for modelName across as many pages as needed. Each line is
        /// fitted, drawn, and whatever FormatText could not place is carried onto a new page
        /// through FinishPageAndStart.
        /// </summary>
        private void AddPredictionBody(double left, double right, double top, double bottom, double width, double height)
        {
            // The column layout sets ContentPanel and its size before the text block reads ContentPanel.Width.
            SetupColumnLayout(left, right, top, bottom, width, height);

            int leftOutText = 0;

            ThemePalette pH;
            string UP1 = FontSchemeName + "1";
            DataTable Dt = new DataTable();
            Dt = DallaRa.DBModule.GetDataTable("select schval from fontmaster where Schname='" + EscapeSql(UP1) + "' and schlang='" + EscapeSql(GlobalState.TableLangName) + "'", "LeoMaster", true);
            if (Dt.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                pH = GlobalState.BuildControlFontScheme();
            }
            else
            {
                pH = Fonts;
            }

            // Family, size and style come from scheme slot 05. TextSize05 9, Padding 1 and
            // FontScale 1.5 give (int)15.0 = 15.
            PredictionFont = pH.TextFamily05;
            SmallFontSize2 = (int)((pH.TextSize05 + Padding) * FontScale);

            ThemePalette Pcolor = GlobalState.DefaultScheme;

            string query4 = ""; string wholeColumn = "Strings";
            // The leading % matches any SelectionType that ends with modelName. AddPredictionLines
            // uses the same key with no wildcard.
            query4 = "Select Text from " + wholeColumn + " where SelectionType like '%" + EscapeSql(modelName) + "'";
            GlobalFunction.GetUserPrediction(query4, wholeColumn, ChartType);
            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }

            ResetMeasure();

            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.Foreground = new SolidColorBrush(Pcolor.ThemeColor10);
            PredictionBlock.FontSize = SmallFontSize2;
            PredictionBlock.FontFamily = PredictionFont;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(pH.TextStyle05);
            PredictionBlock.FontStyle = GetFontStyle(pH.TextStyle05);

            string temp1 = "";
            string temp2 = "";
            string[] tmpSingleLine = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            for (int charInt = 0; charInt < tmpSingleLine.Length; charInt++)
            {
                temp1 = tmpSingleLine[charInt];

                if (OverflowState != 0 || tmpSingleLine[charInt] != "")
                {
                    if (temp1.Length == 0)
                        EmptyLineCount++;

                    // Each pass fits the remaining text, draws it, and keeps in temp1 only the
                    // characters FormatText did not consume. For a 120-character line where
                    // FormatText returns 80, temp1 keeps the last 40 characters, a new page is
                    // started, and the next pass draws them.
                    do
                    {
                        if (temp1.Length > 0)
                            AppendFittedLine(width * ScaleX, BlockHeight2, temp1 + "\r\n", LineSpacing2, out temp2, ref OverflowState, tmpSingleLine.Length);
                        else
                            temp2 = "";

                        leftOutText = TextLayout.FormatText(temp2, temp1, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, Pcolor.ThemeColor10, PredictionBlock);
                        // Substring throws unless leftOutText is between 0 and temp1.Length, so
                        // FormatText's return value must stay in that range.
                        temp1 = temp1.Substring(leftOutText);

                        // The loop exits once the line is used up, except when OverflowState is
                        // 100 and this is not the last line. In that case the page is finished
                        // first and the next line starts on a fresh page.
                        if (temp1.Length <= 0 && (OverflowState != 100 || charInt >= tmpSingleLine.Length - 1))
                            break;

                        // The new page is set up with zero right and bottom margins, whatever
                        // values this method was given.
                        FinishPageAndStart(left, 0, top, 0, width, height);

                    } while (temp1.Length > 0);
                }
            }
            // Whatever PredictionBlock holds after the last line is attached through SectionStack
            // and ContentPanel to Page.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Renders every line of the Text column for modelName into one wrapping, justified block,
        /// coloured by the print colour scheme when present. It does no fitting, no overflow
        /// tracking and no page breaks.
        /// </summary>
        private void AddPredictionLines(double left, double right, double top, double bottom, double width, double height)
        {
            SetupColumnLayoutA(left, right, top, bottom, width, height);

            ThemePalette pH;
            string UP1 = FontSchemeName + "1";
            DataTable Dt = new DataTable();
            Dt = DallaRa.DBModule.GetDataTable("select schval from fontmaster where Schname='" + EscapeSql(UP1) + "' and schlang='" + EscapeSql(GlobalState.TableLangName) + "'", "LeoMaster", true);
            if (Dt.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                pH = GlobalState.BuildControlFontScheme();
            }
            else
            {
                pH = Fonts;
            }

            PredictionFont = pH.TextFamily05;
            SmallFontSize2 = (int)((pH.TextSize05 + Padding) * FontScale);

            ThemePalette Pcolor = GlobalState.DefaultScheme;
            string colorCode = "Print-spl-color1";
            Dt = new DataTable();
            Dt = DallaRa.DBModule.GetDataTable("select schvalue from colormaster where schname like '" + colorCode + "'", "LeoMaster", true);
            if (Dt.Rows.Count > 0)
            {
                Pcolor = GlobalState.LoadColorSettings(colorCode);
            }

            string query4 = ""; string tmpOrder = "Strings";
            // The key is escaped but has no wildcard added, so it must match SelectionType as a
            // LIKE pattern on its own.
            query4 = "Select Text from " + tmpOrder + " where SelectionType like '" + EscapeSql(modelName) + "'";
            GlobalFunction.GetUserPrediction(query4, tmpOrder, ChartType);
            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }

            ResetMeasure();

            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.Foreground = new SolidColorBrush(Pcolor.ThemeColor10);
            PredictionBlock.FontSize = SmallFontSize2;
            PredictionBlock.FontFamily = PredictionFont;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(pH.TextStyle05);
            PredictionBlock.FontStyle = GetFontStyle(pH.TextStyle05);

            string temp2 = "";
            string temp1 = "";

            string[] Lines = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            // Every line goes to FormatText, blank ones included. A blank line adds to
            // EmptyLineCount and passes empty text, and OverflowState is neither read nor changed
            // here.
            foreach (string Line in Lines)
            {
                temp1 = Line;

                if (temp1.Length == 0)
                    EmptyLineCount++;

                if (temp1.Length > 0)
                    temp2 = temp1 + "\r\n";
                else
                    temp2 = "";

                TextLayout.FormatText(temp2, temp1, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, Pcolor.ThemeColor10, PredictionBlock);
            }

            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Builds one centred header from the Header column for modelName, in scheme slot 09 and
        /// ThemeColor03 of the default scheme. The block has a fixed height of BlockHeight2.
        /// </summary>
        private void AddPredictionHeader(double left, double right, double top, double bottom, double width, double height)
        {
            ThemePalette pH;
            string UP1 = FontSchemeName + "1";
            DataTable Dt = new DataTable();
            Dt = DallaRa.DBModule.GetDataTable("select schval from fontmaster where Schname='" + EscapeSql(UP1) + "' and schlang='" + EscapeSql(GlobalState.TableLangName) + "'", "LeoMaster", true);
            if (Dt.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                pH = GlobalState.BuildControlFontScheme();
            }
            else
            {
                pH = Fonts;
            }

            // The column layout runs after the font lookup but before ResetMeasure and before
            // ContentPanel.Width is read for the block width.
            SetupColumnLayout(left, right, top, bottom, width, height);

            TitleFontSize = (int)((pH.TextSize09 + Padding) * FontScale);

            ThemePalette Pcolor = GlobalState.DefaultScheme;

            ResetMeasure();

            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            // The height is fixed and TextWrapping is left at its NoWrap default, so a long header
            // stays on one line instead of growing the block.
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.Foreground = new SolidColorBrush(Pcolor.ThemeColor03);
            PredictionBlock.FontSize = TitleFontSize;
            PredictionBlock.FontFamily = pH.TextFamily09;
            PredictionBlock.TextAlignment = TextAlignment.Center;
            PredictionBlock.FontWeight = GetFontWeight(pH.TextStyle09);
            PredictionBlock.FontStyle = GetFontStyle(pH.TextStyle09);

            string tmpQuery = "";
            string wholeColumn = "Strings";
            tmpQuery = "Select Header from " + wholeColumn + " where SelectionType like '" + EscapeSql(modelName) + "'";

            GlobalFunction.GetUserPrediction(tmpQuery, wholeColumn, ChartType);

            // The fetched header is assigned as plain Text, with no fitting or FormatText pass.
            PredictionBlock.Text = GlobalFunction.gPredictionText;
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Builds a right-aligned, wrapping header from the Header column for modelName inside the
        /// SetupColumnLayoutA layout. It uses the print colour scheme when present.
        /// </summary>
        private void AddRightAlignedHeader(double left, double right, double top, double bottom, double width, double height)
        {
            ThemePalette pH;
            string UP1 = FontSchemeName + "1";
            DataTable Dt = new DataTable();
            Dt = DallaRa.DBModule.GetDataTable("select schval from fontmaster where Schname='" + EscapeSql(UP1) + "' and schlang='" + EscapeSql(GlobalState.TableLangName) + "'", "LeoMaster", true);
            if (Dt.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                pH = GlobalState.BuildControlFontScheme();
            }
            else
            {
                pH = Fonts;
            }

            SetupColumnLayoutA(left, right, top, bottom, width, height);

            // The size comes from slot 02, while the family, weight and style below come from slot
            // 09. TextSize02 14, Padding 2 and FontScale 1.25 give 20.
            TitleFontSize = (int)((pH.TextSize02 + Padding) * FontScale);

            ThemePalette Pcolor = GlobalState.DefaultScheme;
            string colorCode = "Print-spl-color1";
            Dt = new DataTable();
            Dt = DallaRa.DBModule.GetDataTable("select schvalue from colormaster where schname like '" + colorCode + "'", "LeoMaster", true);
            if (Dt.Rows.Count > 0)
            {
                Pcolor = GlobalState.LoadColorSettings(colorCode);
            }

            ResetMeasure();

            PredictionBlock = new TextBlock();
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.Foreground = new SolidColorBrush(Pcolor.ThemeColor03);
            PredictionBlock.FontSize = TitleFontSize;
            PredictionBlock.FontFamily = pH.TextFamily09;
            PredictionBlock.TextAlignment = TextAlignment.Right;
            PredictionBlock.FontWeight = GetFontWeight(pH.TextStyle09);
            PredictionBlock.FontStyle = GetFontStyle(pH.TextStyle09);
            // Wrapped lines are spaced a fixed 6 units apart, whatever TitleFontSize is.
            PredictionBlock.LineHeight = 6;

            string tmpQuery = "";
            string wholeColumn = "Strings";
            tmpQuery = "Select Header from " + wholeColumn + " where SelectionType like '" + EscapeSql(modelName) + "'";

            GlobalFunction.GetUserPrediction(tmpQuery, wholeColumn, ChartType);

            PredictionBlock.Text = GlobalFunction.gPredictionText;
            // This header goes into ContentPanel directly, with no inner StackPanel.
            ContentPanel.Children.Add(PredictionBlock);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Works like AddDisclaimerHeader, but the Strings row is chosen by SelectionKey instead of
        /// the Disclaimer selection.
        /// </summary>
        private void AddSelectionHeader(double left, double right, double top, double bottom, double width, double height)
        {
            string tmpQuery = "";
            string wholeColumn = "Strings";
            // The selection key SelectionKey is matched exactly after quote escaping.
            tmpQuery = "Select Header from " + wholeColumn + " where SelectionType like '" + EscapeSql(SelectionKey) + "'";
            GlobalFunction.GetUserPrediction(tmpQuery, wholeColumn, ChartType);
            AddStretchedTitle(GlobalFunction.gPredictionText, left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Works like AddDisclaimerText, but the Strings row is chosen by SelectionKey. It uses the
        /// same font choice, blank-line rules, overflow handling and trailing spacer.
        /// </summary>
        private void AddSelectionText(double left, double right, double top, double bottom, double width, double height)
        {
            string tmpQuery = "";
            string wholeColumn = "Strings";
            tmpQuery = "Select Text from " + wholeColumn + " where SelectionType like '" + EscapeSql(SelectionKey) + "'";
            GlobalFunction.GetUserPrediction(tmpQuery, wholeColumn, ChartType);
            // Stripping trailing CR-LF pairs keeps the split from producing empty trailing lines,
            // which would be counted once OverflowState is non-zero.
            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }

            ThemePalette pH = GlobalState.LoadFontSchemeWithCount();
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                PredictionFont = pH.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                PredictionFont = pH.TextFamily16;
            }

            SetupColumnLayout(left, right, top, bottom, width, height);
            ResetMeasure();

            string fulltxt;
            string temp;
            string[] tmpPrintText = null;

            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

            tmpPrintText = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            int lineCount;
            for (lineCount = 0; lineCount < tmpPrintText.Length; lineCount++)
            {
                fulltxt = tmpPrintText[lineCount];

                // As in the disclaimer text, blank lines count only once OverflowState has left 0.
                // Non-blank lines are always fitted and drawn.
                if (OverflowState != 0 || tmpPrintText[lineCount] != "")
                {
                    if (fulltxt.Length == 0)
                        EmptyLineCount++;

                    if (fulltxt.Length > 0)
                        AppendFittedLine(width * ScaleX, BlockHeight2, fulltxt + "\r\n", LineSpacing2, out temp, ref OverflowState, tmpPrintText.Length);
                    else
                        temp = "";

                    TextLayout.FormatText(temp, fulltxt, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                }
            }

            // The extra count and the empty inline TextBlock add the same half-line spacer after
            // the selection text as after the disclaimer.
            EmptyLineCount++;
            temp = "";

            TextBlock htb1 = new TextBlock();
            htb1.FontSize = 6d * FontScale;
            htb1.Text = temp;
            htb1.LineHeight = LineSpacing * FontScale / 2d;
            htb1.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(htb1);

            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }
    }
}
