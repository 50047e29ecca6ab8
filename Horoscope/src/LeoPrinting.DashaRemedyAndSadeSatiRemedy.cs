/*
 * Builds two kinds of print page for the LeoPrinting control: a four-column remedy table covering
 * four dasha periods, and the Sade Sati pages, which are a stretched title plus a long remedy text
 * that flows over as many pages as it needs. Both read localized strings through
 * GlobalState.ExpandTemplateSegments, which splits one resource into an indexed array of segments,
 * and both add what they build to the shared Page panel. They also share instance fields set
 * elsewhere in the class, such as the scale factors, font sizes and LineSpacing. The text page
 * also uses OverflowState and PredictionBlock, which persist across the page breaks that
 * FinishPageAndStart makes.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using System.Resources;
using System.Data.SQLite;
using System.Data.Common;
using Newtonsoft.Json;
using DallaRa;
using Microsoft.Win32;
using System.Data;
using Brush = System.Windows.Media.Brush;
using Color = System.Windows.Media.Color;
using FontFamily = System.Windows.Media.FontFamily;
using Image = System.Drawing.Image;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the remedy table for four dasha periods (the periods the remedies call numbers
        /// 6 to 9). Each period gets seven rows, and a blank row separates one period from the
        /// next. The grid sits inside a Border, which sits inside a fill-stretched Viewbox, and the
        /// whole is added to Page once the rows and rules are placed.
        /// </summary>
        private void BuildDashaPage(double left, double right, double top, double bottom, double FormWidth, double FormHeight)
        {
            double thickness = left;
            double thickness1 = right;
            double thickness2 = bottom;
            // BaseOffset is reset before ComputeScale runs, and ScaleX and ScaleY are read only
            // after it, so this order must stay.
            BaseOffset = 0;
            ComputeScale(FormWidth, FormHeight);
            // Only the left and top margins go through the scaling helpers; the right and bottom
            // margins are applied unscaled in grid3.Margin below.
            double X = ScaleMarginX(thickness);
            double Y = ScaleMarginY(top);
            // The scale is capped at ScaleY for font sizes only. Column widths below still use
            // the uncapped ScaleX, so on large forms the columns grow while the text stops
            // growing.
            double ActualScale = ScaleX;
            if (ScaleX > ScaleY)
            {
                ActualScale = ScaleY;
            }
            // Each font size is (base + Padding) * ActualScale, cut to an int. For example, a base
            // plus Padding of 10 at a scale of 1.25 gives 12.5, which becomes 12.
            SmallFontSize2 = (int)((BaseSize + Padding) * ActualScale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * ActualScale);
            LabelFontSize = (int)((LabelFontBase + Padding) * ActualScale);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * ActualScale);
            CellFontSize = (int)((ValueBaseSize + Padding) * ActualScale);

            new CalculationHelpers();

            // Slot 0 holds a localized label; slots 1 to 9 are filled further down from the dasha
            // calculation.
            Latitudes = new string[10];
            Grid stackPanel = new Grid();

            Latitudes[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("GemsOptNm"), ref LanguageResources)[0];

            // HeaderTexts is replaced by the lRemDashaPlanets segments before this method reads
            // it, so the row labels come from that later value and not from this one.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lFavourableGems"), ref LanguageResources);

            StoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavStoneNm"), ref LanguageResources);
            // The inner grid and the outer grid3 use the same scaled size, so the Viewbox fits the
            // table into the same area it occupies.
            stackPanel.Width = FormWidth * WidthScale;
            stackPanel.Height = FormHeight * HeightScale;

            string remedyText;
            // The label column is 70 units wide and the three value columns are 100 each. All four
            // are multiplied by the uncapped ScaleX.
            ColumnDefinition colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(70 * ScaleX);
            stackPanel.ColumnDefinitions.Add(colDef1);
            colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(100 * ScaleX);
            stackPanel.ColumnDefinitions.Add(colDef1);
            colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(100 * ScaleX);
            stackPanel.ColumnDefinitions.Add(colDef1);
            colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(100 * ScaleX);
            stackPanel.ColumnDefinitions.Add(colDef1);

            TextBlock TxBlock;
            // Ccp is the index of the last row added. It starts at -1 so the first RowDefinition
            // added becomes row 0, and it is incremented every time a row is added.
            int Ccp = -1;

            Grid grid3 = new Grid();
            grid3.RowDefinitions.Add(new RowDefinition());
            grid3.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb = new Viewbox();
            vb.Stretch = Stretch.Uniform;
            grid3.Margin = new Thickness(X, Y, thickness1, thickness2);
            grid3.Width = FormWidth * WidthScale;
            grid3.Height = FormHeight * HeightScale;
            grid3.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = HorizontalAlignment.Left;
            // This Fill setting overrides the Uniform set a few lines earlier, so the table is
            // stretched to the Viewbox on both axes, which need not keep its aspect ratio.
            vb.Stretch = Stretch.Fill;

            DashaData = new DallaRa.Dashas();

            double[] DashaWorkArea = null;
            int NumberOfPlanetGroups = 0;
            int kl1 = 21;
            // The integer arguments are passed as they stand. The call fills DashaWorkArea and
            // NumberOfPlanetGroups by reference.
            DashaData.CallDashaCalc(0, 0, 1, 0, ref DashaWorkArea, ref NumberOfPlanetGroups);

            // Nine planet indexes are read from every second slot of the work area, starting at
            // 21. For example, i1 = 1 reads slot 21, i1 = 2 reads slot 23, and i1 = 9 reads slot
            // 37.
            for (int i1 = 1; i1 <= 9; i1++)
            {
                // The double is cast to int before it is used as an index, so a value such as 4.0
                // picks PlanetNames[4].
                Latitudes[i1] = PlanetNames[(int)DashaWorkArea[kl1]];
                kl1 += 2;
            }

            string[] RemDetails = new string[10];

            byte dsn1 = 0;
            byte[] dsrem1 = null;
            string[] drem2 = null;
            byte dsrem4 = 0;
            string drem5 = null;
            byte dsrem6 = 0;
            byte[] dda1 = null, dda2 = null;
            DallaRa.Remedies remedies = new DallaRa.Remedies();
            byte[][] DTib = null;
            remedies.DashaGems(ref DTib);
            // The seven row labels come from PrintDashaRemedies followed by the lRemDashaPlanets
            // segments. They are joined into RowLabels, and only indexes 0 to 6 are read.
            string[] PrintDashaRemedies = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPrintDashaRemedies"), ref LanguageResources);
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRemDashaPlanets"), ref LanguageResources);
            CerealNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstCerealsNm"), ref LanguageResources);
            LiquidNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstLiquidsNm"), ref LanguageResources);
            ItemNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstItemNm"), ref LanguageResources);
            string[] RemedyDays;
            // RowLabels is sized to hold both arrays end to end. If PrintDashaRemedies alone has
            // seven or more segments, every label shown comes from it.
            string[] RowLabels = new string[PrintDashaRemedies.Length + HeaderTexts.Length];
            Array.Copy(PrintDashaRemedies, RowLabels, PrintDashaRemedies.Length);
            Array.Copy(HeaderTexts, 0, RowLabels, PrintDashaRemedies.Length, HeaderTexts.Length);
            remedyText = "";
            byte k1, k2, ddw, k3;
            // k1 is a byte running from 6 to 9, so four blocks are built, each with its own call
            // into the remedies calculation.
            for (k1 = 6; k1 <= 9; k1++)
            {
                // The single call fills every by-ref output the block's rows read: the planet
                // index (dsn1), two detail strings, three stone indexes, three texts, a colour
                // index with its note, a day index, five food indexes and three offering indexes.
                remedies.CallDashaRemediesCalc(k1, ref dsn1, ref RemDetails, ref dsrem1, ref drem2, ref dsrem4, ref drem5, ref dsrem6, ref dda1, ref dda2);
                // RemedyDays holds nine entries. Entries 0 to 6 are the day names, and two more
                // repeat DayNames[6] and DayNames[2], so a day index from the calculation may
                // range from 0 to 8.
                RemedyDays = new string[9];
                for (k2 = 0; k2 < 7; k2++)
                {
                    RemedyDays[k2] = DayNames[k2];
                }
                RemedyDays[7] = DayNames[6];
                RemedyDays[8] = DayNames[2];
                // Rows 0 to 2 of a block put separate values in columns 1, 2 and 3. Rows 3 to 6
                // put one block in column 1 that spans all three value columns.
                for (ddw = 0; ddw <= 6; ddw++)
                {
                    if (ddw <= 2)
                    {
                        stackPanel.RowDefinitions.Add(new RowDefinition());
                        Ccp++;

                        TxBlock = new TextBlock();
                        TxBlock.FontSize = HeaderFontSize;
                        TxBlock.FontFamily = Fonts.TextFamily08;
                        TxBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        TxBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        Grid.SetRow(TxBlock, Ccp);
                        Grid.SetColumn(TxBlock, 0);
                        TxBlock.HorizontalAlignment = HorizontalAlignment.Left;
                        TxBlock.VerticalAlignment = VerticalAlignment.Center;
                        TxBlock.Margin = new Thickness(CellLeftMargin, 0, 0, 0);
                        TxBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        // The label column uses the same seven labels in every block. Only the
                        // value cells differ between periods.
                        TxBlock.Text = RowLabels[ddw];
                        stackPanel.Children.Add(TxBlock);

                        // Row 0 shows the planet name picked by dsn1 and the first two detail
                        // strings. Its fonts and colours differ from the other value cells.
                        if (ddw == 0)
                        {
                            TxBlock = new TextBlock();
                            TxBlock.FontSize = LabelFontSize;
                            TxBlock.FontFamily = Fonts.TextFamily03;
                            TxBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                            TxBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
                            Grid.SetRow(TxBlock, Ccp);
                            Grid.SetColumn(TxBlock, 1);
                            TxBlock.HorizontalAlignment = HorizontalAlignment.Left;
                            TxBlock.VerticalAlignment = VerticalAlignment.Center;
                            TxBlock.Margin = new Thickness(CellLeftMargin, 0, 0, 0);
                            TxBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                            TxBlock.Text = PlanetNames[dsn1];
                            stackPanel.Children.Add(TxBlock);

                            TxBlock = new TextBlock();
                            TxBlock.FontSize = CellFontSize;
                            TxBlock.FontFamily = Fonts.TextFamily25;
                            TxBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            TxBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(TxBlock, Ccp);
                            Grid.SetColumn(TxBlock, 2);
                            TxBlock.HorizontalAlignment = HorizontalAlignment.Left;
                            TxBlock.VerticalAlignment = VerticalAlignment.Center;
                            TxBlock.Margin = new Thickness(CellLeftMargin, 0, 0, 0);
                            TxBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            TxBlock.Text = RemDetails[0];
                            stackPanel.Children.Add(TxBlock);

                            TxBlock = new TextBlock();
                            TxBlock.FontSize = CellFontSize;
                            TxBlock.FontFamily = Fonts.TextFamily25;
                            TxBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            TxBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(TxBlock, Ccp);
                            Grid.SetColumn(TxBlock, 3);
                            TxBlock.HorizontalAlignment = HorizontalAlignment.Left;
                            TxBlock.VerticalAlignment = VerticalAlignment.Center;
                            TxBlock.Margin = new Thickness(CellLeftMargin, 0, 0, 0);
                            TxBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            TxBlock.Text = RemDetails[1];
                            stackPanel.Children.Add(TxBlock);
                        }

                        // Row 1 shows three stone names, each looked up from one entry of dsrem1,
                        // so dsrem1 needs at least three entries.
                        if (ddw == 1)
                        {
                            TxBlock = new TextBlock();
                            TxBlock.FontSize = SmallFontSize2;
                            TxBlock.FontFamily = Fonts.TextFamily05;
                            TxBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            TxBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(TxBlock, Ccp);
                            Grid.SetColumn(TxBlock, 1);
                            TxBlock.HorizontalAlignment = HorizontalAlignment.Left;
                            TxBlock.VerticalAlignment = VerticalAlignment.Center;
                            TxBlock.Margin = new Thickness(CellLeftMargin, 0, 0, 0);
                            TxBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            TxBlock.Text = StoneNames[dsrem1[0]];
                            stackPanel.Children.Add(TxBlock);

                            TxBlock = new TextBlock();
                            TxBlock.FontSize = SmallFontSize2;
                            TxBlock.FontFamily = Fonts.TextFamily05;
                            TxBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            TxBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(TxBlock, Ccp);
                            Grid.SetColumn(TxBlock, 2);
                            TxBlock.HorizontalAlignment = HorizontalAlignment.Left;
                            TxBlock.VerticalAlignment = VerticalAlignment.Center;
                            TxBlock.Margin = new Thickness(CellLeftMargin, 0, 0, 0);
                            TxBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            TxBlock.Text = StoneNames[dsrem1[1]];
                            stackPanel.Children.Add(TxBlock);

                            TxBlock = new TextBlock();
                            TxBlock.FontSize = SmallFontSize2;
                            TxBlock.FontFamily = Fonts.TextFamily05;
                            TxBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            TxBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(TxBlock, Ccp);
                            Grid.SetColumn(TxBlock, 3);
                            TxBlock.HorizontalAlignment = HorizontalAlignment.Left;
                            TxBlock.VerticalAlignment = VerticalAlignment.Center;
                            TxBlock.Margin = new Thickness(CellLeftMargin, 0, 0, 0);
                            TxBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            TxBlock.Text = StoneNames[dsrem1[2]];
                            stackPanel.Children.Add(TxBlock);
                        }

                        // Row 2 shows the first three strings of drem2 as they are, one per value
                        // column.
                        if (ddw == 2)
                        {
                            TxBlock = new TextBlock();
                            TxBlock.FontSize = CellFontSize;
                            TxBlock.FontFamily = Fonts.TextFamily25;
                            TxBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            TxBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(TxBlock, Ccp);
                            Grid.SetColumn(TxBlock, 1);
                            TxBlock.HorizontalAlignment = HorizontalAlignment.Left;
                            TxBlock.VerticalAlignment = VerticalAlignment.Center;
                            TxBlock.Margin = new Thickness(CellLeftMargin, 0, 0, 0);
                            TxBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            TxBlock.Text = drem2[0];
                            stackPanel.Children.Add(TxBlock);

                            TxBlock = new TextBlock();
                            TxBlock.FontSize = CellFontSize;
                            TxBlock.FontFamily = Fonts.TextFamily25;
                            TxBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            TxBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(TxBlock, Ccp);
                            Grid.SetColumn(TxBlock, 2);
                            TxBlock.HorizontalAlignment = HorizontalAlignment.Left;
                            TxBlock.VerticalAlignment = VerticalAlignment.Center;
                            TxBlock.Margin = new Thickness(CellLeftMargin, 0, 0, 0);
                            TxBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            TxBlock.Text = drem2[1];
                            stackPanel.Children.Add(TxBlock);

                            TxBlock = new TextBlock();
                            TxBlock.FontSize = CellFontSize;
                            TxBlock.FontFamily = Fonts.TextFamily25;
                            TxBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            TxBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(TxBlock, Ccp);
                            Grid.SetColumn(TxBlock, 3);
                            TxBlock.HorizontalAlignment = HorizontalAlignment.Left;
                            TxBlock.VerticalAlignment = VerticalAlignment.Center;
                            TxBlock.Margin = new Thickness(CellLeftMargin, 0, 0, 0);
                            TxBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            TxBlock.Text = drem2[2];
                            stackPanel.Children.Add(TxBlock);
                        }
                    }
                    else
                    {
                        // Rows 3 to 6 take a new grid row and a column-0 label in the same way as
                        // rows 0 to 2. They differ only in the value cell.
                        stackPanel.RowDefinitions.Add(new RowDefinition());
                        Ccp++;
                        TxBlock = new TextBlock();
                        TxBlock.FontSize = HeaderFontSize;
                        TxBlock.FontFamily = Fonts.TextFamily08;
                        TxBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        TxBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        Grid.SetRow(TxBlock, Ccp);
                        Grid.SetColumn(TxBlock, 0);
                        TxBlock.HorizontalAlignment = HorizontalAlignment.Left;
                        TxBlock.VerticalAlignment = VerticalAlignment.Center;
                        TxBlock.Margin = new Thickness(CellLeftMargin, 0, 0, 0);
                        TxBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        TxBlock.Text = RowLabels[ddw];
                        stackPanel.Children.Add(TxBlock);

                        // The colour row mixes fonts inside one TextBlock. The colour name and its
                        // note use TextFamily05 at the small size, and the parentheses use
                        // TextFamily25 at the cell size, so the text reads "colour (note)".
                        if (ddw == 3)
                        {
                            TxBlock = new TextBlock();
                            // Wrapping with a stretched alignment lets a long note break inside
                            // the three merged columns rather than run past them.
                            TxBlock.TextWrapping = TextWrapping.Wrap;
                            Grid.SetRow(TxBlock, Ccp);
                            Grid.SetColumn(TxBlock, 1);
                            Grid.SetColumnSpan(TxBlock, 3);
                            TxBlock.HorizontalAlignment = HorizontalAlignment.Stretch;
                            TxBlock.VerticalAlignment = VerticalAlignment.Center;
                            TxBlock.Margin = new Thickness(CellLeftMargin, 0, 0, 0);
                            TxBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            TxBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            var run = new Run();
                            run.FontFamily = Fonts.TextFamily05;
                            run.Text = ColorNames[dsrem4];
                            run.FontSize = SmallFontSize2;
                            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            TxBlock.Inlines.Add(run);

                            run = new Run();
                            run.FontFamily = Fonts.TextFamily25;
                            run.Text = " (";
                            run.FontSize = CellFontSize;
                            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            TxBlock.Inlines.Add(run);

                            run = new Run();
                            run.FontFamily = Fonts.TextFamily05;
                            run.Text = drem5;
                            run.FontSize = SmallFontSize2;
                            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            TxBlock.Inlines.Add(run);

                            run = new Run();
                            run.FontFamily = Fonts.TextFamily25;
                            run.Text = ")";
                            run.FontSize = CellFontSize;
                            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            TxBlock.Inlines.Add(run);
                            stackPanel.Children.Add(TxBlock);
                        }

                        if (ddw == 4)
                        {
                            TxBlock = new TextBlock();
                            TxBlock.FontSize = SmallFontSize2;
                            TxBlock.FontFamily = Fonts.TextFamily05;
                            TxBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            TxBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(TxBlock, Ccp);
                            Grid.SetColumn(TxBlock, 1);
                            Grid.SetColumnSpan(TxBlock, 3);
                            TxBlock.HorizontalAlignment = HorizontalAlignment.Left;
                            TxBlock.VerticalAlignment = VerticalAlignment.Center;
                            TxBlock.Margin = new Thickness(CellLeftMargin, 0, 0, 0);
                            TxBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            // dsrem6 indexes the nine-entry RemedyDays, so values 7 and 8 print
                            // the repeated day names.
                            TxBlock.Text = RemedyDays[dsrem6];
                            stackPanel.Children.Add(TxBlock);
                        }

                        // The food row joins five names from dda1: entry 0 is a cereal, entries 1
                        // to 3 are items and entry 4 is a liquid. Each pair is separated by
                        // separatorText and a space. For example, with a comma separator this
                        // gives "C, I1, I2, I3, L".
                        if (ddw == 5)
                        {
                            remedyText = "";
                            remedyText += CerealNames[dda1[0]];
                            remedyText += separatorText + " ";
                            // The check k3 < 2 puts a separator only between the three items. The
                            // separator after the last item is added by the line that follows the
                            // loop.
                            for (k3 = 0; k3 < 3; k3++)
                            {
                                remedyText += ItemNames[dda1[k3 + 1]];
                                if (k3 < 2)
                                {
                                    remedyText += separatorText + " ";
                                }
                            }
                            remedyText += separatorText + " ";
                            remedyText += LiquidNames[dda1[4]];
                            TxBlock = new TextBlock();
                            TxBlock.FontSize = SmallFontSize2;
                            TxBlock.FontFamily = Fonts.TextFamily05;
                            TxBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            TxBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(TxBlock, Ccp);
                            Grid.SetColumn(TxBlock, 1);
                            Grid.SetColumnSpan(TxBlock, 3);
                            TxBlock.HorizontalAlignment = HorizontalAlignment.Left;
                            TxBlock.VerticalAlignment = VerticalAlignment.Center;
                            TxBlock.Margin = new Thickness(CellLeftMargin, 0, 0, 0);
                            TxBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            TxBlock.Text = remedyText;
                            stackPanel.Children.Add(TxBlock);
                        }

                        // The offering row joins the first three dda2 entries, looked up in
                        // OfferingNames, with the same separator.
                        if (ddw == 6)
                        {
                            remedyText = OfferingNames[dda2[0]];
                            remedyText += separatorText + " ";
                            remedyText += OfferingNames[dda2[1]];
                            remedyText += separatorText + " ";
                            remedyText += OfferingNames[dda2[2]];
                            TxBlock = new TextBlock();
                            TxBlock.FontSize = SmallFontSize2;
                            TxBlock.FontFamily = Fonts.TextFamily05;
                            TxBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            TxBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(TxBlock, Ccp);
                            Grid.SetColumn(TxBlock, 1);
                            Grid.SetColumnSpan(TxBlock, 3);
                            TxBlock.HorizontalAlignment = HorizontalAlignment.Left;
                            TxBlock.VerticalAlignment = VerticalAlignment.Center;
                            TxBlock.Margin = new Thickness(CellLeftMargin, 0, 0, 0);
                            TxBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            TxBlock.Text = remedyText;
                            stackPanel.Children.Add(TxBlock);
                        }
                    }
                }
                // Every block but the last is followed by an empty spacer row. So the table ends
                // with 4 * 7 + 3 = 31 rows and Ccp = 30, and the blocks start at rows 0, 8, 16 and
                // 24.
                if (k1 != 9)
                {
                    stackPanel.RowDefinitions.Add(new RowDefinition());
                    Ccp++;
                }
            }
            // The Border always wraps the table. It is only drawn, with thickness 1 and rounded
            // corners, when ShowTableBorder is set.
            Border gs1t1 = new Border();
            if (ShowTableBorder)
            {
                gs1t1.BorderThickness = new Thickness(1, 1, 1, 1);
                gs1t1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                gs1t1.CornerRadius = new CornerRadius(TableCornerRadius);
            }

            int gs1t2 = 3;
            int gs1t3 = 0;
            int[] rmt4 = { 0 };
            // This first call uses row 0, column list {0} and Ccp + 1, which is 31, the full row
            // count of the table.
            AddVerticalRulesAt(ref stackPanel, gs1t3, rmt4, Ccp + 1);

            // The starting rows 0, 8, 16 and 24 match where each period block begins. The count 3
            // and the columns {1, 2} match the first three rows of a block, the only rows whose
            // value cells are not merged.
            int gs1t5 = 0;
            int[] rmt6 = { 1, 2 };
            AddVerticalRulesAt(ref stackPanel, gs1t5, rmt6, 3);

            int gs1t7 = 8;
            int[] rmt8 = { 1, 2 };
            AddVerticalRulesAt(ref stackPanel, gs1t7, rmt8, 3);

            int gs1t9 = 16;
            int[] rmt10 = { 1, 2 };
            AddVerticalRulesAt(ref stackPanel, gs1t9, rmt10, 3);

            int gs1t11 = 24;
            int[] rmt12 = { 1, 2 };
            AddVerticalRulesAt(ref stackPanel, gs1t11, rmt12, 3);

            // gs1t2 + 1 passes 4, and Ccp passes the index of the last row, 30.
            AddRangeRowRules(ref stackPanel, 0, gs1t2 + 1, Ccp);
            // The nesting is grid inside Border inside Viewbox inside grid3. grid3 carries the
            // scaled left and top margins on the page.
            gs1t1.Child = stackPanel;
            vb.Child = gs1t1;
            grid3.Children.Add(vb);
            Page.Children.Add(grid3);
        }

        /// <summary>
        /// Draws the Sade Sati section title as a stretched title across the given area.
        /// </summary>
        private void PrintSadeSatiOptions(double left, double right, double top, double bottom, double FormWidth, double FormHeight)
        {
            string s = LanguageResources.GetString("SadeSatiOptNm");
            // The title is the sixth segment (index 5) of the SadeSatiOptNm resource, so that
            // resource must expand to at least six segments.
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(s, ref LanguageResources)[5], left, right, top, bottom, FormWidth, FormHeight);
        }

        /// <summary>
        /// Prints the Sade Sati remedy text from the RemSadeSati resource. Lines with a &lt;Shloka(
        /// marker are swapped for a localized heading, and every other line is fitted into
        /// PredictionBlock; when the page fills, FinishPageAndStart starts another.
        /// </summary>
        private void PrintSadeSatiRemedy(double left, double right, double top, double bottom, double FormWidth, double FormHeight)
        {
            // SetupColumnLayout runs first, before ContentPanel.Width is read further down.
            SetupColumnLayout(left, right, top, bottom, FormWidth, FormHeight);
            string fittedText;
            int consumed = 0;
            string remedyText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("RemSadeSati"), ref LanguageResources)[0];
            PredictionFont = Fonts.TextFamily11;
            // Trailing CRLF pairs are removed one at a time. Without this, the split below would
            // yield empty last lines, which could still count as lines once OverflowState is
            // nonzero.
            while (remedyText.EndsWith("\r\n"))
            {
                remedyText = remedyText.Substring(0, remedyText.Length - 2);
            }
            ResetMeasure();
            // The split is on CRLF only and keeps empty entries, so blank lines in the resource
            // come through as "" entries.
            string[] lines = remedyText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string line = "";
            int shlokaNumber = 0;
            ResetMeasure();
            // A new SectionStack and PredictionBlock are made for this section. The block gets a
            // fixed height of BlockHeight2 and the content panel's width, with justified, wrapping
            // text.
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            // Each line is printed whole or across pages before the next one starts. lines.Length
            // is passed down so the fitting code knows how many lines there are in all.
            for (int rn7 = 0; rn7 < lines.Length; rn7++)
            {
                line = lines[rn7];
                // Empty lines are skipped while OverflowState is 0. Once it is nonzero, they are
                // processed and counted in EmptyLineCount.
                if (OverflowState != 0 || lines[rn7] != "")
                {
                    if (line.Length == 0)
                    {
                        EmptyLineCount++;
                    }

                    // A marker line is not printed as text. It is replaced by the numbered
                    // heading.
                    if (lines[rn7].Contains("<Shloka("))
                    {
                        // The number is the single character right after the eight-character
                        // "<Shloka(" marker, so "<Shloka(2)>" gives 2. Only one digit is read. A
                        // character that is not a digit makes Convert.ToInt32 throw a
                        // FormatException.
                        shlokaNumber = Convert.ToInt32(lines[rn7].Substring(lines[rn7].IndexOf("<Shloka(") + 8, 1));
                        // The shloka number is 1-based, so 2 picks segment index 1 of
                        // RemSadeSatiShloka.
                        line = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("RemSadeSatiShloka"), ref LanguageResources)[shlokaNumber - 1];
                        AddHeading(line, FormWidth * ScaleX, left, top, FormWidth, FormHeight);
                    }
                    else
                    {
                        // Each pass fits what it can of the line on the current page and cuts off
                        // the characters RenderFittedText reports as consumed. If text remains, it
                        // starts a new page and tries again.
                        do
                        {
                            // An empty line skips the fitting step and renders an empty string.
                            // Only empty lines that pass the OverflowState check above get here.
                            if (line.Length > 0)
                            {
                                AppendFittedLine(FormWidth * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                            }
                            else
                            {
                                fittedText = "";
                            }
                            // The rendering uses the small font size and LineSpacing scaled by
                            // FontScale. The fitting call above uses LineSpacing2.
                            consumed = TextLayout.RenderFittedText(fittedText, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            line = line.Substring(consumed);
                            // The loop ends once the line is used up, unless OverflowState is 100
                            // and this is not the last line. In that case a page break still
                            // happens even though nothing of the line is left, and then the while
                            // condition ends the loop.
                            if (line.Length <= 0 && (OverflowState != 100 || rn7 >= lines.Length - 1))
                            {
                                break;
                            }
                            // The right and bottom margins are passed as 0 when a new page starts.
                            // Only left and top carry over.
                            FinishPageAndStart(left, 0, top, 0, FormWidth, FormHeight);
                        }
                        while (line.Length > 0);
                    }
                }
            }

            // The last PredictionBlock is attached only here, after every line has been handled,
            // and the panels are added to Page in nesting order.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
            // LineSpacing is left at 22 for whatever prints next, whatever its value was when this
            // method began.
            LineSpacing = 22;
        }
    }
}
