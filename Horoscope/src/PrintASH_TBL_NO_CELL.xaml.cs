/*
 * Builds the Ashtakavarga printout as a WPF table and adds it to Page, in one of two layouts.
 * DrawAshtakTableFixed gives each planet a row and each house a column, with fixed pixel widths.
 * DrawAshtakTableFlexible swaps them: houses are rows and planets are equal-width columns. Both
 * methods follow the same steps. They scale fonts from ScaleX and ScaleY, call
 * Astronomy.CallAshtakVargaCalc for the planet order, and fill cells from
 * GlobalFunction.ActiveSet.SarvAshtak. Then they draw rule lines and nest the grid inside a
 * Border, a Viewbox and an outer Grid. Both also overwrite shared fields: BaseOffset, the five
 * font sizes and Latitudes.
 */
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector 
    {
        //...Below is entirely for Leo-Star's AshtakVarga Table coding...

        //... BEGIN...
        void DrawAshtakTableFixed(double left, double right, double top, double bottom, double width, double height)
        {
            // Only left and top go through ScaleHorizontal and ScaleVertical below. Right and
            // bottom go into the outer margin exactly as passed in.
            double ltRef = left;
            double rbRef = right;
            double tbRef = top;
            double bbRef = bottom;

            // BaseOffset is instance state rather than a local, so each table zeroes it before its
            // own layout work begins.
            BaseOffset = 0;

            // gElements holds the index of the most recent row. Starting at -1 makes the first
            // increment land on row 0.
            int gElements = -1;
            // ComputeScale runs before any read of ScaleX or ScaleY or any call to the Scale
            // helpers, so it must stay first.
            ComputeScale(width, height);
            double ltValue = ScaleHorizontal(ltRef);
            double tbValue = ScaleVertical(tbRef);

            // Every font size scales by the smaller of ScaleX and ScaleY, never the larger.
            double ADCommon = ScaleX;
            if (ScaleX > ScaleY)
            {
                ADCommon = ScaleY;
            }
            // The int cast truncates rather than rounds. For example, a factor of 0.75 on a base
            // of 14 gives 10.5, which becomes 10. The results are stored in fields, so they
            // outlast this call.
            SmallFontSize2 = (int)((ADCommon * (BaseSize + Padding)));
            HeaderFontSize = (int)((ADCommon * (HeaderFontBase + Padding)));
            LabelFontSize = (int)((ADCommon * (LabelBaseSize + Padding)));
            TitleFontSize2 = (int)((ADCommon * (TitleBaseSize + Padding)));
            CellFontSize = (int)((ADCommon * (ValueBaseSize + Padding)));

            // fGrid is the table itself. It gets the same scaled size as the outer subGrid that
            // eventually hosts it.
            Grid fGrid = new Grid();
            fGrid.Width = width * WidthScale;
            fGrid.Height = height * HeightScale;

            // Column widths: the first one for the names, the others for the values...
            ColumnDefinition cDef = new ColumnDefinition();
            // Column 0 is 44 units and each of the 13 value columns is 32, all times ScaleX: 44 + 13
            // × 32 = 460 units before scaling.
            cDef.Width = new GridLength(44 * ScaleX);
            fGrid.ColumnDefinitions.Add(cDef);
            // Adds columns 1 to 13. Columns 1 to 12 are headed by HouseNames and column 13 by
            // Latitudes[3], so there are 14 columns in total.
            for (int i = 1; i <= 13; i++)
            {
                cDef = new ColumnDefinition();
                cDef.Width = new GridLength(32 * ScaleX);
                fGrid.ColumnDefinitions.Add(cDef);
            }

            // The following lines of code is for the table fGrid inside the body area...
            fGrid.RowDefinitions.Add(new RowDefinition());
            // Row 0 holds no content of its own; the title below spans rows 0 and 1.
            gElements++;    // tRow = 0
            StackPanel sGrid = new StackPanel();
            sGrid.Orientation = System.Windows.Controls.Orientation.Vertical;
            sGrid.HorizontalAlignment = HorizontalAlignment.Center;

            // The final nesting is fGrid inside a Border, inside this Viewbox, inside subGrid, and
            // subGrid goes into Page.
            Grid subGrid = new Grid();
            subGrid.RowDefinitions.Add(new RowDefinition());
            subGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox subBbox = new Viewbox();

            // The scaled left and top offsets place the table on the page.
            subGrid.Margin = new Thickness(ltValue, tbValue, rbRef, bbRef);
            subGrid.Width = width * WidthScale;
            subGrid.Height = height * HeightScale;
            subGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(subBbox, 0);
            Grid.SetColumn(subBbox, 0);

            subBbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // With Stretch.Fill the Viewbox can scale width and height by different factors, so
            // the table fills its cell without keeping its aspect ratio.
            subBbox.Stretch = Stretch.Fill;

            // Borrowing some functions of other classes above within this code...!
            byte[] sortZodiac, sortSign;
            Astronomy alA = new Astronomy();
            // sortSign lists planet indices in display order. Each entry indexes both PlanetNames2
            // and the first dimension of SarvAshtak. It must hold at least MAX_ASH_SIGNS + 1
            // entries.
            alA.CallAshtakVargaCalc(out sortZodiac, out sortSign);

            // The title of table: located at the top of all and a rectangular shape...
            fGrid.RowDefinitions.Add(new RowDefinition());
            gElements++;    // tRow = 1
            TextBlock tx = new TextBlock();
            tx.FontSize = TitleFontSize2;
            tx.FontFamily = Fonts.TextFamily06;
            tx.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tx.FontStyle = GetFontStyle(Fonts.TextStyle06);
            tx.HorizontalAlignment = HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // gElements is 1 here, so the title sits at row 0 and spans rows 0–1 and all 14
            // columns.
            Grid.SetRow(tx, gElements - 1);
            Grid.SetRowSpan(tx, 2);
            Grid.SetColumn(tx, 0);
            Grid.SetColumnSpan(tx, 14);
            // This layout shows segment 2 of the expanded template, while the flexible layout
            // shows segment 1. The array therefore needs at least three segments.
            string[] GlobalStrings = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAshtakTableStr"), ref LanguageResources);
            tx.Text = GlobalStrings[2];
            fGrid.Children.Add(tx);

            // Column headings: to specifly each column in a group...!
            fGrid.RowDefinitions.Add(new RowDefinition());
            // Row 2 is the heading row that the per-house column headers are written into later.
            gElements++;    // tRow = 2

            // To name the column elements in a group...!
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAstakvarga"), ref LanguageResources);

            // To space out empty columns if not so...!

            int tColumn;
            // Three cases pick the planet positions to show. With OptAshtakVarga off, positions
            // 0–7 are shown (8 entries). With it on and OptAstPlanetOrd equal to 1, positions 1–7
            // are shown (7 entries). Any other order shows positions 0–6 (7 entries).
            int MAX_ASH_SIGNS = 7;
            if (GlobalFunction.ActiveSet.OptAshtakVarga == false)
            {
                tColumn = 0;
                MAX_ASH_SIGNS = 7;
            }
            else
            {
                // To space out empty columns
                if (DallaRa.GlobalFunction.ActiveSet.OptAstPlanetOrd == 1)
                {
                    tColumn = 1;
                    MAX_ASH_SIGNS = 7;
                }
                else
                {
                    tColumn = 0;
                    MAX_ASH_SIGNS = 6;
                }
            }

            // Each shown position gets its own new row with a name label in column 0. With 8
            // positions these are rows 3–10.
            for (int i = tColumn; i <= MAX_ASH_SIGNS; i++)
            {
                fGrid.RowDefinitions.Add(new RowDefinition());
                gElements++;
                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                tx.FontSize = LabelFontSize;
                tx.FontFamily = Fonts.TextFamily03;
                tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
                tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(tx, gElements);
                Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The position i is mapped through sortSign, so the label order follows the
                // computed sort rather than the raw planet index.
                tx.Text = PlanetNames2[sortSign[i]];
                fGrid.Children.Add(tx);
            }
            // Two more label rows follow the planets. Their cell values come from SarvAshtak rows
            // 8 and 9 in the column loop below.
            fGrid.RowDefinitions.Add(new RowDefinition());
            gElements++;
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            tx.FontSize = LabelFontSize;
            tx.FontFamily = Fonts.TextFamily03;
            tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
            tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(tx, gElements);
            Grid.SetColumn(tx, 0);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tx.Text = Latitudes[0];
            fGrid.Children.Add(tx);

            fGrid.RowDefinitions.Add(new RowDefinition());
            gElements++;
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            tx.FontSize = LabelFontSize;
            tx.FontFamily = Fonts.TextFamily03;
            tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
            tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(tx, gElements);
            Grid.SetColumn(tx, 0);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tx.Text = Latitudes[1];
            fGrid.Children.Add(tx);

            // Actual table in the body...!
            for (int i = 1; i <= 13; i++)
            {
                // For 13 rows below: the first set: Zodiac (Rasi) names...
                gElements = 2;
                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tx.FontSize = HeaderFontSize;
                tx.FontFamily = Fonts.TextFamily08;
                tx.FontWeight = GetFontWeight(Fonts.TextStyle08);
                tx.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(tx, gElements);
                Grid.SetColumn(tx, i);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                tx.Margin = new Thickness(0, 0, BorderPadRight, 0);
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                if (i < 13)
                {
                    // Columns start at 1, so house column i takes HouseNames[i - 1]. HouseNames
                    // needs 12 entries.
                    tx.Text = HouseNames[i - 1];
                }
                else
                {
                    tx.Text = Latitudes[3];
                }
                fGrid.Children.Add(tx);

                // to add the main columns of table for Sarva_Ashta_Varga...
                for (int j = tColumn; j <= MAX_ASH_SIGNS; j++)
                {
                    gElements++;
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tx.FontSize = CellFontSize;
                    tx.FontFamily = Fonts.TextFamily25;
                    tx.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    tx.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(tx, gElements);
                    Grid.SetColumn(tx, i);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    // SarvAshtak is indexed [planet][column]. Column indices run 1–13, so every
                    // inner array read here needs an index 13.
                    tx.Text = DallaRa.GlobalFunction.ActiveSet.SarvAshtak[sortSign[j]][i].ToString();
                    fGrid.Children.Add(tx);
                }

                // For last two rows: to add the last two rows of table: 'ASCEND' and 'DSC'...
                for (int j = 8; j <= 9; j++)
                {
                    gElements++;
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tx.FontSize = CellFontSize;
                    tx.FontFamily = Fonts.TextFamily25;
                    tx.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    tx.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(tx, gElements);
                    Grid.SetColumn(tx, i);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Text = DallaRa.GlobalFunction.ActiveSet.SarvAshtak[j][i].ToString();
                    fGrid.Children.Add(tx);
                }
            }

            // fbr exists in both branches of the border setting. Without BordersEnabled it keeps
            // its default thickness and brush.
            Border fbr = new Border();
            // The Border always wraps the grid here; BordersEnabled only decides whether it draws an
            // outline.
            if (BordersEnabled)
            {
                fbr.BorderThickness = new Thickness(1, 1, 1, 1);
                fbr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                fbr.CornerRadius = new CornerRadius(BorderRadius);
            }

            // dColumn is the index of the last column (13), and dColumn + 1 is the column count
            // (14) passed to the row-rule helpers.
            int dColumn = 13;
            AddVerticalRules(ref fGrid, 2, gElements + 1, dColumn);
            // The row indices follow from gElements. With 8 planets (gElements 12) this is {1, 2,
            // 10, 11}, which is the title row, the heading row, the last planet row and the first
            // of the two extra rows.
            int[] fRows = { 1, 2, gElements - 2, gElements - 1 };
            AddRowRules(ref fGrid, fRows, dColumn + 1, (fRows.Length));
            // The range starts at row 3, the first planet row, and ends at gElements - 2. With 8
            // planets that is row 10.
            AddRangeRowRules(ref fGrid, 3, dColumn + 1, gElements - 2);

            // At the end assortment-must...!
            fbr.Child = fGrid;
            subBbox.Child = fbr;
            subGrid.Children.Add(subBbox);
            Page.Children.Add(subGrid);
        }

        /// <summary>
        /// Draws the same figures transposed. Houses 1–12 and a closing Latitudes[3] row run down
        /// the rows, while the planets and then the two SarvAshtak rows 8 and 9 run across the
        /// columns. The column count depends on the ordering option, and rule lines appear only
        /// when BordersEnabled is set.
        /// </summary>
        private void DrawAshtakTableFlexible(double left, double right, double top, double bottom, double width, double height)
        {
            double ltRef = left;
            double rbRef = right;
            double tbRef = top;
            double bbRef = bottom;

            BaseOffset = 0;

            int gElements = -1;
            ComputeScale(width, height);
            double ltValue = ScaleHorizontal(ltRef);
            double tbValue = ScaleVertical(tbRef);

            double ADCommon = ScaleX;
            if (ScaleX > ScaleY)
            {
                ADCommon = ScaleY;
            }
            SmallFontSize2 = (int)((ADCommon * (BaseSize + Padding)));
            HeaderFontSize = (int)((ADCommon * (HeaderFontBase + Padding)));
            LabelFontSize = (int)((ADCommon * (LabelBaseSize + Padding)));
            TitleFontSize2 = (int)((ADCommon * (TitleBaseSize + Padding)));
            CellFontSize = (int)((ADCommon * (ValueBaseSize + Padding)));

            // No column widths are fixed in this layout. The columns added further down use the
            // default star width, so they share fGrid.Width equally.
            Grid fGrid = new Grid();
            fGrid.Width = width * WidthScale;
            fGrid.Height = height * HeightScale;

            // The following lines of code is for the table fGrid inside the body area...
            fGrid.RowDefinitions.Add(new RowDefinition());
            gElements++;    // tRow = 0
            StackPanel sGrid = new StackPanel();
            sGrid.Orientation = System.Windows.Controls.Orientation.Vertical;
            sGrid.HorizontalAlignment = HorizontalAlignment.Center;

            Grid subGrid = new Grid();
            subGrid.RowDefinitions.Add(new RowDefinition());
            subGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox subBbox = new Viewbox();

            subGrid.Margin = new Thickness(ltValue, tbValue, rbRef, bbRef);
            subGrid.Width = width * WidthScale;
            subGrid.Height = height * HeightScale;
            subGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(subBbox, 0);
            Grid.SetColumn(subBbox, 0);

            subBbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            subBbox.Stretch = Stretch.Fill;

            // Borrowing some functions of other classes above within this code...!
            byte[] sortZodiac, sortSign;
            Astronomy alA = new Astronomy();
            alA.CallAshtakVargaCalc(out sortZodiac, out sortSign);

            // The title of table: located at the top of all and a rectangular shape...
            fGrid.RowDefinitions.Add(new RowDefinition());
            gElements++;    // tRow = 1
            TextBlock tx = new TextBlock();
            tx.FontSize = TitleFontSize2;
            tx.FontFamily = Fonts.TextFamily06;
            tx.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tx.FontStyle = GetFontStyle(Fonts.TextStyle06);
            tx.HorizontalAlignment = HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(tx, gElements - 1);
            Grid.SetRowSpan(tx, 2);
            Grid.SetColumn(tx, 0);
            Grid.SetColumnSpan(tx, 14);
            string[] GlobalStrings = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAshtakTableStr"), ref LanguageResources);
            // This layout's title is segment 1 of the expanded template.
            tx.Text = GlobalStrings[1];
            fGrid.Children.Add(tx);

            // Column headings: to specifly each column in a group...!
            fGrid.RowDefinitions.Add(new RowDefinition());
            gElements++;    // tRow = 2

            // To name the column elements in a group...!
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAstakvarga"), ref LanguageResources);

            // To space out empty columns if not so...!

            int tColumn;
            int MAX_ASH_SIGNS = 7;
            // cols counts the columns: one for the house names, one per shown planet and two for
            // the extra rows. That is 1 + 8 + 2 = 11 when OptAshtakVarga is off, and 1 + 7 + 2 =
            // 10 when it is on.
            int cols = 11;
            if (GlobalFunction.ActiveSet.OptAshtakVarga == false)
            {
                tColumn = 0;
                MAX_ASH_SIGNS = 7;
                cols = 11;
                // Eleven columns, with indices 0–10, match the 8 planet positions 0–7.
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }
            else
            {
                // To space out empty columns
                if (DallaRa.GlobalFunction.ActiveSet.OptAstPlanetOrd == 1)
                {
                    tColumn = 1;
                    MAX_ASH_SIGNS = 7;
                }
                else
                {
                    tColumn = 0;
                    MAX_ASH_SIGNS = 6;
                }
                // Both ordering choices show 7 planets, so 10 columns, with indices 0–9, are
                // needed whichever one applies.
                cols = 10;
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());
                fGrid.ColumnDefinitions.Add(new ColumnDefinition());

            }

            // iCol is the next free column. Column 0 is kept for the house labels, so headers
            // start at 1.
            int iCol = 1;
            for (int i = tColumn; i <= MAX_ASH_SIGNS; i++)
            {
                // Every header goes into row 2, the heading row already added above.
                gElements = 2;
                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tx.FontSize = HeaderFontSize;
                tx.FontFamily = Fonts.TextFamily08;
                tx.FontWeight = GetFontWeight(Fonts.TextStyle08);
                tx.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(tx, gElements);
                Grid.SetColumn(tx, iCol);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                tx.Margin = new Thickness(0, 0, BorderPadRight, 0);
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tx.Text = PlanetNames2[sortSign[i]];
                fGrid.Children.Add(tx);
                iCol += 1;
            }
            // After the loop iCol sits just past the last planet header. The two extra headers
            // take that column and the next one, which is 9 and 10 with 8 planets.
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tx.FontSize = HeaderFontSize;
            tx.FontFamily = Fonts.TextFamily08;
            tx.FontWeight = GetFontWeight(Fonts.TextStyle08);
            tx.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(tx, gElements);
            Grid.SetColumn(tx, iCol);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            tx.Margin = new Thickness(0, 0, BorderPadRight, 0);
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tx.Text = Latitudes[0];
            fGrid.Children.Add(tx);
            iCol += 1;
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tx.FontSize = HeaderFontSize;
            tx.FontFamily = Fonts.TextFamily08;
            tx.FontWeight = GetFontWeight(Fonts.TextStyle08);
            tx.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(tx, gElements);
            Grid.SetColumn(tx, iCol);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            tx.Margin = new Thickness(0, 0, BorderPadRight, 0);
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tx.Text = Latitudes[1];
            fGrid.Children.Add(tx);
            // Actual table in the body...!
            for (int i = 1; i <= 13; i++)
            {

                // For 13 rows below: the first set: Zodiac (Rasi) names...
                gElements++;
                fGrid.RowDefinitions.Add(new RowDefinition());
                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                tx.FontSize = LabelFontSize;
                tx.FontFamily = Fonts.TextFamily03;
                tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
                tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(tx, gElements);
                Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The rows run from house 1 to 12, using HouseNames[i - 1], and finish with the
                // Latitudes[3] row for i = 13.
                if (i < 13)
                {
                    tx.Text = HouseNames[i - 1];
                }
                else
                {
                    tx.Text = Latitudes[3];
                }
                fGrid.Children.Add(tx);

                // to add the main columns of table for Sarva_Ashta_Varga...
                iCol = 1;
                for (int j = tColumn; j <= MAX_ASH_SIGNS; j++)
                {
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tx.FontSize = CellFontSize;
                    tx.FontFamily = Fonts.TextFamily25;
                    tx.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    tx.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(tx, gElements);
                    Grid.SetColumn(tx, iCol);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    // This reads the same [planet][house] cell as the fixed layout, just placed at
                    // row i and column iCol instead.
                    tx.Text = DallaRa.GlobalFunction.ActiveSet.SarvAshtak[sortSign[j]][i].ToString();
                    fGrid.Children.Add(tx);
                    iCol += 1;
                }

                // For last two rows: to add the last two rows of table: 'ASCEND' and 'DSC'...
                for (int j = 8; j <= 9; j++)
                {
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tx.FontSize = CellFontSize;
                    tx.FontFamily = Fonts.TextFamily25;
                    tx.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    tx.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(tx, gElements);
                    Grid.SetColumn(tx, iCol);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Text = DallaRa.GlobalFunction.ActiveSet.SarvAshtak[j][i].ToString();
                    fGrid.Children.Add(tx);
                    iCol += 1;
                }

            }

            // In this layout the rule lines are drawn only together with the border. Without BordersEnabled
            // the bare grid goes straight into the Viewbox.
            if (BordersEnabled)
            {
                Border fbr = new Border();
                fbr.BorderThickness = new Thickness(1, 1, 1, 1);
                fbr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                fbr.CornerRadius = new CornerRadius(BorderRadius);
                // Reducing cols turns the count into the last column index, 10 or 9. The calls
                // below then pass cols + 1 back as the count.
                cols -= 1;
                AddVerticalRules(ref fGrid, 2, gElements + 1, cols);
                // With gElements at 15 this is {1, 2, 14}. Row 14 is the house-12 row, just above
                // the closing Latitudes[3] row.
                int[] fRows = { 1, 2, gElements - 1 };
                AddRowRules(ref fGrid, fRows, cols + 1, (fRows.Length));
                // The range runs from row 3, the first house row, to row 14.
                AddRangeRowRules(ref fGrid, 3, cols + 1, gElements - 1);

                // At the end assortment-must...!
                fbr.Child = fGrid;
                subBbox.Child = fbr;
                subGrid.Children.Add(subBbox);
                Page.Children.Add(subGrid);
            }
            else
            {
                // No rule lines are added on this path, so the unbordered table is plain cells
                // only.
                subBbox.Child = fGrid;
                subGrid.Children.Add(subBbox);
                Page.Children.Add(subGrid);
            }
        }
    }
}
