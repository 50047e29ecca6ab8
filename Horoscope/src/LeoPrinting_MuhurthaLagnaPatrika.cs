/*
 * Builds parts of a printed Hindi page as WPF elements and adds each part to Page: centred title
 * lines inside Viewboxes, bulleted multi-row text blocks, and body text fitted into a fixed
 * height. Each method takes a box (left, right, top, bottom, width, height), gets ScaleX and
 * ScaleY from ComputeScale or SetupColumnLayout, and takes the smaller of the two scales for its
 * font sizes. Font sizes, HeaderTexts, SectionStack and PredictionBlock are shared fields, so a
 * later call overwrites what an earlier one left. The two text-column methods read
 * ContentPanel.Width after SetupColumnLayout, so that call has to come first.
 * RenderPredictionText2 changes LineSpacing, BodyFontSize and OverflowState while it fits text,
 * and sets LineSpacing back to 22 only when it gets to the end.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Windows.Shell;



namespace Horoscope {
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// Adds a single justified text column to Page. The column holds a title taken from segment
        /// 1 of the PrnLagnaPatrikaBaanTel template, followed by one line picked from the
        /// PanchOilBathStr template by the field alaf.
        /// </summary>
        private void RenderBaanTelPage(double left, double right, double top, double bottom, double width, double height) {
            // resources is passed by ref to each ExpandTemplateSegments call, so that call can
            // reassign it. Every later GetString uses whatever the variable holds at that point.
            System.Resources.ResourceManager resources = GlobalState.GetLanguageResourceManager("Hindi");
            SetupColumnLayout(left, right, top, bottom, width, height);
            // texts is the template split into segments. Only segment 1 is read here, so the
            // template needs at least two segments.
            string[] texts = GlobalState.ExpandTemplateSegments(resources.GetString("PrnLagnaPatrikaBaanTel"), ref resources);
            PredictionFont = Fonts.TextFamily11;
            ResetMeasure();
            #region Calculation
            // New SectionStack and PredictionBlock objects replace whatever the fields held from
            // an earlier page part. The old elements stay wherever they were already attached.
            SectionStack = new System.Windows.Controls.StackPanel();
            PredictionBlock = new System.Windows.Controls.TextBlock();
            // PredictionBlock is a fixed BlockHeight2 tall and as wide as ContentPanel. Anything
            // that does not fit in that height is clipped rather than pushing the layout down.
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            PredictionBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            PredictionBlock.FontFamily = Fonts.TextFamily11;
            PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            // The cell font is three points under HeaderFontBase, scaled and truncated to an int.
            // For example, HeaderFontBase 20 with FontScale 1.5 gives 17 * 1.5 = 25.5, stored as
            // 25.
            CellFontSize = (int)((HeaderFontBase - 3) * FontScale);
            #endregion
            System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
            textBlock.Width = ContentPanel.Width;
            textBlock.FontSize = (double)TitleFontSize;
            textBlock.FontFamily = Fonts.TextFamily26;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // Adding a TextBlock to Inlines wraps it in an InlineUIContainer. Its own width, font
            // and centring therefore apply inside the justified PredictionBlock.
            textBlock.Text = texts[1];
            textBlock.TextAlignment = System.Windows.TextAlignment.Center;
            PredictionBlock.Inlines.Add(textBlock);

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.Width = ContentPanel.Width;
            textBlock.FontSize = (double)CellFontSize;
            textBlock.FontFamily = Fonts.TextFamily25;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);

            // A non-negative alaf is used directly as the segment index. Any negative value falls
            // back to segment 0. For example, alaf = 2 shows the third segment, and alaf = -1
            // shows the first.
            if (alaf >= 0)
                textBlock.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchOilBathStr"), ref resources)[alaf];
            else
                textBlock.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchOilBathStr"), ref resources)[0];

            // The second line uses CellFontSize and the body colour ThemeColor27, while the title
            // uses TitleFontSize and ThemeColor03.
            textBlock.TextAlignment = System.Windows.TextAlignment.Center;
            PredictionBlock.Inlines.Add(textBlock);

            #region endwork
            // The nesting order is PredictionBlock inside SectionStack inside ContentPanel, and then ContentPanel on the page. ContentPanel
            // must already exist with its width set, since PredictionBlock and the title take their width
            // from it.
            SectionStack.Children.Add(PredictionBlock);
            // ContentPanel is a shared field and gets added to Page here. If it were attached a
            // second time without being recreated, WPF would reject the second parent.
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
            #endregion
        }

        /// <summary>
        /// Draws the first line of the Ganesh invocation, bold and centred, in a box of width *
        /// WidthScale by height * HeightScale.
        /// </summary>
        private void RenderGaneshHeader(double left, double right, double top, double bottom, double width, double height) {
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            // BaseOffset is cleared before ComputeScale runs, so values left by an earlier page
            // part do not carry into this box.
            BaseOffset = 0;
            ComputeScale(width, height);

            // The scale is the smaller of ScaleX and ScaleY, so the font grows only as far as the
            // tighter of the two allows.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
                scale = ScaleY;

            #region Ganesh
            // The int cast truncates the size. For example, BaseSize 12 plus Padding 2 at scale
            // 0.8 gives 11.2, stored as 11. The result goes into the shared SmallFontSize2, which
            // the Sanjaya methods also overwrite.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            double offsetX = ScaleHorizontal(marginLeft);
            double offsetY = ScaleVertical(top);
            System.Windows.Controls.StackPanel outerPanel = new System.Windows.Controls.StackPanel();
            // The outer panel's size comes from the raw width and height times WidthScale and
            // HeightScale, while its left and top margins go through ScaleHorizontal and
            // ScaleVertical.
            outerPanel.Width = width * WidthScale;
            outerPanel.Height = height * HeightScale;
            // Only the left and top margins are scaled. The right and bottom margins are passed
            // through exactly as the caller gave them.
            outerPanel.Margin = new System.Windows.Thickness(offsetX, offsetY, marginRight, marginBottom);
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            // With Uniform stretch, the Viewbox scales the inner panel by one factor so that it
            // fits the outer panel and keeps its aspect ratio.
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            System.Resources.ResourceManager resources = GlobalState.GetLanguageResourceManager("Hindi");
            System.Windows.Controls.TextBlock textBlock;
            #endregion
            // The inner panel has the same fixed size as the outer one. The text wraps at that
            // width, and the Viewbox then scales the whole panel.
            System.Windows.Controls.StackPanel innerPanel = new System.Windows.Controls.StackPanel();
            innerPanel.Width = width * WidthScale;
            innerPanel.Height = height * HeightScale;
            innerPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = (double)SmallFontSize2;
            textBlock.FontFamily = Fonts.TextFamily26;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // With Wrap set, an invocation line too long for width * WidthScale breaks onto more
            // lines instead of forcing the Viewbox to shrink it further.
            textBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            textBlock.TextAlignment = System.Windows.TextAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // Only segment 0 of PrnLagnaPatrikaGaneshStr is drawn here. RenderGaneshSecondLine
            // draws segment 1 of the same template.
            textBlock.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PrnLagnaPatrikaGaneshStr"), ref resources)[0];
            innerPanel.Children.Add(textBlock);

            // The nesting order is text inside innerPanel, innerPanel inside the Viewbox, the
            // Viewbox inside outerPanel, and outerPanel on Page.
            viewbox.Child = innerPanel;
            outerPanel.Children.Add(viewbox);
            Page.Children.Add(outerPanel);
        }

        /// <summary>
        /// Same layout as RenderGaneshHeader, but it uses segment 1 of the Ganesh string and sizes
        /// from TitleBaseSize into TitleFontSize2.
        /// </summary>
        private void RenderGaneshSecondLine(double left, double right, double top, double bottom, double width, double height) {
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);

            double scale = ScaleX;
            if (ScaleX > ScaleY)
                scale = ScaleY;

            #region Ganesh
            // This follows the same truncating formula as the first line, but starts from
            // TitleBaseSize and stores the result in the shared TitleFontSize2, which the Sanjaya
            // methods later overwrite.
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            double offsetX = ScaleHorizontal(marginLeft);
            double offsetY = ScaleVertical(top);
            System.Windows.Controls.StackPanel outerPanel = new System.Windows.Controls.StackPanel();
            outerPanel.Width = width * WidthScale;
            outerPanel.Height = height * HeightScale;
            outerPanel.Margin = new System.Windows.Thickness(offsetX, offsetY, marginRight, marginBottom);
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            System.Resources.ResourceManager resources = GlobalState.GetLanguageResourceManager("Hindi");
            System.Windows.Controls.TextBlock textBlock;
            #endregion
            System.Windows.Controls.StackPanel innerPanel = new System.Windows.Controls.StackPanel();
            innerPanel.Width = width * WidthScale;
            innerPanel.Height = height * HeightScale;
            innerPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = (double)TitleFontSize2;
            textBlock.FontFamily = Fonts.TextFamily26;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            textBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            textBlock.TextAlignment = System.Windows.TextAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // Segment 1 requires the Ganesh template to have at least two segments.
            textBlock.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PrnLagnaPatrikaGaneshStr"), ref resources)[1];
            innerPanel.Children.Add(textBlock);

            viewbox.Child = innerPanel;
            outerPanel.Children.Add(viewbox);
            Page.Children.Add(outerPanel);
        }

        /// <summary>
        /// Draws the certificate header title. Its size comes from HeaderFontBase, and it is written to
        /// TitleFontSize, which RenderBaanTelPage later reads for its title.
        /// </summary>
        private void RenderHeaderTitle(double left, double right, double top, double bottom, double width, double height) {
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);

            double scale = ScaleX;
            if (ScaleX > ScaleY)
                scale = ScaleY;

            #region Ganesh
            // TitleFontSize is truncated to an int in the same way as the other sizes.
            // RenderBaanTelPage reads it later, so this method has to run before that one for the
            // title size to be current.
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            double offsetX = ScaleHorizontal(marginLeft);
            double offsetY = ScaleVertical(top);
            System.Windows.Controls.StackPanel outerPanel = new System.Windows.Controls.StackPanel();
            outerPanel.Width = width * WidthScale;
            outerPanel.Height = height * HeightScale;
            outerPanel.Margin = new System.Windows.Thickness(offsetX, offsetY, marginRight, marginBottom);
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            System.Resources.ResourceManager resources = GlobalState.GetLanguageResourceManager("Hindi");
            System.Windows.Controls.TextBlock textBlock;
            #endregion
            System.Windows.Controls.StackPanel innerPanel = new System.Windows.Controls.StackPanel();
            innerPanel.Width = width * WidthScale;
            innerPanel.Height = height * HeightScale;
            innerPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = (double)TitleFontSize;
            textBlock.FontFamily = Fonts.TextFamily26;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // No TextWrapping is set, so the header stays on one line. The Uniform Viewbox then
            // shrinks it to fit if it is wider than the panel.
            textBlock.TextAlignment = System.Windows.TextAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PrnLagnaPatrikaHeader"), ref resources)[0];
            innerPanel.Children.Add(textBlock);

            viewbox.Child = innerPanel;
            outerPanel.Children.Add(viewbox);
            Page.Children.Add(outerPanel);
        }

        /// <summary>
        /// Adds a block of lines from the PrnLagnaPatrikaSanjoyaM template, one grid row per
        /// segment. Segment 0 is a centred title, and each later non-empty segment is left-aligned
        /// with a bullet run in front.
        /// </summary>
        private void RenderSanjayaMale(double left, double right, double top, double bottom, double width, double height) {
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            // Here the offsets are computed before the scale is picked. Both values depend only on
            // the preceding ComputeScale call.
            double offsetX = ScaleHorizontal(marginLeft);
            double offsetY = ScaleVertical(top);

            double scale = ScaleX;
            if (ScaleX > ScaleY)
                scale = ScaleY;

            #region initialization
            // Both sizes are written to shared fields, truncated to ints, and based on the smaller
            // of ScaleX and ScaleY. For example, TitleFontBase 18 plus Padding 2 at scale 0.75
            // gives 15.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * scale);
            System.Resources.ResourceManager resources = GlobalState.GetLanguageResourceManager("Hindi");

            // linesGrid holds one RowDefinition per template segment. The default star height
            // gives every row an equal share of width * WidthScale by height * HeightScale.
            System.Windows.Controls.Grid linesGrid = new System.Windows.Controls.Grid();
            linesGrid.Width = width * WidthScale;
            linesGrid.Height = height * HeightScale;
            System.Windows.Controls.TextBlock textBlock;
            // rowIndex starts at -1 and is incremented just before each row is used, so it always
            // equals the index of the RowDefinition that was just added.
            int rowIndex = -1;

            System.Windows.Controls.Grid outerGrid = new System.Windows.Controls.Grid();
            outerGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            outerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            // As in the header methods, only the left and top margins are scaled, and the right
            // and bottom margins are used exactly as given.
            outerGrid.Margin = new System.Windows.Thickness(offsetX, offsetY, marginRight, marginBottom);
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill stretches the grid separately in each direction to fill the Viewbox, unlike the
            // Uniform stretch used for the Ganesh and header lines.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            #endregion

            // HeaderTexts is a shared field, so this call replaces any segments left by the other
            // Sanjaya method. Segment 0 must exist because it is read without a check.
            HeaderTexts = GlobalState.ExpandTemplateSegments(resources.GetString("PrnLagnaPatrikaSanjoyaM"), ref resources);

            linesGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rowIndex++;
            // The title row uses TitleFontSize2 and is centred. BorderPadLeft still pads it on the
            // left, so its centre is shifted by that amount.
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = (double)TitleFontSize2;
            textBlock.FontFamily = Fonts.TextFamily26;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            textBlock.Text = HeaderTexts[0];
            linesGrid.Children.Add(textBlock);

            // Each remaining segment gets its own row, including empty segments. An empty segment
            // still takes its equal share of the height, which spaces the lines apart.
            for (int i = 1; i < HeaderTexts.Length; i++) {
                linesGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                rowIndex++;
                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                // The bullet run is added only for non-empty segments, so blank rows show no
                // bullet.
                if (HeaderTexts[i].Length > 0) {
                    System.Windows.Documents.Run bulletRun = new System.Windows.Documents.Run();
                    bulletRun.FontFamily = new System.Windows.Media.FontFamily("LeoPalmHindi01K010");
                    bulletRun.FontSize = SmallFontSize2;
                    bulletRun.Text = "Û ";
                    textBlock.Inlines.Add(bulletRun);
                }
                // The text run sits in the same TextBlock as the bullet, with the same
                // SmallFontSize2, so the two stay on one baseline.
                System.Windows.Documents.Run textRun = new System.Windows.Documents.Run();
                textRun.FontFamily = Fonts.TextFamily26;
                textRun.FontSize = SmallFontSize2;
                textRun.Text = HeaderTexts[i];
                textBlock.Inlines.Add(textRun);
                linesGrid.Children.Add(textBlock);
            }

            // Nothing is measured against the box. If there are many segments, the Fill Viewbox
            // squeezes the equal-height rows to fit.
            viewbox.Child = linesGrid;
            outerGrid.Children.Add(viewbox);

            Page.Children.Add(outerGrid);
        }

        /// <summary>
        /// Does the same work as RenderSanjayaMale, with the same grid, sizes and bullets, but
        /// takes its lines from the PrnLagnaPatrikaSanjoyaF template.
        /// </summary>
        private void RenderSanjayaFemale(double left, double right, double top, double bottom, double width, double height) {
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double offsetX = ScaleHorizontal(marginLeft);
            double offsetY = ScaleVertical(top);

            double scale = ScaleX;
            if (ScaleX > ScaleY)
                scale = ScaleY;

            #region initialization
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * scale);
            System.Resources.ResourceManager resources = GlobalState.GetLanguageResourceManager("Hindi");

            System.Windows.Controls.Grid linesGrid = new System.Windows.Controls.Grid();
            linesGrid.Width = width * WidthScale;
            linesGrid.Height = height * HeightScale;
            System.Windows.Controls.TextBlock textBlock;
            int rowIndex = -1;

            System.Windows.Controls.Grid outerGrid = new System.Windows.Controls.Grid();
            outerGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            outerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            outerGrid.Margin = new System.Windows.Thickness(offsetX, offsetY, marginRight, marginBottom);
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            #endregion

            // This overwrites HeaderTexts with the female-template segments. Segment 0 again
            // becomes the centred title row.
            HeaderTexts = GlobalState.ExpandTemplateSegments(resources.GetString("PrnLagnaPatrikaSanjoyaF"), ref resources);

            linesGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rowIndex++;
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = (double)TitleFontSize2;
            textBlock.FontFamily = Fonts.TextFamily26;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            textBlock.Text = HeaderTexts[0];
            linesGrid.Children.Add(textBlock);

            for (int i = 1; i < HeaderTexts.Length; i++) {
                linesGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                rowIndex++;
                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                // As in the male block, empty segments get a row and an empty text run but no
                // bullet.
                if (HeaderTexts[i].Length > 0) {
                    System.Windows.Documents.Run bulletRun = new System.Windows.Documents.Run();
                    bulletRun.FontFamily = new System.Windows.Media.FontFamily("LeoPalmHindi01K010");
                    bulletRun.FontSize = SmallFontSize2;
                    bulletRun.Text = "Û ";
                    textBlock.Inlines.Add(bulletRun);
                }
                System.Windows.Documents.Run textRun = new System.Windows.Documents.Run();
                textRun.FontFamily = Fonts.TextFamily26;
                textRun.FontSize = SmallFontSize2;
                textRun.Text = HeaderTexts[i];
                textBlock.Inlines.Add(textRun);
                linesGrid.Children.Add(textBlock);
            }

            viewbox.Child = linesGrid;
            outerGrid.Children.Add(viewbox);

            Page.Children.Add(outerGrid);
        }

        /// <summary>
        /// Loads a text from the MuhurthaMaster table for CategoryIndex and subIndex, then fits it
        /// into a block BlockHeight2 tall. It adjusts LineSpacing and, if needed, BodyFontSize over
        /// repeated passes, and finally lays the text out once more with the settings it settled
        /// on.
        /// </summary>
        private void RenderPredictionText2(double left, double right, double top, double bottom, double width, double height) {
            #region calculations
            // SetupColumnLayout runs first because the code below reads ContentPanel.Width and
            // ScaleX from it.
            SetupColumnLayout(left, right, top, bottom, width, height);

            #region identification
            string line = "";
            string fittedText = "";
            {
                // The query string is built by joining CategoryIndex and subIndex into the SQL
                // text.
                string query = "Select [Text] from MuhurthaMaster where CategoryIndex=" + CategoryIndex + " and SubIndex=" + subIndex;
                DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, "MuhurthaMaster", "Text", ref line, ChartType);
            }
            // The text that gets laid out is read from DallaRa.GlobalFunction.gPredictionText
            // after the lookup. If it is 5 characters or fewer, the method returns before building
            // anything, so nothing is added to Page and LineSpacing is not reset.
            if (DallaRa.GlobalFunction.gPredictionText.Length <= 5)
                return;

            string predictionText = DallaRa.GlobalFunction.gPredictionText;
            PredictionFont = Fonts.TextFamily02;
            ResetMeasure();
            // StringSplitOptions.None keeps empty entries. For example, "a\r\n\r\nb" splits into
            // "a", "", "b", which keeps the blank line for the loops below.
            string[] lines = predictionText.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);

            // These are fresh elements for the fitting passes. Every retry keeps adding inlines to
            // this same PredictionBlock.
            SectionStack = new System.Windows.Controls.StackPanel();
            PredictionBlock = new System.Windows.Controls.TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle02);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle02);

            // consumed, measuredHeight and retrying carry over between passes of the while loop.
            // retrying stays true once a pass has been too short or too tall.
            int consumed = 0;
            double measuredHeight = 0;
            bool retrying = false;
            // Fitting loop. Each pass lays out every line into PredictionBlock and then checks the measured
            // height. A pass that leaves text over, or ends too short or too tall, changes
            // LineSpacing (and later BodyFontSize) and runs again.
            while (true) {
                for (int i = 0; i < lines.Length; i++) {
                    line = lines[i];
                    // Blank lines are skipped while OverflowState is 0. After it becomes 100,
                    // blank lines are kept and counted in EmptyLineCount.
                    if (OverflowState == 0 && lines[i] == "")
                        continue;
                    if (line.Length == 0)
                        EmptyLineCount++;

                    // Only non-empty lines are measured. A blank line passes an empty fitted text,
                    // so AppendLines adds nothing measured for it.
                    if (line.Length > 0)
                        measuredHeight = AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                    else
                        fittedText = "";

                    // AppendLines returns how many characters of line it placed. The rest, if any, is what
                    // failed to fit.
                    consumed = TextLayout.AppendLines(fittedText, line, PredictionFont.Source, BodyFontSize, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    // The unplaced remainder is kept so the test below can see whether this line
                    // overflowed.
                    line = line.Substring(consumed);

                    // Text was left over after AppendLines consumed what fit, so the current settings do
                    // not fit the box.
                    if (line.Length > 0) {
                        // On a pass after a height-based retry, an overflow lowers both
                        // BodyFontSize and LineSpacing by one, marks OverflowState as 100, and
                        // leaves the for loop so the height check runs next.
                        if (retrying) {
                            BodyFontSize--;
                            LineSpacing--;
                            OverflowState = 100;
                            break;
                        }
                        else {
                            // On a first-time overflow, spacing drops by one and all lines are
                            // laid out again, until LineSpacing reaches 1. At that point
                            // OverflowState is set to 100 and the pass ends.
                            if (LineSpacing <= 1) {
                                OverflowState = 100;
                                break;
                            }
                            LineSpacing--;
                            // Setting i to -1 and then continuing lets the loop increment bring i
                            // back to 0, so the next pass starts again from the first line.
                            i = -1;
                            ResetMeasure();
                            continue;
                        }
                    }
                }

                // measuredHeight is the value from the last AppendFittedLine call in the pass. A
                // value of 100 or less skips the height check and ends fitting.
                if (measuredHeight > 100) {
                    // Because && binds tighter than ||, this retries when the text ends more than
                    // 30 short and has not overflowed, or when it is taller than the block. For
                    // example, with BlockHeight2 = 600, a height of 550 retries, 580 stops, and
                    // 620 retries.
                    if (measuredHeight < BlockHeight2 - 30 && OverflowState != 100 || measuredHeight > BlockHeight2) {
                        retrying = true;
                        LineSpacing++;
                        ResetMeasure();
                        continue;
                    }
                }
                break;
            }

            // Second pass. The first pass's PredictionBlock holds inlines from every attempt, so the text is
            // laid out again into a new TextBlock using only the final BodyFontSize and
            // LineSpacing.
            ResetMeasure();

            // These new elements replace the ones from the fitting passes, so only this final
            // layout ends up on Page.
            SectionStack = new System.Windows.Controls.StackPanel();
            PredictionBlock = new System.Windows.Controls.TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle02);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle02);

            // OverflowState is not reset before this loop. A value of 100 left by fitting means
            // blank lines are laid out here too.
            for (int i = 0; i < lines.Length; i++) {
                line = lines[i];
                // This pass does no overflow checks or retries. It uses whatever BodyFontSize and
                // LineSpacing fitting left behind.
                if (OverflowState == 0 && lines[i] == "")
                    continue;
                if (line.Length == 0)
                    EmptyLineCount++;

                if (line.Length > 0)
                    measuredHeight = AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                else
                    fittedText = "";

                consumed = TextLayout.AppendLines(fittedText, line, PredictionFont.Source, BodyFontSize, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                line = line.Substring(consumed);
            }
            #endregion
            // The nesting order is PredictionBlock inside SectionStack, SectionStack inside
            // ContentPanel, and ContentPanel on Page.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
            // LineSpacing goes back to 22 because fitting may have raised or lowered it, and the
            // next text part starts its own fitting from that value.
            LineSpacing = 22;
            #endregion
        }
    }
}
