/*
 * Builds printable page sections for a remedies stone table and for a block of Sade Sati text. The
 * two table methods scale the page, derive font sizes and then fill a Grid. Its header row and
 * nine data rows come from localized resource strings and from byte index tables produced by
 * DallaRa.Remedies, where 99 marks an empty slot. The compact variant drops the fourth column. The
 * Sade Sati methods either pass a title to AddStretchedTitle or flow a localized paragraph into a
 * fixed-height TextBlock, first trying line spacings until the text fits and then laying it out
 * again with the chosen spacing. All methods write shared instance fields such as the font sizes,
 * StoneNames, Latitudes, LineSpacing, OverflowState and PredictionBlock, so these keep their new
 * values after each call.
 */
using System;
using System.Text;
using System.Windows.Media;
using System.Windows;
using System.Printing;
using System.Windows.Annotations;
using System.Windows.Controls;
using System.Resources;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        //Remedies
        private void RenderStoneGrid(double Left, double Right, double Top, double Bottom, double pageWidth, double pageHeight)
        {
            // Only the left margin is converted with ScaleHorizontal below; the right and bottom
            // margins go into the outer Thickness as they are.
            double LeftMargin = Left;
            double RightMargin = Right;
            double BottomMargin = Bottom;
            BaseOffset = 0;
            // ComputeScale must run before anything reads ScaleX, ScaleY, WidthScale or HeightScale,
            // because all column widths and font sizes below are derived from them.
            ComputeScale(pageWidth, pageHeight);

            // pgLeft and pgTop are the scaled left and top offsets, used only for the outer grid's
            // margin.
            double pgLeft = ScaleHorizontal(LeftMargin);
            double pgTop = ScaleVertical(Top);

            // The font scale follows ScaleX but is capped at ScaleY, so fonts stop growing on
            // large pages while column widths keep scaling.
            double fontSzFctr = ScaleX;

            if (ScaleX > ScaleY)
            { fontSzFctr = ScaleY; }

            // Each size adds Padding to its base, multiplies by the capped factor and truncates to
            // an int. For example, a base plus Padding of 12 gives 9 at a factor of 0.75, and 15
            // at 1.3 (15.6 truncated).
            SmallFontSize2 = (int)((BaseSize + Padding) * fontSzFctr);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fontSzFctr);
            LabelFontSize = (int)((LabelBaseSize + Padding) * fontSzFctr);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fontSzFctr);
            CellFontSize = (int)((ValueBaseSize + Padding) * fontSzFctr);

            // Each Call…Calc method receives FavGdNames1 by ref, and the loops below read whatever
            // it holds after the latest call.
            DallaRa.Remedies objRem = new DallaRa.Remedies();

            // Starts as null and is filled through the ref calls. The loops read it as
            // FavGdNames1[row 0..8][slot], treating a value of 99 as an unused slot.
            byte[][] FavGdNames1 = null;
            objRem.CallHowToWearStone1Calc(ref FavGdNames1);

            string strval1 = "";

            Grid gdFavPoints = new Grid();

            // The inner table and the outer grid get the same size: the page dimensions times
            // WidthScale and HeightScale.
            gdFavPoints.Width = pageWidth * WidthScale;
            gdFavPoints.Height = pageHeight * HeightScale;

            ColumnDefinition colFavPoints = new ColumnDefinition();
            // Column widths 65, 220, 170 and 185 are each multiplied by ScaleX, so at ScaleX 1.0
            // the four columns total 640 units whatever the grid's own Width is.
            colFavPoints.Width = new GridLength(65 * ScaleX);
            gdFavPoints.ColumnDefinitions.Add(colFavPoints);

            colFavPoints = new ColumnDefinition();
            colFavPoints.Width = new GridLength(220 * ScaleX);
            gdFavPoints.ColumnDefinitions.Add(colFavPoints);

            colFavPoints = new ColumnDefinition();
            colFavPoints.Width = new GridLength(170 * ScaleX);
            gdFavPoints.ColumnDefinitions.Add(colFavPoints);

            colFavPoints = new ColumnDefinition();
            colFavPoints.Width = new GridLength(185 * ScaleX);
            gdFavPoints.ColumnDefinitions.Add(colFavPoints);

            TextBlock LabelTxt;
            // Starts at -1 so the first increment puts the header in row 0.
            int iRowCntr = -1;

            Grid grdMainFav = new Grid();
            grdMainFav.RowDefinitions.Add(new RowDefinition());
            grdMainFav.ColumnDefinitions.Add(new ColumnDefinition());

            // With Stretch.Fill the Viewbox scales the finished table to the space it gets,
            // without keeping the aspect ratio, so the table fills its cell even when the column
            // widths add up to a different width.
            Viewbox ImgBlkFav = new Viewbox();

            grdMainFav.Margin = new System.Windows.Thickness(pgLeft, pgTop, RightMargin, BottomMargin);
            grdMainFav.Width = pageWidth * WidthScale;
            grdMainFav.Height = pageHeight * HeightScale;
            grdMainFav.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(ImgBlkFav, 0);
            Grid.SetColumn(ImgBlkFav, 0);

            ImgBlkFav.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            ImgBlkFav.Stretch = System.Windows.Media.Stretch.Fill;

            // StoneNames is indexed by row (0 to 8) for column 0 and by the stone indices from
            // FavGdNames1 for column 2. It therefore needs at least nine entries, plus an entry
            // for every index other than 99 that the table holds.
            StoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavStoneNm"), ref LanguageResources);

            // Only the header row is added here. The nine data rows are added in the first loop,
            // and the later column loops reuse rows 1 to 9 without adding definitions.
            gdFavPoints.RowDefinitions.Add(new RowDefinition());
            iRowCntr++;

            // Latitudes holds the expanded header segments. Columns 0 and 1 take entries 0 and 1
            // of this resource, while columns 2 and 3 each reload Latitudes and take entry 1 of
            // their own resource.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRemMantra"), ref LanguageResources);

            // Header cells share one style: HeaderFontSize, font set 08, ThemeColor03 and a left
            // pad of BorderPadLeft, vertically centred in their row.
            LabelTxt = new TextBlock();
            LabelTxt.FontSize = HeaderFontSize;
            LabelTxt.FontFamily = Fonts.TextFamily08;
            LabelTxt.FontWeight = GetStyleWeight(Fonts.TextStyle08);
            LabelTxt.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(LabelTxt, iRowCntr);
            Grid.SetColumn(LabelTxt, 0);
            LabelTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            LabelTxt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            LabelTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            LabelTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            LabelTxt.Text = Latitudes[0];

            gdFavPoints.Children.Add(LabelTxt);

            LabelTxt = new TextBlock();
            LabelTxt.FontSize = HeaderFontSize;
            LabelTxt.FontFamily = Fonts.TextFamily08;
            LabelTxt.FontWeight = GetStyleWeight(Fonts.TextStyle08);
            LabelTxt.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(LabelTxt, iRowCntr);
            Grid.SetColumn(LabelTxt, 1);
            LabelTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            LabelTxt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            LabelTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            LabelTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            LabelTxt.Text = Latitudes[1];

            gdFavPoints.Children.Add(LabelTxt);

            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRemContradictory"), ref LanguageResources);

            LabelTxt = new TextBlock();
            LabelTxt.FontSize = HeaderFontSize;
            LabelTxt.FontFamily = Fonts.TextFamily08;
            LabelTxt.FontWeight = GetStyleWeight(Fonts.TextStyle08);
            LabelTxt.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(LabelTxt, iRowCntr);
            Grid.SetColumn(LabelTxt, 2);
            LabelTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            LabelTxt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            LabelTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            LabelTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            LabelTxt.Text = Latitudes[1];

            gdFavPoints.Children.Add(LabelTxt);

            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRemItems"), ref LanguageResources);

            LabelTxt = new TextBlock();
            LabelTxt.FontSize = HeaderFontSize;
            LabelTxt.FontFamily = Fonts.TextFamily08;
            LabelTxt.FontWeight = GetStyleWeight(Fonts.TextStyle08);
            LabelTxt.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(LabelTxt, iRowCntr);
            Grid.SetColumn(LabelTxt, 3);
            LabelTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            LabelTxt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            LabelTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            LabelTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            LabelTxt.Text = Latitudes[1];

            gdFavPoints.Children.Add(LabelTxt);

            // Adds the nine data rows and fills the first two columns: row j + 1 holds
            // StoneNames[j] and PlanetMantraShortNames[j]. Both arrays need at least nine entries,
            // or the indexing throws IndexOutOfRangeException.
            for (byte j = 0; j < 9; j++)
            {
                gdFavPoints.RowDefinitions.Add(new RowDefinition());
                iRowCntr++;

                LabelTxt = new TextBlock();
                // Data cells in column 0 use LabelFontSize with font set 03 and ThemeColor05; the
                // other data columns use SmallFontSize2, font set 05 and ThemeColor10.
                LabelTxt.FontSize = LabelFontSize;
                LabelTxt.FontFamily = Fonts.TextFamily03;
                LabelTxt.FontWeight = GetStyleWeight(Fonts.TextStyle03);
                LabelTxt.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(LabelTxt, iRowCntr);
                Grid.SetColumn(LabelTxt, 0);
                LabelTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                LabelTxt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                LabelTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                LabelTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                LabelTxt.Text = StoneNames[j];

                gdFavPoints.Children.Add(LabelTxt);

                LabelTxt = new TextBlock();
                LabelTxt.FontSize = SmallFontSize2;
                LabelTxt.FontFamily = Fonts.TextFamily05;
                LabelTxt.FontWeight = GetStyleWeight(Fonts.TextStyle05);
                LabelTxt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(LabelTxt, iRowCntr);
                Grid.SetColumn(LabelTxt, 1);
                LabelTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                LabelTxt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                LabelTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                LabelTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                LabelTxt.Text = PlanetMantraShortNames[j];

                gdFavPoints.Children.Add(LabelTxt);
            }

            // Reset to 0 so the first increment in the next loop gives row 1, the first data row.
            // After nine passes it ends at 9.
            iRowCntr = 0;

            // From here FavGdNames1 holds the table for column 2, read as up to three stone
            // indices per row.
            objRem.CallHowToWearStone3Calc(ref FavGdNames1);

            strval1 = "";

            for (byte j = 0; j < 9; j++)
            {
                iRowCntr++;
                strval1 = string.Empty;

                // Joins the names of the slots that are not 99. A separator and a space follow a
                // name only when the next slot is also filled, and the k < 2 test keeps k + 1
                // inside the three slots. For example, [4, 7, 99] gives StoneNames[4] +
                // separatorText + " " + StoneNames[7], while [4, 99, 7] gives the two names with
                // no separator between them.
                for (byte k = 0; k < 3; k++)
                {
                    if (FavGdNames1[j][k] != 99)
                    {
                        strval1 = strval1 + StoneNames[FavGdNames1[j][k]];

                        if (k < 2)
                        {
                            if (FavGdNames1[j][k + 1] != 99)
                            {
                                strval1 = strval1 + separatorText + " ";
                            }
                        }
                    }
                }

                // A row whose three slots are all 99 would leave an empty cell, so it shows
                // Separator three times instead.
                if (strval1 == "")
                {
                    strval1 = strval1 + Separator + Separator + Separator;
                }

                LabelTxt = new TextBlock();
                LabelTxt.FontSize = SmallFontSize2;
                LabelTxt.FontFamily = Fonts.TextFamily05;
                LabelTxt.FontWeight = GetStyleWeight(Fonts.TextStyle05);
                LabelTxt.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(LabelTxt, iRowCntr);
                Grid.SetColumn(LabelTxt, 2);
                LabelTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                LabelTxt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                LabelTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                LabelTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                LabelTxt.Text = strval1;

                gdFavPoints.Children.Add(LabelTxt);
            }

            iRowCntr = 0;
            // Now FavGdNames1 is read as four indices per row, each looked up in aksc for column
            // 3.
            objRem.CallHowToWearStone4Calc(ref FavGdNames1);

            strval1 = "";

            for (byte j = 0; j < 9; j++)
            {
                iRowCntr++;
                strval1 = string.Empty;

                // Here the separator test sits outside the 99 test, so a separator is added
                // whenever the next slot is filled, even after an empty slot. For example, [99, 2,
                // 99, 5] gives separatorText + aksc[2] + separatorText + aksc[5]. No space follows
                // the separator, and a row of all 99 leaves the cell empty.
                for (byte k = 0; k < 4; k++)
                {
                    if (FavGdNames1[j][k] != 99)
                    {
                        strval1 = strval1 + aksc[FavGdNames1[j][k]];
                    }

                    if (k < 3)
                    {
                        if (FavGdNames1[j][k + 1] != 99)
                        {
                            strval1 = strval1 + separatorText;
                        }
                    }
                }

                LabelTxt = new TextBlock();
                LabelTxt.FontSize = SmallFontSize2;
                LabelTxt.FontFamily = Fonts.TextFamily05;
                LabelTxt.FontWeight = GetStyleWeight(Fonts.TextStyle05);
                LabelTxt.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(LabelTxt, iRowCntr);
                Grid.SetColumn(LabelTxt, 3);
                LabelTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                LabelTxt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                LabelTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                LabelTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                LabelTxt.Text = strval1;

                gdFavPoints.Children.Add(LabelTxt);
            }

            // With borders on, the table is wrapped in a rounded Border and rule lines are added.
            // With borders off, the bare table goes straight into the Viewbox and no rules are
            // drawn.
            if (BordersEnabled == true)
            {
                Border brdRem = new Border();
                brdRem.BorderThickness = new Thickness(1, 1, 1, 1);
                brdRem.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brdRem.CornerRadius = new CornerRadius(BorderRadius);
                // RemInc + 1 is 4, the column count, and iRowCntr + 1 is 10 (the header plus nine
                // data rows), because iRowCntr ended at 9 in the last loop.
                int RemInc = 3;
                AddVerticalRules(ref gdFavPoints, 0, iRowCntr + 1, RemInc);
                // Rem holds a single element, zero. AddRangeRowRules then receives 1 and iRowCntr
                // (9) as its row bounds.
                int[] Rem = new int[1];
                AddRowRules(ref gdFavPoints, Rem, RemInc + 1, 1);
                AddRangeRowRules(ref gdFavPoints, 1, RemInc + 1, iRowCntr);
                brdRem.Child = gdFavPoints;
                ImgBlkFav.Child = brdRem;
            }
            else
            {
                ImgBlkFav.Child = gdFavPoints;
            }
            // The outer grid holds the Viewbox in its single cell and is appended to Page, so each
            // call adds another table to the page.
            grdMainFav.Children.Add(ImgBlkFav);
            Page.Children.Add(grdMainFav);
        }

        /// <summary>
        /// Three-column form of RenderStoneGrid. It uses the same scaling, header styling and
        /// data-row steps, but with column widths 70, 210 and 180 and no items column, so column 2
        /// is the last one filled.
        /// </summary>
        private void RenderStoneGridCompact(double Left, double Right, double Top, double Bottom, double pageWidth, double pageHeight)
        {
            double LeftMargin = Left;
            double RightMargin = Right;
            double BottomMargin = Bottom;
            BaseOffset = 0;
            ComputeScale(pageWidth, pageHeight);

            double pgLeft = ScaleHorizontal(LeftMargin);
            double pgTop = ScaleVertical(Top);

            double fontSzFctr = ScaleX;

            if (ScaleX > ScaleY)
            { fontSzFctr = ScaleY; }

            // Only three font sizes are recomputed here; TitleFontSize2 and CellFontSize keep
            // whatever values they already had.
            SmallFontSize2 = (int)((BaseSize + Padding) * fontSzFctr);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fontSzFctr);
            LabelFontSize = (int)((LabelBaseSize + Padding) * fontSzFctr);

            DallaRa.Remedies objRem = new DallaRa.Remedies();

            byte[][] FavGdNames1 = null;
            objRem.CallHowToWearStone1Calc(ref FavGdNames1);

            string strval1 = "";

            Grid gdFavPoints = new Grid();

            gdFavPoints.Width = pageWidth * WidthScale;
            gdFavPoints.Height = pageHeight * HeightScale;

            ColumnDefinition colFavPoints = new ColumnDefinition();
            // At ScaleX 1.0 the three columns total 460 units.
            colFavPoints.Width = new GridLength(70 * ScaleX);
            gdFavPoints.ColumnDefinitions.Add(colFavPoints);

            colFavPoints = new ColumnDefinition();
            colFavPoints.Width = new GridLength(210 * ScaleX);
            gdFavPoints.ColumnDefinitions.Add(colFavPoints);

            colFavPoints = new ColumnDefinition();
            colFavPoints.Width = new GridLength(180 * ScaleX);
            gdFavPoints.ColumnDefinitions.Add(colFavPoints);

            TextBlock LabelTxt;
            int iRowCntr = -1;

            Grid grdMainFav = new Grid();
            grdMainFav.RowDefinitions.Add(new RowDefinition());
            grdMainFav.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox ImgBlkFav = new Viewbox();

            grdMainFav.Margin = new System.Windows.Thickness(pgLeft, pgTop, RightMargin, BottomMargin);
            grdMainFav.Width = pageWidth * WidthScale;
            grdMainFav.Height = pageHeight * HeightScale;
            grdMainFav.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(ImgBlkFav, 0);
            Grid.SetColumn(ImgBlkFav, 0);

            ImgBlkFav.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            ImgBlkFav.Stretch = System.Windows.Media.Stretch.Fill;

            StoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavStoneNm"), ref LanguageResources);

            // The header row has three cells: entries 0 and 1 of tRemMantra, then entry 1 of
            // tRemContradictory.
            gdFavPoints.RowDefinitions.Add(new RowDefinition());
            iRowCntr++;

            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRemMantra"), ref LanguageResources);

            LabelTxt = new TextBlock();
            LabelTxt.FontSize = HeaderFontSize;
            LabelTxt.FontFamily = Fonts.TextFamily08;
            LabelTxt.FontWeight = GetStyleWeight(Fonts.TextStyle08);
            LabelTxt.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(LabelTxt, iRowCntr);
            Grid.SetColumn(LabelTxt, 0);
            LabelTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            LabelTxt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            LabelTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            LabelTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            LabelTxt.Text = Latitudes[0];

            gdFavPoints.Children.Add(LabelTxt);

            LabelTxt = new TextBlock();
            LabelTxt.FontSize = HeaderFontSize;
            LabelTxt.FontFamily = Fonts.TextFamily08;
            LabelTxt.FontWeight = GetStyleWeight(Fonts.TextStyle08);
            LabelTxt.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(LabelTxt, iRowCntr);
            Grid.SetColumn(LabelTxt, 1);
            LabelTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            LabelTxt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            LabelTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            LabelTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            LabelTxt.Text = Latitudes[1];

            gdFavPoints.Children.Add(LabelTxt);

            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRemContradictory"), ref LanguageResources);

            LabelTxt = new TextBlock();
            LabelTxt.FontSize = HeaderFontSize;
            LabelTxt.FontFamily = Fonts.TextFamily08;
            LabelTxt.FontWeight = GetStyleWeight(Fonts.TextStyle08);
            LabelTxt.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(LabelTxt, iRowCntr);
            Grid.SetColumn(LabelTxt, 2);
            LabelTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            LabelTxt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            LabelTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            LabelTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            LabelTxt.Text = Latitudes[1];

            gdFavPoints.Children.Add(LabelTxt);

            // Adds the nine data rows with the stone name and mantra short name for each; both
            // arrays need at least nine entries.
            for (byte j = 0; j < 9; j++)
            {
                gdFavPoints.RowDefinitions.Add(new RowDefinition());
                iRowCntr++;

                LabelTxt = new TextBlock();
                LabelTxt.FontSize = LabelFontSize;
                LabelTxt.FontFamily = Fonts.TextFamily03;
                LabelTxt.FontWeight = GetStyleWeight(Fonts.TextStyle03);
                LabelTxt.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(LabelTxt, iRowCntr);
                Grid.SetColumn(LabelTxt, 0);
                LabelTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                LabelTxt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                LabelTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                LabelTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                LabelTxt.Text = StoneNames[j];

                gdFavPoints.Children.Add(LabelTxt);

                LabelTxt = new TextBlock();
                LabelTxt.FontSize = SmallFontSize2;
                LabelTxt.FontFamily = Fonts.TextFamily05;
                LabelTxt.FontWeight = GetStyleWeight(Fonts.TextStyle05);
                LabelTxt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(LabelTxt, iRowCntr);
                Grid.SetColumn(LabelTxt, 1);
                LabelTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                LabelTxt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                LabelTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                LabelTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                LabelTxt.Text = PlanetMantraShortNames[j];

                gdFavPoints.Children.Add(LabelTxt);
            }

            // Back to 0 so column 2 starts at row 1. The loop leaves iRowCntr at 9, which the rule
            // calls below use.
            iRowCntr = 0;

            objRem.CallHowToWearStone3Calc(ref FavGdNames1);

            strval1 = "";

            for (byte j = 0; j < 9; j++)
            {
                iRowCntr++;
                strval1 = string.Empty;

                // Same joining rule as the four-column table: a separator only when the next of
                // the three slots is filled, and three Separator marks for an all-99 row.
                for (byte k = 0; k < 3; k++)
                {
                    if (FavGdNames1[j][k] != 99)
                    {
                        strval1 = strval1 + StoneNames[FavGdNames1[j][k]];

                        if (k < 2)
                        {
                            if (FavGdNames1[j][k + 1] != 99)
                            {
                                strval1 = strval1 + separatorText + " ";
                            }
                        }
                    }
                }

                if (strval1 == "")
                {
                    strval1 = strval1 + Separator + Separator + Separator;
                }

                LabelTxt = new TextBlock();
                LabelTxt.FontSize = SmallFontSize2;
                LabelTxt.FontFamily = Fonts.TextFamily05;
                LabelTxt.FontWeight = GetStyleWeight(Fonts.TextStyle05);
                LabelTxt.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(LabelTxt, iRowCntr);
                Grid.SetColumn(LabelTxt, 2);
                LabelTxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                LabelTxt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                LabelTxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                LabelTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                LabelTxt.Text = strval1;

                gdFavPoints.Children.Add(LabelTxt);
            }

            // The Border is always created and always wraps the grid. The BordersEnabled flag only controls
            // whether it gets a visible outline and corner radius.
            Border brdRem = new Border();
            if (BordersEnabled == true)
            {
                brdRem.BorderThickness = new Thickness(1, 1, 1, 1);
                brdRem.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brdRem.CornerRadius = new CornerRadius(BorderRadius);
            }
            // Rules are drawn here whether or not BordersEnabled is set, unlike in the four-column table.
            int RemInc = 2;
            // RemInc + 1 is 3, the column count here, and iRowCntr + 1 is 10 rows.
            AddVerticalRules(ref gdFavPoints, 0, iRowCntr + 1, RemInc);
            int[] Rem = new int[1];
            AddRowRules(ref gdFavPoints, Rem, RemInc + 1, 1);
            AddRangeRowRules(ref gdFavPoints, 1, RemInc + 1, iRowCntr);
            brdRem.Child = gdFavPoints;
            ImgBlkFav.Child = brdRem;
            grdMainFav.Children.Add(ImgBlkFav);
            Page.Children.Add(grdMainFav);
        }

        /// <summary>
        /// Passes entry 4 of the expanded SadeSatiOptNm resource, with the page geometry, to
        /// AddStretchedTitle. The expanded array must have at least five entries.
        /// </summary>
        private void RenderSadeSatiOption(double Left, double Right, double Top, double Bottom, double pageWidth, double pageHeight)
        {
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("SadeSatiOptNm"), ref LanguageResources)[4], Left, Right, Top, Bottom, pageWidth, pageHeight);
        }

        //Sade Sati
        private void RenderSadeSatiConsiderations(double Left, double Right, double Top, double Bottom, double pageWidth, double pageHeight)
        {
            // SetupColumnLayout runs first with the page geometry; ContentPanel, whose width sizes
            // the text blocks, is read only after this call.
            SetupColumnLayout(Left, Right, Top, Bottom, pageWidth, pageHeight);

            // Only entry 0 of the expanded resource is used; it is split into lines below.
            string strValues11 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSadesatiConsider"), ref LanguageResources)[0];

            // PredictionFont's Source is passed to every AppendLines call, so it is set before
            // either pass. ResetMeasure runs before each measuring attempt.
            PredictionFont = Fonts.TextFamily02;
            ResetMeasure();

            // Splitting with StringSplitOptions.None keeps blank lines, so "A\r\n\r\nB" becomes
            // ["A", "", "B"].
            string[] stringSeparators1 = new string[] { "\r\n" };
            string[] strValues1 = strValues11.Split(stringSeparators1, StringSplitOptions.None);

            string strTempvalue = "";

            // This TextBlock is used only while fitting; after the loop a new one is built and
            // added to the page.
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            PredictionBlock.FontWeight = GetStyleWeight(Fonts.TextStyle02);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle02);

            int i = 0;
            double yValue = 0;
            // Set once a whole pass fits with room to spare. From then on, an overflow steps the
            // spacing back and ends the loop instead of shrinking further.
            bool FontSizeReducedToMin = false;

            // Fitting loop: each pass lays out every line at the current LineSpacing. An overflow
            // shrinks the spacing by one and restarts. A full fit with yValue more than 30 units
            // above BlockHeight2 grows it by one and runs again. The first overflow after a grow
            // steps back by one and stops. Example: at 22 and 21 the text overflows, at 20 it fits
            // with space left, so 21 is tried, overflows, and LineSpacing ends at 20.
            while (true)
            {
                int loopval = 0;
                while (loopval < strValues1.Length)
                {
                    String strValues111 = strValues1[loopval];
                    // While OverflowState is 0, blank lines are skipped entirely. Once it is
                    // non-zero they are counted in EmptyLineCount and laid out with empty text.
                    if (OverflowState == 0 && strValues1[loopval] == "")
                    { }
                    else
                    {
                        if (strValues111.Length == 0)
                        {
                            EmptyLineCount++;
                        }

                        if (strValues111.Length > 0)
                        {
                            // AppendFittedLine gets the page width times ScaleX, BlockHeight2 and
                            // LineSpacing2, which this loop never changes. It hands back the text
                            // to place in strTempvalue, may change OverflowState, and returns
                            // yValue, which the outer test compares with BlockHeight2 - 30.
                            yValue = AppendFittedLine(pageWidth * ScaleX, BlockHeight2, strValues111 + "\r\n", LineSpacing2, out strTempvalue, ref OverflowState, strValues1.Length);
                        }
                        else
                        {
                            strTempvalue = "";
                        }

                        // The return value is the number of characters of the line that AppendLines
                        // placed, and the rest is cut off below. Any text left over means the line
                        // did not fit.
                        i = TextLayout.AppendLines(strTempvalue, strValues111, PredictionFont.Source, BodyFontSize, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                        strValues111 = strValues111.Substring(i);

                        if (strValues111.Length > 0)
                        {
                            // Overflow after a grow: LineSpacing steps back to the last spacing
                            // that fit, and OverflowState 100 makes both loops stop.
                            if (FontSizeReducedToMin)
                            {
                                LineSpacing--;
                                OverflowState = 100;
                                break;
                            }
                            else
                            {
                                // At a spacing of 1 or below there is no smaller step left, so the
                                // loop stops with OverflowState 100 and the text as placed.
                                if (LineSpacing <= 1)
                                {
                                    OverflowState = 100;
                                    break;
                                }
                                LineSpacing--;
                                loopval = 0;
                                ResetMeasure();
                                continue;
                            }
                        }
                    }
                    loopval++;
                }
                // yValue comes from the last non-empty line laid out. A value more than 30 units
                // above BlockHeight2 counts as spare room, as long as no overflow ended the pass.
                if (yValue < (BlockHeight2 - 30) && OverflowState != 100)
                {
                    FontSizeReducedToMin = true;
                    LineSpacing++;
                    ResetMeasure();
                }
                else
                {
                    break;
                }
            }
            // Clears the measurement state so the rendering pass starts from the top with the
            // LineSpacing the loop chose.
            ResetMeasure();

            // Rendering pass: the same per-line steps as the fitting loop, with no overflow
            // handling, because LineSpacing is already settled. OverflowState keeps the value the
            // fitting loop left, which decides whether blank lines are skipped here.
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            PredictionBlock.FontWeight = GetStyleWeight(Fonts.TextStyle02);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle02);
            int outJTxt;
            for (int j = 0; j < strValues1.Length; j++)
            {
                String strValuesJ = strValues1[j];
                if (OverflowState == 0 && strValues1[j] == "")
                { }
                else
                {
                    if (strValuesJ.Length == 0)
                    {
                        EmptyLineCount++;
                    }

                    if (strValuesJ.Length > 0)
                    {
                        yValue = AppendFittedLine(pageWidth * ScaleX, BlockHeight2, strValuesJ + "\r\n", LineSpacing2, out strTempvalue, ref OverflowState, strValues1.Length);
                    }
                    else
                    {
                        strTempvalue = "";
                    }

                    // Uses the settled LineSpacing times FontScale, so the final block is laid out
                    // with the spacing the fitting loop chose.
                    outJTxt = TextLayout.AppendLines(strTempvalue, strValuesJ, PredictionFont.Source, BodyFontSize, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                    strValuesJ = strValuesJ.Substring(outJTxt);
                }
            }
            // The text block goes into a fresh StackPanel inside ContentPanel, which is then added
            // to Page.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
            // Sets LineSpacing back to 22, so the spacing chosen here is not left in the shared
            // field for the next section.
            LineSpacing = 22;
        }
    }
}
