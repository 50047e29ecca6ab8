using System;
using System.Collections;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Resources;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the festival table for StartYear and adds it to Page inside a Viewbox. The first
        /// row gives the place's city, latitude, longitude and zone, and the table under it lists
        /// festival names with dates in three column pairs.
        /// </summary>
        private void BuildFestivalGrid(double mypc44, double my45, double trigtp, double r, double my46, double my47)
        {
            double mymr44 = mypc44, mymr45 = my45;
            double mymr46 = r;
            BaseOffset = 0;
            ComputeScale(my46, my47);
            double mymr47 = ScaleHorizontal(mymr44);
            double mymr48 = ScaleVertical(trigtp);
            // The scale factor is the smaller of ScaleX and ScaleY, read after ComputeScale has run. Each font
            // size below is (base + Padding) times this factor, truncated to int. For example,
            // base 10, Padding 2 and factor 0.75 give 9.
            double mymr49 = ScaleX;
            if (ScaleX > ScaleY)
            {
                mymr49 = ScaleY;
            }
            SmallFontSize2 = (int)((BaseSize + Padding) * mymr49);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * mymr49);
            LabelFontSize = (int)((LabelBaseSize + Padding) * mymr49);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * mymr49);
            CellFontSize = (int)((ValueBaseSize + Padding) * mymr49);
            Panchang m400 = new Panchang();

            DtType m401;
            m401 = new DtType();
            // This is always day 1, month 1 of StartYear. The DateTime constructor throws
            // ArgumentOutOfRangeException when StartYear is outside 1 to 9999.
            m401.Day = new DateTime(StartYear, 1, 1).Day;
            m401.Month = new DateTime(StartYear, 1, 1).Month;
            m401.Year = new DateTime(StartYear, 1, 1).Year;
            string st400 = "EphemeriesFestivalReport";
            System.Collections.Hashtable hs000, hs110, hs202, tt511, mt420;
            // The return value is the number of festivals. hs000 supplies the names and hs110 the
            // dates as strings, both looked up by index 0 up to that count minus one. The other
            // three tables are not read here.
            int m402 = m400.PanchangYearlyFestivalReport(m401, st400, 2, out hs000, out hs110, out hs202, out tt511, out mt420, ChartType);

            Grid m403 = new Grid();
            m403.Width = my46 * WidthScale;
            m403.Height = my47 * HeightScale;

            // Six columns form three name/date pairs. Name columns are 163, 163 and 164 wide and
            // date columns 50, all multiplied by ScaleX.
            ColumnDefinition m404 = new ColumnDefinition();
            m404.Width = new GridLength(163 * ScaleX);
            m403.ColumnDefinitions.Add(m404);
            m404 = new ColumnDefinition();
            m404.Width = new GridLength(50 * ScaleX);
            m403.ColumnDefinitions.Add(m404);

            m404 = new ColumnDefinition();
            m404.Width = new GridLength(163 * ScaleX);
            m403.ColumnDefinitions.Add(m404);
            m404 = new ColumnDefinition();
            m404.Width = new GridLength(50 * ScaleX);
            m403.ColumnDefinitions.Add(m404);

            m404 = new ColumnDefinition();
            m404.Width = new GridLength(164 * ScaleX);
            m403.ColumnDefinitions.Add(m404);
            m404 = new ColumnDefinition();
            m404.Width = new GridLength(50 * ScaleX);
            m403.ColumnDefinitions.Add(m404);

            TextBlock m405;
            int m406 = -1;
            // Row 0 holds the place line, row 1 the column headings, and rows 2 to 16 the
            // festivals, 15 per column pair.
            m403.RowDefinitions.Add(new RowDefinition());
            m403.RowDefinitions.Add(new RowDefinition());
            int m407 = 15;
            for (int m408 = 0; m408 < m407; m408++)
                m403.RowDefinitions.Add(new RowDefinition());

            Grid m409 = new Grid();
            m409.RowDefinitions.Add(new RowDefinition());
            m409.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox v400 = new Viewbox();

            // Left and top pass through ScaleHorizontal and ScaleVertical, while right and bottom are used exactly as
            // passed in.
            m409.Margin = new Thickness(mymr47, mymr48, mymr45, mymr46);
            m409.Width = my46 * WidthScale;
            m409.Height = my47 * HeightScale;
            m409.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(v400, 0);
            Grid.SetColumn(v400, 0);
            v400.HorizontalAlignment = HorizontalAlignment.Left;
            // Fill stretches the grid to the panel size on both axes, so its aspect ratio is not
            // kept.
            v400.Stretch = System.Windows.Media.Stretch.Fill;

            string com1 = string.Empty;

            string mon1 = "";
            DtType m410;
            m410 = new DtType();

            m406 = 0;

            m405 = new TextBlock();
            m405.HorizontalAlignment = HorizontalAlignment.Center;
            m405.VerticalAlignment = VerticalAlignment.Center;
            m405.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(m405, m406);
            Grid.SetColumn(m405, 0);
            Grid.SetColumnSpan(m405, 6);
            Run r400 = new Run();
            r400.FontSize = CellFontSize;
            r400.FontWeight = FontWeights.Bold;
            r400.FontFamily = Fonts.TextFamily25;
            r400.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            r400.Text = GlobalFunction.ActiveSet.City + ", ";
            m405.Inlines.Add(r400);

            r400 = new Run();
            r400.FontSize = SmallFontSize2;
            r400.FontWeight = FontWeights.Bold;
            r400.FontFamily = Fonts.TextFamily08;
            r400.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // Segment 7 of the birth-details label set follows pelnetix name.
            r400.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            m405.Inlines.Add(r400);

            r400 = new Run();
            r400.FontSize = CellFontSize;
            r400.FontWeight = FontWeights.Bold;
            r400.FontFamily = Fonts.TextFamily25;
            r400.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            r400.Text = " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStr1() + " ";
            m405.Inlines.Add(r400);

            r400 = new Run();
            r400.FontSize = SmallFontSize2;
            r400.FontWeight = FontWeights.Bold;
            r400.FontFamily = Fonts.TextFamily08;
            r400.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The direction label is chosen by the index DirectionLbl returns for the latitude's
            // direction, followed by segment 8 of the birth-details label set.
            r400.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            m405.Inlines.Add(r400);

            r400 = new Run();
            r400.FontSize = CellFontSize;
            r400.FontWeight = FontWeights.Bold;
            r400.FontFamily = Fonts.TextFamily25;
            r400.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            r400.Text = " : " + GlobalFunction.ActiveSet.Longitude.LatLongToStr1() + " ";
            m405.Inlines.Add(r400);

            r400 = new Run();
            r400.FontSize = SmallFontSize2;
            r400.FontWeight = FontWeights.Bold;
            r400.FontFamily = Fonts.TextFamily08;
            r400.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // As for latitude, but using the longitude's direction, then separatorText and segment 9 of the
            // birth-details label set.
            r400.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + separatorText + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9];
            m405.Inlines.Add(r400);

            r400 = new Run();
            r400.FontSize = CellFontSize;
            r400.FontWeight = FontWeights.Bold;
            r400.FontFamily = Fonts.TextFamily25;
            r400.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            r400.Text = " : " + GlobalFunction.ActiveSet.Zone.LatLongToStr1() + " ";
            m405.Inlines.Add(r400);

            r400 = new Run();
            r400.FontSize = SmallFontSize2;
            r400.FontWeight = FontWeights.Bold;
            r400.FontFamily = Fonts.TextFamily08;
            r400.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // Unlike the coordinates, the zone line ends with its direction label alone.
            r400.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
            m405.Inlines.Add(r400);

            m403.Children.Add(m405);

            m406 = 1;
            for (int i = 0; i < 3; i++)
            {
                m405 = new TextBlock();
                m405.FontSize = HeaderFontSize;
                m405.FontFamily = Fonts.TextFamily08;
                m405.FontWeight = FontWeights.Bold;
                m405.HorizontalAlignment = HorizontalAlignment.Left;
                m405.VerticalAlignment = VerticalAlignment.Center;
                m405.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(m405, m406);
                Grid.SetColumn(m405, i * 2);
                // All three column pairs get the same heading text, one run per pass of this loop.
                m405.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesRemark"), ref LanguageResources)[1];
                m405.Margin = new Thickness(3, 0, 0, 0);
                m403.Children.Add(m405);

                m405 = new TextBlock();
                m405.FontSize = HeaderFontSize;
                m405.FontFamily = Fonts.TextFamily08;
                m405.FontWeight = FontWeights.Bold;
                m405.HorizontalAlignment = HorizontalAlignment.Right;
                m405.VerticalAlignment = VerticalAlignment.Center;
                m405.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(m405, m406);
                Grid.SetColumn(m405, i * 2 + 1);
                m405.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0];
                m405.Margin = new Thickness(0, 0, 3, 0);
                m403.Children.Add(m405);
            }

            int m4011 = 0;
            for (int i = 0; i < m402; i++)
            {
                // Every 15 entries, move to the next name/date column pair, to match the 15 data
                // rows added above. Resetting to 1 lets the increment below put the entry on row
                // 2, just under the headings. The i > 2 test keeps i = 0 in the first pair.
                // Entries 0 to 14 go in pair 0, 15 to 29 in pair 1 and 30 to 44 in pair 2.
                if (i % m407 == 0 && i > 2)
                {
                    m406 = 1;
                    m4011 = m4011 + 1;
                }
                // hs110 holds dates as strings, and this parses each one into m410 before its
                // month is compared with the previous entry.
                m410.StrToDtType(hs110[i].ToString());
                m406 = m406 + 1;

                // com1 holds the month of the previous entry. Only the first festival of each
                // month shows the month name, and later ones in that month show just the day. com1
                // starts empty, so the first entry always takes the else branch.
                if (com1 == (string)(m410.Month.ToString()))
                {
                    mon1 = m410.Day.ToString();

                    m405 = new TextBlock();
                    m405.FontSize = SmallFontSize2;
                    m405.FontFamily = Fonts.TextFamily05;
                    m405.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(m405, m406);
                    Grid.SetColumn(m405, m4011 * 2);
                    m405.HorizontalAlignment = HorizontalAlignment.Left;
                    m405.VerticalAlignment = VerticalAlignment.Center;
                    m405.Margin = new Thickness(3, 0, 0, 0);

                    m405.Text = hs000[i].ToString();
                    m403.Children.Add(m405);

                    com1 = m410.Month.ToString();

                    m405 = new TextBlock();
                    m405.FontSize = CellFontSize;
                    m405.FontFamily = Fonts.TextFamily25;
                    m405.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(m405, m406);
                    Grid.SetColumn(m405, m4011 * 2 + 1);
                    m405.HorizontalAlignment = HorizontalAlignment.Right;
                    m405.VerticalAlignment = VerticalAlignment.Center;
                    m405.Margin = new Thickness(0, 0, 3, 0);
                    m405.Text = mon1;
                    m403.Children.Add(m405);
                }
                else
                {
                    // AlternateMonthNames is indexed by month minus one, so Month must be 1 to 12 here.
                    mon1 = AlternateMonthNames[m410.Month - 1];
                    com1 = m410.Month.ToString();

                    m405 = new TextBlock();
                    m405.FontSize = SmallFontSize2;
                    m405.FontFamily = Fonts.TextFamily05;
                    m405.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(m405, m406);
                    Grid.SetColumn(m405, m4011 * 2 + 0);
                    m405.HorizontalAlignment = HorizontalAlignment.Left;
                    m405.VerticalAlignment = VerticalAlignment.Center;
                    m405.Margin = new Thickness(3, 0, 0, 0);
                    m405.Text = hs000[i].ToString();
                    m403.Children.Add(m405);

                    m405 = new TextBlock();
                    Grid.SetRow(m405, m406);
                    Grid.SetColumn(m405, m4011 * 2 + 1);
                    m405.HorizontalAlignment = HorizontalAlignment.Right;
                    m405.VerticalAlignment = VerticalAlignment.Center;
                    m405.Margin = new Thickness(0, 0, 3, 0);

                    Run r401 = new Run();
                    r401.FontFamily = Fonts.TextFamily11;
                    r401.Text = mon1;
                    r401.FontSize = SmallFontSize2;
                    r401.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    m405.Inlines.Add(r401);
                    Run r402 = new Run();
                    r402.FontFamily = Fonts.TextFamily25;
                    r402.Text = " " + m410.Day.ToString();
                    r402.FontSize = CellFontSize;
                    r402.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    m405.Inlines.Add(r402);

                    m403.Children.Add(m405);
                }

                mon1 = "";
            }
            // Once entries wrap, the first column pair is full, so its last row is the deepest.
            if (m402 > m407)
                m406 = m407 + 1;

            Border br00 = new Border();
            // These two borders sit under rows 0 and 1 and set the place line and headings apart
            // from the festival rows.
            br00.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            br00.CornerRadius = new CornerRadius(BorderRadius);
            br00.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            br00.HorizontalAlignment = HorizontalAlignment.Stretch;
            br00.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(br00, 0);
            Grid.SetColumn(br00, 0);
            Grid.SetColumnSpan(br00, 6);
            m403.Children.Add(br00);
            br00 = new Border();
            br00.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            br00.CornerRadius = new CornerRadius(BorderRadius);
            br00.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            br00.HorizontalAlignment = HorizontalAlignment.Stretch;
            br00.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(br00, 1);
            Grid.SetColumn(br00, 0);
            Grid.SetColumnSpan(br00, 6);
            m403.Children.Add(br00);

            int[] im500 = new int[] { 1, 3 };
            for (int i500 = 0; i500 < im500.Length; i500++)
            {
                br00 = new Border();
                br00.BorderThickness = new Thickness(1, 0, 0, 0);
                br00.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br00.HorizontalAlignment = HorizontalAlignment.Right;
                br00.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(br00, 1);
                Grid.SetColumn(br00, im500[i500]);
                // Each rule runs from the heading row down to m406, which is the deepest row
                // holding an entry.
                Grid.SetRowSpan(br00, m406);
                m403.Children.Add(br00);
            }
            // When BordersEnabled is false, the left edge, right edge and bottom rule are drawn as separate
            // borders. When it is true, br999 draws the whole outer box instead.
            if (BordersEnabled == false)
            {
                br00 = new Border();
                br00.BorderThickness = new Thickness(1, 0, 0, 0);
                br00.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br00.HorizontalAlignment = HorizontalAlignment.Right;
                br00.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(br00, 1);
                Grid.SetColumn(br00, 5);
                Grid.SetRowSpan(br00, m406);
                m403.Children.Add(br00);

                br00 = new Border();
                br00.BorderThickness = new Thickness(1, 0, 0, 0);
                br00.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br00.HorizontalAlignment = HorizontalAlignment.Left;
                br00.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(br00, 1);
                Grid.SetColumn(br00, 0);
                Grid.SetRowSpan(br00, m406);
                m403.Children.Add(br00);

                br00 = new Border();
                br00.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                br00.CornerRadius = new CornerRadius(BorderRadius);
                br00.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br00.HorizontalAlignment = HorizontalAlignment.Stretch;
                br00.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(br00, m406);
                Grid.SetColumn(br00, 0);
                Grid.SetColumnSpan(br00, 6);
                m403.Children.Add(br00);
            }

            Border br999 = new Border();

            if (BordersEnabled == true)
            {
                br999.BorderThickness = new Thickness(1, 1, 1, 1);
                br999.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br999.CornerRadius = new CornerRadius(BorderRadius);
            }

            int my9999 = 5;
            // Row rules start at row 2, the first festival row, and end at m406.
            AddRangeRowRules(ref m403, 2, my9999 + 1, m406);

            int my10009 = 1;
            // Index 0 keeps its default of 0, so vertical rules go at columns 0, 2 and 4, the name
            // column of each pair.
            int[] my1000 = new int[3];
            my1000[1] = 2;
            my1000[2] = 4;
            AddVerticalRulesAt(ref m403, my10009, my1000, m406);
            br999.Child = m403;
            v400.Child = br999;
            m409.Children.Add(v400);
            Page.Children.Add(m409);
        }
        /// <summary>
        /// Builds the centred title line for StartYear with its era year in parentheses and adds it
        /// to Page. It uses the same placement and font-scaling steps as the festival grid.
        /// </summary>
        private void BuildSamvatPanel(double mypc44, double my45, double trigtp, double r, double my46, double my47)
        {
            double mymr44 = mypc44, mymr45 = my45;
            double mymr46 = r;

            BaseOffset = 0;
            ComputeScale(my46, my47);
            double mymr49 = ScaleX;
            if (ScaleX > ScaleY)
            {
                mymr49 = ScaleY;
            }
            // Title size follows the same rule as the grid fonts, (HeaderFontBase + Padding) times the
            // smaller of ScaleX and ScaleY, truncated.
            TitleFontSize = (int)((HeaderFontBase + Padding) * mymr49);

            double mymr410 = ScaleHorizontal(mymr44);
            double mymr411 = ScaleVertical(trigtp);

            StackPanel m403 = new StackPanel();
            m403.Width = my46 * WidthScale;
            m403.Height = my47 * HeightScale;
            m403.Margin = new Thickness(mymr410, mymr411, mymr45, mymr46);
            m403.HorizontalAlignment = HorizontalAlignment.Center;

            Viewbox v400 = new Viewbox();
            // Uniform scales the title without distorting it, unlike the Fill used for the
            // festival grid.
            v400.Stretch = System.Windows.Media.Stretch.Uniform;

            Panchang p100 = new Panchang();
            int p101 = 0;
            DtType dt100;
            dt100 = new DtType();
            dt100.Day = new DateTime(StartYear, 1, 1).Day;
            dt100.Month = new DateTime(StartYear, 1, 1).Month;
            dt100.Year = new DateTime(StartYear, 1, 1).Year;
            // CallForSamvat fills p101 with the era year for 1 January of StartYear, and 0 is only
            // its starting value.
            p100.CallForSamvat(dt100, out p101);

            Run r110;
            int p102 = TitleFontSize;
            if (ChartType == 0 || ChartType == 11)
            {
            }
            else
            {
                // Chart types other than 0 and 11 get parentheses three points smaller than the
                // title. p102 sizes only the " (" and ")" runs.
                p102 = TitleFontSize - 3;
            }

            TextBlock tb000;
            StackPanel s400 = new StackPanel();
            s400.Width = my46 * WidthScale;
            s400.Height = my47 * HeightScale;
            s400.HorizontalAlignment = HorizontalAlignment.Center;

            tb000 = new TextBlock();
            // Each run below sets its own size and font, so the parentheses can differ from the
            // title text.
            tb000.FontSize = TitleFontSize;
            tb000.FontFamily = Fonts.TextFamily09;
            tb000.FontWeight = FontWeights.Bold;
            tb000.HorizontalAlignment = HorizontalAlignment.Center;
            tb000.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            r110 = new Run();
            r110.FontSize = TitleFontSize;
            r110.FontFamily = Fonts.TextFamily09;
            r110.FontWeight = FontWeights.Bold;
            r110.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // Segment 3 of this label set comes before the calendar year.
            r110.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + StartYear.ToString();
            tb000.Inlines.Add(r110);

            r110 = new Run();
            r110.FontSize = p102;
            r110.FontFamily = Fonts.TextFamily25;
            r110.FontWeight = FontWeights.Bold;
            r110.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            r110.Text = " (";
            tb000.Inlines.Add(r110);

            r110 = new Run();
            r110.FontSize = TitleFontSize;
            r110.FontFamily = Fonts.TextFamily09;
            r110.FontWeight = FontWeights.Bold;
            r110.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // Prints the era year, Separator, and then the next year with its first two characters
            // removed. With p101 = 2080 the text is 2080, Separator, "81". Substring(2) throws
            // when p101 + 1 has fewer than two characters.
            r110.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Samvat"), ref LanguageResources)[0] + " " + p101 + Separator + (p101 + 1).ToString().Substring(2);
            tb000.Inlines.Add(r110);

            r110 = new Run();
            r110.FontSize = p102;
            r110.FontFamily = Fonts.TextFamily25;
            r110.FontWeight = FontWeights.Bold;
            r110.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            r110.Text = ")";
            tb000.Inlines.Add(r110);

            s400.Children.Add(tb000);
            v400.Child = s400;

            m403.Children.Add(v400);
            Page.Children.Add(m403);
        }
    }
}
