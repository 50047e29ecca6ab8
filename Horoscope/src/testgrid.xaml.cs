/*
 * Builds a fixed document of test pages and prints it. Each MenuQuery call runs DrawRasi, which
 * appends to Document one new page holding a centred bold line of text, so repeated calls add more
 * pages. The print command is always enabled by CanPrint. It opens a print dialog and sends every
 * page with a fixed A4 portrait ticket, and any exception is shown in a message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;
using System.Printing;       // Used for PrintDocument

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for testgrid.xaml
    /// </summary>
    /// 
    public partial class testgrid : Window
    {
        PageContent MyPage;
        FixedPage RasiPage;
        public testgrid()
        {
            InitializeComponent();
        }
        private void DrawRasi(double X, double Y, double X1, double Y1, double Width, double Height)
        {
            // Document Settings
            Document.DocumentPaginator.PageSize = new Size(820, 1120);
            MyPage = new PageContent();
            RasiPage = new FixedPage();
            RasiPage.Width = Document.DocumentPaginator.PageSize.Width;
            RasiPage.Height = Document.DocumentPaginator.PageSize.Height;
            RasiPage.Margin = new Thickness(50, 50, 50, 50);
            // With both scales at 1 the stacks take the caller's size directly, e.g. 640 by 30
            // from MenuQuery.
            double XScale = 1;
            double YScale = 1;
            StackPanel ChartStack = new StackPanel();
            ChartStack.Width = Width * XScale;
            ChartStack.Height = Height * YScale;
            ChartStack.Margin = new Thickness(0, 0, 0, 0);
            Viewbox RasiView = new Viewbox();
            // Uniform stretch scales the text stack to fit the outer stack while keeping its
            // aspect ratio.
            RasiView.Stretch = Stretch.Uniform;
            StackPanel RasiStack = new StackPanel();
            RasiStack.Width = Width * XScale;
            RasiStack.Height = Height * YScale;
            RasiStack.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            TextBlock RasiText = new TextBlock();
            RasiText.FontSize = 14;
            RasiText.FontFamily = new FontFamily("Arial");
            RasiText.FontWeight = FontWeights.Bold;
            RasiText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            RasiText.Foreground = Brushes.Black;
            RasiText.Text = "This is a Test Page";
            RasiStack.Children.Add(RasiText);
            RasiView.Child = RasiStack;
            ChartStack.Children.Add(RasiView);
            RasiPage.Children.Add(ChartStack);
            MyPage.Child = RasiPage;
            Document.Pages.Add(MyPage);
        }
        private void CanPrint(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }
        private void PrintExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            PrintCommand();
        }
        private void PrintCommand()
        {
            try
            {
                PrintTicket pt = new PrintTicket();
                pt.CopyCount = 1;
                pt.Duplexing = Duplexing.OneSided;
                pt.PagesPerSheet = 1;
                pt.PageOrientation = PageOrientation.Portrait;
                pt.PageMediaSize = new PageMediaSize(PageMediaSizeName.ISOA4);
                pt.PageMediaType = PageMediaType.Unknown;
                pt.PageResolution = new PageResolution(PageQualitativeResolution.Normal);
                PrintDialog pd = new PrintDialog();
                // ShowDialog returns a nullable bool; a cancelled or closed dialog yields false,
                // and then nothing is printed.
                if ((bool)pd.ShowDialog().GetValueOrDefault())
                {
                    DocumentPaginator paginator = Document.DocumentPaginator;
                    pd.PageRangeSelection = PageRangeSelection.AllPages;
                    pd.UserPageRangeEnabled = false;
                    // The fixed ticket replaces what the user chose in the dialog for copies,
                    // duplex, orientation and paper; only the chosen printer remains.
                    pd.PrintQueue.UserPrintTicket = pt;
                    pd.PrintTicket = pt;
                    // "Printing" is the job description shown in the print queue.
                    pd.PrintDocument(paginator, "Printing");
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

        }
        private void MenuQuery(object sender, RoutedEventArgs e)
        {
            DrawRasi(0, 0, 0, 0, 640, 30);
        }
    } 
}
