/*
 * Builds two printable KP tables, one row per body and one row per cusp, and adds each to Page as
 * a scaled, optionally bordered grid. Both methods follow the same sequence. They switch to the
 * printing ayanamsa, compute scale factors from the requested size and set the shared font-size
 * fields. They then fill a fixed-column Grid with a title, a localized header row and twelve data
 * rows, and wrap it in a Viewbox inside a margined outer Grid. Each call overwrites the shared
 * SmallFontSize2, HeaderFontSize, LabelFontSize, TitleFontSize2, CellFontSize and HeaderTexts
 * fields. RestoreAyanamsa is always their final step.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using System.Windows.Documents.Serialization;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Media.TextFormatting;
using System.Windows.Media.Animation;
using System.Windows.Markup;

using Horoscope;
using System.Security.Cryptography;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        //========= Printing Steps ================
        private void BuildPlanetTable5(double left, double right, double top, double bottom, double width, double height)
        {
            // Builds the twelve-body table and adds it to Page. Left and top margins come from p1
            // and p3 through ScaleHorizontal and ScaleVertical, right and bottom are p2 and p4 as given, and p5 and p6
            // set the table size.
            SetKpNo(kpNo);
            // Paired with RestoreAyanamsa as the method's last statement. The House_KP call and
            // every ActiveSet read below run between the two, so any new calculation this table
            // needs belongs inside that window.
            SwitchToPrintingAyanamsa();

            // Only the left value is scaled, at the vAdjust line below. The right and bottom
            // copies reach the outer margin unchanged.
            double vMarginLeft = left;
            double vMarginRight = right;
            double vMarginBottom = bottom;
            // BaseOffset is reset to zero on every call, before ComputeScale and the
            // ScaleHorizontal and ScaleVertical helpers run.
            BaseOffset = 0;

            // ComputeScale is called with the table size before ScaleHorizontal, ScaleVertical,
            // ScaleX and ScaleY are used below. Moving it later would have those read before this
            // call.
            ComputeScale(width, height);

            double vAdjust = ScaleHorizontal(vMarginLeft);
            double vAdjust2 = ScaleVertical(top);

            // Fonts scale by the smaller of ScaleX and ScaleY, while the column widths below scale by
            // ScaleX alone. For example, ScaleX 1.2 and ScaleY 0.9 give fonts a factor of 0.9 and
            // columns a factor of 1.2.
            double vFontAdjust = ScaleX;
            if (ScaleX > ScaleY)
                vFontAdjust = ScaleY;

            // The int cast truncates rather than rounds, so a product of 10.8 becomes 10. These
            // are class fields shared with BuildCuspTable2, and whichever method ran last leaves
            // its sizes in them.
            SmallFontSize2 = (int)((BaseSize + Padding) * vFontAdjust);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * vFontAdjust);
            LabelFontSize = (int)((LabelBaseSize + Padding) * vFontAdjust);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * vFontAdjust);
            CellFontSize = (int)((ValueBaseSize + Padding) * vFontAdjust);

            // chartData is used only to turn each degree value into display text inside the row
            // loop.
            CalculationHelpers chartData = new CalculationHelpers();
            System.Windows.Controls.Grid cMain = new System.Windows.Controls.Grid();

            // Only the first segment of the expanded template is kept, as the title text. The same
            // variable is later reused as the out target for each formatted degree.
            string agasi = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLKPlanetDegree"), ref LanguageResources)[0];
            // HeaderTexts is a class field. The header loop reads segments 0 to 6, so this
            // template must expand to at least seven segments or indexing throws.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetSub"), ref LanguageResources);

            // The inner grid gets an explicit size, and the Viewbox below scales it to fit the
            // outer grid with aspect preserved.
            cMain.Width = width * WidthScale;
            cMain.Height = height * HeightScale;

            // Seven fixed columns totalling 260 * ScaleX: name, retro mark, sign, degree, then three
            // lord columns (40+20+40+61+33+33+33).
            System.Windows.Controls.ColumnDefinition c1 = new System.Windows.Controls.ColumnDefinition();
            c1.Width = new System.Windows.GridLength(40 * ScaleX);
            cMain.ColumnDefinitions.Add(c1);


            System.Windows.Controls.ColumnDefinition c2 = new System.Windows.Controls.ColumnDefinition();
            c2.Width = new System.Windows.GridLength(20 * ScaleX);
            cMain.ColumnDefinitions.Add(c2);

            System.Windows.Controls.ColumnDefinition c3 = new System.Windows.Controls.ColumnDefinition();
            c3.Width = new System.Windows.GridLength(40 * ScaleX);
            cMain.ColumnDefinitions.Add(c3);

            System.Windows.Controls.ColumnDefinition c4 = new System.Windows.Controls.ColumnDefinition();
            c4.Width = new System.Windows.GridLength(61 * ScaleX);
            cMain.ColumnDefinitions.Add(c4);

            System.Windows.Controls.ColumnDefinition c5 = new System.Windows.Controls.ColumnDefinition();
            c5.Width = new System.Windows.GridLength(33 * ScaleX);
            cMain.ColumnDefinitions.Add(c5);

            System.Windows.Controls.ColumnDefinition c6 = new System.Windows.Controls.ColumnDefinition();
            c6.Width = new System.Windows.GridLength(33 * ScaleX);
            cMain.ColumnDefinitions.Add(c6);

            System.Windows.Controls.ColumnDefinition c7 = new System.Windows.Controls.ColumnDefinition();
            c7.Width = new System.Windows.GridLength(33 * ScaleX);
            cMain.ColumnDefinitions.Add(c7);

            // tRow starts at -1 and is incremented right after each row definition is added, so it
            // always holds the index of the newest row. Here the title takes row 0, an extra row
            // 1, the headers row 2 and the bodies rows 3 to 14.
            int tRow = -1;
            // =========== Header 1
            System.Windows.Controls.RowDefinition rd1 = new System.Windows.Controls.RowDefinition();
            cMain.RowDefinitions.Add(rd1);
            tRow++;

            // gOuter is a one-cell grid whose only job is to carry the margin and outer size
            // around the Viewbox.
            System.Windows.Controls.Grid gOuter = new System.Windows.Controls.Grid();
            gOuter.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            gOuter.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox vbMain = new System.Windows.Controls.Viewbox();
            // Left and top go through ScaleHorizontal and ScaleVertical. Right and bottom are used as passed in.
            gOuter.Margin = new System.Windows.Thickness(vAdjust, vAdjust2, vMarginRight, vMarginBottom);
            gOuter.Width = width * WidthScale;
            gOuter.Height = height * HeightScale;
            gOuter.HorizontalAlignment = HorizontalAlignment.Stretch;
            // Places the Viewbox in the single cell of gOuter, row 0 and column 0.
            Grid.SetRow(vbMain, 0);
            Grid.SetColumn(vbMain, 0);
            // When Uniform scaling leaves spare width, Left alignment keeps the table against the
            // left margin instead of centring it.
            vbMain.HorizontalAlignment = HorizontalAlignment.Left;
            vbMain.Stretch = Stretch.Uniform;

            // These arrays are filled by the call below and read only at indexes 1 to 12.
            double[] vDegree = null;
            byte[] tSignLord = null, tSign = null;
            DallaRa.House_KP callCuspAlways = new DallaRa.House_KP();
            // The out arguments come back in the order degree, sign, sign lord. Swapping them here
            // would silently misplace columns, because the two byte arrays share a type.
            callCuspAlways.CallPlanetsSubCalc(out vDegree, out tSign, out tSignLord);

            // ------------- Degree
            System.Windows.Controls.RowDefinition rdRowHeader = new System.Windows.Controls.RowDefinition();
            // This second row has no cells of its own. It exists so the title can span two rows, 0
            // and 1, and gain height.
            cMain.RowDefinitions.Add(rdRowHeader);
            tRow++;
            System.Windows.Controls.TextBlock txtRowhRowheaderP = new System.Windows.Controls.TextBlock();
            txtRowhRowheaderP.FontSize = TitleFontSize2;
            txtRowhRowheaderP.FontFamily = Fonts.TextFamily06;
            txtRowhRowheaderP.FontWeight = GetFontWeight(Fonts.TextStyle06);
            txtRowhRowheaderP.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(txtRowhRowheaderP, 0);
            Grid.SetColumn(txtRowhRowheaderP, 0);
            // The span of 8 exceeds the seven columns. WPF Grid limits a span to the columns that
            // exist, so the title covers the full width.
            Grid.SetColumnSpan(txtRowhRowheaderP, 8);
            // A RowSpan of 2 covers rows 0 and 1, and vertical centring places the title in the
            // middle of both.
            Grid.SetRowSpan(txtRowhRowheaderP, 2);
            txtRowhRowheaderP.HorizontalAlignment = HorizontalAlignment.Center;
            txtRowhRowheaderP.VerticalAlignment = VerticalAlignment.Center;
            txtRowhRowheaderP.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            txtRowhRowheaderP.Text = agasi;
            cMain.Children.Add(txtRowhRowheaderP);

            System.Windows.Controls.RowDefinition rdAgasiAvastem = new System.Windows.Controls.RowDefinition();
            cMain.RowDefinitions.Add(rdAgasiAvastem);
            tRow++;
            // One header cell per column, so columns 0 to 6 take HeaderTexts[0] to HeaderTexts[6].
            for (int i = 0; i < 7; i++)
            {
                System.Windows.Controls.TextBlock txtAgasiAvastam = new System.Windows.Controls.TextBlock();
                txtAgasiAvastam.FontSize = HeaderFontSize;
                txtAgasiAvastam.FontFamily = Fonts.TextFamily08;
                txtAgasiAvastam.FontWeight = GetFontWeight(Fonts.TextStyle08);
                txtAgasiAvastam.FontStyle = GetFontStyle(Fonts.TextStyle08);
                // tRow is 2 here, the row added just above.
                System.Windows.Controls.Grid.SetRow(txtAgasiAvastam, tRow);
                System.Windows.Controls.Grid.SetColumn(txtAgasiAvastam, i);
                txtAgasiAvastam.HorizontalAlignment = HorizontalAlignment.Left;
                txtAgasiAvastam.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                txtAgasiAvastam.VerticalAlignment = VerticalAlignment.Center;
                txtAgasiAvastam.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                txtAgasiAvastam.Text = HeaderTexts[i];
                cMain.Children.Add(txtAgasiAvastam);
            }

            // Rows run from index 1 to 12, and index 0 of every data array is never read. Each
            // array therefore needs at least 13 entries. Body i lands in grid row i + 2, so body 1
            // is row 3.
            for (int i = 1; i <= 12; i++)
            {


                System.Windows.Controls.RowDefinition rd = new System.Windows.Controls.RowDefinition();
                cMain.RowDefinitions.Add(rd);
                // tRow now equals i + 2 and is shared by every cell of this row.
                tRow++;
                //---------  Add Planet Body Name as well as Rasi
                System.Windows.Controls.TextBlock txtPlName = new System.Windows.Controls.TextBlock();
                txtPlName.FontSize = LabelFontSize;
                txtPlName.FontFamily = Fonts.TextFamily03;
                txtPlName.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txtPlName.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(txtPlName, tRow);
                Grid.SetColumn(txtPlName, 0);
                txtPlName.HorizontalAlignment = HorizontalAlignment.Left;
                txtPlName.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                txtPlName.VerticalAlignment = VerticalAlignment.Center;
                txtPlName.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                // PlanetNames2 is indexed both by the row number here and by the lord codes in
                // columns 4 to 6. Both kinds of index must fall within its bounds.
                txtPlName.Text = PlanetNames2[i];
                cMain.Children.Add(txtPlName);

                System.Windows.Controls.TextBlock txtPlRetro = new System.Windows.Controls.TextBlock();
                txtPlRetro.FontSize = SmallFontSize2;
                txtPlRetro.FontFamily = Fonts.TextFamily05;
                txtPlRetro.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtPlRetro.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtPlRetro, tRow);
                Grid.SetColumn(txtPlRetro, 1);
                txtPlRetro.HorizontalAlignment = HorizontalAlignment.Left;
                txtPlRetro.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                txtPlRetro.VerticalAlignment = VerticalAlignment.Center;
                txtPlRetro.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // The Retro value is used as an index into RetroNames, so it must fall within that
                // array.
                txtPlRetro.Text = RetroNames[(int)DallaRa.GlobalFunction.ActiveSet.Retro[i]];
                cMain.Children.Add(txtPlRetro);

                System.Windows.Controls.TextBlock txtPlsub = new System.Windows.Controls.TextBlock();
                txtPlsub.FontSize = SmallFontSize2;
                txtPlsub.FontFamily = Fonts.TextFamily05;
                txtPlsub.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtPlsub.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtPlsub, tRow);
                Grid.SetColumn(txtPlsub, 2);
                txtPlsub.HorizontalAlignment = HorizontalAlignment.Left;
                txtPlsub.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                txtPlsub.VerticalAlignment = VerticalAlignment.Center;
                txtPlsub.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // The sign byte is widened to int and used directly as a SignNames index.
                txtPlsub.Text = SignNames[(int)tSign[i]];
                cMain.Children.Add(txtPlsub);

                // Overwriting agasi does not change the title, whose Text was already assigned the
                // earlier string.
                chartData.FormatHourMinuteSecondRound(vDegree[i], out agasi);
                System.Windows.Controls.TextBlock txtPldeg = new System.Windows.Controls.TextBlock();
                txtPldeg.FontSize = CellFontSize;
                txtPldeg.FontFamily = Fonts.TextFamily25;
                // The degree cell uses TextFamily25 for its family but TextStyle05 for weight and
                // style, like the neighbouring cells.
                txtPldeg.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtPldeg.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtPldeg, tRow);
                Grid.SetColumn(txtPldeg, 3);
                txtPldeg.HorizontalAlignment = HorizontalAlignment.Left;
                txtPldeg.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                txtPldeg.VerticalAlignment = VerticalAlignment.Center;
                txtPldeg.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtPldeg.Text = agasi;
                cMain.Children.Add(txtPldeg);

                System.Windows.Controls.TextBlock txtCuspSub = new System.Windows.Controls.TextBlock();
                txtCuspSub.FontSize = SmallFontSize2;
                txtCuspSub.FontFamily = Fonts.TextFamily05;
                txtCuspSub.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtCuspSub.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtCuspSub, tRow);
                Grid.SetColumn(txtCuspSub, 4);
                txtCuspSub.HorizontalAlignment = HorizontalAlignment.Left;
                txtCuspSub.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                txtCuspSub.VerticalAlignment = VerticalAlignment.Center;
                txtCuspSub.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // Column 4 takes its lord from the tSignLord array returned by CallPlanetsSubCalc.
                txtCuspSub.Text = PlanetNames2[(int)tSignLord[i]];
                cMain.Children.Add(txtCuspSub);

                System.Windows.Controls.TextBlock txtCuspStar = new System.Windows.Controls.TextBlock();
                txtCuspStar.FontSize = SmallFontSize2;
                txtCuspStar.FontFamily = Fonts.TextFamily05;
                txtCuspStar.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtCuspStar.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtCuspStar, tRow);
                Grid.SetColumn(txtCuspStar, 5);
                txtCuspStar.HorizontalAlignment = HorizontalAlignment.Left;
                txtCuspStar.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                txtCuspStar.VerticalAlignment = VerticalAlignment.Center;
                txtCuspStar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // Columns 5 and 6 read DallaRa.GlobalFunction.ActiveSet directly rather than the
                // House_KP outputs, so they show whatever ActiveSet holds at this point.
                txtCuspStar.Text = PlanetNames2[(int)DallaRa.GlobalFunction.ActiveSet.NakshatraLord[i]];
                cMain.Children.Add(txtCuspStar);

                System.Windows.Controls.TextBlock txtCuspScu = new System.Windows.Controls.TextBlock();
                txtCuspScu.FontSize = SmallFontSize2;
                txtCuspScu.FontFamily = Fonts.TextFamily05;
                txtCuspScu.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtCuspScu.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtCuspScu, tRow);
                Grid.SetColumn(txtCuspScu, 6);
                txtCuspScu.HorizontalAlignment = HorizontalAlignment.Left;
                txtCuspScu.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                txtCuspScu.VerticalAlignment = VerticalAlignment.Center;
                txtCuspScu.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // The sub-lord code is cast to int and mapped through PlanetNames2, like the other
                // lord columns.
                txtCuspScu.Text = PlanetNames2[(int)DallaRa.GlobalFunction.ActiveSet.SubLord[i]];

                cMain.Children.Add(txtCuspScu);

            }


            //---- Add PlanetLine 
            if (BordersEnabled)
            {
                // The border and rules are drawn only when BordersEnabled is set. With a 1-unit border, the
                // child is 2 units wider and taller than the Viewbox, so Uniform shrinks it
                // slightly. For example, a width of 500 scales by 500/502.
                Border b = new Border();
                b.BorderThickness = new Thickness(1, 1, 1, 1);
                b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                b.CornerRadius = new CornerRadius(BorderRadius);
                // The border helpers receive this value as 6 for vertical rules and 6 + 1 = 7 for
                // row rules.
                int tColorBorder = 6;
                // The call passes 2, the header row index, and tRow + 1, which equals the total
                // row count of 15 here.
                AddVerticalRules(ref cMain, 2, tRow + 1, tColorBorder);


                // Rules are requested for rows 1 and 2, which are the lower title row and the
                // header row.
                int[] p0 = new int[2];
                p0[0] = 1;
                p0[1] = 2;
                AddRowRules(ref cMain, p0, tColorBorder + 1, 2);

                // The range runs from 3, the first body row, to tRow, which is 14 and the last
                // body row.
                AddRangeRowRules(ref cMain, 3, tColorBorder + 1, tRow);
                // Making the grid the border's child lets the Viewbox scale the border and the
                // table together.
                b.Child = cMain;
                vbMain.Child = b;

            }
            else
            {
                // Without borders the grid goes straight into the Viewbox, and no rules are added.
                vbMain.Child = cMain;
            }
            gOuter.Children.Add(vbMain);
            // Every call appends a new outer grid to Page, so calling twice prints two tables.
            Page.Children.Add(gOuter);
            // Undoes SwitchToPrintingAyanamsa, and only after every calculation and ActiveSet read
            // above has run.
            RestoreAyanamsa();
        }
        /// <summary>
        /// Builds the twelve-cusp table in the same way as BuildPlanetTable5, with different data
        /// and layout. It has a one-row title, a cusp-number column instead of a retro column, four
        /// lord columns and slightly narrower columns. All cell data comes from a single
        /// CallCuspCalc call.
        /// </summary>
        private void BuildCuspTable2(double left, double right, double top, double bottom, double width, double height)
        {
            SetKpNo(kpNo);
            // As in the body table, everything calculated below runs between this switch and the
            // RestoreAyanamsa call at the end.
            SwitchToPrintingAyanamsa();

            double vMarginLeft = left;
            double vMarginRight = right;
            double vMarginBottom = bottom;
            BaseOffset = 0;

            // Must run before ScaleHorizontal, ScaleVertical, ScaleX and ScaleY are used in the
            // lines that follow.
            ComputeScale(width, height);

            // Left and top are scaled, while right and bottom go into the margin as passed.
            double vAdjust = ScaleHorizontal(vMarginLeft);
            double vAdjust2 = ScaleVertical(top);


            // As in the body table, fonts take the smaller of ScaleX and ScaleY, and widths use ScaleX.
            double vFontAdjust = ScaleX;
            if (ScaleX > ScaleY)
                vFontAdjust = ScaleY;

            // The int cast truncates, and these fields are shared with BuildPlanetTable5, so this
            // call overwrites the sizes that method set.
            SmallFontSize2 = (int)((BaseSize + Padding) * vFontAdjust);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * vFontAdjust);
            LabelFontSize = (int)((LabelBaseSize + Padding) * vFontAdjust);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * vFontAdjust);
            CellFontSize = (int)((ValueBaseSize + Padding) * vFontAdjust);

            CalculationHelpers chartData = new CalculationHelpers();
            System.Windows.Controls.Grid cMain = new System.Windows.Controls.Grid();

            // The first segment of the expanded header template becomes the title. agasi is later
            // reused for each formatted cusp degree.
            string agasi = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[0];
            // The header loop reads segments 0 to 6, so this template needs at least seven
            // segments.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetCusp&Sub"), ref LanguageResources);

            // Fixed inner size, which the Uniform Viewbox later scales down or up to fit gOuter.
            cMain.Width = width * WidthScale;
            cMain.Height = height * HeightScale;

            // Seven columns totalling 250 * ScaleX: cusp number, sign, degree, then four lord
            // columns (30+40+60+30+30+30+30).
            System.Windows.Controls.ColumnDefinition c1 = new System.Windows.Controls.ColumnDefinition();
            c1.Width = new System.Windows.GridLength(30 * ScaleX);
            cMain.ColumnDefinitions.Add(c1);


            System.Windows.Controls.ColumnDefinition c2 = new System.Windows.Controls.ColumnDefinition();
            c2.Width = new System.Windows.GridLength(40 * ScaleX);
            cMain.ColumnDefinitions.Add(c2);

            System.Windows.Controls.ColumnDefinition c3 = new System.Windows.Controls.ColumnDefinition();
            c3.Width = new System.Windows.GridLength(60 * ScaleX);
            cMain.ColumnDefinitions.Add(c3);

            System.Windows.Controls.ColumnDefinition c4 = new System.Windows.Controls.ColumnDefinition();
            c4.Width = new System.Windows.GridLength(30 * ScaleX);
            cMain.ColumnDefinitions.Add(c4);

            System.Windows.Controls.ColumnDefinition c5 = new System.Windows.Controls.ColumnDefinition();
            c5.Width = new System.Windows.GridLength(30 * ScaleX);
            cMain.ColumnDefinitions.Add(c5);

            System.Windows.Controls.ColumnDefinition c6 = new System.Windows.Controls.ColumnDefinition();
            c6.Width = new System.Windows.GridLength(30 * ScaleX);
            cMain.ColumnDefinitions.Add(c6);

            System.Windows.Controls.ColumnDefinition c7 = new System.Windows.Controls.ColumnDefinition();
            c7.Width = new System.Windows.GridLength(30 * ScaleX);
            cMain.ColumnDefinitions.Add(c7);

            // tRow tracks the newest row index. In this table the title is row 0, the headers row
            // 1 and the cusps rows 2 to 13.
            int tRow = -1;
            // =========== Header 1
            System.Windows.Controls.RowDefinition rd1 = new System.Windows.Controls.RowDefinition();
            cMain.RowDefinitions.Add(rd1);
            tRow++;

            System.Windows.Controls.Grid gOuter = new System.Windows.Controls.Grid();
            gOuter.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            gOuter.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox vbMain = new System.Windows.Controls.Viewbox();
            // Same margin scheme as the body table: scaled left and top, raw right and bottom.
            gOuter.Margin = new System.Windows.Thickness(vAdjust, vAdjust2, vMarginRight, vMarginBottom);
            gOuter.Width = width * WidthScale;
            gOuter.Height = height * HeightScale;
            gOuter.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vbMain, 0);
            Grid.SetColumn(vbMain, 0);
            // Left alignment keeps the table flush left when Uniform scaling leaves horizontal
            // space.
            vbMain.HorizontalAlignment = HorizontalAlignment.Left;
            vbMain.Stretch = Stretch.Uniform;

            //======= Add Cusp
            double[] vCusp;
            // The six arrays are filled by CallCuspCalc below and read only at indexes 1 to 12.
            byte[] tSig, tSignLord, tStar, tSub, tSubSub;
            // ------------- Degree
            DallaRa.House_KP callCusp = new DallaRa.House_KP();
            // Here the sign array comes first and the degree array second, which is the reverse of
            // CallPlanetsSubCalc. The four byte arrays of lords share a type, so a wrong argument
            // order would go unnoticed at compile time.
            callCusp.CallCuspCalc(out tSig, out vCusp, out tSignLord, out tStar, out tSub, out tSubSub);

            System.Windows.Controls.TextBlock txtRowhRowheader = new System.Windows.Controls.TextBlock();
            txtRowhRowheader.FontSize = TitleFontSize2;
            txtRowhRowheader.FontFamily = Fonts.TextFamily06;
            txtRowhRowheader.FontWeight = GetFontWeight(Fonts.TextStyle06);
            txtRowhRowheader.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(txtRowhRowheader, 0);
            Grid.SetColumn(txtRowhRowheader, 0);
            // The span matches the seven columns exactly. Unlike the body table there is no
            // RowSpan, so the title sits in row 0 alone.
            Grid.SetColumnSpan(txtRowhRowheader, 7);
            txtRowhRowheader.HorizontalAlignment = HorizontalAlignment.Center;
            txtRowhRowheader.VerticalAlignment = VerticalAlignment.Center;
            txtRowhRowheader.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            txtRowhRowheader.Text = agasi;
            cMain.Children.Add(txtRowhRowheader);

            System.Windows.Controls.RowDefinition rdAgasiAvastem = new System.Windows.Controls.RowDefinition();
            cMain.RowDefinitions.Add(rdAgasiAvastem);
            tRow++;
            // One header cell for each of the seven columns, placed in row 1.
            for (int i = 0; i < 7; i++)
            {
                System.Windows.Controls.TextBlock txtAgasiAvastam = new System.Windows.Controls.TextBlock();
                txtAgasiAvastam.FontSize = HeaderFontSize;
                txtAgasiAvastam.FontFamily = Fonts.TextFamily08;
                txtAgasiAvastam.FontWeight = GetFontWeight(Fonts.TextStyle08);
                txtAgasiAvastam.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(txtAgasiAvastam, tRow);
                Grid.SetColumn(txtAgasiAvastam, i);
                txtAgasiAvastam.HorizontalAlignment = HorizontalAlignment.Left;
                txtAgasiAvastam.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                txtAgasiAvastam.VerticalAlignment = VerticalAlignment.Center;
                txtAgasiAvastam.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                txtAgasiAvastam.Text = HeaderTexts[i];
                cMain.Children.Add(txtAgasiAvastam);
            }

            // Cusp i lands in grid row i + 1, so cusp 1 is row 2 and cusp 12 is row 13. Index 0 of
            // every array is skipped.
            for (int i = 1; i <= 12; i++)
            {

                System.Windows.Controls.RowDefinition rd = new System.Windows.Controls.RowDefinition();
                cMain.RowDefinitions.Add(rd);
                tRow++;

                //----------- Cusp
                System.Windows.Controls.TextBlock txtCuspp = new System.Windows.Controls.TextBlock();
                txtCuspp.FontSize = CellFontSize;
                txtCuspp.FontFamily = Fonts.TextFamily25;
                txtCuspp.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txtCuspp.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(txtCuspp, tRow);
                Grid.SetColumn(txtCuspp, 0);
                // The cusp number is centred horizontally with no left padding. VerticalAlignment
                // is not set here, so it keeps the TextBlock default.
                txtCuspp.HorizontalAlignment = HorizontalAlignment.Center;
                txtCuspp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                // The loop counter itself is the displayed cusp number, 1 to 12.
                txtCuspp.Text = i.ToString();
                cMain.Children.Add(txtCuspp);

                System.Windows.Controls.TextBlock txtPlsubP = new System.Windows.Controls.TextBlock();
                txtPlsubP.FontSize = SmallFontSize2;
                txtPlsubP.FontFamily = Fonts.TextFamily05;
                txtPlsubP.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtPlsubP.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtPlsubP, tRow);
                Grid.SetColumn(txtPlsubP, 1);
                txtPlsubP.HorizontalAlignment = HorizontalAlignment.Left;
                txtPlsubP.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                txtPlsubP.VerticalAlignment = VerticalAlignment.Center;
                txtPlsubP.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // The sign code from tSig is widened to int and used as a SignNames index.
                txtPlsubP.Text = SignNames[(int)tSig[i]];
                cMain.Children.Add(txtPlsubP);

                //----------- Cusp
                chartData.FormatHourMinuteSecondRound(vCusp[i], out agasi);
                System.Windows.Controls.TextBlock txtCusp = new System.Windows.Controls.TextBlock();
                txtCusp.FontSize = CellFontSize;
                txtCusp.FontFamily = Fonts.TextFamily25;
                txtCusp.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtCusp.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtCusp, tRow);
                Grid.SetColumn(txtCusp, 2);
                txtCusp.HorizontalAlignment = HorizontalAlignment.Left;
                txtCusp.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                txtCusp.VerticalAlignment = VerticalAlignment.Center;
                txtCusp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtCusp.Text = agasi;
                cMain.Children.Add(txtCusp);

                System.Windows.Controls.TextBlock txtCuspSub = new System.Windows.Controls.TextBlock();
                txtCuspSub.FontSize = SmallFontSize2;
                txtCuspSub.FontFamily = Fonts.TextFamily05;
                txtCuspSub.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtCuspSub.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtCuspSub, tRow);
                Grid.SetColumn(txtCuspSub, 3);
                txtCuspSub.HorizontalAlignment = HorizontalAlignment.Left;
                txtCuspSub.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                txtCuspSub.VerticalAlignment = VerticalAlignment.Center;
                txtCuspSub.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // Columns 3 to 6 map tSignLord, tStar, tSub and tSubSub, in that order, through
                // PlanetNames2. Every code must be a valid index into it.
                txtCuspSub.Text = PlanetNames2[(int)tSignLord[i]];
                cMain.Children.Add(txtCuspSub);

                System.Windows.Controls.TextBlock txtCuspStar = new System.Windows.Controls.TextBlock();
                txtCuspStar.FontSize = SmallFontSize2;
                txtCuspStar.FontFamily = Fonts.TextFamily05;
                txtCuspStar.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtCuspStar.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtCuspStar, tRow);
                Grid.SetColumn(txtCuspStar, 4);
                txtCuspStar.HorizontalAlignment = HorizontalAlignment.Left;
                txtCuspStar.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                txtCuspStar.VerticalAlignment = VerticalAlignment.Center;
                txtCuspStar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // Star lord from CallCuspCalc, unlike the body table, which reads this column from
                // ActiveSet.
                txtCuspStar.Text = PlanetNames2[(int)tStar[i]];
                cMain.Children.Add(txtCuspStar);

                System.Windows.Controls.TextBlock txtCuspScu = new System.Windows.Controls.TextBlock();
                txtCuspScu.FontSize = SmallFontSize2;
                txtCuspScu.FontFamily = Fonts.TextFamily05;
                txtCuspScu.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtCuspScu.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtCuspScu, tRow);
                Grid.SetColumn(txtCuspScu, 5);
                txtCuspScu.HorizontalAlignment = HorizontalAlignment.Left;
                txtCuspScu.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                txtCuspScu.VerticalAlignment = VerticalAlignment.Center;
                txtCuspScu.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // Sub lord for this cusp, taken from the tSub output.
                txtCuspScu.Text = PlanetNames2[(int)tSub[i]];
                cMain.Children.Add(txtCuspScu);

                System.Windows.Controls.TextBlock txtCuspSubSub = new System.Windows.Controls.TextBlock();
                txtCuspSubSub.FontSize = SmallFontSize2;
                txtCuspSubSub.FontFamily = Fonts.TextFamily05;
                txtCuspSubSub.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtCuspSubSub.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtCuspSubSub, tRow);
                Grid.SetColumn(txtCuspSubSub, 6);
                txtCuspSubSub.HorizontalAlignment = HorizontalAlignment.Left;
                txtCuspSubSub.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                txtCuspSubSub.VerticalAlignment = VerticalAlignment.Center;
                txtCuspSubSub.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // Sub-sub lord, a column the body table does not have.
                txtCuspSubSub.Text = PlanetNames2[(int)tSubSub[i]];
                cMain.Children.Add(txtCuspSubSub);

            }


            //---- Add PlanetLine 
            if (BordersEnabled)
            {
                Border b = new Border();
                b.BorderThickness = new Thickness(1, 1, 1, 1);
                b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                b.CornerRadius = new CornerRadius(BorderRadius);
                // Passed as 6 to the vertical rules and 7 to the row rules, the same values as the
                // body table.
                int tColorBorder = 6;
                // The call passes 1, the header row index, and tRow + 1, which is 14, the total
                // row count.
                AddVerticalRules(ref cMain, 1, tRow + 1, tColorBorder);


                // Rules are requested for rows 0 and 1, the title row and the header row. In the
                // body table these are rows 1 and 2.
                int[] p0 = new int[2];
                p0[0] = 0;
                p0[1] = 1;
                AddRowRules(ref cMain, p0, tColorBorder + 1, 2);

                // The range runs from 2, the first cusp row, to tRow, which is 13 and the last
                // cusp row.
                AddRangeRowRules(ref cMain, 2, tColorBorder + 1, tRow);
                // Wrapping the grid in the border before handing it to the Viewbox scales both as
                // one.
                b.Child = cMain;
                vbMain.Child = b;

            }
            else
            {
                // With borders off, the grid is the Viewbox's direct child and no rules are drawn.
                vbMain.Child = cMain;
            }
            gOuter.Children.Add(vbMain);
            // Appends a new outer grid to Page on every call.
            Page.Children.Add(gOuter);
            // Runs last, after CallCuspCalc and all formatting are done.
            RestoreAyanamsa();
        }

    }
}
