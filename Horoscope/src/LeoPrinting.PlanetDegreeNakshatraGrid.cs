/*
 * Builds one printed table of planet positions and adds it to the shared Page panel. The method
 * first sets the shared scale, computed from the area size, and derives its font sizes from that
 * scale. It then runs DallaRa calculations, which return arrays through out parameters and fill
 * the ActiveSet flags and lords. Next it builds a header row from localized template segments and
 * thirteen planet rows of nine cells each. The finished grid is wrapped in an optional Border,
 * then a Fill-stretched Viewbox, then a one-cell Grid with margins. ComputeScale must run before
 * any scaled value or font size is read, and the calculations must run before the cells are
 * filled.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Resources;
using System.Drawing.Drawing2D;
using System.Windows.Markup;
using System.Printing;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        #region Print_Planet_Degree
        /// <summary>
        /// Left and top margins (ss, pp) are scaled, while right and bottom margins (ee, ww) pass
        /// through raw. The area size (al, ah) drives both ComputeScale and the table's pixel size.
        /// The method needs Page, LanguageResources and the name arrays to be ready, and it adds
        /// one more table to Page on every call.
        /// </summary>
        private void DrawPlanetGrid(double ss, double ee, double pp, double ww, double al, double ah)
        {

            double lsc = ss;
            double rsc = ee;

            double Wid = ww;
            // This shared field is set to zero before ComputeScale runs, so this grid starts from
            // a zero offset whatever earlier drawing code left in it.
            BaseOffset = 0;

            // ScaleHorizontal, ScaleVertical, ScaleX and ScaleY below all depend on this call, so
            // it must stay ahead of them.
            ComputeScale(al, ah);

            double LX = ScaleHorizontal(lsc);

            // Only the top margin is scaled vertically here. The bottom margin ww is used unscaled
            // in the Thickness further down.
            double RX = ScaleVertical(pp);

            // The text scale is the smaller of ScaleX and ScaleY, so the fonts fit the tighter of the
            // two directions. For example, ScaleX 1.2 and ScaleY 0.9 give 0.9. Both are read only
            // after ComputeScale(al, ah) has run.
            double tsc = ScaleX;
            if (ScaleX > ScaleY) { tsc = ScaleY; }

            // Each font size is (base + Padding) × tsc, cut to an int by the cast, which drops the
            // fraction. For example, base 10, Padding 2 and tsc 0.9 give 10.8, which becomes 10.
            SmallFontSize2 = (int)((BaseSize + Padding) * tsc);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * tsc);
            LabelFontSize = (int)((LabelBaseSize + Padding) * tsc);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * tsc);
            CellFontSize = (int)((ValueBaseSize + Padding) * tsc);

            CalculationHelpers c = new CalculationHelpers();
            // This is shared DallaRa state, and it is set before any of the calculation calls
            // below.
            DallaRa.GlobalFunction.gPackageType = 12;

            double[] Rat;
            byte[] Hou; byte[] R60; byte[] Nks;
            int[] Clr;
            int Frt;
            double Speed;
            DallaRa.Teva th = new DallaRa.Teva();
            // The row loop reads Rat, Hou, R60 and Clr at indexes 0 to 12, so each returned array
            // needs at least thirteen entries. If one is shorter, the loop throws
            // IndexOutOfRangeException partway through building the table.
            th.CallPlanetDegreeCalc(out Rat, out Hou, out R60, out Nks, out Clr, out Frt, out Speed);

            Grid img = new Grid();
            String DE;

            TextBlock twb;

            int Ara = -1;

            // Each localized resource string is expanded into segments, and chosen segments are
            // rejoined with SegmentSeparator between them. The "  " entry has no separator after
            // it, so it joins the front of the next piece rather than forming its own. The result
            // is nine separator-delimited pieces, one for each column defined below.
            string[] HdrParts = new string[]
            {
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[0], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[1], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[2], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[0], GlobalState.SegmentSeparator,
                "  ",
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[4], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[1], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[2], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[3]
            };
            // The joined string is expanded again, and the resulting pieces become the header
            // texts. Latitudes is a shared field, so whatever is stored here stays available after
            // the method returns.
            Latitudes = GlobalState.ExpandTemplateSegments(string.Concat(HdrParts), ref LanguageResources);

            StackPanel TSP = new StackPanel();
            TSP.Orientation = Orientation.Vertical;

            Grid Tbl = new Grid();
            Tbl.RowDefinitions.Add(new RowDefinition());
            Tbl.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox GVB = new Viewbox();

            // Left and top use the scaled LX and RX, while right and bottom use the raw rsc and
            // Wid values.
            Tbl.Margin = new Thickness(LX, RX, rsc, Wid);
            // Tbl and the inner grid img get the same size, al × WidthScale by ah × HeightScale.
            Tbl.Width = al * WidthScale;
            Tbl.Height = ah * HeightScale;
            Tbl.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            Grid.SetRow(GVB, 0);
            Grid.SetColumn(GVB, 0);
            // Fill stretches the bordered grid on each axis on its own to fill the Viewbox. The
            // fixed column widths therefore end up stretched or squeezed to the table's size, and
            // the text stretches with them.
            GVB.Stretch = System.Windows.Media.Stretch.Fill;
            GVB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            GVB.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            img.Width = al * WidthScale;
            img.Height = ah * HeightScale;

            // DE is replaced on every row by FormatHourMinuteSecondRound before it is shown.
            DE = "";

            // Column widths are base units times ScaleX. The nine bases add up to 402, so at ScaleX
            // 1.0 the columns take 402 pixels.
            ColumnDefinition olDF = new ColumnDefinition(); olDF.Width = new GridLength(50d * ScaleX);
            img.ColumnDefinitions.Add(olDF);

            olDF = new ColumnDefinition(); olDF.Width = new GridLength(22d * ScaleX);
            img.ColumnDefinitions.Add(olDF);

            olDF = new ColumnDefinition(); olDF.Width = new GridLength(20d * ScaleX);
            img.ColumnDefinitions.Add(olDF);

            olDF = new ColumnDefinition(); olDF.Width = new GridLength(40d * ScaleX);
            img.ColumnDefinitions.Add(olDF);

            olDF = new ColumnDefinition(); olDF.Width = new GridLength(70d * ScaleX);
            img.ColumnDefinitions.Add(olDF);

            olDF = new ColumnDefinition(); olDF.Width = new GridLength(80d * ScaleX);
            img.ColumnDefinitions.Add(olDF);

            olDF = new ColumnDefinition(); olDF.Width = new GridLength(40d * ScaleX);
            img.ColumnDefinitions.Add(olDF);

            olDF = new ColumnDefinition(); olDF.Width = new GridLength(40d * ScaleX);
            img.ColumnDefinitions.Add(olDF);

            olDF = new ColumnDefinition(); olDF.Width = new GridLength(40d * ScaleX);
            img.ColumnDefinitions.Add(olDF);

            byte[] GTara;
            th.CallGrahTaraCalc(out GTara);

            // The Astronomy object is created on first use and kept in the field, so later calls
            // reuse the same instance.
            if (Astronomy == null) { Astronomy = new DallaRa.Astronomy(); }
            double[][] RShbl;
            Astronomy.CallShadBalCalc(out RShbl);

            DallaRa.Jamini Jk = new DallaRa.Jamini();
            short[] GGK;
            Jk.CallKarakCalc(out GGK);


            // This is the header row. Ara moves from -1 to 0 right after, so the header sits in
            // row 0.
            img.RowDefinitions.Add(new RowDefinition());

            Ara = Ara + 1;

            // Header piece i goes into column i. In a WPF Grid, a column index past the last
            // defined column is clamped to the last column, so extra pieces would overlap there.
            for (int i = 0; i < Latitudes.Length; i++)
            {
                twb = new TextBlock();

                twb.FontSize = HeaderFontSize;
                twb.FontFamily = Fonts.TextFamily08;
                twb.FontWeight = GetFontWeight(Fonts.TextStyle08);
                twb.FontStyle = GetFontStyle(Fonts.TextStyle08);

                Grid.SetRow(twb, Ara);
                Grid.SetColumn(twb, i);

                twb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                twb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                twb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);

                twb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // Trim removes the two leading spaces that the joined header piece carries.
                twb.Text = Latitudes[i].Trim();
                img.Children.Add(twb);

            }

            // The bound is inclusive, so the loop runs for i = 0 to 12, giving thirteen rows. Ara
            // ends at 13, and the planet rows take grid rows 1 to 13.
            for (int i = 0; i <= 12; i++)
            {
                img.RowDefinitions.Add(new RowDefinition());

                Ara = Ara + 1;

                twb = new TextBlock();

                twb.FontSize = LabelFontSize;
                twb.FontFamily = Fonts.TextFamily03;
                twb.FontWeight = GetFontWeight(Fonts.TextStyle03);
                twb.FontStyle = GetFontStyle(Fonts.TextStyle03);

                Grid.SetRow(twb, Ara);
                Grid.SetColumn(twb, 0);

                twb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                twb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                twb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);

                twb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                // PlanetNames2 is indexed both by the row number here and by the lord values in
                // the last two cells. It therefore needs an entry for every row and for every lord
                // value.
                twb.Text = PlanetNames2[i];

                img.Children.Add(twb);

                twb = new TextBlock();

                twb.FontSize = SmallFontSize2;
                twb.FontFamily = Fonts.TextFamily05;
                twb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                twb.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(twb, Ara);
                Grid.SetColumn(twb, 1);

                twb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                twb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                twb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);

                twb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // The flag value is used as an index into RetroNames, so RetroNames needs an entry for every
                // value Retro can hold. The same applies to Combust and CombustNames in the next cell.
                twb.Text = RetroNames[(int)DallaRa.GlobalFunction.ActiveSet.Retro[i]];
                img.Children.Add(twb);

                twb = new TextBlock();

                twb.FontSize = SmallFontSize2;
                twb.FontFamily = Fonts.TextFamily05;
                twb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                twb.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(twb, Ara);
                Grid.SetColumn(twb, 2);

                twb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                twb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                twb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);

                twb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                twb.Text = CombustNames[(int)DallaRa.GlobalFunction.ActiveSet.Combust[i]];
                img.Children.Add(twb);

                twb = new TextBlock();

                twb.FontSize = SmallFontSize2;
                twb.FontFamily = Fonts.TextFamily05;
                twb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                twb.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(twb, Ara);
                Grid.SetColumn(twb, 3);

                twb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                twb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                twb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);

                twb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // The value in Hou[i] is used directly as an index into SignNames. In the same
                // way, R60[i] indexes NakshatraNames3 further down.
                twb.Text = SignNames[Hou[i]];
                img.Children.Add(twb);

                // This formats Rat[i] into DE for the centered cell in column 4.
                c.FormatHourMinuteSecondRound(Rat[i], out DE);

                twb = new TextBlock();

                twb.FontSize = CellFontSize;
                twb.FontFamily = Fonts.TextFamily25;
                twb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                twb.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(twb, Ara);
                Grid.SetColumn(twb, 4);

                // The degree cell and the Clr cell are centered and have no left margin, unlike
                // the left-aligned, padded text cells around them.
                twb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                twb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                twb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                twb.Text = DE;
                img.Children.Add(twb);

                twb = new TextBlock();

                twb.FontSize = SmallFontSize2;
                twb.FontFamily = Fonts.TextFamily05;
                twb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                twb.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(twb, Ara);
                Grid.SetColumn(twb, 5);

                twb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                twb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                twb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);

                twb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                twb.Text = NakshatraNames3[R60[i]];
                img.Children.Add(twb);

                twb = new TextBlock();

                twb.FontSize = CellFontSize;
                twb.FontFamily = Fonts.TextFamily25;
                twb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                twb.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(twb, Ara);
                Grid.SetColumn(twb, 6);

                twb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                twb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                twb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // The integer is shown as plain decimal text, for example 7 becomes "7".
                twb.Text = Clr[i].ToString();
                img.Children.Add(twb);

                twb = new TextBlock();

                twb.FontSize = SmallFontSize2;
                twb.FontFamily = Fonts.TextFamily05;
                twb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                twb.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(twb, Ara);
                Grid.SetColumn(twb, 7);

                twb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                twb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                twb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);

                twb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // Both lord cells read the shared ActiveSet filled by the calculations above. The
                // value is cast to int and used to look up a name in PlanetNames2.
                twb.Text = PlanetNames2[(int)DallaRa.GlobalFunction.ActiveSet.NakshatraLord[i]];
                img.Children.Add(twb);

                twb = new TextBlock();

                twb.FontSize = SmallFontSize2;
                twb.FontFamily = Fonts.TextFamily05;
                twb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                twb.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(twb, Ara);
                Grid.SetColumn(twb, 8);

                twb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                twb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                twb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);

                twb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                twb.Text = PlanetNames2[(int)DallaRa.GlobalFunction.ActiveSet.SubLord[i]];
                img.Children.Add(twb);
            }


            Border bdr1 = new Border();

            // When BordersEnabled is false, the Border keeps its default zero thickness and draws no frame.
            if (BordersEnabled)
            {
                bdr1.BorderThickness = new Thickness(1, 1, 1, 1);
                bdr1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bdr1.CornerRadius = new CornerRadius(BorderRadius);
            }

            // CSpn is 8, the index of the last of the nine columns, so CSpn + 1 below is the
            // column count, 9. With thirteen planet rows, Ara is 13 here, so Ara + 1 is 14, the
            // number of rows including the header.
            int CSpn = 8;
            AddVerticalRules(ref img, 0, Ara + 1, CSpn);

            // A new int array holds zeros, so kn contains only index 0, the header row.
            int[] kn = new int[1];
            AddRowRules(ref img, kn, CSpn + 1, 1);
            // The range passed runs from the first planet row, 1, to the last, Ara, which is 13.
            AddRangeRowRules(ref img, 1, CSpn + 1, Ara);

            // The nesting order is img inside bdr1, inside GVB, inside Tbl, inside Page. Because
            // the Border sits inside the Viewbox, its frame is stretched together with the table.
            bdr1.Child = img;
            GVB.Child = bdr1;

            Tbl.Children.Add(GVB);

            // Page is shared, and each call appends a new table without removing earlier ones.
            Page.Children.Add(Tbl);
        }
        #endregion
    }
}
