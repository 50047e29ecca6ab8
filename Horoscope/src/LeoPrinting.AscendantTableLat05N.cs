/*
 * Builds one printable page that holds an ascendant table for latitude 05:00N as a WPF element
 * tree, and appends it to Page. BuildTablePage2 sizes its fonts from the smaller of ScaleX and
 * ScaleY. It lays out a seven-column grid with a title, a subtitle naming the latitude and 32
 * table rows. It fills those rows from two arrays that Panchang.CallAscTableReportForPrint returns
 * for a fixed date and place. Before that call it saves GlobalFunction.OptAyanamsaIndex, switches
 * it to 7 and replaces GlobalFunction.ActiveSet with its own SetClass. Only the ayanamsa index is
 * written back, at the very end.
 */
using DallaRa;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Drawing.Printing;
using System.Printing;
using System.Resources;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the page from margins and a page size. width and height, multiplied by WidthScale
        /// and HeightScale, size both the table grid and the outer grid that positions it.
        /// </summary>
        private void BuildTablePage2(double left, double right, double top, double bottom, double width, double height)
        {
            double unscaledLeft = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // StartPage and ComputeScale run before any scaled value is read. ScaleX and ScaleY
            // feed the font ratio and column widths below, and they are read only after
            // ComputeScale.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);
            double scaledLeft = ScaleHorizontal(unscaledLeft);
            double scaledTop = ScaleVertical(top);
            
            // The scale factor follows ScaleX but never exceeds ScaleY.
            double fontratio = ScaleX;
            
            if (fontratio > ScaleY) fontratio = ScaleY;

            // Only ChartType 0 and 11 take the else branch. The int cast truncates: with BaseSize
            // 10, Padding 0 and fontratio 0.9, CellFontSize here is (10 + 1) × 0.9 = 9.9, stored
            // as 9, while the else branch gives (10 + 3) × 0.9 = 11.7, stored as 11.
            // TitleFontSize2 is based on TitleBaseSize here but on BaseSize in the else branch.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * fontratio);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * fontratio);
                TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * fontratio);
                CellFontSize = (int)((BaseSize + 1 + Padding) * fontratio);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * fontratio);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * fontratio);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontratio);
                CellFontSize = (int)((BaseSize + 3 + Padding) * fontratio);
            }

            // calc turns the raw numbers in ATRec and dd into the text printed in the table cells.
            CalculationHelpers calc = new CalculationHelpers();

            Grid grid = new Grid();
            grid.Width = width * WidthScale;
            grid.Height = height * HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            // Column 0 holds the minute labels and columns 1–6 the table. With ScaleX = 1 the grid
            // is 40 + 6 × 100 = 640 units wide before the Viewbox scales it.
            column.Width = new GridLength(40 * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(100 * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(100 * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(100 * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(100 * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(100 * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(100 * ScaleX);
            grid.ColumnDefinitions.Add(column);

            // indx tracks the index of the last row added to grid. Starting at -1, the next two
            // increments make it 0 and then 1, so the title spans rows 0 and 1.
            int indx = -1;

            // pGrid is a one-cell outer grid whose margin places the scaled table on the page.
            Grid pGrid = new Grid();
            pGrid.RowDefinitions.Add(new RowDefinition());
            pGrid.ColumnDefinitions.Add(new ColumnDefinition());
            
            Viewbox viewbox = new Viewbox();            
            // Only left and top pass through the scaling helpers; rightMargin and bottomMargin are
            // the raw arguments.
            pGrid.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            pGrid.Width = width * WidthScale;
            pGrid.Height = height * HeightScale;
            pGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill scales the table non-uniformly to fill the Viewbox in both directions,
            // so the grid's own column widths and row heights only set proportions.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            LeoPrinting ers = this;
            string[] hdg;
            string[] hdg1;
            string[] img;
            int sri;
            String t2 = "";
            int ph;
            Border border;
            int prow;
            int pcol, j, i;
            Run run;
            string res;
            Panchang panchang;
            DtType dt;
            SetClass world;
            TmType tm;
            byte ayanamsapref;
            // Latitudes and hdg hold one entry each. Latitudes[0] is parsed twice below: once for
            // the subtitle's direction label and once as the calculation latitude. hdg[0] is the
            // latitude text printed in the subtitle.
            ers.Latitudes = new string[] { "05:00N" };
            hdg = new string[] { "05:00" };
            hdg1 = new string[] { "" };
            img = new string[] { "" };
            sri = 0;
            t2 = "";
            ph = 7;

            // Only ChartType 0 gets the English title. Every other ChartType, 11 included, gets
            // the else-branch string, shown in the same TextFamily08 font.
            if (ChartType == 0)
            {
                t2 = "Ascendent Table- Based on Sidereal Time";
                hdg1 = new string[] { "" };
                img = new string[] { "" };
            }
            else
            {
                t2 = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                hdg1 = new string[] { "" };
                img = new string[] { "" };
            }
            grid.RowDefinitions.Add(new RowDefinition());
            indx++;

            grid.RowDefinitions.Add(new RowDefinition());
            indx = indx + 1;

            TextBlock textblock;

            // The title sits at row indx - 1 = 0 and spans two rows and all seven columns.
            textblock = new TextBlock();
            textblock.FontSize = TitleFontSize;
            textblock.FontFamily = Fonts.TextFamily08;
            textblock.FontWeight = FontWeights.Bold;
            textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(textblock, indx - 1);
            Grid.SetRowSpan(textblock, 2);
            Grid.SetColumn(textblock, 0);
            Grid.SetColumnSpan(textblock, 7);
            textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textblock.Text = t2;
            grid.Children.Add(textblock);

            prow = 0;
            panchang = new Panchang();
            dt = new DtType();
            world = new SetClass();
            // The Astronomy object is created on first use and kept in the field.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            tm = new TmType();

            // The user's ayanamsa index is saved and index 7 is forced while the table is
            // computed. The saved value is written back as the method's last step.
            ayanamsapref = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;


            grid.RowDefinitions.Add(new RowDefinition());
            indx = indx + 1;
            // Rows 2 and 3 get a fixed height of 16 × ScaleY. All other rows keep the default star
            // height and share the remaining space equally.
            grid.RowDefinitions[indx].Height = new GridLength(Convert.ToDouble(16 * ScaleY));

            grid.RowDefinitions.Add(new RowDefinition());
            indx = indx + 1;
            grid.RowDefinitions[indx].Height = new GridLength(Convert.ToDouble(16 * ScaleY));


            // The subtitle takes rows 2–3 (indx is 3 here, so indx - 1 = 2). It is made of runs:
            // element 7 of the expanded lBirthDetails resource, the latitude text, the direction
            // name, and two optional runs.
            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(textblock, indx - 1);
            Grid.SetRowSpan(textblock, 2);
            Grid.SetColumn(textblock, 0);
            Grid.SetColumnSpan(textblock, 7);
            textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            
            run = new Run();
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            run.FontFamily = Fonts.TextFamily11;
            run.FontSize = TitleFontSize2;
            run.FontWeight = FontWeights.Bold;            
            textblock.Inlines.Add(run);
            run = new Run();
            run.Text = " " +
              hdg[0] + " ";
            run.FontFamily = Fonts.TextFamily25;

            // The latitude run is 4 points smaller except for ChartType 0 and 11; a TitleFontSize2
            // of 14 would become 10.
            if (ChartType == 0 || ChartType == 11)
            {
                run.FontSize = TitleFontSize2;
            }
            else run.FontSize = TitleFontSize2 - 4;

            run.FontWeight = FontWeights.Bold;
            textblock.Inlines.Add(run);
            run = new Run();
            // This first SetClass is used only to parse Latitudes[0]. Its Direction, mapped by
            // DirectionLbl and cast to int, picks the entry from the expanded
            // DirectionLabelsFullNm resource.
            world.Latitude.StrToLatLongType(Latitudes[0]);
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int) GlobalFunction.DirectionLbl(world.Latitude.Direction)];
            
            run.FontFamily = Fonts.TextFamily11;
            run.FontSize = TitleFontSize2;
            run.FontWeight = FontWeights.Bold;
            textblock.Inlines.Add(run);

            // img[0] and hdg1[0] are both set to an empty string above, so neither optional run is
            // added on this page.
            if (img[0] != "")
            {
                run = new Run();
                run.Text = separatorText + " " + img[0];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                textblock.Inlines.Add(run);
            }
            if (hdg1[0] != "")
            {
                run = new Run();
                run.Text = " " +
                    hdg1[0];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = SmallFontSize2 + 1;
                textblock.Inlines.Add(run);
            }
               
            grid.Children.Add(textblock);

            // A childless Border with only a top thickness collapses to that thickness. Aligned to
            // the bottom, it becomes a 0.25-unit rule along the bottom of row 3, under the
            // subtitle.
            border = new Border();
            border.BorderThickness = new Thickness(0, .25, 0, 0);
            border.CornerRadius = new CornerRadius(BorderRadius);

            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(border, indx);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            grid.Children.Add(border);

            // outer holds the three text segments of the label row used when ChartType is not 0.
            string[] outer = new string[3] { "jk", "d", "fo" };
            // The 32 rows are four blocks of eight rows each (a time row, a label row and six
            // value rows). All six table columns share them, so the table occupies rows 4 to 35.
            for (i = 0; i < 32; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
            }
            indx = indx + 1;
            // prow is 4 here. Each table column resets indx to it, so every column writes into the
            // same 32 rows.
            prow = indx;   //row for start of Ascendent time

            // The header of column 0, in row 4, is element 1 of the expanded PanchHMS resource; it
            // sits above the minute labels.
            textblock = new TextBlock();
            textblock.FontSize = SmallFontSize2;
            textblock.FontFamily = Fonts.TextFamily06;
            textblock.FontWeight = FontWeights.Bold;
            textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(textblock, indx);
            Grid.SetColumn(textblock, 0);
            textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textblock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
            grid.Children.Add(textblock);
            // A fresh SetClass replaces the one used for the subtitle. Its date, time, longitude
            // and zone are fixed values. Its 00:00N latitude is overwritten a few lines later by
            // Latitudes[0], so the place used is 05:00N.
            world = new SetClass();
            world.DOB.StrToDtType("01/01/2001");
            world.TOB.StrToTmType("00:00:00");
            world.Latitude.StrToLatLongType("00:00N");
            world.Longitude.StrToLatLongType("82:30E");
            world.Zone.StrToLatLongType("82:30E");
            world.City = "Delhi";
            world.Country = "India";
            world.TCor = 0;

            world.Latitude.StrToLatLongType(Latitudes[0]);
            // ActiveSet is pointed at world before Astronomy.SetAstroData and
            // CallAscTableReportForPrint are called. This method does not put the previous
            // ActiveSet back.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = world;
            Astronomy.SetAstroData();
            // dt is filled by converting world.DOB to its string form and parsing that string.
            dt.StrToDtType(world.DOB.DateToStr());
            double[] ATRec = null;
            double[] dd = null;
            // ATRec supplies the time shown at the top of each block and dd the six values beneath
            // it. Both are indexed by icnt, so ATRec is read at 0, 6, 12, … 138 and dd at 0
            // through 143. The arrays must hold at least 139 and 144 entries.
            panchang.CallAscTableReportForPrint(dt, out ATRec, out dd);
            int icnt = 0;
            // The table fills down one column before moving right. Column 1 takes icnt 0–23,
            // column 2 takes 24–47, and so on, up to column 6 with 120–143.
            for (pcol = 1; pcol <= 6; pcol++)
            {
                indx = prow;
                sri = pcol;
                // Each j is one eight-row block starting at prow + 8 × j; for example, block j = 2
                // of any column starts at row 4 + 16 = 20.
                for (j = 0; j <= 3; j++)
                {
                    textblock = new TextBlock();
                    textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    Grid.SetRow(textblock, indx);
                    Grid.SetColumn(textblock, sri);
                    textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                  
                    // The ATRec value is formatted, parsed back into tm, and only tm.Hour is
                    // printed, followed by the first TimeUnitLabels entry in a smaller font.
                    res = calc.FormatMinuteSecondRounded(ATRec[icnt]);
                   
                    tm.StrToTmType(res);
                    run = new Run(tm.Hour.ToString() + " ");
                    run.FontSize = CellFontSize;
                    run.FontWeight = FontWeights.Bold;
                    run.FontFamily = Fonts.TextFamily25;
                    textblock.Inlines.Add(run);
                    
                    run = new Run();
                   
                    run.Text = TimeUnitLabels[0];
                    
                    run.FontSize = SmallFontSize2;
                    run.FontWeight = FontWeights.Bold;
                    run.FontFamily = Fonts.TextFamily05;
                    textblock.Inlines.Add(run);
                    grid.Children.Add(textblock);

                    // Each time row gets full-width rules at its top and bottom edges, spanning
                    // all seven columns. Every column pass draws them again over the same rows.
                    border = new Border();
                    border.BorderThickness = new Thickness(0, .25, 0, 0);
                    border.CornerRadius = new CornerRadius(BorderRadius);

                    border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    Grid.SetRow(border, indx);
                    Grid.SetColumn(border, 0);
                    Grid.SetColumnSpan(border, 7);

                    grid.Children.Add(border);
                    border = new Border();
                    border.BorderThickness = new Thickness(0, .25, 0, 0);
                    border.CornerRadius = new CornerRadius(BorderRadius);

                    border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    
                    border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    Grid.SetRow(border, indx);
                    Grid.SetColumn(border, 0);
                    Grid.SetColumnSpan(border, 7);
                    grid.Children.Add(border);
                    indx++;

                    // The label row under the time depends on ChartType. For 0 it is three
                    // colon-separated marks, with the second and fourth runs superscript at half
                    // of CellFontSize. Otherwise it is the three outer strings in TextFamily06,
                    // one point below SmallFontSize2.
                    if (ChartType == 0)
                    {
                        textblock = new TextBlock();
                        textblock.FontSize = CellFontSize;
                        textblock.FontFamily = Fonts.TextFamily25;
                        textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(textblock, indx);
                        Grid.SetColumn(textblock, pcol);
                        textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        run = new Run("s  :  ");
                        run.BaselineAlignment = BaselineAlignment.Center;
                        run.FontSize = CellFontSize;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        textblock.Inlines.Add(run);
                        run = new Run("o");
                        run.BaselineAlignment = BaselineAlignment.Superscript;
                        run.FontSize = CellFontSize * .5;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        textblock.Inlines.Add(run);
                        run = new Run("  :  ");
                        run.BaselineAlignment = BaselineAlignment.Center;
                        run.FontSize = CellFontSize;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        textblock.Inlines.Add(run);
                        run = new Run("'");
                        run.BaselineAlignment = BaselineAlignment.Superscript;
                        run.FontSize = CellFontSize * .5;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        textblock.Inlines.Add(run);
                        grid.Children.Add(textblock);
                    }
                    else
                    {
                        textblock = new TextBlock();
                        textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(textblock, indx);
                        Grid.SetColumn(textblock, pcol);
                        textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        run = new Run();
                        run.Text = outer[0];
                        run.FontSize = SmallFontSize2 - 1;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily06;
                        textblock.Inlines.Add(run);
                        run = new Run(" : ");
                        run.FontSize = CellFontSize - 1;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        textblock.Inlines.Add(run);
                        run = new Run();
                        run.Text = outer[1];
                        run.FontSize = SmallFontSize2 - 1;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily06;
                        textblock.Inlines.Add(run);
                        run = new Run(" : ");
                        run.FontSize = CellFontSize - 1;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        textblock.Inlines.Add(run);
                        run = new Run();
                        run.Text = outer[2];
                        run.FontSize = SmallFontSize2 - 1;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily06;
                        textblock.Inlines.Add(run);
                        grid.Children.Add(textblock);
                    }

                    // Six value rows follow the label row, one for each i, each advancing indx
                    // before it is filled.
                    for (i = 0; i < 6; i++)
                    {
                        indx = indx + 1;

                        // Minute labels in column 0 are written only on the first column's pass,
                        // because later columns reuse the same rows. i × 10 formatted with D2
                        // gives 00, 10, 20, 30, 40 and 50.
                        if (sri == 1)
                        {
                            textblock = new TextBlock();
                            textblock.FontSize = CellFontSize;
                            textblock.FontFamily = Fonts.TextFamily25;
                            textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                            Grid.SetRow(textblock, indx);
                            Grid.SetColumn(textblock, 0);
                            textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            textblock.Text = String.Format("{0:D2}", i * 10);
                            grid.Children.Add(textblock);
                        }
                        // icnt is incremented right after its dd value is read. That increment is
                        // what moves the next block's ATRec index on by six.
                        res = calc.FormatZodiacPosition(dd[icnt]);
                        icnt = icnt + 1;
                        textblock = new TextBlock();
                        textblock.FontSize = CellFontSize;
                        textblock.FontFamily = Fonts.TextFamily25;
                        textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        Grid.SetRow(textblock, indx);
                        Grid.SetColumn(textblock, sri);
                        textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        textblock.Text = res;
                        grid.Children.Add(textblock);

                    }


                    // Steps past the last value row, so the next block starts eight rows after the
                    // previous one.
                    indx = indx + 1;
                }
                // After all four blocks indx is prow + 32, so these vertical rules span rows 4 to
                // 35. Column 0's right-hand rule is added once, on the first pass; each table
                // column gets its own right-hand rule on its pass.
                if (sri == 1)
                {
                    border = new Border();
                    border.BorderThickness = new Thickness(.25, 0, 0, 0);

                    border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    Grid.SetRow(border, prow);
                    Grid.SetColumn(border, 0);
                    Grid.SetRowSpan(border, indx - prow);
                    grid.Children.Add(border);
                }
                border = new Border();
                border.BorderThickness = new Thickness(.25, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, prow);
                Grid.SetColumn(border, sri);
                Grid.SetRowSpan(border, indx - prow);
                grid.Children.Add(border);
            }
            // A 0.5-unit rule along the top of row 2 closes the area above the subtitle.
            border = new Border();
            border.BorderThickness = new Thickness(0, .5, 0, 0);
            border.CornerRadius = new CornerRadius(BorderRadius);

            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            grid.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0, 0.5, 0, .5);
            border.CornerRadius = new CornerRadius(BorderRadius);

            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(border, (indx + 1));
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            grid.Children.Add(border);

            // Outer frame: when BordersEnabled is false, left and right lines are drawn from row 2 down.
            // When BordersEnabled is true, border1 draws a full rounded frame around the grid instead.
            if (BordersEnabled == false)
            {
                border = new Border();
                border.BorderThickness = new Thickness(.5, 0, .5, 0);

                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, indx + 1);
                grid.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(.5, 0, .5, 0);

                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 14);
                Grid.SetRowSpan(border, indx + 1);
                grid.Children.Add(border);

            }

            // border1 wraps the grid in every case. When BordersEnabled is false, its
            // BorderThickness keeps the WPF default of zero and nothing is drawn.
            Border border1 = new Border();
            if (BordersEnabled == true)
            {
                border1.BorderThickness = new Thickness(1, 1, 1, 1);

                border1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border1.CornerRadius = new CornerRadius(BorderRadius);
            }
            // The rule helpers run only after every cell is placed, and they receive the final
            // indx. grid is passed to them by ref.
            ph = 9;
            AddVerticalRules(ref grid, 4, (indx + 1), ph);
            AddRowRules(ref grid, new int[] { 1, 2, 3 }, (ph + 1), 3);
            AddRangeRowRules(ref grid, 5, (ph + 1), (indx));
            AddVerticalRulesAt(ref grid, 3, new int[] { 17, 20, 23 }, 1);

            // Nesting order: grid goes inside border1, border1 inside the Viewbox, the Viewbox in
            // pGrid's single cell, and pGrid onto Page.
            border1.Child = grid;
            viewbox.Child = border1;

            pGrid.Children.Add(viewbox);
            Page.Children.Add(pGrid);
            // Writes back the ayanamsa index saved before the table was computed.
            GlobalFunction.OptAyanamsaIndex = ayanamsapref;

        }
    }
}
