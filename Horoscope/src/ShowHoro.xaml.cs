/*
 * Window that only loads its XAML layout; its Loaded handler does nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for ShowHoro.xaml
    /// </summary>
    public sealed partial class ShowHoro : Window
    {
        public ShowHoro()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) { }
    }
}
