/*
 * Switches the page layout window to landscape and pushes a display language into each FrmShow
 * child of the chart grid. Three entry points send the page host grid to z-index 0, set the
 * landscape flag and load the landscape page setup.
 */
using System.Windows;
using System.Printing;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Linq.Expressions;
using System.Windows.Controls.Primitives;
using System.Windows.Xps.Packaging;
using System.Windows.Ink;

namespace Horoscope
{
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// The shared FrmShow.OuterCall flag is true only while this loop runs. Charts with a
        /// positive gPackageType get the new code and a change flag only when their code differs;
        /// other charts always get the code.
        /// </summary>
        private void ApplyLanguage2(byte b){
			DisplayLanguageCode = b;		
			FrmShow.OuterCall = true;
			for(int i=0; i<ChartGrid.Children.Count;i++){
				if(ChartGrid.Children[i].GetType()==typeof(FrmShow)){
					if(((FrmShow)ChartGrid.Children[i]).gPackageType >0){
						byte ll = ((FrmShow)ChartGrid.Children[i]).LanguageCode;
						if (ll != DisplayLanguageCode){
							((FrmShow)ChartGrid.Children[i]).SetLanguageCode = DisplayLanguageCode;							
							((FrmShow)ChartGrid.Children[i]).SetLanguageChangeFlag = 1;
						}
					}else{
						((FrmShow)ChartGrid.Children[i]).SetLanguageCode = DisplayLanguageCode;
					}
				}
			}
			FrmShow.OuterCall = false;
		}
		/// <summary>
		/// Unlike the other two entry points, this does not call BuildPageLayout2, so the layout is
		/// not rebuilt.
		/// </summary>
		public void ShowLandscapeLayout()
		{
			Panel.SetZIndex(PageHostGrid, 0);
			IsLandscape = true;
			LoadPageSetup("Landscape");         
		}
		private void OnLandscapeRequested(object sender, RoutedEventArgs e)
        {
			Panel.SetZIndex(PageHostGrid, 0);
			IsLandscape = true;
			LoadPageSetup("Landscape");            
			BuildPageLayout2();
        }
        public void SwitchToLandscape()
        {
			Panel.SetZIndex(PageHostGrid, 0);
			IsLandscape = true;
			LoadPageSetup("Landscape");            
            BuildPageLayout2();
        }
    }
}
