/*
 * Builds one printed numerology card for the active person's name and date of birth, and adds it
 * to Page. It first sizes fonts and columns from the item size, and in "MixMode" it can stop
 * before drawing anything. It then gets the radicals, booster and the date and name totals from
 * FillNumerology. These fill a two-column grid: labels from resource strings sit in column 0 and
 * values in column 1, in two blocks of eleven rows and a closing yantra row. Most values are
 * looked up in fixed tables and name lists, indexed by the Francia radical. The grid is wrapped in
 * a Border and a Viewbox, then in a one-cell host grid.
 */
using System;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the card inside the given margins and item size. Only the left and top margins
        /// go through the scale helpers, while right and bottom are used as given. The item width
        /// and height are multiplied by WidthScale and HeightScale to set the grid sizes, and are
        /// also passed to ComputeScale. The method returns without touching Page when the MixMode
        /// check fails.
        /// </summary>
        private void BuildNumerologyCard(double Mar_Left, double Mar_Right, double Mar_Top, double Mar_Bottom, double itm_Width, double itm_Height)
        {
            double Left;
            double Right;
            double Bot;
            Left = Mar_Left;
            Right = Mar_Right;
            Bot = Mar_Bottom;
            // BaseOffset is cleared before ComputeScale and the scale helpers run, so this card is
            // placed without any offset left behind by earlier work on the control.
            BaseOffset = 0;
            // Runs before the ScaleHorizontal and ScaleVertical calls and before ScaleX and ScaleY
            // are read below; every size in this method comes after this call.
            ComputeScale(itm_Width, itm_Height);
            Double TempLeft;
            Double TempTop;
            // Only Left and Top are converted here. Right and Bot go into the outer margin
            // unscaled at the point where IndMarkOut.Margin is set.
            TempLeft = ScaleHorizontal(Left);
            TempTop = ScaleVertical(Mar_Top);
            double TempFac;
            TempFac = ScaleX;
            // Fonts stop growing at ScaleY. The column widths below use the unclamped
            // ScaleX and keep scaling with the page.
            if (ScaleX > ScaleY)
                TempFac = ScaleY;
            // Each size is the base plus Padding, times the clamped factor, and the int cast
            // truncates. For example, a base plus padding of 10 with TempFac 1.25 gives 12.5,
            // which becomes a font size of 12.
            SmallFontSize2 = (int)((BaseSize + Padding) * TempFac);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * TempFac);
            LabelFontSize = (int)((LabelFontBase + Padding) * TempFac);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * TempFac);
            CellFontSize = (int)((ValueBaseSize + Padding) * TempFac);
            // Inner table of the card: column 0 holds labels and column 1 holds values. Rows are
            // added only by the label loops and the final yantra row, so every value cell must go
            // into a row that a label step has already created.
            Grid IndMark = new Grid();
            IndMark.Width = itm_Width * WidthScale;
            IndMark.Height = itm_Height * HeightScale;
            ColumnDefinition wBox = new ColumnDefinition();
            // Column widths follow the unclamped ScaleX. With ScaleX 2, the columns come out at
            // 300 and 700 units.
            wBox.Width = new GridLength(150 * ScaleX); //150
            IndMark.ColumnDefinitions.Add(wBox);
            wBox = new ColumnDefinition();
            wBox.Width = new GridLength(350 * ScaleX); //350
            IndMark.ColumnDefinitions.Add(wBox);
            TextBlock bOffice;
            Int32 bOff_RowNo = -1;
            // One-cell outer grid that carries the card's placement margin and size. It holds only
            // the Viewbox.
            Grid IndMarkOut = new Grid();
            IndMarkOut.RowDefinitions.Add(new RowDefinition());
            IndMarkOut.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox TitleViewBox;
            TitleViewBox = new Viewbox();
            // The margin mixes units: TempLeft and TempTop are scaled, while Right and Bot are the
            // raw values passed in.
            IndMarkOut.Margin = new Thickness(TempLeft, TempTop, Right, Bot);
            IndMarkOut.Width = itm_Width * WidthScale;
            IndMarkOut.Height = itm_Height * HeightScale;
            IndMarkOut.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(TitleViewBox, 0);
            Grid.SetColumn(TitleViewBox, 0);
            TitleViewBox.HorizontalAlignment = HorizontalAlignment.Left;
            // With Stretch.Fill, the Viewbox scales the bordered table to fill its space in width
            // and height independently, so the table's aspect ratio is not kept.
            TitleViewBox.Stretch = Stretch.Fill;
            // From a particular radical and destiny determine the favorite and non-favorite cards:
            //                       1  2  3  4  5  6  7  8  9
            // Favorable Yoga                   
            Int16[] LeoFavYoga1 = new Int16[] { 4, 8, 7, 9, 6, 9, 1, 8, 3, 9, 3, 9, 2, 6, 1, 4, 3, 6 };

            //Non Favorable Yoga                   
            Int16[] LeoNonFYoga1 = new Int16[] { 5, 6, 5, 8, 4, 8, 3, 5, 2, 4, 1, 8, 1, 9, 3, 6, 1, 7 };

            //Lucky Days                   
            Int16[] LeoFavDays1 = new Int16[] { 2, 3, 7, 9, 1, 3, 4, 6, 1, 2, 5, 7, 2, 6, 7, 9, 1, 6, 7, 8, 2, 4, 5, 7, 3, 4, 5, 8, 2, 5, 7, 9, 2, 4, 5, 8 };

            //Other Fav Stones                       
            Int16[] LeoFavClr1 = new Int16[] { 0, 1, 99, 2, 99, 99, 3, 4, 99, 5, 99, 99, 6, 7, 8, 9, 10, 99, 11, 99, 99, 12, 13, 99, 14, 99, 99 };

            //Lucky Places
            string[] LeoFavPlace1 = new string[] { "1, 10, 19, 28", "2, 11, 20, 29", "3, 12, 21, 30", "4, 13, 22, 31", "5, 14, 23", "6, 15, 24", "7, 16, 25", "8, 17, 26", "9, 18, 27" };
            //Fav Metal                    
            Int16[] LeoFavMetal1 = new Int16[] { 0, 1, 9, 1, 0, 5, 2, 5, 4, 0, 1, 6, 4, 3, 5, 5, 4, 2, 0, 1, 9, 6, 0, 1, 2, 3, 5 };

            //Non Fav Metal                    
            Int16[] LeoNonFMetal1 = new Int16[] { 0, 3, 7, 1, 6, 8, 2, 0, 8, 0, 3, 7, 2, 4, 8, 2, 0, 8, 1, 5, 6, 0, 3, 7, 2, 5, 8 };

            // Each Leo table above holds nine groups, one for each Francia radical from 1 to 9,
            // and a group starts at (radical - 1) times its stride. The yoga tables have stride 2,
            // lucky days stride 4, and the other-stone and both metal tables stride 3; the places
            // array has one string per radical. A radical outside 1 to 9 indexes past these tables
            // and throws.
            Int16 StrDbl;
            // The starting values here are placeholders. FillNumerology assigns every out argument
            // before anything below reads them.
            Int16 Francia_Radical = 1;
            Int16 Pythagor_Radical = 1;
            Int16 Booster = 1;
            Int16 Day = 1;
            Int16 Month = 1;
            UInt16[] DateTotal = null;
            Int16[] NameTotal = null;
            Int16 LifePathNo = 1;
            String RtnStr = String.Empty;
            Int16 WorkNo = 1;
            Int16 TotalNo = 1;
            String mlce1 = String.Empty;
            String mlce2 = String.Empty;
            String Str = "";
            // Set while building the favorable yoga row. It records whether the Pythagor radical
            // already appears among the two table entries, so it is not added twice.
            Boolean LeoBooster;
            // The same evaluator object serves the MixMode check and the later FillNumerology
            // call.
            DallaRa.Numerology rw = new DallaRa.Numerology();
            // Outside "MixMode", the card is always built. In "MixMode", it is built only when
            // LeoStarEvaluationData returns true.
            if (GlobalState.CalculationMode == "MixMode")
            {
                // Starts as true, meaning "skip the card". Only a true result from the evaluation
                // call clears it.
                Boolean MixModeRet = true;
                try
                {
                    if (rw.LeoStarEvaluationData()) {
                        MixModeRet = false;
                    }
                }
                catch (Exception) {
                    // Any exception from the evaluation is treated like a false result, so the
                    // card is skipped rather than the error being passed up.
                    MixModeRet = true;
                }

                // Leaves before any child is added to Page, so nothing from this card is drawn.
                if (MixModeRet)
                    return;
            }

            // Fills every output from the active set's DOB and Name. The card reads only the
            // Francia and Pythagor radicals, Booster, DateTotal and NameTotal.
            rw.FillNumerology(DallaRa.GlobalFunction.ActiveSet.DOB, DallaRa.GlobalFunction.ActiveSet.Name, out Francia_Radical, out Pythagor_Radical, out Booster, out DateTotal, out NameTotal, out LifePathNo, out mlce1, out WorkNo, out TotalNo, out mlce2, out RtnStr, out Day, out Month);
            Str = "";
            // Labels for the first block. The loop below reads indices 0 to 10, so this resource
            // must expand to at least eleven segments.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lNumerologyRadicalNo"), ref LanguageResources);
            // Planet names read with index radical - 1 for rows 5 to 7. The list needs an entry
            // for the highest radical or booster value that can occur.
            SpareNameListI = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroNumPlanetNm"), ref LanguageResources);
            // Creates rows 0 to 10 together with their labels. Each pass adds the RowDefinition
            // that the matching value cell later uses, and bOff_RowNo ends at 10.
            for (Int16 I = 0; I < 11; I++)
            {
                IndMark.RowDefinitions.Add(new RowDefinition());
                bOff_RowNo++;
                bOffice = new TextBlock();
                bOffice.FontSize = LabelFontSize;
                bOffice.FontFamily = Fonts.MarkTitleFontFamily;
                bOffice.FontWeight = GetFontWeight(Fonts.MarkTitleFontStyle);
                bOffice.FontStyle = GetFontStyle(Fonts.MarkTitleFontStyle);
                bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                Grid.SetRow(bOffice, bOff_RowNo);
                Grid.SetColumn(bOffice, 0);
                bOffice.HorizontalAlignment = HorizontalAlignment.Left;
                bOffice.VerticalAlignment = VerticalAlignment.Center;
                bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
                bOffice.Text = HeaderTexts[I];
                IndMark.Children.Add(bOffice);
            }
            // Goes back to row 0 to fill column 1 of the same eleven rows. The order of the value
            // steps below must match the label order in the resource.
            bOff_RowNo = 0;
            bOffice = new TextBlock();
            bOffice.FontSize = CellFontSize;
            bOffice.FontFamily = Fonts.MarkDataFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            // Row 0 shows the person's name as stored in the active set.
            bOffice.Text = DallaRa.GlobalFunction.ActiveSet.Name;
            IndMark.Children.Add(bOffice);
            // Row 1 shows the date of birth, formatted by DateToStr.
            Str = DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr();
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = CellFontSize;
            bOffice.FontFamily = Fonts.MarkDataFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            // Rows 2 to 4 show the Francia radical, the Pythagor radical and the booster as plain
            // numbers in the cell font.
            Str = Francia_Radical.ToString();
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = CellFontSize;
            bOffice.FontFamily = Fonts.MarkDataFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            Str = Pythagor_Radical.ToString();
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = CellFontSize;
            bOffice.FontFamily = Fonts.MarkDataFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            Str = Booster.ToString();
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = CellFontSize;
            bOffice.FontFamily = Fonts.MarkDataFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            // Rows 5 to 7 show the planet names for the two radicals and the booster, in the
            // smaller planet font. Francia and Pythagor are indexed with no guard, so both must be
            // at least 1.
            Str = SpareNameListI[Francia_Radical - 1];
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = SmallFontSize2;
            bOffice.FontFamily = Fonts.MarkPlanetFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            Str = SpareNameListI[Pythagor_Radical - 1];
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = SmallFontSize2;
            bOffice.FontFamily = Fonts.MarkPlanetFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            // Only the booster is guarded. A value of 0 or less gives an empty cell, but the row
            // is still created so that later rows keep their positions.
            if (Booster > 0)
            {
                Str = SpareNameListI[Booster - 1];
            }
            else
                Str = "";
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = SmallFontSize2;
            bOffice.FontFamily = Fonts.MarkPlanetFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            // Row 8 lists the favorable yoga numbers. For example, with Francia 1 the entries are
            // 4 and 8. If Pythagor is 8, LeoBooster becomes true and the text is "4, 8". If
            // Pythagor is 5, the text becomes "4, 8, 5".
            LeoBooster = false;
            Str = "";
            for (StrDbl = 0; StrDbl <= 1; StrDbl++)
            {
                // The same index (radical - 1) * 2 + StrDbl is used for the match check and the
                // text, so both look at the same table entry.
                if (LeoFavYoga1[(Francia_Radical - 1) * 2 + StrDbl] == Pythagor_Radical)
                {
                    LeoBooster = true;
                }

                Str += LeoFavYoga1[(Francia_Radical - 1) * 2 + StrDbl].ToString();
                if (StrDbl == 0)
                {
                    Str += ", ";
                }
            }
            // The Pythagor radical is appended only when neither table entry equals it.
            if (!LeoBooster)
            {
                Str += ", ";
                Str += Pythagor_Radical.ToString();
            }
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = CellFontSize;
            bOffice.FontFamily = Fonts.MarkDataFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            // Row 9 lists the non-favorable yoga numbers, dropping any entry equal to the Pythagor
            // radical. With Francia 1 the entries are 5 and 6. If Pythagor is 2, the text is "5,
            // 6". If Pythagor is 5, the first entry is skipped and the text is "6", because a
            // separator only follows the first entry.
            Str = "";
            for (StrDbl = 0; StrDbl <= 1; StrDbl++)
            {
                if (LeoNonFYoga1[(Francia_Radical - 1) * 2 + StrDbl] != Pythagor_Radical)
                {
                    Str += LeoNonFYoga1[(Francia_Radical - 1) * 2 + StrDbl].ToString();
                    if (StrDbl == 0)
                    {
                        Str += ", ";
                    }
                }
            }
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = CellFontSize;
            bOffice.FontFamily = Fonts.MarkDataFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            // Row 10 lists the lucky days: four entries per radical, each skipped if it equals
            // Pythagor, and a separator follows each kept entry except the fourth. With Francia 2
            // and Pythagor 9, the entries 1, 3, 4, 6 give "1, 3, 4, 6".
            Str = "";
            for (StrDbl = 0; StrDbl <= 3; StrDbl++)
            {
                if (LeoFavDays1[(Francia_Radical - 1) * 4 + StrDbl] != Pythagor_Radical)
                {
                    Str += LeoFavDays1[(Francia_Radical - 1) * 4 + StrDbl].ToString();
                    if (StrDbl < 3)
                    {
                        Str += ", ";
                    }
                }
            }
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = CellFontSize;
            bOffice.FontFamily = Fonts.MarkDataFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            // These name lists for the second block are stored in class fields and read below with
            // radical-based or table-based indexes.
            SpareNameListM = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroNumFavMetalNm"), ref LanguageResources);
            SpareNameListK = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroNumOtherFavStoneNm"), ref LanguageResources);
            FavStoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroNumFavStoneNm"), ref LanguageResources);
            GodNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroNumGodNm"), ref LanguageResources);
            FavColorNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroNumFavColorNm"), ref LanguageResources);
            // Labels for the second block. As above, the loop reads eleven segments, indices 0 to
            // 10.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lNumerologyFavorites"), ref LanguageResources);
            // bOff_RowNo continues from 10, so these labels go into new rows 11 to 21.
            // RowDefinitions grows to 22 entries, and the counter ends at 21.
            for (Int16 I = 0; I < 11; I++)
            {
                IndMark.RowDefinitions.Add(new RowDefinition());
                bOff_RowNo++;
                bOffice = new TextBlock();
                bOffice.FontSize = LabelFontSize;
                bOffice.FontFamily = Fonts.MarkTitleFontFamily;
                bOffice.FontWeight = GetFontWeight(Fonts.MarkTitleFontStyle);
                bOffice.FontStyle = GetFontStyle(Fonts.MarkTitleFontStyle);
                bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                Grid.SetRow(bOffice, bOff_RowNo);
                Grid.SetColumn(bOffice, 0);
                bOffice.HorizontalAlignment = HorizontalAlignment.Left;
                bOffice.VerticalAlignment = VerticalAlignment.Center;
                bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
                bOffice.Text = HeaderTexts[I];
                IndMark.Children.Add(bOffice);
            }

            // Row 11 shows the first eight DateTotal values joined with "," and no space.
            // DateTotal must hold at least eight entries.
            Str = "";
            for (Int16 I = 0; I < 8; I++)
            {
                Str += Convert.ToString(Math.Abs(DateTotal[I]));
                if (I < 7)
                {
                    Str += ",";
                }
            }
            // The counter is set back to 11 because the label loop left it at 21. The value cells
            // for the second block start again at its first row.
            bOff_RowNo = 11;
            bOffice = new TextBlock();
            bOffice.FontSize = CellFontSize;
            bOffice.FontFamily = Fonts.MarkDataFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            Str = "";
            // Row 12 shows the first eight NameTotal values in the same format, so NameTotal also
            // needs at least eight entries.
            for (Int16 I = 0; I < 8; I++)
            {
                Str += NameTotal[I].ToString();
                if (I < 7)
                {
                    Str += ",";
                }
            }
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = CellFontSize;
            bOffice.FontFamily = Fonts.MarkDataFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            // Row 13 uses three table entries per radical, and a value of 9 means "no entry". A
            // separator and a space are added after an entry only when the next entry is not 9.
            // With Francia 1 the entries are 0, 1, 9, which gives WeekdayNames[0], a separator,
            // then WeekdayNames[1], and nothing for the third entry.
            Str = "";
            for (Int16 I = 0; I < 3; I++)
            {
                if (LeoFavMetal1[(Francia_Radical - 1) * 3 + I] != 9)
                {
                    Str += WeekdayNames[LeoFavMetal1[(Francia_Radical - 1) * 3 + I]];
                }

                if (I < 2)
                {
                    if (LeoFavMetal1[(Francia_Radical - 1) * 3 + I + 1] != 9)
                    {
                        Str = Str + SeparatorText + " ";
                    }
                }
            }
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = SmallFontSize2;
            bOffice.FontFamily = Fonts.MarkPlanetFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            // Row 14 uses the same three-entry scheme with 9 as the empty marker, but names come
            // from OtherMetalNames. With Francia 1 the entries 0, 3, 7 give three names separated
            // twice.
            Str = "";
            for (Int16 I = 0; I < 3; I++)
            {
                if (LeoNonFMetal1[(Francia_Radical - 1) * 3 + I] != 9)
                {
                    Str += OtherMetalNames[LeoNonFMetal1[(Francia_Radical - 1) * 3 + I]];
                }

                if (I < 2)
                {
                    if (LeoNonFMetal1[(Francia_Radical - 1) * 3 + I + 1] != 9)
                    {
                        Str = Str + SeparatorText + " ";
                    }
                }
            }
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = SmallFontSize2;
            bOffice.FontFamily = Fonts.MarkPlanetFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            // Row 15 takes a ready-made string from LeoFavPlace1 as is, one per radical.
            Str = LeoFavPlace1[Francia_Radical - 1];
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = CellFontSize;
            bOffice.FontFamily = Fonts.MarkDataFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            // Row 16 shows one stone name per radical, at index radical - 1.
            Str = FavStoneNames[Francia_Radical - 1];
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = SmallFontSize2;
            bOffice.FontFamily = Fonts.MarkPlanetFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            // Row 17 uses three entries per radical, and 99 marks an empty slot. The separator
            // here has no trailing space. With Francia 2 the entries 2, 99, 99 give
            // SpareNameListK[2] alone with no separator.
            Str = "";
            for (Int16 I = 0; I < 3; I++)
            {
                if (LeoFavClr1[(Francia_Radical - 1) * 3 + I] != 99)
                {
                    Str += SpareNameListK[LeoFavClr1[(Francia_Radical - 1) * 3 + I]];
                }

                if (I < 2)
                {
                    if (LeoFavClr1[(Francia_Radical - 1) * 3 + I + 1] != 99)
                    {
                        Str = Str + SeparatorText;
                    }
                }
            }
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = SmallFontSize2;
            bOffice.FontFamily = Fonts.MarkPlanetFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            // Rows 18 to 21 are direct lookups at radical - 1 in GodNames, SpareNameListM,
            // FavColorNames and ColorNames, each in the smaller planet font.
            Str = GodNames[Francia_Radical - 1];
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = SmallFontSize2;
            bOffice.FontFamily = Fonts.MarkPlanetFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            Str = SpareNameListM[Francia_Radical - 1];
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = SmallFontSize2;
            bOffice.FontFamily = Fonts.MarkPlanetFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            Str = FavColorNames[Francia_Radical - 1];
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = SmallFontSize2;
            bOffice.FontFamily = Fonts.MarkPlanetFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            Str = ColorNames[Francia_Radical - 1];
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = SmallFontSize2;
            bOffice.FontFamily = Fonts.MarkPlanetFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            // Row 22 is added last, with both its label and its value. Its label is the third
            // segment of the "NumerologyOptNm" resource.
            IndMark.RowDefinitions.Add(new RowDefinition());
            bOff_RowNo++;
            bOffice = new TextBlock();
            bOffice.FontSize = LabelFontSize;
            bOffice.FontFamily = Fonts.MarkTitleFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkTitleFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkTitleFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 0);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("NumerologyOptNm"), ref LanguageResources)[2];
            IndMark.Children.Add(bOffice);
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lNumerologyYantra"), ref LanguageResources);
            // PlanetNames is indexed with the radical as it is, not radical - 1 as in the lookups
            // above. The name is then joined with the first yantra segment.
            Str = PlanetNames[Francia_Radical] + " " + HeaderTexts[0];
            bOffice = new TextBlock();
            bOffice.FontSize = SmallFontSize2;
            bOffice.FontFamily = Fonts.MarkPlanetFontFamily;
            bOffice.FontWeight = GetFontWeight(Fonts.MarkDataFontStyle);
            bOffice.FontStyle = GetFontStyle(Fonts.MarkDataFontStyle);
            bOffice.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(bOffice, bOff_RowNo);
            Grid.SetColumn(bOffice, 1);
            bOffice.HorizontalAlignment = HorizontalAlignment.Left;
            bOffice.VerticalAlignment = VerticalAlignment.Center;
            bOffice.Margin = new Thickness(TextIndent, 0, 0, 0);
            bOffice.Text = Str;
            IndMark.Children.Add(bOffice);
            // The Border is always created so the nesting stays the same. Thickness, brush and
            // corner radius are set only when ShowBorder is on.
            Border IndMarkBord = new Border();
            if (ShowBorder) {
                IndMarkBord.BorderThickness = new Thickness(1,1,1,1);
                IndMarkBord.BorderBrush =
                    new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                IndMarkBord.CornerRadius = new CornerRadius(BorderRadius);
            }

            // At this point bOff_RowNo is 22, so the vertical rules get a row count of 23 and the
            // row rules start after a span of 1 and run to row 22.
            int NumeroRowSpan;
            NumeroRowSpan = 1;
            AddVerticalRules(ref IndMark, 0, bOff_RowNo + 1, NumeroRowSpan);
            AddRangeRowRules(ref IndMark, 0, NumeroRowSpan + 1, bOff_RowNo);
            // Nesting is table, then Border, then Viewbox, then outer grid. The Viewbox's Fill
            // stretch therefore scales the border along with the table.
            IndMarkBord.Child = IndMark;
            TitleViewBox.Child = IndMarkBord;
            IndMarkOut.Children.Add(TitleViewBox);
            // This is the only place the card is added to Page, so the MixMode early return leaves
            // Page unchanged.
            Page.Children.Add(IndMarkOut);
        }
    }
}
