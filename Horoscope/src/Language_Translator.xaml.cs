/*
 * Converts text written for one font into another by applying ordered substitution pairs fetched
 * through a FontMapper. The pairs can be applied to a whole text file, to a table file whose
 * marker and blank lines stay untouched, or to the source text box. BuildOptionControls must be
 * called once after construction, because it creates the radio buttons, both FileUpload boxes and
 * the FontMapper that later handlers use. Picking a source font refills the destination combo with
 * only its mapped fonts. A resource mode loads key=value files into a grid, edits one cell at a
 * time through the text boxes and saves the edited values in the loaded file's key order.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DallaRa;
using Microsoft.Win32;

namespace Horoscope
{
    #region Master Page - Language_Translator
    //Screen to convert text written in one font into another font
    public sealed partial class Language_Translator : UserControl
    {
        /// <summary>
        /// Only loads the XAML. The option controls, the FontMapper and the combos stay unset until
        /// BuildOptionControls runs, so theme, language or convert calls made before that would
        /// meet null fields.
        /// </summary>
        public Language_Translator()
        {
            InitializeComponent();
        }

        #region Init

        /// <summary>
        /// Selects the UI language in ApplyLanguage, and setControlPropertyValue copies it into
        /// both FileUpload boxes. Set it before BuildOptionControls, or before calling
        /// ApplyLanguage again.
        /// </summary>
        public byte LanguageIndex;

        int _fontSize;
        /// <summary>
        /// Set by ApplyLanguage and read by setControlLanguage. It is passed by ref to
        /// GlobalState.ExpandTemplateSegments, so that call may replace it.
        /// </summary>
        ResourceManager _resource;
        RadioButton rbLanguage;
        RadioButton rbFileUpload;
        RadioButton rbResLocalization;
        /// <summary>
        /// The upload box in grid row 0 feeds the file conversion and the one in row 1 feeds
        /// TranslateTable. AllOption_Checked enables only the one that matches the checked option.
        /// </summary>
        FileUpload fu;
        FileUpload fu1;
        /// <summary>
        /// Created first in BuildOptionControls because populateCombo, populateDest and every
        /// conversion call into it.
        /// </summary>
        FontMapper mf;
        /// <summary>
        /// Full path of the resource file chosen in btnBro_Click. btnSaveDataToPDF_Click rereads it
        /// to keep the key order, and does nothing while it is null or empty.
        /// </summary>
        string dirLanguagePro;

        #region Initialize

        /// <summary>
        /// Builds a three-row option grid: each radio button sits in column 0 and its upload box,
        /// if it has one, in column 1 of the same row. All radio buttons share the group "Option",
        /// so checking one clears the others. Their Tag, a boxed int compared through ToString, is
        /// what AllOption_Checked switches on.
        /// </summary>
        public void BuildOptionControls()
        {
            mf = new FontMapper();

            rbLanguage = new RadioButton();
            // This caption is replaced by a localized segment in setControlLanguage; the same
            // happens to rbFileUpload's caption.
            rbLanguage.Content = "Translate File";
            rbLanguage.HorizontalAlignment = HorizontalAlignment.Left;
            rbLanguage.GroupName = "Option";
            rbLanguage.Unchecked += AllOption_Checked;
            rbLanguage.Checked += AllOption_Checked;
            rbLanguage.Tag = 0;
            rbLanguage.VerticalAlignment = VerticalAlignment.Center;
            rbLanguage.Margin = new Thickness(0, 0, 10, 0);
            Grid.SetRow(rbLanguage, 0);
            Grid.SetColumn(rbLanguage, 0);
            optionGrid.Children.Add(rbLanguage);


            fu = new FileUpload();
            fu.BorderThickness = new Thickness(1);
            fu.HorizontalAlignment = HorizontalAlignment.Left;
            fu.SetFilter("Text File(*.txt)|*.txt");
            Grid.SetRow(fu, 0);
            Grid.SetColumn(fu, 1);
            optionGrid.Children.Add(fu);


            rbFileUpload = new RadioButton();
            rbFileUpload.Content = "Translate Table";
            rbFileUpload.HorizontalAlignment = HorizontalAlignment.Left;
            rbFileUpload.GroupName = "Option";
            rbFileUpload.Unchecked += AllOption_Checked;
            rbFileUpload.Checked += AllOption_Checked;
            rbFileUpload.Tag = 1;
            rbFileUpload.VerticalAlignment = VerticalAlignment.Center;
            rbFileUpload.Margin = new Thickness(0, 0, 10, 0);
            Grid.SetRow(rbFileUpload, 1);
            Grid.SetColumn(rbFileUpload, 0);
            optionGrid.Children.Add(rbFileUpload);


            fu1 = new FileUpload();
            fu1.BorderThickness = new Thickness(1);
            fu1.HorizontalAlignment = HorizontalAlignment.Left;
            fu1.SetFilter("Text File(*.txt)|*.txt");
            Grid.SetRow(fu1, 1);
            Grid.SetColumn(fu1, 1);
            optionGrid.Children.Add(fu1);

            rbResLocalization = new RadioButton();
            rbResLocalization.Content = "Translate Resource";
            rbResLocalization.HorizontalAlignment = HorizontalAlignment.Left;
            rbResLocalization.GroupName = "Option";
            rbResLocalization.Unchecked += AllOption_Checked;
            rbResLocalization.Checked += AllOption_Checked;
            // Tag 3 selects the resource layout in AllOption_Checked. The button starts collapsed,
            // and setControlLanguage leaves its caption as set here.
            rbResLocalization.Tag = 3;
            rbResLocalization.Visibility = Visibility.Collapsed;
            rbResLocalization.VerticalAlignment = VerticalAlignment.Center;
            rbResLocalization.Margin = new Thickness(0, 0, 10, 0);
            Grid.SetRow(rbResLocalization, 2);
            Grid.SetColumn(rbResLocalization, 0);
            optionGrid.Children.Add(rbResLocalization);

            // The order matters. The combos are filled first. Checking rbLanguage then runs
            // AllOption_Checked with Tag 0 to set the file layout. Language and colours come last
            // because they write into the controls created above.
            populateCombo();
            rbLanguage.IsChecked = true;
            ApplyLanguage();
            ApplyThemeColors();
        }

        void populateCombo()
        {
            // ItemsSource is cleared before Items.Clear because WPF throws when Items is modified
            // while an ItemsSource is in use.
            sourceFontCombo.ItemsSource = null;
            destinationFontCombo.ItemsSource = null;

            sourceFontCombo.Items.Clear();
            destinationFontCombo.Items.Clear();

            //Add only mapped Source and Destination to Ref Combo
            DataTable tcF = DBModule.GetDataTable("select Source_font_name from Translation Union select destination_font_name  from Translation order by Source_font_name", "LeoMaster", true);
            // In a UNION the result column takes the first SELECT's name, so destination fonts
            // also arrive under Source_font_name. The list therefore holds every font on either
            // side of any mapping, with UNION dropping exact duplicates.
            int iSrcCnt = tcF.Rows.Count;
            if (iSrcCnt > 0)
            {
                string refSrcFontRaw = "";


                for (int i = 0; i < iSrcCnt; i++)
                {
                    refSrcFontRaw = Convert.ToString(tcF.Rows[i]["Source_font_name"]);
                    // A stored name can hold a chain of fonts; Split_Font_Chain breaks it up and
                    // each part is offered on its own.
                    string[] refSrcFonts = mf.Split_Font_Chain(refSrcFontRaw);



                    foreach (string tempSrcFont in refSrcFonts)
                    {
                        // Only names equal to an installed font family's Source string are added,
                        // so mapped fonts that are not installed never appear. The Contains check
                        // stops a font that occurs in several rows from appearing twice.
                        foreach (System.Windows.Media.FontFamily fn in Fonts.SystemFontFamilies.OrderBy(x => x.Source))
                        {
                            if (fn.Source == tempSrcFont)
                            {
                                if (!sourceFontCombo.Items.Contains(fn))
                                    sourceFontCombo.Items.Add(fn);
                            }
                        }
                    }
                }
            }

            // When none of the mapped fonts is installed, the combo stays empty, no index is
            // restored, and the destination combo stays as cleared above.
            if (sourceFontCombo.Items.Count > 0)
            {
                // The source index is kept in GlobalState.TranslatorSourceFontIndex by
                // sourceFontCombo_SelectionChanged, so the choice survives reopening the screen.
                // If that index is out of range, no item is selected.
                sourceFontCombo.SelectedIndex = GlobalState.TranslatorSourceFontIndex;
            }
        }

        /// <summary>
        /// Called from sourceFontCombo_SelectionChanged. It needs a selected source item, whose
        /// text Get_Font_Name turns into the name used for the mapping lookup.
        /// </summary>
        void populateDest()
        {
            destinationFontCombo.ItemsSource = null;
            destinationFontCombo.Items.Clear();

            string selSrcFont = mf.Get_Font_Name(sourceFontCombo.SelectedItem.ToString());

            // Get_Mapped_Font returns the destination names mapped to the source. Each may again
            // be a font chain, and it is filtered against installed fonts exactly as in
            // populateCombo.
            string[] destFonts = mf.Get_Mapped_Font(selSrcFont);
            int destFontsCount = destFonts.Length;
            string tempDestFont = "";
            if (destFontsCount > 0)
            {
                for (int i = 0; i < destFontsCount; i++)
                {
                    tempDestFont = destFonts[i];
                    string[] destChildFonts = mf.Split_Font_Chain(tempDestFont);

                    foreach (string tempDestFE in destChildFonts)
                    {
                        foreach (System.Windows.Media.FontFamily fn in Fonts.SystemFontFamilies.OrderBy(x => x.Source))
                        {
                            if (fn.Source == tempDestFE)
                            {
                                if (!destinationFontCombo.Items.Contains(fn))
                                    destinationFontCombo.Items.Add(fn);
                            }
                        }
                    }
                }
            }

            if (destinationFontCombo.Items.Count > 0)
            {
                // The first destination is preselected whenever any exists, so each new source
                // choice resets the destination instead of keeping the previous one.
                destinationFontCombo.SelectedIndex = 0;
            }

        }

        /// <summary>
        /// The resource manager must be set before setControlLanguage reads strings from it.
        /// BuildControlFontScheme runs first so that setControlPropertyValue reads
        /// GlobalState.FontScheme after it is rebuilt.
        /// </summary>
        internal void ApplyLanguage()
        {
            _resource = GlobalState.SetLanguageByIndex(LanguageIndex);
            GlobalState.BuildControlFontScheme();

            setControlLanguage();

        }

        /// <summary>
        /// Every brush is rebuilt from GlobalState.ThemeColors on each call, so calling this again
        /// after a theme change recolours the screen. The two upload boxes apply the theme
        /// themselves.
        /// </summary>
        internal void ApplyThemeColors()
        {
            this.Background = new SolidColorBrush(GlobalState.ThemeColors.PageBackground);
            titleLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TitleForeground);
            titleLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TitleBackground);
            sourceFontCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.ComboBackground);
            sourceFontCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ComboForeground);
            destinationFontCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.ComboBackground);
            destinationFontCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ComboForeground);

            rbLanguage.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
            rbFileUpload.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
            rbResLocalization.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
            editRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
            keyLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
            rbLanguage.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
            rbFileUpload.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
            rbResLocalization.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
            editRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
            keyLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

            sourceLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
            destinationLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
            sourceLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
            destinationLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

            translateButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            closeButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            increaseSourceFontButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            decreaseSourceFontButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            increaseResultFontButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            decreaseResultFontButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            swapButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            translateButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            closeButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            increaseSourceFontButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            decreaseSourceFontButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            increaseResultFontButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            decreaseResultFontButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            swapButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);

            fu.ApplyTheme();
            fu1.ApplyTheme();
        }

        /// <summary>
        /// One resource string holds all the captions. ExpandTemplateSegments splits it, and the
        /// segments are used by position: index 0 is the title and index 6 is the translate button.
        /// Reordering the resource text or these assignments swaps captions, and a string with
        /// fewer than seven segments throws.
        /// </summary>
        void setControlLanguage()
        {
            string staticContent = "";

            staticContent = _resource.GetString("LanguageTranslator");

            string[] a = GlobalState.ExpandTemplateSegments(staticContent, ref _resource);
            titleLabel.Content = a[0];
            sourceLabel.Content = a[1];
            destinationLabel.Content = a[2];
            rbLanguage.Content = a[3];
            rbFileUpload.Content = a[4];
            editRadio.Content = a[5];
            translateButton.Content = a[6];
            // Close has its own resource entry, and only the first segment of it is used.
            closeButton.Content = GlobalState.ExpandTemplateSegments(_resource.GetString("Close"), ref _resource)[0];

            // Fonts are applied after the captions are set. This call also pushes LanguageIndex
            // into both upload boxes and reloads their texts.
            setControlPropertyValue();

        }
        #endregion
        #endregion
        #region Methods
        /// <summary>
        /// Heading, normal and line-heading fonts come from GlobalState.FontScheme, which
        /// ApplyLanguage rebuilds just before this runs; all sizes use _fontSize.
        /// </summary>
        void setControlPropertyValue()
        {
            titleLabel.FontFamily = GlobalState.FontScheme.LanguageFont;

            titleLabel.FontSize = _fontSize;

            translateButton.FontFamily = GlobalState.FontScheme.MainHeadingFont;

            translateButton.FontSize = _fontSize;

            closeButton.FontFamily = GlobalState.FontScheme.MainHeadingFont;

            closeButton.FontSize = _fontSize;

            sourceLabel.FontFamily = GlobalState.FontScheme.NormalFont;

            sourceLabel.FontSize = _fontSize;

            destinationLabel.FontFamily = GlobalState.FontScheme.NormalFont;

            destinationLabel.FontSize = _fontSize;

            rbLanguage.FontFamily = GlobalState.FontScheme.LineHeadingFont;

            rbLanguage.FontSize = _fontSize;

            rbFileUpload.FontFamily = GlobalState.FontScheme.LineHeadingFont;

            rbFileUpload.FontSize = _fontSize;

            editRadio.FontFamily = GlobalState.FontScheme.LineHeadingFont;

            editRadio.FontSize = _fontSize;

            // Each upload box keeps its own language index, so the index is copied here before
            // LoadResources reloads that box's captions.
            fu.LanguageIndex = LanguageIndex;
            fu.LoadResources();

            fu1.LanguageIndex = LanguageIndex;
            fu1.LoadResources();
        }
        #endregion
        #region Events
        //To convert the file, table or text of the option selected in Radio button
        private void btnConvert_Click(object sender, RoutedEventArgs e)
        {
            string[] value = new string[0];
            // Font names are taken from the combos' displayed Text and passed through
            // Get_Font_Name, the same conversion populateDest applies to the selected item.
            string sfontName = mf.Get_Font_Name(sourceFontCombo.Text.Trim());
            string dfontName = mf.Get_Font_Name(destinationFontCombo.Text.Trim());

            //Get substitute and value string from database for selected Source and Destination font
            FontMapper.FontMapping ff = mf.Fetch_Font(sfontName, dfontName);
            // The substitution string alternates source and destination symbols separated by
            // "*#*". For example, "a*#*b*#*c*#*d" splits into four parts and yields the pairs a to
            // b and c to d, which the loops below apply in that order.
            int iFetchStatus = ff.Font_Status;
            string substOrg = ff.Font_Subst;
            value = substOrg.Split(new string[] { "*#*" }, StringSplitOptions.None);

            // A status of 100 stops here with the no-mapping message. Any other status continues
            // to whichever option is checked.
            if (iFetchStatus == 100)
            {
                Display_404_Error();
            }
            else
            {
                if (rbLanguage.IsChecked == true)
                {
                    using (new DisposableScope())
                    {
                        if (!string.IsNullOrEmpty(fu.GetFilePath()) && File.Exists(fu.GetFilePath()))
                        {
                            // The file is read as UTF-16 (Encoding.Unicode). Every line is trimmed
                            // and rejoined with CRLF, and the whole text is trimmed again, so
                            // indentation and leading or trailing blank lines are not kept.
                            StreamReader swSource = new StreamReader(fu.GetFilePath(), Encoding.Unicode);

                            string outputText = "";
                            string convertedText = "";
                            StringBuilder builder = new StringBuilder();

                            while (!swSource.EndOfStream)
                            {
                                builder.Append(swSource.ReadLine().Trim());
                                builder.Append("\r\n");
                            }

                            convertedText = builder.ToString().Trim();
                            swSource.Close();

                            // Each pair runs on the output of the previous one, so a later pair
                            // can rewrite symbols that an earlier pair produced. Changing the
                            // stored order changes the result.
                            for (int i = 0; i < value.Length; i += 2)
                            {
                                string substSource = value[i];
                                string substDest = value[i + 1];

                                convertedText = mf.ReplaceFontSymbol(substSource, substDest, convertedText);
                            }

                            // The suggested name is the input's base name plus "_" and the
                            // destination font text. For example, notes.txt converted to a font
                            // shown as Arial gives notes_Arial, with .txt added as the default
                            // extension.
                            string fileName = Path.GetFileNameWithoutExtension(fu.GetFilePath()) + "_" + destinationFontCombo.Text;

                            SaveFileDialog fileSaveDlg = new SaveFileDialog();
                            fileSaveDlg.DefaultExt = ".txt";
                            fileSaveDlg.Filter = "Text File(*.txt)|*.txt";
                            fileSaveDlg.Title = "Select File Name for conversion";
                            fileSaveDlg.InitialDirectory = fu.GetFilePath();
                            fileSaveDlg.FileName = fileName;

                            outputText = convertedText.Trim();

                            if (fileSaveDlg.ShowDialog() == true)
                            {
                                // Creating and disposing a FileStream with FileMode.Create makes
                                // or empties the file. The writer then overwrites it in UTF-16
                                // with a byte order mark, matching how inputs are read.
                                FileStream fs1 = new FileStream(fileSaveDlg.FileName, FileMode.Create);
                                fs1.Dispose();
                                StreamWriter wr = new StreamWriter(fileSaveDlg.FileName, false, Encoding.Unicode);
                                wr.Write(outputText);
                                wr.Close();
                                wr.Dispose();
                            }
                        }
                    }
                }
                //To convert the Language in the table
                else if (rbFileUpload.IsChecked == true)
                {
                    // Table mode fetches the mapping again inside TranslateTable and makes its own
                    // no-mapping check.
                    TranslateTable();
                }
                else if (editRadio.IsChecked == true || rbResLocalization.IsChecked == true)
                {
                    // This branch serves both the typed-text option and the resource option. An
                    // empty source box leaves result empty, so the result box is cleared.
                    string temp = null;
                    string result = string.Empty;

                    using (new DisposableScope())
                    {
                        if (!string.IsNullOrEmpty(sourceTextBox.Text))
                        {
                            temp = sourceTextBox.Text;

                            // Same ordered pair loop as the file branch, but the text is not
                            // trimmed, so line breaks and spacing in the box survive.
                            for (int i = 0; i < value.Length; i += 2)
                            {

                                string substOrg1 = value[i];
                                string substDest1 = value[i + 1];

                                temp = mf.ReplaceFontSymbol(substOrg1, substDest1, temp);

                            }
                            result = temp;
                        }
                    }
                    // The result box is written even when nothing was converted.
                    resultTextBox.Text = result;
                }
            }
        }

        //To convert the table file selected in the second file box
        private void TranslateTable()
        {
            // Repeats the font lookup and mapping fetch of btnConvert_Click, so the method gives
            // the same mapping when called on its own.
            string sfontName = mf.Get_Font_Name(sourceFontCombo.Text.Trim());
            string dfontName = mf.Get_Font_Name(destinationFontCombo.Text.Trim());

            //Get substitute and value string from database for selected Source and Destination font
            FontMapper.FontMapping ff = mf.Fetch_Font(sfontName, dfontName);
            int iFetchStatus = ff.Font_Status;
            string substOrg = ff.Font_Subst;
            string[] value = substOrg.Split(new string[] { "*#*" }, StringSplitOptions.None);

            // With status 100 the message is shown and the method returns before the table file is
            // opened.
            if (iFetchStatus == 100)
            {
                Display_404_Error();
                return;
            }

            using (new DisposableScope())
            {
                if (!string.IsNullOrEmpty(fu1.GetFilePath()) && File.Exists(fu1.GetFilePath()))
                {
                    StreamReader swSource = new StreamReader(fu1.GetFilePath(), Encoding.Unicode);

                    string lineSource = "";
                    string outputText = "";
                    StringBuilder builder = new StringBuilder();
                    string SourceString = "";

                    // The first line is copied unchanged as a header. On an empty file ReadLine
                    // returns null, Append adds nothing, and the output below becomes an empty
                    // string.
                    lineSource = swSource.ReadLine();
                    builder.Append(lineSource);
                    builder.Append("\r\n");
                    while (!swSource.EndOfStream)
                    {
                        SourceString = "";
                        lineSource = swSource.ReadLine();
                        // Lines that, after trimming, start with "#*" or "##*" or are blank pass
                        // through untouched; both prefixes are listed because "##*" does not start
                        // with "#*". Every other line keeps its own spacing and gets every
                        // substitution pair.
                        if (lineSource.Trim().StartsWith("#*") || lineSource.Trim().StartsWith("##*") || lineSource.Trim() == "")
                        {
                            builder.Append(lineSource);
                            builder.Append("\r\n");
                        }

                        else
                        {
                            for (int i = 0; i < value.Length; i += 2)
                            {

                                string substSource = value[i];
                                string substDest = value[i + 1];
                                lineSource = mf.ReplaceFontSymbol(substSource, substDest, lineSource);

                            }
                            SourceString = lineSource;

                            builder.Append(SourceString);
                            builder.Append("\r\n");
                        }
                    }

                    // Every appended line ends in CRLF, so dropping the last two characters
                    // removes only the final break. For example, "H\r\nx\r\n" becomes "H\r\nx".
                    lineSource = builder.ToString();
                    swSource.Close();
                    outputText = lineSource.Substring(0, lineSource.Length - 2);


                    // Named like the file branch: the table file's base name, "_", then the
                    // destination font text.
                    string fileName = Path.GetFileNameWithoutExtension(fu1.GetFilePath()) + "_" + destinationFontCombo.Text;

                    SaveFileDialog fileSaveDlg = new SaveFileDialog();
                    fileSaveDlg.DefaultExt = ".txt";
                    fileSaveDlg.Filter = "Text File(*.txt)|*.txt";
                    fileSaveDlg.Title = "Select File Name for conversion";
                    fileSaveDlg.InitialDirectory = fu1.GetFilePath();
                    fileSaveDlg.FileName = fileName;


                    if (fileSaveDlg.ShowDialog() == true)
                    {
                        // Same create-then-overwrite UTF-16 write as the file branch.
                        FileStream fs1 = new FileStream(fileSaveDlg.FileName, FileMode.Create);
                        fs1.Dispose();
                        StreamWriter wr = new StreamWriter(fileSaveDlg.FileName, false, Encoding.Unicode);
                        wr.Write(outputText);
                        wr.Close();
                        wr.Dispose();
                    }
                }
            }
        }

        #region Self Functions

        /// <summary>
        /// Reruns the whole convert handler with a fresh RoutedEventArgs on each text change, so
        /// the result follows the source text. The checked option still decides which branch runs.
        /// </summary>
        private void ledit_TextChanged(object sender, TextChangedEventArgs e)
        {
            RoutedEventArgs rr = new RoutedEventArgs();
            btnConvert_Click(sender, rr);
        }

        /// <summary>
        /// Both selections are captured before either combo changes, so the destination receives
        /// the original source font. The previous result becomes the new source text and is
        /// converted back in the opposite direction.
        /// </summary>
        private void lp_Click(object sender, RoutedEventArgs e)
        {
            FontFamily tmpSource = (System.Windows.Media.FontFamily)sourceFontCombo.SelectedItem;
            FontFamily tmpDest = (System.Windows.Media.FontFamily)destinationFontCombo.SelectedItem;
            sourceFontCombo.SelectedItem = tmpDest;
            destinationFontCombo.SelectedItem = tmpSource;
            sourceTextBox.Text = resultTextBox.Text;
            btnConvert_Click(sender, e);
        }
        //Swap value between variables
        public void Swap<T>(ref T lhs, ref T rhs)
        {
            // Exchanges the two values through a temporary: with lhs 1 and rhs 2, the caller ends
            // with 2 and 1.
            T temp;
            temp = lhs;
            lhs = rhs;
            rhs = temp;
        }

        /// <summary>
        /// The HasItems check skips the event raised while populateCombo clears the combo, when
        /// there is no selection to act on. The index is stored globally before populateDest
        /// rebuilds the destination list.
        /// </summary>
        private void sourceFontCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sourceFontCombo.HasItems)
            {
                sourceTextBox.FontFamily = sourceFontCombo.SelectedItem as System.Windows.Media.FontFamily;
                GlobalState.TranslatorSourceFontIndex = sourceFontCombo.SelectedIndex;
                populateDest();
            }
        }

        /// <summary>
        /// Shows the result text in the chosen destination font. The event is ignored while the
        /// combo is empty, as it is during populateDest's Clear.
        /// </summary>
        private void destinationFontCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (destinationFontCombo.HasItems)
            {
                resultTextBox.FontFamily = destinationFontCombo.SelectedItem as System.Windows.Media.FontFamily;
            }
        }

        //Enable the controls that belong to the option selected in Radio button
        private void AllOption_Checked(object sender, RoutedEventArgs e)
        {
            // Both Checked and Unchecked call this handler, so it also runs for the button being
            // cleared. It keys only on the sender's Tag, never on IsChecked. Tag "0" is the file
            // option and "1" the table option; "2" enables the text boxes and font buttons but not
            // table saving.
            RadioButton rb = sender as RadioButton;
            switch (rb.Tag.ToString())
            {
                case "0":
                    fu.IsEnabled = true;
                    fu1.IsEnabled = false;
                    resultTextBox.IsEnabled = sourceTextBox.IsEnabled = false;
                    resourceGrid.Visibility = Visibility.Collapsed;
                    keyLabel.Visibility = Visibility.Collapsed;
                    increaseSourceFontButton.IsEnabled = decreaseSourceFontButton.IsEnabled = increaseResultFontButton.IsEnabled = decreaseResultFontButton.IsEnabled = saveTableButton.IsEnabled = false;
                    updateValueButton.Visibility = Visibility.Collapsed;
                    break;
                case "1":
                    fu.IsEnabled = false;
                    fu1.IsEnabled = true;
                    resultTextBox.IsEnabled = sourceTextBox.IsEnabled = false;
                    increaseSourceFontButton.IsEnabled = decreaseSourceFontButton.IsEnabled = increaseResultFontButton.IsEnabled = decreaseResultFontButton.IsEnabled = saveTableButton.IsEnabled = false;
                    updateValueButton.Visibility = Visibility.Collapsed;
                    resourceGrid.Visibility = Visibility.Collapsed;
                    keyLabel.Visibility = Visibility.Collapsed;
                    break;
                case "2":
                    fu.IsEnabled = false;
                    fu1.IsEnabled = false;
                    resultTextBox.IsEnabled = sourceTextBox.IsEnabled = true;
                    increaseSourceFontButton.IsEnabled = decreaseSourceFontButton.IsEnabled = increaseResultFontButton.IsEnabled = decreaseResultFontButton.IsEnabled = true;
                    saveTableButton.IsEnabled = false;
                    updateValueButton.Visibility = Visibility.Collapsed;
                    resourceGrid.Visibility = Visibility.Collapsed;
                    keyLabel.Visibility = Visibility.Collapsed;
                    break;
                case "3":
                    fu.IsEnabled = false;
                    fu1.IsEnabled = false;
                    resultTextBox.IsEnabled = sourceTextBox.IsEnabled = true;
                    // Only case "3" enables table saving and shows the update button, resource
                    // grid and key label, which the resource editing steps rely on.
                    increaseSourceFontButton.IsEnabled = decreaseSourceFontButton.IsEnabled = increaseResultFontButton.IsEnabled = decreaseResultFontButton.IsEnabled = saveTableButton.IsEnabled = true;
                    updateValueButton.Visibility = Visibility.Visible;
                    resourceGrid.Visibility = Visibility.Visible;
                    keyLabel.Visibility = Visibility.Visible;
                    break;
                // Any other Tag leaves every control as it was.
                default:
                    break;
            }
        }

        //To load the resource file with its English and Hindi values into the table
        private void btnBro_Click(object element, RoutedEventArgs e)
        {
            // Loads three key=value files into one grid. Language.txt, from the chosen file's
            // folder, gives the rows and KeyValues1; LangHindi.txt, from the same folder, fills
            // KeyValues2; the chosen file fills KeyValues3. Any exception, such as a missing
            // companion file, ends in a message box and leaves the grid as it was.
            string line = "";
            string SourceString = "";
            string tempval = "";
            string srLine = "";
            string hindiKey = "";
            string destKey = "";
            int index;
            int length;
            int count = 0;
            System.Windows.Forms.OpenFileDialog fbd = new System.Windows.Forms.OpenFileDialog();
            fbd.Filter = "Text Files (*.txt)|*.txt";
            try
            {
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Stored so btnSaveDataToPDF_Click can later reread this file for its key
                    // order.
                    dirLanguagePro = fbd.FileName;
                    // Everything before the last backslash is the folder, so the companion files
                    // must sit beside the chosen file.
                    string folder = dirLanguagePro.Substring(0, dirLanguagePro.LastIndexOf("\\"));

                    StreamReader srLanguage = new StreamReader(folder + "\\Language.txt", Encoding.Unicode);
                    StreamReader srHindi = new StreamReader(folder + "\\LangHindi.txt", Encoding.Unicode);
                    StreamReader sr = new StreamReader(fbd.FileName, Encoding.Unicode);

                    DataTable _LangTableData = new DataTable();
                    _LangTableData.Columns.AddRange(new DataColumn[]
                    {
                        new DataColumn("SNo", typeof(string)),
                        new DataColumn("Key", typeof(string)),
                        new DataColumn("KeyValues1", typeof(string)),
                        new DataColumn("KeyValues2", typeof(string)),
                        new DataColumn("KeyValues3", typeof(string))
                    });

                    // Only this first file creates rows, in file order, numbered from 1 by count.
                    // Lines starting with ";" and empty lines are skipped after trimming.
                    while (!srLanguage.EndOfStream)
                    {
                        line = srLanguage.ReadLine();
                        line = line.Trim();
                        if (!line.StartsWith(";") && line.Length != 0)
                        {
                            // The key is the trimmed text before the first "=" and the value is
                            // the trimmed rest. For "Title = Hello", index is 6, the key "Title "
                            // has length 6, and Substring(7, 13 - 6 - 1) gives " Hello", which
                            // trims to "Hello". A line without "=" makes Substring throw, and the
                            // catch reports it.
                            index = line.IndexOf('=');
                            length = line.Length;
                            SourceString = line.Substring(0, index);
                            tempval = line.Substring(index + 1, length - SourceString.Length - 1).Trim();
                            count = count + 1;
                            srLine = SourceString.Trim();
                            DataRow _NewRow = _LangTableData.NewRow();
                            // DataRow lookup by name falls back to a case-insensitive match, so
                            // "SNO" writes the SNo column.
                            _NewRow["SNO"] = count;
                            _NewRow["Key"] = srLine;
                            _NewRow["KeyValues1"] = tempval;
                            _NewRow["KeyValues2"] = "";
                            _NewRow["KeyValues3"] = "";
                            _LangTableData.Rows.Add(_NewRow);
                        }
                    }
                    srLanguage.Close();

                    hindiKey = "";
                    tempval = "";
                    // Unlike the first pass, these lines are not trimmed before the ";" and empty
                    // checks. Each key is matched against the existing rows by a linear scan. Keys
                    // absent from Language.txt are dropped, and the first matching row takes the
                    // value.
                    while (!srHindi.EndOfStream)
                    {
                        line = srHindi.ReadLine();
                        if (!line.StartsWith(";") && line.Length != 0)
                        {
                            index = line.IndexOf('=');
                            length = line.Length;
                            SourceString = line.Substring(0, index);
                            tempval = line.Substring(index + 1, length - SourceString.Length - 1).Trim();
                            hindiKey = SourceString.Trim();
                            for (int i = 0; i < _LangTableData.Rows.Count; i++)
                            {
                                if (hindiKey == _LangTableData.Rows[i]["Key"].ToString())
                                {
                                    _LangTableData.Rows[i]["KeyValues2"] = tempval;
                                    break;
                                }
                            }
                        }
                    }
                    srHindi.Close();

                    destKey = "";
                    tempval = "";
                    sr.BaseStream.Seek(0, SeekOrigin.Begin);
                    // Matched the same way as LangHindi.txt, filling KeyValues3 from the chosen
                    // file.
                    while (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        if (!line.StartsWith(";") && line.Length != 0)
                        {
                            index = line.IndexOf('=');
                            length = line.Length;
                            SourceString = line.Substring(0, index);
                            tempval = line.Substring(index + 1, length - SourceString.Length - 1).Trim();
                            destKey = SourceString.Trim();
                            for (int i = 0; i < _LangTableData.Rows.Count; i++)
                            {
                                if (destKey == _LangTableData.Rows[i]["Key"].ToString())
                                {
                                    _LangTableData.Rows[i]["KeyValues3"] = tempval;
                                    break;
                                }
                            }
                        }
                    }

                    // The source is cleared first so the grid rebuilds even if it was bound
                    // before; it then binds to the table's DefaultView.
                    mappingGrid.ItemsSource = null;
                    mappingGrid.ItemsSource = _LangTableData.DefaultView;
                    sr.Close();
                }
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }

        }

        #region Other functions

        /// <summary>
        /// Names both fonts through Convert.ToString of the selected items, which gives an empty
        /// string when nothing is selected.
        /// </summary>
        void Display_404_Error()
        {
            MessageBox.Show("Sorry!!! No Mapping Exists between \"" + Convert.ToString(sourceFontCombo.SelectedItem) + "\" and \"" + Convert.ToString(destinationFontCombo.SelectedItem) + "\". Please use Font Mapper to create it.", "Sorry", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }


        #endregion
        #endregion
        #endregion


        #region Button Events


        /// <summary>
        /// Detaches this control from the Panel returned by ArrayHelpers.FindAncestor.
        /// </summary>
        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
        }

        //To decrease the Font in the result TextBox
        private void btnExpand2_Click(object sender, RoutedEventArgs e)
        {

            // Stops at 1: a size of 12 becomes 11, and a size of exactly 1 stays 1.
            resultTextBox.FontSize = (resultTextBox.FontSize == 1) ? 1 : resultTextBox.FontSize - 1;
        }

        //To decrease the Font in the source TextBox
        private void btnExpand3_Click(object sender, RoutedEventArgs e)
        {
            sourceTextBox.FontSize = (sourceTextBox.FontSize == 1) ? 1 : sourceTextBox.FontSize - 1;
        }

        //To increase the Font in the result TextBox
        private void btnShrink2_Click(object sender, RoutedEventArgs e)
        {

            // No upper bound is applied; each click adds one point.
            resultTextBox.FontSize = resultTextBox.FontSize + 1;
        }

        //To increase the Font in the source TextBox
        private void btnShrink3_Click(object sender, RoutedEventArgs e)
        {
            sourceTextBox.FontSize = sourceTextBox.FontSize + 1;
        }


        //To save the translated values of the table in the order of the loaded file
        private void btnSaveDataToPDF_Click(object element, RoutedEventArgs e)
        {
            // Writes a UTF-16 text file. The loaded resource file is read again line by line, and
            // each key line is rewritten as key=KeyValues3 from the grid's table, so the output
            // follows the source file's order, not the grid's sort. Nothing happens until
            // btnBro_Click has set dirLanguagePro.
            System.IO.FileStream fs = null;
            System.IO.StreamWriter sw = null;
            System.Windows.Forms.SaveFileDialog fbd = new System.Windows.Forms.SaveFileDialog();
            fbd.Filter = "Text Files (*.txt)|*.txt";
            string rc = "";
            string srLine = "";

            if (!string.IsNullOrEmpty(dirLanguagePro) && fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                StreamReader sr = new StreamReader(dirLanguagePro, Encoding.Unicode);
                // Creating and closing the FileStream creates or empties the target before the
                // UTF-16 writer overwrites it.
                fs = new FileStream(fbd.FileName, FileMode.Create);
                fs.Close();
                sw = new StreamWriter(fbd.FileName, false, Encoding.Unicode);
                DataView tableData = (DataView)mappingGrid.ItemsSource;
                while (!sr.EndOfStream)
                {
                    rc = sr.ReadLine();
                    rc = rc.Trim();
                    // Only separator lines starting with ";----------" are copied. Other ";"
                    // comment lines and blank lines are left out of the output.
                    if (rc.StartsWith(";----------"))
                    {
                        sw.WriteLine(rc);
                    }
                    else if ((rc.Length != 0) && (!rc.StartsWith(";")))
                    {
                        var index = rc.IndexOf('=');
                        var SourceString = rc.Substring(0, index);
                        srLine = SourceString.Trim();


                        // Rows are searched in the underlying table. A key missing from the table
                        // is left out, and a duplicate key writes the first row's value.
                        for (int iCount = 0; iCount < tableData.Table.Rows.Count; iCount++)
                        {

                            if (srLine == tableData.Table.Rows[iCount]["Key"].ToString())
                            {
                                sw.WriteLine(tableData.Table.Rows[iCount]["Key"].ToString() + "=" + tableData.Table.Rows[iCount]["KeyValues3"].ToString());
                                break;
                            }


                        }

                    }
                }

                sw.Close();
            }
        }
        #region "Event for Language Translation control"
        /// <summary>
        /// Only display positions 2 and 3 react. With the table's columns in their own order these
        /// are KeyValues1 and KeyValues2, so KeyValues3 is filled through the result box rather
        /// than loaded here.
        /// </summary>
        private void mappingGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

            if ((mappingGrid.CurrentCell.Column.DisplayIndex > 1) && (mappingGrid.CurrentCell.Column.DisplayIndex < 4))
            {


                // The first selected cell supplies the row, and the current column's header text
                // is used as the column name in PopulateLangTranData.
                DataGridCellInfo item = mappingGrid.SelectedCells.ElementAt(0);
                DataRowView row1 = (DataRowView)item.Item;

                PopulateLangTranData(row1, mappingGrid.CurrentCell.Column.Header.ToString());

            }

        }

        //To write the edited value back to the table row of the selected key
        private void btnUpdateValue_Click(object sender, RoutedEventArgs e)
        {
            // Line breaks are stored as "*#*" so each value stays on one line in the saved
            // key=value file; PopulateLangTranData turns them back into CRLF. Afterwards the
            // result box itself shows the replaced text.
            resultTextBox.Text = resultTextBox.Text.Replace("\r\n", "*#*");
            DataView tableData = (DataView)mappingGrid.ItemsSource;
            for (int iCount = 0; iCount < tableData.Table.Rows.Count; iCount++)
            {
                // The key that PopulateLangTranData put in keyLabel picks the row, and only the
                // first match is updated.
                if (keyLabel.Content.ToString() == tableData.Table.Rows[iCount]["Key"].ToString())
                {
                    tableData.Table.Rows[iCount]["KeyValues3"] = resultTextBox.Text;
                    break;
                }
            }
            // Rebinding refreshes the grid so it shows the changed value.
            mappingGrid.ItemsSource = null;
            mappingGrid.ItemsSource = tableData;
        }

        /// <summary>
        /// The header must equal a DataTable column name or the lookup throws. The key goes to
        /// keyLabel so that btnUpdateValue_Click can find the row again.
        /// </summary>
        private void PopulateLangTranData(DataRowView row, string Columnhead)
        {
            keyLabel.Content = row.Row["Key"].ToString();
            sourceTextBox.Text = row.Row[Columnhead].ToString().Replace("*#*", "\r\n");
        }

        #endregion
        #endregion


    }
    #endregion
}
