/*
 * Builds a printable WPF table with a title across the top two rows, a row of ten planet names,
 * and sixteen labelled rows of sign names read from GlobalFunction.ActiveSet.ChartMatrix. Both
 * methods follow the same steps. They compute scale factors from the requested size and derive
 * scaled margins, font sizes and column widths from them. They then fill an inner grid, wrap it in
 * a Viewbox inside an outer grid placed by the margins, and add that outer grid to Page.
 * Astronomy.CallShodashVargaCalc is called before any ChartMatrix cell is read. The methods write
 * shared fields such as BaseOffset, the font-size fields and HeaderTexts, so the last call decides
 * their values.
 */
namespace Horoscope {
	using System.Resources;
	using System.Text;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using System.Windows.Media.Media3D;
	using DallaRa;

	public sealed partial class LeoPrinting : UserControl {

		/// <summary>
		/// Builds the sixteen-row chart table at the given margins and size. When BordersEnabled is false it
		/// draws the plain table with no border and no rule lines. Otherwise it wraps the table in
		/// a rounded border and adds rule lines.
		/// </summary>
		void AddBorderedChartTable(double mL, double mR, double mT, double mB, double wt, double ht)
		{
			#region "Variable Declaration" "Multilingual Settings" "Marginal Settings" "TextBlock Settings" "PrintPanel Settings"
			double TM = mL;
			double TR = mR;
			double TB = mB;
			// BaseOffset is reset on every call, and ComputeScale runs with the requested width
			// and height before any ScaleX, ScaleY, ScaleHorizontal or ScaleVertical use below, so
			// those values match this table's size.
			BaseOffset = 0;
			ComputeScale(wt, ht);
			// Only the left and top margins are scaled; the right and bottom margins (TR, TB) go
			// into the outer grid's Thickness unchanged.
			double MrgnLeft = ScaleHorizontal(TM);
			double MrgnTop = ScaleVertical(mT);
			// Use the smaller of ScaleX and ScaleY so the fonts fit both directions. For example, ScaleX
			// 1.2 and ScaleY 0.9 give a scale of 0.9.
			double ScaleSize = ScaleX;
			if (ScaleX > ScaleY) {
				ScaleSize = ScaleY;
			}

			// Each size is (base + Padding) * ScaleSize, truncated by the int cast. For example, a
			// base of 10, Padding of 2 and ScaleSize of 0.9 give 10.8, stored as 10.
			SmallFontSize2 = (int)((BaseSize + Padding) * ScaleSize);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * ScaleSize);
			LabelFontSize = (int)((LabelBaseSize + Padding) * ScaleSize);
			TitleFontSize2 = (int)((TitleBaseSize + Padding) * ScaleSize);
			CellFontSize = (int)((ValueBaseSize + Padding) * ScaleSize);

			Grid gd = new Grid();

