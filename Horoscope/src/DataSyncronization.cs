/*
 * Holds the code behind a WPF screen that has source and target path boxes, two lists, browse
 * buttons and sync and cancel buttons. Coloring reads the current theme palette from
 * GlobalState.ThemeColors through the nested ChartData alias and paints every named control with
 * new brushes. The named controls come from InitializeComponent, so Coloring needs the constructor
 * to have run first. Any error raised while painting is shown in a message box instead of being
 * thrown to the caller.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using Newtonsoft.Json;


namespace Horoscope
{
    /// <summary>
    /// Interaction logic for DataSyncronization.xaml
    /// </summary>
    
    public partial class DataSyncronization : UserControl
    {
        /// <summary>The theme colours that this screen reads as ChartData.ChartPalette: GlobalState.ThemeColors.</summary>
        private static class ChartData
        {
            /// <summary>
            /// Returns a reference to the GlobalState.ThemeColors storage itself, so each read in
            /// Coloring sees the palette that is current at that moment.
            /// </summary>
            public static ref ThemePalette ChartPalette => ref GlobalState.ThemeColors;
        }
        OpenFileDialog openDatabase;
        public byte LanguageCode = 0;
        DataTable DatabaseInfo;

        public DataSyncronization()
        {
            // Creates the named controls that Coloring paints; before this call those fields are
            // null.
            InitializeComponent();
        }

        bool iswaiting = false;
        /// <summary>
        /// Builds a new SolidColorBrush for each foreground and background, so calling it again
        /// after the global palette changes repaints the screen in the new colours.
        /// </summary>
        void Coloring()
        {
            try
            {
                this.Background = new SolidColorBrush(ChartData.ChartPalette.DATABACKGROUND);
                SourcePathLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.DATALABELFOREGROUND);
                SourcePathLabel.Background = new SolidColorBrush(ChartData.ChartPalette.DATALABELBACKGROUND);
                SourcePathBox.Foreground = new SolidColorBrush(ChartData.ChartPalette.DATATEXTBOXFOREGROUND);
                SourcePathBox.Background = new SolidColorBrush(ChartData.ChartPalette.DATATEXTBOXBACKGROUND);
                TargetPathBox.Foreground = new SolidColorBrush(ChartData.ChartPalette.DATATEXTBOXFOREGROUND);
                TargetPathBox.Background = new SolidColorBrush(ChartData.ChartPalette.DATATEXTBOXBACKGROUND);
                // Headers and both lists take the control's own DATABACKGROUND, so they blend into
                // the screen and only their text colour differs.
                SourceHeaderLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.DATASMALLLABELFOREGROUND);
                SourceHeaderLabel.Background = new SolidColorBrush(ChartData.ChartPalette.DATABACKGROUND);
                TargetHeaderLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.DATASMALLLABELFOREGROUND);
                TargetHeaderLabel.Background = new SolidColorBrush(ChartData.ChartPalette.DATABACKGROUND);
                ListHeaderLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.DATASMALLLABELFOREGROUND);
                ListHeaderLabel.Background = new SolidColorBrush(ChartData.ChartPalette.DATABACKGROUND);
                SourceList.Foreground = new SolidColorBrush(ChartData.ChartPalette.DATASMALLLABELFOREGROUND);
                SourceList.Background = new SolidColorBrush(ChartData.ChartPalette.DATABACKGROUND);
                TargetList.Foreground = new SolidColorBrush(ChartData.ChartPalette.DATASMALLLABELFOREGROUND);
                TargetList.Background = new SolidColorBrush(ChartData.ChartPalette.DATABACKGROUND);
                // All four buttons share the same pair of command-button colours.
                SourceBrowseButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.DATACOMMANDBUTTONFOREGROUND);
                SourceBrowseButton.Background = new SolidColorBrush(ChartData.ChartPalette.DATACOMMANDBUTTONBACKGROUND);
                TargetBrowseButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.DATACOMMANDBUTTONFOREGROUND);
                TargetBrowseButton.Background = new SolidColorBrush(ChartData.ChartPalette.DATACOMMANDBUTTONBACKGROUND);
                SyncButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.DATACOMMANDBUTTONFOREGROUND);
                SyncButton.Background = new SolidColorBrush(ChartData.ChartPalette.DATACOMMANDBUTTONBACKGROUND);
                CancelButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.DATACOMMANDBUTTONFOREGROUND);
                CancelButton.Background = new SolidColorBrush(ChartData.ChartPalette.DATACOMMANDBUTTONBACKGROUND);                
            }
            catch (Exception exc)
            {
                // A parameterless StackFrame describes the current frame, so the message ends with
                // the name of the method that caught the error.
                MessageBox.Show(exc.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
    }
}
