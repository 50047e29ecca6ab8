/*
 * Edits TimeCorrection rows (code, from-date, zone text, correction string) in a WPF window.
 * LoadWindowData must run first: it themes the controls, loads English name lists and fills every
 * combo but the from-date list, with codes coming from the database. Picking a code lists its
 * from-dates oldest first; picking a date reads that row, and DecodeCorrectionCode spreads its
 * string over the zone, mode and start/end controls, with selectType naming the segment pairing.
 * Saving rebuilds the string in adjustRadio and updates or inserts the LeoMaster row; saving and
 * deleting also write a copy tagged Add, Upd or Del through the LeoUser call. Flags silence
 * handlers during programmatic changes.
 */
using System;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data;
using DallaRa;
using Horoscope;



namespace Horoscope
{
    public sealed partial class TCorrectionInput : Window
    {
        /// <summary>
        /// Only builds the XAML controls. LoadWindowData has to be called before SelectCode,
        /// DecodeCorrectionCode or any handler runs, because those rely on the filled combos and on
        /// the name arrays, which stay null until then.
        /// </summary>
        public TCorrectionInput()
        {
            InitializeComponent();
        }


        #region variables
        /// <summary>
        /// Name lists that fill the combos, from the language resources (the ordinal and mode lists
        /// are fixed in LoadWindowData). Each combo's SelectedIndex
        /// is what gets written into the correction code, so list order is part of the stored
        /// format.
        /// </summary>
        private string[] shiftLongNm, ayanamsa, astroTimeCorNm, astroMonthNm, astroDayNm, dateNm;
        /// <summary>
        /// Resource manager for the English strings; it is passed by ref to ExpandTemplateSegments
        /// while the name arrays are built.
        /// </summary>
        private ResourceManager rm;
        /// <summary>
        /// The last list handed to SetZones; only that method writes it.
        /// </summary>
        private string[] zoneNm;
        private bool isLoading;
        /// <summary>
        /// Which segment forms the start/end rule uses: 1 = /A then /A, 2 = /B then /B, 3 = /A then
        /// /B, 4 = /B then /A. FetchDate, the radio handlers and SetChartType set it;
        /// radAdjustEnableDisable and adjustRadio read it. Any other value, such as the initial 0,
        /// enables no grid and builds an empty mode 2 string.
        /// </summary>
        private int selectType;
        /// <summary>
        /// Zone letter (D, T, H, L, S or W) set by cmbDpD_SelectionChanged; DecodeCorrectionCode
        /// first stores the whole stored string here, and GetZoneCode returns whatever is current.
        /// </summary>
        private string tCor;
        /// <summary>
        /// isLoadingCust is raised while code refills or selects fromDateComboBox, so
        /// cmdCustDate_SelectionChanged does not read a row from the database in the middle of it.
        /// </summary>
        private bool isLoadingCust, isLoadingZone;
        /// <summary>
        /// Copied from modeComboBox on each selection change and read by radAdjustEnableDisable; it
        /// is public, so a caller can preset it before LoadWindowData sets the enabled state.
        /// </summary>
        public int modeIndex;
        /// <summary>
        /// Correction string built by adjustRadio and written by btnSave_Click; it keeps its last
        /// value if the mode combo has no selection.
        /// </summary>
        private string tCorrStr;
        /// <summary>
        /// Raised while code checks or unchecks the radio buttons, so their Checked handlers
        /// neither rewrite selectType nor re-enter radAdjustEnableDisable.
        /// </summary>
        private bool isLoadingRadio;
        /// <summary>
        /// Raised while codeComboBox is refilled or selected from code, so cmbCode_SelectionChanged
        /// does not rebuild the date list or select a date.
        /// </summary>
        private bool hrsIsLoading;
        #endregion

        #region initialize TCorrection Window :
        /// <summary>
        /// Paints the window from GlobalState.ThemeColors: combo boxes and text boxes take the
        /// combo pair, labels and radio buttons the form pair, the three buttons the button pair
        /// and titleText the label pair. Each property gets its own new SolidColorBrush.
        /// </summary>
        private void setColours()
        {
            this.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);

