/*
 * Handles the menu clicks that choose a horary question category, a single question or a sub-view,
 * and turns each choice into state on LocalActiveSet and in the selection fields optSub and
 * optSubSub. A main-menu click sets the category and calls LoadQuestions. LoadQuestions fills
 * MainHRrecords through GetQuestionsFromHMaster, rebuilds the question menu and derives the house
 * and planet byte arrays. A question click runs the same derivation for one question through
 * SelectQuestion. A sub-menu click adjusts fonts, graph and festival state by package type, then
 * calls RefreshPackage, which calls GetPackageOnSelection only for combinations outside its
 * exclusion list.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using DallaRa;
using System.Linq;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using MessageBox = System.Windows.MessageBox;
using Clipboard = System.Windows.Clipboard;
using Application = System.Windows.Application;
using ComboBox = System.Windows.Controls.ComboBox;
using TextBox = System.Windows.Controls.TextBox;
using Path = System.Windows.Shapes.Path;
using ListBox = System.Windows.Controls.ListBox;
using Separator = System.Windows.Controls.Separator;
using Control = System.Windows.Controls.Control;
using Image = System.Windows.Controls.Image;
using Binding = System.Windows.Data.Binding;
using Point = System.Windows.Point;
using System.Windows.Interop;

namespace Horoscope
{
    public partial class FrmShow : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Main menu items carry a 1-based category number in Tag, so Tag 3 gives optSub 2 and
        /// HoraryCategoryNo 3. optSubSub is reset to 0 so that LoadQuestions labels the question
        /// menu with the first row.
        /// </summary>
        private void OnMainMenuClick(object e,MouseButtonEventArgs p) 
        {
            optSub=Convert.ToByte( Convert.ToInt32(((MenuItem)(e)).Tag)-1);
            optSubSub=0;
            HeaderMenuItem.Header = ((MenuItem)(e)).Header.ToString();
            SelectedHeader = ((MenuItem)(e)).Header.ToString();
            
            // HoraryCategoryNo must be set before LoadQuestions, which queries questions by it.
            // ResetLayout and GetPackageOnSelection then run on the newly loaded question state.
            LocalActiveSet.HoraryCategoryNo = Convert.ToInt32((((MenuItem)(e)).Tag)); 
            LoadQuestions();
            ResetLayout();
            GetPackageOnSelection();

        }

        /// <summary>
        /// Tag here is the 0-based row index that LoadQuestions gave the item, so it becomes
        /// optSubSub, and SelectQuestion turns it into a 1-based question number. The header text
        /// is passed on as the question text.
        /// </summary>
        private void OnQuestionClick(object e, RoutedEventArgs p)
        {
            string KeyStr = ((System.Windows.Controls.MenuItem)(e)).Header.ToString();
            optSubSub = Convert.ToByte( Convert.ToInt32(((System.Windows.Controls.MenuItem)(e)).Tag));
            SelectQuestion(KeyStr);
        }
        

        /// <summary>
        /// Refills MainHRrecords for the current HoraryCategoryNo in LanguageCode, rebuilds the
        /// question submenu, picks the active question and derives its house and planet arrays.
        /// When no rows come back, only the menu is cleared and LocalActiveSet keeps its earlier
        /// house and planet arrays.
        /// </summary>
        private void LoadQuestions()
        {
            // The table schema is built only once; later calls clear its rows and reuse it,
            // because GetQuestionsFromHMaster fills it by ref.
            if (MainHRrecords == null)
            {
                MainHRrecords= new DataTable { Columns = 
                                    { new DataColumn("Sno_Cat", typeof(Int32)),
                                      new DataColumn("Sno_Ques", typeof(Int32)),
                                      new DataColumn("Category",typeof(String)),
                                      new DataColumn("Question",typeof(String)),
                                      new DataColumn("House",typeof(String)),
                                      new DataColumn("Planet",typeof(String))
                                    } };
            }
            else
            {
                MainHRrecords.Clear();
            }
            DallaRa.GlobalFunction.GetQuestionsFromHMaster(this.LocalActiveSet.HoraryCategoryNo, ref MainHRrecords,LanguageCode );
            string Question="";
            ListMenuItem.Items.Clear();
            if (MainHRrecords.Rows.Count > 0)
            {
                for (int i = 0; i < MainHRrecords.Rows.Count; i++)
                {
                    Question = MainHRrecords.Rows[i]["Question"].ToString();
                    System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem();
                    menuItem.Header = Question;
                    // The row index stored here is read back by OnQuestionClick as optSubSub,
                    // which SelectQuestion turns into the 1-based question number.
                    menuItem.Tag = i;
                    menuItem.Click += new RoutedEventHandler(OnQuestionClick);
                    menuItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    menuItem.Foreground= new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    ListMenuItem.Items.Add(menuItem);
                    
                    ListMenuItem.FontFamily = fontSettings.TextFamily15;
                    ListMenuItem.FontSize = fontSettings.TextSize15;
                }
                // With no horaryHouseCodes value the first question is preselected.
                if (LeoPrintingOpt.horaryHouseCodes==null ||  LeoPrintingOpt.horaryHouseCodes.Length<1)
                {
                    try
                    {
                        Question = MainHRrecords.Rows[0]["Question"].ToString();
                        LocalActiveSet.HoraryQuestionNo = 1;
                        LocalActiveSet.HoraryQuestion = MainHRrecords.Rows[0]["Question"].ToString();
                    }
                    catch (Exception)
                    {

                    }
                   
                }
                else
                {
                    // horaryQuestionNo is a 1-based question number, so its row is horaryQuestionNo - 1 (horaryQuestionNo 3 reads row
                    // 2). It must lie within the loaded rows.
                    Question = MainHRrecords.Rows[(LeoPrintingOpt.horaryQuestionNo) - 1]["Question"].ToString();
                    this.LocalActiveSet.HoraryQuestionNo = LeoPrintingOpt.horaryQuestionNo;
                    this.LocalActiveSet.HoraryQuestion = MainHRrecords.Rows[(LeoPrintingOpt.horaryQuestionNo) - 1]["Question"].ToString();
                }

                // The header shows the row at index optSubSub, which OnMainMenuClick resets to 0,
                // so after a category change it shows the first question.
                Question = MainHRrecords.Rows[optSubSub]["Question"].ToString();
                ListMenuItem.Header = Question;

                // Looks up the active question by both keys, so category 2 and question 3 give the
                // filter Sno_cat=2 and Sno_Ques=3. With no match, the house box and note box keep
                // their earlier text, and the arrays below are parsed from that text.
                DataRow[] dr = MainHRrecords.Select("Sno_cat=" + this.LocalActiveSet.HoraryCategoryNo + " and Sno_Ques=" + this.LocalActiveSet.HoraryQuestionNo);

                if(dr.Length>0)
                {
                    HouseTextBox.Text = dr[0]["House"].ToString().Trim();
                    // gHoraryStr is set to the stored planet field just before GetPlanetNames is
                    // called, and that result is what the note box shows.
                    gHoraryStr = dr[0]["Planet"].ToString().Trim();
                    gPlanetStr = GetPlanetNames();
                    ListNoteBox.Text = gPlanetStr;
                }
            
                // House codes are numbers delimited by HouseSeparator. Each part must convert with
                // Convert.ToByte, which throws FormatException on an empty part and
                // OverflowException above 255, so an empty house box throws at this point.
                string[] strarr1 =HouseTextBox.Text.Trim().Split(new string[] { HouseSeparator },StringSplitOptions.None );
                this.LocalActiveSet.HoraryHouse = new byte[strarr1.Length];

                for (byte i = 0; i < strarr1.Length; i++)
                    this.LocalActiveSet.HoraryHouse[i] = Convert.ToByte(strarr1[i]);
                strarr1 = null;

                // The planet list is read back from the note box and passed through
                // GetPlanetNumbers, so HoraryPlanet is built from the note box text as it stands
                // at this point.
                gPlanetStr = ListNoteBox.Text.Trim();
                gHoraryStr = GetPlanetNumbers();

                // The same byte rule applies here: every part of gHoraryStr must be a number from
                // 0 to 255.
                string[] strarr2 =gHoraryStr.Split(new string[] { HouseSeparator } ,StringSplitOptions.None);
                this.LocalActiveSet.HoraryPlanet = new byte[strarr2.Length];

                for (byte i = 0; i < strarr2.Length; i++)
                    this.LocalActiveSet.HoraryPlanet[i] = Convert.ToByte(strarr2[i]);
            }

           
        }

        /// <summary>
        /// Applies one chosen question. optSubSub holds the clicked 0-based row, so row index 2
        /// becomes HoraryQuestionNo 3. It repeats the lookup and parsing from LoadQuestions, and
        /// GetPackageOnSelection runs last so it sees the new house and planet arrays.
        /// </summary>
        private void SelectQuestion(string keyStr)
        {
            
            ListMenuItem.Header = keyStr;
            this.LocalActiveSet.HoraryQuestionNo = optSubSub+1;
            this.LocalActiveSet.HoraryQuestion = keyStr;
            DataRow[] dr = MainHRrecords.Select("Sno_Cat=" + this.LocalActiveSet.HoraryCategoryNo + " and Sno_Ques=" + this.LocalActiveSet.HoraryQuestionNo);
            if (dr.Length > 0)
            {
                HouseTextBox.Text = dr[0]["House"].ToString().Trim();
                gHoraryStr = dr[0]["Planet"].ToString().Trim();
                gPlanetStr = GetPlanetNames();
                ListNoteBox.Text = gPlanetStr;
            }

            // An empty house box throws here as well, since splitting it yields one empty part for
            // Convert.ToByte.
            string[] strarr1 = HouseTextBox.Text.Split(new string[] { HouseSeparator },StringSplitOptions.None);
            this.LocalActiveSet.HoraryHouse = new byte[strarr1.Length];

            for (byte i = 0; i < strarr1.Length; i++)
                this.LocalActiveSet.HoraryHouse[i] = Convert.ToByte(strarr1[i]);
            strarr1 = null;

            gPlanetStr = ListNoteBox.Text.Trim();
            gHoraryStr = GetPlanetNumbers();

            string[] strarr2 = gHoraryStr.Split(new string[] { HouseSeparator },StringSplitOptions.None);
            this.LocalActiveSet.HoraryPlanet = new byte[strarr2.Length];

            for (byte i = 0; i < strarr2.Length; i++)
                this.LocalActiveSet.HoraryPlanet[i] = Convert.ToByte(strarr2[i]);

            GetPackageOnSelection();
        }

        /// <summary>
        /// Sub-menu Tags are used directly as the 0-based optSub, unlike main menu Tags, which are
        /// reduced by one. Changing the sub-view resets the selected house and planet number before
        /// any checks run.
        /// </summary>
        private void OnSubMenuClick(object e, MouseButtonEventArgs p)
        {
            DateTime s;

            optSub = Convert.ToByte(((MenuItem)(e)).Tag);
            gHouseNo = 0;
            if (planetDegreeView != null) planetDegreeView.lPlanetNo = 0;
            
            // For BhavaModules main 10 sub 4, or any Muhurtha main above 0, a prediction year
            // before the birth year is refused. With the year menu visible, a message is shown;
            // otherwise the year is set to the current year. Both paths return before the header
            // update and RefreshPackage.
            if (((gPackageType == (byte)PackageType.BhavaModules) && (optMain == 10) && (optSub == 4)) 
                || ((gPackageType == (byte)PackageType.Muhurtha) && (optMain > 0)))
            {
                if (ActiveYear < LocalActiveSet.DOB.Year)
                {
                    if (TopMenuItem.Visibility == Visibility.Visible)
                    {
                        MessageBox.Show("Prediction Year must not be less than Native's Birth Year!!!!");
                        return;
                    }
                    else
                    {
                        TopMenuItem.Header = ((((s = DateTime.Now)).Year)).ToString();
                        ActiveYear = (s = DateTime.Now).Year;
                        return;
                    }
                }
            }

            // Only sub 0 and sub 2 of BhavaModules main 6 pick a graph; every other sub keeps the
            // previous GraphIndex.
            if ((gPackageType == (byte)PackageType.BhavaModules) && (optMain == 6))
            {
                if (optSub == 0) GraphIndex = (byte)EnumGNames.BaleshaHoraAshtakavarga;
                else if (optSub == 2) GraphIndex = (byte)EnumGNames.BaleshaHoraPlanetMixture;
            }

            // The Bhava main 12 view in a non-zero language uses TextFamily25 for Sinhalese and
            // TextFamily27 for other languages. Chakra main 1 and Horocard main 7 use their own
            // fonts, and every other view falls back to TextFamily15.
            if ((LanguageCode != 0) && (optMain == 12) && (gPackageType == (byte)PackageType.BhavaModules))
            {
                if (LanguageCode == (byte)EnumLanguages.Sinhalese)
                {
                    HeaderMenuItem.FontFamily = fontSettings.TextFamily25;
                }
                else
                {
                    HeaderMenuItem.FontFamily = fontSettings.TextFamily27;
                }
            }

            else if ((gPackageType == (byte)PackageType.Chakra) && optMain == 1)
            {
                HeaderMenuItem.FontFamily = ChakraFontFamily;
            }
            else if ((gPackageType == (byte)PackageType.Horocard) && optMain == 7)
            {
                HeaderMenuItem.FontFamily = fontSettings.TextFamily25;
            }
            else
            {
                HeaderMenuItem.FontFamily = fontSettings.TextFamily15;
            }

            // ForceRun is set true only when the clicked header differs from the stored
            // PanchangFestivalStr; clicking the same item again sets it false. The new name is
            // stored before BuildFestivalMenu runs.
            if ((gPackageType == (byte)PackageType.Horocard ) && (optMain == 7)) 
            {
                if (PanchangFestivalStr != ((System.Windows.Controls.MenuItem)(e)).Header.ToString().Trim())
                {
                    planetDegreeView.ForceRun = true;
                }
                else
                {
                    planetDegreeView.ForceRun= false;
                }

                    PanchangFestivalStr = ((System.Windows.Controls.MenuItem)(e)).Header.ToString().Trim();
                bFirstCall = false; 
                BuildFestivalMenu();
            
            }

                HeaderMenuItem.Header = ((MenuItem)(e)).Header.ToString().Trim();

            RefreshPackage();
        }

        /// <summary>
        /// Recomputes state that depends on the selection and then reloads the package unless the
        /// current combination is excluded. The first block is skipped during a language change or
        /// an OuterCall, but ResetLayout and the checks after it still run.
        /// </summary>
        private void RefreshPackage()
        {
            if (LanguageChangeFlag == 0 && !OuterCall)
            {
                gAstakvargaChartFlag = false;
                // optSubSub is reset to 0 for every view except package type 8 main 7, where the
                // existing value is kept. Bhava main 12 then overrides it to 1.
                if (gPackageType != 8 || optMain != 7) // not a horo card
                    optSubSub = 0;

                if (gPackageType == (byte)PackageType.BhavaModules && optMain == 12 )
                    optSubSub = 1;

                // Bhava main 14 works from today's date. BirthDate becomes today, lGraphCategory
                // is the 1-based optSub (sub 2 gives 3), and graph type 4 maps to optSubSub 3.
                if ((gPackageType == (byte)PackageType.BhavaModules) && (optMain == 14))
                {
                    this.BirthDate.Day = System.DateTime.Now.Day;
                    this.BirthDate.Month = System.DateTime.Now.Month;
                    this.BirthDate.Year = System.DateTime.Now.Year;
          
                    lGraphCategory = optSub + 1;
                    lAstroGraphType = 4;
                    optSubSub = (byte)(lAstroGraphType - 1);
                }

                if (gPackageType == (byte)PackageType.HoraModules)
                {
                    // HoraModules views get their graph call first, then every package runs
                    // CallOuterHrCal while the guard holds.
                    CallRFormforGraph();
                }

                CallOuterHrCal();
            }

            ResetLayout();

            // For these year-driven views, the start year is kept equal to the birth year.
            if (gPackageType == (byte)PackageType.SharvashtakvargaModules || (gPackageType == (byte)PackageType.Chakra && optMain == 3) || (gPackageType == (byte)PackageType.BhavaModules && optMain == 10) || (gPackageType == (byte)PackageType.Muhurtha && optMain > 0))
            {
                if (this.SetStartVarshYear != this.LocalActiveSet.DOB.Year)
                {
                    this.SetStartVarshYear = this.LocalActiveSet.DOB.Year;
                }
            }

            // GetPackageOnSelection is called only when none of these package, main and sub
            // combinations match; for example, Chakra main 3 sub 0 and Muhurtha main 2 skip it.
            // For Panchang main 4, sub 0, RaviNames and the subs from ChandraBalaNames up to but
            // not including RitukariNames still call it.
            if (!(gPackageType == (byte)PackageType.BhavaModules && ((optMain == 3 && optSub == 10) || (optMain == 7 && optSub == 1) || (optMain == 8 && optSub == 8) || (optMain == 10 && optSub == 4) || optMain == 13 || optMain == 14)) &&
                 !(gPackageType == (byte)PackageType.SharvashtakvargaModules && optMain == 7 && optSub == 4) && 
                 !(gPackageType == (byte)PackageType.Chakra  && optMain == 3 && optSub == 0) && 
                 !(gPackageType == (byte)PackageType.Horocard && ((optMain == 2 && optSub > 0 && optSub < 14) || (optMain == 6 && (optSub == 0 || (optSub > 1 && optSub < 10) || optSub == 14)))) &&
                 !(gPackageType == (byte)PackageType.BaleshaHoraModules && ((optMain == 0 && optSub != 4 && optSub != 7) || optMain == 1 || optMain == 6 || optMain == 7 || (optMain == 8 && (optSub == 0 || optSub == 2)) || (optMain == 9 && optSub < 3))) && 
                 !(gPackageType == (byte)PackageType.HoraScopeModules && ((optMain == 10 && (optSub == 1 || optSub == 2)) || (optMain == 11 && optSub < 6) || (optMain == 0 && (optSub == 25 || optSub == 28 || optSub == 29)))) && 
                 !(gPackageType == (byte)PackageType.Panchang && ((optMain == 0 || optMain == 2 || optMain == 3) || (optMain == 4 && optSub != 0 && !((optSub >= (byte)EnumPanchanga.ChandraBalaNames && optSub < (byte)EnumPanchanga.RitukariNames) || optSub == (byte)EnumPanchanga.RaviNames)))) && 
                 !(gPackageType == (byte)PackageType.Muhurtha && (optMain ==2|| optMain==6))
                )
            {
                GetPackageOnSelection();
            }
        }
    }
    
}
