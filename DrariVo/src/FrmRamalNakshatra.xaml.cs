/*
 * A user control shows a grid of buttons, each of which puts one entry of a separator-split
 * resource text into a text block. When the control loads, SetFont picks the language, resource
 * manager, font and size, and refreshes the shared font scheme and colours. It then calls
 * SetClickState, which fills the label, the default text and the button captions and applies the
 * font. A click marks the chosen button red and restores the button chosen before it. Every
 * handler that reads strings needs SetFont to have run first.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrariVo
{
    public partial class FrmRamalNakshatra : UserControl
    {

        /// <summary>
        /// Set by the caller before loading; SetFont rewrites it to 0 or 1, and that value is
        /// passed on to the info box.
        /// </summary>
        public byte LanguageCode;
        /// <summary>
        /// Stays null until SetFont assigns it, so the click handlers work only after Loaded has
        /// fired.
        /// </summary>
        ResourceManager rm;
        FontFamily fd;
        int fs;
        /// <summary>
        /// Starts as a detached placeholder so the first click and SetClickState have a button to
        /// reset.
        /// </summary>
        Button btnClicked = new Button();

        public FrmRamalNakshatra()
        {
            InitializeComponent();
            Background = SharedState.ScreenBackground;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SetFont();
        }

        private void btnMaha_Click(object sender, RoutedEventArgs e)
        {
            MyMessageBox mb = new MyMessageBox();
            mb.lang = LanguageCode;
            mb.SetTextBoxText(rm.GetString("infoNak"));
            mb.ShowDialog();
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
           // Assumes the parent is a Grid; clearing its children removes this control along with
           // any siblings.
           Grid gr = (Grid)this.Parent;
           gr.Children.Clear();
        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            txtBlock.ScrollToHome();
            Button bt = (Button)sender;
            // The previous button copies bt's background before bt is painted red, so it takes on
            // the unhighlighted look.
            btnClicked.Background = bt.Background;
            btnClicked.Foreground = Brushes.Black;
            bt.Background = Brushes.Red;
            bt.Foreground = Brushes.White;
            // Tags 0 to 27 index the SharedState.ItemSeparator-split "Nakshatra" text, so that text needs at least 28
            // entries.
            txtBlock.Text = rm.GetString("Nakshatra").Split(SharedState.ItemSeparator)[Convert.ToInt32(bt.Tag.ToString())];
            // Remember bt so the next click can restore it.
            btnClicked = null;
            btnClicked = bt;
        }

        internal void SetFont()
        {

            try
            {

                // Codes 1 to 9 become Hindi with code 1, for example 5 becomes 1; any other code,
                // such as 0 or 12, becomes English with code 0.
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

                // Must follow the switch, since the query reads the SharedState.LanguageName just set.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();

                SetClickState();
            }
            catch (Exception ex)
            {
                // The message names the method where the error was caught, here SetFont.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }

        }

        void SetClickState()
        {
            try
            {
                // ClearValue drops the red highlight back to the style or default background
                // rather than copying a brush.
                btnClicked.ClearValue(Control.BackgroundProperty);
                btnClicked.Foreground = Brushes.Black;
                lblModule.Content = rm.GetString("Modules").Split(SharedState.ItemSeparator)[13];
                txtBlock.Text = rm.GetString("resultNak");
                string[] @str = rm.GetString("btnNak").Split(SharedState.ItemSeparator);
                // Button i gets caption i, so btnNak needs at least as many entries as gridClick
                // has children, and each child must be a Button. Otherwise the cast or index
                // throws, the catch shows a message, and SetFontProperty is skipped.
                for (int i = 0; i < gridClick.Children.Count; i++)
                {
                    Button crtbtn = (Button)gridClick.Children[i];
                    crtbtn.FontFamily = fd;
                    crtbtn.FontSize = fs;
                    crtbtn.Content = @str[i];
                }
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
                txtBlock.FontFamily = fd;
                txtBlock.FontSize = fs;
                lblModule.FontFamily = fd;
                // The label is 1.5 times the body size: 18 gives 27 and 12 gives 18.
                lblModule.FontSize = fs * 1.5;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
    }
}
