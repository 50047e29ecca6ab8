/*
 * Maintains festival definitions held in the EventMaster table and named groups of them held in
 * the Events table. CreateFestivalsTable loads every grouped EventMaster row into dtt for
 * dataGridEvent1, turning each packed numeric EventVal into readable text by category. Choosing a
 * group in comboBox1 runs Create_Festival, which expands that group's SubEvents list into dtt2 for
 * display and dta as a working copy; Add and Remove edit dta, and Save_Festival_Group writes dta
 * back as an Events row and logs the change through a second connection. Double-clicking a row
 * opens FestivalInputBox, pre-filled by parsing the display text back, and then reloads both
 * tables. Code that changes comboBox1 itself sets Blocked first so the selection handler does not
 * reload the group.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.IO;
using System.Diagnostics;
using DallaRa;
using System.CodeDom.Compiler;
using System.Management;
namespace Horoscope
{
    public partial class Festival_Master : UserControl
    {
        public Festival_Master()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The position of each entry is the numeric EventCategory stored in EventMaster.
        /// CreateFestivalsTable turns the number into text with evc[n], and
        /// Save_Current_Events_Click and OpenBox turn the text back into a number by searching this
        /// array, so the order and spelling must stay matched to the stored numbers.
        /// </summary>
        string[] evc = { "Tithi", "Nakshtra", "Karan", "Yoga", "Tithi Relation", "Masa", "Rasi", "Floating - Tithi Relation", "Paksha", "Floating-Date Match", "Floating-Date and Day Kshaya", "Lunar Event" };
        /// <summary>
        /// The decoding code indexes this array with the hundreds part of EventVal: mah-1 for the
        /// Shukla half and mah for the Krishna half.
        /// </summary>
        string[] tith = { "Pratipad", "Dwitiya", "Tritiya", "Chaturthi", "Panchami", "Shashti", "Saptami", "Ashtami", "Navami", "Dashmi", "Ekadashi", "Dwadshi", "Trayodashi", "Chaturdashi", "Purnima", "Amavasya" };
        /// <summary>
        /// Categories 1 and 5 index this array with the hundreds part of EventVal minus one, so a
        /// hundreds part of 1 gives "Ashwini".
        /// </summary>
        string[] Nak = { "Ashwini", "Bharani", "Krittika", "Rohini", "Mrigashira", "Ardra", "Punarvasu", "Pushya", "Ashlesha", "Magha", "Purvaphalguni", "Uttaraphalguni", "Hasta", "Chitra", "Swati", "Vishakha", "Anuradha", "Jyestha", "Moola", "Purva Ashada", "Uttara Ashada", "Shrana", "Dhanishtha", "Shatabhisha", "Purva Bhadrapada", "Uttara Bhadrapada", "Revati" };
        /// <summary>
        /// Categories 7 and 10 index this array with the hundreds part of EventVal minus one, and
        /// OpenBox passes the resulting name to SetSolarMonth.
        /// </summary>
        string[] masa = { "Chaitra", "Vaisakha", "Jaistha", "Ashada", "Shravana", "Bhadrapada", "Asvina", "Kartika", "Margasira", "Pausha", "Magha", "Phalguna" };
        /// <summary>
        /// Category 6 indexes this array with the whole EventVal minus one, so EventVal 1 gives
        /// "Mesha" and EventVal 12 gives "Meena".
        /// </summary>
        string[] rasi = { "Mesha", "Vrishabha", "Mithuna", "Kataka", "Simha", "Kanya", "Tula", "Vruschika", "Dhanus", "Makara", "Kumbha", "Meena" };
        /// <summary>
        /// Index 0 is used for day values 1 to 15. Index 1 is used when the value is above 15, and
        /// then 15 is subtracted from the shown day.
        /// </summary>
        string[] paksh = { "Shukla", "Krishna" };
        /// <summary>
        /// Category 9 indexes this array with the whole EventVal minus one. It is separate from
        /// Nak.
        /// </summary>
        string[] nakshatras;
        /// <summary>
        /// Category 4 decoding and the category 5 special rule index this array with a 1-based
        /// value minus one.
        /// </summary>
        string[] weekdays;
        /// <summary>
        /// While true, comboBox1_SelectionChanged returns at once. It is set around code that
        /// changes comboBox1 itself, so that no group reload runs halfway through.
        /// </summary>
        bool Blocked;
        /// <summary>
        /// Shared scratch text for every query. Each method overwrites it before use, so no value
        /// carries from one call to the next.
        /// </summary>
        string SQLString;
        /// <summary>
        /// Holds every grouped event and backs dataGridEvent1. Save_Current_Events_Click reads rows
        /// back from the table behind that grid's view.
        /// </summary>
        DataTable dtt;
        /// <summary>
        /// Holds the group exactly as Create_Festival last loaded it. It is the display source for
        /// SelectedEventsGrid until Add or Remove rebinds the grid.
        /// </summary>
        DataTable dtt2;
        /// <summary>
        /// The working selection for the current group. Create_Festival fills it, Add and Remove
        /// edit it, Reset replaces it with a copy of dtt2, and Save_Festival_Group writes it out.
        /// </summary>
        DataTable dta;
        /// <summary>
        /// Name of the group last loaded, or the name that Rename replaced. The rename path of
        /// Save_Festival_Group finds the Events row under this name and renames it.
        /// </summary>
        string oldText;
        /// <summary>
        /// Gives each themed property its own new SolidColorBrush built from
        /// GlobalState.ThemeColors at call time, so calling it again repaints the buttons, labels,
        /// combo box and both grids with the current colours.
        /// </summary>
        public void SetControlsColor()
        {
            Btn_DeleteGroup.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            SaveGroupButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            Btn_SaveGroupToDB.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            CloseButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            Btn_Delete.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            AddButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            GroupLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
            CategoryLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
            label2.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
            comboBox1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            Btn_DeleteGroup.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            SaveGroupButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            Btn_SaveGroupToDB.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            CloseButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            Btn_Delete.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            AddButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);

            GroupLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CaptionBackground);
            CategoryLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CaptionBackground);
            label2.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CaptionBackground);
            comboBox1.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);

            dataGridEvent1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            dataGridEvent1.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            // Both grids take their column and row header styles from
            // LanguageHelpers.ControlStyle, not from ThemeColors.
            dataGridEvent1.ColumnHeaderStyle = LanguageHelpers.ControlStyle();
            dataGridEvent1.RowHeaderStyle = LanguageHelpers.ControlStyle();
            dataGridEvent1.VerticalGridLinesBrush = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
            dataGridEvent1.HorizontalGridLinesBrush = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);

            SelectedEventsGrid.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            SelectedEventsGrid.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            SelectedEventsGrid.ColumnHeaderStyle = LanguageHelpers.ControlStyle();
            SelectedEventsGrid.RowHeaderStyle = LanguageHelpers.ControlStyle();
            SelectedEventsGrid.VerticalGridLinesBrush = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
            SelectedEventsGrid.HorizontalGridLinesBrush = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
        }
        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal; for example
        /// it's becomes it''s. A null value becomes an empty string.
        /// </summary>
        private static string Quote(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Fills comboBox1 with every name in Events, in alphabetical order. Blocked stays true
        /// while the items are replaced and index 0 is selected, so the handler does not fire for
        /// each change. The handler is then called once directly, so the first group, if there is
        /// one, gets loaded. With no names, SelectedItem stays null and the handler returns without
        /// loading anything.
        /// </summary>
        private void ReadEvents()
        {
            SQLString = "Select [Name] From Events order by Name";
            DataTable dt = new DataTable();
            dt = DBModule.GetDataTable(SQLString, "LeoMaster", true);
            Blocked = true;
            comboBox1.Items.Clear();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                comboBox1.Items.Add(dt.Rows[i]["Name"]);
            }
            if (comboBox1.Items.Count > 0)
            {
                comboBox1.SelectedIndex = 0;
            }
            Blocked = false;
            comboBox1_SelectionChanged(null, null);
        }
        /// <summary>
        /// Rebuilds dtt from every EventMaster row in EventID order. Each row gets a group name and
        /// a decoded Mah, Rasi or Nakshatra text, and the result is bound to dataGridEvent1.
        /// </summary>
        private void CreateFestivalsTable()
        {
            SQLString = "Select * from EventMaster order by EventID";
            DataTable dt = new DataTable();
            dt = DBModule.GetDataTable(SQLString, "LeoMaster", true);
            string groupName = "";
            // dtt is cleared first so that a refresh replaces the grid rows instead of adding to
            // them.
            dtt.Rows.Clear();
            string ev = "";
            int mah = 0;
            int tit = 0;
            int nak = 0;
            double tim = 0;
            double tithiN = 0;
            string rassi = "";
            string nakshathra = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Rows with GroupID 0 are skipped. The group name is the EventName of the
                // EventMaster row whose EventID equals this GroupID, fetched with one scalar query
                // per row.
                if (Convert.ToInt32(dt.Rows[i]["GroupID"]) != 0)
                {
                    SQLString = "Select [EventName]  from [EventMaster] where [EventID]=" + Convert.ToInt32(dt.Rows[i]["GroupID"]);
                    groupName = DBModule.GetExecuteScalar(SQLString, "LeoMaster", true).ToString();
                    ev = "";
                    rassi = "";
                    nakshathra = "";
                    // Only rows with a positive GroupID reach the grid. A negative GroupID still
                    // runs the name lookup above but adds no row.
                    if (Convert.ToInt32(dt.Rows[i]["GroupID"]) > 0)
                    {
                        ev = "";
                        rassi = "";
                        // EventVal packs two numbers: the hundreds part (mah) and the remainder
                        // below 100 (tit and tithiN). For example, 1205 gives mah 12 and tit 5.
                        // tit is rounded to an integer while tithiN keeps any fraction, and
                        // Convert.ToInt32 rounds halves to even, so 1205.5 gives tit 6 but tithiN
                        // 5.5.
                        tim = Convert.ToDouble(dt.Rows[i]["EventVal"]);
                        mah = Convert.ToInt32(Math.Floor(tim / 100));
                        tit = Convert.ToInt32(tim % 100);
                        tithiN = Convert.ToDouble(tim % 100);
                        // Categories 0, 11 and 12 get no Mah text.
                        if (Convert.ToInt32(dt.Rows[i]["EventCategory"]) == 0 || Convert.ToInt32(dt.Rows[i]["EventCategory"]) == 11 || Convert.ToInt32(dt.Rows[i]["EventCategory"]) == 12)
                        {
                            ev = "";
                        }
                        else if (Convert.ToInt32(dt.Rows[i]["EventCategory"]) == 1)
                        {
                            // Category 1 shows a nakshatra name and a day. For example, EventVal
                            // 305 gives "Krittika,5".
                            ev = Nak[mah - 1] + "," + tit.ToString();
                        }
                        else if (Convert.ToInt32(dt.Rows[i]["EventCategory"]) == 2 || Convert.ToInt32(dt.Rows[i]["EventCategory"]) == 8)
                        {
                            // A value above 15 means Krishna, with 15 subtracted. EventVal 318
                            // gives tith[3] as "Chaturthi,Krishna,3", while 305 gives tith[2] as
                            // "Tritiya,Shukla,5". The Krishna branch indexes tith[mah] rather than
                            // mah-1, and mah 12 wraps to index 0.
                            if (tithiN > 15)
                            {
                                if (mah == 12) { mah = 0; }
                                ev = tith[mah] + "," + paksh[1] + "," + Convert.ToString(tithiN - 15);
                            }
                            else
                            {
                                ev = tith[mah - 1] + "," + paksh[0] + "," + Convert.ToString(tithiN);
                            }
                        }
                        else if (Convert.ToInt32(dt.Rows[i]["EventCategory"]) == 3)
                        {
                            // Category 3 ignores the hundreds part and shows only paksha and day.
                            // For example, EventVal 320 gives "Krishna,5".
                            if (tithiN > 15)
                            {
                                ev = paksh[1] + "," + Convert.ToString(tithiN - 15);
                            }
                            else
                            {
                                ev = paksh[0] + "," + Convert.ToString(tithiN);
                            }
                        }
                        else if (Convert.ToInt32(dt.Rows[i]["EventCategory"]) == 4)
                        {
                            // Category 4 converts EventVal to an integer again, so any fraction is
                            // rounded before the split. The hundreds part picks weekdays[nak-1],
                            // and the remainder is split into paksha and day as for tithis; for
                            // example, 219 gives weekdays[1] followed by ",Krishna,4".
                            tim = Convert.ToInt32(dt.Rows[i]["EventVal"]);
                            nak = Convert.ToInt32(Math.Floor(tim / 100));
                            tit = Convert.ToInt32(tim % 100);
                            if (tit > 15)
                            {
                                ev = weekdays[nak - 1] + "," + paksh[1] + "," + Convert.ToString(tit - 15);
                            }
                            else
                            {
                                ev = weekdays[nak - 1] + "," + paksh[0] + "," + Convert.ToString(tit);
                            }
                        }
                        else if (Convert.ToInt32(dt.Rows[i]["EventCategory"]) == 5)
                        {
                            // Category 5 uses the same nakshatra-and-day layout as category 1.
                            ev = Nak[mah - 1] + "," + tit.ToString();
                        }
                        else if (Convert.ToInt32(dt.Rows[i]["EventCategory"]) == 6)
                        {
                            ev = "";
                            // Category 6 uses the whole EventVal, not its hundreds part, so
                            // EventVal 5 gives "Simha". Mah stays empty and the name goes to the
                            // Rasi column.
                            rassi = rasi[Convert.ToInt32(tim - 1)];
                        }
                        else if (Convert.ToInt32(dt.Rows[i]["EventCategory"]) == 9)
                        {
                            ev = "";
                            rassi = "";
                            // Category 9 uses the whole EventVal to index nakshatras, and the name
                            // goes to the Nakshatra column.
                            nakshathra = nakshatras[Convert.ToInt32(tim - 1)];
                        }
                        else if (Convert.ToInt32(dt.Rows[i]["EventCategory"]) == 7 || Convert.ToInt32(dt.Rows[i]["EventCategory"]) == 10)
                        {
                            // Categories 7 and 10 show a masa name and a day. For example,
                            // EventVal 1102 gives "Magha,2".
                            ev = masa[mah - 1] + "," + tit.ToString();
                        }
                        // OpenBox parses these Mah, Rasi and Nakshatra texts back, so each
                        // category's format here must match the way OpenBox splits it.
                        DataRow dr = dtt.NewRow();
                        dr["GroupName"] = groupName;
                        dr["EventName"] = dt.Rows[i]["EventName"].ToString();
                        // The category is stored as its evc text. Save_Current_Events_Click turns
                        // it back into a number by searching evc.
                        dr["EventCategory"] = evc[Convert.ToInt32(dt.Rows[i]["EventCategory"])];
                        dr["EventVal"] = dt.Rows[i]["EventVal"].ToString();
                        dr["SpecialRule"] = dt.Rows[i]["SpecialRule"].ToString();
                        dr["Mah"] = ev;
                        dr["Rasi"] = rassi;
                        dr["Nakshatra"] = nakshathra;
                        dr["Place"] = dt.Rows[i]["Place"].ToString();
                        // Any nonzero flag value shows as "Yes".
                        dr["AdhikMahRule"] = (Convert.ToInt32(dt.Rows[i]["AdhikMahRule"]) == 0 ? "No" : "Yes");
                        dr["MasikFestivalFlag"] = (Convert.ToInt32(dt.Rows[i]["MasikFestivalFlag"]) == 0 ? "No" : "Yes");
                        dr["EventText"] = dt.Rows[i]["EventText"].ToString();
                        dr["EventTextH"] = dt.Rows[i]["EventTextH"].ToString();
                        dr["EventID"] = dt.Rows[i]["EventID"].ToString();
                        dr["GroupID"] = Convert.ToInt32(dt.Rows[i]["GroupID"]);
                        dtt.Rows.Add(dr);
                    }
                }
            }
            // ItemsSource is cleared before being reassigned so that the grid rebinds even though
            // the same view object is set again.
            dataGridEvent1.ItemsSource = null;
            dataGridEvent1.ItemsSource = dtt.DefaultView;
        }
        /// <summary>
        /// Copies the selected dataGridEvent1 row into dta unless a row with the same EventID and
        /// GroupID is already there. The grid is then rebound to dta's view, so from then on
        /// SelectedEventsGrid shows the working copy instead of dtt2.
        /// </summary>
        private void Add_Button_Click(object sender, RoutedEventArgs e)
        {
            bool dup = false;
            // The selected item is a DataRowView because the grid is bound to a DataView.
            DataRowView dr = (DataRowView)dataGridEvent1.SelectedItem;
            for (int j = 0; j < dta.Rows.Count; j++)
            {
                if (Convert.ToInt32(dta.Rows[j]["EventID"]) == Convert.ToInt32(dr.Row["EventID"]) && Convert.ToInt32(dta.Rows[j]["GroupID"]) == Convert.ToInt32(dr.Row["GroupID"]))
                {
                    dup = true;
                }
            }
            if (!dup)
            {
                DataRow drr = dta.NewRow();
                drr["GroupName"] = dr.Row["GroupName"];
                drr["EventName"] = dr.Row["EventName"];
                drr["EventCategory"] = dr.Row["EventCategory"];
                drr["EventVal"] = dr.Row["EventVal"];
                drr["SpecialRule"] = dr.Row["SpecialRule"];
                drr["Mah"] = dr.Row["Mah"];
                drr["Rasi"] = dr.Row["Rasi"];
                drr["Nakshatra"] = dr.Row["Nakshatra"];
                drr["Place"] = dr.Row["Place"];
                drr["EventText"] = dr.Row["EventText"];
                drr["EventTextH"] = dr.Row["EventTextH"];
                drr["EventID"] = dr.Row["EventID"];
                drr["GroupID"] = dr.Row["GroupID"];
                drr["AdhikMahRule"] = dr.Row["AdhikMahRule"];
                drr["MasikFestivalFlag"] = dr.Row["MasikFestivalFlag"];
                dta.Rows.Add(drr);
            }
            SelectedEventsGrid.ItemsSource = null;
            SelectedEventsGrid.ItemsSource = dta.DefaultView;
        }
        /// <summary>
        /// Removes every selected SelectedEventsGrid row from dta, then rebinds the grid to dta's
        /// view.
        /// </summary>
        private void Remove_Button_Click(object sender, RoutedEventArgs e)
        {
            // The selection is copied into an array first, because removing rows from dta changes
            // SelectedItems while the loop would still be reading it.
            DataRowView[] selectedItemsList = new DataRowView[SelectedEventsGrid.SelectedItems.Count];
            for (int s = 0; s < SelectedEventsGrid.SelectedItems.Count; s++)
            {
                selectedItemsList[s] = (DataRowView)SelectedEventsGrid.SelectedItems[s];
            }
            for (int s = 0; s < selectedItemsList.Length; s++)
            {
                // The row is found in dta by GroupID and EventID rather than through the view row,
                // and the first match is removed.
                DataRow[] row = dta.Select("GroupID=" + Convert.ToInt32(selectedItemsList[s].Row["GroupID"]) + " and EventID=" + Convert.ToInt32(selectedItemsList[s].Row["EventID"]));
                dta.Rows.Remove(row[0]);
            }
            SelectedEventsGrid.ItemsSource = null;
            SelectedEventsGrid.ItemsSource = dta.DefaultView;
        }
        /// <summary>
        /// Records the chosen name in oldText before loading, so a later save that renames knows
        /// which stored name to change.
        /// </summary>
        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Blocked || comboBox1.SelectedItem == null)
            {
                return;
            }
            oldText = comboBox1.SelectedItem.ToString();
            Create_Festival();
        }
        /// <summary>
        /// Loads the Events row for the selected name and expands its SubEvents into dtt2 and dta.
        /// The name is matched with LIKE, so % or _ in a name act as wildcards.
        /// </summary>
        private void Create_Festival()
        {
            string gr = comboBox1.SelectedItem.ToString();
            SQLString = "Select * from Events where [Name] like '" + Quote(gr) + "'";
            DataTable dt = DBModule.GetDataTable(SQLString, "LeoMaster", true);
            string[] par;
            // SubEvents lists EventIDs with commas inside a group and '#' between groups.
            // Replacing '#' with ',' gives one flat list; for example, "10,12#20" becomes 10, 12
            // and 20.
            if (dt.Rows[0]["SubEvents"].ToString().Contains('#'))
            {
                par = dt.Rows[0]["SubEvents"].ToString().Replace('#', ',').Split(new char[] { ',' });
            }
            else
            {
                par = dt.Rows[0]["SubEvents"].ToString().Split(new char[] { ',' });
            }
            // Both tables are cleared, and each event is then added to both with the same values:
            // dtt2 for display and dta as the editable copy.
            dtt2.Rows.Clear();
            dta.Rows.Clear();
            for (int i = 0; i < par.Length; i++)
            {
                // Runs one EventMaster query per ID, in SubEvents order, so rows appear in the
                // order the IDs were saved.
                SQLString = "Select * from EventMaster where EventID=" + Convert.ToInt32(par[i]);
                dt = DBModule.GetDataTable(SQLString, "LeoMaster", true);
                int mah = 0;
                int tit = 0;
                int nak = 0;
                double tim = 0;
                double tithiN = 0;
                string groupName = "";
                string ev = "";
                string rasi = "";
                string nakshathra = "";
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    // Unlike CreateFestivalsTable, this has no GroupID filter, so the group name
                    // is looked up for every row.
                    SQLString = "Select [EventName]  from [EventMaster] where [EventID]=" + Convert.ToInt32(dt.Rows[j]["GroupID"]);
                    groupName = DBModule.GetExecuteScalar(SQLString, "LeoMaster", true).ToString();
                    ev = "";
                    rasi = "";
                    nakshathra = "";
                    // This repeats the category decoding in CreateFestivalsTable, so any change
                    // there must be made here too.
                    tim = Convert.ToDouble(dt.Rows[j]["EventVal"]);
                    mah = Convert.ToInt32(Math.Floor(tim / 100));
                    tit = Convert.ToInt32(tim % 100);
                    tithiN = Convert.ToDouble(tim % 100);
                    if (Convert.ToInt32(dt.Rows[j]["EventCategory"]) == 0 || Convert.ToInt32(dt.Rows[j]["EventCategory"]) == 11 || Convert.ToInt32(dt.Rows[j]["EventCategory"]) == 12)
                    {
                        ev = "";
                    }
                    else if (Convert.ToInt32(dt.Rows[j]["EventCategory"]) == 1)
                    {
                        ev = Nak[mah - 1] + "," + tit.ToString();
                    }
                    else if (Convert.ToInt32(dt.Rows[j]["EventCategory"]) == 2 || Convert.ToInt32(dt.Rows[j]["EventCategory"]) == 8)
                    {
                        if (tithiN > 15)
                        {
                            if (mah == 12)
                            {
                                mah = 0;
                            }
                            ev = tith[mah] + "," + paksh[1] + "," + Convert.ToString(tithiN - 15);
                        }
                        else
                        {
                            ev = tith[mah - 1] + "," + paksh[0] + "," + Convert.ToString(tithiN);
                        }
                    }
                    else if (Convert.ToInt32(dt.Rows[j]["EventCategory"]) == 3)
                    {
                        if (tithiN > 15)
                        {
                            ev = paksh[1] + "," + Convert.ToString(tithiN - 15);
                        }
                        else
                        {
                            ev = paksh[0] + "," + Convert.ToString(tithiN);
                        }
                    }
                    else if (Convert.ToInt32(dt.Rows[j]["EventCategory"]) == 4)
                    {
                        tim = Convert.ToInt32(dt.Rows[j]["EventVal"]);
                        nak = Convert.ToInt32(Math.Floor(tim / 100));
                        tit = Convert.ToInt32(tim % 100);
                        if (tit > 15)
                        {
                            ev = weekdays[nak - 1] + "," + paksh[1] + "," + Convert.ToString(tit - 15);
                        }
                        else
                        {
                            ev = weekdays[nak - 1] + "," + paksh[0] + "," + Convert.ToString(tit);
                        }

                    }
                    else if (Convert.ToInt32(dt.Rows[j]["EventCategory"]) == 5)
                    {
                        ev = Nak[mah - 1] + "," + tit.ToString();
                    }
                    else if (Convert.ToInt32(dt.Rows[j]["EventCategory"]) == 6)
                    {
                        ev = "";
                        // this.rasi is needed because the local string rasi hides the array field.
                        rasi = this.rasi[Convert.ToInt32(tim - 1)];
                    }
                    else if (Convert.ToInt32(dt.Rows[j]["EventCategory"]) == 9)
                    {
                        ev = "";
                        rasi = "";
                        nakshathra = nakshatras[Convert.ToInt32(tim - 1)];
                    }
                    else if (Convert.ToInt32(dt.Rows[j]["EventCategory"]) == 7 || Convert.ToInt32(dt.Rows[j]["EventCategory"]) == 10)
                    {
                        ev = masa[mah - 1] + "," + tit.ToString();
                    }
                    DataRow dr = dtt2.NewRow();
                    dr["GroupName"] = groupName;
                    dr["EventName"] = dt.Rows[j]["EventName"].ToString();
                    dr["EventCategory"] = evc[Convert.ToInt32(dt.Rows[j]["EventCategory"])];
                    dr["EventVal"] = dt.Rows[j]["EventVal"].ToString();
                    dr["SpecialRule"] = dt.Rows[j]["SpecialRule"].ToString();
                    dr["Mah"] = ev;
                    dr["Rasi"] = rasi;
                    dr["Nakshatra"] = nakshathra;
                    dr["Place"] = dt.Rows[j]["Place"].ToString();
                    dr["AdhikMahRule"] = (Convert.ToInt32(dt.Rows[j]["AdhikMahRule"]) == 0 ? "No" : "Yes");
                    dr["MasikFestivalFlag"] = (Convert.ToInt32(dt.Rows[j]["MasikFestivalFlag"]) == 0 ? "No" : "Yes");
                    dr["EventText"] = dt.Rows[j]["EventText"].ToString();
                    dr["EventTextH"] = dt.Rows[j]["EventTextH"].ToString();
                    dr["EventID"] = dt.Rows[j]["EventID"].ToString();
                    dr["GroupID"] = Convert.ToInt32(dt.Rows[j]["GroupID"]);
                    dtt2.Rows.Add(dr);
                    dr = dta.NewRow();
                    dr["GroupName"] = groupName;
                    dr["EventName"] = dt.Rows[j]["EventName"].ToString();
                    dr["EventCategory"] = evc[Convert.ToInt32(dt.Rows[j]["EventCategory"])];
                    dr["EventVal"] = dt.Rows[j]["EventVal"].ToString();
                    dr["SpecialRule"] = dt.Rows[j]["SpecialRule"].ToString();
                    dr["Mah"] = ev;
                    dr["Rasi"] = rasi;
                    dr["Nakshatra"] = nakshathra;
                    dr["Place"] = dt.Rows[j]["Place"].ToString();
                    dr["AdhikMahRule"] = (Convert.ToInt32(dt.Rows[j]["AdhikMahRule"]) == 0 ? "No" : "Yes");
                    dr["MasikFestivalFlag"] = (Convert.ToInt32(dt.Rows[j]["MasikFestivalFlag"]) == 0 ? "No" : "Yes");
                    dr["EventText"] = dt.Rows[j]["EventText"].ToString();
                    dr["EventTextH"] = dt.Rows[j]["EventTextH"].ToString();
                    dr["EventID"] = dt.Rows[j]["EventID"].ToString();
                    dr["GroupID"] = Convert.ToInt32(dt.Rows[j]["GroupID"]);
                    dta.Rows.Add(dr);
                }
            }
            // The grid is bound to dtt2, not dta, so until Add or Remove it shows the group
            // exactly as it was loaded.
            SelectedEventsGrid.ItemsSource = null;
            SelectedEventsGrid.ItemsSource = dtt2.DefaultView;
        }
        /// <summary>
        /// Reloads only dataGridEvent1 from the database. The OK answer confirms that unsaved edits
        /// in that grid may be discarded.
        /// </summary>
        private void Refresh_Button_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Make sure that Current Changes are saved, else changes will be lost.Do you want to do it?", "Confirm", MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK)
            {
                CreateFestivalsTable();
            }
        }
        private void Save_Current_Events2_Click(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Takes the row of the first selected cell and deletes that EventID from EventMaster, then
        /// reloads the grid. Events rows that list this ID in SubEvents are not changed here.
        /// </summary>
        private void Delete_Button_Click(object sender, RoutedEventArgs e)
        {
            if (dataGridEvent1.SelectedCells.Count == 0)
            {
                return;
            }
            DataRowView drv = ((DataRowView)((DataGridCellInfo)dataGridEvent1.SelectedCells.ElementAt(0)).Item);
            if (MessageBox.Show("Delete Record??", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                drv = ((DataRowView)((DataGridCellInfo)dataGridEvent1.SelectedCells.ElementAt(0)).Item);
                SQLString = "Delete from [EventMaster] where EventID=" + Convert.ToInt32(drv.Row["EventID"]);
                DBModule.GetExecuteNonQuery(SQLString, "LeoMaster", true);
                CreateFestivalsTable();
            }
        }
        /// <summary>
        /// Writes every row of the table behind dataGridEvent1 back to EventMaster. The wait cursor
        /// is set before the loop and cleared after the reload.
        /// </summary>
        private void Save_Current_Events_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Save Festival details??", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                int group = 0;
                DataTable dt = ((DataView)dataGridEvent1.ItemsSource).Table;
                int id = 0;
                int val = 0;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The category text shown in the grid is turned back into its number by
                    // finding it in evc.
                    for (int k = 0; k < evc.Length; k++)
                    {
                        if (dt.Rows[i]["EventCategory"].ToString() == evc[k])
                        {
                            group = k;
                            break;
                        }
                    }
                    // An empty EventID marks a row that is not yet in the database, so it is
                    // inserted; any other row is updated.
                    if (dt.Rows[i]["EventID"].ToString() == "")
                    {
                        // The parent's EventID is found by matching the row's GroupName against
                        // EventName.
                        SQLString = "Select EventID From [EventMaster] where EventName like '" + Quote(dt.Rows[i]["GroupName"].ToString()) + "'";
                        val = Convert.ToInt32(DBModule.GetExecuteScalar(SQLString, "LeoMaster", true));
                        // The new ID is one more than the highest EventID among rows with that
                        // GroupID. For example, existing IDs 40, 41 and 43 give 44.
                        SQLString = "Select Max(EventID)+1 From [EventMaster] where GroupID=" + val;
                        id = Convert.ToInt32(DBModule.GetExecuteScalar(SQLString, "LeoMaster", true));
                        // EventVal is written as bare number text, not as a quoted literal.
                        SQLString = "Insert into [EventMaster]([EventCategory],[EventID],[EventName],[EventVal],[EventText],[SpecialRule],[GroupID]) Values(" + group + "," + id + ",'" + Quote(dt.Rows[i]["EventName"].ToString()) + "'," + dt.Rows[i]["EventVal"].ToString() + ",'" + Quote(dt.Rows[i]["EventText"].ToString()) + "','" + Quote(dt.Rows[i]["SpecialRule"].ToString()) + "'," + val + ")";

                        DBModule.GetExecuteNonQuery(SQLString, "LeoMaster", true);
                    }
                    else
                    {
                        // An update writes only EventName, EventCategory, EventVal, EventText and
                        // SpecialRule. Place, EventTextH and both flags keep their stored values.
                        SQLString = "Update [EventMaster] Set [EventName]='" + Quote(dt.Rows[i]["EventName"].ToString()) +
                            "',[EventCategory]=" + group +
                            ",[EventVal]=" + dt.Rows[i]["EventVal"].ToString() +
                            ",[EventText]='" + Quote(dt.Rows[i]["EventText"].ToString()) +
                            "',[SpecialRule]='" + Quote(dt.Rows[i]["SpecialRule"].ToString()) +
                            "' where [EventID]=" + dt.Rows[i]["EventID"].ToString();
                        DBModule.GetExecuteNonQuery(SQLString, "LeoMaster", true);
                    }
                }
                // Reloading replaces dtt from the database, so the grid shows the values as
                // stored.
                CreateFestivalsTable();
                Mouse.OverrideCursor = null;
            }
        }
        /// <summary>
        /// Asks for a new name, offering the current text plus "-1". On OK only comboBox1.Text
        /// changes, and Blocked prevents a reload, so dta still holds the current group's events.
        /// Save_Festival_Group then stores those events under the new name.
        /// </summary>
        private void New_Group_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string[] input = { "Enter the name of the new Group that you want to create.\nYour current Group will be copied to the new Group", "New Group", comboBox1.Text + "-1" };
                DialogOutcome res = InputDialog.fwe(input);
                if (res.Result == MessageBoxResult.OK)
                {
                    Blocked = true;
                    comboBox1.Text = res.Message;
                    Blocked = false;
                }
            }
            catch (Exception ex)
            {
                // The message includes the name of the method in stack frame 0 next to the error
                // text.
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }
        /// <summary>
        /// Builds the Events (group IDs) and SubEvents (event IDs) strings from dta. It then adds,
        /// renames or overwrites the Events row named by comboBox1.Text, logging each change
        /// through the LeoUser connection, and finally reloads the names.
        /// </summary>
        private void Save_Festival_Group_Click(object sender, RoutedEventArgs e)
        {
            string name = comboBox1.Text;
            Mouse.OverrideCursor = Cursors.Wait;
            string par = "";
            // Rows are sorted by GroupID then EventID so each group's events sit together when
            // SubEvents is built. With no row of GroupID above 0 there is nothing to save.
            DataRow[] dr = dta.Select("GroupID>0", "GroupID ASC,EventID ASC");
            if (dr.Length == 0)
            {
                Mouse.OverrideCursor = null;
                return;
            }
            // allGroups starts with the first GroupID, so the first row never takes the separator
            // branch while par is still empty.
            string allGroups = dr[0]["GroupID"].ToString() + ",";
            for (int i = 0; i < dr.Length; i++)
            {
                // When a new GroupID appears, the trailing comma of par is replaced by '#'. For
                // example, rows (3,10), (3,12) and (5,20) build "10,", then "10,12,", then
                // "10,12#" followed by "20,", while allGroups grows to "3,5,".
                if (!allGroups.Split(',').Contains(dr[i]["GroupID"].ToString()))
                {
                    par = par.Substring(0, par.Length - 1);
                    par += "#";
                    allGroups += dr[i]["GroupID"].ToString() + ",";
                }
                // An EventID already present anywhere in par is skipped, even when it appears
                // under a different GroupID.
                if (!par.Split(',', '#').Contains(dr[i]["EventID"].ToString()))
                {
                    par = par + dr[i]["EventID"].ToString() + ",";
                }
            }
            // The trailing commas are dropped, so the example above ends as par "10,12#20" and
            // allGroups "3,5".
            par = par.Substring(0, par.Length - 1);
            allGroups = allGroups.Substring(0, allGroups.Length - 1);
            string note = "Add";
            string typeRecord = "";
            string dtm = "";
            // The timestamp is year/month/day hour:minute:second, with no zero padding.
            dtm = DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day + " " + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second;
            // The name count decides the path: no match offers add or rename, and a match offers
            // overwrite.
            SQLString = "Select count(*) from [Events] where [Name] like '" + Quote(name) + "'";
            int cnt = Convert.ToInt32(DBModule.GetExecuteScalar(SQLString, "LeoMaster", true));
            if (cnt == 0)
            {
                // Cancel writes nothing, but ReadEvents still runs below.
                MessageBoxResult rs = MessageBox.Show("Press 'YES' to save this group as NEW GROUP.\r\nPress 'NO' to RENAME the existing group.", "Confirmation", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (rs == MessageBoxResult.No)
                {
                    // Rename path: the row stored under oldText is read first, then renamed to the
                    // new name. Its stored Events and SubEvents are kept, and dta is not written.
                    // The log row keeps the old name, with the new name in NewName.
                    note = "Ren";
                    typeRecord = name;
                    SQLString = "Select * from [Events] where [Name] like '" + Quote(oldText) + "'";
                    DataTable dt3 = DBModule.GetDataTable(SQLString, "LeoMaster", true);
                    SQLString = "Update [Events] Set [Name]='" + Quote(name) + "',ModifyDate='" + dtm + "' where [Name] like '" + Quote(oldText) + "'";
                    DBModule.GetExecuteNonQuery(SQLString, "LeoMaster", true);

                    if (dt3.Rows.Count > 0)
                    {
                        // DBModule.CreateTable("Events") is called before each log insert, which
                        // goes through the "LeoUser" connection with the extra "LeoStar" argument.
                        DBModule.CreateTable("Events");
                        SQLString = "Insert into [Events]([Events],[Name],[SubEvents],ModifyDate,RecordType,NewName) Values('" + Quote(dt3.Rows[0]["Events"].ToString()) + "','" + Quote(oldText) + "','" + Quote(dt3.Rows[0]["SubEvents"].ToString()) + "','" + dtm + "','" + note + "','" + Quote(typeRecord) + "')";
                        DBModule.GetExecuteNonQuery(SQLString, "LeoUser", true, "LeoStar");
                    }
                }

                if (rs == MessageBoxResult.Yes)
                {
                    note = "Add";
                    // allGroups and par are inserted without Quote; they contain only the ID text
                    // built above.
                    SQLString = "Insert into [Events]([Events],[Name],[SubEvents],ModifyDate) Values('" + allGroups + "','" + Quote(name) + "','" + par + "','" + dtm + "')";
                    DBModule.GetExecuteNonQuery(SQLString, "LeoMaster", true);

                    DBModule.CreateTable("Events");
                    SQLString = "Insert into [Events]([Events],[Name],[SubEvents],ModifyDate,RecordType,NewName) Values('" + allGroups + "','" + Quote(name) + "','" + par + "','" + dtm + "','" + note + "','" + Quote(typeRecord) + "')";
                    DBModule.GetExecuteNonQuery(SQLString, "LeoUser", true, "LeoStar");
                }
            }
            else
            {
                // Overwrite path: Events and SubEvents are replaced by the strings from dta, and
                // the log row uses RecordType "Upd".
                if (MessageBox.Show("Record already exist, overwrite it??", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    note = "Upd";
                    SQLString = "Update [Events] set [Events]='" + allGroups + "',[SubEvents]='" + par + "',ModifyDate='" + dtm + "' where Name like '" + Quote(name) + "'";
                    DBModule.GetExecuteNonQuery(SQLString, "LeoMaster", true);
                    DBModule.CreateTable("Events");
                    SQLString = "Insert into [Events]([Events],[Name],[SubEvents],ModifyDate,RecordType,NewName) Values('" + allGroups + "','" + Quote(name) + "','" + par + "','" + dtm + "','" + note + "','" + Quote(typeRecord) + "')";
                    DBModule.GetExecuteNonQuery(SQLString, "LeoUser", true, "LeoStar");
                }
            }
            // After the names reload, the saved name is selected. Blocked is false at this point,
            // so if that name differs from the entry ReadEvents selected, the handler fires again
            // and loads it.
            ReadEvents();
            Mouse.OverrideCursor = null;
            comboBox1.SelectedItem = name;
        }
        /// <summary>
        /// Saves the current text into oldText before replacing it, so that answering No in
        /// Save_Festival_Group renames the Events row with the old name. The text change happens
        /// under Blocked, so no reload runs.
        /// </summary>
        private void Rename_Group_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string[] input = { "Enter the name of the new Group that you want to rename.\nYour current Group will be renamed with this Group", "Rename Group", comboBox1.Text };
                DialogOutcome res = InputDialog.fwe(input);
                if (res.Result == MessageBoxResult.OK)
                {
                    oldText = comboBox1.Text;
                    Blocked = true;
                    comboBox1.Text = res.Message;
                    Blocked = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }
        /// <summary>
        /// Opens the editor for the clicked dataGridEvent1 row as a modal dialog. When the dialog
        /// closes, both tables are rebuilt from the database because the dialog may have saved
        /// changes.
        /// </summary>
        private void dataGridEvent1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (dataGridEvent1.SelectedItem == null)
            {
                return;
            }
            DataRowView dr = (DataRowView)dataGridEvent1.SelectedItem;
            DataView dv = (DataView)dataGridEvent1.ItemsSource;
            int i = dataGridEvent1.SelectedIndex;
            FestivalInputBox ev = OpenBox(dr, dv, i);
            // The sort order taken from the dialog is applied to the new view bound by these
            // reloads, not to the view that was open before.
            CreateFestivalsTable();
            Create_Festival();
            ((DataView)dataGridEvent1.ItemsSource).Sort = ev.GetEventSort();
        }
        /// <summary>
        /// Does the same as the dataGridEvent1 handler for SelectedEventsGrid. After
        /// Create_Festival the grid is bound to dtt2's view, so the sort from the dialog applies
        /// there.
        /// </summary>
        private void SelectedEventsGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (SelectedEventsGrid.SelectedItem == null)
            {
                return;
            }
            DataRowView dr = (DataRowView)SelectedEventsGrid.SelectedItem;
            DataView dv = (DataView)SelectedEventsGrid.ItemsSource;
            int i = SelectedEventsGrid.SelectedIndex;
            FestivalInputBox ev = OpenBox(dr, dv, i);
            CreateFestivalsTable();
            Create_Festival();
            ((DataView)SelectedEventsGrid.ItemsSource).Sort = ev.GetEventSort();
        }
        /// <summary>
        /// Fills a new FestivalInputBox from one display row, parsing its Place, Mah and
        /// SpecialRule texts back into separate values. It shows the box modally and returns it so
        /// the caller can read the sort order.
        /// </summary>
        private FestivalInputBox OpenBox(DataRowView item, DataView ds, int i)
        {
            string[] par;
            DataRowView dr = item;
            FestivalInputBox ev = new FestivalInputBox();
            // The whole view and the row's position in it are passed along with the values of the
            // row.
            ev.SetEventView(ds);
            ev.SetRecordIndex(i);
            ev.SetGroupName(dr.Row["GroupName"].ToString());
            ev.SetCategory(dr.Row["EventCategory"].ToString());
            ev.SetEventName(dr.Row["EventName"].ToString());
            ev.SetEventText(dr.Row["EventText"].ToString());
            ev.SetEventTextHindi(dr.Row["EventTextH"].ToString());
            ev.SetRasi(dr.Row["Rasi"].ToString());
            ev.SetNakshatra(dr.Row["Nakshatra"].ToString());
            ev.SetSortOrder(Convert.ToInt32(dr.Row["GroupID"]));
            ev.SetEventId(Convert.ToInt32(dr.Row["EventID"]));
            // Place holds five parts separated by "*#*": country, city, latitude, longitude and
            // state. A non-empty Place with fewer parts throws IndexOutOfRangeException.
            if (dr.Row["Place"].ToString() != "")
            {
                string[] prtsh = dr.Row["Place"].ToString().Split(new string[] { "*#*" }, StringSplitOptions.None);
                par = prtsh;
                ev.SetCountryName(par[0]);
                ev.SetCityName(par[1]);
                ev.SetLatitude(par[2]);
                ev.SetLongitude(par[3]);
                ev.SetStateName(par[4]);
            }
            // Splitting Mah on commas reverses the formats built during decoding. For example,
            // "Chaturthi,Krishna,3" goes to SetMah, SetPaksha and SetTithiValue(3).
            string[] ill = dr.Row["Mah"].ToString().Split(new char[] { ',' });
            par = ill;
            int index = 0;
            // The category number is found by locating its text in evc. It stays 0 if the text is
            // not found.
            for (int k = 0; k < evc.Length; k++)
            {
                if (evc[k] == dr.Row["EventCategory"].ToString())
                {
                    index = k;
                    break;
                }
            }
            // For categories 1 and 5, the nakshatra name is passed to SetMonth and the number to
            // SetDay.
            if (index == 1)
            {
                if (par[0] != "")
                {
                    ev.SetMonth(par[0]);
                }
                if (par.Length > 1)
                {
                    if (par[1] != "")
                    {
                        ev.SetDay(Convert.ToInt32(par[1]));
                    }
                }
            }
            else if (index == 2 || index == 8)
            {
                if (par[0] != "")
                {
                    ev.SetMah(par[0]);
                }
                if (par.Length > 1)
                {
                    if (par[1] != "")
                    {
                        ev.SetPaksha(par[1]);
                    }
                }
                if (par.Length > 2)
                {
                    if (par[2] != "")
                        ev.SetTithiValue(Convert.ToDouble(par[2]));
                }
            }
            else if (index == 3)
            {
                if (par[0] != "")
                {
                    ev.SetPaksha(par[0]);
                }
                if (par.Length > 1)
                {
                    if (par[1] != "")
                        ev.SetTithiValue(Convert.ToDouble(par[1]));
                }
            }
            else if (index == 4)
            {
                if (par[0] != "")
                    ev.SetWeekday(par[0]);
                if (par.Length > 1)
                {
                    if (par[1] != "")
                    {
                        ev.SetPaksha(par[1]);
                    }
                }
                if (par.Length > 2)
                {
                    if (par[2] != "")
                        ev.SetTithiValue(Convert.ToDouble(par[2]));
                }
            }
            else if (index == 5)
            {
                if (par[0] != "")
                {
                    ev.SetMonth(par[0]);
                }
                if (par.Length > 1)
                {
                    if (par[1] != "")
                    {
                        ev.SetDay(Convert.ToInt32(par[1]));
                    }
                }
            }
            else if (index == 7 || index == 10)
            {
                // For categories 7 and 10, the masa name goes to SetSolarMonth.
                if (par[0] != "")
                {
                    ev.SetSolarMonth(par[0]);
                }
                if (par.Length > 1)
                {
                    if (par[1] != "")
                    {
                        ev.SetDay(Convert.ToInt32(par[1]));
                    }
                }
            }
            // SpecialRule is comma-separated, and the meaning of each part depends on the
            // category.
            string[] ill2 = dr.Row["SpecialRule"].ToString().Split(new char[] { ',' });
            par = ill2;
            if (index == 2 || index == 3 || index == 4 || index == 7 || index == 8 || index == 9)
            {
                ev.SetSpecialRule(par[0]);
                if (par.Length > 1 && par[1] != "")
                {
                    // Rule indices are stored 1-based and the dialog takes them 0-based, so a
                    // stored "2" becomes 1.
                    ev.SetRuleFirstIndex(Convert.ToInt32(par[1]) - 1);
                }
                if (par.Length > 2 && par[2] != "")
                {
                    ev.SetRuleSecondIndex(Convert.ToInt32(par[2]) - 1);
                }
                if (par.Length > 3 && par[3] != "")
                {
                    ev.SetRemark(par[3]);
                }
            }
            else if (index == 10)
            {
                ev.SetSpecialRule(par[0]);
                if (par.Length > 1 && par[1] != "")
                {
                    // Category 10 stores an ordinal and a weekday index, and both are passed on
                    // unchanged.
                    ev.SetOrdinalIndex(Convert.ToInt32(par[1]));
                }
                if (par.Length > 2 && par[2] != "")
                {
                    ev.SetOrdinalWeekdayIndex(Convert.ToInt32(par[2]));
                }
            }
            else if (index == 6)
            {
                ev.SetSpecialRule(par[0]);
                if (par.Length > 1 && par[1] != "")
                {
                    ev.SetRuleFirstIndex(Convert.ToInt32(par[1]) - 1);
                }
                if (par.Length > 2 && par[2] != "")
                {
                    ev.SetRuleSecondIndex(Convert.ToInt32(par[2]) - 1);
                }
                if (par.Length > 3 && par[3] != "")
                {
                    ev.SetRemark(par[3]);
                }
                if (par.Length > 4 && par[4] != "")
                {
                    // Convert.ToChar on a string needs exactly one character and throws otherwise.
                    ev.SetAyanamsaChar(Convert.ToChar(par[4]));
                }
            }
            else if (index == 5)
            {
                // Category 5 lays out its rule as: rule, tithi value, 1-based weekday, remark. For
                // example, values 18 and 3 give tithi 3, Krishna and weekdays[2]. Unlike the other
                // branches, parts 1 and 2 are read without length checks.
                ev.SetSpecialRule(par[0]);
                double tithiValue = Convert.ToDouble(par[1]);
                ev.SetTithiValue(tithiValue > 15 ? tithiValue - 15 : tithiValue);
                ev.SetWeekday(weekdays[Convert.ToInt32(par[2]) - 1]);
                if (tithiValue > 15)
                {
                    ev.SetPaksha(paksh[1]);
                }
                else
                {
                    ev.SetPaksha(paksh[0]);
                }
                if (par.Length > 3 && par[3] != "")
                {
                    ev.SetRemark(par[3]);
                }
            }
            // Both flags are passed as the "Yes" or "No" text shown in the grid.
            ev.SetAdhikMahRule(dr.Row["AdhikMahRule"].ToString());
            ev.SetMasikFlag(dr.Row["MasikFestivalFlag"].ToString());
            // ShowDialog blocks until the box closes, so the caller's reload runs only after
            // editing ends.
            ev.ShowDialog();
            return ev;
        }
        /// <summary>
        /// Deletes the Events row with the current name after confirmation. The row is read first
        /// so the "Del" log row written through LeoUser keeps its contents. EventMaster rows are
        /// left alone, and ReadEvents then reloads the names.
        /// </summary>
        private void Delete_Group_Button_Click(object sender, RoutedEventArgs e)
        {
            string catG = comboBox1.Text;
            if (MessageBox.Show("Delete Group??", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                string note = "Del";
                string dt = DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day + " " + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second;
                string typeRecord = "";
                SQLString = "Select * from [Events] where [Name] like '" + Quote(catG) + "'";
                DataTable dt2 = DBModule.GetDataTable(SQLString, "LeoMaster", true);
                SQLString = "Delete from [Events] where [Name] like '" + Quote(catG) + "'";
                DBModule.GetExecuteNonQuery(SQLString, "LeoMaster", true);
                DBModule.CreateTable("Events");
                if (dt2.Rows.Count > 0)
                {
                    SQLString = "Insert into [Events]([Events],[Name],[SubEvents],ModifyDate,RecordType,NewName) Values('" + Quote(dt2.Rows[0]["Events"].ToString()) + "','" + Quote(dt2.Rows[0]["Name"].ToString()) + "','" + Quote(dt2.Rows[0]["SubEvents"].ToString()) + "','" + dt + "','" + note + "','" + typeRecord + "')";
                    DBModule.GetExecuteNonQuery(SQLString, "LeoUser", true, "LeoStar");
                }
                ReadEvents();
            }
        }
        /// <summary>
        /// Shows the group as it was last loaded and drops any Add or Remove changes from dta, so
        /// Save writes the group as shown.
        /// </summary>
        private void Reset_Selected_Events_Click(object sender, RoutedEventArgs e)
        {
            // A copy is taken so that later Add or Remove edits to dta leave dtt2 unchanged.
            dta = dtt2.Copy();
            SelectedEventsGrid.ItemsSource = null;
            SelectedEventsGrid.ItemsSource = dtt2.DefaultView;
        }
        /// <summary>
        /// Removes this control from the Children of its nearest Panel ancestor. Any exception is
        /// shown in a message box.
        /// </summary>
        private void Close_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }
        /// <summary>
        /// Leaves the help view: the form grid is shown again and the help panel and back button
        /// are hidden.
        /// </summary>
        private void QueModify_Confirm_Box_btnOk_Click(object sender, RoutedEventArgs e)
        {
            Grid_Horoscope_Copy_Form.Visibility = System.Windows.Visibility.Visible;
            HelpBackButton.Visibility = System.Windows.Visibility.Collapsed;
            HelpPanel.Visibility = System.Windows.Visibility.Collapsed;
        }
        /// <summary>
        /// Opens FestivalsRule.xps, read-only, from Help/Manuals under the install folder and shows
        /// it in DocumentViewer1. It then swaps the form grid for the help panel; exceptions from
        /// opening the file are not caught here.
        /// </summary>
        private void Help_Click(object sender, RoutedEventArgs e)
        {
            string path = Path.Combine(GlobalState.InstallFolder, "Help", "Manuals");
            DocumentViewer1.Document = new System.Windows.Xps.Packaging.XpsDocument(Path.Combine(path, "FestivalsRule.xps"), FileAccess.Read).GetFixedDocumentSequence();
            HelpBackButton.Visibility = System.Windows.Visibility.Visible;
            HelpPanel.Visibility = System.Windows.Visibility.Visible;
            Grid_Horoscope_Copy_Form.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
