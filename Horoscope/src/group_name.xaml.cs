using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
namespace Horoscope
{
/// <summary>
/// Represents a class used for modifying Group Names
/// </summary>
public partial class Group_Name : UserControl
 {
    /// <summary>
    /// Gets or sets the name of the group on the left. Example: Subasamyam
    /// </summary>
    public string DisplayName { get; set; }         
    /// <summary>
    /// Gets or sets the name of the data.
    /// </summary>
    public string DataName { get; set; }
    /// <summary>
    /// Gets or sets the detail of the group
    /// </summary>
    public string Detail { get; set; }
    /// <summary>
    /// Gets or sets the value of Dir.
    /// </summary>
    public int DirNo { get; set; }
    /// <summary>
    /// Gets or sets the value of sub dir
    /// </summary>
    public int SubDirNo { get; set; }
    /// <summary>
    /// Gets or sets the file name of the group
    /// </summary>
    public string FileName { get; set; }

    /// <summary>GroupManager's names for the group image and the area whose right click opens the
    /// group menu.</summary>
    public Image ImgGroup { get { return NameImage; } }
    public Grid BtnSubMenu { get { return LayoutGrid; } }

    //constructor
    public Group_Name()
    {
        // DisplayName, Detail and the other properties are not bound to NameLabel or DetailLabel,
        // so changing them leaves the displayed text as it was.
        InitializeComponent();
    }//eof constructor  
}//end of class

}//eof namespace
