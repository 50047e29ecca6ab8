/*
 * Builds two printable report sections for the LeoPrinting page, each a WPF Grid filled with text
 * from DallaRa.Remedies data and then placed on Page. Both methods take the same path: reset
 * BaseOffset, call ComputeScale, derive font sizes from the smaller of ScaleX and ScaleY, lay out
 * fixed-width columns, add a title spanning the first two rows, add one row per data line, draw
 * rules, and finally nest the grid in a Border, a Viewbox and a positioned outer Grid. They share
 * instance state with the rest of the class: the scale factors, the font size fields, Latitudes,
 * separatorText and the name arrays that turn byte codes into text. Each call adds a new element
 * to Page.Children.
 */
using System;
using System.Text;
using System.Data;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Media;                    // FontFamily
using System.Windows.Controls;
using System.Windows.Controls.Primitives;      // Popup
using System.Windows.Documents;                // LineBreak
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.Windows.Xps.Packaging;
using System.Windows.Documents.Serialization;
using System.IO.Packaging;
using System.Windows.Xps.Serialization;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the yoga karaka section as a title plus four data rows in five columns. Each
        /// data row pairs a label from Latitudes with names joined from YogaHasNums or YogaPlNums.
        /// The width and height arguments are multiplied by WidthScale and HeightScale to size the
        /// grids.
        /// </summary>
        private void BuildYogaKarakasGrid(double left, double right, double top, double bottom, double width, double height)
        {
            // BaseOffset is shared instance state. It is set to 0 before ComputeScale and the page
            // conversions below run, so this section starts from a zero offset whatever an earlier
            // section left there.
            BaseOffset = 0;
            ComputeScale(width, height);

            double pageLeft = ToPageLeft(left);
            double pageTop = ToPageTop(top);

            // The font scale is the smaller of ScaleX and ScaleY, so text never grows faster than
            // either factor. For example, ScaleX 1.2 and ScaleY 0.9 give 0.9. A base of 12 then
            // becomes (int)(12 * 0.9) = 10, because the cast truncates 10.8.
            double fnt0 = ScaleX;
            if (ScaleX > ScaleY)
            {
                fnt0 = ScaleY;
            }
            // These five font size fields are instance fields read by every TextBlock below, so
            // they must be set after ComputeScale has updated ScaleX and ScaleY. Padding is added
            // before scaling, so it shrinks and grows with the page too.
            SmallFontSize2 = (int)((BaseSize + Padding) * fnt0);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fnt0);
            LabelFontSize = (int)((LabelBaseSize + Padding) * fnt0);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fnt0);
            CellFontSize = (int)((ValueBaseSize + Padding) * fnt0);

            Grid grd = new Grid();
            // The grid and the outer border grid get the same scaled size. The Viewbox between
            // them uses Stretch.Fill, so any difference between the content and this size is taken
            // up by stretching.
            grd.Width = width * WidthScale;
            grd.Height = height * HeightScale;

            // Five columns totalling 400 units before ScaleX (120 + 40 + 100 + 40 + 100). Column 0
            // holds the row label, 1 the " : " mark, 2 a right-aligned sub-label, 3 the " - " mark
            // and 4 the joined names. The trailing index comments are the column numbers that the
            // Grid.SetColumn calls below rely on.
            ColumnDefinition grdcol = new ColumnDefinition();
            // Keep the idx of ColumnDefinitions.Add statements
            grdcol.Width = new GridLength(120 * ScaleX);  // 0
            grd.ColumnDefinitions.Add(grdcol);
            grdcol = new ColumnDefinition();
            grdcol.Width = new GridLength(40 * ScaleX);   // 1
            grd.ColumnDefinitions.Add(grdcol);
            grdcol = new ColumnDefinition();
            grdcol.Width = new GridLength(100 * ScaleX);  // 2
            grd.ColumnDefinitions.Add(grdcol);
            grdcol = new ColumnDefinition();
            grdcol.Width = new GridLength(40 * ScaleX);   // 3
            grd.ColumnDefinitions.Add(grdcol);
            grdcol = new ColumnDefinition();
            grdcol.Width = new GridLength(100 * ScaleX);  // 4
            grd.ColumnDefinitions.Add(grdcol);

            TextBlock tx;
            // grdrowidx starts at -1 and is incremented right after each RowDefinition is added,
            // so it holds the index of the newest row. After the two title rows it is 1, and after
            // the four data rows it ends at 5.
            int grdrowidx = -1;

            // Header of Report

            grd.RowDefinitions.Add(new RowDefinition());
            // Row 0 gets no element of its own. The title placed after the second row is added
            // spans it together with row 1.
            ++grdrowidx;
            StackPanel sp = new StackPanel();
            sp.Orientation = Orientation.Vertical;
            sp.HorizontalAlignment = HorizontalAlignment.Center;

            int[] widx;  // For the index of column definitions with border
            // Index variable
            int iv;

            // This outer Grid positions the whole section on Page through its Margin. It gets a
            // single cell so the Viewbox can sit at row 0, column 0.
            Grid border = new Grid();
            // First need to decide at least one row and one column
            border.RowDefinitions.Add(new RowDefinition());
            border.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox imgvb = new Viewbox();
            // Only left and top pass through ToPageLeft and ToPageTop. Right and bottom become
            // margin values exactly as passed in.
            border.Margin = new Thickness(pageLeft, pageTop, right, bottom);
            border.Width = width * WidthScale;
            border.Height = height * HeightScale;
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(imgvb, 0);
            Grid.SetColumn(imgvb, 0);
            imgvb.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill scales the bordered grid independently in width and height to fill the
            // Viewbox, so text is squeezed or widened to fit.
            imgvb.Stretch = System.Windows.Media.Stretch.Fill;

            byte[][] YogaHasNums = null;
            byte[][] YogaPlNums = null;
            DallaRa.Remedies lcGet = new DallaRa.Remedies();
            // CallYogaKarakas fills both jagged arrays through ref. The code below reads rows 0
            // and 1 of each array and the first three bytes of each row, using every byte as an
            // index into PlanetNames2. The arrays need at least that shape and values within
            // PlanetNames2, or the indexing throws; a null result throws at the first access.
            lcGet.CallYogaKarakas(ref YogaHasNums, ref YogaPlNums);

            grd.RowDefinitions.Add(new RowDefinition());
            ++grdrowidx;
            tx = new TextBlock();
            tx.FontSize = TitleFontSize2;
            tx.FontFamily = Fonts.TextFamily06;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle06);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle06);
            tx.HorizontalAlignment = HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // grdrowidx is 1 here, so the row is 0, and with a span of 2 the title covers rows 0
            // and 1. That is why both rows are added before the title is placed.
            Grid.SetRow(tx, grdrowidx - 1);
            Grid.SetRowSpan(tx, 2);
            Grid.SetColumn(tx, 0);
            Grid.SetColumnSpan(tx, 5);               // 0  to 4 = 5
            // ExpandTemplateSegments returns an array of segments from the resource text. This
            // section takes segment 0, and BuildPlanetStrengthGrid takes segment 1 of the same
            // PrnYogaKarakasHeader resource.
            tx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnYogaKarakasHeader"), ref LanguageResources)[0];
            grd.Children.Add(tx);

            grd.RowDefinitions.Add(new RowDefinition());
            ++grdrowidx;
            // Latitudes is a class field reused here to hold the segments of the tYogaKarka
            // resource. Segments 0 and 1 label the YogaHasNums and YogaPlNums blocks in column 0.
            // Segments 2 and 3 are the column 2 sub-labels for the first and second row of each
            // block, so the resource needs at least four segments.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tYogaKarka"), ref LanguageResources);
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            tx.FontSize = LabelFontSize;
            tx.FontFamily = Fonts.TextFamily03;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle03);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle03);
            // First data row, index 2. The label, " : ", the sub-label, " - " and the names from
            // YogaHasNums[0] fill all five columns.
            Grid.SetRow(tx, grdrowidx);
            Grid.SetColumn(tx, 0);
            tx.HorizontalAlignment = HorizontalAlignment.Left;
            tx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Text = Latitudes[0];
            grd.Children.Add(tx);
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            tx.FontSize = CellFontSize;
            tx.FontFamily = Fonts.TextFamily25;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle03);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle03);
            Grid.SetRow(tx, grdrowidx);
            Grid.SetColumn(tx, 1);
            tx.HorizontalAlignment = HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            // The separator marks use TextFamily25 with CellFontSize, while labels use
            // LabelFontSize and values use SmallFontSize2. The three kinds of text therefore scale
            // from different base sizes.
            tx.Text = " : ";
            grd.Children.Add(tx);
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            tx.FontSize = SmallFontSize2;
            tx.FontFamily = Fonts.TextFamily05;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle05);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle05);
            Grid.SetRow(tx, grdrowidx);
            Grid.SetColumn(tx, 2);
            tx.HorizontalAlignment = HorizontalAlignment.Right;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Text = Latitudes[2];
            grd.Children.Add(tx);
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            tx.FontSize = CellFontSize;
            tx.FontFamily = Fonts.TextFamily25;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle05);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle05);
            Grid.SetRow(tx, grdrowidx);
            Grid.SetColumn(tx, 3);
            tx.HorizontalAlignment = HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Text = " - ";
            grd.Children.Add(tx);
            // strHasNums
            int i;
            string strHasNums = "";
            // Each entry adds the name, separatorText and a space. Three entries for one row give "A" +
            // separatorText + " " repeated three times.
            for (i = 0; i < 3; ++i)
            {
                // Worked example with names A, B, C and separatorText ",": the loop builds "A, B,
                // C, " (9 characters), and the trim below keeps the first 7, "A, B, C". Each pass
                // appends at least the space, so the string is never shorter than 2 and Substring
                // gets no negative length.
                strHasNums += PlanetNames2[YogaHasNums[0][i]] + separatorText + " ";
            }
            // This drops the last two characters. They are the trailing separator only when separatorText
            // is a single character.
            strHasNums = strHasNums.Substring(0, (strHasNums.Length - 2));
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            tx.FontSize = SmallFontSize2;
            tx.FontFamily = Fonts.TextFamily05;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle05);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle05);
            Grid.SetRow(tx, grdrowidx);
            Grid.SetColumn(tx, 4);
            tx.HorizontalAlignment = HorizontalAlignment.Left;
            // BorderPadLeft insets the left-aligned text in columns 0 and 4 from the cell edge.
            // The right-aligned sub-labels in column 2 get no margin.
            tx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Text = strHasNums;
            grd.Children.Add(tx);

            grd.RowDefinitions.Add(new RowDefinition());
            // Second row of the YogaHasNums block, index 3. Columns 0 and 1 stay empty, so the
            // block reads as one label over two lines. Latitudes[3] is its sub-label and
            // YogaHasNums[1] supplies its names.
            ++grdrowidx;
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            tx.FontSize = SmallFontSize2;
            tx.FontFamily = Fonts.TextFamily05;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle05);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle05);
            Grid.SetRow(tx, grdrowidx);
            Grid.SetColumn(tx, 2);
            tx.HorizontalAlignment = HorizontalAlignment.Right;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Text = Latitudes[3];
            grd.Children.Add(tx);
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            tx.FontSize = CellFontSize;
            tx.FontFamily = Fonts.TextFamily25;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle05);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle05);
            Grid.SetRow(tx, grdrowidx);
            Grid.SetColumn(tx, 3);
            tx.HorizontalAlignment = HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Text = " - ";
            grd.Children.Add(tx);
            // strHasNums
            strHasNums = "";
            // Same join and two-character trim as the row above, now over the second row of
            // YogaHasNums. strHasNums was reset to an empty string just before; without that
            // reset, the previous row's names would stay at the front.
            for (i = 0; i < 3; ++i)
            {
                strHasNums += PlanetNames2[YogaHasNums[1][i]] + separatorText + " ";
            }
            strHasNums = strHasNums.Substring(0, (strHasNums.Length - 2));
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            tx.FontSize = SmallFontSize2;
            tx.FontFamily = Fonts.TextFamily05;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle05);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle05);
            Grid.SetRow(tx, grdrowidx);
            Grid.SetColumn(tx, 4);
            tx.HorizontalAlignment = HorizontalAlignment.Left;
            tx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Text = strHasNums;
            grd.Children.Add(tx);

            grd.RowDefinitions.Add(new RowDefinition());
            // First row of the YogaPlNums block, index 4. It is laid out like row 2, with
            // Latitudes[1] as the label and the names from YogaPlNums[0].
            ++grdrowidx;
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            tx.FontSize = LabelFontSize;
            tx.FontFamily = Fonts.TextFamily03;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle03);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle03);
            Grid.SetRow(tx, grdrowidx);
            Grid.SetColumn(tx, 0);
            tx.HorizontalAlignment = HorizontalAlignment.Left;
            tx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Text = Latitudes[1];
            grd.Children.Add(tx);
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            tx.FontSize = CellFontSize;
            tx.FontFamily = Fonts.TextFamily25;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle03);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle03);
            Grid.SetRow(tx, grdrowidx);
            Grid.SetColumn(tx, 1);
            tx.HorizontalAlignment = HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Text = " : ";
            grd.Children.Add(tx);
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            tx.FontSize = SmallFontSize2;
            tx.FontFamily = Fonts.TextFamily05;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle05);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle05);
            Grid.SetRow(tx, grdrowidx);
            Grid.SetColumn(tx, 2);
            tx.HorizontalAlignment = HorizontalAlignment.Right;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Text = Latitudes[2];
            grd.Children.Add(tx);
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            tx.FontSize = CellFontSize;
            tx.FontFamily = Fonts.TextFamily25;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle05);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle05);
            Grid.SetRow(tx, grdrowidx);
            Grid.SetColumn(tx, 3);
            tx.HorizontalAlignment = HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Text = " - ";
            grd.Children.Add(tx);
            // strPlNums
            strHasNums = "";
            // The same buffer, strHasNums, is reused for the planet codes, so the reset to an
            // empty string above is needed here as well.
            for (i = 0; i < 3; ++i)
            {
                strHasNums += PlanetNames2[YogaPlNums[0][i]] + separatorText + " ";
            }
            strHasNums = strHasNums.Substring(0, (strHasNums.Length - 2));
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            tx.FontSize = SmallFontSize2;
            tx.FontFamily = Fonts.TextFamily05;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle05);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle05);
            Grid.SetRow(tx, grdrowidx);
            Grid.SetColumn(tx, 4);
            tx.HorizontalAlignment = HorizontalAlignment.Left;
            tx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Text = strHasNums;
            grd.Children.Add(tx);

            grd.RowDefinitions.Add(new RowDefinition());
            // Last data row, index 5, pairs Latitudes[3] with YogaPlNums[1]. After it grdrowidx is
            // 5 and the grid has six rows.
            ++grdrowidx;
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            tx.FontSize = SmallFontSize2;
            tx.FontFamily = Fonts.TextFamily05;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle05);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle05);
            Grid.SetRow(tx, grdrowidx);
            Grid.SetColumn(tx, 2);
            tx.HorizontalAlignment = HorizontalAlignment.Right;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Text = Latitudes[3];
            grd.Children.Add(tx);
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            tx.FontSize = CellFontSize;
            tx.FontFamily = Fonts.TextFamily25;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle05);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle05);
            Grid.SetRow(tx, grdrowidx);
            Grid.SetColumn(tx, 3);
            tx.HorizontalAlignment = HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Text = " - ";
            grd.Children.Add(tx);
            // strPlNums
            strHasNums = "";
            for (i = 0; i < 3; ++i)
            {
                strHasNums += PlanetNames2[YogaPlNums[1][i]] + separatorText + " ";
            }
            strHasNums = strHasNums.Substring(0, (strHasNums.Length - 2));
            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            tx.FontSize = SmallFontSize2;
            tx.FontFamily = Fonts.TextFamily05;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle05);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle05);
            Grid.SetRow(tx, grdrowidx);
            Grid.SetColumn(tx, 4);
            tx.HorizontalAlignment = HorizontalAlignment.Left;
            tx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Text = strHasNums;
            grd.Children.Add(tx);

            // The Border is created even when borders are off, because the nesting below places
            // the grid inside it in both cases.
            Border brd = new Border();
            // The border lines and rounded corners appear only when BordersEnabled is set. Otherwise the
            // Border still wraps the grid but draws nothing.
            if (BordersEnabled == true)
            {
                brd.BorderThickness = new Thickness(1, 1, 1, 1);
                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brd.CornerRadius = new CornerRadius(BorderRadius);
            }

            // iv is 4, the last column index, so iv + 1 is 5, the column count passed to both
            // row-rule helpers. AddRangeRowRules also gets 2 and grdrowidx, here 5, which match
            // the first and last data row indexes.
            iv = 4;
            widx = new int[] { 1 };
            AddRowRules(ref grd, widx, iv + 1, 1);
            AddRangeRowRules(ref grd, 2, iv + 1, grdrowidx);

            int wtxk = 2;
            int[] wtxs = new int[2] { 1, 3 };
            // wtxk is 2, the number of entries in wtxs. The entries 1 and 3 match the two 40-unit
            // separator columns, and iv, 4, is passed along with them.
            AddVerticalRulesAt(ref grd, wtxk, wtxs, iv);

            // Nesting runs grid, then Border, then Viewbox, then the positioned outer Grid. Only
            // the outer Grid is added to Page, so its Margin decides where the whole section
            // lands.
            brd.Child = grd;

            imgvb.Child = brd;

            border.Children.Add(imgvb);

            Page.Children.Add(border);
        }

        /// <summary>
        /// Lays out the planet strength section as a title plus nine rows, one per planet index 1
        /// to 9. Each row shows a name, a byte percentage, and two or three names from akrs.
        /// Positioning and sizing follow the same steps as BuildYogaKarakasGrid, with three columns
        /// instead of five.
        /// </summary>
        private void BuildPlanetStrengthGrid(double left, double right, double top, double bottom, double width, double height)
        {
            BaseOffset = 0;

            ComputeScale(width, height);

            double pageLeft = ToPageLeft(left);
            double pageTop = ToPageTop(top);

            // Uses the same minimum-of-two-scales rule and truncating casts as
            // BuildYogaKarakasGrid. The shared font size fields are overwritten each time a
            // section is built.
            double fnt0 = ScaleX;
            if (ScaleX > ScaleY)
            {
                fnt0 = ScaleY;
            }
            SmallFontSize2 = (int)((BaseSize + Padding) * fnt0);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fnt0);
            LabelFontSize = (int)((LabelBaseSize + Padding) * fnt0);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fnt0);
            CellFontSize = (int)((ValueBaseSize + Padding) * fnt0);

            Grid grd = new Grid();
            grd.Width = width * WidthScale;
            grd.Height = height * HeightScale;

            ColumnDefinition grdcol = new ColumnDefinition();
            // These are three columns, 70, 50 and 280 units wide before scaling by ScaleX: name,
            // percentage and related names.
            grdcol.Width = new GridLength(70 * ScaleX);
            // The total is 400 units before scaling, the same as the five columns of the yoga
            // karaka grid, so both sections have one overall column width at the same scale.
            grd.ColumnDefinitions.Add(grdcol);  // 0
            grdcol = new ColumnDefinition();
            grdcol.Width = new GridLength(50 * ScaleX);
            grd.ColumnDefinitions.Add(grdcol);  // 1
            grdcol = new ColumnDefinition();
            grdcol.Width = new GridLength(280 * ScaleX);
            grd.ColumnDefinitions.Add(grdcol);  // 2

            TextBlock tx;
            int grdrowidx = -1;

            // Header of Report

            grd.RowDefinitions.Add(new RowDefinition());
            ++grdrowidx;
            StackPanel sp = new StackPanel();
            sp.Orientation = Orientation.Vertical;
            sp.HorizontalAlignment = HorizontalAlignment.Center;

            Grid border = new Grid();
            // First need to decide at least one row and one column
            border.RowDefinitions.Add(new RowDefinition());
            border.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox imgvb = new Viewbox();
            border.Margin = new Thickness(pageLeft, pageTop, right, bottom);
            border.Width = width * WidthScale;
            border.Height = height * HeightScale;
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(imgvb, 0);
            Grid.SetColumn(imgvb, 0);
            imgvb.HorizontalAlignment = HorizontalAlignment.Left;
            imgvb.Stretch = System.Windows.Media.Stretch.Fill;

            byte[] strIshtaBalaEachPlanet = null;
            byte[][] strIshtaPlsNums = null;
            DallaRa.Remedies lcGet = new DallaRa.Remedies();
            // CallYogaKarakasPlanetStrength fills a flat byte array of percentages and a jagged
            // array of name codes. The loop below reads indexes 0 to 8 of both arrays and three
            // bytes from each inner row, so a shorter array or a null result makes the indexing
            // throw.
            lcGet.CallYogaKarakasPlanetStrength(ref strIshtaBalaEachPlanet, ref strIshtaPlsNums);


            grd.RowDefinitions.Add(new RowDefinition());
            ++grdrowidx;
            tx = new TextBlock();
            tx.FontSize = TitleFontSize2;
            tx.FontFamily = Fonts.TextFamily06;
            tx.FontWeight = ToFontWeight(Fonts.TextStyle06);
            tx.FontStyle = ToFontStyle(Fonts.TextStyle06);
            tx.HorizontalAlignment = HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // As in the other section, grdrowidx is 1 here. The title therefore sits at row 0 and
            // spans rows 0 and 1, across all three columns.
            Grid.SetRow(tx, grdrowidx - 1);
            Grid.SetRowSpan(tx, 2);
            Grid.SetColumn(tx, 0);
            Grid.SetColumnSpan(tx, 3);               // 0  to 2 = 3
            tx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnYogaKarakasHeader"), ref LanguageResources)[1];
            grd.Children.Add(tx);

            int i;
            string strHasNum = "";
            // i runs from 1 to 9 and adds rows 2 to 10. PlanetNames is indexed by i directly,
            // while both data arrays are indexed by i - 1, so PlanetNames[1] pairs with entry 0 of
            // the data and PlanetNames needs at least ten entries.
            for (i = 1; i <= 9; ++i)
            {
                grd.RowDefinitions.Add(new RowDefinition());
                ++grdrowidx;
                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                tx.FontSize = LabelFontSize;
                tx.FontFamily = Fonts.TextFamily03;
                tx.FontWeight = ToFontWeight(Fonts.TextStyle03);
                tx.FontStyle = ToFontStyle(Fonts.TextStyle03);
                Grid.SetRow(tx, grdrowidx);
                Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = HorizontalAlignment.Left;
                tx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tx.VerticalAlignment = VerticalAlignment.Center;
                tx.Text = PlanetNames[i];
                grd.Children.Add(tx);
                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                tx.FontSize = CellFontSize;
                tx.FontFamily = Fonts.TextFamily25;
                tx.FontWeight = ToFontWeight(Fonts.TextStyle05);
                tx.FontStyle = ToFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tx, grdrowidx);
                Grid.SetColumn(tx, 1);
                tx.HorizontalAlignment = HorizontalAlignment.Left;
                tx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tx.VerticalAlignment = VerticalAlignment.Center;
                // A byte prints as 0 to 255 with no padding, so a value of 57 shows as "57%". The
                // code prints the byte exactly as received.
                tx.Text = strIshtaBalaEachPlanet[i - 1].ToString() + "%";
                grd.Children.Add(tx);
                // strHasNum
                strHasNum = akrs[strIshtaPlsNums[i - 1][0]];
                strHasNum += separatorText + " ";  // SPACE
                strHasNum += akrs[strIshtaPlsNums[i - 1][1]];
                // A third value of 0 means there is no third entry. No separator is added in that
                // case, so the text never ends with a dangling separatorText.
                if (strIshtaPlsNums[i - 1][2] > 0)
                {
                    strHasNum += separatorText + " ";  // SPACE
                    strHasNum += akrs[strIshtaPlsNums[i - 1][2]];
                }
                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                tx.FontSize = SmallFontSize2;
                tx.FontFamily = Fonts.TextFamily05;
                tx.FontWeight = ToFontWeight(Fonts.TextStyle05);
                tx.FontStyle = ToFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tx, grdrowidx);
                Grid.SetColumn(tx, 2);
                tx.HorizontalAlignment = HorizontalAlignment.Left;
                tx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tx.VerticalAlignment = VerticalAlignment.Center;
                tx.Text = strHasNum;
                grd.Children.Add(tx);
            }

            Border brd = new Border();
            if (BordersEnabled == true)
            {
                brd.BorderThickness = new Thickness(1, 1, 1, 1);
                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brd.CornerRadius = new CornerRadius(BorderRadius);
            }

            // After the loop grdrowidx is 10, so the grid has 11 rows. AddVerticalRules gets 11,
            // the row count. wtxk + 1 is 3, the column count, which goes to both row-rule helpers.
            // AddRangeRowRules gets 2 and 10, the first and last planet rows.
            int wtxk = 2;
            AddVerticalRules(ref grd, 2, grdrowidx + 1, wtxk);
            int[] wtxs = new int[1] { 1 };
            AddRowRules(ref grd, wtxs, wtxk + 1, 1);
            AddRangeRowRules(ref grd, 2, wtxk + 1, grdrowidx);

            // Same nesting as the yoga karaka section. Only the outer Grid, placed by its Margin,
            // is added to Page, and each call adds another one.
            brd.Child = grd;

            imgvb.Child = brd;

            border.Children.Add(imgvb);

            Page.Children.Add(border);
        }
    }
}
