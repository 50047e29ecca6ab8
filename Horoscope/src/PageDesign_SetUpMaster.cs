using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// The page-design set-up master that the main window's masters tab opens in its content grid
    /// (Fixedpagelayout.RibbonHandlersAndMasters ShowPageDesignSetup) and recolours with the other masters (Multi_Window).
    /// No file holds it and nothing in the sources shows what it edits (Page_Setup only picks a design
    /// from PageDesignMaster), so it holds only what its callers use: the language code they set and
    /// the colouring they call. Its content is left open (README "Left out").
    /// </summary>
    public sealed class PageDesign_SetUpMaster : UserControl
    {
        public byte LanguageCode;

        public PageDesign_SetUpMaster()
        {
            SetDesignSetupFormLabelsColors();
        }

        public void SetDesignSetupFormLabelsColors()
        {
            Background = new SolidColorBrush(GlobalState.ThemeColors.FormColor);
        }
    }
}
