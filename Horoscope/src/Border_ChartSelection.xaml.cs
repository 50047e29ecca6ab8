/*
 * Runs a WPF panel where the user picks a chart border, previews it, edits where the chart sits
 * inside it, and saves or applies the choice. On load it applies fonts and theme colours, sets the
 * image folder and fills StyleList. Each selection passes through getChartStyleFilename, which
 * sends image borders to BorderDefault and frame designs to getChartSize. Both size InnerCanvas
 * from the four text boxes and call fillStyleCoordinates to draw the ChartDesign layout and sample
 * labels. SelectedBorder, ext, ChartStyle and DesignName are fields shared by all these calls,
 * while Save writes the inner box to BorderDesign and Apply passes the name to the enclosing
 * ChartStyleMaster.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Border_ChartSelection.xaml
    /// </summary>
    public sealed partial class Border_ChartSelection : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the named controls declared in the markup. Every other member
        /// here reads or writes those controls, so none of them can do useful work before the
        /// constructor has run.
        /// </summary>
        public Border_ChartSelection()
        {
            InitializeComponent();
        }

        /// <summary>The title label that shows the chosen style (chartstylemaster's name for TitleLabel).</summary>
        public Label aand
        {
            // Returns the same Label instance the panel shows, so text or styling set through this
            // property appears directly in the header. There is no setter, so the label itself
            // cannot be swapped out.
            get { return TitleLabel; }
        }

        public byte ViewMode;
        /// <summary>
        /// The folder GetFilenames scans for PNG previews and BorderDefault uses to build the
        /// border image path. UserControl_Loaded sets it to the same value as imgPath, so the two
        /// always point to one folder after loading.
        /// </summary>
        string directory;
        /// <summary>
        /// Scratch field for SQL text, shared by most methods. Each method assigns it right before
        /// running its query, so it only holds the query built most recently and carries nothing
        /// useful from one method to the next.
        /// </summary>
        string strQry;
        /// <summary>
        /// Gate read by StyleList_SelectionChanged. It starts false, so by default every change of
        /// the list selection reloads the preview.
        /// </summary>
        bool Selection = false;
        /// <summary>
        /// Name of the current border without a .png suffix. getChartStyleFilename sets it,
        /// BorderDefault loads the border image from it, and Save and Apply join it to ext to
        /// rebuild the full name.
        /// </summary>
        public string SelectedBorder;
        /// <summary>
        /// Image folder ending in a backslash. File names from Img- rows and from the ImgName
        /// column are appended to it directly, with no separator added in between.
        /// </summary>
        string imgPath;
        /// <summary>
        /// Holds ".png" while an image border is selected and an empty string while a frame design
        /// is selected, so SelectedBorder + ext gives back the same text the list tile carries in
        /// its Tag.
        /// </summary>
        string ext;
        /// <summary>
        /// Shape fields reused by all three drawing loops. Each use assigns a new instance first,
        /// so shapes already added to a canvas are not changed by later rows.
        /// </summary>
        Rectangle rect;
        Line line;
        Ellipse ell;
        Path path;
        /// <summary>
        /// Brush for the current border image. BorderDefault creates a new one on every image
        /// preview and assigns it to BorderCanvas.Background.
        /// </summary>
        ImageBrush backimgBrush;
        /// <summary>
        /// Together with DesignName, selects the ChartDesign rows for the inner chart layout in
        /// fillStyleCoordinates. drawCanvasBackground matches nested designs by ChartStyle and the
        /// nested design's own name instead.
        /// </summary>
        public string ChartStyle;
        public string DesignName;
        /// <summary>
        /// The label being built. The population methods create it and only then call putPopInPos,
        /// which positions whatever txt holds at that moment, so that call must come after txt has
        /// been assigned.
        /// </summary>
        TextBlock txt;
        /// <summary>
        /// Element name built for the current label from its population, house and population
        /// numbers.
        /// </summary>
        string txtName;


        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal; null becomes
        /// an empty string.
        /// </summary>
        static string SqlText(string value)
        {
            // For example, it's becomes it''s, which the database reads back as it's inside a
            // quoted literal. LIKE wildcards such as % and _ pass through unchanged.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Takes the first English font scheme with a selection flag of 1 or more, in ascending
        /// flag order, and applies it globally before restyling this panel's labels and buttons.
        /// </summary>
        internal void LoadFontSettings()
        {
            try
            {
                // Ordering by schselect puts the lowest qualifying flag first. For example, with
                // English schemes flagged 1 and 3, the scheme flagged 1 is taken.
                string strScheme = GlobalState.GetFirstDataValue("Select schname from fontmaster where schlang='English' and schselect>=1 order by schselect");
                // The chosen name is stored globally before the two scheme calls run.
                // ApplyFontSetting comes last, so this panel's labels and buttons get the font
                // values as they stand after those calls.
                GlobalState.FontSchemeName = strScheme;
                GlobalState.ApplyFontScheme();
                GlobalState.BuildControlFontScheme();
                ApplyFontSetting();
            }
            catch (Exception err) { MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Paints this panel from GlobalState.ThemeColors. It creates a separate SolidColorBrush
        /// for each property, so no two controls share a brush instance. It only reads the theme
        /// and changes nothing outside this control.
        /// </summary>
        void DefineColors()
        {
            // An exception is caught below and shown in a message box with this method's name,
            // taken from a new StackFrame. Colours set before the failure stay applied.
            try
            {
                this.Background = new SolidColorBrush(GlobalState.ThemeColors.ControlBackColor);
                // The header uses the font-bar colour pair, while the six caption labels below it
                // all use LabelTextColor for their text.
                this.TitleLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FontBarTextColor);
                this.TitleLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FontBarBackColor);
                this.AreaLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelTextColor);
                this.PositionLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelTextColor);
                this.XLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelTextColor);
                this.YLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelTextColor);
                this.WidthLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelTextColor);
                this.HeightLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelTextColor);

                // Each of the four inner-area boxes gets the same text-box foreground and
                // background pair, so typed coordinates stand out from the labels beside them.
                this.InnerXBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextBoxTextColor);
                this.InnerXBox.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBoxBackColor);
                this.InnerYBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextBoxTextColor);
                this.InnerYBox.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBoxBackColor);
                this.InnerWBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextBoxTextColor);
                this.InnerWBox.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBoxBackColor);
                this.InnerHBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextBoxTextColor);
                this.InnerHBox.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBoxBackColor);

                // Save, Apply and Style share one background colour and one text colour, each set
                // through its own brush.
                this.SaveButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
                this.ApplyButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
                this.StyleButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
                this.SaveButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonTextColor);
                this.ApplyButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonTextColor);
                this.StyleButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonTextColor);

                // The splitter takes the button colours rather than a colour of its own.
                this.Splitter.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
                this.Splitter.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonTextColor);

            }
            catch (Exception err) { MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Gives the title, the three buttons and the six caption labels the one global font family
        /// and size. The four inner-area text boxes are not touched and keep the font set in the
        /// markup.
        /// </summary>
        void ApplyFontSetting()
        {
            try
            {
                TitleLabel.FontFamily = GlobalState.ThemeColors.GlobalFont;
                TitleLabel.FontSize = GlobalState.ThemeColors.GlobalFontSize;
                SaveButton.FontFamily = GlobalState.ThemeColors.GlobalFont;
                SaveButton.FontSize = GlobalState.ThemeColors.GlobalFontSize;
                ApplyButton.FontFamily = GlobalState.ThemeColors.GlobalFont;
                ApplyButton.FontSize = GlobalState.ThemeColors.GlobalFontSize;
                StyleButton.FontFamily = GlobalState.ThemeColors.GlobalFont;
                StyleButton.FontSize = GlobalState.ThemeColors.GlobalFontSize;
                AreaLabel.FontFamily = GlobalState.ThemeColors.GlobalFont;
                AreaLabel.FontSize = GlobalState.ThemeColors.GlobalFontSize;
                PositionLabel.FontFamily = GlobalState.ThemeColors.GlobalFont;
                PositionLabel.FontSize = GlobalState.ThemeColors.GlobalFontSize;
                XLabel.FontFamily = GlobalState.ThemeColors.GlobalFont;
                XLabel.FontSize = GlobalState.ThemeColors.GlobalFontSize;
                YLabel.FontFamily = GlobalState.ThemeColors.GlobalFont;
                YLabel.FontSize = GlobalState.ThemeColors.GlobalFontSize;
                WidthLabel.FontFamily = GlobalState.ThemeColors.GlobalFont;
                WidthLabel.FontSize = GlobalState.ThemeColors.GlobalFontSize;
                HeightLabel.FontFamily = GlobalState.ThemeColors.GlobalFont;
                HeightLabel.FontSize = GlobalState.ThemeColors.GlobalFontSize;
            }
            catch (Exception err) { MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Fills the design list in a fixed order: the "None" image first, then the frame designs
        /// stored in the database, then every other image in the folder. Each entry is a Border
        /// whose Tag is what getChartStyleFilename later routes on: image entries keep their ".png"
        /// suffix and database designs have none.
        /// </summary>
        void GetFilenames()
        {
            // The list is rebuilt from scratch on every call. An exception anywhere stops the fill
            // part way, leaving only the tiles added up to that point, and the preview refresh at
            // the end is skipped.
            try
            {
                // Clearing first keeps a second call from adding duplicate tiles.
                StyleList.Items.Clear();
                // Only an exact "None.png" matches here, which puts it at the top of the list.
                string[] addresses = System.IO.Directory.GetFiles(directory, "None.png");
                // img carries the file name of the current PNG out of each loop pass. It is reset
                // before the second scan.
                string img = "";
                foreach (string s in addresses)
                {
                    // The file name is the last part of the full path returned by GetFiles.
                    String[] splits = s.Split('\\');
                    img = splits[splits.Length - 1];
                    // Each tile stacks a 150 x 150 preview above a caption, with a margin of 5 on
                    // every side.
                    StackPanel sp = new StackPanel();
                    sp.Orientation = Orientation.Vertical;
                    sp.Margin = new Thickness(5, 5, 5, 5);
                    Canvas cvs = new Canvas();
                    cvs.Width = 150;
                    cvs.Height = 150;
                    ImageBrush ib = new ImageBrush();
                    // The image is loaded from the full path GetFiles returned, while the tile
                    // keeps only the bare file name.
                    ib.ImageSource = new BitmapImage(new System.Uri(s));
                    cvs.Background = ib;
                    sp.Children.Add(cvs);

                    Label l = new Label();
                    // The caption drops the .png suffix, so a file None.png is shown as None while
                    // its Tag still reads None.png.
                    l.Content = img.Replace(".png", "");
                    l.HorizontalAlignment = HorizontalAlignment.Center;
                    l.FontSize = 18;
                    l.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelTextColor);
                    sp.Children.Add(l);

                    Border brd = new Border();
                    // The Tag keeps the .png suffix. getChartStyleFilename later routes on that
                    // suffix, so this tile opens the image-border preview.
                    brd.Tag = img;
                    brd.BorderThickness = new Thickness(1, 1, 1, 1);
                    brd.Background = Brushes.White;
                    brd.Child = sp;
                    StyleList.Items.Add(brd);
                }

                // Designs whose names begin with "Circle-" are left out of the list.
                strQry = "Select distinct DesignName from FrameDesign where DesignName not like 'Circle-%' order by DesignName";
                // DISTINCT keeps one tile per design, even though each design has one FrameDesign
                // row for every shape it contains.
                DataTable dt = DallaRa.DBModule.GetDataTable(strQry, "ChartMaster", false);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    StackPanel sp = new StackPanel();
                    sp.Orientation = Orientation.Vertical;
                    sp.Margin = new Thickness(5, 5, 5, 5);
                    // Each database design is previewed as a live 150 x 150 chart captioned with
                    // its design name, not as an image.
                    LeoChart chart = new LeoChart();
                    // The preview chart is sized and styled before its caption is set. The caption
                    // is the design name, which the label below repeats.
                    chart.SetDesignWidth(150);
                    chart.SetDesignHeight(150);
                    chart.SetColorScheme(GlobalState.DisplayColorScheme);
                    chart.SetTransitFlag(1);
                    chart.ChartVariant = 0;
                    chart.ReloadFontSettings();
                    chart.SetCaption(dt.Rows[i]["DesignName"].ToString());
                    sp.Children.Add(chart);

                    Label l = new Label();
                    l.Content = dt.Rows[i]["DesignName"].ToString();
                    l.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    l.FontSize = 18;
                    l.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelTextColor);
                    sp.Children.Add(l);
                    Border brd = new Border();
                    // The Tag is the bare design name with no suffix, so selecting this tile
                    // routes to the frame-design preview.
                    brd.Tag = dt.Rows[i]["DesignName"].ToString();
                    brd.BorderThickness = new Thickness(1, 1, 1, 1);
                    brd.Background = Brushes.White;
                    brd.Child = sp;
                    StyleList.Items.Add(brd);
                }


                // This second scan matches every PNG in the folder, None.png included, which is
                // why the filter below is needed to avoid a second None tile.
                addresses = System.IO.Directory.GetFiles(directory, "*.png");
                img = "";
                // For each remaining PNG a tile is built exactly as for None.png: image canvas,
                // caption without suffix, and the file name as Tag.
                foreach (string s in addresses)
                {
                    String[] splits = s.Split('\\');
                    img = splits[splits.Length - 1];
                    // "None" and "Circle-" files are skipped here; "None.png" was already added at
                    // the top.
                    if (img.StartsWith("None") == false && img.StartsWith("Circle-") == false)
                    {
                        StackPanel sp = new StackPanel();
                        sp.Orientation = Orientation.Vertical;
                        sp.Margin = new Thickness(5, 5, 5, 5);
                        Canvas cvs = new Canvas();
                        cvs.Width = 150;
                        cvs.Height = 150;
                        ImageBrush ib = new ImageBrush();
                        ib.ImageSource = new BitmapImage(new System.Uri(s));
                        cvs.Background = ib;
                        sp.Children.Add(cvs);

                        Label l = new Label();
                        l.Content = img.Replace(".png", "");
                        l.HorizontalAlignment = HorizontalAlignment.Center;
                        l.FontSize = 18;
                        l.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelTextColor);
                        sp.Children.Add(l);

                        Border brd = new Border();
                        brd.Tag = img;
                        brd.BorderThickness = new Thickness(1, 1, 1, 1);
                        brd.Background = Brushes.White;
                        brd.Child = sp;
                        StyleList.Items.Add(brd);
                    }
                }
                // Refreshes the preview for whatever SelectedBorder holds when the list is built.
                getChartStyleFilename(SelectedBorder);
            }
            catch (Exception err) { System.Windows.MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Previews an image border: reads the stored inner-area box and border size for this name,
        /// clears the drawn frame shapes, paints the image as the border background, then positions
        /// the inner chart area and draws the chart into it.
        /// </summary>
        void BorderDefault(string img)
        {
            // The name is matched with LIKE, so % or _ inside a name act as wildcards. When
            // several rows match, only the first one is read.
            strQry = "select * from BorderDesign where BorderName like '" + SqlText(img) + "'";
            DataTable tmpdt = new DataTable();
            tmpdt = DallaRa.DBModule.GetDataTable(strQry, "ChartMaster", false);
            // With no stored row the text boxes keep their earlier values, and those values still
            // place the inner area below.
            if (tmpdt.Rows.Count > 0)
            {
                // The stored inner box goes into the text boxes first, because the lines further
                // down read the boxes rather than the row. Typed values and stored values
                // therefore travel the same path.
                InnerXBox.Text = Convert.ToString(tmpdt.Rows[0]["InnerX"].ToString());
                InnerYBox.Text = Convert.ToString(tmpdt.Rows[0]["InnerY"].ToString());
                InnerWBox.Text = Convert.ToString(tmpdt.Rows[0]["InnerW"].ToString());
                InnerHBox.Text = Convert.ToString(tmpdt.Rows[0]["InnerH"].ToString());
                // BorderW and BorderH size both canvases, so the frame layer covers the same area
                // as the border image. Both values must convert to Int32.
                BorderCanvas.Width = Convert.ToInt32(tmpdt.Rows[0]["BorderW"]);
                BorderCanvas.Height = Convert.ToInt32(tmpdt.Rows[0]["BorderH"]);
                FrameCanvas.Width = Convert.ToInt32(tmpdt.Rows[0]["BorderW"]);
                FrameCanvas.Height = Convert.ToInt32(tmpdt.Rows[0]["BorderH"]);
            }
            // Removes every child that is not a Canvas, so the nested InnerCanvas stays while
            // frame shapes from an earlier design are dropped. The index restarts after each
            // removal because RemoveAt shifts the later children down.
            for (int i = 0; i < FrameCanvas.Children.Count; i++)
            {
                // For example, with children Line, Canvas, Rect: the Line is removed and the scan
                // restarts, the Canvas is skipped, then the Rect is removed and the scan restarts
                // again, leaving only the Canvas.
                if (FrameCanvas.Children[i].GetType() != typeof(Canvas))
                {
                    FrameCanvas.Children.RemoveAt(i);
                    // Setting the index to -1 lets the loop's increment bring it back to 0.
                    i = -1;
                }
            }
            // Clearing the frame background removes the white base or frame image that a previous
            // frame-design preview left on FrameCanvas.
            FrameCanvas.Background = null;
            backimgBrush = new ImageBrush();
            // The background is loaded from SelectedBorder, not from the img argument, so both
            // must name the same file.
            backimgBrush.ImageSource = new BitmapImage(new System.Uri(directory + "\\" + SelectedBorder + ".png"));
            // The border image is painted on BorderCanvas, not on FrameCanvas, so the frame layer
            // stays transparent above it.
            BorderCanvas.Background = backimgBrush;
            // The text boxes are parsed as whole numbers; a blank or non-numeric entry throws, and
            // no handler in this method catches it.
            InnerCanvas.Width = Convert.ToInt32(InnerWBox.Text);
            InnerCanvas.Height = Convert.ToInt32(InnerHBox.Text);
            Canvas.SetLeft(InnerCanvas, Convert.ToInt32(InnerXBox.Text));
            Canvas.SetTop(InnerCanvas, Convert.ToInt32(InnerYBox.Text));
            // The chart layout is drawn last. It scales to the same boxes that were just used to
            // size and place InnerCanvas, so the layout and the canvas agree.
            fillStyleCoordinates();
        }

        /// <summary>
        /// Maps a stored colour key to the matching theme colour. Any other key, including an empty
        /// one, gives black.
        /// </summary>
        Brush findBrush(string strColor)
        {
            // Black is the fallback, so any unmatched key returns it. The comparison is exact and
            // case-sensitive, and each call creates a new brush. For example, "ChartFillColor2"
            // gives the theme's second fill colour, while "chartfillcolor2" gives black.
            Brush brush = new SolidColorBrush(Colors.Black);
            if (strColor == "ChartLineColor1")
            {
                brush = new SolidColorBrush(GlobalState.ThemeColors.ChartLineColor1);
            }
            else if (strColor == "ChartLineColor2")
            {
                brush = new SolidColorBrush(GlobalState.ThemeColors.ChartLineColor2);
            }
            else if (strColor == "ChartLineColor3")
            {
                brush = new SolidColorBrush(GlobalState.ThemeColors.ChartLineColor3);
            }
            else if (strColor == "ChartLineColor4")
            {
                brush = new SolidColorBrush(GlobalState.ThemeColors.ChartLineColor4);
            }
            else if (strColor == "ChartLineColor5")
            {
                brush = new SolidColorBrush(GlobalState.ThemeColors.ChartLineColor5);
            }
            else if (strColor == "ChartFillColor1")
            {
                brush = new SolidColorBrush(GlobalState.ThemeColors.ChartFillColor1);
            }
            else if (strColor == "ChartFillColor2")
            {
                brush = new SolidColorBrush(GlobalState.ThemeColors.ChartFillColor2);
            }
            else if (strColor == "ChartFillColor3")
            {
                brush = new SolidColorBrush(GlobalState.ThemeColors.ChartFillColor3);
            }
            else if (strColor == "ChartFillColor4")
            {
                brush = new SolidColorBrush(GlobalState.ThemeColors.ChartFillColor4);
            }
            else if (strColor == "ChartBackColor")
            {
                brush = new SolidColorBrush(GlobalState.ThemeColors.ChartBackColor);
            }
            return brush;
        }

        /// <summary>
        /// Draws the chart layout for ChartStyle and DesignName into InnerCanvas. Stored
        /// coordinates are scaled to the inner-area size typed in the boxes.
        /// </summary>
        void fillStyleCoordinates()
        {
            // An exception, such as a row value that will not convert to a number, is caught
            // below. Shapes added before it stay on InnerCanvas.
            try
            {
                // GridLeft and GridTop stay 0 in this method, so the offsets added below have no
                // effect here.
                double dH = 1, dW = 1, dZoom = 1, GridLeft = 0, GridTop = 0;
                string[] splitted;
                string[] strChartSize = new string[5];
                // Style and design are matched with LIKE after escaping. Rows come back in
                // ObjectSeq order, so later rows are added on top of earlier ones on the canvas.
                strChartSize[0] = "Select * from ChartDesign where chartStyle like '";
                strChartSize[1] = SqlText(ChartStyle);
                strChartSize[2] = "' and DesignName like '";
                strChartSize[3] = SqlText(DesignName);
                strChartSize[4] = "' order by ObjectSeq";
                strQry = String.Concat(strChartSize);
                DataTable dt = DallaRa.DBModule.GetDataTable(strQry, "ChartMaster", false);
                if (dt.Rows.Count > 0)
                {
                    double x = Convert.ToDouble(dt.Rows[0]["ChartX"]);
                    double y = Convert.ToDouble(dt.Rows[0]["ChartY"]);
                    // ChartW and ChartH are read from the first row only and act as the reference
                    // size the stored coordinates were drawn at. Because the division below is on
                    // doubles, a stored 0 gives an infinite scale rather than an exception.
                    double zW = Convert.ToDouble(dt.Rows[0]["ChartW"]);
                    double zH = Convert.ToDouble(dt.Rows[0]["ChartH"]);
                    // The horizontal and vertical scales are kept separate. For example, an inner
                    // width of 200 over a stored ChartW of 400 gives dW = 0.5, and an inner height
                    // of 300 over a ChartH of 400 gives dH = 0.75.
                    dW = Convert.ToDouble(InnerWBox.Text) / zW;
                    dH = Convert.ToDouble(InnerHBox.Text) / zH;
                    // dZoom is the smaller of the two scales (0.5 in the example above). It sizes
                    // the planet labels so text does not overflow the tighter direction.
                    dZoom = dW;
                    if (dW > dH)
                    {
                        dZoom = dH;
                    }
                    // Cleared only when the design has rows. With no rows, the shapes from the
                    // previous design remain.
                    InnerCanvas.Children.Clear();
                    // These values are recalculated for every row, so nothing carries over from
                    // one shape to the next.
                    double X1 = 0;
                    double X2 = 0;
                    double Y1 = 0;
                    double Y2 = 0;
                    double lineWidth = 0;
                    double lineHeight = 0;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // For example, a stored X1 of 100 at dW = 0.5 lands at 50, and a stored Y1
                        // of 40 at dH = 0.75 lands at 30.
                        X1 = (Convert.ToDouble(dt.Rows[i]["X1"]) + GridLeft) * dW;
                        X2 = (Convert.ToDouble(dt.Rows[i]["X2"]) + GridLeft) * dW;
                        Y1 = (Convert.ToDouble(dt.Rows[i]["Y1"]) + GridTop) * dH;
                        Y2 = (Convert.ToDouble(dt.Rows[i]["Y2"]) + GridTop) * dH;
                        // Sizes come from the absolute difference, so a shape stored with its end
                        // points reversed still gets a positive width and height.
                        lineWidth = Math.Abs(Convert.ToDouble(dt.Rows[i]["X2"]) - Convert.ToDouble(dt.Rows[i]["X1"])) * dW;
                        lineHeight = Math.Abs(Convert.ToDouble(dt.Rows[i]["Y2"]) - Convert.ToDouble(dt.Rows[i]["Y1"])) * dH;
                        // Shapes are chosen by an exact, case-sensitive ObjectName. A line keeps
                        // its scaled end points as they are, because a Line draws between them in
                        // either order.
                        if (dt.Rows[i]["ObjectName"].ToString() == "line")
                        {
                            line = new System.Windows.Shapes.Line();
                            // Names join the kind and the sequence, so a line with ObjectSeq 3 is
                            // named line3. The joined text has to stay a valid WPF element name,
                            // or the assignment throws and lands in the catch.
                            line.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            // For every shape except "Poly", the Polygon column holds a rotation
                            // angle in degrees.
                            line.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            // LineColor holds a theme key, not a colour value, and findBrush turns
                            // it into a brush.
                            line.Stroke = findBrush(dt.Rows[i]["LineColor"].ToString());
                            // Stroke widths here are not multiplied by the zoom, unlike the frame
                            // shapes drawn in the other fillStyleCoordinates overload.
                            line.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString());
                            // The LineStyle text is handed to GlobalState.GetDashArray, which
                            // supplies the dash pattern for the stroke.
                            line.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            line.X1 = X1;
                            line.Y1 = Y1;
                            line.X2 = X2;
                            line.Y2 = Y2;
                            InnerCanvas.Children.Add(line);
                        }
                        else if (dt.Rows[i]["ObjectName"].ToString() == "Rect")
                        {
                            // For example, scaled X1 = 80 and X2 = 20 give a left edge of 20 and a
                            // width of 60.
                            rect = new System.Windows.Shapes.Rectangle();
                            rect.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            // The top-left corner is the smaller coordinate on each axis, which
                            // pairs with the absolute width and height computed above.
                            if (X1 < X2)
                            {
                                Canvas.SetLeft(rect, X1);
                            }
                            else
                            {
                                Canvas.SetLeft(rect, X2);
                            }
                            if (Y1 < Y2)
                            {
                                Canvas.SetTop(rect, Y1);
                            }
                            else
                            {
                                Canvas.SetTop(rect, Y2);
                            }
                            // The rotation is a LayoutTransform, so the rotated bounds take part
                            // in layout rather than only in rendering.
                            rect.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            rect.Stroke = findBrush(dt.Rows[i]["LineColor"].ToString());
                            rect.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString());
                            rect.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            rect.Width = lineWidth;
                            rect.Height = lineHeight;
                            InnerCanvas.Children.Add(rect);
                        }
                        else if (dt.Rows[i]["ObjectName"].ToString() == "FRect")
                        {
                            // An FRect is built like a Rect, with a fill added.
                            rect = new System.Windows.Shapes.Rectangle();
                            rect.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            // Filled shapes use the same colour key for fill and stroke.
                            rect.Fill = findBrush(dt.Rows[i]["LineColor"].ToString());
                            if (X1 < X2)
                            {
                                Canvas.SetLeft(rect, X1);
                            }
                            else
                            {
                                Canvas.SetLeft(rect, X2);
                            }
                            if (Y1 < Y2)
                            {
                                Canvas.SetTop(rect, Y1);
                            }
                            else
                            {
                                Canvas.SetTop(rect, Y2);
                            }
                            rect.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            rect.Stroke = findBrush(dt.Rows[i]["LineColor"].ToString());
                            rect.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString());
                            rect.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            rect.Width = lineWidth;
                            rect.Height = lineHeight;
                            InnerCanvas.Children.Add(rect);
                        }
                        else if (dt.Rows[i]["ObjectName"].ToString() == "Circle")
                        {
                            // For example, a scaled X extent of 40 and Y extent of 60 give a 40 x
                            // 40 circle, placed at the smaller X and the smaller Y.
                            ell = new System.Windows.Shapes.Ellipse();
                            ell.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            if (X1 < X2)
                            {
                                Canvas.SetLeft(ell, X1);
                            }
                            else
                            {
                                Canvas.SetLeft(ell, X2);
                            }
                            if (Y1 < Y2)
                            {
                                Canvas.SetTop(ell, Y1);
                            }
                            else
                            {
                                Canvas.SetTop(ell, Y2);
                            }
                            ell.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            ell.Stroke = findBrush(dt.Rows[i]["LineColor"].ToString());
                            ell.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString());
                            ell.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            // A circle uses its horizontal extent for both width and height, so
                            // the Y values only affect its top position.
                            ell.Width = lineWidth;
                            ell.Height = lineWidth;
                            InnerCanvas.Children.Add(ell);
                        }
                        else if (dt.Rows[i]["ObjectName"].ToString() == "FCircle")
                        {
                            // An FCircle is a Circle with the same key used for its fill.
                            ell = new System.Windows.Shapes.Ellipse();
                            ell.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            ell.Fill = findBrush(dt.Rows[i]["LineColor"].ToString());
                            if (X1 < X2)
                            {
                                Canvas.SetLeft(ell, X1);
                            }
                            else
                            {
                                Canvas.SetLeft(ell, X2);
                            }
                            if (Y1 < Y2)
                            {
                                Canvas.SetTop(ell, Y1);
                            }
                            else
                            {
                                Canvas.SetTop(ell, Y2);
                            }
                            ell.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            ell.Stroke = findBrush(dt.Rows[i]["LineColor"].ToString());
                            ell.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString());
                            ell.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            ell.Width = lineWidth;
                            ell.Height = lineWidth;
                            InnerCanvas.Children.Add(ell);
                        }
                        else if (dt.Rows[i]["ObjectName"].ToString() == "Oval")
                        {
                            // An Oval differs from a Circle only in taking the vertical extent for
                            // its height, so a 40 by 60 box gives a 40 x 60 ellipse.
                            ell = new System.Windows.Shapes.Ellipse();
                            ell.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            if (X1 < X2)
                            {
                                Canvas.SetLeft(ell, X1);
                            }
                            else
                            {
                                Canvas.SetLeft(ell, X2);
                            }
                            if (Y1 < Y2)
                            {
                                Canvas.SetTop(ell, Y1);
                            }
                            else
                            {
                                Canvas.SetTop(ell, Y2);
                            }
                            ell.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            ell.Stroke = findBrush(dt.Rows[i]["LineColor"].ToString());
                            ell.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString());
                            ell.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            ell.Width = lineWidth;
                            ell.Height = lineHeight;
                            InnerCanvas.Children.Add(ell);
                        }
                        else if (dt.Rows[i]["ObjectName"].ToString() == "FOval")
                        {
                            // An FOval is an Oval with a fill.
                            ell = new System.Windows.Shapes.Ellipse();
                            ell.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            ell.Fill = findBrush(dt.Rows[i]["LineColor"].ToString());
                            if (X1 < X2)
                            {
                                Canvas.SetLeft(ell, X1);
                            }
                            else
                            {
                                Canvas.SetLeft(ell, X2);
                            }
                            if (Y1 < Y2)
                            {
                                Canvas.SetTop(ell, Y1);
                            }
                            else
                            {
                                Canvas.SetTop(ell, Y2);
                            }
                            ell.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            ell.Stroke = findBrush(dt.Rows[i]["LineColor"].ToString());
                            ell.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString());
                            ell.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            ell.Width = lineWidth;
                            ell.Height = lineHeight;
                            InnerCanvas.Children.Add(ell);
                        }
                        else if (dt.Rows[i]["ObjectName"].ToString() == "Poly")
                        {
                            // For "Poly", Polygon holds four comma-separated numbers: the two
                            // Bezier control points as x1,y1,x2,y2. X1/Y1 and X2/Y2 are the
                            // curve's end points. Fewer than four values throws.
                            double polyx1 = 0, polyx2 = 0, polyy1 = 0, polyy2 = 0;
                            string polygrp = dt.Rows[i]["Polygon"].ToString();
                            splitted = polygrp.Split(',');
                            // For example, a Polygon value of 10,20,30,40 at dW = 0.5 and dH =
                            // 0.75 gives control points (5, 15) and (15, 30). The string order is
                            // x1, y1, x2, y2, so indexes 0 and 2 hold the x values.
                            polyx1 = (Convert.ToDouble(splitted[0]) + GridLeft) * dW;
                            polyx2 = (Convert.ToDouble(splitted[2]) + GridLeft) * dW;
                            polyy1 = (Convert.ToDouble(splitted[1]) + GridTop) * dH;
                            polyy2 = (Convert.ToDouble(splitted[3]) + GridTop) * dH;
                            // Poly rows get no rotation, because their Polygon column holds points
                            // instead of an angle.
                            path = new System.Windows.Shapes.Path();
                            path.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            PathFigure pf = new PathFigure();
                            pf.StartPoint = new Point(Convert.ToDouble(X1), Convert.ToDouble(Y1));
                            BezierSegment b = new BezierSegment();
                            b.Point1 = new Point(polyx1, polyy1);
                            b.Point2 = new Point(polyx2, polyy2);
                            b.Point3 = new Point(Convert.ToDouble(X2), Convert.ToDouble(Y2));
                            pf.Segments.Add(b);
                            PathGeometry pg = new PathGeometry();
                            pg.Figures.Add(pf);
                            path.Stroke = findBrush(dt.Rows[i]["LineColor"].ToString());
                            path.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString());
                            path.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            path.Data = pg;
                            InnerCanvas.Children.Add(path);
                        }
                        else if (dt.Rows[i]["ObjectName"].ToString().StartsWith("Img-") == true)
                        {
                            // The file name is the object name with Img- removed, joined to
                            // imgPath. Replace drops every occurrence of Img-, not only the
                            // leading one.
                            ImageBrush ib = new ImageBrush();
                            ib.ImageSource = new BitmapImage(new System.Uri(imgPath + dt.Rows[i]["ObjectName"].ToString().Replace("Img-", "")));
                            // The image becomes InnerCanvas's background. This method does not
                            // clear that background elsewhere, so an image set for an earlier
                            // design stays until a later Img- row replaces it, and
                            // CreatePopulationOnChartSelection checks it.
                            InnerCanvas.Background = ib;
                        }
                        else
                        {
                            // Any other object name is treated as the name of a nested design and
                            // is drawn into its own sub-canvas at X1,Y1.
                            drawCanvasBackground(dt.Rows[i]["ObjectName"].ToString(), X1, Y1, X2, Y2);
                        }
                    }
                    // Planet labels are placed with the population named on the first row only.
                    CreatePopulationOnChartSelection(dZoom, dW, dH, dt.Rows[0]["PopulationName"].ToString(), GridLeft, GridTop);
                }
            }
            catch (Exception err) { MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Draws a nested design into a new sub-canvas placed at X1,Y1. X2 and Y2 are used as the
        /// sub-canvas width and height, not as an end point.
        /// </summary>
        void drawCanvasBackground(string strDesignName, double X1, double Y1, double X2, double Y2)
        {
            // An exception, such as a row value that will not convert, is caught below. In that
            // case the sub-canvas and its labels are not added.
            try
            {
                // The sub-canvas is created before the query so that it can be added even when the
                // design has no rows.
                Canvas cvsInner = new Canvas();
                string[] splitted;
                string[] strChartSize = new string[5];
                // DesignName is matched first and ChartStyle second. ObjectSeq order decides the
                // stacking, as it does in the outer design.
                strChartSize[0] = "Select * from ChartDesign where DesignName like '";
                strChartSize[1] = SqlText(strDesignName);
                strChartSize[2] = "' and ChartStyle like '";
                strChartSize[3] = SqlText(ChartStyle);
                strChartSize[4] = "' order by ObjectSeq";
                strQry = String.Concat(strChartSize);
                DataTable dt = DallaRa.DBModule.GetDataTable(strQry, "ChartMaster", false);
                double dH = 1, dW = 1, dZoom = 1;
                if (dt.Rows.Count > 0)
                {
                    // For example, an X2 of 120 with a stored ChartW of 240 gives dW = 0.5.
                    dW = X2 / Convert.ToDouble(dt.Rows[0]["ChartW"]);
                    // For example, a Y2 of 90 over a stored ChartH of 180 gives dH = 0.5.
                    dH = Y2 / Convert.ToDouble(dt.Rows[0]["ChartH"]);
                    cvsInner.Width = Math.Abs(X2);
                    cvsInner.Height = Math.Abs(Y2);
                    // The sub-canvas's top-left corner is X1,Y1 in InnerCanvas coordinates, which
                    // the caller has already scaled.
                    Canvas.SetTop(cvsInner, Y1);
                    Canvas.SetLeft(cvsInner, X1);
                    // dZoom is not used for drawing shapes here; it is only passed on to size the
                    // labels.
                    dZoom = dW;
                    if (dW > dH)
                    {
                        dZoom = dH;
                    }
                    double lineX1 = 0;
                    double lineX2 = 0;
                    double lineY1 = 0;
                    double lineY2 = 0;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Stored coordinates are converted to whole numbers before scaling, unlike
                        // the outer design, which keeps fractions.
                        lineX1 = Convert.ToInt32(dt.Rows[i]["X1"]) * dW;
                        // For example, a stored X2 of 12.6 held as a number becomes 13, and at dW
                        // = 0.5 it lands at 6.5.
                        lineX2 = Convert.ToInt32(dt.Rows[i]["X2"]) * dW;
                        lineY1 = Convert.ToInt32(dt.Rows[i]["Y1"]) * dH;
                        lineY2 = Convert.ToInt32(dt.Rows[i]["Y2"]) * dH;
                        // The shape branches follow those of the outer design, but each extent
                        // comes from the scaled, rounded end points rather than from the stored
                        // values.
                        if (dt.Rows[i]["ObjectName"].ToString() == "line")
                        {
                            line = new System.Windows.Shapes.Line();
                            line.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            // As in the outer design, Polygon is a rotation angle here, except for
                            // "Poly" rows.
                            line.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            line.Stroke = findBrush(dt.Rows[i]["LineColor"].ToString());
                            // Stroke widths are used as stored, with no scaling, just as in the
                            // outer design.
                            line.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString());
                            line.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            line.X1 = lineX1;
                            line.Y1 = lineY1;
                            line.X2 = lineX2;
                            line.Y2 = lineY2;
                            cvsInner.Children.Add(line);
                        }
                        else if (dt.Rows[i]["ObjectName"].ToString() == "Rect")
                        {
                            rect = new System.Windows.Shapes.Rectangle();
                            rect.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            if (lineX1 < lineX2)
                            {
                                Canvas.SetLeft(rect, lineX1);
                            }
                            else
                            {
                                Canvas.SetLeft(rect, lineX2);
                            }
                            if (lineY1 < lineY2)
                            {
                                Canvas.SetTop(rect, lineY1);
                            }
                            else
                            {
                                Canvas.SetTop(rect, lineY2);
                            }
                            rect.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            rect.Stroke = findBrush(dt.Rows[i]["LineColor"].ToString());
                            rect.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString());
                            rect.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            // For example, rounded ends of 10 and 30 at dW = 0.5 give 5 and 15, so
                            // the width is 10.
                            rect.Width = Math.Abs(lineX2 - lineX1);
                            rect.Height = Math.Abs(lineY2 - lineY1);
                            cvsInner.Children.Add(rect);
                        }
                        else if (dt.Rows[i]["ObjectName"].ToString() == "FRect")
                        {
                            rect = new System.Windows.Shapes.Rectangle();
                            rect.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            rect.Fill = findBrush(dt.Rows[i]["LineColor"].ToString());
                            if (lineX1 < lineX2)
                            {
                                Canvas.SetLeft(rect, lineX1);
                            }
                            else
                            {
                                Canvas.SetLeft(rect, lineX2);
                            }
                            if (lineY1 < lineY2)
                            {
                                Canvas.SetTop(rect, lineY1);
                            }
                            else
                            {
                                Canvas.SetTop(rect, lineY2);
                            }
                            rect.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            rect.Stroke = findBrush(dt.Rows[i]["LineColor"].ToString());
                            rect.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString());
                            rect.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            rect.Width = Math.Abs(lineX2 - lineX1);
                            rect.Height = Math.Abs(lineY2 - lineY1);
                            cvsInner.Children.Add(rect);
                        }
                        else if (dt.Rows[i]["ObjectName"].ToString() == "Circle")
                        {
                            ell = new System.Windows.Shapes.Ellipse();
                            ell.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            if (lineX1 < lineX2)
                            {
                                Canvas.SetLeft(ell, lineX1);
                            }
                            else
                            {
                                Canvas.SetLeft(ell, lineX2);
                            }
                            if (lineY1 < lineY2)
                            {
                                Canvas.SetTop(ell, lineY1);
                            }
                            else
                            {
                                Canvas.SetTop(ell, lineY2);
                            }
                            ell.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            ell.Stroke = findBrush(dt.Rows[i]["LineColor"].ToString());
                            ell.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString());
                            ell.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            // Circles take their horizontal extent for both dimensions.
                            ell.Width = Math.Abs(lineX2 - lineX1);
                            ell.Height = Math.Abs(lineX2 - lineX1);
                            cvsInner.Children.Add(ell);
                        }
                        else if (dt.Rows[i]["ObjectName"].ToString() == "FCircle")
                        {
                            ell = new System.Windows.Shapes.Ellipse();
                            ell.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            ell.Fill = findBrush(dt.Rows[i]["LineColor"].ToString());
                            if (lineX1 < lineX2)
                            {
                                Canvas.SetLeft(ell, lineX1);
                            }
                            else
                            {
                                Canvas.SetLeft(ell, lineX2);
                            }
                            if (lineY1 < lineY2)
                            {
                                Canvas.SetTop(ell, lineY1);
                            }
                            else
                            {
                                Canvas.SetTop(ell, lineY2);
                            }
                            ell.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            ell.Stroke = findBrush(dt.Rows[i]["LineColor"].ToString());
                            ell.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString());
                            ell.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            ell.Width = Math.Abs(lineX2 - lineX1);
                            ell.Height = Math.Abs(lineX2 - lineX1);
                            cvsInner.Children.Add(ell);
                        }
                        else if (dt.Rows[i]["ObjectName"].ToString() == "Oval")
                        {
                            ell = new System.Windows.Shapes.Ellipse();
                            ell.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            if (lineX1 < lineX2)
                            {
                                Canvas.SetLeft(ell, lineX1);
                            }
                            else
                            {
                                Canvas.SetLeft(ell, lineX2);
                            }
                            if (lineY1 < lineY2)
                            {
                                Canvas.SetTop(ell, lineY1);
                            }
                            else
                            {
                                Canvas.SetTop(ell, lineY2);
                            }
                            ell.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            ell.Stroke = findBrush(dt.Rows[i]["LineColor"].ToString());
                            ell.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString());
                            ell.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            // An Oval keeps separate width and height, unlike a Circle.
                            ell.Width = Math.Abs(lineX2 - lineX1);
                            ell.Height = Math.Abs(lineY2 - lineY1);
                            cvsInner.Children.Add(ell);
                        }
                        else if (dt.Rows[i]["ObjectName"].ToString() == "FOval")
                        {
                            ell = new System.Windows.Shapes.Ellipse();
                            ell.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            ell.Fill = findBrush(dt.Rows[i]["LineColor"].ToString());
                            if (lineX1 < lineX2)
                            {
                                Canvas.SetLeft(ell, lineX1);
                            }
                            else
                            {
                                Canvas.SetLeft(ell, lineX2);
                            }
                            if (lineY1 < lineY2)
                            {
                                Canvas.SetTop(ell, lineY1);
                            }
                            else
                            {
                                Canvas.SetTop(ell, lineY2);
                            }
                            ell.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            ell.Stroke = findBrush(dt.Rows[i]["LineColor"].ToString());
                            ell.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString());
                            ell.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            ell.Width = Math.Abs(lineX2 - lineX1);
                            ell.Height = Math.Abs(lineY2 - lineY1);
                            cvsInner.Children.Add(ell);
                        }
                        else if (dt.Rows[i]["ObjectName"].ToString() == "Poly")
                        {
                            // Control points are parsed as doubles and scaled without rounding,
                            // while the end points above were rounded before scaling.
                            double polyx1 = 0, polyx2 = 0, polyy1 = 0, polyy2 = 0;
                            string polygrp = dt.Rows[i]["Polygon"].ToString();
                            splitted = polygrp.Split(',');
                            polyx1 = (Convert.ToDouble(splitted[0])) * dW;
                            polyx2 = (Convert.ToDouble(splitted[2])) * dW;
                            polyy1 = (Convert.ToDouble(splitted[1])) * dH;
                            polyy2 = (Convert.ToDouble(splitted[3])) * dH;
                            path = new System.Windows.Shapes.Path();
                            path.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            PathFigure x = new PathFigure();
                            x.StartPoint = new Point(Convert.ToDouble(lineX1), Convert.ToDouble(lineY1));
                            BezierSegment b = new BezierSegment();
                            b.Point1 = new Point(polyx1, polyy1);
                            b.Point2 = new Point(polyx2, polyy2);
                            b.Point3 = new Point(Convert.ToDouble(lineX2), Convert.ToDouble(lineY2));
                            x.Segments.Add(b);
                            PathGeometry pg = new PathGeometry();
                            pg.Figures.Add(x);
                            path.Stroke = findBrush(dt.Rows[i]["LineColor"].ToString());
                            path.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString());
                            path.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            path.Data = pg;
                            cvsInner.Children.Add(path);
                        }
                        else if (dt.Rows[i]["ObjectName"].ToString().StartsWith("Img-") == true)
                        {
                            // Img- rows set the sub-canvas background. This loop has no fallback
                            // branch, so rows with any other name are skipped and nesting goes
                            // only one level deep.
                            ImageBrush ib = new ImageBrush();
                            ib.ImageSource = new BitmapImage(new System.Uri(imgPath + dt.Rows[i]["ObjectName"].ToString().Replace("Img-", "")));
                            cvsInner.Background = ib;
                        }

                    }
                }
                // The sub-canvas is added even when the design has no rows, leaving an empty
                // canvas in the preview.
                InnerCanvas.Children.Add(cvsInner);
                // Labels are drawn only when the nested design exists, using its first row's
                // population.
                if (dt.Rows.Count > 0)
                {
                    // DrawGridInChartSelection receives X1, Y1, X2, Y2 as its X, Y, X1, Y1 and
                    // sizes its label canvas from their differences.
                    DrawGridInChartSelection(dZoom, dW, dH, dt.Rows[0]["PopulationName"].ToString(), X1, Y1, X2, Y2);
                }
            }
            catch (Exception err) { MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Positions the current txt block at stored coordinates scaled by dW/dH. A zero or NaN
        /// stored width leaves the text auto-sized and centred. Otherwise the stored alignment
        /// applies, with anything other than "Left" or "Right" meaning centre, inside a scaled
        /// fixed width; the height is fixed only when the stored height is positive.
        /// </summary>
        void putPopInPos(int X, int Y, string strAlign, double fontSize, int mode, double gridX, double gridY, double dW, double dH, double popWidth, double popHeight)
        {
            // For example, a stored width of 0 leaves Width unset, so the block sizes itself to
            // its text.
            if (popWidth == 0 || double.IsNaN(popWidth))
            {
                txt.TextAlignment = TextAlignment.Center;
            }
            else
            {
                // The alignment check is exact and case-sensitive, so "left" falls through to
                // centre.
                if (strAlign == "Left")
                {
                    txt.TextAlignment = TextAlignment.Left;
                }
                else if (strAlign == "Right")
                {
                    txt.TextAlignment = TextAlignment.Right;
                }
                else
                {
                    txt.TextAlignment = TextAlignment.Center;
                }
                // For example, a stored width of 40 at dW = 0.5 gives a block 20 wide.
                txt.Width = popWidth * dW;
                // A height of zero, a negative height or NaN fails this test and leaves Height
                // unset, so the block takes the height of its text.
                if (popHeight > 0)
                {
                    txt.Height = popHeight * dH;
                }
            }
            // The position depends only on X, Y and the two scales. For example, X = 100 at dW =
            // 0.5 and Y = 60 at dH = 0.75 place the block at left 50, top 45.
            Canvas.SetTop(txt, Y * dH);
            Canvas.SetLeft(txt, X * dW);
        }

        /// <summary>
        /// Adds a sample label for each stored planet position of the population directly onto
        /// InnerCanvas.
        /// </summary>
        void CreatePopulationOnChartSelection(double dZoom, double dW, double dH, string strPopulation, double GridLeft, double GridTop)
        {
            // An exception on any row stops the loop and is caught below. Labels added before that
            // row stay on the canvas.
            try
            {
                // An inner-area background image zeroes the grid offsets; they are 0 from the
                // caller in any case.
                if (InnerCanvas.Background != null)
                {
                    GridLeft = 0;
                    GridTop = 0;
                }
                // Only rows with LanguageCode 0 and Population 1 are drawn.
                string strPopSelect = "Select * from ChartPopMaster where PopulationName like '" + SqlText(strPopulation) + "' and LanguageCode=0 and Population=1";
                DataTable dtPopulation = DallaRa.DBModule.GetDataTable(strPopSelect, "ChartMaster", false);
                // With no matching rows, the inner area gets no labels.
                if (dtPopulation.Rows.Count > 0)
                {
                    for (int i = 0; i < dtPopulation.Rows.Count; i++)
                    {
                        // The font size is scaled by the smaller of the two scales. For example, a
                        // stored FontSize of 20 at a dZoom of 0.5 gives 10.
                        double size = (Convert.ToDouble(dtPopulation.Rows[i]["FontSize"]) / 10) * dZoom;
                        // The Population and HouseNo values may carry word prefixes, which are
                        // stripped before parsing; a remainder that is not a number throws.
                        int popNo = Convert.ToInt32(dtPopulation.Rows[i]["Population"].ToString().Replace("Population", ""));
                        int hNo = Convert.ToInt32(dtPopulation.Rows[i]["HouseNo"].ToString().Replace("House", ""));
                        // This builds names like "Pop_1_3_2". WPF element names must be valid
                        // identifiers, so these parts must stay numeric.
                        txtName = "Pop_" + popNo + "_" + hNo + "_" + Convert.ToInt32(dtPopulation.Rows[i]["PopulationNo"]);
                        // A new block is made for every row, and txt is reassigned so that
                        // putPopInPos works on this block.
                        txt = new TextBlock();
                        txt.Name = txtName;
                        // Alignment starts out centred here, and putPopInPos changes it only when
                        // the row has a usable width.
                        txt.HorizontalAlignment = HorizontalAlignment.Center;
                        txt.VerticalAlignment = VerticalAlignment.Center;
                        txt.TextAlignment = TextAlignment.Center;
                        // The font is requested by family name. WPF substitutes another font if
                        // that family is not installed.
                        txt.FontFamily = new FontFamily("LeoPalmEng01");
                        // Every position shows the same fixed sample text in the chart symbol
                        // font, so the preview shows placement and size only.
                        txt.Text = "Su";
                        // This is the size the text is drawn at: the stored FontSize times dZoom,
                        // without the division by ten applied to size above.
                        txt.FontSize = Convert.ToDouble(dtPopulation.Rows[i]["FontSize"]) * dZoom;
                        // The stored angle is converted to a whole number before rotating, so an
                        // angle of 12.6 turns the label by 13 degrees.
                        txt.LayoutTransform = new RotateTransform(Convert.ToInt32(dtPopulation.Rows[i]["Angle"]));
                        // X and Y are passed as whole numbers, while Width and Height are passed
                        // as doubles so the zero and NaN checks in putPopInPos can act on them.
                        putPopInPos(Convert.ToInt32(dtPopulation.Rows[i]["X"]), Convert.ToInt32(dtPopulation.Rows[i]["Y"]), dtPopulation.Rows[i]["Align"].ToString(), size, 2, GridLeft, GridTop, dW, dH, Convert.ToDouble(dtPopulation.Rows[i]["Width"]), Convert.ToDouble(dtPopulation.Rows[i]["Height"]));
                        // Labels go straight onto InnerCanvas, so their coordinates count from the
                        // inner area's top-left corner.
                        InnerCanvas.Children.Add(txt);
                    }
                }
            }
            catch (Exception err) { MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Does the same as CreatePopulationOnChartSelection, but puts the labels in a sub-canvas
        /// spanning X,Y to X1,Y1. The label offsets are therefore relative to that nested area.
        /// </summary>
        void DrawGridInChartSelection(double dZoom, double dW, double dH, string strPopulation, double X, double Y, double X1, double Y1)
        {
            try
            {
                // For example, X = 20 and X1 = 120 give a width of 100, in whichever order the two
                // arrive.
                Canvas cvspop = new Canvas();
                cvspop.Width = Math.Abs(X1 - X);
                cvspop.Height = Math.Abs(Y1 - Y);
                Canvas.SetLeft(cvspop, X);
                Canvas.SetTop(cvspop, Y);
                // Uses the same population filter as CreatePopulationOnChartSelection.
                string strPopSelect = "Select * from ChartPopMaster where PopulationName like '" + SqlText(strPopulation) + "' and LanguageCode=0 and Population=1";
                DataTable dtPopulation = DallaRa.DBModule.GetDataTable(strPopSelect, "ChartMaster", false);
                if (dtPopulation.Rows.Count > 0)
                {
                    for (int i = 0; i < dtPopulation.Rows.Count; i++)
                    {
                        double size = (Convert.ToDouble(dtPopulation.Rows[i]["FontSize"]) / 10) * dZoom;
                        int popNo = Convert.ToInt32(dtPopulation.Rows[i]["Population"].ToString().Replace("Population", ""));
                        int hNo = Convert.ToInt32(dtPopulation.Rows[i]["HouseNo"].ToString().Replace("House", ""));
                        txtName = "Pop_" + popNo + "_" + hNo + "_" + Convert.ToInt32(dtPopulation.Rows[i]["PopulationNo"]);
                        txt = new TextBlock();
                        txt.Name = txtName;
                        txt.HorizontalAlignment = HorizontalAlignment.Center;
                        txt.VerticalAlignment = VerticalAlignment.Center;
                        txt.TextAlignment = TextAlignment.Center;
                        txt.FontFamily = new FontFamily("LeoPalmEng01");
                        txt.Text = "Su";
                        txt.FontSize = Convert.ToDouble(dtPopulation.Rows[i]["FontSize"]) * dZoom;
                        txt.LayoutTransform = new RotateTransform(Convert.ToInt32(dtPopulation.Rows[i]["Angle"]));
                        putPopInPos(Convert.ToInt32(dtPopulation.Rows[i]["X"]), Convert.ToInt32(dtPopulation.Rows[i]["Y"]), dtPopulation.Rows[i]["Align"].ToString(), size, 2, 0, 0, dW, dH, Convert.ToDouble(dtPopulation.Rows[i]["Width"]), Convert.ToDouble(dtPopulation.Rows[i]["Height"]));
                        // Labels go onto the sub-canvas, so their positions count from the
                        // sub-canvas's top-left corner rather than the inner area's.
                        cvspop.Children.Add(txt);
                    }
                }
                // The sub-canvas is added even when no population rows match.
                InnerCanvas.Children.Add(cvspop);
            }
            catch (Exception err) { MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Previews a database frame design: reads the stored inner-area box, draws the frame to
        /// the border size, then lays out the chart inside.
        /// </summary>
        void getChartSize(string strDesign)
        {
            // An exception, including one from a blank or non-numeric box, is caught below. The
            // preview may then be left with a new frame but an old chart layout.
            try
            {
                // The inner box for a frame design is read from BorderDesign under the design's
                // name, the same table Save writes to.
                strQry = "select * from BorderDesign where BorderName like '" + SqlText(strDesign) + "'";
                DataTable tmpdt = new DataTable();
                tmpdt = DallaRa.DBModule.GetDataTable(strQry, "ChartMaster", false);
                // Without a stored row, the boxes and BorderCanvas keep their earlier values, and
                // those values still drive the layout below.
                if (tmpdt.Rows.Count > 0)
                {
                    InnerXBox.Text = Convert.ToString(tmpdt.Rows[0]["InnerX"].ToString());
                    InnerYBox.Text = Convert.ToString(tmpdt.Rows[0]["InnerY"].ToString());
                    InnerWBox.Text = Convert.ToString(tmpdt.Rows[0]["InnerW"].ToString());
                    InnerHBox.Text = Convert.ToString(tmpdt.Rows[0]["InnerH"].ToString());
                    // Unlike BorderDefault, only BorderCanvas is sized here. The frame drawing
                    // then gives FrameCanvas the same width and height.
                    BorderCanvas.Width = Convert.ToInt32(tmpdt.Rows[0]["BorderW"]);
                    BorderCanvas.Height = Convert.ToInt32(tmpdt.Rows[0]["BorderH"]);
                }
                // The frame must be drawn at the border size before the inner area is positioned
                // and filled.
                fillStyleCoordinates(strDesign, BorderCanvas.Width, BorderCanvas.Height);
                // The boxes are parsed only after the frame is drawn, so a blank box throws after
                // the new frame is already in place.
                InnerCanvas.Width = Convert.ToInt32(InnerWBox.Text);
                InnerCanvas.Height = Convert.ToInt32(InnerHBox.Text);
                Canvas.SetLeft(InnerCanvas, Convert.ToInt32(InnerXBox.Text));
                Canvas.SetTop(InnerCanvas, Convert.ToInt32(InnerYBox.Text));
                // The ChartDesign layout is drawn last, scaled to the same box values that just
                // sized InnerCanvas.
                fillStyleCoordinates();
            }
            catch (Exception err) { MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Draws the frame shapes of a FrameDesign scaled to sbWidth x sbHeight. For example, a
        /// FrameW of 500 drawn at 250 gives dW = 0.5.
        /// </summary>
        void fillStyleCoordinates(string strDesign, double sbWidth, double sbHeight)
        {
            // An exception on any row is caught below. Frame shapes added before that row stay on
            // FrameCanvas.
            try
            {
                // Only this design's FrameDesign rows are read, in ObjectSeq order, so later
                // shapes are drawn on top.
                strQry = "Select * from FrameDesign where DesignName like '" + SqlText(strDesign) + "' order by ObjectSeq";
                DataTable tmpdt = DallaRa.DBModule.GetDataTable(strQry, "ChartMaster", false);
                double dH = 1, dW = 1, dZoom = 1;
                // With no rows, nothing is cleared or drawn, and the previous frame stays in
                // place.
                if (tmpdt.Rows.Count > 0)
                {
                    // FrameX and FrameY from the first row offset the frame canvas, and FrameW and
                    // FrameH give the reference size the stored coordinates were drawn at.
                    double x = Convert.ToDouble(tmpdt.Rows[0]["FrameX"]);
                    double y = Convert.ToDouble(tmpdt.Rows[0]["FrameY"]);
                    double z = Convert.ToDouble(tmpdt.Rows[0]["FrameW"]);
                    double a = Convert.ToDouble(tmpdt.Rows[0]["FrameH"]);
                    dW = sbWidth / z;
                    // For example, a FrameH of 400 drawn at a height of 250 gives dH = 0.625.
                    dH = sbHeight / a;
                    // dZoom takes the smaller of the two scales and is used here only for stroke
                    // widths.
                    dZoom = dW;
                    if (dW > dH)
                    {
                        dZoom = dH;
                    }
                    // Only children that are not Canvas are removed, so InnerCanvas survives. The
                    // index restarts because removal shifts the children.
                    for (int i = 0; i < FrameCanvas.Children.Count; i++)
                    {
                        if (FrameCanvas.Children[i].GetType() != typeof(Canvas))
                        {
                            FrameCanvas.Children.RemoveAt(i);
                            i = -1;
                        }
                    }
                    FrameCanvas.Background = null;
                    // Gives the frame a white base; an "Img-" row below replaces it with an image.
                    FrameCanvas.Background = Brushes.White;
                    // The frame canvas is offset by the first row's FrameX/FrameY within the
                    // border canvas.
                    Canvas.SetTop(FrameCanvas, y);
                    Canvas.SetLeft(FrameCanvas, x);
                    // The frame canvas takes the requested size exactly, so its shapes fill the
                    // border area.
                    FrameCanvas.Width = sbWidth;
                    FrameCanvas.Height = sbHeight;
                    double X1 = 0;
                    double X2 = 0;
                    double Y1 = 0;
                    double Y2 = 0;
                    double lineWidth = 0;
                    double lineHeight = 0;
                    for (int i = 0; i < tmpdt.Rows.Count; i++)
                    {
                        // Unlike the chart layout, frame coordinates are scaled with no grid
                        // offset added.
                        X1 = Convert.ToDouble(tmpdt.Rows[i]["X1"]) * dW;
                        X2 = Convert.ToDouble(tmpdt.Rows[i]["X2"]) * dW;
                        Y1 = Convert.ToDouble(tmpdt.Rows[i]["Y1"]) * dH;
                        Y2 = Convert.ToDouble(tmpdt.Rows[i]["Y2"]) * dH;
                        lineWidth = Math.Abs(Convert.ToDouble(tmpdt.Rows[i]["X2"]) - Convert.ToDouble(tmpdt.Rows[i]["X1"])) * dW;
                        lineHeight = Math.Abs(Convert.ToDouble(tmpdt.Rows[i]["Y2"]) - Convert.ToDouble(tmpdt.Rows[i]["Y1"])) * dH;
                        // Frame shapes get no rotation, and the Polygon column is read only for
                        // Poly rows.
                        if (tmpdt.Rows[i]["ObjectName"].ToString() == "line")
                        {
                            line = new System.Windows.Shapes.Line();
                            line.Name = tmpdt.Rows[i]["ObjectName"].ToString() + tmpdt.Rows[i]["ObjectSeq"].ToString();
                            line.Stroke = findBrush(tmpdt.Rows[i]["LineColor"].ToString());
                            // Frame stroke widths scale with dZoom so lines thin out along with
                            // the frame.
                            line.StrokeThickness = Convert.ToDouble(tmpdt.Rows[i]["LineWidth"].ToString()) * dZoom;
                            line.StrokeDashArray = GlobalState.GetDashArray(tmpdt.Rows[i]["LineStyle"].ToString());
                            line.X1 = X1;
                            line.Y1 = Y1;
                            line.X2 = X2;
                            line.Y2 = Y2;
                            FrameCanvas.Children.Add(line);
                        }
                        else if (tmpdt.Rows[i]["ObjectName"].ToString() == "Rect")
                        {
                            rect = new System.Windows.Shapes.Rectangle();
                            rect.Name = tmpdt.Rows[i]["ObjectName"].ToString() + tmpdt.Rows[i]["ObjectSeq"].ToString();
                            // For example, a scaled Y1 of 90 and Y2 of 30 put the top at 30 with a
                            // height of 60. The X axis works the same way.
                            if (X1 < X2)
                            {
                                Canvas.SetLeft(rect, X1);
                            }
                            else
                            {
                                Canvas.SetLeft(rect, X2);
                            }
                            if (Y1 < Y2)
                            {
                                Canvas.SetTop(rect, Y1);
                            }
                            else
                            {
                                Canvas.SetTop(rect, Y2);
                            }
                            rect.Stroke = findBrush(tmpdt.Rows[i]["LineColor"].ToString());
                            rect.StrokeThickness = Convert.ToDouble(tmpdt.Rows[i]["LineWidth"].ToString()) * dZoom;
                            rect.StrokeDashArray = GlobalState.GetDashArray(tmpdt.Rows[i]["LineStyle"].ToString());
                            rect.Width = lineWidth;
                            rect.Height = lineHeight;
                            FrameCanvas.Children.Add(rect);
                        }
                        else if (tmpdt.Rows[i]["ObjectName"].ToString() == "FRect")
                        {
                            rect = new System.Windows.Shapes.Rectangle();
                            rect.Name = tmpdt.Rows[i]["ObjectName"].ToString() + tmpdt.Rows[i]["ObjectSeq"].ToString();
                            rect.Fill = findBrush(tmpdt.Rows[i]["LineColor"].ToString());
                            if (X1 < X2)
                            {
                                Canvas.SetLeft(rect, X1);
                            }
                            else
                            {
                                Canvas.SetLeft(rect, X2);
                            }
                            if (Y1 < Y2)
                            {
                                Canvas.SetTop(rect, Y1);
                            }
                            else
                            {
                                Canvas.SetTop(rect, Y2);
                            }
                            rect.Stroke = findBrush(tmpdt.Rows[i]["LineColor"].ToString());
                            rect.StrokeThickness = Convert.ToDouble(tmpdt.Rows[i]["LineWidth"].ToString()) * dZoom;
                            rect.StrokeDashArray = GlobalState.GetDashArray(tmpdt.Rows[i]["LineStyle"].ToString());
                            rect.Width = lineWidth;
                            rect.Height = lineHeight;
                            FrameCanvas.Children.Add(rect);
                        }
                        else if (tmpdt.Rows[i]["ObjectName"].ToString() == "Circle")
                        {
                            ell = new System.Windows.Shapes.Ellipse();
                            ell.Name = tmpdt.Rows[i]["ObjectName"].ToString() + tmpdt.Rows[i]["ObjectSeq"].ToString();
                            if (X1 < X2)
                            {
                                Canvas.SetLeft(ell, X1);
                            }
                            else
                            {
                                Canvas.SetLeft(ell, X2);
                            }
                            if (Y1 < Y2)
                            {
                                Canvas.SetTop(ell, Y1);
                            }
                            else
                            {
                                Canvas.SetTop(ell, Y2);
                            }
                            ell.Stroke = findBrush(tmpdt.Rows[i]["LineColor"].ToString());
                            ell.StrokeThickness = Convert.ToDouble(tmpdt.Rows[i]["LineWidth"].ToString()) * dZoom;
                            ell.StrokeDashArray = GlobalState.GetDashArray(tmpdt.Rows[i]["LineStyle"].ToString());
                            ell.Width = lineWidth;
                            // Circles use the horizontal extent for both dimensions.
                            ell.Height = lineWidth;
                            FrameCanvas.Children.Add(ell);
                        }
                        else if (tmpdt.Rows[i]["ObjectName"].ToString() == "FCircle")
                        {
                            ell = new System.Windows.Shapes.Ellipse();
                            ell.Name = tmpdt.Rows[i]["ObjectName"].ToString() + tmpdt.Rows[i]["ObjectSeq"].ToString();
                            ell.Fill = findBrush(tmpdt.Rows[i]["LineColor"].ToString());
                            if (X1 < X2)
                            {
                                Canvas.SetLeft(ell, X1);
                            }
                            else
                            {
                                Canvas.SetLeft(ell, X2);
                            }
                            if (Y1 < Y2)
                            {
                                Canvas.SetTop(ell, Y1);
                            }
                            else
                            {
                                Canvas.SetTop(ell, Y2);
                            }
                            ell.Stroke = findBrush(tmpdt.Rows[i]["LineColor"].ToString());
                            ell.StrokeThickness = Convert.ToDouble(tmpdt.Rows[i]["LineWidth"].ToString()) * dZoom;
                            ell.StrokeDashArray = GlobalState.GetDashArray(tmpdt.Rows[i]["LineStyle"].ToString());
                            ell.Width = lineWidth;
                            ell.Height = lineWidth;
                            FrameCanvas.Children.Add(ell);
                        }
                        else if (tmpdt.Rows[i]["ObjectName"].ToString() == "Oval")
                        {
                            ell = new System.Windows.Shapes.Ellipse();
                            ell.Name = tmpdt.Rows[i]["ObjectName"].ToString() + tmpdt.Rows[i]["ObjectSeq"].ToString();
                            if (X1 < X2)
                            {
                                Canvas.SetLeft(ell, X1);
                            }
                            else
                            {
                                Canvas.SetLeft(ell, X2);
                            }
                            if (Y1 < Y2)
                            {
                                Canvas.SetTop(ell, Y1);
                            }
                            else
                            {
                                Canvas.SetTop(ell, Y2);
                            }
                            ell.Stroke = findBrush(tmpdt.Rows[i]["LineColor"].ToString());
                            ell.StrokeThickness = Convert.ToDouble(tmpdt.Rows[i]["LineWidth"].ToString()) * dZoom;
                            ell.StrokeDashArray = GlobalState.GetDashArray(tmpdt.Rows[i]["LineStyle"].ToString());
                            ell.Width = lineWidth;
                            ell.Height = lineHeight;
                            FrameCanvas.Children.Add(ell);
                        }
                        else if (tmpdt.Rows[i]["ObjectName"].ToString() == "FOval")
                        {
                            ell = new System.Windows.Shapes.Ellipse();
                            ell.Name = tmpdt.Rows[i]["ObjectName"].ToString() + tmpdt.Rows[i]["ObjectSeq"].ToString();
                            ell.Fill = findBrush(tmpdt.Rows[i]["LineColor"].ToString());
                            if (X1 < X2)
                            {
                                Canvas.SetLeft(ell, X1);
                            }
                            else
                            {
                                Canvas.SetLeft(ell, X2);
                            }
                            if (Y1 < Y2)
                            {
                                Canvas.SetTop(ell, Y1);
                            }
                            else
                            {
                                Canvas.SetTop(ell, Y2);
                            }
                            ell.Stroke = findBrush(tmpdt.Rows[i]["LineColor"].ToString());
                            ell.StrokeThickness = Convert.ToDouble(tmpdt.Rows[i]["LineWidth"].ToString()) * dZoom;
                            ell.StrokeDashArray = GlobalState.GetDashArray(tmpdt.Rows[i]["LineStyle"].ToString());
                            ell.Width = lineWidth;
                            ell.Height = lineHeight;
                            FrameCanvas.Children.Add(ell);
                        }
                        else if (tmpdt.Rows[i]["ObjectName"].ToString() == "Poly")
                        {
                            double polyx1 = 0, polyx2 = 0, polyy1 = 0, polyy2 = 0;
                            string polygrp = tmpdt.Rows[i]["Polygon"].ToString();
                            // The four Polygon values are Bezier control points x1,y1,x2,y2,
                            // scaled without offsets.
                            string[] splitted = polygrp.Split(',');
                            polyx1 = Convert.ToDouble(splitted[0]) * dW;
                            polyx2 = Convert.ToDouble(splitted[2]) * dW;
                            polyy1 = Convert.ToDouble(splitted[1]) * dH;
                            polyy2 = Convert.ToDouble(splitted[3]) * dH;
                            path = new System.Windows.Shapes.Path();
                            path.Name = tmpdt.Rows[i]["ObjectName"].ToString() + tmpdt.Rows[i]["ObjectSeq"].ToString();
                            PathFigure pf = new PathFigure();
                            pf.StartPoint = new Point(Convert.ToDouble(X1), Convert.ToDouble(Y1));
                            BezierSegment b = new BezierSegment();
                            b.Point1 = new Point(polyx1, polyy1);
                            b.Point2 = new Point(polyx2, polyy2);
                            b.Point3 = new Point(Convert.ToDouble(X2), Convert.ToDouble(Y2));
                            pf.Segments.Add(b);
                            PathGeometry pg = new PathGeometry();
                            pg.Figures.Add(pf);
                            path.Stroke = findBrush(tmpdt.Rows[i]["LineColor"].ToString());
                            path.StrokeThickness = Convert.ToDouble(tmpdt.Rows[i]["LineWidth"].ToString()) * dZoom;
                            path.StrokeDashArray = GlobalState.GetDashArray(tmpdt.Rows[i]["LineStyle"].ToString());
                            path.Data = pg;
                            FrameCanvas.Children.Add(path);
                        }
                        else if (tmpdt.Rows[i]["ObjectName"].ToString().StartsWith("Img-") == true)
                        {
                            ImageBrush frameBrush = new ImageBrush();
                            // Frame images take their file name from the ImgName column, whereas
                            // the chart layout takes it from ObjectName.
                            frameBrush.ImageSource = new BitmapImage(new System.Uri(imgPath + tmpdt.Rows[i]["ImgName"].ToString()));
                            FrameCanvas.Background = frameBrush;
                        }
                    }
                }
            }
            catch (Exception err) { MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Routes on the suffix: a ".png" name is an image border, and anything else is a database
        /// frame design. ext records which kind it is, so Save and Apply can rebuild the full name
        /// as SelectedBorder + ext.
        /// </summary>
        void getChartStyleFilename(string strItem)
        {
            // The suffix check is case-sensitive, so a name ending in .PNG takes the frame route.
            // strItem must not be null, since EndsWith is called on it.
            if (strItem.EndsWith(".png"))
            {
                // Replace drops every .png in the name, not only the one at the end.
                SelectedBorder = strItem.Replace(".png", "");
                ext = ".png";
                // ext is set before the preview is drawn, so Save and Apply see the same route as
                // the one just drawn.
                BorderDefault(SelectedBorder);
                return;
            }
            // Any name without the suffix is used as it stands, including a tile's Tag or Save's
            // rebuild when ext is empty.
            SelectedBorder = strItem;
            ext = "";
            // getChartSize draws the frame shapes and then the chart layout. No border image is
            // loaded on this route.
            getChartSize(SelectedBorder);
        }

        /// <summary>
        /// Loading runs in a set order: fonts, then colours, then folder paths, then the list.
        /// GetFilenames needs directory and imgPath to be set before it runs.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                LoadFontSettings();
                DefineColors();
                // The path ends with a backslash, so the file names appended later need no
                // separator.
                imgPath = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartImage\\";
                directory = imgPath;
                // ext starts empty until a selection sets it.
                ext = "";
                // Clears shapes other than Canvas before the first list fill, keeping InnerCanvas.
                for (int i = 0; i < FrameCanvas.Children.Count; i++)
                {
                    if (FrameCanvas.Children[i].GetType() != typeof(Canvas))
                    {
                        FrameCanvas.Children.RemoveAt(i);
                        i = -1;
                    }
                }
                // Filling the list also previews SelectedBorder with whatever value it holds at
                // this point.
                GetFilenames();
            }
            catch (Exception err) { MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Reloads the preview for the newly selected tile. A null selection, such as when the list
        /// is cleared, does nothing.
        /// </summary>
        private void StyleList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // While Selection is true, list changes do not reload the preview.
            if (!Selection && StyleList.SelectedItem != null)
            {
                try
                {
                    // Every item is a Border built by GetFilenames, so the cast holds. Its Tag
                    // carries the name and, for image borders, the .png suffix.
                    Border brd = (Border)StyleList.SelectedItem;
                    getChartStyleFilename(brd.Tag.ToString());
                }
                catch (Exception err) { MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
            }
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // All four boxes must be filled; an entry that is not a whole number still throws
                // in the parsing below and lands in the catch.
                if (InnerXBox.Text == "" || InnerYBox.Text == "" || InnerWBox.Text == "" || InnerHBox.Text == "")
                {
                    // Empty boxes stop the save before the confirmation dialog appears.
                    MessageBox.Show("Null value does not accepted.");
                    return;
                }
                else if (MessageBox.Show("Save this coordinates for this Border Design?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The border name is matched with LIKE, so an existing row is updated rather
                    // than a duplicate being inserted.
                    strQry = "Select Count(*) from BorderDesign where BorderName Like '" + SqlText(SelectedBorder) + "'";
                    // The count is converted to Int32. Zero leads to an insert, and any count
                    // above zero leads to an update.
                    int k = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(strQry, "ChartMaster", false));
                    if (k == 0)
                    {
                        // Ten parameter names and ten values are built side by side and paired by
                        // index.
                        string[] exec = new string[10];
                        object[] param = new object[10];
                        for (int i = 0; i < exec.Length; i++)
                        {
                            // For example, index 0 gives @p1 and index 9 gives @p10.
                            exec[i] = "@p" + (i + 1);
                        }
                        strQry = "Insert into BorderDesign(BorderName,BorderW,BorderH,InnerX,InnerY,InnerW,InnerH,SelectedFlag,ChartStyle,Extension) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10)";
                        param[0] = SelectedBorder;
                        // New rows get a fixed 250 x 250 border size, matching the default preview
                        // canvas size in the markup.
                        param[1] = Convert.ToInt32(250);
                        param[2] = Convert.ToInt32(250);
                        // The four inner values are parsed here, so an entry such as 12.5 throws
                        // before anything is written.
                        param[3] = Convert.ToInt32(InnerXBox.Text);
                        param[4] = Convert.ToInt32(InnerYBox.Text);
                        param[5] = Convert.ToInt32(InnerWBox.Text);
                        param[6] = Convert.ToInt32(InnerHBox.Text);
                        param[7] = 0;
                        // New borders are saved as unselected and available to every chart style.
                        param[8] = "All";
                        // Extension stores ext, so the row records whether the border is an image
                        // or a frame design.
                        param[9] = ext;
                        DallaRa.DBModule.GetExecuteNonQuery(strQry, exec, param, "ChartMaster", false);
                    }
                    else if (k > 0)
                    {
                        // Only the four inner values change. BorderW, BorderH, SelectedFlag,
                        // ChartStyle and Extension keep what the row already had, and every row
                        // matching the LIKE pattern is updated.
                        strQry = "Update BorderDesign set InnerX=" + Convert.ToInt32(InnerXBox.Text) + ",InnerY=" + Convert.ToInt32(InnerYBox.Text) + ",InnerW=" + Convert.ToInt32(InnerWBox.Text) + ",InnerH=" + Convert.ToInt32(InnerHBox.Text) + " where BorderName like '" + SqlText(SelectedBorder) + "'";
                        DallaRa.DBModule.GetExecuteNonQuery(strQry, "ChartMaster", false);
                    }
                    // The extension is added back so the reload takes the same image or frame path
                    // as before.
                    getChartStyleFilename(SelectedBorder + ext);
                }
            }
            catch (Exception err) { MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Returns to the chart-style view of the enclosing ChartStyleMaster without applying a
        /// border.
        /// </summary>
        private void StyleButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ChartStyleMaster _chartmaster;
                // The enclosing ChartStyleMaster is found from this control, so the panel must sit
                // inside one for the calls below to work.
                _chartmaster = ArrayHelpers.FindAncestor<ChartStyleMaster>(this);
                // The selection panel is collapsed, not merely hidden, so it takes no layout space
                // while the style view shows.
                _chartmaster.SelectionPanel.Visibility = Visibility.Collapsed;
                _chartmaster.scvChartStyle.Visibility = Visibility.Visible;
            }
            catch (Exception err) { MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Hands the chosen border to the enclosing ChartStyleMaster. The name carries ".png" for
        /// image borders and nothing for database designs, and the owner is told to redraw.
        /// </summary>
        private void ApplyButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ChartStyleMaster _chartmaster;
                // The owner is found the same way as for the Style button, and the view switch
                // back to the style list is the same.
                _chartmaster = ArrayHelpers.FindAncestor<ChartStyleMaster>(this);
                _chartmaster.SelectionPanel.Visibility = Visibility.Collapsed;
                _chartmaster.scvChartStyle.Visibility = Visibility.Visible;
                // For example, an image border Gold with ext .png is handed over as Gold.png,
                // while a frame design keeps its bare name.
                _chartmaster.strBorderName = SelectedBorder + ext;
                _chartmaster.strExtension = ext;
                // The owner is told only after both fields are set, so it sees the new name and
                // extension together.
                _chartmaster.CallWhenBorderChange();

            }
            catch (Exception err) { MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
    }
}
