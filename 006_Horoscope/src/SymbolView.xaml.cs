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

        /// <summary>The symbol's border (Character_Map's name for SymbolRoot).</summary>
        public Border awrt
        {
            get { return SymbolRoot; }
        }
    }
}
