/*
 * Builds one printed page holding an ascendant table for a single latitude, 22:30N, as a WPF
 * element tree added to Page. Font sizes come from the smaller of ScaleX and ScaleY. A
 * seven-column grid gets a title and a location header, then each of its six data columns is
 * filled with four blocks of eight rows from the two arrays returned by
 * Panchang.CallAscTableReportForPrint. Before that call the code replaces
 * DallaRa.GlobalFunction.ActiveSet with a fixed birth set and switches OptAyanamsaIndex to 7, and
 * at the end it restores only the ayanamsa index. The finished grid is wrapped in a Border and a
 * filling Viewbox inside an outer grid positioned by margins.
 */
#pragma warning disable 1591


using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using DallaRa;

namespace Horoscope
{
	public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
	{
		#region AscTbl
		// Print Ascendent Table
		private void BuildPrintLayout23(double left, double right, double top, double bottom, double widthRatio, double heightRatio)
		{
			// rightMargin and bottomMargin pass right and bottom through unscaled, while left and
			// top are scaled below before all four become outerGrid's margin.
			double rightMargin = right;
			double leftPos = (double)0;
			double bottomMargin = bottom, topPos = (double)0;
			
			double scale = (double)0;
			
			// ComputeScale runs before ScaleX, ScaleY and the base sizes are read below.
			StartPage();
			BaseOffset = 0;
			ComputeScale(widthRatio, heightRatio);

			leftPos = ScaleHorizontal(left);
			topPos = ScaleVertical(top);
			
			#region ScaleFactor
			// The smaller of ScaleX and ScaleY drives every font size. Example: BaseSize 8,
			// Padding 1 and scale 0.9 give CellFontSize (8+3+1)×0.9 = 10.8, truncated to 10 for
			// types 0 and 11.
			scale = 1;
			// Ties go to ScaleX, since the test is a strict greater-than.
			if(ScaleX> ScaleY)
			{
				scale = ScaleY;
			}
			else
			{
				scale = ScaleX;
			}
			
			// Every type other than 0 and 11 uses TitleBaseSize for the second title size and
			// smaller cell offsets: BaseSize 8, Padding 1 and scale 0.9 give SmallFontSize2
			// (8+5+1)×0.9 = 12.6, truncated to 12, and CellFontSize (8+1+1)×0.9 = 9.
			if(ChartType != 0 && ChartType != 11)
			{
				SmallFontSize2 = (int)((BaseSize + 5 + Padding)*scale);
				TitleFontSize = (int)((TitleFontBase + 2 + Padding)*scale);
				TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding)*scale);
				CellFontSize = (int)((BaseSize + 1 + Padding)*scale);
				
			}
			else
			{
				SmallFontSize2 = (int)((BaseSize + 3 + Padding)*scale);
				TitleFontSize = (int)((TitleFontBase + 2 + Padding)*scale);
				TitleFontSize2 = (int)((BaseSize + 1 + Padding)*scale);
				CellFontSize = (int)((BaseSize + 3 + Padding)*scale);
			}
			#endregion
			
			// calc formats the report values: minute-second rounding for the block headings and
			// zodiac positions for the value cells.
			CalculationHelpers calc = new CalculationHelpers();
			
			Grid grdinfo = new Grid();
			// The inner grid starts at outerGrid's size; the Viewbox later stretches it to fill.
			grdinfo.Width = widthRatio * WidthScale;
			grdinfo.Height = heightRatio * HeightScale;	
			
			// One label column of 40 plus six data columns of 100, all scaled by ScaleX: 640
			// units when ScaleX is 1.
			ColumnDefinition colDef = new ColumnDefinition();
			colDef.Width = new System.Windows.GridLength(40d*ScaleX);
			grdinfo.ColumnDefinitions.Add(colDef);		
			colDef = new ColumnDefinition();
			colDef.Width = new System.Windows.GridLength(100d*ScaleX);
			grdinfo.ColumnDefinitions.Add(colDef);	
			colDef = new ColumnDefinition();
			colDef.Width = new System.Windows.GridLength(100d*ScaleX);
			grdinfo.ColumnDefinitions.Add(colDef);	
			
			colDef = new ColumnDefinition();
			colDef.Width = new System.Windows.GridLength(100d*ScaleX);
			grdinfo.ColumnDefinitions.Add(colDef);	
			
