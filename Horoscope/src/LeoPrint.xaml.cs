/*
 * Part of a WPF user control that turns a single byte code into a media colour.
 */
using DallaRa;
using CityDB;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        private Color MapCodeToColor(byte b)
        {
            // Only 0 and 2 get their own colours; any other byte, such as 1 or 255, falls to red.
            return b switch
            {
                0 => Colors.Green,
                2 => Colors.Blue,
                _ => Colors.Red
            };
        }
    }
}
