using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Horoscope
{
    /// <summary>
    /// A tab of the main window's template tabs whose header carries a close button: a click on it
    /// raises CloseTab, which bubbles to the window (TabTest removes the tab there). The header
    /// itself stays the text that the code sets.
    /// </summary>
    public class CloseableTabItem : TabItem
    {
        public static readonly RoutedEvent CloseTabEvent = EventManager.RegisterRoutedEvent("CloseTab", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CloseableTabItem));

        public event RoutedEventHandler CloseTab
        {
            add { AddHandler(CloseTabEvent, value); }
            remove { RemoveHandler(CloseTabEvent, value); }
        }

        public CloseableTabItem()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding());
            panel.AppendChild(text);
            FrameworkElementFactory close = new FrameworkElementFactory(typeof(Button));
            close.SetValue(ContentControl.ContentProperty, "x");
            close.SetValue(FrameworkElement.TagProperty, CloseTabEvent);
            close.SetValue(FrameworkElement.MarginProperty, new Thickness(4, 0, 0, 0));
            panel.AppendChild(close);
            HeaderTemplate = new DataTemplate { VisualTree = panel };
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnHeaderButtonClick));
        }

        private void OnHeaderButtonClick(object sender, RoutedEventArgs e)
        {
            FrameworkElement source = e.OriginalSource as FrameworkElement;
            if (source != null && source.Tag == CloseTabEvent)
            {
                e.Handled = true;
                RaiseEvent(new RoutedEventArgs(CloseTabEvent, this));
            }
        }
    }
}
