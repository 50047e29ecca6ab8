/*
 * Closes tabs on request. A handler registered on the window catches
 * CloseableTabItem.CloseTabEvent raised by any tab inside it and removes that tab from its parent
 * TabControl.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for tabtest.xaml
    /// </summary>
    public partial class tabtest : Window
    {
        public tabtest()
        {
            InitializeComponent();
            this.AddHandler(CloseableTabItem.CloseTabEvent,
               new RoutedEventHandler(delegate(object sender, RoutedEventArgs e)
               {
                   // Sources that are not TabItems, and tabs whose parent is not a TabControl, are
                   // ignored.
                   TabItem tab = e.Source as TabItem;
                   if (tab != null)
                   {
                       TabControl tabControl = tab.Parent as TabControl;
                       if (tabControl != null)
                           tabControl.Items.Remove(tab);
                   }
               }));
        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {

        }
    }
}
