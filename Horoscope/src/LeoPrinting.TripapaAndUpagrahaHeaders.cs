/*
 * Builds the printable Tripapa table and three one-line headers, and appends each as WPF elements
 * to the shared Page panel. Every builder takes the same path. It resets BaseOffset, calls
 * ComputeScale with the block size, and uses the smaller of ScaleX and ScaleY as the font scale.
 * It then converts the left and top margins with ToPageX and ToPageY and wraps its content in a
 * Viewbox inside a sized, margined Grid. The table reads planet indices from
 * Astrology.CallTripapa, while each header reads one sign index and one numeric value from an
 * Astrology or House_KP call and formats the value with CalculationHelpers.FormatSignedHms. The
 * builders overwrite the shared font-size fields SmallFontSize2 and CellFontSize, and the table
 * also overwrites Latitudes, so the builder that ran last decides those values.
 */
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Data;
using DallaRa;
using System.Resources;
using System.Printing;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Lays out the Tripapa table: a title row across all 13 columns, then three blocks, each
        /// made of a spacer row and one row per entry in Latitudes. In each block, label rows 0 to
        /// 2 hold running numbers and label rows 3 to 5 hold planet names looked up through the
        /// tripapa array. The finished grid is framed, ruled, put in a Fill-stretched Viewbox and
        /// appended to Page.
        /// </summary>
        private void BuildTripapaPage(double left, double right, double top, double bottom, double width, double height)
        {
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            // BaseOffset is cleared and ComputeScale is called before ScaleX, ScaleY, ToPageX and
            // ToPageY are read below.
            BaseOffset = 0;
            ComputeScale(width, height);
            double posX = ToPageX(marginLeft);
            double posY = ToPageY(top);
            // Fonts follow the smaller of the two axis scales, so text sized for the tighter
            // direction also fits the other one; with ScaleX 0.9 and ScaleY 0.7, scale is 0.7.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Each size is truncated to int: a base plus Padding of 12 at scale 0.7 gives 8.4,
            // stored as 8. SmallFontSize2 and CellFontSize are shared fields that the header
            // builders later overwrite with their own values.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            // MainG gets its own size from WidthScale and HeightScale; the Viewbox later stretches
            // it to the outer grid, so these values set the table's internal proportions rather
            // than its printed size.
            Grid MainG = new Grid();
            MainG.Width = width * WidthScale;
            MainG.Height = height * HeightScale;
            ColumnDefinition newCol = new ColumnDefinition();
            // The label column is 100 units wide and each of the 12 data columns is 30, so the
            // grid totals 460*ScaleX before the Viewbox scales it.
            newCol.Width = new GridLength(100 * ScaleX);
            MainG.ColumnDefinitions.Add(newCol);
            newCol = new ColumnDefinition();
            newCol.Width = new GridLength(30 * ScaleX);
            MainG.ColumnDefinitions.Add(newCol);
            newCol = new ColumnDefinition();
            newCol.Width = new GridLength(30 * ScaleX);
            MainG.ColumnDefinitions.Add(newCol);
            newCol = new ColumnDefinition();
            newCol.Width = new GridLength(30 * ScaleX);
            MainG.ColumnDefinitions.Add(newCol);
            newCol = new ColumnDefinition();
            newCol.Width = new GridLength(30 * ScaleX);
            MainG.ColumnDefinitions.Add(newCol);
            newCol = new ColumnDefinition();
            newCol.Width = new GridLength(30 * ScaleX);
            MainG.ColumnDefinitions.Add(newCol);
            newCol = new ColumnDefinition();
            newCol.Width = new GridLength(30 * ScaleX);
            MainG.ColumnDefinitions.Add(newCol);
            newCol = new ColumnDefinition();
            newCol.Width = new GridLength(30 * ScaleX);
            MainG.ColumnDefinitions.Add(newCol);
            newCol = new ColumnDefinition();
            newCol.Width = new GridLength(30 * ScaleX);
            MainG.ColumnDefinitions.Add(newCol);
            newCol = new ColumnDefinition();
            newCol.Width = new GridLength(30 * ScaleX);
            MainG.ColumnDefinitions.Add(newCol);
            newCol = new ColumnDefinition();
            newCol.Width = new GridLength(30 * ScaleX);
            MainG.ColumnDefinitions.Add(newCol);
            newCol = new ColumnDefinition();
            newCol.Width = new GridLength(30 * ScaleX);
            MainG.ColumnDefinitions.Add(newCol);
            newCol = new ColumnDefinition();
            newCol.Width = new GridLength(30 * ScaleX);
            MainG.ColumnDefinitions.Add(newCol);
            TextBlock cellBlock;
            // rowCount always holds the index of the last row added; starting at -1 makes the
            // heading row row 0.
            int rowCount = -1;

            //add heading row for the Tripaptha
            MainG.RowDefinitions.Add(new RowDefinition());
            rowCount++;

            StackPanel sp = new StackPanel();
            sp.Orientation = Orientation.Vertical;
            sp.HorizontalAlignment = HorizontalAlignment.Center;
            Grid grid_SubSubTripaptha = new Grid();
            grid_SubSubTripaptha.RowDefinitions.Add(new RowDefinition());
            grid_SubSubTripaptha.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            // The outer grid carries the page position: posX and posY become the left and top
            // margins, and the raw right and bottom values become the other two.
            grid_SubSubTripaptha.Margin = new System.Windows.Thickness(posX, posY, marginRight, marginBottom);
            grid_SubSubTripaptha.Width = width * WidthScale;
            grid_SubSubTripaptha.Height = height * HeightScale;
            grid_SubSubTripaptha.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Fill scales width and height independently, so the table fills the outer grid
            // exactly even when its own aspect ratio differs.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            int[] tripapa;
            Astrology myaa = new Astrology();
            // Only indices 100 through 207 of tripapa are read below, so CallTripapa must return
            // at least 208 entries, each a valid index into PlanetNames2.
            myaa.CallTripapa(out tripapa);

            cellBlock = new TextBlock();
            cellBlock.FontSize = TitleFontSize2;
            cellBlock.FontFamily = Fonts.TextFamily06;
            cellBlock.FontWeight = ToFontWeight(Fonts.TextStyle06);
            cellBlock.FontStyle = ToFontStyle(Fonts.TextStyle06);
            cellBlock.HorizontalAlignment = HorizontalAlignment.Center;
            cellBlock.VerticalAlignment = VerticalAlignment.Center;
            cellBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(cellBlock, rowCount);
            // The title spans two rows: row 0 and the spacer row that the first block adds at k =
            // 0, so no extra gap appears under it.
            Grid.SetRowSpan(cellBlock, 2);
            Grid.SetColumn(cellBlock, 0);
            Grid.SetColumnSpan(cellBlock, 13);
            // Only the first segment of the expanded PrnTripapaHead template is shown as the
            // title.
            cellBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnTripapaHead"), ref LanguageResources)[0];

            MainG.Children.Add(cellBlock);

            // Latitudes is a field, not a local, so this assignment replaces it for any later
            // reader; its length sets how many labelled rows each block gets.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnTripapaLeftHead"), ref LanguageResources);

            // tripapa1, tripapa2 and tripapa3 end up holding 1 to 36, 37 to 72 and 73 to 108,
            // because counter keeps counting across the three loops without being reset.
            int[] tripapa1 = new int[36];
            int[] tripapa2 = new int[36];
            int[] tripapa3 = new int[36];
            int j, i;
            int counter = 0;
            for (i = 0; i < 36; i++)
            {
                counter++;
                tripapa1[i] = counter;
            }
            for (i = 0; i < 36; i++)
            {
                counter++;
                tripapa2[i] = counter;
            }
            for (i = 0; i < 36; i++)
            {
                counter++;
                tripapa3[i] = counter;
            }

            // From here on, counter is the position in the 36-entry number arrays. It is reset to
            // k*12 for every label row, so block k shows entries k*12 through k*12 + 11.
            counter = 0;
            int k;
            // Each pass builds one block of 12 columns, and three passes cover all 36 entries of
            // each number array.
            for (k = 0; k < 3; k++)
            {

                //add new row for next tripapta table
                MainG.RowDefinitions.Add(new RowDefinition());
                rowCount++;

                // Each block adds one spacer row plus Latitudes.Length rows. With six labels,
                // rowCount ends at 3 * (1 + 6) = 21, giving 22 rows. An empty Latitudes leaves
                // only the title and spacer rows.
                for (i = 0; i < Latitudes.Length; i++)
                {

                    //add row for Number.... Tripapa[.]
                    MainG.RowDefinitions.Add(new RowDefinition());
                    rowCount++;

                    cellBlock = new TextBlock();
                    cellBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                    cellBlock.FontSize = LabelFontSize;
                    cellBlock.FontFamily = Fonts.TextFamily03;
                    cellBlock.FontWeight = ToFontWeight(Fonts.TextStyle03);
                    cellBlock.FontStyle = ToFontStyle(Fonts.TextStyle03);
                    // The label sits in column 0 of the row just added; the data cells below use
                    // columns 1 to 12.
                    Grid.SetRow(cellBlock, rowCount); Grid.SetColumn(cellBlock, 0);
                    cellBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    cellBlock.VerticalAlignment = VerticalAlignment.Center;
                    // The BorderPadLeft left margin indents the row labels from the cell edge.
                    cellBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    cellBlock.Text = Latitudes[i];
                    MainG.Children.Add(cellBlock);

                    // Example: k = 1, i = 1, j = 0 reads tripapa2[12], which holds 49.
                    counter = k * 12;
                    for (j = 0; j < 12; j++)
                    {
                        cellBlock = new TextBlock();
                        Grid.SetRow(cellBlock, rowCount); Grid.SetColumn(cellBlock, j + 1);
                        cellBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        cellBlock.VerticalAlignment = VerticalAlignment.Center;

                        // Label rows 0 to 2 show the running numbers in TextFamily25 at
                        // CellFontSize. A cell joins MainG only inside a matching branch, so label
                        // rows with index 6 or more get no data cells.
                        if (i == 0)
                        {
                            cellBlock.FontSize = CellFontSize;
                            cellBlock.FontFamily = Fonts.TextFamily25;
                            cellBlock.FontWeight = ToFontWeight(Fonts.TextStyle05);
                            cellBlock.FontStyle = ToFontStyle(Fonts.TextStyle05);
                            cellBlock.Text = tripapa1[counter].ToString();

                            cellBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                            MainG.Children.Add(cellBlock);
                        }
                        else if (i == 1)
                        {
                            cellBlock.FontSize = CellFontSize;
                            cellBlock.FontFamily = Fonts.TextFamily25;
                            cellBlock.FontWeight = ToFontWeight(Fonts.TextStyle05);
                            cellBlock.FontStyle = ToFontStyle(Fonts.TextStyle05);
                            cellBlock.Text = tripapa2[counter].ToString();

                            cellBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                            MainG.Children.Add(cellBlock);
                        }
                        else if (i == 2)
                        {
                            cellBlock.FontSize = CellFontSize;
                            cellBlock.FontFamily = Fonts.TextFamily25;
                            cellBlock.FontWeight = ToFontWeight(Fonts.TextStyle05);
                            cellBlock.FontStyle = ToFontStyle(Fonts.TextStyle05);
                            cellBlock.Text = tripapa3[counter].ToString();

                            cellBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                            MainG.Children.Add(cellBlock);
                        }

                        // Planet rows read tripapa at 100 + 36*k + 12*(i - 3) + j. For k = 1 and i
                        // = 4 that starts at 148, and the last read, at k = 2, i = 5, j = 11, is
                        // index 207.
                        if (k == 0)
                        {
                            if (i == 3)
                            {
                                cellBlock.FontSize = SmallFontSize2;
                                cellBlock.FontFamily = Fonts.TextFamily05;
                                cellBlock.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                cellBlock.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                // The tripapa entry is used directly as an index into
                                // PlanetNames2. Planet names use TextFamily05 at SmallFontSize2
                                // with ThemeColor10, which sets them apart from the numeric rows.
                                cellBlock.Text = PlanetNames2[(tripapa[100 + j])];

                                cellBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                MainG.Children.Add(cellBlock);
                            }
                            else if (i == 4)
                            {
                                cellBlock.FontSize = SmallFontSize2;
                                cellBlock.FontFamily = Fonts.TextFamily05;
                                cellBlock.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                cellBlock.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                cellBlock.Text = PlanetNames2[(tripapa[112 + j])];

                                cellBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                MainG.Children.Add(cellBlock);
                            }
                            else if (i == 5)
                            {
                                cellBlock.FontSize = SmallFontSize2;
                                cellBlock.FontFamily = Fonts.TextFamily05;
                                cellBlock.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                cellBlock.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                cellBlock.Text = PlanetNames2[(tripapa[124 + j])];

                                cellBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                MainG.Children.Add(cellBlock);
                            }
                        }
                        else if (k == 1)
                        {
                            if (i == 3)
                            {
                                cellBlock.FontSize = SmallFontSize2;
                                cellBlock.FontFamily = Fonts.TextFamily05;
                                cellBlock.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                cellBlock.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                cellBlock.Text = PlanetNames2[(tripapa[136 + j])];

                                cellBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                MainG.Children.Add(cellBlock);
                            }
                            else if (i == 4)
                            {
                                cellBlock.FontSize = SmallFontSize2;
                                cellBlock.FontFamily = Fonts.TextFamily05;
                                cellBlock.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                cellBlock.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                cellBlock.Text = PlanetNames2[(tripapa[148 + j])];

                                cellBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                MainG.Children.Add(cellBlock);
                            }
                            else if (i == 5)
                            {
                                cellBlock.FontSize = SmallFontSize2;
                                cellBlock.FontFamily = Fonts.TextFamily05;
                                cellBlock.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                cellBlock.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                cellBlock.Text = PlanetNames2[(tripapa[160 + j])];

                                cellBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                MainG.Children.Add(cellBlock);
                            }
                        }
                        else if (k == 2)
                        {
                            if (i == 3)
                            {
                                cellBlock.FontSize = SmallFontSize2;
                                cellBlock.FontFamily = Fonts.TextFamily05;
                                cellBlock.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                cellBlock.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                cellBlock.Text = PlanetNames2[(tripapa[172 + j])];

                                cellBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                MainG.Children.Add(cellBlock);
                            }
                            else if (i == 4)
                            {
                                cellBlock.FontSize = SmallFontSize2;
                                cellBlock.FontFamily = Fonts.TextFamily05;
                                cellBlock.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                cellBlock.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                cellBlock.Text = PlanetNames2[(tripapa[184 + j])];

                                cellBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                MainG.Children.Add(cellBlock);
                            }
                            else if (i == 5)
                            {
                                cellBlock.FontSize = SmallFontSize2;
                                cellBlock.FontFamily = Fonts.TextFamily05;
                                cellBlock.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                cellBlock.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                cellBlock.Text = PlanetNames2[(tripapa[196 + j])];

                                cellBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                MainG.Children.Add(cellBlock);
                            }
                        }
                        // counter advances once per column whatever the label row, so after cell j
                        // it equals k*12 + j + 1; the next label row resets it.
                        counter++;
                    }
                }
            }

            Border outerBorder = new Border();
            // The border frames the table only when BordersEnabled is set. Otherwise the Border is still
            // created and holds the grid without drawing an outline.
            if (BordersEnabled)
            {
                outerBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                outerBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                outerBorder.CornerRadius = new CornerRadius(BorderRadius);
            }

            // mygr is the number of data columns, and mygr + 1 adds the label column to make all
            // 13. The rule helpers run only after every row exists, so rowCount is the final row
            // index and rowCount + 1 is the row total.
            int mygr = 12;
            AddVerticalRules(ref MainG, 2, rowCount + 1, mygr);
            AddRowRules(ref MainG, new int[] { 1 }, mygr + 1, 1);
            AddRangeRowRules(ref MainG, 2, mygr + 1, rowCount);

            // The nesting runs MainG inside the Border, the Border inside the Viewbox, and the
            // Viewbox inside grid_SubSubTripaptha. Only that outermost grid is added to Page.
            outerBorder.Child = MainG;

            viewbox.Child = outerBorder;
            grid_SubSubTripaptha.Children.Add(viewbox);
            // Each call appends another child to Page and removes none.
            Page.Children.Add(grid_SubSubTripaptha);
        }

        /// <summary>
        /// Builds a one-line header from four parts: label segment 14 of PrnAstroHeader, a colon
        /// separator, the sign name at SignNames[mndpada], and the value from CallMandi formatted
        /// by FormatSignedHms. The line is centred in a Viewbox inside a margined grid that is
        /// appended to Page.
        /// </summary>
        private void BuildAstroHeaderPage(double left, double right, double top, double bottom, double width, double height)
        {
            byte mndpada = 0;
            double j = 0;
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Here SmallFontSize2 is derived from TitleBaseSize rather than BaseSize, so it
            // replaces the smaller size that BuildTripapaPage left in the field.
            SmallFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            // Chart types 0 and 11 draw the separator and value at title size; any other chart
            // type draws them 4 units smaller before scaling. For example, TitleBaseSize + Padding
            // = 20 at scale 0.5 gives 10 in the first case and 16 * 0.5 = 8 otherwise.
            if (ChartType == 0 || ChartType == 11)
            {
                CellFontSize = (int)((TitleBaseSize + Padding) * scale);
            }
            else
            {
                CellFontSize = (int)((TitleBaseSize - 4 + Padding) * scale);
            }
            double posX = ToPageX(marginLeft);
            double posY = ToPageY(top);
            Grid myGrid = new Grid();
            myGrid.RowDefinitions.Add(new RowDefinition());
            myGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox = new Viewbox();
            myGrid.Margin = new System.Windows.Thickness(posX, posY, marginRight, marginBottom);
            myGrid.Width = width * WidthScale;
            myGrid.Height = height * HeightScale;
            myGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            CalculationHelpers formatter = new CalculationHelpers();
            Astrology myAstro = new Astrology();
            // CallMandi returns the value in j and a sign index in mndpada. The sign index is used
            // below as a zero-based index into SignNames.
            myAstro.CallMandi(out j, out mndpada);
            string headingText = "";
            headingText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[14];
            TextBlock myTextBlock = new TextBlock();
            // The header is four Runs in one TextBlock: label, separator, sign name with a
            // trailing space, and formatted value. The label and sign use TextFamily06 at
            // SmallFontSize2, while the separator and value use TextFamily25 at CellFontSize.
            System.Windows.Documents.Run newRun = new System.Windows.Documents.Run();
            newRun.FontFamily = Fonts.TextFamily06;
            newRun.Text = headingText;
            newRun.FontSize = SmallFontSize2;
            newRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            myTextBlock.Inlines.Add(newRun);
            newRun = new System.Windows.Documents.Run();
            newRun.FontFamily = Fonts.TextFamily25;
            newRun.Text = "  : ";
            newRun.FontSize = CellFontSize;
            newRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            myTextBlock.Inlines.Add(newRun);
            newRun = new System.Windows.Documents.Run();
            newRun.FontFamily = Fonts.TextFamily06;
            newRun.Text = SignNames[mndpada] + " ";
            newRun.FontSize = SmallFontSize2;
            newRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            myTextBlock.Inlines.Add(newRun);
            Astronomy myam = new Astronomy();
            // FormatSignedHms writes its text into headingText, reusing the variable that held the
            // label; the label Run already holds its own reference to the earlier string.
            formatter.FormatSignedHms(j, out headingText);
            newRun = new System.Windows.Documents.Run();
            newRun.FontFamily = Fonts.TextFamily25;
            newRun.Text = headingText;
            newRun.FontSize = CellFontSize;
            newRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            myTextBlock.Inlines.Add(newRun);
            StackPanel sp = new StackPanel();
            sp.HorizontalAlignment = HorizontalAlignment.Center;
            // Weight and style are set on the TextBlock, not on the Runs, so the Runs inherit them
            // through WPF property inheritance.
            myTextBlock.FontWeight = ToFontWeight(Fonts.TextStyle06);
            myTextBlock.FontStyle = ToFontStyle(Fonts.TextStyle06);
            myTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
            sp.Children.Add(myTextBlock);
            // This Viewbox keeps its default Uniform stretch. Unlike the table, the header keeps
            // its aspect ratio while it is scaled into the grid.
            viewbox.Child = sp;
            myGrid.Children.Add(viewbox);
            Page.Children.Add(myGrid);
        }

        /// <summary>
        /// Uses the same layout and font rules as BuildAstroHeaderPage. The label is segment 6 of
        /// PrnKPHeader, and the value and sign index come from House_KP.CallFortuna.
        /// </summary>
        private void BuildKpHeaderPage(double left, double right, double top, double bottom, double width, double height)
        {
            byte gul;
            double gulj;
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            SmallFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            if (ChartType == 0 || ChartType == 11)
            {
                CellFontSize = (int)((TitleBaseSize + Padding) * scale);
            }
            else
            {
                CellFontSize = (int)((TitleBaseSize - 4 + Padding) * scale);
            }

            double posX = ToPageX(marginLeft);
            double posY = ToPageY(top);
            Grid myGrid = new Grid();
            myGrid.RowDefinitions.Add(new RowDefinition());
            myGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            myGrid.Margin = new System.Windows.Thickness(posX, posY, marginRight, marginBottom);
            myGrid.Width = width * WidthScale;
            myGrid.Height = height * HeightScale;
            myGrid.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            CalculationHelpers formatter = new CalculationHelpers();
            House_KP myaastr = new House_KP();
            // As with CallMandi and CallGulika, the numeric value comes out first and the sign
            // index second.
            myaastr.CallFortuna(out gulj, out gul);
            string headingText = "";
            headingText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnKPHeader"), ref LanguageResources)[6];
            TextBlock myTextBlock = new TextBlock();
            System.Windows.Documents.Run newRun = new System.Windows.Documents.Run();
            newRun.FontFamily = Fonts.TextFamily06;
            newRun.Text = headingText;
            newRun.FontSize = SmallFontSize2;
            newRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            myTextBlock.Inlines.Add(newRun);
            newRun = new System.Windows.Documents.Run();
            newRun.FontFamily = Fonts.TextFamily25;
            newRun.Text = "  : ";
            newRun.FontSize = CellFontSize;
            newRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            myTextBlock.Inlines.Add(newRun);
            newRun = new System.Windows.Documents.Run();
            newRun.FontFamily = Fonts.TextFamily06;
            // The sign index from CallFortuna is treated as one-based: gul = 1 selects
            // SignNames[0], so gul must be between 1 and SignNames.Length.
            newRun.Text = SignNames[gul - 1] + " ";
            newRun.FontSize = SmallFontSize2;
            newRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            myTextBlock.Inlines.Add(newRun);
            Astronomy myam = new Astronomy();
            formatter.FormatSignedHms(gulj, out headingText);
            newRun = new System.Windows.Documents.Run();
            newRun.FontFamily = Fonts.TextFamily25;
            newRun.Text = headingText;
            newRun.FontSize = CellFontSize;
            newRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            myTextBlock.Inlines.Add(newRun);
            StackPanel sp = new StackPanel();
            sp.HorizontalAlignment = HorizontalAlignment.Center;
            myTextBlock.FontWeight = ToFontWeight(Fonts.TextStyle06);
            myTextBlock.FontStyle = ToFontStyle(Fonts.TextStyle06);
            myTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
            sp.Children.Add(myTextBlock);
            viewbox.Child = sp;
            myGrid.Children.Add(viewbox);
            Page.Children.Add(myGrid);
        }

        /// <summary>
        /// Uses the same layout and font rules as the other two headers. The label is segment 1 of
        /// AstroUpagrahaNm, and the value and sign index come from Astrology.CallGulika.
        /// </summary>
        private void BuildUpagrahaPage(double left, double right, double top, double bottom, double width, double height)
        {
            byte gul;
            double gulj;
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            SmallFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            if (ChartType == 0 || ChartType == 11)
            {
                CellFontSize = (int)((TitleBaseSize + Padding) * scale);
            }
            else
            {
                CellFontSize = (int)((TitleBaseSize - 4 + Padding) * scale);
            }

            double posX = ToPageX(marginLeft);
            double posY = ToPageY(top);
            Grid myGrid = new Grid();
            myGrid.RowDefinitions.Add(new RowDefinition());
            myGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            myGrid.Margin = new System.Windows.Thickness(posX, posY, marginRight, marginBottom);
            myGrid.Width = width * WidthScale;
            myGrid.Height = height * HeightScale;
            myGrid.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            CalculationHelpers formatter = new CalculationHelpers();
            Astrology myaastr = new Astrology();
            myaastr.CallGulika(out gulj, out gul);
            string headingText = "";
            headingText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroUpagrahaNm"), ref LanguageResources)[1];
            TextBlock myTextBlock = new TextBlock();
            System.Windows.Documents.Run newRun = new System.Windows.Documents.Run();
            newRun.FontFamily = Fonts.TextFamily06;
            newRun.Text = headingText;
            newRun.FontSize = SmallFontSize2;
            newRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            myTextBlock.Inlines.Add(newRun);
            newRun = new System.Windows.Documents.Run();
            newRun.FontFamily = Fonts.TextFamily25;
            newRun.Text = "  : ";
            newRun.FontSize = CellFontSize;
            newRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            myTextBlock.Inlines.Add(newRun);
            newRun = new System.Windows.Documents.Run();
            newRun.FontFamily = Fonts.TextFamily06;
            // Unlike the KP header, this sign index is used zero-based, as in the Mandi header, so
            // gul must be below SignNames.Length.
            newRun.Text = SignNames[gul] + " ";
            newRun.FontSize = SmallFontSize2;
            newRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            myTextBlock.Inlines.Add(newRun);
            Astronomy myam = new Astronomy();
            formatter.FormatSignedHms(gulj, out headingText);
            newRun = new System.Windows.Documents.Run();
            newRun.FontFamily = Fonts.TextFamily25;
            newRun.Text = headingText;
            newRun.FontSize = CellFontSize;
            newRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            myTextBlock.Inlines.Add(newRun);
            StackPanel sp = new StackPanel();
            sp.HorizontalAlignment = HorizontalAlignment.Center;
            myTextBlock.FontWeight = ToFontWeight(Fonts.TextStyle06);
            myTextBlock.FontStyle = ToFontStyle(Fonts.TextStyle06);
            myTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
            sp.Children.Add(myTextBlock);
            viewbox.Child = sp;
            myGrid.Children.Add(viewbox);
            Page.Children.Add(myGrid);
        }
    }
}
