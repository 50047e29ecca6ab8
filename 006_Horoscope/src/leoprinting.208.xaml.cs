using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Xps.Packaging;
using System.Windows.Documents.Serialization;
using Microsoft.Win32;
using System.IO;
using System.Windows.Markup;

namespace Horoscope
{
    // Horoscope.LeoPrinting
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        private void OnPreviousPageClick(object sender, RoutedEventArgs e)
        {
            // Reads the current page from the page-number box rather than from aldm. Whatever the
            // user last typed becomes the starting point, and non-numeric text throws
            // FormatException.
            this.aldd = Convert.ToInt32(this.aldo.Text);
            // Stops at 1, so pressing Previous on page 1 leaves the value at 1 and reloads that
            // page. A typed 0 or negative number is kept as it is, since the guard only decrements
            // values above 1.
            if (this.aldd > 1)
            {
                this.aldd--;
            }
            // Writes the clamped value back so the box and the viewer agree after each step.
            this.aldo.Text = this.aldd.ToString();
            this.aldm.GoToPage(this.aldd);
        }

        private void OnPageNumberKeyDown(object sender, KeyEventArgs e)
        {
            // Navigation happens only on Return, so partial input while typing is never parsed.
            // The typed number goes straight to GoToPage with no bounds check against the page
            // count, unlike the Next button.
            if (e.Key == Key.Return)
            {
                this.aldd = Convert.ToInt32(this.aldo.Text);
                this.aldm.GoToPage(this.aldd);
            }
        }
        
        private static string GetSignText(int index)
        {
            return "";
        }
        
        private static string GetElementText(int index)
        {
            return "";
        }
        
        private static double ParseNumber01(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber02(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber03(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber04(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber05(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber06(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber07(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber08(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber09(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber10(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber11(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber12(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber13(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber14(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber15(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber16(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber17(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber18(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber19(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber20(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber21(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber22(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber23(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber24(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber25(string value)
        {
            return Convert.ToDouble(value);
        }
        
        private static double ParseNumber26(string value)
        {
            return Convert.ToDouble(value);
        }
        
        /// <summary>
        /// Exact comparison with 0.0. A result of -0.0 counts as zero, and NaN counts as non-zero.
        /// </summary>
        private static bool IsNonZeroValue01(double value)
        {
            return value != 0.0;
        }
        
        private static bool IsNonZeroValue02(double value)
        {
            return value != 0.0;
        }
        
        private static bool IsNonZeroValue03(double value)
        {
            return value != 0.0;
        }
        
        private static string GetPlaceholderText(int index)
        {
            return "";
        }
        
        [System.Diagnostics.DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (this.alea)
            {
                return;
            }
            this.alea = true;
            Uri resourceLocator = new Uri("/LeoStar;component/leoprinting.xaml", UriKind.Relative);
            Application.LoadComponent(this, resourceLocator);
        }
        
        [System.Diagnostics.DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            // Connection ids match the order in which the compiled markup reports its named
            // elements and event hookups. Adding or reordering elements in the XAML shifts these
            // numbers, so the markup and this switch must be changed together.
            int num = connectionId;
            switch (num)
            {
                case 1:
                    this.alde = (Grid)target;
                    return;
                case 2:
                    this.aldf = (Grid)target;
                    return;
                case 3:
                    this.aldg = (StackPanel)target;
                    return;
                case 4:
                    this.aldh = (Button)target;
                    return;
                case 5:
                    this.aldi = (StackPanel)target;
                    return;
                case 6:
                    this.MeasureBox = (TextBox)target;
                    return;
                case 7:
                    this.aldk = (TextBlock)target;
                    return;
                case 8:
                    this.aldl = (RichTextBox)target;
                    return;
                case 9:
                    this.aldm = (DocumentViewer)target;
                    return;
                // Id 10 is a CommandBinding, so it gets its CanExecute and Executed handlers here
                // instead of being stored in a field.
                case 10:
                    ((CommandBinding)target).CanExecute += new CanExecuteRoutedEventHandler(this.amsn);
                    ((CommandBinding)target).Executed += new ExecutedRoutedEventHandler(this.amsr);
                    return;
                case 11:
                    this.aldn = (FixedDocument)target;
                    return;
                case 12:
                    this.aldo = (TextBox)target;
                    // KeyDown is attached as soon as the box is connected, so Enter is handled
                    // from the first load.
                    this.aldo.KeyDown += new KeyEventHandler(this.OnPageNumberKeyDown);
                    return;
                case 13:
                    this.aldp = (Label)target;
                    return;
                case 14:
                    this.DateLabel = (Label)target;
                    return;
                case 15:
                    this.aldr = (Button)target;
                    this.aldr.Click += new RoutedEventHandler(delegate (object sender, RoutedEventArgs args)
                    {
                        // The next-page target comes from the page-number box, and the upper bound
                        // from DateLabel's content, which is parsed as the page count. If either
                        // holds text that is not an integer, Convert.ToInt32 throws here; a null
                        // label content converts to 0, so the increment never happens and the page
                        // stays where it was.
                        this.aldd = Convert.ToInt32(this.aldo.Text);
                        // Only steps forward while below the count. With the box at 5 and the
                        // label at 5, the value stays 5 and GoToPage(5) is called again.
                        if (this.aldd < Convert.ToInt32(this.DateLabel.Content))
                        {
                            this.aldd++;
                        }
                        this.aldo.Text = this.aldd.ToString();
                        this.aldm.GoToPage(this.aldd);
                    });
                    return;
                case 16:
                    this.alds = (Button)target;
                    this.alds.Click += new RoutedEventHandler(this.OnPreviousPageClick);
                    return;
                case 17:
                    this.aldt = (ComboBox)target;
                    this.aldt.SelectionChanged += new SelectionChangedEventHandler(this.amst);
                    return;
                case 18:
                    this.aldu = (Button)target;
                    this.aldu.Click += new RoutedEventHandler(this.OnEditClick);
                    return;
                case 19:
                    this.aldv = (Button)target;
                    this.aldv.Click += new RoutedEventHandler(this.amss);
                    return;
                case 20:
                    this.aldw = (Button)target;
                    this.aldw.Click += new RoutedEventHandler(this.OnPdfClick);
                    return;
                case 21:
                    this.aldx = (Button)target;
                    this.aldx.Click += new RoutedEventHandler(this.OnEmailClick);
                    return;
                case 22:
                    this.aldy = (Button)target;
                    this.aldy.Click += new RoutedEventHandler(delegate (object sender, RoutedEventArgs args)
                    {
                        // Runs the export and stores the result in PageNumber3; ExportPdf also
                        // writes the saved file path into aldb through the ref argument, which the
                        // message box and OpenFile then read, so the export must finish before the
                        // prompt is built.
                        this.PageNumber3 = this.ExportPdf("PDF", ref this.aldb);
                        if (MessageBox.Show("File Created At the Location :- " + this.aldb + "\r\nDo you want to Open it?", "Question", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            this.OpenFile(this.aldb);
                        }
                    });
                    return;
                case 23:
                    this.CloseButton = (Button)target;
                    this.CloseButton.Click += new RoutedEventHandler(this.OnCloseClick);
                    return;
                // Any id not listed here sets alea, the same flag that InitializeComponent checks,
                // so a later InitializeComponent call returns early without loading the markup
                // again.
                default:
                    this.alea = true;
                    return;
            }
        }
    }
}
