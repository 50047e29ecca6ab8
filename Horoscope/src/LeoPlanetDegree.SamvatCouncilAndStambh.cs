/*
 * Renders two mundane tables into ChartGrid as a two-column grid of bordered TextBlocks, with
 * labels on the left and values from mundaneTable on the right, and routes clicks on those cells
 * to the enclosing FrmShow for a prediction. Each Disp_ method rebuilds the grid from scratch,
 * reading the shared fields resources, fontSettings, SignIndex, mundaneTable and SelectedRowNo.
 * Every clickable cell carries an integer Tag. The click handlers turn that Tag back into a
 * mundaneTable row index, store SelectedRowNo as that row plus one, and pass that row's columns to
 * CallSamvatsarChartPrediction. Highlighting is decided only while building, so a new selection
 * shows only after the grid is rebuilt.
 */
using System;

using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Resources;
using System.Data;
using DallaRa;


namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Builds the council table: thirteen labels in column 0 and their values in column 1, one
        /// grid row per mundaneTable row. Each cell's Tag encodes the row for
        /// myBdr2_PreviewMouseLeftButtonDown. The cell whose row + 1 equals SelectedRowNo gets the highlight
        /// background.
        /// </summary>
        private void Disp_SamvatCouncil()
        {
            try
            {
                // All children, rows and columns are removed first, so a rebuild does not stack
                // new cells over the old ones.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                // hj is the grid row counter; it is incremented before each use, so the first cell
                // lands in row 0.
                int hj = -1;

                // Thirteen rows, one per label in TableLabels: three heads and ten council names.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                // Each template is expanded once per index: MundaneLeftHead supplies entries 0 to
                // 2 and CouncilNm entries 0 to 9. A template with fewer segments throws here, and
                // the catch below reports it.
                TableLabels = new string[] { GlobalState.ExpandTemplateSegments(resources.GetString("MundaneLeftHead"), ref  resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("MundaneLeftHead"), ref  resources)[1], GlobalState.ExpandTemplateSegments(resources.GetString("MundaneLeftHead"), ref  resources)[2], 
                    GlobalState.ExpandTemplateSegments(resources.GetString("CouncilNm"), ref  resources)[0],  GlobalState.ExpandTemplateSegments(resources.GetString("CouncilNm"), ref  resources)[1], GlobalState.ExpandTemplateSegments(resources.GetString("CouncilNm"), ref  resources)[2],  GlobalState.ExpandTemplateSegments(resources.GetString("CouncilNm"), ref  resources)[3],
                    GlobalState.ExpandTemplateSegments(resources.GetString("CouncilNm"), ref  resources)[4], GlobalState.ExpandTemplateSegments(resources.GetString("CouncilNm"), ref  resources)[5],  GlobalState.ExpandTemplateSegments(resources.GetString("CouncilNm"), ref  resources)[6],  GlobalState.ExpandTemplateSegments(resources.GetString("CouncilNm"), ref  resources)[7], 
                    GlobalState.ExpandTemplateSegments(resources.GetString("CouncilNm"), ref  resources)[8], GlobalState.ExpandTemplateSegments(resources.GetString("CouncilNm"), ref  resources)[9] };
                // jj is the running Tag shared by both columns. Labels get 0 to 12, then value
                // cells continue from 13, so the value cell for mundaneTable row r carries Tag 13
                // + r.
                int jj = 0;

                for (int j = 0; j < TableLabels.Length; j++)
                {
                    Border myBdr = new Border();
                    // Each cell draws its top, left and right edges and only the last one adds a
                    // bottom, so neighbouring rows share a single line.
                    if (j < TableLabels.Length - 1)
                        myBdr.BorderThickness = new Thickness(1, 1, 1, 0);
                    else myBdr.BorderThickness = new Thickness(1, 1, 1, 1);
                    myBdr.BorderBrush = Brushes.Blue;

                    // SelectedRowNo is row index + 1, so a selected row lights up in both columns.
                    if (SelectedRowNo == j + 1)
                        myBdr.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                    myBdr.Tag = jj;
                    myBdr.PreviewMouseLeftButtonDown += myBdr2_PreviewMouseLeftButtonDown;


                    // Only council labels (index 3 and up) show a hand cursor, which matches the
                    // handler: it asks for a prediction only for label Tags 3 to 12.
                    if (j > 2)
                    {
                        myBdr.Cursor = Cursors.Hand;
                    }

                    jj = jj + 1;
                    hj = hj + 1;
                    TextBlock myTxt = new TextBlock();
                    myTxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    myTxt.FontSize = fontSettings.TextSize21;
                    myTxt.FontFamily = fontSettings.TextFamily21;
                    if (j > 2) { myTxt.FontStyle = FontStyles.Italic; }
                    Grid.SetRow(myBdr, hj);
                    Grid.SetColumn(myBdr, 0);
                    myTxt.HorizontalAlignment = HorizontalAlignment.Left;
                    myTxt.Text = TableLabels[j];
                    myBdr.Child = myTxt;
                    ChartGrid.Children.Add(myBdr);
                }
                // Signs 0 and 11 get the full TextSize23 and every other sign gets it three points
                // smaller. In the council table this size is used only by the row 0 value.
                if (SignIndex == 0 || SignIndex == 11)
                    TextFontSize = (int)fontSettings.TextSize23;
                else TextFontSize = (int)(fontSettings.TextSize23 - 3);


                // Rows 0 to 2 of the value column are built one by one because each reads its
                // Value differently: row 0 is shown as raw text, while rows 1 and 2 are indices
                // into resource lists.
                Border myBdr1 = new Border();
                if (SelectedRowNo == 1) myBdr1.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                // Tag 13 goes to the row 0 value, but the handler acts only on Tags above 13.
                // Clicking this cell changes the stored selection without asking for a prediction,
                // and it gets no hand cursor. Its left thickness is 0 because the label cell
                // already draws the shared edge.
                myBdr1.Tag = jj; myBdr1.PreviewMouseLeftButtonDown += myBdr2_PreviewMouseLeftButtonDown; jj = jj + 1; myBdr1.BorderThickness = new Thickness(0, 1, 1, 0);
                // hj is reset to 0 so the value column starts again at the top row, beside the
                // first label.
                myBdr1.BorderBrush = Brushes.Blue; hj = 0; TextBlock myTxt1 = new TextBlock(); myTxt1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                myTxt1.FontSize = TextFontSize; myTxt1.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(myBdr1, hj); Grid.SetColumn(myBdr1, 1); myTxt1.HorizontalAlignment = HorizontalAlignment.Left;
                myTxt1.Text = mundaneTable.Rows[0]["Value"].ToString();
                myBdr1.Child = myTxt1; ChartGrid.Children.Add(myBdr1);

                Border myBdr2 = new Border();
                if (SelectedRowNo == 2) myBdr2.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                myBdr2.Tag = jj; myBdr2.PreviewMouseLeftButtonDown += myBdr2_PreviewMouseLeftButtonDown; myBdr2.Cursor = Cursors.Hand; jj = jj + 1; myBdr2.BorderThickness = new Thickness(0, 1, 1, 0);
                myBdr2.BorderBrush = Brushes.Blue; hj = hj + 1; TextBlock myTxt2 = new TextBlock(); myTxt2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                myTxt2.FontSize = fontSettings.TextSize23; myTxt2.FontFamily = fontSettings.TextFamily23; myTxt2.FontStyle = FontStyles.Italic;
                Grid.SetRow(myBdr2, hj); Grid.SetColumn(myBdr2, 1); myTxt2.HorizontalAlignment = HorizontalAlignment.Left;
                // Row 1's Value must convert to an integer index within the expanded SamvatsarNm
                // list; an index out of range throws and is reported by the catch.
                myTxt2.Text = GlobalState.ExpandTemplateSegments(resources.GetString("SamvatsarNm"), ref resources)[Convert.ToInt32(mundaneTable.Rows[1]["Value"])];
                myBdr2.Child = myTxt2; ChartGrid.Children.Add(myBdr2);

                Border myBdr3 = new Border();
                if (SelectedRowNo == 3) myBdr3.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                myBdr3.Tag = jj; myBdr3.PreviewMouseLeftButtonDown += myBdr2_PreviewMouseLeftButtonDown; myBdr3.Cursor = Cursors.Hand; jj = jj + 1; myBdr3.BorderThickness = new Thickness(0, 1, 1, 0);
                myBdr3.BorderBrush = Brushes.Blue; hj = hj + 1; TextBlock myTxt3 = new TextBlock(); myTxt3.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                myTxt3.FontSize = fontSettings.TextSize23; myTxt3.FontFamily = fontSettings.TextFamily23; myTxt3.FontStyle = FontStyles.Italic;
                Grid.SetRow(myBdr3, hj); Grid.SetColumn(myBdr3, 1); myTxt3.HorizontalAlignment = HorizontalAlignment.Left;
                // Row 2 works the same way, indexing the expanded SamvatsarLord list.
                myTxt3.Text = GlobalState.ExpandTemplateSegments(resources.GetString("SamvatsarLord"), ref resources)[Convert.ToInt32(mundaneTable.Rows[2]["Value"])];
                myBdr3.Child = myTxt3; ChartGrid.Children.Add(myBdr3);

                // Rows 3 onward are council entries. Each value is an index into the expanded
                // MundaneDayLord list, and its Tag of 13 + j leads the handler back to row j.
                for (byte j = 3; j < mundaneTable.Rows.Count; j++)
                {
                    Border myBdr0 = new Border();
                    // The last mundaneTable row closes the column with a bottom edge.
                    if (j < mundaneTable.Rows.Count - 1)
                        myBdr0.BorderThickness = new Thickness(0, 1, 1, 0);
                    else myBdr0.BorderThickness = new Thickness(0, 1, 1, 1);
                    myBdr0.BorderBrush = Brushes.Blue;
                    if (SelectedRowNo == j + 1)
                        myBdr0.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);

                    myBdr0.Tag = jj; myBdr0.PreviewMouseLeftButtonDown += myBdr2_PreviewMouseLeftButtonDown; 
                    myBdr0.Cursor = Cursors.Hand; jj = jj + 1; hj = hj + 1; TextBlock myTxt01 = new TextBlock(); 
                    myTxt01.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    myTxt01.FontSize = fontSettings.TextSize23; myTxt01.FontFamily = fontSettings.TextFamily23; myTxt01.FontStyle = FontStyles.Italic;
                    Grid.SetRow(myBdr0, hj); Grid.SetColumn(myBdr0, 1); myTxt01.HorizontalAlignment = HorizontalAlignment.Left;
                    myTxt01.Text = GlobalState.ExpandTemplateSegments(resources.GetString("MundaneDayLord"), ref resources)[Convert.ToInt32(mundaneTable.Rows[j]["Value"])];
                    myBdr0.Child = myTxt01; ChartGrid.Children.Add(myBdr0);
                }



            }
            catch (Exception ex)
            {
                // Any failure while building, such as a missing resource or a bad index, is shown
                // in a message box with the method name appended. The grid keeps whatever cells
                // were added before the error.
                MessageBox.Show(ex.Message + "Disp_SamvatCouncil()");
            }
        }

        /// <summary>
        /// Turns a clicked tag back into a mundaneTable row and asks FrmShow for the prediction.
        /// The SelectedRowNo set here is only used to highlight on the next call to a Disp_ method.
        /// </summary>
        private void myBdr2_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var myBdr = (Border)sender;
            // SelectedRowNo is set before any branch, so even a heading click changes the stored selection.
            int ij = Convert.ToInt32(myBdr.Tag); SelectedRowNo = ij + 1;
            // The parent FrmShow is found by walking up from this control, and the prediction
            // request goes through it.
            FrmShow FrmPar = ArrayHelpers.FindAncestor<FrmShow>(this);

            // Tags above 13 belong to value cells, and subtracting 13 gives the mundaneTable row.
            // For example, Tag 16 becomes row 3 and SelectedRowNo 4, so the next rebuild
            // highlights row 3 in both columns. This path passes mode 1 with a zero day number and
            // the row's pResult.
            if (ij > 13)
            { ij = Convert.ToInt32(Math.Abs(13 - ij)); SelectedRowNo = ij + 1; FrmPar.CallSamvatsarChartPrediction(1, 0, Convert.ToInt32(mundaneTable.Rows[ij]["pResult"]), Convert.ToInt32(mundaneTable.Rows[ij]["CouncilNo"]), Convert.ToString(mundaneTable.Rows[ij]["TableName"]), Convert.ToString(mundaneTable.Rows[ij]["ColumnName"])); return; }

            // Tags 3 to 12 are council label cells, whose Tag equals their row index; they pass
            // mode 0 with the row's DayNum. Tags 0 to 2 and Tag 13 match neither branch, so they
            // only leave SelectedRowNo at Tag + 1.
            if (ij > 2 && ij < 13)
            { FrmPar.CallSamvatsarChartPrediction(0, Convert.ToDouble(mundaneTable.Rows[ij]["DayNum"]), Convert.ToInt32(mundaneTable.Rows[ij]["pResult"]), Convert.ToInt32(mundaneTable.Rows[ij]["CouncilNo"]), Convert.ToString(mundaneTable.Rows[ij]["TableName"]), Convert.ToString(mundaneTable.Rows[ij]["ColumnName"])); return; }
        }

        /// <summary>
        /// Builds the stambh table: one label per StambhaNm segment in column 0, and each
        /// mundaneTable row's Value as a percentage in column 1; only the label cells respond to
        /// clicks.
        /// </summary>
        private void Disp_Stambh()
        {
            try
            {

                ChartGrid.Children.Clear(); ChartGrid.RowDefinitions.Clear(); ChartGrid.ColumnDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                int hj = -1;

                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                // Every segment of StambhaNm becomes a label, so the number of labels follows the
                // resource rather than a fixed count.
                TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("StambhaNm"), ref  resources);
                int jj = 0;

                for (int j = 0; j < TableLabels.Length; j++)
                {
                    Border myBdr = new Border();
                    if (j < TableLabels.Length - 1)
                        myBdr.BorderThickness = new Thickness(1, 1, 1, 0);
                    else myBdr.BorderThickness = new Thickness(1, 1, 1, 1);
                    myBdr.BorderBrush = Brushes.Blue;
                    if (SelectedRowNo == j + 1) myBdr.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                    // Label Tags start at 0 and equal the label's index, which
                    // myBdr3_PreviewMouseLeftButtonDown uses directly as the mundaneTable row.
                    // Label i must therefore line up with row i.
                    myBdr.Tag = jj; myBdr.PreviewMouseLeftButtonDown += myBdr3_PreviewMouseLeftButtonDown; myBdr.Cursor = Cursors.Hand; jj = jj + 1;
                    hj = hj + 1;
                    TextBlock myTxt = new TextBlock(); myTxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    myTxt.FontSize = fontSettings.TextSize21; myTxt.FontFamily = fontSettings.TextFamily21; myTxt.FontStyle = FontStyles.Italic;
                    Grid.SetRow(myBdr, hj); Grid.SetColumn(myBdr, 0); myTxt.HorizontalAlignment = HorizontalAlignment.Left; myTxt.Text = TableLabels[j];
                    myBdr.Child = myTxt; ChartGrid.Children.Add(myBdr);

                }

                // The counters restart so value cells sit beside the labels from row 0. Their Tags
                // also start at 0, but no click handler or hand cursor is attached to them.
                hj = -1;
                jj = 0;
                if (SignIndex == 0 || SignIndex == 11)
                    TextFontSize = (int)fontSettings.TextSize23;
                else TextFontSize = (int)(fontSettings.TextSize23 - 3);


                for (byte j = 0; j < mundaneTable.Rows.Count; j++)
                {
                    Border myBdr0 = new Border();
                    if (j < mundaneTable.Rows.Count - 1)
                        myBdr0.BorderThickness = new Thickness(0, 1, 1, 0);
                    else myBdr0.BorderThickness = new Thickness(0, 1, 1, 1);
                    myBdr0.BorderBrush = Brushes.Blue; myBdr0.Tag = jj; jj = jj + 1;
                    // Both columns test SelectedRowNo against j + 1, so a clicked label highlights
                    // its value cell as well.
                    if (SelectedRowNo == j + 1) myBdr0.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                    hj = hj + 1; TextBlock myTxt01 = new TextBlock();
                    myTxt01.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    myTxt01.FontSize = TextFontSize; myTxt01.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(myBdr0, hj); Grid.SetColumn(myBdr0, 1); myTxt01.HorizontalAlignment = HorizontalAlignment.Left;
                    // Value is shown with two decimals and a percent sign, so 45.5 becomes
                    // "45.50%". Both the parse and the format follow the current culture's decimal
                    // separator.
                    myTxt01.Text = string.Format("{0:f2}", Convert.ToDouble(mundaneTable.Rows[j]["Value"])) + "%";
                    myBdr0.Child = myTxt01; ChartGrid.Children.Add(myBdr0);

                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "Disp_SamvatCouncil()");
            }

        }

        /// <summary>
        /// Sends the clicked stambh row to the parent form in mode 1 with a zero day number. The
        /// Tag is used as the row index unchanged, and SelectedRowNo = Tag + 1 matches the
        /// highlight test in Disp_Stambh.
        /// </summary>
        private void myBdr3_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var myBdr = (Border)sender;
            int ij = Convert.ToInt32(myBdr.Tag); SelectedRowNo = ij + 1;
            FrmShow FrmPar = ArrayHelpers.FindAncestor<FrmShow>(this);

            // Unlike the council handler, the third argument comes from the row's Strength column
            // rather than pResult.
            FrmPar.CallSamvatsarChartPrediction(1, 0, Convert.ToInt32(mundaneTable.Rows[ij]["Strength"]), Convert.ToInt32(mundaneTable.Rows[ij]["CouncilNo"]), Convert.ToString(mundaneTable.Rows[ij]["TableName"]), Convert.ToString(mundaneTable.Rows[ij]["ColumnName"]));
        }

    }
}
