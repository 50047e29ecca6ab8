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
            // Reads the current page from the page-number box rather than from PrintViewer. Whatever the
            // user last typed becomes the starting point, and text that is not a whole number is
            // refused with a message.
            if (!int.TryParse(this.PageBox.Text, out this.aldd))
            {
                MessageBox.Show("Enter only Numerics.");
                return;
            }
            // Stops at 1, so pressing Previous on page 1 leaves the value at 1 and reloads that
            // page. A typed 0 or negative number is kept as it is, since the guard only decrements
            // values above 1.
            if (this.aldd > 1)
            {
                this.aldd--;
            }
            // Writes the clamped value back so the box and the viewer agree after each step.
            this.PageBox.Text = this.aldd.ToString();
            this.PrintViewer.GoToPage(this.aldd);
        }

        private void OnPageNumberKeyDown(object sender, KeyEventArgs e)
        {
            // Navigation happens only on Return, so partial input while typing is never parsed.
            // Text that is not a whole number is refused with a message. The typed number goes
            // straight to GoToPage with no bounds check against the page count, unlike the Next
            // button.
            if (e.Key == Key.Return)
            {
                if (!int.TryParse(this.PageBox.Text, out this.aldd))
                {
                    MessageBox.Show("Enter only Numerics.");
                    return;
                }
                this.PrintViewer.GoToPage(this.aldd);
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
        
        private void OnNextPageClick(object sender, RoutedEventArgs e)
        {
            // The next-page target comes from the page-number box, and the upper bound
            // from DateLabel's content, which is parsed as the page count. Box text that
            // is not a whole number is refused with a message; if the label holds text
            // that is not an integer, Convert.ToInt32 throws here; a null label content
            // converts to 0, so the increment never happens and the page stays where it was.
            if (!int.TryParse(this.PageBox.Text, out this.aldd))
            {
                MessageBox.Show("Enter only Numerics.");
                return;
            }
            // Only steps forward while below the count. With the box at 5 and the
            // label at 5, the value stays 5 and GoToPage(5) is called again.
            if (this.aldd < Convert.ToInt32(this.DateLabel.Content))
            {
                this.aldd++;
            }
            this.PageBox.Text = this.aldd.ToString();
            this.PrintViewer.GoToPage(this.aldd);
        }

        private void OnSavePdfClick(object sender, RoutedEventArgs e)
        {
            // Runs the export and stores the result in PageNumber3; ExportPdf also
            // writes the saved file path into ExportPath through the ref argument, which the
            // message box and OpenFile then read, so the export must finish before the
            // prompt is built.
            this.PageNumber3 = this.ExportPdf("PDF", ref this.ExportPath);
            if (MessageBox.Show("File Created At the Location :- " + this.ExportPath + "\r\nDo you want to Open it?", "Question", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                this.OpenFile(this.ExportPath);
            }
        }

        /// <summary>The page that the page-number box and the Previous/Next buttons last went to.</summary>
        private int aldd;
    }
}
