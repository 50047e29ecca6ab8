/*
 * Builds two printable Ashtakavarga tables as WPF grids, one with wide columns and one with
 * narrow, and appends each to the Page panel. Both methods follow the same path: derive font sizes
 * from the smaller of ScaleX and ScaleY, create fourteen columns, get a planet display order from
 * Astronomy.CallAshtakVargaCalc, then fill a title, a house header row, one row per selected
 * planet and a total row from ActiveSet.Ekadhipatya. The OptAshtakVarga and OptAstPlanetOrd
 * settings choose which display positions become planet rows. Each call rewrites shared fields
 * such as the font sizes, BaseOffset and Latitudes, so later readers of those fields see the
 * values from the most recent call. The finished grid sits in a Viewbox inside a sized, positioned
 * outer grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using DallaRa;
using System.Resources;

using Microsoft.Win32;
using Point = System.Windows.Point;

using System.Data;
using System.Windows.Interop;
using Size= System.Windows.Size;

using System.Data.SQLite;
using System.Windows.Media.Animation;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    ///
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        #region Shodsha

        /// <summary>
        /// Builds the wide Ashtakavarga table and adds it to Page. The rows are a two-row title,
        /// the house header, one row per shown planet and a total row. The columns are planet
        /// labels, twelve houses and a total. Rules and the frame are added only when BordersEnabled is set.
        /// </summary>
        void RenderAshtakVargaWide(double left, double right, double top, double bottom, double widthUnits, double heightUnits)
        {
            #region Variables
            double leftValue = (double)left;
            double rightValue = (double)right;
            double bottomValue = (double)bottom;
            // BaseOffset is zeroed and ComputeScale is called before ScaleX, ScaleY,
            // ScaleHorizontal or ScaleVertical is read below, so these two steps must stay first.
            BaseOffset = 0;

            ComputeScale(widthUnits, heightUnits);


            double leftOffset = ScaleHorizontal(leftValue);
            double topOffset = ScaleVertical(top);

            // Fonts scale by the smaller of the two axes: with ScaleX 1.2 and ScaleY 0.9, scale is
            // 0.9.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
                scale = ScaleY;
            // Each size adds Padding to a base value, multiplies by scale and is truncated by the
            // int cast; a sum of 14 at scale 0.9 gives 12.6, stored as 12. These are fields, so
            // they keep these values after the method returns.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);


            CellFontSize = (int)((ValueBaseSize + Padding) * scale);



            // The table grid gets the same width and height as the outer bigchar grid, and the
            // Viewbox then fits it to that box.
            Grid main = new Grid
            {

                Width = widthUnits * WidthScale,
                Height = heightUnits * HeightScale,
            };

            // There are fourteen columns: a wider label column, then twelve house columns and one
            // total column of equal width, all proportional to ScaleX. The title span of 14 and the
            // loop bound of 13 depend on this count.
            ColumnDefinition cd = new ColumnDefinition();
            // The label column is 55 and each data column 45, times ScaleX; at ScaleX 1 the
            // columns total 55 + 13 × 45 = 640.
            cd.Width = new GridLength(55 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(45 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(45 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(45 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(45 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(45 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(45 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(45 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(45 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(45 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(45 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(45 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(45 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(45 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            #endregion

            #region Title text block


            TextBlock text;
            // row starts at -1 and is advanced once per added RowDefinition, so it holds the index
            // of the newest row; the first increment makes it 0.
            int row = -1;

            main.RowDefinitions.Add(new RowDefinition());
            row++;

            #endregion

            #region const/temp

            // bigchar is the outer one-cell grid placed on Page; its margin and size position the
            // table, and the Viewbox in its single cell holds the table.
            Grid bigchar = new Grid();
            bigchar.RowDefinitions.Add(new RowDefinition());
            bigchar.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox = new Viewbox
            {

            };


            // Left and top pass through ScaleHorizontal and ScaleVertical, while right and bottom
            // are applied as given.
            bigchar.Margin = new Thickness(leftOffset, topOffset, rightValue, bottomValue);
            bigchar.Width = widthUnits * WidthScale;
            bigchar.Height = heightUnits * HeightScale;

            bigchar.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill lets the Viewbox scale width and height independently, so the table
            // fills the box even when its aspect differs from the grid's.
            viewbox.Stretch = Stretch.Fill;

            Byte[] totals, order;
            Astronomy astronomy = new Astronomy();
            // order maps each display position to the planet index used both for the label and for
            // the Ekadhipatya row, so a name and its numbers always come from the same index.
            astronomy.CallAshtakVargaCalc(out totals, out order);



            #endregion
            // A second row is added so the title can span rows 0 and 1; row is now 1.
            main.RowDefinitions.Add(new RowDefinition());
            row++;

            text = new TextBlock
            {
                FontSize = (double)TitleFontSize2,
                FontFamily = Fonts.TextFamily06,
                FontWeight = GetFontWeight(Fonts.TextStyle06),
                FontStyle = GetFontStyle(Fonts.TextStyle06),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
            };


            // Because row is 1, row - 1 places the title at row 0, and the span of 2 covers both
            // title rows.
            Grid.SetRow(text, (int)(row - 1));
            Grid.SetRowSpan(text, 2);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 14);
            // The title is the segment at index 4 returned by ExpandTemplateSegments for the
            // PrnAshtakTableStr resource.
            text.Text =  GlobalState.ExpandTemplateSegments( LanguageResources.GetString("PrnAshtakTableStr"), ref LanguageResources)[4];
            main.Children.Add(text);
            // This is row 2, the house header row; the column loop below resets row to 2 to put
            // its headers here.
            main.RowDefinitions.Add(new RowDefinition());
            row++;
            // Latitudes is a shared field overwritten on each call; index 2 labels the total row
            // and index 3 heads the total column.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAstakvarga"), ref LanguageResources);

            // firstPlanet and lastPlanet are inclusive display positions into order, not planet
            // indices; the default 0..7 gives eight planet rows.
            byte firstPlanet = 0;
            byte lastPlanet = 7;

            #region optasrorder
            // With OptAshtakVarga off all eight positions are shown, whatever OptAstPlanetOrd
            // holds.
            if (DallaRa.GlobalFunction.ActiveSet.OptAshtakVarga == false)
            {
                firstPlanet = 0;
                lastPlanet = 7;
            }
            else if (DallaRa.GlobalFunction.ActiveSet.OptAstPlanetOrd == 1)
            {
                // When OptAstPlanetOrd is 1, position 0 is dropped, leaving seven rows for
                // positions 1 to 7.
                firstPlanet = 1;
                lastPlanet = 7;

            }
            else
            {
                // Any other OptAstPlanetOrd value drops position 7, leaving seven rows for
                // positions 0 to 6.
                firstPlanet = 0;
                lastPlanet = 6;
            }
            #endregion

            // Label rows start at index 3, after the two title rows and the header row; eight
            // planets fill rows 3 to 10, seven fill rows 3 to 9.
            for (byte planet = firstPlanet; planet <= lastPlanet; planet++)
            {
                main.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock();
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                text.FontSize = (double)LabelFontSize;
                text.FontFamily = Fonts.TextFamily03;
                text.FontWeight = GetFontWeight(Fonts.TextStyle03);
                text.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(text, (int)row);
                Grid.SetColumn(text, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                // PlanetNames2 is indexed by the mapped planet, not the display position, so a
                // different order changes which name shows here.
                text.Text = PlanetNames2[order[planet]];
                main.Children.Add(text);
            }


            // The total row follows the last planet row: index 11 with eight planets, 10 with
            // seven. After the column loop row ends on this same index, which the rule calls rely
            // on.
            main.RowDefinitions.Add(new RowDefinition());
            row++;
            text = new TextBlock();
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            text.FontSize = (double)LabelFontSize;
            text.FontFamily = Fonts.TextFamily03;
            text.FontWeight = GetFontWeight(Fonts.TextStyle03);
            text.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(text, (int)row);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            text.Text = Latitudes[2];
            main.Children.Add(text);


            // Column 0 holds only labels, columns 1 to 12 are houses and column 13 is the total;
            // each pass writes one column from the header down to the total row.
            for (byte column = 1; column <= 13; column++)
            {
                // Resetting row to 2 restarts each column at the header row; the nested loops then
                // step it through the planet rows and the total row.
                row = 2;
                text = new TextBlock();
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                text.FontSize = (double)HeaderFontSize;
                text.FontFamily = Fonts.TextFamily08;
                text.FontWeight = GetFontWeight(Fonts.TextStyle08);
                text.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(text, (int)row);
                Grid.SetColumn(text, (int)column);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(0, 0, BorderPadRight, 0);
                // HouseNames is read at column - 1, so column 1 shows HouseNames[0] and column 12
                // shows HouseNames[11].
                if (column < 13) 
                {
                text.Text = HouseNames[column-1];
                    }
                else
                        {
                    text.Text = Latitudes[3];
                    }
                main.Children.Add(text);
                // Walking the same firstPlanet..lastPlanet range as the label loop keeps each
                // value on its label's row.
                for (byte planet = firstPlanet; planet <= lastPlanet; planet++)
                {
                    row += 1;
                    text = new TextBlock();
                    text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    text.FontSize = (double)CellFontSize;
                    text.FontFamily = Fonts.TextFamily25;
                    text.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(text, (int)row);
                    Grid.SetColumn(text, (int)column);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    text.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    // Ekadhipatya is indexed [planet, column] with column 1 to 13, so index 0 of
                    // its second dimension is not read here and index 13 supplies the total
                    // column.
                    text.Text = DallaRa.GlobalFunction.ActiveSet.Ekadhipatya[order[planet], column].ToString();
                    main.Children.Add(text);
                }
                // This loop runs once, with totalRow 8, writing the total-row cell for the current
                // column.
                for (byte totalRow = 8; totalRow < 9; totalRow++)
                {
                    row += 1;
                    text = new TextBlock();
                    text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    text.FontSize = (double)CellFontSize;
                    text.FontFamily = Fonts.TextFamily25;
                    text.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(text, (int)row);
                    Grid.SetColumn(text, (int)column);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    text.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    // The total row reads Ekadhipatya row 8 directly, not through order, so
                    // neither the planet order nor the selected range changes it.
                    text.Text = DallaRa.GlobalFunction.ActiveSet.Ekadhipatya[totalRow, column].ToString();
                    main.Children.Add(text);
                }

            }
            // Without BordersEnabled the grid goes into the Viewbox bare, with no frame and no
            // rule lines.
            if (BordersEnabled)
            {
                Border border = new Border();
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
                // lastColumn is the total column index; lastColumn + 1 passes 14, the column
                // count.
                int lastColumn = 13;
                // row + 1 here is the grid's row count, since row ends on the total row index.
                AddVerticalRules(ref main, 2, (int)row + 1, lastColumn);
                // The indices passed are 1, 2 and row - 1, the last planet row.
                AddRowRules(ref main, new int[] { 1, 2, (int)row - 1 }, (int)lastColumn + 1, 3);
                // The values 3 and row - 1 are the first and last planet row indices.
                AddRangeRowRules(ref main, 3, (int)lastColumn + 1, (int)row - 1);
                // The rule calls change main by ref before it is attached; the grid then becomes
                // the border's child and the border the Viewbox's child.
                border.Child = main;
                viewbox.Child = border;

            }
            else
                viewbox.Child = main;



            // bigchar is appended to Page on each call, so calling this twice adds two tables
            // rather than replacing the first.
            bigchar.Children.Add(viewbox);




            Page.Children.Add(bigchar);







        }
        /// <summary>
        /// Builds the same table as RenderAshtakVargaWide, with the same rows, data and fonts but
        /// narrower columns, and appends it to Page. Unlike the wide form it always wraps the grid
        /// in a Border and always adds the rule lines; BordersEnabled only decides the frame
        /// stroke.
        /// </summary>
        void RenderAshtakVargaNarrow(double left, double right, double top, double bottom, double widthUnits, double heightUnits)
        {
            #region Variables
            double leftValue = (double)left;
            double rightValue = (double)right;
            double bottomValue = (double)bottom;
            BaseOffset = 0;

            // As in the wide layout, BaseOffset is zeroed and ComputeScale runs before any scaled
            // value below is read.
            ComputeScale(widthUnits, heightUnits);


            double leftOffset = ScaleHorizontal(leftValue);
            double topOffset = ScaleVertical(top);

            // Fonts use the smaller of ScaleX and ScaleY and the same base values as the wide
            // layout.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
                scale = ScaleY;
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);


            CellFontSize = (int)((ValueBaseSize + Padding) * scale);



            Grid main = new Grid
            {

                Width = widthUnits * WidthScale,
                Height = heightUnits * HeightScale,
            };

            // Widths are 44 then 32 per unit of ScaleX, against 55 and 45 in the wide layout. There
            // are still 14 columns, matching the spans and indices below.
            ColumnDefinition cd = new ColumnDefinition();
            // At ScaleX 1 the columns total 44 + 13 × 32 = 460, against 640 in the wide layout.
            cd.Width = new GridLength(44 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(32 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(32 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(32 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(32 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(32 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(32 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd= new ColumnDefinition();
            cd.Width = new GridLength(32 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(32 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(32 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(32 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(32 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(32 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(32 * ScaleX);
            main.ColumnDefinitions.Add(cd);

            #endregion

            #region Title text block


            TextBlock text;
            // row tracks the newest row index from -1; rows 0 and 1 take the title, row 2 the
            // house header and row 3 onward the planets.
            int row = -1;

            main.RowDefinitions.Add(new RowDefinition());
            row++;

            #endregion

            #region const/temp

            Grid bigchar = new Grid();
            bigchar.RowDefinitions.Add(new RowDefinition());
            bigchar.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox = new Viewbox
            {

            };


            bigchar.Margin = new Thickness(leftOffset, topOffset, rightValue, bottomValue);
            bigchar.Width = widthUnits * WidthScale;
            bigchar.Height = heightUnits * HeightScale;
            bigchar.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;

            Byte[] totals, order;
            Astronomy astronomy = new Astronomy();
            // order gives the planet index for each display position; labels and Ekadhipatya rows
            // are both looked up through it.
            astronomy.CallAshtakVargaCalc(out totals, out order);



            #endregion
            main.RowDefinitions.Add(new RowDefinition());
            row++;

            text = new TextBlock
            {
                FontSize = (double)TitleFontSize2,
                FontFamily = Fonts.TextFamily06,
                FontWeight = GetFontWeight(Fonts.TextStyle06),
                FontStyle = GetFontStyle(Fonts.TextStyle06),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
            };


            // row is 1 here, so the title starts at row 0 and spans both title rows and all 14
            // columns.
            Grid.SetRow(text, (int)(row - 1));
            Grid.SetRowSpan(text, 2);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 14);
            text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAshtakTableStr"), ref LanguageResources)[4];
            main.Children.Add(text);
            main.RowDefinitions.Add(new RowDefinition());
            row++;
            // Latitudes[2] labels the total row and Latitudes[3] heads the total column below; the
            // field is overwritten on each call.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAstakvarga"), ref LanguageResources);

            byte firstPlanet=0 ;
            byte lastPlanet = 7;

            #region optasrorder
            // Same selection as the wide layout: all eight positions, positions 1 to 7 when
            // OptAstPlanetOrd is 1, otherwise 0 to 6.
            if (DallaRa.GlobalFunction.ActiveSet.OptAshtakVarga == false)
            {
                firstPlanet = 0;
                lastPlanet = 7;
            }
            else if (DallaRa.GlobalFunction.ActiveSet.OptAstPlanetOrd == 1)
            {
                firstPlanet = 1;
                lastPlanet = 7;

            }
            else
            {
                firstPlanet = 0;
                lastPlanet = 6;
            }
            #endregion

            // A label's row index matches its values' row in every column, because both loops walk
            // the same range starting at row 3.
            for (byte planet = firstPlanet; planet <= lastPlanet; planet++)
            {
                main.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock();
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                text.FontSize = (double)LabelFontSize;
                text.FontFamily = Fonts.TextFamily03;
                text.FontWeight = GetFontWeight(Fonts.TextStyle03);
                text.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(text, (int)row);
                Grid.SetColumn(text, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                text.Text = PlanetNames2[order[planet]];
                main.Children.Add(text);
            }


            // Total label row; its index, 11 or 10, is also where row ends after the column loop.
            main.RowDefinitions.Add(new RowDefinition());
            row++;
            text = new TextBlock();
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            text.FontSize = (double)LabelFontSize;
            text.FontFamily = Fonts.TextFamily03;
            text.FontWeight = GetFontWeight(Fonts.TextStyle03);
            text.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(text, (int)row);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            text.Text = Latitudes[2];
            main.Children.Add(text);


            // Column 13 takes Latitudes[3] as header and the Ekadhipatya values at index 13.
            for (byte column = 1; column <= 13; column++)
            {
                // Each column restarts at header row 2 and steps down through the planet rows to
                // the total row.
                row = 2;
                text = new TextBlock();
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                text.FontSize = (double)HeaderFontSize;
                text.FontFamily = Fonts.TextFamily08;
                text.FontWeight = GetFontWeight(Fonts.TextStyle08);
                text.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(text, (int)row);
                Grid.SetColumn(text, (int)column);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(0, 0, BorderPadRight, 0);
                if (column < 13)
                {
                    text.Text = HouseNames[column - 1];
                }
                else
                {
                    text.Text = Latitudes[3];
                }
                main.Children.Add(text);
                for (byte planet = firstPlanet; planet <= lastPlanet; planet++)
                {
                    row += 1;
                    text = new TextBlock();
                    text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    text.FontSize = (double)CellFontSize;
                    text.FontFamily = Fonts.TextFamily25;
                    text.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(text, (int)row);
                    Grid.SetColumn(text, (int)column);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    text.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    // Values come from Ekadhipatya[order[planet], column], the same mapped index
                    // used for the row's label.
                    text.Text = DallaRa.GlobalFunction.ActiveSet.Ekadhipatya[order[planet], column].ToString();
                    main.Children.Add(text);
                }
                // Runs once with totalRow 8; the total row is read from fixed row 8, outside the
                // order mapping.
                for (byte totalRow = 8; totalRow < 9; totalRow++)
                {
                    row += 1;
                    text = new TextBlock();
                    text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    text.FontSize = (double)CellFontSize;
                    text.FontFamily = Fonts.TextFamily25;
                    text.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(text, (int)row);
                    Grid.SetColumn(text, (int)column);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    text.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    text.Text = DallaRa.GlobalFunction.ActiveSet.Ekadhipatya[totalRow, column].ToString();
                    main.Children.Add(text);
                }
               
            }
            // When BordersEnabled is false the border keeps the WPF default zero thickness, so it wraps the
            // grid without a visible frame.
            Border border = new Border();
            if (BordersEnabled)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
            }
            // lastColumn is the total column index; lastColumn + 1 passes 14, the column count,
            // and row + 1 the row count.
            int lastColumn = 13;
            // Here the rules are drawn whatever BordersEnabled is; only the frame stroke depends on it. The
            // row indices follow the same layout as the wide table: 1, 2 and the last planet row.
            AddVerticalRules(ref main, 2, (int)row + 1, lastColumn);
            AddRowRules(ref main, new int[] { 1, 2, (int)row - 1 }, (int)lastColumn + 1, 3);
            AddRangeRowRules(ref main, 3, (int)lastColumn + 1, (int)row - 1);
            // The grid always goes through the border, so the Viewbox child is the Border whether
            // or not BordersEnabled is set.
            border.Child = main;
            viewbox.Child = border;
           
            




            bigchar.Children.Add(viewbox);

            // Each call appends a new bigchar to Page; nothing here removes an earlier one.
            Page.Children.Add(bigchar);

           


        }

        #endregion Shodsha
    }
}
