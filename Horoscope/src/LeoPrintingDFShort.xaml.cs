/*
 * Lays out one printed panel of a dasha table as WPF elements and adds it to the page.
 * BuildDashaPage first fills name tables for the chosen dasha type. It then runs two passes, each
 * calling DashaData.CallDashaCalc, turning DashaResults into date and time texts, and filling a
 * name column and a date column: columns 0 and 1 on the first pass, columns 2 and 3 on the second.
 * The first pass also adds the title and summary rows and creates every row definition, which the
 * second pass reuses. HasEmptyDate persists between calls, so once it is set, later calls return
 * before drawing anything.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
using Horoscope;
using System.Windows.Controls.Primitives;
using System.Windows.Xps.Serialization;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;
using System.IO.Packaging;
using System.Resources;
using System.Windows.Media.Effects;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Takes the panel's offsets and size in page units. mode reaches only the first
        /// calculation pass, because the second pass forces it to 1. detailLevel below 3 fills
        /// DisplayNames from DashaAbbrevs, RasiNames or PlanetNames, and above 3 adds times to
        /// every date cell. titleIndex picks the title from HeaderTexts. Nothing is returned; the
        /// result is the outer grid appended to Page.Children.
        /// </summary>
        private void BuildDashaPage(sbyte mode, byte detailLevel, int dashaType, byte titleIndex, double leftOffset, double rightOffset, double topOffset, double bottomOffset, double width, double height)
        {
            // A true HasEmptyDate left by an earlier call ends this call before any scaling or
            // layout, so no grid is added to Page.
            if (HasEmptyDate == true)
            {
                return;
            }
            // The right and bottom offsets go into the outer margin as passed, while the left and
            // top offsets go through ScaleHorizontal and ScaleVertical first.
            double leftSource = leftOffset;
            double rightMargin = rightOffset;
            double bottomMargin = bottomOffset;
            BaseOffset = 0;
            // ComputeScale must run before ScaleHorizontal and ScaleVertical and before ScaleX, ScaleY and WidthScale are read, since
            // the margins and scale below depend on what it sets.
            ComputeScale(width, height);
            double leftMargin = ScaleHorizontal(leftSource);
            double topMargin = ScaleVertical(topOffset);
            // The smaller of ScaleX and ScaleY is used so the fonts fit both ways. For example, with
            // ScaleX 1.2 and ScaleY 0.9, a BaseSize plus Padding of 10 gives a font size of 9.
            double scale = ScaleX;
            if (ScaleY < ScaleX)
                scale = ScaleY;
            // Both sizes are truncated to whole points by the int cast. SmallFontSize2 is used for
            // name text and CellFontSize for numbers and dates. For example, a ValueBaseSize plus
            // Padding of 13 with scale 0.9 gives 11.7, stored as 11.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            // The inner grid gets the same size as the outer grid, the panel size times WidthScale
            // and HeightScale, and the Viewbox then scales it to fit.
            Grid dashaGrid = new Grid();
            dashaGrid.Width = width * WidthScale;
            dashaGrid.Height = height * HeightScale;

            // The four columns alternate 40 and 100 units times ScaleX. Columns 0 and 2 hold names
            // and columns 1 and 3 hold dates, one pair per pass.
            ColumnDefinition columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(40 * ScaleX);
            dashaGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100 * ScaleX);
            dashaGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(40 * ScaleX);
            dashaGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100 * ScaleX);
            dashaGrid.ColumnDefinitions.Add(columnDefinition);
            // The one-cell outer grid carries the page placement through its margin and holds the
            // Viewbox that centers the table at the top of the panel.
            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Stretch.Uniform keeps the table's aspect ratio while the Viewbox fits it into the
            // outer grid's cell.
            Viewbox viewbox = new Viewbox();
            outerGrid.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);//Set margin
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Center;
            viewbox.VerticalAlignment = VerticalAlignment.Top;
            viewbox.Stretch = Stretch.Uniform;
            TextBlock textBlock = new TextBlock();
            // rowIndex starts at -1 because every row is placed by incrementing it first, so the
            // title lands in row 0.
            int rowIndex = -1;
            int index;
            int dateIndex = 0;
            //<Short Dasha>
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tDasha"), ref LanguageResources);
            // Latitudes and HeaderTexts are split from language resources by
            // ExpandTemplateSegments. Latitudes entries 1 to 3 are the words placed after the
            // three numbers in the summary row. HeaderTexts joins the DasaOptNm text, through
            // SegmentSeparator, with the second segment of the VPDashaOptNm text, and is indexed
            // by titleIndex for the title.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DasaOptNm") + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPDashaOptNm"), ref LanguageResources)[1], ref LanguageResources);
            //</Short Dasha>
            int lastIndex;
            Run run = new Run();
            string text = "";
            // Sub rows look up LongNames and the summary row looks up DisplayNames using numbers
            // from DashaResults, so the branch taken must cover every number that type can return.
            // Type 7 fills slots 1 to 8, types 8 and 9 fill slots 1 to 12, and every other type
            // fills slots 0 to 12; slot 0 is not written for types 7 to 9.
            if (dashaType == 7)
            {
                for (index = 1; index <= 8; index++)
                {
                    LongNames[index] = DashaNames[index - 1];
                    // Below detail level 3 the summary row shows names from DashaAbbrevs;
                    // LongNames always gets DashaNames.
                    if (detailLevel < 3)
                    {
                        DisplayNames[index] = DashaAbbrevs[index - 1];
                    }
                    else
                    {
                        DisplayNames[index] = DashaNames[index - 1];
                    }
                }
            }
            else if (dashaType > 7 && dashaType < 10)
            {
                // Types 8 and 9 take sign tables, with RasiNames for the summary row below detail
                // level 3.
                for (index = 1; index <= 12; index++)
                {
                    LongNames[index] = SignNames[index - 1];
                    if (detailLevel < 3)
                    {
                        DisplayNames[index] = RasiNames[index - 1];
                    }
                    else
                    {
                        DisplayNames[index] = SignNames[index - 1];
                    }
                }
            }
            else
            {
                // Every other type uses the planet tables, copied index for index from 0 rather
                // than shifted by one as in the branches above.
                for (index = 0; index <= 12; index++)
                {
                    LongNames[index] = PlanetNames2[index];
                    if (detailLevel < 3)
                    {
                        DisplayNames[index] = PlanetNames[index];
                    }
                    else
                    {
                        DisplayNames[index] = PlanetNames2[index];
                    }
                }
            }
            // A new Dashas object is made on each call. CallDashaCalc fills DashaResults and
            // DashaCount by reference on each pass.
            DashaData = new Dashas();
            // DashaMode picks the CallDashaCalc overload. It is 1 on the first pass and 0 on the
            // second, and the third overload is never reached here.
            DashaMode = (short)1;
            int column = 0;
            int loop;
            // FlagPrint is set on the DallaRa.Dashas type rather than on DashaData, and is cleared
            // before either calculation runs.
            DallaRa.Dashas.FlagPrint = false;

            // Pass 0 runs with DashaMode 1 and the caller's mode and fills columns 0 and 1. Pass 1
            // runs with DashaMode 0 and mode 1 and fills columns 2 and 3 on the same rows.
            for (loop = 0; loop < 2; loop++)
            {
                // dateIndex restarts at 0 so each pass rebuilds DateStrings and TimeStrings from
                // its own results, overwriting the texts from pass 0.
                dateIndex = 0;
                if (DashaMode == 1)
                {
                    DashaData.CallDashaCalc(DashaMode, mode, detailLevel, dashaType, ref DashaResults, ref DashaCount);
                }
                else if (DashaMode == 0)
                {
                    DashaData.CallDashaCalc(mode, detailLevel, dashaType, ref DashaResults, ref DashaCount);
                }
                else
                {
                    DashaData.CallDashaCalc(detailLevel, dashaType, ref DashaResults, ref DashaCount);
                }
                // The even entries 20, 22 and so on up to 44 give 13 date and time texts, in
                // DateStrings[0] to DateStrings[12]. Entry 20 is the first date shown, and entry
                // 20 + 2k is the date paired with sub row k.
                for (index = 20; index <= 44; index += 2)
                {
                    GetDateAndTimeText(DashaResults[index], out DateStrings[dateIndex], out TimeStrings[dateIndex]);
                    dateIndex++;
                }
                // The title and summary rows are built on pass 0 only, so the summary row reflects
                // the first calculation's results. The title spans all four columns.
                if (loop == 0)
                {
                    dashaGrid.RowDefinitions.Add(new RowDefinition());
                    rowIndex++;
                    textBlock = new TextBlock();
                    textBlock.FontSize = (double)SmallFontSize2;
                    textBlock.FontFamily = Fonts.TextFamily11;
                    textBlock.FontWeight = FontWeights.Bold;
                    Grid.SetRow(textBlock, rowIndex);
                    Grid.SetColumn(textBlock, column);
                    Grid.SetColumnSpan(textBlock, 4);
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Text = HeaderTexts[(int)titleIndex];
                    dashaGrid.Children.Add(textBlock);
                    // The summary row is one TextBlock of seven runs: a name, then
                    // DashaResults[6], [7] and [8], each followed by a word from Latitudes. Names
                    // use TextFamily11 at SmallFontSize2 and numbers use TextFamily25 at
                    // CellFontSize.
                    run = new Run();
                    text = "";
                    textBlock = new TextBlock();
                    // DashaResults[14] indexes DisplayNames, so it must lie in the range filled above.
                    index = (int)DashaResults[14];
                    text = DisplayNames[index];
                    text = text + " ";
                    run = new Run();
                    run.FontFamily = Fonts.TextFamily11;
                    run.Text = text;
                    run.FontSize = (double)SmallFontSize2;
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    text = DashaResults[6].ToString();
                    run = new Run();
                    run.FontFamily = Fonts.TextFamily25;
                    run.Text = text;
                    run.FontSize = (double)CellFontSize;
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    text = Latitudes[1] + " ";
                    run = new Run();
                    run.FontFamily = Fonts.TextFamily11;
                    run.Text = text;
                    run.FontSize = (double)SmallFontSize2;
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    text = DashaResults[7].ToString();
                    run = new Run();
                    run.FontFamily = Fonts.TextFamily25;
                    run.Text = text;
                    run.FontSize = (double)CellFontSize;
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    text = Latitudes[2] + " ";
                    run = new Run();
                    run.FontFamily = Fonts.TextFamily11;
                    run.Text = text;
                    run.FontSize = (double)SmallFontSize2;
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    text = DashaResults[8].ToString();
                    run = new Run();
                    run.FontFamily = Fonts.TextFamily25;
                    run.Text = text;
                    run.FontSize = (double)CellFontSize;
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    text = Latitudes[3];
                    run = new Run();
                    run.FontFamily = Fonts.TextFamily11;
                    run.Text = text;
                    run.FontSize = (double)SmallFontSize2;
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    // The summary's row definition is added after its runs are built, so the
                    // summary becomes row 1, below the title.
                    dashaGrid.RowDefinitions.Add(new RowDefinition());
                    rowIndex++;
                    Grid.SetRow(textBlock, rowIndex);
                    Grid.SetColumn(textBlock, column);
                    Grid.SetColumnSpan(textBlock, 4);
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    dashaGrid.Children.Add(textBlock);
                }
                // DashaCount sets the last shown entry. Type 8 forces 12, and type 11 above detail level
                // 1 forces 3, whatever DashaCount holds.
                lastIndex = DashaCount;
                if (dashaType == 8)
                {
                    lastIndex = 12;
                }
                else if ((dashaType == 11) && (detailLevel > 1))
                {
                    lastIndex = 3;
                }
                // When the last date text equals the all-zero date string, HasEmptyDate is set.
                // This pass still draws, because the flag is tested only at the start of later
                // calls.
                if (DateStrings[lastIndex] == "00/00/0000")
                {
                    HasEmptyDate = true;
                }
                // These are rows 2 and 3: the date from DateStrings[0] and the date from
                // DateStrings[lastIndex], each spanning the pass's two columns. At detail level 3
                // and below they show dates only; above 3 each also gets its time text.
                if (detailLevel <= 3)
                {
                    // Row definitions are added on pass 0 only. Pass 1 restarts rowIndex at 1 and
                    // so writes into the same rows.
                    if (loop == 0)
                    {
                        dashaGrid.RowDefinitions.Add(new RowDefinition());
                    }
                    rowIndex++;
                    textBlock = new TextBlock();
                    textBlock.FontSize = (double)CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    Grid.SetRow(textBlock, rowIndex);
                    Grid.SetColumn(textBlock, column);
                    Grid.SetColumnSpan(textBlock, 2);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Text = DateStrings[0];
                    dashaGrid.Children.Add(textBlock);
                    if (loop == 0)
                    {
                        dashaGrid.RowDefinitions.Add(new RowDefinition());
                    }
                    rowIndex++;
                    textBlock = new TextBlock();
                    textBlock.FontSize = (double)CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    Grid.SetRow(textBlock, rowIndex);
                    Grid.SetColumn(textBlock, column);
                    Grid.SetColumnSpan(textBlock, 2);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    // Only entries 0 to 12 of DateStrings are filled by this call, so lastIndex
                    // has to stay within that range.
                    textBlock.Text = DateStrings[lastIndex];
                    dashaGrid.Children.Add(textBlock);
                }
                else
                {
                    // Same layout as the branch above, with the TimeStrings entry appended after a
                    // space.
                    if (loop == 0)
                    {
                        dashaGrid.RowDefinitions.Add(new RowDefinition());
                    }
                    rowIndex++;
                    textBlock = new TextBlock();
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.FontSize = (double)CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    Grid.SetRow(textBlock, rowIndex);
                    Grid.SetColumn(textBlock, column);
                    Grid.SetColumnSpan(textBlock, 2);
                    textBlock.Text = DateStrings[0] + " " + TimeStrings[0];
                    dashaGrid.Children.Add(textBlock);
                    if (loop == 0)
                    {
                        dashaGrid.RowDefinitions.Add(new RowDefinition());
                    }
                    rowIndex++;
                    textBlock = new TextBlock();
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.FontSize = (double)CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    Grid.SetRow(textBlock, rowIndex);
                    Grid.SetColumn(textBlock, column);
                    Grid.SetColumnSpan(textBlock, 2);
                    textBlock.Text = DateStrings[lastIndex] + " " + TimeStrings[lastIndex];
                    dashaGrid.Children.Add(textBlock);
                }
                // Sub rows start with dateIndex 1 and pair an odd result entry with the following
                // even one. Sub row 1 takes its name number from DashaResults[21] and its date
                // from DateStrings[1], which came from DashaResults[22].
                dateIndex = 1;
                for (index = 21; index <= 43; index += 2)
                {
                    if (detailLevel <= 3)
                    {
                        if (loop == 0)
                        {
                            dashaGrid.RowDefinitions.Add(new RowDefinition());
                        }
                        rowIndex++;
                        textBlock = new TextBlock();
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                        textBlock.FontSize = (double)SmallFontSize2;
                        textBlock.FontFamily = Fonts.TextFamily11;
                        Grid.SetRow(textBlock, rowIndex);
                        Grid.SetColumn(textBlock, column);
                        // A sub row whose date is the all-zero string, or equals the active set's
                        // DOB text, gets a blank name; its date cell is still drawn.
                        if ((DateStrings[dateIndex] == "00/00/0000") || (DateStrings[dateIndex] == GlobalFunction.ActiveSet.DOB.DateToStr()))
                        {
                            textBlock.Text = "";
                        }
                        else
                        {
                            // The result value is cast to int and used as the LongNames index, so
                            // it must lie in the range filled for this dasha type.
                            textBlock.Text = LongNames[(int)DashaResults[index]];
                        }
                        dashaGrid.Children.Add(textBlock);
                        //second child in all cases
                        textBlock = new TextBlock();
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The name cell gets BorderPadLeft on its left in ThemeColor05, and the
                        // date cell gets BorderPadRight on its right in ThemeColor10.
                        textBlock.Margin = new Thickness(0, 0, BorderPadRight, 0);
                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        textBlock.FontSize = (double)CellFontSize;
                        textBlock.FontFamily = Fonts.TextFamily25;
                        Grid.SetRow(textBlock, rowIndex);
                        Grid.SetColumn(textBlock, column + 1);
                        textBlock.Text = DateStrings[dateIndex];
                        dashaGrid.Children.Add(textBlock);
                    }
                    else
                    {
                        // Above detail level 3 the sub rows are built the same way, except that
                        // the date cell also holds the time text.
                        if (loop == 0)
                        {
                            dashaGrid.RowDefinitions.Add(new RowDefinition());
                        }
                        rowIndex++;
                        textBlock = new TextBlock();
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                        textBlock.FontSize = (double)SmallFontSize2;
                        textBlock.FontFamily = Fonts.TextFamily11;
                        Grid.SetRow(textBlock, rowIndex);
                        Grid.SetColumn(textBlock, column);
                        if ((DateStrings[dateIndex] == "00/00/0000") || (DateStrings[dateIndex] == GlobalFunction.ActiveSet.DOB.DateToStr()))
                        {
                            textBlock.Text = "";
                        }
                        else
                        {
                            textBlock.Text = LongNames[(int)DashaResults[index]];
                        }
                        dashaGrid.Children.Add(textBlock);
                        //second child in all cases
                        textBlock = new TextBlock();
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        textBlock.Margin = new Thickness(0, 0, BorderPadRight, 0);
                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        textBlock.FontSize = (double)CellFontSize;
                        textBlock.FontFamily = Fonts.TextFamily25;
                        Grid.SetRow(textBlock, rowIndex);
                        Grid.SetColumn(textBlock, column + 1);
                        textBlock.Text = DateStrings[dateIndex] + " " + TimeStrings[dateIndex];
                        dashaGrid.Children.Add(textBlock);
                    }
                    dateIndex++;
                    // The loop stops at whichever comes first of DashaCount and lastIndex. With DashaCount 9,
                    // for example, at most 9 sub rows are shown, though the loop allows 12.
                    if (dateIndex > DashaCount || dateIndex > lastIndex)
                    {
                        break;
                    }
                }
                // The next pass writes to columns 2 and 3, uses the DashaMode 0 overload, and
                // passes mode 1.
                column = 2;
                DashaMode = (short)0;
                mode = 1;
                // Resetting rowIndex to 1 after pass 0 makes pass 1 start its rows at 2, just
                // below the summary row. After pass 1, rowIndex holds the last row that pass used,
                // and the border code below relies on it.
                if (loop == 0)
                    rowIndex = 1;
            }
            //<Some-grid-borders>  
            Int32[] separatorRows;
            Border separator;
            Border frame;
            // Without BordersEnabled the grid goes into the Viewbox bare. With it, separators and
            // rules are added and the grid is wrapped in a rounded frame.
            if (BordersEnabled == true)
            {
                // The array's first entry defaults to 0, so the separators are aligned to the
                // bottom of row 0, the title, and of row 3, the second date row.
                Int32[] rows = new int[2];
                rows[1] = 3;
                separatorRows = rows;
                for (index = 0; index < 2; index++)
                {
                    separator = new Border();
                    separator.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                    separator.CornerRadius = new CornerRadius(3);
                    separator.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    separator.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    separator.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    Grid.SetRow(separator, separatorRows[index]);
                    Grid.SetColumn(separator, 0);
                    Grid.SetColumnSpan(separator, 4);
                    dashaGrid.Children.Add(separator);
                }
                frame = new Border();
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(BorderRadius);
                Int32 headerRows = 3;
                // headerRows 3 and the row count rowIndex + 1 are passed with the grid by ref. The
                // count comes from the rows the second pass reached.
                AddVerticalRules(ref dashaGrid, 4, rowIndex + 1, headerRows);
                AddRangeRowRules(ref dashaGrid, 3, headerRows + 1, rowIndex);
                // The frame takes the grid as its child and the Viewbox takes the frame, so the
                // Viewbox scales the frame and grid together.
                frame.Child = dashaGrid;
                viewbox.Child = frame;
            }
            else
            {
                viewbox.Child = dashaGrid;
            }//</Some-grid-borders> 
            // The outer grid is appended to Page.Children, so each call adds one more panel and
            // leaves earlier ones in place.
            outerGrid.Children.Add(viewbox);
            Page.Children.Add(outerGrid);
        }
    }
}
