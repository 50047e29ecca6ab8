/*
 * Builds the ribbon galleries where the user picks astrology calculation and display options, and
 * applies a chosen chart style to the open page. Each Build method clears its gallery and adds one
 * button per localized name. The button's Tag holds its array index, and the method then sets the
 * menu label from the current option value. A click converts the Tag back to a byte, stores it in
 * a GlobalFunction option and calls ApplyChartOptions. Some clicks also call ResetPlanetCalcFlags
 * first. LoadOptionsState copies the GlobalFunction options into window fields, then runs
 * SetControlsLanguage2, which loads the name arrays, before SetControls2, which indexes those
 * arrays with the copied fields.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>

    public sealed partial class Fixedpagelayout : Window
    {




        /// <summary>
        /// Applies a chart style across the whole window. It records the name globally and clears
        /// both cached design tables so charts are rebuilt rather than reused. It then stores the
        /// name in the options table and re-renders each FrmShow panel with the new style. Print
        /// forms, page flags and the chart window are refreshed last, so they see the panels
        /// already redrawn.
        /// </summary>
        public void ApplyChartStyle(string styleName)
        {
            GlobalState.SetChartStyleName(styleName);
            GlobalState.ChalitDesignTable.Rows.Clear();
            GlobalState.ChartDesignTable.Rows.Clear();

            // Single quotes are doubled so the name stays one SQL string literal, so a name
            // containing O'Neil is written as O''Neil. A null style name is written as an empty
            // string. Only the row whose OptName matches StyleForCharts is updated.
            string updateQuery = "Update LeoPalmAO set Set1='" + (GlobalState.ChartStyleName ?? string.Empty).Replace("'", "''") + "' where OptName like 'StyleForCharts'";
            DBModule.GetExecuteNonQuery(updateQuery, "LeoMaster", true);


            // Walks every child of pagePanel by index. The loop re-renders panels in place and
            // does not add or remove children, so the index stays valid.
            for (int childIndex = 0; childIndex < pagePanel.Children.Count; childIndex++)
            {
                // An exact type comparison is used, so only children whose runtime type is FrmShow
                // itself are handled; a subclass of FrmShow would be skipped.
                if (pagePanel.Children[childIndex].GetType() == typeof(FrmShow))
                {
                    int mainOption = ((FrmShow)pagePanel.Children[childIndex]).optMain;
                    int subOption = ((FrmShow)pagePanel.Children[childIndex]).optSub;
                    int subSubOption = ((FrmShow)pagePanel.Children[childIndex]).optSubSub;
                    byte packageType = ((FrmShow)pagePanel.Children[childIndex]).gPackageType;
                    // Only panels with a nonzero package type are redrawn; the rest keep their
                    // current drawing. Each redrawn panel gets bkpOptMain reset to -1, ChartStyle
                    // set to the global style and ChartType set to style plus one. For example,
                    // style 0 gives chart type 1 and style 2 gives chart type 3.
                    if (packageType > 0)
                    {
                        ((FrmShow)pagePanel.Children[childIndex]).bkpOptMain = -1;
                        ((FrmShow)pagePanel.Children[childIndex]).ChartStyle = GlobalFunction.OptChartStyle;
                        ((FrmShow)pagePanel.Children[childIndex]).ChartType = (byte)(GlobalFunction.OptChartStyle + 1);
                        // The static OuterCall flag is raised only for the duration of CallShow
                        // and lowered right after. This lets CallShow see that the redraw was
                        // started from here rather than from the panel itself.
                        FrmShow.OuterCall = true;
                        ((FrmShow)pagePanel.Children[childIndex]).CallShow();
                        FrmShow.OuterCall = false;
                    }
                }
            }

            // Runs after the panel loop, so the print forms are refreshed from panels that already
            // carry the new style.
            RefreshPrintForms(1);
            ResetPageFlags();

            // The chart window refresh is skipped when chartWindow is null.
            if (chartWindow != null)
            {
                chartWindow.RefreshCharts();
            }
        }
        /// <summary>
        /// Fills the varshphal method gallery with one button per entry in varshphalMethodNames. A
        /// click sets the menu label to the button's label, stores the index in
        /// GlobalFunction.OptVarshphalMethod and reapplies the chart options. Calling it again
        /// clears the old items first, so buttons are not duplicated.
        /// </summary>
        private void BuildVarshphalMethodGallery()
        {
            varshphalMethodGallery.Items.Clear();
            for (int index = 0; index < varshphalMethodNames.Length; index++)
            {
                Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem galleryItem = new Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem();
                Microsoft.Windows.Controls.Ribbon.RibbonButton button = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
                // The handler reads the choice from the clicked button's Tag rather than from the
                // loop variable. Each button therefore reports its own index, whatever the loop
                // variable holds later.
                button.Click += (sender, args) =>
                {
                    Microsoft.Windows.Controls.Ribbon.RibbonButton clicked = (Microsoft.Windows.Controls.Ribbon.RibbonButton)sender;
                    varshphalMethodMenu.Label = clicked.Label;
                    // Tag holds a boxed int index. Convert.ToByte turns it back into the byte
                    // option and would throw OverflowException for an index above 255.
                    GlobalFunction.OptVarshphalMethod = Convert.ToByte(clicked.Tag);

                    ApplyChartOptions();
                };
                button.Cursor = Cursors.Hand;
                button.Label = varshphalMethodNames[index];
                // Each Tag is the button's position in the name array, so the stored option is
                // always a valid index into that same array.
                button.Tag = index;
                galleryItem.Content = button;
                varshphalMethodGallery.Items.Add(galleryItem);
            }

            // The initial label is looked up by the stored option. That value must be below
            // varshphalMethodNames.Length, or IndexOutOfRangeException is thrown.
            varshphalMethodMenu.Label = varshphalMethodNames[GlobalFunction.OptVarshphalMethod];
        }


        /// <summary>
        /// Same pattern as the varshphal gallery, for matchingStyleNames. A click stores the chosen
        /// index in GlobalFunction.OptMatchingStyle and reapplies the chart options.
        /// </summary>
        private void BuildMatchingStyleGallery()
        {
            matchingStyleGallery.Items.Clear();
            for (int index = 0; index < matchingStyleNames.Length; index++)
            {
                Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem galleryItem = new Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem();
                Microsoft.Windows.Controls.Ribbon.RibbonButton button = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
                button.Click += (sender, args) =>
                {
                    Microsoft.Windows.Controls.Ribbon.RibbonButton clicked = (Microsoft.Windows.Controls.Ribbon.RibbonButton)sender;
                    matchingStyleMenu.Label = clicked.Label;
                    GlobalFunction.OptMatchingStyle = Convert.ToByte(clicked.Tag);

                    ApplyChartOptions();
                };
                button.Cursor = Cursors.Hand;
                button.Label = matchingStyleNames[index];
                button.Tag = index;
                galleryItem.Content = button;
                matchingStyleGallery.Items.Add(galleryItem);
            }

            // OptMatchingStyle must be a valid index into matchingStyleNames, or this lookup
            // throws.
            matchingStyleMenu.Label = matchingStyleNames[GlobalFunction.OptMatchingStyle];
        }


        /// <summary>
        /// Builds the planet order gallery. Every button shares the SelectPlanetOrder handler
        /// instead of an inline lambda. planetOrderNames must already be loaded by
        /// SetControlsAsPerLanguage.
        /// </summary>
        private void BuildPlanetOrderGallery()
        {
            planetOrderGallery.Items.Clear();
            for (int index = 0; index < planetOrderNames.Length; index++)
            {
                Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem galleryItem = new Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem();
                Microsoft.Windows.Controls.Ribbon.RibbonButton button = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
                button.Click += SelectPlanetOrder;
                button.Cursor = Cursors.Hand;
                button.Label = planetOrderNames[index];
                button.Tag = index;
                galleryItem.Content = button;
                planetOrderGallery.Items.Add(galleryItem);
            }

            planetOrderMenu.Label = planetOrderNames[GlobalFunction.OptAstPlanetOrd];
        }

        /// <summary>
        /// Handles a planet order click. It shows the clicked label, stores the button's index in
        /// GlobalFunction.OptAstPlanetOrd and reapplies the chart options.
        /// </summary>
        private void SelectPlanetOrder(object sender, RoutedEventArgs args)
        {
            Microsoft.Windows.Controls.Ribbon.RibbonButton clicked = (Microsoft.Windows.Controls.Ribbon.RibbonButton)sender;
            planetOrderMenu.Label = clicked.Label;
            GlobalFunction.OptAstPlanetOrd = Convert.ToByte(clicked.Tag);

            ApplyChartOptions();
        }


        /// <summary>
        /// Same pattern for rasi order. The chosen index goes to GlobalFunction.OptAstRasiOrd, and
        /// rasiOrderNames comes from SetControlsAsPerLanguage.
        /// </summary>
        private void BuildRasiOrderGallery()
        {
            rasiOrderGallery.Items.Clear();
            for (int index = 0; index < rasiOrderNames.Length; index++)
            {
                Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem galleryItem = new Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem();
                Microsoft.Windows.Controls.Ribbon.RibbonButton button = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
                button.Click += (sender, args) =>
                {
                    Microsoft.Windows.Controls.Ribbon.RibbonButton clicked = (Microsoft.Windows.Controls.Ribbon.RibbonButton)sender;
                    rasiOrderMenu.Label = clicked.Label;
                    GlobalFunction.OptAstRasiOrd = Convert.ToByte(clicked.Tag);

                    ApplyChartOptions();
                };
                button.Cursor = Cursors.Hand;
                button.Label = rasiOrderNames[index];
                button.Tag = index;
                galleryItem.Content = button;
                rasiOrderGallery.Items.Add(galleryItem);
            }

            rasiOrderMenu.Label = rasiOrderNames[GlobalFunction.OptAstRasiOrd];
        }

        /// <summary>
        /// Same pattern for house order. The gallery and menu controls are named houseGallery and
        /// houseMenu, and the choice goes to GlobalFunction.OptAstHouse.
        /// </summary>
        private void BuildHouseOrderGallery()
        {
            houseGallery.Items.Clear();
            for (int index = 0; index < houseOrderNames.Length; index++)
            {
                Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem galleryItem = new Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem();
                Microsoft.Windows.Controls.Ribbon.RibbonButton button = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
                button.Click += (sender, args) =>
                {
                    Microsoft.Windows.Controls.Ribbon.RibbonButton clicked = (Microsoft.Windows.Controls.Ribbon.RibbonButton)sender;
                    houseMenu.Label = clicked.Label;
                    GlobalFunction.OptAstHouse = Convert.ToByte(clicked.Tag);

                    ApplyChartOptions();
                };
                button.Cursor = Cursors.Hand;
                button.Label = houseOrderNames[index];
                button.Tag = index;
                galleryItem.Content = button;
                houseGallery.Items.Add(galleryItem);
            }

            houseMenu.Label = houseOrderNames[GlobalFunction.OptAstHouse];
        }

        /// <summary>
        /// Builds the two-state Rahu gallery. The first button means optRahu is true and any other
        /// button means false.
        /// </summary>
        private void BuildRahuGallery()
        {
            rahuGallery.Items.Clear();
            for (int index = 0; index < rahuNames.Length; index++)
            {
                Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem galleryItem = new Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem();
                Microsoft.Windows.Controls.Ribbon.RibbonButton button = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
                button.Click += SelectRahu;
                button.Cursor = Cursors.Hand;
                button.Label = rahuNames[index];
                button.Tag = index;
                galleryItem.Content = button;
                rahuGallery.Items.Add(galleryItem);
            }

            // The label comes from the window's optRahu field, not from GlobalFunction. It uses
            // entry 0 when the field is true and entry 1 when false, so rahuNames needs at least
            // two entries.
            if (optRahu)
            {
                rahuMenu.Label = rahuNames[0];
            }
            else
            {
                rahuMenu.Label = rahuNames[1];
            }
        }

        /// <summary>
        /// Converts the clicked index to the boolean Rahu option: index 0 gives true and any other
        /// index gives false. It keeps optRahu and GlobalFunction.OptRahu equal, then resets the
        /// planet calculation flags before reapplying the options, so positions are recomputed with
        /// the new setting.
        /// </summary>
        private void SelectRahu(object sender, RoutedEventArgs args)
        {
            Microsoft.Windows.Controls.Ribbon.RibbonButton clicked = (Microsoft.Windows.Controls.Ribbon.RibbonButton)sender;
            rahuMenu.Label = clicked.Label;
            // The byte from Convert.ToByte is widened to int; only its comparison with zero
            // matters.
            int selectedIndex = Convert.ToByte(clicked.Tag);
            if (selectedIndex == 0)
            {
                optRahu = true;
            }
            else
            {
                optRahu = false;
            }

            GlobalFunction.OptRahu = optRahu;

            ResetPlanetCalcFlags();
            ApplyChartOptions();
        }

        /// <summary>
        /// Builds the calculation gallery. Unlike most galleries, its names are read from the
        /// CalculationStr resource on every build instead of from a field array.
        /// </summary>
        private void BuildCalculationGallery()
        {
            calculationGallery.Items.Clear();
            string[] calculationNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("CalculationStr"), ref resourceManager);
            for (int index = 0; index < calculationNames.Length; index++)
            {
                Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem galleryItem = new Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem();
                Microsoft.Windows.Controls.Ribbon.RibbonButton button = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
                button.Click += (sender, args) =>
                {
                    Microsoft.Windows.Controls.Ribbon.RibbonButton clicked = (Microsoft.Windows.Controls.Ribbon.RibbonButton)sender;
                    calculationMenu.Label = clicked.Label;
                    byte selectedFlag = Convert.ToByte(clicked.Tag);
                    // The Tag index becomes the modern calculation flag; for example, the second
                    // button stores 1. The flag is written to both the window field and
                    // GlobalFunction, so later label updates and calculations agree.
                    modernCalculationFlag = selectedFlag;
                    GlobalFunction.ModernCalculationFlag = modernCalculationFlag;
                    // Both cached design tables are cleared and the planet calculation flags are
                    // reset before ApplyChartOptions. This makes charts rebuild from fresh
                    // positions instead of cached layouts.
                    GlobalState.ChalitDesignTable.Rows.Clear();
                    GlobalState.ChartDesignTable.Rows.Clear();
                    ResetPlanetCalcFlags();
                    ApplyChartOptions();
                };
                button.Cursor = Cursors.Hand;
                button.Label = calculationNames[index];
                button.Tag = index;
                galleryItem.Content = button;
                calculationGallery.Items.Add(galleryItem);
            }

            // Flag 0 shows the first name and any other value shows the second. calculationNames
            // therefore needs at least two entries.
            if (modernCalculationFlag == 0)
            {
                calculationMenu.Label = calculationNames[0];
            }
            else
            {
                calculationMenu.Label = calculationNames[1];
            }
        }

        /// <summary>
        /// Builds the UNP gallery. Every button shares the SelectUnp handler.
        /// </summary>
        private void BuildUnpGallery()
        {
            unpGallery.Items.Clear();
            for (int index = 0; index < unpNames.Length; index++)
            {
                Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem galleryItem = new Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem();
                Microsoft.Windows.Controls.Ribbon.RibbonButton button = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
                button.Click += SelectUnp;
                button.Cursor = Cursors.Hand;
                button.Label = unpNames[index];
                button.Tag = index;
                galleryItem.Content = button;
                unpGallery.Items.Add(galleryItem);
            }

            // The label is taken from GlobalFunction.OptUNP, not from the optUnp field. Entry 0 is
            // shown for true and entry 1 for false.
            if (GlobalFunction.OptUNP)
            {
                unpMenu.Label = unpNames[0];
            }
            else
            {
                unpMenu.Label = unpNames[1];
            }
        }

        /// <summary>
        /// Maps the clicked index to the boolean UNP option: index 0 gives true and any other index
        /// gives false. The result is stored only in GlobalFunction, and the chart options are
        /// reapplied.
        /// </summary>
        private void SelectUnp(object sender, RoutedEventArgs args)
        {
            Microsoft.Windows.Controls.Ribbon.RibbonButton clicked = (Microsoft.Windows.Controls.Ribbon.RibbonButton)sender;
            unpMenu.Label = clicked.Label;
            byte selectedIndex = Convert.ToByte(clicked.Tag);
            bool useUnp = false;
            if (selectedIndex == 0)
            {
                useUnp = true;
            }
            else
            {
                useUnp = false;
            }

            GlobalFunction.OptUNP = useUnp;

            ApplyChartOptions();
        }


        /// <summary>
        /// Builds the calculation mode gallery. The mapping here is the reverse of Rahu and UNP:
        /// index 0 means false and any other index means true.
        /// </summary>
        private void BuildCalculationModeGallery()
        {
            calculationModeGallery.Items.Clear();
            for (int index = 0; index < calculationModeNames.Length; index++)
            {
                Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem galleryItem = new Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem();
                Microsoft.Windows.Controls.Ribbon.RibbonButton button = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
                button.Click += (sender, args) =>
                {
                    Microsoft.Windows.Controls.Ribbon.RibbonButton clicked = (Microsoft.Windows.Controls.Ribbon.RibbonButton)sender;
                    calculationModeMenu.Label = clicked.Label;
                    bool calculationMode = false;
                    byte selectedIndex = Convert.ToByte(clicked.Tag);
                    if (selectedIndex == 0)
                    {
                        calculationMode = false;
                    }
                    else
                    {
                        calculationMode = true;
                    }

                    GlobalFunction.OptCalculationMode = calculationMode;

                    ApplyChartOptions();
                };
                button.Cursor = Cursors.Hand;
                button.Label = calculationModeNames[index];
                button.Tag = index;
                galleryItem.Content = button;
                calculationModeGallery.Items.Add(galleryItem);
            }

            // The label follows the same mapping: false shows entry 0 and true shows entry 1.
            if (GlobalFunction.OptCalculationMode == false)
            {
                calculationModeMenu.Label = calculationModeNames[0];
            }
            else
            {
                calculationModeMenu.Label = calculationModeNames[1];
            }
        }


        /// <summary>
        /// Builds a gallery of four combined choices, each pairing a paddhati type with the
        /// ashtakvarga flag. A click decodes the index into both values. The label shown at the end
        /// is chosen by encoding the current two values back into an index.
        /// </summary>
        private void BuildPaddhatiGallery()
        {
            paddhatiGallery.Items.Clear();
            // The code chosen here is only compared with "386" further down, to tell the two
            // ashtakvarga states apart.
            string ashtakVargaCode = string.Empty;
            if (optAshtakVarga == false)
            {
                ashtakVargaCode = "386";
            }
            else
            {
                ashtakVargaCode = "337";
            }

            // The labels are built from astroConstantNames entries 0 to 3, so that array needs at
            // least four entries loaded first. Indexes 0 and 1 pair entry 1 with entry 2 or entry
            // 3, and indexes 2 and 3 pair entry 0 with entry 2 or entry 3.
            string[] paddhatiNames = new[] { astroConstantNames[1] + " - " + astroConstantNames[2], astroConstantNames[1] + " - " + astroConstantNames[3], astroConstantNames[0] + " - " + astroConstantNames[2], astroConstantNames[0] + " - " + astroConstantNames[3] };
            for (int index = 0; index < paddhatiNames.Length; index++)
            {
                Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem galleryItem = new Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem();
                Microsoft.Windows.Controls.Ribbon.RibbonButton button = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
                button.Click += (sender, args) =>
                {
                    Microsoft.Windows.Controls.Ribbon.RibbonButton clicked = (Microsoft.Windows.Controls.Ribbon.RibbonButton)sender;
                    paddhatiMenu.Label = clicked.Label;
                    byte selectedIndex = Convert.ToByte(clicked.Tag);
                    bool ashtakVarga = false;
                    byte paddhatiType = 0;
                    paddhatiType = optPaddhatiType;
                    // Decodes the index into two values. Indexes 0 and 1 give paddhati type 1, and
                    // indexes 2 and 3 give type 0. Within each pair, the even index clears the
                    // ashtakvarga flag and the odd index sets it. For example, index 3 gives type
                    // 0 with ashtakvarga true.
                    if (selectedIndex < 2)
                    {
                        paddhatiType = 1;
                        if (selectedIndex == 0)
                        {
                            ashtakVarga = false;
                        }
                        else
                        {
                            ashtakVarga = true;
                        }
                    }
                    else
                    {
                        paddhatiType = 0;
                        if (selectedIndex == 2)
                        {
                            ashtakVarga = false;
                        }
                        else
                        {
                            ashtakVarga = true;
                        }
                    }

                    // Both values are written to the window fields and to GlobalFunction before
                    // the chart options are reapplied. This keeps a later label rebuild consistent
                    // with the choice.
                    optAshtakVarga = ashtakVarga;
                    optPaddhatiType = paddhatiType;
                    GlobalFunction.OptAshtakVarga = optAshtakVarga;
                    GlobalFunction.OptAstPaddhatiType = optPaddhatiType;
                    ApplyChartOptions();
                };
                button.Cursor = Cursors.Hand;
                button.Label = paddhatiNames[index];
                button.Tag = index;
                galleryItem.Content = button;
                paddhatiGallery.Items.Add(galleryItem);
            }

            // Inverse of the click mapping. For example, optPaddhatiType 0 with optAshtakVarga
            // true yields code "337", and the result is label 3. Type 1 with ashtakvarga false
            // yields label 0.
            int selectedLabel = 0;
            if (optPaddhatiType == 0)
            {
                if (ashtakVargaCode == "386")
                {
                    selectedLabel = 2;
                }
                else
                {
                    selectedLabel = 3;
                }
            }
            else
            {
                if (ashtakVargaCode == "386")
                {
                    selectedLabel = 0;
                }
                else
                {
                    selectedLabel = 1;
                }
            }

            paddhatiMenu.Label = paddhatiNames[selectedLabel];
        }


        /// <summary>
        /// Builds the combustion mode gallery with the shared SelectCombustionMode handler. The
        /// label is taken from GlobalFunction.OptCombustionMode.
        /// </summary>
        private void BuildCombustionModeGallery()
        {
            combustionModeGallery.Items.Clear();
            for (int index = 0; index < combustionModeNames.Length; index++)
            {
                Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem galleryItem = new Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem();
                Microsoft.Windows.Controls.Ribbon.RibbonButton button = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
                button.Click += SelectCombustionMode;
                button.Cursor = Cursors.Hand;
                button.Label = combustionModeNames[index];
                button.Tag = index;
                galleryItem.Content = button;
                combustionModeGallery.Items.Add(galleryItem);
            }

            combustionModeMenu.Label = combustionModeNames[GlobalFunction.OptCombustionMode];
        }

        /// <summary>
        /// Stores the clicked index in GlobalFunction.OptCombustionMode. It resets the planet
        /// calculation flags before reapplying the options, so planet states are recomputed under
        /// the new mode.
        /// </summary>
        private void SelectCombustionMode(object sender, RoutedEventArgs args)
        {
            Microsoft.Windows.Controls.Ribbon.RibbonButton clicked = (Microsoft.Windows.Controls.Ribbon.RibbonButton)sender;
            combustionModeMenu.Label = clicked.Label;
            GlobalFunction.OptCombustionMode = Convert.ToByte(clicked.Tag);

            ResetPlanetCalcFlags();
            ApplyChartOptions();
        }

        /// <summary>
        /// Builds the calander mode gallery with the shared SelectCalanderMode handler. The label
        /// is taken from GlobalFunction.OptCalanderMode.
        /// </summary>
        private void BuildCalanderModeGallery()
        {
            calanderModeGallery.Items.Clear();
            for (int index = 0; index < calanderModeNames.Length; index++)
            {
                Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem galleryItem = new Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem();
                Microsoft.Windows.Controls.Ribbon.RibbonButton button = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
                button.Click += SelectCalanderMode;
                button.Cursor = Cursors.Hand;
                button.Label = calanderModeNames[index];
                button.Tag = index;
                galleryItem.Content = button;
                calanderModeGallery.Items.Add(galleryItem);
            }

            calanderModeMenu.Label = calanderModeNames[GlobalFunction.OptCalanderMode];
        }

        /// <summary>
        /// Stores the clicked index in GlobalFunction.OptCalanderMode and reapplies the options. No
        /// planet flags are reset here.
        /// </summary>
        private void SelectCalanderMode(object sender, RoutedEventArgs args)
        {
            Microsoft.Windows.Controls.Ribbon.RibbonButton clicked = (Microsoft.Windows.Controls.Ribbon.RibbonButton)sender;
            calanderModeMenu.Label = clicked.Label;
            GlobalFunction.OptCalanderMode = Convert.ToByte(clicked.Tag);

            ApplyChartOptions();
        }

        /// <summary>
        /// Builds the ashtottari mode gallery with the shared SelectAshtottariMode handler. The
        /// label is taken from GlobalFunction.OptAshtottariMode.
        /// </summary>
        private void BuildAshtottariModeGallery()
        {
            ashtottariModeGallery.Items.Clear();
            for (int index = 0; index < ashtottariModeNames.Length; index++)
            {
                Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem galleryItem = new Microsoft.Windows.Controls.Ribbon.RibbonGalleryItem();
                Microsoft.Windows.Controls.Ribbon.RibbonButton button = new Microsoft.Windows.Controls.Ribbon.RibbonButton();
                button.Click += SelectAshtottariMode;
                button.Cursor = Cursors.Hand;
                button.Label = ashtottariModeNames[index];
                button.Tag = index;
                galleryItem.Content = button;
                ashtottariModeGallery.Items.Add(galleryItem);
            }

            ashtottariModeMenu.Label = ashtottariModeNames[GlobalFunction.OptAshtottariMode];
        }

        /// <summary>
        /// Stores the clicked index in GlobalFunction.OptAshtottariMode and reapplies the options.
        /// </summary>
        private void SelectAshtottariMode(object sender, RoutedEventArgs args)
        {
            Microsoft.Windows.Controls.Ribbon.RibbonButton clicked = (Microsoft.Windows.Controls.Ribbon.RibbonButton)sender;
            ashtottariModeMenu.Label = clicked.Label;
            GlobalFunction.OptAshtottariMode = Convert.ToByte(clicked.Tag);

            ApplyChartOptions();
        }


        /// <summary>
        /// Loads the language-dependent name arrays and fills the galleries.
        /// SetControlsAsPerLanguage must run first because the planet, rasi and house builders
        /// index arrays it assigns. The Rahu, calculation, UNP, calculation mode and paddhati
        /// galleries are built in SetControls2 instead.
        /// </summary>
        private void SetControlsLanguage2()
        {
            try
            {
                SetControlsAsPerLanguage();
                FillAyanamsaGallery();
                FillAyanamsaGalleryAlt();
                PopulateAyanamsaMenus();
                PopulateStyleGallery();
                PopulateChartStyleGallery();
                BuildVarshphalMethodGallery();
                BuildMatchingStyleGallery();
                BuildPlanetOrderGallery();
                BuildRasiOrderGallery();
                BuildHouseOrderGallery();
                BuildCombustionModeGallery();
                BuildCalanderModeGallery();
                BuildAshtottariModeGallery();

                FillChartTypeGallery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "SetControlsLanguage()");
            }
        }

        /// <summary>
        /// Takes a snapshot of every GlobalFunction option into window fields, then builds the
        /// controls. The snapshot must come first because SetControls2 and BuildPaddhatiGallery
        /// read these fields to choose their labels.
        /// </summary>
        private void LoadOptionsState()
        {
            try
            {
                optCalculationMode = GlobalFunction.OptCalculationMode;
                optAyanamsaName = GlobalFunction.OptAyanamsaName;
                optAshtakVarga = GlobalFunction.OptAshtakVarga;
                optRahu = GlobalFunction.OptRahu;
                modernCalculationFlag = GlobalFunction.ModernCalculationFlag;
                optSunRise = GlobalFunction.OptSunRise;
                optUnp = GlobalFunction.OptUNP;
                optChartStyle = GlobalFunction.OptChartStyle;
                optPaddhatiType = GlobalFunction.OptAstPaddhatiType;
                optMatchingStyle = GlobalFunction.OptMatchingStyle;
                optVarshphalMethod = GlobalFunction.OptVarshphalMethod;
                optPlanetOrder = GlobalFunction.OptAstPlanetOrd;
                optRasiOrder = GlobalFunction.OptAstRasiOrd;
                optHouse = GlobalFunction.OptAstHouse;
                optCalanderMode = GlobalFunction.OptCalanderMode;
                optCombustionMode = GlobalFunction.OptCombustionMode;
                optAshtottariMode = GlobalFunction.OptAshtottariMode;
                SetControlsLanguage2();
                SetControls2();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "frmAstroOptions_Load()");
            }
        }

        /// <summary>
        /// Builds the remaining galleries and sets the menu labels from the snapshot fields. The
        /// combustion, calander and ashtottari galleries are rebuilt here even though
        /// SetControlsLanguage2 already built them. Their labels are then overwritten from the
        /// fields, so the snapshot wins over the current GlobalFunction values.
        /// </summary>
        private void SetControls2()
        {
            try
            {
                PopulateAyanamsaMenus();
                BuildRahuGallery();
                BuildCalculationGallery();
                BuildUnpGallery();
                BuildCalculationModeGallery();
                BuildCombustionModeGallery();
                combustionModeMenu.Label = combustionModeNames[optCombustionMode];
                BuildCalanderModeGallery();
                calanderModeMenu.Label = calanderModeNames[optCalanderMode];
                BuildAshtottariModeGallery();
                ashtottariModeMenu.Label = ashtottariModeNames[optAshtottariMode];
                // The chart style, matching style and varshphal labels are set from the snapshot
                // without rebuilding their galleries. Each field must index within its name array.
                chartStyleMenu.Label = chartStyleNames[optChartStyle];
                matchingStyleMenu.Label = matchingStyleNames[optMatchingStyle];
                varshphalMethodMenu.Label = varshphalMethodNames[optVarshphalMethod];
                // This gallery needs astroConstantNames, which SetControlsAsPerLanguage loaded
                // earlier in SetControlsLanguage2.
                BuildPaddhatiGallery();
                planetOrderMenu.Label = planetOrderNames[optPlanetOrder];
                rasiOrderMenu.Label = rasiOrderNames[optRasiOrder];
                houseMenu.Label = houseOrderNames[optHouse];
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "SetControls()");
            }
        }

        /// <summary>
        /// Loads the localized option strings, constant names and the planet, rasi and house order
        /// arrays from resources. optionStrings needs at least 13 entries, since entries 11 and 12
        /// become the two labels.
        /// </summary>
        private void SetControlsAsPerLanguage()
        {
            try
            {
                string[] optionStrings = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptStringsNm"), ref resourceManager);

                astroConstantNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptConstantStr"), ref resourceManager);

                astroOptionLabel1.Content = optionStrings[11];
                astroOptionLabel2.Content = optionStrings[12];

                planetOrderNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBPlanetOrder"), ref resourceManager);

                rasiOrderNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBRasiOrder"), ref resourceManager);
                houseOrderNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBHouseAsPer"), ref resourceManager);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "SetControlsAsPerlanguage()");
            }
        }

    }
}
