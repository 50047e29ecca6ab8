/*
 * Shows a Ramal Shakunavli screen whose title, answer texts and button captions come from
 * per-language resource strings split on SharedState.ItemSeparator. On load, FontLangChange
 * selects the language, resources and font, then reloads the shared fonts and colours. It then
 * calls setFontValue, which captions every button in RamadiGr and finally calls resetFont.
 * Clicking a button highlights it, restores the previous one and shows the entry that its Tag
 * points to.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;

namespace DrariVo
{
    public partial class FrmRamalShakunavli : UserControl
    {
        /// <summary>
        /// Set only in FontLangChange, so the help and button handlers need the control to have
        /// loaded first.
        /// </summary>
        private ResourceManager ResourceMgr;
        /// <summary>
        /// Starts as a new, unattached Button so the first click has a button to restore.
        /// </summary>
        private Button _previousSelectedButton = new Button();

        private FontFamily _fontFamily;
        private int _fontSize;

        /// <summary>
        /// Values 1 to 9 choose Hindi and anything else English; FontLangChange replaces it with
        /// the EnumLanguage value.
        /// </summary>
        public byte LanguageCode = 0;
        
        public FrmRamalShakunavli()
        {
            InitializeComponent();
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
            msgbox.SetTextBoxText(ResourceMgr.GetString("infoRamal"));
            msgbox.ShowDialog();
        }

        /// <summary>
        /// Empties the whole parent Grid, which must be this control's direct parent.
        /// </summary>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            ((Grid)this.Parent).Children.Clear();
        }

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
                
                // The scheme name is read for the language just set, from rows whose schselect is
                // 1 or more.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();

                setFontValue();
            }
            catch(Exception excp)
            {
                MessageBox.Show(excp.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }


        private void setFontValue()
        {
            try
            {
                _previousSelectedButton.ClearValue(Button.BackgroundProperty);
                _previousSelectedButton.Foreground = Brushes.Black;

                // Entry 15 of Modules is this screen's title.
                lblFrmName.Content = ResourceMgr.GetString("Modules").Split(new Char[] { SharedState.ItemSeparator })[15];

                textboxValue.Text = ResourceMgr.GetString("headRamal");
                
                String[] cmbRamalDetail;
                cmbRamalDetail = ResourceMgr.GetString("btnRamal").Split(new Char[] { SharedState.ItemSeparator });

                // Caption i goes to child i, so btnRamal needs at least as many entries as
                // RamadiGr has children, and every child must be a Button.
                for (int i = 0; i < RamadiGr.Children.Count; i++)
                {
                    Button btn = (Button)RamadiGr.Children[i];
                    btn.FontFamily = _fontFamily;
                    btn.FontSize = _fontSize;
                    btn.Content = cmbRamalDetail[i];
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
                // English 12 gives a title of 18, and Hindi 18 gives 27.
                lblFrmName.FontSize = _fontSize * 1.5;

                textboxValue.FontFamily = _fontFamily;
                textboxValue.FontSize = _fontSize;

            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        private void RamadiGrMenu_Click(object sender, RoutedEventArgs e)
        {
            textboxValue.ScrollToHome();
            Button btn = (Button)sender;
            // Gives the previous button the clicked button's unhighlighted background, undoing its
            // red highlight.
            _previousSelectedButton.Background = btn.Background;
            _previousSelectedButton.Foreground = Brushes.Black;
            btn.Background = Brushes.Red;
            btn.Foreground = Brushes.White;
            // Tag must hold an integer that is used directly as a zero-based index, so a Tag of 3
            // shows the fourth RamalShakunavali entry.
            textboxValue.Text = ResourceMgr.GetString("RamalShakunavali").Split(new Char[] { SharedState.ItemSeparator })[Convert.ToInt32(btn.Tag.ToString())];
            _previousSelectedButton = null;
            _previousSelectedButton = btn;
        }
    }
}
