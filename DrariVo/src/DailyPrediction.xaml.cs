/*
 * Fills a heading and twelve labels with localized text, fonts and colours, and hosts a
 * DailyRashiDetails control inside the RDS panel. LooadData has to run first, because it sets
 * languageId, resourceManager and languageFont through SharedState before styling and filling the
 * labels. Intialize then passes languageId to the details control. Clicking a StackPanel reads its
 * Tag as an index and forces a full rebuild of the details view.
 */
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

        /// <summary>
        /// This is passed by ref to SharedState.SetLanguage, so that call can replace the initial
        /// font family.
        /// </summary>
        private FontFamily tempFontFamilyPL = new FontFamily("LeoPalmEng01");
        /// <summary>
        /// Set from SharedState.LoadColours in LooadData; SetLabelFonts reads LabelFont and
        /// LabelFontSize from it, so it must be assigned before that call.
        /// </summary>
        private ScreenTheme languageFont;
        /// <summary>
        /// Created on the first Intialize and reused after that; each rebuild removes this same
        /// instance from RDS and adds it back.
        /// </summary>
        private DailyRashiDetails rashiDetails;
        /// <summary>
        /// Filled by SharedState.SetLanguage through ref; SetLabelTexts dereferences it, so
        /// LooadData must have set it first.
        /// </summary>
        private ResourceManager resourceManager;
        /// <summary>
        /// The = 0 initializer applies only to displayMode, and languageId keeps its default 0
        /// until SetLanguage sets it. A displayMode of 0 makes Intialize rebuild the details view;
        /// any other value only refreshes it while it is open.
        /// </summary>
        internal byte languageId, displayMode = 0;
        private int headingFontSize = 20, fontSize = 20;
        /// <summary>
        /// Holds the last index read from a clicked panel's Tag and starts at 0.
        /// </summary>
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
        /// In mode 0 the details control is cleared from RDS, reset and re-added, so it shows even
        /// if it was closed. In any other mode it is refreshed in place only while _IsClosed is
        /// false, so a closed view stays closed.
        /// </summary>
        internal void Intialize(int tmpNaksVal)
        {
            if (rashiDetails == null) rashiDetails = new DailyRashiDetails();
            if (displayMode == 0)
            {
                rashiDetails._IsClosed = false;
                RDS.Children.Clear();
                rashiDetails.languageCode = languageId;
                // SetStartValue runs before SetRasiindex on both paths, so the index is applied
                // after the reset.
                rashiDetails.SetStartValue();
                rashiDetails.SetRasiindex(tmpNaksVal);
                RDS.Children.Add(rashiDetails);
            }
            else
            {
                if (rashiDetails._IsClosed == false)
                {
                    rashiDetails.languageCode = languageId;
                    rashiDetails.SetStartValue();
                    rashiDetails.SetRasiindex(tmpNaksVal);
                }
            }
        }

        internal void LooadData()
        {
            SharedState.SetLanguage(ref languageId, ref resourceManager, ref tempFontFamilyPL, ref fontSize);
            // Single quotes in the language name are doubled so the name stays inside the SQL
            // string literal; for example a'b becomes a''b. A null name concatenates as empty,
            // giving schlang=''.
            SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + (SharedState.LanguageName == null ? null : SharedState.LanguageName.Replace("'", "''")) + "' and schselect>=1");
            // Fonts load before LoadColours, and the label setters run only after languageFont is
            // returned, in the order fonts, colours, texts.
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
            // The separator comes from resources, so each language's lists are split on that
            // language's own delimiter.
            separator = resourceManager.GetString("Comma");
            // StringSplitOptions.None keeps empty segments, so positions stay fixed. Element 3 is
            // the fourth segment: a,b,c,d with a comma separator gives d. Fewer than four segments
            // throws IndexOutOfRangeException.
            Naks.Content = resourceManager.GetString("DailyPredictionStr").Split(new string[] { separator }, StringSplitOptions.None)[3];
            // The list must hold at least twelve names, because indices 0 to 11 map in order to
            // the labels below. A shorter list throws partway through, leaving the later labels
            // unset.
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
            Naks.FontFamily = languageFont.LabelFont;
            // The heading keeps a fixed size of 14, whatever the scheme's LabelFontSize is.
            Naks.FontSize = 14;

            ReportCompulsory.FontFamily = languageFont.LabelFont;
            ReportCompulsory.FontSize = languageFont.LabelFontSize;
            ReportOptional.FontFamily = languageFont.LabelFont;
            ReportOptional.FontSize = languageFont.LabelFontSize;
            CitizenCharter.FontFamily = languageFont.LabelFont;
            CitizenCharter.FontSize = languageFont.LabelFontSize;
            FindLandlordName.FontFamily = languageFont.LabelFont;
            FindLandlordName.FontSize = languageFont.LabelFontSize;
            LandlordNameInFMB.FontFamily = languageFont.LabelFont;
            LandlordNameInFMB.FontSize = languageFont.LabelFontSize;
            FilterByCropandSchemeinOptional.FontFamily = languageFont.LabelFont;
            FilterByCropandSchemeinOptional.FontSize = languageFont.LabelFontSize;
            AddOptionalComponents.FontFamily = languageFont.LabelFont;
            AddOptionalComponents.FontSize = languageFont.LabelFontSize;
            ServeApplication.FontFamily = languageFont.LabelFont;
            ServeApplication.FontSize = languageFont.LabelFontSize;
            OffLineLandRecord.FontFamily = languageFont.LabelFont;
            OffLineLandRecord.FontSize = languageFont.LabelFontSize;
            PublicOffLineSearch.FontFamily = languageFont.LabelFont;
            PublicOffLineSearch.FontSize = languageFont.LabelFontSize;
            ObjectionSuggestion.FontFamily = languageFont.LabelFont;
            ObjectionSuggestion.FontSize = languageFont.LabelFontSize;
            EPASS.FontFamily = languageFont.LabelFont;
            EPASS.FontSize = languageFont.LabelFontSize;
        }
        private void SetLabelColors()
        {
            // The colour scheme is read again on every load and stored in SharedState.Theme.
            SharedState.Theme = SharedState.GetColourSet(SharedState.ColourScheme);
            // Each label gets its own new brushes built from the theme colours.
            Naks.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            Naks.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            ReportCompulsory.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            ReportCompulsory.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            ReportOptional.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            ReportOptional.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            CitizenCharter.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            CitizenCharter.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            FindLandlordName.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            FindLandlordName.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            LandlordNameInFMB.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            LandlordNameInFMB.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            FilterByCropandSchemeinOptional.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            FilterByCropandSchemeinOptional.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            AddOptionalComponents.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            AddOptionalComponents.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            ServeApplication.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            ServeApplication.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            OffLineLandRecord.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            OffLineLandRecord.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            PublicOffLineSearch.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            PublicOffLineSearch.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            ObjectionSuggestion.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            ObjectionSuggestion.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            EPASS.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            EPASS.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
        }

        private void rsClick(object sender, MouseButtonEventArgs e)
        {
            // The cast expects the handler to be attached to StackPanels; any other sender throws
            // InvalidCastException.
            StackPanel spPanel = (StackPanel)sender;
            // Convert.ToInt32 turns a Tag of "3" or 3 into 3, and a null Tag into 0.
            selectedRashi = Convert.ToInt32(spPanel.Tag);
            // Forcing mode 0 makes Intialize clear and re-add the details control, which reopens
            // it even if it had been closed.
            displayMode = 0;
            Intialize(selectedRashi);
        }

        #endregion Private Methods
    }
}
