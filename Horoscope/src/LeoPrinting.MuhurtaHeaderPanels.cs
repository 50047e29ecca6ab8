/*
 * Builds three kinds of header panels for a printed page: a horary answer block, a two-line
 * muhurta category caption, and a three-line muhurta timing header. Each builder takes margins b
 * (left), e (right), p (top) and s (bottom), plus an unscaled width @as and height by. It resets
 * BaseOffset, calls ComputeScale, derives font sizes from the resulting scales, builds WPF
 * elements, and appends the finished element to Page. The font-size properties on the instance are
 * shared, so each builder overwrites the values the previous one set.
 */
using System.Data;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using System.Runtime;
using System.Xml.Serialization;
using Newtonsoft.Json;
using DallaRa;
using Microsoft.CSharp;
using Horoscope;
using System.Printing;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out a vertical stack with a centred title over a wrapped, justified block of horary
        /// prediction text that fills the rest of the panel height.
        /// </summary>
        private void BuildHoraryPanel(double b, double e, double p, double s, double @as, double by)
        {
            double unscaledLeft = b;
            double right = e;
            double bottom = s;
            this.BaseOffset = 0;
            // ComputeScale gets the unscaled width and height and runs before ScaleHorizontal,
            // ScaleVertical and the scale properties are read below.
            this.ComputeScale(@as, by);
            // Only left and top go through the scaling helpers; right and bottom are passed into
            // the Thickness exactly as given.
            double left = this.ScaleHorizontal(unscaledLeft);
            double top = this.ScaleVertical(p);
            double fontScale = this.WidthScale;
            // The larger of WidthScale and HeightScale drives font scaling, so a page stretched in only
            // one direction still grows its text.
            if (this.HeightScale > this.WidthScale)
            {
                fontScale = this.HeightScale;
            }
            // Damping halves the distance from 1, so a scale of 2.0 becomes 1.5 and a scale of 0.5
            // becomes 0.75.
            fontScale = (fontScale + 1.0) / 2.0;
            // Casting to int truncates, so with BaseSize + Padding = 13 and fontScale = 1.5 the size is 19,
            // not 19.5.
            this.SmallFontSize2 = (int)((double)(this.BaseSize + this.Padding) * fontScale);
            this.TitleFontSize = (int)((double)this.HeaderFontBase * fontScale);
            // The clamp overrides both sizes as a fixed pair. For example, 13 × 0.7 = 9.1
            // truncates to 9, so the sizes become 10 and 14 whatever TitleFontSize had computed
            // to.
            if (this.SmallFontSize2 < 10)
            {
                this.SmallFontSize2 = 10;
                this.TitleFontSize = 14;
            }
            else if (this.SmallFontSize2 > 26)
            {
                this.SmallFontSize2 = 26;
                this.TitleFontSize = 36;
            }
            // The panel's size is the unscaled box times each axis scale, so a width of 400 at
            // WidthScale 1.5 gives 600.
            StackPanel panel = new StackPanel
            {
                Width = @as * this.WidthScale,
                Height = by * this.HeightScale,
                Margin = new Thickness(left, top, right, bottom),
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Stretch
            };
            // These global horary fields are written before the Horary object is created.
            // CallHoraryDetailed receives no question, category, house or planet argument, only
            // the ref buffers and ChartType.
            GlobalFunction.ActiveSet.HoraryCategoryNo = this.CategoryNo;
            GlobalFunction.ActiveSet.HoraryQuestionNo = this.QuestionNo;
            GlobalFunction.ActiveSet.HoraryQuestion = this.Question;
            GlobalFunction.ActiveSet.HoraryHouse = null;
            GlobalFunction.ActiveSet.HoraryHouse = this.HouseSet;
            GlobalFunction.ActiveSet.HoraryPlanet = null;
            GlobalFunction.ActiveSet.HoraryPlanet = this.PlanetSet;
            // All buffers are allocated fresh on each call: eighteen ushort arrays of length 9 and
            // a 25-element score array. They are passed by ref, so the call may fill them or
            // replace them.
            ushort[] firstInfo = new ushort[9];
            ushort[] firstList1 = new ushort[9];
            ushort[] firstList2 = new ushort[9];
            ushort[] secondInfo = new ushort[9];
            ushort[] secondList = new ushort[9];
            ushort[] house1Info = new ushort[9];
            ushort[] house1List1 = new ushort[9];
            ushort[] house1List2 = new ushort[9];
            ushort[] house2Info = new ushort[9];
            ushort[] house2List1 = new ushort[9];
            ushort[] house2List2 = new ushort[9];
            ushort[] house3Info = new ushort[9];
            ushort[] house3List1 = new ushort[9];
            ushort[] house3List2 = new ushort[9];
            ushort[] planet1Info = new ushort[9];
            ushort[] planet1List = new ushort[9];
            ushort[] planet2Info = new ushort[9];
            ushort[] planet2List = new ushort[9];
            double[] scores = new double[25];
            double favourable = 0.0;
            double unfavourable = 0.0;
            Horary horary = new Horary();
            // horaryResult starts as null and, after the call, supplies the text of the body block
            // added below.
            string horaryResult = null;
            horary.CallHoraryDetailed(ref unfavourable, ref favourable, ref scores, ref firstInfo, ref firstList1, ref firstList2, ref secondInfo, ref secondList, ref house1Info, ref house1List1, ref house1List2, ref house2Info, ref house2List1, ref house2List2, ref house3Info, ref house3List1, ref house3List2, ref planet1Info, ref planet1List, ref planet2Info, ref planet2List, ref horaryResult, this.ChartType);
            StackPanel headerPanel = new StackPanel();
            // The title text comes from the "Horary" table header for this chart type, requested
            // with the byte argument 1.
            string header = DallaRa.GlobalFunction.GetTable_Header("Horary", this.ChartType, (byte)1);
            // The title takes its family and style from the freshly loaded scheme (slot 09), but
            // its colour from DefaultScheme.
            ThemePalette scheme = GlobalState.LoadFontSchemeWithCount();
            FontFamily headerFont = scheme.TextFamily09;
            TextBlock element = new TextBlock
            {
                FontSize = (double)this.TitleFontSize,
                FontFamily = headerFont,
                FontWeight = this.GetFontWeight(scheme.TextStyle09),
                FontStyle = this.GetFontStyle(scheme.TextStyle09),
                HorizontalAlignment = HorizontalAlignment.Center,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                Text = header,
                TextAlignment = TextAlignment.Justify
            };
            headerPanel.Children.Add(element);
            panel.Children.Add(headerPanel);
            // The scheme is loaded again before choosing the prediction font. A setting of 1
            // selects TextFamily11 and 2 selects TextFamily16. Any other value leaves
            // PredictionFont as it was before this call.
            scheme = GlobalState.LoadFontSchemeWithCount();
            if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
            {
                this.PredictionFont = scheme.TextFamily11;
            }
            else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
            {
                this.PredictionFont = scheme.TextFamily16;
            }
            // The body's height is the panel height minus TitleFontSize, so a 600-high panel with
            // a 20-point title leaves 580. LineHeight uses the damped but unclamped scale:
            // LineSpacing 20 at scale 1.5 gives 30, even when the font size was clamped. Weight
            // and style come from this.Fonts rather than from the reloaded scheme.
            panel.Children.Add(new TextBlock
            {
                Width = panel.Width,
                Height = panel.Height - (double)this.TitleFontSize,
                TextWrapping = TextWrapping.Wrap,
                FontSize = (double)this.SmallFontSize2,
                LineHeight = (double)this.LineSpacing * fontScale,
                FontFamily = this.PredictionFont,
                FontWeight = this.GetFontWeight(this.Fonts.TextStyle11),
                FontStyle = this.GetFontStyle(this.Fonts.TextStyle11),
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Top,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27),
                Text = horaryResult,
                TextAlignment = TextAlignment.Justify
            });
            // The panel is appended to Page only after both children are in place.
            this.Page.Children.Add(panel);
        }

        /// <summary>
        /// Shows the selected muhurta category name in a top row and the selected subcategory name
        /// in a bottom row, both looked up from chart-type data tables.
        /// </summary>
        private void BuildCategoryPanel(double b, double e, double p, double s, double @as, double by)
        {
            double unscaledLeft = b;
            double right = e;
            double bottom = s;
            StackPanel stack = new StackPanel();
            this.BaseOffset = 0;
            this.ComputeScale(@as, by);
            double left = this.ScaleHorizontal(unscaledLeft);
            double top = this.ScaleVertical(p);
            // Here the smaller of ScaleX and ScaleY is used, and no damping or clamping is applied,
            // unlike the horary panel.
            double fontScale = this.ScaleX;
            // Example: ScaleX 1.2 and ScaleY 0.8 give 0.8. Then 13 × 0.8 = 10.4, which truncates
            // to a SmallFontSize2 of 10.
            if (this.ScaleX > this.ScaleY)
            {
                fontScale = this.ScaleY;
            }
            this.SmallFontSize2 = (int)((double)(this.BaseSize + this.Padding) * fontScale);
            this.HeaderFontSize = (int)((double)(this.HeaderFontBase + this.Padding) * fontScale);
            // A RowDefinition with no height set is star-sized, so the two rows split the grid
            // height equally. Each row holds one Viewbox.
            Grid element = new Grid
            {
                RowDefinitions =
				{
					new RowDefinition(),
					new RowDefinition()
				},
                ColumnDefinitions =
				{
					new ColumnDefinition()
				},
                Margin = new Thickness(left, top, right, bottom),
                Width = @as * this.WidthScale,
                Height = by * this.HeightScale,
                HorizontalAlignment = HorizontalAlignment.Stretch
            };
            // A Viewbox scales its child uniformly to fit the cell, so the font sizes set here
            // mainly fix the text's proportions before that scaling.
            Viewbox viewbox = new Viewbox();
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            DataTable muhurtaCategory = new DataTable();
            // The category table is filled through the ref argument for the current ChartType, and
            // then filtered by CategoryIndex.
            DallaRa.GlobalFunction.GetCategoryFromMuhurtha(this.ChartType, ref muhurtaCategory);
            // The query expects exactly one matching row; if CategoryIndex has no row, categoryRows[0]
            // throws IndexOutOfRangeException.
            DataRow[] categoryRows = muhurtaCategory.Select("CategoryIndex=" + this.CategoryIndex);
            // If the matched Category cell holds DBNull, ToString returns an empty string and the
            // top row shows no text.
            string caption = categoryRows[0]["Category"].ToString();
            StackPanel child = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Center
            };
            TextBlock textBlock = new TextBlock();
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.FontSize = (double)this.HeaderFontSize;
            textBlock.FontFamily = this.Fonts.TextFamily08;
            textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
            textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Text = caption;
            child.Children.Add(textBlock);
            stack.Children.Add(child);
            viewbox.Child = stack;
            element.Children.Add(viewbox);
            // A new DataTable is used so the subcategory rows are not appended to the category
            // rows already loaded.
            muhurtaCategory = new DataTable();
            // Subcategories are fetched for the same CategoryIndex as the top row and then
            // narrowed by subIndex. Both indexes must therefore be consistent with each other.
            DallaRa.GlobalFunction.GetSubCategoryFromMuhurtha(this.ChartType, ref muhurtaCategory, (byte)this.CategoryIndex);
            // As above, a missing subIndex throws at categoryRows[0].
            categoryRows = muhurtaCategory.Select("SubIndex=" + this.subIndex);
            caption = categoryRows[0]["SubCategory"].ToString();
            viewbox = new Viewbox();
            Grid.SetRow(viewbox, 1);
            Grid.SetColumn(viewbox, 0);
            stack = new StackPanel();
            StackPanel child2 = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Center
            };
            TextBlock textBlock2 = new TextBlock();
            // The subcategory row uses SmallFontSize2, family 05 and ThemeColor10, so it is
            // visually subordinate to the header-sized top row in ThemeColor03.
            textBlock2.FontSize = (double)this.SmallFontSize2;
            textBlock2.FontFamily = this.Fonts.TextFamily05;
            textBlock2.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            textBlock2.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            textBlock2.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock2.VerticalAlignment = VerticalAlignment.Center;
            textBlock2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock2.Text = caption;
            child2.Children.Add(textBlock2);
            stack.Children.Add(child2);
            viewbox.Child = stack;
            element.Children.Add(viewbox);
            // The grid is added to Page only after both Viewboxes are attached.
            this.Page.Children.Add(element);
        }

        /// <summary>
        /// Builds the three-row timing panel: a localised header, the date range from StartDate to EndDate,
        /// and the location text from alac and alad joined by Separator.
        /// </summary>
        private void BuildMuhurtaPanel(double b, double e, double p, double s, double @as, double by)
        {
            // b, e and s are only copied into locals. As in the other builders, b is the left
            // margin, e the right, p the top and s the bottom.
            double @do = b;
            double dp = e;
            double @if = s;
            StackPanel stack = new StackPanel();
            this.BaseOffset = 0;
            this.ComputeScale(@as, by);
            // Only left and top are scaled; dp (right) and @if (bottom) enter the margin unscaled.
            double @in = this.ScaleHorizontal(@do);
            double top = this.ScaleVertical(p);
            double num = this.ScaleX;
            // The smaller axis scale is used with no damping or clamp. ScaleX 0.9 and ScaleY 1.1
            // give 0.9.
            if (this.ScaleX > this.ScaleY)
            {
                num = this.ScaleY;
            }
            this.SmallFontSize2 = (int)((double)(this.BaseSize + this.Padding) * num);
            this.HeaderFontSize = (int)((double)(this.HeaderFontBase + this.Padding) * num);
            // All three sizes share one scale and truncate the same way. CellFontSize is the one
            // used by the date-range row.
            this.CellFontSize = (int)((double)(this.ValueBaseSize + this.Padding) * num);
            // The three unsized rows are star-sized, so each takes a third of the scaled height.
            Grid element = new Grid
            {
                RowDefinitions =
				{
					new RowDefinition(),
					new RowDefinition(),
					new RowDefinition()
				},
                ColumnDefinitions =
				{
					new ColumnDefinition()
				},
                Margin = new Thickness(@in, top, dp, @if),
                Width = @as * this.WidthScale,
                Height = by * this.HeightScale,
                HorizontalAlignment = HorizontalAlignment.Stretch
            };
            Viewbox viewbox = new Viewbox();
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            StackPanel child = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Center
            };
            TextBlock textBlock = new TextBlock();
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.FontSize = (double)this.HeaderFontSize;
            textBlock.FontFamily = this.Fonts.TextFamily08;
            textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
            textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            // The localised template is run through ExpandTemplateSegments, and only the first
            // segment of the result is shown. LanguageResources is passed by ref, so the call may
            // replace the field.
            textBlock.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMuhurtaHeader"), ref this.LanguageResources)[0];
            child.Children.Add(textBlock);
            stack.Children.Add(child);
            viewbox.Child = stack;
            element.Children.Add(viewbox);
            viewbox = new Viewbox();
            Grid.SetRow(viewbox, 1);
            Grid.SetColumn(viewbox, 0);
            stack = new StackPanel();
            child = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Center
            };
            textBlock = new TextBlock();
            textBlock.FontSize = (double)this.CellFontSize;
            // The date row takes its family from TextFamily25 but its weight and style from
            // TextStyle05.
            textBlock.FontFamily = this.Fonts.TextFamily25;
            textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            // Both ends are formatted with DateToStr and joined by " - ", giving text such as
            // "<start> - <end>".
            textBlock.Text = this.StartDate.DateToStr() + " - " + this.EndDate.DateToStr();
            child.Children.Add(textBlock);
            stack.Children.Add(child);
            viewbox.Child = stack;
            element.Children.Add(viewbox);
            viewbox = new Viewbox();
            Grid.SetRow(viewbox, 2);
            Grid.SetColumn(viewbox, 0);
            stack = new StackPanel();
            child = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Center
            };
            textBlock = new TextBlock();
            textBlock.FontSize = (double)this.SmallFontSize2;
            textBlock.FontFamily = this.Fonts.TextFamily05;
            textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            // With alac "X", Separator "|" and alad "Y" the text reads "X | Y". string.Concat
            // treats null as empty, so a null part still leaves its surrounding spaces.
            textBlock.Text = string.Concat(this.alac, " ", this.Separator, " ", this.alad);
            child.Children.Add(textBlock);
            stack.Children.Add(child);
            viewbox.Child = stack;
            element.Children.Add(viewbox);
            // The three-row grid is added to Page only after all rows are built.
            this.Page.Children.Add(element);
        }
    }
}
