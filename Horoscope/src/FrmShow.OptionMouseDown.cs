/*
 * Handles a click on an option menu item: for package type 8 it resets the stored date and picker
 * to today, then saves the item's Tag as the sub-option, extends the header and calls ShowH.
 */
using System;
using System.Windows.Media.TextFormatting;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DallaRa;
using System.Printing;
using System.Windows.Xps.Packaging;
using System.Windows.Annotations;
using System.Windows.Xps.Serialization;

namespace Horoscope
{
    public partial class FrmShow
    {
        private void OnOptionMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (gPackageType == 8)
            {
                var now = DateTime.Now;
                var tmpDay = now.Day;
                CurrentDate.Day = tmpDay;
                now = DateTime.Now;


                CurrentDate.Month = now.Month;
                CurrentDate.Year = DateTime.Now.Year;
                dateChangeFlag = true;
                EventDatePicker.SelectedDate = new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
                dateChangeFlag = false;
            }
            // Convert.ToByte turns a null Tag into 0 and throws for values outside 0 to 255.
            optSubSub = Convert.ToByte(((MenuItem)sender).Tag);
            // The header is appended to, not replaced, so repeated clicks keep adding text.
            HeaderMenuItem.Header = HeaderMenuItem.Header + " " + headerLabel + " " + ((MenuItem)sender).Header.ToString().Trim();
            ShowH();
        }
    }
}
