/*
 * Fills and keeps in step the print-options control of the LeoPrintingOpt partial class. It sets
 * fonts, loads option lists from the LeoMaster database and the installed printers, and hosts one
 * or two FrmShow birth panels whose layout depends on packageType. LoadPageData is the full entry
 * point and RefreshAllData a lighter reload, and both end in UpdateBirthPanels. The shared
 * isLoading flag is raised while code, not the user, changes a combo. LoadPackageNames must run
 * before LoadModelNames and UpdateBirthPanels, because it sets the packageType they read.
 */
#pragma warning disable DesignerGenerated
#pragma warning disable IDE0060
#pragma warning disable IDE1006

using DallaRa;
using System;
using System.Collections;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrintingOpt : UserControl
    {
        /// <summary>
        /// Gives each listed control a family from GlobalState.FontScheme and one of two sizes.
        /// Text labels mostly get LabelFont with labelFontSize, editable inputs get InputFont with
        /// inputFontSize, list-style combos get ListFont with labelFontSize, and most buttons get
        /// ButtonFont with labelFontSize. The values are assigned once rather than bound, so a
        /// later change to the scheme or to the size fields shows only after this method runs
        /// again. A control not listed here keeps the font it already had.
        /// </summary>
        private void ApplyFontsByLanguage()
        {
            previewLabel1.FontFamily = GlobalState.FontScheme.HeaderFont;
            previewLabel1.FontSize = (double)labelFontSize;
            previewLabel2.FontFamily = GlobalState.FontScheme.HeaderFont;
            previewLabel2.FontSize = (double)labelFontSize;
            progressLabel1.FontFamily = GlobalState.FontScheme.HeaderFont;
            progressLabel1.FontSize = (double)labelFontSize;
            optionsLabel8.FontFamily = GlobalState.FontScheme.LabelFont;
            optionsLabel8.FontSize = (double)labelFontSize;
            optionsLabel6.FontFamily = GlobalState.FontScheme.LabelFont;
            optionsLabel6.FontSize = (double)labelFontSize;
            birthDateLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            birthDateLabel.FontSize = (double)labelFontSize;
            birthDatePicker.FontFamily = GlobalState.FontScheme.InputFont;
            birthDatePicker.FontSize = (double)inputFontSize;
            optionsLabel7.FontFamily = GlobalState.FontScheme.LabelFont;
            optionsLabel7.FontSize = (double)labelFontSize;
            optionsLabel4.FontFamily = GlobalState.FontScheme.LabelFont;
            optionsLabel4.FontSize = (double)labelFontSize;
            optionsLabel5.FontFamily = GlobalState.FontScheme.LabelFont;
            optionsLabel5.FontSize = (double)labelFontSize;
            chartColorLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            chartColorLabel.FontSize = (double)labelFontSize;
            selectedOptionLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            selectedOptionLabel.FontSize = (double)labelFontSize;
            detailLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            detailLabel.FontSize = (double)labelFontSize;
            modelLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            modelLabel.FontSize = (double)labelFontSize;
            globalButton.FontFamily = GlobalState.FontScheme.LabelFont;
            globalButton.FontSize = (double)labelFontSize;
            chartSizeLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            chartSizeLabel.FontSize = (double)labelFontSize;
            chartTypeLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            chartTypeLabel.FontSize = (double)labelFontSize;
            homeLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            homeLabel.FontSize = (double)labelFontSize;
            pageTypeLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            pageTypeLabel.FontSize = (double)labelFontSize;
            printerLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            printerLabel.FontSize = (double)labelFontSize;
            birthTimeLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            birthTimeLabel.FontSize = (double)labelFontSize;
            marginLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            marginLabel.FontSize = (double)labelFontSize;
            numericLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            numericLabel.FontSize = (double)labelFontSize;
            birthTimeCombo.FontFamily = GlobalState.FontScheme.InputFont;
            birthTimeCombo.FontSize = (double)inputFontSize;
            optionsComboBox6.FontFamily = GlobalState.FontScheme.InputFont;
            optionsComboBox6.FontSize = (double)inputFontSize;
            optionsComboBox7.FontFamily = GlobalState.FontScheme.InputFont;
            optionsComboBox7.FontSize = (double)inputFontSize;
            optionsComboBox4.FontFamily = GlobalState.FontScheme.InputFont;
            optionsComboBox4.FontSize = (double)inputFontSize;
            fontCombo.FontFamily = GlobalState.FontScheme.InputFont;
            fontCombo.FontSize = (double)inputFontSize;
            astroLabel13.FontFamily = GlobalState.FontScheme.LabelFont;
            astroLabel13.FontSize = (double)labelFontSize;
            astroLabel14.FontFamily = GlobalState.FontScheme.LabelFont;
            astroLabel14.FontSize = (double)labelFontSize;
            astroComboBox13.FontFamily = GlobalState.FontScheme.LabelFont;
            astroComboBox13.FontSize = (double)labelFontSize;
            astroComboBox14.FontFamily = GlobalState.FontScheme.LabelFont;
            astroComboBox14.FontSize = (double)labelFontSize;
            duplexCombo.FontFamily = GlobalState.FontScheme.InputFont;
            duplexCombo.FontSize = (double)inputFontSize;
            optionsLabel3.FontFamily = GlobalState.FontScheme.LabelFont;
            optionsLabel3.FontSize = (double)labelFontSize;
            optionsComboBox8.FontFamily = GlobalState.FontScheme.LabelFont;
            optionsComboBox8.FontSize = (double)labelFontSize;
            optionsLabel9.FontFamily = GlobalState.FontScheme.LabelFont;
            optionsLabel9.FontSize = (double)labelFontSize;
            chartNameLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            chartNameLabel.FontSize = (double)labelFontSize;
            chartNameBox.FontFamily = GlobalState.FontScheme.InputFont;
            chartNameBox.FontSize = (double)inputFontSize;
            optionsLabel10.FontFamily = GlobalState.FontScheme.LabelFont;
            optionsLabel10.FontSize = (double)labelFontSize;
            logoLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            logoLabel.FontSize = (double)labelFontSize;
            optionsComboBox10.FontFamily = GlobalState.FontScheme.InputFont;
            optionsComboBox10.FontSize = (double)inputFontSize;
            imageLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            imageLabel.FontSize = (double)labelFontSize;
            logoPathBox.FontFamily = GlobalState.FontScheme.InputFont;
            logoPathBox.FontSize = (double)inputFontSize;
            imagePathBox.FontFamily = GlobalState.FontScheme.InputFont;
            imagePathBox.FontSize = (double)inputFontSize;
            imageNameBox.FontFamily = GlobalState.FontScheme.InputFont;
            imageNameBox.FontSize = (double)inputFontSize;
            chartMasterLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            chartMasterLabel.FontSize = (double)labelFontSize;
            chartStyleLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            chartStyleLabel.FontSize = (double)labelFontSize;
            languageLabel.FontFamily = GlobalState.FontScheme.LabelFont;
            languageLabel.FontSize = (double)labelFontSize;
            astroLabel9.FontFamily = GlobalState.FontScheme.LabelFont;
            astroLabel9.FontSize = (double)labelFontSize;
            astroLabel10.FontFamily = GlobalState.FontScheme.LabelFont;
            astroLabel10.FontSize = (double)labelFontSize;
            astroLabel11.FontFamily = GlobalState.FontScheme.LabelFont;
            astroLabel11.FontSize = (double)labelFontSize;
            astroLabel12.FontFamily = GlobalState.FontScheme.LabelFont;
            astroLabel12.FontSize = (double)labelFontSize;
            astroLabel1.FontFamily = GlobalState.FontScheme.LabelFont;
            astroLabel1.FontSize = (double)labelFontSize;
            astroLabel3.FontFamily = GlobalState.FontScheme.LabelFont;
            astroLabel3.FontSize = (double)labelFontSize;
            astroLabel2.FontFamily = GlobalState.FontScheme.LabelFont;
            astroLabel2.FontSize = (double)labelFontSize;
            astroLabel4.FontFamily = GlobalState.FontScheme.LabelFont;
            astroLabel4.FontSize = (double)labelFontSize;
            astroLabel5.FontFamily = GlobalState.FontScheme.LabelFont;
            astroLabel5.FontSize = (double)labelFontSize;
            astroLabel6.FontFamily = GlobalState.FontScheme.LabelFont;
            astroLabel6.FontSize = (double)labelFontSize;
            astroLabel7.FontFamily = GlobalState.FontScheme.LabelFont;
            astroLabel7.FontSize = (double)labelFontSize;
            astroLabel8.FontFamily = GlobalState.FontScheme.LabelFont;
            astroLabel8.FontSize = (double)labelFontSize;
            chartStyleCombo.FontFamily = GlobalState.FontScheme.ListFont;
            chartStyleCombo.FontSize = (double)labelFontSize;
            chartColorCombo.FontFamily = GlobalState.FontScheme.InputFont;
            chartColorCombo.FontSize = (double)inputFontSize;
            chartSizeCombo.FontFamily = GlobalState.FontScheme.InputFont;
            chartSizeCombo.FontSize = (double)inputFontSize;
            astroComboBox10.FontFamily = GlobalState.FontScheme.ListFont;
            astroComboBox10.FontSize = (double)labelFontSize;
            astroComboBox9.FontFamily = GlobalState.FontScheme.ListFont;
            astroComboBox9.FontSize = (double)labelFontSize;
            astroComboBox11.FontFamily = GlobalState.FontScheme.ListFont;
            astroComboBox11.FontSize = (double)labelFontSize;
            astroComboBox12.FontFamily = GlobalState.FontScheme.ListFont;
            astroComboBox12.FontSize = (double)labelFontSize;
            astroComboBox1.FontFamily = GlobalState.FontScheme.ListFont;
            astroComboBox1.FontSize = (double)labelFontSize;
            astroComboBox3.FontFamily = GlobalState.FontScheme.InputFont;
            astroComboBox3.FontSize = (double)inputFontSize;
            astroComboBox2.FontFamily = GlobalState.FontScheme.InputFont;
            astroComboBox2.FontSize = (double)inputFontSize;
            astroComboBox4.FontFamily = GlobalState.FontScheme.ListFont;
            astroComboBox4.FontSize = (double)labelFontSize;
            astroComboBox5.FontFamily = GlobalState.FontScheme.ListFont;
            astroComboBox5.FontSize = (double)labelFontSize;
            astroComboBox6.FontFamily = GlobalState.FontScheme.ListFont;
            astroComboBox6.FontSize = (double)labelFontSize;
            matchingStyleCombo.FontFamily = GlobalState.FontScheme.ListFont;
            matchingStyleCombo.FontSize = (double)labelFontSize;
            astroComboBox8.FontFamily = GlobalState.FontScheme.ListFont;
            astroComboBox8.FontSize = (double)labelFontSize;
            stringOptionCombo.FontFamily = GlobalState.FontScheme.InputFont;
            stringOptionCombo.FontSize = (double)inputFontSize;
            // languageCombo is the exception to the scheme: its family depends only on
            // languageCode. Codes 13 and 5 each map to their own font family, and every other code
            // maps to Arial Unicode MS; only its size comes from inputFontSize.
            // SelectLanguageIndex changes languageCode without calling this method, so the combo's
            // family follows the new code only on the next call.
            if (languageCode == 13)
                languageCombo.FontFamily = new FontFamily("BhashitaComplex");
            else if (languageCode == 5)
                languageCombo.FontFamily = new FontFamily("UnicodeTelugu");
            else
                languageCombo.FontFamily = new FontFamily("Arial Unicode MS");
            languageCombo.FontSize = (double)inputFontSize;
            chartTypeCombo.FontFamily = GlobalState.FontScheme.ListFont;
            chartTypeCombo.FontSize = (double)labelFontSize;
            pageTypeCombo.FontFamily = GlobalState.FontScheme.InputFont;
            pageTypeCombo.FontSize = (double)inputFontSize;
            marginCombo.FontFamily = GlobalState.FontScheme.ListFont;
            marginCombo.FontSize = (double)labelFontSize;
            selectedOptionCombo.FontFamily = GlobalState.FontScheme.InputFont;
            selectedOptionCombo.FontSize = (double)inputFontSize;
            modelCombo.FontFamily = GlobalState.FontScheme.InputFont;
            modelCombo.FontSize = (double)inputFontSize;
            numericCombo.FontFamily = GlobalState.FontScheme.InputFont;
            numericCombo.FontSize = (double)inputFontSize;
            modelNameBox.FontFamily = GlobalState.FontScheme.InputFont;
            modelNameBox.FontSize = (double)inputFontSize;
            printerCombo.FontFamily = GlobalState.FontScheme.InputFont;
            printerCombo.FontSize = (double)inputFontSize;
            detailCombo.FontFamily = GlobalState.FontScheme.InputFont;
            detailCombo.FontSize = (double)inputFontSize;
            previewLabel3.FontFamily = GlobalState.FontScheme.LabelFont;
            previewLabel3.FontSize = (double)labelFontSize;
            previewText1.FontFamily = GlobalState.FontScheme.LabelFont;
            previewText1.FontSize = (double)labelFontSize;
            previewText2.FontFamily = GlobalState.FontScheme.LabelFont;
            previewText2.FontSize = (double)labelFontSize;
            previewText3.FontFamily = GlobalState.FontScheme.ValueFont;
            previewText3.FontSize = (double)labelFontSize;
            previewLabel4.FontFamily = GlobalState.FontScheme.LabelFont;
            previewLabel4.FontSize = (double)labelFontSize;
            previewText4.FontFamily = GlobalState.FontScheme.ValueFont;
            previewText4.FontSize = (double)labelFontSize;
            previewLabel5.FontFamily = GlobalState.FontScheme.LabelFont;
            previewLabel5.FontSize = (double)labelFontSize;
            previewText5.FontFamily = GlobalState.FontScheme.InputFont;
            previewText5.FontSize = (double)inputFontSize;
            previewLabel6.FontFamily = GlobalState.FontScheme.InputFont;
            previewLabel6.FontSize = (double)inputFontSize;
            previewText6.FontFamily = GlobalState.FontScheme.InputFont;
            previewText6.FontSize = (double)inputFontSize;
            previewLabel7.FontFamily = GlobalState.FontScheme.LabelFont;
            previewLabel7.FontSize = (double)labelFontSize;
            previewText7.FontFamily = GlobalState.FontScheme.ValueFont;
            previewText7.FontSize = (double)labelFontSize;
            previewLabel8.FontFamily = GlobalState.FontScheme.LabelFont;
            previewLabel8.FontSize = (double)labelFontSize;
            previewText8.FontFamily = GlobalState.FontScheme.ValueFont;
            previewText8.FontSize = (double)labelFontSize;
            previewLabel10.FontFamily = GlobalState.FontScheme.LabelFont;
            previewLabel10.FontSize = (double)labelFontSize;
            previewText10.FontFamily = GlobalState.FontScheme.InputFont;
            previewText10.FontSize = (double)inputFontSize;
            previewLabel9.FontFamily = GlobalState.FontScheme.InputFont;
            previewLabel9.FontSize = (double)inputFontSize;
            previewText9.FontFamily = GlobalState.FontScheme.InputFont;
            previewText9.FontSize = (double)inputFontSize;
            progressLabel2.FontFamily = GlobalState.FontScheme.LabelFont;
            progressLabel2.FontSize = (double)labelFontSize;
            progressText1.FontFamily = GlobalState.FontScheme.ValueFont;
            progressText1.FontSize = (double)labelFontSize;
            progressLabel3.FontFamily = GlobalState.FontScheme.LabelFont;
            progressLabel3.FontSize = (double)labelFontSize;
            progressText2.FontFamily = GlobalState.FontScheme.ValueFont;
            progressText2.FontSize = (double)labelFontSize;
            progressLabel4.FontFamily = GlobalState.FontScheme.LabelFont;
            progressLabel4.FontSize = (double)labelFontSize;
            progressText3.FontFamily = GlobalState.FontScheme.ValueFont;
            progressText3.FontSize = (double)labelFontSize;
            progressLabel5.FontFamily = GlobalState.FontScheme.LabelFont;
            progressLabel5.FontSize = (double)labelFontSize;
            progressText4.FontFamily = GlobalState.FontScheme.ValueFont;
            progressText4.FontSize = (double)labelFontSize;
            closeButton.FontFamily = GlobalState.FontScheme.ButtonFont;
            closeButton.FontSize = (double)labelFontSize;
            cancelButton.FontFamily = GlobalState.FontScheme.ButtonFont;
            cancelButton.FontSize = (double)labelFontSize;
            copiesBox.FontFamily = GlobalState.FontScheme.InputFont;
            copiesBox.FontSize = (double)inputFontSize;
            printButton.FontFamily = GlobalState.FontScheme.LabelFont;
            printButton.FontSize = (double)labelFontSize;
            exportButton.FontFamily = GlobalState.FontScheme.ButtonFont;
            exportButton.FontSize = (double)labelFontSize;
            previewButton.FontFamily = GlobalState.FontScheme.ButtonFont;
            previewButton.FontSize = (double)labelFontSize;
            resetButton.FontFamily = GlobalState.FontScheme.ButtonFont;
            resetButton.FontSize = (double)labelFontSize;
            refreshButton.FontFamily = GlobalState.FontScheme.ButtonFont;
            refreshButton.FontSize = (double)labelFontSize;
            browseImageButton.FontFamily = GlobalState.FontScheme.ButtonFont;
            browseImageButton.FontSize = (double)labelFontSize;
            astroDefaultButton.FontFamily = GlobalState.FontScheme.ButtonFont;
            astroDefaultButton.FontSize = (double)labelFontSize;
        }

        /// <summary>
        /// Sets the language code and selects its entry in languageCombo. The loop does not break,
        /// so if a code appears more than once in InstalledLanguageCodes the last match wins. If the
        /// code is not found, entry 0 is selected. isLoading is raised around the selection so
        /// change handlers ignore it.
        /// </summary>
        public void SelectLanguageIndex(byte value)
        {
            languageCode = value;
            isLoading = true;
            // Example: with installed codes {1, 5, 13} and value 13, selected ends at 2. With
            // value 7 nothing matches, so entry 0 is selected while languageCode still keeps 7.
            int selected = 0;
            int last = GlobalState.InstalledLanguageCodes.Length - 1;
            int index = 0;
            while (index <= last)
            {
                if (GlobalState.InstalledLanguageCodes[index] == languageCode)
                    selected = index;
                index++;
            }

            languageCombo.SelectedIndex = selected;
            isLoading = false;
        }

        /// <summary>
        /// Stores the value and selects the combo entry that is equal to it, so the string must
        /// match an item exactly. Unlike SetNumericValue, isLoading is not raised here, so the
        /// selection change reaches the combo's handlers as a normal change.
        /// </summary>
        public void SetStringOption(string value)
        {
            stringOption = value;
            stringOptionCombo.SelectedItem = stringOption;
        }

        /// <summary>
        /// Stores the value as both the current and the initial number. It then shows the value in
        /// numericCombo with isLoading raised, so the combo's change handlers ignore it.
        /// </summary>
        public void SetNumericValue(short value)
        {
            numericValue = value;
            initialNumericValue = numericValue;
            isLoading = true;
            // The short is cast to int because SelectedItem is matched with Equals, and a boxed
            // short never equals a boxed int.
            numericCombo.SelectedItem = (int)numericValue;
            numericCombo.Text = numericValue.ToString();
            isLoading = false;
        }

        public byte GetSelectedOption()
        {
            return selectedOption;
        }

        /// <summary>
        /// The entry is found by the byte's decimal text, so value 3 selects an item equal to the
        /// string "3". isLoading is not raised around this change.
        /// </summary>
        public void SetSelectedOption(byte value)
        {
            selectedOption = value;
            selectedOptionCombo.SelectedItem = selectedOption.ToString();
        }

        /// <summary>
        /// Stores the value and mirrors it into modelNameBox, which LoadModelNames also writes to.
        /// </summary>
        public void SetTextValue(string value)
        {
            textValue = value;
            modelNameBox.Text = textValue;
        }

        /// <summary>
        /// Prepares the whole control. It sets visibility, computes the next serial number, fills
        /// every option list and finally builds the birth panels for the current package.
        /// LoadPackageNames settles packageType before LoadModelNames builds its query from it.
        /// UpdateBirthPanels comes last, so the panels use the package and set numbers already
        /// settled.
        /// </summary>
        public void LoadPageData()
        {
            // globalButton is made visible first and collapsed again below when either flag is
            // set, so every call decides its visibility afresh.
            globalButton.Visibility = Visibility.Visible;
            // In grid or compact mode, the copies box, the global and print buttons and all logo
            // and image controls are collapsed. Nothing in this method makes them visible again
            // except globalButton.
            if (GlobalState.ShowGrid || GlobalState.CompactMode)
            {
                copiesBox.Visibility = Visibility.Collapsed;
                globalButton.Visibility = Visibility.Collapsed;
                printButton.Visibility = Visibility.Collapsed;
                logoLabel.Visibility = Visibility.Collapsed;
                imageLabel.Visibility = Visibility.Collapsed;
                logoPathBox.Visibility = Visibility.Collapsed;
                imageNameBox.Visibility = Visibility.Collapsed;
                imagePathBox.Visibility = Visibility.Collapsed;
                imageBorder.Visibility = Visibility.Collapsed;
            }

            object obj = null;
            // The next serial number is Max(SrNo)+1 from PrintAccount in the account database, and
            // it is read only when that .db file exists under SetDBPath. Example: stored numbers 1
            // to 7 give 8.
            if (global::System.IO.File.Exists(DallaRa.GlobalFunction.SetDBPath + "\\" + accountDbName + ".db"))
                obj = DBModule.GetExecuteScalar("Select Max(SrNo)+1 from PrintAccount", accountDbName, false);
            // A missing file leaves obj null, and an empty table makes Max yield NULL. In either
            // case, null or DBNull, numbering starts at 1.
            if (obj == null || obj is DBNull)
                obj = 1;

            // The serial is kept in serialNo and also written into chartNameBox as text.
            serialNo = Convert.ToInt32(obj);
            chartNameBox.Text = serialNo.ToString();
            LoadPrintingStyles();
            LoadSetNumbers();
            LoadFontSelection();
            LoadPackageNames();
            LoadDuplexChoices();
            LoadModelNames();
            LoadPageTypes();
            LoadSchemes();
            // UpdatePageRange runs after LoadPageTypes, which has already selected a page type and
            // called OnPageNameChanged.
            UpdatePageRange();
            LoadYears();
            LoadFlagOptions();
            LoadCategories();
            LoadPrinters();
            LoadBorderChoices();
            PopulateChartStyles();
            PopulateStyles();
            PopulateRasiOrder();
            PopulatePlanetOrder();
            PopulateAshtakPairs();
            PopulateHouseOrder();
            PopulateAyanamsas();
            PopulateCombustionModes();
            PopulateRahuModes();
            PopulateVarshphalMethods();
            PopulateMatchingStyles();
            PopulateCalendarModes();
            PopulateAshtottariModes();
            LoadYesNoLists();
            LoadOptionsIntoControls();
            // The birth date picker is reset to the current date and time on every load.
            birthDatePicker.SelectedDate = new DateTime?(DateTime.Now);
            // Passing true rebuilds the panels fully, including the second panel and the preview
            // or progress fields for the package.
            UpdateBirthPanels(true);
        }

        public void SetBaseSetNo(byte value)
        {
            baseSetNo = value;
        }

        /// <summary>
        /// Reloads resources, repopulates the language, font, package and option lists, and then
        /// rebuilds the birth panels. Unlike LoadPageData, it leaves the serial number, printers,
        /// models, page types, duplex choices and control visibility as they are. LoadPackageNames
        /// re-reads packageType from GlobalState.PackageType, so the panels rebuilt at the end
        /// follow that global value.
        /// </summary>
        public void RefreshAllData()
        {
            ReloadResources();
            LoadSetNumbers();
            LoadFontSelection();
            LoadPackageNames();
            LoadBorderChoices();
            PopulateChartStyles();
            PopulateStyles();
            PopulateAshtakPairs();
            PopulateRasiOrder();
            PopulatePlanetOrder();
            PopulateHouseOrder();
            PopulateAyanamsas();
            PopulateCombustionModes();
            PopulateRahuModes();
            PopulateVarshphalMethods();
            PopulateMatchingStyles();
            PopulateCalendarModes();
            PopulateAshtottariModes();
            LoadYesNoLists();
            LoadFlagOptions();
            UpdateBirthPanels(true);
        }

        public void SetCurrentSetNo(byte value)
        {
            currentSetNo = value;
        }

        public void SetAlternateSetNo(byte value)
        {
            alternateSetNo = value;
        }

        /// <summary>
        /// Always replaces panel 1, which also hides the second frame, the layout preview and the
        /// progress border. With rebuild, package 2 or 9 gets a new second panel (9 also refreshes
        /// the layout preview), 4 refreshes the progress fields, and 3 builds the varsh panel.
        /// Without rebuild, only package 2 gets a new second panel, while 9 and 4 just re-show what
        /// CreateBirthPanel1 hid, keeping its earlier contents. Any other package, or 3 without
        /// rebuild, ends with panel 1 alone.
        /// </summary>
        public void UpdateBirthPanels(bool rebuild)
        {
            CreateBirthPanel1();
            if (rebuild)
            {
                if (packageType == 2 || packageType == 9)
                {
                    CreateBirthPanel2();
                    if (packageType == 9)
                        ShowPageLayoutFields();
                }
                else if (packageType == 4)
                    ShowDetailFields();
                else if (packageType == 3)
                    CreateVarshPanel();
            }
            else if (packageType == 2)
            {
                CreateBirthPanel2();
            }
            else if (packageType == 9)
            {
                birthFrame2Border.Visibility = Visibility.Visible;
                layoutPreviewPanel.Visibility = Visibility.Visible;
            }
            else if (packageType == 4)
            {
                progressBorder.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Builds a new FrmShow for the first birth frame on each call and replaces the previous
        /// one. The name frmBirth1 is what OnBirthPanelMouseDown looks up, so it must stay unique
        /// within previewGrid.
        /// </summary>
        private void CreateBirthPanel1()
        {
            birthPanel1 = new FrmShow();
            birthPanel1.MouseLeftButtonDown += OnBirthPanelMouseDown;
            birthPanel1.Name = "frmBirth1";
            birthPanel1.SetPackageType = 12;
            birthPanel1.SetLanguageCode = languageCode;
            // For packages 2 and 9, when the base and alternate set numbers are equal, the panel
            // takes its set from the number on its own Native1Button. Convert.ToByte needs that
            // content to be a number from 0 to 255. In every other case the panel uses baseSetNo.
            if ((packageType == 2 || packageType == 9) && baseSetNo == alternateSetNo)
                birthPanel1.SetCurrentActiveSetNo = Convert.ToByte(birthPanel1.Native1Button.Content);
            else
                birthPanel1.SetCurrentActiveSetNo = Convert.ToByte(baseSetNo);

            // currentSetNo mirrors the set the panel reports, and CreateVarshPanel later compares
            // it with baseSetNo.
            currentSetNo = birthPanel1.SetCurrentActiveSetNo;
            birthPanel1.FixedChartViewbox.Stretch = Stretch.Fill;
            birthPanel1.ListViewbox.MinHeight = 5.0;
            birthPanel1.SetFontSize = GlobalState.DefaultFontSize;
            // Both birth panels share birthContextMenu on their Native1Button and CloseButton.
            birthPanel1.Native1Button.ContextMenu = birthContextMenu;
            birthPanel1.CloseButton.ContextMenu = birthContextMenu;
            birthPanel1.CallSetOptIndex(4, 5, 0);
            birthPanel1.CallShow();
            // OuterCall is a static flag on FrmShow, so it is reset after this panel's CallShow
            // and before any other FrmShow is built.
            FrmShow.OuterCall = false;
            // Clearing Child first detaches the old panel before the new one is attached.
            birthFrame1Border.Child = null;
            birthFrame1Border.Child = birthPanel1;
            // The other frames are hidden here, and UpdateBirthPanels shows again only those the
            // package needs.
            birthFrame2Border.Visibility = Visibility.Hidden;
            layoutPreviewPanel.Visibility = Visibility.Collapsed;
            progressBorder.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Makes the clicked panel's set the global active set. The panel is found again by name in
        /// previewGrid's logical tree, so it must live there. Otherwise FindLogicalNode returns
        /// null and reading lActiveSetNo throws.
        /// </summary>
        private void OnBirthPanelMouseDown(object sender, MouseButtonEventArgs e)
        {
            string name = ((FrmShow)sender).Name;
            var frmShow = (FrmShow)LogicalTreeHelper.FindLogicalNode(previewGrid, name);
            GlobalState.ActiveSetNo = frmShow.lActiveSetNo;
        }

        /// <summary>
        /// Builds a new second panel that always shows alternateSetNo, names it frmBirth2 for the
        /// mouse-down lookup, and makes the second frame visible. Unlike panel 1, it does not write
        /// currentSetNo.
        /// </summary>
        private void CreateBirthPanel2()
        {
            birthPanel2 = new FrmShow();
            birthPanel2.MouseLeftButtonDown += OnBirthPanelMouseDown;
            birthPanel2.Name = "frmBirth2";
            birthPanel2.SetPackageType = 12;
            birthPanel2.SetLanguageCode = languageCode;
            birthPanel2.SetCurrentActiveSetNo = alternateSetNo;
            birthPanel2.FixedChartViewbox.Stretch = Stretch.Fill;
            birthPanel2.ListViewbox.MinHeight = 5.0;
            birthPanel2.SetFontSize = GlobalState.DefaultFontSize;
            birthPanel2.Native1Button.ContextMenu = birthContextMenu;
            birthPanel2.CloseButton.ContextMenu = birthContextMenu;
            birthPanel2.CallSetOptIndex(4, 5, 0);
            birthPanel2.CallShow();
            FrmShow.OuterCall = false;
            birthFrame2Border.Child = null;
            birthFrame2Border.Child = birthPanel2;
            birthFrame2Border.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows the layout preview. When this control sits inside a Fixedpagelayout, it runs that
        /// ancestor's UpdateBirthPrint(3) and then copies the chart texts from GlobalState into the
        /// preview fields. Without such an ancestor, the panel is shown with whatever text it
        /// already held.
        /// </summary>
        private void ShowPageLayoutFields()
        {
            layoutPreviewPanel.Visibility = Visibility.Visible;
            if (ArrayHelpers.FindAncestor<Fixedpagelayout>(this) != null)
            {
                ArrayHelpers.FindAncestor<Fixedpagelayout>(this).UpdateBirthPrint(3);
                previewText3.Text = GlobalState.LastSqlText;
                previewText4.Text = GlobalState.ChartTitleText;
                previewText5.Text = GlobalState.ChartNameText;
                previewText6.Text = GlobalState.ChartTypeText;
                previewText7.Text = GlobalState.ChartDetailText;
                previewText8.Text = GlobalState.ChartLabelText;
                previewText10.Text = GlobalState.ChartStyleText;
                previewText1.Text = GlobalState.ChartSizeText;
                previewText2.Text = GlobalState.ChartColorText;
                previewText9.Text = GlobalState.DefaultTimeText;
            }
        }

        /// <summary>
        /// Shows the progress border. Inside a Fixedpagelayout, it runs UpdateBirthPrint(2) and
        /// then fills the progress texts from this control's fields.
        /// </summary>
        private void ShowDetailFields()
        {
            progressBorder.Visibility = Visibility.Visible;
            if (ArrayHelpers.FindAncestor<Fixedpagelayout>(this) != null)
            {
                ArrayHelpers.FindAncestor<Fixedpagelayout>(this).UpdateBirthPrint(2);
                progressText1.Text = progressValue1;
                progressText2.Text = progressValue2;
                // The two list texts are written only when progressCodes is set; otherwise they
                // keep their earlier text. Codes are joined as numbers, so {1, 4} with separator
                // ", " gives "1, 4". Each entry of progressIndexes is replaced by the optionNames
                // entry at that position before joining.
                if (progressCodes != null)
                {
                    progressText3.Text = string.Join<byte>(listSeparator, progressCodes);
                    progressText4.Text = string.Join(listSeparator, progressIndexes.Select(code => optionNames[code]).ToArray());
                }
            }
        }

        /// <summary>
        /// Puts a package-3 FrmShow into the second frame, named frmBirth2Varsh so the mouse-down
        /// lookup can find it, and configures it with CallSetOptIndex(2, 0, 0). When baseSetNo
        /// equals currentSetNo, it shows the base set. Otherwise it takes the number on its own
        /// Native1Button, which must convert to a byte.
        /// </summary>
        private void CreateVarshPanel()
        {
            birthPanel2 = new FrmShow();
            birthPanel2.MouseLeftButtonDown += OnBirthPanelMouseDown;
            birthPanel2.Name = "frmBirth2Varsh";
            birthPanel2.SetPackageType = 3;
            birthPanel2.SetLanguageCode = languageCode;
            if (baseSetNo == currentSetNo)
                birthPanel2.SetCurrentActiveSetNo = Convert.ToByte(baseSetNo);
            else
                birthPanel2.SetCurrentActiveSetNo = Convert.ToByte(birthPanel2.Native1Button.Content);
            currentSetNo = birthPanel2.SetCurrentActiveSetNo;
            birthPanel2.FixedChartViewbox.Stretch = Stretch.Fill;
            birthPanel2.ListViewbox.MinHeight = 5.0;
            birthPanel2.SetFontSize = GlobalState.DefaultFontSize;
            birthPanel2.Native1Button.ContextMenu = birthContextMenu;
            birthPanel2.CloseButton.ContextMenu = birthContextMenu;
            birthPanel2.CallSetOptIndex(2, 0, 0);
            birthPanel2.CallShow();
            FrmShow.OuterCall = false;
            birthFrame2Border.Child = null;
            birthFrame2Border.Child = birthPanel2;
            birthFrame2Border.Visibility = Visibility.Visible;
            // The ancestor's UpdateBirthPrint(4) runs only when VarshPhalLocalDateFlag is off.
            if (ArrayHelpers.FindAncestor<Fixedpagelayout>(this) != null && !DallaRa.GlobalFunction.VarshPhalLocalDateFlag)
                ArrayHelpers.FindAncestor<Fixedpagelayout>(this).UpdateBirthPrint(4);

            // These are hidden after CallShow and after the panel is attached. The varsh panel
            // therefore ends up without its set button, close button or top menu, and
            // birthContextMenu cannot be opened from those buttons.
            birthPanel2.Native1Button.Visibility = Visibility.Collapsed;
            birthPanel2.CloseButton.Visibility = Visibility.Collapsed;
            birthPanel2.TopMenu.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Lists the installed printer names and preselects one, with isLoading raised for the
        /// whole fill. A WPF PrintDialog is created only to read its PrintQueue and is never shown.
        /// When a queue exists, its full name goes to GlobalState.PrinterName and is selected only
        /// if it equals an entry of InstalledPrinters. Without a queue, the first printer is
        /// selected.
        /// </summary>
        private void LoadPrinters()
        {
            isLoading = true;
            printerCombo.ItemsSource = null;
            printerCombo.ItemsSource = PrinterSettings.InstalledPrinters;
            var printDialog = new PrintDialog();
            if (printDialog.PrintQueue != null)
            {
                GlobalState.PrinterName = printDialog.PrintQueue.FullName;
                if (printerCombo.Items.Count > 0)
                    printerCombo.SelectedItem = GlobalState.PrinterName;
            }
            else if (printerCombo.Items.Count > 0)
                printerCombo.SelectedIndex = 0;

            isLoading = false;
        }

        /// <summary>
        /// Fills chartTypeCombo with package names and settles packageType. In MixMode the list is
        /// fixed to two names; otherwise it comes from QueryDistinctValues over
        /// ModelMaster.PackageNo, in InstalledPackageTypes order.
        /// </summary>
        private void LoadPackageNames()
        {
            string[] packages;
            if (GlobalState.CalculationMode == "MixMode")
                packages = new string[2] { "Teva", "Matching" };
            else
                packages = QueryDistinctValues("ModelMaster", "PackageNo");

            isLoading = true;
            chartTypeCombo.ItemsSource = null;
            chartTypeCombo.ItemsSource = packages;
            isLoading = false;
            isLoading = true;
            chartTypeCombo.ItemsSource = null;
            chartTypeCombo.ItemsSource = packages;
            isLoading = false;
            // packageType starts from the global package. If that package is not in
            // InstalledPackageTypes, it falls back to the first code. selected stays at 0 in that
            // case, so the combo shows the first name.
            packageType = Convert.ToByte(GlobalState.PackageType);
            isLoading = true;
            int selected = 0;
            bool found = false;
            int last = GlobalState.InstalledPackageTypes.Length - 1;
            int index = 0;
            while (index <= last)
            {
                // The loop stops at the first match. packageNames is indexed in parallel with
                // InstalledPackageTypes.
                if (GlobalState.InstalledPackageTypes[index] == packageType)
                {
                    selected = index;
                    found = true;
                    break;
                }

                index++;
            }

            if (!found)
                packageType = GlobalState.InstalledPackageTypes[0];

            // The selection uses the name from packageNames, so it matches only a combo entry with
            // the same text. Example: with codes {2, 3, 4} and global package 3, selected is 1 and
            // the second name is chosen. With global package 7, packageType becomes 2 and the
            // first name is chosen.
            chartTypeCombo.SelectedItem = packageNames[selected];
            isLoading = false;
        }

        /// <summary>
        /// Returns the display names for codes that exist in the given table and column with a
        /// sufficient DisplayFlag. The query's IN list is built from InstalledPackageTypes.
        /// </summary>
        private string[] QueryDistinctValues(string tableName, string columnName)
        {
            // The query is assembled from ten parts. With column PackageNo and table ModelMaster
            // it reads: Select distinct PackageNo from [ModelMaster] where PackageNo in(<codes>)
            // and DisplayFlag>=<MinDisplayFlag>. The codes are InstalledPackageTypes passed
            // through ByteToText and joined by commas.
            var values = new ArrayList();
            var queryParts = new object[10];
            queryParts[0] = "Select distinct ";
            queryParts[1] = columnName;
            queryParts[2] = " from [";
            queryParts[3] = tableName;
            queryParts[4] = "] where ";
            queryParts[5] = columnName;
            queryParts[6] = " in(";
            queryParts[7] = string.Join(",", GlobalState.InstalledPackageTypes.Select<byte, string>(ByteToText).ToArray());
            queryParts[8] = ") and DisplayFlag>=";
            queryParts[9] = GlobalState.MinDisplayFlag;
            DataTable dataTable = DBModule.GetDataTable(string.Concat(queryParts), "LeoMaster", true);
            // The outer loop runs over InstalledPackageTypes, so the result follows that sequence
            // order rather than the database row order, and each code is added at most once.
            // Convert.ToByte throws on a value that is not in the 0–255 range.
            for (byte codeIndex = 0; codeIndex < GlobalState.InstalledPackageTypes.Length; codeIndex++)
            {
                for (int rowIndex = 0; rowIndex < dataTable.Rows.Count; rowIndex++)
                {
                    // codeIndex indexes both InstalledPackageTypes and packageNames, so the two
                    // must stay parallel. Example: installed {2, 3, 4} with rows 4 and 2 yields
                    // the names at positions 0 and 2 of packageNames, in that order.
                    if (GlobalState.InstalledPackageTypes[codeIndex] == Convert.ToByte(dataTable.Rows[rowIndex][columnName].ToString()))
                    {
                        values.Add(packageNames[codeIndex].Trim());
                        break;
                    }
                }
            }

            // In MixMode, the names at positions 0 and 2 of packageNames are appended after the
            // matched names.
            if (GlobalState.CalculationMode == "MixMode")
            {
                values.Add(packageNames[0].Trim());
                values.Add(packageNames[2].Trim());
            }

            // The ArrayList receives only strings, so Cast<string> succeeds.
            return values.Cast<string>().ToArray();
        }

        /// <summary>
        /// Binds languageCombo to languageNames and selects the position in InstalledLanguageCodes
        /// that holds GlobalState.LanguageIndex, defaulting to 0. Because the loop does not break,
        /// the last match wins. languageNames must be in the same order as InstalledLanguageCodes.
        /// Unlike SelectLanguageIndex, this leaves languageCode unchanged.
        /// </summary>
        private void LoadSetNumbers()
        {
            isLoading = true;
            languageCombo.ItemsSource = null;
            languageCombo.ItemsSource = languageNames;
            var selected = 0;
            var last = GlobalState.InstalledLanguageCodes.Length - 1;
            var index = 0;
            while (index <= last)
            {
                if (GlobalState.InstalledLanguageCodes[index] == GlobalState.LanguageIndex)
                    selected = index;

                index++;
            }

            languageCombo.SelectedIndex = selected;
            isLoading = false;
        }

        /// <summary>
        /// Fills modelCombo with the model names of the current packageType, so packageType must be
        /// settled first. MixMode restricts the list to four fixed model names with no ordering
        /// clause. Otherwise, every model with a DisplayFlag at or above MinDisplayFlag is listed,
        /// sorted by name.
        /// </summary>
        private void LoadModelNames()
        {
            string str;
            if (GlobalState.CalculationMode == "MixMode")
                str = "Select ModelName from ModelMaster where PackageNo=" + packageType +
                      " and ModelName in ('FreeKundli','T-H0','FreeMatching','M0')";
            else
                str = "Select ModelName from ModelMaster where PackageNo=" + packageType + " and DisplayFlag>=" + GlobalState.MinDisplayFlag +
                      " order by ModelName";

            var dataTable = DBModule.GetDataTable(str, "LeoMaster", true);
            // With no rows, the method returns before touching the combo, which keeps its earlier
            // items and selection.
            if (dataTable.Rows.Count <= 0)
                return;
            isLoading = true;
            modelCombo.Items.Clear();
            // The Clear entry sits at index 0, so the first model row is at index 1.
            modelCombo.Items.Add("Clear");
            var index = 0;
            var last = dataTable.Rows.Count - 1;
            while (index <= last)
            {
                modelCombo.Items.Add(dataTable.Rows[index]["ModelName"]);
                ++index;
            }

            // The global model name is selected if present, and when nothing ends up selected,
            // modelNameBox is emptied.
            modelCombo.SelectedItem = GlobalState.ModelName;
            modelNameBox.Text = modelCombo.SelectedItem == null ? "" : modelCombo.SelectedItem.ToString();
            if (GlobalState.CalculationMode == "MixMode")
            {
                // In MixMode the first model row is forced. Index 1 always exists here because the
                // early return guarantees at least one row after Clear.
                modelCombo.SelectedIndex = 1;
                modelNameBox.Text = modelCombo.SelectedItem.ToString();
            }

            isLoading = false;
        }

        /// <summary>
        /// Lists every distinct page type with a sufficient DisplayFlag in sorted order. It selects
        /// GlobalState.PageName, or else the first entry, and then runs the page-name handler.
        /// </summary>
        public void LoadPageTypes()
        {
            var str = "Select distinct PageType from Page_Binding where DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by PageType";

            var dataTable = DBModule.GetDataTable(str, "LeoMaster", true);
            isLoading = true;
            pageTypeCombo.Items.Clear();
            if (dataTable.Rows.Count > 0)
            {
                foreach (DataRow row in dataTable.Rows)
                    pageTypeCombo.Items.Add(row["PageType"].ToString());
            }

            pageTypeCombo.SelectedItem = GlobalState.PageName;
            // A name not in the list leaves SelectedIndex at -1, which falls back to entry 0.
            if (pageTypeCombo.SelectedIndex < 0)
                pageTypeCombo.SelectedIndex = 0;
            isLoading = false;
            // The handler is called directly, after isLoading is cleared, with a null sender and
            // null arguments, so it must work without them.
            OnPageNameChanged(null, null);
        }
    }
}
