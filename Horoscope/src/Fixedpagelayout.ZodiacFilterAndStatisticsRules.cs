/*
 * Drives the statistics filter panel of a chart page. Each of twelve tabs takes a group name from
 * its own combo and has a ChartDataBuilder filter the house and dasha tables by it. The tab's
 * count then goes to CustomRules and a per-tab label before the shared group lists in
 * GlobalState.ServiceClient are rebuilt. A position selector sets ThemeName and a combo index from
 * the current set's positions, then splits filtered YogaTable rows between HouseTable and
 * DashaTable. Other members refill template, group and subgroup combos from database queries and
 * push the choices to child views. The flags isUpdating, SuppressEvents and acrc make handlers
 * return while code itself changes those controls.
 */
using System;
using System.Windows.Controls;
using System.Data;
using System.Collections;
using System.Windows;
using System.Linq;
using DallaRa;
using System.Data.SQLite;

namespace Horoscope
{
    public sealed partial class Fixedpagelayout
    {
        /// <summary>
        /// Recomputes the filter for one tab, numbered 1 to 12, each bound to its own group combo
        /// and count label. It stops without changes when isUpdating is set (as during
        /// RefreshListBox), when AspectCombo has no selection or holds "All", or when the tab's
        /// group combo is empty. It ends by calling RebuildSelectionState so the shared lists and
        /// the total agree with the new count.
        /// </summary>
        public void RecalculateChart(int tabViewNo)
        {
            // Both conditions are computed before ContainsInAny runs; the null test has to stop
            // the method here because the next check calls ToString on the selection.
            if (ArrayHelpers.ContainsInAny<bool>(true, new bool[] { isUpdating, LayoutControls.AspectCombo.SelectedItem == null }))
            {
                return;
            }

            // An event of "All" leaves every tab's count, CustomRules and the shared lists
            // untouched.
            if (LayoutControls.AspectCombo.SelectedItem.ToString() == "All")
            {
                return;
            }

            // Stays empty for a tab number outside 1 to 12, since no case matches.
            string groupname = "";
            int tLagnaRashiViewFilter = 0;

            // Tab n uses the combo whose name carries ordinal n+1, e.g. tab 4 uses
            // AspectFifthCombo; tabs 9, 10 and 12 use ayho, ayhs and ayia instead.
            switch (tabViewNo)
            {
                case 1:
                    if (LayoutControls.AspectSecondCombo.SelectedItem == null)
                    {
                        return;
                    }
                    groupname = LayoutControls.AspectSecondCombo.SelectedItem.ToString();
                    break;

                case 2:
                    if (LayoutControls.AspectThirdCombo.SelectedItem == null)
                    {
                        return;
                    }
                    groupname = LayoutControls.AspectThirdCombo.SelectedItem.ToString();
                    break;

                case 3:
                    if (LayoutControls.AspectFourthCombo.SelectedItem == null)
                    {
                        return;
                    }
                    groupname = LayoutControls.AspectFourthCombo.SelectedItem.ToString();
                    break;

                case 4:
                    if (LayoutControls.AspectFifthCombo.SelectedItem == null)
                    {
                        return;
                    }
                    groupname = LayoutControls.AspectFifthCombo.SelectedItem.ToString();
                    break;

                case 5:
                    if (LayoutControls.AspectSixthCombo.SelectedItem == null)
                    {
                        return;
                    }
                    groupname = LayoutControls.AspectSixthCombo.SelectedItem.ToString();
                    break;

                case 6:
                    if (LayoutControls.AspectSeventhCombo.SelectedItem == null)
                    {
                        return;
                    }
                    groupname = LayoutControls.AspectSeventhCombo.SelectedItem.ToString();
                    break;

                case 7:
                    if (LayoutControls.AspectEighthCombo.SelectedItem == null)
                    {
                        return;
                    }
                    groupname = LayoutControls.AspectEighthCombo.SelectedItem.ToString();
                    break;

                case 8:
                    if (LayoutControls.AspectNinthCombo.SelectedItem == null)
                    {
                        return;
                    }
                    groupname = LayoutControls.AspectNinthCombo.SelectedItem.ToString();
                    break;

                case 9:
                    if (LayoutControls.ayho.SelectedItem == null)
                    {
                        return;
                    }
                    groupname = LayoutControls.ayho.SelectedItem.ToString();
                    break;

                case 10:
                    if (LayoutControls.ayhs.SelectedItem == null)
                    {
                        return;
                    }
                    groupname = LayoutControls.ayhs.SelectedItem.ToString();
                    break;

                case 11:
                    if (LayoutControls.AspectTwelfthCombo.SelectedItem == null)
                    {
                        return;
                    }
                    groupname = LayoutControls.AspectTwelfthCombo.SelectedItem.ToString();
                    break;

                case 12:
                    if (LayoutControls.ayia.SelectedItem == null)
                    {
                        return;
                    }
                    groupname = LayoutControls.ayia.SelectedItem.ToString();
                    break;
            }

            // The builder is created lazily here and in ApplyPageSelection and then kept in the
            // field, where ApplyRowFilter later calls BuildFilterClause on it.
            if (calculator == null)
            {
                calculator = new ChartDataBuilder();
            }
            // The same call is made twice with the same group, tab and direction: once for
            // HouseTable, whose returned count becomes the tab's value, and once for DashaTable,
            // whose return value is discarded. The shared row and subgroup collections go by ref,
            // so the builder can replace them.
            tLagnaRashiViewFilter = calculator.ApplyFilterMode(groupname, tabViewNo, DirNo, ref GlobalState.ServiceClient.HouseTable,
                GlobalState.ServiceClient.CategoryMode, GlobalState.ServiceClient.DataBaseName, ref GlobalState.ServiceClient.AspectRows,
                ref GlobalState.ServiceClient.HouseRows, ref GlobalState.ServiceClient.SubGroupNumbers, ref GlobalState.ServiceClient.SubGroupNameList, GlobalState.ServiceClient.ColumnName);
            calculator.ApplyFilterMode(groupname, tabViewNo, DirNo, ref GlobalState.ServiceClient.DashaTable, GlobalState.ServiceClient.CategoryMode, GlobalState.ServiceClient.DataBaseName, ref GlobalState.ServiceClient.AspectRows, ref GlobalState.ServiceClient.HouseRows, ref GlobalState.ServiceClient.SubGroupNumbers, ref GlobalState.ServiceClient.SubGroupNameList, GlobalState.ServiceClient.ColumnName);

            // CustomRules grows only by appending. If it has fewer entries than the tab number,
            // the count goes to the end; otherwise it overwrites slot tabViewNo - 1. Example: with
            // 2 entries, tab 2 overwrites index 1 and tab 3 is appended at index 2.
            if (GlobalState.ServiceClient.CustomRules.Count < tabViewNo)
            {
                GlobalState.ServiceClient.CustomRules.Add(tLagnaRashiViewFilter);
            }
            else
            {
                GlobalState.ServiceClient.CustomRules[tabViewNo - 1] = tLagnaRashiViewFilter;
            }

            // Each tab writes the same label that RebuildSelectionState reads back for it, so the
            // two mappings must stay in step; e.g. tab 1 writes AspectThirdLabel and tab 10 writes
            // ayht.
            if (tabViewNo == 1)
            {
                LayoutControls.AspectThirdLabel.Content = tLagnaRashiViewFilter;
            }
            else if (tabViewNo == 2)
            {
                LayoutControls.aygn.Content = tLagnaRashiViewFilter;
            }
            else if (tabViewNo == 3)
            {
                LayoutControls.aygr.Content = tLagnaRashiViewFilter;
            }
            else if (tabViewNo == 4)
            {
                LayoutControls.AspectNinthLabel.Content = tLagnaRashiViewFilter;
            }
            else if (tabViewNo == 5)
            {
                LayoutControls.AspectEleventhLabel.Content = tLagnaRashiViewFilter;
            }
            else if (tabViewNo == 6)
            {
                LayoutControls.ayhd.Content = tLagnaRashiViewFilter;
            }
            else if (tabViewNo == 7)
            {
                LayoutControls.AspectFifteenthLabel.Content = tLagnaRashiViewFilter;
            }
            else if (tabViewNo == 8)
            {
                LayoutControls.AspectSeventeenthLabel.Content = tLagnaRashiViewFilter;
            }
            else if (tabViewNo == 9)
            {
                LayoutControls.AspectNineteenthLabel.Content = tLagnaRashiViewFilter;
            }
            else if (tabViewNo == 10)
            {
                LayoutControls.ayht.Content = tLagnaRashiViewFilter;
            }
            else if (tabViewNo == 11)
            {
                LayoutControls.AspectTwentyThirdLabel.Content = tLagnaRashiViewFilter;
            }
            else if (tabViewNo == 12)
            {
                LayoutControls.ayib.Content = tLagnaRashiViewFilter;
            }

            // Runs after the label write so the total includes this tab's fresh count.
            RebuildSelectionState(GlobalState.ServiceClient.CategoryMode);
        }