			colDef = new ColumnDefinition();
			colDef.Width = new System.Windows.GridLength(100d*ScaleX);
			grdinfo.ColumnDefinitions.Add(colDef);	
			
			colDef = new ColumnDefinition();
			colDef.Width = new System.Windows.GridLength(100d*ScaleX);
			grdinfo.ColumnDefinitions.Add(colDef);	
			
			colDef = new ColumnDefinition();
			colDef.Width = new System.Windows.GridLength(100d*ScaleX);
			grdinfo.ColumnDefinitions.Add(colDef);	
			
			TextBlock blkinfo;
			#region "title;Sideral..."
			// n holds the index of the most recently used grid row; starting at -1 makes the first
			// increment point at row 0.
			int n = -1;
			Grid outerGrid = new Grid();

			#region Lagna2
			outerGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			outerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			
			// vb sits in cell 0 of outerGrid, and with Stretch.Fill it scales grdinfo
			// non-uniformly to the space outerGrid gives it.
			Viewbox vb = new Viewbox();
			outerGrid.Margin = new System.Windows.Thickness(leftPos , topPos, rightMargin , bottomMargin);
			
			outerGrid.Width = widthRatio * WidthScale;
			outerGrid.Height = heightRatio * HeightScale;
			outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
			
			Grid.SetRow(vb,0);
			Grid.SetColumn(vb,0);
			
			vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			vb.Stretch = System.Windows.Media.Stretch.Fill;
			#endregion
			#endregion

			// Latitudes is a shared member overwritten here with this table's single latitude;
			// each array below has one entry per pass of the outer loop, indexed by i.
			Latitudes = new string[] {"22:30N"};
			string[] _LagnaArr1 = {"22:30"};
			string[] _LagnaArr2 = {""};
			string[] _LagnaArr3 = {""};
			
			int jubin = 0;
			string _sTitle = "";
			
			// Only ChartType 0 gets the English title and place text; every other value, 11
			// included, takes the alternate strings, even though the font sizing groups 11 with 0.
			if(ChartType==0)
			{
				_sTitle = "Ascendent Table- Based on Sidereal Time";
				_LagnaArr2 = new string[] {"Kolkata"};
				_LagnaArr3 = new string[] {"(Vadodara 22:19, Rajkot 22:18, Indore 22:42)"};
			}
			else
			{
				_sTitle = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
				_LagnaArr2 = new string[] {"d¨ydkrk"};
				_LagnaArr3 = new string[] {"¼cM+ksnjk 22%19] jktdksV 22%18] bUn©j 22%42½"};
			}
			
			// Rows 0 and 1, like the 32 body rows added later, keep the default star height, so
			// they share equally the height left after the two fixed header rows; the title spans
			// both.
			grdinfo.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			n++;	
			
			grdinfo.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			n++;
			
			blkinfo = new TextBlock();	
			blkinfo.FontSize = TitleFontSize;
			blkinfo.FontFamily = Fonts.TextFamily08;
			blkinfo.FontWeight = FontWeights.Bold;
			blkinfo.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(blkinfo, n-1);
			Grid.SetRowSpan(blkinfo, 2);
			Grid.SetColumn(blkinfo,0);
			Grid.SetColumnSpan(blkinfo, 7);
			blkinfo.HorizontalAlignment = HorizontalAlignment.Center;
			blkinfo.VerticalAlignment = VerticalAlignment.Center;
			blkinfo.Text = _sTitle;
			grdinfo.Children.Add(blkinfo);

			int iWR = 0;

			// Astronomy is created here only when it is null; otherwise the existing instance is
			// reused.
			Panchang p1 = new Panchang();
			DtType dt = new DtType();
			if(Astronomy == null){Astronomy = new DallaRa.Astronomy();}		
			string strFDl = "";
			
			TmType T2 = new TmType();
			
			// The current ayanamsa index is saved and forced to 7 for the report call; it is put
			// back only at the method's last line, so the forced value stays in effect while every
			// cell is built.
			byte sp_ay_save_p	= DallaRa.GlobalFunction.OptAyanamsaIndex;
			DallaRa.GlobalFunction.OptAyanamsaIndex = (byte)7;

