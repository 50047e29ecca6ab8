/*
 * Builds two five-column tables of ten indexed rows (0 to 9) under one header row, and adds each
 * to Page as a scaled, optionally bordered block. Both methods follow the same path: reset
 * BaseOffset, call ComputeScale, derive margins and font sizes, fill per-row byte arrays from a
 * fresh LalKitab, write header text taken from localized template lists, and fill rows from those
 * arrays and the shared name lists. The finished grid is nested in a Border, a Viewbox and a
 * one-cell outer grid. Both methods write the shared fields for font sizes and Latitudes, so any
 * later reader sees the values from the most recent table.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using DBconn = System.Data.OleDb.OleDbConnection;
using DBcomm = System.Data.OleDb.OleDbCommand;
using DallaRa;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{
		/// <summary>
		/// Renders a table whose rows show a name, a RetroNames entry, a sign name, a formatted
		/// degree and a NakshatraNames entry, placed inside a box given by the grd edges and scaled
		/// from mlWidth and mlHeight.
		/// </summary>
		private void RenderPlanetTable2(double grdLeft, double grdRight, double grdTop, double grdBottom, double mlWidth, double mlHeight)
		{
			double newleft = grdLeft;
			double newright = grdRight;
			double newbottom = grdBottom;

			// Reset on every call, so this table starts from zero rather than from any value an
			// earlier render left in the shared field.
			BaseOffset = 0;

			ComputeScale(mlWidth, mlHeight);

			double marginleft = GetLeftMargin(newleft);
			double margintop = GetTopMargin(grdTop);

			// Fonts scale by the smaller of the two factors so text fits in both directions, while
			// column widths below follow ScaleX alone. Example: ScaleX 1.2 and
			// ScaleY 0.9 give factor 0.9.
			double factor = ScaleX;
			if (ScaleX > ScaleY) { factor = ScaleY; }

			// The cast truncates toward zero. With BaseSize + Padding = 10, factor 0.95 gives 9.5,
			// which becomes size 9, so fonts can only round down.
			SmallFontSize2 = (int)((BaseSize + Padding) * factor);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * factor);
			LabelFontSize = (int)((LabelBaseSize + Padding) * factor);
			CellFontSize = (int)((ValueBaseSize + Padding) * factor);

			CalculationHelpers objDegree = new CalculationHelpers();

			int mlsetrow = -1;
			Grid mlgrid = new Grid();
			mlgrid.ShowGridLines = false;
			// The inner grid and the outer grid get the same size. The Viewbox stretches the
			// content, so these sizes and the fixed column widths below set proportions rather
			// than final pixels.
			mlgrid.Width = mlWidth * WidthScale;
			mlgrid.Height = mlHeight * HeightScale;
			// The five column widths are 80, 30, 80, 80 and 80, each times ScaleX, for a total of
			// 350 × ScaleX. At ScaleX 1.2 they become 96, 36, 96, 96 and 96, which adds up to 420.
			ColumnDefinition mlColumnDef = new ColumnDefinition()
			{
				Width = new System.Windows.GridLength(80 * ScaleX)
			};
			mlgrid.ColumnDefinitions.Add(mlColumnDef);
			mlColumnDef = new ColumnDefinition()
			{
				Width = new System.Windows.GridLength(30 * ScaleX)
			};
			mlgrid.ColumnDefinitions.Add(mlColumnDef);
			mlColumnDef = new ColumnDefinition()
			{
				Width = new System.Windows.GridLength(80 * ScaleX)
			};
			mlgrid.ColumnDefinitions.Add(mlColumnDef);
			mlColumnDef = new ColumnDefinition()
			{
				Width = new System.Windows.GridLength(80 * ScaleX)
			};
			mlgrid.ColumnDefinitions.Add(mlColumnDef);
			mlColumnDef = new ColumnDefinition()
			{
				Width = new System.Windows.GridLength(80 * ScaleX)
			};
			mlgrid.ColumnDefinitions.Add(mlColumnDef);

			// This one variable is reassigned for every cell. Each TextBlock is added to the grid
			// before the variable is reused, so the earlier cell stays in the tree.
			TextBlock mlTxtBlock;

			// A single-row, single-column grid whose only child is the Viewbox. Its margin and
			// size position the whole table on Page.
			Grid mlgridouter = new Grid();
			RowDefinition mlrowgrid = new RowDefinition();
			mlgridouter.RowDefinitions.Add(mlrowgrid);
			ColumnDefinition mlgridouterColumn = new ColumnDefinition();
			mlgridouter.ColumnDefinitions.Add(mlgridouterColumn);
			Viewbox mlviewbox = new Viewbox();

			// Left and top go through the margin helpers, after ComputeScale has run, while
			// right and bottom are passed through unchanged.
			mlgridouter.Margin = new System.Windows.Thickness(marginleft, margintop, newright, newbottom);
			mlgridouter.Width = mlWidth * WidthScale;
			mlgridouter.Height = mlHeight * HeightScale;
			mlgridouter.HorizontalAlignment = HorizontalAlignment.Stretch;

			Grid.SetRow(mlviewbox, 0);
			Grid.SetColumn(mlviewbox, 0);

			mlviewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			// Fill scales the bordered grid on each axis independently to fill the Viewbox, so
			// text can be squeezed or widened when the box ratio differs from the grid's.
			mlviewbox.Stretch = Stretch.Fill;

			// These arrays are filled through ref by the call below. The row loop reads indexes 0
			// to 9 of both arrays, so each must hold at least ten entries.
			byte[] bytPlRetro = null, bytPlPosition = null;
			byte[] bytGet_Rasi_Navamsa_Planet, bytGet_Graha_owns, bytGet_Ast_Nek_Manda, bytGet_Rasi_mul_Navamsa_Planet;

			LalKitab objLalKitab_apl = new LalKitab();
			objLalKitab_apl.CallLKPlanetPosition(ref bytPlRetro, ref bytPlPosition);
			objLalKitab_apl.CallLKPlanetAndhaSoya((byte)1, out bytGet_Ast_Nek_Manda, out bytGet_Rasi_Navamsa_Planet, out bytGet_Graha_owns, out bytGet_Rasi_mul_Navamsa_Planet, StartYear);

			// The localized template is split into a list. Entries 0 to 3 become the headers of
			// columns 0, 2, 3 and 4, and column 1 gets no header cell.
			Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLKPlanetDegree"), ref LanguageResources);

			// mlsetrow starts at -1 and is incremented right after each row is added. The header
			// therefore lands in row 0, and data rows land in rows 1 to 10.
			mlgrid.RowDefinitions.Add(new RowDefinition());
			mlsetrow = mlsetrow + 1;

			mlTxtBlock = new TextBlock()
			{
				FontSize = HeaderFontSize,
				FontFamily = Fonts.TextFamily08,
				FontWeight = GetFontWeight(Fonts.TextStyle08),
				FontStyle = GetFontStyle(Fonts.TextStyle08),
				Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
			};
			Grid.SetRow(mlTxtBlock, mlsetrow);
			Grid.SetColumn(mlTxtBlock, 0);
			mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Left;
			mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
			mlTxtBlock.Margin = new System.Windows.Thickness(CellMargin, 0, 0, 0);
			mlTxtBlock.Text = Latitudes[0].ToString();
			mlgrid.Children.Add(mlTxtBlock);

			mlTxtBlock = new TextBlock()
			{
				FontSize = HeaderFontSize,
				FontFamily = Fonts.TextFamily08,
				FontWeight = GetFontWeight(Fonts.TextStyle08),
				FontStyle = GetFontStyle(Fonts.TextStyle08),
				Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
			};
			Grid.SetRow(mlTxtBlock, mlsetrow);
			Grid.SetColumn(mlTxtBlock, 2);
			mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Left;
			mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
			mlTxtBlock.Margin = new System.Windows.Thickness(CellMargin, 0, 0, 0);
			mlTxtBlock.Text = Latitudes[1].ToString();
			mlgrid.Children.Add(mlTxtBlock);

			mlTxtBlock = new TextBlock()
			{
				FontSize = HeaderFontSize,
				FontFamily = Fonts.TextFamily08,
				FontWeight = GetFontWeight(Fonts.TextStyle08),
				FontStyle = GetFontStyle(Fonts.TextStyle08),
				Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
			};
			Grid.SetRow(mlTxtBlock, mlsetrow);
			Grid.SetColumn(mlTxtBlock, 3);
			mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Left;
			mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
			mlTxtBlock.Margin = new System.Windows.Thickness(CellMargin, 0, 0, 0);
			mlTxtBlock.Text = Latitudes[2].ToString();
			mlgrid.Children.Add(mlTxtBlock);


			mlTxtBlock = new TextBlock()
			{
				FontSize = HeaderFontSize,
				FontFamily = Fonts.TextFamily08,
				FontWeight = GetFontWeight(Fonts.TextStyle08),
				FontStyle = GetFontStyle(Fonts.TextStyle08),
				Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
			};
			// This header and the data cells in column 4 are centered and carry no CellMargin,
			// unlike the left-aligned columns.
			Grid.SetRow(mlTxtBlock, mlsetrow);
			Grid.SetColumn(mlTxtBlock, 4);
			mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Center;
			mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
			mlTxtBlock.Text = Latitudes[3].ToString();
			mlgrid.Children.Add(mlTxtBlock);


			string mlstr_Planet_Retro = "";
			int loop;
			// The loop covers exactly ten rows, indexes 0 to 9. PlanetNames, ActiveSet.Retro,
			// ActiveSet.PlanetDegree and both byte arrays must each reach index 9.
			for (loop = 0; loop <= 9; loop++)
			{
				mlgrid.RowDefinitions.Add(new RowDefinition());
				mlsetrow = mlsetrow + 1;

				mlTxtBlock = new TextBlock()
				{
					FontSize = LabelFontSize,
					FontFamily = Fonts.TextFamily03,
					FontWeight = GetFontWeight(Fonts.TextStyle03),
					FontStyle = GetFontStyle(Fonts.TextStyle03),
					Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05)
				};
				Grid.SetRow(mlTxtBlock, mlsetrow);
				Grid.SetColumn(mlTxtBlock, 0);
				mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Left;
				mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
				mlTxtBlock.Margin = new System.Windows.Thickness(CellMargin, 0, 0, 0);
				mlTxtBlock.Text = PlanetNames[loop].ToString();
				mlgrid.Children.Add(mlTxtBlock);



				mlTxtBlock = new TextBlock()
				{
					FontSize = SmallFontSize2,
					FontFamily = Fonts.TextFamily05,
					FontWeight = GetFontWeight(Fonts.TextStyle05),
					FontStyle = GetFontStyle(Fonts.TextStyle05),
					Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
				};
				Grid.SetRow(mlTxtBlock, mlsetrow);
				Grid.SetColumn(mlTxtBlock, 1);
				mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Center;
				mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
				// The Retro value for the row is used directly as an index into RetroNames, so it
				// must lie within that list's range.
				mlTxtBlock.Text = RetroNames[GlobalFunction.ActiveSet.Retro[loop]].ToString();
				mlgrid.Children.Add(mlTxtBlock);


				mlTxtBlock = new TextBlock()
				{
					FontSize = SmallFontSize2,
					FontFamily = Fonts.TextFamily05,
					FontWeight = GetFontWeight(Fonts.TextStyle05),
					FontStyle = GetFontStyle(Fonts.TextStyle05),
					Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
				};
				Grid.SetRow(mlTxtBlock, mlsetrow);
				Grid.SetColumn(mlTxtBlock, 2);
				mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Left;
				mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
				mlTxtBlock.Margin = new System.Windows.Thickness(CellMargin, 0, 0, 0);
				// The position byte is 1-based. A value of 1 selects SignNames[0], and a value of
				// 0 would give index -1, so every entry must be at least 1.
				mlTxtBlock.Text = SignNames[((int)bytPlPosition[loop] - 1)].ToString();
				mlgrid.Children.Add(mlTxtBlock);



				// The row's degree is passed to FloorRemainder together with 30, and that result
				// is formatted into the out string. The string is overwritten on each iteration
				// before it is displayed in column 3.
				objDegree.FormatHourMinuteSecondRound(CalculationHelpers.FloorRemainder(GlobalFunction.ActiveSet.PlanetDegree[loop], 30), out mlstr_Planet_Retro);

				mlTxtBlock = new TextBlock()
				{
					FontSize = CellFontSize,
					FontFamily = Fonts.TextFamily25,
					FontWeight = GetFontWeight(Fonts.TextStyle05),
					FontStyle = GetFontStyle(Fonts.TextStyle05),
					Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
				};
				Grid.SetRow(mlTxtBlock, mlsetrow);
				Grid.SetColumn(mlTxtBlock, 3);
				mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Left;
				mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
				mlTxtBlock.Margin = new System.Windows.Thickness(CellMargin, 0, 0, 0);
				mlTxtBlock.Text = mlstr_Planet_Retro;
				mlgrid.Children.Add(mlTxtBlock);



				mlTxtBlock = new TextBlock()
				{
					FontSize = SmallFontSize2,
					FontFamily = Fonts.TextFamily05,
					FontWeight = GetFontWeight(Fonts.TextStyle05),
					FontStyle = GetFontStyle(Fonts.TextStyle05),
					Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
				};
				Grid.SetRow(mlTxtBlock, mlsetrow);
				Grid.SetColumn(mlTxtBlock, 4);
				mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Center;
				mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
				// Unlike the sign column, this byte is used as a 0-based index with no offset, so
				// a value of 0 selects NakshatraNames[0].
				mlTxtBlock.Text = NakshatraNames[(int)bytPlRetro[loop]];
				mlgrid.Children.Add(mlTxtBlock);
			}


			//  code for common.
			Border myBorder = new Border();
			// The Border always wraps the grid. Stroke and rounded corners are added only when
			// PrintBorder is true, and otherwise the Border has its default zero thickness.
			if (PrintBorder == true)
			{
				myBorder.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
				myBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				myBorder.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
			}

			// After the loop mlsetrow is 10, so mlsetrow + 1 passes the total row count of 11. The
			// helpers also receive rows (4) and rows + 1 (5) as arguments together with column
			// list {0}.
			int rows = 4;
			AddVerticalRules(ref mlgrid, 0, mlsetrow + 1, rows);
			int[] columns = { 0 };
			AddRowRules(ref mlgrid, columns, rows + 1, 1);
			AddRangeRowRules(ref mlgrid, 1, rows + 1, mlsetrow);

			// The nesting runs from the grid to the Border, the Viewbox, the outer grid and then
			// Page. Each call adds one new child to Page and removes nothing, so repeated calls
			// stack tables.
			myBorder.Child = mlgrid;
			mlviewbox.Child = myBorder;

			mlgridouter.Children.Add(mlviewbox);

			Page.Children.Add(mlgridouter);
		}

		/// <summary>
		/// Renders a table whose rows show a name and then four status cells taken from the arrays
		/// returned by CallLKPlanetAndhaSoya, using the same scaling, framing and placement steps
		/// as RenderPlanetTable2.
		/// </summary>
		private void RenderLalKitabTable(double grdLeft, double grdRight, double grdTop, double grdBottom, double mlWidth, double mlHeight)
		{
			double newleft = grdLeft;
			double newright = grdRight;
			double newbottom = grdBottom;

			// Reset on every call, as in the other table, so the shared field does not carry over
			// a value from an earlier render.
			BaseOffset = 0;

			ComputeScale(mlWidth, mlHeight);

			double marginleft = GetLeftMargin(newleft);
			double margintop = GetTopMargin(grdTop);

			// Same rule as the other table: fonts use the smaller factor and columns use
			// ScaleX.
			double factor = ScaleX;
			if (ScaleX > ScaleY) { factor = ScaleY; }

			// The cast truncates here too, so a computed size of 11.9 becomes 11.
			SmallFontSize2 = (int)((BaseSize + Padding) * factor);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * factor);
			LabelFontSize = (int)((LabelBaseSize + Padding) * factor);
			CellFontSize = (int)((ValueBaseSize + Padding) * factor);

			LalKitab objLalKitab_apl = new LalKitab();

			new CalculationHelpers();

			int mlsetrow = -1;
			Grid mlgrid = new Grid();
			mlgrid.ShowGridLines = false;
			mlgrid.Width = mlWidth * WidthScale;
			mlgrid.Height = mlHeight * HeightScale;
			// The column widths are 80, 70, 70, 70 and 80, each times ScaleX, for a total of 370 ×
			// ScaleX. At ScaleX 1 the grid is 370 units wide before the Viewbox stretches it.
			ColumnDefinition mlColumnDef = new ColumnDefinition()
			{
				Width = new System.Windows.GridLength(80 * ScaleX)
			};
			mlgrid.ColumnDefinitions.Add(mlColumnDef);
			mlColumnDef = new ColumnDefinition()
			{
				Width = new System.Windows.GridLength(70 * ScaleX)
			};
			mlgrid.ColumnDefinitions.Add(mlColumnDef);
			mlColumnDef = new ColumnDefinition()
			{
				Width = new System.Windows.GridLength(70 * ScaleX)
			};
			mlgrid.ColumnDefinitions.Add(mlColumnDef);
			mlColumnDef = new ColumnDefinition()
			{
				Width = new System.Windows.GridLength(70 * ScaleX)
			};
			mlgrid.ColumnDefinitions.Add(mlColumnDef);
			mlColumnDef = new ColumnDefinition()
			{
				Width = new System.Windows.GridLength(80 * ScaleX)
			};
			mlgrid.ColumnDefinitions.Add(mlColumnDef);

			TextBlock mlTxtBlock;


			Grid mlgridouter = new Grid();
			RowDefinition mlrowgrid = new RowDefinition();
			mlgridouter.RowDefinitions.Add(mlrowgrid);
			ColumnDefinition mlgridouterColumn = new ColumnDefinition();
			mlgridouter.ColumnDefinitions.Add(mlgridouterColumn);
			Viewbox mlviewbox = new Viewbox();

			mlgridouter.Margin = new System.Windows.Thickness(marginleft, margintop, newright, newbottom);
			mlgridouter.Width = mlWidth * WidthScale;
			mlgridouter.Height = mlHeight * HeightScale;
			mlgridouter.HorizontalAlignment = HorizontalAlignment.Stretch;

			Grid.SetRow(mlviewbox, 0);
			Grid.SetColumn(mlviewbox, 0);

			mlviewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			mlviewbox.Stretch = Stretch.Fill;

			byte[] bytPlRetro = null, bytPlPosition = null;
			byte[] bytGet_Rasi_Navamsa_Planet, bytGet_Graha_owns, bytGet_Ast_Nek_Manda, bytGet_Rasi_mul_Navamsa_Planet;

			objLalKitab_apl.CallLKPlanetPosition(ref bytPlRetro, ref bytPlPosition);
			// Mode 1 and StartYear select the data. The four out arrays feed columns 1 to 4 of
			// each row, in the order used by the loop: Rasi_Navamsa, Rasi_mul_Navamsa, Graha_owns
			// and Ast_Nek_Manda.
			objLalKitab_apl.CallLKPlanetAndhaSoya((byte)1, out bytGet_Ast_Nek_Manda, out bytGet_Rasi_Navamsa_Planet, out bytGet_Graha_owns, out bytGet_Rasi_mul_Navamsa_Planet, StartYear);

			// Only entry 0 of this list is used, for the column 0 header. It must be read before
			// Latitudes is replaced a few lines below.
			Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLKPlanetDegree"), ref LanguageResources);

			mlgrid.RowDefinitions.Add(new RowDefinition());
			mlsetrow = mlsetrow + 1;

			mlTxtBlock = new TextBlock()
			{
				FontSize = HeaderFontSize,
				FontFamily = Fonts.TextFamily08,
				FontWeight = GetFontWeight(Fonts.TextStyle08),
				FontStyle = GetFontStyle(Fonts.TextStyle08),
				Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
			};

			Grid.SetRow(mlTxtBlock, mlsetrow);
			Grid.SetColumn(mlTxtBlock, 0);
			mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Left;
			mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
			mlTxtBlock.Margin = new System.Windows.Thickness(CellMargin, 0, 0, 0);
			mlTxtBlock.Text = Latitudes[0].ToString();
			mlgrid.Children.Add(mlTxtBlock);

			// This call replaces the shared Latitudes field with the position headers, entries 1
			// to 4, for columns 1 to 4. After this method returns, Latitudes holds this list and
			// not the degree list.
			Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLKPlanetPosition"), ref LanguageResources);

			// Loaded before the loop because every row reads entries 0 and 1 of this list, so the
			// list needs at least two entries.
			NekMandaNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroNekMandaNm"), ref LanguageResources);

			mlTxtBlock = new TextBlock()
			{
				FontSize = HeaderFontSize,
				FontFamily = Fonts.TextFamily08,
				FontWeight = GetFontWeight(Fonts.TextStyle08),
				FontStyle = GetFontStyle(Fonts.TextStyle08),
				Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
			};

			Grid.SetRow(mlTxtBlock, mlsetrow);
			Grid.SetColumn(mlTxtBlock, 1);
			mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Center;
			mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
			mlTxtBlock.Text = Latitudes[1].ToString();
			mlgrid.Children.Add(mlTxtBlock);


			mlTxtBlock = new TextBlock()
			{
				FontSize = HeaderFontSize,
				FontFamily = Fonts.TextFamily08,
				FontWeight = GetFontWeight(Fonts.TextStyle08),
				FontStyle = GetFontStyle(Fonts.TextStyle08),
				Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
			};
			Grid.SetRow(mlTxtBlock, mlsetrow);
			Grid.SetColumn(mlTxtBlock, 2);
			mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Center;
			mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
			mlTxtBlock.Text = Latitudes[2].ToString();
			mlgrid.Children.Add(mlTxtBlock);


			mlTxtBlock = new TextBlock()
			{
				FontSize = HeaderFontSize,
				FontFamily = Fonts.TextFamily08,
				FontWeight = GetFontWeight(Fonts.TextStyle08),
				FontStyle = GetFontStyle(Fonts.TextStyle08),
				Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
			};
			Grid.SetRow(mlTxtBlock, mlsetrow);
			Grid.SetColumn(mlTxtBlock, 3);
			mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Center;
			mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
			mlTxtBlock.Text = Latitudes[3].ToString();
			mlgrid.Children.Add(mlTxtBlock);


			mlTxtBlock = new TextBlock()
			{
				FontSize = HeaderFontSize,
				FontFamily = Fonts.TextFamily08,
				FontWeight = GetFontWeight(Fonts.TextStyle08),
				FontStyle = GetFontStyle(Fonts.TextStyle08),
				Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
			};
			Grid.SetRow(mlTxtBlock, mlsetrow);
			Grid.SetColumn(mlTxtBlock, 4);
			mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Center;
			mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
			mlTxtBlock.Text = Latitudes[4].ToString();
			mlgrid.Children.Add(mlTxtBlock);


			// The placeholder shown when a flag is anything other than 1. It is two Separator
			// strings joined together.
			string mlstr_Ast = String.Concat(Separator, Separator);
			string mlstrAsptRa_Str = "";
			// Each row reads index loop of all four flag arrays, so each array must have at least
			// ten entries.
			for (int loop = 0; loop <= 9; loop++)
			{
				mlgrid.RowDefinitions.Add(new RowDefinition());
				mlsetrow = mlsetrow + 1;

				mlTxtBlock = new TextBlock()
				{
					FontSize = LabelFontSize,
					FontFamily = Fonts.TextFamily03,
					FontWeight = GetFontWeight(Fonts.TextStyle03),
					FontStyle = GetFontStyle(Fonts.TextStyle03),
					Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05)
				};
				Grid.SetRow(mlTxtBlock, mlsetrow);
				Grid.SetColumn(mlTxtBlock, 0);
				mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Left;
				mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
				mlTxtBlock.Margin = new System.Windows.Thickness(CellMargin, 0, 0, 0);
				mlTxtBlock.Text = PlanetNames[loop].ToString();
				mlgrid.Children.Add(mlTxtBlock);


				// Only the value 1 counts as set. For example, 1 shows StatusNames[0], while 0 or
				// 2 both show the double-separator placeholder.
				if (bytGet_Rasi_Navamsa_Planet[loop] == 1)
					mlstrAsptRa_Str = StatusNames[0];
				else
					mlstrAsptRa_Str = mlstr_Ast;

				mlTxtBlock = new TextBlock()
				{
					FontSize = SmallFontSize2,
					FontFamily = Fonts.TextFamily05,
					FontWeight = GetFontWeight(Fonts.TextStyle05),
					FontStyle = GetFontStyle(Fonts.TextStyle05),
					Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
				};
				Grid.SetRow(mlTxtBlock, mlsetrow);
				Grid.SetColumn(mlTxtBlock, 1);
				mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Center;
				mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
				mlTxtBlock.Text = mlstrAsptRa_Str;
				mlgrid.Children.Add(mlTxtBlock);


				// This is the same test as for column 1, applied to the second array. The result
				// string is recomputed before each cell, so no value leaks from one column into
				// the next.
				if (bytGet_Rasi_mul_Navamsa_Planet[loop] == 1)
					mlstrAsptRa_Str = StatusNames[0];
				else
					mlstrAsptRa_Str = mlstr_Ast;


				mlTxtBlock = new TextBlock()
				{
					FontSize = SmallFontSize2,
					FontFamily = Fonts.TextFamily05,
					FontWeight = GetFontWeight(Fonts.TextStyle05),
					FontStyle = GetFontStyle(Fonts.TextStyle05),
					Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
				};
				Grid.SetRow(mlTxtBlock, mlsetrow);
				Grid.SetColumn(mlTxtBlock, 2);
				mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Center;
				mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
				mlTxtBlock.Text = mlstrAsptRa_Str;
				mlgrid.Children.Add(mlTxtBlock);


				// Column 3 follows the same 1-or-placeholder rule, using the Graha_owns array.
				if (bytGet_Graha_owns[loop] == 1)
					mlstrAsptRa_Str = StatusNames[0];
				else
					mlstrAsptRa_Str = mlstr_Ast;

				mlTxtBlock = new TextBlock()
				{
					FontSize = SmallFontSize2,
					FontFamily = Fonts.TextFamily05,
					FontWeight = GetFontWeight(Fonts.TextStyle05),
					FontStyle = GetFontStyle(Fonts.TextStyle05),
					Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
				};
				Grid.SetRow(mlTxtBlock, mlsetrow);
				Grid.SetColumn(mlTxtBlock, 3);
				mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Center;
				mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
				mlTxtBlock.Text = mlstrAsptRa_Str;
				mlgrid.Children.Add(mlTxtBlock);



				// This column never shows the placeholder. A value of 1 picks NekMandaNames[0],
				// and any other value picks NekMandaNames[1].
				if (bytGet_Ast_Nek_Manda[loop] == 1)
					mlstrAsptRa_Str = NekMandaNames[0];
				else
					mlstrAsptRa_Str = NekMandaNames[1];

				mlTxtBlock = new TextBlock()
				{
					FontSize = SmallFontSize2,
					FontFamily = Fonts.TextFamily05,
					FontWeight = GetFontWeight(Fonts.TextStyle05),
					FontStyle = GetFontStyle(Fonts.TextStyle05),
					Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
				};
				Grid.SetRow(mlTxtBlock, mlsetrow);
				Grid.SetColumn(mlTxtBlock, 4);
				mlTxtBlock.HorizontalAlignment = HorizontalAlignment.Center;
				mlTxtBlock.VerticalAlignment = VerticalAlignment.Center;
				mlTxtBlock.Text = mlstrAsptRa_Str;
				mlgrid.Children.Add(mlTxtBlock);
			}


			//  code for common.
			Border myBorder = new Border();
			// As in the other table, the stroke and rounded corners are added only when
			// PrintBorder is true, and the Border still wraps the grid either way.
			if (PrintBorder == true)
			{
				myBorder.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
				myBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				myBorder.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
			}

			// The rule helpers get the same arguments as in RenderPlanetTable2: 11 total rows, 4
			// and 5, and column list {0}. Both tables therefore get identical rule layouts.
			int rows = 4;
			AddVerticalRules(ref mlgrid, 0, mlsetrow + 1, rows);
			int[] columns = { 0 };
			AddRowRules(ref mlgrid, columns, rows + 1, 1);
			AddRangeRowRules(ref mlgrid, 1, rows + 1, mlsetrow);

			myBorder.Child = mlgrid;

			// Same nesting as the other table. Each call adds one more child to Page without
			// removing earlier ones.
			mlviewbox.Child = myBorder;
			mlgridouter.Children.Add(mlviewbox);
			Page.Children.Add(mlgridouter);
		}
	}
}
