/*
 * Lets the user pick a target longitude in one of several notations, then shows the day number,
 * time and degrees that the panchang search returns for it. SetLanguageCode loads the resources
 * and name arrays. UpdateVisibility then shows the boxes that suit the package type and
 * representationType, refills them in Nyuko and takes a starting degree in KKS. Each box change
 * sets changeKind and calls RecalculateFromSelection, which turns the selections into posEt,
 * writes posEt back into the boxes through ExCgToD, and searches and renders through ExXgToW. Step
 * fields set by callers last for one recalculation, and each box has an Active flag that mutes its
 * handler while code changes its selection.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;
using DallaRa;
namespace Horoscope
{
    /// <summary>
    /// PanchangTransit.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class PanchangTransit : UserControl
    {
        /// <summary>
        /// Each flag gates one box's SelectionChanged handler. Code clears a flag just before it
        /// sets that box's SelectedIndex or rebuilds its items, and sets it again right after.
        /// Without this, the write would start a second, nested recalculation with the wrong
        /// changeKind.
        /// </summary>
        bool quadrantActive,
        dayActive,
        monthActive,
        partActive,
        pakshaActive,
        tithiActive,
        signActive,
        signPartActive,
        nakshatraActive,
        padaActive,
        rasiActive,
        chartActive,
        degreeSubActive,
        longitudeSignActive,
        minuteActive,
        secondActive,
        thirdActive,
        yearActive,
        rasiSubActive;
        /// <summary>
        /// hs gives degrees and the time of day for a day number. Pnch holds the three starting
        /// degrees and runs the search. cv formats values as degrees, minutes and seconds for
        /// display.
        /// </summary>
        Astronomy hs = new Astronomy();
        Panchang Pnch = new Panchang();
        CalculationHelpers cv = new CalculationHelpers();
        /// <summary>
        /// Name arrays filled by LoadNameTables and read at fixed positions: PPlNm through PlOrd
        /// and at 0 and 1; TRNm and TPlNm by a sign index 0–11; TYNm and TNNm by 0–26; TPNm by 0–1;
        /// THNm at 0; TPlNm1 at 2.
        /// </summary>
        string[] PPlNm;
        string[] TPlNm;
        string[] TYNm;
        string[] TPNm;
        string[] TNNm;
        string[] THNm;
        string[] TRNm;
        string[] TPlNm1;
        /// <summary>
        /// Source of the starting values. KKS reads PlanetDegree[0..2] and DayNum from it, and the
        /// object is handed to GlobalFunction.ActiveSet before each search. ExXgToW also writes its
        /// Tr360 field.
        /// </summary>
        public SetClass loadfile = new SetClass();
        /// <summary>
        /// Compared with 12 when the package type is 6. That value turns on the same box groups
        /// that package type 8 turns on for several representation types, and it picks the
        /// ascendant-time search for representationType 2.
        /// </summary>
        private int kalanaType;
        /// <summary>
        /// Decides which boxes are shown, which starting degree KKS uses, which search code pd
        /// ExXgToW passes and which degree the second result row shows. The code tests the values 0
        /// to 5.
        /// </summary>
        private byte representationType;
        private byte packageKind;
        private byte libraType;
        /// <summary>
        /// Only stored and returned by its accessors.
        /// </summary>
        private byte displayMode;
        private ThemePalette fontScheme;
        private ResourceManager languageResources;
        /// <summary>
        /// Date template read in ExXgToW: the found day number is converted into it through
        /// NumToDateType, and its day, month and year are shown.
        /// </summary>
        private DallaRa.DtType currentDate;
        /// <summary>
        /// posEt is the target longitude in degrees that the boxes express; it is wrapped by 360 at
        /// the end of RecalculateFromSelection. gaulTE holds posEt as it stood when that
        /// recalculation began and sets the default search direction. dayNumber is the start of
        /// each search and, afterwards, its result.
        /// </summary>
        public double posEt,dayNumber,gaulTE;
        /// <summary>
        /// changeKind names the box whose selection changed, from 1 to 22. A value of 0 means the
        /// first display: ExXgToW then keeps dayNumber as it is and sets changeKind to 1.
        /// stepOffset is a signed amount added to that box's selected index before the value is
        /// rebuilt. pageOffset is only cleared.
        /// </summary>
        public ushort changeKind; public int stepOffset, pageOffset;
        /// <summary>
        /// A boundaryStep of -1 or 1 jumps the changed box to its first or last item, or returns at
        /// once if the box is already there. A searchDirection of -1 or 1 forces the search
        /// direction and sets loadfile.Tr360 to 360; 0 leaves the direction free.
        /// </summary>
        public int boundaryStep, searchDirection, reservedValue;
        /// <summary>
        /// Time of day for the found day number, taken from hs.TimeNum and shown in timeText.
        /// </summary>
        private double Arow;
        public PanchangTransit()
        {
            InitializeComponent();
            // Until these lines the flags hold their default false, so selection events raised
            // inside InitializeComponent are ignored. From here on every handler responds.
            quadrantActive = dayActive = monthActive = partActive = pakshaActive = tithiActive = signActive = signPartActive = nakshatraActive = padaActive = true;
            rasiActive = chartActive = degreeSubActive = longitudeSignActive = minuteActive = secondActive = thirdActive = yearActive = rasiSubActive = true;
        }
        /// <summary>
        /// Splits each resource string into name arrays. languageResources must already be set by SetLanguageCode.
        /// </summary>
        public void LoadNameTables()
        {//表示用語用語呼び出し
            // Nyuko and ExXgToW read these arrays at fixed indices, so each resource string must
            // split into enough segments: at least 10 for AstroPlanetNm3, because PlOrd reaches 9;
            // 12 for the sign lists; and 27 for the yoga and nakshatra lists. The arrays must be
            // reloaded after any language change, as LaCh does.
            PPlNm = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroPlanetNm3"), ref languageResources);
            TRNm = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroRasiNm3"), ref languageResources);
            TYNm = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroYogaNm"), ref languageResources);
            TPNm = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroPakshaNm"), ref languageResources);
            TNNm = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroNakshatraNm"), ref languageResources);
            THNm = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroHourNm"), ref languageResources);
            TPlNm = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroRasiNm"), ref languageResources);
            TPlNm1 = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroPlanetNm"), ref languageResources);
        }
        public int GetChartIndex()
        {
            return kalanaType;
        }
        public void SetChartIndex(int val)
        {
            kalanaType = val;
        }
        public byte GetChartType()
        {
            return representationType;
        }
        public void SetChartType(byte val)
        {
            representationType = val;
            // A new type resets changeKind to 0, so the next ExXgToW shows the stored day number
            // instead of searching from the new starting degree.
            changeKind = 0;
        }
        public void SetPackageKind(byte val)
        {
            packageKind = val;
            // The visibility, label and search branches read the global gPackageType, not this
            // field, so this assignment is what changes their behaviour.
            DallaRa.GlobalFunction.gPackageType = packageKind;
        }
        public byte GetLanguageCode()
        {
            return libraType;
        }
        public void SetLanguageCode(byte val)
        {
            libraType = val;
            // Reloads the resource manager, fonts and name tables. It must run before
            // UpdateVisibility, which reads languageResources and fontScheme.
            LaCh();
        }
        public byte GetDisplayMode()
        {
            return displayMode;
        }
        public void SetDisplayMode(byte val)
        {
            displayMode = val;
        }
        private void LaCh()
        {
            // The resource manager must load first, because LoadNameTables, and later Nyuko and
            // ExXgToW, read names through it. fontScheme supplies the font families and sizes in
            // FqWSe and ExXgToW, while colours come from the static GlobalState.FontScheme.
            languageResources = GlobalState.SetLanguageByIndex(libraType);
            fontScheme = GlobalState.BuildControlFontScheme();
            LoadNameTables();
        }
        public DallaRa.DtType GetDateType()
        {
            return currentDate;
        }
        public void SetDateType(DtType val)
        {
            currentDate = val;
        }
        private void Nyuko()
        {//入力関連文言呼び出し
            // Divisors offered after 1..12 in chartBox. Index i stands for divisor i+1 when i is
            // below 12 and for FDg[i-12] otherwise, so index 12 means 16 and index 19 means 60.
            ushort[] FDg={16,20,24,27,30,40,45,60};       
            string[] TOpt;
            // Order of the nine names in signBox, signPartBox and rasiSubBox: item i shows
            // PPlNm[PlOrd[i]]. The calculations work only with i, the position in this list.
            ushort[] PlOrd={9,6,1,2,3,8,5,7,4};
            string[] TOptNm = new string[10];
            TOptNm = GlobalState.ExpandTemplateSegments(languageResources.GetString("tOptionNm"), ref languageResources);
            secondLabel.Content = TOptNm[9];
            // With package type 8, the first and third labels change wording for representation
            // types 5, 2 and 3. Every other case uses entries 0 and 1 of tOptionNm.
            if (DallaRa.GlobalFunction.gPackageType == 8 && representationType == 5) firstLabel.Content = TOptNm[4]; else firstLabel.Content = TOptNm[0];
            if (DallaRa.GlobalFunction.gPackageType == 8 && representationType == 2) thirdLabel.Content = TOptNm[5]; else if (DallaRa.GlobalFunction.gPackageType == 8 && representationType == 3) thirdLabel.Content = TOptNm[6]; else thirdLabel.Content = TOptNm[1];
            fourthLabel.Content = TOptNm[2];
            fifthLabel.Content = TOptNm[3];
            applyButton.Content = TOptNm[8];
            applyButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            applyButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            // Handlers are muted while the lists are cleared and refilled, because Clear and the
            // chartBox.SelectedIndex assignment below raise SelectionChanged.
            quadrantActive = dayActive = monthActive = partActive = pakshaActive = tithiActive = signActive = signPartActive = nakshatraActive = padaActive = rasiActive = chartActive = degreeSubActive = longitudeSignActive = minuteActive = secondActive = thirdActive = yearActive = rasiSubActive = false;
            signBox.Items.Clear(); signPartBox.Items.Clear(); nakshatraBox.Items.Clear(); padaBox.Items.Clear(); rasiBox.Items.Clear(); chartBox.Items.Clear();
            degreeSubBox.Items.Clear(); longitudeSignBox.Items.Clear(); minuteBox.Items.Clear(); secondBox.Items.Clear(); thirdBox.Items.Clear(); yearBox.Items.Clear();
            // Items run from "1" to "249", so the selected index is the year number minus one. 249
            // is three groups of 83, which matches the year branch of RecalculateFromSelection and
            // the year index built in ExCgToD.
            for (int i = 1; i < 250; i++) yearBox.Items.Add(i.ToString());
            if (representationType == 5)
            {
                // Only representation type 5 rebuilds these three boxes. ExCgToD refills
                // quadrantBox and partBox each time it writes the position back, because partBox's
                // length depends on the selected entry.
                rasiSubBox.Items.Clear(); dayBox.Items.Clear(); monthBox.Items.Clear();
                for (int i = 0; i < 9; i++) rasiSubBox.Items.Add(PPlNm[PlOrd[i]]);
                for (int i = 0; i < 12; i++) monthBox.Items.Add(i.ToString());
                for (int i = 0; i < 31; i++) dayBox.Items.Add(i.ToString());
            }
            for (int i = 0; i < 9; i++) { signBox.Items.Add(PPlNm[PlOrd[i]]); signPartBox.Items.Add(PPlNm[PlOrd[i]]); }
            // Both name lists have 27 items of 40/3 degrees each, so an index maps to posEt the
            // same way whichever names are shown.
            for (int i = 0; i < 27; i++) { if (representationType == 3) nakshatraBox.Items.Add(TYNm[i]); else nakshatraBox.Items.Add(TNNm[i]); }
            for (int i = 1; i < 5; i++) padaBox.Items.Add(i.ToString());
            for (int i = 0; i < 12; i++) { rasiBox.Items.Add(TRNm[i]); longitudeSignBox.Items.Add(TRNm[i]); }
            // By the formula in RecalculateFromSelection, longitudeSignBox holds the 30-degree
            // sign (0–11) and minuteBox the whole degree within it (0–29). secondBox holds the
            // arc-minute and thirdBox the arc-second, 0–59 each.
            for (int i = 0; i < 30; i++) minuteBox.Items.Add(i.ToString());
            for (int i = 0; i < 60; i++) { secondBox.Items.Add(i.ToString()); thirdBox.Items.Add(i.ToString()); }
            // Twelve items for divisors 1 to 12 come first, then eight for FDg, twenty in all.
            // Each is the first template segment followed by the number. chartBox_SelectionChanged
            // reads the number from the second character on, so that segment must be exactly one
            // character long.
            for (int i = 1; i <= 12; i++)
            {
                TOpt = GlobalState.ExpandTemplateSegments(languageResources.GetString("tSaptavarga&ShodashvargaTable"), ref languageResources);
                string opt = TOpt[0] + i.ToString();
                chartBox.Items.Add(opt);
            }
            for (int i = 0; i < 8;i++ )
            {
                TOpt = GlobalState.ExpandTemplateSegments(languageResources.GetString("tSaptavarga&ShodashvargaTable"), ref languageResources);
                string opt = TOpt[0] + FDg[i].ToString();
                chartBox.Items.Add(opt);
            }
            // Index 8, divisor 9, is preselected while chartActive is still off, so no
            // recalculation runs yet.
            chartBox.SelectedIndex = 8;
            // Nine items fit the preselected divisor 9. chartBox_SelectionChanged rebuilds this
            // list whenever the divisor changes.
            for (int i = 1; i < 10; i++) degreeSubBox.Items.Add(i.ToString());
            if (representationType == 2)
            {
                // Two paksha names and tithi numbers 1 to 15. Tithi index i covers 12 degrees
                // within a 180-degree half.
                tithiBox.Items.Clear(); pakshaBox.Items.Clear();
                for (int i = 0; i < 2; i++) pakshaBox.Items.Add(TPNm[i]);
                for (int i = 1; i <= 15; i++) tithiBox.Items.Add(i.ToString());
            }
            quadrantActive = dayActive = monthActive = partActive = pakshaActive = tithiActive = signActive = signPartActive = nakshatraActive = padaActive = rasiActive = chartActive = degreeSubActive = longitudeSignActive = minuteActive = secondActive = thirdActive = yearActive = rasiSubActive = true;
            // Fonts are applied first, then colours. Both read the schemes loaded by LaCh.
            FqWSe();
            FCh();
        }
        /// <summary>
        /// One colour pair goes to the result text blocks and the boxes, another to the labels and
        /// a third to the apply button. All come from the static GlobalState.FontScheme.
        /// </summary>
        private void FCh()
        {
            this.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            sunSignText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            dateText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            sunDegreeText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            monDegreeText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            monSignText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            timeText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            sunSignText.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            dateText.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            sunDegreeText.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            monDegreeText.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            monSignText.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            timeText.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            fifthLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            secondLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            thirdLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            firstLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            fourthLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            fifthLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            secondLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            thirdLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            firstLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            fourthLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            longitudeSignBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            minuteBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            secondBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            thirdBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            yearBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            signBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            signPartBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            nakshatraBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            padaBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            pakshaBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            rasiBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            chartBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            degreeSubBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            tithiBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            quadrantBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            dayBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            monthBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            rasiSubBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            partBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            longitudeSignBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            minuteBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            secondBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            thirdBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            yearBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            signBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            signPartBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            nakshatraBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            padaBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            pakshaBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            rasiBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            chartBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            degreeSubBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            tithiBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            quadrantBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            dayBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            monthBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            rasiSubBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            partBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            applyButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            applyButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
        }
        /// <summary>
        /// Text names use family 23 and pure numbers family 25. The labels and the button use their
        /// own families and sizes.
        /// </summary>
        private void FqWSe()
        {//フォント制御
            sunSignText.FontFamily = fontScheme.TextFamily23;
            dateText.FontFamily = fontScheme.TextFamily23;
            secondLabel.FontFamily = fontScheme.TextFamily23;
            sunDegreeText.FontFamily = fontScheme.TextFamily23;
            monDegreeText.FontFamily = fontScheme.TextFamily23;
            monSignText.FontFamily = fontScheme.TextFamily23;
            timeText.FontFamily = fontScheme.TextFamily23;
            longitudeSignBox.FontFamily = fontScheme.TextFamily23;
            minuteBox.FontFamily = fontScheme.TextFamily25;
            secondBox.FontFamily = fontScheme.TextFamily25;
            thirdBox.FontFamily = fontScheme.TextFamily25;
            yearBox.FontFamily = fontScheme.TextFamily25;
            signBox.FontFamily = fontScheme.TextFamily23;
            signPartBox.FontFamily = fontScheme.TextFamily23;
            nakshatraBox.FontFamily = fontScheme.TextFamily23;
            padaBox.FontFamily = fontScheme.TextFamily25;
            pakshaBox.FontFamily = fontScheme.TextFamily23;
            rasiBox.FontFamily = fontScheme.TextFamily23;
            chartBox.FontFamily = fontScheme.TextFamily23;
            degreeSubBox.FontFamily = fontScheme.TextFamily25;
            tithiBox.FontFamily = fontScheme.TextFamily25;
            quadrantBox.FontFamily = fontScheme.TextFamily25;
            dayBox.FontFamily = fontScheme.TextFamily25;
            monthBox.FontFamily = fontScheme.TextFamily25;
            rasiSubBox.FontFamily = fontScheme.TextFamily23;
            partBox.FontFamily = fontScheme.TextFamily25;
            fifthLabel.FontFamily = fontScheme.TextFamily03;
            thirdLabel.FontFamily = fontScheme.TextFamily03;
            firstLabel.FontFamily = fontScheme.TextFamily03;
            fourthLabel.FontFamily = fontScheme.TextFamily03;
            applyButton.FontFamily = fontScheme.TextFamily15;
            sunSignText.FontSize = fontScheme.TextSize23;
            dateText.FontSize = fontScheme.TextSize23;
            secondLabel.FontSize = fontScheme.TextSize23;
            sunDegreeText.FontSize = fontScheme.TextSize23;
            monDegreeText.FontSize = fontScheme.TextSize23;
            monSignText.FontSize = fontScheme.TextSize23;
            timeText.FontSize = fontScheme.TextSize23;
            longitudeSignBox.FontSize = fontScheme.TextSize23;
            minuteBox.FontSize = fontScheme.TextSize23;
            secondBox.FontSize = fontScheme.TextSize23;
            thirdBox.FontSize = fontScheme.TextSize23;
            yearBox.FontSize = fontScheme.TextSize23;
            signBox.FontSize = fontScheme.TextSize23;
            signPartBox.FontSize = fontScheme.TextSize23;
            nakshatraBox.FontSize = fontScheme.TextSize23;
            padaBox.FontSize = fontScheme.TextSize23;
            pakshaBox.FontSize = fontScheme.TextSize23;
            rasiBox.FontSize = fontScheme.TextSize23;
            chartBox.FontSize = fontScheme.TextSize23;
            degreeSubBox.FontSize = fontScheme.TextSize23;
            tithiBox.FontSize = fontScheme.TextSize23;
            quadrantBox.FontSize = fontScheme.TextSize23;
            dayBox.FontSize = fontScheme.TextSize23;
            monthBox.FontSize = fontScheme.TextSize23;
            rasiSubBox.FontSize = fontScheme.TextSize23;
            partBox.FontSize = fontScheme.TextSize23;
            fifthLabel.FontSize = fontScheme.TextSize21;
            thirdLabel.FontSize = fontScheme.TextSize21;
            firstLabel.FontSize = fontScheme.TextSize21;
            fourthLabel.FontSize = fontScheme.TextSize21;
            applyButton.FontSize = fontScheme.TextSize15;
        }
        /// <summary>
        /// Each box group is shown either for package type 8 with certain representation types or
        /// for package type 6 with kalanaType 12. The sign, degree, minute and second boxes are
        /// always shown. Package 8 with type 2 adds only the paksha and tithi boxes; type 3 shows
        /// nakshatraBox with AstroYogaNm names but hides padaBox. The method ends by refilling and
        /// recomputing, so languageResources and fontScheme must already be set.
        /// </summary>
        internal void UpdateVisibility()
        {
            if ((DallaRa.GlobalFunction.gPackageType == 8 && (representationType <= 1 || representationType == 4)) || (DallaRa.GlobalFunction.gPackageType == 6 && kalanaType == 12))
            {
                secondLabel.Visibility = Visibility.Visible;
                yearBox.Visibility = Visibility.Visible;
            }
            else
            {
                secondLabel.Visibility = Visibility.Hidden;
                yearBox.Visibility = Visibility.Hidden;
            }
            if ((DallaRa.GlobalFunction.gPackageType == 8 && (representationType <= 1 || representationType >= 4)) || (DallaRa.GlobalFunction.gPackageType == 6 && kalanaType == 12))
            {
                firstLabel.Visibility = Visibility.Visible;
                fourthLabel.Visibility = Visibility.Visible;
            }
            else
            {
                firstLabel.Visibility = Visibility.Hidden;
                fourthLabel.Visibility = Visibility.Hidden;
            }
            thirdLabel.Visibility = Visibility.Visible;
            fifthLabel.Visibility = Visibility.Visible;
            // The quadrant, sub-entry, part, month and day boxes depend on representationType 5
            // alone, with no package test.
            if (representationType == 5)
            {
                quadrantBox.Visibility = Visibility.Visible;
                rasiSubBox.Visibility = Visibility.Visible;
                partBox.Visibility = Visibility.Visible;
                monthBox.Visibility = Visibility.Visible;
                dayBox.Visibility = Visibility.Visible;
            }else{
                quadrantBox.Visibility = Visibility.Hidden;
                rasiSubBox.Visibility = Visibility.Hidden;
                partBox.Visibility = Visibility.Hidden;
                monthBox.Visibility = Visibility.Hidden;
                dayBox.Visibility = Visibility.Hidden;
            }
            if ((DallaRa.GlobalFunction.gPackageType == 8 && (representationType == 0 || representationType == 1 || representationType == 3 || representationType == 4 || representationType == 5)) || (DallaRa.GlobalFunction.gPackageType == 6 && kalanaType == 12))
            {
                nakshatraBox.Visibility = Visibility.Visible;
                // padaBox shows for package 6, and for package 8 except type 3. In type 3 the
                // nakshatra box lists yoga names and RecalculateFromSelection forces the pada to
                // 0.
                if ((DallaRa.GlobalFunction.gPackageType == 8 && representationType != 3) || DallaRa.GlobalFunction.gPackageType == 6)
                {
                    padaBox.Visibility = Visibility.Visible;                   
                }else{
                    padaBox.Visibility = Visibility.Hidden;                   
                }
            }
            else
            {
                nakshatraBox.Visibility = Visibility.Hidden;
                padaBox.Visibility = Visibility.Hidden;                
            }
            if ((DallaRa.GlobalFunction.gPackageType == 8 && (representationType == 0 || representationType == 1 || representationType == 4)) || (DallaRa.GlobalFunction.gPackageType == 6 && kalanaType == 12))
            {
                signBox.Visibility = Visibility.Visible;
                signPartBox.Visibility = Visibility.Visible;
            }
            else
            {
                signBox.Visibility = Visibility.Hidden;
                signPartBox.Visibility = Visibility.Hidden;
            }
            if ((DallaRa.GlobalFunction.gPackageType == 8 && (representationType == 0 || representationType == 1 || representationType == 4 || representationType == 5)) || (DallaRa.GlobalFunction.gPackageType == 6 && kalanaType == 12))
            {
                rasiBox.Visibility = Visibility.Visible;
                chartBox.Visibility = Visibility.Visible;
                degreeSubBox.Visibility = Visibility.Visible;
            }
            else
            {
                rasiBox.Visibility = Visibility.Hidden;
                chartBox.Visibility = Visibility.Hidden;
                degreeSubBox.Visibility = Visibility.Hidden;
            }
            longitudeSignBox.Visibility = Visibility.Visible;
            minuteBox.Visibility = Visibility.Visible;
            secondBox.Visibility = Visibility.Visible;
            thirdBox.Visibility = Visibility.Visible;
            if (representationType == 2 && DallaRa.GlobalFunction.gPackageType == 8)
            {
                pakshaBox.Visibility = Visibility.Visible;
                tithiBox.Visibility = Visibility.Visible;
            }else{
                pakshaBox.Visibility = Visibility.Hidden;
                tithiBox.Visibility = Visibility.Hidden;
            }
            // Nyuko must run before KKS. It fills the lists whose selections ExCgToD sets and
            // whose item counts the step checks read.
            Nyuko();
            KKS();
        }
        /// <summary>
        /// Chooses the starting posEt from the three stored degrees. Types 0 and 5 take index 2 and
        /// type 1 takes index 1. Type 2 takes index 2 minus index 1 minus one degree in package 8,
        /// and index 0 in package 6. Type 3 takes the sum of indices 2 and 1, and type 4 takes
        /// index 0. With no match, posEt keeps its previous value. The recalculation then runs with
        /// the current changeKind, which is 0 after SetChartType, so the boxes are written without
        /// a search.
        /// </summary>
        private void KKS()
        {
            if (representationType == 0 || representationType == 5) posEt = loadfile.PlanetDegree[2];
            else if (representationType == 1) posEt = loadfile.PlanetDegree[1];
            else if (DallaRa.GlobalFunction.gPackageType == 8 && representationType == 2) posEt = loadfile.PlanetDegree[2] - loadfile.PlanetDegree[1] - 1;
            else if (DallaRa.GlobalFunction.gPackageType == 6 && representationType == 2) posEt = loadfile.PlanetDegree[0];
            else if (representationType == 3) posEt = loadfile.PlanetDegree[2] + loadfile.PlanetDegree[1];
            else if (representationType == 4) posEt = loadfile.PlanetDegree[0];
            // Pnch receives the same indices: 0 as AscDeg, 1 as SunDeg and 2 as MonDeg.
            Pnch.AscDeg = loadfile.PlanetDegree[0];
            Pnch.SunDeg = loadfile.PlanetDegree[1];
            Pnch.MonDeg = loadfile.PlanetDegree[2];
            dayNumber = loadfile.DayNum;
            RecalculateFromSelection();
        }
        /// <summary>
        /// Each branch reads the current selections, applies stepOffset and boundaryStep to the box
        /// named by changeKind and turns the result into posEt. A boundary jump to an item already
        /// selected returns early: the finally block still clears the step fields, but ExCgToD and
        /// ExXgToW are skipped, so the display stays as it was. Codes outside every branch, such as
        /// 0, leave posEt unchanged before the write-back and search.
        /// </summary>
        internal void RecalculateFromSelection()
        {
            ushort[] FDg = { 16, 20, 24, 27, 30, 40, 45, 60 };
            // Nine weights, one per position of the nine-item lists, summing to 120. Dividing a
            // running sum by 9 turns it into degrees within one 40/3-degree span, since 120 / 9 =
            // 40/3. The weights also set how many items partBox gets.
            ushort[] DGt = { 7, 20, 6, 10, 7, 18, 16, 19, 17 };
            double deg, mSt, sec, sed, d, s, m, sk, yr;
            // Saved before any change. The chart branch restores it, and ExXgToW compares against
            // it to choose the search direction.
            gaulTE = posEt;
            try
            {
            if (changeKind > 0 && changeKind < 5)
            {
                // The value starts from all four current indices; only the box named by changeKind
                // is stepped.
                deg = longitudeSignBox.SelectedIndex;
                mSt = minuteBox.SelectedIndex;
                sec = secondBox.SelectedIndex;
                sed = thirdBox.SelectedIndex;
                if (changeKind == 1)
                {
                    // A step may leave the index range. Sign 0 with degree 10, stepped by -1,
                    // gives deg -1 and posEt -20, which the final wrap by 360 turns into 340: sign
                    // 11, degree 10.
                    deg += stepOffset;
                    // The boundary test reads the box's own index and item count, so it holds for
                    // a list of any length.
                    if (boundaryStep == -1)
                    {
                        if (longitudeSignBox.SelectedIndex == 0) return;
                        else deg = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (longitudeSignBox.SelectedIndex == (longitudeSignBox.Items.Count - 1)) return;
                        else deg = longitudeSignBox.Items.Count - 1;
                    }
                }
                else if (changeKind == 2)
                {
                    mSt += stepOffset;
                    if (boundaryStep == -1)
                    {
                        if (minuteBox.SelectedIndex == 0) return;
                        else mSt = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (minuteBox.SelectedIndex == (minuteBox.Items.Count - 1)) return;
                        else mSt = minuteBox.Items.Count - 1;
                    }

                }
                else if (changeKind == 3)
                {
                    sec += stepOffset;
                    if (boundaryStep == -1)
                    {
                        if (secondBox.SelectedIndex == 0) return;
                        else sec = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (secondBox.SelectedIndex == (secondBox.Items.Count - 1)) return;
                        else sec = secondBox.Items.Count - 1;
                    }

                }
                else if (changeKind == 4)
                {
                    sed += stepOffset;
                    if (boundaryStep == -1)
                    {
                        if (thirdBox.SelectedIndex == 0) return;
                        else sed = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (thirdBox.SelectedIndex == (thirdBox.Items.Count - 1)) return;
                        else sed = thirdBox.Items.Count - 1;
                    }
                }
                // Out-of-range steps carry through this sum: degree 29 plus 1 gives 30, the same
                // as the next sign at degree 0. For example, sign 3, degree 15, minute 30 and
                // second 0 give 90 + 15 + 0.5 = 105.5.
                posEt = deg * 30 + mSt + (sec / 60.0) + (sed / 3600.0);
            }
            else if (changeKind > 4 && changeKind < 8)
            {
                deg = rasiBox.SelectedIndex;
                d = chartBox.SelectedIndex;
                // No chart selection counts as index 8, divisor 9, the index Nyuko preselects.
                if (d < 0) d = 8;
                m = degreeSubBox.SelectedIndex;
                if (changeKind == 5)
                {
                    deg += stepOffset;
                    if (boundaryStep == -1)
                    {
                        if (rasiBox.SelectedIndex == 0) return;
                        else deg = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (rasiBox.SelectedIndex == (rasiBox.Items.Count - 1)) return;
                        else deg = rasiBox.Items.Count - 1;
                    }
                }
                else if (changeKind == 6)
                {
                    // The chart index wraps over the twenty items, so stepping back from 0 gives
                    // 19. The new index is written with chartActive off, so
                    // chartBox_SelectionChanged does not run for it.
                    d = (int)(d + stepOffset) % 20;
                    if (d < 0) d += 20;
                    if (boundaryStep == -1)
                    {
                        if (chartBox.SelectedIndex == 0) return;
                        else d = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (chartBox.SelectedIndex == (chartBox.Items.Count - 1)) return;
                        else d = chartBox.Items.Count - 1;
                    }
                    chartActive = false;
                    chartBox.SelectedIndex = (int)d;
                    chartActive = true;
                }
                else
                {
                    m += stepOffset;
                    if (boundaryStep == -1)
                    {
                        if (degreeSubBox.SelectedIndex == 0) return;
                        else m = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (degreeSubBox.SelectedIndex == (degreeSubBox.Items.Count - 1)) return;
                        else m = degreeSubBox.Items.Count - 1;
                    }
                }
                // Divisor for the chart index: index 8 gives 9, and index 13 gives FDg[1] = 20.
                // Each part spans 30 / divisor degrees, so sign 2, index 8, part 4 gives 60 + 4 ×
                // 30/9 ≈ 73.33.
                if (d < 12)
                    s = d + 1;
                else
                    s = FDg[(int)(d - 12)];
                s = 30.0 / s;
                posEt = deg * 30 + m * s;
                // A divisor change keeps the target where it was; ExCgToD then reselects the part
                // that contains it under the new divisor.
                if (changeKind == 6) posEt = gaulTE;
            }
            else if (changeKind == 8 || changeKind == 9)
            {
                deg = nakshatraBox.SelectedIndex;
                d = padaBox.SelectedIndex;
                if (changeKind == 8)
                {
                    deg += stepOffset;
                    if (boundaryStep == -1)
                    {
                        if (nakshatraBox.SelectedIndex == 0) return;
                        else deg = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (nakshatraBox.SelectedIndex == (nakshatraBox.Items.Count - 1)) return;
                        else deg = nakshatraBox.Items.Count - 1;
                    }
                }
                else
                {
                    d += stepOffset;
                    if (boundaryStep == -1)
                    {
                        if (padaBox.SelectedIndex == 0) return;
                        else d = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (padaBox.SelectedIndex == (padaBox.Items.Count - 1)) return;
                        else d = padaBox.Items.Count - 1;
                    }
                }
                // Each nakshatra spans 40/3 degrees and each pada 10/3. Nakshatra 5 with pada 2
                // gives 66.67 + 6.67 = 73.33. Type 3 ignores the pada, so the same selection gives
                // 66.67 there.
                if (representationType == 3) d = 0;
                posEt = deg * 40.0 / 3 + d * 10.0 / 3;
            }
            else if (changeKind == 10 || changeKind == 11)
            {
                deg = signBox.SelectedIndex;
                d = signPartBox.SelectedIndex;
                if (changeKind == 10)
                {
                    deg += stepOffset;
                    if (boundaryStep == -1)
                    {
                        if (signBox.SelectedIndex == 0) return;
                        else deg = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (signBox.SelectedIndex == (signBox.Items.Count - 1)) return;
                        else deg = signBox.Items.Count - 1;
                    }
                }
                else
                {
                    d += stepOffset;
                    if (boundaryStep == -1)
                    {
                        if (signPartBox.SelectedIndex == 0) return;
                        else d = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (signPartBox.SelectedIndex == (signPartBox.Items.Count - 1)) return;
                        else d = signPartBox.Items.Count - 1;
                    }
                    // Wraps the sub-entry into 0..8 after a step. deg is wrapped into fd just
                    // below, but deg itself may be -1 or 9, which moves posEt into the
                    // neighbouring span.
                    d = (int)(d + 9.0) % 9;
                }
                m = 0;
                var fd = (int)(deg + 9.0) % 9;
                // Stepping back from the first sub-entry of an entry leaves d one before fd. For
                // example, entry 2 at sub-entry 2 stepped -1 gives d 1, so deg, fd and d drop to
                // 1, 1 and 0. The sum below then covers DGt[1..8] = 113, which is the last
                // sub-entry of entry 1.
                if (stepOffset == -1 && changeKind == 11 && (int)(fd - d + 9.0) % 9 == 1)
                {
                    deg--;
                    fd = (int)(fd + 8.0) % 9;
                    d = (int)(d + 8.0) % 9;
                }
                // Stepping forward past the last sub-entry makes d equal fd. Both then move on and
                // deg rises, so the loop adds nothing and the result is offset 0, the first
                // sub-entry of the next entry.
                if (stepOffset == 1 && changeKind == 11 && fd == d)
                {
                    deg++;
                    fd = (int)(fd + 1.0) % 9;
                    d = (int)(d + 1.0) % 9;
                }
                // The offset is the sum of the weights from the entry's own position up to, but
                // not including, the chosen sub-entry. For example, with posEt 200, signBox 2 and
                // signPart 4: DGt[2] + DGt[3] = 16, and 16 / 9 ≈ 1.78, so posEt = 120 + 26.67 +
                // 1.78 ≈ 148.44.
                while (fd != d)
                {
                    m += DGt[fd];
                    fd = (int)(fd + 1.0) % 9;
                }
                d = m / 9.0;
                posEt = System.Math.Floor(posEt / 120.0) * 120.0 + deg * 40.0 / 3 + d;        //同一ナクシャトラ内での微妙な差を解消
            }
            else if (changeKind > 11 && changeKind < 17)
            {
                // The quadrant picks a 120-degree third, and rasiSub picks one of its nine 40/3
                // spans. Part, month and day measure elapsed units within that span's weight
                // DGt[d]. The position counts down from the end of the span as the elapsed amount
                // grows.
                deg = quadrantBox.SelectedIndex;
                d = rasiSubBox.SelectedIndex;
                m = partBox.SelectedIndex;
                sk = monthBox.SelectedIndex;
                sed = dayBox.SelectedIndex;
                if (changeKind == 12)
                {
                    // Quadrant steps wrap within the three thirds.
                    deg = CalculationHelpers.FloorRemainder(deg + stepOffset, 3);
                    if (boundaryStep == -1)
                    {
                        if (quadrantBox.SelectedIndex == 0) return;
                        else deg = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (quadrantBox.SelectedIndex == (quadrantBox.Items.Count - 1)) return;
                        else deg = quadrantBox.Items.Count - 1;
                    }
                }
                else if (changeKind == 13)
                {
                    // Sub-entry steps wrap within the nine positions.
                    d = CalculationHelpers.FloorRemainder(d + stepOffset, 9);
                    if (boundaryStep == -1)
                    {
                        if (rasiSubBox.SelectedIndex == 0) return;
                        else d = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (rasiSubBox.SelectedIndex == (rasiSubBox.Items.Count - 1)) return;
                        else d = rasiSubBox.Items.Count - 1;
                    }
                    // A new entry can have fewer parts than the current one, so the part is
                    // clamped to that entry's last part.
                    if (m >= DGt[(int)d]) m = DGt[(int)d] - 1;
                }
                else if (changeKind == 14)
                {
                    // Part steps wrap within the entry's weight, so part 0 stepped -1 gives DGt[d]
                    // - 1.
                    m = CalculationHelpers.FloorRemainder(m + stepOffset, DGt[(int)d]);
                    if (boundaryStep == -1)
                    {
                        if (partBox.SelectedIndex == 0) return;
                        else m = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (partBox.SelectedIndex == (partBox.Items.Count - 1)) return;
                        else m = partBox.Items.Count - 1;
                    }
                }
                else if (changeKind == 15)
                {
                    // Month and day steps are not wrapped; the formula carries them instead. Month
                    // 11 stepped +1 counts 12/12, one full unit, the same as the next part at
                    // month 0.
                    sk += stepOffset;
                    if (boundaryStep == -1)
                    {
                        if (monthBox.SelectedIndex == 0) return;
                        else sk = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (monthBox.SelectedIndex == (monthBox.Items.Count - 1)) return;
                        else sk = monthBox.Items.Count - 1;
                    }
                }
                else
                {
                    sed += stepOffset;
                    if (boundaryStep == -1)
                    {
                        if (dayBox.SelectedIndex == 0) return;
                        else sed = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (dayBox.SelectedIndex == (dayBox.Items.Count - 1)) return;
                        else sed = dayBox.Items.Count - 1;
                    }
                }
                double day = DGt[(int)d];
                // Elapsed units are parts plus months/12 plus days/365.25, with 0.01 added to the
                // day. For example, d 1 (weight 20), part 5, month 6, day 0 give about 5.5 elapsed
                // units, so diff = (14.5 / 20) × 40/3 ≈ 9.67. With quadrant 0, posEt = 13.33 +
                // 9.67 = 23.0.
                double diff = ((day -(m + sk / 12.0 + (sed + 0.01) / 365.25)) / day) * 40.0 / 3;
                posEt = deg * 120 + d * 40.0 / 3 + diff;
            }
            else if (changeKind > 16 && changeKind < 22)
            {
                deg = 0;
                d = 0;
                m = 0;
                yr = pakshaBox.SelectedIndex;
                sk = tithiBox.SelectedIndex;
                if (changeKind == 17)
                {
                    deg = deg + stepOffset;
                }
                else if (changeKind == 18)
                {
                    if (stepOffset == 1)
                    {
                        if (d == 11 && yr == 0 || d == 0 && yr == 1) deg++;
                    }
                    else if (stepOffset == -1)
                    {
                        if (d == 0 && yr == 0 || d == 1 && yr == 1) deg--;
                    }
                    d = d + stepOffset;
                }
                else if (changeKind == 20)
                {
                    yr = yr + stepOffset;
                    if (boundaryStep == -1)
                    {
                        if (pakshaBox.SelectedIndex == 0) return;
                        else yr = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (pakshaBox.SelectedIndex == (pakshaBox.Items.Count - 1)) return;
                        else yr = pakshaBox.Items.Count - 1;
                    }
                }
                else
                {
                    sk = sk + stepOffset;
                    if (boundaryStep == -1)
                    {
                        if (tithiBox.SelectedIndex == 0) return;
                        else sk = 0;
                    }
                    else if (boundaryStep == 1)
                    {
                        if (tithiBox.SelectedIndex == (tithiBox.Items.Count - 1)) return;
                        else sk = tithiBox.Items.Count - 1;
                    }
                }
                d = (int)(d + 12.0) % 12;
                yr = (int)(yr + 2.0) % 2;
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = loadfile;
                // The target is the end of the chosen tithi less 0.000002 degrees, so it stays
                // inside that tithi even after the 0.0000001 added below. For example, paksha 1
                // with tithi index 4 gives 5 × 12 + 180 − 0.000002 = 239.999998, which ExCgToD
                // reads back as tithi 4.
                posEt = (sk + 1) * 12.0 + yr * 180 - 0.000002;
            }
            else if (changeKind == 22)
            {
                deg = yearBox.SelectedIndex;
                deg = deg + stepOffset;
                if (boundaryStep == -1)
                {
                    if (yearBox.SelectedIndex == 0) return;
                    else deg = 0;
                }
                else if (boundaryStep == 1)
                {
                    if (yearBox.SelectedIndex == (yearBox.Items.Count - 1)) return;
                    else deg = yearBox.Items.Count - 1;
                }
                // The 249 year indices form three groups of 83, and each group adds 120 degrees
                // through m. Within a group, indices 22 and 62 map to fixed offsets 30 and 90. The
                // other 81 indices are renumbered to skip those two and split into nine entries of
                // nine sub-entries.
                deg = CalculationHelpers.FloorRemainder(deg, 249);
                m = (int)(deg / 83);
                deg = (int)deg % 83;
                if (deg == 22) posEt = 30;
                else if (deg == 62) posEt = 90;
                else
                {
                    if (deg > 21) deg--;
                    if (deg > 61) deg--;
                    d = (int)deg % 9;
                    yr = (int)(deg / 9.0);
                    deg = 0;
                    // The offset sums the first d weights starting at position yr and divides by
                    // 9. For example, year index 30 falls in group 0 and is renumbered 29, giving
                    // entry 3 and sub-entry 2. The offset is (10 + 7) / 9 ≈ 1.89, so posEt = 40 +
                    // 1.89 ≈ 41.89.
                    for (int i = 0; i < d; i++)
                        deg += DGt[(int)(yr + i) % 9];
                    posEt = yr * 40.0 / 3 + deg / 9;
                }
                posEt += m * 120;
            }
            // The tiny addition keeps values rounded just below a boundary, such as 17/9 × 9, in
            // the intended slot when ExCgToD floors them. The sum is then wrapped by 360.
            posEt = CalculationHelpers.FloorRemainder(posEt + 0.0000001, 360);
            ExCgToD();
            ExXgToW();
            }
            finally
            {
                // Runs after every call, early returns included, so a step set by a caller affects
                // only one recalculation.
                stepOffset = pageOffset = boundaryStep = searchDirection = 0;
            }
        }
        /// <summary>
        /// Computes each box's index from posEt alone and sets it with that box's flag cleared. For
        /// example, 105.5 gives sign 3, degree 15, minute 30 and second 0. With divisor 9 the part
        /// is floor(15.5 / 3.33) = 4. The nakshatra is floor(105.5 × 3/40) = 7, with remainder
        /// 12.17, so the pada is 3 and signBox is 7 mod 9 = 7.
        /// </summary>
        void ExCgToD()
        {
            ushort[] FDg = { 16, 20, 24, 27, 30, 40, 45, 60 };
            ushort[] DGt = { 7, 20, 6, 10, 7, 18, 16, 19, 17 };
            int pl, rs, sc, yr;
            double sd, cmd, fd;
            pl = (int)System.Math.Floor(posEt / 30);
            sd = posEt - (pl * 30);
            rs = (int)System.Math.Floor(sd);
            cmd = (sd - rs) * 60;
            sc = (int)System.Math.Floor(cmd);
            yr = (int)System.Math.Floor((cmd - sc) * 60);
            longitudeSignActive = false;
            longitudeSignBox.SelectedIndex = pl;
            longitudeSignActive = true;
            minuteActive = false;
            minuteBox.SelectedIndex = rs;
            minuteActive = true;
            secondActive = false;
            secondBox.SelectedIndex = sc;
            secondActive = true;
            thirdActive = false;
            thirdBox.SelectedIndex = yr;
            thirdActive = true;
            rasiActive = false;
            rasiBox.SelectedIndex = pl;
            rasiActive = true;
            // chartBox is left unchanged here; its index supplies the divisor that splits the
            // degree within the sign.
            rs = chartBox.SelectedIndex;
            if (rs < 12) rs++;
            else rs = FDg[rs - 12];
            sc = (int)System.Math.Floor(sd / (30.0 / rs));
            degreeSubActive = false;
            degreeSubBox.SelectedIndex = sc;
            degreeSubActive = true;
            pl = (int)System.Math.Floor(posEt * 3 / 40);
            sd = CalculationHelpers.FloorRemainder(posEt, 40.0 / 3);
            rs = (int)System.Math.Floor(sd * 3 / 10);
            nakshatraActive = false;
            nakshatraBox.SelectedIndex = pl;
            nakshatraActive = true;
            padaActive = false;
            padaBox.SelectedIndex = rs;
            padaActive = true;
            sc = pl % 9;
            signActive = false;
            signBox.SelectedIndex = sc;
            signActive = true;
            yr = sc;
            // fd is the remainder in weight units, nine per degree. The loop subtracts weights
            // from the entry's own position onward until the rest is smaller than the next weight,
            // which leaves sc at the sub-entry that contains the point.
            fd = sd * 9;
            while (fd >= DGt[sc])
            {
                fd -= DGt[sc];
                sc = (sc + 1) % 9;
            }
            signPartActive = false;
            signPartBox.SelectedIndex = sc;
            signPartActive = true;
            pl = (int)System.Math.Floor(posEt / 120);
            rs = (int)CalculationHelpers.FloorRemainder(posEt, 120);
            // Inverse of the year branch: entry × 9, plus the sub-entries past the entry, plus one
            // past offset 30 and two past offset 90 within the 120-degree group, plus 83 per
            // group. For example, posEt 41.89 gives entry 3 and sub-entry 5, so 27 + 2 = 29.
            // Adding 1 because 41 ≥ 30 and 1 to count from one gives year 31, at index 30.
            yr = yr * 9 + (sc + 9 - yr) % 9;
            if (rs >= 90) yr += 2;
            else if (rs >= 30) yr++;
            yr += (pl * 83) + 1;
            yearActive = false;
            yearBox.SelectedIndex = yr - 1;
            yearActive = true;
            if (representationType == 2)
            {
                if (posEt >= 180) pl = 1; else pl = 0;
                pakshaActive = false;
                pakshaBox.SelectedIndex = pl;
                pakshaActive = true;
                // The half of the circle from 180 degrees on is paksha 1. The tithi is the
                // 12-degree slot within that half.
                rs = (int)System.Math.Floor(CalculationHelpers.FloorRemainder(posEt, 180) / 12);
                tithiActive = false;
                tithiBox.SelectedIndex = rs;
                tithiActive = true;
            }
            else if (representationType == 5)
            {
                pl = (int)System.Math.Floor(posEt / 120);
                quadrantActive = false;
                quadrantBox.Items.Clear();
                for (int i = 1; i < 4; i++) quadrantBox.Items.Add(i.ToString());
                quadrantBox.SelectedIndex = pl;
                quadrantActive = true;
                sc = (int)System.Math.Floor(posEt * 3 / 40) % 9;
                rasiSubActive = false;
                rasiSubBox.SelectedIndex = sc;
                rasiSubActive = true;
                // Remaining weight units in the span, counted down from DGt[sc]. The whole part is
                // the part index, and the fraction is split into twelve months and then into days
                // of a 365.25-day year. quadrantBox gets three items and partBox gets DGt[sc]
                // items on every pass.
                fd = DGt[sc] - sd * DGt[sc] * 3 / 40;
                yr = (int)System.Math.Floor(fd);
                partActive = false;
                partBox.Items.Clear();
                for (int i = 0; i < DGt[sc]; i++) partBox.Items.Add(i.ToString());
                partBox.SelectedIndex = yr;
                partActive = true;
                fd = (fd - yr) * 12;
                yr = (int)System.Math.Floor(fd);
                monthActive = false;
                monthBox.SelectedIndex = yr;
                monthActive = true;
                fd = (fd - yr) / 12;
                yr = (int)System.Math.Floor(fd * 365.25);
                dayActive = false;
                dayBox.SelectedIndex = yr;
                dayActive = true;
            }
        }
        /// <summary>
        /// Runs the search for posEt from dayNumber and renders the result. By default the search
        /// goes forward when the target lies less than 180 degrees ahead of gaulTE, and backward
        /// otherwise; gaulTE 350 with posEt 10 differs by 20, so it goes forward. For codes other
        /// than 12 to 16, a nonzero step, boundary or search field overrides that. For 12 to 16,
        /// only searchDirection does.
        /// </summary>
        void ExXgToW()
        {
            // Numbers use the full size 23 for language codes 0 and 11, and three points less
            // otherwise.
            int md = 12;
            if (libraType == 0 || libraType == 11)
                md = (int)fontScheme.TextSize23;
            else
                md = (int)(fontScheme.TextSize23 - 3);
            int pl;
            double hd, rs;
            string str1, str2;
            short si;
            short pd = 0;
            DtType tmpDt = currentDate;
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = loadfile;
            if (CalculationHelpers.FloorRemainder(posEt - gaulTE, 360) < 180)
                si = 1;
            else
                si = -1;
            if (changeKind < 12 || changeKind > 16)
            {
                if (stepOffset == -1 || boundaryStep == -1 || searchDirection == -1) si = -1;
                else if (stepOffset == 1 || boundaryStep == 1 || searchDirection == 1) si = 1;
            }
            else if (searchDirection == -1)
                si = -1;
            else if (searchDirection == 1)
                si = 1;
            // Tr360 is set on every search: 360 when searchDirection forces a direction, 0
            // otherwise.
            if (searchDirection != 0) loadfile.Tr360 = 360; else loadfile.Tr360 = 0;
            // Search code pd passed to CalculateTransit: 2 for types 0 and 5, 1 for type 1, 3 and
            // 4 for types 2 and 3 in package 8, and 0 in every other case.
            if ((DallaRa.GlobalFunction.gPackageType == 8 && (representationType == 0 || representationType == 5)) || (DallaRa.GlobalFunction.gPackageType == 6 && representationType ==0))
                pd = 2;
            else if ((DallaRa.GlobalFunction.gPackageType == 8 || DallaRa.GlobalFunction.gPackageType == 6) && representationType == 1)
                pd = 1;
            else if (DallaRa.GlobalFunction.gPackageType == 8 && representationType == 2)
                pd = 3;
            else if (DallaRa.GlobalFunction.gPackageType == 8 && representationType == 3)
                pd = 4;
            // On the first display no search runs: the stored day number is shown and changeKind
            // becomes 1, so later recalculations search. Type 4 in package 8, and type 2 in
            // package 6 with kalanaType 12, use CalculateAscTime, which takes no search code.
            if (changeKind == 0)
            {
                hd = dayNumber;
                changeKind = 1;
            }
            else if ((DallaRa.GlobalFunction.gPackageType == 8 && representationType == 4) || (DallaRa.GlobalFunction.gPackageType == 6 && kalanaType == 12 && representationType == 2))
                hd = Pnch.CalculateAscTime(dayNumber, posEt, si);
            else
                hd = Pnch.CalculateTransit(dayNumber, posEt, pd, si);
            // The degree that matches the search is refreshed at the found day number: SunDeg
            // through CalcDegree(1) or MonDeg through CalcDegree(2). The other stored degrees keep
            // their starting values.
            if ((DallaRa.GlobalFunction.gPackageType == 8 && (representationType == 0 || representationType == 5)) || (DallaRa.GlobalFunction.gPackageType == 6 && kalanaType == 12 && representationType == 0))
                Pnch.SunDeg = hs.CalcDegree(1, hd);
            else if ((DallaRa.GlobalFunction.gPackageType == 8 && (representationType == 1 || representationType == 4)) || (DallaRa.GlobalFunction.gPackageType == 6 && kalanaType == 12 && representationType == 1))
                Pnch.MonDeg = hs.CalcDegree(2, hd);
            tmpDt.NumToDateType(hd);
            Arow = hs.TimeNum(hd);
            // The result becomes the start of the next search, so successive steps move on from
            // the last time found.
            dayNumber = hd;
            dateText.Text = "";
            var run = new Run();
            run.FontFamily = fontScheme.TextFamily23; run.Text = GlobalState.ExpandTemplateSegments(languageResources.GetString("Date"), ref languageResources)[0]; run.FontSize = fontScheme.TextSize23; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            dateText.Inlines.Add(run);
            run = new Run();
            // Date shown as day.month.year, each part padded to at least two digits.
            run.FontFamily = fontScheme.TextFamily25; run.Text = ": " + string.Format("{0:D2}.{1:D2}.{2:D2}", tmpDt.Day, tmpDt.Month, tmpDt.Year); run.FontSize = md; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            dateText.Inlines.Add(run);
            cv.FormatDegreeMinuteSecond(Arow, out str1);
            timeText.Text = "";
            run = new Run();
            run.FontFamily = fontScheme.TextFamily25; run.Text = str1 + " "; run.FontSize = md; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            timeText.Inlines.Add(run);
            run = new Run();
            run.FontFamily = fontScheme.TextFamily23; run.Text = THNm[0]; run.FontSize = fontScheme.TextSize23; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            timeText.Inlines.Add(run);
            // The top row shows AscDeg after an ascendant-time search and SunDeg otherwise, as a
            // sign name and the degrees within it. For example, 105.5 gives sign index floor(105.5
            // / 30) = 3, so TPlNm[3] and 15.5 degrees, formatted.
            if ((DallaRa.GlobalFunction.gPackageType == 8 && representationType == 4) || (DallaRa.GlobalFunction.gPackageType == 6 && kalanaType == 12 && representationType == 2))
            {
                str2 = PPlNm[0];
                rs = Pnch.AscDeg;
            }
            else
            {
                str2 = PPlNm[1];
                rs = Pnch.SunDeg;
            }
            pl = (int)System.Math.Floor(rs / 30) + 1;
            sunSignText.Text = "";
            run = new Run(); run.FontFamily = fontScheme.TextFamily23; run.Text = str2; run.FontSize = fontScheme.TextSize23; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            sunSignText.Inlines.Add(run);
            run = new Run(); run.FontFamily = fontScheme.TextFamily25; run.Text = " : "; run.FontSize = md; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            sunSignText.Inlines.Add(run);
            run = new Run(); run.FontFamily = fontScheme.TextFamily23; run.Text = TPlNm[pl - 1]; run.FontSize = fontScheme.TextSize23; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            sunSignText.Inlines.Add(run);
            cv.FormatDegreeMinuteSecond(CalculationHelpers.FloorRemainder(rs, 30), out str1);
            sunDegreeText.Text = "";
            run = new Run(); run.FontFamily = fontScheme.TextFamily25; run.Text = str1; run.FontSize = md; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            sunDegreeText.Inlines.Add(run);
            rs = Pnch.MonDeg;
            // Types 0 and 5 show the target posEt itself in the second row instead of MonDeg.
            if (representationType == 0 || representationType == 5) rs = posEt;
            pl = (int)System.Math.Floor(rs / 30) + 1;
            monSignText.Text = "";
            run = new Run(); run.FontFamily = fontScheme.TextFamily23; run.Text = TPlNm1[2]; run.FontSize = fontScheme.TextSize23; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            monSignText.Inlines.Add(run);
            run = new Run(); run.FontFamily = fontScheme.TextFamily25; run.Text = " : "; run.FontSize = md; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            monSignText.Inlines.Add(run);
            run = new Run(); run.FontFamily = fontScheme.TextFamily23; run.Text = TPlNm[pl - 1]; run.FontSize = fontScheme.TextSize23; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            monSignText.Inlines.Add(run);
            cv.FormatDegreeMinuteSecond(CalculationHelpers.FloorRemainder(rs, 30), out str1);
            monDegreeText.Text = "";
            run = new Run(); run.FontFamily = fontScheme.TextFamily25; run.Text = str1; run.FontSize = md; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            monDegreeText.Inlines.Add(run);
        }
        /// <summary>
        /// Handlers map each box to its changeKind: 1–4 sign to arc-second; 5–7 rasi, chart and
        /// part; 8–9 nakshatra and pada; 10–11 sign and sub-entry; 12–16 quadrant, sub-entry, part,
        /// month and day; 20–21 paksha and tithi; 22 year. Each handler returns at once while its
        /// flag is cleared.
        /// </summary>
        private void padaBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!padaActive) return;
            changeKind = 9;
            RecalculateFromSelection();
        }
        private void rasiBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!rasiActive) return;
            changeKind = 5;
            RecalculateFromSelection();
        }
        private void degreeSubBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!degreeSubActive) return;
            changeKind = 7;
            RecalculateFromSelection();
        }
        private void longitudeSignBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!longitudeSignActive) return;
            changeKind = 1;
            RecalculateFromSelection();
        }
        private void thirdBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!thirdActive) return;
            changeKind = 4;
            RecalculateFromSelection();
        }
        private void monthBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!monthActive) return;
            changeKind = 15;
            RecalculateFromSelection();
        }
        private void rasiSubBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!rasiSubActive) return;
            changeKind = 13;
            RecalculateFromSelection();
        }
        private void pakshaBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!pakshaActive) return;
            changeKind = 20;
            RecalculateFromSelection();
        }
        private void tithiBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!tithiActive) return;
            changeKind = 21;
            RecalculateFromSelection();
        }
        private void yearBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!yearActive) return;
            changeKind = 22;
            RecalculateFromSelection();
        }
        private void signBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!signActive) return;
            changeKind = 10;
            RecalculateFromSelection();
        }
        private void quadrantBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!quadrantActive) return;
            changeKind = 12;
            RecalculateFromSelection();
        }
        private void signPartBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!signPartActive) return;
            changeKind = 11;
            RecalculateFromSelection();
        }
        private void partBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!partActive) return;
            changeKind = 14;
            RecalculateFromSelection();
        }
        private void dayBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!dayActive) return;
            changeKind = 16;
            RecalculateFromSelection();
        }
        private void nakshatraBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!nakshatraActive) return;
            changeKind = 8;
            RecalculateFromSelection();
        }
        /// <summary>
        /// Rebuilds the part list before recalculating, so ExCgToD selects a part within the new
        /// range.
        /// </summary>
        private void chartBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!chartActive) return;
            degreeSubActive = false;
            degreeSubBox.Items.Clear();
            // The item text from its second character on is read as the divisor, and the part list
            // gets that many items, 1 to n; an item ending in 16 gives sixteen parts.
            // degreeSubActive stays off meanwhile, so the rebuild does not trigger a
            // recalculation.
            for (int i = 0; i < Convert.ToInt32(chartBox.SelectedItem.ToString().Substring(1)); i++)
                degreeSubBox.Items.Add(Convert.ToString(i + 1));
            degreeSubActive = true;
            changeKind = 6;
            RecalculateFromSelection();
        }
        private void minuteBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!minuteActive) return;
            changeKind = 2;
            RecalculateFromSelection();
        }
        private void secondBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!secondActive) return;
            changeKind = 3;
            RecalculateFromSelection();
        }
    }
}

namespace Horoscope
{
    /// <summary>
    /// The names under which other pieces set PanchangTransit's fields: the set, the step markers
    /// and the recalculation.
    /// </summary>
    public sealed partial class PanchangTransit
    {
        /// <summary>
        /// Replacing the set changes where KKS reads the starting degrees and what ExXgToW hands to
        /// GlobalFunction.ActiveSet.
        /// </summary>
        public SetClass FirstmAPanchangComps { get { return loadfile; } set { loadfile = value; } }
        /// <summary>
        /// pageOffset is cleared after each recalculation along with the other step fields.
        /// </summary>
        public int ForwardStep { get { return pageOffset; } set { pageOffset = value; } }
        /// <summary>
        /// ForwardFlag and StepDirection both read and write stepOffset, so whichever is set last
        /// is the step applied.
        /// </summary>
        public int ForwardFlag { get { return stepOffset; } set { stepOffset = value; } }
        public int StepDirection { get { return stepOffset; } set { stepOffset = value; } }
        /// <summary>
        /// Sets searchDirection, which forces the search direction and the Tr360 value in ExXgToW.
        /// </summary>
        public int YearStepDirection { get { return searchDirection; } set { searchDirection = value; } }

        /// <summary>
        /// Uses the current changeKind. Callers set the step properties first, and they are cleared
        /// when the call returns.
        /// </summary>
        public void Recalculate()
        {
            RecalculateFromSelection();
        }

        /// <summary>
        /// Makes the same call as Recalculate, with the same use and clearing of the step fields.
        /// </summary>
        public void Calculate_Dasha_Date()
        {
            RecalculateFromSelection();
        }
    }
}
