/*
 * Builds two printed pages of a fifty-year table. Each row is one year from StartYear onward, and
 * its cells hold dates read from one database row per year, set under month and half-month
 * headings. BuildPanchangPage8 fills two 14-column grids in step: the first takes the year column
 * and the first thirteen date cells of each year, and the second takes the remaining cells, so a
 * year sits on the same row index in both. The method relies on shared state: the scale fields set
 * by ComputeScale, ChartType, the GlobalState colour scheme and the page counters. The first grid
 * is emitted through PrintChartPage before StartPage opens the page that receives the second grid,
 * unless the page limit returns first.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

using System.Text;
using DallaRa;
using System.Printing;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Microsoft.VisualBasic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Only as1 and by shape the table: they feed ComputeScale and size every grid as
        /// as1*WidthScale by by*HeightScale, while b, p, e and s only become margins. Both grids
        /// share one row layout: rows 0-1 hold the title, row 2 the location line, row 3 the month
        /// names, row 4 the half-month names, and rows 5 to 54 the fifty years.
        /// </summary>
        private void BuildPanchangPage8(double b, double e, double p, double s, double as1, double by)
		{
			double addTop = b;
			double addBottom = e;
			double addRight = s;
            

			// ComputeScale has to run before the lines below that read ScaleX and ScaleY. The same
			// three calls are repeated before the second page is built.
			StartPage();
            BaseOffset = 0;
            ComputeScale(as1, by);
			double pLt=ScaleHorizontal(addTop);
			double pBl=ScaleVertical(p);
			double ratio=ScaleX;
			// ratio feeds only the font sizes. The column widths below use ScaleX directly,
			// so they keep growing past ScaleY while the text stops.
			if(ScaleX>ScaleY)
			{
				ratio=ScaleY;
			}
            // Chart types 0 and 11 take the second set of bases, the same split used for LocInfo
            // further down. Each size is truncated by the int cast: with a base plus Padding of 12
            // and a ratio of 0.95, 11.4 becomes 11.
            if (ChartType != 0 && ChartType != 11)
			{
				 SmallFontSize2=(int)((BaseSize+Padding)*ratio);
				 TitleFontSize=(int)((TitleFontBase+Padding)*ratio);
				 TitleFontSize2=(int)((BaseSize-1)*ratio);
				 CellFontSize=(int)((BaseSize-3+Padding)*ratio);
			}
			else
			{
				 SmallFontSize2=(int)((BaseSize-2+Padding)*ratio);
				 TitleFontSize=(int)((HeaderFontBase-1)*ratio);
				 TitleFontSize2=(int)((TitleBaseSize-1)*ratio);
				 CellFontSize=(int)((ValueBaseSize-2+Padding)*ratio);
			}
			Panchang rs9 = new Panchang();
			DtType dt = default(DtType);
			// StartYear is truncated to an int and becomes 1 January of that year. DateTime throws
			// for years outside 1 to 9999, and the later yearstart_date, built from dt.Year-1,
			// needs StartYear to be at least 2.
			DateTime DtPanchEkadashi = new DateTime((int)StartYear,1,1);
			dt.Day=DtPanchEkadashi.Day;
			dt.Month=DtPanchEkadashi.Month;
			dt.Year=DtPanchEkadashi.Year;
			
			
			// This grid goes on the first page. It gets the title, the headers, every year label
			// and the first thirteen date cells of each year.
			Grid InGrid2_actenekadashiRpt = new Grid();
			InGrid2_actenekadashiRpt.Width=as1 * WidthScale;
			InGrid2_actenekadashiRpt.Height=by * HeightScale ;
			// Both grids get the same 14 columns: column 0 for the year at 42 units and columns 1
			// to 13 at 46 units, all times ScaleX. The cell loop and every border index
			// assume exactly 14.
			ColumnDefinition _tt9=new ColumnDefinition(); _tt9.Width= new GridLength(42 * ScaleX); InGrid2_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid2_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid2_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid2_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid2_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid2_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid2_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid2_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid2_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid2_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid2_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid2_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid2_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid2_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			
			// The second-page grid gets exactly the same column widths, so a given column index
			// lines up across both printed pages.
			Grid InGrid1_actenekadashiRpt = new Grid();
			InGrid1_actenekadashiRpt.Width=as1 * WidthScale;
			InGrid1_actenekadashiRpt.Height=by * HeightScale;
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(42 * ScaleX); InGrid1_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid1_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid1_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid1_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid1_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid1_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid1_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid1_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid1_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid1_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid1_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid1_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid1_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			_tt9=new ColumnDefinition(); _tt9.Width= new GridLength(46 * ScaleX); InGrid1_actenekadashiRpt.ColumnDefinitions.Add(_tt9);
			
			// Despite their names, col and col2 count rows. They start at -1 and are incremented
			// once per RowDefinition added, so each holds the index of the last row created in its
			// grid.
			int col=-1;
			int col2=-1;
			// A single-cell container that carries the page margins and a fixed size. It holds the
			// Viewbox that scales the bordered table.
			Grid cover_parentGrid = new Grid();
			
			cover_parentGrid.RowDefinitions.Add(new RowDefinition());
			cover_parentGrid.ColumnDefinitions.Add(new ColumnDefinition());
			
			Viewbox Viewbox1=new Viewbox();
			// Thickness runs left, top, right, bottom. pLt (from b through ScaleHorizontal) is the left
			// margin, pBl (from p through ScaleVertical) the top, e the right and s the bottom.
			cover_parentGrid.Margin = new Thickness (pLt, pBl, addBottom, addRight);
			cover_parentGrid.Width=as1 * WidthScale;
			cover_parentGrid.Height=by * HeightScale ;
			cover_parentGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(Viewbox1,0);
			Grid.SetColumn(Viewbox1,0);
			Viewbox1.HorizontalAlignment = HorizontalAlignment.Left;
			// With Stretch.Fill the Viewbox scales its child separately in each direction to fill
			// the cover grid, so the fixed 42/46-unit column widths act as proportions of the
			// final width.
			Viewbox1.Stretch=Stretch.Fill;
			
			
			// Two rows are added before the title so that it can sit at row col-1, which is 0, and
			// span both rows, giving it twice the height of a single row.
			InGrid2_actenekadashiRpt.RowDefinitions.Add(new RowDefinition());
			col=col+1;
			InGrid2_actenekadashiRpt.RowDefinitions.Add(new RowDefinition());
			col=col+1;
			
			
			TextBlock t12=new TextBlock();
			t12.HorizontalAlignment=HorizontalAlignment.Center;
			t12.VerticalAlignment=VerticalAlignment.Center;
			t12.Margin = new Thickness (paddingValueLeft,0,paddingValueRight , 0);
			Grid.SetRow(t12,col-1);
			Grid.SetRowSpan(t12,2);
			Grid.SetColumn(t12,0);
			Grid.SetColumnSpan(t12,14);
			
			
			
			// Chart type 1 builds the title from five runs. Text segments use FnSwamiB at
			// TitleFontSize, and the two years use Font18 three points smaller. The second year is
			// dt.Year+49, so a StartYear of 2001 prints the range 2001 to 2050, covering the fifty
			// data rows.
			if(ChartType==1)
			{
				Run run13_EkadashiRpt = new Run();
				run13_EkadashiRpt.FontSize = TitleFontSize;
				run13_EkadashiRpt.FontWeight = FontWeights.Bold;
				run13_EkadashiRpt.FontFamily = Fonts.FnSwamiB;
				run13_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				run13_EkadashiRpt.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnJainRpt"), ref LanguageResources)[2]+ " "+ Separator + " "+ GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3]+ " ";
				t12.Inlines.Add(run13_EkadashiRpt);
				run13_EkadashiRpt = new Run();
				run13_EkadashiRpt.FontSize = TitleFontSize-3;
				run13_EkadashiRpt.FontWeight = FontWeights.Bold;
				run13_EkadashiRpt.FontFamily = Fonts.Font18;
				run13_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				run13_EkadashiRpt.Text=dt.Year.ToString()+" ";
				t12.Inlines.Add(run13_EkadashiRpt);
				run13_EkadashiRpt = new Run();
				run13_EkadashiRpt.FontSize = TitleFontSize;
				run13_EkadashiRpt.FontWeight = FontWeights.Bold;
				run13_EkadashiRpt.FontFamily = Fonts.FnSwamiB;
				run13_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				run13_EkadashiRpt.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5]+" ";
				t12.Inlines.Add(run13_EkadashiRpt);
				run13_EkadashiRpt = new Run();
				run13_EkadashiRpt.FontSize = TitleFontSize-3;
				run13_EkadashiRpt.FontWeight = FontWeights.Bold;
				run13_EkadashiRpt.FontFamily = Fonts.Font18;
				run13_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				run13_EkadashiRpt.Text=(dt.Year+49).ToString()+ " ";
				t12.Inlines.Add(run13_EkadashiRpt);
				run13_EkadashiRpt = new Run();
				run13_EkadashiRpt.FontSize = TitleFontSize;
				run13_EkadashiRpt.FontWeight = FontWeights.Bold;
				run13_EkadashiRpt.FontFamily = Fonts.FnSwamiB;
				run13_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				run13_EkadashiRpt.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4]+" "+GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
				t12.Inlines.Add(run13_EkadashiRpt);
				InGrid2_actenekadashiRpt.Children.Add(t12);
			}
			else
			{
				// Every other chart type gets one run at TitleFontSize2, with both years
				// concatenated into the text.
				Run run13_EkadashiRpt = new Run();
				run13_EkadashiRpt.FontSize = TitleFontSize2;
				run13_EkadashiRpt.FontWeight = FontWeights.Bold;
				run13_EkadashiRpt.FontFamily = Fonts.FnSwamiB;
				run13_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				run13_EkadashiRpt.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnJainRpt"), ref LanguageResources)[2]+" - "
				+GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8]+ " "
				+GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3]+ " "
				+dt.Year+" "+GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9]+" "
				+(dt.Year+49);
				t12.Inlines.Add(run13_EkadashiRpt);
				InGrid2_actenekadashiRpt.Children.Add(t12);
			}
			
			// The second grid repeats the same two title rows. Its title differs only in using
			// segment 3 of PrnJainRpt where the first page uses segment 2.
			InGrid1_actenekadashiRpt.RowDefinitions.Add(new RowDefinition());
			col2=col2+1;
			InGrid1_actenekadashiRpt.RowDefinitions.Add(new RowDefinition());
			col2=col2+1;
			
			TextBlock t2=new TextBlock();
			t2.HorizontalAlignment=HorizontalAlignment.Center;
			t2.VerticalAlignment=VerticalAlignment.Center;
			t2.Margin = new Thickness (paddingValueLeft,0,paddingValueRight , 0);
			Grid.SetRow(t2,col2-1);
			Grid.SetRowSpan(t2,2);
			Grid.SetColumn(t2,0);
			Grid.SetColumnSpan(t2,14);
			if(ChartType==1)
			{
				Run run14_EkadashiRpt = new Run();
				run14_EkadashiRpt.FontSize = TitleFontSize;
				run14_EkadashiRpt.FontWeight = FontWeights.Bold;
				run14_EkadashiRpt.FontFamily = Fonts.FnSwamiB;
				run14_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				run14_EkadashiRpt.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnJainRpt"), ref LanguageResources)[3]+ " "+Separator+" "+GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3]+" ";
				t2.Inlines.Add(run14_EkadashiRpt);
				run14_EkadashiRpt = new Run();
				run14_EkadashiRpt.FontSize = TitleFontSize-3;
				run14_EkadashiRpt.FontWeight = FontWeights.Bold;
				run14_EkadashiRpt.FontFamily = Fonts.Font18;
				run14_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				run14_EkadashiRpt.Text=dt.Year.ToString()+" ";
				t2.Inlines.Add(run14_EkadashiRpt);
				run14_EkadashiRpt = new Run();
				run14_EkadashiRpt.FontSize = TitleFontSize;
				run14_EkadashiRpt.FontWeight = FontWeights.Bold;
				run14_EkadashiRpt.FontFamily = Fonts.FnSwamiB;
				run14_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				run14_EkadashiRpt.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5]+" ";
				t2.Inlines.Add(run14_EkadashiRpt);
				run14_EkadashiRpt = new Run();
				run14_EkadashiRpt.FontSize = TitleFontSize-3;
				run14_EkadashiRpt.FontWeight = FontWeights.Bold;
				run14_EkadashiRpt.FontFamily = Fonts.Font18;
				run14_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				run14_EkadashiRpt.Text=(dt.Year+49).ToString()+" ";
				t2.Inlines.Add(run14_EkadashiRpt);
				run14_EkadashiRpt = new Run();
				run14_EkadashiRpt.FontSize = TitleFontSize;
				run14_EkadashiRpt.FontWeight = FontWeights.Bold;
				run14_EkadashiRpt.FontFamily = Fonts.FnSwamiB;
				run14_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				run14_EkadashiRpt.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4]+" "+GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
				t2.Inlines.Add(run14_EkadashiRpt);
				InGrid1_actenekadashiRpt.Children.Add(t2);
			}
			else
			{
				Run run14_EkadashiRpt = new Run();
				run14_EkadashiRpt.FontSize = TitleFontSize2;
				run14_EkadashiRpt.FontWeight = FontWeights.Bold;
				run14_EkadashiRpt.FontFamily = Fonts.FnSwamiB;
				run14_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				run14_EkadashiRpt.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnJainRpt"), ref LanguageResources)[3]+" - "+GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8]+ " "+GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3]+ " "+dt.Year+" "+GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9]+" "+(dt.Year+49);
				t2.Inlines.Add(run14_EkadashiRpt);
				InGrid1_actenekadashiRpt.Children.Add(t2);
			}
            // LocInfo is chosen by the same ChartType test as the font sizes. The two literals are
            // printed as they stand.
            string LocInfo = "Delhi";
			if(ChartType!=0 && ChartType!=11)
			{
				 LocInfo = "fnYyh";
			}
			
			// Row 2 is the location line. It spans all 14 columns, and its runs alternate between
			// NAKSH at SmallFontSize2 for words and Font18 at CellFontSize for figures.
			InGrid2_actenekadashiRpt.RowDefinitions.Add(new RowDefinition());
			col=col+1;
			TextBlock t13=new TextBlock();
			t13.HorizontalAlignment=HorizontalAlignment.Center;
			t13.VerticalAlignment=VerticalAlignment.Center;
			Grid.SetRow(t13,col);
			Grid.SetColumn(t13,0);
			Grid.SetColumnSpan(t13,14);
			Run run15_EkadashiRpt = new Run();
			run15_EkadashiRpt.FontSize = SmallFontSize2 ;
			run15_EkadashiRpt.FontWeight = FontWeights.Bold;
			run15_EkadashiRpt.FontFamily = Fonts.NAKSH;
			run15_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			run15_EkadashiRpt.Text=LocInfo+ separatorText + " "+GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
			t13.Inlines.Add(run15_EkadashiRpt);
									
			Run run16_EkadashiRpt = new Run();
			run16_EkadashiRpt.FontSize = CellFontSize ;
			run16_EkadashiRpt.FontWeight = FontWeights.Bold;
			run16_EkadashiRpt.FontFamily = Fonts.Font18;
			run16_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			// These figures are literals. Only the direction words next to them are read from
			// GlobalFunction.ActiveSet, so changing the active location changes those words but
			// not the numbers.
			run16_EkadashiRpt.Text=" : 28:39 ";
			t13.Inlines.Add(run16_EkadashiRpt);
			
			Run run17_EkadashiRpt = new Run();
			run17_EkadashiRpt.FontSize = SmallFontSize2 ;
			run17_EkadashiRpt.FontWeight = FontWeights.Bold;
			run17_EkadashiRpt.FontFamily = Fonts.NAKSH;
			run17_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			// DirectionLbl maps the latitude direction to a number, and after the int cast that
			// number indexes the segments of DirectionLabels.
			run17_EkadashiRpt.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " "+GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
			t13.Inlines.Add(run17_EkadashiRpt );
			
			Run run18_EkadashiRpt = new Run();
			run18_EkadashiRpt.FontSize = CellFontSize ;
			run18_EkadashiRpt.FontWeight = FontWeights.Bold;
			run18_EkadashiRpt.FontFamily = Fonts.Font18;
			run18_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			run18_EkadashiRpt.Text=" : 77:13 ";
			t13.Inlines.Add(run18_EkadashiRpt);
				
			Run run19_EkadashiRpt = new Run();
			run19_EkadashiRpt.FontSize = SmallFontSize2 ;
			run19_EkadashiRpt.FontWeight = FontWeights.Bold;
			run19_EkadashiRpt.FontFamily = Fonts.NAKSH;
			run19_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			run19_EkadashiRpt.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] ;
			t13.Inlines.Add(run19_EkadashiRpt );
			InGrid2_actenekadashiRpt.Children.Add(t13);
			
			// The second page repeats the location line exactly, in the same row 2.
			InGrid1_actenekadashiRpt.RowDefinitions.Add(new RowDefinition());
			col2=col2+1;
			TextBlock t17=new TextBlock();
			t17.HorizontalAlignment=HorizontalAlignment.Center;
			t17.VerticalAlignment=VerticalAlignment.Center;
			Grid.SetRow(t17,col2);
			Grid.SetColumn(t17,0);
			Grid.SetColumnSpan(t17,14);
			Run run29_EkadashiRpt = new Run();
			run29_EkadashiRpt.FontSize = SmallFontSize2 ;
			run29_EkadashiRpt.FontWeight = FontWeights.Bold;
			run29_EkadashiRpt.FontFamily = Fonts.NAKSH;
			run29_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			run29_EkadashiRpt.Text=LocInfo+ separatorText +" "+GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
			t17.Inlines.Add(run29_EkadashiRpt);
			
			Run run30_EkadashiRpt = new Run();
			run30_EkadashiRpt.FontSize = CellFontSize ;
			run30_EkadashiRpt.FontWeight = FontWeights.Bold;
			run30_EkadashiRpt.FontFamily = Fonts.Font18;
			run30_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			run30_EkadashiRpt.Text=" : 28:39 ";
			t17.Inlines.Add(run30_EkadashiRpt);
			
			Run run31_EkadashiRpt = new Run();
			run31_EkadashiRpt.FontSize = SmallFontSize2 ;
			run31_EkadashiRpt.FontWeight = FontWeights.Bold;
			run31_EkadashiRpt.FontFamily = Fonts.NAKSH;
			run31_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			run31_EkadashiRpt.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " "+GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
			t17.Inlines.Add(run31_EkadashiRpt );
			
			Run run32_EkadashiRpt = new Run();
			run32_EkadashiRpt.FontSize = CellFontSize ;
			run32_EkadashiRpt.FontWeight = FontWeights.Bold;
			run32_EkadashiRpt.FontFamily = Fonts.Font18;
			run32_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			run32_EkadashiRpt.Text=" : 77:13 ";
			t17.Inlines.Add(run32_EkadashiRpt);
				
			Run run33_EkadashiRpt = new Run();
			run33_EkadashiRpt.FontSize = SmallFontSize2 ;
			run33_EkadashiRpt.FontWeight = FontWeights.Bold;
			run33_EkadashiRpt.FontFamily = Fonts.NAKSH;
			run33_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			run33_EkadashiRpt.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] ;
			t17.Inlines.Add(run33_EkadashiRpt );
			InGrid1_actenekadashiRpt.Children.Add(t17);
			
			
			// Row 3 holds the month names. Column 0 gets segment 4 of PrnPanchEkadashiRpt as the
			// heading above the year column.
			InGrid2_actenekadashiRpt.RowDefinitions.Add(new RowDefinition());
			col=col+1;
			TextBlock t99=new TextBlock();
			t99.FontSize = SmallFontSize2 ;
			t99.FontWeight = FontWeights.Bold;
			t99.FontFamily = Fonts.NAKSH;
			t99.HorizontalAlignment=HorizontalAlignment.Center;
			t99.VerticalAlignment=VerticalAlignment.Center;
			t99.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			Grid.SetRow(t99,col);
			Grid.SetColumn(t99,0);
			t99.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4];
			InGrid2_actenekadashiRpt.Children.Add(t99);
			
			InGrid1_actenekadashiRpt.RowDefinitions.Add(new RowDefinition());
			col2=col2+1;
			TextBlock t199=new TextBlock();
			t199.FontSize = SmallFontSize2;
			t199.FontWeight = FontWeights.Bold;
			t199.FontFamily = Fonts.NAKSH;
			t199.HorizontalAlignment=HorizontalAlignment.Center;
			t199.VerticalAlignment=VerticalAlignment.Center;
			t199.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			Grid.SetRow(t199,col2);
			Grid.SetColumn(t199,0);
			t199.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4];
			InGrid1_actenekadashiRpt.Children.Add(t199);
			// Month indices count up from 9. Each name spans two columns starting at i*2+1 (1, 3,
			// 5 and so on up to 13), one column per half month. If FloorRemainderFloat returns the
			// floored remainder, the indices 9 to 15 select names 9, 10, 11, 0, 1, 2 and 3.
			int caturuvarsi=9;
			for(int i=0;i<7;i++)
			{
				TextBlock t9=new TextBlock();
				t9.FontSize = SmallFontSize2 ;
				t9.FontWeight = FontWeights.Bold;
				t9.FontFamily = Fonts.NAKSH;
				t9.HorizontalAlignment=HorizontalAlignment.Center;
				t9.VerticalAlignment=VerticalAlignment.Center;
				t9.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				Grid.SetRow(t9,col);
				Grid.SetColumn(t9,i*2+1);
				Grid.SetColumnSpan(t9,2);
				t9.Text=FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(caturuvarsi,12)];
				InGrid2_actenekadashiRpt.Children.Add(t9);
				caturuvarsi=caturuvarsi+1;
			}
			// The second page starts at index 3, which is the month whose first half fills column
			// 13 of page one. It gets column 1 alone because only its second half lands on page
			// two.
			caturuvarsi=3;
			TextBlock t19=new TextBlock();
			t19.FontSize = SmallFontSize2 ;
			t19.FontWeight = FontWeights.Bold;
			t19.FontFamily = Fonts.NAKSH;
			t19.HorizontalAlignment=HorizontalAlignment.Center;
			t19.VerticalAlignment=VerticalAlignment.Center;
			t19.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			Grid.SetRow(t19,col2);
			Grid.SetColumn(t19,1);
			t19.Text=FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(caturuvarsi,12)];
			InGrid1_actenekadashiRpt.Children.Add(t19);
			caturuvarsi=caturuvarsi+1;
			// The remaining six month names take the column pairs 2-3, 4-5 and so on up to 12-13,
			// one column to the right of the first page's pairing.
			for(int i=1;i<7;i++)
			{
				TextBlock t9=new TextBlock();
				t9.FontSize = SmallFontSize2;
				t9.FontWeight = FontWeights.Bold;
				t9.FontFamily = Fonts.NAKSH;
				t9.HorizontalAlignment=HorizontalAlignment.Center;
				t9.VerticalAlignment=VerticalAlignment.Center;
				t9.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				Grid.SetRow(t9,col2);
				Grid.SetColumn(t9,i*2);
				Grid.SetColumnSpan(t9,2);
				t9.Text=FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(caturuvarsi,12)];
				InGrid1_actenekadashiRpt.Children.Add(t9);
				caturuvarsi=caturuvarsi+1;
			}
			
			// Row 4 holds the half-month names. On page one each month's first column (odd) gets
			// segment 1 of AstroPakshaNm and its second column (even) gets segment 0. The i<6
			// guard stops at column 13, which gets only the odd entry.
			InGrid2_actenekadashiRpt.RowDefinitions.Add(new RowDefinition());
			col=col+1;
			TextBlock t29=new TextBlock();
			t29.FontSize = SmallFontSize2 ;
			t29.FontWeight = FontWeights.Bold;
			t29.FontFamily = Fonts.NAKSH;
			t29.HorizontalAlignment=HorizontalAlignment.Center;
			t29.VerticalAlignment=VerticalAlignment.Center;
			t29.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			Grid.SetRow(t29,col);
			Grid.SetColumn(t29,0);
			t29.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
			InGrid2_actenekadashiRpt.Children.Add(t29);
			for(int i=0;i<7;i++)
			{
				TextBlock t9=new TextBlock();
				t9.FontSize = SmallFontSize2 ;
				t9.FontWeight = FontWeights.Bold;
				t9.FontFamily = Fonts.NAKSH;
				t9.HorizontalAlignment=HorizontalAlignment.Center;
				t9.VerticalAlignment=VerticalAlignment.Center;
				t9.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				Grid.SetRow(t9,col);
				Grid.SetColumn(t9,i*2+1);
				t9.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[1];
				InGrid2_actenekadashiRpt.Children.Add(t9);
				
				if(i<6)
				{
					TextBlock t93=new TextBlock();
					t93.FontSize = SmallFontSize2 ;
					t93.FontWeight = FontWeights.Bold;
					t93.FontFamily = Fonts.NAKSH;
					t93.HorizontalAlignment=HorizontalAlignment.Center;
					t93.VerticalAlignment=VerticalAlignment.Center;
					t93.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
					Grid.SetRow(t93,col);
					Grid.SetColumn(t93,i*2+2);
					t93.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[0];
					InGrid2_actenekadashiRpt.Children.Add(t93);
				}
			}
			
			
            // On page two the segments are swapped: odd columns get 0 and even columns get 1. This
            // is because column 1 there continues the half-month split from page one.
            InGrid1_actenekadashiRpt.RowDefinitions.Add(new RowDefinition());
            col2 = col2 + 1;
            TextBlock t199cover = new TextBlock();
			t199cover.FontSize = SmallFontSize2;
			t199cover.FontWeight = FontWeights.Bold;
			t199cover.FontFamily=Fonts.NAKSH;
			t199cover.HorizontalAlignment=HorizontalAlignment.Center;
			t199cover.VerticalAlignment=VerticalAlignment.Center;
			t199cover.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			Grid.SetRow(t199cover,col2);
			Grid.SetColumn(t199cover,0);
			t199cover.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
			InGrid1_actenekadashiRpt.Children.Add(t199cover);
			
			for(int i=0;i<7;i++)
			{
				TextBlock t9=new TextBlock();
				t9.FontSize = SmallFontSize2 ;
				t9.FontWeight = FontWeights.Bold;
				t9.FontFamily=Fonts.NAKSH;
				t9.HorizontalAlignment=HorizontalAlignment.Center;
				t9.VerticalAlignment=VerticalAlignment.Center;
				t9.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				Grid.SetRow(t9,col2);
				Grid.SetColumn(t9,i*2+1);
				t9.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[0];
				InGrid1_actenekadashiRpt.Children.Add(t9);
				if(i<6)
				{
					TextBlock t93=new TextBlock();
					t93.FontSize = SmallFontSize2 ;
					t93.FontWeight = FontWeights.Bold;
					t93.FontFamily=Fonts.NAKSH;
					t93.HorizontalAlignment=HorizontalAlignment.Center;
					t93.VerticalAlignment=VerticalAlignment.Center;
					t93.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
					Grid.SetRow(t93,col2);
					Grid.SetColumn(t93,i*2+2);
					t93.Text=GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[1];
					InGrid1_actenekadashiRpt.Children.Add(t93);
				}
			}
			
			// Both grids receive their fifty year rows together, keeping row indices identical.
			// Every RowDefinition here uses the default star height, so all 55 rows share the grid
			// height equally.
			int val=50;
            for (int i = 0; i < val; i++)
			{
				 InGrid2_actenekadashiRpt.RowDefinitions.Add(new RowDefinition());
				 InGrid1_actenekadashiRpt.RowDefinitions.Add(new RowDefinition());
			}
			int k=0;
			
			string[] cloumnValue;
			int[] iArray;
			// The date starts one year before dt because each pass calls AddYears(1) before use.
			// The first row therefore shows dt.Year.
			DateTime yearstart_date = new DateTime(dt.Year-1,dt.Month,dt.Day);
			DtType yearstart_dt = default(DtType);
			
			// ln_col keeps the last header row index (4), so that the data pass can restart at the
			// same rows the year labels used.
			int ln_col=col;
			int totalcolumn=-1;
			
			// The first pass writes only the year labels, in DegreeColor, into column 0 of rows 5
			// to 54 on both grids.
			for(int i=0;i<val;i++)
			{
				yearstart_date=yearstart_date.AddYears(1);
				col=col+1;
				TextBlock t9=new TextBlock();
				t9.FontSize = CellFontSize ;
				t9.FontFamily = Fonts.Font18;
				t9.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
				Grid.SetRow(t9,col);
				Grid.SetColumn(t9,0);
				t9.HorizontalAlignment=HorizontalAlignment.Center;
				t9.VerticalAlignment=VerticalAlignment.Center;
				t9.Text=yearstart_date.Year.ToString();
				InGrid2_actenekadashiRpt.Children.Add(t9);
				
				col2=col2+1;
				TextBlock t93=new TextBlock();
				t93.FontSize = CellFontSize ;
				t93.FontFamily = Fonts.Font18;
				t93.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
				Grid.SetRow(t93,col2);
				Grid.SetColumn(t93,0);
				t93.HorizontalAlignment=HorizontalAlignment.Center;
				t93.VerticalAlignment=VerticalAlignment.Center;
				t93.Text=yearstart_date.Year.ToString();
				InGrid1_actenekadashiRpt.Children.Add(t93);
			}
			
			
			// The date and both row counters are rewound, so the second pass visits the same fifty
			// rows in the same order.
			int tcol=0;
			yearstart_date = new DateTime(dt.Year-1,dt.Month,dt.Day);
			col=ln_col;
			col2=ln_col;// k is column value
		
			int totalrow=1;
			Run run27_EkadashiRpt=new Run();
			TextBlock t21=new TextBlock();
			TextBlock t22=new TextBlock();
			string _colValuek="_0_K";
			string _colValues="_0_S";
			for(int i=0;i < val;i++)
			{
				// These values are reset for each year: the month index returns to 9, totalrow
				// returns to 1 (the first-page grid) and tcol returns to 0, so the first cell
				// written goes to column 1.
				caturuvarsi=9;
				totalrow=1;
				col=col+1;
				col2=col2+1;
				tcol=0;
				yearstart_date=yearstart_date.AddYears(1);
				yearstart_dt.Day=yearstart_date.Day;
				yearstart_dt.Month=yearstart_date.Month;
				yearstart_dt.Year=yearstart_date.Year;
				
				// One query per year, and only Rows[0] is read; a year without a row gets no
				// dates.
				DataTable table = DBModule.GetDataTable("Select * from Festival_JainChodas_Delhi where year="+yearstart_date.Year, "LeoMaster",true);
				// totalcolumn holds the number of rows returned. When it is zero, both the opening
				// block and the month loop are skipped and tcol stays at 0.
				totalcolumn = table.Rows.Count;
				
				if(totalcolumn>0)
				{
					k=caturuvarsi;
					for(int j=0;j< 2; j++)
					{
						
						// The key joins the month key for index 9, "_0_" and one of the two
						// half-month keys. The value is split on single spaces. DBNull and empty
						// text become "" and split into one part, which leads to the ---- branch.
						_colValuek=MonthColumnKeys[k]+"_0_"+PakshaColumnKeys[j];
						cloumnValue=table.Rows[0][_colValuek].ToString().Split(' ');
						
						if(cloumnValue.Length == 2)
						{
							tcol=tcol+1;
							t21 = new TextBlock();
							// A single date is right-aligned with a one-unit right margin. The day
							// is printed in Font18 and the month word, looked up through
							// LookupMonthName, in FnSwaraLys at the smaller size.
							t21.HorizontalAlignment=HorizontalAlignment.Right;
							t21.VerticalAlignment=VerticalAlignment.Center;
							t21.Margin = new Thickness (0,0,1,0);
							run27_EkadashiRpt = new Run();
							run27_EkadashiRpt.FontFamily=Fonts.Font18;
							run27_EkadashiRpt.Text=cloumnValue[0]+" ";
							run27_EkadashiRpt.FontSize = CellFontSize;
							run27_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
							t21.Inlines.Add(run27_EkadashiRpt);
							run27_EkadashiRpt = new Run();
							run27_EkadashiRpt.FontFamily=Fonts.FnSwaraLys;
							run27_EkadashiRpt.Text=LookupMonthName(cloumnValue[1]);
							run27_EkadashiRpt.FontSize = SmallFontSize2 ;
							run27_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
							t21.Inlines.Add(run27_EkadashiRpt );
							
							Grid.SetColumn(t21, tcol);
							Grid.SetRow(t21, col);
							
							InGrid2_actenekadashiRpt.Children.Add(t21);
						}
						else
						{
							tcol=tcol+1;
							t21 = new TextBlock();
							t21.HorizontalAlignment=HorizontalAlignment.Center;
							t21.VerticalAlignment=VerticalAlignment.Center;
							run27_EkadashiRpt = new Run();
							run27_EkadashiRpt.FontFamily=Fonts.Font18;
							run27_EkadashiRpt.Text="----";
							run27_EkadashiRpt.FontSize = CellFontSize;
							run27_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
							t21.Inlines.Add(run27_EkadashiRpt);
							Grid.SetColumn(t21, tcol);
							Grid.SetRow(t21, col);
							
							InGrid2_actenekadashiRpt.Children.Add(t21);
						}
						
					}
					
				}
				
				// Because totalcolumn>0 is in the condition, a year with no database row runs no
				// iterations. The month index steps 10, 11, 0, 1 and so on up to 9 on loop 12, and
				// back to 10 on loop 13.
				for(int loop=1;totalcolumn>0 && loop<14;loop++)
				{
					caturuvarsi=(int)CalculationHelpers.FloorRemainderFloat(caturuvarsi+1,12);
					for(int j=0;j< 2; j++)
					{
						k=caturuvarsi;
						// This break only fires on loop 13, when the index comes back to 10, so
						// that loop writes nothing. Loop 1 also has index 10, but it passes
						// because loop is not above 10.
						if(caturuvarsi==10 && loop>10) break;
						
						// Index 9 comes up a second time on loop 12. That occurrence reads the
						// keys with "1_" after the month key, so it draws from separate columns
						// rather than repeating the opening pair.
						if(caturuvarsi==9)
						{
							_colValuek=MonthColumnKeys[k]+"1_0_"+PakshaColumnKeys[j];
							_colValues=MonthColumnKeys[k]+"1_1_"+PakshaColumnKeys[j];
						}
						else
						{
							 _colValuek=MonthColumnKeys[k]+"_0_"+PakshaColumnKeys[j];
							// _colValues names a second date for the same half month, through the
							// "_1_" part of the key. Whether that column is empty decides between
							// a single date and a paired entry.
							_colValues=MonthColumnKeys[k]+"_1_"+PakshaColumnKeys[j];
						}
						
						cloumnValue=table.Rows[0][_colValuek].ToString().Split(' ');
						
						// A value that does not split into two parts prints ---- in its own
						// column, so the later cells of that year keep their months.
						if(cloumnValue.Length == 2)
						{
					        // When the second column is empty, the cell shows one date,
					        // right-aligned, just like the opening pair.
					        if (table.Rows[0][_colValues].ToString()=="")
							{
								 tcol=tcol+1;
								 t22 = new TextBlock();
								t22.HorizontalAlignment=HorizontalAlignment.Right;
								t22.VerticalAlignment=VerticalAlignment.Center;
								t22.Margin = new Thickness (0,0,1,0);
								run27_EkadashiRpt = new Run();
								run27_EkadashiRpt.FontFamily=Fonts.Font18;
								run27_EkadashiRpt.Text=cloumnValue[0]+" ";
								run27_EkadashiRpt.FontSize = CellFontSize;
								run27_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
								t22.Inlines.Add(run27_EkadashiRpt);
								
								run27_EkadashiRpt = new Run();
								run27_EkadashiRpt.FontFamily=Fonts.FnSwaraLys;
								run27_EkadashiRpt.Text=LookupMonthName(cloumnValue[1]);
								run27_EkadashiRpt.FontSize = SmallFontSize2 ;
								run27_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
								t22.Inlines.Add(run27_EkadashiRpt );
							}
							else
							{
								// Two dates share one cell. For j=1 the _colValues date comes
								// first and the _colValuek date follows after a slash, and for j=0
								// the order is reversed, so the cell reads "day month/day month".
								if(j==1)
								{
									cloumnValue=table.Rows[0][_colValues].ToString().Split(' ');
								}
								else
								{
									cloumnValue=table.Rows[0][_colValuek].ToString().Split(' ');
								}
								tcol=tcol+1;
								t21 = new TextBlock();
								t21.HorizontalAlignment=HorizontalAlignment.Left;
								t21.VerticalAlignment=VerticalAlignment.Center;
								
								run27_EkadashiRpt = new Run();
								run27_EkadashiRpt.FontFamily=Fonts.Font18;
								run27_EkadashiRpt.Text=cloumnValue[0];
								run27_EkadashiRpt.FontSize = CellFontSize;
								run27_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
								t21.Inlines.Add(run27_EkadashiRpt);
								
								run27_EkadashiRpt = new Run();
								run27_EkadashiRpt.FontFamily=Fonts.FnSwaraLys;
								run27_EkadashiRpt.Text=LookupMonthName(cloumnValue[1]);
								run27_EkadashiRpt.FontSize = SmallFontSize2 ;
								run27_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
								t21.Inlines.Add(run27_EkadashiRpt );
								
								if(j==0)
								{
									cloumnValue=table.Rows[0][_colValues].ToString().Split(' ');
								}
								else
								{
									cloumnValue=table.Rows[0][_colValuek].ToString().Split(' ');
								}
								
								// Wrapping t21 in a Fill Viewbox squeezes both dates to fit the
								// width of a single 46-unit column. Chart type 0 also adds two
								// units of vertical margin around them.
								Viewbox vb1 = new Viewbox();
							    vb1.Stretch = Stretch.Fill;
							    if(ChartType==0)
								{
								   vb1.Margin=new Thickness(0,2,0,2);
							    
								}
								
								// t22 is the element placed in the grid. The Viewbox holding both
								// dates is added to t22 as an inline element.
								t22=new TextBlock();
								t22.HorizontalAlignment=HorizontalAlignment.Right;
								t22.VerticalAlignment=VerticalAlignment.Center;
								t22.Margin = new Thickness (1,0,1,0);
								t22.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
								run27_EkadashiRpt = new Run();
								run27_EkadashiRpt.FontFamily=Fonts.Font18;
								run27_EkadashiRpt.Text="/"+cloumnValue[0];
								run27_EkadashiRpt.FontSize = CellFontSize;
								run27_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
								t21.Inlines.Add(run27_EkadashiRpt);
								
								run27_EkadashiRpt = new Run();
								run27_EkadashiRpt.FontFamily=Fonts.FnSwaraLys;
								run27_EkadashiRpt.Text=LookupMonthName(cloumnValue[1]);
								run27_EkadashiRpt.FontSize = SmallFontSize2 ;
								run27_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
								t21.Inlines.Add(run27_EkadashiRpt );
								
								vb1.Child=t21;
								Grid.SetColumn(vb1, tcol);
								Grid.SetRow(vb1, col);
								
								t22.Inlines.Add(vb1);
							}
						}
						else
						{
							tcol=tcol+1;
							t22 = new TextBlock();
							t22.HorizontalAlignment=HorizontalAlignment.Center;
							t22.VerticalAlignment=VerticalAlignment.Center;
							run27_EkadashiRpt = new Run();
							run27_EkadashiRpt.FontFamily=Fonts.Font18;
							run27_EkadashiRpt.Text="----";
							run27_EkadashiRpt.FontSize = CellFontSize;
							run27_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
							t22.Inlines.Add(run27_EkadashiRpt);
						}
						// Counting cells traces the split: the opening pair takes columns 1-2, and
						// loops 1 to 6 take columns 3 to 14. The fourteenth cell pushes tcol past
						// 13, so it becomes column 1 of the second page, and loops 7 to 12 fill
						// columns 2 to 13 there.
						if(tcol>13)
						{
							totalrow=totalrow+1;
							tcol=1;
						
						}
						// Cells go to the first-page grid while totalrow is 1, and to the
						// second-page grid at row col2 when it is 2. In this pass col2 always
						// equals col. No other value of totalrow places a cell.
						if(totalrow==1)
						{
							Grid.SetColumn(t22, tcol);
							Grid.SetRow(t22, col);
							InGrid2_actenekadashiRpt.Children.Add(t22);
						}
						else if(totalrow==2 )
						{
							Grid.SetColumn(t22, tcol);
							Grid.SetRow(t22, col2);
							InGrid1_actenekadashiRpt.Children.Add(t22);
						}
						
					}
				}
				
				// This pads the second page from tcol+1 to column 13. After a full year tcol is 13
				// and nothing is added. A year with no database row has tcol 0, so columns 1 to 13
				// all show ----.
				for(int le=tcol+1;le<14;le++)
				{
					 t21 = new TextBlock();
					t21.HorizontalAlignment=HorizontalAlignment.Center;
					t21.VerticalAlignment=VerticalAlignment.Center;
					run27_EkadashiRpt = new Run();
					run27_EkadashiRpt.FontFamily=Fonts.Font18;
					run27_EkadashiRpt.Text="----";
					run27_EkadashiRpt.FontSize = CellFontSize;
					run27_EkadashiRpt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
					t21.Inlines.Add(run27_EkadashiRpt);
					Grid.SetColumn(t21, le);
					Grid.SetRow(t21, col2);
					InGrid1_actenekadashiRpt.Children.Add(t21);
				}
			}
			
			// Three horizontal rules sit under the location, month and half-month rows. The rule
			// under row 3 starts at column 1, so it leaves the year column open.
			Border brder0 = new Border();
			brder0.BorderThickness=new Thickness(0,0,0,1);
			brder0.CornerRadius=new System.Windows.CornerRadius(BorderRadius);
			brder0.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
			brder0.HorizontalAlignment = HorizontalAlignment.Stretch;
			brder0.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(brder0,2);
			Grid.SetColumn(brder0,0);
			Grid.SetColumnSpan(brder0,14);
			InGrid2_actenekadashiRpt.Children.Add(brder0);
			
			Border brder = new Border();
			brder.BorderThickness=new Thickness(0,0,0,1);
			brder.CornerRadius=new System.Windows.CornerRadius(BorderRadius);
			brder.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
			brder.HorizontalAlignment = HorizontalAlignment.Stretch;
			brder.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(brder,3);
			Grid.SetColumn(brder,1);
			Grid.SetColumnSpan(brder,14);
			InGrid2_actenekadashiRpt.Children.Add(brder);
			
			Border brder2 = new Border();
			brder2.BorderThickness=new Thickness(0,0,0,1);
			brder2.CornerRadius=new System.Windows.CornerRadius(BorderRadius);
			brder2.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
			brder2.HorizontalAlignment = HorizontalAlignment.Stretch;
			brder2.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(brder2,4);
			Grid.SetColumn(brder2,0);
			Grid.SetColumnSpan(brder2,14);
			InGrid2_actenekadashiRpt.Children.Add(brder2);
			
			// After the data pass col is 54, and integer division gives 54/5 = 10, so i runs from
			// 1 to 9. Thin rules fall under rows 9, 14 and so on up to 49, separating every five
			// years.
			for(int i=1;i<col/5;i++)
			{
				Border brder1 = new Border();
				brder1.BorderThickness=new Thickness(0,0,0,0.5);
				brder1.CornerRadius=new System.Windows.CornerRadius(BorderRadius);
				brder1.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.GridLineColor);
				brder1.HorizontalAlignment = HorizontalAlignment.Stretch;
				brder1.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(brder1,(i)*5+4);
				Grid.SetColumn(brder1,0);
				Grid.SetColumnSpan(brder1,14);
				InGrid2_actenekadashiRpt.Children.Add(brder1);
			}

			// The year column's right edge gets a full-weight rule that starts at the month
			// header.
			iArray=new int[1]{0};
			for(int i = 0; i < iArray.Length; i++)
			{
				Border brder3 = new Border();
				brder3.BorderThickness=new Thickness(1,0,0,0);
				brder3.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				brder3.HorizontalAlignment = HorizontalAlignment.Right;
				brder3.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brder3,3);
				Grid.SetColumn(brder3,iArray[i]);
				Grid.SetRowSpan(brder3,col);
				InGrid2_actenekadashiRpt.Children.Add(brder3);
			}
			// On page one the even columns close a month, so their rules start at row 3 and run
			// through the month names. The odd columns divide the two halves of a month, so their
			// rules start at row 4, below the month names.
			iArray=new int[6]{2,4,6,8,10,12};
			for(int i = 0; i < iArray.Length; i++)
			{
				Border brder3 = new Border();
				brder3.BorderThickness=new Thickness(.5,0,0,0);
				brder3.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				brder3.HorizontalAlignment = HorizontalAlignment.Right;
				brder3.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brder3,3);
				Grid.SetColumn(brder3,iArray[i]);
				Grid.SetRowSpan(brder3,col);
				InGrid2_actenekadashiRpt.Children.Add(brder3);
			}
			iArray=new int[6]{1,3,5,7,9,11};
			for(int i = 0; i < iArray.Length; i++)
			{
				Border brder3 = new Border();
				brder3.BorderThickness=new Thickness(.5,0,0,0);
				brder3.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				brder3.HorizontalAlignment = HorizontalAlignment.Right;
				brder3.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brder3,4);
				Grid.SetColumn(brder3,iArray[i]);
				Grid.SetRowSpan(brder3,col);
				InGrid2_actenekadashiRpt.Children.Add(brder3);
			}
			// Without BordersEnabled, the outer frame is drawn from lines: right of column 13,
			// left of column 0 and under the last row. With it, the bbd Border below outlines the
			// whole grid, so exactly one of the two framing methods applies.
			if(!BordersEnabled)
			{
				Border brder5=new Border();
				brder5.BorderThickness=new Thickness(1,0,0,0);
				brder5.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				brder5.HorizontalAlignment = HorizontalAlignment.Right;
				brder5.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brder5,3);
				Grid.SetColumn(brder5,13);
				Grid.SetRowSpan(brder5,col+1);
				InGrid2_actenekadashiRpt.Children.Add(brder5);
				
				Border brder7=new Border();
				brder7.BorderThickness=new Thickness(1,0,0,0);
				brder7.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				brder7.HorizontalAlignment = HorizontalAlignment.Left;
				brder7.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brder7,3);
				Grid.SetColumn(brder7,0);
				Grid.SetRowSpan(brder7,col+1);
				InGrid2_actenekadashiRpt.Children.Add(brder7);

				Border brder6 = new Border();
				brder6.BorderThickness=new Thickness(0,0,0,1);
				brder6.CornerRadius=new System.Windows.CornerRadius(BorderRadius);
				brder6.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				brder6.HorizontalAlignment = HorizontalAlignment.Stretch;
				brder6.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(brder6,col);
				Grid.SetColumn(brder6,0);
				Grid.SetColumnSpan(brder6,14);
				InGrid2_actenekadashiRpt.Children.Add(brder6);

			}
			// The second page uses the same header rules, with rule under row 3 again starting at
			// column 1.
			Border brder4 = new Border();
			brder4.BorderThickness=new Thickness(0,0,0,1);
			brder4.CornerRadius=new System.Windows.CornerRadius(BorderRadius);
			brder4.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
			brder4.HorizontalAlignment = HorizontalAlignment.Stretch;
			brder4.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(brder4,2);
			Grid.SetColumn(brder4,0);
			Grid.SetColumnSpan(brder4,14);
			InGrid1_actenekadashiRpt.Children.Add(brder4);
			
			Border brder14 = new Border();
			brder14.BorderThickness=new Thickness(0,0,0,1);
			brder14.CornerRadius=new System.Windows.CornerRadius(BorderRadius);
			brder14.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
			brder14.HorizontalAlignment = HorizontalAlignment.Stretch;
			brder14.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(brder14,3);
			Grid.SetColumn(brder14,1);
			Grid.SetColumnSpan(brder14,14);
			InGrid1_actenekadashiRpt.Children.Add(brder14);
			
			Border brder1edh = new Border();
			brder1edh.BorderThickness=new Thickness(0,0,0,1);
			brder1edh.CornerRadius=new System.Windows.CornerRadius(BorderRadius);
			brder1edh.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
			brder1edh.HorizontalAlignment = HorizontalAlignment.Stretch;
			brder1edh.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(brder1edh,4);
			Grid.SetColumn(brder1edh,0);
			Grid.SetColumnSpan(brder1edh,14);
			InGrid1_actenekadashiRpt.Children.Add(brder1edh);
			
			for(int i=1;i<col2/5;i++)
			{
				Border brder1edh1 = new Border();
				brder1edh1.BorderThickness=new Thickness(0,0,0,.5);
				brder1edh1.CornerRadius=new System.Windows.CornerRadius(BorderRadius);
				brder1edh1.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.GridLineColor);
				brder1edh1.HorizontalAlignment = HorizontalAlignment.Stretch;
				brder1edh1.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(brder1edh1,(i)*5+4);
				Grid.SetColumn(brder1edh1,0);
				Grid.SetColumnSpan(brder1edh1,14);
				InGrid1_actenekadashiRpt.Children.Add(brder1edh1);
			}

			iArray=new int[1]{0};
			for(int i = 0; i < iArray.Length; i++)
			{
				Border brder13 = new Border();
				brder13.BorderThickness=new Thickness(1,0,0,0);
				brder13.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				brder13.HorizontalAlignment = HorizontalAlignment.Right;
				brder13.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brder13,3);
				Grid.SetColumn(brder13,iArray[i]);
				Grid.SetRowSpan(brder13,col2);
				InGrid1_actenekadashiRpt.Children.Add(brder13);
			}
			
			// The starting rows are swapped relative to page one. Here even columns divide half
			// months and begin at row 4, while odd columns close months and begin at row 3,
			// matching the shifted month pairs.
			iArray=new int[6]{2,4,6,8,10,12};
			for(int i = 0; i < iArray.Length; i++)
			{
				Border brder132 = new Border();
				brder132.BorderThickness=new Thickness(.5,0,0,0);
				brder132.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				brder132.HorizontalAlignment = HorizontalAlignment.Right;
				brder132.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brder132,4);
				Grid.SetColumn(brder132,iArray[i]);
				Grid.SetRowSpan(brder132,col2);
				InGrid1_actenekadashiRpt.Children.Add(brder132);
			}
			iArray=new int[6]{1,3,5,7,9,11};
			for(int i = 0; i < iArray.Length; i++)
			{
				Border brder133 = new Border();
				brder133.BorderThickness=new Thickness(.5,0,0,0);
				brder133.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				brder133.HorizontalAlignment = HorizontalAlignment.Right;
				brder133.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brder133,3);
				Grid.SetColumn(brder133,iArray[i]);
				Grid.SetRowSpan(brder133,col2);
				InGrid1_actenekadashiRpt.Children.Add(brder133);
			}
			
			// This is the same choice of outer frame as on page one, sized with col2 for the
			// second grid.
			if(!BordersEnabled)
			{
				Border brderEdh2=new Border();
				brderEdh2.BorderThickness=new Thickness(1,0,0,0);
				brderEdh2.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				brderEdh2.HorizontalAlignment = HorizontalAlignment.Right;
				brderEdh2.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brderEdh2,3);
				Grid.SetColumn(brderEdh2,13);
				Grid.SetRowSpan(brderEdh2,col2+1);
				InGrid1_actenekadashiRpt.Children.Add(brderEdh2);
				
				Border brderEdh4=new Border();
				brderEdh4.BorderThickness=new Thickness(1,0,0,0);
				brderEdh4.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				brderEdh4.HorizontalAlignment = HorizontalAlignment.Left;
				brderEdh4.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(brderEdh4,3);
				Grid.SetColumn(brderEdh4,0);
				Grid.SetRowSpan(brderEdh4,col2+1);
				InGrid1_actenekadashiRpt.Children.Add(brderEdh4);
				
				Border brder5123 = new Border();
				brder5123.BorderThickness=new Thickness(0,0,0,1);
				brder5123.CornerRadius=new System.Windows.CornerRadius(BorderRadius);
				brder5123.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				brder5123.HorizontalAlignment = HorizontalAlignment.Stretch;
				brder5123.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(brder5123,col2);
				Grid.SetColumn(brder5123,0);
				Grid.SetColumnSpan(brder5123,14);
				InGrid1_actenekadashiRpt.Children.Add(brder5123);

			}
			
			Border bbd=new Border();
			if(BordersEnabled)
			{
				bbd.BorderThickness=new Thickness(1,1,1,1);
				bbd.BorderBrush=new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				bbd.CornerRadius=new System.Windows.CornerRadius(BorderRadius);
			}
			// Each helper receives the grid by ref and the last row index, after every cell and
			// border for that grid has been added.
			int tthickness=5;
			AddRangeRowRules(ref InGrid2_actenekadashiRpt,2,tthickness+1,col);
			int[] tlArray=new int[3]{0,2,4};
			AddVerticalRulesAt(ref InGrid2_actenekadashiRpt,1,tlArray,col);
			
			// The nesting is grid, then Border, then Viewbox, then cover grid, then Page. The
			// Border is present even without BordersEnabled, but then it has no thickness.
			bbd.Child=InGrid2_actenekadashiRpt;
			Viewbox1.Child = bbd ;
			cover_parentGrid.Children.Add(Viewbox1);
            
			Page.Children.Add(cover_parentGrid);
			// The page is handed to PrintChartPage only after the cover grid is on Page. The
			// argument strings are passed as they stand.
			PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");
			// In this mode, reaching MaxPages ends the method before the second page is started,
			// so the second-page grid is built but never placed.
			if (fegmenu_dates)
			{
				if (MaxPages == PageNumber2) return;
				PageNumber2++;
			}
			else
			{
                // Otherwise the finished page is registered: PageNumber advances, AddCurrentPage
                // runs, and the label joins PageLabelPrefix with the new PageNumber2, ending in
                // "-[3]" when PageNumber2 becomes 3.
                PageNumber++;
                AddCurrentPage();
				PageNumber2++;
				PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
			}
			// The second page repeats the setup calls with the same as1 and by, so the scale
			// matches the first page and the font sizes computed earlier still fit.
			StartPage();
            BaseOffset = 0;
            ComputeScale(as1, by);
            Grid keyGrid = new Grid();

            keyGrid.RowDefinitions.Add(new RowDefinition());
            keyGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox keyViewbox = new Viewbox();
            // The margins and size reuse pLt and pBl from the first page, so both pages sit in the
            // same place.
            keyGrid.Margin = new Thickness(pLt, pBl, addBottom, addRight);
            keyGrid.Width = as1 * WidthScale;
            keyGrid.Height = by * HeightScale;
            keyGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(keyViewbox, 0);
            Grid.SetColumn(keyViewbox, 0);
            keyViewbox.HorizontalAlignment = HorizontalAlignment.Left;
            keyViewbox.Stretch = Stretch.Fill;

            Border bbd1 = new Border();
            if (BordersEnabled)
            {
                bbd1.BorderThickness = new Thickness(1, 1, 1, 1);
                bbd1.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                bbd1.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }
            int tthickness1 = 5;
            // col is passed here, which equals col2 at this point (both are 54), so the second
            // grid gets the same last row index.
            AddRangeRowRules(ref InGrid1_actenekadashiRpt, 2, tthickness1 + 1, col);
            int[] tlArray1 = new int[3] { 0, 2, 4 };
            AddVerticalRulesAt(ref InGrid1_actenekadashiRpt, 1, tlArray1, col);

            bbd1.Child = InGrid1_actenekadashiRpt;
            keyViewbox.Child = bbd1;
            keyGrid.Children.Add(keyViewbox);

            // The second-page table is added to Page.
            Page.Children.Add(keyGrid);
        }
	}
}
