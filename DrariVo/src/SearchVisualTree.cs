using System.Windows;
using System.Windows.Media;

namespace DrariVo
{
    /// <summary>Finds elements above or below a control in the visual tree.</summary>
    internal static class SearchVisualTree
    {
        /// <summary>The nearest ancestor of type T (the window itself for a Window), or null.</summary>
        internal static T FindElement<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject current = child;
            while (current != null)
            {
                T found = current as T;
                if (found != null && current != child)
                    return found;
                DependencyObject parent = VisualTreeHelper.GetParent(current);
                current = parent ?? LogicalTreeHelper.GetParent(current);
            }
            return null;
        }

        /// <summary>The first descendant of type T, depth first, or null.</summary>
        internal static T FindChild<T>(DependencyObject parent) where T : DependencyObject
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = child as T ?? FindChild<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
