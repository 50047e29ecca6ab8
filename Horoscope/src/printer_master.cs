/*
 * Edits stored printer layout settings in a WPF control and previews the order in which sheets
 * would be printed. Picking a printer in PrinterComboBox reads its row from Printer_Master_New and
 * checks the option radios. Each radio's Checked handler sets a pair of layout flags, then calls
 * BuildPreview, which turns the flags into per-sheet page labels and a sheet order, and then
 * FillSequenceList, which copies the result into SequenceListView. Save and Delete change
 * Printer_Master_New through the connection used for every read here, then insert a copy of the
 * row, tagged with a RecordType, through the four-argument GetExecuteNonQuery. The flags,
 * pageTotal and the sheet arrays are shared fields, so BuildPreview has to run before
 * FillSequenceList reads sequenceItems.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data;
using System.Printing;
using System.Reflection;
using Microsoft.Win32;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for printer_master.xaml
    /// </summary>
    public sealed partial class Printer_Master : UserControl
    {
        /// <summary>
        /// Chooses the language that LoadResources passes to GlobalState.SetLanguageByIndex, so it
        /// has to be assigned before LoadResources runs.
        /// </summary>
        public Byte LanguageIndex;
        /// <summary>
        /// Length of sheetPages and sheetOrder. BuildPreview indexes both by sheet position, so a
        /// padded total that gives more than 8 positions would run past the arrays. sequenceItems
        /// is also sized 8.
        /// </summary>
        int maxSheets = 8;
        /// <summary>
        /// Base size for every label, radio, box and button in ApplyFonts. The title is drawn at
        /// twice this, which is 40 with the default 20.
        /// </summary>
        int baseFontSize = 20;

        FontFamily englishFont = new FontFamily("QualerixEng01");

        /// <summary>
        /// Filled by BuildPreview. sheetPages holds one label per sheet position: an int page
        /// number, or text such as "1,2", with 0 for a position beyond the unpadded page count.
        /// sheetOrder holds 1-based indexes into sheetPages, in print order.
        /// </summary>
        Object[] sheetPages, sheetOrder;
        /// <summary>
        /// Preview text for each printed sheet in sheetOrder order, written by BuildPreview and
        /// read by FillSequenceList. Entries past the current count keep whatever an earlier build
        /// left in them.
        /// </summary>
        string[] sequenceItems = new string[8];

        /// <summary>
        /// While resettingOptions is set, BindingComboBox_SelectionChanged does not apply its
        /// preset. loadingPrinter makes PrinterComboBox_SelectionChanged return at once. Each
        /// Locked flag makes the matching Checked handler do nothing while it is set.
        /// </summary>
        bool resettingOptions, loadingPrinter, pagePrintLocked, printingModeLocked, totalPagesLocked;

        System.Resources.ResourceManager resourceManager;

        /// <summary>
        /// sheetCount is the number of sheets from the last BuildPreview, that is the padded page
        /// total divided by pages per side. It also sets how many items FillSequenceList shows.
        /// </summary>
        int paddedPageCount, sheetCount;

        /// <summary>
        /// Layout flags that the Checked handlers set in pairs: singleSided/doubleSided,
        /// stackOn/stackOff, pagePrintOn/pagePrintOff and stapled/backToBack. BuildPreview reads
        /// them to choose pages per side, number of sides and ordering.
        /// </summary>
        bool doubleSided, alternateLayout, backToBack, pagePrintOff, pagePrintOn, fourPerSheet, onePerSheet, stapled, singleSided, stackOn, stackOff;
        /// <summary>
        /// Page count used by BuildPreview. A value of 0 is replaced with 8 on the first build, and
        /// the padded total is written back here, so later builds start from the padded value.
        /// </summary>
        int pageTotal;
        /// <summary>
        /// The Total Pages handlers set onePerSheet, twoPerSheet and fourPerSheet together, so once
        /// one of them has run at most one of the three is true. twoPerSheet also doubles how many
        /// sequence entries are read in the back-to-back single-sided case.
        /// </summary>
        bool twoPerSheet;

        public Printer_Master()
        {
            try
            {
                // InitializeComponent has to run first so that BindingComboBox exists. Index 0
                // (File Type) maps to the one-per-sheet preset in
                // BindingComboBox_SelectionChanged, and any other index gets the other preset.
                InitializeComponent();

                // add item source to controls
                BindingComboBox.ItemsSource = new string[] { "File Type", "Book Type", "Single Side Book" };
            }
            catch (Exception ex)
            {
                // A failure is shown as a message, using the name of the current method from the
                // stack frame, and is not thrown. The same pattern recurs in the methods below.
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        // initial options and data
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // PrintOption 0 or 1 checks the first printing mode and 2 or 3 checks the second.
                // Any other value leaves both radios as they are.
                switch (GlobalState.PrintOption)
                {
                    case 0:
                    case 1:
                        PrintingModeFirstRadio.IsChecked = true;
                        break;
                    case 2:
                    case 3:
                        PrintingModeSecondRadio.IsChecked = true;
                        break;
                }
                // LoadPrinters fills the printer list and selects the first entry, which loads
                // that printer's options. InitSources then fills the cascading list, and
                // ApplyColors paints the controls.
                LoadPrinters();
                InitSources();
                ApplyColors();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //localprinter setup
        public bool RecordExists(string myQry, string myConnectDB, bool myLog)
        {
            try
            {
                // The query text is run as given. The record counts as existing only when a table
                // comes back with at least one row.
                var loData = DallaRa.DBModule.GetDataTable(myQry, myConnectDB, myLog);
                return (loData != null) && (loData.Rows.Count > 0);
            }
            catch (Exception ex)
            {
                // On error the message is shown and false is returned, so SaveButton_Click follows
                // its add path.
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
                return false;
            }

        }

        // language change and fonts
        internal void LoadResources()
        {
            try
            {
                //Resource Managers
                resourceManager = GlobalState.SetLanguageByIndex(LanguageIndex);
                // resourceManager, set just before, has to be in place for ApplyLanguage.
                // ApplyLanguage reads its strings from it and then calls ApplyFonts.
                GlobalState.BuildControlFontScheme();
                ApplyLanguage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }

        }
        
        // options colour change
        internal void ApplyColors()
        {
            try
            {
                #region "Colour Background"
                // Each brush is built fresh from GlobalState.ThemeColors, so calling this again
                // picks up whatever colours ThemeColors holds at that time.
                this.Background = new SolidColorBrush(GlobalState.ThemeColors.ScreenBackground);
                #endregion
                #region "Colour Header"
                TitleLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                SubtitleLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                #endregion
                #region "Colour Left Side Panel"
                // Drop-downs use the DropDown colours, the name box uses the Entry colours, and
                // labels and radio buttons use the TextLabel colours.
                PrinterComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
                PrinterComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
                PrinterNameInput.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                PrinterNameInput.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                PrintTypeLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                PrintTypeFirstRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
                PrintTypeFirstRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                PrintTypeSecondRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
                PrintTypeSecondRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                PagePrintLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                PagePrintOnRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
                PagePrintOnRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                PagePrintOffRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                PagePrintOffRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
                StackLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                StackOffRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                StackOffRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
                StackOnRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                StackOnRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
                SequencingLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                SequenceListView.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                BindingLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                BindingComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
                BindingComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
                OrientationLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                OrientationFirstRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
                OrientationFirstRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                OrientationSecondRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
                OrientationSecondRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                StapplingLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                StapplingOnRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
                StapplingOnRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                StapplingOffRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
                StapplingOffRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                TotalPagesLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                TotalPagesAllRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                TotalPagesAllRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
                TotalPagesPartRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                TotalPagesPartRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
                PrintingModeLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                PrintingModeFirstRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                PrintingModeFirstRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
                PrintingModeSecondRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                PrintingModeSecondRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
                #endregion
                #region "File Delete,  Reset Options button backgrounddetails"
                // Every command button shares the CommandButton background and foreground colours.
                SaveButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
                SaveButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
                ClearButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
                ClearButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
                DeleteButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
                DeleteButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
                CloseButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
                CloseButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
                SaveButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
                SaveButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
                ResetButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
                ResetButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
                #endregion
                #region "Splitter background colour"
                // Both splitters take the command button background colour.
                LeftSplitter.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
                RightSplitter.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }

        }

        // close screen
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // Removes this control from the Panel that PageFinder.qfz returns for it. If that
                // fails, the error is shown and the control stays.
                PageFinder.qfz<Panel>(this).Children.Remove(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        // clear printer name
        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            // Only the name box is cleared. The radios and combo selections keep their values, so
            // pressing Save after typing a new name stores the current options under that name.
            PrinterNameInput.Text = "";
        }

        // Reset option
        private void ResetButton_Click(object sender, RoutedEventArgs e)
        {
            // In a chained assignment the setters run from right to left. PrintingModeFirstRadio
            // is therefore checked first, so singleSided is already set when the
            // TotalPagesAllRadio handler builds the preview.
            PrintTypeFirstRadio.IsChecked = PagePrintOnRadio.IsChecked = StackOnRadio.IsChecked = OrientationFirstRadio.IsChecked = StapplingOnRadio.IsChecked = TotalPagesAllRadio.IsChecked = PrintingModeFirstRadio.IsChecked = true;
            // resettingOptions stops BindingComboBox_SelectionChanged from applying its preset
            // over the radios just set. It is cleared straight afterwards so that later user
            // choices in the combo apply again.
            resettingOptions = true;
            BindingComboBox.SelectedIndex = 0;
            resettingOptions = false;
        }

        // quote text for sql
        private static string SqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' SQL literal; for
            // example, Lab's becomes Lab''s. A null value gives an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        // store settings
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // mytype is written to RecordType in the second insert: Upd for an update and Add for
            // a new row.
            string mytype = "Add";
            string myNewName = "";
            string myQry = "", myQry1 = "";
            DateTime Current = DateTime.Now;
            // ModifyDate is written as text in year/month/day hour:minute:second form. The time is
            // formatted once, so every statement in this save carries the same value.
            String formattedCurrent = Current.ToString("yyyy/MM/dd HH:mm:ss");
            string myPrintseq = ";";
            // The Sequencing text is the preview list joined with semicolons; for example, the
            // items "1,2", "5,6", "3,4" and "7,8" become "1,2;5,6;3,4;7,8".
            string myornty = string.Join(myPrintseq, SequenceListView.Items.OfType<string>().Select(x => ToSequenceText(x)));
            // The name typed in PrinterNameInput decides between update and add, not the combo
            // selection.
            if (RecordExists("Select * from Printer_Master_New where Printer_Name = '" + SqlText(PrinterNameInput.Text) + "' order by Printer_Name", "LeoMaster", true))
            {
                // Choosing No leaves the database and the printer list untouched.
                if (MessageBox.Show("Print Setting exists. Are you sure you want to update this Settings?", "Update Settings", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    mytype = "Upd";
                    // Each radio is saved as 1 when its first or on choice is checked and as 0
                    // otherwise, which matches how PrinterComboBox_SelectionChanged reads the
                    // values back. With no cascading selection, the bare word cascading is
                    // written, which sets the column to its own value and so leaves it unchanged.
                    myQry  = "Update Printer_Master_New set Printer_Type = "
                                                                        + (PrintTypeFirstRadio.IsChecked.Value ? 1 : 0) + ", Page_Print = "
                                                                        + (PagePrintOnRadio.IsChecked.Value ? 1 : 0) + ", Stack = "
                                                                        + (StackOnRadio.IsChecked.Value ? 1 : 0) + ", Sequencing = '"
                                                                        + myornty + "', cascading = "
                                                                        + (CascadingComboBox.SelectedItem ?? "cascading") + ", Binding = '"
                                                                        + BindingComboBox.SelectedItem + "', Orientation = "
                                                                        + (OrientationFirstRadio.IsChecked.Value ? 1 : 0) + ", Stappling = "
                                                                        + (StapplingOnRadio.IsChecked.Value ? 1 : 0) + ", Total_Pages = "
                                                                        + (TotalPagesAllRadio.IsChecked.Value ? 1 : 0) + ", Printing_Mode = "
                                                                        + (PrintingModeFirstRadio.IsChecked.Value ? 1 : 0) + ",ModifyDate='"
                                                                        + formattedCurrent + "' where Printer_Name = '"
                                                                        + SqlText(PrinterNameInput.Text) + "'";
                    // The update runs first. The row is then read back so that the second insert
                    // carries the values as stored.
                    DallaRa.DBModule.GetExecuteNonQuery(myQry, "LeoMaster", true);
                    myQry1 = "Select * from [Printer_Master_New] where Printer_Name = '" + SqlText(PrinterNameInput.Text) + "'";
                    var loData = DallaRa.DBModule.GetDataTable(myQry1, "LeoMaster", true);
                    // If no row comes back after the update, nothing is inserted through the
                    // second call, but the update message is still shown.
                    if (loData.Rows.Count > 0)
                    {
                        // CreateTable is called for Printer_Master_New before the insert that
                        // follows.
                        DallaRa.DBModule.CreateTable("Printer_Master_New");
                        // The stored columns are copied, with numeric ones passed through
                        // Convert.ToInt32 and text ones quoted through SqlText. DisplayFlag takes
                        // GlobalState.MinPrintFlag, RecordType takes mytype, and NewName takes the
                        // empty myNewName.
                        myQry1 = "Insert into Printer_Master_New(Printer_Name,Printer_Type,Page_Print,Stack,Sequencing,Binding,Orientation,Stappling,Total_Pages,Cascading,Printing_Mode,ModifyDate,DisplayFlag,RecordType,NewName) values ('"
                            + SqlText(loData.Rows[0]["Printer_Name"].ToString()) + "', "
                            + Convert.ToInt32(loData.Rows[0]["Printer_Type"]) + ", "
                            + Convert.ToInt32(loData.Rows[0]["Page_Print"]) + ", "
                            + Convert.ToInt32(loData.Rows[0]["Stack"]) + ", '"
                            + SqlText(loData.Rows[0]["Sequencing"].ToString()) + "', '"
                            + SqlText(loData.Rows[0]["Binding"].ToString()) + "', "
                            + Convert.ToInt32(loData.Rows[0]["Orientation"]) + ", "
                            + Convert.ToInt32(loData.Rows[0]["Stappling"]) + ", "
                            + Convert.ToInt32(loData.Rows[0]["Total_Pages"]) + ", "
                            + Convert.ToInt32(loData.Rows[0]["Cascading"]) + ", "
                            + Convert.ToInt32(loData.Rows[0]["Printing_Mode"]) + ",'"
                            + formattedCurrent + "',"
                            + GlobalState.MinPrintFlag + ",'"
                            + mytype + "','"
                            + myNewName + "')";
                        // This insert goes through the four-argument GetExecuteNonQuery, with the
                        // second pair of connection names, instead of the connection used above.
                        DallaRa.DBModule.GetExecuteNonQuery(myQry1, "LeoUser", true, "LeoStar");

                    }
                    MessageBox.Show("Print Settings Updated");
                    // Reloading the list reselects the first printer, which loads its options back
                    // into the radios.
                    LoadPrinters();
                }

            }
            else
            {
                // On the add path the same values go into two inserts: the first without
                // RecordType and NewName, the second through the four-argument call with them.
                if (MessageBox.Show(" Are you sure you want to add this Settings?", "Add Settings", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    mytype = "Add";
                    // With no cascading selection, 0 is written here.
                    myQry = "Insert into Printer_Master_New(Printer_Name,Printer_Type,Page_Print,Stack,Sequencing,Binding,Orientation,Stappling,Total_Pages,Cascading,Printing_Mode,ModifyDate,DisplayFlag) values ('"
                                                                    + SqlText(PrinterNameInput.Text) + "', "
                                                                    + (PrintTypeFirstRadio.IsChecked.Value ? 1 : 0) + ", "
                                                                    + (PagePrintOnRadio.IsChecked.Value ? 1 : 0) + ", "
                                                                    + (StackOnRadio.IsChecked.Value ? 1 : 0) + ", '"
                                                                    + myornty + "', '"
                                                                    + BindingComboBox.SelectedItem + "', "
                                                                    + (OrientationFirstRadio.IsChecked.Value ? 1 : 0) + ", "
                                                                    + (StapplingOnRadio.IsChecked.Value ? 1 : 0) + ", "
                                                                    + (TotalPagesAllRadio.IsChecked.Value ? 1 : 0) + ", "
                                                                    + (CascadingComboBox.SelectedItem ?? "0") + ", "
                                                                    + (PrintingModeFirstRadio.IsChecked.Value ? 1 : 0) + ",'"
                                                                    + formattedCurrent + "',"
                                                                    + GlobalState.MinPrintFlag + ")";
                    DallaRa.DBModule.GetExecuteNonQuery(myQry, "LeoMaster", true);
                    // CreateTable is called again before the second insert, as on the update path.
                    DallaRa.DBModule.CreateTable("Printer_Master_New");
                    myQry = "Insert into Printer_Master_New(Printer_Name,Printer_Type,Page_Print,Stack,Sequencing,Binding,Orientation,Stappling,Total_Pages,Cascading,Printing_Mode,ModifyDate,DisplayFlag,RecordType,NewName) values ('"
                            + SqlText(PrinterNameInput.Text) + "', "
                            + (PrintTypeFirstRadio.IsChecked.Value ? 1 : 0) + ", "
                            + (PagePrintOnRadio.IsChecked.Value ? 1 : 0) + ", "
                            + (StackOnRadio.IsChecked.Value ? 1 : 0) + ", '"
                            + myornty + "', '"
                            + BindingComboBox.SelectedItem + "', "
                            + (OrientationFirstRadio.IsChecked.Value ? 1 : 0) + ", "
                            + (StapplingOnRadio.IsChecked.Value ? 1 : 0) + ", "
                            + (TotalPagesAllRadio.IsChecked.Value ? 1 : 0) + ", "
                            + (CascadingComboBox.SelectedItem ?? "0") + ", "
                            + (PrintingModeFirstRadio.IsChecked.Value ? 1 : 0) + ",'"
                            + formattedCurrent + "',"
                            + GlobalState.MinPrintFlag + ",'"
                            + mytype + "','"
                            + myNewName + "')";
                    DallaRa.DBModule.GetExecuteNonQuery(myQry, "LeoUser", true, "LeoStar");
                    MessageBox.Show("Print Settings Added");
                }
                // LoadPrinters runs whether or not the add was confirmed, so a declined add also
                // reselects the first stored printer and reloads its options.
                LoadPrinters();
            }

        }

        // binding type selection
        private void BindingComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skipped while code sets the combo (Reset, loading a printer), so the stored or reset
            // radios are not replaced.
            if (resettingOptions)
                return;

            // Index 0 applies the first preset: all pages, first orientation and printing mode,
            // stapling on, page print on, stack off. Any other index, including -1 when nothing is
            // selected, applies the second: part pages, second orientation and mode, stapling off,
            // page print on, stack on. Each checked radio runs its handler, so one change can
            // rebuild the preview several times.
            switch (BindingComboBox.SelectedIndex)
            {
                case 0:
                    TotalPagesAllRadio.IsChecked = OrientationFirstRadio.IsChecked = PrintingModeFirstRadio.IsChecked = StapplingOnRadio.IsChecked = PagePrintOnRadio.IsChecked = StackOffRadio.IsChecked = true;
                    break;

                default:
                    TotalPagesPartRadio.IsChecked = OrientationSecondRadio.IsChecked = PrintingModeSecondRadio.IsChecked = StapplingOffRadio.IsChecked = PagePrintOnRadio.IsChecked = StackOnRadio.IsChecked = true;
                    break;
            }
        }
        //Grid all selected values to controls
        private void PrinterComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignored while loadingPrinter is set.
            if (loadingPrinter)
                return;
            bool myCheckbool = true;
            try
            {
                // Throws if nothing is selected. The catch below then resets the options.
                PrinterNameInput.Text = PrinterComboBox.SelectedItem.ToString();

                // Reads the first row for that name whose DisplayFlag is at least
                // GlobalState.MinDisplayFlag. With no such row, Rows[0] throws and the catch
                // restores the reset defaults.
                DataRow loPrinter = DallaRa.DBModule.GetDataTable("Select * from Printer_Master_New where Printer_Name = '" + SqlText(PrinterComboBox.SelectedItem.ToString()) + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by Printer_Name", "LeoMaster", true).Rows[0];

                //exist data checking
                Boolean lob, lob1, lob2, lob3;
                // Convert.ToBoolean turns a stored nonzero number into true, which checks the
                // first or on radio, and 0 into false, which checks the second or off radio. Page
                // print, stack and orientation below follow the same rule.
                lob = Convert.ToBoolean(loPrinter["Printer_Type"]);
                if (lob)
                {
                    if (lob == myCheckbool)
                        PrintTypeFirstRadio.IsChecked = true;
                }
                else
                    PrintTypeSecondRadio.IsChecked = true;

                lob1 = Convert.ToBoolean(loPrinter["Page_Print"]);
                if (lob1)
                {
                    if (lob1 == myCheckbool)
                        PagePrintOnRadio.IsChecked = true;
                }
                else
                    PagePrintOffRadio.IsChecked = true;

                lob2 = Convert.ToBoolean(loPrinter["Stack"]);
                if (lob2) 
                {
                    if (lob2 == myCheckbool)
                        StackOnRadio.IsChecked = true;
                }
                else
                    StackOffRadio.IsChecked = true;

                lob3 = Convert.ToBoolean(loPrinter["Orientation"]);
                if (lob3)
                {
                    if (lob3 == myCheckbool)
                        OrientationFirstRadio.IsChecked = true;
                }
                else
                    OrientationSecondRadio.IsChecked = true;

                Boolean bob;
                bob = Convert.ToBoolean(loPrinter["Stappling"]);
                // Stapling, total pages and printing mode use the same mapping tested in the other
                // order: false checks off, part pages or the second mode.
                if (!bob)
                    StapplingOffRadio.IsChecked = true;
                else if (bob == myCheckbool)
                    StapplingOnRadio.IsChecked = true;
                bob = Convert.ToBoolean(loPrinter["Total_Pages"]);
                if (!bob)
                    TotalPagesPartRadio.IsChecked = true;
                else if (bob == myCheckbool)
                    TotalPagesAllRadio.IsChecked = true;
                bob = Convert.ToBoolean(loPrinter["Printing_Mode"]);
                if (!bob)
                    PrintingModeSecondRadio.IsChecked = true;
                else if (bob == myCheckbool)
                    PrintingModeFirstRadio.IsChecked = true;
                // The stored binding is shown without applying its preset over the loaded options.
                resettingOptions = true;
                BindingComboBox.SelectedItem = loPrinter["Binding"].ToString();
                resettingOptions = false;
                // Cascading is selected by the stored value's string form, which is matched
                // against the strings set in InitSources.
                CascadingComboBox.SelectedItem = loPrinter["cascading"].ToString();
            }
            catch (Exception)
            {
                // Any failure while loading falls back to the reset defaults. The preview below is
                // rebuilt in both cases.
                ResetButton_Click(null, null);
            }
            // BuildPreview has to run before FillSequenceList, which only copies sequenceItems.
            BuildPreview();
            FillSequenceList();
        }
        //Fill preview values to Collection grid
        private void FillSequenceList()
        {
            int z, i;
            // Cleared first so that items from the previous layout do not remain.
            SequenceListView.Items.Clear();
            // Same count rule as the end of BuildPreview. Two per sheet with back to back and
            // single sided shows 2 × sheetCount entries (8 for four sheets); every other layout
            // shows sheetCount entries.
            if (twoPerSheet && backToBack && singleSided)
                z = sheetCount * 2 - 1;
            else
                z = sheetCount - 1;
            for (i = 0; i <= z; i++)
            {
                SequenceListView.Items.Add(sequenceItems[i]);
            }
        }
        // cascading values
        private void InitSources()
        {
            // The cascading choices are strings. SaveButton_Click writes the selected one into the
            // SQL without quotes.
            CascadingComboBox.ItemsSource = new string[] { "0", "4", "8", "12", "16", "20", "24", "28", "32", "64" };
        }
        //Drop down value binding
        private void LoadPrinters()
        {
            // Only printers whose DisplayFlag is at least GlobalState.MinDisplayFlag are listed,
            // the same filter PrinterComboBox_SelectionChanged uses when it loads one.
            string Qry = "select printer_name from Printer_Master_New where DisplayFlag>=" + GlobalState.MinDisplayFlag;
            DataTable Dt = new DataTable();
            Dt = DallaRa.DBModule.GetDataTable(Qry, "LeoMaster", true);
            PrinterComboBox.Items.Clear();
            if (Dt.Rows.Count > 0)
            {
                for (int i = 0; i < Dt.Rows.Count; i++)
                {
                    PrinterComboBox.Items.Add(Dt.Rows[i]["printer_name"].ToString());
                }
            }
            if (PrinterComboBox.Items.Count > 0)
            {
                // Selecting index 0 raises the printer SelectionChanged handler, which loads that
                // printer's stored options.
                PrinterComboBox.SelectedIndex = 0;
                SaveButton.IsEnabled = ResetButton.IsEnabled = true;
            }
            else
            {
                // With no stored printers, the options fall back to the reset defaults and Reset
                // is disabled. Save stays enabled so the first printer can be added.
                SaveButton.IsEnabled = true; ResetButton.IsEnabled = false;
                ResetButton_Click(null, null);
            }
        }

        // page print on checked
        private void PagePrintOnRadio_Checked(object sender, RoutedEventArgs e)
        {
            // Each option handler sets both flags of its pair so that exactly one is true, then
            // rebuilds the preview and the list, in that order.
            pagePrintOn = true;
            pagePrintOff = false;
            BuildPreview();
            FillSequenceList();
        }

        // page print off checked
        private void PagePrintOffRadio_Checked(object sender, RoutedEventArgs e)
        {
            // Ignored while pagePrintLocked is set. PagePrintOnRadio has no such guard.
            if (!pagePrintLocked)
            {
                pagePrintOff = true;
                pagePrintOn = false;
                BuildPreview();
                FillSequenceList();
            }
        }

        // stack on checked
        private void StackOnRadio_Checked(object sender, RoutedEventArgs e)
        {
            stackOff = false;
            stackOn = true;
            BuildPreview();
            FillSequenceList();
        }

        // stack off checked
        private void StackOffRadio_Checked(object sender, RoutedEventArgs e)
        {
            stackOff = true;
            stackOn = false;
            BuildPreview();
            FillSequenceList();
        }

        // stappling on checked
        private void StapplingOnRadio_Checked(object sender, RoutedEventArgs e)
        {
            // Stapling on clears backToBack, so BuildPreview uses the stapled page pairs instead
            // of the back-to-back ones.
            backToBack = false;
            stapled = true;
            BuildPreview();
            FillSequenceList();
        }

        // stappling off checked - back to back binding
        private void StapplingOffRadio_Checked(object sender, RoutedEventArgs e)
        {
            // Back to back makes BuildPreview pair front and back pages. For example, eight pages
            // double sided at two per sheet give 8,1 / 2,7 / 6,3 / 4,5.
            backToBack = true;
            stapled = false;
            BuildPreview();
            FillSequenceList();
        }

        // printing mode single side checked
        private void PrintingModeFirstRadio_Checked(object sender, RoutedEventArgs e)
        {
            // Ignored while printingModeLocked is set.
            if (!printingModeLocked)
            {
                singleSided = true;
                doubleSided = false;
                BuildPreview();
                FillSequenceList();
            }
        }

        // printing mode double side checked
        private void PrintingModeSecondRadio_Checked(object sender, RoutedEventArgs e)
        {
            singleSided = false;
            doubleSided = true;
            BuildPreview();
            FillSequenceList();
        }

        // total pages all checked
        private void TotalPagesAllRadio_Checked(object sender, RoutedEventArgs e)
        {
            // All pages forces stapling on and disables stapling off. The stapling flags are also
            // set directly, because Checked is not raised when StapplingOnRadio is already
            // checked. The whole handler is ignored while totalPagesLocked is set.
            if (!totalPagesLocked)
            {
                StapplingOffRadio.IsEnabled = false;
                StapplingOnRadio.IsChecked = true;
                stapled = true;
                backToBack = false;
                onePerSheet = true;
                twoPerSheet = false;
                fourPerSheet = false;
                BuildPreview();
                FillSequenceList();
            }
        }

        // total pages part checked
        private void TotalPagesPartRadio_Checked(object sender, RoutedEventArgs e)
        {
            // Part pages enables stapling off again but keeps the current stapling choice.
            StapplingOffRadio.IsEnabled = true;
            onePerSheet = false;
            twoPerSheet = true;
            fourPerSheet = false;
            BuildPreview();
            FillSequenceList();
        }

        // Preview before save algorithm
        private void BuildPreview()
        {
            // Turns the layout flags into sheetPages, sheetOrder and sequenceItems. myPage is
            // pages per side: 1 or 2 as the handlers set it, falling back to 1. myno is the number
            // of sides: 1 for single, 2 for double. pages = myPage × myno is how many pages one
            // sheet holds.
            int myPage, myno, pages;
            bool bbind;
            if (onePerSheet)
                myPage = 1;
            else if (twoPerSheet)
                myPage = 2;
            else if (fourPerSheet)
                myPage = 4;
            else
                myPage = 0;

            // One of singleSided or doubleSided has to be set before this runs, since pages below
            // is used as a divisor and is 0 otherwise.
            if (singleSided)
                myno = 1;
            else if (doubleSided)
                myno = 2;
            else
                myno = 0;

            if (backToBack)
                bbind = true;
            else
                bbind = false;

            // The first build uses 8 pages. The padded total is stored back, so this default
            // applies only while pageTotal is still 0.
            if (pageTotal == 0)
                pageTotal = 8;

            if (myPage == 0)
                myPage = 1;

            // PageOri keeps the unpadded count so that positions beyond it can be filled with 0.
            int PageOri = pageTotal;
            paddedPageCount = pageTotal;
            pages = myPage * myno;
            // Rounds pageTotal up to a multiple of pages. For example, 6 pages at 4 per sheet: 6 %
            // 4 = 2, so 6 + (4 − 2) = 8, and then 8 % 4 = 0 ends the loop. With the default 8, a
            // pages value of 1, 2 or 4 already divides it.
            for (int i = 0; i <= pageTotal; i++)
            {
                if (pageTotal % pages == 0)
                {
                    break;
                }
                else
                {
                    pageTotal = pageTotal + (pages - (pageTotal % pages));
                    paddedPageCount = pageTotal;
                }
            }

            // Both arrays are rebuilt on every call, so no entry from an earlier layout survives
            // in them.
            sheetPages = new object[maxSheets];
            int k = 1;
            int l, z, x, q, t, o, y;

            // One pass per sheet position, pageTotal / myPage of them: 8 for one page per side and
            // 4 for two.
            for (l = 0; l <= pageTotal / myPage - 1; l++)
            {
                switch (myPage)
                {
                    // One per sheet: position l shows page l + 1, or 0 once l reaches the unpadded
                    // count.
                    case 1:
                        sheetPages[l] = l + 1;
                        if (l >= PageOri)
                        {
                            sheetPages[l] = 0;
                        }
                        break;
                    case 2:
                        if (bbind == false)
                        {
                            if (doubleSided && alternateLayout)
                            {
                                if (l % 2 == 0)
                                {
                                    z = 4 * k;
                                    sheetPages[l] = z + "," + (z - 3);
                                    k = k + 1;
                                }
                                else
                                {
                                    x = 0;
                                    if (l == 1)
                                    {
                                        x = l * k;
                                        sheetPages[l] = (x) + "," + (x + 1);
                                    }
                                    else
                                    {
                                        sheetPages[l] = (x + 4) + "," + (x + 4 + 1);
                                        x = x + 4;
                                    }
                                }
                            }
                            else
                            {
                                // Stapled at two per sheet, both parities give consecutive pairs
                                // because k grows by one on each pass: l = 0 gives 1,2, l = 1
                                // gives 3,4, l = 2 gives 5,6 and l = 3 gives 7,8. An odd position
                                // whose mirror index pageTotal − l is above the unpadded count
                                // shows (l + 1),0 instead.
                                if (l % 2 == 0)
                                {
                                    if (pageTotal - l > PageOri)
                                    {
                                        sheetPages[l] = (l + k) + "," + (l + k + 1);
                                    }
                                    else
                                    {
                                        sheetPages[l] = (l + k) + "," + (l + k + 1);
                                    }
                                    k = k + 1;
                                }
                                else
                                {
                                    if (pageTotal - l > PageOri)
                                    {
                                        sheetPages[l] = (l + 1) + ",0";
                                    }
                                    else
                                    {
                                        sheetPages[l] = (l + k) + "," + (l + k + 1);
                                    }
                                    k = k + 1;
                                }
                            }
                        }
                        else if (bbind == true)
                        {
                            // Back to back and single sided: each pass fills a front from the
                            // start and its mirror from the end. For 8 pages, l = 0 writes 0,1 at
                            // position 0 and 8,0 at position 7, so four passes fill all eight
                            // positions.
                            if (singleSided)
                            {
                                sheetPages[l] = "0," + (l + 1);
                                sheetPages[pageTotal - (l + 1)] = pageTotal - l + ",0";
                            }
                            else
                            {
                                // Back to back and double sided: each sheet pairs a page from the
                                // end with one from the start, swapping sides on odd positions,
                                // giving 8,1 / 2,7 / 6,3 / 4,5. An end page above the unpadded
                                // count is shown as 0.
                                if (l % 2 == 0)
                                {
                                    if (pageTotal - l > PageOri)
                                        sheetPages[l] = "0," + (l + 1);
                                    else
                                        sheetPages[l] = (pageTotal - l) + "," + (l + 1);
                                }
                                else
                                {
                                    if (pageTotal - l > PageOri)
                                        sheetPages[l] = (l + 1) + ",0";
                                    else
                                        sheetPages[l] = (l + 1) + "," + (pageTotal - l);
                                }
                            }
                        }
                        break;
                    case 4:
                        q = 0;
                        q = k;
                        for (t = q; t < q + 3; t++)
                        {
                            if (t > PageOri)
                            {
                                if (sheetPages[l] == null)
                                    sheetPages[l] = "0";
                                else
                                    sheetPages[l] = sheetPages[l] + ",0";
                            }
                            else
                            {
                                if (sheetPages[l] == null)
                                    sheetPages[l] = t;
                                else
                                    sheetPages[l] = sheetPages[l] + "," + t;
                            }
                        }
                        k = t;
                        break;
                }
            }

            // sheetCount counts sheets from the padded total; for example, 8 pages at two per side
            // gives 4.
            sheetCount = pageTotal / myPage;
            k = 0;
            // Each sheetOrder entry is a 1-based index into sheetPages. The branches below choose
            // the entries from sides, back to back, page print and stack.
            sheetOrder = new object[maxSheets];
            for (o = 0; o <= sheetCount - 1; o++)
            {
                // Single sided and stapled: stack on keeps 1..n and stack off reverses it to n..1.
                // With eight sheets and stack off, the list runs from page 8 down to 1.
                if (myno == 1 && bbind == false)
                {
                    if (stackOff == true)
                    {
                        sheetOrder[o] = sheetCount - o;
                    }
                    else if (stackOn == true)
                    {
                        sheetOrder[o] = o + 1;
                    }
                }
                else if (myno == 1 && bbind == true)
                {
                    // Back to back, single sided, two per sheet fills 2 × sheetCount entries, slot
                    // o and slot o + sheetCount. With four sheets, page print on and stack off
                    // gives 1,2,3,4 then 8,7,6,5, which lists fronts 0,1 to 0,4 and then backs 8,0
                    // to 5,0.
                    if (twoPerSheet)
                    {
                        if (pagePrintOn && stackOff == true)
                        {
                            sheetOrder[o] = o + 1;
                            sheetOrder[o + sheetCount] = sheetCount * 2 - o;
                        }
                        else if (pagePrintOn && stackOn == true)
                        {
                            sheetOrder[o] = o + 1;
                            sheetOrder[o + sheetCount] = sheetCount + o + 1;
                        }
                        else if (pagePrintOff && stackOff == true)
                        {
                            sheetOrder[o] = sheetCount * 2 - o;
                            sheetOrder[o + sheetCount] = sheetCount - o;
                        }
                        else if (pagePrintOff && stackOn == true)
                        {
                            sheetOrder[o] = sheetCount * 2 - o;
                            sheetOrder[o + sheetCount] = o + 1;
                        }

                    }
                    else
                    {
                        // The other back-to-back single-sided layouts split the sheets at
                        // sheetCount / 2 and order each half separately. k counts positions within
                        // the second half.
                        if (pagePrintOn == true && stackOff == true)
                        {
                            if (o < sheetCount / 2)
                                sheetOrder[o] = o + 1;
                            else
                            {
                                sheetOrder[o] = sheetCount - k;
                                k = k + 1;
                            }
                        }
                        else if (pagePrintOn == true && stackOn == true)
                        {
                            if (o < sheetCount / 2)
                                sheetOrder[o] = sheetCount / 2 + o + 1;
                            else
                                sheetOrder[o] = o - sheetCount / 2 + 1;
                        }
                        else if (pagePrintOff == true && stackOff == true)
                        {
                            if (o < sheetCount / 2)
                                sheetOrder[o] = sheetCount / 2 + o + 1;
                            else
                                sheetOrder[o] = sheetCount - o;
                        }
                        else if (pagePrintOff == true && stackOn == true)
                        {
                            if (o < sheetCount / 2)
                                sheetOrder[o] = sheetCount / 2 - o;
                            else
                            {
                                sheetOrder[o] = sheetCount - k;
                                k = k + 1;
                            }
                        }
                    }

                }

                else if (myno == 2)
                {
                    // Double sided: the first half of the positions steps by 2 from a start value,
                    // and the second half restarts and steps by 2. With four sheets, page print on
                    // with stack off gives 1,3,2,4; on with stack on gives 1,3,4,2; off with stack
                    // off gives 3,1,2,4; off with stack on gives 3,1,4,2.
                    if (pagePrintOn == true && stackOff == true)
                    {
                        if (o == 0)
                            sheetOrder[o] = 1;
                        else if (o < sheetCount / 2)
                            sheetOrder[o] = (int)sheetOrder[o - 1] + myno;
                        else if (o == sheetCount / 2)
                            sheetOrder[o] = 2;
                        else
                            sheetOrder[o] = (int)sheetOrder[o - 1] + 2;
                    }
                    else if (pagePrintOn == true && stackOn == true)
                    {
                        if (o == 0)
                            sheetOrder[o] = 1;
                        else if (o < sheetCount / 2)
                            sheetOrder[o] = (int)sheetOrder[o - 1] + myno;
                        else if (o == sheetCount / 2)
                            sheetOrder[o] = sheetCount;
                        else
                            sheetOrder[o] = (int)sheetOrder[o - 1] - 2;
                    }
                    else if (pagePrintOff == true && stackOff == true)
                    {
                        if (o == 0)
                            sheetOrder[o] = sheetCount - 1;
                        else if (o < sheetCount / 2)
                            sheetOrder[o] = (int)sheetOrder[o - 1] - myno;
                        else if (o == sheetCount / 2)
                            sheetOrder[o] = 2;
                        else
                            sheetOrder[o] = (int)sheetOrder[o - 1] + 2;
                    }
                    else if (pagePrintOff == true && stackOn == true)
                    {
                        if (o == 0)
                            sheetOrder[o] = sheetCount - 1;
                        else if (o < sheetCount / 2)
                            sheetOrder[o] = (int)sheetOrder[o - 1] - myno;
                        else if (o == sheetCount / 2)
                            sheetOrder[o] = sheetCount;
                        else
                            sheetOrder[o] = (int)sheetOrder[o - 1] - 2;
                    }
                }
            }

            // Reads the same number of entries that FillSequenceList shows later. A null
            // sheetOrder entry stops the copy early, and the rest of sequenceItems keeps what an
            // earlier build wrote.
            if (twoPerSheet && backToBack == true && singleSided == true)
                y = sheetCount * 2 - 1;
            else
                y = sheetCount - 1;
            for (q = 0; q <= y; q++)
            {
                if (sheetOrder[q] == null)
                    break;
                // Each item is the sheetPages label of the ordered sheet. For example, order
                // 1,3,2,4 over 1,2 / 3,4 / 5,6 / 7,8 gives 1,2 / 5,6 / 3,4 / 7,8.
                sequenceItems[q] = sheetPages[(int)sheetOrder[q] - 1].ToString();
            }

        }

        //window language rearrange
        private void ApplyLanguage()
        {
            try
            {
                // Needs resourceManager from LoadResources. ExpandTemplateSegments returns an
                // array, and each button takes its first element.
                SaveButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Save"), ref resourceManager)[0];
                CloseButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Close"), ref resourceManager)[0];
                SaveButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Save"), ref resourceManager)[0];
                // PrinterMasterStr supplies the title as element 0 and the subtitle as element 1.
                string[] lsArrayString = GlobalState.ExpandTemplateSegments(resourceManager.GetString("PrinterMasterStr"), ref resourceManager);
                TitleLabel.Content = lsArrayString[0];
                SubtitleLabel.Content = lsArrayString[1];
                //Fotn family and size
                ApplyFonts();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //window language rearrange based on language
        private void ApplyFonts()
        {
            try
            {
                #region "Form Background and Header Color and Fonts"
                // The background is set here as well as in ApplyColors, so a language change also
                // repaints it.
                this.Background = new SolidColorBrush(GlobalState.ThemeColors.ScreenBackground);
                // The title and subtitle use ThemeColors.zdl, with the title at double
                // baseFontSize.
                TitleLabel.FontFamily = GlobalState.ThemeColors.zdl;
                TitleLabel.FontSize = baseFontSize * 2;
                SubtitleLabel.FontFamily = GlobalState.ThemeColors.zdl;
                SubtitleLabel.FontSize = baseFontSize;
                #endregion

                #region "Language Based Left Side Font Control"
                // The printer box, name box and binding box take zcz. Labels and radios take zdl.
                // All of them are sized at baseFontSize.
                PrinterComboBox.FontFamily = GlobalState.ThemeColors.zcz;
                PrinterComboBox.FontSize = baseFontSize;
                PrinterNameInput.FontFamily = GlobalState.ThemeColors.zcz;
                PrinterNameInput.FontSize = baseFontSize;
                PrintTypeLabel.FontFamily = GlobalState.ThemeColors.zdl;
                PrintTypeLabel.FontSize = baseFontSize;
                PrintTypeFirstRadio.FontFamily = GlobalState.ThemeColors.zdl;
                PrintTypeFirstRadio.FontSize = baseFontSize;
                PrintTypeSecondRadio.FontFamily = GlobalState.ThemeColors.zdl;
                PrintTypeSecondRadio.FontSize = baseFontSize;
                PagePrintLabel.FontFamily = GlobalState.ThemeColors.zdl;
                PagePrintLabel.FontSize = baseFontSize;
                PagePrintOnRadio.FontFamily = GlobalState.ThemeColors.zdl;
                PagePrintOnRadio.FontSize = baseFontSize;
                PagePrintOffRadio.FontFamily = GlobalState.ThemeColors.zdl;
                PagePrintOffRadio.FontSize = baseFontSize;
                StackLabel.FontFamily = GlobalState.ThemeColors.zdl;
                StackLabel.FontSize = baseFontSize;
                StackOffRadio.FontFamily = GlobalState.ThemeColors.zdl;
                StackOffRadio.FontSize = baseFontSize;
                StackOnRadio.FontFamily = GlobalState.ThemeColors.zdl;
                StackOnRadio.FontSize = baseFontSize;
                SequencingLabel.FontFamily = GlobalState.ThemeColors.zdl;
                SequencingLabel.FontSize = baseFontSize;
                BindingLabel.FontFamily = GlobalState.ThemeColors.zdl;
                BindingLabel.FontSize = baseFontSize;
                BindingComboBox.FontFamily = GlobalState.ThemeColors.zcz;
                BindingComboBox.FontSize = baseFontSize;
                OrientationLabel.FontFamily = GlobalState.ThemeColors.zdl;
                OrientationLabel.FontSize = baseFontSize;
                OrientationFirstRadio.FontFamily = GlobalState.ThemeColors.zdl;
                OrientationFirstRadio.FontSize = baseFontSize;
                OrientationSecondRadio.FontFamily = GlobalState.ThemeColors.zdl;
                OrientationSecondRadio.FontSize = baseFontSize;
                StapplingLabel.FontFamily = GlobalState.ThemeColors.zdl;
                StapplingLabel.FontSize = baseFontSize;
                StapplingOnRadio.FontFamily = GlobalState.ThemeColors.zdl;
                StapplingOnRadio.FontSize = baseFontSize;
                StapplingOffRadio.FontFamily = GlobalState.ThemeColors.zdl;
                StapplingOffRadio.FontSize = baseFontSize;
                TotalPagesLabel.FontFamily = GlobalState.ThemeColors.zdl;
                TotalPagesLabel.FontSize = baseFontSize;
                TotalPagesAllRadio.FontFamily = GlobalState.ThemeColors.zdl;
                TotalPagesAllRadio.FontSize = baseFontSize;
                TotalPagesPartRadio.FontFamily = GlobalState.ThemeColors.zdl;
                TotalPagesPartRadio.FontSize = baseFontSize;
                PrintingModeLabel.FontFamily = GlobalState.ThemeColors.zdl;
                PrintingModeLabel.FontSize = baseFontSize;
                PrintingModeFirstRadio.FontFamily = GlobalState.ThemeColors.zdl;
                PrintingModeFirstRadio.FontSize = baseFontSize;
                PrintingModeSecondRadio.FontFamily = GlobalState.ThemeColors.zdl;
                PrintingModeSecondRadio.FontSize = baseFontSize;
                #endregion

                #region "Font Family & Size for Options buttons"
                // The command buttons take zct at baseFontSize.
                SaveButton.FontFamily = GlobalState.ThemeColors.zct;
                SaveButton.FontSize = baseFontSize;

                CloseButton.FontFamily = GlobalState.ThemeColors.zct;
                CloseButton.FontSize = baseFontSize;
                ClearButton.FontFamily = GlobalState.ThemeColors.zct;
                ClearButton.FontSize = baseFontSize;

                DeleteButton.FontFamily = GlobalState.ThemeColors.zct;
                DeleteButton.FontSize = baseFontSize;

                ResetButton.FontFamily = GlobalState.ThemeColors.zct;
                ResetButton.FontSize = baseFontSize;

                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }

        }

        // delete selected settings
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            // Declining leaves everything as it is.
            if (MessageBox.Show("Are you sure to delete this Setting?", "Delete Information", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                string mytype = "Del";
                string myNewName = "";
                string myQry = "", myQry1 = "";
                DateTime Current = DateTime.Now;
                String formattedCurrent = Current.ToString("yyyy/MM/dd HH:mm:ss");
                // The row is read before the delete because it is gone afterwards, and its values
                // feed the insert below.
                myQry = "Select * from printer_master_new where printer_name='" + SqlText(PrinterNameInput.Text) + "'";
                var loData = DallaRa.DBModule.GetDataTable(myQry, "LeoMaster", true);
                // Deletes by the typed name, which may differ from the combo selection.
                myQry = "delete from printer_master_new where printer_name='" + SqlText(PrinterNameInput.Text) + "'";
                DallaRa.DBModule.GetExecuteNonQuery(myQry, "LeoMaster", true);
                DallaRa.DBModule.CreateTable("Printer_Master_New");
                // If no row was stored for the name, nothing is inserted through the second call,
                // but the list is still reloaded.
                if (loData.Rows.Count > 0)
                {
                    // Unlike the update path, numeric columns go in as their raw text and not
                    // through Convert.ToInt32. RecordType is Del.
                    myQry1 = "Insert into Printer_Master_New(Printer_Name,Printer_Type,Page_Print,Stack,Sequencing,Binding,Orientation,Stappling,Total_Pages,Cascading,Printing_Mode,ModifyDate,DisplayFlag,RecordType,NewName) values ('"
                        + SqlText(Convert.ToString(loData.Rows[0]["Printer_Name"])) + "', "
                        + loData.Rows[0]["Printer_Type"] + ", "
                        + loData.Rows[0]["Page_Print"] + ", "
                        + loData.Rows[0]["Stack"] + ", '"
                        + SqlText(Convert.ToString(loData.Rows[0]["Sequencing"])) + "', '"
                        + SqlText(Convert.ToString(loData.Rows[0]["Binding"])) + "', "
                        + loData.Rows[0]["Orientation"] + ", "
                        + loData.Rows[0]["Stappling"] + ", "
                        + loData.Rows[0]["Total_Pages"] + ", "
                        + loData.Rows[0]["Cascading"] + ", "
                        + loData.Rows[0]["Printing_Mode"] + ",'"
                        + formattedCurrent + "',"
                        + GlobalState.MinPrintFlag + ",'"
                        + mytype + "','"
                        + myNewName + "')";
                    DallaRa.DBModule.GetExecuteNonQuery(myQry1, "LeoUser", true, "LeoStar");
                }
                // Reloading selects the first remaining printer, or resets the options when none
                // remain.
                LoadPrinters();
            }
        }

        private void PrinterNameInput_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        //convert list items to sequence text
        private static string ToSequenceText(string x)
        {
            // Returns the item unchanged, so the saved Sequencing text is exactly the list's text.
            return x;
        }
    }
}
