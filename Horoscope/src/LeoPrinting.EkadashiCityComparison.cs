/*
 * Builds a two-page printable table of Ekadashi dates for fifty consecutive years, starting at
 * StartYear, and compares each date with the matching date in a second city's table. For every
 * year it reads one row from each of the Festival_Ekadashi_Ujjain and Festival_Ekadashi_Delhi
 * tables. The selected city's dates fill the cells, each with a mark showing whether it falls
 * before or after the other city's date. The 26 cells of a year run across 13 data columns on the
 * first page and carry on onto the second page. Both grids share the year column, the header
 * layout and the instance state that sets scale, fonts and page counters.
 */
namespace Horoscope
{
    #region ALL USING DIRECTIVES
    using System;


    using System.Data;
    using System.Linq;
    using System.Text;

    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Media;




    using System.Drawing.Printing;

    using System.Printing;
    using FontFamily = System.Windows.Media.FontFamily;
    using FontStyle = System.Windows.FontStyle;
    using ColorDialog = System.Windows.Forms.ColorDialog;
    using MessageBox = System.Windows.MessageBox;
    #endregion

    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl {
        /// <summary>
        /// Lays out both pages of the comparison. left and top go through ScaleLeft and ScaleTop,
        /// while right and bottom are used as margins exactly as passed. width times WidthScale and
        /// height times HeightScale give the size of each page's panel. The method also writes
        /// several instance fields: ComparisonMarks, the five font-size fields, BaseOffset and the
        /// page counters. The first page's table is added to Page before the page is committed, and
        /// the second is added after a new StartPage.
        /// </summary>
        private void BuildPanchangGrid3(double left, double right, double top, double bottom, double width, double height) {
            // The test is an exact, case-sensitive match on "Delhi"; any other city value takes
            // the Ujjain branch. It decides which table becomes dtc and which becomes dty. Traced
            // through both branches, when both dates exist "*" marks a Delhi date earlier than
            // Ujjain's and "+" marks an Ujjain date earlier than Delhi's. With Delhi selected, an
            // earlier dtc date gets ComparisonMarks[0] = "*". With Ujjain selected, a later dtc
            // date gets ComparisonMarks[1] = "*".
            bool isDelhi = false;
            if(DallaRa.GlobalFunction.MaleSet.City == "Delhi") {
                isDelhi = true;
                // ComparisonMarks is an instance field, and every cell loop below reads it. Index
                // 0 marks a selected-city date earlier than the other city's date. Index 1 marks a
                // later date, and also a cell where the other city has no usable date.
                this.ComparisonMarks = new string[2] {
                    "*",
                    "+"
                };
            } else {
                this.ComparisonMarks = new string[2] {
                    "+",
                    "*"
                };
            }
            double leftValue = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // The same sequence of StartPage, BaseOffset reset and ComputeScale runs again before
            // the second page. The scaled margins computed on the next lines are kept and reused
            // for that page too.
            this.StartPage();
            BaseOffset = 0;
            this.ComputeScale(width, height);
            // Only the left and top margins are scaled. rightMargin and bottomMargin keep the raw
            // argument values, and all four go into grdImg.Margin for both pages.
            double leftMargin = this.ScaleLeft(leftValue);
            double topMargin = this.ScaleTop(top);
            double scale = this.ScaleX;
            // ScaleX is capped at ScaleY for font sizing only. Column widths below
            // still use the uncapped ScaleX.
            if(ScaleX > ScaleY) {
                scale = ScaleY;
            }
            // ChartType 0 and 11 take the second set of formulas, which subtract more from each
            // base size. Every other chart type uses the first set. The same test later decides
            // which category literal labels the city row.
            if(ChartType != 0 && ChartType != 11) {
                // The (int) cast truncates toward zero rather than rounding. For example, if
                // BaseSize plus Padding is 13 and scale is 0.8, the product 10.4 becomes a font
                // size of 10.
                SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize - 1) * scale);
                CellFontSize = (int)((BaseSize - 3 + Padding) * scale);
                NameRowFontSize = (int)((NameRowBaseSize + Padding) * scale);
            } else {
                SmallFontSize2 = (int)((BaseSize - 2 + Padding) * scale);
                TitleFontSize = (int)((HeaderFontBase - 1) * scale);
                TitleFontSize2 = (int)((SubTitleFontBase - 1) * scale);
                CellFontSize = (int)((ValueBaseSize - 2 + Padding) * scale);
                NameRowFontSize = (int)((NameRowBaseSize - 2 + Padding) * scale);
            }

            #region VARIABLE DECLARATION
            // dt is always January 1 of StartYear; (int) drops any fraction of StartYear. The
            // DateTime constructor throws ArgumentOutOfRangeException if the year is outside 1 to
            // 9999. dt.Year is the first of the fifty years, and dt.Year + 49 is the last.
            DallaRa.Panchang objPanchang = new DallaRa.Panchang( );
            DallaRa.DtType dt;
            dt = default(DallaRa.DtType);
            DateTime dtTemp = new DateTime((int)StartYear, 1, 1);
            dt.Day = dtTemp.Day;
            dt.Month = dtTemp.Month;
            dt.Year = dtTemp.Year;
            int row;
            int col;
            int rowCount;
            // xgtable becomes the first page and xgtable1 the second. They get identical size and
            // identical column widths, so the year column and the data columns line up from one
            // page to the next.
            System.Windows.Controls.Grid xgtable = new System.Windows.Controls.Grid();
            System.Windows.Controls.Grid xgtable1 = new System.Windows.Controls.Grid();
            xgtable.Width = width * WidthScale;
            xgtable.Height = height * HeightScale;
            xgtable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            // Column 0 holds the year and is 42 units wide; columns 1 to 13 are 46 units each.
            // Together they total 42 + 13 × 46 = 640 units times ScaleX. For example, with ScaleX
            // of 1.2 the columns sum to 768, whatever the grid's own Width is set to.
            xgtable.ColumnDefinitions[0].Width = new System.Windows.GridLength(42 * ScaleX);
            xgtable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable.ColumnDefinitions[1].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable.ColumnDefinitions[2].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable.ColumnDefinitions[3].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable.ColumnDefinitions[4].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable.ColumnDefinitions[5].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable.ColumnDefinitions[6].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable.ColumnDefinitions[7].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable.ColumnDefinitions[8].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable.ColumnDefinitions[9].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable.ColumnDefinitions[10].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable.ColumnDefinitions[11].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable.ColumnDefinitions[12].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable.ColumnDefinitions[13].Width = new System.Windows.GridLength(46 * ScaleX);
            // The second grid repeats the first grid's fourteen widths exactly, so a column index
            // means the same horizontal position on both pages.
            xgtable1.Width = width * WidthScale;
            xgtable1.Height = height * HeightScale;
            xgtable1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable1.ColumnDefinitions[0].Width = new System.Windows.GridLength(42 * ScaleX);
            xgtable1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable1.ColumnDefinitions[1].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable1.ColumnDefinitions[2].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable1.ColumnDefinitions[3].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable1.ColumnDefinitions[4].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable1.ColumnDefinitions[5].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable1.ColumnDefinitions[6].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable1.ColumnDefinitions[7].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable1.ColumnDefinitions[8].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable1.ColumnDefinitions[9].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable1.ColumnDefinitions[10].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable1.ColumnDefinitions[11].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable1.ColumnDefinitions[12].Width = new System.Windows.GridLength(46 * ScaleX);
            xgtable1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            xgtable1.ColumnDefinitions[13].Width = new System.Windows.GridLength(46 * ScaleX);
            System.Windows.Controls.TextBlock lblText;
            // lblCol and lblCol1 are row cursors for xgtable and xgtable1, not column counters.
            // They start at -1 so that the first increment gives row 0. Each header step adds a
            // row definition and then increments the cursor, so the cursor always names the newest
            // row. Both cursors reach 5 after the header and 55 after the fifty year rows.
            int lblCol = -1;

            int lblCol1 = -1;
            // grdImg is the positioned panel on the page, and vw is a Viewbox with Stretch.Fill.
            // The bordered table is measured at its own size and then stretched to fill grdImg.
            // The column widths therefore set proportions rather than final printed sizes.
            System.Windows.Controls.Grid grdImg = new System.Windows.Controls.Grid();
            grdImg.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grdImg.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox vw = new System.Windows.Controls.Viewbox();
            grdImg.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            grdImg.Width = width * WidthScale;
            grdImg.Height = height * HeightScale;
            grdImg.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(vw, 0);
            System.Windows.Controls.Grid.SetColumn(vw, 0);
            vw.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            vw.Stretch = System.Windows.Media.Stretch.Fill;
            System.Windows.Documents.Run r;
            #endregion

