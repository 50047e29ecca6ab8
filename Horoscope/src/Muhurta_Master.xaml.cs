/*
 * Sets up a user control whose start-time and end-time pickers list offsets from the SR and SS
 * labels and whose count picker offers 1 to 12, and switches the control's display language on
 * request. A caller assigns LanguageCode and then calls ChangeLanguage. ChangeLanguage folds the
 * code into one of four language groups and updates the shared GlobalState language, resources and
 * font scheme. It then sets this control's base font, looks up the language database name and
 * finally calls SetLanguageChanges.
 */
namespace Horoscope
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Windows.Media;
    using Microsoft.Win32;
    using DallaRa;

    public partial class Muhurta_Master : UserControl
    {
        /// <summary>
        /// Input to ChangeLanguage, which rewrites it to its group's normalised value of 0, 1, 2 or
        /// 10.
        /// </summary>
        public byte LanguageCode;

        private List<ColorCheckBox> CheckBoxes;

        private bool ignoreTimeChanges;

        private bool isPending;

        private bool isRefreshing;

        private bool isSyncing;

        private bool isChanged;

        private FieldBuffers MuhurtaValues;

        private FieldBuffers MV;

        private ResourceManager Resources;

        private string[][] LabelSets;

        private int SetMode;

        private int[] dataIndexes;

        private string langDbName;

        private bool IsUpdating;

        private bool isResultShown;

        /// <summary>Set while ComboBox3 is refilled, so that its handler ignores the changes.</summary>
        private bool IsOptionsLoading;

        /// <summary>Set while the category list is rebound, so that cmbCategory_SelectionChanged ignores it.</summary>
        private bool IsComboLoading;






























































































































































        private int categoryIndex = 1;

        /// <summary>
        /// Starting size only; ChangeLanguage replaces it with 12 or 18 depending on the language
        /// group.
        /// </summary>
        private int BaseFontSize = 20;

        private FontFamily BaseFontFamily = new FontFamily("LeopalmEng01");

        private FontFamily HindiFontFamily = new FontFamily("LeoPalmHindi01K010");

        private int calendarType = 1;

        public Muhurta_Master()
        {
            InitializeComponent();

            // Start choices run from SR through SR+8, then SS-8 through SS+8, in that fixed order.
            StartTimeComboBox.ItemsSource = new[]
                                                    {
                "SR",
				"SR+1",
				"SR+2",
				"SR+3",
				"SR+4",
				"SR+5",
				"SR+6",
				"SR+7",
				"SR+8",
				"SS-8",
				"SS-7",
				"SS-6",
				"SS-5",
				"SS-4",
				"SS-3",
				"SS-2",
				"SS-1",
				"SS",
				"SS+1",
				"SS+2",
				"SS+3",
				"SS+4",
				"SS+5",
				"SS+6",
				"SS+7",
				"SS+8"
                                                    };

            // End choices begin with the SS offsets and finish with the SR offsets, so SR is the
            // last entry.
            EndTimeComboBox.ItemsSource = new[]
				{
					"SS-8",
					"SS-7",
					"SS-6",
					"SS-5",
					"SS-4",
					"SS-3",
					"SS-2",
					"SS-1",
					"SS",
					"SS+1",
					"SS+2",
					"SS+3",
					"SS+4",
					"SS+5",
					"SS+6",
					"SS+7",
					"SS+8",
					"SR-8",
					"SR-7",
					"SR-6",
					"SR-5",
					"SR-4",
					"SR-3",
					"SR-2",
					"SR-1",
					"SR"
				};
            
            // Offers the whole numbers 1 through 12 inclusive.
            LagnaCountComboBox.ItemsSource = Enumerable.Range(1, 12);
        }

        internal void ChangeLanguage()
        {
            try
            {
                // Any code not listed, including 0 and 11 to 13, falls to the English default. For
                // example, code 7 selects Hindi with font size 18 and is stored back as 1.
                switch (LanguageCode)
                {
                    case 2:
                        GlobalState.TableLangName = "Gujarati";
                        Resources = GlobalState.GetLanguageResourceManager("Gujarati");
                        BaseFontFamily = new FontFamily("LeoPalmGuj");
                        BaseFontSize = 18;
                        break;
                    case 1:
                    case 3:
                    case 7:
                    case 8:
                    case 9:
                        {
                            GlobalState.TableLangName = "Hindi";
                            Resources = GlobalState.GetLanguageResourceManager("Hindi");
                            BaseFontFamily = new FontFamily("LeoPalmHindi");
                            BaseFontSize = 18;
                            LanguageCode = 1;
                            break;
                        }
                    case 4:
                    case 5:
                    case 6:
                    case 10:
                        {
                            GlobalState.TableLangName = "Oriya";
                            Resources = GlobalState.GetLanguageResourceManager("Oriya");
                            BaseFontFamily = new FontFamily("LeoOrriya");
                            BaseFontSize = 12;
                            LanguageCode = 10;
                            break;
                        }
                    default:
                        GlobalState.TableLangName = "English";
                        Resources = GlobalState.GetLanguageResourceManager("English");

                        BaseFontFamily = new FontFamily("LeopalmEng01");
                        BaseFontSize = 12;
                        LanguageCode = 0;
                        break;
                }

                // The resource manager returned here for the normalised code is the one the
                // control keeps from this point on.
                Resources = GlobalState.SetLanguageByIndex(LanguageCode);
                GlobalState.BuildControlFontScheme();
                // By now the code is 0, 1, 2 or 10, so this chain settles the final size. English
                // and Oriya get 12, Hindi gets 18, and Gujarati (2) reaches the else branch and
                // also gets 18.
                if (LanguageCode == 0 || LanguageCode == 11 || LanguageCode == 12 || LanguageCode == 13)
                {
                    BaseFontSize = 12;
                    LanguageCode = 0;
                }
                else if (LanguageCode == 1 || LanguageCode == 3 || LanguageCode == 7 || LanguageCode == 8 || LanguageCode == 9)
                {
                    BaseFontSize = 18;
                    LanguageCode = 1;
                }
                else if (LanguageCode == 4 || LanguageCode == 5 || LanguageCode == 6 || LanguageCode == 10)
                {
                    BaseFontSize = 12;
                    LanguageCode = 10;
                }
                else
                {
                    BaseFontSize = 18;
                }

                // Runs after normalisation, so the database name is looked up with the group code
                // rather than the caller's original value.
                langDbName = DallaRa.DBModule.GetLangDBName(LanguageCode);
                // Called last, once the resources, font and database name have all been set.
                SetLanguageChanges();
            }
            catch (Exception ex)
            {
                // A failure in any step above is shown in a message box with the current method's
                // name appended and is not rethrown. Fields set before the failure keep their new
                // values.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
    }
}
