/*
 * Builds one printed page that shows birth details and annual-chart details side by side in a
 * three-column table. Values from MaleSet go on the left, a centred caption between two thin rules
 * goes in the middle, and values from VarshPhalSet go on the right. The method first computes the
 * scale and the shared font-size fields and reads the caption strings from LanguageResources. It
 * then adds fifteen rows in a fixed order, each appending three TextBlocks to one Grid. Sunrise,
 * sunset, ghati and ayanamsa values come from Astronomy and a Teva calculation, which is driven
 * through the shared GlobalFunction.ActiveSet. Finally the table is nested in a Border, a Viewbox
 * and a frame Grid, and the frame is added to Page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;


namespace Horoscope
{
    public sealed partial class LeoPrinting
    {

        /// <summary>
        /// left, top, right and bottom are page margins, and width and height are the page size.
        /// ComputeScale turns width and height into the scale factors, and WidthScale and
        /// HeightScale turn them into the common size of the table, frame and viewbox. The method
        /// only adds to Page and never clears it, so calling it twice puts two frames on the page.
        /// </summary>
        private void BuildPrintLayout16(double left, double right, double top, double bottom, double width, double height)
        {
            
        // Only the left and top margins are scaled further down. rightMargin and bottomMargin are
        // copied from the arguments and later go into the frame's Thickness as they are, so a
        // change to the scale moves the left and top edges but not the right and bottom ones.
        double

                leftMargin = left, 
                rightMargin = right, bottomMargin = bottom;
            
            
            // BaseOffset is set to zero before ComputeScale runs. ComputeScale comes ahead of
            // every read of ScaleX and ScaleY and every ScaleHorizontal or ScaleVertical call in
            // this method. Moving a scaled value above this point would compute it from whatever
            // scale the fields held before.
            BaseOffset = 0;
            ComputeScale(width, height);
            // scaledLeft and scaledTop become the frame's left and top margins, so the page offset
            // follows the same scale as the content. scaledTop uses the top argument directly, not
            // a copied local like the other three margins.
            double 
            
                scaledLeft = ScaleHorizontal(leftMargin), 
                scaledTop = ScaleVertical(top);
            
            // scale starts at ScaleX and the test below lowers it to ScaleY when ScaleY is
            // smaller. For example, with ScaleX 1.2 and ScaleY 0.9 every font size below is
            // computed with 0.9. With ScaleX 0.8 and ScaleY 0.9 they use 0.8, because the test
            // leaves scale alone.
            double
                
                scale = ScaleX;
            // Font sizes follow ScaleX but never grow past ScaleY. The column widths and
            // rule lengths below use ScaleX without that cap. Beyond the cap the grid keeps
            // widening while the text stays the same size.
            if (ScaleX > ScaleY) scale = ScaleY;
            // Each size adds Padding to its own base value, multiplies by scale and truncates to
            // int, so fractions are dropped rather than rounded. For example, a base plus Padding
            // of 12 at scale 0.95 gives 11.4, stored as 11. These are shared fields, so the values
            // stay set after the method returns. The Runs and caption cells below read
            // SmallFontSize2, CellFontSize and LabelFontSize from them.
            SmallFontSize2 = (int) ((BaseSize + Padding) * scale);
            HeaderFontSize = (int) ((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int) ((LabelFontBase + Padding) * scale);
            TitleFontSize2 = (int) ((TitleFontBase + Padding) * scale);
            CellFontSize = (int) ((ValueBaseSize + Padding) * scale);
            string[]
                
                rc;
            // formatter is the single CalculationHelpers instance used for the ghati text and
            // every signed hour-minute-second text in the table. FloorRemainder, used for the
            // weekday, is called on the type rather than through this instance.
            CalculationHelpers
                
                formatter = new CalculationHelpers();

            // table is the three-column Grid that receives every cell. It is placed inside the
            // border and the viewbox only at the very end, after all fifteen rows and their cells
            // exist.
            Grid
                table;
            
            
            // The caption rows read rc by position. The pieces are taken from the lBirthDetails,
            // PrnMatchingHeader, PrnBirthDetailStr and lSeasons resources, joined in this order
            // with ChartData.Separator between them, and passed through SplitResourceText once
            // more. Adding, removing or reordering a piece shifts every later index, including
            // rc[13] and rc[14] used by the sunrise and sunset rows. Each piece looks its resource
            // string up and splits it afresh, and LanguageResources is passed by ref on every
            // call.
            rc = (ChartData.SplitResourceText(

                                            ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[1] + ChartData.Separator +
                                            ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[2] + ChartData.Separator +
                                            ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[3] + ChartData.Separator +
                                            ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[4] + ChartData.Separator +
                                            ChartData.SplitResourceText(LanguageResources.GetString("PrnMatchingHeader"), ref LanguageResources)[0] +
                                            ChartData.Separator +
                                            ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[5] + ChartData.Separator +
                                            ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[6] + ChartData.Separator +
                                            ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] + ChartData.Separator +
            ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8] + ChartData.Separator +
            ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] + ChartData.Separator +
            ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[10] +  ChartData.Separator +
            
            ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[11] +  ChartData.Separator +
                                                  ChartData.SplitResourceText(LanguageResources.GetString("PrnBirthDetailStr"), ref LanguageResources)[10] + ChartData.Separator +
                                            ChartData.SplitResourceText(LanguageResources.GetString("lSeasons"), ref LanguageResources)[2] + ChartData.Separator +
                                            ChartData.SplitResourceText(LanguageResources.GetString("lSeasons"), ref LanguageResources)[3] + ChartData.Separator +
                                            ChartData.SplitResourceText(LanguageResources.GetString("lSeasons"), ref LanguageResources)[10]
                                      , ref LanguageResources));
            // table, frame and viewbox all get the same size, width*WidthScale by
            // height*HeightScale. The column widths below are set in ScaleX units and do not have
            // to add up to this width, because the viewbox rescales the whole table.
            table = new Grid();
            table.Width = width*WidthScale;
            table.Height = height*HeightScale;
            
            table.ColumnDefinitions.Add(new ColumnDefinition());
            // The columns take 105, 190 and 105 units of ScaleX, 400 in all. The two outer
            // columns are equal so the caption column stays centred between the two charts. The
            // Viewbox below stretches the whole table to the print area, so these numbers set
            // proportions rather than the final printed size.
            table.ColumnDefinitions[0].Width = new GridLength(105*ScaleX);
            table.ColumnDefinitions.Add(new ColumnDefinition());
            table.ColumnDefinitions[1].Width = new GridLength(190*ScaleX);

            table.ColumnDefinitions.Add(new ColumnDefinition());
            table.ColumnDefinitions[2].Width = new GridLength(105*ScaleX);
            // row starts at -1, so the first row += 1 makes it 0. Each block adds a RowDefinition
            // and increments row before placing its cells, so row always names the row just added.
            // After the last block, row is 14, the index of the fifteenth row.
            int
                row = -1;
            // cell is reused for every TextBlock in the table. Each new instance gets its Grid row
            // and column through the attached setters and is then added to table.Children. The
            // variable is overwritten by the next new TextBlock, so the order of these steps
            // inside a block matters.
            TextBlock cell;
            // frame is a one-cell Grid that holds only the viewbox and carries the page margins.
            // Its single row and column are what the viewbox's Grid.SetRow and Grid.SetColumn
            // calls refer to.
            Grid frame = new Grid();                        
            
            frame.RowDefinitions.Add(new RowDefinition());
            frame.ColumnDefinitions.Add(new ColumnDefinition());

            // viewbox scales the finished border and table to its own fixed size. Because of that,
            // the column widths and font sizes set in this method act as proportions and as
            // text-to-grid ratios, not as exact printed sizes.
            Viewbox
                viewbox = new Viewbox();
            
            
            // The Thickness order is left, top, right, bottom. The first two values are scaled,
            // and the last two are the raw rightMargin and bottomMargin.
            frame.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);

            frame.Width = width*WidthScale;
            frame.Height = height*HeightScale;
            frame.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Width = width*WidthScale;
            viewbox.Height = height*HeightScale;
            // The viewbox is aligned left inside frame, while frame itself stretches horizontally
            // within Page. Both have the same explicit width, so the alignment only matters if the
            // frame ends up wider than that width.
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            
            // Stretch.Fill scales width and height independently, without keeping the aspect
            // ratio. When the table's natural shape differs from the viewbox, text and rules are
            // stretched by different horizontal and vertical factors.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            
            // Row 0 holds the sex of each set, taken from SexNames, with rc[0] as the caption.
            // Every later row follows the same three-cell order: the left value in column 0, the
            // caption in column 1, and the right value in column 2.
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
             // Left-hand value cells are right-aligned and end with " :", so their text runs up to
             // the caption column. The matching right-hand cells start with ": " and are
             // left-aligned. Unit and direction words sit on the outer side of each value, so both
             // halves read outwards from the caption.
             cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            cell.FontStyle = GetFontStyle(Fonts.ValueStyle) ;            
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            // BorderPadRight is a right-hand margin that keeps the birth value off the caption
            // column. BorderPadLeft does the same on the left edge of each annual value.
            cell.Margin = new Thickness(0,0, BorderPadRight , 0);
            
            // Grid.SetRow and Grid.SetColumn only store attached values on the cell. The cell
            // takes that slot once it is added to table.Children a few steps later.
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);

            Run
                run;
            
            run = new Run();
            run.FontFamily  = Fonts.LabelFamily;
            run.FontSize = SmallFontSize2;
            // The Sex value is cast to int and used as an index into SexNames. A value outside the
            // array's bounds throws IndexOutOfRangeException and stops the whole page build.
            run.Text = SexNames[(int)DallaRa.GlobalFunction.MaleSet.Sex];
            // Value text uses TextColor, while separators, captions and rules use DegreeColor.
            // Each Run gets its own new SolidColorBrush.
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            // The colon Run uses NumberFamily and CellFontSize, while the sex name uses
            // LabelFamily and SmallFontSize2. One TextBlock therefore mixes two fonts and two
            // sizes on the same line.
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            
            run.FontSize = CellFontSize ;
            run.Text = " :";
            run.Foreground = new SolidColorBrush( ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            
            table.Children.Add(cell);
            
            
            // The caption cell is centred in column 1 and uses LabelFontSize, the caption font
            // family, the weight and style from CaptionStyle, and DegreeColor as foreground. The
            // same settings recur in every row's caption cell.
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.CaptionFamily;
            cell.FontWeight = GetFontWeight(Fonts.CaptionStyle) ;
            cell.FontStyle = GetFontStyle(Fonts.CaptionStyle) ;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            
            // Each caption is built as rule, text, rule. A Border added to Inlines is wrapped in
            // an InlineUIContainer, so it flows in the line beside the text. The visible line is
            // its 0.25 top border on a 0.5-high box, and its width of 145*ScaleX follows the same
            // uncapped ScaleX as the columns.
            Border
                rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1,0);
            cell.Inlines.Add(rule);
            
            
            // The caption text is a nested TextBlock with 2-unit side margins, placed between the
            // two rules. Only its text, font family and margin are set on it directly.
            TextBlock
                textBlock = new TextBlock();
            textBlock.Text = rc[0];
            textBlock.FontFamily = Fonts.CaptionFamily;
            
            textBlock.Margin = new Thickness(2, 0, 2, 0);
            
            cell.Inlines.Add(textBlock);

            // The second rule repeats the first rule's settings. The same pair of blocks recurs in
            // every caption row, so a change to the rules' look has to be made in each copy.
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);

            table.Children.Add(cell);
            
            // This is the right-hand value cell for the same row, filled from VarshPhalSet. It
            // uses the ValueStyle weight and style and BorderPadLeft on its left edge.
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueStyle);
            cell.FontStyle = GetFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft , 0, 0, 0);
            
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = SmallFontSize2;
            // This is the same SexNames lookup as the left cell, indexed by VarshPhalSet.Sex. The
            // name Run follows the ": " separator here instead of preceding it.
            run.Text = SexNames[(int)DallaRa.GlobalFunction.VarshPhalSet.Sex];
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);

            table.Children.Add(cell);
            
            // Row 1 holds each set's date, with rc[1] as the caption. How the date is written
            // depends on the sunrise test below.
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            double
                
                                dVal;
            // dVal is the sunrise for MaleSet.DayNum. It is converted back to a calendar date
            // below only to compare that date's day with DOB.Day.
            dVal = Astronomy.SunRise(DallaRa.GlobalFunction.MaleSet.DayNum);
            
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(0,0, BorderPadRight , 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);            
            
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            string
                text = "";
            // NumToDateType fills birthSunrise from the numeric sunrise value. The day it yields
            // decides which of the two date forms is printed.
            DallaRa.DtType
                
                birthSunrise = new DallaRa.DtType();                        
            birthSunrise.NumToDateType(dVal);
            // If the sunrise date falls on the same day number as DOB, the plain DOB string is
            // shown. Otherwise the text becomes the previous day's number, a hyphen and the date.
            // For example, DOB 1 March 2000 gives 29 followed by - and DOB.DateToStr(), since 2000
            // is a leap year.
            if (birthSunrise.Day == DallaRa.GlobalFunction.MaleSet.DOB.Day)              
                text = DallaRa.GlobalFunction.MaleSet.DOB.DateToStr();                
            else
                
                    {
                        DateTime
                            
                            datetime = default(DateTime);
                        // With BCFlag set, the DateTime year is 1 minus DOB.Year; otherwise it is
                        // DOB.Year itself. DateTime accepts only years 1 to 9999 and throws
                        // ArgumentOutOfRangeException outside that range, as it does for a month
                        // or day that does not exist.
                        if (DallaRa.GlobalFunction.MaleSet.BCFlag)                        
                            datetime = new DateTime(1 - DallaRa.GlobalFunction.MaleSet.DOB.Year, DallaRa.GlobalFunction.MaleSet.DOB.Month,
                                                DallaRa.GlobalFunction.MaleSet.DOB.Day);                            
                
                        else
                        
                            datetime = new DateTime((DallaRa.GlobalFunction.MaleSet.DOB.Year), DallaRa.GlobalFunction.MaleSet.DOB.Month,
                                                DallaRa.GlobalFunction.MaleSet.DOB.Day);                          
                        
                        // Year 1 is handled separately because DateTime cannot go below 1 January
                        // of year 1, where AddDays(-1.0) would throw. Every date in year 1
                        // therefore takes 31 as its previous-day number. Other years step back one
                        // day, which crosses month and year ends, so 1 January 2001 gives 31.
                        if (datetime.Year == 1)
                            datetime = new DateTime(1, 1, 31);
                        
                        else
                            datetime = datetime.AddDays(-1.0);
                    
                        int 
                            
                            day = datetime.Day;
                        
                        // Only the day number of the earlier date is printed. The month and year
                        // still come from DOB through DateToStr, so the text reads as a span of
                        // two days ending at DOB.
                        text = day + "-" + DallaRa.GlobalFunction.MaleSet.DOB.DateToStr();                        
                    }
            // The date value is forced bold regardless of ValueStyle. This left cell sets no
            // FontWeight or FontStyle of its own, unlike the sex and weekday cells.
            run.Text = text;    
            run.FontWeight = FontWeights.Bold;
            
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);            
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);            
            cell.Inlines.Add(run);
                        

            table.Children.Add(cell);

            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.CaptionFamily ;
            cell.FontWeight = GetFontWeight(Fonts.CaptionStyle) ;
            cell.FontStyle = GetFontStyle(Fonts.CaptionStyle) ;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);            

            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            
            textBlock = new TextBlock();
            textBlock.Text = rc[1];
            textBlock.FontFamily = Fonts.CaptionFamily;                        
            textBlock.Margin = new Thickness(2,0,2,0);
            
            cell.Inlines.Add(textBlock);            
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);

            table.Children.Add(cell);

            // The right-hand date repeats the sunrise comparison for VarshPhalSet. dVal is
            // overwritten here, and annualSunrise is a fresh DtType, so nothing from the left cell
            // carries over.
            dVal = Astronomy.SunRise(DallaRa.GlobalFunction.VarshPhalSet.DayNum);
            
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft , 0, 0, 0);

            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            // The ": " separator is added before the bold date Run, so the right cell reads
            // separator then value, mirroring the left cell.
            cell.Inlines.Add(run);            
            
            text = "";
            DallaRa.DtType
                
                annualSunrise = new DallaRa.DtType();            
            annualSunrise.NumToDateType(dVal);                        
            if (annualSunrise.Day == DallaRa.GlobalFunction.VarshPhalSet.DOB.Day)
                text = DallaRa.GlobalFunction.VarshPhalSet.DOB.DateToStr();                

            else
                {
                    DateTime
                        
                        datetime = default(DateTime);
                    // The same year rules apply as for MaleSet: BCFlag turns the year into 1 minus
                    // DOB.Year, and year 1 gets 31 instead of stepping back a day.
                    if (DallaRa.GlobalFunction.VarshPhalSet.BCFlag)
                        datetime = new DateTime(1 - DallaRa.GlobalFunction.VarshPhalSet.DOB.Year, DallaRa.GlobalFunction.VarshPhalSet.DOB.Month,
                                                DallaRa.GlobalFunction.VarshPhalSet.DOB.Day);
                    
                    else
                        datetime = new DateTime(DallaRa.GlobalFunction.VarshPhalSet.DOB.Year, DallaRa.GlobalFunction.VarshPhalSet.DOB.Month,
                                                DallaRa.GlobalFunction.VarshPhalSet.DOB.Day);
                    if (datetime.Year == 1)
                        datetime = new DateTime(1, 1, 31);

                    else
                        datetime = datetime.AddDays(-1.0);
                    
                    // Only the day number of the earlier date is printed, followed by
                    // VarshPhalSet's own DateToStr text.
                    text = datetime.Day + "-" + DallaRa.GlobalFunction.VarshPhalSet.DOB.DateToStr();                    
                }

            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = text ;
            run.FontWeight = FontWeights.Bold;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);            
            
            // Row 2 holds each set's weekday name, with rc[2] as the caption. It switches to a
            // two-day form under the same sunrise test as the date row.
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            // weekday is DayNum plus dZone/360, minus TCor/24, minus one, reduced by
            // FloorRemainder with 7 and truncated to short. For example, a reduced value of 3.4
            // becomes 3. The result indexes DayNames, so it has to fall between 0 and 6.
            short
                weekday = (short)CalculationHelpers.FloorRemainder(DallaRa.GlobalFunction.MaleSet.DayNum + (DallaRa.GlobalFunction.MaleSet.dZone / 360.0 - DallaRa.GlobalFunction.MaleSet.TCor / 24.0) - 1.0, 7.0);
            

            int 
                previousDay = 0;
            
            // The sunrise day is compared with DOB.Day exactly as in the date row. Because both
            // rows use the same MaleSet values, they switch to their two-day form together.
            dVal = Astronomy.SunRise(DallaRa.GlobalFunction.MaleSet.DayNum);            
            
            text = "";
            DallaRa.DtType
                
                birthWeekSunrise = new DallaRa.DtType();            
            birthWeekSunrise.NumToDateType(dVal);

            // When the days match, only DayNames[weekday] is printed.
            if (birthWeekSunrise.Day == DallaRa.GlobalFunction.MaleSet.DOB.Day)
                text = DayNames[weekday];                
            else
                
                    {
                        // The previous weekday wraps from 0 to 6. For weekday 3, the text is
                        // WeekdayNames[2], then Separator, then DayNames[3]. For weekday 0 it is
                        // WeekdayNames[6]. Separator here is this class's member, not
                        // ChartData.Separator.
                        if (weekday == 0)
                            previousDay = 6;
                        else
                            previousDay = weekday - 1;

                        text = WeekdayNames[previousDay] + Separator + DayNames[weekday];                        
                    }
            
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueStyle);
            cell.FontStyle = GetFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, BorderPadRight, 0);            
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            
            // The weekday text uses LabelFamily and SmallFontSize2, like the sex row, rather than
            // the number font used for dates.
            run = new Run();
            
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = SmallFontSize2;
            run.Text = text;
            
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.CaptionFamily ;
            cell.FontWeight = GetFontWeight(Fonts.CaptionStyle) ;
            cell.FontStyle = GetFontStyle(Fonts.CaptionStyle) ;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);                       
            
            textBlock = new TextBlock();
            textBlock.Text = rc[2];
            textBlock.FontFamily = Fonts.CaptionFamily;            
            textBlock.Margin = new Thickness(2,0,2,0);            
            
            cell.Inlines.Add(textBlock);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);                        

            table.Children.Add(cell);           
            
            // The same weekday formula is applied to VarshPhalSet's DayNum, dZone and TCor.
            // previousDay is reset to 0 and dVal is recomputed from VarshPhalSet.DayNum before the
            // comparison.
            weekday = (short)CalculationHelpers.FloorRemainder(DallaRa.GlobalFunction.VarshPhalSet.DayNum + (DallaRa.GlobalFunction.VarshPhalSet.dZone / 360.0 - DallaRa.GlobalFunction.VarshPhalSet.TCor / 24.0) - 1.0, 7.0);            
            previousDay = 0;            
            dVal = Astronomy.SunRise(DallaRa.GlobalFunction.VarshPhalSet.DayNum);            
            
            text = "";
            DallaRa.DtType
                
                annualWeekSunrise = new DallaRa.DtType();            
            annualWeekSunrise.NumToDateType(dVal);                        
            // This is the same sunrise-day test for VarshPhalSet, with the same wrap from 0 to 6
            // for the earlier weekday.
            if (annualWeekSunrise.Day == DallaRa.GlobalFunction.VarshPhalSet.DOB.Day)
                text = DayNames[weekday];
            
            else
                
                    {
                        if (weekday == 0)
                            previousDay = 6;
                        else
                            previousDay = weekday - 1;

                        text = WeekdayNames[previousDay] + Separator + DayNames[weekday];                        
                    }

            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueStyle);
            cell.FontStyle = GetFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft , 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = SmallFontSize2;
            run.Text = text;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            // Row 3 holds the time of birth from TOB.TimeToStrFull, with TimeUnitLabels[0] on the
            // outer side of each value and rc[3] as the caption.
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(0,0, BorderPadRight , 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily  = Fonts.LabelFamily;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            // On the left the unit label comes first with a trailing space. On the right it is
            // appended after the value with a leading space, which keeps the outward reading
            // order.
            run.Text = TimeUnitLabels[0] + " ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            // Here the time Run takes the ValueStyle weight and style on the Run itself, because
            // the cell sets neither.
            run.Text = DallaRa.GlobalFunction.MaleSet.TOB.TimeToStrFull();
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.CaptionFamily ;
            cell.FontWeight = GetFontWeight(Fonts.CaptionStyle) ;
            cell.FontStyle = GetFontStyle(Fonts.CaptionStyle) ;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);


            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment =HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);                       
            
            textBlock = new TextBlock();
            textBlock.Text = rc[3];
            textBlock.FontFamily = Fonts.CaptionFamily ;            
            textBlock.Margin = new Thickness(2,0,2,0);            
            
            cell.Inlines.Add(textBlock);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            
            table.Children.Add(cell);        
            
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft , 0, 0, 0);            
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            // This is VarshPhalSet's time in the same number font and size as the left cell,
            // followed by the unit label.
            run.Text = DallaRa.GlobalFunction.VarshPhalSet.TOB.TimeToStrFull();
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily  = Fonts.LabelFamily;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Text = " " + TimeUnitLabels[0];
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            // Row 4 holds ghati values with TimeUnitLabels[1], captioned by rc[4], the item taken
            // from PrnMatchingHeader.
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            double
                
                ghati;
            text = "";
            // The Astronomy field is replaced with a new instance here. The SunRise calls above
            // used the instance the field held before. Every Astronomy call from here on,
            // including the later sunrise and sunset rows, uses this new one.
            Astronomy = new DallaRa.Astronomy();
            // TimeToGhati turns DOB and TOB into a number. FormatHourMinuteSecondRound then writes
            // its text through the out parameter, replacing the empty string set just before.
            ghati = Astronomy.TimeToGhati(DallaRa.GlobalFunction.MaleSet.DOB, DallaRa.GlobalFunction.MaleSet.TOB);
            formatter.FormatHourMinuteSecondRound(ghati, out text);
            
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(0,0, BorderPadRight , 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily  = Fonts.LabelFamily;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            // TimeUnitLabels[1] labels this row, whereas the time-of-birth and correction rows use
            // TimeUnitLabels[0].
            run.Text = TimeUnitLabels[1] + " ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.CaptionFamily ;
            cell.FontWeight = GetFontWeight(Fonts.CaptionStyle) ;
            cell.FontStyle = GetFontStyle(Fonts.CaptionStyle) ;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);                       
            
            textBlock = new TextBlock();
            textBlock.Text = rc[4];
            textBlock.FontFamily = Fonts.CaptionFamily ;            
            textBlock.Margin = new Thickness(2,0,2,0);            
            
            cell.Inlines.Add(textBlock);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            
            table.Children.Add(cell);        
            
            text = "";
            // This is the same conversion for VarshPhalSet. text is reset first and then
            // overwritten through the out parameter before the right cell reads it.
            ghati = Astronomy.TimeToGhati(DallaRa.GlobalFunction.VarshPhalSet.DOB, DallaRa.GlobalFunction.VarshPhalSet.TOB);
            formatter.FormatHourMinuteSecondRound(ghati, out text);
            
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft , 0, 0, 0);            
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily  = Fonts.LabelFamily;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Text = " " + TimeUnitLabels[1];
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            // Row 5 holds each set's Country in the number font, captioned by rc[5]. Rows 5 and 6
            // have no unit label, so each value cell holds only the value and its separator.
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueStyle);
            cell.FontStyle = GetFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(0,0, BorderPadRight , 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            // Country is used as it stands. An empty string gives a cell showing only " :".
            run.Text = DallaRa.GlobalFunction.MaleSet.Country;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.CaptionFamily ;
            cell.FontWeight = GetFontWeight(Fonts.CaptionStyle) ;
            cell.FontStyle = GetFontStyle(Fonts.CaptionStyle) ;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);                       
            
            textBlock = new TextBlock();
            textBlock.Text = rc[5];
            textBlock.FontFamily = Fonts.CaptionFamily ;            
            textBlock.Margin = new Thickness(2,0,2,0);            
            
            cell.Inlines.Add(textBlock);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            
            table.Children.Add(cell);        
            
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueStyle);
            cell.FontStyle = GetFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft , 0, 0, 0);            
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            // VarshPhalSet.Country fills the right cell after the ": " separator.
            run.Text = DallaRa.GlobalFunction.VarshPhalSet.Country;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            // Row 6 holds each set's City, captioned by rc[6], with the same layout as the country
            // row.
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueStyle);
            cell.FontStyle = GetFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(0,0, BorderPadRight , 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = DallaRa.GlobalFunction.MaleSet.City;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.CaptionFamily ;
            cell.FontWeight = GetFontWeight(Fonts.CaptionStyle) ;
            cell.FontStyle = GetFontStyle(Fonts.CaptionStyle) ;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);                       
            
            textBlock = new TextBlock();
            textBlock.Text = rc[6];
            textBlock.FontFamily = Fonts.CaptionFamily ;            
            textBlock.Margin = new Thickness(2,0,2,0);            
            
            cell.Inlines.Add(textBlock);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            
            table.Children.Add(cell);        
            
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueStyle);
            cell.FontStyle = GetFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft , 0, 0, 0);            
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            // VarshPhalSet.City fills the right cell after the ": " separator.
            run.Text = DallaRa.GlobalFunction.VarshPhalSet.City;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            // Row 7 holds latitude. LatLongToStrShort gives the numeric text. The direction word
            // comes from the DirectionLabelsFullNm resource, at the index DirectionLbl returns for
            // the coordinate's Direction.
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            text = DallaRa.GlobalFunction.MaleSet.Latitude.LatLongToStrShort();
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(0,0, BorderPadRight , 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily  = Fonts.LabelFamily;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            // The direction word goes before the number on the left and after it on the right,
            // matching the outward order of the unit rows. An index outside the split resource
            // array throws.
            run.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int) DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.MaleSet.Latitude.Direction)] + " ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.CaptionFamily ;
            cell.FontWeight = GetFontWeight(Fonts.CaptionStyle) ;
            cell.FontStyle = GetFontStyle(Fonts.CaptionStyle) ;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);                       
            
            textBlock = new TextBlock();
            textBlock.Text = rc[7];
            textBlock.FontFamily = Fonts.CaptionFamily ;            
            textBlock.Margin = new Thickness(2,0,2,0);            
            
            cell.Inlines.Add(textBlock);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            
            table.Children.Add(cell);        
            
            // The right-hand latitude text comes from VarshPhalSet, and its direction word is
            // looked up from VarshPhalSet.Latitude.Direction.
            text = DallaRa.GlobalFunction.VarshPhalSet.Latitude.LatLongToStrShort();
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft , 0, 0, 0);            
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily  = Fonts.LabelFamily;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Text = " " + ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int) DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.VarshPhalSet.Latitude.Direction)];
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            // Row 8 holds longitude, with the same layout and direction lookup as latitude and
            // rc[8] as the caption.
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            text = DallaRa.GlobalFunction.MaleSet.Longitude.LatLongToStrShort();
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(0,0, BorderPadRight , 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily  = Fonts.LabelFamily;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int) DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.MaleSet.Longitude.Direction)] + " ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.CaptionFamily ;
            cell.FontWeight = GetFontWeight(Fonts.CaptionStyle) ;
            cell.FontStyle = GetFontStyle(Fonts.CaptionStyle) ;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);                       
            
            textBlock = new TextBlock();
            textBlock.Text = rc[8];
            textBlock.FontFamily = Fonts.CaptionFamily ;            
            textBlock.Margin = new Thickness(2,0,2,0);            
            
            cell.Inlines.Add(textBlock);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            
            table.Children.Add(cell);        
            
            // The right-hand longitude uses VarshPhalSet.Longitude for both the number and the
            // direction word.
            text = DallaRa.GlobalFunction.VarshPhalSet.Longitude.LatLongToStrShort();
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft , 0, 0, 0);            
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily  = Fonts.LabelFamily;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Text = " " + ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int) DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.VarshPhalSet.Longitude.Direction)];
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            // Row 9 holds Zone, again formatted with LatLongToStrShort plus a direction word,
            // captioned by rc[9].
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            text = DallaRa.GlobalFunction.MaleSet.Zone.LatLongToStrShort();
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(0,0, BorderPadRight , 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily  = Fonts.LabelFamily;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int) DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.MaleSet.Zone.Direction)] + " ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.CaptionFamily ;
            cell.FontWeight = GetFontWeight(Fonts.CaptionStyle) ;
            cell.FontStyle = GetFontStyle(Fonts.CaptionStyle) ;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);                       
            
            textBlock = new TextBlock();
            textBlock.Text = rc[9];
            textBlock.FontFamily = Fonts.CaptionFamily ;            
            textBlock.Margin = new Thickness(2,0,2,0);            
            
            cell.Inlines.Add(textBlock);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            
            table.Children.Add(cell);        
            
            // The right-hand zone uses VarshPhalSet.Zone for both the number and the direction
            // word.
            text = DallaRa.GlobalFunction.VarshPhalSet.Zone.LatLongToStrShort();
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft , 0, 0, 0);            
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily  = Fonts.LabelFamily;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Text = " " + ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int) DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.VarshPhalSet.Zone.Direction)];
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            // Row 10 holds TotCor minus TCor, formatted by FormatSignedHms with TimeUnitLabels[0]
            // and captioned by rc[10]. For example, TotCor 5.5 and TCor 0.5 pass 5.0 to the
            // formatter. The subtraction takes out the TCor part, which row 11 shows by itself.
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            formatter.FormatSignedHms(DallaRa.GlobalFunction.MaleSet.TotCor - DallaRa.GlobalFunction.MaleSet.TCor, out text);
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(0,0, BorderPadRight , 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily  = Fonts.LabelFamily;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Text = TimeUnitLabels[0] + " ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.CaptionFamily ;
            cell.FontWeight = GetFontWeight(Fonts.CaptionStyle) ;
            cell.FontStyle = GetFontStyle(Fonts.CaptionStyle) ;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);                       
            
            textBlock = new TextBlock();
            textBlock.Text = rc[10];
            textBlock.FontFamily = Fonts.CaptionFamily ;            
            textBlock.Margin = new Thickness(2,0,2,0);            
            
            cell.Inlines.Add(textBlock);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            
            table.Children.Add(cell);        
            
            // The same difference is computed from VarshPhalSet's TotCor and TCor for the right
            // cell.
            formatter.FormatSignedHms(DallaRa.GlobalFunction.VarshPhalSet.TotCor - DallaRa.GlobalFunction.VarshPhalSet.TCor, out text);
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft , 0, 0, 0);            
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily  = Fonts.LabelFamily;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Text = " " + TimeUnitLabels[0];
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            // Row 11 holds TCor by itself through FormatSignedHms, captioned by rc[11]. Taken with
            // row 10, the two values passed to the formatter add up to TotCor.
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            formatter.FormatSignedHms(DallaRa.GlobalFunction.MaleSet.TCor, out text);
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(0,0, BorderPadRight , 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily  = Fonts.LabelFamily;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Text = TimeUnitLabels[0] + " ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.CaptionFamily ;
            cell.FontWeight = GetFontWeight(Fonts.CaptionStyle) ;
            cell.FontStyle = GetFontStyle(Fonts.CaptionStyle) ;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);                       
            
            textBlock = new TextBlock();
            textBlock.Text = rc[11];
            textBlock.FontFamily = Fonts.CaptionFamily ;            
            textBlock.Margin = new Thickness(2,0,2,0);            
            
            cell.Inlines.Add(textBlock);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            
            table.Children.Add(cell);        
            
            // VarshPhalSet.TCor is formatted the same way for the right cell.
            formatter.FormatSignedHms(DallaRa.GlobalFunction.VarshPhalSet.TCor, out text);
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft , 0, 0, 0);            
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily  = Fonts.LabelFamily;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle) ;
            run.FontStyle = GetFontStyle(Fonts.ValueStyle) ;
            run.Text = " " + TimeUnitLabels[0];
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            // timeFormat only turns sunrise and sunset numbers into text through TimeStrFull. The
            // same instance serves all four cells of rows 12 and 13.
            DallaRa.TmType
                
                timeFormat = new DallaRa.TmType();
            
            // Row 12 holds the sunrise for each set's DayNum, computed with the new Astronomy
            // instance and captioned by rc[13]. These cells have no unit label.
            double
                
                sunTime = Astronomy.SunRise(DallaRa.GlobalFunction.MaleSet.DayNum);
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueStyle);
            cell.FontStyle = GetFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(0,0, BorderPadRight , 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);

            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = timeFormat.TimeStrFull(sunTime);
            
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.CaptionFamily ;
            cell.FontWeight = GetFontWeight(Fonts.CaptionStyle) ;
            cell.FontStyle = GetFontStyle(Fonts.CaptionStyle) ;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);

            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);                        
            
            textBlock = new TextBlock();
            // rc[13] is the first lSeasons piece in the joined caption list. Its position depends
            // on every piece placed before it in that list.
            textBlock.Text = rc[13];
            textBlock.FontFamily = Fonts.CaptionFamily ;
            textBlock.Margin = new Thickness(2,0,2,0);
            
            cell.Inlines.Add(textBlock);            
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            
            table.Children.Add(cell);
            
            // sunTime is overwritten with VarshPhalSet's sunrise before the right cell is built.
            // The left cell has already captured its text.
            sunTime = Astronomy.SunRise(DallaRa.GlobalFunction.VarshPhalSet.DayNum);
            
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueStyle);
            cell.FontStyle = GetFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft , 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            run.Text = timeFormat.TimeStrFull(sunTime);
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);            

            table.Children.Add(cell);
            
            // Row 13 holds the sunset from Astronomy.SunSet for each set, captioned by rc[14],
            // with the same layout as the sunrise row.
            sunTime = Astronomy.SunSet(DallaRa.GlobalFunction.MaleSet.DayNum);
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueStyle);
            cell.FontStyle = GetFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(0,0, BorderPadRight , 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);

            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = timeFormat.TimeStrFull(sunTime);
            
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.CaptionFamily ;
            cell.FontWeight = GetFontWeight(Fonts.CaptionStyle) ;
            cell.FontStyle = GetFontStyle(Fonts.CaptionStyle) ;

            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);

            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);                       
            
            textBlock = new TextBlock();
            textBlock.Text = rc[14];
            textBlock.FontFamily = Fonts.CaptionFamily ;
            textBlock.Margin = new Thickness(2,0,2,0);

            cell.Inlines.Add(textBlock);            
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);
            
            table.Children.Add(cell);
            
            // sunTime is overwritten with VarshPhalSet's sunset for the right cell.
            sunTime = Astronomy.SunSet(DallaRa.GlobalFunction.VarshPhalSet.DayNum);
            
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueStyle);
            cell.FontStyle = GetFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft , 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.Text = timeFormat.TimeStrFull(sunTime);
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            // gPackageType is a shared value, set to 12 before the Teva calculation. It stays at
            // 12 when the method returns.
            DallaRa.GlobalFunction.gPackageType = 12;
            // teva runs the planet calculation twice, once per set. Only ayanamsaIndex and
            // ayanamsaValue feed this table. The degree, sign, house, flag and index arrays are
            // out arguments that the call requires.
            DallaRa.Teva
                
                teva = new DallaRa.Teva();
            // ActiveSet is shared state. It is pointed at MaleSet just around the call and reset
            // to null afterwards, so no later code finds a set left in it. The left ayanamsa cell
            // and the caption come from this call.
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet =  DallaRa.GlobalFunction.MaleSet;
            
            int
                ayanamsaIndex;
            double
                
                ayanamsaValue;
            double[]
                
                planetDegrees;
            byte[]
                
                planetSigns,
                planetHouses,
                planetFlags;
            int[]
                
                planetIndexes;
            teva.CallPlanetDegreeCalc(out planetDegrees, out planetHouses, out planetFlags, out planetSigns, out planetIndexes, out ayanamsaIndex, out ayanamsaValue);
            DallaRa.GlobalFunction.ActiveSet = null;                        
            
            string
                formatted;
            
            text = "";
            // The left value of row 14 is MaleSet's ayanamsaValue, formatted by FormatSignedHms
            // into formatted. The caption below is built from this same call's ayanamsaIndex,
            // before the second call overwrites both outputs.
            formatter.FormatSignedHms(ayanamsaValue, out formatted);
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueStyle);
            cell.FontStyle = GetFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(0,0, BorderPadRight , 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);

            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = formatted;
             
            
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            
            cell.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);            
            cell.Inlines.Add(run);

            table.Children.Add(cell);
            
            text = "";
            // An index below 10 names an entry in AyanamsaNames directly. An index of 10 or more
            // uses AyanamsaNames[10] followed by the offset, so index 13 gives AyanamsaNames[10]
            // plus "3". Both forms end with a space and MiscStrings[1]. A negative index throws.
            if (ayanamsaIndex < 10)
                
                text = AyanamsaNames[ayanamsaIndex] + " " + MiscStrings[1];                
            
                else
                    text = AyanamsaNames[10] + (ayanamsaIndex - 10) + " " + MiscStrings[1];
            
            cell = new TextBlock();
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.CaptionFamily ;
            cell.FontWeight = GetFontWeight(Fonts.CaptionStyle) ;
            cell.FontStyle = GetFontStyle(Fonts.CaptionStyle) ;
            
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);                        
            
            // Unlike the other captions, this one is computed text rather than an rc entry. It
            // reflects only the MaleSet calculation.
            textBlock = new TextBlock();
            textBlock.Text = text;
            textBlock.FontFamily = Fonts.CaptionFamily ;
            textBlock.Margin = new Thickness(2,0,2,0);
            
            cell.Inlines.Add(textBlock);            
            
            rule = new Border();
            rule.Width = 145*ScaleX;
            rule.Height = 0.5;
            rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Center;
            rule.Margin = new System.Windows.Thickness(3, 0, 1, 0);
            cell.Inlines.Add(rule);            
            
            table.Children.Add(cell);            

            // The same set, calculate, clear sequence runs for VarshPhalSet. Its ayanamsaIndex is
            // not used, so the caption stays as built from MaleSet.
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet =  DallaRa.GlobalFunction.VarshPhalSet;
            teva.CallPlanetDegreeCalc(out planetDegrees, out planetHouses, out planetFlags, out planetSigns, out planetIndexes, out ayanamsaIndex, out ayanamsaValue);
            DallaRa.GlobalFunction.ActiveSet = null;

            // text takes the formatted right-hand ayanamsa value. This right cell has no unit
            // label and no bold weight.
            formatter.FormatSignedHms(ayanamsaValue, out formatted);
            text = formatted;
            
            cell = new TextBlock();
            cell.FontWeight = GetFontWeight(Fonts.ValueStyle);
            cell.FontStyle = GetFontStyle(Fonts.ValueStyle);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft , 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);

            run = new Run();
            run.FontFamily = Fonts.NumberFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            cell.Inlines.Add(run);
            
            run = new Run();
            run.FontFamily  = Fonts.NumberFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            cell.Inlines.Add(run);
            
            table.Children.Add(cell);
            
            // rule is reused as the outer frame around the whole table. With ShowBorder false it
            // gets no thickness or brush and draws nothing, but it still wraps the table so the
            // nesting stays the same.
            rule = new Border();
            if (ShowBorder)
            {
                rule.BorderThickness = new Thickness(1, 1, 1, 1);
                rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }

            // AddVerticalRules is passed row + 1, which is 15, the row count, since row ends at
            // 14. AddRangeRowRules is passed row itself. Both calls come after every row exists,
            // so the rules they add span the finished table.
            AddVerticalRules(ref table, 0, row + 1, 2);
            AddRangeRowRules(ref table, 0, 3, row);


            // The nesting runs table inside the border, border inside the viewbox, viewbox in the
            // single cell of frame, and frame on Page. Everything is built before frame joins
            // Page, so the page receives a complete layout in one step.
            rule.Child = table;
            viewbox.Child = rule;
            frame.Children.Add(viewbox);
            Page.Children.Add(frame);
        }

    }
}
