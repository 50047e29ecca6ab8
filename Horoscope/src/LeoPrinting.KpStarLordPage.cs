/*
 * Lays out one printed page as a five-column WPF grid: a title, a header row and nine data rows,
 * filled from the two House_KP calculations, then adds it to Page. BuildKpPage first switches to
 * the printing ayanamsa and computes the scale, then sets the shared font-size fields from ScaleX
 * and ScaleY. It then builds the rows and wraps the grid in a Border, a Viewbox and an outer
 * margin grid. RestoreAyanamsa runs last, so the calculations in between see the printing setting.
 * The Latitudes field is also overwritten here with the header texts.
 */
#pragma warning disable CS1573, CS1591
namespace Horoscope
{
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Resources;
    using System.Windows.Markup;

    using System.Windows.Xps;
    using System.Windows.Xps.Packaging;
    
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        private void BuildKpPage( double left, double right, double top, double bottom, double pageWidth, double pageHeight )
        {
            // The KP number and printing ayanamsa are set before the House_KP calculations further
            // down, so those calculations run under these settings.
            SetKpNo( kpNo );

            SwitchToPrintingAyanamsa();
        
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            BaseOffset = 0;

            // ComputeScale runs first because every size below reads ScaleX, ScaleY or the two
            // Scale helpers after it.
            ComputeScale( pageWidth, pageHeight );

            double scaledLeft = ScaleHorizontal( marginLeft );
            double scaledTop = ScaleVertical( top );

                // The smaller of ScaleX and ScaleY scales every font, so text fits the tighter of the
                // two factors. For example, with (BaseSize + Padding) = 10 and a scale of 0.85,
                // the font size is (int)8.5 = 8. The cast truncates the fraction rather than
                // rounding it.
                double scale = ScaleX;
                if ( ScaleX > ScaleY )
                {
                    scale = ScaleY;
                }
                SmallFontSize2 = (int)( ( BaseSize + Padding ) * scale );
                HeaderFontSize = (int)( ( HeaderFontBase + Padding ) * scale );
                LabelFontSize = (int)( ( LabelBaseSize + Padding ) * scale );
                TitleFontSize2 = (int)( ( TitleBaseSize + Padding ) * scale );
                CellFontSize = (int)( ( ValueBaseSize + Padding ) * scale );

	    CalculationHelpers helpers = new CalculationHelpers();

	    Grid grid = new Grid();
            // The inner grid and the outer gridX are given the same size, pageWidth * WidthScale
            // by pageHeight * HeightScale.
            grid.Width = pageWidth * WidthScale;
            grid.Height = pageHeight * HeightScale;

            // Index 1 of the expanded "PrnKPHead" segments is the title text, so that resource
            // must expand to at least two segments.
            string context = GlobalState.ExpandTemplateSegments( LanguageResources.GetString( "PrnKPHead" ), ref LanguageResources )[1];
            // Each segment of the expanded "PrnKPStarLordStr" string becomes one column header, in
            // order. The loop below places segment i in column i, so the first five segments fill
            // columns 0 to 4.
            Latitudes = GlobalState.ExpandTemplateSegments( LanguageResources.GetString( "PrnKPStarLordStr" ), ref LanguageResources );

            ColumnDefinition column=new ColumnDefinition();
            // The column widths 48, 80, 80, 114 and 88 are multiplied by ScaleX. The fourth column
            // is the widest because it holds the occupant names.
            column.Width=new GridLength(48*ScaleX);
            grid.ColumnDefinitions.Add( column );

            column=new ColumnDefinition();
            column.Width=new GridLength(80*ScaleX);
            grid.ColumnDefinitions.Add( column );

            column=new ColumnDefinition();
            column.Width=new GridLength(80*ScaleX);
            grid.ColumnDefinitions.Add( column );

            column=new ColumnDefinition();
            column.Width=new GridLength(114*ScaleX);
            grid.ColumnDefinitions.Add( column );

            column=new ColumnDefinition();
            column.Width=new GridLength(88*ScaleX);
            grid.ColumnDefinitions.Add( column );

            TextBlock textBlock;

            // rn starts at -1, and each RowDefinition added is followed by rn++, so rn always
            // holds the index of the last row added. After the title rows, the header row and nine
            // planet rows, it ends at 11.
            int rn=-1;

            grid.RowDefinitions.Add( new RowDefinition() );
            rn++;

            StackPanel stackPanel = new StackPanel();
            stackPanel.Orientation = Orientation.Vertical;
            stackPanel.HorizontalAlignment = HorizontalAlignment.Center;

            // gridX is a single-cell grid that holds only the Viewbox and carries the page margins
            // and the full page size.
            Grid gridX = new Grid();
            gridX.RowDefinitions.Add( new RowDefinition() );
            gridX.ColumnDefinitions.Add( new ColumnDefinition() );
            Viewbox viewbox = new Viewbox();

            // The outer grid carries the page margins. Left and top pass through ScaleHorizontal and ScaleVertical,
            // while right and bottom are used as given.
            gridX.Margin = new Thickness( scaledLeft, scaledTop , marginRight, marginBottom );

            gridX.Width = pageWidth * WidthScale;
            gridX.Height = pageHeight * HeightScale;

            gridX.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Center;
            viewbox.VerticalAlignment = VerticalAlignment.Top;
            // Uniform stretch scales the bordered table to fit gridX while keeping its aspect
            // ratio, so the fixed column widths shrink or grow together.
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            // The null initial values are replaced by the out parameters of the two calls below.
            // The loop reads indexes 1 to 9 of starLords, occupantIds and occupantCounts, and 1 to
            // 7 of signLords.
            string[] signLords = null;
            string[] starLords = null;
            byte[] occupantCounts = null;
            byte[] occupantIds = null;

            DallaRa.House_KP k=new DallaRa.House_KP();

            k.CallSignStarLordCalc( out signLords, out starLords );
            k.CallOccupantsCalc( out occupantCounts, out occupantIds );

            grid.RowDefinitions.Add( new RowDefinition() );
            rn++;

            // The title spans rows 0 and 1 and all five columns. It is vertically centred across
            // both rows, and rn is 1 at this point.
            textBlock = new TextBlock();
            textBlock.FontSize = TitleFontSize2;
            textBlock.FontFamily = Fonts.TextFamily06;
            textBlock.FontWeight = GetFontWeight( Fonts.TextStyle06 );
            textBlock.FontStyle = GetFontStyle( Fonts.TextStyle06 );
            Grid.SetRow(textBlock, 0 );
            Grid.SetColumn(textBlock, 0 );
            Grid.SetColumnSpan(textBlock, 5 );
            Grid.SetRowSpan(textBlock, 2 );
            textBlock.VerticalAlignment = VerticalAlignment.Center;

            textBlock.Foreground = new SolidColorBrush( GlobalState.DefaultScheme.ThemeColor03 );
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.Text = context;
            grid.Children.Add( textBlock );

            grid.RowDefinitions.Add( new RowDefinition() );
            rn++;

            // Headers sit in row rn, which is 2, with header color ThemeColor03 and font set 08.
            for (int i = 0; i < Latitudes.Length; i++)
            {
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush( GlobalState.DefaultScheme.ThemeColor03 );
                textBlock.FontSize = HeaderFontSize;
                textBlock.FontFamily = Fonts.TextFamily08;
                textBlock.FontWeight = GetFontWeight( Fonts.TextStyle08 );
                textBlock.FontStyle = GetFontStyle( Fonts.TextStyle08 );
                Grid.SetRow(textBlock, rn);
                Grid.SetColumn(textBlock, i);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.Text = Latitudes[i];
                
                grid.Children.Add( textBlock );
            }

            // One row per value of i from 1 to 9, at grid rows 3 to 11. Index 0 of PlanetNames2
            // and the calculation arrays is never read.
            for (byte i = 1; i <= 9; i++)
            {
                grid.RowDefinitions.Add( new RowDefinition() );
                rn++;

                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush( GlobalState.DefaultScheme.ThemeColor05 );
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.TextFamily03;
                textBlock.FontWeight = GetFontWeight( Fonts.TextStyle03 );
                textBlock.FontStyle = GetFontStyle( Fonts.TextStyle03 );
                Grid.SetRow(textBlock, rn);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                // Column 0 is the row label, in ThemeColor05 and font set 03. The value cells use
                // ThemeColor10.
                textBlock.Text = PlanetNames2[i];
                grid.Children.Add( textBlock );

                // Only rows 1 to 7 show a signLords entry in column 1. For i = 8 and i = 9 the
                // cell shows "---", and signLords is not indexed.
                if (i < 8)
                {
                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush( GlobalState.DefaultScheme.ThemeColor10 );
                    textBlock.FontSize = CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.FontWeight = GetFontWeight( Fonts.TextStyle05 );
                    textBlock.FontStyle = GetFontStyle( Fonts.TextStyle05 );
                    Grid.SetRow(textBlock, rn);
                    Grid.SetColumn(textBlock, 1);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.Text = signLords[i];
                    grid.Children.Add( textBlock );
                }
                else
                {
                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush( GlobalState.DefaultScheme.ThemeColor10 );
                    textBlock.FontSize = CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.FontWeight = GetFontWeight( Fonts.TextStyle05 );
                    textBlock.FontStyle = GetFontStyle( Fonts.TextStyle05 );
                    Grid.SetRow(textBlock, rn);
                    Grid.SetColumn(textBlock, 1);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.Text = "---";
                    grid.Children.Add( textBlock );
                }

                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush( GlobalState.DefaultScheme.ThemeColor10 );
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight( Fonts.TextStyle05 );
                textBlock.FontStyle = GetFontStyle( Fonts.TextStyle05 );
                Grid.SetRow(textBlock, rn);
                Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                // Column 2 shows starLords[i] for all nine rows, including 8 and 9.
                textBlock.Text = starLords[i];
                grid.Children.Add( textBlock );

                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush( GlobalState.DefaultScheme.ThemeColor10 );
                // Column 3 uses SmallFontSize2 and TextFamily05 instead of the cell font, so the
                // names fit the widest column.
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFamily05;
                textBlock.FontWeight = GetFontWeight( Fonts.TextStyle05 );
                textBlock.FontStyle = GetFontStyle( Fonts.TextStyle05 );
                Grid.SetRow(textBlock, rn);
                Grid.SetColumn(textBlock, 3);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                // This is a double lookup: the byte stored for planet i is an index into RasiNames, so
                // RasiNames must be long enough for every id the occupant calculation returns.
                textBlock.Text = RasiNames[occupantIds[i]];
                grid.Children.Add( textBlock );

                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush( GlobalState.DefaultScheme.ThemeColor10 );
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight( Fonts.TextStyle05 );
                textBlock.FontStyle = GetFontStyle( Fonts.TextStyle05 );
                Grid.SetRow(textBlock, rn);
                Grid.SetColumn(textBlock, 4);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                // Column 4 shows the occupant count as a plain number. For example, a stored byte
                // of 2 prints as "2".
                textBlock.Text = occupantCounts[i].ToString();
                grid.Children.Add( textBlock );
            }

            Border border = new Border();

            // The outer border and the rule lines are drawn only when BordersEnabled is set. Otherwise the
            // border is still created but only wraps the grid, with no visible edge.
            if ( BordersEnabled == true )
            {

                // The outer border is a 1-unit frame with corners rounded by BorderRadius, drawn
                // in ThemeColor31 like the rules inside it.
                border.BorderThickness = new Thickness( 1, 1, 1, 1 );
                border.BorderBrush = new SolidColorBrush( GlobalState.DefaultScheme.ThemeColor31 );
                border.CornerRadius = new CornerRadius( BorderRadius );
          
                // Four vertical rules are placed on the right edge of columns 0 to 3, 2 units in
                // from it, so they separate the five columns. Each starts at row 2, the header
                // row, so the title rows have no dividers. With a span of rn + 1 they run down
                // through the last planet row.
                int[] ni={2,2,2,2};
                for ( int i = 0; i < 4; i++ )
                {
                    Border borderX = new Border();
                    borderX.BorderThickness = new Thickness( 1, 0, 0, 0 );
                    borderX.BorderBrush = new SolidColorBrush( GlobalState.DefaultScheme.ThemeColor31 );
                    borderX.HorizontalAlignment = HorizontalAlignment.Right;
                    borderX.VerticalAlignment = VerticalAlignment.Stretch;
                    borderX.Margin = new Thickness( 0, 0, 2, 0 );
                    Grid.SetRow( borderX, ni[i] );
                    Grid.SetColumn( borderX, i );
                    Grid.SetRowSpan( borderX, rn + 1 );
                    grid.Children.Add( borderX );
                }

                // Two horizontal rules span all five columns along the bottom of row 1, under the
                // title, and row 2, under the headers.
                int[] n2={1,2};
                for ( int i = 0; i < n2.Length; i++ )
                {
                    Border borderX = new Border();
                    borderX.BorderThickness = new Thickness( 0, 0.5 , 0, 0.5  );
                    borderX.CornerRadius = new CornerRadius( 3 );
                    borderX.BorderBrush = new SolidColorBrush( GlobalState.DefaultScheme.ThemeColor31 );
                    borderX.HorizontalAlignment = HorizontalAlignment.Stretch;
                    borderX.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow( borderX, n2[i] );
                    Grid.SetColumn( borderX, 0 );
                    Grid.SetColumnSpan( borderX, 5 );
                    grid.Children.Add( borderX );
                }
            }

            // The call passes 3 (the first planet row), cno + 1 = 5 (the number of columns) and rn
            // = 11 (the last row index). Unlike the borders above, it runs whether or not
            // BordersEnabled is set.
            int cno=4;
            AddRangeRowRules( ref grid, 3, cno+1, rn );

            // The nesting order is grid inside border, inside viewbox, inside gridX, which is then
            // added to Page. The margins and the uniform scaling therefore apply to the whole
            // framed table.
            border.Child = grid;
            viewbox.Child = border;

            gridX.Children.Add( viewbox );
            Page.Children.Add( gridX );

            // This restore is paired with SwitchToPrintingAyanamsa at the top. Everything that
            // depends on the printing ayanamsa has already been computed by this point.
            RestoreAyanamsa();
        }
    }
}
