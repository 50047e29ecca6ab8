/*
 * Hosts the calendar layout declared in the matching XAML; the constructor only loads that markup
 * through InitializeComponent.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for CalendarUserControl.xaml
    /// </summary>
    public partial class CalendarUserControl : UserControl
    {
        public CalendarUserControl()
        {
            InitializeComponent();
        }
    }
}
