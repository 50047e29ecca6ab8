/*
 * Provides the toolbar panel for a prediction-table editor. It themes its own controls, picks
 * fonts by language, and passes most button and combo events to the Fixedpagelayout found above it
 * by ArrayHelpers.FindAncestor. It also runs a find-and-replace across a whole table: it reads the
 * column schema, orders and keys rows by the integer and numeric columns, decodes each non-null
 * text cell as the header's Encoding row says, and writes every cell back through GlobalFunction.
 * Set Language before calling InitializeLayout, which reads it. The second partial declares
 * alternative names for the same combos and labels.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using DallaRa;

namespace Horoscope
{
    public sealed partial class PredictionMasterUserControl : UserControl
    {
        /// <summary>
        /// Chooses the resource manager and the font sizes in InitializeLayout. SignIndex reads and
        /// writes this same field.
        /// </summary>
        public byte Language;
        private ThemePalette FNames;
        private ResourceManager ResourceMan;
        /// <summary>
        /// These starting sizes are overwritten by InitializeLayout. Of the three, only
        /// FontSizeSmall is applied, by SetRegionalFonts.
        /// </summary>
        private int FontSizeSmall = 20;
        private int FontSizeMedium = 20;
        private int FontSizeBig = 12;

        /// <summary>
        /// Filled from PredictionEditor.SubstituteFrom and SubstituteTo once the find-replace
        /// dialog closes, and read by FindandReplaceString for every cell.
        /// </summary>
        private string FindString = "";
        private string ReplaceString = "";
        /// <summary>
        /// ParagraphType is the text GetIndex searches for. idx is where its next search starts,
        /// and it carries over between calls.
        /// </summary>
        private string ParagraphType = "";
        int idx;

        public PredictionMasterUserControl()
        {
            InitializeComponent();
            // This must come after InitializeComponent, which creates NinthCombo. Before that call
            // the field would receive null.
            pred_Combo_3 = NinthCombo;
        }

        public void ApplyTheme()
        {
            // The ribbon background uses ThemeColor19. Group headers, labels and buttons use
            // ThemeColor05, and combo text uses ThemeColor20. New controls should follow the same
            // split.
            Ribbon.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor19);
            FirstGroup.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            FourthGroup.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            FifthGroup.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            SecondGroup.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            ThirdGroup.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            SixthGroup.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            SeventhGroup.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            FirstLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            PredictionTableTypeComboBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor20);
            SecondLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            SecondCombo.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor20);
            ThirdLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            PredictionTableComboBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor20);
            FourthLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            FifthLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            SixthLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            FourthButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            SixthButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            SeventhButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            SeventhLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            SeventhCombo.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor20);
            EighthLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            EighthCombo.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor20);
            NinthLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            NinthCombo.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor20);
            TenthLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            TenthCombo.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor20);
            EleventhLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            EleventhCombo.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor20);
            TwelfthLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            TwelfthCombo.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor20);

            ThirdButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            FifthButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
        }

        public void InitializeLayout()
        {
            ResourceMan = GlobalState.GetResourceManager(Language);
            FNames = GlobalState.BuildControlFontScheme();

            // Languages 0 and 11 get sizes 12/12/13 (medium/small/big). Every other language gets
            // 16/12/18, so the small size is 12 either way.
            if (Language == 0 || Language == 11)
            {
                FontSizeMedium = 12;
                FontSizeSmall = 12;
                FontSizeBig = 13;
            }
            else
            {
                FontSizeMedium = 16;
                FontSizeSmall = 12;
                FontSizeBig = 18;
            }

            // This runs last because SetRegionalFonts reads the FNames built above.
            SetRegionalFonts();
        }

        private void SetRegionalFonts()
        {
            // The font is set on the tab as a whole. WPF passes FontFamily and FontSize down to
            // child controls that do not set their own.
            PredictionTab.FontFamily = FNames.TextFamily25;
            PredictionTab.FontSize = FontSizeSmall;
        }

        private void PredictionTableTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each handler here keeps no state of its own. It finds the enclosing Fixedpagelayout
            // at click time and calls a single method on it.
            var parentControl = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            parentControl.EnableEditing();
        }

        private void SecondCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var parentControl = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            parentControl.RefreshTableSelection();
        }

        /// <summary>
        /// This handler is public, unlike its siblings.
        /// </summary>
        public void OnTableSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var parentControl = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            parentControl.LoadColumns();
        }

        private void MoveFirstButton_Click(object sender, RoutedEventArgs e)
        {
            var parentControl = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            parentControl.MoveFirst();
        }

        private void MovePreviousButton_Click(object sender, RoutedEventArgs e)
        {
            var parentControl = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            parentControl.MovePrevious();
        }

        private void MoveNextButton_Click(object sender, RoutedEventArgs e)
        {
            var parentControl = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            parentControl.MoveNext();
        }

        private void MoveLastButton_Click(object sender, RoutedEventArgs e)
        {
            var parentControl = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            parentControl.MoveLast();
        }

        private void FormatComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var parentControl = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            parentControl.SyncCurrentRowFromSelectors();
        }

        private void FirstButton_Click(object sender, RoutedEventArgs e)
        {
            var parentControl = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            parentControl.CreateTable();
        }

        private void SecondButton_Click(object sender, RoutedEventArgs e)
        {
            var parentControl = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            parentControl.ToggleEditMode();
        }

        private void ThirdButton_Click(object sender, RoutedEventArgs e)
        {
            var parentControl = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            parentControl.UpdateRecord();
        }

        private void FourthButton_Click(object sender, RoutedEventArgs e)
        {
            var parentControl = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            parentControl.ImportTextFile();
        }

        private void FifthButton_Click(object sender, RoutedEventArgs e)
        {
            var parentControl = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            parentControl.ImportRecords();
            // After the import, the two import buttons swap: FifthButton is hidden and
            // FourthButton is shown.
            FifthButton.Visibility = Visibility.Collapsed;
            FourthButton.Visibility = Visibility.Visible;
        }

        private void SixthButton_Click(object sender, RoutedEventArgs e)
        {
            var parentControl = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            parentControl.ExportTableToText();
        }

        private void SeventhButton_Click(object sender, RoutedEventArgs e)
        {
            var parentControl = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            parentControl.CreateNewTable();
        }

        private void EighthButton_Click(object sender, RoutedEventArgs e)
        {
            var parentControl = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            parentControl.DeleteTableOrColumn();
        }

        private void NinthButton_Click(object sender, RoutedEventArgs e)
        {
            var parentControl = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            parentControl.BackUpTable();
        }

        private void PredictionFindandReplaceButton_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog returns a Windows Forms DialogResult, so the result is compared against
            // that enum and not a WPF one.
            FindReplaceDialog findReplaceDialog = new FindReplaceDialog();
            findReplaceDialog.isPredictionMode = true;
            System.Windows.Forms.DialogResult dr;
            dr = findReplaceDialog.ShowDialog();

            // The find and replace texts are copied even when the dialog is cancelled. They are
            // only acted on after OK and a Yes to the table-wide prompt.
            FindString = PredictionEditor.SubstituteFrom;
            ReplaceString = PredictionEditor.SubstituteTo;

            try
            {
                if (dr == System.Windows.Forms.DialogResult.OK)
                {
                    var Result = MessageBox.Show("Do you want to Find and Replace in complete table ?", "Confirm",
                        MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (Result == MessageBoxResult.Yes)
                    {
                        // The whole table pass runs inside a DisposableScope. The scope is
                        // disposed when the pass finishes or throws.
                        using (var Cw = new DisposableScope())
                        {
                            PredictionFindReplace();
                        }
                        MessageBox.Show("Done...");
                    }
                }
            }

            catch (Exception ex)
            {
                // new StackFrame() names the current method. Exceptions thrown inside
                // PredictionFindReplace or FindandReplaceString are therefore reported under this
                // handler's name.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void PredictionFindReplace()
        {
            ArrayList myColumnArray = new ArrayList();
            string WhereString = string.Empty;
            string NewString = "";

            // The selected item is the connection name. Substring(3) drops its first three
            // characters to get the database name, and it throws if the name is shorter than three
            // characters.
            var ConnectionStr = PredictionTableTypeComboBox.SelectedItem.ToString();
            string Database = ConnectionStr.Substring(3);

            DataTable dt = DBModule.GetDataTableSchema("Columns", ConnectionStr, true);
            GlobalFunction.GetConnectionForTable(PredictionTableComboBox.SelectedItem.ToString(), Database);

            DataRow[] foundRows;
            foundRows = dt.Select("TABLE_NAME='" + PredictionTableComboBox.SelectedItem.ToString() + "'");

            string Query = "";
            byte ColumnType = 0;

            // Splits the columns by DATA_TYPE, compared in lower case. Integer and numeric columns
            // form the key list, and every other column is a text column to rewrite. For example,
            // Id integer, SubId numeric and Body image give " [Id], [SubId]," here and put Body in
            // myColumnArray.
            for (var i = 0; i < foundRows.Length; i++)
            {
                if (foundRows[i]["DATA_TYPE"].ToString().ToLower().StartsWith("integer")
                    || foundRows[i]["DATA_TYPE"].ToString().ToLower().StartsWith("numeric"))
                {
                    WhereString = WhereString + " [" + foundRows[i]["COLUMN_NAME"].ToString() + "]" + ",";
                }
                else
                {
                    myColumnArray.Add(foundRows[i]["COLUMN_NAME"].ToString());
                }
            }

            // Drops the trailing comma, giving " [Id], [SubId]". If the table has no integer or
            // numeric column, WhereString is empty and Substring(0, -1) throws
            // ArgumentOutOfRangeException.
            WhereString = WhereString.Substring(0, (WhereString.Length - 1));
            Query = "Select * from " + PredictionTableComboBox.SelectedItem.ToString() + " order by " + WhereString;

            DataTable dt1 = new DataTable();
            // Rows come back ordered by the key columns. An empty table returns here, but the
            // caller still shows "Done...".
            dt1 = DBModule.GetDataTable(Query, ConnectionStr, true);
            if (dt1.Rows.Count == 0)
                return;


            WhereString = "";
            byte[] TempBarr;

            DataRow[] dt2;
            // The header row with TableInfo='Encoding' decides how every text cell is stored.
            // dt2[0] throws IndexOutOfRangeException if the header table has no such row.
            dt2 = GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");

            for (var j = 0; j < dt1.Rows.Count; j++)
            {
                for (var i = 0; i < myColumnArray.Count; i++)
                {
                    // The cast requires the cell to hold a byte array. A null cell holds no text
                    // to replace, so it is skipped and left null.
                    if (dt1.Rows[j][myColumnArray[i].ToString()] == DBNull.Value)
                        continue;
                    TempBarr = (byte[])dt1.Rows[j][myColumnArray[i].ToString()];
                    // The three branches pick a decoder: "Encoded" gives ColumnType 1,
                    // "Encoding+Compression" gives 2, and any other value reads plain ASCII bytes
                    // with 0. ColumnType is passed to UpdatePrediction along with the new text.
                    if (dt2[0]["Text"].ToString() == "Encoded")
                    {
                        WhereString = GlobalState.DecodeBytesToString(TempBarr);
                        ColumnType = 1;
                    }
                    else if (dt2[0]["Text"].ToString() == "Encoding+Compression")
                    {
                        WhereString = GlobalState.DecompressEnglishString(TempBarr);
                        ColumnType = 2;
                    }
                    else
                    {
                        WhereString = GlobalState.BytesToAsciiString(TempBarr);
                        ColumnType = 0;
                    }

                    // Every non-null text cell is written back, including cells where nothing was
                    // replaced.
                    NewString = FindandReplaceString(WhereString);

                    // WhereString is reused to build this row's key match. For Id=5 and SubId=2
                    // the loop gives " [Id]=5 and [SubId]=2 and".
                    WhereString = "";
                    for (var k = 0; k < foundRows.Length; k++)
                    {
                        if (foundRows[k]["DATA_TYPE"].ToString().ToLower().StartsWith("integer")
                            || foundRows[k]["DATA_TYPE"].ToString().ToLower().StartsWith("numeric"))
                        {
                            WhereString = WhereString + " [" + foundRows[k]["COLUMN_NAME"].ToString() + "]"
                                          + "=" + dt1.Rows[j][foundRows[k]["COLUMN_NAME"].ToString()] + " and";
                        }
                    }

                    // Cutting three characters leaves " [Id]=5 and [SubId]=2 ", with a trailing
                    // space that SQL ignores. Key values go into the text unquoted, which relies
                    // on them being numbers.
                    WhereString = WhereString.Substring(0, (WhereString.Length - 3)); // remove last and

                    // Each statement updates one cell: the current text column in the row matched
                    // by all key columns. The statement goes into
                    // GlobalFunction.PredictionUpdateQueryStr before UpdatePrediction is called
                    // with the replaced text.
                    GlobalFunction.PredictionUpdateQueryStr = "Update [" + PredictionTableComboBox.SelectedItem.ToString() +
                                                              "] Set [" + myColumnArray[i].ToString() + "]=@p1 where " + WhereString;
                    GlobalFunction.UpdatePrediction(NewString, ColumnType);
                }
            }
        }

        /// <summary>
        /// Finds the next ParagraphType at or after idx. On success it returns the position and
        /// moves idx just past the match; otherwise it returns -1. With ParagraphType "##" and
        /// "a##b##", successive calls from idx 0 return 1 (idx 3), then 4 (idx 6), then -1 with idx
        /// left at 6.
        /// </summary>
        private int GetIndex(string FindString1)
        {
            int myI1 = 0;
            if (FindString1.Contains(ParagraphType))
            {
                // This search uses culture-aware comparison, while the Contains check above and
                // the match check below compare ordinally. The two kinds of comparison can
                // disagree.
                int paraIndex = FindString1.IndexOf(ParagraphType, idx, StringComparison.CurrentCulture);
                if (paraIndex >= 0)
                {
                    // Only a match at position 0 is checked ordinally. If that check fails, idx
                    // resets to 0 so the next call scans from the start.
                    if (paraIndex == 0)
                    {
                        if (FindString1.Substring(paraIndex, ParagraphType.Length) == ParagraphType)
                        {
                            myI1 = paraIndex;
                            idx = paraIndex + ParagraphType.Length;
                        }
                        else
                        {
                            idx = 0;
                            myI1 = -1;
                        }
                    }
                    else
                    {
                        myI1 = paraIndex;
                        idx = paraIndex + ParagraphType.Length;
                    }
                }
                else
                {
                    myI1 = -1;
                }
            }
            else
            {
                myI1 = -1;
            }

            return myI1;
        }

        /// <summary>
        /// string.Replace is ordinal and case-sensitive and replaces every occurrence. An empty
        /// FindString makes it throw ArgumentException, and the click handler's catch reports it.
        /// </summary>
        private string FindandReplaceString(string InputString)
        {
            string ConvertedString = InputString;

            return ConvertedString.Replace(FindString, ReplaceString);
        }

        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            ProcessStartInfo startInfo;
            try
            {
                startInfo = new ProcessStartInfo();
                // With shell execute, the system's default handler for .xps opens the manual. A
                // missing file or a missing handler throws, and the catch below reports it.
                startInfo.UseShellExecute = true;
                startInfo.Verb = "Open";
                startInfo.CreateNoWindow = true;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.FileName = GlobalState.InstallFolder + "\\Help" + "\\Manuals\\PredictionCreator.xps";
                Process.Start(startInfo);

            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }

        }

    }
}

namespace Horoscope
{
    /// <summary>
    /// The names under which Fixedpagelayout's pieces and PredictionSelectedTableWindow58 read the
    /// named elements and fields of PredictionMasterUserControl: the database, group and table combos,
    /// the record counter and the six column label/combo pairs. Each name
    /// here stands for the one element or field that this class declares.
    /// </summary>
    public sealed partial class PredictionMasterUserControl
    {
        /// <summary>
        /// Reads and writes Language directly, so setting it before InitializeLayout has the same
        /// effect as setting Language.
        /// </summary>
        public byte SignIndex { get { return Language; } set { Language = value; } }

        // The prediction database (its item is the connection name; from the fourth character on,
        // the language).
        internal ComboBox cmbDataBaseNames { get { return PredictionTableTypeComboBox; } }
        /// <summary>
        /// More names for the same database combo. All five return one instance, so a selection
        /// made through one is seen through every other.
        /// </summary>
        internal ComboBox FontName { get { return PredictionTableTypeComboBox; } }
        internal ComboBox cbe_Databases { get { return PredictionTableTypeComboBox; } }
        internal ComboBox cmbLangName { get { return PredictionTableTypeComboBox; } }
        internal ComboBox DatabaseComboBox { get { return PredictionTableTypeComboBox; } }

        // The table group and the table.
        internal ComboBox GroupNames { get { return SecondCombo; } }
        /// <summary>
        /// Both group names return SecondCombo.
        /// </summary>
        internal ComboBox cmbQuotaGroups { get { return SecondCombo; } }
        /// <summary>
        /// These four names all return PredictionTableComboBox, the same combo the find-replace
        /// pass reads its table name from.
        /// </summary>
        internal ComboBox TableName { get { return PredictionTableComboBox; } }
        internal ComboBox cbe_Tables { get { return PredictionTableComboBox; } }
        internal ComboBox cmbTableName { get { return PredictionTableComboBox; } }
        internal ComboBox cmbQuotaNames { get { return PredictionTableComboBox; } }

        // The record counter.
        internal Label CurrentRec { get { return FourthLabel; } }
        /// <summary>
        /// Both counter names return FourthLabel.
        /// </summary>
        internal Label lblCounter { get { return FourthLabel; } }

        // The six key columns: the label holds the column name, the combo its value.
        internal Label lblCol1 { get { return SeventhLabel; } }
        /// <summary>
        /// Positions 1, 2, 4, 5 and 6 expose only their label. Position 3 exposes only its combo.
        /// </summary>
        internal Label pred_Label_1 { get { return SeventhLabel; } }
        internal Label lblCol2 { get { return EighthLabel; } }
        internal Label pred_Label_2 { get { return EighthLabel; } }
        /// <summary>
        /// cmbCol3 always returns NinthCombo. pred_Combo_3 only starts out as NinthCombo, so
        /// assigning the field through its ref makes the two names point at different combos.
        /// </summary>
        internal ComboBox cmbCol3 { get { return NinthCombo; } }
        // A field, not a property: Fixedpagelayout.TabsClosingAndTableLists passes it by ref (the constructor sets it).
        internal ComboBox pred_Combo_3;
        /// <summary>
        /// Each pair of names here returns the same single label.
        /// </summary>
        internal Label lblCol4 { get { return TenthLabel; } }
        internal Label pred_Label_4 { get { return TenthLabel; } }
        internal Label lblCol5 { get { return EleventhLabel; } }
        internal Label pred_Label_5 { get { return EleventhLabel; } }
        internal Label lblCol6 { get { return TwelfthLabel; } }
        internal Label pred_Label_6 { get { return TwelfthLabel; } }
    }
}
