/*
 * Runs the ribbon and window commands of the Fixedpagelayout window. It switches help documents
 * and panels, turns a selected record row into chart sets and prints them, saves the shown fixed
 * document as XPS and then PDF, and drives the research database browser. Most methods read and
 * write static state on GlobalState, above all GlobalState.SqlCache, and the shared
 * FrmShow.OuterCall flag, which each loop over hosted FrmShow children sets before calling into a
 * child and clears afterwards. The research path runs from LoadDirectoryList or LoadDatabaseFiles,
 * which fill the page combo box, through HandleFileSelection to RebuildColumnLists and
 * ApplySelections. SuppressEvents stays true while that combo box is refilled, so
 * HandleFileSelection returns early during the swap.
 */
using System;
using DallaRa;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class Fixedpagelayout : Window, IComponentConnector
    {
        /// <summary>
        /// F1 selects the Home tab and then loads help document 1 through the same handler as the
        /// panel-one button. The null sender and args are harmless because SwitchToPanelOne reads
        /// neither.
        /// </summary>
        private void HandleF1Key(object b, KeyEventArgs e)
        {
            if ((e.Key == Key.F1))
            {
                this.HomeTab.IsSelected = true;
                this.SwitchToPanelOne(null, null);
            }
        }

        /// <summary>
        /// Loads help document 1; the sender and event args are not used.
        /// </summary>
        private void SwitchToPanelOne(object b, RoutedEventArgs e)
        {
            this.LoadHelpDocument(1);
        }


        /// <summary>
        /// Unlike the F1 path, which loads document 1, selecting the Home tab from code loads help
        /// document 4.
        /// </summary>
        public void SelectHomeTab()
        {
            this.HomeTab.IsSelected = true;
            this.LoadHelpDocument(4);
        }

        /// <summary>
        /// Loads help document 0; the sender and event args are not used.
        /// </summary>
        private void SwitchToPanelZero(object b, RoutedEventArgs e)
        {
            this.LoadHelpDocument(0);
        }
        
        private void CloseWindow(object b, RoutedEventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// Collapsed, unlike Hidden, gives up the layout space of the festival group, the utilities
        /// tab and the table-view button.
        /// </summary>
        private void HideRibbonTabs()
        {
            this.FestivalGroup.Visibility = Visibility.Collapsed;
            this.RTUtilities.Visibility = Visibility.Collapsed;
            this.TableViewButton.Visibility = Visibility.Collapsed;
        }

        private void ShowLoginPanel(object b, RoutedEventArgs e)
        {
            this.ShowAccountPanel();
        }

        /// <summary>
        /// The chart host is set to Hidden, so it keeps its layout space behind the account panel.
        /// Clearing the children first means repeated calls replace the account control rather than
        /// stacking copies. The new LeoPrintAccount has its data loaded before it is added.
        /// </summary>
        public void ShowAccountPanel()
        {
            this.chartHostGrid.Visibility = Visibility.Hidden;
            this.AccountPanel.Visibility = Visibility.Visible;
            this.AccountPanel.Children.Clear();
            LeoPrintAccount LAc = new LeoPrintAccount();
            LAc.LoadData();
            this.AccountPanel.Children.Add(LAc);
        }

        /// <summary>
        /// Reverses the visibility set by ShowAccountPanel but leaves the account control in
        /// AccountPanel's children.
        /// </summary>
        public void ShowPreviewPanel()
        {
            this.chartHostGrid.Visibility = Visibility.Visible;
            this.AccountPanel.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Each client name in the row gets a temporary key, SetObjects.Count + 1, in SetDetails so
        /// that LoadSetFromDetails can build CurrentSet. The details and the built chart are then
        /// re-keyed to the fixed slot 1, or slot 2 for the second client. For example, with 3
        /// objects in SetObjects the temporary key is 4; afterwards SetDetails holds 1 → Name1 and
        /// key 4 is gone. SetObjects, the entry captions, the preview labels and the print options
        /// are then rebuilt from these slots.
        /// </summary>
        public void LoadRecordPage(System.Data.DataRowView i)
        {
            // ClientId for 1st Client
            int ClientId = GlobalState.SetObjects.Count + 1;
            // ClientName for 1st Client
            GlobalState.SetDetails.Add(ClientId, i.Row["Name1"].ToString());
            // LoadSetFromDetails is given the temporary key, so the Add above must come first.
            GlobalState.LoadSetFromDetails(ClientId);
            // Both the old slot 1 and the temporary key are removed, so the Add on slot 1 never
            // meets a key already present and the temporary key does not linger.
            GlobalState.SetDetails.Remove(1);
            GlobalState.SetDetails.Remove(ClientId);
            GlobalState.SetDetails.Add(1, i.Row["Name1"].ToString());
            // The chart built into CurrentSet is stored in slot 1, after any chart already in slot
            // 1 or under the temporary key has been removed.
            GlobalState.SetCharts.Remove(1);
            GlobalState.SetCharts.Remove(ClientId);
            GlobalState.SetCharts.Add(1, GlobalState.CurrentSet);
            // CurrentSet is cleared once its chart is held in SetCharts.
            GlobalState.CurrentSet = null;
            // A second client is loaded only when Name2 is longer than five characters; an empty
            // value, or one of up to five characters, counts as no second client.
            if (i.Row["Name2"].ToString().Length > 5)
            {
                // This method has not changed SetObjects yet, so unless LoadSetFromDetails did,
                // this key equals the one used for the first client, which was already removed.
                ClientId = GlobalState.SetObjects.Count + 1;
                GlobalState.SetDetails.Add(ClientId, i.Row["Name2"].ToString());
                GlobalState.LoadSetFromDetails(ClientId);
                GlobalState.SetDetails.Remove(2);
                GlobalState.SetDetails.Remove(ClientId);
                GlobalState.SetDetails.Add(2, i.Row["Name2"].ToString());
                GlobalState.SetCharts.Remove(2);
                GlobalState.SetCharts.Remove(ClientId);
                GlobalState.SetCharts.Add(2, GlobalState.CurrentSet);
                GlobalState.CurrentSet = null;
            }
            else if (GlobalState.SetDetails.Count == 2)
            {
                // A stale second client goes only when it is the last record, as the keys must
                // run 1..Count.
                GlobalState.SetDetails.Remove(2);
                GlobalState.SetCharts.Remove(2);
            }
            // Used only to turn the country-code field of each detail into a country name for the
            // captions.
            CityDB.Country CityCon = new CityDB.Country(15026574);
            DallaRa.SetClass xInput = new DallaRa.SetClass();
            // SetObjects is replaced with a fresh Hashtable, so objects from earlier records are
            // dropped.
            GlobalState.SetObjects = new System.Collections.Hashtable();
            GlobalState.SetObjects.Clear();
            // Walks keys 1..SetCharts.Count, and ContainsKey skips any missing key. With keys {1,
            // 3}, for example, Count is 2, so only key 1 is copied.
            for (int Ind = 1; Ind <= (GlobalState.SetCharts.Count); Ind++)
            {
                if ((GlobalState.SetCharts.ContainsKey(Ind)))
                {
                    // SelectSet makes chart Ind the current set. Each pass then copies its input
                    // variables into a new SetClass, so every SetObjects entry holds its own
                    // object.
                    GlobalState.SelectSet(Ind);
                    xInput = null;
                    xInput = new DallaRa.SetClass();
                    xInput.CopyInputVars(ref GlobalState.CurrentSet);
                    GlobalState.SetObjects.Add(Ind, xInput);
                }
            }
            // Each detail is a comma-separated string: field 0 is the name, field 1 a gender code,
            // fields 2 to 4 are copied as they are, and field 7 is a country code. A detail with
            // fewer than eight fields throws here.
            GlobalState.SetEntries.Clear();
            for (int Ind = 0; Ind < (GlobalState.SetDetails.Count); Ind++)
            {
                // The lookup uses keys 1..Count, in the same order as the captions and labels
                // built below.
                string[] SpInfoVar = GlobalState.SetDetails[Ind + 1].ToString().Split(',');
                string PGen = "M";
                // A field 1 of "1" gives "F" and any other number gives "M"; text that is not a
                // number makes Convert.ToInt32 throw.
                if ((System.Convert.ToInt32(SpInfoVar[1]) == 1))
                {
                    PGen = "F";
                }
                LabelPair Entry = new LabelPair();
                // The label is the 1-based slot number as text, so slot 1 shows as "1".
                Entry.SetLabel(System.Convert.ToInt32(Ind + 1).ToString());
                Entry.SetCaption(SpInfoVar[0] + "," + PGen + "," + SpInfoVar[2] + "," + SpInfoVar[3] + "," + SpInfoVar[4] + "," + CityCon.GetCountryOnCountryCode(SpInfoVar[7]));
                GlobalState.SetEntries.Add(Entry);
            }
            // This method sets isUpdating to true and never resets it.
            this.isUpdating = true;
            // The language index is read from the row now and handed to PrintingOptions after the
            // forms have been refreshed.
            byte LangIndex = GlobalState.LanguageNameToInt(i.Row["Language"].ToString());
            // The preview grid is rebuilt with one column per entry, and each label is placed in
            // the column matching its index.
            this.PreviewGrid.Children.Clear();
            this.PreviewGrid.ColumnDefinitions.Clear();
            for (int Ind = 0; Ind < GlobalState.SetEntries.Count; Ind++)
            {
                this.PreviewGrid.ColumnDefinitions.Add(new ColumnDefinition());
                // StatusLabel is reassigned on every pass, so after the loop the field refers only
                // to the last label. Names "lbl0", "lbl1" and so on set the labels apart.
                this.StatusLabel = new Label();
                this.StatusLabel.Name = "lbl" + Ind.ToString();
                this.StatusLabel.MouseLeftButtonUp += new MouseButtonEventHandler(this.OnLabelMouseUp);
                this.StatusLabel.MouseDown += new MouseButtonEventHandler(this.OnLabelSelect);
                this.StatusLabel.Content = "";
                this.StatusLabel.FontSize = 15;
                this.StatusLabel.Margin = new Thickness(20, 0, 0, 0);
                this.StatusLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.CaptionForeground);
                // The text reads "label - caption", for example "1 - name,F,…", and the tooltip
                // carries the same text.
                this.StatusLabel.Content = this.StatusLabel.Content + GlobalState.SetEntries[Ind].GetLabel() + " - " + GlobalState.SetEntries[Ind].GetCaption();
                this.StatusLabel.ToolTip = this.StatusLabel.Content;
                this.StatusLabel.Cursor = System.Windows.Input.Cursors.Hand;
                Grid.SetColumn(this.StatusLabel, Ind);
                this.PreviewGrid.Children.Add(this.StatusLabel);
            }
            // The forms are refreshed twice, around the page-flag reset and the chart-settings
            // refresh. Printing options are shown before PrintingOptions receives any values from
            // the row.
            this.RefreshPrintForms(0);
            this.ResetPageFlags();
            RefreshChartSettings();
            this.RefreshPrintForms(1);
            this.ShowPrintingOptions(0);
            // The report page index and the page count are both set to 3 before printing.
            GlobalState.ReportPageIndex = 3;
            GlobalState.ReportPageCount = 3;
            PrintingOptions.SelectLanguageIndex(LangIndex);
            PrintingOptions.SetPackageType(this.packageNumber);
            PrintingOptions.SetStringOption(i.Row["Astrologer"].ToString());
            // OtherInfo is split on the literal "*$*". Parts 1 and 2 are "key:value" pairs, and
            // the text after the first colon is parsed, so "x*$*n:12*$*s:3" gives the numeric
            // value 12 and the selected option 3. Fewer than three parts, or a missing colon,
            // throws.
            String[] OtherInfo = i.Row["OtherInfo"].ToString().Split(new String[] { "*$*" }, StringSplitOptions.None);
            PrintingOptions.SetNumericValue(Convert.ToInt16(OtherInfo[1].Split(':')[1]));
            PrintingOptions.SetSelectedOption(Convert.ToByte(OtherInfo[2].Split(':')[1]));
            PrintingOptions.SetTextValue(i.Row["Model"].ToString());
            // anep is true only for the duration of the PrintHoroscope call.
            PrintingOptions.anep = true;
            PrintingOptions.PrintHoroscope(GlobalState.DisplayColorSchemeAlt, GlobalState.DisplayBorderName, GlobalState.PrintFontScheme);
            PrintingOptions.anep = false;


        }


        /// <summary>
        /// Only an OK result stores the queue's full name; cancelling leaves the earlier
        /// PrinterName in place.
        /// </summary>
        private void ChoosePrinter(object b, RoutedEventArgs e)
        {
            PrintDialog PrintDialogVar = new PrintDialog();
            if ((PrintDialogVar.ShowDialog() == true))
            {
                GlobalState.PrinterName = PrintDialogVar.PrintQueue.FullName;
            }
        }

        /// <summary>
        /// Flips tableOn and takes segment 0 of the expanded "ControlStr" resource as the button
        /// label when tables are on, segment 1 when they are off.
        /// </summary>
        private void ToggleTableView(object b, RoutedEventArgs e)
        {
            this.tableOn = (this.tableOn == false);
            if ((this.tableOn))
            {
                this.TableViewButton.Label = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("ControlStr"), ref this.resourceManager)[0];
            }
            else
            {
                this.TableViewButton.Label = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("ControlStr"), ref this.resourceManager)[1];
            }

            // Each FrmShow child gets the new table flag, TableOnOffClick set to 1 and a CallShow.
            // OuterCall is set and cleared around every child, including children that are not
            // FrmShow.
            for (int i= 0;i<this.HostGrid.Children.Count;i++)
            {
                FrmShow.OuterCall = true;
                if (this.HostGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    ((FrmShow)this.HostGrid.Children[i]).SetTableON = this.tableOn;
                    ((FrmShow)this.HostGrid.Children[i]).TableOnOffClick = 1;
                    ((FrmShow)this.HostGrid.Children[i]).CallShow();
                }
                FrmShow.OuterCall = false;
            }
        }

        /// <summary>
        /// Redraws every hosted FrmShow through CallShow without changing its settings, with
        /// OuterCall true during each child's call.
        /// </summary>
        public void RefreshFrameDisplays()
        {
            for (int i = 0; i < this.HostGrid.Children.Count; i++)
            {
                FrmShow.OuterCall = true;
                if (this.HostGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    ((FrmShow)this.HostGrid.Children[i]).CallShow();
                }
                FrmShow.OuterCall = false;
            }      
        }

        /// <summary>
        /// Empty mouse handler; clicks routed here do nothing.
        /// </summary>
        private void HandleEmptyClick(object b, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Sets OptionFlags to 2 and moves PageHostGrid to z-index 0 before ShowCloseLayout runs,
        /// then sets ReportPageIndex to 2.
        /// </summary>
        private void ResetLayoutSize(object b, RoutedEventArgs e)
        {
            GlobalState.OptionFlags = 2;
            Panel.SetZIndex(this.PageHostGrid, 0);
            ShowCloseLayout();
            GlobalState.ReportPageIndex = 2;
            // A NaN height is WPF's auto size, so the ribbon and the utilities tab size to their
            // content again.
            this.MainRibbon.Height = double.NaN;
            this.RTUtilities.Height = double.NaN;
            // Help document 3 is loaded once the layout has been reset.
            this.LoadHelpDocument(3);
        }

        /// <summary>
        /// Only the first child of printGrid is checked; when it is already a PredictionEditor,
        /// that editor and its state are kept.
        /// </summary>
        private void ShowPredictionEditor(object b, RoutedEventArgs e)
        {
            // If PredictionEditor Control is Already in Grid No need to Create
            if ((this.printGrid.Children.Count > 0) && (this.printGrid.Children[0]) is PredictionEditor)
            {
                return;
            }
            PredictionEditor Pred = new PredictionEditor();
            // Any other content is cleared, so the grid holds only the new editor.
            this.printGrid.Children.Clear();
            this.printGrid.Children.Add(Pred);
        }


        /// <summary>
        /// Empty handler; the routed event does nothing.
        /// </summary>
        private void OnEmptyAction(object b, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Every running process named "osk" is killed before a new one starts, so only one
        /// keyboard stays open. The display tab is reset when ActiveTabIndex is 0 and refreshed
        /// otherwise.
        /// </summary>
        private void LaunchOnScreenKeyboard(object b, MouseButtonEventArgs e)
        {
            #region Close Osk if it is Already Opened
            Process[] processByName = Process.GetProcessesByName("osk");
            for (int i = 0; i < processByName.Length; i++)
            {
                Process process = processByName[i];
                process.Kill();
            }
            #endregion


            if (GlobalState.ActiveTabIndex == 0)
            {
                GlobalState.ResetDisplayTab();
            }
            else
            {
                GlobalState.RefreshDisplayTab();
            }
            
            // Open On Screen Keyboard
            System.Diagnostics.Process.Start("osk.exe");

            // Set Focus on City TextBox
            for (int i = 0; i < this.HostGrid.Children.Count; i++)
            {
                // Only FrmShow frames with package type 11 get the focus step, and each one found
                // is handled in turn.
                if ((this.HostGrid.Children[i].GetType() == typeof(FrmShow)) && (((FrmShow)this.HostGrid.Children[i]).gPackageType == (byte)11))
                {
                    // The frame's visual tree must contain a BirthDetails for the focus calls
                    // below to work.
                    BirthDetails gFormBd = ArrayHelpers.GetVisualChild<BirthDetails>((FrmShow)this.HostGrid.Children[i]);
                    gFormBd.CityTextBox.Focus();
                    // Focus moves to the city box, then after a 300 ms sleep on the UI thread to
                    // the name box.
                    System.Threading.Thread.Sleep(300);
                    gFormBd.nameTextBox.Focus();
                    // CaretIndex takes the selection length, so with nothing selected the caret
                    // goes to position 0.
                    gFormBd.nameTextBox.CaretIndex = gFormBd.nameTextBox.SelectionLength;
                }
            }

        }

        /// <summary>
        /// An empty argument first saves the document with "print", which skips the open prompt
        /// that only "PDF" brings up, and so updates lastSavedFile. Any other argument attaches
        /// whatever lastSavedFile already holds. If the save dialog is cancelled, lastSavedFile
        /// keeps its old value.
        /// </summary>
        private void OpenEmailComposer(string b)
        {
            if (b == "")
            {
                this.SaveDocumentAsXps("print");
            }

            // Any composer named "lEmail" is removed and replaced by a new one with the same name,
            // so at most one composer stays in documentGrid across calls.
            this.emailComposer = (Email_Composer)LogicalTreeHelper.FindLogicalNode(this.documentGrid, "lEmail");
            this.documentGrid.Children.Remove(this.emailComposer);
            this.emailComposer = new Email_Composer();
            this.emailComposer.Name = "lEmail";
            this.emailComposer.AttachmentsTextBox.Text = this.lastSavedFile;
            this.emailComposer.RemoveAttachmentButton.IsEnabled = true;
            // The new composer gets host type 1 and the window's language code before it is added
            // to the grid.
            this.emailComposer.HostType = 1;
            this.emailComposer.SetLanguage(this.LanguageCode);
            this.documentGrid.Children.Add(this.emailComposer);
        }

        /// <summary>
        /// Prints the viewer's current document through its paginator, under the job description
        /// "Printing", only after the dialog returns OK.
        /// </summary>
        private void PrintDocumentPreview(object b, RoutedEventArgs e)
        {
            PrintDialog PrintDialogVar = new PrintDialog();
            if ((PrintDialogVar.ShowDialog() == true))
            {
                PrintDialogVar.PrintDocument(this.documentViewer.Document.DocumentPaginator, "Printing");
            }
        }

        /// <summary>
        /// Asks for a file name, with "S1-1" as the default. Pages of the shown FixedDocument are
        /// written to an XPS file under InstallFolder\Horoscope, then PrintUtility.exe turns it
        /// into a PDF of the same name. The XPS is deleted and the PDF path is kept in
        /// lastSavedFile. Only an argument of "PDF" offers to open the result. Cancelling the name
        /// dialog does nothing, and a viewer document that is not a FixedDocument makes the cast
        /// throw.
        /// </summary>
        public void SaveDocumentAsXps(string b)
        {
            string FileNameVar = "S1";
            string[] strArr = new string[3] {"Enter the name of the File that you want to create", "File Name", FileNameVar + "-1"};
            DialogOutcome nrVar = InputDialog.fwe(strArr);
            if (nrVar.Result == MessageBoxResult.OK)
            {
                FileNameVar = nrVar.Message;
                
                string pdfpath = GlobalState.InstallFolder + "\\Horoscope\\" + FileNameVar + ".pdf";
                string xpspath = GlobalState.InstallFolder + "\\Horoscope\\" + FileNameVar + ".xps";

                string xpsFilePath = xpspath;

                // Deleting the earlier XPS lets the package be created from an empty file rather
                // than opened over an old one.
                if (System.IO.File.Exists(xpsFilePath))
                {
                    System.IO.File.Delete(xpsFilePath);
                }

                //Save the file to xps
                FixedDocument PrintDoc = (FixedDocument)this.documentViewer.Document;
                System.Windows.Xps.Packaging.XpsDocument xpsd = new System.Windows.Xps.Packaging.XpsDocument(xpsFilePath, System.IO.FileAccess.ReadWrite);
                System.Windows.Xps.XpsDocumentWriter xw = System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter(xpsd);
                xw.Write(PrintDoc);
                // Closing flushes the package to disk, which must happen before the converter
                // reads the file.
                xpsd.Close();

                // Removing the old PDF first means a PDF at this path after conversion comes from
                // this run.
                if (System.IO.File.Exists(pdfpath))
                {
                    System.IO.File.Delete(pdfpath);
                }

                //Convert to pdf
                Process proc = new Process();
                proc.StartInfo.FileName = GlobalState.InstallFolder + @"\PrintUtility.exe";
                // The device is pdfwrite, the output is the PDF path and the input is the XPS
                // path; both paths are quoted so spaces in the install folder survive.
                proc.StartInfo.Arguments = "-sDEVICE=pdfwrite -sOutputFile=\"" + pdfpath + "\" -dNOPAUSE \"" + xpspath + "\"";
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;                
                proc.Start();
                // Blocks the calling thread until the converter exits, so the XPS is deleted only
                // once conversion has finished.
                proc.WaitForExit();

                if (System.IO.File.Exists(xpsFilePath))
                {
                    System.IO.File.Delete(xpsFilePath);
                }
                // lastSavedFile is set whatever the argument, and OpenEmailComposer attaches it.
                this.lastSavedFile = pdfpath;
                if ((b == "PDF"))
                {
                    if (MessageBox.Show("File Created At the Location :- " + pdfpath + "\r\nDo you want to Open it?", "Question", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        this.OpenFileWithShell(pdfpath);
                    }
                }
            }
        }

        /// <summary>
        /// With UseShellExecute and the "Open" verb, the shell opens the file in whatever
        /// application is tied to its extension.
        /// </summary>
        internal void OpenFileWithShell(string b)
        {
            ProcessStartInfo Proc = new ProcessStartInfo();
            Proc.UseShellExecute = true;
            Proc.Verb = "Open";
            Proc.CreateNoWindow = true;
            Proc.WindowStyle = ProcessWindowStyle.Hidden;
            Proc.FileName = b;
            Process.Start(Proc);
        }

        /// <summary>
        /// Every *.db path under SetDBPath\Data is passed to A.AddFileStem, and the resulting
        /// FileNames list is sorted before it becomes the combo box source.
        /// </summary>
        private void LoadDatabaseFiles()
        {
            Fixedpagelayout.FileListHolder A = new Fixedpagelayout.FileListHolder();
            A.FileNames = new System.Collections.Generic.List<string>();

            ArrayHelpers.ForEachItem<string>(System.IO.Directory.GetFiles(System.IO.Path.Combine(DallaRa.GlobalFunction.SetDBPath, "Data"), "*.db"), A.AddFileStem);
            A.FileNames.Sort();

            // SuppressEvents covers only the ItemsSource swap. Selecting index 0 comes after the
            // flag is cleared, so the selection handler acts on it.
            this.SuppressEvents = true;

            // Setting ItemsSource to null first forces the combo box to rebind, because a List
            // raises no change notifications.
            this.researchControl.PageSelectComboBox.ItemsSource = null;
            this.researchControl.PageSelectComboBox.ItemsSource = A.FileNames;
            this.SuppressEvents = false;
            this.researchControl.PageSelectComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Acts only while datesReady is false. RestoreSelectedDate clears the flag just for its
        /// own write to the picker and sets it true afterwards, so later calls return early until
        /// the flag is cleared again.
        /// </summary>
        public void SyncSelectedDate()
        {
            if (this.datesReady)
            {
                return;
            }
            // RestoreSelectedDate splits this text on '/' as day, month and year, so both methods
            // must keep the same layout. Value throws when the picker has no date.
            GlobalState.SqlCache.BirthPlace = this.researchControl.BirthDatePicker.SelectedDate.Value.ToString("dd/MM/yyyy");
            // Here OuterCall spans the whole loop, not each child. Only frames with package type
            // 14 and main option 11 receive the picker's date.
            FrmShow.OuterCall = true;
            for (int i = 0; i < this.ChartGrid.Children.Count; i++)
            {
                if (this.ChartGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    byte PkgType = ((FrmShow)this.ChartGrid.Children[i]).gPackageType;
                    byte PkgMain = ((FrmShow)this.ChartGrid.Children[i]).optMain;
                    byte PkgSub = ((FrmShow)this.ChartGrid.Children[i]).optSub;

                    if ((PkgType == 14) && (PkgMain == 11))
                    {
                        ((FrmShow)this.ChartGrid.Children[i]).afla.SelectedDate = this.researchControl.BirthDatePicker.SelectedDate;
                    }
                }
            }
            FrmShow.OuterCall = false;
        }

        public void RestoreSelectedDate()
        {
            this.datesReady = false;
            // Parts 2, 1 and 0 of the stored text are the year, month and day for the DateTime
            // constructor.
            this.researchControl.BirthDatePicker.SelectedDate = new DateTime(System.Convert.ToInt32(GlobalState.SqlCache.BirthPlace.Split('/')[2]), System.Convert.ToInt32(GlobalState.SqlCache.BirthPlace.Split('/')[1]), System.Convert.ToInt32(GlobalState.SqlCache.BirthPlace.Split('/')[0]));
            this.datesReady = true;
        }

        /// <summary>
        /// Returns true when Data/&lt;name&gt;.db exists. Otherwise it takes the first *.db whose
        /// stem starts with "Res_", rewrites the name to that stem and still returns false. When no
        /// such file exists, the name is unchanged, so false does not tell whether the name
        /// changed.
        /// </summary>
        private bool TryResolveDbName(ref string b)
        {
            bool xAns = false;
            string DbPath = DallaRa.GlobalFunction.SetDBPath + "/Data";
            if (System.IO.File.Exists(DbPath + "/" + b + ".db"))
            {
                xAns = true;
            }
            else
            {
                string[] FilesArr;
                foreach (string file in System.IO.Directory.GetFiles(DbPath, "*.db"))
                {
                    FilesArr = file.Split('\\');

                    // The stem is the text before the first '.' in the last '\'-separated segment,
                    // so "…\Data\Res_A.db" gives "Res_A" and "a.b.db" gives "a".
                    if ((FilesArr[FilesArr.Length - 1].Split('.')[0].StartsWith("Res_")))
                    {
                        xAns = false;
                        b = FilesArr[FilesArr.Length - 1].Split('.')[0];
                        break;
                    }                    
                }
            }
            
            return xAns;
        }

        /// <summary>
        /// Each entry is the file stem prefixed with two backslash characters. HandleFileSelection
        /// strips that prefix again to get chartKey.
        /// </summary>
        private void LoadDirectoryList()
        {
            string DbPath = DallaRa.GlobalFunction.SetDBPath + "/Data";
            string[] FilesArr = System.IO.Directory.GetFiles(DbPath, "*.db");
            this.DatabaseFiles.Clear();
            foreach (string file in FilesArr)
            {
                string[] SplitArr = file.Split('\\');
                this.DatabaseFiles.Add("\\\\" + SplitArr[SplitArr.Length - 1].Split('.')[0]);
            }
            this.DatabaseFiles.Sort();
            this.SuppressEvents = true;

            // The same DatabaseFiles instance is reused, so clearing ItemsSource first is what
            // makes the combo box show the refilled list.
            this.researchControl.PageSelectComboBox.ItemsSource = null;
            this.researchControl.PageSelectComboBox.ItemsSource = this.DatabaseFiles;
            // The selection holds only if SqlCache.DataBaseName matches an entry exactly, prefix
            // included.
            this.researchControl.PageSelectComboBox.SelectedItem = GlobalState.SqlCache.DataBaseName;
            this.SuppressEvents = false;

            // Browsing restarts at the top: page text "*", an empty path and the path array "0".
            this.browseMode = true;
            this.researchControl.PageNumberTextBox.Text = "*";
            this.currentPath = "";
            this.currentPathArray = "0";
        }

        /// <summary>
        /// In browse mode the choice is a database file; otherwise a choice starting with a
        /// backslash is a subdirectory of the current FileIndex. This method never changes
        /// browseMode.
        /// </summary>
        public void HandleFileSelection()
        {
            if (this.SuppressEvents)
            {
                return;
            }
            if (this.browseMode)
            {
                // All backslashes are removed and the text is trimmed, so an entry of two
                // backslashes plus "Charts" gives the key "Charts".
                this.chartKey = this.researchControl.PageSelectComboBox.SelectedItem.ToString().Replace("\\", "").Trim();
                this.LoadFile(this.chartKey);
                this.researchControl.PageNumberTextBox.Text = this.acwa;
                // Caret, scroll, focus and selection start all go to the end, so the end of a long
                // path stays in view.
                this.researchControl.PageNumberTextBox.CaretIndex = this.researchControl.PageNumberTextBox.Text.Length;
                this.researchControl.PageNumberTextBox.ScrollToEnd();
                this.researchControl.PageNumberTextBox.Focus();
                this.researchControl.PageNumberTextBox.SelectionStart = this.researchControl.PageNumberTextBox.Text.Length;
                this.currentPath = this.acwa;
                // A new database clears the event, column, group and subgroup names kept in
                // SqlCache.
                GlobalState.SqlCache.EventColumnName = "";
                GlobalState.SqlCache.EventName = "";
                GlobalState.SqlCache.ColumnName = "";
                GlobalState.SqlCache.GroupName = "";
                GlobalState.SqlCache.SubGroupName = "";
            }
            else
            {
                string SubDirName = this.researchControl.PageSelectComboBox.SelectedItem.ToString();
                if (SubDirName.StartsWith("\\"))
                {
                    // Single quotes in the name are doubled so they stay inside the SQL string
                    // literal. FileIndex is the parent directory number.
                    string SqlText = "Select SubDirNo from LeoPalmData where DirNo=" + this.FileIndex + " and SubDirName like '" + SubDirName.Replace("'", "''") + "'";
                    // The scalar becomes the new FileIndex; a null scalar converts to 0.
                    this.FileIndex = System.Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(SqlText, "Data\\" + this.chartKey, false));
                    this.LoadDirNoData();
                    this.currentPath = this.currentPath + SubDirName;
                    this.researchControl.PageNumberTextBox.Text = this.currentPath;
                    this.researchControl.PageNumberTextBox.CaretIndex = this.researchControl.PageNumberTextBox.Text.Length;
                    this.researchControl.PageNumberTextBox.ScrollToEnd();
                    this.researchControl.PageNumberTextBox.Focus();
                    this.researchControl.PageNumberTextBox.SelectionStart = this.researchControl.PageNumberTextBox.Text.Length;
                    // The path array grows by one number per level, so "0" with sub-directory
                    // number 7 becomes "0,7".
                    this.currentPathArray = this.currentPathArray + "," + this.FileIndex.ToString();
                }
            }
            GlobalState.SqlCache.PathArray = this.currentPathArray;
            GlobalState.SqlCache.PathName = this.currentPath;

            // Cached texts are cleared only when the selected database differs from the last one
            // recorded in LastDataBaseName.
            if (GlobalState.SqlCache.DataBaseName != GlobalState.SqlCache.LastDataBaseName)
            {
                GlobalState.SqlCache.EventColumnName = "";
                GlobalState.SqlCache.EventName = "";
                GlobalState.SqlCache.ColumnName = "";
                GlobalState.SqlCache.GroupName = "";
                GlobalState.SqlCache.SubGroupName = "";
                GlobalState.SqlCache.LastDataBaseName = GlobalState.SqlCache.DataBaseName;
            }


            this.RebuildColumnLists();
            this.ApplySelections();
        }

        /// <summary>
        /// Column names are read twice and each read passes through three filters, one set for
        /// transit columns and one for event columns. Display names drop everything up to the first
        /// underscore, and a name without one is kept whole because IndexOf returns -1. For
        /// example, with 3 planet names, index 3 holds "ab_X" in ColumnNameList and "X" in the
        /// state list.
        /// </summary>
        private void RebuildColumnLists()
        {
            string[] AllColumnArr = ChartDataBuilder.GetColumnNames(this.chartKey, "LeoPalmData", "Columns");
            string[] TransArr = AllColumnArr
                .Where(HasUnderscoreAtThird)
                .Where(IsNotPdCodeA)
                .Where(IsNotEventCode)
                .ToArray();

            string[] PrediArr = ChartDataBuilder.GetColumnNames(this.chartKey, "LeoPalmData", "Columns")
                .Where(HasUnderscoreAtThirdB)
                .Where(IsNotPdCodeB)
                .Where(IsNotPackageCode)
                .ToArray();

            // Planet names come first in both arrays, followed by transit columns, so indexes line
            // up between ColumnNameList and the displayed list.
            string[] tmp1 = new string[TransArr.Length + GlobalState.SqlCache.PlanetNames.Length];
            string[] tmp2 = new string[PrediArr.Length + 1];

            GlobalState.SqlCache.ColumnNameList = new string[TransArr.Length + GlobalState.SqlCache.PlanetNames.Length];
            GlobalState.SqlCache.EventColumnList = new string[PrediArr.Length + 1];

            for (int i = 0; i < GlobalState.SqlCache.PlanetNames.Length; i++)
            {
                GlobalState.SqlCache.ColumnNameList[i] = GlobalState.SqlCache.PlanetNames[i];
                tmp1[i] = GlobalState.SqlCache.PlanetNames[i];
            }

            for (int i = 0; i < TransArr.Length; i++)
            {
                GlobalState.SqlCache.ColumnNameList[i + GlobalState.SqlCache.PlanetNames.Length] = TransArr[i];
                // Displayed names drop everything up to the first underscore; ColumnNameList keeps the
                // full column name.
                tmp1[i + GlobalState.SqlCache.PlanetNames.Length] = TransArr[i].Substring(TransArr[i].IndexOf('_') + 1);
            }

            // Index 0 of the event list is always "No Event", so event column i sits at index i +
            // 1.
            GlobalState.SqlCache.EventColumnList[0] = "No Event";
            tmp2[0] = "No Event";
            for (int i = 0; i < PrediArr.Length; i++)
            {
                GlobalState.SqlCache.EventColumnList[i + 1] = PrediArr[i];
                tmp2[i + 1] = PrediArr[i].Substring(PrediArr[i].IndexOf('_') + 1);
            }

            // IsConnected is true only while the state and day combo boxes are refilled and the
            // day selection returns to "No Event".
            GlobalState.IsConnected = true;
            this.researchControl.StateComboBox.ItemsSource = null;
            this.researchControl.StateComboBox.ItemsSource = tmp1;

            this.researchControl.DayComboBox.ItemsSource = null;
            this.researchControl.DayComboBox.ItemsSource = tmp2;
            this.researchControl.DayComboBox.SelectedIndex = 0;
            GlobalState.IsConnected = false;

            this.RebuildEventChecklist(tmp2);
            // Both labels show the row count of ResultTableOne.
            this.researchControl.PageTypeLabel.Content = this.researchControl.ItemLabel.Content = GlobalState.SqlCache.ResultTableOne.Rows.Count;
            ResetDisplay();
        }

        /// <summary>
        /// Adds one unchecked, themed CheckBox per name, leaving out "No Event", after clearing the
        /// list.
        /// </summary>
        private void RebuildEventChecklist(string[] b)
        {
            this.researchControl.ItemListBox.Items.Clear();

            for (int i = 0; i < b.Length; i++)
            {
                if (b[i] != "No Event")
                {
                    CheckBox chk = new CheckBox();
                    chk.Content = b[i];
                    chk.IsChecked = false;
                    chk.Foreground = new SolidColorBrush(GlobalState.FontScheme.DropDownForeground);
                    chk.Background = new SolidColorBrush(GlobalState.FontScheme.DropDownBackground);
                    this.researchControl.ItemListBox.Items.Add(chk);
                }
            }

        }

        /// <summary>
        /// Collects the checked event names into a comma list, for example checked "A" and "B" with
        /// EventName "B" give "A". BuildGroupedTable receives that list along with ResultTableOne
        /// and EventName.
        /// </summary>
        public void ApplyEventFilter()
        {
            string SelEvents = "";
            DataTable tmp =new DataTable();
            tmp = GlobalState.SqlCache.ResultTableOne;
            for (int i = 0; i < this.researchControl.ItemListBox.Items.Count; i++)
            {
                if (((System.Windows.Controls.CheckBox)this.researchControl.ItemListBox.Items[i]).IsChecked.Value)
                {
                    // The event already in EventName is skipped; when EventName is "No Event"
                    // nothing is added at all.
                    if ((((System.Windows.Controls.CheckBox)this.researchControl.ItemListBox.Items[i]).Content.ToString() != GlobalState.SqlCache.EventName) && (GlobalState.SqlCache.EventName!="No Event"))
                    {
                        SelEvents += ((System.Windows.Controls.CheckBox)this.researchControl.ItemListBox.Items[i]).Content.ToString() + ",";
                    }
                }
            }
            // Removes the trailing comma; with no events collected there is nothing to group.
            if (SelEvents.Length == 0)
            {
                return;
            }
            SelEvents = SelEvents.Substring(0, SelEvents.Length - 1);
            tmp = this.calculator.BuildGroupedTable(GlobalState.SqlCache.ResultTableOne, SelEvents, GlobalState.SqlCache.EventName);
            // The grouped table is adopted only when it has more rows than ResultTableOne;
            // otherwise nothing changes.
            if (tmp.Rows.Count > GlobalState.SqlCache.ResultTableOne.Rows.Count ) 
                {
                GlobalState.SqlCache.ResultTableOne = new DataTable();
                GlobalState.SqlCache.ResultTableOne = tmp;
                GlobalState.SqlCache.ResearchRecords = new DataTable();
                GlobalState.SqlCache.TestRecords = new DataTable();
                GlobalState.SqlCache.MatchRecords = new DataTable();
                GlobalState.SqlCache.TestMatchRecords = new DataTable();
                // The four record tables get only the new columns' names and types; they start
                // with no rows.
                for (int j = 0; j < GlobalState.SqlCache.ResultTableOne.Columns.Count; j++)
                {
                    GlobalState.SqlCache.ResearchRecords.Columns.Add(new System.Data.DataColumn(GlobalState.SqlCache.ResultTableOne.Columns[j].ColumnName, GlobalState.SqlCache.ResultTableOne.Columns[j].DataType));
                    GlobalState.SqlCache.TestRecords.Columns.Add(new System.Data.DataColumn(GlobalState.SqlCache.ResultTableOne.Columns[j].ColumnName, GlobalState.SqlCache.ResultTableOne.Columns[j].DataType));
                    GlobalState.SqlCache.MatchRecords.Columns.Add(new System.Data.DataColumn(GlobalState.SqlCache.ResultTableOne.Columns[j].ColumnName, GlobalState.SqlCache.ResultTableOne.Columns[j].DataType));
                    GlobalState.SqlCache.TestMatchRecords.Columns.Add(new System.Data.DataColumn(GlobalState.SqlCache.ResultTableOne.Columns[j].ColumnName, GlobalState.SqlCache.ResultTableOne.Columns[j].DataType));

                }
                // ItemLabel shows what BuildFilteredRows returns, and ApplySelections then runs on
                // the new table.
                this.researchControl.ItemLabel.Content = this.BuildFilteredRows();
                this.ApplySelections();
                }
        }

        /// <summary>
        /// Runs only after OK. The wait cursor is shown while column names and directory data are
        /// loaded and the column lists are rebuilt, then cleared.
        /// </summary>
        public void ComputePlanetDegrees()
        {
            if (MessageBox.Show("Planet Degree computation will take few minutes.", "Alert", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk)==  MessageBoxResult.OK)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // An existing calculator is kept, so ApplyEventFilter's grouping uses the same
                // instance.
                this.calculator = this.calculator ?? new ChartDataBuilder();
                this.calculator.LoadColumnNames(this.chartKey);
                this.LoadDirNoData();
                Mouse.OverrideCursor = Cursors.Wait;
                this.RebuildColumnLists();
                this.ApplySelections();
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// ZoneHours and ZoneMinutes each flip on their own: 0 becomes 1 and any other value
        /// becomes 0, so both are valid indexes into the two labels. For example, 0 and 1 become 1
        /// and 0, showing "Female" and "Male".
        /// </summary>
        public void ToggleGenderLabels()
        {
            if (GlobalState.SqlCache.ZoneHours == 0)
            {
                GlobalState.SqlCache.ZoneHours = 1;
            }
            else
            {
                GlobalState.SqlCache.ZoneHours = 0;
            }
            if (GlobalState.SqlCache.ZoneMinutes == 0)
            {
                GlobalState.SqlCache.ZoneMinutes = 1;
            }
            else
            {
                GlobalState.SqlCache.ZoneMinutes = 0;
            }
            string[] CodeArr = { "Male", "Female" };
            this.researchControl.ExtraTextBlockA.Text = CodeArr[GlobalState.SqlCache.ZoneHours];
            this.researchControl.ExtraTextBlockB.Text = CodeArr[GlobalState.SqlCache.ZoneMinutes];

            // The selected tab must exist, and its content must be a Grid or null, or the cast
            // throws.
            Grid Contr = (Grid)(((TabItem)(this.TableTabs.SelectedItem)).Content);

            if ((Contr != null))
            {
                this.ApplyFrameAction(Contr);
            }

            // Page states are updated whether or not a frame action ran.
            this.UpdatePageStates();
        }


        /// <summary>
        /// Stores the flag in UseHouseSystem and applies the selections again at once.
        /// </summary>
        public void SetFilterFlag(bool b)
        {
            GlobalState.SqlCache.UseHouseSystem = b;
            this.ApplySelections();
        }

    }
}
