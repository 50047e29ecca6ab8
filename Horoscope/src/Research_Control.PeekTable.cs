/*
 * Switches the display between the dg_peek grid in PeekTableViewbox and the PeekDG grid with its
 * button, and fills dg_peek from a DataTable.
 */
using System.Windows;
using System.Windows.Controls;
using System.Data;

namespace Horoscope
{
    /// <summary>
    /// Logique d'interaction pour Research_Control.xaml
    /// </summary>
    public partial class Research_Control : UserControl
    {
        public void Show_HidePeekTable(bool flag)
        {
            // True shows dg_peek and its viewbox and collapses PeekDG and its button; false does
            // the reverse, so only one pair is visible.
            if (flag)
            {
                this.PeekDG.Visibility = Visibility.Collapsed;
                this.Button_PeekDG.Visibility = Visibility.Collapsed;
                dg_peek.Visibility = Visibility.Visible;
                PeekTableViewbox.Visibility = Visibility.Visible;
            }
            else
            {
                dg_peek.Visibility = Visibility.Collapsed;
                PeekTableViewbox.Visibility = Visibility.Collapsed;
                PeekDG.Visibility = Visibility.Visible;
                Button_PeekDG.Visibility = Visibility.Visible;
            }
        }

        public void Disp_PeekTable(DataTable dtPeek)
        {
            // Clearing the source first makes the grid rebind even when the same view is passed
            // again.
            dg_peek.ItemsSource = null;
            // A null table throws here, after the grid has already been emptied.
            dg_peek.ItemsSource = dtPeek.DefaultView;
        }
    }
}
