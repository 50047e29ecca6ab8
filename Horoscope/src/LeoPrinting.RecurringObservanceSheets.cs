/*
 * Produces one printed page that lists recurring observances for the StartDate to EndDate range in
 * three side-by-side sheets. BuildFestivalGrid2 asks a Panchang instance for nine category keys in
 * turn. It copies each result into one DataTable whose rows carry a category number from 1 to 9, a
 * running serial, and a year header row whenever the year changes. It then sizes the three sheets
 * from that serial and draws categories 1-3, 4-6 and 7-9 as sub-grids under a title. The finished
 * grid is wrapped in a Border and a Viewbox and added to Page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Text;

using Horoscope;
using DallaRa;

namespace Horoscope
{
    public partial class LeoPrinting
    {


		#region "Panchang Yearly Festival Report FP"
		
        /// <summary>
        /// Takes the page margins and page size in unscaled units and returns nothing; its result
        /// is the element tree added to Page. All nine queries must finish before layout starts,
        /// because the row counts of the three sub-grids come from the serial counter as it stands
        /// after categories 3, 6 and 9. The font sizes, scales and colours used below are members
        /// shared with the rest of LeoPrinting, so they take whatever values the earlier calls here
        /// leave.
        /// </summary>
        private void BuildFestivalGrid2(double leftMargin, double rightMargin, double topMargin, double bottomMargin, double pageWidth, double pageHeight)
        {
			// Out tables filled by each PanchangYearlyFestivalReport_FP call and replaced by the
			// next one. Each is read by a result index from 0 up to the returned count minus one,
			// so the same index ties one result's date, weekday, text and name choice together.
			Hashtable values = null, dtmap = null, mns = null, festvals = null, secs = null;
			int i;
			DtType dt1 = new DtType(), dt2 = new DtType();
			
            // Runs before the DtType range is filled and before any Panchang query is made.
            LoadDtTypes();
			
			
			// Only day, month and year are copied, so any time of day in StartDate or EndDate
			// never reaches the query.
			dt1.Day = StartDate.Day;
            dt1.Month = StartDate.Month;
            dt1.Year = StartDate.Year;
            dt2.Day = EndDate.Day;
            dt2.Month = EndDate.Month;
            dt2.Year = EndDate.Year;
			
			
			
            string tempchk = "";

            Panchang p = new Panchang();
			
			DataTable Festive = new DataTable();
            DataColumnCollection columns = Festive.Columns;
            // Date, MonthNo and Vaar are 0 on year header rows, and the sheet loops test MonthNo 0
            // to tell a header from a data row. FestivalType is the category from 1 to 9 that
            // decides which sheet a row lands in and which heading it falls under.
            columns.AddRange(new DataColumn[] { new DataColumn("SNo", typeof(int)), new DataColumn("FestivalType", typeof(int)), new DataColumn("Date", typeof(int)), new DataColumn("MonthNo", typeof(int)), new DataColumn("Year", typeof(int)), new DataColumn("FestivalValue", typeof(string)), new DataColumn("Vaar", typeof(string)), });
			new DegreeFormatter();
			
			
			DataRow row;
            // sno runs across all nine categories and is never reset. Its value therefore orders
            // every row globally, and its value after categories 3, 6 and 9 gives the sheet sizes.
            int sno = 0;
			// Last year seen within the current category. It is reset to 0 before each query, so
			// the first result of every category opens with a year header.
			int yr = 0;
			// Grid row counts for the sub-grids G2, G3 and G4. Each one is that sheet's table rows
			// plus one heading row per category.
			int firstSheetRows = 0;
			
			int secondSheetRows = 0;
			int thirdSheetRows = 0;
			int extraRows = 0;
			int rws = 1;
			int festType = 0;
			
			// Reset to false before every query in this method.
			p.FillSubEventFlag=false;
			
			tempchk = "Jain-K8";
            // The category key goes in as tempchk. cnt is the number of results written to the out
            // tables, and each loop below reads indexes 0 to cnt - 1.
            int cnt = p.PanchangYearlyFestivalReport_FP(dt1, dt2, tempchk, out values, out dtmap, out mns, out festvals, out secs, ChartType);
			
			
			festType = 1;
			// Each dtmap entry is a day/month/year string split on '/': part 0 is the day, 1 the
			// month and 2 the year. For results dated 5/3/2024, 20/3/2024 and 2/1/2025, the loop
			// adds a 2024 header, two data rows, a 2025 header and one data row, raising sno by
			// five.
			for(i=0;i<cnt;i++){
			
				// A change of year adds a header row with zero date fields and empty text before
				// the result's own data row. The sheet loop later draws this header as a year
				// band.
				if (yr != Convert.ToInt32(dtmap[i].ToString().Split('/')[2])) {
					
					yr = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
					sno++;
					row = Festive.NewRow();
					row["SNo"] = sno;
					row["FestivalType"] = festType;
					row["Date"] = 0;
                    row["MonthNo"] = 0;
                    row["Year"] = yr;
                    row["Vaar"] = 0;
                    row["FestivalValue"] = "";
                    Festive.Rows.Add(row);
				}
				
                // Every result adds exactly one data row, and its serial comes after any year
                // header added just above.
                sno++;
                row = Festive.NewRow();
                row["SNo"] = sno;
                row["FestivalType"] = festType;
                row["Date"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[0]);
                row["MonthNo"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[1]);
                row["Year"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
                // secs supplies the weekday index stored in Vaar. WeekdayNames is indexed by it
                // when the row is drawn.
                row["Vaar"] = Convert.ToInt32(secs[i]);
                // When festvals holds 3, the text comes from FestivalNames indexed by mns. Any
                // other value takes the text straight from values.
                if(Convert.ToInt32(festvals[i])==3){
					row["FestivalValue"] = FestivalNames[Convert.ToInt32(mns[i])];
				}else{
					row["FestivalValue"]=values[i].ToString();
				}
                Festive.Rows.Add(row);
				
			}
			
			
			
			p.FillSubEventFlag=false;
			
			tempchk = "Jain-S8";
			yr = 0;
            // Category 2 uses the same loop body as category 1, with festType 2 and yr reset to 0.
            cnt = p.PanchangYearlyFestivalReport_FP(dt1, dt2, tempchk, out values, out dtmap, out mns, out festvals, out secs, ChartType);
			
			
			
			festType = 2;
			for(i=0;i<cnt;i++){
			
				if (yr != Convert.ToInt32(dtmap[i].ToString().Split('/')[2])) {
					
					yr = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
					sno++;
					row = Festive.NewRow();
					row["SNo"] = sno;
					row["FestivalType"] = festType;
					row["Date"] = 0;
                    row["MonthNo"] = 0;
                    row["Year"] = yr;
                    row["Vaar"] = 0;
                    row["FestivalValue"] = "";
                    Festive.Rows.Add(row);
				}
				
                sno++;
                row = Festive.NewRow();
                row["SNo"] = sno;
                row["FestivalType"] = festType;
                row["Date"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[0]);
                row["MonthNo"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[1]);
                row["Year"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
                row["Vaar"] = Convert.ToInt32(secs[i]);
                if(Convert.ToInt32(festvals[i])==3){
					row["FestivalValue"] = FestivalNames[Convert.ToInt32(mns[i])];
				}else{
					row["FestivalValue"]=values[i].ToString();
				}
                Festive.Rows.Add(row);
				
			}
			
			p.FillSubEventFlag=false;
			
			tempchk = "Rohini Vrat";
			yr = 0;
            // Category 3 is the last one counted into the first sheet.
            cnt = p.PanchangYearlyFestivalReport_FP(dt1, dt2, tempchk, out values, out dtmap, out mns, out festvals, out secs, ChartType);
			
			
			
			
			
			festType = 3;
			for(i=0;i<cnt;i++){
			
				if (yr != Convert.ToInt32(dtmap[i].ToString().Split('/')[2])) {
					
					yr = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
					sno++;
					row = Festive.NewRow();
					row["SNo"] = sno;
					row["FestivalType"] = festType;
					row["Date"] = 0;
                    row["MonthNo"] = 0;
                    row["Year"] = yr;
                    row["Vaar"] = 0;
                    row["FestivalValue"] = "";
                    Festive.Rows.Add(row);
				}
				
                sno++;
                row = Festive.NewRow();
                row["SNo"] = sno;
                row["FestivalType"] = festType;
                row["Date"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[0]);
                row["MonthNo"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[1]);
                row["Year"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
                row["Vaar"] = Convert.ToInt32(secs[i]);
                if(Convert.ToInt32(festvals[i])==3){
					
					row["FestivalValue"] = FestivalNames[Convert.ToInt32(mns[i])];
				}else{
					row["FestivalValue"]=values[i].ToString();
				}
                Festive.Rows.Add(row);
				
			}
			
			// Since sno began at 0, it equals the table rows of categories 1 to 3 at this point.
			// The added 3 reserves one heading row per category: 30 table rows give 33 grid rows.
			// A category with no results emits no heading, so its reserved row stays empty.
			firstSheetRows = sno + 3;
			
			
			p.FillSubEventFlag=false;
			
			tempchk = "Jain-K14";
			yr = 0;
            // Categories 4 to 6 fill the second sheet. Their serials continue from where the first
            // sheet stopped.
            cnt = p.PanchangYearlyFestivalReport_FP(dt1, dt2, tempchk, out values, out dtmap, out mns, out festvals, out secs, ChartType);
			
			
			
			festType = 4;
			for(i=0;i<cnt;i++){
			
				if (yr != Convert.ToInt32(dtmap[i].ToString().Split('/')[2])) {
					
					yr = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
					sno++;
					row = Festive.NewRow();
					row["SNo"] = sno;
					row["FestivalType"] = festType;
					row["Date"] = 0;
                    row["MonthNo"] = 0;
                    row["Year"] = yr;
                    row["Vaar"] = 0;
                    row["FestivalValue"] = "";
                    Festive.Rows.Add(row);
				}
				
                sno++;
                row = Festive.NewRow();
                row["SNo"] = sno;
                row["FestivalType"] = festType;
                row["Date"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[0]);
                row["MonthNo"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[1]);
                row["Year"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
                row["Vaar"] = Convert.ToInt32(secs[i]);
                if(Convert.ToInt32(festvals[i])==3){
					
					row["FestivalValue"] = FestivalNames[Convert.ToInt32(mns[i])];
				}else{
					row["FestivalValue"]=values[i].ToString();
				}
                Festive.Rows.Add(row);
				
			}
			
			p.FillSubEventFlag=false;
			
			tempchk = "Jain-S14";
			yr = 0;
            // Category 5 uses the same loop body with festType 5.
            cnt = p.PanchangYearlyFestivalReport_FP(dt1, dt2, tempchk, out values, out dtmap, out mns, out festvals, out secs, ChartType);
			
			
			
			festType = 5;
			for(i=0;i<cnt;i++){
			
				if (yr != Convert.ToInt32(dtmap[i].ToString().Split('/')[2])) {
					
					yr = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
					sno++;
					row = Festive.NewRow();
					row["SNo"] = sno;
					row["FestivalType"] = festType;
					row["Date"] = 0;
                    row["MonthNo"] = 0;
                    row["Year"] = yr;
                    row["Vaar"] = 0;
                    row["FestivalValue"] = "";
                    Festive.Rows.Add(row);
				}
				
                sno++;
                row = Festive.NewRow();
                row["SNo"] = sno;
                row["FestivalType"] = festType;
                row["Date"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[0]);
                row["MonthNo"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[1]);
                row["Year"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
                row["Vaar"] = Convert.ToInt32(secs[i]);
                if(Convert.ToInt32(festvals[i])==3){
					
					row["FestivalValue"] = FestivalNames[Convert.ToInt32(mns[i])];
				}else{
					row["FestivalValue"]=values[i].ToString();
				}
                Festive.Rows.Add(row);
				
			}
			

			p.FillSubEventFlag=false;
			
			tempchk = "Jain-DurationParv";
			yr = 0;
            // Category 6 closes the second sheet.
            cnt = p.PanchangYearlyFestivalReport_FP(dt1, dt2, tempchk, out values, out dtmap, out mns, out festvals, out secs, ChartType);
			
			
			
			festType = 6;
			for(i=0;i<cnt;i++){
			
				if (yr != Convert.ToInt32(dtmap[i].ToString().Split('/')[2])) {
					
					yr = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
					sno++;
					row = Festive.NewRow();
					row["SNo"] = sno;
					row["FestivalType"] = festType;
					row["Date"] = 0;
                    row["MonthNo"] = 0;
                    row["Year"] = yr;
                    row["Vaar"] = 0;
                    row["FestivalValue"] = "";
                    Festive.Rows.Add(row);
				}
				
                sno++;
                row = Festive.NewRow();
                row["SNo"] = sno;
                row["FestivalType"] = festType;
                row["Date"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[0]);
                row["MonthNo"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[1]);
                row["Year"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
                row["Vaar"] = Convert.ToInt32(secs[i]);
                if(Convert.ToInt32(festvals[i])==3){
					
					row["FestivalValue"] = FestivalNames[Convert.ToInt32(mns[i])];
				}else{
					row["FestivalValue"]=values[i].ToString();
				}
                Festive.Rows.Add(row);
				
			}
			
			
			p.FillSubEventFlag=false;
			
			// Subtracts the table rows already counted for sheet one to get the rows of categories
			// 4 to 6, then adds three headings. With sno at 30 after sheet one and 52 now, this
			// gives 52 - 30 + 3 = 25.
			secondSheetRows = sno - (firstSheetRows - 3) + 3;
			
			
			p.FillSubEventFlag=false;
			
			tempchk = "Amavasya";
			yr = 0;
            // Categories 7 to 9 fill the third sheet, again continuing the same serial.
            cnt = p.PanchangYearlyFestivalReport_FP(dt1, dt2, tempchk, out values, out dtmap, out mns, out festvals, out secs, ChartType);
			
			
			
			festType = 7;
			for(i=0;i<cnt;i++){
			
				if (yr != Convert.ToInt32(dtmap[i].ToString().Split('/')[2])) {
					
					yr = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
					sno++;
					row = Festive.NewRow();
					row["SNo"] = sno;
					row["FestivalType"] = festType;
					row["Date"] = 0;
                    row["MonthNo"] = 0;
                    row["Year"] = yr;
                    row["Vaar"] = 0;
                    row["FestivalValue"] = "";
                    Festive.Rows.Add(row);
				}
				
                sno++;
                row = Festive.NewRow();
                row["SNo"] = sno;
                row["FestivalType"] = festType;
                row["Date"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[0]);
                row["MonthNo"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[1]);
                row["Year"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
                row["Vaar"] = Convert.ToInt32(secs[i]);
                if(Convert.ToInt32(festvals[i])==3){
					
					row["FestivalValue"] = FestivalNames[Convert.ToInt32(mns[i])];
				}else{
					row["FestivalValue"]=values[i].ToString();
				}
                Festive.Rows.Add(row);
				
			}
			
			p.FillSubEventFlag=false;
			
			tempchk = "Purnima Vrat";
			yr = 0;
            // Category 8 uses the same loop body with festType 8.
            cnt = p.PanchangYearlyFestivalReport_FP(dt1, dt2, tempchk, out values, out dtmap, out mns, out festvals, out secs, ChartType);
			
			
			
			festType = 8;
			for(i=0;i<cnt;i++){
			
				if (yr != Convert.ToInt32(dtmap[i].ToString().Split('/')[2])) {
					
					yr = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
					sno++;
					row = Festive.NewRow();
					row["SNo"] = sno;
					row["FestivalType"] = festType;
					row["Date"] = 0;
                    row["MonthNo"] = 0;
                    row["Year"] = yr;
                    row["Vaar"] = 0;
                    row["FestivalValue"] = "";
                    Festive.Rows.Add(row);
				}
				
                sno++;
                row = Festive.NewRow();
                row["SNo"] = sno;
                row["FestivalType"] = festType;
                row["Date"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[0]);
                row["MonthNo"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[1]);
                row["Year"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
                row["Vaar"] = Convert.ToInt32(secs[i]);
                if(Convert.ToInt32(festvals[i])==3){
					
					row["FestivalValue"] = FestivalNames[Convert.ToInt32(mns[i])];
				}else{
					row["FestivalValue"]=values[i].ToString();
				}
                Festive.Rows.Add(row);
				
			}
			
			p.FillSubEventFlag=false;
			
			tempchk = "Rasi Sankranti";
			yr = 0;
            // Category 9 is the last query.
            cnt = p.PanchangYearlyFestivalReport_FP(dt1, dt2, tempchk, out values, out dtmap, out mns, out festvals, out secs, ChartType);
			
			
			
			festType = 9;
			for(i=0;i<cnt;i++){
			
				if (yr != Convert.ToInt32(dtmap[i].ToString().Split('/')[2])) {
					
					yr = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
					sno++;
					row = Festive.NewRow();
					row["SNo"] = sno;
					row["FestivalType"] = festType;
					row["Date"] = 0;
                    row["MonthNo"] = 0;
                    row["Year"] = yr;
                    row["Vaar"] = 0;
                    row["FestivalValue"] = "";
                    Festive.Rows.Add(row);
				}
				
                sno++;
                row = Festive.NewRow();
                row["SNo"] = sno;
                row["FestivalType"] = festType;
                row["Date"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[0]);
                row["MonthNo"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[1]);
                row["Year"] = Convert.ToInt32(dtmap[i].ToString().Split('/')[2]);
                row["Vaar"] = Convert.ToInt32(secs[i]);
                if(Convert.ToInt32(festvals[i])==3){
					
					row["FestivalValue"] = FestivalNames[Convert.ToInt32(mns[i])];
				}else{
					row["FestivalValue"]=values[i].ToString();
				}
                Festive.Rows.Add(row);
				
			}
	
			// Uses the same derivation as sheet two, taking away both earlier sheets' table rows.
			// Continuing the example, sno 80 gives 80 - 30 - 22 + 3 = 31.
			thirdSheetRows = sno - (firstSheetRows - 3) - (secondSheetRows - 3) + 3;
			
			
			extraRows = 9;
			rws = Festive.Rows.Count + extraRows;
			
			double before = leftMargin;
            double after = rightMargin;
            double extra_space = bottomMargin;
            double pgwp_a = pageWidth;
            double pghgt = pageHeight;
            // StartPage and ComputeScale must run before ScaleHorizontal, ScaleVertical, ScaleX
            // and ScaleY are read below.
            StartPage();
            BaseOffset = 0;
            int fw = 0;
            ComputeScale(pgwp_a, pghgt);
            double pl = ScaleHorizontal(before);
            // Only the left and top margins are passed through the scale helpers. The right and
            // bottom margins reach tGrid's margin as given.
            double pt = ScaleVertical(topMargin);

            // fk is the smaller of ScaleX and ScaleY, so fonts follow the tighter axis and text
            // keeps its proportions. For example, ScaleX 1.2 and ScaleY 0.9 give fk 0.9.
            double fk = ScaleX;
            if (ScaleX > ScaleY)
                fk = ScaleY;
            // ChartType 0 and 11 take the else branch with its own base offsets. Every other value
            // takes this branch, which also switches the title and category labels below to the
            // alternative strings drawn in Fonts.zch.
            if (ChartType != 0 && ChartType != 11)
            {
                // The int cast truncates: a base of 12 at fk 0.9 gives 10.8, stored as 10.
                SmallFontSize2 = (int)((BaseSize - 2 + Padding) * fk);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * fk);
                TitleFontSize2 = (int)((BaseSize + Padding) * fk);
                CellFontSize = (int)((BaseSize - 6 + Padding) * fk);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * fk);
                TitleFontSize = (int)((TitleFontBase - 1 + Padding) * fk);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * fk);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * fk);
            }

            // G1 is the outer grid of three columns, 213 + 213 + 214 = 640 units before scaling.
            // Each column hosts one sub-grid whose own columns add up to the same width.
            Grid G1 = new Grid();
            G1.Width = pageWidth * WidthScale;
            G1.Height = pageHeight * HeightScale;
            ColumnDefinition cDef1 = new ColumnDefinition();
            cDef1.Width = new GridLength(213 * ScaleX);
            G1.ColumnDefinitions.Add(cDef1);
            cDef1 = new ColumnDefinition();
            cDef1.Width = new GridLength(213 * ScaleX);
            G1.ColumnDefinitions.Add(cDef1);
            cDef1 = new ColumnDefinition();
            cDef1.Width = new GridLength(214 * ScaleX);
            G1.ColumnDefinitions.Add(cDef1);


            // rln is the index of the last row added to G1. It starts at -1 so the first Add makes
            // it 0.
            int rln = -1;

            // Rows 0 and 1 are 14 units each, and the title covers both of them together.
            G1.RowDefinitions.Add(new RowDefinition());
            rln++;
            G1.RowDefinitions[rln].Height = new GridLength(14 * ScaleY);

            StackPanel spngan = new StackPanel();
            spngan.Orientation = Orientation.Vertical;
            spngan.HorizontalAlignment = HorizontalAlignment.Center;

            Grid tGrid = new Grid();
            tGrid.RowDefinitions.Add(new RowDefinition());
            tGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // vb2 with Uniform stretch scales the whole bordered table to fit tGrid without
            // distorting it, whatever height the row counts produce.
            Viewbox vb2 = new Viewbox();

            // tGrid holds the Viewbox at page size and carries the page margins.
            tGrid.Margin = new Thickness(pl, pt, after, extra_space);
            tGrid.Width = pageWidth * WidthScale;
            tGrid.Height = pageHeight * HeightScale;
            tGrid.HorizontalAlignment = HorizontalAlignment.Stretch;



            Grid.SetRow(vb2, 0);
            Grid.SetColumn(vb2, 0);
            vb2.HorizontalAlignment = HorizontalAlignment.Left;
            vb2.Stretch = Stretch.Uniform;

            G1.RowDefinitions.Add(new RowDefinition());
            rln++;
            G1.RowDefinitions[rln].Height = new GridLength(14 * ScaleY);


            // The title text is chosen before the drawing branch. ChartType 0 and 11 get the
            // English text, and any other type gets the alternative string.
            tempchk = "Masik Vrat";
            if (ChartType != 0 && ChartType != 11)
                tempchk = "ekfld ozr";


            // Both branches place the title at row rln - 1 = 0, spanning two rows and all three
            // columns. This branch sets the font on a Run, while the other sets it on the
            // TextBlock itself.
            if (ChartType != 0 && ChartType != 11)
            {
                TextBlock tb2 = new TextBlock();
                tb2.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);

                Grid.SetRow(tb2, rln - 1);
                Grid.SetRowSpan(tb2, 2);
                Grid.SetColumn(tb2, 0);
                Grid.SetColumnSpan(tb2, 3);

                tb2.HorizontalAlignment = HorizontalAlignment.Center;
                tb2.VerticalAlignment = VerticalAlignment.Center;

                Run r3 = new Run();
                r3.FontSize = TitleFontSize;
                r3.FontFamily = Fonts.zch;
                r3.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r3.FontWeight = FontWeights.Bold;
                r3.Text = tempchk;
                tb2.Inlines.Add(r3);
                G1.Children.Add(tb2);

            }
            else
            {
                TextBlock tb2 = new TextBlock();
                tb2.FontSize = TitleFontSize;
                tb2.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                tb2.FontFamily = Fonts.zdx;
                tb2.FontWeight = FontWeights.Bold;
                Grid.SetRow(tb2, rln - 1);
                Grid.SetRowSpan(tb2, 2);
                Grid.SetColumn(tb2, 0);
                Grid.SetColumnSpan(tb2, 3);

                tb2.HorizontalAlignment = HorizontalAlignment.Center;
                tb2.VerticalAlignment = VerticalAlignment.Center;
                tb2.Text = tempchk;
                G1.Children.Add(tb2);
            }


            // Row 2 keeps the default star height, so it fills whatever height the two 14-unit
            // title rows leave. It holds all three sheets.
            G1.RowDefinitions.Add(new RowDefinition());
            rln++;

            // strt_cnt records the body row index, 2, for the rule lines and helper calls at the
            // end.
            Int32 strt_cnt = rln;

            // G2 holds categories 1 to 3 in name, weekday and date columns of 100, 35 and 78
            // units, matching G1's 213-unit first column.
            Grid G2 = new Grid();
            cDef1 = new ColumnDefinition();
            cDef1.Width = new GridLength(100 * ScaleX);
            G2.ColumnDefinitions.Add(cDef1);
            cDef1 = new ColumnDefinition();
            cDef1.Width = new GridLength(35 * ScaleX);
            G2.ColumnDefinitions.Add(cDef1);
            cDef1 = new ColumnDefinition();
            cDef1.Width = new GridLength(78 * ScaleX);
            G2.ColumnDefinitions.Add(cDef1);
            // One row definition per counted row. The fill loop sets heading heights through
            // RowDefinitions[indx], so this count has to cover every row the loop emits.
            for (int gi = 0; gi < firstSheetRows; gi++)
                G2.RowDefinitions.Add(new RowDefinition());

            // G3 holds categories 4 to 6 with columns of 110, 35 and 68 units, also summing to
            // 213.
            Grid G3 = new Grid();
            cDef1 = new ColumnDefinition();
            cDef1.Width = new GridLength(110 * ScaleX);
            G3.ColumnDefinitions.Add(cDef1);
            cDef1 = new ColumnDefinition();
            cDef1.Width = new GridLength(35 * ScaleX);
            G3.ColumnDefinitions.Add(cDef1);
            cDef1 = new ColumnDefinition();
            cDef1.Width = new GridLength(68 * ScaleX);
            G3.ColumnDefinitions.Add(cDef1);
            for (int gi = 0; gi < secondSheetRows; gi++)
                G3.RowDefinitions.Add(new RowDefinition());

            // G4 holds categories 7 to 9 with columns of 100, 35 and 79 units, summing to the 214
            // of G1's last column.
            Grid G4 = new Grid();
            cDef1 = new ColumnDefinition();
            cDef1.Width = new GridLength(100 * ScaleX);
            G4.ColumnDefinitions.Add(cDef1);
            cDef1 = new ColumnDefinition();
            cDef1.Width = new GridLength(35 * ScaleX);
            G4.ColumnDefinitions.Add(cDef1);
            cDef1 = new ColumnDefinition();
            cDef1.Width = new GridLength(79 * ScaleX);
            G4.ColumnDefinitions.Add(cDef1);
            for (int gi = 0; gi < thirdSheetRows; gi++)
                G4.RowDefinitions.Add(new RowDefinition());


            // All three sheets share body row rln and take columns 0, 1 and 2 of G1.
            Grid.SetRow(G2, rln);
            Grid.SetColumn(G2, 0);

            Grid.SetRow(G3, rln);
            Grid.SetColumn(G3, 1);

            Grid.SetRow(G4, rln);
            Grid.SetColumn(G4, 2);

            // c1 holds the category of the previous row across all three sheets and is never
            // reset. Because categories rise from 1 to 9, each category's heading appears once, at
            // its first row.
            int c1 = 0;
            int c2 = 0;

            // tyr is indexed by category minus 1, so category 3 shows tyr[2]. Its order must match
            // the festType numbers given in the query blocks above.
            string[] tyr = {"Ashtami (Krishna Paksh)", "Ashtami (Shukla Paksh)", "Rohini Vrat", "Chodas (Krishna Paksh)", "Chodas (Shukla Paksh)", "Special Festivals", "Amavasya", "Purnima","Sankranti"};

            // Chart types other than 0 and 11 replace the labels with alternative strings in the
            // same order.
            if (ChartType != 0 && ChartType != 11)
            {
                tyr = new string[]{"v\"Veh ¼Ñ\".k i{k½", "v\"Veh ¼'kqDy i{k½", "j¨fg.kh ozr", "p©nl ¼Ñ\".k i{k½", "p©nl ¼'kqDy i{k½", "vU; ioZ", "vekoL;k", "iwf.kZek", "laØkfUr"};
            }

            #region "Row Identification"
            // indx is the next free row of the current sub-grid. It advances by one for each
            // heading, year band or data row and returns to 0 before the next sheet.
            int indx = 0;
            for (int j = 1; j <= 3; j++)
            {

                // DataTable.Select filters to one category and sorts by SNo. This restores
                // insertion order, so each year header comes before its entries.
                DataRow[] rws01 = Festive.Select("FestivalType=" + j, "SNo ASC");
                for (i = 0; i < rws01.Length; i++)
                {


                    // The first row of a new category inserts a shaded heading band spanning all
                    // three columns before the row itself.
                    if (c1 != Convert.ToInt32(rws01[i]["FestivalType"]))
                    {

                        c1 = Convert.ToInt32(rws01[i]["FestivalType"]);
                        Border bd1 = new Border();
                        bd1.BorderThickness = new Thickness(0.25, 0.25, 0.25, 0.25);
                        bd1.Background = new SolidColorBrush(ChartData.ChartColors.zaa);
                        bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        bd1.HorizontalAlignment = HorizontalAlignment.Stretch;

                        TextBlock tb = new TextBlock();
                        tb.FontSize = SmallFontSize2;
                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.FontFamily = Fonts.zch;
                        tb.FontWeight = FontWeights.Bold;
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        tb.Text = tyr[c1 - 1];
                        bd1.Child = tb;

                        Grid.SetColumn(bd1, 0);
                        Grid.SetRow(bd1, indx);
                        Grid.SetColumnSpan(bd1, 3);
                        // Heading rows get a fixed 16-unit height. Rows left at the default star
                        // height share the rest of the sheet's height equally.
                        G2.RowDefinitions[indx].Height = new GridLength(16 * ScaleY);
                        G2.Children.Add(bd1);
                        indx++;
                    }

                    // MonthNo 0 marks the year header rows added during the queries. Data rows
                    // always have a month from 1 to 12.
                    if (Convert.ToInt32(rws01[i]["MonthNo"]) == 0)
                    {
                        Border bd1 = new Border();
                        bd1.BorderThickness = new Thickness(0, 0.25, 0, 0.25);
                        bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        bd1.HorizontalAlignment = HorizontalAlignment.Stretch;

                        // The band text is segment 3 of the expanded PrnPanchEkadashiRpt resource,
                        // a space and the year, for example that segment followed by " 2024".
                        string _etval_ = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + Convert.ToInt32(rws01[i]["Year"]);


                        TextBlock tb = new TextBlock();
                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        tb.FontWeight = FontWeights.Bold;
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        // The parentheses are separate Runs in Fonts.zdx at CellFontSize, while
                        // the label between them uses Fonts.zch at SmallFontSize2.
                        Run r8 = new Run();
                        r8.Text = "(";
                        r8.FontFamily = Fonts.zdx;
                        r8.FontSize = CellFontSize;
                        tb.Inlines.Add(r8);
                        r8 = new Run();
                        r8.Text = _etval_;
                        r8.FontFamily = Fonts.zch;
                        r8.FontSize = SmallFontSize2;
                        tb.Inlines.Add(r8);
                        r8 = new Run();
                        r8.Text = ")";
                        r8.FontFamily = Fonts.zdx;
                        r8.FontSize = CellFontSize;
                        tb.Inlines.Add(r8);



                        bd1.Child = tb;

                        Grid.SetColumn(bd1, 0);
                        Grid.SetRow(bd1, indx);
                        Grid.SetColumnSpan(bd1, 3);
                        // Year bands take the same fixed 16-unit height as category headings.
                        G2.RowDefinitions[indx].Height = new GridLength(16 * ScaleY);
                        G2.Children.Add(bd1);
                        indx++;
                    }
                    else
                    {
                        // A data row fills three cells in one grid row: the name in column 0, the
                        // weekday in column 1 and the date in column 2. Its height is left to the
                        // star sizing.
                        Border bd1 = new Border();
                        bd1.HorizontalAlignment = HorizontalAlignment.Stretch;

                        TextBlock tb = new TextBlock();
                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.Margin = new Thickness(5, 0, 0, 0);
                        tb.HorizontalAlignment = HorizontalAlignment.Left;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        Run r3 = new Run();
                        // The stored FestivalValue is the text picked during the query loop, from
                        // either FestivalNames or values.
                        r3.Text = rws01[i]["FestivalValue"].ToString();
                        r3.FontFamily = Fonts.zch;
                        r3.FontSize = SmallFontSize2;
                        tb.Inlines.Add(r3);

                        bd1.Child = tb;

                        Grid.SetColumn(bd1, 0);
                        Grid.SetRow(bd1, indx);
                        G2.Children.Add(bd1);


                        bd1 = new Border();
                        bd1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        tb = new TextBlock();
                        tb.FontSize = SmallFontSize2;
                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.FontFamily = Fonts.zch;
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        // Vaar indexes WeekdayNames directly. MonthNo - 1 indexes msStateForFast, so months
                        // are stored 1 to 12.
                        tb.Text = WeekdayNames[Convert.ToInt32(rws01[i]["Vaar"])];
                        bd1.Child = tb;

                        Grid.SetColumn(bd1, 1);
                        Grid.SetRow(bd1, indx);
                        G2.Children.Add(bd1);

                        bd1 = new Border();
                        bd1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        tb = new TextBlock();
                        tb.FontSize = SmallFontSize2;
                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.FontFamily = Fonts.zch;
                        tb.Margin = new Thickness(5, 0, 0, 0);
                        tb.HorizontalAlignment = HorizontalAlignment.Left;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        // {0:D2} pads the day to two digits. Day 5 of month 3 shows as 05, a space
                        // and msStateForFast[2].
                        tb.Text = string.Format("{0:D2}", Convert.ToInt32(rws01[i]["Date"])) + " " + msStateForFast[Convert.ToInt32(rws01[i]["MonthNo"]) - 1];
                        bd1.Child = tb;

                        Grid.SetColumn(bd1, 2);
                        Grid.SetRow(bd1, indx);
                        G2.Children.Add(bd1);


                        // Advances once per data row, after all three cells have been placed in
                        // the same row.
                        indx++;
                    }

                }
            }
            // Resets the row cursor before G3 is filled.
            indx = 0;
            c2++;

            // G2 is attached to G1 only after it has been filled.
            G1.Children.Add(G2);
            #endregion


            #region "Second Sheet"
            // The second sheet repeats the same logic for categories 4 to 6 into G3. c1 still
            // holds the last category of sheet one, so category 4 gets its heading.
            for (int j = 4; j <= 6; j++)
            {

                DataRow[] rws01 = Festive.Select("FestivalType=" + j, "SNo ASC");
                for (i = 0; i < rws01.Length; i++)
                {

                    if (c1 != Convert.ToInt32(rws01[i]["FestivalType"]))
                    {

                        c1 = Convert.ToInt32(rws01[i]["FestivalType"]);

                        Border bd1 = new Border();
                        bd1.BorderThickness = new Thickness(0.25, 0.25, 0.25, 0.25);
                        bd1.Background = new SolidColorBrush(ChartData.ChartColors.zaa);
                        bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        bd1.HorizontalAlignment = HorizontalAlignment.Stretch;

                        TextBlock tb = new TextBlock();
                        tb.FontSize = SmallFontSize2;
                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.FontFamily = Fonts.zch;
                        tb.FontWeight = FontWeights.Bold;
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        tb.Text = tyr[c1 - 1];
                        bd1.Child = tb;

                        Grid.SetColumn(bd1, 0);
                        Grid.SetRow(bd1, indx);
                        Grid.SetColumnSpan(bd1, 3);
                        G3.RowDefinitions[indx].Height = new GridLength(16 * ScaleY);
                        G3.Children.Add(bd1);
                        indx++;
                    }

                    if (Convert.ToInt32(rws01[i]["MonthNo"]) == 0)
                    {
                        Border bd1 = new Border();
                        bd1.BorderThickness = new Thickness(0, 0.25, 0, 0.25);
                        bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        bd1.HorizontalAlignment = HorizontalAlignment.Stretch;

                        // Uses the same year band label as in the first sheet.
                        string _etval_ = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + Convert.ToInt32(rws01[i]["Year"]);


                        TextBlock tb = new TextBlock();
                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        tb.FontWeight = FontWeights.Bold;
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        Run r8 = new Run();
                        r8.Text = "(";
                        r8.FontFamily = Fonts.zdx;
                        r8.FontSize = CellFontSize;
                        tb.Inlines.Add(r8);
                        r8 = new Run();
                        r8.Text = _etval_;
                        r8.FontFamily = Fonts.zch;
                        r8.FontSize = SmallFontSize2;
                        tb.Inlines.Add(r8);
                        r8 = new Run();
                        r8.Text = ")";
                        r8.FontFamily = Fonts.zdx;
                        r8.FontSize = CellFontSize;
                        tb.Inlines.Add(r8);

                        bd1.Child = tb;

                        Grid.SetColumn(bd1, 0);
                        Grid.SetRow(bd1, indx);
                        Grid.SetColumnSpan(bd1, 3);
                        G3.RowDefinitions[indx].Height = new GridLength(16 * ScaleY);
                        G3.Children.Add(bd1);
                        indx++;
                    }
                    else
                    {
                        Border bd1 = new Border();
                        bd1.HorizontalAlignment = HorizontalAlignment.Stretch;

                        TextBlock tb = new TextBlock();
                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        // The left margins here are 3 units for the name and 2 for the date,
                        // instead of 5, to fit G3's narrower 68-unit date column.
                        tb.Margin = new Thickness(3, 0, 0, 0);
                        tb.HorizontalAlignment = HorizontalAlignment.Left;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        Run r3 = new Run();
                        r3.Text = rws01[i]["FestivalValue"].ToString();
                        r3.FontFamily = Fonts.zch;
                        r3.FontSize = SmallFontSize2;
                        tb.Inlines.Add(r3);

                        bd1.Child = tb;

                        Grid.SetColumn(bd1, 0);
                        Grid.SetRow(bd1, indx);
                        G3.Children.Add(bd1);


                        bd1 = new Border();
                        bd1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        tb = new TextBlock();
                        tb.FontSize = SmallFontSize2;
                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.FontFamily = Fonts.zch;
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        tb.Text = WeekdayNames[Convert.ToInt32(rws01[i]["Vaar"])];
                        bd1.Child = tb;

                        Grid.SetColumn(bd1, 1);
                        Grid.SetRow(bd1, indx);
                        G3.Children.Add(bd1);

                        bd1 = new Border();
                        bd1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        tb = new TextBlock();
                        tb.FontSize = SmallFontSize2;
                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.FontFamily = Fonts.zch;
                        tb.Margin = new Thickness(2, 0, 0, 0);
                        tb.HorizontalAlignment = HorizontalAlignment.Left;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        tb.Text = string.Format("{0:D2}", Convert.ToInt32(rws01[i]["Date"])) + " " + msStateForFast[Convert.ToInt32(rws01[i]["MonthNo"]) - 1];
                        bd1.Child = tb;

                        Grid.SetColumn(bd1, 2);
                        Grid.SetRow(bd1, indx);
                        G3.Children.Add(bd1);


                        indx++;
                    }

                }
            }

            // Resets the row cursor before G4 is filled.
            indx = 0;
            c2++;
            G1.Children.Add(G3);
            #endregion


            #region "Third Sheet"
            // The third sheet repeats the logic for categories 7 to 9 into G4, with the 5-unit
            // margins of the first sheet.
            for (int j = 7; j <= 9; j++)
            {

                DataRow[] rws01 = Festive.Select("FestivalType=" + j, "SNo ASC");
                for (i = 0; i < rws01.Length; i++)
                {

                    if (c1 != Convert.ToInt32(rws01[i]["FestivalType"]))
                    {

                        c1 = Convert.ToInt32(rws01[i]["FestivalType"]);

                        Border bd1 = new Border();
                        bd1.BorderThickness = new Thickness(0.25, 0.25, 0.25, 0.25);
                        bd1.Background = new SolidColorBrush(ChartData.ChartColors.zaa);
                        bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        bd1.HorizontalAlignment = HorizontalAlignment.Stretch;

                        TextBlock tb = new TextBlock();
                        tb.FontSize = SmallFontSize2;
                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.FontFamily = Fonts.zch;
                        tb.FontWeight = FontWeights.Bold;
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        tb.Text = tyr[c1 - 1];
                        bd1.Child = tb;

                        Grid.SetColumn(bd1, 0);
                        Grid.SetRow(bd1, indx);
                        Grid.SetColumnSpan(bd1, 3);
                        G4.RowDefinitions[indx].Height = new GridLength(16 * ScaleY);
                        G4.Children.Add(bd1);
                        indx++;
                    }

                    if (Convert.ToInt32(rws01[i]["MonthNo"]) == 0)
                    {
                        Border bd1 = new Border();
                        bd1.BorderThickness = new Thickness(0, 0.25, 0, 0.25);
                        bd1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        bd1.HorizontalAlignment = HorizontalAlignment.Stretch;

                        // Uses the same year band label as the other sheets.
                        string _etval_ = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + Convert.ToInt32(rws01[i]["Year"]);


                        TextBlock tb = new TextBlock();
                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        tb.FontWeight = FontWeights.Bold;
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        Run r8 = new Run();
                        r8.Text = "(";
                        r8.FontFamily = Fonts.zdx;
                        r8.FontSize = CellFontSize;
                        tb.Inlines.Add(r8);
                        r8 = new Run();
                        r8.Text = _etval_;
                        r8.FontFamily = Fonts.zch;
                        r8.FontSize = SmallFontSize2;
                        tb.Inlines.Add(r8);
                        r8 = new Run();
                        r8.Text = ")";
                        r8.FontFamily = Fonts.zdx;
                        r8.FontSize = CellFontSize;
                        tb.Inlines.Add(r8);

                        bd1.Child = tb;

                        Grid.SetColumn(bd1, 0);
                        Grid.SetRow(bd1, indx);
                        Grid.SetColumnSpan(bd1, 3);
                        G4.RowDefinitions[indx].Height = new GridLength(16 * ScaleY);
                        G4.Children.Add(bd1);
                        indx++;
                    }
                    else
                    {
                        Border bd1 = new Border();
                        bd1.HorizontalAlignment = HorizontalAlignment.Stretch;

                        TextBlock tb = new TextBlock();
                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.Margin = new Thickness(5, 0, 0, 0);
                        tb.HorizontalAlignment = HorizontalAlignment.Left;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        Run r3 = new Run();
                        r3.Text = rws01[i]["FestivalValue"].ToString();
                        r3.FontFamily = Fonts.zch;
                        r3.FontSize = SmallFontSize2;
                        tb.Inlines.Add(r3);

                        bd1.Child = tb;

                        Grid.SetColumn(bd1, 0);
                        Grid.SetRow(bd1, indx);
                        G4.Children.Add(bd1);


                        bd1 = new Border();
                        bd1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        tb = new TextBlock();
                        tb.FontSize = SmallFontSize2;
                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.FontFamily = Fonts.zch;
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        tb.Text = WeekdayNames[Convert.ToInt32(rws01[i]["Vaar"])];
                        bd1.Child = tb;

                        Grid.SetColumn(bd1, 1);
                        Grid.SetRow(bd1, indx);
                        G4.Children.Add(bd1);

                        bd1 = new Border();
                        bd1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        tb = new TextBlock();
                        tb.FontSize = SmallFontSize2;
                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.FontFamily = Fonts.zch;
                        tb.Margin = new Thickness(5, 0, 0, 0);
                        tb.HorizontalAlignment = HorizontalAlignment.Left;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        tb.Text = string.Format("{0:D2}", Convert.ToInt32(rws01[i]["Date"])) + " " + msStateForFast[Convert.ToInt32(rws01[i]["MonthNo"]) - 1];
                        bd1.Child = tb;

                        Grid.SetColumn(bd1, 2);
                        Grid.SetRow(bd1, indx);
                        G4.Children.Add(bd1);


                        indx++;
                    }

                }
            }
            indx = 0;
            c2++;
            // G4 is the last sheet added to G1.
            G1.Children.Add(G4);
            #endregion


            Border ss = new Border();

            // An empty Border with only a 1-unit bottom edge, aligned to the top of row 2, draws a
            // rule along the top of the body.
            Border ss2 = new Border();
            ss2.BorderThickness = new Thickness(0, 0, 0, 1);

            ss2.CornerRadius = new CornerRadius(BorderRadius);

            ss2.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            ss2.HorizontalAlignment = HorizontalAlignment.Stretch;
            ss2.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(ss2, 2);
            Grid.SetColumn(ss2, 0);
            Grid.SetColumnSpan(ss2, 3);
            G1.Children.Add(ss2);

            // The same shape aligned to the bottom draws the rule under the body.
            ss2 = new Border();

            ss2.BorderThickness = new Thickness(0, 0, 0, 1);

            ss2.CornerRadius = new CornerRadius(BorderRadius);

            ss2.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            ss2.HorizontalAlignment = HorizontalAlignment.Stretch;
            ss2.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(ss2, 2);
            Grid.SetColumn(ss2, 0);
            Grid.SetColumnSpan(ss2, 3);
            G1.Children.Add(ss2);

            // This third rule sits at the bottom of row strt_cnt - 1 = 1, just under the title.
            ss2 = new Border();
            ss2.BorderThickness = new Thickness(0, 0, 0, 1);
            ss2.CornerRadius = new CornerRadius(BorderRadius);
            ss2.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            ss2.HorizontalAlignment = HorizontalAlignment.Stretch;
            ss2.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(ss2, strt_cnt - 1);
            Grid.SetColumn(ss2, 0);
            Grid.SetColumnSpan(ss2, 3);
            G1.Children.Add(ss2);

            int[] cols9 = { 0, 1, 2, 3 };
            // Right-aligned 1-unit left edges in the body row draw the vertical rules between
            // sheets. Each one spans strt_cnt - 1 = 1 row.
            for (int k = 0; k < cols9.Length; k++)
            {
                ss2 = new Border();
                ss2.BorderThickness = new Thickness(1, 0, 0, 0);
                ss2.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                ss2.HorizontalAlignment = HorizontalAlignment.Right;
                ss2.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(ss2, 2);
                Grid.SetColumn(ss2, cols9[k]);
                Grid.SetRowSpan(ss2, strt_cnt - 1);
                G1.Children.Add(ss2);
            }


            // With the outer frame off, separate Borders draw the left, right and bottom edges
            // instead of b3.
            if (BordersEnabled == false)
            {
                ss2 = new Border();

                ss2.BorderThickness = new Thickness(1, 0, 0, 0);

                ss2.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                ss2.HorizontalAlignment = HorizontalAlignment.Right;
                ss2.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(ss2, 2);
                Grid.SetColumn(ss2, 5);
                Grid.SetRowSpan(ss2, strt_cnt + 1);
                G1.Children.Add(ss2);

                ss2 = new Border();

                ss2.BorderThickness = new Thickness(1, 0, 0, 0);

                ss2.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                ss2.HorizontalAlignment = HorizontalAlignment.Left;
                ss2.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(ss2, 2);
                Grid.SetColumn(ss2, 0);
                Grid.SetRowSpan(ss2, strt_cnt + 1);
                G1.Children.Add(ss2);

                ss2 = new Border();

                ss2.BorderThickness = new Thickness(0, 0, 0, 1);

                ss2.CornerRadius = new CornerRadius(BorderRadius);

                ss2.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                ss2.HorizontalAlignment = HorizontalAlignment.Stretch;
                ss2.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(ss2, strt_cnt);
                Grid.SetColumn(ss2, 0);
                Grid.SetColumnSpan(ss2, 3);
                G1.Children.Add(ss2);

            }

            Border b3 = new Border();


            // With borders on, b3 draws a full 1-unit frame with rounded corners around G1.
            if (BordersEnabled)
            {
                b3.BorderThickness = new Thickness(1, 1, 1, 1);
                b3.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                b3.CornerRadius = new CornerRadius(BorderRadius);
            }

            // fw is 1, so AddRangeRowRules gets 2 as its third argument. Both helper calls receive
            // strt_cnt, the body row index.
            fw = 1;
            AddRangeRowRules(ref G1, 2, 1 + fw, strt_cnt);
            int[] spn = { 0, 2, 4 };
            AddVerticalRulesAt(ref G1, 1, spn, strt_cnt);

            // The nesting runs G1 inside b3 inside the Viewbox inside tGrid, so the frame is
            // scaled together with the table.
            b3.Child = G1;
            vb2.Child = b3;
            tGrid.Children.Add(vb2);
            Page.Children.Add(tGrid);
            // The page background is set after the content tree has been attached.
            Page.Background = new SolidColorBrush(ChartData.ChartColors.ScreenBackground);
            // ActiveSet is cleared once the page is built.
            GlobalFunction.ActiveSet = null;
		}
		#endregion
		
	}
}
