/*
 * Manages template lists, package switching and the order of chart sets for the Fixedpagelayout
 * window. Template names come from the usertemplate table, filtered by package and, for package
 * 14, by research type. They fill the combos of whichever view the package uses (14, 17 or any
 * other). Changing the package first runs licence and authentication checks that can shut the
 * application down, then maps the selector index through packageCodes. Sets live in GlobalState
 * tables keyed by 1-based set number: RebuildMemberList derives SetEntries from SetDetails,
 * RebuildValueGrid shows one draggable label per entry, and a drop or context-menu pick calls
 * SwapSets and then refreshes the package's charts and print forms.
 */
using System;
using DallaRa;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Windows.Controls.Ribbon;
using System.Windows.Shell;
using System.Threading;
using System.Windows.Interop;
using System.Windows.Documents.Serialization;
using System.Windows.Xps;
using System.Printing;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using CityDB;
using Horoscope;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : System.Windows.Window
    {
        /// <summary>
        /// Rebuilds the template-name list for the active package, reselects the name held in
        /// TemplateNameBox and reloads that template into the matching view. acrc is held true from
        /// before the combos are cleared until after the load, as LoadTemplateList also does.
        /// </summary>
        private void LoadTemplateNames2()
        {

            string selectcommand;
            // Package 14 also filters on the research type chosen in FontComboBox, so FontComboBox
            // must have a selected item here or ToString throws a NullReferenceException.
            if (packageNumber == 14)
            {
                // Single quotes in the research type are doubled so the value stays inside its SQL
                // literal; a value such as Men's is sent as 'Men''s'.
                selectcommand = "select distinct templatename from usertemplate where package=" + packageNumber + " and research_type='" + FontComboBox.SelectedItem.ToString().Replace("'", "''") + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by TemplateName";
            }
            else
            {
                selectcommand = "select distinct templatename from usertemplate where package=" + packageNumber + " and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by templatename";
            }
            


            // The empty DataTable created here is replaced at once by the table that GetDataTable
            // returns.
            DataTable dt = new DataTable();
            dt = DallaRa.DBModule.GetDataTable(selectcommand, "LeoMaster", true);

            acrc = true;

            // Each package writes to its own controls: research page combo (14), yoga second combo
            // (17), or the template and style combos for every other package.
            if (packageNumber == 14)
            {
                researchControl.PageComboBox.Items.Clear();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    researchControl.PageComboBox.Items.Add(dt.Rows[i][0]);
                }
                // The saved template name in TemplateNameBox is reselected after the refill. If it is not in
                // the new list, nothing is selected.
                researchControl.PageComboBox.SelectedItem = TemplateNameBox.Text;
                researchControl.PageTextBox.Text = TemplateNameBox.Text;
                TemplateListCombo.SelectedItem = TemplateNameBox.Text;
                // LoadTemplate runs after the page combo, page text and TemplateListCombo already
                // show the saved name.
                LoadTemplate();
            }
            else if (packageNumber == 17)
            {
                yogaControl.DetailsSecondCombo.Items.Clear();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    yogaControl.DetailsSecondCombo.Items.Add(dt.Rows[i][0]);
                }
                // Same refill-then-reselect pattern as package 14, using the yoga control and
                // LoadTemplateGrid2.
                yogaControl.DetailsSecondCombo.SelectedItem = TemplateNameBox.Text;
                yogaControl.ayev.Text = TemplateNameBox.Text;
                TemplateListCombo.SelectedItem = TemplateNameBox.Text;
                LoadTemplateGrid2();
            }


            else
            {
                // Both combos are cleared and then filled with the same rows, so their item lists
                // stay identical.
                TemplateComboBox.Items.Clear();
                StyleCombo.Items.Clear();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    TemplateComboBox.Items.Add(dt.Rows[i][0]);
                    StyleCombo.Items.Add(dt.Rows[i][0]);
                }
                TemplateComboBox.SelectedItem = TemplateNameBox.Text;
                NameTextBox.Text = TemplateNameBox.Text;
                TemplateListCombo.SelectedItem = TemplateNameBox.Text;
                StyleCombo.SelectedItem = TemplateNameBox.Text;
                StyleText.Text = TemplateNameBox.Text;
                // LoadTemplateGrid runs only after both combos and both text boxes have been set
                // to the saved name.
                LoadTemplateGrid();

            }

            acrc = false;
        }

        /// <summary>
        /// Runs the same query as LoadTemplateNames2 but touches only TemplateListCombo and loads
        /// nothing, which makes it suited to refreshing the list after a template set is added or
        /// removed.
        /// </summary>
        private void LoadTemplateList()
        {
            string selectcommand;
            if (packageNumber == 14)
            {
                // As in LoadTemplateNames2, package 14 narrows the list by the research type in
                // FontComboBox, with quotes doubled.
                selectcommand = "select distinct templatename from usertemplate where package=" + packageNumber + " and research_type='" + FontComboBox.SelectedItem.ToString().Replace("'", "''") + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by TemplateName";
            }
            else
            {
                selectcommand = "select distinct templatename from usertemplate where package=" + packageNumber + " and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by templatename";
            }

            DataTable dt = new DataTable();
            dt = DallaRa.DBModule.GetDataTable(selectcommand, "LeoMaster", true);

            acrc = true;


            // Refills only the template list TemplateListCombo, without loading a template.
            TemplateListCombo.Items.Clear();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                TemplateListCombo.Items.Add(dt.Rows[i][0]);

            }
            // If the saved name is not among the refreshed rows, the combo ends with nothing
            // selected.
            TemplateListCombo.SelectedItem = TemplateNameBox.Text;



            acrc = false;
        }


        /// <summary>
        /// Ignored while isUpdating is set, which SyncPackageSelection and RefreshResearchItems use
        /// when they change the selectors themselves. Otherwise a licence gate runs first and may
        /// shut the application down; after it, packageNumber is derived from the selected index
        /// and the matching view is refreshed.
        /// </summary>
        void OnPackageSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating == true)
            {
                return;
            }

            Form1 vf = new Form1();
            int dc = 0;
            // The usage-count gate applies only to the "UsbLocalkeyy" style in "DualMode".
            // PageOffsetX goes up by one on every package change, and dc comes from
            // checkdaysoverplus(1).
            if (GlobalState.SelectedStyleName == "UsbLocalkeyy")
            {
                if (GlobalState.CalculationMode == "DualMode")
                {


                    GlobalState.PageOffsetX = GlobalState.PageOffsetX + 1;
                    dc = vf.checkdaysoverplus(1);
                    // When dc or acos is a multiple of 10 and a connection exists, authentication
                    // is retried. A "sucess" reply resets PageOffsetX to 0 and re-reads dc with
                    // argument 0.
                    if ((dc % 10 == 0) || (acos % 10 == 0))
                    {
                        if (GlobalState.IsInternetConnected())
                        {
                            string resp = vf.GetAuthentication(GlobalState.SelectedStyleName);
                            if (resp == "sucess")
                            {
                                GlobalState.PageOffsetX = 0;
                                dc = vf.checkdaysoverplus(0);
                            }
                        }
                    }
                    // The hard limit is reached when either dc or PageOffsetX reaches acos. With
                    // acos at 100, for example, values from 100 up enter this block, values from
                    // 51 to 99 enter the warning branch below, and 50 or less pass straight on.
                    if ((dc >= acos) || (GlobalState.PageOffsetX >= acos))
                    {

                        bool connectconfirmation_num = true;
                        MessageBoxResult result;
                        // Keeps prompting while the machine is offline and the user presses OK,
                        // pausing 500 ms between checks on the UI thread. Cancel ends the loop.
                        while (connectconfirmation_num == true)
                        {
                            if (GlobalState.IsInternetConnected() == false)
                            {
                                result = MessageBox.Show("Internet Connection is required, Connect & Press OK", "Confirmation", MessageBoxButton.OKCancel);
                                if (result == MessageBoxResult.OK)
                                {
                                    connectconfirmation_num = true;
                                }
                                else if (result == MessageBoxResult.Cancel)
                                {
                                    connectconfirmation_num = false;
                                }
                                System.Threading.Thread.Sleep(500);
                            }
                            else
                            {
                                connectconfirmation_num = false;
                            }
                        }



                        // Still offline after the prompts: acoq is cleared and the application
                        // shuts down.
                        if (GlobalState.IsInternetConnected() == false)
                        {
                            acoq = false;
                            Application.Current.Shutdown();
                            return;
                        }

                        // Online at the limit: a successful authentication sets PageOffsetX to 1,
                        // not 0 as in the periodic check, and refreshes dc. Any other reply shuts
                        // the application down.
                        string resp = vf.GetAuthentication(GlobalState.SelectedStyleName);
                        if (resp == "sucess")
                        {
                            GlobalState.PageOffsetX = 1;
                            dc = vf.checkdaysoverplus(0);
                        }
                        else
                        {
                            acoq = false;
                            Application.Current.Shutdown();
                            return;
                        }

                    }
                    else if ((dc > acos - 50) || (GlobalState.PageOffsetX > acos - 50))
                    {
                        // Near the limit the check happens only when dc is a multiple of 5. It
                        // warns if offline and otherwise tries to re-authenticate, but never shuts
                        // down.
                        if (dc % 5 == 0)
                        {


                            if (GlobalState.IsInternetConnected() == false)
                            {
                                MessageBox.Show("Program needs internet connection & will run for limited horoscopes", "Warning !");
                            }

                            if (GlobalState.IsInternetConnected())
                            {
                                string resp = vf.GetAuthentication(GlobalState.SelectedStyleName);
                                if (resp == "sucess")
                                {
                                    GlobalState.PageOffsetX = 1;
                                    dc = vf.checkdaysoverplus(0);
                                }
                            }
                        }

                    }



                    // A master-key check is chosen by ChartFontName. "Imod" expects the string
                    // "true", and the other branches treat -1 as failure. Every failure clears
                    // acoq and shuts down.
                    if (GlobalState.ChartFontName == "Flas")
                    {
                        if (vf.ReturnMasterKey() == -1)
                        {
                            acoq = false;
                            Application.Current.Shutdown();
                            return;
                        }
                    }
                    else if (GlobalState.ChartFontName == "Imod")
                    {
                        if (vf.ReturnMasterKey("Opt2") != "true")
                        {
                            acoq = false;
                            Application.Current.Shutdown();
                            return;
                        }
                    }
                    else if (GlobalState.ChartFontName == "Hasp")
                    {
                        if (vf.ReturnMasterKey2() == -1)
                        {
                            acoq = false;
                            Application.Current.Shutdown();
                            return;
                        }
                    }
                    else
                    {
                        if (vf.ReturnMasterKey1() == -1)
                        {
                            acoq = false;
                            Application.Current.Shutdown();
                            return;
                        }
                    }
                }
            }
            // For "InternetKeyy", being offline switches the mode to "MixMode". Being online
            // switches it to "DualMode" only when validauthentication succeeds, and "Imod" still
            // needs its master key.
            if (GlobalState.SelectedStyleName == "InternetKeyy")
            {
                if (GlobalState.IsInternetConnected() == false)
                {
                    GlobalState.CalculationMode = "MixMode";
                }

                else
                {
                    Form1 vft = new Form1();
                    if (vft.validauthentication())
                    {
                        GlobalState.CalculationMode = "DualMode";
                    }
                    if (GlobalState.ChartFontName == "Imod")
                    {
                        if (vf.ReturnMasterKey("Opt2") != "true")
                        {
                            acoq = false;
                            Application.Current.Shutdown();
                            return;
                        }
                    }

                }
            }


            showWindow = null;
            // Selector index 13 maps to package packageCodes[14] and opens its tab. Every other index maps
            // to packageCodes at the same position.
            if (PackageComboBox.SelectedIndex == 13)
            {
                // packageNumber and selectedPackageNumber are kept equal. The yoga selector is
                // driven by packageNameList at index 13, not 14.
                packageNumber = packageCodes[14];
                selectedPackageNumber = packageNumber;
                RBStatistics.IsSelected = true;
                if (yogaControl != null)
                {
                    // The yoga selector is touched only when the yoga control exists and already
                    // has items.
                    if (yogaControl.ayer.Items.Count > 0)
                    {
                        yogaControl.ayer.SelectedItem = packageNameList[PackageComboBox.SelectedIndex];
                    }
                }
            }
            else
            {
                // For every other index, SyncPackageSelection aligns both package combos under
                // isUpdating. The grid is reloaded only if templates are already listed.
                packageNumber = packageCodes[PackageComboBox.SelectedIndex];
                selectedPackageNumber = packageNumber;
                SyncPackageSelection();
                if (TemplateComboBox.Items.Count > 0)
                {
                    LoadTemplateGrid();
                }
            }




        }
        /// <summary>
        /// Selects, in both package combos, the first index whose package equals selectedPackageNumber. isUpdating
        /// is raised so these assignments are ignored by their own change handlers.
        /// </summary>
        private void SyncPackageSelection()
        {
            isUpdating = true;
            // Stops at the first matching code. If no entry matches, neither combo changes.
            for (int i = 0; i < packageCodes.Length; i++)
            {
                if (packageCodes[i] == selectedPackageNumber)
                {
                    PackageComboBox.SelectedIndex = i;
                    StyleFilterCombo.SelectedIndex = i;
                    break;
                }

            }
            isUpdating = false;

            // Template names are reloaded only when SelectionSource is 0, after the guard has been
            // lowered.
            if (SelectionSource == 0)
            {
                LoadTemplateNames();
            }
        }
        /// <summary>
        /// Points FontComboBox at the item source of the selector that matches the active package
        /// and copies its selected index. isUpdating keeps OnResearchTypeChanged from reacting to
        /// these assignments.
        /// </summary>
        private void RefreshResearchItems()
        {

            isUpdating = true;
            // ItemsSource is cleared before being reassigned, so the old items are gone before the
            // new source and index are applied.
            FontComboBox.ItemsSource = null;
            if (packageNumber == 14)
            {
                FontComboBox.ItemsSource = researchControl.FirstComboBox.ItemsSource;
                FontComboBox.SelectedIndex = researchControl.FirstComboBox.SelectedIndex;
            }
            else if (packageNumber == 17)
            {
                FontComboBox.ItemsSource = yogaControl.ayer.ItemsSource;
                FontComboBox.SelectedIndex = yogaControl.ayer.SelectedIndex;
            }
            else
            {

                // For other packages FontComboBox shares PackageComboBox's items, so its index
                // maps through packageCodes in OnResearchTypeChanged.
                FontComboBox.ItemsSource = PackageComboBox.ItemsSource;
                FontComboBox.SelectedIndex = PackageComboBox.SelectedIndex;
            }
            isUpdating = false;

        }

        /// <summary>
        /// For packages other than 14 and 17, the research-type selector doubles as the package
        /// selector, so its index is converted through packageCodes before the templates are
        /// reloaded.
        /// </summary>
        void OnResearchTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating == true)
            {
                return;
            }
            if ((packageNumber != 14) && (packageNumber != 17))
            {
                packageNumber = packageCodes[FontComboBox.SelectedIndex];
            }
            LoadTemplatesForSelection(0);

        }

        private void OnNewTemplateClick(object sender, RoutedEventArgs e)
        {

            // The confirmation defaults to its second button (Cancel), so pressing Enter does not
            // discard the current layout.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Do you want to load new template", "New", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (result == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            // acrd is raised before any of the three package branches clears and rebuilds its
            // grid.
            acrd = true;
            // Each package has its own clear, default-build and populate sequence. Every branch
            // blanks TemplateNameBox so the new layout has no saved name.
            if (packageNumber == 14)
            {
                ClearPageGrid();
                TemplateNameBox.Text = "";
                BuildDefaultGrid();
                PopulateSelectors();
                return;
            }
            if (packageNumber == 17)
            {
                ClearGrid();
                TemplateNameBox.Text = "";
                BuildGridDefinitions();
                PopulateSelectors2();
                return;
            }
            
            ClearContent();
            TemplateNameBox.Text = "";
            BuildChartGrid();

            RefreshIndexItems();


        }

        /// <summary>
        /// Children and row and column definitions are removed only when children exist, so
        /// definitions on a grid that has no children are left in place.
        /// </summary>
        void ClearContent()
        {
            if (HostGrid.Children.Count > 0)
            {
                HostGrid.Children.Clear();
                HostGrid.RowDefinitions.Clear();

                HostGrid.ColumnDefinitions.Clear();
            }
        }
        /// <summary>
        /// Matches children whose exact type is FrmShow, so subclasses are not counted, and returns
        /// true on the first one whose gPackageType is 11.
        /// </summary>
        bool HasCalculationForm()
        {
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    if (((FrmShow)(HostGrid.Children[i])).gPackageType == 11)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the licence checks first, returns early when a calculation form is shown or
        /// ReportPageIndex is 3, and otherwise toggles between the editable layout and the print
        /// popup.
        /// </summary>
        void OnOpenClick(object sender, RoutedEventArgs e)
        {

            LicenseChecker am = new LicenseChecker();
            // InstallTicks is cast to int before it is passed in. A sheet count of -1 shuts the
            // application down.
            am.CheckIfFreeAuthentication((int)GlobalState.InstallTicks);

            if (am.CheckSheetCount() == -1)
            {
                Application.Current.Shutdown();
                return;
            }


            Form1 vf = new Form1();
            if (GlobalState.ChartFontName == "Flas")
            {
                if (vf.ReturnMasterKey() == -1)
                {
                    acoq = false;
                    Application.Current.Shutdown();
                    return;
                }
            }
            else if (GlobalState.ChartFontName == "Imod")
            {
                if (vf.ReturnMasterKey("Opt2") != "true")
                {
                    acoq = false;
                    Application.Current.Shutdown();
                    return;
                }
            }
            else if (GlobalState.ChartFontName == "Card")
            {
                // The "Card" option must pass both ReturnMasterKey3 and ValidateCard.
                if (vf.ReturnMasterKey3() == -1)
                {
                    acoq = false;
                    Application.Current.Shutdown();
                    return;
                }
                if (am.ValidateCard() == -1)
                {
                    acoq = false;
                    Application.Current.Shutdown();
                    return;
                }
            }
            else if (GlobalState.ChartFontName == "Hasp")
            {
                if (vf.ReturnMasterKey2() == -1)
                {
                    acoq = false;
                    Application.Current.Shutdown();
                    return;
                }
            }
            else
            {
                if (vf.ReturnMasterKey1() == -1)
                {
                    acoq = false;
                    Application.Current.Shutdown();
                    return;
                }
            }


            // acoq may already be false from an earlier failed check, in which case nothing
            // further happens.
            if (acoq == false)
            {
                return;
            }



            if (HasCalculationForm() || GlobalState.ReportPageIndex == 3)
            {
                return;
            }

            // acrf flips on every click that gets this far. True re-enables HostGrid, closes
            // SetPopup and resets ReportPageIndex to 0; false opens the print popup.
            acrf = !acrf;
            // The set name and group lists are emptied whenever the grid was disabled, before the
            // toggle decides which way to go.
            if (HostGrid.IsEnabled == false)
            {
                GlobalState.SetNames.Clear();
                GlobalState.SetGroups.Clear();
            }

            if (acrf)
            {
                HostGrid.IsEnabled = true;
                SetPopup.IsOpen = false;
                GlobalState.ReportPageIndex = 0;
                return;
            }

            ShowPrintPopup();

        }


        /// <summary>
        /// Rebuilds PreviewGrid with one column and one MoveableLabel per SetEntries item. Each
        /// label gets its own context menu listing every entry, so n entries produce n menus of n
        /// items. Labels can be reordered by dragging or by picking an entry from the menu.
        /// </summary>
        public void RebuildValueGrid()
        {
            // canvasWidth and canvasHeight are recalculated as the window size plus 500 on every
            // rebuild.
            canvasWidth = Convert.ToInt32(this.Width) + 500;
            canvasHeight = Convert.ToInt32(this.Height) + 500;
            PreviewGrid.Children.Clear();
            PreviewGrid.ColumnDefinitions.Clear();


            for (int i = 0; i < GlobalState.SetEntries.Count; i++)
            {
                // A new menu is made for each label so its items can carry that label's name.
                gridContextMenu = new ContextMenu();
                int j = 0;
                while (j < GlobalState.SetEntries.Count)
                {
                    MenuItem mi = new MenuItem();
                    // Every item in menu i is named lbl{i}, the same as label i. The click handler
                    // uses this name to find the label the menu belongs to.
                    mi.Name = "lbl" + i.ToString();
                    mi.Header = GlobalState.SetEntries[j].GetLabel() + " - " + GlobalState.SetEntries[j].GetCaption();
                    mi.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    mi.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02);
                    mi.FontFamily = Fonts.TextFamily25;
                    // Tag holds the set number of the entry the item represents, which becomes the
                    // target set when the item is clicked.
                    mi.Tag = GlobalState.SetEntries[j].GetLabel();
                    mi.PreviewMouseLeftButtonDown += (b, e) =>
                    {
                        try
                        {
                            MenuItem it = (MenuItem)b;
                            // PlacementTarget is the element the menu was opened on, either a
                            // preview label or a button inside a FrmShow.
                            UIElement Controls = ArrayHelpers.FindAncestor<ContextMenu>(it).PlacementTarget;
                            string[] st = null;
                            int mxi = 0;


                            int value = Convert.ToInt32(((MenuItem)b).Tag);
                            // Inside a FrmShow the target must be a Button. "btnSet" passes 1 and
                            // any other name passes 2 to CalculationOnSetChange, and no swap
                            // happens here.
                            if (ArrayHelpers.FindAncestor<FrmShow>(Controls) != null)
                            {
                                string na = ((Button)Controls).Name;
                                if (na == "btnSet")
                                {
                                    mxi = 1;
                                }
                                else
                                {
                                    mxi = 2;
                                }
                                ArrayHelpers.FindAncestor<FrmShow>(Controls).CalculationOnSetChange(value, mxi);

                            }
                            else
                            {
                                // From a preview label, the text before the first '-' is the
                                // label's current set number; content "3 - ..." gives 3, since
                                // Convert.ToInt32 ignores the surrounding spaces.
                                Label l = (Label)LogicalTreeHelper.FindLogicalNode(PreviewGrid, it.Name);
                                string s = l.Content.ToString();
                                char[] sp ={ '-' };
                                st = s.Split(sp);
                                mxi = Convert.ToInt32(st[0]);

                                if (value == mxi)
                                {
                                    return;
                                }
                                // The swap comes first, then the rebuild that replaces this menu,
                                // then the package-specific chart and page refresh, and finally
                                // the print forms.
                                SwapSets(mxi, value);
                                RebuildValueGrid();
                                if (packageNumber == 14)
                                {
                                    ApplyChartSettings();
                                    UpdatePageStates();
                                }
                                else if (packageNumber == 17)
                                {
                                    ApplySettingsToCharts();
                                    UpdateTabFlags();
                                }
                                else
                                {
                                    RefreshChartSettings();
                                    ResetPageFlags();
                                }
                                RefreshPrintForms(0);

                            }


                        }
                        catch (Exception ex)
                        {
                            // Any failure in the handler, such as a cast or parse error, is shown
                            // in a message box rather than propagated.
                            MessageBox.Show(ex.Message);
                        }

                    };



                    gridContextMenu.Items.Add(mi);
                    j++;
                }


                // Columns are added in the same order as entries, so label i sits in column i.
                PreviewGrid.ColumnDefinitions.Add(new ColumnDefinition());
                MoveableLabel label_name = new MoveableLabel();
                label_name.Name = "lbl" + i.ToString();
                label_name.Content = "";
                label_name.FontSize = 15;
                label_name.Margin = new Thickness(20, 0, 0, 0);
                label_name.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                label_name.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02);
                label_name.FontFamily = Fonts.TextFamily25;
                // Content takes the form "label - caption". The handlers recover the set number by
                // splitting this text on '-'.
                label_name.Content = label_name.Content + GlobalState.SetEntries[i].GetLabel() + " - " + GlobalState.SetEntries[i].GetCaption();
                label_name.MouseEnter += OnLabelMouseEnter;
                label_name.MouseLeave += (b, e) =>
                {
                    ((Label)b).Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    ((Label)b).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02);
                };
                label_name.MouseDoubleClick += OnLabelDoubleClick;

                // Pressing a label starts a drag. It records the label in infoLabel and captures
                // the x position of every MoveableLabel relative to MainLayoutGrid in acrh, in
                // child order.
                label_name.MouseLeftButtonDown += (b, e) =>
                {
                    try
                    {
                        string nme = ((Label)b).Name;
                        infoLabel = (Label)LogicalTreeHelper.FindLogicalNode(PreviewGrid, nme);
                        Grid.GetColumn(infoLabel);

                        // acrh has one slot per entry, which matches the label count because this
                        // method adds only MoveableLabels to PreviewGrid.
                        acrh = new double[GlobalState.SetEntries.Count];
                        int count = 0;
                        foreach (UIElement el in PreviewGrid.Children)
                        {

                            if (el.GetType() == typeof(MoveableLabel))
                            {
                                acrh[count] = el.TranslatePoint(new Point(), MainLayoutGrid).X;
                                count++;
                            }


                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                };
                // While the button is held, the target position is recomputed from the dragged
                // label's current x and the label at that position is highlighted.
                label_name.MouseMove += (b, e) =>
                {

                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        // infoLabel is null when no press was recorded or after a drop has completed,
                        // so mouse movement without an active drag does nothing.
                        if (infoLabel == null)
                        {
                            return;
                        }
                        Point point = infoLabel.TranslatePoint(new Point(), MainLayoutGrid);
                        double currrentpoint = point.X;
                        double boundarypoint = 0;
                        int identifier = 0;
                        // Finds the first captured x greater than the current x. identifier
                        // becomes that index plus 1, or the entry count if none is greater.
                        for (int k = 0; k < acrh.Length; k++)
                        {
                            if (currrentpoint < acrh[k])
                            {
                                identifier = k + 1;
                                boundarypoint = acrh[k];
                                break;
                            }
                            else
                            {
                                identifier = k + 1;
                                boundarypoint = acrh[k];

                            }

                        }
                        // With captures [20,120,220]: x 150 gives identifier 3 and boundary 220,
                        // and since 150 < 220 it drops to 2. x 250 keeps 3. x 50 gives 2, reduced
                        // to 1. x 10 gives 1, then 0, clamped back to 1.
                        if (identifier >= GlobalState.SetEntries.Count)
                        {
                            if (currrentpoint < boundarypoint)
                            {
                                identifier--;
                            }
                        }
                        else
                        {
                            identifier--;
                        }
                        if (identifier == 0)
                        {
                            identifier = 1;
                        }
                        // Only the label in column identifier-1 is highlighted; every other label
                        // except the dragged one is reset to the normal colours.
                        foreach (UIElement el in PreviewGrid.Children)
                        {

                            if (el.GetType() == typeof(MoveableLabel) && infoLabel != el)
                            {

                                if (Grid.GetColumn(el) == identifier - 1 && e.LeftButton == MouseButtonState.Pressed)
                                {
                                    ((MoveableLabel)el).Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                                    ((MoveableLabel)el).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                                }
                                else
                                {
                                    ((MoveableLabel)el).Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                                    ((MoveableLabel)el).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02);
                                }
                            }


                        }

                    }

                };

                // The drop itself is handled in OnLabelMouseUp, which reuses the same position
                // calculation.
                label_name.MouseLeftButtonUp += new MouseButtonEventHandler(OnLabelMouseUp);
                label_name.ToolTip = "Right click to change value.";
                Grid.SetColumn(label_name, i);
                // Each label gets the menu built for its own index, whose items are named after
                // this label.
                label_name.ContextMenu = gridContextMenu;
                PreviewGrid.Children.Add(label_name);



            }


        }







        /// <summary>
        /// Applies the same highlight colours that the drag uses for its target label.
        /// </summary>
        void OnLabelMouseEnter(object sender, MouseEventArgs e)
        {
            ((Label)sender).Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ((Label)sender).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
        }


        /// <summary>
        /// Double-clicking a label makes its set the active one. Package 14 uses ReassignSetNumbers
        /// and every other package uses ReplaceSetNumber, and the print forms are updated as well.
        /// </summary>
        void OnLabelDoubleClick(object sender, MouseButtonEventArgs e)
        {
            byte value = 0;
            string nme = ((Label)sender).Name;
            string[] st = null;
            var control = (Label)LogicalTreeHelper.FindLogicalNode(PreviewGrid, nme);
            Grid.GetColumn(control);
            string s = control.Content.ToString();
            char[] sp ={ '-' };
            st = s.Split(sp);
            // The set number is parsed as a byte, so a number above 255 throws an
            // OverflowException.
            value = Convert.ToByte(st[0]);
            if (packageNumber == 14)
            {
                ReassignSetNumbers(GlobalState.ActiveSetNo, value, 1);
            }
            else
            {
                ReplaceSetNumber(GlobalState.ActiveSetNo, value, 1);
            }
            ReplaceSetNumberInPrint(GlobalState.ActiveSetNo, value, 1);

            // ActiveSetNo is updated only after the three calls, so each of them receives both the
            // old and the new set number.
            GlobalState.ActiveSetNo = value;
        }


        /// <summary>
        /// Records the pressed label as infoLabel and marks it DarkGoldenrod. Errors are shown in a
        /// message box.
        /// </summary>
        public void OnLabelSelect(object sender, MouseButtonEventArgs e)
        {
            try
            {
                string nme = ((Label)sender).Name;
                infoLabel = (Label)LogicalTreeHelper.FindLogicalNode(PreviewGrid, nme);
                Grid.GetColumn(infoLabel);
                infoLabel.Background = System.Windows.Media.Brushes.DarkGoldenrod;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }


        }

        /// <summary>
        /// Completes a drag started in the label's MouseLeftButtonDown. It computes the drop
        /// position the same way as the mouse-move handler and swaps the dragged set with the set
        /// at that position, or simply rebuilds if the label was dropped on its own place.
        /// </summary>
        public void OnLabelMouseUp(object sender, MouseButtonEventArgs e)
        {

            try
            {
                // infoLabel must have been set by a press. If it is null, the resulting exception
                // is caught and shown.
                var pnt = infoLabel.TranslatePoint(new Point(), MainLayoutGrid);

                double x = pnt.X;
                double q = 0;
                int identifier = 0;
                int i;
                for (i = 0; i < acrh.Length; i++)
                {
                    if (x < acrh[i])
                    {
                        identifier = i + 1;
                        q = acrh[i];
                        break;
                    }
                    else
                    {
                        identifier = i + 1;
                        q = acrh[i];

                    }

                }
                // Clearing the local Background removes the highlight applied to the dragged
                // label.
                infoLabel.Background = null;
                string[] st = null;
                string oldname = ((Label)sender).Name;
                if (identifier >= GlobalState.SetEntries.Count)
                {
                    if (x < q)
                    {
                        identifier--;
                    }
                }
                else
                {
                    identifier--;
                }

                if (identifier == 0)
                {
                    identifier = 1;
                }

                // value is the dragged label's own set number. Because labels are laid out in set
                // order, the 1-based target position equals the target set number.
                string s = infoLabel.Content.ToString();
                char[] sp ={ '-' };
                st = s.Split(sp);
                var value = Convert.ToInt32(st[0]);
                // A drop on the label's own position only rebuilds the grid, which restores the
                // layout.
                if (value == identifier)
                {
                    RebuildValueGrid();
                    infoLabel = null;
                    return;
                }
                // The swap comes first, then the rebuild, then the package-specific set
                // renumbering and page-flag reset, the print-form refresh and
                // ShowPrintingOptions(1).
                SwapSets(value, identifier);
                RebuildValueGrid();
                if (packageNumber == 14)
                {
                    ApplySetChange((byte)value, (byte)identifier);
                    UpdatePageStates();
                }
                else if (packageNumber == 17)
                {
                    ApplySetNoToForms((byte)value, (byte)identifier);
                    UpdateTabFlags();
                }
                else
                {
                    ResetSetNumbers((byte)value, (byte)identifier);
                    ResetPageFlags();
                }
                RefreshPrintForms(0);
                ShowPrintingOptions(1);
                // Clearing infoLabel ends the drag, so later mouse moves stop highlighting.
                infoLabel = null;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);

            }

        }
        /// <summary>
        /// Copies each set's input variables into a new SetObjects table keyed by set number, then
        /// rebuilds SetEntries from the comma-separated SetDetails strings.
        /// </summary>
        public void RebuildMemberList()
        {
            CityDB.Country cobj = new CityDB.Country(15026574);
            DallaRa.SetClass tmpobj = new DallaRa.SetClass();

            GlobalState.SetObjects = new Hashtable();
            GlobalState.SetObjects.Clear();
            // Only keys 1 through SetCharts.Count are visited and missing keys are skipped, so a
            // key above Count would never be copied.
            for (int i = 1; i <= GlobalState.SetCharts.Count; i++)
            {
                if (GlobalState.SetCharts.ContainsKey(i))
                {
                    // SelectSet(i) is called before CopyInputVars reads GlobalState.CurrentSet, so
                    // each copy is taken from set i.
                    GlobalState.SelectSet(i);
                    tmpobj = null;
                    tmpobj = new DallaRa.SetClass();
                    tmpobj.CopyInputVars(ref GlobalState.CurrentSet);
                    GlobalState.SetObjects.Add(i, tmpobj);
                }




            }
            GlobalState.SetEntries.Clear();

            // SetDetails must hold every key from 1 to Count. A missing key yields null, and the
            // ToString call then throws.
            for (int i = 0; i < GlobalState.SetDetails.Count; i++)
            {
                var details = GlobalState.SetDetails[(object)(i + 1)].ToString();
                string gender;
                string[] st;
                char[] sp ={ ',' };
                st = details.Split(sp);
                gender = "M";
                // Field 1 equal to 1 gives "F" and any other integer gives "M". The string needs
                // at least eight fields, because field 7 is read as the country code.
                if (Convert.ToInt32(st[1]) == 1)
                {
                    gender = "F";
                }

                LabelPair item = new LabelPair();
                // An entry's label is its 1-based position, which the preview labels parse back as
                // the set number.
                item.SetLabel(Convert.ToInt32(i + 1).ToString());
                // The caption is field 0, the gender letter, fields 2 to 4, and the country
                // returned for field 7, joined with commas.
                item.SetCaption(st[0] + "," + gender + "," + (st[2] + "," + st[3] + "," + st[4] + ",") + (cobj.GetCountryOnCountryCode(st[7])));
                GlobalState.SetEntries.Add(item);

            }



        }

        /// <summary>
        /// Replaces the setdetails table with the current sets. It deletes every row, then inserts
        /// one row per set number from 1 to Count, with its details and its buffer, or "" when the
        /// set has no buffer.
        /// </summary>
        private void SaveSetDetails()
        {

            string delete_query = "delete from setdetails";
            DallaRa.DBModule.GetExecuteNonQuery(delete_query, "LeoMaster", true);
            string[] param = new string[3];
            object[] paramvalue = new object[3];
            string str;
            for (int j = 0; j < param.Length; j++)
            {
                // Parameter names @p1, @p2 and @p3 match the placeholders of the insert below.
                param[j] = "@p" + (j + 1);
            }
            for (int i = 0; i < GlobalState.SetDetails.Count; i++)
            {
                string setdetails = GlobalState.SetDetails[(object)(i + 1)].ToString();
                if (GlobalState.SetBuffers.ContainsKey(i + 1))
                {
                    str = GlobalState.SetBuffers[(object)(i + 1)].ToString();
                }
                else
                {
                    str = "";
                }
                // The insert text reuses the delete_query variable. Values are passed as
                // parameters, not concatenated.
                delete_query = "insert into setdetails (setno,setdetails,SetBuffer) values(@p1,@p2,@p3)";
                paramvalue[0] = i + 1;
                paramvalue[1] = setdetails;

                paramvalue[2] = str;

                DallaRa.DBModule.GetExecuteNonQuery(delete_query, param, paramvalue, "LeoMaster", true);
            }
        }






        /// <summary>
        /// Exchanges the contents of two set numbers across SetCharts, SetDetails and SetBuffers.
        /// It then always rebuilds the member list, even when nothing was swapped.
        /// </summary>
        private void SwapSets(int Previousvalue, int Currentvalue)
        {
            DallaRa.SetClass orgfile1 = new DallaRa.SetClass();
            string value1, value2;
            string sno1 = "";
            string sno2 = "";
            // Nothing is exchanged when the two numbers are equal, when Currentvalue has no
            // details, or when both detail strings are identical.
            if ((Currentvalue != Previousvalue))
            {




                if (GlobalState.SetDetails.ContainsKey(Currentvalue))
                {
                    value1 = GlobalState.SetDetails[(object)Previousvalue].ToString();
                    value2 = GlobalState.SetDetails[(object)Currentvalue].ToString();
                    if (value1 != value2)
                    {
                        // orgfile1 keeps a copy of the previous set's astro options, calculations
                        // and input variables. The chart objects stay under their keys and only
                        // their contents are exchanged through this temporary copy.
                        DallaRa.SetClass orgfile = (DallaRa.SetClass)GlobalState.SetCharts[(object)Previousvalue];
                        orgfile1.CopyAstroOptions(ref orgfile);
                        orgfile1.CopyCalculations(ref orgfile);
                        orgfile1.CopyInputVars(ref orgfile);
                        orgfile = null;
                        // The current set's data is copied into the previous set's object before
                        // the saved copy is written into the current set's object. The reverse
                        // order would lose the previous set's data.
                        orgfile = (DallaRa.SetClass)GlobalState.SetCharts[(object)Currentvalue];
                        ((DallaRa.SetClass)GlobalState.SetCharts[(object)Previousvalue]).CopyAstroOptions(ref orgfile);
                        ((DallaRa.SetClass)GlobalState.SetCharts[(object)Previousvalue]).CopyCalculations(ref orgfile);
                        ((DallaRa.SetClass)GlobalState.SetCharts[(object)Previousvalue]).CopyInputVars(ref orgfile);
                        GlobalState.SetDetails[(object)Previousvalue] = value2;
                        orgfile = null;
                        ((DallaRa.SetClass)GlobalState.SetCharts[(object)Currentvalue]).CopyAstroOptions(ref orgfile1);
                        ((DallaRa.SetClass)GlobalState.SetCharts[(object)Currentvalue]).CopyCalculations(ref orgfile1);
                        ((DallaRa.SetClass)GlobalState.SetCharts[(object)Currentvalue]).CopyInputVars(ref orgfile1);
                        GlobalState.SetDetails[(object)Currentvalue] = value1;
                        // A missing buffer is read as "". After the swap both keys exist in
                        // SetBuffers.
                        sno1 = GlobalState.SetBuffers.ContainsKey(Previousvalue) ? GlobalState.SetBuffers[(object)Previousvalue].ToString() : "";
                        sno2 = GlobalState.SetBuffers.ContainsKey(Currentvalue) ? GlobalState.SetBuffers[(object)Currentvalue].ToString() : "";
                        GlobalState.SetBuffers[(object)Currentvalue] = sno1;
                        GlobalState.SetBuffers[(object)Previousvalue] = sno2;

                    }




                }

            }
            // SetEntries and SetObjects are rebuilt here so the labels and member snapshots follow
            // the new order.
            RebuildMemberList();
        }



    }
}
