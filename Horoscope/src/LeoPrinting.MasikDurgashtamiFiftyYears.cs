/*
 * Builds one printed page with a 50-year table of dates for the "Masik Durgashtami" name, and adds
 * it to Page. Each year from StartYear onward is passed to Panchang.PanchangMonthWise, and the
 * date strings it returns are placed in thirteen month columns of a WPF Grid. Each cell shows the
 * day number followed by a month name from AlternateMonthNames. Panchang.GetMah flags on each date
 * decide whether the first column is skipped and whether two consecutive dates share one cell.
 * Font sizes come from the scale set by ComputeScale. The finished grid is wrapped in a Border,
 * then a stretching Viewbox, then a margin grid.
 */
using System;

using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

	namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{

		/// <summary>
		/// The four margins and the page size are in unscaled units. Only the left and top margins
		/// are converted with ScaleHorizontal and ScaleVertical further down; the right and bottom
		/// margins go into the outer Thickness as given.
		/// </summary>
		private void BuildCalendarPage2(double marginLeft, double marginRight, double marginTop, double marginBottom, double pW, double pH)
		{
            double pxAddLeft = marginLeft, pxAddRight = marginRight,
                   pxAddTop = marginTop, pxAddBottom = marginBottom,
                   pageW = pW, pageH = pH;

            // StartPage runs before anything else, and the finished grid is added to Page.Children
            // only at the very end of this method.
            StartPage();

			#region Init
			// totalRows is the index of the last grid row used so far. Starting at -1 means the
			// first increment places the title in row 0.
			int totalRows = -1;
			BaseOffset = 0;
			// ComputeScale must run before ScaleX and ScaleY are read, because every font size and
			// column width below is derived from them.
			ComputeScale(pageW, pageH);
			double adjustedzLeft = ScaleHorizontal(pxAddLeft);
			double adjustedzTop = ScaleVertical(pxAddTop);
			// The smaller of the two axis scales drives all font sizes, so text never grows faster
			// than the tighter page dimension. For example, ScaleX 1.2 and ScaleY 0.9 give
			// minConst 0.9.
			double minConst = ScaleX;
			if (ScaleX > ScaleY)
				minConst = ScaleY;
			// Each size is (base + Padding) * minConst, truncated to int. For example, a base of
			// 10, Padding 2 and minConst 0.9 give (int)10.8 = 10.
			SmallFontSize2 = (int)((BaseSize + 2 + Padding) * minConst);
            TitleFontSize = (int)((HeaderFontBase + Padding) * minConst);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * minConst);
            CellFontSize = (int)((ValueBaseSize + Padding) * minConst);
			#endregion Init

			#region Fields
			Panchang Pan = new Panchang();
			string gName = "Masik Durgashtami";
			DtType enDt = new DtType();
			// The table's first year is StartYear. enDt carries January 1 of that year and
			// supplies the year numbers shown in the subtitle.
			DateTime startDt = new DateTime(StartYear, 1, 1);
			enDt.Day = startDt.Day;
			enDt.Month = startDt.Month;
			enDt.Year = startDt.Year;
			// These are filled through the out parameters of PanchangMonthWise for each year. Of
			// them, only grps is read, holding one date string per result.
			Hashtable ngrps = null, grps = null, tithis1 = null, tithis2 = null, totalTithi = null;
			// Count of dates returned by PanchangMonthWise for the current year. It bounds the
			// loop over grps.
			int zerothTnrR = 0;
			string Hname = "";
			// hDt is reused for every result. StrToDtType overwrites it from each grps entry
			// before it is read.
			DtType hDt = new DtType();

            #endregion Fields

            #region Construct page 

            // 14 columns in total. Column 0 is slightly narrower (42 against 46 units, both scaled
            // by ScaleX) because it only holds the year number.
            Grid mGr = new Grid();
			mGr.Width = pageW * WidthScale;
			mGr.Height = pageH * HeightScale;
			ColumnDefinition colDef = new ColumnDefinition();
			colDef.Width = new GridLength(42 * ScaleX);
			mGr.ColumnDefinitions.Add(colDef);
			for (int i = 0; i < 13; i++)
			{
				colDef = new ColumnDefinition();
				colDef.Width = new GridLength(46 * ScaleX);
				mGr.ColumnDefinitions.Add(colDef);
			}
			Grid mGr1 = new Grid();
			mGr1.RowDefinitions.Add(new RowDefinition());
			mGr1.ColumnDefinitions.Add(new ColumnDefinition());
			// The Viewbox uses Stretch.Fill, so the whole table is scaled non-uniformly to fill
			// mGr1. Font sizes therefore set proportions, not final printed size.
			Viewbox mpart1 = new Viewbox();
			// Only the left and top margins are scaled here; the right and bottom margins are
			// passed through raw.
			mGr1.Margin =
			  new Thickness(adjustedzLeft,
							adjustedzTop,
							pxAddRight,
							pxAddBottom);
			mGr1.Width = pageW * WidthScale;
			mGr1.Height = pageH * HeightScale;
			mGr1.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(mpart1, 0);
			Grid.SetColumn(mpart1, 0);
			mpart1.HorizontalAlignment = HorizontalAlignment.Left;
			mpart1.Stretch = Stretch.Fill;
			#endregion Construct page

			#region Add rows
            // Row 0 holds the bold title, which spans 13 columns from column 0.
            mGr.RowDefinitions.Add(new RowDefinition());
			totalRows++;
			TextBlock tblock;
            tblock = new TextBlock();
            tblock.FontSize = TitleFontSize;  
            tblock.FontWeight = FontWeights.Bold;
            tblock.FontFamily = Fonts.TextFamily05;
            tblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tblock.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            tblock.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
			tblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(tblock, totalRows);
			Grid.SetColumn(tblock, 0);
			Grid.SetColumnSpan(tblock, 13);
			// The title text is entry 9 of the segments expanded from the "PrnPanchSankrantiRpt"
			// resource string.
			tblock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[9];
			mGr.Children.Add(tblock);
			mGr.RowDefinitions.Add(new RowDefinition());
			totalRows++;
			tblock = new TextBlock();
			tblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			tblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			tblock.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
			Grid.SetRow(tblock, totalRows);
			Grid.SetColumn(tblock, 0);
			Grid.SetColumnSpan(tblock, 13);
			Run run;
			// When ChartType is 1, the subtitle is built from separate runs. Parentheses and years
			// use TextFamily25, while words use TextFamily05 at the smaller size. Other chart
			// types get one run in TextFamily05.
			if (ChartType == 1)
            {
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = "(";
                tblock.Inlines.Add(run);

                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                tblock.Inlines.Add(run);

                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = enDt.Year + " ";
                tblock.Inlines.Add(run);

                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                tblock.Inlines.Add(run);

                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // The end year is StartYear + 49, matching the 50 data rows added below. For a
                // start year of 2000, the range shown is 2000 to 2049.
                run.Text = (enDt.Year + 49) + " ";
                tblock.Inlines.Add(run);

                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                tblock.Inlines.Add(run);

                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = ")";
                tblock.Inlines.Add(run);

                mGr.Children.Add(tblock);
            }
            else
            {
                run = new Run();
                run.FontSize = SmallFontSize2;  
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				// This is the same year range as the ChartType 1 branch, joined into one string.
				// Two of its words come from the "tKPTable" resource instead of
				// "PrnPanchEkadashiRpt".
				run.Text = "(" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + enDt.Year + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (enDt.Year + 49) + ")";
                tblock.Inlines.Add(run);
                mGr.Children.Add(tblock);
            }
            mGr.RowDefinitions.Add(new RowDefinition());
			totalRows++;
			tblock = new TextBlock();
            tblock.FontSize = SmallFontSize2;  
            tblock.FontWeight = FontWeights.Bold;
            tblock.FontFamily = Fonts.TextFamily08;
            tblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tblock.TextWrapping = TextWrapping.Wrap;
            // This label is placed at row 0, column 0 with a row span of 3, so it occupies the
            // first column of the title, subtitle and header rows. Its text wraps within that
            // narrow column.
            Grid.SetRow(tblock, 0);
            Grid.SetRowSpan(tblock, 3);
            Grid.SetColumn(tblock, 0);
            tblock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            mGr.Children.Add(tblock);
			// Row 2 gets one sign label per month column, columns 1 to 13.
			for(int i = 0; i < 13; i++)
			{
                tblock = new TextBlock();
                tblock.FontSize = SmallFontSize2;  
                tblock.FontWeight = FontWeights.Bold;
                tblock.FontFamily = Fonts.TextFamily08;
                tblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				tblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				tblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(tblock, totalRows);
				Grid.SetColumn(tblock, i+1);
				// The label index starts at 9 for i = 0 and is wrapped with 12. So i = 3 gives 12,
				// which wraps to 0, and i = 12 gives 21, which wraps to 9. The thirteenth column
				// therefore repeats the first label.
				tblock.Text = SignNames3[(int)CalculationHelpers.FloorRemainderFloat(9 + i, 12f)];
				mGr.Children.Add(tblock);
			}
			// r is the number of years, one grid row each. It must agree with the "+ 49" used in
			// the subtitle.
			int r = 50;
			for(int i = 0; i < r; i++)
			{
				mGr.RowDefinitions.Add(new RowDefinition());
			}
            int dCount;
            // PrevRow is 2, the header row. Both year loops count up from it, so year rows are 3
            // through 52.
            int PrevRow = totalRows;
			// kDt starts one year before StartYear because each loop advances it before use, which
			// makes the first row StartYear.
			DateTime kDt = new DateTime(enDt.Year - 1, enDt.Month, enDt.Day);
            DtType xDt = new DtType();
            for (int j = 0; j < r; j++)
            {
                kDt = kDt.AddYears(1);
                totalRows++;
                tblock = new TextBlock();
                tblock.FontSize = CellFontSize;
                tblock.FontFamily = Fonts.TextFamily25;
                tblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(tblock, totalRows);
                Grid.SetColumn(tblock, 0);
                tblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblock.Text = kDt.Year.ToString();
                mGr.Children.Add(tblock);
            }
			// The year column is filled first. kDt and totalRows are then rewound so the second
			// loop writes date cells into the same 50 rows.
			kDt = new DateTime(enDt.Year - 1, enDt.Month, enDt.Day);
			totalRows = PrevRow;
            Run rn = new Run();
            TextBlock tx = new TextBlock();
            for (int j = 0; j < r; j++)
			{
				totalRows++;
				// dCount is the last month column filled in this row. It resets to 0 for each
				// year, and the filler loop below starts after it.
				dCount = 0;
				kDt = kDt.AddYears(1);
                xDt.Day = kDt.Day;
                xDt.Month = kDt.Month;
                xDt.Year = kDt.Year;
                // The date is sent to PanchangMonthWise along with gName, the value 2 and
                // ChartType. The returned count tells how many grps entries can be read.
                zerothTnrR = Pan.PanchangMonthWise(xDt, gName, 2, out ngrps, out grps, out tithis1, out tithis2, out totalTithi, ChartType);
				if(zerothTnrR > 0)
				{
					// Only the first returned date is checked here, and only its f1 flag is used.
					hDt.StrToDtType(grps[0].ToString());
					Pan.GetMah(hDt, out int f1, out int f2, out int f3, out int f4);
					// When the first date's f1 is 11, dCount becomes 1. The loop below then puts a
					// "----" placeholder in column 1, so the year's dates start in column 2.
					if (f1 == 11) dCount = 1;
                    for (int i = 0; i < dCount; i++)
                    {
                        tblock = new TextBlock();
                        tblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        rn = new Run();
                        rn.FontFamily = Fonts.TextFamily25;
                        rn.Text = "----";
                        rn.FontSize = CellFontSize;
                        rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        tblock.Inlines.Add(rn);
                        Grid.SetColumn(tblock, i + 1);
                        Grid.SetRow(tblock, totalRows);
                        mGr.Children.Add(tblock);
                    }
                }
                // Dates go into columns left to right in grps order. Each new cell increments
                // dCount first, so the first cell lands in column dCount + 1.
                for (int i = 0; i < zerothTnrR; i++)
                {
                    hDt.StrToDtType(grps[i].ToString());
                    // hDt.Month is 1-based, so month 1 reads AlternateMonthNames[0].
                    Hname = AlternateMonthNames[hDt.Month - 1];
                    Pan.GetMah(hDt, out int f1, out int f2, out int f3, out int f4);
                    if (f2 > 0)
                    {
                        Hname = AlternateMonthNames[hDt.Month - 1];
                        Viewbox vb = new Viewbox();
                        vb.Stretch = Stretch.Fill;
                        // An f2 of 1 takes a new column and builds the day and month text in tx,
                        // but does not add it to the grid yet. The following f2 == 2 entry appends
                        // to the same tx and places it.
                        if (f2 == 1)
                        {
                            dCount++;
                            tx = new TextBlock();
                            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            rn = new Run();
                            rn.FontFamily = Fonts.TextFamily25;
                            rn.Text = hDt.Day.ToString();
                            rn.FontSize = CellFontSize;
                            rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            tx.Inlines.Add(rn);
                            rn = new Run();
                            rn.FontFamily = Fonts.TextFamily11;
                            rn.Text = Hname;
                            rn.FontSize = SmallFontSize2;
                            rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            tx.Inlines.Add(rn);
                        }
                        else if (f2 == 2)
                        {
                            // For f2 == 2, dCount is not incremented, so the second date shares
                            // the column opened by the preceding f2 == 1 date.
                            tblock = new TextBlock();
                            tblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            tblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            tblock.Margin = new Thickness(1, 0, 1, 0);
                            tblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            rn = new Run();
                            rn.FontFamily = Fonts.TextFamily25;
                            rn.Text = "/" + hDt.Day.ToString();
                            rn.FontSize = CellFontSize;
                            rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            // The "/" separator means a shared cell reads, for example, 14 and a
                            // month name, then "/15" and a month name.
                            tx.Inlines.Add(rn);
                            rn = new Run();
                            rn.FontFamily = Fonts.TextFamily11;
                            rn.Text = Hname;
                            rn.FontSize = SmallFontSize2;
							rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            tx.Inlines.Add(rn);
                            // tx is nested inside tblock and then in a Fill-stretched Viewbox.
                            // This lets the doubled text be squeezed into one column width rather
                            // than overflowing.
                            tblock.Inlines.Add(tx);
                            vb.Child = tblock;
                            Grid.SetColumn(vb, dCount);
                            Grid.SetRow(vb, totalRows);
                            mGr.Children.Add(vb);
                        }
                    }
					else
					{
                        // Dates with f2 of 0 or less each take their own next column. The day and
                        // month name are right-aligned, with a trailing space after the day.
                        dCount++;
                        tblock = new TextBlock();
                        tblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        tblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        tblock.Margin = new Thickness(0, 0, 1, 0);
                        rn = new Run();
						rn.FontFamily = Fonts.TextFamily25;
						rn.Text = hDt.Day.ToString() +" ";
						rn.FontSize = CellFontSize;
						rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
						tblock.Inlines.Add(rn);
						rn = new Run();
                        rn.FontFamily = Fonts.TextFamily11;
                        rn.Text = Hname;
                        rn.FontSize = SmallFontSize2;
						rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
						tblock.Inlines.Add(rn);
						Grid.SetColumn(tblock, dCount);
                        Grid.SetRow(tblock, totalRows);
                        mGr.Children.Add(tblock);
                    }
                }
				// Every column after the last filled one, up to column 13, gets a "----" filler.
				// For example, dCount 12 fills only column 13, and dCount 13 fills none.
				for (int i = dCount+1; i < 14; i++)
				{
					tblock = new TextBlock();
					tblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					tblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					rn = new Run();
					rn.FontFamily = Fonts.TextFamily25;
					rn.Text = "----";
					rn.FontSize = CellFontSize;
					rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					tblock.Inlines.Add(rn);
					Grid.SetColumn(tblock, i);
					Grid.SetRow(tblock, totalRows);
					mGr.Children.Add(tblock);
				}
			}
			#endregion Add rows

			#region General borders
			// Three horizontal rules mark the header area: the top edge of row 0, the bottom of
			// row 1 starting at column 1, and the bottom of row 2 across all columns.
			Border brdr = new Border();
			brdr.BorderThickness = new Thickness(0, 0, 0, 1);
			brdr.CornerRadius = new CornerRadius(BorderRadius);
			brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			brdr.HorizontalAlignment = HorizontalAlignment.Stretch;
			brdr.VerticalAlignment = VerticalAlignment.Top;
			Grid.SetRow(brdr, 0);
			Grid.SetColumn(brdr, 0);
			Grid.SetColumnSpan(brdr, 14);
			mGr.Children.Add(brdr);
			brdr = new Border();
			brdr.BorderThickness = new Thickness(0, 0, 0, 1);
			brdr.CornerRadius = new CornerRadius(BorderRadius);
			brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			brdr.HorizontalAlignment = HorizontalAlignment.Stretch;
			brdr.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(brdr, 1);
			Grid.SetColumn(brdr, 1);
			Grid.SetColumnSpan(brdr, 14);
			mGr.Children.Add(brdr);
			brdr = new Border();
			brdr.BorderThickness = new Thickness(0, 0, 0, 1);
			brdr.CornerRadius = new CornerRadius(BorderRadius);
			brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			brdr.HorizontalAlignment = HorizontalAlignment.Stretch;
			brdr.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(brdr, 2);
			Grid.SetColumn(brdr, 0);
			Grid.SetColumnSpan(brdr, 14);
			mGr.Children.Add(brdr);
			// After the loops, totalRows is 52, so i runs from 1 to 9. Thin rules are drawn on top
			// of rows 8, 13, and onward to 48, splitting the years into groups of five. The last
			// group's lower edge comes from the outer frame.
			for (int i = 1; i < totalRows / 5; i++)
			{
				brdr = new Border();
				brdr.BorderThickness = new Thickness(0, 0, 0, 0.5);
				brdr.CornerRadius = new CornerRadius(BorderRadius);
				brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34);
				brdr.HorizontalAlignment = HorizontalAlignment.Stretch;
				brdr.VerticalAlignment = VerticalAlignment.Top;
				Grid.SetRow(brdr, (i * 5) + 3);
				Grid.SetColumn(brdr, 0);
				Grid.SetColumnSpan(brdr, 14);
				mGr.Children.Add(brdr);
			}
			#endregion General borders

			#region Grid column lines per year
			// A full-height line on the right edge of column 0 separates the year numbers from the
			// month columns. It spans rows 0 through totalRows.
			int[] rws; 
			rws = new int[1] { 0 };
			for (int i = 0; i < rws.Length; i++)
			{
				brdr = new Border();
				brdr.BorderThickness = new Thickness(1, 0, 0, 0);
				brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				brdr.HorizontalAlignment = HorizontalAlignment.Right;
				brdr.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brdr, 0);
				Grid.SetColumn(brdr, rws[i]);
				Grid.SetRowSpan(brdr, totalRows + 1);
                mGr.Children.Add(brdr);
			}
			// Thinner 0.5 lines on the right edges of columns 1 to 12 start at the header row, so
			// they do not cut through the title and subtitle.
			rws = new int[] { 1,2,3,4,5,6,7,8,9,10,11,12 };
			for (int i = 0; i < rws.Length; i++)
			{
				brdr = new Border();
				brdr.BorderThickness = new Thickness(0.5, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				brdr.HorizontalAlignment = HorizontalAlignment.Right;
				brdr.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brdr, 2);
				Grid.SetColumn(brdr, rws[i]);
				Grid.SetRowSpan(brdr, totalRows);
				mGr.Children.Add(brdr);
			}
			// Without BordersEnabled the outer frame is drawn as separate straight lines: the right edge of
			// column 13, the left edge of column 0 and the bottom of the last row. With BordersEnabled the
			// single rounded border below replaces them.
			if (!BordersEnabled)
			{
                    brdr = new Border();
					brdr.BorderThickness = new Thickness(1, 0, 0, 0);
                    brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
					brdr.HorizontalAlignment = HorizontalAlignment.Right;
					brdr.VerticalAlignment = VerticalAlignment.Stretch;
					Grid.SetRow(brdr, 0);
					Grid.SetColumn(brdr, 13);
					Grid.SetRowSpan(brdr, totalRows + 1);
                    mGr.Children.Add(brdr);
                   brdr = new Border();
                    brdr.BorderThickness = new Thickness(1, 0, 0, 0);
                    brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    brdr.HorizontalAlignment = HorizontalAlignment.Left;
                    brdr.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(brdr, 0);
                    Grid.SetColumn(brdr, 0);
                    Grid.SetRowSpan(brdr, totalRows + 1);
                    mGr.Children.Add(brdr);
                brdr = new Border();
                brdr.BorderThickness = new Thickness(0, 0, 0, 1);
                brdr.CornerRadius = new CornerRadius(BorderRadius);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                brdr.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(brdr, totalRows);
                Grid.SetColumn(brdr, 0);
                Grid.SetColumnSpan(brdr, 14);
                mGr.Children.Add(brdr);
            }
            // ob always wraps the grid. Its frame and rounded corners are set only when
            // BordersEnabled is true.
            Border ob = new Border();
            if (BordersEnabled)
            {
                ob.BorderThickness = new Thickness(1, 1, 1, 1);
                ob.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                ob.CornerRadius = new CornerRadius(BorderRadius);
            }

			int rx = 14;
			// rx is 14, the column count, so rx + 1 = 15 is passed together with the start row 2
			// and the final row count.
			AddRangeRowRules(ref mGr, 2, rx + 1, totalRows);
			int[] rt = new int[3] { 0, 2, 4 };
			// Index array { 0, 2, 4 } is passed together with 1 and the final row count.
			AddVerticalRulesAt(ref mGr, 1, rt, totalRows);
            // The nesting order is grid in border, border in the stretching Viewbox, and Viewbox
            // in the margin grid. The margins therefore surround the scaled table.
            ob.Child = mGr;
            mpart1.Child = ob;
            mGr1.Children.Add(mpart1);
            // Only the outer margin grid is added to Page. All of the table's elements reach the
            // page through it.
            Page.Children.Add(mGr1);
            #endregion Grid column lines per year
        }
	}
}