            titleText.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            titleText.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackColor);
            typeBFirstMonthCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            typeBFirstMonthCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            typeBFirstDayCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            typeBFirstDayCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            typeBThirdMonthCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            typeBThirdMonthCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            typeBThirdDayCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            typeBThirdDayCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            typeAFirstOrdinalCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            typeAFirstOrdinalCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            fromDateComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            fromDateComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            fromDateTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            fromDateTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            typeAFirstMonthCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            typeAFirstMonthCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            typeAFirstDayCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            typeAFirstDayCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            modeComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            modeComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            codeComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            codeComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            zoneComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            zoneComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            typeBSecondOrdinalCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            typeBSecondOrdinalCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            typeBSecondMonthCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            typeBSecondMonthCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            typeBSecondDayCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            typeBSecondDayCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            typeATextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            typeATextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            codeTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            codeTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            zoneTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CmbForeColor);
            zoneTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.CmbBackColor);
            typeASecondLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            typeASecondLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            typeBFirstLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            typeBFirstLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            typeBThirdLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            typeBThirdLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            typeBThirdDayLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            typeBThirdDayLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            typeALabel2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            typeALabel2.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            fromDateLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            fromDateLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            typeAFirstMonthLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            typeAFirstMonthLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            typeAFirstLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            typeAFirstLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            typeAFirstDayLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            typeAFirstDayLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            zoneValueLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            zoneValueLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            typeALabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            typeALabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            codeLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            codeLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            zoneLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            zoneLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            typeBLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            typeBLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            typeBSecondMonthLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            typeBSecondMonthLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            typeBSecondLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            typeBSecondLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            typeBSecondDayLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            typeBSecondDayLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            zoneTextLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            zoneTextLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            typeA1Radio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            typeA1Radio.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            typeB1Radio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            typeB1Radio.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            typeA2Radio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            typeA2Radio.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            typeB2Radio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FormForeColor);
            typeB2Radio.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackColor);
            saveButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeColor);
            saveButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
            deleteButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeColor);
            deleteButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
            closeButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeColor);
            closeButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
        }

        /// <summary>
        /// The name arrays must exist before the Fill methods copy them into the combos, and all
        /// combos must be filled before radAdjustEnableDisable sets the enabled state, which is why
        /// the steps run in this order.
        /// </summary>
        public void LoadWindowData()
        {
            setColours();
            // The language is fixed to the English set here; every resource-based name list below
            // comes from this manager.
            rm = GlobalState.GetLanguageResourceManager("English");

            // Entries 0 to 5 must be the names for the zone letters D, T, H, L, S and W in that
            // order, since fetchPickers maps letters to these positions and
            // cmbDpD_SelectionChanged maps positions back to letters.
            astroTimeCorNm = GlobalState.ExpandTemplateSegments(rm.GetString("AstroTimeCorNm"), ref rm);
            // Month names; the encoders write index + 1 as two digits and FetchDate reads them
            // back with astroMonthNm[n - 1], so the first name stands for 01.
            astroMonthNm = GlobalState.ExpandTemplateSegments(rm.GetString("DBMonthNm"), ref rm);
            // Day names; an /A segment stores the day's index as it is, and FetchDate reads back
            // exactly one digit for it, so only indices 0 to 9 round-trip.
            astroDayNm = GlobalState.ExpandTemplateSegments(rm.GetString("AstroDayNm"), ref rm);
            // Take(31) keeps at most the first 31 names; a /B segment stores position + 1 of this
            // list as two digits, for example position 14 as 15.
            dateNm = (GlobalState.ExpandTemplateSegments(rm.GetString("DateNm"), ref rm)).Take(31).ToArray<string>();
            // The ordinal names must match xOrdinal's texts exactly, and the three modes follow
            // modeIndex (0 = zone letter, 1 = free text, 2 = start and end rules).
            shiftLongNm = new string[] { "First", "Second", "Third", "Forth", "Last" };
            ayanamsa = new string[] { "Correction", "Custom", "Start - End" };
            //------------------:
            LoadCorrnLst();

            // FillDirection fills modeComboBox and the others fill the zone, ordinal, day, month
            // and date combos; none of them touches fromDateComboBox, which SetZones or
            // DateForCombo fill later.
            FillDirection();
            FillTimeCorrn();
            FillShiftLong();
            FillProgRevPdTpr();
            FillDateNm();
            FillCurDay();
            FillMth();
            FillDateFormat();
            FillDates();
            // With modeIndex still at its default 0, this leaves every rule input disabled and all
            // radios unchecked until a mode is chosen.
            radAdjustEnableDisable();
        }

        /// <summary>
        /// Replaces the from-date combo's items with the given strings and keeps the array in
        /// zoneNm; DateForCombo later replaces the same list when a code is picked.
        /// </summary>
        public void SetZones(string[] b)
        {
            zoneNm = b;
            fromDateComboBox.Items.Clear();
            foreach (string var in zoneNm)
            {
                fromDateComboBox.Items.Add(var);
            }
        }

        /// <summary>
        /// Selects b in the from-date combo and mirrors it into fromDateTextBox, with isLoadingCust
        /// raised so that no row is read. b should be one of the items, since
        /// SelectedItem.ToString() is read right after.
        /// </summary>
        public void SelectZone(string b)
        {
            isLoadingCust = true;
            fromDateComboBox.SelectedItem = b;
            fromDateTextBox.Text = fromDateComboBox.SelectedItem.ToString();
            isLoadingCust = false;

        }



        /// <summary>
        /// Fills codeComboBox with each distinct Code in TimeCorrection, in the query's sort order,
        /// under hrsIsLoading so that clearing the list fires no code-change work. Save and delete
        /// call it again when a code appears or disappears.
        /// </summary>
        private void LoadCorrnLst()
        {
            string sqlText = "Select distinct [Code] from [TimeCorrection] order by [Code]";
            DataTable dt = new DataTable();
            dt = (DataTable)DBModule.GetDataTable(sqlText, "LeoMaster", true);
            hrsIsLoading = true;
            codeComboBox.Items.Clear();
            foreach (DataRow row in dt.Rows)
            {
                codeComboBox.Items.Add(row["Code"]);
            }
            hrsIsLoading = false;
        }

        /// <summary>
        /// Selects an existing code and copies it into codeTextBox without loading its dates,
        /// because hrsIsLoading makes cmbCode_SelectionChanged return early. As with SelectZone, b
        /// should be in the list, since SelectedItem.ToString() is read right after.
        /// </summary>
        public void SelectCode(string b)
        {
            hrsIsLoading = true;
            codeComboBox.SelectedItem = b;
            codeTextBox.Text = codeComboBox.SelectedItem.ToString();
            hrsIsLoading = false;
        }

        /// <summary>
        /// End-rule ordinal for the /A form. The list has five entries; the encoders write
        /// positions 0 to 3 as digits 1 to 4 and position 4 (Last) as 6, which xOrdinal maps back.
        /// </summary>
        private void FillProgRevPdTpr()
        {
            typeBSecondOrdinalCombo.Items.Clear();
            foreach (string kvp in shiftLongNm)
            {
                typeBSecondOrdinalCombo.Items.Add(kvp);
            }
        }

        /// <summary>
        /// Month names for the end rule: typeBSecondMonthCombo is the month of the /A end form and
        /// typeBThirdDayCombo is the month half of the /B end form.
        /// </summary>
        private void FillDateFormat()
        {
            typeBSecondMonthCombo.Items.Clear();
            foreach (string kvp in astroMonthNm)
            {
                typeBSecondMonthCombo.Items.Add(kvp);
            }
            typeBThirdDayCombo.Items.Clear();
            foreach (string kvp in astroMonthNm)
            {
                typeBThirdDayCombo.Items.Add(kvp);
            }
        }

        /// <summary>
        /// Day names for the start rule in the /A form; the chosen index is written unpadded as the
        /// second character after the A.
        /// </summary>
        private void FillDateNm()
        {
            typeAFirstDayCombo.Items.Clear();
            foreach (string kvp in astroDayNm)
            {
                typeAFirstDayCombo.Items.Add(kvp);
            }
        }

        /// <summary>
        /// Month names for the start rule: typeAFirstMonthCombo belongs to the /A form and
        /// typeBFirstDayCombo holds the month half of the /B form.
        /// </summary>
        private void FillMth()
        {
            typeAFirstMonthCombo.Items.Clear();
            foreach (string kvp in astroMonthNm)
            {
                typeAFirstMonthCombo.Items.Add(kvp);
            }
            typeBFirstDayCombo.Items.Clear();
            foreach (string kvp in astroMonthNm)
            {
                typeBFirstDayCombo.Items.Add(kvp);
            }
        }

        /// <summary>
        /// Day names for the end rule in the /A form, encoded the same way as the start day.
        /// </summary>
        private void FillCurDay()
        {
            typeBSecondDayCombo.Items.Clear();
            foreach (string kvp in astroDayNm)
            {
                typeBSecondDayCombo.Items.Add(kvp);
            }
        }

        /// <summary>
        /// Mode names; the SelectedIndex becomes modeIndex through cmbDateFormat_SelectionChanged.
        /// </summary>
        private void FillDirection()
        {
            modeComboBox.Items.Clear();
            foreach (string kvp in ayanamsa)
            {
                modeComboBox.Items.Add(kvp);
            }
        }

        /// <summary>
        /// Zone names; the SelectedIndex, not the text, is what cmbDpD_SelectionChanged turns into
        /// a letter.
        /// </summary>
        private void FillTimeCorrn()
        {
            zoneComboBox.Items.Clear();
            foreach (string kvp in astroTimeCorNm)
            {
                zoneComboBox.Items.Add(kvp);
            }
        }

        /// <summary>
        /// Start-rule ordinal for the /A form, encoded the same way as typeBSecondOrdinalCombo.
        /// </summary>
        private void FillShiftLong()
        {
            typeAFirstOrdinalCombo.Items.Clear();
            foreach (string kvp in shiftLongNm)
            {
                typeAFirstOrdinalCombo.Items.Add(kvp);
            }
        }

        /// <summary>
        /// Date names for both /B forms: typeBFirstMonthCombo for the start and
        /// typeBThirdMonthCombo for the end, each stored as position + 1 in two digits.
        /// </summary>
        private void FillDates()
        {
            typeBThirdMonthCombo.Items.Clear();
            foreach (string kvp in dateNm)
            {
                typeBThirdMonthCombo.Items.Add(kvp);
            }
            typeBFirstMonthCombo.Items.Clear();
            foreach (string kvp in dateNm)
            {
                typeBFirstMonthCombo.Items.Add(kvp);
            }
        }

        /// <summary>
        /// Turns a zone letter into its display name so that DecodeCorrectionCode can select it in
        /// zoneComboBox; it is the inverse of cmbDpD_SelectionChanged. D, T, H, L, S and W pick
        /// entries 0 to 5, and any other text, empty included, falls back to entry 4, the entry the
        /// reverse mapping gives S. For example "H" returns astroTimeCorNm[2].
        /// </summary>
        private string fetchPickers(string str1)
        {
            string result;
            // Trimmed so that a segment such as " S" still matches; the dictionary compares
            // case-sensitively, so "s" falls back to entry 4.
            string a = str1.Trim();
            var cases = new System.Collections.Generic.Dictionary<string, System.Int32>(6);
            cases.Add("D", 0);
            cases.Add("T", 1);
            cases.Add("H", 2);
            cases.Add("L", 3);
            cases.Add("S", 4);
            cases.Add("W", 5);


            if (cases.ContainsKey(a))
            {
                int swt_itm = cases[a];
                switch (swt_itm)
                {
                    case 0:
                        {
                            result = astroTimeCorNm[0];
                            break;
                        }
                    case 1:
                        {
                            result = astroTimeCorNm[1];
                            break;
                        }
                    case 2:
                        {
                            result = astroTimeCorNm[2];
                            break;
                        }
                    case 3:
                        {
                            result = astroTimeCorNm[3];
                            break;
                        }
                    case 4:
                        {
                            result = astroTimeCorNm[4];
                            break;
                        }
                    case 5:
                        {
                            result = astroTimeCorNm[5];
                            break;
                        }
                    default:
                        {
                            result = astroTimeCorNm[4];
                            break;
                        }

                }
            }
            else
            {
                result = astroTimeCorNm[4];
            }
            return (result);
        }

        /// <summary>
        /// Returns selectType as last set by decoding, a radio click or SetChartType.
        /// </summary>
        public int GetChartType()
        {
            return (selectType);
        }

        /// <summary>
        /// Stores the pairing only; the controls change at the next radAdjustEnableDisable call,
        /// for example through a mode change or a radio click.
        /// </summary>
        public void SetChartType(int selectType)
        {
            this.selectType = selectType;
        }



        /// <summary>
        /// Returns tCor: the zone letter as last set by cmbDpD_SelectionChanged, or the raw string
        /// DecodeCorrectionCode stored.
        /// </summary>
        public string GetZoneCode()
        {
            return tCor;
        }

        /// <summary>
        /// Loads a stored correction string into the controls. One character means a zone letter
        /// (mode 0), seven or more in the form "/A.../.../zone" or "/B.../.../zone" means
        /// start/end rules (mode 2), and anything else is treated as free text (mode 1).
        /// </summary>
        public void DecodeCorrectionCode(string str)
        {
            // The raw string goes into tCor first; when selecting a zone below changes the
            // selection, cmbDpD_SelectionChanged replaces tCor with the letter for that zone.
            tCor = str;
            if ((tCor.Length == 1))
            {
                // Mode 0 example: "T" selects astroTimeCorNm[1].
                zoneComboBox.SelectedItem = fetchPickers(tCor);
                modeComboBox.SelectedIndex = 0;
            }
            else if ((tCor.Length >= 7) && (tCor.StartsWith("/A") || tCor.StartsWith("/B")) && (tCor.Substring(1)).Split('/').Length >= 3)
            {
                // FetchDate sets selectType and the segment combos before the mode index changes,
                // so the mode handler's call to radAdjustEnableDisable enables the grids and
                // checks the radios for the new pairing. Example: "/A2003/B1504/S" gives
                // selectType 3.
                FetchDate(tCor);
                // After the leading slash is dropped, element 2 is the zone letter;
                // "/A2003/B1504/S" splits into A2003, B1504 and S.
                zoneComboBox.SelectedItem = fetchPickers((tCor.Substring(1)).Split('/')[2]);
                modeComboBox.SelectedIndex = 2;
            }
            else
            {
                // Free text: the whole string goes to typeATextBox and the zone combo is cleared;
                // index -1 maps to S in cmbDpD_SelectionChanged.
                typeATextBox.Text = tCor;
                modeComboBox.SelectedIndex = 1;
                zoneComboBox.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// The zone text is the TCorZone column: cmdCustDate_SelectionChanged fills it, and save
        /// and update write it.
        /// </summary>
        public string GetZoneText()
        {
            return zoneTextBox.Text;
        }

        public void SetZoneText(string str)
        {
            zoneTextBox.Text = str;
        }

        //-------------------------------------
        private void FetchDate(string b)
        {
            // Splits the string after its leading slash: rec[0] is the start segment and rec[1]
            // the end segment, each opening with A or B; rec[2], the zone, is handled by the
            // caller.
            string[] rec = b.Substring(1).Split('/');
            int hr, min, sec;
            hr = min = sec = 0;

            // /A form: the letter, one ordinal digit, one day digit, then the month number. For
            // "A2003" the digits are 2, 0 and 03, giving Second, astroDayNm[0] and
            // astroMonthNm[2].
            if ((rec[0]).StartsWith("A"))
            {
                // The start is /A; selectType becomes 3 below if the end is /B, and stays 1 for an
                // /A end or any other letter.
                selectType = 1;

                //fetch start-------------
                string str1 = rec[0].Substring(1);
                // hr, min and sec here hold the ordinal, the day index and the month number;
                // non-digit text makes Convert.ToInt32 throw a FormatException, and a month of 00
                // indexes astroMonthNm at -1, which throws.
                hr = Convert.ToInt32(str1.Substring(0, 1));
                min = Convert.ToInt32(str1.Substring(1, 1));
                sec = Convert.ToInt32(str1.Substring(2));

                typeAFirstOrdinalCombo.SelectedItem = xOrdinal(hr);
                typeAFirstDayCombo.SelectedItem = astroDayNm[min];
                typeAFirstMonthCombo.SelectedItem = astroMonthNm[sec - 1];
                //fetch End------------

                if ((rec[1]).StartsWith("A"))
                {
                    //fetch start-------------
                    str1 = rec[1].Substring(1);
                    hr = Convert.ToInt32(str1.Substring(0, 1));
                    min = Convert.ToInt32(str1.Substring(1, 1));
                    sec = Convert.ToInt32(str1.Substring(2));

                    typeBSecondOrdinalCombo.SelectedItem = xOrdinal(hr);
                    typeBSecondDayCombo.SelectedItem = astroDayNm[min];
                    typeBSecondMonthCombo.SelectedItem = astroMonthNm[sec - 1];
                    //fetch End------------
                }
                else if ((rec[1]).StartsWith("B"))
                {
                    selectType = 3;

                    //fetch start-------------
                    str1 = rec[1].Substring(1);
                    // /B form: the letter, a two-digit date, then the month number. "B1504" gives
                    // date position 14 and astroMonthNm[3].
                    min = Convert.ToInt32(str1.Substring(0, 2));
                    sec = Convert.ToInt32(str1.Substring(2));

                    // The date combo is selected by index because its entries are the date names;
                    // 15 selects position 14.
                    typeBThirdMonthCombo.SelectedIndex = min - 1;
                    typeBThirdDayCombo.SelectedItem = astroMonthNm[sec - 1];
                }
            }
            else if ((rec[0]).StartsWith("B"))
            {
                // The start is /B; selectType becomes 4 below if the end is /A, and stays 2
                // otherwise.
                selectType = 2;

                //fetch start-------------
                string str1 = rec[0].Substring(1);
                min = Convert.ToInt32(str1.Substring(0, 2));
                sec = Convert.ToInt32(str1.Substring(2));

                typeBFirstMonthCombo.SelectedIndex = min - 1;
                typeBFirstDayCombo.SelectedItem = astroMonthNm[sec - 1];
                //fetch End------------

                if ((rec[1]).StartsWith("A"))
                {
                    selectType = 4;

                    //fetch start-------------
                    str1 = rec[1].Substring(1);
                    hr = Convert.ToInt32(str1.Substring(0, 1));
                    min = Convert.ToInt32(str1.Substring(1, 1));
                    sec = Convert.ToInt32(str1.Substring(2));

                    typeBSecondOrdinalCombo.SelectedItem = xOrdinal(hr);
                    typeBSecondDayCombo.SelectedItem = astroDayNm[min];
                    typeBSecondMonthCombo.SelectedItem = astroMonthNm[sec - 1];
                    //fetch End------------

                }
                else if ((rec[1]).StartsWith("B"))
                {
                    //fetch start-------------
                    str1 = rec[1].Substring(1);
                    min = Convert.ToInt32(str1.Substring(0, 2));
                    sec = Convert.ToInt32(str1.Substring(2));

                    typeBThirdMonthCombo.SelectedIndex = min - 1;
                    typeBThirdDayCombo.SelectedItem = astroMonthNm[sec - 1];
                    //fetch End------------
                }
            }
            else
            {
                typeATextBox.Text = b;
            }
        }

        /// <summary>
        /// Turns the ordinal digit of an /A segment into the text shown in the ordinal combos: 1 to
        /// 4 name themselves, and anything else, including the 6 that the encoders write for the
        /// last position, gives Last.
        /// </summary>
        private string xOrdinal(int ord)
        {
            string result = "";

            switch (ord)
            {
                case 1:
                    {
                        const string First = "First";
                        result = First;
                        break;
                    }
                case 2:
                    {
                        result = "Second";
                        break;
                    }
                case 3:
                    {
                        result = "Third";
                        break;
                    }
                case 4:
                    {
                        result = "Forth";
                        break;
                    }
                default:
                    {
                        result = "Last";
                        break;
                    }
            }
            return result;
        }

        private int xMonth(int ord)
        {
            int result = 0;

            switch (ord)
            {
                case 1:
                    {
                        result = 0;
                        break;
                    }
                case 2:
                    {
                        result = 1;
                        break;
                    }
                case 3:
                    {
                        result = 2;
                        break;
                    }
                case 4:
                    {
                        result = 3;
                        break;
                    }
                default:
                    {
                        result = 4;
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Sets what the user may edit from modeIndex and selectType. Everything is first disabled
        /// and all four radios unchecked; mode 1 then enables only the free-text box, while mode 2
        /// enables both rule areas, the grids for the current pairing and the two radios that
        /// describe it. Mode 0 or no mode leaves everything disabled.
        /// </summary>
        private void radAdjustEnableDisable()
        {
            typeAFirstGrid.IsEnabled = false;
            typeASecondGrid.IsEnabled = false;
            typeBSecondGrid.IsEnabled = false;
            typeBThirdGrid.IsEnabled = false;
            typeALabel.IsEnabled = false;
            typeATextBox.IsEnabled = false;
            typeALabel2.IsEnabled = false;
            typeBLabel.IsEnabled = false;
            typeAGrid.IsEnabled = false;
            typeBGrid.IsEnabled = false;
            //---

            isLoadingRadio = true;
            // Checked changes are made with isLoadingRadio raised; otherwise each change would run
            // a radio handler that calls this method again.
            typeA1Radio.IsChecked = false;
            typeB1Radio.IsChecked = false;
            typeA2Radio.IsChecked = false;
            typeB2Radio.IsChecked = false;
            isLoadingRadio = false;
            //----
            if (modeIndex == 1)
            {
                typeALabel.IsEnabled = true;
                typeATextBox.IsEnabled = true;
            }
            if (modeIndex == 2)
            {
                typeALabel2.IsEnabled = true;
                typeBLabel.IsEnabled = true;
                typeAGrid.IsEnabled = true;
                typeBGrid.IsEnabled = true;
                // Pairing 1 (/A start, /A end): start grid typeAFirstGrid and end grid
                // typeBSecondGrid, shown by typeB1Radio and typeB2Radio.
                if ((selectType == 1))
                {
                    typeAFirstGrid.IsEnabled = true;
                    typeBSecondGrid.IsEnabled = true;
                    isLoadingRadio = true;
                    typeB1Radio.IsChecked = true;
                    typeB2Radio.IsChecked = true;
                    isLoadingRadio = false;


                }
                else if ((selectType == 2))
                {
                    // Pairing 2 (/B start, /B end): typeASecondGrid and typeBThirdGrid, shown by
                    // typeA1Radio and typeA2Radio.
                    typeASecondGrid.IsEnabled = true;
                    typeBThirdGrid.IsEnabled = true;
                    isLoadingRadio = true;
                    typeA1Radio.IsChecked = true;
                    typeA2Radio.IsChecked = true;
                    isLoadingRadio = false;
                }
                else if ((selectType == 3))
                {
                    // Pairing 3 (/A start, /B end): typeAFirstGrid and typeBThirdGrid, shown by
                    // typeB1Radio and typeA2Radio.
                    typeAFirstGrid.IsEnabled = true;
                    typeBThirdGrid.IsEnabled = true;
                    isLoadingRadio = true;
                    typeB1Radio.IsChecked = true;
                    typeA2Radio.IsChecked = true;
                    isLoadingRadio = false;
                }
                else if ((selectType == 4))
                {
                    // Pairing 4 (/B start, /A end): typeASecondGrid and typeBSecondGrid, shown by
                    // typeA1Radio and typeB2Radio.
                    typeASecondGrid.IsEnabled = true;
                    typeBSecondGrid.IsEnabled = true;

                    isLoadingRadio = true;
                    typeA1Radio.IsChecked = true;
                    typeB2Radio.IsChecked = true;
                    isLoadingRadio = false;
                }
            }
        }

        /// <summary>
        /// Doubles each single quote so that the value can sit inside a quoted SQL literal, e.g.
        /// a'b becomes a''b; null gives an empty string. The queries below run the codes,
        /// correction strings and zone texts through it.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion
        #region events of TCorrection Window :
        private void btnExit_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();

        }

        //--change system-----------
        private void cmbDateFormat_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (isLoading == true)
            {
                return;
            }
            // A mode change copies the index and re-runs radAdjustEnableDisable;
            // DecodeCorrectionCode's mode assignment refreshes the controls this way too.
            modeIndex = modeComboBox.SelectedIndex;
            radAdjustEnableDisable();
        }

        /// <summary>
        /// Builds tCorrStr from the controls for btnSave_Click. Mode 0 stores the zone letter and
        /// mode 1 the text box; mode 2 joins the start segment, end segment and zone letter with
        /// slashes in the pairing that selectType names, the format DecodeCorrectionCode and
        /// FetchDate read back.
        /// </summary>
        private void adjustRadio()
        {
            string tcorrstr = "";
            int hr;
            // Re-derives tCor from the zone combo first, so that tCor is a single letter even if
            // it still held the raw string from DecodeCorrectionCode; the handler ignores its null
            // arguments.
            cmbDpD_SelectionChanged(null, null);

            if ((modeComboBox.SelectedIndex == 0))
            {
                // Mode 0 example: zone position 3 gives "L".
                tCorrStr = tCor;
                return;
            }
            if ((modeComboBox.SelectedIndex == 1))
            {
                tCorrStr = typeATextBox.Text;
                return;
            }
            if ((modeComboBox.SelectedIndex == 2))
            {
                if ((selectType == 1))
                {
                    // /A segment: the ordinal digit, the unpadded day index and the two-digit
                    // month. Ordinal Second (index 1), day 0 and month position 2 give "/A2003".
                    tcorrstr = tcorrstr + "/A";
                    if (typeAFirstOrdinalCombo.SelectedIndex < 4)
                    {
                        tcorrstr = tcorrstr + System.Convert.ToString(typeAFirstOrdinalCombo.SelectedIndex + 1);
                    }
                    else
                    {
                        // Position 4 (Last) is written as 6; xOrdinal turns any digit outside 1 to
                        // 4 back into Last.
                        tcorrstr = tcorrstr + "6";
                    }
                    hr = typeAFirstDayCombo.SelectedIndex;
                    // A missing selection gives index -1, which is written as "-1" for the day and
                    // "00" for the month.
                    tcorrstr = tcorrstr + hr.ToString() + string.Format("{0:D2}", (typeAFirstMonthCombo.SelectedIndex) + 1);

                    tcorrstr = tcorrstr + "/A";
                    if (typeBSecondOrdinalCombo.SelectedIndex < 4)
                    {
                        tcorrstr = tcorrstr + System.Convert.ToString(typeBSecondOrdinalCombo.SelectedIndex + 1);
                    }
                    else
                    {
                        tcorrstr = tcorrstr + "6";
                    }
                    tcorrstr = tcorrstr + typeBSecondDayCombo.SelectedIndex.ToString() + string.Format("{0:D2}", (typeBSecondMonthCombo.SelectedIndex) + 1);
                    // The zone letter ends the string, e.g. "/A2003/A6112/S".
                    tcorrstr = tcorrstr + "/" + tCor;
                }
                else if ((selectType == 2))
                {

                    // /B segment: date position + 1 and month position + 1, two digits each; date
                    // position 14 and month position 3 give "/B1504".
                    tcorrstr = tcorrstr + "/B";
                    tcorrstr = tcorrstr + string.Format("{0:D2}", (typeBFirstMonthCombo.SelectedIndex) + 1);
                    tcorrstr = tcorrstr + string.Format("{0:D2}", (typeBFirstDayCombo.SelectedIndex) + 1);

                    tcorrstr = tcorrstr + "/B";
                    tcorrstr = tcorrstr + string.Format("{0:D2}", (typeBThirdMonthCombo.SelectedIndex) + 1);
                    tcorrstr = tcorrstr + string.Format("{0:D2}", (typeBThirdDayCombo.SelectedIndex) + 1);
                    tcorrstr = tcorrstr + "/" + tCor;

                }
                else if ((selectType == 3))
                {

                    tcorrstr = tcorrstr + "/A";
                    if (typeAFirstOrdinalCombo.SelectedIndex < 4)
                    {
                        tcorrstr = tcorrstr + System.Convert.ToString(typeAFirstOrdinalCombo.SelectedIndex + 1);
                    }
                    else
                    {
                        tcorrstr = tcorrstr + "6";
                    }

                    tcorrstr = tcorrstr + typeAFirstDayCombo.SelectedIndex.ToString() + string.Format("{0:D2}", (typeAFirstMonthCombo.SelectedIndex) + 1);

                    tcorrstr = tcorrstr + "/B";
                    tcorrstr = tcorrstr + string.Format("{0:D2}", (typeBThirdMonthCombo.SelectedIndex) + 1);
                    tcorrstr = tcorrstr + string.Format("{0:D2}", (typeBThirdDayCombo.SelectedIndex) + 1);
                    tcorrstr = tcorrstr + "/" + tCor;
                }
                else if ((selectType == 4))
                {

                    tcorrstr = tcorrstr + "/B";
                    tcorrstr = tcorrstr + string.Format("{0:D2}", (typeBFirstMonthCombo.SelectedIndex) + 1);
                    tcorrstr = tcorrstr + string.Format("{0:D2}", (typeBFirstDayCombo.SelectedIndex) + 1);

                    tcorrstr = tcorrstr + "/A";
                    if (typeBSecondOrdinalCombo.SelectedIndex < 4)
                    {
                        tcorrstr = tcorrstr + System.Convert.ToString(typeBSecondOrdinalCombo.SelectedIndex + 1);
                    }
                    else
                    {
                        tcorrstr = tcorrstr + "6";
                    }
                    tcorrstr = tcorrstr + typeBSecondDayCombo.SelectedIndex.ToString() + string.Format("{0:D2}", (typeBSecondMonthCombo.SelectedIndex) + 1);
                    tcorrstr = tcorrstr + "/" + tCor;

                }
                // Assigned only in mode 2; with selectType outside 1 to 4 this is an empty string.
                tCorrStr = tcorrstr;//----------
            }

        }

        /// <summary>
        /// typeA1Radio picks the /B start form; the end form is kept from the other pair, so the
        /// result is 2, or 4 if typeB2Radio (the /A end) is checked.
        /// </summary>
        private void radDP_Checked(object sender, RoutedEventArgs e)
        {
            if (isLoadingRadio == true)
            {
                return;
            }

            if (typeA1Radio.IsChecked == true)

            {
                selectType = 2;
                if (typeB2Radio.IsChecked == true)
                {
                    selectType = 4;
                }
                // radAdjustEnableDisable then unchecks all four radios and, in mode 2 only,
                // rechecks the two that match selectType.
                radAdjustEnableDisable();
            }
        }

        /// <summary>
        /// typeB1Radio picks the /A start form: the result is 1, or 3 if typeA2Radio (the /B end)
        /// is checked.
        /// </summary>
        private void radRevDP_Checked(object sender, RoutedEventArgs e)
        {
            if ((isLoadingRadio == true))
            {
                return;
            }
            if ((typeB1Radio.IsChecked == true))
            {
                selectType = 1;
                if ((typeA2Radio.IsChecked == true))
                {
                    selectType = 3;
                }
                radAdjustEnableDisable();
            }
        }

        /// <summary>
        /// typeA2Radio picks the /B end form: the result is 3, or 2 if typeA1Radio (the /B start)
        /// is checked.
        /// </summary>
        private void radRevTP_Checked(object sender, RoutedEventArgs e)
        {
            if ((isLoadingRadio == true))
            {
                return;
            }
            if ((typeA2Radio.IsChecked == true))
            {
                selectType = 3;
                if ((typeA1Radio.IsChecked == true))
                {
                    selectType = 2;
                }
                radAdjustEnableDisable();
            }
        }

        /// <summary>
        /// typeB2Radio picks the /A end form: the result is 4, or 1 if typeB1Radio (the /A start)
        /// is checked.
        /// </summary>
        private void radRevTP1_Checked(object sender, RoutedEventArgs e)
        {
            if (isLoadingRadio == true)
            {
                return;
            }
            if (typeB2Radio.IsChecked == true)
            {
                selectType = 4;
                if (typeB1Radio.IsChecked == true)
                {
                    selectType = 1;
                }
                radAdjustEnableDisable();
            }
        }


        //---Custom---------------
        private void cmbCode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignored while LoadCorrnLst or SelectCode fill or select the list.
            if (hrsIsLoading == true)
            {
                return;
            }

            // The code text box is what every query reads, so it is updated before the dates are
            // loaded.
            codeTextBox.Text = codeComboBox.SelectedItem.ToString();
            DateForCombo();
            // Selecting the first date fires cmdCustDate_SelectionChanged, because DateForCombo
            // has lowered isLoadingCust by now, and that handler reads the row into the controls.
            fromDateComboBox.SelectedIndex = 0;
        }

        private void DateForCombo()
        {
            // Lists the current code's from-dates oldest first. The query uses LIKE, so % or _ in
            // the code act as wildcards.
            string sqlStr = "Select [FromDate] from [TimeCorrection] where [Code] like '" + SqlText(codeTextBox.Text) + "'";
            DataTable dt = new DataTable();
            dt = (DataTable)DBModule.GetDataTable(sqlStr, "LeoMaster", true);

            DataTable dtbl = new DataTable();
            //----Add colums in Table-------
            dtbl.Columns.Add(new DataColumn("FromDate", System.Type.GetType("System.String")));
            //----Fetch the records from Combo-----
            DateTime dd, min;
            string[] tcorrstr;
            // Copies the dates into a one-column string table so that rows can be swapped in place
            // while sorting.
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                DataRow dRow;
                dRow = dtbl.NewRow();
                dRow[0] = dt.Rows[i][0].ToString();
                dtbl.Rows.Add(dRow);
            }

            //---Sort the records in Column--
            string str1 = "";
            // Clearing and refilling the combo under isLoadingCust keeps
            // cmdCustDate_SelectionChanged from firing along the way.
            isLoadingCust = true;
            fromDateComboBox.Items.Clear();
            for (int i = 0; i <= dtbl.Rows.Count - 1; i++)
            {
                // Stored dates are split as day/month/year, so each value needs three numeric
                // parts; otherwise Convert.ToInt32 or the index throws.
                tcorrstr = dtbl.Rows[i]["FromDate"].ToString().Split('/');


                dd = new DateTime(System.Convert.ToInt32(tcorrstr[2]), System.Convert.ToInt32(tcorrstr[1]), System.Convert.ToInt32(tcorrstr[0]));
                str1 = dd.ToString("yyyy-MMM-dd");
                // Selection sort: every later row dated before dd is swapped into position i and
                // becomes the new dd, so position i ends with the earliest remaining date. For
                // 05/03/2001, 01/01/1999 and 10/10/2000 the combo gets 1999-Jan-01, 2000-Oct-10
                // and 2001-Mar-05.
                for (int j = i + 1; j <= dtbl.Rows.Count - 1; j++)
                {
                    tcorrstr = dtbl.Rows[j]["FromDate"].ToString().Split('/');


                    min = new DateTime(System.Convert.ToInt32(tcorrstr[2]), System.Convert.ToInt32(tcorrstr[1]), System.Convert.ToInt32(tcorrstr[0]));

                    //===Compare to the Dates=========
                    if (min.CompareTo(dd) < 0)
                    {
                        str1 = min.ToString("yyyy-MMM-dd");

                        //-- Exchange the Values----
                        dtbl.Rows[j]["FromDate"] = dtbl.Rows[i]["FromDate"];
                        // The moved-in date is written back as dd/MM/yyyy so that later passes
                        // split it the same way.
                        dtbl.Rows[i]["FromDate"] = min.ToString("dd/MM/yyyy");


                        tcorrstr = dtbl.Rows[i]["FromDate"].ToString().Split('/');

                        dd = new DateTime(System.Convert.ToInt32(tcorrstr[2]), System.Convert.ToInt32(tcorrstr[1]), System.Convert.ToInt32(tcorrstr[0]));


                    }
                }
                // Shown as yyyy-MMM-dd; the handlers parse this text back with Convert.ToDateTime
                // and re-format it as dd/MM/yyyy for the queries.
                fromDateComboBox.Items.Add(str1); //--Add min time----
            }


            isLoadingCust = false;

        }

        /// <summary>
        /// Reads the row for the chosen from-date and code and loads it: the date text, TCorZone
        /// into the zone box and TCor through DecodeCorrectionCode.
        /// </summary>
        private void cmdCustDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isLoadingCust == true)
            {
                return;
            }
            // The combo text is parsed back to a date so it can be re-formatted as the stored
            // dd/MM/yyyy.
            DateTime dt = Convert.ToDateTime(fromDateComboBox.SelectedItem);

            fromDateTextBox.Text = fromDateComboBox.SelectedItem.ToString();


            string sqlStr = "Select * from [TimeCorrection] where [FromDate]='" + dt.ToString("dd/MM/yyyy") + "' and [Code] like '" + SqlText(codeTextBox.Text) + "'";

            DataTable dt1 = new DataTable();
            dt1 = (DataTable)DBModule.GetDataTable(sqlStr, "LeoMaster", true);

            // Rows[0] needs the row to exist; an empty result throws here.
            SetZoneText(Convert.ToString(dt1.Rows[0]["TCorZone"]));
            DecodeCorrectionCode(Convert.ToString(dt1.Rows[0]["TCor"]));
        }

        /// <summary>
        /// Puts a date picked in fromDatePicker into fromDateTextBox, the value that save and
        /// delete parse, so a from-date can be entered that is not in the combo.
        /// </summary>
        private void cmbDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared picker gives null and leaves the text as it is.
            if (fromDatePicker.SelectedDate == null)
            {
                return;
            }
            isLoadingCust = true;
            DateTime dt = fromDatePicker.SelectedDate.Value;
            fromDateTextBox.Text = dt.ToString("yyyy-MMM-dd");
            isLoadingCust = false;
        }

        /// <summary>
        /// Maps the zone position back to its letter: positions 0 to 5 give D, T, H, L, S and W,
        /// and any other index, including -1 for no selection, gives S. adjustRadio calls it
        /// directly with null arguments.
        /// </summary>
        private void cmbDpD_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if ((isLoadingZone == true))
            {
                return;
            }

            switch (zoneComboBox.SelectedIndex)
            {
                case 0:
                    {
                        this.tCor = "D";
                        break;
                    }
                case 1:
                    {
                        this.tCor = "T";
                        break;
                    }
                case 2:
                    {
                        tCor = "H";
                        break;
                    }
                case 3:
                    {
                        tCor = "L";
                        break;
                    }
                case 4:
                    {
                        tCor = "S";
                        break;
                    }
                case 5:
                    {
                        tCor = "W";
                        break;
                    }
                default:
                    {
                        tCor = "S";
                        break;
                    }
            }
        }

        /// <summary>
        /// Saves the controls as a row for the code and the date in fromDateTextBox. An existing
        /// row is updated after a Yes and a missing one is inserted; the change is also copied to
        /// the LeoUser store tagged Upd or Add. The date list is rebuilt at the end either way,
        /// even after No.
        /// </summary>
        private void btnSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string sqlstr = "";
            // The text is parsed with Convert.ToDateTime, so it must be a date the current culture
            // can read; a failure throws before anything is written.
            DateTime dt = Convert.ToDateTime(fromDateTextBox.Text);
            string[] parms = new string[5];
            parms[0] = "Select count(*) from [TimeCorrection] where [FromDate]='" + dt.ToString("dd/MM/yyyy") + "' and [Code] like '" + SqlText(codeTextBox.Text) + "'";

            string task = "Add";

            string str2 = "";
            // The ModifyDate timestamp is built without zero padding, so 9:05:02 is written as
            // 9:5:2.
            string dttime = DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day + " " + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second;
            // tCorrStr has to be rebuilt before either statement uses it.
            adjustRadio();

            int count = Convert.ToInt32(DBModule.GetExecuteScalar(parms[0], "LeoMaster", true));

            // A non-zero count means this code already has a row for that date.
            if (count > 0)
            {
                MessageBoxResult yds = MessageBox.Show("Do u want to update this record. You want to Continue?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);

                if (yds == MessageBoxResult.Yes)
                {
                    task = "Upd";
                    // Only TCor, TCorZone and ModifyDate change; Code and FromDate pick the row.
                    sqlstr = "update [TimeCorrection] set [TCor]='" + SqlText(tCorrStr) + "',[TCorZone]='" + SqlText(zoneTextBox.Text) + "',ModifyDate='" + dttime + "' where [Code] like '" + SqlText(codeTextBox.Text) + "' and [FromDate]='" + dt.ToString("dd/MM/yyyy") + "'";
                    DBModule.GetExecuteNonQuery(sqlstr, "LeoMaster", true);
                    //------------
                    sqlstr = "Select * from [TimeCorrection] where [Code] like '" + SqlText(codeTextBox.Text) + "' and [FromDate]='" + dt.ToString("dd/MM/yyyy") + "'";
                    DataTable dtbk = new DataTable();
                    // The updated row is read back so that the copy holds the stored values.
                    dtbk = (DataTable)DBModule.GetDataTable(sqlstr, "LeoMaster", true);
                    if (dtbk.Rows.Count > 0)
                    {
                        // CreateTable("TimeCorrection") is called before the insert into the
                        // LeoUser store here, and likewise in the add and delete paths.
                        DBModule.CreateTable("TimeCorrection");
                        sqlstr = "Insert into [TimeCorrection]([Code],[TCor],[FromDate],[TCorZone],ModifyDate,RecordType,NewName) values('" + SqlText(dtbk.Rows[0]["Code"].ToString()) + "','" + SqlText(dtbk.Rows[0]["TCor"].ToString()) + "','" + SqlText(dtbk.Rows[0]["FromDate"].ToString()) + "','" + SqlText(dtbk.Rows[0]["TCorZone"].ToString()) + "','" + dttime + "','" + task + "','" + str2 + "')";
                        DBModule.GetExecuteNonQuery(sqlstr, "LeoUser", true, "LeoStar");
                    }
                }
            }
            else
            {
                if (count == 0)
                {
                    task = "Add";
                    // Counted before the insert: zero means the code is new and the code list must
                    // be reloaded.
                    parms[0] = "Select count(*) from [TimeCorrection] where [Code] like '" + SqlText(codeTextBox.Text) + "'";
                    count = Convert.ToInt32(DBModule.GetExecuteScalar(parms[0], "LeoMaster", true));

                    sqlstr = "Insert into [TimeCorrection]([Code],[TCor],[FromDate],[TCorZone],ModifyDate) values('" + SqlText(codeTextBox.Text) + "','" + SqlText(tCorrStr) + "','" + dt.ToString("dd/MM/yyyy") + "','" + SqlText(zoneTextBox.Text) + "','" + dttime + "')";
                    DBModule.GetExecuteNonQuery(sqlstr, "LeoMaster", true);

                    DBModule.CreateTable("TimeCorrection");

                    // Same values as the LeoMaster insert, plus RecordType Add and an empty
                    // NewName.
                    sqlstr = "Insert into [TimeCorrection]([Code],[TCor],[FromDate],[TCorZone],ModifyDate,RecordType,NewName) values('" + SqlText(codeTextBox.Text) + "','" + SqlText(tCorrStr) + "','" + dt.ToString("dd/MM/yyyy") + "','" + SqlText(zoneTextBox.Text) + "','" + dttime + "','" + task + "','" + str2 + "')";

                    DBModule.GetExecuteNonQuery(sqlstr, "LeoUser", true, "LeoStar");

                    // A new code is added to codeComboBox and selected without loading its dates;
                    // DateForCombo below fills them.
                    if (count == 0)
                    {
                        LoadCorrnLst();
                        SelectCode(codeTextBox.Text);
                    }
                    MessageBox.Show("Record Inserted..");
                }
            }
            // isLoadingCust is raised inside, so the rebuilt list has no selection and no row is
            // re-read.
            DateForCombo();
        }

        /// <summary>
        /// After a Yes, deletes the row for the code and the date in fromDateTextBox, copies it to
        /// the LeoUser store tagged Del, and reloads the lists.
        /// </summary>
        private void btnDeleteRec_Click(object sender, System.Windows.RoutedEventArgs e)
        {

            DateTime dt = Convert.ToDateTime(fromDateTextBox.Text);
            string sqlt = "";
            string str2 = "";
            string dttime = DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day + " " + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second;
            string task = "Del";

            MessageBoxResult yds = MessageBox.Show("Do u want to delete this record??", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
            if (yds == MessageBoxResult.Yes)
            {
                // Counted before deleting: a count of 1 means the row being removed, if it exists,
                // is the code's only one.
                sqlt = "Select count(*) from [TimeCorrection] where [Code] like '" + SqlText(codeTextBox.Text) + "'";

                int count = Convert.ToInt32(DBModule.GetExecuteScalar(sqlt, "LeoMaster", true));


                // The row is read before the delete so its values can still be copied afterwards.
                sqlt = "Select * from [TimeCorrection] where [FromDate]='" + dt.ToString("dd/MM/yyyy") + "' and [Code] like '" + SqlText(codeTextBox.Text) + "'";
                DataTable dtbk = new DataTable();
                dtbk = (DataTable)DBModule.GetDataTable(sqlt, "LeoMaster", true);

                sqlt = "Delete from [TimeCorrection] where [FromDate]='" + dt.ToString("dd/MM/yyyy") + "' and [Code] like '" + SqlText(codeTextBox.Text) + "'";
                DBModule.GetExecuteNonQuery(sqlt, "LeoMaster", true);

                DBModule.CreateTable("TimeCorrection");
                //'------------
                if (dtbk.Rows.Count > 0)
                {

                    sqlt = "Insert into [TimeCorrection]([Code],[TCor],[FromDate],[TCorZone],ModifyDate,RecordType,NewName) values('" + SqlText(Convert.ToString(dtbk.Rows[0]["Code"])) + "','" + SqlText(Convert.ToString(dtbk.Rows[0]["TCor"])) + "','" + SqlText(Convert.ToString(dtbk.Rows[0]["FromDate"])) + "','" + SqlText(Convert.ToString(dtbk.Rows[0]["TCorZone"])) + "','" + dttime + "','" + task + "','" + str2 + "')";

                    DBModule.GetExecuteNonQuery(sqlt, "LeoUser", true, "LeoStar");
                }


                // The code has left the table, so the code list is reloaded; when codes remain,
                // selecting index 0 runs cmbCode_SelectionChanged, which loads the first code's
                // dates.
                if (count == 1)
                {
                    LoadCorrnLst();
                    codeComboBox.SelectedIndex = 0;
                }

                // Refills the date list for the code now in codeTextBox and selects its first
                // date, which fires cmdCustDate_SelectionChanged and loads that row.
                DateForCombo();
                fromDateComboBox.SelectedIndex = 0;
            }
        }
        #endregion
    }
}
