using System.Windows;
using System.Windows.Controls;

namespace Horoscope
{
    /// <summary>
    /// UI logic for SymbolView.xaml
    /// </summary>
    public partial class SymbolView : Border
    {
        public SymbolView()
        {
            InitializeComponent();
        }
    }
}