        /// <summary>
        /// Rebuilds the shared selection state from all twelve group combos: SubGroupNameList holds each
        /// distinct group name once, SubGroupNumbers holds the tab numbers that have a selection, and the
        /// per-tab counts are summed into the total label. Example: tab 1 "A" with 40, tab 2 "A"
        /// with 25 and tab 3 "B" with 10 give SubGroupNameList [A, B], SubGroupNumbers [1, 2, 3] and a total of
        /// 50.
        /// </summary>
        private void RebuildSelectionState(int chartScale)
        {
            // Running total of the per-tab counts read back from the labels.
            int tCount = 0;

            // Both lists are replaced with new instances rather than cleared, so any other
            // reference to the old lists keeps the previous contents.
            GlobalState.ServiceClient.SubGroupNameList = new ArrayList();
            GlobalState.ServiceClient.SubGroupNumbers = new ArrayList();
            // The column name is taken from ColumnNameList at the event combo's position, so
            // that array must have an entry for every event item.
            GlobalState.ServiceClient.ColumnName = GlobalState.ServiceClient.ColumnNameList[LayoutControls.AspectCombo.SelectedIndex];
            // GroupName takes the combo's display text, while ColumnName above is looked up by its
            // index.
            GlobalState.ServiceClient.GroupName = LayoutControls.AspectCombo.Text;

            if ((LayoutControls.AspectSecondCombo.SelectedItem != null))
            {
                if (!GlobalState.ServiceClient.SubGroupNameList.Contains(LayoutControls.AspectSecondCombo.SelectedItem.ToString()))
                {
                    GlobalState.ServiceClient.SubGroupNameList.Add(LayoutControls.AspectSecondCombo.SelectedItem.ToString());
                    // A tab set to "All" adds its name to the list but nothing to the total. A
                    // label whose Content is null converts to 0, and non-numeric text makes
                    // Convert.ToInt32 throw.
                    if (LayoutControls.AspectSecondCombo.SelectedItem.ToString() != "All")
                    {
                        tCount += Convert.ToInt32(LayoutControls.AspectThirdLabel.Content);
                    }
                }
                // The tab number is recorded even when the group name was a duplicate, so SubGroupNumbers
                // can hold more entries than SubGroupNameList.
                if (!GlobalState.ServiceClient.SubGroupNumbers.Contains(1))
                {
                    GlobalState.ServiceClient.SubGroupNumbers.Add(1);
                }
            }
            if ((LayoutControls.AspectThirdCombo.SelectedItem != null))
            {
                if (!GlobalState.ServiceClient.SubGroupNameList.Contains(LayoutControls.AspectThirdCombo.SelectedItem.ToString()))
                {
                    GlobalState.ServiceClient.SubGroupNameList.Add(LayoutControls.AspectThirdCombo.SelectedItem.ToString());
                    if (LayoutControls.AspectThirdCombo.SelectedItem.ToString() != "All")
                    {
                        tCount += Convert.ToInt32(LayoutControls.aygn.Content);
                    }
                }
                if (!GlobalState.ServiceClient.SubGroupNumbers.Contains(2))
                {
                    GlobalState.ServiceClient.SubGroupNumbers.Add(2);
                }
            }
            if ((LayoutControls.AspectFourthCombo.SelectedItem != null))
            {
                if (!GlobalState.ServiceClient.SubGroupNameList.Contains(LayoutControls.AspectFourthCombo.SelectedItem.ToString()))
                {
                    GlobalState.ServiceClient.SubGroupNameList.Add(LayoutControls.AspectFourthCombo.SelectedItem.ToString());
                    if (LayoutControls.AspectFourthCombo.SelectedItem.ToString() != "All")
                    {
                        tCount += Convert.ToInt32(LayoutControls.aygr.Content);
                    }
                }
                if (!GlobalState.ServiceClient.SubGroupNumbers.Contains(3))
                {
                    GlobalState.ServiceClient.SubGroupNumbers.Add(3);
                }
            }
            if ((LayoutControls.AspectFifthCombo.SelectedItem != null))
            {
                if (!GlobalState.ServiceClient.SubGroupNameList.Contains(LayoutControls.AspectFifthCombo.SelectedItem.ToString()))
                {
                    GlobalState.ServiceClient.SubGroupNameList.Add(LayoutControls.AspectFifthCombo.SelectedItem.ToString());
                    if (LayoutControls.AspectFifthCombo.SelectedItem.ToString() != "All")
                    {
                        tCount += Convert.ToInt32(LayoutControls.AspectNinthLabel.Content);
                    }
                }
                if (!GlobalState.ServiceClient.SubGroupNumbers.Contains(4))
                {
                    GlobalState.ServiceClient.SubGroupNumbers.Add(4);
                }
            }
            if ((LayoutControls.AspectSixthCombo.SelectedItem != null))
            {
                if (!GlobalState.ServiceClient.SubGroupNameList.Contains(LayoutControls.AspectSixthCombo.SelectedItem.ToString()))
                {
                    GlobalState.ServiceClient.SubGroupNameList.Add(LayoutControls.AspectSixthCombo.SelectedItem.ToString());
                    if (LayoutControls.AspectSixthCombo.SelectedItem.ToString() != "All")
                    {
                        tCount += Convert.ToInt32(LayoutControls.AspectEleventhLabel.Content);
                    }
                }
                if (!GlobalState.ServiceClient.SubGroupNumbers.Contains(5))
                {
                    GlobalState.ServiceClient.SubGroupNumbers.Add(5);
                }
            }
            if ((LayoutControls.AspectSeventhCombo.SelectedItem != null))
            {
                if (!GlobalState.ServiceClient.SubGroupNameList.Contains(LayoutControls.AspectSeventhCombo.SelectedItem.ToString()))
                {
                    GlobalState.ServiceClient.SubGroupNameList.Add(LayoutControls.AspectSeventhCombo.SelectedItem.ToString());
                    if (LayoutControls.AspectSeventhCombo.SelectedItem.ToString() != "All")
                    {
                        tCount += Convert.ToInt32(LayoutControls.ayhd.Content);
                    }
                }
                if (!GlobalState.ServiceClient.SubGroupNumbers.Contains(6))
                {
                    GlobalState.ServiceClient.SubGroupNumbers.Add(6);
                }
            }
            if ((LayoutControls.AspectEighthCombo.SelectedItem != null))
            {
                if (!GlobalState.ServiceClient.SubGroupNameList.Contains(LayoutControls.AspectEighthCombo.SelectedItem.ToString()))
                {
                    GlobalState.ServiceClient.SubGroupNameList.Add(LayoutControls.AspectEighthCombo.SelectedItem.ToString());
                    if (LayoutControls.AspectEighthCombo.SelectedItem.ToString() != "All")
                    {
                        tCount += Convert.ToInt32(LayoutControls.AspectFifteenthLabel.Content);
                    }
                }
                if (!GlobalState.ServiceClient.SubGroupNumbers.Contains(7))
                {
                    GlobalState.ServiceClient.SubGroupNumbers.Add(7);
                }
            }
            if ((LayoutControls.AspectNinthCombo.SelectedItem != null))
            {
                if (!GlobalState.ServiceClient.SubGroupNameList.Contains(LayoutControls.AspectNinthCombo.SelectedItem.ToString()))
                {
                    GlobalState.ServiceClient.SubGroupNameList.Add(LayoutControls.AspectNinthCombo.SelectedItem.ToString());
                    if (LayoutControls.AspectNinthCombo.SelectedItem.ToString() != "All")
                    {
                        tCount += Convert.ToInt32(LayoutControls.AspectSeventeenthLabel.Content);
                    }
                }
                if (!GlobalState.ServiceClient.SubGroupNumbers.Contains(8))
                {
                    GlobalState.ServiceClient.SubGroupNumbers.Add(8);
                }
            }
            if ((LayoutControls.ayho.SelectedItem != null))
            {
                if (!GlobalState.ServiceClient.SubGroupNameList.Contains(LayoutControls.ayho.SelectedItem.ToString()))
                {
                    GlobalState.ServiceClient.SubGroupNameList.Add(LayoutControls.ayho.SelectedItem.ToString());
                    if (LayoutControls.ayho.SelectedItem.ToString() != "All")
                    {
                        tCount += Convert.ToInt32(LayoutControls.AspectNineteenthLabel.Content);
                    }
                }
                if (!GlobalState.ServiceClient.SubGroupNumbers.Contains(9))
                {
                    GlobalState.ServiceClient.SubGroupNumbers.Add(9);
                }
            }
            if ((LayoutControls.ayhs.SelectedItem != null))
            {
                if (!GlobalState.ServiceClient.SubGroupNameList.Contains(LayoutControls.ayhs.SelectedItem.ToString()))
                {
                    GlobalState.ServiceClient.SubGroupNameList.Add(LayoutControls.ayhs.SelectedItem.ToString());
                    if (LayoutControls.ayhs.SelectedItem.ToString() != "All")
                    {
                        tCount += Convert.ToInt32(LayoutControls.ayht.Content);
                    }
                }
                if (!GlobalState.ServiceClient.SubGroupNumbers.Contains(10))
                {
                    GlobalState.ServiceClient.SubGroupNumbers.Add(10);
                }
            }
            if ((LayoutControls.AspectTwelfthCombo.SelectedItem != null))
            {
                if (!GlobalState.ServiceClient.SubGroupNameList.Contains(LayoutControls.AspectTwelfthCombo.SelectedItem.ToString()))
                {
                    GlobalState.ServiceClient.SubGroupNameList.Add(LayoutControls.AspectTwelfthCombo.SelectedItem.ToString());
                    if ((LayoutControls.AspectTwelfthCombo.SelectedItem.ToString() != "All"))
                    {
                        tCount += Convert.ToInt32(LayoutControls.AspectTwentyThirdLabel.Content);
                    }
                }
                if (!GlobalState.ServiceClient.SubGroupNumbers.Contains(11))
                {
                    GlobalState.ServiceClient.SubGroupNumbers.Add(11);
                }
            }
            if ((LayoutControls.ayia.SelectedItem != null))
            {
                if (!GlobalState.ServiceClient.SubGroupNameList.Contains(LayoutControls.ayia.SelectedItem.ToString()))
                {
                    GlobalState.ServiceClient.SubGroupNameList.Add(LayoutControls.ayia.SelectedItem.ToString());
                    if ((LayoutControls.ayia.SelectedItem.ToString() != "All"))
                    {
                        tCount += Convert.ToInt32(LayoutControls.ayib.Content);
                    }
                }
                if (!GlobalState.ServiceClient.SubGroupNumbers.Contains(12))
                {
                    GlobalState.ServiceClient.SubGroupNumbers.Add(12);
                }
            }

            // ayic shows the summed total.
            LayoutControls.ayic.Content = tCount;

            // The distinct names are joined with commas and the trailing comma removed, e.g. [A,
            // B] gives "A,B". With no selections the string stays empty and the Substring step is
            // skipped.
            GlobalState.ServiceClient.SubGroupName = "";

            if ((GlobalState.ServiceClient.SubGroupNameList.Count > 0))
            {
                foreach (string tmpstr in GlobalState.ServiceClient.SubGroupNameList)
                {
                    GlobalState.ServiceClient.SubGroupName += tmpstr + ",";
                }
            }

            if ((GlobalState.ServiceClient.SubGroupName.Length > 0))
            {
                GlobalState.ServiceClient.SubGroupName = GlobalState.ServiceClient.SubGroupName.Substring(0, GlobalState.ServiceClient.SubGroupName.Length - 1);
            }

            // Precision and the length of ColumnWidths both equal the number of distinct group
            // names, not the number of tabs.
            GlobalState.ServiceClient.Precision = GlobalState.ServiceClient.SubGroupNameList.Count;
            GlobalState.ServiceClient.ColumnWidths = new int[GlobalState.ServiceClient.SubGroupNameList.Count];

            // Copies the per-tab counts from CustomRules into ColumnWidths by position, stopping
            // at the shorter of the two. Example: CustomRules [40, 25, 10] with two distinct names
            // gives ColumnWidths [40, 25]. The (int) cast unboxes, so every entry must be a boxed
            // int, as RecalculateChart stores.
            for (int i = 0; i <= GlobalState.ServiceClient.CustomRules.Count - 1 && i < GlobalState.ServiceClient.ColumnWidths.Length; i++)
            {
                GlobalState.ServiceClient.ColumnWidths[i] = (int)GlobalState.ServiceClient.CustomRules[i];
            }
        }

