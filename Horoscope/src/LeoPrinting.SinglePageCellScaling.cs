/*
 * Fits cells onto one printed page by subtracting fixed offsets from the paginator's page size,
 * dividing the remaining height and width into WidthScale and HeightScale, then combining those
 * with the two arguments into ScaleX and ScaleY.
 */
using System;
using System.Windows;

#pragma warning disable CS1591
namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        void LayoutCells(double heightValue, double widthValue)    //calculates scaling for single page
        {
            double usableHeight, usableWidth;
            Size pageSize = PrintDocument.DocumentPaginator.PageSize;
            // Convert.ToSingle reduces the difference to float precision before it is stored as a
            // double.
            usableHeight = Convert.ToSingle(pageSize.Height - (MarginLeft + ActiveOffsetY));
            usableWidth = Convert.ToSingle(PrintDocument.DocumentPaginator.PageSize.Width - (LeftMargin + FooterBandHeight + ColumnGap + BlockHeight + FooterHeight + BindingWidth));
            WidthScale = usableHeight / MaxHeight;
            // For example, a usable width of 600 across 4 columns gives a HeightScale of 150.
            HeightScale = usableWidth / ColumnCount;
            // This must run after WidthScale and HeightScale are set above.
            ScaleX = heightValue * WidthScale / PageWidth2;
            ScaleY = widthValue * HeightScale / alch;
        }
    }
    #pragma warning restore CS1591
}
