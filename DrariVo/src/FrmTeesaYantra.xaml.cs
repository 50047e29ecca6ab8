/*
 * Shows a panel where a question is chosen from a combo box and a numbered button is clicked to
 * show one answer from a separator-split resource string. On load, LanguageCode selects Hindi or
 * English resources and fonts, and the shared font scheme is read for that language. Then the
 * title, question list and fonts are filled in. Each click maps the button number and the chosen
 * question to one of 30 answers for that button, and moves a red highlight from the last clicked
 * button to the new one.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for FrmTeesaYantra.xaml
    /// </summary>
    public partial class FrmTeesaYantra : UserControl
    {
        /// <summary>
        /// Any value from 1 to 9 selects Hindi and is reset to 1 by LoadTeesaYantra; every other
        /// value selects English and becomes 0.
        /// </summary>
        public byte LanguageCode = 0;
        System.Resources.ResourceManager rm_1;
        FontFamily FTF;
        int fSize1;
        /// <summary>
        /// Holds the last highlighted button; it starts as a button that is not in the view, so the
        /// colour restore on the first click changes nothing shown.
        /// </summary>
        Button btnAutoClone = new Button();
        public FrmTeesaYantra()
        {
            InitializeComponent();
            Background = SharedState.ScreenBackground;
        }

        void btnTeesaMoreInfo_Click(object sender, RoutedEventArgs e)
        {
            MyMessageBox frmInfo = new MyMessageBox();
            frmInfo.lang = LanguageCode;
            frmInfo.SetTextBoxText(rm_1.GetString("infoRamal"));
            frmInfo.ShowDialog();
        }

        /// <summary>
        /// Empties the parent Grid, which removes this panel and anything else that Grid holds; the
        /// parent must be a Grid.
        /// </summary>
        void btnClosePanel_Click(object sender, RoutedEventArgs e)
        {
            (Parent as Grid).Children.Clear();
            return;
        }

        void _1Click(object sender, RoutedEventArgs e)
        {
            // Scrolls back to the top so a new answer is read from its start.
            txtRamalText.ScrollToHome();
            Button btn = (Button)sender;
            string number = btn.Content.ToString();
            if (number != "0")
            {
                // The question index is shifted by the button number and wrapped into 0–29: button
                // 3 with question 28 gives item 31, offset 0, index (3−1)×30+0 = 60; button 1 with
                // no selection (index −1) gives item 0, which wraps to offset 29.
                int item = Convert.ToInt32(btn.Content.ToString()) + cmbTeesaSelection.SelectedIndex;
                int offset = (item > 30) ? item - 30 : item;
                offset = (offset == 0) ? 29 : offset - 1;
                int index = (Convert.ToInt32(btn.Content.ToString()) - 1) * 30 + offset;

                // The previous button takes the clicked button's background before that one turns
                // red, so all buttons are expected to share one normal colour.
                btnAutoClone.Background = btn.Background;
                btnAutoClone.Foreground = Brushes.Black;

                btn.Background = Brushes.Red;
                btn.Foreground = Brushes.White;

                txtRamalText.Text = rm_1.GetString("TeesaAnswer").Split(SharedState.ItemSeparator)[index];
                btnAutoClone = null;
                btnAutoClone = btn;
            }
        }

        void frmTeesaYantra_Loaded(object sender, RoutedEventArgs e)
        {
            LoadTeesaYantra();
        }

        internal void LoadTeesaYantra()
        {
            try
            {
                byte IX = LanguageCode;
                switch (IX)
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
                        rm_1 = Globals.GetResourceManager(SharedState.LanguageName);
                        FTF = new FontFamily("LeoPalmHindi01K010");
                        fSize1 = 18;
                        LanguageCode = 1;
                        break;
                    default:
                        SharedState.LanguageName = "English";
                        rm_1 = Globals.GetResourceManager(SharedState.LanguageName);
                        FTF = new FontFamily("LeopalmEng01");
                        fSize1 = 12;
                        LanguageCode = 0;
                        break;
                }
                // This query reads SharedState.LanguageName, so it must run after the switch has set the language.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();
                TeesaYantra();
            }
            catch (Exception ex)
            {
                // Appends the name of the method that caught the error to the message.
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        private void TeesaYantra()
        {
            try
            {
                //---------For Autoinitialization---
                btnAutoClone.ClearValue(BackgroundProperty);
                btnAutoClone.Foreground = Brushes.Black;
                txtRamalText.Text = rm_1.GetString("headRamal");
                // Entry 18 of the module list is this panel's title.
                lblTeesaModule.Content = rm_1.GetString("Modules").Split(SharedState.ItemSeparator)[18];
                // Clearing ItemsSource first makes the combo box rebuild its list from the current
                // language's questions.
                cmbTeesaSelection.ItemsSource = null;
                cmbTeesaSelection.ItemsSource = rm_1.GetString("TeesaQuestion").Split(SharedState.ItemSeparator);
                // Selecting the first question gives the button arithmetic in _1Click a defined
                // starting index.
                cmbTeesaSelection.SelectedIndex = 0;
                changeFont();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        private void changeFont()
        {
            try
            {
                lblTeesaModule.FontFamily = FTF;
                // The title is half again as large, which is 27 for Hindi and 18 for English.
                lblTeesaModule.FontSize = fSize1 * 1.5;
                cmbTeesaSelection.FontFamily = FTF;
                cmbTeesaSelection.FontSize = fSize1;
                txtRamalText.FontFamily = FTF;
                txtRamalText.FontSize = fSize1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
    }
}