            //Add header  
            xgtable.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            // Rows 0 and 1 are created for the title, and lblCol ends at 1. The title TextBlock is
            // placed at lblCol - 1 = 0 with a row span of 2, so it covers both rows. Its column
            // span of 14 covers every column.
            lblCol++;

            xgtable.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            lblCol++;

            lblText = new System.Windows.Controls.TextBlock();
            lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            lblText.Margin = new System.Windows.Thickness(TitleMarginLeft, 0, TitleMarginRight, 0);
            System.Windows.Controls.Grid.SetRow(lblText, lblCol - 1);
            System.Windows.Controls.Grid.SetRowSpan(lblText, 2);
            System.Windows.Controls.Grid.SetColumn(lblText, 0);
            System.Windows.Controls.Grid.SetColumnSpan(lblText, 14);

            // For ChartType 1 the title is built from several runs so that the two years use
            // NumberFont at TitleFontSize - 3, while the words use TitleFont. With StartYear 2000,
            // the runs print 2000 and 2049, the first and last of the fifty year rows.
            if(ChartType == 1) {
                r = new System.Windows.Documents.Run();
                r.FontSize = TitleFontSize;
                r.FontWeight = System.Windows.FontWeights.Bold;
                r.FontFamily = Fonts.TitleFont;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // ExpandTemplateSegments returns an indexed array of segments from the
                // PrnPanchEkadashiRpt resource. It is called again for each segment used, each
                // time passing LanguageResources by ref. This title reads indices 0, 3, 4, 5 and
                // 6, so the resource must yield at least seven segments; a shorter array throws
                // IndexOutOfRangeException.
                r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[0];
                lblText.Inlines.Add(r);

                r = new System.Windows.Documents.Run();
                r.FontSize = TitleFontSize;
                r.FontWeight = System.Windows.FontWeights.Bold;
                r.FontFamily = Fonts.TitleFont;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                r.Text = " " + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                lblText.Inlines.Add(r);
                r = new System.Windows.Documents.Run();
                r.FontSize = TitleFontSize - 3;
                r.FontWeight = System.Windows.FontWeights.Bold;
                r.FontFamily = Fonts.NumberFont;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                r.Text = dt.Year.ToString() + " ";
                lblText.Inlines.Add(r);
                r = new System.Windows.Documents.Run();
                r.FontSize = TitleFontSize;
                r.FontWeight = System.Windows.FontWeights.Bold;
                r.FontFamily = Fonts.TitleFont;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                lblText.Inlines.Add(r);
                r = new System.Windows.Documents.Run();
                r.FontSize = TitleFontSize - 3;
                r.FontWeight = System.Windows.FontWeights.Bold;
                r.FontFamily = Fonts.NumberFont;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                r.Text = (dt.Year + 49).ToString() + " ";
                lblText.Inlines.Add(r);
                r = new System.Windows.Documents.Run();
                r.FontSize = TitleFontSize;
                r.FontWeight = System.Windows.FontWeights.Bold;
                r.FontFamily = Fonts.TitleFont;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                lblText.Inlines.Add(r);
                xgtable.Children.Add(lblText);
            } else {
                // Other chart types get a single run at TitleFontSize2. It joins segments 0 and 3
                // of PrnPanchEkadashiRpt with segments 8 and 9 of tKPTable around the same first
                // and last years.
                r = new System.Windows.Documents.Run();
                r.FontSize = TitleFontSize2;
                r.FontWeight = System.Windows.FontWeights.Bold;
                r.FontFamily = Fonts.TitleFont;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[0] + " - " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + dt.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (dt.Year + 49).ToString();
                lblText.Inlines.Add(r);
                xgtable.Children.Add(lblText);
            }

            //Add Header text
            xgtable1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            // The second page gets its own two title rows, 0 and 1, with lblCol1 ending at 1. Its
            // title matches the first page's title except that it starts with PrnPanchEkadashiRpt
            // segment 1 instead of segment 0.
            lblCol1++;

            xgtable1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            lblCol1++;

            lblText = new System.Windows.Controls.TextBlock();
            lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            lblText.Margin = new System.Windows.Thickness(TitleMarginLeft, 0, TitleMarginRight, 0);
            System.Windows.Controls.Grid.SetRow(lblText, lblCol1 - 1);
            System.Windows.Controls.Grid.SetRowSpan(lblText, 2);
            System.Windows.Controls.Grid.SetColumn(lblText, 0);
            System.Windows.Controls.Grid.SetColumnSpan(lblText, 14);

            if(ChartType == 1) {
                r = new System.Windows.Documents.Run();
                r.FontSize = TitleFontSize;
                r.FontWeight = System.Windows.FontWeights.Bold;
                r.FontFamily = Fonts.TitleFont;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // Segment 1, the Separator and segment 3 are joined into one run here. On the
                // first page, segment 0 and the separator part sit in two separate runs.
                r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[1] + " " + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                lblText.Inlines.Add(r);
                r = new System.Windows.Documents.Run();
                r.FontSize = TitleFontSize - 3;
                r.FontWeight = System.Windows.FontWeights.Bold;
                r.FontFamily = Fonts.NumberFont;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                r.Text = dt.Year.ToString() + " ";
                lblText.Inlines.Add(r);
                r = new System.Windows.Documents.Run();
                r.FontSize = TitleFontSize;
                r.FontWeight = System.Windows.FontWeights.Bold;
                r.FontFamily = Fonts.TitleFont;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                lblText.Inlines.Add(r);
                r = new System.Windows.Documents.Run();
                r.FontSize = TitleFontSize - 3;
                r.FontWeight = System.Windows.FontWeights.Bold;
                r.FontFamily = Fonts.NumberFont;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                r.Text = (dt.Year + 49).ToString() + " ";
                lblText.Inlines.Add(r);
                r = new System.Windows.Documents.Run();
                r.FontSize = TitleFontSize;
                r.FontWeight = System.Windows.FontWeights.Bold;
                r.FontFamily = Fonts.TitleFont;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                lblText.Inlines.Add(r);
                xgtable1.Children.Add(lblText);
            } else {
                r = new System.Windows.Documents.Run();
                r.FontSize = TitleFontSize2;
                r.FontWeight = System.Windows.FontWeights.Bold;
                r.FontFamily = Fonts.TitleFont;
                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[1] + " - " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + dt.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (dt.Year + 49).ToString();
                lblText.Inlines.Add(r);
                xgtable1.Children.Add(lblText);
            }
            //Ujjain Delhi Text
            String category, d1, d2, m;
            // These four strings hold the city row's content: category is the city label, d1 and
            // d2 are two fixed figures, and m is the right-hand message. All four are chosen once,
            // here, and printed identically on both pages.
            category = "";
            d1 = "";
            d2 = "";
            m = "";
            if(!isDelhi) {
                // With Ujjain as the selected city, the Latin name is used only for ChartType 0
                // and 11. Any other chart type gets a fixed literal instead, by the same test that
                // chose the font set above. The message m comes from segment 1 of
                // PrnPanchCompareRpt.
                category = "Ujjain";

                if(ChartType != 0 && ChartType != 11) {
                    category = "mTtSu";
                }

                d1 = " : 23:11 ";
                d2 = " : 82:30 ";
                m = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[1];
            } else {
                // The Delhi branch mirrors the Ujjain branch. It uses its own label literal and
                // its own pair of figures. Its message m is a fixed literal rather than a resource
                // segment.
                category = "Delhi";
                if(ChartType != 0 && ChartType != 11) {
                    category = "fnYyh";
                }

                d1 = " : 28:39 ";
                d2 = " : 77:13 ";
                m = "mTtSu esa ioZ ,d fnu ckn";
            }
            // Row 2 of the first page, the city row, is built here. The left TextBlock spans
            // columns 0 to 6. Its text alternates label runs in LabelFont at SmallFontSize2 with
            // the d1 and d2 figures in NumberFont at CellFontSize. The runs are, in order:
            // category plus separatorText plus lBirthDetails segment 7, d1, DirectionLabels
            // segment 0 with lBirthDetails segment 8, d2, and DirectionLabels segment 2.
            xgtable.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            lblCol++;
            lblText = new System.Windows.Controls.TextBlock();
            lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            lblText.Margin = new System.Windows.Thickness(4, 0, 0, 0);
            System.Windows.Controls.Grid.SetRow(lblText, lblCol);
            System.Windows.Controls.Grid.SetColumn(lblText, 0);
            System.Windows.Controls.Grid.SetColumnSpan(lblText, 7);
            r = new System.Windows.Documents.Run();

