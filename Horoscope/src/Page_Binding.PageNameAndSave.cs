/*
 * Sets up a screen for page-binding layouts: on load it fills the option combo boxes, selects a
 * saved page type from the Page_Binding table and draws a scaled preview of the page and its
 * margins. Changing the page name reloads that record's settings and redraws the preview. The unit
 * button converts the six size boxes between three units. Save packs every setting into a
 * ';'-separated string, plus '#'-separated front and back grid rows, and writes it through
 * SavePageSettings. The isInitializing, isLoading and isRefreshing flags mute handlers and redraws
 * while the code itself changes controls, and GlobalState.ExecutablePath carries the chosen page
 * name between loads.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DallaRa;

namespace Horoscope
{
    public partial class Page_Binding : UserControl
    {

        #region startup
        #region "TextBox setup"
        /// <summary>
        /// Collapses parts of ChildGrid to zero size and resets the detail box; OnLoaded calls it
        /// once before any option list is filled.
        /// </summary>
        void ResetLayoutGrid()
        {
            // Rows 9 through 20 and columns 4 through 7 get zero height and width, which hides
            // whatever they hold without removing it.
            for (int i = 9; i < 21; i++)
            {
                ChildGrid.RowDefinitions[i].Height = new GridLength(0);
                continue;
            }
            for (int i = 4; i < 8; i++)
            {
                ChildGrid.ColumnDefinitions[i].Width = new GridLength(0);
            }
            DetailPanel.Visibility = Visibility.Visible;
            // isInitializing is raised around the write so that any ApplyPageLayout call made
            // during it returns at once.
            isInitializing = true; DetailTextBox.Text = "0"; isInitializing = false;
        }

        /// <summary>
        /// Takes button captions from resource strings that GlobalState.ExpandTemplateSegments
        /// splits into arrays; other captions are literal English text.
        /// </summary>
        void LoadResources()
        {
            System.Exception Err;
            try
            {
                // The split PageSetupStr array supplies the three unit names and the AddButton
                // caption by position, so its segment order must stay fixed.
                string[] s = (GlobalState.ExpandTemplateSegments(resourceManager.GetString("PageSetupStr"), ref resourceManager));
                ListLabel.Content = "Page Binding";
                NameLabel2.Content = "Page Name"; NameHintLabel.Content = "Page Width";
                FieldLabel.Content = "Page Height";
                // This array is indexed by Unit (0, 1, 2), so UnitLabels[Unit] in OnUnitChanged
                // names the active unit; note that slot 0 takes segment 6 and slot 2 takes segment
                // 5.
                UnitLabels = new string[] { s[6], s[7], s[5] };
                AddButton.Content = s[4];
                SignLabel.Content = "Margin L";
                HeightLabel.Content = "Margin R"; OffsetLabel.Content = "Margin T"; PeriodLabel.Content = "Margin B";
                ButtonOne.Content = (GlobalState.ExpandTemplateSegments(resourceManager.GetString("New"), ref resourceManager))[0];
                ButtonThree.Content = (GlobalState.ExpandTemplateSegments(resourceManager.GetString("Save"), ref resourceManager))[0];
                BackButton2.Content = "Close";
                ButtonFour.Content = (GlobalState.ExpandTemplateSegments(resourceManager.GetString("Delete"), ref resourceManager))[0];
                ModeLabel.Content = "Page/Sheet";
                // Only segment 12 of ColorMasterLabels is used; a resource with fewer segments
                // throws IndexOutOfRangeException, which the catch below reports.
                ButtonTwo.Content = (GlobalState.ExpandTemplateSegments(resourceManager.GetString("ColorMasterLabels"), ref resourceManager))[12];
                ApplyFonts();
            }
            catch (System.Exception err)//error
            {
                Err = err;
                // StackFrame().GetMethod().Name adds the current method's name to the message, so
                // the dialog shows where the error arose; the other handlers use the same pattern.
                MessageBox.Show(Err.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #endregion

        /// <summary>
        /// Load sequence: layout reset, then captions, then every option list, then the page
        /// record, then the page count and preview. The count and the preview read
        /// PagesPerSheetCombo and CopiesCombo, so those lists must be filled before them.
        /// </summary>
        void OnLoaded(object b, RoutedEventArgs e)
        {
            System.Exception Err;
            try
            {
                // In MixMode the New, Save, Delete and fourth action buttons are disabled, so the
                // layout can be viewed but not changed.
                if (GlobalState.CalculationMode == "MixMode")
                {
                    ButtonOne.IsEnabled = false; ButtonTwo.IsEnabled = false;
                    ButtonThree.IsEnabled = false; ButtonFour.IsEnabled = false;
                }
                // isLoading stays raised only while the grid is reset; each fill method below sets
                // the flag itself.
                isLoading = true;
                ResetLayoutGrid();
                isLoading = false;
                ApplyLanguage();
                FillPaperNames();
                FillLayoutCounts();
                FillCopyCounts();
                FillBunchItems();
                FillBindingEdges();
                InitializeOptions();
                FillSidesOptions();
                FillPrintOrderOptions();
                ApplyTheme();

                string raz;
                // Reopens the last page type kept in GlobalState.ExecutablePath; on a first load
                // it uses the alphabetically first visible record instead.
                if (string.IsNullOrEmpty(GlobalState.ExecutablePath))
                {
                    // If no row has DisplayFlag at or above MinDisplayFlag, the scalar is null and
                    // ToString throws; the catch then reports the error and the rest of the load
                    // is skipped.
                    raz = DBModule.GetExecuteScalar("Select pagetype from Page_Binding where DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by pagetype Limit 1", "LeoMaster", true).ToString();
                }
                else
                {
                    raz = GlobalState.ExecutablePath;
                }
                // Fills the name list, selects raz and loads that record's settings before the
                // page count is worked out.
                SelectPageName(raz);
                // Page count = pages per sheet × 2 × copies; for example, 2 per sheet and 3 copies
                // gives 2 × 2 × 3 = 12. Convert.ToInt32 of a null selection gives 0, so an empty
                // combo yields "0".
                pageCountBox.Text = System.Convert.ToString(System.Convert.ToInt32(PagesPerSheetCombo.SelectedItem) * 2 * System.Convert.ToInt32(CopiesCombo.SelectedItem));
                ApplyPageLayout();
                LoadModes();
            }
            catch (System.Exception err)//error
            {
                Err = err;
                MessageBox.Show(Err.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Runs when the user picks another page type. It stores the new name globally, loads its
        /// settings, then recomputes the page count and redraws the preview.
        /// </summary>
        void OnPageNameSelectionChanged(object b, SelectionChangedEventArgs e)
        {
            System.Exception Err;
            try
            {
                // SelectPageName raises isRefreshing while it replaces ItemsSource, so the
                // selection events it causes, some with a null SelectedItem, stop here.
                if (isRefreshing == true) return;
                string raz = NameComboBox.Text;
                // Storing the name makes the next OnLoaded reopen this page type.
                GlobalState.ExecutablePath = raz;
                LoadPageSettings(NameComboBox.SelectedItem.ToString());
                pageCountBox.Text = System.Convert.ToString(System.Convert.ToInt32(PagesPerSheetCombo.SelectedItem) * 2 * System.Convert.ToInt32(CopiesCombo.SelectedItem));
                ApplyPageLayout();
            }
            catch (System.Exception err)//error
            {
                Err = err;
                MessageBox.Show(Err.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #region pgsetupnew
        /// <summary>
        /// Reloads the list of visible page types from the database, selects bxs in it and then
        /// loads bxs's settings.
        /// </summary>
        private void SelectPageName(string bxs)
        {
            try
            {
                isRefreshing = true;
                // Clearing ItemsSource first makes the combo drop its old items before the new
                // query result is bound.
                NameComboBox.ItemsSource = null;
                NameComboBox.ItemsSource = DBModule.GetDataTable("Select pagetype from Page_Binding where DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by pagetype", "LeoMaster", true).AsEnumerable().Select(r => r.Field<string>("pagetype"));
                // If bxs is not in the new list, nothing is selected and Text, and so
                // ExecutablePath, becomes empty; LoadPageSettings still receives bxs.
                NameComboBox.SelectedItem = bxs;
                string raz = NameComboBox.Text;
                GlobalState.ExecutablePath = raz;
                isRefreshing = false;
                // isRefreshing is already false here, so selection changes made while loading
                // settings are handled normally.
                LoadPageSettings(bxs);
            }
            catch (System.Exception p)
            {
                MessageBox.Show(p.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Draws the preview: the page is scaled to fit LeftBorder, and the margins use the same
        /// scale factor. One page per sheet shows a single content rectangle; otherwise the sheet
        /// layout routines build the pages. Any exception, such as a non-numeric box, is swallowed
        /// and the preview stays as it was.
        /// </summary>
        void ApplyPageLayout()
        {
            try
            {
                // Skipped while boxes are being rewritten, so the preview is never drawn from a
                // mix of old-unit and new-unit values.
                if (isInitializing == true) return;
                // The button caption and isLandscape are set from a width-versus-height
                // comparison; equal sides take the else branch.
                if ((Convert.ToDouble(PageWidthBox.Text) > Convert.ToDouble(PageHeightBox.Text)))
                {
                    isLandscape = false;
                    ApplyButton.Content = "LandScape";
                }
                else
                {
                    ApplyButton.Content = "Portrait";
                    isLandscape = true;
                }
                double scl = 1;
                double scl1 = (LeftBorder.ActualWidth / Convert.ToDouble(PageWidthBox.Text));
                double scl2 = (LeftBorder.ActualHeight / Convert.ToDouble(PageHeightBox.Text));
                // The smaller of the two axis ratios is used so the whole page fits. For a 400×500
                // area and an 8.5×11 page: 400/8.5 ≈ 47.06 and 500/11 ≈ 45.45, so the scale is
                // 45.45 and the page is drawn about 386×500.
                double scl3 = (scl1 > scl2) ? scl2 : scl1;
                // The scale never drops below 0.04; before layout, ActualWidth is 0, the ratio is
                // 0 and 0.04 is used.
                scl = ((scl3 < 0.04) ? (scl = 0.04) : (scl = scl3));
                double pagewidth = scl * Convert.ToDouble(PageWidthBox.Text);
                double pageheight = scl * Convert.ToDouble(PageHeightBox.Text);
                double ml = scl * Convert.ToDouble(LeftMarginBox.Text);
                double mr = scl * Convert.ToDouble(RightMarginBox.Text);
                double mt = scl * Convert.ToDouble(TopMarginBox.Text);
                double mb = scl * Convert.ToDouble(BottomMarginBox.Text);
                LeftBorder.Width = pagewidth; LeftBorder.Height = pageheight;
                // Horizontal offset of the content rectangle: the left margin by default, the
                // right margin on the back side.
                double top = ml;
                // Compares the item's text, so this depends on FillLayoutCounts adding "1" and "2"
                // as strings.
                if (PagesPerSheetCombo.SelectedItem.ToString() == "1")
                {
                    // Only Border children of ContentGrid are collapsed; other child types keep
                    // their visibility.
                    for (int i = 0; i < ContentGrid.Children.Count; i++)
                    {
                        if (ContentGrid.Children[i].GetType() == typeof(Border))
                        {
                            ((Border)ContentGrid.Children[i]).Visibility = Visibility.Collapsed;
                        }
                    }
                    FoldLayerBorder.Visibility = Visibility.Visible; DetailGrid.Visibility = Visibility.Collapsed;
                    DetailGrid.Children.Clear();
                    FoldLayerBorder.Width = pagewidth - ml - mr;
                    FoldLayerBorder.Height = pageheight - mt - mb;
                    // The BackButton caption tells which side is shown: "Front" places the
                    // rectangle at the left margin and labels it Page 1.
                    if (BackButton.Content.ToString() == "Front")
                    {
                        top = ml; FooterLabel.Content = "Page 1";
                    }
                    else
                    {
                        // On the back side the margins swap, so the right margin becomes the left
                        // offset; with "Single Side" (index 0) the back gets no page label.
                        top = mr;
                        if (CategoryBox.SelectedIndex == 0)
                        {
                            FooterLabel.Content = "";
                        }
                        else
                        {
                            FooterLabel.Content = "Page 2";
                        }
                    }
                    // Only left and top margins are set; the rectangle's size already removes the
                    // right and bottom margins.
                    FoldLayerBorder.Margin = new Thickness(top, mt, 0, 0);
                }
                else
                {
                    // Two or more pages per sheet: layout, grid sizes, pages and sheet drawing run
                    // in this order, each stage after the one before it.
                    ComputeLayout();
                    ComputeGridLayout();
                    GeneratePages();
                    RenderSheet();
                }
            }
            catch (System.Exception)
            { }
        }

        /// <summary>
        /// Each click moves Unit forward one step, 0 → 1 → 2 → 0, and converts the four margin
        /// boxes and the page width and height from the old unit to the new one.
        /// </summary>
        private void OnUnitChanged(object b, RoutedEventArgs e)
        {
            System.Exception Err;
            try
            {
                byte raz;
                // The byte wraps back to 0 after 2, so Unit stays within the three UnitLabels
                // slots.
                raz = (byte)(Unit + 1);
                if (raz > 2) raz = 0;
                Unit = raz;
                byte raztx = Unit;
                // Each case is entered coming from the unit before it: case 0 from 2, case 1 from
                // 0, case 2 from 1.
                switch (raztx)
                {
                    // Coming from unit 2, values go through TwipsToRatio and are shown with two
                    // decimals.
                    case 0:
                        isInitializing = true;
                        PageHeightBox.Text = string.Format("{0:f2}", TwipsToRatio(Convert.ToDouble(PageHeightBox.Text)));
                        PageWidthBox.Text = string.Format("{0:f2}", TwipsToRatio(Convert.ToDouble(PageWidthBox.Text)));
                        LeftMarginBox.Text = string.Format("{0:f2}", TwipsToRatio(Convert.ToDouble(LeftMarginBox.Text)));
                        RightMarginBox.Text = string.Format("{0:f2}", TwipsToRatio(Convert.ToDouble(RightMarginBox.Text)));
                        TopMarginBox.Text = string.Format("{0:f2}", TwipsToRatio(Convert.ToDouble(TopMarginBox.Text)));
                        BottomMarginBox.Text = string.Format("{0:f2}", TwipsToRatio(Convert.ToDouble(BottomMarginBox.Text)));
                        isInitializing = false;
                        break;
                    // Coming from unit 0, values go through InchesToMm and are shown with one
                    // decimal.
                    case 1:
                        isInitializing = true;
                        PageHeightBox.Text = string.Format("{0:f1}", InchesToMm(Convert.ToDouble(PageHeightBox.Text)));
                        PageWidthBox.Text = string.Format("{0:f1}", InchesToMm(Convert.ToDouble(PageWidthBox.Text)));
                        LeftMarginBox.Text = string.Format("{0:f1}", InchesToMm(Convert.ToDouble(LeftMarginBox.Text)));
                        RightMarginBox.Text = string.Format("{0:f1}", InchesToMm(Convert.ToDouble(RightMarginBox.Text)));
                        TopMarginBox.Text = string.Format("{0:f1}", InchesToMm(Convert.ToDouble(TopMarginBox.Text)));
                        BottomMarginBox.Text = string.Format("{0:f1}", InchesToMm(Convert.ToDouble(BottomMarginBox.Text)));
                        isInitializing = false;
                        break;
                    // Coming from unit 1, values go through InchesToTwips and are stored as whole
                    // numbers; Convert.ToInt32 rounds half to even, so 2.5 becomes 2.
                    case 2:
                        isInitializing = true;
                        PageHeightBox.Text = Convert.ToInt32(InchesToTwips(Convert.ToDouble(PageHeightBox.Text))).ToString();
                        PageWidthBox.Text = Convert.ToInt32(InchesToTwips(Convert.ToDouble(PageWidthBox.Text))).ToString();
                        LeftMarginBox.Text = Convert.ToInt32(InchesToTwips(Convert.ToDouble(LeftMarginBox.Text))).ToString();
                        RightMarginBox.Text = Convert.ToInt32(InchesToTwips(Convert.ToDouble(RightMarginBox.Text))).ToString();
                        TopMarginBox.Text = Convert.ToInt32(InchesToTwips(Convert.ToDouble(TopMarginBox.Text))).ToString();
                        BottomMarginBox.Text = Convert.ToInt32(InchesToTwips(Convert.ToDouble(BottomMarginBox.Text))).ToString();
                        isInitializing = false;
                        break;
                }
                // The AddButton caption always names the unit now in force.
                AddButton.Content = UnitLabels[Unit];
            }
            catch (System.Exception err)//error
            {
                Err = err;
                MessageBox.Show(Err.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #endregion

        #region Form fill_up

        #region "Combobox setup"
        /// <summary>
        /// Offers copy counts 1 to 8 and selects 1.
        /// </summary>
        void FillCopyCounts()
        {
            isLoading = true;
            for (int n = 1; n <= 8; n++)
            {
                CopiesCombo.Items.Add(n.ToString());
                continue;
            }
            CopiesCombo.SelectedIndex = 0;
            isLoading = true;
        }
        /// <summary>
        /// Offers 1 or 2 pages per sheet. ApplyPageLayout and OnSaveClick read the item text, and
        /// SelectedIndex &gt; 0 means two pages.
        /// </summary>
        void FillLayoutCounts()
        {
            isLoading = true;
            PagesPerSheetCombo.Items.Add("1");
            PagesPerSheetCombo.Items.Add("2");
            PagesPerSheetCombo.SelectedIndex = 0;
            isLoading = false;
        }
        /// <summary>
        /// Index 0 is top-bottom binding and index 1 is left-right; Save stores the index.
        /// </summary>
        void FillBindingEdges()
        {
            isLoading = true;
            AlignBox.Items.Add("Top-Botom");
            AlignBox.Items.Add("Left-Right");
            AlignBox.SelectedIndex = 0;
            isLoading = false;
        }
        /// <summary>
        /// Fills OrientationCombo with each distinct paper name; nothing is selected here, and Save
        /// fails with a reported error if nothing is selected.
        /// </summary>
        void FillPaperNames()
        {
            string sq = "Select distinct PaperName from PageDesign_SetupMaster where DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by PaperName";
            DataTable dt = new DataTable();
            dt = DBModule.GetDataTable(sq, "LeoMaster", true);
            OrientationCombo.Items.Clear();
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    OrientationCombo.Items.Add(dr["PaperName"].ToString());
                }
            }
        }
        /// <summary>
        /// Index 0, "Single Side", is what ApplyPageLayout checks to hide the back page's label.
        /// </summary>
        void FillSidesOptions()
        {
            isLoading = true;
            string[] ArrayString = { "Single Side", "Both Side" };
            CategoryBox.ItemsSource = ArrayString;
            CategoryBox.SelectedItem = "Single Side";
            isLoading = false;
        }
        /// <summary>
        /// Print order is saved as its index: 0 Default, 1 Reverse.
        /// </summary>
        void FillPrintOrderOptions()
        {
            isLoading = true;
            string[] ArrayString = { "Default", "Reverse" };
            ColorCombo.ItemsSource = ArrayString;
            ColorCombo.SelectedItem = "Default";
            isLoading = false;
        }
        #endregion
        #endregion
        #endregion

        #region save & close
        /// <summary>
        /// Checks the name, converts every size to a single unit, builds the settings string and
        /// the grid strings, then inserts, overwrites or renames according to SaveMode and whether
        /// the name already exists.
        /// </summary>
        private void OnSaveClick(object b, RoutedEventArgs e)
        {
            System.Exception Err;
            try
            {
                string rec = NameComboBox.Text;
                // An empty name stops the save before any conversion or database access.
                if (String.IsNullOrEmpty(rec))
                {
                    MessageBox.Show("Blank Page Name", "Blank", MessageBoxButton.OK, MessageBoxImage.Hand); return;
                }
                else
                {

                    #region page_name
                    if (leftOffsetBox.Text == "") { leftOffsetBox.Text = "0"; }
                    if (BleedTopBox.Text == "") { BleedTopBox.Text = "0"; }
                    if (BleedRightBox.Text == "") { BleedRightBox.Text = "0"; }
                    if (bottomOffsetBox.Text == "") { bottomOffsetBox.Text = "0"; }
                    #endregion

                    // All ten values are converted with the helper for the active Unit, so the
                    // saved numbers share one scale.
                    double pagewidth=0, pageheight=0, ml=0, mr=0, mt=0, mb=0, offset_left=0, bleed_top=0, bleed_right=0, offset_bottom=0;
                    switch (Unit)
                    {
                        case 0:
                            pageheight = RatioToTwips(System.Convert.ToDouble(PageHeightBox.Text));
                            pagewidth = RatioToTwips(System.Convert.ToDouble(PageWidthBox.Text));
                            ml = RatioToTwips(System.Convert.ToDouble(LeftMarginBox.Text));
                            mr = RatioToTwips(System.Convert.ToDouble(RightMarginBox.Text));
                            mt = RatioToTwips(System.Convert.ToDouble(TopMarginBox.Text));
                            mb = RatioToTwips(System.Convert.ToDouble(BottomMarginBox.Text));
                            offset_left = RatioToTwips(System.Convert.ToDouble(leftOffsetBox.Text));
                            bleed_top = RatioToTwips(System.Convert.ToDouble(BleedTopBox.Text));
                            bleed_right = RatioToTwips(System.Convert.ToDouble(BleedRightBox.Text));
                            offset_bottom = RatioToTwips(System.Convert.ToDouble(bottomOffsetBox.Text));
                            break;
                        case 1:
                            pageheight = InchesToTwips(System.Convert.ToDouble(PageHeightBox.Text));
                            pagewidth = InchesToTwips(System.Convert.ToDouble(PageWidthBox.Text));
                            ml = InchesToTwips(System.Convert.ToDouble(LeftMarginBox.Text));
                            mr = InchesToTwips(System.Convert.ToDouble(RightMarginBox.Text));
                            mt = InchesToTwips(System.Convert.ToDouble(TopMarginBox.Text));
                            mb = InchesToTwips(System.Convert.ToDouble(BottomMarginBox.Text));
                            offset_left = InchesToTwips(System.Convert.ToDouble(leftOffsetBox.Text));
                            bleed_top = InchesToTwips(System.Convert.ToDouble(BleedTopBox.Text));
                            bleed_right = InchesToTwips(System.Convert.ToDouble(BleedRightBox.Text));
                            offset_bottom = InchesToTwips(System.Convert.ToDouble(bottomOffsetBox.Text));
                            break;
                        // In unit 2 the box already holds that scale; the value is only rounded to
                        // a whole number.
                        case 2:
                            pageheight = System.Convert.ToInt32(System.Convert.ToDouble(PageHeightBox.Text.ToString()));
                            pagewidth = System.Convert.ToInt32(System.Convert.ToDouble(PageWidthBox.Text.ToString()));
                            ml = System.Convert.ToInt32(System.Convert.ToDouble(LeftMarginBox.Text.ToString()));
                            mr = System.Convert.ToInt32(System.Convert.ToDouble(RightMarginBox.Text.ToString()));
                            mt = System.Convert.ToInt32(System.Convert.ToDouble(TopMarginBox.Text.ToString()));
                            mb = System.Convert.ToInt32(System.Convert.ToDouble(BottomMarginBox.Text.ToString()));
                            offset_left = System.Convert.ToInt32(System.Convert.ToDouble(leftOffsetBox.Text));
                            bleed_top = System.Convert.ToInt32(System.Convert.ToDouble(BleedTopBox.Text));
                            bleed_right = System.Convert.ToInt32(System.Convert.ToDouble(BleedRightBox.Text));
                            offset_bottom = System.Convert.ToInt32(System.Convert.ToDouble(bottomOffsetBox.Text));
                            break;
                    }
                    #region combine
                    // Field order is fixed: a leading "2", then the sizes, paper name and option
                    // indexes, then the offsets and bleeds. Whatever parses this string must read
                    // the fields by position in the same order.
                    string bas = "2" + ";" + pagewidth + ";" + pageheight + ";" + ml + ";" + mr + ";" + mt + ";" + mb + ";" + OrientationCombo.SelectedItem.ToString() + ";" + CategoryBox.SelectedIndex.ToString() + ";"
                        + ModeCombo.SelectedIndex.ToString() + ";" + BunchBox.SelectedIndex.ToString() + ";" + PagesPerSheetCombo.SelectedItem.ToString() + ";" + CopiesCombo.SelectedItem.ToString() + ";" + AlignBox.SelectedIndex.ToString() + ";"
                        + FontCombo.SelectedIndex.ToString() + ";" + AlignCombo.SelectedIndex.ToString() + ";" + CaptionBox.SelectedIndex.ToString() + ";" + BorderColorCombo.SelectedIndex.ToString() + ";" + JustifyCombo.SelectedIndex.ToString() + ";" + BorderBox.SelectedIndex.ToString() + ";"
                        + offset_left + ";" + bleed_top + ";" + bleed_right + ";" + offset_bottom + ";" + FirstOptionComboBox.SelectedIndex.ToString() + ";" + AltColorCombo.SelectedIndex.ToString() + ";" + ColorCombo.SelectedIndex.ToString();
                    #endregion
                    string grid_val = "";
                    string grid_val_cv = "";
                    // Grids are saved only for two pages per sheet. Front rows hold 4 columns and
                    // back rows 5; columns are joined with ',' and rows with '#'.
                    if (PagesPerSheetCombo.SelectedIndex > 0)
                    {
                        for (int x = 0; x < FrontSheetGrid.Items.Count; x++)
                        {
                            DataRowView row = (DataRowView)FrontSheetGrid.Items[x];
                            grid_val = grid_val + row.Row[0].ToString() + "," + row.Row[1].ToString() + "," + row.Row[2].ToString() + "," + row.Row[3].ToString() + "#";
                        }
                        // Drops the trailing '#'. With no rows the string is empty, Substring(0,
                        // -1) throws and the catch reports it, so nothing is saved.
                        grid_val = grid_val.Substring(0, grid_val.Length - 1);
                        for (int h = 0; h < BackSheetGrid.Items.Count; h++)
                        {
                            DataRowView row = (DataRowView)BackSheetGrid.Items[h];
                            grid_val_cv = grid_val_cv + row.Row[0].ToString() + "," + row.Row[1].ToString() + "," + row.Row[2].ToString() + "," + row.Row[3].ToString() + "," + row.Row[4].ToString() + "#";
                        }
                        grid_val_cv = grid_val_cv.Substring(0, grid_val_cv.Length - 1);
                    }

                    // Doubling single quotes lets the name sit inside the quoted SQL literal.
                    string recSql = rec.Replace("'", "''");
                    // SaveMode 0 saves a new record, or overwrites after a prompt when the name
                    // exists; SaveMode 1 renames, and only to a name not yet used.
                    if (SaveMode == 0)
                    {
                        if (DBModule.GetExecuteScalar("Select value from Page_Binding where pagetype like '" + recSql + "'", "LeoMaster", true) == null)
                        {
                            SavePageSettings(0, "Page_Binding", rec, bas, grid_val, grid_val_cv);
                            MessageBox.Show("Record Saved", "Saved", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            ApplyPrintingOptions();
                        }
                        else
                        {
                            // Answering No skips the overwrite, but the code still resets SaveMode
                            // and reloads the list below.
                            if (MessageBox.Show("Already Exit, Overwrite it?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.Yes)
                            {
                                SavePageSettings(1, "Page_Binding", rec, bas, grid_val, grid_val_cv);
                                ApplyPrintingOptions();
                            }
                        }
                    }
                    else if (SaveMode == 1)
                    {
                        // For a rename, a null lookup means the new name is unused, and only then
                        // is mode 2 passed to SavePageSettings.
                        if (DBModule.GetExecuteScalar("Select value from Page_Binding where pagetype like '" + recSql + "'", "LeoMaster", true) == null)
                        {
                            if (MessageBox.Show("You want to rename it?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.Yes)
                            {
                                SavePageSettings(2, "Page_Binding", rec, bas, grid_val, grid_val_cv);
                                ApplyPrintingOptions();
                            }
                        }
                        else
                        {
                            // This return leaves SaveMode at 1, so the next Save tries the rename
                            // again.
                            MessageBox.Show("Name Already exists. Please select a new name.", "Exists", MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }
                    }
                    // Leaves rename mode and reloads the list with rec selected, which also
                    // reloads its settings from the database.
                    SaveMode = 0;
                    SelectPageName(rec);
                }
            }
            catch (System.Exception err)//error
            {
                Err = err;
                MessageBox.Show(Err.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #endregion
    }
}
