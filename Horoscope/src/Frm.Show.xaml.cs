/*
 * Builds the Mundane, Advanced and Statistics drop-down menus of the show view and resets its view
 * options to defaults. Each fill method pairs a list of captions with a parallel tag array and
 * creates one themed child item per caption. It passes the tag and a per-menu number to AddSubMenu
 * and wires every item to OnMenuItemSelected. Any exception inside a fill method is shown in a
 * message box rather than propagated.
 */
using System;
using MenuItem = System.Windows.Controls.MenuItem;

namespace Horoscope
{
    public partial class FrmShow : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        internal void FillMundaneMenu(ref MenuItem menuItem, int p)
        {
            try
            {
                GlobalState.ExpandTemplateSegments(languageResources.GetString("ResearchOptNm"), ref languageResources);
                // Captions and tags are parallel arrays, so the tag order differs from the caption
                // order; for example "Timing Total" at index 4 gets tag 6, and "Match" gets tag 4.
                string[] oNames = { "Yoga", "Yoga Total", "Dasha", "Transit", "Timing Total", "Match", "Match Total" };

                int[] mID = { 0, 1, 2, 3, 6, 4, 5 };

                for (int i = 0; i < oNames.Length; i++)
                {
                    var mm = new MenuItem();
                    mm.Header = oNames[i];
                    mm.Tag = mID[i];
                    mm.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    mm.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    // GetBytes gives the little-endian bytes of the int, so element 0 is the low
                    // byte, which equals the tag for these values 0 to 6.
                    AddSubMenu(ref mm, BitConverter.GetBytes(mID[i])[0], 14);


                    // Preview (tunnelling) mouse-down is used, so OnMenuItemSelected sees the
                    // click before the item handles it itself.
                    mm.PreviewMouseLeftButtonDown += OnMenuItemSelected;

                    menuItem.Items.Add(mm);
                    menuItem.FontFamily = fontSettings.TextFamily15;
                    menuItem.FontSize = fontSettings.TextSize15;

                  
                }
            }
            catch (Exception er)
            {
                System.Windows.MessageBox.Show(er.Message + "FillMundaneMenuStrings()");
            }
        }
        internal void FillAdvancedMenu(ref MenuItem e, int p)//Advanced DropDown
        {
            try
            {
                // Captions come from the resource string, but the tags come from this fixed
                // 12-entry table. A resource with more than 12 segments throws
                // IndexOutOfRangeException, and the catch below reports it.
                int[] menuItemTag = { 0, 4, 5, 1, 6, 2, 3, 7, 8, 9, 10, 11 };
                string[] strings = new string[menuItemTag.Length];
                strings = GlobalState.ExpandTemplateSegments(languageResources.GetString("AdvancedOptNm"), ref languageResources);
                
                for (int i = 0; i < strings.Length; i++)
                {
                    var mm = new MenuItem();
                    mm.Header = strings[i];
                    mm.Tag = menuItemTag[i];
                    mm.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    mm.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    // Convert.ToByte would throw for values outside 0 to 255; every tag here is at
                    // most 11.
                    AddSubMenu(ref mm, Convert.ToByte(menuItemTag[i]), 15);

                    mm.PreviewMouseLeftButtonDown += OnMenuItemSelected;
                    e.Items.Add(mm);
                    e.FontFamily = fontSettings.TextFamily15;
                    e.FontSize = fontSettings.TextSize15;

                   
                }
            }
            catch (Exception er)
            {
                System.Windows.MessageBox.Show(er.Message + "FillMundaneMenuStrings()");
            }
        }
        internal void FillStatisticsMenu(ref MenuItem e, int p)//Statistics DropDown
        {
            try
            {
                string[] strings = GlobalState.ExpandTemplateSegments(languageResources.GetString("StatisticsOptNm"), ref languageResources);
                // The first caption is tagged 5, and tags 0 to 4 are shifted down one position.
                // Only 8 tags exist, so a ninth caption segment would throw.
                int[] menuItemTag = { 5, 0, 1, 2, 3, 4, 6, 7};
                for (int i = 0; i < strings.Length; i++)
                {
                    var mm = new MenuItem();
                    mm.Header = strings[i];
                    mm.Tag = menuItemTag[i];
                    mm.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    mm.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    AddSubMenu(ref mm, Convert.ToByte(menuItemTag[i]), 17);
                    mm.PreviewMouseLeftButtonDown += OnMenuItemSelected;
                    e.Items.Add(mm);
                    e.FontFamily = fontSettings.TextFamily15;
                    e.FontSize = fontSettings.TextSize15;

                    
                }
            }
            catch (Exception er)
            {
                System.Windows.MessageBox.Show(er.Message + "FillMundaneMenuStrings()");
            }
        }
        private void ResetOptions()
        {

            // Recalculates the active set first if it has no day number or its planet degrees are
            // not yet computed.
            if (LocalActiveSet.DayNum == 0 || !LocalActiveSet.PlanetDegreeCalcFlag) RecalculateSet(); 
            optSub = 0;
            optSubSub = 0;
            optsubsubsubPlanet = 0;
            ChartStyle = 0;
            // Dasha level and chart type default to 1-based values, unlike the other options,
            // which reset to 0.
            DashaLevel = 2;
            ChartType = 1;
            LineBarGraphType = 1;
            NextSet = 0;
            shownViewKind = 0;
            // The birth date is set to the current local date, one field at a time.
            BirthDate.Day = DateTime.Now.Day;
            BirthDate.Month = DateTime.Now.Month;
            BirthDate.Year = DateTime.Now.Year;
        }

    }
}
