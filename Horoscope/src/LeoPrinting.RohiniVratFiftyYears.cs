/*
 * Builds one report page: a 14-column WPF grid with a title, a place line, a header row of 13 sign
 * names, and 50 year rows starting at StartYear, each filled with dates read from the
 * Festival_RohiniVrat_Delhi table. The method draws on state shared across the partial LeoPrinting
 * class: page setup through StartPage and ComputeScale, the scale factors, the base font sizes,
 * ChartType, the colours in GlobalState.DefaultScheme, LanguageResources, MonthNames and
 * SignNames3. Rows are laid out top to bottom and tracked by countY. The border lines drawn at the
 * end read countY, which by then points at the last year row (53). The finished grid is wrapped in
 * a Border and a stretching Viewbox, then added to Page.
 */
using System;
using System.Resources;

using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls;

using System.Data;

using DallaRa;
using Horoscope;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{
		/// <summary>
		/// SMX and Pad_Top are scaled into the left and top margins of the outer grid. Pad_Right
		/// and Pad_Bottom are used unscaled as the right and bottom margins. Report_Width and
		/// Report_Height, multiplied by WidthScale and HeightScale, size both the table and its
		/// host grid.
		/// </summary>
		private void BuildRohiniVratGrid(double SMX, double Pad_Right, double Pad_Top, double Pad_Bottom, double Report_Width, double Report_Height)
		{
			double dsmx = SMX;
			double dPad_Right = Pad_Right; double dPad_Bottom = Pad_Bottom;
			
			// Starts a new page and resets BaseOffset before anything is measured. ScaleX and
			// ScaleY are read only after ComputeScale has run with this report size.
			StartPage(); BaseOffset = 0;
			
			ComputeScale(Report_Width, Report_Height);
			
			// ResCF is the smaller of ScaleX and ScaleY; all font sizes and column widths
			// below scale by it.
			double Scale_X = ScaleHorizontal(dsmx); double Scale_Y = ScaleVertical(Pad_Top); double ResCF = ScaleX;
			if (ScaleX > ScaleY) { ResCF = ScaleY; }
			// Two font profiles. ChartType 0 and 11 use the second set of base sizes, and every
			// other type uses the first. Each size is truncated to int after scaling; for example,
			// a base of 12 with ResCF 0.9 gives 10.8, which becomes 10.
			if (ChartType!=0 && ChartType!=11)
			{
				SmallFontSize2 = (int)((BaseSize+Padding)*ResCF);
				TitleFontSize = (int)((TitleBaseSize+Padding)*ResCF);
				TitleFontSize2 = (int)((BaseSize-1)*ResCF);
				CellFontSize = (int)((BaseSize-3+Padding)*ResCF);
			}
			else
			{
				SmallFontSize2 = (int)((BaseSize-2+Padding)*ResCF);
				TitleFontSize = (int)((HeaderFontBase-1)*ResCF);
				TitleFontSize2 = (int)((TitleBaseSize-1)*ResCF);
				CellFontSize = (int)((ValueBaseSize-2+Padding)*ResCF);
			}
			Panchang pan = new Panchang();
			// Only the year of akt matters below. It is January 1 of StartYear, and the title
			// prints akt.Year through akt.Year + 49, which matches the 50 year rows.
			DtType akt = new DtType(); DateTime d1 = new DateTime((int)StartYear, 01, 01);
			akt.Day = d1.Day; akt.Month = d1.Month; akt.Year = d1.Year;

			// Frame is the table itself. It has 14 columns: column 0 holds the year, and columns 1
			// to 13 hold one date cell each.
			Grid Frame = new Grid();
			Frame.Width = Report_Width * WidthScale;
			Frame.Height = Report_Height * HeightScale;
			
			ColumnDefinition XamlColumns;
			XamlColumns = new ColumnDefinition();
			// The year column is 42 units wide and each of the 13 date columns is 46, all scaled
			// by ResCF so the table keeps its proportions at any page scale.
			XamlColumns.Width = new GridLength(42 * ResCF);
			Frame.ColumnDefinitions.Add(XamlColumns);
			
			XamlColumns = new ColumnDefinition();
			XamlColumns.Width = new GridLength(46 * ResCF);
			Frame.ColumnDefinitions.Add(XamlColumns);

			XamlColumns = new ColumnDefinition();
			XamlColumns.Width = new GridLength(46 * ResCF);
			Frame.ColumnDefinitions.Add(XamlColumns);
			
			XamlColumns = new ColumnDefinition();
			XamlColumns.Width = new GridLength(46 * ResCF);
			Frame.ColumnDefinitions.Add(XamlColumns);
			
			XamlColumns = new ColumnDefinition();
			XamlColumns.Width = new GridLength(46 * ResCF);
			Frame.ColumnDefinitions.Add(XamlColumns);
			
			XamlColumns = new ColumnDefinition();
			XamlColumns.Width = new GridLength(46 * ResCF);
			Frame.ColumnDefinitions.Add(XamlColumns);
			
			XamlColumns = new ColumnDefinition();
			XamlColumns.Width = new GridLength(46 * ResCF);
			Frame.ColumnDefinitions.Add(XamlColumns);
			
			XamlColumns = new ColumnDefinition();
			XamlColumns.Width = new GridLength(46 * ResCF);
			Frame.ColumnDefinitions.Add(XamlColumns);
			
			XamlColumns = new ColumnDefinition();
			XamlColumns.Width = new GridLength(46 * ResCF);
			Frame.ColumnDefinitions.Add(XamlColumns);
			
			XamlColumns = new ColumnDefinition();
			XamlColumns.Width = new GridLength(46 * ResCF);
			Frame.ColumnDefinitions.Add(XamlColumns);
			
			XamlColumns = new ColumnDefinition();
			XamlColumns.Width = new GridLength(46 * ResCF);
			Frame.ColumnDefinitions.Add(XamlColumns);
			
			XamlColumns = new ColumnDefinition();
			XamlColumns.Width = new GridLength(46 * ResCF);
			Frame.ColumnDefinitions.Add(XamlColumns);
			
			XamlColumns = new ColumnDefinition();
			XamlColumns.Width = new GridLength(46 * ResCF);
			Frame.ColumnDefinitions.Add(XamlColumns);
			
			XamlColumns = new ColumnDefinition();
			XamlColumns.Width = new GridLength(46 * ResCF);
			Frame.ColumnDefinitions.Add(XamlColumns);

			// countY holds the index of the last row added. It starts at -1, so the first added
			// row becomes 0.
			TextBlock PdPt1Dt; int countY = -1;

			// GridFrame is the single-cell host placed on the page. Frame_Grid is a Viewbox with
			// Stretch.Fill, so the table is scaled to fill that cell whatever its natural size.
			Grid GridFrame = new Grid(); 
			GridFrame.RowDefinitions.Add(new RowDefinition());
			GridFrame.ColumnDefinitions.Add(new ColumnDefinition());

			Viewbox Frame_Grid = new Viewbox();

			GridFrame.Margin = new Thickness(Scale_X, Scale_Y, dPad_Right, dPad_Bottom);
			GridFrame.Width = Report_Width * WidthScale;
			GridFrame.Height = Report_Height * HeightScale;
			GridFrame.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			
			Grid.SetRow(Frame_Grid, 0); Grid.SetColumn(Frame_Grid, 0); 
			Frame_Grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			Frame_Grid.Stretch = System.Windows.Media.Stretch.Fill;
			
			// Rows 0 and 1 are added together because the title TextBlock spans both. After this
			// step countY is 1, so SetRow(countY - 1) with span 2 puts the title on rows 0 and 1
			// across all 14 columns.
			Frame.RowDefinitions.Add(new RowDefinition());
			countY++;
			Frame.RowDefinitions.Add(new RowDefinition());
			countY++;
			
			PdPt1Dt = new TextBlock();
			PdPt1Dt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			PdPt1Dt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			PdPt1Dt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
			Grid.SetRow(PdPt1Dt, countY - 1); Grid.SetRowSpan(PdPt1Dt, 2); Grid.SetColumn(PdPt1Dt, 0);Grid.SetColumnSpan(PdPt1Dt,14);
			
			// ChartType 1 builds the title from several runs: serif text in TitleFontSize and the
			// two year numbers in a smaller Gaamaa run (TitleFontSize - 3). All other types use
			// one serif run in TitleFontSize2. Both titles span StartYear to StartYear + 49.
			if (ChartType == 1)
			{
				#region "Jain Report"

				Run run = new Run();
				run.FontSize = TitleFontSize; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.Serif;
				run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor); run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnJainRpt"), ref LanguageResources)[4];
				PdPt1Dt.Inlines.Add(run);
				
				run = new Run();
				run.FontSize = TitleFontSize; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.Serif;
				run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor); run.Text = " " + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " ;
				PdPt1Dt.Inlines.Add(run);
				
				run = new Run();
				run.FontSize = TitleFontSize - 3; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.Gaamaa;
				run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor); run.Text = akt.Year.ToString() + " ";
				PdPt1Dt.Inlines.Add(run);
				
				run = new Run();
				run.FontSize = TitleFontSize; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.Serif;
				run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor); run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
				PdPt1Dt.Inlines.Add(run);
				
				run = new Run();
				run.FontSize = TitleFontSize - 3; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.Gaamaa;
				run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor); run.Text = (akt.Year + 49).ToString() + " ";
				PdPt1Dt.Inlines.Add(run);
				
				run = new Run();
				run.FontSize = TitleFontSize; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.Serif;
				run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor); run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
				PdPt1Dt.Inlines.Add(run);

				#endregion

				Frame.Children.Add(PdPt1Dt);
			}
			else
			{
				#region "Other Than Jain Report"

				Run run = new Run();
				run.FontSize = TitleFontSize2; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.Serif;
				run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor); 
				// The title is one concatenated string made from indexed segments of several
				// resource templates, with the years inserted as numbers.
				run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnJainRpt"), ref LanguageResources)[4] + " - " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + akt.Year + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (akt.Year + 49);
				PdPt1Dt.Inlines.Add(run);

				Frame.Children.Add(PdPt1Dt);

				#endregion
			}
			
			// The place prefix depends on the same ChartType split as the font profile: "Delhi"
			// for types 0 and 11, and the other literal for every other type. PlaceSuffix and a
			// resource segment follow it.
			string img = "Delhi";
			if (ChartType!=0 && ChartType!=11)
			{
				img = "fnYyh";
			}

			// Row 2 is the place line. Medieval-font label runs alternate with Gaamaa runs that
			// hold fixed numeric text.
			Frame.RowDefinitions.Add(new RowDefinition()); countY++;
			PdPt1Dt = new TextBlock();
			PdPt1Dt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			PdPt1Dt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			Grid.SetRow(PdPt1Dt, countY); Grid.SetColumn(PdPt1Dt, 0); Grid.SetColumnSpan(PdPt1Dt, 14);
			
			Run run1 = new Run();
			run1.FontSize = SmallFontSize2; run1.FontWeight = FontWeights.Bold; run1.FontFamily = Fonts.Medieval;
			run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor); 
			run1.Text = img + PlaceSuffix + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
			PdPt1Dt.Inlines.Add(run1);

			run1 = new Run();
			run1.FontSize = CellFontSize; run1.FontWeight = FontWeights.Bold; run1.FontFamily = Fonts.Gaamaa;
			// This fixed text is written as a literal and is not computed from
			// GlobalFunction.ActiveSet.
			run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor); run1.Text = " : 28:39 ";
			PdPt1Dt.Inlines.Add(run1);
			
			run1 = new Run();
			run1.FontSize = SmallFontSize2; run1.FontWeight = FontWeights.Bold; run1.FontFamily = Fonts.Medieval;
			run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor); 
			// The direction label is picked by indexing the DirectionLabels segments with the int
			// value that DirectionLbl returns for the active latitude direction. The longitude run
			// below does the same with the longitude direction.
			run1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
			PdPt1Dt.Inlines.Add(run1);

			run1 = new Run();
			run1.FontSize = CellFontSize; run1.FontWeight = FontWeights.Bold; run1.FontFamily = Fonts.Gaamaa;
			run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor); run1.Text = " : 77:13 ";
			PdPt1Dt.Inlines.Add(run1);
			
			run1 = new Run();
			run1.FontSize = SmallFontSize2; run1.FontWeight = FontWeights.Bold; run1.FontFamily = Fonts.Medieval;
			run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor); run1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)];
			PdPt1Dt.Inlines.Add(run1);
			
			Frame.Children.Add(PdPt1Dt);

			// Row 3 is the header row. Its column 0 caption wraps so that it fits the narrow year
			// column.
			Frame.RowDefinitions.Add(new RowDefinition()); countY++;
			PdPt1Dt = new TextBlock();
			PdPt1Dt.FontSize = SmallFontSize2; PdPt1Dt.FontWeight = FontWeights.Bold; PdPt1Dt.FontFamily = Fonts.Medieval;
			PdPt1Dt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			PdPt1Dt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			PdPt1Dt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			PdPt1Dt.TextWrapping = TextWrapping.Wrap;
			// Row 3 is hard-coded here, and it equals countY at this point. The border code later
			// also assumes the header sits in row 3.
			Grid.SetRow(PdPt1Dt, 3); Grid.SetColumn(PdPt1Dt, 0);
			PdPt1Dt.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
			Frame.Children.Add(PdPt1Dt);

			// Header columns 1 to 13 are labelled SignNames3[(9 + j) mod 12] for j from 0 to 12,
			// giving indices 9, 10, 11, 0, 1, and on up to 8, then 9 again. The first and last
			// columns therefore show the same sign name. This matches the data loop below, which
			// reads the month at index 9 twice.
			for (int j = 0; j < 13; j++)
			{
				PdPt1Dt = new TextBlock();
				PdPt1Dt.FontSize = SmallFontSize2; PdPt1Dt.FontWeight = FontWeights.Bold; PdPt1Dt.FontFamily = Fonts.Medieval;
				PdPt1Dt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				PdPt1Dt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				PdPt1Dt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				Grid.SetRow(PdPt1Dt, countY); Grid.SetColumn(PdPt1Dt, j + 1);
				PdPt1Dt.Text = SignNames3[(int)CalculationHelpers.FloorRemainderFloat(9 + j, 12)];
				Frame.Children.Add(PdPt1Dt);
			}
			// Adds all 50 year rows at once, as rows 4 to 53, before any cells are placed in them.
			int RowCount = 50;
			for (int i = 0; i < RowCount; i++)
			{
				Frame.RowDefinitions.Add(new RowDefinition());
			}
			
			// d starts one year before StartYear because every pass calls AddYears(1) before using
			// d. The first row therefore shows StartYear itself.
			DateTime d = new DateTime(akt.Year - 1, akt.Month, akt.Day);
			DtType tempDate = new DtType();
			
			// akTop keeps the header row index (3) so that the data pass can start again from the
			// same row after the year-label pass.
			int akTop = countY;
			int j1 = -1;
			// First pass: writes only the year number into column 0 of each year row, in
			// DegreeColor.
			for (int j = 0; j < RowCount; j++)
			{
				d = d.AddYears(1);
				countY++;
				PdPt1Dt = new TextBlock();
				PdPt1Dt.FontSize = CellFontSize; PdPt1Dt.FontFamily = Fonts.Gaamaa;
				PdPt1Dt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
				Grid.SetRow(PdPt1Dt, countY); Grid.SetColumn(PdPt1Dt, 0);
				PdPt1Dt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				PdPt1Dt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				PdPt1Dt.Text = d.Year.ToString();
				Frame.Children.Add(PdPt1Dt);
			}

			int myMnth = 0;
			d = new DateTime(akt.Year - 1, akt.Month, akt.Day);

			// Resets the row counter and the date so the second pass walks the same 50 rows and
			// years as the label pass.
			countY = akTop; int n = 0; int rCount = 0;

			TextBlock PdPt2T = new TextBlock();

			string sDate = "_0_K";
			string sTime = "_0_S";
			myMnth = 9;

			string[] pTime;
			Viewbox pSrhv;

			// Second pass, one year row at a time. j1 tracks the last date column filled in this
			// row, starting at 0, the year column.
			for (int i = 0; i < RowCount; i++)
			{
				// myMnth restarts at 9 for every year, so each row reads its columns in the same
				// month order as the header labels.
				myMnth = 9;
				countY++;
				j1 = 0;
				d = d.AddYears(1);

				tempDate.Day = d.Day;
				tempDate.Month = d.Month;
				tempDate.Year = d.Year;
				
				// Reads the row for this year; only the first result row is used. If the table has
				// no row for the year, rCount is 0. Both the first cell and the month loop are
				// then skipped, and the filler loop below puts "----" in all 13 date columns.
				DataTable dBResult = DBModule.GetDataTable("Select * from Festival_RohiniVrat_Delhi where year=" + d.Year, "LeoMaster", true);
				rCount = dBResult.Rows.Count;
				if (rCount > 0)
				{
					// The first date column reads MonthNames[9] + "_0". A value that splits on a
					// space into exactly two parts is shown as its first part plus LookupMonthName
					// of the second. Any other shape, an empty value included, shows "----".
					n = myMnth; sDate = MonthNames[n] + "_0";
					string resultString = dBResult.Rows[0][sDate].ToString();
					char[] delimiters = { ' ' };
					pTime = resultString.Split(delimiters);
					if (pTime.Length == 2)
					{
						#region data
						
						j1++;
						PdPt2T = new TextBlock();
						PdPt2T.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
						PdPt2T.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						PdPt2T.Margin = new Thickness(0, 0, 1, 0);
						
						Run run; 
						
						run = new Run();
						run.FontFamily = Fonts.Gaamaa; run.Text = pTime[0] + " ";
						run.FontSize = CellFontSize;
						run.Foreground =  new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
						PdPt2T.Inlines.Add(run);
						
						run = new Run();
						run.FontFamily = Fonts.Robotic; run.Text = LookupMonthName(pTime[1]);
						run.FontSize = SmallFontSize2; run.Foreground =  new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
						PdPt2T.Inlines.Add(run);
						
						Grid.SetColumn(PdPt2T, j1); Grid.SetRow(PdPt2T, countY);
						Frame.Children.Add(PdPt2T);

						#endregion
					}
					else
					{
						#region data

                        // Even a missing value advances j1, so the following cells stay aligned
                        // under their header columns.
                        j1++;
                        PdPt2T = new TextBlock();
                        PdPt2T.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        PdPt2T.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        
                        Run run = new Run();
                        run.FontFamily = Fonts.Gaamaa; run.Text = "----";
                        run.FontSize = CellFontSize;
                        run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                        PdPt2T.Inlines.Add(run);
                        
                        Grid.SetColumn(PdPt2T, j1); Grid.SetRow(PdPt2T, countY);
                        Frame.Children.Add(PdPt2T);

                        #endregion
					}
				}

				// Fills columns 2 to 13. myMnth advances as (m + 1) mod 12: 10, 11, 0, 1, and on
				// up to 9 at k = 12. At k = 13 it comes back to 10, and the break condition stops
				// the loop, so exactly 12 more cells are added.
				for (int k = 1; k < 14 && rCount > 0; k++)
				{
					myMnth = (int)CalculationHelpers.FloorRemainderFloat(myMnth + 1, 12);
					n = myMnth; if ( myMnth == 10 && k > 10 ) { break; }
					
					// The second visit to month index 9, at k = 12, reads the columns with a "1"
					// before the suffix (MonthNames[9] + "1_0" and "1_1"). This keeps it apart
					// from the first column's MonthNames[9] + "_0".
					if (myMnth == 9)
					{
						sDate = MonthNames[n] + "1_0";
						sTime = MonthNames[n] + "1_1";
					}
					else
					{
    					sDate = MonthNames[n] + "_0";
    					sTime = MonthNames[n] + "_1";
					}
					// Each cell pairs an "_0" column (sDate) with an "_1" column (sTime). The "_0"
					// value decides whether the cell shows a date or "----".
					string resultString = dBResult.Rows[0][sDate].ToString();
					char[] delimiters = { ' ' };
					pTime = resultString.Split(delimiters);
					if (pTime.Length == 2)
					{
						// With an empty "_1" value, the cell shows the "_0" value alone,
						// right-aligned with a 1-unit right margin, like the first column.
						if (dBResult.Rows[0][sTime].ToString() == "")
						{
							#region data
							
							j1++;
                            PdPt2T = new TextBlock();
                            PdPt2T.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            PdPt2T.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            PdPt2T.Margin = new Thickness(0, 0, 1, 0);
                            
                            Run run; 
                            
                            run = new Run();
                            run.FontFamily = Fonts.Gaamaa; run.Text = pTime[0] + " ";
                            run.FontSize = CellFontSize; 
                            run.Foreground =  new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                            PdPt2T.Inlines.Add(run);
                            
                            run = new Run();
                            run.FontFamily = Fonts.Robotic; run.Text = LookupMonthName(pTime[1]);
                            run.FontSize = SmallFontSize2; run.Foreground =  new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                            PdPt2T.Inlines.Add(run);
                            
                            Grid.SetColumn(PdPt2T, j1); Grid.SetRow(PdPt2T, countY);
                            Frame.Children.Add(PdPt2T);

							#endregion
						}
						else
						{
							#region data
							
							// With a non-empty "_1" value, that value is split on a space. Its two
							// parts are written first into PdPt2T, without the trailing space used
							// in single dates.
							resultString = dBResult.Rows[0][sTime].ToString();
							char[] delimiters1 = { ' ' };
							pTime = resultString.Split(delimiters1);
							
							j1++;
                            PdPt2T = new TextBlock();
							PdPt2T.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
							PdPt2T.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            Run run = new Run();
                            run.FontFamily = Fonts.Gaamaa; run.Text = pTime[0];
                            
                            run.FontSize = CellFontSize;
                            run.Foreground =  new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                            PdPt2T.Inlines.Add(run);
                            
                            run = new Run();
                            run.FontFamily = Fonts.Robotic; run.Text = LookupMonthName(pTime[1]);
                            run.FontSize = SmallFontSize2; run.Foreground =  new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                            PdPt2T.Inlines.Add(run);
                            
							// The "_0" value is then split again and appended to the same PdPt2T
							// after a "/". The cell ends up showing the "_1" value, a slash, and
							// then the "_0" value.
							resultString = dBResult.Rows[0][sDate].ToString();
							char[] delimiters2 = { ' ' };
							pTime = resultString.Split(delimiters2);
							
							// The two-value text goes into a Viewbox with Stretch.Fill so that it
							// is squeezed to the cell size instead of widening the column.
							// ChartType 0 adds 2 units of vertical margin.
							pSrhv = new Viewbox();
							pSrhv.Stretch = System.Windows.Media.Stretch.Fill;
							
							if (ChartType == 0)
							{
    							pSrhv.Margin = new Thickness(0, 2, 0, 2);
							}
							
							PdPt1Dt = new TextBlock();
							PdPt1Dt.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
							PdPt1Dt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							PdPt1Dt.Margin = new Thickness(1, 0, 1, 0);
							PdPt1Dt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor); 
							
							run = new Run();
							run.FontFamily = Fonts.Gaamaa; run.Text = "/" + pTime[0];
							run.FontSize = CellFontSize; run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
							PdPt2T.Inlines.Add(run);

							run = new Run();
							run.FontFamily = Fonts.Robotic; run.Text = LookupMonthName(pTime[1]);
							run.FontSize = SmallFontSize2; run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
							PdPt2T.Inlines.Add(run);
							
							pSrhv.Child = PdPt2T;

							Grid.SetColumn(pSrhv, j1); Grid.SetRow(pSrhv, countY);
							// Adding a UIElement to Inlines wraps it in an InlineUIContainer.
							// PdPt1Dt is the element actually placed in the grid cell,
							// right-aligned with 1-unit side margins.
							PdPt1Dt.Inlines.Add(pSrhv);
							
							Grid.SetColumn(PdPt1Dt, j1); Grid.SetRow(PdPt1Dt, countY);
							Frame.Children.Add(PdPt1Dt);

							#endregion
						}
					}
					else
					{
						// A malformed or empty "_0" value still takes a column, shown as "----".
						j1++;
						PdPt2T = new TextBlock();
						PdPt2T.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
						PdPt2T.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						
						Run run = new Run();
						run.FontFamily = Fonts.Gaamaa; run.Text = "----";
						run.FontSize = CellFontSize;
						run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
						PdPt2T.Inlines.Add(run);
						
						Grid.SetColumn(PdPt2T, j1); Grid.SetRow(PdPt2T, countY);
						Frame.Children.Add(PdPt2T);
					}
				}
				// Fills any columns after j1 with "----". When the year had data, j1 has reached
				// 13 and nothing is added. When it had none, j1 is 0 and columns 1 to 13 are
				// filled.
				for (int j = j1 + 1; j < 14; j++)
				{
					PdPt2T = new TextBlock();
					PdPt2T.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					PdPt2T.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					
					Run run = new Run();
					run.FontFamily = Fonts.Gaamaa; run.Text = "----";
					run.FontSize = CellFontSize; 
					run.Foreground =  new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
					PdPt2T.Inlines.Add(run);
					
					Grid.SetColumn(PdPt2T, j); Grid.SetRow(PdPt2T, countY);
					Frame.Children.Add(PdPt2T);
				}
			}
			
			// Bottom rules under row 2 (the place line) and row 3 (the header), across all 14
			// columns.
			Border border;
			border = new Border();
			border.BorderThickness = new Thickness(0, 0, 0, 1);
			border.CornerRadius = new CornerRadius(BorderRadius);
			border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
			border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
			Grid.SetRow(border, 2);  Grid.SetColumn(border, 0); Grid.SetColumnSpan(border, 14);
			Frame.Children.Add(border);
			
			border = new Border();
			border.BorderThickness = new Thickness(0, 0, 0, 1);
			border.CornerRadius = new CornerRadius(BorderRadius);
			border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
			border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
			Grid.SetRow(border, 3);  Grid.SetColumn(border, 0); Grid.SetColumnSpan(border, 14);
			Frame.Children.Add(border);
			
			// Thin grid lines every five years. countY is 53 here, so j runs from 1 to 9, and
			// lines are drawn on top of rows 9, 14, and so on up to 49. Each marks the start of a
			// new group of five year rows (row 4 is StartYear).
			for (int j = 1; j < countY / 5; j++)
			{
				border = new Border();
				border.BorderThickness = new Thickness(0, 0, 0, .5);
				border.CornerRadius = new CornerRadius(BorderRadius);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.GridLineColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
				Grid.SetRow(border, j * 5 + 4);  Grid.SetColumn(border, 0); Grid.SetColumnSpan(border, 14);
				Frame.Children.Add(border);
			}

			// Right-edge separators for columns 0 to 12, from the header row downward. Column 13's
			// right edge is drawn only by the outer-edge code below.
			int[] ColArray = new int[13] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };

			for (int j = 0; j < ColArray.Length; j++)
			{
				border = new Border();
				border.BorderThickness = new Thickness(.5, 0, 0, 0);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				Grid.SetRow(border, 3); Grid.SetColumn(border, ColArray[j]); Grid.SetRowSpan(border, countY);
				Frame.Children.Add(border);
			}
			
			// Without BordersEnabled, the outer left, right and bottom edges are drawn as separate
			// borders here. With it, rBorder below outlines the whole table instead.
			if (!BordersEnabled)
			{
				// The right edge of column 13 and the left edge of column 0, both starting at the
				// header row.
				border = new Border();
				border.BorderThickness = new Thickness(1, 0, 0, 0);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				Grid.SetRow(border, 3); Grid.SetColumn(border, 13); Grid.SetRowSpan(border, countY + 1);
				Frame.Children.Add(border);
				
				border = new Border();
				border.BorderThickness = new Thickness(1, 0, 0, 0);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				Grid.SetRow(border, 3); Grid.SetColumn(border, 0); Grid.SetRowSpan(border, countY + 1);
				Frame.Children.Add(border);
				
				border = new Border();
				border.BorderThickness = new Thickness(0, 0, 0, 1);
				border.CornerRadius = new CornerRadius(BorderRadius);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
				// Bottom line under the last year row (countY, 53), closing the table when no
				// outer border is drawn.
				Grid.SetRow(border, countY); Grid.SetColumn(border, 0); Grid.SetColumnSpan(border, 14);
				Frame.Children.Add(border);
			}

			// rBorder always wraps Frame. It gets a visible 1-unit outline with BorderRadius
			// corners only when BordersEnabled is set, and otherwise it has no thickness.
			Border rBorder = new Border();
			if (BordersEnabled)
			{
				rBorder.BorderThickness = new Thickness(1, 1, 1, 1);
				rBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				rBorder.CornerRadius = new CornerRadius(BorderRadius);
			}

			int rColumnCount = 14;
			// Passes Frame by ref along with the row index 2, a column count of 15 (rColumnCount +
			// 1) and the final countY. Call it only after every row exists.
			AddRangeRowRules(ref Frame, 2, rColumnCount + 1, countY);
			int SmlLineType = 1; int[] gSmlRow = { 0, 2, 4 };
			// Passes line type 1, rows 0, 2 and 4, and the final countY to AddVerticalRulesAt,
			// again after all rows are in place.
			AddVerticalRulesAt(ref Frame, SmlLineType, gSmlRow, countY);

			// Nesting from the inside out: Frame, then rBorder, then the stretching Viewbox
			// Frame_Grid, then GridFrame with its margins, and finally Page.
			rBorder.Child = Frame;
			Frame_Grid.Child = rBorder;
			
			GridFrame.Children.Add(Frame_Grid);
			Page.Children.Add(GridFrame);
		}
	}
}