        /// <summary>
        /// Derives the position filter from the planet chosen in ayft. With MoonCheck on, a value
        /// is taken from GlobalState.CurrentSet for that planet according to the mode in
        /// MoonSecondCombo and written into both ThemeName and MoonThirdCombo. With it off, the
        /// user's own MoonThirdCombo choice is used. Either way TextSize gets MoonThirdCombo's
        /// index, then the row filter runs and the view is refreshed.
        /// </summary>
        public void ApplyZodiacSelection()
        {
            if (SuppressEvents)
            {
                return;
            }

            // Index 0 is a placeholder so that a sign number 1 to 12 from Rasi indexes its
            // abbreviation directly, e.g. 5 gives "Leo".
            string[] tRashi = new string[] { "None", "Ari", "Tau", "Gem", "Can", "Leo", "Vir", "Lib", "Sco", "Sag", "Cap", "Aqu", "Pis" };

            // This planet index selects the entries read from CurrentSet.Rasi, Nakshatra and
            // PlanetDegree below.
            GlobalState.ServiceClient.PositionFilterPlanet = (byte)LayoutControls.ayft.SelectedIndex;

            if ((LayoutControls.MoonCheck.IsChecked.Value))
            {
                GlobalState.ServiceClient.ShowAspects = true;
                GlobalState.ServiceClient.PositionFilterMode = (byte)LayoutControls.MoonSecondCombo.SelectedIndex;
                if ((GlobalState.ServiceClient.PositionFilterMode == 0))
                {
                    GlobalState.ServiceClient.ThemeName = GlobalState.CurrentSet.Rasi[GlobalState.ServiceClient.PositionFilterPlanet].ToString();
                    // SuppressEvents is raised around each programmatic SelectedIndex change.
                    // Handlers guarded by it, this method and RefreshZodiacIfIdle among them, then
                    // return at once instead of running the filter again mid-update.
                    SuppressEvents = true;
                    LayoutControls.MoonThirdCombo.SelectedIndex = GlobalState.CurrentSet.Rasi[GlobalState.ServiceClient.PositionFilterPlanet];
                    SuppressEvents = false;
                }
                else if (GlobalState.ServiceClient.PositionFilterMode == 1)
                {
                    GlobalState.ServiceClient.ThemeName = GlobalState.CurrentSet.Nakshatra[GlobalState.ServiceClient.PositionFilterPlanet].ToString();
                    SuppressEvents = true;
                    LayoutControls.MoonThirdCombo.SelectedIndex = GlobalState.CurrentSet.Nakshatra[GlobalState.ServiceClient.PositionFilterPlanet];
                    SuppressEvents = false;
                }
                else if (GlobalState.ServiceClient.PositionFilterMode == 2)
                {
                    // Adds floor(Rasi × 0.75) to the planet's Nakshatra value. Example: Rasi 5 and
                    // Nakshatra 9 give floor(3.75) = 3 and a result of 12, which becomes both
                    // ThemeName and the combo index.
                    var tRasiFrac = Math.Floor(GlobalState.CurrentSet.Rasi[GlobalState.ServiceClient.PositionFilterPlanet] * 0.75);
                    var tNatchatra = GlobalState.CurrentSet.Nakshatra[GlobalState.ServiceClient.PositionFilterPlanet] + Convert.ToInt32(tRasiFrac);
                    GlobalState.ServiceClient.ThemeName = tNatchatra.ToString();
                    SuppressEvents = true;
                    LayoutControls.MoonThirdCombo.SelectedIndex = tNatchatra;
                    SuppressEvents = false;
                }
                else if (GlobalState.ServiceClient.PositionFilterMode == 3)
                {
                    // Splits each sign in two at 15, testing FloorRemainder of the degree by 30,
                    // and the combo holds two entries per sign: index Rasi × 2 - 1 for part 1 and
                    // Rasi × 2 for part 2. Example: Rasi 5 with a remainder of 17 gives part 2,
                    // ThemeName "Leo-2" and index 10.
                    int tPada = CalculationHelpers.FloorRemainder(GlobalState.CurrentSet.PlanetDegree[GlobalState.ServiceClient.PositionFilterPlanet], 30d) < 15d ? 1 : 2;
                    GlobalState.ServiceClient.ThemeName = tRashi[GlobalState.CurrentSet.Rasi[GlobalState.ServiceClient.PositionFilterPlanet]] + "-" + tPada.ToString();
                    int tSelCmbIndex = tPada == 2 ? 0 : 1;
                    SuppressEvents = true;
                    LayoutControls.MoonThirdCombo.SelectedIndex = (GlobalState.CurrentSet.Rasi[GlobalState.ServiceClient.PositionFilterPlanet] * 2) - tSelCmbIndex;
                    SuppressEvents = false;
                }
                else if (GlobalState.ServiceClient.PositionFilterMode == 4)
                {
                    // Three parts per sign: a remainder below 10 gives 1, one strictly between 10
                    // and 20 gives 2, and any other value gives 3. The index is Rasi × 3 minus (3
                    // - part). Example: Rasi 2 with a remainder of 15 gives part 2, ThemeName
                    // "Tau-2" and index 5.
                    int tPada = CalculationHelpers.FloorRemainder(GlobalState.CurrentSet.PlanetDegree[GlobalState.ServiceClient.PositionFilterPlanet], 30d) < 10d ? 1 : CalculationHelpers.FloorRemainder(GlobalState.CurrentSet.PlanetDegree[GlobalState.ServiceClient.PositionFilterPlanet], 30d) > 10d && CalculationHelpers.FloorRemainder(GlobalState.CurrentSet.PlanetDegree[GlobalState.ServiceClient.PositionFilterPlanet], 30d) < 20d ? 2 : 3;
                    GlobalState.ServiceClient.ThemeName = tRashi[GlobalState.CurrentSet.Rasi[GlobalState.ServiceClient.PositionFilterPlanet]] + "-" + tPada.ToString();
                    int tSelCmbIndex = tPada == 3 ? 0 : tPada == 2 ? 1 : 2;
                    SuppressEvents = true;
                    LayoutControls.MoonThirdCombo.SelectedIndex = (GlobalState.CurrentSet.Rasi[GlobalState.ServiceClient.PositionFilterPlanet] * 3) - tSelCmbIndex;
                    SuppressEvents = false;
                }
                // For a mode outside 0 to 4, neither ThemeName nor the combo is changed above, and
                // TextSize takes whatever index the combo already had.
                GlobalState.ServiceClient.TextSize = (byte)LayoutControls.MoonThirdCombo.SelectedIndex;
            }
            else
            {
                // Index 0 means no value is chosen; that turns ShowAspects off and leaves
                // ThemeName as it was.
                if (LayoutControls.MoonThirdCombo.SelectedIndex > 0)
                {
                    GlobalState.ServiceClient.ShowAspects = true;
                    // For modes 0 to 2 the theme is stored as the index number, matching the
                    // numeric values the checked branch writes; for later modes it is the item's
                    // text.
                    if (LayoutControls.MoonSecondCombo.SelectedIndex < 3)
                    {
                        GlobalState.ServiceClient.ThemeName = LayoutControls.MoonThirdCombo.SelectedIndex.ToString();
                    }
                    else
                    {
                        GlobalState.ServiceClient.ThemeName = LayoutControls.MoonThirdCombo.SelectedItem.ToString();
                    }
                }
                else
                {
                    GlobalState.ServiceClient.ShowAspects = false;
                }
                GlobalState.ServiceClient.TextSize = (byte)LayoutControls.MoonThirdCombo.SelectedIndex;
            }
            // The row filter runs first, so ApplySettingsToView is called only after HouseTable
            // and DashaTable have been refilled; ayfy shows the HouseTable row count.
            LayoutControls.ayfy.Content = ApplyRowFilter();
            ApplySettingsToView();
        }

