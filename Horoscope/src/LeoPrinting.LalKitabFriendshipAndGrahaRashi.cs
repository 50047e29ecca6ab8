/*
 * Builds three printable tables as WPF element trees and appends each one to Page. Two are
 * ten-column grids that cross the nine entries of PlanetNames2 with each other: a wide variant and
 * a compact variant. The third is a three-column table with one row per planet. Each method
 * follows the same path. It resets BaseOffset and computes scale from the page size, then derives
 * font sizes. It builds a fixed-width inner grid row by row from arrays filled by DallaRa.LalKitab
 * and from strings expanded from resMgr. It draws rules over the grid and wraps it in a Border, a
 * filling Viewbox and a margin-positioned outer grid. The methods overwrite shared class fields
 * (Latitudes, the font-size fields, GrahaRasiNames), and each call adds one new element to Page
 * without removing any.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Printing;

using System.Resources;

using Microsoft.Win32;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{
		/// <summary>
		/// Renders the wide cross table. b and p are passed through ScaleHorizontal into the outer
		/// margin, while e and s go in unscaled; meW and meH are the page size, which drives both
		/// scaling and grid size. frj must hold at least nine rows of nine entries, because both
		/// loops below read indexes 0 to 8.
		/// </summary>
		private void RenderFriendshipTable2(double b, double e, double p, double s, double meW, double meH)
		{
			double Dxb = b, Dxe = e, Dxs = s; ;
			// BaseOffset is reset and ComputeScale runs with the page size before ScaleX, ScaleY
			// or ScaleHorizontal is read anywhere below.
			BaseOffset = 0;
			ComputeScale(meW, meH);
			double top = ScaleHorizontal(Dxb), lef = ScaleHorizontal(p);
			// Font sizes use the smaller of ScaleX and ScaleY, while column widths below use ScaleX
			// alone. The two scale factors can differ, so text and columns do not always scale
			// together.
			double limf = ScaleX;
			// Worked case: ScaleX 1.2 and ScaleY 0.9 give limf 0.9.
			if (ScaleX > ScaleY)
				limf = ScaleY;
			// The int cast truncates: a base-plus-padding of 10 times limf 0.85 gives 8.5, stored
			// as 8.
			SmallFontSize2 = (int)((BaseSize + Padding) * limf);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * limf);
			LabelFontSize = (int)((LabelBaseSize + Padding) * limf);
			TitleFontSize2 = (int)((TitleBaseSize + Padding) * limf);
			CellFontSize = (int)((ValueBaseSize + Padding) * limf);
		
			Grid gr1 = new Grid();
			// The columns below total 640 * ScaleX (ten at 64), independent of this width; every
			// RowDefinition keeps the default star height, so all rows share gr1.Height equally.
			gr1.Width = meW * WidthScale;
			gr1.Height = meH * HeightScale;
			ColumnDefinition clD0 = new ColumnDefinition();

			// There are ten equal columns: column 0 holds the planet labels and columns 1-9 the
			// nine planets. In the compact table the width is 40 * ScaleX instead of 64 * ScaleX.
			clD0.Width = new GridLength(64 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(64 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(64 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(64 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(64 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(64 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(64 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(64 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(64 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(64 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);

			TextBlock txt;

			int Irow = -1;
			// gr00 is a one-cell outer grid that carries the page margin and size and hosts the
			// Viewbox, which in turn holds the bordered table.
			Grid gr00 = new Grid();
			RowDefinition rwD0 = new RowDefinition();
			gr00.RowDefinitions.Add(rwD0);
			ColumnDefinition clD1 = new ColumnDefinition();
			gr00.ColumnDefinitions.Add(clD1);
			Viewbox vbg00 = new Viewbox();

			// Thickness takes its values as left, top, right, bottom. ScaleHorizontal(b) therefore becomes
			// the left offset and ScaleHorizontal(p) the top offset.
			gr00.Margin = new Thickness(top, lef, Dxe, Dxs)
			  ;
			gr00.Width = meW * WidthScale;
			gr00.Height = meH * HeightScale;
			gr00.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

			Grid.SetRow(vbg00, 0);
			Grid.SetColumn(vbg00, 0);
			vbg00.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			// With Stretch.Fill the Viewbox scales the bordered table to its whole cell separately
			// in each direction, so the table's aspect ratio is not kept.
			vbg00.Stretch = System.Windows.Media.Stretch.Fill;

			// Two rows form the title band, leaving Irow at 1; the title spans rows 0 and 1 and
			// all ten columns, so with equal star rows it gets twice a data row's height.
			gr1.RowDefinitions.Add(new RowDefinition());
			Irow++;
			gr1.RowDefinitions.Add(new RowDefinition());
			Irow++;
			txt = new TextBlock();
			txt.FontSize = TitleFontSize2;
			txt.FontFamily = Fonts.TextFamily06;
			txt.FontWeight = GetFontWeight(Fonts.TextStyle06);
			txt.FontStyle = GetFontStyle(Fonts.TextStyle06);
			txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

			Grid.SetRow(txt, 0);
			Grid.SetRowSpan(txt, 2);
			Grid.SetColumn(txt, 0);
			Grid.SetColumnSpan(txt, 10);
			  
			txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			txt.VerticalAlignment = VerticalAlignment.Center;
			// Joins segment 8 of the expanded NatalOptNm and segment 1 of DBChartLabelNm with a
			// space; either resource expanding to too few segments makes the index throw.
			txt.Text = GlobalState.ExpandTemplateSegments(resMgr.GetString("NatalOptNm"), ref resMgr)[8] + " " + GlobalState.ExpandTemplateSegments(resMgr.GetString("DBChartLabelNm"), ref resMgr)[1];

			gr1.Children.Add(txt);

			DallaRa.LalKitab lallal = new DallaRa.LalKitab();
			byte[][] frj;
			// frj is filled by the call; the loops below read its first index as the table row and
			// its second as the planet column.
			lallal.CallLkFriendShipTable(out frj);
            

			string nLKf = "";

            // Latitudes is a class field overwritten here. Index 0 is Separator repeated three
            // times and indexes 1 to 3 are segments 0 to 2 of tLKFriendship, so an frj entry of 2
            // shows segment 1.
            Latitudes = new string[] { Separator + Separator + Separator, 
			   GlobalState.ExpandTemplateSegments(resMgr.GetString("tLKFriendship"), ref resMgr)[0] , GlobalState.ExpandTemplateSegments(resMgr.GetString("tLKFriendship"), ref resMgr)[1]  , GlobalState.ExpandTemplateSegments(resMgr.GetString("tLKFriendship"), ref resMgr)[2]  
			};
			 
			// The header row becomes Irow 2, with HeaderLabels[0] over the label column and
			// PlanetNames2[1] to [9] over columns 1 to 9.
			gr1.RowDefinitions.Add(new RowDefinition());
			Irow++;

			txt = new TextBlock();
			txt.FontSize = HeaderFontSize;
			txt.FontFamily = Fonts.TextFamily08;
			txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
			txt.FontStyle = GetFontStyle(Fonts.TextStyle08);
			txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(txt, Irow);
			Grid.SetColumn(txt, 0);
			txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			txt.VerticalAlignment = VerticalAlignment.Center;
			txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
			txt.Text = HeaderLabels[0];
			gr1.Children.Add(txt);

			for (int i1 = 1; i1 <= 9; i1++)
			{
				txt = new TextBlock();
				txt.FontSize = HeaderFontSize;
				txt.FontFamily = Fonts.TextFamily08;
				txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
				txt.FontStyle = GetFontStyle(Fonts.TextStyle08);
				txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(txt, Irow);
				Grid.SetColumn(txt, i1);
				txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				txt.VerticalAlignment = VerticalAlignment.Center;
				txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				txt.Text = PlanetNames2[i1];
				gr1.Children.Add(txt);

			}
			 
			// Each pass adds one row (Irow 3 to 11) labelled PlanetNames2[Irw + 1], so
			// PlanetNames2 entry n lines up with frj row n - 1 and PlanetNames2 index 0 is never
			// read.
			for (int Irw = 0; Irw < 9; Irw++)
			{
				gr1.RowDefinitions.Add(new RowDefinition());
				Irow++;
				txt = new TextBlock();
				txt.FontSize = LabelFontSize;
				txt.FontFamily = Fonts.TextFamily03;
				txt.FontWeight = GetFontWeight(Fonts.TextStyle03);
				txt.FontStyle = GetFontStyle(Fonts.TextStyle03);
				txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txt, Irow);
				Grid.SetColumn(txt, 0);
				txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				txt.VerticalAlignment = VerticalAlignment.Center;
				txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				txt.Text = PlanetNames2[Irw + 1];
				gr1.Children.Add(txt);


				for (int Icl = 0; Icl < 9; Icl++)
				{
					// Each frj entry must be 0 to 3 to index Latitudes; a larger byte throws
					// IndexOutOfRangeException. Example: frj[0][4] = 3 puts Latitudes[3] in grid
					// row 3, column 5.
					nLKf = Latitudes[frj[Irw][Icl]];
					txt = new TextBlock();
					txt.FontSize = SmallFontSize2;
					txt.FontFamily = Fonts.TextFamily05;
					txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
					txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					Grid.SetRow(txt, Irow);
					Grid.SetColumn(txt, Icl + 1);
					txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					txt.VerticalAlignment = VerticalAlignment.Center; txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
					txt.Text = nLKf;
					gr1.Children.Add(txt);
				 }
				 
			}
			Border brd = new Border();

			// The border is drawn only when BordersEnabled is set. Without it, the Border still wraps the
			// grid but stays invisible.
			if (BordersEnabled)
			{
				brd.BorderThickness = new Thickness(1, 1, 1, 1);
				brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

				brd.CornerRadius = new CornerRadius(BorderRadius);
			}

			// sth 9 is the last column index, so sth + 1 is the ten-column count; Irow + 1 is the
			// row count, 12 here. The rule helpers receive these bounds, the list {1, 2}, and the
			// range from 3 to Irow.
			int sth = 9;
			AddVerticalRules(ref gr1, 2, Irow + 1, sth);
			int[] cli = { 1, 2 };
			AddRowRules(ref gr1, cli, sth + 1, 2);
			AddRangeRowRules(ref gr1, 3, sth + 1, Irow);

			// The nesting runs gr1 in the Border, the Border in the Viewbox, the Viewbox in gr00,
			// and gr00 on Page; a WPF element can have only one parent, so every element is
			// created fresh on each call.
			brd.Child = gr1;

			vbg00.Child = brd;

			gr00.Children.Add(vbg00);
			Page.Children.Add(gr00);

		}
		/// <summary>
		/// Same data source, row sequence and nesting as RenderFriendshipTable2, with three
		/// differences in the code. Every column is 40 * ScaleX wide (400 * ScaleX in total), the
		/// cell texts come from tFriendship3 instead of tLKFriendship, and CellFontSize is left as
		/// it was.
		/// </summary>
		private void RenderFriendshipCompactTable(double b, double e, double p, double s, double meW, double meH)
		{
			double Dxb = b, Dxe = e, Dxs = s; ;
			BaseOffset = 0;
			ComputeScale(meW, meH);
			double top = ScaleHorizontal(Dxb), lef = ScaleHorizontal(p);
			double limf = ScaleX;
			if (ScaleX > ScaleY)
				limf = ScaleY;
			SmallFontSize2 = (int)((BaseSize + Padding) * limf);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * limf);
			LabelFontSize = (int)((LabelBaseSize + Padding) * limf);
			TitleFontSize2 = (int)((TitleBaseSize + Padding) * limf);
			 
			Grid gr1 = new Grid();
			gr1.Width = meW * WidthScale;
			gr1.Height = meH * HeightScale;
			ColumnDefinition clD0 = new ColumnDefinition();

			// Ten columns at 40 each keep the same ten-column indexing that the title span, loops
			// and rule calls rely on.
			clD0.Width = new GridLength(40 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(40 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(40 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(40 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(40 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(40 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(40 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(40 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(40 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(40 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);

			TextBlock txt;

			int Irow = -1;
			Grid gr00 = new Grid();
			RowDefinition rwD0 = new RowDefinition();
			gr00.RowDefinitions.Add(rwD0);
			ColumnDefinition clD1 = new ColumnDefinition();
			gr00.ColumnDefinitions.Add(clD1);
			Viewbox vbg00 = new Viewbox();
		 

			gr00.Margin = new Thickness(top, lef, Dxe, Dxs)
			  ;
			gr00.Width = meW * WidthScale;
			gr00.Height = meH * HeightScale;
			gr00.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

			Grid.SetRow(vbg00, 0);
			Grid.SetColumn(vbg00, 0);
			vbg00.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			vbg00.Stretch = System.Windows.Media.Stretch.Fill;

			gr1.RowDefinitions.Add(new RowDefinition());
			Irow++;
			gr1.RowDefinitions.Add(new RowDefinition());
			Irow++;
			txt = new TextBlock();
			txt.FontSize = TitleFontSize2;
			txt.FontFamily = Fonts.TextFamily06;
			txt.FontWeight = GetFontWeight(Fonts.TextStyle06);
			txt.FontStyle = GetFontStyle(Fonts.TextStyle06);
			txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

			Grid.SetRow(txt, 0);
			Grid.SetRowSpan(txt, 2);
			Grid.SetColumn(txt, 0);
			Grid.SetColumnSpan(txt, 10);
 
			txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Text = GlobalState.ExpandTemplateSegments(resMgr.GetString("NatalOptNm"), ref resMgr)[8] + " " + GlobalState.ExpandTemplateSegments(resMgr.GetString("DBChartLabelNm"), ref resMgr)[1];

			gr1.Children.Add(txt);

			DallaRa.LalKitab lallal = new DallaRa.LalKitab();
			byte[][] frj;
			lallal.CallLkFriendShipTable(out frj);


            string nLKf = "";

            // frj entries 0 to 3 choose either the three-Separator filler or segments 0 to 2 of
            // tFriendship3; tFriendship3 must expand to at least three segments.
            Latitudes = new string[] { Separator + Separator + Separator, 
			   GlobalState.ExpandTemplateSegments(resMgr.GetString("tFriendship3"), ref resMgr)[0] , GlobalState.ExpandTemplateSegments(resMgr.GetString("tFriendship3"), ref resMgr)[1]  , GlobalState.ExpandTemplateSegments(resMgr.GetString("tFriendship3"), ref resMgr)[2]  
			};
			 
			gr1.RowDefinitions.Add(new RowDefinition());
			Irow++;

			txt = new TextBlock();
			txt.FontSize = HeaderFontSize;
			txt.FontFamily = Fonts.TextFamily08;
			txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
			txt.FontStyle = GetFontStyle(Fonts.TextStyle08);
			txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(txt, Irow);
			Grid.SetColumn(txt, 0);
			txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			txt.VerticalAlignment = VerticalAlignment.Center;
			txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
			txt.Text = HeaderLabels[0];
			gr1.Children.Add(txt);

			for (int i1 = 1; i1 <= 9; i1++)
			{
				txt = new TextBlock();
				txt.FontSize = HeaderFontSize;
				txt.FontFamily = Fonts.TextFamily08;
				txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
				txt.FontStyle = GetFontStyle(Fonts.TextStyle08);
				txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(txt, Irow);
				Grid.SetColumn(txt, i1);
				txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				txt.VerticalAlignment = VerticalAlignment.Center;
				txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				txt.Text = PlanetNames2[i1];
				gr1.Children.Add(txt);

			}
			 
			// Rows 3 to 11 again pair the label PlanetNames2[Irw + 1] with frj row Irw.
			for (int Irw = 0; Irw < 9; Irw++)
			{
				gr1.RowDefinitions.Add(new RowDefinition());
				Irow++;
				txt = new TextBlock();
				txt.FontSize = LabelFontSize;
				txt.FontFamily = Fonts.TextFamily03;
				txt.FontWeight = GetFontWeight(Fonts.TextStyle03);
				txt.FontStyle = GetFontStyle(Fonts.TextStyle03);
				txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txt, Irow);
				Grid.SetColumn(txt, 0);
				txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				txt.VerticalAlignment = VerticalAlignment.Center;
				txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				txt.Text = PlanetNames2[Irw + 1];
				gr1.Children.Add(txt);


				for (int Icl = 0; Icl < 9; Icl++)
				{
					nLKf = Latitudes[frj[Irw][Icl]]; 
					txt = new TextBlock();
					txt.FontSize = SmallFontSize2;
					txt.FontFamily = Fonts.TextFamily05;
					txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
					txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					Grid.SetRow(txt, Irow);
					Grid.SetColumn(txt, Icl + 1);
					txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					txt.VerticalAlignment = VerticalAlignment.Center; txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
					txt.Text = nLKf;
					gr1.Children.Add(txt);
				}
			}
			Border brd = new Border();

			if (BordersEnabled)
			{
				brd.BorderThickness = new Thickness(1, 1, 1, 1);
				brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

				brd.CornerRadius = new CornerRadius(BorderRadius);
			}
			 
			// The rule bounds match the wide table's, since both tables have ten columns and
			// twelve rows.
			int sth = 9;
			AddVerticalRules(ref gr1, 2, Irow + 1, sth);
			int[] cli = { 1, 2 };
			AddRowRules(ref gr1, cli, sth + 1, 2);
			AddRangeRowRules(ref gr1, 3, sth + 1, Irow);

			brd.Child = gr1;

			vbg00.Child = brd;

			gr00.Children.Add(vbg00);
			Page.Children.Add(gr00);

		}
		/// <summary>
		/// Renders a three-column table with nine data rows. Column 0 holds the planet name, column
		/// 1 a text picked from LKGrahRasiPhalNm, and column 2 a name from GrahaRasiNames.
		/// CallGrahaRashiPhal fills nlksc and nhijo, which start null and are read at indexes 1 to
		/// 9, so each must end up with at least ten entries.
		/// </summary>
		private void RenderGrahaRashiTable(double b, double e, double p, double s, double meW, double meH)
		{
			double Dxb = b, Dxe = e, Dxs = s; ;
			BaseOffset = 0;
			ComputeScale(meW, meH);
			double top = ScaleHorizontal(Dxb), lef = ScaleHorizontal(p);
			double limf = ScaleX;
			if (ScaleX > ScaleY)
				limf = ScaleY;
			SmallFontSize2 = (int)((BaseSize + Padding) * limf);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * limf);
			LabelFontSize = (int)((LabelBaseSize + Padding) * limf);
			TitleFontSize2 = (int)((TitleBaseSize + Padding) * limf);
			CellFontSize = (int)((ValueBaseSize + Padding) * limf);
		 
			Grid gr1 = new Grid();
			gr1.Width = meW * WidthScale;
			gr1.Height = meH * HeightScale;
			ColumnDefinition clD0 = new ColumnDefinition();

			// Widths of 130, 380 and 130 times ScaleX total 640 * ScaleX, the same as the wide
			// cross table; the wide middle column holds the LKGrahRasiPhalNm texts.
			clD0.Width = new GridLength(130 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(380 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			clD0 = new ColumnDefinition();
			clD0.Width = new GridLength(130 * ScaleX);
			gr1.ColumnDefinitions.Add(clD0);
			TextBlock txt;

			int Irow = -1;
			Grid gr00 = new Grid();
			RowDefinition rwD0 = new RowDefinition();
			gr00.RowDefinitions.Add(rwD0);
			ColumnDefinition clD1 = new ColumnDefinition();
			gr00.ColumnDefinitions.Add(clD1);
			Viewbox vbg00 = new Viewbox();

			gr00.Margin = new Thickness(top, lef, Dxe, Dxs)
			  ;
			gr00.Width = meW * WidthScale;
			gr00.Height = meH * HeightScale;
			gr00.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

			Grid.SetRow(vbg00, 0);
			Grid.SetColumn(vbg00, 0);
			vbg00.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			vbg00.Stretch = System.Windows.Media.Stretch.Fill;

			gr1.RowDefinitions.Add(new RowDefinition());
			Irow++;
			gr1.RowDefinitions.Add(new RowDefinition());
			Irow++;
			txt = new TextBlock();
			txt.FontSize = TitleFontSize2;
			txt.FontFamily = Fonts.TextFamily06;
			txt.FontWeight = GetFontWeight(Fonts.TextStyle06);
			txt.FontStyle = GetFontStyle(Fonts.TextStyle06);
			txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

			Grid.SetRow(txt, 0);
			Grid.SetRowSpan(txt, 2);
			Grid.SetColumn(txt, 0);
			// The title spans only the three columns here and uses segment 9 of NatalOptNm on its
			// own.
			Grid.SetColumnSpan(txt, 3);

			txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			txt.VerticalAlignment = VerticalAlignment.Center;
			txt.Text = GlobalState.ExpandTemplateSegments(resMgr.GetString("NatalOptNm"), ref resMgr)[9];

			gr1.Children.Add(txt);

			// GrahaRasiNames is a class field replaced on each call; the values in nlksc index it
			// directly, so each must lie within its segment count.
			GrahaRasiNames = GlobalState.ExpandTemplateSegments(resMgr.GetString("DBGrahaRasi"), ref resMgr);

            byte[] nhijo = null, nlksc = null;
			DallaRa.LalKitab lallal = new DallaRa.LalKitab();
            lallal.CallGrahaRashiPhal(ref nlksc, ref nhijo);

			string[] lkn = GlobalState.ExpandTemplateSegments(resMgr.GetString("LKGrahRasiPhalNm"), ref resMgr);

            // Latitudes is reused as the header list, and the mapping is not in index order:
            // segment 0 heads column 0, segment 2 heads column 1 and segment 1 heads column 2.
            Latitudes = GlobalState.ExpandTemplateSegments(resMgr.GetString("tLKGraha&RashiPhal"), ref resMgr);
			gr1.RowDefinitions.Add(new RowDefinition());
			Irow++;

			txt = new TextBlock();
			txt.FontSize = HeaderFontSize;
			txt.FontFamily = Fonts.TextFamily08;
			txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
			txt.FontStyle = GetFontStyle(Fonts.TextStyle08);
			txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(txt, Irow);
			Grid.SetColumn(txt, 0);
			txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			txt.VerticalAlignment = VerticalAlignment.Center;
			txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
			txt.Text = Latitudes[0];
			gr1.Children.Add(txt);
			txt = new TextBlock();
			txt.FontSize = HeaderFontSize;
			txt.FontFamily = Fonts.TextFamily08;
			txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
			txt.FontStyle = GetFontStyle(Fonts.TextStyle08);
			txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(txt, Irow);
			Grid.SetColumn(txt, 1);
			txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			txt.VerticalAlignment = VerticalAlignment.Center;
			txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
			txt.Text = Latitudes[2];
			gr1.Children.Add(txt);
			txt = new TextBlock();
			txt.FontSize = HeaderFontSize;
			txt.FontFamily = Fonts.TextFamily08;
			txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
			txt.FontStyle = GetFontStyle(Fonts.TextStyle08);
			txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(txt, Irow);
			Grid.SetColumn(txt, 2);
			txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			txt.VerticalAlignment = VerticalAlignment.Center;
			txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
			txt.Text = Latitudes[1];
			gr1.Children.Add(txt);

			int	irwBB = 0;
            string nLKf = "";
		 
			// Irw runs 1 to 9, so PlanetNames2, nlksc and nhijo are read from index 1 and their
			// index 0 is unused; Irow runs 3 to 11, giving twelve rows.
			for (int Irw = 1; Irw <= 9; Irw++)
			{
				gr1.RowDefinitions.Add(new RowDefinition());
				Irow++;
				txt = new TextBlock();
				txt.FontSize = SmallFontSize2;
				txt.FontFamily = Fonts.TextFamily05;
				txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
				txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
				txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txt, Irow);
				Grid.SetColumn(txt, 0);
				txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				txt.VerticalAlignment = VerticalAlignment.Center;
				txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				txt.Text = PlanetNames2[Irw];
				gr1.Children.Add(txt);
				
				txt = new TextBlock();
				txt.FontSize = SmallFontSize2;
				txt.FontFamily = Fonts.TextFamily05;
				txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
				txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
				txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txt, Irow);
				Grid.SetColumn(txt, 2);
				txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				txt.VerticalAlignment = VerticalAlignment.Center;
				txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				txt.Text = GrahaRasiNames[nlksc[Irw]];
				gr1.Children.Add(txt);
				// lkn is read as nine blocks of twelve, one block per row, and nhijo values 1 to
				// 12 pick the entry within a block. For Irw 3 and nhijo[3] 5 the index is 2 * 12 +
				// 4 = 28. An nhijo value of 0 gives -1 for the first row, which throws; for any
				// later row it gives the previous block's last entry.
				irwBB = (Irw - 1) * 12 + nhijo[Irw] - 1;
				nLKf = lkn[irwBB];

				txt = new TextBlock();
				txt.FontSize = SmallFontSize2;
				txt.FontFamily = Fonts.TextFamily05;
				txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
				txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
				txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txt, Irow);
				Grid.SetColumn(txt, 1);
				txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				txt.VerticalAlignment = VerticalAlignment.Center;
				txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				txt.Text = nLKf;
				gr1.Children.Add(txt);
			}
			Border brd = new Border();

			if (BordersEnabled)
			{
				brd.BorderThickness = new Thickness(1, 1, 1, 1);
				brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

				brd.CornerRadius = new CornerRadius(BorderRadius);
			}
			 
			// sth 2 is the last of three column indexes, so sth + 1 = 3 columns, and Irow + 1 is
			// again twelve rows.
			int sth = 2;
			AddVerticalRules(ref gr1, 2, Irow + 1, sth);
			int[] cli = { 1, 2 };
			AddRowRules(ref gr1, cli, sth + 1, 2);
			AddRangeRowRules(ref gr1, 3, sth + 1, Irow);

			brd.Child = gr1;

			vbg00.Child = brd;
			// The Viewbox goes into gr00 only after it holds the Border, and gr00 joins Page last,
			// so Page receives the finished tree in one addition.
			gr00.Children.Add(vbg00);
			Page.Children.Add(gr00);

		}
	}

}
