/*
 * Builds one printed page with a table of ascendant ending corrections by latitude. A reference
 * set of ascendant ending values for the twelve signs is computed once at a fixed place at 23:00N.
 * The same values are then computed for each whole latitude from 0N to 60N, and each cell shows
 * the signed difference from the reference, wrapped into the range -720 to 720. Each computation
 * first swaps DallaRa.GlobalFunction.ActiveSet, then calls Astronomy.SetAstroData, then
 * CallAscEnding1ReportForCity. The grid is wrapped in a Border and a filling Viewbox and added to
 * Page through an outer margin grid.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Printing;
using System.Resources;
using DallaRa;



namespace Horoscope
{
	public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Lays out one grid with 13 columns: column 0 holds the latitude label and columns 1 to 12
		/// hold one sign each. Rows 0 and 1 hold the title, row 2 the sign header, and rows 3 to 63
		/// one latitude each, so row ends at 63. The method leaves ActiveSet pointing at the set
		/// for 60N and overwrites the shared Latitudes field twice.
		/// </summary>
		private void BuildAscendantPage4(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
		{
			StartPage();
			BaseOffset = 0;
			// SetPageScale runs before ScaleHorizontal, ScaleVertical and ScaleX are read below.
			SetPageScale(pageWidth, pageHeight);

			double left1 = ScaleHorizontal(left);
			double top1 = ScaleVertical(top);

			// The smaller of the two axis scales is used for fonts, so text sized for one axis
			// does not overflow the other.
			double scale = ScaleX;
			if (ScaleX > ScaleY)
				scale = ScaleY;

			// ChartType 0 and 11 take the second set of font bases. The title choice below tests
			// only for 0, so ChartType 11 uses these sizes with the second title.
			if (ChartType != 0 && ChartType != 11)
			{
				SmallFontSize2 = (int)((BaseSize - 1 + Padding) * scale);
				TitleFontSize = (int)((TitleFontBase + Padding) * scale);
				TitleFontSize2 = (int)((TitleBaseSize - 2 + Padding) * scale);
				CellFontSize = (int)((BaseSize - 5 + Padding) * scale);
			}
			else
			{
				SmallFontSize2 = (int)((BaseSize + Padding) * scale);
				TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
				TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
				CellFontSize = (int)((ValueBaseSize + Padding) * scale);
			}

			CalculationHelpers lp4 = new CalculationHelpers();

			System.Windows.Controls.Grid g1 = new System.Windows.Controls.Grid();
			g1.Width = pageWidth * WidthScale;
			g1.Height = pageHeight * HeightScale;

			System.Windows.Controls.ColumnDefinition colg1 = new System.Windows.Controls.ColumnDefinition();
			// Column 0 is 52 units wide for the latitude label, and each of the 12 sign columns is
			// 49 units, all scaled by ScaleX.
			colg1.Width = new GridLength(52d * ScaleX);
			g1.ColumnDefinitions.Add(colg1);
			for (int c = 0; c < 12; c++)
			{
				colg1 = new System.Windows.Controls.ColumnDefinition();
				colg1.Width = new GridLength(49d * ScaleX);
				g1.ColumnDefinitions.Add(colg1);
			}

			System.Windows.Controls.TextBlock tblk;
			int row = -1;
			System.Windows.Controls.Grid g = new System.Windows.Controls.Grid();
			g.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			g.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			System.Windows.Controls.Viewbox viewBox = new System.Windows.Controls.Viewbox();
			g.Margin = new Thickness(left1, top1, right, bottom);
			g.Width = pageWidth * WidthScale;
			g.Height = pageHeight * HeightScale;
			g.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			System.Windows.Controls.Grid.SetRow(viewBox, 0);
			System.Windows.Controls.Grid.SetColumn(viewBox, 0);
			viewBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			viewBox.Stretch = System.Windows.Media.Stretch.Fill;

			int j;
			string[] headers = new string[13];
			// The first header cell is element 7 of the expanded lBirthDetails resource, and the
			// next twelve are the sign names. The Latitudes field holds these headers only until
			// the header row is drawn.
			headers[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
			for (j = 0; j < 12; j++)
				headers[j + 1] = SignNames[j];
			Latitudes = headers;

			string title = "";
			if (ChartType == 0)
			{
				title = "Ascendent Ending Correction- Based on Latitude";
			}
			else
			{
				title = "v{kka'kkuqlkj yXu la'k®/ku lkj.kh";
			}

			// Two rows are added for the title, which leaves row at 1, so the title spans rows 0
			// and 1 and all 14 columns.
			for (j = 0; j < 2; j++)
			{
				g1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
				row++;
			}

			tblk = new System.Windows.Controls.TextBlock();
			tblk.FontSize = (double)TitleFontSize;
			tblk.FontFamily = Fonts.TextFamily08;
			tblk.FontWeight = System.Windows.FontWeights.Bold;
			tblk.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

			System.Windows.Controls.Grid.SetRow(tblk, row - 1);
			System.Windows.Controls.Grid.SetRowSpan(tblk, 2);
			System.Windows.Controls.Grid.SetColumn(tblk, 0);
			System.Windows.Controls.Grid.SetColumnSpan(tblk, 14);
			tblk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			tblk.VerticalAlignment = System.Windows.VerticalAlignment.Center;

			tblk.Text = title;
			g1.Children.Add(tblk);

			// ae holds the reference values and be holds the values for the current latitude, one
			// per sign.
			double[] ae = new double[12];
			double[] be = new double[12];
			DallaRa.Panchang pl = new DallaRa.Panchang();
			DallaRa.DtType dt = default(DallaRa.DtType);

			if (Astronomy == null)
				Astronomy = new DallaRa.Astronomy();

			// The reference set is a fixed date and time at 23:00N and 82:30E. Its results in ae
			// are the baseline that every latitude row is subtracted from.
			DallaRa.SetClass ii = new DallaRa.SetClass();
			ii.DOB.StrToDtType("01/07/2001");
			ii.TOB.StrToTmType("12:00:00");
			ii.Latitude.StrToLatLongType("23:00N");
			ii.Longitude.StrToLatLongType("82:30E");
			ii.Zone.StrToLatLongType("82:30E");
			ii.City = "Ujjain";
			ii.Country = "India";
			ii.TCor = 0.0;
			DallaRa.GlobalFunction.ActiveSet = null;
			DallaRa.GlobalFunction.ActiveSet = ii;

			Astronomy.SetAstroData();
			dt.StrToDtType(ii.DOB.DateToStr());

			// This call must come after ActiveSet is assigned and SetAstroData has run, so that it
			// works on the reference set.
			pl.CallAscEnding1ReportForCity(dt, out ae);

			// The header row is row 2 and has a fixed height of 18 * ScaleY; the data rows that
			// follow take the remaining space.
			g1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			g1.RowDefinitions[row].Height = new System.Windows.GridLength(18 * ScaleY);

			for (j = 0; j < Latitudes.Length; j++)
			{
				tblk = new System.Windows.Controls.TextBlock();
				tblk.FontSize = (double)SmallFontSize2;
				tblk.FontFamily = Fonts.TextFamily11;
				tblk.FontWeight = System.Windows.FontWeights.Bold;
				tblk.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

				System.Windows.Controls.Grid.SetRow(tblk, row);
				System.Windows.Controls.Grid.SetColumn(tblk, j);
				tblk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				tblk.VerticalAlignment = System.Windows.VerticalAlignment.Center;

				tblk.Text = Latitudes[j];
				g1.Children.Add(tblk);
			}

			// Latitudes is now overwritten with 61 latitude strings. Index i gives i degrees
			// north, which matches the loop below running from 0 to 60 inclusive.
			Latitudes = new string[] { "00:00N", "01:00N", "02:00N", "03:00N", "04:00N", "05:00N", "06:00N", "07:00N", "08:00N", "09:00N", "10:00N", "11:00N", "12:00N", "13:00N", "14:00N", "15:00N", "16:00N", "17:00N", "18:00N", "19:00N", "20:00N", "21:00N", "22:00N", "23:00N", "24:00N", "25:00N", "26:00N", "27:00N", "28:00N", "29:00N", "30:00N", "31:00N", "32:00N", "33:00N", "34:00N", "35:00N", "36:00N", "37:00N", "38:00N", "39:00N", "40:00N", "41:00N", "42:00N", "43:00N", "44:00N", "45:00N", "46:00N", "47:00N", "48:00N", "49:00N", "50:00N", "51:00N", "52:00N", "53:00N", "54:00N", "55:00N", "56:00N", "57:00N", "58:00N", "59:00N", "60:00N" };

			Run r1 = new Run();

			for (int i = 0; i <= 60; i++)
			{
				// A new set is built for each latitude, differing from the others only in
				// latitude. The second StrToLatLongType call on Latitude replaces the 00:00N
				// assigned first.
				DallaRa.SetClass k = new DallaRa.SetClass();
				k.DOB.StrToDtType("01/07/2001");
				k.TOB.StrToTmType("00:00:00");
				k.Latitude.StrToLatLongType("00:00N");
				k.Longitude.StrToLatLongType("82:30E");
				k.Zone.StrToLatLongType("82:30E");
				k.City = "Agartala";
				k.Country = "India";
				k.TCor = 0.0;
				k.Latitude.StrToLatLongType(Latitudes[i]);
				DallaRa.GlobalFunction.ActiveSet = null;
				DallaRa.GlobalFunction.ActiveSet = k;

				Astronomy.SetAstroData();

				dt.StrToDtType(k.DOB.DateToStr());

				pl.CallAscEnding1ReportForCity(dt, out be);
				int yV = 0, sV = 0, sV1 = 0;

				g1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
				row++;

				tblk = new System.Windows.Controls.TextBlock();
				tblk.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);

				System.Windows.Controls.Grid.SetRow(tblk, row);
				System.Windows.Controls.Grid.SetColumn(tblk, 0);
				tblk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				tblk.VerticalAlignment = System.Windows.VerticalAlignment.Center;

				r1 = new Run();
				// The label is the two-digit degree number, for example 05 when i is 5. A
				// half-size superscript o serves as the degree mark, followed by element 0 of the
				// DirectionLabels resource.
				r1.Text = string.Format("{0:D2}", i);
				r1.FontSize = (double)CellFontSize;
				r1.FontFamily = Fonts.TextFamily25;

				tblk.Inlines.Add(r1);

				r1 = new Run("o");

				r1.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
				r1.FontSize = CellFontSize * 0.5;
				r1.FontFamily = Fonts.TextFamily25;

				tblk.Inlines.Add(r1);

				r1 = new Run();
				r1.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[0];
				r1.FontSize = (double)SmallFontSize2;
				r1.FontFamily = Fonts.TextFamily05;

				tblk.Inlines.Add(r1);

				g1.Children.Add(tblk);

				for (j = 0; j < 12; j++)
				{
					// Both values are turned into whole numbers by ToTotalMinutes, and the cell
					// shows the latitude value minus the reference value.
					lp4.ToTotalMinutes(ae[j], out yV);
					lp4.ToTotalMinutes(be[j], out sV);

					sV1 = sV - yV;

					// The difference is wrapped by a full 1440 so it stays between -720 and 720.
					// For example, with a reference of 1430 and a latitude value of 10, the raw
					// difference is -1420, which becomes 20.
					if (sV1 < -720)
						sV1 = sV1 + 1440;
					else if (sV1 > 720)
						sV1 = sV1 - 1440;

					tblk = new System.Windows.Controls.TextBlock();
					tblk.FontSize = (double)CellFontSize;
					tblk.FontFamily = Fonts.TextFamily25;
					tblk.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

					System.Windows.Controls.Grid.SetRow(tblk, row);
					System.Windows.Controls.Grid.SetColumn(tblk, (j + 1));
					// The cells are right-aligned with a 3-unit right margin, so numbers of
					// different widths line up on their last digit.
					tblk.Margin = new Thickness(0, 0, 3, 0);

					tblk.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					tblk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					tblk.Text = System.Convert.ToString(sV1);
					g1.Children.Add(tblk);
				}
			}

			// These two one-unit lines sit at the top of row 2 and at the top of row 3, framing
			// the header row from above and below.
			System.Windows.Controls.Border br = new System.Windows.Controls.Border();
			br.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
			br.CornerRadius = new CornerRadius(BorderRadius);
			br.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

			br.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			br.VerticalAlignment = System.Windows.VerticalAlignment.Top;
			System.Windows.Controls.Grid.SetRow(br, 2);
			System.Windows.Controls.Grid.SetColumn(br, 0);
			System.Windows.Controls.Grid.SetColumnSpan(br, 14);
			g1.Children.Add(br);

			br = new System.Windows.Controls.Border();
			br.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
			br.CornerRadius = new CornerRadius(BorderRadius);
			br.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

			br.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			br.VerticalAlignment = System.Windows.VerticalAlignment.Top;
			System.Windows.Controls.Grid.SetRow(br, 3);
			System.Windows.Controls.Grid.SetColumn(br, 0);
			System.Windows.Controls.Grid.SetColumnSpan(br, 14);
			g1.Children.Add(br);

			// With row at 63, row / 5 is 12, so i runs from 1 to 11. That draws thin lines under
			// rows 8, 13 and so on up to 58, which are the rows for 5N, 10N and so on up to 55N.
			// This gives a rule after every fifth latitude.
			for (int i = 1; i < row / 5; i++)
			{
				br = new System.Windows.Controls.Border();
				br.BorderThickness = new Thickness(0d, 0d, 0d, .5);
				br.CornerRadius = new CornerRadius(BorderRadius);
				br.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34);

				br.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				br.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
				System.Windows.Controls.Grid.SetRow(br, ((i * 5) + 3));
				System.Windows.Controls.Grid.SetColumn(br, 0);
				System.Windows.Controls.Grid.SetColumnSpan(br, 14);
				g1.Children.Add(br);
			}

			// One thin vertical line runs on the right edge of each column, starting at the header
			// row and spanning down through the data rows.
			for (j = 0; j < 14; j++)
			{
				br = new System.Windows.Controls.Border();
				br.BorderThickness = new Thickness(.5, 0d, 0d, 0d);
				br.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

				br.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				br.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				System.Windows.Controls.Grid.SetRow(br, 2);
				System.Windows.Controls.Grid.SetColumn(br, j);
				System.Windows.Controls.Grid.SetRowSpan(br, row);
				g1.Children.Add(br);
			}

			// When BordersEnabled is false, the outer frame is drawn from separate lines: on the
			// right, on the left, and under the last data row. When it is true, controlBorder
			// below draws the whole frame.
			if (!BordersEnabled)
			{
				br = new System.Windows.Controls.Border();
				br.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
				br.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

				br.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				br.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				System.Windows.Controls.Grid.SetRow(br, 2);
				System.Windows.Controls.Grid.SetColumn(br, 13);
				System.Windows.Controls.Grid.SetRowSpan(br, (row + 1));
				g1.Children.Add(br);

				br = new System.Windows.Controls.Border();
				br.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
				br.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

				br.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				br.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

				System.Windows.Controls.Grid.SetRow(br, 2);
				System.Windows.Controls.Grid.SetColumn(br, 0);
				System.Windows.Controls.Grid.SetRowSpan(br, (row + 1));
				g1.Children.Add(br);

				br = new System.Windows.Controls.Border();
				br.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
				br.CornerRadius = new CornerRadius(BorderRadius);
				br.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

				br.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				br.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

				System.Windows.Controls.Grid.SetRow(br, row);
				System.Windows.Controls.Grid.SetColumn(br, 0);
				System.Windows.Controls.Grid.SetColumnSpan(br, 14);

				g1.Children.Add(br);
			}

			System.Windows.Controls.Border controlBorder = new System.Windows.Controls.Border();
			if (BordersEnabled)
			{
				controlBorder.BorderThickness = new Thickness(1, 1d, 1d, 1d);
				controlBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

				controlBorder.CornerRadius = new CornerRadius(BorderRadius);
			}

			// j2 is passed on to the rule helpers, which add the remaining lines to g1 by
			// reference.
			int j2 = 9;
			AddVerticalRules(ref g1, 4, (row + 1), j2);
			AddRowRules(ref g1, new int[] { 1, 2, 3 }, (j2 + 1), 3);
			AddRangeRowRules(ref g1, 5, (j2 + 1), row);
			AddVerticalRulesAt(ref g1, 3, new int[] { 17, 20, 23 }, 1);

			// The table sits inside controlBorder, which sits inside a Viewbox with Stretch.Fill.
			// The whole table is therefore stretched to fill the outer grid g. That grid's margin
			// uses the scaled left and top values but the raw right and bottom values.
			controlBorder.Child = g1;
			viewBox.Child = controlBorder;
			g.Children.Add(viewBox);
			Page.Children.Add(g);
		}
	}
}
