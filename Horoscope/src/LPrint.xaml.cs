/*
 * Lays out a printable table as a WPF Grid of TextBlocks and appends it to the shared Page panel.
 * BuildPlanetTable4 first fixes the page scale and font sizes. It then runs two calculations whose
 * out values fill the cells, together with lookups in GlobalFunction.ActiveSet and several name
 * tables. The rows are filled top to bottom with one row counter: a header row from resource
 * strings, thirteen rows for indexes 0 to 12, and a closing row from the House_KP calculation. The
 * finished grid goes into a Viewbox, optionally inside a bordered frame with rule lines, and then
 * into an outer positioning grid.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using DallaRa;
namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the whole table in one pass and leaves it attached to Page; each call adds
        /// another pageGrid without removing earlier ones, so two calls give two tables. The width
        /// and height are unscaled base sizes: the outer grid and the table grid both become width
        /// * ScaleX by height * HeightScale. The margin parameters reach the outer grid's Margin in
        /// the order left, top, right, bottom, but only left and top are scaled.
        /// </summary>
        private void BuildPlanetTable4(double leftMargin, double rightMargin, double topMargin, double bottomMargin, double width, double height)
        {
            // rightMargin and bottomMargin are carried on these locals and reach the outer grid's
            // right and bottom margins unscaled, while leftMargin and topMargin go through
            // ScaleHorizontal and ScaleVertical below.
            double _leftPadding = leftMargin;
            double _downPadding = rightMargin;
            double _topWidth = bottomMargin;
            // The shared BaseOffset field is reset to zero before the page scale is recomputed
            // from width and height.
            BaseOffset = 0;
            // Every later read of ScaleX, ScaleY and HeightScale in this method comes after this
            // call, so moving it further down would change which values those reads see.
            UpdatePageScale(width, height);
            double _horozontalPosition = ScaleHorizontal(_leftPadding);
            double _verticalPosition = ScaleVertical(topMargin);
            // Fonts use ScaleX capped at ScaleY, but the column widths below use the
            // uncapped ScaleX. With ScaleX 1.5 and ScaleY 1.2, columns grow by
            // 1.5 and text only by 1.2.
            double fontScale = ScaleX;
            if (ScaleX > ScaleY)
            { fontScale = ScaleY; }
            // Each size is its base plus Padding, times the capped scale, and the int cast then
            // truncates it toward zero. For example, a base plus Padding of 11 at fontScale 1.25
            // gives 13.75, which is stored as 13. HeaderFontSize sets the header row and
            // LabelFontSize sets column 0 and the last row's label. In the planet rows,
            // SmallFontSize2 sets columns 1 to 3, 6 and 9 to 12, and CellFontSize sets columns 4,
            // 5, 7 and 8.
            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
            CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);
            LabelFontSize = (int)((LabelFontBase + Padding) * fontScale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fontScale);

            // One formatter serves every degree and speed cell. Each call leaves its text in the
            // shared tbr string, which must be copied into a cell before the next call overwrites
            // it.
            DegreeFormatter formatter = new DegreeFormatter();
            // This shared static is assigned before the calculation below and still holds this
            // value when the method returns.
            DallaRa.GlobalFunction.gPackageType = 12;

            // These arrays start as null and are filled only through the out parameters below. The
            // loop reads each one at indexes 0 to 12, except planetNak, which it reads only at 0
            // to 9. So the calculation must return at least 13 entries per array, or 10 for
            // planetNak, or the loop throws.
            double[] planetDeg = null; byte[] combust = null;
            byte[] planetSign = null; byte[] planetNak = null;
            byte[] planetSubLord = null; int[] planetPada = null;

            DallaRa.Teva planetCal = new DallaRa.Teva();
            // The locals receive the outputs in this argument order. Swapping two out arguments
            // would silently change which array feeds which column, because the compiler checks
            // only their types.
            planetCal.CallPlanetDegreeCalc(out planetDeg, out planetSign, out combust, out planetNak, out planetPada, out planetSubLord);

            // g is the table itself. It has 13 fixed-width columns and 15 rows: the header, 13
            // rows for indexes 0 to 12, and the closing row. Every cell is a TextBlock placed with
            // Grid.SetRow and Grid.SetColumn.
            System.Windows.Controls.Grid g = new System.Windows.Controls.Grid();
            string tbr = "";
            // kprow is the index of the row being filled. It starts at -1 and is incremented right
            // after each RowDefinition is added. So the header lands in row 0, the loop fills rows
            // 1 to 13 and the closing row is row 14, and each cell's row matches the row just
            // created.
            int kprow = -1;

            // The header texts are picked by position from several resource strings and joined
            // with ChartData.Separator between them. The "  " has no separator after it, so it is
            // glued to the front of the following tPlanetDegree piece instead of standing alone.
            // The Trim in the header loop later strips it. Each listed index must exist in the
            // split result for its resource string.
            string[] specialInformation = new string[]{ChartData.SplitResourceText(resourceManager.GetString("tPlanetDegree"), ref resourceManager)[0], ChartData.Separator, // Planet Degree
                                        ChartData.SplitResourceText(resourceManager.GetString("tPlanetDegree"), ref resourceManager)[1], ChartData.Separator,
                                        ChartData.SplitResourceText(resourceManager.GetString("tPlanetDegree"), ref resourceManager)[2], ChartData.Separator,
                                        ChartData.SplitResourceText(resourceManager.GetString("PrnPlanetDegStr"), ref resourceManager)[0], ChartData.Separator,
                                        "  ",
                                        ChartData.SplitResourceText(resourceManager.GetString("tPlanetDegree"), ref resourceManager)[4], ChartData.Separator,
                                        ChartData.SplitResourceText(resourceManager.GetString("PrnPlanetDegStr"), ref resourceManager)[5], ChartData.Separator,
                                        ChartData.SplitResourceText(resourceManager.GetString("tPlanetDegree"), ref resourceManager)[5], ChartData.Separator,
                                        ChartData.SplitResourceText(resourceManager.GetString("PrnPlanetDegStr"), ref resourceManager)[1], ChartData.Separator,
                                        ChartData.SplitResourceText(resourceManager.GetString("TevaCommonStr"), ref resourceManager)[11], ChartData.Separator,
                                        ChartData.SplitResourceText(resourceManager.GetString("tPlanetSub"), ref resourceManager)[4], ChartData.Separator,
                                        ChartData.SplitResourceText(resourceManager.GetString("tPlanetSub"), ref resourceManager)[5], ChartData.Separator,
                                        ChartData.SplitResourceText(resourceManager.GetString("PrnPlanetDegStr"), ref resourceManager)[3], ChartData.Separator,
                                        ChartData.SplitResourceText(resourceManager.GetString("PrnPlanetDegStr"), ref resourceManager)[4]
                                        };
            // The joined text is split once more to give the header array. The header loop makes
            // one cell per entry and puts entry k in column k, so the result should have 13
            // entries to match the 13 columns defined below.
            Latitudes = ChartData.SplitResourceText(string.Concat(specialInformation), ref resourceManager);

            #region

            // pageGrid is a one-cell outer grid that places the table on the page through its
            // Margin and holds the Viewbox.
            System.Windows.Controls.Grid pageGrid = new System.Windows.Controls.Grid();
            pageGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            pageGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            Viewbox vb = new Viewbox();

            pageGrid.Margin = new System.Windows.Thickness(_horozontalPosition, _verticalPosition, _downPadding, _topWidth);
            pageGrid.Width = (width * ScaleX); pageGrid.Height = (height * HeightScale);
            pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            // Stretch.Fill scales width and height independently. If g and pageGrid ever got
            // different proportions, the text would be stretched unevenly rather than letterboxed.
            vb.Stretch = System.Windows.Media.Stretch.Fill;
            vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            vb.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            g.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // g's height is shared by its 15 rows. RowDefinition defaults to a star height, so
            // each row gets an equal slice: for example, height 600 at HeightScale 1 gives 40 per
            // row.
            g.Width = width * ScaleX; g.Height = height * HeightScale;
            tbr = "";

            // There are 13 fixed columns. The base widths are 50, 20, 20, 40, 65, 80, 65, 35, 30,
            // 40, 40, 40, 65, which sum to 590 and are multiplied by ScaleX. At ScaleX 1
            // they span 590 units.
            System.Windows.Controls.ColumnDefinition cd0 = new System.Windows.Controls.ColumnDefinition();
            // These are absolute GridLength values, not star sizes, so the columns keep their
            // scaled widths whatever g.Width is. At ScaleX 1.2 they total 708, while g.Width is
            // width * 1.2.
            cd0.Width = new System.Windows.GridLength(50 * ScaleX); g.ColumnDefinitions.Add(cd0);
            cd0 = new System.Windows.Controls.ColumnDefinition();
            cd0.Width = new System.Windows.GridLength(20 * ScaleX); g.ColumnDefinitions.Add(cd0);
            cd0 = new System.Windows.Controls.ColumnDefinition();
            cd0.Width = new System.Windows.GridLength(20 * ScaleX); g.ColumnDefinitions.Add(cd0);
            cd0 = new System.Windows.Controls.ColumnDefinition();
            cd0.Width = new System.Windows.GridLength(40 * ScaleX); g.ColumnDefinitions.Add(cd0);
            cd0 = new System.Windows.Controls.ColumnDefinition();
            cd0.Width = new System.Windows.GridLength(65 * ScaleX); g.ColumnDefinitions.Add(cd0);
            cd0 = new System.Windows.Controls.ColumnDefinition();
            cd0.Width = new System.Windows.GridLength(80 * ScaleX); g.ColumnDefinitions.Add(cd0);
            cd0 = new System.Windows.Controls.ColumnDefinition();
            cd0.Width = new System.Windows.GridLength(65 * ScaleX); g.ColumnDefinitions.Add(cd0);
            cd0 = new System.Windows.Controls.ColumnDefinition();
            cd0.Width = new System.Windows.GridLength(35 * ScaleX); g.ColumnDefinitions.Add(cd0);
            cd0 = new System.Windows.Controls.ColumnDefinition();
            cd0.Width = new System.Windows.GridLength(30 * ScaleX); g.ColumnDefinitions.Add(cd0);
            cd0 = new System.Windows.Controls.ColumnDefinition();
            cd0.Width = new System.Windows.GridLength(40 * ScaleX); g.ColumnDefinitions.Add(cd0);
            cd0 = new System.Windows.Controls.ColumnDefinition();
            cd0.Width = new System.Windows.GridLength(40 * ScaleX); g.ColumnDefinitions.Add(cd0);
            cd0 = new System.Windows.Controls.ColumnDefinition();
            cd0.Width = new System.Windows.GridLength(40 * ScaleX); g.ColumnDefinitions.Add(cd0);
            cd0 = new System.Windows.Controls.ColumnDefinition();
            cd0.Width = new System.Windows.GridLength(65 * ScaleX); g.ColumnDefinitions.Add(cd0);

            g.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            // kprow goes from -1 to 0 here, so the header cells land in row 0.
            kprow++;
            for (int k = 0; k < Latitudes.Length; k++)
            {
                TextBlock t0 = new TextBlock();
                t0.FontSize = HeaderFontSize;
                t0.FontFamily = Fonts.TextFamily08;
                t0.FontWeight = GetFontWeight(Fonts.TextStyle08);
                t0.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(t0, kprow);
                Grid.SetColumn(t0, k);
                // Header columns 4 and 5 are centred with a 10-unit right margin. Every other
                // header sits at the left after cellLeftMargin.
                if (k == 5 || k == 4)
                { t0.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; t0.Margin = new Thickness(0, 0, 10, 0); }
                else
                { t0.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; t0.Margin = new Thickness(cellLeftMargin, 0, 0, 0); }
                t0.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // HeaderColor is used only in this row. The data rows use DegreeColor in column 0
                // and TextColor everywhere else.
                t0.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                t0.Text = Latitudes[k].Trim();
                g.Children.Add(t0);
            }

            int iPlanet;
            // iPlanet runs from 0 to 12 inclusive, giving 13 rows. Every array and name table
            // indexed with iPlanet must cover index 12.
            for (iPlanet = 0; iPlanet <= 12; iPlanet++)
            {
                // Each pass adds its RowDefinition and advances kprow before creating any cell, so
                // all thirteen cells of the pass share the new row.
                g.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                kprow++;
                TextBlock t4 = new TextBlock();
                t4.FontSize = LabelFontSize;
                t4.FontFamily = Fonts.TextFamily03;
                t4.FontWeight = GetFontWeight(Fonts.TextStyle03);
                t4.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(t4, kprow);
                Grid.SetColumn(t4, 0);
                t4.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t4.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
                t4.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                t4.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                // PlanetNames2 is indexed here by loop position, and in columns 9 to 11 by
                // calculated values. It must therefore cover both index 12 and every value those
                // lookups can return.
                t4.Text = PlanetNames2[iPlanet];
                g.Children.Add(t4);


                TextBlock t3 = new TextBlock();
                t3.FontSize = SmallFontSize2;
                t3.FontFamily = Fonts.TextFamily05;
                t3.FontWeight = GetFontWeight(Fonts.TextStyle05);
                t3.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(t3, kprow);
                Grid.SetColumn(t3, 1);
                t3.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t3.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
                t3.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                t3.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                // The Retro value is cast and used as an index. It must be a valid index into
                // RetroNames or the lookup throws.
                t3.Text = RetroNames[(int)GlobalFunction.ActiveSet.Retro[iPlanet]];
                g.Children.Add(t3);

                TextBlock tplanetDeg = new TextBlock();
                tplanetDeg.FontSize = SmallFontSize2;
                tplanetDeg.FontFamily = Fonts.TextFamily05;
                tplanetDeg.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tplanetDeg.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tplanetDeg, kprow);
                Grid.SetColumn(tplanetDeg, 2);
                tplanetDeg.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tplanetDeg.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
                tplanetDeg.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tplanetDeg.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                // The ActiveSet.Combust value must be a valid index into CombustNames.
                tplanetDeg.Text = CombustNames[(int)GlobalFunction.ActiveSet.Combust[iPlanet]];
                g.Children.Add(tplanetDeg);

                TextBlock t7sin = new TextBlock();
                t7sin.FontSize = SmallFontSize2;
                t7sin.FontFamily = Fonts.TextFamily05;
                t7sin.FontWeight = GetFontWeight(Fonts.TextStyle05);
                t7sin.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(t7sin, kprow);
                Grid.SetColumn(t7sin, 3);
                t7sin.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t7sin.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
                t7sin.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                t7sin.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                // The sign byte is cast to int and used as an index, so SignNames needs an entry
                // for every sign value the calculation returns.
                t7sin.Text = SignNames[(int)planetSign[iPlanet]];
                g.Children.Add(t7sin);

                // The degree is formatted into tbr before t6 is built. t6.Text takes that text,
                // and then tbr is reused for the speed cell.
                formatter.FormatHourMinuteSecondRound(planetDeg[iPlanet], out tbr);

                TextBlock t6 = new TextBlock();
                t6.FontSize = CellFontSize;
                t6.FontFamily = Fonts.TextFamily25;
                t6.FontWeight = GetFontWeight(Fonts.TextStyle05);
                t6.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(t6, kprow);
                Grid.SetColumn(t6, 4);
                t6.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t6.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
                t6.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                t6.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                t6.Text = tbr;
                g.Children.Add(t6);

                TextBlock t6s = new TextBlock();
                t6s.FontSize = CellFontSize;
                t6s.FontFamily = Fonts.TextFamily25;
                t6s.FontWeight = GetFontWeight(Fonts.TextStyle05);
                t6s.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(t6s, kprow);
                Grid.SetColumn(t6s, 5);
                // The speed column is the only data column aligned right, with a 15-unit right
                // margin. The other data cells are left-aligned after cellLeftMargin or centred.
                t6s.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                t6s.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                t6s.Margin = new Thickness(0, 0, 15, 0);
                // Index 0 is formatted with FormatThreeDigitHms. A negative speed uses
                // FormatDegreeTimeSpan with its first character removed, and zero or a positive
                // speed uses FormatDegreeTimeSpan unchanged. Zero takes the last branch because
                // the test is strictly less than zero.
                if (iPlanet == 0)
                {
                    formatter.FormatThreeDigitHms(GlobalFunction.ActiveSet.PlanetSpeed[iPlanet], out tbr);
                }
                else if (GlobalFunction.ActiveSet.PlanetSpeed[iPlanet] < 0)
                {
                    tbr = formatter.FormatDegreeTimeSpan(GlobalFunction.ActiveSet.PlanetSpeed[iPlanet]);
                    // Substring(1) drops the first character of the formatted text, whatever that
                    // character is. If the formatter returned an empty string, this call would
                    // throw ArgumentOutOfRangeException.
                    tbr = tbr.Substring(1);
                }
                else
                {
                    tbr = formatter.FormatDegreeTimeSpan(GlobalFunction.ActiveSet.PlanetSpeed[iPlanet]);
                }
                t6s.Text = tbr;
                g.Children.Add(t6s);


                TextBlock tNak = new TextBlock();
                tNak.FontSize = SmallFontSize2;
                tNak.FontFamily = Fonts.TextFamily05;
                tNak.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tNak.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tNak, kprow);
                Grid.SetColumn(tNak, 6);
                tNak.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tNak.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
                tNak.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tNak.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                // The combust byte indexes NakshatraNames3 here, and the same value plus one fills
                // column 8. So a value of 0 shows NakshatraNames3[0] here and "1" in column 8.
                tNak.Text = NakshatraNames3[combust[iPlanet]];
                g.Children.Add(tNak);

                TextBlock tpad = new TextBlock();
                tpad.FontSize = CellFontSize;
                tpad.FontFamily = Fonts.TextFamily25;
                tpad.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tpad.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tpad, kprow);
                Grid.SetColumn(tpad, 7);
                tpad.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tpad.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                // The pada value is printed as is and centred, with no offset added.
                tpad.Text = (planetPada[iPlanet]).ToString();
                g.Children.Add(tpad);

                TextBlock tPada = new TextBlock();
                tPada.FontSize = CellFontSize;
                tPada.FontFamily = Fonts.TextFamily25;
                tPada.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tPada.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tPada, kprow);
                Grid.SetColumn(tPada, 8);
                tPada.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tPada.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
                tPada.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tPada.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                // Adding 1 to the byte promotes it to int, so a value of 255 prints as 256 instead
                // of wrapping to 0.
                tPada.Text = Convert.ToString(combust[iPlanet] + 1);
                g.Children.Add(tPada);


                TextBlock t8 = new TextBlock();
                t8.FontSize = SmallFontSize2;
                t8.FontFamily = Fonts.TextFamily05;
                t8.FontWeight = GetFontWeight(Fonts.TextStyle05);
                t8.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(t8, kprow);
                Grid.SetColumn(t8, 9);
                t8.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t8.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
                t8.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                t8.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                // Columns 9, 10 and 11 all map values through PlanetNames2. planetSubLord comes
                // from the degree calculation, then NakshatraLord and SubLord come from
                // GlobalFunction.ActiveSet.
                t8.Text = PlanetNames2[planetSubLord[iPlanet]];
                g.Children.Add(t8);

                TextBlock t8s = new TextBlock();
                t8s.FontSize = SmallFontSize2;
                t8s.FontFamily = Fonts.TextFamily05;
                t8s.FontWeight = GetFontWeight(Fonts.TextStyle05);
                t8s.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(t8s, kprow);
                Grid.SetColumn(t8s, 10);
                t8s.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                t8s.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
                t8s.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                t8s.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                t8s.Text = PlanetNames2[(int)GlobalFunction.ActiveSet.NakshatraLord[iPlanet]];
                g.Children.Add(t8s);

                TextBlock ta8s = new TextBlock();
                ta8s.FontSize = SmallFontSize2;
                ta8s.FontFamily = Fonts.TextFamily05;
                ta8s.FontWeight = GetFontWeight(Fonts.TextStyle05);
                ta8s.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(ta8s, kprow);
                Grid.SetColumn(ta8s, 11);
                ta8s.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                ta8s.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
                ta8s.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                ta8s.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                ta8s.Text = PlanetNames2[(int)GlobalFunction.ActiveSet.SubLord[iPlanet]];
                g.Children.Add(ta8s);

                TextBlock tNl = new TextBlock();
                tNl.FontSize = SmallFontSize2;
                tNl.FontFamily = Fonts.TextFamily05;
                tNl.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tNl.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tNl, kprow);
                Grid.SetColumn(tNl, 12);
                tNl.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tNl.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
                tNl.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tNl.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                // Only indexes 0 to 9 read planetNak. Indexes 10 to 12 always show
                // NakshatraNames[0], which is why planetNak needs just 10 entries.
                if (iPlanet < 10)
                {
                    tNl.Text = NakshatraNames[planetNak[iPlanet]];
                }
                else { tNl.Text = NakshatraNames[0]; }
                g.Children.Add(tNl);
            }

            //=====================================================Asc ========================//
            byte _ascRetro = 0; byte _ascPada = 0; byte _ascSubLord = 0; byte _ascNak = 0; byte _ascRasi = 0; double _ascDeg = 0;
            // The closing row comes from this second calculation, which is independent of the Teva
            // arrays used above.
            House_KP ascCal = new House_KP();

            // The outputs land in this order: degree, sign, pada, sub lord, nakshatra, retro. In
            // the cells below they feed column 4, column 3, columns 6 and 8, column 9, column 10
            // and column 11.
            ascCal.CallMidHeavenDegreesCalc(out _ascDeg, out _ascRasi, out _ascPada, out _ascSubLord, out _ascNak, out _ascRetro);
            g.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            // kprow becomes 14 here, the last row of the table.
            kprow++;

            TextBlock tasp = new TextBlock();
            tasp.FontSize = LabelFontSize;
            tasp.FontFamily = Fonts.TextFamily03;
            tasp.FontWeight = GetFontWeight(Fonts.TextStyle03);
            tasp.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(tasp, kprow);
            Grid.SetColumn(tasp, 0);
            // The label spans columns 0 to 2, so this row adds no cells of its own to columns 1
            // and 2.
            Grid.SetColumnSpan(tasp, 3);
            tasp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tasp.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tasp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tasp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
            // The label is piece 11 of the PrnPlanetDegStr resource, so that resource must split
            // into at least 12 pieces.
            tasp.Text = ChartData.SplitResourceText(resourceManager.GetString("PrnPlanetDegStr"), ref resourceManager)[11];
            g.Children.Add(tasp);

            // ra is reused for every cell in this row. Each TextBlock is added to g.Children
            // before ra points to a new one, so the earlier cells stay in the grid.
            TextBlock ra = new TextBlock();
            ra.FontSize = SmallFontSize2;
            ra.FontFamily = Fonts.TextFamily05;
            ra.FontWeight = GetFontWeight(Fonts.TextStyle05);
            ra.FontStyle = GetFontStyle(Fonts.TextStyle05);
            Grid.SetRow(ra, kprow);
            Grid.SetColumn(ra, 3);
            ra.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            ra.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            ra.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            ra.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            ra.Text = SignNames[_ascRasi];
            g.Children.Add(ra);

            formatter.FormatHourMinuteSecondRound(_ascDeg, out tbr);
            ra = new TextBlock();
            ra.FontSize = CellFontSize;
            ra.FontFamily = Fonts.TextFamily25;
            ra.FontWeight = GetFontWeight(Fonts.TextStyle05);
            ra.FontStyle = GetFontStyle(Fonts.TextStyle05);
            Grid.SetRow(ra, kprow);
            Grid.SetColumn(ra, 4);
            ra.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            ra.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            ra.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            ra.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            ra.Text = tbr;
            g.Children.Add(ra);

            ra = new TextBlock();
            ra.FontSize = CellFontSize;
            ra.FontFamily = Fonts.TextFamily25;
            ra.FontWeight = GetFontWeight(Fonts.TextStyle05);
            ra.FontStyle = GetFontStyle(Fonts.TextStyle05);
            Grid.SetRow(ra, kprow);
            Grid.SetColumn(ra, 5);
            ra.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            ra.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            // Columns 5, 7 and 12 get a fixed "--" in this row. The other data cells come from the
            // House_KP outputs.
            ra.Text = "--";
            g.Children.Add(ra);

            ra = new TextBlock();
            ra.FontSize = SmallFontSize2;
            ra.FontFamily = Fonts.TextFamily05;
            ra.FontWeight = GetFontWeight(Fonts.TextStyle05);
            ra.FontStyle = GetFontStyle(Fonts.TextStyle05);
            Grid.SetRow(ra, kprow);
            Grid.SetColumn(ra, 6);
            ra.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            ra.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            ra.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            ra.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            // _ascPada picks the name in column 6 and, plus one, the number in column 8. This is
            // the same pairing the planet rows use with combust.
            ra.Text = NakshatraNames3[_ascPada];
            g.Children.Add(ra);

            ra = new TextBlock();
            ra.FontSize = CellFontSize;
            ra.FontFamily = Fonts.TextFamily25;
            ra.FontWeight = GetFontWeight(Fonts.TextStyle05);
            ra.FontStyle = GetFontStyle(Fonts.TextStyle05);
            Grid.SetRow(ra, kprow);
            Grid.SetColumn(ra, 7);
            ra.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            ra.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            ra.Text = "--";
            g.Children.Add(ra);

            ra = new TextBlock();
            ra.FontSize = CellFontSize;
            ra.FontFamily = Fonts.TextFamily25;
            ra.FontWeight = GetFontWeight(Fonts.TextStyle05);
            ra.FontStyle = GetFontStyle(Fonts.TextStyle05);
            Grid.SetRow(ra, kprow);
            Grid.SetColumn(ra, 8);
            ra.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            ra.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            ra.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            ra.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            ra.Text = Convert.ToString(_ascPada + 1);
            g.Children.Add(ra);

            ra = new TextBlock();
            ra.FontSize = SmallFontSize2;
            ra.FontFamily = Fonts.TextFamily05;
            ra.FontWeight = GetFontWeight(Fonts.TextStyle05);
            ra.FontStyle = GetFontStyle(Fonts.TextStyle05);
            Grid.SetRow(ra, kprow);
            Grid.SetColumn(ra, 9);
            ra.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            ra.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            ra.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            ra.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            ra.Text = PlanetNames2[_ascSubLord];
            g.Children.Add(ra);

            ra = new TextBlock();
            ra.FontSize = SmallFontSize2;
            ra.FontFamily = Fonts.TextFamily05;
            ra.FontWeight = GetFontWeight(Fonts.TextStyle05);
            ra.FontStyle = GetFontStyle(Fonts.TextStyle05);
            Grid.SetRow(ra, kprow);
            Grid.SetColumn(ra, 10);
            ra.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            ra.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            ra.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            ra.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            ra.Text = PlanetNames2[_ascNak];
            g.Children.Add(ra);

            ra = new TextBlock();
            ra.FontSize = SmallFontSize2;
            ra.FontFamily = Fonts.TextFamily05;
            ra.FontWeight = GetFontWeight(Fonts.TextStyle05);
            ra.FontStyle = GetFontStyle(Fonts.TextStyle05);
            Grid.SetRow(ra, kprow);
            Grid.SetColumn(ra, 11);
            ra.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            ra.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            ra.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            ra.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            ra.Text = PlanetNames2[_ascRetro];
            g.Children.Add(ra);

            ra = new TextBlock();
            ra.FontSize = CellFontSize;
            ra.FontFamily = Fonts.TextFamily25;
            ra.FontWeight = GetFontWeight(Fonts.TextStyle05);
            ra.FontStyle = GetFontStyle(Fonts.TextStyle05);
            Grid.SetRow(ra, kprow);
            Grid.SetColumn(ra, 12);
            ra.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            ra.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            ra.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            ra.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            ra.Text = "--";
            g.Children.Add(ra);

            #region drawgraphic border

            // academicLine decides only whether a border and rule lines are added. When it is
            // false, the bare grid goes straight into the Viewbox.
            if (academicLine)
            {
                Border br = new Border();
                br.BorderThickness = new Thickness(1, 1, 1, 1);
                br.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                br.CornerRadius = new CornerRadius(BorderRadius);
                // The grid's margin is zeroed so that it fills the Border with no gap.
                g.Margin = new Thickness(0, 0, 0, 0);

                // rm is 12, the last column index, so rm + 1 is 13, the column count. kprow is 14,
                // the last row, so kprow - 1 is 13, the last of the loop rows.
                int rm = 12;
                int columncount = 0;

                // The rule helpers take g by ref, so they can add children to it or even replace
                // it. br.Child is set only after all four calls, so the border wraps whatever g
                // holds by then.
                AddVerticalRules(ref g, columncount, kprow, rm);


                int[] arraycordination = new int[2];
                // arraycordination becomes {0, 13}; element 0 keeps its default of zero.
                arraycordination[1] = kprow - 1;
                AddRowRules(ref g, arraycordination, rm + 1, 2);

                // arrayRow holds the values 2 through 11 in ascending order. It is passed together
                // with kprow, which is 14.
                int[] arrayRow = new int[10];
                arrayRow[0] = 2;
                arrayRow[1] = 3;
                arrayRow[2] = 4;
                arrayRow[3] = 5;
                arrayRow[4] = 6;
                arrayRow[5] = 7;
                arrayRow[6] = 8;
                arrayRow[7] = 9;
                arrayRow[8] = 10;
                arrayRow[9] = 11;
                AddVerticalRulesAt(ref g, kprow, arrayRow, 2);
                AddRangeRowRules(ref g, 1, rm + 1, kprow - 1);

                // The Border goes inside the Viewbox, so the border lines scale together with the
                // table.
                br.Child = g;
                vb.Child = br;
            }
            else
            {
                vb.Child = g;
            }
            #endregion

            // pageGrid is added to Page only after every cell and rule is in place.
            pageGrid.Children.Add(vb);
            Page.Children.Add(pageGrid);
            #endregion
        }
    }
}
