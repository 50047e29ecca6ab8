/*
 * Builds one printed page with an ascendant table for the single latitude 05:00 north, as a WPF
 * grid scaled into the page through a viewbox. BuildPrintPage3 sets font sizes from the page scale
 * and writes a title and a latitude subtitle. It then sets the global ayanamsa index to 7 and
 * makes a fixed settings object the active one before asking Panchang for arrays of times and
 * ascendant degrees. Those arrays are read in order into three bands of eight columns, each column
 * being a time header, a unit row and six degree rows, with thin rules between cells. The grid
 * gets an optional frame and is appended to Page, and the ayanamsa index is restored as the last
 * step.
 */
using System.Collections.Generic;using System.IO;using System.Linq;using System.Text;using System.Threading.Tasks;using System.Diagnostics;using System.Resources;
using System.Windows;
using System.Windows.Navigation;using System.Windows.Resources; 
using System.Windows.Documents; 
using System.Windows.Ink; 
using System.Windows.Media; 
using System.Windows.Media.Animation; 
using System.Windows.Shapes;using System.Data.OleDb;using System.Windows.Media.Imaging;using System.Windows.Controls;
using System.Threading;using System.Windows.Threading;using System.Windows.Xps.Packaging;using System.Drawing.Imaging;using DallaRa;
using System.Windows.Xps.Serialization;using System.Windows.Markup;using System.Printing;
namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{
		/// <summary>
		/// Text placed ahead of the note in the latitude subtitle; it is read only when the note
		/// part is non-empty.
		/// </summary>
		private string separatorText;
		
/// <summary>
/// Ref-returning alias of TitleBaseSize, so reading or assigning headerSize reads or writes that
/// member directly; it sets TitleFontSize2 only for chart types other than 0 and 11.
/// </summary>
ref int headerSize => ref TitleBaseSize; /// <summary>
		/// <summary>
		/// Static ref aliases: framed reads and writes BordersEnabled, and cornerRadius reads and
		/// writes BorderRadius. framed decides between a full outer frame and separate side rules
		/// at the end of the build, and cornerRadius rounds the horizontal rules and the frame.
		/// </summary>
		static ref bool framed => ref BordersEnabled; static ref double cornerRadius => ref BorderRadius;

        /// <summary>
        /// Builds the ascendant table page. left and top are scaled into the host margin, while
        /// right and bottom are used as given; width and height feed ComputeScale and, multiplied
        /// by WidthScale and HeightScale, size both the table and its host.
        /// </summary>
        private void BuildPrintPage3(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left; double rightMargin = right;double bottomMargin = bottom;
            // The page is started and the scale computed before any margin, font or column size
            // below is taken from ScaleX and ScaleY.
            StartPage();BaseOffset = 0;ComputeScale(width, height);double scaledLeft = ScaleHorizontal(leftMargin);double scaledTop = ScaleVertical(top);

            // Fonts use the smaller axis scale so text fits in both directions; for example ScaleX
            // 1.2 and ScaleY 0.9 give scale 0.9.
            double scale = ScaleX;if (ScaleX > ScaleY) { scale = ScaleY; }

            // Chart types 0 and 11 take the else branch with smaller offsets. The int cast
            // truncates: with BaseSize 8, Padding 0 and scale 0.9, a type 5 chart gets
            // SmallFontSize2 = (8+5)*0.9 = 11.7, stored as 11, while type 0 gets (8+3)*0.9 = 9.9,
            // stored as 9.
            if (ChartType != 0 && ChartType != 11) { SmallFontSize2 = (int)((BaseSize + 5 + Padding) * scale); TitleFontSize = (int)((TitleFontBase + 2+Padding) * scale); TitleFontSize2 = (int)((headerSize + 1 + Padding) * scale); CellFontSize = (int)((BaseSize + 1 + Padding) * scale); }
            else { SmallFontSize2 = (int)((BaseSize + 3 + Padding) * scale); TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale); TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale); CellFontSize = (int)((BaseSize + 3+ Padding) * scale); }

             CalculationHelpers helpers = new CalculationHelpers();
            System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
            table.Width = width * WidthScale; table.Height = height * HeightScale;
            // Nine columns: column 0 is 40 units wide for row labels and columns 1 to 8 are 75
            // units each, all multiplied by ScaleX; at ScaleX 1 the table needs 40 + 8*75 = 640
            // units before the viewbox stretches it.
            System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(40 * ScaleX);
            table.ColumnDefinitions.Add(column);  column = new System.Windows.Controls.ColumnDefinition();   column.Width = new System.Windows.GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column);  column = new System.Windows.Controls.ColumnDefinition();   column.Width = new System.Windows.GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column); column = new System.Windows.Controls.ColumnDefinition();    column.Width = new System.Windows.GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column);  column = new System.Windows.Controls.ColumnDefinition();  column.Width = new System.Windows.GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column);  column = new System.Windows.Controls.ColumnDefinition();  column.Width = new System.Windows.GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column); column = new System.Windows.Controls.ColumnDefinition();   column.Width = new System.Windows.GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column); column = new System.Windows.Controls.ColumnDefinition();   column.Width = new System.Windows.GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column); column = new System.Windows.Controls.ColumnDefinition();   column.Width = new System.Windows.GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column);

            System.Windows.Controls.TextBlock text; 
            // row holds the index of the last row added or written; starting at -1 makes the first
            // two increments land on rows 0 and 1.
            int row = -1;  
          
            // host is a one-cell grid that carries the page margins. The viewbox inside it uses
            // Stretch.Fill, so the table is stretched to the host size without keeping its aspect
            // ratio.
            System.Windows.Controls.Grid host = new System.Windows.Controls.Grid(); host.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            host.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox(); host.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin); host.Width = width * WidthScale; host.Height = height * HeightScale;
            host.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;             

            System.Windows.Controls.Grid.SetRow(viewbox, 0);System.Windows.Controls.Grid.SetColumn(viewbox, 0);viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            string[] latitudeLabels, subtitleParts, noteParts;
            // Only one latitude is printed: Latitudes holds the form with its direction that is
            // parsed into settings, latitudeLabels the number shown in the subtitle, and both part
            // arrays start empty.
            Latitudes = new string[] { "05:00N" }; latitudeLabels = new string[] { "05:00" }; subtitleParts = new string[] { "" }; noteParts = new string[] { "" };
            int col = 0; string caption = ""; int ruleRow = 9; string[] englishSubtitle, englishNote, localSubtitle, localNote;

             // ChartType 0 selects the English caption and every other type, including 11, takes
             // the other caption. Both branches leave the subtitle and note parts empty.
             if (ChartType == 0) { caption = "Ascendent Table- Based on Sidereal Time"; englishSubtitle = new string[] { "" }; subtitleParts = englishSubtitle; englishNote = new string[] { "" }; noteParts = englishNote; }
            else { caption = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij"; localSubtitle = new string[] { "" }; subtitleParts = localSubtitle; localNote = new string[] { "" }; noteParts = localNote; }

            // The title spans rows 0 and 1 across all nine columns.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); row++; table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); row++;
            text = new System.Windows.Controls.TextBlock(); text.FontSize = TitleFontSize; text.FontFamily = Fonts.TextFamily08; text.FontWeight = System.Windows.FontWeights.Bold; text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(text, row - 1); System.Windows.Controls.Grid.SetRowSpan(text, 2); System.Windows.Controls.Grid.SetColumn(text, 0);
            System.Windows.Controls.Grid.SetColumnSpan(text, 9); text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Text = caption; table.Children.Add(text);

            // Panchang, DtType, SetClass and TmType are working objects for fetching and parsing
            // the table values; Astronomy is created only when it is still null.
            int blockStart=0; Panchang panchang = new Panchang(); DtType date = new DtType(); DallaRa.SetClass settings = new DallaRa.SetClass();
            if (Astronomy == null) { Astronomy = new Astronomy(); } TmType time = new TmType(); 
            // The global ayanamsa index is forced to 7 for the table calculation. The old value is
            // saved here and written back only as the last statement of the method, so everything
            // that runs during the build sees 7.
            byte savedAyanamsa=GlobalFunction.OptAyanamsaIndex; GlobalFunction.OptAyanamsaIndex = 7;
            // Rows 2 and 3 are fixed at 16 units times ScaleY and together hold the latitude
            // subtitle.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); row++; table.RowDefinitions[row].Height = new System.Windows.GridLength(16 * ScaleY);
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); row++; table.RowDefinitions[row].Height = new System.Windows.GridLength(16 * ScaleY);
            text = new System.Windows.Controls.TextBlock(); text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(text, row - 1); System.Windows.Controls.Grid.SetRowSpan(text, 2); System.Windows.Controls.Grid.SetColumn(text, 0);
            System.Windows.Controls.Grid.SetColumnSpan(text, 9); text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Documents.Run run = new System.Windows.Documents.Run();
            // The subtitle is built from runs: entry 7 of the split lBirthDetails resource, the
            // latitude number, then the direction name that DirectionLbl picks from the parsed
            // latitude direction.
            run.Text = ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7]; run.FontFamily = Fonts.TextFamily11;
            run.FontSize = TitleFontSize2;
            run.FontWeight = System.Windows.FontWeights.Bold; text.Inlines.Add(run);
           run = new System.Windows.Documents.Run(); run.Text = " " + latitudeLabels[0] + " ";run.FontFamily = Fonts.TextFamily25;
            // The latitude number is 4 points smaller than the other runs, except for chart types
            // 0 and 11.
            if (ChartType == 0||ChartType==11) { run.FontSize = TitleFontSize2; }else{ run.FontSize = TitleFontSize2-4; }  run.FontWeight = System.Windows.FontWeights.Bold; text.Inlines.Add(run);
            // Parses the latitude into the first settings object only to get its direction for the
            // label; this object is replaced before the calculation.
            settings.Latitude.StrToLatLongType(Latitudes[0]);
            run = new System.Windows.Documents.Run(); run.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[DallaRa.GlobalFunction.DirectionLbl(settings.Latitude.Direction)]; run.FontFamily = Fonts.TextFamily11;
            run.FontSize = TitleFontSize2;run.FontWeight = System.Windows.FontWeights.Bold; text.Inlines.Add(run);
            // Note and subtitle runs are added only when their text is non-empty; with the single
            // empty strings set above, neither run is added.
            if (noteParts[0] != "") { run = new System.Windows.Documents.Run(); run.Text = separatorText + " " + noteParts[0]; run.FontFamily = Fonts.TextFamily11; run.FontSize = TitleFontSize2; run.FontWeight = System.Windows.FontWeights.Bold; text.Inlines.Add(run); }
            if (subtitleParts[0] != "") { run = new System.Windows.Documents.Run(); run.Text = " " + subtitleParts[0]; run.FontFamily = Fonts.TextFamily11; run.FontSize = SmallFontSize2+1; text.Inlines.Add(run); }
            table.Children.Add(text);

            System.Windows.Controls.Border rule;
            // A thin rule at the bottom of row 3 separates the subtitle from the table body.
            rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0); rule.CornerRadius = new System.Windows.CornerRadius(LeoPrinting.cornerRadius); rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom; System.Windows.Controls.Grid.SetRow(rule, row); System.Windows.Controls.Grid.SetColumn(rule, 0);
            System.Windows.Controls.Grid.SetColumnSpan(rule, 9); table.Children.Add(rule);
            // Three unit strings shown, separated by colons, in the unit row for every chart type
            // other than 0.
            string[] localUnits; localUnits = new string[] { "jk", "d", "fo" };
            // Adds 24 body rows, three bands of eight (time header, unit row, six degree rows),
            // for 28 rows in all. row then moves to 4, the first body row, and blockStart marks
            // the top of the current band.
            for (int i = 0; i < 24; i++) { table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); }  row++; blockStart = row;
            text = new System.Windows.Controls.TextBlock(); text.FontSize = SmallFontSize2; text.FontFamily = Fonts.TextFamily06; text.FontWeight = System.Windows.FontWeights.Bold; text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(text, row); System.Windows.Controls.Grid.SetColumn(text, 0); text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // Column 0 of the first band's header row gets entry 1 of the split PanchHMS resource;
            // the later bands leave that cell empty.
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center; text.Text = ChartData.SplitResourceText(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1]; table.Children.Add(text);
           
            // A fresh SetClass replaces the one used for the label and is filled with fixed birth
            // data; only its latitude is then overwritten with Latitudes[0], so the table depends
            // on that latitude and these constants, not on a user's chart.
            settings = new SetClass();
            settings.DOB.StrToDtType("01/01/2001"); settings.TOB.StrToTmType("00:00:00"); settings.Latitude.StrToLatLongType("00:00N"); settings.Longitude.StrToLatLongType("82:30E"); settings.Zone.StrToLatLongType("82:30E"); settings.City = "Delhi"; settings.Country = "India"; settings.TCor = 0;
            // ActiveSet is cleared and then set to this settings object before SetAstroData and
            // the report call run; it is not set back afterwards.
            settings.Latitude.StrToLatLongType(Latitudes[0]);GlobalFunction.ActiveSet = null; GlobalFunction.ActiveSet = settings;
            Astronomy.SetAstroData();
            // The date is rebuilt from the settings date string, giving a DtType that holds the
            // same fixed date.
            date.StrToDtType(settings.DOB.DateToStr());
            // ascDegrees is read once per degree cell, 3*8*6 = 144 reads in order, and ascTimes
            // once per column at every sixth index, up to index 138, so it needs at least 139
            // entries.
            double[] ascTimes = null, ascDegrees = null; panchang.CallAscTableReportForPrint(date, out ascTimes, out ascDegrees);

            // valueIndex advances only after a degree cell, so column j of band k reads its time
            // from ascTimes[(k*8 + j - 1)*6]: band 0 column 2 reads index 6, band 1 column 1 reads
            // 48.
            int valueIndex=0;
            // k walks the three bands and j the eight value columns; col copies j as the grid
            // column.
            for (int k = 0; k < 3; k++)
            {
                for (int j = 1; j < 9; j++)
                {
                    col = j;
                    text = new System.Windows.Controls.TextBlock();
                    text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    System.Windows.Controls.Grid.SetRow(text, row); System.Windows.Controls.Grid.SetColumn(text, col);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    // The raw time is formatted by FormatMinuteSecondRounded and parsed back into
                    // a TmType; only its Hour part is printed, followed by the first
                    // TimeUnitLabels entry in a smaller font.
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center; caption = helpers.FormatMinuteSecondRounded(ascTimes[valueIndex]); time.StrToTmType(caption);
                    run = new System.Windows.Documents.Run(time.Hour + " "); run.FontSize = CellFontSize; run.FontWeight = System.Windows.FontWeights.Bold; run.FontFamily = Fonts.TextFamily25; text.Inlines.Add(run);
                    run = new System.Windows.Documents.Run(); run.Text = TimeUnitLabels[0]; run.FontSize = SmallFontSize2; run.FontWeight = System.Windows.FontWeights.Bold; run.FontFamily = Fonts.TextFamily05; text.Inlines.Add(run);
                    table.Children.Add(text);
                    // Rules along the top and bottom edges of the header row span all nine
                    // columns; they are added on each column's pass.
                    rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);rule.CornerRadius = new System.Windows.CornerRadius(LeoPrinting.cornerRadius); rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                    rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;rule.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    System.Windows.Controls.Grid.SetRow(rule, row); System.Windows.Controls.Grid.SetColumn(rule, 0);System.Windows.Controls.Grid.SetColumnSpan(rule, 9); table.Children.Add(rule);
                    rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0); rule.CornerRadius = new System.Windows.CornerRadius(LeoPrinting.cornerRadius); rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom; System.Windows.Controls.Grid.SetRow(rule, row); System.Windows.Controls.Grid.SetColumn(rule, 0);
                    System.Windows.Controls.Grid.SetColumnSpan(rule, 9); table.Children.Add(rule);
                    // Moves to the unit row under the header.
                    row++; 
                    
                    // Chart type 0 shows the fixed pattern s : o : ' with o and ' as half-size
                    // superscripts; every other type shows the three local unit strings.
                    if (ChartType == 0)
                    {
                        text = new System.Windows.Controls.TextBlock(); text.FontSize = CellFontSize; text.FontFamily = Fonts.TextFamily25; text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        System.Windows.Controls.Grid.SetRow(text, row); System.Windows.Controls.Grid.SetColumn(text, col);
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center; 
                        run = new System.Windows.Documents.Run("s  :  "); run.BaselineAlignment = System.Windows.BaselineAlignment.Center; run.FontSize = CellFontSize; run.FontWeight = System.Windows.FontWeights.Bold; run.FontFamily = Fonts.TextFamily25; text.Inlines.Add(run);
                        run = new System.Windows.Documents.Run("o"); run.BaselineAlignment = System.Windows.BaselineAlignment.Superscript; run.FontSize = CellFontSize * 0.5; run.FontWeight = System.Windows.FontWeights.Bold; run.FontFamily = Fonts.TextFamily25; text.Inlines.Add(run);
                        run = new System.Windows.Documents.Run("  :  "); run.BaselineAlignment = System.Windows.BaselineAlignment.Center; run.FontSize = CellFontSize; run.FontWeight = System.Windows.FontWeights.Bold; run.FontFamily = Fonts.TextFamily25; text.Inlines.Add(run);
                        run = new System.Windows.Documents.Run("'"); run.BaselineAlignment = System.Windows.BaselineAlignment.Superscript; run.FontSize = CellFontSize * 0.5; run.FontWeight = System.Windows.FontWeights.Bold; run.FontFamily = Fonts.TextFamily25; text.Inlines.Add(run);
                        table.Children.Add(text);
                    }
                    else
                    {
                        text = new System.Windows.Controls.TextBlock(); text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        System.Windows.Controls.Grid.SetRow(text, row); System.Windows.Controls.Grid.SetColumn(text, col);
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        run = new System.Windows.Documents.Run();  run.Text = localUnits[0]; run.FontSize = SmallFontSize2-1; run.FontWeight = System.Windows.FontWeights.Bold; run.FontFamily = Fonts.TextFamily06; text.Inlines.Add(run);
                        run = new System.Windows.Documents.Run(" : "); run.FontSize = CellFontSize-1; run.FontWeight = System.Windows.FontWeights.Bold; run.FontFamily = Fonts.TextFamily25; text.Inlines.Add(run);
                        run = new System.Windows.Documents.Run(); run.Text =  localUnits[1];run.FontSize = SmallFontSize2 - 1;run.FontWeight = System.Windows.FontWeights.Bold; run.FontFamily = Fonts.TextFamily06; text.Inlines.Add(run);
                        run = new System.Windows.Documents.Run(" : "); run.FontSize = CellFontSize - 1; run.FontWeight = System.Windows.FontWeights.Bold; run.FontFamily = Fonts.TextFamily25; text.Inlines.Add(run);
                        run = new System.Windows.Documents.Run(); run.Text = localUnits[2]; run.FontSize = SmallFontSize2 - 1; run.FontWeight = System.Windows.FontWeights.Bold; run.FontFamily = Fonts.TextFamily06; text.Inlines.Add(run);
                        table.Children.Add(text);
                    }
                    // Six degree rows per column, each taking the next ascDegrees entry.
                    for (int step = 0; step < 6; step++)
                    {
                        row++;
                        // Only column 1 also writes the row label in column 0, step times ten,
                        // zero-padded to two digits: steps 0 to 5 print 00, 10, 20, 30, 40, 50.
                        if(col==1){ text = new System.Windows.Controls.TextBlock(); text.FontSize = CellFontSize; text.FontFamily = Fonts.TextFamily25; text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                            System.Windows.Controls.Grid.SetRow(text, row); System.Windows.Controls.Grid.SetColumn(text, 0);
                            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            text.VerticalAlignment = System.Windows.VerticalAlignment.Center; text.Text = string.Format("{0:D2}" , (step *10) );
                            table.Children.Add(text);}
                        // Degree cells use TextColor, while headers use HeaderColor and the row
                        // labels use DegreeColor.
                        caption = helpers.FormatZodiacPosition(ascDegrees[valueIndex]); valueIndex++; text = new System.Windows.Controls.TextBlock(); text.FontSize = CellFontSize; text.FontFamily = Fonts.TextFamily25; text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(text, row); System.Windows.Controls.Grid.SetColumn(text, col);
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center; text.Text = caption;
                        table.Children.Add(text);
                    }
                   // Column 1 also draws the right edge of column 0. Like the per-column rule
                   // below, it spans from blockStart to the current row: the band's eight rows,
                   // since row - blockStart + 1 = 8.
                   if (col == 1) { rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0.25, 0, 0, 0); rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch; System.Windows.Controls.Grid.SetRow(rule, blockStart); System.Windows.Controls.Grid.SetColumn(rule, 0);
                        System.Windows.Controls.Grid.SetRowSpan(rule, row - blockStart + 1); table.Children.Add(rule); }
                    rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0.25, 0, 0, 0); rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch; System.Windows.Controls.Grid.SetRow(rule, blockStart); System.Windows.Controls.Grid.SetColumn(rule, col);
                    // After columns 1 to 7, row goes back to blockStart so the next column fills
                    // the same band rows; after column 8 it stays on the band's last row.
                    System.Windows.Controls.Grid.SetRowSpan(rule, row - blockStart + 1); table.Children.Add(rule);if (col < 8) { row = blockStart; }
                }
                // Steps past the finished band; after three bands, row is 4 + 24 = 28 and
                // blockStart equals it.
                row++; blockStart = row; 
            }
            // A heavier rule on the top edge of row 2 separates the title from the subtitle.
            rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0); rule.CornerRadius = new System.Windows.CornerRadius(LeoPrinting.cornerRadius); rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); rule.HorizontalAlignment= System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Top; System.Windows.Controls.Grid.SetRow(rule, 2);System.Windows.Controls.Grid.SetColumn(rule, 0);
            System.Windows.Controls.Grid.SetColumnSpan(rule, 9); table.Children.Add(rule);
            // The closing rule is set on row + 1 = 29, beyond the 28 rows; a WPF Grid puts an
            // out-of-range row index in its last row, so the rule sits at the bottom of the table.
            rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0.5); rule.CornerRadius = new System.Windows.CornerRadius(LeoPrinting.cornerRadius); rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom; System.Windows.Controls.Grid.SetRow(rule, row+1); System.Windows.Controls.Grid.SetColumn(rule, 0);
            System.Windows.Controls.Grid.SetColumnSpan(rule, 9); table.Children.Add(rule);
            // Without a frame, side rules are drawn instead: one on the left from row 2 down, and
            // one set on column 14, which a WPF Grid places in its last column.
            if (!framed)
            {
                rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0.5, 0, 0.5, 0); rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch; System.Windows.Controls.Grid.SetRow(rule, 2); System.Windows.Controls.Grid.SetColumn(rule, 0);
                System.Windows.Controls.Grid.SetRowSpan(rule, row + 1); table.Children.Add(rule);
                rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0.5, 0, 0.5, 0);rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch; System.Windows.Controls.Grid.SetRow(rule, 2); System.Windows.Controls.Grid.SetColumn(rule, 14);
                System.Windows.Controls.Grid.SetRowSpan(rule, row + 1); table.Children.Add(rule);
            }
            System.Windows.Controls.Border frame;
            // When framed is true, the frame gets a 1-unit edge and the shared corner radius;
            // otherwise it is only a container with no visible edge.
            frame = new System.Windows.Controls.Border();if (framed) { frame.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1); frame.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); frame.CornerRadius = new System.Windows.CornerRadius(LeoPrinting.cornerRadius); };
            // The four helper calls add more rules to the table, using ruleRow 9 and the final row
            // count. Then table goes into frame, frame into viewbox, viewbox into host, and host
            // is appended to Page.
            ruleRow = 9; AddVerticalRules(ref table,4, row + 1, ruleRow); AddRowRules(ref table,new int[]{1,2,3}, ruleRow+1, 3); AddRangeRowRules(ref table,5, ruleRow + 1, row); AddVerticalRulesAt(ref table,3, new int[] { 17, 20, 23 }, 1); frame.Child = table; viewbox.Child = frame; host.Children.Add(viewbox); Page.Children.Add(host);
        // Puts back the ayanamsa index saved before the calculation.
        GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
        }
	}
}
