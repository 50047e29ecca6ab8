/*
 * Builds PDF page sets for printing and keeps the chart-option combo boxes in step with the stored
 * global settings. The PDF helpers open the file at a path with PdfSharp and then do one of four
 * things: scale every page onto the paper size, keep only the pages typed into aniw, keep odd or
 * even pages, or append blank pages sized like page one. LoadPrinterSettings reads one database
 * row for the printer named by lastSearch and turns its boolean columns into layout flags. Each
 * Populate method fills a combo from a name array or query and selects the stored option while
 * updatingControls is raised, so the matching change handler returns early. Change handlers write
 * the new index back to GlobalFunction or LeoPrinting, and UpdateRibbonLabels copies the
 * selections to the enclosing Fixedpagelayout ribbon while anhl is raised, which makes
 * SyncControlsToSettings return at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using DallaRa;
using System.Windows.Media.Imaging;
using System.Data;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrintingOpt.xaml
    /// </summary>
    public sealed partial class LeoPrintingOpt : UserControl
    {
        #region compare functions
        /// <summary>
        /// Draws every page of the PDF at s, scaled into a new page of size paperWidth by paperHeight, and
        /// stores the source page count in layoutPageCount.
        /// </summary>
        private PdfDocument BuildChartPdf(string s)
        {
            // compdfwidth is the fraction of the page width used for the rotation centre. With
            // isRotate false, as the next line sets it, both the change to 1 and the rotation
            // branch below are skipped.
            double compdfwidth = 0.5;
            bool isRotate = false;
            if(isRotate)
            {
                compdfwidth = 1;
            }
            PdfDocument outputDocument = new PdfDocument();
            outputDocument.PageLayout = PdfSharp.Pdf.PdfPageLayout.SinglePage;

            XGraphics gfx;

            XRect box1;

            // XPdfForm lets a page of the source file be drawn like an image onto another page,
            // and its PageNumber property picks which source page is drawn.
            XPdfForm form = XPdfForm.FromFile(s);
            double nnnpdfsizewidth = paperWidth;
            double nnnpdfsizeheight = paperHeight;
            double ypos = 0.0;
            double xpos = 0.0;
            int count = form.PageCount;

            // layoutPageCount is set to the source page count before any page is drawn, so it
            // holds the count even if drawing fails part way.
            layoutPageCount = count;
            // XPdfForm page numbers are 1-based, so the loop runs from 1 through PageCount and
            // makes one paperWidth by paperHeight page for each source page.
            for (int ii = 1; ii <= count; ii++)
            {
                int j = ii;
                PdfPage page = new PdfPage(outputDocument);
                page.Width = nnnpdfsizewidth;
                page.Height = nnnpdfsizeheight;
                double pagewidth = page.Width;
                double pageheight = (double)page.Height;
                gfx = XGraphics.FromPdfPage(page);
                if (isRotate)
                {
                    // Only odd pages turn 180 degrees. With compdfwidth 1 the centre is the page
                    // centre, e.g. a 595 by 842 page gives Convert.ToInt32(297.5) = 298 and 421.
                    if (ii % 2 == 1)
                    {
                        XPoint point = new XPoint(Convert.ToInt32((pagewidth * compdfwidth) / 2), Convert.ToInt32(pageheight / 2));
                        gfx.RotateAtTransform(180, point);
                    }
                }
                form.PageNumber = j;
                // xpos and ypos are 0, so the box covers the whole new page and DrawImage scales
                // the source page to fill it.
                box1 = new XRect(xpos, ypos, pagewidth - xpos, pageheight - ypos);
                gfx.DrawImage(form, box1);
            }
            return outputDocument;
        }

        /// <summary>
        /// Returns the PDF at s keeping only the pages named in aniw. Two copies are opened:
        /// inputDocument gives the page count and outputDocument has pages removed. The text may be
        /// a comma list, one range "a-b" or "a-", or a single number. A comma is checked first, so
        /// "1-3,5" splits into "1-3" and "5", and because entries are matched as whole strings only
        /// page 5 stays. Likewise "1, 2" gives " 2", which matches no page.
        /// </summary>
        private PdfDocument ExtractSelectedPages(string s)
        {

            PdfDocument inputDocument = PdfReader.Open(s, PdfDocumentOpenMode.Modify);
            PdfDocument outputDocument = PdfReader.Open(s, PdfDocumentOpenMode.Modify);
            // Empty text leaves outputDocument as the full file.
            if (aniw.Text != "")
            {
                string[] Numbers = null;
                if (aniw.Text.Contains(','))
                {
                    Numbers = aniw.Text.Split(new[] { ',' });
                }
                else if (aniw.Text.Contains('-'))
                {
                    // Example: "3-5" gives firstnos 3 and secondnos 5, so Numbers is
                    // {"3","4","5"}; "3-" with a 10 page file runs from 3 to 10. A part that is
                    // not a number makes Convert.ToInt32 throw FormatException.
                    int firstnos = Convert.ToInt32(aniw.Text.Split(new[] { '-' })[0]);
                    var secondstring = aniw.Text.Split(new[] { '-' })[1].ToString();
                    int secondnos = inputDocument.PageCount;
                    if (secondstring != "")
                    {
                        secondnos = Convert.ToInt32(aniw.Text.Split(new[] { '-' })[1]);
                    }

                    Numbers = new string[secondnos - firstnos + 1];
                    for (int ilp = 0; ilp < ((secondnos - firstnos) + 1); ilp++)
                        Numbers[ilp] = (firstnos + ilp).ToString();
                }
                else if (aniw.Text.Length > 0)
                {
                    Numbers = new string[1];
                    Numbers[0] = aniw.Text;
                }

                // Pages are removed from the last one down so the indexes of pages not yet checked
                // stay valid after each Remove; ik - 1 turns the 1-based page number into a
                // 0-based index.
                for (int ik = inputDocument.PageCount; ik > 0; ik--)
                {
                    if (!(Numbers.Contains(ik.ToString())))
                    {
                        outputDocument.Pages.Remove(outputDocument.Pages[ik - 1]);
                    }
                }

            }
            return outputDocument;
        }

        /// <summary>
        /// Mtype "1" keeps odd pages, "2" keeps even pages and "3" rebuilds the document from the
        /// even pages in reverse order. Any other value returns an unchanged copy. Numbers has
        /// PageCount / 2 slots by integer division, so with 7 pages Mtype "1" fills "1", "3" and
        /// "5" and keeps only those three pages.
        /// </summary>
        private PdfDocument ExtractPageParity(string s, string Mtype)
        {
            // The input copy is opened in Import mode because PdfSharp only lets pages be added to
            // another document from a document opened that way, which the "3" branch does.
            PdfDocument inputDocument = PdfReader.Open(s, PdfDocumentOpenMode.Import);
            PdfDocument outputDocument = PdfReader.Open(s, PdfDocumentOpenMode.Modify);
            int ikk = 0;
            string[] Numbers = new string[inputDocument.PageCount / 2];
            if (Mtype == "1")
            {
                for (int i = 0; i < (inputDocument.PageCount / 2); i++)
                {
                    Numbers[i] = Convert.ToString((i * 2) + 1);
                }
                //Remove Even Pages
                for (int ix = inputDocument.PageCount; ix > 0; ix--)
                {
                    if (!(Numbers.Contains(ix.ToString())))
                    {
                        outputDocument.Pages.Remove(outputDocument.Pages[ix - 1]);
                    }
                }
            }
            else if (Mtype == "2")
            {
                // Example: 8 pages give Numbers {"2","4","6","8"}, and the descending loop below
                // removes every page not in that list.
                for (int i = 1; i <= (inputDocument.PageCount / 2); i++)
                {
                    Numbers[i - 1] = Convert.ToString(i * 2);
                }
                for (int ix = inputDocument.PageCount; ix > 0; ix--)
                {
                    if (!(Numbers.Contains(ix.ToString())))
                    {
                        outputDocument.Pages.Remove(outputDocument.Pages[ix - 1]);
                    }
                }

            }
            else if (Mtype == "3")
            {
                // Numbers is filled from the highest even page down, e.g. 8 pages give
                // {"8","6","4","2"}. All output pages are then removed and the input pages are
                // added in that order.
                for (int i = (inputDocument.PageCount / 2); i > 0; i--)
                {
                    Numbers[ikk] = Convert.ToString(i * 2);
                    ikk++;
                }
                for (int ix = inputDocument.PageCount; ix > 0; ix--)
                {
                    outputDocument.Pages.Remove(outputDocument.Pages[ix - 1]);
                }
                for (int i = 0; i < Numbers.Length; i++)
                {
                    outputDocument.Pages.Add(inputDocument.Pages[(Convert.ToInt32(Numbers[i])) - 1]);
                }
            }

            return outputDocument;
        }

        /// <summary>
        /// Appends blank pages, each copying page one's orientation, width and height, until the
        /// count is a multiple of four, with no more than four additions. Example: 5 pages get 3
        /// added for 8. A document with 0 pages already passes the % 4 test and gets none. The
        /// document is returned without being saved, so the file at s is not written here.
        /// </summary>
        private PdfDocument PadPagesToMultipleOfFour(string s)
        {
            PdfDocument inputDocument = PdfReader.Open(s, PdfDocumentOpenMode.Modify);
            for (int i = 0; (inputDocument.PageCount % 4 != 0) && (i < 4); i++)
            {
                PdfPage pageAdded = inputDocument.AddPage();
                pageAdded.Orientation = inputDocument.Pages[0].Orientation;
                pageAdded.Width = inputDocument.Pages[0].Width;
                pageAdded.Height = inputDocument.Pages[0].Height;
            }

            return inputDocument;
        }

        /// <summary>
        /// Appends blank pages shaped like page one until PageCount reaches newpagecount, then
        /// saves over the file at s. A file that already has enough pages is saved unchanged. If
        /// the file has no pages, the first added page becomes Pages[0] and copies its own size.
        /// </summary>
        private void PadPagesTo(string s, int newpagecount)
        {
            PdfDocument inputDocument = PdfReader.Open(s, PdfDocumentOpenMode.Modify);

            int count = 0;
            while (inputDocument.PageCount < newpagecount)
            {
                PdfPage pageAdded = inputDocument.AddPage();
                pageAdded.Orientation = inputDocument.Pages[0].Orientation;
                pageAdded.Width = inputDocument.Pages[0].Width;
                pageAdded.Height = inputDocument.Pages[0].Height;
                count++;
            }
            inputDocument.Save(s);


        }

        /// <summary>
        /// Opens in Modify mode so the caller can change the returned document and save it.
        /// </summary>
        private PdfDocument OpenPdf(string s)
        {
            PdfDocument inputDocument = PdfReader.Open(s, PdfDocumentOpenMode.Modify);

            return inputDocument;
        }
        #endregion

        #region TOOLBOX EVENTS

        private void OnLayoutChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Reads the Printer_Master_New row for the printer named by lastSearch and maps each
        /// boolean column to a pair of opposite flags. If the query fails or returns no rows,
        /// Rows[0] throws and the empty catch ends the method, leaving the flags and
        /// GlobalState.StartupPath as they were before the throw.
        /// </summary>
        void LoadPrinterSettings()
        {
            #region Get master table settings values

            bool PrintingMode;
            bool pageprint;
            try
            {
                // Single quotes in the printer name are doubled so they stay inside the SQL string
                // literal.
                string Query = "Select * from Printer_Master_New where Printer_Name = '" + lastSearch.ToString().Replace("'", "''") + "' order by Printer_Name";
                DataTable dt = DallaRa.DBModule.GetDataTable(Query, "LeoMaster", true);
                DataRow dr = dt.Rows[0];
                if (Convert.ToBoolean(dr["Printer_Type"]))
                    angn = true;
                else
                    angn = false;

                pageprint = Convert.ToBoolean(dr["Page_Print"]);
                if (pageprint)
                {
                    angt = true;
                    angs = false;
                }
                else
                {
                    angt = false;
                    angs = true;
                }

                if (Convert.ToBoolean(dr["Stack"]))
                {
                    angz = false;
                    angy = true;
                }
                else
                {
                    angz = true;
                    angy = false;
                }
                if (Convert.ToBoolean(dr["Orientation"]) == false)
                {
                    ango = true;
                }
                else
                {
                    ango = true;
                }

                if (Convert.ToBoolean(dr["Stappling"]) == false)
                {
                    angr = true;
                    angw = false;
                }
                else
                {
                    angr = false;
                    angw = true;
                }

                // This block runs after the Stappling block and sets angr again, so the final
                // value of angr follows Total_Pages. When Total_Pages is true, angw also ends up
                // true whatever Stappling held.
                if (Convert.ToBoolean(dr["Total_Pages"]) == false)
                {
                    angr = true;
                    angv = false;
                    hasTotalPagesOverride = true;
                    angu = false;
                }
                else
                {
                    angr = false;
                    angw = true;
                    angv = true;
                    hasTotalPagesOverride = false;
                    angu = false;
                }

                // Printing_Mode true selects single-sided with marginCombo index 0, and false
                // selects two-sided with index 1.
                PrintingMode = Convert.ToBoolean(dr["Printing_Mode"]);
                if (PrintingMode)
                {
                    singleSided = true;
                    twoSided = false;
                    // updatingControls is raised around the index change so that the selection handlers return
                    // at once and do not act on a value that came from the database.
                    updatingControls = true;
                    marginCombo.SelectedIndex = 0;
                    updatingControls = false;
                }
                else
                {
                    singleSided = false;
                    twoSided = true;
                    updatingControls = true;
                    marginCombo.SelectedIndex = 1;
                    updatingControls = false;
                }

                UpdateSides();
                // StartupPath is only updated when every read above succeeded.
                GlobalState.StartupPath = lastSearch;
            }
            catch (Exception)
            {
            }

            #endregion
        }

        private void OnRefreshClicked(object sender, RoutedEventArgs e)
        {
            SaveBook();
        }

        /// <summary>
        /// The item text is compared with "False", so every other item, including "True", turns
        /// chart degrees on. A null selection leaves the setting unchanged.
        /// </summary>
        private void OnBirthTimeChanged(object sender, SelectionChangedEventArgs e)
        {
            if (updatingControls) return;
            if (astroComboBox13.SelectedItem == null) return;
            string selected = astroComboBox13.SelectedItem.ToString();
            if (selected == "False")
            {
                GlobalState.ShowChartDegrees = false;
                return;
            }
            GlobalState.ShowChartDegrees = true;
        }

        /// <summary>
        /// The same picked date goes into both GlobalState.SessionStartTime and
        /// GlobalFunction.Dashadate. A cleared picker leaves both values as they were.
        /// </summary>
        private void OnDashaDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DateTime? selectedDate = birthDatePicker.SelectedDate;
            if (selectedDate == null) return;
            GlobalState.SessionStartTime = selectedDate.Value;
            GlobalFunction.Dashadate = birthDatePicker.SelectedDate.Value;
        }

        /// <summary>
        /// Walks set numbers 1 through SetCharts.Count. For each one it calls GlobalState.SelectSet
        /// and clears PlanetDegreeCalcFlag on the set that then is CurrentSet. The option handlers
        /// call this after a change that affects planet positions.
        /// </summary>
        void RefreshPlanetDegrees()
        {
            DallaRa.SetClass objSet;
            int setCount = GlobalState.SetCharts.Count;
            int i = 1;
            while (i <= setCount)
            {
                objSet = new DallaRa.SetClass();
                GlobalState.SelectSet(i);
                objSet = GlobalState.CurrentSet;
                objSet.PlanetDegreeCalcFlag = false;
                i++;
            }
        }

        /// <summary>
        /// Every Populate method raises updatingControls while it fills and selects, so its own change handler
        /// ignores the selection. The stored option is used as an index into the name array and
        /// must lie within that array.
        /// </summary>
        void PopulateChartStyles()
        {
            updatingControls = true;
            chartStyleCombo.Items.Clear();
            for (int i = 0; i < chartStyleNames.Length; i++)
            {
                chartStyleCombo.Items.Add(chartStyleNames[i]);
            }
            chartStyleCombo.SelectedItem = chartStyleNames[(int)GlobalFunction.OptChartStyle];
            // SelectedTheme is one more than the 0-based combo index, e.g. index 0 gives theme 1.
            LeoPrinting.SelectedTheme = (byte)(chartStyleCombo.SelectedIndex + 1);
            updatingControls = false;
        }
        /// <summary>
        /// Lists the distinct Style values whose DisplayFlag is at least MinDisplayFlag, sorted by
        /// name, then selects GlobalState.ChartStyleName. If that name is not in the list, no item
        /// is selected.
        /// </summary>
        void PopulateStyles()
        {
            updatingControls = true;
            anik.Items.Clear();
            string Query = "Select distinct Style from StyleMaster " +
                " where DisplayFlag>=" + GlobalState.MinDisplayFlag +
                " order by Style";
            DataTable dt = DallaRa.DBModule.GetDataTable(Query, "LeoMaster", true);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                anik.Items.Add(dt.Rows[i]["Style"].ToString());
            }
            anik.SelectedItem = GlobalState.ChartStyleName;
            updatingControls = false;
        }

        void PopulateRasiOrder()
        {
            updatingControls = true;
            ankw.Items.Clear();
            for (int i = 0; i < rasiOrderNames.Length; i++)
            {
                ankw.Items.Add(rasiOrderNames[i]);
            }
            // The stored option is copied to LeoPrinting as well as used for the selection, so the
            // printer side matches the combo without going through the change handler.
            ankw.SelectedItem = rasiOrderNames[(int)GlobalFunction.OptAstRasiOrd];
            LeoPrinting.RasiOrderOption = GlobalFunction.OptAstRasiOrd;
            updatingControls = false;
        }
        void PopulatePlanetOrder()
        {
            updatingControls = true;
            anky.Items.Clear();
            for (int i = 0; i < planetOrderNames.Length; i++)
            {
                anky.Items.Add(planetOrderNames[i]);
            }
            anky.SelectedItem = planetOrderNames[(int)GlobalFunction.OptAstPlanetOrd];
            LeoPrinting.PlanetOrderOption = GlobalFunction.OptAstPlanetOrd;
            updatingControls = false;
        }
        /// <summary>
        /// Picks the anku index from two stored values. tStr only carries OptAshtakVarga (false or
        /// true) into the choice below. Paddhati 0 gives index 2 for false and 3 for true; any
        /// other paddhati gives 0 for false and 1 for true. This is the reverse of
        /// ApplyAshtakVargaMode when paddhati is 0 or 1.
        /// </summary>
        void PopulateAshtakPairs()
        {
            string tStr = string.Empty;
            int tResult = 0;
            if (GlobalFunction.OptAshtakVarga == false) tStr = "386";
            else tStr = "337";
            // The order of these four pairs is what the index mapping relies on: the first two use
            // optConstantNames[1] and the last two use optConstantNames[0].
            string[] Values = {    
                                optConstantNames[1] + " - " + optConstantNames[2],
                                optConstantNames[1] + " - " + optConstantNames[3],
                                
                                optConstantNames[0] + " - " + optConstantNames[2],
                                optConstantNames[0] + " - " + optConstantNames[3]
                              };
            updatingControls = true;
            anku.Items.Clear();
            for (int i = 0; i < Values.Length; i++)
            {
                anku.Items.Add(Values[i]);
            }


            if (GlobalFunction.OptAstPaddhatiType == 0)
            {
                if (tStr == "386") tResult = 2;
                else tResult = 3;

            }
            else
            {
                if (tStr == "386") tResult = 0;
                else tResult = 1;

            }
            anku.SelectedIndex = tResult;
            LeoPrinting.AshtakVargaOption = GlobalFunction.OptAshtakVarga;
            LeoPrinting.PaddhatiOption = GlobalFunction.OptAstPaddhatiType;
            updatingControls = false;
        }
        void PopulateHouseOrder()
        {
            updatingControls = true;
            anla.Items.Clear();
            for (int i = 0; i < houseAsPerNames.Length; i++)
            {
                anla.Items.Add(houseAsPerNames[i]);
            }
            anla.SelectedItem = houseAsPerNames[(int)GlobalFunction.OptAstHouse];
            LeoPrinting.HouseOption = GlobalFunction.OptAstHouse;
            updatingControls = false;
        }
        private void OnChartStyleChanged(object sender, SelectionChangedEventArgs e)
        {
            if (updatingControls) return;
            // The 0-based index is stored in OptChartStyle and the 1-based theme in LeoPrinting;
            // the ribbon is then refreshed so its label and icon follow the new style.
            GlobalFunction.OptChartStyle = (byte)chartStyleCombo.SelectedIndex;
            LeoPrinting.SelectedTheme = (byte)(chartStyleCombo.SelectedIndex + 1);
            UpdateRibbonLabels();
        }
        private void OnRasiOrderChanged(object sender, SelectionChangedEventArgs e)
        {
            if (updatingControls) return;
            // Only LeoPrinting is updated here, not GlobalFunction.OptAstRasiOrd, and isCancelled
            // is set the same way the other option handlers set it.
            LeoPrinting.RasiOrderOption = (byte)ankw.SelectedIndex;
            isCancelled = true;
        }

        #region Ashtak combo mathod ready
        /// <summary>
        /// Turns a 0 to 3 anku index into the two ashtakvarga settings. Values below 2 give
        /// paddhati 1 and values of 2 or more give paddhati 0. Odd values give true and even values
        /// give false. Example: 3 gives paddhati 0 and true. LeoPrinting is written first and
        /// GlobalFunction then copies from it.
        /// </summary>
        private void ApplyAshtakVargaMode(byte val)
        {
            bool rval = false;
            byte rvalb = 0;

            if (val < 2)
            {
                rvalb = 1;
                if (val == 0) rval = false;
                else rval = true;
            }
            else
            {
                rvalb = 0;
                if (val == 2) rval = false;
                else rval = true;
            }
            LeoPrinting.AshtakVargaOption = rval;
            LeoPrinting.PaddhatiOption = rvalb;

            GlobalFunction.OptAshtakVarga = LeoPrinting.AshtakVargaOption;
            GlobalFunction.OptAstPaddhatiType = LeoPrinting.PaddhatiOption;

        }
        #endregion
        private void OnHouseOrderChanged(object sender, SelectionChangedEventArgs e)
        {
            if (updatingControls) return;
            LeoPrinting.HouseOption = (byte)anla.SelectedIndex;
            isCancelled = true;
        }
        void PopulateRahuModes()
        {
            updatingControls = true;
            anke.Items.Clear();
            for (int i = 0; i < rahuNames.Length; i++)
            {
                anke.Items.Add(rahuNames[i]);
            }
            // OptRahu true selects the first name and false selects the second.
            if (GlobalFunction.OptRahu == true)
                anke.SelectedItem = rahuNames[0];
            else anke.SelectedItem = rahuNames[1];
            updatingControls = false;
        }
        /// <summary>
        /// Both combos list the same ayanamsa names. ankg follows OptAyanamsaIndex and anki follows
        /// the separate printing index.
        /// </summary>
        void PopulateAyanamsas()
        {
            updatingControls = true;
            ankg.Items.Clear();
            anki.Items.Clear();
            for (int i = 0; i < GlobalState.AyanamsaNames.Length; i++)
            {
                ankg.Items.Add(GlobalState.AyanamsaNames[i]);
                anki.Items.Add(GlobalState.AyanamsaNames[i]);
            }
            ankg.SelectedItem = GlobalState.AyanamsaNames[(int)GlobalFunction.OptAyanamsaIndex];
            anki.SelectedItem = GlobalState.AyanamsaNames[(int)GlobalFunction.OptAyanamsaIndexForPrinting];
            updatingControls = false;
        }
        private void OnAyanamsaPrintChanged(object sender, SelectionChangedEventArgs e)
        {
            if (updatingControls) return;
            // If the selection is cleared while updatingControls is false, SelectedIndex is -1 and
            // Convert.ToByte throws OverflowException.
            GlobalFunction.OptAyanamsaIndexForPrinting = Convert.ToByte(anki.SelectedIndex);
            // The printing name is derived from the new index, and RefreshPlanetDegrees then
            // clears PlanetDegreeCalcFlag on every set.
            GlobalFunction.OptAyanamsaNameForPrinting = DallaRa.Astronomy.GetAyanamsaChar((int)GlobalFunction.OptAyanamsaIndexForPrinting);
            RefreshPlanetDegrees();
            isCancelled = true;
        }
        void PopulateCombustionModes()
        {
            updatingControls = true;
            ankk.Items.Clear();
            for (int i = 0; i < combustOptions.Length; i++)
            {
                ankk.Items.Add(combustOptions[i]);
            }
            ankk.SelectedItem = combustOptions[(int)GlobalFunction.OptCombustionMode];
            updatingControls = false;
        }
        private void OnCombustionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (updatingControls) return;
            // The combustion mode is stored as a byte index into combustOptions, matching how
            // PopulateCombustionModes reads it back.
            GlobalFunction.OptCombustionMode = Convert.ToByte(ankk.SelectedIndex);
            RefreshPlanetDegrees();
            isCancelled = true;
        }

        /// <summary>
        /// Set Calendar drop
        /// </summary>
        void PopulateCalendarModes()
        {
            updatingControls = true;
            ankm.Items.Clear();
            for (int i = 0; i < calendarTypeNames.Length; i++)
            {
                ankm.Items.Add(calendarTypeNames[i]);
            }
            ankm.SelectedItem = calendarTypeNames[(int)GlobalFunction.OptCalanderMode];
            updatingControls = false;
        }
        private void OnCalendarChanged(object sender, SelectionChangedEventArgs e)
        {
            if (updatingControls) return;
            GlobalFunction.OptCalanderMode = Convert.ToByte(ankm.SelectedIndex);
            isCancelled = true;
        }
        void PopulateAshtottariModes()
        {
            updatingControls = true;
            anko.Items.Clear();
            for (int i = 0; i < ashtottariOptions.Length; i++)
            {
                anko.Items.Add(ashtottariOptions[i]);
            }
            anko.SelectedItem = ashtottariOptions[(int)GlobalFunction.OptAshtottariMode];
            updatingControls = false;
        }
        private void OnAshtottariChanged(object sender, SelectionChangedEventArgs e)
        {
            if (updatingControls) return;
            GlobalFunction.OptAshtottariMode = Convert.ToByte(anko.SelectedIndex);
            isCancelled = true;
        }
        void PopulateMatchingStyles()
        {
            updatingControls = true;
            matchingStyleCombo.Items.Clear();
            for (int i = 0; i < matchingStyleNames.Length; i++)
            {
                matchingStyleCombo.Items.Add(matchingStyleNames[i]);
            }
            matchingStyleCombo.SelectedItem = matchingStyleNames[(int)GlobalFunction.OptMatchingStyle];
            updatingControls = false;
        }
        void PopulateVarshphalMethods()
        {
            updatingControls = true;
            anks.Items.Clear();
            for (int i = 0; i < varshphalMethodNames.Length; i++)
            {
                anks.Items.Add(varshphalMethodNames[i]);
            }
            anks.SelectedItem = varshphalMethodNames[(int)GlobalFunction.OptVarshphalMethod];
            updatingControls = false;
        }
        private void OnVarshphalChanged(object sender, SelectionChangedEventArgs e)
        {
            if (updatingControls) return;
            GlobalFunction.OptVarshphalMethod = Convert.ToByte(anks.SelectedIndex);
            isCancelled = true;
        }
        /// <summary>
        /// Re-selects every combo from the stored settings without refilling their items and copies
        /// the values to LeoPrinting. It returns at once while anhl is raised, so a call that
        /// arrives during UpdateRibbonLabels does not change selections being read. The ashtakvarga
        /// index uses the same mapping as PopulateAshtakPairs.
        /// </summary>
        public void SyncControlsToSettings()
        {
            if (anhl) return;
            updatingControls = true;

            anik.SelectedItem = GlobalState.ChartStyleName;
            chartStyleCombo.SelectedItem = chartStyleNames[(int)GlobalFunction.OptChartStyle];
            LeoPrinting.SelectedTheme = (byte)(chartStyleCombo.SelectedIndex + 1);
            ankw.SelectedItem = rasiOrderNames[(int)GlobalFunction.OptAstRasiOrd];
            LeoPrinting.RasiOrderOption = GlobalFunction.OptAstRasiOrd;
            anky.SelectedItem = planetOrderNames[(int)GlobalFunction.OptAstPlanetOrd];
            LeoPrinting.PlanetOrderOption = GlobalFunction.OptAstPlanetOrd;

            string tStr = string.Empty;
            int tResult = 0;
            if (GlobalFunction.OptAshtakVarga == false) tStr = "386";
            else tStr = "337";

            #region AshtakType
            switch (GlobalFunction.OptAstPaddhatiType)
            {
                case 0:

                    if (tStr == "386") tResult = 2;
                    else tResult = 3;

                    break;
                default:
                    if (tStr == "386") tResult = 0;
                    else tResult = 1;
                    break;
            }
            anku.SelectedIndex = tResult;
            LeoPrinting.AshtakVargaOption = GlobalFunction.OptAshtakVarga;
            LeoPrinting.PaddhatiOption = GlobalFunction.OptAstPaddhatiType;
            #endregion

            anla.SelectedItem = houseAsPerNames[(int)GlobalFunction.OptAstHouse];
            LeoPrinting.HouseOption = GlobalFunction.OptAstHouse;
            if (GlobalFunction.OptRahu == true)
                anke.SelectedItem = rahuNames[0];
            else anke.SelectedItem = rahuNames[1];
            ankg.SelectedItem = GlobalState.AyanamsaNames[(int)GlobalFunction.OptAyanamsaIndex];
            anki.SelectedItem = GlobalState.AyanamsaNames[(int)GlobalFunction.OptAyanamsaIndexForPrinting];
            ankk.SelectedItem = combustOptions[(int)GlobalFunction.OptCombustionMode];
            ankm.SelectedItem = calendarTypeNames[(int)GlobalFunction.OptCalanderMode];
            anko.SelectedItem = ashtottariOptions[(int)GlobalFunction.OptAshtottariMode];
            matchingStyleCombo.SelectedItem = matchingStyleNames[(int)GlobalFunction.OptMatchingStyle];
            anks.SelectedItem = varshphalMethodNames[(int)GlobalFunction.OptVarshphalMethod];
            updatingControls = false;
        }
        /// <summary>
        /// Copies the text of each combo's selection onto the matching button of the enclosing
        /// Fixedpagelayout. The chart-style icon is chosen for indexes 0 to 4; any other index
        /// leaves the icon as it was. ApplyChartOptions runs last, after every label has been set.
        /// anhl stays raised for the whole method so SyncControlsToSettings does nothing meanwhile.
        /// </summary>
        void UpdateRibbonLabels()
        {
            anhl = true;
            Fixedpagelayout uct = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            uct.AyanamsaSplitButtonMain.Label = ankg.SelectedItem.ToString();
            uct.AyanamsaSplitButtonSecondary.Label = ankg.SelectedItem.ToString();
            uct.btnAyanGrouprints.Label = anki.SelectedItem.ToString();
            uct.btnPStyleOnly.Label = chartStyleCombo.SelectedItem.ToString();
            uct.btnPStyle.Label = anik.SelectedItem.ToString();
            int styleIndex = Convert.ToInt32(chartStyleCombo.SelectedIndex);
            // A pack URI with "application:,,," points at resource files built into the
            // application, here under the icons folder.
            string imgurl = "pack://application:,,,/icons/";
            switch (styleIndex)
            {
                case 0:
                    uct.btnPStyleOnly.LargeImageSource = new BitmapImage(new Uri(imgurl + "north-indian-chart.png"));
                    break;
                case 1:
                    uct.btnPStyleOnly.LargeImageSource = new BitmapImage(new Uri(imgurl + "south-indina-chart.png"));
                    break;
                case 2:
                    uct.btnPStyleOnly.LargeImageSource = new BitmapImage(new Uri(imgurl + "bengali-chart.png"));
                    break;
                case 3:
                    uct.btnPStyleOnly.LargeImageSource = new BitmapImage(new Uri(imgurl + "oriya-chart.png"));
                    break;
                case 4:
                    uct.btnPStyleOnly.LargeImageSource = new BitmapImage(new Uri(imgurl + "western-chart.png"));
                    break;
            }
            uct.btnStyleDisplayTalbes.Label = anke.SelectedItem.ToString();
            uct.btnAyanGroups.Label = anks.SelectedItem.ToString();
            uct.btnAstComnbutionTypes.Label = ankk.SelectedItem.ToString();
            uct.btnstylelogics.Label = anko.SelectedItem.ToString();
            uct.btnPaddhatis.Label = ankm.SelectedItem.ToString();
            RefreshPlanetDegrees();
            uct.btnPrnAshtkStyles.Label = matchingStyleCombo.SelectedItem.ToString();
            uct.btnAstPlanetOrds.Label = anky.SelectedItem.ToString();
            uct.btnAstRasiOrds.Label = ankw.SelectedItem.ToString();
            uct.btnAstHouses.Label = anla.SelectedItem.ToString();
            uct.btnAstPadhatiMethods.Label = anku.SelectedItem.ToString();
            uct.ApplyChartOptions();
            anhl = false;
        }
        /// <summary>
        /// Raises and then lowers updatingControls at once, so on return the flag is always false.
        /// </summary>
        void ResetChangeFlags()
        {
            updatingControls = true;
            updatingControls = false;
        }
        private void OnPlaceholderChangedA(object sender, SelectionChangedEventArgs e)
        {

        }

        private void OnPlaceholderChangedB(object sender, SelectionChangedEventArgs e)
        {

        }
        void LoadYesNoLists()
        {
            // The combo and its label are hidden but still get their items and selection below.
            optionsComboBox8.Visibility = Visibility.Collapsed;
            optionsLabel9.Visibility = Visibility.Collapsed;

            updatingControls = true;
            // The combo is cleared and refilled with the Yes/No list while updatingControls is raised, so the
            // page-break handler does not reset the borders setting.
            string[] YesNo = GlobalState.ExpandTemplateSegments(andi.GetString("TrueFalseStr"), ref andi);
            optionsComboBox8.ItemsSource = null;
            optionsComboBox8.ItemsSource = YesNo;
            // Index 0 stands for borders on and index 1 for off, the same mapping
            // OnPageBreakChanged uses in reverse.
            if (LeoPrinting.GetBordersEnabled())
            {
                optionsComboBox8.SelectedIndex = 0;
            }
            else
            {
                optionsComboBox8.SelectedIndex = 1;
            }
            YesNo = GlobalState.ExpandTemplateSegments(andi.GetString("AstroYesNoNm"), ref andi);
            anja.ItemsSource = null;
            anja.ItemsSource = YesNo;
            // updatingControls is lowered before this selection, so any handler attached to anja does run for
            // index 1.
            updatingControls = false;
            anja.SelectedIndex = 1;
        }

        /// <summary>
        /// Index 0 turns borders on; any other index, including -1 with no selection, turns them
        /// off.
        /// </summary>
        private void OnPageBreakChanged(object sender, SelectionChangedEventArgs e)
        {
            if (updatingControls) return;
            if (optionsComboBox8.SelectedIndex == 0)
            {
                LeoPrinting.SetBordersEnabled(true);
            }
            else
            {
                LeoPrinting.SetBordersEnabled(false);
            }
        }
        #endregion
    }
}
