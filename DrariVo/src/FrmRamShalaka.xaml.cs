/*
 * Shows a 15 by 15 grid of buttons labelled from the Hindi "RamMatrix" resource. Clicking a cell
 * highlights it and shows one of nine "RamShalaka" texts chosen by the cell's position. btns_Click
 * drives setup in a fixed order. LoadLanguage picks the resource manager and fonts, updates the
 * shared language, font and colour state, and refreshes the captions. The matrix is then filled
 * and BuildMatrix creates the buttons. lastClickedCell is shared between the click handler and
 * ShowCaptions, so a language change also clears the current highlight.
 */
using System;
using System.Linq;
using System.Text;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Diagnostics;
using System.Windows.Media;
using CityDB;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for FrmRamShalaka.xaml
    /// </summary>
    public partial class FrmRamShalaka : UserControl
    {
        #region Variable Declaration

        /// <summary>
        /// lastClickedCell starts as a detached Button so the first click has something to restore. After
        /// that it holds the last highlighted cell.
        /// </summary>
        public byte LanguageCode; ResourceManager rm; FontFamily lblfont; int fontSize; Button lastClickedCell = new Button();
        string[,] rammatrix = new string[15, 15];
        #endregion

        public FrmRamShalaka()
        {
            InitializeComponent();
            this.Background = SharedState.ScreenBackground;
        }

        void btns_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // LoadLanguage must run first, because it sets rm, which ShowCaptions and MatrixCell_Click read.
            LoadLanguage();
            // The labels always come from the Hindi resources, whatever LanguageCode is. The
            // string must split into at least 225 items or the loop below throws.
            string[] a = Globals.GetResourceManager("Hindi").GetString("RamMatrix").Split(SharedState.ItemSeparator);
            for (int i = 0; i < 15; i++)
            {
                for (int j = 0; j < 15; j++)
                {
                    // Row-major fill: row 2, column 3 takes item 2*15+3 = 33.
                    rammatrix[i, j] = a[i * 15 + j];
                }
            }
            // BuildMatrix adds to grd without clearing it.
            BuildMatrix();
        }

        internal void LoadLanguage()
        {
            try
            {
                // Codes 1 to 9 are all treated as Hindi and collapse to 1. Any other value,
                // including 0, selects English and is stored as 0, so later readers of
                // LanguageCode only see 0 or 1.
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
                // Errors are shown rather than rethrown; the parameterless StackFrame names the
                // current method, LoadLanguage, so the message says where it failed.
                System.Windows.MessageBox.Show(e.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        private void ShowCaptions()
        {
            try
            {
                // ClearValue drops the local red background so the button falls back to its
                // default look, instead of being given a fixed colour.
                lastClickedCell.ClearValue(Button.BackgroundProperty);
                lastClickedCell.Foreground = Brushes.Black;
                txt.Text = rm.GetString("headRamal");
                // Item 0 of the Modules list is this screen's title.
                lbl.Content = rm.GetString("Modules").Split(SharedState.ItemSeparator)[0];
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
                txt.FontFamily = lblfont;
                txt.FontSize = fontSize;
                lbl.FontFamily = lblfont;
                // The title is drawn half again as large as the body text: 27 for Hindi (18) and
                // 18 for English (12).
                lbl.FontSize = fontSize*1.5;
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void BuildMatrix()
        {
            StackPanel a = new StackPanel();
            a.Orientation = System.Windows.Controls.Orientation.Vertical;
            int i, j; StackPanel b;
            for (i = 0; i < 15; i++)
            {
                b = new StackPanel();
                b.Orientation = System.Windows.Controls.Orientation.Horizontal;
                for (j = 0; j < 15; j++)
                {
                    // Tag stores "row x column", and MatrixCell_Click splits it back. The cells always use
                    // the Hindi font.
                    Button btn1 = new Button()
                    {
                        Content = rammatrix[i, j],
                        FontFamily = new FontFamily("LeoPalmHindi01K010"),
                        BorderThickness = new System.Windows.Thickness(1),
                        BorderBrush = Brushes.Black,
                        Width = 30,
                        Tag = i.ToString() + "x" + j.ToString(),
                        FontSize = 15,
                        FontWeight = FontWeights.Bold,
                    };
                    btn1.Click += new RoutedEventHandler(MatrixCell_Click);
                    b.Children.Add(btn1);
                }
                a.Children.Add(b);
            }
            grd.Children.Add(a);
        }
        private void MatrixCell_Click(object sender, RoutedEventArgs e)
        {
            txt.ScrollToHome();
            Button btn = (Button)sender;
            // Copying the clicked button's background before it turns red gives the previous cell
            // the normal unhighlighted background back.
            lastClickedCell.Background = btn.Background;
            lastClickedCell.Foreground = Brushes.Black;
            btn.Background = Brushes.Red;
            btn.Foreground = Brushes.White;
            string[] str = btn.Tag.ToString().Split('x');
            // The Tag "row x column" is turned back into a flat index and reduced modulo 9. For
            // example, "2x3" gives 2*15+3 = 33, and 33 % 9 = 6, so the seventh text is shown. The
            // RamShalaka resource therefore needs at least nine items, and it is read in the
            // selected language.
            txt.Text = rm.GetString("RamShalaka").Split(SharedState.ItemSeparator)[(Convert.ToInt32(str[0]) * 15 + Convert.ToInt32(str[1])) % 9];
            lastClickedCell = null;
            lastClickedCell = btn;
        }

        private void btninfo_Click(object sender, RoutedEventArgs e)
        {
            MyMessageBox ff = new MyMessageBox();
            // The dialog gets the normalized code, 0 or 1, set by LoadLanguage.
            ff.lang = LanguageCode;
            ff.SetTextBoxText(rm.GetString("infoRamal"));
            ff.ShowDialog();
        }

        /// <summary>
        /// Clearing the parent Grid removes this control along with any siblings; the cast throws
        /// if the parent is not a Grid.
        /// </summary>
        private void btnQuit1_Click(object sender, RoutedEventArgs e)
        {
            ((Grid)this.Parent).Children.Clear();
        }
    }
}
