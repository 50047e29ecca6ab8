/*
 * Lays out two parts of a printed horoscope page on the shared Page panel: a framed table of
 * birth-place details and a centred muhurta heading. Each builder zeroes BaseOffset, calls
 * ComputeScale with its box size, and then reads ScaleX, ScaleY, WidthScale and HeightScale. It
 * stores font sizes in fields on the control, which keep their values after the call. Labels come
 * from localized templates split by GlobalState.ExpandTemplateSegments, and birth values come from
 * activeSet. Each builder places its content inside a Viewbox sized to the scaled box and then
 * appends it to Page.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Xps.Packaging;
using System.Windows.Markup;
using System.Data;
using System.Drawing;
using System.Resources;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {

        #region Printing Common

        /// <summary>
        /// Builds the framed birth-details table (country, city, latitude, longitude, zone and two
        /// corrections) and adds it to Page. px and py are passed through ScaleHorizontal/ScaleVertical for the
        /// left and top margins, while rx and sy are used unchanged as the right and bottom
        /// margins.
        /// </summary>
        private void BuildBirthPanel(double px, double rx,
            double py, double sy, double w, double h)
        {
            // Local copies of the margin arguments. Only a and ry go through the scaling helpers
            // below, while z and rx are used as given.
            double a = px;
            double ry = py;
            double z = sy;
            // BaseOffset is zeroed first so that no value left by an earlier builder reaches the
            // scaling calls that follow.
            BaseOffset = 0;
            // ComputeScale runs before ScaleX, WidthScale and HeightScale are read below, so the
            // sizes it leaves behind are the ones used here.
            ComputeScale(w, h);
            double x = ScaleHorizontal(a);
            double y = ScaleVertical(ry);
            double f = ScaleX;
            // The font scale is capped at ScaleY so text stops growing on large pages; the column
            // widths below still use the uncapped ScaleX. For example, with ScaleX 1.5 and ScaleY 1.2,
            // the labels scale by 1.2 but the first column is 195 wide.
            if (ScaleX > ScaleY)
                f = ScaleY;
            // The (int) casts truncate, so a product of 12.9 becomes 12. The unit suffix, label
            // and value sizes all grow by the same capped factor f.
            SmallFontSize2 = (int)((BaseSize + Padding) * f);
            LabelFontSize = (int)((LabelBaseSize + Padding) * f);
            CellFontSize = (int)((ValueBaseSize + Padding) * f);
            string[] s;
            // Segments 5 through 11 of the lBirthDetails template are joined with the segment
            // separator and split again. s[0] to s[6] are then the seven row labels, so s[0] is
            // segment 5 and s[6] is segment 11. The template is fetched and expanded once per
            // segment, seven times in all.
            s = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[5] + GlobalState.SegmentSeparator
                + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[6] + GlobalState.SegmentSeparator
                + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] + GlobalState.SegmentSeparator
                + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8] + GlobalState.SegmentSeparator
                + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] + GlobalState.SegmentSeparator
                + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[10] + GlobalState.SegmentSeparator
                + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[11], ref LanguageResources);


            // The inner table has two columns: a label column and a value column. Its row
            // definitions are added one at a time as the rows are filled below.
            Grid panel = new Grid();
            panel.Width = w * WidthScale;
            panel.Height = h * HeightScale;
            ColumnDefinition cc = new ColumnDefinition();
            // Column widths use the uncapped ScaleX, so the table widens with the page even when
            // the font scale is capped.
            cc.Width = new GridLength(130 * ScaleX);
            panel.ColumnDefinitions.Add(cc);
            cc = new ColumnDefinition();
            cc.Width = new GridLength(140 * ScaleX);
            panel.ColumnDefinitions.Add(cc);
            // tClass is used only to format the two correction values as signed time strings.
            CalculationHelpers tClass = new CalculationHelpers();
            // BirthDetails
            string s1 = "";
            int j;

            // j starts at -1 and is incremented before each row, so the seven rows use indices 0
            // to 6. When the method finishes, j is the last row index.
            j = -1;
            // b is the outer one-cell grid. It carries the page margins and the scaled size, and
            // it holds the Viewbox.
            Grid b = new Grid();
            b.RowDefinitions.Add(new RowDefinition());
            b.ColumnDefinitions.Add(new ColumnDefinition());
            // The Viewbox uses Stretch.Fill, so the bordered table is scaled to fill b even if
            // that distorts its proportions. The muhurta heading uses Uniform instead.
            Viewbox v = new Viewbox();
            b.Margin = new System.Windows.Thickness(x, y, rx, z);
            b.Width = w * WidthScale;
            b.Height = h * HeightScale;
            b.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(v, 0);
            Grid.SetColumn(v, 0);
            v.HorizontalAlignment = HorizontalAlignment.Left;
            v.Stretch = Stretch.Fill;

            // A row definition is always added before the row that uses it. Seven are added in
            // total, one for each value of j from 0 to 6.
            panel.RowDefinitions.Add(new RowDefinition());

            j += 1;
            TextBlock ltxt = new TextBlock();
            ltxt.FontSize = LabelFontSize;
            ltxt.FontFamily = Fonts.TextFamily03;
            ltxt.FontWeight = GetFontWeight(Fonts.TextStyle03);
            ltxt.FontStyle = GetFontStyle(Fonts.TextStyle03);
            ltxt.HorizontalAlignment = HorizontalAlignment.Left;
            ltxt.VerticalAlignment = VerticalAlignment.Center;
            // Every label and value cell uses the same indentTitle left inset. Labels use
            // TextFamily03 in ThemeColor05, and values use TextFamily25 in ThemeColor10.
            ltxt.Margin = new System.Windows.Thickness(indentTitle, 0, 0, 0);
            ltxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Grid.SetRow(ltxt, j);
            Grid.SetColumn(ltxt, 0);
            ltxt.Text = s[0];
            panel.Children.Add(ltxt);

            ltxt = new TextBlock();
            ltxt.FontSize = CellFontSize;
            ltxt.FontFamily = Fonts.TextFamily25;
            ltxt.FontWeight = GetFontWeight(Fonts.TextStyle05);
            ltxt.FontStyle = GetFontStyle(Fonts.TextStyle05);
            ltxt.HorizontalAlignment = HorizontalAlignment.Left;
            ltxt.VerticalAlignment = VerticalAlignment.Center;
            ltxt.Margin = new System.Windows.Thickness(indentTitle, 0, 0, 0);
            ltxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(ltxt, j);
            Grid.SetColumn(ltxt, 2);
            // Country and city are plain strings and go into a single-style TextBlock. The
            // coordinate rows below need two runs.
            ltxt.Text = activeSet.Country;
            panel.Children.Add(ltxt);
            panel.RowDefinitions.Add(new RowDefinition());

            j += 1;
            ltxt = new TextBlock();
            ltxt.FontSize = LabelFontSize;
            ltxt.FontFamily = Fonts.TextFamily03;
            ltxt.FontWeight = GetFontWeight(Fonts.TextStyle03);
            ltxt.FontStyle = GetFontStyle(Fonts.TextStyle03);
            ltxt.HorizontalAlignment = HorizontalAlignment.Left;
            ltxt.VerticalAlignment = VerticalAlignment.Center;
            ltxt.Margin = new System.Windows.Thickness(indentTitle, 0, 0, 0);
            ltxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Grid.SetRow(ltxt, j);
            Grid.SetColumn(ltxt, 0);
            ltxt.Text = s[1];
            panel.Children.Add(ltxt);

            ltxt = new TextBlock();
            ltxt.FontSize = CellFontSize;
            ltxt.FontFamily = Fonts.TextFamily25;
            ltxt.FontWeight = GetFontWeight(Fonts.TextStyle05);
            ltxt.FontStyle = GetFontStyle(Fonts.TextStyle05);
            ltxt.HorizontalAlignment = HorizontalAlignment.Left;
            ltxt.VerticalAlignment = VerticalAlignment.Center;
            ltxt.Margin = new System.Windows.Thickness(indentTitle, 0, 0, 0);
            ltxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(ltxt, j);
            Grid.SetColumn(ltxt, 2);
            ltxt.Text = activeSet.City;
            panel.Children.Add(ltxt);
            panel.RowDefinitions.Add(new RowDefinition());

            j += 1;
            ltxt = new TextBlock();
            ltxt.FontSize = LabelFontSize;
            ltxt.FontFamily = Fonts.TextFamily03;
            ltxt.FontWeight = GetFontWeight(Fonts.TextStyle03);
            ltxt.FontStyle = GetFontStyle(Fonts.TextStyle03);
            ltxt.HorizontalAlignment = HorizontalAlignment.Left;
            ltxt.VerticalAlignment = VerticalAlignment.Center;
            ltxt.Margin = new System.Windows.Thickness(indentTitle, 0, 0, 0);
            ltxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Grid.SetRow(ltxt, j);
            Grid.SetColumn(ltxt, 0);
            ltxt.Text = s[2];
            panel.Children.Add(ltxt);

            // Latitude, longitude and zone each show the short formatted value in CellFontSize,
            // followed by a smaller run with the direction name.
            s1 = activeSet.Latitude.LatLongToStrShort();
            ltxt = new TextBlock();
            ltxt.HorizontalAlignment = HorizontalAlignment.Left;
            ltxt.VerticalAlignment = VerticalAlignment.Center;
            ltxt.Margin = new System.Windows.Thickness(indentTitle, 0, 0, 0);
            Grid.SetRow(ltxt, j);
            Grid.SetColumn(ltxt, 2);

            // The value and its suffix are separate Runs inside one TextBlock. This lets them
            // share a baseline while using different fonts and sizes.
            Run run1 = new Run();
            run1.FontFamily = Fonts.TextFamily25;
            run1.Text = s1;
            run1.FontSize = CellFontSize;
            run1.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run1.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            ltxt.Inlines.Add(run1);
            run1 = new Run();
            run1.FontSize = SmallFontSize2;
            run1.FontFamily = Fonts.TextFamily05;
            run1.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run1.FontStyle = GetFontStyle(Fonts.TextStyle05);
            // GlobalFunction.DirectionLbl maps the latitude's Direction to an integer. That
            // integer indexes the expanded DirectionLabelsFullNm segments, and a space is placed
            // before the name.
            run1.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(activeSet.Latitude.Direction)];
            run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            ltxt.Inlines.Add(run1);

            panel.Children.Add(ltxt);
            panel.RowDefinitions.Add(new RowDefinition());

            j += 1;
            ltxt = new TextBlock();
            ltxt.FontSize = LabelFontSize;
            ltxt.FontFamily = Fonts.TextFamily03;
            ltxt.FontWeight = GetFontWeight(Fonts.TextStyle03);
            ltxt.FontStyle = GetFontStyle(Fonts.TextStyle03);
            ltxt.HorizontalAlignment = HorizontalAlignment.Left;
            ltxt.VerticalAlignment = VerticalAlignment.Center;
            ltxt.Margin = new System.Windows.Thickness(indentTitle, 0, 0, 0);
            ltxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Grid.SetRow(ltxt, j);
            Grid.SetColumn(ltxt, 0);
            ltxt.Text = s[3];
            panel.Children.Add(ltxt);

            // The same two-run layout as latitude, with the longitude value and the longitude's
            // direction.
            s1 = activeSet.Longitude.LatLongToStrShort();
            ltxt = new TextBlock();
            ltxt.HorizontalAlignment = HorizontalAlignment.Left;
            ltxt.VerticalAlignment = VerticalAlignment.Center;
            ltxt.Margin = new System.Windows.Thickness(indentTitle, 0, 0, 0);
            Grid.SetRow(ltxt, j);
            Grid.SetColumn(ltxt, 2);
            run1 = new Run();
            run1.FontFamily = Fonts.TextFamily25;
            run1.Text = s1;
            run1.FontSize = CellFontSize;
            run1.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run1.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            ltxt.Inlines.Add(run1);
            run1 = new Run();
            run1.FontSize = SmallFontSize2;
            run1.FontFamily = Fonts.TextFamily05;
            run1.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run1.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run1.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(activeSet.Longitude.Direction)];
            run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            ltxt.Inlines.Add(run1);
            panel.Children.Add(ltxt);
            panel.RowDefinitions.Add(new RowDefinition());

            j += 1;
            ltxt = new TextBlock();
            ltxt.FontSize = LabelFontSize;
            ltxt.FontFamily = Fonts.TextFamily03;
            ltxt.FontWeight = GetFontWeight(Fonts.TextStyle03);
            ltxt.FontStyle = GetFontStyle(Fonts.TextStyle03);
            ltxt.HorizontalAlignment = HorizontalAlignment.Left;
            ltxt.VerticalAlignment = VerticalAlignment.Center;
            ltxt.Margin = new System.Windows.Thickness(indentTitle, 0, 0, 0);
            ltxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Grid.SetRow(ltxt, j);
            Grid.SetColumn(ltxt, 0);
            ltxt.Text = s[4];
            panel.Children.Add(ltxt);

            // The zone uses the same short coordinate formatter and direction lookup as latitude
            // and longitude.
            s1 = activeSet.Zone.LatLongToStrShort();
            ltxt = new TextBlock();
            ltxt.HorizontalAlignment = HorizontalAlignment.Left;
            ltxt.VerticalAlignment = VerticalAlignment.Center;
            ltxt.Margin = new System.Windows.Thickness(indentTitle, 0, 0, 0);
            Grid.SetRow(ltxt, j);
            Grid.SetColumn(ltxt, 2);
            run1 = new Run();
            run1.FontFamily = Fonts.TextFamily25;
            run1.Text = s1;
            run1.FontSize = CellFontSize;
            run1.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run1.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            ltxt.Inlines.Add(run1);
            run1 = new Run();
            run1.FontSize = SmallFontSize2;
            run1.FontFamily = Fonts.TextFamily05;
            run1.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run1.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run1.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(activeSet.Zone.Direction)];
            run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            ltxt.Inlines.Add(run1);
            panel.Children.Add(ltxt);
            panel.RowDefinitions.Add(new RowDefinition());

            j += 1;
            ltxt = new TextBlock();
            ltxt.FontSize = LabelFontSize;
            ltxt.FontFamily = Fonts.TextFamily03;
            ltxt.FontWeight = GetFontWeight(Fonts.TextStyle03);
            ltxt.FontStyle = GetFontStyle(Fonts.TextStyle03);
            ltxt.HorizontalAlignment = HorizontalAlignment.Left;
            ltxt.VerticalAlignment = VerticalAlignment.Center;
            ltxt.Margin = new System.Windows.Thickness(indentTitle, 0, 0, 0);
            ltxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Grid.SetRow(ltxt, j);
            Grid.SetColumn(ltxt, 0);
            ltxt.Text = s[5];
            panel.Children.Add(ltxt);

            // The first correction row shows TotCor minus TCor, and the next row shows TCor
            // itself, so the two displayed values add up to TotCor. For example, a TotCor of 5 and
            // a TCor of 2 are shown as 3 and 2.
            tClass.FormatSignedHms(activeSet.TotCor - activeSet.TCor, out s1);
            ltxt = new TextBlock();
            ltxt.HorizontalAlignment = HorizontalAlignment.Left;
            ltxt.VerticalAlignment = VerticalAlignment.Center;
            ltxt.Margin = new System.Windows.Thickness(indentTitle, 0, 0, 0);
            Grid.SetRow(ltxt, j);
            Grid.SetColumn(ltxt, 2);

            run1 = new Run();
            run1.FontFamily = Fonts.TextFamily25;
            run1.Text = s1;
            run1.FontSize = CellFontSize;
            run1.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run1.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            ltxt.Inlines.Add(run1);
            run1 = new Run();
            run1.FontSize = SmallFontSize2;
            run1.FontFamily = Fonts.TextFamily05;
            run1.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run1.FontStyle = GetFontStyle(Fonts.TextStyle05);
            // Both correction values get TimeUnitLabels[0] as their unit suffix, in the small
            // font.
            run1.Text = " " + TimeUnitLabels[0];
            run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            ltxt.Inlines.Add(run1);
            panel.Children.Add(ltxt);
            panel.RowDefinitions.Add(new RowDefinition());

            j += 1;
            ltxt = new TextBlock();
            ltxt.FontSize = LabelFontSize;
            ltxt.FontFamily = Fonts.TextFamily03;
            ltxt.FontWeight = GetFontWeight(Fonts.TextStyle03);
            ltxt.FontStyle = GetFontStyle(Fonts.TextStyle03);
            ltxt.HorizontalAlignment = HorizontalAlignment.Left;
            ltxt.VerticalAlignment = VerticalAlignment.Center;
            ltxt.Margin = new System.Windows.Thickness(indentTitle, 0, 0, 0);
            ltxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Grid.SetRow(ltxt, j);
            Grid.SetColumn(ltxt, 0);
            ltxt.Text = s[6];
            panel.Children.Add(ltxt);

            // The last row, at j = 6, adds no new row definition after itself, so the table ends
            // with exactly seven rows.
            tClass.FormatSignedHms(activeSet.TCor, out s1);
            ltxt = new TextBlock();
            ltxt.HorizontalAlignment = HorizontalAlignment.Left;
            ltxt.VerticalAlignment = VerticalAlignment.Center;
            ltxt.Margin = new System.Windows.Thickness(indentTitle, 0, 0, 0);
            Grid.SetRow(ltxt, j);
            Grid.SetColumn(ltxt, 2);
            run1 = new Run();
            run1.FontFamily = Fonts.TextFamily25;
            run1.Text = s1;
            run1.FontSize = CellFontSize;
            run1.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run1.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            ltxt.Inlines.Add(run1);
            run1 = new Run();
            run1.FontSize = SmallFontSize2;
            run1.FontFamily = Fonts.TextFamily05;
            run1.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run1.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run1.Text = " " + TimeUnitLabels[0];
            run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            ltxt.Inlines.Add(run1);
            panel.Children.Add(ltxt);

            // The Border always wraps the table. isBorder only decides whether it is drawn with a
            // 1-unit outline in ThemeColor31 and corners rounded by curveSz.
            Border border = new Border();
            if (isBorder)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(curveSz);
            }

            // l is passed to both rule helpers. With j = 6, AddVerticalRules receives 0, 7 (the
            // row count) and 1, and AddRangeRowRules receives 0, 2 and 6 (the last row index).
            int l = 1;

            // The rules are added only after every row exists, because both calls are given row
            // bounds taken from j.
            AddVerticalRules(ref panel, 0, j + 1, l);
            AddRangeRowRules(ref panel, 0, l + 1, j);

            // Nesting order: table inside Border, Border inside Viewbox, Viewbox inside b, and b
            // appended to Page last.
            border.Child = panel;
            v.Child = border;

            b.Children.Add(v);
            Page.Children.Add(b);
        }

        /// <summary>
        /// Adds the localized muhurta heading, centred and uniformly scaled, to Page. px and py are
        /// scaled for the left and top margins, while rx and sy are used unchanged. The method
        /// returns without adding anything only when both nMuhCt and nMuhiStart are negative.
        /// </summary>
        private void BuildMuhurtaPanel2(double px, double rx,
            double py, double sy,
            double w, double h)
        {
            double a = px;
            double ry = py;
            double z = sy;
            // The two counters are checked only here. If either one is zero or more, the heading
            // is built, and neither value affects its content.
            if (nMuhCt < 0)
            {
                if (nMuhiStart < 0)
                {
                    return;
                }
            }

            // BaseOffset is reset and ComputeScale is run before any sizes are read, just as in
            // BuildBirthPanel.
            BaseOffset = 0;
            ComputeScale(w, h);
            double fFactor = ScaleX;
            if (ScaleX > ScaleY)
                fFactor = ScaleY;
            // The title size uses ScaleX capped at ScaleY, the same rule as the birth panel's
            // fonts, and it is truncated to an int.
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fFactor);
            // Writes Muhurta Header onto the StackPanel
            double x = ScaleHorizontal(a);
            double y = ScaleVertical(ry);

            // Unlike the birth panel, there is no outer grid. The page margins are set directly on
            // this StackPanel.
            StackPanel panel = new StackPanel();
            panel.Width = w * WidthScale;
            panel.Height = h * HeightScale;
            panel.Margin = new System.Windows.Thickness(x, y, rx, z);

            Viewbox l1Viewbox = new Viewbox();
            // Uniform stretch keeps the heading's aspect ratio while it is fitted into the scaled
            // box.
            l1Viewbox.Stretch = Stretch.Uniform;

            // The inner StackPanel has the same explicit scaled size as the outer one. The Viewbox
            // therefore scales a box of known size rather than the text's natural size.
            StackPanel stPanel = new StackPanel();
            stPanel.Width = w * WidthScale;
            stPanel.Height = h * HeightScale;
            stPanel.HorizontalAlignment = HorizontalAlignment.Center;

            TextBlock hdrtxt = new TextBlock();
            hdrtxt.FontSize = TitleFontSize2;
            hdrtxt.FontFamily = Fonts.TextFamily06;
            hdrtxt.FontWeight = GetFontWeight(Fonts.TextStyle06);
            hdrtxt.FontStyle = GetFontStyle(Fonts.TextStyle06);
            hdrtxt.HorizontalAlignment = HorizontalAlignment.Center;
            hdrtxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The heading text is segment 1 of the expanded PrnMuhurtaHeader template, drawn in
            // TextFamily06 with ThemeColor03.
            hdrtxt.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaHeader"), ref LanguageResources)[1];
            stPanel.Children.Add(hdrtxt);
            l1Viewbox.Child = stPanel;
            panel.Children.Add(l1Viewbox);
            // Only the outer StackPanel is added to Page. The Viewbox, inner panel and text reach
            // the page through it.
            Page.Children.Add(panel);
        }

        #endregion
    }
}
