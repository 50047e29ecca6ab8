/*
 * Builds two blocks of a printed page by adding WPF elements to Page: a centred bold title, and a
 * three-row grid that shows a chart's name, date, time, weekday, city, latitude, longitude, zone
 * and time correction. Both methods call ComputeScale with the block size, take the smaller of
 * ScaleX and ScaleY as one factor for font sizes, and scale only the left and top margins.
 * PrintChartDetails snapshots the active set into a local copy and may switch to the chart stored
 * under MonthOffset + 1, computing its data if needed. It then renders the rows and rebuilds
 * WorkingSet from the snapshot. Shared state touched here includes BaseOffset, the font-size
 * fields, HeaderTexts, WorkingSet, DallaRa.GlobalFunction.ActiveSet and the Astronomy instance.
 */
using System.Collections.Generic;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Adds one title line, centred in a panel of w by h scaled by WidthScale and HeightScale.
        /// The text is a single localized segment, and its size follows the smaller scale factor,
        /// so the title shrinks on whichever axis is tighter.
        /// </summary>
        private void PrintBirthHeader(double l, double r, double t, double b, double w, double h)
        {
            double li = l;
            double ri = r;
            double tp = t;
            double bt = b;
            // BaseOffset is reset before ComputeScale runs, so the scaling factors are computed from a
            // zero offset.
            BaseOffset = 0;

            ComputeScale(w, h);
            // fmin becomes the smaller of the two factors. For example, with ScaleX 0.8 and ScaleY
            // 0.5 the second line replaces it with 0.5.
            double fmin = ScaleX;
            if (ScaleX > ScaleY) fmin = ScaleY;

            // The product is truncated to an int. If HeaderFontBase + Padding were 25 and fmin
            // 0.5, the title would get size 12, not 12.5.
            TitleFontSize = (int)((HeaderFontBase + Padding) * fmin);

            // Only the left and top margins go through ScaleHorizontal and ScaleVertical. The right and bottom margins
            // are used as passed in.
            double dl = ScaleHorizontal(li);
            double dt = ScaleVertical(tp);

            // Outer panel that carries the placement margins. The Viewbox inside it, set to
            // Uniform stretch, scales the fixed-size inner panel while keeping its aspect ratio,
            // so the title fits without distortion.
            System.Windows.Controls.StackPanel vi = new System.Windows.Controls.StackPanel();

            vi.Width = w * WidthScale;
            vi.Height = h * HeightScale;
            vi.Margin = new System.Windows.Thickness(dl, dt, ri, bt);
            vi.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            System.Windows.Controls.Viewbox vb1 = new System.Windows.Controls.Viewbox();
            vb1.Stretch = System.Windows.Media.Stretch.Uniform;

            System.Windows.Controls.TextBlock tx1;
            System.Windows.Controls.StackPanel st1 = new System.Windows.Controls.StackPanel();

            st1.Width = w * WidthScale;
            st1.Height = h * HeightScale;
            st1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            tx1 = new System.Windows.Controls.TextBlock();
            tx1.FontSize = (double)TitleFontSize;
            tx1.FontFamily = Fonts.TextFamily11;
            tx1.FontWeight = System.Windows.FontWeights.Bold;
            tx1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tx1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            // The resource string is expanded into segments on every call, and index 12 of the
            // result is used as the title. The resource must yield at least 13 segments for this
            // index to exist.
            tx1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBirthDetailStr"), ref LanguageResources)[12];

            st1.Children.Add(tx1);
            vb1.Child = st1;

            vi.Children.Add(vb1);
            // The panel only becomes part of the printed output once it is added to Page here. Any
            // property change on it must come before this point.
            Page.Children.Add(vi);
        }

        /// <summary>
        /// Adds the birth-data block as a grid with three equal rows. Row 0 holds the name. Row 1
        /// holds date, time, weekday and city. Row 2 holds latitude, longitude, zone and time
        /// correction. Label runs and value runs use separate fonts, styles, colours and sizes. The
        /// method can change which chart is current while it renders, and it rebuilds WorkingSet
        /// from a snapshot before returning.
        /// </summary>
        private void PrintChartDetails(double l, double r, double t, double b, double w, double h)
        {
            double li = l;
            double ri = r;
            double tp = t;
            double bt = b;
            BaseOffset = 0;
            ComputeScale(w, h);
            double fmin = ScaleX;
            if (ScaleX > ScaleY) fmin = ScaleY;

            // Labels use SmallFontSize2 and values use CellFontSize. Both come from the same fmin
            // but from different base sizes, so their ratio stays fixed when the block is resized.
            SmallFontSize2 = (int)((BaseSize + Padding) * fmin);
            CellFontSize = (int)((ValueBaseSize + Padding) * fmin);

            double dl = ScaleHorizontal(li);
            double dt = ScaleVertical(tp);

            string tmp1;
            string tmp2;

            // Each label resource is expanded and its first segment kept; the nine labels are
            // joined with SegmentSeparator and expanded once more. The rows below read
            // HeaderTexts[0] to [8] in this order (Name, Date, Time, Day1, City, Latitude,
            // Longitude, Zone, TimeCorrection), so adding or reordering a label shifts every index
            // that follows it.
            HeaderTexts = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Name"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Day1"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("City"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Latitude"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Longitude"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Zone"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TimeCorrection"), ref LanguageResources)[0], ref LanguageResources);

            // Key of the chart to print in GlobalState.SetCharts. For example, a MonthOffset of 0
            // selects the chart stored under key 1.
            int xnb = MonthOffset + 1;
            // SD takes copies of the input variables, calculations and astro options of the
            // current ActiveSet before any switch, so the same three parts can be copied back at
            // the end of the method.
            DallaRa.SetClass SD = new DallaRa.SetClass();
            SD.CopyInputVars(ref DallaRa.GlobalFunction.ActiveSet);
            SD.CopyCalculations(ref DallaRa.GlobalFunction.ActiveSet);
            SD.CopyAstroOptions(ref DallaRa.GlobalFunction.ActiveSet);

            // When no chart is stored under that key, nothing is switched. The text below then
            // reads whatever WorkingSet and ActiveSet already hold.
            if (GlobalState.SetCharts.ContainsKey(xnb))
            {
                DallaRa.GlobalFunction.ActiveSet = null;
                // SelectSet runs while ActiveSet is null, and WorkingSet is then taken from
                // GlobalState.CurrentSet.
                GlobalState.SelectSet(xnb);
                WorkingSet = null;
                WorkingSet = new DallaRa.SetClass();
                // WorkingSet and ActiveSet end up as the same object. This keeps the name read from
                // ActiveSet consistent with the other fields read from WorkingSet.
                WorkingSet = GlobalState.CurrentSet;
                DallaRa.GlobalFunction.ActiveSet = WorkingSet;
                // When the planet degrees of the selected set have not been calculated, the
                // astronomy data is computed here before any value is read. ActiveSet already
                // points at WorkingSet when SetAstroData is called.
                if (!WorkingSet.PlanetDegreeCalcFlag)
                {
                    // The Astronomy instance is created only the first time it is needed, and
                    // later calls reuse it.
                    if (Astronomy == null)
                    {
                        Astronomy = new DallaRa.Astronomy();
                    }
                    Astronomy.SetAstroData();
                    WorkingSet.InitReq = false;
                }
            }

            // The three RowDefinitions use the default star height, so each row gets a third of
            // the grid height.
            System.Windows.Controls.Grid gr = new System.Windows.Controls.Grid();
            gr.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            gr.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            gr.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            gr.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.Viewbox vb1 = new System.Windows.Controls.Viewbox();
            vb1.Stretch = System.Windows.Media.Stretch.Uniform;

            // As in PrintBirthHeader, only the left and top margins are scaled; the right and
            // bottom margins are used as passed in.
            gr.Margin = new System.Windows.Thickness(dl, dt, ri, bt);
            gr.Width = w * WidthScale;
            gr.Height = h * HeightScale;
            gr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(vb1, 0);
            System.Windows.Controls.Grid.SetColumn(vb1, 0);
            // Each row is a left-aligned Viewbox with Uniform stretch. A long line is scaled down
            // as a whole to fit its row, keeping font proportions, instead of wrapping.
            vb1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            vb1.Stretch = System.Windows.Media.Stretch.Uniform;

            System.Windows.Controls.StackPanel vi32 = new System.Windows.Controls.StackPanel();
            vi32.Orientation = System.Windows.Controls.Orientation.Horizontal;
            vi32.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            System.Windows.Controls.StackPanel vi23 = new System.Windows.Controls.StackPanel();
            vi23.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            System.Windows.Controls.TextBlock tx = new System.Windows.Controls.TextBlock();
            System.Collections.Generic.List<System.Windows.Documents.Run> Rms = new System.Collections.Generic.List<System.Windows.Documents.Run>();
            System.Windows.Documents.Run tr;

            tr = new System.Windows.Documents.Run();
            // The first line holds only the name label and the value, separated by Colon.
            tr.Text = HeaderTexts[0] + " " + Colon + " ";
            // Label style: SmallFontSize2, TextFamily03, TextStyle03 and ThemeColor05. Every label
            // run in this method repeats this set.
            tr.FontSize = (double)SmallFontSize2;
            tr.FontFamily = Fonts.TextFamily03;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle03);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle03);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Rms.Add(tr);

            // Value style: CellFontSize, TextFamily25, TextStyle05 and ThemeColor10. Data values
            // in all rows use it.
            System.Windows.Documents.Run o6;
            o6 = new System.Windows.Documents.Run();
            o6.FontFamily = Fonts.TextFamily25;
            o6.Text = DallaRa.GlobalFunction.ActiveSet.Name;
            o6.FontSize = (double)CellFontSize;
            o6.FontWeight = GetFontWeight(Fonts.TextStyle05);
            o6.FontStyle = GetFontStyle(Fonts.TextStyle05);
            o6.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Rms.Add(o6);

            // All runs of a line are added to one TextBlock, so the label and value flow as one
            // line of text.
            foreach (System.Windows.Documents.Run run1 in Rms)
            {
                tx.Inlines.Add(run1);
            }

            vi32.Children.Add(tx);
            vi23.Children.Add(vi32);
            vb1.Child = vi23;
            gr.Children.Add(vb1);
            // vb1, vi23, vi32, tx and Rms are replaced with new instances for each row. Reusing
            // the previous ones would add elements that already have a parent.
            vb1 = new System.Windows.Controls.Viewbox();
            vb1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            vb1.Stretch = System.Windows.Media.Stretch.Uniform;
            System.Windows.Controls.Grid.SetRow(vb1, 1);
            System.Windows.Controls.Grid.SetColumn(vb1, 0);

            vi23 = new System.Windows.Controls.StackPanel();
            vi23.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            vi32 = new System.Windows.Controls.StackPanel();
            vi32.Orientation = System.Windows.Controls.Orientation.Horizontal;
            vi32.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            string CMB;
            // Two spaces follow each label and value in rows 1 and 2. The name row uses the Colon
            // separator instead.
            CMB = "  "; tx = new System.Windows.Controls.TextBlock();
            Rms = new System.Collections.Generic.List<System.Windows.Documents.Run>();

            tr = new System.Windows.Documents.Run();
            tr.Text = HeaderTexts[1] + CMB;
            tr.FontSize = (double)SmallFontSize2;
            tr.FontFamily = Fonts.TextFamily03;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle03);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle03);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Rms.Add(tr);

            tr = new System.Windows.Documents.Run();
            tr.Text = WorkingSet.DOB.DateToStr() + CMB;
            tr.FontSize = (double)CellFontSize;
            tr.FontFamily = Fonts.TextFamily25;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Rms.Add(tr);

            tr = new System.Windows.Documents.Run();
            tr.Text = HeaderTexts[2] + CMB;
            tr.FontSize = (double)SmallFontSize2;
            tr.FontFamily = Fonts.TextFamily03;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle03);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle03);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Rms.Add(tr);

            tr = new System.Windows.Documents.Run();
            tr.Text = WorkingSet.TOB.TimeToStrFull() + CMB;
            tr.FontSize = (double)CellFontSize;
            tr.FontFamily = Fonts.TextFamily25;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Rms.Add(tr);

            tr = new System.Windows.Documents.Run();
            tr.Text = HeaderTexts[3] + CMB;
            tr.FontSize = (double)SmallFontSize2;
            tr.FontFamily = Fonts.TextFamily03;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle03);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle03);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Rms.Add(tr);

            short wk;
            // The weekday index comes from DayNum plus dZone / 360 minus 1, passed to
            // FloorRemainder with 7. The double result is truncated by the short cast, so a
            // remainder such as 3.4 selects DayNames[3].
            wk = (short)CalculationHelpers.FloorRemainder(WorkingSet.DayNum + WorkingSet.dZone / 360d - 1d, 7d);

            tr = new System.Windows.Documents.Run();
            // The weekday word is printed at label size with TextFamily05 but in the value colour
            // ThemeColor10. The direction words below use the same mix.
            tr.Text = DayNames[wk] + CMB;
            tr.FontSize = (double)SmallFontSize2;
            tr.FontFamily = Fonts.TextFamily05;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Rms.Add(tr);

            tr = new System.Windows.Documents.Run();
            tr.Text = HeaderTexts[4] + CMB;
            tr.FontSize = (double)SmallFontSize2;
            tr.FontFamily = Fonts.TextFamily03;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle03);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle03);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Rms.Add(tr);

            tr = new System.Windows.Documents.Run();
            // City is the last item on its row, so no trailing separator is appended.
            tr.Text = WorkingSet.City;
            tr.FontSize = (double)CellFontSize;
            tr.FontFamily = Fonts.TextFamily25;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Rms.Add(tr);

            foreach (System.Windows.Documents.Run run1 in Rms)
            {
                tx.Inlines.Add(run1);
            }

            vi32.Children.Add(tx);
            vi23.Children.Add(vi32);
            vb1.Child = vi23;
            gr.Children.Add(vb1);

            vb1 = new System.Windows.Controls.Viewbox();
            vb1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            vb1.Stretch = System.Windows.Media.Stretch.Uniform;
            System.Windows.Controls.Grid.SetRow(vb1, 2);
            System.Windows.Controls.Grid.SetColumn(vb1, 0);

            vi23 = new System.Windows.Controls.StackPanel();
            vi23.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            vi32 = new System.Windows.Controls.StackPanel();
            vi32.Orientation = System.Windows.Controls.Orientation.Horizontal;
            vi32.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            tx = new System.Windows.Controls.TextBlock();
            Rms = new System.Collections.Generic.List<System.Windows.Documents.Run>();

            tr = new System.Windows.Documents.Run();
            tr.Text = HeaderTexts[5] + CMB;
            tr.FontSize = (double)SmallFontSize2;
            tr.FontFamily = Fonts.TextFamily03;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle03);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle03);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Rms.Add(tr);

            // tmp1 and tmp2 are reused for every coordinate. Each one is assigned immediately
            // before the run that uses it.
            tmp1 = WorkingSet.Latitude.LatLongToStrShort();

            tr = new System.Windows.Documents.Run();
            tr.Text = tmp1 + CMB;
            tr.FontSize = (double)CellFontSize;
            tr.FontFamily = Fonts.TextFamily25;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Rms.Add(tr);

            // DirectionLbl turns the coordinate's direction into an index into the expanded
            // DirectionLabelsFullNm segments, which gives the full direction word after the value.
            // The resource is expanded again for each of the three coordinates.
            tmp2 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(WorkingSet.Latitude.Direction)];
            tr = new System.Windows.Documents.Run();
            tr.Text = tmp2 + CMB;
            tr.FontSize = (double)SmallFontSize2;
            tr.FontFamily = Fonts.TextFamily05;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Rms.Add(tr);

            tr = new System.Windows.Documents.Run();
            tr.Text = HeaderTexts[6] + CMB;
            tr.FontSize = (double)SmallFontSize2;
            tr.FontFamily = Fonts.TextFamily03;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle03);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle03);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Rms.Add(tr);

            tmp1 = WorkingSet.Longitude.LatLongToStrShort();

            tr = new System.Windows.Documents.Run();
            tr.Text = tmp1 + CMB;
            tr.FontSize = (double)CellFontSize;
            tr.FontFamily = Fonts.TextFamily25;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Rms.Add(tr);

            tmp2 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(WorkingSet.Longitude.Direction)];

            tr = new System.Windows.Documents.Run();
            tr.Text = tmp2 + CMB;
            tr.FontSize = (double)SmallFontSize2;
            tr.FontFamily = Fonts.TextFamily05;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Rms.Add(tr);

            tr = new System.Windows.Documents.Run();
            tr.Text = HeaderTexts[7] + CMB;
            tr.FontSize = (double)SmallFontSize2;
            tr.FontFamily = Fonts.TextFamily03;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle03);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle03);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Rms.Add(tr);

            // Zone is formatted with the same short latitude/longitude formatter and followed by
            // its own direction word.
            tmp1 = WorkingSet.Zone.LatLongToStrShort();

            tr = new System.Windows.Documents.Run();
            tr.Text = tmp1 + CMB;
            tr.FontSize = (double)CellFontSize;
            tr.FontFamily = Fonts.TextFamily25;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Rms.Add(tr);

            tmp2 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(WorkingSet.Zone.Direction)];
            tr = new System.Windows.Documents.Run();
            tr.Text = tmp2 + CMB;
            tr.FontSize = (double)SmallFontSize2;
            tr.FontFamily = Fonts.TextFamily05;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Rms.Add(tr);

            tr = new System.Windows.Documents.Run();
            tr.Text = HeaderTexts[8] + CMB;
            tr.FontSize = (double)SmallFontSize2;
            tr.FontFamily = Fonts.TextFamily03;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle03);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle03);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Rms.Add(tr);

            double ctot;
            // FormatSignedHms is an instance method, so a helper instance is created only to
            // format TotCor into tmp1 through the out parameter.
            CalculationHelpers ofiSName = new CalculationHelpers();

            ctot = WorkingSet.TotCor;
            ofiSName.FormatSignedHms(ctot, out tmp1);

            tr = new System.Windows.Documents.Run();
            // The formatted correction is followed by a single space and the first entry of
            // TimeUnitLabels, not by the two-space separator.
            tr.Text = tmp1 + " ";
            tr.FontSize = (double)CellFontSize;
            tr.FontFamily = Fonts.TextFamily25;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Rms.Add(tr);

            tr = new System.Windows.Documents.Run();
            tr.Text = TimeUnitLabels[0];
            tr.FontSize = (double)SmallFontSize2;
            tr.FontFamily = Fonts.TextFamily05;
            tr.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tr.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Rms.Add(tr);

            foreach (System.Windows.Documents.Run run1 in Rms)
            {
                tx.Inlines.Add(run1);
            }

            vi32.Children.Add(tx);
            vi23.Children.Add(vi32);
            vb1.Child = vi23;
            gr.Children.Add(vb1);

            // Every Run.Text was assigned a string while the grid was built. Replacing WorkingSet
            // after this point does not change what the grid displays.
            Page.Children.Add(gr);

            // This restores the data snapshotted before the switch. WorkingSet gets a fresh instance
            // filled from SD, but ActiveSet stays null after this method returns, because nothing
            // assigns it again here.
            DallaRa.GlobalFunction.ActiveSet = null;
            WorkingSet = null;
            WorkingSet = new DallaRa.SetClass();
            // The three parts are copied back from SD in the same order they were snapshotted:
            // input variables, calculations, then astro options.
            WorkingSet.CopyInputVars(ref SD);

            WorkingSet.CopyCalculations(ref SD);
            WorkingSet.CopyAstroOptions(ref SD);
        }
    }
}
