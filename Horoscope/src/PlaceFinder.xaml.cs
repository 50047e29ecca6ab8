using System.Resources;
using System.Windows;
using System.Windows.Controls;

namespace Horoscope
{
    /// <summary>
    /// Stand-in for the place finder that BirthDetails (FromWhereCalledFlag 1) and
    /// MuhuratBirthDetails (2) open in row 1 of their grid, over their own form, to look a place up
    /// in the world place databases (LeoCity1.db, LeoCity2.db, from the product CD) or on the
    /// internet. Neither the databases nor the online service, nor the screen, is in the sources, so
    /// this one finds nothing: it says so, and its Close button takes it away and shows the host's
    /// form again. The hosts' own country, state and city lists (CityDB) stay the way to pick a
    /// place.
    /// </summary>
    public partial class PlaceFinder : UserControl
    {
        private byte languageCode;

        /// <summary>Who opened it: 1 BirthDetails, 2 MuhuratBirthDetails.</summary>
        public int FromWhereCalledFlag;

        public PlaceFinder()
        {
            InitializeComponent();
            MessageText.Text = "The place databases (LeoCity1.db, LeoCity2.db) and the online place search are not part of this build.";
        }

        public byte SetLanguageCode
        {
            set
            {
                languageCode = value;
                ResourceManager resourceManager = GlobalState.SetLanguageByIndex(languageCode);
                CloseButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Cancel"), ref resourceManager)[0];
            }
        }

        /// <summary>
        /// Takes the finder out of the host's grid and shows the form it covered again (the hosts
        /// collapse a Viewbox of that grid: AlternateViewbox, contentViewbox).
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Panel host = Parent as Panel;
            if (host == null)
                return;
            host.Children.Remove(this);
            foreach (UIElement child in host.Children)
            {
                if (child is Viewbox && child.Visibility == Visibility.Collapsed)
                    child.Visibility = Visibility.Visible;
            }
        }
    }
}
