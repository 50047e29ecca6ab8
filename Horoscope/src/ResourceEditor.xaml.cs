/*
 * Compares and edits two line-based resource text files in which each line is key=value and a
 * value holds several parts joined by "*#*". Each file is parsed into a DataTable of SNo, Key and
 * KeyValues rows and bound to its own grid. A chosen row is laid out in a FlowDocument, one
 * paragraph per part, in the font picked for that side. Text moves between the template, working
 * and preview documents through the symbol-pair lists returned by cs.LangFontValues. Save, delete
 * and shift write the preview text back into file 2 by copying a backup and rebuilding the whole
 * file from the grid rows. Comparison actions report part-count differences, keys present in only
 * one file and duplicate keys, and shared fields hold the font size, the position in the
 * difference list and two flags that silence event handlers while code updates the controls.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using System.Diagnostics;
using DallaRa;

///////////////////////////////////////////////////////////

namespace Horoscope
{
    public sealed partial class ResourceEditor : UserControl
    {
        /// <summary>
        /// InitializeComponent only builds the XAML controls. InitializeEditor must be called
        /// before any handler runs, because cs, fm and the font lists are only set up there and the
        /// handlers use them directly.
        /// </summary>
        public ResourceEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set once in InitializeEditor and null until then; the font lists, the on-screen
        /// conversions and the file conversion all call into this one instance.
        /// </summary>
        FontMapper cs;

        /// <summary>
        /// While true, the three font SelectionChanged handlers return at once. Code that clears,
        /// fills or selects combo box items sets it around that work, so no document is restyled
        /// part-way through. It starts false, so a selection made by the user takes effect.
        /// </summary>
        bool doEvents = false;
        /// <summary>
        /// Assigned in GetFontNames from GlobalState.BuildControlFontScheme. Only its TextFamily25
        /// is read, as the fixed font that comment lines and "%$&amp;" parts receive in every
        /// display method.
        /// </summary>
        ThemePalette fm;
        /// <summary>
        /// Point size given to every Run the display methods create. Only IncreaseFontButton and
        /// DecreaseFontButton change it, and both then redraw the template and preview.
        /// </summary>
        int fontSize;
        string splitValue;
        bool displayOnly1 = false; // if TRUE then display diff.
        /// <summary>
        /// Created on the first ShowDifferencesButton click and kept for the life of the control.
        /// Next and Previous index into it, so that click has to happen before either of them is
        /// used.
        /// </summary>
        DataTable dtDiff;
        /// <summary>
        /// Index of the dtDiff row currently shown. ShowDifferencesButton resets it to 0, and Next
        /// and Previous move it by one and clamp it at each end.
        /// </summary>
        int gCounter;
        bool misPrtFlag = false; // if TRUE then Show missing phrases, else show different phrases.
        /// <summary>
        /// True while code rewrites a document, so that WorkingRichTextBox_TextChanged ignores the
        /// change and does not convert the working text into the preview a second time.
        /// </summary>
        bool userControlFlag = false;
        ///////////////////////

        public void InitializeEditor()
        {
            // The FontMapper has to exist before the calls below, because DisplayLang and
            // displayFonts call into it.
            cs = new FontMapper();
            // GetFontNames comes before any display step because it assigns fm, whose TextFamily25
            // the display methods read.
            GetFontNames();
            // DisplayLang fills WorkingFontComboBox and selects its first entry.
            DisplayLang();
            // displayFonts reads WorkingFontComboBox.SelectedItem, so it has to follow
            // DisplayLang.
            displayFonts();
            LoadLanguageList();
            // Only colours and grid header styles are applied here; the fontSize field is not
            // touched. It runs last, after GetFontNames has applied the scheme these colours come
            // from.
            setFontSize();
        }
        ///////////////////////

        private void setFontSize()
        {
            // Every brush is a new SolidColorBrush built from the current GlobalState.FontScheme,
            // so calling this again after the scheme changes recolours the whole control. Buttons
            // share one foreground/background pair, text boxes and combo boxes share another, and
            // all five grids share a third.
            Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            TitleLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

            BrowseFile1Button.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            BrowseFile1Button.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            BrowseFile2Button.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            BrowseFile2Button.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            ClearButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ClearButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            File1PathBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            File1PathBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);

            File2PathBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            File2PathBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);

            File1Grid.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            File1Grid.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            // The row background equals the grid background, so rows are not shaded apart from the
            // empty area of the grid.
            File1Grid.RowBackground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            File1Grid.ColumnHeaderStyle = LanguageHelpers.ControlStyle();
            File1Grid.RowHeaderStyle = LanguageHelpers.ControlStyle();
            File1Grid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            File1Grid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);

            File2Grid.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            File2Grid.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            File2Grid.RowBackground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            File2Grid.ColumnHeaderStyle = LanguageHelpers.ControlStyle();
            File2Grid.RowHeaderStyle = LanguageHelpers.ControlStyle();
            File2Grid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            File2Grid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);

            MissingInFile2Grid.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            MissingInFile2Grid.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            MissingInFile2Grid.RowBackground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            MissingInFile2Grid.ColumnHeaderStyle = LanguageHelpers.ControlStyle();
            MissingInFile2Grid.RowHeaderStyle = LanguageHelpers.ControlStyle();
            MissingInFile2Grid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            MissingInFile2Grid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);

            DifferencesGrid.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            DifferencesGrid.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            DifferencesGrid.RowBackground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            DifferencesGrid.ColumnHeaderStyle = LanguageHelpers.ControlStyle();
            DifferencesGrid.RowHeaderStyle = LanguageHelpers.ControlStyle();
            DifferencesGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            DifferencesGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);

            MissingInFile1Grid.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            MissingInFile1Grid.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            MissingInFile1Grid.RowBackground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            MissingInFile1Grid.ColumnHeaderStyle = LanguageHelpers.ControlStyle();
            MissingInFile1Grid.RowHeaderStyle = LanguageHelpers.ControlStyle();
            MissingInFile1Grid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            MissingInFile1Grid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);

            // Labels only get a foreground; their background stays the control background set at
            // the top of this method.
            SerialLabel1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            SerialLabel2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            KeyLabel1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            KeyLabel2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            RowNumberLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            FontLabel1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            FontLabel2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            Font1ComboBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            Font1ComboBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);

            WorkingFontComboBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            WorkingFontComboBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);

            Font2ComboBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            Font2ComboBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);

            SerialBox1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            SerialBox1.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);

            SerialBox2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            SerialBox2.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);

            KeyBox1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            KeyBox1.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);

            KeyBox2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            KeyBox2.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);

            DifferenceCountLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            RowNumberBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            RowNumberBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);

            ApplyFont1Button.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ApplyFont1Button.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            ApplyFont2Button.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ApplyFont2Button.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            ShowMissingButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ShowMissingButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            ShowComparisonButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ShowComparisonButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            ShowDifferencesButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ShowDifferencesButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            PreviousButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            PreviousButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            NextButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            NextButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            DeleteKeyButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            DeleteKeyButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            ShiftKeyButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ShiftKeyButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            IncreaseFontButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            IncreaseFontButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            DecreaseFontButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            DecreaseFontButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            SaveKeyButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            SaveKeyButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            ConvertFile1Button.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ConvertFile1Button.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            ApplyWorkingFontButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            ApplyWorkingFontButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            CloseButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            CloseButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            // for FlowDocument ////

            TemplateDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            // The three documents share one text colour. Runs added later by the display methods
            // set a font family and size but no brush, so they inherit this colour.
            WorkingDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            PreviewDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
        }
        ///////////////////////

        private void DisplayLang()
        {
            // Fills WorkingFontComboBox with the font names stored in the Translation table that
            // are installed on the machine, then adds the fixed Leo names, and selects the first
            // entry. Any exception, such as a failed query, is shown in a message box together
            // with this method's name.
            try
            {
                // doEvents stays true across the Items.Clear and the SelectedIndex change below,
                // so WorkingFontComboBox_SelectionChanged is not run while the list is rebuilt.
                doEvents = true;
                WorkingFontComboBox.Items.Clear();
                // Font2ComboBox is emptied here as well; displayFonts refills it straight after.
                Font2ComboBox.Items.Clear();
                string sFontName = "";
                string[] sArray = new string[] { };

                // The UNION merges both font-name columns into one list without duplicates. The
                // result column takes the name of the first SELECT, which is why every row is read
                // through Source_font_name below.
                DataTable dt = DBModule.GetDataTable("select Source_font_name from Translation Union select destination_font_name  from Translation order by Source_font_name", "LeoMaster", true);

                // When the query returns no rows, neither the Translation names nor the fixed Leo
                // names are added, and the combo box stays empty.
                var i = dt.Rows.Count;
                if (i > 0)
                {
                    for (int j = 0; j < i; j++)
                    {
                        sFontName = Convert.ToString(dt.Rows[j]["Source_font_name"]);
                        // One stored value can yield several names. Each entry of the array
                        // returned by cs.SplitValuesForFontNames is matched against the installed
                        // font families below.
                        sArray = cs.SplitValuesForFontNames(sFontName);
                        foreach (var s in sArray)
                        {
                            // Only names from the Translation table that are installed as system
                            // fonts are listed; the fixed Leo names are then added whether
                            // installed or not.
                            foreach (var s1 in Fonts.SystemFontFamilies.OrderBy(f => f.Source))
                            {
                                // Matching is exact, case-sensitive equality with
                                // FontFamily.Source. Items.Contains keeps a name that appears in
                                // several rows, or in several stored values, from being listed
                                // more than once.
                                if (s1.Source == s && !WorkingFontComboBox.Items.Contains(s1.Source))
                                    WorkingFontComboBox.Items.Add(s1.Source);
                            }
                        }
                    }

                    // This list is repeated in displayFonts and nearly repeated in
                    // LoadLanguageList, which ends with LeoTamil instead of LeoPalmTamil and has
                    // no LeoMalayalam. A change to one list does not reach the others.
                    var otherFonts = new[]
                    {
                        "LeoPalmEng01", "LeoPalmHindi", "LeoPalmHindi01K010", "LeoPalmGuj01", "LeoPalmGuj", "LeoPunjabi", "LeoBengali",
                        "LeoTelugu", "LeoOrriya", "LeoPalmTamil", "LeoMalayalam"
                    };
                    foreach (var otherFont in otherFonts)
                    {
                        // The Contains check keeps a Leo name that was already added from the
                        // Translation table from being listed twice.
                        if (!WorkingFontComboBox.Items.Contains(otherFont.ToString()))
                            WorkingFontComboBox.Items.Add(otherFont.ToString());
                    }
                }
                // displayFonts depends on this selection. doEvents is still true at this point, so
                // selecting the entry does not restyle the working document.
                if (WorkingFontComboBox.Items.Count > 0)
                    WorkingFontComboBox.SelectedIndex = 0;

                doEvents = false;
            }
            catch (Exception e)
            {
                // new StackFrame().GetMethod() returns the method that is running, here
                // DisplayLang, so the message also tells the user which step failed.
                MessageBox.Show(e.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        ///////////////////////

        private void displayFonts()
        {
            string langName;
            string fileFontName;
            string[] fontNames = new string[] { };
            string[] fArr;

            // Fills Font2ComboBox with the installed fonts listed for the working font's language,
            // then with the fixed Leo names, and selects the first entry. Any exception is shown
            // in a message box with this method's name.
            try
            {
                Font2ComboBox.Items.Clear();
                // This runs after DisplayLang and throws when WorkingFontComboBox has no items,
                // since SelectedItem is null then.
                langName = cs.FontInFileName(WorkingFontComboBox.SelectedItem.ToString());
                // The selected working font is first passed through cs.FontInFileName, and that
                // result is given to cs.LangFileFonts to get the list of stored font names to
                // match.
                fontNames = cs.LangFileFonts(langName);
                var j = fontNames.Length;
                fileFontName = "";
                // When that list is empty, nothing is added, not even the fixed names, so
                // Font2ComboBox stays empty after the Clear above.
                if (j > 0)
                {
                    for (int i = 0; i < j; i++)
                    {
                        fileFontName = fontNames[i];
                        fArr = cs.SplitValuesForFontNames(fileFontName);
                        foreach (var s in fArr)
                        {
                            foreach (var s1 in Fonts.SystemFontFamilies.OrderBy(f => f.Source))
                            {
                                // The same exact, case-sensitive match against installed families
                                // as in DisplayLang, and Contains again keeps each name to a
                                // single entry.
                                if (s1.Source == s && !Font2ComboBox.Items.Contains(s1.Source))
                                    Font2ComboBox.Items.Add(s1.Source);
                            }
                        }
                    }

                    var otherFonts = new[]
                    {
                        "LeoPalmEng01", "LeoPalmHindi", "LeoPalmHindi01K010", "LeoPalmGuj01", "LeoPalmGuj", "LeoPunjabi", "LeoBengali",
                        "LeoTelugu", "LeoOrriya", "LeoPalmTamil", "LeoMalayalam"
                    };
                    // The doEvents flag blocks SelectionChanged handlers while the lists are
                    // filled and selected.
                    doEvents = true;
                    foreach (var otherFont in otherFonts)
                    {
                        if (!Font2ComboBox.Items.Contains(otherFont.ToString()))
                            Font2ComboBox.Items.Add(otherFont.ToString());
                    }
                    doEvents = false;
                }

                // The first entry is selected under doEvents, so Font2ComboBox_SelectionChanged
                // does not restyle PreviewDocument during start-up.
                if (Font2ComboBox.Items.Count > 0)
                {
                    doEvents = true;
                    Font2ComboBox.SelectedIndex = 0;
                    doEvents = false;
                }
            }
            catch (Exception e)
            {
                // The message carries the name of this method, so a start-up failure here can be
                // told apart from one in DisplayLang.
                MessageBox.Show(e.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        //////////////////////////

        public void LoadLanguageList()
        {
            // Font1ComboBox is filled only from this fixed list, never from the database or from
            // the installed fonts, so it can offer fonts that are not on the machine. Some names
            // that displayFontNames selects, such as LeoBengali01, LeoPalmTamil and LeoMalayalam,
            // do not appear in this list.
            string[] sArray = { "LeoPalmEng01", "LeoPalmHindi", "LeoPalmHindi01K010", "LeoPalmGuj01", "LeoPalmGuj", "LeoPunjabi", "LeoBengali", "LeoTelugu", "LeoOrriya", "LeoTamil" };
            // doEvents is on for the Clear and the SelectedIndex change, so
            // Font1ComboBox_SelectionChanged does not run. Because the method is public, it can
            // also be called later to reset Font1 to its first entry.
            doEvents = true;
            Font1ComboBox.Items.Clear();
            foreach (var s in sArray)
            {
                Font1ComboBox.Items.Add(s.ToString());
            }
            Font1ComboBox.SelectedIndex = 0;
            doEvents = false;
        }
        ///////////////////////////

        private void GetFontNames()
        {
            // The scheme name is read from the fontmaster row that is marked selected for English,
            // stored in GlobalState and then applied, and fm is built from the applied scheme.
            // These three steps have to stay in this order.
            GlobalState.FontSchemeName = GlobalState.GetFirstDataValue("Select schname from fontmaster where schlang='English' and schselect=1");
            GlobalState.ApplyFontScheme();
            fm = GlobalState.BuildControlFontScheme();
        }
        //////////////////////////

        private void DisplayFindResult()
        {
            // Redraws the file 1 row whose SNo matches the number in SerialBox1, in
            // TemplateDocument with the Font 1 font. Nothing happens when file 1 is not loaded or
            // when the box is empty or not a whole number.
            int sNo;
            if (File1Grid.ItemsSource != null && SerialBox1.Text != "" && int.TryParse(SerialBox1.Text.Trim(), out sNo))
            {
                DataView dv = (DataView)File1Grid.ItemsSource;
                // sNo is a parsed int, so the filter is always of the form SNo=<number>. Each load
                // numbers its rows with a counter that rises by one per row, so at most one row
                // can match.
                DataRow[] foundRows = dv.Table.Select("SNo=" + sNo);
                if (foundRows.Length > 0)
                {
                    string sVal = foundRows[0]["KeyValues"].ToString();
                    // The row's own key is passed, so a comment row, which has an empty key, is
                    // shown unsplit in the fixed font.
                    DisplayResourceLine(Font1ComboBox.Text.Trim(), sVal, foundRows[0]["Key"].ToString(), ref TemplateDocument);
                }
            }
        }
        ///////////////////////

        private void DisplayFindResult2()
        {
            // Does for file 2 what DisplayFindResult does for file 1, using SerialBox2, File2Grid,
            // Font2ComboBox and PreviewDocument. Redrawing the preview discards any edits in it
            // that have not been saved.
            int sNo;
            if (File2Grid.ItemsSource != null && SerialBox2.Text != "" && int.TryParse(SerialBox2.Text.Trim(), out sNo))
            {
                DataView dv = (DataView)File2Grid.ItemsSource;
                DataRow[] foundRows = dv.Table.Select("SNo=" + sNo);
                if (foundRows.Length > 0)
                {
                    string sVal = foundRows[0]["KeyValues"].ToString();
                    DisplayResourceLine(Font2ComboBox.Text.Trim(), sVal, foundRows[0]["Key"].ToString(), ref PreviewDocument);
                }
            }
        }
        ////////////////////

        private void DisplayResourceLine(string langName, string lineValue, string lineKey, ref FlowDocument fd)
        {
            // Replaces the whole content of fd with one resource line. A comment or empty value
            // becomes a single paragraph; any other value becomes one paragraph per part. fd is
            // only changed through its Blocks, and the ref is never reassigned.
            string[] arr;

            // Because && binds tighter than ||, this reads as (comment with no key) or empty
            // value. Such lines are shown as one paragraph in the fixed font, unsplit.
            if (lineValue.StartsWith(";") && lineKey == "" || lineValue == "")
            {
                // Clearing first means the document holds exactly this line afterwards; earlier
                // paragraphs, including unsaved edits, are dropped.
                fd.Blocks.Clear();
                var docRun = new Run();
                {
                    var withBlock = docRun;
                    withBlock.FontFamily = fm.TextFamily25;
                    withBlock.FontSize = fontSize;
                    withBlock.Text = lineValue;
                }
                fd.Blocks.Add(new Paragraph(docRun));
                return;
            }

            string sValue = lineValue;
            // Each "*#*"-separated value becomes its own paragraph. The writers in SaveKey and
            // ShiftKey rely on this one-paragraph-per-value layout.
            arr = sValue.Split(new[] { splitValue }, StringSplitOptions.None);

            fd.Blocks.Clear();
            for (int i = 0, loopTo = arr.Length - 1; i <= loopTo; i++)
            {
                var docRun = new Run();
                docRun.FontSize = fontSize;
                // The test is StartsWith on the part as stored, so a part with a space before
                // "%$&" gets langName's font. new FontFamily(langName) does not check that the
                // font is installed; WPF draws the text in a fallback font when it is missing.
                if (arr[i].StartsWith(@"%$&"))
                    docRun.FontFamily = fm.TextFamily25;
                else
                    docRun.FontFamily = new FontFamily(langName);
                {
                    var withBlock1 = docRun;
                    withBlock1.Text = arr[i];
                    fd.Blocks.Add(new Paragraph(docRun));
                }
            }
        }
        //////////////////////////

        private void DisplayLineChanges(string langWorking, string lineKey, ref FlowDocument fd)
        {
            // Restyles the Runs already in fd without changing their text. Comment lines with an
            // empty key and "%$&" parts get the fixed font, and every other paragraph switches to
            // langWorking. This overload is used when only a font combo box changes; the
            // five-parameter overload rebuilds the text through the symbol mapping.
            foreach (Paragraph block in fd.Blocks)
            {
                // Every block must be a Paragraph whose first inline is a Run, which is what
                // DisplayResourceLine builds; anything else throws.
                var blockRun = (Run)block.Inlines.FirstInline;
                var sVal = blockRun.Text;
                // fontSize is applied again here, so a size change made since the line was drawn
                // also takes effect.
                blockRun.FontSize = fontSize;
                // Each paragraph is tested on its own against the caller's lineKey. When the key
                // box is empty, a later part of a value that happens to begin with ";" also gets
                // the fixed font.
                if (sVal.StartsWith(";") && lineKey == "" || sVal.StartsWith(@"%$&"))
                    blockRun.FontFamily = fm.TextFamily25;
                else
                    blockRun.FontFamily = new FontFamily(langWorking);
            }
        }
        ///////////////////////

        private void DisplayNoMapping(string langA, string langB)
        {
            // The Asterisk image is the information icon. The call blocks until OK is pressed, and
            // every caller returns right after it without touching the target document.
            MessageBox.Show("Sorry!!! No Mapping Exists between \"" + langA + "\" and \"" + langB + "\". Please use Font Mapper to create it.", "Sorry", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
        ///////////////////////

        private void ApplyFont1Button_Click(object sender, RoutedEventArgs e)
        {
            // Converts the template (file 1) line from the Font 1 language into the working
            // language and writes it into WorkingDocument. userControlFlag is raised around the
            // call so that rewriting WorkingDocument does not start the automatic copy from the
            // working box into the preview.
            userControlFlag = true;
            // Both combo texts go through cs.FontInFileName first. Those results are what the
            // mapping lookup receives and what the new Runs use as their FontFamily.
            string s1 = cs.FontInFileName(Font1ComboBox.Text.Trim());
            string s2 = cs.FontInFileName(WorkingFontComboBox.Text.Trim());
            // KeyBox1 decides, through the comment rule, which template paragraphs keep the fixed
            // font in the working copy.
            DisplayLineChanges(s1, s2, KeyBox1.Text, ref WorkingDocument, ref TemplateDocument);
            userControlFlag = false;
        }
        ///////////////////////

        private void DisplayLineChanges(string langA, string langB, string lineKey, ref FlowDocument fdTo, ref FlowDocument fdFrom)
        {
            // Rebuilds fdTo from fdFrom paragraph by paragraph. Each Run's text is passed through
            // every symbol pair for langA to langB and given langB's font. A "%$&" part keeps its
            // text and gets the fixed font, and a comment line gets the fixed font but is still
            // mapped. fdFrom is only read, while fdTo is cleared first, so its earlier content is
            // lost.
            FontMapper.FontMapping fontLang;
            int val;
            string[] arr;

            // The lookup is for the direction langA to langB. A null result ends the call before
            // fdTo is touched.
            fontLang = cs.LangFontValues(langA, langB);
            if (fontLang == null)
            {
                DisplayNoMapping(langA, langB);
                return;
            }
            // totalFonts is used only for the 100 check below. The number of pairs applied comes
            // from the length of the split array, not from this count.
            val = fontLang.totalFonts;
            // fontNames holds alternating from/to symbols joined by "*#*"; pairs are read at even
            // indexes. An odd count would make arr[x + 1] go out of range.
            arr = fontLang.fontNames.Split(new[] { "*#*" }, StringSplitOptions.None);

            // A totalFonts value of 100 is treated the same as a missing mapping, and the copy is
            // left unchanged.
            if (val == 100)
            {
                DisplayNoMapping(langA, langB);
                return;
            }

            string sNewValue = null;

            using (new DisposableScope())
            {
                // fdTo is cleared before fdFrom is read. Every caller passes two different
                // documents, so the source is still intact when the loop reads it.
                fdTo.Blocks.Clear();

                for (int i = 0, loopTo = fdFrom.Blocks.Count - 1; i <= loopTo; i++)
                {
                    // Only the first inline of each paragraph is read. Other inlines are ignored,
                    // and a paragraph whose first inline is not a Run is left out of fdTo.
                    if (((Paragraph)fdFrom.Blocks.ElementAt(i)).Inlines.FirstInline is Run)
                    {
                        var docFromRun = (Run)((Paragraph)fdFrom.Blocks.ElementAt(i)).Inlines.FirstInline;
                        sNewValue = docFromRun.Text;
                        var docRun = new Run();
                        docRun.FontSize = fontSize;
                        // Comment lines (";" with an empty key) and "%$&" segments use
                        // fm.TextFamily25 rather than the target font.
                        if (sNewValue.StartsWith(";") && lineKey == "" || sNewValue.StartsWith("%$&"))
                        {
                            docRun.FontFamily = fm.TextFamily25;
                        }
                        else
                            docRun.FontFamily = new FontFamily(langB);
                        // Segments starting with "%$&" are kept as they are and shown in the fixed
                        // font; only the other segments are mapped.
                        if (!sNewValue.StartsWith(@"%$&"))
                        {
                            // Each pair is applied to the result of the one before, in stored
                            // order. This is the same work that the private
                            // ReplaceFontSymbols(arr, value) helper does for the file conversion.
                            for (int x = 0, loopTo1 = arr.Length - 1; x <= loopTo1; x += 2)
                            {
                                string a = arr[x];
                                string b = arr[x + 1];
                                sNewValue = cs.ReplaceFontSymbols(a, b, sNewValue);
                            }
                        }
                        docRun.Text = sNewValue;

                        fdTo.Blocks.Add(new Paragraph(docRun));
                    }
                }
            }
            // userControlFlag is cleared here as well as by the caller, so once this returns the
            // working box reacts to user typing again.
            userControlFlag = false;
        }
        //////////////////////////////

        private void ApplyFont2Button_Click(object sender, RoutedEventArgs e)
        {
            // The same conversion from the file 2 side: the preview line is mapped from the Font 2
            // language into the working language and written into WorkingDocument, with KeyBox2
            // deciding the comment rule.
            userControlFlag = true;
            string s1 = cs.FontInFileName(Font2ComboBox.Text.Trim());
            string s2 = cs.FontInFileName(WorkingFontComboBox.Text.Trim());
            DisplayLineChanges(s1, s2, KeyBox2.Text, ref WorkingDocument, ref PreviewDocument);
            userControlFlag = false;
        }
        //////////////////////

        private void ApplyWorkingFontButton_Click(object sender, RoutedEventArgs e)
        {
            // The reverse direction: the working text is mapped from the working language into the
            // Font 2 language and replaces PreviewDocument, which SaveKey and ShiftKey later write
            // into file 2. It also runs on every user edit in the working box, where it is called
            // with a null sender and null arguments, neither of which this method reads.
            userControlFlag = true;
            string s1 = cs.FontInFileName(WorkingFontComboBox.Text.Trim());
            string s2 = cs.FontInFileName(Font2ComboBox.Text.Trim());
            DisplayLineChanges(s1, s2, KeyBox2.Text, ref PreviewDocument, ref WorkingDocument);
            userControlFlag = false;
        }
        /////////////////////////////

        private void WorkingRichTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Edits made by the user in the working box are mapped straight into the preview for
            // Font 2. Changes made by code set userControlFlag first, so they do not start this
            // chain again.
            if (userControlFlag)
                return;
            // The conversion writes into PreviewDocument, so nothing is done until that field is
            // set.
            if (PreviewDocument == null)
                return;

            // Each edit reruns the mapping over every working paragraph and rebuilds the preview
            // from scratch, so any edit typed only into the preview is overwritten by the next
            // change in the working box.
            ApplyWorkingFontButton_Click(null, null);
        }
        /////////////////////////////

        private void IncreaseFontButton_Click(object sender, RoutedEventArgs e)
        {
            // The shown lines are rebuilt so the new size takes effect. Decreases stop at 1,
            // since a font size must be positive.
            fontSize += 1;
            // Both redraws rebuild their documents from the grid rows, so unsaved text in the
            // template and preview is replaced by the stored values. WorkingDocument is not
            // redrawn and keeps its old size until a font change or conversion touches it.
            DisplayFindResult();
            DisplayFindResult2();
        }
        /////////////////////////////

        private void DecreaseFontButton_Click(object sender, RoutedEventArgs e)
        {
            // The button never takes the size below 1; at 1, a click only redraws the two lines.
            if (fontSize > 1)
                fontSize -= 1;
            DisplayFindResult();
            DisplayFindResult2();
        }
        /////////////////////////////

        private void displayFontNames(string filePath, ref ComboBox cmbFont)
        {
            // Picks the font for a newly opened file from its bare file name. The match is exact
            // and case-sensitive, so "language.txt" selects nothing. Several files share a font:
            // LangHindi, LangMarathi and LangNepali all give LeoPalmHindi, and Language and
            // LangSpanish both give LeoPalmEng01.
            string[] fileNames = { "Language.txt", "LangHindi.txt", "LangGujarati.txt", "LangPunjabi.txt", "LangMarathi.txt", "LangNepali.txt", "LangBengali.txt", "LangOriya.txt", "LangSpanish.txt", "LangMalayalam.txt", "LangTamil.txt", "LangTelugu.txt" };
            string[] fontNames = { "LeoPalmEng01", "LeoPalmHindi", "LeoPalmGuj", "LeoPunjabi", "LeoPalmHindi", "LeoPalmHindi", "LeoBengali01", "LeoOrriya", "LeoPalmEng01", "LeoMalayalam", "LeoPalmTamil", "LeoTelugu" };

            // Everything after the last backslash is used. With no backslash, LastIndexOf returns
            // -1, so the whole path is compared.
            string fileName = filePath.Substring(filePath.LastIndexOf("\\") + 1);
            // Both arrays must stay the same length and in the same order.
            for (int i = 0; i < fileNames.Length; i++)
            {
                // Font 1 or Font 2 is picked from the file name alone, by matching index in the
                // two arrays. Unknown names leave the current selection.
                if (fileName == fileNames[i])
                    cmbFont.SelectedItem = fontNames[i];
            }
        }
        /////////////////////////////

        private void ConvertFile1Button_Click(object sender, RoutedEventArgs e)
        {
            // Writes a converted copy of all of file 1 to a file the user chooses. Neither the
            // file 1 grid nor file 1 on disk is changed.
            SaveConvertedFile1();
        }
        /////////////////////////////

        private void SaveConvertedFile1()
        {
            // Converts every keyed row of File1Grid from the Font 1 language to the Font 2
            // language and writes the result as UTF-16 text, one line per grid row in load order.
            // Each value is split into "*#*" parts and each part on literal "\r\n\r\n" and then
            // "\r\n" escapes. Only the innermost pieces go through the symbol pairs, so the
            // separators are written back as they were.
            DataView dtView;
            string sValue;
            string sKey;
            int fileX; // Counter for file value loop
            string[] arr;

            FileStream fs;
            try
            {
                // The direction is fixed: Font 1 is the source and Font 2 the target, so
                // Font2ComboBox has to name the language the output file is meant for.
                var sFontLangName = cs.FontInFileName(Font1ComboBox.Text.Trim());
                var sFontName = cs.FontInFileName(Font2ComboBox.Text.Trim());

                FontMapper.FontMapping fontLang;
                int val;
                fontLang = cs.LangFontValues(sFontLangName, sFontName);
                // If no mapping exists, fontLang is null and this line throws; the message is then
                // shown by the catch.
                val = fontLang.totalFonts;
                arr = fontLang.fontNames.Split(new[] { "*#*" }, StringSplitOptions.None);

                if (val == 100)
                {
                    DisplayNoMapping(sFontLangName, sFontName);
                    return;
                }

                StreamWriter file = null;
                // These are verbatim strings. newLine1 is the four characters backslash, r,
                // backslash, n rather than a real line break, twoSlash is two backslashes, and
                // oneSlash is a single backslash.
                string newLine1 = @"\r\n";
                string newLine2 = @"\r\n\r\n";
                string splitVal = "*#*";
                string twoSlash = @"\\";
                string oneSlash = @"\";
                string strVal = "%$&";

                System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog1.Filter = "Text Files (*.txt)|*.txt";

                // Cancelling the dialog skips all of the writing below.
                if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    using (new DisposableScope())
                    {
                        // Opening and closing the FileStream creates the file when it does not
                        // exist. The StreamWriter that follows, with append set to false, then
                        // truncates it and writes from the start.
                        fs = new FileStream(saveFileDialog1.FileName, FileMode.OpenOrCreate);
                        fs.Close();
                        // Output is UTF-16 (Encoding.Unicode), which matches the encoding
                        // DataTableFromFile1 reads with, so a converted file can be loaded back.
                        file = new StreamWriter(saveFileDialog1.FileName, false, Encoding.Unicode);

                        // File 1 has to be loaded. Otherwise the view is null, the row access
                        // below throws, and the catch shows the message.
                        dtView = (DataView)File1Grid.ItemsSource;

                        sValue = "";
                        sKey = "";

                        string[] splitLine;
                        string[] fileValue;
                        string[] lineParts;
                        string valueLine = "";

                        // Rows are read from the DataTable behind the view, not from the view
                        // itself, so sorting the grid does not change the output order.
                        for (int i = 0, loopTo = dtView.Table.Rows.Count - 1; i <= loopTo; i++)
                        {
                            // Comment rows and blank rows are written verbatim; every other row is
                            // rebuilt as key=converted value.
                            if (dtView.Table.Rows[i]["KeyValues"].ToString().StartsWith(";") && dtView.Table.Rows[i]["Key"].ToString() == "" || dtView.Table.Rows[i]["KeyValues"].ToString() == "")
                            {
                                // A comment row is written as its whole trimmed line. A blank row
                                // is an empty string, which WriteLine turns into an empty line.
                                sValue = dtView.Table.Rows[i]["KeyValues"].ToString();
                            }
                            else
                            {
                                sKey = dtView.Table.Rows[i]["Key"].ToString();
                                valueLine = dtView.Table.Rows[i]["KeyValues"].ToString();

                                // The parts are joined again with the same "*#*" further down, so
                                // every value keeps its part count.
                                splitLine = valueLine.Split(new[] { splitVal }, StringSplitOptions.None);

                                for (int j = 0, loopTo1 = splitLine.Length - 1; j <= loopTo1; j++)
                                {
                                    // Segments that are empty, or that start with "%$&" after
                                    // trimming, are written unchanged.
                                    if ((splitLine[j].Trim().StartsWith(strVal) == false) && string.IsNullOrEmpty(splitLine[j].Trim()) == false)
                                    {
                                        // Values may hold literal "\r\n" escapes, not real line
                                        // breaks. The text is split on the double escape first,
                                        // then on the single escape, so the separators are never
                                        // passed to the mapping and come back unchanged on rejoin.
                                        // Each piece also has "\\" reduced to "\" before mapping.
                                        if (splitLine[j].Contains(newLine2))
                                        {
                                            // Example: "A\r\n\r\nB\r\nC", with literal escapes,
                                            // splits into "A" and "B\r\nC", and the second piece
                                            // splits again into "B" and "C". A, B and C are each
                                            // mapped, and the pieces are joined back in the same
                                            // layout.
                                            fileValue = splitLine[j].Split(new[] { newLine2 }, StringSplitOptions.None);
                                            for (fileX = 0; fileX <= fileValue.Length - 1; fileX++)
                                            {
                                                if (fileValue[fileX].Contains(newLine1))
                                                {
                                                    lineParts = fileValue[fileX].Split(new[] { newLine1 }, StringSplitOptions.None);
                                                    for (int a1 = 0, loopTo2 = lineParts.Length - 1; a1 <= loopTo2; a1++)
                                                    {
                                                        // The backslash reduction happens before mapping and
                                                        // is not reversed, so a stored "\\" is written to
                                                        // the new file as a single "\".
                                                        lineParts[a1] = lineParts[a1].Replace(twoSlash, oneSlash);
                                                        lineParts[a1] = ReplaceFontSymbols(arr, lineParts[a1]);
                                                    }
                                                    fileValue[fileX] = string.Join(newLine1, lineParts);
                                                }
                                                else
                                                {
                                                    fileValue[fileX] = fileValue[fileX].Replace(twoSlash, oneSlash);
                                                    fileValue[fileX] = ReplaceFontSymbols(arr, fileValue[fileX]);
                                                }
                                            }
                                            splitLine[j] = string.Join(newLine2, fileValue);
                                        }
                                        else if (splitLine[j].Contains(newLine1))
                                        {
                                            fileValue = splitLine[j].Split(new[] { newLine1 }, StringSplitOptions.None);
                                            for (fileX = 0; fileX <= fileValue.Length - 1; fileX++)
                                            {
                                                fileValue[fileX] = fileValue[fileX].Replace(twoSlash, oneSlash);
                                                fileValue[fileX] = ReplaceFontSymbols(arr, fileValue[fileX]);
                                            }
                                            splitLine[j] = string.Join(newLine1, fileValue);
                                        }
                                        else
                                        {
                                            splitLine[j] = splitLine[j].Replace(twoSlash, oneSlash);
                                            splitLine[j] = ReplaceFontSymbols(arr, splitLine[j]);
                                        }
                                    }
                                }
                                valueLine = string.Join(splitVal, splitLine);
                                sValue = sKey + "=" + valueLine;
                            }
                            // Every keyed row is written as key=value, with the key as it was
                            // trimmed at load, even when all of its parts were skipped.
                            file.WriteLine(sValue);
                        }
                        // Close flushes the buffered text to disk before the "File Saved" message
                        // appears.
                        file.Close();
                    }
                }

                // This message shows even when the save dialog was cancelled.
                MessageBox.Show("File Saved..");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        //////////////////////////

        private string ReplaceFontSymbols(string[] arr, string strVal)
        {
            // Converts a resource file value for the available font symbols, taking the mapping array in pairs.

            string newVal = strVal;
            // arr holds symbols in alternating slots, as split from fontNames, so pair k is
            // arr[2k] and arr[2k+1]. Example: for an arr of length 4, cs.ReplaceFontSymbols is
            // called twice, with (arr[0], arr[1]) and then (arr[2], arr[3]).
            int x = 0;
            // Mappings are applied pair by pair in stored order, each acting on the result of the
            // one before, so the order of the pairs can change the output.
            while (x < arr.Length)
            {
                string a = arr[x];
                string b = arr[x + 1];
                newVal = cs.ReplaceFontSymbols(a, b, newVal);
                x += 2;
            }
            return newVal;
        }
        //////////////////////////

        private void BrowseFile1Button_Click(object sender, RoutedEventArgs e)
        {
            // Opening a file sets the path box, picks Font 1 from the file name and then loads the
            // grid. Cancelling the dialog leaves the earlier path, font and grid as they were.
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            openFileDialog1.Filter = "Text Files (*.txt)|*.txt";
            try
            {
                if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    File1PathBox.Text = openFileDialog1.FileName.ToString();
                    displayFontNames(File1PathBox.Text, ref Font1ComboBox);

                    DataTableFromFile1(openFileDialog1.FileName, ref File1Grid);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
        }
        //////////////////////////

        private void DataTableFromFile1(string filePath, ref DataGrid dataGrid)
        {
            // Parses a resource file into a DataTable of SNo, Key and KeyValues and binds its
            // DefaultView to the given grid. Both file grids load through here, including the
            // reloads after every write. The file is read as UTF-16, and StreamReader switches to
            // another encoding only when the file starts with a byte order mark for it.
            try
            {
                string sLine = "";
                string sCol1 = "";
                string sCol2 = "";
                string sCol3 = "";
                string[] arr;
                int counter = 0;

                StreamReader objReader = new StreamReader(filePath, Encoding.Unicode);
                System.Data.DataTable dt = new System.Data.DataTable();
                System.Data.DataColumnCollection cols = dt.Columns;
                cols.AddRange(new System.Data.DataColumn[] { new System.Data.DataColumn("SNo", typeof(int)), new System.Data.DataColumn("Key", typeof(string)), new System.Data.DataColumn("KeyValues", typeof(string)) });
                System.Data.DataRow dr;

                while (!objReader.EndOfStream)
                {
                    sLine = objReader.ReadLine();
                    // Each line is trimmed at both ends, so indentation and trailing spaces after
                    // a value are lost when the file is later rewritten from the grid.
                    sLine = sLine.Trim();
                    // Comment and blank lines are kept as rows with an empty key, so SNo stays
                    // equal to the file line number. Lines without "=" at index above 0, including
                    // those starting with "=", are dropped and get no SNo, so SNo and file lines
                    // drift apart after them.
                    if (sLine.StartsWith(";") || sLine.Length == 0)
                    {
                        counter += 1;
                        dr = dt.NewRow();
                        dr["SNo"] = counter;
                        dr["Key"] = "";
                        dr["KeyValues"] = sLine;
                        dt.Rows.Add(dr);
                    }
                    else
                    {
                        // Only the first "=" separates key from value, so a value can itself
                        // contain "=". For example, "Title=a=b" gives the key "Title" and the
                        // value "a=b".
                        int a1 = sLine.IndexOf('=');
                        if (a1 > 0)
                        {
                            sCol2 = sLine.Substring(0, a1);
                            sCol3 = sLine.Substring(a1 + 1);
                            arr = sCol3.Split(new[] { "*#*" }, StringSplitOptions.None);

                            counter += 1;
                            // Only the key is trimmed. The value keeps any spaces after "=", apart
                            // from the whole-line trim done above.
                            sCol1 = sCol2.Trim();
                            dr = dt.NewRow();
                            dr["SNo"] = counter;
                            dr["Key"] = sCol1;
                            dr["KeyValues"] = sCol3;
                            dt.Rows.Add(dr);
                        }
                    }
                }

                // A new table is built on every load, so SNo restarts at 1 and always matches the
                // file as it is now.
                dataGrid.ItemsSource = null;
                dataGrid.ItemsSource = dt.DefaultView;
                objReader.Close();
            }
            catch (Exception e)
            {
                // The grid keeps what it showed before the error, because ItemsSource is only
                // replaced after the whole file has been read.
                MessageBox.Show(e.Message);
                return;
            }
        }
        /////////////////////////////

        private void File1Grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The row is taken from the item of the first selected cell, so a double-click on any
            // cell of a row loads that row. SNo and Key go into SerialBox1 and KeyBox1, which
            // DisplayFindResult and the Font 1 conversion read later.
            if (File1Grid.SelectedCells.Count > 0)
            {
                var dr = (DataRowView)File1Grid.SelectedCells.ElementAt(0).Item;
                SerialBox1.Text = dr.Row["SNo"].ToString();
                KeyBox1.Text = dr.Row["Key"].ToString();
                string sValue = dr.Row["KeyValues"].ToString();
                DisplayResourceLine(Font1ComboBox.Text.Trim(), sValue, KeyBox1.Text, ref TemplateDocument);
            }
        }
        /////////////////////////////

        private void File2Grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // SerialBox2 set here is the line number that Save, Delete and Shift read as their
            // target, and KeyBox2 is the key that they write.
            if (File2Grid.SelectedCells.Count > 0)
            {
                var dr = (DataRowView)File2Grid.SelectedCells.ElementAt(0).Item;
                SerialBox2.Text = dr.Row["SNo"].ToString();
                KeyBox2.Text = dr.Row["Key"].ToString();
                string sValue = dr.Row["KeyValues"].ToString();
                DisplayResourceLine(Font2ComboBox.Text.Trim(), sValue, KeyBox2.Text, ref PreviewDocument);
            }
        }
        /////////////////////////////

        private void ShowMissingButton_Click(object sender, RoutedEventArgs e)
        {
            // Switches to the report layout. The two missing-key grids and the count-differences
            // grid are shown, the editing panels and the Next and Previous buttons are hidden, and
            // the reports are rebuilt from the current grids on every click.
            misPrtFlag = true;
            displayOnly1 = false;
            PreviousButton.Visibility = Visibility.Collapsed;
            NextButton.Visibility = Visibility.Collapsed;
            ShowComparisonButton.Visibility = Visibility.Visible;
            MissingInFile2Grid.Visibility = Visibility.Visible;
            MissingInFile1Grid.Visibility = Visibility.Visible;
            DifferencesGrid.Visibility = Visibility.Visible;
            ComparisonGrid.Visibility = Visibility.Collapsed;
            WorkingGrid.Visibility = Visibility.Collapsed;
            PreviewGrid.Visibility = Visibility.Collapsed;
            CompareValueCounts();
            ShowMissingButton.Visibility = Visibility.Collapsed;
        }
        /////////////////////////////

        private void ShowComparisonButton_Click(object sender, RoutedEventArgs e)
        {
            // Restores the editing layout by undoing each visibility change made by
            // ShowMissingButton_Click, and swaps which of the two view buttons is visible. Next
            // and Previous are left as they are.
            displayOnly1 = false;
            misPrtFlag = false;
            ShowMissingButton.Visibility = Visibility.Visible;
            MissingInFile2Grid.Visibility = Visibility.Collapsed;
            MissingInFile1Grid.Visibility = Visibility.Collapsed;
            DifferencesGrid.Visibility = Visibility.Collapsed;
            ComparisonGrid.Visibility = Visibility.Visible;
            WorkingGrid.Visibility = Visibility.Visible;
            PreviewGrid.Visibility = Visibility.Visible;
            ShowComparisonButton.Visibility = Visibility.Collapsed;
        }
        /////////////////////////////

        private void CompareValueCounts()
        {
            // Lists the keys of file 1 whose number of "*#*" parts differs from the count for the
            // same key in file 2, sets the label to the sum of the gaps, and then builds the
            // missing-key lists through FindMissingKeys.
            DataView b = (DataView)File1Grid.ItemsSource;
            DataView s = (DataView)File2Grid.ItemsSource;

            // The check runs before any grid is changed, so if a file is not loaded, the previous
            // report stays on screen.
            if (s == null || b == null)
            {
                MessageBox.Show("Please read 1st and 2nd resource both for comparison");
                return;
            }

            string splitVal = "*#*";

            int intRowCount = b.Table.Rows.Count;
            int intRowCount1 = s.Table.Rows.Count;
            int difference = 0;

            DataTable dt = new DataTable();
            // Diff holds the absolute gap, so it does not say which file has more parts; Values1
            // and Values2 show that.
            dt.Columns.AddRange(new DataColumn[] { new DataColumn("SNo", typeof(int)), new DataColumn("Key", typeof(string)), new DataColumn("Values1", typeof(string)), new DataColumn("Values2", typeof(string)), new DataColumn("Diff", typeof(int)) });

            try
            {
                for (int a = 0; a < intRowCount; a++)
                {
                    // Comment and empty rows of file 1 are skipped, so only keyed rows are
                    // compared by value count. A key with no match in file 2 gives no row here;
                    // FindMissingKeys reports it instead.
                    if (b.Table.Rows[a]["KeyValues"].ToString().StartsWith(";") && b.Table.Rows[a]["Key"].ToString() == "")
                        continue;
                    if (b.Table.Rows[a]["KeyValues"].ToString() == "")
                        continue;

                    int aLineNumber = Convert.ToInt32(b.Table.Rows[a]["SNo"]);
                    string aValueKey = b.Table.Rows[a]["Key"].ToString();
                    string aFileLine = b.Table.Rows[a]["KeyValues"].ToString();
                    // The value count is the number of "*#*" separators plus one. For example,
                    // "a*#*b*#*c" gives 3, and an empty value would give 1.
                    int aValues = aFileLine.Split(new[] { splitVal }, StringSplitOptions.None).Length;

                    for (int r = 0; r < intRowCount1; r++)
                    {
                        // Only empty values are skipped on the file 2 side. Every file 1 row that
                        // reaches this loop has a non-empty key, so comment rows in file 2, whose
                        // key is empty, can never match it.
                        if (s.Table.Rows[r]["KeyValues"].ToString() == "")
                            continue;

                        string rValueKey = s.Table.Rows[r]["Key"].ToString();
                        string rFileLine = s.Table.Rows[r]["KeyValues"].ToString();
                        // rValues is worked out for every row scanned, before the key is compared.
                        int rValues = rFileLine.Split(new[] { splitVal }, StringSplitOptions.None).Length;

                        if (aValueKey == rValueKey)
                        {
                            // Only the first row in file 2 with the same key is compared; later
                            // duplicates are ignored.
                            if (aValues == rValues)
                                break;

                            // Example: key K with "a*#*b*#*c" in file 1 and "a*#*b" in file 2
                            // gives Values1 3, Values2 2 and Diff 1.
                            int valuesDifference = Math.Abs(aValues - rValues);
                            DataRow newDataRow = dt.NewRow();
                            newDataRow["SNo"] = aLineNumber;
                            newDataRow["Key"] = aValueKey;
                            newDataRow["Values1"] = aValues;
                            newDataRow["Values2"] = rValues;
                            newDataRow["Diff"] = valuesDifference;
                            dt.Rows.Add(newDataRow);
                            // The label shows the total of the count gaps, not the number of keys.
                            // Two keys off by 2 and 1 show 3.
                            difference += valuesDifference;
                            break;
                        }
                    }
                }

                DifferencesGrid.ItemsSource = null;
                DifferencesGrid.ItemsSource = dt.DefaultView;
                DifferenceCountLabel.Content = Convert.ToString(difference);
                // FindMissingKeys runs only after the count pass has finished; an exception in
                // that pass skips both missing-key lists.
                FindMissingKeys();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /////////////////////////////

        private void FindMissingKeys()
        {
            // Reports duplicate keys in each file through message boxes, and fills
            // MissingInFile2Grid and MissingInFile1Grid with keys that occur in one file but not
            // the other, matched exactly after trimming. Its only caller is CompareValueCounts,
            // which has already checked that both grids are loaded.
            DataView mainDataView = (DataView)File1Grid.ItemsSource;
            DataView fileDataView = (DataView)File2Grid.ItemsSource;
            int mainDataRows = mainDataView.Table.Rows.Count;
            int fileDataRows = fileDataView.Table.Rows.Count;
            int lineNumber;
            string valueKey;
            int lineNumber1;
            string valueKey1;
            DataRow newDataRow;

            DataTable dt = new DataTable();
            dt.Columns.AddRange(new DataColumn[] { new DataColumn("SNo", typeof(int)), new DataColumn("Key", typeof(string)) });

            DataTable dt1 = new DataTable();
            dt1.Columns.AddRange(new DataColumn[] { new DataColumn("SNo", typeof(int)), new DataColumn("Key", typeof(string)) });

            try
            {
                // duplicate keys of file 1
                for (int a = 0; a < mainDataRows; a++)
                {
                    bool duplicate = false;
                    lineNumber = Convert.ToInt32(mainDataView.Table.Rows[a]["SNo"]);
                    valueKey = mainDataView.Table.Rows[a]["Key"].ToString().Trim();
                    // Duplicates are checked only among keyed rows. Each repeated key is reported
                    // once for each earlier occurrence, one message box at a time.
                    if (valueKey == "" || valueKey.StartsWith(";"))
                        continue;

                    // Only rows after a are searched, so the report names the earlier copy of a
                    // key. A key used three times produces two messages, one for its first copy
                    // and one for its second.
                    for (int r = a + 1; r < mainDataRows; r++)
                    {
                        if (valueKey == mainDataView.Table.Rows[r]["Key"].ToString().Trim())
                        {
                            duplicate = true;
                            break;
                        }
                    }
                    // The SNo in the message belongs to the earlier copy; the SNo of the later
                    // copy is not shown.
                    if (duplicate)
                        MessageBox.Show("Duplicate Key is  \n" + lineNumber + " " + valueKey, "Duplicate Key of File 1");
                }

                // keys of file 1 missing in file 2
                for (int a = 0; a < mainDataRows; a++)
                {
                    bool missing = true;
                    lineNumber = Convert.ToInt32(mainDataView.Table.Rows[a]["SNo"]);
                    // Comment and blank rows have an empty key, which matches any empty key in the
                    // other file, so they are never listed as missing unless the other file has no
                    // such rows.
                    valueKey = mainDataView.Table.Rows[a]["Key"].ToString().Trim();
                    for (int r = 0; r < fileDataRows; r++)
                    {
                        valueKey1 = fileDataView.Table.Rows[r]["Key"].ToString().Trim();
                        // The search stops at the first match, so a key that occurs several times
                        // in file 2 still counts as present once.
                        if (valueKey == valueKey1)
                        {
                            missing = false;
                            break;
                        }
                    }
                    if (missing)
                    {
                        newDataRow = dt.NewRow();
                        newDataRow["SNo"] = lineNumber;
                        newDataRow["Key"] = valueKey;
                        dt.Rows.Add(newDataRow);
                    }
                }

                MissingInFile2Grid.ItemsSource = null;
                MissingInFile2Grid.ItemsSource = dt.DefaultView;

                // duplicate keys of file 2
                for (int r = 0; r < fileDataRows; r++)
                {
                    bool duplicate = false;
                    lineNumber1 = Convert.ToInt32(fileDataView.Table.Rows[r]["SNo"]);
                    valueKey1 = fileDataView.Table.Rows[r]["Key"].ToString().Trim();
                    if (valueKey1 != "" && !valueKey1.StartsWith(";"))
                    {
                        for (int a = r + 1; a < fileDataRows; a++)
                        {
                            if (fileDataView.Table.Rows[a]["Key"].ToString().Trim() == valueKey1)
                            {
                                duplicate = true;
                                break;
                            }
                        }
                        if (duplicate)
                            MessageBox.Show("Duplicate Key is  \n" + lineNumber1 + " " + valueKey1, "Duplicate Key of File 2");
                    }
                }

                // keys of file 2 missing in file 1
                dt1.Rows.Clear();
                for (int r = 0; r < fileDataRows; r++)
                {
                    bool missing = true;
                    lineNumber1 = Convert.ToInt32(fileDataView.Table.Rows[r]["SNo"]);
                    valueKey1 = fileDataView.Table.Rows[r]["Key"].ToString().Trim();
                    for (int a = 0; a < mainDataRows; a++)
                    {
                        valueKey = mainDataView.Table.Rows[a]["Key"].ToString().Trim();
                        if (valueKey == valueKey1)
                        {
                            missing = false;
                            break;
                        }
                    }
                    if (missing)
                    {
                        newDataRow = dt1.NewRow();
                        newDataRow["SNo"] = lineNumber1;
                        newDataRow["Key"] = valueKey1;
                        dt1.Rows.Add(newDataRow);
                    }
                }

                MissingInFile1Grid.ItemsSource = null;
                MissingInFile1Grid.ItemsSource = dt1.DefaultView;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /////////////////////////////

        private void ShowDifferencesButton_Click(object sender, RoutedEventArgs e)
        {
            // Builds dtDiff, the list of keyed lines that differ between the two files. It holds
            // pairs with unequal part counts, keys of file 1 absent from file 2, and keys of file
            // 2 absent from file 1, in that order. It then shows the first entry for each side in
            // the template and preview, and reveals Next and Previous for moving through the list.
            displayOnly1 = true;
            misPrtFlag = false;
            gCounter = 0;

            DataView b = (DataView)File1Grid.ItemsSource;
            DataView s = (DataView)File2Grid.ItemsSource;

            if (s == null || b == null)
            {
                MessageBox.Show("Please read 1st and 2nd resource both for comparison");
                return;
            }

            string splitVal = "*#*";

            int intRowCount = b.Table.Rows.Count;
            int intRowCount1 = s.Table.Rows.Count;

            int i = 0;
            int int2 = 0;
            int aValues;
            int rValues;
            string sKey1 = "";
            string sKeyValue1 = "";
            string sKey2 = "";
            string sKeyValue2 = "";
            int difference = 0;
            DataRow newDataRow;
            bool notFound;

            // The column layout is created once and reused on later runs, which only clear the
            // rows.
            if (dtDiff == null)
            {
                dtDiff = new DataTable();
                System.Data.DataColumnCollection cols = dtDiff.Columns;
                var colArray = new System.Data.DataColumn[] { new System.Data.DataColumn("SNo1", typeof(int)), new System.Data.DataColumn("Key1", typeof(string)), new System.Data.DataColumn("KeyValues1", typeof(string)), new System.Data.DataColumn("SNo2", typeof(int)), new System.Data.DataColumn("Key2", typeof(string)), new System.Data.DataColumn("KeyValues2", typeof(string)) };
                cols.AddRange(colArray);
            }

            try
            {
                // dtDiff is reused between runs, so it is cleared here and gCounter is reset to
                // the first entry.
                dtDiff.Rows.Clear();
                for (int a = 0; a < intRowCount; a++)
                {
                    notFound = true;
                    if (b.Table.Rows[a]["KeyValues"].ToString().StartsWith(";") && b.Table.Rows[a]["Key"].ToString() == "")
                        continue;
                    if (b.Table.Rows[a]["KeyValues"].ToString() == "")
                        continue;

                    aValues = b.Table.Rows[a]["KeyValues"].ToString().Split(new[] { splitVal }, StringSplitOptions.None).Length;

                    for (int r = 0; r < intRowCount1; r++)  // for 2nd grid
                    {
                        if (s.Table.Rows[r]["KeyValues"].ToString().StartsWith(";") && s.Table.Rows[r]["Key"].ToString() == "")
                            continue;
                        if (s.Table.Rows[r]["KeyValues"].ToString() == "")
                            continue;

                        rValues = s.Table.Rows[r]["KeyValues"].ToString().Split(new[] { splitVal }, StringSplitOptions.None).Length;

                        // Keys are compared untrimmed in this loop. The inner loop stops at the
                        // first file 2 row with the same key, whether or not its part count
                        // differs.
                        if (b.Table.Rows[a]["Key"].ToString() == s.Table.Rows[r]["Key"].ToString())
                        {
                            if (aValues != rValues)
                            {
                                newDataRow = dtDiff.NewRow();
                                newDataRow["SNo1"] = b.Table.Rows[a]["SNo"];
                                newDataRow["Key1"] = b.Table.Rows[a]["Key"].ToString();
                                newDataRow["KeyValues1"] = b.Table.Rows[a]["KeyValues"].ToString();
                                newDataRow["SNo2"] = s.Table.Rows[r]["SNo"];
                                newDataRow["Key2"] = s.Table.Rows[r]["Key"].ToString();
                                newDataRow["KeyValues2"] = s.Table.Rows[r]["KeyValues"].ToString();
                                dtDiff.Rows.Add(newDataRow);

                                // The first differing pair found is shown in the editors once the
                                // scan is done.
                                if (difference == 0)
                                {
                                    i = Convert.ToInt32(b.Table.Rows[a]["SNo"]);
                                    sKey1 = b.Table.Rows[a]["Key"].ToString();
                                    sKeyValue1 = b.Table.Rows[a]["KeyValues"].ToString();
                                    int2 = Convert.ToInt32(s.Table.Rows[r]["SNo"]);
                                    sKey2 = s.Table.Rows[r]["Key"].ToString();
                                    sKeyValue2 = s.Table.Rows[r]["KeyValues"].ToString();
                                }
                                // difference rises by one for each row added to dtDiff in all
                                // three branches, so the label equals dtDiff.Rows.Count when the
                                // scan is finished.
                                difference += 1;
                            }
                            notFound = false;
                            break;
                        }
                    }

                    //  store lines missing in 2nd file
                    if (notFound)
                    {
                        // Example: a key K found only in file 1, at SNo 7, adds a row with SNo1 7,
                        // Key1 K, SNo2 0 and an empty Key2.
                        difference += 1;
                        newDataRow = dtDiff.NewRow();
                        newDataRow["SNo1"] = b.Table.Rows[a]["SNo"];
                        newDataRow["Key1"] = b.Table.Rows[a]["Key"].ToString();
                        newDataRow["KeyValues1"] = b.Table.Rows[a]["KeyValues"].ToString();
                        newDataRow["SNo2"] = 0;
                        newDataRow["Key2"] = "";
                        newDataRow["KeyValues2"] = "";
                        dtDiff.Rows.Add(newDataRow);

                        // i is still 0 when no earlier mismatch was recorded, which works because
                        // SNo starts at 1.
                        if (i == 0)
                        {
                            i = Convert.ToInt32(b.Table.Rows[a]["SNo"]);
                            sKey1 = b.Table.Rows[a]["Key"].ToString();
                            sKeyValue1 = b.Table.Rows[a]["KeyValues"].ToString();
                        }
                    }
                }

                //  store lines missing in 1st file
                for (int r = 0; r < intRowCount1; r++)  // for second resource grid
                {
                    notFound = true;
                    // Every file 2 row is tested, blank and comment rows included. Their empty key
                    // matches any empty-keyed row of file 1, so they are only added when file 1
                    // has no comment or blank line at all.
                    for (int a = 0; a < intRowCount; a++)  // for first resource grid
                    {
                        // Here keys are compared after trimming and comment rows are not skipped,
                        // unlike the loop above, which compares keys untrimmed.
                        if (b.Table.Rows[a]["Key"].ToString().Trim() == s.Table.Rows[r]["Key"].ToString().Trim())
                        {
                            notFound = false;
                            break;
                        }
                    }

                    if (notFound)
                    {
                        difference += 1;
                        newDataRow = dtDiff.NewRow();
                        // A zero SNo with an empty key marks the side where the key is absent.
                        newDataRow["SNo1"] = 0;
                        newDataRow["Key1"] = "";
                        newDataRow["KeyValues1"] = "";
                        newDataRow["SNo2"] = s.Table.Rows[r]["SNo"];
                        newDataRow["Key2"] = s.Table.Rows[r]["Key"].ToString();
                        newDataRow["KeyValues2"] = s.Table.Rows[r]["KeyValues"].ToString();
                        dtDiff.Rows.Add(newDataRow);

                        // int2 stays 0 unless a count mismatch set it, so the first key absent
                        // from file 1 is only shown when no mismatch was found.
                        if (int2 == 0)
                        {
                            int2 = Convert.ToInt32(s.Table.Rows[r]["SNo"]);
                            sKey2 = s.Table.Rows[r]["Key"].ToString();
                            sKeyValue2 = s.Table.Rows[r]["KeyValues"].ToString();
                        }
                    }
                }

                DifferenceCountLabel.Content = Convert.ToString(difference);

                // When nothing differs, i and int2 stay 0, both serial boxes show 0, and each
                // document shows a single empty paragraph.
                SerialBox1.Text = i.ToString();
                KeyBox1.Text = sKey1;
                string sTemp = sKeyValue1;
                DisplayResourceLine(Font1ComboBox.Text.Trim(), sTemp, KeyBox1.Text, ref TemplateDocument);

                SerialBox2.Text = int2.ToString();
                KeyBox2.Text = sKey2;
                sTemp = sKeyValue2;
                DisplayResourceLine(Font2ComboBox.Text.Trim(), sTemp, KeyBox2.Text, ref PreviewDocument);

                PreviousButton.Visibility = Visibility.Visible;
                NextButton.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /////////////////////////////

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            // Moves to the next dtDiff row and shows both of its sides, staying on the last row
            // once it is reached. dtDiff has to exist, so ShowDifferencesButton must have been
            // clicked first.
            displayOnly1 = true;
            misPrtFlag = false;
            gCounter += 1;
            // gCounter is clamped to the last row. With no rows this sets it to -1, and the Count
            // check below then skips the display.
            if (gCounter > dtDiff.Rows.Count - 1)
                gCounter = dtDiff.Rows.Count - 1;

            if (dtDiff.Rows.Count > 0)
            {
                // A side with SNo 0 and an empty key is the side where the key is absent, and its
                // document is drawn as a single empty paragraph.
                SerialBox1.Text = dtDiff.Rows[gCounter]["SNo1"].ToString();
                KeyBox1.Text = dtDiff.Rows[gCounter]["Key1"].ToString();
                string sValue = dtDiff.Rows[gCounter]["KeyValues1"].ToString();
                DisplayResourceLine(Font1ComboBox.Text.Trim(), sValue, KeyBox1.Text, ref TemplateDocument);

                SerialBox2.Text = dtDiff.Rows[gCounter]["SNo2"].ToString();
                KeyBox2.Text = dtDiff.Rows[gCounter]["Key2"].ToString();
                sValue = dtDiff.Rows[gCounter]["KeyValues2"].ToString();
                DisplayResourceLine(Font2ComboBox.Text.Trim(), sValue, KeyBox2.Text, ref PreviewDocument);
            }
        }
        /////////////////////////////

        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            // Mirror of NextButton_Click. The lower clamp at 0 keeps repeated clicks on the first
            // row.
            displayOnly1 = true;
            misPrtFlag = false;
            gCounter -= 1;
            if (gCounter < 0)
                gCounter = 0;

            if (dtDiff.Rows.Count > 0)
            {
                SerialBox1.Text = dtDiff.Rows[gCounter]["SNo1"].ToString();
                KeyBox1.Text = dtDiff.Rows[gCounter]["Key1"].ToString();
                string sValue = dtDiff.Rows[gCounter]["KeyValues1"].ToString();
                DisplayResourceLine(Font1ComboBox.Text.Trim(), sValue, KeyBox1.Text, ref TemplateDocument);

                SerialBox2.Text = dtDiff.Rows[gCounter]["SNo2"].ToString();
                KeyBox2.Text = dtDiff.Rows[gCounter]["Key2"].ToString();
                sValue = dtDiff.Rows[gCounter]["KeyValues2"].ToString();
                DisplayResourceLine(Font2ComboBox.Text.Trim(), sValue, KeyBox2.Text, ref PreviewDocument);
            }
        }
        /////////////////////////////

        private void BrowseFile2Button_Click(object sender, RoutedEventArgs e)
        {
            // The same steps as BrowseFile1Button_Click for the file 2 side. This is the file that
            // Save, Delete and Shift rewrite, at the path held in File2PathBox.
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            openFileDialog1.Filter = "Text Files (*.txt)|*.txt";
            try
            {
                if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    File2PathBox.Text = openFileDialog1.FileName;
                    displayFontNames(File2PathBox.Text, ref Font2ComboBox);

                    DataTableFromFile1(File2PathBox.Text, ref File2Grid);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
        }
        /////////////////////////////

        private void Font1ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Restyles only the template document in the newly selected font, without converting
            // its text. SelectedItem is read instead of Text because, during SelectionChanged, a
            // WPF ComboBox's Text can still hold the previous value.
            if (doEvents)
                return;

            DisplayLineChanges(Font1ComboBox.SelectedItem.ToString(), KeyBox1.Text, ref TemplateDocument);
        }
        /////////////////////////////

        private void WorkingFontComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (doEvents)
                return;

            // The flag stops WorkingRichTextBox_TextChanged from copying the working text into the
            // preview while only fonts are changing.
            userControlFlag = true;
            // The literal "Key" stands in as a non-empty key, so a ";" line in the working
            // document is not given the comment font.
            DisplayLineChanges(WorkingFontComboBox.SelectedItem.ToString(), "Key", ref WorkingDocument);
            userControlFlag = false;
        }
        /////////////////////////////

        private void Font2ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (doEvents)
                return;

            // The same restyle for PreviewDocument with KeyBox2. The preview text is not
            // converted, so it keeps its symbols under the new font.
            DisplayLineChanges(Font2ComboBox.SelectedItem.ToString(), KeyBox2.Text, ref PreviewDocument);
        }
        /////////////////////////////

        private void DeleteKeyButton_Click(object sender, RoutedEventArgs e)
        {
            // Removes one line from file 2 on disk after asking for confirmation, making a backup
            // and checking that KeyBox2's key occurs somewhere in the file. The file is rewritten
            // from File2Grid's rows and then reloaded.
            FileStream fs;
            StreamWriter file = null;
            try
            {
                // This result is discarded. The call only makes a non-numeric Line 2 box throw
                // into the catch before anything is written.
                Convert.ToInt32(SerialBox2.Text);
                // RowNumberBox names the line to drop. A non-numeric value throws a
                // FormatException into the catch before the confirmation is shown.
                int rowNumber = Convert.ToInt32(RowNumberBox.Text);

                if (MessageBox.Show("Delete this Key?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                    return;

                using (new DisposableScope())
                {
                    string filePath = File2PathBox.Text;
                    // A "Copy of <name>" backup in the same folder is overwritten on every save,
                    // delete or shift, so only the state before the latest write is kept. The path
                    // must contain a backslash; otherwise LastIndexOf returns -1 and Substring
                    // throws.
                    string backupPath = filePath.Substring(0, filePath.LastIndexOf("\\")) + "\\Copy of " + filePath.Substring(filePath.LastIndexOf("\\") + 1);
                    // File.Copy with overwrite set to true replaces the earlier backup. When file
                    // 2 does not exist, no backup is made and the steps below still run.
                    if (File.Exists(filePath))
                        File.Copy(filePath, backupPath, true);

                    DataView dv = (DataView)File2Grid.ItemsSource;
                    string sLine = "";
                    bool keyFound = false;
                    for (int i = 0; i < dv.Table.Rows.Count; i++)
                    {
                        // The comparison with KeyBox2.Text is exact and untrimmed, so a stray
                        // space typed into the box makes the key count as not found.
                        if (dv.Table.Rows[i]["Key"].ToString() == KeyBox2.Text)
                        {
                            keyFound = true;
                            break;
                        }
                    }
                    if (!keyFound)
                    {
                        // This return comes after the backup copy, so the backup is refreshed even
                        // when nothing is deleted.
                        MessageBox.Show("'KEY' not found.");
                        return;
                    }

                    // The file is rewritten from the grid's rows, not from disk, so any change
                    // made to the file outside the tool since it was last loaded is lost.
                    fs = new FileStream(filePath, FileMode.OpenOrCreate);
                    fs.Close();
                    file = new StreamWriter(filePath, false, Encoding.Unicode);

                    // Example: Row 5 on a 10-row file writes rows 1 to 4 and 6 to 10. A number
                    // that matches no SNo writes every row back unchanged.
                    for (int i = 0; i < dv.Table.Rows.Count; i++)
                    {
                        // Keys were trimmed at load but values were not, so the spaces before "="
                        // are lost and the ones after it are kept; for example "Title = Hi" is
                        // written back as "Title= Hi".
                        if (dv.Table.Rows[i]["KeyValues"].ToString().StartsWith(";") && dv.Table.Rows[i]["Key"].ToString() == "")
                            sLine = dv.Table.Rows[i]["KeyValues"].ToString();
                        else if (dv.Table.Rows[i]["KeyValues"].ToString() == "")
                            sLine = "";
                        else
                            sLine = dv.Table.Rows[i]["Key"].ToString() + "=" + dv.Table.Rows[i]["KeyValues"].ToString();

                        // Rows are matched by the Row box's SNo, not by the key in Key 2; the key
                        // search above only checks that the key exists somewhere in the file.
                        if (rowNumber != Convert.ToInt32(dv.Table.Rows[i]["SNo"]))
                            file.WriteLine(sLine);
                    }
                    file.Close();
                }
                // The file is reloaded after the write so that SNo values are renumbered to match
                // the new line order.
                DataTableFromFile1(File2PathBox.Text, ref File2Grid);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /////////////////////////////

        private void ShiftKeyButton_Click(object sender, RoutedEventArgs e)
        {
            FileStream fs;
            StreamWriter file = null;
            string sValue = "";
            try
            {
                // fromLine is the SNo of the key's current row (SerialBox2), and toLine is the row
                // it moves next to (RowNumberBox). Both have to parse, or the catch reports the
                // error before anything is written.
                int fromLine = Convert.ToInt32(SerialBox2.Text);
                int toLine = Convert.ToInt32(RowNumberBox.Text);

                if (MessageBox.Show("Do you want to shift this Key?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                    return;

                using (new DisposableScope())
                {
                    string filePath = File2PathBox.Text;
                    string backupPath = filePath.Substring(0, filePath.LastIndexOf("\\")) + "\\Copy of " + filePath.Substring(filePath.LastIndexOf("\\") + 1);
                    if (File.Exists(filePath))
                        File.Copy(filePath, backupPath, true);

                    DataView dv = (DataView)File2Grid.ItemsSource;
                    string sLine = "";
                    bool keyFound = false;
                    for (int i = 0; i < dv.Table.Rows.Count; i++)
                    {
                        if (dv.Table.Rows[i]["Key"].ToString() == KeyBox2.Text)
                        {
                            keyFound = true;
                            break;
                        }
                    }
                    if (!keyFound)
                    {
                        MessageBox.Show("'KEY' not found. This 'KEY' has to be inserted first.");
                        return;
                    }

                    sValue = "";
                    // The value comes from the preview document, not from the grid, so any edit or
                    // conversion shown there is what gets written for the moved key.
                    for (int i = 0; i < PreviewDocument.Blocks.Count; i++)
                    {
                        var docRun = (Run)((Paragraph)PreviewDocument.Blocks.ElementAt(i)).Inlines.FirstInline;
                        sValue += docRun.Text;
                        if (i < PreviewDocument.Blocks.Count - 1)
                            sValue += "*#*";
                    }

                    string sNewLine;
                    // The moved line is built the same way as in SaveKey: a non-comment value gets
                    // "key=", a value starting with ";" keeps the key when KeyBox2 is not empty,
                    // and otherwise the value is written alone. For example, an empty preview
                    // gives an empty line.
                    if (!sValue.StartsWith(";") && sValue != "")
                        sNewLine = KeyBox2.Text + "=" + sValue;
                    else if (sValue.StartsWith(";") && KeyBox2.Text != "")
                        sNewLine = KeyBox2.Text + "=" + sValue;
                    else
                        sNewLine = sValue;

                    fs = new FileStream(filePath, FileMode.OpenOrCreate);
                    fs.Close();
                    file = new StreamWriter(filePath, false, Encoding.Unicode);

                    for (int i = 0; i < dv.Table.Rows.Count; i++)
                    {
                        if (dv.Table.Rows[i]["KeyValues"].ToString().StartsWith(";") && dv.Table.Rows[i]["Key"].ToString() == "")
                            sLine = dv.Table.Rows[i]["KeyValues"].ToString();
                        else if (dv.Table.Rows[i]["KeyValues"].ToString() == "")
                            sLine = "";
                        else
                            sLine = dv.Table.Rows[i]["Key"].ToString() + "=" + dv.Table.Rows[i]["KeyValues"].ToString();

                        // The moved key is written next to row toLine: before it when moving up
                        // (fromLine > toLine), after it when moving down. The original row at
                        // fromLine is skipped in the else branch, so the key appears once.
                        // Example: fromLine 10, toLine 3 writes the key, then row 3, and drops row
                        // 10.
                        if (toLine == Convert.ToInt32(dv.Table.Rows[i]["SNo"]))
                        {
                            if (fromLine > toLine)
                            {
                                file.WriteLine(sNewLine);
                                file.WriteLine(sLine);
                            }
                            else
                            {
                                file.WriteLine(sLine);
                                file.WriteLine(sNewLine);
                            }
                        }
                        else if (fromLine != Convert.ToInt32(dv.Table.Rows[i]["SNo"]))
                            file.WriteLine(sLine);
                    }
                    // A toLine beyond the last SNo matches no row, so the line is appended after
                    // all the others. Example: with 40 rows, fromLine 12 and toLine 50, row 12 is
                    // dropped and the key becomes the last line.
                    if (toLine > dv.Table.Rows.Count)
                        file.WriteLine(sNewLine);
                    file.Close();
                }
                DataTableFromFile1(File2PathBox.Text, ref File2Grid);
            }
            catch (Exception ex)
            {
                // The writer is closed in the catch so the file is released. The backup made above
                // still holds the contents from before this write.
                if (file != null)
                    file.Close();
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /////////////////////////////

        private void SaveKeyButton_Click(object sender, RoutedEventArgs e)
        {
            FileStream fs;
            StreamWriter file = null;
            string sValue = "";
            try
            {
                // lineNumber is the SNo in SerialBox2, normally set by double-clicking a file 2
                // row or by Next and Previous. It picks the row to replace or to insert before.
                int lineNumber = Convert.ToInt32(SerialBox2.Text);

                if (MessageBox.Show("Save Data?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) != MessageBoxResult.Yes)
                    return;

                using (new DisposableScope())
                {
                    string filePath = File2PathBox.Text;
                    string backupPath = filePath.Substring(0, filePath.LastIndexOf("\\")) + "\\Copy of " + filePath.Substring(filePath.LastIndexOf("\\") + 1);
                    if (File.Exists(filePath))
                        File.Copy(filePath, backupPath, true);

                    sValue = "";
                    // The value is rebuilt from the preview paragraphs, one paragraph per value,
                    // joined with "*#*". This reverses the split done in DisplayResourceLine, so
                    // the count of paragraphs sets the count of values written.
                    for (int i = 0; i < PreviewDocument.Blocks.Count; i++)
                    {
                        var docRun = (Run)((Paragraph)PreviewDocument.Blocks.ElementAt(i)).Inlines.FirstInline;
                        sValue += docRun.Text;
                        if (i < PreviewDocument.Blocks.Count - 1)
                            sValue += "*#*";
                    }

                    // The file is opened for writing before the grid is read. Every row written
                    // comes from File2Grid's table as it was loaded, not from the file being
                    // overwritten.
                    fs = new FileStream(filePath, FileMode.OpenOrCreate);
                    fs.Close();
                    file = new StreamWriter(filePath, false, Encoding.Unicode);

                    DataView dv = (DataView)File2Grid.ItemsSource;
                    string sLine = "";
                    bool keyFound = false;
                    for (int i = 0; i < dv.Table.Rows.Count; i++)
                    {
                        // A key counts as existing only on a keyed, non-comment, non-empty row, so
                        // a matching comment or blank line never marks the key as found.
                        if (dv.Table.Rows[i]["Key"].ToString() == KeyBox2.Text && !dv.Table.Rows[i]["KeyValues"].ToString().StartsWith(";") && dv.Table.Rows[i]["KeyValues"].ToString() != "")
                        {
                            keyFound = true;
                            break;
                        }
                    }

                    for (int i = 0; i < dv.Table.Rows.Count; i++)
                    {
                        if (dv.Table.Rows[i]["KeyValues"].ToString().StartsWith(";") && dv.Table.Rows[i]["Key"].ToString() == "")
                            sLine = dv.Table.Rows[i]["KeyValues"].ToString();
                        else if (dv.Table.Rows[i]["KeyValues"].ToString() == "")
                            sLine = "";
                        else
                            sLine = dv.Table.Rows[i]["Key"].ToString() + "=" + dv.Table.Rows[i]["KeyValues"].ToString();

                        // Only the row whose SNo equals the Line 2 box is touched. If the key
                        // already exists, that row is replaced; if not, the new line is inserted
                        // before it, so every later row moves down by one.
                        if (lineNumber == Convert.ToInt32(dv.Table.Rows[i]["SNo"]))
                        {
                            if (keyFound)
                            {
                                // replace the existing line
                                if (!sValue.StartsWith(";") && sValue != "")
                                    sLine = KeyBox2.Text + "=" + sValue;
                                else if (sValue.StartsWith(";") && KeyBox2.Text != "")
                                    sLine = KeyBox2.Text + "=" + sValue;
                                else
                                    sLine = sValue;
                                file.WriteLine(sLine);
                            }
                            else
                            {
                                // insert before the existing line
                                if (!sValue.StartsWith(";") && sValue != "")
                                    file.WriteLine(KeyBox2.Text + "=" + sValue);
                                else if (sValue.StartsWith(";") && KeyBox2.Text != "")
                                    file.WriteLine(KeyBox2.Text + "=" + sValue);
                                else
                                    file.WriteLine(sValue);
                                file.WriteLine(sLine);
                            }
                        }
                        else
                            file.WriteLine(sLine);
                    }

                    // A line number past the last row matches no SNo in the loop above, so the new
                    // line is appended at the end instead. With 40 rows and Line 2 set to 41, the
                    // key becomes line 41.
                    if (lineNumber > dv.Table.Rows.Count)
                    {
                        if (!sValue.StartsWith(";") && sValue != "")
                            sLine = KeyBox2.Text + "=" + sValue;
                        else if (sValue.StartsWith(";") && KeyBox2.Text != "")
                            sLine = KeyBox2.Text + "=" + sValue;
                        else
                            sLine = sValue;
                        file.WriteLine(sLine);
                    }
                    file.Close();
                }
                // The reload renumbers SNo to match the new file, so a SerialBox2 value taken
                // before the save can point to a different line afterwards.
                DataTableFromFile1(File2PathBox.Text, ref File2Grid);
            }
            catch (Exception ex)
            {
                if (file != null)
                    file.Close();
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /////////////////////////////

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Any exception while closing, such as finding no Panel ancestor, is shown as a
            // message, and the editor stays where it is.
            try
            {
                // The editor closes by removing itself from the nearest ancestor Panel.
                ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
    }
}
