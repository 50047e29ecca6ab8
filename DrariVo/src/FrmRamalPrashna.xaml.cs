/*
 * Shows a Ramal Prashna screen whose title, combo items, button captions and answer texts all come
 * from per-language resource strings split on SharedState.ItemSeparator. The Loaded event runs
 * FontLangChange, which picks the language, resource manager and font, then reloads the shared
 * fonts and colours. It then calls setFontValue to fill the combo box and the three button grids,
 * and resetFont to restyle the header controls. The combo box chooses which grid is visible.
 * Clicking a grid button highlights it, restores the previously highlighted one and shows that
 * button's entry from a per-grid resource string. LanguageCode must be set before the control
 * loads, because the Loaded handler reads it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;

namespace DrariVo
{
    public partial class FrmRamalPrashna : UserControl
    {
        /// <summary>
        /// Null until FontLangChange runs, so Help_Click and the button handlers work only after
        /// the control has loaded.
        /// </summary>
        private ResourceManager ResourceMgr;
        /// <summary>
        /// Starts as a new, unattached Button so the first click and the first load have a button
        /// to restore; afterwards it holds the last clicked grid button.
        /// </summary>
        private Button _previousSelectedButton = new Button();
        private FontFamily _fontFamily;
        private int _fontSize;
        /// <summary>
        /// Read on load: values 1 to 9 select Hindi and anything else English. FontLangChange then
        /// overwrites it with the matching EnumLanguage value, which is also passed to the help
        /// dialog.
        /// </summary>
        public byte LanguageCode = 0;
        
        public FrmRamalPrashna()
        {
            InitializeComponent();
            // The cast throws InvalidCastException if ScreenBackground holds any brush other than
            // a SolidColorBrush.
            this.Background = (SolidColorBrush)SharedState.ScreenBackground;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            FontLangChange();
        }

        private void Help_Click(object sender, RoutedEventArgs e)
        {
            MyMessageBox msgbox = new MyMessageBox();
            msgbox.lang = LanguageCode;
            // Uses the resource manager chosen in FontLangChange, so the help text is in the
            // current language.
            msgbox.SetTextBoxText(ResourceMgr.GetString("infoRamal"));
            msgbox.ShowDialog();
        }

        /// <summary>
        /// Clears every child of the parent Grid, not only this control; it assumes the control
        /// sits directly in a Grid.
        /// </summary>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            ((Grid)this.Parent).Children.Clear();
        }

        /// <summary>
        /// The shared SharedState.LanguageName must be set first because the font query below reads it.
        /// The screen is relabelled last.
        /// </summary>
        internal void FontLangChange()
        {
            try
            {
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
                            ResourceMgr = Globals.GetResourceManager("Hindi");
                            _fontFamily = new FontFamily("LeoPalmHindi01K010");
                            // Hindi uses 18 against 12 for English; resetFont scales the title
                            // from this value.
                            _fontSize = 18;
                            LanguageCode = (byte)EnumLanguage.Hindi;
                    break;

                    default:
                        SharedState.LanguageName = "English";
                        ResourceMgr = Globals.GetResourceManager("English");
                        _fontFamily = new FontFamily("LeopalmEng01");
                        _fontSize = 12;
                        LanguageCode = (byte)EnumLanguage.English;
                    break;
                }
                
                // Looks up the scheme name in fontmaster for the current language, taking only
                // rows whose schselect is 1 or more.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();

                setFontValue();
            }
            catch(Exception excp)
            {
                // Frame 0 is FontLangChange itself, so the message names the method where the
                // failure was caught.
                MessageBox.Show(excp.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }



        private void setFontValue()
        {
            try
            {
                // Removes the red highlight from the last selected button, so a language change
                // starts with no selection shown.
                _previousSelectedButton.ClearValue(Button.BackgroundProperty);
                _previousSelectedButton.Foreground = Brushes.Black;

                textboxValue.Text = ResourceMgr.GetString("headRamal");
                // Entry 4 of the Modules list is this screen's title.
                lblFrmName.Content = ResourceMgr.GetString("Modules").Split(new Char[] { SharedState.ItemSeparator })[4];

                //cmbMenu
                String[] cmbRamalDetail;
                // RamadiSelect is one list. Entries 0-3 are the combo items, 4-19 the 16 captions
                // of RamadiGr1, 20-31 the 12 of RamadiGr2, and 32-47 the 16 of RamadiGr3. It
                // therefore needs at least 48 entries, or an index throws and the catch reports
                // it.
                cmbRamalDetail = ResourceMgr.GetString("RamadiSelect").Split(new Char[] { SharedState.ItemSeparator });

                cmbRamalMenu.Items.Clear();

                for (int i = 0; i <= 3; i++)
                {
                    cmbRamalMenu.Items.Add(cmbRamalDetail[i]);
                }
                // After Items.Clear the selection is -1, so setting 0 raises SelectionChanged,
                // which shows RamadiGr1 disabled.
                cmbRamalMenu.SelectedIndex = 0;



                for (int k = 4; k <= 19; k++)
                {
                    // Subtracting 4 maps caption k onto the grid's children in order: k=4 fills
                    // child 0 and k=19 fills child 15. Every child must be a Button.
                    Button btn = (Button)RamadiGr1.Children[k - 4];
                    btn.FontFamily = _fontFamily;
                    btn.FontSize = _fontSize;
                    btn.Content = cmbRamalDetail[k];
                }

                //RamadiGr2
                for (int k = 20; k <= 31; k++)
                {
                    Button btn = (Button)RamadiGr2.Children[k - 20];
                    btn.FontFamily = _fontFamily;
                    btn.FontSize = _fontSize;
                    btn.Content = cmbRamalDetail[k];
                }

                //RamadiGr3
                for (int k = 32; k <= 47; k++)
                {
                    Button btn = (Button)RamadiGr3.Children[k - 32];
                    btn.FontFamily = _fontFamily;
                    btn.FontSize = _fontSize;
                    btn.Content = cmbRamalDetail[k];
                }

                resetFont();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        void resetFont()
        {
            try
            {
                lblFrmName.FontFamily = _fontFamily;
                lblFrmName.FontSize = _fontSize * 1.5;
                cmbRamalMenu.FontFamily = _fontFamily;
                cmbRamalMenu.FontSize = _fontSize;
                textboxValue.FontFamily = _fontFamily;
                textboxValue.FontSize = _fontSize;
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        

        private void cmbRamalMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Item 0 shows the first grid but disabled, and items 1-3 each show and enable one
            // grid. Any other index, such as -1 while the items are cleared, leaves the grids
            // unchanged.
            switch (cmbRamalMenu.SelectedIndex)
            {
                case 0:
                    RamadiGr1.Visibility = Visibility.Visible;
                    RamadiGr1.IsEnabled = false;
                    RamadiGr2.Visibility = Visibility.Hidden;
                    RamadiGr3.Visibility = Visibility.Hidden;
                    break;
                case 1:
                    RamadiGr1.Visibility = Visibility.Visible;
                    RamadiGr1.IsEnabled = true;
                    RamadiGr2.Visibility = Visibility.Hidden;
                    RamadiGr3.Visibility = Visibility.Hidden;

                    break;
                case 2:
                    RamadiGr1.Visibility = Visibility.Hidden;
                    RamadiGr2.Visibility = Visibility.Visible;
                    RamadiGr2.IsEnabled = true;
                    RamadiGr3.Visibility = Visibility.Hidden;
                    break;
                case 3:
                    RamadiGr1.Visibility = Visibility.Hidden;
                    RamadiGr2.Visibility = Visibility.Hidden;
                    RamadiGr3.Visibility = Visibility.Visible;
                    RamadiGr3.IsEnabled = true;
                    break;
            }
        }

        // Ramadi G-1

        private void RamadiGrMenu1_Click(object sender, RoutedEventArgs e)
        {
            textboxValue.ScrollToHome();
            Button btn = (Button)sender;
            // Gives the previous button the clicked button's still-unhighlighted background,
            // undoing its red highlight before the clicked button is marked.
            _previousSelectedButton.Background = btn.Background;
            _previousSelectedButton.Foreground = Brushes.Black;
            btn.Background = Brushes.Red;
            btn.Foreground = Brushes.White;
            // The button's Name, with its first six characters removed, must parse as an integer;
            // subtracting 1 makes a suffix of 1 read entry 0 of Ramadi1.
            textboxValue.Text = ResourceMgr.GetString("Ramadi1").Split(new Char[] { SharedState.ItemSeparator })[Convert.ToInt32(btn.Name.Remove(0, 6)) - 1];
            _previousSelectedButton = null; 
            // Remembered so that the next click or language change can undo this highlight.
            _previousSelectedButton = btn;
        }

        private void RamadiGrMenu2_Click(object sender, RoutedEventArgs e)
        {
            textboxValue.ScrollToHome();
            Button btn = (Button)sender;
            _previousSelectedButton.Background = btn.Background;
            _previousSelectedButton.Foreground = Brushes.Black;
            btn.Background = Brushes.Red;
            btn.Foreground = Brushes.White;
            // Group 2 suffixes are offset by 17, so a suffix of 17 reads entry 0 of Ramadi2.
            textboxValue.Text = ResourceMgr.GetString("Ramadi2").Split(new Char[] { SharedState.ItemSeparator })[Convert.ToInt32(btn.Name.Remove(0, 6)) - 17];
            _previousSelectedButton = null;
            _previousSelectedButton = btn;
        }

        private void RamadiGrMenu3_Click(object sender, RoutedEventArgs e)
        {
            textboxValue.ScrollToHome();
            Button btn = (Button)sender;
            _previousSelectedButton.Background = btn.Background;
            _previousSelectedButton.Foreground = Brushes.Black;
            btn.Background = Brushes.Red;
            btn.Foreground = Brushes.White;
            // An offset of 29 makes a suffix of 29 read entry 0 of Ramadi3.
            textboxValue.Text = ResourceMgr.GetString("Ramadi3").Split(new Char[] { SharedState.ItemSeparator })[Convert.ToInt32(btn.Name.Remove(0, 6)) - 29];
            _previousSelectedButton = null;
            _previousSelectedButton = btn;
        }

        
    }
}
