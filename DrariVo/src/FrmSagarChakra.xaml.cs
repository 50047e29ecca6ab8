/*
 * Gives a fixed set of buttons in grd1 symbol labels and shows a text from the "Sagar" resource
 * list for whichever button is clicked. The clicked button is highlighted in red and the previous
 * one is restored. Window_Loaded runs LoadLanguage first, which picks the resource manager and
 * fonts, updates the shared language, font and colour state, and sets the captions. It then labels
 * the buttons. lastClickedCell is shared by the click handler and ShowCaptions, so a language
 * change also clears the current highlight.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Resources;
using System.Windows.Controls.Primitives;
using CityDB;
using System.Windows.Media;
namespace DrariVo
{
    /// <summary>
    /// Interaction logic for FrmSagarChakra.xaml
    /// </summary>
    public partial class FrmSagarChakra : UserControl
    {
        #region Variable Declaration
        /// <summary>
        /// lastClickedCell starts as a detached Button so the first click has something to restore. After
        /// that it holds the last highlighted symbol.
        /// </summary>
        public byte LanguageCode; ResourceManager rm; FontFamily lblfont; int fontSize; Button lastClickedCell = new Button();
        #endregion
        public FrmSagarChakra()
        {
            InitializeComponent();
            this.Background = SharedState.ScreenBackground;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // LoadLanguage must run first, because it sets rm, which btnsubclick reads.
            LoadLanguage();
            // Symbols are assigned to grd1's children by position, so the Nth child gets the Nth
            // string. The grid must hold only Buttons and no more children than this array has
            // entries.
            string[] str = new string[]{"~","@","A","B","C","D","E","F","FÆ","k","kÆ","H","I","K","L","@N",
                 "@O","P","Q","R","S","T","U","V","W","X","Y","Z","[","\\","]","^","_","`",
                 "a","b","c","d","e","f","g","h","i","j","k","m","n","o","p","q","r","s","t"};
            for (int i = 0; i < grd1.Children.Count; i++)
            {
                Button btn = (Button)grd1.Children[i];
                btn.Content = str[i];
                // Button symbols always use the Hindi font, whatever language is selected.
                btn.FontFamily = new FontFamily("LeoPalmHindi01K010");
                btn.FontSize = 18;
            }
        }

        /// <summary>
        /// Clearing the parent Grid removes this control along with any siblings; the cast throws
        /// if the parent is not a Grid.
        /// </summary>
        private void btnQuit1_Click(object sender, RoutedEventArgs e)
        {
            ((Grid)this.Parent).Children.Clear();
        }

        private void btnsubclick(object sender, RoutedEventArgs e)
        {
            txt.ScrollToHome();
            Button btn = (Button)sender;
            // The clicked button's background is copied before it turns red, so the previous
            // button gets the normal background back.
            lastClickedCell.Background = btn.Background;
            lastClickedCell.Foreground = Brushes.Black;
            btn.Background = Brushes.Red;
            btn.Foreground = Brushes.White;
            // The button's Tag must parse as an integer and index an existing item of the Sagar
            // list in the current language, or this throws.
            txt.Text = rm.GetString("Sagar").Split(SharedState.ItemSeparator)[Convert.ToInt32(btn.Tag.ToString())];
            lastClickedCell = null;
            lastClickedCell = btn;
        }

        internal void LoadLanguage()
        {
            try
            {
                // Codes 1 to 9 are all treated as Hindi and collapse to 1. Anything else selects
                // English and is stored as 0.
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
                        SharedState.LanguageName = "Hindi"; rm = Globals.GetResourceManager(SharedState.LanguageName);
                        lblfont = new FontFamily("LeoPalmHindi01K010");
                        fontSize = 18;
                        LanguageCode = 1;
                        break;
                    default:
                        SharedState.LanguageName = "English";
                        rm = Globals.GetResourceManager(SharedState.LanguageName);//english 
                        lblfont = new FontFamily("LeopalmEng01");
                        fontSize = 12;
                        LanguageCode = 0;
                        break;
                }

                // Apostrophes in the language name are doubled so it can sit inside the quoted SQL
                // literal.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName.Replace("'", "''") + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();
                ShowCaptions();
            }
            catch (Exception e)
            {
                // Errors are shown rather than rethrown, with the current method's name taken from
                // a parameterless StackFrame.
                System.Windows.MessageBox.Show(e.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        private void ShowCaptions()
        {
            try
            {
                // ClearValue removes the local red background so the button returns to its default
                // look.
                lastClickedCell.ClearValue(Button.BackgroundProperty);
                lastClickedCell.Foreground = Brushes.Black;
                txt.Text = rm.GetString("headSagar");
                // Item 11 of the Modules list is this screen's title.
                lbl.Content = rm.GetString("Modules").Split(SharedState.ItemSeparator)[11];
                fontapply();
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        private void fontapply()
        {
            try
            {
                lbl.FontFamily = lblfont;
                // The title is drawn half again as large as the body text: 27 for Hindi and 18 for
                // English.
                lbl.FontSize = fontSize*1.5;
                txt.FontFamily = lblfont;
                txt.FontSize = fontSize;
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void btnShow_Click_1(object sender, RoutedEventArgs e)
        {
            MyMessageBox ff = new MyMessageBox();
            // The dialog receives the normalized code, 0 or 1, and the info text in the current
            // language.
            ff.lang = LanguageCode;
            ff.SetTextBoxText(rm.GetString("infoSagar"));
            ff.ShowDialog();
        }
    }
}