			gd.Width = wt * WidthScale;
			gd.Height = ht * HeightScale;
			// The grid has eleven columns: a 120 * ScaleX label column and ten 52 * ScaleX
			// columns, one per planet index j = 0..9. With ScaleX 1 the columns total 640; the
			// title's column span of 11 covers them all.
			ColumnDefinition cd = new ColumnDefinition(); cd.Width = new GridLength(120 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(52 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(52 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(52 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(52 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(52 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(52 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(52 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(52 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(52 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(52 * ScaleX); gd.ColumnDefinitions.Add(cd);
			TextBlock txt;
			// SetR holds the index of the last row added. It starts at -1 so the first
			// RowDefinitions.Add pairs with SetR 0, and every later Add is followed by SetR++ to
			// keep row indices and definitions in step.
			int SetR = -1;

					gd.RowDefinitions.Add(new RowDefinition());
					SetR++;
					StackPanel sp = new StackPanel();
					sp.Orientation = Orientation.Vertical;
					#endregion
					#region "TxtTitle1_Area_Programming"
					sp.HorizontalAlignment = HorizontalAlignment.Center;
					// Grd1 is a one-cell outer grid sized like the table and offset by the
					// margins. The Viewbox with Stretch.Fill scales whatever it hosts to fill that
					// cell, so the table may stretch differently in width and height.
					Grid Grd1 = new Grid();
					Grd1.RowDefinitions.Add(new RowDefinition());
					Grd1.ColumnDefinitions.Add(new ColumnDefinition());
					Viewbox Grd1_vb = new Viewbox(); Grd1.Margin = new Thickness(MrgnLeft, MrgnTop, TR, TB);

					Grd1.Width = wt * WidthScale;
					Grd1.Height = ht * HeightScale;
					Grd1.HorizontalAlignment = HorizontalAlignment.Stretch;
					Grid.SetRow(Grd1_vb, 0); Grid.SetColumn(Grd1_vb, 0); Grd1_vb.HorizontalAlignment = HorizontalAlignment.Left; Grd1_vb.Stretch = Stretch.Fill;
					#endregion
					#region "All_Other_List_Programming"
					Astronomy Ast = new Astronomy();
					Ast.CallShodashVargaCalc();
					// A second row is added before the title so the title can sit at SetR - 1 (row
					// 0) and span two rows, rows 0 and 1.
					gd.RowDefinitions.Add(new RowDefinition());
					SetR++;
					txt = new TextBlock();
					txt.FontSize = TitleFontSize2;
					txt.FontFamily = Fonts.TextFamily06;
					txt.FontWeight = GetFontWeight(Fonts.TextStyle06);
					txt.FontStyle = GetFontStyle(Fonts.TextStyle06);
					txt.HorizontalAlignment = HorizontalAlignment.Center;
					txt.VerticalAlignment = VerticalAlignment.Center;
					txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
					Grid.SetRow(txt, (SetR - 1)); Grid.SetRowSpan(txt, 2); Grid.SetColumn(txt, 0); Grid.SetColumnSpan(txt, 11);
					// ExpandTemplateSegments returns an array of strings from the resource text,
					// and only its first element is used as the title.
					txt.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShodashTableStr"), ref LanguageResources)[0];
					gd.Children.Add(txt);
					#endregion
		
			#region "Desciption_Of_Subject_Programming"
			// Row 2 is the header row. Planet names from PlanetNames2[0..9] go into columns 1..10,
			// and column 0 stays empty above the labels. PlanetNames2 must have at least ten
			// entries.
			gd.RowDefinitions.Add(new RowDefinition());
			SetR++;
			for (byte j = 0; j <= (9); j++) {

						txt = new TextBlock();
						txt.FontSize = HeaderFontSize;
						txt.FontFamily = Fonts.TextFamily08;
						txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
						txt.FontStyle = GetFontStyle(Fonts.TextStyle08);
						txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
						Grid.SetRow(txt, (SetR)); Grid.SetColumn(txt, j + 1); txt.HorizontalAlignment = HorizontalAlignment.Left; txt.VerticalAlignment = VerticalAlignment.Center; txt.Margin = new Thickness((BorderPadLeft), 0, 0, 0);
						txt.Text = PlanetNames2[j];
						gd.Children.Add(txt);
					}
			#endregion
			#region "Title_And_Rest_Rows_Programming"
			// The sixteen row labels are one entry from PanchHeadArr (index 7) followed by fifteen
			// chosen entries of AstroChartSubTitle. Position i in HeaderTexts labels data row i,
			// so the order here is the order of the printed rows. The resource strings must expand
			// to at least 8 and 25 segments, or the indexing throws.
			string[] PanchHeadArr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchangSubOptNm"), ref LanguageResources);
			var AstroChartSubTitle = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroChartTypeNm"), ref LanguageResources);
			HeaderTexts = new string[] { PanchHeadArr[7], AstroChartSubTitle[6], AstroChartSubTitle[7], AstroChartSubTitle[8], AstroChartSubTitle[11], 
					AstroChartSubTitle[13], AstroChartSubTitle[14], AstroChartSubTitle[16], AstroChartSubTitle[17], AstroChartSubTitle[18], 
					AstroChartSubTitle[19], AstroChartSubTitle[20], AstroChartSubTitle[21], AstroChartSubTitle[22], AstroChartSubTitle[23], 
					AstroChartSubTitle[24] };
			// Sixteen data rows, i = 0..15, fill grid rows 3..18, so SetR is 18 when the loop
			// ends.
			for (byte i = 0; i <= 15; i++) {

						gd.RowDefinitions.Add(new RowDefinition());
						SetR++;

						txt = new TextBlock();
						txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
						txt.FontSize = LabelFontSize;
						txt.FontFamily = Fonts.TextFamily03;
						txt.FontWeight = GetFontWeight(Fonts.TextStyle03);
						txt.FontStyle = GetFontStyle(Fonts.TextStyle03);
						Grid.SetRow(txt, SetR); Grid.SetColumn(txt, 0); txt.HorizontalAlignment = HorizontalAlignment.Left; txt.Margin = new Thickness((BorderPadLeft), 0, 0, 0); txt.VerticalAlignment = VerticalAlignment.Center;
								txt.Text = HeaderTexts[i];
								gd.Children.Add(txt);

						for (byte j = 0; j <= (9); j++) {

									txt = new TextBlock();
									txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
									txt.FontSize = SmallFontSize2;
									txt.FontFamily = Fonts.TextFamily05;
									txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
									txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
									Grid.SetRow(txt, (SetR)); Grid.SetColumn(txt, (j + 1)); txt.HorizontalAlignment = HorizontalAlignment.Left; txt.VerticalAlignment = VerticalAlignment.Center; txt.Margin = new Thickness((BorderPadLeft), 0, 0, 0);
											// ChartMatrix[i][j] is treated as a 1-based sign
											// number, so 1 prints SignNames[0]. A 0, or a value
											// larger than SignNames' length, throws
											// IndexOutOfRangeException.
											txt.Text = SignNames[(GlobalFunction.ActiveSet.ChartMatrix[i][j] - 1)];
											gd.Children.Add(txt);
								}
				}
			#endregion
					// On the plain path the table goes straight into the Viewbox and Grd1 is added
					// to Page here. The return keeps the final Page.Children.Add from adding Grd1
					// a second time.
					if (!BordersEnabled) {
						Grd1_vb.Child = gd;
						Grd1.Children.Add(Grd1_vb);
						Page.Children.Add(Grd1);
						return;
					}
					Border bdr = new Border();
					bdr.BorderThickness = new Thickness(1, 1, 1, 1);
					bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
					bdr.CornerRadius = new CornerRadius(BorderRadius);
					// The rule helpers take the table by ref. AddVerticalRules gets 2, SetR + 1
					// (19 rows) and GridRows (10). AddRowRules gets columns {1, 2}, GridRows + 1
					// (11, the column count) and 2. AddRangeRowRules gets 3, 11 and SetR (18).
					// They run after all rows exist, so SetR has its final value.
					int GridRows = 10;
					AddVerticalRules(ref gd, 2, (SetR + 1), GridRows);
					int[] arrCols = new int[] { 1, 2 };
					AddRowRules(ref gd, arrCols, (GridRows + 1), 2);
					AddRangeRowRules(ref gd, 3, (GridRows + 1), SetR);
					// Nesting order is table, then border, then Viewbox, then Grd1, so the Viewbox
					// scales the border together with the table.
					bdr.Child = gd;
					Grd1_vb.Child = bdr;
					Grd1.Children.Add(Grd1_vb);
				
			// Only the bordered path reaches this line, because the plain path has already
			// returned.
			Page.Children.Add(Grd1);

		}

		/// <summary>
		/// Same layout as AddBorderedChartTable, but with narrower planet columns and no cell font
		/// size. Here the border element and rule lines are always added, and BordersEnabled only decides
		/// whether the border gets a visible stroke and rounded corners.
		/// </summary>
		void AddChartTable(double mL, double mR, double mT, double mB, double wt, double ht)
		{
			#region "Variable Declaration" "Multilingual Settings" "Marginal Settings" "TextBlock Settings" "PrintPanel Settings"
			// These steps repeat the bordered method, except that CellFontSize is not assigned
			// here and keeps whatever value it had.
			double TM = mL;
			double TR = mR;
			double TB = mB;
			BaseOffset = 0;
			ComputeScale(wt, ht);
			double MrgnLeft = ScaleHorizontal(TM);
			double MrgnTop = ScaleVertical(mT);
			double ScaleSize = ScaleX;
			if (ScaleX > ScaleY) {
				ScaleSize = ScaleY;
			}

			SmallFontSize2 = (int)((BaseSize + Padding) * ScaleSize);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * ScaleSize);
			LabelFontSize = (int)((LabelBaseSize + Padding) * ScaleSize);
			TitleFontSize2 = (int)((TitleBaseSize + Padding) * ScaleSize);

			Grid gd = new Grid();

			gd.Width = wt * WidthScale;
			gd.Height = ht * HeightScale;
			// Planet columns are 34 * ScaleX wide here, against 52 in the bordered method. With
			// ScaleX 1 the eleven columns total 460.
			ColumnDefinition cd = new ColumnDefinition(); cd.Width = new GridLength(120 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(34 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(34 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(34 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(34 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(34 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(34 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(34 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(34 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(34 * ScaleX); gd.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition(); cd.Width = new GridLength(34 * ScaleX); gd.ColumnDefinitions.Add(cd);
			TextBlock txt;
			int SetR = -1;

					// The same SetR pairing applies: each row definition added is matched by
					// SetR++, and the title below uses rows 0 and 1.
					gd.RowDefinitions.Add(new RowDefinition());
					SetR++;
					StackPanel sp = new StackPanel();
					sp.Orientation = Orientation.Vertical;
					#endregion
					#region "TxtTitle1_Area_Programming"
					sp.HorizontalAlignment = HorizontalAlignment.Center;
					Grid Grd1 = new Grid();
					Grd1.RowDefinitions.Add(new RowDefinition());
					Grd1.ColumnDefinitions.Add(new ColumnDefinition());
					Viewbox Grd1_vb = new Viewbox(); Grd1.Margin = new Thickness(MrgnLeft, MrgnTop, TR, TB);

					Grd1.Width = wt * WidthScale;
					Grd1.Height = ht * HeightScale;
					Grd1.HorizontalAlignment = HorizontalAlignment.Stretch;
					Grid.SetRow(Grd1_vb, 0); Grid.SetColumn(Grd1_vb, 0); Grd1_vb.HorizontalAlignment = HorizontalAlignment.Left; Grd1_vb.Stretch = Stretch.Fill;
					#endregion
					#region "All_Other_List_Programming"
					Astronomy Ast = new Astronomy();
					// The ChartMatrix reads in the data loop below come after this calculation
					// call.
					Ast.CallShodashVargaCalc();
					gd.RowDefinitions.Add(new RowDefinition());
					SetR++;
					txt = new TextBlock();
					txt.FontSize = TitleFontSize2;
					txt.FontFamily = Fonts.TextFamily06;
					txt.FontWeight = GetFontWeight(Fonts.TextStyle06);
					txt.FontStyle = GetFontStyle(Fonts.TextStyle06);
					txt.HorizontalAlignment = HorizontalAlignment.Center;
					txt.VerticalAlignment = VerticalAlignment.Center;
					txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
					Grid.SetRow(txt, (SetR - 1)); Grid.SetRowSpan(txt, 2); Grid.SetColumn(txt, 0); Grid.SetColumnSpan(txt, 11);
					txt.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShodashTableStr"), ref LanguageResources)[0];
					gd.Children.Add(txt);
					#endregion
			#region "Desciption_Of_Subject_Programming"
			gd.RowDefinitions.Add(new RowDefinition());
			SetR++;
			// Header row 2 holds PlanetNames2[0..9] in columns 1..10, the same as the bordered
			// method.
			for (byte j = 0; j <= (9); j++) {

						txt = new TextBlock();
						txt.FontSize = HeaderFontSize;
						txt.FontFamily = Fonts.TextFamily08;
						txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
						txt.FontStyle = GetFontStyle(Fonts.TextStyle08);
						txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
						Grid.SetRow(txt, (SetR)); Grid.SetColumn(txt, j + 1); txt.HorizontalAlignment = HorizontalAlignment.Left; txt.VerticalAlignment = VerticalAlignment.Center; txt.Margin = new Thickness((BorderPadLeft), 0, 0, 0);
						txt.Text = PlanetNames2[j];
						gd.Children.Add(txt);
					}
			#endregion
			#region "Title_And_Rest_Rows_Programming"
			string[] PanchHeadArr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchangSubOptNm"), ref LanguageResources);
			var AstroChartSubTitle = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroChartTypeNm"), ref LanguageResources);
			// HeaderTexts is overwritten with the same sixteen labels on each call, and row i uses
			// HeaderTexts[i].
			HeaderTexts = new string[] { PanchHeadArr[7], AstroChartSubTitle[6], AstroChartSubTitle[7], AstroChartSubTitle[8], AstroChartSubTitle[11], 
					AstroChartSubTitle[13], AstroChartSubTitle[14], AstroChartSubTitle[16], AstroChartSubTitle[17], AstroChartSubTitle[18], 
					AstroChartSubTitle[19], AstroChartSubTitle[20], AstroChartSubTitle[21], AstroChartSubTitle[22], AstroChartSubTitle[23], 
					AstroChartSubTitle[24] };
			// The data rows again run from grid row 3 to 18, leaving SetR at 18 for the rule
			// calls.
			for (byte i = 0; i <= 15; i++) {

						gd.RowDefinitions.Add(new RowDefinition());
						SetR++;

						txt = new TextBlock();
						txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
						txt.FontSize = LabelFontSize;
						txt.FontFamily = Fonts.TextFamily03;
						txt.FontWeight = GetFontWeight(Fonts.TextStyle03);
						txt.FontStyle = GetFontStyle(Fonts.TextStyle03);
						Grid.SetRow(txt, SetR); Grid.SetColumn(txt, 0); txt.HorizontalAlignment = HorizontalAlignment.Left; txt.VerticalAlignment = VerticalAlignment.Center; txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
								txt.Text = HeaderTexts[i];
								gd.Children.Add(txt);

						for (byte j = 0; j <= (9); j++) {

									txt = new TextBlock();
									txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
									txt.FontSize = SmallFontSize2;
									txt.FontFamily = Fonts.TextFamily05;
									txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
									txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
									Grid.SetRow(txt, (SetR)); Grid.SetColumn(txt, j + 1); txt.HorizontalAlignment = HorizontalAlignment.Left; txt.VerticalAlignment = VerticalAlignment.Center; txt.Margin = new Thickness((BorderPadLeft), 0, 0, 0);
											// The same 1-based lookup applies: the matrix value
											// minus one indexes SignNames.
											txt.Text = SignNames[(GlobalFunction.ActiveSet.ChartMatrix[i][j] - 1)];
											gd.Children.Add(txt);
								}
				}
			#endregion
					Border bdr = new Border();
					// Without BordersEnabled the Border has no thickness or brush, so it adds nothing
					// visible but still hosts the table.
					if (BordersEnabled) {
						bdr.BorderThickness = new Thickness(1, 1, 1, 1);
						bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						bdr.CornerRadius = new CornerRadius(BorderRadius);
					}
					// Unlike the bordered method, the rule lines are added whatever BordersEnabled
					// is, with the same arguments: 2, 19 and 10; then {1, 2}, 11 and 2; then 3, 11
					// and 18.
					int GridRows = 10;
					AddVerticalRules(ref gd, 2, (SetR + 1), GridRows);
					int[] arrCols = new int[] { 1, 2 };
					AddRowRules(ref gd, arrCols, (GridRows + 1), 2);
					AddRangeRowRules(ref gd, 3, (GridRows + 1), SetR);
					// The table sits in the border, and the border sits in the Viewbox, so layout
					// is the same whether or not the border is visible.
					bdr.Child = gd;
					Grd1_vb.Child = bdr;
					Grd1.Children.Add(Grd1_vb);
				
			// This is the only place this method adds Grd1 to Page, since it has no early return.
			Page.Children.Add(Grd1);

		}
	}
}