			// Runs once, since Latitudes holds one entry; i selects the matching entry of each
			// header array.
			for(int i=0;i<1;i++)
			{
				
				// Rows 2 and 3 get a fixed height of 16×ScaleY and carry the location header;
				// after these two adds n is 3.
				grdinfo.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
				n++;	
				grdinfo.RowDefinitions[n].Height = new System.Windows.GridLength(16d*ScaleY);
				
				grdinfo.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
				n++;	
				grdinfo.RowDefinitions[n].Height = new System.Windows.GridLength(16d*ScaleY);
				
				blkinfo = new TextBlock();
				blkinfo.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(blkinfo, n-1);
				Grid.SetRowSpan(blkinfo, 2);
				Grid.SetColumn(blkinfo,0);
				Grid.SetColumnSpan(blkinfo, 7);
				blkinfo.HorizontalAlignment = HorizontalAlignment.Center;
				blkinfo.VerticalAlignment = VerticalAlignment.Center;

				
				Run infolbl = new Run();
				// Element 7 of the expanded lBirthDetails resource is the leading label, so that
				// expansion must yield at least eight segments.
				infolbl.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
				infolbl.FontFamily = Fonts.TextFamily11;
				infolbl.FontSize = TitleFontSize2;
				infolbl.FontWeight = FontWeights.Bold;
				blkinfo.Inlines.Add(infolbl);

				Run infomsg = new Run();
				infomsg.Text = " " + _LagnaArr1[i] + " ";
				infomsg.FontFamily = Fonts.TextFamily25;
				// Types 0 and 11 show the latitude text at TitleFontSize2; the others shrink it by
				// 4, so 12 becomes 8.
				if(ChartType == 0 || ChartType == 11)
				{
					infomsg.FontSize = TitleFontSize2;
				}
				else
				{
					infomsg.FontSize = (double)(TitleFontSize2-4);
				}
					
				infomsg.FontWeight = FontWeights.Bold;
				blkinfo.Inlines.Add(infomsg);

				Run infomsg2 = new Run();
				// The direction is read from the table's own latitude.
				SetClass hdrSet = new SetClass();
				hdrSet.Latitude.StrToLatLongType(Latitudes[i]);
				// The parsed direction is mapped through DirectionLbl to an index into the
				// expanded DirectionLabelsFullNm list.
				infomsg2.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(hdrSet.Latitude.Direction)];
				infomsg2.FontFamily = Fonts.TextFamily11;
				infomsg2.FontSize = TitleFontSize2;
				infomsg2.FontWeight = FontWeights.Bold;
				blkinfo.Inlines.Add(infomsg2);
				
				// An empty entry in a place array skips its run, so the header can end right after
				// the direction label.
				if(_LagnaArr2[i]!="")
				{
					infomsg2 = new Run();
					infomsg2.Text = _sLatLabel + " " + _LagnaArr2[i];
					infomsg2.FontFamily = Fonts.TextFamily11;
					infomsg2.FontSize = TitleFontSize2;
					infomsg2.FontWeight = FontWeights.Bold;
					blkinfo.Inlines.Add(infomsg2);
				}
				if (_LagnaArr3[i]!="")
				{
					infomsg2 = new Run();
					infomsg2.Text = " " +_LagnaArr3[i];
					infomsg2.FontFamily = Fonts.TextFamily11;
					// The bracketed note is one size below SmallFontSize2 for types 0 and 11 and
					// one above it for the others.
					if(ChartType == 0 || ChartType == 11)
					{
						infomsg2.FontSize = (double)(SmallFontSize2 - 1);
					}
					else
					{
						infomsg2.FontSize = (double)(SmallFontSize2 + 1);
					}	
					blkinfo.Inlines.Add(infomsg2);
				}

				grdinfo.Children.Add(blkinfo);
				// A thin rule along the bottom of row 3 separates the header from the table body.
				Border brder20003 = new Border();
				brder20003.BorderThickness = new System.Windows.Thickness(0d,0.25d,0d,0d);
				brder20003.CornerRadius = new CornerRadius(BorderRadius);
				brder20003.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				brder20003.HorizontalAlignment = HorizontalAlignment.Stretch;
				brder20003.VerticalAlignment = VerticalAlignment.Bottom;
				
