// Stand-in for the outside library RibbonControlsLibrary (namespace Microsoft.Windows.Controls.Ribbon)
// that the main program's ribbon (Fixedpagelayout) and some user controls name in code and XAML; no
// registry serves it. Each type here is its namesake in .NET Framework 4.8's
// System.Windows.Controls.Ribbon, which does the work (RibbonSplitButton: below); only the types that the code and XAML use.
namespace Microsoft.Windows.Controls.Ribbon
{
    public class Ribbon : System.Windows.Controls.Ribbon.Ribbon { }
    public class RibbonTab : System.Windows.Controls.Ribbon.RibbonTab { }
    public class RibbonGroup : System.Windows.Controls.Ribbon.RibbonGroup { }
    public class RibbonButton : System.Windows.Controls.Ribbon.RibbonButton { }
    // The callers cast split buttons to RibbonMenuButton (as the library's own split button is one), so
    // this split button is this library's RibbonMenuButton; no caller uses the split part of .NET's.
    public class RibbonSplitButton : RibbonMenuButton { }
    public class RibbonMenuButton : System.Windows.Controls.Ribbon.RibbonMenuButton { }
    public class RibbonSeparator : System.Windows.Controls.Ribbon.RibbonSeparator { }
    public class RibbonGallery : System.Windows.Controls.Ribbon.RibbonGallery { }
    public class RibbonGalleryCategory : System.Windows.Controls.Ribbon.RibbonGalleryCategory { }
    public class RibbonGalleryItem : System.Windows.Controls.Ribbon.RibbonGalleryItem { }
}
