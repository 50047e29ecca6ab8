/*
 * Coordinates the chart panels (FrmShow children) in the current tab's grid, loads the saved
 * research configuration into GlobalState.SqlCache and the UC1 controls, and manages the page
 * tabs. ChartGrid is shared state that points at the selected tab's content grid. AddPageTab and
 * OpenPageTab reassign it, and the loops in ApplySetChange, RefreshChartViews, RedrawGraphs and
 * SyncSetsAcrossTabs walk whichever grid it holds at the time. Those loops raise the static
 * FrmShow.OuterCall before touching the panels and lower it afterwards. ChartStateTable maps each
 * tab's counter to a flag, and OpenPageTab uses it to decide whether to reapply the color scheme
 * and chart settings.
 */
using System;
using System.Data;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Passes a male/female set selection to every FrmShow in ChartGrid. A matching-package
        /// panel (gPackageType 2 with optMain above 3) has whichever of its own male or female set
        /// equals the given number written back, with male taking priority. It is then refreshed
        /// through CallAfterMatchingSetChanged. Every other panel has its active set rewritten when
        /// it equals either number and is refreshed through CallAfterSetChange.
        /// </summary>
        public void ApplySetChange(byte bytCurrentMaleSetNo, byte bytCurrentFemaleSetNo)
        {
            byte CurrentSet;
            byte SelectedSet;
            byte Multipackage;
            byte SelMaleSetno;


            // Set per panel, so a male match on one panel never suppresses the female check on the
            // next.
            bool blnMClicked = false;
            FrmShow.OuterCall = true;

            for (int intListCount = 0; intListCount < ChartGrid.Children.Count; intListCount++)
            {
                if (ChartGrid.Children[intListCount].GetType() == typeof(FrmShow))
                {
                    blnMClicked = false;
                    CurrentSet = ((FrmShow)ChartGrid.Children[intListCount]).SetCurrentActiveSetNo;
                    SelMaleSetno = ((FrmShow)ChartGrid.Children[intListCount]).optMain;
                    Multipackage = ((FrmShow)ChartGrid.Children[intListCount]).gPackageType;

                    ((FrmShow)ChartGrid.Children[intListCount]).Native1Button.ContextMenu = cnWindow;
                    ((FrmShow)ChartGrid.Children[intListCount]).CloseButton.ContextMenu = cnWindow;

                    // Only matching panels whose optMain exceeds 3 take the male/female route. A
                    // matching panel with optMain 3 or less falls through to the single-set path
                    // below.
                    if (Multipackage == 2)
                    {
                        if (SelMaleSetno > 3)
                        {
                            SelectedSet = ((FrmShow)ChartGrid.Children[intListCount]).SetMaleSetNo;
                            // The number written is the one just read, so the property receives
                            // its current value again. For example, with bytCurrentMaleSetNo 3 and
                            // SetMaleSetNo 3, the male set is rewritten as 3 and the female check
                            // is skipped.
                            if (bytCurrentMaleSetNo == SelectedSet)
                            {
                                ((FrmShow)ChartGrid.Children[intListCount]).SetMaleSetNo = bytCurrentMaleSetNo;
                                blnMClicked = true;
                            }
                            SelectedSet = ((FrmShow)ChartGrid.Children[intListCount]).SetFemaleSetNo;
                            if (bytCurrentFemaleSetNo == SelectedSet && !blnMClicked)
                            {
                                ((FrmShow)ChartGrid.Children[intListCount]).SetFemaleSetNo = bytCurrentFemaleSetNo;
                            }
                            ((FrmShow)ChartGrid.Children[intListCount]).CallAfterMatchingSetChanged();
                            // Skips the single-set update so a matching panel is refreshed only
                            // once.
                            continue;
                        }
                    }

                    // When the active set equals neither number, it is left unchanged, but the
                    // panel is still refreshed with settingType 1 and NextSet 0.
                    if (bytCurrentMaleSetNo == CurrentSet)
                    {
                        ((FrmShow)ChartGrid.Children[intListCount]).SetCurrentActiveSetNo = bytCurrentMaleSetNo;
                    }
                    else if (bytCurrentFemaleSetNo == CurrentSet)
                    {
                        ((FrmShow)ChartGrid.Children[intListCount]).SetCurrentActiveSetNo = bytCurrentFemaleSetNo;
                    }
                    ((FrmShow)ChartGrid.Children[intListCount]).settingType = 1;
                    ((FrmShow)ChartGrid.Children[intListCount]).NextSet = 0;
                    ((FrmShow)ChartGrid.Children[intListCount]).CallAfterSetChange();

                }
            }

            FrmShow.OuterCall = false;

        }
        /// <summary>
        /// Only the first row of ResearchData is used, and nothing happens when the table is empty.
        /// TryResolveDbName can rewrite DefaultDBName by reference. When it succeeds, the stored
        /// column, group, event and path fields are taken. Otherwise the code falls back to "All"
        /// defaults and a path built from the database name. The method then fills the search
        /// fields, parses colors, sets the browse path and load limit, and rebuilds the selection
        /// lists in that order.
        /// </summary>
        void LoadResearchData()
        {
            string sqlStr = "select * from ResearchData";

            DataTable dt = new DataTable();
            dt = DBModule.GetDataTable(sqlStr, "LeoMaster", true);
            if (dt.Rows.Count > 0)
            {

                GlobalState.SqlCache.DefaultDBName = dt.Rows[0]["DataBaseName"].ToString();


                if (TryResolveDbName(ref GlobalState.SqlCache.DefaultDBName))
                {
                    GlobalState.SqlCache.DefaultColumnName = dt.Rows[0]["ColumnName"].ToString();
                    GlobalState.SqlCache.DefaultGroupName = dt.Rows[0]["GroupName"].ToString();
                    GlobalState.SqlCache.DefaultSubGroupName = dt.Rows[0]["SubGroupName"].ToString();
                    GlobalState.SqlCache.DefaultEventName = dt.Rows[0]["EventName"].ToString();
                    GlobalState.SqlCache.DefaultEventColumnName = dt.Rows[0]["EventColumnName"].ToString();
                    GlobalState.SqlCache.LagnaRashiFilter = dt.Rows[0]["LagnaRashiFilter"].ToString();
                    GlobalState.SqlCache.DefaultDasaName = dt.Rows[0]["Dasha_House_Rasi"].ToString();
                    GlobalState.SqlCache.PathName = dt.Rows[0]["PathName"].ToString();
                    GlobalState.SqlCache.PathArray = dt.Rows[0]["PathArray"].ToString();
                }
                else
                {
                    // Fallback path: the stored filter and dasha strings are still read from the
                    // row, so FillResearchFields always has the row's dasha value.
                    GlobalState.SqlCache.DefaultColumnName = "All";
                    GlobalState.SqlCache.DefaultGroupName = "All";
                    GlobalState.SqlCache.DefaultSubGroupName = "";
                    GlobalState.SqlCache.DefaultEventName = "";
                    GlobalState.SqlCache.DefaultEventColumnName = "";
                    // The path becomes two backslashes followed by the database name. PathArray
                    // "0" later yields a LoadLimit of 0.
                    GlobalState.SqlCache.PathName = "\\\\" + GlobalState.SqlCache.DefaultDBName;
                    GlobalState.SqlCache.PathArray = "0";
                    GlobalState.SqlCache.LagnaRashiFilter = dt.Rows[0]["LagnaRashiFilter"].ToString();
                    GlobalState.SqlCache.DefaultDasaName = dt.Rows[0]["Dasha_House_Rasi"].ToString();
                }

                // Copied after TryResolveDbName, so msDataBaseName holds the resolved name.
                GlobalState.SqlCache.msDataBaseName = GlobalState.SqlCache.DefaultDBName;

                FillResearchFields();

                // SubGroupColors holds '#'-separated entries of decimal "r,g,b". For example,
                // "255,0,0#0,128,0" produces two colors, red then green. An entry that is empty,
                // has fewer than three parts, or has a value above 255 makes Convert.ToByte or the
                // indexing throw.
                string dblGrpColors = dt.Rows[0]["SubGroupColors"].ToString();

                string[] dblGrpColorValues = dblGrpColors.Split('#');
                // The array is sized from the stored entry count and replaces any previous colors.
                GlobalState.SqlCache.GrpColor = new System.Windows.Media.Color[dblGrpColorValues.Length];
                for (int intCount = 0; intCount < dblGrpColorValues.Length; intCount++)
                {
                    string strColors = dblGrpColorValues[intCount];
                    string[] strIndividualCode = strColors.Split(',');
                    GlobalState.SqlCache.GrpColor[intCount] = System.Windows.Media.Color.FromRgb(Convert.ToByte(strIndividualCode[0]), Convert.ToByte(strIndividualCode[1]),
                      Convert.ToByte(strIndividualCode[2]));
                }
                // ApplyColorBrushes reads indexes 0 to 11, so the stored string needs at least
                // twelve entries.
                ApplyColorBrushes();
                chartKey = GlobalState.SqlCache.DefaultDBName;
                currentPath = GlobalState.SqlCache.PathName;
                currentPathArray = GlobalState.SqlCache.PathArray;
                // LoadLimit is the last comma-separated item of PathArray. For example, "0,5,12"
                // gives 12. A non-numeric last item makes Convert.ToInt32 throw.
                string[] strArrayList = currentPathArray.Split(new string[] { "," }, StringSplitOptions.None);
                LoadLimit = Convert.ToInt32(strArrayList[strArrayList.Length - 1]);
                // This only affects browseMode while LoadDirNoData runs. It is forced to false
                // afterwards in every case.
                if (LoadLimit > 0)
                {
                    browseMode = false;

                }
                LoadDirNoData();
                browseMode = false;
                // Shows the path with the caret and scroll at its end, so the tail of a long path
                // stays visible.
                UC1.PageNumberTextBox.Text = currentPath;
                UC1.PageNumberTextBox.CaretIndex = UC1.PageNumberTextBox.Text.Length;
                UC1.PageNumberTextBox.ScrollToEnd();
                UC1.PageNumberTextBox.Focus();
                UC1.PageNumberTextBox.SelectionStart = UC1.PageNumberTextBox.Text.Length;
                RebuildColumnLists();
                // An empty group name, possible after the resolved branch, is reset to "All"/"All"
                // and the first state entry is selected.
                if (GlobalState.SqlCache.DefaultGroupName == "")
                {
                    GlobalState.SqlCache.DefaultGroupName = "All";
                    GlobalState.SqlCache.DefaultSubGroupName = "All";
                    UC1.StateComboBox.SelectedIndex = 0;
                }
                ApplySelections();
                UpdateSelection();
            }
        }
        /// <summary>
        /// DefaultDasaName is '#'-separated. Part 0 is a 0/1 flag for the first checkbox. Parts 1
        /// to 10 are "a,b" pairs filling SearchValue01 to SearchValue20 in order. Part 11 is the
        /// second flag, and part 12 is the third flag, read only when there are exactly 13 parts.
        /// For example, "1#a,b#…#s,t#0#1" checks the first box, fills twenty values, leaves the
        /// second box unchecked and checks the third.
        /// </summary>
        void FillResearchFields()
        {
            string[] strTotalDasa;
            string stravath = GlobalState.SqlCache.DefaultDasaName;
            strTotalDasa = stravath.Split('#');


            // IsLocked is held true while every control is cleared and refilled, then released at
            // the end.
            UC1.IsLocked = true;
            UC1.FirstFlagCheckBox.IsChecked = false;
            UC1.SecondFlagCheckBox.IsChecked = false;
            UC1.ThirdFlagCheckBox.IsChecked = false;

            UC1.SearchValue01TextBox.Text = "";
            UC1.SearchValue02TextBox.Text = "";
            UC1.SearchValue03TextBox.Text = "";
            UC1.SearchValue04TextBox.Text = "";
            UC1.SearchValue05TextBox.Text = "";
            UC1.SearchValue06TextBox.Text = "";
            UC1.SearchValue07TextBox.Text = "";
            UC1.SearchValue08TextBox.Text = "";
            UC1.SearchValue09TextBox.Text = "";
            UC1.SearchValue10TextBox.Text = "";
            UC1.SearchValue11TextBox.Text = "";
            UC1.SearchValue12TextBox.Text = "";
            UC1.SearchValue13TextBox.Text = "";
            UC1.SearchValue14TextBox.Text = "";
            UC1.SearchValue15TextBox.Text = "";
            UC1.SearchValue16TextBox.Text = "";
            UC1.SearchValue17TextBox.Text = "";
            UC1.SearchValue18TextBox.Text = "";
            UC1.SearchValue19TextBox.Text = "";
            UC1.SearchValue20TextBox.Text = "";

            // A string without '#', including an empty one, splits into one part, so all fields
            // stay cleared. A string with two to ten parts throws on the missing indexes.
            if (strTotalDasa.Length > 1)
            {
                // Convert.ToBoolean on a byte is true for any nonzero value, so "2" also checks
                // the box.
                UC1.FirstFlagCheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(strTotalDasa[0]));

                UC1.SearchValue01TextBox.Text = strTotalDasa[1].Split(',')[0];
                UC1.SearchValue02TextBox.Text = strTotalDasa[1].Split(',')[1];
                UC1.SearchValue03TextBox.Text = strTotalDasa[2].Split(',')[0];

                UC1.SearchValue04TextBox.Text = strTotalDasa[2].Split(',')[1];
                UC1.SearchValue05TextBox.Text = strTotalDasa[3].Split(',')[0];

                UC1.SearchValue06TextBox.Text = strTotalDasa[3].Split(',')[1];
                UC1.SearchValue07TextBox.Text = strTotalDasa[4].Split(',')[0];

                UC1.SearchValue08TextBox.Text = strTotalDasa[4].Split(',')[1];

                UC1.SearchValue09TextBox.Text = strTotalDasa[5].Split(',')[0];

                UC1.SearchValue10TextBox.Text = strTotalDasa[5].Split(',')[1];

                UC1.SearchValue11TextBox.Text = strTotalDasa[6].Split(',')[0];

                UC1.SearchValue12TextBox.Text = strTotalDasa[6].Split(',')[1];

                UC1.SearchValue13TextBox.Text = strTotalDasa[7].Split(',')[0];

                UC1.SearchValue14TextBox.Text = strTotalDasa[7].Split(',')[1];
                UC1.SearchValue15TextBox.Text = strTotalDasa[8].Split(',')[0];
                UC1.SearchValue16TextBox.Text = strTotalDasa[8].Split(',')[1];
                UC1.SearchValue17TextBox.Text = strTotalDasa[9].Split(',')[0];

                UC1.SearchValue18TextBox.Text = strTotalDasa[9].Split(',')[1];
                UC1.SearchValue19TextBox.Text = strTotalDasa[10].Split(',')[0];

                UC1.SearchValue20TextBox.Text = strTotalDasa[10].Split(',')[1];

                if (strTotalDasa.Length > 11)
                {
                    UC1.SecondFlagCheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(strTotalDasa[11]));
                }
                if (strTotalDasa.Length == 13)
                {
                    UC1.ThirdFlagCheckBox.IsChecked = Convert.ToBoolean(Convert.ToByte(strTotalDasa[12]));
                }
            }
            UC1.IsLocked = false;
        }
        /// <summary>
        /// Maps GrpColor indexes to labels. Indexes 0 to 6 color the planet labels One, Two, Four,
        /// Six, Eight, Ten and Twelve. Indexes 7 to 11 color the house labels Two, Four, Six, Eight
        /// and Ten. A new brush is created on every call, and entries past index 11 are ignored.
        /// </summary>
        public void ApplyColorBrushes()
        {
            int intCount;
            for (intCount = 0; intCount < 12; intCount++)
            {
                if (intCount == 0)
                {
                    UC1.PlanetOneLinkLabel.Background = new SolidColorBrush(GlobalState.SqlCache.GrpColor[intCount]);
                }
                if (intCount == 1)
                {
                    UC1.PlanetTwoLinkLabel.Background = new SolidColorBrush(GlobalState.SqlCache.GrpColor[intCount]);
                }
                if (intCount == 2)
                {
                    UC1.PlanetFourLinkLabel.Background = new SolidColorBrush(GlobalState.SqlCache.GrpColor[intCount]);
                }
                if (intCount == 3)
                {
                    UC1.PlanetSixLinkLabel.Background = new SolidColorBrush(GlobalState.SqlCache.GrpColor[intCount]);
                }
                if (intCount == 4)
                {
                    UC1.PlanetEightLinkLabel.Background = new SolidColorBrush(GlobalState.SqlCache.GrpColor[intCount]);
                }
                if (intCount == 5)
                {
                    UC1.PlanetTenLinkLabel.Background = new SolidColorBrush(GlobalState.SqlCache.GrpColor[intCount]);
                }
                if (intCount == 6)
                {
                    UC1.PlanetTwelveLinkLabel.Background = new SolidColorBrush(GlobalState.SqlCache.GrpColor[intCount]);
                }
                if (intCount == 7)
                {
                    UC1.HouseTwoLinkLabel.Background = new SolidColorBrush(GlobalState.SqlCache.GrpColor[intCount]);
                }
                if (intCount == 8)
                {
                    UC1.HouseFourLinkLabel.Background = new SolidColorBrush(GlobalState.SqlCache.GrpColor[intCount]);
                }
                if (intCount == 9)
                {
                    UC1.HouseSixLinkLabel.Background = new SolidColorBrush(GlobalState.SqlCache.GrpColor[intCount]);
                }
                if (intCount == 10)
                {
                    UC1.HouseEightLinkLabel.Background = new SolidColorBrush(GlobalState.SqlCache.GrpColor[intCount]);
                }
                if (intCount == 11)
                {
                    UC1.HouseTenLinkLabel.Background = new SolidColorBrush(GlobalState.SqlCache.GrpColor[intCount]);
                }
            }
        }
        /// <summary>
        /// lngIndex must be a valid GrpColor index. The dialog is modal, so brushes are reapplied
        /// only after it closes and show whatever GrpColor then holds.
        /// </summary>
        public void EditColor(int lngIndex)
        {
            ResearchColorControl frm = new ResearchColorControl();

            frm.intColorIndex = lngIndex;
            frm.GivenGroupColor(GlobalState.SqlCache.GrpColor[lngIndex]);
            frm.ShowDialog();
            ApplyColorBrushes();
        }
        /// <summary>
        /// Only panels with package type 14 are touched. For optMain 2, the graph/grid handler is
        /// invoked unless the panel is busy, and then the panel is reshown. For optMain 11, the
        /// DisplayComboBox index is stored in tmpLngAstrForceGridIndex before the reshow, so the
        /// panel reads it during CallShow.
        /// </summary>
        public void RefreshChartViews()
        {
            FrmShow.OuterCall = true;
            for (int intListCount = 0; intListCount < ChartGrid.Children.Count; intListCount++)
            {
                if (ChartGrid.Children[intListCount].GetType() == typeof(FrmShow) &&
                  ((FrmShow)ChartGrid.Children[intListCount]).gPackageType == 14)
                {
                    byte lngAstroTypeIndex = ((FrmShow)ChartGrid.Children[intListCount]).optMain;
                    if (lngAstroTypeIndex == 2)
                    {
                        if (!((FrmShow)ChartGrid.Children[intListCount]).IsBusy)
                        {
                            ((FrmShow)ChartGrid.Children[intListCount]).btnGraphorGrid_Click(null, null);
                        }
                        ((FrmShow)ChartGrid.Children[intListCount]).CallShow();
                    }
                    else if (lngAstroTypeIndex == 11)
                    {
                        GlobalState.SqlCache.tmpLngAstrForceGridIndex = UC1.DisplayComboBox.SelectedIndex;
                        ((FrmShow)ChartGrid.Children[intListCount]).CallShow();
                    }
                }
            }
            FrmShow.OuterCall = false;
        }

        /// <summary>
        /// Invokes the graph/grid handler on every package-14 panel, whatever its optMain and
        /// without the busy check that RefreshChartViews uses. The wait cursor is shown for the
        /// duration.
        /// </summary>
        public void RedrawGraphs()
        {
            FrmShow.OuterCall = true;
            System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;
            for (int intListCount = 0; intListCount < ChartGrid.Children.Count; intListCount++)
            {
                if (ChartGrid.Children[intListCount].GetType() == typeof(FrmShow) &&
                  ((FrmShow)ChartGrid.Children[intListCount]).gPackageType == 14)
                {
                    byte lngAstroTypeIndex = ((FrmShow)ChartGrid.Children[intListCount]).optMain;
                    ((FrmShow)ChartGrid.Children[intListCount]).btnGraphorGrid_Click(null, null);
                }
                continue;
            }
            // Clearing OverrideCursor restores the normal cursor.
            System.Windows.Input.Mouse.OverrideCursor = null;
            FrmShow.OuterCall = false;
        }

        /// <summary>
        /// IsConnected is held true while both combos are rebound. Clearing ItemsSource first makes
        /// each combo re-read its list even when the same collection instance is assigned again.
        /// </summary>
        void ReloadColumnLists()
        {
            GlobalState.IsConnected = true;
            UC1.BirthYearComboBox.ItemsSource = null;
            UC1.BirthYearComboBox.ItemsSource = columnItems;
            UC1.BirthYearComboBox.SelectedIndex = 0;
            UC1.GenderComboBox.ItemsSource = null;
            UC1.GenderComboBox.ItemsSource = genderItems;
            GlobalState.IsConnected = false;
        }
        /// <summary>
        /// Expands the language-0 "AstroChartTypeNm" resource into segments and binds segments 1 to
        /// 24 to ExtraComboBox, or fewer if fewer exist. The first of these is selected while
        /// IsConnected is held true.
        /// </summary>
        public void LoadChartTypeNames()
        {
            ResourceManager p_objRecManager = GlobalState.SetLanguageByIndex(0);
            string[] cmbItems = GlobalState.ExpandTemplateSegments(p_objRecManager.GetString("AstroChartTypeNm"), ref p_objRecManager).Skip(1).Take(24).ToArray();

            GlobalState.IsConnected = true;
            UC1.ExtraComboBox.ItemsSource = null;
            UC1.ExtraComboBox.ItemsSource = cmbItems;
            UC1.ExtraComboBox.SelectedIndex = 0;
            GlobalState.IsConnected = false;
        }
        /// <summary>
        /// After each call exactly one of grdWindow and GraphTabs is visible. A grdWindow that is
        /// Hidden rather than Collapsed counts as shown and is collapsed.
        /// </summary>
        public void ToggleGridChartView()
        {

            if (grdWindow.Visibility == Visibility.Collapsed)
            {
                grdWindow.Visibility = Visibility.Visible;
                GraphTabs.Visibility = Visibility.Collapsed;
                return;
            }
            grdWindow.Visibility = Visibility.Collapsed;
            GraphTabs.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Creates a first tab when none is recorded, so LoadTemplate always has a ChartGrid to
        /// fill.
        /// </summary>
        public void EnsureTabsExist()
        {
            if (ChartStateTable.Count == 0)
            {
                AddPageTab();
            }
            LoadTemplate();
        }
        /// <summary>
        /// First reshows the panels in ChartGrid, except package-14 panels with optMain 1 and
        /// optSub 0, 1, 3 or 7. Then it scans grdWindows to classify CurrentFocusedSetNo: type 1 if
        /// a panel's Native1Button shows it, type 2 if a matching panel's CloseButton shows it, or
        /// otherwise it takes the first panel's active set. Finally it reapplies sets according to
        /// that type.
        /// </summary>
        public void SyncSetsAcrossTabs()
        {
            FrmShow.OuterCall = true;
            for (int intListCount = 0; intListCount < ChartGrid.Children.Count; intListCount++)
            {
                if (ChartGrid.Children[intListCount].GetType() == typeof(FrmShow))
                {
                    FrmShow frm = (FrmShow)ChartGrid.Children[intListCount];
                    if (frm.gPackageType != 14 || frm.optMain != 1 ||
                      (frm.optSub != 0 && frm.optSub != 1 && frm.optSub != 3 && frm.optSub != 7))
                    {
                        frm.CallShow();
                    }
                }
            }
            // Runs after the reshow pass and before the set numbers are reapplied.
            ResetPageFlags();

            int intMatchType = 0;
            int intFirstSetNo = 0;
            // The first match ends the scan, so intFirstSetNo only comes from panels that precede
            // any match. Panels of package type 11 never provide a type-1 match or the first set
            // number. The button contents must parse as integers, otherwise Convert.ToInt32
            // throws.
            for (int intCount = 0; intCount < grdWindows.Children.Count; intCount++)
            {
                if (grdWindows.Children[intCount].GetType() == typeof(FrmShow))
                {
                    FrmShow frm = (FrmShow)grdWindows.Children[intCount];
                    if (Convert.ToInt32(frm.Native1Button.Content) == CurrentFocusedSetNo && frm.gPackageType != 11)
                    {
                        intMatchType = 1;
                        break;
                    }
                    if (frm.gPackageType == 2 && Convert.ToInt32(frm.CloseButton.Content) == CurrentFocusedSetNo)
                    {
                        intMatchType = 2;
                        break;
                    }
                    if (intFirstSetNo == 0 && frm.gPackageType != 11)
                    {
                        intFirstSetNo = frm.SetCurrentActiveSetNo;
                    }
                }
            }

            // For example, with CurrentFocusedSetNo 5, panel A (package 1, Native1 "3") and panel
            // B (package 2, Native1 "4", Close "5"), the scan gives type 2. Here A is refreshed
            // with its sets unchanged, and B gets female set 5 before CallAfterMatchingSetChanged.
            for (int intCount = 0; intCount < grdWindows.Children.Count; intCount++)
            {
                if (grdWindows.Children[intCount].GetType() == typeof(FrmShow))
                {
                    FrmShow frm = (FrmShow)grdWindows.Children[intCount];
                    byte Multipackage = frm.gPackageType;
                    byte FemaleSetNo = frm.SetFemaleSetNo;
                    byte MaleSetNo = frm.SetMaleSetNo;
                    // Panels with package type 0 are never updated in this pass.
                    if (Multipackage >= 1)
                    {
                        // Type 1 refreshes every panel with the male and female numbers it already
                        // holds.
                        if (intMatchType == 1)
                        {
                            frm.settingType = 1;
                            frm.NextSet = 0;
                            if (Multipackage == 2)
                            {
                                frm.SetMaleSetNo = MaleSetNo;
                                frm.SetFemaleSetNo = FemaleSetNo;
                                frm.CallAfterMatchingSetChanged();
                            }
                            else
                            {
                                frm.CallAfterSetChange();
                            }
                        }
                        else if (intMatchType == 2)
                        {
                            frm.settingType = 1;
                            frm.NextSet = 0;
                            if (Multipackage == 2)
                            {
                                frm.SetMaleSetNo = MaleSetNo;
                                frm.SetFemaleSetNo = CurrentFocusedSetNo;
                                frm.CallAfterMatchingSetChanged();
                            }
                            else
                            {
                                frm.CallAfterSetChange();
                            }
                        }
                        else if (Convert.ToInt32(frm.Native1Button.Content) == intFirstSetNo)
                        {
                            frm.settingType = 1;
                            frm.NextSet = 0;
                            frm.SetMaleSetNo = CurrentFocusedSetNo;
                            frm.SetCurrentActiveSetNo = CurrentFocusedSetNo;
                            if (Multipackage == 2)
                            {
                                frm.CallAfterMatchingSetChanged();
                            }
                            else
                            {
                                frm.CallAfterSetChange();
                            }
                        }
                    }
                }
            }
            FrmShow.OuterCall = false;
        }
        /// <summary>
        /// Puts a "+" tab at index 0. AddPageTab locates this item by the name "TabNew" and inserts
        /// each new page before it, so it must exist before any page tab is added.
        /// </summary>
        void AddNewTabButton2()
        {
            TabItem TabNew = new TabItem();
            TabNew.MouseUp += (sender, e) =>
            {
                TabItem item = (TabItem)sender;
                if (item.Name == "TabNew")
                {
                    AddPageTab();
                }
            };
            TabNew.Name = "TabNew";
            TabNew.Header = "+";
            TabWindow1.Items.Insert(0, TabNew);
        }
        /// <summary>
        /// Tab and grid names share the counter suffix, so OpenPageTab can recover it from "_N".
        /// For example, the third tab becomes Tab_3 with grid Grd_3, and ChartStateTable key 3
        /// starts at 0. ChartGrid is repointed to the new empty grid, and the tab is selected.
        /// </summary>
        void AddPageTab()
        {
            TabCounter = TabCounter + 1;
            currentTab = new CloseableTabItem();
            currentTab.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            currentTab.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            currentTab.FontFamily = Fonts.TextFamily25;
            currentTab.MouseUp += OpenPageTab;
            currentTab.PreviewMouseLeftButtonDown += RememberPressedTab;
            currentTab.MouseLeftButtonUp += ReorderTabOnRelease;
            currentTab.Header = "Blank";
            currentTab.Name = "Tab_" + TabCounter;
            Grid grdBlank = new Grid();
            grdBlank.Name = "Grd_" + TabCounter;
            currentTab.Content = grdBlank;
            TabItem LstTab = (TabItem)LogicalTreeHelper.FindLogicalNode(TabWindow1, "TabNew");
            TabWindow1.Items.Insert(TabWindow1.Items.IndexOf(LstTab), currentTab);
            ChartGrid = null;
            // The lookup by name returns grdBlank itself, now inside the tab's logical tree.
            ChartGrid = (Grid)LogicalTreeHelper.FindLogicalNode(currentTab, grdBlank.Name);
            currentTab.IsSelected = true;
            ChartStateTable.Add(TabCounter, 0);
        }
        /// <summary>
        /// RememberPressedTab records the pressed tab on preview-down. Releasing over a different
        /// tab removes the pressed tab and reinserts it at the target's index after the removal.
        /// For example, with [+, A, B, C], pressing A and releasing on C gives [+, B, A, C].
        /// Pressing C and releasing on A gives [+, C, A, B].
        /// </summary>
        void ReorderTabOnRelease(object sender, MouseButtonEventArgs e)
        {
            TabItem dragedPart = (TabItem)sender;
            if (dragedPart != itemDraggPart)
            {
                int tabindex1;
                int tabindex2 = TabWindow1.Items.IndexOf(itemDraggPart);
                TabWindow1.Items.RemoveAt(tabindex2);
                tabindex1 = TabWindow1.Items.IndexOf(dragedPart);
                TabWindow1.Items.Insert(tabindex1, itemDraggPart);
            }
        }
        void RememberPressedTab(object sender, MouseButtonEventArgs e)
        {
            itemDraggPart = (TabItem)sender;
        }
        /// <summary>
        /// Makes the clicked tab current and points ChartGrid at its "Grd_N" grid. A header of the
        /// form "researchtype/template" then refreshes the research and template lists, but only
        /// when PageTextBox is not empty and blnSetHeader is false. An empty grid on a named tab
        /// gets its template loaded. A ChartStateTable flag of 1 triggers reapplying the colors and
        /// settings, and the flag is cleared.
        /// </summary>
        void OpenPageTab(object sender, MouseButtonEventArgs e)
        {
            string[] gridValues;
            CloseableTabItem tabclicked = (CloseableTabItem)sender;
            currentTab = tabclicked;
            string ss = "Grd_" + tabclicked.Name.Split('_')[1];


            ChartGrid = null;
            ChartGrid = (Grid)LogicalTreeHelper.FindLogicalNode(tabclicked, ss);
            try
            {
                if (UC1.PageTextBox.Text != "" && !blnSetHeader)
                {
                    // Only a header with exactly one '/' is handled. For example, "Career/Plan A"
                    // gives research type "Career" and template "Plan A", while "Blank" or a
                    // header with two slashes is skipped.
                    if (tabclicked.Header.ToString().Split('/').Length == 2)
                    {
                        // isUpdating and OpenAccount stay true while the combos are repopulated
                        // and reselected, and are cleared before UpdateItemPanel runs.
                        isUpdating = true;
                        OpenAccount = true;
                        string strTabName;
                        gridValues = tabclicked.Header.ToString().Split('/');
                        strTabName = gridValues[0];
                        UC1.FirstComboBox.SelectedItem = strTabName;
                        FontComboBox.SelectedItem = strTabName;
                        // Single quotes in the research type are doubled, so a name containing an
                        // apostrophe stays inside the SQL string literal.
                        string cSQLStr = @"select distinct templatename from usertemplate where package=" + mPackage +
                          " and research_type='" + strTabName.Replace("'", "''") + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by TemplateName";

                        DataTable dt = new DataTable();
                        dt = DBModule.GetDataTable(cSQLStr, "LeoMaster", true);
                        UC1.PageComboBox.Items.Clear();
                        cmbCloneTemplate.Items.Clear();
                        for (int intCount = 0; intCount < dt.Rows.Count; intCount++)
                        {
                            UC1.PageComboBox.Items.Add(dt.Rows[intCount][0]);
                            cmbCloneTemplate.Items.Add(dt.Rows[intCount][0]);
                        }
                        UC1.PageComboBox.SelectedItem = tabclicked.Header.ToString().Split('/')[1];
                        UC1.PageTextBox.Text = tabclicked.Header.ToString().Split('/')[1];
                        cmbCloneTemplate.SelectedItem = tabclicked.Header.ToString().Split('/')[1];
                        cmbCloneTemplateName.Text = tabclicked.Header.ToString().Split('/')[1];
                        OpenAccount = false;
                        isUpdating = false;
                        UC1.UpdateItemPanel(UC1.FirstComboBox.SelectedIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while refreshing the lists is shown as a message, and the method
                // continues with template loading.
                MessageBox.Show(ex.Message);
            }

            // A tab still named "Blank" is left empty, whereas a named tab whose grid has no
            // children loads its template.
            if (ChartGrid.Children.Count <= 0 && currentTab.Header.ToString() != "Blank")
            {
                LoadTemplate();
            }

            // The flag is read with the same "_N" suffix used at creation. Reapplying the colors
            // and settings happens at most once per flag set, because the flag is reset to 0
            // afterwards.
            if (Convert.ToInt32(ChartStateTable[Convert.ToInt32(tabclicked.Name.Split('_')[1])]) == 1)
            {
                Grid p_CrntGrd = (Grid)((TabItem)TabWindow1.SelectedItem).Content;
                ApplyColorScheme();
                ApplyChartSettings();

                ChartStateTable[Convert.ToInt32(tabclicked.Name.Split('_')[1])] = 0;
            }
        }
    }
}
