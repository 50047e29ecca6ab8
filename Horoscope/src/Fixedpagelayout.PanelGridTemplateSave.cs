/*
 * Saves the panels laid out in HostGrid as a named template and rebuilds HostGrid from a saved
 * template. Saving first fills templateSaveTable, which CreateTemplateTable rebuilds, with one row
 * per FrmShow panel. Each row holds the panel's grid position, measured sizes, option numbers and
 * a comma-separated extraOptions string whose fields depend on the panel's package number, optMain
 * and optSub. Saving then deletes the stored rows for that name and package and inserts every
 * collected row into both LeoMaster and LeoUser. Loading reads the largest stored row and column
 * and their spans to size HostGrid, clears it, adds empty row and column definitions, and calls
 * LoadLayout with acrc set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DallaRa;
using Microsoft.Windows.Controls.Ribbon;

namespace Horoscope
{
    public sealed partial class Fixedpagelayout : Window
    {
        #region Template Save

        /// <summary>
        /// Works in three ordered stages: collect panel rows into templateSaveTable, delete the
        /// stored template, then insert. Collection finishes before the delete runs, so an
        /// exception while reading a panel leaves the stored template as it was.
        /// </summary>
        private void SaveTemplate()
        {
            // Research type written into every inserted row. It stays null unless a package 14
            // panel is seen during collection.
            string OptNewTModify = null;
            CreateTemplateTable();
            string OptTemplatedDesign = "";
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                // Compares exact runtime types, so only controls whose type is FrmShow itself are
                // saved. Other children, and any type derived from FrmShow, are skipped.
                if (HostGrid.Children[i].GetType() != typeof(FrmShow))
                    continue;
                var tmpPageDesign = (FrmShow)HostGrid.Children[i];
                GlobalState.DefaultFontSize = tmpPageDesign.SetFontSize;
                // Every panel writes the day button label, splitterThickness, the font size and its scroll flag
                // into PageDesign. The font size comes from the panel, and the shared default is
                // overwritten by each panel in turn, so the last FrmShow visited leaves its size
                // in GlobalState.
                OptTemplatedDesign = ((RibbonMenuButton)DaySplitButton).Label + "," + splitterThickness + "," + GlobalState.DefaultFontSize;
                OptTemplatedDesign = OptTemplatedDesign + "," + tmpPageDesign.FlagScroll;

                // Columns named here in lower case, such as row and rowheight, are defined as Row
                // and RowHeight in CreateTemplateTable. DataColumnCollection name lookup falls
                // back to a case-insensitive match, so both spellings reach the same column.
                var dr = templateSaveTable.NewRow();
                dr["templatename"] = TemplateNameBox.Text;
                dr["row"] = Grid.GetRow(tmpPageDesign);
                dr["column"] = Grid.GetColumn(tmpPageDesign);
                // Sizes come only from the definition at the panel's starting row and column. A
                // panel at row 0 with rowspan 2 stores the ActualHeight of row 0 alone, not rows 0
                // and 1 together. ActualHeight is the rendered size, so it is 0 before layout has
                // run.
                dr["rowheight"] = Convert.ToDouble(HostGrid.RowDefinitions[Convert.ToInt32(dr["row"])].ActualHeight);
                dr["columnwidth"] = Convert.ToDouble(HostGrid.ColumnDefinitions[Convert.ToInt32(dr["column"])].ActualWidth);
                dr["rowspan"] = Grid.GetRowSpan(tmpPageDesign);
                dr["columnspan"] = Grid.GetColumnSpan(tmpPageDesign);
                dr["SetNo"] = tmpPageDesign.lActiveSetNo.ToString();
                dr["PackageNo"] = tmpPageDesign.gPackageType;
                dr["LanguageCode"] = tmpPageDesign.LanguageCode;
                dr["optmain"] = tmpPageDesign.optMain;
                dr["optsub"] = tmpPageDesign.optSub;
                dr["optsubsub"] = tmpPageDesign.optSubSub;
                dr["PageDesign"] = OptTemplatedDesign;
                // extraOptions is a class field, not a local. Resetting it for each panel keeps
                // the previous panel's fields from carrying over. Any package and option
                // combination not matched below stores null.
                extraOptions = null;
                if (tmpPageDesign.gPackageType == 12)
                {
                    // Package 12 stores chart number and chart type for optMain 0, or for optMain
                    // 8 with optSub 5 to 7. optMain 0 appends two more fields.
                    if (tmpPageDesign.optMain == 0 || (tmpPageDesign.optMain == 8 && tmpPageDesign.optSub > 4 && tmpPageDesign.optSub < 8))
                    {
                        extraOptions = tmpPageDesign.lChartNo.ToString();
                        extraOptions = extraOptions + "," + tmpPageDesign.ChartType;
                        if (tmpPageDesign.optMain == 0)
                        {
                            // Third field: the graph mode for optSub below 2, otherwise 0.
                            extraOptions = tmpPageDesign.optSub < 2 ? extraOptions + "," + tmpPageDesign.GetGraphMode() : extraOptions + ",0";
                            // Fourth field: the chart index for optSub below 4 or equal to 25, 26,
                            // 28 or 29, otherwise 0. For example, optSub 1 gives
                            // chartNo,ChartType,mode,index, optSub 5 gives chartNo,ChartType,0,0,
                            // and optSub 26 gives chartNo,ChartType,0,index.
                            extraOptions = tmpPageDesign.optSub < 4 || tmpPageDesign.optSub == 25 || tmpPageDesign.optSub == 26 || tmpPageDesign.optSub == 28 || tmpPageDesign.optSub == 29
                                               ? extraOptions + "," + tmpPageDesign.GetChartIndex()
                                               : extraOptions + ",0";
                            // The shared ChartDesignTable is emptied only after GetGraphMode and
                            // GetChartIndex have been called for this panel. It is cleared again
                            // for each package 12 panel with optMain 0.
                            GlobalState.ChartDesignTable.Rows.Clear();
                        }
                    }
                    else if (tmpPageDesign.optMain == 1)
                    {
                        // Four-field form: DashaLevel, optSub, NextSet, settingType. The same
                        // order recurs under packages 3, 4, 5 and 6.
                        extraOptions = tmpPageDesign.DashaLevel.ToString();
                        extraOptions = extraOptions + "," + tmpPageDesign.optSub;
                        extraOptions = extraOptions + "," + tmpPageDesign.NextSet;
                        extraOptions = extraOptions + "," + tmpPageDesign.settingType;
                    }
                }
                else if (tmpPageDesign.gPackageType == 1)
                {
                    // Package 1 picks its fields by optMain. A value with no case here, such as 0,
                    // leaves extraOptions null.
                    switch (tmpPageDesign.optMain)
                    {
                        case 8:
                            if (tmpPageDesign.optSub > 4 && tmpPageDesign.optSub < 8)
                            {
                                extraOptions = tmpPageDesign.lChartNo.ToString();
                                extraOptions = extraOptions + "," + tmpPageDesign.ChartType;
                            }
                            break;
                        case 9:
                            // Unlike case 8, there is no upper bound here: any optSub above 4
                            // stores the chart pair.
                            if (tmpPageDesign.optSub > 4)
                            {
                                extraOptions = tmpPageDesign.lChartNo.ToString();
                                extraOptions = extraOptions + "," + tmpPageDesign.ChartType;
                            }
                            break;
                        case 6:
                            // Two fields: the graph display flag, then GraphIndex.
                            extraOptions = tmpPageDesign.SetGraphDisplayFlag.ToString();
                            extraOptions = extraOptions + "," + tmpPageDesign.GraphIndex;
                            break;
                        case 7:
                            extraOptions = tmpPageDesign.TableChartGraphCounter.ToString();
                            // The Ashtakavarga boolean is written as 1 or 0, not as True or False,
                            // so case 7 always yields four fields, such as counter,1,type,flag.
                            extraOptions += tmpPageDesign.LocalActiveSet.OptAshtakVarga ? ",1" : ",0";
                            extraOptions = extraOptions + "," + tmpPageDesign.LocalActiveSet.OptAstPaddhatiType;
                            extraOptions = extraOptions + "," + tmpPageDesign.SetGraphDisplayFlag;
                            break;
                        case 14:
                            extraOptions = tmpPageDesign.lGraphCategory.ToString();
                            extraOptions = extraOptions + "," + tmpPageDesign.lAstroGraphType;
                            extraOptions = extraOptions + "," + tmpPageDesign.LineBarGraphType;
                            // The fourth field is the birth date in the text form produced by
                            // DateToStr.
                            extraOptions = extraOptions + "," + tmpPageDesign.BirthDate.DateToStr();
                            break;
                        case 13:
                            extraOptions = tmpPageDesign.TransitHseOption.ToString();
                            break;
                    }
                }
                else if (tmpPageDesign.gPackageType == 2)
                {
                    // Package 2 stores only the graph display flag, and only for optMain 4 with
                    // optSub 0.
                    if (tmpPageDesign.optMain == 4 && tmpPageDesign.optSub == 0)
                    {
                        extraOptions = tmpPageDesign.SetGraphDisplayFlag.ToString();
                    }
                    // For every package 2 panel, whatever its optMain, the two button captions
                    // joined by a comma replace the lActiveSetNo value stored in SetNo above.
                    dr["SetNo"] = tmpPageDesign.Native1Button.Content.ToString() + "," + tmpPageDesign.CloseButton.Content.ToString();
                }
                else if (tmpPageDesign.gPackageType == 3)
                {
                    // Package 3: optMain 6 takes the four-field form and optMain 0 the chart pair.
                    switch (tmpPageDesign.optMain)
                    {
                        case 6:
                            extraOptions = tmpPageDesign.DashaLevel.ToString();
                            extraOptions = extraOptions + "," + tmpPageDesign.optSub;
                            extraOptions = extraOptions + "," + tmpPageDesign.NextSet;
                            extraOptions = extraOptions + "," + tmpPageDesign.settingType;
                            break;

                        case 0:
                            extraOptions = tmpPageDesign.lChartNo.ToString();
                            extraOptions = extraOptions + "," + tmpPageDesign.ChartType;
                            break;
                    }
                }
                else if (tmpPageDesign.gPackageType == 4)
                {
                    // Package 4: optMain 4 takes the four-field form and optMain 3 the chart pair.
                    switch (tmpPageDesign.optMain)
                    {
                        case 4:
                            extraOptions = tmpPageDesign.DashaLevel.ToString();
                            extraOptions = extraOptions + "," + tmpPageDesign.optSub;
                            extraOptions = extraOptions + "," + tmpPageDesign.NextSet;
                            extraOptions = extraOptions + "," + tmpPageDesign.settingType;
                            break;

                        case 3:
                            extraOptions = tmpPageDesign.lChartNo.ToString();
                            extraOptions = extraOptions + "," + tmpPageDesign.ChartType;
                            break;
                    }
                }
                else if (tmpPageDesign.gPackageType == 6)
                {
                    switch (tmpPageDesign.optMain)
                    {
                        case 11:
                            extraOptions = tmpPageDesign.DashaLevel.ToString();
                            extraOptions = extraOptions + "," + tmpPageDesign.optSub;
                            extraOptions = extraOptions + "," + tmpPageDesign.NextSet;
                            extraOptions = extraOptions + "," + tmpPageDesign.settingType;
                            break;

                        default:
                            // Any optMain from 5 to 8 stores the chart pair. Every other value
                            // except 11 stores nothing.
                            if (tmpPageDesign.optMain > 4 && tmpPageDesign.optMain < 9)
                            {
                                extraOptions = tmpPageDesign.lChartNo.ToString();
                                extraOptions = extraOptions + "," + tmpPageDesign.ChartType;
                            }
                            break;
                    }
                }
                else if (tmpPageDesign.gPackageType == 5)
                {
                    switch (tmpPageDesign.optMain)
                    {
                        case 0:
                            // Within optMain 0, optSub 11 takes the four-field form, optSub below
                            // 4 takes the chart pair, and any other optSub stores nothing.
                            if (tmpPageDesign.optSub == 11)
                            {
                                extraOptions = tmpPageDesign.DashaLevel.ToString();
                                extraOptions = extraOptions + "," + tmpPageDesign.optSub;
                                extraOptions = extraOptions + "," + tmpPageDesign.NextSet;
                                extraOptions = extraOptions + "," + tmpPageDesign.settingType;
                            }
                            else if (tmpPageDesign.optSub < 4)
                            {
                                extraOptions = tmpPageDesign.lChartNo.ToString();
                                extraOptions = extraOptions + "," + tmpPageDesign.ChartType;
                            }
                            break;
                        case 3:
                            // optSub 5 takes the four-field form. optSub 3, 4 or 7 takes the chart
                            // pair.
                            if (tmpPageDesign.optSub == 5)
                            {
                                extraOptions = tmpPageDesign.DashaLevel.ToString();
                                extraOptions = extraOptions + "," + tmpPageDesign.optSub;
                                extraOptions = extraOptions + "," + tmpPageDesign.NextSet;
                                extraOptions = extraOptions + "," + tmpPageDesign.settingType;
                            }
                            else if (tmpPageDesign.optSub == 3 || tmpPageDesign.optSub == 4 || tmpPageDesign.optSub == 7)
                            {
                                extraOptions = tmpPageDesign.lChartNo.ToString();
                                extraOptions = extraOptions + "," + tmpPageDesign.ChartType;
                            }
                            break;
                    }
                }
                else if (tmpPageDesign.gPackageType == 8)
                {
                    if (tmpPageDesign.optMain == 7)
                    {
                        // Festival text first, then optSub as the last field.
                        extraOptions = tmpPageDesign.PanchangFestivalStr;
                        extraOptions = extraOptions + "," + tmpPageDesign.optSub;
                    }
                }
                else if (tmpPageDesign.gPackageType == 13)
                {
                    // Chart pair for optMain 0 with optSub 1 or 2, for any optMain 2, or for
                    // optMain 3 with optSub 1.
                    if ((tmpPageDesign.optMain == 0 && tmpPageDesign.optSub > 0 && tmpPageDesign.optSub < 3) || tmpPageDesign.optMain == 2 || (tmpPageDesign.optMain == 3 && tmpPageDesign.optSub == 1))
                    {
                        extraOptions = tmpPageDesign.lChartNo.ToString();
                        extraOptions = extraOptions + "," + tmpPageDesign.ChartType;
                    }
                }
                else if (tmpPageDesign.gPackageType == 14)
                {
                    // One field, optsubsubsubPlanet, for optMain 18 or 19, for optMain 14 with
                    // optSub 0 or 16, or for optMain 0 with optSub 7 to 20.
                    if (tmpPageDesign.optMain == 18 || tmpPageDesign.optMain == 19 || (tmpPageDesign.optMain == 14 && (tmpPageDesign.optSub == 0 || tmpPageDesign.optSub == 16)) || (tmpPageDesign.optMain == 0 && tmpPageDesign.optSub > 6 && tmpPageDesign.optSub < 21))
                    {
                        extraOptions = tmpPageDesign.optsubsubsubPlanet.ToString();
                    }
                }
                else if (tmpPageDesign.gPackageType == 11)
                {
                    // Package 11 always stores SetDetailIndex, whatever optMain is.
                    extraOptions = tmpPageDesign.PCnt.SetDetailIndex.ToString();
                }

                dr["ExtraOptions"] = extraOptions;
                // Rows are added in HostGrid child order, and the inserts below follow the same
                // order.
                templateSaveTable.Rows.Add(dr);

                if (tmpPageDesign.gPackageType == 14)
                {
                    // Read after the row is added. The combo's selection is used as Research_Type
                    // for every row of the template, including rows of panels from other packages.
                    OptNewTModify = researchControl.FirstComboBox.SelectedItem.ToString();
                }
            }

            string strSQL;
            // Saving replaces the template: any earlier rows with this name and package are
            // deleted from LeoMaster first. The name is matched exactly. Nothing is deleted from the LeoUser
            // copy.
            strSQL = "delete from UserTemplate where templatename = '" + EscapeSql(TemplateNameBox.Text) + "' and package=" + packageNumber;

            // Runs before any insert. A name not yet stored matches no rows, so nothing is
            // deleted.
            DBModule.GetExecuteNonQuery(strSQL, "LeoMaster", true);

            DBModule.CreateTable("UserTemplate");
            // RecordType goes only into the LeoUser copy. It is Add by default and Upd when acrd
            // is false. LoadTemplateGrid sets acrd to false, so saving after a load records Upd
            // unless acrd has been set true again in between.
            string RecordType = "Add";
            string ModifyDate = "";
            string CreateDate = "";
            if (!acrd)
            {
                RecordType = "Upd";
            }

            // The current local clock is read field by field into DtType and TmType.
            DtType ThisDt = new DtType();
            TmType ThisTm = new TmType();
            ThisDt.Day = Convert.ToByte(DateTime.Now.Day);
            ThisDt.Month = Convert.ToByte(DateTime.Now.Month);
            ThisDt.Year = Convert.ToInt16(DateTime.Now.Year);
            ThisTm.Hour = Convert.ToByte(DateTime.Now.Hour);
            ThisTm.Minute = Convert.ToByte(DateTime.Now.Minute);
            ThisTm.Second = Convert.ToByte(DateTime.Now.Second);
            // Year, month and day are joined with slashes and no zero padding, so month 3 and day
            // 7 appear as 3 and 7, not 03 and 07. A space and TimeToStrFull follow. Every row of
            // this save gets the same text.
            CreateDate = ThisDt.Year + "/" + ThisDt.Month + "/" + ThisDt.Day + " " + ThisTm.TimeToStrFull();

            // Each panel row is written twice. The first copy goes to LeoMaster, which loading
            // reads. The second goes to LeoUser with RecordType and an always-empty NewName, taken
            // from ModifyDate. Sizes are written with the invariant culture, so a decimal comma
            // never enters the statement.
            for (int i = 0; i < templateSaveTable.Rows.Count; i++)
            {
                // The saved screen height leaves out GlobalState.MaxLineLength and the height of
                // PageHostGrid, so it is the height left for the grid rather than the window height.
                var screenHeight = ActualHeight - GlobalState.MaxLineLength - PageHostGrid.ActualHeight;
                // Numbers are concatenated without quotes. templatename, setno, extraoptions,
                // PageDesign and Research_Type go through EscapeSql inside single quotes.
                // DisplayFlag takes GlobalState.MinPrintFlag, CreateDate fills the ModifyDate
                // column, and screenwidth is the window's ActualWidth.
                strSQL = "insert into UserTemplate" +
                         "(screenheight,screenwidth,package,templatename,row,rowheight,column,columnwidth,rowspan,columnspan,setno,packageno,languagecode,optmain," +
                         "optsub,optsubsub,extraoptions,Pagedesign,DisplayFlag,ModifyDate,Research_Type) values(" +

                         Convert.ToString(screenHeight, CultureInfo.InvariantCulture) + "," + Convert.ToString(ActualWidth, CultureInfo.InvariantCulture) + "," + packageNumber + ",'" + EscapeSql(templateSaveTable.Rows[i]["templatename"]) + "'," + templateSaveTable.Rows[i]["row"] + "," +
                         Convert.ToString(templateSaveTable.Rows[i]["rowheight"], CultureInfo.InvariantCulture) + "," + templateSaveTable.Rows[i]["column"] + "," + Convert.ToString(templateSaveTable.Rows[i]["columnwidth"], CultureInfo.InvariantCulture) + "," + templateSaveTable.Rows[i]["rowspan"] + "," +
                         templateSaveTable.Rows[i]["columnspan"] + ",'" + EscapeSql(templateSaveTable.Rows[i]["setno"]) + "'," + templateSaveTable.Rows[i]["packageno"] + "," + templateSaveTable.Rows[i]["languagecode"] + "," +
                         templateSaveTable.Rows[i]["optmain"] + "," + templateSaveTable.Rows[i]["optsub"] + "," + templateSaveTable.Rows[i]["optsubsub"] + ",'" + EscapeSql(templateSaveTable.Rows[i]["extraoptions"]) +
                         "','" + EscapeSql(templateSaveTable.Rows[i]["PageDesign"]) + "'," + GlobalState.MinPrintFlag + ",'" + CreateDate + "','" + EscapeSql(OptNewTModify) + "')";
                DBModule.GetExecuteNonQuery(strSQL, "LeoMaster", true);

                // Same values as the LeoMaster statement, plus RecordType and NewName. A change to
                // the column list or values above has to be repeated here.
                strSQL = "insert into UserTemplate" +
                         "(screenheight,screenwidth,package,templatename,row,rowheight,column,columnwidth,rowspan,columnspan,setno,packageno,languagecode,optmain," +
                         "optsub,optsubsub,extraoptions,Pagedesign,DisplayFlag,ModifyDate,Research_Type,RecordType,NewName) values(" +

                         Convert.ToString(screenHeight, CultureInfo.InvariantCulture) + "," + Convert.ToString(ActualWidth, CultureInfo.InvariantCulture) + "," + packageNumber + ",'" + EscapeSql(templateSaveTable.Rows[i]["templatename"]) + "'," + templateSaveTable.Rows[i]["row"] + "," +
                         Convert.ToString(templateSaveTable.Rows[i]["rowheight"], CultureInfo.InvariantCulture) + "," + templateSaveTable.Rows[i]["column"] + "," + Convert.ToString(templateSaveTable.Rows[i]["columnwidth"], CultureInfo.InvariantCulture) + "," + templateSaveTable.Rows[i]["rowspan"] + "," +
                         templateSaveTable.Rows[i]["columnspan"] + ",'" + EscapeSql(templateSaveTable.Rows[i]["setno"]) + "'," + templateSaveTable.Rows[i]["packageno"] + "," + templateSaveTable.Rows[i]["languagecode"] + "," +
                         templateSaveTable.Rows[i]["optmain"] + "," + templateSaveTable.Rows[i]["optsub"] + "," + templateSaveTable.Rows[i]["optsubsub"] + ",'" + EscapeSql(templateSaveTable.Rows[i]["extraoptions"]) + "','" +
                         EscapeSql(templateSaveTable.Rows[i]["PageDesign"]) + "'," + GlobalState.MinPrintFlag + ",'" + CreateDate + "','" + EscapeSql(OptNewTModify) + "','" + RecordType + "','" + ModifyDate + "')";
                DBModule.GetExecuteNonQuery(strSQL, "LeoUser", true, "LeoStar");
            }
        }

        #endregion Template Save

        #region Other Function

        /// <summary>
        /// Replaces templateSaveTable with a new, empty table on each save, so rows from an earlier
        /// save are dropped. Rows are read by column name, so the order of these fifteen columns is
        /// not relied on. The byte-typed columns cannot hold values outside 0 to 255.
        /// </summary>
        private void CreateTemplateTable()
        {
            templateSaveTable = new DataTable();
            var col = templateSaveTable.Columns;
            var p = new DataColumn[15];
            p[0] = new DataColumn("templatename", typeof(string));
            p[1] = new DataColumn("rowspan", typeof(int));
            p[2] = new DataColumn("Row", typeof(int));
            p[3] = new DataColumn("RowHeight", typeof(double));
            p[4] = new DataColumn("Column", typeof(int));
            p[5] = new DataColumn("ColumnWidth", typeof(double));
            p[6] = new DataColumn("ColumnSpan", typeof(int));
            p[7] = new DataColumn("SetNo", typeof(string));
            p[8] = new DataColumn("PackageNo", typeof(byte));
            p[9] = new DataColumn("LanguageCode", typeof(byte));
            p[10] = new DataColumn("OptMain", typeof(byte));
            p[11] = new DataColumn("OptSub", typeof(byte));
            p[12] = new DataColumn("OptSubSub", typeof(byte));
            p[13] = new DataColumn("ExtraOptions", typeof(string));
            p[14] = new DataColumn("PageDesign", typeof(string));
            col.AddRange(p);
        }

        /// <summary>
        /// Rebuilds HostGrid from the template selected in TemplateComboBox for the current
        /// packageNumber. Any exception stops the load and shows its message. This includes a null
        /// selection, or a template with no rows, where max returns null and the integer conversion
        /// fails. Steps already done, such as ClearContent, stay done, and the wait cursor is reset
        /// afterwards.
        /// </summary>
        private void LoadTemplateGrid()
        {
            try
            {
                // With acrd false, a later SaveTemplate writes RecordType Upd.
                acrd = false;
                Mouse.OverrideCursor = Cursors.Wait;
                string strSQL;
                strSQL = "select max([row]),max([column]) from UserTemplate where templatename = '" + EscapeSql(TemplateComboBox.SelectedItem.ToString()) + "' and package=" + packageNumber;
                DataTable LoadTemplateTable = DBModule.GetDataTable(strSQL, "LeoMaster", true);
                // The largest stored row and column are start indexes, not counts.
                int LocalCurrenRow = Convert.ToInt32(LoadTemplateTable.Rows[0][0]);
                int LocalCurrenColumn = Convert.ToInt32(LoadTemplateTable.Rows[0][1]);

                strSQL = "select max(rowspan) from UserTemplate where templatename = '" + EscapeSql(TemplateComboBox.SelectedItem.ToString()) + "' and package=" + packageNumber + " and row=" + LocalCurrenRow;
                // Grid height in rows is the last start row plus the largest rowspan among panels
                // whose row equals that maximum. Example: panels at rows 0 and 2, where the row 2
                // panel spans 2, give max row 2 and gridRowCount 2 + 2 = 4.
                gridRowCount = LocalCurrenRow + Convert.ToInt32(DBModule.GetExecuteScalar(strSQL, "LeoMaster", true));
                strSQL = "select max(columnspan) from UserTemplate where templatename = '" + EscapeSql(TemplateComboBox.SelectedItem.ToString()) + "' and package=" + packageNumber + " and [column]=" + LocalCurrenColumn;
                // Columns follow the same rule, using the largest columnspan among panels starting
                // in the largest stored column.
                gridColumnCount = LocalCurrenColumn + Convert.ToInt32(DBModule.GetExecuteScalar(strSQL, "LeoMaster", true));

                // The grid is cleared only after both counts are known, so a failing query leaves
                // the current layout on screen.
                ClearContent();

                // New definitions keep WPF's default star sizing, so rows and columns share the
                // space equally. The stored rowheight and columnwidth are not applied here.
                for (int TDynamicControlsCount = 0; TDynamicControlsCount < gridRowCount; TDynamicControlsCount++)
                {
                    var ThisRowDefinition = new RowDefinition();
                    HostGrid.RowDefinitions.Add(ThisRowDefinition);
                }

                for (int TDynamicControlsColumnCounter = 0; TDynamicControlsColumnCounter < gridColumnCount; TDynamicControlsColumnCounter++)
                {

                    var ThisColumnDefinition = new ColumnDefinition();
                    HostGrid.ColumnDefinitions.Add(ThisColumnDefinition);
                }
                // acrc is set true before LoadLayout and set back to false after it returns.
                acrc = true;
                LoadLayout();
                acrc = false;
                var ResourceManager = GlobalState.GetLanguageResourceManager("English");
                // Package names are always read from the English resources. The array is indexed
                // by package code minus 1, so code 1 uses element 0.
                string[] DBPackageTypeName = GlobalState.ExpandTemplateSegments(ResourceManager.GetString("DBPackageTypeNm"), ref ResourceManager);
                // The tab header becomes "package name/template name" and is tagged with the
                // package. It is only set when packageNumber appears in packageCodes. Otherwise the header keeps
                // its previous text.
                for (int i = 0; i < packageCodes.Length; i++)
                {
                    if (packageNumber == packageCodes[i])
                    {
                        // Leading spaces are trimmed from the package name before it is joined to
                        // the template name.
                        acun.Header = DBPackageTypeName[packageCodes[i] - 1].TrimStart() + "/" + TemplateComboBox.SelectedItem.ToString();
                        acun.Tag = packageNumber;
                    }
                }

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            Mouse.OverrideCursor = null;
        }

        #endregion Other Function
    }
}