            r.FontSize = SmallFontSize2;
            r.FontWeight = System.Windows.FontWeights.Bold;
            r.FontFamily = Fonts.LabelFont;
            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            r.Text = category + separatorText + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];

            lblText.Inlines.Add(r);
            r = new System.Windows.Documents.Run();
            r.FontSize = CellFontSize;

            r.FontWeight = System.Windows.FontWeights.Bold;
            r.FontFamily = Fonts.NumberFont;
            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            r.Text = d1;

            lblText.Inlines.Add(r);
            r = new System.Windows.Documents.Run();
            r.FontSize = SmallFontSize2;
            r.FontWeight = System.Windows.FontWeights.Bold;
            r.FontFamily = Fonts.LabelFont;
            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[0] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            lblText.Inlines.Add(r);
            r = new System.Windows.Documents.Run();
            r.FontSize = CellFontSize;
            r.FontWeight = System.Windows.FontWeights.Bold;
            r.FontFamily = Fonts.NumberFont;
            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            r.Text = d2;

            lblText.Inlines.Add(r);
            r = new System.Windows.Documents.Run();
            r.FontSize = SmallFontSize2;
            r.FontWeight = System.Windows.FontWeights.Bold;
            r.FontFamily = Fonts.LabelFont;
            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[2];
            lblText.Inlines.Add(r);
            xgtable.Children.Add(lblText);

            //Right Hand Message

            lblText = new System.Windows.Controls.TextBlock();
            // The message sits in the same row as the city text but starts at column 8. A WPF Grid
            // limits a span of 14 to the columns that exist, so it covers columns 8 to 13 and is
            // right-aligned there. It prints "*" in MarkFont, the same character that
            // ComparisonMarks puts before a Delhi date earlier than Ujjain's, followed by m.
            lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            lblText.Margin = new System.Windows.Thickness(0, 0, 4, 0);
            System.Windows.Controls.Grid.SetRow(lblText, lblCol);
            System.Windows.Controls.Grid.SetColumn(lblText, 8);
            System.Windows.Controls.Grid.SetColumnSpan(lblText, 14);
            r = new System.Windows.Documents.Run();
            r.FontSize = SmallFontSize2 - 3;
            r.FontWeight = System.Windows.FontWeights.Bold;
            r.FontFamily = Fonts.MarkFont;
            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            r.Text = "* ";
            lblText.Inlines.Add(r);
            r = new System.Windows.Documents.Run();
            r.FontSize = SmallFontSize2;
            r.FontWeight = System.Windows.FontWeights.Bold;
            r.FontFamily = Fonts.LabelFont;
            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            r.Text = m;
            lblText.Inlines.Add(r);
            xgtable.Children.Add(lblText);

            //Left Hand Message
            xgtable1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            // The second page's city row repeats the first page's runs at row 2 of xgtable1, using
            // lblCol1 as its cursor. A new TextBlock is needed for each grid, because a WPF
            // element can have only one parent.
            lblCol1++;
            lblText = new System.Windows.Controls.TextBlock();
            lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            lblText.Margin = new System.Windows.Thickness(4, 0, 0, 0);
            System.Windows.Controls.Grid.SetRow(lblText, lblCol1);
            System.Windows.Controls.Grid.SetColumn(lblText, 0);
            System.Windows.Controls.Grid.SetColumnSpan(lblText, 7);
            r = new System.Windows.Documents.Run();

            r.FontSize = SmallFontSize2;
            r.FontWeight = System.Windows.FontWeights.Bold;
            r.FontFamily = Fonts.LabelFont;
            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            r.Text = category + separatorText + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];

            lblText.Inlines.Add(r);
            r = new System.Windows.Documents.Run();
            r.FontSize = CellFontSize;

            r.FontWeight = System.Windows.FontWeights.Bold;
            r.FontFamily = Fonts.NumberFont;
            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            r.Text = d1;

            lblText.Inlines.Add(r);
            r = new System.Windows.Documents.Run();
            r.FontSize = SmallFontSize2;
            r.FontWeight = System.Windows.FontWeights.Bold;
            r.FontFamily = Fonts.LabelFont;
            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[0] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            lblText.Inlines.Add(r);
            r = new System.Windows.Documents.Run();
            r.FontSize = CellFontSize;
            r.FontWeight = System.Windows.FontWeights.Bold;
            r.FontFamily = Fonts.NumberFont;
            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            r.Text = d2;

            lblText.Inlines.Add(r);
            r = new System.Windows.Documents.Run();
            r.FontSize = SmallFontSize2;
            r.FontWeight = System.Windows.FontWeights.Bold;
            r.FontFamily = Fonts.LabelFont;
            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[2];
            lblText.Inlines.Add(r);
            xgtable1.Children.Add(lblText);

            //Right Hand Message
            lblText = new System.Windows.Controls.TextBlock();
            // This is the second page's copy of the right-hand message, again starting at column 8
            // and limited to the last column.
            lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            lblText.Margin = new System.Windows.Thickness(0, 0, 4, 0);
            System.Windows.Controls.Grid.SetRow(lblText, lblCol1);
            System.Windows.Controls.Grid.SetColumn(lblText, 8);
            System.Windows.Controls.Grid.SetColumnSpan(lblText, 14);
            r = new System.Windows.Documents.Run();
            r.FontSize = SmallFontSize2 - 3;
            r.FontWeight = System.Windows.FontWeights.Bold;
            r.FontFamily = Fonts.MarkFont;
            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            r.Text = "* ";
            lblText.Inlines.Add(r);
            r = new System.Windows.Documents.Run();
            r.FontSize = SmallFontSize2;
            r.FontWeight = System.Windows.FontWeights.Bold;
            r.FontFamily = Fonts.LabelFont;
            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            r.Text = m;
            lblText.Inlines.Add(r);
            xgtable1.Children.Add(lblText);

            //ADD TITLES FOR MONTHS GURUPURNIMA,DEVUTHANI EKADASHI,PAPMOCHANI...
            xgtable.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

            // Row 3 holds the month-name header. Column 0 gets segment 4 of PrnPanchEkadashiRpt,
            // and the festival names follow in the data columns.
            lblCol++;
            lblText = new System.Windows.Controls.TextBlock();
            lblText.FontSize = SmallFontSize2;
            lblText.FontWeight = System.Windows.FontWeights.Bold;
            lblText.FontFamily = Fonts.LabelFont;
            lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            lblText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            System.Windows.Controls.Grid.SetRow(lblText, lblCol);
            System.Windows.Controls.Grid.SetColumn(lblText, 0);
            lblText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4];

            xgtable.Children.Add(lblText);
            xgtable1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            lblCol1++;
            lblText = new System.Windows.Controls.TextBlock();
            lblText.FontSize = SmallFontSize2;
            lblText.FontWeight = System.Windows.FontWeights.Bold;
            lblText.FontFamily = Fonts.LabelFont;
            lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            lblText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            System.Windows.Controls.Grid.SetRow(lblText, lblCol1);
            System.Windows.Controls.Grid.SetColumn(lblText, 0);
            lblText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4];

            xgtable1.Children.Add(lblText);

            // Adding 1 to these even offsets gives columns 1, 3, 5, 7, 9, 11 and 13. Each name
            // spans two columns, covering the pair of paksha cells below it. Column 13 is the last
            // column, so its span is cut to one column.
            int[] indx = {
                0, 2, 4, 6, 8, 10, 12
            };
            // xcol starts at 9 and wraps with % 12, so the first page names FestivalNames 9, 10,
            // 11, 0, 1, 2 and 3. This matches the data loop, which starts its month walk at
            // monthPos 9. FestivalNames must have at least 12 entries.
            int xcol = 9;
            for(int l = 0; l < 7; l++) {
                lblText = new System.Windows.Controls.TextBlock();
                lblText.FontSize = SmallFontSize2;
                lblText.FontWeight = System.Windows.FontWeights.Bold;
                lblText.FontFamily = Fonts.LabelFont;
                lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lblText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                System.Windows.Controls.Grid.SetRow(lblText, lblCol);
                System.Windows.Controls.Grid.SetColumn(lblText, indx[l] + 1);
                System.Windows.Controls.Grid.SetColumnSpan(lblText, 2);
                lblText.Text = FestivalNames[(((xcol) % 12))];
                xgtable.Children.Add(lblText);
                xcol++;
            }

            // Month 3 is split across the pages. Its first cell ends the first page in column 13,
            // so on the second page its name sits alone in column 1 with no span. The loop from l
            // = 1 then places FestivalNames 4 to 9 in columns 2, 4 and so on up to 12, each
            // spanning two columns.
            xcol = 3;
            lblText = new System.Windows.Controls.TextBlock();
            lblText.FontSize = SmallFontSize2;
            lblText.FontWeight = System.Windows.FontWeights.Bold;
            lblText.FontFamily = Fonts.LabelFont;
            lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            lblText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            System.Windows.Controls.Grid.SetRow(lblText, lblCol1);
            System.Windows.Controls.Grid.SetColumn(lblText, 1);
            lblText.Text = FestivalNames[(((xcol) % 12))];
            xgtable1.Children.Add(lblText);
            xcol++;
            for(int l = 1; l < 7; l++) {
                lblText = new System.Windows.Controls.TextBlock();
                lblText.FontSize = SmallFontSize2;
                lblText.FontWeight = System.Windows.FontWeights.Bold;
                lblText.FontFamily = Fonts.LabelFont;
                lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lblText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                System.Windows.Controls.Grid.SetRow(lblText, lblCol1);
                System.Windows.Controls.Grid.SetColumn(lblText, l * 2);
                System.Windows.Controls.Grid.SetColumnSpan(lblText, 2);
                lblText.Text = FestivalNames[(((xcol) % 12))];
                xgtable1.Children.Add(lblText);
                xcol++;
            }
            // Row 4 is the paksha header. Column 0 gets segment 3 of PrnPanchEkadashiRpt, and the
            // data columns alternate the two AstroPakshaNm segments.
            xgtable.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            lblCol++;
            lblText = new System.Windows.Controls.TextBlock();
            lblText.FontSize = SmallFontSize2;
            lblText.FontWeight = System.Windows.FontWeights.Bold;
            lblText.FontFamily = Fonts.LabelFont;
            lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            lblText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            System.Windows.Controls.Grid.SetRow(lblText, lblCol);
            System.Windows.Controls.Grid.SetColumn(lblText, 0);
            lblText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            xgtable.Children.Add(lblText);
            // On the first page, odd columns 1 to 13 get AstroPakshaNm segment 1 and even columns
            // 2 to 12 get segment 0. The l < 6 test stops at column 12, so column 13 holds only
            // segment 1, the first half of month 3.
            for(int l = 0; l < 7; l++) {
                lblText = new System.Windows.Controls.TextBlock();
                lblText.FontSize = SmallFontSize2;
                lblText.FontWeight = System.Windows.FontWeights.Bold;
                lblText.FontFamily = Fonts.LabelFont;
                lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lblText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                System.Windows.Controls.Grid.SetRow(lblText, lblCol);
                System.Windows.Controls.Grid.SetColumn(lblText, l * 2 + 1);
                lblText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[1];
                xgtable.Children.Add(lblText);

                if(l < 6) {
                    lblText = new System.Windows.Controls.TextBlock();
                    lblText.FontSize = SmallFontSize2;
                    lblText.FontWeight = System.Windows.FontWeights.Bold;
                    lblText.FontFamily = Fonts.LabelFont;
                    lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    lblText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    System.Windows.Controls.Grid.SetRow(lblText, lblCol);
                    System.Windows.Controls.Grid.SetColumn(lblText, l * 2 + 2);
                    lblText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[0];
                    xgtable.Children.Add(lblText);
                }
            }
            // The second page reverses the pattern: odd columns get segment 0 and even columns get
            // segment 1. Column 1 therefore completes month 3 with segment 0. Each later pair,
            // such as columns 2 and 3, reads segment 1 then segment 0, so every month reads in the
            // same order on both pages.
            xgtable1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            lblCol1++;
            lblText = new System.Windows.Controls.TextBlock();
            lblText.FontSize = SmallFontSize2;
            lblText.FontWeight = System.Windows.FontWeights.Bold;
            lblText.FontFamily = Fonts.LabelFont;
            lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            lblText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            System.Windows.Controls.Grid.SetRow(lblText, lblCol1);
            System.Windows.Controls.Grid.SetColumn(lblText, 0);
            lblText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            xgtable1.Children.Add(lblText);
            for(int l = 0; l < 7; l++) {
                lblText = new System.Windows.Controls.TextBlock();
                lblText.FontSize = SmallFontSize2;
                lblText.FontWeight = System.Windows.FontWeights.Bold;
                lblText.FontFamily = Fonts.LabelFont;
                lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lblText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                System.Windows.Controls.Grid.SetRow(lblText, lblCol1);
                System.Windows.Controls.Grid.SetColumn(lblText, l * 2 + 1);
                lblText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[0];
                xgtable1.Children.Add(lblText);

                if(l < 6) {
                    lblText = new System.Windows.Controls.TextBlock();
                    lblText.FontSize = SmallFontSize2;
                    lblText.FontWeight = System.Windows.FontWeights.Bold;
                    lblText.FontFamily = Fonts.LabelFont;
                    lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    lblText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    System.Windows.Controls.Grid.SetRow(lblText, lblCol1);
                    System.Windows.Controls.Grid.SetColumn(lblText, l * 2 + 2);
                    lblText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[1];
                    xgtable1.Children.Add(lblText);
                }
            }

            // Row 5 labels each of the 13 data columns with a segment of PrnPanchEkadashi in
            // HeaderFont at NameRowFontSize. The first page uses segments 0 to 12 and the second
            // page uses 13 to 25, so the resource must provide at least 26 segments.
            xgtable.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            lblCol++;
            for(int l = 0; l < 13; l++) {
                lblText = new System.Windows.Controls.TextBlock();
                lblText.FontSize = NameRowFontSize;
                lblText.FontFamily = Fonts.HeaderFont;
                lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lblText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                System.Windows.Controls.Grid.SetRow(lblText, lblCol);
                System.Windows.Controls.Grid.SetColumn(lblText, l + 1);
                lblText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashi"), ref LanguageResources)[l];
                xgtable.Children.Add(lblText);
            }
            xgtable1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            lblCol1++;
            for(int l = 0; l < 13; l++) {
                lblText = new System.Windows.Controls.TextBlock();
                lblText.FontSize = NameRowFontSize;
                lblText.FontFamily = Fonts.HeaderFont;
                lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lblText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                System.Windows.Controls.Grid.SetRow(lblText, lblCol1);
                System.Windows.Controls.Grid.SetColumn(lblText, l + 1);
                lblText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashi"), ref LanguageResources)[l + 13];
                xgtable1.Children.Add(lblText);
            }

            //Add extra rows for table
            rowCount = 50;
            // Fifty rows, one per year, are added to each grid after header rows 0 to 5, giving
            // year rows 6 to 55. The year column and the data loop place children only within
            // these rows. In a WPF Grid, a child whose row index is past the defined rows is drawn
            // in the last row.
            for(int l = 0; l < rowCount; l++) {
                xgtable.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                xgtable1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            }

            int rstRow = 0;
            // xDt starts one year before dt because each pass calls AddYears(1) before use. With
            // StartYear 2000, it starts at 1999, the first pass shows 2000 and the fiftieth shows
            // 2049. The data loop below repeats the same rewind.
            DateTime xDt = new DateTime(dt.Year - 1, dt.Month, dt.Day);
            DallaRa.DtType dtloc;
            dtloc = default(DallaRa.DtType);
            // row keeps the last header row, 5, so that both cursors can be rewound before the
            // data loop and its rows line up with the year labels.
            row = lblCol;
            // This loop writes xDt.Year in YearColor into column 0 of both grids. lblCol and
            // lblCol1 advance together, from 6 to 55.
            for(int i = 0; i < rowCount; i++) {
                xDt = xDt.AddYears(1);
                lblCol++;

                lblText = new System.Windows.Controls.TextBlock();
                lblText.FontSize = CellFontSize;
                lblText.FontFamily = Fonts.NumberFont;
                lblText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.YearColor);
                System.Windows.Controls.Grid.SetRow(lblText, lblCol);
                System.Windows.Controls.Grid.SetColumn(lblText, 0);
                lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lblText.Text = xDt.Year.ToString();
                xgtable.Children.Add(lblText);

                lblCol1++;

                lblText = new System.Windows.Controls.TextBlock();
                lblText.FontSize = CellFontSize;
                lblText.FontFamily = Fonts.NumberFont;
                lblText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.YearColor);
                System.Windows.Controls.Grid.SetRow(lblText, lblCol1);
                System.Windows.Controls.Grid.SetColumn(lblText, 0);
                lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lblText.Text = xDt.Year.ToString();
                xgtable1.Children.Add(lblText);
            }

            //Add values To Table
            xDt = new DateTime(dt.Year - 1, dt.Month, dt.Day);
            // Both cursors and xDt are rewound to the state they had before the year loop. Each
            // data pass's increments then land on the same row and year that the year loop used.
            lblCol = lblCol1 = row;
            // rowSequence chooses the target grid: 1 sends a cell to xgtable at lblCol, and 2
            // sends it to xgtable1 at lblCol1. It is reset to 1 for each year, so every year
            // starts on the first page.
            int rowSequence = 1;
            System.Windows.Controls.TextBlock xNew = new System.Windows.Controls.TextBlock();
            string monthFlagK = "_0_K", monthFlagS = "_0_S", esideCalc = "";
            for(int i = 0; i < rowCount; i++) {
                // monthPos 9 is the first month in each year's row, matching the festival header,
                // which starts at FestivalNames 9.
                int monthPos = 9;
                rowSequence = 1;

                lblCol = lblCol + 1;
                lblCol1 = lblCol1 + 1;
                // col counts the data columns filled so far in the current grid. It starts at 0
                // each year so that the first increment gives column 1.
                col = 0;

                xDt = xDt.AddYears(1);
                dtloc.Day = xDt.Day;
                dtloc.Month = xDt.Month;
                dtloc.Year = xDt.Year;

                DataTable dtc, dty;

                // dtc is always the selected city's table and dty the other city's, so the cells
                // show the selected city's dates compared with the other's. Each year makes two
                // queries, which gives one hundred for the fifty rows.
                if(!isDelhi) {
                    dtc = DallaRa.DBModule.GetDataTable("Select * from Festival_Ekadashi_Ujjain where year=" + xDt.Year, "LeoMaster", true);
                    dty = DallaRa.DBModule.GetDataTable("Select * from Festival_Ekadashi_Delhi where year=" + xDt.Year, "LeoMaster", true);
                } else {
                    dty = DallaRa.DBModule.GetDataTable("Select * from Festival_Ekadashi_Ujjain where year=" + xDt.Year, "LeoMaster", true);
                    dtc = DallaRa.DBModule.GetDataTable("Select * from Festival_Ekadashi_Delhi where year=" + xDt.Year, "LeoMaster", true);
                }
                // Only Rows[0] of each result is read, and any further rows are ignored. If either
                // table has no row for the year, rstRow is 0 and both data blocks are skipped. col
                // then stays 0, and the filler loop at the end writes "----" into columns 1 to 13
                // of the second page only. The first page's row then shows just the year.
                rstRow = Math.Min(dtc.Rows.Count, dty.Rows.Count);
                if(rstRow > 0) {
                    monthPos = 9;
                    // This block handles month 9 only. It uses column names of the form
                    // MonthColumnKeys[9] + "_0_" + PakshaColumnKeys[k] for k = 0 and 1, which fill
                    // columns 1 and 2 of the first page. It does not look at the "_1_" columns and
                    // always places its cells directly in xgtable.
                    for(int k = 0; k < 2; k++) {
                        monthFlagK = MonthColumnKeys[monthPos] + "_0_" + PakshaColumnKeys[k];
                        // A stored value of a day, one space and a month token splits into exactly
                        // two parts. An empty value, or DBNull, which converts to "", splits into
                        // one part. A value with two spaces gives three parts. Both cases fall to
                        // the "----" cell.
                        string[] dgg = dtc.Rows[0][monthFlagK].ToString().Split(' ');
                        string[] dggq = dty.Rows[0][monthFlagK].ToString().Split(' ');
                        if(dgg.Length == 2) {
                            col = col + 1;
                            lblText = new System.Windows.Controls.TextBlock();
                            lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            lblText.Margin = new System.Windows.Thickness(0, 0, 1, 0);
                            if(dggq.Length == 2) {
                                // The date is rebuilt in the row's year. Its month is
                                // IndexOfMonth's result plus one, so a result of 6 with day "14"
                                // gives 14 July. A day that is not a number makes Convert.ToInt32
                                // throw FormatException. A day past the month's end makes the
                                // DateTime constructor throw ArgumentOutOfRangeException.
                                DateTime DtK = new DateTime(Convert.ToInt32(xDt.Year), IndexOfMonth(dgg[1]) + 1, Convert.ToInt32(dgg[0]));
                                DateTime DtS = new DateTime(Convert.ToInt32(xDt.Year), IndexOfMonth(dggq[1]) + 1, Convert.ToInt32(dggq[0]));
                                esideCalc = "";
                                // An earlier selected-city date gets ComparisonMarks[0] and a
                                // later one gets ComparisonMarks[1]. When both cities share the
                                // same day, esideCalc stays empty and no mark is shown. When the
                                // other city's value does not split into two parts, the cell gets
                                // ComparisonMarks[1].
                                if(DtK.CompareTo(DtS) < 0) {
                                    esideCalc = ComparisonMarks[0];
                                } else if(DtK.CompareTo(DtS) > 0) {
                                    esideCalc = ComparisonMarks[1];
                                }
                            } else {
                                esideCalc = ComparisonMarks[1];
                            }
                            // A single-date cell is built from three runs: the mark in MarkFont at
                            // SmallFontSize2 - 3, the day plus a space in NumberFont at
                            // CellFontSize, and the month name from LookupMonthName in MonthFont.
                            // The cell is right-aligned with a one-unit right margin.
                            r = new System.Windows.Documents.Run();
                            r.FontFamily = Fonts.MarkFont;
                            r.Text = esideCalc;
                            r.FontSize = SmallFontSize2 - 3;
                            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.ValueColor);
                            lblText.Inlines.Add(r);

                            r = new System.Windows.Documents.Run();
                            r.FontFamily = Fonts.NumberFont;
                            r.Text = dgg[0] + " ";
                            r.FontSize = CellFontSize;
                            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.ValueColor);
                            lblText.Inlines.Add(r);
                            r = new System.Windows.Documents.Run();
                            r.FontFamily = Fonts.MonthFont;
                            r.Text = LookupMonthName(dgg[1]);
                            r.FontSize = SmallFontSize2;
                            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.ValueColor);
                            lblText.Inlines.Add(r);
                            System.Windows.Controls.Grid.SetColumn(lblText, col);
                            System.Windows.Controls.Grid.SetRow(lblText, lblCol);

                            xgtable.Children.Add(lblText);
                        } else {
                            // The "----" placeholder still takes up a column, so the months that
                            // follow stay under their header names.
                            col = col + 1;
                            lblText = new System.Windows.Controls.TextBlock();
                            lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            r = new System.Windows.Documents.Run();
                            r.FontFamily = Fonts.NumberFont;
                            r.Text = "----";
                            r.FontSize = CellFontSize;
                            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.ValueColor);
                            lblText.Inlines.Add(r);

                            System.Windows.Controls.Grid.SetColumn(lblText, col);
                            System.Windows.Controls.Grid.SetRow(lblText, lblCol);
                            xgtable.Children.Add(lblText);
                        }
                    }
                }
                // The rstRow > 0 test stops the loop at once for a year with no data. monthPos
                // runs 10, 11, 0, 1 and on to 8 for l = 1 to 11, then 9 at l = 12 and 10 at l =
                // 13. With the two cells of the first block, l = 1 to 12 produce 2 + 24 = 26
                // cells, which is 13 per page.
                for(int l = 1; rstRow > 0 && l < 14; l++) {
                    monthPos = monthPos + 1;
                    // The modulo wraps monthPos after 11 back to 0, so the walk crosses into the
                    // start of the month list.
                    monthPos = ((monthPos) % 12);

                    for(int k = 0; k < 2; k++) {
                        monthFlagK = MonthColumnKeys[monthPos] + "_0_" + PakshaColumnKeys[k];
                        // The "_1_" column of a month and paksha holds an optional second date.
                        // When it is filled, the cell shows two dates instead of one.
                        monthFlagS = MonthColumnKeys[monthPos] + "_1_" + PakshaColumnKeys[k];

                        // monthPos is 10 at l = 1 and again at l = 13. Only the second time passes
                        // l > 10, and the break then ends the k loop before any cell is made.
                        // Because l = 13 is the last pass, the month loop ends there too.
                        if(monthPos == 10 && l > 10) {
                            break;
                        }

                        // When the walk returns to month 9 at l = 12, it reads a different pair of
                        // column names, with "1" placed before "_0_" and "_1_". For example, if
                        // MonthColumnKeys[9] were "X", the first block reads "X_0_" plus the
                        // paksha key, and this pass reads "X1_0_" plus the paksha key.
                        if(monthPos == 9) {
                            monthFlagK = MonthColumnKeys[monthPos] + "1_0_" + PakshaColumnKeys[k];
                            monthFlagS = MonthColumnKeys[monthPos] + "1_1_" + PakshaColumnKeys[k];
                        }
                        string[] dgg = dtc.Rows[0][monthFlagK].ToString().Split(' ');
                        // dty is read with the same column name as dtc, so each comparison is
                        // between the two cities' dates for the same month and paksha.
                        string[] dggq = dty.Rows[0][monthFlagK].ToString().Split(' ');

                        if(dgg.Length == 2) {
                            // The DataRow indexer returns DBNull.Value for a null field, and its
                            // ToString gives "". A null "_1_" field therefore counts as having no
                            // second date, and the cell is built the same way as in the first
                            // block.
                            if(dtc.Rows[0][monthFlagS].ToString() == "") {
                                if(dggq.Length == 2) {
                                    DateTime DtK = new DateTime(Convert.ToInt32(xDt.Year), IndexOfMonth(dgg[1]) + 1, Convert.ToInt32(dgg[0]));
                                    DateTime DtS = new DateTime(Convert.ToInt32(xDt.Year), IndexOfMonth(dggq[1]) + 1, Convert.ToInt32(dggq[0]));
                                    esideCalc = "";
                                    if(DtK.CompareTo(DtS) < 0) {
                                        esideCalc = ComparisonMarks[0];
                                    } else if(DtK.CompareTo(DtS) > 0) {
                                        esideCalc = ComparisonMarks[1];
                                    }
                                } else {
                                    esideCalc = ComparisonMarks[1];
                                }
                                // col is advanced before the cell is built. Whether the cell goes
                                // to the first or the second page is decided only afterwards, by
                                // the overflow check.
                                col = col + 1;
                                lblText = new System.Windows.Controls.TextBlock();
                                lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                lblText.Margin = new System.Windows.Thickness(0, 0, 1, 0);
                                r = new System.Windows.Documents.Run();
                                r.FontFamily = Fonts.MarkFont;
                                r.Text = esideCalc;
                                r.FontSize = SmallFontSize2 - 3;
                                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.ValueColor);
                                lblText.Inlines.Add(r);
                                r = new System.Windows.Documents.Run();
                                r.FontFamily = Fonts.NumberFont;
                                r.Text = dgg[0] + " ";
                                r.FontSize = CellFontSize;
                                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.ValueColor);
                                lblText.Inlines.Add(r);
                                r = new System.Windows.Documents.Run();
                                r.FontFamily = Fonts.MonthFont;
                                r.Text = LookupMonthName(dgg[1]);
                                r.FontSize = SmallFontSize2;
                                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.ValueColor);
                                lblText.Inlines.Add(r);
                            } else {
                                // A two-date cell is being built. For k = 0 it shows the "_0_"
                                // date and then the "_1_" date. For k = 1 the order is reversed,
                                // "_1_" first. Each date is compared with the other city's value
                                // in the same column and gets its own mark.
                                if(k == 1) {
                                    string[] dggqq = dtc.Rows[0][monthFlagS].ToString().Split(' ');
                                    string[] dggchkkk = dty.Rows[0][monthFlagS].ToString().Split(' ');
                                    dgg = dggqq;
                                    dggq = dggchkkk;
                                } else {
                                    string[] dggqq = dtc.Rows[0][monthFlagK].ToString().Split(' ');
                                    string[] dggchkk = dty.Rows[0][monthFlagK].ToString().Split(' ');
                                    dgg = dggqq;
                                    dggq = dggchkk;
                                }
                                if(dggq.Length == 2) {
                                    DateTime DtK = new DateTime(Convert.ToInt32(xDt.Year), IndexOfMonth(dgg[1]) + 1, Convert.ToInt32(dgg[0]));
                                    DateTime DtS = new DateTime(Convert.ToInt32(xDt.Year), IndexOfMonth(dggq[1]) + 1, Convert.ToInt32(dggq[0]));
                                    esideCalc = "";
                                    if(DtK.CompareTo(DtS) < 0) {
                                        esideCalc = ComparisonMarks[0];
                                    } else if(DtK.CompareTo(DtS) > 0) {
                                        esideCalc = ComparisonMarks[1];
                                    }
                                } else {
                                    esideCalc = ComparisonMarks[1];
                                }
                                col = col + 1;
                                // xNew collects both dates as one line: mark, day and a space,
                                // month, then "/", mark, day and month. The Viewbox with
                                // Stretch.Fill scales this line to the cell, so both dates fit
                                // within one 46-unit column.
                                xNew = new System.Windows.Controls.TextBlock();
                                xNew.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                xNew.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                r = new System.Windows.Documents.Run();
                                r.FontFamily = Fonts.MarkFont;
                                r.Text = esideCalc;
                                r.FontSize = SmallFontSize2 - 3;
                                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.ValueColor);
                                xNew.Inlines.Add(r);
                                r = new System.Windows.Documents.Run();
                                r.FontFamily = Fonts.NumberFont;
                                r.Text = dgg[0] + " ";
                                r.FontSize = CellFontSize;
                                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.ValueColor);
                                xNew.Inlines.Add(r);
                                r = new System.Windows.Documents.Run();
                                r.FontFamily = Fonts.MonthFont;
                                r.Text = LookupMonthName(dgg[1]);
                                r.FontSize = SmallFontSize2;
                                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.ValueColor);
                                xNew.Inlines.Add(r);

                                if(k == 0) {
                                    string[] dggqq = dtc.Rows[0][monthFlagS].ToString().Split(' ');
                                    string[] dggchkkk = dty.Rows[0][monthFlagS].ToString().Split(' ');
                                    dgg = dggqq;
                                    dggq = dggchkkk;
                                } else {
                                    string[] dggqq = dtc.Rows[0][monthFlagK].ToString().Split(' ');
                                    string[] dggchkkk = dty.Rows[0][monthFlagK].ToString().Split(' ');
                                    dgg = dggqq;
                                    dggq = dggchkkk;
                                }
                                if(dggq.Length == 2) {
                                    DateTime DtK = new DateTime(Convert.ToInt32(xDt.Year), IndexOfMonth(dgg[1]) + 1, Convert.ToInt32(dgg[0]));
                                    DateTime DtS = new DateTime(Convert.ToInt32(xDt.Year), IndexOfMonth(dggq[1]) + 1, Convert.ToInt32(dggq[0]));
                                    esideCalc = "";
                                    if(DtK.CompareTo(DtS) < 0) {
                                        esideCalc = ComparisonMarks[0];
                                    } else if(DtK.CompareTo(DtS) > 0) {
                                        esideCalc = ComparisonMarks[1];
                                    }
                                } else {
                                    esideCalc = ComparisonMarks[1];
                                }
                                System.Windows.Controls.Viewbox xvb = new System.Windows.Controls.Viewbox();
                                xvb.Stretch = System.Windows.Media.Stretch.Fill;
                                // ChartType 0 adds two units above and below the Viewbox, which
                                // shrinks the stretched pair of dates vertically within the row.
                                if(ChartType == 0) {
                                    xvb.Margin = new System.Windows.Thickness(0, 2, 0, 2);
                                }

                                // lblText only hosts the Viewbox, which is added to its inlines at
                                // the end of this branch. lblText is the element placed in the
                                // grid by the routing below. The Viewbox's own Grid.SetColumn and
                                // SetRow calls do not position it inside the TextBlock.
                                lblText = new System.Windows.Controls.TextBlock();

                                lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                lblText.Margin = new System.Windows.Thickness(1, 0, 1, 0);
                                lblText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.ValueColor);
                                r = new System.Windows.Documents.Run();
                                r.FontFamily = Fonts.NumberFont;
                                r.Text = "/";
                                r.FontSize = CellFontSize;
                                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.ValueColor);
                                xNew.Inlines.Add(r);

                                r = new System.Windows.Documents.Run();
                                r.FontFamily = Fonts.MarkFont;
                                r.Text = esideCalc;
                                r.FontSize = SmallFontSize2 - 3;
                                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.ValueColor);
                                xNew.Inlines.Add(r);

                                r = new System.Windows.Documents.Run();
                                r.FontFamily = Fonts.NumberFont;
                                r.Text = dgg[0];
                                r.FontSize = CellFontSize;
                                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.ValueColor);
                                xNew.Inlines.Add(r);
                                r = new System.Windows.Documents.Run();
                                r.FontFamily = Fonts.MonthFont;
                                r.Text = LookupMonthName(dgg[1]);
                                r.FontSize = SmallFontSize2;
                                r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.ValueColor);
                                xNew.Inlines.Add(r);
                                xvb.Child = xNew;

                                System.Windows.Controls.Grid.SetColumn(xvb, col);
                                System.Windows.Controls.Grid.SetRow(xvb, lblCol);
                                lblText.Inlines.Add(xvb);
                            }
                        } else {
                            // A missing "_0_" date gives a centred "----" placeholder. Like a real
                            // date, it goes through the overflow check and the page routing below.
                            col = col + 1;
                            lblText = new System.Windows.Controls.TextBlock();
                            lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            r = new System.Windows.Documents.Run();
                            r.FontFamily = Fonts.NumberFont;
                            r.Text = "----";
                            r.FontSize = CellFontSize;
                            r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.ValueColor);
                            lblText.Inlines.Add(r);
                        }
                        // When col passes 13, filling moves to the second page. Traced, the first
                        // page takes month 9 in columns 1 and 2, months 10, 11, 0, 1 and 2 in
                        // columns 3 to 12, and month 3's first cell in column 13. Month 3's second
                        // cell makes col 14, so it goes to column 1 of the second page. Months 4
                        // to 8 then fill columns 2 to 11, and the second month 9 pass fills
                        // columns 12 and 13.
                        if(col > 13) {
                            rowSequence = rowSequence + 1;
                            col = 1;
                        }
                        // Once rowSequence is 2 it stays 2 for the rest of the year, because col
                        // cannot pass 13 again. lblCol and lblCol1 hold the same year row here, so
                        // both pages put the year's cells at the same row index.
                        if(rowSequence == 1) {
                            System.Windows.Controls.Grid.SetColumn(lblText, col);
                            System.Windows.Controls.Grid.SetRow(lblText, lblCol);
                            xgtable.Children.Add(lblText);
                        } else if(rowSequence == 2) {
                            System.Windows.Controls.Grid.SetColumn(lblText, col);
                            System.Windows.Controls.Grid.SetRow(lblText, lblCol1);
                            xgtable1.Children.Add(lblText);
                        }
                    }
                }
                // After the month loop, col is the last column filled on the second page. Columns
                // col + 1 to 13 of xgtable1 get "----". A complete year ends at 13, so nothing is
                // added. A year with no data leaves col at 0, so all thirteen columns are filled.
                for(int l = col + 1; l < 14; l++) {
                    lblText = new System.Windows.Controls.TextBlock();
                    lblText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    lblText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    r = new System.Windows.Documents.Run();
                    r.FontFamily = Fonts.NumberFont;
                    r.Text = "----";
                    r.FontSize = CellFontSize;
                    r.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.ValueColor);
                    lblText.Inlines.Add(r);
                    System.Windows.Controls.Grid.SetColumn(lblText, l);
                    System.Windows.Controls.Grid.SetRow(lblText, lblCol1);
                    xgtable1.Children.Add(lblText);
                }
            }
            System.Windows.Controls.Border b;//Row line
            //upper, 1st row
            b = new System.Windows.Controls.Border();
            // Horizontal rules are Borders with only a bottom thickness and VerticalAlignment
            // Bottom, so each draws a line along the lower edge of its row. This one, under row 2,
            // separates the city row from the month header.
            b.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            b.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
            b.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            b.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(b, 2);
            System.Windows.Controls.Grid.SetColumn(b, 0);
            System.Windows.Controls.Grid.SetColumnSpan(b, 14);
            xgtable.Children.Add(b);

            //months header 2nd row
            b = new System.Windows.Controls.Border();
            b.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            b.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
            b.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            b.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            // The rule under the festival-name row starts at column 1. This leaves no line in
            // column 0 between the row 3 and row 4 labels there.
            System.Windows.Controls.Grid.SetRow(b, 3);
            System.Windows.Controls.Grid.SetColumn(b, 1);
            System.Windows.Controls.Grid.SetColumnSpan(b, 14);
            xgtable.Children.Add(b);

            //months header 3rd row
            b = new System.Windows.Controls.Border();
            b.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            b.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
            b.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            b.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(b, 4);
            System.Windows.Controls.Grid.SetColumn(b, 0);
            System.Windows.Controls.Grid.SetColumnSpan(b, 14);
            xgtable.Children.Add(b);

            //list and ekadashi values row line 
            b = new System.Windows.Controls.Border();
            b.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            b.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
            b.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            b.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(b, 5);
            System.Windows.Controls.Grid.SetColumn(b, 0);
            System.Windows.Controls.Grid.SetColumnSpan(b, 14);
            xgtable.Children.Add(b);

            //list and ekadashi values other rows line
            for(int k = 1; k < (lblCol / 5); k++) {
                // k runs from 1 to lblCol / 5 - 1. With lblCol at 55 that is 1 to 10, giving thin
                // GridLineColor rules under rows 10, 15 and so on up to 55. Year rows start at 6,
                // so a line falls after every fifth year, and the last one is under the final row.
                b = new System.Windows.Controls.Border();
                b.BorderThickness = new System.Windows.Thickness(0, 0, 0, 0.5);
                b.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.GridLineColor);
                b.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                b.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                //row->this alignment is for row borders, 
                System.Windows.Controls.Grid.SetRow(b, (k * 5) + 5);
                System.Windows.Controls.Grid.SetColumn(b, 0);
                System.Windows.Controls.Grid.SetColumnSpan(b, 14);
                xgtable.Children.Add(b);
            }

            //Vertical Lines for Table 
            int[] indx1 = {
                0, 2, 4, 6, 8, 10, 12
            };
            // These lines run along the right edge of columns 0, 2 and so on up to 12, dividing
            // the first page's month pairs. They start at row 3, so they also divide the festival
            // names. A row span of 55 from row 3 runs past the last row, and the Grid cuts it off
            // at row 55.
            for(int k = 0; k < indx1.Length; k++) {
                b = new System.Windows.Controls.Border();

                b.BorderThickness = new System.Windows.Thickness(0.5, 0, 0, 0);
                b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
                b.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                b.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(b, 3);
                System.Windows.Controls.Grid.SetColumn(b, indx1[k]);
                System.Windows.Controls.Grid.SetRowSpan(b, lblCol);
                xgtable.Children.Add(b);
            }

            int[] indx11 = {
                1, 3, 5, 7, 9, 11
            };
            // The lines on the right of odd columns 1 to 11 split each month's two paksha cells.
            // They start at row 4 so that they do not cut through the two-column festival names in
            // row 3.
            for(int k = 0; k < indx11.Length; k++) {
                b = new System.Windows.Controls.Border();
                b.BorderThickness = new System.Windows.Thickness(0.5, 0, 0, 0);
                b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
                b.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                b.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(b, 4);
                System.Windows.Controls.Grid.SetColumn(b, indx11[k]);
                System.Windows.Controls.Grid.SetRowSpan(b, lblCol);
                xgtable.Children.Add(b);
            }
            //Lines around the table...

            //vertical line at left hand and right hand side of table ... 
            if(!BordersEnabled) {
                // These frame lines are drawn only when BordersEnabled is false. When it is true,
                // the xborder around the whole grid draws the frame instead. The lines are a right
                // edge at column 13 and a left edge at column 0, both from row 3, and a bottom
                // rule under the last year row, lblCol.
                b = new System.Windows.Controls.Border();
                b.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
                b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
                b.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                b.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(b, 3);
                System.Windows.Controls.Grid.SetColumn(b, 13);
                System.Windows.Controls.Grid.SetRowSpan(b, lblCol + 1);
                xgtable.Children.Add(b);

                b = new System.Windows.Controls.Border();
                b.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
                b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
                b.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                b.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(b, 3);
                System.Windows.Controls.Grid.SetColumn(b, 0);
                System.Windows.Controls.Grid.SetRowSpan(b, lblCol + 1);
                xgtable.Children.Add(b);

                //bottom line 
                b = new System.Windows.Controls.Border();
                b.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
                b.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
                b.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                b.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(b, lblCol);
                System.Windows.Controls.Grid.SetColumn(b, 0);
                System.Windows.Controls.Grid.SetColumnSpan(b, 14);
                xgtable.Children.Add(b);
            }

            //upper, 1st row
            b = new System.Windows.Controls.Border();
            // The second page repeats the first page's header rules under rows 2, 3, 4 and 5, and
            // the five-year rules, at the same row indices.
            b.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            b.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
            b.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            b.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(b, 2);
            System.Windows.Controls.Grid.SetColumn(b, 0);
            System.Windows.Controls.Grid.SetColumnSpan(b, 14);
            xgtable1.Children.Add(b);

            //months header 2nd row
            b = new System.Windows.Controls.Border();
            b.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            b.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
            b.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            b.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(b, 3);
            System.Windows.Controls.Grid.SetColumn(b, 1);
            System.Windows.Controls.Grid.SetColumnSpan(b, 14);
            xgtable1.Children.Add(b);

            //months header 3rd row
            b = new System.Windows.Controls.Border();
            b.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            b.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
            b.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            b.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(b, 4);
            System.Windows.Controls.Grid.SetColumn(b, 0);
            System.Windows.Controls.Grid.SetColumnSpan(b, 14);
            xgtable1.Children.Add(b);

            //list and ekadashi values row line 
            b = new System.Windows.Controls.Border();
            b.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            b.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
            b.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            b.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(b, 5);
            System.Windows.Controls.Grid.SetColumn(b, 0);
            System.Windows.Controls.Grid.SetColumnSpan(b, 14);
            xgtable1.Children.Add(b);

            //list and ekadashi values other rows line
            for(int k = 1; k < (lblCol1 / 5); k++) {
                b = new System.Windows.Controls.Border();
                b.BorderThickness = new System.Windows.Thickness(0, 0, 0, 0.5);
                b.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.GridLineColor);
                b.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                b.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                //row->this alignment is for row borders, 
                System.Windows.Controls.Grid.SetRow(b, (k * 5) + 5);
                System.Windows.Controls.Grid.SetColumn(b, 0);
                System.Windows.Controls.Grid.SetColumnSpan(b, 14);
                xgtable1.Children.Add(b);
            }

            //Vertical 1 line
            int[] indx2 = {
                2, 4, 6, 8, 10, 12
            };
            // On the second page each month pair is shifted by one column, because month 3 sits
            // alone in column 1. The paksha splits here fall on the right of even columns 2 to 12
            // and start at row 4, clear of the festival names.
            for(int k = 0; k < indx2.Length; k++) {
                b = new System.Windows.Controls.Border();
                b.BorderThickness = new System.Windows.Thickness(0.5, 0, 0, 0);
                b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
                b.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                b.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(b, 4);
                System.Windows.Controls.Grid.SetColumn(b, indx2[k]);
                System.Windows.Controls.Grid.SetRowSpan(b, lblCol1);
                xgtable1.Children.Add(b);
            }

            //vertical 2 line
            int[] indx21 = {
                0, 1, 3, 5, 7, 9, 11
            };
            // The month boundaries on the second page fall on the right of columns 0, 1, 3 and so
            // on up to 11. They start at row 3 so that they also separate the festival names.
            for(int k = 0; k < indx21.Length; k++) {
                b = new System.Windows.Controls.Border();
                b.BorderThickness = new System.Windows.Thickness(0.5, 0, 0, 0);
                b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
                b.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                b.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(b, 3);
                System.Windows.Controls.Grid.SetColumn(b, indx21[k]);
                System.Windows.Controls.Grid.SetRowSpan(b, lblCol1);
                xgtable1.Children.Add(b);
            }
            // When BordersEnabled is false, the second page gets its own frame lines, matching the
            // first page's frame.
            if(!BordersEnabled) {
                b = new System.Windows.Controls.Border();
                b.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
                b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
                b.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                b.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(b, 3);
                System.Windows.Controls.Grid.SetColumn(b, 13);
                System.Windows.Controls.Grid.SetRowSpan(b, lblCol1 + 1);
                xgtable1.Children.Add(b);

                b = new System.Windows.Controls.Border();
                b.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
                b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
                b.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                b.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(b, 3);
                System.Windows.Controls.Grid.SetColumn(b, 0);
                System.Windows.Controls.Grid.SetRowSpan(b, lblCol1 + 1);
                xgtable1.Children.Add(b);

                //bottom horizontal line
                b = new System.Windows.Controls.Border();
                b.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
                b.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                b.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
                b.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                b.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(b, lblCol1);
                System.Windows.Controls.Grid.SetColumn(b, 0);
                System.Windows.Controls.Grid.SetColumnSpan(b, 14);
                xgtable1.Children.Add(b);
            }

            // With BordersEnabled, the grid is wrapped in a one-unit border with BorderRadius
            // corners. Otherwise the Border has no thickness, and the separate frame lines drawn
            // above outline the table.
            System.Windows.Controls.Border xborder = new System.Windows.Controls.Border();
            if(BordersEnabled == true) {
                xborder.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                xborder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
                xborder.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }

            // lastRow is 5, the last header row. AddRangeRowRules gets the grid by ref together
            // with 2, lastRow + 1 = 6 and the final row index, 55. AddVerticalRulesAt gets 1, the
            // column offsets 0, 2 and 4, and the same final row.
            int lastRow = 5;
            AddRangeRowRules(ref xgtable, 2, lastRow + 1, lblCol);
            int[] cols = {
                0, 2, 4
            };
            AddVerticalRulesAt(ref xgtable, 1, cols, lblCol);
            // The elements nest as grid inside border, border inside the stretching Viewbox, and
            // the Viewbox inside the margin-positioned grdImg. grdImg is what gets added to Page.
            xborder.Child = xgtable;
            vw.Child = xborder;
            grdImg.Children.Add(vw);
            Page.Children.Add(grdImg);

            string fl = "PanchBottom,0,0,0,0,0";

            // The footer is printed only on the first page. The second page, built below, gets no
            // PrintChartPage call.
            PrintChartPage(fl, "0,796", "640,25", "");

            // In SinglePageMode, the method returns before building the second page if PageNumber2
            // has reached MaxPages, so that page's table is left out. Otherwise only PageNumber2
            // advances. In the other mode the first page is committed: PageNumber advances,
            // AddCurrentPage runs, PageNumber2 advances and a label is recorded. For example, with
            // PageLabelPrefix "P" and PageNumber2 going from 4 to 5, the label is "P-[5]".
            if(SinglePageMode) {
                if(MaxPages == PageNumber2) {
                    return;
                }

                PageNumber2 = PageNumber2 + 1;
            } else {
                PageNumber = PageNumber + 1;
                this.AddCurrentPage();
                PageNumber2 = PageNumber2 + 1;
                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }

            // The second page starts with the same StartPage, BaseOffset reset and ComputeScale
            // sequence as the first. It reuses the leftMargin and topMargin computed at the start
            // rather than scaling them again.
            this.StartPage();
            BaseOffset = 0;
            this.ComputeScale(width, height);
            grdImg = new System.Windows.Controls.Grid();
            grdImg.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grdImg.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            vw = new System.Windows.Controls.Viewbox();
            // The second panel is given the same margins and size as the first, so the two tables
            // print at the same position on their pages.
            grdImg.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            grdImg.Width = width * WidthScale;
            grdImg.Height = height * HeightScale;
            grdImg.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(vw, 0);
            System.Windows.Controls.Grid.SetColumn(vw, 0);
            vw.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            vw.Stretch = System.Windows.Media.Stretch.Fill;
            xborder = new System.Windows.Controls.Border();
            if(BordersEnabled == true) {
                xborder.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                xborder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.LineColor);
                xborder.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }

            // lblCol is passed here for the second grid as well. Both cursors end at 55, so it
            // gives the same final row as lblCol1.
            AddRangeRowRules(ref xgtable1, 2, lastRow + 1, lblCol);
            cols = new int[] {
                0,
                2,
                4
            };
            AddVerticalRulesAt(ref xgtable1, 1, cols, lblCol);
            xborder.Child = xgtable1;
            vw.Child = xborder;
            grdImg.Children.Add(vw);
            // The method ends once the second table is on Page. It does not print a footer, add
            // the page or update the counters for this second page.
            Page.Children.Add(grdImg);
        }
    }
}
