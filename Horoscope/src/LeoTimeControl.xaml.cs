/*
 * Hosts a time-stepping panel that drives transit and mundane chart views. It builds the chart
 * controls for the selected view, moves their date and time forward or back on a timer or one step
 * at a time, and lets the user pick a date and time through a hosted BirthDetails editor. Callers
 * set the language, package and view indices through properties: SetLocalLanguage loads resources
 * and labels, and the sub and sub-sub index setters rebuild the view through SetValues or
 * DrawMundaneChart. Package 1 leaves stepping to its chart controls, while package 13 steps
 * TransitActiveSet itself in StepTransitTime and redraws. Several paths point the shared
 * DallaRa.GlobalFunction.ActiveSet at TransitActiveSet.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Markup;
using System.Timers;
using System.Resources;
using System.Threading;
using System.Data;

namespace Horoscope
{
    public partial class LeoTimeControl : UserControl
    {
        #region Fields

        /// <summary>
        /// SetValues reads this only when it builds view 4 of package 1, where it goes to
        /// SetGridEnabled on the planet-degree chart. Changing it later affects nothing until that
        /// view is built again.
        /// </summary>
        public Boolean TableON;
        /// <summary>
        /// True in step mode, as set by AutoControlButton_Click. While it is true, each Next click
        /// performs one step instead of starting or stopping the timer.
        /// </summary>
        public Boolean NextFlag;
        public Byte lActiveSetNo;

        #endregion

        #region Delegates

        /// <summary>
        /// Parameterless callback type that wraps TimeIncrement so the timer handler can pass it to
        /// Dispatcher.Invoke.
        /// </summary>
        private delegate void td();

        #endregion

        #region Variables

        /// <summary>
        /// Package number stored by SetLocalPackage. Package 1 works through the chart controls
        /// built in SetValues. Package 13 steps TransitActiveSet directly and redraws through
        /// DrawMundaneChart. Any other value takes the mundane branches of DrawTransitChart,
        /// ResetBtnStatus and the date editor, and TimeSettingForChart does nothing for it.
        /// </summary>
        private Byte mlTmpPack;
        /// <summary>
        /// Default 10, replaced through SetPredictionFontSize. It is passed to
        /// LeoPrediction.SetRawValue when main index 3 with sub index 2 is drawn.
        /// </summary>
        private int myIntPWidth = 10;
        /// <summary>
        /// When not empty, SetValues gives this date to the chart in views 0 and 1, together with
        /// the fixed time 23:00:00. Views 2, 3 and 4 do not read it.
        /// </summary>
        public string _eventDate = "";

        /// <summary>
        /// Drives automatic stepping, and each Elapsed event leads to one TimeSettingForChart on
        /// the UI thread. It is started and stopped through SetAutoStartFlag and by direct Stop
        /// calls.
        /// </summary>
        public System.Timers.Timer timer;

        /// <summary>
        /// Main view index. DrawMundaneChart switches on the values 1, 3 and 4, and
        /// ControlVisibilityManager treats 3 as the mundane layout with two hosts.
        /// </summary>
        private int mlSelectIndexMain;
        /// <summary>
        /// View index within a package. For package 1, each of the values 0 to 4 selects a
        /// different chart layout in SetValues, TimeSettingForChart, DrawTransitChart,
        /// ResetBtnStatus and the button handlers.
        /// </summary>
        private int mlSelectIndexSub;
        /// <summary>
        /// Passed unchanged to LeoTransit.SetChartKind when views 1, 3 or 4 are built.
        /// </summary>
        private int mlTransitHseOption;
        /// <summary>
        /// Selected ascendant index. SetValues uses it to choose which Rasi entry goes into slot 0
        /// of the sign array, and passes it to the charts as their house or ascendant index.
        /// </summary>
        private int mlSelectIndexSubSub;
        private string[] LocalPlanetNames;
        private string[] arrLocalInteger;
        private string[] LocalDayInfo;
        /// <summary>
        /// Button captions, indexed by myIntAutoFlag and myIntNextFlag. The code reads indices 0 to
        /// 4, so the TimeControlStr resource must expand to at least five segments.
        /// </summary>
        private string[] LocalControlStrings;
        /// <summary>
        /// Mirrors the last value given to SetAutoStartFlag, which has no getter.
        /// NextControlButton_Click reads it to decide whether auto mode should stop or start the
        /// timer.
        /// </summary>
        private bool mlAutoStartFlag;
        private Byte mlTransitChartType = 1;
        private Byte mlLanguageIndex;
        private Byte mlLanguageChangeFlag;
        private ThemePalette mlFontScheme;
        private ResourceManager timeControlResManager;
        /// <summary>
        /// Step direction. StepTransitTime steps forward on 0 and backward on any other value.
        /// AutoButton_Click toggles it between 0 and 1, and SetValues passes it to every chart it
        /// builds.
        /// </summary>
        private short myShrTransitDirection;
        /// <summary>
        /// Transit type passed to LeoTransit.SetChartMode. DisplayLanguage also uses it as the
        /// selected index of SelectedTimeOption.
        /// </summary>
        private short myShrTransitType;
        /// <summary>
        /// True only while DisplayLanguage refills the two combo boxes. During that time both
        /// SelectionChanged handlers return early and do not act on the Clear and Add events.
        /// </summary>
        private bool mlSetupFlag;
        /// <summary>
        /// Index of the auto button caption in LocalControlStrings: 0 in auto mode and 1 in step
        /// mode.
        /// </summary>
        private int myIntAutoFlag;

        private LeoTransit LCommTrans;
        private LeoTransitChart CircleChart;
        private LeoTransitChart CircleChartLagna;
        private LeoTransitChart LCommTransitPlanDegree;
        private BirthDetails LBirthDetails;
        private LeoPlanetDegree LCommPlanetDegree;
        private MundaneChart LCommMundaneChart;
        private LeoPrediction LPrediction;

        #endregion

        #region Declarations

        /// <summary>
        /// Date, time and chart inputs owned by this control. Every chart built in SetValues copies
        /// its calculations, inputs and options from it, and package 13 steps it in place.
        /// </summary>
        public DallaRa.SetClass TransitActiveSet;

        /// <summary>
        /// Counter that toggles between 0 and 1 in AutoButton_Click and becomes the step direction.
        /// </summary>
        private short lAutoStep;
        /// <summary>
        /// Step unit index, default 2. In StepTransitTime, 0 is one minute, 1 one hour, 2 one day,
        /// 3 one week, 4 one month and 5 one year. It is also the selected index of
        /// TimeSpeedOption.
        /// </summary>
        private short myShrTransitSpeed = 2;
        public bool AutoFlag = true;
        /// <summary>
        /// Index of the Next button caption in LocalControlStrings: 4 in auto mode while stopped, 3
        /// while the timer runs, and 2 in step mode. It starts at 4 to match AutoFlag = true.
        /// </summary>
        private int myIntNextFlag = 4;
        /// <summary>
        /// Chart width and height handed to each chart control and to the mundane canvas.
        /// SetChartHeight stores 45 less than the value it is given.
        /// </summary>
        private double CW = 250.0;
        private double CH = 180.0;
        private double ChartX;
        private double ChartY;

        /// <summary>
        /// Scale factors against the 250 base size, updated by SetChartWidth and SetChartHeight.
        /// </summary>
        private double sX = 1.000;
        private double sY = 1.000;

        /// <summary>
        /// Holds the reduced chart height that SetChartHeight stores, unless SetChartActualHeight
        /// overrides it.
        /// </summary>
        private double actW = 250.0;

        #endregion

        #region Construction

        /// <summary>
        /// Creates the empty set and a disabled timer with its Elapsed handler attached. The slider
        /// is moved to 50; AutontrolSpeedSlider_ValueChanged maps that value to 0.01 + 50 × 5 =
        /// 250.01 ms. Captions and combo items are filled only when SetLocalLanguage is set, so a
        /// host sets the language before it uses the control.
        /// </summary>
        public LeoTimeControl()
        {

            InitializeComponent();
            TransitActiveSet = new DallaRa.SetClass();
            timer = new System.Timers.Timer();
            // The interval is in milliseconds. AutontrolSpeedSlider_ValueChanged replaces this
            // starting value every time it runs.
            timer.Interval = 0.01;
            timer.Enabled = false;
            AutontrolSpeedSlider.Value = 50;
            timer.Elapsed += new ElapsedEventHandler(Timer_Elapsed);

            // In MixMode the stepping and date-entry controls are disabled right after
            // construction, but the views can still be built and shown.
            if (GlobalState.CalculationMode == "MixMode") InitMixMode();

        }
        #endregion

        #region Properties

        /// <summary>
        /// Setting the language reloads the resource manager, font scheme, captions and both combo
        /// boxes through ResourceReader. Set it before any path that reads timeControlResManager or
        /// LocalControlStrings, such as SetSelectionSubSubIndex for views 3 and 4.
        /// </summary>
        public Byte SetLocalLanguage
        {
            get { return (mlLanguageIndex); }
            set
            {
                mlLanguageIndex = value;
                ResourceReader();
            }

        }

        /// <summary>
        /// The value is passed on to the charts as their display or refresh mode. When it is 0,
        /// rebuilding a view in SetValues or SetSelectionSubIndex also stops the timer, so a
        /// language change keeps a running animation going.
        /// </summary>
        public Byte SetLanguageChange
        {
            get { return (mlLanguageChangeFlag); }
            set { mlLanguageChangeFlag = value; }
        }
        /// <summary>
        /// Also writes the package into the global DallaRa setting, so this control changes it for
        /// all shared users.
        /// </summary>
        public Byte SetLocalPackage
        {
            set
            {
                mlTmpPack = value;
                DallaRa.GlobalFunction.gPackageType = mlTmpPack;
            }
        }

        public int SetSelectionIndexMain
        {
            get { return (mlSelectIndexMain); }
            set { mlSelectIndexMain = value; }
        }

        /// <summary>
        /// Stores the view index and updates visibility. In package 13 it also redraws the mundane
        /// chart from TransitActiveSet and shows that set's date and time. In package 1 no chart is
        /// built until SetSelectionSubSubIndex is set.
        /// </summary>
        public int SetSelectionSubIndex
        {
            get { return (mlSelectIndexSub); }
            set
            {
                mlSelectIndexSub = value; ControlVisibilityManager();
                if (mlTmpPack == 13)
                {
                    // Unless the flag marks a language change, switching views ends any running
                    // animation.
                    if (mlLanguageChangeFlag == 0) { SetAutoStartFlag = false; timer.Stop(); }
                    DrawMundaneChart();
                    BTN_Date.Content = TransitActiveSet.DOB.DateToStr();
                    BTN_Time.Content = TransitActiveSet.TOB.TimeToStrFull();
                }
            }
        }

        /// <summary>
        /// Stored here and passed to LeoTransit.SetChartKind the next time SetValues builds view 1,
        /// 3 or 4.
        /// </summary>
        public int SetTransitHseOption
        {
            get { return (mlTransitHseOption); }
            set { mlTransitHseOption = value; }
        }


        /// <summary>
        /// In package 1, setting the ascendant index rebuilds the current view through SetValues.
        /// Views 1, 3 and 4 first remove the Viewbox holding each previously named child so the
        /// rebuild does not stack views. SetSelectionSubIndex must be set before this.
        /// </summary>
        public int SetSelectionSubSubIndex
        {
            get { return (mlSelectIndexSubSub); }
            set
            {
                mlSelectIndexSubSub = value; ControlVisibilityManager();
                if (mlTmpPack == 1)
                {
                    if (mlSelectIndexSub == 0)
                    {

                        // View 0 holds its chart as the single Child of LCommG1, and SetValues
                        // replaces that child, so nothing has to be removed first.
                        SetValues();

                    }
                    else if (mlSelectIndexSub == 1)
                    {
                        // Only CT2G is searched. FindLogicalNode returns the first child named
                        // LeoTr, which is the one an earlier SetValues added to this grid.
                        LeoTransit LeoTr = (LeoTransit)LogicalTreeHelper.FindLogicalNode(CT2G, "LeoTr");
                        if (LeoTr != null) CT2G.Children.Remove((Viewbox)LeoTr.Parent);
                        SetValues();
                    }
                    else if (mlSelectIndexSub == 2)
                    {
                        // View 2 replaces the Child of LCommG2 in the same way that view 0
                        // replaces the child of LCommG1.
                        SetValues();
                    }
                    else if (mlSelectIndexSub == 3)
                    {
                        LeoTransitChart LeoTrChart = (LeoTransitChart)LogicalTreeHelper.FindLogicalNode(CT3G1, "LeoTrChart");
                        if (LeoTrChart != null) CT3G1.Children.Remove((Viewbox)LeoTrChart.Parent);

                        LeoTransitChart LeoTrLagnaChart = (LeoTransitChart)LogicalTreeHelper.FindLogicalNode(CT3G1, "LeoTrLagnaChart");
                        if (LeoTrLagnaChart != null) CT3G1.Children.Remove((Viewbox)LeoTrLagnaChart.Parent);

                        // Restores the option label to the same segment that ControlVisualSettings
                        // shows, because view 4 replaces it with a PlanetsOptNm segment.
                        TransitOptionName.Text = GlobalState.ExpandTemplateSegments(timeControlResManager.GetString("AstroTransitOptNm"), ref timeControlResManager)[2];
                        LeoTransit LeoTr = (LeoTransit)LogicalTreeHelper.FindLogicalNode(CT3G1, "LeoTr");
                        if (LeoTr != null) CT3G1.Children.Remove((Viewbox)LeoTr.Parent);
                        SetValues();
                    }
                    else if (mlSelectIndexSub == 4)
                    {
                        LeoTransitChart LeoTrChart = (LeoTransitChart)LogicalTreeHelper.FindLogicalNode(CT3G1, "LeoTrChart");
                        if (LeoTrChart != null) CT3G1.Children.Remove((Viewbox)LeoTrChart.Parent);

                        LeoTransit LeoTr = (LeoTransit)LogicalTreeHelper.FindLogicalNode(CT3G1, "LeoTr");
                        if (LeoTr != null) CT3G1.Children.Remove((Viewbox)LeoTr.Parent);

                        // The planet-degree chart sits in its own Viewbox and is removed the same
                        // way, so view 4 can be rebuilt without duplicates.
                        LeoTransitChart LeoTC = (LeoTransitChart)LogicalTreeHelper.FindLogicalNode(CT3G1, "PlnDeg");
                        if (LeoTC != null) CT3G1.Children.Remove((Viewbox)LeoTC.Parent);
                        TransitOptionName.Text = GlobalState.ExpandTemplateSegments(timeControlResManager.GetString("PlanetsOptNm"), ref timeControlResManager)[0];
                        SetValues();
                    }

                }
            }

        }

        /// <summary>
        /// Reads the three localized string arrays and then applies fonts and colours.
        /// ControlVisualSettings indexes LocalControlStrings, so the strings must be loaded before
        /// it runs.
        /// </summary>
        private void LocalChartFontandStrAssignment()
        {

            LocalControlStrings = GlobalState.ExpandTemplateSegments(timeControlResManager.GetString("TimeControlStr"), ref timeControlResManager);
            LocalPlanetNames = GlobalState.ExpandTemplateSegments(timeControlResManager.GetString("AstroPlanetNm2"), ref timeControlResManager);
            LocalDayInfo = GlobalState.ExpandTemplateSegments(timeControlResManager.GetString("AstroDayNm3"), ref timeControlResManager);
            // A fixed set of the digits 1 to 15, not read from the resources.
            arrLocalInteger = new string[15] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15" };

            ControlVisualSettings();
            ControlVisualUpdate();
        }
        /// <summary>
        /// Sets fonts and localized text for the combos, the stepping buttons and the option
        /// labels. The button captions are looked up by the current mode indices, so after a
        /// language change the buttons still show the active mode.
        /// </summary>
        private void ControlVisualSettings()
        {
            TimeSpeedOption.FontFamily = mlFontScheme.TextFamily14;
            TimeSpeedOption.FontSize = mlFontScheme.TextSize14;

            SelectedTimeOption.FontFamily = mlFontScheme.TextFamily14;
            SelectedTimeOption.FontSize = mlFontScheme.TextSize14;

            AutoControlButton.FontFamily = mlFontScheme.TextFamily24;
            AutoControlButton.FontSize = mlFontScheme.TextSize14;
            NextControlButton.FontFamily = mlFontScheme.TextFamily24;
            NextControlButton.FontSize = mlFontScheme.TextSize14;

            AutoControlButton.Content = LocalControlStrings[myIntAutoFlag];

            NextControlButton.Content = LocalControlStrings[myIntNextFlag];

            TransitOptionNameDes.FontFamily = mlFontScheme.TextFamily23;
            // Both option labels use a fixed size of 10 instead of a size from the font scheme.
            TransitOptionNameDes.FontSize = 10;
            TransitOptionName.FontFamily = mlFontScheme.TextFamily23;
            TransitOptionName.FontSize = 10;
            TransitOptionNameDes.Text = GlobalState.ExpandTemplateSegments(timeControlResManager.GetString("AstroTransitOptNm"), ref timeControlResManager)[1];
            TransitOptionName.Text = GlobalState.ExpandTemplateSegments(timeControlResManager.GetString("AstroTransitOptNm"), ref timeControlResManager)[2];
        }
        /// <summary>
        /// Applies theme colours from GlobalState.FontScheme to the control and to each button,
        /// combo and label. Each call creates new brushes.
        /// </summary>
        private void ControlVisualUpdate()
        {

            this.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            StackPanel01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            NextControlButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            AutoControlButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            NextControlButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            AutoControlButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            IntervalEventButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            IntervalEventButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            ComputerDateTime.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            ComputerDateTime.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            StartTimeAndDateButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            StartTimeAndDateButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            TimeSpeedOption.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            SelectedTimeOption.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            TimeSpeedOption.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            SelectedTimeOption.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            BTN_Date.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            BTN_Date.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            BTN_Time.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            BTN_Time.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            TransitOptionNameDes.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            TransitOptionNameDes.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            TransitOptionName.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            TransitOptionName.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
        }

        public short SetTransitType
        {
            get { return (myShrTransitType); }
            set { myShrTransitType = value; }
        }

        public short SetTransitDirection
        {
            get { return (myShrTransitDirection); }
            set { myShrTransitDirection = value; }
        }

        /// <summary>
        /// Only stores the value. Charts that already exist keep the unit they were given until
        /// SetValues rebuilds them or the speed combo changes.
        /// </summary>
        public short SetTransitSpeed
        {
            get { return (myShrTransitSpeed); }
            set { myShrTransitSpeed = value; }
        }

        /// <summary>
        /// Stores the running state and starts or stops the timer to match. Every start and stop in
        /// this control goes through here, apart from the direct timer.Stop calls next to it.
        /// </summary>
        public bool SetAutoStartFlag
        {
            set
            {
                mlAutoStartFlag = value;
                if (mlAutoStartFlag) timer.Start();
                else timer.Stop();
            }
        }

        /// <summary>
        /// Chart style passed to SetChartStyle on every LeoTransitChart that SetValues builds.
        /// </summary>
        public Byte SetChartType
        {
            get { return (mlTransitChartType); }
            set { mlTransitChartType = value; }
        }

        /// <summary>
        /// Collapses every view area and date control, then shows the ones that the current package
        /// and indices need. Both index setters call it before any view is rebuilt, and the editor
        /// handlers later override it to show CTControl.
        /// </summary>
        public void ControlVisibilityManager()
        {
            SelectedTimeOption.Visibility = Visibility.Collapsed;
            StartTimeAndDateButton.Visibility = Visibility.Collapsed;
            BTN_Date.Visibility = Visibility.Collapsed;
            BTN_Time.Visibility = Visibility.Collapsed;
            CTViewbox.Visibility = Visibility.Collapsed;
            CTViewboxControl.Visibility = Visibility.Collapsed;
            CT3G1.Visibility = Visibility.Collapsed;
            CTControl.Visibility = Visibility.Collapsed;
            TimeSliderViewbox.Visibility = Visibility.Visible;
            ControlViewbox.Visibility = Visibility.Visible;
            LCommG2.Visibility = Visibility.Collapsed;
            LCommG1.Visibility = Visibility.Collapsed;
            CT2G.Visibility = Visibility.Collapsed;

            if (mlTmpPack == 1)
            {
                // Views 1, 3 and 4 take their date through StartTimeAndDateButton and the transit
                // type combo. The early return keeps BTN_Date and BTN_Time hidden in these views.
                if (mlSelectIndexSub == 1 || mlSelectIndexSub == 3 || mlSelectIndexSub == 4)
                {
                    SelectedTimeOption.Visibility = Visibility.Visible;
                    StartTimeAndDateButton.Visibility = Visibility.Visible;
                    if (mlSelectIndexSub == 1) CT2G.Visibility = Visibility.Visible;
                    if (mlSelectIndexSub == 3 || mlSelectIndexSub == 4) CT3G1.Visibility = Visibility.Visible;
                    return;
                }
                BTN_Date.Visibility = Visibility.Visible;
                BTN_Time.Visibility = Visibility.Visible;
                // Views 0 and 2 show the date and time buttons, together with the LCommG1 or
                // LCommG2 host that SetValues fills.
                if (mlSelectIndexSub == 0) LCommG1.Visibility = Visibility.Visible;
                else if (mlSelectIndexSub == 2) LCommG2.Visibility = Visibility.Visible;
            }
            else if (mlSelectIndexMain == 3)
            {
                // In the main index 3 layout, sub index 0 shows the canvas chart. Any other sub
                // index shows the control host, where DrawMundaneChart places LeoPrediction for
                // sub index 2.
                if (mlSelectIndexSub == 0) CTViewbox.Visibility = Visibility.Visible;
                else CTViewboxControl.Visibility = Visibility.Visible;
                BTN_Date.Visibility = Visibility.Visible;
                BTN_Time.Visibility = Visibility.Visible;
            }
            else
            {
                // Every other main index uses the canvas that DrawMundaneChart fills.
                CTViewbox.Visibility = Visibility.Visible;
                BTN_Date.Visibility = Visibility.Visible;
                BTN_Time.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Order matters: the resource manager must be loaded before the font scheme and strings
        /// are read, and the strings must be loaded before DisplayLanguage fills the combos.
        /// </summary>
        private void ResourceReader()
        {

            timeControlResManager = GlobalState.SetLanguageByIndex(mlLanguageIndex);
            mlFontScheme = GlobalState.BuildControlFontScheme();
            LocalChartFontandStrAssignment();
            DisplayLanguage();

        }
        /// <summary>
        /// Refills both combo boxes from resource segments and restores their selection to the
        /// stored speed and type. mlSetupFlag is held true for the whole refill, so the selection
        /// handlers do not overwrite those values partway through.
        /// </summary>
        private void DisplayLanguage()
        {

            string[] timeSpeedOptions;

            timeSpeedOptions = GlobalState.ExpandTemplateSegments(timeControlResManager.GetString("AstroTransitSpeedNm"), ref timeControlResManager);
            mlSetupFlag = true;
            TimeSpeedOption.Items.Clear();
            // A byte counter, so the loop relies on the resource giving fewer than 256 segments.
            for (byte i = 0; i < timeSpeedOptions.Length; i++)
                TimeSpeedOption.Items.Add(timeSpeedOptions[i]);
            TimeSpeedOption.SelectedIndex = myShrTransitSpeed;

            timeSpeedOptions = GlobalState.ExpandTemplateSegments(timeControlResManager.GetString("AstroTransitTypeNm"), ref timeControlResManager);

            SelectedTimeOption.Items.Clear();
            for (byte i = 0; i < timeSpeedOptions.Length; i++)
                SelectedTimeOption.Items.Add(timeSpeedOptions[i]);
            SelectedTimeOption.SelectedIndex = myShrTransitType;

            mlSetupFlag = false;
        }

        /// <summary>
        /// Stored in myIntPWidth and read only when DrawMundaneChart builds the prediction view.
        /// </summary>
        public int SetPredictionFontSize
        {
            set { myIntPWidth = value; }
        }

        /// <summary>
        /// Stores the width and its scale against the 250 base. A width of 500 gives sX = 2.0.
        /// </summary>
        public double SetChartWidth
        {
            get { return (CW); }
            set
            {
                CW = value;
                sX = CW / 250.0;
            }
        }

        /// <summary>
        /// Stores 45 less than the value it is given and uses that reduced height for actW and sY.
        /// A value of 295 gives CH = 250, actW = 250 and sY = 1.0, and the charts then receive CH =
        /// 250.
        /// </summary>
        public double SetChartHeight
        {
            get { return (CH); }
            set
            {
                CH = value;
                CH -= 45.0;
                actW = CH;
                sY = CH / 250.0;
            }
        }

        public double SetChartX
        {
            get { return (ChartX); }
            set { ChartX = value; }
        }

        public double SetChartY
        {
            get { return (ChartY); }
            set { ChartY = value; }
        }

        /// <summary>
        /// Returns actW, which SetChartHeight last set unless it was assigned here directly.
        /// </summary>
        public double SetChartActualHeight
        {
            get { return (actW); }
            set { actW = value; }
        }
        #endregion


        /// <summary>
        /// Builds the chart controls for the package 1 view given by mlSelectIndexSub and places
        /// them in that view's host. Each chart copies calculations, inputs and options from
        /// TransitActiveSet and takes the current direction, unit, style and size. Each call
        /// creates new controls and overwrites the fields that TimeSettingForChart,
        /// DrawTransitChart, ResetBtnStatus and the direction and speed handlers later use.
        /// Removing the earlier Viewboxes from CT2G and CT3G1 is left to the callers. The date and
        /// time buttons end up showing the text of the last chart built.
        /// </summary>
        public void SetValues()
        {
            if (mlSelectIndexSub == 1)
            {

                // Fills the shared active set only when it is null, so a set already placed there
                // by other code is left alone.
                if (DallaRa.GlobalFunction.ActiveSet == null) DallaRa.GlobalFunction.ActiveSet = TransitActiveSet;
                LCommTrans = new LeoTransit();
                LCommTrans.Name = "LeoTr";
                LCommTrans.SetLanguageIndex(mlLanguageIndex);
                LCommTrans.SetDisplayMode(mlLanguageChangeFlag);
                LCommTrans.calcSet.CopyCalculations(ref TransitActiveSet);
                LCommTrans.calcSet.CopyInputVars(ref TransitActiveSet);
                LCommTrans.calcSet.CopyAstroOptions(ref TransitActiveSet);
                LCommTrans.SetAdjustDirection(myShrTransitDirection);
                LCommTrans.SetAdjustUnit(myShrTransitSpeed);
                LCommTrans.SetChartMode(myShrTransitType);

                // A 13-entry sign array: a copy of Rasi with slot 0 replaced by the entry at the
                // selected ascendant index. With index 5, splanets[0] = Rasi[5] and slots 1 to 12
                // equal Rasi[1] to Rasi[12]. Rasi must hold at least 13 entries, and the index
                // must lie inside it.
                Byte[] splanets = new Byte[13];

                for (byte i = 0; i <= 12; i++) { splanets[i] = TransitActiveSet.Rasi[i]; }
                splanets[0] = TransitActiveSet.Rasi[mlSelectIndexSubSub];

                LCommTrans.SetHouseIndex(mlSelectIndexSubSub);
                LCommTrans.SetChartKind(mlTransitHseOption);
                LCommTrans.LoadSignPositions(splanets);
                LCommTrans.ResetCharts();
                LCommTrans.DrawHouseNumbers();
                // When the rebuild is not a language change, any running animation is stopped.
                if (mlLanguageChangeFlag == 0)
                {
                    SetAutoStartFlag = false;
                    timer.Stop();
                }
                // The preset event date is applied before UpdateCurrentDegrees and DrawBirthInfo
                // run, so both of them work from that date and the fixed time.
                if (_eventDate != "")
                {
                    LCommTrans.SetBirthDate(_eventDate);
                    LCommTrans.SetBirthTime("23:00:00");
                }
                LCommTrans.UpdateCurrentDegrees();

                LCommTrans.DrawBirthInfo();

                // Uniform stretch keeps the proportions of the transit view inside its cell at row
                // 0, column 0 of CT2G.
                Viewbox TrViewbox = new Viewbox();
                TrViewbox.Stretch = System.Windows.Media.Stretch.Uniform;
                TrViewbox.Child = LCommTrans;
                Grid.SetRow(TrViewbox, 0);
                Grid.SetColumn(TrViewbox, 0);
                TrViewbox.Margin = new Thickness(20, 5, 20, 0);
                CT2G.Children.Add(TrViewbox);
                // The buttons take the text that the chart reports, so they show the chart's own
                // formatting of the date and time.
                BTN_Date.Content = LCommTrans.GetBirthDate();
                BTN_Time.Content = LCommTrans.GetBirthTime();


            }
            else if (mlSelectIndexSub == 0)
            {
                // View 0 builds a single circle chart. Its event date is applied after BuildChart
                // and before UpdateTransitDegrees and RecalculateChart.
                CircleChart = new LeoTransitChart();
                CircleChart.Name = "LeoTrChart";
                CircleChart.SetLanguageId(mlLanguageIndex);
                CircleChart.SetRefreshMode(mlLanguageChangeFlag);
                CircleChart.PlanetSet.CopyCalculations(ref TransitActiveSet);
                CircleChart.PlanetSet.CopyInputVars(ref TransitActiveSet);
                CircleChart.PlanetSet.CopyAstroOptions(ref TransitActiveSet);
                CircleChart.SetChartWidth(CW);
                CircleChart.SetChartHeight(CH);
                CircleChart.SetOriginX(0.00);
                CircleChart.SetOriginY(0.00);
                CircleChart.SetChartStyle(mlTransitChartType);
                CircleChart.SetAdjustDirection(myShrTransitDirection);
                CircleChart.SetAdjustUnit(myShrTransitSpeed);

                Byte[] splanets = new Byte[13];
                for (byte i = 0; i <= 12; i++) { splanets[i] = TransitActiveSet.Rasi[i]; }
                splanets[0] = TransitActiveSet.Rasi[mlSelectIndexSubSub];
                CircleChart.SetAscendantHouse(mlSelectIndexSubSub);
                CircleChart.LoadInput(splanets);
                CircleChart.ShowChartView();
                CircleChart.UpdateChartBorder();
                CircleChart.BuildChart();
                if (_eventDate != "")
                {
                    CircleChart.SetDateText(_eventDate);
                    CircleChart.SetTimeText("23:00:00");
                }
                CircleChart.UpdateTransitDegrees();
                CircleChart.RecalculateChart();
                // When the global package type is 13, the chart is built but not placed in
                // LCommG1. The global value is the one SetLocalPackage writes.
                if (DallaRa.GlobalFunction.gPackageType != 13)
                {
                    // Setting Child to null first detaches the previous chart before the new one
                    // is assigned.
                    LCommG1.Child = null;
                    LCommG1.Child = CircleChart;
                }

                BTN_Date.Content = CircleChart.GetDateText();
                BTN_Time.Content = CircleChart.GetTimeText();
            }
            else if (mlSelectIndexSub == 2)
            {
                // View 2 builds its chart the way view 0 does, but finishes with
                // ResetToCurrentAstro instead of BuildChart and the degree updates, and it ignores
                // _eventDate.
                CircleChartLagna = new LeoTransitChart();
                CircleChartLagna.Name = "LeoTrLagnaChart";
                CircleChartLagna.SetLanguageId(mlLanguageIndex);
                CircleChartLagna.SetRefreshMode(mlLanguageChangeFlag);
                CircleChartLagna.PlanetSet.CopyCalculations(ref TransitActiveSet);
                CircleChartLagna.PlanetSet.CopyInputVars(ref TransitActiveSet);
                CircleChartLagna.PlanetSet.CopyAstroOptions(ref TransitActiveSet);
                CircleChartLagna.SetChartWidth(CW);
                CircleChartLagna.SetChartHeight(CH);
                CircleChartLagna.SetOriginX(0.00);
                CircleChartLagna.SetOriginY(0.00);
                CircleChartLagna.SetChartStyle(mlTransitChartType);
                CircleChartLagna.SetAdjustDirection(myShrTransitDirection);
                CircleChartLagna.SetAdjustUnit(myShrTransitSpeed);
                Byte[] splanets = new Byte[13];
                for (byte i = 0; i <= 12; i++) { splanets[i] = TransitActiveSet.Rasi[i]; }
                splanets[0] = TransitActiveSet.Rasi[mlSelectIndexSubSub];
                CircleChartLagna.SetAscendantHouse(mlSelectIndexSubSub);
                CircleChartLagna.LoadInput(splanets);
                CircleChartLagna.ShowChartView();
                CircleChartLagna.UpdateChartBorder();
                CircleChartLagna.ResetToCurrentAstro();
                LCommG2.Child = null;
                LCommG2.Child = CircleChartLagna;
                BTN_Date.Content = CircleChartLagna.GetDateText();
                BTN_Time.Content = CircleChartLagna.GetTimeText();

            }
            else if (mlSelectIndexSub == 3)
            {
                // View 3 places three controls in CT3G1. LeoTransit spans rows 0 to 3 and columns
                // 0 to 2. The circle chart sits at row 1 and the lagna chart at row 3, both
                // spanning columns 3 and 4. All three take the same splanets array and ascendant
                // index.
                if (DallaRa.GlobalFunction.ActiveSet == null) DallaRa.GlobalFunction.ActiveSet = TransitActiveSet;
                LCommTrans = new LeoTransit();
                LCommTrans.Name = "LeoTr";
                LCommTrans.SetLanguageIndex(mlLanguageIndex);
                LCommTrans.SetDisplayMode(mlLanguageChangeFlag);
                LCommTrans.calcSet.CopyCalculations(ref TransitActiveSet);
                LCommTrans.calcSet.CopyInputVars(ref TransitActiveSet);
                LCommTrans.calcSet.CopyAstroOptions(ref TransitActiveSet);
                LCommTrans.SetAdjustDirection(myShrTransitDirection);
                LCommTrans.SetAdjustUnit(myShrTransitSpeed);
                LCommTrans.SetChartMode(myShrTransitType);

                Byte[] splanets = new Byte[13];

                for (byte i = 0; i <= 12; i++) { splanets[i] = TransitActiveSet.Rasi[i]; }
                splanets[0] = TransitActiveSet.Rasi[mlSelectIndexSubSub];
                LCommTrans.SetHouseIndex(mlSelectIndexSubSub);
                LCommTrans.SetChartKind(mlTransitHseOption);

                LCommTrans.LoadSignPositions(splanets);
                LCommTrans.ResetCharts();
                LCommTrans.DrawHouseNumbers();
                // Unless this is a language change, building the view stops the animation. The
                // check comes before the degree update, as it does in view 1.
                if (mlLanguageChangeFlag == 0)
                {
                    SetAutoStartFlag = false;
                    timer.Stop();
                }
                LCommTrans.UpdateCurrentDegrees();
                LCommTrans.DrawBirthInfo();

                Viewbox TrViewbox = new Viewbox();
                TrViewbox.Stretch = System.Windows.Media.Stretch.Uniform;
                TrViewbox.Child = LCommTrans;
                Grid.SetRow(TrViewbox, 0);
                Grid.SetColumn(TrViewbox, 0);
                Grid.SetRowSpan(TrViewbox, 4);
                Grid.SetColumnSpan(TrViewbox, 3);
                TrViewbox.Margin = new Thickness(10, 5, 10, 0);
                CT3G1.Children.Add(TrViewbox);
                if (DallaRa.GlobalFunction.ActiveSet == null) DallaRa.GlobalFunction.ActiveSet = TransitActiveSet;
                CircleChart = new LeoTransitChart();
                CircleChart.Name = "LeoTrChart";
                CircleChart.SetLanguageId(mlLanguageIndex);
                CircleChart.SetRefreshMode(mlLanguageChangeFlag);
                CircleChart.PlanetSet.CopyCalculations(ref TransitActiveSet);
                CircleChart.PlanetSet.CopyInputVars(ref TransitActiveSet);
                CircleChart.PlanetSet.CopyAstroOptions(ref TransitActiveSet);
                CircleChart.SetChartWidth(CW);
                CircleChart.SetChartHeight(CH);
                CircleChart.SetOriginX(0.00);
                CircleChart.SetOriginY(0.00);
                CircleChart.SetChartStyle(mlTransitChartType);
                CircleChart.SetAdjustDirection(myShrTransitDirection);
                CircleChart.SetAdjustUnit(myShrTransitSpeed);
                CircleChart.SetAscendantHouse(mlSelectIndexSubSub);
                CircleChart.LoadInput(splanets);
                CircleChart.ShowChartView();
                CircleChart.UpdateChartBorder();
                CircleChart.BuildChart();
                CircleChart.UpdateTransitDegrees();
                CircleChart.RecalculateChart();

                Viewbox TrChartViewbox = new Viewbox();
                // Fill stretch makes the side charts fill their cells, unlike the Uniform stretch
                // used for the transit view.
                TrChartViewbox.Stretch = System.Windows.Media.Stretch.Fill;
                TrChartViewbox.Child = CircleChart;
                Grid.SetRow(TrChartViewbox, 1);
                Grid.SetColumn(TrChartViewbox, 3);
                Grid.SetColumnSpan(TrChartViewbox, 2);
                CT3G1.Children.Add(TrChartViewbox);

                if (DallaRa.GlobalFunction.ActiveSet == null) DallaRa.GlobalFunction.ActiveSet = TransitActiveSet;
                CircleChartLagna = new LeoTransitChart();
                CircleChartLagna.Name = "LeoTrLagnaChart";
                CircleChartLagna.SetLanguageId(mlLanguageIndex);
                CircleChartLagna.SetRefreshMode(mlLanguageChangeFlag);
                CircleChartLagna.PlanetSet.CopyCalculations(ref TransitActiveSet);
                CircleChartLagna.PlanetSet.CopyInputVars(ref TransitActiveSet);
                CircleChartLagna.PlanetSet.CopyAstroOptions(ref TransitActiveSet);
                CircleChartLagna.SetChartWidth(CW);
                CircleChartLagna.SetChartHeight(CH);
                CircleChartLagna.SetOriginX(0.00);
                CircleChartLagna.SetOriginY(0.00);
                CircleChartLagna.SetChartStyle(mlTransitChartType);
                CircleChartLagna.SetAdjustDirection(myShrTransitDirection);
                CircleChartLagna.SetAdjustUnit(myShrTransitSpeed);
                CircleChartLagna.SetAscendantHouse(mlSelectIndexSubSub);

                CircleChartLagna.LoadInput(splanets);
                CircleChartLagna.ShowChartView();
                CircleChartLagna.UpdateChartBorder();
                CircleChartLagna.ResetToCurrentAstro();
                TrChartViewbox = new Viewbox();
                TrChartViewbox.Stretch = System.Windows.Media.Stretch.Fill;
                TrChartViewbox.Child = CircleChartLagna;
                Grid.SetRow(TrChartViewbox, 3);
                Grid.SetColumn(TrChartViewbox, 3);
                Grid.SetColumnSpan(TrChartViewbox, 2);
                CT3G1.Children.Add(TrChartViewbox);


                // The buttons show the lagna chart's date and time because it is the last chart
                // built in this view.
                BTN_Date.Content = CircleChartLagna.GetDateText();
                BTN_Time.Content = CircleChartLagna.GetTimeText();

            }
            else if (mlSelectIndexSub == 4)
            {
                // View 4 is built like view 3, except that a planet-degree chart named PlnDeg
                // takes the place of the lagna chart at row 3.
                if (DallaRa.GlobalFunction.ActiveSet == null) DallaRa.GlobalFunction.ActiveSet = TransitActiveSet;
                LCommTrans = new LeoTransit();
                LCommTrans.Name = "LeoTr";
                LCommTrans.SetLanguageIndex(mlLanguageIndex);
                LCommTrans.SetDisplayMode(mlLanguageChangeFlag);
                LCommTrans.calcSet.CopyCalculations(ref TransitActiveSet);
                LCommTrans.calcSet.CopyInputVars(ref TransitActiveSet);
                LCommTrans.calcSet.CopyAstroOptions(ref TransitActiveSet);
                LCommTrans.SetAdjustDirection(myShrTransitDirection);
                LCommTrans.SetAdjustUnit(myShrTransitSpeed);
                LCommTrans.SetChartMode(myShrTransitType);

                Byte[] splanets = new Byte[13];

                for (byte i = 0; i <= 12; i++) { splanets[i] = TransitActiveSet.Rasi[i]; }
                splanets[0] = TransitActiveSet.Rasi[mlSelectIndexSubSub];
                LCommTrans.SetHouseIndex(mlSelectIndexSubSub);
                LCommTrans.SetChartKind(mlTransitHseOption);

                LCommTrans.LoadSignPositions(splanets);
                LCommTrans.ResetCharts();
                LCommTrans.DrawHouseNumbers();
                if (mlLanguageChangeFlag == 0)
                {
                    SetAutoStartFlag = false;
                    timer.Stop();
                }
                LCommTrans.UpdateCurrentDegrees();
                LCommTrans.DrawBirthInfo();


                Viewbox TrViewbox = new Viewbox();
                TrViewbox.Stretch = System.Windows.Media.Stretch.Uniform;
                TrViewbox.Child = LCommTrans;
                Grid.SetRow(TrViewbox, 0);
                Grid.SetColumn(TrViewbox, 0);
                Grid.SetRowSpan(TrViewbox, 4);
                Grid.SetColumnSpan(TrViewbox, 3);
                TrViewbox.Margin = new Thickness(10, 5, 10, 0);
                CT3G1.Children.Add(TrViewbox);
                if (DallaRa.GlobalFunction.ActiveSet == null) DallaRa.GlobalFunction.ActiveSet = TransitActiveSet;
                CircleChart = new LeoTransitChart();
                CircleChart.Name = "LeoTrChart";
                CircleChart.SetLanguageId(mlLanguageIndex);
                CircleChart.SetRefreshMode(mlLanguageChangeFlag);
                CircleChart.PlanetSet.CopyCalculations(ref TransitActiveSet);
                CircleChart.PlanetSet.CopyInputVars(ref TransitActiveSet);
                CircleChart.PlanetSet.CopyAstroOptions(ref TransitActiveSet);
                CircleChart.SetChartWidth(CW);
                CircleChart.SetChartHeight(CH);
                CircleChart.SetOriginX(0.00);
                CircleChart.SetOriginY(0.00);
                CircleChart.SetChartStyle(mlTransitChartType);
                CircleChart.SetAdjustDirection(myShrTransitDirection);
                CircleChart.SetAdjustUnit(myShrTransitSpeed);
                CircleChart.SetAscendantHouse(mlSelectIndexSubSub);

                CircleChart.LoadInput(splanets);
                CircleChart.ShowChartView();
                CircleChart.UpdateChartBorder();
                CircleChart.BuildChart();
                CircleChart.UpdateTransitDegrees();
                CircleChart.RecalculateChart();

                Viewbox TrChartViewbox = new Viewbox();
                TrChartViewbox.Stretch = System.Windows.Media.Stretch.Fill;
                TrChartViewbox.Child = CircleChart;
                Grid.SetRow(TrChartViewbox, 1);
                Grid.SetColumn(TrChartViewbox, 3);
                Grid.SetColumnSpan(TrChartViewbox, 2);
                CT3G1.Children.Add(TrChartViewbox);

                if (DallaRa.GlobalFunction.ActiveSet == null) DallaRa.GlobalFunction.ActiveSet = TransitActiveSet;
                LCommTransitPlanDegree = new LeoTransitChart();
                LCommTransitPlanDegree.Name = "PlnDeg";
                LCommTransitPlanDegree.SetLanguageId(mlLanguageIndex);
                LCommTransitPlanDegree.SetRefreshMode(mlLanguageChangeFlag);
                LCommTransitPlanDegree.PlanetSet.CopyCalculations(ref TransitActiveSet);
                LCommTransitPlanDegree.PlanetSet.CopyInputVars(ref TransitActiveSet);
                LCommTransitPlanDegree.PlanetSet.CopyAstroOptions(ref TransitActiveSet);
                LCommTransitPlanDegree.SetChartWidth(CW);
                LCommTransitPlanDegree.SetChartHeight(CH);
                LCommTransitPlanDegree.SetOriginX(0.00);
                LCommTransitPlanDegree.SetOriginY(0.00);
                LCommTransitPlanDegree.SetChartStyle(mlTransitChartType);
                LCommTransitPlanDegree.SetAdjustDirection(myShrTransitDirection);
                LCommTransitPlanDegree.SetAdjustUnit(myShrTransitSpeed);

                // The planet-degree chart receives the unmodified Rasi array rather than splanets,
                // and it is given no ascendant index.
                LCommTransitPlanDegree.LoadInput(TransitActiveSet.Rasi);
                LCommTransitPlanDegree.SetGridEnabled(TableON);
                LCommTransitPlanDegree.ShowKpPanel();
                LCommTransitPlanDegree.ResetKpToNow();

                TrChartViewbox = new Viewbox();
                TrChartViewbox.Stretch = System.Windows.Media.Stretch.Fill;
                TrChartViewbox.Child = LCommTransitPlanDegree;
                Grid.SetRow(TrChartViewbox, 3);
                Grid.SetColumn(TrChartViewbox, 3);
                Grid.SetColumnSpan(TrChartViewbox, 2);
                CT3G1.Children.Add(TrChartViewbox);
                BTN_Date.Content = LCommTransitPlanDegree.GetDateText();
                BTN_Time.Content = LCommTransitPlanDegree.GetTimeText();

            }
        }

        /// <summary>
        /// Advances the current view by one step. It runs on every timer tick through TimeIncrement
        /// and on every Next click in step mode. In package 1, each chart of the view applies its
        /// own step using the direction and unit it was given. In package 13, this control steps
        /// TransitActiveSet and redraws. Other packages do nothing here. The chart fields for the
        /// current view must already hold controls built by SetValues.
        /// </summary>
        private void TimeSettingForChart()
        {
            if (mlTmpPack == 1)
            {
                if (mlSelectIndexSub == 1)
                {
                    LCommTrans.RefreshDetails();
                    BTN_Date.Content = LCommTrans.GetBirthDate();
                    BTN_Time.Content = LCommTrans.GetBirthTime();
                }
                else if (mlSelectIndexSub == 0)
                {
                    UpdateCircleChartTime();
                }
                else if (mlSelectIndexSub == 2)
                {
                    UpdateLagnaChartTime();
                }
                else if (mlSelectIndexSub == 3)
                {
                    LCommTrans.RefreshDetails();
                    // In views 3 and 4 every chart is stepped, and the buttons end up showing the
                    // text from the last helper that runs.
                    UpdateCircleChartTime();
                    UpdateLagnaChartTime();
                }
                else if (mlSelectIndexSub == 4)
                {
                    LCommTrans.RefreshDetails();
                    UpdateCircleChartTime();
                    UpdatePlanetDegreeTime();
                }
            }
            else if (mlTmpPack == 13)
            {
                // DallaRa.GlobalFunction.ActiveSet is shared global state. It is pointed at this
                // control's set only for the step and redraw, then cleared at the end, so other
                // code never sees this set left active.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = TransitActiveSet;
                DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                StepTransitTime();
                DrawMundaneChart();
                BTN_Date.Content = DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr();
                BTN_Time.Content = DallaRa.GlobalFunction.ActiveSet.TOB.TimeToStrFull();
                DallaRa.GlobalFunction.ActiveSet = null;
            }
        }

        /// <summary>
        /// Lets the circle chart apply one step, then copies its resulting date and time to the
        /// buttons.
        /// </summary>
        private void UpdateCircleChartTime()
        {
            CircleChart.ReapplyAdjustment();
            BTN_Date.Content = CircleChart.GetDateText();
            BTN_Time.Content = CircleChart.GetTimeText();
        }

        /// <summary>
        /// Lets the lagna chart apply one step with its astro adjustment, then copies its resulting
        /// date and time to the buttons.
        /// </summary>
        private void UpdateLagnaChartTime()
        {
            CircleChartLagna.ApplyAdjustmentAstro();
            BTN_Date.Content = CircleChartLagna.GetDateText();
            BTN_Time.Content = CircleChartLagna.GetTimeText();
        }

        /// <summary>
        /// Lets the planet-degree chart apply one step, then copies its resulting date and time to
        /// the buttons.
        /// </summary>
        private void UpdatePlanetDegreeTime()
        {
            LCommTransitPlanDegree.ApplyKpAdjustment();
            BTN_Date.Content = LCommTransitPlanDegree.GetDateText();
            BTN_Time.Content = LCommTransitPlanDegree.GetTimeText();
        }

        /// <summary>
        /// Applies the date and time shown on the buttons to the current view, then reads the
        /// chart's formatted text back onto the buttons. Package 1 passes the text to every chart
        /// of the view and recalculates it. Any other package parses the text into TransitActiveSet
        /// and redraws the mundane chart, with the shared active set pointing at that set only for
        /// the duration of the redraw.
        /// </summary>
        public void DrawTransitChart()
        {
            if (mlTmpPack == 1)
            {
                if (mlSelectIndexSub == 0)
                {
                    CircleChart.SetDateText(BTN_Date.Content.ToString());
                    CircleChart.SetTimeText(BTN_Time.Content.ToString());
                    CircleChart.RecalculateTransit();
                    BTN_Date.Content = CircleChart.GetDateText();
                    BTN_Time.Content = CircleChart.GetTimeText();
                }
                else if (mlSelectIndexSub == 1)
                {
                    LCommTrans.SetBirthDate(BTN_Date.Content.ToString());
                    LCommTrans.SetBirthTime(BTN_Time.Content.ToString());
                    // SetBirthData receives the same date and time text just after the separate
                    // date and time setters.
                    LCommTrans.SetBirthData(BTN_Date.Content.ToString(), BTN_Time.Content.ToString());
                    BTN_Date.Content = LCommTrans.GetBirthDate();
                    BTN_Time.Content = LCommTrans.GetBirthTime();
                }
                else if (mlSelectIndexSub == 2)
                {
                    CircleChartLagna.SetDateText(BTN_Date.Content.ToString());
                    CircleChartLagna.SetTimeText(BTN_Time.Content.ToString());
                    CircleChartLagna.RecalculateAstro();
                    BTN_Date.Content = CircleChartLagna.GetDateText();
                    BTN_Time.Content = CircleChartLagna.GetTimeText();
                }
                else if (mlSelectIndexSub == 3)
                {
                    LCommTrans.SetBirthData(BTN_Date.Content.ToString(), BTN_Time.Content.ToString());
                    CircleChart.SetDateText(BTN_Date.Content.ToString());
                    CircleChart.SetTimeText(BTN_Time.Content.ToString());
                    CircleChart.RecalculateTransit();
                    CircleChartLagna.SetDateText(BTN_Date.Content.ToString());
                    CircleChartLagna.SetTimeText(BTN_Time.Content.ToString());
                    CircleChartLagna.RecalculateAstro();
                    BTN_Date.Content = CircleChartLagna.GetDateText();
                    BTN_Time.Content = CircleChartLagna.GetTimeText();
                }
                else if (mlSelectIndexSub == 4)
                {
                    LCommTrans.SetBirthData(BTN_Date.Content.ToString(), BTN_Time.Content.ToString());
                    CircleChart.SetDateText(BTN_Date.Content.ToString());
                    CircleChart.SetTimeText(BTN_Time.Content.ToString());
                    CircleChart.RecalculateTransit();
                    LCommTransitPlanDegree.SetDateText(BTN_Date.Content.ToString());
                    LCommTransitPlanDegree.SetTimeText(BTN_Time.Content.ToString());
                    LCommTransitPlanDegree.RecalculateKp();
                    BTN_Date.Content = LCommTransitPlanDegree.GetDateText();
                    BTN_Time.Content = LCommTransitPlanDegree.GetTimeText();
                }
            }
            else
            {
                // Writes the button text straight into TransitActiveSet, so the next automatic
                // step starts from the date that was entered.
                TransitActiveSet.DOB.StrToDtType(BTN_Date.Content.ToString());
                TransitActiveSet.TOB.StrToTmType(BTN_Time.Content.ToString());

                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = TransitActiveSet;
                // The degree calculation flag is cleared on the set before drawing, the same way
                // as in TimeSettingForChart and ResetBtnStatus.
                DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                DrawMundaneChart();
                BTN_Date.Content = DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr();
                BTN_Time.Content = DallaRa.GlobalFunction.ActiveSet.TOB.TimeToStrFull();
                DallaRa.GlobalFunction.ActiveSet = null;
            }
        }

        /// <summary>
        /// Opens the hosted BirthDetails editor for a new date. The button text is parsed first, so
        /// in package 1 the editor starts from what is shown. Other packages give the editor
        /// TransitActiveSet's own DOB and TOB instead. The view areas are hidden and CTControl is
        /// shown in their place.
        /// </summary>
        private void BTN_Date_Click(object sender, RoutedEventArgs e)
        {
            DallaRa.DtType lDOB;
            lDOB = new DallaRa.DtType();
            lDOB.StrToDtType(BTN_Date.Content.ToString());

            DallaRa.TmType lTOB;
            lTOB = new DallaRa.TmType();
            lTOB.StrToTmType(BTN_Time.Content.ToString());

            // The editor is created on first use and reused on later clicks, so its state carries
            // over between openings.
            if (LBirthDetails == null) LBirthDetails = new BirthDetails();
            LBirthDetails.CalendarPanel.Visibility = Visibility.Visible;
            LBirthDetails.AlternateViewbox.Visibility = System.Windows.Visibility.Collapsed;
            LBirthDetails.CallEditButtonControl.Visibility = Visibility.Collapsed;
            LBirthDetails.DatePanel.Visibility = Visibility.Collapsed;

            LBirthDetails.SetLanguage(mlLanguageIndex);
            // Inputs are copied first and DOB and TOB are overwritten afterwards, so the date
            // fields come from the buttons or the set, while everything else comes from
            // TransitActiveSet.
            LBirthDetails.ActiveSet.CopyInputVars(ref TransitActiveSet);
            if (mlTmpPack == 1)
            {
                LBirthDetails.ActiveSet.DOB = lDOB;
                LBirthDetails.ActiveSet.TOB = lTOB;
            }
            else
            {
                LBirthDetails.ActiveSet.DOB = TransitActiveSet.DOB;
                LBirthDetails.ActiveSet.TOB = TransitActiveSet.TOB;
            }
            LBirthDetails.IsHosted = true;

            CTControl.Visibility = Visibility.Visible;
            TimeSliderViewbox.Visibility = Visibility.Collapsed;
            ControlViewbox.Visibility = Visibility.Collapsed;
            CTViewbox.Visibility = Visibility.Collapsed;
            CTViewboxControl.Visibility = Visibility.Collapsed;
            LCommG1.Visibility = Visibility.Collapsed;
            LCommG2.Visibility = Visibility.Collapsed;
            LBirthDetails.CallGhatiInit();
            // Clearing the host before adding keeps exactly one editor in CTInpViewbox across
            // repeated clicks.
            CTInpViewbox.Children.Clear();
            CTInpViewbox.Children.Add(LBirthDetails);
        }

        /// <summary>
        /// Works like BTN_Date_Click, except that the editor host is cleared before the editor is
        /// prepared rather than just before it is added.
        /// </summary>
        private void BTN_Time_Click(object sender, RoutedEventArgs e)
        {
            DallaRa.DtType lDOB;
            lDOB = new DallaRa.DtType();
            lDOB.StrToDtType(BTN_Date.Content.ToString());

            DallaRa.TmType lTOB;
            lTOB = new DallaRa.TmType();
            lTOB.StrToTmType(BTN_Time.Content.ToString());

            CTInpViewbox.Children.Clear();
            if (LBirthDetails == null) LBirthDetails = new BirthDetails();

            LBirthDetails.CalendarPanel.Visibility = Visibility.Visible;
            LBirthDetails.AlternateViewbox.Visibility = System.Windows.Visibility.Collapsed;
            LBirthDetails.CallEditButtonControl.Visibility = Visibility.Collapsed;
            LBirthDetails.DatePanel.Visibility = Visibility.Collapsed;

            LBirthDetails.SetLanguage(mlLanguageIndex);

            LBirthDetails.ActiveSet.CopyInputVars(ref TransitActiveSet);
            if (mlTmpPack == 1)
            {
                LBirthDetails.ActiveSet.DOB = lDOB;
                LBirthDetails.ActiveSet.TOB = lTOB;
            }
            else
            {
                LBirthDetails.ActiveSet.DOB = TransitActiveSet.DOB;
                LBirthDetails.ActiveSet.TOB = TransitActiveSet.TOB;
            }
            LBirthDetails.IsHosted = true;

            CTControl.Visibility = Visibility.Visible;
            TimeSliderViewbox.Visibility = Visibility.Collapsed;
            ControlViewbox.Visibility = Visibility.Collapsed;
            CTViewbox.Visibility = Visibility.Collapsed;
            CTViewboxControl.Visibility = Visibility.Collapsed;
            LCommG1.Visibility = Visibility.Collapsed;
            LCommG2.Visibility = Visibility.Collapsed;
            LBirthDetails.CallGhatiInit();
            CTInpViewbox.Children.Add(LBirthDetails);
        }

        /// <summary>
        /// Flips the step direction between forward (0, labelled X) and backward (1, labelled Y)
        /// and pushes it to each chart of the current package 1 view. Starting from 0, the first
        /// click gives lAutoStep = 1, the label Y, and backward stepping. Package 13 reads
        /// myShrTransitDirection directly in StepTransitTime, so nothing has to be pushed for it.
        /// </summary>
        private void AutoButton_Click(object sender, RoutedEventArgs e)
        {
            lAutoStep += 1;
            // A value of 2 wraps back to 0, so the counter only ever holds 0 or 1.
            if (lAutoStep == 2) lAutoStep = 0;
            if (lAutoStep == 1) IntervalEventButton.Content = "Y";
            else IntervalEventButton.Content = "X";
            myShrTransitDirection = lAutoStep;
            if (mlTmpPack == 1)
            {
                if (mlSelectIndexSub == 1 || mlSelectIndexSub == 3 || mlSelectIndexSub == 4) LCommTrans.SetAdjustDirection(myShrTransitDirection);
                if (mlSelectIndexSub == 0 || mlSelectIndexSub == 3 || mlSelectIndexSub == 4) CircleChart.SetAdjustDirection(myShrTransitDirection);
                if (mlSelectIndexSub == 2 || mlSelectIndexSub == 3) CircleChartLagna.SetAdjustDirection(myShrTransitDirection);
                if (mlSelectIndexSub == 4) LCommTransitPlanDegree.SetAdjustDirection(myShrTransitDirection);
            }

        }

        /// <summary>
        /// Ignored while DisplayLanguage refills the combos. It takes the index of
        /// SelectedTimeOption as the transit type, then rebuilds the LeoTransit view with that
        /// mode. LCommTrans must already have been built by SetValues.
        /// </summary>
        private void TimeSpeedOption_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (mlSetupFlag) return;
            myShrTransitType = System.Convert.ToInt16(SelectedTimeOption.SelectedIndex);
            LCommTrans.SetChartMode(myShrTransitType);
            LCommTrans.RebuildChart();
        }

        /// <summary>
        /// Ignored during the combo refill. It takes the index of TimeSpeedOption as the step unit
        /// and passes it to the charts of the current view. A chart field that is still null
        /// receives a fresh instance that is never placed in the layout, so the call still has a
        /// target.
        /// </summary>
        private void SelectedTimeOption_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (mlSetupFlag) return;
            myShrTransitSpeed = System.Convert.ToInt16(TimeSpeedOption.SelectedIndex);
            if (mlSelectIndexSub == 1 || mlSelectIndexSub == 3 || mlSelectIndexSub == 4)
            {
                if (LCommTrans == null) LCommTrans = new LeoTransit();
                LCommTrans.SetAdjustUnit(myShrTransitSpeed);
            }
            if (mlSelectIndexSub == 0 || mlSelectIndexSub == 3 || mlSelectIndexSub == 4)
            {
                if (CircleChart == null) CircleChart = new LeoTransitChart();
                CircleChart.SetAdjustUnit(myShrTransitSpeed);
            }
            if (mlSelectIndexSub == 2 || mlSelectIndexSub == 3)
            {
                if (CircleChartLagna == null) CircleChartLagna = new LeoTransitChart();
                CircleChartLagna.SetAdjustUnit(myShrTransitSpeed);
            }
            if (mlSelectIndexSub == 4)
            {
                if (LCommTransitPlanDegree == null) LCommTransitPlanDegree = new LeoTransitChart();
                LCommTransitPlanDegree.SetAdjustUnit(myShrTransitSpeed);
            }
        }

        /// <summary>
        /// Switches between auto mode, where AutoFlag is true and Next starts or stops the timer,
        /// and step mode, where NextFlag is true and Next performs single steps. Both branches stop
        /// the timer. They also update the caption indices, so ControlVisualSettings shows the same
        /// labels after a language change.
        /// </summary>
        private void AutoControlButton_Click(object sender, RoutedEventArgs e)
        {
            if (AutoFlag)
            {
                myIntNextFlag = 2;
                NextControlButton.Content = LocalControlStrings[2];
                AutoFlag = false;
                NextFlag = true;
                myIntAutoFlag = 1;
                AutoControlButton.Content = LocalControlStrings[1];
                SetAutoStartFlag = false;
            }
            else
            {
                myIntNextFlag = 4;
                NextControlButton.Content = LocalControlStrings[4];
                AutoFlag = true;
                NextFlag = false;
                myIntAutoFlag = 0;
                AutoControlButton.Content = LocalControlStrings[0];
                SetAutoStartFlag = false;
            }
        }

        /// <summary>
        /// In step mode, each click performs one TimeSettingForChart and keeps the timer stopped.
        /// In auto mode, a click on a running timer stops it and shows caption 4, and a click on a
        /// stopped timer starts it and shows caption 3.
        /// </summary>
        private void NextControlButton_Click(object sender, RoutedEventArgs e)
        {
            if (NextFlag)
            {
                TimeSettingForChart();
                SetAutoStartFlag = false;
            }
            else
            {
                if (mlAutoStartFlag)
                {
                    myIntNextFlag = 4;
                    NextControlButton.Content = LocalControlStrings[4];
                    SetAutoStartFlag = false;
                    return;
                }
                myIntNextFlag = 3;
                NextControlButton.Content = LocalControlStrings[3];
                SetAutoStartFlag = true;
            }
        }

        private void ResetButton_Click(object sender, RoutedEventArgs e)
        {
            ResetBtnStatus();
        }

        /// <summary>
        /// Moves the current view back to the present time. In package 1, each chart of the view is
        /// asked to reset itself. Other packages write today's date and the current clock into
        /// TransitActiveSet and redraw with the shared active set pointing at it for the duration.
        /// </summary>
        private void ResetBtnStatus()
        {
            if (mlTmpPack == 1)
            {
                if (mlSelectIndexSub == 1)
                {
                    LCommTrans.RefreshToNow();
                    BTN_Date.Content = LCommTrans.GetBirthDate();
                    BTN_Time.Content = LCommTrans.GetBirthTime();
                }
                else if (mlSelectIndexSub == 0)
                {
                    CircleChart.ResetToCurrentTime();
                    BTN_Date.Content = CircleChart.GetDateText();
                    BTN_Time.Content = CircleChart.GetTimeText();
                }
                else if (mlSelectIndexSub == 2)
                {
                    CircleChartLagna.ResetToCurrentAstro();
                    BTN_Date.Content = CircleChartLagna.GetDateText();
                    BTN_Time.Content = CircleChartLagna.GetTimeText();
                }
                else if (mlSelectIndexSub == 3)
                {
                    LCommTrans.RefreshToNow();
                    CircleChart.ResetToCurrentTime();
                    CircleChartLagna.ResetToCurrentAstro();
                    BTN_Date.Content = CircleChartLagna.GetDateText();
                    BTN_Time.Content = CircleChartLagna.GetTimeText();
                }
                else if (mlSelectIndexSub == 4)
                {
                    LCommTrans.RefreshToNow();
                    CircleChart.ResetToCurrentTime();
                    LCommTransitPlanDegree.ResetKpToNow();
                    BTN_Date.Content = LCommTransitPlanDegree.GetDateText();
                    BTN_Time.Content = LCommTransitPlanDegree.GetTimeText();
                }
            }
            else
            {
                // Day, month and year are copied one at a time from DateTime.Now into the set's
                // date fields.
                TransitActiveSet.DOB.Day = DateTime.Now.Day;
                TransitActiveSet.DOB.Month = DateTime.Now.Month;
                TransitActiveSet.DOB.Year = DateTime.Now.Year;
                // The current time is formatted with the pattern HH:mm:ss tt and parsed by
                // StrToTmTypeAMPM.
                TransitActiveSet.TOB.StrToTmTypeAMPM(DateTime.Now.ToString("HH:mm:ss tt"));

                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = TransitActiveSet;
                DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                DrawMundaneChart();
                BTN_Date.Content = DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr();
                BTN_Time.Content = DallaRa.GlobalFunction.ActiveSet.TOB.TimeToStrFull();
                DallaRa.GlobalFunction.ActiveSet = null;
            }
        }

        /// <summary>
        /// Sets the interval in milliseconds as 0.01 + value × 5. A slider value of 0 gives 0.01 ms
        /// and 50 gives 250.01 ms, so larger values mean slower automatic stepping.
        /// </summary>
        private void AutontrolSpeedSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            timer.Interval = 0.01 + AutontrolSpeedSlider.Value * 5;
        }

        /// <summary>
        /// Opens the BirthDetails editor for views 1, 3 and 4, in the same way as the date and time
        /// buttons. It also removes this view's chart Viewboxes from CT2G or CT3G1, so a later
        /// SetValues can add fresh ones without stacking them.
        /// </summary>
        private void StartTimeAndDateButton_Click(object sender, RoutedEventArgs e)
        {

            DallaRa.DtType lDOB;
            lDOB = new DallaRa.DtType();
            lDOB.StrToDtType(BTN_Date.Content.ToString());

            DallaRa.TmType lTOB;
            lTOB = new DallaRa.TmType();
            lTOB.StrToTmType(BTN_Time.Content.ToString());

            if (LBirthDetails == null) LBirthDetails = new BirthDetails();


            LBirthDetails.CalendarPanel.Visibility = Visibility.Visible;
            LBirthDetails.AlternateViewbox.Visibility = System.Windows.Visibility.Collapsed;
            LBirthDetails.CallEditButtonControl.Visibility = Visibility.Collapsed;
            LBirthDetails.DatePanel.Visibility = Visibility.Collapsed;

            LBirthDetails.SetLanguage(mlLanguageIndex);
            LBirthDetails.ActiveSet.CopyInputVars(ref TransitActiveSet);
            if (mlTmpPack == 1)
            {
                LBirthDetails.ActiveSet.DOB = lDOB;
                LBirthDetails.ActiveSet.TOB = lTOB;
            }
            else
            {
                LBirthDetails.ActiveSet.DOB = TransitActiveSet.DOB;
                LBirthDetails.ActiveSet.TOB = TransitActiveSet.TOB;
            }
            LBirthDetails.IsHosted = true;

            if (mlSelectIndexSub == 1)
            {
                // This local hides the LCommTrans field. Only the Viewbox holding the child found in
                // the grid is removed, and the field is left unchanged.
                LeoTransit LCommTrans = (LeoTransit)LogicalTreeHelper.FindLogicalNode(CT2G, "LeoTr");
                if (LCommTrans != null) CT2G.Children.Remove((Viewbox)LCommTrans.Parent);
            }
            else if (mlSelectIndexSub == 3)
            {
                LeoTransitChart LeoTrChart = (LeoTransitChart)LogicalTreeHelper.FindLogicalNode(CT3G1, "LeoTrChart");

                if (LeoTrChart != null) CT3G1.Children.Remove((Viewbox)LeoTrChart.Parent);

                LeoTransitChart LeoTrLagnaChart = (LeoTransitChart)LogicalTreeHelper.FindLogicalNode(CT3G1, "LeoTrLagnaChart");
                if (LeoTrLagnaChart != null) CT3G1.Children.Remove((Viewbox)LeoTrLagnaChart.Parent);

                // View 3 restores the option label to the third AstroTransitOptNm segment, as
                // SetSelectionSubSubIndex does.
                TransitOptionName.Text = GlobalState.ExpandTemplateSegments(timeControlResManager.GetString("AstroTransitOptNm"), ref timeControlResManager)[2];

                LeoTransit LCommTrans = (LeoTransit)LogicalTreeHelper.FindLogicalNode(CT3G1, "LeoTr");
                if (LCommTrans != null) CT3G1.Children.Remove((Viewbox)LCommTrans.Parent);
            }
            else if (mlSelectIndexSub == 4)
            {
                LeoTransitChart LeoTrChart = (LeoTransitChart)LogicalTreeHelper.FindLogicalNode(CT3G1, "LeoTrChart");
                if (LeoTrChart != null) CT3G1.Children.Remove((Viewbox)LeoTrChart.Parent);

                LeoTransit LCommTrans = (LeoTransit)LogicalTreeHelper.FindLogicalNode(CT3G1, "LeoTr");
                if (LCommTrans != null) CT3G1.Children.Remove((Viewbox)LCommTrans.Parent);

                LeoTransitChart LeoTC = (LeoTransitChart)LogicalTreeHelper.FindLogicalNode(CT3G1, "PlnDeg");
                if (LeoTC != null) CT3G1.Children.Remove((Viewbox)LeoTC.Parent);

                // View 4 shows the first PlanetsOptNm segment, as SetSelectionSubSubIndex does.
                TransitOptionName.Text = GlobalState.ExpandTemplateSegments(timeControlResManager.GetString("PlanetsOptNm"), ref timeControlResManager)[0];
            }

            CTControl.Visibility = Visibility.Visible;
            TimeSliderViewbox.Visibility = Visibility.Collapsed;
            ControlViewbox.Visibility = Visibility.Collapsed;
            CTViewbox.Visibility = Visibility.Collapsed;
            // CT3G1 is collapsed as well, since it holds the charts of views 3 and 4, and the
            // editor takes their place.
            CT3G1.Visibility = Visibility.Collapsed;
            LBirthDetails.CallGhatiInit();
            CTInpViewbox.Children.Clear();
            CTInpViewbox.Children.Add(LBirthDetails);
        }

        #region Timer
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the step is marshalled to
        /// the UI dispatcher at ContextIdle priority. Invoke blocks the timer thread until the step
        /// has finished on the UI thread.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new td(TimeIncrement));
        }

        /// <summary>
        /// One timer tick performs exactly one step of the current view.
        /// </summary>
        private void TimeIncrement()
        {
            TimeSettingForChart();
        }
        #endregion


        #region Chart
        /// <summary>
        /// Clears both hosts and builds the view for the main index. Main index 1 with sub index 2
        /// or higher shows a reused LeoPlanetDegree. Main index 3 shows a new MundaneChart for sub
        /// index 0, or a reused LeoPrediction for sub index 2. Main index 4 shows a new
        /// MundaneChart whose chart type is the sub index. Any other combination leaves both hosts
        /// empty.
        /// </summary>
        public void DrawMundaneChart()
        {
            CTCanvas.Children.Clear();
            CTViewboxControl.Children.Clear();
            switch (mlSelectIndexMain)
            {
                case 1:
                    if (mlSelectIndexSub >= 2)
                    {
                        // The planet-degree control is created once and then reconfigured on each
                        // redraw.
                        if (LCommPlanetDegree == null) LCommPlanetDegree = new LeoPlanetDegree();
                        LCommPlanetDegree.SetPackType(mlTmpPack);
                        LCommPlanetDegree.SetLocalLanguage(mlLanguageIndex);
                        LCommPlanetDegree.SetLanguageChange(mlLanguageChangeFlag);
                        // The chart width and height are passed to SetLongitude and SetLatitude
                        // unchanged.
                        LCommPlanetDegree.SetLongitude(CW);
                        LCommPlanetDegree.SetLatitude(CH);
                        LCommPlanetDegree.mlLagnaStarFlag = false;
                        LCommPlanetDegree.SetChartType(mlSelectIndexMain);
                        LCommPlanetDegree.LeoStarFlag = true;
                        LCommPlanetDegree.SetHoraQ(mlSelectIndexSub);
                        // The canvas takes the same size as the chart placed on it.
                        CTCanvas.Width = CW;
                        CTCanvas.Height = CH;
                        CTCanvas.Children.Add(LCommPlanetDegree);
                    }
                    break;
                case 3:
                    if (mlSelectIndexSub == 0)
                    {
                        // A new MundaneChart is built on every redraw. The one shown before is
                        // dropped when CTCanvas is cleared.
                        LCommMundaneChart = new MundaneChart();
                        LCommMundaneChart.SetPackageType(mlTmpPack);
                        LCommMundaneChart.SetLanguageIndex(mlLanguageIndex);
                        LCommMundaneChart.SetDisplayMode(mlLanguageChangeFlag);
                        LCommMundaneChart.SetChartWidth(CW);
                        LCommMundaneChart.SetChartHeight(CH);
                        LCommMundaneChart.MundaneChartDisplay();
                        CTCanvas.Width = CW;
                        CTCanvas.Height = CH;
                        CTCanvas.Children.Add(LCommMundaneChart);
                    }
                    else if (mlSelectIndexSub == 2)
                    {
                        // LeoPrediction is created once and goes into CTViewboxControl, which
                        // ControlVisibilityManager shows for main index 3 with a nonzero sub
                        // index.
                        if (LPrediction == null) LPrediction = new LeoPrediction();
                        LPrediction.SetPackageType(mlTmpPack);
                        LPrediction.SetLanguageCode(mlLanguageIndex);
                        LPrediction.SetDisplayMode(mlLanguageChangeFlag);
                        LPrediction.SetRawValue(myIntPWidth);
                        LPrediction.primaryEnabled = false;
                        LPrediction.SetPrimarySelector(mlSelectIndexMain);
                        LPrediction.secondaryEnabled = true;
                        LPrediction.SetSecondarySelector(mlSelectIndexSub);
                        CTViewboxControl.Children.Add(LPrediction);
                    }
                    break;
                case 4:
                    LCommMundaneChart = new MundaneChart();
                    LCommMundaneChart.SetPackageType(mlTmpPack);
                    LCommMundaneChart.SetLanguageIndex(mlLanguageIndex);
                    LCommMundaneChart.SetChartWidth(CW);
                    LCommMundaneChart.SetChartHeight(CH);
                    LCommMundaneChart.SetDisplayMode(mlLanguageChangeFlag);
                    CTCanvas.Width = CW;
                    CTCanvas.Height = CH;
                    // The sub index is passed to SetChartType after a cast to byte.
                    LCommMundaneChart.SetChartType((byte)mlSelectIndexSub);
                    CTCanvas.Children.Add(LCommMundaneChart);
                    break;

            }
        }
        #endregion
        #region Animation
        /// <summary>
        /// Moves TransitActiveSet by one unit of myShrTransitSpeed in the direction given by
        /// myShrTransitDirection. It then carries overflow from minutes to hours, hours to days,
        /// days to months and months to years. A speed index outside 0 to 5 changes nothing before
        /// the carry checks. Only package 13 calls it, because package 1 charts step themselves.
        /// </summary>
        private void StepTransitTime()
        {
            switch (myShrTransitSpeed)
            {
                case 0:
                    if (myShrTransitDirection == 0) TransitActiveSet.TOB.Minute += 1;
                    else TransitActiveSet.TOB.Minute -= 1;
                    break;
                case 1:
                    if (myShrTransitDirection == 0) TransitActiveSet.TOB.Hour += 1;
                    else TransitActiveSet.TOB.Hour -= 1;
                    break;
                case 2:
                    if (myShrTransitDirection == 0) TransitActiveSet.DOB.Day += 1;
                    else TransitActiveSet.DOB.Day -= 1;
                    break;
                case 3:
                    if (myShrTransitDirection == 0) TransitActiveSet.DOB.Day += 7;
                    else TransitActiveSet.DOB.Day -= 7;
                    break;
                case 4:
                    if (myShrTransitDirection == 0) TransitActiveSet.DOB.Month += 1;
                    else TransitActiveSet.DOB.Month -= 1;
                    break;
                case 5:
                    if (myShrTransitDirection == 0) TransitActiveSet.DOB.Year += 1;
                    else TransitActiveSet.DOB.Year -= 1;
                    break;
            }
            // The month wrap runs first, so Month is within 1 to 12 before it indexes MonthDays
            // below. Month 13 becomes month 1 of the next year, and month 0 becomes month 12 of
            // the previous year.
            if (TransitActiveSet.DOB.Month > 12)
            {
                TransitActiveSet.DOB.Month -= 12;
                TransitActiveSet.DOB.Year += 1;
            }
            if (TransitActiveSet.DOB.Month <= 0)
            {
                TransitActiveSet.DOB.Month = 12 + TransitActiveSet.DOB.Month;
                TransitActiveSet.DOB.Year -= 1;
            }

            // Minute 60 becomes minute 0 of the next hour, and minute -1 becomes minute 59 of the
            // previous hour.
            if (TransitActiveSet.TOB.Minute > 59)
            {
                TransitActiveSet.TOB.Hour += 1;
                TransitActiveSet.TOB.Minute -= 60;
            }
            if (TransitActiveSet.TOB.Minute < 0)
            {

                TransitActiveSet.TOB.Hour -= 1;
                TransitActiveSet.TOB.Minute += 60;
            }
            // Hour 24 becomes hour 0 of the next day, and hour -1 becomes hour 23 of the previous
            // day. At most one day is carried, which is enough for a single-unit step.
            if (TransitActiveSet.TOB.Hour > 23)
            {


                TransitActiveSet.DOB.Day += 1;
                TransitActiveSet.TOB.Hour -= 24;
            }
            if (TransitActiveSet.TOB.Hour < 0)
            {

                TransitActiveSet.DOB.Day -= 1;
                TransitActiveSet.TOB.Hour += 24;
            }

            // MonthDays is read by month number after UpdateFebruaryDays has been called with the
            // current year.
            CalculationHelpers.UpdateFebruaryDays(TransitActiveSet.DOB.Year);
            // With a 30-day month, day 28 plus one week gives 35, which becomes day 5 of the next
            // month.
            if (TransitActiveSet.DOB.Day >= CalculationHelpers.MonthDays[TransitActiveSet.DOB.Month])
            {
                TransitActiveSet.DOB.Day -= CalculationHelpers.MonthDays[TransitActiveSet.DOB.Month];
                TransitActiveSet.DOB.Month += 1;
            }
            // A day of 0 or less borrows from the previous month: day 0 in month 3 becomes
            // MonthDays[2]. Stepping back from month 1 also moves to month 12, but the year is
            // decreased only while it is above 0.
            if (TransitActiveSet.DOB.Day <= 0)
            {

                TransitActiveSet.DOB.Month -= 1;
                if (TransitActiveSet.DOB.Month <= 0)
                {
                    TransitActiveSet.DOB.Month = 12 + TransitActiveSet.DOB.Month;
                    if (TransitActiveSet.DOB.Year > 0) TransitActiveSet.DOB.Year -= 1;
                }
                TransitActiveSet.DOB.Day = CalculationHelpers.MonthDays[TransitActiveSet.DOB.Month] + TransitActiveSet.DOB.Day;
            }


            // The month wrap is repeated because the day carry above can push Month to 13.
            if (TransitActiveSet.DOB.Month > 12)
            {


                TransitActiveSet.DOB.Month -= 12;
                TransitActiveSet.DOB.Year += 1;
            }
            if (TransitActiveSet.DOB.Month <= 0)
            {

                TransitActiveSet.DOB.Month = 12 + TransitActiveSet.DOB.Month;
                TransitActiveSet.DOB.Year -= 1;
            }


        }
        #endregion

        #region MixMode

        /// <summary>
        /// Disables the view grid, the combos, the stepping buttons and every date-entry control.
        /// It runs only from the constructor, when GlobalState.CalculationMode is MixMode.
        /// </summary>
        private void InitMixMode()
        {
            CT3G1.IsEnabled = false;
            TimeSpeedOption.IsEnabled = false;
            SelectedTimeOption.IsEnabled = false;
            AutoControlButton.IsEnabled = false;
            NextControlButton.IsEnabled = false;
            CTControl.IsEnabled = false;
            ComputerDateTime.IsEnabled = false;
            StartTimeAndDateButton.IsEnabled = false;
            BTN_Date.IsEnabled = false;
            BTN_Time.IsEnabled = false;
            IntervalEventButton.IsEnabled = false;
        }
        #endregion
    }
}
