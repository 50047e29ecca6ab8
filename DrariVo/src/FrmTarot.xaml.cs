/*
 * Runs a three-card tarot draw in which the cards must be turned in order. Each card gets a random
 * number from 1 to 78 not already drawn. That number picks the card image from the Tarot folder
 * under SharedState.MainPath, the title from the Tarot list, and the answer from the Tarot1,
 * Tarot2 or Tarot3 list. The card flags and the cards array hold the draw state, while the ans and
 * title fields keep each card's text so a later click can show it again. On load the image folder
 * is set, then ApplyResource applies language and fonts, loads captions and resets the draw.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Path = System.IO.Path;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for FrmTarot.xaml
    /// </summary>
    public partial class FrmTarot : UserControl
    {
        string backImage = string.Empty;
        FontFamily LanguageFontName = new FontFamily("LeopalmEng01");
        int LanguageFontSize = 20;
        string ans1, ans2, ans3, title1, title2, title3;
        /// <summary>
        /// Numbers of the three drawn cards, or -1 before drawing; the array is created only by
        /// Initialize_Control, so it must run before any card is clicked.
        /// </summary>
        int[] cards;
        /// <summary>
        /// Set as each card is drawn; card 2 needs card 1, and card 3 needs cards 1 and 2.
        /// </summary>
        bool card1, card2, card3;

        public FrmTarot()
        {
            InitializeComponent();
            this.Background = SharedState.ScreenBackground;
        }

        public byte LanguageCode;
        System.Resources.ResourceManager GetResource;

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // backImage has to be set before ApplyResource, whose last step loads the card backs
            // from this folder.
            backImage = Path.Combine(SharedState.MainPath, "Database\\Images\\Tarot");
            ApplyResource();
        }

        private void btnInfo_Click(object sender, RoutedEventArgs e)
        {
            MyMessageBox InformationMessage = new MyMessageBox();
            InformationMessage.lang = LanguageCode;
            InformationMessage.SetTextBoxText(GetResource.GetString("infoTarot"));
            InformationMessage.ShowDialog();
        }

        private void Card1_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The press is forwarded to the click logic; if a Click also reaches that logic for
            // the same press, card1 is already set and the answer is only shown again, so one
            // press draws once.
            Card1_Click(sender, e);
        }

        private void Card1_Click(object sender, RoutedEventArgs e)
        {
            // Card 1 draws only while cards 2 and 3 are undrawn; once they are, its click just
            // shows ans1 again.
            if (!card2 && !card3)
            {
                if (card1)
                {
                    txtAns.Text = ans1;
                    return;
                }

                // Swapping in card2.jpg and enabling the second title marks card 2 as the next one
                // to turn.
                img2.Source = new BitmapImage(new Uri(Path.Combine(backImage, "card2.jpg")));
                btnTitle2.IsEnabled = card1 = true;
                // Next(1, 79) yields 1 to 78; for example 23 loads 23.jpg and item 22 of the Tarot
                // and Tarot1 lists.
                cards[0] = new System.Random().Next(1, 79);

                // If building the .jpg image throws, the .png with the same number is used
                // instead.
                try
                {
                    img1.Source = new BitmapImage(new Uri(Path.Combine(backImage, cards[0] + ".jpg")));
                }
                catch (Exception)
                {
                    img1.Source = new BitmapImage(new Uri(Path.Combine(backImage, cards[0] + ".png")));
                }

                btnTitle1.Content = title1 = GetResource.GetString("Tarot").Split(SharedState.ItemSeparator)[cards[0] - 1];
                txtAns.Text = ans1 = GetResource.GetString("Tarot1").Split(SharedState.ItemSeparator)[cards[0] - 1];
            }
            else txtAns.Text = ans1;
        }

        private void Card2_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Card2_Click(sender, e);
        }

        private void Card2_Click(object sender, RoutedEventArgs e)
        {
            // Card 2 draws only after card 1 and before card 3; otherwise its click shows ans2,
            // which stays empty until card 2 is drawn.
            if (card1 && !card3)
            {
                if (card2)
                {
                    txtAns.Text = ans2;
                    return;
                }

                img3.Source = new BitmapImage(new Uri(Path.Combine(backImage, "card3.jpg")));
                btnTitle3.IsEnabled = card2 = true;

                // A fresh number is drawn until it differs from card 1's.
                do
                {
                    cards[1] = new System.Random().Next(1, 79);
                } while (cards[1] == cards[0]);

                try
                {
                    img2.Source = new BitmapImage(new Uri(Path.Combine(backImage, cards[1] + ".jpg")));
                }
                catch (Exception)
                {
                    img2.Source = new BitmapImage(new Uri(Path.Combine(backImage, cards[1] + ".png")));
                }
                btnTitle2.Content = title2 = GetResource.GetString("Tarot").Split(SharedState.ItemSeparator)[cards[1] - 1];
                txtAns.Text = ans2 = GetResource.GetString("Tarot2").Split(SharedState.ItemSeparator)[cards[1] - 1];
            }
            else txtAns.Text = ans2;
        }

        private void Card3_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Card3_Click(sender, e);
        }

        private void Card3_Click(object sender, RoutedEventArgs e)
        {
            // Card 3 needs both earlier cards; without them the click does nothing.
            if (card1 && card2)
            {
                if (card3)
                {
                    txtAns.Text = ans3;
                    return;
                }

                // Enabling the again button after the third card lets the user reset the draw.
                btnTarotAgain.IsEnabled = card3 = true;

                do
                {
                    // Both earlier numbers are excluded, so the three cards always differ.
                    cards[2] = new System.Random().Next(1, 79);
                } while (cards[2] == cards[0] || cards[2] == cards[1]);

                try
                {
                    img3.Source = new BitmapImage(new Uri(Path.Combine(backImage, cards[2] + ".jpg")));
                }
                catch (Exception)
                {
                    img3.Source = new BitmapImage(new Uri(Path.Combine(backImage, cards[2] + ".png")));
                }

                btnTitle3.Content = title3 = GetResource.GetString("Tarot").Split(SharedState.ItemSeparator)[cards[2] - 1];
                txtAns.Text = ans3 = GetResource.GetString("Tarot3").Split(SharedState.ItemSeparator)[cards[2] - 1];
            }
        }

        private void btnTarotAgain_Click(object sender, RoutedEventArgs e)
        {
            Initialize_Control("tarotAgain");
        }

        /// <summary>
        /// Puts all three cards back face down, clears the stored titles and answers, and resets
        /// the flags and card numbers to -1.
        /// </summary>
        private void Initialize_Control(string tag)
        {
            img1.Source = new BitmapImage(new Uri(Path.Combine(backImage, "card1.jpg")));
            // Cards 2 and 3 get the g back images until their turn, when Card1_Click and
            // Card2_Click swap in card2.jpg and card3.jpg.
            img2.Source = new BitmapImage(new Uri(Path.Combine(backImage, "card2g.jpg")));
            img3.Source = new BitmapImage(new Uri(Path.Combine(backImage, "card3g.jpg")));

            title1 = title2 =  title3 = ans1 = ans2 =  ans3 = "";
            card1 = card2 = card3 = false;
            txtAns.Text = GetResource.GetString("headTarot");
            // The tag is a resource key, so the button reads tarotDraw after loading and
            // tarotAgain after a reset.
            btnTarotAgain.Content = GetResource.GetString(tag);
            cards = new int[] { -1, -1, -1 };
            btnTitle2.IsEnabled = btnTitle3.IsEnabled = false;
            btnTitle3.Content = btnTitle1.Content = btnTitle2.Content = "";
        }

        /// <summary>
        /// Codes 1 to 9 select Hindi and any other code selects English; LanguageCode itself is
        /// left unchanged here.
        /// </summary>
        internal void ApplyResource()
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
                        GetResource = Globals.GetResourceManager("Hindi");
                        LanguageFontName = new FontFamily("LeoPalmHindi01K010");
                        LanguageFontSize = 18;
                        break;
                    default:
                        SharedState.LanguageName = "English";
                        GetResource = Globals.GetResourceManager("English");
                        LanguageFontName = new FontFamily("LeopalmEng01");
                        LanguageFontSize = 12;
                        break;
                }
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();
                Load_Data();
                // This runs after Load_Data, so the three title captions it just set are blanked
                // and the draw starts fresh.
                Initialize_Control("tarotDraw");
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void Load_Data()
        {
            try
            {
                string comma = GetResource.GetString("Comma"); string[] separator;
                string[] mode = GetResource.GetString("TitlesNm").Split(separator = new string[] { comma }, StringSplitOptions.None);

                btnTitle1.Content = GetResource.GetString("tarotCard1");
                btnTitle2.Content = GetResource.GetString("tarotCard2");
                btnTitle3.Content = GetResource.GetString("tarotCard3");
                btnTarotAgain.Content = GetResource.GetString("tarotDraw");
                txtAns.Text = GetResource.GetString("headTarot");
                ApplyControl();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void ApplyControl()
        {
            try
            {
                btnTitle1.FontFamily = btnTitle2.FontFamily = btnTitle3.FontFamily = btnTarotAgain.FontFamily = txtAns.FontFamily = SharedState.Theme.LabelFont;
                // Size is 18 for Hindi and 12 for English. The family comes from
                // SharedState.Theme, not LanguageFontName.
                btnTitle1.FontSize = btnTitle2.FontSize = btnTitle3.FontSize = btnTarotAgain.FontSize = txtAns.FontSize = LanguageFontSize;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Clears every child of the parent, which must be a Grid or the cast throws.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            ((Grid)this.Parent).Children.Clear();
        }
    }
}
