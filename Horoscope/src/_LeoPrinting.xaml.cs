/*
 * Builds one printed page holding a grid table of times and formatted values for each entry in
 * Latitudes, laid out in nine columns, and appends it to Page. BuildPrintLayout26 first calls
 * StartPage and ComputeScale, derives the font size fields from ScaleX, ScaleY and ChartType, then
 * adds title and location header rows before filling three blocks of eight columns from the two
 * arrays returned by Panchang.CallAscTableReportForPrint. To get those arrays it sets the global
 * ActiveSet to a fixed-date SetClass carrying the current latitude and temporarily changes
 * GlobalFunction.OptAyanamsaIndex, restoring it as the last step. The finished Grid is wrapped in
 * a Border, a Viewbox and an outer margin Grid before being added to Page.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using DallaRa;
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;
using System.Windows.Xps.Packaging;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Resources;
using System.Windows.Xps;
using Microsoft.Win32;
using System.Management;
using System.Xml.Serialization;
using System.Drawing.Printing;
using System.Windows.Markup;
using Newtonsoft.Json;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the page at the given width and height. Left and top pass through
        /// LeftMarginToPage and TopMarginToPage, while right and bottom go into the outer margin
        /// unchanged. ChartType 0 selects the English title and location strings; every other value
        /// selects the alternate strings.
        /// </summary>
        private void BuildPrintLayout26(double left, double right, double top, double bottom, double width, double height)
        {
            double LeftInmm = left, RightInmm = right, BottomInmm = bottom;
            // StartPage runs before anything is added to Page, and ComputeScale runs before ScaleX
            // and ScaleY are first read below.
            StartPage(); BaseOffset = 0; ComputeScale(width, height);
            double LeftMarginInCm = LeftMarginToPage(LeftInmm); double TopMarginInCm = TopMarginToPage(top);
            double NewLnden = ScaleX;
            // The font scale is the smaller of ScaleX and ScaleY. With ScaleX 1.2 and ScaleY
            // 0.9 the scale is 0.9, and a base of 11 gives (int)(11 * 0.9) = 9 because the cast
            // truncates.
            if (ScaleX > ScaleY)
            {
                NewLnden = ScaleY;
            }
            // ChartType 11 shares the smaller size offsets with 0 here, though below it takes the
            // alternate title and location strings like every other non-zero type. Example with
            // BaseSize 10, Padding 0 and scale 0.9: CellFontSize is (int)(11 * 0.9) = 9 in this
            // branch and (int)(13 * 0.9) = 11 in the other.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * NewLnden); TitleFontSize = (int)((TitleFontBase + 2 + Padding) * NewLnden); TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * NewLnden); CellFontSize = (int)((BaseSize + 1 + Padding) * NewLnden);
            }
            else
            {
                // In this branch TitleFontSize2 builds on BaseSize rather than TitleBaseSize.
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * NewLnden); TitleFontSize = (int)((TitleFontBase + 2 + Padding) * NewLnden); TitleFontSize2 = (int)((BaseSize + 1 + Padding) * NewLnden); CellFontSize = (int)((BaseSize + 3 + Padding) * NewLnden);
            }

            CalculationHelpers Formatter = new CalculationHelpers();

            // Column 0 is 40 * ScaleX wide for the row labels and columns 1 to 8 are 75 * ScaleX
            // each, so with ScaleX 1 the columns total 640 units. Every cell below addresses these
            // nine columns by index 0 to 8.
            Grid fpChart = new System.Windows.Controls.Grid();
            fpChart.Width = width * WidthScale;
            fpChart.Height = height * HeightScale;
            ColumnDefinition csd = new ColumnDefinition();
            csd.Width = new GridLength(40 * ScaleX);
            fpChart.ColumnDefinitions.Add(csd);
            csd = new ColumnDefinition();
            csd.Width = new GridLength(75 * ScaleX);
            fpChart.ColumnDefinitions.Add(csd);
            csd = new ColumnDefinition();
            csd.Width = new GridLength(75 * ScaleX);
            fpChart.ColumnDefinitions.Add(csd);
            csd = new ColumnDefinition();
            csd.Width = new GridLength(75 * ScaleX);
            fpChart.ColumnDefinitions.Add(csd);
            csd = new ColumnDefinition();
            csd.Width = new GridLength(75 * ScaleX);
            fpChart.ColumnDefinitions.Add(csd);
            csd = new ColumnDefinition();
            csd.Width = new GridLength(75 * ScaleX);
            fpChart.ColumnDefinitions.Add(csd);
            csd = new ColumnDefinition();
            csd.Width = new GridLength(75 * ScaleX);
            fpChart.ColumnDefinitions.Add(csd);
            csd = new ColumnDefinition();
            csd.Width = new GridLength(75 * ScaleX);
            fpChart.ColumnDefinitions.Add(csd);
            csd = new ColumnDefinition();
            csd.Width = new GridLength(75 * ScaleX);
            fpChart.ColumnDefinitions.Add(csd);

            TextBlock Tbk;
            // RowSeq holds the index of the last row added or the row being filled; starting at -1
            // makes the first added row index 0.
            int RowSeq = -1;
            // fpBstd is the outer one-cell grid that carries the page margins and holds the
            // Viewbox.
            Grid fpBstd = new System.Windows.Controls.Grid();
            fpBstd.RowDefinitions.Add(new RowDefinition());
            fpBstd.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox fpVb = new Viewbox();

            fpBstd.Margin = new Thickness(LeftMarginInCm, TopMarginInCm, RightInmm, BottomInmm);
            fpBstd.Width = width * WidthScale;
            fpBstd.Height = height * HeightScale;
            fpBstd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(fpVb, 0);
            Grid.SetColumn(fpVb, 0);
            fpVb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill scales the chart on each axis independently. fpChart and fpBstd are both sized
            // to width * WidthScale by height * HeightScale so the scale stays even; if those sizes
            // diverge, the text is distorted.
            fpVb.Stretch = System.Windows.Media.Stretch.Fill;

            LeoPrinting lc = this;
            // Latitudes is set on this instance to a single entry, so the location loop below runs
            // once. BirthLbl, Location and Distract are indexed with the same i and need at least
            // as many entries as Latitudes.
            string[] LocationDetailsEng = { "25:37N" };
            lc.Latitudes = LocationDetailsEng;

            string[] LocDetailLbl = { "25:37" };
            string[] BirthLbl = LocDetailLbl;
            string[] Location = { "" };
            string[] Location1 = { "" };
            string[] Distract = Location1;
            string PgTitlDt = "";
            int TabWtClStrtPos = 9;
            if (ChartType == 0)
            {
                PgTitlDt = "Ascendent Table- Based on Sidereal Time";
                string[] NewLocDetail = { "(Allahabad 25:28, Jhansi 25:27, Varanasi 25:19)" }; Location = NewLocDetail;
                string[] DistractEng = { "Patna" }; Distract = DistractEng;
            }
            else
            {
                PgTitlDt = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                string[] NewLocDetail = { "¼bykgkckn 25%28] >k¡lh 25%27] okjk.klh 25%19½" }; Location = NewLocDetail;
                string[] DistractHin = { "iVuk" }; Distract = DistractHin;
            }



            // Rows 0 and 1 hold the page title, which spans both rows and all nine columns.
            fpChart.RowDefinitions.Add(new RowDefinition());
            RowSeq = RowSeq + 1;
            fpChart.RowDefinitions.Add(new RowDefinition());
            RowSeq = RowSeq + 1;

            Tbk = new TextBlock();
            Tbk.FontSize = TitleFontSize;
            Tbk.FontFamily = Fonts.TextFamily08;

            Tbk.FontWeight = FontWeights.Bold;
            Tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(Tbk, RowSeq - 1);
            Grid.SetRowSpan(Tbk, 2);
            Grid.SetColumn(Tbk, 0);
            Grid.SetColumnSpan(Tbk, 9);
            Tbk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Tbk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Tbk.Text = PgTitlDt;
            fpChart.Children.Add(Tbk);

            // BlockStartRow holds the first row of the block being filled; every vertical rule in
            // a block spans down from it.
            int BlockStartRow = 0;
            Panchang PCS = new Panchang();
            DallaRa.DtType aroc = new DallaRa.DtType();
            SetClass PRTCST = new SetClass();
            // Astronomy is created on first use and reused on later calls.
            if (Astronomy == null)
            {
                Astronomy = new Astronomy();
            }
            TmType TR = new TmType();
            // OptAyanamsaIndex is global; its value is kept in TempAyanIndex and restored only in
            // the method's last statement, so an exception before that leaves it at 7.
            byte TempAyanIndex = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
            int j;
            double[] oXaxY = null, oXaxY1 = null;
            Border hBorder;

            // Each latitude adds two header rows and 24 table rows. With one latitude the header
            // takes rows 2 and 3, the blocks take rows 4 to 27, and RowSeq ends at 28.
            for (int i = 0; i < lc.Latitudes.Count(); i++)
            {
                fpChart.RowDefinitions.Add(new RowDefinition());
                RowSeq = RowSeq + 1;
                // Only the two location header rows get a fixed height of 16 * ScaleY. Every other
                // row keeps the default star height and shares the remaining height equally.
                fpChart.RowDefinitions[RowSeq].Height = new GridLength(16 * ScaleY);
                fpChart.RowDefinitions.Add(new RowDefinition());
                RowSeq = RowSeq + 1;
                fpChart.RowDefinitions[RowSeq].Height = new GridLength(16 * ScaleY);
                // The header line spans the two new rows and is made of runs: a resource label,
                // the location label, the direction name, and the optional Distract and Location
                // texts.
                Tbk = new TextBlock();
                Tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(Tbk, RowSeq - 1);
                Grid.SetRowSpan(Tbk, 2);
                Grid.SetColumn(Tbk, 0);
                Grid.SetColumnSpan(Tbk, 9);
                Tbk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                Tbk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Run Rn = new Run();
                // SplitResourceText yields an array here, and reading entry 7 needs at least eight
                // parts.
                Rn.Text = ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                Rn.FontFamily = Fonts.TextFamily11;
                Rn.FontSize = TitleFontSize2;
                Rn.FontWeight = FontWeights.Bold;
                Tbk.Inlines.Add(Rn);
                // Location
                Rn = new Run();
                Rn.Text = " " + BirthLbl[i] + " ";
                Rn.FontFamily = Fonts.TextFamily25;
                // ChartType 0 and 11 keep the full header size for the location label; other types
                // use it minus 4.
                if (ChartType == 0 || ChartType == 11)
                {
                    Rn.FontSize = TitleFontSize2;
                }
                else
                {
                    Rn.FontSize = (TitleFontSize2 - 4);
                }
                Rn.FontWeight = FontWeights.Bold;
                Tbk.Inlines.Add(Rn);
                // Direction
                Rn = new Run();
                // The latitude string is parsed into the SetClass created before the loop only to
                // read its Direction, which picks the direction name from the
                // DirectionLabelsFullNm list.
                PRTCST.Latitude.StrToLatLongType(lc.Latitudes[i]);
                Rn.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(PRTCST.Latitude.Direction)];
                Rn.FontFamily = Fonts.TextFamily11;
                Rn.FontSize = TitleFontSize2;
                Rn.FontWeight = FontWeights.Bold;
                Tbk.Inlines.Add(Rn);

                // Empty entries in Distract or Location add no run, so the header then ends after
                // the direction name.
                if (Distract[i] != "")
                {
                    Rn = new Run();
                    Rn.Text = separatorText + " " + Distract[i];
                    Rn.FontFamily = Fonts.TextFamily11;
                    Rn.FontSize = TitleFontSize2;
                    Rn.FontWeight = FontWeights.Bold;
                    Tbk.Inlines.Add(Rn);
                }
                if (Location[i] != "")
                {
                    Rn = new Run();
                    Rn.Text = " " + Location[i];
                    Rn.FontFamily = Fonts.TextFamily11;
                    if (ChartType == 0 || ChartType == 11)
                    {
                        Rn.FontSize = (SmallFontSize2 - 1);
                    }
                    else
                    {
                        Rn.FontSize = (SmallFontSize2 + 1);
                    }
                    Tbk.Inlines.Add(Rn);
                }
                fpChart.Children.Add(Tbk);
                // Thin rule along the bottom of the second header row, under the location line.
                hBorder = new Border();
                hBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                hBorder.CornerRadius = new CornerRadius(BorderRadius);
                hBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                hBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                hBorder.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(hBorder, RowSeq);
                Grid.SetColumn(hBorder, 0);
                Grid.SetColumnSpan(hBorder, 9);
                fpChart.Children.Add(hBorder);
                string[] lbl = { "jk", "d", "fo" };
                // Adds the 24 rows that the three eight-row blocks below fill; the block loops
                // only index rows and add none.
                for (int pntr = 0; pntr < 24; pntr++)
                {
                    fpChart.RowDefinitions.Add(new RowDefinition());
                }
                // The first block starts on the row after the header. Its column 0 gets the
                // PanchHMS label, on the same row as the first block's hour cells.
                RowSeq++; BlockStartRow = RowSeq;
                Tbk = new TextBlock();
                Tbk.FontSize = SmallFontSize2;
                Tbk.FontFamily = Fonts.TextFamily06;
                Tbk.FontWeight = FontWeights.Bold;
                Tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(Tbk, RowSeq);
                Grid.SetColumn(Tbk, 0);
                Tbk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                Tbk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Tbk.Text = ChartData.SplitResourceText(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                fpChart.Children.Add(Tbk);

                // A new SetClass with a fixed date, midnight time, longitude and zone is built for
                // each latitude. Its first latitude is overwritten by the current Latitudes entry,
                // so only latitude varies between passes.
                PRTCST = new SetClass();
                PRTCST.DOB.StrToDtType("01/01/2001");
                PRTCST.TOB.StrToTmType("00:00:00");
                PRTCST.Latitude.StrToLatLongType("00:00N");
                PRTCST.Longitude.StrToLatLongType("82:30E");
                PRTCST.Zone.StrToLatLongType("82:30E");
                PRTCST.City = "Delhi";
                PRTCST.Country = "India";
                PRTCST.TCor = 0;
                PRTCST.Latitude.StrToLatLongType(lc.Latitudes[i]);
                // ActiveSet is global and is assigned before SetAstroData and
                // CallAscTableReportForPrint run; it is not reset when the method ends.
                DallaRa.GlobalFunction.ActiveSet = null; DallaRa.GlobalFunction.ActiveSet = PRTCST;
                Astronomy.SetAstroData();
                aroc.StrToDtType(PRTCST.DOB.DateToStr());
                // aroc is parsed from the date just set on PRTCST. oXaxY supplies the column
                // headings and oXaxY1 supplies the cell values.
                PCS.CallAscTableReportForPrint(aroc, out oXaxY, out oXaxY1);

                // iCnt counts values read from oXaxY1, six per column. A heading reads oXaxY at
                // the current iCnt, so headings use indexes 0, 6, 12 up to 138 and cells use 0 to
                // 143. For b = 1 and a = 3 the heading reads index (8 + 2) * 6 = 60.
                int iCnt = 0;
                // Three blocks are stacked vertically, each with eight value columns. Each block
                // is eight rows: a heading row, a label row and six value rows.
                for (int b = 0; b < 3; b++)
                {
                    for (int a = 1; a < 9; a++)
                    {
                        j = a;
                        Tbk = new TextBlock();
                        Tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        Grid.SetRow(Tbk, RowSeq);
                        Grid.SetColumn(Tbk, j);
                        Tbk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        Tbk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The value is formatted, reparsed as a time, and only its Hour is shown,
                        // followed by the first TimeUnitLabels entry; minutes and seconds are not
                        // displayed.
                        string ddd = Formatter.FormatMinuteSecondRounded(oXaxY[iCnt]);
                        TR.StrToTmType(ddd);
                        Rn = new Run(TR.Hour.ToString() + " ");
                        Rn.FontSize = CellFontSize;
                        Rn.FontWeight = FontWeights.Bold;
                        Rn.FontFamily = Fonts.TextFamily25;
                        Tbk.Inlines.Add(Rn);
                        Rn = new Run();
                        Rn.Text = TimeUnitLabels[0];
                        Rn.FontSize = SmallFontSize2;
                        Rn.FontWeight = FontWeights.Bold;
                        Rn.FontFamily = Fonts.TextFamily05;
                        Tbk.Inlines.Add(Rn);
                        fpChart.Children.Add(Tbk);

                        // Full-width rules at the top and bottom of the heading row are added once
                        // per column, so each block stacks eight copies of each pair on that row.
                        hBorder = new Border();
                        hBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        hBorder.CornerRadius = new CornerRadius(BorderRadius);
                        hBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        hBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        hBorder.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(hBorder, RowSeq);
                        Grid.SetColumn(hBorder, 0);
                        Grid.SetColumnSpan(hBorder, 9);
                        fpChart.Children.Add(hBorder);

                        hBorder = new Border();
                        hBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        hBorder.CornerRadius = new CornerRadius(BorderRadius);
                        hBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        hBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        hBorder.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(hBorder, RowSeq);
                        Grid.SetColumn(hBorder, 0);
                        Grid.SetColumnSpan(hBorder, 9);
                        fpChart.Children.Add(hBorder);

                        // The label row sits directly below the heading row of the same column.
                        RowSeq++;
                        // ChartType 0 shows a label row of plain runs and superscript runs at half
                        // CellFontSize; other types show the three lbl strings separated by colons
                        // in two fonts.
                        if (ChartType == 0)
                        {
                            Tbk = new TextBlock();
                            Tbk.FontSize = CellFontSize;
                            Tbk.FontFamily = Fonts.TextFamily25;
                            Tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            Grid.SetRow(Tbk, RowSeq);
                            Grid.SetColumn(Tbk, a);
                            Tbk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            Tbk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            Rn = new Run("s  :  ");
                            Rn.BaselineAlignment = BaselineAlignment.Center;
                            Rn.FontSize = CellFontSize;
                            Rn.FontWeight = FontWeights.Bold;
                            Rn.FontFamily = Fonts.TextFamily25;
                            Tbk.Inlines.Add(Rn);
                            Rn = new Run("o");
                            Rn.BaselineAlignment = BaselineAlignment.Superscript;
                            Rn.FontSize = CellFontSize * 0.5d;
                            Rn.FontWeight = FontWeights.Bold;
                            Rn.FontFamily = Fonts.TextFamily25;
                            Tbk.Inlines.Add(Rn);
                            Rn = new Run("  :  ");
                            Rn.BaselineAlignment = BaselineAlignment.Center;
                            Rn.FontSize = CellFontSize;
                            Rn.FontWeight = FontWeights.Bold;
                            Rn.FontFamily = Fonts.TextFamily25;
                            Tbk.Inlines.Add(Rn);
                            Rn = new Run("'");
                            Rn.BaselineAlignment = BaselineAlignment.Superscript;
                            Rn.FontSize = CellFontSize * 0.5d;
                            Rn.FontWeight = FontWeights.Bold;
                            Rn.FontFamily = Fonts.TextFamily25;
                            Tbk.Inlines.Add(Rn);
                            fpChart.Children.Add(Tbk);
                        }
                        else
                        {
                            Tbk = new TextBlock();
                            Tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            Grid.SetRow(Tbk, RowSeq);
                            Grid.SetColumn(Tbk, a);
                            Tbk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            Tbk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            Rn = new Run();
                            Rn.Text = lbl[0];
                            Rn.FontSize = SmallFontSize2 - 1;
                            Rn.FontWeight = FontWeights.Bold;
                            Rn.FontFamily = Fonts.TextFamily06;
                            Tbk.Inlines.Add(Rn);
                            Rn = new Run(" : ");
                            Rn.FontSize = CellFontSize - 1;
                            Rn.FontWeight = FontWeights.Bold;
                            Rn.FontFamily = Fonts.TextFamily25;
                            Tbk.Inlines.Add(Rn);
                            Rn = new Run();
                            Rn.Text = lbl[1];
                            Rn.FontSize = SmallFontSize2 - 1;
                            Rn.FontWeight = FontWeights.Bold;
                            Rn.FontFamily = Fonts.TextFamily06;
                            Tbk.Inlines.Add(Rn);
                            Rn = new Run(" : ");
                            Rn.FontSize = CellFontSize - 1;
                            Rn.FontWeight = FontWeights.Bold;
                            Rn.FontFamily = Fonts.TextFamily25;
                            Tbk.Inlines.Add(Rn);
                            Rn = new Run();
                            Rn.Text = lbl[2];
                            Rn.FontSize = SmallFontSize2 - 1;
                            Rn.FontWeight = FontWeights.Bold;
                            Rn.FontFamily = Fonts.TextFamily06;
                            Tbk.Inlines.Add(Rn);
                            fpChart.Children.Add(Tbk);
                        }
                        // Each column gets six value rows. Only column 1 also writes the row
                        // labels 00, 10, 20, 30, 40 and 50 (pntr * 10 as two digits) into column
                        // 0.
                        for (int pntr = 0; pntr < 6; pntr++)
                        {
                            RowSeq++;
                            if (j == 1)
                            {
                                Tbk = new TextBlock();
                                Tbk.FontSize = CellFontSize;
                                Tbk.FontFamily = Fonts.TextFamily25;
                                Tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                                Grid.SetRow(Tbk, RowSeq);
                                Grid.SetColumn(Tbk, 0);
                                Tbk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                Tbk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                Tbk.Text = String.Format("{0:D2}", pntr * 10);
                                fpChart.Children.Add(Tbk);
                            }
                            // iCnt advances once per value cell, which keeps the next column's
                            // heading index at a multiple of 6.
                            ddd = Formatter.FormatZodiacPosition(oXaxY1[iCnt]); iCnt++;
                            Tbk = new TextBlock();
                            Tbk.FontSize = CellFontSize;
                            Tbk.FontFamily = Fonts.TextFamily25;
                            Tbk.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            Grid.SetRow(Tbk, RowSeq);
                            Grid.SetColumn(Tbk, j);
                            Tbk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            Tbk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            Tbk.Text = ddd;
                            fpChart.Children.Add(Tbk);
                        }
                        // Column 1 also draws the right edge of column 0. Each vertical rule spans
                        // the block's eight rows, from BlockStartRow to RowSeq, which is
                        // BlockStartRow + 7 here.
                        if (j == 1)
                        {
                            hBorder = new Border();
                            hBorder.BorderThickness = new Thickness(0.25, 0, 0, 0);
                            hBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            hBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            hBorder.VerticalAlignment = VerticalAlignment.Stretch;
                            Grid.SetRow(hBorder, BlockStartRow);
                            Grid.SetColumn(hBorder, 0);
                            Grid.SetRowSpan(hBorder, RowSeq - BlockStartRow + 1);
                            fpChart.Children.Add(hBorder);
                        }
                        hBorder = new Border();
                        hBorder.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        hBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        hBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        hBorder.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(hBorder, BlockStartRow);
                        Grid.SetColumn(hBorder, j);
                        Grid.SetRowSpan(hBorder, RowSeq - BlockStartRow + 1);
                        fpChart.Children.Add(hBorder);
                        // RowSeq returns to the block's first row for the next column. After
                        // column 8 it stays on the block's last row, so the step below moves to
                        // the next block.
                        if (j < 8)
                        {
                            RowSeq = BlockStartRow;
                        }
                    }
                    // Moves down eight rows: with BlockStartRow 4 the next blocks start at 12 and
                    // 20, and after the third block RowSeq is 28.
                    RowSeq++; BlockStartRow = RowSeq;
                }
            }
            // Heavier rule at the top of row 2, between the title and the location header.
            hBorder = new Border();
            hBorder.BorderThickness = new Thickness(0, 0.5, 0, 0);
            hBorder.CornerRadius = new CornerRadius(BorderRadius);
            hBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            hBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            hBorder.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(hBorder, 2);
            Grid.SetColumn(hBorder, 0);
            Grid.SetColumnSpan(hBorder, 9);
            fpChart.Children.Add(hBorder);
            hBorder = new Border();
            hBorder.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            hBorder.CornerRadius = new CornerRadius(BorderRadius);
            hBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            hBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            hBorder.VerticalAlignment = VerticalAlignment.Bottom;
            // After one latitude RowSeq is 28, so row 29 lies past the last row, 27. Grid places
            // an out-of-range row index in the last row, so this rule sits along the table's
            // bottom edge.
            Grid.SetRow(hBorder, RowSeq + 1);
            Grid.SetColumn(hBorder, 0);
            Grid.SetColumnSpan(hBorder, 9);
            fpChart.Children.Add(hBorder);

            // Without BordersEnabled, two side rules start at row 2 and run down the table. The
            // row span and column 14 exceed the grid, and Grid limits them to the last row and to
            // column 8.
            if (!BordersEnabled)
            {
                hBorder = new Border();
                hBorder.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                hBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                hBorder.HorizontalAlignment = HorizontalAlignment.Left;
                hBorder.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(hBorder, 2);
                Grid.SetColumn(hBorder, 0);
                Grid.SetRowSpan(hBorder, RowSeq + 1);
                fpChart.Children.Add(hBorder);

                hBorder = new Border();
                hBorder.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                hBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                hBorder.HorizontalAlignment = HorizontalAlignment.Right;
                hBorder.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(hBorder, 2);
                Grid.SetColumn(hBorder, 14);
                Grid.SetRowSpan(hBorder, RowSeq + 1);
                fpChart.Children.Add(hBorder);
            }

            Border brdr = new Border();
            // With BordersEnabled set, this border frames the whole chart. Without it, the side rules added
            // above draw the left and right edges instead.
            if (BordersEnabled)
            {
                brdr.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                brdr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                brdr.CornerRadius = new CornerRadius(BorderRadius);
            }
            // The rule helpers receive fpChart by reference with positions derived from RowSeq and
            // TabWtClStrtPos. AddRowRules and AddRangeRowRules get TabWtClStrtPos + 1 = 10.
            TabWtClStrtPos = 9;
            lc.AddVerticalRules(ref fpChart, 4, RowSeq + 1, TabWtClStrtPos); lc.AddRowRules(ref fpChart, new int[] { 1, 2, 3 }, TabWtClStrtPos + 1, 3);
            lc.AddRangeRowRules(ref fpChart, 5, TabWtClStrtPos + 1, RowSeq); lc.AddVerticalRulesAt(ref fpChart, 3, new int[] { 17, 20, 23 }, 1);
            // fpChart sits inside brdr, inside fpVb, inside fpBstd, so the Viewbox scales the
            // framed table as one unit.
            brdr.Child = fpChart;
            fpVb.Child = brdr;
            fpBstd.Children.Add(fpVb);
            // The outer grid is added to Page only after the table is complete, and
            // OptAyanamsaIndex is restored afterwards as the final statement.
            Page.Children.Add(fpBstd); GlobalFunction.OptAyanamsaIndex = TempAyanIndex;
        }
    }
}
