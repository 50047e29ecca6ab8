/*
 * Builds two printable tables and adds each to the control's Page panel: a twelve-row cusp table
 * with six columns, and a nine-column tara chakra table. Both methods follow the same path. They
 * reset BaseOffset, call ComputeScale for the target box and derive font sizes from the smaller
 * scale ratio. They then read localized header text, lay out an inner Grid and fill it from arrays
 * returned by a calculation object. Finally they optionally wrap it in a ruled Border and place it
 * in a Fill-stretched Viewbox inside an outer Grid positioned by margin. Both overwrite the same
 * shared fields (font sizes, HeaderTexts, BaseOffset), so values left by an earlier call do not
 * survive the next one.
 */
using System;



using System.Data;
using System.Text;
using System.IO.Compression;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Ink;
using System.Windows.Documents;
using DallaRa;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;
using System.Data.SQLite;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using PdfSharp.Drawing.BarCodes;
using System.Windows.Xps.Packaging;
using System.Printing;



namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Returns a reference to BaseSize itself, so reading LabelBaseSize gives BaseSize's value
        /// and writing through it would change BaseSize.
        /// </summary>
        ref int LabelBaseSize => ref BaseSize;

      
        /// <summary>
        /// Left and Top are converted with ScaleHorizontal and ScaleVertical before becoming the
        /// outer margin, while Right and Bottom are used unchanged. Width and Height are multiplied
        /// by WidthScale and HeightScale to size both grids.
        /// </summary>
        void BuildHouseGrid(double Left, double Right, double Top, double Bottom, double Width, double Height)
        {
            
            double ix;
            double iy, rat;
            
            
            
            // Cleared at the start of every build; BuildTaraChakraGrid does the same before its
            // own ComputeScale call.
            BaseOffset = 0;
            
            // ComputeScale runs before ScaleHorizontal, ScaleVertical, ScaleX and ScaleY are used,
            // so the margins, fonts and column widths below all follow this box's Width and
            // Height.
            ComputeScale(Width, Height);
            ix = ScaleHorizontal(Left);
            iy = ScaleVertical(Top);

            // Fonts scale by the smaller of the width and height ratios, so text fits the tighter
            // dimension. Column widths below use ScaleX alone, and the Viewbox absorbs any
            // mismatch.
            rat = ScaleX;
            if (ScaleX > ScaleY)
            {
                     rat = ScaleY;
            }
            // The cast truncates toward zero. Example: BaseSize 10, Padding 2 and rat 0.8 give 12
            // * 0.8 = 9.6, which becomes 9.
            SmallFontSize2 = (int)((BaseSize + Padding) * rat);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * rat);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * rat);
            CellFontSize = (int)((ValueBaseSize + Padding) * rat);
            // Used only for the degree column, where it turns each degree value into display text.
            CalculationHelpers formatter = new CalculationHelpers();
            
            Grid g1 = new Grid();
            g1.Width = Width * WidthScale;
            g1.Height = Height * HeightScale;
            string tmp = "";
            // Segment 4 of the PrnAstroHeader resource becomes this table's title once HeaderTexts
            // is rebuilt on the next line.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources);
            // Joins seven pieces with SegmentSeparator and splits them again, so HeaderTexts[0] is
            // the title and [1] to [6] are the six column headers. Each resource must yield enough
            // segments for the index taken from it, or the indexing throws.
            HeaderTexts = GlobalState.ExpandTemplateSegments(HeaderTexts[4] + GlobalState.SegmentSeparator + LanguageResources.GetString("tKPSignDetail") + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAstakvargaShodya"), ref LanguageResources)[0] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[4] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetCusp&Sub"), ref LanguageResources)[3] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetCusp&Sub"), ref LanguageResources)[4] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetCusp&Sub"), ref LanguageResources)[5], ref LanguageResources);
            // Starts at -1 and is incremented each time a row is added, so it always holds the
            // index of the newest row. Trace: title row 0, its second row 1, header row 2, houses
            // 1 to 12 in rows 3 to 14, ending at 14.
            int RowCount = -1;
            
            ColumnDefinition clmd;
            TextBlock txt;
            clmd = new ColumnDefinition();
            // Six columns, scaled by ScaleX: house, sign, degree and three sub-lord columns. The
            // count must stay 6 to match the header loop, the ColumnSpan of 6 and DI = 5 below.
            clmd.Width = new GridLength(50 * ScaleX);
            g1.ColumnDefinitions.Add(clmd);
            clmd = new ColumnDefinition();
            clmd.Width = new GridLength(40 * ScaleX);
            g1.ColumnDefinitions.Add(clmd);
            clmd = new ColumnDefinition();
            clmd.Width = new GridLength(65 * ScaleX);
            g1.ColumnDefinitions.Add(clmd);
            clmd = new ColumnDefinition();
            clmd.Width = new GridLength(35 * ScaleX);
            g1.ColumnDefinitions.Add(clmd);
            clmd = new ColumnDefinition();
            clmd.Width = new GridLength(35 * ScaleX);
            g1.ColumnDefinitions.Add(clmd);
            clmd = new ColumnDefinition();
            clmd.Width = new GridLength(35 * ScaleX);
            g1.ColumnDefinitions.Add(clmd);
            RowCount++;
            g1.RowDefinitions.Add(new RowDefinition());
            StackPanel stpl = new StackPanel();
            stpl.Orientation = System.Windows.Controls.Orientation.Vertical;
            stpl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // Outer one-cell grid that carries the position on Page through its margin and hosts
            // the Viewbox.
            Grid g2 = new Grid();
            g2.RowDefinitions.Add(new RowDefinition());
            g2.ColumnDefinitions.Add(new ColumnDefinition());
            
            // With Stretch.Fill the Viewbox scales the inner grid to the outer grid's size even
            // when the aspect ratio differs.
            System.Windows.Controls.Viewbox vbo = new System.Windows.Controls.Viewbox();
            vbo.Stretch = System.Windows.Media.Stretch.Fill;
            // Only the left and top values pass through the scaling helpers; the right and bottom
            // values are used as given.
            g2.Margin = new Thickness(ix, iy, Right, Bottom);
            g2.Width = Width * WidthScale;
            g2.Height = Height * HeightScale;
            g2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(vbo, 0);
            Grid.SetColumn(vbo, 0);
            vbo.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            vbo.Stretch = System.Windows.Media.Stretch.Fill;
            House_KP img = new House_KP();
            byte[] Planet_Index;
            Double[] Planet_Dgrs;
            byte[] Left_Sub;
            byte[] Left_Subsub;
            byte[] Right_Sub;
            byte[] Right_Subsub;
            
            // The loop reads entries 1 to 12 of Planet_Index, Planet_Dgrs, Left_Sub, Left_Subsub
            // and Right_Sub, so each needs at least 13 entries. Index 0 is never shown, and every
            // byte value must be a valid index into SignNames.
            img.CallCuspCalc(out Planet_Index, out Planet_Dgrs, out Left_Sub, out Left_Subsub, out Right_Sub, out Right_Subsub);

            
            
            //main table
            
            RowCount++;
            g1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            
            // Column where the title starts; the span below carries it across all six columns.
            int ac = 0;
            txt = new TextBlock();
            txt.FontSize = TitleFontSize2;
            txt.FontFamily = Fonts.TextFamily06;
            txt.FontWeight = GetFontWeight(Fonts.TextStyle06);
            txt.FontStyle = GetFontStyle(Fonts.TextStyle06);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txt, 0);
            Grid.SetColumn(txt, ac);
            Grid.SetColumnSpan(txt, 6);
            // The title covers rows 0 and 1, which is why two row definitions are added around it
            // before the header row.
            Grid.SetRowSpan(txt, 2);
            txt.Text = HeaderTexts[0];
            g1.Children.Add(txt);
            g1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            RowCount++;
           
            // Maps HeaderTexts[1] to [6] onto columns 0 to 5; index 0 is skipped because it is
            // already the title.
            for (int j = 0; j < 6; j++)
            {
                txt = new TextBlock();
                txt.FontSize = HeaderFontSize;
                txt.FontFamily = Fonts.TextFamily08;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle08);
               
                Grid.SetRow(txt, RowCount);
                Grid.SetColumn(txt, j);
                // Column 0 is centred to line up with the centred house numbers below it. The
                // other columns are left-aligned with a BorderPadLeft inset.
                if (j == 0)
                {
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                }
                else
                {
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                }
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                txt.Text = HeaderTexts[j+1];
                g1.Children.Add(txt);
            }
            // Runs k from 1 to 12 inclusive. Each pass adds one row, so house k lands in grid row
            // k + 2, for example house 1 in row 3.
            for (int k = 1; k <=12; k++)
            {
                g1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                RowCount++;
                txt = new TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.TextFamily25;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                
                Grid.SetRow(txt, RowCount);
                Grid.SetColumn(txt, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                // The house number is the loop counter itself, not a value from the calculation
                // arrays.
                txt.Text = k.ToString();
                g1.Children.Add(txt);

                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily05;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
               
                Grid.SetRow(txt, RowCount);
                Grid.SetColumn(txt, 1);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // The byte from Planet_Index selects the name shown; a value outside SignNames
                // would throw here.
                txt.Text = SignNames[Planet_Index[k]];
                g1.Children.Add(txt);

                // Writes the formatted text into tmp through the out parameter, and the next text
                // block shows it unchanged.
                formatter.FormatHourMinuteSecondRound(Planet_Dgrs[k], out tmp);
                txt = new TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.TextFamily25;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                
                Grid.SetRow(txt, RowCount);
                Grid.SetColumn(txt, 2);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txt.Text = tmp;
                g1.Children.Add(txt);

                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily05;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                
                Grid.SetRow(txt, RowCount);
                Grid.SetColumn(txt, 3);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // Columns 3, 4 and 5 are filled from Left_Sub, Left_Subsub and Right_Sub in that
                // order, each looked up in SignNames.
                txt.Text = SignNames[Left_Sub[k]];
                g1.Children.Add(txt);

               

                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily05;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                
                Grid.SetRow(txt, RowCount);
                Grid.SetColumn(txt, 4);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txt.Text = SignNames[Left_Subsub[k]];
                g1.Children.Add(txt);

               

                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily05;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                
                Grid.SetRow(txt, RowCount);
                Grid.SetColumn(txt, 5);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txt.Text = SignNames[Right_Sub[k]];
                g1.Children.Add(txt);
            }
            // Border and rules are drawn only when BordersEnabled is set. BordersEnabled is static, so the
            // setting is shared by every LeoPrinting instance.
            if (BordersEnabled)
            {
                // The Border wraps the inner grid only in this branch, so without borders the
                // table has no outline.
                Border brd = new Border();
                brd.BorderThickness = new Thickness(1, 1, 1, 1);
                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brd.CornerRadius = new CornerRadius(BorderRadius);
                // DI is the last column index, 5 for six columns. The helpers here receive start
                // row 2, RowCount + 1 = 15, DI = 5 and DI + 1 = 6, all of which follow from this
                // layout and must change with it.
                int DI = 5;
                AddVerticalRules(ref g1, 2, RowCount + 1, DI);
                // Rows 1 and 2 are passed as an explicit list to AddRowRules, separately from the
                // data rows.
                int[] VAks =  { 1 ,2 };
                AddRowRules(ref g1, VAks, DI + 1, 2);
                // Covers rows 3 to RowCount (14 here), the twelve house rows.
                AddRangeRowRules(ref g1, 3, DI + 1, RowCount);
                brd.Child = g1;
                vbo.Child = brd;
            }
            else
            {
                // Without borders the grid goes straight into the Viewbox and no rule helpers are
                // called.
                vbo.Child = g1;
            }
            
            g2.Children.Add(vbo);
            // Appends to Page without removing anything, so each call adds another table.
            Page.Children.Add(g2);
            
            

        }

        

        /// <summary>
        /// Uses the same margin and size handling as BuildHouseGrid, but lays out nine equal
        /// columns: a title, a header row from StarNames and three data rows from the tara chakra
        /// calculation.
        /// </summary>
        void BuildTaraChakraGrid(double Left, double Right, double Top, double Bottom, double Width, double Height)
        {

            double ix;
            double iy, rat;



            BaseOffset = 0;

            ComputeScale(Width, Height);
            ix = ScaleHorizontal(Left);
            iy = ScaleVertical(Top);

            rat = ScaleX;
            if (ScaleX > ScaleY)
            {
                rat = ScaleY;
            }
            SmallFontSize2 = (int)((BaseSize + Padding) * rat);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * rat);
            // Because LabelBaseSize aliases BaseSize, this always equals SmallFontSize2. It is
            // stored in a shared field and not read in this method.
            LabelFontSize = (int)((LabelBaseSize + Padding) * rat);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * rat);
            CellFontSize = (int)((ValueBaseSize + Padding) * rat);

            Grid g1 = new Grid();
            g1.Width = Width * WidthScale;
            g1.Height = Height * HeightScale;
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources);
            // Segment 5 of PrnAstroHeader becomes the title. Only HeaderTexts[0] is read here,
            // because the column headers come from StarNames.
            HeaderTexts = GlobalState.ExpandTemplateSegments(HeaderTexts[5] + GlobalState.SegmentSeparator + LanguageResources.GetString("AstroTaraNm1"), ref LanguageResources);
            // Trace: title rows 0 and 1, header row 2, then Janma_Tara, Upa_Tara and Right_Sub
            // rows 3, 4 and 5, so it ends at 5.
            int RowCount = -1;

            ColumnDefinition clmd;
            TextBlock txt;
            clmd = new ColumnDefinition();
            clmd.Width = new GridLength(65 * ScaleX);
            g1.ColumnDefinitions.Add(clmd);
            clmd = new ColumnDefinition();
            clmd.Width = new GridLength(65 * ScaleX);
            g1.ColumnDefinitions.Add(clmd);
            clmd = new ColumnDefinition();
            clmd.Width = new GridLength(65 * ScaleX);
            g1.ColumnDefinitions.Add(clmd);
            clmd = new ColumnDefinition();
            clmd.Width = new GridLength(65 * ScaleX);
            g1.ColumnDefinitions.Add(clmd);
            clmd = new ColumnDefinition();
            clmd.Width = new GridLength(65 * ScaleX);
            g1.ColumnDefinitions.Add(clmd);
            clmd = new ColumnDefinition();
            clmd.Width = new GridLength(65 * ScaleX);
            g1.ColumnDefinitions.Add(clmd);
            clmd = new ColumnDefinition();
            clmd.Width = new GridLength(65 * ScaleX);
            g1.ColumnDefinitions.Add(clmd);
            clmd = new ColumnDefinition();
            clmd.Width = new GridLength(65 * ScaleX);
            g1.ColumnDefinitions.Add(clmd);
            clmd = new ColumnDefinition();
            clmd.Width = new GridLength(65 * ScaleX);
            g1.ColumnDefinitions.Add(clmd);
            RowCount++;
            g1.RowDefinitions.Add(new RowDefinition());
            StackPanel stpl = new StackPanel();
            stpl.Orientation = System.Windows.Controls.Orientation.Vertical;
            stpl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Grid g2 = new Grid();
            g2.RowDefinitions.Add(new RowDefinition());
            g2.ColumnDefinitions.Add(new ColumnDefinition());

            System.Windows.Controls.Viewbox vbo = new System.Windows.Controls.Viewbox();
            g2.Margin = new Thickness(ix, iy, Right, Bottom);
            g2.Width = Width * WidthScale;
            g2.Height = Height * HeightScale;
            g2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(vbo, 0);
            Grid.SetColumn(vbo, 0);
            vbo.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            vbo.Stretch = System.Windows.Media.Stretch.Fill;
            Teva img = new Teva();
            byte[] Upa_Tara, Janma_Tara, Right_Sub;
            // The out order is Janma_Tara, then Upa_Tara, then Right_Sub. Each array is read at
            // indexes 0 to 8, so it needs at least nine entries, and each byte must index
            // NakshatraNames3.
            img.CallTaraChakraCalc(out Janma_Tara, out Upa_Tara, out Right_Sub);
            
            //main table

            RowCount++;
            g1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

            txt = new TextBlock();
            txt.FontSize = TitleFontSize2;
            txt.FontFamily = Fonts.TextFamily06;
            txt.FontWeight = GetFontWeight(Fonts.TextStyle06);
            txt.FontStyle = GetFontStyle(Fonts.TextStyle06);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txt, 0);
            Grid.SetColumn(txt, 0);
            // Spans all nine columns and, as in the cusp table, rows 0 and 1.
            Grid.SetColumnSpan(txt, 9);
            Grid.SetRowSpan(txt, 2);
            txt.Text = HeaderTexts[0];
            g1.Children.Add(txt);
            g1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            RowCount++;

            // Unlike the cusp table, every header here is left-aligned with the BorderPadLeft
            // inset, including column 0.
            for (int j = 0; j < 9; j++)
            {
                txt = new TextBlock();
                txt.FontSize = HeaderFontSize;
                txt.FontFamily = Fonts.TextFamily08;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle08);

                Grid.SetRow(txt, RowCount);
                Grid.SetColumn(txt, j);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // Header names come from StarNames[0] to [8], one per column.
                txt.Text = StarNames[j];
                g1.Children.Add(txt);
            }
            g1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            RowCount++;
            // Fills row 3 from Janma_Tara, one nakshatra name per column.
            for (int k = 0; k < 9; k++)
            {


                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily05;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(txt, RowCount);
                Grid.SetColumn(txt, k);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txt.Text = NakshatraNames3[Janma_Tara[k]];
                g1.Children.Add(txt);


            }
            g1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            RowCount++;
            // Fills row 4 from Upa_Tara.
            for (int l = 0; l < 9; l++)
            {


                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily05;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(txt, RowCount);
                Grid.SetColumn(txt, l);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txt.Text = NakshatraNames3[Upa_Tara[l]];
                g1.Children.Add(txt);
            }

            g1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            RowCount++;
            // Fills row 5 from Right_Sub.
            for (int m = 0; m < 9; m++)
            {


                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily05;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(txt, RowCount);
                Grid.SetColumn(txt, m);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txt.Text = NakshatraNames3[Right_Sub[m]];
                g1.Children.Add(txt);
            }
            if (BordersEnabled)
            {
                Border brd = new Border();
                brd.BorderThickness = new Thickness(1, 1, 1, 1);
                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brd.CornerRadius = new CornerRadius(BorderRadius);
                // DI is 8, the last of nine column indexes. With RowCount at 5, the helpers get
                // start row 2, RowCount + 1 = 6 and DI + 1 = 9.
                int DI = 8;
                AddVerticalRules(ref g1, 2, RowCount + 1, DI);
                int[] VAks = { 1, 2 };
                AddRowRules(ref g1, VAks, DI + 1, 2);
                // Covers rows 3 to 5, the three data rows.
                AddRangeRowRules(ref g1, 3, DI + 1, RowCount);
                brd.Child = g1;
                vbo.Child = brd;
            }
            else
            {
                vbo.Child = g1;
            }

            g2.Children.Add(vbo);
            // Like the cusp table, this is appended to Page, so repeated calls stack additional
            // tables.
            Page.Children.Add(g2);



        }



    }
}
