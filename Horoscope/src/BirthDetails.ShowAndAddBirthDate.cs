/*
 * Handles the birth-details panel's commands: saving an entry, adding a date of birth, removing an
 * entry and loading cities on demand. Both save paths first run a licence check and then one
 * device or key check chosen by GlobalState.ChartFontName; any failure clears canContinue and
 * shuts the application down. btnShow_Click also applies a usage-count gate for the "UsbLocalkeyy"
 * style in "DualMode". After the checks, the control values go into ActiveSet and are stored under
 * entryNo in GlobalState.SetObjects and SetBuffers, and each set from index 1 up is re-serialized
 * into SetDetails and SetCharts. btnShow_Click then records the entry in a local SQLite table and
 * refreshes the enclosing Fixedpagelayout according to GlobalState.ReportPageIndex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using DallaRa;
using Microsoft.Win32;


namespace Horoscope
{
    /// <summary>
    /// Interaction logic for BirthDetails.xaml
    /// </summary>
    public sealed partial class BirthDetails : UserControl
    {
        #region "MouseDown Event Handler"

        /// <summary>
        /// Saves the entered birth details as the set at entryNo. The steps run in a fixed order:
        /// licence check, optional usage gate, device check, then storage. Any failed check shuts
        /// the application down and returns before anything is stored. Exceptions thrown during
        /// storage are shown in a message box instead of being passed to the caller.
        /// </summary>
        private void btnShow_Click(object sender, RoutedEventArgs e)
        {
            var db = new LicenseChecker();
            // The checker receives the install tick count, truncated to int, before it is queried;
            // a result of -1 from xky ends the application.
            db.xku((int) GlobalState.InstallTicks);
            if (db.xky() == -1)
            {
                // Application.Shutdown only asks the application to end and does not stop this
                // method, so the return is what ends the handler here. Clearing canContinue also
                // stops any later code that tests it.
                System.Windows.Application.Current.Shutdown();
                canContinue = false;
                return;
            }

            Form1 f1 = new Form1();
            int iCount = 0;
            // The usage gate applies only to the "UsbLocalkeyy" style in "DualMode"; every other
            // configuration goes straight to the device check.
            if (GlobalState.SelectedStyleName == "UsbLocalkeyy")
            {
                if (GlobalState.CalculationMode == "DualMode")
                {
                    // PageOffsetX goes up by one on every press in this mode. Below, it is
                    // compared with freeLimit alongside the count that ChkLoop(1) returns.
                    GlobalState.PageOffsetX++;
                    iCount = f1.ChkLoop(1);
                    // An online update is tried when the count is a multiple of ten, or on every
                    // press when freeLimit is a multiple of ten. It also needs a live connection.
                    // For example, a count of 30 gives 30 % 10 == 0, so an update is attempted.
                    if (iCount%10==0 || freeLimit%10==0)
                    {
                        if (GlobalState.IsInternetConnected())
                        {
                            string strRstLocal = f1.UpdateKeyLoop(GlobalState.SelectedStyleName);
                            // The update counts as successful only when it returns exactly
                            // "sucess". Success sets PageOffsetX to 0 and reloads the count with
                            // ChkLoop(0); any other string leaves both counters as they were.
                            if (strRstLocal == "sucess")
                            {
                                GlobalState.PageOffsetX = 0;
                                iCount = f1.ChkLoop(0);
                            }
                        }
                    }
                    // Once either counter reaches freeLimit, the handler can continue only after a
                    // successful online update. For example, with freeLimit 100, a count of 100 or
                    // PageOffsetX at 100 enters this branch.
                    if (iCount >= freeLimit || GlobalState.PageOffsetX >= freeLimit)
                    {

                        // While the machine is offline, the user is prompted in a loop. OK
                        // re-tests the connection and Cancel leaves the loop; the loop also ends
                        // as soon as a connection is found.
                        bool chkinterflg = true;
                        while (chkinterflg)
                        {
                            if (!GlobalState.IsInternetConnected())
                            {
                                
                                MessageBoxResult res = MessageBox.Show(
                                    "Internet Connection is required, Connect & Press OK", "Confirmation",
                                    MessageBoxButton.OKCancel);
                                if (res == MessageBoxResult.OK)
                                {
                                    chkinterflg = true;
                                }
                                else if (res == MessageBoxResult.Cancel)
                                {
                                    chkinterflg = false;
                                }

                                // The half-second pause runs after either answer, before the
                                // connection is tested again.
                                Thread.Sleep(500);
                            }
                            else
                            {
                                chkinterflg = false;
                            }
                        }

                        // The connection is tested again because Cancel leaves the loop while
                        // still offline; in that case the application ends.
                        if (!GlobalState.IsInternetConnected())
                        {
                            canContinue = false;
                            System.Windows.Application.Current.Shutdown();
                            return;
                        }
                        // A successful update here restarts PageOffsetX at 1, not 0 as in the
                        // periodic update above, and reloads the count. Any other result ends the
                        // application.
                        string strRst = f1.UpdateKeyLoop(GlobalState.SelectedStyleName);
                        if (strRst == "sucess")
                        {
                            GlobalState.PageOffsetX = 1;
                            iCount = f1.ChkLoop(0);
                        }
                        else
                        {
                            canContinue = false;
                            System.Windows.Application.Current.Shutdown();
                            return;
                        }

                    }
                    else if (iCount > freeLimit - 50 || GlobalState.PageOffsetX > freeLimit - 50)
                    {
                        // Only iCount's remainder decides whether to act, even when PageOffsetX
                        // was the counter that entered this branch. For example, counts 55 and 60
                        // act, while 57 does nothing.
                        int rem = iCount % 5;
                        if (rem == 0)
                        {
                            // Offline, a warning is shown on each fifth count; online, an update
                            // is attempted instead. Both tests run, so a connection that comes up
                            // in between gives the warning and then the update.
                            if (!GlobalState.IsInternetConnected())
                            {
                               MessageBox.Show(
                                    "Program needs internet connection & will run for limited horoscopes",
                                    "Warning !");
                            }
                            if (GlobalState.IsInternetConnected())
                            {
                                string strRstLocal = f1.UpdateKeyLoop(GlobalState.SelectedStyleName);
                                if (strRstLocal == "sucess")
                                {
                                    GlobalState.PageOffsetX = 1;
                                    iCount = f1.ChkLoop(0);
                                }
                            }
                        }
                    }
                }

            }
            // Exactly one device check runs, chosen by ChartFontName; any name other than the four
            // listed falls through to CheckHW. A result of -1, or anything but "true" from
            // CheckDeviceNo, ends the application.
            if (GlobalState.ChartFontName == "Flas")
            {
                if (f1.CheckDevice() == -1)
                {
                    canContinue = false;
                    System.Windows.Application.Current.Shutdown();
                    return;
                }
            }

            else if (GlobalState.ChartFontName == "Imod")
            {
                if (f1.CheckDeviceNo("Opt2") != "true")
                {
                    canContinue = false;
                    System.Windows.Application.Current.Shutdown();
                    return;
                }
            }
            else if (GlobalState.ChartFontName == "Card")
            {
                if (f1.CheckKeyPresent() == -1)
                {
                    canContinue = false;
                    System.Windows.Application.Current.Shutdown();
                    return;
                }

                // The "Card" case also needs xld on the same checker instance that was seeded
                // above to return something other than -1.
                if (db.xld() == -1)
                {
                    canContinue = false;
                    System.Windows.Application.Current.Shutdown();
                    return;
                }
            }
            else if (GlobalState.ChartFontName == "Hasp")
            {
                if (f1.CheckSd() == -1)
                {
                    canContinue = false;
                    System.Windows.Application.Current.Shutdown();
                    return;
                }
            }
            else if (f1.CheckHW() == -1)
            {
                canContinue = false;
                System.Windows.Application.Current.Shutdown();
                return;
            }

            // This handler never sets canContinue to true. A false value left by an earlier failed
            // check therefore skips the save, even when every check passed on this press.
            if (canContinue)
            {
                try
                {

                    // An existing ActiveSet is reused, so the control values below are written
                    // into the same object.
                    if (ActiveSet == null)
                    {
                        ActiveSet = new SetClass();
                    }
                        string DataFileName = "LeoSaveData";
                        GlobalFunction.VarshPhalLocalDateFlag = false;
                        // The save database lives in the DataBase folder under the install folder.
                        // On first use the file is created along with the LeoData table, and the
                        // insert below depends on the six columns defined here.
                        string FilePath = GlobalState.InstallFolder + "\\DataBase\\" + DataFileName + ".db";
                        string TableName = "LeoData";
                        if (!File.Exists(FilePath))
                        {
                            DBModule.CreateSqLiteDB(FilePath);

                            string strCommands = "CREATE TABLE [" + TableName +
                                                 "] ([SNo] [INTEGER],[Name] [TEXT],[BirthDetail] [TEXT],[DirPath] [TEXT],[DirArray] [TEXT],[EntryDate] [TEXT])"; // Create Table 
                            DBModule.GetExecuteNonQuery(strCommands, DataFileName, false);
                        }

                        // ActiveSet must be filled from the controls at this point, before it is
                        // stored under entryNo below.
                        SetActiveVarsFromControls();
                        // The whole save, including the database record and the page refresh, runs
                        // only when aaba is true. Otherwise the handler ends after the table
                        // check.
                        if (aaba)
                        {
                            #region "Add new"

                            // X.CopyInputVars(ref Y) copies Y's input values into X. When entryNo
                            // already has a set, that existing object takes ActiveSet's values and
                            // keeps its identity; otherwise ActiveSet itself is stored.
                            if (GlobalState.SetObjects.ContainsKey((int) entryNo))
                            {
                                ((SetClass) GlobalState.SetObjects[(int) entryNo]).CopyInputVars(ref ActiveSet);
                            }
                            else
                            {
                                GlobalState.SetObjects.Add((int) entryNo, ActiveSet);
                            }

                            // SetBuffers holds the serialized DataServerInfoValue for this entry
                            // and is overwritten when the same entry is saved again.
                            if (GlobalState.SetBuffers.ContainsKey((int) entryNo))
                            {
                                GlobalState.SetBuffers[(int) entryNo] = GlobalState.DataServerInfoValue.Serialize();
                            }
                            else
                            {
                                GlobalState.SetBuffers.Add((int) entryNo, GlobalState.DataServerInfoValue.Serialize());
                            }

                            string strBD2 = "";
                            string strBD = "";
                            ActiveSet = null;
                            // The loop visits indexes 1 to SetObjects.Count, so sets are expected
                            // under consecutive keys starting at 1. ActiveSet is reused as a
                            // scratch variable throughout the loop.
                            for (int i = 1; i <= GlobalState.SetObjects.Count; i++)
                            {
                                // When an index already has a chart, the chart's serialized fields
                                // are compared with those of the stored input set. Only a
                                // difference causes the chart to be rebuilt.
                                if (GlobalState.SetCharts.ContainsKey(i))
                                {
                                    ActiveSet = null;
                                    ActiveSet = (SetClass) GlobalState.SetCharts[i];
                                    // Fields are joined with commas; GroupPathArray follows "$",
                                    // and the Varsh fields follow "#$#". This form is used only
                                    // for the comparison and is not stored.
                                    strBD = ActiveSet.Name + "," + ActiveSet.Sex + "," + ActiveSet.DOB.DateToStr() + "," +
                                            ActiveSet.TOB.TimeToStrFull() + "," + ActiveSet.City + "," + ActiveSet.State + "," +
                                            ActiveSet.District + "," + ActiveSet.CountryCode + "," +
                                            ActiveSet.Latitude.LatLongToStrFull() + "," +
                                            ActiveSet.Longitude.LatLongToStrFull() + "," + ActiveSet.Zone.LatLongToStrFull() + "," +
                                            ActiveSet.TCorString + "," + ActiveSet.GroupId + "," + ActiveSet.GroupName + "$" +
                                            ActiveSet.GroupPathArray + "#$#" + ActiveSet.VarshCity + "," + ActiveSet.VarshState + "," +
                                            ActiveSet.VarshDistrict + "," + ActiveSet.VarshCountryCode + "," +
                                            ActiveSet.VarshLatitude.LatLongToStrFull() + "," +
                                            ActiveSet.VarshLongitude.LatLongToStrFull() + "," +
                                            ActiveSet.VarshZone.LatLongToStrFull() + "," + ActiveSet.VarshTCorString;
                                    ActiveSet = null;
                                    ActiveSet = (SetClass) GlobalState.SetObjects[i];

                                    strBD2 = ActiveSet.Name + "," + ActiveSet.Sex + "," + ActiveSet.DOB.DateToStr() + "," +
                                             ActiveSet.TOB.TimeToStrFull() + "," + ActiveSet.City + "," + ActiveSet.State + "," +
                                             ActiveSet.District + "," + ActiveSet.CountryCode + "," +
                                             ActiveSet.Latitude.LatLongToStrFull() + "," +
                                             ActiveSet.Longitude.LatLongToStrFull() + "," + ActiveSet.Zone.LatLongToStrFull() +
                                             "," + ActiveSet.TCorString + "," + ActiveSet.GroupId + "," + ActiveSet.GroupName + "$" +
                                             ActiveSet.GroupPathArray + "#$#" + ActiveSet.VarshCity + "," + ActiveSet.VarshState +
                                             "," + ActiveSet.VarshDistrict + "," + ActiveSet.VarshCountryCode + "," +
                                             ActiveSet.VarshLatitude.LatLongToStrFull() + "," +
                                             ActiveSet.VarshLongitude.LatLongToStrFull() + "," +
                                             ActiveSet.VarshZone.LatLongToStrFull() + "," + ActiveSet.VarshTCorString;

                                    if (strBD != strBD2)
                                    {
                                        // The stored form replaces commas in Name and City with
                                        // semicolons, so those values cannot add extra
                                        // comma-separated fields. For example, a city "Pune, MH"
                                        // is stored as "Pune; MH".
                                        strBD = ActiveSet.Name?.Replace(',', ';') + "," + ActiveSet.Sex + "," + ActiveSet.DOB.DateToStr() + "," +
                                                ActiveSet.TOB.TimeToStrFull() + "," + ActiveSet.City?.Replace(',', ';') + "," + ActiveSet.State + "," +
                                                ActiveSet.District + "," + ActiveSet.CountryCode + "," +
                                                ActiveSet.Latitude.LatLongToStrFull() + "," +
                                                ActiveSet.Longitude.LatLongToStrFull() + "," +
                                                ActiveSet.Zone.LatLongToStrFull() + "," + ActiveSet.TCorString + "," +
                                                ActiveSet.GroupId + "," + ActiveSet.GroupName + "$" + ActiveSet.GroupPathArray +
                                                "#$#" + ActiveSet.VarshCity + "," + ActiveSet.VarshState + "," +
                                                ActiveSet.VarshDistrict + "," + ActiveSet.VarshCountryCode + "," +
                                                ActiveSet.VarshLatitude.LatLongToStrFull() + "," +
                                                ActiveSet.VarshLongitude.LatLongToStrFull() + "," +
                                                ActiveSet.VarshZone.LatLongToStrFull() + "," + ActiveSet.VarshTCorString;
                                        // The index is recorded in SetNames. The old SetDetails
                                        // and SetCharts entries are removed first so that Add does
                                        // not fail on an existing key.
                                        GlobalState.SetNames.Add(i);
                                        GlobalState.SetDetails.Remove(i);
                                        GlobalState.SetDetails.Add(i, strBD);
                                        GlobalState.SetCharts.Remove(i);
                                        // CopyInputVars takes a ref argument, so the old chart is
                                        // passed through GlobalState.CurrentSet, which is cleared
                                        // right afterwards. The new copy has its calculation flags
                                        // reset and InitReq set, so it is treated as needing
                                        // recalculation.
                                        GlobalState.CurrentSet = ActiveSet;
                                        ActiveSet = new SetClass();
                                        ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
                                        GlobalState.CurrentSet = null;
                                        ActiveSet.ReSetAllCalcFlag();
                                        ActiveSet.InitReq = true;
                                        GlobalState.SetCharts.Add(i, ActiveSet);

                                        ActiveSet = null;
                                    }
                                }
                                else
                                {
                                    // When an index has no chart yet, a fresh copy of its stored
                                    // set becomes the chart. Its details are added without a prior
                                    // Remove, so SetDetails must not already hold that index.
                                    ActiveSet = null;
                                    ActiveSet = new SetClass();


                                    GlobalState.CurrentSet = (SetClass) GlobalState.SetObjects[i];
                                    ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
                                    GlobalState.CurrentSet = null;


                                    strBD = ActiveSet.Name?.Replace(',', ';') + "," + ActiveSet.Sex + "," + ActiveSet.DOB.DateToStr() + "," +
                                            ActiveSet.TOB.TimeToStrFull() + "," + ActiveSet.City?.Replace(',', ';') + "," + ActiveSet.State + "," +
                                            ActiveSet.District + "," + ActiveSet.CountryCode + "," +
                                            ActiveSet.Latitude.LatLongToStrFull() + "," +
                                            ActiveSet.Longitude.LatLongToStrFull() + "," + ActiveSet.Zone.LatLongToStrFull() + "," +
                                            ActiveSet.TCorString + "," + ActiveSet.GroupId + "," + ActiveSet.GroupName + "$" +
                                            ActiveSet.GroupPathArray + "#$#" + ActiveSet.VarshCity + "," + ActiveSet.VarshState + "," +
                                            ActiveSet.VarshDistrict + "," + ActiveSet.VarshCountryCode + "," +
                                            ActiveSet.VarshLatitude.LatLongToStrFull() + "," +
                                            ActiveSet.VarshLongitude.LatLongToStrFull() + "," +
                                            ActiveSet.VarshZone.LatLongToStrFull() + "," + ActiveSet.VarshTCorString;

                                    GlobalState.SetDetails.Add(i, strBD);
                                    GlobalState.SetCharts.Add(i, ActiveSet);

                                    ActiveSet = null;
                                }
                            }


                            string aa = GlobalState.SetDetails[(int) entryNo].ToString();

                            // ActiveSet is rebuilt as a copy of the set that SelectSet(entryNo)
                            // places in GlobalState.CurrentSet, so SelectSet must run first.
                            // Unlike in the loop, CurrentSet is not cleared afterwards.
                            ActiveSet = null;
                            ActiveSet = new SetClass();

                            GlobalState.SelectSet(entryNo);
                            ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);

                            #endregion

                            #region "DataEntry Save"

                            // The handler counts LeoPalmData rows for this group id and name in a
                            // separate data file under "Data\\". A count of 0 or 1 decides the
                            // group values stored with the record.
                            string SqlStr =
                                "Select count(*) from LeoPalmData where DirNo=@p1 and SubDirName=@p2";
                            iCount =
                                Convert.ToInt32(DBModule.GetExecuteScalar(SqlStr, new string[] { "@p1", "@p2" },
                                    new object[] { selectedGroupId, nameTextBox.Text }, "Data\\" + this.DataFileName,
                                    false));

                            // The next SNo is one past the current maximum; for example, a maximum
                            // of 7 gives 8. When the scalar comes back null, numbering starts at
                            // 1.
                            SqlStr = "Select MAX(SNo) from " + TableName;
                            int Mno = 0;
                            object yEx = DBModule.GetExecuteScalar(SqlStr, DataFileName, false);
                            if (yEx == null)
                            {
                                Mno = 1;
                            }
                            else
                            {
                                Mno = Convert.ToInt32(yEx) + 1;
                            }


                            string g = "";
                            string f = "";
                            // For a count of 0, DirPath is "0" and DirArray is empty. For a count
                            // of 1, DirPath takes GroupPathArray and DirArray takes GroupName. Any
                            // other count leaves both empty.
                            if (iCount == 0)
                            {
                                g = "0";
                                f = "";
                            }

                            if (iCount == 1)
                            {
                                g = ActiveSet.GroupPathArray;
                                f = ActiveSet.GroupName;
                            }

                            // The BirthDetail column leaves out the name, group and Varsh fields,
                            // and commas in City are not replaced here. Both the lookup and the
                            // insert must use this exact string to match.
                            string strBDSql = ActiveSet.Sex + "," + ActiveSet.DOB.DateToStr() + "," + ActiveSet.TOB.TimeToStrFull() +
                                              "," + ActiveSet.City + "," + ActiveSet.State + "," + ActiveSet.District + "," +
                                              ActiveSet.CountryCode + "," + ActiveSet.Latitude.LatLongToStrFull() + "," +
                                              ActiveSet.Longitude.LatLongToStrFull() + "," + ActiveSet.Zone.LatLongToStrFull() +
                                              "," + ActiveSet.TCorString;

                            DateTime yNow = DateTime.Now;

                            // The value holds only the day; followed by "%" in the like test, it
                            // matches any EntryDate saved today, whatever the time.
                            string strNow = yNow.ToString("yyyy/MM/dd");

                            SqlStr = "Select count(*) from " + TableName +
                                     " where Name=@p1 and BirthDetail=@p2 and EntryDate like @p3";
                            var parameters =
                                new object[]
                                {
                                    ActiveSet.Name, // name
                                    strBDSql,
                                    strNow + "%"
                                };

// Create an array to hold our generated param names.
                            var paramNames = new string[parameters.Length];
                            // Parameter names @p1, @p2 and @p3 are generated to match the values
                            // by position.
                            for (int i = 0; i < parameters.Length; i++)
                            {
                                paramNames[i] = "@p" + (i + 1);
                            }
                            iCount =
                                Convert.ToInt32(DBModule.GetExecuteScalar(SqlStr, paramNames, parameters,
                                    DataFileName, false));
                            // With no row for this name, detail and day, a new row is inserted;
                            // otherwise only the timestamp of today's matching rows is updated.
                            // This code therefore adds at most one row per name, detail and day.
                            if (iCount == 0)

                            {
                                SqlStr = " insert into " + TableName +
                                         "(SNo,Name,BirthDetail,DirPath,DirArray,EntryDate) values(@p1,@p2,@p3,@p4,@p5,@p6)";
                                string[] paramNames2 = new string[6];
                                for (int i = 0; i < paramNames2.Length; i++)
                                {
                                    paramNames2[i] = "@p" + (i + 1);
                                }

                                object[] myArray2 = new object[paramNames2.Length];
                                myArray2[0] = Mno;
                                myArray2[1] = ActiveSet.Name;
                                myArray2[2] = strBDSql;
                                myArray2[3] = g;
                                myArray2[4] = f;
                                // The timestamp uses the same year/month/day prefix that the like
                                // test matches, followed by a 12-hour "hh" hour.
                                myArray2[5] = System.DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss");
                                DBModule.GetExecuteNonQuery(SqlStr, paramNames2, myArray2, DataFileName, false);
                            }
                            else
                            {
                                // @p1 to @p3 repeat the lookup values, and @p4 carries the new
                                // timestamp.
                                SqlStr = "Update " + TableName +
                                         " set EntryDate=@p4 where Name=@p1 and BirthDetail=@p2 and EntryDate like @p3";
                                parameters =
                                    new object[] { ActiveSet.Name, strBDSql, strNow + "%" , System.DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss")};

// Create an array to hold our generated param names.
                                paramNames = new string[parameters.Length];
                                for (int i = 0; i < parameters.Length; i++)
                                {
                                    paramNames[i] = "@p" + (i + 1);
                                }


                                DBModule.GetExecuteNonQuery(SqlStr, paramNames, parameters, DataFileName, false);
                            }

                            #endregion

                            // The enclosing Fixedpagelayout is found by walking up from this
                            // control and is used without a null test. If none is found, the
                            // resulting exception is caught below and shown.
                            Fixedpagelayout f4 = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
                            f4.ControlPanel.IsEnabled = true;
                            f4.RebuildMemberList();
                            f4.RebuildValueGrid();
                            f4.selNum = entryNo;
                            // ReportPageIndex 0 refreshes the page, shows the print options,
                            // closes the enclosing Popup and moves to 2. Index 2 refreshes and
                            // sets NameChange. Index 3 refreshes and shows the options without
                            // closing the popup. Any other value switches this control back to its
                            // date panel.
                            if (GlobalState.ReportPageIndex == 0)
                            {
                                f4.RefreshPrintForms(0);
                                f4.ResetPageFlags();
                                f4.ApplyMatchingSets();
                                f4.ShowPrintingOptions(0);
                                ArrayHelpers.FindAncestor<Popup>(this).IsOpen = false;
                                GlobalState.ReportPageIndex = 2;
                            }
                            else if (GlobalState.ReportPageIndex == 2)
                            {
                                f4.RefreshPrintForms(0);
                                f4.ResetPageFlags();
                                f4.ApplyMatchingSets();
                                f4.NameChange = true;
                            }
                            else if (GlobalState.ReportPageIndex == 3)
                            {
                                f4.RefreshPrintForms(0);
                                f4.ResetPageFlags();
                                f4.ApplyMatchingSets();
                                f4.ShowPrintingOptions(0);
                            }
                            else
                            {
                                DatePanel.Visibility = Visibility.Visible;
                                AlternateViewbox.Visibility = Visibility.Collapsed;
                                ChartPanel.Visibility = Visibility.Collapsed;
                            }
                        }
                }
                catch (Exception ex)
                {
                    // Only the exception message is shown. Any global tables or database rows
                    // already changed before the error stay changed.
                    MessageBox.Show(ex.Message);
                }
            }
        }

        #endregion

        #region "MouseDown Event Handler"

        /// <summary>
        /// Runs the same licence and device checks as btnShow_Click, but with no usage gate and no
        /// aaba test. It stores the set, rebuilds the details and charts, and refreshes the
        /// display, without writing to the database. Here the checks are inside the try block as
        /// well.
        /// </summary>
        private void addnewDob()
        {
            try
            {
                var db = new LicenseChecker();
                db.xku((int) GlobalState.InstallTicks);
                if (db.xky() == -1)
                {
                    System.Windows.Application.Current.Shutdown();
                    canContinue = false;
                    return;
                }


                Form1 f1 = new Form1();
                if (GlobalState.ChartFontName == "Flas")
                {
                    if (f1.CheckDevice() == -1)
                    {
                        canContinue = false;
                        System.Windows.Application.Current.Shutdown();
                        return;
                    }
                }

                else if (GlobalState.ChartFontName == "Imod")
                {
                    if (f1.CheckDeviceNo("Opt2") != "true")
                    {
                        canContinue = false;
                        System.Windows.Application.Current.Shutdown();
                        return;
                    }
                }
                else if (GlobalState.ChartFontName == "Card")
                {
                    if (f1.CheckKeyPresent() == -1)
                    {
                        canContinue = false;
                        System.Windows.Application.Current.Shutdown();
                        return;
                    }

                    if (db.xld() == -1)
                    {
                        canContinue = false;
                        System.Windows.Application.Current.Shutdown();
                        return;
                    }
                }
                else if (GlobalState.ChartFontName == "Hasp")
                {
                    if (f1.CheckSd() == -1)
                    {
                        canContinue = false;
                        System.Windows.Application.Current.Shutdown();
                        return;
                    }
                }
                else if (f1.CheckHW() == -1)
                {
                    canContinue = false;
                    System.Windows.Application.Current.Shutdown();
                    return;
                }


                if (canContinue)
                {
                    if (ActiveSet == null)
                    {
                        ActiveSet = new SetClass();
                    }

                    SetActiveVarsFromControls();
                    // Same storage rule as in btnShow_Click: an existing set at entryNo takes
                    // ActiveSet's values, otherwise ActiveSet is stored.
                    if (GlobalState.SetObjects.ContainsKey((int) entryNo))
                    {
                        ((SetClass) GlobalState.SetObjects[(int) entryNo]).CopyInputVars(ref ActiveSet);
                    }
                    else
                    {
                        GlobalState.SetObjects.Add((int) entryNo, ActiveSet);
                    }

                    if (GlobalState.SetBuffers.ContainsKey((int) entryNo))
                    {
                        GlobalState.SetBuffers[(int) entryNo] = GlobalState.DataServerInfoValue.Serialize();
                    }
                    else
                    {
                        GlobalState.SetBuffers.Add((int) entryNo, GlobalState.DataServerInfoValue.Serialize());
                    }


                    string strBD = "";
                    ActiveSet = null;
                    for (int i = 1; i <= GlobalState.SetObjects.Count; i++)
                    {
                        if (GlobalState.SetCharts.ContainsKey(i))
                        {
                            ActiveSet = null;
                            ActiveSet = (SetClass) GlobalState.SetCharts[i];
  
                                // The comparison here covers only date, time, place, coordinates,
                                // zone and TCorString. A change to the name or sex alone therefore
                                // does not rebuild the chart.
                                string strBD1 = ActiveSet.DOB.DateToStr() + "," + ActiveSet.TOB.TimeToStrFull() + "," + ActiveSet.City +
                                          "," + ActiveSet.State + "," + ActiveSet.District + "," + ActiveSet.CountryCode + "," +
                                          ActiveSet.Latitude.LatLongToStrFull() + "," + ActiveSet.Longitude.LatLongToStrFull() +
                                          "," + ActiveSet.Zone.LatLongToStrFull() + "," + ActiveSet.TCorString;
                            ActiveSet = null;
                            ActiveSet = (SetClass) GlobalState.SetObjects[i];
                                 strBD = ActiveSet.DOB.DateToStr() + "," + ActiveSet.TOB.TimeToStrFull() + "," + ActiveSet.City +
                                          "," + ActiveSet.State + "," + ActiveSet.District + "," + ActiveSet.CountryCode + "," +
                                          ActiveSet.Latitude.LatLongToStrFull() + "," + ActiveSet.Longitude.LatLongToStrFull() +
                                          "," + ActiveSet.Zone.LatLongToStrFull() + "," + ActiveSet.TCorString;

                            if (strBD1 != strBD)
                            {
                                // The stored details string here leaves out the group and Varsh
                                // fields that btnShow_Click includes.
                                strBD = ActiveSet.Name?.Replace(',', ';') + "," + ActiveSet.Sex + "," + ActiveSet.DOB.DateToStr() + "," +
                                        ActiveSet.TOB.TimeToStrFull() + "," + ActiveSet.City?.Replace(',', ';') + "," + ActiveSet.State + "," +
                                        ActiveSet.District + "," + ActiveSet.CountryCode + "," +
                                        ActiveSet.Latitude.LatLongToStrFull() + "," + ActiveSet.Longitude.LatLongToStrFull() +
                                        "," + ActiveSet.Zone.LatLongToStrFull() + "," + ActiveSet.TCorString;
                                // As in btnShow_Click, the old entries are removed before the new
                                // ones are added, and the chart is replaced by a reset copy with
                                // InitReq set.
                                GlobalState.SetNames.Add(i);
                                GlobalState.SetDetails.Remove(i);
                                GlobalState.SetDetails.Add(i, strBD);
                                GlobalState.SetCharts.Remove(i);
                                GlobalState.CurrentSet = ActiveSet;
                                ActiveSet = new SetClass();
                                ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
                                GlobalState.CurrentSet = null;
                                ActiveSet.ReSetAllCalcFlag();
                                ActiveSet.InitReq = true;
                                GlobalState.SetCharts.Add(i, ActiveSet);
                            }
                        }
                        else
                        {
                            // An index with no chart gets a copy of its stored set as its chart,
                            // and its details are added without a prior Remove.
                            ActiveSet = null;
                            ActiveSet = new SetClass();
                            GlobalState.CurrentSet = (SetClass) GlobalState.SetObjects[i];
                            ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
                            GlobalState.CurrentSet = null;

                          strBD = ActiveSet.Name?.Replace(',', ';') + "," + ActiveSet.Sex + "," + ActiveSet.DOB.DateToStr() + "," +
                                              ActiveSet.TOB.TimeToStrFull() + "," + ActiveSet.City?.Replace(',', ';') + "," + ActiveSet.State +
                                              "," + ActiveSet.District + "," + ActiveSet.CountryCode + "," +
                                              ActiveSet.Latitude.LatLongToStrFull() + "," +
                                              ActiveSet.Longitude.LatLongToStrFull() + "," +
                                              ActiveSet.Zone.LatLongToStrFull() + "," + ActiveSet.TCorString;

                                GlobalState.SetDetails.Add(i, strBD);
                                GlobalState.SetCharts.Add(i, ActiveSet);
                        }
                    }

                    // The displayed details are refreshed first; the layout then re-enables its
                    // control panel, rebuilds its grid and applies entryNo as the print set.
                    SetBirthDetailstoDisplay();
                    Fixedpagelayout f4 = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
                    f4.ControlPanel.IsEnabled = true;
                    f4.RebuildValueGrid();
                    f4.ApplyPrintSetNo(entryNo);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Deletes the entry at entryNo from SetDetails and SetCharts and moves each later entry
        /// down by one key, keeping the keys consecutive. For example, with 5 entries, removing 3
        /// moves 4 and 5 into temporary tables and adds them back as 3 and 4.
        /// </summary>
        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            Hashtable htable1 = new Hashtable();
            Hashtable htable2 = new Hashtable();

            // iMax is taken before anything is removed, so it is still the highest key when the
            // later entries are moved.
            int iMax = GlobalState.SetDetails.Count;

            // Deletion needs at least three entries, so at least two always remain.
            if (iMax > 2)
            {
                // The removed index is added to SetGroups. SetObjects and SetBuffers are left
                // unchanged here.
                GlobalState.SetGroups.Add((int) entryNo);
                GlobalState.SetDetails.Remove((int) entryNo);
                GlobalState.SetCharts.Remove((int) entryNo);

                for (int i = entryNo + 1; i <= iMax; i++)
                {
                    htable1.Add(i, GlobalState.SetDetails[i]);
                    htable2.Add(i, GlobalState.SetCharts[i]);

                    GlobalState.SetDetails.Remove(i);
                    GlobalState.SetCharts.Remove(i);
                }


                // Entry i of the temporary table goes back under key entryNo + i, read from its
                // old key entryNo + i + 1; with entryNo 3, keys 4 and 5 become 3 and 4.
                for (int i = 0; i < htable1.Count; i++)
                {
                    GlobalState.SetDetails.Add(i + entryNo, htable1[i + 1 + entryNo]);
                    GlobalState.SetCharts.Add(i + entryNo, htable2[i + 1 + entryNo]);
                }

                htable1 = null;
                htable2 = null;
            }
            else
            {
                MessageBox.Show("Can not Delete");
                return;
            }

            // The display is refreshed only after a removal; a refusal returns earlier.
            SetBirthDetailstoDisplay();
        }

        #endregion


        #region "MouseDown Event Handler"

        /// <summary>
        /// LoadCity runs on focus only while StateCombo has no items; once it has items, later
        /// focus events skip the load.
        /// </summary>
        private void cmbCity_GotFocus(object sender, RoutedEventArgs eventArgs)
        {
            if (StateCombo.Items.Count == 0)
            {
                LoadCity();
            }
        }

        #endregion

    }
}
