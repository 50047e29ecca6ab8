using DallaRa;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    public partial class DataSyncronization : UserControl
    {

        /// <summary>
        /// Runs once the control is loaded. It creates the file dialog that both browse buttons
        /// share and fills both path boxes with default files under GlobalFunction.SetDBPath.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Coloring();
                // The browse handlers only reuse openDatabase, so they depend on Loaded having run first.
                openDatabase = new Microsoft.Win32.OpenFileDialog();
                // Setting this text raises TargetPathBox.TextChanged, which fills SourceList with
                // the table checkboxes, so the list is filled as soon as the control loads.
                TargetPathBox.Text = GlobalFunction.SetDBPath + @"\LeoUser.db";
                SourcePathBox.Text = GlobalFunction.SetDBPath + @"\LeoMaster.db";
            }
            catch (Exception ex)
            {
                // StackFrame().GetMethod().Name gives the name of the method that caught the
                // error, so the message shows which handler failed.
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }

        }

        private void btnfilebrws_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                openDatabase.Filter = "db Files (*.db)|*.db";
                // A cancelled dialog or an empty FileName means no file was picked, so the path
                // box keeps its current text.
                if (openDatabase.ShowDialog() == true && openDatabase.FileName.Length > 0)
                {
                    SourcePathBox.Text = openDatabase.FileName.ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }

        }

        /// <summary>
        /// Fills SourceList afresh with one checkbox per table of the file in TargetPathBox,
        /// ticked by default. Only an existing file is read, since opening a missing one would
        /// create it, and text typed into the box would leave a file at each partial path.
        /// </summary>
        private void txtServerLoc_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                SourceList.Items.Clear();
                DataTable dtTable = System.IO.File.Exists(TargetPathBox.Text) ? DallaRa.DBModule.GetDataTableSchema("Tables", TargetPathBox.Text, true, "LeoStar") : new DataTable();
                for (int i = 0; i < dtTable.Rows.Count; i++)
                {
                    // If the schema has no TABLE_NAME column, no checkboxes are added.
                    if (dtTable.Columns.Contains("TABLE_NAME"))
                    {
                        CheckBox cheBox = new CheckBox();
                        cheBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FontFore);
                        cheBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ControlBack);
                        cheBox.IsChecked = true;
                        // Hyphens become underscores because a WPF element Name must be a valid
                        // identifier, and a hyphen in Name throws. Tag and Content get the same
                        // text, so all three stay equal.
                        cheBox.Tag = dtTable.Rows[i]["Table_Name"].ToString().Replace('-', '_');
                        cheBox.Content = dtTable.Rows[i]["Table_Name"].ToString().Replace('-', '_');
                        cheBox.Name = dtTable.Rows[i]["Table_Name"].ToString().Replace('-', '_');
                        SourceList.Items.Add(cheBox);
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }

        }

        private void btnfilebrws2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                openDatabase.Filter = "db Files (*.db)|*.db";
                if (openDatabase.ShowDialog() == true && openDatabase.FileName.Length > 0)
                {
                    TargetPathBox.Text = openDatabase.FileName.ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }

        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing detaches this control from the enclosing Panel that
                // ArrayHelpers.FindParent returns.
                System.Windows.Controls.Panel parent = ArrayHelpers.FindParent<System.Windows.Controls.Panel>(this);
                parent.Children.Remove(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }

        }
    }
}