        /// <summary>
        /// Entry point for change events: does nothing while SuppressEvents is set, otherwise
        /// reruns ApplyZodiacSelection.
        /// </summary>
        public void RefreshZodiacIfIdle()
        {
            if (SuppressEvents)
            {
                return;
            }
            ApplyZodiacSelection();
        }

        /// <summary>
        /// Splits the YogaTable rows that match the builder's filter clause between HouseTable and
        /// DashaTable in repeating runs: ImageWidth rows to HouseTable, then ImageHeight rows to
        /// DashaTable. Rows are copied column by column by name, so YogaTable must contain every
        /// column of the target tables. Returns the HouseTable row count.
        /// </summary>
        private int ApplyRowFilter()
        {
            // With cached rows nothing is rebuilt and the current HouseTable count is returned. On
            // the other path, calculator must already exist.
            if (hasCachedRows)
            {
                return GlobalState.ServiceClient.HouseTable.Rows.Count;
            }

            string tFilter = calculator.BuildFilterClause();
            // Both target tables are emptied first, so each call rebuilds them from scratch.
            GlobalState.ServiceClient.DashaTable.Clear();
            DataRow[] tRows = GlobalState.ServiceClient.YogaTable.Select(tFilter);
            GlobalState.ServiceClient.HouseTable.Rows.Clear();
            int tFirstCount = 0;
            int tSecondCount = 0;
            // tMode 1 means the current run goes to HouseTable and 2 means DashaTable; tFirstCount
            // and tSecondCount count the rows in each run.
            int tMode = 1;
            DataRow tNewRow;

            for (int i = 0; i < tRows.Length; i++)
            {
                if (tMode == 1)
                {
                    tFirstCount++;
                    // A count of ImageWidth + 1 means ImageWidth rows have already gone to
                    // HouseTable, so this row starts the DashaTable run.
                    if (GlobalState.ServiceClient.ImageWidth > 0)
                    {
                        if (tFirstCount == GlobalState.ServiceClient.ImageWidth + 1)
                        {
                            tFirstCount = 0;
                            tMode = 2;
                        }
                    }
                    else
                    {
                        // With ImageWidth 0 or less, each row passes straight to the DashaTable
                        // check.
                        tMode = 2;
                    }
                }

                if (tMode == 2)
                {
                    tSecondCount++;
                    if (GlobalState.ServiceClient.ImageHeight > 0)
                    {
                        // Rows 1 to ImageHeight of the run go to DashaTable only. The next row
                        // resets the count, is counted as the first row of the new HouseTable run,
                        // and falls through to be copied there.
                        if (tSecondCount != GlobalState.ServiceClient.ImageHeight + 1)
                        {
                            tNewRow = GlobalState.ServiceClient.DashaTable.NewRow();
                            for (int tj = 0; tj < GlobalState.ServiceClient.DashaTable.Columns.Count; tj++)
                            {
                                tNewRow[GlobalState.ServiceClient.DashaTable.Columns[tj].ColumnName] = tRows[i][GlobalState.ServiceClient.DashaTable.Columns[tj].ColumnName];
                            }
                            GlobalState.ServiceClient.DashaTable.Rows.Add(tNewRow);
                            continue;
                        }
                        tSecondCount = 0;
                        tFirstCount++;
                    }
                    // With ImageHeight 0 or less, the row drops back to HouseTable at once.
                    tMode = 1;
                }

                // Example: ImageWidth 2, ImageHeight 1 and seven matching rows send rows 0, 1, 3,
                // 4 and 6 to HouseTable and rows 2 and 5 to DashaTable, so 5 is returned.
                tNewRow = GlobalState.ServiceClient.HouseTable.NewRow();
                for (int tj = 0; tj < GlobalState.ServiceClient.HouseTable.Columns.Count; tj++)
                {
                    tNewRow[GlobalState.ServiceClient.HouseTable.Columns[tj].ColumnName] = tRows[i][GlobalState.ServiceClient.HouseTable.Columns[tj].ColumnName];
                }
                GlobalState.ServiceClient.HouseTable.Rows.Add(tNewRow);

                // With ImageHeight 0, every row is also copied to DashaTable whatever ImageWidth
                // is, so both tables hold the same rows. This copy uses HouseTable's column names,
                // so DashaTable must have each of them.
                if (GlobalState.ServiceClient.ImageHeight == 0)
                {
                    tNewRow = GlobalState.ServiceClient.DashaTable.NewRow();
                    for (int tj = 0; tj < GlobalState.ServiceClient.HouseTable.Columns.Count; tj++)
                    {
                        tNewRow[GlobalState.ServiceClient.HouseTable.Columns[tj].ColumnName] = tRows[i][GlobalState.ServiceClient.HouseTable.Columns[tj].ColumnName];
                    }
                    GlobalState.ServiceClient.DashaTable.Rows.Add(tNewRow);
                }
            }
            return GlobalState.ServiceClient.HouseTable.Rows.Count;
        }

