/*
 * Event handlers for a horoscope print-options panel. Most selection handlers return at once while
 * the `loading` flag is set. Otherwise they copy the chosen value into shared static settings on
 * GlobalState, DallaRa.GlobalFunction or LeoPrinting, and some also persist it through SaveOption
 * or a direct update of the fontmaster table. The export handlers render the chart with
 * PrintHoroscope, pass the result to printPreview as PDF, XPS or e-mail, and write the returned
 * page number into chartNameBox. Handlers that change calculation options set isCancelled to true,
 * and finished exports set it back to false.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrintingOpt
    {
        /// <summary>
        /// Records the current style name in GlobalState, then opens a save dialog seeded with the
        /// style name, the Ashtak Varga index, layoutMode and duplexMode. ShowDialog blocks, so
        /// SaveCancel is read only after the user closes the form, and the style list is reloaded
        /// only when it equals 1.
        /// </summary>
        private void btnOptSave_Click(object sender, RoutedEventArgs e)
        {
            GlobalState.PrintingStyleName = cmbPrintingStyle.Text.ToString();
            var frm = new LeoPrintingOptSaveForm();
            frm.pagetype = LangCode;
            frm.InitializeForm();
            frm.LoadPrintingStyle(styleNameBox.Text, ashtakVargaCombo.SelectedIndex, layoutMode, duplexMode);
            frm.ShowDialog();
            if (frm.SaveCancel == 1)
            {
                LoadPrintingStyles();
            }
        }
        /// <summary>
        /// Any text that fails the numeric check is replaced with "1". Setting Text here raises
        /// TextChanged again, and that second call runs with "1".
        /// </summary>
        private void txtPageNo_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (ArrayHelpers.IsNumeric(chartNameBox.Text) == false)
            {
                MessageBox.Show("Enter only Numerics.");
                chartNameBox.Text = "1";
                return;
            }
            currentpage = Convert.ToInt32(chartNameBox.Text);
        }

        private static string ByteToText(byte b)
        {
            return b.ToString();
        }

        private void cmbOptLKCalc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (loading)return;
            // The cast is unchecked, so a SelectedIndex of -1 (no selection) is stored as 255.
            DallaRa.GlobalFunction.OptLKCalc = (byte)cmbOptLKCalc.SelectedIndex;
            UpdateRibbonLabels();
        }

        /// <summary>
        /// PDF export: renders with the print scheme, closes printWindow and exports. For
        /// single-sheet output it may trim the file to the selected pages. It then composes either
        /// a single-sheet or a duplex PDF from the same file.
        /// </summary>
        private void btnOptPathBr_Click(object sender, RoutedEventArgs e)
        {
            string lstr = ""; PdfSharp.Pdf.PdfDocument outputDocumenttemp = null;
            KillProcessByName("AcroRd32");
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            PrintHoroscope(GlobalState.PrintColorScheme, GlobalState.PrintBorderName, GlobalState.PrintFontScheme);
            printWindow.Close();
            // ExportPdf writes the output path into lstr through the ref argument; every later
            // step reads and rewrites that file.
            currentpage = printPreview.ExportPdf("PDF", ref lstr);
            // Pages are extracted only when a path is entered and fewer than two sheets are used.
            // The trimmed document overwrites the exported file.
            if (txtOptPath.Text != "")
            {
                if (sheetCount < 2)
                {
                    try
                    {
                        var outputDocument = ExtractSelectedPages(lstr);
                        outputDocumenttemp = outputDocument;
                        outputDocumenttemp.Save(lstr);
                    }
                    catch (Exception ex1)
                    {
                        MessageBox.Show("Page rage Incorrect\r\n" + ex1.Message);
                        // The early return skips the cursor reset at the end, so the cursor is
                        // cleared here. The page box and isCancelled stay as they were.
                        Mouse.OverrideCursor = null;
                        return;
                    }
                }
            }

            if (sheetCount < 2)
            {
                ComposeSheetPdf(lstr, 0);
            }
            else
            {
                // Both layouts are computed before BuildPageOrder. BuildPageOrder takes its count
                // from the file saved above, so it must follow the export.
                ComputeFrontLayout();
                ComputeBackLayout();
                PdfSharp.Drawing.XPdfForm form = PdfSharp.Drawing.XPdfForm.FromFile(lstr);
                BuildPageOrder(form.PageCount);
                ComposeDuplexPdf(lstr, 0);
            }

            Mouse.OverrideCursor = null;
            chartNameBox.Text = currentpage.ToString();
            isCancelled = false;
        }

        /// <summary>
        /// E-mail renders with the display colour scheme and display border, not the print ones.
        /// The wait cursor is cleared before EmailPdf runs.
        /// </summary>
        private void btnOptEmail_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            PrintHoroscope(GlobalState.DisplayColorSchemeAlt, GlobalState.DisplayBorderName, GlobalState.PrintFontScheme);
            Mouse.OverrideCursor = null;
            currentpage = printPreview.EmailPdf();
            chartNameBox.Text = currentpage.ToString();
            isCancelled = false;
        }

        /// <summary>
        /// Same render-and-export path as PDF, but with no page trimming or sheet composition. lstr
        /// receives the path but is not used afterwards.
        /// </summary>
        private void btnOptPathXps_Click(object sender, RoutedEventArgs e)
        {
            string lstr = "";
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            PrintHoroscope(GlobalState.PrintColorScheme, GlobalState.PrintBorderName, GlobalState.PrintFontScheme);
            printWindow.Close();
            currentpage = printPreview.ExportXps("XPS", ref lstr);
            Mouse.OverrideCursor = null;
            chartNameBox.Text = currentpage.ToString();
            isCancelled = false;
        }

        /// <summary>
        /// Only renders the horoscope with the display scheme. No file is written, and currentpage
        /// and the page box are left unchanged.
        /// </summary>
        private void btnOptDatabase_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            PrintHoroscope(GlobalState.DisplayColorSchemeAlt, GlobalState.DisplayBorderName, GlobalState.PrintFontScheme);

            Mouse.OverrideCursor = null;
            isCancelled = false;
        }

        private void btnPreviewClose_Click(object sender, RoutedEventArgs e)
        {
            // Walks up the visual tree to the enclosing Fixedpagelayout and switches it to its
            // account panel.
            Fixedpagelayout a = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            a.ShowAccountPanel();
        }

        private void cmbOptLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (loading == true)
            {
                return;
            }
            // The combo position is mapped through InstalledLanguageCodes, so the stored language
            // value is a code, not the list index.
            GlobalState.LanguageIndex = GlobalState.InstalledLanguageCodes[cmbOptLanguage.SelectedIndex];
            // The same code is passed as both SaveOption values.
            SaveOption("Language", (object)GlobalState.LanguageIndex, (object)GlobalState.LanguageIndex);
            LoadFontSelection();
        }

        private void cmbPageName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (loading == true)
            {
                return;
            }
            GlobalState.EndPageName = cmbPageName.SelectedItem.ToString();
            SaveOption("EndPageName", GlobalState.EndPageName, GlobalState.EndPageName);

        }

        private void cmbOptConColorScheme_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (loading == true)
            {
                return;
            }
            GlobalState.PrintColorScheme = optionsComboBox4.SelectedItem.ToString();
            SaveOption("PrintColorScheme", GlobalState.PrintColorScheme, GlobalState.PrintColorScheme);

        }

        private void cmbOptDisplayColorScheme_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (loading == true)
            {
                return;
            }
            GlobalState.DisplayColorSchemeAlt = cmbOptDisplayColorScheme.SelectedItem.ToString();
            // The first value passed is GlobalState.DisplayColorScheme, which this handler does
            // not change. The newly chosen name goes in as the second value.
            SaveOption("DisplayColorScheme", GlobalState.DisplayColorScheme, GlobalState.DisplayColorSchemeAlt);
        }

        private void cmboptFontType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (loading == true)
            {
                return;
            }
            // The two updates are limited to the current language. Example: the old choice at 3
            // first drops to 1, then the chosen row at 1 rises to 3, so only the chosen scheme
            // keeps the added 2. Single quotes in the name are doubled to keep the SQL literal
            // intact.
            GlobalState.PrintFontScheme = fontCombo.SelectedItem.ToString();
            DallaRa.DBModule.GetExecuteNonQuery("update fontmaster set schselect=schselect-2 where schselect>=2 and schlangCode=" + GlobalState.LanguageIndex.ToString(), "LeoMaster", true);
            DallaRa.DBModule.GetExecuteNonQuery("update fontmaster set schselect=schselect+2 where schlangCode=" + GlobalState.LanguageIndex.ToString() + " and schname='" + GlobalState.PrintFontScheme.Replace("'", "''") + "'", "LeoMaster", true);
        }

        private void marginCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (loading == true)
            {
                return;
            }
            // Kept only in the field; btnOptSave_Click later passes it to the save dialog.
            layoutMode = marginCombo.SelectedIndex;
        }

        private void lblPageType_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the label reloads the page-type list.
            LoadPageTypes();
        }

        private void lblScheme_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the label reloads the scheme list.
            LoadSchemes();
        }

        private void btnSliceNo_Click(object sender, RoutedEventArgs e)
        {
            // Text that is not a whole number from 0 to 255 is rejected with a message. Print and
            // display always get the same value.
            byte sliceNo;
            if (!byte.TryParse(txtSliceNo.Text, out sliceNo))
            {
                MessageBox.Show("Enter a number from 0 to 255.");
                return;
            }
            GlobalState.MinPrintFlag = sliceNo;
            GlobalState.MinDisplayFlag = GlobalState.MinPrintFlag;
        }

        private void btnSliceNoDefault_Click(object sender, RoutedEventArgs e)
        {
            // Resets the box to the value currently stored, not to a fixed constant.
            txtSliceNo.Text = GlobalState.MinPrintFlag.ToString();
        }

        private void cmbOptRokaru_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (loading == true)
            {
                return;
            }
            // Convert.ToByte throws OverflowException for -1, so an empty selection fails here.
            // Index 0 sets OptRahu to true, and every other index sets it to false.
            var a = System.Convert.ToByte(cmbOptRokaru.SelectedIndex);
            if (a == 0)
            {
                DallaRa.GlobalFunction.OptRahu = true;
            }
            else
            {
                DallaRa.GlobalFunction.OptRahu = false;
            }
            // Planet degrees are recomputed at once so the new node option takes effect, and
            // isCancelled marks the change.
            RefreshPlanetDegrees();
            isCancelled = true;
        }

        private void cmbOptAyanamsa_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (loading == true)
            {
                return;
            }
            DallaRa.GlobalFunction.OptAyanamsaIndex = System.Convert.ToByte(cmbOptAyanamsa.SelectedIndex);
            // The ayanamsa name is derived from the stored index, so the index and the name stay
            // in step.
            DallaRa.GlobalFunction.OptAyanamsaName = DallaRa.Astronomy.GetAyanamsaChar((int)DallaRa.GlobalFunction.OptAyanamsaIndex);
            RefreshPlanetDegrees();
            isCancelled = true;
        }

        private void cmbOptMatchingStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (loading == true)
            {
                return;
            }
            DallaRa.GlobalFunction.OptMatchingStyle = System.Convert.ToByte(matchingStyleCombo.SelectedIndex);
            isCancelled = true;
        }

        private void ashtakVargaCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (loading == true)
            {
                return;
            }
            // Converting the index to a byte throws if nothing is selected.
            ApplyAshtakVargaMode(System.Convert.ToByte(ashtakVargaCombo.SelectedIndex));
            isCancelled = true;
        }

        private void cmbPlanetOrder_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (loading == true)
            {
                return;
            }
            // A static on LeoPrinting, so the order applies to every printing instance.
            LeoPrinting.PlanetOrderOption = (byte)cmbPlanetOrder.SelectedIndex;
            isCancelled = true;
        }

        private void cmbOptBusy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (loading == true)
            {
                return;
            }
            var ss = cmbOptBusy.SelectedItem.ToString();
            // Only the exact text "False" turns house degrees off; any other item text turns them
            // on.
            if (ss == "False")
            {
                GlobalState.ShowHouseDegrees = false;
                return;
            }
            GlobalState.ShowHouseDegrees = true;
        }

        private void txtOptPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            // There is no loading guard here, so BirthPath follows every text change, including
            // ones made while the form loads.
            GlobalState.BirthPath = txtOptPath.Text;
        }

        private void cmbOptVarshNo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (loading == true)
            {
                return;
            }
            // The rest of this handler runs only for printtype 3. It sets
            // Fixedpagelayout.CurrentYear to the chosen year, rebuilds the annual chart panel, and
            // then restores the saved year.
            DallaRa.GlobalFunction.VarshPhalLocalDateFlag = false;
            if (printtype == 3)
            {
                int t = Fixedpagelayout.CurrentYear;
                Fixedpagelayout.CurrentYear = Convert.ToInt32(cmbOptVarshNo.SelectedItem);
                if (ArrayHelpers.FindAncestor<Fixedpagelayout>(this) != null)
                {
                    if (DallaRa.GlobalFunction.VarshPhalLocalDateFlag == false)
                    {
                        // UpdateBirthPrint(4) runs only when an enclosing Fixedpagelayout exists.
                        ArrayHelpers.FindAncestor<Fixedpagelayout>(this).UpdateBirthPrint(4);
                    }

                }

                frm = new FrmShow();
                frm.MouseLeftButtonDown += OnBirthPanelMouseDown;
                frm.Name = "frmBirth2Varsh";
                frm.SetPackageType = 3;
                frm.SetLanguageCode = LangCode;
                // When the package number has not changed since the last build, it is reused.
                // Otherwise the set number is parsed from the content of Native1Button, and
                // Convert.ToByte throws if that content is not a number from 0 to 255.
                if (intPkgNo == intPkgNoOld)
                {
                    frm.SetCurrentActiveSetNo = Convert.ToByte(intPkgNo);
                }
                else
                {
                    frm.SetCurrentActiveSetNo = Convert.ToByte(frm.Native1Button.Content);
                }
                // Remembered so the next call can tell whether intPkgNo has changed.
                intPkgNoOld = frm.SetCurrentActiveSetNo;
                frm.FixedChartViewbox.Stretch = Stretch.Fill;
                frm.ListViewbox.MinHeight = 5;
                frm.SetFontSize = GlobalState.DefaultFontSize;
                frm.Native1Button.ContextMenu = contextmenushow;
                frm.CloseButton.ContextMenu = contextmenushow;
                frm.CallSetOptIndex(2, 0, 0);
                frm.CallShow();
                FrmShow.OuterCall = false;
                // The old child is detached before the new frame is assigned as the Border's
                // child.
                gridOptBirthdetail.Child = null;
                gridOptBirthdetail.Child = frm;
                gridOptBirthdetail.Visibility = Visibility.Visible;
                // These controls are hidden only after the frame has been shown and placed.
                frm.Native1Button.Visibility = Visibility.Collapsed;
                frm.CloseButton.Visibility = Visibility.Collapsed;
                frm.TopMenu.Visibility = Visibility.Collapsed;
                // Restores the year saved above, so the temporary year affects only this rebuild.
                Fixedpagelayout.CurrentYear = t;
            }
        }

        private static bool IsNotNull(string b)
        {
            // True for any non-null string, including an empty one.
            return b != null;
        }

        private static bool IsNotNullOrEmpty(string b)
        {
            return b != null;
        }

        private static string GetSchnameFromRow(DataRow b)
        {
            // Reads the schname column as text. A DBNull value becomes an empty string.
            return b["schname"].ToString();
        }

        private static string GetSchnameFromDataRow(DataRow b)
        {
            return b["schname"].ToString();
        }
    }
}
