/*
 * Cleans and re-syncs the LeoPalmData table of the selected data file, and handles the control's
 * start-up and its data-file/folder combo. Synchronize reads every row of the file, then walks
 * only the top-level rows. It deletes rows that have no name or a malformed detail string,
 * rewrites '%' in the detail to ':' and resets unreadable modify dates, moving a progress bar from
 * 0 to 100. The combo handler uses dataFileName, CurrentDirNo and SelectedPath as shared
 * navigation state, either switching to another data file or descending one folder level.
 */
namespace Horoscope
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.Management.Instrumentation;
    using System.Media;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Effects;
    using System.Windows.Threading;

    public partial class Data_MasterNew : UserControl
    {
        private void Synchronize(string dDataBaseName)
        {
            try
            {
                int num2 = 0;
                string selectText;
                // The read goes through a full "Data Source" connection string, while the writes
                // below pass the relative Data\name path to DBModule.
                string text2 = "Data Source =" + GlobalState.InstallFolder + @"\DataBase\Data\" + this.dataFileName + ".db";
                string text3 = "Select * from LeoPalmData order by DirNo,SubDirName";
                DataTable table = DallaRa.DBModule.GetDataTable(text3, text2);
                // Only rows with SubDirNo 0 are visited, so every delete and update below matches
                // SubDirNo=0 together with DirNo and SubDirName.
                DataRow[] dataRowArray = table.Select("SubDirNo=0", "DirNo Asc,SubDirName Asc");
                int length = dataRowArray.Length;
                // Progress runs from num2 (0) to num5 (100).
                int num5 = 100;
                this.processedCount = 0;
                for (int num4 = 0; num4 < dataRowArray.Length; num4++)
                {
                    selectText = dataRowArray[num4]["SubDirName"].ToString();
                    // A row with an empty SubDirName is removed and does not advance the progress
                    // bar; the next kept row catches up because the percentage uses the loop
                    // index.
                    if (selectText.Length == 0)
                    {
                        object[] objArray2 = new object[] { "delete from LeoPalmData where DirNo=", Convert.ToInt32(dataRowArray[num4]["DirNo"]), " and SubDirName='", dataRowArray[num4]["SubDirName"].ToString().Replace("'", "''"), "' and SubDirNo=", Convert.ToInt32(dataRowArray[num4]["SubDirNo"]) };
                        text3 = string.Concat(objArray2);
                        DallaRa.DBModule.GetExecuteNonQuery(text3, @"Data\" + this.dataFileName, false);
                    }
                    else
                    {
                        string str2 = dataRowArray[num4]["SubDirDetail"].ToString();
                        string[] strArray = str2.Split(new char[] { ',' });
                        string[] strArray2 = null;
                        try
                        {
                            // A detail with no comma has no strArray[1], so the
                            // IndexOutOfRangeException lands in the catch and the row is deleted
                            // instead of cleaned.
                            strArray2 = strArray[1].Split(new char[] { '/' });
                        }
                        catch (Exception)
                        {
                            object[] objArray3 = new object[] { "delete from LeoPalmData where DirNo=", Convert.ToInt32(dataRowArray[num4]["DirNo"]), " and SubDirName='", dataRowArray[num4]["SubDirName"].ToString().Replace("'", "''"), "' and SubDirNo=", Convert.ToInt32(dataRowArray[num4]["SubDirNo"]) };
                            text3 = string.Concat(objArray3);
                            DallaRa.DBModule.GetExecuteNonQuery(text3, @"Data\" + this.dataFileName, false);
                            continue;
                        }
                        // The update writes to the database only; str2 and the in-memory row keep
                        // the values read before it.
                        if (str2.Contains("%"))
                        {
                            str2 = str2.Replace('%', ':');
                            object[] objArray4 = new object[] { "update LeoPalmData set SubDirDetail='", str2.Replace("'", "''"), "' where DirNo=", Convert.ToInt32(dataRowArray[num4]["DirNo"]), " and SubDirName='", dataRowArray[num4]["SubDirName"].ToString().Replace("'", "''"), "' and SubDirNo=", Convert.ToInt32(dataRowArray[num4]["SubDirNo"]) };
                            text3 = string.Concat(objArray4);
                            DallaRa.DBModule.GetExecuteNonQuery(text3, @"Data\" + this.dataFileName, false);
                        }
                        string str3 = dataRowArray[num4]["ModifyDate"].ToString();
                        string[] strArray3 = str3.Split(new char[] { ' ' });
                        // ModifyDate is read as day-month-year with '-' or '/' separators and an
                        // optional space-separated H:m:s part, so "dd-MM-yyyy HH:mm:ss" gives year
                        // from part 2, month from part 1 and day from part 0.
                        string[] strArray4 = strArray3[0].ToString().Replace('-', '/').Split(new char[] { '/' });
                        string[] strArray5 = new string[3];
                        if (strArray3.Length < 2)
                        {
                            // A date with no time part is taken as noon.
                            strArray5 = "12:00:00".Split(new char[] { ':' });
                        }
                        else
                        {
                            strArray5 = strArray3[1].Split(new char[] { ':' });
                        }
                        DateTime time = new DateTime();
                        try
                        {
                            // Too few date or time parts, non-numbers or an impossible date all
                            // throw here and fall through to the reset below.
                            time = new DateTime(Convert.ToInt32(strArray4[2]), Convert.ToInt32(strArray4[1]), Convert.ToInt32(strArray4[0]), Convert.ToInt32(strArray5[0]), Convert.ToInt32(strArray5[1]), Convert.ToInt32(strArray5[2]));
                        }
                        catch (Exception)
                        {
                            time = new DateTime(2000, 1, 1, 12, 0, 0);
                            // The bad date is replaced with 01/01/2000 12:00:00, written in
                            // invariant "dd/MM/yyyy HH:mm:ss" form so the next run parses it.
                            object[] objArray5 = new object[] { "update LeoPalmData set ModifyDate='", time.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture), "' where DirNo=", Convert.ToInt32(dataRowArray[num4]["DirNo"]), " and SubDirName='", dataRowArray[num4]["SubDirName"].ToString().Replace("'", "''"), "' and SubDirNo=", Convert.ToInt32(dataRowArray[num4]["SubDirNo"]) };
                            text3 = string.Concat(objArray5);
                            DallaRa.DBModule.GetExecuteNonQuery(text3, @"Data\" + this.dataFileName, false);
                        }
                        this.processedCount++;
                        // Example: the 3rd of 8 top-level rows gives 0 + (3/8)*(100-0) = 37.5,
                        // cast down to 37.
                        int newvalue = (int) (num2 + (((double) (num4 + 1) / (double) length) * (num5 - num2)));
                        this.SetProgressValue(newvalue);
                        this.abmg.Content = " " + newvalue + " %";
                    }
                }
                // Set to 100 after the loop even when rows were deleted or there were no top-level
                // rows at all.
                this.SetProgressValue(num5);
                this.abmg.Content = " " + num5 + " %";
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message + " Synchronization()");
            }
        }



        // The start-up work and the data-file combo's handler of the code-built InitializeComponent
        // that Data_MasterNew.xaml now stands for (its Loaded and ablx.SelectionChanged lambdas).
        // Raised while the data-file combo is being refilled (no piece sets it today).
        private bool abjr;

        private void OnControlLoaded(object sender, RoutedEventArgs args)
        {
                CalculationHelpers.Label = DallaRa.GlobalFunction.SetDBPath;
                this.FillRootFiles5();
                this.BuildFileContextMenu();
                this.BuildFolderContextMenu();
                this.LoadDatabaseList();
                this.ApplyThemeColors();
                this.ApplyFont();
                // The dialog is limited to .db files, matching the data-file naming used by
                // Synchronize.
                this.fileDialog = new Microsoft.Win32.OpenFileDialog();
                this.fileDialog.Filter = "db Files (*.db)|*.db";
                // Set last, after the lists, menus, theme and font are in place.
                this.ablu.SelectedIndex = 5;
        }

        private void ablx_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
                if (this.abjr)
                {
                    return;
                }
                try
                {
                    // In this branch the selection is a data-file name: backslashes are stripped,
                    // its folders are loaded and navigation restarts at root (DirNo 0) with the
                    // path "\name".
                    if (this.isBusy)
                    {
                        this.dataFileName = this.ablx.SelectedItem.ToString().Replace("\\", "").Trim();
                        this.LoadSubDirectories(this.dataFileName);
                        this.SelectedPath = "\\" + this.dataFileName;
                        this.ably.Text = this.SelectedPath;
                        this.selectedItemText = this.SelectedPath;
                        this.CurrentDirNo = 0;
                    }
                    else
                    {
                        this.selectedItemText = this.ablx.SelectedItem.ToString();
                        // Only items beginning with a backslash are treated as sub-folders; other
                        // items leave the path and DirNo unchanged but still reach
                        // SourceTypeChanged.
                        if (this.selectedItemText.StartsWith("\\"))
                        {
                            // The folder is looked up by name under the current DirNo, and its
                            // SubDirNo becomes the new current DirNo.
                            object[] query = new object[] { "Select SubDirNo from LeoPalmData where DirNo=", this.CurrentDirNo, " and SubDirName like '", this.selectedItemText.Replace("'", "''"), "'" };
                            string sql = string.Concat(query);
                            // Convert.ToInt32 turns a null scalar (no matching row) into 0, which
                            // sends navigation back to the root number.
                            this.CurrentDirNo = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(sql, @"Data\" + this.dataFileName, false));
                            this.LoadSubDirectoriesByDirNo();
                            this.SelectedPath += this.selectedItemText;
                            // lastRecordInfo keeps a comma-separated trail of visited DirNo
                            // values; descending from "0" into folder 7 gives "0,7".
                            this.lastRecordInfo = this.lastRecordInfo + "," + this.CurrentDirNo.ToString();
                            this.ably.Text = this.selectedItemText;
                        }
                    }
                    // Runs after either branch so the view is refreshed for the new file or
                    // folder.
                    this.SourceTypeChanged(null, null);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message + " combDetail_SelectedIndexChanged()");
                }
        }
    }
}
