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
        /// The raw value may be any byte. ChangeLanguage normalises it to 0, 1, 2 or 10.
        /// </summary>
        public byte LanguageCode;

        private List<ColorCheckBox> CheckBoxes;

        private bool ignoreTimeChanges;

        private bool isPending;

        private bool isRefreshing;

        private bool isSyncing;

        private bool isChanged;

        private FieldBuffers MuhurtaValues;

        private FieldBuffers PreviousValues;

        private ResourceManager Resources;

        private string[][] LabelSets;

        private int SetMode;

        private int[] dataIndexes;

        /// <summary>
        /// Set from the normalised LanguageCode on each language change.
        /// </summary>
        private string langDbName;

        private bool IsUpdating;

        private bool isResultShown;

        internal System.Windows.Controls.Grid ContentGrid;

        internal System.Windows.Controls.Label FirstDayLabel;

        internal System.Windows.Controls.Label FirstTimeLabel;

        internal System.Windows.Controls.ComboBox ComboBox1;

        internal System.Windows.Controls.Label ThirdTitleLabel;

        internal System.Windows.Controls.ComboBox ComboBox2;

        internal System.Windows.Controls.Label FourthTitleLabel;

        internal System.Windows.Controls.ComboBox ComboBox3;

        internal System.Windows.Controls.Button ApplyButton;

        internal System.Windows.Controls.Button ClearButton;

        internal System.Windows.Controls.Grid CheckBoxGrid;

        internal ColorCheckBox ZodiacCheck01;

        internal ColorCheckBox ZodiacCheck02;

        internal ColorCheckBox ZodiacCheck03;

        internal ColorCheckBox ZodiacCheck04;

        internal ColorCheckBox ZodiacCheck05;

        internal ColorCheckBox ZodiacCheck06;

        internal ColorCheckBox ZodiacCheck07;

        internal ColorCheckBox ZodiacCheck08;

        internal ColorCheckBox ZodiacCheck09;

        internal ColorCheckBox ZodiacCheck10;

        internal ColorCheckBox ZodiacCheck11;

        internal ColorCheckBox ZodiacCheck12;

        internal ColorCheckBox ZodiacCheck13;

        internal ColorCheckBox ZodiacCheck14;

        internal ColorCheckBox ZodiacCheck15;

        internal ColorCheckBox ZodiacCheck16;

        internal ColorCheckBox ZodiacCheck17;

        internal ColorCheckBox ZodiacCheck18;

        internal ColorCheckBox ZodiacCheck19;

        internal ColorCheckBox ZodiacCheck20;

        internal ColorCheckBox ZodiacCheck21;

        internal ColorCheckBox ZodiacCheck22;

        internal ColorCheckBox ZodiacCheck23;

        internal ColorCheckBox ZodiacCheck24;

        internal ColorCheckBox ZodiacCheck25;

        internal ColorCheckBox ZodiacCheck26;

        internal ColorCheckBox ZodiacCheck27;

        internal ColorCheckBox ZodiacCheck28;

        internal ColorCheckBox ZodiacCheck29;

        internal ColorCheckBox ZodiacCheck30;

        internal System.Windows.Controls.Grid FirstPanel;

        internal System.Windows.Controls.RadioButton FirstPanelRadioA;

        internal System.Windows.Controls.RadioButton FirstPanelRadioB;

        internal System.Windows.Controls.RadioButton FirstPanelRadioC;

        internal System.Windows.Controls.Grid CalendarPanel;

        internal System.Windows.Controls.RadioButton CalendarRadio1;

        internal System.Windows.Controls.RadioButton CalendarRadio2;

        internal System.Windows.Controls.Grid ItemGrid;

        internal System.Windows.Controls.Label ItemLabel2;

        internal System.Windows.Controls.ComboBox StartTimeComboBox;

        internal System.Windows.Controls.Label ItemLabel4;

        internal System.Windows.Controls.ComboBox EndTimeComboBox;

        internal System.Windows.Controls.Label ItemLabel6;

        internal System.Windows.Controls.ComboBox LagnaCountComboBox;

        internal System.Windows.Controls.Label ItemLabel8;

        internal System.Windows.Controls.RadioButton DirectionRadio1;

        internal System.Windows.Controls.RadioButton DirectionRadio2;

        internal System.Windows.Controls.RadioButton DirectionRadio3;

        internal System.Windows.Controls.RadioButton DirectionRadio4;

        internal System.Windows.Controls.RadioButton DirectionRadio5;

        internal System.Windows.Controls.Label DirectionLabel;

        internal System.Windows.Controls.RadioButton Direction8Radio1;

        internal System.Windows.Controls.RadioButton Direction8Radio2;

        internal System.Windows.Controls.RadioButton Direction8Radio3;

        internal System.Windows.Controls.RadioButton Direction8Radio4;

        internal System.Windows.Controls.RadioButton Direction8Radio5;

        internal System.Windows.Controls.RadioButton Direction8Radio6;

        internal System.Windows.Controls.RadioButton Direction8Radio7;

        internal System.Windows.Controls.RadioButton Direction8Radio8;

        internal System.Windows.Controls.RadioButton Direction8Radio9;

        internal System.Windows.Controls.Grid FourthPanel;

        internal System.Windows.Controls.RichTextBox NotesTextBox;

        internal System.Windows.Controls.Grid FilterGrid;

        internal ColorCheckBox ColorCheck1;

        internal System.Windows.Controls.RadioButton FifthPanelRadioA;

        internal System.Windows.Controls.RadioButton FifthPanelRadioB;

        internal System.Windows.Controls.RadioButton FifthPanelRadioC;

        internal System.Windows.Controls.RadioButton FifthPanelRadioD;

        internal System.Windows.Controls.RadioButton FifthPanelRadioE;

        internal System.Windows.Controls.RadioButton FifthPanelRadioF;

        internal System.Windows.Controls.RadioButton FifthPanelRadioG;

        internal System.Windows.Controls.RadioButton FifthPanelRadioH;

        internal ColorCheckBox ColorCheck2;

        internal System.Windows.Controls.Grid HoraGrid;

        internal ColorCheckBox ColorCheck3;

        internal System.Windows.Controls.RadioButton HoraRadio01;

        internal System.Windows.Controls.RadioButton HoraRadio02;

        internal System.Windows.Controls.RadioButton HoraRadio03;

        internal System.Windows.Controls.RadioButton HoraRadio04;

        internal System.Windows.Controls.RadioButton HoraRadio05;

        internal System.Windows.Controls.RadioButton HoraRadio06;

        internal System.Windows.Controls.RadioButton HoraRadio07;

        internal System.Windows.Controls.RadioButton HoraRadio08;

        internal ColorCheckBox ColorCheck4;

        internal System.Windows.Controls.RadioButton HoraRadio09;

        internal System.Windows.Controls.RadioButton HoraRadio10;

        internal System.Windows.Controls.RadioButton HoraRadio11;

        internal System.Windows.Controls.RadioButton HoraRadio12;

        internal System.Windows.Controls.RadioButton HoraRadio13;

        internal System.Windows.Controls.RadioButton HoraRadio14;

        internal System.Windows.Controls.RadioButton HoraRadio15;

        internal System.Windows.Controls.RadioButton HoraRadio16;

        internal System.Windows.Controls.Grid ColorGrid;

        internal ColorCheckBox ColorCheck5;

        internal ColorCheckBox ColorCheck6;

        internal ColorCheckBox ColorCheck7;

        internal ColorCheckBox ColorCheck8;

        internal ColorCheckBox ColorCheck9;

        internal ColorCheckBox ColorCheck10;

        internal System.Windows.Controls.Grid PointGrid1;

        internal ColorCheckBox PointCheck1;

        internal System.Windows.Controls.ComboBox ComboBox5;

        internal System.Windows.Controls.ComboBox ComboBox6;

        internal System.Windows.Controls.ComboBox ComboBox7;

        internal System.Windows.Controls.Grid PointGrid2;

        internal ColorCheckBox AyanamsaCheck;

        internal System.Windows.Controls.ComboBox ComboBox8;

        internal System.Windows.Controls.ComboBox ComboBox9;

        internal System.Windows.Controls.ComboBox ComboBox10;

        internal System.Windows.Controls.Grid PointGrid3;

        internal ColorCheckBox PointCheck3;

        internal System.Windows.Controls.ComboBox ComboBox11;

        internal System.Windows.Controls.ComboBox ComboBox12;

        internal System.Windows.Controls.ComboBox ComboBox13;

        internal System.Windows.Controls.Grid PointGrid4;

        internal ColorCheckBox PointCheck4;

        internal System.Windows.Controls.ComboBox ComboBox14;

        internal System.Windows.Controls.ComboBox ComboBox15;

        internal System.Windows.Controls.ComboBox ComboBox16;

        internal System.Windows.Controls.Grid PointGrid5;

        internal ColorCheckBox PointCheck5;

        internal System.Windows.Controls.ComboBox ComboBox17;

        internal System.Windows.Controls.ComboBox ComboBox18;

        internal System.Windows.Controls.ComboBox ComboBox19;

        internal System.Windows.Controls.Grid AspectGrid;

        internal ColorCheckBox AspectCheck;

        internal System.Windows.Controls.ComboBox AspectCombo01;

        internal System.Windows.Controls.ComboBox AspectCombo02;

        internal System.Windows.Controls.ComboBox AspectCombo03;

        internal System.Windows.Controls.Grid RemedyGrid;

        internal System.Windows.Controls.RadioButton RemedyRadio1;

        internal System.Windows.Controls.RadioButton RemedyRadio2;

        internal System.Windows.Controls.StackPanel NavigationPanel;

        internal System.Windows.Controls.Button NavButton1;

        internal System.Windows.Controls.Button NavButton2;

        internal System.Windows.Controls.Button NavButton3;

        internal System.Windows.Controls.Button NavButton4;

        internal System.Windows.Controls.Button NavButton5;

        internal System.Windows.Controls.Label InfoLabel01;

        internal System.Windows.Controls.Label InfoLabel02;

        internal System.Windows.Controls.Label InfoLabel03;

        internal System.Windows.Controls.Label InfoLabel04;

        internal System.Windows.Controls.Label InfoLabel05;

        internal System.Windows.Controls.Grid DocumentGrid;

        internal System.Windows.Controls.DocumentViewer DocumentViewerControl;

        internal System.Windows.Controls.Button CloseDocumentButton;

        /// <summary>
        /// Starts at 1, so the first category is taken as selected before any user input.
        /// </summary>
        private int categoryIndex = 1;

        /// <summary>
        /// Holds the English size until ChangeLanguage sets the size for the chosen language: 12 or
        /// 18.
        /// </summary>
        private int BaseFontSize = 20;

        /// <summary>
        /// Holds the English face until ChangeLanguage replaces it.
        /// </summary>
        private FontFamily BaseFontFamily = new FontFamily("LeopalmEng01");

        private FontFamily HindiFontFamily = new FontFamily("LeoPalmHindi01K010");

        /// <summary>
        /// Starts at 1, which presumably matches the initially checked calendar radio button.
        /// </summary>
        private int calendarType = 1;

        public Muhurta_Master()
        {
            InitializeComponent();

            // Start times are relative offsets, not clock times: SR or SS plus or minus a number
            // of hours, running from sunrise through SS+8. The selected index or text is what
            // identifies the choice, so reordering or inserting entries shifts every later
            // position.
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

            // End choices run from eight before sunset through SR, the next sunrise, in the
            // opposite order to the start list. Both lists have 26 entries, but the same index
            // does not mean the same offset in the two lists.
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
            
            // Ascendant count choices are 1 through 12 inclusive, given as ints rather than
            // strings.
            LagnaCountComboBox.ItemsSource = Enumerable.Range(1, 12);
        }

        /// <summary>
        /// Maps LanguageCode onto one of four UI languages and sets the matching resources, font
        /// family and base size. Codes 1, 3, 7, 8 and 9 collapse to 1 (Hindi), codes 4, 5, 6 and 10
        /// collapse to 10 (Oriya), code 2 stays Gujarati, and any other value falls to English and
        /// becomes 0. Callers should expect LanguageCode to be rewritten after this call.
        /// </summary>
        internal void ChangeLanguage()
        {
            try
            {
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

                // This overwrites the ResourceManager chosen in the switch, so the resources
                // actually used come from SetLanguageByIndex with the already normalised code.
                // Changing the switch alone does not change which text resources load.
                Resources = GlobalState.SetLanguageByIndex(LanguageCode);
                GlobalState.BuildControlFontScheme();
                // After the switch LanguageCode can only be 0, 1, 2 or 10, so the 11, 12 and 13
                // tests never match here. This block repeats the size choice of the switch: 0
                // gives 12, 1 gives 18, 10 gives 12, and 2 reaches the final else and keeps 18. A
                // change to a size in the switch must be mirrored here or it is overwritten.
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
                    // Only Gujarati (code 2) reaches this branch, and its code is left unchanged.
                    BaseFontSize = 18;
                }

                // Uses the normalised code, so for example an input of 7 asks for the language
                // database name of code 1.
                langDbName = DallaRa.DBModule.GetLangDBName(LanguageCode);
                // Runs last so it sees the final Resources, BaseFontFamily, BaseFontSize and
                // langDbName.
                SetLanguageChanges();
            }
            catch (Exception ex)
            {
                // Any failure in the language switch is shown to the user together with the name
                // of this method rather than being rethrown. The fields set before the failing
                // step keep their new values.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
    }
}
