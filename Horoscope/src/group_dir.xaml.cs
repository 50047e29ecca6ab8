using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Horoscope
{
/// <summary>
/// Represents a class used for modifying directory names under a group_name
/// </summary>
public partial class Group_Dir : UserControl
{

    /// <summary>
    /// Gets or sets the name of the directory to the given group_name on the right.
    /// </summary>
    public string DisplayName { get; set; }
    /// <summary>
    /// Gets or sets the name of the data.
    /// </summary>
    public string DataName { get; set; }
    /// <summary>
    /// Gets or sets the detail of the directory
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
    /// Gets or sets the file name of the directory
    /// </summary>
    public string FileName { get; set; }

    /// <summary>GroupManager's names for the folder image, the name and record-count labels, and
    /// the area whose right click opens the directory menu.</summary>
    public Image ImgDir { get { return DirImage; } }
    public TextBlock TxtDir { get { return NameLabel; } }
    public TextBlock TxtCount { get { return DetailLabel; } }
    public Grid BtnSubMenu { get { return LayoutGrid; } }

    //constructor
    public Group_Dir()
    {
        // The properties are plain auto-properties; setting them does not update NameLabel or
        // DetailLabel, so any code that wants them shown has to write to the labels itself.
        InitializeComponent();
    }//eof constructor  
}//end of class

}