        /// <summary>
        /// Makes ShowHouses follow ShowRetrograde, the value ReadCheckboxFlag takes from
        /// StyleCheck. When it is off, MoonThirdCombo is reset to index 0 with events suppressed.
        /// If MoonCheck is also off, the following ApplyZodiacSelection then clears ShowAspects.
        /// </summary>
        public void SyncZodiacMode()
        {
            if (GlobalState.ServiceClient.ShowRetrograde)
            {
                GlobalState.ServiceClient.ShowHouses = true;
            }
            else
            {
                GlobalState.ServiceClient.ShowHouses = false;
                SuppressEvents = true;
                LayoutControls.MoonThirdCombo.SelectedIndex = 0;
                SuppressEvents = false;
            }
            ApplyZodiacSelection();
        }

        /// <summary>
        /// IsChecked.Value throws when the check box is in the indeterminate state, so StyleCheck
        /// must be checked or unchecked when this runs.
        /// </summary>
        public void ReadCheckboxFlag()
        {
            if (LayoutControls.StyleCheck.IsChecked.Value)
            {
                GlobalState.ServiceClient.ShowRetrograde = true;
                return;
            }
            GlobalState.ServiceClient.ShowRetrograde = false;
        }

        /// <summary>
        /// Maps the page index to a sign code and hands it, with ExportFormat by ref, to
        /// UpdateIfChanged, which can overwrite ExportFormat. It then rebuilds through
        /// ValidateAndSave. Ignored while SuppressEvents is set.
        /// </summary>
        public void ApplyPageSelection(int pageIndex)
        {
            if (SuppressEvents)
            {
                return;
            }
            if (calculator == null)
            {
                calculator = new ChartDataBuilder();
            }
            byte tSignCode = calculator.MapIndexToSignCode(pageIndex);
            calculator.UpdateIfChanged(tSignCode, ref GlobalState.ServiceClient.ExportFormat);
            ValidateAndSave();
        }

