/*
 * Builds and refreshes the right-hand content of a panchang and varshphal form from three
 * selection indexes, optMain, optSub and optSubSub. RefreshView handles the panchang side and
 * RefreshVarshData handles the varshphal side: each pushes the current settings into a lazily
 * created view and puts that view in ContentPanel or ContentGrid only when the selections differ
 * from the bkpOpt values saved at the end of the previous run. The festival menu, the sub-event
 * menus, the period combo and the date picker all feed CurrentDate, selectedMonth and the event
 * fields, then call GetPackageOnSelection with planetDegreeView.ForceRun raised when the selection
 * changed. GlobalFunction.ActiveSet is swapped to the set a calculation needs and cleared
 * afterwards. dateChangeFlag is raised around each programmatic write to EventDatePicker.
 */
#pragma warning disable 1591
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Microsoft.Win32;
using System.Data;
using System.Windows.Controls;
using DallaRa;
using System.Resources;

namespace Horoscope
{
    public partial class FrmShow : UserControl
    {
        /// <summary>
        /// Runs the panchang-side display for optMain. It makes CopiedSet active, creates the
        /// shared calendarPanchang and dasaTransitView on first use, and pushes the settings into
        /// planetDegreeView (or dasaTransitView for optMain 4). It then records the selections in
        /// the bkpOpt fields and clears ActiveSet. The settings are pushed on every call, but the
        /// panels are rebuilt only when a compared selection changed, so a repeat call with the
        /// same indexes updates the control already on screen.
        /// </summary>
        void RefreshView()   //Sub for Display User Tables
        {
            // The views called below read GlobalFunction.ActiveSet, so CopiedSet must be active
            // before any setter runs. The method sets it back to null at the end, so callers
            // cannot rely on it afterwards.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = CopiedSet;
            // The 12:00:00 time is set only when the object is first created. Later calls keep
            // whatever time calendarPanchang already holds, and BuildFestivalMenu or
            // AddSubEventMenu can create it first without setting a time.
            if (calendarPanchang == null)
            {
                calendarPanchang = new Panchang();
                calendarPanchang.PanchtxtTime = new TmType();
                calendarPanchang.PanchtxtTime.Hour = 12;
                calendarPanchang.PanchtxtTime.Minute = 0;
                calendarPanchang.PanchtxtTime.Second = 0;
            }

            if (dasaTransitView == null)
            {
                dasaTransitView = new PanchangTransit();
            }

            // Cases 0, 1, 3 and 5 differ only in case 5 forcing the day to 1. Cases 8 and 9 set
            // aiza true, call ajob only, and compare only optMain. Cases 2, 6 and 7 also compare
            // optSubSub, so a change in the third menu alone re-adds the view.
            switch (optMain)
            {
                case 0:
                case 1:
                case 3: //---- Calculate Output and Display it on False at Same location
                    {
                        // A single planetDegreeView instance is shared by every planet-degree
                        // case, so state set by one case (for example the festival values from
                        // case 7) stays on it when another case runs.
                        if (planetDegreeView == null)
                        {
                            planetDegreeView = new LeoPlanetDegree();
                        }
                        planetDegreeView.SetLayout(TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;
                        planetDegreeView.ajnz(gPackageType);
                        planetDegreeView.ajnw(LanguageCode);
                        planetDegreeView.ajny(LanguageChangeFlag);
                        planetDegreeView.SetPanchang(calendarPanchang);
                        planetDegreeView.SetDateType(CurrentDate);
                        // The flag values are assigned immediately before each selector call: aiza
                        // is false before ajob, and aiyz is true before ajod. Reordering these
                        // lines changes the flag value that each call sees.
                        planetDegreeView.aiza = false;
                        planetDegreeView.ajob(optMain);
                        planetDegreeView.aiyz = true;
                        planetDegreeView.ajod(optSub);
                        // WPF allows an element only one visual parent, so ContentPanel is cleared
                        // before the same instance is added again. When both indexes are unchanged
                        // (for example optMain 1 and optSub 2 twice in a row), neither panel is
                        // touched and the control already displayed is simply recalculated.
                        if (optMain != bkpOptMain || optSub != bkpOptSub)
                        {
                            ContentGrid.Children.Clear();
                            this.ContentPanel.Children.Clear();
                            this.ContentPanel.Children.Add(planetDegreeView);
                        }
                        break;
                    }
                // Unlike cases 0, 1 and 3, aiyz is false while ajod runs and is set true only for
                // the following ajof(optSubSub) call. Here optSubSub also takes part in the
                // rebuild test.
                case 2: //---Rashichkara ,varshphal ,Days and cycle----
                    {
                        if (planetDegreeView == null)
                        {
                            planetDegreeView = new LeoPlanetDegree();
                        }
                        planetDegreeView.SetLayout(TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;
                        planetDegreeView.ajnz(gPackageType);
                        planetDegreeView.ajnw(LanguageCode);
                        planetDegreeView.ajny(LanguageChangeFlag);
                        planetDegreeView.SetPanchang(calendarPanchang);
                        planetDegreeView.SetDateType(CurrentDate);
                        planetDegreeView.aiza = false;
                        planetDegreeView.ajob(optMain);
                        planetDegreeView.aiyz = false;
                        planetDegreeView.ajod(optSub);
                        planetDegreeView.aiyz = true; planetDegreeView.ajof(optSubSub);
                        if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                        {
                            ContentGrid.Children.Clear();
                            this.ContentPanel.Children.Clear();
                            this.ContentPanel.Children.Add(planetDegreeView);
                        }
                        break;
                    }
                // The dasa and transit view takes CopiedSet by reference into its loadfile through
                // three Copy calls rather than through SetPanchang. UpdateVisibility comes after
                // all the setters so that it sees the chart index and chart type set just before
                // it.
                case 4:
                    {
                        dasaTransitView.SetPackageKind(gPackageType);
                        dasaTransitView.SetLanguageCode(LanguageCode);
                        dasaTransitView.SetDateType(CurrentDate);
                        dasaTransitView.loadfile.CopyAstroOptions(ref CopiedSet);
                        dasaTransitView.loadfile.CopyCalculations(ref CopiedSet);
                        dasaTransitView.loadfile.CopyInputVars(ref CopiedSet);

                        dasaTransitView.SetDisplayMode(LanguageChangeFlag);
                        dasaTransitView.SetChartIndex(optMain);
                        dasaTransitView.SetChartType(optSub);
                        dasaTransitView.UpdateVisibility();

                        if (optMain != bkpOptMain || optSub != bkpOptSub)
                        {
                            ContentGrid.Children.Clear();
                            this.ContentPanel.Children.Clear();
                            this.ContentPanel.Children.Add(dasaTransitView);

                        }
                        break;
                    }
                case 5: //---- Calculate Output and Display it on False at Same location
                    {
                        // The day is forced to 1 before SetDateType, so the view always receives
                        // the first of the picked month. Unlike case 6, the date picker is not
                        // rewritten here and keeps the user's day.
                        CurrentDate.Day = 1;
                        if (planetDegreeView == null)
                        {
                            planetDegreeView = new LeoPlanetDegree();
                        }
                        planetDegreeView.SetLayout(TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;
                        planetDegreeView.ajnz(gPackageType);
                        planetDegreeView.ajnw(LanguageCode);
                        planetDegreeView.ajny(LanguageChangeFlag);
                        planetDegreeView.SetPanchang(calendarPanchang);
                        planetDegreeView.SetDateType(CurrentDate);
                        planetDegreeView.aiza = false;
                        planetDegreeView.ajob(optMain);
                        planetDegreeView.aiyz = true;
                        planetDegreeView.ajod(optSub);
                        if (optMain != bkpOptMain || optSub != bkpOptSub)
                        {
                            ContentGrid.Children.Clear();
                            this.ContentPanel.Children.Clear();
                            this.ContentPanel.Children.Add(planetDegreeView);
                        }
                        break;
                    }
                case 6: //---- Calculate Output and Display it on False at Same location
                    {
                        // Nullable.Value throws when the picker has no date, so a date must be
                        // selected. Only optSub 0 with optSubSub 2 or 3 keeps the picked day; for
                        // example, 15 March with optSubSub 1 becomes 1 March.
                        if (optSub == 0 && optSubSub >= 2 && optSubSub < 4)
                            CurrentDate.Day = EventDatePicker.SelectedDate.Value.Day;
                        else
                            CurrentDate.Day = 1;
                        
                        // For optSub 6 to 12 the date moves to the start of the year, so 15 March
                        // becomes 1 January of the same year, regardless of the branch above.
                        if (optSub >= 6 && optSub < 13)
                        {
                            CurrentDate.Day = 1;
                            CurrentDate.Month = 1;
                        }

                        // The picker is set to the adjusted CurrentDate so that the screen matches
                        // what the view receives. dateChangeFlag marks this write as coming from
                        // code.
                        dateChangeFlag = true;
                        EventDatePicker.SelectedDate = new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
                        dateChangeFlag = false;

                        if (planetDegreeView == null)
                        {
                            planetDegreeView = new LeoPlanetDegree();
                        }
                        planetDegreeView.SetLayout(TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;
                        planetDegreeView.ajnz(gPackageType);
                        planetDegreeView.ajnw(LanguageCode);
                        planetDegreeView.ajny(LanguageChangeFlag);
                        planetDegreeView.SetPanchang(calendarPanchang);
                        planetDegreeView.SetDateType(CurrentDate);
                        planetDegreeView.aiza = false;
                        planetDegreeView.ajob(optMain);
                        // With optSub 1, aiyz is true for ajod and ajof is never called. With
                        // optSub 0 or 3, aiyz is false during ajod and is then raised for
                        // ajof(optSubSub), the same pattern as case 2.
                        if (optSub == 0 || optSub >= 2) planetDegreeView.aiyz = false; else planetDegreeView.aiyz = true;
                        planetDegreeView.ajod(optSub);
                        if (optSub == 0 || (optSub >= 2))
                        {
                            planetDegreeView.aiyz = true;
                            planetDegreeView.ajof(optSubSub);
                        }
                        if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                        {
                            ContentGrid.Children.Clear();
                            this.ContentPanel.Children.Clear();
                            this.ContentPanel.Children.Add(planetDegreeView);
                        }
                        break;
                    }
                // Festival mode. The event, group, samvat and month values come from
                // AddSubEventMenu, the menu click handlers, UpdateFestivalDisplay and
                // OnDateChanged, and they must all be pushed before ajob and the selector calls.
                // Here ajof runs before ajod, the reverse of case 2.
                case 7:
                    {
                        if (planetDegreeView == null)
                        {
                            planetDegreeView = new LeoPlanetDegree();
                        }
                        planetDegreeView.SetLayout(TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;
                        planetDegreeView.ajnz(gPackageType);
                        planetDegreeView.ajnw(LanguageCode);
                        planetDegreeView.ajny(LanguageChangeFlag);
                        planetDegreeView.SetPanchang(calendarPanchang);
                        planetDegreeView.SetDateType(CurrentDate);
                        //Set Values For Panchang Festival
                        planetDegreeView.SetLocation(PanchangFestivalStr);
                        planetDegreeView.SetFillSubEvents(fillSubEventsFlag);
                        planetDegreeView.SetFestivalMonth(eventCat);
                        planetDegreeView.SetFestivalYear(eventID);
                        planetDegreeView.SetFestivalName(eventText);
                        planetDegreeView.SetFestivalDay(eventVal);
                        planetDegreeView.SetFestivalCount(groupID);
                        planetDegreeView.SetSamvatIndex(calendarSamvat);
                        planetDegreeView.SetMahIndex(selectedMonth);
                        planetDegreeView.aiza = false;
                        planetDegreeView.ajob(optMain);
                        planetDegreeView.aiyz = false;
                        planetDegreeView.ajof(optSubSub);
                        planetDegreeView.aiyz = true;
                        planetDegreeView.ajod(optSub);
                        if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                        {
                            ContentGrid.Children.Clear();
                            this.ContentPanel.Children.Clear();
                            this.ContentPanel.Children.Add(planetDegreeView);
                        }
                        break;
                    }
                case 8:
                case 9: //---- Calculate Output and Display it on False at Same location
                    {
                        // As in case 5, the view receives the first of the month while the picker
                        // keeps its date. Only optMain is compared, so changing optSub alone never
                        // re-adds the view.
                        CurrentDate.Day = 1;
                        if (planetDegreeView == null)
                        {
                            planetDegreeView = new LeoPlanetDegree();
                        }
                        planetDegreeView.SetLayout(TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;
                        planetDegreeView.ajnz(gPackageType);
                        planetDegreeView.ajnw(LanguageCode);
                        planetDegreeView.ajny(LanguageChangeFlag);
                        planetDegreeView.SetPanchang(calendarPanchang);
                        planetDegreeView.SetDateType(CurrentDate);
                        planetDegreeView.aiza = true;
                        planetDegreeView.ajob(optMain);
                        if (optMain != bkpOptMain)
                        {
                            ContentGrid.Children.Clear();
                            this.ContentPanel.Children.Clear();
                            this.ContentPanel.Children.Add(planetDegreeView);
                        }
                        break;
                    }
            }
            // The backups are written after the switch so that the next call compares against the
            // selections displayed now. The rebuild tests above depend on these values being
            // current.
            bkpOptMain = optMain;
            bkpOptSub = optSub;
            bkpOptSubSub = optSubSub;
            // Only festival items 3 and 5 report a date back. This relies on planetDegreeView
            // existing, which case 7 guarantees before this point.
            if (optMain == 7)
            {
                //Calculation Date Change
                if (optSubSub == 3 || optSubSub == 5)
                {
                    // The view's computed date replaces the whole CurrentDate, not just the day.
                    // The picker is then updated under dateChangeFlag so that it shows that date.
                    CurrentDate = planetDegreeView.GetMahDate();

                    dateChangeFlag = true;
                    EventDatePicker.SelectedDate = new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
                    dateChangeFlag = false;
                    
                    // samvatDate is read back from the view alongside the date.
                    samvatDate = planetDegreeView.GetSamvatDate();

                    // Item 5 also shows the samvat index on the count button and keeps it in calendarSamvat
                    // for the next run.
                    if (optSubSub == 5)
                    {
                        CountButton.Content = planetDegreeView.GetSamvatIndex();
                        calendarSamvat = planetDegreeView.GetSamvatIndex();
                    }
                }

            }
            // Cleared so that no later code runs against CopiedSet by accident;
            // UpdateFestivalDisplay and ConvertLunarToGregorian fall back to LocalActiveSet when
            // they find it null.
            GlobalFunction.ActiveSet = null;

        }

        /// <summary>
        /// Rebuilds RuleMenuItem from the segments of the FestivalOptNm resource, one menu item per
        /// segment, each tagged with the option number it selects. It then restores the header for
        /// the current optSubSub and refills the period combo.
        /// </summary>
        void BuildFestivalMenu()
        {
            string[] LunarIndexOrg = GlobalState.ExpandTemplateSegments(languageResources.GetString("FestivalOptNm"), ref languageResources);
            // map swaps positions 4 and 5 and is its own inverse: segment 4 carries tag 5 and
            // segment 5 carries tag 4. The header lookup LunarIndexOrg[map[optSubSub]] therefore
            // finds the item whose tag equals optSubSub. The resource must split into at most six
            // segments, or map[lunarIndex] goes out of range.
            int[] map = new int[] { 0, 1, 2, 3, 5, 4 };
            this.RuleMenuItem.Items.Clear();
            Int32 lunarIndex;
            for (lunarIndex = 0; lunarIndex < LunarIndexOrg.Length; lunarIndex++)
            {
                MenuItem mnItem = new MenuItem();
                mnItem.Header = LunarIndexOrg[lunarIndex];
                mnItem.Tag = map[lunarIndex];
                mnItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                mnItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                mnItem.FontFamily = fontSettings.TextFamily25;
                mnItem.FontSize = fontSettings.TextSize15;
                // ForceRun is raised only when the clicked tag differs from the current optSubSub,
                // so clicking the active item again reuses the computed output. Option 5 also
                // refreshes the samvat counter, and option 4 skips GetPackageOnSelection because
                // its sub-menu items trigger the run themselves.
                mnItem.PreviewMouseLeftButtonDown += (e, p) =>
                {
                    #region "Festival"
                    if (optSubSub != (byte)Convert.ToInt32(((MenuItem)e).Tag))
                        planetDegreeView.ForceRun = true;
                    else
                        planetDegreeView.ForceRun = false;
                    optSubSub = (byte)Convert.ToInt32(((MenuItem)e).Tag);
                    // fillSubEventsFlag stays false while the layout and period list are refreshed, and becomes
                    // true only after the selection has been applied.
                    fillSubEventsFlag = false;
                    RuleMenuItem.Header = ((MenuItem)e).Header.ToString().Trim();
                    ResetLayout();
                    RefreshPeriodList();
                    if (optSubSub == 5)
                    {
                        if (calendarPanchang == null)
                        {
                            calendarPanchang = new Panchang();
                        }
                        UpdateFestivalDisplay();
                    }
                    if (optSubSub != 4) GetPackageOnSelection();
                    fillSubEventsFlag = true;
                    #endregion
                };
                // Only the item tagged 4 receives sub-event menus, and only when
                // PanchangFestivalStr is non-empty. Building them also resets the event fields to
                // the first event.
                if (map[lunarIndex] == 4)
                {
                    if (PanchangFestivalStr != "")
                    {
                        AddSubEventMenu(PanchangFestivalStr, ref mnItem);
                    }
                }
                this.RuleMenuItem.Items.Add(mnItem);
            }
            // optSubSub must be 0 to 5 here, or the map lookup throws.
            RuleMenuItem.Header = LunarIndexOrg[map[optSubSub]];
            RefreshPeriodList();
        }

        /// <summary>
        /// Fills the festival day counters for CurrentDate and shows the resulting calendarSamvat value on
        /// the count button.
        /// </summary>
        void UpdateFestivalDisplay()   //Sub For Get Festival Day Numbers
        {
            // The fallback happens only when no set is active. If another set is active, the
            // calculation runs against that set instead of LocalActiveSet.
            if (GlobalFunction.ActiveSet == null)
            {
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = LocalActiveSet;
            }
            // All six out fields are overwritten from CurrentDate. calendarSamvat is the value
            // that RefreshView later passes to SetSamvatIndex in festival mode.
            calendarPanchang.CallAfterCalanderChange(CurrentDate, out calendarPaksha, out calendarTithi, out calendarSamvat, out calendarSaka, out calendarMonth, out calendarAdhik);
            CountButton.Content = calendarSamvat;
        }
        /// <summary>
        /// A group item's Tag is the index of the first row of its group in subEventsTable, so
        /// reading GroupID from that row identifies the group. The event fields are left as they
        /// are; only groupID and ForceRun change.
        /// </summary>
        void OnGroupMenuClick(object sender, MouseButtonEventArgs e)//Sub For Chart Selection mechanism
        {
            Int32 Temp1 = Convert.ToInt32(((MenuItem)sender).Tag);
            if (groupID != Convert.ToInt32(subEventsTable.Rows[Temp1]["GroupID"]))
            {
                groupID = Convert.ToInt32(subEventsTable.Rows[Temp1]["GroupID"]);
                planetDegreeView.ForceRun = true;
            }
            else planetDegreeView.ForceRun = false;
            GetPackageOnSelection();
        }
        /// <summary>
        /// Builds the sub-menus of m from the rows that FillSubEvents returns. Each run of
        /// consecutive rows with the same GroupID becomes one group item tagged with the run's
        /// first row, with one child per event row. For example, GroupIDs 1, 1, 2, 1 give three
        /// groups: rows 0–1, row 2 and row 3. Finally the first row is loaded as the default event.
        /// </summary>
        void AddSubEventMenu(string xString, ref MenuItem m)//Subpoutine for Festival Outputs Customise As per User
        {
            int Temp1 = 0;
            m.Items.Clear();
            if (calendarPanchang == null)
            {
                calendarPanchang = new Panchang();
            }

            // The current fillSubEventsFlag is handed to the panchang before filling.
            // BuildFestivalMenu's click handler holds it false while it refreshes and sets it true
            // afterwards.
            calendarPanchang.FillSubEventFlag = fillSubEventsFlag;
            subEventsTable = new DataTable();
            subEventsTable = calendarPanchang.FillSubEvents(xString, LanguageCode);
            // With no rows, m is left with no sub-items and the event fields keep their previous
            // values.
            if (subEventsTable.Rows.Count == 0) return;
            Temp1 = Convert.ToInt32(subEventsTable.Rows[0]["GroupID"]);
            MenuItem mnItem = new MenuItem();
            mnItem.Header = Convert.ToString(subEventsTable.Rows[0]["GroupName"]);
            mnItem.Tag = 0;
            mnItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            mnItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            mnItem.FontFamily = fontSettings.TextFamily25;
            mnItem.FontSize = fontSettings.TextSize15;
            mnItem.PreviewMouseLeftButtonDown += OnGroupMenuClick;

            for (Int32 eventRow = 0; eventRow < subEventsTable.Rows.Count; eventRow++)
            {
                // A change in GroupID closes the current group item (adding it to m) and opens a
                // new one whose Tag is this row's index, which OnGroupMenuClick reads back as a
                // row number.
                if (Temp1 != Convert.ToInt32(subEventsTable.Rows[eventRow]["GroupID"]))
                {
                    Temp1 = Convert.ToInt32(subEventsTable.Rows[eventRow]["GroupID"]);
                    m.Items.Add(mnItem);
                    mnItem = new MenuItem();
                    mnItem.Header = Convert.ToString(subEventsTable.Rows[eventRow]["GroupName"]);
                    mnItem.Tag = eventRow;
                    mnItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    mnItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    mnItem.FontFamily = fontSettings.TextFamily25;
                    mnItem.FontSize = fontSettings.TextSize15;
                    mnItem.PreviewMouseLeftButtonDown += OnGroupMenuClick;
                }
                // After the switch above, Temp1 always equals this row's GroupID, so every row
                // produces a child event item.
                if ((Temp1 == Convert.ToInt32(subEventsTable.Rows[eventRow]["GroupID"])))
                {
                    MenuItem mnItem2 = new MenuItem();
                    mnItem2.Header = Convert.ToString(subEventsTable.Rows[eventRow]["EventName"]);
                    mnItem2.Tag = eventRow;
                    mnItem2.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    mnItem2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    mnItem2.FontFamily = fontSettings.TextFamily25;
                    mnItem2.FontSize = fontSettings.TextSize15;
                    mnItem2.PreviewMouseLeftButtonDown += (dp, ip) =>
                    {
                        // The tag is the row index into subEventsTable, so the table must stay the same
                        // while the menu is open.
                        subEventRow = Convert.ToInt32(((MenuItem)dp).Tag);
                        // The event fields are replaced only when a different EventID is picked.
                        // groupID is reset to 0 at the same time, so choosing an event clears any
                        // earlier group choice.
                        if (eventID != Convert.ToInt32(subEventsTable.Rows[subEventRow]["EventID"]))
                        {
                            planetDegreeView.ForceRun = true;
                            eventVal = Convert.ToInt32(subEventsTable.Rows[subEventRow]["EventVal"]);
                            eventCat = Convert.ToInt32(subEventsTable.Rows[subEventRow]["EventCategory"]);
                            eventText = subEventsTable.Rows[subEventRow]["EventText"].ToString();
                            eventID = Convert.ToInt32(subEventsTable.Rows[subEventRow]["EventID"]);
                            groupID = 0;
                        }
                        else planetDegreeView.ForceRun = false;
                        GetPackageOnSelection();
                    };
                    mnItem.Items.Add(mnItem2);
                }
            }
            // The last open group is added here, because the loop adds a group item only when the
            // next group starts.
            m.Items.Add(mnItem);
            if (subEventsTable.Rows.Count > 0)
            {
                // The first row becomes the current event every time the menu is rebuilt,
                // replacing any earlier click selection. groupID is not touched here.
                eventVal = Convert.ToInt32(subEventsTable.Rows[0]["EventVal"]);
                eventCat = Convert.ToInt32(subEventsTable.Rows[0]["EventCategory"]);
                eventText = subEventsTable.Rows[0]["EventText"].ToString();
                eventID = Convert.ToInt32(subEventsTable.Rows[0]["EventID"]);
            }
        }

        /// <summary>
        /// Copies the picked date into CurrentDate and then adjusts it by festival option. Option 3
        /// converts lunar month selectedMonth to a Gregorian date, and option 1 moves the date to
        /// month selectedMonth. It writes the result back to the picker and always forces a
        /// recalculation.
        /// </summary>
        void OnDateChanged(object sender, SelectionChangedEventArgs e)//Sub For Get Panchang Date Value
        {
            // isFillingPeriodList is true while RefreshPeriodList fills the combo, so selection events from that
            // refill are ignored.
            if (isFillingPeriodList) return;

            // The picker must hold a date, since Value throws on an empty Nullable.
            CurrentDate.Day = EventDatePicker.SelectedDate.Value.Day;
            CurrentDate.Month = EventDatePicker.SelectedDate.Value.Month;
            CurrentDate.Year = EventDatePicker.SelectedDate.Value.Year;

            // The combo index starts at 0 while selectedMonth is a 1-based month or lunar month number.
            selectedMonth = ReportCombo.SelectedIndex + 1;
            // The leap flag is reset on every change, so conversions started from here always pass
            // 0.
            lunarLeapFlag = 0;
            if (optSubSub == 3)
            {
                ConvertLunarToGregorian();
            }
            else if (optSubSub == 1)
            {
                //Replace day in calander if more than nos of days available
                DateTime t1 = new DateTime();
                t1 = EventDatePicker.SelectedDate.Value;
                // Moves the date to the chosen month, and AddMonths clamps the day: 31 January
                // with selectedMonth 2 becomes 28 or 29 February.
                t1 = t1.AddMonths(selectedMonth - t1.Month);
                // The year is copied as well, because AddMonths keeps the same year for an in-year
                // move; for example, from 10 December with selectedMonth 1 it subtracts 11 months
                // to reach 10 January of that year.
                CurrentDate.Day = t1.Day;
                CurrentDate.Month = t1.Month;
                CurrentDate.Year = t1.Year;
            }

            dateChangeFlag = true;
            EventDatePicker.SelectedDate = new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
            dateChangeFlag = false;

            // ForceRun is raised unconditionally, so even re-picking the same date recalculates.
            planetDegreeView.ForceRun = true;
            GetPackageOnSelection();
        }

        /// <summary>
        /// Converts CurrentDate from lunar month selectedMonth to a Gregorian date; it falls back to
        /// LocalActiveSet only when no set is active.
        /// </summary>
        void ConvertLunarToGregorian()     //Sub For Convert Lunar to Gregorian
        {
            if (GlobalFunction.ActiveSet == null)
            {
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = LocalActiveSet;
            }
            // The converted value replaces all of CurrentDate, including the year.
            CurrentDate = calendarPanchang.CalendarLunarToGregorian(CurrentDate, selectedMonth, lunarLeapFlag);
        }
        /// <summary>
        /// Resyncs CurrentDate from the picker and refills ReportCombo with the list for optSubSub.
        /// The isFillingPeriodList guard around the refill makes OnDateChanged ignore the selection
        /// events it raises. For options other than 1 and 3 the combo is left with no items.
        /// </summary>
        void RefreshPeriodList()//Sub For Call Festival Index
        {
            isFillingPeriodList = true;
            CurrentDate.Day = EventDatePicker.SelectedDate.Value.Day;
            CurrentDate.Month = EventDatePicker.SelectedDate.Value.Month;
            CurrentDate.Year = EventDatePicker.SelectedDate.Value.Year;
            ReportCombo.ItemsSource = null;
            if (optSubSub == 1)
            {
                ReportCombo.ItemsSource = elementNames;
                // Month numbers are 1-based and the combo index is 0-based, so March selects index
                // 2.
                ReportCombo.SelectedIndex = CurrentDate.Month - 1;
            }
            else if (optSubSub == 3)
            {
                ReportCombo.ItemsSource = mahNames;
                Int32 tempY, tempM, Day, day1;
                if (calendarPanchang == null)
                {
                    calendarPanchang = new Panchang();
                }
                // GetMah runs against LocalActiveSet, and ActiveSet is left null afterwards
                // regardless of what it held before this call.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = LocalActiveSet;
                calendarPanchang.GetMah(CurrentDate, out tempY, out tempM, out Day, out day1);
                GlobalFunction.ActiveSet = null;
                // tempY is 1-based, so 1 selects the first lunar month; selectedMonth keeps the same
                // 1-based value for OnDateChanged.
                ReportCombo.SelectedIndex = tempY - 1;
                selectedMonth = tempY;
            }
            isFillingPeriodList = false;
        }

        /// <summary>
        /// Works out the varshphal time-correction code for DOB and stores the code and its numeric
        /// value on LocalActiveSet. It takes the first non-empty name among the city, state and
        /// country corrections. When there is no name, or the lookup returns an empty code, it uses
        /// "S". Any exception is swallowed, so fields written before the failure keep their new
        /// values and the rest keep their old ones.
        /// </summary>
        public void CheckTimeCorrection(string DOB)   //Sub For Set Time Correction of Varshphal City
        {
            string corrName = string.Empty;
            string dateString = string.Empty;
            try
            {
                string zoneString;
                string corrCode = string.Empty;
                DtType dobDate = new DtType();
                dobDate.StrToDtType(DOB);
                dateString = DOB;
                if (LocalActiveSet.VarshCityTimeCorr.Length > 0)
                {
                    corrName = LocalActiveSet.VarshCityTimeCorr;
                }
                else if (LocalActiveSet.VarshStateTimeCorr.Length > 0)
                {
                    corrName = LocalActiveSet.VarshStateTimeCorr;
                }
                else if (LocalActiveSet.VarshCountryTimeCorr.Length > 0)
                {
                    corrName = LocalActiveSet.VarshCountryTimeCorr;
                }
                else
                {
                    corrName = string.Empty;
                }
                // zoneString starts as the text form of the varshphal longitude;
                // GetTimeCorrectionCode receives it by ref and may replace it before it is parsed
                // into VarshZone below.
                zoneString = LocalActiveSet.VarshLongitude.LatLongToStr2();
                CityDB.TimeCorrection timeCorrection = new CityDB.TimeCorrection();
                if (corrName.Length > 0)
                {
                    corrCode = timeCorrection.GetTimeCorrectionCode(corrName, dateString, LocalActiveSet.VarshLongitude.StrDeg(), ref zoneString, false);
                }
                else
                {
                    corrCode = "S";
                }
                if (corrCode == "")
                {
                    corrCode = "S";
                }
                try
                {
                    // A zone string that fails to parse is ignored here so that the correction
                    // code is still stored.
                    if (zoneString.Length > 0)
                    {
                        LocalActiveSet.VarshZone.StrToLatLongType(zoneString);
                        GlobalState.ZoneDirection = GlobalFunction.DirectionLbl(LocalActiveSet.VarshZone.Direction);
                    }
                }
                catch (Exception)
                {
                }
                LocalActiveSet.VarshTCorString = corrCode;
                // Convert.ToChar(string) needs exactly one character, so corrCode must be a single
                // character for the index lookup. Otherwise the exception reaches the outer catch
                // after VarshTCorString has already been set.
                LocalActiveSet.VarshTCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(LocalActiveSet.VarshTCorString)));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Prepares the varshphal set and then shows the varshphal view for optMain. The set is
        /// recopied from LocalActiveSet when birth date, time, varshphal place, zone or correction
        /// differ. The varshphal date is recomputed when that happened, when the current and
        /// previous varshphal years differ, or when the prediction year is not pageEnd. The edit
        /// buttons follow the last prediction view.
        /// </summary>
        void RefreshVarshData()//Sub For Packages
        {
            GlobalFunction.MaleSet = null;
            GlobalFunction.MaleSet = MaleSet;
            LocalVarshSet.InitReq = false;
            // The first mismatch is enough; for example, with the same date but a different minute
            // in TOB, the TOB branch sets InitReq and the later checks are skipped.
            if (LocalVarshSet.DOB.Year != LocalActiveSet.DOB.Year || LocalVarshSet.DOB.Month != LocalActiveSet.DOB.Month || LocalVarshSet.DOB.Day != LocalActiveSet.DOB.Day)
            {
                LocalVarshSet.InitReq = true;
            }
            else if (LocalVarshSet.TOB.Hour != LocalActiveSet.TOB.Hour || LocalVarshSet.TOB.Minute != LocalActiveSet.TOB.Minute || LocalVarshSet.TOB.Second != LocalActiveSet.TOB.Second)
            {
                LocalVarshSet.InitReq = true;
            }
            else if (LocalVarshSet.VarshLatitude.Deg != LocalActiveSet.VarshLatitude.Deg || LocalVarshSet.VarshLatitude.Min != LocalActiveSet.VarshLatitude.Min || LocalVarshSet.VarshLatitude.Sec != LocalActiveSet.VarshLatitude.Sec || LocalVarshSet.VarshLatitude.Direction != LocalActiveSet.VarshLatitude.Direction)
            {
                LocalVarshSet.InitReq = true;
            }
            else if (LocalVarshSet.VarshLongitude.Deg != LocalActiveSet.VarshLongitude.Deg || LocalVarshSet.VarshLongitude.Min != LocalActiveSet.VarshLongitude.Min || LocalVarshSet.VarshLongitude.Sec != LocalActiveSet.VarshLongitude.Sec || LocalVarshSet.VarshLongitude.Direction != LocalActiveSet.VarshLongitude.Direction)
            {
                LocalVarshSet.InitReq = true;
            }
            else if (LocalVarshSet.VarshZone.Deg != LocalActiveSet.VarshZone.Deg || LocalVarshSet.VarshZone.Min != LocalActiveSet.VarshZone.Min || LocalVarshSet.VarshZone.Sec != LocalActiveSet.VarshZone.Sec || LocalVarshSet.VarshZone.Direction != LocalActiveSet.VarshZone.Direction)
            {
                LocalVarshSet.InitReq = true;
            }
            else if (LocalVarshSet.VarshTCor != LocalActiveSet.VarshTCor)
            {
                LocalVarshSet.InitReq = true;
            }

            if (varshPhal == null)
            {
                varshPhal = new VarshPhal();
            }
            // isLoaded is used here as a recompute flag, starting false and raised by any of the
            // three triggers below.
            isLoaded = false;
            if (LocalVarshSet.InitReq)
            {
                LocalVarshSet.CopyInputVars(ref LocalActiveSet);
                LocalVarshSet.CopyAstroOptions(ref LocalActiveSet);
                LocalVarshSet.CopyCalculations(ref LocalActiveSet);
                LocalVarshSet.CopyVarshCityToLocalCity();
                GlobalFunction.VarshPhalSet = null;
                GlobalFunction.VarshPhalSet = LocalVarshSet;
                isLoaded = true;
            }
            //'Check for Repeated Calling to Prediction Year
            if (GlobalFunction.CurrentVarshYear != GlobalFunction.PrevVarshYear)
            {
                isLoaded = true;
            }
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
            // Astronomy data is set only when the active varshphal set reports that planet degrees
            // are not yet calculated.
            if (!GlobalFunction.ActiveSet.PlanetDegreeCalcFlag)
            {
                if (panchangAstro == null)
                {
                    panchangAstro = new Astronomy();
                }
                panchangAstro.SetAstroData();
            }
            // pageEnd is the wanted prediction year; it is stored as short on the set and also
            // becomes the DOB year before recomputing.
            if (DallaRa.GlobalFunction.VarshPhalSet.OptPredictionYear != pageEnd)
            {
                DallaRa.GlobalFunction.VarshPhalSet.OptPredictionYear = (short)pageEnd;
                isLoaded = true;
            }
            if (isLoaded)
            {
                // PrevVarshYear is zeroed before SetVarshphalDateTime. CheckTimeCorrection then
                // writes VarshZone and VarshTCor onto LocalActiveSet, which the comparison above
                // reads, so a changed correction makes the next call set InitReq.
                DallaRa.GlobalFunction.PrevVarshYear = 0;
                DallaRa.GlobalFunction.VarshPhalSet.DOB.Year = pageEnd;
                varshPhal.SetVarshphalDateTime();
                CheckTimeCorrection(DallaRa.GlobalFunction.VarshPhalSet.DOB.DateToStr());
                isLoaded = false;
            }

            switch (optMain)
            {
                case 0:
                    {
                        if (chartView == null)
                        {
                            chartView = new LeoChart();
                        }
                        chartView.SetDesignWidth(chartWidth);
                        chartView.SetDesignHeight(chartHeight);
                        chartView.SetOriginX(0d);
                        chartView.SetOriginY(0d);
                        chartView.SetPackageType(gPackageType);
                        chartView.SetVarshPhal(varshPhal);
                        // The appearance setters run only when the selection, chart layout,
                        // language or colour scheme changed. SetChartType still runs on every
                        // call, so a sub-chart change always reaches the chart.
                        if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType || chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                        {
                            chartView.UseAltTheme = false;
                            chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                            chartView.SetLanguage(LanguageCode);
                            chartView.SetChartLayout(ChartType);
                            chartView.SetTransitFlag(LanguageChangeFlag);
                        }
                        chartView.SetChartType(optSub);
                        if (optMain != bkpOptMain || optSub != bkpOptSub)
                        {
                            ContentGrid.Children.Clear();
                            this.ContentPanel.Children.Clear();
                            this.ContentPanel.Children.Add(chartView);
                        }
                        break;
                    }
                case 1: //---- Calculate Output and Display it on False at Same location
                case 3:
                    {
                        if (planetDegreeView == null)
                        {
                            planetDegreeView = new LeoPlanetDegree();
                        }
                        planetDegreeView.SetLayout(TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;
                        planetDegreeView.SetVarshPhal(varshPhal);
                        planetDegreeView.ajnz(gPackageType);
                        planetDegreeView.ajnw(LanguageCode);
                        planetDegreeView.ajny(LanguageChangeFlag);
                        planetDegreeView.aiza = false;
                        planetDegreeView.ajob(optMain);
                        planetDegreeView.aiyz = true;
                        planetDegreeView.ajod(optSub);
                        if (optMain != bkpOptMain || optSub != bkpOptSub)
                        {
                            ContentGrid.Children.Clear();
                            this.ContentPanel.Children.Clear();
                            this.ContentPanel.Children.Add(planetDegreeView);
                        }
                        break;
                    }
                // Cases 2, 4 and 5 set aiza true, call ajob only, and compare only optMain, like
                // cases 8 and 9 in RefreshView.
                case 2: //---Rashichkara ,varshphal ,Days and cycle----
                case 4:
                case 5:
                    {
                        if (planetDegreeView == null)
                        {
                            planetDegreeView = new LeoPlanetDegree();
                        }
                        planetDegreeView.SetLayout(TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;
                        planetDegreeView.SetVarshPhal(varshPhal);
                        planetDegreeView.ajnz(gPackageType);
                        planetDegreeView.ajnw(LanguageCode);
                        planetDegreeView.ajny(LanguageChangeFlag);
                        planetDegreeView.aiza = true;
                        planetDegreeView.ajob(optMain);
                        if (optMain != bkpOptMain)
                        {
                            ContentGrid.Children.Clear();
                            this.ContentPanel.Children.Clear();
                            this.ContentPanel.Children.Add(planetDegreeView);
                        }
                        break;
                    }
                case 6:
                    {
                        //for calculation of lunar year
                        if (optSub == 0)
                        {
                            dashaNameCode = 12;
                        }
                        else if (optSub == 1)
                        {
                            dashaNameCode = 10;
                        }
                        else if (optSub == 2)
                        {
                            dashaNameCode = 0;
                        }
                        if (lDasha == null)
                        {
                            lDasha = new LeoDashaDisplay();
                        }
                        lDasha.setTableFlag = TableOn;
                        // planetDegreeView may not exist yet in this path, hence the null check
                        // before setting its DisplayMode.
                        if (planetDegreeView != null) planetDegreeView.DisplayMode = TableOnOffClick;
                        lDasha.SetLocalPackage = gPackageType;
                        lDasha.SetCalcSetting = settingType;
                        lDasha.SetDashaLevel = DashaLevel;
                        lDasha.SetNextSet = NextSet;
                        lDasha.SetLocalLanguage = LanguageCode;
                        lDasha.SetLanguageChange = LanguageChangeFlag;
                        lDasha.SetDashaName = dashaNameCode;
                        if (optMain != bkpOptMain || optSub != bkpOptSub)
                        {
                            ContentGrid.Children.Clear();
                            this.ContentPanel.Children.Clear();
                            this.ContentPanel.Children.Add(lDasha);
                        }
                        break;
                    }
                case 7:
                    {
                        if (predictionView == null)
                        {
                            predictionView = new LeoPrediction();
                        }
                        predictionView.SetVarshPhal(varshPhal);
                        // Only optSub 4 uses a third selector: Section is set from ChartType,
                        // secondaryEnabled is false while SetSecondarySelector runs, and it is
                        // raised before SetTertiarySelector(optSubSub).
                        if (optSub == 4)
                        {
                            predictionView.Section = ChartType;
                        }
                        predictionView.SetPackageType(gPackageType);
                        predictionView.AyanamsaValue = TemplateWidth;
                        predictionView.SetLanguageCode(LanguageCode);
                        predictionView.SetDisplayMode(LanguageChangeFlag);
                        predictionView.primaryEnabled = false;
                        predictionView.SetPrimarySelector(optMain);
                        predictionView.SetRawValue(CouncilIndex);
                        if (optSub == 4)
                        {
                            predictionView.secondaryEnabled = false;
                            predictionView.SetSecondarySelector(optSub);
                            predictionView.secondaryEnabled = true;
                            predictionView.SetTertiarySelector(optSubSub);
                        }
                        else
                        {
                            predictionView.secondaryEnabled = true;
                            predictionView.SetSecondarySelector(optSub);
                        }
                        // The prediction view goes into ContentGrid instead of ContentPanel; both
                        // are cleared first so that only it shows.
                        if (optMain != bkpOptMain || optSub != bkpOptSub)
                        {
                            this.ContentPanel.Children.Clear();
                            ContentGrid.Children.Clear();
                            ContentGrid.Children.Add(predictionView);
                        }
                        break;
                    }
                case 8:
                    {
                        if (predictionView == null)
                        {
                            predictionView = new LeoPrediction();
                        }
                        predictionView.SetVarshPhal(varshPhal);
                        predictionView.SetPackageType(gPackageType);
                        predictionView.AyanamsaValue = TemplateWidth;
                        predictionView.SetLanguageCode(LanguageCode);
                        predictionView.SetDisplayMode(LanguageChangeFlag);
                        predictionView.primaryEnabled = false;
                        predictionView.SetPrimarySelector(optMain);
                        predictionView.SetRawValue(CouncilIndex);
                        predictionView.secondaryEnabled = true;
                        predictionView.SetSecondarySelector(optSub);
                        if (optMain != bkpOptMain || optSub != bkpOptSub)
                        {
                            this.ContentPanel.Children.Clear();
                            ContentGrid.Children.Clear();
                            ContentGrid.Children.Add(predictionView);
                        }
                        break;
                    }
            }
            bkpOptMain = optMain;
            bkpOptSub = optSub;
            bkpOptSubSub = optSubSub;
            // predictionView is kept between calls, so this reflects the last prediction created
            // even when optMain now shows another view. A database-backed prediction starts
            // read-only with affy at 0, shows the edit button as EditON and hides Cancel.
            if (predictionView != null && predictionView.FromDatabase)
            {
                EditButton2.Visibility = Visibility.Visible;
                if (predictionView == null)
                {
                    predictionView = new LeoPrediction();
                }
                predictionView.PredictionTextBox.IsReadOnly = true;
                predictionView.PredictionTextBox.Focusable = false;
                affy = 0;

                CancelButton.Visibility = Visibility.Collapsed;
                EditButton2.Content = "EditON";
            }
            else
            {
                EditButton2.Visibility = Visibility.Collapsed;
                CancelButton.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Creates a new FrmMuhurat on every call instead of reusing one, clears both panels and
        /// configures it completely before adding it to ContentPanel. The bkpOpt fields are not
        /// updated here.
        /// </summary>
        void ShowMuhurat()
        {
            ContentGrid.Children.Clear();
            this.ContentPanel.Children.Clear();

            FrmMuhurat muhurth = new FrmMuhurat();
            muhurth.SetLocationData(GlobalState.GetMuhurtaString());
            muhurth.ChangeSetIndex(lActiveSetNo);
            muhurth.SetPackageType(gPackageType);
            muhurth.SetChartOptionA(LanguageCode);
            muhurth.SetChartOptionB(1);
            muhurth.SetOuterLayout(true);
            muhurth.SetupGridLayout(optMain);
            muhurth.ApplyChartStyle(gMaleSetNo, gFemaleSetNo);

            ContentPanel.Children.Add(muhurth);
        }
    }
}