				Grid.SetRow(brder20003, n);
				Grid.SetColumn(brder20003,0);
				Grid.SetColumnSpan(brder20003, 7);
				grdinfo.Children.Add(brder20003);

				#region kundali data
				// Three short labels form the subheading of every block when ChartType is not 0.
				string[] t3rr = new string[3] {
						"jk",
						"d",
						"fo"
					};

				// All 32 body rows (4 through 35) are added up front because six columns write
				// into the same rows; each column fills four blocks of eight rows: one hour row,
				// one subheading row and six value rows.
				for (int iRow = 0; iRow <  32; iRow++)
				{
					grdinfo.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
					
				}
					
				// n becomes 4, the first body row, and iWR keeps it so every column can restart
				// there.
				n+=1;
				iWR = n;
									
				blkinfo = new TextBlock();
				blkinfo.FontSize = (double)(SmallFontSize2);
				blkinfo.FontFamily = Fonts.TextFamily06;
				blkinfo.FontWeight = FontWeights.Bold;
				blkinfo.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(blkinfo, n);
				Grid.SetColumn(blkinfo,0);
				blkinfo.HorizontalAlignment = HorizontalAlignment.Center;
				blkinfo.VerticalAlignment = VerticalAlignment.Center;
				// The first body row of column 0 carries element 1 of the expanded PanchHMS
				// resource as that column's heading.
				blkinfo.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
				grdinfo.Children.Add(blkinfo);
				
				SetClass obj1= new SetClass();
				
				// default for sadhaya lagna
				obj1.DOB.StrToDtType("01/01/2001");
				obj1.TOB.StrToTmType("00:00:00");
				obj1.Latitude.StrToLatLongType("00:00N");
				obj1.Longitude.StrToLatLongType("82:30E");
				obj1.Zone.StrToLatLongType("82:30E");
				obj1.City = "Delhi";
				obj1.Country = "India";
				obj1.TCor = 0;
				
				// The table's latitude overrides the default only after the defaults are set, so
				// the fixed date, time, longitude and zone remain.
				obj1.Latitude.StrToLatLongType(Latitudes[i]);
				
				// ActiveSet is replaced by obj1 before Astronomy.SetAstroData runs and still
				// points at obj1 when the method returns.
				DallaRa.GlobalFunction.ActiveSet = null;
				DallaRa.GlobalFunction.ActiveSet = obj1;
				
				Astronomy.SetAstroData();
				
				// dt is filled from obj1's date by a string round trip, so the report receives
				// 01/01/2001.
				dt.StrToDtType(obj1.DOB.DateToStr());
				
				int iYT = 0;
				double[] _Sidearr = null;
				double[] _t2rr = null;
				// Both returned arrays are read through the single counter iYT: _t2rr supplies
				// every value cell in order, while _Sidearr is read only at each block's start, at
				// iYT = 0, 6, 12 and so on up to 138; six columns × four blocks × six rows use 144
				// entries of _t2rr.
				p1.CallAscTableReportForPrint(dt, out _Sidearr, out _t2rr);
				
