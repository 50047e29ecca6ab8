/*
 * Builds two printable tables and adds each to Page: a 12-row house table with up to nine coded
 * entries per row, one per cell, and a 9-row planet table whose coded entries are joined into one
 * string per row. Both methods run the same sequence. They call SetKpNo and
 * SwitchToPrintingAyanamsa, size fonts from ComputeScale, and fill a jagged sbyte table from
 * DallaRa.House_KP. They then lay it out in a Grid inside a Viewbox inside an outer Grid and
 * finish with RestoreAyanamsa. The table calls run between the ayanamsa switch and its restore.
 * Both methods also overwrite shared fields: BaseOffset, the five font sizes and HeaderTexts.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Resources;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Printing.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// wmm and hmm set the table's size through ComputeScale, WidthScale and HeightScale. l is
        /// scaled into the left margin and w into the top margin. t and h are used unscaled as the
        /// right and bottom margins of the outer grid.
        /// </summary>
        private void DrawHouseChart(double l, double t, double w, double h, double wmm, double hmm)
        {
            // SetKpNo and SwitchToPrintingAyanamsa come before CallHouseSignCalc, and
            // RestoreAyanamsa is the last step. This means the table is computed under the
            // printing ayanamsa and the previous one is restored afterwards.
            SetKpNo(kpNo);
            SwitchToPrintingAyanamsa();
            double LeftT = l;
            double TopT = t;
            double BottomT = h;
           BaseOffset = 0;

            // ComputeScale must run before ScaleHorizontal and ScaleVertical, since they use the page size it sets from wmm
            // and hmm.
            ComputeScale(wmm, hmm);

            // actl and actTop are only used as the left and top values of p1.Margin further down.
            double actl = ScaleHorizontal(LeftT);
            double actTop = ScaleVertical(w);


            // The scale is the smaller of ScaleX and ScaleY, so fonts do not outgrow the narrower page
            // axis. Each size is truncated to int; for example, a base plus Padding of 11 with sc
            // 0.95 gives 10.
            double sc = ScaleX;
            if (ScaleX > ScaleY) { sc = ScaleY;}

            // These are class fields, so the values stay set after this method returns. Here
            // SmallFontSize2 sizes the entry cells, CellFontSize the house numbers, HeaderFontSize
            // the column headings and TitleFontSize2 the title.
            SmallFontSize2 = (int)((BaseSize + Padding) * sc);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * sc);
            LabelFontSize = (int)((LabelBaseSize + Padding) * sc);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * sc);
            CellFontSize = (int)((ValueBaseSize + Padding) * sc);


            CalculationHelpers cms = new CalculationHelpers();


            Grid mg = new Grid();
            // The title is segment 1 of the expanded PrnKPHeader template; DrawPlanetChart takes
            // segment 2. Only entries 0 and 1 of HeaderTexts are read below, so the
            // tHouseSignificators template must expand to at least two segments.
            string outval = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnKPHeader"),ref LanguageResources)[1];
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tHouseSignificators"),ref LanguageResources);
            // The table grid and the outer grid p1 get the same size, page millimetres times
            // WidthScale and HeightScale. The Viewbox then scales the table to fit inside it.
            mg.Width = wmm * WidthScale;
            mg.Height = hmm * HeightScale;
            // There are ten equal columns of 30 * ScaleX. Column 0 holds the house number and
            // columns 1 to 9 hold one entry each, matching the nine entries read per house below.
            ColumnDefinition cd = new ColumnDefinition();
            cd.Width = new GridLength(30 * ScaleX);
            mg.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(30 * ScaleX);
            mg.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(30 * ScaleX);
            mg.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(30 * ScaleX);
            mg.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(30 * ScaleX);
            mg.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(30 * ScaleX);
            mg.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(30 * ScaleX);
            mg.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(30 * ScaleX);
            mg.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(30 * ScaleX);
            mg.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(30 * ScaleX);
            mg.ColumnDefinitions.Add(cd);

            TextBlock txb;

            // r is always the index of the last row added. It starts at -1 so the first add makes
            // it 0, and after the house loop it is 14 (rows 0 to 14).
            int r=-1;

            
            RowDefinition rdo = new RowDefinition();
            mg.RowDefinitions.Add(rdo);
            r += 1;

           
            StackPanel sp = new StackPanel();

            sp.Orientation = Orientation.Vertical;
            sp.HorizontalAlignment = HorizontalAlignment.Center;


            // p1 is a one-cell grid that carries the margins and is added to Page. ImageCrlUser is
            // the Viewbox in its cell that scales whatever table is placed in it.
            Grid p1 = new Grid();
            p1.RowDefinitions.Add(new RowDefinition());
            p1.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox ImageCrlUser = new Viewbox();

            p1.Margin = new Thickness(actl, actTop, TopT, BottomT);
            p1.Width = wmm * WidthScale;
            p1.Height = hmm * HeightScale;
            p1.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(ImageCrlUser, 0);
            Grid.SetColumn(ImageCrlUser, 0);
            ImageCrlUser.HorizontalAlignment = HorizontalAlignment.Center;
            ImageCrlUser.VerticalAlignment = VerticalAlignment.Top;
            // Uniform scales both axes by the same factor, so the table keeps its proportions
            // inside p1.
            ImageCrlUser.Stretch = System.Windows.Media.Stretch.Uniform;


            sbyte[][] abc = null;

            // The table is indexed below as abc[k][i] with k from 0 to 11 and i from 0 to 8. Each
            // house row therefore needs nine entries, unless a zero ends it sooner.
            DallaRa.House_KP cph = new DallaRa.House_KP();
            cph.CallHouseSignCalc(out abc);


            // Row 1 is added before the title is placed so that the title's RowSpan of 2 covers
            // rows 0 and 1.
            mg.RowDefinitions.Add(new RowDefinition());
            r += 1;

            
            txb = new TextBlock();
            txb.FontSize = TitleFontSize2;
            txb.FontFamily = Fonts.TextFamily06;
            txb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            txb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(txb, 0);
            Grid.SetColumn(txb, 0);
            Grid.SetColumnSpan(txb, 10);
            Grid.SetRowSpan(txb, 2);
            txb.VerticalAlignment = VerticalAlignment.Center;
            txb.HorizontalAlignment = HorizontalAlignment.Center;
            txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            txb.Text = outval;
            mg.Children.Add(txb);


           
            // Row 2 holds the headings. Heading 0 sits over the house numbers in column 0, and
            // heading 1 is moved to column 2 and spans columns 2 to 6.
            mg.RowDefinitions.Add(new RowDefinition());
            r += 1;
            int j;
            for (j = 0; j < 2; j++)
            {
               
                txb = new TextBlock();
                txb.FontSize = HeaderFontSize;
                txb.FontFamily = Fonts.TextFamily08;
                txb.FontWeight = GetFontWeight(Fonts.TextStyle08);
                txb.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(txb, r);
                Grid.SetColumn(txb, j);
                if (j == 1)
                {
                    Grid.SetColumn(txb, 2);
                    Grid.SetColumnSpan(txb, 5);

                }
                txb.HorizontalAlignment = HorizontalAlignment.Left;
                txb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txb.VerticalAlignment = VerticalAlignment.Center;
                txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                txb.Text = HeaderTexts[j];
                mg.Children.Add(txb);
            }

            
            // There are twelve house rows, rows 3 to 14. The label is k + 1, so the houses are
            // numbered 1 to 12 while abc is read from index 0.
            for (int k = 0; k <= 11; k++)
            {
                mg.RowDefinitions.Add(new RowDefinition());
                r += 1;
                
                txb = new TextBlock();
                txb.FontSize = CellFontSize;
                txb.FontFamily = Fonts.TextFamily25;
                txb.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txb.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(txb, r);
                Grid.SetColumn(txb, 0);
                txb.HorizontalAlignment = HorizontalAlignment.Left;
                txb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txb.VerticalAlignment = VerticalAlignment.Center;
                txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                txb.Text = Convert.ToString(k + 1);
                mg.Children.Add(txb);

                // Entry i goes to column i + 1, so the nine entries fill columns 1 to 9 from the
                // left. Cells after a terminating zero get no TextBlock.
                for (int i = 0; i < 9; i++)
                {
                    // A zero entry ends this house's list, so the remaining columns of the row
                    // stay empty. Each value picks an PlanetNames entry and a suffix from its band: 1..9
                    // add Plus, 10..18 take no suffix and 19 and up add Separator. For example, 12
                    // shows PlanetNames[3] with no suffix and 21 shows PlanetNames[3] followed by Separator.
                    if (abc[k][i] == 0)
                    {
                        break;
                    }

                    else if (abc[k][i] <= 9)
                    {
                        outval = PlanetNames[abc[k][i]] + Plus;
                    }

                    else if (abc[k][i] <= 18)
                    {
                        outval = PlanetNames[abc[k][i] - 9];
                    }

                    else
                    {
                        outval = PlanetNames[abc[k][i] - 18] + Separator;
                    }


                    txb = new TextBlock();
                    txb.FontSize = SmallFontSize2;
                    txb.FontFamily = Fonts.TextFamily05;
                    txb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    txb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(txb, r);
                    Grid.SetColumn(txb, i + 1);
                    txb.HorizontalAlignment = HorizontalAlignment.Left;
                    txb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    txb.VerticalAlignment = VerticalAlignment.Center;
                    txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    txb.Text = outval;
                    mg.Children.Add(txb);
                }

            }

            // This draws a vertical rule on the right edge of column 0, inset by CellGap, starting
            // at the heading row. RowSpan r + 1 (15) is more than the 13 rows from row 2 on, and
            // the Grid clamps it so the rule reaches the last house row.
            Border bb = new Border();
            bb.BorderThickness = new Thickness(1, 0, 0, 0);
            bb.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bb.HorizontalAlignment = HorizontalAlignment.Right;
            bb.VerticalAlignment = VerticalAlignment.Stretch;
            bb.Margin = new Thickness(0, 0, CellGap, 0);

            Grid.SetRow(bb, 2);
            Grid.SetColumn(bb, 0);
            Grid.SetRowSpan(bb, r + 1);

            mg.Children.Add(bb);



            // A Border with only a top edge, aligned to the bottom of row 2, draws one line under
            // the headings across all ten columns.
            bb = new Border();
            bb.BorderThickness = new Thickness(0, 1, 0, 0);
            bb.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bb.HorizontalAlignment = HorizontalAlignment.Stretch;
            bb.VerticalAlignment = VerticalAlignment.Bottom;

            Grid.SetRow(bb, 2);
            Grid.SetColumn(bb, 0);
            Grid.SetColumnSpan(bb, 10);


            mg.Children.Add(bb);


            // With BordersEnabled, the grid is wrapped in a rounded outer border and AddRowRules
            // and AddRangeRowRules are applied to it. Otherwise the bare grid goes straight into
            // the Viewbox.
            if (BordersEnabled == true)
            {
                Border bbtbl = new Border();
                bbtbl.BorderThickness = new Thickness(1, 1, 1, 1);
                bbtbl.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bbtbl.CornerRadius = new CornerRadius(BorderRadius);


                // The arguments are the row list {1} and a column count of checkw + 1, which is 10
                // and matches the grid's ten columns. The range runs from row 3, the first house
                // row, to r (14), the last.
                int[] fngr = new int[1] { 1 };
                int checkw = 9;
               
                AddRowRules(ref mg, fngr, checkw + 1, 1);
               
                AddRangeRowRules(ref mg, 3, checkw + 1, r);
               
                bbtbl.Child = mg;
                ImageCrlUser.Child = bbtbl;
            }

            else
            {
                ImageCrlUser.Child = mg;
            }

           

            // The Viewbox is attached only after its content is final. Then p1 is placed on the
            // page and the ayanamsa switched at the start is restored.
            p1.Children.Add(ImageCrlUser);

            Page.Children.Add(p1);
            RestoreAyanamsa();
        }
        /// <summary>
        /// This follows the same steps as DrawHouseChart with the same meaning for l, t, w, h, wmm
        /// and hmm. The table has two columns: the planet name, then all of that planet's entries
        /// joined into one string.
        /// </summary>
        private void DrawPlanetChart(double l, double t, double w, double h, double wmm, double hmm)
        {
            SetKpNo(kpNo);
            SwitchToPrintingAyanamsa();
            double LeftT = l;
            double TopT = t;
            double BottomT = h;
            BaseOffset = 0;

            ComputeScale(wmm, hmm);

            double actl = ScaleHorizontal(LeftT);
            double actTop = ScaleVertical(w);

            // The scale is the smaller of ScaleX and ScaleY. Each font size is truncated to int.
            double sc = ScaleX;
            if (ScaleX > ScaleY){ sc = ScaleY;}

            SmallFontSize2 = (int)((BaseSize + Padding) * sc);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * sc);
            LabelFontSize = (int)((LabelBaseSize + Padding) * sc);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * sc);
            CellFontSize = (int)((ValueBaseSize + Padding) * sc);
            CalculationHelpers cms = new CalculationHelpers();
            Grid mg = new Grid();
            string outval = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnKPHeader"),ref LanguageResources)[2];
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetSignificators"),ref LanguageResources);
            mg.Width = wmm * WidthScale;
            mg.Height = hmm * HeightScale;
            // The two columns are 30 and 170 * ScaleX wide. The wide second column holds the
            // joined entry string instead of one cell per entry.
            ColumnDefinition cd = new ColumnDefinition();
            cd.Width = new GridLength(30 * ScaleX);
            mg.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(170 * ScaleX);
            mg.ColumnDefinitions.Add(cd);

            TextBlock txb;

            int r = -1;

            RowDefinition rdo = new RowDefinition();
            mg.RowDefinitions.Add(rdo);
            r += 1;

           
            StackPanel sp = new StackPanel();

            sp.Orientation = Orientation.Vertical;
            sp.HorizontalAlignment = HorizontalAlignment.Center;


            Grid p1 = new Grid();
            p1.RowDefinitions.Add(new RowDefinition());
            p1.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox ImageCrlUser = new Viewbox();

            p1.Margin = new Thickness(actl, actTop, TopT, BottomT);
            p1.Width = wmm * WidthScale;
            p1.Height = hmm * HeightScale;
            p1.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(ImageCrlUser, 0);
            Grid.SetColumn(ImageCrlUser, 0);
            ImageCrlUser.HorizontalAlignment = HorizontalAlignment.Center;
            ImageCrlUser.VerticalAlignment = VerticalAlignment.Top;
            // Fill, unlike Uniform in DrawHouseChart, scales the two axes independently. The table
            // fills p1 on both axes even if that changes its proportions.
            ImageCrlUser.Stretch = System.Windows.Media.Stretch.Fill;

            sbyte[][] abc = null;
            DallaRa.House_KP cph = new DallaRa.House_KP();
            // Rows abc[1] to abc[9] are read, and abc[0] is not. Each row needs twelve entries,
            // unless a value of zero or below ends it sooner.
            cph.CallPlanetSignCalc(out abc);

            

            
            // The title sits in row 0 only and spans both columns. Unlike the house table, there
            // is no row span, because the headings start at row 1.
            txb = new TextBlock();
            txb.FontSize = TitleFontSize2;
            txb.FontFamily = Fonts.TextFamily06;
            txb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            txb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(txb, 0);
            Grid.SetColumn(txb, 0);
            Grid.SetColumnSpan(txb, 2);
            txb.VerticalAlignment = VerticalAlignment.Center;
            txb.HorizontalAlignment = HorizontalAlignment.Center;
            txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            txb.Text = outval;
            mg.Children.Add(txb);


           
            mg.RowDefinitions.Add(new RowDefinition());
            r += 1;
            int j;
            for (j = 0; j < 2; j++)
            {
               
                txb = new TextBlock();
                txb.FontSize = HeaderFontSize;
                txb.FontFamily = Fonts.TextFamily08;
                txb.FontWeight = GetFontWeight(Fonts.TextStyle08);
                txb.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(txb, r);
                Grid.SetColumn(txb, j);
                txb.HorizontalAlignment = HorizontalAlignment.Left;
                txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                txb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txb.VerticalAlignment = VerticalAlignment.Center;
                txb.Text = HeaderTexts[j];
                mg.Children.Add(txb);
            }

           
            // Planets 1 to 9 take rows 2 to 10, so r ends at 10. PlanetNames2 is indexed by k
            // directly, so it needs an entry at index 9.
            for (int k = 1; k <= 9; k++)
            {
                mg.RowDefinitions.Add(new RowDefinition());
                r += 1;
             
                txb = new TextBlock();
                txb.FontSize = LabelFontSize;
                txb.FontFamily = Fonts.TextFamily03;
                txb.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txb.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(txb, r);
                Grid.SetColumn(txb, 0);
                txb.HorizontalAlignment = HorizontalAlignment.Left;
                txb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txb.VerticalAlignment = VerticalAlignment.Center;
                txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                txb.Text = PlanetNames2[k];
                mg.Children.Add(txb);

                // outval is reset for each planet because the inner loop appends to it. If the
                // first entry is zero or less, the cell text stays empty.
                outval = "";
          

                for (int i = 0; i < 12; i++)
                {
                    // The bands work like this: 1 to 12 give SignAbbreviations[v - 1] plus "+ ",
                    // 13 to 24 give SignAbbreviations[v - 13] plus ", ", and 25 and up give
                    // SignAbbreviations[v - 25] plus "- ". For example, 3, 15 and 27 all pick
                    // SignAbbreviations[2], with the three different suffixes. Every piece ends in
                    // a space, so the joined text keeps a trailing space.
                    if ((abc[k][i] <= 0))
                    {
                        break;
                    }

                    else if (abc[k][i] <= 12)
                    {
                        outval += SignAbbreviations[abc[k][i] - 1] + "+ ";
                    }

                    else if (abc[k][i] <= 24)
                    {
                        outval += SignAbbreviations[abc[k][i] - 12 - 1] + ", ";
                    }

                    else
                    {
                        outval += SignAbbreviations[abc[k][i] - 24 - 1] + "- ";
                    }
                }

                
                txb = new TextBlock();
                txb.FontSize = CellFontSize;
                txb.FontFamily = Fonts.TextFamily25;
                txb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txb, r);
                Grid.SetColumn(txb, 1);
                txb.HorizontalAlignment = HorizontalAlignment.Left;
                txb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txb.VerticalAlignment = VerticalAlignment.Center;
                txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txb.Text = outval;
                mg.Children.Add(txb);


            }

            
            // This is the vertical rule after column 0, starting at the heading row 1. RowSpan r +
            // 1 (11) is more than the 10 rows from row 1 on, and the Grid clamps it to the last
            // planet row.
            Border bb = new Border();
            bb.BorderThickness = new Thickness(1, 0, 0, 0);
            bb.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bb.HorizontalAlignment = HorizontalAlignment.Right;
            bb.VerticalAlignment = VerticalAlignment.Stretch;
            bb.Margin = new Thickness(0, 0, CellGap, 0);

            Grid.SetRow(bb, 1);
            Grid.SetColumn(bb, 0);
            Grid.SetRowSpan(bb, r + 1);

            mg.Children.Add(bb);

            
            // A top-only Border aligned to the bottom of row 1 draws the line under the headings
            // across both columns.
            bb = new Border();
            bb.BorderThickness = new Thickness(0, 1, 0, 0);
            bb.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bb.HorizontalAlignment = HorizontalAlignment.Stretch;
            bb.VerticalAlignment = VerticalAlignment.Bottom;

            Grid.SetRow(bb, 1);
            Grid.SetColumn(bb, 0);
            Grid.SetColumnSpan(bb, 2);


            mg.Children.Add(bb);


            if (BordersEnabled == true)
            {
                Border bbtbl = new Border();
                bbtbl.BorderThickness = new Thickness(1, 1, 1, 1);
                bbtbl.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bbtbl.CornerRadius = new CornerRadius(BorderRadius);


                // new int[1] holds a single 0, so row 0 is the row list passed here. checkw + 1 is
                // 2, matching the two columns. The range runs from row 2, the first planet row, to
                // r (10).
                int[] fngr = new int[1];
                int checkw = 1;
               
                AddRowRules(ref mg, fngr, checkw + 1, 1);
                
                AddRangeRowRules(ref mg, 2, checkw + 1, r);
                
                bbtbl.Child = mg;
                ImageCrlUser.Child = bbtbl;
            }

            else
            {
                ImageCrlUser.Child = mg;
            }

            // As in DrawHouseChart, the outer grid goes onto Page and RestoreAyanamsa undoes the
            // switch made at the start.
            p1.Children.Add(ImageCrlUser);

            Page.Children.Add(p1);
            RestoreAyanamsa();
        }
    }
}
