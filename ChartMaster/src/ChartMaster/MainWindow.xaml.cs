/*
 * Runs a WPF editor in which the user draws lines, rectangles, circles, ovals, Bézier curves and
 * background images on DrawingCanvas, keeps each object as a row of the in-memory table _dt1, and
 * saves or loads those rows as chart designs in ChartDesign or as frame designs in FrameDesign
 * through DBModule. The mouse handlers show a preview by replacing a named child of the canvas,
 * then commit the shape to _dt1 and the object list. Most later edits change _dt1 and call
 * DrawGridObjectList, which clears the canvas and rebuilds the shapes from the rows. Rows whose
 * ObjectName names another stored design are drawn as scaled nested canvases, and FrameImage and
 * DrawFrame scale a saved design to the current size and add population text from ChartPopMaster.
 * The field _Flag is set around changes the code makes to combo boxes, so their SelectionChanged
 * handlers return early, and MainWindow_Loaded must run first because it loads the colour scheme,
 * fills the lists and creates _dt1.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using DallaRa;
using Microsoft.Win32;

namespace ChartMaster
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Pointer position at mouse-down; together with _Y1Inp it becomes the first corner or
        /// start point of the shape being drawn and the X1/Y1 of its row.
        /// </summary>
        private int _X1Inp;

        /// <summary>
        /// Latest pointer position during a drag; together with _Y2Inp it becomes the opposite
        /// corner or end point of the shape and the X2/Y2 of its row.
        /// </summary>
        private int _X2Inp;

        private int _Y1Inp;

        private int _Y2Inp;

        /// <summary>
        /// The Line, Rectangle, Ellipse and Path fields are scratch references that every drawing
        /// method reuses for the shape it is building, so they hold whichever shape was created
        /// last; only during a drag does DrawObject look the previous preview up again, and it does
        /// so by name, not through these fields.
        /// </summary>
        private Rectangle _RectObj;

        private Line _LineObj;

        private Ellipse _OvalObj;

        /// <summary>
        /// Sequence number given to the next new object. It is appended to the object name to form
        /// names such as "Rect3", which DrawObject uses to find its preview and which the object
        /// list and the selection code compare against; the loaders set it to the largest stored
        /// sequence plus one.
        /// </summary>
        private int _SeqNo;

        /// <summary>
        /// Scratch pointer position, written both at mouse-down and on each move, so after a drag
        /// it holds the last position, not the start.
        /// </summary>
        private Point _StartPoint;

        /// <summary>
        /// True from mouse-down until the shape is committed on the next move with the button
        /// released; without it a plain hover over the canvas would try to commit a shape.
        /// </summary>
        private bool _Get;

        private string _DatabasePath;

        /// <summary>
        /// Folder from which every "Img-" row's picture is loaded by appending the bare file name,
        /// so it ends with a backslash.
        /// </summary>
        private string _ChartIamgePath;

        /// <summary>
        /// Name of the shape last built by DrawObject, or the list entry for an added image.
        /// MouseMove clears it at each drag step and DrawObject sets it again for a known tool; the
        /// value left after the commit is what goes into ObjectListComboBox.
        /// </summary>
        private string _ShapeName;

        private Path _Poly;

        /// <summary>
        /// Text for a row's Polygon column: for a Poly curve the four comma-separated control-point
        /// values "x1,y1,x2,y2", and for every other shape a rotation angle in degrees ("0" when
        /// new) that the draw methods feed to RotateTransform.
        /// </summary>
        private string _Polygon;

        /// <summary>
        /// The working design: one row per object with columns ObjectName, SeqNo, X1, Y1, X2, Y2,
        /// Polygon, LineWidth, Style and Color. It is created in MainWindow_Loaded, the grid shows
        /// its DefaultView, and every redraw and save reads from it.
        /// </summary>
        private DataTable _dt1;

        /// <summary>
        /// Current drawing tool set by the btnSel handlers ("line", "Rect", "FRect", "Circle",
        /// "FCircle", "Oval", "FOval" or "Poly"); DrawObject matches it case-sensitively, and an
        /// empty string stops a drag from being committed.
        /// </summary>
        private string _ObjectName;

        /// <summary>
        /// While true, the SelectionChanged handlers return at once; code sets it around its own
        /// changes to combo boxes, so that refilling or resetting a list does not load a design,
        /// redraw or write into _dt1.
        /// </summary>
        private bool _Flag;

        /// <summary>
        /// Colour key chosen in LineColorComboBox, such as "ChartLineColor1"; new rows store it and
        /// CalStyleDesigner turns it into a brush when drawing.
        /// </summary>
        private string _Color;

        /// <summary>
        /// Dash-style name from LineStyleComboBox, passed to ButtonColors.ParseDashArray for the
        /// preview shapes.
        /// </summary>
        private string _LineStyle;

        /// <summary>
        /// Column the nudge buttons last changed; it is only used inside btnZCU_Click and
        /// btnZCD_Click.
        /// </summary>
        private string _ColumnName;

        /// <summary>
        /// Index into _dt1.Rows of the selected object, used by the style combo boxes and the nudge
        /// and rotate buttons. DrawCircleRect fills it from the row's SeqNo, which matches the row
        /// index while the sequence numbers run 0, 1, 2 in row order.
        /// </summary>
        private int _SelectedRow;

        /// <summary>
        /// Display index of the grid's current column; the value 6 makes the nudge buttons edit a
        /// Poly row's control points instead of its end points.
        /// </summary>
        private int _SelectedCol;

        /// <summary>
        /// Design name that FillDesignName selects again after refilling the list; ChartSave sets
        /// it so that the saved design stays selected, and a chart-style change clears it.
        /// </summary>
        private string _ChartDesignName;

        /// <summary>
        /// Population that LoadPopulationNames selects again after refilling PopulationComboBox;
        /// ChartSave updates it from the combo box text.
        /// </summary>
        public string PopulationName;

        /// <summary>
        /// Position and size typed for an inserted design, copied into the new row by
        /// btnInsertObject_Click; the X2/Y2 pair acts as width and height when DrawCircleEraseRect
        /// draws the design.
        /// </summary>
        private int _X11;

        private int _Y11;

        private int _X22;

        private int _Y22;

        /// <summary>
        /// File name of the last picture added by btnAddImg_Click; the loaders and btnNew_Click
        /// reset it to empty.
        /// </summary>
        private string _SelectedImage;

        /// <summary>
        /// Brush of the last "Img-" row drawn; it becomes DrawingCanvas.Background.
        /// </summary>
        private ImageBrush _ImageObj;

        /// <summary>
        /// Population preview control, created anew on each preview.
        /// </summary>
        private ChartPopulation _cht;

        /// <summary>
        /// Text block that DrawPopulation and DrawFramePopulation create for each population entry;
        /// DrawText reads it as an implicit argument and positions it.
        /// </summary>
        private TextBlock _txtPopName;

        /// <summary>
        /// Frame design name that FillFrameDesignName selects after a refill; selecting it there
        /// with _Flag clear raises cmbFrameDesign_SelectionChanged and reloads that frame.
        /// </summary>
        private string _FrDesignName;

        /// <summary>
        /// InitializeComponent only builds the XAML controls; all data set-up, including _dt1,
        /// waits for MainWindow_Loaded.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Makes a value usable inside a single-quoted SQL literal by doubling each quote, so it's
        /// becomes it''s; null gives an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Loads into LineColorComboBox the ten colour keys that CalStyleDesigner understands and
        /// makes the first one current.
        /// </summary>
        private void FillDesignStyle()
        {
            string[] array = new string[10]
            {
                "ChartLineColor1",
                "ChartLineColor2",
                "ChartLineColor3",
                "ChartLineColor4",
                "ChartLineColor5",
                "ChartFillColor1",
                "ChartFillColor2",
                "ChartFillColor3",
                "ChartFillColor4",
                "ChartBackColor"
            };
            // _Flag hides the swap of ItemsSource from cmbColor_SelectionChanged, which would
            // otherwise call ToString() on the null selection left when ItemsSource is cleared.
            _Flag = true;
            LineColorComboBox.ItemsSource = null;
            LineColorComboBox.ItemsSource = array;
            LineColorComboBox.SelectedIndex = 0;
            _Flag = false;
            // Called directly once _Flag is clear so that _Color takes the first key. At startup
            // this runs before _dt1 exists, and it works only because no object is selected yet,
            // so the branch that writes into _dt1 is skipped.
            cmbColor_SelectionChanged(null, null);
        }

        /// <summary>
        /// Fills the four dash-style names that ButtonColors.ParseDashArray receives and selects
        /// "Solid"; no _Flag is set here, so the SelectionChanged this raises reaches its handler.
        /// </summary>
        private void FillDesignLineStyle()
        {
            string[] array = new string[4]
            {
                "Solid",
                "Dash",
                "Dot",
                "DashDot"
            };
            LineStyleComboBox.ItemsSource = null;
            LineStyleComboBox.ItemsSource = array;
            LineStyleComboBox.SelectedIndex = 0;
        }

        private void FillLinWidth()
        {
            string[] array = new string[10]
            {
                "1",
                "2",
                "3",
                "4",
                "5",
                "6",
                "7",
                "8",
                "9",
                "10"
            };
            LineWidthComboBox.ItemsSource = null;
            LineWidthComboBox.ItemsSource = array;
            LineWidthComboBox.SelectedIndex = 1;
        }

        /// <summary>
        /// ChartStyleComboBox includes "Frame", which switches the window to frame editing, while
        /// InsertStyleComboBox omits it and lists only the styles whose designs can be inserted as
        /// objects.
        /// </summary>
        private void FillStyle()
        {
            string[] array = new string[8]
            {
                "North Indian",
                "South Indian",
                "Bengali",
                "Oriya",
                "Western",
                "Sri Lankan",
                "Miscellaneous",
                "Frame"
            };
            string[] array2 = new string[7]
            {
                "North Indian",
                "South Indian",
                "Bengali",
                "Oriya",
                "Western",
                "Sri Lankan",
                "Miscellaneous"
            };
            // _Flag keeps the chart-style handler from running while the lists are rebound.
            _Flag = true;
            ChartStyleComboBox.ItemsSource = null;
            ChartStyleComboBox.ItemsSource = array;
            ChartStyleComboBox.SelectedIndex = 0;
            InsertStyleComboBox.ItemsSource = null;
            InsertStyleComboBox.ItemsSource = array2;
            // Index -1 is set while _Flag is on and index 0 after it is cleared, so the final
            // change from -1 to 0 raises SelectionChanged and the insert-style handler fills
            // InsertDesignComboBox for the first style.
            InsertStyleComboBox.SelectedIndex = -1;
            _Flag = false;
            InsertStyleComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Repaints the window's buttons, labels, combo boxes, text boxes and grid with the current
        /// ButtonColors.ChartColors scheme. The tool handlers call it first to undo the highlight
        /// on the tool chosen before, then recolour their own button.
        /// </summary>
        private void SetDisplay()
        {
            Background = new SolidColorBrush(ButtonColors.ChartColors.WindowBackground);
            PopulationTitleLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.v);
            PopulationPreviewButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            PopulationPreviewButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            CloseButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            CloseButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            ApplySizeButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            ApplySizeButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            ResetSizeButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            ResetSizeButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            RefreshCanvasButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            RefreshCanvasButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            InsertObjectButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            InsertObjectButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            CancelInsertButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            CancelInsertButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            LoadImageButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            LoadImageButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            NewChartButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            NewChartButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            ShowTableButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            ShowTableButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            SaveChartButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            SaveChartButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            DeleteChartButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            DeleteChartButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            CircleButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            CircleButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            FilledCircleButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            FilledCircleButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            OvalButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            OvalButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            FilledOvalButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            FilledOvalButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            RectButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            RectButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            FilledRectButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            FilledRectButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            LineButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            LineButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            PolyButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            PolyButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            X1UpButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            X1UpButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            X2UpButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            X2UpButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            Y1UpButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            Y1UpButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            Y2UpButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            Y2UpButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            X1DownButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            X1DownButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            X2DownButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            X2DownButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            Y1DownButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            Y1DownButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            Y2DownButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            Y2DownButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            LoadFrameButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            LoadFrameButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            SaveFrameButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            SaveFrameButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            ToolLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            PopulationComboLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            ChartStyleLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            ObjectListLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            CanvasTitleLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            ChartXLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.v);
            StyleLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.v);
            LineWidthLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.v);
            ChartYLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            ChartWidthLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            ChartHeightLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            SizeUnitLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            PopulationNameLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            LineStyleLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            ColorLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            TableLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            InsertX1Label.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            InsertY1Label.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            InsertX2Label.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            InsertY2Label.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            FrameDesignLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            InsertStyleLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            ShapeLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            MouseXLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            PointerLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            MouseYLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.LabelForeground);
            PopulationComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxBackground);
            PopulationComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxForeground);
            ChartStyleComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxBackground);
            ChartStyleComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxForeground);
            DesignNameComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxBackground);
            DesignNameComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxForeground);
            ObjectListComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxBackground);
            ObjectListComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxForeground);
            LineStyleComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxBackground);
            LineStyleComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxForeground);
            LineWidthComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxBackground);
            LineWidthComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxForeground);
            LineColorComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxBackground);
            LineColorComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxForeground);
            InsertStyleComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxBackground);
            InsertStyleComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxForeground);
            InsertDesignComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxBackground);
            InsertDesignComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxForeground);
            FrameDesignComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxBackground);
            FrameDesignComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ComboBoxForeground);
            ChartXTextBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.TextBoxForeground);
            ChartYTextBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.TextBoxForeground);
            ChartWidthTextBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.TextBoxForeground);
            ChartHeightTextBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.TextBoxForeground);
            InsertX1TextBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.TextBoxForeground);
            InsertY1TextBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.TextBoxForeground);
            InsertX2TextBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.TextBoxForeground);
            InsertY2TextBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.TextBoxForeground);
            // One Style object is shared by the column headers and the row headers of
            // ObjectDataGrid, so both get the button colours.
            Style setter = new Style(typeof(Control));
            setter.Setters.Add(new Setter(Control.ForegroundProperty, new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground)));
            setter.Setters.Add(new Setter(Control.BackgroundProperty, new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground)));
            ObjectDataGrid.Background = new SolidColorBrush(ButtonColors.ChartColors.GridBackground);
            ObjectDataGrid.Foreground = new SolidColorBrush(ButtonColors.ChartColors.TextBoxForeground);
            ObjectDataGrid.HorizontalGridLinesBrush = new SolidColorBrush(ButtonColors.ChartColors.GridLines);
            ObjectDataGrid.VerticalGridLinesBrush = new SolidColorBrush(ButtonColors.ChartColors.GridLines);
            ObjectDataGrid.RowBackground = new SolidColorBrush(ButtonColors.ChartColors.GridBackground);
            ObjectDataGrid.ColumnHeaderStyle = setter;
            ObjectDataGrid.RowHeaderStyle = setter;
            TableSplitter.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            TableSplitter.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
            DesignerBorder.BorderBrush = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
        }

        /// <summary>
        /// Prepares everything the other handlers rely on, in an order that matters: the database
        /// path and colour scheme first, then the combo boxes (ChartStyleComboBox needs a selection
        /// before FillDesignName queries by it), then _dt1's columns, and last an optional start-up
        /// load from the command arguments.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The database password and path come from the command arguments; the path is replaced
            // a few lines below by the DataBase folder under the current directory, and that later
            // value is the one _DatabasePath takes.
            GlobalFunction.SetDBPassword = App.CommandArgument3;
            GlobalFunction.SetDBPath = App.CommandArgument4;
            ButtonColors.nq = 0;
            ButtonColors.WorkingFolder = System.IO.Directory.GetCurrentDirectory();
            GlobalFunction.SetDBPath = System.IO.Directory.GetCurrentDirectory() + "\\DataBase";
            ButtonColors.EnsureDatabase();
            string languageCode = "English";
            ButtonColors.LanguageName = languageCode;
            // Reads the name of the selected font scheme for the language, which is fixed to
            // English here.
            ButtonColors.FontScheme = ButtonColors.GetScalarValue("Select schname from fontmaster where schlang='" + ButtonColors.LanguageName + "' and schselect=1");
            ButtonColors.LoadFontScheme();
            // The colour scheme whose SchSelected is 'True' is used, and only its first row is
            // read, so the table needs at least one selected scheme or Rows[0] throws.
            string sql = "select * from colormaster where SchSelected='True'";
            DataTable dataTable = new DataTable();
            dataTable = DBModule.GetDataTable(sql, "LeoMaster", true);
            ButtonColors.ColourScheme = dataTable.Rows[0]["SchName"].ToString();
            ButtonColors.ChartColors = ButtonColors.ReadScheme(dataTable.Rows[0]["SchName"].ToString());
            ButtonColors.ApplyColourScheme();
            // Clears any application-wide cursor override so the normal cursor shows.
            Mouse.OverrideCursor = null;
            _DatabasePath = GlobalFunction.SetDBPath;
            // Chart images are looked up under Images\Charts\ChartImage inside the database
            // folder.
            _ChartIamgePath = _DatabasePath + "\\Images\\Charts\\ChartImage\\";
            // ResizeLineRect needs numeric text already in the width and height boxes, or
            // Convert.ToInt32 throws.
            ResizeLineRect();
            FillDesignStyle();
            FillDesignLineStyle();
            FillLinWidth();
            FillStyle();
            FillDesignName();
            LoadPopulationNames();
            // _dt1 is created only here, after the combo boxes are filled; those fills either run
            // under _Flag or find no selected object, so none of the handlers they raise reads
            // _dt1 before it exists.
            _dt1 = new DataTable();
            DataColumnCollection columns = _dt1.Columns;
            // Column order matters: with the columns in this order, display index 6 in the grid is
            // Polygon, which is what the nudge buttons test _SelectedCol against.
            DataColumn[] value = new DataColumn[10]
            {
                new DataColumn("ObjectName", typeof(string)),
                new DataColumn("SeqNo", typeof(int)),
                new DataColumn("X1", typeof(int)),
                new DataColumn("Y1", typeof(int)),
                new DataColumn("X2", typeof(int)),
                new DataColumn("Y2", typeof(int)),
                new DataColumn("Polygon", typeof(string)),
                new DataColumn("LineWidth", typeof(int)),
                new DataColumn("Style", typeof(string)),
                new DataColumn("Color", typeof(string))
            };
            columns.AddRange(value);
            SetDisplay();
            FillFrameDesignName();
            // Start-up arguments: the first is an index into ChartStyleComboBox and the second a
            // design name to open, and both must be non-empty; a fifth argument equal to "2" opens
            // the population preview straight away.
            if (App.CommandArgument1 != "" && App.CommandArgument2 != "")
            {
                // Selecting the style here raises SelectionChanged with _Flag clear, so the style
                // handler refills the design list before the name below is selected.
                ChartStyleComboBox.SelectedIndex = Convert.ToInt32(App.CommandArgument1);
                _Flag = true;
                // _Flag stops cmbDesignName_SelectionChanged, so SelectDesignGrid below is the
                // only load.
                DesignNameComboBox.SelectedItem = App.CommandArgument2;
                _Flag = false;
                SelectDesignGrid(ChartStyleComboBox.SelectedItem.ToString(), App.CommandArgument2);
                if (App.CommandArgument5 == "2")
                {
                    OnPopulationPreviewClick(null, null);
                }
            }
        }

        /// <summary>
        /// Starts a drag: records the start point as the first corner and sets _Get, so that the
        /// next move with the button released commits the shape.
        /// </summary>
        private void canvas1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                _Get = true;
                _StartPoint = e.GetPosition(DrawingCanvas);
                _X1Inp = Convert.ToInt32(_StartPoint.X);
                // Convert.ToInt32 rounds to the nearest integer while the cast truncates, so
                // fractions are treated differently on the two axes: 10.6 gives an X1 of 11 but a
                // Y1 of 10.
                _Y1Inp = (int)_StartPoint.Y;
                SetObjectData();
            }
        }

        private void SetObjectData()
        {
        }

        /// <summary>
        /// Shows the pointer position, redraws the preview while the left button is down, and
        /// commits the shape on the first move after the button is released, so a shape is only
        /// added once the pointer moves again over the canvas.
        /// </summary>
        private void canvas1_MouseMove(object sender, MouseEventArgs e)
        {
            Point point = e.GetPosition(DrawingCanvas);
            Label label = MouseXLabel;
            label.Content = Convert.ToInt32(point.X);
            Label label2 = MouseYLabel;
            point = e.GetPosition(DrawingCanvas);
            label2.Content = Convert.ToInt32(point.Y);
            // Drag in progress: the current point becomes the opposite corner, and DrawObject
            // replaces the preview named after _SeqNo, so only one preview exists however many
            // moves arrive.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                _ShapeName = "";
                _StartPoint = e.GetPosition(DrawingCanvas);
                _X2Inp = (int)_StartPoint.X;
                _Y2Inp = (int)_StartPoint.Y;
                DrawObject(_SeqNo);
                SetObjectData();
            }
            else if (e.LeftButton == MouseButtonState.Released && _Get)
            {
                // Commit step: the final shape is drawn from the last position, and then, if a
                // tool was chosen, its row, list entry and redraw follow, and _SeqNo advances so
                // that the next drag gets a fresh name.
                _StartPoint = e.GetPosition(DrawingCanvas);
                _X2Inp = (int)_StartPoint.X;
                _Y2Inp = (int)_StartPoint.Y;
                DrawObject(_SeqNo);
                // With no tool chosen DrawObject draws nothing, and no row is added.
                if (_ObjectName != "")
                {
                    AddList(_SeqNo);
                    _Flag = true;
                    // _ShapeName, set by DrawObject, is the list entry, e.g. "Oval4"; _Flag stops
                    // cmbObject_SelectionChanged from reacting to the add.
                    ObjectListComboBox.Items.Add(_ShapeName);
                    _Flag = false;
                    // The redraw replaces the black preview with the shape in its stored colour,
                    // because DrawGridObjectList rebuilds every row from _dt1.
                    DrawGridObjectList();
                    _SeqNo++;
                }
                // _Get is cleared whether or not a row was added, so a later hover cannot commit
                // again.
                _Get = false;
            }
        }

        /// <summary>
        /// Updates the colour used for new objects and, when an object is selected, writes it into
        /// that object's row and redraws.
        /// </summary>
        private void cmbColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_Flag)
            {
                return;
            }
            _Color = LineColorComboBox.SelectedItem.ToString();
            // Both a list selection and a non-negative row are required, because _SelectedRow
            // indexes _dt1.Rows directly.
            if (ObjectListComboBox.SelectedIndex >= 0 && _SelectedRow >= 0)
            {
                _dt1.Rows[_SelectedRow]["Color"] = _Color;
                DrawGridObjectList();
            }
        }

        /// <summary>
        /// Same pattern as the colour handler: keeps the dash style for new shapes and writes it
        /// into the selected object's row.
        /// </summary>
        private void cmbStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_Flag)
            {
                return;
            }
            _LineStyle = LineStyleComboBox.SelectedItem.ToString();
            if (ObjectListComboBox.SelectedIndex >= 0 && _SelectedRow >= 0)
            {
                _dt1.Rows[_SelectedRow]["Style"] = _LineStyle;
                DrawGridObjectList();
            }
        }

        /// <summary>
        /// Unlike the colour and style handlers, this keeps no field, because new shapes read
        /// LineWidthComboBox directly; it only updates the selected object's row.
        /// </summary>
        private void cmbLineWidth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_Flag)
            {
                return;
            }
            if (ObjectListComboBox.SelectedIndex >= 0 && _SelectedRow >= 0)
            {
                _dt1.Rows[_SelectedRow]["LineWidth"] = LineWidthComboBox.SelectedItem.ToString();
                DrawGridObjectList();
            }
        }

        /// <summary>
        /// Chooses the line tool. The tool handlers below differ only in the tool name they set and
        /// the button they highlight; SetDisplay resets all buttons before this one takes the tool
        /// colours.
        /// </summary>
        private void btnSelLine_Click(object sender, RoutedEventArgs e)
        {
            string objectName = "line";
            _ObjectName = objectName;
            SetDisplay();
            LineButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonBackground);
            LineButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonForeground);
        }

        private void btnSelSquare_Click(object sender, RoutedEventArgs e)
        {
            string objectName = "Rect";
            _ObjectName = objectName;
            SetDisplay();
            RectButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonBackground);
            RectButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonForeground);
        }

        /// <summary>
        /// Filled rectangle tool: the preview is filled white, and once the shape is committed the
        /// stored colour is used for both fill and outline.
        /// </summary>
        private void btnSelFRect_Click(object sender, RoutedEventArgs e)
        {
            string objectName = "FRect";
            _ObjectName = objectName;
            SetDisplay();
            FilledRectButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonBackground);
            FilledRectButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonForeground);
        }

        /// <summary>
        /// Circle tool: the drawn diameter comes from the horizontal drag distance only.
        /// </summary>
        private void btnSelCircle_Click(object sender, RoutedEventArgs e)
        {
            string objectName = "Circle";
            _ObjectName = objectName;
            SetDisplay();
            CircleButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonBackground);
            CircleButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonForeground);
        }

        private void btnSelFCircle_Click(object sender, RoutedEventArgs e)
        {
            string objectName = "FCircle";
            _ObjectName = objectName;
            SetDisplay();
            FilledCircleButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonBackground);
            FilledCircleButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonForeground);
        }

        private void btnSelOval_Click(object sender, RoutedEventArgs e)
        {
            string objectName = "Oval";
            _ObjectName = objectName;
            SetDisplay();
            OvalButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonBackground);
            OvalButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonForeground);
        }

        private void btnSelFOval_Click(object sender, RoutedEventArgs e)
        {
            string objectName = "FOval";
            _ObjectName = objectName;
            SetDisplay();
            FilledOvalButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonBackground);
            FilledOvalButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonForeground);
        }

        /// <summary>
        /// Curve tool: DrawObject derives the curve's two control points from the direction of the
        /// drag.
        /// </summary>
        private void btnSelPoly_Click(object sender, RoutedEventArgs e)
        {
            string objectName = "Poly";
            _ObjectName = objectName;
            SetDisplay();
            PolyButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonBackground);
            PolyButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonForeground);
        }

        /// <summary>
        /// Starts an empty design, offering to save first through btnSaveChart_Click, so the save
        /// follows the chart or frame path of the current style.
        /// </summary>
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Do you want to save changes", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                btnSaveChart_Click(null, null);
            }
            _SelectedImage = "";
            _ObjectName = "";
            _SeqNo = 0;
            _X1Inp = 0;
            _Y1Inp = 0;
            _X2Inp = 0;
            _Y2Inp = 0;
            _StartPoint = new Point(0.0, 0.0);
            // Rows are cleared but the table and its columns are kept, so the grid binding to its
            // DefaultView stays valid.
            _dt1.Rows.Clear();
            // The combo boxes are reset under _Flag so that cmbDesignName_SelectionChanged does
            // not call SelectedValue.ToString() on the cleared selection.
            _Flag = true;
            ObjectListComboBox.Items.Clear();
            DesignNameComboBox.Text = "";
            DesignNameComboBox.SelectedIndex = -1;
            PopulationComboBox.Text = "";
            PopulationComboBox.SelectedIndex = -1;
            _Flag = false;
            SetDisplay();
            // The background is reset too, because an image row leaves its ImageBrush on
            // DrawingCanvas.Background.
            DrawingCanvas.Children.Clear();
            DrawingCanvas.Background = null;
            DrawingCanvas.Background = new SolidColorBrush(Colors.White);
            ResizeLineRect();
            // Repositions the canvas from the ChartX and ChartY boxes, which must both parse as
            // integers.
            Canvas.SetTop(DrawingCanvas, Convert.ToInt32(ChartYTextBox.Text));
            Canvas.SetLeft(DrawingCanvas, Convert.ToInt32(ChartXTextBox.Text));
        }

        /// <summary>
        /// Highlights the object picked in the list by redrawing all shapes with that one drawn
        /// thicker.
        /// </summary>
        private void cmbObject_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_Flag)
            {
                // The entry is a name such as "Rect3", built from ObjectName and SeqNo, the same
                // form that DrawCircleRect compares against.
                string seqStr = ObjectListComboBox.SelectedItem.ToString();
                DrawCircleRect(seqStr);
            }
        }

        /// <summary>
        /// Redraws the rows of the grid's table like DrawGridObjectList, but draws the object whose
        /// name equals SeqStr with a stroke two units thicker, takes its SeqNo as _SelectedRow, and
        /// then shows that row's colour, width and style in the combo boxes. Rows of inserted
        /// designs are not drawn here.
        /// </summary>
        private void DrawCircleRect(string SeqStr)
        {
            char[] separator = new char[1]
            {
                ','
            };
            // With an empty grid there is nothing to draw, and the canvas is left as it is.
            if (ObjectDataGrid.Items.Count <= 0)
            {
                return;
            }
            DrawingCanvas.Children.Clear();
            // The grid's source is _dt1.DefaultView, so dataView.Table is _dt1 itself and row
            // indexes match.
            DataView dataView = (DataView)ObjectDataGrid.ItemsSource;
            int x1 = 0;
            int y1 = 0;
            int x2 = 0;
            int y2 = 0;
            for (int i = 0; i < dataView.Table.Rows.Count; i++)
            {
                x1 = Convert.ToInt32(dataView.Table.Rows[i]["X1"]);
                x2 = Convert.ToInt32(dataView.Table.Rows[i]["X2"]);
                y1 = Convert.ToInt32(dataView.Table.Rows[i]["Y1"]);
                y2 = Convert.ToInt32(dataView.Table.Rows[i]["Y2"]);
                if (dataView.Table.Rows[i]["ObjectName"].ToString() == "line")
                {
                    _Polygon = "0";
                    _LineObj = new Line
                    {
                        Name = dataView.Table.Rows[i]["ObjectName"].ToString() + dataView.Table.Rows[i]["SeqNo"].ToString(),
                        LayoutTransform = new RotateTransform(Convert.ToDouble(dataView.Table.Rows[i]["Polygon"])),
                        Stroke = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString())
                    };
                    // A matching row's SeqNo becomes the selected row index, so "line2" selects
                    // _dt1.Rows[2]; this relies on SeqNo equalling the row position, which
                    // btnDel_Click's renumbering restores after a delete.
                    if (SeqStr == _LineObj.Name)
                    {
                        // Adding 2 makes the selected object stand out; a stored width of 2 draws
                        // at 4.
                        _LineObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString()) + 2.0;
                        _SelectedRow = Convert.ToInt32(dataView.Table.Rows[i]["SeqNo"]);
                    }
                    else
                    {
                        _LineObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString());
                    }
                    _LineObj.StrokeDashArray = ButtonColors.ParseDashArray(dataView.Table.Rows[i]["Style"].ToString());
                    _LineObj.X1 = x1;
                    _LineObj.Y1 = y1;
                    _LineObj.X2 = x2;
                    _LineObj.Y2 = y2;
                    DrawingCanvas.Children.Add(_LineObj);
                }
                else if (dataView.Table.Rows[i]["ObjectName"].ToString() == "Rect")
                {
                    _Polygon = "0";
                    _RectObj = new Rectangle
                    {
                        Name = dataView.Table.Rows[i]["ObjectName"].ToString() + dataView.Table.Rows[i]["SeqNo"].ToString()
                    };
                    // The top-left corner is the smaller coordinate on each axis, so a rectangle
                    // stored from (80,60) to (20,10) sits at (20,10) with a size of 60 by 50.
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_RectObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_RectObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_RectObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_RectObj, y2);
                    }
                    // For shapes other than curves, the Polygon column holds a rotation angle in
                    // degrees.
                    _RectObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataView.Table.Rows[i]["Polygon"]));
                    _RectObj.Stroke = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString());
                    if (SeqStr == _RectObj.Name)
                    {
                        _RectObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString()) + 2.0;
                        _SelectedRow = Convert.ToInt32(dataView.Table.Rows[i]["SeqNo"]);
                    }
                    else
                    {
                        _RectObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString());
                    }
                    _RectObj.StrokeDashArray = ButtonColors.ParseDashArray(dataView.Table.Rows[i]["Style"].ToString());
                    _RectObj.Width = Math.Abs(x2 - x1);
                    _RectObj.Height = Math.Abs(y2 - y1);
                    DrawingCanvas.Children.Add(_RectObj);
                }
                else if (dataView.Table.Rows[i]["ObjectName"].ToString() == "FRect")
                {
                    _Polygon = "0";
                    // A filled rectangle uses the stored colour for both its fill and its outline.
                    _RectObj = new Rectangle
                    {
                        Name = dataView.Table.Rows[i]["ObjectName"].ToString() + dataView.Table.Rows[i]["SeqNo"].ToString(),
                        Fill = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString())
                    };
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_RectObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_RectObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_RectObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_RectObj, y2);
                    }
                    _RectObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataView.Table.Rows[i]["Polygon"]));
                    _RectObj.Stroke = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString());
                    if (SeqStr == _RectObj.Name)
                    {
                        _RectObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString()) + 2.0;
                        _SelectedRow = Convert.ToInt32(dataView.Table.Rows[i]["SeqNo"]);
                    }
                    else
                    {
                        _RectObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString());
                    }
                    _RectObj.StrokeDashArray = ButtonColors.ParseDashArray(dataView.Table.Rows[i]["Style"].ToString());
                    _RectObj.Width = Math.Abs(x2 - x1);
                    _RectObj.Height = Math.Abs(y2 - y1);
                    DrawingCanvas.Children.Add(_RectObj);
                }
                else if (dataView.Table.Rows[i]["ObjectName"].ToString() == "Circle")
                {
                    _Polygon = "0";
                    _OvalObj = new Ellipse
                    {
                        Name = dataView.Table.Rows[i]["ObjectName"].ToString() + dataView.Table.Rows[i]["SeqNo"].ToString()
                    };
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_OvalObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_OvalObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_OvalObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_OvalObj, y2);
                    }
                    _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataView.Table.Rows[i]["Polygon"]));
                    _OvalObj.Stroke = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString());
                    if (SeqStr == _OvalObj.Name)
                    {
                        _OvalObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString()) + 2.0;
                        _SelectedRow = Convert.ToInt32(dataView.Table.Rows[i]["SeqNo"]);
                    }
                    else
                    {
                        _OvalObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString());
                    }
                    _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataView.Table.Rows[i]["Style"].ToString());
                    // A circle's width and height both come from the horizontal distance, so the
                    // vertical extent is ignored: (10,10) to (50,90) gives a 40 by 40 circle.
                    _OvalObj.Width = Math.Abs(x2 - x1);
                    _OvalObj.Height = Math.Abs(x2 - x1);
                    DrawingCanvas.Children.Add(_OvalObj);
                }
                else if (dataView.Table.Rows[i]["ObjectName"].ToString() == "FCircle")
                {
                    _Polygon = "0";
                    _OvalObj = new Ellipse
                    {
                        Name = dataView.Table.Rows[i]["ObjectName"].ToString() + dataView.Table.Rows[i]["SeqNo"].ToString(),
                        Fill = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString())
                    };
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_OvalObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_OvalObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_OvalObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_OvalObj, y2);
                    }
                    _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataView.Table.Rows[i]["Polygon"]));
                    _OvalObj.Stroke = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString());
                    if (SeqStr == _OvalObj.Name)
                    {
                        _OvalObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString()) + 2.0;
                        _SelectedRow = Convert.ToInt32(dataView.Table.Rows[i]["SeqNo"]);
                    }
                    else
                    {
                        _OvalObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString());
                    }
                    _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataView.Table.Rows[i]["Style"].ToString());
                    _OvalObj.Width = Math.Abs(x2 - x1);
                    _OvalObj.Height = Math.Abs(x2 - x1);
                    DrawingCanvas.Children.Add(_OvalObj);
                }
                else if (dataView.Table.Rows[i]["ObjectName"].ToString() == "Oval")
                {
                    _Polygon = "0";
                    _OvalObj = new Ellipse
                    {
                        Name = dataView.Table.Rows[i]["ObjectName"].ToString() + dataView.Table.Rows[i]["SeqNo"].ToString()
                    };
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_OvalObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_OvalObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_OvalObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_OvalObj, y2);
                    }
                    _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataView.Table.Rows[i]["Polygon"]));
                    _OvalObj.Stroke = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString());
                    if (SeqStr == _OvalObj.Name)
                    {
                        _OvalObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString()) + 2.0;
                        _SelectedRow = Convert.ToInt32(dataView.Table.Rows[i]["SeqNo"]);
                    }
                    else
                    {
                        _OvalObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString());
                    }
                    _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataView.Table.Rows[i]["Style"].ToString());
                    _OvalObj.Width = Math.Abs(x2 - x1);
                    _OvalObj.Height = Math.Abs(y2 - y1);
                    DrawingCanvas.Children.Add(_OvalObj);
                }
                else if (dataView.Table.Rows[i]["ObjectName"].ToString() == "FOval")
                {
                    _Polygon = "0";
                    _OvalObj = new Ellipse
                    {
                        Name = dataView.Table.Rows[i]["ObjectName"].ToString() + dataView.Table.Rows[i]["SeqNo"].ToString(),
                        Fill = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString())
                    };
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_OvalObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_OvalObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_OvalObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_OvalObj, y2);
                    }
                    _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataView.Table.Rows[i]["Polygon"]));
                    _OvalObj.Stroke = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString());
                    if (SeqStr == _OvalObj.Name)
                    {
                        _OvalObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString()) + 2.0;
                        _SelectedRow = Convert.ToInt32(dataView.Table.Rows[i]["SeqNo"]);
                    }
                    else
                    {
                        _OvalObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString());
                    }
                    _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataView.Table.Rows[i]["Style"].ToString());
                    _OvalObj.Width = Math.Abs(x2 - x1);
                    _OvalObj.Height = Math.Abs(y2 - y1);
                    DrawingCanvas.Children.Add(_OvalObj);
                }
                else if (dataView.Table.Rows[i]["ObjectName"].ToString() == "Poly")
                {
                    // The Polygon text is split into the two control points; it must hold four
                    // numbers, or indexing array[3] throws.
                    _Polygon = dataView.Table.Rows[i]["Polygon"].ToString();
                    string[] array = _Polygon.Split(separator);
                    _Poly = new Path
                    {
                        Name = dataView.Table.Rows[i]["ObjectName"].ToString() + dataView.Table.Rows[i]["SeqNo"].ToString()
                    };
                    PathFigure pathFigure = new PathFigure
                    {
                        StartPoint = new Point(Convert.ToDouble(x1), Convert.ToDouble(y1))
                    };
                    // One cubic Bézier segment runs from (X1,Y1) through the two stored control
                    // points to (X2,Y2).
                    BezierSegment bezierSegment = new BezierSegment
                    {
                        Point1 = new Point(Convert.ToDouble(array[0]), Convert.ToDouble(array[1])),
                        Point2 = new Point(Convert.ToDouble(array[2]), Convert.ToDouble(array[3])),
                        Point3 = new Point(Convert.ToDouble(x2), Convert.ToDouble(y2))
                    };
                    pathFigure.Segments.Add(bezierSegment);
                    PathGeometry pathGeometry = new PathGeometry();
                    pathGeometry.Figures.Add(pathFigure);
                    _Poly.Stroke = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString());
                    if (SeqStr == _Poly.Name)
                    {
                        _Poly.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString()) + 2.0;
                        _SelectedRow = Convert.ToInt32(dataView.Table.Rows[i]["SeqNo"]);
                    }
                    else
                    {
                        _Poly.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString());
                    }
                    _Poly.StrokeDashArray = ButtonColors.ParseDashArray(dataView.Table.Rows[i]["Style"].ToString());
                    _Poly.Data = pathGeometry;
                    DrawingCanvas.Children.Add(_Poly);
                }
                else if (dataView.Table.Rows[i]["ObjectName"].ToString().StartsWith("Img-"))
                {
                    // Image rows have no shape: their file is painted as the canvas background,
                    // and the last such row wins. The selected row is still recorded so that the
                    // combo boxes can show its values.
                    if (SeqStr == dataView.Table.Rows[i]["ObjectName"].ToString() + dataView.Table.Rows[i]["SeqNo"].ToString())
                    {
                        _SelectedRow = Convert.ToInt32(dataView.Table.Rows[i]["SeqNo"]);
                    }
                    _ImageObj = new ImageBrush();
                    // The path is _ChartIamgePath plus the object name without its "Img-" prefix,
                    // so "Img-sun.png" loads sun.png from that folder.
                    _ImageObj.ImageSource = new BitmapImage(new Uri(_ChartIamgePath + dataView.Table.Rows[i]["ObjectName"].ToString().Replace("Img-", "")));
                    DrawingCanvas.Background = _ImageObj;
                }
            }
            // After the loop, the grid and the three combo boxes move to the selected row; _Flag
            // keeps their handlers from writing the same values back and redrawing. If SeqStr
            // matched nothing, the previous _SelectedRow is used as it is.
            ObjectDataGrid.SelectedIndex = _SelectedRow;
            _Flag = true;
            LineColorComboBox.SelectedItem = dataView.Table.Rows[_SelectedRow]["Color"].ToString();
            LineWidthComboBox.SelectedItem = dataView.Table.Rows[_SelectedRow]["LineWidth"].ToString();
            LineStyleComboBox.SelectedItem = dataView.Table.Rows[_SelectedRow]["Style"].ToString();
            _Flag = false;
        }

        /// <summary>
        /// Builds the live preview for the current tool from the two drag corners and replaces any
        /// earlier preview of the same name, so repeated moves leave one shape. Previews are drawn
        /// with a black stroke in the width and dash style currently chosen; the stored colour
        /// shows only after the redraw from _dt1.
        /// </summary>
        private void DrawObject(int SeqNo)
        {
            if (_ObjectName == "line")
            {
                _Polygon = "0";
                // The name, e.g. "line5", is the key used to find the old preview here and later
                // becomes the list entry.
                _ShapeName = _ObjectName + SeqNo;
                // FindLogicalNode searches the canvas's logical tree by Name; the cast expects the
                // element found to match the tool's type, which holds while names are the tool
                // name plus the sequence number.
                _LineObj = (Line)LogicalTreeHelper.FindLogicalNode(DrawingCanvas, _ShapeName);
                if (_LineObj != null)
                {
                    DrawingCanvas.Children.Remove(_LineObj);
                }
                _LineObj = new Line
                {
                    Name = _ShapeName,
                    LayoutTransform = new RotateTransform(Convert.ToDouble(_Polygon)),
                    Stroke = new SolidColorBrush(Colors.Black),
                    StrokeThickness = Convert.ToDouble(LineWidthComboBox.SelectedItem.ToString()),
                    StrokeDashArray = ButtonColors.ParseDashArray(_LineStyle),
                    X1 = _X1Inp,
                    Y1 = _Y1Inp,
                    X2 = _X2Inp,
                    Y2 = _Y2Inp
                };
                DrawingCanvas.Children.Add(_LineObj);
            }
            else if (_ObjectName == "Rect")
            {
                _Polygon = "0";
                _ShapeName = _ObjectName + SeqNo;
                _RectObj = (Rectangle)LogicalTreeHelper.FindLogicalNode(DrawingCanvas, _ShapeName);
                if (_RectObj != null)
                {
                    DrawingCanvas.Children.Remove(_RectObj);
                }
                _RectObj = new Rectangle
                {
                    Name = _ShapeName
                };
                if (_X1Inp < _X2Inp)
                {
                    Canvas.SetLeft(_RectObj, _X1Inp);
                }
                else
                {
                    Canvas.SetLeft(_RectObj, _X2Inp);
                }
                if (_Y1Inp < _Y2Inp)
                {
                    Canvas.SetTop(_RectObj, _Y1Inp);
                }
                else
                {
                    Canvas.SetTop(_RectObj, _Y2Inp);
                }
                _RectObj.LayoutTransform = new RotateTransform(Convert.ToDouble(_Polygon));
                _RectObj.Stroke = new SolidColorBrush(Colors.Black);
                _RectObj.StrokeThickness = Convert.ToDouble(LineWidthComboBox.SelectedItem.ToString());
                _RectObj.StrokeDashArray = ButtonColors.ParseDashArray(_LineStyle);
                _RectObj.Width = Math.Abs(_X2Inp - _X1Inp);
                _RectObj.Height = Math.Abs(_Y2Inp - _Y1Inp);
                DrawingCanvas.Children.Add(_RectObj);
            }
            else if (_ObjectName == "FRect")
            {
                _Polygon = "0";
                _ShapeName = _ObjectName + SeqNo;
                _RectObj = (Rectangle)LogicalTreeHelper.FindLogicalNode(DrawingCanvas, _ShapeName);
                if (_RectObj != null)
                {
                    DrawingCanvas.Children.Remove(_RectObj);
                }
                // The filled preview uses a white fill; the stored fill colour appears only when
                // DrawGridObjectList redraws.
                _RectObj = new Rectangle
                {
                    Name = _ShapeName,
                    Fill = new SolidColorBrush(Colors.White)
                };
                if (_X1Inp < _X2Inp)
                {
                    Canvas.SetLeft(_RectObj, _X1Inp);
                }
                else
                {
                    Canvas.SetLeft(_RectObj, _X2Inp);
                }
                if (_Y1Inp < _Y2Inp)
                {
                    Canvas.SetTop(_RectObj, _Y1Inp);
                }
                else
                {
                    Canvas.SetTop(_RectObj, _Y2Inp);
                }
                _RectObj.LayoutTransform = new RotateTransform(Convert.ToDouble(_Polygon));
                _RectObj.Stroke = new SolidColorBrush(Colors.Black);
                _RectObj.StrokeThickness = Convert.ToDouble(LineWidthComboBox.SelectedItem.ToString());
                _RectObj.StrokeDashArray = ButtonColors.ParseDashArray(_LineStyle);
                _RectObj.Width = Math.Abs(_X2Inp - _X1Inp);
                _RectObj.Height = Math.Abs(_Y2Inp - _Y1Inp);
                DrawingCanvas.Children.Add(_RectObj);
            }
            else if (_ObjectName == "Circle")
            {
                _Polygon = "0";
                _ShapeName = _ObjectName + SeqNo;
                _OvalObj = (Ellipse)LogicalTreeHelper.FindLogicalNode(DrawingCanvas, _ShapeName);
                if (_OvalObj != null)
                {
                    DrawingCanvas.Children.Remove(_OvalObj);
                }
                _OvalObj = new Ellipse
                {
                    Name = _ShapeName
                };
                if (_X1Inp < _X2Inp)
                {
                    Canvas.SetLeft(_OvalObj, _X1Inp);
                }
                else
                {
                    Canvas.SetLeft(_OvalObj, _X2Inp);
                }
                if (_Y1Inp < _Y2Inp)
                {
                    Canvas.SetTop(_OvalObj, _Y1Inp);
                }
                else
                {
                    Canvas.SetTop(_OvalObj, _Y2Inp);
                }
                _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(_Polygon));
                _OvalObj.Stroke = new SolidColorBrush(Colors.Black);
                _OvalObj.StrokeThickness = Convert.ToDouble(LineWidthComboBox.SelectedItem.ToString());
                _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(_LineStyle);
                // Same horizontal-only diameter rule as in the redraw methods.
                _OvalObj.Width = Math.Abs(_X2Inp - _X1Inp);
                _OvalObj.Height = Math.Abs(_X2Inp - _X1Inp);
                DrawingCanvas.Children.Add(_OvalObj);
            }
            else if (_ObjectName == "FCircle")
            {
                _Polygon = "0";
                _ShapeName = _ObjectName + SeqNo;
                _OvalObj = (Ellipse)LogicalTreeHelper.FindLogicalNode(DrawingCanvas, _ShapeName);
                if (_OvalObj != null)
                {
                    DrawingCanvas.Children.Remove(_OvalObj);
                }
                _OvalObj = new Ellipse
                {
                    Name = _ShapeName,
                    Fill = new SolidColorBrush(Colors.White)
                };
                if (_X1Inp < _X2Inp)
                {
                    Canvas.SetLeft(_OvalObj, _X1Inp);
                }
                else
                {
                    Canvas.SetLeft(_OvalObj, _X2Inp);
                }
                if (_Y1Inp < _Y2Inp)
                {
                    Canvas.SetTop(_OvalObj, _Y1Inp);
                }
                else
                {
                    Canvas.SetTop(_OvalObj, _Y2Inp);
                }
                _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(_Polygon));
                _OvalObj.Stroke = new SolidColorBrush(Colors.Black);
                _OvalObj.StrokeThickness = Convert.ToDouble(LineWidthComboBox.SelectedItem.ToString());
                _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(_LineStyle);
                _OvalObj.Width = Math.Abs(_X2Inp - _X1Inp);
                _OvalObj.Height = Math.Abs(_X2Inp - _X1Inp);
                DrawingCanvas.Children.Add(_OvalObj);
            }
            else if (_ObjectName == "Oval")
            {
                _Polygon = "0";
                _ShapeName = _ObjectName + SeqNo;
                _OvalObj = (Ellipse)LogicalTreeHelper.FindLogicalNode(DrawingCanvas, _ShapeName);
                if (_OvalObj != null)
                {
                    DrawingCanvas.Children.Remove(_OvalObj);
                }
                _OvalObj = new Ellipse
                {
                    Name = _ShapeName
                };
                if (_X1Inp < _X2Inp)
                {
                    Canvas.SetLeft(_OvalObj, _X1Inp);
                }
                else
                {
                    Canvas.SetLeft(_OvalObj, _X2Inp);
                }
                if (_Y1Inp < _Y2Inp)
                {
                    Canvas.SetTop(_OvalObj, _Y1Inp);
                }
                else
                {
                    Canvas.SetTop(_OvalObj, _Y2Inp);
                }
                _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(_Polygon));
                _OvalObj.Stroke = new SolidColorBrush(Colors.Black);
                _OvalObj.StrokeThickness = Convert.ToDouble(LineWidthComboBox.SelectedItem.ToString());
                _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(_LineStyle);
                _OvalObj.Width = Math.Abs(_X2Inp - _X1Inp);
                _OvalObj.Height = Math.Abs(_Y2Inp - _Y1Inp);
                DrawingCanvas.Children.Add(_OvalObj);
            }
            else if (_ObjectName == "FOval")
            {
                _Polygon = "0";
                _ShapeName = _ObjectName + SeqNo;
                _OvalObj = (Ellipse)LogicalTreeHelper.FindLogicalNode(DrawingCanvas, _ShapeName);
                if (_OvalObj != null)
                {
                    DrawingCanvas.Children.Remove(_OvalObj);
                }
                _OvalObj = new Ellipse
                {
                    Name = _ShapeName,
                    Fill = new SolidColorBrush(Colors.White)
                };
                if (_X1Inp < _X2Inp)
                {
                    Canvas.SetLeft(_OvalObj, _X1Inp);
                }
                else
                {
                    Canvas.SetLeft(_OvalObj, _X2Inp);
                }
                if (_Y1Inp < _Y2Inp)
                {
                    Canvas.SetTop(_OvalObj, _Y1Inp);
                }
                else
                {
                    Canvas.SetTop(_OvalObj, _Y2Inp);
                }
                _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(_Polygon));
                _OvalObj.Stroke = new SolidColorBrush(Colors.Black);
                _OvalObj.StrokeThickness = Convert.ToDouble(LineWidthComboBox.SelectedItem.ToString());
                _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(_LineStyle);
                _OvalObj.Width = Math.Abs(_X2Inp - _X1Inp);
                _OvalObj.Height = Math.Abs(_Y2Inp - _Y1Inp);
                DrawingCanvas.Children.Add(_OvalObj);
            }
            else if (_ObjectName == "Poly")
            {
                // The control points are derived from the drag. Left to right, both sit 50 units
                // above whichever end point has the larger Y; otherwise both sit 50 units left of
                // the start, one at the start's height and one at the end's.
                _ShapeName = _ObjectName + SeqNo;
                _Poly = (Path)LogicalTreeHelper.FindLogicalNode(DrawingCanvas, _ShapeName);
                if (_Poly != null)
                {
                    DrawingCanvas.Children.Remove(_Poly);
                }
                _Poly = new Path
                {
                    Name = _ShapeName
                };
                PathFigure pathFigure = new PathFigure
                {
                    StartPoint = new Point(Convert.ToDouble(_X1Inp), Convert.ToDouble(_Y1Inp))
                };
                BezierSegment bezierSegment = new BezierSegment();
                // For example, a drag from (10,100) to (60,40) has X1 < X2 and Y1 > Y2, so the
                // controls are (10,50) and (60,50) and _Polygon becomes "10,50,60,50".
                if (_X1Inp < _X2Inp)
                {
                    if (_Y1Inp > _Y2Inp)
                    {
                        bezierSegment.Point1 = new Point(Convert.ToDouble(_X1Inp), Convert.ToDouble(_Y1Inp - 50));
                        bezierSegment.Point2 = new Point(Convert.ToDouble(_X2Inp), Convert.ToDouble(_Y1Inp - 50));
                        _Polygon = _X1Inp + "," + (_Y1Inp - 50) + "," + _X2Inp + "," + (_Y1Inp - 50);
                    }
                    else
                    {
                        bezierSegment.Point1 = new Point(Convert.ToDouble(_X1Inp), Convert.ToDouble(_Y2Inp - 50));
                        bezierSegment.Point2 = new Point(Convert.ToDouble(_X2Inp), Convert.ToDouble(_Y2Inp - 50));
                        _Polygon = _X1Inp + "," + (_Y2Inp - 50) + "," + _X2Inp + "," + (_Y2Inp - 50);
                    }
                }
                else
                {
                    // A drag leftward or straight down: from (80,20) to (30,90) the controls are
                    // (30,20) and (30,90).
                    bezierSegment.Point1 = new Point(Convert.ToDouble(_X1Inp - 50), Convert.ToDouble(_Y1Inp));
                    bezierSegment.Point2 = new Point(Convert.ToDouble(_X1Inp - 50), Convert.ToDouble(_Y2Inp));
                    // _Polygon keeps the controls in the x1,y1,x2,y2 text form that the redraw
                    // methods split on commas.
                    _Polygon = _X1Inp - 50 + "," + _Y1Inp + "," + (_X1Inp - 50) + "," + _Y2Inp;
                }
                bezierSegment.Point3 = new Point(Convert.ToDouble(_X2Inp), Convert.ToDouble(_Y2Inp));
                pathFigure.Segments.Add(bezierSegment);
                PathGeometry pathGeometry = new PathGeometry();
                pathGeometry.Figures.Add(pathFigure);
                _Poly.Stroke = new SolidColorBrush(Colors.Black);
                _Poly.StrokeThickness = Convert.ToDouble(LineWidthComboBox.SelectedItem.ToString());
                _Poly.StrokeDashArray = ButtonColors.ParseDashArray(_LineStyle);
                _Poly.Data = pathGeometry;
                DrawingCanvas.Children.Add(_Poly);
            }
        }

        /// <summary>
        /// Appends the committed shape to _dt1 from the drag corners, _Polygon, and the current
        /// width, style and colour selections, then binds the grid again so that it shows the new
        /// row.
        /// </summary>
        private void AddList(int SeqNo)
        {
            if (_ObjectName != "")
            {
                DataRow dataRow = _dt1.NewRow();
                dataRow["ObjectName"] = _ObjectName;
                dataRow["SeqNo"] = SeqNo;
                dataRow["X1"] = _X1Inp;
                dataRow["Y1"] = _Y1Inp;
                dataRow["X2"] = _X2Inp;
                dataRow["Y2"] = _Y2Inp;
                dataRow["Polygon"] = _Polygon;
                dataRow["LineWidth"] = Convert.ToInt32(LineWidthComboBox.SelectedItem.ToString());
                dataRow["Style"] = LineStyleComboBox.SelectedItem.ToString();
                dataRow["Color"] = _Color;
                _dt1.Rows.Add(dataRow);
                // Setting the source to null and then to the view again makes the grid rebind to
                // the table.
                ObjectDataGrid.ItemsSource = null;
                ObjectDataGrid.ItemsSource = _dt1.DefaultView;
            }
        }

        /// <summary>
        /// Rebuilds DrawingCanvas from _dt1: it clears the canvas and draws each row in order with
        /// its stored colour, width, dash style and rotation, so later rows draw over earlier ones.
        /// Image rows set the canvas background, and any other name is treated as a stored chart
        /// design and drawn nested by DrawCircleEraseRect.
        /// </summary>
        private void DrawGridObjectList()
        {
            // The canvas is cleared before the empty check, so an empty table leaves a blank
            // canvas; the background brush is not touched.
            DrawingCanvas.Children.Clear();
            if (ObjectDataGrid.Items.Count <= 0)
            {
                return;
            }
            DataView dataView = (DataView)ObjectDataGrid.ItemsSource;
            // offsetX and offsetY are offsets added to every coordinate. They stay 0 here.
            int offsetX = 0;
            int offsetY = 0;
            int x1 = 0;
            int y1 = 0;
            int x2 = 0;
            int y2 = 0;
            for (int i = 0; i < dataView.Table.Rows.Count; i++)
            {
                x1 = Convert.ToInt32(dataView.Table.Rows[i]["X1"]) + offsetX;
                x2 = Convert.ToInt32(dataView.Table.Rows[i]["X2"]) + offsetX;
                y1 = Convert.ToInt32(dataView.Table.Rows[i]["Y1"]) + offsetY;
                y2 = Convert.ToInt32(dataView.Table.Rows[i]["Y2"]) + offsetY;
                if (dataView.Table.Rows[i]["ObjectName"].ToString() == "line")
                {
                    _Polygon = "0";
                    _LineObj = new Line
                    {
                        Name = dataView.Table.Rows[i]["ObjectName"].ToString() + dataView.Table.Rows[i]["SeqNo"].ToString(),
                        LayoutTransform = new RotateTransform(Convert.ToDouble(dataView.Table.Rows[i]["Polygon"])),
                        Stroke = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString()),
                        StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString())
                    };
                    _LineObj.StrokeDashArray = ButtonColors.ParseDashArray(dataView.Table.Rows[i]["Style"].ToString());
                    _LineObj.X1 = x1;
                    _LineObj.Y1 = y1;
                    _LineObj.X2 = x2;
                    _LineObj.Y2 = y2;
                    DrawingCanvas.Children.Add(_LineObj);
                }
                else if (dataView.Table.Rows[i]["ObjectName"].ToString() == "Rect")
                {
                    _Polygon = "0";
                    _RectObj = new Rectangle
                    {
                        Name = dataView.Table.Rows[i]["ObjectName"].ToString() + dataView.Table.Rows[i]["SeqNo"].ToString()
                    };
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_RectObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_RectObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_RectObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_RectObj, y2);
                    }
                    _RectObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataView.Table.Rows[i]["Polygon"]));
                    _RectObj.Stroke = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString());
                    _RectObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString());
                    _RectObj.StrokeDashArray = ButtonColors.ParseDashArray(dataView.Table.Rows[i]["Style"].ToString());
                    _RectObj.Width = Math.Abs(x2 - x1);
                    _RectObj.Height = Math.Abs(y2 - y1);
                    DrawingCanvas.Children.Add(_RectObj);
                }
                else if (dataView.Table.Rows[i]["ObjectName"].ToString() == "FRect")
                {
                    _Polygon = "0";
                    _RectObj = new Rectangle
                    {
                        Name = dataView.Table.Rows[i]["ObjectName"].ToString() + dataView.Table.Rows[i]["SeqNo"].ToString(),
                        Fill = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString())
                    };
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_RectObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_RectObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_RectObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_RectObj, y2);
                    }
                    _RectObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataView.Table.Rows[i]["Polygon"]));
                    _RectObj.Stroke = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString());
                    _RectObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString());
                    _RectObj.StrokeDashArray = ButtonColors.ParseDashArray(dataView.Table.Rows[i]["Style"].ToString());
                    _RectObj.Width = Math.Abs(x2 - x1);
                    _RectObj.Height = Math.Abs(y2 - y1);
                    DrawingCanvas.Children.Add(_RectObj);
                }
                else if (dataView.Table.Rows[i]["ObjectName"].ToString() == "Circle")
                {
                    _Polygon = "0";
                    _OvalObj = new Ellipse
                    {
                        Name = dataView.Table.Rows[i]["ObjectName"].ToString() + dataView.Table.Rows[i]["SeqNo"].ToString()
                    };
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_OvalObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_OvalObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_OvalObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_OvalObj, y2);
                    }
                    _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataView.Table.Rows[i]["Polygon"]));
                    _OvalObj.Stroke = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString());
                    _OvalObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString());
                    _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataView.Table.Rows[i]["Style"].ToString());
                    _OvalObj.Width = Math.Abs(x2 - x1);
                    _OvalObj.Height = Math.Abs(x2 - x1);
                    DrawingCanvas.Children.Add(_OvalObj);
                }
                else if (dataView.Table.Rows[i]["ObjectName"].ToString() == "FCircle")
                {
                    _Polygon = "0";
                    _OvalObj = new Ellipse
                    {
                        Name = dataView.Table.Rows[i]["ObjectName"].ToString() + dataView.Table.Rows[i]["SeqNo"].ToString(),
                        Fill = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString())
                    };
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_OvalObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_OvalObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_OvalObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_OvalObj, y2);
                    }
                    _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataView.Table.Rows[i]["Polygon"]));
                    _OvalObj.Stroke = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString());
                    _OvalObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString());
                    _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataView.Table.Rows[i]["Style"].ToString());
                    _OvalObj.Width = Math.Abs(x2 - x1);
                    _OvalObj.Height = Math.Abs(x2 - x1);
                    DrawingCanvas.Children.Add(_OvalObj);
                }
                else if (dataView.Table.Rows[i]["ObjectName"].ToString() == "Oval")
                {
                    _Polygon = "0";
                    _OvalObj = new Ellipse
                    {
                        Name = dataView.Table.Rows[i]["ObjectName"].ToString() + dataView.Table.Rows[i]["SeqNo"].ToString()
                    };
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_OvalObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_OvalObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_OvalObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_OvalObj, y2);
                    }
                    _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataView.Table.Rows[i]["Polygon"]));
                    _OvalObj.Stroke = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString());
                    _OvalObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString());
                    _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataView.Table.Rows[i]["Style"].ToString());
                    _OvalObj.Width = Math.Abs(x2 - x1);
                    _OvalObj.Height = Math.Abs(y2 - y1);
                    DrawingCanvas.Children.Add(_OvalObj);
                }
                else if (dataView.Table.Rows[i]["ObjectName"].ToString() == "FOval")
                {
                    _Polygon = "0";
                    _OvalObj = new Ellipse
                    {
                        Name = dataView.Table.Rows[i]["ObjectName"].ToString() + dataView.Table.Rows[i]["SeqNo"].ToString(),
                        Fill = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString())
                    };
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_OvalObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_OvalObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_OvalObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_OvalObj, y2);
                    }
                    _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataView.Table.Rows[i]["Polygon"]));
                    _OvalObj.Stroke = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString());
                    _OvalObj.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString());
                    _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataView.Table.Rows[i]["Style"].ToString());
                    _OvalObj.Width = Math.Abs(x2 - x1);
                    _OvalObj.Height = Math.Abs(y2 - y1);
                    DrawingCanvas.Children.Add(_OvalObj);
                }
                else if (dataView.Table.Rows[i]["ObjectName"].ToString() == "Poly")
                {
                    _Polygon = dataView.Table.Rows[i]["Polygon"].ToString();
                    string[] array = _Polygon.Split(',');
                    _Poly = new Path
                    {
                        Name = dataView.Table.Rows[i]["ObjectName"].ToString() + dataView.Table.Rows[i]["SeqNo"].ToString()
                    };
                    PathFigure pathFigure = new PathFigure
                    {
                        StartPoint = new Point(Convert.ToDouble(x1), Convert.ToDouble(y1))
                    };
                    BezierSegment bezierSegment = new BezierSegment
                    {
                        Point1 = new Point(Convert.ToDouble(array[0]), Convert.ToDouble(array[1])),
                        Point2 = new Point(Convert.ToDouble(array[2]), Convert.ToDouble(array[3])),
                        Point3 = new Point(Convert.ToDouble(x2), Convert.ToDouble(y2))
                    };
                    pathFigure.Segments.Add(bezierSegment);
                    PathGeometry pathGeometry = new PathGeometry();
                    pathGeometry.Figures.Add(pathFigure);
                    _Poly.Stroke = CalStyleDesigner(dataView.Table.Rows[i]["Color"].ToString());
                    _Poly.StrokeThickness = Convert.ToDouble(dataView.Table.Rows[i]["LineWidth"].ToString());
                    _Poly.StrokeDashArray = ButtonColors.ParseDashArray(dataView.Table.Rows[i]["Style"].ToString());
                    _Poly.Data = pathGeometry;
                    DrawingCanvas.Children.Add(_Poly);
                }
                else if (dataView.Table.Rows[i]["ObjectName"].ToString().StartsWith("Img-"))
                {
                    _ImageObj = new ImageBrush();
                    _ImageObj.ImageSource = new BitmapImage(new Uri(_ChartIamgePath + dataView.Table.Rows[i]["ObjectName"].ToString().Replace("Img-", "")));
                    DrawingCanvas.Background = _ImageObj;
                }
                else
                {
                    // Any other ObjectName names a stored chart design inserted by
                    // btnInsertObject_Click: the stored X1 and Y1 give its position, and X2 and Y2
                    // are passed as its width and height.
                    DrawCircleEraseRect(dataView.Table.Rows[i]["ObjectName"].ToString(), Convert.ToDouble(dataView.Table.Rows[i]["X1"]), Convert.ToDouble(dataView.Table.Rows[i]["Y1"]), Convert.ToDouble(dataView.Table.Rows[i]["X2"]), Convert.ToDouble(dataView.Table.Rows[i]["Y2"]));
                }
            }
        }

        /// <summary>
        /// Draws a stored chart design as a child canvas at (X, Y) sized W by H, scaling each of
        /// its objects by W and H over the design's saved ChartW and ChartH. The design is looked
        /// up within the chart style selected now, and the child canvas is added even when no rows
        /// are found.
        /// </summary>
        private void DrawCircleEraseRect(string frameName, double X, double Y, double W, double H)
        {
            Canvas canvas = new Canvas();
            string value = "Select * from ChartDesign where DesignName like '" + SqlText(frameName) + "' and ChartStyle like '" + ChartStyleComboBox.SelectedItem.ToString() + "' order by ObjectSeq";
            DataTable dataTable = DBModule.GetDataTable(value, "ChartMaster", false);
            if (dataTable.Rows.Count > 0)
            {
                double scaleX = 0.0;
                double scaleY = 0.0;
                // For example, W 150 over a saved ChartW of 300 gives scaleX 0.5, so a stored X1
                // of 40 is drawn at 20 inside the child canvas.
                scaleX = W / Convert.ToDouble(dataTable.Rows[0]["ChartW"]);
                scaleY = H / Convert.ToDouble(dataTable.Rows[0]["ChartH"]);
                // Math.Abs keeps the size non-negative, because WPF rejects a negative Width or
                // Height.
                canvas.Width = Math.Abs(W);
                canvas.Height = Math.Abs(H);
                Canvas.SetLeft(canvas, X);
                Canvas.SetTop(canvas, Y);
                double x1 = 0.0;
                double x2 = 0.0;
                double y1 = 0.0;
                double y2 = 0.0;
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    x1 = Convert.ToInt32(dataTable.Rows[i]["X1"]) * scaleX;
                    x2 = Convert.ToInt32(dataTable.Rows[i]["X2"]) * scaleX;
                    y1 = Convert.ToInt32(dataTable.Rows[i]["Y1"]) * scaleY;
                    y2 = Convert.ToInt32(dataTable.Rows[i]["Y2"]) * scaleY;
                    if (dataTable.Rows[i]["ObjectName"].ToString() == "line")
                    {
                        _Polygon = "0";
                        _LineObj = new Line
                        {
                            Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString(),
                            LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"])),
                            Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString()),
                            StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString())
                        };
                        _LineObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        _LineObj.X1 = x1;
                        _LineObj.Y1 = y1;
                        _LineObj.X2 = x2;
                        _LineObj.Y2 = y2;
                        canvas.Children.Add(_LineObj);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "Rect")
                    {
                        _Polygon = "0";
                        _RectObj = new Rectangle
                        {
                            Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString()
                        };
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(_RectObj, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(_RectObj, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(_RectObj, y1);
                        }
                        else
                        {
                            Canvas.SetTop(_RectObj, y2);
                        }
                        _RectObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        _RectObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                        _RectObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                        _RectObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        _RectObj.Width = Math.Abs(x2 - x1);
                        _RectObj.Height = Math.Abs(y2 - y1);
                        canvas.Children.Add(_RectObj);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "FRect")
                    {
                        _Polygon = "0";
                        _RectObj = new Rectangle
                        {
                            Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString(),
                            Fill = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString())
                        };
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(_RectObj, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(_RectObj, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(_RectObj, y1);
                        }
                        else
                        {
                            Canvas.SetTop(_RectObj, y2);
                        }
                        _RectObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        _RectObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                        _RectObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                        _RectObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        _RectObj.Width = Math.Abs(x2 - x1);
                        _RectObj.Height = Math.Abs(y2 - y1);
                        canvas.Children.Add(_RectObj);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "Circle")
                    {
                        _Polygon = "0";
                        _OvalObj = new Ellipse
                        {
                            Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString()
                        };
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(_OvalObj, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(_OvalObj, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(_OvalObj, y1);
                        }
                        else
                        {
                            Canvas.SetTop(_OvalObj, y2);
                        }
                        _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        _OvalObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                        _OvalObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                        _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        _OvalObj.Width = Math.Abs(x2 - x1);
                        _OvalObj.Height = Math.Abs(x2 - x1);
                        canvas.Children.Add(_OvalObj);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "FCircle")
                    {
                        _Polygon = "0";
                        _OvalObj = new Ellipse
                        {
                            Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString(),
                            Fill = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString())
                        };
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(_OvalObj, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(_OvalObj, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(_OvalObj, y1);
                        }
                        else
                        {
                            Canvas.SetTop(_OvalObj, y2);
                        }
                        _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        _OvalObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                        _OvalObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                        _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        _OvalObj.Width = Math.Abs(x2 - x1);
                        _OvalObj.Height = Math.Abs(x2 - x1);
                        canvas.Children.Add(_OvalObj);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "Oval")
                    {
                        _Polygon = "0";
                        _OvalObj = new Ellipse
                        {
                            Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString()
                        };
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(_OvalObj, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(_OvalObj, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(_OvalObj, y1);
                        }
                        else
                        {
                            Canvas.SetTop(_OvalObj, y2);
                        }
                        _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        _OvalObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                        _OvalObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                        _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        _OvalObj.Width = Math.Abs(x2 - x1);
                        _OvalObj.Height = Math.Abs(y2 - y1);
                        canvas.Children.Add(_OvalObj);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "FOval")
                    {
                        _Polygon = "0";
                        _OvalObj = new Ellipse
                        {
                            Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString(),
                            Fill = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString())
                        };
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(_OvalObj, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(_OvalObj, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(_OvalObj, y1);
                        }
                        else
                        {
                            Canvas.SetTop(_OvalObj, y2);
                        }
                        _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        _OvalObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                        _OvalObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                        _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        _OvalObj.Width = Math.Abs(x2 - x1);
                        _OvalObj.Height = Math.Abs(y2 - y1);
                        canvas.Children.Add(_OvalObj);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "Poly")
                    {
                        string text = dataTable.Rows[i]["Polygon"].ToString();
                        char[] separator = new char[1]
                        {
                            ','
                        };
                        string[] array = text.Split(separator);
                        // The control points are scaled with the same factors as the end points,
                        // so the curve keeps its shape at the new size.
                        double control1X = Convert.ToDouble(array[0]) * scaleX;
                        double control2X = Convert.ToDouble(array[2]) * scaleX;
                        double control1Y = Convert.ToDouble(array[1]) * scaleY;
                        double control2Y = Convert.ToDouble(array[3]) * scaleY;
                        _Poly = new Path
                        {
                            Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString()
                        };
                        PathFigure pathFigure = new PathFigure
                        {
                            StartPoint = new Point(Convert.ToDouble(x1), Convert.ToDouble(y1))
                        };
                        BezierSegment bezierSegment = new BezierSegment
                        {
                            Point1 = new Point(control1X, control1Y),
                            Point2 = new Point(control2X, control2Y),
                            Point3 = new Point(Convert.ToDouble(x2), Convert.ToDouble(y2))
                        };
                        pathFigure.Segments.Add(bezierSegment);
                        PathGeometry pathGeometry = new PathGeometry();
                        pathGeometry.Figures.Add(pathFigure);
                        _Poly.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                        _Poly.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                        _Poly.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        _Poly.Data = pathGeometry;
                        canvas.Children.Add(_Poly);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString().StartsWith("Img-"))
                    {
                        ImageBrush imageBrush = new ImageBrush();
                        imageBrush.ImageSource = new BitmapImage(new Uri(_ChartIamgePath + dataTable.Rows[i]["ObjectName"].ToString().Replace("Img-", "")));
                        canvas.Background = imageBrush;
                    }
                }
            }
            // The child canvas is added after the earlier rows' shapes, so the nested design draws
            // above them and below the shapes of later rows.
            DrawingCanvas.Children.Add(canvas);
        }

        /// <summary>
        /// Deletes the object selected in the list, then renumbers the remaining rows 0, 1, 2 so
        /// that SeqNo matches row position again, rebuilds the list names from the new numbers and
        /// redraws.
        /// </summary>
        private void btnDel_Click(object sender, RoutedEventArgs e)
        {
            if (ObjectListComboBox.SelectedItem != null)
            {
                for (int i = 0; i < _dt1.Rows.Count; i++)
                {
                    // The list entry is matched against ObjectName plus SeqNo, e.g. "FOval3", and
                    // only the first match is removed.
                    if (ObjectListComboBox.SelectedItem.ToString() == _dt1.Rows[i]["ObjectName"].ToString() + _dt1.Rows[i]["SeqNo"].ToString())
                    {
                        _dt1.Rows.RemoveAt(i);
                        break;
                    }
                }
                _Flag = true;
                ObjectListComboBox.Items.Clear();
                _SeqNo = 0;
                for (int j = 0; j < _dt1.Rows.Count; j++)
                {
                    // For example, rows with SeqNo 0, 1 and 3 left after removing 2 become 0, 1
                    // and 2, and the list shows names such as "line2" in place of "line3".
                    _dt1.Rows[j]["SeqNo"] = j;
                    ObjectListComboBox.Items.Add(_dt1.Rows[j]["ObjectName"].ToString() + _dt1.Rows[j]["SeqNo"].ToString());
                    _SeqNo = j;
                }
                ObjectListComboBox.SelectedIndex = -1;
                _Flag = false;
                DrawGridObjectList();
                // _SeqNo ends at the last index and is raised by one here, so with three rows left
                // the next object gets 3.
                _SeqNo++;
            }
        }

        /// <summary>
        /// Swaps the designer area for DesignGrid; btnInsertObject_Click and btnCancelInsert_Click
        /// swap it back.
        /// </summary>
        private void btnShowTable_Click(object sender, RoutedEventArgs e)
        {
            DesignerBorder.Visibility = Visibility.Collapsed;
            DesignGrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Refills DesignNameComboBox and InsertDesignComboBox with the design names stored for the
        /// current chart style, selects _ChartDesignName again and selects the first insertable
        /// design, all under _Flag so no design is loaded.
        /// </summary>
        private void FillDesignName()
        {
            string sql = "Select distinct DesignName from ChartDesign where ChartStyle like '" + ChartStyleComboBox.SelectedItem.ToString() + "' order by DesignName";
            DataTable dataTable = DBModule.GetDataTable(sql, "ChartMaster", false);
            _Flag = true;
            DesignNameComboBox.Items.Clear();
            InsertDesignComboBox.Items.Clear();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DesignNameComboBox.Items.Add(dataTable.Rows[i][0].ToString());
                InsertDesignComboBox.Items.Add(dataTable.Rows[i][0].ToString());
            }
            DesignNameComboBox.SelectedIndex = -1;
            // SelectedIndex is set to -1 first, so if _ChartDesignName is not in the new list
            // nothing stays selected.
            DesignNameComboBox.SelectedItem = _ChartDesignName;
            InsertDesignComboBox.SelectedIndex = 0;
            _Flag = false;
        }

        /// <summary>
        /// Refills PopulationComboBox with every population name used in ChartDesign and selects
        /// PopulationName under _Flag.
        /// </summary>
        public void LoadPopulationNames()
        {
            string sql = "Select distinct PopulationName from ChartDesign order by PopulationName";
            DataTable dataTable = DBModule.GetDataTable(sql, "ChartMaster", false);
            _Flag = true;
            PopulationComboBox.Items.Clear();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                PopulationComboBox.Items.Add(dataTable.Rows[i][0].ToString());
            }
            PopulationComboBox.SelectedItem = PopulationName;
            _Flag = false;
        }

        /// <summary>
        /// Saves to ChartDesign for chart styles and to FrameDesign when the style is "Frame".
        /// </summary>
        private void btnSaveChart_Click(object sender, RoutedEventArgs e)
        {
            if (ChartStyleComboBox.SelectedItem.ToString() != "Frame")
            {
                ChartSave();
                return;
            }
            SaveChartFrameDesign();
        }

        /// <summary>
        /// Writes every _dt1 row as one ChartDesign row under the design name and chart style after
        /// the user confirms; if a design with that name and style exists, the user is asked, and
        /// on Yes its rows are deleted first. Each row also carries the chart position, size and
        /// population name, so the loaders can restore them from any row.
        /// </summary>
        private void ChartSave()
        {
            if (_dt1.Rows.Count > 0)
            {
                // The names are captured before the prompt, so the refills at the end select them
                // again.
                _ChartDesignName = DesignNameComboBox.Text;
                PopulationName = PopulationComboBox.Text;
                if (MessageBox.Show("Do you want to save this chart design?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                {
                    return;
                }
                // The empty-name checks run after the confirmation, so the user answers Yes before
                // being told that a name is missing.
                if (DesignNameComboBox.Text == "")
                {
                    MessageBox.Show("Give the Design Name first.");
                    return;
                }
                if (PopulationComboBox.Text == "")
                {
                    MessageBox.Show("Give the Population Name.");
                    return;
                }
                // saveMode records the outcome: 0 means abort, 1 a new name, 2 overwrite after the user
                // agreed.
                byte saveMode = 0;
                int defaultFlag = 0;
                string[] array = new string[5]
                {
                    "Select count(*) from ChartDesign where DesignName like '",
                    SqlText(DesignNameComboBox.Text),
                    "' and ChartStyle like '",
                    ChartStyleComboBox.SelectedItem.ToString(),
                    "'"
                };
                string cmdText = string.Concat(array);
                // A count of zero means a new design; any other count asks before overwriting.
                int existingCount = Convert.ToInt32(DBModule.GetExecuteScalar(cmdText, "ChartMaster", false));
                if (existingCount == 0)
                {
                    saveMode = 1;
                }
                else if (existingCount > 0 && MessageBox.Show("Chart Design with the same name already exist.\r\nOverrite it?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    saveMode = 2;
                }
                if (saveMode == 0)
                {
                    return;
                }
                if (saveMode == 2)
                {
                    string[] array2 = new string[5]
                    {
                        "Select distinct DefaultFlag from ChartDesign where DesignName like '",
                        SqlText(DesignNameComboBox.Text),
                        "' and ChartStyle like '",
                        ChartStyleComboBox.SelectedItem.ToString(),
                        "'"
                    };
                    cmdText = string.Concat(array2);
                    // On overwrite, DefaultFlag is read before the delete and written to the new
                    // rows, so a design marked as default stays default. For a new design defaultFlag
                    // stays 0.
                    defaultFlag = Convert.ToInt32(DBModule.GetExecuteScalar(cmdText, "ChartMaster", false));
                    string[] array3 = new string[5]
                    {
                        "Delete from ChartDesign where ChartStyle='",
                        ChartStyleComboBox.SelectedItem.ToString(),
                        "' and DesignName='",
                        SqlText(DesignNameComboBox.Text),
                        "'"
                    };
                    cmdText = string.Concat(array3);
                    DBModule.GetExecuteNonQuery(cmdText, "ChartMaster", false);
                }
                // The insert uses parameters: the names @p1 to @p19 are built once, and the value
                // array is filled again for each row before the call.
                string[] array4 = new string[19];
                object[] array5 = new object[19];
                for (int i = 0; i < array4.Length; i++)
                {
                    array4[i] = "@p" + (i + 1);
                }
                cmdText = "Insert into ChartDesign(ChartStyle,PopulationName,LineColor,LineStyle,LineWidth,ObjectName,ObjectSeq,DesignName,ChartX,ChartY,ChartW,ChartH,X1,Y1,X2,Y2,Polygon,ImgName,DefaultFlag) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19)";
                for (int j = 0; j < _dt1.Rows.Count; j++)
                {
                    array5[0] = ChartStyleComboBox.SelectedItem.ToString();
                    array5[1] = PopulationComboBox.Text;
                    array5[2] = _dt1.Rows[j]["Color"].ToString();
                    array5[3] = _dt1.Rows[j]["Style"].ToString();
                    array5[4] = _dt1.Rows[j]["LineWidth"].ToString();
                    array5[5] = _dt1.Rows[j]["ObjectName"].ToString();
                    array5[6] = _dt1.Rows[j]["SeqNo"].ToString();
                    array5[7] = DesignNameComboBox.Text;
                    array5[8] = ChartXTextBox.Text;
                    array5[9] = ChartYTextBox.Text;
                    array5[10] = ChartWidthTextBox.Text;
                    array5[11] = ChartHeightTextBox.Text;
                    array5[12] = _dt1.Rows[j]["X1"].ToString();
                    array5[13] = _dt1.Rows[j]["Y1"].ToString();
                    array5[14] = _dt1.Rows[j]["X2"].ToString();
                    array5[15] = _dt1.Rows[j]["Y2"].ToString();
                    array5[16] = _dt1.Rows[j]["Polygon"].ToString();
                    // ImgName holds the file name for image rows, so "Img-sun.png" gives
                    // "sun.png"; it is empty for shapes and inserted designs.
                    array5[17] = (_dt1.Rows[j]["ObjectName"].ToString().StartsWith("Img-") ? _dt1.Rows[j]["ObjectName"].ToString().Replace("Img-", "") : "");
                    array5[18] = defaultFlag;
                    DBModule.GetExecuteNonQuery(cmdText, array4, array5, "ChartMaster", false);
                }
                // Both lists are refilled, so a new design or population name appears and the
                // saved ones stay selected.
                LoadPopulationNames();
                FillDesignName();
            }
            else
            {
                MessageBox.Show("There is no design to save.");
            }
        }

        /// <summary>
        /// Switches the window between chart editing and frame editing: non-frame styles show
        /// DesignNameComboBox and reload its names for the new style, while "Frame" disables the
        /// population controls, shows FrameDesignComboBox and refills it.
        /// </summary>
        private void cmbChartStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_Flag)
            {
                return;
            }
            if (ChartStyleComboBox.SelectedItem.ToString() != "Frame")
            {
                DesignNameComboBox.Visibility = Visibility.Visible;
                FrameDesignComboBox.Visibility = Visibility.Collapsed;
                PopulationComboBox.Text = "";
                // _ChartDesignName is cleared so that FillDesignName does not select a name
                // carried over from the previous style.
                _ChartDesignName = "";
                PopulationComboBox.IsEnabled = true;
                PopulationPreviewButton.IsEnabled = true;
                FillDesignName();
                return;
            }
            PopulationComboBox.Text = "";
            _ChartDesignName = "";
            PopulationComboBox.IsEnabled = false;
            PopulationPreviewButton.IsEnabled = false;
            DesignNameComboBox.Visibility = Visibility.Collapsed;
            FrameDesignComboBox.Visibility = Visibility.Visible;
            FillFrameDesignName();
        }

        /// <summary>
        /// Loads the chosen design; SelectedValue must be non-null, which holds for the user's
        /// choices because the code clears selections only under _Flag.
        /// </summary>
        private void cmbDesignName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_Flag)
            {
                return;
            }
            SelectDesignGrid(ChartStyleComboBox.SelectedItem.ToString(), DesignNameComboBox.SelectedValue.ToString());
        }

        /// <summary>
        /// Replaces the working design with the rows stored for a chart style and design name in
        /// ObjectSeq order: copies them into _dt1 and the object list, restores the chart position,
        /// size and population from the first row, resizes the canvas and redraws. If nothing
        /// matches, the current design is left as it is.
        /// </summary>
        private void SelectDesignGrid(string ChartStyle, string DesignName)
        {
            string[] array = new string[5]
            {
                "Select * from ChartDesign where chartStyle like '",
                ChartStyle,
                "' and DesignName like '",
                SqlText(DesignName),
                "' order by ObjectSeq"
            };
            string sql = string.Concat(array);
            DataTable dataTable = DBModule.GetDataTable(sql, "ChartMaster", false);
            if (dataTable.Rows.Count <= 0)
            {
                return;
            }
            _SelectedImage = "";
            // The background is reset to white, because an earlier image row may have left an
            // ImageBrush there.
            DrawingCanvas.Background = null;
            DrawingCanvas.Background = new SolidColorBrush(Colors.White);
            _dt1.Rows.Clear();
            // _Flag covers both the list refill and the PopulationComboBox selection below.
            _Flag = true;
            ObjectListComboBox.Items.Clear();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DataRow dataRow = _dt1.NewRow();
                dataRow["ObjectName"] = dataTable.Rows[i]["ObjectName"];
                dataRow["SeqNo"] = dataTable.Rows[i]["ObjectSeq"];
                dataRow["X1"] = dataTable.Rows[i]["X1"];
                dataRow["Y1"] = dataTable.Rows[i]["Y1"];
                dataRow["X2"] = dataTable.Rows[i]["X2"];
                dataRow["Y2"] = dataTable.Rows[i]["Y2"];
                dataRow["Polygon"] = dataTable.Rows[i]["Polygon"];
                dataRow["LineWidth"] = dataTable.Rows[i]["LineWidth"];
                dataRow["Style"] = dataTable.Rows[i]["LineStyle"];
                dataRow["Color"] = dataTable.Rows[i]["LineColor"];
                _dt1.Rows.Add(dataRow);
                ObjectListComboBox.Items.Add(dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString());
                // Rows arrive in ObjectSeq order, so _SeqNo ends at the largest stored sequence,
                // and the increment at the end makes it the next free number: sequences 0 to 4
                // leave _SeqNo at 5.
                _SeqNo = Convert.ToInt32(dataTable.Rows[i]["ObjectSeq"]);
            }
            // Every saved row carries the same chart position and size, so the first row is
            // enough.
            ChartXTextBox.Text = dataTable.Rows[0]["ChartX"].ToString();
            ChartYTextBox.Text = dataTable.Rows[0]["ChartY"].ToString();
            ChartWidthTextBox.Text = dataTable.Rows[0]["ChartW"].ToString();
            ChartHeightTextBox.Text = dataTable.Rows[0]["ChartH"].ToString();
            PopulationComboBox.SelectedItem = dataTable.Rows[0]["PopulationName"].ToString();
            ResizeLineRect();
            _Flag = false;
            ObjectDataGrid.ItemsSource = null;
            ObjectDataGrid.ItemsSource = _dt1.DefaultView;
            DrawGridObjectList();
            _SeqNo++;
        }

        /// <summary>
        /// Applies the typed width and height to the canvas; existing shapes are neither moved nor
        /// scaled.
        /// </summary>
        private void ReSize(object sender, RoutedEventArgs e)
        {
            ResizeLineRect();
        }

        /// <summary>
        /// Sizes DrawingCanvas from the width and height boxes and CanvasBorder two units larger in
        /// each direction, so 300 by 200 gives a 302 by 202 border. Both boxes must hold integers,
        /// or Convert.ToInt32 throws.
        /// </summary>
        private void ResizeLineRect()
        {
            CanvasBorder.Width = Convert.ToInt32(ChartWidthTextBox.Text) + 2;
            CanvasBorder.Height = Convert.ToInt32(ChartHeightTextBox.Text) + 2;
            DrawingCanvas.Width = Convert.ToInt32(ChartWidthTextBox.Text);
            DrawingCanvas.Height = Convert.ToInt32(ChartHeightTextBox.Text);
        }

        /// <summary>
        /// Resets the chart to 300 by 300 and redraws; stored coordinates are kept, so objects are
        /// not moved or scaled.
        /// </summary>
        private void btnA11_Click(object sender, RoutedEventArgs e)
        {
            ChartWidthTextBox.Text = "300";
            ChartHeightTextBox.Text = "300";
            ResizeLineRect();
            ObjectDataGrid.ItemsSource = null;
            ObjectDataGrid.ItemsSource = _dt1.DefaultView;
            DrawGridObjectList();
        }

        /// <summary>
        /// Clears and repositions the canvas, then FrameImage draws the design selected in the list
        /// straight from the database, scaled to the current size and with its population text,
        /// rather than drawing _dt1.
        /// </summary>
        private void btnA13_Click(object sender, RoutedEventArgs e)
        {
            DrawingCanvas.Children.Clear();
            DrawingCanvas.Background = null;
            DrawingCanvas.Background = new SolidColorBrush(Colors.White);
            ResizeLineRect();
            Canvas.SetTop(DrawingCanvas, Convert.ToInt32(ChartYTextBox.Text));
            Canvas.SetLeft(DrawingCanvas, Convert.ToInt32(ChartXTextBox.Text));
            FrameImage();
        }

        /// <summary>
        /// Turns a colour key into a brush from ButtonColors.ChartColors; any other value,
        /// including an empty or null string, gives black. The keys are the ones FillDesignStyle
        /// puts in LineColorComboBox.
        /// </summary>
        private Brush CalStyleDesigner(string Style)
        {
            Brush result = new SolidColorBrush(Colors.Black);
            if (Style == "ChartLineColor1")
            {
                result = new SolidColorBrush(ButtonColors.ChartColors.lineColor1);
            }
            else if (Style == "ChartLineColor2")
            {
                result = new SolidColorBrush(ButtonColors.ChartColors.lineColor2);
            }
            else if (Style == "ChartLineColor3")
            {
                result = new SolidColorBrush(ButtonColors.ChartColors.lineColor3);
            }
            else if (Style == "ChartLineColor4")
            {
                result = new SolidColorBrush(ButtonColors.ChartColors.lineColor4);
            }
            else if (Style == "ChartLineColor5")
            {
                result = new SolidColorBrush(ButtonColors.ChartColors.lineColor5);
            }
            else if (Style == "ChartFillColor1")
            {
                result = new SolidColorBrush(ButtonColors.ChartColors.fillColor1);
            }
            else if (Style == "ChartFillColor2")
            {
                result = new SolidColorBrush(ButtonColors.ChartColors.fillColor2);
            }
            else if (Style == "ChartFillColor3")
            {
                result = new SolidColorBrush(ButtonColors.ChartColors.fillColor3);
            }
            else if (Style == "ChartFillColor4")
            {
                result = new SolidColorBrush(ButtonColors.ChartColors.fillColor4);
            }
            else if (Style == "ChartBackColor")
            {
                result = new SolidColorBrush(ButtonColors.ChartColors.backColor);
            }
            return result;
        }

        /// <summary>
        /// Renders the design selected in DesignNameComboBox from ChartDesign, scaled to the width
        /// and height boxes: X values by factorW, Y values by factorH, and population text by the
        /// smaller of the two. Inserted-design rows become nested canvases through DrawFrame, and
        /// population names are drawn last, taken from the first row's PopulationName.
        /// </summary>
        private void FrameImage()
        {
            // DesignNameComboBox must have a selection, or SelectedValue.ToString() throws.
            string[] array = new string[5]
            {
                "Select * from ChartDesign where chartStyle like '",
                ChartStyleComboBox.SelectedItem.ToString(),
                "' and DesignName like '",
                SqlText(DesignNameComboBox.SelectedValue.ToString()),
                "' order by ObjectSeq"
            };
            string sql = string.Concat(array);
            DataTable dataTable = DBModule.GetDataTable(sql, "ChartMaster", false);
            double factorW = 1.0;
            double factorH = 1.0;
            double factor = 1.0;
            if (dataTable.Rows.Count <= 0)
            {
                return;
            }
            double chartW = Convert.ToDouble(dataTable.Rows[0]["ChartW"]);
            double chartH = Convert.ToDouble(dataTable.Rows[0]["ChartH"]);
            double offsetX = 0.0;
            double offsetY = 0.0;
            double width = Convert.ToDouble(ChartWidthTextBox.Text);
            double height = Convert.ToDouble(ChartHeightTextBox.Text);
            // For example, a design saved at 300 by 300 and shown at 600 by 400 gives factorW 2
            // and factorH about 1.33, and factor takes the smaller value, 1.33.
            factorW = width / chartW;
            factorH = height / chartH;
            factor = factorW;
            if (factorW > factorH)
            {
                factor = factorH;
            }
            DrawingCanvas.Children.Clear();
            double x1 = 0.0;
            double x2 = 0.0;
            double y1 = 0.0;
            double y2 = 0.0;
            double w = 0.0;
            double h = 0.0;
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                x1 = (Convert.ToDouble(dataTable.Rows[i]["X1"]) + offsetX) * factorW;
                x2 = (Convert.ToDouble(dataTable.Rows[i]["X2"]) + offsetX) * factorW;
                y1 = (Convert.ToDouble(dataTable.Rows[i]["Y1"]) + offsetY) * factorH;
                y2 = (Convert.ToDouble(dataTable.Rows[i]["Y2"]) + offsetY) * factorH;
                // Width and height come from the unscaled differences times the factors, which
                // equal |x2 - x1| and |y2 - y1| here because both offsets are 0.
                w = Math.Abs(Convert.ToDouble(dataTable.Rows[i]["X2"]) - Convert.ToDouble(dataTable.Rows[i]["X1"])) * factorW;
                h = Math.Abs(Convert.ToDouble(dataTable.Rows[i]["Y2"]) - Convert.ToDouble(dataTable.Rows[i]["Y1"])) * factorH;
                if (dataTable.Rows[i]["ObjectName"].ToString() == "line")
                {
                    _LineObj = new Line
                    {
                        Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString(),
                        LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"])),
                        Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString()),
                        StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString())
                    };
                    _LineObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                    _LineObj.X1 = x1;
                    _LineObj.Y1 = y1;
                    _LineObj.X2 = x2;
                    _LineObj.Y2 = y2;
                    DrawingCanvas.Children.Add(_LineObj);
                }
                else if (dataTable.Rows[i]["ObjectName"].ToString() == "Rect")
                {
                    _RectObj = new Rectangle
                    {
                        Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString()
                    };
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_RectObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_RectObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_RectObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_RectObj, y2);
                    }
                    _RectObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                    _RectObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                    _RectObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                    _RectObj.Width = w;
                    _RectObj.Height = h;
                    DrawingCanvas.Children.Add(_RectObj);
                }
                else if (dataTable.Rows[i]["ObjectName"].ToString() == "FRect")
                {
                    _RectObj = new Rectangle
                    {
                        Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString(),
                        Fill = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString())
                    };
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_RectObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_RectObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_RectObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_RectObj, y2);
                    }
                    _RectObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                    _RectObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                    _RectObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                    _RectObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                    _RectObj.Width = w;
                    _RectObj.Height = h;
                    DrawingCanvas.Children.Add(_RectObj);
                }
                else if (dataTable.Rows[i]["ObjectName"].ToString() == "Circle")
                {
                    _OvalObj = new Ellipse
                    {
                        Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString()
                    };
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_OvalObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_OvalObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_OvalObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_OvalObj, y2);
                    }
                    _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                    _OvalObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                    _OvalObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                    _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                    _OvalObj.Width = w;
                    // Circles again take both their width and their height from the horizontal
                    // size w.
                    _OvalObj.Height = w;
                    DrawingCanvas.Children.Add(_OvalObj);
                }
                else if (dataTable.Rows[i]["ObjectName"].ToString() == "FCircle")
                {
                    _OvalObj = new Ellipse
                    {
                        Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString(),
                        Fill = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString())
                    };
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_OvalObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_OvalObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_OvalObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_OvalObj, y2);
                    }
                    _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                    _OvalObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                    _OvalObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                    _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                    _OvalObj.Width = w;
                    _OvalObj.Height = w;
                    DrawingCanvas.Children.Add(_OvalObj);
                }
                else if (dataTable.Rows[i]["ObjectName"].ToString() == "Oval")
                {
                    _OvalObj = new Ellipse
                    {
                        Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString()
                    };
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_OvalObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_OvalObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_OvalObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_OvalObj, y2);
                    }
                    _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                    _OvalObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                    _OvalObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                    _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                    _OvalObj.Width = w;
                    _OvalObj.Height = h;
                    DrawingCanvas.Children.Add(_OvalObj);
                }
                else if (dataTable.Rows[i]["ObjectName"].ToString() == "FOval")
                {
                    _OvalObj = new Ellipse
                    {
                        Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString(),
                        Fill = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString())
                    };
                    if (x1 < x2)
                    {
                        Canvas.SetLeft(_OvalObj, x1);
                    }
                    else
                    {
                        Canvas.SetLeft(_OvalObj, x2);
                    }
                    if (y1 < y2)
                    {
                        Canvas.SetTop(_OvalObj, y1);
                    }
                    else
                    {
                        Canvas.SetTop(_OvalObj, y2);
                    }
                    _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                    _OvalObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                    _OvalObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                    _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                    _OvalObj.Width = w;
                    _OvalObj.Height = h;
                    DrawingCanvas.Children.Add(_OvalObj);
                }
                else if (dataTable.Rows[i]["ObjectName"].ToString() == "Poly")
                {
                    string text = dataTable.Rows[i]["Polygon"].ToString();
                    char[] separator = new char[1]
                    {
                        ','
                    };
                    string[] points = text.Split(separator);
                    // The control points get the same offset and scale as the end points, so the
                    // curve keeps its shape.
                    double px1 = (Convert.ToDouble(points[0]) + offsetX) * factorW;
                    double px2 = (Convert.ToDouble(points[2]) + offsetX) * factorW;
                    double py1 = (Convert.ToDouble(points[1]) + offsetY) * factorH;
                    double py2 = (Convert.ToDouble(points[3]) + offsetY) * factorH;
                    _Poly = new Path
                    {
                        Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString()
                    };
                    PathFigure pathFigure = new PathFigure
                    {
                        StartPoint = new Point(x1, y1)
                    };
                    BezierSegment bezierSegment = new BezierSegment
                    {
                        Point1 = new Point(px1, py1),
                        Point2 = new Point(px2, py2),
                        Point3 = new Point(x2, y2)
                    };
                    pathFigure.Segments.Add(bezierSegment);
                    PathGeometry pathGeometry = new PathGeometry();
                    pathGeometry.Figures.Add(pathFigure);
                    _Poly.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                    _Poly.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                    _Poly.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                    _Poly.Data = pathGeometry;
                    DrawingCanvas.Children.Add(_Poly);
                }
                else if (dataTable.Rows[i]["ObjectName"].ToString().StartsWith("Img-"))
                {
                    ImageBrush imageBrush = new ImageBrush();
                    imageBrush.ImageSource = new BitmapImage(new Uri(_ChartIamgePath + dataTable.Rows[i]["ObjectName"].ToString().Replace("Img-", "")));
                    DrawingCanvas.Background = imageBrush;
                }
                else
                {
                    // Any other name is a nested design; the scaled X2 and Y2 act as its width and
                    // height, so a stored width of 100 with factorW 2 draws it 200 wide.
                    DrawFrame(dataTable.Rows[i]["ObjectName"].ToString(), x1, y1, x2, y2);
                }
            }
            // DrawPopulation drops the offsets whenever the canvas has a background, and
            // btnA13_Click sets one before calling this method.
            DrawPopulation(factor, factorW, factorH, dataTable.Rows[0]["PopulationName"].ToString(), offsetX, offsetY);
        }

        /// <summary>
        /// Draws a stored chart design as a child canvas at (X, Y) of size W by H, scaling its
        /// objects by W and H over the design's saved ChartW and ChartH, and then adds the design's
        /// population text in a second child canvas at the same place.
        /// </summary>
        private void DrawFrame(string frameName, double X, double Y, double W, double H)
        {
            Canvas canvas = new Canvas();
            string[] array = new string[5]
            {
                "Select * from ChartDesign where DesignName like '",
                SqlText(frameName),
                "' and ChartStyle like '",
                ChartStyleComboBox.SelectedItem.ToString(),
                "' order by ObjectSeq"
            };
            string sql = string.Concat(array);
            DataTable dataTable = DBModule.GetDataTable(sql, "ChartMaster", false);
            double factorW = 1.0;
            double factorH = 1.0;
            double factor = 1.0;
            if (dataTable.Rows.Count > 0)
            {
                factorW = W / Convert.ToDouble(dataTable.Rows[0]["ChartW"]);
                factorH = H / Convert.ToDouble(dataTable.Rows[0]["ChartH"]);
                canvas.Width = Math.Abs(W);
                canvas.Height = Math.Abs(H);
                Canvas.SetTop(canvas, Y);
                Canvas.SetLeft(canvas, X);
                factor = factorW;
                // factor, the smaller of the two scales, is passed on for the font sizes of the
                // population text.
                if (factorW > factorH)
                {
                    factor = factorH;
                }
                double x1 = 0.0;
                double x2 = 0.0;
                double y1 = 0.0;
                double y2 = 0.0;
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    x1 = Convert.ToInt32(dataTable.Rows[i]["X1"]) * factorW;
                    x2 = Convert.ToInt32(dataTable.Rows[i]["X2"]) * factorW;
                    y1 = Convert.ToInt32(dataTable.Rows[i]["Y1"]) * factorH;
                    y2 = Convert.ToInt32(dataTable.Rows[i]["Y2"]) * factorH;
                    if (dataTable.Rows[i]["ObjectName"].ToString() == "line")
                    {
                        _LineObj = new Line
                        {
                            Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString(),
                            LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"])),
                            Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString()),
                            StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString())
                        };
                        _LineObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        _LineObj.X1 = x1;
                        _LineObj.Y1 = y1;
                        _LineObj.X2 = x2;
                        _LineObj.Y2 = y2;
                        canvas.Children.Add(_LineObj);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "Rect")
                    {
                        _RectObj = new Rectangle
                        {
                            Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString()
                        };
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(_RectObj, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(_RectObj, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(_RectObj, y1);
                        }
                        else
                        {
                            Canvas.SetTop(_RectObj, y2);
                        }
                        _RectObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        _RectObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                        _RectObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                        _RectObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        _RectObj.Width = Math.Abs(x2 - x1);
                        _RectObj.Height = Math.Abs(y2 - y1);
                        canvas.Children.Add(_RectObj);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "FRect")
                    {
                        _RectObj = new Rectangle
                        {
                            Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString(),
                            Fill = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString())
                        };
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(_RectObj, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(_RectObj, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(_RectObj, y1);
                        }
                        else
                        {
                            Canvas.SetTop(_RectObj, y2);
                        }
                        _RectObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        _RectObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                        _RectObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                        _RectObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        _RectObj.Width = Math.Abs(x2 - x1);
                        _RectObj.Height = Math.Abs(y2 - y1);
                        canvas.Children.Add(_RectObj);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "Circle")
                    {
                        _OvalObj = new Ellipse
                        {
                            Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString()
                        };
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(_OvalObj, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(_OvalObj, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(_OvalObj, y1);
                        }
                        else
                        {
                            Canvas.SetTop(_OvalObj, y2);
                        }
                        _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        _OvalObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                        _OvalObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                        _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        _OvalObj.Width = Math.Abs(x2 - x1);
                        _OvalObj.Height = Math.Abs(x2 - x1);
                        canvas.Children.Add(_OvalObj);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "FCircle")
                    {
                        _OvalObj = new Ellipse
                        {
                            Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString(),
                            Fill = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString())
                        };
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(_OvalObj, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(_OvalObj, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(_OvalObj, y1);
                        }
                        else
                        {
                            Canvas.SetTop(_OvalObj, y2);
                        }
                        _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        _OvalObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                        _OvalObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                        _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        _OvalObj.Width = Math.Abs(x2 - x1);
                        _OvalObj.Height = Math.Abs(x2 - x1);
                        canvas.Children.Add(_OvalObj);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "Oval")
                    {
                        _OvalObj = new Ellipse
                        {
                            Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString()
                        };
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(_OvalObj, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(_OvalObj, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(_OvalObj, y1);
                        }
                        else
                        {
                            Canvas.SetTop(_OvalObj, y2);
                        }
                        _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        _OvalObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                        _OvalObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                        _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        _OvalObj.Width = Math.Abs(x2 - x1);
                        _OvalObj.Height = Math.Abs(y2 - y1);
                        canvas.Children.Add(_OvalObj);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "FOval")
                    {
                        _OvalObj = new Ellipse
                        {
                            Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString(),
                            Fill = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString())
                        };
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(_OvalObj, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(_OvalObj, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(_OvalObj, y1);
                        }
                        else
                        {
                            Canvas.SetTop(_OvalObj, y2);
                        }
                        _OvalObj.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        _OvalObj.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                        _OvalObj.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                        _OvalObj.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        _OvalObj.Width = Math.Abs(x2 - x1);
                        _OvalObj.Height = Math.Abs(y2 - y1);
                        canvas.Children.Add(_OvalObj);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "Poly")
                    {
                        string text = dataTable.Rows[i]["Polygon"].ToString();
                        char[] separator = new char[1]
                        {
                            ','
                        };
                        string[] points = text.Split(separator);
                        double px1 = Convert.ToDouble(points[0]) * factorW;
                        double px2 = Convert.ToDouble(points[2]) * factorW;
                        double py1 = Convert.ToDouble(points[1]) * factorH;
                        double py2 = Convert.ToDouble(points[3]) * factorH;
                        _Poly = new Path
                        {
                            Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString()
                        };
                        PathFigure pathFigure = new PathFigure
                        {
                            StartPoint = new Point(x1, y1)
                        };
                        BezierSegment bezierSegment = new BezierSegment
                        {
                            Point1 = new Point(px1, py1),
                            Point2 = new Point(px2, py2),
                            Point3 = new Point(x2, y2)
                        };
                        pathFigure.Segments.Add(bezierSegment);
                        PathGeometry pathGeometry = new PathGeometry();
                        pathGeometry.Figures.Add(pathFigure);
                        _Poly.Stroke = CalStyleDesigner(dataTable.Rows[i]["LineColor"].ToString());
                        _Poly.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString());
                        _Poly.StrokeDashArray = ButtonColors.ParseDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        _Poly.Data = pathGeometry;
                        canvas.Children.Add(_Poly);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString().StartsWith("Img-"))
                    {
                        ImageBrush imageBrush = new ImageBrush();
                        imageBrush.ImageSource = new BitmapImage(new Uri(_ChartIamgePath + dataTable.Rows[i]["ObjectName"].ToString().Replace("Img-", "")));
                        canvas.Background = imageBrush;
                    }
                }
            }
            // The design's canvas is added before the population canvas, so the text draws on top.
            DrawingCanvas.Children.Add(canvas);
            // Population text is drawn only when the design was found, and its name comes from the
            // design's first row.
            if (dataTable.Rows.Count > 0)
            {
                DrawFramePopulation(factor, factorW, factorH, dataTable.Rows[0]["PopulationName"].ToString(), X, Y, W, H);
            }
        }

        /// <summary>
        /// Moves one coordinate of the selected object up by one unit, chosen by the RepeatButton's
        /// Tag (X1Up, X2Up, Y1Up or Y2Up) and clamped at the chart width for X or the chart height
        /// for Y, then redraws. When the Polygon column is current and the row is a Poly curve, it
        /// moves a control point instead.
        /// </summary>
        private void btnZCU_Click(object sender, RoutedEventArgs e)
        {
            string tag = ((RepeatButton)sender).Tag.ToString();
            // Display index 6 is Polygon while the grid shows _dt1's columns in their declared
            // order; the tag then picks the part of the control points to move: X1 and Y1 for the
            // first point, X2 and Y2 for the second.
            if (_SelectedCol == 6 && _dt1.Rows[_SelectedRow]["ObjectName"].ToString() == "Poly")
            {
                char[] separator = new char[1]
                {
                    ','
                };
                string text = _dt1.Rows[_SelectedRow]["Polygon"].ToString();
                string[] array = text.Split(separator);
                if (tag == "X1Up")
                {
                    // With a chart width of 300, a control x of 299 becomes 300 and stays 300 on
                    // further presses.
                    array[0] = Convert.ToString(Convert.ToInt32(array[0]) + 1);
                    if (Convert.ToInt32(array[0]) > Convert.ToInt32(ChartWidthTextBox.Text))
                    {
                        array[0] = ChartWidthTextBox.Text;
                    }
                }
                else if (tag == "X2Up")
                {
                    array[2] = Convert.ToString(Convert.ToInt32(array[2]) + 1);
                    if (Convert.ToInt32(array[2]) > Convert.ToInt32(ChartWidthTextBox.Text))
                    {
                        array[2] = ChartWidthTextBox.Text;
                    }
                }
                else if (tag == "Y1Up")
                {
                    array[1] = Convert.ToString(Convert.ToInt32(array[1]) + 1);
                    if (Convert.ToInt32(array[1]) > Convert.ToInt32(ChartHeightTextBox.Text))
                    {
                        array[1] = ChartHeightTextBox.Text;
                    }
                }
                else if (tag == "Y2Up")
                {
                    array[3] = Convert.ToString(Convert.ToInt32(array[3]) + 1);
                    if (Convert.ToInt32(array[3]) > Convert.ToInt32(ChartHeightTextBox.Text))
                    {
                        array[3] = ChartHeightTextBox.Text;
                    }
                }
                // The parts are joined back in x1,y1,x2,y2 order.
                string text2 = array[0] + "," + array[1] + "," + array[2] + "," + array[3];
                _dt1.Rows[_SelectedRow]["Polygon"] = text2;
            }
            else if (tag == "X1Up")
            {
                _ColumnName = "X1";
                // The limit is the chart width itself, not the chart position plus width: an X1 of
                // 299 in a 300-wide chart goes to 300 and no further.
                if (Convert.ToInt32(_dt1.Rows[_SelectedRow][_ColumnName]) + 1 > Convert.ToInt32(ChartWidthTextBox.Text))
                {
                    _dt1.Rows[_SelectedRow][_ColumnName] = Convert.ToInt32(ChartWidthTextBox.Text);
                }
                else
                {
                    _dt1.Rows[_SelectedRow][_ColumnName] = Convert.ToInt32(_dt1.Rows[_SelectedRow][_ColumnName]) + 1;
                }
            }
            else if (tag == "X2Up")
            {
                _ColumnName = "X2";
                if (Convert.ToInt32(_dt1.Rows[_SelectedRow][_ColumnName]) + 1 > Convert.ToInt32(ChartWidthTextBox.Text))
                {
                    _dt1.Rows[_SelectedRow][_ColumnName] = Convert.ToInt32(ChartWidthTextBox.Text);
                }
                else
                {
                    _dt1.Rows[_SelectedRow][_ColumnName] = Convert.ToInt32(_dt1.Rows[_SelectedRow][_ColumnName]) + 1;
                }
            }
            else if (tag == "Y1Up")
            {
                _ColumnName = "Y1";
                if (Convert.ToInt32(_dt1.Rows[_SelectedRow][_ColumnName]) + 1 > Convert.ToInt32(ChartHeightTextBox.Text))
                {
                    _dt1.Rows[_SelectedRow][_ColumnName] = Convert.ToInt32(ChartHeightTextBox.Text);
                }
                else
                {
                    _dt1.Rows[_SelectedRow][_ColumnName] = Convert.ToInt32(_dt1.Rows[_SelectedRow][_ColumnName]) + 1;
                }
            }
            else if (tag == "Y2Up")
            {
                _ColumnName = "Y2";
                if (Convert.ToInt32(_dt1.Rows[_SelectedRow][_ColumnName]) + 1 > Convert.ToInt32(ChartHeightTextBox.Text))
                {
                    _dt1.Rows[_SelectedRow][_ColumnName] = Convert.ToInt32(ChartHeightTextBox.Text);
                }
                else
                {
                    _dt1.Rows[_SelectedRow][_ColumnName] = Convert.ToInt32(_dt1.Rows[_SelectedRow][_ColumnName]) + 1;
                }
            }
            DrawGridObjectList();
        }

        /// <summary>
        /// Mirror of btnZCU_Click for the Down tags: each step subtracts one, and the lower limit
        /// is the value in the ChartX or ChartY box rather than zero.
        /// </summary>
        private void btnZCD_Click(object sender, RoutedEventArgs e)
        {
            string tag = ((RepeatButton)sender).Tag.ToString();
            if (_SelectedCol == 6 && _dt1.Rows[_SelectedRow]["ObjectName"].ToString() == "Poly")
            {
                char[] separator = new char[1]
                {
                    ','
                };
                string text = _dt1.Rows[_SelectedRow]["Polygon"].ToString();
                string[] array = text.Split(separator);
                if (tag == "X1Down")
                {
                    array[0] = Convert.ToString(Convert.ToInt32(array[0]) - 1);
                    if (Convert.ToInt32(array[0]) < Convert.ToInt32(ChartXTextBox.Text))
                    {
                        array[0] = ChartXTextBox.Text;
                    }
                }
                else if (tag == "X2Down")
                {
                    array[2] = Convert.ToString(Convert.ToInt32(array[2]) - 1);
                    if (Convert.ToInt32(array[2]) < Convert.ToInt32(ChartXTextBox.Text))
                    {
                        array[2] = ChartXTextBox.Text;
                    }
                }
                else if (tag == "Y1Down")
                {
                    array[1] = Convert.ToString(Convert.ToInt32(array[1]) - 1);
                    if (Convert.ToInt32(array[1]) < Convert.ToInt32(ChartYTextBox.Text))
                    {
                        array[1] = ChartYTextBox.Text;
                    }
                }
                else if (tag == "Y2Down")
                {
                    array[3] = Convert.ToString(Convert.ToInt32(array[3]) - 1);
                    if (Convert.ToInt32(array[3]) < Convert.ToInt32(ChartYTextBox.Text))
                    {
                        array[3] = ChartYTextBox.Text;
                    }
                }
                string text2 = array[0] + "," + array[1] + "," + array[2] + "," + array[3];
                _dt1.Rows[_SelectedRow]["Polygon"] = text2;
            }
            else if (tag == "X1Down")
            {
                _ColumnName = "X1";
                // With ChartX at 10, an X1 of 10 would become 9, so it is set back to 10.
                if (Convert.ToInt32(_dt1.Rows[_SelectedRow][_ColumnName]) - 1 < Convert.ToInt32(ChartXTextBox.Text))
                {
                    _dt1.Rows[_SelectedRow][_ColumnName] = Convert.ToInt32(ChartXTextBox.Text);
                }
                else
                {
                    _dt1.Rows[_SelectedRow][_ColumnName] = Convert.ToInt32(_dt1.Rows[_SelectedRow][_ColumnName]) - 1;
                }
            }
            else if (tag == "X2Down")
            {
                _ColumnName = "X2";
                if (Convert.ToInt32(_dt1.Rows[_SelectedRow][_ColumnName]) - 1 < Convert.ToInt32(ChartXTextBox.Text))
                {
                    _dt1.Rows[_SelectedRow][_ColumnName] = Convert.ToInt32(ChartXTextBox.Text);
                }
                else
                {
                    _dt1.Rows[_SelectedRow][_ColumnName] = Convert.ToInt32(_dt1.Rows[_SelectedRow][_ColumnName]) - 1;
                }
            }
            else if (tag == "Y1Down")
            {
                _ColumnName = "Y1";
                if (Convert.ToInt32(_dt1.Rows[_SelectedRow][_ColumnName]) - 1 < Convert.ToInt32(ChartYTextBox.Text))
                {
                    _dt1.Rows[_SelectedRow][_ColumnName] = Convert.ToInt32(ChartYTextBox.Text);
                }
                else
                {
                    _dt1.Rows[_SelectedRow][_ColumnName] = Convert.ToInt32(_dt1.Rows[_SelectedRow][_ColumnName]) - 1;
                }
            }
            else if (tag == "Y2Down")
            {
                _ColumnName = "Y2";
                if (Convert.ToInt32(_dt1.Rows[_SelectedRow][_ColumnName]) - 1 < Convert.ToInt32(ChartYTextBox.Text))
                {
                    _dt1.Rows[_SelectedRow][_ColumnName] = Convert.ToInt32(ChartYTextBox.Text);
                }
                else
                {
                    _dt1.Rows[_SelectedRow][_ColumnName] = Convert.ToInt32(_dt1.Rows[_SelectedRow][_ColumnName]) - 1;
                }
            }
            DrawGridObjectList();
        }

        /// <summary>
        /// Lists the chart designs of the chosen insert style in InsertDesignComboBox and selects
        /// the first, which is the design btnInsertObject_Click will add.
        /// </summary>
        private void cmbInsertStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_Flag)
            {
                return;
            }
            string sql = "Select distinct DesignName from ChartDesign where ChartStyle like '" + InsertStyleComboBox.SelectedItem.ToString() + "' order by DesignName";
            DataTable dataTable = DBModule.GetDataTable(sql, "ChartMaster", false);
            _Flag = true;
            InsertDesignComboBox.Items.Clear();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                InsertDesignComboBox.Items.Add(dataTable.Rows[i][0].ToString());
            }
            InsertDesignComboBox.SelectedIndex = 0;
            _Flag = false;
        }

        /// <summary>
        /// Rotates the selected shape one degree clockwise by adding 1 to its Polygon angle and
        /// redrawing; the row's Polygon must hold a single number, so a curve's control-point text
        /// makes Convert.ToInt32 throw.
        /// </summary>
        private void btnA24_Click(object sender, RoutedEventArgs e)
        {
            _dt1.Rows[_SelectedRow]["Polygon"] = Convert.ToInt32(_dt1.Rows[_SelectedRow]["Polygon"]) + 1;
            DrawGridObjectList();
        }

        /// <summary>
        /// Rotates the selected shape one degree anticlockwise by subtracting 1 from its Polygon
        /// angle; it has the same single-number requirement as btnA24_Click.
        /// </summary>
        private void btnA23_Click(object sender, RoutedEventArgs e)
        {
            _dt1.Rows[_SelectedRow]["Polygon"] = Convert.ToInt32(_dt1.Rows[_SelectedRow]["Polygon"]) - 1;
            DrawGridObjectList();
        }

        /// <summary>
        /// Adds a picture chosen in a file dialog as an "Img-" row, which the redraw paints as the
        /// canvas background. Only the file name is kept and rendering loads it from
        /// _ChartIamgePath, so the file must also be present in that folder.
        /// </summary>
        private void btnAddImg_Click(object sender, RoutedEventArgs e)
        {
            string[] value = null;
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Image Files|*.jpg;*.gif;*.png;*.bmp";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.FilterIndex = 1;
            openFileDialog.InitialDirectory = _DatabasePath;
            _SelectedImage = "";
            bool? result = openFileDialog.ShowDialog();
            // A cancelled dialog returns false and leaves _SelectedImage empty with no row added.
            if (!result.Value)
            {
                return;
            }
            string fileName = openFileDialog.FileName;
            char[] separator = new char[1]
            {
                '\\'
            };
            value = fileName.Split(separator);
            // The file name is the last backslash-separated segment, so ...\pics\sun.png gives
            // sun.png, and with _SeqNo 3 the list entry is "Img-sun.png3".
            _SelectedImage = value[value.Length - 1];
            _Polygon = "0";
            _ShapeName = "Img-" + _SelectedImage + _SeqNo;
            DataRow dataRow = _dt1.NewRow();
            dataRow["ObjectName"] = "Img-" + _SelectedImage;
            dataRow["SeqNo"] = _SeqNo;
            // The row's corners are filled from the chart position and size boxes; the redraw does
            // not use them for image rows.
            dataRow["X1"] = Convert.ToInt32(ChartXTextBox.Text);
            dataRow["Y1"] = Convert.ToInt32(ChartYTextBox.Text);
            dataRow["X2"] = Convert.ToInt32(ChartWidthTextBox.Text);
            dataRow["Y2"] = Convert.ToInt32(ChartHeightTextBox.Text);
            dataRow["Polygon"] = _Polygon;
            dataRow["LineWidth"] = Convert.ToInt32(LineWidthComboBox.SelectedItem.ToString());
            dataRow["Style"] = LineStyleComboBox.SelectedItem.ToString();
            dataRow["Color"] = _Color;
            _dt1.Rows.Add(dataRow);
            ObjectDataGrid.ItemsSource = null;
            ObjectDataGrid.ItemsSource = _dt1.DefaultView;
            _Flag = true;
            ObjectListComboBox.Items.Add(_ShapeName);
            _Flag = false;
            DrawGridObjectList();
            _SeqNo++;
        }

        /// <summary>
        /// Replaces the editor with a ChartPopulation view of the selected population and design,
        /// passing the current chart position and size and the image folder, and hides MainPanel.
        /// PopulationComboBox and DesignNameComboBox must both have a selection, or ToString() on a
        /// null item throws.
        /// </summary>
        public void OnPopulationPreviewClick(object sender, RoutedEventArgs e)
        {
            PopulationHostGrid.Children.Clear();
            _cht = new ChartPopulation();
            _cht.DefaultDesign = PopulationComboBox.SelectedItem.ToString();
            _cht.SetChartStyle(ChartStyleComboBox.SelectedItem.ToString());
            _cht.SetDesignName(DesignNameComboBox.SelectedItem.ToString());
            _cht.ImageBaseUrl = _ChartIamgePath;
            _cht.xTextBox.Text = ChartXTextBox.Text;
            _cht.yTextBox.Text = ChartYTextBox.Text;
            _cht.x2TextBox.Text = ChartWidthTextBox.Text;
            _cht.y2TextBox.Text = ChartHeightTextBox.Text;
            _cht.RenderChart();
            _cht.BuildDataTables();
            PopulationHostGrid.Children.Add(_cht);
            PopulationTitleLabel.Content = "Chart Population";
            MainPanel.Visibility = Visibility.Collapsed;
            PopulationHostGrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Positions _txtPopName, which must be set before the call. Width 0 marks an entry without
        /// a box: it is centred, and its position goes through ButtonColors.TextLeft.
        /// </summary>
        private void DrawText(int X, int Y, string Align, double FontSZ, int PopName, double OffsetX, double OffsetY, double FactorW, double FactorH, double Width, double Height, int Angle)
        {
            if (Width == 0.0)
            {
                // FontSZ is forced to 1, so the text sits 5 units above Y: a Y of 100 with FactorH
                // 2 and no offset gives a top of 190.
                FontSZ = 1.0;
                _txtPopName.TextAlignment = TextAlignment.Center;
                Canvas.SetTop(_txtPopName, (Y - 5.0 * FontSZ + OffsetY) * FactorH);
                Canvas.SetLeft(_txtPopName, ButtonColors.TextLeft((X + OffsetX) * FactorW, Align, FontSZ, PopName));
                return;
            }
            switch (Align)
            {
                case "Left":
                    _txtPopName.TextAlignment = TextAlignment.Left;
                    break;
                case "Right":
                    _txtPopName.TextAlignment = TextAlignment.Right;
                    break;
                default:
                    _txtPopName.TextAlignment = TextAlignment.Center;
                    break;
            }
            // Boxed entries get a pink background, and their position ignores OffsetX, OffsetY and
            // FontSZ.
            _txtPopName.Background = Brushes.LightPink;
            // With a non-zero Angle the scale factors swap: a 40 by 10 box with FactorW 2 and
            // FactorH 1 becomes 40 by 20 instead of 80 by 10.
            if (Angle != 0)
            {
                _txtPopName.Width = Width * FactorH;
                _txtPopName.Height = Height * FactorW;
            }
            else
            {
                _txtPopName.Width = Width * FactorW;
                _txtPopName.Height = Height * FactorH;
            }
            double value = Y * FactorH;
            Canvas.SetTop(_txtPopName, value);
            value = X * FactorW;
            Canvas.SetLeft(_txtPopName, value);
        }

        /// <summary>
        /// Adds one text block per population entry stored for popName in ChartPopMaster
        /// (LanguageCode 0 and Population 1) directly on DrawingCanvas; reSizeFactor sizes each
        /// block and DrawText positions it with the separate width and height factors.
        /// </summary>
        private void DrawPopulation(double reSizeFactor, double reSizeFactorW, double reSizeFactorH, string popName, double X, double Y)
        {
            // When the canvas has a background, the offsets are dropped.
            if (DrawingCanvas.Background != null)
            {
                X = 0.0;
                Y = 0.0;
            }
            string sql = "Select * from ChartPopMaster where PopulationName like '" + SqlText(popName) + "' and LanguageCode=0 and Population=1";
            DataTable dataTable = DBModule.GetDataTable(sql, "ChartMaster", false);
            if (dataTable.Rows.Count <= 0)
            {
                return;
            }
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // textSize is the stored font size divided by 10 and scaled, so 12 with a factor
                // of 1.5 gives 1.8, while the text block's FontSize is the unreduced 12 × 1.5 =
                // 18.
                double textSize = Convert.ToDouble(dataTable.Rows[i]["FontSize"]) / 10.0 * reSizeFactor;
                int population = Convert.ToInt32(dataTable.Rows[i]["Population"].ToString());
                int houseNo = Convert.ToInt32(dataTable.Rows[i]["HouseNo"].ToString());
                // Names take the form Pop_population_house_populationNo, e.g. Pop_1_3_2.
                _ShapeName = "Pop_" + population + "_" + houseNo + "_" + Convert.ToInt32(dataTable.Rows[i]["PopulationNo"]);
                // Every entry gets the same fixed sample text and font family and is rotated by
                // its stored Angle.
                _txtPopName = new TextBlock
                {
                    Name = _ShapeName,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    TextAlignment = TextAlignment.Center,
                    FontFamily = new FontFamily("LeoPalmEng01"),
                    Text = "Su",
                    FontSize = Convert.ToDouble(dataTable.Rows[i]["FontSize"]) * reSizeFactor,
                    LayoutTransform = new RotateTransform(Convert.ToInt32(dataTable.Rows[i]["Angle"]))
                };
                // The value 2 goes to DrawText as PopName, which forwards it to
                // ButtonColors.TextLeft for entries without a box.
                DrawText(Convert.ToInt32(dataTable.Rows[i]["X"]), Convert.ToInt32(dataTable.Rows[i]["Y"]), dataTable.Rows[i]["Align"].ToString(), textSize, 2, X, Y, reSizeFactorW, reSizeFactorH, Convert.ToDouble(dataTable.Rows[i]["Width"]), Convert.ToDouble(dataTable.Rows[i]["Height"]), Convert.ToInt32(dataTable.Rows[i]["Angle"]));
                DrawingCanvas.Children.Add(_txtPopName);
            }
        }

        /// <summary>
        /// Uses the same population lookup as DrawPopulation, but puts the text blocks into a new
        /// child canvas placed at (X, Y) and sized W by H, so positions are relative to the nested
        /// design; the offsets are 0 and the entries are neither rotated nor given an angle for
        /// DrawText.
        /// </summary>
        private void DrawFramePopulation(double reSizeFactor, double reSizeFactorW, double reSizeFactorH, string popName, double X, double Y, double W, double H)
        {
            Canvas canvas = new Canvas();
            canvas.Width = Math.Abs(W);
            canvas.Height = Math.Abs(H);
            Canvas.SetLeft(canvas, X);
            Canvas.SetTop(canvas, Y);
            string sql = "Select * from ChartPopMaster where PopulationName like '" + SqlText(popName) + "' and LanguageCode=0 and Population=1";
            DataTable dataTable = DBModule.GetDataTable(sql, "ChartMaster", false);
            if (dataTable.Rows.Count > 0)
            {
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    double textSize = Convert.ToDouble(dataTable.Rows[i]["FontSize"]) / 10.0 * reSizeFactor;
                    int population = Convert.ToInt32(dataTable.Rows[i]["Population"].ToString());
                    int houseNo = Convert.ToInt32(dataTable.Rows[i]["HouseNo"].ToString());
                    _ShapeName = "Pop_" + population + "_" + houseNo + "_" + Convert.ToInt32(dataTable.Rows[i]["PopulationNo"]);
                    _txtPopName = new TextBlock
                    {
                        Name = _ShapeName,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        VerticalAlignment = VerticalAlignment.Center,
                        TextAlignment = TextAlignment.Center,
                        FontFamily = new FontFamily("LeoPalmEng01"),
                        Text = "Su",
                        FontSize = Convert.ToDouble(dataTable.Rows[i]["FontSize"]) * reSizeFactor
                    };
                    DrawText(Convert.ToInt32(dataTable.Rows[i]["X"]), Convert.ToInt32(dataTable.Rows[i]["Y"]), dataTable.Rows[i]["Align"].ToString(), textSize, 2, 0.0, 0.0, reSizeFactorW, reSizeFactorH, Convert.ToDouble(dataTable.Rows[i]["Width"]), Convert.ToDouble(dataTable.Rows[i]["Height"]), 0);
                    canvas.Children.Add(_txtPopName);
                }
            }
            // The child canvas is added even when no entries are found.
            DrawingCanvas.Children.Add(canvas);
        }

        /// <summary>
        /// Opens BorderMaster as a separate window that does not block this one.
        /// </summary>
        private void btnBorder_Click(object sender, RoutedEventArgs e)
        {
            BorderMaster borderMaster = new BorderMaster();
            borderMaster.Show();
        }

        public void OnCloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Saves to FrameDesign whatever chart style is selected, whereas btnSaveChart_Click
        /// chooses the table by style.
        /// </summary>
        private void btnSaveFrame_Click(object sender, RoutedEventArgs e)
        {
            SaveChartFrameDesign();
        }

        /// <summary>
        /// Writes every _dt1 row as a FrameDesign row under the frame name after confirmation,
        /// deleting an existing frame of that name first if the user agrees. Frames are keyed by
        /// name alone and saved with DefaultFlag 0, and their position and size come from the same
        /// chart boxes.
        /// </summary>
        private void SaveChartFrameDesign()
        {
            if (_dt1.Rows.Count <= 0)
            {
                MessageBox.Show("There is no design to save.");
                return;
            }
            // Captured before the prompt, so that FillFrameDesignName selects the saved frame
            // again.
            _FrDesignName = FrameDesignComboBox.Text;
            if (MessageBox.Show("Do you want to save this Frame Design?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                if (FrameDesignComboBox.Text == "")
                {
                    MessageBox.Show("Give the Frame Design Name first.");
                    return;
                }
                string cmdText = "Select count(*) from FrameDesign where DesignName like '" + SqlText(FrameDesignComboBox.Text) + "'";
                int existingCount = Convert.ToInt32(DBModule.GetExecuteScalar(cmdText, "ChartMaster", false));
                byte saveMode = 0;
                if (existingCount == 0)
                {
                    saveMode = 1;
                }
                else if (existingCount > 0 && MessageBox.Show("Frame Design with the same name already exist.\r\nOverrite it?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    saveMode = 2;
                }
                if (saveMode == 0)
                {
                    return;
                }
                if (saveMode == 2)
                {
                    cmdText = "Delete from FrameDesign where DesignName='" + SqlText(FrameDesignComboBox.Text) + "'";
                    DBModule.GetExecuteNonQuery(cmdText, "ChartMaster", false);
                }
                // Seventeen parameters, @p1 to @p17, match the column list in order.
                string[] array = new string[17];
                object[] array2 = new object[17];
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = "@p" + (i + 1);
                }
                cmdText = "Insert into FrameDesign(LineColor,LineStyle,LineWidth,ObjectName,ObjectSeq,DesignName,FrameX,FrameY,FrameW,FrameH,X1,Y1,X2,Y2,Polygon,ImgName,DefaultFlag) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17)";
                for (int j = 0; j < _dt1.Rows.Count; j++)
                {
                    array2[0] = _dt1.Rows[j]["Color"].ToString();
                    array2[1] = _dt1.Rows[j]["Style"].ToString();
                    array2[2] = _dt1.Rows[j]["LineWidth"].ToString();
                    array2[3] = _dt1.Rows[j]["ObjectName"].ToString();
                    array2[4] = _dt1.Rows[j]["SeqNo"].ToString();
                    array2[5] = FrameDesignComboBox.Text;
                    array2[6] = ChartXTextBox.Text;
                    array2[7] = ChartYTextBox.Text;
                    array2[8] = ChartWidthTextBox.Text;
                    array2[9] = ChartHeightTextBox.Text;
                    array2[10] = _dt1.Rows[j]["X1"].ToString();
                    array2[11] = _dt1.Rows[j]["Y1"].ToString();
                    array2[12] = _dt1.Rows[j]["X2"].ToString();
                    array2[13] = _dt1.Rows[j]["Y2"].ToString();
                    array2[14] = _dt1.Rows[j]["Polygon"].ToString();
                    array2[15] = (_dt1.Rows[j]["ObjectName"].ToString().StartsWith("Img-") ? _dt1.Rows[j]["ObjectName"].ToString().Replace("Img-", "") : "");
                    array2[16] = 0;
                    DBModule.GetExecuteNonQuery(cmdText, array, array2, "ChartMaster", false);
                }
                // Refilling with _FrDesignName set selects the frame again, which reloads it from
                // the database through cmbFrameDesign_SelectionChanged.
                FillFrameDesignName();
            }
        }

        /// <summary>
        /// Refills FrameDesignComboBox with every stored frame name.
        /// </summary>
        private void FillFrameDesignName()
        {
            string sql = "Select distinct DesignName from FrameDesign order by DesignName";
            DataTable dataTable = DBModule.GetDataTable(sql, "ChartMaster", false);
            _Flag = true;
            FrameDesignComboBox.Items.Clear();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                FrameDesignComboBox.Items.Add(dataTable.Rows[i]["DesignName"].ToString());
            }
            FrameDesignComboBox.SelectedIndex = -1;
            _Flag = false;
            // This selection is made after _Flag is cleared, so when _FrDesignName is in the list
            // the change runs cmbFrameDesign_SelectionChanged and loads that frame; at startup the
            // name is unset and nothing loads.
            FrameDesignComboBox.SelectedItem = _FrDesignName;
        }

        /// <summary>
        /// Loads the chosen frame into the editor.
        /// </summary>
        private void cmbFrameDesign_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_Flag)
            {
                return;
            }
            LoadFrameDesign();
        }

        /// <summary>
        /// Reloads the selected frame from the database, replacing any unsaved edits in _dt1.
        /// </summary>
        private void btnLoadFrame_Click(object sender, RoutedEventArgs e)
        {
            LoadFrameDesign();
        }

        /// <summary>
        /// Replaces the working design with the stored frame selected in FrameDesignComboBox in
        /// ObjectSeq order, restoring position and size from the first row's FrameX, FrameY, FrameW
        /// and FrameH. A selection is required, and a name with no rows leaves the current design
        /// as it is.
        /// </summary>
        private void LoadFrameDesign()
        {
            string sql = "Select * from FrameDesign where DesignName like '" + SqlText(FrameDesignComboBox.SelectedItem.ToString()) + "' order by ObjectSeq";
            DataTable dataTable = DBModule.GetDataTable(sql, "ChartMaster", false);
            if (dataTable.Rows.Count <= 0)
            {
                return;
            }
            _SelectedImage = "";
            DrawingCanvas.Background = null;
            DrawingCanvas.Background = new SolidColorBrush(Colors.White);
            _dt1.Rows.Clear();
            _Flag = true;
            ObjectListComboBox.Items.Clear();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DataRow dataRow = _dt1.NewRow();
                dataRow["ObjectName"] = dataTable.Rows[i]["ObjectName"];
                dataRow["SeqNo"] = dataTable.Rows[i]["ObjectSeq"];
                dataRow["X1"] = dataTable.Rows[i]["X1"];
                dataRow["Y1"] = dataTable.Rows[i]["Y1"];
                dataRow["X2"] = dataTable.Rows[i]["X2"];
                dataRow["Y2"] = dataTable.Rows[i]["Y2"];
                dataRow["Polygon"] = dataTable.Rows[i]["Polygon"];
                dataRow["LineWidth"] = dataTable.Rows[i]["LineWidth"];
                dataRow["Style"] = dataTable.Rows[i]["LineStyle"];
                dataRow["Color"] = dataTable.Rows[i]["LineColor"];
                _dt1.Rows.Add(dataRow);
                ObjectListComboBox.Items.Add(dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString());
                // _SeqNo follows the largest ObjectSeq and is raised by one at the end.
                _SeqNo = Convert.ToInt32(dataTable.Rows[i]["ObjectSeq"]);
            }
            ChartXTextBox.Text = dataTable.Rows[0]["FrameX"].ToString();
            ChartYTextBox.Text = dataTable.Rows[0]["FrameY"].ToString();
            ChartWidthTextBox.Text = dataTable.Rows[0]["FrameW"].ToString();
            ChartHeightTextBox.Text = dataTable.Rows[0]["FrameH"].ToString();
            ResizeLineRect();
            _Flag = false;
            ObjectDataGrid.ItemsSource = null;
            ObjectDataGrid.ItemsSource = _dt1.DefaultView;
            DrawGridObjectList();
            _SeqNo++;
        }

        /// <summary>
        /// After confirmation, deletes every ChartDesign row of the selected design name and chart
        /// style, refreshes the design list and clears the working design; DesignNameComboBox must
        /// have a selection.
        /// </summary>
        private void btnDeleteChart_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Do you want to Delete Design?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) != MessageBoxResult.Yes)
            {
                return;
            }
            string[] array = new string[5]
            {
                "Delete from ChartDesign where DesignName like '",
                SqlText(DesignNameComboBox.SelectedItem.ToString()),
                "' and ChartStyle like '",
                ChartStyleComboBox.SelectedItem.ToString(),
                "'"
            };
            string sql = string.Concat(array);
            DBModule.GetExecuteNonQuery(sql, "ChartMaster", false);
            sql = "Select distinct DesignName from ChartDesign where ChartStyle like '" + ChartStyleComboBox.SelectedItem.ToString() + "' order by DesignName";
            DataTable dataTable = DBModule.GetDataTable(sql, "ChartMaster", false);
            // _Flag holds through the resets, so the cleared selections do not trigger loads.
            _Flag = true;
            DesignNameComboBox.Items.Clear();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DesignNameComboBox.Items.Add(dataTable.Rows[i][0].ToString());
            }
            _ObjectName = "";
            _SeqNo = 0;
            _X1Inp = 0;
            _Y1Inp = 0;
            _X2Inp = 0;
            _Y2Inp = 0;
            _StartPoint = new Point(0.0, 0.0);
            DrawingCanvas.Children.Clear();
            _dt1.Rows.Clear();
            ObjectListComboBox.Items.Clear();
            DesignNameComboBox.Text = "";
            DesignNameComboBox.SelectedIndex = -1;
            PopulationComboBox.Text = "";
            PopulationComboBox.SelectedIndex = -1;
            _Flag = false;
            SetDisplay();
        }

        /// <summary>
        /// Selecting a grid row selects the same object in the list and highlights it on the
        /// canvas; the list is updated under _Flag, so cmbObject_SelectionChanged does not draw a
        /// second time.
        /// </summary>
        private void dgvGridType1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is the position in the DefaultView, which matches the row index in
            // _dt1 while the view is unsorted.
            _SelectedRow = ObjectDataGrid.SelectedIndex;
            if (_SelectedRow >= 0)
            {
                string seqStr = _dt1.Rows[_SelectedRow]["ObjectName"].ToString() + _dt1.Rows[_SelectedRow]["SeqNo"].ToString();
                _Flag = true;
                ObjectListComboBox.SelectedItem = seqStr;
                _Flag = false;
                DrawCircleRect(seqStr);
            }
        }

        /// <summary>
        /// Records the display index of the current column for the nudge buttons; a null
        /// CurrentColumn keeps the previous value.
        /// </summary>
        private void dgvGridType1_CurrentCellChanged(object sender, EventArgs e)
        {
            if (ObjectDataGrid.CurrentColumn != null)
            {
                _SelectedCol = ObjectDataGrid.CurrentColumn.DisplayIndex;
            }
        }

        /// <summary>
        /// Adds the design chosen in InsertDesignComboBox as one object row at the typed position,
        /// with the typed X2 and Y2 serving as its width and height when drawn, then returns to the
        /// designer view and redraws. All four boxes must hold integers and a design must be
        /// selected.
        /// </summary>
        private void btnInsertObject_Click(object sender, RoutedEventArgs e)
        {
            DesignerBorder.Visibility = Visibility.Visible;
            DesignGrid.Visibility = Visibility.Collapsed;
            _X11 = Convert.ToInt32(InsertX1TextBox.Text);
            _Y11 = Convert.ToInt32(InsertY1TextBox.Text);
            _X22 = Convert.ToInt32(InsertX2TextBox.Text);
            _Y22 = Convert.ToInt32(InsertY2TextBox.Text);
            _Polygon = "0";
            DataRow dataRow = _dt1.NewRow();
            dataRow["ObjectName"] = InsertDesignComboBox.SelectedItem.ToString();
            dataRow["SeqNo"] = _SeqNo;
            dataRow["X1"] = _X11;
            dataRow["Y1"] = _Y11;
            dataRow["X2"] = _X22;
            dataRow["Y2"] = _Y22;
            dataRow["Polygon"] = _Polygon;
            dataRow["LineWidth"] = Convert.ToInt32(LineWidthComboBox.SelectedItem.ToString());
            dataRow["Style"] = LineStyleComboBox.SelectedItem.ToString();
            dataRow["Color"] = _Color;
            _dt1.Rows.Add(dataRow);
            ObjectDataGrid.ItemsSource = null;
            ObjectDataGrid.ItemsSource = _dt1.DefaultView;
            _Flag = true;
            // The list entry is the design name plus the sequence number, the same
            // ObjectName-plus-SeqNo form the other lookups expect.
            ObjectListComboBox.Items.Add(InsertDesignComboBox.SelectedItem.ToString() + _SeqNo);
            _Flag = false;
            DrawGridObjectList();
            _SeqNo++;
        }

        /// <summary>
        /// Returns to the designer view without adding anything.
        /// </summary>
        private void btnCancelInsert_Click(object sender, RoutedEventArgs e)
        {
            DesignerBorder.Visibility = Visibility.Visible;
            DesignGrid.Visibility = Visibility.Collapsed;
        }
    }
}
