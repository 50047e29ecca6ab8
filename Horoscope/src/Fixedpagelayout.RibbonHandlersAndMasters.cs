/*
 * Event handlers for the Fixedpagelayout window's ribbon. They react to style, template and
 * language selections, edit saved page templates in the UserTemplate table, resize the layout
 * grid, swap master-data panels into contentGrid, check for a newer version, and edit text tables
 * chosen through masterControl. Two flags, isUpdating and isSyncingSelection, are raised around
 * programmatic combo changes so that the matching selection handlers return early instead of
 * running again. Each renamed or deleted template row is also copied as a history row into
 * UserTemplate in the LeoUser database. Package-specific work branches on packageNumber, with 14
 * and 17 using their own grids and loaders, and licence or connectivity failures end the program
 * through CloseApplication.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using Serialization = System.Windows.Xps.Serialization;
using System.IO.Packaging;
using System.Windows.Documents;
using System.Windows.Documents.Serialization;
using System.Printing;
using System.Diagnostics;

using System.Xml;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Xps;
using System.Management;
using System.Data;
using System.Threading;
using Microsoft.Win32;
using Microsoft.Windows.Controls.Ribbon;
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.AcroForms;

using DallaRa;
using Newtonsoft.Json;

using System.Data.SQLite;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window, IComponentConnector
    {

        /// <summary>
        /// Escapes a value for a single-quoted SQL literal by doubling each apostrophe, so it's
        /// becomes it''s; the caller still adds the surrounding quotes. A null value converts to an
        /// empty string.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Escapes an identifier for use inside square brackets by doubling each closing bracket,
        /// so a]b becomes a]]b; null becomes an empty name. Callers add the outer brackets
        /// themselves.
        /// </summary>
        private static string SqlName(string name)
        {
            return (name ?? "").Replace("]", "]]");
        }

        /// <summary>
        /// Ends the whole application and clears promptOnClose before calling Shutdown. Each
        /// licence or connectivity failure in this file leaves through here, and every caller
        /// returns right after the call.
        /// </summary>
        private void CloseApplication()
        {
            promptOnClose = false;
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Skipped while isUpdating marks a programmatic change. The filter's index picks a code
        /// from packageCodes, which becomes both packageNumber and selectedPackageNumber, so the
        /// two lists must stay in the same order; activeTemplate is cleared before the switch.
        /// </summary>
        private void OnStyleFilterChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
                return;
            activeTemplate = null;
            packageNumber = packageCodes[StyleFilterCombo.SelectedIndex];
            selectedPackageNumber = packageNumber;
            SyncPackageSelection();
            // The grid is reloaded only when there are templates to choose from; with an empty
            // template list the old grid stays as it was.
            if (TemplateComboBox.Items.Count > 0)
                LoadTemplateGrid();
        }

        /// <summary>
        /// Copies the chosen style name into the five name fields and reloads the grid for it.
        /// </summary>
        private void OnStyleChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isSyncingSelection)
                return;
            // isSyncingSelection is raised around the copies so that text set on TemplateComboBox
            // and TemplateListCombo does not re-enter OnTemplateComboChanged or this handler.
            isSyncingSelection = true;
            NameTextBox.Text = StyleCombo.SelectedItem.ToString();
            StyleText.Text = StyleCombo.SelectedItem.ToString();
            TemplateNameBox.Text = StyleCombo.SelectedItem.ToString();
            TemplateListCombo.Text = StyleCombo.SelectedItem.ToString();
            TemplateComboBox.Text = StyleCombo.SelectedItem.ToString();
            LoadTemplateGrid();
            isSyncingSelection = false;
        }

        /// <summary>
        /// Runs licence checks before a picked template is shown. For a USB local key in DualMode
        /// it counts uses, syncs the licence online on schedule and verifies the attached key type;
        /// for an internet key it needs a connection or a valid option. Any failed check shuts the
        /// program down before the template loads.
        /// </summary>
        private void OnTemplateComboChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isSyncingSelection)
                return;
            Form1 keyForm = new Form1();
            // usage holds the count returned by UpdateUsageCount, and GlobalState.PageOffsetX is a
            // second counter; either one reaching usageLimit forces an online sync.
            int usage = 0;
            if (GlobalState.SelectedStyleName == "UsbLocalkeyy")
            {
                if (GlobalState.CalculationMode == "DualMode")
                {
                    GlobalState.PageOffsetX++;
                    usage = keyForm.UpdateUsageCount(1);
                    // An online sync is tried every tenth use. When usageLimit itself is a
                    // multiple of ten, the second test always holds, so a sync is attempted on
                    // every selection while connected. A "sucess" result from SyncOnlineLicense
                    // zeroes both counters.
                    if (usage % 10 == 0 || usageLimit % 10 == 0)
                    {
                        if (GlobalState.IsInternetConnected())
                        {
                            if (keyForm.SyncOnlineLicense(GlobalState.SelectedStyleName) == "sucess")
                            {
                                GlobalState.PageOffsetX = 0;
                                usage = keyForm.UpdateUsageCount(0);
                            }
                        }
                    }
                    // The limit has been reached and the user must connect. For example, with
                    // usageLimit 500 a usage or PageOffsetX of 500 lands here, while values from
                    // 451 to 499 fall into the warning branch below.
                    if (usage >= usageLimit || GlobalState.PageOffsetX >= usageLimit)
                    {
                        bool waiting = true;
                        // Loops while offline for as long as the user keeps pressing OK,
                        // rechecking every half second; the sleep blocks the UI thread. Cancel
                        // ends the loop, and so does a connection found on any pass.
                        while (waiting)
                        {
                            if (!GlobalState.IsInternetConnected())
                            {
                                MessageBoxResult answer = MessageBox.Show("Internet Connection is required, Connect & Press OK", "Confirmation", MessageBoxButton.OKCancel);
                                if (answer == MessageBoxResult.OK)
                                    waiting = true;
                                else if (answer == MessageBoxResult.Cancel)
                                    waiting = false;
                                Thread.Sleep(500);
                            }
                            else
                            {
                                waiting = false;
                            }
                        }
                        // Still being offline after the loop means the user cancelled, so the
                        // program closes.
                        if (!GlobalState.IsInternetConnected())
                        {
                            CloseApplication();
                            return;
                        }
                        // Here a successful sync sets PageOffsetX to 1 rather than 0 and resets
                        // the usage count; a failed sync closes the program.
                        if (keyForm.SyncOnlineLicense(GlobalState.SelectedStyleName) == "sucess")
                        {
                            GlobalState.PageOffsetX = 1;
                            usage = keyForm.UpdateUsageCount(0);
                        }
                        else
                        {
                            CloseApplication();
                            return;
                        }
                    }
                    else if (usage > usageLimit - 50 || GlobalState.PageOffsetX > usageLimit - 50)
                    {
                        if (usage % 5 == 0)
                        {
                            if (!GlobalState.IsInternetConnected())
                                MessageBox.Show("Program needs internet connection & will run for limited horoscopes", "Warning !");
                            if (GlobalState.IsInternetConnected())
                            {
                                if (keyForm.SyncOnlineLicense(GlobalState.SelectedStyleName) == "sucess")
                                {
                                    GlobalState.PageOffsetX = 1;
                                    usage = keyForm.UpdateUsageCount(0);
                                }
                            }
                        }
                    }
                    // ChartFontName picks the key check. "Flas", "Imod" and "Hasp" each have their
                    // own, and any other value falls back to CheckUsbKey. A result of -1, or an
                    // Opt2 option that is not "true", closes the program.
                    if (GlobalState.ChartFontName == "Flas")
                    {
                        if (keyForm.CheckFlashKey() == -1)
                        {
                            CloseApplication();
                            return;
                        }
                    }
                    else if (GlobalState.ChartFontName == "Imod")
                    {
                        if (keyForm.GetKeyOption("Opt2") != "true")
                        {
                            CloseApplication();
                            return;
                        }
                    }
                    else if (GlobalState.ChartFontName == "Hasp")
                    {
                        if (keyForm.CheckHaspKey() == -1)
                        {
                            CloseApplication();
                            return;
                        }
                    }
                    else if (keyForm.CheckUsbKey() == -1)
                    {
                        CloseApplication();
                        return;
                    }
                }
            }
            // For an internet key, being offline switches CalculationMode to "MixMode" instead of
            // closing. When online, an "Imod" key still needs Opt2 set to "true".
            if (GlobalState.SelectedStyleName == "InternetKeyy")
            {
                if (!GlobalState.IsInternetConnected())
                {
                    GlobalState.CalculationMode = "MixMode";
                }
                else if (GlobalState.ChartFontName == "Imod" && keyForm.GetKeyOption("Opt2") != "true")
                {
                    CloseApplication();
                    return;
                }
            }
            // isSyncingSelection is raised so that the Text assignments do not re-enter this
            // handler or OnStyleChanged. StyleText takes the style combo's item, while the other
            // three fields take the template's name.
            isSyncingSelection = true;
            NameTextBox.Text = TemplateComboBox.SelectedItem.ToString();
            StyleText.Text = StyleCombo.SelectedItem.ToString();
            TemplateNameBox.Text = TemplateComboBox.SelectedItem.ToString();
            TemplateListCombo.Text = TemplateComboBox.SelectedItem.ToString();
            LoadTemplateGrid();
            isSyncingSelection = false;
        }

        /// <summary>
        /// Switches the chart language. The combo's index picks a code from
        /// GlobalState.InstalledLanguageCodes, so the combo's items must stay in the same order as
        /// that list.
        /// </summary>
        private void OnChartLanguageChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
                return;
            LanguageCode = GlobalState.InstalledLanguageCodes[ChartLanguageComboBox.SelectedIndex];
            languageIndex = ChartLanguageComboBox.SelectedIndex;
            ApplyLanguage(LanguageCode);
            // Pages and print forms are refreshed only after the language is applied.
            // SelectionSource is 1 only while LoadLayoutState runs and goes back to 0 at the end.
            ResetPageFlags();
            RefreshPrintForms(0);
            ShowPrintingOptions(1);
            SelectionSource = 1;
            LoadLayoutState();
            // The other two language combos are set to the same index under isUpdating, so
            // handlers that check the flag, such as OnTemplateLanguageChanged, return early
            // instead of repeating this chain.
            isUpdating = true;
            TemplateLanguageComboBox.SelectedIndex = languageIndex;
            layoutComboBox.SelectedIndex = languageIndex;
            isUpdating = false;
            SelectionSource = 0;
        }

        /// <summary>
        /// The gallery is filled lazily on the first mouse press; once it has items, later presses
        /// do nothing.
        /// </summary>
        private void OnStartYearGalleryMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (StartYearCategory.Items.Count == 0)
                PopulateFirstYearGallery();
        }

        private void OnYearGalleryMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (YearGallery.Items.Count == 0)
                FillYearGallery();
        }

        /// <summary>
        /// Flips the clock on or off. The button label comes from the "TimeToolStr" resource split
        /// by ExpandTemplateSegments: segment 1 is shown while the timer runs and segment 0 while
        /// it is stopped.
        /// </summary>
        private void ToggleClock(object sender, RoutedEventArgs e)
        {
            isClockRunning = !isClockRunning;
            if (isClockRunning)
            {
                ClockButton.Label = GlobalState.ExpandTemplateSegments(resourceManager.GetString("TimeToolStr"), ref resourceManager)[1];
                refreshTimer.Start();
                return;
            }
            ClockButton.Label = GlobalState.ExpandTemplateSegments(resourceManager.GetString("TimeToolStr"), ref resourceManager)[0];
            refreshTimer.Stop();
        }

        /// <summary>
        /// DateOffsetUnit and the slot colours take the same code, 4 here and 6 in
        /// SelectSecondUnit.
        /// </summary>
        private void SelectHourUnit(object sender, RoutedEventArgs e)
        {
            DateOffsetUnit = 4;
            ApplySlotColors(4);
        }

        private void SelectSecondUnit(object sender, RoutedEventArgs e)
        {
            DateOffsetUnit = 6;
            ApplySlotColors(6);
        }

        /// <summary>
        /// Adds the selected offset to the date. An internet key with no connection closes the
        /// program before anything changes.
        /// </summary>
        private void OnAddOffsetClick(object sender, RoutedEventArgs e)
        {
            if (GlobalState.SelectedStyleName == "InternetKeyy" && !GlobalState.IsInternetConnected())
            {
                CloseApplication();
                return;
            }
            // Add sets DateOffsetSign to 0 and subtract sets it to 1. The pressed button takes the
            // selected theme colours and the other takes the normal ones, so only one looks
            // active.
            DateOffsetSign = 0;
            SubtractOffsetButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.NormalForeground);
            SubtractOffsetButton.Background = new SolidColorBrush(GlobalState.ThemeColors.NormalBackground);
            AddOffsetButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.SelectedForeground);
            AddOffsetButton.Background = new SolidColorBrush(GlobalState.ThemeColors.SelectedBackground);
            // The wait cursor overrides the pointer across the application while ApplyDateOffset
            // runs, and setting it back to null restores normal cursors.
            Mouse.OverrideCursor = Cursors.Wait;
            ApplyDateOffset();
            Mouse.OverrideCursor = null;
        }

        private void OnSubtractOffsetClick(object sender, RoutedEventArgs e)
        {
            if (GlobalState.SelectedStyleName == "InternetKeyy" && !GlobalState.IsInternetConnected())
            {
                CloseApplication();
                return;
            }
            DateOffsetSign = 1;
            AddOffsetButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.NormalForeground);
            AddOffsetButton.Background = new SolidColorBrush(GlobalState.ThemeColors.NormalBackground);
            SubtractOffsetButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.SelectedForeground);
            SubtractOffsetButton.Background = new SolidColorBrush(GlobalState.ThemeColors.SelectedBackground);
            Mouse.OverrideCursor = Cursors.Wait;
            ApplyDateOffset();
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Re-reads the astrology options from the database into GlobalState first, so that
        /// loading, flag resetting and applying all work on the freshly read values.
        /// </summary>
        private void ReloadOptions(object sender, RoutedEventArgs e)
        {
            GlobalState.LoadAstroOptionsFromDatabase();
            LoadOptionsState();
            ResetPlanetCalcFlags();
            ApplyChartOptions();
        }

        /// <summary>
        /// Builds the modify stamp as year/month/day without zero padding, then a space and
        /// TmType's full time string. Month 3, day 5 gives ".../3/5 " before the time.
        /// </summary>
        private static string CurrentModifyDate()
        {
            DtType date = new DtType();
            TmType time = new TmType();
            date.Day = DateTime.Now.Day;
            date.Month = DateTime.Now.Month;
            date.Year = DateTime.Now.Year;
            time.Hour = DateTime.Now.Hour;
            time.Minute = DateTime.Now.Minute;
            time.Second = DateTime.Now.Second;
            return date.Year + "/" + date.Month + "/" + date.Day + " " + time.TimeToStrFull();
        }

        /// <summary>
        /// Writes one history row into UserTemplate in the LeoUser database, copying every column
        /// of a template row. Numeric columns are concatenated as they are, and text columns go
        /// through SqlText inside quotes. templateName is written instead of the row's own name,
        /// and recordType and newName fill the history columns.
        /// </summary>
        private static void BackupTemplateRow(DataRow row, object templateName, string modifyDate, string recordType, string newName)
        {
            string query = "insert into UserTemplate(screenheight,screenwidth,package,templatename,row,rowheight,column,columnwidth,rowspan,columnspan,setno,packageno,languagecode,optmain,optsub,optsubsub,extraoptions,Pagedesign,DisplayFlag,ModifyDate,Research_Type,RecordType,NewName) values("
                + row["screenheight"] + "," + row["screenwidth"] + "," + row["package"] + ",'" + SqlText(templateName) + "',"
                + row["row"] + "," + row["rowheight"] + "," + row["column"] + "," + row["columnwidth"] + ","
                + row["rowspan"] + "," + row["columnspan"] + ",'" + SqlText(row["setno"]) + "',"
                + row["packageno"] + "," + row["languagecode"] + "," + row["optmain"] + "," + row["optsub"] + "," + row["optsubsub"] + ",'"
                + SqlText(row["extraoptions"]) + "','" + SqlText(row["PageDesign"]) + "'," + row["DisplayFlag"] + ",'"
                + SqlText(modifyDate) + "','" + SqlText(row["Research_Type"]) + "','" + SqlText(recordType) + "','" + SqlText(newName) + "')";
            DBModule.GetExecuteNonQuery(query, "LeoUser", true, "LeoStar");
        }

        /// <summary>
        /// Renames the template selected in TemplateListCombo to the text in TemplateNameBox,
        /// within the current package.
        /// </summary>
        private void OnRenameTemplateClick(object sender, RoutedEventArgs e)
        {
            string recordType = "Ren";
            string modifyDate = CurrentModifyDate();
            string oldName = TemplateListCombo.SelectedItem.ToString();
            if (MessageBox.Show("Do you want to Rename this Template?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;
            string newName = TemplateNameBox.Text;
            // The rename is refused when any template in this package already matches the new
            // name. The check runs before the update, so no row changes on refusal.
            string countQuery = "Select count(*) from UserTemplate where templatename like '" + SqlText(newName) + "' and Package=" + packageNumber;
            if (Convert.ToInt32(DBModule.GetExecuteScalar(countQuery, "LeoMaster", true)) != 0)
            {
                MessageBox.Show("Name Already exists. Please select a new name.", "Exists", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // The update renames every row of the template in this package. Those rows are then
            // read back by their new name and logged with the old name, record type "Ren" and the
            // new name.
            DBModule.GetExecuteNonQuery("Update UserTemplate set templatename=@p1, modifydate=@p2 where templatename = @p3 and package=@p4",
                new string[] { "@p1", "@p2", "@p3", "@p4" }, new object[] { newName, modifyDate, oldName, packageNumber }, "LeoMaster", true);
            DataTable templateRows = DBModule.GetDataTable("Select * from [UserTemplate]  where templatename = '" + SqlText(newName) + "' and package=" + packageNumber, "LeoMaster", true);
            for (int i = 0; i < templateRows.Rows.Count; i++)
                BackupTemplateRow(templateRows.Rows[i], oldName, modifyDate, recordType, newName);

            // The template lists are reloaded through the current package's loader, since packages
            // 14 and 17 each have their own.
            if (packageNumber == 14)
                LoadTemplates();
            else if (packageNumber == 17)
                LoadTemplateNames3();
            else
                LoadTemplateNames();

            // TemplateListCombo is refilled with distinct names whose DisplayFlag is at or above
            // GlobalState.MinDisplayFlag. isSyncingSelection is raised so that clearing and adding
            // items is ignored by the guarded handlers.
            string namesQuery = "select distinct templatename from usertemplate where package=" + packageNumber + "  and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by templatename";
            DataTable names = DBModule.GetDataTable(namesQuery, "LeoMaster", true);
            isSyncingSelection = true;
            TemplateListCombo.Items.Clear();
            for (int i = 0; i < names.Rows.Count; i++)
                TemplateListCombo.Items.Add(names.Rows[i][0]);
            isSyncingSelection = false;
        }

        /// <summary>
        /// Deletes the template named in TemplateNameBox from the current package after an
        /// OK/Cancel prompt whose default button is Cancel.
        /// </summary>
        private void OnDeleteTemplateClick(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.DialogResult answer = System.Windows.Forms.MessageBox.Show("Do you want to delete this template", "Delete", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (answer == System.Windows.Forms.DialogResult.Cancel)
                return;
            // Rows are read and logged with record type "Del" and an empty new name before the
            // delete, because afterwards they would be gone. DBModule.CreateTable("UserTemplate")
            // is called before the history rows are written.
            string modifyDate = CurrentModifyDate();
            string selectQuery = "Select * from UserTemplate where templatename = '" + SqlText(TemplateNameBox.Text) + "' and package=" + packageNumber;
            DataTable templateRows = DBModule.GetDataTable(selectQuery, "LeoMaster", true);
            DBModule.CreateTable("UserTemplate");
            for (int i = 0; i < templateRows.Rows.Count; i++)
                BackupTemplateRow(templateRows.Rows[i], templateRows.Rows[i]["templatename"], modifyDate, "Del", "");
            DBModule.GetExecuteNonQuery("delete from UserTemplate where templatename = @p1 and package=@p2",
                new string[] { "@p1", "@p2" }, new object[] { TemplateNameBox.Text, packageNumber }, "LeoMaster", true);
            TemplateNameBox.Text = "";
            // Each package's page grid is rebuilt empty and its own name fields and combos are
            // reset. The combo indexes go to -1 under isSyncingSelection so that no template
            // loads.
            if (packageNumber == 14)
            {
                ClearPageGrid();
                BuildDefaultGrid();
                LoadTemplates();
                isSyncingSelection = true;
                kpPageLayout.TemplateNameTextBox.Text = "";
                kpPageLayout.TemplateComboBox.SelectedIndex = -1;
                isSyncingSelection = false;
            }
            else if (packageNumber == 17)
            {
                ClearGrid();
                BuildGridDefinitions();
                LoadTemplateNames3();
                isSyncingSelection = true;
                LayoutControls.TemplateNameTextBox.Text = "";
                LayoutControls.TemplateComboBox.SelectedIndex = -1;
                isSyncingSelection = false;
            }
            else
            {
                ClearContent();
                BuildChartGrid();
                LoadTemplateNames();
                isSyncingSelection = true;
                NameTextBox.Text = "";
                TemplateComboBox.SelectedIndex = -1;
                StyleCombo.SelectedIndex = -1;
                isSyncingSelection = false;
            }
            LoadTemplatesForSelection(0);
            isSyncingSelection = true;
            TemplateNameBox.Text = "";
            TemplateListCombo.SelectedIndex = -1;
            isSyncingSelection = false;
        }

        /// <summary>
        /// Makes all rows equal in height and all columns equal in width. Each gets a star weight
        /// of actual size divided by count, the same for all; for example, 600 px over 3 rows gives
        /// 200* each. Space is therefore shared equally and keeps being shared as the grid resizes.
        /// </summary>
        private void EqualizeGrid(object sender, RoutedEventArgs e)
        {
            // Package 14 uses ChartGrid with RowCount and ColumnCount. Package 16 matches neither
            // test and is left unchanged, and every other package uses pageGrid.
            if (packageNumber != 14 && packageNumber != 16)
            {
                for (int row = 0; row < gridRowCount; row++)
                    pageGrid.RowDefinitions[row].Height = new GridLength(pageGrid.ActualHeight / gridRowCount, GridUnitType.Star);
                for (int column = 0; column < gridColumnCount; column++)
                    pageGrid.ColumnDefinitions[column].Width = new GridLength(pageGrid.ActualWidth / gridColumnCount, GridUnitType.Star);
            }
            if (packageNumber == 14)
            {
                for (int row = 0; row < RowCount; row++)
                    ChartGrid.RowDefinitions[row].Height = new GridLength(ChartGrid.ActualHeight / RowCount, GridUnitType.Star);
                for (int column = 0; column < ColumnCount; column++)
                    ChartGrid.ColumnDefinitions[column].Width = new GridLength(ChartGrid.ActualWidth / ColumnCount, GridUnitType.Star);
            }
        }

        /// <summary>
        /// Opens the template named in TemplateNameBox. It selects the name in the list, creates a
        /// tab if the package's table has none, then loads the template with the package's own
        /// loader.
        /// </summary>
        private void OpenNamedTemplate(object sender, MouseButtonEventArgs e)
        {
            TemplateListCombo.SelectedItem = TemplateNameBox.Text;
            if (packageNumber == 14)
            {
                if (ChartStateTable.Count == 0)
                    AddPageTab();
                LoadTemplate();
                return;
            }
            if (packageNumber == 17)
            {
                if (ChartOptionTable.Count == 0)
                    CreateNewTab();
                LoadTemplateGrid2();
                return;
            }
            if (ChartLayoutTable.Count == 0)
                AddTab();
            LoadTemplateGrid();
        }

        /// <summary>
        /// Does the same language switch as OnChartLanguageChanged, started from the template
        /// language combo, and also refreshes tab flags, page states and research items.
        /// </summary>
        private void OnTemplateLanguageChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
                return;
            LanguageCode = GlobalState.InstalledLanguageCodes[TemplateLanguageComboBox.SelectedIndex];
            languageIndex = TemplateLanguageComboBox.SelectedIndex;
            ApplyLanguage(LanguageCode);
            ResetPageFlags();
            UpdateTabFlags();
            UpdatePageStates();
            RefreshPrintForms(0);
            ShowPrintingOptions(1);
            SelectionSource = 1;
            LoadLayoutState();
            isUpdating = true;
            ChartLanguageComboBox.SelectedIndex = languageIndex;
            layoutComboBox.SelectedIndex = languageIndex;
            RefreshResearchItems();
            // The font combo takes the heading font for packages 14 and 16 and the body font for
            // all others; this is set while isUpdating is still raised.
            if (packageNumber == 14 || packageNumber == 16)
            {
                FontComboBox.FontFamily = Fonts.HeadingFontFamily;
                FontComboBox.FontSize = HeadingFontSize;
            }
            else
            {
                FontComboBox.FontFamily = Fonts.BodyFontFamily;
                FontComboBox.FontSize = BodyFontSize;
            }
            isUpdating = false;
            SelectionSource = 0;
        }

        /// <summary>
        /// Asks for confirmation, then removes the span at the cell chosen in RowComboBox and
        /// ColumnComboBox through the package's own routine. Both combos need a selection, because
        /// their items go into the prompt text, and the prompt defaults to Cancel.
        /// </summary>
        private void RemoveRowSpan(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.DialogResult answer = System.Windows.Forms.MessageBox.Show("Do you want to Remove Span of Row-" + RowComboBox.SelectedItem.ToString() + " Col- " + ColumnComboBox.SelectedItem.ToString(), "Span", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (answer == System.Windows.Forms.DialogResult.Cancel)
                return;
            if (packageNumber == 14)
            {
                InsertRow2();
                return;
            }
            if (packageNumber == 17)
            {
                AddRowSplitter();
                return;
            }
            InsertChart();
        }

        /// <summary>
        /// Column counterpart of RemoveRowSpan, with the same prompt; each package again has its
        /// own routine.
        /// </summary>
        private void RemoveColumnSpan(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.DialogResult answer = System.Windows.Forms.MessageBox.Show("Do you want to Remove Span of Row-" + RowComboBox.SelectedItem.ToString() + " Col- " + ColumnComboBox.SelectedItem.ToString(), "Span", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (answer == System.Windows.Forms.DialogResult.Cancel)
                return;
            if (packageNumber == 14)
            {
                InsertColumn3();
                return;
            }
            if (packageNumber == 17)
            {
                AddColumnSplitter();
                return;
            }
            BuildGridSplitters();
        }

        /// <summary>
        /// The gallery is filled only on its first open, as with the year galleries.
        /// </summary>
        private void OnDayGalleryMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (DayGalleryCategory.Items.Count == 0)
                FillSizeGallery();
        }

        private void OnFontSizeGalleryMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (FontSizeGalleryCategory.Items.Count == 0)
                FillPageGallery();
        }

        /// <summary>
        /// The page host grid goes to z-index 0, and the layout is rebuilt after the "Portrait"
        /// page setup is loaded.
        /// </summary>
        private void OnPortraitSelected(object sender, RoutedEventArgs e)
        {
            Panel.SetZIndex(PageHostGrid, 0);
            IsLandscape = true;
            LoadPageSetup("Portrait");
            BuildPageLayout();
        }

        /// <summary>
        /// Shows the data master panel in contentGrid. If the first child is already this panel, it
        /// is kept with its state; otherwise the area is cleared and a new panel is created with
        /// the current language. The other Show handlers follow this pattern, and some pass
        /// language 0 instead.
        /// </summary>
        private void ShowDataMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(Data_MasterNew))
                return;
            contentGrid.Children.Clear();
            contentGrid.Children.Add(new Data_MasterNew { LanguageCode = LanguageCode });
        }

        /// <summary>
        /// Shows either graphGrid or GraphTabs, never both, and each call swaps which one is
        /// visible.
        /// </summary>
        private void ToggleGraphView(object sender, RoutedEventArgs e)
        {
            if (graphGrid.Visibility == Visibility.Collapsed)
            {
                graphGrid.Visibility = Visibility.Visible;
                GraphTabs.Visibility = Visibility.Collapsed;
                return;
            }
            graphGrid.Visibility = Visibility.Collapsed;
            GraphTabs.Visibility = Visibility.Visible;
        }

        private void ShowAstrologerMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(Astrologer_Master))
                return;
            contentGrid.Children.Clear();
            contentGrid.Children.Add(new Astrologer_Master { LanguageCode = LanguageCode });
        }

        /// <summary>
        /// The printer master (MaBtnPrint, captioned GlobalMasterStr[9] as MaLPrinterBtn in
        /// Multi_Window's masters). It takes its language through LoadResources; it removes itself
        /// from contentGrid when closed.
        /// </summary>
        private void ShowPrinterMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(Printer_Master))
                return;
            contentGrid.Children.Clear();
            // Unlike the other panels, this one takes LanguageCode through LanguageIndex and has
            // LoadResources called before it is added.
            Printer_Master printerMaster = new Printer_Master { LanguageIndex = LanguageCode };
            printerMaster.LoadResources();
            contentGrid.Children.Add(printerMaster);
        }

        private void ShowTextPageMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(TextPage_Master))
                return;
            contentGrid.Children.Clear();
            contentGrid.Children.Add(new TextPage_Master { LanguageCode = 0 });
        }

        private void ShowAyanamsaMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(Ayanamsa_Master))
                return;
            contentGrid.Children.Clear();
            contentGrid.Children.Add(new Ayanamsa_Master { LanguageCode = LanguageCode });
        }

        private void ShowChartStyleMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(ChartStyleMaster))
                return;
            contentGrid.Children.Clear();
            contentGrid.Children.Add(new ChartStyleMaster { LanguageCode = LanguageCode });
        }

        private void ShowPageBinding(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(Page_Binding))
                return;
            contentGrid.Children.Clear();
            contentGrid.Children.Add(new Page_Binding { LanguageCode = 0 });
        }

        private void ShowPageDesignSetup(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(PageDesign_SetUpMaster))
                return;
            contentGrid.Children.Clear();
            contentGrid.Children.Add(new PageDesign_SetUpMaster { LanguageCode = 0 });
        }

        private void ShowModelMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(Model_Master))
                return;
            contentGrid.Children.Clear();
            contentGrid.Children.Add(new Model_Master { LanguageCode = LanguageCode });
        }

        private void ShowFestivalMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(Festival_Master))
                return;
            // The new panel is created and added inside a DisposableScope, which is disposed when
            // the block ends.
            using (new DisposableScope())
            {
                contentGrid.Children.Clear();
                contentGrid.Children.Add(new Festival_Master());
            }
        }

        private void ShowTimeCorrection(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(TCorrection))
                return;
            using (new DisposableScope())
            {
                contentGrid.Children.Clear();
                contentGrid.Children.Add(new TCorrection());
            }
        }

        private void ShowMuhurtaMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(Muhurta_Master))
                return;
            contentGrid.Children.Clear();
            contentGrid.Children.Add(new Muhurta_Master { LanguageCode = LanguageCode });
        }

        private void ShowTransitMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(Transit_Master))
                return;
            using (new DisposableScope())
            {
                contentGrid.Children.Clear();
                contentGrid.Children.Add(new Transit_Master { LanguageCode = 0 });
            }
        }

        private void ShowAbout(object sender, RoutedEventArgs e)
        {
            // Opens the About box modally, passing this window to its constructor.
            AboutBox about = new AboutBox(this);
            about.Title = "About Leostar";
            about.ShowDialog();
        }

        private void ShowHelp(object sender, RoutedEventArgs e)
        {
            LoadHelpDocument(2);
        }

        /// <summary>
        /// Asks first, then reads the remote version file. Only "version" and "url" elements inside
        /// the expected root are used, and each takes the text that follows the most recent element
        /// start.
        /// </summary>
        private void CheckForUpdate(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show(this, "Would you like to check for update? This would require an Internet connection.", "Check for update", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                return;
            Version latestVersion = null;
            string downloadUrl = string.Empty;
            XmlTextReader reader = null;
            using (new DisposableScope())
            {
                try
                {
                    reader = new XmlTextReader("http://updates.example/app_version.xml");
                    // A null resolver and ignored DTDs stop the reader from fetching anything
                    // beyond the file itself.
                    reader.XmlResolver = null;
                    reader.DtdProcessing = DtdProcessing.Ignore;
                    reader.MoveToContent();
                    string elementName = string.Empty;
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "leostar")
                    {
                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                elementName = reader.Name;
                            }
                            else if (reader.NodeType == XmlNodeType.Text && reader.HasValue)
                            {
                                switch (elementName)
                                {
                                    case "version":
                                        latestVersion = new Version(reader.Value);
                                        break;
                                    case "url":
                                        downloadUrl = reader.Value;
                                        break;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Any read or parse error is swallowed and leaves latestVersion null; the
                    // reader is closed in every case.
                    if (reader != null)
                        reader.Close();
                }
            }
            // When nothing was read, latestVersion is null, and Version.CompareTo(null) returns a
            // positive value, so the no-upgrade message is shown.
            Version currentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            if (currentVersion.CompareTo(latestVersion) < 0)
            {
                if (MessageBox.Show(this, "An upgrade is available. Would you like to purchase software upgrade?", "New version detected", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    Uri downloadUri;
                    // The browser opens only for an absolute http or https address; any other url
                    // value is ignored without a message.
                    if (Uri.TryCreate(downloadUrl, UriKind.Absolute, out downloadUri)
                        && (downloadUri.Scheme == Uri.UriSchemeHttp || downloadUri.Scheme == Uri.UriSchemeHttps))
                        Process.Start(downloadUri.AbsoluteUri);
                }
            }
            else
            {
                MessageBox.Show(this, "You have latest software. No upgrade is available.", "No upgrade needed", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private void OnPreviewGridSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // With more than two preview columns the view box stretches to fill; otherwise it
            // keeps the page's aspect ratio.
            if (PreviewGrid.ColumnDefinitions.Count > 2)
            {
                PageViewbox.Stretch = Stretch.Fill;
                return;
            }
            PageViewbox.Stretch = Stretch.Uniform;
        }

        private void OnPreviewFontChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
                return;
            // The notes document takes the font named by the selected item's text.
            notesDocument.FontFamily = new FontFamily(previewFontCombo.SelectedItem.ToString());
        }

        private void OnWidthChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
                return;
            // Takes the new page width, flattens notesDocument into notesText, and only then
            // re-renders the page and reloads the current table.
            pageWidth = Convert.ToInt32(widthCombo.SelectedItem);
            notesText = "";
            // The whole text of each block is kept, every run of a paragraph included, and lines
            // are joined with CRLF with no trailing break.
            for (int i = 0; i < notesDocument.Blocks.Count; i++)
            {
                notesText += new TextRange(notesDocument.Blocks.ElementAt(i).ContentStart, notesDocument.Blocks.ElementAt(i).ContentEnd).Text;
                if (i < notesDocument.Blocks.Count - 1)
                    notesText += "\r\n";
            }
            RenderPage();
            LoadTable(tableName);
        }

        /// <summary>
        /// Swaps between the font text box and the font combo; fontEditState is 0 while the text
        /// box shows. Entering edit mode preselects the combo with the current text, or clears it
        /// when the text is empty, under isUpdating. Going back writes nothing.
        /// </summary>
        private void ToggleFontEdit(object sender, RoutedEventArgs e)
        {
            if (fontEditState == 0)
            {
                fontTextBox.Visibility = Visibility.Collapsed;
                fontCombo.Visibility = Visibility.Visible;
                fontEditState++;
                fontEditButton.Content = "Back";
                isUpdating = true;
                if (fontTextBox.Text.Length > 0)
                    fontCombo.SelectedItem = fontTextBox.Text;
                else
                    fontCombo.SelectedIndex = -1;
                isUpdating = false;
                return;
            }
            fontTextBox.Visibility = Visibility.Visible;
            fontCombo.Visibility = Visibility.Collapsed;
            fontEditState = 0;
            fontEditButton.Content = "Edit";
        }

        private void UpdateTableInfoValue(string tableInfo, string value)
        {
            // Writes value into the column chosen in columnCombo, on the row of tableName whose
            // TableInfo equals tableInfo, in the database named by masterControl's combo. Names
            // are bracketed through SqlName, values go in as parameters, and the statement is kept
            // in the query field.
            query = "Update [" + SqlName(tableName) + "] set [" + SqlName(columnCombo.SelectedItem.ToString()) + "]=@p2 where TableInfo=@p1";
            DBModule.GetExecuteNonQuery(query, new string[] { "@p1", "@p2" }, new object[] { tableInfo, value }, masterControl.DatabaseComboBox.SelectedItem.ToString(), true);
        }

        private void OnEncodingChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
                return;
            // A different encoding is stored only after confirmation. On No, the combo is set back
            // to the stored value in encodingTextBox under isUpdating, so this handler does not
            // run again.
            if (encodingCombo.SelectedItem.ToString() != encodingTextBox.Text)
            {
                if (MessageBox.Show("This Process may take few seconds. Do you want to continue?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                {
                    UpdateTableInfoValue("Encoding", encodingCombo.SelectedItem.ToString());
                    encodingTextBox.Text = encodingCombo.SelectedItem.ToString();
                    return;
                }
                isUpdating = true;
                encodingCombo.SelectedItem = encodingTextBox.Text;
                isUpdating = false;
            }
        }

        private void ToggleEncodingEdit(object sender, RoutedEventArgs e)
        {
            // Same two-state swap as ToggleFontEdit, for the encoding text box and combo.
            if (encodingEditState == 0)
            {
                encodingTextBox.Visibility = Visibility.Collapsed;
                encodingCombo.Visibility = Visibility.Visible;
                encodingEditState++;
                encodingEditButton.Content = "Back";
                isUpdating = true;
                if (encodingTextBox.Text.Length > 0)
                    encodingCombo.SelectedItem = encodingTextBox.Text;
                else
                    encodingCombo.SelectedIndex = -1;
                isUpdating = false;
                return;
            }
            encodingTextBox.Visibility = Visibility.Visible;
            encodingCombo.Visibility = Visibility.Collapsed;
            encodingEditState = 0;
            encodingEditButton.Content = "Edit";
        }

        private void OnVarsChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
                return;
            // Choosing the value already shown, or index 2, writes at once. Otherwise Yes checks
            // availability with NeedsTranslation before writing, No writes without checking, and
            // Cancel reverts the combo.
            if (varsCombo.SelectedItem.ToString() != varsTextBox.Text && varsCombo.SelectedIndex != 2)
            {
                MessageBoxResult answer = MessageBox.Show("It may take some time To check Vars are Available or Not. Do you want to check it?", "Confirm", MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);
                if (answer == MessageBoxResult.Yes)
                {
                    // Available vars are written only if the user agrees; unavailable ones put the
                    // combo back to the stored value.
                    if (NeedsTranslation())
                    {
                        if (MessageBox.Show("Vars are available. Do you want to Update it?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            UpdateTableInfoValue("Vars", varsCombo.SelectedItem.ToString());
                            varsTextBox.Text = varsCombo.SelectedItem.ToString();
                        }
                        return;
                    }
                    MessageBox.Show("Vars are not available");
                    isUpdating = true;
                    varsCombo.SelectedItem = varsTextBox.Text;
                    isUpdating = false;
                    return;
                }
                if (answer == MessageBoxResult.No)
                {
                    UpdateTableInfoValue("Vars", varsCombo.SelectedItem.ToString());
                    varsTextBox.Text = varsCombo.SelectedItem.ToString();
                    return;
                }
                isUpdating = true;
                varsCombo.SelectedItem = varsTextBox.Text;
                isUpdating = false;
                return;
            }
            UpdateTableInfoValue("Vars", varsCombo.SelectedItem.ToString());
            varsTextBox.Text = varsCombo.SelectedItem.ToString();
        }

        /// <summary>
        /// Inserts or updates one heading. It counts rows whose TableInfo equals the heading,
        /// inserts when the count is 0, and otherwise updates the selected column. The count query
        /// quotes the heading through SqlText, while the write passes it as a parameter.
        /// </summary>
        private void SaveHeading(string heading, string notes)
        {
            string database = masterControl.DatabaseComboBox.SelectedItem.ToString();
            string countQuery = "Select count(*) from [" + SqlName(tableName) + "] where TableInfo='" + SqlText(heading) + "'";
            int count = Convert.ToInt32(DBModule.GetExecuteScalar(countQuery, database, true));
            string sql;
            if (count == 0)
                sql = "Insert into [" + SqlName(tableName) + "](TableInfo,[" + SqlName(columnCombo.SelectedItem.ToString()) + "]) values(@p1,@p2)";
            else
                sql = "Update [" + SqlName(tableName) + "] set [" + SqlName(columnCombo.SelectedItem.ToString()) + "]=@p2 where TableInfo=@p1";
            DBModule.GetExecuteNonQuery(sql, new string[] { "@p1", "@p2" }, new object[] { heading, notes }, database, true);
        }

        /// <summary>
        /// Rebuilds headings and notes from previewDocument. Rows whose TableInfo begins with
        /// "Heading" or "Notes" are deleted first, then each block is read as one line.
        /// </summary>
        private void UpdateHeaders(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Update Headers?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) != MessageBoxResult.Yes)
                return;
            string heading = "";
            string notes = "";
            string database = masterControl.DatabaseComboBox.SelectedItem.ToString();
            DBModule.GetExecuteNonQuery("delete from [" + SqlName(tableName) + "] where TableInfo like 'Heading%'", database, true);
            DBModule.GetExecuteNonQuery("delete from [" + SqlName(tableName) + "] where TableInfo like 'Notes%'", database, true);
            for (int i = 0; i < previewDocument.Blocks.Count; i++)
            {
                string line = new TextRange(previewDocument.Blocks.ElementAt(i).ContentStart, previewDocument.Blocks.ElementAt(i).ContentEnd).Text;
                // A line starting with "#*" saves the previous heading and starts a new one, so
                // "#* Sun " becomes "Sun". Text before the first such line is discarded when that
                // first heading resets notes.
                if (line.StartsWith("#*"))
                {
                    if (heading.Length > 0)
                        SaveHeading(heading, notes);
                    heading = line.Substring(2).Trim();
                    notes = "";
                }
                else
                {
                    // A blank-line separator is added only once notes is longer than three
                    // characters, so a first line "ab" followed by "cd" joins as "abcd".
                    if (notes.Length > 3)
                        notes += "\r\n\r\n";
                    notes += line;
                }
            }
            // The last heading is saved only if it has notes, while earlier headings are saved
            // even with empty notes.
            if (heading.Length > 0 && notes.Length > 0)
                SaveHeading(heading, notes);
            LoadTable(tableName);
        }

        private void OnEmailClick(object sender, RoutedEventArgs e)
        {
            OpenEmailComposer("");
        }

        private void OnPdfClick(object sender, RoutedEventArgs e)
        {
            // Passes "PDF" as the format argument to SaveDocumentAsXps.
            SaveDocumentAsXps("PDF");
        }
    }
}
