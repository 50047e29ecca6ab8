/*
 * Event handlers for a window that lists ten item check boxes and a rule picker. One handler
 * enables and checks all ten boxes, another disables and unchecks them, and a third runs when the
 * window is closing and writes the picked rule back to a rule table. That write first clears the
 * IsSelected flag on every row, then sets it on the row whose RuleName matches the picked item's
 * text. The table name and database path come from instance fields.
 */
using DallaRa;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Horoscope
{
    /// <summary>
    ///  工程计算保存控件类
    /// </summary>
    public sealed partial class ResearchCalcSaveControl : Window
    {
        #region 事件


        /// <summary>
        /// 全选事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EnableAndCheckAll(object sender, RoutedEventArgs e)
        {
         
            // Each box is enabled and then checked, and the same pair of steps repeats for all ten
            // boxes. A box added to the window must be added here and in the clearing handler
            // below to take part.
            this.ItemCheckBox1.IsEnabled = true;
            this.ItemCheckBox1.IsChecked = true;

            this.ItemCheckBox2.IsEnabled = true;
            this.ItemCheckBox2.IsChecked = true;

            this.ItemCheckBox3.IsEnabled = true;
            this.ItemCheckBox3.IsChecked = true;

            this.ItemCheckBox4.IsEnabled = true;
            this.ItemCheckBox4.IsChecked = true;

            this.ItemCheckBox5.IsEnabled = true;
            this.ItemCheckBox5.IsChecked = true;

            this.ItemCheckBox6.IsEnabled = true;
            this.ItemCheckBox6.IsChecked = true;

            this.ItemCheckBox7.IsEnabled = true;
            this.ItemCheckBox7.IsChecked = true;

            this.ItemCheckBox8.IsEnabled = true;
            this.ItemCheckBox8.IsChecked = true;

            this.ItemCheckBox9.IsEnabled = true;
            this.ItemCheckBox9.IsChecked = true;

            this.ItemCheckBox10.IsEnabled = true;
            this.ItemCheckBox10.IsChecked = true;
        }

        /// <summary>
        /// 清空事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DisableAndUncheckAll(object sender, RoutedEventArgs e)
        {

            // Because the boxes are disabled as well as unchecked, the user cannot tick any of
            // them again until the select-all handler runs.
            this.ItemCheckBox1.IsEnabled = false;
            this.ItemCheckBox1.IsChecked = false;

            this.ItemCheckBox2.IsEnabled = false;
            this.ItemCheckBox2.IsChecked = false;

            this.ItemCheckBox3.IsEnabled = false;
            this.ItemCheckBox3.IsChecked = false;

            this.ItemCheckBox4.IsEnabled = false;
            this.ItemCheckBox4.IsChecked = false;

            this.ItemCheckBox5.IsEnabled = false;
            this.ItemCheckBox5.IsChecked = false;

            this.ItemCheckBox6.IsEnabled = false;
            this.ItemCheckBox6.IsChecked = false;

            this.ItemCheckBox7.IsEnabled = false;
            this.ItemCheckBox7.IsChecked = false;

            this.ItemCheckBox8.IsEnabled = false;
            this.ItemCheckBox8.IsChecked = false;

            this.ItemCheckBox9.IsEnabled = false;
            this.ItemCheckBox9.IsChecked = false;

            this.ItemCheckBox10.IsEnabled = false;
            this.ItemCheckBox10.IsChecked = false;
          
       
        }

        /// <summary>
        /// 关闭时保存选中规则
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplySelectedRule(object sender, CancelEventArgs e)
        {
            // With no rule chosen (an empty rule table), the marks stay as they are.
            if (this.RuleComboBox.SelectedItem == null)
                return;
            //确定都为假
            string sql = null;
            // Clearing every row first means that, after the second update, only rows whose
            // RuleName equals the picked item's text stay marked. If no row has that name, no rule
            // stays selected.
            sql = "Update " + this.RuleTableName + " set IsSelected=0";
            // The two updates are separate calls, so if the second one fails after this one
            // succeeds, every row is left cleared.
            DBModule.GetExecuteNonQuery(sql, this.ruleDatabasePath, false);
 
            //保存选中规则
            sql = "Update "+this.RuleTableName+" set IsSelected=1 where RuleName='" + this.RuleComboBox.SelectedItem.ToString().Replace("'", "''")+ "'";
            // Single quotes in the rule name are doubled so that a name such as O'Neil stays
            // inside the SQL string literal.
            DBModule.GetExecuteNonQuery(sql, this.ruleDatabasePath, false);
        }

        #endregion
    }
}
