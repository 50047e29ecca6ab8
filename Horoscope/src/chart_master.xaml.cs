/*
 * A user control that loads every ChartMaster row and displays it in dtbg whenever the usc handler
 * runs.
 */
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;



namespace Horoscope
{
    /// <summary>
    /// Interaction logic for chart_master.xaml
    /// </summary>
    public partial class Chart_Master : UserControl
    {
        public Chart_Master()
        {
            InitializeComponent();

        }
        private void usc(object sender, RoutedEventArgs e)
        {
            DataTable atable = DallaRa.DBModule.GetDataTable("select * from ChartMaster", "LeoChart",false);
            // Binding the table's DefaultView, not the table itself, gives the control a view of
            // the rows it can sort and filter.
            dtbg.ItemsSource = atable.DefaultView;
        }
    }
}
