/*
 * Lets the user browse, edit, add and delete rows of the TimeCorrection table for the correction
 * code of a selected country or state. On load it fills the country list, derives that place's
 * code, and calls FillTimeCorrectionGrid. That method sorts the stored rows by date and turns each
 * raw rule code into readable text before binding them to the grid. The country and state handlers
 * share the guard flags and the code fields, and they must run GetCountryData and the state lookup
 * before CheckTimeCorrection, because GetTCorCode reads what those steps store. The code label
 * keeps a slash-joined path of codes, so right-clicking a row moves down one level and clicking
 * the label moves back up.
 */
using System.Linq;
using System.Data;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using DallaRa;
using CityDB;
using System.Diagnostics;
using System.Globalization;

namespace Horoscope
{

    public partial class TCorrection : UserControl
    {
        public TCorrection()
        {
            InitializeComponent();
        }

        #region Variable Declaration
        /// <summary>
        /// Display names for the single-letter correction types, indexed by GetIndTimeCor as D=0,
        /// T=1, H=2, L=3, S=4 and W=5.
        /// </summary>
        private string[] arrIndTimeCor;
        /// <summary>
        /// Month names indexed from zero, so a month number m in a rule code is shown as
        /// arrIndMonth[m - 1].
        /// </summary>
        private string[] arrIndMonth;
        ResourceManager resMgrStrMsg;
        /// <summary>
        /// Grid source with the columns FromDate, TCor, Zone, Rule, RuleVal, TCorCode and
        /// FromDateOld, filled row by row in FillTimeCorrectionGrid.
        /// </summary>
        private DataTable dtResult;
        private string tempCountry;
        private Country ctry;
        private StateCode stCode;
        private GlobalCityVar glbCityVar;
        /// <summary>
        /// True while FillCountry sets the country list, so cmbCountry_SelectedIndexChanged returns
        /// at once instead of reacting to the programmatic selection.
        /// </summary>
        private bool tempFlgTcor;
        /// <summary>
        /// True while FillStateOnCountryCode resets the state list, so the state selection handler
        /// ignores those programmatic changes.
        /// </summary>
        private bool flgState;
        /// <summary>
        /// The country's correction code, taken from the second '#' segment of its CountryData
        /// entry.
        /// </summary>
        private string tempCounArr;
        private string tempCountryCode;
        /// <summary>
        /// Holds the selected state's code from StateCode.GetStateCode.
        /// </summary>
        private string tempStateArr;
        /// <summary>
        /// The state's correction code; empty means no state is chosen, so GetTCorCode falls back
        /// to the country code.
        /// </summary>
        private string tempStateArr2 = string.Empty;
        /// <summary>
        /// The code whose rows were last loaded into the grid, used as the Code value when the No
        /// answer in updateButton_Click inserts a row.
        /// </summary>
        private string tempTCorCodeArr;
        /// <summary>
        /// Set by SetTimeCorrectionCombo from the rule's shape: 1 for A…/A…, 3 for A…/B…, 2 for
        /// B…/B… and 4 for B…/A…. Because the grid fill parses every row, it ends up holding the
        /// value from the last row that had an A or B rule.
        /// </summary>
        private int FliterTimeType;
        private int intTSecondFromDay;
        private int intTSecondFromM;
        /// <summary>
        /// The int fields below keep the parts of the last parsed A/B rule: zero-based ordinal and
        /// month indexes, the weekday number and the day of month.
        /// </summary>
        private int intTFirstFromDay;
        private int intThirdFromWeekDay;
        private int intThirdFromM;
        private int intThirdFromDay;
        private int intFirstFromDate;
        private int intThirdFromDate;
        #endregion

        #region Events|Constructor

