/*
 * Saves the panels of ChartGrid2 as a named grid template and rebuilds the grid from a saved one,
 * and lets the user pick a data file and step down through its subdirectories. SaveTemplate3
 * copies every FrmShow child into templateSaveTable, then replaces the LeoMaster rows for the name
 * and appends rows to LeoUser. LoadTemplateGrid2 works out the grid size from the stored rows,
 * adds the row and column definitions and hands the filling over to LoadTemplate2. The file side
 * runs in two modes on one combo: LoadDatabaseFiles2 lists files and sets IsDirectoryMode;
 * OnDirectorySelected then calls ReadFile, which loads the first subdirectory level and clears
 * that flag, and later selections descend by DirNo. SuppressEvents is raised around each combo
 * refill so OnDirectorySelected ignores those changes, and DataFileName, DirNo, CurrentPath and
 * SubDirNoList carry the position between calls.
 */
using System;
using System.IO;
using System.Data;
using System.Globalization;
using System.Text;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Input;
using System.Drawing.Imaging;
using System.Collections;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Microsoft.Windows.Controls.Ribbon;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for FixedPageLayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal, e.g. Ram's
        /// becomes Ram''s; Convert.ToString turns null or DBNull into an empty string.
        /// </summary>
        private static string EscapeSqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Saves every FrmShow panel in ChartGrid2 as one row of the template named in TemplateNameBox, first
        /// into the templateSaveTable table and then into UserTemplate in both LeoMaster and LeoUser. Existing
        /// master rows for this name and package are deleted first, so saving under an existing
        /// name replaces that layout.
        /// </summary>
        private void SaveTemplate3()
        {
            // Stays empty, so every inserted row gets '' in Research_Type.
            string ResearchType = "";
            // Must run before the loop, which adds rows to templateSaveTable by column name.
            CreateTemplateTable();

            int s;
            for (s = 0; s < ChartGrid2.Children.Count; s++)
            {
                // Children of any other type are skipped, so only FrmShow panels become template
                // rows.
                if (ChartGrid2.Children[s].GetType() != typeof(FrmShow))
                    continue;

                FrmShow b = (FrmShow)ChartGrid2.Children[s];
                // The panel's font size goes through the global so pageDesign picks it up; after
                // the loop the global keeps the last panel's size.
                GlobalState.DefaultFontSize = b.SetFontSize;

                // PageDesign is a comma list of day label, splitterThickness, font size and scroll flag, e.g.
                // "Day,3,12,True". The load side splits it by position, so the order must stay
                // fixed.
                string pageDesign = DaySplitButton.Label + "," + splitterThickness + "," + GlobalState.DefaultFontSize;
                pageDesign = pageDesign + "," + b.FlagScroll;

                DataRow dr = templateSaveTable.NewRow();
                dr["templatename"] = TemplateNameBox.Text;
                dr["row"] = Grid.GetRow(b);
                dr["column"] = Grid.GetColumn(b);
                // Height and width come from the panel's starting row and column only, not the sum
                // over its span; a panel at row 1 with rowspan 2 stores just the height of row 1.
                dr["rowheight"] = Convert.ToDouble(ChartGrid2.RowDefinitions[Convert.ToInt32(dr["row"])].ActualHeight);
                dr["columnwidth"] = Convert.ToDouble(ChartGrid2.ColumnDefinitions[Convert.ToInt32(dr["column"])].ActualWidth);
                dr["rowspan"] = Grid.GetRowSpan(b);
                dr["columnspan"] = Grid.GetColumnSpan(b);
                dr["SetNo"] = b.lActiveSetNo.ToString();
                dr["PackageNo"] = b.gPackageType;
                dr["LanguageCode"] = b.LanguageCode;
                dr["optMain"] = b.optMain;
                dr["optsub"] = b.optSub;
                dr["optsubsub"] = b.optSubSub;
                dr["PageDesign"] = pageDesign;

                // extraOptions is a field, so it is reset for each panel; a panel that matches no
                // case below stores null instead of the previous panel's text.
                extraOptions = null;

                // Each package type picks one comma list from optMain and optSub, most often the
                // chart pair "lChartNo,ChartType" or the dasha group
                // "DashaLevel,optSub,NextSet,settingType".
                if (b.gPackageType == 12)
                {
                    // && binds tighter than ||, so optMain 0 matches with any optSub, and optMain
                    // 8 matches only with optSub 5 to 7; optMain 8 with optSub 6 gives the chart
                    // pair.
                    if (b.optMain == 0 || b.optMain == 8 && b.optSub > 4 && b.optSub < 8)
                    {
                        extraOptions = b.lChartNo.ToString() + "," + b.ChartType.ToString();
                    }
                    else if (b.optMain == 1)
                    {
                        extraOptions = b.DashaLevel.ToString() + "," + b.optSub.ToString() + "," + b.NextSet.ToString() + "," + b.settingType.ToString();
                    }
                }
                else if (b.gPackageType == 1)
                {
                    // Matches optMain 8 with optSub 5 to 7, or optMain 9 with any optSub above 4.
                    if (b.optMain == 8 && b.optSub > 4 && b.optSub < 8 || b.optMain == 9 && b.optSub > 4)
                    {
                        extraOptions = b.lChartNo.ToString() + "," + b.ChartType.ToString();
                    }
                    else if (b.optMain == 6)
                    {
                        extraOptions = b.SetGraphDisplayFlag.ToString() + "," + b.GraphIndex.ToString();
                    }
                    else if (b.optMain == 7)
                    {
                        // Builds counter, then 1 or 0 for OptAshtakVarga, then paddhati type and
                        // graph flag; a counter of 3 with AshtakVarga on starts as "3,1".
                        extraOptions = b.TableChartGraphCounter.ToString();
                        if (b.LocalActiveSet.OptAshtakVarga)
                            extraOptions += ",1";
                        else
                            extraOptions += ",0";
                        extraOptions = extraOptions + "," + b.LocalActiveSet.OptAstPaddhatiType.ToString();
                        extraOptions = extraOptions + "," + b.SetGraphDisplayFlag;
                    }
                    else if (b.optMain == 14)
                    {
                        extraOptions = b.lGraphCategory.ToString();
                        extraOptions = extraOptions + "," + b.lAstroGraphType;
                        extraOptions = extraOptions + "," + b.LineBarGraphType;
                        // The fourth field is the birth date as text from DateToStr, so this list
                        // has four positions.
                        extraOptions = extraOptions + "," + b.BirthDate.DateToStr();
                    }
                }
                else if (b.gPackageType == 2)
                {
                    // Only the optMain 4, optSub 0 view stores anything here, a single flag with
                    // no commas.
                    if (b.optMain == 4 && b.optSub == 0)
                        extraOptions = b.SetGraphDisplayFlag.ToString();
                }
                else if (b.gPackageType == 3)
                {
                    if (b.optMain == 6)
                        extraOptions = b.DashaLevel.ToString() + "," + b.optSub.ToString() + "," + b.NextSet.ToString() + "," + b.settingType.ToString();
                    else if (b.optMain == 0)
                        extraOptions = b.lChartNo.ToString() + "," + b.ChartType.ToString();
                }
                else if (b.gPackageType == 4)
                {
                    if (b.optMain == 4)
                        extraOptions = b.DashaLevel.ToString() + "," + b.optSub.ToString() + "," + b.NextSet.ToString() + "," + b.settingType.ToString();
                    else if (b.optMain == 3)
                        extraOptions = b.lChartNo.ToString() + "," + b.ChartType.ToString();
                }
                else if (b.gPackageType == 6)
                {
                    if (b.optMain == 11)
                        extraOptions = b.DashaLevel.ToString() + "," + b.optSub.ToString() + "," + b.NextSet.ToString() + "," + b.settingType.ToString();
                    else if (b.optMain > 4 && b.optMain < 9)
                        extraOptions = b.lChartNo.ToString() + "," + b.ChartType.ToString();
                }
                else if (b.gPackageType == 5)
                {
                    // optMain 0 with optSub 11 gives the dasha group, while optMain 0 with optSub
                    // 2 gives the chart pair; optSub 11 is tested first, so it never reaches the
                    // second test.
                    if (b.optMain == 0 && b.optSub == 11 || b.optMain == 3 && b.optSub == 5)
                        extraOptions = b.DashaLevel.ToString() + "," + b.optSub.ToString() + "," + b.NextSet.ToString() + "," + b.settingType.ToString();
                    else if (b.optMain == 0 && b.optSub < 4 || b.optMain == 3 && (b.optSub == 3 || b.optSub == 4 || b.optSub == 7))
                        extraOptions = b.lChartNo.ToString() + "," + b.ChartType.ToString();
                }
                else if (b.gPackageType == 8)
                {
                    // Stores the festival text followed by optSub; a comma inside
                    // PanchangFestivalStr would shift the positions.
                    if (b.optMain == 7)
                        extraOptions = b.PanchangFestivalStr + "," + b.optSub.ToString();
                }
                else if (b.gPackageType == 13)
                {
                    // Matches optMain 0 with optSub 1 or 2, optMain 2 with any optSub, or optMain
                    // 3 with optSub 1.
                    if (b.optMain == 0 && b.optSub > 0 && b.optSub < 3 || (b.optMain == 2 || b.optMain == 3 && b.optSub == 1))
                        extraOptions = b.lChartNo.ToString() + "," + b.ChartType.ToString();
                }
                else if (b.gPackageType == 14)
                {
                    // Matches optMain 18 or 19 with any optSub, optMain 14 with optSub 0 or 16, or
                    // optMain 0 with optSub 7 to 20, and then stores one value.
                    if (b.optMain == 18 || b.optMain == 19 || (b.optMain == 14 && (b.optSub == 0 || b.optSub == 16) || b.optMain == 0 && b.optSub > 6 && b.optSub < 21))
                        extraOptions = b.optsubsubsubPlanet.ToString();
                }

                dr["ExtraOptions"] = extraOptions;
                templateSaveTable.Rows.Add(dr);
            }

            // Only rows whose template name equals this name exactly are deleted for the package.
            string query = "delete from UserTemplate where templatename = '" + EscapeSqlText(TemplateNameBox.Text) + "' and package=" + packageNumber;
            // Only LeoMaster is cleared; the LeoUser rows below are added with RecordType and
            // NewName instead.
            DBModule.GetExecuteNonQuery(query, "LeoMaster", true);
            DBModule.CreateTable("UserTemplate");

            string varType = "Add";
            string newName = "";
            // acrd chooses the RecordType sent to LeoUser: true gives "Add", false gives "Upd";
            // LoadTemplateGrid2 sets it to false, so a save after a load is sent as "Upd".
            if (!acrd)
                varType = "Upd";

            string resultmsg = "";
            DtType cdtype = new DtType();
            TmType ctime = new TmType();

            // Each part reads DateTime.Now on its own, so a save made just as midnight passes
            // could mix parts from two different days.
            cdtype.Day = DateTime.Now.Day;
            cdtype.Month = DateTime.Now.Month;
            cdtype.Year = DateTime.Now.Year;

            ctime.Hour = System.DateTime.Now.Hour;
            ctime.Minute = System.DateTime.Now.Minute;
            ctime.Second = System.DateTime.Now.Second;

            // Year, month and day are written without zero padding, so month 3 becomes "3" rather
            // than "03", followed by the TimeToStrFull text.
            resultmsg = cdtype.Year + "/" + cdtype.Month + "/" + cdtype.Day + " " + ctime.TimeToStrFull();

            int r;
            // Each saved panel gets one insert into each database; if ChartGrid2 holds no FrmShow,
            // the delete above still runs and the name is simply removed from LeoMaster.
            for (r = 0; r < templateSaveTable.Rows.Count; r++)
            {
                // The stored screen height is the window height minus GlobalState.MaxLineLength
                // and the height of PageHostGrid, the same for every row.
                double height = this.ActualHeight - GlobalState.MaxLineLength - PageHostGrid.ActualHeight;

                // Doubles are written with the invariant culture so the decimal mark is always
                // ".", since a "," would split one value into two; whole numbers are added as they
                // stand, and text fields are quoted and escaped.
                query = "insert into UserTemplate(screenheight,screenwidth,package," +
                "templatename,row,rowheight," +
                "column,columnwidth,rowspan,columnspan ,setno,packageno," +
                "languagecode,optmain,optsub,optsubsub,extraoptions,Pagedesign"+
                ",DisplayFlag,ModifyDate,Research_Type)" +
                " values(" + Convert.ToString(height, CultureInfo.InvariantCulture) + "," + Convert.ToString(this.ActualWidth, CultureInfo.InvariantCulture) + "," + packageNumber +
                    ",'" + EscapeSqlText(templateSaveTable.Rows[r]["templatename"]) + "'," + templateSaveTable.Rows[r]["row"] + "," + Convert.ToString(templateSaveTable.Rows[r]["rowheight"], CultureInfo.InvariantCulture) +
                    "," + templateSaveTable.Rows[r]["column"] + "," + Convert.ToString(templateSaveTable.Rows[r]["columnwidth"], CultureInfo.InvariantCulture) + "," + templateSaveTable.Rows[r]["rowspan"] +
                    "," + templateSaveTable.Rows[r]["columnspan"] + ",'" + EscapeSqlText(templateSaveTable.Rows[r]["setno"]) + "'," + templateSaveTable.Rows[r]["packageno"] +
                    "," + templateSaveTable.Rows[r]["languagecode"] + "," + templateSaveTable.Rows[r]["optmain"] + "," + templateSaveTable.Rows[r]["optsub"] +
                    "," + templateSaveTable.Rows[r]["optsubsub"] + ",'" + EscapeSqlText(templateSaveTable.Rows[r]["extraoptions"]) + "','"
                    + EscapeSqlText(templateSaveTable.Rows[r]["PageDesign"]) + "'," + GlobalState.MinPrintFlag + ",'" + resultmsg + "','" + ResearchType + "')";

                // This insert fills 21 columns, while the LeoUser insert below fills 23, adding
                // RecordType and an empty NewName.
                DBModule.GetExecuteNonQuery(query, "LeoMaster", true);

                query = "insert into UserTemplate(screenheight,screenwidth,package," +
                   "templatename,row,rowheight," +
                   "column,columnwidth,rowspan,columnspan ,setno,packageno," +
                   "languagecode,optmain,optsub,optsubsub,extraoptions,Pagedesign" +
                   ",DisplayFlag,ModifyDate,Research_Type,RecordType,NewName)" +
                   " values(" + Convert.ToString(height, CultureInfo.InvariantCulture) + "," + Convert.ToString(this.ActualWidth, CultureInfo.InvariantCulture) + "," + packageNumber +
                       ",'" + EscapeSqlText(templateSaveTable.Rows[r]["templatename"]) + "'," + templateSaveTable.Rows[r]["row"] + "," + Convert.ToString(templateSaveTable.Rows[r]["rowheight"], CultureInfo.InvariantCulture) +
                       "," + templateSaveTable.Rows[r]["column"] + "," + Convert.ToString(templateSaveTable.Rows[r]["columnwidth"], CultureInfo.InvariantCulture) + "," + templateSaveTable.Rows[r]["rowspan"] +
                       "," + templateSaveTable.Rows[r]["columnspan"] + ",'" + EscapeSqlText(templateSaveTable.Rows[r]["setno"]) + "'," + templateSaveTable.Rows[r]["packageno"] +
                       "," + templateSaveTable.Rows[r]["languagecode"] + "," + templateSaveTable.Rows[r]["optmain"] + "," + templateSaveTable.Rows[r]["optsub"] +
                       "," + templateSaveTable.Rows[r]["optsubsub"] + ",'" + EscapeSqlText(templateSaveTable.Rows[r]["extraoptions"]) + "','"
                       + EscapeSqlText(templateSaveTable.Rows[r]["PageDesign"]) + "'," + GlobalState.MinPrintFlag + ",'" + resultmsg + "','" + ResearchType + "','" + varType + "','" + newName + "')";

                DBModule.GetExecuteNonQuery(query, "LeoUser", true, "LeoStar");
            }
        }
        /// <summary>
        /// Rebuilds ChartGrid2 from the template picked in DetailsSecondCombo. Package 17 is fixed
        /// here, unlike SaveTemplate3 which uses packageNumber.
        /// </summary>
        private void LoadTemplateGrid2()
        {
            try
            {
                // Any SaveTemplate3 that follows this load sends RecordType "Upd".
                acrd = false;

                string query = "";

                Mouse.OverrideCursor = Cursors.Wait;

                // With nothing selected, SelectedItem is null and the call throws; the catch below
                // shows the message and the cursor is still reset.
                string templateName = EscapeSqlText(LayoutControls.DetailsSecondCombo.SelectedItem.ToString());

                // The grid size is the highest start index plus the largest span at that index; a
                // highest row of 2 with a rowspan of 1 there gives 3 rows.
                query = "select max([row]),max([column]) from UserTemplate where templatename = '" +
                        templateName + "' and package=17";

                DataTable dt = new DataTable();

                dt = DBModule.GetDataTable(query, "LeoMaster", true);

                // If no rows match, MAX returns NULL, Convert.ToInt32 throws on DBNull, and the
                // catch reports it before the grid is cleared.
                int maxrow = Convert.ToInt32(dt.Rows[0][0]), maxcol = Convert.ToInt32(dt.Rows[0][1]), r, c;

                // Only spans of panels starting on the last row count, so a longer span that
                // starts on an earlier row does not enlarge the grid.
                query = "select max(rowspan) from UserTemplate where templatename = '" + templateName + "' and package=17" + " and row=" + maxrow + "";
                RowCount2 = maxrow + Convert.ToInt32(DBModule.GetExecuteScalar(query, "LeoMaster", true));
                query = "select max(columnspan) from UserTemplate where templatename = '" + templateName + "' and package=17" + " and [column]=" + maxcol + "";
                acxe = maxcol + Convert.ToInt32(DBModule.GetExecuteScalar(query, "LeoMaster", true));

                // New definitions have the default star size, so rows and columns share the space
                // equally unless something else sizes them.
                ClearGrid();

                for (r = 0; r < RowCount2; r++)
                {
                    RowDefinition rd1 = new RowDefinition();
                    ChartGrid2.RowDefinitions.Add(rd1);
                }

                for (c = 0; c < acxe; c++)
                {
                    ColumnDefinition cd1 = new ColumnDefinition();

                    ChartGrid2.ColumnDefinitions.Add(cd1);
                }

                // acrc is true only while LoadTemplate2 runs.
                acrc = true;

                LoadTemplate2();

                acrc = false;

                ResourceManager LS = GlobalState.GetLanguageResourceManager("English");
                // PackageStr is indexed by package code minus one, so package 3 reads
                // PackageStr[2], and TrimStart drops its leading spaces.
                string[] PackageStr = GlobalState.ExpandTemplateSegments(LS.GetString("DBPackageTypeNm"), ref LS);

                int y;

                for (y = 0; y < packageCodes.Length; y++)
                {
                    if (packageNumber == packageCodes[y])
                    {
                        // The header uses packageNumber, not the fixed 17 used in the queries,
                        // e.g. the package name followed by "/" and the template name.
                        CurrentTab.Header = PackageStr[packageCodes[y] - 1].TrimStart() + "/" + LayoutControls.DetailsSecondCombo.SelectedItem.ToString();
                        CurrentTab.Tag = packageNumber;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Outside the try block, so the wait cursor is cleared after an error as well.
            Mouse.OverrideCursor = null;
        }

        public void OnDirectorySelected()
        {
            // Raised around combo refills so that setting ItemsSource does not start another
            // selection pass.
            if (SuppressEvents)
                return;

            // In directory mode the combo lists data files; otherwise it lists subdirectories of
            // DirNo.
            if (IsDirectoryMode)
            {
                // Removes every backslash, so the item "\\Clients" becomes the file name
                // "Clients".
                DataFileName = LayoutControls.viewstyle1combo.SelectedItem.ToString().Replace("\\", "").Trim();
                ReadFile(DataFileName);

                // acwa was set by ReadFile to two backslashes plus the file name, the root of the
                // shown path.
                LayoutControls.FileSearchTextBox.Text = acwa;

                // Caret, scroll and selection all move to the end so the path stays visible and
                // typing carries on after it.
                LayoutControls.FileSearchTextBox.CaretIndex = LayoutControls.FileSearchTextBox.Text.Length;
                LayoutControls.FileSearchTextBox.ScrollToEnd();
                LayoutControls.FileSearchTextBox.Focus();
                LayoutControls.FileSearchTextBox.SelectionStart = LayoutControls.FileSearchTextBox.Text.Length;

                // The path restarts at the file root, and the stored names below are cleared for
                // the new file.
                CurrentPath = acwa;

                GlobalState.ServiceClient.SubGroupName = "";
                GlobalState.ServiceClient.EventName = "";
                GlobalState.ServiceClient.EventColumnName = "";
                GlobalState.ServiceClient.ColumnName = "";
                GlobalState.ServiceClient.GroupName = "";
            }
            else
            {
                string bandno = LayoutControls.viewstyle1combo.SelectedItem.ToString();

                // Only entries starting with a backslash are followed; any other item changes
                // nothing here, though the path is still published below.
                if (bandno.StartsWith("\\") == true)
                {
                    // LIKE treats '_' and '%' in the name as wildcards, so a name containing them
                    // can match a different row.
                    string query = "Select SubDirNo from LeoPalmData where DirNo=" + DirNo +
                        " and SubDirName like '" + EscapeSqlText(bandno) + "'";

                    DirNo = Convert.ToInt32(DBModule.GetExecuteScalar(query, "Data\\" + DataFileName, false));
                    LoadSubDirectories();
                    // Subdirectory names carry their leading backslash, so root "\\Clients" plus
                    // "\\North" gives "\\Clients\\North".
                    CurrentPath = CurrentPath + bandno;
                    LayoutControls.FileSearchTextBox.Text = CurrentPath;

                    LayoutControls.FileSearchTextBox.CaretIndex = LayoutControls.FileSearchTextBox.Text.Length;
                    LayoutControls.FileSearchTextBox.ScrollToEnd();
                    LayoutControls.FileSearchTextBox.Focus();
                    LayoutControls.FileSearchTextBox.SelectionStart = LayoutControls.FileSearchTextBox.Text.Length;

                    // Collects the DirNo chain from the root, e.g. "0,5,12" after two steps down.
                    SubDirNoList = SubDirNoList + "," + DirNo;
                }
            }

            GlobalState.ServiceClient.PathArray = SubDirNoList;
            GlobalState.ServiceClient.PathName = CurrentPath;

            // DataBaseName holds the open file name, so a change of file clears the saved view
            // settings once and remembers the new file in LanguageCode.
            if (GlobalState.ServiceClient.DataBaseName != GlobalState.ServiceClient.LastDataBaseName)
            {
                GlobalState.ServiceClient.EventColumnName = "";
                GlobalState.ServiceClient.EventName = "";
                GlobalState.ServiceClient.ColumnName = "";
                GlobalState.ServiceClient.GroupName = "";
                GlobalState.ServiceClient.SubGroupName = "";

                GlobalState.ServiceClient.LastDataBaseName = GlobalState.ServiceClient.DataBaseName;
            }

            // The column lists are rebuilt before ApplySettingsToView uses them.
            LoadColumnLists();
            ApplySettingsToView();
        }

        private void LoadColumnLists()
        {
            // The same column names are read twice, each time filtered by a different set of three
            // predicates, once for chart columns and once for event columns.
            string[] chartColumns = ChartDataBuilder.GetColumnNames(DataFileName, "LeoPalmData", "Columns")
                .Where(new Func<string, bool>(HasUnderscoreAtThirdC)).Where(new Func<string, bool>(IsNotPdCodeC))
                .Where(new Func<string, bool>(IsNotEventCodeB)).ToArray();

            string[] eventColumns = ChartDataBuilder.GetColumnNames(DataFileName, "LeoPalmData", "Columns")
                .Where(new Func<string, bool>(HasUnderscoreAtThirdD)).Where(new Func<string, bool>(IsNotPdCodeD))
                .Where(new Func<string, bool>(IsNotPackageCodeB)).ToArray();

            // Fixed entries from PlanetNames come first and the chart columns follow, so a combo index
            // lines up with ColumnNameList. The full names are stored there and the combo shows
            // only the text after the first underscore.
            string[] gchNoNameString = new string[chartColumns.Length + GlobalState.SqlCache.PlanetNames.Length];
            // Event arrays have one extra slot for "No Event" at index 0, so combo index i maps to
            // eventColumns[i - 1].
            string[] Eventtring = new string[eventColumns.Length + 1];

            GlobalState.ServiceClient.ColumnNameList = new string[chartColumns.Length + GlobalState.SqlCache.PlanetNames.Length];
            GlobalState.ServiceClient.EventColumnList = new string[eventColumns.Length + 1];

            int i;
            for (i = 0; i < GlobalState.SqlCache.PlanetNames.Length; i++)
            {
                GlobalState.ServiceClient.ColumnNameList[i] = GlobalState.SqlCache.PlanetNames[i];
                gchNoNameString[i] = GlobalState.SqlCache.PlanetNames[i];
            }
            for (i = 0; i < chartColumns.Length; i++)
            {
                GlobalState.ServiceClient.ColumnNameList[i + GlobalState.SqlCache.PlanetNames.Length] = chartColumns[i];
                // Shows the text after the first underscore, e.g. "ab_Name" becomes "Name"; a name
                // with no underscore is shown whole, since IndexOf returns -1.
                gchNoNameString[i + GlobalState.SqlCache.PlanetNames.Length] = chartColumns[i].Substring(chartColumns[i].IndexOf('_') + 1);
            }

            GlobalState.ServiceClient.EventColumnList[0] = "No Event";
            Eventtring[0] = "No Event";

            for (i = 0; i < eventColumns.Length; i++)
            {
                GlobalState.ServiceClient.EventColumnList[i + 1] = eventColumns[i];
                Eventtring[i + 1] = eventColumns[i].Substring(eventColumns[i].IndexOf('_') + 1);
            }

            // Setting ItemsSource to null first makes the combo reload even when the array is
            // reused.
            SuppressEvents = true;
            LayoutControls.AspectCombo.ItemsSource = null;
            LayoutControls.AspectCombo.ItemsSource = gchNoNameString;

            LayoutControls.HouseThirdCombo.ItemsSource = null;
            LayoutControls.HouseThirdCombo.ItemsSource = Eventtring;
            // Index 0 is the "No Event" entry.
            LayoutControls.HouseThirdCombo.SelectedIndex = 0;
            SuppressEvents = false;

            // Both labels show the row count of YogaTable, which LoadSubDirectories filled for the
            // current DirNo.
            LayoutControls.HouseSecondLabel.Content = LayoutControls.HouseFourthLabel.Content = GlobalState.ServiceClient.YogaTable.Rows.Count;

            // isUpdating is held while the twelve dependent combos are emptied.
            isUpdating = true;
            LayoutControls.AspectSecondCombo.ItemsSource = null;
            LayoutControls.AspectThirdCombo.ItemsSource = null;
            LayoutControls.AspectFourthCombo.ItemsSource = null;
            LayoutControls.AspectFifthCombo.ItemsSource = null;
            LayoutControls.AspectSixthCombo.ItemsSource = null;
            LayoutControls.AspectSeventhCombo.ItemsSource = null;
            LayoutControls.AspectEighthCombo.ItemsSource = null;
            LayoutControls.AspectNinthCombo.ItemsSource = null;
            LayoutControls.S12combo.ItemsSource = null;
            LayoutControls.S13combo.ItemsSource = null;
            LayoutControls.AspectTwelfthCombo.ItemsSource = null;
            LayoutControls.S15combo.ItemsSource = null;
            isUpdating = false;

            Label s1 = LayoutControls.S1Label;
            Label s2 = LayoutControls.AspectThirdLabel;
            Label s3 = LayoutControls.S3Label;
            Label s4 = LayoutControls.S4Label;
            Label s5 = LayoutControls.AspectNinthLabel;
            Label s6 = LayoutControls.AspectEleventhLabel;
            Label s7 = LayoutControls.S7Label;
            Label s8 = LayoutControls.AspectFifteenthLabel;
            Label s9 = LayoutControls.AspectSeventeenthLabel;
            Label s10 = LayoutControls.AspectNineteenthLabel;
            Label s11 = LayoutControls.S11Label;
            Label s12 = LayoutControls.AspectTwentyThirdLabel;
            Label s13 = LayoutControls.S13Label;

            // All thirteen count labels restart at "0" for the new column lists.
            string b = "0";
            s1.Content = s2.Content = s3.Content = s4.Content = s5.Content = s6.Content =
            s7.Content = s8.Content = s9.Content = s10.Content = s11.Content = s12.Content = s13.Content = b;
        }
        private void LoadDatabaseFiles2()
        {
            // Directory.GetFiles returns full paths for every .db file in the Data folder.
            string[] DBFiles = Directory.GetFiles(GlobalFunction.SetDBPath + "/Data", "*.db");

            DatabaseFiles.Clear();

            int i;
            for (i = 0; i < DBFiles.Length; i++)
            {
                string[] arybufr = DBFiles[i].Split('\\');

                // The last path part cut at its first dot gives the name, so "my.data.db" becomes
                // "my", shown with two leading backslashes that OnDirectorySelected later strips.
                DatabaseFiles.Add("\\\\" + arybufr[arybufr.Length - 1].Split('.')[0]);
            }
            DatabaseFiles.Sort();
            SuppressEvents = true;
            LayoutControls.viewstyle1combo.ItemsSource = null;
            LayoutControls.viewstyle1combo.ItemsSource = DatabaseFiles;
            LayoutControls.viewstyle1combo.SelectedItem = GlobalState.ServiceClient.DataBaseName;
            SuppressEvents = false;
            // The next selection is then handled as a file choice, starting from root DirNo 0.
            IsDirectoryMode = true;

            LayoutControls.FileSearchTextBox.Text = "*";
            CurrentPath = "";
            SubDirNoList = "0";
        }
        private void ReadFile(string strFileNm)
        {
            try
            {
                // DataFileName and DirNo must be set before LoadSubDirectories, which reads both;
                // DirNo 0 is the file's root.
                DataFileName = strFileNm; DirNo = 0;
                // OnDirectorySelected compares this with LastDataBaseName to decide whether the
                // saved view settings are cleared.
                GlobalState.ServiceClient.DataBaseName = DataFileName;

                LoadSubDirectories();
                acwa = "\\\\" + DataFileName;
                // From now on the combo holds subdirectories, so the next selection steps down by
                // DirNo.
                IsDirectoryMode = false;
                return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FileRead()");
            }
        }
        private void LoadSubDirectories()
        {
            try
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                // Created on first use and kept for later calls.
                if (calculator == null) calculator = new ChartDataBuilder();
                GlobalState.ServiceClient.YogaTable = new DataTable();
                // Builds the chart table for DirNo; HouseTable and DashaTable then receive the
                // same column names and types with no rows.
                GlobalState.ServiceClient.YogaTable = calculator.BuildChartTable(DirNo, DataFileName, 0);

                GlobalState.ServiceClient.HouseTable = new DataTable();
                GlobalState.ServiceClient.DashaTable = new DataTable();
                for (int i = 0; i < GlobalState.ServiceClient.YogaTable.Columns.Count; i++)
                {
                    GlobalState.ServiceClient.HouseTable.Columns.Add(new DataColumn(GlobalState.ServiceClient.YogaTable.Columns[i].ColumnName, GlobalState.ServiceClient.YogaTable.Columns[i].DataType));
                    GlobalState.ServiceClient.DashaTable.Columns.Add(new DataColumn(GlobalState.ServiceClient.YogaTable.Columns[i].ColumnName, GlobalState.ServiceClient.YogaTable.Columns[i].DataType));
                }
                string query = "";
                Mouse.OverrideCursor = null;

                ArrayList gNm2 = new ArrayList();
                // Subdirectories are rows whose DirNo equals the current one; only names starting
                // with a backslash are kept, so the combo lists child directories.
                query = "Select SubDirName from LeoPalmData where DirNo=" + DirNo + " order by SubDirName";
                DataTable dt2 = DBModule.GetDataTable(query, "Data\\" + DataFileName, false);
                for (int i = 0; i < dt2.Rows.Count; i++)
                {
                    if (dt2.Rows[i]["SubDirName"].ToString().StartsWith("\\") == true)
                    {
                        gNm2.Add(dt2.Rows[i]["SubDirName"]);
                    }
                }
                gNm2.Sort();
                // SuppressEvents keeps this refill from re-entering OnDirectorySelected.
                SuppressEvents = true;
                LayoutControls.viewstyle1combo.ItemsSource = null;
                LayoutControls.viewstyle1combo.ItemsSource = gNm2;
                SuppressEvents = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FileReadOnDirNo()");
            }
        }
    }
}
