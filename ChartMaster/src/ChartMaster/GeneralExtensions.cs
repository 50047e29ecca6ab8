using System.Windows;

namespace ChartMaster
{
    /// <summary>
    /// Tree helpers that the screens call.
    /// </summary>
    internal static class GeneralExtensions
    {
        /// <summary>
        /// The nearest element of type T above child in the logical tree, or null when there is none.
        /// </summary>
        internal static T FindLogicalAncestor<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = LogicalTreeHelper.GetParent(child);
            while (parent != null && !(parent is T))
            {
                parent = LogicalTreeHelper.GetParent(parent);
            }
            return (T)parent;
        }
    }
}
