/*
 * Fills the drop-down menus that pick a display option: one transit-house menu and one shared
 * options menu whose items come from aspect, planet, house or sign name lists. Each builder clears
 * its menu, adds one themed item per choice and tags each item with its position, so a click
 * handler can map the click back to an index. The four option-menu builders share the byte field
 * optsubsubsubPlanet, reading it to choose the menu's header, and share the click handler
 * OnOptionSelected, which writes it. Calling another builder keeps the same stored index, so only
 * the aspect builder checks that it is still in range for its shorter list.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for FrmShow.xaml
    /// </summary>
    public partial class FrmShow : UserControl
    {
        /// <summary>
        /// Splits a localized resource string into option labels and rebuilds ThirdMenuItem with
        /// one item per label, tagged with its zero-based position.
        /// </summary>
        private void BuildTransitHouseMenu()
        {
            string[] options = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroTransitHouseOptNm"), ref languageResources);
            // The flag is set before the items are cleared and reset only after the header is set,
            // so it stays raised for the whole rebuild.
            isLoading = true;
            ThirdMenuItem.Items.Clear();

            for (int i = 0; i < options.Length; i++)
            {
                MenuItem optionItem = new MenuItem();
                optionItem.Header = options[i];
                // The tag is the label's position, so the click handler receives the same index
                // that TransitHseOption uses to pick the header.
                optionItem.Tag = i;
                optionItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                optionItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                optionItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnTransitHouseOptionClick);
                ThirdMenuItem.Items.Add(optionItem);
            }

            // TransitHseOption must be a valid index into the expanded labels, or this line
            // throws.
            ThirdMenuItem.Header = options[TransitHseOption];
            isLoading = false;
        }

        private void BuildAspectMenu()
        {
            OptionsMenuItem.Items.Clear();
            // Takes the nine entries afco[1] to afco[9], so the item tagged 0 shows afco[1] and
            // the item tagged 8 shows afco[9].
            string[] str1 = new string[9];
            for (int j1 = 0; j1 < 9; j1++)
            {
                str1[j1] = afco[j1 + 1];
            }
            int[] index1 = new int[9] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };

            if (str1 != null)
            {
                // This is the only builder that range-checks the shared index: a value of 12 left
                // by a 13-item menu falls back to the first label, afco[1], while 4 shows afco[5].
                if (optsubsubsubPlanet < str1.Length)
                {
                    // Only the header falls back; the index itself is not reset, so a later
                    // rebuild of a 13-item menu still sees 12.
                    OptionsMenuItem.Header = str1[optsubsubsubPlanet];
                }
                else
                {
                    OptionsMenuItem.Header = str1[0];
                }
                for (int i = 0; i < index1.Length; i++)
                {
                    MenuItem _mnu = new MenuItem();
                    _mnu.Header = str1[i];
                    _mnu.Tag = index1[i];
                    _mnu.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    _mnu.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    _mnu.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnOptionSelected);
                    OptionsMenuItem.FontFamily = fontSettings.TextFamily15;
                    OptionsMenuItem.FontSize = fontSettings.TextSize15;
                    OptionsMenuItem.Items.Add(_mnu);
                }
            }
        }

        private void BuildPlanetMenu()
        {
            OptionsMenuItem.Items.Clear();
            string[] str1 = karakaNames;
            // Thirteen items: "All" tagged 0, then tag i shows karakaNames[i - 1], so karakaNames
            // needs at least twelve entries.
            int[] index1 = new int[13] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
            if (str1 != null)
            {
                // Like the item headers, the header shows "All" at 0 and otherwise applies the
                // shift; with optsubsubsubPlanet at 3 it shows karakaNames[2], as does the item
                // tagged 3.
                OptionsMenuItem.Header = optsubsubsubPlanet == 0 ? "All" : str1[optsubsubsubPlanet - 1];
                for (int i = 0; i < index1.Length; i++)
                {
                    MenuItem _mnu = new MenuItem();
                    if (i == 0)
                    {
                        _mnu.Header = "All";
                        _mnu.Tag = index1[i];
                    }
                    else
                    {
                        _mnu.Header = str1[i - 1];
                        _mnu.Tag = index1[i];
                    }
                    _mnu.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    _mnu.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    _mnu.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnOptionSelected);
                    OptionsMenuItem.FontFamily = fontSettings.TextFamily15;
                    OptionsMenuItem.FontSize = fontSettings.TextSize15;
                    OptionsMenuItem.Items.Add(_mnu);
                }
            }
        }

        private void BuildHouseMenu()
        {
            OptionsMenuItem.Items.Clear();

            // Places "All" at index 0 and the twelve SubGroupNames after it, so each item's tag is
            // also its index into this array.
            string[] str1 = new string[13];
            str1[0] = "All";
            for (int j1 = 0; j1 < 12; j1++)
            {
                str1[j1 + 1] = SubGroupNames[j1];
            }
            int[] index1 = new int[13] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
            if (str1 != null)
            {
                // There is no range check here, so the shared index must be 12 or less when this
                // menu is rebuilt.
                OptionsMenuItem.Header = str1[optsubsubsubPlanet];
                for (int i = 0; i < index1.Length; i++)
                {
                    MenuItem _mnu = new MenuItem();
                    // Both branches produce str1[i], since str1[0] already holds "All".
                    if (i == 0)
                    {
                        _mnu.Header = "All";
                        _mnu.Tag = index1[i];
                    }
                    else
                    {
                        _mnu.Header = str1[i];
                        _mnu.Tag = index1[i];
                    }
                    _mnu.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    _mnu.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    _mnu.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnOptionSelected);
                    OptionsMenuItem.FontFamily = fontSettings.TextFamily15;
                    OptionsMenuItem.FontSize = fontSettings.TextSize15;
                    OptionsMenuItem.Items.Add(_mnu);
                }
            }
        }

        private void BuildSignMenu()
        {
            OptionsMenuItem.Items.Clear();
            // Unlike the planet and house menus, no "All" entry is inserted: tag i shows
            // signLordNames[i] directly, so the array needs at least thirteen entries.
            string[] str1 = signLordNames;
            int[] index1 = new int[13] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
            if (str1 != null)
            {
                // Reads the shared index unchecked; for example, a value of 12 shows
                // signLordNames[12].
                OptionsMenuItem.Header = str1[optsubsubsubPlanet];
                for (int i = 0; i < index1.Length; i++)
                {
                    MenuItem _mnu = new MenuItem();
                    _mnu.Header = str1[i];
                    _mnu.Tag = index1[i];
                    _mnu.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
                    _mnu.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
                    _mnu.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnOptionSelected);
                    OptionsMenuItem.FontFamily = fontSettings.TextFamily15;
                    OptionsMenuItem.FontSize = fontSettings.TextSize15;
                    OptionsMenuItem.Items.Add(_mnu);
                }
            }
        }

        /// <summary>
        /// Shared click handler for every item the four option-menu builders create.
        /// </summary>
        private void OnOptionSelected(object sender, MouseButtonEventArgs e)
        {
            MenuItem abc = (MenuItem)sender;
            // Tags hold the ints 0 to 12, which fit in a byte.
            optsubsubsubPlanet = Convert.ToByte(abc.Tag);
            OptionsMenuItem.Header = Convert.ToString(abc.Header);
            // Runs after the index and header are updated, so this call sees the new selection.
            GetPackageOnSelection();
        }
    }
}
