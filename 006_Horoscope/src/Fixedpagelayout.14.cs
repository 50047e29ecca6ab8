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
            UIElement[] rowControls =
            {
                yogaControl.Row1Label, yogaControl.Row1Title, yogaControl.Row1List, yogaControl.Row1Value,
                yogaControl.Row2Label, yogaControl.Row2Title, yogaControl.Row2List, yogaControl.Row2Value,
                yogaControl.Row3Label, yogaControl.Row3Title, yogaControl.Row3List, yogaControl.Row3Value,
                yogaControl.Row4Label, yogaControl.Row4Title, yogaControl.Row4List, yogaControl.Row4Value,
                yogaControl.Row5Label, yogaControl.Row5Title, yogaControl.Row5List, yogaControl.Row5Value,
                yogaControl.Row6Label, yogaControl.Row6Title, yogaControl.Row6List, yogaControl.Row6Value,
                yogaControl.Row7Label, yogaControl.Row7Title, yogaControl.Row7List, yogaControl.Row7Value,
                yogaControl.Row8Label, yogaControl.Row8Title, yogaControl.Row8List, yogaControl.Row8Value,
                yogaControl.Row9Label, yogaControl.Row9Title, yogaControl.Row9List, yogaControl.Row9Value,
                yogaControl.Row10Label, yogaControl.Row10Title, yogaControl.Row10List, yogaControl.Row10Value,
                yogaControl.Row11Label, yogaControl.Row11Title, yogaControl.Row11List, yogaControl.Row11Value,
                yogaControl.Row12Label, yogaControl.Row12Title, yogaControl.Row12List, yogaControl.Row12Value
            };

            ItemsControl[] rowLists =
            {
                yogaControl.Row1List, yogaControl.Row2List, yogaControl.Row3List, yogaControl.Row4List,
                yogaControl.Row5List, yogaControl.Row6List, yogaControl.Row7List, yogaControl.Row8List,
                yogaControl.Row9List, yogaControl.Row10List, yogaControl.Row11List, yogaControl.Row12List
            };

            foreach (UIElement control in rowControls)
            {
                control.Visibility = Visibility.Collapsed;
            }

            // Stays true while every ItemsSource is cleared and reassigned, and is reset only
            // after the last list is filled.
            isUpdating = true;

            foreach (ItemsControl list in rowLists)
            {
                // Cleared on all twelve lists, so hidden rows keep no stale items from an earlier
                // call.
                list.ItemsSource = null;
            }

            // A count of zero, a negative count or one above twelve leaves every row hidden and
            // every list empty.
            if (levelCount >= 1 && levelCount <= rowLists.Length)
            {
                // Relies on four controls per row in rowControls, so levelCount 3 shows indices 0
                // to 11, which are rows 1 to 3.
                for (int i = 0; i < levelCount * 4; i++)
                {
                    rowControls[i].Visibility = Visibility.Visible;
                }

                for (int i = 0; i < levelCount; i++)
                {
                    // Every visible list gets the same items array.
                    rowLists[i].ItemsSource = items;
                }
            }

            isUpdating = false;
        }
    }
}
