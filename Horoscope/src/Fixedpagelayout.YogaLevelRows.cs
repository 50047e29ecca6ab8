/*
 * Shows up to twelve rows of selection controls and binds one shared item array to the lists of
 * the rows shown. All controls are collapsed and every list source is cleared first; only then are
 * the first levelCount rows revealed and filled. The isUpdating field is raised before the lists
 * are cleared and lowered after they are filled.
 */
namespace Horoscope
{
    #region Using Directives  
    using System.Windows;
    using System.Windows.Controls;

    #endregion

    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window  
    {
        // Shows the first levelCount rows of selection controls and fills their lists with the given items
        private void ShowLevelRows(int levelCount, string[] items)
        {
            // Each row adds four controls in the same order, so row n sits at indices 4(n-1) to
            // 4n-1; a levelCount of 3 reveals indices 0 to 11.
            UIElement[] rowControls =
            {
                LayoutControls.Row1Label, LayoutControls.Row1Title, LayoutControls.Row1List, LayoutControls.Row1Value,
                LayoutControls.Row2Label, LayoutControls.Row2Title, LayoutControls.Row2List, LayoutControls.Row2Value,
                LayoutControls.Row3Label, LayoutControls.Row3Title, LayoutControls.Row3List, LayoutControls.Row3Value,
                LayoutControls.Row4Label, LayoutControls.Row4Title, LayoutControls.Row4List, LayoutControls.Row4Value,
                LayoutControls.Row5Label, LayoutControls.Row5Title, LayoutControls.Row5List, LayoutControls.Row5Value,
                LayoutControls.Row6Label, LayoutControls.Row6Title, LayoutControls.Row6List, LayoutControls.Row6Value,
                LayoutControls.Row7Label, LayoutControls.Row7Title, LayoutControls.Row7List, LayoutControls.Row7Value,
                LayoutControls.Row8Label, LayoutControls.Row8Title, LayoutControls.Row8List, LayoutControls.Row8Value,
                LayoutControls.Row9Label, LayoutControls.Row9Title, LayoutControls.Row9List, LayoutControls.Row9Value,
                LayoutControls.Row10Label, LayoutControls.Row10Title, LayoutControls.Row10List, LayoutControls.Row10Value,
                LayoutControls.Row11Label, LayoutControls.Row11Title, LayoutControls.Row11List, LayoutControls.Row11Value,
                LayoutControls.Row12Label, LayoutControls.Row12Title, LayoutControls.Row12List, LayoutControls.Row12Value
            };

            // Holds one list per row in the same row order as rowControls, and its Length of 12
            // caps levelCount.
            ItemsControl[] rowLists =
            {
                LayoutControls.Row1List, LayoutControls.Row2List, LayoutControls.Row3List, LayoutControls.Row4List,
                LayoutControls.Row5List, LayoutControls.Row6List, LayoutControls.Row7List, LayoutControls.Row8List,
                LayoutControls.Row9List, LayoutControls.Row10List, LayoutControls.Row11List, LayoutControls.Row12List
            };

            foreach (UIElement control in rowControls)
            {
                // Collapsing everything first stops rows left visible by an earlier, larger count
                // from staying on screen.
                control.Visibility = Visibility.Collapsed;
            }

            isUpdating = true;

            foreach (ItemsControl list in rowLists)
            {
                // Clearing every source also empties rows beyond the new count, so they keep no
                // stale items.
                list.ItemsSource = null;
            }

            // A count of zero, a negative count or one above 12 leaves every row hidden and empty.
            if (levelCount >= 1 && levelCount <= rowLists.Length)
            {
                for (int i = 0; i < levelCount * 4; i++)
                {
                    rowControls[i].Visibility = Visibility.Visible;
                }

                for (int i = 0; i < levelCount; i++)
                {
                    // Every shown list gets the same array instance, not a copy per row.
                    rowLists[i].ItemsSource = items;
                }
            }

            isUpdating = false;
        }
    }
}
