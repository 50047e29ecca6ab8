/*
 * Edits chart styles: each style is a set of StyleMaster rows, and each row names a chart type, a
 * design, and the border type and border name drawn around that design. Loading fills the style,
 * chart-type and design-family combos, and each selection leads to the next, ending in a
 * BorderList of design variants whose ticks mirror the in-memory styleTable. Ticks and the border
 * radios edit styleTable, and saving rewrites the style's rows from it. A border load sets the
 * inner-area fields that RefreshPreview then scales designs into, so the border must be loaded
 * first. The isFilling and isUpdatingChecks flags make handlers return while code changes the
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DallaRa;

namespace Horoscope
{
    public partial class ChartStyleMaster : UserControl
    {
        /// <summary>
        /// Only builds the controls declared in XAML; reading from the databases is left to
        /// ChartStyleMaster_Loaded.
        /// </summary>
        public ChartStyleMaster()
        {
            InitializeComponent();
        }

        /// <summary>The chart-style view that the border selection hides and shows again (Border_ChartSelection's name for lBorderSelect).</summary>
        public Grid scvChartStyle
        {
            get { return lBorderSelect; }
        }

        public byte LanguageCode;
        /// <summary>
        /// Set while code refills a combo box. The cmbStyle, ChartCombo and DesignCombo selection
        /// handlers return at once while it is true, so a refill half way through does not start
        /// queries against a partly built list.
        /// </summary>
        bool isFilling = false;
        /// <summary>
        /// Shared text of the latest query. Each method assigns it just before running it, so no
        /// method relies on a value left here by another.
        /// </summary>
        string sqlQuery = string.Empty;
        /// <summary>
        /// Style name that LoadStyles reselects after it refills cmbStyle. An empty value makes
        /// LoadStyles fall back to the first style.
        /// </summary>
        string selectedStyle = string.Empty;
        /// <summary>
        /// Folder for "Img-" chart objects, built in the Loaded handler from
        /// GlobalState.InstallFolder; the object name, minus its prefix, is appended directly, so
        /// the value ends in a backslash.
        /// </summary>
        string imageFolder = string.Empty;
        /// <summary>
        /// Working copy of the current style, one row per ticked chart type and design, with the
        /// columns Chart, DesignName, BorderName and BorderType added on load. Ticking adds rows,
        /// unticking removes them, the radios rewrite BorderType, and pbtnSave_Click inserts every
        /// row back into StyleMaster.
        /// </summary>
        DataTable styleTable = new DataTable();
        /// <summary>
        /// True while code rebuilds BorderList or sets the checkboxes and radios. The checkbox,
        /// radio and BorderList handlers then return early, so these changes made by code never
        /// add, remove or rewrite styleTable rows.
        /// </summary>
        Boolean isUpdatingChecks;
        /// <summary>
        /// BorderList index of the first ticked design found by the last LoadDesignList, or -1 when
        /// none is ticked; DesignCombo_SelectionChanged selects that row.
        /// </summary>
        int firstCheckedIndex;
        /// <summary>
        /// Full design name, taken from the Tag of the row selected in BorderList. RefreshPreview
        /// draws this design, and LoadSelectedStyleDetails uses it to find the matching style row.
        /// </summary>
        string selectedDesign = "";
        /// <summary>
        /// Scratch references, reassigned for every shape drawn. Each new shape is added to a
        /// canvas at once, so these fields only ever point at the last shape of each kind.
        /// </summary>
        Rectangle rectShape;
        Line lineShape;
        Ellipse ellipseShape;
        Path pathShape;
        ImageBrush chartBrush;
        /// <summary>
        /// One brush reused for every image border. LoadImageBorder replaces its ImageSource and
        /// assigns it as BorderCanvas.Background.
        /// </summary>
        ImageBrush borderBrush = new ImageBrush();
        /// <summary>
        /// Selection control created anew by every SelectChartButton_Click.
        /// </summary>
        Border_ChartSelection borderSelection;
        /// <summary>
        /// Current border name and its extension. An image border is split so that "Frame1.png"
        /// becomes "Frame1" plus ".png"; a frame border keeps its whole name with an empty
        /// extension. ApplyBorder and the style loaders set them; saving, the radios,
        /// CallWhenBorderChange and SelectChartButton_Click read them.
        /// </summary>
        public string strBorderName;
        public string strExtension;
        /// <summary>
        /// Inner chart area of the current border, in border coordinates, from the BorderDesign
        /// columns InnerX to InnerH. LoadImageBorder and LoadFrameBorder set them; InnerCanvas is
        /// placed and sized from them, and DrawChart scales designs to innerWidth × innerHeight.
        /// </summary>
        int innerX;
        int innerY;
        int innerWidth;
        int innerHeight;
        /// <summary>
        /// Folder prefix for border images; LoadImageBorder joins it with a backslash and the file
        /// name.
        /// </summary>
        string borderImageFolder;

        /// <summary>
        /// Lists every style name, reselects the remembered one, and then loads that style's rows
        /// and border through LoadStyleDetails.
        /// </summary>
        private void LoadStyles()
        {
            isFilling = true;
            // Only styles with a row whose DisplayFlag reaches GlobalState.MinDisplayFlag are
            // listed, and DISTINCT folds a style's many rows into one entry.
            sqlQuery = "Select distinct Style from StyleMaster where DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by Style";
            DataTable _tablechartnames = DBModule.GetDataTable(sqlQuery, "LeoMaster", true);
            cmbStyle.Items.Clear();
            for (int i = 0; i < _tablechartnames.Rows.Count; i++)
            {
                cmbStyle.Items.Add(_tablechartnames.Rows[i]["Style"].ToString());
            }

            // After a delete selectedStyle is empty, so the first style is taken; otherwise the
            // remembered name is reselected, which is how a first load or a save under a new name
            // lands on that style.
            if (selectedStyle == "")
                cmbStyle.SelectedIndex = 0;
            else
                cmbStyle.SelectedItem = selectedStyle;
            // The flag is cleared before LoadStyleDetails, and that call is made directly because
            // the selection changes above returned early in cmbStyle_SelectionChanged.
            isFilling = false;
            LoadStyleDetails();
        }

        /// <summary>
        /// Puts the seven fixed chart type names into ChartCombo. Each name is later matched
        /// against the ChartStyle column of ChartDesign and the Chart column of StyleMaster.
        /// </summary>
        private void LoadChartTypes()
        {
            string[] _razi = { "North Indian", "South Indian", "Bengali",
                 "Oriya", "Western", "Sri Lankan", "Miscellaneous" };

            isFilling = true;
            ChartCombo.ItemsSource = null;
            ChartCombo.ItemsSource = _razi;
            // Moving to -1 while isFilling is set, then to 0 after clearing it, forces one real
            // SelectionChanged to index 0 even if 0 was already selected. That event runs
            // LoadDesigns for the first chart type, which fills the design combo and border list
            // and draws the first preview.
            ChartCombo.SelectedIndex = -1;
            isFilling = false;
            ChartCombo.SelectedIndex = 0;
        }

        internal void LoadFontSchemes()
        {
            try
            {
                // The query orders the English fontmaster rows with schselect of 1 or more by
                // schselect, and GetFirstDataValue's result becomes the scheme name.
                GlobalState.FontSchemeName = GlobalState.GetFirstDataValue("Select schname from fontmaster where schlang='English' and schselect>=1 order by schselect");
                GlobalState.ApplyFontScheme();
                GlobalState.BuildControlFontScheme();
                // ApplyFonts reads GlobalState.FontScheme.zdx and zdy, so it runs after the scheme
                // name has been set and applied.
                ApplyFonts();
            }
            catch (Exception Ex)
            {
                // A StackFrame built with no arguments describes the current frame, so the message
                // ends with the name of the method whose catch caught the error. Every catch block
                // in this class uses the same pattern.
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Paints the control background, the caption, labels, radios, drop-downs, buttons and the
        /// splitter from the colour fields of GlobalState.FontScheme. A new brush is made for each
        /// property, so no two controls share a brush.
        /// </summary>
        public void SetControlsColor()
        {

            try
            {
                this.Background = new SolidColorBrush(GlobalState.FontScheme.ScreenBackground);
                TitleLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.CaptionForeground);
                TitleLabel.Background = new SolidColorBrush(GlobalState.FontScheme.CaptionBackground);
                lblStyle.Foreground = new SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
                lblChart.Foreground = new SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
                DesignLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
                lblOptions.Foreground = new SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
                RectRadio.Foreground = new SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
                CircleRadio.Foreground = new SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
                NoneRadio.Foreground = new SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
                cmbStyle.Foreground = new SolidColorBrush(GlobalState.FontScheme.DropDownForeground);
                cmbStyle.Background = new SolidColorBrush(GlobalState.FontScheme.DropDownBackground);
                ChartCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.DropDownForeground);
                ChartCombo.Background = new SolidColorBrush(GlobalState.FontScheme.DropDownBackground);
                DesignCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.DropDownForeground);
                DesignCombo.Background = new SolidColorBrush(GlobalState.FontScheme.DropDownBackground);
                BorderList.Foreground = new SolidColorBrush(GlobalState.FontScheme.DropDownForeground);
                BorderList.Background = new SolidColorBrush(GlobalState.FontScheme.DropDownBackground);
                CopyStyleButton.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                CopyStyleButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                pbtnSave.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                pbtnSave.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                pbtnDelete.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                pbtnDelete.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                DefaultStyleButton.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                DefaultStyleButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                SelectChartButton.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                SelectChartButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                OkButton.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                OkButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                EditDesignButton.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                EditDesignButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                EditBorderButton.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                EditBorderButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                Splitter.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                Splitter.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Gives each listed control the scheme's zdx font family and zdy size. Controls created
        /// later, such as the BorderList labels, are not touched here; LoadDesignList sets their
        /// size itself.
        /// </summary>
        private void ApplyFonts()
        {

            try
            {
                TitleLabel.FontFamily = GlobalState.FontScheme.zdx;
                TitleLabel.FontSize = GlobalState.FontScheme.zdy;
                pbtnSave.FontFamily = GlobalState.FontScheme.zdx;
                pbtnSave.FontSize = GlobalState.FontScheme.zdy;
                DefaultStyleButton.FontFamily = GlobalState.FontScheme.zdx;
                DefaultStyleButton.FontSize = GlobalState.FontScheme.zdy;
                OkButton.FontFamily = GlobalState.FontScheme.zdx;
                OkButton.FontSize = GlobalState.FontScheme.zdy;
                CopyStyleButton.FontFamily = GlobalState.FontScheme.zdx;
                CopyStyleButton.FontSize = GlobalState.FontScheme.zdy;
                pbtnDelete.FontFamily = GlobalState.FontScheme.zdx;
                pbtnDelete.FontSize = GlobalState.FontScheme.zdy;
                SelectChartButton.FontFamily = GlobalState.FontScheme.zdx;
                SelectChartButton.FontSize = GlobalState.FontScheme.zdy;
                EditBorderButton.FontFamily = GlobalState.FontScheme.zdx;
                EditBorderButton.FontSize = GlobalState.FontScheme.zdy;
                EditDesignButton.FontFamily = GlobalState.FontScheme.zdx;
                EditDesignButton.FontSize = GlobalState.FontScheme.zdy;
                cmbStyle.FontFamily = GlobalState.FontScheme.zdx;
                cmbStyle.FontSize = GlobalState.FontScheme.zdy;
                ChartCombo.FontFamily = GlobalState.FontScheme.zdx;
                ChartCombo.FontSize = GlobalState.FontScheme.zdy;
                DesignCombo.FontFamily = GlobalState.FontScheme.zdx;
                DesignCombo.FontSize = GlobalState.FontScheme.zdy;
                BorderList.FontFamily = GlobalState.FontScheme.zdx;
                BorderList.FontSize = GlobalState.FontScheme.zdy;
                lblOptions.FontFamily = GlobalState.FontScheme.zdx;
                lblOptions.FontSize = GlobalState.FontScheme.zdy;
                RectRadio.FontFamily = GlobalState.FontScheme.zdx;
                RectRadio.FontSize = GlobalState.FontScheme.zdy;
                CircleRadio.FontFamily = GlobalState.FontScheme.zdx;
                CircleRadio.FontSize = GlobalState.FontScheme.zdy;
                NoneRadio.FontFamily = GlobalState.FontScheme.zdx;
                NoneRadio.FontSize = GlobalState.FontScheme.zdy;
                lblStyle.FontFamily = GlobalState.FontScheme.zdx;
                lblStyle.FontSize = GlobalState.FontScheme.zdy;
                lblChart.FontFamily = GlobalState.FontScheme.zdx;
                lblChart.FontSize = GlobalState.FontScheme.zdy;
                DesignLabel.FontFamily = GlobalState.FontScheme.zdx;
                DesignLabel.FontSize = GlobalState.FontScheme.zdy;
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Sets up the screen on load. The styles and their border are loaded first, then fonts and
        /// colours, and finally the chart types, whose selection draws the first preview.
        /// </summary>
        private void ChartStyleMaster_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // In grid or compact mode the two buttons that start ChartMaster.exe are
                // collapsed, so the external editors cannot be opened from this screen.
                if (GlobalState.ShowGrid || GlobalState.CompactMode)
                {
                    EditDesignButton.Visibility = System.Windows.Visibility.Collapsed;
                    EditBorderButton.Visibility = System.Windows.Visibility.Collapsed;
                }
                // A fresh table on every load keeps AddRange from adding the four columns a second
                // time, which would throw for duplicate column names.
                styleTable = new DataTable();
                styleTable.Columns.AddRange(new DataColumn[4] { new DataColumn("Chart", typeof(string)), new DataColumn("DesignName", typeof(string)), new DataColumn("BorderName", typeof(string)), new DataColumn("BorderType", typeof(string)) });
                // The global style name becomes selectedStyle, so LoadStyles selects it; when it
                // is empty the first style is used.
                selectedStyle = GlobalState.ChartStyleName;
                // styleTable needs its columns before this call, because LoadStyleDetails copies
                // StyleMaster rows into it.
                LoadStyles();
                LoadFontSchemes();
                SetControlsColor();
                // Set before LoadChartTypes, because the chart preview started from there reads
                // imageFolder for "Img-" objects.
                imageFolder = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartImage\\";
                LoadChartTypes();
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// A new style replaces styleTable and its border, and the design handler is then run by
        /// hand to rebuild the ticks and radios of the current design family from the new rows.
        /// </summary>
        private void cmbStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isFilling)
                return;
            LoadStyleDetails();
            // The handler ignores both arguments, so null is passed for them.
            DesignCombo_SelectionChanged(null, null);
        }

        /// <summary>
        /// A new chart type reloads the design families for that chart type, and the family combo's
        /// own selection handler goes on to rebuild BorderList.
        /// </summary>
        private void ChartCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isFilling)
                return;
            LoadDesigns(ChartCombo.SelectedItem.ToString());
        }

        /// <summary>
        /// Each BorderList item is a Border whose Tag holds the full design name; selecting it
        /// makes that name selectedDesign and redraws the preview.
        /// </summary>
        private void BorderList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // LoadDesignList clears the list and sets SelectedIndex to -1 while this flag is set.
            // SelectedItem is null then, and without this return the Tag read would throw.
            if (isUpdatingChecks)
                return;
            Border _border = (Border)BorderList.SelectedItem;
            selectedDesign = _border.Tag.ToString();
            RefreshPreview(selectedDesign);
        }

        /// <summary>
        /// Loads the selected style into styleTable and shows the border of its first row.
        /// </summary>
        private void LoadStyleDetails()
        {
            DataTable _tablechartdetails;
            string _borderType = "";
            string bordername;

            try
            {
                // The selected name is put into the SQL text as a string literal, with single
                // quotes doubled so a name such as O'Neil stays one literal.
                sqlQuery = "select * from StyleMaster where Style like '" + cmbStyle.SelectedItem.ToString().Replace("'", "''") + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
                _tablechartdetails = DBModule.GetDataTable(sqlQuery, "LeoMaster", true);
                // styleTable is emptied first, so switching styles drops any unsaved ticks and
                // radio changes of the previous style.
                styleTable.Rows.Clear();
                // Defaults for a style with no rows. _borderType stays empty, the key becomes
                // "None.png", ApplyBorder splits it into "None" and ".png", and
                // LoadImageBorder("None") shows the None.png image.
                strBorderName = "None";
                strExtension = ".png";
                if (_tablechartdetails.Rows.Count > 0)
                {
                    for (int i = 0; i < _tablechartdetails.Rows.Count; i++)
                    {
                        DataRow r = styleTable.NewRow();
                        r["Chart"] = _tablechartdetails.Rows[i]["Chart"].ToString();
                        r["DesignName"] = _tablechartdetails.Rows[i]["DesignName"].ToString();
                        r["BorderType"] = _tablechartdetails.Rows[i]["BorderType"].ToString();
                        r["BorderName"] = _tablechartdetails.Rows[i]["BorderName"].ToString();
                        styleTable.Rows.Add(r);
                        // Only row 0 decides the border shown here; the borders of other rows
                        // reach the screen only through LoadDesignList.
                        if (i == 0)
                        {
                            _borderType = _tablechartdetails.Rows[i]["BorderType"].ToString();
                            if (_tablechartdetails.Rows[i]["BorderName"].ToString().EndsWith(".png"))
                            {
                                strBorderName = _tablechartdetails.Rows[i]["BorderName"].ToString().Replace(".png", "");
                                strExtension = ".png";
                            }
                            else
                            {
                                strBorderName = _tablechartdetails.Rows[i]["BorderName"].ToString();
                                strExtension = "";
                            }
                        }
                    }
                }

                // Builds the border key. For BorderType "Circle" and BorderName "Gold.png" the key
                // is "Circle-Gold.png", which ApplyBorder loads as image border "Circle-Gold". For
                // "Rect" and "Frame1" the key is "Frame1", which is drawn as a frame.
                if (_borderType == "Circle")
                    bordername = _borderType + "-" + strBorderName + strExtension;
                else if (_borderType == "None")
                    bordername = "None" + ".png";
                else
                    bordername = strBorderName + strExtension;
                // A None border skips ApplyBorder and loads the None image directly, so
                // strBorderName keeps the stored name, minus any "Circle-" prefix, for a later
                // switch back to Rect or Circle.
                if (_borderType == "None")
                {
                    strBorderName = strBorderName.Replace("Circle-", "");
                    LoadImageBorder(bordername);
                }
                else
                    ApplyBorder(bordername);
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Same as LoadStyleDetails, except that the border comes from the row for the current
        /// chart type and selectedDesign instead of from row 0.
        /// </summary>
        void LoadSelectedStyleDetails()
        {
            DataTable _tablechartdetails;
            string _borderType = "";
            string bordername;
            try
            {
                sqlQuery = "select * from StyleMaster where Style like '" + cmbStyle.SelectedItem.ToString().Replace("'", "''") + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
                _tablechartdetails = DBModule.GetDataTable(sqlQuery, "LeoMaster", true);
                styleTable.Rows.Clear();
                strBorderName = "None";
                strExtension = ".png";
                if (_tablechartdetails.Rows.Count > 0)
                {
                    for (int i = 0; i < _tablechartdetails.Rows.Count; i++)
                    {
                        DataRow r = styleTable.NewRow();
                        r["Chart"] = _tablechartdetails.Rows[i]["Chart"].ToString();
                        r["DesignName"] = _tablechartdetails.Rows[i]["DesignName"].ToString();
                        r["BorderType"] = _tablechartdetails.Rows[i]["BorderType"].ToString();
                        r["BorderName"] = _tablechartdetails.Rows[i]["BorderName"].ToString();
                        styleTable.Rows.Add(r);
                        // If several rows match, the last one decides the border. If none matches,
                        // the defaults stay and the None image is shown, as traced in
                        // LoadStyleDetails.
                        if (_tablechartdetails.Rows[i]["Chart"].ToString() == ChartCombo.SelectedItem.ToString() && _tablechartdetails.Rows[i]["DesignName"].ToString() == selectedDesign)
                        {
                            _borderType = _tablechartdetails.Rows[i]["BorderType"].ToString();
                            if (_tablechartdetails.Rows[i]["BorderName"].ToString().EndsWith(".png"))
                            {
                                strBorderName = _tablechartdetails.Rows[i]["BorderName"].ToString().Replace(".png", "");
                                strExtension = ".png";
                            }
                            else
                            {
                                strBorderName = _tablechartdetails.Rows[i]["BorderName"].ToString();
                                strExtension = "";
                            }
                        }
                    }
                }

                if (_borderType == "Circle")
                    bordername = _borderType + "-" + strBorderName + strExtension;
                else if (_borderType == "None")
                    bordername = "None" + ".png";
                else
                    bordername = strBorderName + strExtension;
                if (_borderType == "None")
                {
                    strBorderName = strBorderName.Replace("Circle-", "");
                    LoadImageBorder(bordername);
                }
                else
                    ApplyBorder(bordername);
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Fills DesignCombo with design family names for one chart type, then selects the first
        /// family.
        /// </summary>
        void LoadDesigns(string astyle)
        {
            DataTable _tabledesigns;
            string _temp = "";
            string[] _design;
            try
            {
                // Here astyle holds a chart type name, matched against ChartDesign.ChartStyle. The
                // ORDER BY keeps the designs of one family next to each other, which the
                // de-duplication below needs.
                sqlQuery = "Select distinct DesignName from ChartDesign where ChartStyle like '" + astyle + "' order by DesignName";
                _tabledesigns = DBModule.GetDataTable(sqlQuery, "ChartMaster", false);
                isFilling = true;
                DesignCombo.Items.Clear();
                for (int i = 0; i < _tabledesigns.Rows.Count; i++)
                {
                    // A family is the text before the first '-'. "A-1", "A-2", "B-1" give the
                    // entries "A" and "B", and a name without '-' is listed whole. Only a change
                    // from the previous row's family adds an entry.
                    _design = _tabledesigns.Rows[i]["DesignName"].ToString().Split('-');
                    if (_design[0] != _temp)
                    {
                        _temp = _design[0];
                        DesignCombo.Items.Add(_temp);
                    }
                }
                // The same -1 then 0 step as in LoadChartTypes, so DesignCombo_SelectionChanged
                // runs for the first family even if index 0 was selected before.
                DesignCombo.SelectedIndex = -1;
                isFilling = false;
                DesignCombo.SelectedIndex = 0;
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Rebuilds BorderList for the chosen family and chart type, then selects a row, which
        /// draws that design through BorderList_SelectionChanged.
        /// </summary>
        void DesignCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (isFilling == true)
                    return;
                LoadDesignList(DesignCombo.SelectedItem.ToString(), ChartCombo.SelectedItem.ToString());
                // LoadDesignList leaves SelectedIndex at -1 with isUpdatingChecks cleared, so this
                // assignment always raises SelectionChanged. The first ticked design is preferred;
                // row 0 is used when none is ticked.
                if (firstCheckedIndex >= 0)
                    BorderList.SelectedIndex = firstCheckedIndex;
                else
                    BorderList.SelectedIndex = 0;
                // Focus moves to the list so the arrow keys step through the designs and each step
                // redraws the preview.
                BorderList.Focus();
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Lists every design of family astyle1 for chart type achart as a row with a checkbox and
        /// a label. A row is ticked when styleTable holds that design, and the border and radio of
        /// the ticked designs are applied.
        /// </summary>
        void LoadDesignList(string astyle1, string achart)
        {
            DataTable _tablechartdetails;
            try
            {
                // For family "A" the pattern 'A-%' matches "A-1" and "A-2" but not "AB-1" or a
                // bare "A".
                sqlQuery = "Select Distinct DesignName from ChartDesign where DesignName like '" + astyle1 + "-%' and ChartStyle like '" + achart + "'";
                _tablechartdetails = DBModule.GetDataTable(sqlQuery, "ChartMaster", false);
                // Everything below runs under the guard: Items.Clear and the IsChecked assignments
                // would otherwise fire the selection and tick handlers and edit styleTable.
                isUpdatingChecks = true;
                BorderList.Items.Clear();
                firstCheckedIndex = -1;
                // The radios are cleared first, so a family with no ticked design shows no border
                // type.
                NoneRadio.IsChecked = false;
                RectRadio.IsChecked = false;
                CircleRadio.IsChecked = false;
                string img = "";
                DataRow[] _row;
                for (int i = 0; i < _tablechartdetails.Rows.Count; i++)
                {
                    StackPanel p1 = new StackPanel();
                    p1.Orientation = Orientation.Horizontal;
                    CheckBox c = new CheckBox();
                    c.Content = "";
                    // The Tag carries the full design name, which the tick handlers read from the
                    // sender.
                    c.Tag = _tablechartdetails.Rows[i]["DesignName"].ToString();
                    c.VerticalAlignment = VerticalAlignment.Center;
                    // The handlers are attached before IsChecked is set below. They do fire then,
                    // but return at once because of the guard.
                    c.Checked += new RoutedEventHandler(DesignCheck_Checked);
                    c.Unchecked += new RoutedEventHandler(DesignCheck_Unchecked);
                    // A match means the current style already uses this exact design for this
                    // chart type.
                    _row = styleTable.Select("Chart='" + achart + "' and DesignName='" + _tablechartdetails.Rows[i]["DesignName"].ToString() + "'");
                    if (_row.Length > 0)
                    {
                        c.IsChecked = true;
                        // A Rect row's BorderName is used as the key as stored; a Circle row gets
                        // "Circle-" put in front. With several ticked designs, the border of the
                        // last one stays applied. Each redraw shows selectedDesign as it stood
                        // before this rebuild, because the caller sets the new selection
                        // afterwards.
                        if (_row[0]["BorderType"].ToString() == "Rect")
                        {
                            RectRadio.IsChecked = true;
                            img = _row[0]["BorderName"].ToString();
                            ApplyBorder(img);
                            RefreshPreview(selectedDesign);
                        }
                        else if (_row[0]["BorderType"].ToString() == "Circle")
                        {
                            CircleRadio.IsChecked = true;
                            img = "Circle-" + _row[0]["BorderName"].ToString();
                            ApplyBorder(img);
                            RefreshPreview(selectedDesign);
                        }
                        else
                        {
                            // Any other border type is shown as None. The "Circle-" prefix is
                            // removed so that a later Rect or Circle radio rebuilds its key from
                            // the bare name.
                            NoneRadio.IsChecked = true;
                            img = "None.png";
                            strBorderName = strBorderName.Replace("Circle-", "");
                            LoadImageBorder(img);
                            RefreshPreview(selectedDesign);
                        }
                        // Only the first ticked row is remembered; later ticked rows leave the
                        // index unchanged.
                        if (firstCheckedIndex < 0)
                            firstCheckedIndex = i;
                    }
                    else
                        c.IsChecked = false;
                    p1.Children.Add(c);
                    Label lbl = new Label();
                    lbl.Content = _tablechartdetails.Rows[i]["DesignName"].ToString();
                    lbl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    lbl.FontSize = 10;
                    lbl.Foreground = new SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
                    p1.Children.Add(lbl);
                    Border b = new Border();
                    // The row's Tag repeats the design name, so the selection handler and the edit
                    // buttons read it without going through the label.
                    b.Tag = _tablechartdetails.Rows[i]["DesignName"].ToString();
                    b.BorderThickness = new Thickness(0.25, 0.25, 0.25, 0.25);
                    b.Background = null;
                    b.Child = p1;
                    BorderList.Items.Add(b);
                }
                // The selection is cleared under the guard; the caller then picks the row to show.
                BorderList.SelectedIndex = -1;
                isUpdatingChecks = false;
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Unticking removes that design from the working style. Nothing is written to the database
        /// until Save.
        /// </summary>
        void DesignCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isUpdatingChecks == true)
                    return;
                string _design = ((CheckBox)sender).Tag.ToString();
                int i = 0;

                for (i = 0; i < styleTable.Rows.Count; i++)
                {
                    // Removes the row for the current chart type and this design, stopping at the
                    // first match. The border on screen and the preview are left as they were.
                    DataRow[] _row = styleTable.Select("Chart='" + ChartCombo.SelectedItem.ToString() + "' and DesignName='" + _design + "'");
                    if (_row.Length > 0)
                    {
                        styleTable.Rows.Remove(_row[0]);
                        styleTable.AcceptChanges();
                        break;
                    }
                }
                // All three radios are cleared under the guard, so no border type is shown once a
                // design is unticked.
                isUpdatingChecks = true;
                CircleRadio.IsChecked = false;
                NoneRadio.IsChecked = false;
                RectRadio.IsChecked = false;
                isUpdatingChecks = false;
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Ticking a design adds a row to styleTable using the border type saved for that design in
        /// the current style. The border name is the one currently shown, in strBorderName +
        /// strExtension, without any "Circle-" prefix.
        /// </summary>
        void DesignCheck_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isUpdatingChecks == true)
                    return;
                string _design = ((CheckBox)sender).Tag.ToString();
                string bordertype = "";
                // The saved BorderType is read for the style named in cmbStyle.Text. Under a name
                // not yet saved, for example right after Copy Style, there is no row, the scalar
                // is null, and the type falls back to Rect.
                sqlQuery = "Select BorderType from StyleMaster where Style like '" + cmbStyle.Text.Replace("'", "''") + "' and DesignName like '" + _design + "' and Chart like '" + ChartCombo.SelectedItem.ToString() + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
                object nonquery = DBModule.GetExecuteScalar(sqlQuery, "LeoMaster", true);
                if (nonquery != null)
                    bordertype = nonquery.ToString();
                string bordername = "";
                if (bordertype == "")
                    bordername = "Rect";
                else
                    bordername = bordertype;
                // The radios are set under the guard, so their Checked handlers do not rewrite
                // BorderType for every design of the family.
                SetBorderRadios(bordername);
                // Any "Circle-" prefix left from a circle border is removed first, so the stored
                // name is bare and a Circle key carries the prefix once.
                strBorderName = strBorderName.Replace("Circle-", "");
                DataRow r = styleTable.NewRow();
                r["Chart"] = ChartCombo.SelectedItem.ToString();
                r["DesignName"] = _design;
                r["BorderType"] = bordername;
                // The current border name and extension are stored, so a newly ticked design takes
                // the border on screen, not one looked up for that design.
                r["BorderName"] = strBorderName + strExtension;
                styleTable.Rows.Add(r);
                // Same key rule as in LoadStyleDetails: for "Circle", "Gold" and ".png" the key is
                // "Circle-Gold.png"; for None the key is "None.png".
                if (bordername == "Circle")
                    bordertype = bordername + "-" + strBorderName + strExtension;
                else if (bordername == "None")
                    bordertype = "None" + ".png";
                else
                    bordertype = strBorderName + strExtension;
                if (bordername == "None")
                {
                    strBorderName = strBorderName.Replace("Circle-", "");
                    LoadImageBorder(bordertype);
                }
                else
                    ApplyBorder(bordertype);
                // Redraws selectedDesign, the row selected in BorderList, which need not be the
                // design just ticked.
                RefreshPreview(selectedDesign);
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Shows one border type on the radios without firing their handlers. Any value other than
        /// "Circle" or "Rect" checks None.
        /// </summary>
        void SetBorderRadios(string bordername)
        {
            isUpdatingChecks = true;
            CircleRadio.IsChecked = false;
            NoneRadio.IsChecked = false;
            RectRadio.IsChecked = false;
            if (bordername == "Circle")
                CircleRadio.IsChecked = true;
            else if (bordername == "Rect")
                RectRadio.IsChecked = true;
            else
                NoneRadio.IsChecked = true;
            isUpdatingChecks = false;
        }

        /// <summary>
        /// Redraws the design named by the argument inside InnerCanvas at the inner size of the
        /// current border, so a border must have been loaded before this is called.
        /// </summary>
        void RefreshPreview(string _orientation)
        {
            try
            {
                // The background is cleared because only an "Img-" object of the new design sets
                // it again.
                InnerCanvas.Background = null;
                InnerCanvas.Width = innerWidth;
                InnerCanvas.Height = innerHeight;
                DrawChart(_orientation);
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Maps one of ten fixed keys (five line colours, four fill colours and a back colour) to
        /// the matching GlobalState.FontScheme colour field. Any other text, including an empty
        /// LineColor cell, gives black. Each call makes a new brush, so an FRect's fill and stroke
        /// get separate brushes.
        /// </summary>
        Brush GetColorBrush(string _valuestring)
        {
            Brush lineColor = new SolidColorBrush(Colors.Black);
            if (_valuestring == "ChartLineColor1")
                lineColor = new SolidColorBrush(GlobalState.FontScheme.zat);
            else if (_valuestring == "ChartLineColor2")
                lineColor = new SolidColorBrush(GlobalState.FontScheme.zau);
            else if (_valuestring == "ChartLineColor3")
                lineColor = new SolidColorBrush(GlobalState.FontScheme.zav);
            else if (_valuestring == "ChartLineColor4")
                lineColor = new SolidColorBrush(GlobalState.FontScheme.zaw);
            else if (_valuestring == "ChartLineColor5")
                lineColor = new SolidColorBrush(GlobalState.FontScheme.zax);
            else if (_valuestring == "ChartFillColor1")
                lineColor = new SolidColorBrush(GlobalState.FontScheme.zay);
            else if (_valuestring == "ChartFillColor2")
                lineColor = new SolidColorBrush(GlobalState.FontScheme.zaz);
            else if (_valuestring == "ChartFillColor3")
                lineColor = new SolidColorBrush(GlobalState.FontScheme.zba);
            else if (_valuestring == "ChartFillColor4")
                lineColor = new SolidColorBrush(GlobalState.FontScheme.zbb);
            else if (_valuestring == "ChartBackColor")
                lineColor = new SolidColorBrush(GlobalState.FontScheme.zbc);
            return lineColor;
        }

        /// <summary>
        /// Draws every object of design akey for the current chart type into InnerCanvas, scaled
        /// from the design's own coordinate space to the border's inner area.
        /// </summary>
        void DrawChart(string akey)
        {
            string _orientation1;
            DataTable _tablechartdetails;
            double _innerW;
            double _innerH;
            try
            {
                // Rows come in ObjectSeq order. Canvas paints its children in the order they were
                // added, so objects with a higher sequence lie on top.
                _orientation1 = "Select * from ChartDesign where chartStyle like '" + ChartCombo.SelectedItem.ToString() + "' and DesignName like '" + akey + "' order by ObjectSeq";
                _tablechartdetails = DBModule.GetDataTable(_orientation1, "ChartMaster", false);
                double _ratiox = 1;
                double _ratioy = 1;
                // A design with no rows leaves InnerCanvas's children as they were; only
                // RefreshPreview's background clear takes effect.
                if (_tablechartdetails.Rows.Count > 0)
                {
                    double _innerX = Convert.ToDouble(_tablechartdetails.Rows[0]["ChartX"]);
                    double _innerY = Convert.ToDouble(_tablechartdetails.Rows[0]["ChartY"]);
                    _innerW = Convert.ToDouble(_tablechartdetails.Rows[0]["ChartW"]);
                    _innerH = Convert.ToDouble(_tablechartdetails.Rows[0]["ChartH"]);

                    // Row 0's ChartW and ChartH give the design's coordinate space. With ChartW
                    // 400 and innerWidth 300 the x ratio is 0.75, so an X1 of 100 is drawn at 75.
                    // x and y are scaled separately, so designs stretch to the inner area's shape.
                    _ratiox = innerWidth / _innerW;
                    _ratioy = innerHeight / _innerH;
                    InnerCanvas.Children.Clear();
                    double p_normalx1 = 0;
                    double p_normalx2 = 0;
                    double p_normaly1 = 0;
                    double p_normaly2 = 0;
                    double p_normalw = 0;
                    double p_normalh = 0;
                    for (int i = 0; i < _tablechartdetails.Rows.Count; i++)
                    {
                        p_normalx1 = (Convert.ToDouble(_tablechartdetails.Rows[i]["X1"])) * _ratiox;
                        p_normalx2 = (Convert.ToDouble(_tablechartdetails.Rows[i]["X2"])) * _ratiox;
                        p_normaly1 = (Convert.ToDouble(_tablechartdetails.Rows[i]["Y1"])) * _ratioy;
                        p_normaly2 = (Convert.ToDouble(_tablechartdetails.Rows[i]["Y2"])) * _ratioy;
                        // Sizes come from absolute differences, so a box stored with its corners
                        // reversed still gets a positive width and height.
                        p_normalw = Math.Abs(Convert.ToDouble(_tablechartdetails.Rows[i]["X2"]) - Convert.ToDouble(_tablechartdetails.Rows[i]["X1"])) * _ratiox;
                        p_normalh = Math.Abs(Convert.ToDouble(_tablechartdetails.Rows[i]["Y2"]) - Convert.ToDouble(_tablechartdetails.Rows[i]["Y1"])) * _ratioy;

                        if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "line")
                        {
                            lineShape = new Line();
                            // The element name is the object name plus its sequence, for example
                            // "Rect3".
                            lineShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            // For every shape except Poly, the Polygon column is read as a number
                            // and used as a rotation in degrees. It is applied as a
                            // LayoutTransform, so the rotated bounds take part in layout.
                            lineShape.LayoutTransform = new RotateTransform(Convert.ToDouble(_tablechartdetails.Rows[i]["Polygon"]));
                            lineShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            lineShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString());
                            lineShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            lineShape.X1 = p_normalx1;
                            lineShape.Y1 = p_normaly1;
                            lineShape.X2 = p_normalx2;
                            lineShape.Y2 = p_normaly2;
                            InnerCanvas.Children.Add(lineShape);
                        }

                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "Rect")
                        {
                            // Left and Top take the smaller coordinate. X1 200 and X2 50 at ratio
                            // 0.5 scale to 100 and 25, so Left is 25 and Width, from |50 − 200| ×
                            // 0.5, is 75.
                            rectShape = new Rectangle();
                            rectShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            if (p_normalx1 < p_normalx2)
                                Canvas.SetLeft(rectShape, p_normalx1);
                            else
                                Canvas.SetLeft(rectShape, p_normalx2);
                            if (p_normaly1 < p_normaly2)
                                Canvas.SetTop(rectShape, p_normaly1);
                            else
                                Canvas.SetTop(rectShape, p_normaly2);
                            rectShape.LayoutTransform = new RotateTransform(Convert.ToDouble(_tablechartdetails.Rows[i]["Polygon"]));
                            rectShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            rectShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString());
                            rectShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            rectShape.Width = p_normalw;
                            rectShape.Height = p_normalh;
                            InnerCanvas.Children.Add(rectShape);
                        }

                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "FRect")
                        {
                            // The filled variant uses the LineColor brush for both fill and
                            // stroke, so the outline matches the inside.
                            rectShape = new Rectangle();
                            rectShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            rectShape.Fill = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            if (p_normalx1 < p_normalx2)
                                Canvas.SetLeft(rectShape, p_normalx1);
                            else
                                Canvas.SetLeft(rectShape, p_normalx2);
                            if (p_normaly1 < p_normaly2)
                                Canvas.SetTop(rectShape, p_normaly1);
                            else
                                Canvas.SetTop(rectShape, p_normaly2);
                            rectShape.LayoutTransform = new RotateTransform(Convert.ToDouble(_tablechartdetails.Rows[i]["Polygon"]));
                            rectShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            rectShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString());
                            rectShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            rectShape.Width = p_normalw;
                            rectShape.Height = p_normalh;
                            InnerCanvas.Children.Add(rectShape);
                        }
                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "Circle")
                        {
                            ellipseShape = new Ellipse();
                            ellipseShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            if (p_normalx1 < p_normalx2)
                                Canvas.SetLeft(ellipseShape, p_normalx1);
                            else
                                Canvas.SetLeft(ellipseShape, p_normalx2);
                            if (p_normaly1 < p_normaly2)
                                Canvas.SetTop(ellipseShape, p_normaly1);
                            else
                                Canvas.SetTop(ellipseShape, p_normaly2);
                            ellipseShape.LayoutTransform = new RotateTransform(Convert.ToDouble(_tablechartdetails.Rows[i]["Polygon"]));
                            ellipseShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            ellipseShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString());
                            ellipseShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            ellipseShape.Width = p_normalw;
                            // A Circle takes its height from the scaled width too, so its diameter
                            // follows the x extent alone; Oval uses both extents.
                            ellipseShape.Height = p_normalw;
                            InnerCanvas.Children.Add(ellipseShape);
                        }
                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "FCircle")
                        {
                            ellipseShape = new Ellipse();
                            ellipseShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            ellipseShape.Fill = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            if (p_normalx1 < p_normalx2)
                                Canvas.SetLeft(ellipseShape, p_normalx1);
                            else
                                Canvas.SetLeft(ellipseShape, p_normalx2);
                            if (p_normaly1 < p_normaly2)
                                Canvas.SetTop(ellipseShape, p_normaly1);
                            else
                                Canvas.SetTop(ellipseShape, p_normaly2);
                            ellipseShape.LayoutTransform = new RotateTransform(Convert.ToDouble(_tablechartdetails.Rows[i]["Polygon"]));
                            ellipseShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            ellipseShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString());
                            ellipseShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            ellipseShape.Width = p_normalw;
                            ellipseShape.Height = p_normalw;
                            InnerCanvas.Children.Add(ellipseShape);
                        }
                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "Oval")
                        {
                            ellipseShape = new Ellipse();
                            ellipseShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            if (p_normalx1 < p_normalx2)
                                Canvas.SetLeft(ellipseShape, p_normalx1);
                            else
                                Canvas.SetLeft(ellipseShape, p_normalx2);
                            if (p_normaly1 < p_normaly2)
                                Canvas.SetTop(ellipseShape, p_normaly1);
                            else
                                Canvas.SetTop(ellipseShape, p_normaly2);
                            ellipseShape.LayoutTransform = new RotateTransform(Convert.ToDouble(_tablechartdetails.Rows[i]["Polygon"]));
                            ellipseShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            ellipseShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString());
                            ellipseShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            ellipseShape.Width = p_normalw;
                            ellipseShape.Height = p_normalh;
                            InnerCanvas.Children.Add(ellipseShape);
                        }

                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "FOval")
                        {
                            ellipseShape = new Ellipse();
                            ellipseShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            ellipseShape.Fill = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            if (p_normalx1 < p_normalx2)
                                Canvas.SetLeft(ellipseShape, p_normalx1);
                            else
                                Canvas.SetLeft(ellipseShape, p_normalx2);
                            if (p_normaly1 < p_normaly2)
                                Canvas.SetTop(ellipseShape, p_normaly1);
                            else
                                Canvas.SetTop(ellipseShape, p_normaly2);
                            ellipseShape.LayoutTransform = new RotateTransform(Convert.ToDouble(_tablechartdetails.Rows[i]["Polygon"]));
                            ellipseShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            ellipseShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString());
                            ellipseShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            ellipseShape.Width = p_normalw;
                            ellipseShape.Height = p_normalh;
                            InnerCanvas.Children.Add(ellipseShape);
                        }
                        else
                        {
                            // A Poly is one cubic Bezier curve from (X1,Y1) to (X2,Y2). Its
                            // Polygon column holds four comma-separated numbers for the two
                            // control points, and it gets no rotation.
                            if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "Poly")
                            {
                                double _pcpoint1 = 0;
                                double _pcpoint2 = 0;
                                double _pcpoint3 = 0;
                                double _pcpoint4 = 0;
                                // Parts 0 and 2 are x values scaled by the x ratio, parts 1 and 3
                                // are y values scaled by the y ratio. With "10,20,30,40" and both
                                // ratios 0.5 the control points are (5,10) and (15,20). Fewer than
                                // four parts throws and ends the drawing in the catch.
                                string[] _pcpoint = _tablechartdetails.Rows[i]["Polygon"].ToString().Split(',');
                                _pcpoint1 = Convert.ToDouble(_pcpoint[0]) * (_ratiox);
                                _pcpoint2 = Convert.ToDouble(_pcpoint[2]) * (_ratiox);
                                _pcpoint3 = Convert.ToDouble(_pcpoint[1]) * (_ratioy);
                                _pcpoint4 = Convert.ToDouble(_pcpoint[3]) * (_ratioy);
                                pathShape = new Path();
                                pathShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                                PathFigure _PathFigure = new PathFigure();
                                _PathFigure.StartPoint = new Point(Convert.ToDouble(p_normalx1), Convert.ToDouble(p_normaly1));
                                BezierSegment _BezierSegment = new BezierSegment();
                                _BezierSegment.Point1 = new Point(_pcpoint1, _pcpoint3);
                                _BezierSegment.Point2 = new Point(_pcpoint2, _pcpoint4);
                                _BezierSegment.Point3 = new Point(Convert.ToDouble(p_normalx2), Convert.ToDouble(p_normaly2));
                                _PathFigure.Segments.Add(_BezierSegment);
                                PathGeometry _PathGeometry = new PathGeometry();
                                _PathGeometry.Figures.Add(_PathFigure);

                                pathShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                                pathShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString());
                                pathShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                                pathShape.Data = _PathGeometry;
                                InnerCanvas.Children.Add(pathShape);
                            }

                            else if (_tablechartdetails.Rows[i]["ObjectName"].ToString().StartsWith("Img-"))
                            {
                                ImageBrush imgBrush = new ImageBrush();
                                imgBrush.ImageSource = new BitmapImage(new Uri(imageFolder + _tablechartdetails.Rows[i]["ObjectName"].ToString().Replace("Img-","")));
                                InnerCanvas.Background = imgBrush;
                            }
                            else
                            {
                                // Any other object name is taken as the name of another design of
                                // the same chart type, drawn inside this object's scaled box.
                                DrawSubChart(_tablechartdetails.Rows[i]["ObjectName"].ToString(), p_normalx1, p_normaly1, p_normalx2, p_normaly2);
                            }
                        }
                    }
                }
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Draws a nested design on a canvas of its own inside InnerCanvas. DrawChart passes the
        /// parent object's scaled X1, Y1, X2 and Y2 as _x, _y, _width and _height, in that order.
        /// </summary>
        void DrawSubChart(string _design, double _x, double _y, double _width, double _height)
        {
            string _orientation1;
            DataTable _tablechartdetails;
            double _innerW;
            double _innerH;
            try
            {
                // Each nested design gets its own Canvas, so its shapes are placed relative to the
                // parent object's box and not to InnerCanvas.
                Canvas c = new Canvas();
                _orientation1 = "Select * from ChartDesign where DesignName like '" + _design + "' and ChartStyle like '" + ChartCombo.SelectedItem.ToString() + "' order by ObjectSeq";
                _tablechartdetails = DBModule.GetDataTable(_orientation1, "ChartMaster", false);
                double _ratiox = 1;
                double _ratioy = 1;
                if (_tablechartdetails.Rows.Count > 0)
                {
                    _innerW = Convert.ToDouble(_tablechartdetails.Rows[0]["ChartW"]);
                    _innerH = Convert.ToDouble(_tablechartdetails.Rows[0]["ChartH"]);
                    // Scales the nested design's ChartW × ChartH space to _width and _height. With
                    // ChartW 200 and _width 50 the ratio is 0.25, so a child X1 of 80 lands at 20
                    // inside the nested canvas.
                    _ratiox = _width / _innerW;
                    _ratioy = _height / _innerH;
                    // Math.Abs keeps the canvas size positive, because WPF rejects a negative
                    // Width or Height, while the ratios above keep their sign.
                    c.Width = Math.Abs(_width);
                    c.Height = Math.Abs(_height);
                    Canvas.SetTop(c, _y);
                    Canvas.SetLeft(c, _x);
                    double p_normalx1 = 0;
                    double p_normalx2 = 0;
                    double p_normaly1 = 0;
                    double p_normaly2 = 0;
                    for (int i = 0; i < _tablechartdetails.Rows.Count; i++)
                    {
                        // The children's coordinates pass through Convert.ToInt32 before scaling,
                        // and unlike DrawChart no separate width or height is computed up front.
                        p_normalx1 = Convert.ToInt32(_tablechartdetails.Rows[i]["X1"]) * _ratiox;
                        p_normalx2 = Convert.ToInt32(_tablechartdetails.Rows[i]["X2"]) * _ratiox;
                        p_normaly1 = Convert.ToInt32(_tablechartdetails.Rows[i]["Y1"]) * _ratioy;
                        p_normaly2 = Convert.ToInt32(_tablechartdetails.Rows[i]["Y2"]) * _ratioy;
                        if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "line")
                        {
                            lineShape = new Line();
                            lineShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            lineShape.LayoutTransform = new RotateTransform(Convert.ToDouble(_tablechartdetails.Rows[i]["Polygon"]));
                            lineShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            lineShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString());
                            lineShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            lineShape.X1 = p_normalx1;
                            lineShape.Y1 = p_normaly1;
                            lineShape.X2 = p_normalx2;
                            lineShape.Y2 = p_normaly2;
                            c.Children.Add(lineShape);
                        }
                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "Rect")
                        {
                            rectShape = new Rectangle();
                            rectShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            if (p_normalx1 < p_normalx2)
                                Canvas.SetLeft(rectShape, p_normalx1);
                            else
                                Canvas.SetLeft(rectShape, p_normalx2);
                            if (p_normaly1 < p_normaly2)
                                Canvas.SetTop(rectShape, p_normaly1);
                            else
                                Canvas.SetTop(rectShape, p_normaly2);
                            rectShape.LayoutTransform = new RotateTransform(Convert.ToDouble(_tablechartdetails.Rows[i]["Polygon"]));
                            rectShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            rectShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString());
                            rectShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            // Sizes here come from the differences of the scaled points, which
                            // gives the same result as scaling the raw differences.
                            rectShape.Width = Math.Abs(p_normalx2 - p_normalx1);
                            rectShape.Height = Math.Abs(p_normaly2 - p_normaly1);
                            c.Children.Add(rectShape);
                        }
                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "FRect")
                        {
                            rectShape = new Rectangle();
                            rectShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            rectShape.Fill = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            if (p_normalx1 < p_normalx2)
                                Canvas.SetLeft(rectShape, p_normalx1);
                            else
                                Canvas.SetLeft(rectShape, p_normalx2);
                            if (p_normaly1 < p_normaly2)
                                Canvas.SetTop(rectShape, p_normaly1);
                            else
                                Canvas.SetTop(rectShape, p_normaly2);
                            rectShape.LayoutTransform = new RotateTransform(Convert.ToDouble(_tablechartdetails.Rows[i]["Polygon"]));
                            rectShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            rectShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString());
                            rectShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            rectShape.Width = Math.Abs(p_normalx2 - p_normalx1);
                            rectShape.Height = Math.Abs(p_normaly2 - p_normaly1);
                            c.Children.Add(rectShape);
                        }
                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "Circle")
                        {
                            ellipseShape = new Ellipse();
                            ellipseShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            if (p_normalx1 < p_normalx2)
                                Canvas.SetLeft(ellipseShape, p_normalx1);
                            else
                                Canvas.SetLeft(ellipseShape, p_normalx2);
                            if (p_normaly1 < p_normaly2)
                                Canvas.SetTop(ellipseShape, p_normaly1);
                            else
                                Canvas.SetTop(ellipseShape, p_normaly2);
                            ellipseShape.LayoutTransform = new RotateTransform(Convert.ToDouble(_tablechartdetails.Rows[i]["Polygon"]));
                            ellipseShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            ellipseShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString());
                            ellipseShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            ellipseShape.Width = Math.Abs(p_normalx2 - p_normalx1);
                            // As in DrawChart, a nested Circle uses its x extent for both width
                            // and height.
                            ellipseShape.Height = Math.Abs(p_normalx2 - p_normalx1);
                            c.Children.Add(ellipseShape);
                        }
                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "FCircle")
                        {
                            ellipseShape = new Ellipse();
                            ellipseShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            ellipseShape.Fill = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            if (p_normalx1 < p_normalx2)
                                Canvas.SetLeft(ellipseShape, p_normalx1);
                            else
                                Canvas.SetLeft(ellipseShape, p_normalx2);
                            if (p_normaly1 < p_normaly2)
                                Canvas.SetTop(ellipseShape, p_normaly1);
                            else
                                Canvas.SetTop(ellipseShape, p_normaly2);
                            ellipseShape.LayoutTransform = new RotateTransform(Convert.ToDouble(_tablechartdetails.Rows[i]["Polygon"]));
                            ellipseShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            ellipseShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString());
                            ellipseShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            ellipseShape.Width = Math.Abs(p_normalx2 - p_normalx1);
                            ellipseShape.Height = Math.Abs(p_normalx2 - p_normalx1);
                            c.Children.Add(ellipseShape);
                        }
                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "Oval")
                        {
                            ellipseShape = new Ellipse();
                            ellipseShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            if (p_normalx1 < p_normalx2)
                                Canvas.SetLeft(ellipseShape, p_normalx1);
                            else
                                Canvas.SetLeft(ellipseShape, p_normalx2);
                            if (p_normaly1 < p_normaly2)
                                Canvas.SetTop(ellipseShape, p_normaly1);
                            else
                                Canvas.SetTop(ellipseShape, p_normaly2);
                            ellipseShape.LayoutTransform = new RotateTransform(Convert.ToDouble(_tablechartdetails.Rows[i]["Polygon"]));
                            ellipseShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            ellipseShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString());
                            ellipseShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            ellipseShape.Width = Math.Abs(p_normalx2 - p_normalx1);
                            ellipseShape.Height = Math.Abs(p_normaly2 - p_normaly1);
                            c.Children.Add(ellipseShape);
                        }
                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "FOval")
                        {
                            ellipseShape = new Ellipse();
                            ellipseShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            ellipseShape.Fill = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            if (p_normalx1 < p_normalx2)
                                Canvas.SetLeft(ellipseShape, p_normalx1);
                            else
                                Canvas.SetLeft(ellipseShape, p_normalx2);
                            if (p_normaly1 < p_normaly2)
                                Canvas.SetTop(ellipseShape, p_normaly1);
                            else
                                Canvas.SetTop(ellipseShape, p_normaly2);
                            ellipseShape.LayoutTransform = new RotateTransform(Convert.ToDouble(_tablechartdetails.Rows[i]["Polygon"]));
                            ellipseShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            ellipseShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString());
                            ellipseShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            ellipseShape.Width = Math.Abs(p_normalx2 - p_normalx1);
                            ellipseShape.Height = Math.Abs(p_normaly2 - p_normaly1);
                            c.Children.Add(ellipseShape);
                        }
                        else
                        {
                            // Only Poly and "Img-" are handled in this branch. Any other object
                            // name in a nested design is skipped, so nesting stops at one level.
                            if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "Poly")
                            {
                                double _pcpoint1 = 0;
                                double _pcpoint2 = 0;
                                double _pcpoint3 = 0;
                                double _pcpoint4 = 0;
                                string[] _pcpoint = _tablechartdetails.Rows[i]["Polygon"].ToString().Split(',');
                                _pcpoint1 = Convert.ToDouble(_pcpoint[0]) * (_ratiox);
                                _pcpoint2 = Convert.ToDouble(_pcpoint[2]) * (_ratiox);
                                _pcpoint3 = Convert.ToDouble(_pcpoint[1]) * (_ratioy);
                                _pcpoint4 = Convert.ToDouble(_pcpoint[3]) * (_ratioy);
                                pathShape = new Path();
                                pathShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                                PathFigure _PathFigure = new PathFigure();
                                _PathFigure.StartPoint = new Point(Convert.ToDouble(p_normalx1), Convert.ToDouble(p_normaly1));
                                BezierSegment _BezierSegment = new BezierSegment();
                                _BezierSegment.Point1 = new Point(_pcpoint1, _pcpoint3);
                                _BezierSegment.Point2 = new Point(_pcpoint2, _pcpoint4);
                                _BezierSegment.Point3 = new Point(Convert.ToDouble(p_normalx2), Convert.ToDouble(p_normaly2));
                                _PathFigure.Segments.Add(_BezierSegment);
                                PathGeometry _PathGeometry = new PathGeometry();
                                _PathGeometry.Figures.Add(_PathFigure);

                                pathShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                                pathShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString());
                                pathShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                                pathShape.Data = _PathGeometry;
                                c.Children.Add(pathShape);
                            }

                            else if (_tablechartdetails.Rows[i]["ObjectName"].ToString().StartsWith("Img-"))
                            {
                                ImageBrush imgBrush = new ImageBrush();
                                imgBrush.ImageSource = new BitmapImage(new Uri(imageFolder + _tablechartdetails.Rows[i]["ObjectName"].ToString().Replace("Img-","")));
                                c.Background = imgBrush;
                            }
                        }
                    }
                }
                // The nested canvas is added after its children are built. It is added even when
                // the nested design has no rows, and then has no size or position set.
                InnerCanvas.Children.Add(c);
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Starts a copy: the name entered becomes the style name while styleTable keeps the
        /// current rows, so Save writes them under the new name.
        /// </summary>
        private void CopyStyleButton_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult fileresult;

            try
            {
                string[] _mess = { "Enter the name of the new Style that you want to create. \nYour current Style will be copied to the New Style.",
                                "New Style", cmbStyle.SelectedItem.ToString() + "-1" };
                // The array passed includes a suggested name, the current style plus "-1".
                DialogOutcome _newfileresult = InputDialog.fwe(_mess);
                fileresult = _newfileresult.Result;
                if (fileresult == MessageBoxResult.OK)
                {
                    isFilling = true;
                    // The name is set under isFilling, so cmbStyle_SelectionChanged does not
                    // reload styleTable from the database and throw away the rows being copied.
                    cmbStyle.Text = _newfileresult.Message;
                    isFilling = false;
                    // Rebuilds the border list so the ticks and the border shown come from the
                    // unchanged styleTable.
                    DesignCombo_SelectionChanged(null, null);
                }
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Writes styleTable to StyleMaster under the name in cmbStyle.Text, after confirmations.
        /// An existing style of that name is replaced only when the user agrees.
        /// </summary>
        private void pbtnSave_Click(object sender, RoutedEventArgs e)
        {
            int resu;
            try
            {
                // An empty name stops the save before any confirmation or database work.
                if (cmbStyle.Text == "")
                {
                    MessageBox.Show("Give the Style Name First.");
                    return;
                }
                if (MessageBox.Show("Do you want to save this Style?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    // The count decides between a new style and an overwrite, and is reused below
                    // to decide whether the style list must be reloaded.
                    sqlQuery = "Select Count(*) from StyleMaster where Style like '" + cmbStyle.Text.Replace("'", "''") + "'";
                    resu = Convert.ToInt32(DBModule.GetExecuteScalar(sqlQuery, "LeoMaster", true));
                    if (resu > 0)
                    {
                        if (MessageBox.Show("Style Name already exists, overwrite it?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            sqlQuery = "Delete From StyleMaster where Style=@p1";
                            // All rows of the old style are deleted before the inserts, so the
                            // saved style is exactly styleTable with no leftover rows.
                            DBModule.GetExecuteNonQuery(sqlQuery, new string[] { "@p1" }, new object[] { cmbStyle.Text }, "LeoMaster", true);
                        }
                        else
                        {
                            Mouse.OverrideCursor = null;
                            return;
                        }
                    }
                    string[] _parameters = new string[6] { "@p1", "@p2", "@p3", "@p4", "@p5", "@p6" };
                    object[] _objValues = new object[6];
                    for (int p = 0; p < _parameters.Length; p++)
                        _parameters[p] = "@p" + (p + 1);
                    // One parameterised insert runs per styleTable row; the same arrays are
                    // refilled for every row.
                    sqlQuery = "insert into StyleMaster(Style,Chart,DesignName,BorderType,BorderName,DisplayFlag) values(@p1,@p2,@p3,@p4,@p5,@p6)";
                    for (int ik = 0; ik < styleTable.Rows.Count; ik++)
                    {
                        _objValues[0] = cmbStyle.Text;
                        _objValues[1] = styleTable.Rows[ik]["Chart"].ToString();
                        _objValues[2] = styleTable.Rows[ik]["DesignName"].ToString();
                        _objValues[3] = styleTable.Rows[ik]["BorderType"].ToString();
                        _objValues[4] = styleTable.Rows[ik]["BorderName"].ToString();
                        // Saved rows get the current minimum display flag, so LoadStyles and the
                        // detail queries list them.
                        _objValues[5] = GlobalState.MinDisplayFlag;
                        DBModule.GetExecuteNonQuery(sqlQuery, _parameters, _objValues, "LeoMaster", true);
                    }

                    // Only a new name reloads the style list, selects the new style, and asks the
                    // enclosing Fixedpagelayout to rebuild its style gallery; an overwrite keeps
                    // the list as it is.
                    if (resu == 0)
                    {
                        selectedStyle = cmbStyle.Text;
                        LoadStyles();
                        ArrayHelpers.FindAncestor<Fixedpagelayout>(this).PopulateStyleGallery();
                    }
                }
                Mouse.OverrideCursor = null;
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Deletes every row of the style named in cmbStyle.Text after confirmation, then reloads
        /// the list.
        /// </summary>
        private void pbtnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MessageBox.Show("Do you want to Delete this Style?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    sqlQuery = "Delete From StyleMaster where Style=@p1";
                    DBModule.GetExecuteNonQuery(sqlQuery, new string[] { "@p1" }, new object[] { cmbStyle.Text }, "LeoMaster", true);
                    // An empty selectedStyle makes LoadStyles select the first remaining style and
                    // load its details.
                    selectedStyle = "";
                    LoadStyles();
                }
                Mouse.OverrideCursor = null;
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Makes the style in cmbStyle.Text the default after confirmation, then refreshes the
        /// gallery and the preview.
        /// </summary>
        private void DefaultStyleButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MessageBox.Show("Do you want to make this style as DefaultStyle?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                {
                    GlobalState.SetChartStyleName(cmbStyle.Text);
                    // Both GlobalState design tables are emptied after the style name changes.
                    GlobalState.ChalitDesignTable.Rows.Clear();
                    GlobalState.ChartDesignTable.Rows.Clear();
                    // Stores the default in LeoPalmAO's Set1 for option StyleForCharts. The value
                    // written is read back from GlobalState.ChartStyleName after the setter call.
                    sqlQuery = "Update LeoPalmAO set Set1=@p1 where OptName like 'StyleForCharts'";
                    DBModule.GetExecuteNonQuery(sqlQuery, new string[] { "@p1" }, new object[] { GlobalState.ChartStyleName }, "LeoMaster", true);
                    ArrayHelpers.FindAncestor<Fixedpagelayout>(this).PopulateStyleGallery();
                    // Reloads styleTable and shows the border saved for the current chart type and
                    // selectedDesign, then redraws that design.
                    LoadSelectedStyleDetails();
                    RefreshPreview(selectedDesign);
                    BorderList.Focus();
                }
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Opens the design of the selected BorderList row in the external ChartMaster.exe design
        /// editor.
        /// </summary>
        private void EditDesignButton_Click(object sender, RoutedEventArgs e)
        {
            Border _border;

            try
            {
                // With no row selected the cast gives null, the Tag read throws, and the catch
                // shows the error.
                _border = (Border)BorderList.SelectedItem;
                // The external editor gets one space-separated argument string: chart index,
                // design name, database password, database path, and a mode flag. The flag is 1
                // for the design editor and 2 for the border editor. The design name is quoted, so
                // a name with spaces stays one argument.
                string[] xArg = { ChartCombo.SelectedIndex.ToString(), " \"", _border.Tag.ToString(),
                        "\" ",  DallaRa.GlobalFunction.SetDBPassword ," ",  DallaRa.GlobalFunction.SetDBPath ," ", "1" };
                // Process.Start does not wait for the editor to close, and the preview is not
                // redrawn afterwards.
                Process.Start(GlobalState.InstallFolder + "\\ChartMaster.exe", xArg[0] + xArg[1] + xArg[2] + xArg[3] + xArg[4] + xArg[5] + xArg[6] + xArg[7] + xArg[8]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Opens ChartMaster.exe the same way as the design editor, with the selected design name
        /// and a final flag of 2.
        /// </summary>
        private void EditBorderButton_Click(object sender, RoutedEventArgs e)
        {
            Border _border;

            try
            {
                _border = (Border)BorderList.SelectedItem;
                string[] xArg = { ChartCombo.SelectedIndex.ToString(), " \"", _border.Tag.ToString(),
                        "\" ",  DallaRa.GlobalFunction.SetDBPassword ," ",  DallaRa.GlobalFunction.SetDBPath ," ", "2" };
                Process.Start(GlobalState.InstallFolder + "\\ChartMaster.exe", xArg[0] + xArg[1] + xArg[2] + xArg[3] + xArg[4] + xArg[5] + xArg[6] + xArg[7] + xArg[8]);
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Closes the screen by removing this control from the Children of the nearest ancestor
        /// Panel.
        /// </summary>
        public void pbtnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If no ancestor Panel is found, the call throws and the catch reports it.
                ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Reapplies strBorderName and gives every styleTable row that border name, so a new border
        /// covers the whole style, every chart type and design, not only the selected one.
        /// </summary>
        public void CallWhenBorderChange()
        {
            // Only the name is passed, without strExtension. A name ending in ".png" is split
            // again and loaded as an image; any other name is drawn as a frame and strExtension
            // becomes "".
            ApplyBorder(strBorderName);
            for (int k = 0; k < styleTable.Rows.Count; k++)
            {
                // A circle border shown and applied again comes back as "Circle-" plus its name;
                // the bare name is stored, as a Circle row's key adds the prefix on load.
                styleTable.Rows[k]["BorderName"] = strBorderName.Replace("Circle-", "") + strExtension;
                styleTable.AcceptChanges();
            }
            // The preview is redrawn because the new border may change the inner area.
            RefreshPreview(selectedDesign);
            BorderList.Focus();
        }

        /// <summary>
        /// Chooses the border kind from the key: a key ending in ".png" is an image border,
        /// anything else a frame drawn from FrameDesign. For "Circle-Gold.png", strBorderName
        /// becomes "Circle-Gold" and LoadImageBorder reads that BorderDesign row and the file
        /// "Circle-Gold.png".
        /// </summary>
        void ApplyBorder(string akey)
        {
            if (akey.EndsWith(".png"))
            {
                strBorderName = akey.Replace(".png", "");
                strExtension = ".png";
                LoadImageBorder(strBorderName);
            }
            else
            {
                // A frame key is kept whole with an empty extension, so "Frame1" is saved back as
                // "Frame1" with nothing appended.
                strBorderName = akey;
                strExtension = "";
                LoadFrameBorder(strBorderName);
            }
        }

        /// <summary>
        /// Shows an image border. There is no catch here, so a failing lookup or image load
        /// propagates to the caller's catch.
        /// </summary>
        void LoadImageBorder(string akey)
        {
            int _border1;
            int _border2;
            // The key is used as given, so "None.png" is looked up with its extension, while keys
            // from ApplyBorder arrive without it.
            sqlQuery = "select * from BorderDesign where BorderName like '" + akey + "'";
            DataTable _table = new DataTable();
            _table = DBModule.GetDataTable(sqlQuery, "ChartMaster", false);
            // Without a matching row, the previous border's inner area and canvas sizes stay in
            // force.
            if (_table.Rows.Count > 0)
            {
                innerX = Convert.ToInt32(_table.Rows[0]["InnerX"].ToString());
                innerY = Convert.ToInt32(_table.Rows[0]["InnerY"].ToString());
                innerWidth = Convert.ToInt32(_table.Rows[0]["InnerW"].ToString());
                innerHeight = Convert.ToInt32(_table.Rows[0]["InnerH"].ToString());
                _border1 = Convert.ToInt32(_table.Rows[0]["BorderW"]);
                _border2 = Convert.ToInt32(_table.Rows[0]["BorderH"]);
                BorderCanvas.Width = (double)_border1;
                BorderCanvas.Height = (double)_border2;
                cBackground.Width = (double)_border1;
                cBackground.Height = (double)_border2;
            }
            // Removes every child of cBackground that is not a Canvas, such as the shapes
            // DrawFrame drew. Setting k to -1 restarts the scan at 0 after each removal, so no
            // child is skipped when indexes shift.
            for (int k = 0; k < cBackground.Children.Count; k++)
            {
                if (cBackground.Children[k].GetType() != typeof(Canvas))
                {
                    cBackground.Children.RemoveAt(k);
                    k = -1;
                }
            }
            // "None.png" names its own file. Any other key loads strBorderName plus ".png", which
            // ApplyBorder has already set to the key.
            if (akey == "None.png")
            {
                cBackground.Background = null;
                borderBrush.ImageSource = new BitmapImage(new Uri(borderImageFolder + "\\" + akey));
                BorderCanvas.Background = borderBrush;
            }
            else
            {
                cBackground.Background = null;
                borderBrush.ImageSource = new BitmapImage(new Uri(borderImageFolder + "\\" + strBorderName + ".png"));
                BorderCanvas.Background = borderBrush;
            }
            // InnerCanvas is placed and sized on the inner area, so designs drawn next fall inside
            // the border.
            InnerCanvas.Width = innerWidth;
            InnerCanvas.Height = innerHeight;
            Canvas.SetLeft(InnerCanvas, innerX);
            Canvas.SetTop(InnerCanvas, innerY);
        }

        /// <summary>
        /// Shows a frame border drawn from shapes instead of an image.
        /// </summary>
        void LoadFrameBorder(string akey)
        {
            int _border1;
            int _border2;
            DataTable _table;
            try
            {
                sqlQuery = "select * from BorderDesign where BorderName like '" + akey + "'";
                _table = new DataTable();
                _table = DBModule.GetDataTable(sqlQuery, "ChartMaster", false);
                // Only BorderCanvas is sized here; DrawFrame sizes and positions cBackground
                // itself.
                if (_table.Rows.Count > 0)
                {
                    innerX = Convert.ToInt32(_table.Rows[0]["InnerX"].ToString());
                    innerY = Convert.ToInt32(_table.Rows[0]["InnerY"].ToString());
                    innerWidth = Convert.ToInt32(_table.Rows[0]["InnerW"].ToString());
                    innerHeight = Convert.ToInt32(_table.Rows[0]["InnerH"].ToString());
                    _border1 = Convert.ToInt32(_table.Rows[0]["BorderW"]);
                    _border2 = Convert.ToInt32(_table.Rows[0]["BorderH"]);
                    BorderCanvas.Width = (double)_border1;
                    BorderCanvas.Height = (double)_border2;
                }
                // Without a BorderDesign row, the frame is drawn at the previous BorderCanvas
                // size.
                DrawFrame(akey, BorderCanvas.Width, BorderCanvas.Height);
                InnerCanvas.Width = innerWidth;
                InnerCanvas.Height = innerHeight;
                Canvas.SetLeft(InnerCanvas, innerX);
                Canvas.SetTop(InnerCanvas, innerY);
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Draws frame akey's shapes into cBackground, scaled from the frame's FrameW × FrameH
        /// space to _width × _height. Unlike DrawChart it applies no rotation.
        /// </summary>
        void DrawFrame(string akey, double _width, double _height)
        {
            string _file;
            DataTable _tablechartdetails;
            try
            {
                _file = "Select * from FrameDesign where DesignName like '" + akey + "' order by ObjectSeq";
                _tablechartdetails = DBModule.GetDataTable(_file, "ChartMaster", false);
                double _ratiox = 1;
                double _ratioy = 1;
                double _ratiov = 1;
                if (_tablechartdetails.Rows.Count > 0)
                {
                    double _innerx = Convert.ToDouble(_tablechartdetails.Rows[0]["FrameX"]);
                    double _innery = Convert.ToDouble(_tablechartdetails.Rows[0]["FrameY"]);
                    double _innerw = Convert.ToDouble(_tablechartdetails.Rows[0]["FrameW"]);
                    double _innerh = Convert.ToDouble(_tablechartdetails.Rows[0]["FrameH"]);
                    // x and y are scaled separately, and stroke widths use the smaller ratio.
                    // FrameW 200 and FrameH 100 drawn at 400 × 150 give ratios 2 and 1.5, so a
                    // LineWidth of 2 is drawn as 3.
                    _ratiox = _width / _innerw;
                    _ratioy = _height / _innerh;
                    if (_ratiox < _ratioy)
                        _ratiov = _ratiox;
                    else
                        _ratiov = _ratioy;
                    // The old frame shapes are removed only when the new frame has rows; an empty
                    // frame leaves the previous shapes in place.
                    for (int i = 0; i < cBackground.Children.Count; i++)
                    {
                        if (cBackground.Children[i].GetType() != typeof(Canvas))
                        {
                            cBackground.Children.RemoveAt(i);
                            i = -1;
                        }
                    }
                    // The frame area gets a plain white background unless an "Img-" row replaces
                    // it below.
                    cBackground.Background = null;
                    cBackground.Background = new SolidColorBrush(Colors.White);
                    // cBackground's canvas offsets come from row 0's FrameX and FrameY, while its
                    // size is the full _width × _height.
                    Canvas.SetTop(cBackground, _innery);
                    Canvas.SetLeft(cBackground, _innerx);
                    cBackground.Width = _width;
                    cBackground.Height = _height;
                    double _normalx1 = 0;
                    double _normalx2 = 0;
                    double _normaly1 = 0;
                    double _normaly2 = 0;
                    double _normalw = 0;
                    double _normalh = 0;
                    for (int i = 0; i < _tablechartdetails.Rows.Count; i++)
                    {
                        // Coordinates are scaled per axis like DrawChart's, and widths and heights
                        // come from the absolute differences of the raw values.
                        _normalx1 = Convert.ToDouble(_tablechartdetails.Rows[i]["X1"]) * _ratiox;
                        _normalx2 = Convert.ToDouble(_tablechartdetails.Rows[i]["X2"]) * _ratiox;
                        _normaly1 = Convert.ToDouble(_tablechartdetails.Rows[i]["Y1"]) * _ratioy;
                        _normaly2 = Convert.ToDouble(_tablechartdetails.Rows[i]["Y2"]) * _ratioy;
                        _normalw = Math.Abs(Convert.ToDouble(_tablechartdetails.Rows[i]["X2"]) - Convert.ToDouble(_tablechartdetails.Rows[i]["X1"])) * _ratiox;
                        _normalh = Math.Abs(Convert.ToDouble(_tablechartdetails.Rows[i]["Y2"]) - Convert.ToDouble(_tablechartdetails.Rows[i]["Y1"])) * _ratioy;
                        if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "line")
                        {
                            lineShape = new Line();
                            lineShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            lineShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            lineShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString()) * (_ratiov);
                            lineShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            lineShape.X1 = _normalx1;
                            lineShape.Y1 = _normaly1;
                            lineShape.X2 = _normalx2;
                            lineShape.Y2 = _normaly2;
                            cBackground.Children.Add(lineShape);
                        }
                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "Rect")
                        {
                            rectShape = new Rectangle();
                            rectShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            if (_normalx1 < _normalx2)
                                Canvas.SetLeft(rectShape, _normalx1);
                            else
                                Canvas.SetLeft(rectShape, _normalx2);
                            if (_normaly1 < _normaly2)
                                Canvas.SetTop(rectShape, _normaly1);
                            else
                                Canvas.SetTop(rectShape, _normaly2);
                            rectShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            rectShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString()) * (_ratiov);
                            rectShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            rectShape.Width = _normalw;
                            rectShape.Height = _normalh;
                            cBackground.Children.Add(rectShape);
                        }
                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "FRect")
                        {
                            rectShape = new Rectangle();
                            rectShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            rectShape.Fill = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            if (_normalx1 < _normalx2)
                                Canvas.SetLeft(rectShape, _normalx1);
                            else
                                Canvas.SetLeft(rectShape, _normalx2);
                            if (_normaly1 < _normaly2)
                                Canvas.SetTop(rectShape, _normaly1);
                            else
                                Canvas.SetTop(rectShape, _normaly2);
                            rectShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            rectShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString()) * (_ratiov);
                            rectShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            rectShape.Width = _normalw;
                            rectShape.Height = _normalh;
                            cBackground.Children.Add(rectShape);
                        }
                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "Circle")
                        {
                            ellipseShape = new Ellipse();
                            ellipseShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            if (_normalx1 < _normalx2)
                                Canvas.SetLeft(ellipseShape, _normalx1);
                            else
                                Canvas.SetLeft(ellipseShape, _normalx2);
                            if (_normaly1 < _normaly2)
                                Canvas.SetTop(ellipseShape, _normaly1);
                            else
                                Canvas.SetTop(ellipseShape, _normaly2);
                            ellipseShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            ellipseShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString()) * (_ratiov);
                            ellipseShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            ellipseShape.Width = _normalw;
                            // A frame Circle also takes its height from the width.
                            ellipseShape.Height = _normalw;
                            cBackground.Children.Add(ellipseShape);
                        }
                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "FCircle")
                        {
                            ellipseShape = new Ellipse();
                            ellipseShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            ellipseShape.Fill = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            if (_normalx1 < _normalx2)
                                Canvas.SetLeft(ellipseShape, _normalx1);
                            else
                                Canvas.SetLeft(ellipseShape, _normalx2);
                            if (_normaly1 < _normaly2)
                                Canvas.SetTop(ellipseShape, _normaly1);
                            else
                                Canvas.SetTop(ellipseShape, _normaly2);
                            ellipseShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            ellipseShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString()) * (_ratiov);
                            ellipseShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            ellipseShape.Width = _normalw;
                            ellipseShape.Height = _normalw;
                            cBackground.Children.Add(ellipseShape);
                        }
                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "Oval")
                        {
                            ellipseShape = new Ellipse();
                            ellipseShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            if (_normalx1 < _normalx2)
                                Canvas.SetLeft(ellipseShape, _normalx1);
                            else
                                Canvas.SetLeft(ellipseShape, _normalx2);
                            if (_normaly1 < _normaly2)
                                Canvas.SetTop(ellipseShape, _normaly1);
                            else
                                Canvas.SetTop(ellipseShape, _normaly2);
                            ellipseShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            ellipseShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString()) * (_ratiov);
                            ellipseShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            ellipseShape.Width = _normalw;
                            ellipseShape.Height = _normalh;
                            cBackground.Children.Add(ellipseShape);
                        }
                        else if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "FOval")
                        {
                            ellipseShape = new Ellipse();
                            ellipseShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                            ellipseShape.Fill = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            if (_normalx1 < _normalx2)
                                Canvas.SetLeft(ellipseShape, _normalx1);
                            else
                                Canvas.SetLeft(ellipseShape, _normalx2);
                            if (_normaly1 < _normaly2)
                                Canvas.SetTop(ellipseShape, _normaly1);
                            else
                                Canvas.SetTop(ellipseShape, _normaly2);
                            ellipseShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                            ellipseShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString()) * (_ratiov);
                            ellipseShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                            ellipseShape.Width = _normalw;
                            ellipseShape.Height = _normalh;
                            cBackground.Children.Add(ellipseShape);
                        }
                        else
                        {
                            if (_tablechartdetails.Rows[i]["ObjectName"].ToString() == "Poly")
                            {
                                double _pcpoint1 = 0;
                                double _pcpoint2 = 0;
                                double _pcpoint3 = 0;
                                double _pcpoint4 = 0;
                                string[] _pcpoint = _tablechartdetails.Rows[i]["Polygon"].ToString().Split(',');
                                _pcpoint1 = Convert.ToDouble(_pcpoint[0]) * (_ratiox);
                                _pcpoint2 = Convert.ToDouble(_pcpoint[2]) * (_ratiox);
                                _pcpoint3 = Convert.ToDouble(_pcpoint[1]) * (_ratioy);
                                _pcpoint4 = Convert.ToDouble(_pcpoint[3]) * (_ratioy);
                                pathShape = new Path();
                                pathShape.Name = _tablechartdetails.Rows[i]["ObjectName"].ToString() + _tablechartdetails.Rows[i]["ObjectSeq"].ToString();
                                PathFigure _PathFigure = new PathFigure();
                                _PathFigure.StartPoint = new Point(Convert.ToDouble(_normalx1), Convert.ToDouble(_normaly1));
                                BezierSegment _BezierSegment = new BezierSegment();
                                _BezierSegment.Point1 = new Point(_pcpoint1, _pcpoint3);
                                _BezierSegment.Point2 = new Point(_pcpoint2, _pcpoint4);
                                _BezierSegment.Point3 = new Point(Convert.ToDouble(_normalx2), Convert.ToDouble(_normaly2));
                                _PathFigure.Segments.Add(_BezierSegment);
                                PathGeometry _PathGeometry = new PathGeometry();
                                _PathGeometry.Figures.Add(_PathFigure);

                                pathShape.Stroke = GetColorBrush(_tablechartdetails.Rows[i]["LineColor"].ToString());
                                pathShape.StrokeThickness = Convert.ToDouble(_tablechartdetails.Rows[i]["LineWidth"].ToString()) * (_ratiov);
                                pathShape.StrokeDashArray = GlobalState.GetDashArray(_tablechartdetails.Rows[i]["LineStyle"].ToString());
                                pathShape.Data = _PathGeometry;
                                cBackground.Children.Add(pathShape);
                            }

                            else if (_tablechartdetails.Rows[i]["ObjectName"].ToString().StartsWith("Img-"))
                            {
                                ImageBrush imgBrush = new ImageBrush();
                                // Frame images take their file name from the ImgName column, not
                                // from the object name as chart images do.
                                imgBrush.ImageSource = new BitmapImage(new Uri(imageFolder + _tablechartdetails.Rows[i]["ImgName"].ToString()));
                                cBackground.Background = imgBrush;
                            }
                        }
                    }
                }
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Swaps the style view for a border selection control set up for the current chart type,
        /// design, style and border.
        /// </summary>
        private void SelectChartButton_Click(object sender, RoutedEventArgs e)
        {
            SelectionPanel.Children.Clear();
            borderSelection = new Border_ChartSelection();
            borderSelection.ViewMode = 0;
            borderSelection.ChartStyle = ChartCombo.SelectedItem.ToString();
            borderSelection.DesignName = selectedDesign;
            borderSelection.aand.Content = cmbStyle.Text;
            // When a circle border is shown, strBorderName still holds its "Circle-" prefix, so
            // the prefix is passed on here.
            borderSelection.SelectedBorder = strBorderName + strExtension;
            SelectionPanel.Children.Add(borderSelection);
            // The style view is collapsed and the selection panel shown; this handler does not
            // switch them back.
            lBorderSelect.Visibility = System.Windows.Visibility.Collapsed;
            SelectionPanel.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Sets the border type of the current design family to Rect, then shows the plain border.
        /// </summary>
        private void RectRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (isUpdatingChecks == true)
                return;
            for (int i = 0; i < styleTable.Rows.Count; i++)
            {
                // A row belongs to the family when its chart type matches and its design name
                // starts with the family plus "-". Only ticked designs have rows, so only they
                // change.
                if (styleTable.Rows[i]["Chart"].ToString() == ChartCombo.SelectedItem.ToString() && styleTable.Rows[i]["DesignName"].ToString().StartsWith(DesignCombo.SelectedItem.ToString() + "-"))
                {
                    // The radio's Content is stored as the type, so it must read exactly "Rect"
                    // for LoadDesignList to show it as Rect again.
                    styleTable.Rows[i]["BorderType"] = RectRadio.Content;
                    styleTable.AcceptChanges();
                }
            }
            strBorderName = strBorderName.Replace("Circle-", "");
            // A shown "Circle-Gold" with ".png" becomes "Gold.png", which ApplyBorder loads as the
            // plain image border "Gold".
            string img = strBorderName + strExtension;
            ApplyBorder(img);
            RefreshPreview(selectedDesign);
        }

        /// <summary>
        /// Sets the border type of the current design family to Circle and shows the circle version
        /// of the current border.
        /// </summary>
        private void CircleRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (isUpdatingChecks == true)
                return;
            for (int i = 0; i < styleTable.Rows.Count; i++)
            {
                if (styleTable.Rows[i]["Chart"].ToString() == ChartCombo.SelectedItem.ToString() && styleTable.Rows[i]["DesignName"].ToString().StartsWith(DesignCombo.SelectedItem.ToString() + "-"))
                {
                    // As with Rect, the Content must read exactly "Circle" for LoadDesignList to
                    // add the prefix on a later load.
                    styleTable.Rows[i]["BorderType"] = CircleRadio.Content;
                    styleTable.AcceptChanges();
                }
            }
            // Any "Circle-" prefix left from a circle border is removed first, so the key carries
            // the prefix once.
            strBorderName = strBorderName.Replace("Circle-", "");
            // For strBorderName "Gold" and ".png" the key is "Circle-Gold.png"; for a frame
            // "Frame1" it is "Circle-Frame1", drawn as a frame of that name.
            string img = "Circle-" + strBorderName + strExtension;
            ApplyBorder(img);
            RefreshPreview(selectedDesign);
        }

        /// <summary>
        /// Sets the border type of the current design family to None and shows the None image.
        /// </summary>
        private void NoneRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (isUpdatingChecks == true)
                return;
            for (int i = 0; i < styleTable.Rows.Count; i++)
            {
                if (styleTable.Rows[i]["Chart"].ToString() == ChartCombo.SelectedItem.ToString() && styleTable.Rows[i]["DesignName"].ToString().StartsWith(DesignCombo.SelectedItem.ToString() + "-"))
                {
                    styleTable.Rows[i]["BorderType"] = NoneRadio.Content;
                    styleTable.AcceptChanges();
                }
            }
            // None always uses the None image whatever border was shown before.
            string img = "None" + ".png";
            strBorderName = strBorderName.Replace("Circle-", "");
            // strBorderName keeps the bare previous name, so choosing Rect or Circle afterwards
            // brings that border back.
            LoadImageBorder(img);
            RefreshPreview(selectedDesign);
        }
    }
}
