/*
 * A WPF panel shows Yugadi text from localized resources, with a grid of question buttons whose
 * captions come from a fixed glyph table. On load, setLanguage picks the Hindi or English resource
 * manager, font family and size. It then loads the font scheme and colours from SharedState and
 * calls localize, which calls changeFont to apply them. Clicking a question button highlights it,
 * restores the previously highlighted one, and shows the matching segment of the "Yugadi" resource
 * in rtbBrief.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data.SQLite;
using DallaRa;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Drawing.Printing;
using System.Resources;
using System.Diagnostics;
namespace DrariVo
{
    /// <summary>
    /// Interaction logic for frmyugadidev.xaml
    /// </summary>
    public partial class FrmYugadiDevi : UserControl
    {
        /// <summary>
        /// Any value from 1 to 9 selects Hindi and every other value selects English; setLanguage
        /// then normalises it to 1 or 0.
        /// </summary>
        public byte LanguageCode = 0;
        private ResourceManager rmanager;
        private FontFamily hindiFontFamily;
        private int engFontSize;
        /// <summary>
        /// Holds 36 captions, one per question button, matched by position in
        /// hindiButtons.Children.
        /// </summary>
        private static readonly string[] hindiBtnsUnicode = new string[]
        {
            "@", "@Á", "B", "C", "D", "E",
            "W", "X", "Y", "Z", "[", "\\",
            "V", "g", "h", "i", "j", "]",
            "U", "f", "p", "q", "k", "^",
            "T", "e", "o", "n", "m", "_",
            "F", "d", "c", "b", "a", "`"
        };
        public FrmYugadiDevi()
        {
            InitializeComponent();
            this.Background = SharedState.ScreenBackground;
        }
        private void hinButtonsEvent(object sender, RoutedEventArgs e)
        {

            // Assumes every child of hindiButtons is a Button and there are at most 36 of them, so
            // each child index finds a caption.
            foreach (Button btn in hindiButtons.Children)
            {
                btn.Content = hindiBtnsUnicode[hindiButtons.Children.IndexOf((UIElement)btn)];
                btn.FontFamily = new FontFamily("LeoPalmHindi01K010");
                btn.FontSize = 18;

            }

        }
        private void infoBtnClickEvent(object sender, RoutedEventArgs e)
        {

            // The message box gets the current language code, so it should be read after
            // setLanguage has normalised it.
            MyMessageBox frmMsgBox = new MyMessageBox();
            frmMsgBox.lang = LanguageCode;
            frmMsgBox.SetTextBoxText(rmanager.GetString("infoYugadi"));
            frmMsgBox.ShowDialog();
        }
        /// <summary>
        /// Clears every child of the parent Grid, so this only works when the control is hosted
        /// directly in a Grid.
        /// </summary>
        private void closeBtnClickEvent(object sender, RoutedEventArgs e)
        {
            ((Grid)this.Parent).Children.Clear();

        }
        /// <summary>
        /// Starts as a detached placeholder, so the first click and localize can reset its colours
        /// without a null check.
        /// </summary>
        private Button selectedBtn = new Button();
        private void btnQuestionClickEvent(object sender, RoutedEventArgs e)
        {
            rtbBrief.ScrollToHome();
            Button btn = (Button)sender;
            // Gives the previous button the clicked button's unhighlighted background before the
            // clicked one turns red.
            selectedBtn.Background = btn.Background;
            selectedBtn.Foreground = Brushes.Black;
            btn.Background = Brushes.Red;
            btn.Foreground = Brushes.White;
            // Tag (0–35) indexes the "Yugadi" resource split on SharedState.ItemSeparator, so that text needs at
            // least 36 segments.
            rtbBrief.Text =  (rmanager.GetString("Yugadi")).Split(SharedState.ItemSeparator)[Convert.ToInt32(btn.Tag.ToString())];
            selectedBtn = null;
            selectedBtn = btn;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Language setup runs first so rmanager and the fonts exist before any text is shown.
            setLanguage();
            hinButtonsEvent(sender, e);
        }
        internal void setLanguage()
        {
            try
            {
                // For example, code 5 falls into the Hindi case and is stored back as 1.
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
                        rmanager = Globals.GetResourceManager("Hindi");
                        hindiFontFamily = new FontFamily("LeoPalmHindi01K010");
                        engFontSize = 18;
                        LanguageCode = 1;
                        break;
                    default:
                        SharedState.LanguageName = "English";
                        rmanager = Globals.GetResourceManager("English");
                        hindiFontFamily = new FontFamily("LeopalmEng01");
                        engFontSize = 12;
                        LanguageCode = 0;
                        break;
                }
                // SharedState.LanguageName must be set first, since the font lookup filters on it.
                SharedState.FontScheme = Convert.ToString(SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1"));
                SharedState.LoadFonts();
                SharedState.LoadColours();
                localize();
            }
            catch (Exception ex)
            {
                // Frame 0 is this method, so the box shows the exception text followed by the
                // method name.
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);

            }
        }
        private void localize()
        {
            try
            {
                // Clearing the local Background value lets the button fall back to its style's
                // background after a language switch.
                selectedBtn.ClearValue(Button.BackgroundProperty);
                selectedBtn.Foreground = Brushes.Black;
                rtbBrief.Text = rmanager.GetString("headYugadi");
                // Segment 10 of the separator-split "Modules" resource is used as this panel's
                // heading.
                headLabel.Content = rmanager.GetString("Modules").Split(SharedState.ItemSeparator)[10];
                changeFont();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);

            }

        }
        private void changeFont()
        {
            try
            {
                headLabel.FontFamily = hindiFontFamily;
                // The heading is one and a half times the body size: 18 becomes 27 for Hindi and
                // 12 becomes 18 for English.
                headLabel.FontSize = engFontSize * 1.5;
                rtbBrief.FontFamily = hindiFontFamily;
                rtbBrief.FontSize = engFontSize;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);

            }
        }
    }
}
