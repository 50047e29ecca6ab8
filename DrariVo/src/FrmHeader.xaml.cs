/*
 * Builds the application's header strip: it shows shop details, serial number and licence expiry,
 * and lets the user switch colour themes and display languages from two expanders. On load it
 * applies the theme marked selected in the thememaster table, then fills the theme and language
 * strips with clickable labels. Theme colours live in four static brushes plus selectedThemes,
 * shared by every instance; ShowBgDesign writes them and the hover, click and expand handlers read
 * them. A click on either strip goes to one shared handler, which either stores and applies a new
 * theme, or pushes the new language code into each open screen in the main window.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Reflection;
using System.IO;
using System.Resources;
using System.Diagnostics;
using DallaRa;
using System.ComponentModel;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for FrmHeader.xaml
    /// </summary>
    public sealed partial class FrmHeader : UserControl
    {
        /// <summary>
        /// Default colours used until ShowBgDesign replaces all four with the brushes parsed from
        /// the selected theme's colour string: button background and text for the highlighted item,
        /// strip background and text for the rest.
        /// </summary>
        public static System.Windows.Media.Brush BtnBgColor = Brushes.Brown;
        public static System.Windows.Media.Brush BtnFontColor = Brushes.White;
        public static System.Windows.Media.Brush SpBgColor = Brushes.White;
        public static System.Windows.Media.Brush SpFontColor = Brushes.Black;

        /// <summary>
        /// Name of the theme currently applied. It is set only at the end of ShowBgDesign, so
        /// CreateThemes must run after it for the current theme's label to start out highlighted.
        /// </summary>
        public static string selectedThemes = string.Empty;

        /// <summary>
        /// Resource set for the active language, assigned by CreateLanguageCommonMaster; it stays
        /// null until that method runs.
        /// </summary>
        private ResourceManager rm;
        /// <summary>
        /// Language code: 0 English, 1 Hindi, 2 Gujarati after CreateLanguageCommonMaster. A
        /// language label click sets it to the label's Tag, which is that label's position in the
        /// strip.
        /// </summary>
        public byte lCode;

        /// <summary>
        /// Font and size for the active language, set in CreateLanguageCommonMaster (18 for
        /// Gujarati and Hindi, 12 for English).
        /// </summary>
        private FontFamily fontFamily;
        private int fontSize;

        /// <summary>
        /// Separator text read from the "Comma" resource and used to split the "LanguageStr"
        /// resource into language names.
        /// </summary>
        private string comma;        

        public FrmHeader()
        {
            InitializeComponent();
        }

        private void ucHeader_Loaded(object sender, RoutedEventArgs e)
        {
            // The logo is set before the design-mode check, so it also shows in the designer,
            // where nothing else in this method runs.
            imFutureApp.Source = new BitmapImage(new Uri("pack://application:,,,/Image/Themes/Standard/logo-i.png"));
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                ShowUserDetail();
                ShowSerialNumber();
                // The paid-mode validity label stays hidden unless SharedState.acs equals
                // "IModePaid" exactly.
                lblModePaidValidUpto.Visibility = Visibility.Hidden;
                if(SharedState.acs == "IModePaid")
                {
                    lblModePaidValidUpto.Content = "Valid Upto: " + Variables.licValidUpto;
                    lblModePaidValidUpto.Visibility = Visibility.Visible;
                }
                SharedState.LoadFonts();
                // Reads the theme whose row has selected = 'True'. ShowBgDesign runs before the
                // theme labels are built so that selectedThemes and the brushes are already set
                // when CreateThemes colours them.
                string themes = DBModule.GetExecuteScalar("select themes from thememaster where selected = 'True'", "LeoMaster").ToString();
                ShowBgDesign(themes, SearchVisualTree.FindElement<MainWindow>(this));

                // Theme names can repeat across rows, so Distinct keeps one label per name; Sort
                // then orders the strip alphabetically.
                string[] themesArray = (from p in DBModule.GetDataTable("select themes from thememaster", "LeoMaster", true).Select() select (string)p["themes"]).Distinct().ToArray();
                Array.Sort(themesArray);

                Array.ForEach(themesArray, x => CreateThemes(x));

                // Must run before the rm lookups below, since rm is only assigned inside
                // CreateLanguageCommonMaster.
                CreateLanguageCommonMaster();
                comma = rm.GetString("Comma");
                string[] langArray = rm.GetString("LanguageStr").Split(new string[] { comma }, StringSplitOptions.None);

                // arrLangMask holds indexes into the language-name list. Label i shows
                // langArray[arrLangMask[i]] and gets Tag i. For example, a mask {0, 2} gives two
                // labels, tagged 0 and 1. A mask value past the end of langArray throws here.
                for (int i = 0; i < Variables.arrLangMask.Length; i++)
                {
                    CreateLanguage(langArray[Variables.arrLangMask[i]], i);
                }
            }
        }

        private void lblCalendar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Allows only one Email_Composer on the main window's stack; further clicks do nothing
            // while one is present.
            int count = (from p in SearchVisualTree.FindElement<MainWindow>(this).stackUserControl.Children.OfType<Email_Composer>() select p).Count();
            if (count < 1)
            {
                // The composer opens in the header's current language code.
                SearchVisualTree.FindElement<MainWindow>(this).stackUserControl.Children.Add(new Email_Composer { LanguageCode = lCode });
            }
        }

        private void label_MouseEnter(object sender, MouseEventArgs e)
        {
            Variables.SetHandCursor(true);
        }

        private void textBox_MouseEnter(object sender, MouseEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        private void control_MouseLeave(object sender, MouseEventArgs e)
        {
            Variables.SetHandCursor(false);
        }

        /// <summary>
        /// Puts shop name, proprietor, address and city into rtbFuture separated by spaces. The
        /// UpdateLayout call comes first so the box's scroll bar reflects the new text before
        /// SetRichTextBoxFontSize checks it.
        /// </summary>
        private void ShowUserDetail()
        {
            ucFutureInfo.Text = Variables.vFutureInfo;
            rtbFuture.Text = (Variables.vShopName + " " + Variables.vProprietor + " " + Variables.vShopAddress + " " + Variables.vShopCity);
            rtbFuture.UpdateLayout();
            SetRichTextBoxFontSize(SearchVisualTree.FindChild<ScrollBar>(rtbFuture));
        }

        /// <summary>
        /// Writes "S.No.: " in bold plus SharedState.aer, centred in white, into rtbSNo. It then
        /// shows the licence expiry as the second space-separated word of licenseDate followed by
        /// licenseTime.
        /// </summary>
        private void ShowSerialNumber()
        {
            FlowDocument flowDocument = new FlowDocument();
            Paragraph para = new Paragraph();
            para.TextAlignment = TextAlignment.Center;
            para.Foreground = new SolidColorBrush(Colors.White);
            para.Inlines.Add(new Bold(new Run("S.No.: ")));
            para.Inlines.Add(new Run(SharedState.aer));
            para.Margin = new Thickness(0);
            flowDocument.Blocks.Add(para);
            rtbSNo.Document = flowDocument;
            string expiryDate = "";
            try
            {
                expiryDate = Variables.licenseDate;
                string expiryTime = Variables.licenseTime;
                // An empty licenseDate leaves lblExpireDate unchanged. For a value "A B", the
                // label shows "B" plus a space plus licenseTime. Any exception here is swallowed
                // and the label keeps its previous content.
                if (expiryDate.Length > 0)
                {
                    string[] dateArray = expiryDate.Split(' ');
                    if (dateArray.Length > 0)
                    {
                        expiryDate = dateArray[1];
                        expiryDate = expiryDate + " " + expiryTime;
                        lblExpireDate.Content = expiryDate;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Turns a colour string into one brush per segment split on Variables.cColorSplit. Each
        /// segment is a decimal triple joined by '#'; for example, "255#0#0" gives red.
        /// </summary>
        internal static Brush[] SplitColor(string colorStr)
        {
            string[] sColorArray = colorStr.Split(Variables.cColorSplit);                        
            Brush[] oBrushs = new Brush[sColorArray.Length];

            try
            {
                // An empty string still splits into one segment, so the result holds a single
                // black brush.
                if (string.IsNullOrEmpty(colorStr))
                {
                    for (int i = 0; i < sColorArray.Length; i++)
                    {
                        oBrushs[i] = Brushes.Black;
                    }
                }
                else
                {
                    for (int i = 0; i < sColorArray.Length; i++)
                    {
                        string[] sColorArray1 = sColorArray[i].Split(new char[] { '#' });
                        try
                        {
                            // Convert.ToByte throws on non-numbers or values above 255, and the
                            // indexing throws if a segment has fewer than three parts; either case
                            // turns that segment black without affecting the others.
                            oBrushs[i] = (Brush)(new SolidColorBrush(System.Windows.Media.Color.FromRgb(Convert.ToByte(sColorArray1[0]), Convert.ToByte(sColorArray1[1]), Convert.ToByte(sColorArray1[2]))));
                        }
                        catch (Exception)
                        {
                            oBrushs[i] = Brushes.Black;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                System.Windows.MessageBox.Show(exc.Message + " " + new StackFrame().GetMethod().Name);
            }
            return oBrushs;
        }

        /// <summary>
        /// Adds one label for a theme name to the theme strip. The label is highlighted with the
        /// button colours if it is the applied theme, and uses the strip colours otherwise.
        /// </summary>
        private void CreateThemes(string themes)
        {
            Label label = new Label();
            label.Content = themes;
                        
            // Hover colouring skips the applied theme's label, so its highlight survives mouse
            // enter and leave. The cursor is forced to an arrow while over a label and released on
            // leave.
            label.MouseEnter += new MouseEventHandler(delegate(object sender, MouseEventArgs e)
            {
                Label lbl = (Label)sender;
                if (lbl.Content.ToString() != selectedThemes)
                {
                    lbl.Background = BtnBgColor;
                    lbl.Foreground = BtnFontColor;
                }
                Mouse.OverrideCursor = Cursors.Arrow;
            });
            label.MouseLeave += new MouseEventHandler(delegate(object sender, MouseEventArgs e)
            {
                Label lbl = (Label)sender;
                if (lbl.Content.ToString() != selectedThemes)
                {
                    lbl.Background = SpBgColor;
                    lbl.Foreground = SpFontColor;
                }
                Mouse.OverrideCursor = null;
            });
            // Theme and language labels share this click handler; it tells them apart by the name
            // of the enclosing Expander.
            label.MouseLeftButtonDown += LblSubSelectedTheme_MouseLeftButtonDown;
            if (themes == selectedThemes)
            {
                label.Background = BtnBgColor;
                label.Foreground = BtnFontColor;
            }
            else
            {
                label.Background = SpBgColor;
                label.Foreground = SpFontColor;
            }
            spHorizontalThemes.Children.Add(label);   
        }

        /// <summary>
        /// Handles clicks on both strips. It finds the Expander that holds the clicked label,
        /// closes it, and acts according to that Expander's name.
        /// </summary>
        private void LblSubSelectedTheme_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Label lb = (Label)sender;
            MainWindow oScheme = SearchVisualTree.FindElement<MainWindow>(this);
            Expander oExpander = SearchVisualTree.FindElement<Expander>(lb);
            oExpander.IsExpanded = false;
            if (oExpander.Name == "expanderthemescheme")
            {                
                string itheme = lb.Content.ToString();
                // Clears the flag on every row, then sets it on each row with the clicked name.
                // This update must come before ShowBgDesign, which reads the colour only from a
                // row that is both selected and matches the name; without that row, ToString on
                // the null result throws.
                DBModule.GetExecuteNonQuery("update thememaster set selected = 'False'; update thememaster set selected = 'True' where themes = '" + itheme.Replace("'", "''") + "';", "LeoMaster");
                ShowBgDesign(itheme, oScheme);                
                oScheme.RefreshBg();
            }
            else if (oExpander.Name == "expanderlanguagescheme")
            {

                // The Tag is the label's position in the language strip, assigned in
                // CreateLanguage. It becomes the code shared with the main window and with every
                // open screen below.
                lCode = Convert.ToByte(lb.Tag);
                oScheme.mLCode = lCode;

                oScheme.RefreshLanguageControl();
                // Each open screen gets the new code and then its own refresh method. The checks
                // use exact runtime types, so a subclass of any listed form would not match and
                // would keep its old language.
                if (oScheme.stackUserControl.Children.Count > 0)
                {
                    for (int i = 0; i < oScheme.stackUserControl.Children.Count; i++)
                    {
                        if (oScheme.stackUserControl.Children[i].GetType() == typeof(FrmTarot))
                        {
                            FrmTarot fTarot = (FrmTarot)oScheme.stackUserControl.Children[i];
                            fTarot.LanguageCode = this.lCode;
                            fTarot.ApplyResource();
                        }
                        else if (oScheme.stackUserControl.Children[i].GetType() == typeof(FrmMantra))
                        {
                            FrmMantra fMantra = (FrmMantra)oScheme.stackUserControl.Children[i];
                            fMantra.LanguageCode = this.lCode;
                            fMantra.SetControlsLanguageFont();
                        }
                        else if (oScheme.stackUserControl.Children[i].GetType() == typeof(FrmBio))
                        {
                            FrmBio fBio = (FrmBio)oScheme.stackUserControl.Children[i];
                            fBio.LanguageCode = this.lCode;
                            fBio.frreset();
                        }
                        else if (oScheme.stackUserControl.Children[i].GetType() == typeof(FrmHorary))
                        {
                            FrmHorary fHorary = (FrmHorary)oScheme.stackUserControl.Children[i];
                            fHorary.LanguageCode = this.lCode;
                            fHorary.SetButtonStyle();
                            // Horary screens host their own sub-forms in Grid1, so each matching
                            // child there is updated the same way.
                            for (int j = 0; j < fHorary.Grid1.Children.Count; j++)
                            {
                                if (fHorary.Grid1.Children[j].GetType() == typeof(FrmRamShalaka))
                                {
                                    FrmRamShalaka fRamShalaka = (FrmRamShalaka)fHorary.Grid1.Children[j];
                                    fRamShalaka.LanguageCode = this.lCode;
                                    fRamShalaka.LoadLanguage();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(FrmGautamKevliMahaVidya))
                                {
                                    FrmGautamKevliMahaVidya fGkm = (FrmGautamKevliMahaVidya)fHorary.Grid1.Children[j];
                                    fGkm.LanguageCode = this.lCode;
                                    fGkm.LanguageComp();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(FrmPasavli))
                                {
                                    FrmPasavli fPasavli = (FrmPasavli)fHorary.Grid1.Children[j];
                                    fPasavli.LanguageCode = this.lCode;
                                    fPasavli.LoadCulture();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(FrmBoxof15))
                                {
                                    FrmBoxof15 fBox = (FrmBoxof15)fHorary.Grid1.Children[j];
                                    fBox.LanguageCode = this.lCode;
                                    fBox.LanguageChange();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(FrmRamalPrashna))
                                {
                                    FrmRamalPrashna fRamalPrashna = (FrmRamalPrashna)fHorary.Grid1.Children[j];
                                    fRamalPrashna.LanguageCode = this.lCode;
                                    fRamalPrashna.FontLangChange();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(FrmJinKevliShakunavli))
                                {
                                    FrmJinKevliShakunavli fJinKevliShakunavli = (FrmJinKevliShakunavli)fHorary.Grid1.Children[j];
                                    fJinKevliShakunavli.LanguageCode = this.lCode;
                                    fJinKevliShakunavli.FetchLanguageEntry();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(Frm16AnkShakunavli))
                                {
                                    Frm16AnkShakunavli f16AnkShakunavli = (Frm16AnkShakunavli)fHorary.Grid1.Children[j];
                                    f16AnkShakunavli.LanguageCode = this.lCode;
                                    f16AnkShakunavli.setform();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(FrmSantanPrashna))
                                {
                                    FrmSantanPrashna fSantan = (FrmSantanPrashna)fHorary.Grid1.Children[j];
                                    fSantan.LanguageCode = this.lCode;
                                    fSantan.ApplyResource();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(FrmAnkShakunavli))
                                {
                                    FrmAnkShakunavli fAnkShakunavli = (FrmAnkShakunavli)fHorary.Grid1.Children[j];
                                    fAnkShakunavli.LanguageCode = this.lCode;
                                    fAnkShakunavli.setform();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(FrmKaryaPrichha))
                                {
                                    FrmKaryaPrichha fkp = (FrmKaryaPrichha)fHorary.Grid1.Children[j];
                                    fkp.LanguageCode = this.lCode;
                                    fkp.FetchLanguageEntry();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(FrmYugadiDevi))
                                {
                                    FrmYugadiDevi fyu = (FrmYugadiDevi)fHorary.Grid1.Children[j];
                                    fyu.LanguageCode = this.lCode;
                                    fyu.setLanguage();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(FrmSagarChakra))
                                {
                                    FrmSagarChakra fsagar = (FrmSagarChakra)fHorary.Grid1.Children[j];
                                    fsagar.LanguageCode = this.lCode;
                                    fsagar.LoadLanguage();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(FrmRamalChart))
                                {
                                    FrmRamalChart frc = (FrmRamalChart)fHorary.Grid1.Children[j];
                                    frc.LanguageCode = this.lCode;
                                    frc.LoadCulture();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(FrmRamalNakshatra))
                                {
                                    FrmRamalNakshatra frm = (FrmRamalNakshatra)fHorary.Grid1.Children[j];
                                    frm.LanguageCode = this.lCode;
                                    frm.SetFont();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(FrmVinodManjari))
                                {
                                    FrmVinodManjari fvinod = (FrmVinodManjari)fHorary.Grid1.Children[j];
                                    fvinod.LanguageCode = this.lCode;
                                    fvinod.LoadVinodManjari();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(FrmRamalShakunavli))
                                {
                                    FrmRamalShakunavli frs = (FrmRamalShakunavli)fHorary.Grid1.Children[j];
                                    frs.LanguageCode = this.lCode;
                                    frs.FontLangChange();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(FrmGarbiniPrashna))
                                {
                                    FrmGarbiniPrashna fgarbini = (FrmGarbiniPrashna)fHorary.Grid1.Children[j];
                                    fgarbini.LanguageCode = this.lCode;
                                    fgarbini.LanguageComp();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(FrmRamalNumber))
                                {
                                    FrmRamalNumber frn = (FrmRamalNumber)fHorary.Grid1.Children[j];
                                    frn.LanguageCode = this.lCode;
                                    frn.SetFont();
                                }
                                else if (fHorary.Grid1.Children[j].GetType() == typeof(FrmTeesaYantra))
                                {
                                    FrmTeesaYantra ftys = (FrmTeesaYantra)fHorary.Grid1.Children[j];
                                    ftys.LanguageCode = this.lCode;
                                    ftys.LoadTeesaYantra();
                                }
                            }
                        }
                        else if (oScheme.stackUserControl.Children[i].GetType() == typeof(FrmCalendar))
                        {
                            FrmCalendar fCal = (FrmCalendar)oScheme.stackUserControl.Children[i];
                            fCal.LanguageCode = this.lCode;
                            // The calendar only gets the code and a flag set here; no refresh
                            // method is called on it.
                            fCal.SetLanguageChangeFlag = 1;
                        }
                        else if (oScheme.stackUserControl.Children[i].GetType() == typeof(Email_Composer))
                        {
                            Email_Composer fEmail = (Email_Composer)oScheme.stackUserControl.Children[i];
                            fEmail.LanguageCode = this.lCode;
                            fEmail.LanguageSetting();
                        }
                        else if(oScheme.stackUserControl.Children[i].GetType() == typeof(FrmApps))
                        {
                            FrmApps fApp = (FrmApps)oScheme.stackUserControl.Children[i];
                            fApp.LanguageCode = this.lCode;
                            // Apps gets the flag set before Application_Loade is called.
                            fApp.LanguageChangeFlag = 1;
                            fApp.Application_Loade();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies a theme. It loads the title bar, background, icon and header images from the
        /// theme's folder, and if any of those steps throws, it switches to embedded resources. It
        /// then sets the shared brushes and selectedThemes from the stored colour string, resets
        /// the backgrounds of the open screens, and maps the theme to a colour scheme.
        /// </summary>
        internal void ShowBgDesign(string themes, MainWindow oScheme)
        {
            string strPathSelectedImage = string.Empty;

            Assembly exAssembly;
            try
            {
                // Folder is MainPath\Database\Images\Themes\<theme name>.
                strPathSelectedImage = System.IO.Path.Combine(new string[] { SharedState.MainPath, "Database", "Images", "Themes", themes });

                oScheme.SetTitleBarBrush(System.IO.Path.Combine(strPathSelectedImage, "icon-title-bg.png"));
                oScheme.SetBgImage(System.IO.Path.Combine(strPathSelectedImage, "bg.jpg"));
                oScheme.SetIconImage(System.IO.Path.Combine(strPathSelectedImage, "leostar-icon.png"));
                
                // Background is set to null before the new brush is assigned.
                this.Background = null;
                this.Background = new ImageBrush(new BitmapImage(new Uri(System.IO.Path.Combine(strPathSelectedImage, "header-bg.jpg"))));               
            }
            catch
            {
                oScheme.SetTitleBarBrushFromResource(@"icon-title-bg.png");
                oScheme.SetBgImageFromResource(@"bg.png");
                oScheme.SetIconImageFromResource(@"leostar-icon.png");

                exAssembly = Assembly.GetExecutingAssembly();

                this.Background = null;
                // The embedded header image is looked up as "<assembly name>.header-bg.png".
                this.Background = new ImageBrush(MainWindow.GetImageStream(exAssembly.GetManifestResourceStream(exAssembly.GetName().Name + ".header-bg.png")));
            }

            // The stored colour string must split into at least four segments, since indexes 0 to
            // 3 are read next; fewer segments make the indexing throw.
            Brush[] SchmeBrush = FrmHeader.SplitColor(DBModule.GetExecuteScalar("select color from thememaster where selected = 'True' and themes = '" + themes.Replace("'", "''") + "'", "LeoMaster").ToString());
            
            BtnBgColor = SchmeBrush[0];
            BtnFontColor = SchmeBrush[1];
            SpBgColor = SchmeBrush[2];
            SpFontColor = SchmeBrush[3]; 
          
            selectedThemes = themes; 
                        
            // Every child of stackUserControl, and of a Horary screen's Grid1, is cast to
            // UserControl by the foreach; any other element type there throws
            // InvalidCastException.
            if (oScheme.stackUserControl.Children.Count > 0)
            {
                foreach (UserControl uc in oScheme.stackUserControl.Children)
                {
                   
                    uc.Background = null;

                    uc.Background = SharedState.ScreenBackground;

                    if (uc.GetType() == typeof(FrmHorary))
                    {
                        FrmHorary fH = (FrmHorary)uc;
                        if (fH.Grid1.Children.Count > 0)
                        {
                            foreach (UserControl uchilds in fH.Grid1.Children)
                            {
                              
                                uchilds.Background = null;

                                uchilds.Background = SharedState.ScreenBackground;
                            }
                        }
                    }
                }
            }
            // Runs last, after selectedThemes holds the new name.
            ChangeThemes(selectedThemes);
        }

        #region Language
        /// <summary>
        /// Adds a language label tagged with its strip position. Hover highlighting skips the label
        /// whose Tag matches lCode, which keeps the current language marked.
        /// </summary>
        private void CreateLanguage(string langName, int tag)
        {
            Label label = new Label();
            label.Content = langName;
            label.Tag = tag;          
            label.Foreground = SpFontColor;
            label.Background = SpBgColor;
            label.MouseEnter += new MouseEventHandler(delegate(object sender, MouseEventArgs e)
            {
                Label lbl = (Label)sender;
                if (lbl.Tag.ToString() != lCode.ToString())
                {
                    lbl.Background = BtnBgColor;
                    lbl.Foreground = BtnFontColor;
                }
                Mouse.OverrideCursor = Cursors.Arrow;
            });
            label.MouseLeave += new MouseEventHandler(delegate(object sender, MouseEventArgs e)
            {
                Label lbl = (Label)sender;
                if (lbl.Tag.ToString() != lCode.ToString())
                {
                    lbl.Background = SpBgColor;
                    lbl.Foreground = SpFontColor;
                }
                Mouse.OverrideCursor = null;
            });
            label.MouseLeftButtonDown += LblSubSelectedTheme_MouseLeftButtonDown;
                                                
            spHorizontalLanguage.Children.Add(label);
        }

        /// <summary>
        /// Maps lCode to a language. Code 2 gives Gujarati and keeps 2. Codes 1 and 3 to 9 all give
        /// Hindi and reset lCode to 1. Anything else gives English and resets it to 0. For example,
        /// lCode 5 ends as 1 with the Hindi resources.
        /// </summary>
        internal void CreateLanguageCommonMaster()
        {
            try
            {
                switch (lCode)
                {
                    case 2:
                        SharedState.LanguageName = "Gujarati";
                        rm = Globals.GetResourceManager("Gujarati");
                        this.fontFamily = new FontFamily(Enum.Fonts.LeoPalmGuj.ToString());
                        this.fontSize = 18;
                        break;
                    case 1:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        SharedState.LanguageName = "Hindi";
                        rm = Globals.GetResourceManager("Hindi");
                        fontFamily = new System.Windows.Media.FontFamily(Enum.Fonts.LeoPalmHindi01K010.ToString());
                        fontSize = 18;
                        lCode = (byte)1;
                        break;
                    default:
                        SharedState.LanguageName = "English";
                        rm = Globals.GetResourceManager("English");
                        fontFamily = new System.Windows.Media.FontFamily(Enum.Fonts.LeopalmEng01.ToString());
                        fontSize = 12;
                        lCode = (byte)0;
                        break;
                }

                // The font scheme is looked up by the language name chosen above, so
                // SharedState.LanguageName must be set before this query. LoadFonts and
                // LoadColours then run with the new values.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();
                ChangeControlLanguage();
            }
            catch (Exception exc)
            {
                System.Windows.MessageBox.Show(exc.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        private void ChangeControlLanguage()
        {
            
        }
        #endregion

        /// <summary>
        /// Shrinks rtbFuture's font by 1.5 points per pass until its scroll bar stops being
        /// visible; for example, 12 goes to 10.5, then 9. UpdateLayout on each pass is what lets
        /// the scroll bar's Visibility change. A null scroll bar means there is none to hide, so
        /// the size stays as it is.
        /// </summary>
        private void SetRichTextBoxFontSize(ScrollBar oScrollBar)
        {
            if (oScrollBar == null)
            {
                return;
            }
            while (oScrollBar.Visibility == Visibility.Visible)
            {
                rtbFuture.FontSize -= 1.5;
                rtbFuture.UpdateLayout();
            }
        }

        /// <summary>
        /// Starts IExplore.exe with a fixed site as its argument.
        /// </summary>
        private void Lbl_MouseLeftButtonDown_MasterBio(object sender, MouseButtonEventArgs e)
        {
            Process.Start("IExplore.exe", "www.softwarevendor.example");
        }

        /// <summary>
        /// The theme and language expanders open on hover and close when the mouse leaves. A click
        /// in a strip also closes them, through the shared click handler.
        /// </summary>
        private void expander_MouseEnter(object sender, MouseEventArgs e)
        {
            ((Expander)sender).IsExpanded = true;
        }

        private void expander_MouseLeave(object sender, MouseEventArgs e)
        {
            ((Expander)sender).IsExpanded = false;
        }

        /// <summary>
        /// Recolours all theme labels on opening, because selectedThemes and the shared brushes may
        /// have changed since the labels were last painted.
        /// </summary>
        private void expanderthemescheme_Expanded(object sender, RoutedEventArgs e)
        {            
            Label[] lblArray = spHorizontalThemes.Children.Cast<Label>().ToArray();
            for (int i = 0; i < lblArray.Length; i++)
            {
                if (lblArray[i].Content.ToString() == selectedThemes)
                {
                    lblArray[i].Background = BtnBgColor;
                    lblArray[i].Foreground = BtnFontColor;
                }
                else
                {
                    lblArray[i].Background = SpBgColor;
                    lblArray[i].Foreground = SpFontColor;
                }
                    
            }
        }

        /// <summary>
        /// Same as the theme strip, but the highlight follows the Tag that matches lCode, compared
        /// as text.
        /// </summary>
        private void expanderlanguagescheme_Expanded(object sender, RoutedEventArgs e)
        {
            Label[] lblArray = spHorizontalLanguage.Children.Cast<Label>().ToArray();
            for (int i = 0; i < lblArray.Length; i++)
            {
                if (lblArray[i].Tag.ToString() == lCode.ToString())
                {
                    lblArray[i].Background = BtnBgColor;
                    lblArray[i].Foreground = BtnFontColor;
                }
                else
                {
                    lblArray[i].Background = SpBgColor;
                    lblArray[i].Foreground = SpFontColor;
                }
            }
        }

        /// <summary>
        /// Sets SharedState.ColourScheme from the theme name. Grass and Leaf share "Green-1", and
        /// Sunflower and Wave share the Standard control colour. A name that matches none of these
        /// leaves the previous scheme in place.
        /// </summary>
        private void ChangeThemes(string themes)
        {
            if (themes == Enum.Themes.Astro.ToString())
            {
                SharedState.ColourScheme = "Purple-1";
            }
            else if (themes == Enum.Themes.Cloud.ToString())
            {
                SharedState.ColourScheme = "Blue-1";
            }
            else if (themes == Enum.Themes.Crystal.ToString())
            {
                SharedState.ColourScheme = "Purple-2";
            }
            else if (themes == Enum.Themes.Grass.ToString())
            {
                SharedState.ColourScheme = "Green-1";
            }
            else if (themes == Enum.Themes.Leaf.ToString())
            {
                SharedState.ColourScheme = "Green-1";
            }
            else if (themes == Enum.Themes.Ocean.ToString())
            {
                SharedState.ColourScheme = Enum.ControlColor.SkyBlue.ToString();
            }
            else if (themes == Enum.Themes.Ruby.ToString())
            {
                SharedState.ColourScheme = Enum.ControlColor.Red.ToString();
            }
            else if (themes == Enum.Themes.Standard.ToString())
            {
                SharedState.ColourScheme = Enum.ControlColor.Yellow.ToString();
            }
            else if (themes == Enum.Themes.Sunflower.ToString())
            {
                SharedState.ColourScheme = Enum.ControlColor.Standard.ToString();
            }
            else if (themes == Enum.Themes.Wave.ToString())
            {
                SharedState.ColourScheme = Enum.ControlColor.Standard.ToString();
            }
            
        }
    }
}
