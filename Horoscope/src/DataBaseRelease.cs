/*
 * Lets a user set a numeric DisplayFlag on rows of a fixed set of master tables in the LeoMaster
 * database, then builds a release copy of that database that keeps only rows at or above a chosen
 * level. Picking a table lists its identifying columns with DisplayFlag, filtered by the flag
 * filter combo box. button1 writes the edited flags back, matching rows by those identifying
 * columns. btn_Continue copies the database file and deletes low-flag rows from the copy, while
 * button3 stores the chosen level as the application's minimum display and print flags. The
 * tableNames array, filled on load, drives both the table list and the release loop, and isLoaded
 * keeps selection handling idle until the combo boxes are ready.
 */
namespace Horoscope
{
    #region Using...
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Markup;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    #endregion
    
    
    
    /// <summary>
    /// DataBaseRelease
    /// </summary>
    public sealed partial class DataBaseRelease : System.Windows.Controls.UserControl
    {
        #region Global Variables

        /// <summary>
        /// Stays false until UserControl_Loaded has filled and selected both flag combo boxes.
        /// comboBox_Table_SelectionChanged returns at once while it is false, because that handler
        /// reads FlagComboBox.SelectedValue to build its query.
        /// </summary>
        bool isLoaded;
        /// <summary>
        /// The fifteen master tables this control manages, set in UserControl_Loaded and null
        /// before then. The same array feeds the table combo box and the delete loop in
        /// btn_Continue_Click, so a table added here is offered for editing and trimmed on release.
        /// It also needs a case in both switch statements before its rows can be shown or saved.
        /// </summary>
        private string[] tableNames;


        #endregion

        #region Constructor.....

