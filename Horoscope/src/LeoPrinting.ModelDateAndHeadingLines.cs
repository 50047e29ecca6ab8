/*
 * Each method adds one text label to the Page panel. It zeroes BaseOffset, calls ComputeScale with
 * the box size, and turns the smaller of ScaleX and ScaleY into a whole-number font size. It then
 * maps left and top through ScaleHorizontal and ScaleVertical and nests a TextBlock in an inner
 * panel, inside a Uniform Viewbox, inside an outer panel or grid sized by WidthScale and
 * HeightScale. The labels show the model name, today's date (two variants), two localized headers
 * and the active set name. The methods share the fields they overwrite, so TitleFontSize and
 * TitleFontSize2 keep whatever the last call wrote, and every call appends a new element, so
 * calling one twice draws its label twice.
 */
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {

        #region TextBlock LErmGenTxt
        /// <summary>
        /// Draws "Model: " followed by modelName, centred at the top of its box, with a heading
        /// size that depends on ChartType and is stored in the shared TitleFontSize2 field.
        /// </summary>
        private void PrintModel(double left, double right, double top, double bottom, double width, double height)
        {
            // Only left and top go through the scale helpers; right and bottom are copied here and
            // passed to the margin unchanged.
            double leftValue = left;
            double rightValue = right;
            double bottomValue = bottom;
            // Every label method here zeroes BaseOffset before scaling, so a label gets the same
            // offset state whichever label was printed before it.
            BaseOffset = 0;
            // ComputeScale sets the factors read just below, so it has to run before scale and font size
            // are computed.
            ComputeScale(width, height);
            // Font scale is the smaller of ScaleX and ScaleY, so the text never grows past the tighter
            // of the two factors. With ScaleX 1.2 and ScaleY 0.9 the scale is 0.9.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // The product is truncated toward zero by the int cast. With TitleBaseSize + Padding at 14 and
            // scale 0.9, 12.6 becomes a size of 12.
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            // Chart types other than 0 and 11 take a heading three points smaller before scaling.
            // With TitleBaseSize 14, Padding 0 and scale 1, the size drops from 14 to 11.
            if (ChartType != 0 && ChartType != 11)
            {
                TitleFontSize2 = (int)((TitleBaseSize - 3 + Padding) * scale);
            }
            // ScaleHorizontal and ScaleVertical are the horizontal and vertical position helpers that match ComputeScale.
            // PrintDate uses the ComputeScale, ScaleHorizontal and ScaleVertical set for the same purpose.
            double leftPos = ScaleHorizontal(leftValue);
            double topPos = ScaleVertical(top);
            System.Windows.Controls.StackPanel outerPanel = new System.Windows.Controls.StackPanel();
            // Both panels take the requested size times WidthScale and HeightScale; with width 200
            // and WidthScale 0.5 the panel is 100 wide.
            outerPanel.Width = width * WidthScale;
            outerPanel.Height = height * HeightScale;
            // The margin mixes units: left and top come from the scale helpers, while right and
            // bottom are the raw arguments.
            outerPanel.Margin = new System.Windows.Thickness(leftPos, topPos, rightValue, bottomValue);
            // Uniform stretch scales the fixed-size inner panel by one factor on both axes, so the
            // text keeps its proportions if the outer panel is laid out at another size.
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            System.Windows.Controls.TextBlock textBlock;
            System.Windows.Controls.StackPanel innerPanel = new System.Windows.Controls.StackPanel();
            innerPanel.Width = width * WidthScale;
            innerPanel.Height = height * HeightScale;
            innerPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock = new System.Windows.Controls.TextBlock();
            // FontSize takes the truncated integer, so the size always lands on a whole point
            // value.
            textBlock.FontSize = (double)TitleFontSize2;
            textBlock.FontFamily = Fonts.TextFamily25;
            // The same Fonts.TextStyle06 entry feeds both GetFontWeight and GetFontStyle, so one
            // setting controls both boldness and slant.
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle06);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle06);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // A new brush is built from ThemeColor14 on each call, so the label takes the scheme's
            // colour as it is at print time.
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor14);
            // If modelName is null, C# string concatenation treats it as empty and the label reads
            // just "Model: ".
            textBlock.Text = "Model: " + modelName;
            innerPanel.Children.Add(textBlock);
            viewbox.Child = innerPanel;
            outerPanel.Children.Add(viewbox);
            // The whole tree is built first and attached with one Add, so Page only ever receives
            // a finished label.
            Page.Children.Add(outerPanel);
        }
        #endregion

        #region TextBlock LErmGenTxtA
        /// <summary>
        /// Uses the same sizing as PrintModel, including the smaller heading for chart types other
        /// than 0 and 11, but shows today's date and aligns it to the right.
        /// </summary>
        private void PrintDate(double left, double right, double top, double bottom, double width, double height)
        {
            double leftValue = left;
            double rightValue = right;
            double bottomValue = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            if (ChartType != 0 && ChartType != 11)
            {
                TitleFontSize2 = (int)((TitleBaseSize - 3 + Padding) * scale);
            }
            double leftPos = ScaleHorizontal(leftValue);
            double topPos = ScaleVertical(top);
            System.Windows.Controls.StackPanel outerPanel = new System.Windows.Controls.StackPanel();
            outerPanel.Width = width * WidthScale;
            outerPanel.Height = height * HeightScale;
            outerPanel.Margin = new System.Windows.Thickness(leftPos, topPos, rightValue, bottomValue);
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            // A DtType is filled field by field from the local clock, so only day, month and year
            // reach the printed text; the time of day is dropped.
            DallaRa.DtType today;
            today = new DallaRa.DtType();
            today.Day = System.DateTime.Now.Day;
            today.Month = System.DateTime.Now.Month;
            today.Year = System.DateTime.Now.Year;
            System.Windows.Controls.TextBlock textBlock;
            System.Windows.Controls.StackPanel innerPanel;
            innerPanel = new System.Windows.Controls.StackPanel();
            innerPanel.Width = width * WidthScale;
            innerPanel.Height = height * HeightScale;
            innerPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = (double)TitleFontSize2;
            textBlock.FontFamily = Fonts.TextFamily25;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle06);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle06);
            // Right alignment inside the centred inner panel pushes the date against the right
            // edge of its box, whereas the model line sits in the middle.
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor14);
            // DateToStr turns the three fields into the text after "Date: ".
            textBlock.Text = "Date: " + today.DateToStr();
            innerPanel.Children.Add(textBlock);
            viewbox.Child = innerPanel;
            outerPanel.Children.Add(viewbox);
            Page.Children.Add(outerPanel);
        }
        #endregion

        #region TextBlock LErmGenActTxt
        /// <summary>
        /// Prints the same "Date:" text as PrintDate but positions it with ComputeScale, ScaleHorizontal and ScaleVertical. It
        /// never applies the smaller size used for other chart types.
        /// </summary>
        private void PrintDateCompact(double left, double right, double top, double bottom, double width, double height)
        {
            double leftValue = left;
            double rightValue = right;
            double bottomValue = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // No ChartType check follows, so with TitleBaseSize 14, Padding 0 and scale 1 the date
            // is 14 points for every chart type, where PrintDate gives 11 for a chart type such as
            // 5.
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            double leftPos = ScaleHorizontal(leftValue);
            double topPos = ScaleVertical(top);
            System.Windows.Controls.StackPanel outerPanel = new System.Windows.Controls.StackPanel();
            outerPanel.Width = width * WidthScale;
            outerPanel.Height = height * HeightScale;
            outerPanel.Margin = new System.Windows.Thickness(leftPos, topPos, rightValue, bottomValue);
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            DallaRa.DtType today;
            today = new DallaRa.DtType();
            today.Day = System.DateTime.Now.Day;
            today.Month = System.DateTime.Now.Month;
            today.Year = System.DateTime.Now.Year;
            System.Windows.Controls.TextBlock textBlock;
            System.Windows.Controls.StackPanel innerPanel;
            innerPanel = new System.Windows.Controls.StackPanel();
            innerPanel.Width = width * WidthScale;
            innerPanel.Height = height * HeightScale;
            innerPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = (double)TitleFontSize2;
            textBlock.FontFamily = Fonts.TextFamily25;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle06);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle06);
            // Like PrintDate, the text is right-aligned and top-aligned within its box.
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor14);
            textBlock.Text = "Date: " + today.DateToStr();
            innerPanel.Children.Add(textBlock);
            viewbox.Child = innerPanel;
            outerPanel.Children.Add(viewbox);
            Page.Children.Add(outerPanel);
        }
        #endregion

        #region TextBlock LErmmAstHdr
        /// <summary>
        /// Draws a localized header in the header font. It writes TitleFontSize rather than
        /// TitleFontSize2 and sizes from HeaderFontBase, so header and title sizes are kept apart.
        /// </summary>
        private void PrintAstroHeader(double left, double right, double top, double bottom, double width, double height)
        {
            double leftValue = left;
            double rightValue = right;
            double bottomValue = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // With HeaderFontBase plus Padding at 20 and scale 0.75 the size is 15; no chart-type
            // adjustment applies to headers.
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            double leftPos = ScaleHorizontal(leftValue);
            double topPos = ScaleVertical(top);
            System.Windows.Controls.StackPanel outerPanel = new System.Windows.Controls.StackPanel();
            outerPanel.Width = width * WidthScale;
            outerPanel.Height = height * HeightScale;
            outerPanel.Margin = new System.Windows.Thickness(leftPos, topPos, rightValue, bottomValue);
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            System.Windows.Controls.TextBlock textBlock;
            System.Windows.Controls.StackPanel innerPanel = new System.Windows.Controls.StackPanel();
            innerPanel.Width = width * WidthScale;
            innerPanel.Height = height * HeightScale;
            innerPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = (double)TitleFontSize;
            // Headers use Fonts.TextFamily09 and Fonts.TextStyle09 with ThemeColor03, unlike the
            // model and date lines.
            textBlock.FontFamily = Fonts.TextFamily09;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle09);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle09);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The PrnAstroHeader resource is expanded into segments and index 9 picks the tenth,
            // so that resource must expand to at least ten segments; LanguageResources is passed
            // by ref, so the helper may replace it.
            textBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[9];
            innerPanel.Children.Add(textBlock);
            viewbox.Child = innerPanel;
            outerPanel.Children.Add(viewbox);
            Page.Children.Add(outerPanel);
        }
        #endregion

        #region TextBlock LErmmLrnHdr
        /// <summary>
        /// Shows a second localized header with the same size rules as PrintAstroHeader, but lays
        /// it out in grids so the text can be centred vertically as well as horizontally.
        /// </summary>
        private void PrintLkHeader(double left, double right, double top, double bottom, double width, double height)
        {
            double leftValue = left;
            double rightValue = right;
            double bottomValue = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            double leftPos = ScaleHorizontal(leftValue);
            double topPos = ScaleVertical(top);
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            // rowIndex starts at -1 and is raised once before use, so the TextBlock lands in row
            // 0.
            int rowIndex = -1;
            System.Windows.Controls.TextBlock textBlock;
            System.Windows.Controls.Grid innerGrid = new System.Windows.Controls.Grid();
            innerGrid.Width = width * WidthScale;
            innerGrid.Height = height * HeightScale;
            // This row and the one added below give the inner grid two equal star rows sharing its
            // height.
            innerGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            innerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            // The outer grid has a single cell holding the Viewbox and takes the same scaled size
            // and margin as the outer panels of the other labels.
            System.Windows.Controls.Grid outerGrid = new System.Windows.Controls.Grid();
            outerGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            outerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            outerGrid.Margin = new System.Windows.Thickness(leftPos, topPos, rightValue, bottomValue);
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            // These attached properties place the Viewbox in row 0, column 0 of the outer grid.
            System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)viewbox, 0);
            System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            textBlock = new System.Windows.Controls.TextBlock();
            // The second row of the inner grid is added here, before the TextBlock's row span is
            // set.
            innerGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rowIndex++;
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = (double)TitleFontSize;
            textBlock.FontFamily = Fonts.TextFamily09;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle09);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle09);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // Row 0 with a span of 2 covers both rows, so vertical centring uses the full height
            // of the inner grid rather than one half.
            System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, rowIndex);
            System.Windows.Controls.Grid.SetRowSpan((System.Windows.UIElement)textBlock, 2);
            System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
            // Index 2 takes the third segment of the expanded PrnLKHeader resource, so that
            // resource must expand to at least three segments.
            textBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnLKHeader"), ref LanguageResources)[2];
            innerGrid.Children.Add(textBlock);
            viewbox.Child = innerGrid;
            outerGrid.Children.Add(viewbox);
            Page.Children.Add(outerGrid);
        }
        #endregion

        #region TextBlock LErmAstNmeCrty
        /// <summary>
        /// Prints the name of the active set in header size and colour, but with a font family
        /// created by name instead of one taken from Fonts.
        /// </summary>
        private void PrintActiveSetName(double left, double right, double top, double bottom, double width, double height)
        {
            double leftValue = left;
            double rightValue = right;
            double bottomValue = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Shares the header formula, so this name matches PrintAstroHeader and PrintLkHeader
            // in size for the same box.
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            double leftPos = ScaleHorizontal(leftValue);
            double topPos = ScaleVertical(top);
            System.Windows.Controls.StackPanel outerPanel = new System.Windows.Controls.StackPanel();
            outerPanel.Width = width * WidthScale;
            outerPanel.Height = height * HeightScale;
            outerPanel.Margin = new System.Windows.Thickness(leftPos, topPos, rightValue, bottomValue);
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            System.Windows.Controls.TextBlock textBlock;
            System.Windows.Controls.StackPanel innerPanel = new System.Windows.Controls.StackPanel();
            innerPanel.Width = width * WidthScale;
            innerPanel.Height = height * HeightScale;
            innerPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = (double)TitleFontSize;
            // A FontFamily created from a name that is not installed makes WPF fall back to a
            // default font, so the label still appears.
            textBlock.FontFamily = new System.Windows.Media.FontFamily("LeoPalmEng05");
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle09);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle09);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The name is read from DallaRa.GlobalFunction.ActiveSet when the label is built, so a
            // later change to the active set does not update a page already printed.
            textBlock.Text = DallaRa.GlobalFunction.ActiveSet.Name;
            innerPanel.Children.Add(textBlock);
            viewbox.Child = innerPanel;
            outerPanel.Children.Add(viewbox);
            Page.Children.Add(outerPanel);
        }
        #endregion


    }
}