				// Columns 1 to 6 are filled one after another, each walking down from row iWR; iYT
				// keeps counting across columns, so column 2 starts at entry 24.
				for(int iXL = 1; iXL < 7;iXL++)
				{
					n = iWR;

					jubin = iXL;

					// Each pass builds one block of eight rows; blocks start at rows 4, 12, 20 and
					// 28.
					for(int iCT =0;iCT < 4; iCT++)
					{
						blkinfo = new TextBlock();
						blkinfo.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
						Grid.SetRow(blkinfo, n);
						Grid.SetColumn(blkinfo,jubin);
						blkinfo.HorizontalAlignment = HorizontalAlignment.Center;
						blkinfo.VerticalAlignment = VerticalAlignment.Center;
						// The heading value is formatted, parsed back into T2, and only its Hour
						// is shown, followed by TimeUnitLabels[0] in the smaller font.
						strFDl = calc.FormatMinuteSecondRounded(_Sidearr[iYT]);
						T2.StrToTmType(strFDl);
						Run infoh = new Run(T2.Hour.ToString()+" ");
						infoh.FontSize = (double)CellFontSize;
						infoh.FontWeight = FontWeights.Bold;
						infoh.FontFamily = Fonts.TextFamily25;
						blkinfo.Inlines.Add(infoh);
						Run infomnt = new Run();
						infomnt.Text = TimeUnitLabels[0];
						infomnt.FontSize = SmallFontSize2;
						infomnt.FontWeight = FontWeights.Bold;
						infomnt.FontFamily = Fonts.TextFamily05;
						blkinfo.Inlines.Add(infomnt);
						
						grdinfo.Children.Add(blkinfo);
						Border brder2 = new Border();
						brder2.BorderThickness = new System.Windows.Thickness(0d,0.25d,0d,0d);
						brder2.CornerRadius = new CornerRadius(BorderRadius);
						brder2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						brder2.HorizontalAlignment = HorizontalAlignment.Stretch;
						// The heading row gets rules on both its top and its bottom edge, spanning
						// all seven columns.
						brder2.VerticalAlignment = VerticalAlignment.Top;
						
						Grid.SetRow(brder2,n);
						Grid.SetColumn(brder2,0);
						Grid.SetColumnSpan(brder2, 7);
						grdinfo.Children.Add(brder2);
						Border brder20001 = new Border();
						brder20001.BorderThickness = new System.Windows.Thickness(0d,0.25d,0d,0d);
						brder20001.CornerRadius = new CornerRadius(BorderRadius);
						brder20001.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						brder20001.HorizontalAlignment = HorizontalAlignment.Stretch;
						brder20001.VerticalAlignment = VerticalAlignment.Bottom;
						
						Grid.SetRow(brder20001, n);
						Grid.SetColumn(brder20001,0);
						Grid.SetColumnSpan(brder20001, 7);
						grdinfo.Children.Add(brder20001);
						
						// n now points at the block's subheading row.
						n = n + 1;

						// For ChartType 0 the subheading reads s : followed by a half-size
						// superscript o, then : and a half-size superscript apostrophe; with
						// CellFontSize 10 the superscripts are size 5.
						if(ChartType ==0)
						{
							blkinfo = new TextBlock();
							blkinfo.FontSize = (double)(CellFontSize);
							blkinfo.FontFamily = Fonts.TextFamily25;
							blkinfo.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
							Grid.SetRow(blkinfo, n);
							Grid.SetColumn(blkinfo,jubin);
							blkinfo.HorizontalAlignment = HorizontalAlignment.Center;
							blkinfo.VerticalAlignment = VerticalAlignment.Center;
							
							Run infoq = new Run("s  :  ");
							infoq.BaselineAlignment = System.Windows.BaselineAlignment.Center;
							infoq.FontSize = (double)(CellFontSize);
							infoq.FontWeight = FontWeights.Bold;
							infoq.FontFamily = Fonts.TextFamily25;
							
							blkinfo.Inlines.Add(infoq);
							Run infoq2 = new Run("o");
							infoq2.BaselineAlignment =System.Windows.BaselineAlignment.Superscript;
							infoq2.FontSize = CellFontSize * 0.5;
							infoq2.FontWeight = FontWeights.Bold ;
							infoq2.FontFamily = Fonts.TextFamily25;
							
							blkinfo.Inlines.Add(infoq2);
							Run infoq3 = new Run("  :  ");
							infoq3.BaselineAlignment = System.Windows.BaselineAlignment.Center;
							infoq3.FontSize = (double)(CellFontSize);
							infoq3.FontWeight = FontWeights.Bold;
							infoq3.FontFamily = Fonts.TextFamily25;
							blkinfo.Inlines.Add(infoq3);
							Run infoq4 = new Run("'");
							infoq4.BaselineAlignment =System.Windows.BaselineAlignment.Superscript;
							infoq4.FontSize = CellFontSize*0.5;
							infoq4.FontWeight = FontWeights.Bold;
							infoq4.FontFamily = Fonts.TextFamily25;
							blkinfo.Inlines.Add(infoq4);

							grdinfo.Children.Add(blkinfo);
						}
						else
						{
							// Other types show the three t3rr labels in TextFamily06 at
							// SmallFontSize2-1, joined by colons one size below CellFontSize.
							blkinfo = new TextBlock();	
							blkinfo.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
							Grid.SetRow(blkinfo, n);
							Grid.SetColumn(blkinfo,jubin);
							blkinfo.HorizontalAlignment = HorizontalAlignment.Center;
							blkinfo.VerticalAlignment = VerticalAlignment.Center;
							
							Run lbl20 = new Run();
							lbl20.Text = t3rr[0] ;
							lbl20.FontSize = (double)(SmallFontSize2-1);
							lbl20.FontWeight = FontWeights.Bold;
							lbl20.FontFamily = Fonts.TextFamily06;
							blkinfo.Inlines.Add(lbl20);
							
							
							Run lbl23 = new Run(" : ");
							lbl23.FontSize = (double)(CellFontSize-1);
							lbl23.FontWeight = FontWeights.Bold;
							lbl23.FontFamily = Fonts.TextFamily25;
							blkinfo.Inlines.Add(lbl23);
							Run lbl21 = new Run();
							lbl21.Text = t3rr[1];
							lbl21.FontSize = (double)(SmallFontSize2-1);
							lbl21.FontWeight = FontWeights.Bold;
							lbl21.FontFamily = Fonts.TextFamily06;
							blkinfo.Inlines.Add(lbl21);
							
							Run lbl24 = new Run(" : ");
							lbl24.FontSize = (double)(CellFontSize-1);
							lbl24.FontWeight = FontWeights.Bold;
							lbl24.FontFamily = Fonts.TextFamily25;
							blkinfo.Inlines.Add(lbl24);
							Run lbl22 = new Run();
							lbl22.Text = t3rr[2];
							lbl22.FontSize = (double)(SmallFontSize2-1);
							lbl22.FontWeight = FontWeights.Bold;
							lbl22.FontFamily = Fonts.TextFamily06;
							blkinfo.Inlines.Add(lbl22);

							grdinfo.Children.Add(blkinfo);
						}
						#region panchang

						// Six value rows follow the subheading; n is advanced first, so for the
						// block at row 4 they land on rows 6 to 11.
						for (int iRow = 0; iRow <  6; iRow++)
						{

							n = n + 1;
							// Row labels go into column 0 only while column 1 is filled, so each
							// appears once: 00, 10, 20, 30, 40 and 50, padded to two digits by D2.
							if(jubin ==1)
							{
								blkinfo = new TextBlock();
								blkinfo.FontSize = CellFontSize;
								blkinfo.FontFamily = Fonts.TextFamily25;
								blkinfo.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
								Grid.SetRow(blkinfo, n);
								Grid.SetColumn(blkinfo,0);
								blkinfo.HorizontalAlignment = HorizontalAlignment.Center;
								blkinfo.VerticalAlignment = VerticalAlignment.Center;
								blkinfo.Text = string.Format("{0:D2}",(iRow*10));
								grdinfo.Children.Add(blkinfo);

							}
							// Each value cell consumes the next _t2rr entry; iYT advances only
							// here, which is why the next block's heading reads _Sidearr six
							// entries further on.
							strFDl = calc.FormatZodiacPosition(_t2rr[iYT]);
							iYT++;

							blkinfo = new TextBlock();
							blkinfo.FontSize = CellFontSize;
							blkinfo.FontFamily = Fonts.TextFamily25;
							blkinfo.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							Grid.SetRow(blkinfo, n);
							Grid.SetColumn(blkinfo,jubin);
							blkinfo.HorizontalAlignment = HorizontalAlignment.Center;
							blkinfo.VerticalAlignment = VerticalAlignment.Center;
							blkinfo.Text = strFDl;
							grdinfo.Children.Add(blkinfo);

						}

						#endregion panchang
						// Steps past the last value row so the next block begins eight rows after
						// this one; after four blocks n is 36.
						n = n + 1;
					}

					// The right-edge rule for column 0 is added once, along with column 1, over
					// the same span as the data-column rules.
					if(jubin == 1)
					{
						Border brder = new Border();
						brder.BorderThickness = new System.Windows.Thickness(0.25d,0.0d,0d,0d);
						brder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						brder.HorizontalAlignment = HorizontalAlignment.Right;
						brder.VerticalAlignment = VerticalAlignment.Stretch;
						Grid.SetRow(brder, iWR);
						Grid.SetColumn(brder,0);
						// The span n - iWR is 32 rows, covering rows 4 through 35.
						Grid.SetRowSpan(brder, n - iWR);
						grdinfo.Children.Add(brder);
					}
					Border brder1 = new Border();
					brder1.BorderThickness = new System.Windows.Thickness(0.25d,0.0d,0d,0d);
					brder1.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
					brder1.HorizontalAlignment = HorizontalAlignment.Right;
					brder1.VerticalAlignment = VerticalAlignment.Stretch;
					Grid.SetRow(brder1, iWR);
					Grid.SetColumn(brder1,jubin);
					Grid.SetRowSpan(brder1, n - iWR);
					grdinfo.Children.Add(brder1);
			
				}
				#endregion kundali data
			}

			
			// Heavier 0.5 rules close the table: one on top of row 2, above the location header,
			// and one at the bottom of row n+1.
			Border brder200 = new Border();
			brder200.BorderThickness = new System.Windows.Thickness(0d,0.5d,0d,0d);
			brder200.CornerRadius = new CornerRadius(BorderRadius);
			brder200.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			brder200.HorizontalAlignment = HorizontalAlignment.Stretch;
			brder200.VerticalAlignment = VerticalAlignment.Top;
			
			Grid.SetRow(brder200, 2);
			Grid.SetColumn(brder200,0);
			Grid.SetColumnSpan(brder200, 7);
			grdinfo.Children.Add(brder200);

			Border brder201 = new Border();
			brder201.BorderThickness = new System.Windows.Thickness(0d,0.5d,0d,0.5);
			brder201.CornerRadius = new CornerRadius(BorderRadius);
			brder201.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			brder201.HorizontalAlignment = HorizontalAlignment.Stretch;
			brder201.VerticalAlignment = VerticalAlignment.Bottom;
			
			Grid.SetRow(brder201, n+1);
			Grid.SetColumn(brder201,0);
			Grid.SetColumnSpan(brder201, 7);
			grdinfo.Children.Add(brder201);
			
			// Left and right side rules starting at row 2 are added only when BordersEnabled is
			// false.
			if(!BordersEnabled)
			{
				Border brder22 = new Border();
				brder22.BorderThickness = new System.Windows.Thickness(0.5d,0,0.5d,0);
				brder22.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				brder22.HorizontalAlignment = HorizontalAlignment.Left;
				brder22.VerticalAlignment = VerticalAlignment.Stretch;
				
				Grid.SetRow(brder22, 2);
				Grid.SetColumn(brder22,0);
				Grid.SetRowSpan(brder22, n+1);
				grdinfo.Children.Add(brder22);

				Border brder23 = new Border();
				brder23.BorderThickness = new System.Windows.Thickness(0.5d,0,0.5d,0);
				brder23.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				brder23.HorizontalAlignment = HorizontalAlignment.Right;
				brder23.VerticalAlignment = VerticalAlignment.Stretch;
				
				Grid.SetRow(brder23, 2);
				Grid.SetColumn(brder23,14);
				Grid.SetRowSpan(brder23, n+1);
				grdinfo.Children.Add(brder23);

				
			}
			Border brder3 = new Border();
			// The outer border gets a visible outline only when BordersEnabled is set; otherwise the
			// side rules above frame the table.
			if(BordersEnabled)
				{
					brder3.BorderThickness = new System.Windows.Thickness(1d,1d,1d,1d);
					brder3.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
					brder3.CornerRadius = new CornerRadius(BorderRadius);
				}

			// ipscnt is handed to the rule helpers both as is and as ipscnt+1.
			int ipscnt = 9;

			// These helpers receive grdinfo by reference after all cells and borders are in place
			// and before it is wrapped.
			AddVerticalRules(ref grdinfo,4,n+1,ipscnt);
			AddRowRules(ref grdinfo,new int[] {1,2,3},ipscnt+1,3);
			AddRangeRowRules(ref grdinfo,5,ipscnt+1,n);
			AddVerticalRulesAt(ref grdinfo,3,new int[] {17,20,23},1);

			// Nesting order: grdinfo inside brder3, brder3 inside the Viewbox, the Viewbox inside
			// outerGrid, and outerGrid on Page.
			brder3.Child = grdinfo;
			vb.Child = brder3;
			outerGrid.Children.Add(vb);
			Page.Children.Add(outerGrid);
			// Restoring the saved index last keeps the forced value 7 from outliving this page
			// build.
			DallaRa.GlobalFunction.OptAyanamsaIndex = sp_ay_save_p;
		}
		#endregion
	}
}
