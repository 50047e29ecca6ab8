/*
 * Wraps a RichTextBox named EditorBox in a user control. It exposes a string Text dependency
 * property and the box itself, and it hides the toolbar's overflow area when the toolbar loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace Horoscope
{
    public partial class RichTextEditor : UserControl
    {
        public RichTextEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(RichTextEditor), new PropertyMetadata(string.Empty));

        public string Text
        {
            get { return GetValue(TextProperty) as string; }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>The editing box, under the name DrariVo's e-mail screen reads.</summary>
        public RichTextBox richTextBox
        {
            get { return EditorBox; }
        }

        /// <summary>
        /// Looks up the template part named OverflowGrid and collapses it. If the template has no
        /// such part, the toolbar is left unchanged.
        /// </summary>
        private void ToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            ToolBar toolBar = sender as ToolBar;
            FrameworkElement overflowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
            if (overflowGrid != null)
            {
                overflowGrid.Visibility = Visibility.Collapsed;
            }
        }
    }
}
