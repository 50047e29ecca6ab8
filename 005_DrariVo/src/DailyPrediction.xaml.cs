using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Resources;

namespace DrariVo
{
    public sealed partial class DailyPrediction : UserControl
    {
        #region Fields

        private FontFamily tempFontFamilyPL = new FontFamily("LeoPalmEng01");
        private l languageFont;
        private DailyRashiDetails rashiDetails;
        private ResourceManager resourceManager;
        /// <summary>
        /// A displayMode of 0 makes Intialize rebuild the prediction panel. Any other value keeps
        /// the existing panel and loads data only while IsLoaded is false.
        /// </summary>
        internal byte languageId, displayMode = 0;
        private int headingFontSize = 20, fontSize = 20;
        internal int selectedRashi = 0;
        private string[] rashiNames;
        private string separator;

        #endregion Fields

        #region Public Constructors

        public DailyPrediction()
        {
            InitializeComponent();
        }

        #endregion Public Constructors

        #region Internal Methods

        /// <summary>
        /// tmpNaksVal is the sign number given to ShowPrediction. rsClick passes the clicked
        /// panel's Tag, from 1 to 12.
        /// </summary>
        internal void Intialize(int tmpNaksVal)
        {
            // The details control is created once and reused on every later call.
            if (rashiDetails == null) rashiDetails = new DailyRashiDetails();
            if (displayMode == 0)
            {
                rashiDetails._IsClosed = false;
                // RDS is emptied before the control is added again, because a WPF element already
                // in a panel cannot be added a second time.
                RDS.Children.Clear();
                rashiDetails.providerId = languageId;
                rashiDetails.SetStartValue();
                rashiDetails.SetRasiindex(tmpNaksVal);
                RDS.Children.Add(rashiDetails);
            }
            else
            {
                // The control stays in RDS, so it is only refreshed when it has not been loaded
                // yet.
                if (rashiDetails._IsClosed == false)
                {
                    rashiDetails.providerId = languageId;
                    rashiDetails.SetStartValue();
                    rashiDetails.SetRasiindex(tmpNaksVal);
                }
            }
        }

        /// <summary>
        /// SetLabelFonts needs languageFont and SetLabelTexts needs resourceManager, so both are
        /// obtained before the labels are set.
        /// </summary>
        internal void LooadData()
        {
            SharedState.SetLanguage(ref languageId, ref resourceManager, ref tempFontFamilyPL, ref fontSize);
            // Single quotes are doubled so the value stays inside the SQL literal, e.g. O'X
            // becomes O''X. A null language adds nothing to the text.
            SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + (SharedState.LanguageName == null ? null : SharedState.LanguageName.Replace("'", "''")) + "' and schselect>=1");
            SharedState.LoadFonts();
            languageFont = SharedState.LoadColours();
            SetLabelFonts();
            SetLabelColors();
            SetLabelTexts();
        }
        #endregion Internal Methods

        #region Private Methods

        private void SetLabelTexts()
        {
            separator = resourceManager.GetString("Comma");
            // The heading is the fourth item of DailyPredictionStr, so that list needs at least
            // four items. With StringSplitOptions.None, empty items keep their positions.
            Naks.Content = resourceManager.GetString("DailyPredictionStr").Split(new string[] { separator }, StringSplitOptions.None)[3];
            // AstroRasiNm needs at least twelve names. The label in the panel with Tag n shows
            // rashiNames[n - 1], e.g. Tag 1 shows rashiNames[0].
            this.rashiNames = resourceManager.GetString("AstroRasiNm").Split(new string[] { separator }, StringSplitOptions.None);
            ReportCompulsory.Content = rashiNames[0];
            ReportOptional.Content = rashiNames[1];
            CitizenCharter.Content = rashiNames[2];
            FindLandlordName.Content = rashiNames[3];
            LandlordNameInFMB.Content = rashiNames[4];
            FilterByCropandSchemeinOptional.Content = rashiNames[5];
            AddOptionalComponents.Content = rashiNames[6];
            ServeApplication.Content = rashiNames[7];
            OffLineLandRecord.Content = rashiNames[8];
            PublicOffLineSearch.Content = rashiNames[9];
            ObjectionSuggestion.Content = rashiNames[10];
            EPASS.Content = rashiNames[11];
        }

