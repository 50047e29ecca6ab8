/*
 * Lays out a printable friendship table on Page, plus a title-only variant. BuildGridCell first
 * calls ComputeScale with the section's width and height. It then derives margins and font sizes
 * from the resulting ScaleX/ScaleY and builds a ten-column grid. That grid has a two-row title, a
 * header row of planet names, and nine body rows, and each body cell turns a code from the byte
 * table returned by CallFriendShipCalc('F') into a localized label. The grid is wrapped in a
 * Border, a filling Viewbox and an outer positioned grid, and only that outer grid is added to
 * Page. BuildTitleCell sends the same localized title string to AddStretchedTitle.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Resources;
using System.Windows.Markup;
using System.Data;
using System.Text;
using System.Resources;
using System.Windows.Threading;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Drawing;
using System.Drawing.Imaging;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds one framed grid section on Page: a title, a header row of nine planet names, and
        /// a 9x9 body of friendship labels. b and p are run through ScaleHorizontal/ScaleVertical, while e and s go
        /// straight into the outer grid's margin.
        /// </summary>
        void BuildGridCell(double b, double e, double p, double s, double aw, double bm)
        {
            // оголосимо локальні змінні для параметрів 
            double @do = b;
            // Unlike b and p, e and s are not scaled; they become the outer grid's right and
            // bottom margins as given.
            double dp = e;
            double @if = s;

            // BaseOffset is shared state and is set to zero here, ahead of ComputeScale and the
            // scaling calls that follow.
            BaseOffset = 0;

            // ComputeScale must run before ScaleHorizontal/ScaleVertical and before ScaleX/ScaleY are read below, because the
            // offsets and scale factors come from the state it sets up for aw and bm.
            ComputeScale(aw, bm);

            // Scaled left and top margins for the outer grid; both depend on the state
            // ComputeScale has just set.
            double @in = ScaleHorizontal(@do);
            double @is = ScaleVertical(p);

            // The font scale is the smaller of ScaleX and ScaleY, so text never grows past either
            // factor. For example, ScaleX 1.2 and ScaleY 0.9 give 0.9, and a base of 10 with Padding 2
            // gives (int)(12*0.9) = 10.
            double on = ScaleX;
            if (ScaleX > ScaleY) on = ScaleY;

            // These are shared fields read by the TextBlocks below, and the int cast truncates any
            // fraction, so 12 * 0.95 = 11.4 becomes 11.
            SmallFontSize2 = (int)((BaseSize + Padding) * on);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * on);
            LabelFontSize = (int)((LabelBaseSize + Padding) * on);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * on);

            // Byte loop counters: igm walks header columns 1..9, igo walks body rows 1..9, and ign
            // walks body columns 1..9 within each row.
            byte igm;
            byte ign;
            byte igo;
            //вираховуємо загальний рядок заголовку таблиці
            System.Windows.Controls.Grid auq = new System.Windows.Controls.Grid();
            // Ten columns of 35*ScaleX each are added below. Their sum can differ from this width,
            // and the Viewbox with Stretch.Fill then distorts the grid to fit.
            auq.Width = aw * WidthScale;
            auq.Height = bm * HeightScale;

            // Column 0 holds the row names and the corner label, and columns 1..9 hold one planet
            // each.
            System.Windows.Controls.ColumnDefinition rc;
            rc = new System.Windows.Controls.ColumnDefinition();
            rc.Width = new System.Windows.GridLength(35 * ScaleX);
            auq.ColumnDefinitions.Add(rc);
            rc = new System.Windows.Controls.ColumnDefinition();
            rc.Width = new System.Windows.GridLength(35 * ScaleX);
            auq.ColumnDefinitions.Add(rc);
            rc = new System.Windows.Controls.ColumnDefinition();
            rc.Width = new System.Windows.GridLength(35 * ScaleX);
            auq.ColumnDefinitions.Add(rc);
            rc = new System.Windows.Controls.ColumnDefinition();
            rc.Width = new System.Windows.GridLength(35 * ScaleX);
            auq.ColumnDefinitions.Add(rc);
            rc = new System.Windows.Controls.ColumnDefinition();
            rc.Width = new System.Windows.GridLength(35 * ScaleX);
            auq.ColumnDefinitions.Add(rc);
            rc = new System.Windows.Controls.ColumnDefinition();
            rc.Width = new System.Windows.GridLength(35 * ScaleX);
            auq.ColumnDefinitions.Add(rc);
            rc = new System.Windows.Controls.ColumnDefinition();
            rc.Width = new System.Windows.GridLength(35 * ScaleX);
            auq.ColumnDefinitions.Add(rc);
            rc = new System.Windows.Controls.ColumnDefinition();
            rc.Width = new System.Windows.GridLength(35 * ScaleX);
            auq.ColumnDefinitions.Add(rc);
            rc = new System.Windows.Controls.ColumnDefinition();
            rc.Width = new System.Windows.GridLength(35 * ScaleX);
            auq.ColumnDefinitions.Add(rc);
            rc = new System.Windows.Controls.ColumnDefinition();
            rc.Width = new System.Windows.GridLength(35 * ScaleX);
            auq.ColumnDefinitions.Add(rc);
            System.Windows.Controls.TextBlock tx;

            // aup is the index of the most recently added row, so it starts at -1 and each
            // RowDefinition add is followed by aup++. The title rows take it to 1, the header row
            // to 2 and the nine body rows to 11.
            int aup = -1;

            // The outer single-cell grid places the section on Page through its margin and hosts
            // the Viewbox that holds the table.
            System.Windows.Controls.Grid @as2;
            @as2 = new System.Windows.Controls.Grid();
            @as2.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            @as2.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.Viewbox ggg;
            ggg = new System.Windows.Controls.Viewbox();
            // Thickness takes left, top, right, bottom, which here are scaled b, scaled p, raw e
            // and raw s.
            @as2.Margin = new Thickness(@in, @is, dp, @if);
            @as2.Width = aw * WidthScale;
            @as2.Height = bm * HeightScale;

            @as2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(ggg, 0);
            System.Windows.Controls.Grid.SetColumn(ggg, 0);
            ggg.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill stretches the bordered table on each axis independently, so the aspect ratio is
            // not kept.
            ggg.Stretch = System.Windows.Media.Stretch.Fill;

            // These two rows are shared by the title, which spans both with RowSpan 2.
            auq.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            aup++;
            auq.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            aup++;

            //Заголовок таблиці
            tx = new System.Windows.Controls.TextBlock();
            tx.FontSize = TitleFontSize2;
            tx.FontFamily = Fonts.TextFamily06;
            tx.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tx.FontStyle = GetFontStyle(Fonts.TextStyle06);
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(tx, 0);
            System.Windows.Controls.Grid.SetRowSpan(tx, 2);
            System.Windows.Controls.Grid.SetColumn(tx, 0);
            System.Windows.Controls.Grid.SetColumnSpan(tx, 10);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Segment 10 of the expanded TevaAvakhadaOptNm template; BuildTitleCell uses the same
            // segment.
            tx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaAvakhadaOptNm"), ref LanguageResources)[10];
            auq.Children.Add(tx);

            byte[][] @bce;
            DallaRa.Teva dfg;
            dfg = new DallaRa.Teva();

            // The table is read as @bce[column][row] with indexes 1..9, so each dimension needs at
            // least 10 entries. Every stored value must be 0..6 to index nam.
            dfg.CallFriendShipCalc('F', out @bce);

            string[] @ab = new string[5];
            ab[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[0];
            ab[1] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[1];
            ab[2] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[2];
            ab[3] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[3];
            ab[4] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[4];

            //Список фіксованих імен дружби
            string[] nam = new string[7];
            nam[0] = Separator + Separator + Separator;
            nam[1] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tFriendship3"), ref LanguageResources)[0];
            nam[2] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tFriendship3"), ref LanguageResources)[1];
            nam[3] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tFriendship3"), ref LanguageResources)[2];
            nam[4] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tFriendship3"), ref LanguageResources)[3];
            nam[5] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tFriendship3"), ref LanguageResources)[4];
            nam[6] = Separator + Separator + Separator;

            // Header row, which ends at index 2 once aup is incremented.
            auq.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            aup++;

            tx = new System.Windows.Controls.TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tx.FontSize = HeaderFontSize;
            tx.FontFamily = Fonts.TextFamily08;
            tx.FontWeight = GetFontWeight(Fonts.TextStyle08);
            tx.FontStyle = GetFontStyle(Fonts.TextStyle08);
            System.Windows.Controls.Grid.SetRow(tx, aup);
            System.Windows.Controls.Grid.SetColumn(tx, 0);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // The corner cell in column 0 of the header row takes HeaderLabels[0], not a planet
            // name.
            tx.Text = HeaderLabels[0];
            auq.Children.Add(tx);

            for (igm = 1; igm <= 9; igm++)
            {
                //шрифт для заголовку
                tx = new System.Windows.Controls.TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tx.FontSize = HeaderFontSize;
                tx.FontFamily = Fonts.TextFamily08;
                tx.FontWeight = GetFontWeight(Fonts.TextStyle08);
                tx.FontStyle = GetFontStyle(Fonts.TextStyle08);
                System.Windows.Controls.Grid.SetRow(tx, aup);
                System.Windows.Controls.Grid.SetColumn(tx, igm);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // PlanetNames2 is read at indexes 1..9 only, so the same names label both the
                // header columns and the body rows.
                tx.Text = PlanetNames2[igm];
                auq.Children.Add(tx);
            }

            // Each pass adds one row and advances aup before placing anything in it, so row labels
            // and cells share the new index.
            for (igo = 1; igo <= 9; igo++)
            {
                auq.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                aup++;
                tx = new System.Windows.Controls.TextBlock();
                tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                tx.FontSize = LabelFontSize;
                tx.FontFamily = Fonts.TextFamily03;
                tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
                tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
                System.Windows.Controls.Grid.SetRow(tx, aup);
                System.Windows.Controls.Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // Row labels use a different color, font and size from the header so the two axes
                // read differently.
                tx.Text = PlanetNames2[igo];
                auq.Children.Add(tx);

                for (ign = 1; ign <= 9; ign++)
                {
                    tx = new System.Windows.Controls.TextBlock();
                    tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tx.FontSize = SmallFontSize2;
                    tx.FontFamily = Fonts.TextFamily05;
                    tx.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    tx.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    System.Windows.Controls.Grid.SetRow(tx, aup);
                    System.Windows.Controls.Grid.SetColumn(tx, ign);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    // The first index is the column and the second the row, so row 2, column 5
                    // shows nam[@bce[5][2]]. Swapping them would transpose the table.
                    tx.Text = nam[@bce[ign][igo]].ToString();
                    auq.Children.Add(tx);
                }
            }

            System.Windows.Controls.Border dc;

            dc = new System.Windows.Controls.Border();

            // Without BordersEnabled the Border has no thickness or brush, but it still wraps the grid so
            // the visual tree stays the same.
            if (BordersEnabled)
            {
                dc.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                dc.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                dc.CornerRadius = new CornerRadius(BorderRadius);
            }

            // @eq is the number of planet columns, so @eq + 1 = 10 counts the label column as
            // well.
            int @eq = 9;
            // The row range starts at the header row (2) and is passed as aup + 1, which is 12
            // after all nine body rows.
            AddVerticalRules(ref auq, 2, aup + 1, @eq);
            // Rows 1 and 2 are the second title row and the header row, passed to AddRowRules
            // across all 10 columns.
            int[] rty = new int[2];
            rty[0] = 1;
            rty[1] = 2;

            AddRowRules(ref auq, rty, @eq + 1, 2);

            // With aup at 11, this covers body rows 3 through 11.
            AddRangeRowRules(ref auq, 3, @eq + 1, aup);

            // The nesting order is table, Border, Viewbox, outer grid, and only the outer grid
            // goes onto Page.
            dc.Child = auq;
            ggg.Child = dc;
            @as2.Children.Add(ggg);

            // finish

            Page.Children.Add(@as2);
        }

        /// <summary>
        /// Draws only the table's title, through AddStretchedTitle. The six position and size
        /// arguments are passed through unchanged, and the text is the same segment 10 that
        /// BuildGridCell uses.
        /// </summary>
        void BuildTitleCell(double left, double right, double top, double bottom, double width, double height)
        {
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaAvakhadaOptNm"), ref LanguageResources)[10], left, right, top, bottom, width, height);
        }
    }
}
