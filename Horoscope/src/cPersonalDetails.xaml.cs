/*
 * Fills and re-labels the birth-details screen: it applies theme fonts and sizes to its controls,
 * loads localized captions and label arrays from resource strings split by
 * GlobalState.ExpandTemplateSegments, and copies a selected chart set into the date, time and
 * place controls. A language change starts in SetLanguage, which calls ChangeLanguage only when
 * the index differs from the one last applied. ChangeLanguage swaps the resource manager and font
 * scheme, derives zoomLevel and chartSize, and reloads the label arrays through SetLocalVariables
 * before SetInputScreenFont uses them; SetVariablesOnLanguage then refreshes the remaining
 * captions. Selecting a set stores its index in entryNo and pageIndex and loads it either locally
 * or for online data, depending on GlobalState.LoginAttempts. SetDateTimeControlsFromActiveSetVars
 * writes ActiveSet into the controls, raising loading flags around writes that other handlers can
 * see.
 */
using System;
using System.Data;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using CityDB;
using DallaRa;
using Binding = System.Windows.Data.Binding;
using ControlBase = System.Windows.Controls.Control;
using Orientation = System.Windows.Controls.Orientation;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for BirthDetails.xaml
    /// </summary>
    public sealed partial class BirthDetails : UserControl
    {
        /// <summary>
        /// Gives each control a font family and size from the current theme, in groups: captions
        /// and command buttons use TextFamily21/TextSize21, entry boxes use TextFamily25 with
        /// chartSize, direction boxes and small labels use TextFamily23/TextSize23, and list combos
        /// use TextFamily14/TextSize14. It reads theme, chartSize and resourceManager, so
        /// ChangeLanguage sets all three before calling it. It also sets several button captions,
        /// which is why it has to run again after each language switch.
        /// </summary>
        private void SetInputScreenFont()
        {
            LocationBrowseButton.FontFamily =
                theme.TextFamily21;
            LocationBrowseButton.FontSize =
                theme.TextSize21;
            DatabaseOpenButton.FontFamily =
                theme.TextFamily21;
            DatabaseOpenButton.FontSize =
                theme.TextSize21;
            DatabaseBrowseButton.FontFamily =
                theme.TextFamily21;
            DatabaseBrowseButton.FontSize =
                theme.TextSize21;
            CountryButton.FontFamily =
                theme.TextFamily21;
            CountryButton.FontSize =
                theme.TextSize21;
            SexButton.FontFamily =
                theme.TextFamily21;
            SexButton.FontSize =
                theme.TextSize21;
            CityButton.FontFamily =
                theme.TextFamily21;
            CityButton.FontSize =
                theme.TextSize21;
            LatitudeButton.FontFamily =
                theme.TextFamily21;
            LatitudeButton.FontSize =
                theme.TextSize21;
            TimeCorrectionCaptionButton.FontFamily =
                theme.TextFamily21;
            TimeCorrectionCaptionButton.FontSize =
                theme.TextSize21;
            CityPickButton.FontFamily =
                theme.TextFamily21;
            CityPickButton.FontSize =
                theme.TextSize21;
            ZoneButton.FontFamily =
                theme.TextFamily21;
            ZoneButton.FontSize =
                theme.TextSize21;
            ZoneCaptionButton.FontFamily =
                theme.TextFamily21;
            ZoneCaptionButton.FontSize =
                theme.TextSize21;
            // The coordinate value boxes take chartSize rather than a theme size. For example, if
            // TextSize21 is 16, chartSize is 16 for display modes 0 and 11 and 12 for any other
            // mode.
            LatitudeBox.FontFamily =
                theme.TextFamily25;
            LatitudeBox.FontSize = chartSize;
            LongitudeBox2.FontFamily =
                theme.TextFamily25;
            LongitudeBox2.FontSize = chartSize;
            ZoneValueBox.FontFamily =
                theme.TextFamily25;
            ZoneValueBox.FontSize = chartSize;

            LatitudeDirectionBox.FontFamily =
                theme.TextFamily23;
            LatitudeDirectionBox.FontSize =
                theme.TextSize23;
            LongitudeDirectionBox.FontFamily =
                theme.TextFamily23;
            LongitudeDirectionBox.FontSize =
                theme.TextSize23;
            DirectionLabelBox.FontFamily =
                theme.TextFamily23;
            DirectionLabelBox.FontSize =
                theme.TextSize23;
            DatabaseCreateButton.FontFamily =
                theme.TextFamily23;
            DatabaseCreateButton.FontSize =
                theme.TextSize23;

            PathTextBox.FontFamily =
                theme.TextFamily25;
            PathTextBox.FontSize = chartSize;
            nameTextBox.FontFamily =
                theme.TextFamily25;
            nameTextBox.FontSize = chartSize;
            CityTextBox.FontFamily =
                theme.TextFamily25;
            CityTextBox.FontSize = chartSize;
            LongitudeBox.FontFamily =
                theme.TextFamily25;
            LongitudeBox.FontSize = chartSize;
            ZoneBox.FontFamily =
                theme.TextFamily25;
            ZoneBox.FontSize = chartSize;

            CountryCombo.FontFamily =
                theme.TextFamily25;
            CountryCombo.FontSize = chartSize;

            nameComboBox.FontFamily =
                theme.TextFamily25;
            nameComboBox.FontSize = chartSize;
            DirectoryCombo.FontFamily =
                theme.TextFamily25;
            DirectoryCombo.FontSize = chartSize;
            StateCombo.FontFamily =
                theme.TextFamily25;
            StateCombo.FontSize = chartSize;
            CityBox.FontFamily =
                theme.TextFamily25;
            CityBox.FontSize = chartSize;

            dayTextBox.FontFamily =
                theme.TextFamily25;
            dayTextBox.FontSize = chartSize;
            monthTextBox.FontFamily =
                theme.TextFamily25;
            monthTextBox.FontSize = chartSize;
            YearBox.FontFamily =
                theme.TextFamily25;
            YearBox.FontSize = chartSize;
            BirthDatePicker.FontFamily =
                theme.TextFamily25;
            // This date picker, and the history controls further down, use fixed point sizes, so a
            // language change alters only their family.
            BirthDatePicker.FontSize = 10;
            hourTextBox.FontFamily =
                theme.TextFamily25;
            hourTextBox.FontSize = chartSize;
            minuteTextBox.FontFamily =
                theme.TextFamily25;
            minuteTextBox.FontSize = chartSize;
            secondTextBox.FontFamily =
                theme.TextFamily25;
            secondTextBox.FontSize = chartSize;

            FirstNameLabel.FontFamily =
                theme.TextFamily25;
            FirstNameLabel.FontSize = chartSize;

            LastNameLabel.FontFamily =
                theme.TextFamily25;
            LastNameLabel.FontSize = chartSize;

            DateLabel.FontFamily =
                theme.TextFamily25;
            DateLabel.FontSize = chartSize;

            TimeLabel.FontFamily =
                theme.TextFamily25;
            TimeLabel.FontSize = chartSize;

            TimeCorrectionCombo.FontFamily =
                theme.TextFamily14;
            TimeCorrectionCombo.FontSize = theme.TextSize14;

            OkButton.FontFamily =
                theme.TextFamily21;
            OkButton.FontSize =
                theme.TextSize21;
            ChartRefreshButton.FontFamily =
                theme.TextFamily21;
            ChartRefreshButton.FontSize =
                theme.TextSize21;

            ResultsEditButton.FontFamily =
                theme.TextFamily21;
            ResultsEditButton.FontSize =
                theme.TextSize21;

            ResultsSaveButton.FontFamily =
                theme.TextFamily21;
            ResultsSaveButton.FontSize =
                theme.TextSize21;

            ResultsCopyButton.FontFamily =
                theme.TextFamily21;
            ResultsCopyButton.FontSize =
                theme.TextSize21;

            ChartInfoButton.FontFamily =
                theme.TextFamily21;
            ChartInfoButton.FontSize =
                theme.TextSize21;

            ResultsPrintButton.FontFamily =
                theme.TextFamily21;
            ResultsPrintButton.FontSize =
                theme.TextSize21;

            ResultsRefreshButton.FontFamily =
                theme.TextFamily21;
            ResultsRefreshButton.FontSize =
                theme.TextSize21;

            ResultsDeleteButton.FontFamily =
                theme.TextFamily21;
            ResultsDeleteButton.FontSize =
                theme.TextSize21;

            ChartSettingsButton.FontFamily =
                theme.TextFamily21;
            ChartSettingsButton.FontSize =
                theme.TextSize21;

            historyBox.FontFamily =
                theme.TextFamily25;
            historyBox.FontSize = 12;
            datePicker.FontFamily =
                theme.TextFamily25;
            datePicker.FontSize = 11;
            firstTabButton.FontFamily =
                theme.TextFamily21;
            firstTabButton.FontSize = 12;
            historyClearButton.FontFamily =
                theme.TextFamily21;
            historyClearButton.FontSize = 12;
            // Each caption is one segment of a resource string split by ExpandTemplateSegments,
            // chosen by index, so the named resource must expand to enough segments for that index
            // to exist; here AstroTransitSpeedNm needs at least five for index 4. resourceManager
            // is passed by ref, so the call is able to replace that field.
            firstTabButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroTransitSpeedNm"), ref resourceManager)[2];
            historyClearButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroTransitSpeedNm"), ref resourceManager)[4];
            // OkButton and HistoryLastButton both take segment 0 of the OK resource, and
            // HistoryNextButton and ResultsDeleteButton both take segment 0 of Exit, so editing
            // one of those resources changes two buttons.
            OkButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("OK"), ref resourceManager)[0];
            ChartRefreshButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalPrintingStr"), ref resourceManager)[11];
            HistoryNextButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Exit"), ref resourceManager)[0];
            HistoryLastButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("OK"), ref resourceManager)[0];

            ResultsCopyButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Delete"), ref resourceManager)[0];
            ChartInfoButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Delete"), ref resourceManager)[0];
            ResultsSaveButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Add"), ref resourceManager)[0];
            ResultsPrintButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("frmPhotoLabel"), ref resourceManager)[4];
            ResultsRefreshButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("BirthInputStr"), ref resourceManager)[0];
            ResultsDeleteButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Exit"), ref resourceManager)[0];
            ChartSettingsButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Add"), ref resourceManager)[0];

            // The calculation panel labels and buttons follow the same grouping: headings and
            // buttons on family 21, informational labels on 23, pick lists on 14.
            CalcLabel.FontFamily =
                theme.TextFamily22;
            CalcLabel.FontSize =
                theme.TextSize22;

            CalcTitleLabel.FontFamily =
                theme.TextFamily21;
            CalcTitleLabel.FontSize =
                theme.TextSize21;
            DateLabel2.FontFamily =
                theme.TextFamily21;
            DateLabel2.FontSize =
                theme.TextSize21;
            HinduMonthLabel.FontFamily =
                theme.TextFamily21;
            HinduMonthLabel.FontSize =
                theme.TextSize21;
            PakshaLabel.FontFamily =
                theme.TextFamily21;
            PakshaLabel.FontSize =
                theme.TextSize21;
            KaliLabel.FontFamily =
                theme.TextFamily21;
            KaliLabel.FontSize =
                theme.TextSize21;
            SakaLabel.FontFamily =
                theme.TextFamily21;
            SakaLabel.FontSize =
                theme.TextSize21;
            HinduYearLabel.FontFamily =
                theme.TextFamily21;
            HinduYearLabel.FontSize =
                theme.TextSize21;
            DayLabel.FontFamily =
                theme.TextFamily21;
            DayLabel.FontSize =
                theme.TextSize21;

            DayOfWeekLabel.FontFamily =
                theme.TextFamily21;
            DayOfWeekLabel.FontSize =
                theme.TextSize21;
            NationalMonthLabel.FontFamily =
                theme.TextFamily21;
            NationalMonthLabel.FontSize =
                theme.TextSize21;
            NationalLabel.FontFamily =
                theme.TextFamily21;
            NationalLabel.FontSize =
                theme.TextSize21;

            TithiAdhikButton.FontFamily =
                theme.TextFamily21;
            TithiAdhikButton.FontSize =
                theme.TextSize21;

            TithiAdhikLabel.FontFamily =
                theme.TextFamily23;
            TithiAdhikLabel.FontSize =
                theme.TextSize23;

            MahAdhikButton.FontFamily =
                theme.TextFamily21;
            MahAdhikButton.FontSize =
                theme.TextSize21;

            MahAdhikInfoLabel.FontFamily =
                theme.TextFamily23;
            MahAdhikInfoLabel.FontSize =
                theme.TextSize23;

            AdhikMonthLabel.FontFamily =
                theme.TextFamily23;
            AdhikMonthLabel.FontSize =
                theme.TextSize23;

            calendarOptionButton.FontFamily =
                theme.TextFamily21;
            calendarOptionButton.FontSize =
                theme.TextSize21;

            calendarConvertButton.FontFamily =
                theme.TextFamily21;
            calendarConvertButton.FontSize =
                theme.TextSize21;

            GregorianLabel.FontFamily =
                theme.TextFamily21;
            GregorianLabel.FontSize =
                theme.TextSize21;

            EraButton.FontFamily =
                theme.TextFamily21;
            EraButton.FontSize =
                theme.TextSize21;

            DateOptionsCombo.FontFamily =
                theme.TextFamily14;
            DateOptionsCombo.FontSize =
                theme.TextSize14;
            DateCombo.FontFamily =
                theme.TextFamily14;
            DateCombo.FontSize =
                theme.TextSize14;
            YearTextBox.FontFamily =
                theme.TextFamily14;
            YearTextBox.FontSize =
                theme.TextSize14;

            EraButton2.FontFamily =
                theme.TextFamily21;
            EraButton2.FontSize =
                theme.TextSize21;

            CalendarTypeCombo.FontFamily =
                theme.TextFamily14;
            CalendarTypeCombo.FontSize =
                theme.TextSize14;
            HinduMonthComboBox.FontFamily =
                theme.TextFamily14;
            HinduMonthComboBox.FontSize =
                theme.TextSize14;
            PakshaCombo.FontFamily =
                theme.TextFamily14;
            PakshaCombo.FontSize =
                theme.TextSize14;
            AdhikComboBox.FontFamily =
                theme.TextFamily14;
            AdhikComboBox.FontSize =
                theme.TextSize14;

            WeekdayTextBox.FontFamily =
                theme.TextFamily23;
            WeekdayTextBox.FontSize =
                theme.TextSize23;
            VikramTextBox.FontFamily =
                theme.TextFamily23;
            VikramTextBox.FontSize =
                theme.TextSize23;
            KaliTextBox.FontFamily =
                theme.TextFamily23;
            KaliTextBox.FontSize =
                theme.TextSize23;
            SakaTextBox.FontFamily =
                theme.TextFamily23;
            SakaTextBox.FontSize =
                theme.TextSize23;

            calHintLabel.FontFamily =
                theme.TextFamily21;
            calHintLabel.FontSize =
                theme.TextSize21;
            calWeekLabel.FontFamily =
                theme.TextFamily21;
            calWeekLabel.FontSize =
                theme.TextSize21;

            calHeaderLabel.FontFamily =
                theme.TextFamily23;
            calHeaderLabel.FontSize =
                theme.TextSize23;
            // calWeekLabel was already set to family and size 21 above; these later assignments
            // run second, so the control ends up with family and size 23.
            calWeekLabel.FontFamily =
                theme.TextFamily23;
            calWeekLabel.FontSize =
                theme.TextSize23;
            calMonthLabel.FontFamily =
                theme.TextFamily23;
            calMonthLabel.FontSize =
                theme.TextSize23;
            calYearLabel.FontFamily =
                theme.TextFamily23;
            calYearLabel.FontSize =
                theme.TextSize23;
            calFooterLabel.FontFamily =
                theme.TextFamily23;
            calFooterLabel.FontSize =
                theme.TextSize23;
            calDayLabel.FontFamily =
                theme.TextFamily23;
            calDayLabel.FontSize =
                theme.TextSize23;
            calNoteLabel.FontFamily =
                theme.TextFamily23;
            calNoteLabel.FontSize =
                theme.TextSize23;
            calTimeLabel.FontFamily =
                theme.TextFamily23;
            calTimeLabel.FontSize =
                theme.TextSize23;
            // The hour, minute and second entry boxes, the ghati boxes and calTimeButton are sized
            // with chartSize like the other entry fields, so they shrink along with them in the
            // smaller display modes.
            HoursBox.FontFamily =
                theme.TextFamily25;
            HoursBox.FontSize = chartSize;
            MinutesBox.FontFamily =
                theme.TextFamily25;
            MinutesBox.FontSize = chartSize;
            SecondsBox.FontFamily =
                theme.TextFamily25;
            SecondsBox.FontSize = chartSize;

            EnteredMeridiemButton.FontFamily =
                theme.TextFamily21;
            EnteredMeridiemButton.FontSize =
                theme.TextSize21;

            GhatiHoursBox.FontFamily =
                theme.TextFamily25;
            GhatiHoursBox.FontSize = chartSize;
            GhatiMinutesBox.FontFamily =
                theme.TextFamily25;
            GhatiMinutesBox.FontSize = chartSize;
            GhatiSecondsBox.FontFamily =
                theme.TextFamily25;
            GhatiSecondsBox.FontSize = chartSize;
            calTimeButton.FontFamily =
                theme.TextFamily25;
            calTimeButton.FontSize = chartSize;

            // BirthCalendar gets only a font family here; its size is not set in this method.
            BirthCalendar.FontFamily =
                theme.TextFamily25;

            calZoneButton.FontFamily =
                theme.TextFamily21;
            calZoneButton.FontSize =
                theme.TextSize21;
            calResetButton.FontFamily =
                theme.TextFamily21;
            calResetButton.FontSize =
                theme.TextSize21;

            zoomInButton.FontFamily =
                theme.TextFamily21;
            zoomInButton.FontSize =
                theme.TextSize21;
            zoomOutButton.FontFamily =
                theme.TextFamily21;
            zoomOutButton.FontSize =
                theme.TextSize21;
            zoomResetButton.FontFamily =
                theme.TextFamily21;
            zoomResetButton.FontSize =
                theme.TextSize21;
            panLeftButton.FontFamily =
                theme.TextFamily21;
            panLeftButton.FontSize =
                theme.TextSize21;

            panRightButton.FontFamily =
                theme.TextFamily21;
            panRightButton.FontSize =
                theme.TextSize21;
            panUpButton.FontFamily =
                theme.TextFamily21;
            panUpButton.FontSize =
                theme.TextSize21;
            panDownButton.FontFamily =
                theme.TextFamily21;
            panDownButton.FontSize =
                theme.TextSize21;
            rotateLeftButton.FontFamily =
                theme.TextFamily21;
            rotateLeftButton.FontSize =
                theme.TextSize21;

            saveChartButton.FontFamily =
                theme.TextFamily21;
            saveChartButton.FontSize =
                theme.TextSize21;
            loadChartButton.FontFamily =
                theme.TextFamily21;
            loadChartButton.FontSize =
                theme.TextSize21;
            deleteChartButton.FontFamily =
                theme.TextFamily21;
            deleteChartButton.FontSize =
                theme.TextSize21;
            renameChartButton.FontFamily =
                theme.TextFamily21;
            renameChartButton.FontSize =
                theme.TextSize21;

            BirthMeridiemButton.FontFamily =
                theme.TextFamily21;
            BirthMeridiemButton.FontSize =
                theme.TextSize21;

            StateButton.FontFamily =
                theme.TextFamily21;
            StateButton.FontSize =
                theme.TextSize21;
        }

        /// <summary>
        /// Refreshes captions and direction texts that depend on the language or on current state.
        /// SetLanguage calls it after ChangeLanguage and after colorScheme has been updated, so it
        /// sees the new resourceManager and the eraLabels array that SetLocalVariables has just
        /// reloaded.
        /// </summary>
        private void SetVariablesOnLanguage()
        {
            // The time-correction list is cleared and rebound to the new language's segments;
            // ChangeLanguage does the same, so on the SetLanguage path the list is bound twice.
            TimeCorrectionCombo.ItemsSource = null;
            TimeCorrectionCombo.ItemsSource =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroTimeCorNm"), ref resourceManager);
            LocationBrowseButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Name"), ref resourceManager)[0];
            DatabaseOpenButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Date"), ref resourceManager)[0];
            DatabaseBrowseButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Time"), ref resourceManager)[0];
            CountryButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("City"), ref resourceManager)[0];
            SexButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Country"), ref resourceManager)[0];

            // The month box is rewritten from ActiveSet.DOB in two-digit form, for example 7
            // becomes "07". IsLoadingDetails is raised only for this write, the same pattern
            // SetDateTimeControlsFromActiveSetVars uses to mark values filled in by code.
            IsLoadingDetails = true;
            monthTextBox.Text =
                ActiveSet.DOB.Month.ToString("00");
            IsLoadingDetails = false;
            CityButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("State"), ref resourceManager)[0];
            LatitudeButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("District"), ref resourceManager)[0];
            TimeCorrectionCaptionButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("TimeCorrection"), ref resourceManager)[0];
            ZoneCaptionButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Zone"), ref resourceManager)[0];
            CityPickButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Latitude"), ref resourceManager)[0];
            ZoneButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Longitude"), ref resourceManager)[0];
            // Each direction box shows a DirectionLabels segment chosen by the direction stored in
            // GlobalState. SetDateTimeControlsFromActiveSetVars stores those directions, so the
            // texts can be relabelled in a new language without going back to ActiveSet.
            LatitudeDirectionBox.Text =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[
                    (int)GlobalState.LatitudeDirection];
            LongitudeDirectionBox.Text =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[
                    (int)GlobalState.LongitudeDirection];
            DirectionLabelBox.Text =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[
                    (int)GlobalState.ZoneDirection];
            // The caption is the AstroShortSexNm segment at index chartType, which
            // SetDateTimeControlsFromActiveSetVars copies from ActiveSet.Sex, so the resource must
            // have a segment for every value chartType can hold.
            DatabaseCreateButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroShortSexNm"), ref resourceManager)[
                    (int)chartType];
            // A year above 0 shows eraLabels[3]; 0 and negative years show eraLabels[4]. This is
            // the same split that SetDateTimeControlsFromActiveSetVars uses for BCFlag and the
            // year text.
            if (ActiveSet.DOB.Year > 0)
            {
                EraButton.Content = eraLabels[3];
            }
            else
            {
                EraButton.Content = eraLabels[4];
            }
        }

        /// <summary>
        /// Loads the per-language string arrays into fields and sets the chart-tool and
        /// place-finder captions. ChangeLanguage calls it before SetInputScreenFont, and it must
        /// run before anything reads eraLabels or meridiemLabels, which SetVariablesOnLanguage and
        /// SetDateTimeControlsFromActiveSetVars index directly.
        /// </summary>
        public void SetLocalVariables()
        {
            adhikMonthNames =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPakshaNm"), ref resourceManager);
            houseNames =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBTamilMahNm"), ref resourceManager);
            aspectNames =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBKeralaMahNm"), ref resourceManager);
            calendarLabels =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPlanetNm"), ref resourceManager);
            signNames =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroRasiNm3"), ref resourceManager);
            modalityNames =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroRasiNm"), ref resourceManager);
            lunarMonthNames =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroMahNm"), ref resourceManager);
            dateOptionNames =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroMonthNm3"), ref resourceManager);
            eraLabels =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroMiscStr"), ref resourceManager);
            colorNames =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroDayNm"), ref resourceManager);
            adhikLabels =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAdhikNm"), ref resourceManager);
            metalNames =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBMahNm3"), ref resourceManager);
            sexLabels =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroShortSexNm"), ref resourceManager);
            // The zoom, pan and chart-file buttons each take a different segment of frmPhotoLabel,
            // so that resource needs at least 18 segments for index 17 to exist.
            zoomInButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("frmPhotoLabel"), ref resourceManager)[12];
            zoomOutButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("frmPhotoLabel"), ref resourceManager)[8];
            zoomResetButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("frmPhotoLabel"), ref resourceManager)[9];
            panLeftButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("frmPhotoLabel"), ref resourceManager)[10];
            panRightButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("frmPhotoLabel"), ref resourceManager)[13];
            panUpButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("frmPhotoLabel"), ref resourceManager)[14];
            panDownButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("frmPhotoLabel"), ref resourceManager)[15];
            rotateLeftButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Delete"), ref resourceManager)[0];
            saveChartButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("frmPhotoLabel"), ref resourceManager)[17];
            loadChartButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("frmPhotoLabel"), ref resourceManager)[11];
            deleteChartButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("frmPhotoLabel"), ref resourceManager)[3];
            renameChartButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("frmPhotoLabel"), ref resourceManager)[2];
            StateButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("PlaceFinder"), ref resourceManager)[0];
            // savedFileName, pathCache and dateSeparator each keep only the first segment of the
            // Colon, Comma and Separator resources.
            savedFileName =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Colon"), ref resourceManager)[0];
            pathCache =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Comma"), ref resourceManager)[0];
            dateSeparator =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Separator"), ref resourceManager)[0];

            // meridiemLabels is read at index meridiemIndex + 1, which is 1 or 2, so this resource
            // needs at least three segments.
            meridiemLabels =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("PrnPanchEphMoonRpt"), ref resourceManager);
        }

        /// <summary>
        /// Stores the requested index in displayMode and rebuilds the screen only when it differs
        /// from colorScheme, the index last applied. For example, with colorScheme 3, a call with 3
        /// changes nothing, while a call with 5 runs ChangeLanguage, sets colorScheme to 5, then
        /// refreshes captions. colorScheme is updated only after ChangeLanguage returns, so if the
        /// switch throws, the old index stays recorded and a later call with the same index tries
        /// again.
        /// </summary>
        public void SetLanguage(
            byte b)
        {
            displayMode = b;
            if (colorScheme != displayMode)
            {
                ChangeLanguage();
                colorScheme = displayMode;
                SetVariablesOnLanguage();
            }
        }

        /// <summary>
        /// Rebuilds language-dependent state in a fixed order: the resource manager for
        /// displayMode, the font scheme, the derived sizes, the label arrays, the time-correction
        /// list, and finally the fonts. SetInputScreenFont comes last because it reads chartSize
        /// and indexes resources through the new resourceManager.
        /// </summary>
        void ChangeLanguage()
        {
            resourceManager =
                GlobalState.SetLanguageByIndex(displayMode);
            theme = GlobalState.BuildControlFontScheme();
            // Display modes 0 and 11 keep the full TextSize21 for chartSize, and every other mode
            // uses four points less; zoomLevel is the same in both branches. The (int) cast drops
            // any fraction first, so a size of 15.5 gives 15, and 11 in the smaller modes.
            if (displayMode == 0 || displayMode == 11)
            {
                zoomLevel = (int)theme.TextSize21;
                chartSize = (int)theme.TextSize21;
            }
            else
            {
                zoomLevel = (int)theme.TextSize21;
                chartSize =
                    (int)theme.TextSize21 - 4;
            }

            SetLocalVariables();
            TimeCorrectionCombo.ItemsSource = null;
            TimeCorrectionCombo.ItemsSource =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroTimeCorNm"), ref resourceManager);

            SetInputScreenFont();
        }

        /// <summary>
        /// The saved report page index is kept in GlobalState, not in this control, so any other
        /// code that reads GlobalState.ReportPageIndex sees the same value.
        /// </summary>
        public int GetSavedIndex()
        {
            return GlobalState.ReportPageIndex;
        }

        public void SetSavedIndex(
            int b)
        {
            GlobalState.ReportPageIndex = b;
        }

        /// <summary>
        /// GetSetCode and GetSetNumber both return entryNo, the index stored by SetActiveSetIndex
        /// or SetTimeToolSet.
        /// </summary>
        public byte GetSetCode()
        {
            return entryNo;
        }

        /// <summary>
        /// Records the chosen set in entryNo and mirrors it into pageIndex, then loads it: with
        /// GlobalState.LoginAttempts at zero through loadset1, otherwise through
        /// SetScreenForOnlineData. Both fields are set before either loader runs, so the loader
        /// sees the new index.
        /// </summary>
        public void SetActiveSetIndex(
            byte b)
        {
            entryNo = b;
            pageIndex = entryNo;
            if (GlobalState.LoginAttempts == 0)
            {
                loadset1();
            }
            else
            {
                SetScreenForOnlineData();
            }
        }

        public byte GetSetNumber()
        {
            return entryNo;
        }

        /// <summary>
        /// Like SetActiveSetIndex, but it loads through LoadSetOnTimeTool whatever the value of
        /// LoginAttempts.
        /// </summary>
        public void SetTimeToolSet(
            byte b)
        {
            entryNo = b;
            pageIndex = entryNo;
            LoadSetOnTimeTool();
        }

        /// <summary>
        /// Builds a fresh ActiveSet for the chosen index: SelectSet(entryNo) runs first, then the
        /// input variables are copied from GlobalState.CurrentSet, so the copy reads CurrentSet
        /// only after the selection has been made. The controls are then filled from ActiveSet, and
        /// the time-correction code is stored and applied to the combo.
        /// </summary>
        void LoadSetOnTimeTool()
        {
            GlobalState.SetDetails[(int)entryNo].ToString();
            ActiveSet = new SetClass();
            GlobalState.SelectSet(entryNo);
            ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
            SetDateTimeControlsFromActiveSetVars();
            TimeCorrectionCode =
                ActiveSet.TCorString;

            // SetDateTimeControlsFromActiveSetVars has already set the combo's SelectedIndex from
            // the same TCorString; this call applies the code again through
            // SetTimeCorrectionCombo.
            SetTimeCorrectionCombo(
                ActiveSet.TCorString);
        }

        /// <summary>
        /// Writes ActiveSet into the screen: date and era, 24-hour time with a meridiem label,
        /// group and place identifiers, place text, coordinates, and direction labels. Any
        /// exception is caught and shown in a message box with the method name appended. The
        /// assignments after the failing one are then skipped, and any loading flag raised at that
        /// moment keeps its value.
        /// </summary>
        internal void SetDateTimeControlsFromActiveSetVars()
        {
            int nb;
            try
            {
                IsLoadingDetails = true;
                dayTextBox.Text =
                    ActiveSet.DOB.Day.ToString("00");
                monthTextBox.Text =
                    ActiveSet.DOB.Month.ToString("00");
                // Years 0 and below are shown in BC form by the astronomical rule 1 - year: year 0
                // becomes "0001" and year -43 becomes "0044". BCFlag and the era caption are set
                // to match.
                if (ActiveSet.DOB.Year <= 0)
                {
                    nb =
                        1 - ActiveSet.DOB.Year;
                    YearBox.Text =
                        nb.ToString("0000");
                    ActiveSet.BCFlag = true;

                    EraButton.Content = eraLabels[4];
                }
                else
                {
                    // The "0000" format pads positive years to four digits, so 476 shows as
                    // "0476"; years of five or more digits are not cut short.
                    YearBox.Text =
                        ActiveSet.DOB.Year.ToString(
                            "0000");
                    ActiveSet.BCFlag = false;
                    EraButton.Content = eraLabels[3];
                }

                hourTextBox.Text =
                    ActiveSet.TOB.Hour.ToString("00");
                // Hours 12 to 23 give meridiemIndex 1 and hours 0 to 11 give 0. The label is then
                // meridiemLabels at that index plus one; for example, hour 15 shows "15" in the
                // hour box next to meridiemLabels[2].
                meridiemIndex =
                    ActiveSet.TOB.Hour > 11 ? 1 : 0;
                BirthMeridiemButton.Content =
                    meridiemLabels[meridiemIndex + 1];
                minuteTextBox.Text =
                    ActiveSet.TOB.Minute.ToString("00");
                secondTextBox.Text =
                    ActiveSet.TOB.Second.ToString("00");
                IsLoadingDetails = false;
                // The time-correction selection is made after IsLoadingDetails is lowered.
                // Convert.ToChar on a string throws unless it has exactly one character, so a
                // TCorString of any other length goes to the catch block and the place fields
                // below are left unfilled.
                TimeCorrectionCombo.SelectedIndex =
                    GlobalFunction.GetTCorListIndex(
                        Convert.ToChar(
                            ActiveSet.TCorString));
                // PersonName and groupName both take ActiveSet.GroupName. DirNo mirrors
                // selectedGroupId, which comes from ActiveSet.GroupId.
                PersonName =
                    ActiveSet.GroupName;

                selectedGroupId =
                    ActiveSet.GroupId;
                selectedSubGroupId = ActiveSet.CustId;

                SelectedCountryCode =
                    ActiveSet.CountryCode;
                BirthState =
                    ActiveSet.StateCode;
                chartType = ActiveSet.Sex;
                DirNo = selectedGroupId;
                groupPath =
                    ActiveSet.GroupPathArray;
                groupName =
                    ActiveSet.GroupName;

                // IsCountryLoading is raised only while the country text is written, which marks
                // that change as filled in by code.
                IsCountryLoading = true;
                CountryCombo.Text =
                    ActiveSet.Country;
                IsCountryLoading = false;

                // LongitudeBox receives the state text and ZoneBox the district text. The numeric
                // latitude, longitude and zone go to LatitudeBox, LongitudeBox2 and ZoneValueBox
                // below.
                LongitudeBox.Text =
                    ActiveSet.State;
                // isDirty is raised while CityBox's list is cleared. isCityLoading covers clearing
                // StateCombo, resetting CityData.gCode and writing the city text, so those steps
                // are marked as loading while they run.
                isDirty = true;
                CityBox.ItemsSource = null;
                isDirty = false;
                ZoneBox.Text =
                    ActiveSet.District;
                isCityLoading = true;
                StateCombo.ItemsSource = null;
                CityData.gCode = "";
                CityTextBox.Text =
                    ActiveSet.City;
                isCityLoading = false;

                // Coordinates are formatted with LatLongToStrShort. Their directions are converted
                // with GlobalFunction.DirectionLbl and stored in GlobalState, where
                // SetVariablesOnLanguage reads them to relabel the direction boxes after a
                // language change.
                LatitudeBox.Text =
                    ActiveSet.Latitude.LatLongToStrShort();
                LongitudeBox2.Text =
                    ActiveSet.Longitude.LatLongToStrShort();
                ZoneValueBox.Text =
                    ActiveSet.Zone.LatLongToStrShort();
                GlobalState.LatitudeDirection =
                    GlobalFunction.DirectionLbl(
                        ActiveSet.Latitude.Direction);
                GlobalState.LongitudeDirection =
                    GlobalFunction.DirectionLbl(
                        ActiveSet.Longitude.Direction);
                GlobalState.ZoneDirection =
                    GlobalFunction.DirectionLbl(
                        ActiveSet.Zone.Direction);
                // The direction boxes are filled from the values just stored, using the
                // DirectionLabels segments of the current language.
                LatitudeDirectionBox.Text =
                    GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[
                        (int)GlobalState.LatitudeDirection];
                LongitudeDirectionBox.Text =
                    GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[
                        (int)GlobalState.LongitudeDirection];
                DirectionLabelBox.Text =
                    GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[
                        (int)GlobalState.ZoneDirection];
            }
            catch (Exception x)
            {
                // The text shown is the exception message followed by the method name, so the
                // dialog says where the failure occurred; the control keeps whatever values were
                // assigned before the exception.
                System.Windows.MessageBox.Show(x.Message +
                               " SetControlsFromActiveSetVars()");
            }
        }
    }
}
