/*
 * Draws the bold, centred heading for the Bhadra, GandMool and Panchak section on the printed
 * page. The method first calls ComputeScales, so the later steps read the current HorizontalScale,
 * VerticalScale, WidthScale and HeightScale values. It then builds a two-row grid holding only the
 * title, wraps it in a Viewbox that stretches uniformly inside a positioned container grid, and
 * appends that container to Page.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Ink;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using System.Windows.Xps;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        private void RenderHoroscopeBlock(double left, double right, double top, double bottom, double width, double height)
        {
            double leftValue = left; double rightValue = right; double bottomValue = bottom; BaseOffset = 0; ComputeScales(width, height);
            // Uses the smaller of the two scales, then moves it halfway toward 1 so the font
            // changes less than the page does. For example, a scale of 0.6 becomes 0.8.
            double scale = HorizontalScale; if (HorizontalScale > VerticalScale) { scale = VerticalScale; } scale = (scale + 1d) / 2d;
            TitleFontSize = (int)((TitleFontBase + 1 + Padding) * scale); double pageLeft = ToPageX(leftValue); double pageTop = ToPageY(top);
            Grid contentGrid = new Grid(); contentGrid.Width = width * WidthScale; contentGrid.Height = height * HeightScale;
            contentGrid.RowDefinitions.Add(new RowDefinition());
            // Row heights follow VerticalScale. The title sits in the first row and the second row
            // stays empty.
            contentGrid.RowDefinitions[0].Height = new GridLength((Convert.ToInt32(18) * VerticalScale));
            contentGrid.RowDefinitions.Add(new RowDefinition());
            contentGrid.RowDefinitions[1].Height = new GridLength((Convert.ToInt32(18) * VerticalScale));
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition()); Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition()); container.ColumnDefinitions.Add(new ColumnDefinition());
            // Only left and top are mapped to page coordinates; right and bottom go into the
            // margin unchanged.
            Viewbox viewbox = new Viewbox(); container.Margin = new Thickness(pageLeft, pageTop, rightValue, bottomValue);
            container.Width = width * WidthScale; container.Height = height * HeightScale; container.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Uniform; Grid.SetRow(viewbox, 0); Grid.SetColumn(viewbox, 0);
            string title = "Bhadra, GandMool and Panchak";
            // Chart types 0 and 11 keep the English title; any other value switches to the
            // alternate text, drawn in the same font.
            if (ChartType != (Convert.ToByte(0)) && ChartType != (Convert.ToByte(11))) { title = "Hknzk] xaMewy ,oa iapd"; }
            TextBlock titleBlock = new TextBlock(); titleBlock.FontFamily = Fonts.TextFamily11; titleBlock.Text = title;
            titleBlock.FontSize = Convert.ToDouble(TitleFontSize); titleBlock.TextAlignment = TextAlignment.Center;
            Grid.SetRow(titleBlock, 0); titleBlock.FontWeight = FontWeights.Bold;
            titleBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            titleBlock.HorizontalAlignment = HorizontalAlignment.Center;
            titleBlock.VerticalAlignment = VerticalAlignment.Center;
            contentGrid.Children.Add(titleBlock); viewbox.Child = contentGrid; container.Children.Add(viewbox); Page.Children.Add(container);
        }
    }
}
