/*
 * Builds one printed page holding a table of values from the ascendant-table report, computed for
 * a single latitude of 25:00N, and adds it to Page. The method switches a shared ayanamsa option
 * and the shared active set to a fixed set of its own, runs SetAstroData, then fetches two
 * parallel arrays from CallAscTableReportForPrint. It lays these out in a nine-column grid: a
 * two-row title, then three bands of eight columns, each column holding an hour heading, a unit
 * sub-heading and six values. The grid is wrapped in a border and a stretching Viewbox inside a
 * margin grid, and the ayanamsa option is put back at the end.
 */
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;
using System.Printing;
using System.Management;
using System.Windows.Documents.DocumentStructures;
using System.Resources;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrint.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        //Ascendant table by sidereal time
        private void BuildTablePage(double left, double right, double top, double bottom, double wdth, double hght)
        {
            // Page scaling and margins are worked out first, because every size below reads
            // ScaleX, ScaleY, WidthScale or HeightScale.
            BaseOffset = 0;
            ApplyPageScale(wdth, hght);
            double lm = ToLeftMargin(left), tm = ToTopMargin(top);

            // Font sizes use the smaller of the two axis scales, so text never outgrows the
            // tighter direction; with ScaleX 1.2 and ScaleY 0.9, sc is 0.9.
            double sc = ScaleX;
            if (ScaleX > ScaleY)
                sc = ScaleY;
            // ChartType 0 and 11 take the second branch, every other value takes this one. The
            // casts truncate, so with BaseSize 10, Padding 0 and sc 0.9 the second branch gives
            // CellFontSize (int)(13 * 0.9) = 11.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * sc);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * sc);
                TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * sc);
                CellFontSize = (int)((BaseSize + 1 + Padding) * sc);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * sc);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * sc);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * sc);
                CellFontSize = (int)((BaseSize + 3 + Padding) * sc);
            }

            CalculationHelpers x = new CalculationHelpers();
            // The table grid has nine columns: a 40-unit column 0 for the row labels, then eight
            // 75-unit columns for the values, 640 units in all before scaling.
            Grid mn = new Grid();
            mn.Width = wdth * WidthScale;
            mn.Height = hght * HeightScale;
            ColumnDefinition colDef = new ColumnDefinition();
            colDef.Width = new GridLength(40 * ScaleX);
            mn.ColumnDefinitions.Add(colDef);
            for (int c = 1; c < 9; c++)
            {
                colDef = new ColumnDefinition();
                colDef.Width = new GridLength(75 * ScaleX);
                mn.ColumnDefinitions.Add(colDef);
            }

            TextBlock fnt;
            Run bl;
            System.Windows.Controls.Border bd;
            string teit;
            // canvas1 is a one-cell grid that carries the page margins; the Viewbox inside it
            // holds the framed table.
            Grid canvas1 = new Grid();
            Viewbox hostContainer = new Viewbox();
            canvas1.RowDefinitions.Add(new RowDefinition());
            canvas1.ColumnDefinitions.Add(new ColumnDefinition());

            canvas1.Margin = new Thickness(lm, tm, right, bottom);
            canvas1.Width = wdth * WidthScale;
            canvas1.Height = hght * HeightScale;
            canvas1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(hostContainer, 0);
            Grid.SetColumn(hostContainer, 0);

            hostContainer.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill scales the framed table to fill the Viewbox on both axes without
            // keeping its aspect ratio.
            hostContainer.Stretch = System.Windows.Media.Stretch.Fill;

            // This overwrites the class's Latitudes field, so anything that reads it later sees
            // this single entry. The loop below reads Latitudes, RLAGNTP, Rdegs and Rimgs at the
            // same index, so the four arrays must stay the same length.
            Latitudes = new string[] { "25:00N" };

            // RLAGNTP holds the latitude text shown in the title; Rimgs stays empty, so its title
            // run is skipped.
            string[] RLAGNTP = new string[] { "25:00" };
            string[] Rdegs = new string[] { "" };
            string[] Rimgs = new string[] { "" };

            // ChartType 0 gets the English place note for the title, and any other chart type gets
            // the string in the else branch.
            if (ChartType == 0)
            {
                Rdegs = new string[] { "(Udaipur 24:35, Gaya 24:48, Nalanda 25:07)" };
                Rimgs = new string[] { "" };
            }
            else
            {
                Rdegs = new string[] { "¼mn;iqj 24%35] x;k 24%48] ukyUnk 25%07½" };
                Rimgs = new string[] { "" };
            }

            // i3 is the row now being written, i4 the first row of the current band, and is4 the
            // value column in use. i3 starts at -1 so that the first increment lands on row 0.
            int is4 = 0, i3 = -1, i4 = 0;
            DallaRa.Panchang fn = new DallaRa.Panchang();
            DallaRa.DtType rp = new DallaRa.DtType();
            DallaRa.SetClass mn1 = new DallaRa.SetClass();

            // Astronomy is created lazily and kept in the field, so later pages reuse the same
            // instance.
            if (Astronomy == null)
                Astronomy = new DallaRa.Astronomy();
            DallaRa.TmType tm1 = new DallaRa.TmType();
            // The shared ayanamsa option is saved in cx and forced to 7 while the table is
            // computed; it is restored at the end of the method. Any early return added above that
            // point must restore it too.
            byte cx = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;

            // The loop runs once, for index 0 of the latitude arrays.
            for (int lkk = 0; lkk < 1; lkk++)
            {
                // The two title rows are the only rows with a fixed height (16 * ScaleY); every
                // row added later keeps the default star height and shares the rest of the grid's
                // height.
                mn.RowDefinitions.Add(new RowDefinition());
                i3++;
                mn.RowDefinitions[i3].Height = new GridLength(16 * ScaleY);
                mn.RowDefinitions.Add(new RowDefinition());
                i3++;
                mn.RowDefinitions[i3].Height = new GridLength(16 * ScaleY);

                // The title TextBlock spans both title rows and all nine columns and is built from
                // several Runs: a resource segment, the latitude text, the direction word, and the
                // optional notes.
                fnt = new TextBlock();
                fnt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(fnt, i3 - 1);
                Grid.SetRowSpan(fnt, 2);
                Grid.SetColumn(fnt, 0);
                Grid.SetColumnSpan(fnt, 9);
                fnt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                fnt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                bl = new Run();
                // ExpandTemplateSegments splits a resource string into segments, and this title
                // uses segment 7 of lBirthDetails.
                bl.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                bl.FontFamily = Fonts.TextFamily11;
                bl.FontSize = TitleFontSize2;
                bl.FontWeight = FontWeights.Bold;
                fnt.Inlines.Add(bl);
                bl = new Run();
                bl.Text = " " + RLAGNTP[lkk] + " ";
                bl.FontFamily = Fonts.TextFamily25;
                // Outside ChartType 0 and 11, the latitude digits are set 4 units smaller than the
                // rest of the title.
                if (ChartType == 0 || ChartType == 11)
                    bl.FontSize = TitleFontSize2;
                else
                    bl.FontSize = TitleFontSize2 - 4;
                bl.FontWeight = FontWeights.Bold;
                fnt.Inlines.Add(bl);
                bl = new Run();
                // The SetClass created earlier parses the latitude only so its Direction can pick
                // the direction word from the DirectionLabelsFullNm segments; it is replaced
                // before the calculation.
                mn1.Latitude.StrToLatLongType(Latitudes[lkk]);
                bl.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(mn1.Latitude.Direction)];
                bl.FontFamily = Fonts.TextFamily11;
                bl.FontSize = TitleFontSize2;
                bl.FontWeight = FontWeights.Bold;
                fnt.Inlines.Add(bl);
                // Empty strings mean no entry, so a title run is added only for a non-empty image
                // or degree note.
                if (Rimgs[lkk] != "")
                {
                    bl = new Run();
                    bl.Text = separatorText + " " + Rimgs[lkk];
                    bl.FontFamily = Fonts.TextFamily11;
                    bl.FontSize = TitleFontSize2;
                    bl.FontWeight = FontWeights.Bold;
                    fnt.Inlines.Add(bl);
                }
                // The place note is one unit below SmallFontSize2 for ChartType 0 and 11, and one
                // unit above it otherwise.
                if (Rdegs[lkk] != "")
                {
                    bl = new Run();
                    bl.Text = " " + Rdegs[lkk];
                    bl.FontFamily = Fonts.TextFamily11;
                    if (ChartType == 0 || ChartType == 11)
                        bl.FontSize = SmallFontSize2 - 1;
                    else
                        bl.FontSize = SmallFontSize2 + 1;
                    fnt.Inlines.Add(bl);
                }
                mn.Children.Add(fnt);

                // A thin rule along the bottom of the second title row divides the title from the
                // table body.
                bd = new System.Windows.Controls.Border();
                bd.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                bd.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(bd, i3);
                Grid.SetColumn(bd, 0);
                Grid.SetColumnSpan(bd, 9);
                mn.Children.Add(bd);

                // ImPlt holds the three sub-heading labels shown under each hour heading when
                // ChartType is not 0.
                string[] ImPlt = new string[3];
                ImPlt[0] = "jk"; ImPlt[1] = "d";
                ImPlt[2] = "fo";

                // Twenty-four body rows are added: three bands of eight rows each (hour heading,
                // sub-heading, six values), giving rows 2 to 25.
                for (int rr = 0; rr < 24; rr++)
                    mn.RowDefinitions.Add(new RowDefinition());
                // i3 moves to row 2, the first body row, and i4 records it as the start of the
                // first band.
                i3++;
                i4 = i3;

                // Column 0 of the first body row carries segment 1 of the PanchHMS resource as the
                // label for the row-label column.
                fnt = new TextBlock();
                fnt.FontSize = SmallFontSize2;
                fnt.FontFamily = Fonts.TextFamily06;
                fnt.FontWeight = FontWeights.Bold;
                fnt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(fnt, i3);
                Grid.SetColumn(fnt, 0);
                fnt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                fnt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                fnt.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                mn.Children.Add(fnt);

                // A fresh SetClass gets a fixed date, time, longitude, zone and place; only the
                // latitude assigned two lines down differs between tables.
                mn1 = new DallaRa.SetClass();
                mn1.DOB.StrToDtType("01/01/2001");
                mn1.TOB.StrToTmType("00:00:00");
                mn1.Latitude.StrToLatLongType("00:00N");
                mn1.Longitude.StrToLatLongType("82:30E"); mn1.Zone.StrToLatLongType("82:30E"); mn1.City = "Delhi"; mn1.Country = "India";
                mn1.TCor = 0;
                mn1.Latitude.StrToLatLongType(Latitudes[lkk]);
                DallaRa.GlobalFunction.ActiveSet = null;
                // Replaces the shared active set with the table's own set, so SetAstroData on the
                // next line and the table call read this latitude.
                DallaRa.GlobalFunction.ActiveSet = mn1;
                Astronomy.SetAstroData();

                // The date is copied into rp by formatting it to text and parsing it back. The
                // report fills two parallel arrays: ra supplies the hour headings and rb supplies
                // the cell values.
                rp.StrToDtType(mn1.DOB.DateToStr()); double[] ra = null, rb = null;
                fn.CallAscTableReportForPrint(rp, out ra, out rb);

                // kk is one index into both arrays. It moves only after each rb value, so ra is
                // read at multiples of six: the first column reads ra[0] and rb[0..5], the second
                // reads ra[6] and rb[6..11]. Three bands of eight columns use rb[0..143] and read
                // ra up to ra[138].
                var kk = 0;
                // hk walks the three bands and hk1 the eight value columns, which are grid columns
                // 1 to 8.
                for (int hk = 0; hk < 3; hk++)
                {
                    for (int hk1 = 1; hk1 < 9; hk1++)
                    {

                        is4 = hk1;
                        fnt = new TextBlock(); fnt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(fnt, i3);
                        Grid.SetColumn(fnt, is4);
                        fnt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        fnt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The ra value is turned into time text, parsed into tm1, and only its
                        // Hour is shown, followed by the first time-unit label.
                        teit = x.FormatMinuteSecondRounded(ra[kk]);
                        tm1.StrToTmType(teit);
                        bl = new Run(tm1.Hour.ToString() + " ");
                        bl.FontSize = CellFontSize;
                        bl.FontWeight = FontWeights.Bold;
                        bl.FontFamily = Fonts.TextFamily25;
                        fnt.Inlines.Add(bl);
                        bl = new Run();
                        bl.Text = TimeUnitLabels[0];
                        bl.FontSize = SmallFontSize2;
                        bl.FontWeight = FontWeights.Bold;
                        bl.FontFamily = Fonts.TextFamily05;
                        fnt.Inlines.Add(bl);
                        mn.Children.Add(fnt);
                        // These two rules frame the heading row. They are added again for every
                        // column of the band, so each band's heading row gets eight identical
                        // pairs stacked on it.
                        bd = new System.Windows.Controls.Border();
                        bd.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                        bd.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                        bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        bd.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        Grid.SetRow(bd, i3);
                        Grid.SetColumn(bd, 0);
                        Grid.SetColumnSpan(bd, 9);
                        mn.Children.Add(bd);

                        bd = new System.Windows.Controls.Border();
                        bd.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                        bd.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                        bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        bd.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        Grid.SetRow(bd, i3);
                        Grid.SetColumn(bd, 0);

                        Grid.SetColumnSpan(bd, 9);
                        mn.Children.Add(bd);
                        // Moving down one row puts the sub-heading under the hour heading.
                        i3++;

                        // ChartType 0 shows a fixed sub-heading whose degree and minute marks are
                        // half-size superscript Runs. Other chart types build the sub-heading from
                        // the three ImPlt labels instead.
                        if (ChartType == 0)
                        {
                            fnt = new TextBlock();
                            fnt.FontSize = CellFontSize;
                            fnt.FontFamily = Fonts.TextFamily25;
                            fnt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(fnt, i3);
                            Grid.SetColumn(fnt, hk1);
                            fnt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            fnt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            bl = new Run("s  :  ");
                            bl.BaselineAlignment = BaselineAlignment.Center;
                            bl.FontSize = CellFontSize;
                            bl.FontWeight = FontWeights.Bold;
                            bl.FontFamily = Fonts.TextFamily25;
                            fnt.Inlines.Add(bl);
                            bl = new Run("o");
                            bl.BaselineAlignment = BaselineAlignment.Superscript;
                            bl.FontSize = CellFontSize * 0.5;
                            bl.FontWeight = FontWeights.Bold;
                            bl.FontFamily = Fonts.TextFamily25;
                            fnt.Inlines.Add(bl);
                            bl = new Run("  :  ");
                            bl.BaselineAlignment = BaselineAlignment.Center;
                            bl.FontSize = CellFontSize;
                            bl.FontWeight = FontWeights.Bold;
                            bl.FontFamily = Fonts.TextFamily25;
                            fnt.Inlines.Add(bl);
                            bl = new Run("'");
                            bl.BaselineAlignment = BaselineAlignment.Superscript;
                            bl.FontSize = CellFontSize * 0.5;
                            bl.FontWeight = FontWeights.Bold;
                            bl.FontFamily = Fonts.TextFamily25;
                            fnt.Inlines.Add(bl);
                            mn.Children.Add(fnt);
                        }
                        else
                        {
                            // The ImPlt labels use Fonts.TextFamily06 at SmallFontSize2 - 1, and
                            // the separators use Fonts.TextFamily25 at CellFontSize - 1.
                            fnt = new TextBlock();
                            fnt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(fnt, i3);
                            Grid.SetColumn(fnt, hk1);
                            fnt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            fnt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            bl = new Run();
                            bl.Text = ImPlt[0];
                            bl.FontSize = SmallFontSize2 - 1;
                            bl.FontWeight = FontWeights.Bold;
                            bl.FontFamily = Fonts.TextFamily06;
                            fnt.Inlines.Add(bl);
                            bl = new Run(" : ");
                            bl.FontSize = CellFontSize - 1;
                            bl.FontWeight = FontWeights.Bold;
                            bl.FontFamily = Fonts.TextFamily25;
                            fnt.Inlines.Add(bl);
                            bl = new Run();
                            bl.Text = ImPlt[1];
                            bl.FontSize = SmallFontSize2 - 1;
                            bl.FontWeight = FontWeights.Bold;
                            bl.FontFamily = Fonts.TextFamily06;
                            fnt.Inlines.Add(bl);
                            bl = new Run(" : ");
                            bl.FontSize = CellFontSize - 1;
                            bl.FontWeight = FontWeights.Bold;
                            bl.FontFamily = Fonts.TextFamily25;
                            fnt.Inlines.Add(bl);
                            bl = new Run();
                            bl.Text = ImPlt[2];
                            bl.FontSize = SmallFontSize2 - 1;
                            bl.FontWeight = FontWeights.Bold;
                            bl.FontFamily = Fonts.TextFamily06;
                            fnt.Inlines.Add(bl);
                            mn.Children.Add(fnt);
                        }
                        
                        // Six value rows follow the sub-heading. Each one takes the next rb entry,
                        // formats it with FormatZodiacPosition and puts it in the current column.
                        for (int rhk = 0; rhk < 6; rhk++)
                        {
                            i3++;
                            // Only the first value column writes the row labels in column 0, so
                            // each label appears once per band: rhk * 10 with two digits gives 00,
                            // 10, 20, 30, 40 and 50.
                            if (is4 == 1)
                            {
                                fnt = new TextBlock();
                                fnt.FontSize = CellFontSize;
                                fnt.FontFamily = Fonts.TextFamily25;
                                fnt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(fnt, i3);
                                Grid.SetColumn(fnt, 0);
                                fnt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                fnt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                fnt.Text = string.Format("{0:D2}", (rhk * 10));
                                mn.Children.Add(fnt);
                            }
                            teit = x.FormatZodiacPosition(rb[kk]);
                            kk++;
                            fnt = new TextBlock();
                            fnt.FontSize = CellFontSize;
                            fnt.FontFamily = Fonts.TextFamily25;
                            fnt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(fnt, i3);
                            Grid.SetColumn(fnt, is4);
                            fnt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            fnt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            fnt.Text = teit;
                            mn.Children.Add(fnt);
                        }
                        // The right edge of column 0 is drawn once per band, from the heading row
                        // to the last value row. i3 - i4 + 1 is 8 here, for the heading, the
                        // sub-heading and the six values.
                        if (is4 == 1)
                        {
                            bd = new System.Windows.Controls.Border();
                            bd.BorderThickness = new System.Windows.Thickness(0.25, 0, 0, 0);
                            bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            bd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            Grid.SetRow(bd, i4);
                            Grid.SetColumn(bd, 0);
                            Grid.SetRowSpan(bd, (i3 - i4 + 1));
                            mn.Children.Add(bd);
                        }
                        // Each value column gets its own right-edge rule over the same eight rows.
                        bd = new System.Windows.Controls.Border();
                        bd.BorderThickness = new System.Windows.Thickness(0.25, 0, 0, 0);
                        bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        bd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        Grid.SetRow(bd, i4);
                        Grid.SetColumn(bd, is4);
                        Grid.SetRowSpan(bd, (i3 - i4 + 1));
                        mn.Children.Add(bd);
                        // Columns 1 to 7 rewind i3 to the band's heading row so the next column
                        // fills the same eight rows. After column 8, i3 stays on the band's last
                        // value row.
                        if (is4 < 8)
                            i3 = i4;
                    }
                    // Stepping past the last value row moves to the next band: rows 2, 10 and 18
                    // start the three bands. After the third band i3 is 26.
                    i3++;
                    i4 = i3;
                }
            }
            // A heavier rule sits on top of row 2, the first body row, and a second one below.
            bd = new System.Windows.Controls.Border();
            bd.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0);
            bd.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bd.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(bd, 2);
            Grid.SetColumn(bd, 0);
            Grid.SetColumnSpan(bd, 9);
            mn.Children.Add(bd);
            bd = new System.Windows.Controls.Border();
            bd.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0.5);
            bd.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bd.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            // Row i3 + 1 is 27, past the 26 defined rows, and Grid places an element with a row
            // index past its last row in the last row, so this rule draws the bottom edge of the
            // table.
            Grid.SetRow(bd, (i3 + 1));
            Grid.SetColumn(bd, 0);
            Grid.SetColumnSpan(bd, 9);
            mn.Children.Add(bd);


            // Without a rounded frame, the table's sides are drawn as two vertical rules from row
            // 2 down; with one, the outer Border below draws the whole outline.
            if (!RoundedFrame)
            {
                bd = new System.Windows.Controls.Border();
                bd.BorderThickness = new System.Windows.Thickness(0.5, 0, 0.5, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(bd, 2);
                Grid.SetColumn(bd, 0);
                Grid.SetRowSpan(bd, (i3 + 1));
                mn.Children.Add(bd);
                bd = new System.Windows.Controls.Border();
                bd.BorderThickness = new System.Windows.Thickness(0.5, 0, 0.5, 0);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(bd, 2);
                // Column 14 lies past the nine defined columns, so Grid puts this rule in the last
                // column and its right alignment puts it on the table's right edge.
                Grid.SetColumn(bd, 14);
                Grid.SetRowSpan(bd, (i3 + 1));
                mn.Children.Add(bd);
            }

            // but4 always wraps the table and draws an outline with BorderRadius corners only when
            // RoundedFrame is set. Otherwise it adds no visible border.
            System.Windows.Controls.Border but4 = new System.Windows.Controls.Border();

            if (RoundedFrame)
            {
                but4.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                but4.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                but4.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }

            // The class's rule helpers add the remaining grid lines to the grid, passed by ref,
            // using these fixed row and column arguments.
            AddVerticalRules(ref mn, 4, (i3 + 1), 9);

            AddRowRules(ref mn, new int[] { 1, 2, 3 }, 10, 3);
            AddRangeRowRules(ref mn, 5, 10, i3);
            AddVerticalRulesAt(ref mn, 3, new int[] { 17, 20, 23 }, 1);

            // The nesting is canvas1 > Viewbox > but4 > table grid, so the margins, the scaling
            // and the frame each apply once.
            but4.Child = mn;
            hostContainer.Child = but4;
            canvas1.Children.Add(hostContainer);

            // The page holds the finished table before the ayanamsa option is restored.
            // DallaRa.GlobalFunction.ActiveSet is not restored and still refers to mn1 when the
            // method returns.
            Page.Children.Add(canvas1);
            DallaRa.GlobalFunction.OptAyanamsaIndex = cx;

        }
    }
}
