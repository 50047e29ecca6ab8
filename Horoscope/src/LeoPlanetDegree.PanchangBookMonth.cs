/*
 * Builds a month-long panchang table inside ChartGrid and, alongside it, a tab-separated text copy
 * in ExportText. BuildPanchangGrid4 first gives panchang its name arrays and calls
 * PanchangMonthWise, which returns the tithi lists through out parameters. Every other cell is
 * read from Hashtable fields keyed by row index 0 to RowCount - 1. The layout has 19 columns: a
 * title row, header rows 1 to 4, then one row per index, with a heading row inserted whenever the
 * subLordIndices value changes. One-pixel GridSplitters draw the ruling lines, and each grid cell
 * has a matching ExportText append in the same column order.
 */
using System;
using System.Resources;
using System.Text;
using System.Windows.Controls;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Rebuilds ChartGrid and ExportText from scratch, starting from BirthDate. The steps must
        /// run in this order. The name arrays go to panchang before PanchangMonthWise runs. The
        /// header block must exist before the data loop, because the loop's Row and r counters
        /// continue from the header's last row. The closing divider loop after the data loop
        /// depends on the final value of Row.
        /// </summary>
        private void BuildPanchangGrid4()
        {
            // A new StringBuilder on every call, so no export text from an earlier build survives.
            // Appends below mirror the grid cells: a tab after each cell, "\r\n" at the end of
            // each grid row, and runs of tabs to step over columns that stay empty in a header
            // row.
            ExportText = new StringBuilder();

            // Children, rows and columns are all cleared before anything is added. Without this, a
            // second call would stack a second table onto the first and the column count would
            // grow past 19.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            int Row, Col;

            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            // Nineteen equal star-width columns. In data rows, from the left, they hold: date,
            // weekday label, EventNotes value, DegreeValues text, agnivaasaDurations value,
            // nakshatra label and Degrees2 value, yoga label and EndDegrees value, karan label and
            // Longitudes2 value, two times, sunriseReportTable value, rasi label and
            // MoonRasiDegrees value, firstLabelTable, moonDetailTable, and the tithi list in
            // column 18.
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            // Col must equal the number of ColumnDefinitions added above. It is the span of every
            // full-width element and the exclusive upper bound of the vertical-divider loops,
            // which therefore run over columns 1 to 18.
            Col = 19;
            // All five tables are passed as out arguments, so PanchangMonthWise has to assign each
            // one, and the objects created here are replaced by what it returns. Of these,
            // lTithiList and lTithiEndDtHashTab are later read by consecutive integer keys 0, 1, 2
            // in the tithi column.
            System.Collections.Hashtable lTithiList = new System.Collections.Hashtable();
            System.Collections.Hashtable lTithiEndDtHashTab = new System.Collections.Hashtable();
            System.Collections.Hashtable lTithiEndTmHashTab = new System.Collections.Hashtable();
            System.Collections.Hashtable lNakshatraEndDtHashTable = new System.Collections.Hashtable();
            System.Collections.Hashtable lNakshatraEndTmHashTable = new System.Collections.Hashtable();

            // SignIndex chooses where panchang's name arrays come from. Value 1 uses arrays held
            // as fields of this control. Any other value loads new arrays from the ResourceManager
            // returned by GlobalState.SetLanguageByIndex(0). SignIndex is also passed to
            // PanchangMonthWise, and further down it picks font sizes and the tithi text format.
            if (SignIndex == 1)
            {
                panchang.SetKaranNm = KaranaNames2;
                panchang.SetNakshatraNm = NakshatraNames2;
                panchang.SetRasiNm = RasiNames;
                panchang.SetRasiNm3 = RasiNames3;
                panchang.SetYogaNm = YogaNames;
            }
            else
            {
                // ExpandTemplateSegments splits each resource string into a string array. The same
                // ResourceManager variable is passed by ref to each call, so if the helper
                // replaces it, the next call uses the replacement.
                ResourceManager languageResources = GlobalState.SetLanguageByIndex(0);
                string[] karanNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroKaranNm"), ref languageResources);
                string[] nakshatraNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroNakshatraNm3"), ref languageResources);
                string[] rasiNames3 = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroRasiNm3"), ref languageResources);
                string[] rasiNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroRasiNm"), ref languageResources);
                string[] yogaNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroYogaNm"), ref languageResources);

                panchang.SetKaranNm = karanNames;

                panchang.SetNakshatraNm = nakshatraNames;

                panchang.SetRasiNm = rasiNames;
                panchang.SetRasiNm3 = rasiNames3;
                panchang.SetYogaNm = yogaNames;
            }

            panchang.FillSubEventFlag = false;
            // Runs only after every Set…Nm property and FillSubEventFlag have been assigned on
            // panchang. If this call is moved earlier, it runs with whatever values panchang's
            // properties held from the previous build.
            panchang.PanchangMonthWise(BirthDate, "PanchangBook", 1, out lTithiList, out lTithiEndDtHashTab, out lTithiEndTmHashTab, out lNakshatraEndDtHashTable, out lNakshatraEndTmHashTable, SignIndex);

            TextBlock textBlock;
            // Row always holds the index of the last RowDefinition added. It starts at -1, and
            // every RowDefinitions.Add is followed by Row++. So the title lands in row 0, the
            // headers in rows 1 to 4 and the data from row 5 on. The later uses of Row - 1 and Row
            // - 4 depend on this pairing.
            Row = -1;

            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            Row++;

            // HeaderLabels is a field that this method reassigns three times. This first array
            // supplies the captions read at indexes 0–2, 4–6 and 8–13 in rows 1 and 2. After the
            // method returns, the field holds the five-entry array built last, not this one.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("PanchRpt3OptNm"), ref resources);
            // These arrays are indexed by values stored in row tables: nakshatraLabels by
            // SignIndexes2, yogaLabels by YogaIndexes, karanLabels by NakshatraIndexes, dayLabels
            // by SignIndexes and rasiLabels by DegreeRows. Each stored value must be a valid index
            // into its array, or the lookup throws IndexOutOfRangeException.
            String[] nakshatraLabels = GlobalState.ExpandTemplateSegments(resources.GetString("NakshatraNm2"), ref resources);
            String[] yogaLabels = GlobalState.ExpandTemplateSegments(resources.GetString("YogaNm2"), ref resources);
            String[] karanLabels = GlobalState.ExpandTemplateSegments(resources.GetString("KaranNm2"), ref resources);
            String[] dayLabels = GlobalState.ExpandTemplateSegments(resources.GetString("DayNm2"), ref resources);
            String[] rasiLabels = GlobalState.ExpandTemplateSegments(resources.GetString("RasiNm2"), ref resources);

            CalculationHelpers.UpdateFebruaryDays(BirthDate.Year);

            // MonthDays is indexed directly by the month number 1–12, unlike DBMonthNm below,
            // which takes Month - 1. UpdateFebruaryDays for BirthDate.Year is called just before
            // this read. nrows1 counts the days from BirthDate.Day through the end of the month.
            // For example, a 30-day month with Day 12 gives 30 - 12 + 1 = 19, and the title then
            // reads "12-19 ".
            int nrows = CalculationHelpers.MonthDays[BirthDate.Month];
            int nrows1 = nrows - BirthDate.Day + 1;

            // SignIndex 0 and 11 keep the full TextSize21 for numeric runs; every other value uses
            // 3 points less. numberFontSize is a field and is overwritten with a TextSize23-based
            // value before the data rows.
            if (SignIndex == 0 || SignIndex == 11)
            {
                numberFontSize = (int)fontSettings.TextSize21;
            }
            else
            {
                numberFontSize = (int)(fontSettings.TextSize21 - 3);
            }

            // The title is one TextBlock built from several Runs, so numbers can use TextFamily25
            // at numberFontSize while words use TextFamily21. It spans all Col columns of row 0
            // and is added to ChartGrid only after its last Run exists.
            textBlock = new TextBlock();
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, Col);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

            System.Windows.Documents.Run run1 = new System.Windows.Documents.Run();
            run1.FontFamily = fontSettings.TextFamily25;
            // The screen shows a hyphen between the two numbers, while the export uses
            // LabelSeparator. The year works the same way: the screen uses ", " and the export
            // uses DateSeparator plus a space.
            run1.Text = BirthDate.Day + "-" + nrows1.ToString() + " ";
            run1.FontSize = numberFontSize;
            run1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            textBlock.Inlines.Add(run1);
            ExportText.Append(BirthDate.Day + LabelSeparator + nrows1.ToString() + " ");


            run1 = new System.Windows.Documents.Run();
            run1.FontFamily = fontSettings.TextFamily21;

            // DBMonthNm is expanded twice, once for the Run and once for the export, and both
            // times indexed by Month - 1. So December reads segment 11, and the resource needs at
            // least twelve segments.
            run1.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1];
            run1.FontSize = fontSettings.TextSize21;
            run1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            textBlock.Inlines.Add(run1);
            ExportText.Append(GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1]);

            run1 = new System.Windows.Documents.Run();
            run1.FontFamily = fontSettings.TextFamily25;

            run1.Text = " " + BirthDate.Year + ", ";
            run1.FontSize = numberFontSize;
            run1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            textBlock.Inlines.Add(run1);
            ExportText.Append(" " + BirthDate.Year + DateSeparator + " ");

            // Scans all RowCount indexes of charanTable and adds a KaranaNames entry only when the
            // value differs from the last one added; lAdhik starts at -1. Only consecutive repeats
            // are dropped. Values 3,3,4,4 give KaranaNames[3], LabelSeparator, KaranaNames[4],
            // LabelSeparator. Values 3,4,3 give three names.
            string strDesc = "";
            int lAdhik = -1;
            for (int i = 0; i < RowCount; i++)
            {
                if (charanTable.Contains(i))
                {
                    if (lAdhik != Convert.ToInt32(charanTable[i]))
                    {
                        strDesc = strDesc + KaranaNames[Convert.ToInt32(charanTable[i])] + LabelSeparator;
                        lAdhik = Convert.ToInt32(charanTable[i]);
                    }
                }
            }
            // Removes exactly one character to drop the trailing separator, which matches a
            // one-character LabelSeparator. If charanTable holds none of the row keys, strDesc is
            // empty and Substring with length -1 throws ArgumentOutOfRangeException. The two
            // number lists below share this rule.
            strDesc = strDesc.Substring(0, strDesc.Length - 1);

            // Only segment 0 of the "Samvat" resource is used, and it follows the charanTable
            // names inside the same Run.
            strDesc = strDesc + " " + GlobalState.ExpandTemplateSegments(resources.GetString("Samvat"), ref resources)[0] + " ";
            run1 = new System.Windows.Documents.Run();
            run1.FontFamily = fontSettings.TextFamily21;
            run1.Text = strDesc;
            run1.FontSize = fontSettings.TextSize21;
            run1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            textBlock.Inlines.Add(run1);
            ExportText.Append(strDesc);

            strDesc = "";
            lAdhik = -1;

            // Same consecutive-distinct scan as above, but panchangExtraTable1 values are printed
            // as integers instead of being used as name indexes. Rows holding 5,5,6 produce "5",
            // LabelSeparator, "6" after trimming.
            for (int i = 0; i < RowCount; i++)
            {
                if (panchangExtraTable1.Contains(i))
                {
                    if (lAdhik != Convert.ToInt32(panchangExtraTable1[i]))
                    {
                        strDesc = strDesc + Convert.ToInt32(panchangExtraTable1[i]) + LabelSeparator;
                        lAdhik = Convert.ToInt32(panchangExtraTable1[i]);
                    }
                }
            }

            strDesc = strDesc.Substring(0, strDesc.Length - 1);

            run1 = new System.Windows.Documents.Run();
            run1.FontFamily = fontSettings.TextFamily21;
            run1.Text = strDesc;
            run1.FontSize = fontSettings.TextSize21;
            run1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            textBlock.Inlines.Add(run1);
            ExportText.Append(strDesc);

            // The Saka label and a second Samvat label sit between the two number lists. The full
            // title reads: day range, month, year, charanTable names, Samvat label,
            // panchangExtraTable1 numbers, Saka and Samvat labels, panchangExtraTable2 numbers.
            strDesc = " " + GlobalState.ExpandTemplateSegments(resources.GetString("Saka"), ref resources)[0] + " " + GlobalState.ExpandTemplateSegments(resources.GetString("Samvat"), ref resources)[0] + " ";
            run1 = new System.Windows.Documents.Run();
            run1.FontFamily = fontSettings.TextFamily21;
            run1.Text = strDesc;
            run1.FontSize = fontSettings.TextSize21;
            run1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            textBlock.Inlines.Add(run1);
            ExportText.Append(strDesc);

            strDesc = "";
            lAdhik = -1;
            for (int i = 0; i < RowCount; i++)
            {
                if (panchangExtraTable2.Contains(i))
                {
                    if (lAdhik != Convert.ToInt32(panchangExtraTable2[i]))
                    {
                        strDesc = strDesc + Convert.ToInt32(panchangExtraTable2[i]) + LabelSeparator;
                        lAdhik = Convert.ToInt32(panchangExtraTable2[i]);
                    }
                }
            }
            strDesc = strDesc.Substring(0, strDesc.Length - 1);

            run1 = new System.Windows.Documents.Run();
            run1.FontFamily = fontSettings.TextFamily21;
            run1.Text = strDesc;
            run1.FontSize = fontSettings.TextSize21;
            run1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            textBlock.Inlines.Add(run1);

            // Two line breaks end the title in the export. The TextBlock joins the grid only now,
            // after all of its Runs are built.
            ExportText.Append(strDesc + "\r\n\r\n");
            ChartGrid.Children.Add(textBlock);
            // Row 1 starts the header block. A one-pixel GridSplitter anchored to the top of row 1
            // and spanning every column serves as the rule under the title.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            Row++;
            System.Windows.Controls.GridSplitter gp = new System.Windows.Controls.GridSplitter();

            gp.Height = 1;
            gp.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor31);
            gp.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            gp.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            Grid.SetRow(gp, Row);
            Grid.SetColumn(gp, 0);
            Grid.SetColumnSpan(gp, Col);
            ChartGrid.Children.Add(gp);

            // Row 1 captions are placed as follows. HeaderLabels[10] covers columns 11–12 over
            // rows 1–2. HeaderLabels[11] sits in column 13. HeaderLabels[12] covers columns 14–15.
            // HeaderLabels[13] covers columns 16–17 over rows 1–2. Entries 10 and 13 get two time
            // sub-captions each in row 3.
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetRowSpan(textBlock, 2);
            Grid.SetColumn(textBlock, 11);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[10];
            ChartGrid.Children.Add(textBlock);
            // Eleven tabs move the export past columns 0 to 10, which have nothing placed in row
            // 1.
            ExportText.Append("\t\t\t\t\t\t\t\t\t\t\t" + HeaderLabels[10] + "\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            // HeaderLabels[11] has no row span, so it fills only row 1 of column 13.
            // HeaderLabels[8] is later placed in the same column across rows 1–2 and aligned to
            // the bottom, which puts it visually beneath this caption.
            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 13);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[11];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(HeaderLabels[11] + "\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            // HeaderLabels[12] and HeaderLabels[9] pair the same way over columns 14–15. This one
            // sits at the top of row 1, and the other is bottom-aligned across rows 1–2.
            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 14);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[12];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(HeaderLabels[12] + "\t\t");


            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetRowSpan(textBlock, 2);
            Grid.SetColumn(textBlock, 16);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

            textBlock.Text = HeaderLabels[13];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(HeaderLabels[13] + "\r\n");

            // Row 2 holds the captions of the first three columns. It is also the lower half of
            // the two-row captions placed at Row - 1 below.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            Row++;
            strDesc = "";
            byte j;
            // HeaderLabels 0, 1 and 2 go into columns 0, 1 and 2, using the loop byte as both
            // index and column. Their export text is collected in strDesc and appended once.
            for (j = 0; j < 3; j++)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize21;
                textBlock.FontFamily = fontSettings.TextFamily21;
                textBlock.FontWeight = System.Windows.FontWeights.Bold;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, j);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = HeaderLabels[j];
                ChartGrid.Children.Add(textBlock);
                strDesc += HeaderLabels[j] + "\t";
            }
            ExportText.Append(strDesc);

            // Row - 1 is row 1 here, so this caption and the following ones through
            // HeaderLabels[9] fill rows 1–2. The two-column spans over columns 3–4, 5–6, 7–8 and
            // 9–10 each sit above a name column and its ghati column, which get separate captions
            // in row 4. The same lGhatak segment is reused as the first row-4 caption.
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row - 1);
            Grid.SetRowSpan(textBlock, 2);
            Grid.SetColumn(textBlock, 3);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lGhatak"), ref resources)[1];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(GlobalState.ExpandTemplateSegments(resources.GetString("lGhatak"), ref resources)[1] + "\t\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row - 1);
            Grid.SetRowSpan(textBlock, 2);
            Grid.SetColumn(textBlock, 5);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[4];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(HeaderLabels[4] + "\t\t");


            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row - 1);
            Grid.SetRowSpan(textBlock, 2);
            Grid.SetColumn(textBlock, 7);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[5];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(HeaderLabels[5] + "\t\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row - 1);
            Grid.SetRowSpan(textBlock, 2);
            Grid.SetColumn(textBlock, 9);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[6];
            ChartGrid.Children.Add(textBlock);
            // Export positions track the columns: the first three labels end at column 3, and each
            // two-column caption adds two tabs. The four tabs here cover the span of columns 9–10
            // plus columns 11–12, whose captions went on the previous export line, so
            // HeaderLabels[8] lands on column 13.
            ExportText.Append(HeaderLabels[6] + "\t\t\t\t");
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row - 1);
            Grid.SetRowSpan(textBlock, 2);

            Grid.SetColumn(textBlock, 13);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[8];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(HeaderLabels[8] + "\t");


            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row - 1);
            Grid.SetRowSpan(textBlock, 2);
            Grid.SetColumn(textBlock, 14);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[9];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(HeaderLabels[9] + "\t\t");

            // Rule at the bottom of row 2, covering columns 3 through 17 (Col - 4 = 15 columns
            // starting at column 3). It separates the two-row group captions from the sub-captions
            // in rows 3 and 4.
            gp = new System.Windows.Controls.GridSplitter();
            gp.Height = 1;
            gp.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor31);
            gp.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            gp.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

            Grid.SetRow(gp, Row);
            Grid.SetColumn(gp, 3);
            Grid.SetColumnSpan(gp, Col - 4);

            ChartGrid.Children.Add(gp);
            // Second value of HeaderLabels: segments 2 and 1 of "PanchangRiseSet", in that order.
            // They become the two time sub-captions in row 3, under the captions at columns 11–12
            // and 16–17.
            HeaderLabels = new string[]
            {
                GlobalState.ExpandTemplateSegments(resources.GetString("PanchangRiseSet"),
                    ref resources)[2],GlobalState.ExpandTemplateSegments(resources.GetString("PanchangRiseSet"),
                    ref resources)[1]
            };

            ExportText.Append("\r\n");

            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            Row++;

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 11);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(textBlock);
            // Eleven tabs again skip the empty columns 0 to 10. After the second label, four tabs
            // step from column 13 to column 16.
            ExportText.Append("\t\t\t\t\t\t\t\t\t\t\t" + HeaderLabels[0] + "\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 12);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[1];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(HeaderLabels[1] + "\t\t\t\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 16);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(HeaderLabels[0] + "\t");


            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 17);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[1];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(HeaderLabels[1] + "\t");

            // Third and final value of HeaderLabels: five name captions for row 4, placed at
            // columns 3, 5, 7, 9 and 14. This array is what the field still holds after the method
            // returns.
            HeaderLabels = new string[]{
                GlobalState.ExpandTemplateSegments(resources.GetString("lGhatak"), ref resources)[1],
                GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangNakshatra"), ref resources)[3],
                GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[0],
                GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[10],
                GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[7]
            };

            // GhatiLabels[0] and [1], joined with a space, form the unit caption repeated over the
            // value columns of row 4: columns 4, 6, 8, 10–13 and 15–17.
            GhatiLabels = new string[]{GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[1],GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[2]};

            ExportText.Append("\r\n");

            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            Row++;
            // Row-4 captions use the normal weight, unlike the bold captions in rows 1 to 3.
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 3);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(textBlock);
            // Three tabs skip columns 0–2, which have no row-4 caption. From here on, each caption
            // is followed by exactly one tab, so the export keeps one field per column.
            ExportText.Append("\t\t\t" + HeaderLabels[0] + "\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 4);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 5);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[1];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(HeaderLabels[1] + "\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 6);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 7);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[2];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(HeaderLabels[2] + "\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 8);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 9);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[3];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(HeaderLabels[3] + "\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 10);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 11);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 12);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 13);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 14);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[4];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(HeaderLabels[4] + "\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 15);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 16);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(textBlock, Row);
            Grid.SetColumn(textBlock, 17);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            // Segment 4 of "PrnPanchRpt4" heads the tithi column. Row - 4 is row 0 at this point,
            // so with a row span of 4 this caption fills column 18 from row 0 through row 3.
            strDesc = GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRpt4"), ref resources)[4];
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize21;
            textBlock.FontFamily = fontSettings.TextFamily21;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);


            Grid.SetRow(textBlock, Row - 4);
            Grid.SetRowSpan(textBlock, 4);

            Grid.SetColumn(textBlock, 18);

            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = strDesc;
            ChartGrid.Children.Add(textBlock);
            // In the export, this caption comes after the row-4 captions on the same line,
            // preceded by three tabs, rather than on an earlier header line.
            ExportText.Append("\t\t\t" + strDesc + "\t\t");

            // Rule at the bottom of row 4 across all columns, closing the header block.
            gp = new System.Windows.Controls.GridSplitter();
            gp.Height = 1;
            gp.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor31);
            gp.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            gp.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;


            Grid.SetRow(gp, Row);
            Grid.SetColumn(gp, 0);
            Grid.SetColumnSpan(gp, Col);

            ChartGrid.Children.Add(gp);

            // Vertical dividers for the header block. A one-pixel GridSplitter aligned to the left
            // edge of column c draws the line between c and c - 1, for c from 1 to 18. Column 15
            // is skipped, so no line ever separates columns 14 and 15.
            int r = 1, c;
            for (c = 1; c < Col; c++)
            {
                if (c != 15)
                {
                    gp = new System.Windows.Controls.GridSplitter();
                    gp.Width = 1;

                    // Columns whose left edge starts a header group get a line from row 1 in
                    // ThemeColor31. The others (4, 6, 8, 10, 12 and 17) fall inside a two-column
                    // caption, so their line starts at row 3, below that caption, in ThemeColor33.
                    if (c < 4 || c == 5 || c == 7 || c == 9 || c == 11 || c == 13 || c == 14 || c == 16 || c == 18)
                    {
                        r = 1;
                        gp.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor31);
                    }
                    else
                    {
                        r = 3;
                        gp.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor33);
                    }
                    gp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    gp.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                    Grid.SetRow(gp, r);
                    Grid.SetColumn(gp, c);
                    // The span runs from r down to the last row. With Row at 4, r = 1 gives 4 rows
                    // (rows 1–4), and r = 3 gives 2 rows (rows 3–4).
                    Grid.SetRowSpan(gp, Row + 1 - r);

                    ChartGrid.Children.Add(gp);
                }
            }

            // From here, r marks the first row of the current data section, starting at row 5.
            // Each section-closing divider loop draws from r down to Row, and r moves past each
            // section heading.
            r = Row + 1;

            strDesc = "";
            lAdhik = -1;

            // Same SignIndex rule as in the title, now based on TextSize23 for the numeric data
            // cells.
            if (SignIndex == 0 || SignIndex == 11)
            {
                numberFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                numberFontSize = (int)(fontSettings.TextSize23 - 3);
            }

            // Cursor state for the tithi column. lval is the next key to read from lTithiList and
            // lTithiEndDtHashTab. strDesc1 holds the end-date string of the group being collected.
            // lDt is that string parsed, so its Day can be compared with each row's date. lval1
            // holds the last date value printed, so a date and weekday show only on the first row
            // of each day.
            string strDesc1 = String.Empty;
            int lval = 0;
            int lval1 = 0;
            DtType lDt = new DtType();

            // When the end-date table is empty, lDt keeps its default state and strDesc1 stays
            // empty.
            if (lTithiEndDtHashTab.Count > 0)
            {
                strDesc1 = lTithiEndDtHashTab[lval].ToString();
                lDt.StrToDtType(strDesc1);
            }

            // Adds one data row per index 0 to RowCount - 1. Every row table is keyed by this
            // index, and a missing key leaves the matching cell blank.
            for (int i = 0; i < RowCount; i++)
            {
                // A change in the subLordIndices value starts a new section. The previous
                // section's column lines are closed, a rule is drawn, and a heading row is
                // inserted before the data row. An index that is absent from subLordIndices never
                // starts a section.
                if (subLordIndices.Contains(i))
                {
                    if (lAdhik != Convert.ToInt32(subLordIndices[i]))
                    {
                        lAdhik = Convert.ToInt32(subLordIndices[i]);

                        // For every section after the first, draws column dividers from r, the
                        // first row after the previous heading, through Row, its last data row,
                        // again skipping column 15. For example, a heading in row 5 gives r = 6,
                        // and a last data row of 35 gives a span of 30 rows. At index 0 nothing
                        // comes before, so nothing is closed.
                        if (i > 0)
                        {
                            for (int l = 1; l < Col; l++)
                            {
                                if (l != 15)
                                {
                                    gp = new System.Windows.Controls.GridSplitter();
                                    gp.Width = 1;
                                    gp.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor33);
                                    gp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    gp.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                                    Grid.SetRow(gp, r);
                                    Grid.SetColumn(gp, l);
                                    Grid.SetRowSpan(gp, Row + 1 - r);

                                    ChartGrid.Children.Add(gp);
                                }
                            }
                        }

                        // Rule under the last row before the heading, which is either row 4 of the
                        // header or the last data row of the previous section.
                        gp = new System.Windows.Controls.GridSplitter();
                        gp.Height = 1;
                        gp.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor31);
                        gp.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        gp.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

                        Grid.SetRow(gp, Row);
                        Grid.SetColumn(gp, 0);
                        Grid.SetColumnSpan(gp, Col);

                        ChartGrid.Children.Add(gp);

                        ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        Row++;

                        ExportText.Append("\r\n\r\n");
                        // The heading text is the MonthNames entry chosen by charanTable[i], then
                        // the YogaNames2 entry chosen by subLordIndices[i], then segment 3 of
                        // "PanchRpt3OptNm". charanTable is read without a Contains check. A
                        // missing key yields null, which Convert.ToInt32 turns into 0.
                        strDesc = MonthNames[Convert.ToInt32(charanTable[i])] + " " + YogaNames2[Convert.ToInt32(subLordIndices[i])] + " " + GlobalState.ExpandTemplateSegments(resources.GetString("PanchRpt3OptNm"), ref resources)[3];
                        // && binds tighter than ||, so the bracketed marker is added for
                        // jainReportTable 1 with subLordIndices 0, or for jainReportTable 2 with
                        // subLordIndices 1. Any other pair, such as 1 with 1, gets no marker.
                        if (Convert.ToInt32(jainReportTable[i]) == 1 && Convert.ToInt32(subLordIndices[i]) == 0 || Convert.ToInt32(jainReportTable[i]) == 2 && Convert.ToInt32(subLordIndices[i]) == 1)
                        {
                            strDesc = strDesc + " (" + GlobalState.ExpandTemplateSegments(resources.GetString("AstroAdhikNm"), ref resources)[1] + ")";
                        }

                        textBlock = new TextBlock();
                        textBlock.FontSize = fontSettings.TextSize22;
                        textBlock.FontFamily = fontSettings.TextFamily22;
                        textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);

                        Grid.SetRow(textBlock, Row);
                        Grid.SetColumn(textBlock, 0);
                        Grid.SetColumnSpan(textBlock, Col);

                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textBlock.Text = strDesc;

                        ChartGrid.Children.Add(textBlock);
                        ExportText.Append("\t\t\t" + strDesc + "\r\n");

                        gp = new System.Windows.Controls.GridSplitter();
                        gp.Height = 1;
                        gp.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor31);
                        gp.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        gp.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

                        Grid.SetRow(gp, Row);
                        Grid.SetColumn(gp, 0);
                        Grid.SetColumnSpan(gp, Col);

                        ChartGrid.Children.Add(gp);
                        // r moves to the row after the heading. The next divider span then starts
                        // below it, and the heading row stays undivided across all columns.
                        r = Row + 1;
                    }
                }
                // A data row is added for every index, whether or not a heading was just inserted.
                // The grid therefore gets RowCount data rows plus one row per section heading.
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                Row++;
                AddHorizontalSeparatorsFrom(ref ChartGrid, Row, Col + 1, Row + 1);

                // Starts this row's export line. Each cell append below ends with a tab, except
                // the tithi column, which is appended without one and only on rows where it has
                // text.
                ExportText.Append("\r\n");

                // Column 0 shows the date only when it differs from lval1, which is updated in the
                // weekday step. Take rows 0 and 1, both dated 5 and both with SignIndexes entries:
                // row 0 shows 5 and its weekday, and row 1 shows neither.
                if (DateStrings.Contains(i))
                {
                    if (lval1 != Convert.ToInt32(DateStrings[i]))
                    {
                        strDesc = DateStrings[i].ToString();
                    }
                    else
                    {
                        strDesc = "";
                    }
                }
                else
                {
                    strDesc = "";
                }

                textBlock = new TextBlock();
                textBlock.FontSize = numberFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                ExportText.Append(strDesc + "\t");

                // Looks up the weekday label from dayLabels by the SignIndexes value and updates
                // lval1. DateStrings[i] is read here without a Contains check, and a missing key
                // converts to 0. If a row has a date but no SignIndexes entry, lval1 is not
                // updated, so the next row with the same date prints the date again.
                if (SignIndexes.Contains(i))
                {
                    if (lval1 != Convert.ToInt32(DateStrings[i]))
                    {
                        lval1 = Convert.ToInt32(DateStrings[i]);
                        strDesc = dayLabels[Convert.ToInt32(SignIndexes[i])];
                    }
                    else
                    {
                        strDesc = "";
                    }
                }
                else
                {
                    strDesc = "";
                }

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 1);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                ExportText.Append(strDesc + "\t");

                // EventNotes values pass through Convert.ToInt32 before display. A stored double
                // is rounded to the nearest integer, with halves going to the even neighbour.
                if (EventNotes.Contains(i))
                {
                    strDesc = Convert.ToInt32(EventNotes[i]).ToString();
                }
                else
                {
                    strDesc = "";
                }

                textBlock = new TextBlock();
                textBlock.FontSize = numberFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 2);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                ExportText.Append(strDesc + "\t");

                // Column 3 shows DegreeValues only on rows that also have an agnivaasaDurations
                // entry. A DegreeValues entry on any other row is not shown.
                if (agnivaasaDurations.Contains(i))
                {
                    if (DegreeValues.Contains(i))
                    {
                        strDesc = DegreeValues[i].ToString();
                    }
                    else
                    {
                        strDesc = "";
                    }
                }
                else
                {
                    strDesc = "";
                }

                textBlock = new TextBlock();
                textBlock.FontSize = numberFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 3);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                // The export replaces each ':' with TimeSeparator, while the screen keeps the
                // colon. The same substitution is applied to every formatted value column that
                // follows.
                ExportText.Append(strDesc.Replace(":", TimeSeparator) + "\t");

                strDesc = "";
                // Column 4 has three cases. A nonzero value is formatted by
                // FormatDegreeMinuteSecond, exactly zero shows "---", and a missing key leaves the
                // cell blank. The test is Math.Abs(value) > 0.0, so negative values are formatted
                // as well.
                if (agnivaasaDurations.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(agnivaasaDurations[i])) > 0.0)
                    {
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(agnivaasaDurations[i]), out strDesc);
                    }
                    else
                    {
                        strDesc = "---";
                    }
                }
                else
                {
                    strDesc = "";
                }

                textBlock = new TextBlock();
                textBlock.FontSize = numberFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 4);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                ExportText.Append(strDesc.Replace(":", TimeSeparator) + "\t");

                // Column 5 shows the nakshatra label only when Degrees2 holds a nonzero value for
                // the row and SignIndexes2 has an entry. A zero Degrees2 value blanks both this
                // label and the value in column 6.
                if (Degrees2.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(Degrees2[i])) > 0.0)
                    {
                        if (SignIndexes2.Contains(i))
                        {
                            strDesc = nakshatraLabels[Convert.ToInt32(SignIndexes2[i])];
                        }
                        else
                        {
                            strDesc = "";
                        }
                    }
                    else
                    {
                        strDesc = "";
                    }
                }
                else
                {
                    strDesc = "";
                }


                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 5);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                ExportText.Append(strDesc + "\t");

                strDesc = "";
                if (Degrees2.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(Degrees2[i])) > 0.0)
                    {
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(Degrees2[i]), out strDesc);
                    }
                    else
                    {
                        strDesc = "";
                    }
                }
                else
                {
                    strDesc = "";
                }

                textBlock = new TextBlock();
                textBlock.FontSize = numberFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 6);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                ExportText.Append(strDesc.Replace(":", TimeSeparator) + "\t");

                // The yoga pair in columns 7 and 8 follows the same rule, gated by a nonzero
                // EndDegrees value and, for the label, a YogaIndexes entry.
                if (EndDegrees.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(EndDegrees[i])) > 0.0)
                    {
                        if (YogaIndexes.Contains(i))
                        {
                            strDesc = yogaLabels[Convert.ToInt32(YogaIndexes[i])];
                        }
                        else
                        {
                            strDesc = "";
                        }
                    }
                    else
                    {
                        strDesc = "";
                    }
                }
                else
                {
                    strDesc = "";
                }

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 7);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                ExportText.Append(strDesc + "\t");

                strDesc = "";
                if (EndDegrees.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(EndDegrees[i])) > 0.0)
                    {
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(EndDegrees[i]), out strDesc);
                    }
                    else
                    {
                        strDesc = "";
                    }
                }
                else
                {
                    strDesc = "";
                }

                textBlock = new TextBlock();
                textBlock.FontSize = numberFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 8);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                ExportText.Append(strDesc.Replace(":", TimeSeparator) + "\t");

                // The karan pair in columns 9 and 10 is gated only by whether Longitudes2 contains
                // the row, with no zero test. A stored 0 is still formatted and shown in column
                // 10. The label also needs a NakshatraIndexes entry.
                if (Longitudes2.Contains(i))
                {
                    if (NakshatraIndexes.Contains(i))
                    {
                        strDesc = karanLabels[Convert.ToInt32(NakshatraIndexes[i])];
                    }
                    else
                    {
                        strDesc = "";
                    }
                }
                else
                {
                    strDesc = "";
                }

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 9);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                ExportText.Append(strDesc + "\t");

                if (Longitudes2.Contains(i))
                {
                    degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(Longitudes2[i]), out strDesc);
                }
                else
                {
                    strDesc = "";
                }

                textBlock = new TextBlock();
                textBlock.FontSize = numberFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 10);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                ExportText.Append(strDesc.Replace(":", TimeSeparator) + "\t");

                // A TmType is created for each row to format the two time columns.
                TmType lTm = new TmType();

                // Columns 11 and 12 use TimeStr when GlobalFunction.OptCalculationMode is false
                // and TimeStrFull when it is true, so one global setting switches both columns
                // together.
                if (firstTimeTable.Contains(i))
                {
                    if (!GlobalFunction.OptCalculationMode)
                    {
                        strDesc = lTm.TimeStr(Convert.ToDouble(firstTimeTable[i]));
                    }
                    else
                    {
                        strDesc = lTm.TimeStrFull(Convert.ToDouble(firstTimeTable[i]));
                    }
                }
                else
                {
                    strDesc = "";
                }

                textBlock = new TextBlock();
                textBlock.FontSize = numberFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 11);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                ExportText.Append(strDesc.Replace(":", TimeSeparator) + "\t");


                if (secondTimeTable.Contains(i))
                {
                    if (!GlobalFunction.OptCalculationMode)
                    {
                        strDesc = lTm.TimeStr(Convert.ToDouble(secondTimeTable[i]));
                    }
                    else
                    {
                        strDesc = lTm.TimeStrFull(Convert.ToDouble(secondTimeTable[i]));
                    }
                }
                else
                {
                    strDesc = "";
                }

                textBlock = new TextBlock();
                textBlock.FontSize = numberFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 12);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                ExportText.Append(strDesc.Replace(":", TimeSeparator) + "\t");

                // Column 13 formats sunriseReportTable with no zero test, like the Longitudes2
                // value in column 10.
                if (sunriseReportTable.Contains(i))
                {
                    degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(sunriseReportTable[i]), out strDesc);
                }
                else
                {
                    strDesc = "";
                }

                textBlock = new TextBlock();
                textBlock.FontSize = numberFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 13);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                ExportText.Append(strDesc.Replace(":", TimeSeparator) + "\t");

                // Column 14 has three outcomes. A missing MoonRasiDegrees key gives a blank cell.
                // A zero value or a missing DegreeRows entry gives "--". Otherwise it shows the
                // rasiLabels entry chosen by DegreeRows.
                if (MoonRasiDegrees.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(MoonRasiDegrees[i])) > 0.0)
                    {
                        if (DegreeRows.Contains(i))
                        {
                            strDesc = rasiLabels[Convert.ToInt32(DegreeRows[i])];
                        }
                        else
                        {
                            strDesc = "--";
                        }
                    }
                    else
                    {
                        strDesc = "--";
                    }
                }
                else
                {
                    strDesc = "";
                }

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);


                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 14);

                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                ExportText.Append(strDesc.Replace(":", TimeSeparator) + "\t");


                strDesc = "";
                // Column 15 formats MoonRasiDegrees only when it is nonzero. A zero therefore
                // shows "--" in column 14 next to an empty cell here.
                if (MoonRasiDegrees.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(MoonRasiDegrees[i])) > 0.0)
                    {
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(MoonRasiDegrees[i]), out strDesc);
                    }
                    else
                    {
                        strDesc = "";
                    }
                }
                else
                {
                    strDesc = "";
                }

                textBlock = new TextBlock();
                textBlock.FontSize = numberFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 15);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                ExportText.Append(strDesc.Replace(":", TimeSeparator) + "\t");


                // Columns 16 and 17 print the stored objects through ToString, with no numeric
                // conversion.
                if (firstLabelTable.Contains(i))
                {
                    strDesc = firstLabelTable[i].ToString();
                }
                else
                {
                    strDesc = "";
                }

                textBlock = new TextBlock();
                textBlock.FontSize = numberFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);


                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 16);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                ExportText.Append(strDesc.Replace(":", TimeSeparator) + "\t");


                if (moonDetailTable.Contains(i))
                {
                    strDesc = moonDetailTable[i].ToString();
                }
                else
                {
                    strDesc = "";
                }

                textBlock = new TextBlock();
                textBlock.FontSize = numberFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(textBlock, Row);
                Grid.SetColumn(textBlock, 17);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = strDesc;

                ChartGrid.Children.Add(textBlock);
                ExportText.Append(strDesc.Replace(":", TimeSeparator) + "\t");

                // The tithi column is filled only on rows whose date number equals lDt.Day, the
                // end date of the pending group. Only the day of the month is compared. A row with
                // no DateStrings entry compares as 0.
                if (lDt.Day == Convert.ToInt32(DateStrings[i]))
                {
                    strDesc = "";
                    // Collects each consecutive lTithiList entry whose end-date string equals
                    // strDesc1, advancing lval, and stops one key short of the last, which is
                    // handled below. With SignIndex 1, ':' and ',' in each entry become
                    // TimeSeparator and DateSeparator, and entries are joined by DateSeparator
                    // plus a space. Otherwise they are joined by ", ".
                    while (strDesc1 == lTithiEndDtHashTab[lval].ToString() && lval < lTithiEndDtHashTab.Count - 1)
                    {
                        if (SignIndex == 1)
                        {
                            strDesc = strDesc + lTithiList[lval].ToString().Replace(":", TimeSeparator).Replace(",", DateSeparator) + DateSeparator + " ";
                        }
                        else
                        {
                            strDesc = strDesc + lTithiList[lval].ToString() + ", ";
                        }

                        if (lval < lTithiEndDtHashTab.Count - 1)
                        {
                            lval++;
                        }
                        else
                        {
                            strDesc1 = "";
                        }
                    }

                    // Once the cursor reaches the last key, that entry is added to the current
                    // row's text whatever its end date. Take end dates D1, D1, D2, D3 (count 4).
                    // The D1 row shows entries 0 and 1 and moves on to D2. The D2 row collects
                    // entry 2, stops at key 3, and this branch adds entry 3. With a single entry,
                    // the loop never runs and only entry 0 is shown.
                    if (lval == lTithiEndDtHashTab.Count - 1)
                    {
                        if (SignIndex == 1)
                        {
                            strDesc = strDesc + lTithiList[lval].ToString().Replace(":", TimeSeparator).Replace(",", DateSeparator) + DateSeparator + " ";
                        }
                        else
                        {
                            strDesc = strDesc + lTithiList[lval].ToString() + ", ";
                        }

                        // Removes the final two-character joiner. That matches ", ", and also
                        // DateSeparator plus a space when DateSeparator is one character long.
                        strDesc = strDesc.Substring(0, strDesc.Length - 2);
                        ExportText.Append(strDesc);

                        textBlock = new TextBlock();
                        textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                        Grid.SetRow(textBlock, Row);
                        // Tithi text is left-aligned with a 3-pixel left margin instead of
                        // centred. It uses TextFamily23 for SignIndex 1 and TextFamily25
                        // otherwise.
                        Grid.SetColumn(textBlock, 18);
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        textBlock.Margin = new System.Windows.Thickness(3, 0, 0, 0);
                        textBlock.FontSize = fontSettings.TextSize23;
                        if (SignIndex == 1)
                        {
                            textBlock.FontFamily = fontSettings.TextFamily23;
                        }
                        else
                        {
                            textBlock.FontFamily = fontSettings.TextFamily25;
                        }
                        textBlock.Text = strDesc;

                        ChartGrid.Children.Add(textBlock);

                        // After the last entry, strDesc1 is cleared and lDt is re-read from key 0,
                        // the first entry's end date. lval stays on the last key.
                        strDesc1 = "";
                        strDesc = "";
                        lDt.StrToDtType(lTithiEndDtHashTab[0].ToString());

                    }
                    else
                    {
                        // More keys remain, so the entries collected so far are shown on this row.
                        // strDesc1 and lDt then move to the end date at lval, the first entry not
                        // yet shown, so the next matching row picks up that group.
                        strDesc = strDesc.Substring(0, strDesc.Length - 2);
                        ExportText.Append(strDesc);

                        textBlock = new TextBlock();
                        textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                        Grid.SetRow(textBlock, Row);
                        Grid.SetColumn(textBlock, 18);
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        textBlock.Margin = new System.Windows.Thickness(3, 0, 0, 0);
                        textBlock.FontSize = fontSettings.TextSize23;

                        if (SignIndex == 1)
                        {
                            textBlock.FontFamily = fontSettings.TextFamily23;
                        }
                        else
                        {
                            textBlock.FontFamily = fontSettings.TextFamily25;
                        }
                        textBlock.Text = strDesc;

                        ChartGrid.Children.Add(textBlock);
                        strDesc1 = lTithiEndDtHashTab[lval].ToString();
                        strDesc = "";
                        lDt.StrToDtType(strDesc1);
                    }

                }
            }
            // Closes the final section. Column dividers run from r, the row after the last heading
            // (or row 5 if no heading was added), down to the last data row, with column 15
            // skipped as in every other divider loop.
            for (int p = 1; p < Col; p++)
            {
                if (p != 15)
                {
                    gp = new System.Windows.Controls.GridSplitter();
                    gp.Width = 1;

                    gp.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor33);
                    gp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    gp.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                    Grid.SetRow(gp, r);
                    Grid.SetColumn(gp, p);
                    Grid.SetRowSpan(gp, Row + 1 - r);

                    ChartGrid.Children.Add(gp);
                }
            }
        }
    }
}
