/*
 * Builds one printable page that shows two rows of seven per-planet values, each formatted to two
 * decimals, for a moment found from a chart. It scales the fonts and margins to the page, then
 * splits the WorkingSet longitude at index 0 into parts. Next it casts a chart for a date offset
 * from the session start and passes those parts to ComputeTransit, which returns a new date and
 * time. It sets DallaRa.GlobalFunction.ActiveSet to that chart, leaves it there, and reads the
 * value table from it. The table is built in a WPF Grid, wrapped in a Viewbox and an outer Grid,
 * and appended to Page.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl 
    {
      /// <summary>
      /// Makes the layout as a side effect and returns nothing. It sets the font size fields,
      /// Latitudes, BaseOffset and the global ActiveSet, and adds one child to Page.
      /// </summary>
      private void BuildPrintLayout2(double leftMargin, double rightMargin, double topMargin,
        double bottomMargin, double pageWidth, double pageHeight)
        {
            // Only the left and top margins go through ScaleHorizontal and ScaleVertical below.
            // The right and bottom margins go into grd1's Margin as given.
            double lef = leftMargin;
            double rt = rightMargin;
            double bt = bottomMargin;
            
            BaseOffset = 0;
            
            // ComputeScale uses the page size before the margin conversions below.
            ComputeScale(pageWidth, pageHeight);
            
            double lft = ScaleHorizontal(lef);
           
            double top = ScaleVertical(topMargin);

            // The font scale is the smaller of ScaleX and ScaleY. Sizes are then truncated to int, so
            // (10 + 2) * 0.8 = 9.6 gives size 9.
            double pnscl = ScaleX;

            if (ScaleX > ScaleY)
            {
                pnscl = ScaleY;
            }

            SmallFontSize2 = (int)((BaseSize + Padding) * pnscl);
            
            HeaderFontSize = (int)((HeaderFontBase + Padding) * pnscl);
            
            LabelFontSize = (int)((LabelBaseSize + Padding) * pnscl);
            
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * pnscl);
            
            CellFontSize = (int)((ValueBaseSize + Padding) * pnscl);

            
            // grd is the table itself. It has eight columns (one label column and seven planet
            // columns) and rows 0 to 4, each added on demand.
            System.Windows.Controls.Grid grd = new System.Windows.Controls.Grid();
           
            // The columns total 164 + 7 * 68 = 640 units times ScaleX. Column 0 holds the row labels
            // and columns 1 to 7 hold the planets.
            grd.Width = pageWidth * WidthScale;
            
            grd.Height = pageHeight * HeightScale;

            // One ColumnDefinition variable is reused: each new instance is sized and then added,
            // so the order of the adds sets the column order.
            System.Windows.Controls.ColumnDefinition c10 = new System.Windows.Controls.ColumnDefinition();
           
            c10.Width = new System.Windows.GridLength(164d * ScaleX);
            
            grd.ColumnDefinitions.Add(c10);

            c10 = new System.Windows.Controls.ColumnDefinition();
            
            c10.Width = new System.Windows.GridLength(68d * ScaleX);
            
            grd.ColumnDefinitions.Add(c10);

            c10 = new System.Windows.Controls.ColumnDefinition();
            
            c10.Width = new System.Windows.GridLength(68d * ScaleX);
            
            grd.ColumnDefinitions.Add(c10);

            c10 = new System.Windows.Controls.ColumnDefinition();
            
            c10.Width = new System.Windows.GridLength(68d * ScaleX);
            
            grd.ColumnDefinitions.Add(c10);

            c10 = new System.Windows.Controls.ColumnDefinition();
            
            c10.Width = new System.Windows.GridLength(68d * ScaleX);
            
            grd.ColumnDefinitions.Add(c10);

            c10 = new System.Windows.Controls.ColumnDefinition();
            
            c10.Width = new System.Windows.GridLength(68d * ScaleX);
            
            grd.ColumnDefinitions.Add(c10);

            c10 = new System.Windows.Controls.ColumnDefinition();
            
            c10.Width = new System.Windows.GridLength(68d * ScaleX);
            
            grd.ColumnDefinitions.Add(c10);

            c10 = new System.Windows.Controls.ColumnDefinition();
            c10.Width = new System.Windows.GridLength(68d * ScaleX);
            grd.ColumnDefinitions.Add(c10);

            System.Windows.Controls.TextBlock tx;
            // rws holds the index of the last row added. It starts at -1, so the first
            // RowDefinition added below is row 0.
            int rws = -1;

            grd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

            rws = rws + 1;

            // grd1 is a one-cell grid that fills the page inside the margins. Its only child is
            // the Viewbox that holds the table.
            System.Windows.Controls.Grid grd1 = new System.Windows.Controls.Grid();

            grd1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grd1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            // With Stretch.Fill the Viewbox scales the table to fill its cell in both directions
            // and does not keep the aspect ratio. Fonts therefore stretch with the page shape.
            System.Windows.Controls.Viewbox brd1 = new System.Windows.Controls.Viewbox();

            grd1.Margin = new System.Windows.Thickness(lft, top, rt, bt);

            grd1.Width = pageWidth * WidthScale;
        
            grd1.Height = pageHeight * HeightScale;
         
            grd1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            System.Windows.Controls.Grid.SetRow(brd1, 0);
            System.Windows.Controls.Grid.SetColumn(brd1, 0);
            brd1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            brd1.Stretch = System.Windows.Media.Stretch.Fill;

            // Latitudes receives the segments of the tIshtaphal resource. Segments 0 and 1 start
            // the two value-row labels, and segment 2 is appended to both.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tIshtaphal"), ref LanguageResources);

            double pnt = WorkingSet.PlanetDegree[0];
            
            int dgr = 0;
            int mnt = 0;

            double mntr;
            int scndt = 0;
            int thrds = 0;

            // The natal sun longitude is split into whole 30-degree signs, then degrees,
            // arc-minutes, arc-seconds and thirds within the sign, each by flooring and
            // multiplying the remainder by 60. For example, 125.5083 gives dgr 4, mnt 5, scndt 30
            // and thrds 29. This must read WorkingSet before ActiveSet is replaced further down.
            dgr = (int)System.Math.Floor(pnt / 30);
            
            mntr = pnt - dgr * 30;

            mnt = (int)System.Math.Floor(mntr);
            
            double scn = (mntr - mnt) * 60;
            
            scndt = (int)System.Math.Floor(scn);
            
            thrds = (int)System.Math.Floor((scn - scndt) * 60);

          
            // The offset is added in days. Only the day, month and year go into transitDate, so
            // the time of day of SessionStartTime is dropped.
            DateTime nxnd = GlobalState.SessionStartTime.AddDays(MonthOffset2);
           
            DallaRa.DtType transitDate;
            transitDate = new DallaRa.DtType();

            transitDate.Day = nxnd.Day;
            transitDate.Month = nxnd.Month;
            transitDate.Year = nxnd.Year;


            // st starts as a copy of the WorkingSet inputs with only the date of birth replaced.
            // The chart is therefore cast for the offset date at the same place and recorded time.
            DallaRa.SetClass st = new DallaRa.SetClass();

            st.CopyInputVars(ref WorkingSet);

            st.DOB = transitDate;

            DallaRa.GlobalFunction.ActiveSet = new DallaRa.SetClass();
   
            DallaRa.GlobalFunction.ActiveSet = st;

            // PlanetDegreeCalcFlag is cleared before each SetAstroData call. The position and
            // DayNum read next come from ActiveSet after that call.
            DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            
            Astronomy.SetAstroData();

            // pnt is reused. It now holds the index-0 longitude for the offset date, while dgr,
            // mnt, scndt and thrds still hold the natal parts.
            pnt = DallaRa.GlobalFunction.ActiveSet.PlanetDegree[0];

            double dnmbr = DallaRa.GlobalFunction.ActiveSet.DayNum;

            DallaRa.DtType nwDob;
            nwDob = new DallaRa.DtType();

            double transitTime = 0;

            DallaRa.Panchang pnchng = new DallaRa.Panchang();

            // ComputeTransit gets the offset-date position, the natal sign index cast to Byte (0
            // to 11 for a longitude below 360) with its finer parts, and the day number. It
            // returns the date in nwDob and a time in transitTime.
            pnchng.ComputeTransit(pnt, (Byte)dgr, mnt, scndt, thrds, dnmbr, out nwDob, out transitTime);


            string tstr = "";

            CalculationHelpers nobj = new CalculationHelpers();

            // The time goes through its degree-minute-second text form, and StrToTmType then
            // parses that text into TOB. TOB therefore holds the formatted value, not the raw
            // double.
            nobj.FormatDegreeMinuteSecond(transitTime, out tstr);
            
            st.DOB = nwDob;

            st.TOB.StrToTmType(tstr);

            // The updated st is installed again and recomputed, so CallIshtaKashtaCalc below works
            // on the date and time that ComputeTransit found.
            DallaRa.GlobalFunction.ActiveSet = new DallaRa.SetClass();

            DallaRa.GlobalFunction.ActiveSet = st;

            DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;

            Astronomy.SetAstroData();

            // The array is filled through ref. The loop below reads rows 0 and 1, seven entries
            // each, so a shorter or still-null result throws during layout.
            double[][] ishtaKashta = null;
           
            DallaRa.Astronomy obq = new DallaRa.Astronomy();
           
            obq.CallIshtaKashtaCalc(ref ishtaKashta);

        
            // Row 1 is added only so the title can start at rws - 1 (row 0) and span two rows
            // across all eight columns.
            grd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            
            rws = rws + 1;

            tx = new System.Windows.Controls.TextBlock();
           
            tx.FontSize = TitleFontSize2;
            
            tx.FontFamily = Fonts.TextFamily06;
            
            tx.FontWeight = GetFontWeight(Fonts.TextStyle06);
            
            tx.FontStyle = GetFontStyle(Fonts.TextStyle06);

            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
           
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            System.Windows.Controls.Grid.SetRow(tx, rws - 1);
            
            System.Windows.Controls.Grid.SetRowSpan(tx, 2);
            
            System.Windows.Controls.Grid.SetColumn(tx, 0);
           
            System.Windows.Controls.Grid.SetColumnSpan(tx, 8);

            // The title is segment 1 of the ShadbalOptNm resource.
            tx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ShadbalOptNm"), ref LanguageResources)[1];
            
            grd.Children.Add(tx);

            int clsm = 0;

            // Row 2 is the header. Columns 1 to 7 show PlanetNames2[1] to [7], so entry 0 of that
            // array is not used here.
            grd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
           
            rws = rws + 1;
          
            for ( clsm = 1; clsm <= 7; clsm++)
            {
                tx = new System.Windows.Controls.TextBlock();
             
                tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                
                tx.FontSize = HeaderFontSize;
               
                tx.FontFamily = Fonts.TextFamily08;
                
                tx.FontWeight = GetFontWeight(Fonts.TextStyle08);
               
                tx.FontStyle = GetFontStyle(Fonts.TextStyle08);

                System.Windows.Controls.Grid.SetRow(tx, rws);
               
                System.Windows.Controls.Grid.SetColumn(tx, clsm);
               
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
               
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                
                tx.Margin = new System.Windows.Thickness(0, 0, BorderPadRight, 0);
                
                tx.Text = PlanetNames2[clsm];
                
                grd.Children.Add(tx);
            };

            // Row 3 holds the first value row's label in column 0.
            grd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            
            rws = rws + 1;
           
            tx = new System.Windows.Controls.TextBlock();
            
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            
            tx.FontSize = LabelFontSize;
            
            tx.FontFamily = Fonts.TextFamily03;
           
            tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
            
            tx.FontStyle = GetFontStyle(Fonts.TextStyle03);

            System.Windows.Controls.Grid.SetRow(tx, rws);
            
            System.Windows.Controls.Grid.SetColumn(tx, 0);
            
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            
            tx.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
           
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            
            tx.Text = Latitudes[0] + " " + Latitudes[2];
            
            grd.Children.Add(tx);

            // Row 4 holds the second value row's label.
            grd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
          
            rws = rws + 1;
           
            tx = new System.Windows.Controls.TextBlock();
            
            tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            tx.FontSize = LabelFontSize;
            tx.FontFamily = Fonts.TextFamily03;
            tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
            tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
            System.Windows.Controls.Grid.SetRow(tx, rws);
            System.Windows.Controls.Grid.SetColumn(tx, 0);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tx.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tx.Text = Latitudes[1] + " " + Latitudes[2];
            grd.Children.Add(tx);

            // rws is reset to 3 on every pass, so each planet column gets its row-0 value in row 3
            // and its row-1 value in row 4. After the loop rws is 4. Column clsm reads array index
            // clsm - 1.
            for ( clsm = 1; clsm <= 7; clsm++)
            {
                rws = 3;
                
                tx = new System.Windows.Controls.TextBlock();
                tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                tx.FontSize = CellFontSize;
                tx.FontFamily = Fonts.TextFamily25;
                tx.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tx.FontStyle = GetFontStyle(Fonts.TextStyle05);
                System.Windows.Controls.Grid.SetRow(tx, rws);
                System.Windows.Controls.Grid.SetColumn(tx, clsm);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tx.Margin = new System.Windows.Thickness(0, 0, BorderPadRight, 0);
                // F2 rounds to two decimals using the current culture, so 3.14159 prints as
                // "3.14".
                tx.Text = string.Format("{0:F2}",ishtaKashta[0][clsm - 1]);
                grd.Children.Add(tx);

                rws = rws + 1;
                
                tx = new System.Windows.Controls.TextBlock();
                
                tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                
                tx.FontSize = CellFontSize;
                
                tx.FontFamily = Fonts.TextFamily25;
                
                tx.FontWeight = GetFontWeight(Fonts.TextStyle05);
                
                tx.FontStyle = GetFontStyle(Fonts.TextStyle05);
                
                System.Windows.Controls.Grid.SetRow(tx, rws);
                
                System.Windows.Controls.Grid.SetColumn(tx, clsm);
                
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                
                tx.Margin = new System.Windows.Thickness(0, 0, BorderPadRight, 0);
                
                tx.Text = string.Format("{0:F2}",ishtaKashta[1][clsm - 1]);
                
                grd.Children.Add(tx);
            };

            // When borders are on, the table is wrapped in a rounded Border and rule lines are
            // added to it. Otherwise the bare table goes straight into the Viewbox.
            if (BordersEnabled == true)
            {
              
                System.Windows.Controls.Border brdr = new System.Windows.Controls.Border();
               
                brdr.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);

                brdr.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
               
                brdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);

                int nw = 7;

                // With rws at 4, this passes 2, 5 and 7: the first table row after the title, the
                // row count and the number of planet columns.
                AddVerticalRules(ref grd, 2, rws + 1, nw);

                int[] nmbrs = new int[2]{ 1, 2 };

                // This passes rows 1 and 2 (the title's second row and the header) with 8 columns.
                AddRowRules(ref grd, nmbrs, nw + 1, 2);

                // This passes the range from row 3 to the last value row (rws, which is 4) with 8
                // columns.
                AddRangeRowRules(ref grd, 3, nw + 1, rws);

                brdr.Child = grd;

                brd1.Child = brdr;
            } 
            else
            {
                brd1.Child = grd;
            }

            grd1.Children.Add(brd1);

            // Each call appends another grd1 to Page and leaves the existing children in place.
            Page.Children.Add(grd1);

        }


    }
}
