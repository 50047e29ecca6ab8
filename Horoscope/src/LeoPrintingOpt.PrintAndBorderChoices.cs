/*
 * Builds and shows the horoscope print preview, and manages the page layout, border, printer and
 * duplex choices for the print options control. PrintHoroscope first runs licence and usage
 * checks, any of which can shut the application down. It then creates a ShowHoro window that hosts
 * a LeoPrinting preview, passes in the user's choices and horary question data, writes a summary
 * to GlobalState.CurrentOptions, and copies the generated pages into the preview's FixedDocument.
 * BuildSpreadPages instead pairs pages side by side with a gutter between them. The border,
 * printer and page-name handlers update GlobalState and save through SaveOption, and the shared
 * updatingControls flag makes them skip selections changed in code. LoadPageBinding and
 * LoadPageSize read semicolon-separated database strings by field position into layout fields, and
 * binding must load first because it sets paperName.
 */
using DallaRa;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Printing;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Resources;
using System.Collections;
using Microsoft.Win32;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrintingOpt.xaml
    /// </summary>
    public sealed partial class LeoPrintingOpt : System.Windows.Controls.UserControl 
    {
        #region "UserDefined Helper methods"
        //Framing report
        public void PrintHoroscope(string colorScheme, string borderName, string fontScheme)
        {
            // A LicenseChecker seeded with the install tick count runs first. A result of -1
            // clears andb and shuts the application down before any preview is built.
            LicenseChecker checker = new LicenseChecker();
            checker.Initialize((int)GlobalState.InstallTicks);
            if (checker.Check() == -1)
            {
                andb = false;
                Application.Current.Shutdown();
                return;
            }
            int i = 0;
            // Form1 here supplies the usage counter and the key checks. i holds the latest usage
            // count it returns.
            Form1 ff = new Form1();
            // Usage metering applies only when SelectedStyleName is "UsbLocalkeyy" and
            // CalculationMode is "DualMode". In every other case control goes straight to the key
            // checks below.
            if (GlobalState.SelectedStyleName == "UsbLocalkeyy")
            {
                if (GlobalState.CalculationMode == "DualMode")
                {

                    // PageOffsetX and the stored count from UpdateUsageCount(1) both advance on
                    // each print. A successful online validation resets both through
                    // UpdateUsageCount(0), so either one reaching andc forces the online step
                    // below.
                    GlobalState.PageOffsetX += 1;
                    i = ff.UpdateUsageCount(1);
                    // A periodic online check is tried when the count is a multiple of 10 (10, 20,
                    // 30 and so on), or on every print when andc is itself a multiple of 10.
                    // Without a connection it is simply skipped.
                    if ((i % 10) == 0 || (andc % 10) == 0)
                    {
                        if (GlobalState.IsInternetConnected())
                        {
                            string l = ff.ValidateOnline(GlobalState.SelectedStyleName);
                            if (l == "sucess")
                            {
                                GlobalState.PageOffsetX = 0;
                                i = ff.UpdateUsageCount(0);
                            }
                        }
                    }
                    // At or past the limit andc, printing continues only after a successful online
                    // validation. With andc at 500, a count of 500 lands here, while counts 451 to
                    // 499 fall into the warning band below.
                    if ((i >= andc) || (GlobalState.PageOffsetX >= andc))
                    {
                        Boolean internet = true;
                        MessageBoxResult mb;
                        // Loops until a connection exists or the user presses Cancel. Pressing OK
                        // re-tests the connection after a 500 ms pause, so the prompt repeats
                        // until a connection appears.
                        while (internet)
                        {
                            if (GlobalState.IsInternetConnected())
                            {
                                internet = false;
                            }
                            else
                            {
                                mb = System.Windows.MessageBox.Show("Internet Connection is required, Connect & Press OK", "Confirmation", MessageBoxButton.OKCancel);
                                if (mb == MessageBoxResult.OK)
                                {
                                    internet = true;
                                }
                                else if (mb == MessageBoxResult.Cancel)
                                {
                                    internet = false;
                                }
                                Thread.Sleep(500);
                            }

                        }
                        // Cancel leaves the loop without a connection, and that path ends here
                        // with a shutdown.
                        if (!GlobalState.IsInternetConnected())
                        {
                            andb = false;
                            Application.Current.Shutdown();
                            return;
                        }
                        string l = ff.ValidateOnline(GlobalState.SelectedStyleName);
                        if (l == "sucess")
                        {
                            // After validation the offset restarts at 1 rather than 0, so the
                            // current print is counted.
                            GlobalState.PageOffsetX = 1;
                            i = ff.UpdateUsageCount(0);

                        }
                        else
                        {
                            andb = false;
                            Application.Current.Shutdown();
                            return;
                        }

                    }
                    else if ((i > (andc - 50)) || (GlobalState.PageOffsetX > (andc - 50)))
                    {
                        // Within 50 of andc, every fifth count warns when offline and tries
                        // validation when online. With andc at 500, that means counts 455, 460 and
                        // so on. A failure in this band does not stop printing.
                        if ((i % 5) == 0)
                        {
                            if (!GlobalState.IsInternetConnected())
                            {
                                System.Windows.MessageBox.Show("Program needs internet connection & will run for limited horoscopes", "Warning !");

                            }
                            if (GlobalState.IsInternetConnected())
                            {
                                string l = ff.ValidateOnline(GlobalState.SelectedStyleName);
                                if (l == "sucess")
                                {
                                    GlobalState.PageOffsetX = 1;
                                    i = ff.UpdateUsageCount(0);

                                }
                            }

                        }
                    }
                }
            }
            // A second, key-specific check picks one branch by ChartFontName, and each failing
            // check clears andb and shuts down. Any value not listed uses CheckDefaultKey.
            if (GlobalState.ChartFontName == "Flas")
            {
                if (ff.CheckFlashKey() == -1)
                {
                    andb = false;
                    Application.Current.Shutdown();
                    return;
                }
                if (ff.VerifyFlashKey() != "true")
                {
                    andb = false;
                    Application.Current.Shutdown();
                    return;
                }
            }
            else if (GlobalState.ChartFontName == "Imod")
            {
                if (ff.VerifyModule("Opt2") != "true")
                {
                    andb = false;
                    Application.Current.Shutdown();
                    return;
                }
            }
            else if (GlobalState.ChartFontName == "Card")
            {
                if (ff.CheckCardKey() == -1)
                {
                    andb = false;
                    Application.Current.Shutdown();
                    return;
                }
                // Card mode needs both the Form1 card key check and the LicenseChecker card check
                // to pass.
                if (checker.CheckCard() == -1)
                {
                    andb = false;
                    Application.Current.Shutdown();
                    return;
                }
            }
            else if (GlobalState.ChartFontName == "Hasp")
            {
                if (ff.CheckHaspKey() == -1)
                {
                    andb = false;
                    Application.Current.Shutdown();
                    return;
                }
            }
            else
            {
                if (ff.CheckDefaultKey() == -1)
                {
                    andb = false;
                    Application.Current.Shutdown();
                    return;
                }
            }
            // The preview is built only while andb is true, and the checks above only ever clear
            // it.
            if (andb)
            {
                printWindow = new ShowHoro();
                printPreview = new LeoPrinting();
                printPreview.Name = "lPrint";
                // PrintViewer is taken out of DocumentHost while a fresh FixedDocument and the
                // settings are applied. It is added back once its Document has been assigned.
                printPreview.DocumentHost.Children.Remove(printPreview.PrintViewer);
                printPreview.PrintDocument = new FixedDocument();
                printPreview.SetVariant(GlobalState.LanguageIndex);
                printPreview.SetPrintFlag(andd);


                // The first birth frame must be present, because its Native1Button content gives
                // the male set index and must convert to an int. The second frame is optional;
                // when it is absent the female set index falls back to 2.
                FrmShow frmBirth1 = (FrmShow)LogicalTreeHelper.FindLogicalNode(birthFrame1Border, "frmBirth1");
                printPreview.SetMaleSetIndex(Convert.ToInt32(frmBirth1.Native1Button.Content));

                frmBirth1 = (FrmShow)LogicalTreeHelper.FindLogicalNode(birthFrame2Border, "frmBirth2");
                if (frmBirth1 != null)
                {
                    printPreview.SetFemaleSetIndex(Convert.ToInt32(frmBirth1.Native1Button.Content));

                }
                else
                {
                    printPreview.SetFemaleSetIndex(2);

                }
                printPreview.PrintViewer.Document = printPreview.PrintDocument;
                printPreview.DocumentHost.Children.Add(printPreview.PrintViewer);
                // andd is passed in as the print flag, and only the value 8 shows
                // ExtraOptionsPanel.
                if (andd == 8)
                {
                    printPreview.ExtraOptionsPanel.Visibility = Visibility.Visible;
                }
                else
                {
                    printPreview.ExtraOptionsPanel.Visibility = Visibility.Hidden;
                }
                printPreview.ToolbarPanel.Visibility = Visibility.Visible;
                printWindow.ContentGrid.Children.Add(printPreview);
                printPreview.SetPaperName(paperName);
                printPreview.SetColorScheme(colorScheme);
                printPreview.SetFontScheme(fontScheme);
                printPreview.SetDefaultBorder(borderName);
                printPreview.SetEndPageName(GlobalState.EndPageName);
                // anio.Text must parse as an Int16. Convert.ToByte on a null aniq selection gives
                // 0, which matches the KPNo:0 written to Line04 below.
                printPreview.SetYear(Convert.ToInt16(anio.Text));
                printPreview.KpNumber = Convert.ToByte(aniq.SelectedItem);


                // A cleared date picker keeps the last chosen date in force.
                if (birthDatePicker.SelectedDate != null)
                {
                    GlobalState.SessionStartTime = (DateTime)birthDatePicker.SelectedDate;

                    DallaRa.GlobalFunction.Dashadate = (DateTime)birthDatePicker.SelectedDate;
                }
                if (ankb.Text != "")
                {
                    // ankb holds a zero-based page offset: "3" starts the preview at page 4, and
                    // an empty box starts it at page 1. Non-numeric text throws.
                    printPreview.SetCurrentPage(Convert.ToInt32(ankb.Text) + 1);

                }
                else
                {
                    printPreview.SetCurrentPage(1);
                }
                // Planet code 4 in the sequence means horary question data is needed. It is loaded
                // only once (while horaryPlanetCodes is null), but the question text is reloaded each time for
                // the current language.
                if (GlobalState.InstalledPackageTypes.Contains(Convert.ToByte(4)))
                {
                    if (horaryPlanetCodes == null)
                    {
                        LoadQuestionData();
                    }
                    LoadQuestionText(GlobalState.LanguageIndex, horaryQuestionNo);
                    printPreview.SetCategoryNumber(horaryCategoryId);
                    printPreview.SetQuestionNumber(horaryQuestionNo);
                    printPreview.SetQuestionText(horaryQuestionText);
                    printPreview.SetPlanetCodes(horaryPlanetCodes);
                    printPreview.SetHouseCodes(horaryHouseCodes);
                }
                // When anep is false and the anib text no longer matches ModelName,
                // OnPackageChanged runs to bring the two back in line, and the box is reset to the
                // model name.
                if (!anep && anib.Text != GlobalState.ModelName)
                {
                    OnPackageChanged(null, null);
                    anib.Text = GlobalState.ModelName;
                }
                // Line01 to Line08 summarise this print. Line01 and Line02 look up SetDetails by
                // the set indices just given to the preview, and Line07 maps the selected anid
                // entry through InstalledLanguageCodes to a language name.
                GlobalState.CurrentOptions.Line01 = GlobalState.SetDetails[printPreview.GetMaleSetIndex()].ToString();
                GlobalState.CurrentOptions.Line02 = GlobalState.SetDetails[printPreview.GetFemaleSetIndex()].ToString();
                GlobalState.CurrentOptions.Line03 = "All";
                GlobalState.CurrentOptions.Line05 = anim.SelectedItem.ToString();
                GlobalState.CurrentOptions.Line06 = anib.Text;
                GlobalState.CurrentOptions.Line07 = GlobalState.IntToLanguageName(GlobalState.InstalledLanguageCodes[anid.SelectedIndex]);
                GlobalState.CurrentOptions.Line08 = "Admin";
                string ix = "";
                string iy = "";
                GlobalState.CurrentOptions.Line04 = "";
                // Horary data is added only when package 4 is installed and the content text
                // contains "Q1". The earlier package 4 block already loaded horaryPlanetCodes and
                // horaryHouseCodes under the same package test. Example: category 1, question 1,
                // planets 3 and 5, and houses 1 and 7 give "*$*Horary:1*#*1*#*3,5*#*1,7".
                if (GlobalState.InstalledPackageTypes.Contains(Convert.ToByte(4)) && anib.Text.Contains("Q1"))
                {
                    for (int i3 = 0; i3 < horaryPlanetCodes.Length; i3++)
                    {
                        ix += horaryPlanetCodes[i3] + ",";
                    }
                    // Trims the trailing comma. An empty horaryPlanetCodes makes Substring throw, so at least
                    // one planet code is required.
                    ix = ix.Substring(0, ix.Length - 1);
                    iy = horaryCategoryId + "*#*" + horaryQuestionNo + "*#*" + ix + "*#*";
                    ix = "";
                    for (int ii = 0; ii < horaryHouseCodes.Length; ii++)
                    {
                        ix += horaryHouseCodes[ii] + ",";
                    }
                    // Same rule for horaryHouseCodes: at least one house code, or Substring throws.
                    ix = ix.Substring(0, ix.Length - 1);
                    iy += ix;
                    GlobalState.CurrentOptions.Line04 += "*$*Horary:" + iy;
                }
                // Each segment of Line04 starts with "*$*" and a tag. Muhurta content adds the
                // muhurta string, and the prediction year and KP number are always appended after
                // it.
                if (anib.Text.Contains("Muhurta"))
                {
                    GlobalState.CurrentOptions.Line04 += "*$*Muhurta:" + GlobalState.GetMuhurtaString();


                }
                GlobalState.CurrentOptions.Line04 += "*$*PredictionYear:" + anio.Text;
                if (aniq.SelectedItem != null)
                    GlobalState.CurrentOptions.Line04 += "*$*KPNo:" + aniq.SelectedItem.ToString();
                else
                    GlobalState.CurrentOptions.Line04 += "*$*KPNo:0";


                // The window is shown before the pages are produced. PageList is replaced with an
                // empty list before SetContentText, and the loop below reads whatever the list
                // holds afterwards.
                printWindow.Show();
                printWindow.BringIntoView();
                printPreview.PageNumber3 = anee;
                printPreview.ImagePath = imagePathBox.Text;
                printPreview.PageList = new List<FixedPage>();

                printPreview.SetContentText(anib.Text);

                // When IsPrinting is set, the last page is not added in its own place; it goes
                // into position PageIndex2 - 1 instead of the page there. Example: 5 pages with
                // PageIndex2 at 3 add pages 0, 1, 4 and 3, and the loop stops at index 4.
                // Otherwise every page is added in order.
                int cs = 0;
                for (int ct = 0; ct < printPreview.PageList.Count; ct++)
                {
                    cs = ct;
                    PageContent bb = new PageContent();
                    if (printPreview.IsPrinting)
                    {
                        if (ct == printPreview.PageList.Count - 1)
                        {
                            break;
                        }
                        else
                        {
                            if (ct == printPreview.PageIndex2 - 1)
                            {
                                cs = printPreview.PageList.Count - 1;
                            }
                            bb.Child = printPreview.PageList[cs];
                            printPreview.PrintDocument.Pages.Add(bb);
                            cs = ct;
                        }
                    }
                    else
                    {

                        bb.Child = printPreview.PageList[ct];
                        printPreview.PrintDocument.Pages.Add(bb);
                    }

                }

                // When isCancelled is set, the ribbon labels are refreshed after the preview has
                // been filled.
                if (isCancelled)
                {
                    UpdateRibbonLabels();
                }
            }

        }
        /// <summary>
        /// Lays out PageList two pages to a sheet. Each spread is a Grid with page, gutter and page
        /// columns, wrapped in a new FixedPage and appended to PrintDocument.
        /// </summary>
        public void BuildSpreadPages()
        {
            // Spread sizes are taken from the loaded page width (paperWidth), height (paperHeight) and gutter
            // (bottomBorderWidth).
            anes = 1000.0;
            anet = 1000.0;
            aneu = paperWidth;
            anev = paperHeight;
            anew = bottomBorderWidth;
            aner = new List<FixedPage>();

            FixedPage fp = new FixedPage();
            FixedPage fp1 = new FixedPage();
            FixedPage fp2 = new FixedPage();
            Grid gd;
            int ct = printPreview.PageList.Count;
            layoutPageCount = ct;
            LayoutPageSlots();
            int p = 0;
            int q = 0;

            // Spreads cover ct / 2 pairs of indices p and q: (0,1), (2,3) and so on. Because p is
            // 0 on the first pass, the left slot keeps a new empty FixedPage and PageList[0] is
            // not placed. With 5 pages, two spreads are built: (blank, 1) and (2, 3).
            for (int pa = 1; pa <= ct / 2; pa++)
            {
                if (pa == 1)
                {
                    q = -1;
                }
                p = q + 1;
                q = p + 1;
                gd = new Grid();
                // Spread width is two page widths plus the gutter. For example, pages 600 wide
                // with a gutter of 20 give 1220.
                gd.Width = 2 * aneu + anew;
                gd.HorizontalAlignment = HorizontalAlignment.Stretch;
                ColumnDefinition c1 = new ColumnDefinition();
                c1.Width = new GridLength((double)aneu);
                gd.ColumnDefinitions.Add(c1);
                c1 = new ColumnDefinition();
                c1.Width = new GridLength(anew);
                gd.ColumnDefinitions.Add(c1);
                c1 = new ColumnDefinition();
                c1.Width = new GridLength((double)aneu);
                gd.ColumnDefinitions.Add(c1);

                fp = new FixedPage();
                fp1 = new FixedPage();
                fp2 = new FixedPage();

                if (p != 0)
                {
                    fp = printPreview.PageList[p];
                }
                fp1 = printPreview.PageList[q];

                // The left page is aligned right and the right page is aligned left, so both sit
                // against the gutter column.
                fp.HorizontalAlignment = HorizontalAlignment.Right;
                fp1.HorizontalAlignment = HorizontalAlignment.Left;

                gd.RowDefinitions.Add(new RowDefinition());


                Grid.SetColumn(fp, 0);
                Grid.SetRow(fp, 0);
                gd.Children.Add(fp);
                Grid.SetColumn(fp1, 2);
                Grid.SetRow(fp1, 0);

                gd.Children.Add(fp1);


                fp2.Children.Add(gd);
                PageContent pc1 = new PageContent();
                pc1.Child = fp2;
                printPreview.PrintDocument.Pages.Add(pc1);
            }
        }
        /// <summary>
        /// Loads the first horary question of the first category in the selected language, and
        /// parses its house and planet lists into byte codes.
        /// </summary>
        public void LoadQuestionData()
        {
            // The language code comes from InstalledLanguageCodes at anid's selected index. It
            // chooses the data set, the resource strings and the parsing rule used below.
            byte languageCode = GlobalState.InstalledLanguageCodes[anid.SelectedIndex];
            ArrayList categories = new ArrayList();
            GlobalFunction.GetCategoryFromHMaster(ref categories, languageCode);
            // At least one category must exist, or indexing throws. The category id is then fixed
            // at 1, and the question number below is fixed at 1.
            horaryCategoryText = categories[0].ToString();
            horaryCategoryId = 1;
            // The DataTable is created once with six columns and is cleared on later calls, so the
            // same table and schema are refilled each time.
            if (horaryQuestions == null)
            {
                horaryQuestions = new DataTable();
                DataColumnCollection columns = horaryQuestions.Columns;
                columns.AddRange(new DataColumn[6]
				    {
					    new DataColumn("Sno_Cat", typeof (int)),
					    new DataColumn("Sno_Ques", typeof (int)),
					    new DataColumn("Category", typeof (string)),
					    new DataColumn("Question", typeof (string)),
					    new DataColumn("House", typeof (string)),
                        new DataColumn("Planet", typeof (string))
				    });
            }
            else
            {
                horaryQuestions.Clear();
            }
            GlobalFunction.GetQuestionsFromHMaster(horaryCategoryId, ref horaryQuestions, languageCode);
            horaryQuestionNo = 1;
            horaryQuestionText = horaryQuestions.Rows[0]["Question"].ToString();
            // Select filters on category and question number, and rows[0] throws when no row
            // matches.
            DataRow[] rows = horaryQuestions.Select("sno_cat=" + horaryCategoryId + " and Sno_Ques=" + horaryQuestionNo);

            ResourceManager rm = GlobalState.GetLanguageResourceManager(GetLanguageName(languageCode));
            // The separator comes from the language's "Comma" resource, taking the first segment
            // that ExpandTemplateSegments returns, so each list is split with that language's own
            // comma.
            string separator = GlobalState.ExpandTemplateSegments(rm.GetString("Comma"), ref rm)[0];
            string houses = rows[0]["House"].ToString().Trim();
            string[] parts = houses.Split(new string[] { separator }, StringSplitOptions.None);
            string[] fontDigits =
                {
                    "_", "!", "Z", "#", "$", "5", "&", "*", "(", ")", "!_", "!!", "!Z"
                };
            // For language code 2, each part is matched against fontDigits and the index of the
            // matching entry becomes its code; a part equal to the fifth entry gets 4. A part with
            // no match keeps the array default of 0. Other languages need plain numbers from 0 to
            // 255, or Convert.ToByte throws.
            horaryHouseCodes = new byte[parts.Length];
            for (byte k = 0; k < parts.Length; k++)
            {
                if (languageCode == 2)
                {
                    for (byte d = 0; d < fontDigits.Length; d++)
                    {
                        if (fontDigits[d] == parts[k])
                        {
                            horaryHouseCodes[k] = d;
                        }
                    }
                }
                else
                {
                    horaryHouseCodes[k] = Convert.ToByte(parts[k]);
                }
            }
            parts = null;
            // Planet codes follow the same rules as house codes, using the same separator and the
            // same lookup table.
            string planets = rows[0]["Planet"].ToString().Trim();
            parts = planets.Split(new string[] { separator }, StringSplitOptions.None);
            horaryPlanetCodes = new byte[parts.Length];
            for (byte k = 0; k < parts.Length; k++)
            {
                if (languageCode == 2)
                {
                    for (byte d = 0; d < fontDigits.Length; d++)
                    {
                        if (fontDigits[d] == parts[k])
                        {
                            horaryPlanetCodes[k] = d;
                        }
                    }
                }
                else
                {
                    horaryPlanetCodes[k] = Convert.ToByte(parts[k]);
                }
            }
        }

        /// <summary>
        /// Maps a language code to the resource set name passed to GetLanguageResourceManager.
        /// Codes 0, 5, 6, 11 and 12 share English, and any code not listed, such as 3, falls back
        /// to Hindi.
        /// </summary>
        private string GetLanguageName(byte languageCode)
        {
            switch (languageCode)
            {
                case 0:
                case 5:
                case 6:
                case 11:
                case 12:
                    return "English";
                case 4:
                    return "Tamil";
                case 7:
                    return "Bengali";
                case 10:
                    return "Oriya";
                case 8:
                    return "Punjabi";
                case 2:
                    return "Gujarati";
                case 13:
                    return "Sinhala";
                default:
                    return "Hindi";
            }
        }

        /// <summary>
        /// questionNo is one-based and must not exceed the number of questions in category horaryCategoryId, or
        /// the row index throws.
        /// </summary>
        private void LoadQuestionText(byte languageCode, int questionNo)
        {
            // The table is built with the same six columns as in LoadQuestionData when it is null,
            // and cleared otherwise. It is then refilled for horaryCategoryId in the given
            // language, so only the question text changes while the parsed house and planet codes
            // stay as they were.
            if (horaryQuestions == null)
            {
                horaryQuestions = new DataTable();
                DataColumnCollection columns = horaryQuestions.Columns;
                columns.AddRange(new DataColumn[6]
				    {
					    new DataColumn("Sno_Cat", typeof (int)),
					    new DataColumn("Sno_Ques", typeof (int)),
					    new DataColumn("Category", typeof (string)),
					    new DataColumn("Question", typeof (string)),
					    new DataColumn("House", typeof (string)),
                        new DataColumn("Planet", typeof (string))
				    });
            }
            else
            {
                horaryQuestions.Clear();
            }
            GlobalFunction.GetQuestionsFromHMaster(horaryCategoryId, ref horaryQuestions, languageCode);
            horaryQuestionText = horaryQuestions.Rows[questionNo - 1]["Question"].ToString();
        }

        private void OnBorderChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // updatingControls is set while combo items or selections are changed in code, so those changes
            // are not saved back.
            if (updatingControls)
            {
                return;
            }
            // Returns without saving when nothing is selected.
            if (birthTimeCombo.SelectedItem == null)
            {
                return;
            }
            GlobalState.DisplayBorderName = birthTimeCombo.SelectedItem.ToString();

            // The anjx preview is reset to white first. For any name other than "None", an
            // ImageBrush of that file from the Borders folder, stretched to fill, replaces the
            // white.
            anjx.Background = System.Windows.Media.Brushes.White;
            if (GlobalState.DisplayBorderName != "None")
            {
                string path = GlobalState.InstallFolder + "\\DataBase\\Images\\Borders\\";
                ImageBrush ib = new ImageBrush();
                ib.ImageSource = new BitmapImage(new Uri(path + GlobalState.DisplayBorderName));
                ib.Stretch = Stretch.Fill;
                ib.TileMode = TileMode.None;
                anjx.Background = ib;
            }
            // Both stored columns receive the same border name.
            SaveOption("DisplayBorder", GlobalState.DisplayBorderName, GlobalState.DisplayBorderName);
        }
        private void LoadBorderChoices()
        {
            string path = GlobalState.InstallFolder + "\\DataBase\\Images\\Borders\\";
            // Lists only the file names of the .png files in the Borders folder. Splitting on
            // backslashes keeps the last part, so a path ending in "\Borders\a.png" gives "a.png".
            // The names are sorted, and "None" is placed first.
            string[] dirs = Directory.GetFiles(path, "*.png");
            ArrayList al = new ArrayList();

            foreach (string file in dirs)
            {
                string[] strSS = file.Split('\\');
                al.Add(strSS[strSS.Length - 1]);

            }
            al.Sort();
            al.Insert(0, "None");
            updatingControls = true;
            birthTimeCombo.ItemsSource = null;
            birthTimeCombo.ItemsSource = al;

            // updatingControls is cleared before SelectedItem is set, so OnBorderChanged runs, applies the
            // saved border to the preview and writes it back to the database. Resetting
            // ItemsSource happens while updatingControls is true, so the transient selection changes are
            // ignored.
            updatingControls = false;
            birthTimeCombo.SelectedItem = GlobalState.DisplayBorderName;
            updatingControls = true;
            // anjr shares the same list and the same flag pattern, so OnPageBorderChanged runs for
            // it and applies and saves PrintBorderName.
            anjr.ItemsSource = null;
            anjr.ItemsSource = al;

            updatingControls = false;
            anjr.SelectedItem = GlobalState.PrintBorderName;
        }

        private void OnBorderMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }
        private void OnBorderMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }
        private void OnPageBorderChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (updatingControls)
            {
                return;
            }

            // Mirrors OnBorderChanged for the print border, drawing into anjs and saving under
            // "PrintBorder". anjr must have a selection here, because SelectedItem.ToString() is
            // called without a null check.
            GlobalState.PrintBorderName = anjr.SelectedItem.ToString();
            anjs.Background = System.Windows.Media.Brushes.White;
            if (GlobalState.PrintBorderName != "None")
            {
                string path = GlobalState.InstallFolder + "\\DataBase\\Images\\Borders\\";
                ImageBrush ib = new ImageBrush();
                ib.ImageSource = new BitmapImage(new Uri(path + GlobalState.PrintBorderName));
                ib.Stretch = Stretch.Fill;
                ib.TileMode = TileMode.None;
                anjs.Background = ib;
            }

            SaveOption("PrintBorder", GlobalState.PrintBorderName, GlobalState.PrintBorderName);
        }

        private void OnPrinterChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (updatingControls)
            {
                return;
            }

            // Stores the selected printer name in GlobalState and in both option columns. A
            // selection is required, because ToString is called on it directly.
            GlobalState.PrinterName = printerCombo.SelectedItem.ToString();
            SaveOption("PrinterName", GlobalState.PrinterName, GlobalState.PrinterName);
        }
        private void OnPrinterHover(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // A new ToolTip is built on every hover, so it always shows the current PrinterName,
            // in the LeoPalmEng01 font at size andg.
            printerToolTip = new ToolTip();
            TextBlock txt = new TextBlock();
            txt.FontFamily = new FontFamily("LeoPalmEng01");
            txt.FontSize = andg;
            txt.Text = GlobalState.PrinterName;
            printerToolTip.Content = txt;
            printerCombo.ToolTip = printerToolTip;

        }
        private void LoadDuplexChoices()
        {
            // Index 0 is Simplex and index 1 is Duplex, matching the indices LoadPageBinding
            // writes to duplexCombo from field 9. Raising the flag makes handlers that check
            // updatingControls skip these changes.
            updatingControls = true;

            string[] pageType =
                {
				"Simplex",
				"Duplex"
			};
            duplexCombo.ItemsSource = (pageType);
            duplexCombo.SelectedIndex = 0;
            updatingControls = false;
        }
        private void SaveOption(string optionName, object firstValue, object secondValue)
        {
            // Parameters are paired with values by position, so @p1 is optionName, @p2 is
            // firstValue and @p3 is secondValue. Set0 receives firstValue and Set1 receives
            // secondValue in the LeoPalmAO row whose OptName matches. An OptName with no row
            // updates nothing.
            string sql = "Update LeoPalmAO set Set0=@p2, Set1=@p3 where OptName=@p1";
            string[] paramNames = { "@p1", "@p3", "@p2" };
            object[] paramValues = { optionName, secondValue, firstValue };
            DBModule.GetExecuteNonQuery(sql, paramNames, paramValues, "LeoMaster", true);
        }
        private void OnPageNameChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (updatingControls)
            {
                return;
            }
            // Order matters: LoadPageBinding sets paperName, and LoadPageSize reads it, so binding must
            // load before size.
            LoadPageBinding(anjf.SelectedItem.ToString());
            LoadPageSize(paperName);
            // LoadPrinterSettings runs after both the binding and the size fields have been
            // refreshed. The page name is then stored and saved.
            LoadPrinterSettings();
            GlobalState.PageName = anjf.SelectedItem.ToString();
            SaveOption("PageName", GlobalState.PageName, GlobalState.PageName);


        }

        private void LoadPageSize(string paperName)
        {
            // Single quotes in the name are doubled before it goes into the LIKE text, so "A'4"
            // becomes "A''4".
            string pageSum1 = "Select distinct PageSize from PageDesign_SetUpMaster where PaperName like '" +
                              (paperName ?? "").Replace("'", "''") + "'";
            string pagesize =
                (DBModule.GetExecuteScalar(pageSum1, "LeoMaster", true)).ToString();
            if (pagesize.Length >= 0)
            {
                // The stored size is split on ';' and read by position. Fields 1 to 4 give
                // paperWidth, paperHeight, bottomInset and lineWidth, each as FromPoints of the
                // number times 72. Field 11 only zeroes bottomBorderWidth and field 12 only sets
                // lastSearch to "File", whatever their text. Other positions are ignored, and a
                // numeric field that holds non-numeric text throws.
                string[] pageSums = pagesize.Split(';');
                Convert.ToByte(pageSums[0]);
                for (byte j = 1; j < pageSums.Length; j++)
                {
                    switch (j)
                    {
                        case 1:
                            paperWidth = FromPoints(Convert.ToDouble(pageSums[j])) * 72;
                            break;
                        case 2:
                            paperHeight = FromPoints(Convert.ToDouble(pageSums[j])) * 72;
                            break;
                        case 3:
                            bottomInset = FromPoints(Convert.ToDouble(pageSums[j])) * 72;
                            break;
                        case 4:
                            lineWidth = FromPoints(Convert.ToDouble(pageSums[j])) * 72;
                            break;
                        case 11:
                            bottomBorderWidth = 0;
                            break;
                        case 12:
                            lastSearch = "File";
                            break;
                    }
                }
            }
        }

        private void LoadPageBinding(string pageType)
        {
            // Uses the same quote doubling as LoadPageSize. Only rows with DisplayFlag at least
            // MinDisplayFlag qualify and the first of them is used, so no match throws on Rows[0].
            string pageSum = "Select value,margin,orientation from Page_Binding where pagetype like '" +
                             (pageType ?? "").Replace("'", "''") +
                             "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
            DataTable ds = DBModule.GetDataTable(pageSum, "LeoMaster", true);
            // The margin and orientation columns are '#'-separated lists, stored whole in anfy and
            // cellEntries.
            string[] marg = ds.Rows[0]["margin"].ToString().Split('#');
            string[] directs = ds.Rows[0]["orientation"].ToString().Split('#');
            string values = ds.Rows[0]["value"].ToString();
            this.anfy = marg;
            this.cellEntries = directs;
            if (values.Length >= 0)
            {
                // value is ';'-separated and read by position, with field 0 skipped. Fields 1-2
                // fill bindingPageSize, 3-6 bindingMargins, 7 paperName, 8 and 9 the layout and
                // duplex modes, 10-15 integer settings, 20-23 backMargins, and 24 and 26 further
                // integers. Fields 16 to 19 and 25 are ignored, and a shorter string leaves later
                // fields at their earlier values.
                string[] pageSums = values.Split(';');
                for (byte j = 1; j < pageSums.Length; j++)
                {
                    switch (j)
                    {
                        case 1:
                            bindingPageSize[0] = pageSums[j];
                            break;
                        case 2:
                            bindingPageSize[1] = pageSums[j];
                            break;
                        case 3:
                            bindingMargins[0] = pageSums[j];
                            break;
                        case 4:
                            bindingMargins[1] = pageSums[j];
                            break;
                        case 5:
                            bindingMargins[2] = pageSums[j];
                            break;
                        case 6:
                            bindingMargins[3] = pageSums[j];
                            break;
                        case 7:
                            paperName = pageSums[j];
                            break;
                        case 8:
                            this.layoutMode = Convert.ToInt32(pageSums[j]);
                            // marginCombo and duplexCombo are set with updatingControls raised so their change
                            // handlers do not fire.
                            updatingControls = true;
                            marginCombo.SelectedIndex = Convert.ToInt32(pageSums[j]);
                            updatingControls = false;
                            break;
                        case 9:
                            this.duplexMode = Convert.ToInt32(pageSums[j]);
                            updatingControls = true;
                            duplexCombo.SelectedIndex = Convert.ToInt32(pageSums[j]);
                            updatingControls = false;
                            break;
                        case 10:
                            this.anfp = Convert.ToInt32(pageSums[j]);
                            break;
                        case 11:
                            this.sheetCount = Convert.ToInt32(pageSums[j]);
                            break;
                        case 12:
                            this.anfk = Convert.ToInt32(pageSums[j]);
                            break;
                        case 13:
                            this.bottomPadding = Convert.ToInt32(pageSums[j]);
                            break;
                        case 14:
                            this.anfm = Convert.ToInt32(pageSums[j]);
                            break;
                        case 15:
                            this.anfn = Convert.ToInt32(pageSums[j]);
                            // anfr is true only when field 15 is 0, and anft follows field 24 the
                            // same way.
                            if (this.anfn == 0)
                            {
                                this.anfr = true;
                            }
                            else
                            {
                                this.anfr = false;
                            }
                            break;
                        case 20:
                            this.backMargins[0] = pageSums[j];
                            break;
                        case 21:
                            this.backMargins[1] = pageSums[j];
                            break;
                        case 22:
                            this.backMargins[2] = pageSums[j];
                            break;
                        case 23:
                            this.backMargins[3] = pageSums[j];
                            break;
                        case 24:
                            this.anfo = Convert.ToInt32(pageSums[j]);
                            if (this.anfo == 0)
                            {
                                this.anft = true;
                            }
                            else
                            {
                                this.anft = false;
                            }
                            break;
                        case 26:
                            this.anfs = Convert.ToInt32(pageSums[j]);
                            break;
                    }

                }
                // A sheetCount above 1 selects PrintOption 1 and turns on hasTotalPagesOverride: 2
                // sheets give 1, and 1 sheet gives 0. If field 11 is missing, the previous
                // sheetCount is kept.
                if (this.sheetCount > 1)
                {
                    GlobalState.PrintOption = 1;
                    this.hasTotalPagesOverride = true;
                }
                else
                {
                    GlobalState.PrintOption = 0;
                    this.hasTotalPagesOverride = false;
                }

            }
        }

        #endregion

    }
}
