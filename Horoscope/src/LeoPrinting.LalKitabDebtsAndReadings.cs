/*
 * Builds sections of a printed chart report as WPF elements on Page: a natal table, a dasha
 * section, a dasha comment paragraph, and Lal Kitab debt and reading headers and their prediction
 * text. The prediction methods ask DallaRa.LalKitab for text, which arrives through the shared
 * static DallaRa.GlobalFunction.gPredictionText, strip trailing CRLF pairs, and pass it to
 * WriteWrappedParagraphs. That method fills the shared PredictionBlock and calls
 * FinishPageAndStart when text does not fit. Each prediction method first calls SetupColumnLayout
 * and ResetMeasure and creates a new SectionStack and PredictionBlock, and only at the end chains
 * PredictionBlock into SectionStack, ContentPanel and Page.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;
using System.Resources;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds a three-column table. A title spans rows 0 and 1, row 2 holds the column headers,
        /// and rows 3 to 11 hold one row for each planet from 1 to 9. The table sits in a Border,
        /// then a Viewbox, then a host Grid, which is added to Page.
        /// </summary>
        private void BuildNatalGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            BaseOffset = 0;
            // The offsets and the ScaleX and ScaleY factors below are read only after ComputeScale
            // has run for this width and height.
            ComputeScale(width, height);
            double offsetX = ScaleHorizontal(marginLeft);
            double offsetY = ScaleVertical(top);
            double scale = ScaleX;
            // The scale is capped at ScaleY so fonts stop growing on large pages, while the column
            // widths still use the full ScaleX.
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Each size is (base + Padding) * scale, cut to an int. For example, base 10, Padding
            // 2 and scale 1.5 give 18.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            Grid table = new Grid();
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            // The widths are in the ratio 40:320:40, so the middle text column is eight times as
            // wide as each outer column at any ScaleX.
            column.Width = new GridLength(40d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(320d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40d * ScaleX);
            table.ColumnDefinitions.Add(column);
            // rowIndex starts at -1 and is raised once for each added row, so it always holds the
            // index of the last row added.
            int rowIndex = -1;
            Grid host = new Grid();
            host.RowDefinitions.Add(new RowDefinition());
            host.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            // Only the left and top margins are scaled; the right and bottom margins are used as
            // given.
            host.Margin = new Thickness(offsetX, offsetY, marginRight, marginBottom);
            host.Width = width * WidthScale;
            host.Height = height * HeightScale;
            host.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // With Stretch.Fill, the Viewbox stretches the table to the host size on both axes
            // separately, so the aspect ratio is not kept.
            viewbox.Stretch = Stretch.Fill;
            // Two rows are added for the title, which spans both of them.
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            TextBlock cell = new TextBlock();
            cell.FontSize = TitleFontSize2;
            cell.FontFamily = Fonts.TextFamily06;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle06);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle06);
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(cell, 0);
            Grid.SetRowSpan(cell, 2);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 3);
            // The title is segment 9 of the expanded NatalOptNm resource.
            cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("NatalOptNm"), ref LanguageResources)[9];
            table.Children.Add(cell);
            // GrahaRasiNames is kept in a field and read in the planet loop through the indexes in
            // rasiIndexes.
            GrahaRasiNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBGrahaRasi"), ref LanguageResources);
            byte[] rasiIndexes = null;
            byte[] phalIndexes = null;
            DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
            // Both arrays start as null and are filled through ref. The loop below reads indexes 1
            // to 9, so each array needs at least 10 entries.
            lalKitab.CallGrahaRashiPhal(ref rasiIndexes, ref phalIndexes);
            string[] phalNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("LKGrahRasiPhalNm"), ref LanguageResources);
            // Latitudes holds the three header labels. Only indexes 0, 1 and 2 are read.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLKGraha&RashiPhal"), ref LanguageResources);
            int phalIndex = 0;
            // The header row is row 2, just below the two title rows.
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            cell = new TextBlock();
            cell.FontSize = HeaderFontSize;
            cell.FontFamily = Fonts.TextFamily08;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle08);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(cell, rowIndex);
            Grid.SetColumn(cell, 0);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft, 0d, 0d, 0d);
            cell.Text = Latitudes[0];
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = HeaderFontSize;
            cell.FontFamily = Fonts.TextFamily08;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle08);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(cell, rowIndex);
            Grid.SetColumn(cell, 1);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft, 0d, 0d, 0d);
            // The middle column gets Latitudes[2] and the right column gets Latitudes[1], so the
            // label order differs from the column order.
            cell.Text = Latitudes[2];
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = HeaderFontSize;
            cell.FontFamily = Fonts.TextFamily08;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle08);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(cell, rowIndex);
            Grid.SetColumn(cell, 2);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft, 0d, 0d, 0d);
            cell.Text = Latitudes[1];
            table.Children.Add(cell);
            String phalText = "";
            // planet runs from 1 to 9 and fills rows 3 to 11, so rowIndex is 11 after the loop.
            for (int planet = 1; planet <= 9; planet++)
            {
                table.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                cell = new TextBlock();
                cell.FontSize = LabelFontSize;
                cell.FontFamily = Fonts.TextFamily03;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle03);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle03);
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(cell, rowIndex);
                Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(BorderPadLeft, 0d, 0d, 0d);
                // PlanetNames2 is read from index 1, so its entry 0 is never shown here.
                cell.Text = PlanetNames2[planet];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(cell, rowIndex);
                Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(BorderPadLeft, 0d, 0d, 0d);
                cell.Text = GrahaRasiNames[rasiIndexes[planet]];
                table.Children.Add(cell);
                // phalNames is read as blocks of 12 entries, one block per planet, and
                // phalIndexes[planet] is 1-based inside its block. For example, planet 3 with
                // phalIndexes[3] = 5 gives 2 * 12 + 5 - 1 = 28.
                phalIndex = (planet - 1) * 12 + phalIndexes[planet] - 1;
                phalText = phalNames[phalIndex];
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(cell, rowIndex);
                Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(BorderPadLeft, 0d, 0d, 0d);
                cell.Text = phalText;
                table.Children.Add(cell);
            }
            // The Border is always created. Without BordersEnabled it keeps the default zero
            // thickness and no brush, so it wraps the table with no visible outline.
            Border border = new Border();
            if (BordersEnabled)
            {
                border.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
            }
            // rowIndex + 1 is 12, the full row count. headerRows + 1 is 3, the index of the first
            // planet row.
            int headerRows = 2;
            AddVerticalRules(ref table, 2, rowIndex + 1, headerRows);
            int[] ruledColumns = new int[2];
            ruledColumns[0] = 1;
            ruledColumns[1] = 2;
            AddRowRules(ref table, ruledColumns, headerRows + 1, 2);
            AddRangeRowRules(ref table, 3, headerRows + 1, rowIndex);
            // The elements nest as table, then border, then viewbox, then host. Only host is added
            // to Page.
            border.Child = table;
            viewbox.Child = border;
            host.Children.Add(viewbox);
            Page.Children.Add(host);
        }

        /// <summary>
        /// Creates a new Dashas instance and runs CallDashaCalc ChartMonth + 1 times, filling
        /// DashaResults and DashaCount through ref. It then hands the layout to BuildDashaGrid.
        /// </summary>
        private void PrintDashaSection(sbyte dashaLevel, byte planet, int period, byte option, double left, double right, double top, double bottom, double width, double height)
        {
            DashaData = new DallaRa.Dashas();
            DashaMode = 0;
            // FlagPrint is static, so it is seen by every Dashas instance. It is set to true for
            // the first pass only.
            DallaRa.Dashas.FlagPrint = true;
            // The first pass runs at the requested dashaLevel using the DashaMode >= 0 overload and
            // with printing flagged on. Every later pass switches to level 1 with the DashaMode == -1
            // overload and no print flag. The branch for DashaMode < -1 is never reached from here.
            for (int pass = 0; pass <= ChartMonth; pass++)
            {
                if (DashaMode >= 0)
                {
                    DashaData.CallDashaCalc(DashaMode, dashaLevel, planet, period, ref DashaResults, ref DashaCount);
                }
                else if (DashaMode == -1)
                {
                    DashaData.CallDashaCalc(dashaLevel, planet, period, ref DashaResults, ref DashaCount);
                }
                else
                {
                    DashaData.CallDashaCalc(planet, period, ref DashaResults, ref DashaCount);
                }
                // From the second pass on, these values select the level-1 overload. dashaLevel
                // also stays 1 when it is passed to BuildDashaGrid.
                dashaLevel = 1;
                DashaMode = -1;
                DallaRa.Dashas.FlagPrint = false;
            }
            // If the loop ran at least once (ChartMonth >= 0), dashaLevel is 1 here and FlagPrint
            // is false. If ChartMonth is negative, CallDashaCalc is never called, the caller's
            // dashaLevel is passed on, and FlagPrint stays true.
            BuildDashaGrid(dashaLevel, planet, period, option, left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Prints one justified paragraph, segment 0 of PrnLKDashaComment. The TextBlock is sized
        /// to the whole panel.
        /// </summary>
        private void PrintDashaComment2(double left, double right, double top, double bottom, double width, double height)
        {
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double offsetX = ScaleHorizontal(marginLeft);
            double offsetY = ScaleVertical(top);
            // The larger of WidthScale and HeightScale is used, so the text follows whichever axis
            // grows more.
            double scale = WidthScale;
            if (HeightScale > WidthScale)
            {
                scale = HeightScale;
            }
            // Averaging with 1 halves the distance from 1. For example, 2.0 becomes 1.5 and 0.5
            // becomes 0.75.
            scale = (scale + 1d) / 2d;
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            // The font size is clamped to the range 10 to 26. TitleFontSize and TitleFontSize2
            // change only when a clamp applies; otherwise they keep their earlier values.
            if (SmallFontSize2 < 10)
            {
                SmallFontSize2 = 10;
                TitleFontSize = 16;
                TitleFontSize2 = 12;
            }
            else if (SmallFontSize2 > 26)
            {
                SmallFontSize2 = 26;
                TitleFontSize = 36;
                TitleFontSize2 = 30;
            }
            StackPanel panel = new StackPanel();
            panel.Width = width * WidthScale;
            panel.Height = height * HeightScale;
            panel.Margin = new Thickness(offsetX, offsetY, marginRight, marginBottom);
            panel.VerticalAlignment = VerticalAlignment.Top;
            panel.HorizontalAlignment = HorizontalAlignment.Stretch;
            string comment = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnLKDashaComment"), ref LanguageResources)[0];
            TextBlock commentBlock = new TextBlock();
            commentBlock.Width = panel.Width;
            commentBlock.Height = panel.Height;
            // The line height scales with the same averaged factor as the font.
            commentBlock.LineHeight = LineSpacing * scale;
            commentBlock.TextWrapping = TextWrapping.Wrap;
            commentBlock.FontSize = SmallFontSize2;
            commentBlock.FontFamily = Fonts.TextFamily01;
            commentBlock.FontWeight = GetFontWeight(Fonts.TextStyle01);
            commentBlock.FontStyle = GetFontStyle(Fonts.TextStyle01);
            commentBlock.HorizontalAlignment = HorizontalAlignment.Center;
            commentBlock.VerticalAlignment = VerticalAlignment.Top;
            commentBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            commentBlock.Text = comment;
            commentBlock.TextAlignment = TextAlignment.Justify;
            panel.Children.Add(commentBlock);
            Page.Children.Add(panel);
        }

        /// <summary>
        /// Prints header item 0 of the LKDebts table, centered, in TextFamily09 from a freshly
        /// loaded font scheme.
        /// </summary>
        private void PrintLalKitabDebts(double left, double right, double top, double bottom, double width, double height)
        {
            string header = DallaRa.GlobalFunction.GetTable_Header("LKDebts", ChartType, 0);
            ThemePalette fonts = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(fonts.TextFamily09, header, left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Prints a heading and then, for each of nine debts, two titled sections. When
        /// TryPrintEditedPrediction succeeds, the generated text is not built at all.
        /// </summary>
        private void PrintDebtsPredictions(double left, double right, double top, double bottom, double width, double height)
        {
            // The Contains check stops CurrentKey from being added twice when this runs again.
            if (!RenderedKeys.Contains(CurrentKey))
            {
                RenderedKeys.Add(CurrentKey);
            }
            if (TryPrintEditedPrediction(left, right, top, bottom, width, height))
            {
                return;
            }
            // SetupColumnLayout runs before ContentPanel.Width is read below and before
            // ContentPanel is added to Page at the end.
            SetupColumnLayout(left, right, top, bottom, width, height);
            string heading = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnLKDebtsStr"), ref LanguageResources)[0];
            DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
            ResetMeasure();
            // A new SectionStack and PredictionBlock are created on each call.
            // WriteWrappedParagraphs appends to PredictionBlock, so both must exist before it
            // runs.
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            // BlockHeight2 is also the height limit that WriteWrappedParagraphs passes to
            // AppendFittedLine.
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            // Only whole CRLF pairs are removed. For example, "Title\r\n\r\n" becomes "Title", but
            // a lone "\n" at the end stays.
            while (heading.EndsWith("\r\n"))
            {
                heading = heading.Substring(0, heading.Length - 2);
            }
            ThemePalette fonts = GlobalState.LoadFontSchemeWithCount();
            // PredictionFont changes only for the values 1 and 2; any other value keeps the font
            // already set. WriteWrappedParagraphs reads PredictionFont.Source.
            if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
            {
                PredictionFont = fonts.TextFamily11;
            }
            else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
            {
                PredictionFont = fonts.TextFamily16;
            }
            WriteWrappedParagraphs(heading, left, top, width, height);
            for (byte debt = 0; debt <= 8; debt++)
            {
                // CallGetLkRina takes the 0-based debt, while the prediction calls use debt + 1,
                // so the debts are numbered 1 to 9.
                byte rina = lalKitab.CallGetLkRina(debt);
                // The text arrives in the static gPredictionText and is copied to debtTitle at
                // once, because GetRinaDetails overwrites that field.
                lalKitab.CallGetLKDebtsPrediction(Convert.ToByte(debt + 1), 0, ChartType);
                string debtTitle = DallaRa.GlobalFunction.gPredictionText;
                fonts = GlobalState.LoadFontSchemeWithCount();
                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    PredictionFont = fonts.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    PredictionFont = fonts.TextFamily16;
                }
                string rinaDetails = "";
                for (int pass = 0; pass <= 1; pass++)
                {
                    if (pass == 0)
                    {
                        // After this call, gPredictionText holds the trimmed option-1 text for
                        // this debt. Pass 0 therefore prints debtTitle (the option-0 text) as the
                        // heading and the option-1 text as the body.
                        rinaDetails = GetRinaDetails(debt + 1, rina);
                        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        {
                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                        }
                        heading = debtTitle;
                    }
                    else
                    {
                        // Pass 1 prints the text GetRinaDetails extracted, under header item 1 of
                        // the LKDebts table.
                        DallaRa.GlobalFunction.gPredictionText = rinaDetails;
                        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        {
                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                        }
                        heading = DallaRa.GlobalFunction.GetTable_Header("LKDebts", ChartType, 1);
                    }
                    // The heading is centered across width * ScaleX, the same width
                    // WriteWrappedParagraphs uses to fit lines.
                    AddCenteredSection(heading, width * ScaleX, fonts.TextFamily04, left, top, width, height);
                    WriteWrappedParagraphs(DallaRa.GlobalFunction.gPredictionText, left, top, width, height);
                }
            }
            // PredictionBlock is attached only after all nine debts are written, so every page
            // break happens while it is still detached.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Returns one branch of the option-2 text for a debt. A nonzero rina takes the part before
        /// "&lt;Else&gt;", and a zero rina takes the part between "&lt;Else&gt;" and
        /// "&lt;EndIf&gt;". The method also leaves gPredictionText holding the trimmed option-1
        /// text.
        /// </summary>
        internal string GetRinaDetails(int debtNumber, byte rina)
        {
            string details = "";
            try
            {
                DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
                // The input is mapped to two cases: 0 becomes 2 and any other value becomes 1.
                if (rina == 0)
                {
                    rina = 2;
                }
                else
                {
                    rina = 1;
                }
                string prediction = string.Empty;
                lalKitab.CallGetLKDebtsPrediction((byte)debtNumber, 1, ChartType);
                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                }
                // The option-1 text is saved before the next call overwrites gPredictionText, and
                // it is put back at the end.
                prediction = DallaRa.GlobalFunction.gPredictionText.Trim();
                lalKitab.CallGetLKDebtsPrediction((byte)debtNumber, 2, ChartType);
                int elseIndex = DallaRa.GlobalFunction.gPredictionText.IndexOf("<Else>", 0);
                if (rina == 1)
                {
                    // The first 12 characters are skipped, and the text runs up to "<Else>". For
                    // example, with "<Else>" at index 40, this takes characters 12 to 39.
                    details = DallaRa.GlobalFunction.gPredictionText.Substring(12, elseIndex - 12);
                }
                else
                {
                    int endIndex = DallaRa.GlobalFunction.gPredictionText.IndexOf("<EndIf>", 0);
                    // The text starts after the 6 characters of "<Else>" and stops before
                    // "<EndIf>". For example, "<Else>" at 40 and "<EndIf>" at 70 give characters
                    // 46 to 69.
                    details = DallaRa.GlobalFunction.gPredictionText.Substring(elseIndex + 6, endIndex - (elseIndex + 6));
                }
                DallaRa.GlobalFunction.gPredictionText = prediction;
            }
            catch (Exception ex)
            {
                // If a marker is missing, IndexOf returns -1 and Substring throws. The error is
                // shown in a message box, details stays "", and gPredictionText is left holding
                // the option-2 text.
                MessageBox.Show(ex.Message + " SetLKRinaDetails()");
            }
            return details;
        }

        /// <summary>
        /// Prints header item 0 of the Lalkitab table. Items 1 to 9 head the readings in
        /// PrintLalKitabReadings.
        /// </summary>
        private void PrintLalKitabTable(double left, double right, double top, double bottom, double width, double height)
        {
            string header = DallaRa.GlobalFunction.GetTable_Header("Lalkitab", ChartType, 0);
            ThemePalette fonts = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(fonts.TextFamily09, header, left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Works like PrintDebtsPredictions, but writes nine readings, each under its own table
        /// header, and no overall heading.
        /// </summary>
        private void PrintLalKitabReadings(double left, double right, double top, double bottom, double width, double height)
        {
            if (!RenderedKeys.Contains(CurrentKey))
            {
                RenderedKeys.Add(CurrentKey);
            }
            if (TryPrintEditedPrediction(left, right, top, bottom, width, height))
            {
                return;
            }
            SetupColumnLayout(left, right, top, bottom, width, height);
            DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
            ResetMeasure();
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            for (byte reading = 0; reading <= 8; reading++)
            {
                // Each reading's text arrives in gPredictionText. Reading 0 to 8 is paired with
                // header item 1 to 9.
                lalKitab.CallGetLkReading((short)1, reading, 0, ChartType, StartYear);
                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                }
                string header = DallaRa.GlobalFunction.GetTable_Header("Lalkitab", ChartType, (byte)(reading + 1));
                ThemePalette fonts = GlobalState.LoadFontSchemeWithCount();
                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    PredictionFont = fonts.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    PredictionFont = fonts.TextFamily16;
                }
                AddCenteredSection(header, width * ScaleX, fonts.TextFamily04, left, top, width, height);
                WriteWrappedParagraphs(DallaRa.GlobalFunction.gPredictionText, left, top, width, height);
            }
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        private void PrintLalKitabReading(double left, double right, double top, double bottom, double width, double height)
        {
            // This still replaces the shared SectionStack and PredictionBlock, so it must not run
            // while another prediction section is being filled.
            SetupColumnLayout(left, right, top, bottom, width, height);
            DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
            ResetMeasure();
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            // Only the first two readings are printed, and unlike PrintLalKitabReadings this
            // method does not check RenderedKeys or edited text.
            for (byte reading = 0; reading <= 1; reading++)
            {
                lalKitab.CallGetLkReading((short)1, reading, 0, ChartType, StartYear);
                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                }
                string header = DallaRa.GlobalFunction.GetTable_Header("Lalkitab", ChartType, (byte)(reading + 1));
                ThemePalette fonts = GlobalState.LoadFontSchemeWithCount();
                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    PredictionFont = fonts.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    PredictionFont = fonts.TextFamily16;
                }
                AddCenteredSection(header, width * ScaleX, fonts.TextFamily04, left, top, width, height);
                WriteWrappedParagraphs(DallaRa.GlobalFunction.gPredictionText, left, top, width, height);
            }
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Passes all arguments unchanged to AddChartCell.
        /// </summary>
        private void PrintSection(byte chartKind, byte house, int index, double left, double right, double top, double bottom, double width, double height)
        {
            AddChartCell(chartKind, house, index, left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Splits text into CRLF lines and places each line into PredictionBlock in pieces that fit
        /// the current page. It finishes the page and starts a new one whenever text is left over,
        /// then adds a small spacer after the last line.
        /// </summary>
        private void WriteWrappedParagraphs(string text, double left, double top, double width, double height)
        {
            // StringSplitOptions.None keeps empty entries, so "A\r\n\r\nB" gives "A", "", "B".
            string[] lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string fitted;
            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                string remaining = lines[lineIndex];
                // While OverflowState is 0, blank lines are dropped. Otherwise they go on and are
                // counted in EmptyLineCount.
                if (OverflowState == 0 && lines[lineIndex] == "")
                {
                    continue;
                }
                if (remaining.Length == 0)
                {
                    EmptyLineCount++;
                }
                do
                {
                    if (remaining.Length > 0)
                    {
                        // The CRLF is added back for fitting. OverflowState is passed by ref, so
                        // AppendFittedLine can change it for later lines and for the break test
                        // below.
                        AppendFittedLine(width * ScaleX, BlockHeight2, remaining + "\r\n", LineSpacing2, out fitted, ref OverflowState, lines.Length);
                    }
                    else
                    {
                        // A blank line that got past the check above still reaches AppendLines,
                        // with an empty fitted string.
                        fitted = "";
                    }
                    // AppendLines returns how many characters of the remaining text it placed, and the
                    // rest carries over to the next page.
                    int consumed = TextLayout.AppendLines(fitted, remaining, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    // For example, with 120 characters remaining and 80 consumed, 40 characters
                    // carry over to the next page.
                    remaining = remaining.Substring(consumed);
                    // When OverflowState is 100 and this is not the last line, the page is
                    // finished even if the line was fully placed. The do-while then ends and the
                    // next line starts on the new page.
                    if (remaining.Length <= 0 && (OverflowState != 100 || lineIndex >= lines.Length - 1))
                    {
                        break;
                    }
                    // The new page gets zero right and bottom margins.
                    FinishPageAndStart(left, 0d, top, 0d, width, height);
                } while (remaining.Length > 0);
            }
            EmptyLineCount++;
            TextBlock spacer = new TextBlock();
            // The spacer acts as a paragraph gap. For example, with FontScale 1 and LineSpacing
            // 20, its font size is 6 and its line height is 10.
            spacer.FontSize = 6d * FontScale;
            spacer.Text = "";
            spacer.LineHeight = LineSpacing * FontScale / 2d;
            spacer.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(spacer);
        }
    }
}
