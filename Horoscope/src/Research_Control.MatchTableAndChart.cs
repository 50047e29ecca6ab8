/*
 * Shows matched pairs of people in a grid and loads a chosen pair as two chart sets.
 * FillDataTableMatch reads GlobalState.SqlCache.SearchMatchList sorted by Pa_Pair and takes the
 * rows two at a time. For each row it splits the comma-separated SubDirDetail into one person's
 * sex, date, time and place, and writes that person into the "1" or "2" columns of a single grid
 * row. ShowSelectedChart reverses this for the selected grid row. It builds one DallaRa.SetClass
 * per side and stores each under CurrentSetNo1 or CurrentSetNo2 in the shared GlobalState set
 * collections. It then has the enclosing Fixedpagelayout rebuild its views from those collections.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using DallaRa;
using System.Windows.Threading;

namespace Horoscope
{
    public partial class Research_Control : UserControl
    {
        /// <summary>
        /// Builds a fresh DataTable on every call and binds its default view to asuk, showing
        /// DbPanel and collapsing the other three grids.
        /// </summary>
        public void FillDataTableMatch()
        {
            DbPanel.Visibility = Visibility.Visible;
            asue.Visibility = Visibility.Collapsed;
            asuc.Visibility = Visibility.Collapsed;
            asul.Visibility = Visibility.Collapsed;

            DataTable GridDataTable = new DataTable();
            GridDataTable.Columns.AddRange(new DataColumn[15] {
                new DataColumn("SNo", typeof(int)),
                new DataColumn("Name1", typeof(string)),
                new DataColumn("Sex1", typeof(string)),
                new DataColumn("Age1", typeof(int)),
                new DataColumn("DOB1", typeof(string)),
                new DataColumn("TOB1", typeof(string)),
                new DataColumn("Place1", typeof(string)),
                new DataColumn("Name2", typeof(string)),
                new DataColumn("Sex2", typeof(string)),
                new DataColumn("Age2", typeof(int)),
                new DataColumn("DOB2", typeof(string)),
                new DataColumn("TOB2", typeof(string)),
                new DataColumn("Place2", typeof(string)),
                new DataColumn("Pair", typeof(int)),
                new DataColumn("SubGroupNo", typeof(int))});
            // ii is the number of source rows; the outer loop moves i forward by two per grid row,
            // so one grid row holds one pair.
            DataRow dr; int ii = GlobalState.SqlCache.SearchMatchList.Rows.Count, SNo = 1;

            DateTime ToDay, BirthDay;
            DallaRa.DtType dt = new DallaRa.DtType(), ageOnDate = new DallaRa.DtType();
            int Yr, i = 0;
            // An empty filter keeps every row; sorting by Pa_Pair puts both members of a pair next
            // to each other, which the two-step inner loop relies on.
            DataRow[] Dr1 = GlobalState.SqlCache.SearchMatchList.Select("", "Pa_Pair ASC");
            // The first row is created before the loop so that each pass can finish one row and
            // start the next with the next serial number.
            dr = GridDataTable.NewRow();
            dr["SNo"] = SNo++;
            while (i < ii)
            {
                for (int j = 0; j < 2; j++)
                {
                    string SubDirDetail = Dr1[i]["SubDirDetail"].ToString();
                    string[] SaveDateTime = SubDirDetail.Split(',');
                    // Field 0 of SubDirDetail is a sex code: 0 fills the "1" columns and any other
                    // value fills the "2" columns. If both rows of a pair carry the same code, the
                    // second overwrites the first's columns.
                    if (Convert.ToByte(SaveDateTime[0]) == 0)
                    {
                        dr["Name1"] = Dr1[i]["SubDirName"].ToString();
                        // Field 1 is the person's date; ToDay holds that date despite its name,
                        // and it is also what goes into DOB1.
                        dt.StrToDtType(SaveDateTime[1]);
                        ToDay = new DateTime(dt.Year, dt.Month, dt.Day);
                        string todayDate = DateTime.Now.ToString("dd/MM/yyyy");
                        // Age is measured up to the date in the AgeOnDateField column of the
                        // source row when a field name is set, or up to today's date otherwise.
                        if (GlobalState.SqlCache.AgeOnDateField != "")
                            ageOnDate.StrToDtType(Dr1[i][GlobalState.SqlCache.AgeOnDateField].ToString());
                        else
                            ageOnDate.StrToDtType(todayDate);
                        // If the reference date has a zero year, month or day, BirthDay is set to
                        // the person's own date, so the difference is zero and the age shown is 0.
                        if (ageOnDate.Year == 0 || ageOnDate.Month == 0 || ageOnDate.Day == 0)
                        {
                            BirthDay = new DateTime(dt.Year, dt.Month, dt.Day);
                            ageOnDate.Year = BirthDay.Year;
                            ageOnDate.Month = BirthDay.Month;
                            ageOnDate.Day = BirthDay.Day;
                        }
                        else
                            BirthDay = new DateTime(ageOnDate.Year, ageOnDate.Month, ageOnDate.Day);
                        TimeSpan Difference = (BirthDay).Subtract(ToDay);
                        // Age is whole 365-day blocks, rounded down. For example, 7304 days gives
                        // 20.01, which becomes 20. A reference date earlier than the person's date
                        // gives a negative age, such as -1 for -10 days.
                        Yr = (int)Math.Floor(Difference.Days / 365.0);
                        // Stored as yyyy/MM/dd, e.g. 1990/03/07. ShowSelectedChart splits on '/'
                        // and reverses this order.
                        dr["DOB1"] = string.Format("{0:D4}/{1:D2}/{2:D2}", dt.Year, dt.Month, dt.Day);
                        dr["TOB1"] = SaveDateTime[2];
                        dr["Age1"] = Yr;
                        // Inside this branch the code is 0, so this always yields "Male".
                        dr["Sex1"] = Convert.ToByte(SaveDateTime[0]) == 0 ? "Male" : "Female";
                        // Fields 3 to 9 are joined back with commas. ShowSelectedChart reads this
                        // string by position: 0 country code, 1 state, 2 city, 3 latitude, 4
                        // longitude, 5 zone, 6 the single TCor character.
                        dr["Place1"] = SaveDateTime[3] + "," + SaveDateTime[4] + "," + SaveDateTime[5] + "," + SaveDateTime[6] + "," + SaveDateTime[7] + "," + SaveDateTime[8] + "," + SaveDateTime[9];
                    }
                    else
                    {
                        dr["Name2"] = Dr1[i]["SubDirName"].ToString();
                        dt.StrToDtType(SaveDateTime[1]);
                        ToDay = new DateTime(dt.Year, dt.Month, dt.Day);
                        string todayDate = DateTime.Now.ToString("dd/MM/yyyy");
                        if (GlobalState.SqlCache.AgeOnDateField != "")
                            ageOnDate.StrToDtType(Dr1[i][GlobalState.SqlCache.AgeOnDateField].ToString());
                        else
                            ageOnDate.StrToDtType(todayDate);
                        if (ageOnDate.Year == 0 || ageOnDate.Month == 0 || ageOnDate.Day == 0)
                        {
                            BirthDay = new DateTime(dt.Year, dt.Month, dt.Day);
                            ageOnDate.Year = BirthDay.Year;
                            ageOnDate.Month = BirthDay.Month;
                            ageOnDate.Day = BirthDay.Day;
                        }
                        else
                            BirthDay = new DateTime(ageOnDate.Year, ageOnDate.Month, ageOnDate.Day);
                        TimeSpan Difference = (BirthDay).Subtract(ToDay);
                        Yr = (int)Math.Floor(Difference.Days / 365.0);
                        dr["DOB2"] = string.Format("{0:D4}/{1:D2}/{2:D2}", dt.Year, dt.Month, dt.Day);
                        dr["TOB2"] = SaveDateTime[2];
                        dr["Age2"] = Yr;
                        // Inside this branch the code is non-zero, so this always yields "Female".
                        dr["Sex2"] = Convert.ToByte(SaveDateTime[0]) == 0 ? "Male" : "Female";
                        dr["Place2"] = SaveDateTime[3] + "," + SaveDateTime[4] + "," + SaveDateTime[5] + "," + SaveDateTime[6] + "," + SaveDateTime[7] + "," + SaveDateTime[8] + "," + SaveDateTime[9];
                    }
                    // Both rows of a pair write these columns, so the second row's SubGroupNo and
                    // Pa_Pair are the ones kept.
                    dr["SubGroupNo"] = Convert.ToInt32(Dr1[i]["SubGroupNo"]);
                    dr["Pair"] = Convert.ToInt32(Dr1[i]["Pa_Pair"]);
                    i++;
                }
                GridDataTable.Rows.Add(dr);
                dr = GridDataTable.NewRow();
                dr["SNo"] = SNo++;
            }
            asuk.Height = Gridheight;
            // The view is sorted by SubGroupNo, so the displayed order can differ from SNo, which
            // follows Pa_Pair order.
            GridDataTable.DefaultView.Sort = "SubGroupNo ASC";
            // Clearing ItemsSource first makes the grid rebind even when a view is assigned again.
            asuk.ItemsSource = null;
            asuk.ItemsSource = GridDataTable.DefaultView;
        }

        /// <summary>
        /// Handles a mouse event on asuk. It acts only when the enclosing FrmShow has optMain equal
        /// to 5. Any exception raised while parsing or storing is reported in a message box.
        /// </summary>
        private void ShowSelectedChart(object sender, MouseButtonEventArgs e)
        {
            if (asuk.SelectedItem == null) return;
            try
            {
                FrmShow fr;
                fr = ArrayHelpers.FindAncestor<FrmShow>(this);
                if (fr.optMain != 5) return;
                DallaRa.SetClass frm3 = new DallaRa.SetClass();
                DataRowView dv = (DataRowView)asuk.SelectedItem;
                string[] placeParts = dv.Row["Place1"].ToString().Split(',');
                DallaRa.SetClass Setcls = frm3;
                // Uses the same 0/1 sex code that FillDataTableMatch read from SubDirDetail.
                Setcls.Sex = dv.Row["Sex1"].ToString() == "Male" ? (byte)0 : (byte)1;
                Setcls.Name = dv.Row["Name1"].ToString();
                string[] SaveDtOfBirth1 = dv.Row["DOB1"].ToString().Split('/');
                // Turns the grid's yyyy/MM/dd into dd/MM/yyyy, e.g. 1990/03/07 becomes 07/03/1990.
                // This is the same order FillDataTableMatch uses for today's date.
                Setcls.DOB.StrToDtType(SaveDtOfBirth1[2] + "/" + SaveDtOfBirth1[1] + "/" + SaveDtOfBirth1[0]);
                Setcls.TOB.StrToTmType(dv.Row["TOB1"].ToString());
                CityDB.Country Country = new CityDB.Country(15026574);
                Setcls.Country = Country.GetCountryOnCountryCode(placeParts[0]);

                Setcls.CountryCode = placeParts[0];
                Setcls.StateCode = placeParts[1];
                CityDB.StateCode statecd = new CityDB.StateCode();
                // The state lookup runs only for countries listed in StateCode.CountryCode. For
                // other countries, StateCode stays as the raw stored value and State is not set
                // here.
                if (statecd.CountryCode.Contains(Setcls.CountryCode))
                {
                    statecd.InitializeStateArray(Setcls.CountryCode, 15026574);
                    string stcode = placeParts[1];
                    // The stored value is first treated as a state name. If that finds no code, it
                    // is treated as a code: it is turned into a name and then looked up again.
                    // Either way, State ends up as a name and StateCode as the looked-up code.
                    string place1StateCode = statecd.GetStateCodeOnStateName(stcode);
                    if (place1StateCode == "")
                    {
                        stcode = statecd.GetStateNameOnStateCode(stcode);
                        place1StateCode = statecd.GetStateCodeOnStateName(stcode);
                    }
                    Setcls.State = stcode;
                    Setcls.StateCode = place1StateCode;
                }
                Setcls.City = placeParts[2];
                Setcls.District = "";
                Setcls.Longitude.StrToLatLongType(placeParts[4]);
                Setcls.Latitude.StrToLatLongType(placeParts[3]);
                Setcls.Zone.StrToLatLongType(placeParts[5]);
                Setcls.TCorString = placeParts[6];
                // Convert.ToChar needs a string of exactly one character. Any other length throws,
                // and the catch below reports it.
                Setcls.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(Setcls.TCorString)));
                Setcls.GroupPathArray = GlobalState.SqlCache.groupPathArray;
                Setcls.GroupName = GlobalState.SqlCache.groupName;
                // Serialises the set as comma-separated birth details, then "$" and the group
                // path, then "#$#" and the Varsh location fields. The same layout is repeated for
                // the second person.
                string strndbstlog2 = Setcls.Name + "," + Setcls.Sex + "," +
                Setcls.DOB.DateToStr() + "," + Setcls.TOB.TimeToStrFull() + "," +
                Setcls.City + "," + Setcls.State + "," + Setcls.District + "," + Setcls.CountryCode + "," +
                Setcls.Latitude.LatLongToStrFull() + "," + Setcls.Longitude.LatLongToStrFull() + "," + Setcls.Zone.LatLongToStrFull() + "," + Setcls.TCorString + "," + Setcls.GroupId.ToString() + "," +
                Setcls.GroupName + "$" + Setcls.GroupPathArray + "#$#" +
                Setcls.VarshCity + "," + Setcls.VarshState + "," + Setcls.VarshDistrict + "," + Setcls.VarshCountryCode + "," +
                Setcls.VarshLatitude.LatLongToStrFull() + "," + Setcls.VarshLongitude.LatLongToStrFull() + "," + Setcls.VarshZone.LatLongToStrFull() + "," + Setcls.VarshTCorString;
                GlobalState.SetNames.Add(CurrentSetNo1);
                // Remove before Add replaces an existing entry for this set number instead of
                // throwing on a duplicate key.
                GlobalState.SetDetails.Remove(CurrentSetNo1);
                GlobalState.SetDetails.Add(CurrentSetNo1, strndbstlog2);
                GlobalState.SetCharts.Remove(CurrentSetNo1);
                GlobalState.SetCharts.Add(CurrentSetNo1, Setcls);

                // A new SetClass is created so that the object already stored under CurrentSetNo1
                // is not changed by the second person's fields.
                Setcls = new DallaRa.SetClass();
                string[] place2Parts = dv.Row["Place2"].ToString().Split(',');
                Setcls.Sex = dv.Row["Sex2"].ToString() == "Male" ? (byte)0 : (byte)1;
                Setcls.Name = dv.Row["Name2"].ToString();
                string[] SaveDtOfBirth2 = dv.Row["DOB2"].ToString().Split('/');
                Setcls.DOB.StrToDtType(SaveDtOfBirth2[2] + "/" + SaveDtOfBirth2[1] + "/" + SaveDtOfBirth2[0]);
                Setcls.TOB.StrToTmType(dv.Row["TOB2"].ToString());
                Country = new CityDB.Country(15026574);
                Setcls.Country = Country.GetCountryOnCountryCode(place2Parts[0]);
                Setcls.CountryCode = place2Parts[0];
                Setcls.StateCode = place2Parts[1];
                statecd = new CityDB.StateCode();
                if (statecd.CountryCode.Contains(Setcls.CountryCode))
                {
                    statecd.InitializeStateArray(Setcls.CountryCode, 15026574);
                    string stcode = place2Parts[1];
                    string place2StateCode = statecd.GetStateCodeOnStateName(stcode);
                    if (place2StateCode == "")
                    {
                        stcode = statecd.GetStateNameOnStateCode(stcode);
                        place2StateCode = statecd.GetStateCodeOnStateName(stcode);
                    }
                    Setcls.State = stcode;
                    Setcls.StateCode = place2StateCode;
                }
                Setcls.City = place2Parts[2];
                Setcls.District = "";
                Setcls.Longitude.StrToLatLongType(place2Parts[4]);
                Setcls.Latitude.StrToLatLongType(place2Parts[3]);
                Setcls.Zone.StrToLatLongType(place2Parts[5]);
                Setcls.TCorString = place2Parts[6];
                Setcls.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(Setcls.TCorString)));
                Setcls.GroupPathArray = GlobalState.SqlCache.groupPathArray;
                Setcls.GroupName = GlobalState.SqlCache.groupName;
                string strndbstlog = Setcls.Name + "," + Setcls.Sex + "," +
                Setcls.DOB.DateToStr() + "," + Setcls.TOB.TimeToStrFull() + "," +
                Setcls.City + "," + Setcls.State + "," + Setcls.District + "," + Setcls.CountryCode + "," +
                Setcls.Latitude.LatLongToStrFull() + "," + Setcls.Longitude.LatLongToStrFull() + "," + Setcls.Zone.LatLongToStrFull() + "," + Setcls.TCorString + "," + Setcls.GroupId.ToString() + "," +
                Setcls.GroupName + "$" + Setcls.GroupPathArray + "#$#" +
                Setcls.VarshCity + "," + Setcls.VarshState + "," + Setcls.VarshDistrict + "," + Setcls.VarshCountryCode + "," +
                Setcls.VarshLatitude.LatLongToStrFull() + "," + Setcls.VarshLongitude.LatLongToStrFull() + "," + Setcls.VarshZone.LatLongToStrFull() + "," + Setcls.VarshTCorString;
                GlobalState.SetNames.Add(CurrentSetNo2);
                GlobalState.SetDetails.Remove(CurrentSetNo2);
                GlobalState.SetDetails.Add(CurrentSetNo2, strndbstlog);
                GlobalState.SetCharts.Remove(CurrentSetNo2);
                GlobalState.SetCharts.Add(CurrentSetNo2, Setcls);

                // The sets are written to GlobalState before this point, so the layout refresh
                // below sees both people.
                Fixedpagelayout mainLayout;
                mainLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
                mainLayout.RebuildMemberList();
                mainLayout.RebuildValueGrid();
                mainLayout.RestoreSelectedDate();
                mainLayout.SyncSetsAcrossTabs();
            }
            catch (Exception ex)
            {
                // Adds the name of the current method, obtained from the stack frame, to the
                // exception message.
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

    }
}