        /// <summary>
        /// Paints the control from the current theme. The static labels take the text colour, the
        /// path box and the three combo boxes take the input text and background colours, and the
        /// grid takes its own text, row and ruler colours plus the shared header style. The four
        /// buttons take the button colours. Each control gets a new fixed SolidColorBrush built
        /// from the theme values read at call time.
        /// </summary>
        private void SetPanelTheamColor()
        {
            Background = new SolidColorBrush(GlobalState.ThemeColors.IndividualDataGrid_s_Background);

            Title_Load_DataGridList1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.IndividualDataGrid_s_Text_Color);
            Title_Load_DataGridList2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.IndividualDataGrid_s_Text_Color);
            label2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.IndividualDataGrid_s_Text_Color);
            label3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.IndividualDataGrid_s_Text_Color);
            TableSelectLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.IndividualDataGrid_s_Text_Color);

            textBox_Path.Foreground = new SolidColorBrush(GlobalState.ThemeColors.IndividualDataGrid_AC_Text_Color);
            textBox_Path.Background = new SolidColorBrush(GlobalState.ThemeColors.IndividualDataGrid_AC_Background_Color);

            comboBox3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.IndividualDataGrid_AC_Text_Color);
            comboBox3.Background = new SolidColorBrush(GlobalState.ThemeColors.IndividualDataGrid_AC_Background_Color);

            comboBox_Table.Foreground = new SolidColorBrush(GlobalState.ThemeColors.IndividualDataGrid_AC_Text_Color);
            comboBox_Table.Background = new SolidColorBrush(GlobalState.ThemeColors.IndividualDataGrid_AC_Background_Color);

            FlagComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.IndividualDataGrid_AC_Text_Color);
            FlagComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.IndividualDataGrid_AC_Background_Color);

            RecordsGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DataGrid_C_Text_Color);
            RecordsGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.DataGrid_Color);
            RecordsGrid.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.DataGrid_Color);
            RecordsGrid.ColumnHeaderStyle = LanguageHelpers.ControlStyle();
            RecordsGrid.RowHeaderStyle = LanguageHelpers.ControlStyle();
            RecordsGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.DataGrid_Ruler_Color);
            RecordsGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.DataGrid_Ruler_Color);

            btn_Continue.Foreground = new SolidColorBrush(GlobalState.ThemeColors.Button_C_Text_Color);
            btn_Continue.Background = new SolidColorBrush(GlobalState.ThemeColors.Button_Background_Color);

            SaveVersionButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.Button_C_Text_Color);
            SaveVersionButton.Background = new SolidColorBrush(GlobalState.ThemeColors.Button_Background_Color);

            button1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.Button_C_Text_Color);
            button1.Background = new SolidColorBrush(GlobalState.ThemeColors.Button_Background_Color);

            PreviewButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.Button_C_Text_Color);
            PreviewButton.Background = new SolidColorBrush(GlobalState.ThemeColors.Button_Background_Color);
        }

        /// <summary>
        /// Only builds the markup-defined controls; theme colours, list contents and default
        /// selections are all applied later in UserControl_Loaded.
        /// </summary>
        public DataBaseRelease()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on the Loaded event. It applies the theme, sets up the table list, the flag filter
        /// list and the release level list, and picks default selections, holding isLoaded false
        /// while it does so.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SetPanelTheamColor();

            tableNames = new string[] { "Astrology_Master", "PrintingText_Master", "Ayanamsa_Master", "ChartStyle", "ColorMaster", "FontMaster", "PageSetup", "PageDesignMaster", "PageMaster", "ModelMaster", "ScreenMaster", "Printer_Master_New", "UserTemplate", "Page_Binding", "PageDesign_SetUpMaster" };
            // Each filter string is appended straight after the word DisplayFlag in the grid
            // query, so ">=0" yields "where DisplayFlag>=0" and "=2" yields "where DisplayFlag=2".
            // flagValues holds the release levels read by btn_Continue_Click and button3_Click,
            // and it has no "0" entry.
            string[] flagFilters = new string[12] { "=-2", ">=-2", "=-1", ">=-1", "=0", ">=0", "=1", ">=1", "=2", ">=2", "=3", ">=3" }, flagValues = new string[] { "-2", "-1", "1", "2", "3" };

            // Shows the full path of the master database file. The queries in this control open
            // the database by the name "LeoMaster" passed to DBModule, not by this text.
            textBox_Path.Text = DallaRa.GlobalFunction.SetDBPath + "\\LeoMaster.db";
            isLoaded = false;
            // Setting the items does not select one, so the grid stays empty until the user picks
            // a table.
            comboBox_Table.ItemsSource = tableNames;

            FlagComboBox.ItemsSource = flagFilters;
            comboBox3.ItemsSource = flagValues;

            // Index 2 of flagValues is "1", so the default release level keeps rows flagged 1 or
            // above. Index 5 of flagFilters is ">=0", so the grid starts by listing rows flagged 0
            // or higher.
            comboBox3.SelectedIndex = 2;
            FlagComboBox.SelectedIndex = 5;
            // Set only now, after both flag combo boxes have a selection, so a later table pick
            // always finds a filter expression to append.
            isLoaded = true;
        }

        #endregion

        #region ComboBox box Change Event..

        /// <summary>
        /// Shows the selected table's identifying columns with its DisplayFlag for editing. It
        /// first makes sure the table has a DisplayFlag column. It then runs a per-table select
        /// filtered by the FlagComboBox expression and ordered by flag, and binds the result's
        /// default view to RecordsGrid. button1_Click relies on the column order of each select:
        /// key columns first, DisplayFlag last.
        /// </summary>
        private void comboBox_Table_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isLoaded == false)
                return;

            if (comboBox_Table.SelectedValue == null)
                return;

            string table_name = comboBox_Table.SelectedValue.ToString();
            string st;
            DataTable dt = new DataTable();

            // The condition 0=1 is never true, so the result has no rows but still carries the
            // table's columns, which is all the check below needs.
            st = "select * from " + table_name + " where 0=1";
            DataTable columnsTable = new DataTable();
            columnsTable = DallaRa.DBModule.GetDataTable(st, "LeoMaster", true);

            // Column names are taken from the empty result's schema; only whether DisplayFlag is
            // among them matters here.
            List<string> columnNames = columnsTable.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToList();
            columnNames.Sort();
            // A table without DisplayFlag gets the column added and every existing row set to 2.
            // Those rows therefore pass the default ">=0" filter and survive a release at the
            // default level of 1.
            if (!columnNames.Contains("DisplayFlag"))
            {
                DallaRa.DBModule.GetExecuteNonQuery("Alter table " + table_name + " add column DisplayFlag NUMERIC", "LeoMaster", true);

                st = "update " + table_name + " set DisplayFlag=2";
                DallaRa.DBModule.GetExecuteNonQuery(st, "LeoMaster", true);
            }
            switch (table_name)
            {
                case "Astrology_Master":
                    {
                        // The FlagComboBox value becomes the comparison, for example "where
                        // DisplayFlag>=0 order by DisplayFlag", so the grid lists only rows inside
                        // the chosen band, lowest flag first. f3 comes first and DisplayFlag
                        // second, which button1_Click reads as ItemArray[0] and ItemArray[1].
                        st = "select  f3,DisplayFlag from [" + table_name + "]  where DisplayFlag" + FlagComboBox.SelectedValue.ToString() + " order by DisplayFlag";
                        dt = new DataTable();
                        dt = DallaRa.DBModule.GetDataTable(st, "LeoMaster", true);
                        // The grid binds to the DataTable's DefaultView, so grid items are
                        // DataRowView objects and cell edits go into that in-memory table until
                        // button1_Click writes them out.
                        RecordsGrid.ItemsSource = dt.DefaultView;
                    }
                    break;
                case "PrintingText_Master":
                    {
                        st = "select TextName,DisplayFlag from [" + table_name + "] where DisplayFlag" + FlagComboBox.SelectedValue.ToString() + " order by DisplayFlag";
                        dt = new DataTable();
                        dt = DallaRa.DBModule.GetDataTable(st, "LeoMaster", true);
                        RecordsGrid.ItemsSource = dt.DefaultView;
                    }
                    break;
                case "Ayanamsa_Master":
                    {
                        st = "select  f3,DisplayFlag from [" + table_name + "] where DisplayFlag" + FlagComboBox.SelectedValue.ToString() + " order by DisplayFlag";
                        dt = new DataTable();
                        dt = DallaRa.DBModule.GetDataTable(st, "LeoMaster", true);
                        RecordsGrid.ItemsSource = dt.DefaultView;
                    }
                    break;
                case "ChartStyle":
                    {
                        st = "select  ChartStyleName,DisplayFlag from [" + table_name + "] where DisplayFlag" + FlagComboBox.SelectedValue.ToString() + " order by DisplayFlag";
                        dt = new DataTable();
                        dt = DallaRa.DBModule.GetDataTable(st, "LeoMaster", true);
                        RecordsGrid.ItemsSource = dt.DefaultView;
                    }
                    break;
                case "ColorMaster":
                    {
                        st = "select  SchName,DisplayFlag from [" + table_name + "] where DisplayFlag" + FlagComboBox.SelectedValue.ToString() + " order by DisplayFlag";
                        dt = new DataTable();
                        dt = DallaRa.DBModule.GetDataTable(st, "LeoMaster", true);
                        RecordsGrid.ItemsSource = dt.DefaultView;
                    }
                    break;
                case "FontMaster":
                    {
                        // Rows here are named by SchName together with SchLang, so one scheme name
                        // can appear once per language, and DisplayFlag moves to the third column.
                        st = "select  SchName,SchLang,DisplayFlag from [" + table_name + "] where DisplayFlag" + FlagComboBox.SelectedValue.ToString() + " order by DisplayFlag";
                        dt = new DataTable();
                        dt = DallaRa.DBModule.GetDataTable(st, "LeoMaster", true);
                        RecordsGrid.ItemsSource = dt.DefaultView;
                    }
                    break;
                case "PageSetup":
                    {
                        st = "select  PageType,DisplayFlag from [" + table_name + "] where DisplayFlag" + FlagComboBox.SelectedValue.ToString() + " order by DisplayFlag";
                        dt = new DataTable();
                        dt = DallaRa.DBModule.GetDataTable(st, "LeoMaster", true);
                        RecordsGrid.ItemsSource = dt.DefaultView;
                    }
                    break;
                case "Page_Binding":
                    {
                        st = "select  PageType,DisplayFlag from [" + table_name + "] where DisplayFlag" + FlagComboBox.SelectedValue.ToString() + " order by DisplayFlag";
                        dt = new DataTable();
                        dt = DallaRa.DBModule.GetDataTable(st, "LeoMaster", true);
                        RecordsGrid.ItemsSource = dt.DefaultView;
                    }
                    break;
                case "PageDesign_SetUpMaster":
                    {
                        // Two key columns precede the flag here, so saving reads the flag from
                        // ItemArray[2] and matches on both PaperName and PageType.
                        st = "select PaperName, PageType,DisplayFlag from [" + table_name + "] where DisplayFlag" + FlagComboBox.SelectedValue.ToString() + " order by DisplayFlag";
                        dt = new DataTable();
                        dt = DallaRa.DBModule.GetDataTable(st, "LeoMaster", true);
                        RecordsGrid.ItemsSource = dt.DefaultView;
                    }
                    break;
                case "PageDesignMaster":
                    {
                        st = "select  DesignName,DesignType,DisplayFlag from [" + table_name + "] where DisplayFlag" + FlagComboBox.SelectedValue.ToString() + " order by DisplayFlag";
                        dt = new DataTable();
                        dt = DallaRa.DBModule.GetDataTable(st, "LeoMaster", true);
                        RecordsGrid.ItemsSource = dt.DefaultView;
                    }
                    break;
                case "PageMaster":
                    {
                        st = "select  PageName,PackageNo,DisplayFlag from [" + table_name + "] where DisplayFlag" + FlagComboBox.SelectedValue.ToString() + " order by DisplayFlag";
                        dt = new DataTable();
                        dt = DallaRa.DBModule.GetDataTable(st, "LeoMaster", true);
                        RecordsGrid.ItemsSource = dt.DefaultView;
                    }
                    break;
                case "ModelMaster":
                    {
                        st = "select  ModelName,PackageNo,DisplayFlag from [" + table_name + "] where DisplayFlag" + FlagComboBox.SelectedValue.ToString() + " order by DisplayFlag";
                        dt = new DataTable();
                        dt = DallaRa.DBModule.GetDataTable(st, "LeoMaster", true);
                        RecordsGrid.ItemsSource = dt.DefaultView;
                    }
                    break;
                case "ScreenMaster":
                    {
                        st = "select  screens,PackageNo,DisplayFlag from [" + table_name + "] where DisplayFlag" + FlagComboBox.SelectedValue.ToString() + " order by DisplayFlag";
                        dt = new DataTable();
                        dt = DallaRa.DBModule.GetDataTable(st, "LeoMaster", true);
                        RecordsGrid.ItemsSource = dt.DefaultView;
                    }
                    break;
                case "Printer_Master_New":
                    {
                        st = "select  Printer_Name,DisplayFlag from [" + table_name + "] where DisplayFlag" + FlagComboBox.SelectedValue.ToString() + " order by DisplayFlag";
                        dt = new DataTable();
                        dt = DallaRa.DBModule.GetDataTable(st, "LeoMaster", true);
                        RecordsGrid.ItemsSource = dt.DefaultView;
                    }
                    break;
                case "UserTemplate":
                    {
                        // distinct collapses stored rows that share TemplateName, Package and
                        // DisplayFlag into one grid line, so a single edited line can stand for
                        // several stored rows.
                        st = "select distinct TemplateName,Package,DisplayFlag from [" + table_name + "] where DisplayFlag" + FlagComboBox.SelectedValue.ToString() + " order by DisplayFlag";
                        dt = new DataTable();
                        dt = DallaRa.DBModule.GetDataTable(st, "LeoMaster", true);
                        RecordsGrid.ItemsSource = dt.DefaultView;
                    }
                    break;
            }
        }
        #endregion


        #region Save Event..

        /// <summary>
        /// Writes the DisplayFlag values edited in RecordsGrid back to the selected table, one
        /// UPDATE per grid row. Each row is matched by the identifying columns that the select in
        /// comboBox_Table_SelectionChanged placed before DisplayFlag. The flag is therefore
        /// ItemArray[1] for one-key tables and ItemArray[2] for two-key tables. Only rows the last
        /// select returned are written; rows outside that flag band keep their stored value.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            if (comboBox_Table.SelectedValue == null)
                return;

            string table_name = comboBox_Table.SelectedValue.ToString(), st;

            switch (table_name)
            {
                case "Astrology_Master":
                    {
                        for (int i = 0; i < RecordsGrid.Items.Count; i++)
                        {
                            // The cast holds because ItemsSource was a DataTable's DefaultView,
                            // whose items are DataRowView objects.
                            System.Data.DataRowView dr = (System.Data.DataRowView)RecordsGrid.Items[i];
                            // Single quotes in the key are doubled, so a name such as it's becomes
                            // 'it''s' inside the SQL literal. The flag itself is inserted unquoted
                            // as a number. Every stored row whose f3 equals the key gets this
                            // flag, so rows sharing a name end up with one shared value.
                            st = "update  [" + table_name + "] set DisplayFlag=" + dr.Row.ItemArray[1] + " where f3='" + dr.Row.ItemArray[0].ToString().Replace("'", "''") + "'";
                            DallaRa.DBModule.GetExecuteNonQuery(st, "LeoMaster", true);
                        }
                        // Shown once after the loop, including when the grid held no rows and
                        // nothing was updated.
                        MessageBox.Show("Record Updated");
                    }
                    break;
                case "PrintingText_Master":
                    {
                        for (int i = 0; i < RecordsGrid.Items.Count; i++)
                        {
                            System.Data.DataRowView dr = (System.Data.DataRowView)RecordsGrid.Items[i];
                            st = "update  [" + table_name + "] set DisplayFlag=" + dr.Row.ItemArray[1] + " where TextName='" + dr.Row.ItemArray[0].ToString().Replace("'", "''") + "'";
                            DallaRa.DBModule.GetExecuteNonQuery(st, "LeoMaster", true);
                        }
                        MessageBox.Show("Record Updated");
                    }
                    break;
                case "Ayanamsa_Master":
                    {
                        for (int i = 0; i < RecordsGrid.Items.Count; i++)
                        {
                            System.Data.DataRowView dr = (System.Data.DataRowView)RecordsGrid.Items[i];
                            st = "update  [" + table_name + "] set DisplayFlag=" + dr.Row.ItemArray[1] + " where f3='" + dr.Row.ItemArray[0].ToString().Replace("'", "''") + "'";
                            DallaRa.DBModule.GetExecuteNonQuery(st, "LeoMaster", true);
                        }
                        MessageBox.Show("Record Updated");
                    }
                    break;
                case "ChartStyle":
                    {
                        for (int i = 0; i < RecordsGrid.Items.Count; i++)
                        {
                            System.Data.DataRowView dr = (System.Data.DataRowView)RecordsGrid.Items[i];
                            st = "update  [" + table_name + "] set DisplayFlag=" + dr.Row.ItemArray[1] + " where ChartStyleName='" + dr.Row.ItemArray[0].ToString().Replace("'", "''") + "'";
                            DallaRa.DBModule.GetExecuteNonQuery(st, "LeoMaster", true);
                        }
                        MessageBox.Show("Record Updated");
                    }
                    break;
                case "ColorMaster":
                    {
                        for (int i = 0; i < RecordsGrid.Items.Count; i++)
                        {
                            System.Data.DataRowView dr = (System.Data.DataRowView)RecordsGrid.Items[i];
                            st = "update  [" + table_name + "] set DisplayFlag=" + dr.Row.ItemArray[1] + " where SchName='" + dr.Row.ItemArray[0].ToString().Replace("'", "''") + "'";
                            DallaRa.DBModule.GetExecuteNonQuery(st, "LeoMaster", true);
                        }
                        MessageBox.Show("Record Updated");
                    }
                    break;
                case "FontMaster":
                    {
                        for (int i = 0; i < RecordsGrid.Items.Count; i++)
                        {
                            System.Data.DataRowView dr = (System.Data.DataRowView)RecordsGrid.Items[i];
                            // Matching on both SchName and SchLang limits the update to one
                            // language's row. Matching on SchName alone would give every language
                            // of that scheme the same flag.
                            st = "update  [" + table_name + "] set DisplayFlag=" + dr.Row.ItemArray[2] + " where SchName='" + dr.Row.ItemArray[0].ToString().Replace("'", "''") + "' and SchLang='" + dr.Row.ItemArray[1].ToString().Replace("'", "''") + "'";
                            DallaRa.DBModule.GetExecuteNonQuery(st, "LeoMaster", true);
                        }
                        MessageBox.Show("Record Updated");
                    }
                    break;
                // PageSetup and Page_Binding share one branch because both were selected as
                // PageType then DisplayFlag, so the same indexes and key column fit both.
                case "PageSetup":
                case "Page_Binding":
                    {
                        for (int i = 0; i < RecordsGrid.Items.Count; i++)
                        {
                            System.Data.DataRowView dr = (System.Data.DataRowView)RecordsGrid.Items[i];
                            st = "update  [" + table_name + "] set DisplayFlag=" + dr.Row.ItemArray[1] + " where PageType='" + dr.Row.ItemArray[0].ToString().Replace("'", "''") + "'";
                            DallaRa.DBModule.GetExecuteNonQuery(st, "LeoMaster", true);
                        }
                        MessageBox.Show("Record Updated");
                    }
                    break;
                case "PageDesign_SetUpMaster":
                    {
                        for (int i = 0; i < RecordsGrid.Items.Count; i++)
                        {
                            System.Data.DataRowView dr = (System.Data.DataRowView)RecordsGrid.Items[i];
                            // The flag sits at index 2 behind PaperName and PageType, matching the
                            // column order of this table's select.
                            st = "update  [" + table_name + "] set DisplayFlag=" + dr.Row.ItemArray[2] + " where PaperName='" + dr.Row.ItemArray[0].ToString().Replace("'", "''") + "' and PageType='" + dr.Row.ItemArray[1].ToString().Replace("'", "''") + "'";
                            DallaRa.DBModule.GetExecuteNonQuery(st, "LeoMaster", true);
                        }
                        MessageBox.Show("Record Updated");
                    }
                    break;
                case "PageDesignMaster":
                    {
                        for (int i = 0; i < RecordsGrid.Items.Count; i++)
                        {
                            System.Data.DataRowView dr = (System.Data.DataRowView)RecordsGrid.Items[i];
                            st = "update  [" + table_name + "] set DisplayFlag=" + dr.Row.ItemArray[2] + " where DesignName='" + dr.Row.ItemArray[0].ToString().Replace("'", "''") + "' and DesignType='" + dr.Row.ItemArray[1].ToString().Replace("'", "''") + "'";
                            DallaRa.DBModule.GetExecuteNonQuery(st, "LeoMaster", true);
                        }
                        MessageBox.Show("Record Updated");
                    }
                    break;
                case "PageMaster":
                    {
                        for (int i = 0; i < RecordsGrid.Items.Count; i++)
                        {
                            System.Data.DataRowView dr = (System.Data.DataRowView)RecordsGrid.Items[i];
                            // PageName and PackageNo together pick the row, so the same page name
                            // under another package keeps its own flag.
                            st = "update  [" + table_name + "] set DisplayFlag=" + dr.Row.ItemArray[2] + " where PageName='" + dr.Row.ItemArray[0].ToString().Replace("'", "''") + "' and PackageNo='" + dr.Row.ItemArray[1].ToString().Replace("'", "''") + "'";
                            DallaRa.DBModule.GetExecuteNonQuery(st, "LeoMaster", true);
                        }
                        MessageBox.Show("Record Updated");
                    }
                    break;
                case "ModelMaster":
                    {
                        for (int i = 0; i < RecordsGrid.Items.Count; i++)
                        {
                            System.Data.DataRowView dr = (System.Data.DataRowView)RecordsGrid.Items[i];
                            st = "update  [" + table_name + "] set DisplayFlag=" + dr.Row.ItemArray[2] + " where ModelName='" + dr.Row.ItemArray[0].ToString().Replace("'", "''") + "' and PackageNo='" + dr.Row.ItemArray[1].ToString().Replace("'", "''") + "'";
                            DallaRa.DBModule.GetExecuteNonQuery(st, "LeoMaster", true);
                        }
                        MessageBox.Show("Record Updated");
                    }
                    break;
                case "ScreenMaster":
                    {
                        for (int i = 0; i < RecordsGrid.Items.Count; i++)
                        {
                            System.Data.DataRowView dr = (System.Data.DataRowView)RecordsGrid.Items[i];
                            st = "update  [" + table_name + "] set DisplayFlag=" + dr.Row.ItemArray[2] + " where Screens='" + dr.Row.ItemArray[0].ToString().Replace("'", "''") + "' and PackageNo='" + dr.Row.ItemArray[1].ToString().Replace("'", "''") + "'";
                            DallaRa.DBModule.GetExecuteNonQuery(st, "LeoMaster", true);
                        }
                        MessageBox.Show("Record Updated");
                    }
                    break;
                case "Printer_Master_New":
                    {
                        for (int i = 0; i < RecordsGrid.Items.Count; i++)
                        {
                            System.Data.DataRowView dr = (System.Data.DataRowView)RecordsGrid.Items[i];
                            st = "update  [" + table_name + "] set DisplayFlag=" + dr.Row.ItemArray[1] + " where Printer_Name='" + dr.Row.ItemArray[0].ToString().Replace("'", "''") + "'";
                            DallaRa.DBModule.GetExecuteNonQuery(st, "LeoMaster", true);
                        }
                        MessageBox.Show("Record Updated");
                    }
                    break;
                case "UserTemplate":
                    {
                        for (int i = 0; i < RecordsGrid.Items.Count; i++)
                        {
                            System.Data.DataRowView dr = (System.Data.DataRowView)RecordsGrid.Items[i];
                            // Because the grid rows came from a distinct select, one update here
                            // can change several stored rows: all those sharing this template name
                            // and package.
                            st = "update  [" + table_name + "] set DisplayFlag=" + dr.Row.ItemArray[2] + " where TemplateName='" + dr.Row.ItemArray[0].ToString().Replace("'", "''") + "' and Package='" + dr.Row.ItemArray[1].ToString().Replace("'", "''") + "'";
                            DallaRa.DBModule.GetExecuteNonQuery(st, "LeoMaster", true);
                        }
                        MessageBox.Show("Record Updated");
                    }
                    break;
            }
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Builds the release database. It deletes any earlier ReleaseFlag_LeoMaster.db and copies
        /// LeoMaster.db to that name. Then, on the copy, it removes from every table in tableNames
        /// each row whose DisplayFlag is below the level chosen in comboBox3. LeoMaster.db itself
        /// is only read by the copy.
        /// </summary>
        private void btn_Continue_Click(object sender, RoutedEventArgs e)
        {
            string dbName = "LeoMaster";
            // File.Copy without an overwrite argument throws IOException when the target file
            // exists, so the old release file has to be removed first.
            if (File.Exists(DallaRa.GlobalFunction.SetDBPath + "\\ReleaseFlag_" + dbName + ".db"))
                File.Delete(DallaRa.GlobalFunction.SetDBPath + "\\ReleaseFlag_" + dbName + ".db");

            // The whole file is copied, so the release starts with every table and row of the
            // master, including tables not listed in tableNames, before the deletes run.
            File.Copy(DallaRa.GlobalFunction.SetDBPath + "\\" + dbName + ".db", DallaRa.GlobalFunction.SetDBPath + "\\ReleaseFlag_" + dbName + ".db");

            string st = "";

            for (int i = 0; i < tableNames.Length; i++)
            {
                // With release level "1" this runs, for example, "delete from ColorMaster where
                // DisplayFlag<1", which drops rows flagged -2, -1 and 0 and keeps 1, 2 and 3. Each
                // table must already have a DisplayFlag column; comboBox_Table_SelectionChanged
                // adds it only to tables that have been selected.
                st = "delete from " + tableNames[i].ToString() + " where DisplayFlag<" + comboBox3.SelectedValue;
                // The name passed is the copy's file name without ".db", mirroring how "LeoMaster"
                // stands for LeoMaster.db, so the deletes run against the release copy.
                DallaRa.DBModule.GetExecuteNonQuery(st, "ReleaseFlag_LeoMaster", true);
            }

            // Shown once after all tables are trimmed, giving the copy's full path so the user can
            // find the file.
            MessageBox.Show("Release file is created at the location :-" + DallaRa.GlobalFunction.SetDBPath + "\\ReleaseFlag_" + dbName + ".db");
        }

        /// <summary>
        /// This sets the application's minimum display and print levels from the release level
        /// combo box. Convert.ToByte accepts only 0 to 255, so the "-1" and "-2" choices throw
        /// OverflowException here. When they throw, a message is shown and neither level changes.
        /// </summary>
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both levels take the same selected value, so choosing "2" sets each of them to
                // byte 2.
                GlobalState.MinDisplayFlag = System.Convert.ToByte(comboBox3.SelectedValue);
                GlobalState.MinPrintFlag = System.Convert.ToByte(comboBox3.SelectedValue);
            }
            catch (OverflowException)
            {
                MessageBox.Show("This level cannot be saved as a version.");
                return;
            }

            // Choosing "1" leaves the display minimum at 1 and raises the print minimum to 2, one
            // step above it. Choosing "2" or "3" leaves both minimums equal.
            if (GlobalState.MinDisplayFlag == 1)
                GlobalState.MinPrintFlag = 2;

            MessageBox.Show("Version Saved");
        }
    }
}
