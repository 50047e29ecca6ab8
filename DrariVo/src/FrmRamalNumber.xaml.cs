/*
 * A user control picks a text in two steps. A button in gd1 gives a number N, then a button in gd2
 * gives a number M. The entry at index (N-1)*5 + M-1 of the separator-split NumberRamal text is
 * then shown. Subnum carries the first choice between the two clicks. Enabling one grid at a time
 * enforces the order, and Back re-enables gd1 and resets the text. SetFont must run before any
 * handler, since it assigns rm.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrariVo
{
    public partial class FrmRamalNumber : UserControl
    {

        public byte LanguageCode;
        ResourceManager rm;
        FontFamily fd;
        int fs;
        Button btnClicked = new Button();
        /// <summary>
        /// Both start as detached placeholders, so Back before any choice clears nothing visible.
        /// </summary>
        Button btnClicked1 = new Button();
        /// <summary>
        /// -1 means no first choice; after one, it holds a multiple of five.
        /// </summary>
        int Subnum = -1;

        public FrmRamalNumber()
        {
            InitializeComponent();
            Background = SharedState.ScreenBackground;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // SetFont runs first so rm exists; then only the first grid accepts clicks.
            SetFont();            
            gd1.IsEnabled = true;
            gd2.IsEnabled = false;
        }

        private void btnMaha_Click(object sender, RoutedEventArgs e)
        {
            MyMessageBox mb = new MyMessageBox();
            mb.lang = LanguageCode;
            mb.SetTextBoxText(rm.GetString("infoNumber"));
            mb.ShowDialog();
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            Grid gr = (Grid)this.Parent;
            gr.Children.Clear();
        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            txtBlock.ScrollToHome();
            Button bt = (Button)sender;            
            bt.Foreground = Brushes.Red;
            // The caption must parse as an integer; for example "3" gives Subnum (3-1)*5 = 10.
            Subnum = (Convert.ToInt32(bt.Content.ToString()) - 1) * 5;
            lblBtn.Content = bt.Content;
            btnClicked = null;
            btnClicked = bt;
            gd1.IsEnabled = false;
            gd2.IsEnabled = true;
        }

        private void btn1_4_Click(object sender, RoutedEventArgs e)
        {
            txtBlock.ScrollToHome();
            Button bt = (Button)sender;
            bt.Foreground = Brushes.Red;
            btnClicked1 = null;
            btnClicked1 = bt;

            // In C#, -1 % 5 is -1, so without a first choice this goes to the message branch; for
            // example Subnum 10 with caption "2" gives index 11.
            if ((Subnum % 5) == 0)
            {
                Subnum = Subnum + Convert.ToInt32(bt.Content.ToString()) - 1;

                txtBlock.Text = rm.GetString("NumberRamal").Split(SharedState.ItemSeparator)[Subnum];
                // Reset so a second click without a new first choice reaches the message branch.
                Subnum = -1;
            }
            else
            {
                MessageBox.Show("Please Click on Set1 first.", "LeoQuery", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // The label builds up both captions, for example "3" and then "32".
            lblBtn.Content += bt.Content.ToString();
            
            // Both grids stay disabled until Back is pressed.
            gd1.IsEnabled = false;
            gd2.IsEnabled = false;
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            // ClearValue removes the red foreground set on the two chosen buttons.
            btnClicked.ClearValue(Control.ForegroundProperty);
            btnClicked1.ClearValue(Control.ForegroundProperty);
            gd1.IsEnabled = true;
            gd2.IsEnabled = false;
            lblBtn.Content = "";
            txtBlock.Text = rm.GetString("headNumber");
        }

        internal void SetFont()
        {

            try
            {

                // Codes 1 to 9 become Hindi with code 1, and any other code becomes English with
                // code 0.
                switch (LanguageCode)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        SharedState.LanguageName = "Hindi";
                        rm = Globals.GetResourceManager("Hindi");
                        fd = new FontFamily("LeoPalmHindi01K010");
                        fs = 18;
                        LanguageCode = 1;
                        break;
                    default:
                        SharedState.LanguageName = "English";
                        rm = Globals.GetResourceManager("English");
                        fd = new FontFamily("LeopalmEng01");
                        fs = 12;
                        LanguageCode = 0;
                        break;

                }

                // Must follow the switch, since the query reads the LanguageName just set.
                SharedState.FontScheme =  SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();

                SetFontProperty();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }

        }

        void SetFontProperty()
        {
            try
            {
                // Index 17 of the Modules list is this screen's title.
                lblModule.Content = rm.GetString("Modules").Split(SharedState.ItemSeparator)[17];
                btnBack.Content = rm.GetString("tarotAgain");
                txtBlock.Text = rm.GetString("headNumber");
                
                SetFontControlProperty();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }


        void SetFontControlProperty()
        {
            try
            {
                lblModule.FontFamily = fd;
                lblModule.FontSize = fs * 1.5;

                // OfType skips any non-Button children, so each Button in both grids gets the
                // font.
                Array.ForEach(gd1.Children.OfType<Button>().ToArray<Button>(), ControlForegroundColor);
                Array.ForEach(gd2.Children.OfType<Button>().ToArray<Button>(), ControlForegroundColor);
              
                btnBack.FontFamily = fd;
                btnBack.FontSize = fs;
                
                txtBlock.FontFamily = fd;
                txtBlock.FontSize = fs;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Sets only the font family and size, leaving the foreground as it is.
        /// </summary>
        void ControlForegroundColor(Button c)
        {
            Button x = c;
            x.FontFamily = fd;
            c.FontSize = fs;
        }

    }
}
