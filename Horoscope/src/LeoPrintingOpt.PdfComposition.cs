/*
 * Fills the print-options lists from the LeoMaster database and turns the rendered horoscope PDF
 * into files ready to print. While any list is rebuilt, the shared updatingControls flag is set,
 * so the selection handlers here that check it return early instead of saving half-built choices.
 * OnPrintClick renders the chart and exports it to a PDF. It can add leading blank pages or keep
 * only a chosen page range, then it lays the pages out with ComposeSheetPdf, or with
 * ComposeSequentialPdf followed by ComposeOrderedPdf for multi-sheet booklets. Every composer
 * reads the same page-size, margin and mode fields and names its output after the model text in
 * anib and the export counter anee.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using DallaRa;
using System.Resources;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrintingOpt.xaml
    /// </summary>
    public sealed partial class LeoPrintingOpt : UserControl
    {
        /// <summary>
        /// Fills both colour-scheme lists with every scheme name whose DisplayFlag is at least
        /// MinDisplayFlag, and loads the settings of the scheme flagged as selected into
        /// GlobalState.FontScheme.
        /// </summary>
        public void LoadSchemes()
        {
            string query = "select * from colormaster where " + "DisplayFlag>=" + GlobalState.MinDisplayFlag;
            DataTable schemes = new DataTable();
            schemes = DBModule.GetDataTable(query, "LeoMaster", true);

            // Set before the lists are cleared so that any selection events raised by Clear, Add
            // and the SelectedItem assignments below are ignored by handlers that check the flag.
            updatingControls = true;

            this.anju.Items.Clear();
            this.optionsComboBox4.Items.Clear();
            for (int row = 0; row < schemes.Rows.Count; row++)
            {
                // The flag is compared as text, so only a value whose string form is exactly
                // "True" counts. If several rows match, each one reloads FontScheme and the last
                // matching row wins.
                if (schemes.Rows[row]["SchSelected"].ToString() == "True")
                {
                    GlobalState.FontScheme = GlobalState.LoadColorSettings(schemes.Rows[row]["SchName"].ToString());
                }
                this.anju.Items.Add(schemes.Rows[row]["SchName"].ToString());
                this.optionsComboBox4.Items.Add(schemes.Rows[row]["SchName"].ToString());
            }
            // The print and display lists share the same items, but each gets its own saved
            // scheme. A saved name that is not in the list leaves that box with nothing selected.
            this.optionsComboBox4.SelectedItem = GlobalState.PrintColorScheme;
            this.anju.SelectedItem = GlobalState.DisplayColorScheme;
            updatingControls = false;
        }

        /// <summary>
        /// Offers the years 1900 through 2100 (offsets 0 to 200 inclusive, 201 entries) and
        /// preselects the current year.
        /// </summary>
        private void LoadYears()
        {
            updatingControls = true;
            // anem holds the base year that each offset is added to, and it stays set for other
            // code of the class to read.
            anem = 1900;
            this.anio.Items.Clear();
            for (int offset = 0; offset <= 200; offset++)
            {
                this.anio.Items.Add(anem + offset);
            }
            // The items are boxed ints, so the current year as an int matches its entry by value.
            // A year outside 1900 to 2100 would leave nothing selected.
            this.anio.SelectedItem = DateTime.Now.Year;
            updatingControls = false;
        }

        /// <summary>
        /// Fills two yes/no style lists with the two segments of the localized TrueFalseStr
        /// resource, placing segment index 1 first and segment index 0 second.
        /// </summary>
        private void LoadFlagOptions()
        {
            updatingControls = true;

            // ExpandTemplateSegments is called once for each entry. The segment at index 1 becomes
            // options[0] and is therefore the default selection below.
            string[] options = { GlobalState.ExpandTemplateSegments(andi.GetString("TrueFalseStr"), ref andi)[1], GlobalState.ExpandTemplateSegments(andi.GetString("TrueFalseStr"), ref andi)[0] };

            this.astroComboBox13.Items.Clear();
            this.anle.Items.Clear();
            this.astroComboBox13.Items.Clear();
            this.anle.Items.Clear();
            for (int index = 0; index < options.Length; index++)
            {
                this.astroComboBox13.Items.Add(options[index]);
                this.anle.Items.Add(options[index]);
            }
            this.astroComboBox13.SelectedItem = options[0];
            this.anle.SelectedItem = options[0];
            updatingControls = false;
        }

        private void UpdatePageRange()
        {
            // Both controls are switched off first, so they stay disabled whenever package code 6
            // is not installed.
            this.anip.IsEnabled = false;
            this.aniq.IsEnabled = false;
            // The page range controls are enabled only when package code 6 is present in
            // InstalledPackageTypes. The range offers 0 to 249 and starts at 0.
            if (GlobalState.InstalledPackageTypes.Contains((byte)6))
            {
                this.anip.IsEnabled = true;
                this.aniq.IsEnabled = true;
                // The guard covers the rebuild of aniq and the reset of its selection to the first
                // value, 0.
                updatingControls = true;
                this.aniq.Items.Clear();
                for (int value = 0; value < 250; value++)
                {
                    this.aniq.Items.Add(value);
                }
                this.aniq.SelectedIndex = 0;

                updatingControls = false;
            }
        }

        /// <summary>
        /// Loads the distinct f3 values of Astrology_Master, sorted, into anim, and preselects the
        /// saved end-page name.
        /// </summary>
        public void LoadCategories()
        {
            DataTable categories = DBModule.GetDataTable("select distinct f3 from Astrology_Master where " + "DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by f3", "LeoMaster", true);

            updatingControls = true;

            this.anim.Items.Clear();
            for (int row = 0; row < categories.Rows.Count; row++)
            {
                this.anim.Items.Add(categories.Rows[row]["f3"]);
            }
            // The saved name is applied only when at least one category exists. If the name is not
            // among the items, the box is left with no selection.
            if (this.anim.Items.Count > 0)
            {
                this.anim.SelectedItem = GlobalState.EndPageName;
            }

            updatingControls = false;
        }

        /// <summary>
        /// Reacts to a new chart package choice. It maps the chosen name to its package code,
        /// stores the code, refreshes the birth print layout for most codes, reloads the model list
        /// for that package, saves the choice and updates the birth panels.
        /// </summary>
        internal void OnPackageChanged(object sender, SelectionChangedEventArgs e)
        {
            if (updatingControls) { return; }

            // packageTypeNames and InstalledPackageTypes are parallel by index. If no name matches the selection,
            // andd keeps its previous package code.
            for (byte index = 0; index < GlobalState.InstalledPackageTypes.Length; index++)
            {
                if (packageTypeNames[index].Trim() == this.chartTypeCombo.SelectedItem.ToString())
                {
                    andd = GlobalState.InstalledPackageTypes[index];
                    break;
                }
            }
            GlobalState.PackageType = andd.ToString();
            // Package codes 3, 4 and 9 skip the birth-print refresh of the enclosing
            // Fixedpagelayout, while every other code calls UpdateBirthPrint(1).
            // ArrayHelpers.FindAncestor is expected to find that layout above this control.
            if (andd != 4 && andd != 9 && andd != 3)
            {
                ArrayHelpers.FindAncestor<Fixedpagelayout>(this).UpdateBirthPrint(1);
            }

            string query = "Select ModelName from ModelMaster where PackageNo=" + andd + " and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by ModelName";
            // In MixMode the model list is limited to the four fixed model names in the IN clause,
            // instead of all models of the package above MinDisplayFlag.
            if (GlobalState.CalculationMode == "MixMode")
            {
                query = "Select ModelName from ModelMaster where PackageNo=" + andd + " and ModelName in ('FreeKundli','T-H0','FreeMatching','M0')";
            }

            DataTable models = DBModule.GetDataTable(query, "LeoMaster", true);
            // updatingControls is set while the list is rebuilt, so the selection handlers that fire on Clear
            // and Add return early instead of saving half-built state.
            updatingControls = true;

            this.ania.Items.Clear();
            // "Clear" is always item 0. OnModelChanged treats index 0 as a request to empty the
            // chosen model text, so the real models start at index 1.
            this.ania.Items.Add("Clear");
            for (int row = 0; row < models.Rows.Count; row++)
            {
                this.ania.Items.Add(models.Rows[row]["ModelName"]);
            }

            updatingControls = false;

            // Runs only after updatingControls is cleared, so the package is saved once, after the
            // model list is complete.
            SaveOption("Package", GlobalState.PackageType, GlobalState.PackageType);

            UpdateBirthPanels(true);
        }
        /// <summary>
        /// Returns at once while lists are rebuilt, and outside that it takes no further action
        /// either.
        /// </summary>
        void ResetSelectionState(object sender, SelectionChangedEventArgs e)
        {
            if (updatingControls) { return; }
        }

        /// <summary>
        /// Derives the single- or two-sided state from the margin selection, maps it together with
        /// angn and the page-total override to GlobalState.PrintOption, and then relays out the
        /// page slots.
        /// </summary>
        void UpdateSides()
        {
            // Margin index 0 means single-sided (singleSided) and any other index means two-sided (twoSided).
            if (marginCombo.SelectedIndex == 0) { singleSided = true; twoSided = false; }
            else { singleSided = false; twoSided = true; }

            // Mapping: single-sided with angn gives 0, two-sided with angn gives 1, two-sided
            // without angn gives 2, and any page-total override gives 3. Single-sided without angn
            // and without an override matches no branch, so PrintOption keeps its previous value.
            if (singleSided && !hasTotalPagesOverride && angn) { GlobalState.PrintOption = 0; }
            else if (!singleSided && !hasTotalPagesOverride && angn) { GlobalState.PrintOption = 1; }
            else if (!singleSided && !hasTotalPagesOverride && !angn) { GlobalState.PrintOption = 2; }
            else if (hasTotalPagesOverride) { GlobalState.PrintOption = 3; }

            LayoutPageSlots();
        }

        /// <summary>
        /// Export path that works on one PDF file in place. It creates and logs the file,
        /// optionally keeps only the requested pages, re-lays it out either paired or sequentially,
        /// and then prints it, either whole or as front and back halves.
        /// </summary>
        void ExportPdf()
        {
            PdfSharp.Pdf.PdfDocument document = default(PdfSharp.Pdf.PdfDocument);
            // sourcePath and targetPath are the same file, so each Save below overwrites the
            // result of the step before it, and the next step reads that new content.
            string pdfPath = printPreview.CreatePdfFile();
            string sourcePath = pdfPath; string targetPath = pdfPath;

            printPreview.LogPrintAccount(pdfPath);

            // A non-empty page range in aniw narrows the file to the selected pages. A failure
            // only shows a message, and the export then continues with the file as it was.
            if (aniw.Text != "")
            {
                try
                {
                    PdfSharp.Pdf.PdfDocument selected = ExtractSelectedPages(sourcePath);
                    document = selected;
                    document.Save(targetPath);
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show("Page rage Incorrect\r\n" + ex.Message);
                }
            }

            PdfSharp.Pdf.PdfDocument output;

            // With the page-total override, the file is read through PadPagesToMultipleOfFour so
            // the paired layout gets whole sheets. Without it, the file is opened as it is.
            if (hasTotalPagesOverride) { output = PadPagesToMultipleOfFour(sourcePath); }
            else { output = OpenPdf(sourcePath); }

            try
            {
                output.Save(targetPath);
                // The paired or sequential layout is built from the file just saved at targetPath,
                // and its result replaces that file again.
                if (hasTotalPagesOverride) { output = CreatePairedPdf(targetPath); }
                else { output = CreateSequentialPdf(targetPath); }
                output.Save(targetPath);

                // Front and back files are named after the trimmed model text and anee - 1. For
                // example, model "K1" with anee 5 gives "...\Horoscope\K1_4Front.pdf".
                string basePath = GlobalState.InstallFolder + "\\Horoscope\\" + anib.Text.Trim() + "_" + (anee - 1);
                // For two-sided printing with angn, parity "1" pages go to the Front file and
                // parity "2" pages go to the Back file. The user is asked to turn the paper over
                // between the two print jobs.
                if (angn && twoSided)
                {
                    output = ExtractPageParity(targetPath, "1"); output.Save(basePath + "Front.pdf"); PrintFile(basePath + "Front.pdf");
                    System.Windows.MessageBox.Show("Please reverse the pages and press Ok");
                    output = ExtractPageParity(targetPath, "2"); output.Save(basePath + "Back.pdf"); PrintFile(basePath + "Back.pdf");
                }
                else
                {
                    PrintFile(targetPath);
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Something went wrong. No PDF is created.\r\n" + ex.Message);
            }
            // Reached after both the success and the error paths, so the wait cursor set before
            // the export is cleared. An exception thrown before the try blocks would skip this
            // line.
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Print button handler. It renders the horoscope with the print colour, border and font
        /// schemes, exports it to a PDF, adjusts that file, and hands it to the composer that
        /// matches sheetCount. Each composer is called with outputMode 1, which reports the file
        /// location instead of printing.
        /// </summary>
        private void OnPrintClick(object sender, RoutedEventArgs e)
        {
            string pdfPath; pdfPath = "";
            Mouse.OverrideCursor = Cursors.Wait;
            PrintHoroscope(GlobalState.PrintColorScheme, GlobalState.PrintBorderName, GlobalState.PrintFontScheme); printWindow.Close();
            // ExportPdf fills pdfPath through the ref argument and returns the counter kept in
            // anee. The output names built later use anee - 1.
            anee = printPreview.ExportPdf("PDF", ref pdfPath);

            // Blank pages are inserted only for the booklet layouts (sheetCount of 2 or more). Inserting
            // at index 0, 1, 2 and so on puts ankb.Text blank pages at the very start, ahead of
            // page 1.
            if (sheetCount >= 2 && ankb.Text != "" && Convert.ToInt32(ankb.Text) > 0)
            {
                PdfSharp.Pdf.PdfDocument document = PdfSharp.Pdf.IO.PdfReader.Open(pdfPath);
                for (int index = 0; index < Convert.ToInt32(ankb.Text); index++)
                {
                    document.InsertPage(index, new PdfSharp.Pdf.PdfPage());
                }
                document.Save(pdfPath);
            }

            // Page-range selection applies only to layouts with fewer than two sheets. Booklet
            // layouts keep every page, so their page order stays complete.
            if (aniw.Text != "" && sheetCount < 2)
            {
                try
                {
                    PdfSharp.Pdf.PdfDocument selected = ExtractSelectedPages(pdfPath);
                    selected.Save(pdfPath);
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show("Page rage Incorrect\r\n" + ex.Message);
                }
            }

            // For sheetCount of 0 or less, ComposeSheetPdf matches neither of its branches and
            // writes no file.
            if (sheetCount < 2) { ComposeSheetPdf(pdfPath, 1); }
            else
            {
                // ComposeSequentialPdf and ComposeOrderedPdf both save to the same outputName +
                // ".pdf", so the ordered booklet overwrites the sequential file. The two Compute
                // layout calls must run first, because they fill the grids that ComposeOrderedPdf
                // reads.
                ComposeSequentialPdf(pdfPath, 1); ComputeFrontLayout(); ComputeBackLayout();
                PdfSharp.Drawing.XPdfForm form = PdfSharp.Drawing.XPdfForm.FromFile(pdfPath);
                // The page order is built from the page count of the exported source at pdfPath,
                // the same file ComposeOrderedPdf draws from.
                BuildPageOrder(form.PageCount);
                ComposeOrderedPdf(pdfPath, 1);
            }

            Mouse.OverrideCursor = null;
            // chartNameBox shows the export counter that was returned, which is one higher than
            // the suffix used in the file names.
            chartNameBox.Text = anee.ToString();
            isCancelled = false;
        }

        /// <summary>
        /// Lays out the source pages on output sheets. sheetCount above 1 places two cells side by
        /// side, and sheetCount equal to 1 places one cell per page. layoutMode then chooses
        /// booklet or simple order, and duplexMode chooses one interleaved file or separate front
        /// and back files. Values outside these cases write nothing.
        /// </summary>
        private void ComposeSheetPdf(string sourcePath, int outputMode)
        {
            PdfSharp.Pdf.PdfDocument document = new PdfSharp.Pdf.PdfDocument();
            document.PageLayout = PdfSharp.Pdf.PdfPageLayout.SinglePage;
            PdfSharp.Pdf.PdfPage page; PdfSharp.Drawing.XGraphics graphics; PdfSharp.Drawing.XRect rect;
            PdfSharp.Drawing.XPdfForm form = PdfSharp.Drawing.XPdfForm.FromFile(sourcePath);

            // Every size goes through FromPoints and is then multiplied by 72, so page size,
            // margins and gap all end up in the one unit used for the XRect math.
            double pageWidth = FromPoints(Convert.ToDouble(bindingPageSize[0])) * 72;
            double pageHeight = FromPoints(Convert.ToDouble(bindingPageSize[1])) * 72;

            // bindingMargins holds left, right, top and bottom in that order. Back pages start at
            // the right margin instead of the left, so the margins mirror across the binding.
            double leftMargin = FromPoints(Convert.ToDouble(bindingMargins[0])) * 72;      //Left
            double rightMargin = FromPoints(Convert.ToDouble(bindingMargins[1])) * 72;      //Right

            double topMargin = FromPoints(Convert.ToDouble(bindingMargins[2])) * 72;     //Top
            double bottomMargin = FromPoints(Convert.ToDouble(bindingMargins[3])) * 72;     //Bottom

            double columnGap = 0;       //Gap in column
            double rowGap = 0;       //Gap in row

            // The column gap is taken from the third comma-separated field of anfy[0] and stays 0
            // when anfy[0] is empty. The row gap is always 0.
            if (anfy[0].Length > 0) { columnGap = FromPoints(Convert.ToDouble(anfy[0].Split(',')[2])) * 72; }

            // layoutPageCount keeps the real source page count for other code. pageCount itself
            // may be rounded up below for padding.
            int pageCount = form.PageCount; this.layoutPageCount = pageCount;

            int rows = 1; int columns = 1; int column = 1; int row = 1; int firstPage = 1;

            double cellWidth = 0; double cellHeight = 0;
            double offsetX = 0;
            // The output base name is the model text with "~" removed and ":" turned into ",",
            // then "_" and anee - 1. Each layout adds its own suffix such as _book, _bookFront or
            // _Front.
            string outputName = GlobalState.InstallFolder + "\\Horoscope\\" + anib.Text.Trim().Replace("~", "").Replace(':', ',') + "_" + (anee - 1);

            if (sheetCount > 1)
            {
                rows = 1; columns = 2;
                // Two columns share the width after the margins and one gap. For example, a 612
                // wide page with margins 36 and 36 and gap 12 gives (612 - 72 - 12) / 2 = 264 per
                // cell.
                cellWidth = (pageWidth - leftMargin - rightMargin - ((columns - 1) * columnGap)) / columns;
                cellHeight = (pageHeight - topMargin - bottomMargin - ((rows - 1) * rowGap)) / rows;

                switch (layoutMode)
                {
                    case 1:
                        if (sheetCount > 1)
                        {
                            // Rounds up to a whole number of 4-page sheets. For example, 10
                            // becomes (10 / 4) * 4 + 4 = 12. Slots past the real pages get no
                            // image, because each draw is guarded by the form's PageCount.
                            if (pageCount % 4 != 0) { pageCount = ((int)(pageCount / 4)) * 4 + 4; }
                        }

                        // duplexMode 1 writes front and back sides interleaved into one file. duplexMode 0
                        // writes the fronts and the backs as two separate files so they can be
                        // printed in two passes.
                        switch (duplexMode)
                        {
                            case 1:
                                // Booklet (saddle) order. With pageCount 8, sheet 1 has front 8|1
                                // and back 2|7, and sheet 2 has front 6|3 and back 4|5. Each sheet
                                // adds a front page and then a back page.
                                for (int sheet = 1; sheet <= pageCount / 4; sheet++)
                                {
                                    page = document.AddPage(); page.Width = pageWidth; page.Height = pageHeight; graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page);

                                    offsetX = leftMargin;

                                    // The left cell of the front counts down from the last page
                                    // and the right cell counts up from firstPage, both in steps
                                    // of 2 per sheet.
                                    int firstIndex = pageCount - 2 * (sheet - 1);
                                    int secondIndex = firstPage + 2 * (sheet - 1);

                                    column = 1;
                                    row = 1;
                                    double x = offsetX + ((column - 1) * (cellWidth + columnGap));
                                    double y = topMargin + ((row - 1) * (cellHeight + rowGap));
                                    form.PageNumber = firstIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }
                                    column = 2;
                                    x = offsetX + ((column - 1) * (cellWidth + columnGap));
                                    y = topMargin + ((row - 1) * (cellHeight + rowGap));
                                    form.PageNumber = secondIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }

                                    page = document.AddPage(); page.Width = pageWidth; page.Height = pageHeight; graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page);

                                    offsetX = rightMargin;

                                    // The left cell of the back counts up from page 2 and the
                                    // right cell counts down from pageCount - 1.
                                    firstIndex = firstPage + 1 + 2 * (sheet - 1);
                                    secondIndex = pageCount - 1 - 2 * (sheet - 1);

                                    column = 1;
                                    row = 1;
                                    x = offsetX + ((column - 1) * (cellWidth + columnGap));
                                    y = topMargin + ((row - 1) * (cellHeight + rowGap));
                                    form.PageNumber = firstIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }
                                    column = 2;
                                    x = offsetX + ((column - 1) * (cellWidth + columnGap));
                                    y = topMargin + ((row - 1) * (cellHeight + rowGap));
                                    form.PageNumber = secondIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }
                                }
                                document.Save(outputName + "_book.pdf");
                                if (outputMode == 1) { System.Windows.MessageBox.Show("File Created at Location: " + outputName + "_book.pdf"); }
                                else { PrintFile(outputName + "_book.pdf"); }
                                break;
                            case 0:
                                for (int sheet = 1; sheet <= pageCount / 4; sheet++)
                                {
                                    page = document.AddPage(); page.Width = pageWidth; page.Height = pageHeight; graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page);

                                    offsetX = leftMargin;

                                    int firstIndex = pageCount - 2 * (sheet - 1);
                                    int secondIndex = firstPage + 2 * (sheet - 1);

                                    column = 1;
                                    row = 1;
                                    double x = offsetX + ((column - 1) * (cellWidth + columnGap));
                                    double y = topMargin + ((row - 1) * (cellHeight + rowGap));
                                    form.PageNumber = firstIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }
                                    column = 2;
                                    x = offsetX + ((column - 1) * (cellWidth + columnGap));
                                    y = topMargin + ((row - 1) * (cellHeight + rowGap));
                                    form.PageNumber = secondIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }
                                }
                                document.Save(outputName + "_bookFront.pdf");
                                if (outputMode == 1) { System.Windows.MessageBox.Show("File Created at Location: " + outputName + "_bookFront.pdf"); }
                                else { PrintFile(outputName + "_bookFront.pdf"); }

                                // A new document is started so the back file holds only the back
                                // sides. The page indices repeat the back formulas of the
                                // interleaved case.
                                document = new PdfSharp.Pdf.PdfDocument();
                                for (int sheet = 1; sheet <= pageCount / 4; sheet++)
                                {
                                    page = document.AddPage(); page.Width = pageWidth; page.Height = pageHeight; graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page);

                                    offsetX = rightMargin;

                                    int firstIndex = firstPage + 1 + 2 * (sheet - 1);
                                    int secondIndex = pageCount - 1 - 2 * (sheet - 1);

                                    column = 1;
                                    row = 1;
                                    double x = offsetX + ((column - 1) * (cellWidth + columnGap));
                                    double y = topMargin + ((row - 1) * (cellHeight + rowGap));
                                    form.PageNumber = firstIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }
                                    column = 2;
                                    x = offsetX + ((column - 1) * (cellWidth + columnGap));
                                    y = topMargin + ((row - 1) * (cellHeight + rowGap));
                                    form.PageNumber = secondIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }
                                }
                                document.Save(outputName + "_bookBack.pdf");
                                if (outputMode == 1) { System.Windows.MessageBox.Show("File Created at Location: " + outputName + "_bookBack.pdf"); }
                                else
                                {
                                    // Before the back file is printed, the user is asked to turn
                                    // the printed stack over, and processes with the given name
                                    // are ended.
                                    System.Windows.MessageBox.Show("Please Revert the pages");
                                    KillProcessByName("AcroRd32");
                                    PrintFile(outputName + "_bookBack.pdf");
                                }
                                break;
                        }
                        break;
                    case 0:
                        {
                            // Simple two-cell order needs only an even page count. For example, 5
                            // becomes 6.
                            if (pageCount % 2 != 0) { pageCount = pageCount + 1; }
                            switch (duplexMode)
                            {
                                case 1:
                                    // Each source page n is placed in the right cell of front n,
                                    // and page pageCount + 1 - n in the left cell of back n. With
                                    // 6 pages the pairs are 1/6, 2/5 and 3/4. The left front cell
                                    // and the right back cell stay empty.
                                    for (int index = 1; index <= pageCount / 2; index++)
                                    {
                                        page = document.AddPage(); page.Width = pageWidth; page.Height = pageHeight; graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page);

                                        offsetX = leftMargin;

                                        // Only column 2 is drawn on the front. The column 1
                                        // coordinates computed just below are overwritten before
                                        // any drawing.
                                        int secondIndex = index;

                                        column = 1;
                                        row = 1;
                                        double x = offsetX + ((column - 1) * (cellWidth + columnGap));
                                        double y = topMargin + ((row - 1) * (cellHeight + rowGap));
                                        column = 2;
                                        x = offsetX + ((column - 1) * (cellWidth + columnGap));
                                        y = topMargin + ((row - 1) * (cellHeight + rowGap));
                                        form.PageNumber = secondIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }

                                        page = document.AddPage(); page.Width = pageWidth; page.Height = pageHeight; graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page);

                                        offsetX = rightMargin;

                                        int firstIndex = pageCount + 1 - index;

                                        column = 1;
                                        row = 1;
                                        x = offsetX + ((column - 1) * (cellWidth + columnGap));
                                        y = topMargin + ((row - 1) * (cellHeight + rowGap));
                                        form.PageNumber = firstIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }
                                    }
                                    document.Save(outputName + "_book.pdf");
                                    if (outputMode == 1) { System.Windows.MessageBox.Show("File Created at Location: " + outputName + "_book.pdf"); }
                                    else { PrintFile(outputName + "_book.pdf"); }
                                    break;
                                case 0:
                                    // Same pairing as the interleaved case above, split into a
                                    // front file holding pages 1 to pageCount/2 in the right cell,
                                    // and a back file.
                                    for (int index = 1; index <= pageCount / 2; index++)
                                    {
                                        page = document.AddPage(); page.Width = pageWidth; page.Height = pageHeight; graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page);
                                        offsetX = leftMargin;

                                        int secondIndex = index;

                                        row = 1;
                                        column = 2;
                                        double x = offsetX + ((column - 1) * (cellWidth + columnGap));
                                        double y = topMargin + ((row - 1) * (cellHeight + rowGap));
                                        form.PageNumber = secondIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }
                                    }
                                    document.Save(outputName + "_bookFront.pdf");
                                    if (outputMode == 1) { System.Windows.MessageBox.Show("File Created at Location: " + outputName + "_bookFront.pdf"); }
                                    else { PrintFile(outputName + "_bookFront.pdf"); }

                                    document = new PdfSharp.Pdf.PdfDocument();
                                    for (int index = 1; index <= pageCount / 2; index++)
                                    {
                                        page = document.AddPage(); page.Width = pageWidth; page.Height = pageHeight; graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page);
                                        offsetX = rightMargin;

                                        // The back of sheet n takes page pageCount + 1 - n, one per sheet.
                                        int firstIndex = pageCount + 1 - index;

                                        column = 1;
                                        row = 1;
                                        double x = offsetX + ((column - 1) * (cellWidth + columnGap));
                                        double y = topMargin + ((row - 1) * (cellHeight + rowGap));
                                        form.PageNumber = firstIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }
                                    }
                                    document.Save(outputName + "_bookBack.pdf");
                                    if (outputMode == 1) { System.Windows.MessageBox.Show("File Created at Location: " + outputName + "_bookBack.pdf"); }
                                    else
                                    {
                                        System.Windows.MessageBox.Show("Please Revert the pages");
                                        KillProcessByName("AcroRd32");
                                        PrintFile(outputName + "_bookBack.pdf");
                                    }
                                    break;
                            }
                            break;
                        }
                }
            }
            // One cell per output page, filling the area inside the margins.
            if (sheetCount == 1)
            {
                rows = 1; columns = 1;
                cellWidth = pageWidth - leftMargin - rightMargin;
                cellHeight = pageHeight - topMargin - bottomMargin;
                switch (layoutMode)
                {
                    case 1:
                        // Padded to an even count so fronts and backs pair up. For example, 7
                        // pages become 8, and slot 8 stays blank.
                        if (pageCount % 2 != 0) { pageCount = pageCount + 1; }
                        switch (duplexMode)
                        {
                            case 1:
                                for (int index = 1; index <= pageCount; index++)
                                {
                                    page = document.AddPage(); page.Width = pageWidth; page.Height = pageHeight; graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page);
                                    // Odd pages use the left margin and even pages the right
                                    // margin, so facing pages mirror their binding margin.
                                    if (index % 2 != 0) { offsetX = leftMargin; } else { offsetX = rightMargin; }

                                    int firstIndex = index;

                                    column = 1;
                                    row = 1;
                                    double x = offsetX;
                                    double y = topMargin;
                                    form.PageNumber = firstIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }
                                }
                                document.Save(outputName + ".pdf");
                                if (outputMode == 1) { System.Windows.MessageBox.Show("File Created at Location: " + outputName + ".pdf"); }
                                else { PrintFile(outputName + ".pdf"); }
                                break;
                            case 0:
                                // Front file with the odd pages 1, 3, 5 and so on, each on its own
                                // output page.
                                for (int index = 1; index <= pageCount / 2; index++)
                                {
                                    page = document.AddPage(); page.Width = pageWidth; page.Height = pageHeight; graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page);
                                    offsetX = leftMargin;

                                    int firstIndex = 2 * index - 1;

                                    column = 1;
                                    row = 1;
                                    double x = offsetX;
                                    double y = topMargin;
                                    form.PageNumber = firstIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }
                                }
                                document.Save(outputName + "_Front.pdf");
                                if (outputMode == 1) { System.Windows.MessageBox.Show("File Created at Location: " + outputName + "_Front.pdf"); }
                                else { PrintFile(outputName + "_Front.pdf"); }

                                document = new PdfSharp.Pdf.PdfDocument();
                                // anfs == 1 writes the backs in reverse. With pageCount 6, the
                                // back file then holds 6, 4, 2; otherwise it holds 2, 4, 6.
                                if (anfs == 1)
                                {
                                    for (int index = pageCount / 2; index >= 1; index--)
                                    {
                                        page = document.AddPage(); page.Width = pageWidth; page.Height = pageHeight; graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page);
                                        offsetX = rightMargin;

                                        int firstIndex = 2 * index;

                                        column = 1;
                                        row = 1;
                                        double x = offsetX;
                                        double y = topMargin;
                                        form.PageNumber = firstIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }
                                    }
                                }
                                else
                                {
                                    for (int index = 1; index <= pageCount / 2; index++)
                                    {
                                        page = document.AddPage(); page.Width = pageWidth; page.Height = pageHeight; graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page);
                                        offsetX = rightMargin;

                                        int firstIndex = 2 * index;

                                        column = 1;
                                        row = 1;
                                        double x = offsetX;
                                        double y = topMargin;
                                        form.PageNumber = firstIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }
                                    }
                                }
                                document.Save(outputName + "_Back.pdf");
                                if (outputMode == 1) { System.Windows.MessageBox.Show("File Created at Location: " + outputName + "_Back.pdf"); }
                                else
                                {
                                    System.Windows.MessageBox.Show("Please Revert the pages");
                                    KillProcessByName("AcroRd32");
                                    PrintFile(outputName + "_Back.pdf");
                                }
                                break;
                        }
                        break;
                    case 0:
                        // Both duplex values give the same result: every page in order at the left
                        // margin, saved as outputName.pdf.
                        switch (duplexMode)
                        {
                            case 0:
                            case 1:
                                for (int index = 1; index <= pageCount; index++)
                                {
                                    page = document.AddPage(); page.Width = pageWidth; page.Height = pageHeight; graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page);
                                    offsetX = leftMargin;

                                    int firstIndex = index;

                                    column = 1;
                                    row = 1;
                                    double x = offsetX;
                                    double y = topMargin;
                                    form.PageNumber = firstIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }
                                }
                                document.Save(outputName + ".pdf");
                                if (outputMode == 1) { System.Windows.MessageBox.Show("File Created at Location: " + outputName + ".pdf"); }
                                else { PrintFile(outputName + ".pdf"); }
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Copies each source page onto its own output page inside the binding margins, all at the
        /// left margin and in source order, and saves outputName.pdf. The result is then reported
        /// or printed according to outputMode.
        /// </summary>
        private void ComposeSequentialPdf(string sourcePath, int outputMode)
        {
            PdfSharp.Pdf.PdfDocument document = new PdfSharp.Pdf.PdfDocument();
            document.PageLayout = PdfSharp.Pdf.PdfPageLayout.SinglePage;
            PdfSharp.Pdf.PdfPage page; PdfSharp.Drawing.XGraphics graphics; PdfSharp.Drawing.XRect rect;
            PdfSharp.Drawing.XPdfForm form = PdfSharp.Drawing.XPdfForm.FromFile(sourcePath);

            double pageWidth = FromPoints(Convert.ToDouble(bindingPageSize[0])) * 72;
            double pageHeight = FromPoints(Convert.ToDouble(bindingPageSize[1])) * 72;

            double leftMargin = FromPoints(Convert.ToDouble(bindingMargins[0])) * 72;      //Left
            double rightMargin = FromPoints(Convert.ToDouble(bindingMargins[1])) * 72;      //Right

            double topMargin = FromPoints(Convert.ToDouble(bindingMargins[2])) * 72;     //Top
            double bottomMargin = FromPoints(Convert.ToDouble(bindingMargins[3])) * 72;     //Bottom

            if (anfy[0].Length > 0) { FromPoints(Convert.ToDouble(anfy[0].Split(',')[2])); }

            // layoutPageCount is updated here too, so it reflects the last composed source.
            int pageCount = form.PageCount; this.layoutPageCount = pageCount;

            double cellWidth = 0; double cellHeight = 0;
            double offsetX = 0;
            string outputName = GlobalState.InstallFolder + "\\Horoscope\\" + anib.Text.Trim().Replace("~", "").Replace(':', ',') + "_" + (anee - 1);

            cellWidth = pageWidth - leftMargin - rightMargin;
            cellHeight = pageHeight - topMargin - bottomMargin;

            for (int index = 1; index <= pageCount; index++)
            {
                page = document.AddPage(); page.Width = pageWidth; page.Height = pageHeight; graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page);

                offsetX = leftMargin;

                int pageIndex = index;

                double x = offsetX;
                double y = topMargin;

                form.PageNumber = pageIndex; rect = new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight); if (form.PageCount >= form.PageNumber) { graphics.DrawImage(form, rect); }
            }
            document.Save(outputName + ".pdf");
            if (outputMode == 1) { System.Windows.MessageBox.Show("File Created at Location: " + outputName + ".pdf"); }
            else { PrintFile(outputName + ".pdf"); }
        }

        /// <summary>
        /// Composes the booklet after BuildPageOrder: each sheet gives a front and a back output
        /// page, and each cell of the cutting grid (front: anga, cells angc by angd; back: angb,
        /// cells ange by angf, from ComputeFrontLayout and ComputeBackLayout) takes the next
        /// "page,side" entry of angg, in the order Page_Binding's ExportLayoutPdf fills its cells.
        /// A cell origin is its stored gap offset plus one cell size per row and column index.
        /// Entries past the source page count leave their cell blank. The same method stands
        /// under both names its callers use.
        /// </summary>
        private void ComposeOrderedPdf(string sourcePath, int outputMode)
        {
            PdfSharp.Pdf.PdfDocument document = new PdfSharp.Pdf.PdfDocument();
            document.PageLayout = PdfSharp.Pdf.PdfPageLayout.SinglePage;
            PdfSharp.Drawing.XPdfForm form = PdfSharp.Drawing.XPdfForm.FromFile(sourcePath);
            double pageWidth = FromPoints(Convert.ToDouble(bindingPageSize[0])) * 72;
            double pageHeight = FromPoints(Convert.ToDouble(bindingPageSize[1])) * 72;
            string outputName = GlobalState.InstallFolder + "\\Horoscope\\" + anib.Text.Trim().Replace("~", "").Replace(':', ',') + "_" + (anee - 1);
            // entry walks through angg across all sheets and sides, and a null entry or the end of
            // the array ends the order.
            int entry = 0;
            // Each pass adds a front page and then a back page. If the entries run out during the
            // front, the back page is still added and left blank.
            while (entry < angg.Length && angg[entry] != null)
            {
                for (int side = 0; side < 2; side++)
                {
                    // Only the first layer of each grid is used. Its rows and columns give the
                    // cells and their stored origins.
                    string[][] grid = side == 0 ? anga[0] : angb[0];
                    double cellWidth = FromPoints(side == 0 ? angc : ange) * 72;
                    double cellHeight = FromPoints(side == 0 ? angd : angf) * 72;
                    PdfSharp.Pdf.PdfPage page = document.AddPage(); page.Width = pageWidth; page.Height = pageHeight;
                    PdfSharp.Drawing.XGraphics graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page);
                    for (int row = 0; row < grid.Length; row++)
                    {
                        // The column loop also stops as soon as the order runs out, so the
                        // remaining cells of that page are left empty.
                        for (int column = 0; column < grid[row].Length && entry < angg.Length && angg[entry] != null; column++)
                        {
                            // Only the page-number field of a "page,side" entry is read, and the
                            // entry counter moves on whether or not the page is drawn.
                            int pageNo = Convert.ToInt32(angg[entry++].Split(',')[0]);
                            string[] origin = grid[row][column].Split(',');
                            // For example, an origin scaled to (36, 18) with a cell of 200 by 300
                            // puts row 1, column 2 at x = 36 + 1 * 200 = 236 and y = 18 + 2 * 300
                            // = 618.
                            double x = FromPoints(Convert.ToDouble(origin[0])) * 72 + row * cellWidth;
                            double y = FromPoints(Convert.ToDouble(origin[1])) * 72 + column * cellHeight;
                            // Page numbers below 1 or above the source's page count are skipped,
                            // which leaves padded slots blank.
                            if (pageNo >= 1 && pageNo <= form.PageCount) { form.PageNumber = pageNo; graphics.DrawImage(form, new PdfSharp.Drawing.XRect(x, y, cellWidth, cellHeight)); }
                        }
                    }
                }
            }
            document.Save(outputName + ".pdf");
            if (outputMode == 1) { System.Windows.MessageBox.Show("File Created at Location: " + outputName + ".pdf"); }
            else { PrintFile(outputName + ".pdf"); }
        }

        private void ComposeDuplexPdf(string sourcePath, int outputMode) => ComposeOrderedPdf(sourcePath, outputMode);

        /// <summary>
        /// Builds the chosen model list. Picking "Clear" (index 0) empties it, the first real model
        /// replaces the empty text, and each later pick is appended after a comma. For example,
        /// picking "A" and then "B" gives "A,B". The list is then stored in GlobalState.ModelName
        /// and saved.
        /// </summary>
        private void OnModelChanged(object sender, SelectionChangedEventArgs e)
        {
            if (updatingControls) { return; }

            // anib.Text also forms the output file names of the composers, after "~" is removed
            // and ":" is changed to ",".
            if (ania.SelectedIndex == 0) { anib.Text = ""; }
            else if (anib.Text == "" && ania.SelectedIndex > 0) { anib.Text = ania.SelectedItem.ToString(); }
            else { anib.Text = anib.Text + "," + ania.SelectedItem.ToString(); }
            GlobalState.ModelName = anib.Text;
            SaveOption("Model", GlobalState.ModelName, GlobalState.ModelName);
        }

        /// <summary>
        /// Clears only the text box. GlobalState.ModelName and the saved option keep the previous
        /// list until OnModelChanged runs again.
        /// </summary>
        private void ClearSelectedModels(object sender, MouseButtonEventArgs e)
        {
            anib.Text = "";
        }

    }
}
