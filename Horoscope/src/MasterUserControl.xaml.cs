/*
 * Code-behind for a ribbon-based control that names a click handler for each ribbon command:
 * defaults, masters such as city, rasi, celestial body, aspect and mass of planets, about, report,
 * extra, logout and exit. Every handler body shown here is empty, so clicking any of these ribbon
 * items currently runs no code.
 */
using System.Windows;
using System.Windows.Controls;
using DallaRa;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Horoscope;

namespace Horoscope
{
    public sealed partial class MasterUserControl : UserControl
    {
        public MasterUserControl()
        {
            // InitializeComponent builds the XAML tree and attaches the Click handlers below.
            // Removing a handler that the XAML still references stops the build.
            InitializeComponent();
        }

        
        private void RibbonSwati_Click(object sender, RoutedEventArgs e)
        {


        }

        private void RibbonMasterVersion_Click(object sender, RoutedEventArgs e)
        {

        }

        private void RibbonBtnTranslation_Click(object sender, RoutedEventArgs e)
        {

        }

        #region "Defaults"
        private void RibbonSetDefault_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion
        #region "Master"
        /// <summary>
        /// The handlers in this region correspond to the master-data commands. Each one is a place
        /// to open the matching editor, such as the MassOfPlanets control.
        /// </summary>
        private void RibbonCity_Click(object sender, RoutedEventArgs e)
        {

        }

        private void RibbonRasi_Click(object sender, RoutedEventArgs e)
        {

        }

        private void RibbonBtnCelestialBody_Click(object sender, RoutedEventArgs e)
        {

        }
         
        private void RibbonBtnLRSets_Click(object sender, RoutedEventArgs e)
        {

        }
        private void RibbonProtocol_Click(object sender, RoutedEventArgs e)
        {
         
        }

        private void RibbonBtnAdhipathiOptions_Click(object sender, RoutedEventArgs e)
        {
        }

        private void RibbonGeneralOptions_Click(object sender, RoutedEventArgs e)
        {       
        }

        private void RibbonBtnAspect_Click(object sender, RoutedEventArgs e)
        {
     
        }
        private void RibbonFullMaster_Click(object sender, RoutedEventArgs e)
        {
     
        }

        private void RibbonBtnTemplate_Click(object sender, RoutedEventArgs e)
        {
     
        }

        /// <summary>
        /// This is empty, so the mass-of-planets editor is not opened from this ribbon button.
        /// </summary>
        private void RibbonMassPlanets_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion
        #region "About"
        private void RibbonBtnAbout_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        private void RibbonReport_Click(object sender, RoutedEventArgs e)
        {
        }

        private void RibbonExtra_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Logout and exit are currently no-ops, and clicking either one leaves the session and the
        /// window unchanged.
        /// </summary>
        private void RibbonLogout_Click(object sender, RoutedEventArgs e)
        {
        }

        private void RibbonExit_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
