/*
 * Pushes ribbon choices of year, number, ayanamsa and chart type from gallery buttons into the
 * FrmShow panels in HostGrid, and builds and refreshes three named print panels in tableHostGrid
 * plus a single printing options control. Each handler updates the ribbon labels, stores the value
 * in CurrentYear or a static GlobalFunction option, then walks HostGrid and changes only the
 * panels whose gPackageType (and sometimes optMain and optSub) match. The static FrmShow.OuterCall
 * flag is raised before panels are touched and lowered after the walk. BuildPrintForms must run
 * before RefreshPrintForms and UpdateBirthPrint, because both find the print panels by name.
 */
using DallaRa;
using Microsoft.Windows.Controls.Ribbon;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Sets the year from code, for example 2024, shows it on StartYearSplitButton and hands it
        /// to package type 3 panels only. Unlike OnYearSelected it leaves BirthYearSplitButton and
        /// VarshPhalLocalDateFlag alone.
        /// </summary>
        public void ApplyYear(int year)
        {
            CurrentYear = year;
            StartYearSplitButton.Label = year.ToString();
            FrmShow.OuterCall = true;

            // HostGrid may hold other elements, so only children whose exact type is FrmShow are
            // handled. Subclasses of FrmShow fail this test too.
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() != typeof(FrmShow)) continue;
                byte packageType = ((FrmShow)HostGrid.Children[i]).gPackageType;
                // SetVarshYear is assigned only when the year differs, so a panel already on that
                // year is left as it is.
                if (packageType == 3 && CurrentYear != ((FrmShow)HostGrid.Children[i]).SetVarshYear)
                {
                    ((FrmShow)HostGrid.Children[i]).SetVarshYear = CurrentYear;
                }
            }
            FrmShow.OuterCall = false;
        }

        /// <summary>
        /// The clicked button's label is the year as text, so it must parse as an int or
        /// Convert.ToInt32 throws before any panel is updated.
        /// </summary>
        private void OnYearSelected(object sender, RoutedEventArgs e)
        {
            var button = (RibbonButton)sender;
            StartYearSplitButton.Label = button.Label;
            BirthYearSplitButton.Label = button.Label;
            string label = button.Label;
            CurrentYear = Convert.ToInt32(label);
            FrmShow.OuterCall = true;

            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() != typeof(FrmShow)) continue;
                byte packageType = ((FrmShow)HostGrid.Children[i]).gPackageType;
                byte optMain = ((FrmShow)HostGrid.Children[i]).optMain;
                byte optSub = ((FrmShow)HostGrid.Children[i]).optSub;

                // A panel takes the year if its type is 5, 3 or 11, or type 1 with optMain 10 and
                // optSub 4, or type 15 with optMain above 1. For example, a type 15 panel with
                // optMain 1 keeps its year, and one with optMain 2 takes the new one.
                if (packageType == 5 || packageType == 3 || packageType == 11 || (packageType == 1 && optMain == 10 && optSub == 4) ||
                    (packageType == 15 && optMain > 1))
                {
                    if (CurrentYear != ((FrmShow)HostGrid.Children[i]).SetVarshYear)
                    {
                        ((FrmShow)HostGrid.Children[i]).SetVarshYear = CurrentYear;
                    }
                }
            }
            // The flag is cleared after the panels have been given the new year.
            DallaRa.GlobalFunction.VarshPhalLocalDateFlag = false;

            FrmShow.OuterCall = false;
        }

        /// <summary>
        /// Builds 250 buttons labelled 0 to 249, each wired to OnKpNoSelected. Clearing first stops
        /// repeated calls from adding the buttons twice.
        /// </summary>
        private void FillYearGallery()
        {
            YearGallery.Items.Clear();
            for (int i = 0; i < 250; i++)
            {
                var item = new RibbonGalleryItem();
                var button = new RibbonButton();
                button.Click += OnKpNoSelected;
                button.Cursor = Cursors.Hand;
                button.Label = (i).ToString();
                item.Content = button;
                YearGallery.Items.Add(item);
            }
        }

        /// <summary>
        /// Does the same as FillYearGallery but fills YearGalleryCategory, and it is the one
        /// OnYearGalleryLoaded calls.
        /// </summary>
        private void FillYearGalleryAlt()
        {
            YearGalleryCategory.Items.Clear();
            for (int i = 0; i < 250; i++)
            {
                var item = new RibbonGalleryItem();
                var button = new RibbonButton();
                button.Click += OnKpNoSelected;
                button.Cursor = Cursors.Hand;
                button.Label = (i).ToString();
                item.Content = button;
                YearGalleryCategory.Items.Add(item);
            }
        }

        /// <summary>
        /// Fills the gallery on demand, and only while it is still empty, so the 250 buttons are
        /// made once.
        /// </summary>
        private void OnYearGalleryLoaded(object sender, MouseButtonEventArgs e) { if (YearGalleryCategory.Items.Count == 0) { FillYearGalleryAlt(); } }

        /// <summary>
        /// The label, 0 to 249 from the galleries above, fits in a byte, so Convert.ToByte
        /// succeeds. A label above 255 would throw OverflowException.
        /// </summary>
        private void OnKpNoSelected(object sender, RoutedEventArgs e)
        {
            var button = (RibbonButton)sender;
            YearGallerySplitButton.Label = button.Label;
            YearSplitButton.Label = button.Label;

            int kpNumber = Convert.ToInt32(button.Label);
            FrmShow.OuterCall = true;

            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() != typeof(FrmShow)) continue;
                byte packageType = ((FrmShow)HostGrid.Children[i]).gPackageType;

                // Type 6 panels get the number through SetKPNo, and only when it differs. Every
                // other FrmShow gets KpNumber set every time.
                if (packageType == 6)
                {
                    if (kpNumber != ((FrmShow)HostGrid.Children[i]).SetKPNo)
                    {
                        ((FrmShow)HostGrid.Children[i]).SetKPNo = Convert.ToByte(kpNumber);
                    }
                }
                else
                {
                    ((FrmShow)HostGrid.Children[i]).KpNumber = Convert.ToByte(kpNumber);
                }
            }

            FrmShow.OuterCall = false;
        }

        /// <summary>
        /// Each button's Tag holds its index in AyanamsaNames, which OnAyanamsaSelected turns back
        /// into the stored option.
        /// </summary>
        private void FillAyanamsaGallery()
        {
            AyanamsaGallery.Items.Clear();
            for (int i = 0; i < GlobalState.AyanamsaNames.Length; i++)
            {
                var item = new RibbonGalleryItem();
                var button = new RibbonButton();
                button.Click += OnAyanamsaSelected;
                button.Cursor = Cursors.Hand;
                button.Label = GlobalState.AyanamsaNames[i];
                button.Tag = i;
                item.Content = button;
                AyanamsaGallery.Items.Add(item);
            }

            // GlobalFunction.OptAyanamsaIndex must lie within AyanamsaNames, or the lookup throws.
            AyanamsaSplitButtonMain.Label = GlobalState.AyanamsaNames[GlobalFunction.OptAyanamsaIndex];
            AyanamsaSplitButtonSecondary.Label = GlobalState.AyanamsaNames[GlobalFunction.OptAyanamsaIndex];
        }

        private void FillChartTypeGallery()
        {
            // Takes the expanded segments of the AstroChartTypeNm resource, drops the first and
            // keeps at most three. For example, segments a, b, c, d, e give b, c, d, with Tags 0,
            // 1 and 2.
            string[] chartTypes = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroChartTypeNm"), ref resourceManager).Skip(1).Take(3).ToArray();
            SystemGalleryCategory.Items.Clear();
            for (int i = 0; i < chartTypes.Length; i++)
            {
                var item = new RibbonGalleryItem();
                var button = new RibbonButton();
                button.Click += OnChartTypeSelected;
                button.Cursor = Cursors.Hand;
                button.Label = chartTypes[i];
                button.Tag = i;
                item.Content = button;
                SystemGalleryCategory.Items.Add(item);
            }

            // OptLKCalc indexes the trimmed array, so it must be below its length. With b, c, d
            // and OptLKCalc 1 the label shows c.
            SystemSplitButton.Label = chartTypes[GlobalFunction.OptLKCalc];
        }

        private void OnChartTypeSelected(object sender, RoutedEventArgs e)
        {
            var button = (RibbonButton)sender;
            SystemSplitButton.Label = button.Label;
            // The button's Tag, its position 0 to 2 in the gallery, becomes the stored calculation
            // option.
            DallaRa.GlobalFunction.OptLKCalc = Convert.ToByte(button.Tag);
            FrmShow.OuterCall = true;

            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                if (HostGrid.Children[i].GetType() != typeof(FrmShow)) continue;
                byte packageType = ((FrmShow)HostGrid.Children[i]).gPackageType;

                // Only type 5 panels are redrawn with CallShow after this choice. All other panels
                // stay as they are.
                if (packageType == 5)
                {
                    ((FrmShow)HostGrid.Children[i]).CallShow();
                }
            }

            FrmShow.OuterCall = false;
        }

        /// <summary>
        /// Does the same as FillAyanamsaGallery for AyanamsaGalleryCategory, but sets the labels of
        /// AyanamsaSplitButton and the secondary button instead of the main one.
        /// </summary>
        private void FillAyanamsaGalleryAlt()
        {
            AyanamsaGalleryCategory.Items.Clear();
            for (int i = 0; i < GlobalState.AyanamsaNames.Length; i++)
            {
                var item = new RibbonGalleryItem();
                var button = new RibbonButton();
                button.Click += OnAyanamsaSelected;
                button.Cursor = Cursors.Hand;
                button.Label = GlobalState.AyanamsaNames[i];
                button.Tag = i;
                item.Content = button;
                AyanamsaGalleryCategory.Items.Add(item);
            }

            AyanamsaSplitButton.Label = GlobalState.AyanamsaNames[GlobalFunction.OptAyanamsaIndex];
            AyanamsaSplitButtonSecondary.Label = GlobalState.AyanamsaNames[GlobalFunction.OptAyanamsaIndex];
        }

        /// <summary>
        /// All three ayanamsa split buttons get the new label, whichever gallery was clicked.
        /// </summary>
        private void OnAyanamsaSelected(object sender, RoutedEventArgs e)
        {
            var button = (RibbonButton)sender;
            AyanamsaSplitButtonMain.Label = button.Label;
            AyanamsaSplitButton.Label = button.Label;
            AyanamsaSplitButtonSecondary.Label = button.Label;

            // The index from Tag is stored first, and the name is then looked up from that stored
            // index, so the two stay in step.
            DallaRa.GlobalFunction.OptAyanamsaIndex = Convert.ToByte(button.Tag);
            DallaRa.GlobalFunction.OptAyanamsaName = Astronomy.GetAyanamsaChar(DallaRa.GlobalFunction.OptAyanamsaIndex);

            // These two calls come after the new index and name are stored, and run in this order.
            ResetPlanetCalcFlags();
            ApplyChartOptions();
        }

        /// <summary>
        /// Hides the inherited UpdateLayout with new, so only calls made through this type reach
        /// it. The first call only sets acrv, and later calls resize the row and column tracks by
        /// 10.
        /// </summary>
        private new void UpdateLayout()
        {
            if (acrv == true)
            {
                ResizeTrack("row", 10);
                ResizeTrack("col", 10);

                // The ChartGrid tracks are resized only when ChartGrid has children.
                if (ChartGrid.Children.Count > 0)
                {
                    ResizeTracks("row", 10);
                    ResizeTracks("col", 10);
                }
            }

            acrv = true;
            // Each control is widened to the ribbon's width only if it has been created.
            if (masterControl != null) { masterControl.Width = MainRibbon.ActualWidth; }
            if (researchControl != null) { researchControl.Width = MainRibbon.ActualWidth; }
        }

        /// <summary>
        /// Creates the printing options control once, names it, places it in column 1 of
        /// chartHostGrid and loads its pages. The package type is set only at creation. On later
        /// calls, mode 1 also resets the language and calls RefreshAllData, and any other mode
        /// refreshes the set numbers and calls UpdateBirthPanels(true).
        /// </summary>
        public void ShowPrintingOptions(byte mode)
        {
            if (PrintingOptions == null)
            {
                PrintingOptions = new LeoPrintingOpt();
                PrintingOptions.Name = "lPrint";
                PrintingOptions.SetLanguageIndex(LanguageCode);
                PrintingOptions.SetPackageType(packageNumber);
                PrintingOptions.SetBaseSetNo(CurrentFocusedSetNo);
                PrintingOptions.SetCurrentSetNo(PrintSetNo);
                PrintingOptions.SetAlternateSetNo(PrintAlternateSetNo);
                PrintingOptions.BirthContextMenu = gridContextMenu;
                Grid.SetColumn(PrintingOptions, 1);
                chartHostGrid.Children.Add(PrintingOptions);
                PrintingOptions.LoadPageData();
            }
            else
            {
                if (mode == 1)
                {
                    PrintingOptions.SetLanguageIndex(LanguageCode);
                    PrintingOptions.SetBaseSetNo(CurrentFocusedSetNo);
                    PrintingOptions.SetCurrentSetNo(PrintSetNo);
                    PrintingOptions.SetAlternateSetNo(PrintAlternateSetNo);
                    PrintingOptions.BirthContextMenu = gridContextMenu;
                    PrintingOptions.RefreshAllData();
                }
                else
                {
                    PrintingOptions.SetBaseSetNo(CurrentFocusedSetNo);
                    PrintingOptions.SetCurrentSetNo(PrintSetNo);
                    PrintingOptions.SetAlternateSetNo(PrintAlternateSetNo);
                    PrintingOptions.BirthContextMenu = gridContextMenu;
                    PrintingOptions.UpdateBirthPanels(true);
                }
            }
        }

        /// <summary>
        /// Any print forms left from an earlier build are removed by name first, so each name
        /// occurs once in tableHostGrid. RefreshPrintForms and UpdateBirthPrint find the forms by these
        /// names.
        /// </summary>
        public void BuildPrintForms()
        {
            // The chart variable is reused for the lookup of the dasha panel as well.
            FrmShow birth = null, chart = null;
            try
            {
                // FindLogicalNode returns null when no element has that name, so a first build
                // just skips the removal.
                birth = (FrmShow)LogicalTreeHelper.FindLogicalNode(tableHostGrid, "frmPrintBirth");
                if (birth != null)
                {
                    tableHostGrid.Children.Remove(birth);
                }

                chart = (FrmShow)LogicalTreeHelper.FindLogicalNode(tableHostGrid, "frmPrintChart");
                if (chart != null)
                {
                    tableHostGrid.Children.Remove(chart);
                }

                chart = (FrmShow)LogicalTreeHelper.FindLogicalNode(tableHostGrid, "frmPrintDasha");
                if (chart != null)
                {
                    tableHostGrid.Children.Remove(chart);
                }

                FrmShow.OuterCall = true;
                // The birth panel, package type 11, is built with the print flags on and the
                // cancel display off.
                var tempFrmShow = new FrmShow
                {
                    Name = "frmPrintBirth",
                    SetPackageType = 11,
                    SetLanguageCode = DisplayLanguageCode,
                    SetCurrentActiveSetNo = CurrentFocusedSetNo,
                    SetMuPrintFlag = 1,

                    SetDisplayCancelFlag = false,
                    SetDisplayPrintFlag = true,
                    FixedChartViewbox = { Stretch = Stretch.Fill },
                    SetFontSize = GlobalState.DefaultFontSize,
                    Native1Button = { ContextMenu = gridContextMenu },
                    CloseButton = { ContextMenu = gridContextMenu },
                };
                // The options are set and the panel shown before the margin is set and the panel
                // is placed in the grid.
                tempFrmShow.CallSetOptIndex(0, 0, 0);
                tempFrmShow.CallShow();

                // The right and bottom margin of splitterThickness leaves a gap between the panels.
                tempFrmShow.Margin = new Thickness(0, 0, splitterThickness, splitterThickness);
                FrmShow.OuterCall = false;

                // The birth panel covers rows 0 to 1 and columns 0 to 2, the top of the print
                // layout.
                Grid.SetRow(tempFrmShow, 0);
                Grid.SetColumn(tempFrmShow, 0);
                Grid.SetColumnSpan(tempFrmShow, 3);
                Grid.SetRowSpan(tempFrmShow, 2);
                tableHostGrid.Children.Add(tempFrmShow);

                FrmShow.OuterCall = true;
                // The chart panel, package type 12, takes its type from the chart style plus one.
                // For example, OptChartStyle 0 gives ChartType 1 and ChartStyle 0.
                tempFrmShow = new FrmShow()
                {
                    Name = "frmPrintChart",
                    SetPackageType = 12,
                    SetLanguageCode = DisplayLanguageCode,
                    SetCurrentActiveSetNo = CurrentFocusedSetNo,

                    FixedChartViewbox = { Stretch = Stretch.Fill },
                    lChartNo = 0x41,
                    ChartType = (byte)(GlobalFunction.OptChartStyle + 1),
                    ChartStyle = GlobalFunction.OptChartStyle,
                    SetFontSize = GlobalState.DefaultFontSize,
                    Native1Button = { ContextMenu = gridContextMenu },
                    CloseButton = { ContextMenu = gridContextMenu },
                };

                tempFrmShow.CallSetOptIndex(0, 0, 0);
                tempFrmShow.CallShow();

                tempFrmShow.Margin = new Thickness(0, 0, splitterThickness, splitterThickness);
                FrmShow.OuterCall = false;

                // The chart panel sits in row 2 and spans columns 0 and 1, under the birth panel.
                Grid.SetRow(tempFrmShow, 2);
                Grid.SetColumn(tempFrmShow, 0);
                Grid.SetColumnSpan(tempFrmShow, 2);
                tableHostGrid.Children.Add(tempFrmShow);

                FrmShow.OuterCall = true;
                // The dasha panel is also package type 12 but is set up with DashaLevel 2 and
                // option index (1, 0, 0) instead of (0, 0, 0).
                tempFrmShow = new FrmShow()
                {
                    Name = "frmPrintDasha",
                    SetPackageType = 12,
                    SetLanguageCode = DisplayLanguageCode,
                    SetCurrentActiveSetNo = CurrentFocusedSetNo,
                    FixedChartViewbox = { Stretch = Stretch.Fill },
                    DashaLevel = 2,
                    optSub = 0,
                    NextSet = 0,

                    settingType = Convert.ToByte(1),
                    SetFontSize = GlobalState.DefaultFontSize,
                    Native1Button = { ContextMenu = gridContextMenu },
                    CloseButton = { ContextMenu = gridContextMenu },
                };
                tempFrmShow.CallSetOptIndex(1, 0, 0);
                tempFrmShow.CallShow();

                tempFrmShow.Margin = new Thickness(0, 0, splitterThickness, splitterThickness);
                FrmShow.OuterCall = false;

                // The dasha panel takes row 2, column 2, beside the chart panel.
                Grid.SetRow(tempFrmShow, 2);
                Grid.SetColumn(tempFrmShow, 2);
                tableHostGrid.Children.Add(tempFrmShow);

                // Mode 1 either creates the printing options control or refreshes its language and
                // data after the panels are built.
                ShowPrintingOptions(1);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// Does nothing if the birth panel is missing. A col of 0 rebuilds the birth panel from
        /// scratch, while the chart and dasha panels are always set up again in place. It expects
        /// frmPrintChart and frmPrintDasha to exist, as BuildPrintForms leaves them.
        /// </summary>
        public void RefreshPrintForms(int col)
        {
            FrmShow birth = null;
            try
            {
                birth = (FrmShow)LogicalTreeHelper.FindLogicalNode(tableHostGrid, "frmPrintBirth");
                if (birth == null) return;

                if (col == 0)
                {
                    // The old birth panel is removed before its replacement of the same name is
                    // added, so the name stays unique.
                    tableHostGrid.Children.Remove(birth);

                    var frm = new FrmShow();

                    FrmShow.OuterCall = true;

                    frm.Name = "frmPrintBirth";
                    frm.SetPackageType = 11;
                    frm.SetLanguageCode = DisplayLanguageCode;

                    frm.SetCurrentActiveSetNo = CurrentFocusedSetNo;
                    // A set number beyond the number of stored sets falls back to the number shown
                    // in RowsButton. That content must convert to a byte.
                    if (frm.SetCurrentActiveSetNo > GlobalState.SetCharts.Count)
                        frm.SetCurrentActiveSetNo = Convert.ToByte(RowsButton.Content);

                    frm.SetMuPrintFlag = 1;

                    frm.SetDisplayCancelFlag = false;
                    frm.SetDisplayPrintFlag = true;
                    frm.FixedChartViewbox.Stretch = Stretch.Fill;
                    frm.SetFontSize = GlobalState.DefaultFontSize;
                    frm.Native1Button.ContextMenu = gridContextMenu;
                    frm.CloseButton.ContextMenu = gridContextMenu;
                    // Unlike BuildPrintForms, each panel here calls SetShowColor before its
                    // options are set.
                    frm.SetShowColor();

                    frm.CallSetOptIndex(0, 0, 0);
                    frm.CallShow();

                    frm.Margin = new Thickness(0, 0, splitterThickness, splitterThickness);
                    FrmShow.OuterCall = false;

                    Grid.SetRow(frm, 0);
                    Grid.SetColumn(frm, 0);
                    Grid.SetColumnSpan(frm, 3);
                    Grid.SetRowSpan(frm, 2);
                    tableHostGrid.Children.Add(frm);
                }

                // The chart panel is kept in the grid and changed in place, so it is not removed
                // or added again.
                var chart = (FrmShow)LogicalTreeHelper.FindLogicalNode(tableHostGrid, "frmPrintChart");

                FrmShow.OuterCall = true;
                chart.SetPackageType = 12;
                chart.SetLanguageCode = DisplayLanguageCode;

                chart.SetCurrentActiveSetNo = CurrentFocusedSetNo;
                // Uses the same set number fallback to RowsButton as the birth panel.
                if (chart.SetCurrentActiveSetNo > GlobalState.SetCharts.Count)
                    chart.SetCurrentActiveSetNo = Convert.ToByte(RowsButton.Content);

                chart.FixedChartViewbox.Stretch = Stretch.Fill;
                chart.lChartNo = 0x41;
                chart.ChartType = (byte)(GlobalFunction.OptChartStyle + 1);
                chart.ChartStyle = GlobalFunction.OptChartStyle;
                chart.SetFontSize = GlobalState.DefaultFontSize;
                chart.Native1Button.ContextMenu = gridContextMenu;
                chart.CloseButton.ContextMenu = gridContextMenu;
                // bkpOptMain is reset to -1 just before CallSetOptIndex and CallShow.
                chart.bkpOptMain = -1;
                chart.SetShowColor();

                chart.CallSetOptIndex(0, 0, 0);
                chart.CallShow();

                chart.Margin = new Thickness(0, 0, splitterThickness, splitterThickness);
                FrmShow.OuterCall = false;

                // Row and column are set again, but the column span is not reset to 2 elsewhere,
                // so these lines keep it at 2.
                Grid.SetRow(chart, 2);
                Grid.SetColumn(chart, 0);
                Grid.SetColumnSpan(chart, 2);

                // The dasha panel is set up again in place with the same values BuildPrintForms
                // gives it.
                var dasha = (FrmShow)LogicalTreeHelper.FindLogicalNode(tableHostGrid, "frmPrintDasha");

                FrmShow.OuterCall = true;
                dasha.SetPackageType = 12;
                dasha.SetLanguageCode = DisplayLanguageCode;

                dasha.SetCurrentActiveSetNo = CurrentFocusedSetNo;
                if (dasha.SetCurrentActiveSetNo > GlobalState.SetCharts.Count)
                    dasha.SetCurrentActiveSetNo = Convert.ToByte(RowsButton.Content);

                dasha.FixedChartViewbox.Stretch = Stretch.Fill;
                dasha.DashaLevel = 2;
                dasha.optSub = 0;
                dasha.NextSet = 0;
                dasha.settingType = Convert.ToByte(1);
                dasha.SetFontSize = GlobalState.DefaultFontSize;
                dasha.Native1Button.ContextMenu = gridContextMenu;
                dasha.CloseButton.ContextMenu = gridContextMenu;
                dasha.SetShowColor();

                dasha.CallSetOptIndex(1, 0, 0);
                dasha.CallShow();

                dasha.Margin = new Thickness(0, 0, splitterThickness, splitterThickness);
                FrmShow.OuterCall = false;

                Grid.SetRow(dasha, 2);
                Grid.SetColumn(dasha, 2);
            }
            catch (Exception ex)
            {
                // Any failure is shown in a message box, and steps already done are not undone.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Passes detailIndex to the birth panel's PCnt and redraws that panel in place. If
        /// BuildPrintForms has not created the panel, the method does nothing.
        /// </summary>
        public void UpdateBirthPrint(int detailIndex)
        {
            try
            {
                FrmShow birth = (FrmShow)LogicalTreeHelper.FindLogicalNode(tableHostGrid, "frmPrintBirth");
                if (birth != null)
                {
                    FrmShow.OuterCall = true;
                    birth.Name = "frmPrintBirth";
                    birth.SetPackageType = 11;
                    birth.SetLanguageCode = DisplayLanguageCode;

                    birth.SetCurrentActiveSetNo = CurrentFocusedSetNo;

                    birth.SetMuPrintFlag = 1;

                    birth.SetDisplayCancelFlag = false;
                    birth.SetDisplayPrintFlag = true;
                    // The detail index is set before CallSetOptIndex and CallShow, so the redraw
                    // uses it.
                    birth.PCnt.SetDetailIndex = detailIndex;
                    birth.FixedChartViewbox.Stretch = Stretch.Fill;
                    birth.SetFontSize = GlobalState.DefaultFontSize;
                    birth.Native1Button.ContextMenu = gridContextMenu;
                    birth.CloseButton.ContextMenu = gridContextMenu;

                    birth.CallSetOptIndex(0, 0, 0);
                    birth.CallShow();

                    birth.Margin = new Thickness(0, 0, splitterThickness, splitterThickness);
                    FrmShow.OuterCall = false;

                    // The grid position is set again to the same rows 0 to 1 and columns 0 to 2
                    // that BuildPrintForms gives it.
                    Grid.SetRow(birth, 0);
                    Grid.SetColumn(birth, 0);
                    Grid.SetColumnSpan(birth, 3);
                    Grid.SetRowSpan(birth, 2);
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
    }
}
