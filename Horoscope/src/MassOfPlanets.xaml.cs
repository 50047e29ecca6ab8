/*
 * Loads a single settings row from the MassOfPlanets table into seven planet text boxes and a
 * False/True combo box, and writes edited values back. When the control loads, it applies theme
 * colors, fills the combo list, and then reads row 0. Saving snapshots the current rows, deletes
 * them all, and inserts one new row. If that insert reports zero rows, the snapshot is reinserted.
 * The shared SQL field holds whichever statement is being run, and each handler sets it just
 * before use.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using DallaRa;
using System.Data;
using System.Collections.Generic;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for MassOfPlanets.xaml
    /// </summary>
    public partial class MassOfPlanets : UserControl
    {
        public MassOfPlanets()
        {
            InitializeComponent();
        }

        public byte LanguageCode;
        /// <summary>
        /// Holds the statement currently in use. Each handler assigns it immediately before each
        /// database call, so no value is carried from one handler to another.
        /// </summary>
        string SQL;
        #region "UIs"
        /// <summary>
        /// Builds a new SolidColorBrush from GlobalState.ThemeColors for each control, so calling
        /// it again picks up the current theme. Any failure stops the remaining assignments and is
        /// shown in a message box.
        /// </summary>
        public void SetControlsColor()
        {
            try
            {
                this.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.FormColor);
                HeaderGrid.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.FormColor);
                ContentGrid.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.FormColor);
                TitleLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.HoroscopeHeaderfore);
                SunLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.MasterField_fore);
                MonLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.MasterField_fore);
                MarLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.MasterField_fore);
                MerLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.MasterField_fore);
                JupLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.MasterField_fore);
                VenLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.MasterField_fore);
                SatLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.MasterField_fore);
                FlagLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.MasterField_fore);
                SunTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.HoroscopeForm_fore);
                MonTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.HoroscopeForm_fore);
                MarTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.HoroscopeForm_fore);
                MerTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.HoroscopeForm_fore);
                JupTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.HoroscopeForm_fore);
                VenTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.HoroscopeForm_fore);
                SatTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.HoroscopeForm_fore);
                SunTextBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.Horoscope_HorizontalLine0);
                MonTextBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.Horoscope_HorizontalLine0);
                MarTextBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.Horoscope_HorizontalLine0);
                MerTextBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.Horoscope_HorizontalLine0);
                JupTextBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.Horoscope_HorizontalLine0);
                VenTextBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.Horoscope_HorizontalLine0);
                SatTextBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.Horoscope_HorizontalLine0);
                FlagComboBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ComboBox_ListBorderColor);
                FlagComboBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ComboBox_TextColor);
                SaveButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.MasterHeader_back0);
                CloseButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.MasterHeader_back0);
                SaveButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.MasterHeader_fore);
                CloseButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.MasterHeader_fore);
            }
            catch (Exception ex)
            {
                // The message is the exception text followed by the method name taken from a new
                // StackFrame, which tells the user which handler failed.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }

        }
        private void Combobox1_Bind()
        {
            // The list position doubles as the stored value: index 0 is "False" and index 1 is
            // "True". This matches SelectFlag being read as an int into SelectedIndex and saved
            // back from SelectedIndex.
            string[] stritems = { "False", "True" };
            FlagComboBox.ItemsSource = null;
            FlagComboBox.ItemsSource = stritems;
        }
        #endregion
        private void MassOfPlanets_Loaded(object sender, RoutedEventArgs e)
        {
            System.Data.DataTable dt = null;
            try
            {
                SetControlsColor();
                Combobox1_Bind();
                SQL = "Select * from MassOfPlanets";
                dt = DBModule.GetDataTable(SQL, "LeoMaster", true);
                // Only row 0 is read. If the table is empty, Rows[0] throws, the catch shows the
                // error, and the boxes stay blank. A stored SelectFlag of 1 selects "True".
                FlagComboBox.SelectedIndex = Convert.ToInt32(dt.Rows[0]["SelectFlag"]);
                SunTextBox.Text = dt.Rows[0]["Sun"].ToString();
                MonTextBox.Text = dt.Rows[0]["Mon"].ToString();
                MarTextBox.Text = dt.Rows[0]["Mar"].ToString();
                MerTextBox.Text = dt.Rows[0]["Mer"].ToString();
                JupTextBox.Text = dt.Rows[0]["Jup"].ToString();
                VenTextBox.Text = dt.Rows[0]["Ven"].ToString();
                SatTextBox.Text = dt.Rows[0]["Sat"].ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing is touched unless the user answers Yes. Any other answer leaves the
                // table and the global flag unchanged.
                if (MessageBox.Show("Do you want to update these values?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                {
                    SQL = "Select * from MassOfPlanets";
                    // The rows are captured before the delete so they can be put back if the new
                    // insert fails.
                    DataTable oldDt = DBModule.GetDataTable(SQL, "LeoMaster", true);
                    // The whole table is cleared, so after a successful save it holds exactly the
                    // one row inserted next.
                    SQL = "Delete from MassOfPlanets";
                    DBModule.GetExecuteNonQuery(SQL, "LeoMaster", true);
                    SQL = "Insert Into MassOfPlanets(SelectFlag,Sun,Mon,Mar,Mer,Jup,Ven,Sat) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8)";
                    string[] paramNames = new string[8];
                    object[] paramValues = new object[8];
                    // This produces the names @p1 to @p8, in the same order as the column list in
                    // the insert and as paramValues below.
                    for (int i = 0; i < paramNames.Length; i++)
                    {
                        paramNames[i] = "@p" + (i + 1);
                    }
                    // SelectedIndex is stored as the flag: 0 for "False" and 1 for "True". If
                    // nothing is selected, WPF reports -1, and that value is what gets written.
                    paramValues[0] = FlagComboBox.SelectedIndex;
                    paramValues[1] = SunTextBox.Text;
                    paramValues[2] = MonTextBox.Text;
                    paramValues[3] = MarTextBox.Text;
                    paramValues[4] = MerTextBox.Text;
                    paramValues[5] = JupTextBox.Text;
                    paramValues[6] = VenTextBox.Text;
                    paramValues[7] = SatTextBox.Text;
                    // GetExecuteNonQuery catches its own errors and gives 0 rows when the insert fails.
                    if (DBModule.GetExecuteNonQuery(SQL, paramNames, paramValues, "LeoMaster", true) == 0)
                    {
                        // This order must match the insert's column list, so each old column value
                        // lands in the parameter slot that the statement expects.
                        string[] cols = { "SelectFlag", "Sun", "Mon", "Mar", "Mer", "Jup", "Ven", "Sat" };
                        // Each captured row is reinserted with the same parameterized insert. Its
                        // return value is not checked, and if the snapshot was empty, nothing is
                        // restored.
                        foreach (DataRow row in oldDt.Rows)
                        {
                            for (int i = 0; i < cols.Length; i++)
                                paramValues[i] = row[cols[i]];
                            DBModule.GetExecuteNonQuery(SQL, paramNames, paramValues, "LeoMaster", true);
                        }
                        MessageBox.Show("The values were not saved.");
                        // Returning here skips setting DBMassOfPlanetChanged, so the flag is
                        // raised only after an insert that affected rows.
                        return;
                    }
                    // This global flag is set only on a successful save, so code elsewhere can
                    // tell that the stored masses changed.
                    GlobalFunction.DBMassOfPlanetChanged = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The control closes itself by removing itself from the Children of the nearest
                // Panel ancestor that ArrayHelpers.FindAncestor finds. It therefore has to be
                // hosted directly or indirectly inside a Panel.
                ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
    }
}
