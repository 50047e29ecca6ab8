/*
 * Builds two tables in ChartGrid, one for Ardra entry and one for Rohini, each with a column of
 * resource-loaded headings beside a column of values read from the rows of mundaneTable, and
 * handles clicks on their cells. Each Display method wipes the grid's children, rows and columns
 * and rebuilds everything, so it can be called again whenever the data or the selection changes.
 * The shared SelectedRowNo field links building and clicking: the click handlers set it, and the
 * next rebuild paints the matching heading and value cells with ThemeColor04. Some clicks also ask
 * the enclosing FrmShow for a prediction through CallSamvatsarChartPrediction, passing a mode
 * number plus values taken from the clicked row.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Data;
using DallaRa;
using System.Resources;

using System.Data.SQLite;

namespace Horoscope
    {
    /// <summary>
    /// Interaction logic for PlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
        {
        /// <summary>
        /// Lays out seven rows. Headings in column 0 get tags from 0 upward in label order, and the
        /// value cells in column 1 continue that count, so with seven labels their tags run 7 to
        /// 13. HeadLeftClicked relies on that numbering. Value rows 0 to 2 are shown as text, while
        /// rows 3 to 6 hold indexes into name arrays.
        /// </summary>
        void DisplayArdraEntry()
            {
            try
                {
                // Clearing the children, rows and columns together lets the method rebuild from
                // scratch. Without the definition clears, each call would append more rows and
                // columns to the ones already there.
                ChartGrid.Children.Clear(); ChartGrid.RowDefinitions.Clear(); ChartGrid.ColumnDefinitions.Clear();
                
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition ( ));

                // One grid row for each of the seven mundaneTable rows shown. The value cells
                // below fill rows 0 to 6.
                for (int R = 0; R < 7; R++)
                    ChartGrid.RowDefinitions.Add(new RowDefinition ( ));

                // The ArdraLeftHead resource is expanded into one entry per heading. The loop
                // makes one heading cell per entry, so the entry count sets both the number of
                // heading rows and the first value-cell tag.
                TableLabels = 
                    GlobalState.ExpandTemplateSegments( resources.GetString("ArdraLeftHead"), ref resources );

                int RowIndex = -1, ItemIndex = 0;
                for (int R = 0 ; R < TableLabels.Length; R++)
                    {
                    Border bd = new Border();
                    // Every heading but the last leaves out its bottom border, so stacked cells
                    // share a single line. The last heading closes the column with a bottom edge.
                    if (R < TableLabels.Length - 1)
                        bd.BorderThickness = new Thickness(1, 1, 1, 0);
                    else
                        bd.BorderThickness = new Thickness(1, 1, 1, 1);
                    bd.BorderBrush = Brushes.Blue;

                    // SelectedRowNo is 1-based, so SelectedRowNo 3 highlights the third row. The same value
                    // highlights the matching right cell below.
                    if (SelectedRowNo == R + 1) bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                    
                    // The tag records the cell's place in click order, and HeadLeftClicked turns
                    // it back into a row number.
                    bd.Tag = ItemIndex;
                    bd.PreviewMouseLeftButtonDown +=
                        new MouseButtonEventHandler(HeadLeftClicked);

                    // Heading 5 is the only heading that HeadLeftClicked sends for a prediction,
                    // so it alone gets the hand cursor here and italic text below.
                    if (R == 5) bd.Cursor = System.Windows.Input.Cursors.Hand;

                    ++ItemIndex;

                    // RowIndex starts at -1, so this pre-increment puts the first heading in row
                    // 0.
                    ++RowIndex;
                    TextBlock tx = new TextBlock();
                    tx.Foreground =  new SolidColorBrush ( GlobalState.FontScheme.ThemeColor05 );
                    tx.FontSize = fontSettings.TextSize21;
                    tx.FontFamily = 
                        fontSettings.TextFamily21;

                    if (R == 5) tx.FontStyle = FontStyles.Italic;

                    Grid.SetRow(bd, RowIndex); Grid.SetColumn(bd, 0);

                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    tx.Text = TableLabels[R];
                    bd.Child = tx;   // <---- add

                    ChartGrid.Children.Add(bd);
                    }

                // This sets the font size for the first three value cells. It is TextSize23 when
                // SignIndex is 0 or 11 and three points less otherwise. The cast truncates, so a
                // TextSize23 of 20.6 gives 20 in the first case and 17 in the second.
                if (SignIndex == 0 || SignIndex == 11)
                    TextFontSize = (int)fontSettings.TextSize23;
                else
                    TextFontSize = (int)(fontSettings.TextSize23 - 3);

                // cel1 takes the next tag after the headings, which is 7 with seven labels.
                // HeadLeftClicked only acts on tags above 7 or equal to 5, so a click here only
                // sets SelectedRowNo, to 8.
                Border cel1 = new Border();
                if (SelectedRowNo == 1) cel1.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);

                cel1.Tag = ItemIndex;
                cel1.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(HeadLeftClicked);
                ItemIndex++;
                // Value cells have no left border, because the heading cell beside them already
                // draws that edge.
                cel1.BorderThickness = new Thickness(0, 1, 1, 0);
                cel1.BorderBrush = Brushes.Blue;

                // 1st block ----------
                RowIndex = 0;
                TextBlock tx1 = new TextBlock();
                tx1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tx1.FontSize = TextFontSize;
                tx1.FontFamily = fontSettings.TextFamily25;

                Grid.SetRow(cel1, RowIndex); Grid.SetColumn(cel1, 1);
                tx1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                // Rows 0 to 2 show their Value column as plain text. mundaneTable needs at least
                // seven rows, or the row indexing throws and the catch below reports it.
                tx1.Text = mundaneTable.Rows[0]["Value"].ToString();

                cel1.Child = tx1;               // <---- add

                ChartGrid.Children.Add(cel1);

                // 2nd block ------------
                Border cel2 = new Border();
                if (SelectedRowNo == 2) cel2.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);

                cel2.Tag = ItemIndex;
                cel2.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(HeadLeftClicked);
                // The hand cursor marks the value cells whose tags are above 7, which
                // HeadLeftClicked turns into prediction requests.
                cel2.Cursor = System.Windows.Input.Cursors.Hand;
                ItemIndex++;
                cel2.BorderThickness = new Thickness(0, 1, 1, 0);
                cel2.BorderBrush = Brushes.Blue;

                RowIndex++;
                TextBlock tx2 = new TextBlock();
                tx2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tx2.FontSize = TextFontSize;
                tx2.FontFamily =
                    fontSettings.TextFamily25;

                tx2.FontStyle = FontStyles.Italic;

                Grid.SetRow(cel2, RowIndex); Grid.SetColumn(cel2, 1);
                tx2.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tx2.Text = mundaneTable.Rows[1]["Value"].ToString();

                cel2.Child = tx2;               // <---- add

                ChartGrid.Children.Add(cel2);

                // 3th block ----------
                Border cel3 = new Border();
                if (SelectedRowNo == 3) cel3.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);

                cel3.Tag = ItemIndex;
                cel3.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(HeadLeftClicked);
                cel3.Cursor = System.Windows.Input.Cursors.Hand;
                ItemIndex++;
                cel3.BorderThickness = new Thickness(0, 1, 1, 0);
                cel3.BorderBrush = Brushes.Blue;

                RowIndex++;
                TextBlock tx3 = new TextBlock();
                tx3.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tx3.FontSize = TextFontSize;
                tx3.FontFamily = fontSettings.TextFamily25;
                tx3.FontStyle = FontStyles.Italic;

                Grid.SetRow(cel3, RowIndex); Grid.SetColumn(cel3, 1);
                tx3.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tx3.Text = mundaneTable.Rows[2]["Value"].ToString();

                cel3.Child = tx3;               // <---- add

                ChartGrid.Children.Add(cel3);

                /// 4th row below lage ----
                Border cel4 = new Border();
                if (SelectedRowNo == 4) cel4.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                cel4.BorderThickness = new Thickness(0, 1, 1, 0);
                cel4.BorderBrush = Brushes.Blue;

                cel4.Tag = ItemIndex;
                cel4.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(HeadLeftClicked);
                cel4.Cursor = System.Windows.Input.Cursors.Hand;
                ItemIndex++;

                RowIndex++;
                TextBlock tx4 = new TextBlock();
                tx4.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                // The index-based rows use the fixed TextSize23 and TextFamily23, not the
                // SignIndex-adjusted size used for the first three cells.
                tx4.FontSize = fontSettings.TextSize23;
                tx4.FontFamily = fontSettings.TextFamily23;
                tx4.FontStyle = FontStyles.Italic;

                Grid.SetRow(cel4, RowIndex); Grid.SetColumn(cel4, 1);
                tx4.HorizontalAlignment = HorizontalAlignment.Left;
                // Row 3's Value is a zero-based index into NakshatraNames3, so a Value of 4 shows
                // NakshatraNames3[4].
                tx4.Text = this.NakshatraNames3 [ Convert.ToInt32 ( mundaneTable.Rows[3]["Value"] ) ];

                cel4.Child = tx4;               // <---- add

                ChartGrid.Children.Add(cel4);

                Border cel5 = new Border();
                if (SelectedRowNo == 5) cel5.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);

                cel5.Tag = ItemIndex;
                cel5.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(HeadLeftClicked);
                cel5.Cursor = System.Windows.Input.Cursors.Hand;

                ItemIndex++;
                cel5.BorderThickness = new Thickness(0, 1, 1, 0);
                cel5.BorderBrush = Brushes.Blue;

                RowIndex++;
                TextBlock tx5 = new TextBlock();
                tx5.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tx5.FontSize = fontSettings.TextSize23;
                tx5.FontFamily = fontSettings.TextFamily23;
                tx5.FontStyle = FontStyles.Italic;

                Grid.SetRow(cel5, RowIndex); Grid.SetColumn(cel5, 1);
                tx5.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                // Row 4's Value is likewise a zero-based index into YogaNames.
                tx5.Text = this.YogaNames [ Convert.ToInt32 ( mundaneTable.Rows[4]["Value"] ) ];

                cel5.Child = tx5;               // <---- add
                ChartGrid.Children.Add(cel5);

                Border cel6 = new Border();
                if (SelectedRowNo == 6) cel6.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);

                cel6.Tag = ItemIndex;
                cel6.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(HeadLeftClicked);
                cel6.Cursor = System.Windows.Input.Cursors.Hand;

                ItemIndex++;
                cel6.BorderThickness = new Thickness(0, 1, 1, 0);
                cel6.BorderBrush = Brushes.Blue;

                RowIndex++;
                TextBlock tx6 = new TextBlock();
                tx6.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tx6.FontSize = fontSettings.TextSize23;
                tx6.FontFamily = fontSettings.TextFamily23;
                tx6.FontStyle = FontStyles.Italic;

                Grid.SetRow(cel6, RowIndex); Grid.SetColumn(cel6, 1);
                tx6.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                // RasiNames is read one-based: a Value of 1 shows RasiNames[0] and 12 shows
                // RasiNames[11]. A Value of 0 gives index -1 and throws.
                tx6.Text = this.RasiNames [ Convert.ToInt32 ( mundaneTable.Rows[5]["Value"] ) - 1 ];

                cel6.Child = tx6;               // <---- add
                ChartGrid.Children.Add(cel6);

                Border cel7 = new Border();
                if (SelectedRowNo == 7) cel7.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);

                cel7.Tag = ItemIndex;
                cel7.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(HeadLeftClicked);
                cel7.Cursor = System.Windows.Input.Cursors.Hand;

                ItemIndex++;
                // The last value cell adds a bottom border to match the last heading.
                cel7.BorderThickness = new Thickness(0, 1, 1, 1);
                cel7.BorderBrush = Brushes.Blue;

                RowIndex++;
                TextBlock tx7 = new TextBlock();
                tx7.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tx7.FontSize = fontSettings.TextSize23;
                tx7.FontFamily = fontSettings.TextFamily23;
                tx7.FontStyle = FontStyles.Italic;

                Grid.SetRow(cel7, RowIndex); Grid.SetColumn(cel7, 1);
                tx7.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                // Row 6's Value is a zero-based index into ajat.
                tx7.Text = this.ajat [ Convert.ToInt32 ( mundaneTable.Rows[6]["Value"] ) ];

                cel7.Child = tx7;               // <---- add
                ChartGrid.Children.Add(cel7);

                }
            catch (Exception Ex)
                {
                // Any failure, such as a missing row or an out-of-range index, stops the build
                // partway. Cells already added stay in the grid, and the message ends with the
                // method name.
                MessageBox.Show(Ex.Message + "Disp_ArdraEntry()");
                }
            }

        /// <summary>
        /// Handles clicks for the Ardra table. The tag identifies the cell: 0 to 6 are headings and
        /// 7 to 13 are values. SelectedRowNo is set here, and the highlight appears the next time the table
        /// is built.
        /// </summary>
        void HeadLeftClicked(object sender, MouseButtonEventArgs e)
            {
            // The tag is the click-order number set when the table was built. Adding one gives the
            // 1-based SelectedRowNo directly for heading tags 0 to 6.
            int indx = Convert.ToInt32(((Border)sender).Tag);
            SelectedRowNo = indx + 1;
            // Prediction requests go through the nearest FrmShow that contains this control.
            FrmShow win = ArrayHelpers.FindAncestor<FrmShow>(this);

            // Value cells are mapped back to their mundaneTable row. For example, tag 10 gives row
            // 3 and SelectedRowNo 4, so both the heading and the value of the fourth row are highlighted.
            // Value tags 8 to 13 cover rows 1 to 6, and each asks for a prediction by IndexVal,
            // TableName and ColumnName.
            if (indx > 7)
                {
                // Since indx is above 7 here, the absolute value equals indx minus 7. For example,
                // tag 13 gives row 6, the ajat row.
                indx = Convert.ToInt32 ( Math.Abs(7 - indx) );
                SelectedRowNo = indx + 1;
                // Mode 1 passes the row's IndexVal with its TableName and ColumnName and leaves
                // the day number at 0.
                win.CallSamvatsarChartPrediction(1, 0, Convert.ToInt32(mundaneTable.Rows[indx]["IndexVal"]), 0,
                Convert.ToString(mundaneTable.Rows[indx]["TableName"]), Convert.ToString(mundaneTable.Rows[indx]["ColumnName"]));
                }
            else if (indx == 5)
                {
                // Heading tag 5, the italic heading with the hand cursor, asks for a mode 0
                // prediction. It uses DayNum and IndexVal from mundaneTable row 5, whose value
                // cell shows a sign name. Because this is an else branch, it is only reached for
                // tags up to 7.
                win.CallSamvatsarChartPrediction(0, Convert.ToDouble(mundaneTable.Rows[indx]["DayNum"]), Convert.ToInt32(mundaneTable.Rows[indx]["IndexVal"]), 0,
                Convert.ToString(mundaneTable.Rows[indx]["TableName"]), Convert.ToString(mundaneTable.Rows[indx]["ColumnName"]));
                }
            return;
            }

        /// <summary>
        /// Disp_Rohini
        /// </summary>
        void DisplayRohini()
            {
            try
                {
                // Rebuilds the grid as the Rohini table. Headings from RohiniLeftHead go in column
                // 0, value cells for mundaneTable rows 0 to 4 go in column 1, and a closing cell
                // spans both columns to show rohiniText. Only the headings get a click handler,
                // HeadLeft2Clicked.
                ChartGrid.Children.Clear(); ChartGrid.RowDefinitions.Clear(); ChartGrid.ColumnDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                // Six rows: five for the data rows and one for the full-width rohiniText cell.
                for ( int R = 0 ; R < 6 ; R++) ChartGrid.RowDefinitions.Add(new RowDefinition());

                TableLabels = GlobalState.ExpandTemplateSegments
                    (resources.GetString("RohiniLeftHead"), ref resources);

                int RowIndex = -1, ItemIndex = 0;
                for (int R = 0 ; R < TableLabels.Length; R++)
                    {
                    Border bd = new Border();
                    if (R < TableLabels.Length - 1)
                        bd.BorderThickness = new Thickness(1, 1, 1, 0);
                    else
                        bd.BorderThickness = new Thickness(1, 1, 1, 1);
                    bd.BorderBrush = Brushes.Blue;

                    // SelectedRowNo is 1-based, as in the Ardra table, and the value cells below
                    // test the same number. A heading click therefore highlights both sides of its
                    // row on the next build.
                    if (SelectedRowNo == R + 1) bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);

                    bd.Tag = ItemIndex;
                    bd.PreviewMouseLeftButtonDown +=
                        new MouseButtonEventHandler(HeadLeft2Clicked);

                    // Headings 2 and 3 are the only ones HeadLeft2Clicked sends for a prediction,
                    // so they alone get the hand cursor here and italic text below.
                    if (R > 1 && R < 4)
                        bd.Cursor = System.Windows.Input.Cursors.Hand;

                    ++ItemIndex;

                    ++RowIndex;

                    TextBlock tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    tx.FontSize = fontSettings.TextSize21;
                    tx.FontFamily = fontSettings.TextFamily21;

                    if (R > 1) if (R < 4) tx.FontStyle = FontStyles.Italic;

                    Grid.SetRow(bd, RowIndex); Grid.SetColumn(bd, 0);

                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                    tx.Text = TableLabels[R];

                    bd.Child = tx;   // <---- add

                    ChartGrid.Children.Add(bd);
                    }

                // This applies the same SignIndex rule as the Ardra table. Here it sets the size
                // of value cells 1 and 2 only.
                if (SignIndex == 0 || SignIndex == 11)
                    TextFontSize = (int)fontSettings.TextSize23;
                else
                    TextFontSize = (int)(fontSettings.TextSize23 - 3);

                // Resetting ItemIndex makes the value-cell tags run 0 to 5, the same numbers as
                // the headings. No click handler is attached to these cells, so the tags are only
                // stored.
                ItemIndex = 0;

                Border cel1 = new Border();
                if (SelectedRowNo == 1) cel1.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);

                cel1.Tag = ItemIndex; ItemIndex++;
                cel1.BorderThickness = new Thickness(0, 1, 1, 0);
                cel1.BorderBrush = Brushes.Blue;

                RowIndex = 0;
                TextBlock tx1 = new TextBlock();
                tx1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tx1.FontSize = TextFontSize;
                tx1.FontFamily = fontSettings.TextFamily25;

                Grid.SetRow(cel1, RowIndex); Grid.SetColumn(cel1, 1);
                tx1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                // Rows 0 and 1 show their Value column as plain text.
                tx1.Text = mundaneTable.Rows[0]["Value"].ToString();

                cel1.Child = tx1;               // <---- add

                ChartGrid.Children.Add(cel1);

                Border cel2 = new Border();
                if (SelectedRowNo == 2) cel2.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);

                cel2.Tag = ItemIndex; ItemIndex++;
                cel2.BorderThickness = new Thickness(0, 1, 1, 0);
                cel2.BorderBrush = Brushes.Blue;

                RowIndex++;
                TextBlock tx2 = new TextBlock();
                tx2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tx2.FontSize = TextFontSize;
                tx2.FontFamily =
                    fontSettings.TextFamily25;

                Grid.SetRow(cel2, RowIndex); Grid.SetColumn(cel2, 1);
                tx2.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                tx2.Text = mundaneTable.Rows[1]["Value"].ToString();

                cel2.Child = tx2;               // <---- add

                ChartGrid.Children.Add(cel2);

                Border cel3 = new Border();
                if (SelectedRowNo == 3) cel3.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);

                cel3.Tag = ItemIndex; ItemIndex++;
                cel3.BorderThickness = new Thickness(0, 1, 1, 0);
                cel3.BorderBrush = Brushes.Blue;

                RowIndex++;
                TextBlock tx3 = new TextBlock();
                tx3.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                // From this cell on, the fixed TextSize23 and TextFamily23 are used instead of the
                // SignIndex-adjusted size.
                tx3.FontSize = fontSettings.TextSize23;
                tx3.FontFamily = 
                    fontSettings.TextFamily23;

                Grid.SetRow(cel3, RowIndex); Grid.SetColumn(cel3, 1);
                tx3.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                // RasiNames is read one-based here too, so a Value of 1 shows RasiNames[0].
                tx3.Text = this.RasiNames[Convert.ToInt32(mundaneTable.Rows[2]["Value"]) - 1];

                cel3.Child = tx3;               // <---- add

                ChartGrid.Children.Add(cel3);

                /// 4th row below lage ----
                Border cel4 = new Border();
                if (SelectedRowNo == 4) cel4.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                cel4.BorderThickness = new Thickness(0, 1, 1, 0);
                cel4.BorderBrush = Brushes.Blue;

                cel4.Tag = ItemIndex; ItemIndex++;

                RowIndex++;
                TextBlock tx4 = new TextBlock();
                tx4.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tx4.FontSize = fontSettings.TextSize23;
                tx4.FontFamily =
                    fontSettings.TextFamily23;

                Grid.SetRow(cel4, RowIndex); Grid.SetColumn(cel4, 1);
                tx4.HorizontalAlignment = HorizontalAlignment.Left;

                // Row 3's Value is a zero-based index into the list expanded from the RohiniNm
                // resource. That list is expanded again on every build.
                tx4.Text =
                    GlobalState.ExpandTemplateSegments
                        (resources.GetString("RohiniNm") ,
                        ref resources) [ Convert.ToInt32 ( mundaneTable.Rows [ 3 ][ "Value" ] ) ];

                cel4.Child = tx4;               // <---- add

                ChartGrid.Children.Add(cel4);

                Border cel5 = new Border();
                if (SelectedRowNo == 5) cel5.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                
                cel5.Tag = ItemIndex; ItemIndex++;
                // This value cell closes column 1 with a bottom border, because the cell below
                // spans both columns.
                cel5.BorderThickness = new Thickness(0, 1, 1, 1);
                cel5.BorderBrush = Brushes.Blue;

                RowIndex++;
                TextBlock tx5 = new TextBlock();
                tx5.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tx5.FontSize = fontSettings.TextSize23;
                tx5.FontFamily = 
                    fontSettings.TextFamily23;

                Grid.SetRow(cel5, RowIndex); Grid.SetColumn(cel5, 1);
                tx5.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                // Row 4's Value is a zero-based index into the list expanded from the
                // RohiniResidence resource.
                tx5.Text =
                    GlobalState.ExpandTemplateSegments
                        (resources.GetString("RohiniResidence"),
                        ref resources) [ Convert.ToInt32 ( mundaneTable.Rows [ 4 ][ "Value" ] ) ];

                cel5.Child = tx5;               // <---- add
                ChartGrid.Children.Add(cel5);

                Border cel6 = new Border();
                if (SelectedRowNo == 6) cel6.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);

                cel6.Tag = ItemIndex; ItemIndex++;
                // No top border, because the row above already draws that line.
                cel6.BorderThickness = new Thickness(1, 0, 1, 1);
                cel6.BorderBrush = Brushes.Blue;

                RowIndex++;
                TextBlock tx6 = new TextBlock();
                // The closing text uses its own colour and size, TextSize24, set apart from the
                // data rows.
                tx6.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor25);
                tx6.FontSize = fontSettings.TextSize24;
                // The font family follows the same SignIndex test as TextFontSize: TextFamily11
                // when SignIndex is 0 or 11, and TextFamily27 otherwise.
                if (SignIndex == 0 || SignIndex == 11)
                    tx6.FontFamily = fontSettings.TextFamily11;
                else
                    tx6.FontFamily = fontSettings.TextFamily27;

                Grid.SetRow(cel6, RowIndex); Grid.SetColumn(cel6, 0);
                // Starting at column 0 and spanning both columns lets rohiniText run under the
                // headings and the values alike.
                Grid.SetColumnSpan(cel6, 2);
                tx6.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tx6.Text = rohiniText;

                cel6.Child = tx6;               // <---- add
                ChartGrid.Children.Add(cel6);
                }
            catch (Exception Ex)
                {
                // On any failure the build stops partway, and the cells already added stay in the
                // grid.
                MessageBox.Show(Ex.Message + "Disp_ArdraEntry()");
                }
            }

        /// <summary>
        /// Handles clicks for the Rohini headings. SelectedRowNo is set to the 1-based row for the next
        /// highlight. Tag 3 asks for a prediction with mode 2 and no table data. Tag 2 asks for one
        /// by the DayNum in mundaneTable row 2. Other tags only move the highlight.
        /// </summary>
        void HeadLeft2Clicked(object sender, MouseButtonEventArgs e)
            {
            // For this table the tags are the heading positions 0 to 5, so adding one gives the
            // 1-based row directly.
            int indx = Convert.ToInt32(((Border)sender).Tag);
            SelectedRowNo = indx + 1;
            FrmShow win = ArrayHelpers.FindAncestor<FrmShow>(this);

            // The two tests cannot both match, so one click sends at most one prediction request.
            if (indx == 3)
                {
                // Mode 2 is sent with every other argument zero or empty, so nothing is read from
                // mundaneTable.
                win.CallSamvatsarChartPrediction(2, 0, 0, 0, "", "");
                }
            if (indx == 2)
                {
                // Tag 2 is the heading for mundaneTable row 2, whose value shows a sign name. Only
                // that row's DayNum is passed, with the index and names left empty.
                win.CallSamvatsarChartPrediction(0, Convert.ToDouble(mundaneTable.Rows[indx]["DayNum"]), 0, 0, "", "");
                }

            return;
            }
        }
          }       