        /// <summary>
        /// Ignored while acrc is set, such as while LoadTemplateNames3 refills DetailsSecondCombo.
        /// Otherwise it copies the chosen template name to ayev and reloads the template grid; a
        /// selection must exist here.
        /// </summary>
        public void ShowSelectedTemplate()
        {
            if (acrc)
            {
                return;
            }
            LayoutControls.ayev.Text = LayoutControls.DetailsSecondCombo.SelectedItem.ToString();
            LoadTemplateGrid2();
        }

        /// <summary>
        /// Rebinds ayer to packageNameList and selects the name for packageNumber. isUpdating is
        /// held for the whole rebind, so RecalculateChart, which checks the flag, does nothing
        /// during it.
        /// </summary>
        private void RefreshListBox()
        {
            isUpdating = true;
            // Setting ItemsSource to null first makes the control rebind even when packageNameList
            // is the same list instance as before.
            LayoutControls.ayer.ItemsSource = null;
            LayoutControls.ayer.ItemsSource = packageNameList;
            for (int i = 0; i < packageCodes.Length; i++)
            {
                // Names are offset by one from packageCodes: a match at code position i selects
                // name i - 1. Example: packageCodes [0, 17, 23] with packageNumber 17 selects
                // packageNameList[0].
                if (packageNumber == packageCodes[i])
                {
                    LayoutControls.ayer.SelectedItem = packageNameList[i - 1];
                }
            }
            isUpdating = false;
        }

        /// <summary>
        /// Fills DetailsSecondCombo with the distinct template names of package 17 at or above
        /// GlobalState.MinDisplayFlag, in name order. acrc is held during the refill, so
        /// ShowSelectedTemplate and the other acrc-guarded handlers return. Because of that, the
        /// first name is copied into ayev here, but the template grid is not reloaded.
        /// </summary>
        public void LoadTemplateNames3()
        {
            string mySQL = "select distinct templatename from usertemplate where package=17 and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by templatename";
            DataTable myDataTable = DBModule.GetDataTable(mySQL, "LeoMaster", true);
            acrc = true;
            LayoutControls.DetailsSecondCombo.Items.Clear();
            // AddParticularsRow is called once for each result row.
            ArrayHelpers.ForEachItem<DataRow>(myDataTable.Select(), AddParticularsRow);
            if (myDataTable.Rows.Count > 0)
            {
                LayoutControls.DetailsSecondCombo.SelectedIndex = 0;
                LayoutControls.ayev.Text = LayoutControls.DetailsSecondCombo.SelectedItem.ToString();
            }
            acrc = false;
        }

