/*
 * Builds two printable WPF panels and adds each to Page: an ashtakavarga pinda table for the
 * active chart, and a favourable-points table that puts the results for MaleSet and FemaleSet side
 * by side. Both methods follow the same path. They reset BaseOffset and call SetPrintScale before
 * reading ScaleX and ScaleY, then derive margins and font sizes. Next they fill a Grid with
 * TextBlocks, optionally wrap it in a Border with rules, and place it in a Fill-stretched Viewbox
 * inside an outer margin Grid. They share the class's font-size fields, label arrays and the
 * global GlobalFunction.ActiveSet. The favourable-points method leaves that ActiveSet set to null
 * when it returns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using DallaRa;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.Resources;
using PdfSharp.Drawing.Layout;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{
		/// <summary>
		/// Lays out a label column plus one column per planet, then four rows: a title, planet
		/// names, and three pinda rows. When OptAshtakVarga is set, the table has seven value
		/// columns and planet index 0 is skipped; otherwise it has eight columns starting at index
		/// 0.
		/// </summary>
		private void DrawAshtakVargaTable(double X, double RightMargin, double Y, double BottomMargin, double Width, double Height)
		{
			double Xoffset = X;
			double Rightoffset = RightMargin;
			double Bottomoffset = BottomMargin;

			BaseOffset = 0;
			SetPrintScale(Width, Height);
			double leftMargin = GetLeftMargin(Xoffset);
			double topMargin = GetTopMargin(Y);

			// Text is capped at ScaleY, while column widths still use the full ScaleX.
			// Large pages therefore get wider cells without oversized text.
			double textScale = ScaleX;
			if (ScaleX > ScaleY)
			{
				textScale = ScaleY;
			}

			// Each size is (base + Padding) * textScale truncated to int; for example, a base of
			// 10, a Padding of 2 and a textScale of 1.5 give 18.
			SmallFontSize2 = (int)((BaseSize + Padding) * textScale);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * textScale);
			LabelFontSize = (int)((LabelFontBase + Padding) * textScale);
			TitleFontSize2 = (int)((TitleFontBase + Padding) * textScale);
			CellFontSize = (int)((TitleFontBase + Padding) * textScale);
			// For chart types other than 0 and 11, the cell font is built from a base three points
			// smaller. This value only reaches the chart-name run in the title, because
			// CellFontSize is recomputed before the value cells are built.
			if (ChartType != 0 && ChartType != 11)
			{
				CellFontSize = (int)((TitleFontBase - 3 + Padding) * textScale);
			}

			Grid ucCanvas = new Grid();
			// The inner grid is sized with WidthScale and HeightScale, while column widths use
			// ScaleX, so the two scales can differ and the Viewbox stretches the result.
			ucCanvas.Width = Width * WidthScale;
			ucCanvas.Height = Height * HeightScale;

			ColumnDefinition ucCnvsCols;
			// Both layouts add up to the same width: 160 + 8 * 60 = 640 and 150 + 7 * 70 = 640,
			// both times ScaleX. Toggling the option therefore changes only how the width is
			// split.
			if (GlobalFunction.ActiveSet.OptAshtakVarga == false)
			{
				ucCnvsCols = new ColumnDefinition();
				ucCnvsCols.Width = new GridLength(160 * ScaleX);
				ucCanvas.ColumnDefinitions.Add(ucCnvsCols);

				for (int c = 0; c < 8; c++)
				{
					ucCnvsCols = new ColumnDefinition();
					ucCnvsCols.Width = new GridLength(60 * ScaleX);
					ucCanvas.ColumnDefinitions.Add(ucCnvsCols);
				}
			}
			else
			{
				ucCnvsCols = new ColumnDefinition();
				ucCnvsCols.Width = new GridLength(150 * ScaleX);
				ucCanvas.ColumnDefinitions.Add(ucCnvsCols);

				for (int c = 0; c < 7; c++)
				{
					ucCnvsCols = new ColumnDefinition();
					ucCnvsCols.Width = new GridLength(70 * ScaleX);
					ucCanvas.ColumnDefinitions.Add(ucCnvsCols);
				}
			}

			TextBlock tBlock;
			// RowCnt tracks the index of the last row added, so it starts at -1 and becomes 0 with
			// the first row.
			int RowCnt = -1;
			ucCanvas.RowDefinitions.Add(new RowDefinition());
			RowCnt += 1;
			Grid prevGrid = new Grid();
			prevGrid.RowDefinitions.Add(new RowDefinition());
			prevGrid.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox prevCanvas = new Viewbox();

			// The outer grid carries the placement on the page through its margins; the inner grid
			// only sets the table's size.
			prevGrid.Margin = new Thickness(leftMargin, topMargin, Rightoffset, Bottomoffset);
			prevGrid.Width = Width * WidthScale;
			prevGrid.Height = Height * HeightScale;
			prevGrid.HorizontalAlignment = HorizontalAlignment.Stretch;

			Grid.SetRow(prevCanvas, 0);
			Grid.SetColumn(prevCanvas, 0);

			prevCanvas.HorizontalAlignment = HorizontalAlignment.Left;
			// Stretch.Fill scales the child to fill the available space without keeping its aspect
			// ratio.
			prevCanvas.Stretch = Stretch.Fill;

			byte[] RPind,
			GPInd;

			Astronomy Ast = new Astronomy();
			Ast.CallAshtakVargaCalc(out RPind, out GPInd);


			// This makes row 1, so the title below starts at row RowCnt - 1 = 0, spans two rows
			// and spans nine columns across the table.
			ucCanvas.RowDefinitions.Add(new RowDefinition());
			RowCnt += 1;
			tBlock = new TextBlock();
			tBlock.FontWeight = GetFontWeight(Fonts.TextStyle06);
			tBlock.FontStyle = GetFontStyle(Fonts.TextStyle06);
			tBlock.HorizontalAlignment = HorizontalAlignment.Center;
			tBlock.VerticalAlignment = VerticalAlignment.Center;
			Grid.SetRow(tBlock, RowCnt - 1);
			Grid.SetRowSpan(tBlock, 2);
			Grid.SetColumn(tBlock, 0);
			Grid.SetColumnSpan(tBlock, 9);

			Run run1 = new Run();
			run1.FontSize = TitleFontSize2;
			run1.FontFamily = Fonts.TextFamily06;
			run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			// Only segment 5 of the expanded table template is used as the title text.
			run1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAshtakTableStr"), ref LanguageResources)[5];

			tBlock.Inlines.Add(run1);

			run1 = new Run();
			run1.FontFamily = Fonts.TextFamily25;
			run1.FontSize = CellFontSize;
			run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			run1.Text = " - " + GlobalFunction.ActiveSet.Name;
			tBlock.Inlines.Add(run1);

			ucCanvas.Children.Add(tBlock);

			// Row 2 is the header row, which is filled with planet names in the loop further down.
			ucCanvas.RowDefinitions.Add(new RowDefinition());
			RowCnt += 1;

			// Latitudes is reused here for the expanded row labels. Segments 0 to 2 name the three
			// pinda rows, and segment 3 is added as a common suffix to each.
			Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAstakvargaShodya"), ref LanguageResources);

			// iStrt sets the first planet index the value loop reads, which keeps the column count
			// in step with the layout chosen above.
			byte iStrt = 0;
			if (GlobalFunction.ActiveSet.OptAshtakVarga == false)
			{
				iStrt = 0;
			}
			else
			{
				iStrt = 1;
			}

			// Value cells use their own base size, replacing the title-cell size set earlier.
			CellFontSize = (int)((ValueBaseSize + Padding) * textScale);
			// Builds the labels in column 0 for rows 3, 4 and 5 as RowCnt moves up from 2.
			for (byte i = 0; i < 3; i++)
			{
				ucCanvas.RowDefinitions.Add(new RowDefinition());
				RowCnt += 1;
				tBlock = new TextBlock();
				tBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				tBlock.FontSize = LabelFontSize;
				tBlock.FontFamily = Fonts.TextFamily03;
				tBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
				tBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
				Grid.SetRow(tBlock, RowCnt);
				Grid.SetColumn(tBlock, 0);
				tBlock.HorizontalAlignment = HorizontalAlignment.Left;
				tBlock.VerticalAlignment = VerticalAlignment.Center;
				tBlock.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
				tBlock.Text = Latitudes[i].Trim() + " " + Latitudes[3];
				ucCanvas.Children.Add(tBlock);
			}


			// k is the grid column and always starts at 1, whatever iStrt is. With iStrt = 1,
			// planet indexes 1 to 7 land in columns 1 to 7, matching the seven value columns.
			int k = 0;
			for (byte i = iStrt; i < 8; i++)
			{
				k += 1;
				// Each column fills rows 2 to 5 again, so RowCnt is reset here. After the loop it
				// is left at 5, and the border rules use that value.
				RowCnt = 2;
				tBlock = new TextBlock();
				tBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				tBlock.FontSize = HeaderFontSize;
				tBlock.FontFamily = Fonts.TextFamily08;
				tBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
				tBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);

				Grid.SetRow(tBlock, RowCnt);
				Grid.SetColumn(tBlock, k);
				tBlock.HorizontalAlignment = HorizontalAlignment.Right;
				tBlock.VerticalAlignment = VerticalAlignment.Center;
				tBlock.Margin = new Thickness(0, 0, RightCellMargin, 0);
				// Planet names and pinda values are indexed by i, not k, so all four arrays use
				// the same planet numbering.
				tBlock.Text = PlanetNames2[i];
				ucCanvas.Children.Add(tBlock);

				RowCnt += 1;
				tBlock = new TextBlock();
				tBlock.FontSize = CellFontSize;
				tBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tBlock.FontFamily = Fonts.TextFamily25;
				tBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				tBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(tBlock, RowCnt);
				Grid.SetColumn(tBlock, k);
				tBlock.HorizontalAlignment = HorizontalAlignment.Right;
				tBlock.VerticalAlignment = VerticalAlignment.Center;
				tBlock.Margin = new Thickness(0, 0, RightCellMargin, 0);
				tBlock.Text = GlobalFunction.ActiveSet.RASHIPINDA[i].ToString();
				ucCanvas.Children.Add(tBlock);

				RowCnt += 1;
				tBlock = new TextBlock();
				tBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tBlock.FontSize = CellFontSize;
				tBlock.FontFamily = Fonts.TextFamily25;
				tBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				tBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(tBlock, RowCnt);
				Grid.SetColumn(tBlock, k);
				tBlock.HorizontalAlignment = HorizontalAlignment.Right;
				tBlock.VerticalAlignment = VerticalAlignment.Center;
				tBlock.Margin = new Thickness(0, 0, RightCellMargin, 0);
				tBlock.Text = GlobalFunction.ActiveSet.GRAHAPINDA[i].ToString();
				ucCanvas.Children.Add(tBlock);

				RowCnt += 1;
				tBlock = new TextBlock();
				tBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				tBlock.FontSize = CellFontSize;
				tBlock.FontFamily = Fonts.TextFamily25;
				tBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				tBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(tBlock, RowCnt);
				Grid.SetColumn(tBlock, k);
				tBlock.HorizontalAlignment = HorizontalAlignment.Right;
				tBlock.VerticalAlignment = VerticalAlignment.Center;
				tBlock.Margin = new Thickness(0, 0, RightCellMargin, 0);
				tBlock.Text = GlobalFunction.ActiveSet.SHODYAPINDA[i].ToString();
				ucCanvas.Children.Add(tBlock);
			}

			if (BorderRequired == true)
			{
				Border GridBorder = new Border();
				GridBorder.BorderThickness = new Thickness(1, 1, 1, 1);
				GridBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				GridBorder.CornerRadius = new CornerRadius(FrameCornerRadius);

				// ColCnt must match the number of value columns built above: eight, or seven when
				// OptAshtakVarga is set.
				int ColCnt = 8;
				if (GlobalFunction.ActiveSet.OptAshtakVarga == false)
				{
					ColCnt = 8;
				}
				else
				{
					ColCnt = 7;
				}
				// The rule helpers take the grid by ref and receive the row and column counts from
				// the layout. The rows go up to RowCnt + 1, which is 6 here, and the columns
				// number ColCnt + 1, which includes the label column.
				AddVerticalRules(ref ucCanvas, 2, RowCnt + 1, ColCnt);
				AddRowRules(ref ucCanvas, new int[2] { 1, 2 }, ColCnt + 1, 2);
				AddRangeRowRules(ref ucCanvas, 3, ColCnt + 1, RowCnt);

				// The Border becomes the Viewbox's child, so the frame scales together with the
				// table.
				GridBorder.Child = ucCanvas;

				prevCanvas.Child = GridBorder;
			}
			else
			{
				prevCanvas.Child = ucCanvas;
			}

			prevGrid.Children.Add(prevCanvas);

			// Each call appends a new panel to Page, so calling this twice draws the table twice.
			Page.Children.Add(prevGrid);

		}

		/// <summary>
		/// Builds a 20-row table with the labels in the middle column. The left column holds the
		/// MaleSet results, right-aligned, and the right column holds the FemaleSet results,
		/// left-aligned. Most raw results are indexes or comma-separated index lists, which are
		/// turned into localized names.
		/// </summary>
		private void DrawFavourablePointsPanel(double X, double RightMargin, double Y, double BottomMargin, double Width, double Height)
		{
			double Xoffset = X;
			double Rightoffset = RightMargin;
			double Bottomoffset = BottomMargin;

			BaseOffset = 0;
			SetPrintScale(Width, Height);
			double leftMargin = GetLeftMargin(Xoffset);
			double topMargin = GetTopMargin(Y);

			double textScale = ScaleX;
			if (ScaleX > ScaleY)
			{
				textScale = ScaleY;
			}

			SmallFontSize2 = (int)((BaseSize + Padding) * textScale);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * textScale);
			LabelFontSize = (int)((LabelFontBase + Padding) * textScale);
			TitleFontSize2 = (int)((TitleFontBase + Padding) * textScale);
			// Unlike the ashtakavarga table, the cell font here always uses ValueBaseSize and has
			// no chart-type adjustment.
			CellFontSize = (int)((ValueBaseSize + Padding) * textScale);

			Grid ucCanvas = new Grid();
			ucCanvas.Width = Width * WidthScale;
			ucCanvas.Height = Height * HeightScale;

			// The columns are 200, 120 and 200 units wide, times ScaleX: male value, label and
			// female value.
			ColumnDefinition ucCnvsCols = new ColumnDefinition();

			ucCnvsCols.Width = new GridLength(200 * ScaleX);
			ucCanvas.ColumnDefinitions.Add(ucCnvsCols);

			ucCnvsCols = new ColumnDefinition();
			ucCnvsCols.Width = new GridLength(120 * ScaleX);
			ucCanvas.ColumnDefinitions.Add(ucCnvsCols);

			ucCnvsCols = new ColumnDefinition();
			ucCnvsCols.Width = new GridLength(200 * ScaleX);
			ucCanvas.ColumnDefinitions.Add(ucCnvsCols);

			TextBlock tBlock;
			int RowCnt = -1;

			Grid prevGrid = new Grid();
			prevGrid.RowDefinitions.Add(new RowDefinition());
			prevGrid.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox prevCanvas = new Viewbox();

			prevGrid.Margin = new Thickness(leftMargin, topMargin, Rightoffset, Bottomoffset);
			prevGrid.Width = Width * WidthScale;
			prevGrid.Height = Height * HeightScale;
			prevGrid.HorizontalAlignment = HorizontalAlignment.Stretch;

			Grid.SetRow(prevCanvas, 0);
			Grid.SetColumn(prevCanvas, 0);

			prevCanvas.HorizontalAlignment = HorizontalAlignment.Left;
			prevCanvas.Stretch = Stretch.Fill;

			string[] RMRPind = null;
			string[] RFRPind = null;

			// ActiveSet is pointed at MaleSet for the first call and at FemaleSet for the second,
			// with a new Remedies instance each time. At the end it is set to null, so code that
			// runs after this method sees no active set.
			DallaRa.GlobalFunction.ActiveSet = null;
			DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
			DallaRa.Remedies Rem = new DallaRa.Remedies();
			Rem.CallFavourablePointsCalc(ref RMRPind);

			DallaRa.GlobalFunction.ActiveSet = null;
			DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
			Rem = new DallaRa.Remedies();
			Rem.CallFavourablePointsCalc(ref RFRPind);

			DallaRa.GlobalFunction.ActiveSet = null;

			// The two header resources are joined with SegmentSeparator so they expand as one
			// list. It must produce at least 20 segments, because rows 0 to 19 index into it
			// directly.
			HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lFavourabllepoints1") + GlobalState.SegmentSeparator + LanguageResources.GetString("lFavourabllepoints2"), ref LanguageResources);

			StoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavStoneNm"), ref LanguageResources);
			GodNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstGodNm"), ref LanguageResources);
			OtherStoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstOtherStoneNm"), ref LanguageResources);
			MetalNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavMetalNm"), ref LanguageResources);
			FavColorNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavColorNm"), ref LanguageResources);
			DirectionNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavDirectionNm"), ref LanguageResources);
			TimeNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavTimeNm"), ref LanguageResources);
			CerealNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstCerealsNm"), ref LanguageResources);
			LiquidNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstLiquidsNm"), ref LanguageResources);
			ItemNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstItemNm"), ref LanguageResources);

			// The rows are fixed at indexes 0 to 19, so RMRPind and RFRPind must each hold at
			// least 20 entries.
			int fPoints = 0;
			int RowsRequired = 20;
			string SingleItem = "";

			string[] RMstr, RFstr;
			for (int a = fPoints; a < RowsRequired; a++)
			{
				ucCanvas.RowDefinitions.Add(new RowDefinition());
				RowCnt += 1;

				tBlock = new TextBlock();
				tBlock.FontSize = LabelFontSize;
				tBlock.FontFamily = Fonts.TextFamily03;
				tBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
				tBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
				Grid.SetRow(tBlock, RowCnt);
				Grid.SetColumn(tBlock, 1);
				tBlock.HorizontalAlignment = HorizontalAlignment.Center;
				tBlock.Margin = new Thickness(LeftCellMargin, 0, RightCellMargin, 0);
				tBlock.VerticalAlignment = VerticalAlignment.Center;
				tBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				tBlock.Text = HeaderTexts[a];
				ucCanvas.Children.Add(tBlock);

				tBlock = new TextBlock();

				// Rows 0 to 4 show raw values in the value font; the later rows show name lists in
				// the smaller text font.
				if (a < 5)
				{
					tBlock.FontSize = CellFontSize;
					tBlock.FontFamily = Fonts.TextFamily25;
				}
				else
				{
					tBlock.FontSize = SmallFontSize2;
					tBlock.FontFamily = Fonts.TextFamily05;
				}
				tBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				tBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(tBlock, RowCnt);
				Grid.SetColumn(tBlock, 0);
				tBlock.HorizontalAlignment = HorizontalAlignment.Right;
				tBlock.Margin = new Thickness(0, 0, RightCellMargin, 0);
				tBlock.VerticalAlignment = VerticalAlignment.Center;
				tBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// How each row is decoded. Rows 0 to 4 are shown as they are. Rows 5, 6, 7, 8, 11
				// and 17 are index lists into weekday, planet, nakshatra, nakshatra, other-stone
				// and item names. The other rows are a single index into one name array, and rows
				// 10 and 12 both use StoneNames.
				if (a < 5)
				{
					tBlock.Text = RMRPind[a];
				}
				else if (a == 5)
				{
					// For example, "2, 5" splits into "2" and " 5". After trimming, this gives
					// WeekdayNames[2] and WeekdayNames[5], each followed by SeparatorText and a
					// space. An empty or non-numeric entry makes Convert.ToInt32 throw a
					// FormatException.
					RMstr = RMRPind[a].Split(',');
					SingleItem = "";
					for (byte i = 0; i < RMstr.Length; i++)
					{
						SingleItem += WeekdayNames[Convert.ToInt32(RMstr[i].Trim())] + SeparatorText + " ";
					}
					// Dropping the last two characters removes the trailing space and the final
					// character of the last separator.
					SingleItem = SingleItem.Substring(0, SingleItem.Length - 2);
					tBlock.Text = SingleItem;
				}
				else if (a == 6)
				{
					RMstr = RMRPind[a].Split(',');
					SingleItem = "";
					for (byte i = 0; i < RMstr.Length; i++)
					{
						SingleItem += PlanetNames[Convert.ToInt32(RMstr[i].Trim())] + SeparatorText + " ";
					}
					SingleItem = SingleItem.Substring(0, SingleItem.Length - 2);
					tBlock.Text = SingleItem;
				}
				else if (a == 7)
				{
					RMstr = RMRPind[a].Split(',');
					SingleItem = "";
					for (byte i = 0; i < RMstr.Length; i++)
					{
						SingleItem += NAKSHATRASARRAY[Convert.ToInt32(RMstr[i].Trim())] + SeparatorText + " ";
					}
					SingleItem = SingleItem.Substring(0, SingleItem.Length - 2);
					tBlock.Text = SingleItem;
				}
				else if (a == 8)
				{
					RMstr = RMRPind[a].Split(',');
					SingleItem = "";
					for (byte i = 0; i < RMstr.Length; i++)
					{
						SingleItem += NAKSHATRASARRAY[Convert.ToInt32(RMstr[i].Trim())] + SeparatorText + " ";
					}
					SingleItem = SingleItem.Substring(0, SingleItem.Length - 2);
					tBlock.Text = SingleItem;
				}
				else if (a == 9)
				{
					// A single-index row: the whole entry is converted to an int and used directly
					// as the index into the name array.
					tBlock.Text = GodNames[Convert.ToInt32(RMRPind[a])];
				}
				else if (a == 10)
				{
					tBlock.Text = StoneNames[Convert.ToInt32(RMRPind[a])];
				}
				else if (a == 11)
				{
					RMstr = RMRPind[a].Split(',');
					SingleItem = "";
					for (byte i = 0; i < RMstr.Length; i++)
					{
						SingleItem += OtherStoneNames[Convert.ToInt32(RMstr[i].Trim())] + SeparatorText + " ";
					}
					SingleItem = SingleItem.Substring(0, SingleItem.Length - 2);
					tBlock.Text = SingleItem;
				}
				else if (a == 12)
				{
					// Rows 10 and 12 both read StoneNames, but from different entries in the
					// result array.
					tBlock.Text = StoneNames[Convert.ToInt32(RMRPind[a])];
				}
				else if (a == 13)
				{
					tBlock.Text = MetalNames[Convert.ToInt32(RMRPind[a])];
				}
				else if (a == 14)
				{
					tBlock.Text = FavColorNames[Convert.ToInt32(RMRPind[a])];
				}
				else if (a == 15)
				{
					tBlock.Text = DirectionNames[Convert.ToInt32(RMRPind[a])];
				}
				else if (a == 16)
				{
					tBlock.Text = TimeNames[Convert.ToInt32(RMRPind[a])];
				}
				else if (a == 17)
				{
					RMstr = RMRPind[a].Split(',');
					SingleItem = "";
					for (byte i = 0; i < RMstr.Length; i++)
					{
						SingleItem += ItemNames[Convert.ToInt32(RMstr[i].Trim())] + SeparatorText + " ";
					}
					SingleItem = SingleItem.Substring(0, SingleItem.Length - 2);
					tBlock.Text = SingleItem;
				}
				else if (a == 18)
				{
					tBlock.Text = CerealNames[Convert.ToInt32(RMRPind[a])];
				}
				else if (a == 19)
				{
					tBlock.Text = LiquidNames[Convert.ToInt32(RMRPind[a])];
				}
				ucCanvas.Children.Add(tBlock);

				// The female column repeats the male column's fonts and decoding, but reads
				// RFRPind and is left-aligned with a left margin.
				tBlock = new TextBlock();
				if (a < 5)
				{
					tBlock.FontSize = CellFontSize;
					tBlock.FontFamily = Fonts.TextFamily25;
				}
				else
				{
					tBlock.FontSize = SmallFontSize2;
					tBlock.FontFamily = Fonts.TextFamily05;
				}
				tBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				tBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(tBlock, RowCnt);
				Grid.SetColumn(tBlock, 2);
				tBlock.HorizontalAlignment = HorizontalAlignment.Left;
				tBlock.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
				tBlock.VerticalAlignment = VerticalAlignment.Center;
				tBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// The row decoding must stay in step with the male branch above; otherwise the two
				// sides of a row would show different kinds of value.
				if (a < 5)
				{
					tBlock.Text = RFRPind[a];
				}
				else if (a == 5)
				{
					RFstr = RFRPind[a].Split(',');
					SingleItem = "";
					for (byte i = 0; i < RFstr.Length; i++)
					{
						SingleItem += WeekdayNames[Convert.ToInt32(RFstr[i].Trim())] + SeparatorText + " ";
					}
					SingleItem = SingleItem.Substring(0, SingleItem.Length - 2);
					tBlock.Text = SingleItem;
				}
				else if (a == 6)
				{
					RFstr = RFRPind[a].Split(',');
					SingleItem = "";
					for (byte i = 0; i < RFstr.Length; i++)
					{
						SingleItem += PlanetNames[Convert.ToInt32(RFstr[i].Trim())] + SeparatorText + " ";
					}
					SingleItem = SingleItem.Substring(0, SingleItem.Length - 2);
					tBlock.Text = SingleItem;
				}
				else if (a == 7)
				{
					RFstr = RFRPind[a].Split(',');
					SingleItem = "";
					for (byte i = 0; i < RFstr.Length; i++)
					{
						SingleItem += NAKSHATRASARRAY[Convert.ToInt32(RFstr[i].Trim())] + SeparatorText + " ";
					}
					SingleItem = SingleItem.Substring(0, SingleItem.Length - 2);
					tBlock.Text = SingleItem;
				}
				else if (a == 8)
				{
					RFstr = RFRPind[a].Split(',');
					SingleItem = "";
					for (byte i = 0; i < RFstr.Length; i++)
					{
						SingleItem += NAKSHATRASARRAY[Convert.ToInt32(RFstr[i].Trim())] + SeparatorText + " ";
					}
					SingleItem = SingleItem.Substring(0, SingleItem.Length - 2);
					tBlock.Text = SingleItem;
				}
				else if (a == 9)
				{
					tBlock.Text = GodNames[Convert.ToInt32(RFRPind[a])];
				}
				else if (a == 10)
				{
					tBlock.Text = StoneNames[Convert.ToInt32(RFRPind[a])];
				}
				else if (a == 11)
				{
					RFstr = RFRPind[a].Split(',');
					SingleItem = "";
					for (byte i = 0; i < RFstr.Length; i++)
					{
						SingleItem += OtherStoneNames[Convert.ToInt32(RFstr[i].Trim())] + SeparatorText + " ";
					}
					SingleItem = SingleItem.Substring(0, SingleItem.Length - 2);
					tBlock.Text = SingleItem;
				}
				else if (a == 12)
				{
					tBlock.Text = StoneNames[Convert.ToInt32(RFRPind[a])];
				}
				else if (a == 13)
				{
					tBlock.Text = MetalNames[Convert.ToInt32(RFRPind[a])];
				}
				else if (a == 14)
				{
					tBlock.Text = FavColorNames[Convert.ToInt32(RFRPind[a])];
				}
				else if (a == 15)
				{
					tBlock.Text = DirectionNames[Convert.ToInt32(RFRPind[a])];
				}
				else if (a == 16)
				{
					tBlock.Text = TimeNames[Convert.ToInt32(RFRPind[a])];
				}
				else if (a == 17)
				{
					RFstr = RFRPind[a].Split(',');
					SingleItem = "";
					for (byte i = 0; i < RFstr.Length; i++)
					{
						SingleItem += ItemNames[Convert.ToInt32(RFstr[i].Trim())] + SeparatorText + " ";
					}
					SingleItem = SingleItem.Substring(0, SingleItem.Length - 2);
					tBlock.Text = SingleItem;
				}
				else if (a == 18)
				{
					tBlock.Text = CerealNames[Convert.ToInt32(RFRPind[a])];
				}
				else if (a == 19)
				{
					tBlock.Text = LiquidNames[Convert.ToInt32(RFRPind[a])];
				}
				ucCanvas.Children.Add(tBlock);
			}

			if (BorderRequired == true)
			{
				Border GridBorder = new Border();
				GridBorder.BorderThickness = new Thickness(1, 1, 1, 1);
				GridBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				GridBorder.CornerRadius = new CornerRadius(FrameCornerRadius);

				// ColCnt is 2, so the rules cover three columns (ColCnt + 1). At this point RowCnt
				// is 19, the last of the 20 rows.
				int ColCnt = 2;
				// Here the rules start at row 0, because this table has no title or header rows
				// above the data.
				AddVerticalRules(ref ucCanvas, 0, RowCnt + 1, ColCnt);
				AddRangeRowRules(ref ucCanvas, 0, ColCnt + 1, RowCnt);
				GridBorder.Child = ucCanvas;

				prevCanvas.Child = GridBorder;
			}
			else
			{
				prevCanvas.Child = ucCanvas;
			}
			// As with the other table, the panel is placed by the outer grid's margins and
			// appended after any panels already on Page.
			prevGrid.Children.Add(prevCanvas);
			Page.Children.Add(prevGrid);

		}
	}
}
