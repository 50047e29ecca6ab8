/*
 * Edits festival and event definitions kept in the EventMaster table, one record at a time. The
 * caller fills the private fields through the Get/Set pairs and hands over a DataView of events
 * with a record index. Window_Loaded then fills the combo boxes from those fields and the name
 * arrays, and ShowCategoryFields shows only the inputs the selected category uses.
 * SaveButton_Click packs the inputs into an EventVal number and a comma-separated SpecialRule
 * string and inserts or updates rows. ReloadEvents then re-reads each event of the view so the
 * same list can be stepped through with the previous and next buttons. Place data comes from
 * country and city loader classes whose entries are '#'-separated strings, and several Loading
 * flags keep selection changes made from code from running the user handlers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup.Localizer;
using System.Windows.Media;
using CityDB;
using DallaRa;

namespace Horoscope
{
    public sealed partial class FestivalInputBox : Window
    {
        /// <summary>
        /// Builds only the XAML controls; every list and value is loaded later in Window_Loaded, so
        /// the caller can fill fields through the Set methods between construction and showing the
        /// window.
        /// </summary>
        public FestivalInputBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passed unchanged as the integer argument to the Country constructor, to each city
        /// loader's Initialize call and to StateCode.InitializeStateArray.
        /// </summary>
        const int cioffs = 15026574;

        /// <summary>
        /// Created in Window_Loaded before LoadAyanamsas, which needs it to turn a stored ayanamsa
        /// character into a list position; ShowEventRecord uses it the same way.
        /// </summary>
        Astronomy m_Astronomy;
        /// <summary>
        /// Raised while CategoryCombo is filled or set from code, so CategoryCombo_SelectionChanged
        /// does not treat that change as a user choice and run ShowCategoryFields a second time.
        /// </summary>
        bool m_CategoryLoading;
        /// <summary>
        /// Position of the selected category in m_Categories. The same number is the EventCategory
        /// value in the database: SaveButton_Click stores CategoryCombo.SelectedIndex, and
        /// ReloadEvents maps the stored number back through m_Categories, so the array order must
        /// match the stored codes.
        /// </summary>
        int m_CategoryIndex;
        /// <summary>
        /// These name arrays feed the combo boxes and the decoding in ReloadEvents and
        /// ShowEventRecord. Their positions double as stored numbers (a month at index 2 is saved
        /// as month 3), so reordering any of them changes how saved records read back.
        /// </summary>
        string[] m_Categories;
        string[] m_Pakshas;
        string[] m_Months;
        string[] m_SolarMonths;
        string[] m_Mahs;
        string[] m_Rasis;
        string[] m_Nakshatras;
        /// <summary>
        /// m_RuleNames and m_RuleCodes are parallel by index: RuleCombo shows the names,
        /// SaveButton_Click writes the code at the same index, and LoadRules finds a stored code by
        /// looking for a name that ends with that code in parentheses.
        /// </summary>
        string[] m_RuleNames;
        string[] m_RuleCodes;
        /// <summary>
        /// First-condition list for RuleCombo positions 8 to 17, 20 and 21; m_Conditions serves the
        /// other rules and RuleSecondBox (see LoadRuleConditions).
        /// </summary>
        string[] m_SpecialConditions;
        string[] m_Conditions;
        string[] m_Weekdays;
        /// <summary>
        /// Raised while MonthCombo is refilled or set from code, so MonthCombo_SelectionChanged
        /// leaves m_Month, m_SolarMonth and the date list alone.
        /// </summary>
        bool m_MonthLoading;
        /// <summary>
        /// Shared guard for the rule, condition, tithi, date, weekday and ordinal combos; each of
        /// their SelectionChanged handlers returns at once while it is raised.
        /// </summary>
        bool m_ListLoading;
        /// <summary>
        /// Location helpers created in Window_Loaded. m_CityVar is filled in place by the city
        /// loader classes through ref arguments and then copied into m_CityTable by FillCityTable.
        /// </summary>
        Country m_Country;
        StateCode m_StateCode;
        GlobalCityVar m_CityVar;
        /// <summary>
        /// m_CountryLoading and m_CityLoading guard the country and city handlers; m_CityLoading
        /// also stops CityBox_TextChanged from searching when the text is set from code.
        /// </summary>
        bool m_CountryLoading;
        bool m_CityLoading;
        /// <summary>
        /// Code at the same index as the selected country name in m_Country.CountryCode. Its first
        /// letter picks the city loader in LoadCountryCities, and ShowEventRecord sets it to null
        /// when no country ends up selected.
        /// </summary>
        string m_CountryCode;
        /// <summary>
        /// Rebuilt by FillCityTable. Row position equals the Id column and the index into
        /// m_CityVar.GlobalCityData, which lets the city code read coordinates by
        /// CityCombo.SelectedIndex.
        /// </summary>
        DataTable m_CityTable;
        /// <summary>
        /// Built by ReloadEvents with the columns ShowEventRecord reads; its DefaultView replaces
        /// m_EventView.
        /// </summary>
        DataTable m_EventTable;

        string m_GroupName;

        public string GetGroupName()
        {
            return m_GroupName;
        }

        public void SetGroupName(string value)
        {
            m_GroupName = value;
        }

        /// <summary>
        /// Paksha name as it appears in the paksha lists. ShowEventRecord takes it from the Mah
        /// column or, for category 5, derives it from a tithi over 15.
        /// </summary>
        string m_Paksha;

        public string GetPaksha()
        {
            return m_Paksha;
        }

        public void SetPaksha(string value)
        {
            m_Paksha = value;
        }

        /// <summary>
        /// Tithi within a paksha, 1 to 15 and possibly fractional. A stored tithi over 15 belongs
        /// to the second paksha and is reduced by 15 before it lands here, so 20 becomes 5.
        /// </summary>
        double m_TithiValue;

        public double GetTithiValue()
        {
            return m_TithiValue;
        }

        public void SetTithiValue(double value)
        {
            m_TithiValue = value;
        }

        /// <summary>
        /// Day of the month that LoadDates selects in DateCombo; ShowEventRecord resets it to 0 for
        /// a record without a day.
        /// </summary>
        int m_Day;

        public int GetDay()
        {
            return m_Day;
        }

        public void SetDay(int value)
        {
            m_Day = value;
        }

        /// <summary>
        /// Lunar month name selected in MahCombo for categories 2 and 8.
        /// </summary>
        string m_Mah;

        public string GetMah()
        {
            return m_Mah;
        }

        public void SetMah(string value)
        {
            m_Mah = value;
        }

        /// <summary>
        /// Month name for categories 1 and 5; MonthCombo_SelectionChanged updates it only for
        /// category 5.
        /// </summary>
        string m_Month;

        public string GetMonth()
        {
            return m_Month;
        }

        public void SetMonth(string value)
        {
            m_Month = value;
        }

        /// <summary>
        /// Category display name; LoadCategories selects it and takes its position as
        /// m_CategoryIndex.
        /// </summary>
        string m_Category;

        public string GetCategory()
        {
            return m_Category;
        }

        public void SetCategory(string value)
        {
            m_Category = value;
        }

        /// <summary>
        /// m_Rasi and m_Nakshatra both target RasiCombo, which holds one list or the other
        /// depending on the category.
        /// </summary>
        string m_Rasi;

        public string GetRasi()
        {
            return m_Rasi;
        }

        public void SetRasi(string value)
        {
            m_Rasi = value;
        }

        string m_Nakshatra;

        public string GetNakshatra()
        {
            return m_Nakshatra;
        }

        public void SetNakshatra(string value)
        {
            m_Nakshatra = value;
        }

        /// <summary>
        /// Weekday name shown in the shared MahCombo for categories 4 and 5.
        /// </summary>
        string m_Weekday;

        public string GetWeekday()
        {
            return m_Weekday;
        }

        public void SetWeekday(string value)
        {
            m_Weekday = value;
        }

        /// <summary>
        /// 1-based weekday number for category 10. ShowCategoryFields selects WeekdayCombo at this
        /// value minus 1, and WeekdayCombo_SelectionChanged stores the selection plus 1.
        /// </summary>
        int m_OrdinalIndex;

        public int GetOrdinalIndex()
        {
            return m_OrdinalIndex;
        }

        public void SetOrdinalIndex(int value)
        {
            m_OrdinalIndex = value;
        }

        /// <summary>
        /// 1-based position in the First/Second/Third/Last list for category 10, kept the same way
        /// as m_OrdinalIndex.
        /// </summary>
        int m_OrdinalWeekdayIndex;

        public int GetOrdinalWeekdayIndex()
        {
            return m_OrdinalWeekdayIndex;
        }

        public void SetOrdinalWeekdayIndex(int value)
        {
            m_OrdinalWeekdayIndex = value;
        }

        string m_EventName;

        public string GetEventName()
        {
            return m_EventName;
        }

        public void SetEventName(string value)
        {
            m_EventName = value;
        }

        string m_EventText;

        public string GetEventText()
        {
            return m_EventText;
        }

        public void SetEventText(string value)
        {
            m_EventText = value;
        }

        string m_EventTextHindi;

        public string GetEventTextHindi()
        {
            return m_EventTextHindi;
        }

        public void SetEventTextHindi(string value)
        {
            m_EventTextHindi = value;
        }

        /// <summary>
        /// Rule code taken from the first comma field of SpecialRule. Codes starting with "SR+" or
        /// "SS+" carry a typed value that LoadRules and ShowEventRecord split back into a rule
        /// position and RuleValueBox text.
        /// </summary>
        string m_SpecialRule;

        public string GetSpecialRule()
        {
            return m_SpecialRule;
        }

        public void SetSpecialRule(string value)
        {
            m_SpecialRule = value;
        }

        /// <summary>
        /// 0-based position in RuleFirstBox. It is stored in SpecialRule as position plus 1 and
        /// turned back by ShowEventRecord, where -1 stands for no condition.
        /// </summary>
        int m_RuleFirstIndex;

        public int GetRuleFirstIndex()
        {
            return m_RuleFirstIndex;
        }

        public void SetRuleFirstIndex(int value)
        {
            m_RuleFirstIndex = value;
        }

        /// <summary>
        /// Same as m_RuleFirstIndex, for RuleSecondBox.
        /// </summary>
        int m_RuleSecondIndex;

        public int GetRuleSecondIndex()
        {
            return m_RuleSecondIndex;
        }

        public void SetRuleSecondIndex(int value)
        {
            m_RuleSecondIndex = value;
        }

        string m_Remark;

        public string GetRemark()
        {
            return m_Remark;
        }

        public void SetRemark(string value)
        {
            m_Remark = value;
        }

        /// <summary>
        /// Single-character ayanamsa code; a space stands for none, and LoadAyanamsas and
        /// ShowEventRecord then clear the selection.
        /// </summary>
        char m_AyanamsaChar;

        public char GetAyanamsaChar()
        {
            return m_AyanamsaChar;
        }

        public void SetAyanamsaChar(char value)
        {
            m_AyanamsaChar = value;
        }

        /// <summary>
        /// Holds "Yes" or "No" as produced by ReloadEvents; only "Yes" ticks AdhikMahCheck.
        /// m_MasikFlag follows the same rule for MasikFestivalCheck.
        /// </summary>
        string m_AdhikMahRule;

        public string GetAdhikMahRule()
        {
            return m_AdhikMahRule;
        }

        public void SetAdhikMahRule(string value)
        {
            m_AdhikMahRule = value;
        }

        string m_MasikFlag;

        public string GetMasikFlag()
        {
            return m_MasikFlag;
        }

        public void SetMasikFlag(string value)
        {
            m_MasikFlag = value;
        }

        int m_SortOrder;

        public int GetSortOrder()
        {
            return m_SortOrder;
        }

        public void SetSortOrder(int value)
        {
            m_SortOrder = value;
        }

        /// <summary>
        /// EventID of the record on screen; DeleteButton_Click deletes it and the Yes branch of
        /// SaveButton_Click updates it.
        /// </summary>
        int m_EventId;

        public int GetEventId()
        {
            return m_EventId;
        }

        public void SetEventId(int value)
        {
            m_EventId = value;
        }

        string m_SolarMonth;

        public string GetSolarMonth()
        {
            return m_SolarMonth;
        }

        public void SetSolarMonth(string value)
        {
            m_SolarMonth = value;
        }

        /// <summary>
        /// View of the events being browsed. The record index points into it, and navigation,
        /// delete and save all work through it, so the caller sets it before the window is used.
        /// </summary>
        DataView m_EventView;

        public DataView GetEventView()
        {
            return m_EventView;
        }

        public void SetEventView(DataView value)
        {
            m_EventView = value;
            // The sort string is kept apart so ReloadEvents can put the same order on the view it
            // creates; value must not be null here.
            m_EventSort = m_EventView.Sort;
        }

        string m_EventSort;

        public string GetEventSort()
        {
            return m_EventSort;
        }

        /// <summary>
        /// Position in m_EventView of the record on screen; the navigation buttons and ReloadEvents
        /// keep it within bounds.
        /// </summary>
        int m_RecordIndex;

        public int GetRecordIndex()
        {
            return m_RecordIndex;
        }

        public void SetRecordIndex(int value)
        {
            m_RecordIndex = value;
        }

        /// <summary>
        /// The location fields below are filled by ShowEventRecord from the Place column or set by
        /// the caller, and are shown by Window_Loaded and ShowEventRecord.
        /// </summary>
        string m_CountryName;

        public string GetCountryName()
        {
            return m_CountryName;
        }

        public void SetCountryName(string value)
        {
            m_CountryName = value;
        }
        string m_CityName;

        public string GetCityName()
        {
            return m_CityName;
        }

        public void SetCityName(string value)
        {
            m_CityName = value;
        }

        string m_Latitude;

        public string GetLatitude()
        {
            return m_Latitude;
        }

        public void SetLatitude(string value)
        {
            m_Latitude = value;
        }

        string m_Longitude;

        public string GetLongitude()
        {
            return m_Longitude;
        }

        public void SetLongitude(string value)
        {
            m_Longitude = value;
        }

        string m_StateName;

        public string GetStateName()
        {
            return m_StateName;
        }

        public void SetStateName(string value)
        {
            m_StateName = value;
        }

        // RUN AT WINDOW LOAD

        void ApplyColors()
        {
            // COLOR START
            this.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);

            // Each control gets its own new brush from the current GlobalState theme colors:
            // command buttons first, then label foregrounds and backgrounds, then the input
            // controls.
            CloseButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            CloseButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);

            SaveButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            SaveButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);

            DeleteButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            DeleteButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);

            PrevRecordButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            PrevRecordButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);

            NextRecordButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            NextRecordButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);

            TitleText.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
            TitleText.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);

            RuleFirstLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            AyanamsaLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            GroupLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            DateLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            RemarkLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            OptionsLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            EventNameLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            EventTextLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            RuleSecondLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            MahLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            MonthLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            PakshaLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            RasiLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            RuleLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            TithiLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            CategoryLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            CityLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            CountryLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            LatitudeLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            LongitudeLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            StateLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            AdhikMahCheck.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            MasikFestivalCheck.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            WeekdayLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            OrdinalLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);

            RuleFirstLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            AyanamsaLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            GroupLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            DateLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            RemarkLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            OptionsLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            EventNameLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            EventTextLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            RuleSecondLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            MahLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            MonthLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            PakshaLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            RasiLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            RuleLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            TithiLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            CategoryLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            CityLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            CountryLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            LatitudeLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            LongitudeLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            StateLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            WeekdayLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
            OrdinalLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);

            RuleFirstBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            AyanamsaBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            GroupCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            DateCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            RuleSecondBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            MahCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            MonthCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            PakshaCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            RasiCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            RuleCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            TithiCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            CategoryCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            CityCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            CityBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            CountryCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            TithiFractionBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            DateFractionBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            WeekdayCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            OrdinalCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);

            RuleFirstBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            AyanamsaBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            GroupCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            DateCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            RuleSecondBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            MahCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            MonthCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            PakshaCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            RasiCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            RuleCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            TithiCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            CategoryCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            CityCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            CityBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            CountryCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            WeekdayCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            OrdinalCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);

            // The text boxes take the drop-down colors as well.
            RemarkBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            EventTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            EventTextHindiBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            EventNameBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            RuleValueBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            LatitudeBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            LongitudeBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            StateBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);

            RemarkBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            EventTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            EventTextHindiBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            EventNameBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            RuleValueBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            LatitudeBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            LongitudeBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            StateBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);

            // COLOR END

            EventTextHindiBox.FontFamily = GlobalState.ThemeColors.zea;
            // The Hindi text box also takes its font family and size from the theme values zea and
            // zeb.
            EventTextHindiBox.FontSize = GlobalState.ThemeColors.zeb;
        }

        /// <summary>
        /// Runs once the window is shown: loads every list from the field values the caller set,
        /// then prepares the location helpers and restores the stored place.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Must exist before LoadAyanamsas, which asks it for the position of m_AyanamsaChar.
            m_Astronomy = new Astronomy();

            // COLOR START
            ApplyColors();
            // COLOR END 

            LoadGroups();
            // LoadMonths and LoadSolarMonths both refill MonthCombo, and LoadCategories then calls
            // ShowCategoryFields, which reloads the lists the current category needs; the later
            // call decides what each shared combo finally shows.
            LoadPakshas();
            LoadMonths();
            LoadMahs();
            LoadRasis();
            LoadNakshatras();
            LoadSolarMonths();

            EventTextBox.Text = m_EventText;
            EventTextHindiBox.Text = m_EventTextHindi;
            EventNameBox.Text = m_EventName;
            // LoadRules ends by calling LoadRuleConditions, so the condition lists match the rule
            // selected here.
            LoadRules();
            ShowRemark();
            LoadAyanamsas();
            LoadCategories();
            ShowAdhikMahRule();
            ShowMasikFlag();

            // The country list must exist before LoadCountries binds it to CountryCombo.
            m_Country = new Country(cioffs);
            m_CityVar = new GlobalCityVar();
            m_StateCode = new StateCode();

            // DBModule's path and password are taken from GlobalFunction.
            DBModule.DBPath = GlobalFunction.SetDBPath;
            DBModule.DBPassword = GlobalFunction.SetDBPassword;

            GlobalCityVar.CityFileExists = true;

            // CITY DATA SET

            LoadCountries();
            // When the caller supplied a city, its name goes into CityBox with m_CityLoading
            // raised, so CityBox_TextChanged does not start a search; the stored coordinates and
            // state are shown as they are.
            if (m_CityName != "")
            {
                m_CityLoading = true;
                CityBox.Text = m_CityName;
                m_CityLoading = false;
                LatitudeBox.Text = m_Latitude;
                LongitudeBox.Text = m_Longitude;
                StateBox.Text = m_StateName;
            }
        }
        /////////////////////////////////////////////////////////////////
        // LOAD DATA IN COMBO BOX
        private void LoadGroups()
        {
            // Group headers are EventMaster rows with GroupID 0; their EventName is the group
            // name. They are listed in EventID order, and the combo then selects m_GroupName.
            string sqlCmd;
            sqlCmd = "Select EventName from [EventMaster] where GroupID=0 order by EventID";

            DataTable dtEvent = DBModule.GetDataTable(sqlCmd, "LeoMaster", true);
            GroupCombo.Items.Clear();
            for (int i = 0; i < dtEvent.Rows.Count; i++)
            {
                GroupCombo.Items.Add(dtEvent.Rows[i]["EventName"]);
            }
            GroupCombo.SelectedItem = m_GroupName;
        }

        //load event paksha data
        private void LoadPakshas()
        {
            PakshaCombo.Items.Clear();
            for (int i = 0; i < m_Pakshas.Length; i++)
            {
                PakshaCombo.Items.Add(m_Pakshas[i]);
            }
            // Index 0 gives a default selection; setting SelectedItem to the stored name then
            // moves the selection to it when the name is in the list. The other loaders follow the
            // same pattern.
            PakshaCombo.SelectedIndex = 0;
            PakshaCombo.SelectedItem = m_Paksha;
        }

        //load event mas data
        private void LoadMonths()
        {
            // Raising m_MonthLoading keeps MonthCombo_SelectionChanged from overwriting m_Month
            // while the list is rebuilt.
            m_MonthLoading = true;
            MonthCombo.Items.Clear();
            for (int i = 0; i < m_Months.Length; i++)
            {
                MonthCombo.Items.Add(m_Months[i]);
            }
            MonthCombo.SelectedIndex = 0;
            MonthCombo.SelectedItem = m_Month;

            // February's length is set for the current year before the day count is read.
            // MonthDays is indexed by month number, so SelectedIndex 1 reads MonthDays[2],
            // February.
            CalculationHelpers.UpdateFebruaryDays(System.DateTime.Now.Year);
            LoadDates(CalculationHelpers.MonthDays[MonthCombo.SelectedIndex + 1]);
            m_MonthLoading = false;
        }

        //load event mah data
        private void LoadMahs()
        {
            // MahCombo is shared with the weekday list, so its source is detached and replaced
            // rather than appended to.
            MahCombo.ItemsSource = null;

            MahCombo.ItemsSource = m_Mahs;

            MahCombo.SelectedIndex = 0;
            MahCombo.SelectedItem = m_Mah;
        }

        //load event rashi data
        private void LoadRasis()
        {
            // Fills RasiCombo with rasi names and selects m_Rasi.
            RasiCombo.Items.Clear();
            for (int i = 0; i < m_Rasis.Length; i++)
            {
                RasiCombo.Items.Add(m_Rasis[i]);
            }
            RasiCombo.SelectedIndex = 0;
            RasiCombo.SelectedItem = m_Rasi;
        }

        //load event nakshatra data
        private void LoadNakshatras()
        {
            // Nakshatras reuse RasiCombo; ShowCategoryFields renames its label to Nakshatra for
            // category 9.
            RasiCombo.Items.Clear();
            for (int i = 0; i < m_Nakshatras.Length; i++)
            {
                RasiCombo.Items.Add(m_Nakshatras[i]);
            }
            RasiCombo.SelectedIndex = 0;
            RasiCombo.SelectedItem = m_Nakshatra;
        }

        /// <summary>
        /// Builds a 1 to 15 tithi list ending with a Fraction entry at index 15. A value over 16
        /// targets the month grid for category 3 (tithis in DateCombo, paksha names in MonthCombo);
        /// otherwise the list goes into TithiCombo in the mah grid.
        /// </summary>
        private void LoadTithis(int value)
        {
            if (value > 16)
            {
                m_ListLoading = true;
                DateCombo.Items.Clear();
                for (int i = 1; i <= 15; i++)
                {
                    DateCombo.Items.Add(i);
                }
                DateCombo.Items.Add("Fraction");
                DateCombo.SelectedIndex = 0;
                // A whole tithi has equal floor and ceiling: 7 selects item 7 and hides the
                // fraction box, while 7.5 (floor 7, ceiling 8) selects Fraction and shows 7.5 in
                // the box.
                if (Convert.ToInt32(Math.Floor(m_TithiValue)) == Convert.ToInt32(Math.Ceiling(m_TithiValue)))
                {
                    DateFractionBox.Visibility = System.Windows.Visibility.Collapsed;
                    DateCombo.SelectedItem = Convert.ToInt32(m_TithiValue);
                }
                else
                {
                    DateFractionBox.Visibility = System.Windows.Visibility.Visible;
                    DateCombo.SelectedItem = "Fraction";
                    DateFractionBox.Text = m_TithiValue.ToString();
                }
                m_ListLoading = false;
                // LOAD PAKSHA AGAIN
                m_MonthLoading = true;
                // For category 3 MonthCombo holds paksha names instead of months; m_MonthLoading
                // keeps the month handler from reading them.
                MonthCombo.Items.Clear();
                for (int i = 0; i < m_Pakshas.Length; i++)
                {
                    MonthCombo.Items.Add(m_Pakshas[i]);
                }
                MonthCombo.SelectedIndex = 0;
                MonthCombo.SelectedItem = m_Paksha;

                m_MonthLoading = false;
            }
            else
            {
                // Same list layout and fraction handling, using TithiCombo and TithiFractionBox in
                // the mah grid.
                m_ListLoading = true;
                TithiCombo.Items.Clear();
                for (int i = 1; i <= 15; i++)
                {
                    TithiCombo.Items.Add(i);
                }
                TithiCombo.Items.Add("Fraction");
                TithiCombo.SelectedIndex = 0;
                if (Convert.ToInt32(Math.Floor(m_TithiValue)) == Convert.ToInt32(Math.Ceiling(m_TithiValue)))
                {
                    TithiFractionBox.Visibility = System.Windows.Visibility.Collapsed;
                    TithiCombo.SelectedItem = Convert.ToInt32(m_TithiValue);
                }
                else
                {
                    TithiFractionBox.Visibility = System.Windows.Visibility.Visible;
                    TithiCombo.SelectedItem = "Fraction";
                    TithiFractionBox.Text = m_TithiValue.ToString();
                }
                m_ListLoading = false;
            }
        }

        /// <summary>
        /// Fills DateCombo with 1 to value and selects m_Day; a day outside that range, such as 31
        /// for a 30-day month, is not in the list.
        /// </summary>
        private void LoadDates(int value)
        {
            DateCombo.Items.Clear();
            for (int i = 1; i <= value; i++)
            {
                DateCombo.Items.Add(i);
            }
            DateCombo.SelectedIndex = 0;
            DateCombo.SelectedItem = m_Day;
        }

        /// <summary>
        /// Binds the category names, restores the stored category, records its position and shows
        /// that category's inputs, with m_CategoryLoading raised so the selection handler stays
        /// out.
        /// </summary>
        private void LoadCategories()
        {
            m_CategoryLoading = true;

            CategoryCombo.ItemsSource = null;

            CategoryCombo.ItemsSource = m_Categories;
            CategoryCombo.SelectedIndex = 0;
            CategoryCombo.SelectedItem = m_Category;
            m_CategoryIndex = CategoryCombo.SelectedIndex;
            ShowCategoryFields();
            m_CategoryLoading = false;
        }

        /// <summary>
        /// Puts weekday names into the shared MahCombo and selects m_Weekday.
        /// </summary>
        private void LoadWeekdays()
        {
            MahCombo.ItemsSource = null;

            MahCombo.ItemsSource = m_Weekdays;
            MahCombo.SelectedIndex = 0;
            MahCombo.SelectedItem = m_Weekday;
        }

        /// <summary>
        /// Solar months replace whatever MonthCombo held. The day count comes from MonthDays by
        /// month number, without the February update that LoadMonths makes.
        /// </summary>
        private void LoadSolarMonths()
        {
            m_MonthLoading = true;
            MonthCombo.Items.Clear();
            for (int i = 0; i < m_SolarMonths.Length; i++)
            {
                MonthCombo.Items.Add(m_SolarMonths[i]);
            }
            MonthCombo.SelectedIndex = 0;
            MonthCombo.SelectedItem = m_SolarMonth;
            LoadDates(CalculationHelpers.MonthDays[MonthCombo.SelectedIndex + 1]);
            m_MonthLoading = false;
        }

        /// <summary>
        /// Hides every optional grid and then shows the ones the category uses, reloading their
        /// lists: 1 month and date; 2 and 8 mah and tithi; 3 paksha and tithi in the month grid; 4
        /// weekday and tithi in the mah grid; 5 both grids; 6 rasi with ayanamsa; 7 solar month and
        /// date; 9 nakshatra; 10 solar month, date and ordinal weekday. Other positions show none
        /// of them.
        /// </summary>
        private void ShowCategoryFields()
        {
            MahGrid.Visibility = System.Windows.Visibility.Collapsed;
            MonthGrid.Visibility = System.Windows.Visibility.Collapsed;
            RasiGrid.Visibility = System.Windows.Visibility.Collapsed;
            AyanamsaLabel.Visibility = System.Windows.Visibility.Collapsed;
            AyanamsaBox.Visibility = System.Windows.Visibility.Collapsed;
            OrdinalGrid.Visibility = System.Windows.Visibility.Collapsed;

            if (m_CategoryIndex == 1)
            {
                MonthLabel.Content = "Month";
                DateLabel.Content = "Date";
                LoadMonths();
                MonthGrid.Visibility = System.Windows.Visibility.Visible;
            }
            else if (m_CategoryIndex == 2 || m_CategoryIndex == 8)
            {
                MahLabel.Content = "Mah";
                LoadMahs();
                LoadTithis(15);
                MahGrid.Visibility = System.Windows.Visibility.Visible;
            }
            else if (m_CategoryIndex == 6)
            {
                RasiLabel.Content = "Rasi";
                LoadRasis();
                RasiGrid.Visibility = System.Windows.Visibility.Visible;
                AyanamsaLabel.Visibility = System.Windows.Visibility.Visible;
                AyanamsaBox.Visibility = System.Windows.Visibility.Visible;
            }
            else if (m_CategoryIndex == 9)
            {
                RasiLabel.Content = "Nakshatra";
                LoadNakshatras();
                RasiGrid.Visibility = System.Windows.Visibility.Visible;
            }
            else if (m_CategoryIndex == 3)
            {
                // Labels read Paksh and Tithi; LoadTithis(30) fills DateCombo with tithis and
                // MonthCombo with paksha names.
                MonthLabel.Content = "Paksh";
                DateLabel.Content = "Tithi";
                LoadTithis(30);
                MonthGrid.Visibility = System.Windows.Visibility.Visible;
            }
            else if (m_CategoryIndex == 4)
            {
                // The mah grid is reused with weekdays in MahCombo, labelled Day.
                MahLabel.Content = "Day";
                LoadWeekdays();
                LoadTithis(15);
                MahGrid.Visibility = System.Windows.Visibility.Visible;
            }
            else if (m_CategoryIndex == 5)
            {
                // Category 5 shows both grids: month and date from LoadMonths, and weekday with
                // tithi in the mah grid.
                MonthLabel.Content = "Month";
                DateLabel.Content = "Date";
                LoadMonths();
                MonthGrid.Visibility = System.Windows.Visibility.Visible;
                LoadWeekdays();
                LoadTithis(15);
                MahGrid.Visibility = System.Windows.Visibility.Visible;
            }
            else if (m_CategoryIndex == 7)
            {
                MonthLabel.Content = "Month";
                DateLabel.Content = "Date";
                LoadSolarMonths();
                MonthGrid.Visibility = System.Windows.Visibility.Visible;
            }
            else if (m_CategoryIndex == 10)
            {
                MonthLabel.Content = "Month";
                DateLabel.Content = "Date";
                LoadSolarMonths();
                MonthGrid.Visibility = System.Windows.Visibility.Visible;
                OrdinalGrid.Visibility = System.Windows.Visibility.Visible;

                // The stored 1-based values pick the list positions, so m_OrdinalWeekdayIndex 2
                // selects Second at index 1.
                m_ListLoading = true;
                WeekdayCombo.ItemsSource = null;

                WeekdayCombo.ItemsSource = m_Weekdays;
                WeekdayCombo.SelectedIndex = m_OrdinalIndex - 1;
                string[] fSatSun = { "First", "Second", "Third", "Last" };

                OrdinalCombo.ItemsSource = null;

                OrdinalCombo.ItemsSource = fSatSun;
                OrdinalCombo.SelectedIndex = m_OrdinalWeekdayIndex - 1;
                m_ListLoading = false;
            }
        }

        /// <summary>
        /// Stores the user's category choice and swaps the visible inputs; skipped while the list
        /// is loaded from code.
        /// </summary>
        private void CategoryCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_CategoryLoading) return;
            m_CategoryIndex = CategoryCombo.SelectedIndex;
            m_Category = CategoryCombo.SelectedItem.ToString();
            ShowCategoryFields();
        }

        /// <summary>
        /// Only categories 5 and 7 react to a month change: 5 stores the month and reloads that
        /// month's day count, 7 stores the solar month and offers 30 dates. Other categories keep
        /// the current date list.
        /// </summary>
        private void MonthCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_MonthLoading) return;
            if (m_CategoryIndex == 5)
            {
                m_Month = MonthCombo.SelectedItem.ToString();
                CalculationHelpers.UpdateFebruaryDays(System.DateTime.Now.Year);
                LoadDates(CalculationHelpers.MonthDays[MonthCombo.SelectedIndex + 1]);
            }
            else if (m_CategoryIndex == 7)
            {
                m_SolarMonth = MonthCombo.SelectedItem.ToString();
                LoadDates(30);
            }
        }

        /// <summary>
        /// Binds the rule names and selects the one matching m_SpecialRule, then loads the
        /// condition lists for that rule.
        /// </summary>
        private void LoadRules()
        {
            m_ListLoading = true;
            RuleCombo.ItemsSource = null;
            RuleCombo.ItemsSource = m_RuleNames;

            // A name ending in the stored code wrapped in parentheses wins. The SR+ and SS+ tests
            // do not depend on i, so when the first name does not match they decide on the first
            // pass: SR+ without Mu selects 6 and puts the text after + in the value box; SR+ or
            // SS+ ending in Mu select 18 or 19 and keep the text up to the first space, so "SR+8
            // Mu" shows 8.
            for (int i = 0; i < m_RuleNames.Length; i++)
            {
                if (m_RuleNames[i].EndsWith("(" + m_SpecialRule + ")"))
                {
                    RuleCombo.SelectedIndex = i;
                    break;
                }
                else if (m_SpecialRule.StartsWith("SR+") && !m_SpecialRule.EndsWith("Mu"))
                {
                    RuleCombo.SelectedIndex = 6;
                    RuleValueBox.Text = m_SpecialRule.Split('+')[1];
                    break;
                }
                else if (m_SpecialRule.StartsWith("SR+") && m_SpecialRule.EndsWith("Mu")) //SR+SA 8Mu
                {
                    RuleCombo.SelectedIndex = 18;
                    RuleValueBox.Text = m_SpecialRule.Split('+')[1].Split(' ')[0];
                    break;
                }
                else if (m_SpecialRule.StartsWith("SS+") && m_SpecialRule.EndsWith("Mu"))
                {
                    RuleCombo.SelectedIndex = 19;
                    RuleValueBox.Text = m_SpecialRule.Split('+')[1].Split(' ')[0];
                    break;
                }
            }
            // The flag is lowered before LoadRuleConditions, which raises and lowers it itself.
            m_ListLoading = false;
            LoadRuleConditions();
        }

        /// <summary>
        /// Chooses the first-condition list from the selected rule, binds the second list, and
        /// restores the stored 0-based positions under m_ListLoading so
        /// RuleFirstBox_SelectionChanged raises no warning.
        /// </summary>
        private void LoadRuleConditions()
        {
            m_ListLoading = true;

            RuleFirstBox.ItemsSource = null;
            // Rule positions 8 to 17, 20 and 21 use the special conditions.
            if ((RuleCombo.SelectedIndex > 7 && RuleCombo.SelectedIndex < 18) || RuleCombo.SelectedIndex == 21 || RuleCombo.SelectedIndex == 20)
            {
                RuleFirstBox.ItemsSource = m_SpecialConditions;
            }
            else
            {
                RuleFirstBox.ItemsSource = m_Conditions;
            }
            RuleFirstBox.SelectedIndex = m_RuleFirstIndex;
            RuleSecondBox.ItemsSource = null;

            RuleSecondBox.ItemsSource = m_Conditions;
            RuleSecondBox.SelectedIndex = m_RuleSecondIndex;
            m_ListLoading = false;
        }

        /// <summary>
        /// The box is left as it is when there is no remark.
        /// </summary>
        private void ShowRemark()
        {
            if (m_Remark != "")
                RemarkBox.Text = m_Remark;
        }

        /// <summary>
        /// Only the exact text "Yes" ticks the box; anything else, including an empty string,
        /// clears it.
        /// </summary>
        private void ShowAdhikMahRule()
        {
            if (m_AdhikMahRule == "Yes")
            {
                AdhikMahCheck.IsChecked = true;
            }
            else
            {
                AdhikMahCheck.IsChecked = false;
            }
        }

        /// <summary>
        /// Same rule as ShowAdhikMahRule, for the monthly festival flag.
        /// </summary>
        private void ShowMasikFlag()
        {
            if (m_MasikFlag == "Yes")
            {
                MasikFestivalCheck.IsChecked = true;
            }
            else
            {
                MasikFestivalCheck.IsChecked = false;
            }
        }

        /// <summary>
        /// Lists the ayanamsa names from GlobalState and selects the stored one;
        /// Astronomy.GetAyanamsaChar in SaveButton_Click maps a position back to the character.
        /// </summary>
        private void LoadAyanamsas()
        {
            AyanamsaBox.ItemsSource = null;

            AyanamsaBox.ItemsSource = GlobalState.AyanamsaNames;
            if (m_AyanamsaChar != ' ')
            {
                AyanamsaBox.SelectedIndex = m_Astronomy.GetAyanamsaIndex(m_AyanamsaChar);
            }
            else
            {
                AyanamsaBox.SelectedIndex = -1;
            }
        }

        //load location combobox
        private void LoadCountries()
        {
            // Binds the country names under m_CountryLoading and selects the stored country.
            // CountryName and CountryCode are read by the same index, which is how the code is
            // found.
            m_CountryLoading = true;
            CountryCombo.ItemsSource = null;
            //load all country
            CountryCombo.ItemsSource = m_Country.CountryName;
            CountryCombo.SelectedItem = m_CountryName;
            m_CountryLoading = false;

            if (m_CountryName != "")
                m_CountryCode = m_Country.CountryCode[CountryCombo.SelectedIndex];
        }

        /// <summary>
        /// Shows the first '#'-separated field of the selected country's CountryData entry as the
        /// state; nothing changes when no country is selected.
        /// </summary>
        private void ShowCountryState()
        {
            if (CountryCombo.SelectedIndex >= 0)
            {
                string strTZone = m_Country.CountryData[CountryCombo.SelectedIndex].ToString();
                string[] strArr;
                strArr = strTZone.Split('#');
                m_StateName = strArr[0];
                StateBox.Text = m_StateName;
            }
        }

        /// <summary>
        /// Handles a user-picked country: stores its code and name, shows its state, loads its
        /// cities, keeps the typed city if it is in the new list, and shows that city's location.
        /// SelectTypedCity must follow LoadCountryCities because it searches the table that call
        /// rebuilds.
        /// </summary>
        private void CountryCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_CountryLoading) return;
            m_CountryCode = m_Country.CountryCode[CountryCombo.SelectedIndex];
            m_CountryName = CountryCombo.SelectedItem.ToString();
            ShowCountryState();
            LoadCountryCities();
            SelectTypedCity();
            ShowCityLocation();
        }

        /// <summary>
        /// Loads one first-letter set of cities for the country codes "Ind." and "USA" into
        /// m_CityVar, each letter through its own loader class. A letter with no branch here, such
        /// as x, or any other country leaves m_CityVar as it was.
        /// </summary>
        private void LoadRegionCities(string Search)
        {
            if (m_CountryCode == "Ind.")
            {
                if (Search == "a")
                {
                    CityIndiaA objCity = new CityIndiaA();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "b")
                {
                    CityIndiaB objCity = new CityIndiaB();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "c")
                {
                    CityIndiaC objCity = new CityIndiaC();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "d")
                {
                    CityIndiaD objCity = new CityIndiaD();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "e")
                {
                    CityIndiaE objCity = new CityIndiaE();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "f")
                {
                    CityIndiaF objCity = new CityIndiaF();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "g")
                {
                    CityIndiaG objCity = new CityIndiaG();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "h")
                {
                    CityIndiaH objCity = new CityIndiaH();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "i")
                {
                    CityIndiaI objCity = new CityIndiaI();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "j")
                {
                    CityIndiaJ objCity = new CityIndiaJ();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "k")
                {
                    CityIndiaK objCity = new CityIndiaK();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "l")
                {
                    CityIndiaL objCity = new CityIndiaL();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "m")
                {
                    CityIndiaM objCity = new CityIndiaM();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "n")
                {
                    CityIndiaN objCity = new CityIndiaN();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "o")
                {
                    CityIndiaO objCity = new CityIndiaO();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "p")
                {
                    CityIndiaP objCity = new CityIndiaP();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "q")
                {
                    CityIndiaQ objCity = new CityIndiaQ();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "r")
                {
                    CityIndiaR objCity = new CityIndiaR();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "s")
                {
                    CityIndiaS objCity = new CityIndiaS();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "t")
                {
                    CityIndiaT objCity = new CityIndiaT();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "u")
                {
                    CityIndiaU objCity = new CityIndiaU();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "v")
                {
                    CityIndiaV objCity = new CityIndiaV();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "w")
                {
                    CityIndiaW objCity = new CityIndiaW();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "y")
                {
                    CityIndiaY objCity = new CityIndiaY();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
                else if (Search == "z")
                {
                    CityIndiaZ objCity = new CityIndiaZ();
                    objCity.InitializeCityInArray(cioffs);
                    objCity.CopyCityInData(ref m_CityVar);
                }
            }
            else if (m_CountryCode == "USA")
            {
                // The USA loaders use InitializeCityUSAArray and CopyCityUSAData but follow the
                // same letter pattern.
                if (Search == "a")
                {
                    CityUSAA objCity = new CityUSAA();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "b")
                {
                    CityUSAB objCity = new CityUSAB();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "c")
                {
                    CityUSAC objCity = new CityUSAC();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "d")
                {
                    CityUSAD objCity = new CityUSAD();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "e")
                {
                    CityUSAE objCity = new CityUSAE();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "f")
                {
                    CityUSAF objCity = new CityUSAF();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "g")
                {
                    CityUSAG objCity = new CityUSAG();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "h")
                {
                    CityUSAH objCity = new CityUSAH();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "i")
                {
                    CityUSAI objCity = new CityUSAI();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "j")
                {
                    CityUSAJ objCity = new CityUSAJ();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "k")
                {
                    CityUSAK objCity = new CityUSAK();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "l")
                {
                    CityUSAL objCity = new CityUSAL();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "m")
                {
                    CityUSAM objCity = new CityUSAM();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "n")
                {
                    CityUSAN objCity = new CityUSAN();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "o")
                {
                    CityUSAO objCity = new CityUSAO();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "p")
                {
                    CityUSAP objCity = new CityUSAP();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "q")
                {
                    CityUSAQ objCity = new CityUSAQ();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "r")
                {
                    CityUSAR objCity = new CityUSAR();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "s")
                {
                    CityUSAS objCity = new CityUSAS();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "t")
                {
                    CityUSAT objCity = new CityUSAT();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "u")
                {
                    CityUSAU objCity = new CityUSAU();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "v")
                {
                    CityUSAV objCity = new CityUSAV();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "w")
                {
                    CityUSAW objCity = new CityUSAW();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "y")
                {
                    CityUSAY objCity = new CityUSAY();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
                else if (Search == "z")
                {
                    CityUSAZ objCity = new CityUSAZ();
                    objCity.InitializeCityUSAArray(cioffs);
                    objCity.CopyCityUSAData(ref m_CityVar);

                }
            }
        }


        /// <summary>
        /// Picks the city loader from the first letter of the country code, ignoring case. Several
        /// letters share a loader (D to H, J to L, O and P, Q and R, V to Z), and each shared
        /// loader receives the code to choose the country. m_CountryCode must not be null here.
        /// </summary>
        private void LoadCountryCities()
        {
            if (m_CountryCode.ToLower().StartsWith("a"))
            {
                CityA objCity = new CityA();
                objCity.InitializeCityAArray(m_CountryCode, cioffs);
                objCity.CopyCityAData(ref m_CityVar);
            }
            else if (m_CountryCode.ToLower().StartsWith("b"))
            {
                CityB objCity = new CityB();
                objCity.InitializeCityBArray(m_CountryCode, cioffs);
                objCity.CopyCityBData(ref m_CityVar);
            }
            else if (m_CountryCode.ToLower().StartsWith("c"))
            {
                CityC objCity = new CityC();
                objCity.InitializeCityCArray(m_CountryCode, cioffs);
                objCity.CopyCityCData(ref m_CityVar);
            }
            else if (m_CountryCode.ToLower().StartsWith("d") || m_CountryCode.ToLower().StartsWith("e") || m_CountryCode.ToLower().StartsWith("f")
                   || m_CountryCode.ToLower().StartsWith("g") || m_CountryCode.ToLower().StartsWith("h"))
            {
                CityD objCity = new CityD();
                objCity.InitializeCityDArray(m_CountryCode, cioffs);
                objCity.CopyCityDData(ref m_CityVar);
            }
            else if (m_CountryCode.ToLower().StartsWith("i") && !m_CountryCode.ToLower().StartsWith("ind."))
            {
                CityI objCity = new CityI();
                objCity.InitializeCityIArray(m_CountryCode, cioffs);
                objCity.CopyCityIData(ref m_CityVar);
            }
            else if (m_CountryCode.ToLower().StartsWith("ind."))
            {
                // India and the USA start with their 'a' set; other letters are loaded as the user
                // types in CityBox (CityBox_TextChanged, SearchCities).
                CityIndiaA objCity = new CityIndiaA();
                objCity.InitializeCityInArray(cioffs);
                objCity.CopyCityInData(ref m_CityVar);
            }
            else if (m_CountryCode.ToLower().StartsWith("j") || m_CountryCode.ToLower().StartsWith("k") || m_CountryCode.ToLower().StartsWith("l"))
            {
                CityJ objCity = new CityJ();
                objCity.InitializeCityJArray(m_CountryCode, cioffs);
                objCity.CopyCityJData(ref m_CityVar);
            }
            else if (m_CountryCode.ToLower().StartsWith("m"))
            {
                CityM objCity = new CityM();
                objCity.InitializeCityMArray(m_CountryCode, cioffs);
                objCity.CopyCityMData(ref m_CityVar);
            }
            else if (m_CountryCode.ToLower().StartsWith("n"))
            {
                CityN objCity = new CityN();
                objCity.InitializeCityNArray(m_CountryCode, cioffs);
                objCity.CopyCityNData(ref m_CityVar);
            }
            else if (m_CountryCode.ToLower().StartsWith("o") || m_CountryCode.ToLower().StartsWith("p"))
            {
                CityO objCity = new CityO();
                objCity.InitializeCityOArray(m_CountryCode, cioffs);
                objCity.CopyCityOData(ref m_CityVar);
            }
            else if (m_CountryCode.ToLower().StartsWith("q") || m_CountryCode.ToLower().StartsWith("r"))
            {
                CityQ objCity = new CityQ();
                objCity.InitializeCityQArray(m_CountryCode, cioffs);
                objCity.CopyCityQData(ref m_CityVar);
            }
            else if (m_CountryCode.ToLower().StartsWith("s"))
            {
                CityS objCity = new CityS();
                objCity.InitializeCitySArray(m_CountryCode, cioffs);
                objCity.CopyCitySData(ref m_CityVar);
            }
            else if (m_CountryCode.ToLower().StartsWith("t"))
            {
                CityT objCity = new CityT();
                objCity.InitializeCityTArray(m_CountryCode, cioffs);
                objCity.CopyCityTData(ref m_CityVar);
            }
            else if (m_CountryCode.ToLower().StartsWith("u") && !m_CountryCode.ToLower().StartsWith("usa"))
            {
                CityU objCity = new CityU();
                objCity.InitializeCityUArray(m_CountryCode, cioffs);
                objCity.CopyCityUData(ref m_CityVar);
            }
            else if (m_CountryCode.ToLower().StartsWith("usa"))
            {
                CityUSAA objCity = new CityUSAA();
                objCity.InitializeCityUSAArray(cioffs);
                objCity.CopyCityUSAData(ref m_CityVar);
            }
            else if (m_CountryCode.ToLower().StartsWith("v") || m_CountryCode.ToLower().StartsWith("w") || m_CountryCode.ToLower().StartsWith("x")
                   || m_CountryCode.ToLower().StartsWith("y") || m_CountryCode.ToLower().StartsWith("z"))
            {
                CityV objCity = new CityV();
                objCity.InitializeCityVArray(m_CountryCode, cioffs);
                objCity.CopyCityVData(ref m_CityVar);
            }

            // A code with no matching branch still refills the table from whatever m_CityVar
            // already held. The flag keeps CityCombo_SelectionChanged quiet while the source
            // changes.
            m_CityLoading = true;
            FillCityTable();
            m_CityLoading = false;
        }

        /// <summary>
        /// Keeps the name typed in CityBox when it is in the newly loaded list, otherwise falls
        /// back to the first city, and writes the chosen name back to CityBox and m_CityName. A
        /// partial name such as "Pun" has no exact match and so yields the first row.
        /// </summary>
        private void SelectTypedCity()
        {
            if (CityCombo.Items.Count > 0)
            {
                m_CityLoading = true;
                SetSelectedCityName(CityBox.Text);
                if (CityBox.Text != GetSelectedCityName())
                    CityCombo.SelectedIndex = 0;
                m_CityName = GetSelectedCityName();
                CityBox.Text = m_CityName;
                m_CityLoading = false;
            }
        }

        /// <summary>
        /// Column 0 of the city table is Name, so ItemArray[0] is the selected city's name; the
        /// result is null when nothing is selected.
        /// </summary>
        public string GetSelectedCityName()
        {
            if (CityCombo.SelectedItem == null)
            {
                return null;
            }
            else
            {
                return ((DataRowView)CityCombo.SelectedItem).Row.ItemArray[0].ToString();
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on Name; the first match is selected, and a name not in the
        /// table leaves the selection unchanged.
        /// </summary>
        public void SetSelectedCityName(string value)
        {
            for (int j = 0; j < m_CityTable.Rows.Count; j++)
            {
                if (m_CityTable.Rows[j]["Name"].ToString() == value)
                {
                    CityCombo.SelectedIndex = j;
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds m_CityTable from m_CityVar. Each GlobalCityData entry splits on '#' into state,
        /// district, latitude and longitude, and Id is the entry position, so a combo index, a
        /// table row and a GlobalCityData entry line up while the view is unsorted.
        /// </summary>
        private void FillCityTable()
        {
            DataColumn[] colName = new DataColumn[6];
            colName[0] = new DataColumn("Name", typeof(string));
            colName[1] = new DataColumn("Id", typeof(int));
            colName[2] = new DataColumn("District", typeof(string));
            colName[3] = new DataColumn("State", typeof(string));
            colName[4] = new DataColumn("Latitude", typeof(string));
            colName[5] = new DataColumn("Longitude", typeof(string));

            m_CityTable = new DataTable();
            DataColumnCollection clnStations = m_CityTable.Columns;
            clnStations.AddRange(colName);

            DataRow rowCityData;

            for (int j = 0; j < m_CityVar.GlobalCityName.Count; j++)
            {
                rowCityData = m_CityTable.NewRow();

                rowCityData["Id"] = j;
                rowCityData["Name"] = m_CityVar.GlobalCityName[j];
                string[] strArr = m_CityVar.GlobalCityData[j].ToString().Split('#');
                rowCityData["State"] = strArr[0];
                rowCityData["District"] = strArr[1];
                rowCityData["Latitude"] = strArr[2];
                rowCityData["Longitude"] = strArr[3];

                m_CityTable.Rows.Add(rowCityData);
            }
            // The source is detached and SelectedValuePath set to Id before the new view is bound.
            CityCombo.ItemsSource = null;
            CityCombo.SelectedValuePath = "Id";
            CityCombo.ItemsSource = m_CityTable.DefaultView;
        }

        /// <summary>
        /// Loads the cities matching CityBox and selects the first name that starts with its text,
        /// ignoring case. India and U.S.A., recognised by the country text shown, load the set for
        /// CityBox's first letter, so the box must hold at least one character on that path; other
        /// countries reload the whole country list.
        /// </summary>
        private void SearchCities()
        {
            if (CountryCombo.Text == "India" || CountryCombo.Text == "U.S.A.")
            {
                string Search = CityBox.Text.Substring(0, 1).ToLower();
                LoadRegionCities(Search);
                m_CityLoading = true;
                FillCityTable();
                for (int j = 0; j < m_CityTable.Rows.Count; j++)
                {
                    if (m_CityTable.Rows[j]["Name"].ToString().ToLower().StartsWith(CityBox.Text.ToLower()))
                    {
                        CityCombo.SelectedIndex = j;
                        break;
                    }
                }
                m_CityLoading = false;
            }
            else
            {
                LoadCountryCities();
                m_CityLoading = true;
                for (int j = 0; j < m_CityTable.Rows.Count; j++)
                {
                    if (m_CityTable.Rows[j]["Name"].ToString().ToLower().StartsWith(CityBox.Text.ToLower()))
                    {
                        CityCombo.SelectedIndex = j;
                        break;
                    }
                }
                m_CityLoading = false;
            }
        }

        /// <summary>
        /// Copies the picked city's name into CityBox with the flag raised, so CityBox_TextChanged
        /// does not search again, and then shows its location.
        /// </summary>
        private void CityCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_CityLoading) return;
            m_CityLoading = true;
            m_CityName = m_CityTable.Rows[CityCombo.SelectedIndex]["Name"].ToString();
            CityBox.Text = m_CityName;
            m_CityLoading = false;
            ShowCityLocation();
        }

        /// <summary>
        /// Cities are loaded when the empty list gets focus and a country is chosen;
        /// ShowEventRecord and LocationLabel_MouseLeftButtonUp detach the list so it is reloaded
        /// here.
        /// </summary>
        private void CityCombo_GotFocus(object sender, RoutedEventArgs e)
        {
            if (CityCombo.Items.Count == 0 && m_CountryCode != null)
                SearchCities();
        }

        /// <summary>
        /// Fills latitude, longitude and state for the selected city from GlobalCityData, whose
        /// fields are state, district, latitude and longitude.
        /// </summary>
        private void ShowCityLocation()
        {
            string strState = "";
            string strRetVal = "";
            // With no city selected, the first city is used. The flag is raised around it so this
            // selection is not handled as a user choice, and lowered after.
            if (CityCombo.SelectedIndex < 0)
            {
                m_CityLoading = true;
                CityCombo.SelectedIndex = 0;
                m_CityLoading = false;
            }
            string[] strArrLoc;
            strArrLoc = m_CityVar.GlobalCityData[CityCombo.SelectedIndex].ToString().Split('#');
            // For countries with state data the first field may hold a state name or a state code.
            // A name yields a code from GetStateCodeOnStateName and is used as is; an empty result
            // means the field was a code, so its name is looked up. The name then picks the state
            // record, whose first '#' field is shown.
            if (m_StateCode.CountryCode.Contains(m_CountryCode) && strArrLoc[0] != "")
            {
                m_StateCode.InitializeStateArray(m_CountryCode, cioffs);
                strRetVal = m_StateCode.GetStateCodeOnStateName(strArrLoc[0]);
                if (strRetVal == "")
                {
                    strState = m_StateCode.GetStateNameOnStateCode(strArrLoc[0]);
                    strRetVal = strArrLoc[0];
                }
                else
                {
                    strState = strArrLoc[0];
                    strArrLoc[0] = strRetVal;
                }
                string state_Code = m_StateCode.GetStateData(strState);
                m_StateName = state_Code.Split('#')[0];
                StateBox.Text = m_StateName;
            }
            // Countries without state data keep the state shown before, such as the one from
            // ShowCountryState.
            m_Latitude = strArrLoc[2];
            m_Longitude = strArrLoc[3];
            LatitudeBox.Text = m_Latitude;
            LongitudeBox.Text = m_Longitude;
            StateBox.Text = m_StateName;
        }
        ///////////////////////////////////////////////////////////////////
        // EVENT PROCEDURE

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        /// <summary>
        /// Type-ahead city search. The first letter loads that letter's set, longer text selects
        /// the first matching city, and when the selection equals the typed text, or the text
        /// narrows to one city, the box is completed with that name and the location is filled.
        /// </summary>
        private void CityBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_CityLoading) return;

            // Text containing a line break after its first character is cut at the break and the
            // handler returns; the flag stops the cut from re-entering.
            if (CityBox.Text.IndexOf("\r\n") > 0)
            {
                m_CityLoading = true;
                CityBox.Text = CityBox.Text.Substring(0, CityBox.Text.IndexOf("\r\n"));
                m_CityLoading = false;
                return;
            }

            // d is the name the selection is compared with; it starts as the typed text and
            // becomes the full name when the text matches exactly one city.
            string d = CityBox.Text;

            if (CityBox.Text.Length == 1)
            {
                string Search = CityBox.Text.Substring(0, 1).ToLower();  // Select 1st letter
                // The region set is reloaded only when the letter differs from m_CityVar.gCode, so
                // retyping the same first letter keeps the loaded list.
                if (m_CityVar.gCode != Search)
                {
                    // First time search
                    LoadRegionCities(Search);
                    m_CityLoading = true;
                    FillCityTable();
                    CityCombo.SelectedIndex = 0;
                    m_CityLoading = false;
                }
            }
            else if (CityBox.Text.Length > 1)
            {
                // Matching ignores case and must start at the beginning of the name.
                m_CityLoading = true;
                for (int j = 0; j < m_CityTable.Rows.Count; j++)
                {
                    if (m_CityTable.Rows[j]["Name"].ToString().ToLower().IndexOf(CityBox.Text.ToLower()) == 0)
                    {
                        CityCombo.SelectedIndex = j;
                        // Counts matches from the first one on; when exactly one match is followed
                        // by a non-match, that row is selected and d takes its full name. With
                        // Pune and Puri in order, "pun" reaches Puri with count 1, so Pune is
                        // selected and d becomes Pune; "pu" counts 2 and no completion is made. A
                        // single match in the last row ends the loop without this step.
                        int count = 0;
                        for (int k = j; k < m_CityTable.Rows.Count; k++)
                        {
                            if (m_CityTable.Rows[k]["Name"].ToString().ToLower().StartsWith(CityBox.Text.ToLower()))
                            {
                                count++;
                            }
                            else if (count == 1)
                            {
                                CityCombo.SelectedIndex = k - 1;
                                d = m_CityTable.Rows[CityCombo.SelectedIndex]["Name"].ToString();
                                break;
                            }
                        }
                        break;
                    }
                }
                m_CityLoading = false;
            }
            // cc equals d, ignoring case, when the text names one city or was typed in full. The
            // box then takes the stored spelling with the caret at the end, and the coordinates
            // come from GlobalCityData at the selected index before ShowCityLocation fills the
            // state.
            if (CityBox.Text.Length > 0)
            {
                string cc = GetSelectedCityName();
                if (cc != null && cc.ToLower() == d.ToLower())
                {
                    m_CityLoading = true;
                    CityBox.Text = m_CityName = cc;
                    CityBox.CaretIndex = CityBox.Text.Length;
                    CityBox.ScrollToEnd();
                    CityBox.Focus();
                    CityBox.SelectionStart = CityBox.Text.Length;
                    m_CityLoading = false;
                    string[] strLoc;
                    strLoc = m_CityVar.GlobalCityData[CityCombo.SelectedIndex].ToString().Split('#');
                    m_Latitude = strLoc[2];
                    m_Longitude = strLoc[3];
                    LatitudeBox.Text = m_Latitude;
                    LongitudeBox.Text = m_Longitude;
                    StateBox.Text = m_StateName;
                    ShowCityLocation();
                }
            }
        }

        /// <summary>
        /// Steps back one record; at the first record the index stays 0 and nothing is reloaded.
        /// </summary>
        private void PrevRecordButton_Click(object sender, RoutedEventArgs e)
        {
            m_RecordIndex = m_RecordIndex - 1;
            if (m_RecordIndex < 0)
            {
                m_RecordIndex = 0;
                return;
            }
            DataRow dr = m_EventView[m_RecordIndex].Row;
            ShowEventRecord(dr);
        }

        /// <summary>
        /// Steps forward one record. The upper bound is the row count of the view's table, and past
        /// it the index is set to the last row without reloading.
        /// </summary>
        private void NextRecordButton_Click(object sender, RoutedEventArgs e)
        {
            m_RecordIndex = m_RecordIndex + 1;
            if (m_EventView.Table.Rows.Count <= m_RecordIndex)
            {
                m_RecordIndex = m_EventView.Table.Rows.Count - 1;
                return;
            }
            DataRow dr = m_EventView[m_RecordIndex].Row;
            ShowEventRecord(dr);
        }

        /// <summary>
        /// Copies one event row into the fields and then into the controls. The row needs the
        /// columns ReloadEvents builds: Mah holds the category's decoded date parts, SpecialRule
        /// the rule with its conditions, and Place the location.
        /// </summary>
        public void ShowEventRecord(DataRow dr)
        {
            // Place fields are joined by this separator, the same one SaveButton_Click writes:
            // country, city, latitude, longitude, state.
            string strSD = "*#*";
            string[] strSet, strMah, strPlace;

            SetGroupName(dr["GroupName"].ToString());
            SetCategory(dr["EventCategory"].ToString());
            SetEventName(dr["EventName"].ToString());
            SetEventText(dr["EventText"].ToString());
            SetEventTextHindi(dr["EventTextH"].ToString());
            SetRasi(dr["Rasi"].ToString());
            SetNakshatra(dr["Nakshatra"].ToString());
            SetSortOrder(Convert.ToInt32(dr["GroupID"]));
            SetEventId(Convert.ToInt32(dr["EventID"]));
            SetAdhikMahRule(dr["AdhikMahRule"].ToString());
            SetMasikFlag(dr["MasikFestivalFlag"].ToString());

            if (dr["Place"].ToString() != "")
            {
                strPlace = dr["Place"].ToString().Split(new string[] { strSD }, StringSplitOptions.None);
                SetCountryName(strPlace[0]);
                SetCityName(strPlace[1]);
                SetLatitude(strPlace[2]);
                SetLongitude(strPlace[3]);
                SetStateName(strPlace[4]);
            }
            else
            {
                SetCountryName("");
                SetCityName("");
                SetLatitude("");
                SetLongitude("");
                SetStateName("");
            }

            // Mah is split on commas, with a layout per category: month and day for 1, 5, 7 and
            // 10; mah, paksha and tithi for 2 and 8; paksha and tithi for 3; weekday, paksha and
            // tithi for 4.
            strMah = dr["Mah"].ToString().Split(',');
            int idx = 0;

            // The category position is found by name in m_Categories; a name not found leaves idx
            // at 0.
            for (int j = 0; j < m_Categories.Length; j++)
            {
                if (m_Categories[j] == dr["EventCategory"].ToString())
                {
                    idx = j;
                    break;
                }
            }
            // Date fields are reset first so values from the previous record do not carry over
            // when this record lacks them.
            SetMonth("");
            SetMah("");
            SetPaksha("");
            SetSolarMonth("");
            SetDay(0);
            SetTithiValue(0);
            if (idx == 1)
            {
                if (strMah[0] != "")
                {
                    SetMonth(strMah[0]);
                }
                if (strMah.Length > 1 && strMah[1] != "")
                {
                    SetDay(Convert.ToInt32(strMah[1]));
                }
            }
            else if (idx == 2 || idx == 8)
            {
                if (strMah[0] != "")
                {
                    SetMah(strMah[0]);
                }
                if (strMah.Length > 1 && strMah[1] != "")
                {
                    SetPaksha(strMah[1]);
                }
                if (strMah.Length > 2 && strMah[2] != "")
                {
                    SetTithiValue(Convert.ToDouble(strMah[2]));
                }
            }
            else if (idx == 3)
            {
                if (strMah[0] != "")
                {
                    SetPaksha(strMah[0]);
                }
                if (strMah.Length > 1 && strMah[1] != "")
                {
                    SetTithiValue(Convert.ToDouble(strMah[1]));
                }
            }
            else if (idx == 4)
            {
                if (strMah[0] != "")
                {
                    SetWeekday(strMah[0]);
                }
                if (strMah.Length > 1 && strMah[1] != "")
                {
                    SetPaksha(strMah[1]);
                }
                if (strMah.Length > 2 && strMah[2] != "")
                {
                    SetTithiValue(Convert.ToDouble(strMah[2]));
                }
            }
            else if (idx == 5)
            {
                if (strMah[0] != "")
                {
                    SetMonth(strMah[0]);
                }
                if (strMah.Length > 1 && strMah[1] != "")
                {
                    SetDay(Convert.ToInt32(strMah[1]));
                }
            }
            else if (idx == 7 || idx == 10)
            {
                if (strMah[0] != "")
                {
                    SetSolarMonth(strMah[0]);
                }
                if (strMah.Length > 1 && strMah[1] != "")
                {
                    SetDay(Convert.ToInt32(strMah[1]));
                }
            }

            // Rule fields are reset the same way before SpecialRule is split on commas into rule
            // code, first condition, second condition and remark, each condition stored 1-based.
            SetSpecialRule("");
            SetRuleFirstIndex(-1);
            SetRuleSecondIndex(-1);
            SetRemark("");
            SetAyanamsaChar(' ');
            SetOrdinalIndex(-1);
            SetOrdinalWeekdayIndex(-1);
            strSet = dr["SpecialRule"].ToString().Split(',');
            if (idx == 2 || idx == 3 || idx == 4 || idx == 8 || idx == 9 || idx == 7)
            {
                SetSpecialRule(strSet[0]);
                if (strSet.Length > 1 && strSet[1] != "")
                {
                    SetRuleFirstIndex(Convert.ToInt32(strSet[1]) - 1);
                }
                if (strSet.Length > 2 && strSet[2] != "")
                {
                    SetRuleSecondIndex(Convert.ToInt32(strSet[2]) - 1);
                }
                if (strSet.Length > 3 && strSet[3] != "")
                {
                    SetRemark(strSet[3]);
                }
            }
            else if (idx == 6)
            {
                SetSpecialRule(strSet[0]);
                if (strSet.Length > 1 && strSet[1] != "")
                {
                    // For category 6 the condition numbers are also turned into 0-based positions,
                    // and field 4 holds the ayanamsa character.
                    SetRuleFirstIndex(Convert.ToInt32(strSet[1]) - 1);
                }
                if (strSet.Length > 2 && strSet[2] != "")
                {
                    SetRuleSecondIndex(Convert.ToInt32(strSet[2]) - 1);
                }
                if (strSet.Length > 3 && strSet[3] != "")
                {
                    SetRemark(strSet[3]);
                }
                if (strSet.Length > 4 && strSet[4] != "")
                {
                    SetAyanamsaChar(Convert.ToChar(strSet[4]));
                }
            }
            else if (idx == 5)
            {
                // For category 5 SpecialRule holds rule, tithi over both pakshas, weekday number
                // and remark. "R,20,3" gives tithi 5 in m_Pakshas[1] on m_Weekdays[2]; "R,7,1"
                // gives tithi 7 in m_Pakshas[0] on m_Weekdays[0].
                SetSpecialRule(strSet[0]);
                double tithiValue = Convert.ToDouble(strSet[1]);
                SetTithiValue(tithiValue > 15 ? tithiValue - 15 : tithiValue);
                SetWeekday(m_Weekdays[Convert.ToInt32(strSet[2]) - 1]);

                if (tithiValue > 15)
                {
                    SetPaksha(m_Pakshas[1]);
                }
                else
                {
                    SetPaksha(m_Pakshas[0]);
                }

                if (strSet.Length > 3 && strSet[3] != "")
                {
                    SetRemark(strSet[3]);
                }
            }
            else if (idx == 10)
            {
                // For category 10 the two fields after the rule are the 1-based weekday and
                // ordinal positions that SaveButton_Click writes.
                SetSpecialRule(strSet[0]);
                SetOrdinalIndex(Convert.ToInt32(strSet[1]));
                SetOrdinalWeekdayIndex(Convert.ToInt32(strSet[2]));
            }

            EventTextBox.Text = m_EventText;
            EventTextHindiBox.Text = m_EventTextHindi;
            EventNameBox.Text = m_EventName;
            GroupCombo.SelectedItem = m_GroupName;
            // Event Category
            m_CategoryLoading = true;
            // ShowCategoryFields reloads the lists for this category, and they select the stored
            // values; the explicit selections below repeat that for the shared combos.
            CategoryCombo.SelectedItem = m_Category;
            m_CategoryIndex = CategoryCombo.SelectedIndex;
            ShowCategoryFields();
            m_CategoryLoading = false;

            if (m_Paksha != "")
                PakshaCombo.SelectedItem = m_Paksha;
            // The day list is rebuilt for the selected month's length before m_Day is selected.
            if (m_Month != "")
            {
                m_MonthLoading = true;
                MonthCombo.SelectedItem = m_Month;
                CalculationHelpers.UpdateFebruaryDays(System.DateTime.Now.Year);
                LoadDates(CalculationHelpers.MonthDays[MonthCombo.SelectedIndex + 1]);
                m_MonthLoading = false;
            }

            if (m_Mah != "")
                MahCombo.SelectedItem = m_Mah;
            if (m_Rasi != "")
                RasiCombo.SelectedItem = m_Rasi;
            // Nakshatra and rasi share RasiCombo, and weekday and mah share MahCombo, so the later
            // assignment applies when both are set.
            if (m_Nakshatra != "")
                RasiCombo.SelectedItem = m_Nakshatra;
            if (m_Weekday != "")
                MahCombo.SelectedItem = m_Weekday;
            // Same matching as LoadRules. Changing RuleCombo here runs RuleCombo_SelectionChanged,
            // which reloads the condition lists with the indices already stored above; an empty
            // rule clears the rule and its value.
            if (m_SpecialRule != "")
            {
                for (int i = 0; i < m_RuleNames.Length; i++)
                {
                    if (m_RuleNames[i].EndsWith("(" + m_SpecialRule + ")"))
                    {
                        RuleCombo.SelectedIndex = i;
                        break;
                    }
                    else if (m_SpecialRule.StartsWith("SR+") && !m_SpecialRule.EndsWith("Mu"))
                    {
                        RuleCombo.SelectedIndex = 6;
                        RuleValueBox.Text = m_SpecialRule.Split('+')[1];
                        break;
                    }
                    else if (m_SpecialRule.StartsWith("SR+") && m_SpecialRule.EndsWith("Mu")) //SR+SA 8Mu
                    {
                        RuleCombo.SelectedIndex = 18;
                        RuleValueBox.Text = m_SpecialRule.Split('+')[1].Split(' ')[0];
                        break;
                    }
                    else if (m_SpecialRule.StartsWith("SS+") && m_SpecialRule.EndsWith("Mu"))
                    {
                        RuleCombo.SelectedIndex = 19;
                        RuleValueBox.Text = m_SpecialRule.Split('+')[1].Split(' ')[0];
                        break;
                    }
                }
            }
            else
            {
                RuleCombo.SelectedIndex = -1;
                RuleValueBox.Text = "";
            }
            RuleFirstBox.SelectedIndex = m_RuleFirstIndex;
            RuleSecondBox.SelectedIndex = m_RuleSecondIndex;

            RemarkBox.Text = m_Remark;

            if (m_AyanamsaChar != ' ')
            {
                AyanamsaBox.SelectedIndex = m_Astronomy.GetAyanamsaIndex(m_AyanamsaChar);
            }
            else
            {
                AyanamsaBox.SelectedIndex = -1;
            }

            // LOAD LOCATION
            m_CountryLoading = true;
            // The country is reselected under the flag, and the code follows the resulting
            // position, or becomes null when none is selected.
            CountryCombo.SelectedIndex = -1;
            CountryCombo.SelectedItem = m_CountryName;
            m_CountryLoading = false;
            if (CountryCombo.SelectedIndex >= 0)
                m_CountryCode = m_Country.CountryCode[CountryCombo.SelectedIndex];
            else
                m_CountryCode = null;
            m_CityLoading = true;
            // The city list is detached so CityCombo_GotFocus loads the new country's cities when
            // needed; the city name is shown without a search.
            CityCombo.ItemsSource = null;
            CityBox.Text = m_CityName;
            m_CityLoading = false;
            LatitudeBox.Text = m_Latitude;
            LongitudeBox.Text = m_Longitude;
            StateBox.Text = m_StateName;

            ShowAdhikMahRule();
            ShowMasikFlag();
        }

        /// <summary>
        /// Rebuilds the browsed events from the database. Each row of the current view's table is
        /// read again by GroupID and EventID, so deleted rows drop out and changed ones show their
        /// new values; group header rows (GroupID 0) are skipped.
        /// </summary>
        private void ReloadEvents()
        {
            DataColumn[] colName = new DataColumn[15];
            colName[0] = new DataColumn("GroupName", typeof(string));
            colName[1] = new DataColumn("EventName", typeof(string));
            colName[2] = new DataColumn("EventCategory", typeof(string));
            colName[3] = new DataColumn("EventVal", typeof(string));
            colName[4] = new DataColumn("SpecialRule", typeof(string));
            colName[5] = new DataColumn("Mah", typeof(string));
            colName[6] = new DataColumn("Rasi", typeof(string));
            colName[7] = new DataColumn("Nakshatra", typeof(string));
            colName[8] = new DataColumn("Place", typeof(string));
            colName[9] = new DataColumn("EventText", typeof(string));
            colName[10] = new DataColumn("EventID", typeof(int));
            colName[11] = new DataColumn("GroupID", typeof(int));
            colName[12] = new DataColumn("AdhikMahRule", typeof(string));
            colName[13] = new DataColumn("MasikFestivalFlag", typeof(string));
            colName[14] = new DataColumn("EventTextH", typeof(string));

            m_EventTable = new DataTable();
            DataColumnCollection clnStations = m_EventTable.Columns;
            clnStations.AddRange(colName);

            DataTable dtEvents = new DataTable();
            string strsql = "";

            string mah, rasi, nck;

            for (int i = 0; i < m_EventView.Table.Rows.Count; i++)
            {
                strsql = "Select * from EventMaster where GroupID=" + Convert.ToInt32(m_EventView.Table.Rows[i]["GroupID"]) + " and EventID=" +
                    Convert.ToInt32(m_EventView.Table.Rows[i]["EventID"]);

                dtEvents = new DataTable();
                dtEvents = DBModule.GetDataTable(strsql, "LeoMaster", true);
                for (int j = 0; j < dtEvents.Rows.Count; j++)
                {
                    if (Convert.ToInt32(dtEvents.Rows[j]["GroupID"]) != 0)
                    {
                        // The group name is the EventName of the header row whose EventID equals
                        // this row's GroupID.
                        strsql = "Select [EventName]  from [EventMaster] where [EventID]=" + Convert.ToInt32(dtEvents.Rows[j]["GroupID"]);
                        string strGroupName = DBModule.GetExecuteScalar(strsql, "LeoMaster", true).ToString();
                        if (Convert.ToInt32(dtEvents.Rows[j]["GroupID"]) > 0)
                        {
                            mah = "";
                            rasi = "";
                            nck = "";
                            // EventVal packs a month, mah or weekday number in the hundreds and a
                            // day or tithi in the remainder: 315 gives TrueMasa 3 and 15.
                            // Lunardate keeps any fraction of the remainder, which PaksHaDay
                            // rounds to a whole number.
                            double DateTithi = Convert.ToDouble(dtEvents.Rows[j]["EventVal"]);
                            int TrueMasa = Convert.ToInt32(Math.Floor(DateTithi / 100));
                            int PaksHaDay = Convert.ToInt32(DateTithi % 100);
                            double Lunardate = Convert.ToDouble(DateTithi % 100);
                            if (Convert.ToInt32(dtEvents.Rows[j]["EventCategory"]) == 0 || Convert.ToInt32(dtEvents.Rows[j]["EventCategory"]) == 11 ||
                                Convert.ToInt32(dtEvents.Rows[j]["EventCategory"]) == 12)
                            {
                                mah = "";
                            }
                            else if (Convert.ToInt32(dtEvents.Rows[j]["EventCategory"]) == 1)
                            {
                                // Month numbers are 1-based, so 315 reads m_Months[2] and day 15.
                                mah = m_Months[TrueMasa - 1] + "," + PaksHaDay.ToString();
                            }
                            else if (Convert.ToInt32(dtEvents.Rows[j]["EventCategory"]) == 2 || Convert.ToInt32(dtEvents.Rows[j]["EventCategory"]) == 8)
                            {
                                // A tithi over 15 is in the second paksha and is reduced by 15.
                                // The mah number is read with a shift there because
                                // SaveButton_Click stores the second-paksha mah as its list
                                // position, with position 0 stored as 12: 1220 reads m_Mahs[0],
                                // second paksha, 5, and 320 reads m_Mahs[3]; first-paksha 305
                                // reads m_Mahs[2], tithi 5.
                                if (Lunardate > 15)
                                {
                                    if (TrueMasa == 12)
                                    {
                                        TrueMasa = 0;
                                    }
                                    mah = m_Mahs[TrueMasa] + "," + m_Pakshas[1] + "," + Convert.ToString(Lunardate - 15);
                                }
                                else
                                {
                                    mah = m_Mahs[TrueMasa - 1] + "," + m_Pakshas[0] + "," + Convert.ToString(Lunardate);
                                }
                            }
                            else if (Convert.ToInt32(dtEvents.Rows[j]["EventCategory"]) == 3)
                            {
                                // Category 3 stores only the tithi, 1 to 30, so 20 reads second
                                // paksha, 5.
                                if (Lunardate > 15)
                                {
                                    mah = m_Pakshas[1] + "," + Convert.ToString(Lunardate - 15);
                                }
                                else
                                {
                                    mah = m_Pakshas[0] + "," + Convert.ToString(Lunardate);
                                }
                            }
                            else if (Convert.ToInt32(dtEvents.Rows[j]["EventCategory"]) == 4)
                            {
                                // Category 4 re-reads EventVal as an integer: weekday number in
                                // the hundreds, tithi 1 to 30 in the remainder, so 520 gives
                                // m_Weekdays[4], second paksha, 5.
                                DateTithi = Convert.ToInt32(dtEvents.Rows[j]["EventVal"]);
                                TrueMasa = Convert.ToInt32(Math.Floor(DateTithi / 100));
                                PaksHaDay = Convert.ToInt32(DateTithi % 100);
                                if (PaksHaDay > 15)
                                {
                                    mah = m_Weekdays[TrueMasa - 1] + "," + m_Pakshas[1] + "," + Convert.ToString(PaksHaDay - 15);
                                }
                                else
                                {
                                    mah = m_Weekdays[TrueMasa - 1] + "," + m_Pakshas[0] + "," + Convert.ToString(PaksHaDay);
                                }
                            }
                            else if (Convert.ToInt32(dtEvents.Rows[j]["EventCategory"]) == 5)
                            {
                                mah = m_Months[TrueMasa - 1] + "," + PaksHaDay.ToString();
                            }
                            else if (Convert.ToInt32(dtEvents.Rows[j]["EventCategory"]) == 6)
                            {
                                mah = "";
                                // For categories 6 and 9 EventVal is a 1-based position in the
                                // rasi or nakshatra list.
                                rasi = m_Rasis[Convert.ToInt32(DateTithi - 1)];
                            }
                            else if (Convert.ToInt32(dtEvents.Rows[j]["EventCategory"]) == 9)
                            {
                                mah = "";
                                rasi = "";
                                nck = m_Nakshatras[Convert.ToInt32(DateTithi - 1)];
                            }
                            else if (Convert.ToInt32(dtEvents.Rows[j]["EventCategory"]) == 7 || Convert.ToInt32(dtEvents.Rows[j]["EventCategory"]) == 10)
                            {
                                mah = m_SolarMonths[TrueMasa - 1] + "," + PaksHaDay.ToString();
                            }

                            DataRow rowEvents;
                            rowEvents = m_EventTable.NewRow();
                            rowEvents["GroupName"] = strGroupName;
                            rowEvents["EventName"] = dtEvents.Rows[j]["EventName"].ToString();
                            // The stored category number is shown by its name; ShowEventRecord
                            // turns the name back into a position.
                            rowEvents["EventCategory"] = m_Categories[Convert.ToInt32(dtEvents.Rows[j]["EventCategory"])];
                            rowEvents["EventVal"] = dtEvents.Rows[j]["EventVal"].ToString();
                            rowEvents["SpecialRule"] = dtEvents.Rows[j]["SpecialRule"].ToString();
                            rowEvents["Mah"] = mah;
                            rowEvents["Rasi"] = rasi;
                            rowEvents["Nakshatra"] = nck;
                            rowEvents["Place"] = dtEvents.Rows[j]["Place"].ToString();
                            // 0 becomes No and any other number Yes, the text the Show methods
                            // test.
                            rowEvents["AdhikMahRule"] = (Convert.ToInt32(dtEvents.Rows[j]["AdhikMahRule"]) == 0 ? "No" : "Yes");
                            rowEvents["MasikFestivalFlag"] = (Convert.ToInt32(dtEvents.Rows[j]["MasikFestivalFlag"]) == 0 ? "No" : "Yes");
                            rowEvents["EventText"] = dtEvents.Rows[j]["EventText"].ToString();
                            rowEvents["EventTextH"] = dtEvents.Rows[j]["EventTextH"].ToString();
                            rowEvents["EventID"] = dtEvents.Rows[j]["EventID"].ToString();
                            rowEvents["GroupID"] = Convert.ToInt32(dtEvents.Rows[j]["GroupID"]);

                            m_EventTable.Rows.Add(rowEvents);
                        }
                    }
                }
            }
            // The fresh view gets the sort captured by SetEventView, and the record index is
            // pulled back to the last row if the list shrank. An empty list leaves the index at -1
            // and shows nothing.
            m_EventView = new DataView();
            m_EventView = m_EventTable.DefaultView;
            m_EventView.Sort = m_EventSort;
            if (m_RecordIndex >= m_EventView.Count)
                m_RecordIndex = m_EventView.Count - 1;
            if (m_RecordIndex < 0)
                return;
            DataRow dr = m_EventView[m_RecordIndex].Row;
            ShowEventRecord(dr);
        }

        /// <summary>
        /// After confirmation, deletes the row with the current EventID and rebuilds the list,
        /// which drops the deleted row.
        /// </summary>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Do you want to delete this record?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                string sqlCmd;
                sqlCmd = "Select * from [EventMaster] where EventID=" + m_EventId;
                DBModule.GetDataTable(sqlCmd, "LeoMaster", true);
                sqlCmd = "Delete from [EventMaster] where EventID=" + m_EventId;
                DBModule.GetExecuteNonQuery(sqlCmd, "LeoMaster", true);
                ReloadEvents();
            }
        }

        /// <summary>
        /// Builds EventVal, SpecialRule and Place from the inputs, then inserts or updates
        /// EventMaster rows for the chosen group and reloads the list. Category numbers are
        /// CategoryCombo positions.
        /// </summary>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            string eventVal = "";
            string specialRule = "";
            double tithi = 0;
            int newEventId = 0;
            int groupId = 0;
            int count = 0;
            int category = 0;
            int mahIndex = 0;
            int adhikMahRule = 0;
            int masikFlag = 0;
            string rule = "";
            string place = "";
            // condition starts with the comma that separates it from the rule code; separator and
            // remarkSeparator join its later fields.
            string condition = ",";
            string separator = ",";
            string remarkSeparator = ",";

            category = CategoryCombo.SelectedIndex;
            // Place is kept only when a country is selected and a latitude is present, as country,
            // city, latitude, longitude and state joined by *#*.
            if (CountryCombo.SelectedIndex >= 0 && LatitudeBox.Text != "")
            {
                place = CountryCombo.SelectedItem.ToString() + "*#*" + CityBox.Text + "*#*" + LatitudeBox.Text + "*#*" + LongitudeBox.Text + "*#*" + StateBox.Text;
            }

            if (category == 0)
            {
                eventVal = "0";
            }

            // Month-and-day categories store month number times 100 plus day: MonthCombo index 2
            // and DateCombo index 14 give 315.
            if (category == 1 || category == 5 || category == 7 || category == 10)
            {
                eventVal = Convert.ToString((MonthCombo.SelectedIndex + 1) * 100 + (DateCombo.SelectedIndex + 1));
            }
            else if (category == 2 || category == 8)
            {
                // For mah categories the second paksha stores the mah position itself, with
                // position 0 turned into 12, and adds 15 to the tithi; the first paksha stores
                // position plus 1. Mah index 3 with tithi 5 gives 320 in the second paksha and 405
                // in the first, and ReloadEvents reverses both.
                if (PakshaCombo.SelectedIndex == 1)
                {
                    if (MahCombo.SelectedIndex == 0)
                    {
                        mahIndex = 12;
                    }
                    else
                    {
                        mahIndex = MahCombo.SelectedIndex;
                    }
                    // TithiCombo position 15 is the Fraction entry, whose value comes from
                    // TithiFractionBox; 7.5 becomes 22.5 in the second paksha.
                    if (TithiCombo.SelectedIndex < 15)
                    {
                        tithi = TithiCombo.SelectedIndex + 1 + 15;
                    }
                    else
                    {
                        tithi = Convert.ToDouble(TithiFractionBox.Text) + 15;
                    }
                    eventVal = Convert.ToString(mahIndex * 100 + tithi);
                }
                else if (PakshaCombo.SelectedIndex == 0)
                {
                    mahIndex = MahCombo.SelectedIndex + 1;
                    if (TithiCombo.SelectedIndex < 15)
                    {
                        tithi = TithiCombo.SelectedIndex + 1;
                    }
                    else
                    {
                        tithi = Convert.ToDouble(TithiFractionBox.Text);
                    }
                    eventVal = Convert.ToString(mahIndex * 100 + tithi);
                }
            }
            else if (category == 3)
            {
                // Category 3 keeps the paksha in MonthCombo and the tithi in DateCombo (see
                // LoadTithis) and stores just the tithi, 1 to 30.
                if (MonthCombo.SelectedIndex == 1)
                {
                    if (DateCombo.SelectedIndex < 15)
                    {
                        tithi = DateCombo.SelectedIndex + 1 + 15;
                    }
                    else
                    {
                        tithi = Convert.ToDouble(DateFractionBox.Text) + 15;
                    }
                    eventVal = tithi.ToString();
                }
                else if (MonthCombo.SelectedIndex == 0)
                {
                    if (DateCombo.SelectedIndex < 15)
                    {
                        tithi = DateCombo.SelectedIndex + 1;
                    }
                    else
                    {
                        tithi = Convert.ToDouble(DateFractionBox.Text);
                    }
                    eventVal = tithi.ToString();
                }
            }
            else if (category == 4)
            {
                // Weekday categories store weekday number times 100 plus tithi; MahCombo holds the
                // weekdays here.
                mahIndex = MahCombo.SelectedIndex + 1;
                if (PakshaCombo.SelectedIndex == 1)
                {
                    if (TithiCombo.SelectedIndex < 15)
                    {
                        tithi = TithiCombo.SelectedIndex + 1 + 15;
                    }
                    else
                    {
                        tithi = Convert.ToDouble(TithiFractionBox.Text) + 15;
                    }
                    eventVal = Convert.ToString(mahIndex * 100 + tithi);
                }
                else if (PakshaCombo.SelectedIndex == 0)
                {
                    if (TithiCombo.SelectedIndex < 15)
                    {
                        tithi = TithiCombo.SelectedIndex + 1;
                    }
                    else
                    {
                        tithi = Convert.ToDouble(TithiFractionBox.Text);
                    }
                    eventVal = Convert.ToString(mahIndex * 100 + tithi);
                }
            }
            else if (category == 6 || category == 9)
            {
                // Rasi or nakshatra is stored as its 1-based list position.
                eventVal = Convert.ToString(RasiCombo.SelectedIndex + 1);
            }

            // Categories 2, 3, 4, 6, 7, 8 and 9 store the rule code followed by ",first,second"
            // and an optional ",remark", with conditions 1-based.
            if (category > 1 && category < 10 && category != 5)
            {
                // Rule position 6 keeps the first three characters of its code and appends the
                // typed value; positions 18 and 19 do the same and add " Mu". LoadRules splits
                // these back.
                if (RuleCombo.SelectedIndex == 6)
                {
                    rule = m_RuleCodes[RuleCombo.SelectedIndex].Substring(0, 3) + RuleValueBox.Text;
                }
                else if (RuleCombo.SelectedIndex >= 0 && RuleCombo.SelectedIndex != 6 && RuleCombo.SelectedIndex != 19 && RuleCombo.SelectedIndex != 18)
                {
                    rule = m_RuleCodes[RuleCombo.SelectedIndex];
                }
                else if (RuleCombo.SelectedIndex == 19 || RuleCombo.SelectedIndex == 18)
                {
                    rule = m_RuleCodes[RuleCombo.SelectedIndex].Substring(0, 3) + RuleValueBox.Text + " Mu";
                }
                if (RuleFirstBox.SelectedIndex >= 0)
                {
                    condition += Convert.ToString(RuleFirstBox.SelectedIndex + 1);
                }
                // With first condition 2 and no second, condition is ",2,"; with neither it is
                // ",,", which the length test below drops.
                if (RuleSecondBox.SelectedIndex >= 0)
                {
                    condition = condition + separator + Convert.ToString(RuleSecondBox.SelectedIndex + 1);
                }
                else
                {
                    condition += separator;
                }
                if (RemarkBox.Text != "")
                {
                    condition = condition + remarkSeparator + RemarkBox.Text;
                }
                specialRule = rule;
                // The condition part is appended only when it is longer than two characters. An
                // empty ",," alone is not stored.
                if (condition.Length > 2)
                {
                    specialRule += condition;
                }
                if (category == 6 && AyanamsaBox.SelectedIndex >= 0)
                {
                    rule = Astronomy.GetAyanamsaChar(AyanamsaBox.SelectedIndex).ToString();
                    // When no condition was appended, two more separators are added so the
                    // ayanamsa character always lands in the fifth comma field. For example, rule
                    // "X" becomes "X,,,,c", which splits into X, "", "", "", c.
                    // When conditions were appended without a remark, one separator is added for
                    // the empty remark field.
                    if (condition == ",,")
                    {
                        specialRule = specialRule + condition + ",";
                    }
                    else if (RemarkBox.Text == "")
                    {
                        specialRule = specialRule + ",";
                    }
                    specialRule = specialRule + "," + rule;
                }
            }
            else if (category == 5)
            {
                if (RuleCombo.SelectedIndex == 6)
                {
                    rule = m_RuleCodes[RuleCombo.SelectedIndex].Substring(0, 3) + RuleValueBox.Text;
                }
                else if (RuleCombo.SelectedIndex >= 0 && RuleCombo.SelectedIndex != 6)
                {
                    rule = m_RuleCodes[RuleCombo.SelectedIndex];
                }
                mahIndex = MahCombo.SelectedIndex + 1;
                if (PakshaCombo.SelectedIndex == 1)
                {
                    if (TithiCombo.SelectedIndex < 15)
                    {
                        tithi = TithiCombo.SelectedIndex + 1 + 15;
                    }
                    else
                    {
                        tithi = Convert.ToDouble(TithiFractionBox.Text) + 15;
                    }
                }
                else if (PakshaCombo.SelectedIndex == 0)
                {
                    if (TithiCombo.SelectedIndex < 15)
                    {
                        tithi = TithiCombo.SelectedIndex + 1;
                    }
                    else
                    {
                        tithi = Convert.ToDouble(TithiFractionBox.Text);
                    }
                }
                // Category 5 puts the tithi (1 to 30, the second paksha adding 15) and the weekday
                // number after the rule, e.g. ",20,3", the layout ShowEventRecord reads back.
                condition = condition + tithi;
                condition = condition + separator + mahIndex;
                if (RemarkBox.Text != "")
                {
                    condition = condition + remarkSeparator + RemarkBox.Text;
                }
                specialRule = rule;
                if (condition.Length > 3)
                {
                    specialRule += condition;
                }
            }
            else if (category == 10)
            {
                // Category 10 stores the rule followed by the 1-based weekday and ordinal
                // positions, e.g. ",6,2".
                if (RuleCombo.SelectedIndex == 6)
                {
                    rule = m_RuleCodes[RuleCombo.SelectedIndex].Substring(0, 3) + RuleValueBox.Text;
                }
                else if (RuleCombo.SelectedIndex >= 0 && RuleCombo.SelectedIndex != 6)
                {
                    rule = m_RuleCodes[RuleCombo.SelectedIndex];
                }
                mahIndex = WeekdayCombo.SelectedIndex + 1;
                condition = condition + mahIndex;
                mahIndex = OrdinalCombo.SelectedIndex + 1;
                condition = condition + separator + mahIndex;
                specialRule = rule + condition;
            }

            // Check boxes are saved as 1 or 0; ReloadEvents turns them back into Yes or No.
            if (AdhikMahCheck.IsChecked.Value)
            {
                adhikMahRule = 1;
            }
            else
            {
                adhikMahRule = 0;
            }
            if (MasikFestivalCheck.IsChecked.Value)
            {
                masikFlag = 1;
            }
            else
            {
                masikFlag = 0;
            }

            string recordType = "Add";
            string newName = "";
            // In a custom format '/' is the culture's date separator, so a culture using '-' would
            // produce dashes; the Replace turns them into slashes.
            string modifyDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss").Replace('-', '/');
            // Single quotes are doubled because the group name is placed inside quoted SQL text.
            string groupNameSql = GroupCombo.Text.Replace("'", "''");
            string sqlCmd;

            Mouse.OverrideCursor = Cursors.Wait;
            // Looks for a group header (GroupID 0) with this name to decide between creating the
            // group and adding to or updating within it.
            sqlCmd = "Select count(*) from [EventMaster] where GroupID=0 and [EventName] like '" + groupNameSql + "'";
            count = Convert.ToInt32(DBModule.GetExecuteScalar(sqlCmd, "LeoMaster", true));

            // Values are bound to @p1 to @p12 by position in these arrays; the update below uses
            // the same names with a different column order.
            object[] values = new object[12];
            string[] names = new string[12];
            for (int i = 0; i < 12; i++)
            {
                names[i] = "@p" + (i + 1);
            }

            string insertCmd = "Insert into [EventMaster]([EventCategory],[EventID],[EventName],[EventVal],[EventText],[SpecialRule],[AdhikMahRule],[MasikFestivalFlag],[GroupID],[Place],ModifyDate,[EventTextH]) Values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12)";

            // New group: the header takes Max(EventID)+1 and the event the next number, with the
            // header as its GroupID. If the highest ID is 120, the header gets 121 and the event
            // 122.
            if (count == 0)
            {
                sqlCmd = "Select Max(EventID)+1 from [EventMaster]";
                groupId = Convert.ToInt32(DBModule.GetExecuteScalar(sqlCmd, "LeoMaster", true));
                newEventId = groupId;

                values[0] = 0;
                values[1] = newEventId;
                values[2] = GroupCombo.Text;
                values[3] = 0;
                values[4] = "";
                values[5] = "";
                values[6] = adhikMahRule;
                values[7] = masikFlag;
                values[8] = 0;
                values[9] = "";
                values[10] = modifyDate;
                values[11] = "";
                DBModule.GetExecuteNonQuery(insertCmd, names, values, "LeoMaster", true);

                // A matching header row, marked with record type Add, is also written through
                // DBModule.CreateTable and a second GetExecuteNonQuery call with different
                // database arguments.
                DBModule.CreateTable("EventMaster");
                sqlCmd = "Insert into [EventMaster]([EventCategory],[EventID],[EventName],[EventVal],[EventText],[SpecialRule],[AdhikMahRule],[MasikFestivalFlag],[GroupID],[Place],ModifyDate,RecordType,NewName) Values(0,"
                    + newEventId + ",'" + groupNameSql + "',0,'',''," + adhikMahRule + "," + masikFlag + ",0,'','" + modifyDate + "','" + recordType + "','" + newName + "')";
                DBModule.GetExecuteNonQuery(sqlCmd, "LeoUser", true, "LeoStar");

                groupId = newEventId;
                newEventId = groupId + 1;

                values[0] = category;
                values[1] = newEventId;
                values[2] = EventNameBox.Text;
                values[3] = eventVal;
                values[4] = EventTextBox.Text;
                values[5] = specialRule;
                values[6] = adhikMahRule;
                values[7] = masikFlag;
                values[8] = groupId;
                values[9] = place;
                values[10] = modifyDate;
                values[11] = EventTextHindiBox.Text;
                DBModule.GetExecuteNonQuery(insertCmd, names, values, "LeoMaster", true);
            }
            else
            {
                // Existing group: groupId comes from a row whose name matches the group text, and
                // a new record would take Max(EventID)+1.
                sqlCmd = "Select EventID From [EventMaster] where EventName like '" + groupNameSql + "'";
                groupId = Convert.ToInt32(DBModule.GetExecuteScalar(sqlCmd, "LeoMaster", true));
                sqlCmd = "Select Max(EventID)+1 From [EventMaster]";
                newEventId = Convert.ToInt32(DBModule.GetExecuteScalar(sqlCmd, "LeoMaster", true));

                // Yes updates the record on screen, No inserts the inputs as a new event in the
                // group, and Cancel writes nothing but still reloads.
                MessageBoxResult result = MessageBox.Show("Press 'YES' to update this record.\r\nPress 'No' to save this record as a NEW RECORD.", "Information", MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk);
                if (result == MessageBoxResult.No)
                {
                    values[0] = category;
                    values[1] = newEventId;
                    values[2] = EventNameBox.Text;
                    values[3] = eventVal;
                    values[4] = EventTextBox.Text;
                    values[5] = specialRule;
                    values[6] = adhikMahRule;
                    values[7] = masikFlag;
                    values[8] = groupId;
                    values[9] = place;
                    values[10] = modifyDate;
                    values[11] = EventTextHindiBox.Text;
                    DBModule.GetExecuteNonQuery(insertCmd, names, values, "LeoMaster", true);
                }
                if (result == MessageBoxResult.Yes)
                {
                    // The header ID is read again, this time limited to GroupID 0 rows.
                    sqlCmd = "Select [EventID] from [EventMaster] where GroupID=0 and [EventName] like '" + groupNameSql + "'";
                    groupId = Convert.ToInt32(DBModule.GetExecuteScalar(sqlCmd, "LeoMaster", true));
                    // In this statement @p9 is Place, @p10 ModifyDate, @p11 EventTextH and @p12
                    // GroupID, so values[8] to values[11] are filled in that order, unlike the
                    // insert.
                    sqlCmd = "Update [EventMaster] Set [EventName]=@p3,[EventCategory]=@p1,[EventVal]=@p4,[EventText]=@p5,[EventTextH]=@p11,[SpecialRule]=@p6,[Place]=@p9,ModifyDate=@p10,[AdhikMahRule]=@p7,[MasikFestivalFlag]=@p8,[GroupID]=@p12 where [EventID]=@p2";

                    values[0] = category;
                    values[1] = m_EventId;
                    values[2] = EventNameBox.Text;
                    values[3] = eventVal;
                    values[4] = EventTextBox.Text;
                    values[5] = specialRule;
                    values[6] = adhikMahRule;
                    values[7] = masikFlag;
                    values[8] = place;
                    values[9] = modifyDate;
                    values[10] = EventTextHindiBox.Text;
                    values[11] = groupId;
                    DBModule.GetExecuteNonQuery(sqlCmd, names, values, "LeoMaster", true);
                }
            }
            // The list is rebuilt and the wait cursor removed after every branch.
            ReloadEvents();
            Mouse.OverrideCursor = null;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Clicking the rule label clears the rule, conditions, remark and ayanamsa, with
        /// m_ListLoading raised so RuleCombo_SelectionChanged does not reload the conditions.
        /// </summary>
        private void RuleLabel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            m_ListLoading = true;

            RuleCombo.SelectedIndex = -1;
            RuleFirstBox.SelectedIndex = -1;
            RuleSecondBox.SelectedIndex = -1;
            RemarkBox.Text = "";
            AyanamsaBox.SelectedIndex = -1;
            m_ListLoading = false;
        }

        /// <summary>
        /// Clicking the location label empties the city list, city text, country and coordinates
        /// under the flags; SaveButton_Click then stores no place because no country is selected.
        /// </summary>
        private void LocationLabel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            m_CityLoading = true;
            CityCombo.ItemsSource = null;
            CityBox.Text = "";
            m_CityLoading = false;

            m_CountryLoading = true;
            CountryCombo.SelectedIndex = -1;
            m_CountryLoading = false;
            LatitudeBox.Text = "";
            LongitudeBox.Text = "";
            StateBox.Text = "";
        }

        /// <summary>
        /// Rules below position 8, and no rule at all, accept only the first two conditions; a
        /// later condition is refused with a message and cleared under the flag.
        /// </summary>
        private void RuleFirstBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_ListLoading) return;
            if (RuleCombo.SelectedIndex < 8 && RuleFirstBox.SelectedIndex > 1)
            {
                MessageBox.Show("This condition is not applicable for this Rule.");
                m_ListLoading = true;
                RuleFirstBox.SelectedIndex = -1;
                m_ListLoading = false;
            }
        }

        /// <summary>
        /// A user-picked rule reloads the condition lists, which may switch the first list between
        /// normal and special conditions.
        /// </summary>
        private void RuleCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_ListLoading)
            {
                return;
            }
            LoadRuleConditions();
        }

        /// <summary>
        /// In the list built by LoadTithis, position 15 is the Fraction entry, which shows the box
        /// for a fractional tithi.
        /// </summary>
        private void TithiCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_ListLoading) return;

            if (TithiCombo.SelectedIndex == 15)
            {
                TithiFractionBox.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                TithiFractionBox.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The same Fraction rule applies to DateCombo and DateFractionBox.
        /// </summary>
        private void DateCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_ListLoading) return;

            if (DateCombo.SelectedIndex == 15)
            {
                DateFractionBox.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                DateFractionBox.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Stores the weekday as a 1-based number for category 10.
        /// </summary>
        private void WeekdayCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_ListLoading) return;
            SetOrdinalIndex(WeekdayCombo.SelectedIndex + 1);
        }

        /// <summary>
        /// Stores the ordinal as a 1-based number, so Second becomes 2.
        /// </summary>
        private void OrdinalCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_ListLoading) return;
            SetOrdinalWeekdayIndex(OrdinalCombo.SelectedIndex + 1);
        }
    }
}
