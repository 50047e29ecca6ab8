/*
 * A window that either lists models from the ModelMaster table for multi-select deletion or hosts
 * a ModelEditing control, depending on editing_flag. On load it applies language, fonts and colors
 * from GlobalState, then builds one of the two layouts. Callers set _language, editing_flag, the
 * model and printer names, and, before CloseAndApply, printingOptions and _prtmode. Each styling
 * step catches its own exceptions and shows them in a message box instead of rethrowing.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using System.Resources;
using System.Diagnostics;
using System.Data;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Pagelist.xaml
    /// </summary>
    public sealed partial class PageList : Window
    {
        public PageList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read and written by GetModelName and SetModelName, and passed as the second argument to
        /// LoadModel in edit mode.
        /// </summary>
        string _returnmodelname;
        /// <summary>
        /// Despite the accessor names GetSelectedModel and SetSelectedModel, this holds the value
        /// passed first to LoadModel and also set as the PackageSelector selection.
        /// </summary>
        string _returnprintername;
        ModelEditing me;
        public LeoPrintingOpt printingOptions;
        /// <summary>
        /// Only the values 1 and 2 cause CloseAndApply to update printingOptions; any other value
        /// just closes the window.
        /// </summary>
        public byte _prtmode;
        public byte _language;
        int _fsize1;
        int _fsize2;
        System.Windows.Media.FontFamily _font;
        ResourceManager rm;
        /// <summary>
        /// True gives the edit layout and label segment 6; false gives the model list and label
        /// segment 2.
        /// </summary>
        public bool editing_flag;
        public string GetModelName()
        {
            return _returnmodelname;
        }
        public void SetModelName(string value)
        {
            this._returnmodelname = value;
        }
        public string GetSelectedModel()
        {
            return _returnprintername;
        }
        public void SetSelectedModel(string value)
        {
            this._returnprintername = value;
        }

        /// <summary>
        /// Load Language Selecting
        /// </summary>
        internal void ApplyLocalization()
        {
            try
            {
                // Order matters: the language is selected first, then the font scheme is built,
                // because GetFontSetting and ApplyColors both read GlobalState.FontScheme.
                rm = GlobalState.SetLanguageByIndex(_language);
                GlobalState.BuildControlFontScheme();
                GetLanguageSetting();
                ApplyColors();
            }
            catch (Exception ex)
            {
                // A new StackFrame here reports the current method, so the message ends with this
                // method's name.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Set Language specific wording
        /// </summary>
        private void GetLanguageSetting()
        {
            string[] strarr = null;
            try
            {
                // The resource string is expanded into segments, and the label takes one segment
                // by index, so a shorter array throws and is reported by the catch below.
                strarr = GlobalState.ExpandTemplateSegments(rm.GetString("ModalMasterStr"), ref rm);
                if (editing_flag)
                {
                    lbl.Content = strarr[6];
                }
                else
                {
                    lbl.Content = strarr[2];
                }
                // The Delete and Cancel captions each use only the first segment of their own
                // expanded string.
                deleteButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Delete"), ref rm)[0];
                cancelButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Cancel"), ref rm)[0];
                // Fonts are applied from here, so they are set only when language selection has
                // already run through ApplyLocalization.
                GetFontSetting();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        private void GetFontSetting()
        {
            try
            {
                this.lbl.FontFamily = GlobalState.FontScheme.pb_Font_Regular;
                // _fsize2 sizes the label and both buttons, while _fsize1 sizes only the list box.
                this.lbl.FontSize = this._fsize2;

                this.modelListBox.FontFamily = GlobalState.FontScheme.FontEnglish;
                this.modelListBox.FontSize = this._fsize1;

                this.deleteButton.FontFamily = GlobalState.FontScheme.pb_VJ_Font;
                this.deleteButton.FontSize = this._fsize2;

                this.cancelButton.FontFamily = GlobalState.FontScheme.pb_VJ_Font;
                this.cancelButton.FontSize = this._fsize2;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        internal void ApplyColors()
        {
            try
            {
                this.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.pb_FormColor);
                this.lbl.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.pb_FormColor2);
                this.lbl.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.pb_FormColor3);
                this.deleteButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.pb_ButtonColor1);
                this.deleteButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.pb_ButtonColor2);
                this.cancelButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.pb_ButtonColor1);
                this.cancelButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.pb_ButtonColor2);
                this.modelListBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.pb_ListBoxColor3);
                this.modelListBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.pb_ListBoxColor2);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Close the list and apply the chosen model to the printing options
        /// </summary>
        public void CloseAndApply()
        {
            // The window closes before printingOptions is updated; every remaining step only
            // touches the other window.
            this.Close();
            if (this._prtmode == 1)
            {
                // In mode 1, OnPackageChanged runs first, then the model name is published to
                // GlobalState and selected in cbModelName, with the print queue text cleared.
                printingOptions.OnPackageChanged(null, null);
                GlobalState.ModelName = _returnmodelname;
                printingOptions.tbPrnQueue.Text = "";
                printingOptions.cbModelName.SelectedItem = GlobalState.ModelName;
            }
            else if (this._prtmode == 2)
            {
                printingOptions.OnPackageChanged(null, null);
                // In mode 2, the combo box is reset to its first entry instead of to a named
                // model.
                printingOptions.cbModelName.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Load the list of models
        /// </summary>
        public void LoadModelList()
        {
            string sql;
            // Matches only names beginning with a tilde whose DisplayFlag is at least
            // GlobalState.MinDisplayFlag, sorted by name.
            sql = "Select ModelName from [ModelMaster] where ModelName like '~%' and DisplayFlag>="+GlobalState.MinDisplayFlag+" order by ModelName";
            DataTable dtbl = DBModule.GetDataTable(sql, "LeoMaster", true);
            // Clearing first keeps repeated calls, such as the reload after a delete, from
            // duplicating entries.
            modelListBox.Items.Clear();
            for (int i = 0; i < dtbl.Rows.Count; i++)
            {
                modelListBox.Items.Add(dtbl.Rows[i]["ModelName"].ToString());
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ApplyLocalization();
            if (editing_flag)
            {
                listViewbox.Visibility = Visibility.Collapsed;
                // The editing control is created only once, so a later load reuses the same
                // instance.
                if (me == null)
                {
                    me = new ModelEditing();
                }
                me.Name = "modeledit";
                // The control is placed in row 1, column 1 of mainGrid, the space where the
                // collapsed list view was shown.
                Grid.SetRow(me, 1);
                Grid.SetColumn(me, 1);
                mainGrid.Children.Add(me);
                me._language = _language;
                me.InitializeLayout();
                me.ApplyColorScheme();
                me.LoadModel(_returnprintername, _returnmodelname);
                me.PackageSelector.SelectedItem = _returnprintername;
                me.SetEditMode(1);
                this.Height = 450;
                this.Width = 590;
                // Returning here skips the list layout, so edit mode never queries the model list.
                return;
            }
            this.Width = 300;
            this.Height = 400;
            listViewbox.Visibility = Visibility.Visible;
            LoadModelList();
        }

        /// <summary>
        /// Delete the selected models from the database
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            string str;
            if (MessageBox.Show("Do you want to delete all selected models?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
            {
                str = "";
                for (int i = 0; i < this.modelListBox.SelectedItems.Count; i++)
                {
                    // Each selected name is quoted, with embedded apostrophes doubled, and
                    // followed by a comma. For example, A and B'C give 'A','B''C', before
                    // trimming.
                    str = str + "'" + modelListBox.SelectedItems[i].ToString().Replace("'", "''") + "',";
                }
                // Any non-empty result is at least three characters (''), so this always removes
                // the trailing comma when something is selected.
                if (str.Length > 2)
                {
                    str = str.Substring(0, str.Length - 1);
                }

                str = "Delete from ModelMaster where ModelName in (" + str + ")";
                DBModule.GetExecuteNonQuery(str, "LeoMaster", true);
                // The list is reloaded so the deleted names disappear from the view.
                LoadModelList();
            }
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();

        }
    }

}

