/*
 * Builds a ten-row planet table for a printed page. Font sizes come from the page scale first. A
 * DallaRa.LalKitab instance then supplies per-planet sign and nakshatra indexes and four flag
 * arrays, which fill a nine-column WPF Grid with one header row and one row per planet. Header and
 * cell texts come from localized templates split by GlobalState.ExpandTemplateSegments and from
 * shared name tables such as PlanetNames, RasiNames and NakshatraNames. The grid is wrapped in a
 * Border inside a Viewbox that fills a one-cell chart Grid, and that chart is appended to Page.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Xps;
using System.Windows.Controls;
using System.Windows.Xps.Packaging;
using System.Resources;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// u and v, scaled by WidthScale and HeightScale, give the size of both the chart and the
        /// table grid, while r, q, s and t become its margins. Each completed call appends one more
        /// chart to Page.
        /// </summary>
        private void BuildPlanetGrid4(double r, double s, double q, double t, double u, double v)

        {
            double X = r; double Y = s; double Z = t;
            // BaseOffset is zeroed before ComputeScale, GetLeft and GetTop are called, so keep
            // this order if those calls are moved.
            BaseOffset = 0;
            ComputeScale(u, v);
            double Setleft = GetLeft(X);
            double Settop = GetTop(q);
            // Fonts use the smaller of the two scale factors, while column widths below use ScaleX
            // alone.
            double geoScale = ScaleX;
            if (ScaleX > ScaleY) { geoScale = ScaleY; }
            // The casts truncate rather than round: if BaseSize plus Padding were 10 and geoScale
            // 0.85, the font size would be 8, not 8.5.
            SmallFontSize2 = (int)((BaseSize + Padding) * geoScale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * geoScale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * geoScale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * geoScale);
            CellFontSize = (int)((ValueBaseSize + Padding) * geoScale);

            // One LalKitab instance serves both the MixMode check and the two data calls that
            // follow it.
            DallaRa.LalKitab lk = new DallaRa.LalKitab();
            // reto and deg start as null because they are passed by ref and must be definitely
            // assigned, while img, not, let and ent are out parameters filled by
            // CallLKPlanetAndhaSoya.
            byte[] reto = null, deg = null, img, not, let, ent;
            // In MixMode the table is drawn only when LeoStarEvaluationData returns true; a false
            // result or any exception returns with nothing added. ComputeScale has already run by
            // then, so the page keeps its frame without the table.
            if (GlobalState.CalculationMode == "MixMode")
            {
                bool Stop = true;
                try
                {
                    if (lk.LeoStarEvaluationData()) { Stop = false; }

                }
                catch (Exception) { Stop = true; }
                if (Stop) { return; }
            }

            // CallLKPlanetPosition fills reto, read as a zero-based index into NakshatraNames for
            // column 4, and deg, read as a one-based index into RasiNames for column 2.
            lk.CallLKPlanetPosition(ref reto, ref deg);
            // CallLKPlanetAndhaSoya is given 1 and StartYear and returns img, not, let and ent,
            // which drive columns 8, 5, 7 and 6 in that order.
            lk.CallLKPlanetAndhaSoya(1, out img, out not, out let, out ent, StartYear);
            // Latitudes first holds the segments of tLKPlanetDegree, and its items 0 to 3 label
            // header columns 0, 2, 3 and 4.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLKPlanetDegree"), ref LanguageResources);

            // HeadLine is the table itself and gets the same size as chart, u times WidthScale by
            // v times HeightScale.
            Grid HeadLine = new Grid();
            HeadLine.Width = u * WidthScale;
            HeadLine.Height = v * HeightScale;
            ColumnDefinition TitleColumn = new ColumnDefinition();
            // The nine fixed widths add up to 640 units times ScaleX, for example 768 at ScaleX 1.2.
            // Any column added or removed must also change LastColumn.
            TitleColumn.Width = (new GridLength(90.0 * ScaleX));
            HeadLine.ColumnDefinitions.Add(TitleColumn);
            ColumnDefinition DegreeColumn = new ColumnDefinition();
            DegreeColumn.Width = (new GridLength(30.0 * ScaleX));
            HeadLine.ColumnDefinitions.Add(DegreeColumn);
            ColumnDefinition SignColumn = new ColumnDefinition();
            SignColumn.Width = (new GridLength(80.0 * ScaleX));
            HeadLine.ColumnDefinitions.Add(SignColumn);
            ColumnDefinition HouseColumn = new ColumnDefinition();
            HouseColumn.Width = (new GridLength(75.0 * ScaleX));
            HeadLine.ColumnDefinitions.Add(HouseColumn);
            ColumnDefinition AstroColumn = new ColumnDefinition();
            AstroColumn.Width = (new GridLength(70.0 * ScaleX));
            HeadLine.ColumnDefinitions.Add(AstroColumn);
            ColumnDefinition NavamsaColumn = new ColumnDefinition();
            NavamsaColumn.Width = (new GridLength(70.0 * ScaleX));
            HeadLine.ColumnDefinitions.Add(NavamsaColumn);
            ColumnDefinition VargaNavamsaColumn = new ColumnDefinition();
            VargaNavamsaColumn.Width = (new GridLength(65.0 * ScaleX));
            HeadLine.ColumnDefinitions.Add(VargaNavamsaColumn);
            ColumnDefinition RetrogradColumn = new ColumnDefinition();
            RetrogradColumn.Width = (new GridLength(70.0 * ScaleX));
            HeadLine.ColumnDefinitions.Add(RetrogradColumn);
            ColumnDefinition SymbolColumn = new ColumnDefinition();
            SymbolColumn.Width = (new GridLength(90.0 * ScaleX));
            HeadLine.ColumnDefinitions.Add(SymbolColumn);

            TextBlock TextBlockTitle;
            // Column counts rows, not columns: it starts at -1, becomes 0 for the header row, and
            // reaches 10 after the ten planet rows.
            int Column = -1;
            // chart is a one-cell grid whose only child is the Viewbox, and with Stretch.Fill the
            // Viewbox scales the bordered table to that cell, so width and height may be stretched
            // by different factors.
            var chart = new Grid();
            RowDefinition TitleRow = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) };
            chart.RowDefinitions.Add(TitleRow);
            ColumnDefinition ChartColumn = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };
            chart.ColumnDefinitions.Add(ChartColumn);
            Viewbox DrawPage = new Viewbox();
            // Only the left and top margins pass through GetLeft and GetTop; the right margin is s
            // and the bottom margin is t, both unchanged.
            chart.Margin = new Thickness(Setleft, Settop, Y, Z);
            chart.Width = u * WidthScale;
            chart.Height = v * HeightScale;
            chart.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(DrawPage, 0);
            Grid.SetColumn(DrawPage, 0);
            DrawPage.HorizontalAlignment = HorizontalAlignment.Left;
            DrawPage.Stretch = Stretch.Fill;

            // Every row, header included, has a star height, so the eleven rows split the grid
            // height equally; at a height of 550 each row gets 50.
            RowDefinition titleRow = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) };
            HeadLine.RowDefinitions.Add(titleRow);
            // Column moves from -1 to 0 here, so the header cells all go into grid row 0.
            Column++;
            TextBlockTitle = new TextBlock();
            TextBlockTitle.FontSize = HeaderFontSize;
            TextBlockTitle.FontFamily = Fonts.TextFamily08;
            TextBlockTitle.FontWeight = GetFontWeight(Fonts.TextStyle08);
            TextBlockTitle.FontStyle = GetFontStyle(Fonts.TextStyle08);
            TextBlockTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(TextBlockTitle, Column);
            Grid.SetColumn(TextBlockTitle, 0);
            TextBlockTitle.HorizontalAlignment = HorizontalAlignment.Left;
            TextBlockTitle.VerticalAlignment = VerticalAlignment.Center;
            TextBlockTitle.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            TextBlockTitle.Text = Latitudes[0];
            HeadLine.Children.Add(TextBlockTitle);
            // No header is placed in column 1, the narrow column that later holds the retrograde
            // mark.
            TextBlockTitle = new TextBlock();
            TextBlockTitle.FontSize = HeaderFontSize;
            TextBlockTitle.FontFamily = Fonts.TextFamily08;
            TextBlockTitle.FontWeight = GetFontWeight(Fonts.TextStyle08);
            TextBlockTitle.FontStyle = GetFontStyle(Fonts.TextStyle08);
            TextBlockTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(TextBlockTitle, Column);
            Grid.SetColumn(TextBlockTitle, 2);
            TextBlockTitle.HorizontalAlignment = HorizontalAlignment.Left;
            TextBlockTitle.VerticalAlignment = VerticalAlignment.Center;
            TextBlockTitle.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            TextBlockTitle.Text = Latitudes[1];
            HeadLine.Children.Add(TextBlockTitle);
            TextBlockTitle = new TextBlock();
            TextBlockTitle.FontSize = HeaderFontSize;
            TextBlockTitle.FontFamily = Fonts.TextFamily08;
            TextBlockTitle.FontWeight = GetFontWeight(Fonts.TextStyle08);
            TextBlockTitle.FontStyle = GetFontStyle(Fonts.TextStyle08);
            TextBlockTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(TextBlockTitle, Column);
            Grid.SetColumn(TextBlockTitle, 3);
            TextBlockTitle.HorizontalAlignment = HorizontalAlignment.Left;
            TextBlockTitle.VerticalAlignment = VerticalAlignment.Center;
            TextBlockTitle.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            TextBlockTitle.Text = Latitudes[2];
            HeadLine.Children.Add(TextBlockTitle);
            TextBlockTitle = new TextBlock();
            TextBlockTitle.FontSize = HeaderFontSize;
            TextBlockTitle.FontFamily = Fonts.TextFamily08;
            TextBlockTitle.FontWeight = GetFontWeight(Fonts.TextStyle08);
            TextBlockTitle.FontStyle = GetFontStyle(Fonts.TextStyle08);
            TextBlockTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(TextBlockTitle, Column);
            Grid.SetColumn(TextBlockTitle, 4);
            // Left-aligned header cells get a BorderPadLeft inset, while the centered headers from
            // column 4 onward get no margin.
            TextBlockTitle.HorizontalAlignment = HorizontalAlignment.Center;
            TextBlockTitle.VerticalAlignment = VerticalAlignment.Center;
            TextBlockTitle.Text = Latitudes[3];
            HeadLine.Children.Add(TextBlockTitle);
            // Latitudes is reloaded here with the segments of tLKPlanetPosition, so the column 4
            // header must already be set. Columns 5 to 8 use items 1 to 4 of the new list, and
            // item 0 is not used.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLKPlanetPosition"), ref LanguageResources);
            // NekMandaNames must be loaded before the row loop, which reads NekMandaNames[0] and NekMandaNames[1] for column
            // 8.
            NekMandaNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroNekMandaNm"), ref LanguageResources);
            TextBlockTitle = new TextBlock();
            TextBlockTitle.FontSize = HeaderFontSize;
            TextBlockTitle.FontFamily = Fonts.TextFamily08;
            TextBlockTitle.FontWeight = GetFontWeight(Fonts.TextStyle08);
            TextBlockTitle.FontStyle = GetFontStyle(Fonts.TextStyle08);
            TextBlockTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(TextBlockTitle, Column);
            Grid.SetColumn(TextBlockTitle, 5);
            TextBlockTitle.HorizontalAlignment = HorizontalAlignment.Center;
            TextBlockTitle.VerticalAlignment = VerticalAlignment.Center;
            TextBlockTitle.Text = Latitudes[1];
            HeadLine.Children.Add(TextBlockTitle);
            TextBlockTitle = new TextBlock();
            TextBlockTitle.FontSize = HeaderFontSize;
            TextBlockTitle.FontFamily = Fonts.TextFamily08;
            TextBlockTitle.FontWeight = GetFontWeight(Fonts.TextStyle08);
            TextBlockTitle.FontStyle = GetFontStyle(Fonts.TextStyle08);
            TextBlockTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(TextBlockTitle, Column);
            Grid.SetColumn(TextBlockTitle, 6);
            TextBlockTitle.HorizontalAlignment = HorizontalAlignment.Center;
            TextBlockTitle.VerticalAlignment = VerticalAlignment.Center;
            TextBlockTitle.Text = Latitudes[2];
            HeadLine.Children.Add(TextBlockTitle);
            TextBlockTitle = new TextBlock();
            TextBlockTitle.FontSize = HeaderFontSize;
            TextBlockTitle.FontFamily = Fonts.TextFamily08;
            TextBlockTitle.FontWeight = GetFontWeight(Fonts.TextStyle08);
            TextBlockTitle.FontStyle = GetFontStyle(Fonts.TextStyle08);
            TextBlockTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(TextBlockTitle, Column);
            Grid.SetColumn(TextBlockTitle, 7);
            TextBlockTitle.HorizontalAlignment = HorizontalAlignment.Center;
            TextBlockTitle.VerticalAlignment = VerticalAlignment.Center;
            TextBlockTitle.Text = Latitudes[3];
            HeadLine.Children.Add(TextBlockTitle);
            TextBlockTitle = new TextBlock();
            TextBlockTitle.FontSize = HeaderFontSize;
            TextBlockTitle.FontFamily = Fonts.TextFamily08;
            TextBlockTitle.FontWeight = GetFontWeight(Fonts.TextStyle08);
            TextBlockTitle.FontStyle = GetFontStyle(Fonts.TextStyle08);
            TextBlockTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(TextBlockTitle, Column);
            Grid.SetColumn(TextBlockTitle, 8);
            TextBlockTitle.HorizontalAlignment = HorizontalAlignment.Center;
            TextBlockTitle.VerticalAlignment = VerticalAlignment.Center;
            TextBlockTitle.Text = Latitudes[4];
            HeadLine.Children.Add(TextBlockTitle);
            // Divide, made of two Separator strings joined together, fills columns 5 to 7 when a
            // flag is not set.
            string Divide = String.Concat(Separator, Separator);
            // Text is reused for several cells in each row, and each use assigns it before a cell
            // reads it.
            string Text = "";
            // j runs from 0 to 9, so PlanetNames, Retro, deg, PlanetDegree, reto and the four flag
            // arrays each need at least ten items. A shorter array throws partway through, leaving
            // a half-built table that is never added to Page.
            for (int j = 0; j <= 9; j++)
            {
                // Each pass adds one star-height row and moves Column on by one, so planet j lands
                // in grid row j + 1 below the header.
                RowDefinition temprow1 = new RowDefinition();
                temprow1.Height = new GridLength(1, GridUnitType.Star);
                HeadLine.RowDefinitions.Add(temprow1);
                Column++;
                TextBlockTitle = new TextBlock();
                TextBlockTitle.FontSize = LabelFontSize;
                TextBlockTitle.FontFamily = Fonts.TextFamily03;
                TextBlockTitle.FontWeight = GetFontWeight(Fonts.TextStyle03);
                TextBlockTitle.FontStyle = GetFontStyle(Fonts.TextStyle03);
                TextBlockTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(TextBlockTitle, Column);
                Grid.SetColumn(TextBlockTitle, 0);
                TextBlockTitle.HorizontalAlignment = HorizontalAlignment.Left;
                TextBlockTitle.VerticalAlignment = VerticalAlignment.Center;
                TextBlockTitle.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                // Planet labels use TextFamily03, LabelFontSize and ThemeColor05, which sets them
                // apart from the data cells in TextFamily05 and ThemeColor10.
                TextBlockTitle.Text = PlanetNames[j];
                HeadLine.Children.Add(TextBlockTitle);
                TextBlockTitle = new TextBlock();
                TextBlockTitle.FontSize = SmallFontSize2;
                TextBlockTitle.FontFamily = Fonts.TextFamily05;
                TextBlockTitle.FontWeight = GetFontWeight(Fonts.TextStyle05);
                TextBlockTitle.FontStyle = GetFontStyle(Fonts.TextStyle05);
                TextBlockTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(TextBlockTitle, Column);
                Grid.SetColumn(TextBlockTitle, 1);
                TextBlockTitle.HorizontalAlignment = HorizontalAlignment.Center;
                TextBlockTitle.VerticalAlignment = VerticalAlignment.Center;
                // The retrograde mark is chosen by using the Retro value as an index into RetroNames.
                TextBlockTitle.Text = RetroNames[(int)DallaRa.GlobalFunction.ActiveSet.Retro[j]];
                HeadLine.Children.Add(TextBlockTitle);
                TextBlockTitle = new TextBlock();
                TextBlockTitle.FontSize = SmallFontSize2;
                TextBlockTitle.FontFamily = Fonts.TextFamily05;
                TextBlockTitle.FontWeight = GetFontWeight(Fonts.TextStyle05);
                TextBlockTitle.FontStyle = GetFontStyle(Fonts.TextStyle05);
                TextBlockTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(TextBlockTitle, Column);
                Grid.SetColumn(TextBlockTitle, 2);
                TextBlockTitle.HorizontalAlignment = HorizontalAlignment.Left;
                TextBlockTitle.VerticalAlignment = VerticalAlignment.Center;
                TextBlockTitle.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                // deg holds one-based sign numbers, so 1 picks RasiNames[0]; a 0 would index -1 and
                // throw an IndexOutOfRangeException partway through the rows.
                TextBlockTitle.Text = RasiNames[deg[j] - 1];
                HeadLine.Children.Add(TextBlockTitle);
                CalculationHelpers _rs = new CalculationHelpers();
                // PlanetDegree[j] goes through FloorRemainder with 30.0 as the divisor, and
                // FormatHourMinuteSecondRound writes the result into Text through its out
                // parameter for column 3. A new CalculationHelpers is created for every row.
                _rs.FormatHourMinuteSecondRound(CalculationHelpers.FloorRemainder(DallaRa.GlobalFunction.ActiveSet.PlanetDegree[j], 30.0), out Text);
                TextBlockTitle = new TextBlock();
                TextBlockTitle.FontSize = CellFontSize;
                // Column 3 uses TextFamily25 and CellFontSize, but it borrows the weight and style
                // of TextStyle05 like the other data cells.
                TextBlockTitle.FontFamily = Fonts.TextFamily25;
                TextBlockTitle.FontWeight = GetFontWeight(Fonts.TextStyle05);
                TextBlockTitle.FontStyle = GetFontStyle(Fonts.TextStyle05);
                TextBlockTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(TextBlockTitle, Column);
                Grid.SetColumn(TextBlockTitle, 3);
                TextBlockTitle.HorizontalAlignment = HorizontalAlignment.Left;
                TextBlockTitle.VerticalAlignment = VerticalAlignment.Center;
                TextBlockTitle.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                TextBlockTitle.Text = Text;
                HeadLine.Children.Add(TextBlockTitle);
                TextBlockTitle = new TextBlock();
                TextBlockTitle.FontSize = SmallFontSize2;
                TextBlockTitle.FontFamily = Fonts.TextFamily05;
                TextBlockTitle.FontWeight = GetFontWeight(Fonts.TextStyle05);
                TextBlockTitle.FontStyle = GetFontStyle(Fonts.TextStyle05);
                TextBlockTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(TextBlockTitle, Column);
                Grid.SetColumn(TextBlockTitle, 4);
                TextBlockTitle.HorizontalAlignment = HorizontalAlignment.Center;
                TextBlockTitle.VerticalAlignment = VerticalAlignment.Center;
                // reto is used without subtracting one, unlike deg, so a 0 there selects
                // NakshatraNames[0].
                TextBlockTitle.Text = NakshatraNames[(int)reto[j]];
                HeadLine.Children.Add(TextBlockTitle);
                // The byte is widened and compared with 1.0, so only a value of exactly 1 shows
                // akso[0]; 0, 2 or any other value shows Divide.
                if (not[j] == 1.0) { Text = akso[0]; } else { Text = Divide; }
                TextBlockTitle = new TextBlock();
                TextBlockTitle.FontSize = SmallFontSize2;
                TextBlockTitle.FontFamily = Fonts.TextFamily05;
                TextBlockTitle.FontWeight = GetFontWeight(Fonts.TextStyle05);
                TextBlockTitle.FontStyle = GetFontStyle(Fonts.TextStyle05);
                TextBlockTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(TextBlockTitle, Column);
                Grid.SetColumn(TextBlockTitle, 5);
                TextBlockTitle.HorizontalAlignment = HorizontalAlignment.Center;
                TextBlockTitle.VerticalAlignment = VerticalAlignment.Center;
                TextBlockTitle.Text = Text;
                HeadLine.Children.Add(TextBlockTitle);

                // ent drives column 6 and let drives column 7, so the flag arrays are not laid out
                // in the order CallLKPlanetAndhaSoya returns them.
                if (ent[j] == 1.0) { Text = akso[0]; } else { Text = Divide; }
                TextBlockTitle = new TextBlock();
                TextBlockTitle.FontSize = SmallFontSize2;
                TextBlockTitle.FontFamily = Fonts.TextFamily05;
                TextBlockTitle.FontWeight = GetFontWeight(Fonts.TextStyle05);
                TextBlockTitle.FontStyle = GetFontStyle(Fonts.TextStyle05);
                TextBlockTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(TextBlockTitle, Column);
                Grid.SetColumn(TextBlockTitle, 6);
                TextBlockTitle.HorizontalAlignment = HorizontalAlignment.Center;
                TextBlockTitle.VerticalAlignment = VerticalAlignment.Center;
                TextBlockTitle.Text = Text;
                HeadLine.Children.Add(TextBlockTitle);

                if (let[j] == 1.0) { Text = akso[0]; } else { Text = Divide; }
                TextBlockTitle = new TextBlock();
                TextBlockTitle.FontSize = SmallFontSize2;
                TextBlockTitle.FontFamily = Fonts.TextFamily05;
                TextBlockTitle.FontWeight = GetFontWeight(Fonts.TextStyle05);
                TextBlockTitle.FontStyle = GetFontStyle(Fonts.TextStyle05);
                TextBlockTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(TextBlockTitle, Column);
                Grid.SetColumn(TextBlockTitle, 7);
                TextBlockTitle.HorizontalAlignment = HorizontalAlignment.Center;
                TextBlockTitle.VerticalAlignment = VerticalAlignment.Center;
                TextBlockTitle.Text = Text;
                HeadLine.Children.Add(TextBlockTitle);

                // Column 8 always shows one of two words: NekMandaNames[0] when img is 1, and NekMandaNames[1]
                // otherwise.
                if (img[j] == 1.0) { Text = NekMandaNames[0]; } else { Text = NekMandaNames[1]; }
                TextBlockTitle = new TextBlock();
                TextBlockTitle.FontSize = SmallFontSize2;
                TextBlockTitle.FontFamily = Fonts.TextFamily05;
                TextBlockTitle.FontWeight = GetFontWeight(Fonts.TextStyle05);
                TextBlockTitle.FontStyle = GetFontStyle(Fonts.TextStyle05);
                TextBlockTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(TextBlockTitle, Column);
                Grid.SetColumn(TextBlockTitle, 8);
                TextBlockTitle.HorizontalAlignment = HorizontalAlignment.Center;
                TextBlockTitle.VerticalAlignment = VerticalAlignment.Center;
                TextBlockTitle.Text = Text;
                HeadLine.Children.Add(TextBlockTitle);
            }
            Border BorderLevel = new Border();
            // When BordersEnabled is false the Border is still created and wraps the grid, but it draws no
            // frame.
            if (BordersEnabled)
            {
                // The frame is one unit on each side, in ThemeColor31, with BorderRadius corners,
                // and the Viewbox stretches it along with the table.
                BorderLevel.BorderThickness = new Thickness(1, 1, 1, 1);
                BorderLevel.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                BorderLevel.CornerRadius = new CornerRadius(BorderRadius);
            }
            // LastColumn is the zero-based index of the last of the nine columns, so LastColumn +
            // 1 passes the column count 9.
            int LastColumn = 8;
            // After the loop Column is 10, so Column + 1 passes 11, the header plus the ten planet
            // rows, together with last column 8.
            AddVerticalRules(ref HeadLine, 0, Column + 1, LastColumn);
            // ColumnBorder is a one-element array holding 0, which is passed to AddRowRules with
            // the column count 9 and 1.
            int[] ColumnBorder = new int[1];
            AddRowRules(ref HeadLine, ColumnBorder, LastColumn + 1, 1);
            // AddRangeRowRules receives 1, the column count 9 and Column, which is 10, the index
            // of the last planet row.
            AddRangeRowRules(ref HeadLine, 1, LastColumn + 1, Column);
            // The nesting is HeadLine inside BorderLevel inside DrawPage inside chart. chart is
            // added to Page only at the end, so an exception anywhere above leaves Page without
            // this table.
            BorderLevel.Child = HeadLine;
            DrawPage.Child = BorderLevel;
            chart.Children.Add(DrawPage);
            Page.Children.Add(chart);
        }
    }
}
