/*
 * Reports whether a TreeViewItem is the last container of the ItemsControl that holds it, as a
 * boxed bool for a WPF binding. The check uses only the item's position among its parent's items,
 * and the converter works one way.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Resources;
using System.Windows.Media.Animation;
using System.Data.SQLite;
using Microsoft.Win32;
using System.Windows.Media.Effects;
using System.Globalization;
using System.Windows.Shapes;
using System.Net.Mail;
using System.Timers;
using System.Windows.Forms;
using Binding = System.Windows.Data.Binding;
using MessageBox = System.Windows.MessageBox;
using Microsoft.VisualBasic.CompilerServices;
using Point = System.Windows.Point;
using ListBox = System.Windows.Controls.ListBox;
using Panel = System.Windows.Controls.Panel;
using Line = System.Windows.Shapes.Line;
using Size = System.Windows.Size;
using System.Windows.Media.Media3D;
using System.Drawing.Drawing2D;
using System.Windows.Xps.Packaging;
using System.Printing;
using System.Windows.Markup;

namespace Horoscope
{
    internal sealed class TreeViewLineConverter : IValueConverter
    {
        public object Convert(object b, Type e, object p, System.Globalization.CultureInfo s)
        {
            // The bound value must be a TreeViewItem placed inside an ItemsControl; any other
            // value makes the cast throw.
            var treeViewItem = (TreeViewItem)b;
            var itemsControl = ItemsControl.ItemsControlFromItemContainer(treeViewItem);
            // For a parent with three items, the third container has index 2, which equals 3 - 1,
            // so it yields true.
            return itemsControl.ItemContainerGenerator.IndexFromContainer(treeViewItem) ==
                   itemsControl.Items.Count - 1;
        }
        public object ConvertBack(object b, Type e, object p, System.Globalization.CultureInfo s)
        {
            // Any two-way binding that writes back through this converter fails here.
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