        /// <summary>
        /// Refills ayey with all group names and then fills the subgroup combo for the chosen
        /// group. When the query returns no rows, neither combo is changed.
        /// </summary>
        public void LoadGroupNames2(string groupname)
        {
            if (acrc)
            {
                return;
            }
            string mySQL = "select distinct GroupName from StatisticsRulesMaster order by GroupName";
            DataTable myDataTable = DBModule.GetDataTable(mySQL, "LeoStatistics", false);
            if (myDataTable.Rows.Count > 0)
            {
                acrc = true;
                LayoutControls.ayey.Items.Clear();
                ArrayHelpers.ForEachItem<DataRow>(myDataTable.Select(), AddParticularsRowB);
                // An empty groupname selects the first group; otherwise the given name is
                // selected.
                if (groupname == "")
                {
                    LayoutControls.ayey.SelectedIndex = 0;
                }
                else
                {
                    LayoutControls.ayey.SelectedItem = groupname;
                }
                // acrc must be released before LoadSubGroupNames, which returns at once while it
                // is set. An empty groupname is passed on as is, and LoadSubGroupNames then reads
                // the group from ayey's selection.
                acrc = false;
                LoadSubGroupNames(groupname, "");
            }
        }

        /// <summary>
        /// Same as LoadGroupNames2, but fills ayey through AddParticularsRowC and passes subgroup
        /// on, so both combos end on the given names.
        /// </summary>
        public void LoadGroupNamesWithSub(string groupname, string subgroup)
        {
            if (acrc)
            {
                return;
            }
            string mySQL = "select distinct GroupName from StatisticsRulesMaster order by GroupName";
            DataTable myDataTable = DBModule.GetDataTable(mySQL, "LeoStatistics", false);
            if (myDataTable.Rows.Count > 0)
            {
                acrc = true;
                LayoutControls.ayey.Items.Clear();
                ArrayHelpers.ForEachItem<DataRow>(myDataTable.Select(), AddParticularsRowC);
                if (groupname == "")
                {
                    LayoutControls.ayey.SelectedIndex = 0;
                }
                else
                {
                    LayoutControls.ayey.SelectedItem = groupname;
                }
                acrc = false;
                LoadSubGroupNames(groupname, subgroup);
            }
        }

        /// <summary>
        /// Makes sure ChartOptionTable has at least one tab before the template grid is reloaded
        /// and the tab flags are updated.
        /// </summary>
        public void RefreshPanels()
        {
            if (ChartOptionTable.Count == 0)
            {
                CreateNewTab();
            }
            LoadTemplateGrid2();
            UpdateTabFlags();
        }

        /// <summary>
        /// Fills SignSecondCombo and PlanetRows with "All" followed by the sorted distinct subgroup
        /// names of the group. It then selects subgroup, or "All" when subgroup is empty, and
        /// refreshes the group view.
        /// </summary>
        public void LoadSubGroupNames(string groupname, string subgroup)
        {
            if (acrc)
            {
                return;
            }

            // ayey must have a selection when groupname is empty, since its item is read here.
            if (groupname == "")
            {
                groupname = LayoutControls.ayey.SelectedItem.ToString();
            }

            string mySQL = "Select [SubGroupName] From StatisticsRulesMaster where GroupName like '" + EscapeSqlLiteral(groupname) + "'";

            DataTable myDataTable = new DataTable();

            myDataTable = DBModule.GetDataTable(mySQL, "LeoStatistics", false);

            acrc = true;
            LayoutControls.SignSecondCombo.Items.Clear();

            string[] StrArr = null;
            var tlstSubGrpList = new System.Collections.ArrayList();
            // PlanetRows is rebuilt alongside the combo, so entry n in PlanetRows is the same text
            // as item n in SignSecondCombo.
            GlobalState.ServiceClient.PlanetRows.Clear();
            for (int tj = 0; tj < myDataTable.Rows.Count; tj++)
            {
                if ((myDataTable.Rows[tj]["SubGroupName"].ToString().Length != 0))
                {
                    // Each row stores a comma-separated list; the pieces are split out and
                    // deduplicated across all rows. Example: rows "B,A" and "A,C" give [B, A, C],
                    // which the sort turns into [A, B, C]. Rows with an empty value are skipped.
                    StrArr = myDataTable.Rows[tj]["SubGroupName"].ToString().Split(new[] { ',' });
                    for (int tii = 0; tii < StrArr.Length; tii++)
                    {
                        if (!tlstSubGrpList.Contains(StrArr[tii]))
                        {
                            tlstSubGrpList.Add(StrArr[tii]);
                        }
                    }
                }
            }

            tlstSubGrpList.Sort();
            // "All" is added after the sort, so it is always the first item and never reordered.
            LayoutControls.SignSecondCombo.Items.Add("All");
            GlobalState.ServiceClient.PlanetRows.Add("All");
            for (int tk = 0; tk < tlstSubGrpList.Count; tk++)
            {
                LayoutControls.SignSecondCombo.Items.Add(tlstSubGrpList[tk].ToString());
                GlobalState.ServiceClient.PlanetRows.Add(tlstSubGrpList[tk].ToString());
            }

            if (subgroup == "")
            {
                if (LayoutControls.SignSecondCombo.Items.Count > 0)
                {
                    LayoutControls.SignSecondCombo.SelectedIndex = 0;
                }
            }
            else
            {
                LayoutControls.SignSecondCombo.SelectedItem = subgroup;
            }

            // Released before RefreshGroupView, which returns while acrc is set.
            acrc = false;

            // RefreshGroupView's FrmShow branch calls ToString on ayey's selection, so an empty
            // selection is replaced by the first group.
            if (LayoutControls.ayey.SelectedItem == null)
            {
                LayoutControls.ayey.SelectedIndex = 0;
            }
            RefreshGroupView();
        }

