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
        private LanguageFont languageFont;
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
                rashiDetails.IsLoaded = false;
                // RDS is emptied before the control is added again, because a WPF element already
                // in a panel cannot be added a second time.
                RDS.Children.Clear();
                rashiDetails.LanguageId = languageId;
                rashiDetails.LoadResources();
                rashiDetails.ShowPrediction(tmpNaksVal);
                RDS.Children.Add(rashiDetails);
            }
            else
            {
                // The control stays in RDS, so it is only refreshed when it has not been loaded
                // yet.
                if (rashiDetails.IsLoaded == false)
                {
                    rashiDetails.LanguageId = languageId;
                    rashiDetails.LoadResources();
                    rashiDetails.ShowPrediction(tmpNaksVal);
                }
            }
        }

        /// <summary>
        /// SetLabelFonts needs languageFont and SetLabelTexts needs resourceManager, so both are
        /// obtained before the labels are set.
        /// </summary>
        internal void LooadData()
        {
            Globals.LoadLanguageResources(ref languageId, ref resourceManager, ref tempFontFamilyPL, ref fontSize);
            // Single quotes are doubled so the value stays inside the SQL literal, e.g. O'X
            // becomes O''X. A null language adds nothing to the text.
            Globals.FontNames = Globals.ExecuteQuery("Select schname from fontmaster where schlang='" + (Globals.CurrentLanguage == null ? null : Globals.CurrentLanguage.ToString().Replace("'", "''")) + "' and schselect>=1");
            Globals.ApplyFontSettings();
            languageFont = Globals.GetLanguageFont();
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
            Naks.FontFamily = languageFont.FontFamily;
            // The heading uses a fixed size of 14, whatever the language font size is.
            Naks.FontSize = 14;

            ReportCompulsory.FontFamily = languageFont.FontFamily;
            ReportCompulsory.FontSize = languageFont.FontSize;
            ReportOptional.FontFamily = languageFont.FontFamily;
            ReportOptional.FontSize = languageFont.FontSize;
            CitizenCharter.FontFamily = languageFont.FontFamily;
            CitizenCharter.FontSize = languageFont.FontSize;
            FindLandlordName.FontFamily = languageFont.FontFamily;
            FindLandlordName.FontSize = languageFont.FontSize;
            LandlordNameInFMB.FontFamily = languageFont.FontFamily;
            LandlordNameInFMB.FontSize = languageFont.FontSize;
            FilterByCropandSchemeinOptional.FontFamily = languageFont.FontFamily;
            FilterByCropandSchemeinOptional.FontSize = languageFont.FontSize;
            AddOptionalComponents.FontFamily = languageFont.FontFamily;
            AddOptionalComponents.FontSize = languageFont.FontSize;
            ServeApplication.FontFamily = languageFont.FontFamily;
            ServeApplication.FontSize = languageFont.FontSize;
            OffLineLandRecord.FontFamily = languageFont.FontFamily;
            OffLineLandRecord.FontSize = languageFont.FontSize;
            PublicOffLineSearch.FontFamily = languageFont.FontFamily;
            PublicOffLineSearch.FontSize = languageFont.FontSize;
            ObjectionSuggestion.FontFamily = languageFont.FontFamily;
            ObjectionSuggestion.FontSize = languageFont.FontSize;
            EPASS.FontFamily = languageFont.FontFamily;
            EPASS.FontSize = languageFont.FontSize;
        }
        private void SetLabelColors()
        {
            // The theme is read again from ThemeId on every load and stored in
            // Globals.CurrentTheme.
            Globals.CurrentTheme = Globals.GetTheme(Globals.ThemeId);
            Naks.Foreground = new SolidColorBrush(Globals.CurrentTheme.ForeColor);
            Naks.Background = new SolidColorBrush(Globals.CurrentTheme.BackColor);

            ReportCompulsory.Foreground = new SolidColorBrush(Globals.CurrentTheme.ForeColor);
            ReportCompulsory.Background = new SolidColorBrush(Globals.CurrentTheme.BackColor);

            ReportOptional.Foreground = new SolidColorBrush(Globals.CurrentTheme.ForeColor);
            ReportOptional.Background = new SolidColorBrush(Globals.CurrentTheme.BackColor);

            CitizenCharter.Foreground = new SolidColorBrush(Globals.CurrentTheme.ForeColor);
            CitizenCharter.Background = new SolidColorBrush(Globals.CurrentTheme.BackColor);

            FindLandlordName.Foreground = new SolidColorBrush(Globals.CurrentTheme.ForeColor);
            FindLandlordName.Background = new SolidColorBrush(Globals.CurrentTheme.BackColor);

            LandlordNameInFMB.Foreground = new SolidColorBrush(Globals.CurrentTheme.ForeColor);
            LandlordNameInFMB.Background = new SolidColorBrush(Globals.CurrentTheme.BackColor);

            FilterByCropandSchemeinOptional.Foreground = new SolidColorBrush(Globals.CurrentTheme.ForeColor);
            FilterByCropandSchemeinOptional.Background = new SolidColorBrush(Globals.CurrentTheme.BackColor);

            AddOptionalComponents.Foreground = new SolidColorBrush(Globals.CurrentTheme.ForeColor);
            AddOptionalComponents.Background = new SolidColorBrush(Globals.CurrentTheme.BackColor);

            ServeApplication.Foreground = new SolidColorBrush(Globals.CurrentTheme.ForeColor);
            ServeApplication.Background = new SolidColorBrush(Globals.CurrentTheme.BackColor);

            OffLineLandRecord.Foreground = new SolidColorBrush(Globals.CurrentTheme.ForeColor);
            OffLineLandRecord.Background = new SolidColorBrush(Globals.CurrentTheme.BackColor);

            PublicOffLineSearch.Foreground = new SolidColorBrush(Globals.CurrentTheme.ForeColor);
            PublicOffLineSearch.Background = new SolidColorBrush(Globals.CurrentTheme.BackColor);

            ObjectionSuggestion.Foreground = new SolidColorBrush(Globals.CurrentTheme.ForeColor);
            ObjectionSuggestion.Background = new SolidColorBrush(Globals.CurrentTheme.BackColor);

            EPASS.Foreground = new SolidColorBrush(Globals.CurrentTheme.ForeColor);
            EPASS.Background = new SolidColorBrush(Globals.CurrentTheme.BackColor);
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
