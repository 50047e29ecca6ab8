/*
 * Lets the user pick a saved research rule, marks it as selected in a rule database table, and
 * resets option controls to a default pattern. RefreshLists rebuilds the database-file, rule-name,
 * rule-number and method lists from researchData. It raises isUpdating around each ItemsSource
 * swap and calls LoadRule only when a rule name and a rule number both end up selected. Saving
 * runs two updates in a fixed order against the same table. Rule names have their quotes doubled
 * before they go into SQL text.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using Microsoft.Win32;
using DallaRa;


namespace Horoscope
{
    /// <summary>
    /// ResearchCalSaveControl.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class ResearchCalcSaveControl : Window
    {
        /// <summary>
        /// Saves by moving the IsSelected mark to the chosen rule name, then closes whether or not
        /// anything was written.
        /// </summary>
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            // With no rule chosen, the marks stay as they are and the dialog just closes.
            if (RuleComboBox.SelectedItem == null)
            {
                this.Close();
                return;
            }
            // All flags must be cleared first, so after the next update only rows with the chosen
            // RuleName keep IsSelected=1, across every RuleNo of that name. If the second update
            // matches nothing, no row stays marked.
            string tmpSQL = "Update " + RuleTableName + " set IsSelected=0";
            DBModule.GetExecuteNonQuery(tmpSQL, ruleDatabasePath, false);

            // Doubling single quotes keeps the SQL literal intact, e.g. a name A'B becomes 'A''B'.
            tmpSQL = "Update " + RuleTableName + " set IsSelected=1 where RuleName='" + RuleComboBox.SelectedItem.ToString().Replace("'", "''") + "'";
            DBModule.GetExecuteNonQuery(tmpSQL, ruleDatabasePath, false);

            this.Close();
        }

        /// <summary>
        /// Closing here skips both updates, so the IsSelected marks in the table are left
        /// unchanged.
        /// </summary>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            // The cancel button discards the current rule settings and just closes the dialog.
            this.Close();
        }

        /// <summary>
        /// Rebuilds every list in a fixed order, because the rule numbers depend on the selected
        /// rule name and LoadRule depends on both selections.
        /// </summary>
        private void RefreshLists()
        {
            ApplyThemeColors();
            ArrayList tmpDatas = researchData.ListDatabaseFiles();
            // isUpdating stays true while an ItemsSource is swapped, so handlers that check it can
            // ignore the selection changes this causes.
            isUpdating = true;
            // Setting the source to null first drops the old binding before the new list is
            // attached.
            filterComboBox.ItemsSource = null;
            filterComboBox.ItemsSource = tmpDatas;
            // The filter text is reset to "*" on every refresh, discarding whatever was typed.
            filterTextBox.Text = "*";
            isUpdating = false;

            //------- Rule名设定
            //-- RuleNamelist更新後に選択指定があったかどうか
            int selectedIndex = RuleComboBox.SelectedIndex;
            //-- RuleNamelistを更新する
            tmpDatas = researchData.GetAllRuleNames(ruleDatabasePath);
            isUpdating = true;
            RuleComboBox.ItemsSource = null;
            RuleComboBox.ItemsSource = tmpDatas;
            //-- 前値に設定があったか
            if (selectedIndex > 0) //あった場合
            {
                // The earlier index is restored by position, not by name, so a different name can
                // end up selected if the list order changed.
                RuleComboBox.SelectedIndex = selectedIndex;
            }
            else //無かった場合
            {
                RuleComboBox.SelectedIndex = 0;
            }
            //-- ウインドウが開かれた時にタイトルが確定している場合の指定処理
            if (savedRuleName.Length > 0)
            {
                // A non-empty savedRuleName overrides the index chosen above. Reading Length
                // requires savedRuleName to be non-null.
                RuleComboBox.SelectedItem = savedRuleName;
            }
            //-- 指定条件名をTextBoxにセットする
            if (RuleComboBox.SelectedItem != null)
            {
                ruleNameTextBox.Text = RuleComboBox.SelectedItem.ToString();
            }
            isUpdating = false;

            if (RuleComboBox.SelectedItem != null)
            {
                // Rule numbers are reloaded for the name now selected. The old number index is
                // kept only if it is above 0 and still in range, e.g. index 3 with three numbers
                // falls back to 0.
                selectedIndex = ruleNumberComboBox.SelectedIndex;
                tmpDatas = researchData.GetRuleNumbers(RuleComboBox.SelectedItem.ToString(), ruleDatabasePath);

                isUpdating = true;
                ruleNumberComboBox.ItemsSource = null;
                ruleNumberComboBox.ItemsSource = tmpDatas;
                if (selectedIndex > 0 && tmpDatas.Count > selectedIndex)
                {
                    ruleNumberComboBox.SelectedIndex = selectedIndex;
                }
                else
                {
                    ruleNumberComboBox.SelectedIndex = 0;
                }
                isUpdating = false;
            }

            // The method list is always reset to its first entry, regardless of any earlier
            // choice.
            isUpdating = true;
            ChoiceBox05.ItemsSource = null;
            ChoiceBox05.ItemsSource = GetMethodNames();
            ChoiceBox05.SelectedIndex = 0;
            isUpdating = false;

            // With an empty rule-name list, both indexes stay at -1 and no rule is loaded.
            if (RuleComboBox.SelectedIndex >= 0 && ruleNumberComboBox.SelectedIndex >= 0)
            {
                LoadRule();
            }

        }
        /// <summary>
        /// Clears each control whose exact type is CheckBox in the five containers. Controls of
        /// derived types are not matched by the GetType comparison. It then applies a fixed default
        /// set of radio buttons and check boxes.
        /// </summary>
        private void ResetOptions()
        {
            for (int a = 0; a < GroupOnePanel.Children.Count; a++)
            {
                if (GroupOnePanel.Children[a].GetType() == typeof(CheckBox))
                {
                    ((CheckBox)GroupOnePanel.Children[a]).IsChecked = false;
                }
            }
            for (int a = 0; a < GroupTwoPanel.Children.Count; a++)
            {
                if (GroupTwoPanel.Children[a].GetType() == typeof(CheckBox))
                {
                    ((CheckBox)GroupTwoPanel.Children[a]).IsChecked = false;
                }
            }
            for (int a = 0; a < LayoutGrid05.Children.Count; a++)
            {
                if (LayoutGrid05.Children[a].GetType() == typeof(CheckBox))
                {
                    ((CheckBox)LayoutGrid05.Children[a]).IsChecked = false;
                }
            }
            for (int a = 0; a < GroupFourPanel.Children.Count; a++)
            {
                if (GroupFourPanel.Children[a].GetType() == typeof(CheckBox))
                {
                    ((CheckBox)GroupFourPanel.Children[a]).IsChecked = false;
                }
            }
            for (int a = 0; a < GroupFivePanel.Children.Count; a++)
            {
                if (GroupFivePanel.Children[a].GetType() == typeof(CheckBox))
                {
                    ((CheckBox)GroupFivePanel.Children[a]).IsChecked = false;
                }
            }
            // The result-mode handler is invoked directly with null sender and args, before the
            // defaults below are applied.
            OnResultModeSelectionChanged(null, null);
            // Only CheckBoxes were cleared above, so these radio buttons are set explicitly to
            // their defaults.
            OptionRadio02.IsChecked = true;
            OptionRadio22.IsChecked = true;
            OptionRadio30.IsChecked = true;
            GroupTwoOption01CheckBox.IsChecked = true;
            OptionCheck028.IsChecked = true;
            OptionCheck047.IsChecked = true;
            GroupFourOption01CheckBox.IsChecked = true;
            OptionCheck130.IsChecked = true;
            GroupFourOption03CheckBox.IsChecked = true;
            OptionCheck176.IsChecked = true;
            GroupFourOption05CheckBox.IsChecked = true;
            OptionCheck222.IsChecked = true;
            OptionCheck245.IsChecked = true;
            OptionCheck268.IsChecked = true;
            GroupFourOption09CheckBox.IsChecked = true;
            GroupFourOption10CheckBox.IsChecked = true;
            GroupFourOption11CheckBox.IsChecked = true;
            GroupFourOption12CheckBox.IsChecked = true;
            GroupFourOption13CheckBox.IsChecked = true;
            OptionCheck406.IsChecked = true;
            GroupFourOption15CheckBox.IsChecked = true;
            OptionCheck452.IsChecked = true;
            OptionCheck475.IsChecked = true;
            GroupFourOption18CheckBox.IsChecked = true;
            OptionCheck521.IsChecked = true;
            GroupFourOption20CheckBox.IsChecked = true;
            OptionCheck567.IsChecked = true;
            OptionCheck590.IsChecked = true;
            GroupFourOption23CheckBox.IsChecked = true;
            OptionCheck659.IsChecked = true;
            GroupFiveOption01CheckBox.IsChecked = true;
            GroupFiveOption02CheckBox.IsChecked = true;
            GroupFiveOption03CheckBox.IsChecked = true;
            GroupFiveOption06CheckBox.IsChecked = true;
            GroupFiveOption04CheckBox.IsChecked = true;
            GroupFiveOption05CheckBox.IsChecked = true;
            GroupFiveOption07CheckBox.IsChecked = true;
            GroupFiveOption08CheckBox.IsChecked = true;
        }


        /// <summary>
        /// Reports whether at least one row matches both the rule name and the rule number.
        /// </summary>
        private bool RuleExists(string inName, int inNo)
        {
            string tmpSQL;
            int tmpRtn;
            bool tmpIsExist;

            // A null name is treated as an empty string. The number is appended as an integer
            // without quotes.
            tmpSQL = "Select Count(*) from [" + RuleTableName + "] where RuleName='" + (inName ?? "").Replace("'", "''") + "' and RuleNo=" + inNo;

            // If the scalar comes back null, Convert.ToInt32 gives 0, so the rule counts as
            // missing.
            tmpRtn = System.Convert.ToInt32(DBModule.GetExecuteScalar(tmpSQL, ruleDatabasePath, false));

            tmpIsExist = false;
            // Any count above zero counts as existing, so two duplicate rows still return true.
            if (tmpRtn > 0)
            {
                tmpIsExist = true;
            }

            return tmpIsExist;
        }
    }
}
