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
        /// Label, input, small, combo, button, note and title controls each take their own pair
        /// from the theme. Most input boxes use chartSize, which depends on the language. A few
        /// controls use fixed sizes of 10, 11 or 12 instead.
        /// </summary>
        private void SetInputScreenFont()
        {
            LocationBrowseButton.FontFamily =
                theme.LabelFontFamily;
            LocationBrowseButton.FontSize =
                theme.LabelFontSize;
            DatabaseOpenButton.FontFamily =
                theme.LabelFontFamily;
            DatabaseOpenButton.FontSize =
                theme.LabelFontSize;
            DatabaseBrowseButton.FontFamily =
                theme.LabelFontFamily;
            DatabaseBrowseButton.FontSize =
                theme.LabelFontSize;
            CountryButton.FontFamily =
                theme.LabelFontFamily;
            CountryButton.FontSize =
                theme.LabelFontSize;
            SexButton.FontFamily =
                theme.LabelFontFamily;
            SexButton.FontSize =
                theme.LabelFontSize;
            CityButton.FontFamily =
                theme.LabelFontFamily;
            CityButton.FontSize =
                theme.LabelFontSize;
            LatitudeButton.FontFamily =
                theme.LabelFontFamily;
            LatitudeButton.FontSize =
                theme.LabelFontSize;
            TimeCorrectionCaptionButton.FontFamily =
                theme.LabelFontFamily;
            TimeCorrectionCaptionButton.FontSize =
                theme.LabelFontSize;
            CityPickButton.FontFamily =
                theme.LabelFontFamily;
            CityPickButton.FontSize =
                theme.LabelFontSize;
            ZoneButton.FontFamily =
                theme.LabelFontFamily;
            ZoneButton.FontSize =
                theme.LabelFontSize;
            ZoneCaptionButton.FontFamily =
                theme.LabelFontFamily;
            ZoneCaptionButton.FontSize =
                theme.LabelFontSize;
            LatitudeBox.FontFamily =
                theme.InputFontFamily;
            LatitudeBox.FontSize = chartSize;
            LongitudeBox2.FontFamily =
                theme.InputFontFamily;
            LongitudeBox2.FontSize = chartSize;
            ZoneValueBox.FontFamily =
                theme.InputFontFamily;
            ZoneValueBox.FontSize = chartSize;

            LatitudeDirectionBox.FontFamily =
                theme.SmallFontFamily;
            LatitudeDirectionBox.FontSize =
                theme.SmallFontSize;
            LongitudeDirectionBox.FontFamily =
                theme.SmallFontFamily;
            LongitudeDirectionBox.FontSize =
                theme.SmallFontSize;
            DirectionLabelBox.FontFamily =
                theme.SmallFontFamily;
            DirectionLabelBox.FontSize =
                theme.SmallFontSize;
            DatabaseCreateButton.FontFamily =
                theme.SmallFontFamily;
            DatabaseCreateButton.FontSize =
                theme.SmallFontSize;

            PathTextBox.FontFamily =
                theme.InputFontFamily;
            PathTextBox.FontSize = chartSize;
            nameTextBox.FontFamily =
                theme.InputFontFamily;
            nameTextBox.FontSize = chartSize;
            CityTextBox.FontFamily =
                theme.InputFontFamily;
            CityTextBox.FontSize = chartSize;
            LongitudeBox.FontFamily =
                theme.InputFontFamily;
            LongitudeBox.FontSize = chartSize;
            ZoneBox.FontFamily =
                theme.InputFontFamily;
            ZoneBox.FontSize = chartSize;

            CountryCombo.FontFamily =
                theme.InputFontFamily;
            CountryCombo.FontSize = chartSize;

            nameComboBox.FontFamily =
                theme.InputFontFamily;
            nameComboBox.FontSize = chartSize;
            DirectoryCombo.FontFamily =
                theme.InputFontFamily;
            DirectoryCombo.FontSize = chartSize;
            StateCombo.FontFamily =
                theme.InputFontFamily;
            StateCombo.FontSize = chartSize;
            CityBox.FontFamily =
                theme.InputFontFamily;
            CityBox.FontSize = chartSize;

            dayTextBox.FontFamily =
                theme.InputFontFamily;
            dayTextBox.FontSize = chartSize;
            monthTextBox.FontFamily =
                theme.InputFontFamily;
            monthTextBox.FontSize = chartSize;
            YearBox.FontFamily =
                theme.InputFontFamily;
            YearBox.FontSize = chartSize;
            BirthDatePicker.FontFamily =
                theme.InputFontFamily;
            // This picker uses a fixed size of 10 rather than chartSize.
            BirthDatePicker.FontSize = 10;
            hourTextBox.FontFamily =
                theme.InputFontFamily;
            hourTextBox.FontSize = chartSize;
            minuteTextBox.FontFamily =
                theme.InputFontFamily;
            minuteTextBox.FontSize = chartSize;
            secondTextBox.FontFamily =
                theme.InputFontFamily;
            secondTextBox.FontSize = chartSize;

            FirstNameLabel.FontFamily =
                theme.InputFontFamily;
            FirstNameLabel.FontSize = chartSize;

            LastNameLabel.FontFamily =
                theme.InputFontFamily;
            LastNameLabel.FontSize = chartSize;

            DateLabel.FontFamily =
                theme.InputFontFamily;
            DateLabel.FontSize = chartSize;

            TimeLabel.FontFamily =
                theme.InputFontFamily;
            TimeLabel.FontSize = chartSize;

            TimeCorrectionCombo.FontFamily =
                theme.ComboFontFamily;
            TimeCorrectionCombo.FontSize = theme.ComboFontSize;

            OkButton.FontFamily =
                theme.ButtonFontFamily;
            OkButton.FontSize =
                theme.ButtonFontSize;
            ChartRefreshButton.FontFamily =
                theme.ButtonFontFamily;
            ChartRefreshButton.FontSize =
                theme.ButtonFontSize;

            ResultsEditButton.FontFamily =
                theme.ButtonFontFamily;
            ResultsEditButton.FontSize =
                theme.ButtonFontSize;

            ResultsSaveButton.FontFamily =
                theme.ButtonFontFamily;
            ResultsSaveButton.FontSize =
                theme.ButtonFontSize;

            ResultsCopyButton.FontFamily =
                theme.ButtonFontFamily;
            ResultsCopyButton.FontSize =
                theme.ButtonFontSize;

            ChartInfoButton.FontFamily =
                theme.ButtonFontFamily;
            ChartInfoButton.FontSize =
                theme.ButtonFontSize;

            ResultsPrintButton.FontFamily =
                theme.ButtonFontFamily;
            ResultsPrintButton.FontSize =
                theme.ButtonFontSize;

            ResultsRefreshButton.FontFamily =
                theme.ButtonFontFamily;
            ResultsRefreshButton.FontSize =
                theme.ButtonFontSize;

            ResultsDeleteButton.FontFamily =
                theme.ButtonFontFamily;
            ResultsDeleteButton.FontSize =
                theme.ButtonFontSize;

            ChartSettingsButton.FontFamily =
                theme.ButtonFontFamily;
            ChartSettingsButton.FontSize =
                theme.ButtonFontSize;

            historyBox.FontFamily =
                theme.InputFontFamily;
            historyBox.FontSize = 12;
            datePicker.FontFamily =
                theme.InputFontFamily;
            datePicker.FontSize = 11;
            firstTabButton.FontFamily =
                theme.ButtonFontFamily;
            firstTabButton.FontSize = 12;
            historyClearButton.FontFamily =
                theme.ButtonFontFamily;
            historyClearButton.FontSize = 12;
            // Several buttons take labels from a fixed position in a multi-part resource string.
            // Reordering the resource segments changes these captions.
            firstTabButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroTransitSpeedNm"), ref resourceManager)[2];
            historyClearButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroTransitSpeedNm"), ref resourceManager)[4];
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

            CalcLabel.FontFamily =
                theme.TitleFontFamily;
            CalcLabel.FontSize =
                theme.TitleFontSize;

            CalcTitleLabel.FontFamily =
                theme.LabelFontFamily;
            CalcTitleLabel.FontSize =
                theme.LabelFontSize;
            DateLabel2.FontFamily =
                theme.LabelFontFamily;
            DateLabel2.FontSize =
                theme.LabelFontSize;
            HinduMonthLabel.FontFamily =
                theme.LabelFontFamily;
            HinduMonthLabel.FontSize =
                theme.LabelFontSize;
            PakshaLabel.FontFamily =
                theme.LabelFontFamily;
            PakshaLabel.FontSize =
                theme.LabelFontSize;
            KaliLabel.FontFamily =
                theme.LabelFontFamily;
            KaliLabel.FontSize =
                theme.LabelFontSize;
            SakaLabel.FontFamily =
                theme.LabelFontFamily;
            SakaLabel.FontSize =
                theme.LabelFontSize;
            HinduYearLabel.FontFamily =
                theme.LabelFontFamily;
            HinduYearLabel.FontSize =
                theme.LabelFontSize;
            DayLabel.FontFamily =
                theme.LabelFontFamily;
            DayLabel.FontSize =
                theme.LabelFontSize;

            DayOfWeekLabel.FontFamily =
                theme.LabelFontFamily;
            DayOfWeekLabel.FontSize =
                theme.LabelFontSize;
            NationalMonthLabel.FontFamily =
                theme.LabelFontFamily;
            NationalMonthLabel.FontSize =
                theme.LabelFontSize;
            NationalLabel.FontFamily =
                theme.LabelFontFamily;
            NationalLabel.FontSize =
                theme.LabelFontSize;

            TithiAdhikButton.FontFamily =
                theme.ButtonFontFamily;
            TithiAdhikButton.FontSize =
                theme.ButtonFontSize;

            TithiAdhikLabel.FontFamily =
                theme.NoteFontFamily;
            TithiAdhikLabel.FontSize =
                theme.NoteFontSize;

            MahAdhikButton.FontFamily =
                theme.ButtonFontFamily;
            MahAdhikButton.FontSize =
                theme.ButtonFontSize;

            MahAdhikInfoLabel.FontFamily =
                theme.NoteFontFamily;
            MahAdhikInfoLabel.FontSize =
                theme.NoteFontSize;

            AdhikMonthLabel.FontFamily =
                theme.NoteFontFamily;
            AdhikMonthLabel.FontSize =
                theme.NoteFontSize;

            calendarOptionButton.FontFamily =
                theme.ButtonFontFamily;
            calendarOptionButton.FontSize =
                theme.ButtonFontSize;

            calendarConvertButton.FontFamily =
                theme.ButtonFontFamily;
            calendarConvertButton.FontSize =
                theme.ButtonFontSize;

            GregorianLabel.FontFamily =
                theme.LabelFontFamily;
            GregorianLabel.FontSize =
                theme.LabelFontSize;

            EraButton.FontFamily =
                theme.ButtonFontFamily;
            EraButton.FontSize =
                theme.ButtonFontSize;

            DateOptionsCombo.FontFamily =
                theme.ComboFontFamily;
            DateOptionsCombo.FontSize =
                theme.ComboFontSize;
            DateCombo.FontFamily =
                theme.ComboFontFamily;
            DateCombo.FontSize =
                theme.ComboFontSize;
            YearTextBox.FontFamily =
                theme.ComboFontFamily;
            YearTextBox.FontSize =
                theme.ComboFontSize;

            EraButton2.FontFamily =
                theme.LabelFontFamily;
            EraButton2.FontSize =
                theme.LabelFontSize;

            CalendarTypeCombo.FontFamily =
                theme.ComboFontFamily;
            CalendarTypeCombo.FontSize =
                theme.ComboFontSize;
            HinduMonthComboBox.FontFamily =
                theme.ComboFontFamily;
            HinduMonthComboBox.FontSize =
                theme.ComboFontSize;
            PakshaCombo.FontFamily =
                theme.ComboFontFamily;
            PakshaCombo.FontSize =
                theme.ComboFontSize;
            AdhikComboBox.FontFamily =
                theme.ComboFontFamily;
            AdhikComboBox.FontSize =
                theme.ComboFontSize;

            WeekdayTextBox.FontFamily =
                theme.SmallFontFamily;
            WeekdayTextBox.FontSize =
                theme.SmallFontSize;
            VikramTextBox.FontFamily =
                theme.SmallFontFamily;
            VikramTextBox.FontSize =
                theme.SmallFontSize;
            KaliTextBox.FontFamily =
                theme.SmallFontFamily;
            KaliTextBox.FontSize =
                theme.SmallFontSize;
            SakaTextBox.FontFamily =
                theme.SmallFontFamily;
            SakaTextBox.FontSize =
                theme.SmallFontSize;

            calHintLabel.FontFamily =
                theme.LabelFontFamily;
            calHintLabel.FontSize =
                theme.LabelFontSize;
            calWeekLabel.FontFamily =
                theme.LabelFontFamily;
            calWeekLabel.FontSize =
                theme.LabelFontSize;

            calHeaderLabel.FontFamily =
                theme.SmallFontFamily;
            calHeaderLabel.FontSize =
                theme.SmallFontSize;
            // This overrides the label font set on calWeekLabel just above. The small font is the
            // one that takes effect.
            calWeekLabel.FontFamily =
                theme.SmallFontFamily;
            calWeekLabel.FontSize =
                theme.SmallFontSize;
            calMonthLabel.FontFamily =
                theme.SmallFontFamily;
            calMonthLabel.FontSize =
                theme.SmallFontSize;
            calYearLabel.FontFamily =
                theme.SmallFontFamily;
            calYearLabel.FontSize =
                theme.SmallFontSize;
            calFooterLabel.FontFamily =
                theme.SmallFontFamily;
            calFooterLabel.FontSize =
                theme.SmallFontSize;
            calDayLabel.FontFamily =
                theme.SmallFontFamily;
            calDayLabel.FontSize =
                theme.SmallFontSize;
            calNoteLabel.FontFamily =
                theme.SmallFontFamily;
            calNoteLabel.FontSize =
                theme.SmallFontSize;
            calTimeLabel.FontFamily =
                theme.SmallFontFamily;
            calTimeLabel.FontSize =
                theme.SmallFontSize;
            HoursBox.FontFamily =
                theme.InputFontFamily;
            HoursBox.FontSize = chartSize;
            MinutesBox.FontFamily =
                theme.InputFontFamily;
            MinutesBox.FontSize = chartSize;
            SecondsBox.FontFamily =
                theme.InputFontFamily;
            SecondsBox.FontSize = chartSize;

            EnteredMeridiemButton.FontFamily =
                theme.ButtonFontFamily;
            EnteredMeridiemButton.FontSize =
                theme.ButtonFontSize;

            GhatiHoursBox.FontFamily =
                theme.InputFontFamily;
            GhatiHoursBox.FontSize = chartSize;
            GhatiMinutesBox.FontFamily =
                theme.InputFontFamily;
            GhatiMinutesBox.FontSize = chartSize;
            GhatiSecondsBox.FontFamily =
                theme.InputFontFamily;
            GhatiSecondsBox.FontSize = chartSize;
            calTimeButton.FontFamily =
                theme.InputFontFamily;
            calTimeButton.FontSize = chartSize;

            BirthCalendar.FontFamily =
                theme.InputFontFamily;

            calZoneButton.FontFamily =
                theme.ButtonFontFamily;
            calZoneButton.FontSize =
                theme.ButtonFontSize;
            calResetButton.FontFamily =
                theme.ButtonFontFamily;
            calResetButton.FontSize =
                theme.ButtonFontSize;

            zoomInButton.FontFamily =
                theme.ButtonFontFamily;
            zoomInButton.FontSize =
                theme.ButtonFontSize;
            zoomOutButton.FontFamily =
                theme.ButtonFontFamily;
            zoomOutButton.FontSize =
                theme.ButtonFontSize;
            zoomResetButton.FontFamily =
                theme.ButtonFontFamily;
            zoomResetButton.FontSize =
                theme.ButtonFontSize;
            panLeftButton.FontFamily =
                theme.ButtonFontFamily;
            panLeftButton.FontSize =
                theme.ButtonFontSize;

            panRightButton.FontFamily =
                theme.ButtonFontFamily;
            panRightButton.FontSize =
                theme.ButtonFontSize;
            panUpButton.FontFamily =
                theme.ButtonFontFamily;
            panUpButton.FontSize =
                theme.ButtonFontSize;
            panDownButton.FontFamily =
                theme.ButtonFontFamily;
            panDownButton.FontSize =
                theme.ButtonFontSize;
            rotateLeftButton.FontFamily =
                theme.ButtonFontFamily;
            rotateLeftButton.FontSize =
                theme.ButtonFontSize;

            saveChartButton.FontFamily =
                theme.ButtonFontFamily;
            saveChartButton.FontSize =
                theme.ButtonFontSize;
            loadChartButton.FontFamily =
                theme.ButtonFontFamily;
            loadChartButton.FontSize =
                theme.ButtonFontSize;
            deleteChartButton.FontFamily =
                theme.ButtonFontFamily;
            deleteChartButton.FontSize =
                theme.ButtonFontSize;
            renameChartButton.FontFamily =
                theme.ButtonFontFamily;
            renameChartButton.FontSize =
                theme.ButtonFontSize;

            BirthMeridiemButton.FontFamily =
                theme.ButtonFontFamily;
            BirthMeridiemButton.FontSize =
                theme.ButtonFontSize;

            StateButton.FontFamily =
                theme.ButtonFontFamily;
            StateButton.FontSize =
                theme.ButtonFontSize;
        }

        private void SetVariablesOnLanguage()
        {
            // The combo list is cleared and refilled, as in ChangeLanguage, so the localized items
            // are rebound.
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

            // The month box is refilled with the loading flag raised, so its change handler does
            // not treat the refresh as an edit.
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
            // The direction texts reuse the indices saved when the set was last loaded, so they
            // follow the set after a language switch.
            LatitudeDirectionBox.Text =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[
                    (int)GlobalState.PageMarginUnit];
            LongitudeDirectionBox.Text =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[
                    (int)GlobalState.ChartRotation];
            DirectionLabelBox.Text =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[
                    (int)GlobalState.PlanetIconSize];
            // The sex label is indexed by chartType, which comes from ActiveSet.Sex when a set is
            // loaded.
            DatabaseCreateButton.Content =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroShortSexNm"), ref resourceManager)[
                    (int)chartType];
            // Year 0 and below are treated as BC, matching SetDateTimeControlsFromActiveSetVars.
            if (ActiveSet.DOB.Year > 0)
            {
                EraButton.Content = eraLabels[3];
            }
            else
            {
                EraButton.Content = eraLabels[4];
            }
        }

        public void SetLocalVariables()
        {
            // These lists are rebuilt on every language change. Code that indexes them assumes
            // each resource string expands to enough segments.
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
            // The separator strings come from resources, so punctuation can differ by language.
            savedFileName =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Colon"), ref resourceManager)[0];
            pathCache =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Comma"), ref resourceManager)[0];
            dateSeparator =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("Separator"), ref resourceManager)[0];

            meridiemLabels =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("PrnPanchEphMoonRpt"), ref resourceManager);
        }

        public void SetLanguage(
            byte b)
        {
            displayMode = b;
            // The language is reloaded only when the requested index differs from the one last
            // applied. colorScheme holds that last index, so calling again with the same value
            // does nothing.
            if (colorScheme != displayMode)
            {
                ChangeLanguage();
                // colorScheme is updated only after ChangeLanguage completes.
                // SetVariablesOnLanguage runs last because it reads the resource manager,
                // eraLabels and fonts that ChangeLanguage set up.
                colorScheme = displayMode;
                SetVariablesOnLanguage();
            }
        }

        void ChangeLanguage()
        {
            // The resource manager must be replaced first. Every later lookup, and the font scheme
            // built next, depends on the new language.
            resourceManager =
                GlobalState.SetLanguageByIndex(displayMode);
            theme = GlobalState.BuildControlFontScheme();
            // Languages 0 and 11 use the label font size for input boxes. All others shrink inputs
            // by 4 points, so a 14-point label font gives 10-point input text.
            if (displayMode == 0 || displayMode == 11)
            {
                zoomLevel = (int)theme.LabelFontSize;
                chartSize = (int)theme.LabelFontSize;
            }
            else
            {
                zoomLevel = (int)theme.LabelFontSize;
                chartSize =
                    (int)theme.LabelFontSize - 4;
            }

            // SetLocalVariables fills eraLabels, meridiemLabels and the other lists that the date
            // and time code indexes into. It must run before any of those are read.
            SetLocalVariables();
            // ItemsSource is set to null first, so the combo drops its old list and shows the new
            // language's items.
            TimeCorrectionCombo.ItemsSource = null;
            TimeCorrectionCombo.ItemsSource =
                GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroTimeCorNm"), ref resourceManager);

            // Fonts are applied last because chartSize was only just computed above.
            SetInputScreenFont();
        }

        /// <summary>
        /// The saved index is stored in GlobalState, so it is shared across instances and not kept
        /// per control.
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

        public byte GetSetCode()
        {
            return entryNo;
        }

        public void SetActiveSetIndex(
            byte b)
        {
            // pageIndex follows the entry number, so the two always match after a switch.
            entryNo = b;
            pageIndex = entryNo;
            // With LoginAttempts at zero the entry is loaded from local data. Any other value
            // routes to the online-data screen setup.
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
        /// This switches the entry the same way as SetActiveSetIndex, but always loads it through
        /// the time-tool path, whatever LoginAttempts holds.
        /// </summary>
        public void SetTimeToolSet(
            byte b)
        {
            entryNo = b;
            pageIndex = entryNo;
            LoadSetOnTimeTool();
        }

        void LoadSetOnTimeTool()
        {
            // The ToString result is thrown away. The call only touches the entry, so an entryNo
            // beyond SetDetails throws here before any state is changed.
            GlobalState.SetDetails[(int)entryNo].ToString();
            // A new SetClass is made before copying, so values from the previous entry cannot
            // carry over into fields that CopyInputVars does not set.
            ActiveSet = new SetClass();
            // SelectSet must run before the copy, because the input variables are copied from
            // GlobalState.CurrentSet.
            GlobalState.SelectSet(entryNo);
            ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
            SetDateTimeControlsFromActiveSetVars();
            // TimeCorrectionCode is taken from the set after the controls are filled, and the
            // combo is then set again from the same string.
            TimeCorrectionCode =
                ActiveSet.TCorString;

            SetTimeCorrectionCombo(
                ActiveSet.TCorString);
        }

        internal void SetDateTimeControlsFromActiveSetVars()
        {
            int nb;
            try
            {
                // IsLoadingDetails stays true while the date and time boxes are filled, so their
                // change handlers can tell a load from user typing. It is cleared before the
                // time-correction combo is set, so that selection change is handled as a normal
                // one.
                IsLoadingDetails = true;
                dayTextBox.Text =
                    ActiveSet.DOB.Day.ToString("00");
                monthTextBox.Text =
                    ActiveSet.DOB.Month.ToString("00");
                // Year 0 and below use astronomical numbering, so 1 - Year gives the BC year shown
                // to the user: year 0 shows as 0001 BC and year -43 as 0044 BC. BCFlag is set to
                // match, and the era button shows the BC label (eraLabels[4]).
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
                    // Positive years are shown as they are, padded to four digits, so year 987
                    // shows as 0987. The era button shows the AD label (eraLabels[3]).
                    YearBox.Text =
                        ActiveSet.DOB.Year.ToString(
                            "0000");
                    ActiveSet.BCFlag = false;
                    EraButton.Content = eraLabels[3];
                }

                hourTextBox.Text =
                    ActiveSet.TOB.Hour.ToString("00");
                // A 24-hour value above 11 selects the second meridiem label. Hour 12 counts as PM
                // and hour 0 as AM. The hour box itself keeps the 24-hour value.
                meridiemIndex =
                    ActiveSet.TOB.Hour > 11 ? 1 : 0;
                // meridiemLabels is offset by one, so index 0 of the list is never used for the
                // button. The list comes from the resource key loaded in SetLocalVariables, so it
                // must be loaded before this runs.
                BirthMeridiemButton.Content =
                    meridiemLabels[meridiemIndex + 1];
                minuteTextBox.Text =
                    ActiveSet.TOB.Minute.ToString("00");
                secondTextBox.Text =
                    ActiveSet.TOB.Second.ToString("00");
                // If any line above throws, control jumps to the catch and IsLoadingDetails is
                // never reset to false.
                IsLoadingDetails = false;
                // Convert.ToChar on a string needs exactly one character. A null, empty or longer
                // TCorString throws here, and the message box in the catch reports it.
                TimeCorrectionCombo.SelectedIndex =
                    GlobalFunction.GetTCorListIndex(
                        Convert.ToChar(
                            ActiveSet.TCorString));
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

                // IsCountryLoading guards the country text change, so setting Text from the stored
                // set does not run the country-selection logic.
                IsCountryLoading = true;
                CountryCombo.Text =
                    ActiveSet.Country;
                IsCountryLoading = false;

                LongitudeBox.Text =
                    ActiveSet.State;
                // isDirty is raised only while CityBox's ItemsSource is cleared, so a handler that
                // reacts to that reset can ignore it.
                isDirty = true;
                CityBox.ItemsSource = null;
                isDirty = false;
                ZoneBox.Text =
                    ActiveSet.District;
                // isCityLoading covers the cleared state list, the reset city code and the city
                // text. Together these keep the stored city from being looked up again or replaced
                // while it is being shown.
                isCityLoading = true;
                StateCombo.ItemsSource = null;
                CityData.gCode = "";
                CityTextBox.Text =
                    ActiveSet.City;
                isCityLoading = false;

                LatitudeBox.Text =
                    ActiveSet.Latitude.LatLongToStrShort();
                LongitudeBox2.Text =
                    ActiveSet.Longitude.LatLongToStrShort();
                ZoneValueBox.Text =
                    ActiveSet.Zone.LatLongToStrShort();
                // The direction index of each coordinate is saved in GlobalState fields before the
                // labels are built. SetVariablesOnLanguage reads these same fields to rebuild the
                // direction labels after a language change. The field names do not match their use
                // here.
                GlobalState.PageMarginUnit =
                    GlobalFunction.DirectionLbl(
                        ActiveSet.Latitude.Direction);
                GlobalState.ChartRotation =
                    GlobalFunction.DirectionLbl(
                        ActiveSet.Longitude.Direction);
                GlobalState.PlanetIconSize =
                    GlobalFunction.DirectionLbl(
                        ActiveSet.Zone.Direction);
                // Each direction label is an index into the localized DirectionLabels list, so the
                // list must have an entry for every value DirectionLbl can return.
                LatitudeDirectionBox.Text =
                    GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[
                        (int)GlobalState.PageMarginUnit];
                LongitudeDirectionBox.Text =
                    GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[
                        (int)GlobalState.ChartRotation];
                DirectionLabelBox.Text =
                    GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[
                        (int)GlobalState.PlanetIconSize];
            }
            catch (Exception x)
            {
                // All failures end here as a message box carrying the method's name, and nothing
                // is rethrown. The controls may be left partly filled.
                System.Windows.MessageBox.Show(x.Message +
                               " SetControlsFromActiveSetVars()");
            }
        }
    }
}
