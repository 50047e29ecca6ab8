/*
 * Saves the grid row under the cursor as the current chart set. It reads the row's name, sex,
 * date, time and comma-separated place fields into a SetClass, joins them into a delimited detail
 * string, and stores both under CurrentSetNo1 in GlobalState. It then records a group event date
 * and has the enclosing Fixedpagelayout rebuild its lists, restore the date and sync sets across
 * tabs. Nothing happens unless the ancestor FrmShow has optMain 1 and optSub is 0, 3, 7, 9 or 10.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using Brush = System.Windows.Media.Brush;
using Font = System.Windows.Media.FontFamily;
using Point = System.Windows.Point;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;

using System.Diagnostics;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Shell;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;


using System.Reflection;
using System.Runtime.CompilerServices;

using System.Timers;

using System.Data.SQLite;
using DallaRa;
using CityDB;


namespace Horoscope
{
    public partial class Research_Control : UserControl
    {
        private void SaveSelectedSet(object sender, MouseButtonEventArgs e)
        {
            if (this.asug.SelectedItem == null) return;
            try
            {
                FrmShow Parent = ArrayHelpers.FindAncestor<FrmShow>(this);
                // The parenthesised or-list is negated by "== false", so any optSub outside 0, 3,
                // 7, 9, 10 also returns early.
                if (Parent.optMain != 1 || (Parent.optSub == 0 || Parent.optSub == 3 ||
                    Parent.optSub == 7 || Parent.optSub == 9 || Parent.optSub == 10) == false)
                    return;

                SetClass SetPerson = new SetClass();

                DataRowView _dataRowViewSel = (DataRowView)this.asug.SelectedItem;

                // Place fields go by position: 0 country code, 1 state, 2 city, 3 latitude, 4
                // longitude, 5 zone, 6 time-correction character. A shorter list throws and lands
                // in the catch below.
                string[] PlaceArray = _dataRowViewSel.Row["Place"].ToString().Split(Convert.ToChar(","));

                // Only the exact text "Male" gives 0; every other value, empty included, gives 1.
                SetPerson.Sex = (_dataRowViewSel.Row["Sex"].ToString() == "Male") ? (byte)0 : (byte)1;

                SetPerson.Name = _dataRowViewSel.Row["Name"].ToString();

                // The date is split on "/" and rejoined in reverse, so "25/12/1990" reaches
                // StrToDtType as "1990/12/25".
                string[] DOB = _dataRowViewSel.Row["DOB"].ToString().Split(Convert.ToChar("/"));
                SetPerson.DOB.StrToDtType(DOB[2] + "/" + DOB[1] + "/" + DOB[0]);
                SetPerson.TOB.StrToTmType(_dataRowViewSel.Row["TOB"].ToString());

                CityDB.Country _ModuleCountry = new CityDB.Country(15026574);
                SetPerson.Country = _ModuleCountry.GetCountryOnCountryCode(PlaceArray[0]);

                SetPerson.CountryCode = PlaceArray[0];
                SetPerson.StateCode = PlaceArray[1];
                CityDB.StateCode _ModuleState = new CityDB.StateCode();

                // State lookup runs only for countries in the StateCode list; for others StateCode
                // keeps the raw second field and State is not set here.
                if (_ModuleState.CountryCode.Contains(SetPerson.CountryCode))
                {
                    _ModuleState.InitializeStateArray(SetPerson.CountryCode, 15026574);
                    string sStateName = PlaceArray[1];
                    string StateCode = _ModuleState.GetStateCodeOnStateName(sStateName);
                    // An empty result means the field was not a state name, so it is treated as a
                    // code, turned into a name, and looked up again.
                    if (StateCode == "")
                    {
                        sStateName = _ModuleState.GetStateNameOnStateCode(sStateName);
                        StateCode = _ModuleState.GetStateCodeOnStateName(sStateName);
                    }
                    SetPerson.State = sStateName;
                    SetPerson.StateCode = StateCode;
                }                


                SetPerson.City = PlaceArray[2];
                SetPerson.District = "";
                SetPerson.Longitude.StrToLatLongType(PlaceArray[4]);
                SetPerson.Latitude.StrToLatLongType(PlaceArray[3]);
                SetPerson.Zone.StrToLatLongType(PlaceArray[5]);
                SetPerson.TCorString = PlaceArray[6];
                // TCorString must be exactly one character, or Convert.ToChar throws.
                SetPerson.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(SetPerson.TCorString)));
                SetPerson.GroupPathArray = GlobalState.SqlCache.GroupPathArraySel;
                SetPerson.GroupName = GlobalState.SqlCache.GroupSelName;

                string Tmp1;
                // Birth fields are comma-joined, the group name and path are split by "$", and the
                // Varsh fields follow after "#$#".
                Tmp1 = SetPerson.Name + "," + SetPerson.Sex + "," + SetPerson.DOB.DateToStr() + "," + SetPerson.TOB.TimeToStrFull() + ","
                    + SetPerson.City + "," + SetPerson.State + "," + SetPerson.District + "," + SetPerson.CountryCode + ","
                    + SetPerson.Latitude.LatLongToStrFull() + "," + SetPerson.Longitude.LatLongToStrFull() + "," + SetPerson.Zone.LatLongToStrFull() + ","
                    + SetPerson.TCorString + ","
                    + SetPerson.GroupId.ToString() + "," + SetPerson.GroupName + "$" + SetPerson.GroupPathArray + "#$#"
                    + SetPerson.VarshCity + "," + SetPerson.VarshState + "," + SetPerson.VarshDistrict + "," + SetPerson.VarshCountryCode + ","
                    + SetPerson.VarshLatitude.LatLongToStrFull() + "," + SetPerson.VarshLongitude.LatLongToStrFull() + "," + SetPerson.VarshZone.LatLongToStrFull() + ","
                    + SetPerson.VarshTCorString;

                GlobalState.SetNames.Add(CurrentSetNo1);
                // Removing before adding makes a repeat save of the same set number replace its
                // detail string and chart.
                GlobalState.SetDetails.Remove(CurrentSetNo1);
                GlobalState.SetDetails.Add(CurrentSetNo1, Tmp1);
                GlobalState.SetCharts.Remove(CurrentSetNo1);
                GlobalState.SetCharts.Add(CurrentSetNo1, SetPerson);

                // With an event name set, the date comes from the row's column named by
                // EventColumnName. Otherwise today's date is used, formatted dd/MM/yyyy.
                if (GlobalState.SqlCache.EventName != "")
                    GlobalState.SqlCache.GroupEventDate = _dataRowViewSel.Row[GlobalState.SqlCache.EventColumnName].ToString();
                else
                    GlobalState.SqlCache.GroupEventDate = System.DateTime.Now.ToString("dd/MM/yyyy");

                // These refresh calls read the GlobalState entries written above, so they must
                // come after them.
                var FixPageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
                FixPageLayout.RebuildMemberList();
                FixPageLayout.RebuildValueGrid();
                FixPageLayout.RestoreSelectedDate();
                FixPageLayout.SyncSetsAcrossTabs();
            }
            catch (Exception ex)
            {
                // Any failure is reported with its message and the name of this method, taken from
                // a new StackFrame.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
    }
}
