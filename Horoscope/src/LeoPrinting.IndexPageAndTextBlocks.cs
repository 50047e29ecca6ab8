using System;
using System.Diagnostics;
using System.Linq;
using System.Printing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DallaRa;


namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl,
        IComponentConnector
    {

        /// <summary>
        /// Fetches the Header stored for SelectionType 'Index' and passes it, with the block
        /// geometry unchanged, to AddStretchedTitle, which draws the title for this block.
        /// </summary>
        private void PrintHeader(double left, double right, double top, double bottom, double width,
            double height)
        {
            string tableName = default(string);

            // The same table name goes both into the query text and into GetUserPrediction as a
            // separate argument.
            tableName = "Strings";
            var queryString = "Select Header from " + tableName +
                              " where SelectionType like 'Index'";
            // The result is not returned; the next line reads it from gPredictionText, so nothing
            // may run between this call and that read.
            DallaRa.GlobalFunction.GetUserPrediction(queryString, tableName,
                ChartType);


            AddStretchedTitle(DallaRa.GlobalFunction.gPredictionText, left, right, top, bottom, width, height);
            return;
        }

        /// <summary>
        /// Builds the table of contents: one numbered row per section group, each with the group
        /// name and a page number. Layout values are saved to fields first, because ScaleHorizontal and ScaleVertical
        /// read them.
        /// </summary>
        private void PrintIndexTable(double left, double right, double top, double bottom, double width,
            double height)
        {
            try
            {
                // The left edge is kept unscaled so that ScaleHorizontal can convert it after
                // ComputeScale. Right and bottom are kept as given and are later used unscaled as
                // margins.
                double unscaledLeft = left;

                double rightMargin = right;

                double bottomMargin = bottom;

                this.BoxLeft = left;
                this.BoxTop = right;
                this.BoxRight = top;
                this.BoxBottom = bottom;
                this.BoxCenterX = width;
                this.BoxCenterY = height;
                // The base offset is reset before ComputeScale so that this block is not shifted by an
                // offset left over from the previous block.
                this.BaseOffset = 0;
                // ComputeScale sets ScaleX and ScaleY from the block size. The smaller of the two
                // is then used for every font, so text fits in both directions. For example,
                // ScaleX 1.2 and ScaleY 0.9 give scale 0.9, and BaseSize 10 with Padding 2 gives
                // (10 + 2) * 0.9 = 10.8, truncated to 10.
                ComputeScale(width, height);
                double scaledLeft = ScaleHorizontal(unscaledLeft);
                double scaledTop = ScaleVertical(top);
                double scale = this.ScaleX;
                if (this.ScaleX > this.ScaleY) scale = this.ScaleY;

                this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * scale);
                this.LabelFontSize = (int)((this.BaseSize + this.Padding) * scale);
                this.TitleFontSize2 = (int)((this.HeaderFontBase + this.Padding) * scale);
                // Chart types other than 0 and 11 get cell text four points smaller than the label
                // text. With BaseSize 10, Padding 2 and scale 1, the cell size is 8 instead of 12.
                if (this.ChartType != 0 && this.ChartType != 11)
                    this.CellFontSize = (int)((this.BaseSize - 4 + this.Padding) * scale);
                else
                    this.CellFontSize = (int)((this.BaseSize + this.Padding) * scale);


                // The row index starts at -1 and is increased just before each row is filled, so
                // the first entry lands in row 0.
                int row = -1;


                // A one-cell outer grid holds a Viewbox, and the Viewbox holds the three-column
                // table built below.
                var grid = new System.Windows.Controls.Grid();
                var rowDefs = grid.RowDefinitions;
                RowDefinition rowDefinition = new RowDefinition();


                rowDefs.Add(rowDefinition);
                var colDefs = grid.ColumnDefinitions;
                ColumnDefinition colDefinition = new ColumnDefinition();


                colDefs.Add(colDefinition);


                var viewbox = new System.Windows.Controls.Viewbox();
                // Only the left and top margins go through scaling; the right and bottom margins
                // are the raw arguments.
                grid.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
                grid.Width = width * this.WidthScale;
                grid.HorizontalAlignment = HorizontalAlignment.Stretch;

                System.Windows.Controls.Grid.SetRow(viewbox, 0);

                System.Windows.Controls.Grid.SetColumn(viewbox, 0);


                var nestedGrid = new System.Windows.Controls.Grid();
                // Stretch.Fill lets the Viewbox scale the nested table separately in each
                // direction, so the fixed 22-unit rows and the column widths are stretched to the
                // cell.
                viewbox.Stretch = Stretch.Fill;
                viewbox.HorizontalAlignment = HorizontalAlignment.Left;

                viewbox.VerticalAlignment = VerticalAlignment.Top;
                nestedGrid.VerticalAlignment = VerticalAlignment.Top;
                nestedGrid.Width = width * this.WidthScale;
                // The three columns hold the entry number, the group name and the page number, at
                // 30, 420 and 50 times ScaleX. For example, ScaleX 1.5 gives widths of 45, 630 and
                // 75.
                ColumnDefinition columnDefinition = new ColumnDefinition();
                columnDefinition.Width = new GridLength(30.0 * this.ScaleX);
                nestedGrid.ColumnDefinitions.Add(columnDefinition);
                columnDefinition = new ColumnDefinition();
                columnDefinition.Width = new GridLength(420.0 * this.ScaleX);
                nestedGrid.ColumnDefinitions.Add(columnDefinition);
                columnDefinition = new ColumnDefinition();
                columnDefinition.Width = new GridLength(50.0 * this.ScaleX);
                nestedGrid.ColumnDefinitions.Add(columnDefinition);
                int entryNumber = 0;
                string previousLabel = "";
                string label = "";
                // For ChartType 1, group names are read from the DisplayAs_H column instead of
                // DisplayAs.
                string displayColumn = "DisplayAs";
                if (this.ChartType == 1) displayColumn = "DisplayAs_H";

                string sql;
                string groupName = "";
                // The walk over PageLabels starts just after PageIndex2, moved back by Offset. For
                // example, PageIndex2 3 and Offset 1 start at position 3. The loop position j is
                // also the page number printed for the entry.
                var firstPage = this.PageIndex2 + 1 - this.Offset;
                for (int j = firstPage; j <= this.PageLabels.Count; j++)
                {
                    label = this.PageLabels[j].ToString();
                    // Labels that contain '[' are skipped. A label equal to the one just looked up
                    // is also skipped, so a run of pages with the same label costs only one
                    // database query.
                    if (!label.Contains('[') && !(previousLabel == label))
                    {
                        previousLabel = this.PageLabels[j].ToString();
                        // GroupMember is matched as a comma-delimited list. A member value of
                        // ",A,B," matches label B, because the pattern needs a comma on both sides
                        // of the label.
                        sql = "Select " + displayColumn +
                                  " from TableIndexGroup where GroupMember like '%," + EscapeSql(previousLabel) + ",%'";
                        var executeScalar = DallaRa.DBModule.GetExecuteScalar(sql, "LeoMaster", true);
                        // A row is added only when a group was found and its name differs from the
                        // last group added. Several consecutive labels from one group therefore
                        // give a single entry, which carries the page of the first of them.
                        if (executeScalar != null && !(groupName == executeScalar.ToString()))
                        {
                            groupName = executeScalar.ToString();
                            entryNumber++;
                            nestedGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                            row++;
                            // The row height is a fixed 22, not scaled here, because the Viewbox
                            // does the scaling.
                            nestedGrid.RowDefinitions[row].Height = new GridLength(22.0);


                            TextBlock textBlock;
                            textBlock = new TextBlock()
                            {
                                FontSize = this.CellFontSize,
                                FontFamily = Fonts.TextFamily25,
                                FontWeight = GetFontWeight(Fonts.TextStyle25),
                                FontStyle = GetFontStyle(Fonts.TextStyle25),
                                HorizontalAlignment = HorizontalAlignment.Right,
                                VerticalAlignment = VerticalAlignment.Center,
                                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
                            };
                            Grid.SetRow(textBlock, row);

                            Grid.SetColumn(textBlock, 0);

                            // entryNumber counts only the rows actually added, so the numbering
                            // stays 1, 2, 3 even when labels are skipped.
                            textBlock.Text = entryNumber + ".";

                            textBlock.Margin = new Thickness(0.0, 0.0, 5.0, 0.0);
                            nestedGrid.Children.Add(textBlock);


                            textBlock = new TextBlock()
                            {
                                FontSize = this.SmallFontSize2,
                                FontFamily = Fonts.TextFamily05,
                                FontWeight = GetFontWeight(Fonts.TextStyle05),
                                FontStyle = GetFontStyle(Fonts.TextStyle05),
                                HorizontalAlignment = HorizontalAlignment.Left,
                                Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0),
                                VerticalAlignment = VerticalAlignment.Center,
                                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
                            };
                            Grid.SetRow(textBlock, row);

                            Grid.SetColumn(textBlock, 1);

                            // The group name is added as a Run with its own font family,
                            // TextFamily03, which takes precedence over the TextFamily05 set on
                            // the enclosing block.
                            var run = new Run();
                            run.Text = groupName;
                            run.FontFamily = Fonts.TextFamily03;
                            textBlock.Inlines.Add(run);

                            // The Border is added as an inline element after the name and draws a
                            // thin rule 420 times ScaleX wide, offset 10 units from the text.
                            var border = new System.Windows.Controls.Border();
                            border.Width = 420.0 * this.ScaleX;
                            border.Height = 1.0;
                            border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            border.HorizontalAlignment = HorizontalAlignment.Stretch;

                            border.VerticalAlignment = VerticalAlignment.Center;

                            border.Margin = new Thickness(10.0, 0.0, 0.0, 0.0);
                            textBlock.Inlines.Add(border);
                            nestedGrid.Children.Add(textBlock);


                            textBlock = new TextBlock()
                            {
                                FontSize = this.CellFontSize,
                                FontFamily = Fonts.TextFamily25,
                                FontWeight = GetFontWeight(Fonts.TextStyle25),
                                FontStyle = GetFontStyle(Fonts.TextStyle25),
                                HorizontalAlignment = HorizontalAlignment.Right,
                                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
                            };
                            Grid.SetRow(textBlock, row);

                            Grid.SetColumn(textBlock, 2);

                            // The page number shown is the PageLabels position j at which this
                            // group was first met.
                            textBlock.Text = j.ToString();

                            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0.0, 0.0);
                            textBlock.VerticalAlignment = VerticalAlignment.Center;
                            nestedGrid.Children.Add(textBlock);
                        }
                    }
                }

                // Twenty-two per row, matching the row height above. With no groups found, row
                // stays at -1 and the height is 0.
                nestedGrid.Height = (row + 1) * 22;
                viewbox.Child = nestedGrid;

                grid.Children.Add(viewbox);
                Page.Children.Add(grid);
            }
            catch (Exception ex)
            {
                // The message ends with the name of the current method, taken from the stack
                // frame. The grid is added to Page only as the last step of the try block, so a
                // failure before that adds none of this block to the page.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Prints the Header stored for SelectionType 'Blank' as justified, wrapped text in font
        /// slot 05 and ThemeColor10, inside the column prepared by SetupColumnLayout. It uses the
        /// control's own font palette, with no scheme lookup.
        /// </summary>
        private void PrintBlankText(double left, double right, double top, double bottom, double width,
            double height)
        {
            this.SetupColumnLayout(left, right, top, bottom, width, height);
            // The language resources are chosen from ChartType before the text is fetched.
            this.LanguageResources = GlobalState.SetLanguageByIndex(this.ChartType);
            var fontScheme = default(ThemePalette);
            fontScheme = this.Fonts;
            this.PredictionFont = fontScheme.TextFamily05;
            // The size is (TextSize05 + Padding) * FontScale, truncated. For example, 11 + 1 at
            // FontScale 1.25 gives 15.
            this.SmallFontSize2 = (int)((fontScheme.TextSize05 + this.Padding) *
                                        this.FontScale);

            ThemePalette colorScheme = GlobalState.DefaultScheme;
            string sql = "";
            string tableName = "Strings";
            sql = "Select Header from " + tableName +
                     " where SelectionType like 'Blank'";
            DallaRa.GlobalFunction.GetUserPrediction(sql, tableName,
                ChartType);
            // Trailing CRLF pairs are removed one pair per pass, so "abc\r\n\r\n" becomes "abc"
            // and no empty lines are left at the end of the block. A lone trailing "\r" or "\n" is
            // left in place.
            while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                DallaRa.GlobalFunction.gPredictionText =
                    DallaRa.GlobalFunction.gPredictionText.Substring(0,
                        DallaRa.GlobalFunction.gPredictionText.Length - 2);
            // ResetMeasure runs after the text is ready and before the new text block is created.
            ResetMeasure();

            // SectionStack and PredictionBlock are replaced with new instances on every call, so
            // this block never adds to elements built for an earlier one.
            this.SectionStack = new System.Windows.Controls.StackPanel();
            this.PredictionBlock = new System.Windows.Controls.TextBlock();

            // ContentPanel was sized by SetupColumnLayout, and the text block takes its width so that
            // wrapping follows the column.
            this.PredictionBlock.Width = this.ContentPanel.Width;
            this.PredictionBlock.TextWrapping = TextWrapping.Wrap;
            this.PredictionBlock.Foreground = new SolidColorBrush(colorScheme.ThemeColor10);
            this.PredictionBlock.FontSize = this.SmallFontSize2;
            this.PredictionBlock.FontFamily = this.PredictionFont;
            this.PredictionBlock.TextAlignment = TextAlignment.Justify;
            this.PredictionBlock.FontWeight = GetFontWeight(fontScheme.TextStyle05);
            this.PredictionBlock.FontStyle = GetFontStyle(fontScheme.TextStyle05);
            this.PredictionBlock.Text = DallaRa.GlobalFunction.gPredictionText;
            this.SectionStack.Children.Add(this.PredictionBlock);
            this.ContentPanel.Children.Add(this.SectionStack);
            // ContentPanel is added to Page only after it has received its content.
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Prints the same 'Blank' Header as PrintBlankText, but centred, in font slot 04 with
        /// ThemeColor27. The layout comes from SetupColumnLayoutA, and the optional font and colour
        /// schemes are tried first.
        /// </summary>
        private void PrintCenteredBlock(double left, double right, double top, double bottom, double width,
            double height)
        {
            this.SetupColumnLayoutA(left, right, top, bottom, width, height);
            this.LanguageResources = GlobalState.SetLanguageByIndex(this.ChartType);
            var fontScheme = default(ThemePalette);
            // The font scheme is named after FontSchemeName with "1" appended and must exist for the current
            // table language. If it does not, the control's own palette is used.
            var schemeName = this.FontSchemeName + "1";
            var dataTable = new System.Data.DataTable();


            var schemeRows = DallaRa.DBModule.GetDataTable(
                "select schval from fontmaster where Schname='" +
                EscapeSql(schemeName) + "' and schlang='" + EscapeSql(GlobalState.TableLangName) + "'", "LeoMaster", true);

            // When the scheme row exists, GlobalState.FontSchemeName is changed and
            // ApplyFontScheme is run before the palette is built. That global change stays in
            // effect after this method returns.
            if (schemeRows.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = this.FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                fontScheme = GlobalState.BuildControlFontScheme();
            }
            else
            {
                fontScheme = this.Fonts;
            }


            // The font family and size come from slot 04, while the weight and style set further
            // down come from slot 09.
            this.PredictionFont = fontScheme.TextFamily04;

            this.TitleFontSize = (int)((fontScheme.TextSize04 + this.Padding) * this.FontScale);

            var colorScheme = GlobalState.DefaultScheme;
            // The colour scheme is loaded by name only when colormaster has a matching row;
            // otherwise the default scheme stays in use.
            var colorSchemeName = "Print-spl-color1";
            var colorRows = new System.Data.DataTable();
            colorRows = DallaRa.DBModule.GetDataTable(
                "select schvalue from colormaster where schname like '" +
                colorSchemeName + "'", "LeoMaster", true);

            if (colorRows.Rows.Count > 0)
                colorScheme = GlobalState.LoadColorSettings(colorSchemeName);


            var sql = "";
            var tableName = "Strings";
            sql = "Select Header from " + tableName +
                  " where SelectionType like 'Blank'";
            DallaRa.GlobalFunction.GetUserPrediction(sql, tableName,
                ChartType);
            // As in PrintBlankText, all trailing CRLF pairs are stripped before the text is shown.
            while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                DallaRa.GlobalFunction.gPredictionText =
                    DallaRa.GlobalFunction.gPredictionText.Substring(0,
                        DallaRa.GlobalFunction.gPredictionText.Length - 2);
            ResetMeasure();

            this.SectionStack = new System.Windows.Controls.StackPanel();
            this.PredictionBlock = new System.Windows.Controls.TextBlock();

            this.PredictionBlock.Width = this.ContentPanel.Width;
            this.PredictionBlock.TextWrapping = TextWrapping.Wrap;
            this.PredictionBlock.Foreground = new SolidColorBrush(colorScheme.ThemeColor27);
            this.PredictionBlock.FontSize = this.TitleFontSize;
            this.PredictionBlock.FontFamily = this.PredictionFont;
            // The text is centred and uses TitleFontSize rather than SmallFontSize2.
            this.PredictionBlock.TextAlignment = TextAlignment.Center;
            this.PredictionBlock.FontWeight = GetFontWeight(fontScheme.TextStyle09);
            this.PredictionBlock.FontStyle = GetFontStyle(fontScheme.TextStyle09);
            this.PredictionBlock.Text = DallaRa.GlobalFunction.gPredictionText;
            this.SectionStack.Children.Add(this.PredictionBlock);
            this.ContentPanel.Children.Add(this.SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Shows the image at path ImagePath, scaled uniformly to fit a box the size of the block. An
        /// image that fails to load leaves an empty box of the same size.
        /// </summary>
        private void PrintImageBlock(double b, double e, double p, double s, double @as,
            double by)
        {
            // The parameters are used as left (b), right (e), top (p), bottom (s), width (@as) and
            // height (by). Left and top are scaled, while right and bottom stay raw margins.
            var unscaledLeft = b;
            var rightMargin = e;
            var bottomMargin = s;
            // The base offset is cleared before ComputeScale, as in PrintIndexTable.
            this.BaseOffset = 0;
            ComputeScale(@as, by);
            // The font size fields are set here even though this block draws no text. Unlike the
            // index page, SmallFontSize2 here is computed without Padding.
            var fontScale = this.ScaleX;
            if (this.ScaleX > this.ScaleY) fontScale = this.ScaleY;

            this.SmallFontSize2 = (int)((double)this.BaseSize * fontScale);
            this.TitleFontSize = (int)((double)(this.HeaderFontBase + this.Padding) * fontScale);
            this.TitleFontSize2 = (int)((double)(this.TitleBaseSize + this.Padding) * fontScale);
            var scaledLeft = ScaleHorizontal(unscaledLeft);
            var top = ScaleVertical(p);
            var stackPanel = new System.Windows.Controls.StackPanel();
            // The outer panel and the border both take the block size times WidthScale and
            // HeightScale, so the picture box fills the whole block.
            stackPanel.Width = @as * this.WidthScale;
            stackPanel.Height = by * this.HeightScale;
            stackPanel.Margin = new Thickness(scaledLeft, top, rightMargin, bottomMargin);
            var boxHeight = by * this.HeightScale;
            var grid = new System.Windows.Controls.Grid();
            var stackPanel2 = new System.Windows.Controls.StackPanel();
            stackPanel2.HorizontalAlignment = HorizontalAlignment.Center;
            stackPanel2.VerticalAlignment = VerticalAlignment.Top;
            var border = new System.Windows.Controls.Border();
            border.Width = @as * this.WidthScale;
            border.Height = boxHeight;
            var imageBrush = new ImageBrush();
            // An image is loaded only when alba is 0 and ImagePath is not empty. Otherwise the border
            // stays with no picture.
            if (Horoscope.LeoPrinting.alba == 0 && this.ImagePath != "")
                try
                {
                    // Uri(string) needs an absolute path or URI. A relative or malformed ImagePath
                    // throws, and so does a file that cannot be read, and both cases end in the
                    // catch below.
                    imageBrush.ImageSource =
                        new BitmapImage(new Uri(this.ImagePath));
                    // Uniform keeps the image's aspect ratio inside the box, which can leave empty
                    // bands on two sides. TileMode.None draws the image once.
                    imageBrush.Stretch = Stretch.Uniform;
                    imageBrush.TileMode = TileMode.None;
                }
                catch (Exception)
                {
                    imageBrush.ImageSource = null;
                }

            // The brush is assigned even when loading failed, so the border keeps its size with no
            // picture.
            border.Background = imageBrush;
            stackPanel2.Children.Add(border);
            grid.Children.Add(stackPanel2);
            stackPanel.Children.Add(grid);
            Page.Children.Add(stackPanel);
        }

        /// <summary>
        /// Like PrintImageBlock, but the placement comes from ComputeScale, ScaleHorizontal and ScaleVertical. The image fills
        /// the box, so it may be distorted, and it gets a 2-unit frame in ThemeColor56.
        /// </summary>
        private void PrintBorderedImage(double b, double e, double p, double s, double @as,
            double by)
        {
            // The parameters play the same roles as in PrintImageBlock.
            var unscaledLeft = b;
            var rightMargin = e;
            var bottomMargin = s;
            this.BaseOffset = 0;
            ComputeScale(@as, by);
            var fontScale = this.ScaleX;
            if (this.ScaleX > this.ScaleY) fontScale = this.ScaleY;

            this.SmallFontSize2 = (int)((double)this.BaseSize * fontScale);
            this.TitleFontSize = (int)((double)(this.HeaderFontBase + this.Padding) * fontScale);
            this.TitleFontSize2 = (int)((double)(this.TitleBaseSize + this.Padding) * fontScale);
            var scaledLeft = ScaleHorizontal(unscaledLeft);
            var top = ScaleVertical(p);
            var stackPanel = new System.Windows.Controls.StackPanel();
            stackPanel.Width = @as * this.WidthScale;
            stackPanel.Height = by * this.HeightScale;
            stackPanel.Margin = new Thickness(scaledLeft, top, rightMargin, bottomMargin);
            var boxHeight = by * this.HeightScale;
            var stackPanel2 = new System.Windows.Controls.StackPanel();
            stackPanel2.HorizontalAlignment = HorizontalAlignment.Center;
            stackPanel2.VerticalAlignment = VerticalAlignment.Top;
            var border = new System.Windows.Controls.Border();
            border.Width = @as * this.WidthScale;
            border.Height = boxHeight;
            var imageBrush = new ImageBrush();
            if (Horoscope.LeoPrinting.alba == 0 && this.ImagePath != "")
                try
                {
                    imageBrush.ImageSource =
                        new BitmapImage(new Uri(this.ImagePath));
                    // Fill stretches the image to the border's exact size, so an image of a
                    // different shape is distorted.
                    imageBrush.Stretch = Stretch.Fill;
                    imageBrush.TileMode = TileMode.None;
                    // The frame is set inside the try block after the bitmap is created, so a
                    // failed load leaves a box with no frame as well as no picture.
                    border.BorderThickness = new Thickness(2.0);
                    border.BorderBrush =
                        new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor56);
                }
                catch (Exception)
                {
                    imageBrush.ImageSource = null;
                }

            border.Background = imageBrush;
            // The border is added directly to the outer panel.
            stackPanel.Children.Add(border);
            Page.Children.Add(stackPanel);
        }

        /// <summary>
        /// Prints the Header text stored for SelectionType SelectionKey, right-aligned, using font slot 09
        /// and ThemeColor03.
        /// </summary>
        private void PrintRightAligned(double left, double right, double top, double bottom, double width,
            double height)
        {
            // The language resources are set before the scheme lookup and the text query.
            this.LanguageResources = GlobalState.SetLanguageByIndex(this.ChartType);
            var fontScheme = default(ThemePalette);
            string schemeName = this.FontSchemeName + "1";
            var colorRows = new System.Data.DataTable();

            var basefontTable = DallaRa.DBModule.GetDataTable(
                "select schval from fontmaster where Schname='" +
                EscapeSql(schemeName) + "' and schlang='" + EscapeSql(GlobalState.TableLangName) + "'",
                "LeoMaster", true);
            // When the scheme exists, it is applied globally through GlobalState, as in
            // PrintCenteredBlock; otherwise the control's own palette is used.
            if (basefontTable.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = this.FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                fontScheme = GlobalState.BuildControlFontScheme();
            }
            else
            {
                fontScheme = this.Fonts;
            }

            // Here the column is set up after the font scheme lookup, while PrintBlankText sets it
            // up first.
            this.SetupColumnLayout(left, right, top, bottom, width, height);
            // The title size is (TextSize09 + Padding) * FontScale, truncated. For example, 14 + 2
            // at FontScale 1.5 gives 24.
            this.TitleFontSize = (int)((fontScheme.TextSize09 + this.Padding) * this.FontScale);

            var colorScheme = GlobalState.DefaultScheme;
            var colorSchemeName = "Print-spl-color1";
            colorRows = new System.Data.DataTable();
            colorRows = DallaRa.DBModule.GetDataTable(
                "select schvalue from colormaster where schname like '" +
                colorSchemeName + "'", "LeoMaster", true);
            if (colorRows.Rows.Count > 0)
                colorScheme = GlobalState.LoadColorSettings(colorSchemeName);
            this.ResetMeasure();

            this.PredictionBlock = new System.Windows.Controls.TextBlock();

            this.PredictionBlock.Width = this.ContentPanel.Width;
            this.PredictionBlock.TextWrapping = TextWrapping.Wrap;
            this.PredictionBlock.Foreground = new SolidColorBrush(colorScheme.ThemeColor03);
            this.PredictionBlock.FontSize = this.TitleFontSize;
            this.PredictionBlock.FontFamily = fontScheme.TextFamily09;
            this.PredictionBlock.TextAlignment = TextAlignment.Right;
            this.PredictionBlock.FontWeight = GetFontWeight(fontScheme.TextStyle09);
            this.PredictionBlock.FontStyle = GetFontStyle(fontScheme.TextStyle09);
            // The line height is a fixed 6 units, whatever the font size.
            this.PredictionBlock.LineHeight = 6.0;

            string sql = "";
            string tableName = "Strings";
            // The SelectionType comes from SelectionKey and is escaped before it is put into the
            // query.
            sql = "Select Header from " + tableName +
                  " where SelectionType like '" + EscapeSql(SelectionKey) + "'";
            DallaRa.GlobalFunction.GetUserPrediction(sql, tableName,
                ChartType);
            // Trailing line breaks are kept here, unlike in the methods that strip them.
            this.PredictionBlock.Text = DallaRa.GlobalFunction.gPredictionText;
            this.ContentPanel.Children.Add(this.PredictionBlock);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Prints the Text (not the Header) for SelectionType SelectionKey, centred with a fixed 30-unit
        /// line height, using font slot 06.
        /// </summary>
        private void PrintCenteredText(double left, double right, double top, double bottom, double width,
            double height)
        {
            // The column is set up first, then the language and font scheme are chosen.
            this.SetupColumnLayout(left, right, top, bottom, width, height);
            this.LanguageResources = GlobalState.SetLanguageByIndex(this.ChartType);
            var fontScheme = default(ThemePalette);
            string schemeName = this.FontSchemeName + "1";
            var dt = new System.Data.DataTable();
            var schemeRows = DallaRa.DBModule.GetDataTable(
                "select schval from fontmaster where Schname='" +
                EscapeSql(schemeName) + "' and schlang='" + EscapeSql(GlobalState.TableLangName) + "'", "LeoMaster", true);
            if (schemeRows.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = this.FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                fontScheme = GlobalState.BuildControlFontScheme();
            }
            else
            {
                fontScheme = this.Fonts;
            }

            this.PredictionFont = fontScheme.TextFamily06;
            // The text size comes from slot 06: (TextSize06 + Padding) * FontScale, truncated.
            this.SmallFontSize2 = (int)((fontScheme.TextSize06 + this.Padding) * this.FontScale);

            var colorScheme = GlobalState.DefaultScheme;
            var colorSchemeName = "Print-spl-color1";
            var colorRows = new System.Data.DataTable();
            colorRows = DallaRa.DBModule.GetDataTable(
                "select schvalue from colormaster where schname like '" +
                colorSchemeName + "'", "LeoMaster", true);
            if (colorRows.Rows.Count > 0)
                colorScheme = GlobalState.LoadColorSettings(colorSchemeName);


            var sql = "";
            var tableName = "Strings";
            // This method reads the Text column, not Header, for the same SelectionKey.
            sql = "Select Text from " + tableName + " where SelectionType like '" +
                  EscapeSql(SelectionKey) + "'";
            DallaRa.GlobalFunction.GetUserPrediction(sql, tableName,
                ChartType);
            // Trailing CRLF pairs are stripped, so the centred block ends on its last line of
            // text.
            while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                DallaRa.GlobalFunction.gPredictionText =
                    DallaRa.GlobalFunction.gPredictionText.Substring(0,
                        DallaRa.GlobalFunction.gPredictionText.Length - 2);
            ResetMeasure();

            this.SectionStack = new System.Windows.Controls.StackPanel();
            this.PredictionBlock = new System.Windows.Controls.TextBlock();

            this.PredictionBlock.Width = this.ContentPanel.Width;
            this.PredictionBlock.TextWrapping = TextWrapping.Wrap;
            this.PredictionBlock.Foreground = new SolidColorBrush(colorScheme.ThemeColor10);
            this.PredictionBlock.FontSize = this.SmallFontSize2;
            // A fixed 30-unit line spacing is used, independent of the font size.
            this.PredictionBlock.LineHeight = 30.0;
            this.PredictionBlock.FontFamily = this.PredictionFont;
            this.PredictionBlock.TextAlignment = TextAlignment.Center;
            this.PredictionBlock.FontWeight = GetFontWeight(fontScheme.TextStyle06);
            this.PredictionBlock.FontStyle = GetFontStyle(fontScheme.TextStyle06);
            this.PredictionBlock.Text = DallaRa.GlobalFunction.gPredictionText;
            this.SectionStack.Children.Add(this.PredictionBlock);
            this.ContentPanel.Children.Add(this.SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Prints the Text for SelectionKey as justified paragraphs. Any paragraph that overflows the block
        /// is continued on following pages through FinishPageAndStart.
        /// </summary>
        private void PrintJustifiedText(double left, double right, double top, double bottom, double width,
            double height)
        {
            // Sets up the column first, then fetches and lays out the body text paragraph by
            // paragraph.
            this.SetupColumnLayout(left, right, top, bottom, width, height);
            // paragraphIndex counts the paragraphs already finished. It is compared with the
            // paragraph count to tell whether the current paragraph is the last.
            int paragraphIndex = 0;
            
            this.LanguageResources = GlobalState.SetLanguageByIndex(this.ChartType);
            var fontScheme = default(ThemePalette);
            string schemeName = this.FontSchemeName + "1";
            var dt = new System.Data.DataTable();
            var schemeRows = DallaRa.DBModule.GetDataTable(
                "select schval from fontmaster where Schname='" +
                EscapeSql(schemeName) + "' and schlang='" + EscapeSql(GlobalState.TableLangName) + "'", "LeoMaster", true);
            if (schemeRows.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = this.FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                fontScheme = GlobalState.BuildControlFontScheme();
            }
            else
            {
                fontScheme = this.Fonts;
            }

            this.PredictionFont = fontScheme.TextFamily03;
            // The body size comes from slot 03: (TextSize03 + Padding) * FontScale, truncated.
            this.SmallFontSize2 = (int)((fontScheme.TextSize03 + this.Padding) * this.FontScale);

            var colorScheme = GlobalState.DefaultScheme;
            var colorSchemeName = "Print-spl-color1";
            var colorRows = new System.Data.DataTable();
            colorRows = DallaRa.DBModule.GetDataTable(
                "select schvalue from colormaster where schname like '" +
                colorSchemeName + "'", "LeoMaster", true);
            if (colorRows.Rows.Count > 0)
                colorScheme = GlobalState.LoadColorSettings(colorSchemeName);


            var sql = "";
            var tableName = "Strings";
            sql = "Select Text from " + tableName + " where SelectionType like '" +
                  EscapeSql(SelectionKey) + "'";
            DallaRa.GlobalFunction.GetUserPrediction(sql, tableName,
                ChartType);
            // Trailing CRLF pairs are stripped before splitting, so the text does not end in empty
            // paragraphs. Empty lines inside the text are kept.
            while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                DallaRa.GlobalFunction.gPredictionText =
                    DallaRa.GlobalFunction.gPredictionText.Substring(0,
                        DallaRa.GlobalFunction.gPredictionText.Length - 2);
            ResetMeasure();
            this.SectionStack = new System.Windows.Controls.StackPanel();
            this.PredictionBlock = new System.Windows.Controls.TextBlock();

            this.PredictionBlock.Width = this.ContentPanel.Width;
            this.PredictionBlock.TextWrapping = TextWrapping.Wrap;
            this.PredictionBlock.Foreground = new SolidColorBrush(colorScheme.ThemeColor10);
            this.PredictionBlock.FontSize = this.SmallFontSize2;
            this.PredictionBlock.FontFamily = this.PredictionFont;
            this.PredictionBlock.TextAlignment = TextAlignment.Justify;
            this.PredictionBlock.FontWeight = GetFontWeight(fontScheme.TextStyle03);
            this.PredictionBlock.FontStyle = GetFontStyle(fontScheme.TextStyle03);
            // remainingText holds the part of the current paragraph not yet placed. empty receives
            // AppendFittedLine's out value, which is then passed to AppendLines as its first
            // argument.
            string remainingText = "";
            string empty = "";
            // Splitting on CRLF with StringSplitOptions.None keeps empty entries. "A\r\n\r\nB"
            // gives "A", "" and "B", and the middle entry raises EmptyLineCount.
            string[] paragraphs = DallaRa.GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            var array2 = paragraphs;
            foreach (string paragraph in array2)
            {
                remainingText = paragraph;
                if (remainingText.Length == 0) this.EmptyLineCount++;
                do
                {
                    // A non-empty remainder is measured against a width of ScaleX * width and the
                    // height BlockHeight2, with a CRLF appended. That call may also change
                    // OverflowState, which the exit test below reads. An empty paragraph skips the
                    // measuring and passes an empty string on.
                    if (remainingText.Length > 0)
                        this.AppendFittedLine(this.ScaleX * width, this.BlockHeight2, remainingText + "\r\n", this.LineSpacing2, out empty, ref this.OverflowState, paragraphs.Length);
                    else
                        empty = "";
                    // AppendLines returns how many characters of remainingText were placed. The placed part is cut
                    // off and the rest is carried to the next page.
                    var placedCount = TextLayout.AppendLines(empty, remainingText,
                        this.PredictionFont.Source, this.SmallFontSize2, 26.0 * this.FontScale,
                        colorScheme.ThemeColor10, this.PredictionBlock);
                    // The placed characters are cut off the front of the remainder. With a
                    // 500-character paragraph and 320 placed, 180 characters are carried forward.
                    remainingText = remainingText.Substring(placedCount);
                    // The loop leaves without a page break when the paragraph is fully placed and
                    // either OverflowState is not 100 or this is the last paragraph. If
                    // OverflowState is 100 after paragraph 2 of 5 fits completely, a new page is
                    // still started before paragraph 3.
                    if (remainingText.Length <= 0 &&
                        (this.OverflowState != 100 || paragraphIndex >= paragraphs.Length - 1))
                        break;
                    // A new page is started at the same left, top, width and height, with right
                    // and bottom passed as 0, and the rest of the paragraph continues there.
                    this.FinishPageAndStart(left, 0.0, top, 0.0, width, height);
                } while (remainingText.Length > 0);

                paragraphIndex++;
            }

            // The text block and stack are attached to ContentPanel and Page once, after every
            // paragraph and any page breaks are done.
            this.SectionStack.Children.Add(this.PredictionBlock);
            this.ContentPanel.Children.Add(this.SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Prints the Header for SelectionKey turned a quarter-turn counter-clockwise, using font slot 08
        /// and ThemeColor03.
        /// </summary>
        private void PrintRotatedText(double left, double right, double top, double bottom, double width,
            double height)
        {
            // The language and font scheme are resolved before the column is set up.
            this.LanguageResources = GlobalState.SetLanguageByIndex(this.ChartType);
            var fontScheme = default(ThemePalette);
            string schemeName = this.FontSchemeName + "1";
            var colorRows = new System.Data.DataTable();
            var schemeRows = DallaRa.DBModule.GetDataTable(
                "select schval from fontmaster where Schname='" +
                EscapeSql(schemeName) + "' and schlang='" + EscapeSql(GlobalState.TableLangName) + "'", "LeoMaster", true);
            if (schemeRows.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = this.FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                fontScheme = GlobalState.BuildControlFontScheme();
            }
            else
            {
                fontScheme = this.Fonts;
            }

            // Width and height are passed swapped, so the column is sized for the block turned a
            // quarter-turn, matching the rotation applied to the text below.
            this.SetupColumnLayout(left, right, top, bottom, height, width);
            // The title size comes from slot 08: (TextSize08 + Padding) * FontScale, truncated.
            this.TitleFontSize = (int)((fontScheme.TextSize08 + this.Padding) * this.FontScale);
            
            var colorScheme = GlobalState.DefaultScheme;
            var colorSchemeName = "Print-spl-color1";
            colorRows = new System.Data.DataTable();
            colorRows = DallaRa.DBModule.GetDataTable(
                "select schvalue from colormaster where schname like '" +
                colorSchemeName + "'", "LeoMaster", true);
            if (colorRows.Rows.Count > 0)
                colorScheme = GlobalState.LoadColorSettings(colorSchemeName);
            this.ResetMeasure();

            this.PredictionBlock = new System.Windows.Controls.TextBlock();

            this.PredictionBlock.Width = this.ContentPanel.Width;
            this.PredictionBlock.TextWrapping = TextWrapping.Wrap;

            this.PredictionBlock.Foreground = new SolidColorBrush(colorScheme.ThemeColor03);
            this.PredictionBlock.FontSize = this.TitleFontSize;
            this.PredictionBlock.FontFamily = fontScheme.TextFamily08;
            this.PredictionBlock.TextAlignment = TextAlignment.Right;
            this.PredictionBlock.FontWeight = GetFontWeight(fontScheme.TextStyle08);
            this.PredictionBlock.FontStyle = GetFontStyle(fontScheme.TextStyle08);
            // Because the rotation is a LayoutTransform, layout measures the rotated block: its
            // set width becomes its height on the page.
            this.PredictionBlock.LayoutTransform = new RotateTransform(-90.0);
            // As in PrintRightAligned, the line height is fixed at 6 and the Header text is used
            // without trimming trailing line breaks.
            this.PredictionBlock.LineHeight = 6.0;

            string sql = "";
            string tableName = "Strings";
            sql = "Select Header from " + tableName +
                  " where SelectionType like '" + EscapeSql(SelectionKey) + "'";
            DallaRa.GlobalFunction.GetUserPrediction(sql, tableName,
                ChartType);
            this.PredictionBlock.Text = DallaRa.GlobalFunction.gPredictionText;
            this.ContentPanel.Children.Add(this.PredictionBlock);
            Page.Children.Add(ContentPanel);
        }
    }
}
