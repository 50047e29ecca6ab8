/*
 * Shows a grid of muhurat charts in a WPF user control, one MuhurtaControl per cell, each fed with
 * date and time tables and arrays computed by a MuhurtaProcess. The host passes a comma-separated
 * header to SetLocationData, which parses it into a SetClass. SetupGridLayout picks the chart
 * count and the order of view modes, and ApplyChartStyle creates the process once through LoadData
 * and builds every cell. RefreshMuhurat, SetDateMode and SetTimeIndex later recompute part of the
 * shared data fields. They then rebuild either all cells or only those whose view mode appears in
 * the static mode array. These refresh paths point GlobalFunction.ActiveSet at this control's set
 * while they work and clear it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using CityDB;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for FrmMuhurat.xaml
    /// </summary>
    public sealed partial class FrmMuhurat : System.Windows.Controls.UserControl
    {
        public FrmMuhurat()
        {
            InitializeComponent();
        }

        /// <summary>
        /// hrChart is the thickness of each splitter and of each chart's right and bottom margin;
        /// NCharts cells are laid out NCharts / 2 per row, so always two rows; iStartRed and
        /// iStartGBw hold values from the process that reach each chart through SetSpareNumberA and
        /// SetSpareNumberB.
        /// </summary>
        int hrChart = 2, NCharts = 6, iStartRed = 1, iStartGBw = 1;

        /// <summary>
        /// True if the first chart is to be created
        /// </summary>
        bool boolMuFetch;

        /// <summary>
        /// True if no muhurat is available for the given time period
        /// </summary>
        bool IsNoMu;

        /// <summary>
        /// Created only in LoadData; RefreshMuhurat and SetTimeIndex call into it directly, so
        /// ApplyChartStyle must have run first.
        /// </summary>
        DallaRa.MuhurtaProcess mpVar;
        /// <summary>
        /// Date mode passed to CallFillDates; LoadData and RefreshMuhurat reset it to 1,
        /// SetDateMode changes it.
        /// </summary>
        byte ioChart_Style_1;
        DataTable dtbFillDates;
        DataTable dtbFillTime;
        /// <summary>
        /// Result of InitializeMuhurtaInputVariables, handed to every chart as totalCount.
        /// </summary>
        int pLmt;
        /// <summary>
        /// Selected row in the date table and selected time index; FillDatesSetTime resets both to
        /// 0, SetTimeIndex sets them from the caller.
        /// </summary>
        int iMu_Month;
        int iMu_Date;
        /// <summary>
        /// These three arrays are filled through out parameters of CallFillTime and ShowTimesKundli
        /// and passed unchanged to each chart.
        /// </summary>
        byte[] aiVarMu_Array;
        byte[] aiTmpNav_Amsa;
        int[] icPas_Rajju_Vid;
        byte gPackageType;
        /// <summary>
        /// Created lazily by LoadData, SetSetClassValues or RefreshMuhurat, whichever runs first,
        /// and reused afterwards.
        /// </summary>
        DallaRa.Astronomy cass;
        Country icnt;
        StateCode icst;

        public byte ChartOptionA;
        public byte ChartOptionB;
        public byte ActiveSetIndex = 1;

        /// <summary>
        /// Replaced by a fresh instance on each header parse and by SetSetClassValues, so charts
        /// built earlier keep the instance they were given.
        /// </summary>
        DallaRa.SetClass b_setclass = new DallaRa.SetClass();
        string strKundliHeader = "";
        int iKpSlider = 1;
        int iSrSlider = 2;

        /// <summary>
        /// Static, so the mode and its redraw list are shared by every instance of this control;
        /// arrTemp23567 stays null until SetMuhurtaMode is called with 1, 2 or 3, and
        /// ReSetMuhuratArea reads its length.
        /// </summary>
        static byte muFarType = 1;
        static int[] arrTemp23567;

        /// <summary>
        /// Sets Boolean value to indicate that the first chart is to be created
        /// </summary>
        /// <param name="b"></param>
        public void SetOuterLayout(bool b)
        {
            // A false value makes CreateMuhuratLayout skip building the first cell; the refresh
            // paths clear it so that cell keeps its existing chart.
            boolMuFetch = b;
        }

        /// <summary>
        /// Order in which the charts are arranged in the grid
        /// </summary>
        int[] arrGrid;

        /// <summary>
        /// Chooses 8 charts for b 0, 4 for b 1 and 6 otherwise, then appends NCharts / 2 columns of
        /// 300 units each; columns are added on every call, not replaced.
        /// </summary>
        public void SetupGridLayout(int b)
        {
            if (b == 0)
            {
                NCharts = 8;
            }
            else if (b == 1)
            {
                NCharts = 4;
            }
            else
            {
                NCharts = 6;
            }

            ColumnDefinition gridCol = new ColumnDefinition();
            int intGridWidth = 300;
            // Half the charts go in each row, so 8 charts give 4 columns, 6 give 3 and 4 give 2.
            for (int i = 0; i < NCharts / 2; i++)
            {
                gridCol = new ColumnDefinition();
                gridCol.Width = new GridLength(intGridWidth);
                GridMuBoundry.ColumnDefinitions.Add(gridCol);
            }


            // arrGrid maps cell number x (row-major) to the view mode given to that chart; for b 2
            // the top row shows modes 0, 1, 4 and the bottom row 3, 2, 5. Only b from 0 to 3
            // assign it, and the layout methods index it for every cell.
            if (b == 0)
                arrGrid = new int[] { 0, 1, 6, 4, 3, 2, 7, 5 };
            else if (b == 1)
                arrGrid = new int[] { 0, 1, 3, 2 };
            else if (b == 2)
                arrGrid = new int[] { 0, 1, 4, 3, 2, 5 };
            else if (b == 3)
                arrGrid = new int[] { 0, 1, 6, 3, 2, 7 };


        }


        /// <summary>
        /// Creates Layout of the Charts
        /// </summary>
        private void CreateMuhuratLayout()
        {
            // Rebuilds the grid in two passes: the first removes the chart and both splitters at
            // every position, and the second creates new ones from the current data fields.
            string str = "";
            MuhurtaControl un;
            int ctr = 0, ctr1 = 0, i_Sp_Row = 0, i_Sp_Col = 0, i_IncRow = 1, i_IncCol = 1;

            // Position walk: ctr is the row and ctr1 the column, wrapping when the column reaches
            // NCharts / 2; with 6 charts, x 0 to 2 give row 0 columns 0 to 2 and x 3 gives row 1
            // column 0. With both spans fixed at 1, each name is just the row and column.
            for (int x = 0; x < NCharts; x++)
            {
                if (ctr1 == NCharts / 2)
                {
                    ctr++;
                    ctr1 = 0;
                }

                i_Sp_Row = ctr;
                i_Sp_Col = ctr1;
                ctr1++;
                i_IncRow = 1;
                i_IncCol = 1;

                str = "Chart_" + (i_Sp_Row + i_IncRow - 1).ToString() + "_" + (i_Sp_Col + i_IncCol - 1).ToString();
                // Names at position 0_0 are skipped, so the first cell's chart and splitters
                // survive a rebuild; they are recreated below only when boolMuFetch is true.
                if (str != "Chart_0_0")
                {
                    un = ((MuhurtaControl)(System.Windows.LogicalTreeHelper.FindLogicalNode(GridMuBoundry, str)));
                    GridMuBoundry.Children.Remove(un);
                }

                GridSplitter gsOld;
                str = "row_" + (i_Sp_Row + i_IncRow - 1).ToString() + "_" + (i_Sp_Col + i_IncCol - 1).ToString();
                if (str != "row_0_0")
                {
                    gsOld = ((GridSplitter)(System.Windows.LogicalTreeHelper.FindLogicalNode(GridMuBoundry, str)));
                    GridMuBoundry.Children.Remove(gsOld);
                }

                str = "col_" + (i_Sp_Row + i_IncRow - 1).ToString() + "_" + (i_Sp_Col + i_IncCol - 1).ToString();
                if (str != "col_0_0")
                {
                    gsOld = ((GridSplitter)(System.Windows.LogicalTreeHelper.FindLogicalNode(GridMuBoundry, str)));
                    GridMuBoundry.Children.Remove(gsOld);
                }
            }

            ctr = 0;
            ctr1 = 0;

            for (int x = 0; x < NCharts; x++)
            {
                if (ctr1 == NCharts / 2)
                {
                    ctr++;
                    ctr1 = 0;
                }

                i_Sp_Row = ctr;
                i_Sp_Col = ctr1;
                ctr1++;
                i_IncRow = 1;
                i_IncCol = 1;

                #region Set Layout
                if (x == 0)
                {
                    // The first cell gets language, style, view mode, slider values and the
                    // header, but none of the muhurat tables or arrays the other cells receive.
                    if (boolMuFetch == true)
                    {
                        un = new MuhurtaControl();
                        un.Name = "Chart_" + (i_Sp_Row + i_IncRow - 1).ToString() + "_" + (i_Sp_Col + i_IncCol - 1).ToString();

                        FrmShow.OuterCall = false;

                        Grid.SetRow(un, i_Sp_Row);
                        Grid.SetColumn(un, i_Sp_Col);
                        Grid.SetRowSpan(un, i_IncRow);
                        Grid.SetColumnSpan(un, i_IncCol);

                        // The column splitter sits on the right edge of its cell and the row
                        // splitter on the bottom edge; the chart margin of hrChart on those sides
                        // keeps it clear of both.
                        GridSplitter gs = new GridSplitter();
                        gs.Name = "col_" + (i_Sp_Row + i_IncRow - 1).ToString() + "_" + (i_Sp_Col + i_IncCol - 1).ToString();
                        gs.Width = hrChart;
                        gs.HorizontalAlignment = HorizontalAlignment.Right;
                        gs.VerticalAlignment = VerticalAlignment.Stretch;
                        gs.Background = new SolidColorBrush(GlobalState.ThemeColors.BoundryColor);

                        Grid.SetRow(gs, i_Sp_Row);
                        Grid.SetColumn(gs, Convert.ToInt32(i_Sp_Col + i_IncCol - 1));
                        Grid.SetRowSpan(gs, i_IncRow);

                        GridMuBoundry.Children.Add(gs);

                        gs = new GridSplitter();
                        gs.Name = "row_" + (i_Sp_Row + i_IncRow - 1).ToString() + "_" + (i_Sp_Col + i_IncCol - 1).ToString();
                        gs.Height = hrChart;
                        gs.HorizontalAlignment = HorizontalAlignment.Stretch;
                        gs.VerticalAlignment = VerticalAlignment.Bottom;
                        gs.Background = new SolidColorBrush(GlobalState.ThemeColors.BoundryColor);

                        Grid.SetRow(gs, Convert.ToInt32(i_Sp_Row + i_IncRow - 1));
                        Grid.SetColumn(gs, i_Sp_Col);
                        Grid.SetColumnSpan(gs, i_IncCol);

                        GridMuBoundry.Children.Add(gs);


                        // Only this first chart receives the slider values set by ApplyChartStyle.
                        un.SetLanguageCode(ChartOptionA);
                        un.SetLanguageChange(ChartOptionB);
                        un.SetChartStyle((byte)(DallaRa.GlobalFunction.OptChartStyle + 1));
                        un.viewMode = Convert.ToByte(arrGrid[x]);
                        un.SetNativeValue1(iKpSlider);
                        un.SetNativeValue2(iSrSlider);
                        un.ShowBirthPrint(strKundliHeader);

                        un.Margin = new Thickness(0, 0, hrChart, hrChart);
                        GridMuBoundry.Children.Add(un);

                        // The set is only assigned here when nothing else has claimed the global
                        // slot.
                        if (GlobalFunction.ActiveSet == null)
                        {
                            GlobalFunction.ActiveSet = null;
                            GlobalFunction.ActiveSet = b_setclass;

                        }

                    }

                }
                else
                {
                    un = new MuhurtaControl();
                    un.Name = "Chart_" + (i_Sp_Row + i_IncRow - 1).ToString() + "_" + (i_Sp_Col + i_IncCol - 1).ToString();
                    un.Margin = new Thickness(1, 1, 1, 1);

                    FrmShow.OuterCall = false;

                    Grid.SetRow(un, i_Sp_Row);
                    Grid.SetColumn(un, i_Sp_Col);
                    Grid.SetRowSpan(un, i_IncRow);
                    Grid.SetColumnSpan(un, i_IncCol);

                    // Splitters for the other cells are added even when no muhurat exists, so an
                    // empty period leaves the grid outline with no charts.
                    GridSplitter gsCol = new GridSplitter();
                    gsCol.Name = "col_" + (i_Sp_Row + i_IncRow - 1).ToString() + "_" + (i_Sp_Col + i_IncCol - 1).ToString();
                    gsCol.Width = hrChart;
                    gsCol.HorizontalAlignment = HorizontalAlignment.Right;
                    gsCol.VerticalAlignment = VerticalAlignment.Stretch;
                    gsCol.Background = new SolidColorBrush(GlobalState.ThemeColors.BoundryColor);

                    Grid.SetRow(gsCol, i_Sp_Row);
                    Grid.SetColumn(gsCol, Convert.ToInt32(i_Sp_Col + i_IncCol - 1));
                    Grid.SetRowSpan(gsCol, i_IncRow);

                    GridMuBoundry.Children.Add(gsCol);

                    GridSplitter gs = new GridSplitter();
                    gs.Name = "row_" + (i_Sp_Row + i_IncRow - 1).ToString() + "_" + (i_Sp_Col + i_IncCol - 1).ToString();
                    gs.Height = hrChart;
                    gs.HorizontalAlignment = HorizontalAlignment.Stretch;
                    gs.VerticalAlignment = VerticalAlignment.Bottom;
                    gs.Background = new SolidColorBrush(GlobalState.ThemeColors.BoundryColor);

                    Grid.SetRow(gs, Convert.ToInt32(i_Sp_Row + i_IncRow - 1));
                    Grid.SetColumn(gs, i_Sp_Col);
                    Grid.SetColumnSpan(gs, i_IncCol);

                    GridMuBoundry.Children.Add(gs);

                    // All data setters run before RefreshDisplay so the chart draws with the full,
                    // current state.
                    if (!IsNoMu)
                    {
                        un.SetLanguageCode(ChartOptionA);
                        un.SetLanguageChange(ChartOptionB);
                        un.SetChartStyle((byte)(DallaRa.GlobalFunction.OptChartStyle + 1));
                        un.SetMuhurtaProcess(mpVar);
                        un.SetDateTable(dtbFillDates);
                        un.SetTimeTable(dtbFillTime);
                        un.SetBarGraphData(aiVarMu_Array);
                        un.SetChartWidth(300);
                        un.SetChartHeight(300);
                        un.SetChartData(aiTmpNav_Amsa);
                        un.totalCount = pLmt;
                        un.SetDetailRecordNos(icPas_Rajju_Vid);
                        un.SetSpareNumberA(iStartRed);
                        un.SetSpareNumberB(iStartGBw);
                        un.SetDateIndex(iMu_Month);
                        un.SetTimeIndex(iMu_Date);
                        un.SetActiveSet(b_setclass);
                        un.SetSelectedType(ioChart_Style_1);
                        // The view mode from arrGrid decides which kind of chart this cell shows.
                        un.viewMode = Convert.ToByte(arrGrid[x]);
                        un.RefreshDisplay();

                        un.Margin = new Thickness(0, 0, hrChart, hrChart);
                        GridMuBoundry.Children.Add(un);
                    }

                }
                #endregion

            }
        }

        /// <summary>
        /// Creates the muhurta process and fetches the muhurat data if not done yet
        /// </summary>
        private void LoadData()
        {
            // The body runs once per instance; later ApplyChartStyle calls reuse the existing
            // process and data and only rebuild the layout.
            if (mpVar == null)
            {
                mpVar = new DallaRa.MuhurtaProcess();
                // The muhurta connection is opened only when the master table has no rows yet.
                if (GlobalFunction.dtMaster.Rows.Count == 0)
                {
                    GlobalFunction.GetConnectionForMuhurta();
                }
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = b_setclass;
                if (cass == null)
                    cass = new DallaRa.Astronomy();

                // Astronomy data is prepared before the process is initialised from the header
                // stored by SetLocationData, so that header must be set first.
                cass.SetAstroData();
                pLmt = mpVar.InitializeMuhurtaInputVariables(strKundliHeader);
                ioChart_Style_1 = 1;
                //This function calls a function from MuhurtaProcess to calculate the Muhurat Data 
                //and sets up the Dates and Times arrays

                FillDatesSetTime();
            }
        }

        /// <summary>
        /// Fills Date Time Table.
        /// </summary>
        private void FillDatesSetTime()
        {

            // Asks the process for the date table in the current date mode; everything below
            // depends on it having rows.
            dtbFillDates = mpVar.CallFillDates(ioChart_Style_1);
            // With no dates, IsNoMu stops the layout from adding charts, and the earlier time
            // table and arrays stay as they were.
            if (dtbFillDates.Rows.Count == 0)
            {
                IsNoMu = true;
                MessageBox.Show("No Muhurat is available for the given time period. Increase/Change the Time Period for Muhurat.");
                return;
            }
            IsNoMu = false;
            // A new date table always starts at its first date and first time.
            iMu_Month = 0;
            iMu_Date = 0;
            dtbFillTime = mpVar.CallFillTime(iMu_Month, out aiVarMu_Array, out icPas_Rajju_Vid);
            // Chart data and both start values are recomputed only when the time call returned
            // detail record numbers; otherwise the previous values remain.
            if (icPas_Rajju_Vid != null)
            {
                mpVar.ShowTimesKundli(iMu_Month, iMu_Date, out aiTmpNav_Amsa, out iStartRed);
                iStartGBw = mpVar.SetRecForMuArr((byte)2, iMu_Month, iMu_Date);

            }
        }

        public byte GetSetIndex()
        {
            return ActiveSetIndex;
        }

        public void ChangeSetIndex(byte b)
        {
            ActiveSetIndex = b;
        }

        /// <summary>
        /// Set Package Type
        /// </summary>
        public void SetPackageType(byte packageType)
        {
            // Also copied to the global, so the value is shared beyond this control.
            gPackageType = packageType;
            GlobalFunction.gPackageType = gPackageType;
        }

        /// <summary>
        /// Sets Data of the selected set
        /// </summary>
        private void SetSetClassValues()
        {
            // Makes the stored set at ActiveSetIndex this control's set, recomputes astronomy data
            // only when its planet degrees are not yet calculated, then clears the global slot
            // again.
            GlobalState.SelectSet(ActiveSetIndex);
            b_setclass = GlobalState.CurrentSet;
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = b_setclass;

            if (GlobalFunction.ActiveSet.PlanetDegreeCalcFlag == false)
            {
                if (cass == null)
                    cass = new DallaRa.Astronomy();

                cass.SetAstroData();
            }
            GlobalFunction.ActiveSet = null;


        }

        public void SetChartOptionA(byte b)
        {
            ChartOptionA = b;
        }

        public byte GetChartOptionB()
        {
            return ChartOptionB;
        }

        public void SetChartOptionB(byte b)
        {
            ChartOptionB = b;
        }

        /// <summary>
        /// Sets the header data and extracts the geographic information from it
        /// </summary>
        /// <param name="inputData"></param>
        public void SetLocationData(string inputData)
        {
            // Stores the header and parses it at once; LoadData and RefreshMuhurat read the stored
            // copy.
            strKundliHeader = inputData;
            GetKundliHeaderValues();
        }

        #region GetSessionHeaderValues

        /// <summary>
        /// Extracts Data from session Header
        /// </summary>
        private void GetKundliHeaderValues()
        {
            string[] fnSplit = null , fnSplit1 = null;

            // The text before the first comma must be an integer, or Convert.ToInt32 throws;
            // fnSplit2 holds the remaining comma fields, counted from zero after that leading
            // field.
            int i = Convert.ToInt32(strKundliHeader.Substring(0, strKundliHeader.IndexOf(",")));
            DallaRa.TmType tt = new TmType();
            tt.Hour = 12;
            tt.Minute = 00;
            tt.Second = 00;

            // Sets the two global limits to fixed values, the second always 2000 below the first.
            GlobalFunction.Lmt = 12964;

            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            string[] fnSplit2 = strKundliHeader.Substring(strKundliHeader.IndexOf(",") + 1).Split(new Char[] { ',' });
            // Field 2 holds latitude as deg:min:sec with the direction letter as the last
            // character, so "31:20:15N" gives 31, 20, 15 and 'N'; fields 3 and 4 use the same form
            // for longitude and zone.
            fnSplit = fnSplit2[2].Split(new Char[] { ':' });


            // A fresh set replaces any earlier one, so values from a previous header or selected
            // set are dropped.
            b_setclass = new DallaRa.SetClass();
            b_setclass.Latitude.Deg = Convert.ToInt32(fnSplit[0]);
            b_setclass.Latitude.Min = Convert.ToInt32(fnSplit[1]);
            b_setclass.Latitude.Sec = Convert.ToInt32(fnSplit[2].Substring(0, fnSplit[2].Length - 1));
            b_setclass.Latitude.Direction = Convert.ToChar(fnSplit[2].Substring(fnSplit[2].Length - 1, 1));

            fnSplit = fnSplit2[3].Split(new Char[] { ':' });
            b_setclass.Longitude.Deg = Convert.ToInt32(fnSplit[0]);
            b_setclass.Longitude.Min = Convert.ToInt32(fnSplit[1]);
            b_setclass.Longitude.Sec = Convert.ToInt32(fnSplit[2].Substring(0, fnSplit[2].Length - 1));
            b_setclass.Longitude.Direction = Convert.ToChar(fnSplit[2].Substring(fnSplit[2].Length - 1, 1));


            fnSplit = fnSplit2[4].Split(new Char[] { ':' });
            b_setclass.Zone.Deg = Convert.ToInt32(fnSplit[0]);
            b_setclass.Zone.Min = Convert.ToInt32(fnSplit[1]);
            b_setclass.Zone.Sec = Convert.ToInt32(fnSplit[2].Substring(0, fnSplit[2].Length - 1));
            b_setclass.Zone.Direction = Convert.ToChar(fnSplit[2].Substring(fnSplit[2].Length - 1, 1));


            // This correction is used only when the optional place field is missing; the block
            // below overwrites it.
            b_setclass.TCor = Convert.ToDouble(fnSplit2[5]);

            icnt = new Country(15026574);
            icst = new StateCode();

            // Place details exist only when at least 19 fields follow the leading one; field 18
            // splits on '#' into country code, state, city, district and a correction code.
            if (fnSplit2.Length > 18)
            {
                fnSplit1 = fnSplit2[18].Split(new Char[] { '#' });
                b_setclass.CountryCode = fnSplit1[0];
                b_setclass.State = fnSplit1[1];
                b_setclass.City = fnSplit1[2];
                b_setclass.District = fnSplit1[3];
                b_setclass.TCorString = fnSplit1[4];
                // The correction code must be exactly one character for Convert.ToChar; it is
                // turned into a list index and then into the numeric correction.
                b_setclass.TCor = DallaRa.GlobalFunction.GetTCorValFromIndex(DallaRa.GlobalFunction.GetTCorListIndex(Convert.ToChar(b_setclass.TCorString)));

                //1. Check data with country table
                string strGetZone = icnt.GetZoneOnCountryCode(fnSplit2[4]);
                MatchParameterChartSet(b_setclass.CountryCode, fnSplit2[2], fnSplit2[3], strGetZone, b_setclass.City, b_setclass.State, b_setclass.TCorString);

            }


        }

        /// <summary>
        /// sets country, zone and state information of the header to SetProperties.
        /// </summary>
        /// <param name="strCountry"></param>
        /// <param name="strLatitude"></param>
        /// <param name="strLongitude"></param>
        /// <param name="strZone"></param>
        /// <param name="strCity"></param>
        /// <param name="strState"></param>
        /// <param name="strTCorListIndex"></param>
        private void MatchParameterChartSet(string strCountry, string strLatitude, string strLongitude, string strZone,
                                                   string strCity, string strState, string strTCorListIndex)
        {


            //1) Assign Country
            b_setclass.CountryCode = strCountry;
            // Assigns the country name from its code, then FetchZone replaces the zone parsed from
            // the header with the country's own zone.
            b_setclass.Country = icnt.GetCountryOnCountryCode(strCountry);
            LatLongType latlongObj = new LatLongType();
            string strStateCode = "";

            //2) Matching Zone value with strCountry and assigning values.
            FetchZone();
            // State handling runs only when a state was given; an empty state leaves StateCode and
            // StateTimeCorr untouched.
            if (strState.Length > 0)
            {
                icst.InitializeStateArray(b_setclass.CountryCode, 15026574);

                // If the text is not a known state name it is treated as a state code and turned
                // into a name; otherwise the code found for the name is stored.
                string strgetState_code = icst.GetStateCodeOnStateName(strState);
                if (strgetState_code == "")
                {
                    strState = icst.GetStateNameOnStateCode(strState);
                    b_setclass.State = strState;

                }
                else
                {
                    b_setclass.StateCode = strgetState_code;
                }
                string str = icst.GetStateData(b_setclass.State);

                //3) Assign State TCor Value;
                string[] strSp = str.Split(new Char[] { '#' });
                // State data splits on '#'; only when it has at least two parts is the second part
                // taken as the state time correction.
                if (strSp.Length > 1)
                {
                    latlongObj.StrToLatLongType(strSp[0]);
                    if (latlongObj.Direction != 'W')
                        latlongObj.Direction = 'E';
                    b_setclass.StateTimeCorr = strSp[1];
                }
            }


        }

        private void FetchZone()
        {
            char[] strSplitChar = new Char[] { '#' };

            // The country record at the code's index splits on '#': the first part becomes the
            // zone lat/long and the second the country time correction.
            string strZoneLatLongValue = icnt.CountryData[icnt.GetCountryIndexOnCountryCode(b_setclass.CountryCode)].ToString();
            string[] strSplit = strZoneLatLongValue.Split(strSplitChar);

            string strLatLong = strSplit[0];
            b_setclass.Zone.StrToLatLongType(strLatLong);

            b_setclass.CountryTimeCorr = strSplit[1];

        }
        #endregion

        /// <summary>
        /// Recalculates the muhurat data and redraws the charts
        /// </summary>
        public void RefreshMuhurat()
        {
            // Recomputes inputs from the stored header, resets the date mode to 1, refills dates
            // and times and rebuilds all cells except the kept first one.
            boolMuFetch = false;
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = b_setclass;
            if (cass == null)
                cass = new DallaRa.Astronomy();

            cass.SetAstroData();

            pLmt = mpVar.InitializeMuhurtaInputVariables(strKundliHeader);
            ioChart_Style_1 = 1;

            FillDatesSetTime();

            CreateMuhuratLayout();
            GlobalFunction.ActiveSet = null;

        }

        /// <summary>
        /// Takes Input for Different Levels of Properties Selection and Recalls Chart
        /// </summary>
        /// <param name="io_iKpSlider"></param>
        /// <param name="io_iSrSlider"></param>
        public void ApplyChartStyle(byte io_iKpSlider, byte io_iSrSlider)
        {
            // Stores the slider values, which only the first chart receives, then loads data once
            // and rebuilds the grid.
            iKpSlider = io_iKpSlider;
            iSrSlider = io_iSrSlider;

            LoadData();

            CreateMuhuratLayout();
            GlobalFunction.ActiveSet = null;

        }

        public byte GetDateMode()
        {
            return ioChart_Style_1;
        }

        public void SetDateMode(byte b)
        {
            // Changing the date mode refills dates and times with the existing process inputs,
            // without re-reading the header.
            ioChart_Style_1 = b;
            ReloadMuhurat();
        }

        /// <summary>
        /// Fills the dates and times again and redraws the charts
        /// </summary>
        private void ReloadMuhurat()
        {
            // Same rebuild as RefreshMuhurat but without reinitialising the process or the
            // astronomy data, so the current date mode is kept.
            boolMuFetch = false;
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = b_setclass;

            FillDatesSetTime();

            CreateMuhuratLayout();
            GlobalFunction.ActiveSet = null;

        }

        /// <summary>
        /// sets Selected Index of Date and Time.
        /// </summary>
        /// <param name="iResult1"></param>
        /// <param name="iResult2"></param>
        public void SetTimeIndex(Int32 iResult1, Int32 iResult2)
        {
            // Selects a date row and time index, recomputes the time table and chart arrays for
            // them, then redraws only the cells listed for the current mode; the date table is
            // left as it is.
            boolMuFetch = false;
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = b_setclass;

            iMu_Month = iResult1;
            iMu_Date = iResult2;

            dtbFillTime = mpVar.CallFillTime(iMu_Month, out aiVarMu_Array, out icPas_Rajju_Vid);

            // Unlike FillDatesSetTime, this runs even when no detail record numbers came back.
            mpVar.ShowTimesKundli(iMu_Month, iMu_Date, out aiTmpNav_Amsa, out iStartRed);

            iStartGBw = mpVar.SetRecForMuArr((byte)2, iMu_Month, iMu_Date);


            ReSetMuhuratArea();

            GlobalFunction.ActiveSet = null;

        }

        /// <summary>
        /// Gets muhurta mode which decides the charts to be redrawn.
        /// </summary>
        /// <returns></returns>
        public static byte GetMuhurtaMode()
        {
            return muFarType;
        }

        public static void SetMuhurtaMode(byte gridCell)
        {
            // Modes 1 and 2 mark view modes 2, 3, 5, 6 and 7 for redraw and mode 3 marks 3 and 7;
            // any other value changes the mode but keeps the previous list.
            muFarType = gridCell;
            if (muFarType == 1 || muFarType == 2)
            {
                arrTemp23567 = new int[] { 2, 3, 5, 6, 7 };
            }
            else if (muFarType == 3)
            {
                arrTemp23567 = new int[] { 3, 7 };
            }
        }

        /// <summary>
        /// Re-creates the charts which depend on the selected date and time
        /// </summary>
        private void ReSetMuhuratArea()
        {


            string str = "";

            int ctr = 0, ctr1 = 0, i_Sp_Row = 0, i_Sp_Col = 0, i_IncRow = 1, i_IncCol = 1;
            #region Recalculate Layout
            // Walks cells in the same row-major order as CreateMuhuratLayout, so names match;
            // splitters are left alone.
            for (int x = 0; x < NCharts; x++)
            {
                if (ctr1 == NCharts / 2)
                {
                    ctr++;
                    ctr1 = 0;
                }

                i_Sp_Row = ctr;
                i_Sp_Col = ctr1;
                ctr1++;
                i_IncRow = i_IncCol = 1;


                #region Set Layout
                {

                    // A cell is rebuilt only when its view mode is in the redraw list; with the b
                    // 2 layout and mode 3, only x 3 (row 1, column 0, view 3) is replaced, while
                    // mode 1 replaces x 3, 4 and 5.
                    for (int j = 0; j < arrTemp23567.Length; j++)
                    {
                        if (this.arrGrid[x] == arrTemp23567[j])
                        {

                            // The old chart is found by its position name and removed before a new
                            // one with the same name takes its place.
                            str = "Chart_" + (i_Sp_Row + i_IncRow - 1).ToString() + "_" + (i_Sp_Col + i_IncCol - 1).ToString();
                            MuhurtaControl un = ((MuhurtaControl)(System.Windows.LogicalTreeHelper.FindLogicalNode(GridMuBoundry, str)));
                            GridMuBoundry.Children.Remove(un);
                            un = new MuhurtaControl();
                            un.Name = str;
                            un.Margin = new Thickness(1, 1, 1, 1);

                            FrmShow.OuterCall = false;

                            Grid.SetRow(un, i_Sp_Row);
                            Grid.SetColumn(un, i_Sp_Col);
                            Grid.SetRowSpan(un, i_IncRow);
                            Grid.SetColumnSpan(un, i_IncCol);


                            un.SetLanguageCode(ChartOptionA);
                            un.SetLanguageChange(ChartOptionB);
                            un.SetChartStyle((byte)(DallaRa.GlobalFunction.OptChartStyle + 1));
                            un.SetMuhurtaProcess(mpVar);
                            un.SetDateTable(dtbFillDates);
                            un.SetTimeTable(dtbFillTime);
                            un.SetBarGraphData(aiVarMu_Array);
                            un.SetChartWidth(300);
                            un.SetChartHeight(300);
                            un.SetChartData(aiTmpNav_Amsa);
                            un.totalCount = pLmt;
                            un.SetDetailRecordNos(icPas_Rajju_Vid);
                            un.SetSpareNumberA(iStartRed);
                            un.SetSpareNumberB(iStartGBw);
                            un.SetDateIndex(iMu_Month);
                            un.SetTimeIndex(iMu_Date);
                            un.SetActiveSet(b_setclass);
                            un.SetSelectedType(ioChart_Style_1);
                            un.viewMode = Convert.ToByte(arrGrid[x]);
                            un.RefreshDisplay();

                            un.Margin = new Thickness(0, 0, hrChart, hrChart);
                            GridMuBoundry.Children.Add(un);

                        }
                    }
                }


                #endregion

            }
            #endregion

        }



    }
}