        /// <summary>
        /// Pushes the chosen group and subgroup to the visible views. With
        /// YogaOnParticularsUserControl.ayeg set, contentGrid replaces ReportTabs and gets a fresh
        /// YogaMaster built with the two names, using "All" when a combo has no selection.
        /// Otherwise every FrmShow in ChartGrid2 receives the names, which requires both combos to
        /// have a selection.
        /// </summary>
        public void RefreshGroupView()
        {
            if ((acrc))
            {
                return;
            }

            if ((YogaOnParticularsUserControl.ayeg))
            {
                contentGrid.Visibility = Visibility.Visible;
                ReportTabs.Visibility = Visibility.Collapsed;
                contentGrid.Children.Clear();
                contentGrid.Children.Add(new YogaMaster()
                {
                    setGroupName = (LayoutControls.ayey.SelectedItem == null ? "All" : LayoutControls.ayey.SelectedItem.ToString()),
                    setSubGroupName = (LayoutControls.SignSecondCombo.SelectedItem == null ? "All" : LayoutControls.SignSecondCombo.SelectedItem.ToString())
                });
            }
            else
            {
                // The static FrmShow.OuterCall flag is true during every CallAfterSetChange made
                // from this loop and is reset once the loop ends.
                FrmShow.OuterCall = true;
                for (int i = 0; i <= ChartGrid2.Children.Count - 1; i++)
                {
                    if ((ChartGrid2.Children[i].GetType() == typeof(FrmShow)))
                    {
                        var package = ((FrmShow)ChartGrid2.Children[i]).gPackageType;
                        var mf = ((FrmShow)ChartGrid2.Children[i]).SetFemaleSetNo;
                        var ms = ((FrmShow)ChartGrid2.Children[i]).SetMaleSetNo;

                        ((FrmShow)ChartGrid2.Children[i])._groupName = LayoutControls.ayey.SelectedItem.ToString();
                        ((FrmShow)ChartGrid2.Children[i])._subGroupName = LayoutControls.SignSecondCombo.SelectedItem.ToString();
                        // Only forms whose gPackageType is 17 are refreshed through
                        // CallAfterSetChange; the others just get the new names.
                        if ((package >= 1))
                        {
                            if ((package == 17))
                            {
                                ((FrmShow)ChartGrid2.Children[i]).CallAfterSetChange();
                            }
                        }
                    }
                }
                FrmShow.OuterCall = false;
            }
            // Tab flags are updated on both branches.
            UpdateTabFlags();
        }

        /// <summary>
        /// Skips the save entirely when SubGroupColors is null. Colors are stored as "R,G,B" entries
        /// joined by '#'. An empty array stores twelve default entries.
        /// </summary>
        private void SaveStatisticsRule()
        {
            var tColors = "";
            if ((GlobalState.ServiceClient.SubGroupColors != null))
            {
                if ((GlobalState.ServiceClient.SubGroupColors.Length == 0))
                {
                    tColors = "0,100,0#225,0,0#255,0,255#100,0,150#0,138,255#81,36,12#0,100,0#225,0,0#255,0,255#100,0,150#0,138,255#81,36,12";
                }
                else
                {
                    // Each color becomes "R,G,B#", and the last '#' is removed after the loop.
                    // Example: (10,20,30) and (0,0,255) give "10,20,30#0,0,255".
                    for (int i = 0; i <= GlobalState.ServiceClient.SubGroupColors.Length - 1; i++)
                    {
                        string temp = tColors;
                        tColors = temp + GlobalState.ServiceClient.SubGroupColors[i].R + ",";
                        tColors = tColors + GlobalState.ServiceClient.SubGroupColors[i].G + ",";
                        tColors = tColors + GlobalState.ServiceClient.SubGroupColors[i].B + "#";
                    }
                    tColors = tColors.Substring(0, tColors.Length - 1);
                }

                // With an empty ColumnNameList the group fields are saved empty, and with an empty
                // EventColumnList the event fields are saved empty.
                if ((GlobalState.ServiceClient.ColumnNameList.Length == 0))
                {
                    GlobalState.ServiceClient.ColumnName = "";
                    GlobalState.ServiceClient.GroupName = "";
                    GlobalState.ServiceClient.SubGroupName = "";
                }

                if ((GlobalState.ServiceClient.EventColumnList.Length == 0))
                {
                    GlobalState.ServiceClient.EventName = "";
                    GlobalState.ServiceClient.EventColumnName = "";
                }

                // The UPDATE has no WHERE clause, so these values are written to every row of
                // StatisticsData.
                string upString = "update  StatisticsData set DataBaseName='" + EscapeSqlLiteral(GlobalState.ServiceClient.DataBaseName) + "',ColumnName='" + EscapeSqlLiteral(GlobalState.ServiceClient.ColumnName) + "', GroupName='" + EscapeSqlLiteral(GlobalState.ServiceClient.GroupName) + "', SubGroupName='" + EscapeSqlLiteral(GlobalState.ServiceClient.SubGroupName) + "', EventName='" + EscapeSqlLiteral(GlobalState.ServiceClient.EventName) + "', EventColumnName='" + EscapeSqlLiteral(GlobalState.ServiceClient.EventColumnName) + "', LagnaRashiFilter='" + EscapeSqlLiteral(GlobalState.ServiceClient.LagnaRashiFilter) + "', PathName='" + EscapeSqlLiteral(GlobalState.ServiceClient.PathName) + "', PathArray='" + EscapeSqlLiteral(GlobalState.ServiceClient.PathArray) + "', SubGroupColors='" + tColors + "'";
                DBModule.GetExecuteNonQuery(upString, "LeoStatistics", false);
            }
        }

        /// <summary>
        /// Needs ayff text and a template in DetailsSecondCombo, plus a selection in AspectCombo or
        /// HouseThirdCombo. If any of these is missing, a message box is shown and nothing is
        /// rebuilt.
        /// </summary>
        public void ValidateAndSave()
        {
            if ((LayoutControls.ayff.Text != null) && (LayoutControls.DetailsSecondCombo.SelectedItem != null))
            {
                if ((LayoutControls.AspectCombo.SelectedItem != null) || (LayoutControls.HouseThirdCombo.SelectedItem != null))
                {
                    // The rebuild steps run inside a DisposableScope, whose Dispose runs when the
                    // block ends, including when an exception leaves it.
                    using (new DisposableScope())
                    {
                        GlobalState.ServiceClient.ShowDashas = false;
                        GlobalState.ServiceClient.ShowDegrees = GlobalState.ServiceClient.ShowNakshatras = false;
                        // Uses HouseTable in whatever state the last ApplyFilterMode or
                        // ApplyRowFilter left it.
                        FillPalmRowsSimple(GlobalState.ServiceClient.HouseTable);
                        CopyRowsToSnapshot(chartDataTable);
                        RebuildChartData();
                        // ReportTabs must have a selected tab whose Content is a Grid or null. The
                        // null case is skipped, but a missing tab or any other content type throws
                        // in the casts.
                        var yGrid = ((Grid)((TabItem)ReportTabs.SelectedItem).Content);
                        if (yGrid != null)
                        {
                            ApplyToFormsInGrid(yGrid);
                        }
                        UpdateTabFlags();
                    }
                    // Returns here so that the error message below is shown only when a check
                    // fails.
                    return;
                }
            }
            System.Windows.MessageBox.Show("Please select correct option");
        }
    }
}
