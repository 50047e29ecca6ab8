/*
 * Builds one printed page holding a table of sunrise and sunset times at latitudes 0°N to 60°N in
 * 10° steps, all at longitude 82:30E, for two consecutive months starting at January 2001 plus 2 ×
 * MonthOffset2 months. After scaling fonts from the page size, it lays out a 15-column grid with a
 * title, latitude headings and a subheading row. For each month it loads a fresh SetClass per
 * latitude into the global ActiveSet, calls CallPanchSunRiseSunSet, stores the formatted times in
 * one DataTable per latitude, and then merges them by date into Tcity. Tcity is rendered as a
 * month heading row followed by one row per day, with divider borders, and the framed grid reaches
 * Page through a Viewbox.
 */
#pragma warning disable 1591
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls;

#endregion

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        //Sunrise
        private void BuildPanchangGrid2(double Left, double Right, double Top, double Bottom, double wd, double ht)
        {
            // Left, Top, Right and Bottom are copied into short locals. Only l and t are scaled
            // later; r and b go into the master margin as given.
            double l = Left, t = Top, b = Bottom, r = Right;
            // A new page is started and BaseOffset is reset first, so the ScaleHorizontal/ScaleVertical results
            // below are based on this page's size rather than on a previous section.
            StartPage();
            BaseOffset = 0;
            ComputeScale(wd, ht);
            // xl and yt are the scaled left and top offsets. They become the master grid's margin,
            // so the page size must already be set by ComputeScale before these are computed.
            double xl = ScaleHorizontal(l), yt = ScaleVertical(t);
            // The font factor is the smaller of ColumnScale and RowScale, so text shrinks with
            // whichever axis is tighter. With ColumnScale 1.2 and RowScale 0.9 the factor is 0.9,
            // which keeps text inside rows that were squeezed more than columns.
            double DtFontFactor;
            DtFontFactor = ColumnScale;
            if (ColumnScale > RowScale)
            { DtFontFactor = RowScale; }
            // Chart types 11 and 0 take the else branch. There the small font base drops by 2, the
            // cell font base rises by 1, and the month title switches from LargeBaseSize - 2 to
            // BaseSize + 1. TitleFontSize is the same in both branches.
            if (ChartType != 11 && ChartType != 0)
            {
                // Each size is (base + Padding) × factor, truncated by the int cast so fractions
                // are dropped. If BaseSize + 2 + Padding were 12 and the factor 0.9, 10.8 becomes
                // 10.
                SmallFontSize2 = (int)((BaseSize + 2 + Padding) * DtFontFactor);
                TitleFontSize = (int)((HeaderBaseSize + Padding) * DtFontFactor);
                TitleFontSize2 = (int)((LargeBaseSize - 2 + Padding) * DtFontFactor);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * DtFontFactor);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * DtFontFactor);
                TitleFontSize = (int)((HeaderBaseSize + Padding) * DtFontFactor);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * DtFontFactor);
                CellFontSize = (int)((ValueBaseSize + Padding) * DtFontFactor);
            }
            new CalculationHelpers();
            // MCGrd is the table itself. It gets the same scaled width and height as grdMaster,
            // and every row, cell and rule below is added to it.
            Grid MCGrd = new Grid();
            MCGrd.Width = wd * WidthScale; MCGrd.Height = ht * HeightScale;
            ColumnDefinition aCD = new ColumnDefinition();
            // Column 0 (31 units) holds the day number. Columns 1–14 alternate 43 and 44 units and
            // form seven pairs, one per latitude, with the sunrise value in the odd column and the
            // sunset value in the even column after it. All widths scale by ColumnScale.
            aCD.Width = new GridLength(31 * ColumnScale); MCGrd.ColumnDefinitions.Add(aCD);//a - 0
            aCD = new ColumnDefinition(); aCD.Width = new GridLength(43 * ColumnScale); MCGrd.ColumnDefinitions.Add(aCD);//b - 1
            aCD = new ColumnDefinition(); aCD.Width = new GridLength(44 * ColumnScale); MCGrd.ColumnDefinitions.Add(aCD);//c - 2
            aCD = new ColumnDefinition(); aCD.Width = new GridLength(43 * ColumnScale); MCGrd.ColumnDefinitions.Add(aCD);//d - 3
            aCD = new ColumnDefinition(); aCD.Width = new GridLength(44 * ColumnScale); MCGrd.ColumnDefinitions.Add(aCD);//e - 4
            aCD = new ColumnDefinition(); aCD.Width = new GridLength(43 * ColumnScale); MCGrd.ColumnDefinitions.Add(aCD);//f - 5
            aCD = new ColumnDefinition(); aCD.Width = new GridLength(44 * ColumnScale); MCGrd.ColumnDefinitions.Add(aCD);//g - 6
            aCD = new ColumnDefinition(); aCD.Width = new GridLength(43 * ColumnScale); MCGrd.ColumnDefinitions.Add(aCD);//h - 7
            aCD = new ColumnDefinition(); aCD.Width = new GridLength(44 * ColumnScale); MCGrd.ColumnDefinitions.Add(aCD);//i - 8
            aCD = new ColumnDefinition(); aCD.Width = new GridLength(43 * ColumnScale); MCGrd.ColumnDefinitions.Add(aCD);//j - 9
            aCD = new ColumnDefinition(); aCD.Width = new GridLength(44 * ColumnScale); MCGrd.ColumnDefinitions.Add(aCD);//k - 10
            aCD = new ColumnDefinition(); aCD.Width = new GridLength(43 * ColumnScale); MCGrd.ColumnDefinitions.Add(aCD);//l - 11
            aCD = new ColumnDefinition(); aCD.Width = new GridLength(44 * ColumnScale); MCGrd.ColumnDefinitions.Add(aCD);//m - 12
            aCD = new ColumnDefinition(); aCD.Width = new GridLength(43 * ColumnScale); MCGrd.ColumnDefinitions.Add(aCD);//n - 13
            aCD = new ColumnDefinition(); aCD.Width = new GridLength(44 * ColumnScale); MCGrd.ColumnDefinitions.Add(aCD);//o - 14
            // MCint is the index of the last row added to MCGrd. It starts at -1 so the first
            // RowDefinition becomes row 0, and every later row is appended by adding a definition
            // and then incrementing it.
            TextBlock MCtx; int MCint = -1;
            // grdMaster is a single-cell wrapper that positions the table on the page through its
            // margin and size. The table reaches it nested as MCGrd inside MCbdrArray inside the
            // Viewbox MCvba.
            Grid grdMaster = new Grid();
            RowDefinition rwDef = new RowDefinition(); grdMaster.RowDefinitions.Add(rwDef);
            ColumnDefinition ccDef = new ColumnDefinition(); grdMaster.ColumnDefinitions.Add(ccDef);
            Viewbox MCvba = new Viewbox();
            grdMaster.Margin = new Thickness(xl, yt, r, b);
            grdMaster.Width = wd * WidthScale;
            grdMaster.Height = ht * HeightScale;
            grdMaster.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(MCvba, 0); Grid.SetColumn(MCvba, 0);
            MCvba.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill lets the Viewbox scale its content independently on each axis to fill
            // the master cell, so the table's own size need not match the page aspect ratio.
            MCvba.Stretch = Stretch.Fill;
            // Latitudes first holds the seven heading values in degrees. The same member is later
            // reused for the two subheading strings, so any code reading it after this method sees
            // those strings.
            Latitudes = new string[] { "0", "10", "20", "30", "40", "50", "60" };
            int aa, LatitudeCount;
            // aa is the offset in months from January 2001. MonthOffset2 = 3 gives aa = 6 and a
            // start of July 2001, so the table covers July and August. LatitudeCount matches the
            // seven headings and drives the subheading loop.
            aa = 2 * MonthOffset2; LatitudeCount = 7;
            DateTime MaxDate = new DateTime(2001, 1, 1); MaxDate = MaxDate.AddMonths(aa);
            int dtMonth = 0, dtentered = 0; string TextStr = "";
            int Cols = 9;
            // Two rows are added for the title, leaving MCint at 1. The title is then placed at
            // row MCint - 1 = 0 with a row span of 2.
            MCGrd.RowDefinitions.Add(new RowDefinition()); MCint = MCint + 1;
            MCGrd.RowDefinitions.Add(new RowDefinition()); MCint = MCint + 1;

            #region Call Header
            // The title uses the bold header font at TitleFontSize and spans all 15 columns, so it
            // centres over the whole table.
            MCtx = new TextBlock();
            MCtx.FontSize = TitleFontSize;
            MCtx.FontFamily = Fonts.HeaderFamily;
            MCtx.FontWeight = FontWeights.Bold;
            MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(MCtx, MCint - 1); Grid.SetRowSpan(MCtx, 2);
            Grid.SetColumn(MCtx, 0); Grid.SetColumnSpan(MCtx, 15);
            MCtx.HorizontalAlignment = HorizontalAlignment.Center;
            MCtx.VerticalAlignment = VerticalAlignment.Center;
            // Only segment 0 of the expanded PrnPanchRpt4Header template is shown as the title
            // text.
            MCtx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSunRiseHeader"), ref LanguageResources)[0];
            MCGrd.Children.Add(MCtx);
            #endregion
            // Row 2 holds the latitude headings at a fixed height of 18 × RowScale. The two title
            // rows above have no height set.
            MCGrd.RowDefinitions.Add(new RowDefinition()); MCint = MCint + 1;
            MCGrd.RowDefinitions[MCint].Height = new GridLength(18 * RowScale);//zeile1

            // dtentered starts at -1 and steps by 2, so the seven headings land in columns 1, 3,
            // 5, …, 13, each spanning the sunrise and sunset columns of its latitude.
            dtentered = -1;
            for (int iCounter1 = 0; iCounter1 < Latitudes.Length; iCounter1++)
            {
                dtentered = dtentered + 2;
                #region TextBlock
                MCtx = new TextBlock();
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // Each heading spans two columns. The vertical dividers drawn later sit on the
                // right edge of columns 0, 2, …, 12, which falls between these spans and not
                // through them.
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtentered); Grid.SetColumnSpan(MCtx, 2);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                Run MCrun = new Run(Latitudes[iCounter1]);
                MCrun.BaselineAlignment = BaselineAlignment.Center;
                MCrun.FontSize = CellFontSize;
                MCrun.FontWeight = FontWeights.Bold;
                MCrun.FontFamily = Fonts.ValueFamily;
                MCtx.Inlines.Add(MCrun);
                #region Super - 0
                // A small "o" raised as superscript at half the cell font size draws the degree
                // mark, so a heading reads like 30°N.
                MCrun = new Run("o");
                MCrun.BaselineAlignment = BaselineAlignment.Superscript;
                // Both operands are cast to double so an odd CellFontSize keeps its half point: 11
                // gives 5.5, not 5.
                MCrun.FontSize = (double)CellFontSize / (double)2;
                MCrun.FontFamily = Fonts.ValueFamily;
                MCtx.Inlines.Add(MCrun);
                #endregion
                MCrun = new Run("N");
                MCrun.BaselineAlignment = BaselineAlignment.Center;
                MCrun.FontSize = CellFontSize;
                MCrun.FontWeight = FontWeights.Bold;
                MCrun.FontFamily = Fonts.ValueFamily;
                MCtx.Inlines.Add(MCrun);
                MCGrd.Children.Add(MCtx);
                #endregion
            }
            // Row 3 carries the subheadings: a label over the day column and two alternating
            // labels over each latitude pair.
            MCGrd.RowDefinitions.Add(new RowDefinition()); MCint = MCint + 1;
            MCGrd.RowDefinitions[MCint].Height = new GridLength(18 * RowScale);//zeile2

            #region Call Header
            MCtx = new TextBlock();
            MCtx.FontSize = SmallFontSize2;
            MCtx.FontFamily = Fonts.HeaderFamily;
            MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, 0);
            MCtx.HorizontalAlignment = HorizontalAlignment.Center;
            MCtx.VerticalAlignment = VerticalAlignment.Center;
            // Segment 0 of the PrnPanchRpt4 template labels the day column. Segments 1 and 2
            // become the labels repeated over the odd and even columns below.
            MCtx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0];
            MCGrd.Children.Add(MCtx);
            // The template is expanded once for each segment taken. Latitudes now has two
            // elements, read as Latitudes[0] and Latitudes[1] in the loop.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[1], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[2] };
            // dtentered is incremented twice per pass, so the seven passes fill columns 1 through
            // 14: pass 0 writes columns 1 and 2, and pass 6 writes 13 and 14.
            dtentered = 0;
            for (int icycle = 0; icycle < LatitudeCount; icycle++)
            {
                dtentered++;
                #region TextBlock
                MCtx = new TextBlock();
                MCtx.FontSize = SmallFontSize2;
                MCtx.FontFamily = Fonts.HeaderFamily;
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // The two TextBlocks in each pass share one style and differ only in column and
                // text.
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtentered);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                MCtx.Text = Latitudes[0];
                MCGrd.Children.Add(MCtx);
                #endregion
                dtentered++;
                #region TextBlock
                MCtx = new TextBlock();
                MCtx.FontSize = SmallFontSize2;
                MCtx.FontFamily = Fonts.HeaderFamily;
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtentered);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                MCtx.Text = Latitudes[1];
                MCGrd.Children.Add(MCtx);
                #endregion
            }
            #endregion

            #region Data Collect
            // Tcity is the merged table: one row per day, with a Date string and a sunrise/sunset
            // pair per latitude. The city names in the column names are labels only. Calcutta_
            // holds the 00:00N results, Delhi_ 10:00N, and so on up to Ahmedabad_ at 60:00N, in
            // the order of the headings.
            DataTable Tcity = new DataTable();
            Tcity.Columns.AddRange(new DataColumn[] {
                                                   new DataColumn("Date", typeof(string)),
                                                   new DataColumn("Calcutta_SR", typeof(string)),new DataColumn("Calcutta_SS", typeof(string)),
                                                   new DataColumn("Delhi_SR", typeof(string)),new DataColumn("Delhi_SS", typeof(string)),
                                                   new DataColumn("Mumbai_SR", typeof(string)),new DataColumn("Mumbai_SS", typeof(string)),
                                                   new DataColumn("Chennai_SR", typeof(string)),new DataColumn("Chennai_SS", typeof(string)),
                                                   new DataColumn("Hyderabad_SR", typeof(string)),new DataColumn("Hyderabad_SS", typeof(string)),
                                                   new DataColumn("Ujjain_SR", typeof(string)),new DataColumn("Ujjain_SS", typeof(string)),
                                                   new DataColumn("Ahmedabad_SR", typeof(string)),new DataColumn("Ahmedabad_SS", typeof(string)),
                                              });


            // Panch, DT, DTNew and TM are created once and reused for every latitude and month. DT
            // and DTNew are overwritten before each use.
            DallaRa.Panchang Panch = new DallaRa.Panchang();
            DallaRa.DtType DT = new DallaRa.DtType();
            DallaRa.DtType DTNew = new DallaRa.DtType(); DateTime DNew = new DateTime();
            DallaRa.SetClass tempSC = new DallaRa.SetClass();
            // Astronomy is created only when the member is still null, so an instance left by
            // earlier work is reused.
            if (Astronomy == null) { Astronomy = new DallaRa.Astronomy(); };
            // hTable and results receive each call's output through out parameters. The merge step
            // reads them as left by the last call of each month, the 60:00N one.
            Hashtable hTable = new Hashtable();
            // TCity1 to TCity7 each hold Date, SR and SS rows for one latitude, 00:00N through
            // 60:00N. They are not cleared between months, so after the second month each holds
            // both months' days.
            DataTable TCity1 = new DataTable();
            TCity1.Columns.AddRange(new DataColumn[] {
                                                   new DataColumn("Date", typeof(System.String)),
                                                   new DataColumn("SR", typeof(System.String)),
                                                   new DataColumn("SS", typeof(System.String)),
                                              });
            DataTable TCity2 = new DataTable();
            TCity2.Columns.AddRange(new DataColumn[] {
                                                   new DataColumn("Date", typeof(System.String)),
                                                   new DataColumn("SR", typeof(System.String)),
                                                   new DataColumn("SS", typeof(System.String)),
                                              });
            DataTable TCity3 = new DataTable();
            TCity3.Columns.AddRange(new DataColumn[] {
                                                   new DataColumn("Date", typeof(System.String)),
                                                   new DataColumn("SR", typeof(System.String)),
                                                   new DataColumn("SS", typeof(System.String)),
                                              });
            DataTable TCity4 = new DataTable();
            TCity4.Columns.AddRange(new DataColumn[] {
                                                   new DataColumn("Date", typeof(System.String)),
                                                   new DataColumn("SR", typeof(System.String)),
                                                   new DataColumn("SS", typeof(System.String)),
                                              });
            DataTable TCity5 = new DataTable();
            TCity5.Columns.AddRange(new DataColumn[] {
                                                   new DataColumn("Date", typeof(System.String)),
                                                   new DataColumn("SR", typeof(System.String)),
                                                   new DataColumn("SS", typeof(System.String)),
                                              });
            DataTable TCity6 = new DataTable();
            TCity6.Columns.AddRange(new DataColumn[] {
                                                   new DataColumn("Date", typeof(System.String)),
                                                   new DataColumn("SR", typeof(System.String)),
                                                   new DataColumn("SS", typeof(System.String)),
                                              });
            DataTable TCity7 = new DataTable();
            TCity7.Columns.AddRange(new DataColumn[] {
                                                   new DataColumn("Date", typeof(System.String)),
                                                   new DataColumn("SR", typeof(System.String)),
                                                   new DataColumn("SS", typeof(System.String)),
                                              });
            // TM is used only to format the raw values from results into text.
            DallaRa.TmType TM = new DallaRa.TmType();
            // results[row][0] fills the SR column and results[row][1] the SS column for the day
            // whose date string is hTable[row].
            int iPos, irows; double[][] results = null;
            DataRow MCdrow; DataRow[] foundRows;
            // There are two passes: iPos 0 handles the start month and iPos 1 the next. MaxDate
            // always falls on day 1, so DNew does too.
            for (iPos = 0; iPos < 2; iPos++)
            {
                DNew = MaxDate.AddMonths(iPos);

                // A fresh SetClass per latitude keeps fields from the previous latitude out of
                // this one. Every block fixes noon as the time, 82:30E as both longitude and zone,
                // and TCor as 0, so only the latitude and the city label differ between the seven
                // blocks.
                tempSC = new DallaRa.SetClass();
                tempSC.DOB.Day = DNew.Day; tempSC.DOB.Month = DNew.Month; tempSC.DOB.Year = DNew.Year;
                // The time is fixed to 12:00:00 for every block, while the DOB fields carry DNew's
                // day, month and year.
                tempSC.TOB.StrToTmType("12:00:00");
                // StrToLatLongType parses a degrees:minutes string. The seven blocks use 00:00N to
                // 60:00N in 10° steps, matching the headings in row 2.
                tempSC.Latitude.StrToLatLongType("00:00N");
                tempSC.Longitude.StrToLatLongType("82:30E");
                tempSC.Zone.StrToLatLongType("82:30E");
                tempSC.City = "Calcutta"; tempSC.Country = "India";
                tempSC.TCor = 0;
                // Neither SetAstroData nor CallPanchSunRiseSunSet is passed the location, so this
                // global assignment comes first in each block. When the method returns, ActiveSet
                // still holds the 60:00N set from the last block.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = tempSC;
                // SetAstroData runs after ActiveSet is assigned and before the sunrise call. With
                // seven latitudes over two months, that makes 14 pairs of calls.
                Astronomy.SetAstroData();
                DT.Day = DNew.Day;
                DT.Month = DNew.Month;
                DT.Year = DNew.Year;
                // The return value is the number of day entries. hTable maps keys 0 to dtMonth - 1
                // to date strings, and results has a row for each key.
                dtMonth = Panch.CallPanchSunRiseSunSet(DT, out hTable, out results);
                // Rows are added in hTable key order, one per returned day.
                for (irows = 0; irows < dtMonth; irows++)
                {
                    MCdrow = TCity1.NewRow();
                    // Each date string is parsed into DTNew and written back with DateToStr, so
                    // the Date column holds DateToStr's form of the date.
                    DTNew.StrToDtType(hTable[irows].ToString());
                    MCdrow["Date"] = DTNew.DateToStr();
                    if (DallaRa.GlobalFunction.OptCalculationMode == false)
                    { TextStr = TM.TimeStr(results[irows][0]); }
                    else
                    { TextStr = TM.TimeStrFull(results[irows][0]); }
                    MCdrow["SR"] = TextStr;
                    if (DallaRa.GlobalFunction.OptCalculationMode == false)
                    { TextStr = TM.TimeStr(results[irows][1]); }
                    else
                    { TextStr = TM.TimeStrFull(results[irows][1]); }
                    MCdrow["SS"] = TextStr;
                    TCity1.Rows.Add(MCdrow);
                }

                // Same steps as the block above, with latitude 10:00N and rows going to TCity2.
                tempSC = new DallaRa.SetClass();
                tempSC.DOB.Day = DNew.Day; tempSC.DOB.Month = DNew.Month; tempSC.DOB.Year = DNew.Year;
                tempSC.TOB.StrToTmType("12:00:00");
                tempSC.Latitude.StrToLatLongType("10:00N");
                tempSC.Longitude.StrToLatLongType("82:30E");
                tempSC.Zone.StrToLatLongType("82:30E");
                tempSC.City = "Delhi"; tempSC.Country = "India";
                tempSC.TCor = 0;
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = tempSC;
                Astronomy.SetAstroData();
                DT.Day = DNew.Day;
                DT.Month = DNew.Month;
                DT.Year = DNew.Year;
                dtMonth = Panch.CallPanchSunRiseSunSet(DT, out hTable, out results);
                for (irows = 0; irows < dtMonth; irows++)
                {
                    MCdrow = TCity2.NewRow();
                    DTNew.StrToDtType(hTable[irows].ToString());
                    MCdrow["Date"] = DTNew.DateToStr();
                    if (DallaRa.GlobalFunction.OptCalculationMode == false)
                    { TextStr = TM.TimeStr(results[irows][0]); }
                    else
                    { TextStr = TM.TimeStrFull(results[irows][0]); }
                    MCdrow["SR"] = TextStr;
                    if (DallaRa.GlobalFunction.OptCalculationMode == false)
                    { TextStr = TM.TimeStr(results[irows][1]); }
                    else
                    { TextStr = TM.TimeStrFull(results[irows][1]); }
                    MCdrow["SS"] = TextStr;
                    TCity2.Rows.Add(MCdrow);
                }

                // Same steps with latitude 20:00N, with rows going to TCity3.
                tempSC = new DallaRa.SetClass();
                tempSC.DOB.Day = DNew.Day; tempSC.DOB.Month = DNew.Month; tempSC.DOB.Year = DNew.Year;
                tempSC.TOB.StrToTmType("12:00:00");
                tempSC.Latitude.StrToLatLongType("20:00N");
                tempSC.Longitude.StrToLatLongType("82:30E");
                tempSC.Zone.StrToLatLongType("82:30E");
                tempSC.City = "Mumbai"; tempSC.Country = "India";
                tempSC.TCor = 0;
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = tempSC;
                Astronomy.SetAstroData();
                DT.Day = DNew.Day;
                DT.Month = DNew.Month;
                DT.Year = DNew.Year;
                dtMonth = Panch.CallPanchSunRiseSunSet(DT, out hTable, out results);
                for (irows = 0; irows < dtMonth; irows++)
                {
                    MCdrow = TCity3.NewRow();
                    DTNew.StrToDtType(hTable[irows].ToString());
                    MCdrow["Date"] = DTNew.DateToStr();
                    if (DallaRa.GlobalFunction.OptCalculationMode == false)
                    { TextStr = TM.TimeStr(results[irows][0]); }
                    else
                    { TextStr = TM.TimeStrFull(results[irows][0]); }
                    MCdrow["SR"] = TextStr;
                    if (DallaRa.GlobalFunction.OptCalculationMode == false)
                    { TextStr = TM.TimeStr(results[irows][1]); }
                    else
                    { TextStr = TM.TimeStrFull(results[irows][1]); }
                    MCdrow["SS"] = TextStr;
                    TCity3.Rows.Add(MCdrow);
                }

                // Same steps with latitude 30:00N, with rows going to TCity4.
                tempSC = new DallaRa.SetClass();
                tempSC.DOB.Day = DNew.Day; tempSC.DOB.Month = DNew.Month; tempSC.DOB.Year = DNew.Year;
                tempSC.TOB.StrToTmType("12:00:00");
                tempSC.Latitude.StrToLatLongType("30:00N");
                tempSC.Longitude.StrToLatLongType("82:30E");
                tempSC.Zone.StrToLatLongType("82:30E");
                tempSC.City = "Chennai"; tempSC.Country = "India";
                tempSC.TCor = 0;
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = tempSC;
                Astronomy.SetAstroData();
                DT.Day = DNew.Day;
                DT.Month = DNew.Month;
                DT.Year = DNew.Year;
                dtMonth = Panch.CallPanchSunRiseSunSet(DT, out hTable, out results);
                for (irows = 0; irows < dtMonth; irows++)
                {
                    MCdrow = TCity4.NewRow();
                    DTNew.StrToDtType(hTable[irows].ToString());
                    MCdrow["Date"] = DTNew.DateToStr();
                    if (DallaRa.GlobalFunction.OptCalculationMode == false)
                    { TextStr = TM.TimeStr(results[irows][0]); }
                    else
                    { TextStr = TM.TimeStrFull(results[irows][0]); }
                    MCdrow["SR"] = TextStr;
                    if (DallaRa.GlobalFunction.OptCalculationMode == false)
                    { TextStr = TM.TimeStr(results[irows][1]); }
                    else
                    { TextStr = TM.TimeStrFull(results[irows][1]); }
                    MCdrow["SS"] = TextStr;
                    TCity4.Rows.Add(MCdrow);
                }

                // Same steps with latitude 40:00N, with rows going to TCity5.
                tempSC = new DallaRa.SetClass();
                tempSC.DOB.Day = DNew.Day; tempSC.DOB.Month = DNew.Month; tempSC.DOB.Year = DNew.Year;
                tempSC.TOB.StrToTmType("12:00:00");
                tempSC.Latitude.StrToLatLongType("40:00N");
                tempSC.Longitude.StrToLatLongType("82:30E");
                tempSC.Zone.StrToLatLongType("82:30E");
                tempSC.City = "Hyderabad"; tempSC.Country = "India";
                tempSC.TCor = 0;
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = tempSC;
                Astronomy.SetAstroData();
                DT.Day = DNew.Day;
                DT.Month = DNew.Month;
                DT.Year = DNew.Year;
                dtMonth = Panch.CallPanchSunRiseSunSet(DT, out hTable, out results);
                for (irows = 0; irows < dtMonth; irows++)
                {
                    MCdrow = TCity5.NewRow();
                    DTNew.StrToDtType(hTable[irows].ToString());
                    MCdrow["Date"] = DTNew.DateToStr();
                    if (DallaRa.GlobalFunction.OptCalculationMode == false)
                    { TextStr = TM.TimeStr(results[irows][0]); }
                    else
                    { TextStr = TM.TimeStrFull(results[irows][0]); }
                    MCdrow["SR"] = TextStr;
                    if (DallaRa.GlobalFunction.OptCalculationMode == false)
                    { TextStr = TM.TimeStr(results[irows][1]); }
                    else
                    { TextStr = TM.TimeStrFull(results[irows][1]); }
                    MCdrow["SS"] = TextStr;
                    TCity5.Rows.Add(MCdrow);
                }

                // Same steps with latitude 50:00N, with rows going to TCity6.
                tempSC = new DallaRa.SetClass();
                tempSC.DOB.Day = DNew.Day; tempSC.DOB.Month = DNew.Month; tempSC.DOB.Year = DNew.Year;
                tempSC.TOB.StrToTmType("12:00:00");
                tempSC.Latitude.StrToLatLongType("50:00N");
                tempSC.Longitude.StrToLatLongType("82:30E");
                tempSC.Zone.StrToLatLongType("82:30E");
                tempSC.City = "Ujjain"; tempSC.Country = "India";
                tempSC.TCor = 0;
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = tempSC;
                Astronomy.SetAstroData();
                DT.Day = DNew.Day;
                DT.Month = DNew.Month;
                DT.Year = DNew.Year;
                dtMonth = Panch.CallPanchSunRiseSunSet(DT, out hTable, out results);
                for (irows = 0; irows < dtMonth; irows++)
                {
                    MCdrow = TCity6.NewRow();
                    DTNew.StrToDtType(hTable[irows].ToString());
                    MCdrow["Date"] = DTNew.DateToStr();
                    if (DallaRa.GlobalFunction.OptCalculationMode == false)
                    { TextStr = TM.TimeStr(results[irows][0]); }
                    else
                    { TextStr = TM.TimeStrFull(results[irows][0]); }
                    MCdrow["SR"] = TextStr;
                    if (DallaRa.GlobalFunction.OptCalculationMode == false)
                    { TextStr = TM.TimeStr(results[irows][1]); }
                    else
                    { TextStr = TM.TimeStrFull(results[irows][1]); }
                    MCdrow["SS"] = TextStr;
                    TCity6.Rows.Add(MCdrow);
                }

                // Same steps with latitude 60:00N, with rows going to TCity7. This call's dtMonth
                // and hTable drive the merge that follows.
                tempSC = new DallaRa.SetClass();
                tempSC.DOB.Day = DNew.Day; tempSC.DOB.Month = DNew.Month; tempSC.DOB.Year = DNew.Year;
                tempSC.TOB.StrToTmType("12:00:00");
                tempSC.Latitude.StrToLatLongType("60:00N");
                tempSC.Longitude.StrToLatLongType("82:30E");
                tempSC.Zone.StrToLatLongType("82:30E");
                tempSC.City = "Ahmedabad"; tempSC.Country = "India";
                tempSC.TCor = 0;
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = tempSC;
                Astronomy.SetAstroData();
                DT.Day = DNew.Day;
                DT.Month = DNew.Month;
                DT.Year = DNew.Year;
                dtMonth = Panch.CallPanchSunRiseSunSet(DT, out hTable, out results);
                for (irows = 0; irows < dtMonth; irows++)
                {
                    MCdrow = TCity7.NewRow();
                    DTNew.StrToDtType(hTable[irows].ToString());
                    MCdrow["Date"] = DTNew.DateToStr();
                    if (DallaRa.GlobalFunction.OptCalculationMode == false)
                    { TextStr = TM.TimeStr(results[irows][0]); }
                    else
                    { TextStr = TM.TimeStrFull(results[irows][0]); }
                    MCdrow["SR"] = TextStr;
                    if (DallaRa.GlobalFunction.OptCalculationMode == false)
                    { TextStr = TM.TimeStr(results[irows][1]); }
                    else
                    { TextStr = TM.TimeStrFull(results[irows][1]); }
                    MCdrow["SS"] = TextStr;
                    TCity7.Rows.Add(MCdrow);
                }

                // The merge loop uses dtMonth and hTable from the 60:00N call just made, so every
                // latitude table needs a row for each date that call returned.
                for (int i = 0; i < dtMonth; i++)
                {
                    MCdrow = Tcity.NewRow();
                    // Select compares the raw hTable string with the stored Date text, so a match
                    // needs DateToStr to reproduce that string. When no row matches, foundRows[0]
                    // throws IndexOutOfRangeException. Because the TCity tables keep the first
                    // month's rows, the date filter also picks the right month on the second pass.
                    foundRows = TCity1.Select("Date='" + Convert.ToString(hTable[i]) + "'");
                    // Tcity keeps the raw hTable form of the date, which the rendering loop parses
                    // back with StrToDtType.
                    MCdrow["Date"] = Convert.ToString(hTable[i]);
                    MCdrow["Calcutta_SR"] = foundRows[0]["SR"];
                    MCdrow["Calcutta_SS"] = foundRows[0]["SS"];
                    foundRows = TCity2.Select("Date='" + Convert.ToString(hTable[i]) + "'");
                    MCdrow["Delhi_SR"] = foundRows[0]["SR"];
                    MCdrow["Delhi_SS"] = foundRows[0]["SS"];
                    foundRows = TCity3.Select("Date='" + Convert.ToString(hTable[i]) + "'");
                    MCdrow["Mumbai_SR"] = foundRows[0]["SR"];
                    MCdrow["Mumbai_SS"] = foundRows[0]["SS"];
                    foundRows = TCity4.Select("Date='" + Convert.ToString(hTable[i]) + "'");
                    MCdrow["Chennai_SR"] = foundRows[0]["SR"];
                    MCdrow["Chennai_SS"] = foundRows[0]["SS"];
                    foundRows = TCity5.Select("Date='" + Convert.ToString(hTable[i]) + "'");
                    MCdrow["Hyderabad_SR"] = foundRows[0]["SR"];
                    MCdrow["Hyderabad_SS"] = foundRows[0]["SS"];
                    foundRows = TCity6.Select("Date='" + Convert.ToString(hTable[i]) + "'");
                    MCdrow["Ujjain_SR"] = foundRows[0]["SR"];
                    MCdrow["Ujjain_SS"] = foundRows[0]["SS"];
                    foundRows = TCity7.Select("Date='" + Convert.ToString(hTable[i]) + "'");
                    MCdrow["Ahmedabad_SR"] = foundRows[0]["SR"];
                    MCdrow["Ahmedabad_SS"] = foundRows[0]["SS"];
                    // Rows are appended month by month, so Tcity follows the order in which the
                    // calls returned the days: first month, then second.
                    Tcity.Rows.Add(MCdrow);
                }
            }
            #endregion
            //GridLinesVisibility 
            int LastMonth = 0;
            // Baseline lists columns 0, 2, …, 12. A border on the right edge of each draws the
            // dividers after the day column and between latitude pairs. Column 14's right edge
            // gets no divider here.
            int[] Baseline;
            Baseline = new int[] { 0, 2, 4, 6, 8, 10, 12 };
            // LStart is the first row of the current block of vertical dividers. It begins at 2,
            // the latitude heading row, and later moves to the first day row of each month.
            int LStart = 2;//last data beginning 
            // LastMonth starts at 0, which no parsed month equals, so the first row always opens a
            // month section.
            for (int i = 0; i < Tcity.Rows.Count; i++)
            {
                DT.StrToDtType(Tcity.Rows[i]["Date"].ToString());
                // A change of month first closes the previous block: a bottom rule on the current
                // last row, then dividers from LStart through MCint. On the first pass MCint is 3
                // and LStart is 2, so the dividers span the two header rows (3 + 1 - 2 = 2).
                if (LastMonth != DT.Month)
                {
                    Border bdr = new Border();
                    bdr.BorderThickness = new Thickness(0, .5, 0, 0);
                    bdr.CornerRadius = new CornerRadius(BorderRadius);
                    bdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.BluePale);
                    bdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                    bdr.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(bdr, MCint); Grid.SetColumn(bdr, 0);
                    Grid.SetColumnSpan(bdr, 15);
                    MCGrd.Children.Add(bdr);
                    for (int jj = 0; jj < Baseline.Length; jj++)
                    {
                        bdr = new Border();
                        bdr.BorderThickness = new Thickness(0.5, 0, 0, 0);
                        bdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.BluePale);
                        bdr.HorizontalAlignment = HorizontalAlignment.Right;
                        bdr.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(bdr, LStart);
                        Grid.SetColumn(bdr, Baseline[jj]);
                        Grid.SetRowSpan(bdr, MCint + 1 - LStart);
                        MCGrd.Children.Add(bdr);
                    }
                    LastMonth = DT.Month;
                    // The month heading row gets a fixed 18 × RowScale height. Day rows and the
                    // two title rows keep WPF's default one-star height, so they share equally
                    // whatever height the fixed rows leave in the explicitly sized grid.
                    MCGrd.RowDefinitions.Add(new RowDefinition()); MCint = MCint + 1;
                    MCGrd.RowDefinitions[MCint].Height = new GridLength(18 * RowScale);
                    MCtx = new TextBlock();
                    MCtx.FontSize = TitleFontSize2;
                    MCtx.FontFamily = Fonts.MonthFamily;
                    MCtx.FontWeight = FontWeights.Bold;
                    MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, 0);
                    Grid.SetColumnSpan(MCtx, 15);
                    MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                    MCtx.VerticalAlignment = VerticalAlignment.Center;
                    // DT.Month runs from 1 to 12, so LastMonth - 1 indexes MonthNames from 0 to
                    // 11.
                    MCtx.Text = MonthNames[LastMonth - 1];
                    MCGrd.Children.Add(MCtx);
                    // LStart now points to the row after the month heading, which is added just
                    // below as the first day row, so the heading itself gets no vertical dividers.
                    // The next top rule sits on that day row's top edge.
                    LStart = MCint + 1;
                    bdr = new Border();
                    bdr.BorderThickness = new Thickness(0, 0.5, 0, 0);
                    bdr.CornerRadius = new CornerRadius(BorderRadius);
                    bdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.BluePale);
                    bdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                    bdr.VerticalAlignment = VerticalAlignment.Top;
                    Grid.SetRow(bdr, LStart);
                    Grid.SetColumn(bdr, 0);
                    Grid.SetColumnSpan(bdr, 15);
                    MCGrd.Children.Add(bdr);
                }
                // Each Tcity row becomes one grid row. dtMonth is reused here as the column
                // cursor: it is reset to 0 for the day number and incremented before each of the
                // 14 time cells.
                MCGrd.RowDefinitions.Add(new RowDefinition()); MCint = MCint + 1;
                dtMonth = 0;
                MCtx = new TextBlock();
                MCtx.FontSize = CellFontSize;
                MCtx.FontFamily = Fonts.ValueFamily;
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.BlueLightMirror3);
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtMonth);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                // The day number is zero-padded to two digits, so day 5 prints as 05.
                MCtx.Text = string.Format("{0:D2}", DT.Day);
                MCGrd.Children.Add(MCtx);

                dtMonth = dtMonth + 1;
                MCtx = new TextBlock();
                MCtx.FontSize = CellFontSize;
                MCtx.FontFamily = Fonts.ValueFamily;
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.BlueLightMirror3);
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtMonth);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                // Columns 1 and 2 take the 00:00N pair stored under Calcutta_. Each following pair
                // moves two columns right, in the same order as the latitude headings.
                MCtx.Text = Tcity.Rows[i]["Calcutta_SR"].ToString();
                MCGrd.Children.Add(MCtx);

                dtMonth = dtMonth + 1;
                MCtx = new TextBlock();
                MCtx.FontSize = CellFontSize;
                MCtx.FontFamily = Fonts.ValueFamily;
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.BlueLightMirror3);
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtMonth);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                MCtx.Text = Tcity.Rows[i]["Calcutta_SS"].ToString();
                MCGrd.Children.Add(MCtx);

                dtMonth = dtMonth + 1;
                MCtx = new TextBlock();
                MCtx.FontSize = CellFontSize;
                MCtx.FontFamily = Fonts.ValueFamily;
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.BlueLightMirror3);
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtMonth);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                // Columns 3 and 4 take the 10:00N pair stored under Delhi_.
                MCtx.Text = Tcity.Rows[i]["Delhi_SR"].ToString();
                MCGrd.Children.Add(MCtx);

                dtMonth = dtMonth + 1;
                MCtx = new TextBlock();
                MCtx.FontSize = CellFontSize;
                MCtx.FontFamily = Fonts.ValueFamily;
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.BlueLightMirror3);
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtMonth);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                MCtx.Text = Tcity.Rows[i]["Delhi_SS"].ToString();
                MCGrd.Children.Add(MCtx);

                dtMonth = dtMonth + 1;
                MCtx = new TextBlock();
                MCtx.FontSize = CellFontSize;
                MCtx.FontFamily = Fonts.ValueFamily;
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.BlueLightMirror3);
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtMonth);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                // Columns 5 and 6 take the 20:00N pair stored under Mumbai_.
                MCtx.Text = Tcity.Rows[i]["Mumbai_SR"].ToString();
                MCGrd.Children.Add(MCtx);

                dtMonth = dtMonth + 1;
                MCtx = new TextBlock();
                MCtx.FontSize = CellFontSize;
                MCtx.FontFamily = Fonts.ValueFamily;
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.BlueLightMirror3);
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtMonth);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                MCtx.Text = Tcity.Rows[i]["Mumbai_SS"].ToString();
                MCGrd.Children.Add(MCtx);

                dtMonth = dtMonth + 1;
                MCtx = new TextBlock();
                MCtx.FontSize = CellFontSize;
                MCtx.FontFamily = Fonts.ValueFamily;
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.BlueLightMirror3);
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtMonth);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                // Columns 7 and 8 take the 30:00N pair stored under Chennai_.
                MCtx.Text = Tcity.Rows[i]["Chennai_SR"].ToString();
                MCGrd.Children.Add(MCtx);

                dtMonth = dtMonth + 1;
                MCtx = new TextBlock();
                MCtx.FontSize = CellFontSize;
                MCtx.FontFamily = Fonts.ValueFamily;
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.BlueLightMirror3);
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtMonth);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                MCtx.Text = Tcity.Rows[i]["Chennai_SS"].ToString();
                MCGrd.Children.Add(MCtx);

                dtMonth = dtMonth + 1;
                MCtx = new TextBlock();
                MCtx.FontSize = CellFontSize;
                MCtx.FontFamily = Fonts.ValueFamily;
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.BlueLightMirror3);
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtMonth);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                // Columns 9 and 10 take the 40:00N pair stored under Hyderabad_.
                MCtx.Text = Tcity.Rows[i]["Hyderabad_SR"].ToString();
                MCGrd.Children.Add(MCtx);

                dtMonth = dtMonth + 1;
                MCtx = new TextBlock();
                MCtx.FontSize = CellFontSize;
                MCtx.FontFamily = Fonts.ValueFamily;
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.BlueLightMirror3);
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtMonth);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                MCtx.Text = Tcity.Rows[i]["Hyderabad_SS"].ToString();
                MCGrd.Children.Add(MCtx);

                dtMonth = dtMonth + 1;
                MCtx = new TextBlock();
                MCtx.FontSize = CellFontSize;
                MCtx.FontFamily = Fonts.ValueFamily;
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.BlueLightMirror3);
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtMonth);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                // Columns 11 and 12 take the 50:00N pair stored under Ujjain_.
                MCtx.Text = Tcity.Rows[i]["Ujjain_SR"].ToString();
                MCGrd.Children.Add(MCtx);

                dtMonth = dtMonth + 1;
                MCtx = new TextBlock();
                MCtx.FontSize = CellFontSize;
                MCtx.FontFamily = Fonts.ValueFamily;
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.BlueLightMirror3);
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtMonth);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                MCtx.Text = Tcity.Rows[i]["Ujjain_SS"].ToString();
                MCGrd.Children.Add(MCtx);

                dtMonth = dtMonth + 1;
                MCtx = new TextBlock();
                MCtx.FontSize = CellFontSize;
                MCtx.FontFamily = Fonts.ValueFamily;
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.BlueLightMirror3);
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtMonth);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                // Columns 13 and 14 take the 60:00N pair stored under Ahmedabad_, the last column
                // of the grid.
                MCtx.Text = Tcity.Rows[i]["Ahmedabad_SR"].ToString();
                MCGrd.Children.Add(MCtx);

                dtMonth = dtMonth + 1;
                MCtx = new TextBlock();
                MCtx.FontSize = CellFontSize;
                MCtx.FontFamily = Fonts.ValueFamily;
                MCtx.Foreground = new SolidColorBrush(GlobalState.Palette.BlueLightMirror3);
                Grid.SetRow(MCtx, MCint); Grid.SetColumn(MCtx, dtMonth);
                MCtx.HorizontalAlignment = HorizontalAlignment.Center;
                MCtx.VerticalAlignment = VerticalAlignment.Center;
                MCtx.Text = Tcity.Rows[i]["Ahmedabad_SS"].ToString();
                MCGrd.Children.Add(MCtx);
            }
            #region GridLinesVisibility
            // After the last day row, the dividers for the final month block run from LStart to
            // the last row, because no later month change draws them.
            for (int jj = 0; jj < Baseline.Length; jj++)
            {
                Border bdr = new Border();
                bdr.BorderThickness = new Thickness(0.5, 0, 0, 0);
                bdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.BluePale);
                bdr.HorizontalAlignment = HorizontalAlignment.Right;
                bdr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(bdr, LStart);
                Grid.SetColumn(bdr, Baseline[jj]);
                Grid.SetRowSpan(bdr, MCint + 1 - LStart);
                MCGrd.Children.Add(bdr);
            }
            // This border draws a rule along the top of row 2, above the latitude headings. The
            // next one draws a rule along the bottom of that row.
            Border MCbdr = new Border();
            MCbdr.BorderThickness = new Thickness(0, .5, 0, 0);
            MCbdr.CornerRadius = new CornerRadius(BorderRadius);
            MCbdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.BluePale);
            MCbdr.HorizontalAlignment = HorizontalAlignment.Stretch;
            MCbdr.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(MCbdr, 2); Grid.SetColumn(MCbdr, 0);
            Grid.SetColumnSpan(MCbdr, 15);
            MCGrd.Children.Add(MCbdr);
            MCbdr = new Border();
            MCbdr.BorderThickness = new Thickness(0, 0.5, 0, 0);
            MCbdr.CornerRadius = new CornerRadius(BorderRadius);
            MCbdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.BluePale);
            MCbdr.HorizontalAlignment = HorizontalAlignment.Stretch;
            MCbdr.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(MCbdr, 2); Grid.SetColumn(MCbdr, 0);
            Grid.SetColumnSpan(MCbdr, 15);
            MCGrd.Children.Add(MCbdr);
            // The closing rule sits on the last row, with thickness on both its top and bottom
            // edges.
            MCbdr = new Border();
            MCbdr.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            MCbdr.CornerRadius = new CornerRadius(BorderRadius);
            MCbdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.BluePale);
            MCbdr.HorizontalAlignment = HorizontalAlignment.Stretch;
            MCbdr.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(MCbdr, MCint); Grid.SetColumn(MCbdr, 0);
            Grid.SetColumnSpan(MCbdr, 15);
            MCGrd.Children.Add(MCbdr);
            // With BordersEnabled off, thin left and right edge lines stand in for the outer
            // frame. They start at row 2 and are given a span of MCint + 1 rows.
            if (!BordersEnabled)
            {
                MCbdr = new Border();
                MCbdr.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                MCbdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.BluePale);
                MCbdr.HorizontalAlignment = HorizontalAlignment.Left;
                MCbdr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(MCbdr, 2); Grid.SetColumn(MCbdr, 0);
                Grid.SetRowSpan(MCbdr, MCint + 1);
                MCGrd.Children.Add(MCbdr);
                MCbdr = new Border();
                MCbdr.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                MCbdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.BluePale);
                MCbdr.HorizontalAlignment = HorizontalAlignment.Right;
                MCbdr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(MCbdr, 2); Grid.SetColumn(MCbdr, 14);
                Grid.SetRowSpan(MCbdr, MCint + 1);
                MCGrd.Children.Add(MCbdr);
            }
            // MCbdrArray always wraps the table, but only when BordersEnabled is on does it get a
            // 1-unit rounded frame. Otherwise it draws nothing of its own.
            Border MCbdrArray = new Border();
            if (BordersEnabled)
            {
                MCbdrArray.BorderThickness = new Thickness(1, 1, 1, 1);
                MCbdrArray.BorderBrush = new SolidColorBrush(GlobalState.Palette.BluePale);
                MCbdrArray.CornerRadius = new CornerRadius(BorderRadius);
            }
            #endregion
            // The rule helpers run only after every row exists, since they receive MCGrd by ref
            // along with MCint + 1, the total row count.
            Cols = 9;
            AddVerticalRules(ref MCGrd, 4, MCint + 1, Cols);
            AddRowRules(ref MCGrd, new int[] { 1, 2, 3 }, Cols + 1, 3);
            AddRangeRowRules(ref MCGrd, 5, Cols + 1, MCint);
            AddVerticalRulesAt(ref MCGrd, 3, new int[] { 17, 20, 23 }, 1);
            // Nesting order is fixed: MCGrd goes inside the optional frame, the frame inside the
            // Viewbox, and the Viewbox into the master grid. A WPF element can have only one
            // parent, so each is attached exactly once.
            MCbdrArray.Child = MCGrd;
            MCvba.Child = MCbdrArray;
            grdMaster.Children.Add(MCvba);
            // Adding grdMaster to Page is the last step, so the page receives the finished table
            // as a single child.
            Page.Children.Add(grdMaster);
        }
    }
}