        /// <summary>
        /// Runs when the control loads. The theme, resources, lookup objects and database settings
        /// must all be ready before FillCountry, because it reads ctry and stCode and queries the
        /// database.
        /// </summary>
        private void ucTCorrection_Loaded(object sender, RoutedEventArgs e)
        {
            SetColor();
            this.resMgrStrMsg = GlobalState.GetLanguageResourceManager("English");
            // Splits the resource templates into arrays, and GetIndTimeCor and
            // SetTimeCorrectionCombo index into them by position.
            arrIndTimeCor = GlobalState.ExpandTemplateSegments(this.resMgrStrMsg.GetString("AstroTimeCorNm"), ref this.resMgrStrMsg);
            arrIndMonth = GlobalState.ExpandTemplateSegments(this.resMgrStrMsg.GetString("DBMonthNm"), ref this.resMgrStrMsg);
            ctry = new Country(15026574);
            glbCityVar = new GlobalCityVar();
            stCode = new StateCode();
            // The database location and password are set here, before any query in FillCountry
            // reaches DBModule.
            DBModule.DBPath = GlobalFunction.SetDBPath;
            DBModule.DBPassword = GlobalFunction.SetDBPassword;
            GlobalCityVar.CityFileExists = true;
            FillCountry();
        }

        /// <summary>
        /// Applies the current theme brushes to the buttons, captions, combo boxes and grid, and
        /// the grid header styles come from LanguageHelpers.
        /// </summary>
        public void SetColor()
        {
            this.Background = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainBg1);
            closeButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainForeFront1);
            closeButton.Background = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainBg2);
            updateButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainForeFront1);
            updateButton.Background = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainBg2);
            btnDelete.Foreground = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainForeFront1);
            btnDelete.Background = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainBg2);
            refreshButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainForeFront1);
            refreshButton.Background = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainBg2);


            countryCaption.Foreground = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainForeFront2);
            countryCaption.Background = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainBg1);
            stateCaption.Foreground = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainForeFront3);
            stateCaption.Background = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainBg1);
            countryHint.Foreground = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainForeFront3);
            countryHint.Background = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainBg1);
            correctionCodeLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainForeFront3);
            correctionCodeLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainBg1);

            cmbCountry.Foreground = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainForeFront4);
            cmbCountry.Background = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainBg3);
            cmbState.Foreground = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainForeFront4);
            cmbState.Background = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainBg3);
            correctionGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainForeFront4);
            correctionGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.rPaneMainBg3);

            correctionGrid.ColumnHeaderStyle = LanguageHelpers.ControlStyle();
            correctionGrid.RowHeaderStyle = LanguageHelpers.ControlStyle();

            correctionGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.rPaneGrid1);
            correctionGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.rPaneGrid1);
        }

        /// <summary>
        /// Fills the country list, selects "India" by default, and then builds the state list and
        /// the grid for it in the same order that cmbCountry_SelectedIndexChanged uses.
        /// </summary>
        private void FillCountry()
        {
            try
            {
                tempFlgTcor = true;
                this.cmbCountry.ItemsSource = null;
                this.cmbCountry.ItemsSource = ctry.CountryName;
                // The selection change raised here is ignored because tempFlgTcor is still true,
                // so the code below does that handler's work directly.
                this.cmbCountry.SelectedItem = "India";
                tempFlgTcor = false;
                // CountryCode is indexed in parallel with CountryName, so the selected index gives
                // the matching code.
                this.tempCountryCode = this.ctry.CountryCode[this.cmbCountry.SelectedIndex];
                this.tempCountry = this.cmbCountry.SelectedItem.ToString();
                this.GetCountryData();
                this.FillStateOnCountryCode();
                this.CheckTimeCorrection();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FillCountry()");
            }
        }

        /// <summary>
        /// Reads the selected country's data record, which holds '#'-separated fields, and keeps
        /// the second field as the country's correction code. If nothing is selected, the earlier
        /// value stays.
        /// </summary>
        private void GetCountryData()
        {
            string[] tempCon;
            char[] chaSeparator;
            try
            {
                if (this.cmbCountry.SelectedIndex >= 0)
                {
                    string tempArr = this.ctry.CountryData[this.cmbCountry.SelectedIndex].ToString();
                    chaSeparator = new char[1];
                    chaSeparator[0] = '#';
                    tempCon = tempArr.Split(chaSeparator);
                    this.tempCounArr = tempCon[1];
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " GetCountryData()");
            }
        }

        /// <summary>
        /// Rebuilds the state list when StateCode knows the current country code, and selects index
        /// 0. Otherwise it clears the list. The flgState guard keeps both changes from starting a
        /// grid reload through the state handler.
        /// </summary>
        private void FillStateOnCountryCode()
        {
            try
            {
                if (this.stCode.CountryCode.Contains(this.tempCountryCode))
                {
                    this.stCode.InitializeStateArray(this.tempCountryCode, 15026574);
                    this.flgState = true;
                    this.cmbState.ItemsSource = null;
                    this.cmbState.ItemsSource = this.stCode.GetStateName();
                    this.cmbState.SelectedIndex = 0;
                    this.flgState = false;
                }
                else
                {
                    this.flgState = true;
                    this.cmbState.ItemsSource = null;
                    this.flgState = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FillStateOnCountryCode()");
            }
        }

        /// <summary>
        /// Shows the code for the current place in the label, which also resets any drill-down path
        /// there, and loads its rows into the grid.
        /// </summary>
        private void CheckTimeCorrection()
        {
            string tCorCode = this.GetTCorCode();
            this.correctionCodeLabel.Content = (object)tCorCode;
            FillTimeCorrectionGrid(tCorCode);
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL string literal. A null
        /// value becomes an empty string.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Loads every TimeCorrection row whose Code matches the given code, sorts them by
        /// FromDate, and writes one display row per record into dtResult. Each row gets its type
        /// name, zone, readable rule text and raw rule code.
        /// </summary>
        public void FillTimeCorrectionGrid(string TempTCorCodeArr)
        {
            string sqlQur = "";
            DataTable dtCheck;
            DataTable dtCheck2;
            DataRow Dr;
            int i;

            #region
            try
            {

                // Remembered so an insert from updateButton_Click files the new row under the code
                // that is on screen.
                tempTCorCodeArr = TempTCorCodeArr;
                // The match uses LIKE, so any '%' or '_' in the code works as a wildcard.
                sqlQur = @"Select * from [TimeCorrection] where [Code] like '" + SqlText(TempTCorCodeArr) + "'";


                dtCheck = new DataTable();
                dtCheck = DBModule.GetDataTable(sqlQur, "LeoMaster", true);

                dtCheck2 = new DataTable();
                dtCheck2.Columns.AddRange(new DataColumn[3] { new DataColumn("FromDate"),
                                                     new DataColumn("TCor"),
                                                     new DataColumn("Zone")
                                                   });


                // Copies the three needed columns into a table of plain text columns, and TCorZone
                // is renamed to Zone.
                for (i = 0; i < dtCheck.Rows.Count; i++)
                {
                    Dr = dtCheck2.NewRow();
                    Dr["FromDate"] = dtCheck.Rows[i]["FromDate"].ToString();
                    Dr["TCor"] = dtCheck.Rows[i]["TCor"].ToString();
                    Dr["Zone"] = dtCheck.Rows[i]["TCorZone"];
                    dtCheck2.Rows.Add(Dr);
                }
                #endregion


                string[] tempSplitArr;
                DateTime dt;
                DateTime dt2;

                string dateStr = "";
                string tempTCor = "";
                string tempTZone = "";
                dtResult.Clear();
                string ruleStr = "";
                string ruleVal = "";

                // Selection sort by date. For each position i, any later row with an earlier date
                // is swapped into i, and dt is re-read from it. For example, with dates
                // 10/05/1950, 01/01/1942 and 15/03/1945, the first pass puts 1942 at position 0,
                // and dateStr, tempTCor and tempTZone end up holding that earliest row's values.
                for (i = 0; i < dtCheck2.Rows.Count; i++)
                {

                    // FromDate is stored as day/month/year, so segment 2 is the year, 1 the month
                    // and 0 the day. For example, "05/11/1942" becomes 1942-Nov-05 for display.
                    tempSplitArr = dtCheck2.Rows[i]["FromDate"].ToString().Split('/');
                    dt = new DateTime(Convert.ToInt32(tempSplitArr[2]), Convert.ToInt32(tempSplitArr[1]), Convert.ToInt32(tempSplitArr[0]));
                    dateStr = dt.ToString("yyyy-MMM-dd");
                    tempTCor = dtCheck2.Rows[i]["TCor"].ToString();
                    tempTZone = dtCheck2.Rows[i]["Zone"].ToString();


                    for (int j = i + 1; j < dtCheck2.Rows.Count; j++)
                    {
                        tempSplitArr = dtCheck2.Rows[j]["FromDate"].ToString().Split('/');
                        dt2 = new DateTime(Convert.ToInt32(tempSplitArr[2]), Convert.ToInt32(tempSplitArr[1]), Convert.ToInt32(tempSplitArr[0]));

                        if (dt2.CompareTo(dt) < 0)
                        {
                            dateStr = dt2.ToString("yyyy-MMM-dd");
                            tempTCor = dtCheck2.Rows[j]["TCor"].ToString();
                            tempTZone = dtCheck2.Rows[j]["Zone"].ToString();
                            dtCheck2.Rows[j]["TCor"] = dtCheck2.Rows[i]["TCor"];
                            dtCheck2.Rows[j]["Zone"] = dtCheck2.Rows[i]["Zone"];
                            dtCheck2.Rows[j]["FromDate"] = dtCheck2.Rows[i]["FromDate"];

                            dtCheck2.Rows[i]["TCor"] = tempTCor;
                            dtCheck2.Rows[i]["Zone"] = tempTZone;
                            // The moved date is written back in dd/MM/yyyy so the parse below and
                            // later passes read it in the same day/month/year order.
                            dtCheck2.Rows[i]["FromDate"] = dt2.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                            tempSplitArr = dtCheck2.Rows[i]["FromDate"].ToString().Split('/');

                            dt = new DateTime(Convert.ToInt32(tempSplitArr[2]), Convert.ToInt32(tempSplitArr[1]), Convert.ToInt32(tempSplitArr[0]));
                        }
                    }

                    // Shape of the raw code: a single character is just a correction type letter
                    // with no date rule. A code of 7 or more characters carries a date rule, and
                    // its type letter is the third '/' segment after the first character. Shorter
                    // codes get only the rule text from SetTimeCorrectionCombo.
                    if (tempTCor.Length == 1)
                    {
                        ruleStr = GetIndTimeCor(tempTCor);
                        ruleVal = "";
                    }
                    else if (tempTCor.Length >= 7)
                    {
                        ruleStr = GetIndTimeCor(tempTCor.Substring(1).Split('/')[2]);

                        ruleVal = SetTimeCorrectionCombo(tempTCor);
                    }
                    else
                    {
                        ruleStr = "";

                        ruleVal = SetTimeCorrectionCombo(tempTCor);
                    }

                    Dr = dtResult.NewRow();
                    Dr["FromDate"] = dateStr;
                    Dr["TCor"] = ruleStr;
                    Dr["Zone"] = tempTZone;
                    Dr["Rule"] = ruleVal;
                    Dr["RuleVal"] = tempTCor;
                    Dr["TCorCode"] = TempTCorCodeArr;
                    // A copy of the date as loaded. updateButton_Click uses it to find the stored
                    // row even if the FromDate cell was edited in the grid.
                    Dr["FromDateOld"] = dateStr;
                    dtResult.Rows.Add(Dr);
                }


                this.correctionGrid.ItemsSource = null;
                this.correctionGrid.ItemsSource = dtResult.DefaultView;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " CheckTimeCorrection()");
            }

        }

        /// <summary>
        /// Prefers the state's correction code over the country's and returns empty when neither is
        /// set.
        /// </summary>
        private string GetTCorCode()
        {
            string tempTCorCode;

            if (this.tempStateArr2.Length > 0)
            {
                tempTCorCode = this.tempStateArr2;
            }
            else if (this.tempCounArr.Length > 0)
            {
                tempTCorCode = this.tempCounArr;
            }
            else
            {
                tempTCorCode = string.Empty;
            }

            return tempTCorCode;
        }

        /// <summary>
        /// Turns a rule code into readable text. The first character is skipped, and the first two
        /// '/' segments describe the start and end. An 'A' segment is A, then an ordinal digit, a
        /// weekday digit and a month number: "A2010" reads "Second Sunday of" month 10. A 'B'
        /// segment is B, then a two-digit day and a month: "B1503" reads day 15 of month 3. Any
        /// other first segment returns the code unchanged.
        /// </summary>
        private string SetTimeCorrectionCombo(string TCorCode)
        {
            string tempTCorCombo = "";

            // Segment 0 is the start of the period and segment 1 is its end.
            string[] tempTCorCodeArr = TCorCode.Substring(1).Split('/');

            if (tempTCorCodeArr[0].StartsWith("A"))
            {
                FliterTimeType = 1;
                string tempstr = tempTCorCodeArr[0].Substring(1);
                int intFirstFrom = Convert.ToInt32(tempstr.Substring(0, 1));
                int intFirstTo = Convert.ToInt32(tempstr.Substring(1, 1));

                int intMonth = Convert.ToInt32(tempstr.Substring(2));
                string fDay = Set1Suffix1(intFirstTo);
                string fNo = Set1Suffix2(intFirstFrom);
                string fMonth = this.arrIndMonth[intMonth - 1];

                string tempFromStr = "From " + fNo + " " + fDay + " " + fMonth;

                // The ordinal digit is stored zero-based, with "Last" as 4, through Set1Suffix3.
                this.intTFirstFromDay = this.Set1Suffix3(intFirstFrom);

                this.intTSecondFromDay = intFirstTo;

                this.intTSecondFromM = intMonth - 1;


                // If the end segment starts with neither 'A' nor 'B', the result stays empty even
                // though the start was parsed.
                if (tempTCorCodeArr[1].StartsWith("A"))
                {
                    tempstr = tempTCorCodeArr[1].Substring(1);
                    int intSecondFrom = Convert.ToInt32(tempstr.Substring(0, 1));
                    int intSecondTo = Convert.ToInt32(tempstr.Substring(1, 1));
                    intMonth = Convert.ToInt32(tempstr.Substring(2));
                    fDay = Set1Suffix1(intSecondTo);
                    fNo = Set1Suffix2(intSecondFrom);
                    fMonth = this.arrIndMonth[intMonth - 1];

                    tempTCorCombo = tempFromStr + " To " + fNo + " " + fDay + " " + fMonth;

                    this.intThirdFromDay = this.Set1Suffix3(intSecondFrom);
                    this.intThirdFromWeekDay = intSecondTo;
                    this.intThirdFromM = intMonth - 1;
                }
                else if (tempTCorCodeArr[1].StartsWith("B"))
                {
                    FliterTimeType = 3;
                    tempstr = tempTCorCodeArr[1].Substring(1);
                    int intDate = Convert.ToInt32(tempstr.Substring(0, 2));
                    intMonth = Convert.ToInt32(tempstr.Substring(2));
                    fMonth = this.arrIndMonth[intMonth - 1];

                    tempTCorCombo = tempFromStr + " To " + intDate + " " + fMonth;

                    this.intThirdFromDate = intDate;
                    this.intThirdFromM = intMonth - 1;
                }

            }
            else if (tempTCorCodeArr[0].StartsWith("B"))
            {
                this.FliterTimeType = 2;
                string tempstr = tempTCorCodeArr[0].Substring(1);
                int intDate = Convert.ToInt32(tempstr.Substring(0, 2));
                int intMonth = Convert.ToInt32(tempstr.Substring(2));
                string fMonth = this.arrIndMonth[intMonth - 1];

                string tempFromStr = "From " + intDate + " " + fMonth;

                this.intFirstFromDate = intDate;

                this.intTSecondFromM = intMonth - 1;

                if (tempTCorCodeArr[1].StartsWith("A"))
                {
                    this.FliterTimeType = 4;
                    tempstr = tempTCorCodeArr[1].Substring(1);
                    int intSecondFrom = Convert.ToInt32(tempstr.Substring(0, 1));
                    int intSecondTo = Convert.ToInt32(tempstr.Substring(1, 1));
                    intMonth = Convert.ToInt32(tempstr.Substring(2));
                    string fDay = Set1Suffix1(intSecondTo);
                    string fNo = Set1Suffix2(intSecondFrom);
                    fMonth = this.arrIndMonth[intMonth - 1];

                    tempTCorCombo = tempFromStr + " To " + fNo + " " + fDay + " " + fMonth;

                    this.intThirdFromDay = this.Set1Suffix3(intSecondFrom);
                    this.intThirdFromWeekDay = intSecondTo;
                    this.intThirdFromM = intMonth - 1;
                }
                else if (tempTCorCodeArr[1].StartsWith("B"))
                {
                    tempstr = tempTCorCodeArr[1].Substring(1);
                    intDate = Convert.ToInt32(tempstr.Substring(0, 2));
                    intMonth = Convert.ToInt32(tempstr.Substring(2));
                    fMonth = this.arrIndMonth[intMonth - 1];

                    tempTCorCombo = tempFromStr + " To " + intDate + " " + fMonth;

                    this.intThirdFromDate = intDate;
                    this.intThirdFromM = intMonth - 1;
                }

            }
            else
            {
                tempTCorCombo = TCorCode;
            }

            return tempTCorCombo;
        }

        /// <summary>
        /// Maps a weekday digit to its name followed by " of", with 0 as Sunday through 6 as
        /// Saturday. Any other number also gives "Sunday of".
        /// </summary>
        private string Set1Suffix1(int fNo)
        {
            string sDay;

            switch (fNo)
            {
                case 0:
                    sDay = "Sunday";
                    break;
                case 1:
                    sDay = "Monday";
                    break;
                case 2:
                    sDay = "Tuesday";
                    break;
                case 3:
                    sDay = "Wednesday";
                    break;
                case 4:
                    sDay = "Thursday";
                    break;
                case 5:
                    sDay = "Friday";
                    break;
                case 6:
                    sDay = "Saturday";
                    break;
                default:
                    sDay = "Sunday";
                    break;
            }

            return sDay + " of";
        }

        /// <summary>
        /// Maps 1 to 4 to the ordinal words. Every other value, such as 0 or 5, reads "Last".
        /// </summary>
        private string Set1Suffix2(int fNo)
        {
            string sNo;

            switch (fNo)
            {
                case 1:
                    sNo = "First";
                    break;
                case 2:
                    sNo = "Second";
                    break;
                case 3:
                    sNo = "Third";
                    break;
                case 4:
                    sNo = "Forth";
                    break;
                default:
                    sNo = "Last";
                    break;
            }

            return sNo;
        }

        /// <summary>
        /// Gives the zero-based index of the ordinal used by Set1Suffix2: 1 to 4 become 0 to 3, and
        /// anything else becomes 4, matching "Last".
        /// </summary>
        private int Set1Suffix3(int fNo)
        {
            int tempFNo = 0;
            switch (fNo)
            {
                case 1:
                    tempFNo = 0;
                    break;
                case 2:
                    tempFNo = 1;
                    break;
                case 3:
                    tempFNo = 2;
                    break;
                case 4:
                    tempFNo = 3;
                    break;
                default:
                    tempFNo = 4;
                    break;
            }

            return tempFNo;

        }

        /// <summary>
        /// Looks up the display name for a correction type letter after trimming it. Unknown
        /// letters get the same name as "S", index 4.
        /// </summary>
        private string GetIndTimeCor(string tempStrTCor)
        {
            string tempStr2 = "";

            try
            {

                switch (tempStrTCor.Trim())
                {
                    case "D":
                        tempStr2 = arrIndTimeCor[0];
                        break;
                    case "T":
                        tempStr2 = arrIndTimeCor[1];
                        break;
                    case "H":
                        tempStr2 = arrIndTimeCor[2];
                        break;
                    case "L":
                        tempStr2 = arrIndTimeCor[3];
                        break;
                    case "S":
                        tempStr2 = arrIndTimeCor[4];
                        break;
                    case "W":
                        tempStr2 = arrIndTimeCor[5];
                        break;
                    default:
                        tempStr2 = arrIndTimeCor[4];
                        break;
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " SetTimeCorrectionCombo()");
            }


            return tempStr2;
        }

        #endregion

        /// <summary>
        /// Closes the view by removing this control from the nearest Panel above it.
        /// </summary>
        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }

        }

        /// <summary>
        /// Yes overwrites the stored row that matches the selected row's code and original date. No
        /// inserts the selected row as a new record under the code on screen. Cancel does nothing.
        /// Both paths reload the grid for the place's own code, which returns the label to the top
        /// level.
        /// </summary>
        private void updateButton_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult Result = MessageBox.Show("Do u want to update this record?", "Confirm", MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk);

            if (Result == MessageBoxResult.Yes)
            {
                DataRowView dr = (DataRowView)this.correctionGrid.SelectedItem;
                if (dr == null)
                    return;

                // DateTime.TryParse reads the displayed yyyy-MMM-dd text with the current
                // culture. The month abbreviation must therefore be readable in that culture.
                DateTime getDate;
                if (!DateTime.TryParse(Convert.ToString(dr.Row["FromDate"]), out getDate))
                {
                    MessageBox.Show("Invalid date.");
                    return;
                }
                // FromDateOld locates the record as it was loaded, so a date edited in the grid
                // can move the row instead of missing it.
                DateTime getDateOld = Convert.ToDateTime(dr.Row["FromDateOld"]);

                string sqlQur5 = "update [TimeCorrection] set [FromDate]='" + getDate.ToString("dd/MM/yyyy") +
                                "',[TCor]='" + SqlText(dr.Row["RuleVal"]) +
                                "',[TCorZone]='" + SqlText(dr.Row["Zone"]) +
                                "',ModifyDate='" + System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "'" +
                                " where [Code] like '" + SqlText(dr.Row["TCorCode"]) +
                                "' and [FromDate]='" + getDateOld.ToString("dd/MM/yyyy") + "'";

                DBModule.GetExecuteNonQuery(sqlQur5, "LeoMaster", true);
                CheckTimeCorrection();

            }
            else if (Result == MessageBoxResult.No)
            {
                DataRowView dr = (DataRowView)this.correctionGrid.SelectedItem;
                if (dr == null)
                    return;

                DateTime getDate;
                if (!DateTime.TryParse(Convert.ToString(dr.Row["FromDate"]), out getDate))
                {
                    MessageBox.Show("Invalid date.");
                    return;
                }

                // Uses the code of the rows on screen, not the row's TCorCode cell, and the row's
                // current FromDate as the new record's date.
                string sqlQur6 = "Insert into [TimeCorrection]([Code],[TCor],[FromDate],[TCorZone],ModifyDate) values('" + SqlText(this.tempTCorCodeArr) +
                                "','" + SqlText(dr.Row["RuleVal"]) +
                                "','" + getDate.ToString("dd/MM/yyyy") +
                                "','" + SqlText(dr.Row["Zone"]) +
                                "','" + System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") +
                                "')";

                DBModule.GetExecuteNonQuery(sqlQur6, "LeoMaster", true);
                CheckTimeCorrection();

            }
        }

        /// <summary>
        /// After the user confirms, it deletes the stored record that has the selected row's code
        /// and its currently shown date, then reloads the top-level grid.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            string strMsg = "This record will be deleted permanently.";

            MessageBoxResult Result = MessageBox.Show(strMsg + " You want to Continue?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);

            if (Result == MessageBoxResult.Yes)
            {
                DataRowView dr = (DataRowView)this.correctionGrid.SelectedItem;
                if (dr == null)
                    return;

                DateTime getDate;
                if (!DateTime.TryParse(Convert.ToString(dr.Row["FromDate"]), out getDate))
                {
                    MessageBox.Show("Invalid date.");
                    return;
                }

                string sqlQur6 = "delete from [TimeCorrection] where [Code] like '" + SqlText(dr.Row["TCorCode"]) +
                                "' and [FromDate]='" + getDate.ToString("dd/MM/yyyy") + "'";

                DBModule.GetExecuteNonQuery(sqlQur6, "LeoMaster", true);
                CheckTimeCorrection();
            }
        }

        /// <summary>
        /// Empty handler, so clicking this button does nothing.
        /// </summary>
        private void refreshButton_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Empty handler, so clicking this button does nothing.
        /// </summary>
        private void btnOpenCountry_Click(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// Moves up one level in the drill-down path shown in the label. With "C0/X1/X2" it loads
        /// X1, the second-to-last segment, and trims the label to "C0/X1". A label without '/' is
        /// already at the top, so nothing happens.
        /// </summary>
        private void correctionCodeLabel_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (correctionCodeLabel.Content.ToString().Contains('/'))
            {
                string[] strSplit = correctionCodeLabel.Content.ToString().Split('/');

                string tempTCorRule = strSplit[strSplit.Length - 2];

                correctionCodeLabel.Content = correctionCodeLabel.Content.ToString().Substring(0, correctionCodeLabel.Content.ToString().LastIndexOf('/'));

                FillTimeCorrectionGrid(tempTCorRule);
            }

        }

        /// <summary>
        /// Drills into the code held by the selected row when its RuleVal is 2 to 7 characters
        /// long. It appends that code to the label path and shows that code's rows. Single letters
        /// and longer rule codes do not drill.
        /// </summary>
        private void correctionGrid_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (correctionGrid.SelectedItem == null)
                return;

            DataRowView dr = (DataRowView)this.correctionGrid.SelectedItem;

            string tempRuleVal = dr.Row["RuleVal"].ToString();

            if (tempRuleVal.Length > 1)
            {
                if (tempRuleVal.Length < 8)
                {
                    correctionCodeLabel.Content = correctionCodeLabel.Content + "/" + tempRuleVal;
                    FillTimeCorrectionGrid(tempRuleVal);
                }
            }
        }

        /// <summary>
        /// Opens the TCorrectionInput editor as a modal dialog, filled with every date on screen
        /// and the selected row's values, then reloads the grid for the code at the end of the
        /// label path so the drill level is kept.
        /// </summary>
        private void correctionGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DataRowView dr = (DataRowView)correctionGrid.SelectedItem;
            if (dr == null)
                return;

            string[] FromDateList = new string[dtResult.Rows.Count];

            for (int i = 0; i < dtResult.Rows.Count; i++)
            {
                FromDateList[i] = dtResult.Rows[i]["FromDate"].ToString();
            }

            TCorrectionInput tCorrectionInput = new TCorrectionInput();
            tCorrectionInput.LoadWindowData();
            tCorrectionInput.SetZones(FromDateList);
            tCorrectionInput.SelectZone(dr.Row["FromDate"].ToString());
            tCorrectionInput.SelectCode(dr.Row["TCorCode"].ToString());
            // FliterTimeType reflects the last rule parsed in the most recent grid fill, which may
            // not be the double-clicked row.
            tCorrectionInput.SetChartType(FliterTimeType);
            tCorrectionInput.SetZoneText(dr.Row["Zone"].ToString());
            tCorrectionInput.DecodeCorrectionCode(dr.Row["RuleVal"].ToString());
            tCorrectionInput.ShowDialog();


            string[] TCorStrArr = correctionCodeLabel.Content.ToString().Split('/');

            string TCorCodeStr = TCorStrArr[TCorStrArr.Length - 1];

            FillTimeCorrectionGrid(TCorCodeStr);

        }

        /// <summary>
        /// Reacts to a state choice and reloads the grid. Index 0, or no selection, clears the
        /// state code, so the country's code is used. A higher index stores the state's code and
        /// its correction code from the second '#' field of its data.
        /// </summary>
        private void cmbTimeType_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.flgState)
            {
                return;
            }

            if (this.cmbState.SelectedIndex > 0)
            {
                this.tempStateArr = this.stCode.GetStateCode(this.cmbState.SelectedIndex);
                this.stCode.GetStateData(this.cmbState.SelectedIndex);

                string tempStr = this.stCode.GetStateData(this.cmbState.SelectedIndex);
                string[] tempStrSplit = tempStr.Split(new char[] { '#' });

                this.tempStateArr2 = tempStrSplit[1];
            }
            else
            {
                this.tempStateArr2 = "";
            }

            CheckTimeCorrection();
        }

        /// <summary>
        /// Reacts to a user's country choice. It stores the new country's codes and clears the
        /// previous state's correction code, because GetTCorCode would otherwise still prefer it.
        /// Then it rebuilds the states and reloads the grid in that order.
        /// </summary>
        private void cmbCountry_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.tempFlgTcor)
                {
                    return;
                }
                this.tempCountryCode = this.ctry.CountryCode[this.cmbCountry.SelectedIndex];
                this.tempCountry = this.cmbCountry.SelectedItem.ToString();
                this.GetCountryData();
                this.tempStateArr2 = "";

                this.correctionCodeLabel.Content = "";

                this.FillStateOnCountryCode();
                this.CheckTimeCorrection();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " cmbCountry_SelectedIndexChanged()");
            }
        }

    }

}