        private void SetLabelFonts()
        {
            Naks.FontFamily = languageFont.iz;
            // The heading uses a fixed size of 14, whatever the language font size is.
            Naks.FontSize = 14;

            ReportCompulsory.FontFamily = languageFont.iz;
            ReportCompulsory.FontSize = languageFont.ja;
            ReportOptional.FontFamily = languageFont.iz;
            ReportOptional.FontSize = languageFont.ja;
            CitizenCharter.FontFamily = languageFont.iz;
            CitizenCharter.FontSize = languageFont.ja;
            FindLandlordName.FontFamily = languageFont.iz;
            FindLandlordName.FontSize = languageFont.ja;
            LandlordNameInFMB.FontFamily = languageFont.iz;
            LandlordNameInFMB.FontSize = languageFont.ja;
            FilterByCropandSchemeinOptional.FontFamily = languageFont.iz;
            FilterByCropandSchemeinOptional.FontSize = languageFont.ja;
            AddOptionalComponents.FontFamily = languageFont.iz;
            AddOptionalComponents.FontSize = languageFont.ja;
            ServeApplication.FontFamily = languageFont.iz;
            ServeApplication.FontSize = languageFont.ja;
            OffLineLandRecord.FontFamily = languageFont.iz;
            OffLineLandRecord.FontSize = languageFont.ja;
            PublicOffLineSearch.FontFamily = languageFont.iz;
            PublicOffLineSearch.FontSize = languageFont.ja;
            ObjectionSuggestion.FontFamily = languageFont.iz;
            ObjectionSuggestion.FontSize = languageFont.ja;
            EPASS.FontFamily = languageFont.iz;
            EPASS.FontSize = languageFont.ja;
        }
        private void SetLabelColors()
        {
            // The colour scheme is read again on every load and stored in SharedState.Theme.
            SharedState.Theme = SharedState.GetColourSet(SharedState.ColourScheme);
            Naks.Foreground = new SolidColorBrush(SharedState.Theme.gt);
            Naks.Background = new SolidColorBrush(SharedState.Theme.gs);

            ReportCompulsory.Foreground = new SolidColorBrush(SharedState.Theme.gt);
            ReportCompulsory.Background = new SolidColorBrush(SharedState.Theme.gs);

            ReportOptional.Foreground = new SolidColorBrush(SharedState.Theme.gt);
            ReportOptional.Background = new SolidColorBrush(SharedState.Theme.gs);

            CitizenCharter.Foreground = new SolidColorBrush(SharedState.Theme.gt);
            CitizenCharter.Background = new SolidColorBrush(SharedState.Theme.gs);

            FindLandlordName.Foreground = new SolidColorBrush(SharedState.Theme.gt);
            FindLandlordName.Background = new SolidColorBrush(SharedState.Theme.gs);

            LandlordNameInFMB.Foreground = new SolidColorBrush(SharedState.Theme.gt);
            LandlordNameInFMB.Background = new SolidColorBrush(SharedState.Theme.gs);

            FilterByCropandSchemeinOptional.Foreground = new SolidColorBrush(SharedState.Theme.gt);
            FilterByCropandSchemeinOptional.Background = new SolidColorBrush(SharedState.Theme.gs);

            AddOptionalComponents.Foreground = new SolidColorBrush(SharedState.Theme.gt);
            AddOptionalComponents.Background = new SolidColorBrush(SharedState.Theme.gs);

            ServeApplication.Foreground = new SolidColorBrush(SharedState.Theme.gt);
            ServeApplication.Background = new SolidColorBrush(SharedState.Theme.gs);

            OffLineLandRecord.Foreground = new SolidColorBrush(SharedState.Theme.gt);
            OffLineLandRecord.Background = new SolidColorBrush(SharedState.Theme.gs);

            PublicOffLineSearch.Foreground = new SolidColorBrush(SharedState.Theme.gt);
            PublicOffLineSearch.Background = new SolidColorBrush(SharedState.Theme.gs);

            ObjectionSuggestion.Foreground = new SolidColorBrush(SharedState.Theme.gt);
            ObjectionSuggestion.Background = new SolidColorBrush(SharedState.Theme.gs);

            EPASS.Foreground = new SolidColorBrush(SharedState.Theme.gt);
            EPASS.Background = new SolidColorBrush(SharedState.Theme.gs);
        }

        private void rsClick(object sender, MouseButtonEventArgs e)
        {
            StackPanel spPanel = (StackPanel)sender;
            // Tag comes from XAML as the text "1" to "12", and Convert.ToInt32 turns it into the
            // sign number.
            selectedRashi = Convert.ToInt32(spPanel.Tag);
            // A click always rebuilds the panel, even after a mode that reuses it.
            displayMode = 0;
            Intialize(selectedRashi);
        }

        #endregion Private Methods
    }
}
