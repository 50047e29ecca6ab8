/*
 * Builds the popup menus of the chart view and handles picks made from them. The menus are the
 * prediction-year menu, the KP number menu, the footer main menu and one option list per package
 * type. Hovering a package entry stores its Tag in temppackageType (OnSubMenuEnter). Clicking an
 * option entry then runs OnMenuItemSelected, which adopts that package, reads the option number
 * from the entry's Tag and adjusts the year, date and KP state. It then either asks for a sign or
 * fills HeaderMenuItem with sub-options. gPackageType, optMain, optSub, ActiveYear and KpNumber
 * are shared by all of these, and most builders and handlers do nothing in landscape layout.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using DallaRa;
using Bitmap = System.Drawing.Bitmap;
using Binding = System.Windows.Data.Binding;
using CheckBox = System.Windows.Controls.CheckBox;
using Color = System.Windows.Media.Color;
using ComboBox = System.Windows.Controls.ComboBox;
using Label = System.Windows.Controls.Label;
using MessageBox = System.Windows.MessageBox;
using MouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;
using Size = System.Drawing.Size;
using TextBox = System.Windows.Controls.TextBox;
using TreeView = System.Windows.Controls.TreeView;
using UserControl = System.Windows.Controls.UserControl;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for FrmShow.xaml
    /// </summary>
    public partial class FrmShow : UserControl
    {
        #region User Interface 
        /// <summary>
        /// Handles a click on a year entry, whose Header text is the year itself, and applies it
        /// through SetVarshYear.
        /// </summary>
        private void HandleYearMenuClick(object e, MouseButtonEventArgs p)
        {
            // The landscape layout ignores year picks entirely, so no state changes there.
            if (Fixedpagelayout.IsLandscape) return;
            // Only these package/option pairs refuse an earlier year with a message: package 1
            // option 10 sub 4, any option of packages 3 and 5, and package 15 past option 0. Every
            // other pair falls through, and the setter silently raises the year to the birth year
            // instead.
            if ((gPackageType == 1 && optMain == 10 && optSub == 4) ||
                 (gPackageType == 3) ||
                 (gPackageType == 5) ||
                 (gPackageType == 15 && optMain > 0))
                if (Convert.ToInt32(((MenuItem)e).Header) < LocalActiveSet.DOB.Year)
                {
                    MessageBox.Show("Prediction Year must not be less than Native's Birth Year!!!!");
                    return;
                }
            // Example: with a birth year of 1990, a click on 1985 in package 7 reaches here and
            // the setter stores 1990.
            SetVarshYear = Convert.ToInt32(((MenuItem)e).Header);
        }

        /// <summary>
        /// The setter keeps ActiveYear at or above the native's birth year, shows the year on
        /// TopMenuItem, then reapplies the year and redraws the current package.
        /// </summary>
        public int SetVarshYear
        {
            get { return ActiveYear; }
            set
            {
                // A value equal to the birth year is accepted as is; only earlier values are
                // replaced by the birth year.
                if (LocalActiveSet.DOB.Year <= value)
                    ActiveYear = value;
                else
                    ActiveYear = LocalActiveSet.DOB.Year;

                TopMenuItem.Header = ActiveYear.ToString().Trim();
                // The header is updated before the redraw, so the menu already shows the new year
                // while the package is rebuilt for it.
                ApplyVarshYear(ActiveYear);
                GetPackageOnSelection();
            }
        }

        /// <summary>
        /// Setting the KP number stores it, shows it on SideMenuItem and then calls OnChangeKpNo,
        /// so any assignment here triggers that refresh.
        /// </summary>
        public byte SetKPNo
        {
            get { return KpNumber; }
            set
            {
                KpNumber = value;
                SideMenuItem.Header = KpNumber.ToString().Trim();
                OnChangeKpNo();
            }
        }

        /// <summary>
        /// Rebuilds the two-level KP number menu as 25 groups of 10 numbers each. Group i starts at
        /// columnCount + i*10. Example: if columnCount were 1, the groups would run 1–10, 11–20, …
        /// up to 241–250.
        /// </summary>
        private void PopulateKpMenu()
        {
            // Clearing first keeps repeated calls from stacking duplicate groups.
            SideMenuItem.Items.Clear();

            if (!Fixedpagelayout.IsLandscape)
            {
                // Language codes 0 and 11 use the full TextSize15; every other language gets a
                // font 3 points smaller.
                if (LanguageCode == 0 || LanguageCode == 11)
                    menuFontSize = (int)fontSettings.TextSize15;
                else
                    menuFontSize = (int)(fontSettings.TextSize15 - 3);

                for (int i = 0; i < 25; i++)
                {
                    MenuItem t = new MenuItem();
                    // The group header holds the group's first number; its Tag is only the group
                    // index, not the number.
                    t.Header = Convert.ToString(columnCount + i * 10);
                    t.Tag = i;
                    t.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    t.FontFamily = fontSettings.TextFamily25;
                    t.FontSize = menuFontSize;
                    // Fills this group with the 10 consecutive numbers that begin at its header
                    // value.
                    BuildKpSubmenu(ref t, columnCount + i * 10);
                    SideMenuItem.Items.Add(t);
                }
            }
            // The header and the active set's KPNo are refreshed even in landscape, where the menu
            // is left empty.
            SideMenuItem.Header = KpNumber.ToString();
            if (GlobalFunction.ActiveSet != null)
                GlobalFunction.ActiveSet.KPNo = KpNumber;
        }

        /// <summary>
        /// Fills one KP group with entries startm through startm + 9. Each entry's header text
        /// becomes the KP number when it is clicked.
        /// </summary>
        private void BuildKpSubmenu(ref MenuItem mt, int startm)
        {
            mt.Items.Clear();
            if (LanguageCode == 0 || LanguageCode == 11)
                menuFontSize = (int)fontSettings.TextSize15;
            else
                menuFontSize = (int)(fontSettings.TextSize15 - 3);

            for (int i = 0; i < 10; i++)
            {
                MenuItem t = new MenuItem();
                // The click handler converts this header to a byte, so every number produced must
                // fit 0–255 to be selectable; Tag holds only the offset 0–9.
                t.Header = Convert.ToString(startm + (int)(i));
                t.Tag = i;
                t.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                t.FontFamily = fontSettings.TextFamily25;
                t.FontSize = menuFontSize;
                // Reads the number from the clicked entry's Header, not from its Tag, and assigns
                // it through SetKPNo so OnChangeKpNo runs.
                t.PreviewMouseLeftButtonDown += (sender, args) =>
                {
                    if (Fixedpagelayout.IsLandscape) return;
                    SetKPNo = Convert.ToByte(((MenuItem)sender).Header);
                };
                mt.Items.Add(t);
            }
        }
        
        /// <summary>
        /// Builds the footer context menu with one entry per footerTexts string. The entry's index
        /// is kept in its Tag and picks which submenu it gets.
        /// </summary>
        private void FillMainMenu(ref ContextMenu myMainmenu)
        {
            if (Fixedpagelayout.IsLandscape) return;
                myMainmenu.Items.Clear();
            // With an empty footerTexts the menu is just cleared and its font is left unchanged,
            // since the font is set inside the loop.
            for (int i = 0; i < footerTexts.Length; i++)
            {
                MenuItem footerItem = new MenuItem();
                footerItem.Header = footerTexts[i];
                footerItem.Tag = i;
                footerItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                footerItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                ApplySubMenu(Convert.ToByte(i), ref footerItem);
                myMainmenu.Items.Add(footerItem);

                myMainmenu.FontFamily = fontSettings.TextFamily15;
                myMainmenu.FontSize = fontSettings.TextSize15;
            }
        }

        /// <summary>
        /// Index 0 gets the language submenu; every other index gets the scroll-option submenu.
        /// </summary>
        private void ApplySubMenu(byte menuCounter, ref MenuItem footerItem)
        {
            switch (menuCounter)
            {
                case 0:
                    PopulateLanguageMenu(ref footerItem); 
                    break;
                default:
                    PopulateScrollOptionMenu(ref footerItem);
                    break;
            }
        }

        /// <summary>
        /// Opens the hovered entry's submenu and records its Tag as the pending package type.
        /// </summary>
        private void OnSubMenuEnter(object e, MouseEventArgs p)
        {
            ((MenuItem)e).IsSubmenuOpen = true;
            // OnMenuItemSelected later copies temppackageType into gPackageType. This hover must
            // therefore happen on the right parent before an option is clicked, or the previous
            // package number is used.
            temppackageType = Convert.ToByte(((MenuItem)e).Tag);
        }

        /// <summary>
        /// Dispatches to the builder for a package number. Numbers with no case, such as 11 or 16,
        /// add nothing and leave mt as it was.
        /// </summary>
        private void AddPackageMenuItems(byte packageType, ref MenuItem mt)
        {
            switch (packageType)
            {
                case (byte)1:
                    AddAstrologyMenu(ref mt, packageType);
                    break;
                case (byte)2:
                    AddMatchingMenu(ref mt, packageType);
                    break;
                case (byte)3:
                    AddVarshphalMenu(ref mt, packageType);
                    break;
                case (byte)4:
                    AddHoraryMenu(ref mt, packageType);
                    break;
                case (byte)6:
                    AddKpSystemMenu(ref mt, packageType);
                    break;
                case (byte)5:
                    AddLalKitabMenu(ref mt, packageType);
                    break;
                case (byte)7:
                    AddNumerologyMenu(ref mt, packageType);
                    break;
                case (byte)8:
                    AddPanchangMenu(ref mt, packageType);
                    break;
                case (byte)9:
                    AddMuhurtaMenu(ref mt, packageType);
                    break;
                case (byte)10:
                    AddTablesMenu(ref mt, packageType);
                    break;
                case (byte)12:
                    AddTevaMenu(ref mt, packageType);
                    break;
                case 13:
                    AddMundaneMenu(ref mt, packageType);
                    break;
                case 14:
                    FillMundaneMenu(ref mt, packageType);
                    break;
                case 15:
                    FillAdvancedMenu(ref mt, packageType);
                    break;
                case 17:
                    FillStatisticsMenu(ref mt, packageType);
                    break;
            }
        }

        /// <summary>
        /// Every Add*Menu builder below follows one pattern. Titles come from a resource string
        /// split by ExpandTemplateSegments, and mainKeys maps each title position to the option
        /// number stored in Tag. FillMenuStrings adds that option's sub-options, and a click goes
        /// to OnMenuItemSelected.
        /// </summary>
        internal void AddTevaMenu(ref MenuItem mt, int packPackType)
        {
            try
            {
                // The option numbers skip 3 and 5–9; the third title, for example, is option 2 and
                // the fourth is option 4.
                int[] mainKeys = { 0, 1, 2, 4, 10, 11 };
                // Take(6) caps the titles at the six keys above, so extra resource segments are
                // dropped instead of indexing past mainKeys.
                string[] title = GlobalState.ExpandTemplateSegments(languageResources.GetString("TevaOptNm"), ref languageResources).Take(6).ToArray();

                for (int s = 0; s < title.Length; s++)
                {
                    MenuItem t = new MenuItem();
                    t.Header = title[s];
                    t.Tag = mainKeys[s];
                    t.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    // Sub-options are always looked up under package 12 here, whatever
                    // packPackType is.
                    FillMenuStrings(ref t, Convert.ToByte(mainKeys[s]), 12);
                    t.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMenuItemSelected);
                    mt.Items.Add(t);

                    // Setting the parent's font inside the loop gives the same result as setting
                    // it once; when there are no titles it is never set.
                    mt.FontFamily = fontSettings.TextFamily15;
                    mt.FontSize = fontSettings.TextSize15;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "FillTevaMenuStrings()");
            }
        }

        /// <summary>
        /// The option numbers skip 11; the titles are not capped, so a resource giving more than 12
        /// segments throws after the first 12 entries are added, and the catch shows the message.
        /// </summary>
        internal void AddAstrologyMenu(ref MenuItem mt, int packPackType)
        {
            try
            {
                // Example: the ninth title maps to option 12, not 11.
                int[] mainKeys = { 3, 4, 5, 6, 7, 8, 9, 10, 12, 13, 14, 15 };
                string[] title = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstrologyOptNm"), ref languageResources);

                for (int s = 0; s < title.Length; s++)
                {
                    MenuItem t = new MenuItem();
                    t.Header = title[s];
                    t.Tag = mainKeys[s];
                    t.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    FillMenuStrings(ref t, Convert.ToByte(mainKeys[s]), 1);
                    t.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMenuItemSelected);
                    mt.Items.Add(t);

                    mt.FontFamily = fontSettings.TextFamily15;
                    mt.FontSize = fontSettings.TextSize15;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "FillAstrologyMenuStrings()");
            }
        }

        /// <summary>
        /// Commits a click on an option entry. It adopts the hovered package, takes the option from
        /// the entry's Tag and adjusts per-package state. It then resets options and layout, and
        /// either asks for a sign or builds the sub-option menu.
        /// </summary>
        void OnMenuItemSelected(object e, MouseButtonEventArgs p)
        {
            // chartKind keeps the previously active package only when the package actually
            // changes; re-picking within the same package leaves it alone.
            if (temppackageType != gPackageType)
                chartKind = gPackageType;

            gPackageType = temppackageType;
            // Tag holds the mapped option number from the builder's mainKeys, not the entry's
            // position.
            optMain = Convert.ToByte(((MenuItem)e).Tag);

            // Package 1 option 6 sets GraphIndex to 9 for sub 0 and 0 for sub 2; other subs keep
            // the current GraphIndex.
            if (gPackageType == 1 && optMain == 6)
            {
                if (optSub == 0)
                    GraphIndex = 9;
                else if (optSub == 2)
                    GraphIndex = 0;
            }

            // Picking option 7 in package 8 always forces optSubSub to 2.
            if (gPackageType == 8 && optMain == 7)
                optSubSub = 2;

            // For matching options above 3, a collapsed CloseButton's Content is read as a byte
            // and applied through SetFemaleSetNo.
            if (gPackageType == 2 && optMain > 3 && CloseButton.Visibility == Visibility.Collapsed)
                SetFemaleSetNo = Convert.ToByte(CloseButton.Content);

            // For the year-based choices the starting year is reset to the birth year. These are
            // any package-3 option, package 5 option 3, package 1 option 10 and package 15 past
            // option 0, a slightly different set from the one in HandleYearMenuClick.
            if (gPackageType == 3 ||
                (gPackageType == 5 && optMain == 3) ||
                (gPackageType == 1 && optMain == 10) ||
                (gPackageType == 15 && optMain > 0))
                if (SetStartVarshYear != LocalActiveSet.DOB.Year)
                    SetStartVarshYear = LocalActiveSet.DOB.Year;

            // If the active year is before the birth year, the user is warned only while the year
            // menu is visible. Otherwise the year quietly becomes the current year.
            if (gPackageType == 3 ||
                (gPackageType == 5 && optMain == 3) ||
                (gPackageType == 1 && optMain == 10) ||
                (gPackageType == 15 && optMain > 0))
                if (ActiveYear < LocalActiveSet.DOB.Year)
                    if (TopMenuItem.Visibility == Visibility.Visible)
                        MessageBox.Show("Prediction Year must not be less than Native's Birth Year!!!!");
                    else
                    {
                        // This writes ActiveYear and the header directly rather than through
                        // SetVarshYear, so ApplyVarshYear and GetPackageOnSelection are not run
                        // here.
                        TopMenuItem.Header = System.DateTime.Now.Year.ToString();
                        ActiveYear = System.DateTime.Now.Year;
                    }

            // The KP number menu is built lazily, the first time package 6 is chosen with an empty
            // side menu.
            if (gPackageType == 6 && SideMenuItem.Items.Count == 0)
                PopulateKpMenu();

            // Package 17 resets its event date to today. isEventSaved is true only while the
            // pickers are assigned here and false again before their values are read.
            if (gPackageType == 17)
            {
                isEventSaved = true;
                BirthDatePicker.SelectedDate = DateTime.Now;
                isEventSaved = false;
                // The dd/MM/yyyy pattern puts day before month; the '/' is replaced by the current
                // culture's date separator.
                _eventDateForStatistics = BirthDatePicker.SelectedDate.Value.ToString("dd/MM/yyyy");
                afin.Content = _eventDateForStatistics;

                // Options above 2 also show the period panel, spanning one year back from today up
                // to today.
                if (optMain > 2)
                {
                    ShowPeriodPanel();
                    isEventSaved = true;
                    ReportStartPicker.SelectedDate = DateTime.Now.AddYears(-1);
                    afls.SelectedDate = DateTime.Now;
                    isEventSaved = false;
                    // birthDate receives the period start and birthTime the period end, both as
                    // dd/MM/yyyy strings.
                    birthDate = ReportStartPicker.SelectedDate.Value.ToString("dd/MM/yyyy");
                    birthTime = afls.SelectedDate.Value.ToString("dd/MM/yyyy");
                }
            }


            // Options and layout are reset after all the state above is settled, so they see the
            // new package, option, year and dates.
            ResetOptions();

            ResetLayout();

            // These package/option pairs go through sign selection instead of the sub-option menu.
            // Example: package 7 option 4 falls to the else branch, while any other package-7
            // option, and every package-17 option, goes to IsSignSelectionRequired.
            if ((gPackageType == 15 && (optMain == 1 || optMain == 3 || optMain > 6)) ||
                (gPackageType == 12 && optMain == 16) ||
                (gPackageType == 1 && optMain == 12) ||
                (gPackageType == 3 && (optMain == 2 || optMain == 4 || optMain == 5 || optMain == 8)) ||
                (gPackageType == 4 && (optMain < 3 || optMain == 5)) ||
                (gPackageType == 6 && (optMain < 9 || optMain == 11 || optMain == 13)) ||
                (gPackageType == 5 && (optMain == 1 || optMain == 4)) ||
                (gPackageType == 7 && optMain != 4) ||
                (gPackageType == 8 && (optMain == 8 || optMain == 9)) ||
                (gPackageType == 9 && optMain < 4) || gPackageType == 17)
            {
                IsSignSelectionRequired();
            }
            else
            {
                // The header menu is cleared before refilling so the previous option's sub-options
                // do not remain.
                HeaderMenuItem.Items.Clear();
                HeaderMenuItem.Header = "";
                // FillMenuStrings adds the sub-option entries to HeaderMenuItem and returns a
                // string that is shown in afif.
                afif.Text = FillMenuStrings(ref HeaderMenuItem, optMain, gPackageType);
                // A sub-option chosen draws (OnSubMenuClick); an option whose sub-options no file
                // names has none to choose, so it draws at sub 0 here.
                if (HeaderMenuItem.Items.Count == 0)
                    GetPackageOnSelection();
            }
        }

        /// <summary>
        /// Only two options exist, numbered 4 and 5. In compact mode the last title is left out, so
        /// only option 4 is offered when the resource gives two titles.
        /// </summary>
        internal void AddMatchingMenu(ref MenuItem mt, int packPackType)
        {
            try
            {
                int[] mainKeys = { 4, 5 };
                string[] title = GlobalState.ExpandTemplateSegments(languageResources.GetString("MatchingOptNm"), ref languageResources);
                // Loop bound is the possibly shortened count rather than title.Length.
                int lastIndex = title.Length;
                if (GlobalState.CompactMode)
                    lastIndex--;

                for (int s = 0; s < lastIndex; s++)
                {
                    MenuItem t = new MenuItem();
                    t.Header = title[s];
                    t.Tag = mainKeys[s];
                    t.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    FillMenuStrings(ref t, Convert.ToByte(mainKeys[s]), 2);
                    t.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMenuItemSelected);
                    mt.Items.Add(t);

                    mt.FontFamily = fontSettings.TextFamily15;
                    mt.FontSize = fontSettings.TextSize15;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FillMatchingMenuStrings()");
            }
        }

        /// <summary>
        /// The thirteen keys run 0–13 without 10, so from the eleventh title on the option number
        /// is one more than the position.
        /// </summary>
        internal void AddKpSystemMenu(ref MenuItem mt, int packPackType)
        {
            try
            {
                int[] mainKeys = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 11, 12, 13 };
                string[] title = GlobalState.ExpandTemplateSegments(languageResources.GetString("KPOptNm"), ref languageResources);

                for (int s = 0; s < title.Length; s++)
                {
                    MenuItem t = new MenuItem();
                    t.Header = title[s];
                    t.Tag = mainKeys[s];
                    t.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    // Unlike Teva, Astrology and Matching, the package passed to FillMenuStrings
                    // is the caller's packPackType, which is 6 when reached through
                    // AddPackageMenuItems.
                    FillMenuStrings(ref t, Convert.ToByte(mainKeys[s]), packPackType);
                    t.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMenuItemSelected);
                    mt.Items.Add(t);

                    mt.FontFamily = fontSettings.TextFamily15;
                    mt.FontSize = fontSettings.TextSize15;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "FillKPSystemMenuStrings()");
            }
        }

        /// <summary>
        /// Keys equal positions 0–4, so a resource with more than five segments throws after five
        /// entries and the catch shows the message.
        /// </summary>
        internal void AddLalKitabMenu(ref MenuItem mt, int packPackType)
        {
            try
            {
                int[] mainKeys = { 0, 1, 2, 3, 4 };
                string[] title = GlobalState.ExpandTemplateSegments(languageResources.GetString("LalKitabOptNm"), ref languageResources);

                for (int s = 0; s < title.Length; s++)
                {
                    MenuItem t = new MenuItem();
                    t.Header = title[s];
                    t.Tag = mainKeys[s];
                    t.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    FillMenuStrings(ref t, Convert.ToByte(mainKeys[s]), packPackType);
                    t.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMenuItemSelected);
                    mt.Items.Add(t);

                    mt.FontFamily = fontSettings.TextFamily15;
                    mt.FontSize = fontSettings.TextSize15;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "FillLalKitabMenuStrings()");
            }
        }

        /// <summary>
        /// There is no key table: Tag and the sub-option lookup both use the title's position, and
        /// sub-options are always looked up under package 3.
        /// </summary>
        internal void AddVarshphalMenu(ref MenuItem mt, int packPackType)
        {
            try
            {
                string[] title = GlobalState.ExpandTemplateSegments(languageResources.GetString("VarshphalOptNm"), ref languageResources);

                for (int s = 0; s < title.Length; s++)
                {
                    MenuItem t = new MenuItem();
                    t.Header = title[s];
                    t.Tag = s;
                    t.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    FillMenuStrings(ref t, Convert.ToByte(s), 3);
                    t.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMenuItemSelected);
                    mt.Items.Add(t);

                    mt.FontFamily = fontSettings.TextFamily15;
                    mt.FontSize = fontSettings.TextSize15;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "FillVarshphalMenuStrings()");
            }
        }

        /// <summary>
        /// Keys equal positions 0–5; the sub-option package comes from packPackType.
        /// </summary>
        internal void AddHoraryMenu(ref MenuItem mt, int packPackType)
        {
            try
            {
                int[] mainKeys = { 0, 1, 2, 3, 4, 5 };
                string[] title = GlobalState.ExpandTemplateSegments(languageResources.GetString("HoraryOptNm"), ref languageResources);

                for (int s = 0; s < title.Length; s++)
                {
                    MenuItem t = new MenuItem();
                    t.Header = title[s];
                    t.Tag = mainKeys[s];
                    t.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    FillMenuStrings(ref t, Convert.ToByte(mainKeys[s]), packPackType);
                    t.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMenuItemSelected);
                    mt.Items.Add(t);

                    mt.FontFamily = fontSettings.TextFamily15;
                    mt.FontSize = fontSettings.TextSize15;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "FillHoraryMenuStrings()");
            }
        }

        /// <summary>
        /// Options 7 and 8 are listed before 5 and 6.
        /// </summary>
        internal void AddNumerologyMenu(ref MenuItem mt, int packPackType)
        {
            try
            {
                string[] title = GlobalState.ExpandTemplateSegments(languageResources.GetString("NumerologyOptNm"), ref languageResources);
                // Example: the sixth title is option 7 and the eighth is option 5.
                int[] mainKeys = { 0, 1, 2, 3, 4, 7, 8, 5, 6 };

                for (int s = 0; s < title.Length; s++)
                {
                    MenuItem t = new MenuItem();
                    t.Header = title[s];
                    t.Tag = mainKeys[s];
                    t.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    FillMenuStrings(ref t, Convert.ToByte(mainKeys[s]), packPackType);
                    t.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMenuItemSelected);
                    mt.Items.Add(t);

                    mt.FontFamily = fontSettings.TextFamily15;
                    mt.FontSize = fontSettings.TextSize15;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "FillNumerologyMenuStrings()");
            }
        }

        /// <summary>
        /// Option 5 is listed ahead of options 3 and 4.
        /// </summary>
        internal void AddPanchangMenu(ref MenuItem mt, int packPackType)
        {
            try
            {
                string[] title = GlobalState.ExpandTemplateSegments(languageResources.GetString("PanchangOptNm"), ref languageResources);
                // Example: the fourth title is option 5 and the fifth is option 3.
                int[] mainKeys = { 0, 1, 2, 5, 3, 4, 6, 7, 8, 9 };

                for (int s = 0; s < title.Length; s++)
                {
                    MenuItem t = new MenuItem();
                    t.Header = title[s];
                    t.Tag = mainKeys[s];
                    t.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    FillMenuStrings(ref t, Convert.ToByte(mainKeys[s]), packPackType);
                    t.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMenuItemSelected);
                    mt.Items.Add(t);

                    mt.FontFamily = fontSettings.TextFamily15;
                    mt.FontSize = fontSettings.TextSize15;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "FillPanchangMenuStrings()");
            }
        }

        /// <summary>
        /// Option 9 is listed second, directly after option 0.
        /// </summary>
        internal void AddTablesMenu(ref MenuItem mt, int packPackType)
        {
            try
            {
                string[] title = GlobalState.ExpandTemplateSegments(languageResources.GetString("MainTablesOptNm"), ref languageResources);
                // Example: the second title is option 9 and the third is option 1.
                int[] mainKeys = { 0, 9, 1, 2, 3, 4, 5, 6, 7, 8 };

                for (int s = 0; s < title.Length; s++)
                {
                    MenuItem t = new MenuItem();
                    t.Header = title[s];
                    t.Tag = mainKeys[s];
                    t.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    FillMenuStrings(ref t, Convert.ToByte(mainKeys[s]), packPackType);
                    t.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMenuItemSelected);
                    mt.Items.Add(t);

                    mt.FontFamily = fontSettings.TextFamily15;
                    mt.FontSize = fontSettings.TextSize15;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "FillTablesMenuStrings()");
            }
        }

        /// <summary>
        /// Unlike the other builders this one has no try/catch, so any exception from the resource
        /// lookup or FillMenuStrings reaches the caller.
        /// </summary>
        internal void AddMuhurtaMenu(ref MenuItem mt, int packPackType)
        {
            string[] title = null;
            // The expanded strings are also kept in the gemNames field; title refers to that same
            // array.
            gemNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("PrnMuhurtaStr"), ref languageResources);
            title = gemNames;

            // Tag and the sub-option lookup use the title's position directly as the option
            // number.
            for (int s = 0; s < title.Length; s++)
            {
                MenuItem t = new MenuItem();
                t.Header = title[s];
                t.Tag = s;
                t.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                FillMenuStrings(ref t, Convert.ToByte(s), packPackType);
                t.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMenuItemSelected);
                mt.Items.Add(t);

                mt.FontFamily = fontSettings.TextFamily15;
                mt.FontSize = fontSettings.TextSize15;
            }
        }

        /// <summary>
        /// Keys equal positions 0–4, and sub-options are always looked up under package 13
        /// regardless of packPackType.
        /// </summary>
        internal void AddMundaneMenu(ref MenuItem mt, int packPackType)
        {
            try
            {
                string[] title;
                int[] mainKeys = { 0, 1, 2, 3, 4 };
                title = GlobalState.ExpandTemplateSegments(languageResources.GetString("MundaneOptMain"), ref languageResources);

                for (int s = 0; s < title.Length; s++)
                {
                    MenuItem t = new MenuItem();
                    t.Header = title[s];
                    t.Tag = mainKeys[s];
                    t.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    FillMenuStrings(ref t, Convert.ToByte(mainKeys[s]), 13);
                    t.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnMenuItemSelected);
                    mt.Items.Add(t);

                    mt.FontFamily = fontSettings.TextFamily15;
                    mt.FontSize = fontSettings.TextSize15;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "FillMundaneMenuStrings()");
            }
        }
        #endregion
    }
}
