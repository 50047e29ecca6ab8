/*
 * Opens an XPS file read-only and shows its fixed document sequence in a viewer window, fitted to
 * height and titled with the file name. The constructor shows the window itself; it opens modally
 * when show is true, and then blocks until the window is closed.
 */
using System.IO ;
using System.Windows ;
using System.Windows.Controls ;
using System.Windows.Input ;
using System.Windows.Markup ;
using System.Windows.Xps.Packaging ;
using System.CodeDom.Compiler ;

namespace DrariVo
{
    public sealed partial class XPSDoc : Window
    {
        private bool isPdf;
    
        public XPSDoc(string filename, bool show, bool PDF)
        {
            isPdf = PDF;
            this.InitializeComponent();
            documentViewer.Document = new XpsDocument(filename, FileAccess.Read).GetFixedDocumentSequence();
            documentViewer.FitToHeight();
            this.Title = "Contoso Reader - [" + Path.GetFileName(filename) + "]";
            documentViewer.Focus();
            if (show)
            {
                this.ShowDialog();
            }
            else
            {
                this.Show();
            }
        }
        
    
        /// <summary>
        /// When isPdf is true, the query is marked handled without setting CanExecute, which leaves
        /// the routed command disabled.
        /// </summary>
        private void CanExecuteHandler(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.Handled = isPdf;
        }

        /// <summary>
        /// When isPdf is true, left mouse presses on the content are swallowed before they reach
        /// the viewer.
        /// </summary>
        private void ScrollContentPresenter_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = isPdf;
        }
    }
}
