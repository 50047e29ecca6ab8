/*
 * Draws printable page decorations and birth-detail labels for the control: rounded frames
 * (outlined, filled or backed by a border image) and text labels showing the active chart's date,
 * time and city. Each method follows the same path. It resets BaseOffset, calls ComputeScale with
 * the requested width and height, derives a font rate from ScaleX and ScaleY, and stores font
 * sizes in shared fields. It then maps the position through ScaleHorizontal and ScaleVertical,
 * builds a small WPF element tree and appends it to Page. Every call overwrites the shared
 * font-size fields, so code reading them afterwards sees only the most recent call's values.
 * Elements are appended in call order, so with equal z-index a later element, such as a filled
 * frame, is painted over earlier ones in the same area.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        #region "General Functions"

        /// <summary>
        /// Draws an outlined, unfilled frame with rounded corners at a printer-scaled position and
        /// adds it to Page. Sizes are multiplied by WidthScale across and HeightScale down.
        /// </summary>
        private void DrawBorderFrame(double XPos, double YPosFont, double YPos, double XPadding, double Width, double Height)
        {
            #region "Property"

            // The parameters are copied into locals unchanged, and only the copies of YPosFont and
            // XPadding are used, as the last two margin values below.
            double XPosDub = XPos;
            double YPosFontDub = YPosFont;
            double XPaddingDub = XPadding;

            // Every method here resets this shared field to zero before scaling, so a value left
            // by earlier drawing does not carry into this one.
            BaseOffset = 0;

            // This call must stay ahead of the FRate line, because FRate reads ScaleX and ScaleY
            // straight after it.
            ComputeScale(Width, Height);

            // Frames take the smaller of the two scales, so fonts sized from it fit the tighter
            // direction: with ScaleX 0.8 and ScaleY 1.2, FRate is 0.8. The label methods below
            // take the larger one instead.
            double FRate = ScaleX <= ScaleY ? ScaleX : ScaleY;

            // The int cast truncates toward zero: were BaseSize 11 and FRate 0.75, the product
            // 8.25 would become 8. These three fields are shared, and this method does not read
            // them again itself.
            SmallFontSize2 = (int)(BaseSize * FRate);
            TitleFontSize = (int)((HeaderFontBase + Padding) * FRate);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * FRate);

            #endregion
            #region "Draw"

            // The position goes through ScaleHorizontal and ScaleVertical, while the element sizes
            // below are scaled separately by WidthScale and HeightScale.
            double Translate = ScaleHorizontal(XPosDub);
            double TranslateY = ScaleVertical(YPos);
            // Thickness takes left, top, right, bottom, so the scaled position becomes the left
            // and top margins, and YPosFont and XPadding are passed unscaled as the right and
            // bottom margins.
            StackPanel sp = new StackPanel()
            {
                Width = Width * WidthScale,
                Height = Height * HeightScale,
                Margin = new Thickness(Translate, TranslateY, YPosFontDub, XPaddingDub)
            };
            Grid grid = new Grid()
            {
                Width = Width * WidthScale,
                Height = Height * HeightScale
            };
            // Fill stretches the grid in each direction independently, so aspect ratio is not
            // kept, unlike the Uniform stretch the labels use.
            Viewbox viewbox = new Viewbox() { Stretch = Stretch.Fill };
            // The stroke stays one unit thick whatever the scale. No Background is set, so
            // whatever lies under the frame shows through.
            Border border = new Border()
            {
                Width = Width * WidthScale,
                Height = Height * HeightScale,
                BorderThickness = new Thickness(1),
                BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),
                CornerRadius = new CornerRadius(BorderRadius),
            };

            // The grid has no row or column definitions, so row 0 and column 0 are its single
            // default cell.
            Grid.SetRow(border, 0);
            Grid.SetColumn(border, 0);

            // The nesting is StackPanel, Viewbox, Grid, Border; only the StackPanel joins Page,
            // and it alone carries the position margin.
            grid.Children.Add(border);
            viewbox.Child = grid;
            sp.Children.Add(viewbox);
            Page.Children.Add(sp);

            #endregion
        }

        /// <summary>
        /// Runs the same steps and builds the same element tree as DrawBorderFrame, except that the
        /// border gets a ThemeColor15 background. The frame is therefore filled and covers anything
        /// added to Page earlier within its area.
        /// </summary>
        private void DrawFilledFrame(double XPos, double YPosFont, double YPos, double XPadding, double Width, double Height)
        {
            #region "Property"

            double XPosDub = XPos;
            double YPosFontDub = YPosFont;
            double XPaddingDub = XPadding;

            // Reset before ComputeScale, as in every method here, so leftover offset from earlier
            // drawing is not used.
            BaseOffset = 0;

            ComputeScale(Width, Height);

            // Smallest scale again, matching the other frames; the font fields below are stored
            // for other code and not used within this method.
            double FRate = ScaleX <= ScaleY ? ScaleX : ScaleY;

            SmallFontSize2 = (int)(BaseSize * FRate);
            TitleFontSize = (int)((HeaderFontBase + Padding) * FRate);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * FRate);

            // Here the position is mapped before the Draw region, but it still comes after
            // ComputeScale, as in the other methods.
            double Translate = ScaleHorizontal(XPosDub);
            double TranslateY = ScaleVertical(YPos);

            #endregion
            #region "Draw"

            StackPanel sp = new StackPanel()
            {
                Width = Width * WidthScale,
                Height = Height * HeightScale,
                Margin = new Thickness(Translate, TranslateY, YPosFontDub, XPaddingDub)
            };
            Grid grid = new Grid()
            {
                Width = Width * WidthScale,
                Height = Height * HeightScale
            };
            // Fill stretch, as in DrawBorderFrame, so the filled area matches the StackPanel's
            // scaled width and height in both directions.
            Viewbox viewbox = new Viewbox() { Stretch = Stretch.Fill };
            Border border = new Border()
            {
                Width = Width * WidthScale,
                Height = Height * HeightScale,
                BorderThickness = new Thickness(1),
                BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),
                CornerRadius = new CornerRadius(BorderRadius),
                Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor15)
            };

            Grid.SetRow(border, 0);
            Grid.SetColumn(border, 0);

            grid.Children.Add(border);
            viewbox.Child = grid;
            sp.Children.Add(viewbox);
            Page.Children.Add(sp);

            #endregion
        }

        /// <summary>
        /// Draws the border image named by PageBorderName, stretched to the frame size. It uses page scaling
        /// and translation rather than printer scaling.
        /// </summary>
        private void DrawImageFrame(double XPos, double YPosFont, double YPos, double XPadding, double Width, double Height)
        {
            #region "Property"

            double XPosDub = XPos;
            double YPosFontDub = YPosFont;
            double XPaddingDub = XPadding;

            // Shared-field reset and scaling happen before the file check below, so they take
            // effect even when no image is drawn.
            BaseOffset = 0;

            ComputeScale(Width, Height);

            // Smaller scale, matching the other two frames.
            double FRate = ScaleX <= ScaleY ? ScaleX : ScaleY;

            SmallFontSize2 = (int)(BaseSize * FRate);
            TitleFontSize = (int)((HeaderFontBase + Padding) * FRate);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * FRate);

            #endregion
            #region "Draw"

            double Translate = ScaleHorizontal(XPosDub);
            double TranslateY = ScaleVertical(YPos);
            StackPanel sp = new StackPanel()
            {
                Width = Width * WidthScale,
                Height = Height * HeightScale,
                Margin = new Thickness(Translate, TranslateY, YPosFontDub, XPaddingDub)
            };
            double TotalHeight = Height * HeightScale;
            // No Viewbox is used here: the Border is sized directly inside a plain Grid, and the
            // image brush does the stretching.
            Grid grid = new Grid();
            Border border = new Border()
            {
                Width = Width * WidthScale,
                Height = TotalHeight
            };
            // The path ends in a backslash so that PageBorderName can be appended directly as a file name.
            string ImageURI = GlobalState.InstallFolder + @"\Database\Images\Borders\";
            // An empty name or a missing file returns before anything is added to Page, yet
            // BaseOffset and the three font fields above have already been overwritten. A null
            // name also returns here: concatenating null adds nothing, and File.Exists returns
            // false for the folder path that remains.
            if (PageBorderName == "" || !File.Exists(ImageURI + PageBorderName))
            {
                return;
            }
            // Fill with TileMode.None paints the whole image once across the border, distorting it
            // whenever its aspect ratio differs from the frame's.
            ImageBrush imageBrush = new ImageBrush
            {
                ImageSource = new BitmapImage(new Uri(ImageURI + PageBorderName)),
                Stretch = Stretch.Fill,
                TileMode = TileMode.None
            };
            // The image is the border's background, so the frame has no separate stroke here.
            border.Background = imageBrush;
            grid.Children.Add(border);
            sp.Children.Add(grid);
            // Only reached when the file exists, so at most one image frame is appended per call.
            Page.Children.Add(sp);

            #endregion
        }

        /// <summary>
        /// Shows the active chart's date of birth as a single line, with BCFlag choosing how the
        /// year is formed. The labels share one layout: a positioned container Grid, a Uniform
        /// Viewbox pinned to the top left, an inner Grid of the same size, and a centred TextBlock.
        /// </summary>
        private void DrawBcDateLabel(double XPos, double YPosFont, double YPos, double XPadding, double Width, double Height)
        {
            DateTime dtDate = new DateTime();
            // Both branches keep only year, month and day, so the label never carries a time of
            // day.
            if (GlobalFunction.ActiveSet.BCFlag)
            {
                dtDate = new DateTime(1 - GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);
            }
            else
            {
                dtDate = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);
            }

            #region "Property"

            double XPosDub = XPos;
            double YPosFontDub = YPosFont;
            double XPaddingDub = XPadding;

            BaseOffset = 0;

            ComputeScale(Width, Height);

            // Labels take the larger scale, the opposite of the frames: with ScaleX 0.8 and ScaleY
            // 1.2, FRate is 1.2, so the text follows the stronger stretch.
            double FRate = ScaleX >= ScaleY ? ScaleX : ScaleY;

            SmallFontSize2 = (int)(BaseSize * FRate);
            // CellFontSize, truncated to int like the others, is the size the TextBlock below
            // uses; SmallFontSize2 is only stored.
            CellFontSize = (int)(ValueBaseSize * FRate);

            #endregion
            #region "Draw"

            double Translate = ScaleHorizontal(XPosDub);
            double TranslateY = ScaleVertical(YPos);
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            // Same margin layout as the frames: scaled left and top, then YPosFont and XPadding
            // unscaled as right and bottom.
            container.Margin = new Thickness(Translate, TranslateY, YPosFontDub, XPaddingDub);
            container.Width = Width * WidthScale;
            container.Height = Height * HeightScale;
            // Left alignment keeps the container at its margin offset instead of letting it centre
            // in Page's space.
            container.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            // Uniform scales the content while keeping its aspect ratio, and the left and top
            // alignments pin it to the container's top-left corner instead of centring it.
            viewbox.Stretch = Stretch.Uniform;
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.VerticalAlignment = VerticalAlignment.Top;
            // The inner grid gets the same scaled size as the container, and its single row holds
            // the text.
            Grid content = new Grid()
            {
                Width = Width * WidthScale,
                Height = Height * HeightScale
            };
            content.RowDefinitions.Add(new RowDefinition());
            content.VerticalAlignment = VerticalAlignment.Top;

            TextBlock textBlock = new TextBlock();
            // The dd MMM yyyy format uses the current culture's month abbreviation: under English
            // settings, 5 March 1990 prints as 05 Mar 1990.
            textBlock = new TextBlock
            {
                FontSize = CellFontSize,
                FontFamily = Fonts.TextFamily25,
                FontWeight = GetFontWeight(Fonts.TextStyle05),
                FontStyle = GetFontStyle(Fonts.TextStyle05),
                HorizontalAlignment = HorizontalAlignment.Center,
                Text = dtDate.ToString("dd MMM yyyy"),
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                TextAlignment = TextAlignment.Justify,
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetRow(textBlock, 0);
            Grid.SetColumn(textBlock, 0);
            content.Children.Add(textBlock);
            viewbox.Child = content;
            container.Children.Add(viewbox);
            // Appended last, so this label sits above anything added to Page before it.
            Page.Children.Add(container);

            #endregion
        }

        /// <summary>
        /// Uses the same layout as DrawBcDateLabel, but the value also takes hour, minute and
        /// second from TOB, and only the time part is printed.
        /// </summary>
        private void DrawBcDateTimeLabel(double XPos, double YPosFont, double YPos, double XPadding, double Width, double Height)
        {
            DateTime dtDate = new DateTime();
            if (GlobalFunction.ActiveSet.BCFlag)
            {
                dtDate = new DateTime(1 - GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day, GlobalFunction.ActiveSet.TOB.Hour, GlobalFunction.ActiveSet.TOB.Minute, GlobalFunction.ActiveSet.TOB.Second);
            }
            else
            {
                dtDate = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day, GlobalFunction.ActiveSet.TOB.Hour, GlobalFunction.ActiveSet.TOB.Minute, GlobalFunction.ActiveSet.TOB.Second);
            }

            #region "Property"

            double XPosDub = XPos;
            double YPosFontDub = YPosFont;
            double XPaddingDub = XPadding;

            BaseOffset = 0;

            ComputeScale(Width, Height);

            // Larger scale, as for every label in this file.
            double FRate = ScaleX >= ScaleY ? ScaleX : ScaleY;

            SmallFontSize2 = (int)(BaseSize * FRate);
            CellFontSize = (int)(ValueBaseSize * FRate);

            #endregion
            #region "Draw"

            double Translate = ScaleHorizontal(XPosDub);
            double TranslateY = ScaleVertical(YPos);
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            container.Margin = new Thickness(Translate, TranslateY, YPosFontDub, XPaddingDub);
            container.Width = Width * WidthScale;
            container.Height = Height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Stretch = Stretch.Uniform;
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.VerticalAlignment = VerticalAlignment.Top;
            Grid content = new Grid()
            {
                Width = Width * WidthScale,
                Height = Height * HeightScale
            };
            content.RowDefinitions.Add(new RowDefinition());
            content.VerticalAlignment = VerticalAlignment.Top;

            TextBlock textBlock = new TextBlock();
            // hh:mm tt is a 12-hour clock with the culture's AM/PM designator and no seconds:
            // under English settings 14:05:30 prints as 02:05 PM, so the seconds from TOB never
            // show.
            textBlock = new TextBlock
            {
                FontSize = CellFontSize,
                FontFamily = Fonts.TextFamily25,
                FontWeight = GetFontWeight(Fonts.TextStyle05),
                FontStyle = GetFontStyle(Fonts.TextStyle05),
                HorizontalAlignment = HorizontalAlignment.Center,
                Text = dtDate.ToString("hh:mm tt"),
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                TextAlignment = TextAlignment.Justify,
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetRow(textBlock, 0);
            Grid.SetColumn(textBlock, 0);
            content.Children.Add(textBlock);
            viewbox.Child = content;
            container.Children.Add(viewbox);
            Page.Children.Add(container);

            #endregion
        }

        /// <summary>
        /// Uses the same layout and styling as the date labels and shows ActiveSet.City exactly as
        /// stored, with no formatting applied.
        /// </summary>
        private void DrawCityLabel(double XPos, double YPosFont, double YPos, double XPadding, double Width, double Height)
        {
            // Read once at the start; the TextBlock below shows this captured value.
            string City = GlobalFunction.ActiveSet.City;

            #region "Property"

            double XPosDub = XPos;
            double YPosFontDub = YPosFont;
            double XPaddingDub = XPadding;

            BaseOffset = 0;

            ComputeScale(Width, Height);

            // Larger scale, so city text sizes the same way as the date labels for equal
            // arguments.
            double FRate = ScaleX >= ScaleY ? ScaleX : ScaleY;

            SmallFontSize2 = (int)(BaseSize * FRate);
            CellFontSize = (int)(ValueBaseSize * FRate);

            #endregion
            #region "Draw"

            double Translate = ScaleHorizontal(XPosDub);
            double TranslateY = ScaleVertical(YPos);

            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            container.Margin = new Thickness(Translate, TranslateY, YPosFontDub, XPaddingDub);
            container.Width = Width * WidthScale;
            container.Height = Height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Stretch = Stretch.Uniform;
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.VerticalAlignment = VerticalAlignment.Top;
            Grid content = new Grid()
            {
                Width = Width * WidthScale,
                Height = Height * HeightScale
            };
            content.RowDefinitions.Add(new RowDefinition());
            content.VerticalAlignment = VerticalAlignment.Top;

            TextBlock textBlock = new TextBlock();
            textBlock = new TextBlock
            {
                FontSize = CellFontSize,
                FontFamily = Fonts.TextFamily25,
                FontWeight = GetFontWeight(Fonts.TextStyle05),
                FontStyle = GetFontStyle(Fonts.TextStyle05),
                HorizontalAlignment = HorizontalAlignment.Center,
                Text = City,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                TextAlignment = TextAlignment.Justify,
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetRow(textBlock, 0);
            Grid.SetColumn(textBlock, 0);
            content.Children.Add(textBlock);
            viewbox.Child = content;
            container.Children.Add(viewbox);
            Page.Children.Add(container);

            #endregion
        }

        /// <summary>
        /// Stacks three lines in one block: date, time and city. It uses the DateToStr and
        /// TimeToStrFull helpers on the active set instead of a format string, so these lines can
        /// differ from the other labels.
        /// </summary>
        private void DrawBirthDetails(double XPos, double YPosFont, double YPos, double XPadding, double Width, double Height)
        {
            #region "Property"

            double XPosDub = XPos;
            double YPosFontDub = YPosFont;
            double XPaddingDub = XPadding;

            BaseOffset = 0;

            ComputeScale(Width, Height);

            // Larger scale, as for the single-line labels; all three rows share the resulting
            // CellFontSize.
            double FRate = ScaleX >= ScaleY ? ScaleX : ScaleY;

            SmallFontSize2 = (int)(BaseSize * FRate);
            CellFontSize = (int)(ValueBaseSize * FRate);

            double Translate = ScaleHorizontal(XPosDub);
            double TranslateY = ScaleVertical(YPos);

            #endregion
            #region "Draw"

            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            container.Margin = new Thickness(Translate, TranslateY, YPosFontDub, XPaddingDub);
            container.Width = Width * WidthScale;
            container.Height = Height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Stretch = Stretch.Uniform;
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.VerticalAlignment = VerticalAlignment.Top;
            Grid sp = new Grid()
            {
                Width = Width * WidthScale,
                Height = Height * HeightScale
            };
            // The three default rows are star-sized and split the height equally: for a scaled
            // height of 90, each line gets 30.
            sp.RowDefinitions.Add(new RowDefinition());
            sp.RowDefinitions.Add(new RowDefinition());
            sp.RowDefinitions.Add(new RowDefinition());
            sp.VerticalAlignment = VerticalAlignment.Top;

            TextBlock textBlock = new TextBlock();
            // Row 0 takes its weight and style from TextStyle05, like the single-line labels.
            textBlock = new TextBlock
            {
                FontSize = CellFontSize,
                FontFamily = Fonts.TextFamily25,
                FontWeight = GetFontWeight(Fonts.TextStyle05),
                FontStyle = GetFontStyle(Fonts.TextStyle05),
                HorizontalAlignment = HorizontalAlignment.Center,
                Text = GlobalFunction.ActiveSet.DOB.DateToStr(),
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                TextAlignment = TextAlignment.Justify,
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetRow(textBlock, 0);
            Grid.SetColumn(textBlock, 0);
            sp.Children.Add(textBlock);

            textBlock = new TextBlock();
            // The time and city rows use plain Bold with the default font style, so the three
            // lines need not match the date row in weight or slant.
            textBlock = new TextBlock
            {
                FontSize = CellFontSize,
                FontFamily = Fonts.TextFamily25,
                FontWeight = FontWeights.Bold,
                HorizontalAlignment = HorizontalAlignment.Center,
                Text = GlobalFunction.ActiveSet.TOB.TimeToStrFull(),
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                TextAlignment = TextAlignment.Justify,
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetRow(textBlock, 1);
            Grid.SetColumn(textBlock, 0);
            sp.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock = new TextBlock
            {
                FontSize = CellFontSize,
                FontFamily = Fonts.TextFamily25,
                FontWeight = FontWeights.Bold,
                HorizontalAlignment = HorizontalAlignment.Center,
                Text = GlobalFunction.ActiveSet.City,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                TextAlignment = TextAlignment.Justify,
                VerticalAlignment = VerticalAlignment.Center
            };
            // Row 2 is the last of the three defined rows; adding a fourth line needs another
            // RowDefinition above, or it would fall into the last row.
            Grid.SetRow(textBlock, 2);
            Grid.SetColumn(textBlock, 0);
            sp.Children.Add(textBlock);

            // The whole three-row grid goes into one Viewbox, so all lines scale together rather
            // than each fitting on its own.
            viewbox.Child = sp;
            container.Children.Add(viewbox);
            Page.Children.Add(container);

            #endregion
        }

        /// <summary>
        /// Gives the same output as the non-BC branch of DrawBcDateLabel: BCFlag is never
        /// consulted, so the year is used as stored.
        /// </summary>
        private void DrawDateLabel(double XPos, double YPosFont, double YPos, double XPadding, double Width, double Height)
        {
            // Only year, month and day are copied, so any time part of DOB is dropped before
            // formatting.
            DateTime dtDate = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);

            #region "Property"

            double XPosDub = XPos;
            double YPosFontDub = YPosFont;
            double XPaddingDub = XPadding;

            BaseOffset = 0;

            ComputeScale(Width, Height);

            // Larger scale, as for the other labels.
            double FRate = ScaleX >= ScaleY ? ScaleX : ScaleY;

            SmallFontSize2 = (int)(BaseSize * FRate);
            CellFontSize = (int)(ValueBaseSize * FRate);

            #endregion
            #region "Draw"

            double Translate = ScaleHorizontal(XPosDub);
            double TranslateY = ScaleVertical(YPos);
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            container.Margin = new Thickness(Translate, TranslateY, YPosFontDub, XPaddingDub);
            container.Width = Width * WidthScale;
            container.Height = Height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Stretch = Stretch.Uniform;
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.VerticalAlignment = VerticalAlignment.Top;
            Grid content = new Grid()
            {
                Width = Width * WidthScale,
                Height = Height * HeightScale
            };
            content.RowDefinitions.Add(new RowDefinition());
            content.VerticalAlignment = VerticalAlignment.Top;

            TextBlock textBlock = new TextBlock();
            textBlock = new TextBlock
            {
                FontSize = CellFontSize,
                FontFamily = Fonts.TextFamily25,
                FontWeight = GetFontWeight(Fonts.TextStyle05),
                FontStyle = GetFontStyle(Fonts.TextStyle05),
                HorizontalAlignment = HorizontalAlignment.Center,
                Text = dtDate.ToString("dd MMM yyyy"),
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                TextAlignment = TextAlignment.Justify,
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetRow(textBlock, 0);
            Grid.SetColumn(textBlock, 0);
            content.Children.Add(textBlock);
            viewbox.Child = content;
            container.Children.Add(viewbox);
            Page.Children.Add(container);

            #endregion
        }

        /// <summary>
        /// Matches the non-BC branch of DrawBcDateTimeLabel. The full date and time are assembled,
        /// but only the hh:mm tt part reaches the page.
        /// </summary>
        private void DrawDateTimeLabel(double XPos, double YPosFont, double YPos, double XPadding, double Width, double Height)
        {
            // Combines the date from DOB with the clock fields from TOB; only the hour and minute
            // affect the printed text.
            DateTime dtDate = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day, GlobalFunction.ActiveSet.TOB.Hour, GlobalFunction.ActiveSet.TOB.Minute, GlobalFunction.ActiveSet.TOB.Second);

            #region "Property"

            double XPosDub = XPos;
            double YPosFontDub = YPosFont;
            double XPaddingDub = XPadding;

            BaseOffset = 0;

            ComputeScale(Width, Height);

            // Larger scale, so the time text matches the date label's size for equal arguments.
            double FRate = ScaleX >= ScaleY ? ScaleX : ScaleY;

            SmallFontSize2 = (int)(BaseSize * FRate);
            CellFontSize = (int)(ValueBaseSize * FRate);

            #endregion
            #region "Draw"

            double Translate = ScaleHorizontal(XPosDub);
            double TranslateY = ScaleVertical(YPos);
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            container.Margin = new Thickness(Translate, TranslateY, YPosFontDub, XPaddingDub);
            container.Width = Width * WidthScale;
            container.Height = Height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Stretch = Stretch.Uniform;
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.VerticalAlignment = VerticalAlignment.Top;
            Grid content = new Grid()
            {
                Width = Width * WidthScale,
                Height = Height * HeightScale
            };
            content.RowDefinitions.Add(new RowDefinition());
            content.VerticalAlignment = VerticalAlignment.Top;

            TextBlock textBlock = new TextBlock();
            // Shows the 12-hour time with the culture's AM/PM designator, without seconds.
            textBlock = new TextBlock
            {
                FontSize = CellFontSize,
                FontFamily = Fonts.TextFamily25,
                FontWeight = GetFontWeight(Fonts.TextStyle05),
                FontStyle = GetFontStyle(Fonts.TextStyle05),
                HorizontalAlignment = HorizontalAlignment.Center,
                Text = dtDate.ToString("hh:mm tt"),
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                TextAlignment = TextAlignment.Justify,
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetRow(textBlock, 0);
            Grid.SetColumn(textBlock, 0);
            content.Children.Add(textBlock);
            viewbox.Child = content;
            container.Children.Add(viewbox);
            Page.Children.Add(container);

            #endregion
        }

        /// <summary>
        /// Builds the same element tree, sizes and styles as DrawCityLabel, so for the same
        /// arguments both produce the same label and leave the shared font fields in the same
        /// state.
        /// </summary>
        private void DrawCityLabelAlt(double XPos, double YPosFont, double YPos, double XPadding, double Width, double Height)
        {
            string City = GlobalFunction.ActiveSet.City;

            #region "Property"

            double XPosDub = XPos;
            double YPosFontDub = YPosFont;
            double XPaddingDub = XPadding;

            BaseOffset = 0;

            ComputeScale(Width, Height);

            // Larger scale, matching DrawCityLabel exactly.
            double FRate = ScaleX >= ScaleY ? ScaleX : ScaleY;

            SmallFontSize2 = (int)(BaseSize * FRate);
            CellFontSize = (int)(ValueBaseSize * FRate);

            #endregion
            #region "Draw"

            double Translate = ScaleHorizontal(XPosDub);
            double TranslateY = ScaleVertical(YPos);

            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            container.Margin = new Thickness(Translate, TranslateY, YPosFontDub, XPaddingDub);
            container.Width = Width * WidthScale;
            container.Height = Height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Stretch = Stretch.Uniform;
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.VerticalAlignment = VerticalAlignment.Top;
            Grid content = new Grid()
            {
                Width = Width * WidthScale,
                Height = Height * HeightScale
            };
            content.RowDefinitions.Add(new RowDefinition());
            content.VerticalAlignment = VerticalAlignment.Top;

            TextBlock textBlock = new TextBlock();
            textBlock = new TextBlock
            {
                FontSize = CellFontSize,
                FontFamily = Fonts.TextFamily25,
                FontWeight = GetFontWeight(Fonts.TextStyle05),
                FontStyle = GetFontStyle(Fonts.TextStyle05),
                HorizontalAlignment = HorizontalAlignment.Center,
                Text = City,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                TextAlignment = TextAlignment.Justify,
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetRow(textBlock, 0);
            Grid.SetColumn(textBlock, 0);
            content.Children.Add(textBlock);
            viewbox.Child = content;
            container.Children.Add(viewbox);
            // Appended last, like every other element drawn here; its stacking depends only on
            // call order.
            Page.Children.Add(container);

            #endregion
        }

        #endregion
    }
}
