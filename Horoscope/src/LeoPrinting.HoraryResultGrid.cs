/*
 * Lays out one printed page that reports a horary result as a table with three columns: a label
 * column, a value column and a score column. BuildHoraryGrid first scales fonts and column widths
 * to the page. It copies the question, houses and planets from this control into
 * GlobalFunction.ActiveSet, then runs Horary.CallHoraryDetailed, which fills a set of ushort
 * arrays, 25 factor scores and two percentages through ref parameters. Each result becomes a row
 * of TextBlocks whose text comes from name tables, several of them loaded from resManager in the
 * same method. House and planet sections appear only when the matching selection is nonzero. The
 * finished grid is wrapped in a Border and a Viewbox, ruled, and appended to Page.
 */
using DallaRa;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPrinting.xaml
	/// </summary>
	public sealed partial class LeoPrinting : UserControl
	{
		/// <summary>
		/// Builds the whole page in one pass and returns nothing. Its outputs are the writes to
		/// GlobalFunction.ActiveSet, the font-size fields it sets on this control, and the
		/// outerGrid appended to Page. width and height are the page size. marginLeft and marginTop
		/// pass through ScaleHorizontal and ScaleVertical, while marginRight and marginBottom are
		/// used exactly as given. A second call adds another outerGrid to Page next to the first,
		/// because nothing is removed from Page.Children here.
		/// </summary>
		private void BuildHoraryGrid(double marginLeft, double marginRight, double marginTop, double marginBottom, double width, double height)
		{
			// left, right and bottom are plain copies of the margin arguments; only left and
			// marginTop are scaled further down.
			double left = marginLeft;
			double right = marginRight;
			double bottom = marginBottom;
			// BaseOffset is zeroed before ApplyPageSize and before any scaled value below is read,
			// so this reset must stay ahead of those calls.
			this.BaseOffset = 0;
			// Every scale used below (ScaleHorizontal, ScaleVertical, ScaleX and ScaleY) is read
			// after this call. Keep that order if ApplyPageSize is what changes them.
			this.ApplyPageSize(width, height);
			// Only the left and top margins are scaled. Right and bottom go into outerGrid.Margin
			// unchanged, so on a scaled page the four margins are not in the same units of scale.
			double scaledLeft = this.ScaleHorizontal(left);
			double scaledTop = this.ScaleVertical(marginTop);
			// scale starts as ScaleX and drops to ScaleY only when ScaleY is the smaller. So it
			// ends as the smaller of the two.
			double scale = this.ScaleX;
			// Fonts use the scale capped at ScaleY. Column widths keep the uncapped ScaleX,
			// so on large pages the text stops growing while the table keeps widening.
			if (this.ScaleX > this.ScaleY)
			{
				// With ScaleX 1.5 and ScaleY 1.2 the fonts use 1.2. With ScaleX 0.9 and ScaleY 1.2
				// they use 0.9, the same value the columns use.
				scale = this.ScaleY;
			}
			// Each size adds Padding to its base before scaling, then the int cast truncates
			// toward zero. For example, BaseSize 10, Padding 2 and scale 1.25 give (10 + 2) * 1.25
			// = 15, and scale 1.3 gives 15.6, which truncates to 15. These sizes are fields on the
			// control, read by every cell built below, so they must be set before the first
			// TextBlock.
			this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * scale);
			// HeaderFontSize is used only by the three column-header cells in rows 5 and 6.
			this.HeaderFontSize = (int)((this.HeaderFontBase + this.Padding) * scale);
			this.LabelFontSize = (int)((this.LabelFontBase + this.Padding) * scale);
			this.TitleFontSize2 = (int)((this.TitleFontBase + this.Padding) * scale);
			// CellFontSize is the size of every score cell in column 2.
			this.CellFontSize = (int)((this.ValueBaseSize + this.Padding) * scale);
			this.FooterFontSize = (int)((this.FooterFontBase + this.Padding) * scale);
			// AdjustedFontSize starts equal to FooterFontSize and is used only for the percentage
			// figures in the two footer lines.
			this.AdjustedFontSize = (int)((this.FooterFontBase + this.Padding) * scale);
			// For every chart type except 0 and 11, the footer figures are set three base units
			// smaller than the footer phrase. Because the 3 is subtracted before scaling, it
			// shrinks or grows with the page. FooterFontBase 12, Padding 0 and scale 1 give a
			// phrase of 12 and a figure of 9, and scale 2 gives 24 and 18.
			if (this.ChartType != 0 && this.ChartType != 11)
			{
				this.AdjustedFontSize = (int)((this.FooterFontBase - 3 + this.Padding) * scale);
			}
			// grid is the table itself. Its size is the page size times WidthScale and
			// HeightScale, the same size given to outerGrid. The Viewbox then stretches it to fit.
			Grid grid = new Grid();
			grid.Width = width * this.WidthScale;
			grid.Height = height * this.HeightScale;
			// Three fixed-width columns: labels in column 0, values in column 1, scores in column
			// 2. Rows that carry no score let their value span columns 1 and 2.
			ColumnDefinition colDef = new ColumnDefinition();
			// Column widths are 170, 300 and 70 at scale 1. With ScaleX 1.2 they become 204,
			// 360 and 84.
			colDef.Width = new GridLength(170 * this.ScaleX);
			grid.ColumnDefinitions.Add(colDef);
			colDef = new ColumnDefinition();
			colDef.Width = new GridLength(300 * this.ScaleX);
			grid.ColumnDefinitions.Add(colDef);
			colDef = new ColumnDefinition();
			colDef.Width = new GridLength(70 * this.ScaleX);
			grid.ColumnDefinitions.Add(colDef);
			// txtblk is reused for every cell. Each block creates a new TextBlock, styles it,
			// positions it and adds it to grid before the variable moves on.
			TextBlock txtblk;
			// row always holds the index of the most recently added RowDefinition, so it starts at
			// -1. Every RowDefinitions.Add is followed by row = row + 1, and every Grid.SetRow
			// below relies on that pairing. The rule calls at the end also use its final value to
			// find the footer rows.
			int row = -1;
			// outerGrid is a grid with one cell that places the page content using the margins.
			// The Viewbox sits in that cell, and the table, wrapped in a Border, sits in the
			// Viewbox.
			Grid outerGrid = new Grid();
			outerGrid.RowDefinitions.Add(new RowDefinition());
			outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox viewbox = new Viewbox();
			// The margin mixes the scaled left and top values with the unscaled right and bottom
			// values.
			outerGrid.Margin = new Thickness(scaledLeft, scaledTop, right, bottom);
			outerGrid.Width = width * this.WidthScale;
			outerGrid.Height = height * this.HeightScale;
			outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			// Stretch.Fill scales width and height independently, so the table can be stretched
			// unevenly to the Viewbox's size rather than keeping its shape.
			viewbox.Stretch = Stretch.Fill;
			// Rows 0 and 1 both belong to the title, which spans them below. After these two adds,
			// row is 1.
			grid.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			grid.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			// Latitudes takes the resource string PrnHoraryStr expanded by ExpandTemplateSegments.
			// Its entries 0 to 2 become the column headers in rows 5 and 6.
			this.Latitudes = GlobalState.ExpandTemplateSegments(this.resManager.GetString("PrnHoraryStr"), ref this.resManager);
			// The title text comes from GetTable_Header for the current ChartType, not from the
			// resource lists loaded in this method.
			string sFnNm1 = GlobalFunction.GetTable_Header("Horary", this.ChartType, 0);
			ThemePalette hc;
			hc = default(ThemePalette);
			// Only the title takes its family and style 06 from the ThemePalette returned here.
			// Every other cell below reads this.Fonts.
			hc = GlobalState.LoadFontSchemeWithCount();
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.TitleFontSize2;
			txtblk.FontFamily = hc.TextFamily06;
			txtblk.FontWeight = this.GetFontWeight(hc.TextStyle06);
			txtblk.FontStyle = this.GetFontStyle(hc.TextStyle06);
			// The title and the column headers share ThemeColor03, which sets them apart from
			// labels (ThemeColor05) and values (ThemeColor10).
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(txtblk, 0);
			// The title spans rows 0 to 1 and all three columns, and is centred both ways.
			Grid.SetRowSpan(txtblk, 2);
			Grid.SetColumn(txtblk, 0);
			Grid.SetColumnSpan(txtblk, 3);
			txtblk.HorizontalAlignment = HorizontalAlignment.Center;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Text = sFnNm1;
			grid.Children.Add(txtblk);
			// The category, question number, question, house set and planet set are written into
			// the shared GlobalFunction.ActiveSet before CallHoraryDetailed runs. The question,
			// houses and planets printed below are then read back from ActiveSet, not from this
			// control's fields.
			GlobalFunction.ActiveSet.HoraryCategoryNo = this.CategoryNo;
			GlobalFunction.ActiveSet.HoraryQuestionNo = this.QuestionNo;
			GlobalFunction.ActiveSet.HoraryQuestion = this.Question;
			GlobalFunction.ActiveSet.HoraryHouse = null;
			GlobalFunction.ActiveSet.HoraryHouse = this.HouseSet;
			GlobalFunction.ActiveSet.HoraryPlanet = null;
			GlobalFunction.ActiveSet.HoraryPlanet = this.PlanetSet;
			// SpareNameListO and HoraryTexts are loaded from resources, and the arrays filled by
			// the calculation store indexes into both. SpareNameListO[9] is the fixed word placed
			// between a house name and a second SpareNameListO entry in every placement row.
			this.SpareNameListO = GlobalState.ExpandTemplateSegments(this.resManager.GetString("DBHorary2"), ref this.resManager);
			this.HoraryTexts = GlobalState.ExpandTemplateSegments(this.resManager.GetString("DBHorary1"), ref this.resManager);
			// Each of the 18 arrays has nine slots and is filled by CallHoraryDetailed. The Data
			// arrays hold table indexes for one item: mainData and starData use slots 0 to 4, and
			// each house and planet Data array uses slots 0 to 2. The List arrays hold planet
			// numbers ended by a 0, read by the list-joining loops below.
			ushort[] mainData = new ushort[9];
			ushort[] mainList1 = new ushort[9];
			ushort[] mainList2 = new ushort[9];
			ushort[] starData = new ushort[9];
			ushort[] starList = new ushort[9];
			ushort[] house1Data = new ushort[9];
			ushort[] house1List1 = new ushort[9];
			ushort[] house1List2 = new ushort[9];
			ushort[] house2Data = new ushort[9];
			ushort[] house2List1 = new ushort[9];
			ushort[] house2List2 = new ushort[9];
			ushort[] house3Data = new ushort[9];
			ushort[] house3List1 = new ushort[9];
			ushort[] house3List2 = new ushort[9];
			ushort[] planet1Data = new ushort[9];
			ushort[] planet1List = new ushort[9];
			ushort[] planet2Data = new ushort[9];
			ushort[] planet2List = new ushort[9];
			// factorValues holds one score per scored row, 25 in all, read in strict order. Slots
			// 0 to 6 cover the main and star rows. Slots 7 to 10, 11 to 14 and 15 to 18 cover the
			// three house sections, and 19 to 21 and 22 to 24 the two planet sections. Scores for
			// a section that is not shown are never read.
			double[] factorValues = new double[25];
			// The two percentages start at zero. They are printed only in the footer lines, each
			// with two decimals and a percent sign.
			double most_Accurate_Date_Percentage = 0;
			double over_All_Percentage = 0;
			Horary rsObj = new Horary();
			string strHorDesc = null;
			// This is the single calculation call, and every result comes back through ref
			// parameters. ChartType is passed by value. It also decides, in this method, whether
			// placement rows start with "In " and how large the footer figures are.
			rsObj.CallHoraryDetailed(ref over_All_Percentage, ref most_Accurate_Date_Percentage, ref factorValues, ref mainData, ref mainList1, ref mainList2, ref starData, ref starList, ref house1Data, ref house1List1, ref house1List2, ref house2Data, ref house2List1, ref house2List2, ref house3Data, ref house3List1, ref house3List2, ref planet1Data, ref planet1List, ref planet2Data, ref planet2List, ref strHorDesc, this.ChartType);
			// i is a byte shared by every loop below, and each loop counts to at most 9.
			byte i;
			string tmpSt = "";
			// HeaderTexts supplies the label column. Entries 0, 1 and 2 label the question, houses
			// and planets. Entries 3 to 6 label the main rows, with 7 added after 6, and 8 labels
			// all three star rows. Entries 9 and 11 follow a house or planet name, 10 labels house
			// placement and second-list rows, and 12 joined with 13 or 14 forms the footer
			// phrases.
			this.HeaderTexts = GlobalState.ExpandTemplateSegments(this.resManager.GetString("lHoraryResult"), ref this.resManager);
			// Row 2 holds the question. Its value spans the value and score columns because the
			// row has no score.
			grid.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			// Label cells in column 0 share one style: LabelFontSize, family and style 03,
			// ThemeColor05, and a left indent of LeftMargin.
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.LabelFontSize;
			txtblk.FontFamily = this.Fonts.TextFamily03;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 0);
			txtblk.Text = this.HeaderTexts[0];
			grid.Children.Add(txtblk);
			// Value cells in column 1 share one style: SmallFontSize2, family and style 05, and
			// ThemeColor10.
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.SmallFontSize2;
			txtblk.FontFamily = this.Fonts.TextFamily05;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 1);
			Grid.SetColumnSpan(txtblk, 2);
			// ValuePrefix and a space come before each value on the page. The question is read
			// back from ActiveSet, where it was set from this.Question.
			txtblk.Text = this.ValuePrefix + " " + GlobalFunction.ActiveSet.HoraryQuestion;
			grid.Children.Add(txtblk);
			// Row 3 holds the selected houses joined into one string, again spanning the value and
			// score columns.
			grid.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.LabelFontSize;
			txtblk.FontFamily = this.Fonts.TextFamily03;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 0);
			txtblk.Text = this.HeaderTexts[1];
			grid.Children.Add(txtblk);
			tmpSt = "";
			// Up to three house numbers are joined, and missing or zero entries are skipped. House
			// numbers start at 1, so HouseNames2 is indexed by the number minus one. A separator
			// and a space follow each nonzero entry in positions 0 and 1 whenever the array holds
			// more than two entries. With [4, 0, 7], the text is HouseNames2[3] + ListSeparator +
			// " " + HouseNames2[6].
			for (i = 0; i < 3; i++)
			{
				// The Length check lets HoraryHouse hold fewer than three entries, but the array
				// itself must not be null, since Length is read before any index.
				if (GlobalFunction.ActiveSet.HoraryHouse.Length > i && GlobalFunction.ActiveSet.HoraryHouse[i] != 0)
				{
					tmpSt = tmpSt + this.HouseNames2[GlobalFunction.ActiveSet.HoraryHouse[i] - 1];
					if (i < 2 && GlobalFunction.ActiveSet.HoraryHouse.Length > 2)
					{
						tmpSt = tmpSt + this.ListSeparator + " ";
					}
				}
			}
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.SmallFontSize2;
			txtblk.FontFamily = this.Fonts.TextFamily05;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 1);
			Grid.SetColumnSpan(txtblk, 2);
			txtblk.Text = this.ValuePrefix + " " + tmpSt;
			grid.Children.Add(txtblk);
			// Row 4 holds the selected planets, in the same spanning layout as rows 2 and 3.
			grid.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.LabelFontSize;
			txtblk.FontFamily = this.Fonts.TextFamily03;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 0);
			txtblk.Text = this.HeaderTexts[2];
			grid.Children.Add(txtblk);
			tmpSt = "";
			// Up to two planet numbers are joined. PlanetNames2 is indexed by the planet number
			// itself, not minus one, and 0 means none. A separator follows the first entry
			// whenever it is nonzero, so [2, 5] gives PlanetNames2[2] + ListSeparator + " " +
			// PlanetNames2[5].
			for (i = 0; i < 2; i++)
			{
				if (GlobalFunction.ActiveSet.HoraryPlanet.Length > i && GlobalFunction.ActiveSet.HoraryPlanet[i] != 0)
				{
					tmpSt = tmpSt + this.PlanetNames2[(int)GlobalFunction.ActiveSet.HoraryPlanet[i]];
					if (i == 0)
					{
						tmpSt = tmpSt + this.ListSeparator + " ";
					}
				}
			}
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.SmallFontSize2;
			txtblk.FontFamily = this.Fonts.TextFamily05;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 1);
			Grid.SetColumnSpan(txtblk, 2);
			txtblk.Text = this.ValuePrefix + " " + tmpSt;
			grid.Children.Add(txtblk);
			// These two adds create rows 5 and 6 for the column headers. Afterwards row is 6, so
			// the header cells are placed at row - 1 and span both rows.
			grid.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			grid.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			int header;
			// One header cell per column, taken in order from Latitudes 0 to 2 and styled with
			// family and style 08 and HeaderFontSize.
			for (header = 0; header < 3; header++)
			{
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.HeaderFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily08;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(txtblk, row - 1);
				Grid.SetColumn(txtblk, header);
				Grid.SetRowSpan(txtblk, 2);
				txtblk.Text = this.Latitudes[header];
				grid.Children.Add(txtblk);
			}
			// Row 7 starts the scored rows. From here on, each row has a label, a value in column
			// 1 only, and a score in column 2.
			grid.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.LabelFontSize;
			txtblk.FontFamily = this.Fonts.TextFamily03;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 0);
			txtblk.Text = this.HeaderTexts[3];
			grid.Children.Add(txtblk);
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.SmallFontSize2;
			txtblk.FontFamily = this.Fonts.TextFamily05;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 1);
			TextBlock tx = txtblk;
			// mainData[0] indexes SignNames, mainData[1] is printed as a plain number after
			// Separator, and mainData[2] indexes HoraryTexts. tx is the same TextBlock as txtblk.
			tx.Text = this.ValuePrefix + " " + this.SignNames[mainData[0]] + " " + this.Separator + " " + mainData[1].ToString() + " " + this.HoraryTexts[mainData[2]];
			grid.Children.Add(txtblk);
			// Score cells use CellFontSize and family 25 with the weight and slant of style 05,
			// the same style as value cells.
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.CellFontSize;
			txtblk.FontFamily = this.Fonts.TextFamily25;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 2);
			// F2 rounds to two decimals and uses the current culture's decimal separator, so 7.126
			// prints as 7.13 or 7,13 depending on the machine's culture. The main row shows
			// factorValues[0].
			txtblk.Text = string.Format("{0:F2}", factorValues[0]);
			grid.Children.Add(txtblk);
			tmpSt = "";
			// Joins planet numbers from mainList1 up to the first 0. If the very first entry is 0,
			// the row shows HoraryTexts[3] instead of a list. tmpSt is still empty at that point,
			// so the first branch is the one taken. With [3, 5, 0, ...], the loop adds
			// PlanetNames2[3], a separator, then PlanetNames2[5], and stops when its look-ahead
			// reads the 0 at index 2. That look-ahead reads i + 1, so the 0 end marker has to fall
			// within the nine slots.
			for (i = 0; i < 9; i++)
			{
				if (i == 0 && mainList1[i] == 0)
				{
					if (tmpSt == "")
					{
						tmpSt = tmpSt + this.HoraryTexts[3];
					}
					else
					{
						tmpSt = tmpSt + " " + this.HoraryTexts[3];
					}
					break;
				}
				tmpSt = tmpSt + this.PlanetNames2[mainList1[i]];
				if (mainList1[i + 1] == 0)
				{
					break;
				}
				tmpSt = tmpSt + this.ListSeparator + " ";
			}
			// Row 8 shows the list joined above, labelled HeaderTexts[4], with score
			// factorValues[1].
			grid.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.LabelFontSize;
			txtblk.FontFamily = this.Fonts.TextFamily03;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 0);
			txtblk.Text = this.HeaderTexts[4];
			grid.Children.Add(txtblk);
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.SmallFontSize2;
			txtblk.FontFamily = this.Fonts.TextFamily05;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 1);
			txtblk.Text = this.ValuePrefix + " " + tmpSt;
			grid.Children.Add(txtblk);
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.CellFontSize;
			txtblk.FontFamily = this.Fonts.TextFamily25;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 2);
			txtblk.Text = string.Format("{0:F2}", factorValues[1]);
			grid.Children.Add(txtblk);
			tmpSt = "";
			// Chart types 0, 4, 5, 6, 11 and 12 get a literal "In " before the house name. All
			// other types start straight with the house name. mainData[3] is a house number
			// starting at 1, so a 0 there would index HouseNames2 at -1. mainData[4] indexes
			// SpareNameListO.
			if (this.ChartType == 0 || this.ChartType == 4 || this.ChartType == 6 || this.ChartType == 5 || this.ChartType == 11 || this.ChartType == 12)
			{
				tmpSt = tmpSt + "In ";
			}
			tmpSt = tmpSt + this.HouseNames2[mainData[3] - 1] + " " + this.SpareNameListO[9] + " " + this.SpareNameListO[mainData[4]];
			// Row 9 shows the main placement text, with score factorValues[2].
			grid.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.LabelFontSize;
			txtblk.FontFamily = this.Fonts.TextFamily03;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 0);
			txtblk.Text = this.HeaderTexts[5];
			grid.Children.Add(txtblk);
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.SmallFontSize2;
			txtblk.FontFamily = this.Fonts.TextFamily05;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 1);
			txtblk.Text = this.ValuePrefix + " " + tmpSt;
			grid.Children.Add(txtblk);
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.CellFontSize;
			txtblk.FontFamily = this.Fonts.TextFamily25;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 2);
			txtblk.Text = string.Format("{0:F2}", factorValues[2]);
			grid.Children.Add(txtblk);
			tmpSt = "";
			// Same joining rule as for mainList1, applied to mainList2. An empty list again shows
			// HoraryTexts[3].
			for (i = 0; i < 9; i++)
			{
				if (i == 0 && mainList2[i] == 0)
				{
					if (tmpSt == "")
					{
						tmpSt = tmpSt + this.HoraryTexts[3];
					}
					else
					{
						tmpSt = tmpSt + " " + this.HoraryTexts[3];
					}
					break;
				}
				tmpSt = tmpSt + this.PlanetNames2[mainList2[i]];
				if (mainList2[i + 1] == 0)
				{
					break;
				}
				tmpSt = tmpSt + this.ListSeparator + " ";
			}
			// Row 10's label joins HeaderTexts[6] and HeaderTexts[7] with a space. Its score is
			// factorValues[3].
			grid.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.LabelFontSize;
			txtblk.FontFamily = this.Fonts.TextFamily03;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 0);
			txtblk.Text = this.HeaderTexts[6] + " " + this.HeaderTexts[7];
			grid.Children.Add(txtblk);
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.SmallFontSize2;
			txtblk.FontFamily = this.Fonts.TextFamily05;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 1);
			txtblk.Text = this.ValuePrefix + " " + tmpSt;
			grid.Children.Add(txtblk);
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.CellFontSize;
			txtblk.FontFamily = this.Fonts.TextFamily25;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 2);
			txtblk.Text = string.Format("{0:F2}", factorValues[3]);
			grid.Children.Add(txtblk);
			tmpSt = "";
			// Same layout as the main row: starData[0] indexes NakshatraNames3, starData[1] is
			// printed as a number after Separator, and starData[2] indexes HoraryTexts. This fills
			// row 11, with score factorValues[4].
			tmpSt = tmpSt + this.NakshatraNames3[starData[0]] + " " + this.Separator + " " + starData[1] + " " + this.HoraryTexts[starData[2]];
			grid.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.LabelFontSize;
			txtblk.FontFamily = this.Fonts.TextFamily03;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 0);
			// All three star rows, 11 to 13, carry the same label, HeaderTexts[8].
			txtblk.Text = this.HeaderTexts[8];
			grid.Children.Add(txtblk);
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.SmallFontSize2;
			txtblk.FontFamily = this.Fonts.TextFamily05;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 1);
			txtblk.Text = this.ValuePrefix + " " + tmpSt;
			grid.Children.Add(txtblk);
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.CellFontSize;
			txtblk.FontFamily = this.Fonts.TextFamily25;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 2);
			txtblk.Text = string.Format("{0:F2}", factorValues[4]);
			grid.Children.Add(txtblk);
			tmpSt = "";
			// Same "In " rule as the main placement row, with the same six chart types listed in a
			// different order. starData[3] is the house number starting at 1, and starData[4]
			// indexes SpareNameListO. This fills row 12, with score factorValues[5].
			if (this.ChartType == 0 || this.ChartType == 4 || this.ChartType == 5 || this.ChartType == 6 || this.ChartType == 11 || this.ChartType == 12)
			{
				tmpSt = tmpSt + "In ";
			}
			tmpSt = tmpSt + this.HouseNames2[starData[3] - 1] + " " + this.SpareNameListO[9] + " " + this.SpareNameListO[starData[4]];
			grid.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.LabelFontSize;
			txtblk.FontFamily = this.Fonts.TextFamily03;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 0);
			txtblk.Text = this.HeaderTexts[8];
			grid.Children.Add(txtblk);
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.SmallFontSize2;
			txtblk.FontFamily = this.Fonts.TextFamily05;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 1);
			txtblk.Text = this.ValuePrefix + " " + tmpSt;
			grid.Children.Add(txtblk);
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.CellFontSize;
			txtblk.FontFamily = this.Fonts.TextFamily25;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 2);
			txtblk.Text = string.Format("{0:F2}", factorValues[5]);
			grid.Children.Add(txtblk);
			tmpSt = "";
			// starList is joined with the same rule for row 13, the last row that appears on every
			// page. Its score is factorValues[6].
			for (i = 0; i < 9; i++)
			{
				if (i == 0 && starList[i] == 0)
				{
					if (tmpSt == "")
					{
						tmpSt = tmpSt + this.HoraryTexts[3];
					}
					else
					{
						tmpSt = tmpSt + " " + this.HoraryTexts[3];
					}
					break;
				}
				tmpSt = tmpSt + this.PlanetNames2[starList[i]];
				if (starList[i + 1] == 0)
				{
					break;
				}
				tmpSt = tmpSt + this.ListSeparator + " ";
			}
			grid.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.LabelFontSize;
			txtblk.FontFamily = this.Fonts.TextFamily03;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 0);
			txtblk.Text = this.HeaderTexts[8];
			grid.Children.Add(txtblk);
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.SmallFontSize2;
			txtblk.FontFamily = this.Fonts.TextFamily05;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 1);
			txtblk.Text = this.ValuePrefix + " " + tmpSt;
			grid.Children.Add(txtblk);
			txtblk = new TextBlock();
			txtblk.FontSize = (double)this.CellFontSize;
			txtblk.FontFamily = this.Fonts.TextFamily25;
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
			txtblk.HorizontalAlignment = HorizontalAlignment.Left;
			txtblk.VerticalAlignment = VerticalAlignment.Center;
			txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
			txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 2);
			txtblk.Text = string.Format("{0:F2}", factorValues[6]);
			grid.Children.Add(txtblk);
			// The first house section appears only when the first selected house is nonzero. This
			// entry is read without a length check, so HoraryHouse must hold at least one element.
			// When shown, the section adds four rows (14 to 17, since it comes first) from
			// house1Data, house1List1, house1List2 and factorValues 7 to 10.
			if (GlobalFunction.ActiveSet.HoraryHouse[0] != 0)
			{
				// house1Data[0] indexes HoraryTexts for the section's first value.
				tmpSt = this.HoraryTexts[house1Data[0]];
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				// The label names the house itself: its number minus one indexes HouseNames2,
				// followed by a space and HeaderTexts[9].
				txtblk.Text = this.HouseNames2[GlobalFunction.ActiveSet.HoraryHouse[0] - 1] + " " + this.HeaderTexts[9];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[7]);
				grid.Children.Add(txtblk);
				tmpSt = "";
				// house1List1 is joined with the same rule as the main lists. Its row reuses the
				// main list label, HeaderTexts[4], with score factorValues[8].
				for (i = 0; i < 9; i++)
				{
					if (i == 0 && house1List1[i] == 0)
					{
						if (tmpSt == "")
						{
							tmpSt = tmpSt + this.HoraryTexts[3];
						}
						else
						{
							tmpSt = tmpSt + " " + this.HoraryTexts[3];
						}
						break;
					}
					tmpSt = tmpSt + this.PlanetNames2[house1List1[i]];
					if (house1List1[i + 1] == 0)
					{
						break;
					}
					tmpSt = tmpSt + this.ListSeparator + " ";
				}
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				txtblk.Text = this.HeaderTexts[4];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[8]);
				grid.Children.Add(txtblk);
				tmpSt = "";
				// The house section's placement row uses the same six chart types for "In ".
				// house1Data[1] is the house number starting at 1, and house1Data[2] indexes
				// SpareNameListO. The row is labelled HeaderTexts[10], with score factorValues[9].
				if (this.ChartType == 0 || this.ChartType == 4 || this.ChartType == 5 || this.ChartType == 6 || this.ChartType == 11 || this.ChartType == 12)
				{
					tmpSt = tmpSt + "In ";
				}
				tmpSt = tmpSt + this.HouseNames2[house1Data[1] - 1] + " " + this.SpareNameListO[9] + " " + this.SpareNameListO[house1Data[2]];
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				txtblk.Text = this.HeaderTexts[10];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[9]);
				grid.Children.Add(txtblk);
				tmpSt = "";
				// house1List2 gives the section's last row, labelled HeaderTexts[10] and
				// HeaderTexts[7], with score factorValues[10].
				for (i = 0; i < 9; i++)
				{
					if (i == 0 && house1List2[i] == 0)
					{
						if (tmpSt == "")
						{
							tmpSt = tmpSt + this.HoraryTexts[3];
						}
						else
						{
							tmpSt = tmpSt + " " + this.HoraryTexts[3];
						}
						break;
					}
					tmpSt = tmpSt + this.PlanetNames2[house1List2[i]];
					if (house1List2[i + 1] == 0)
					{
						break;
					}
					tmpSt = tmpSt + this.ListSeparator + " ";
				}
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				txtblk.Text = this.HeaderTexts[10] + " " + this.HeaderTexts[7];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[10]);
				grid.Children.Add(txtblk);
			}
			// The second house section checks Length, so an array with one entry skips it. It
			// repeats the first section's four-row layout from the house2 arrays and factorValues
			// 11 to 14. Its rows follow the first section's rows when that section was shown, and
			// otherwise start at 14.
			if (GlobalFunction.ActiveSet.HoraryHouse.Length > 1 && GlobalFunction.ActiveSet.HoraryHouse[1] != 0)
			{
				tmpSt = this.HoraryTexts[house2Data[0]];
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				// The second selected house number, minus one, picks the HouseNames2 entry for
				// this section's heading row.
				txtblk.Text = this.HouseNames2[GlobalFunction.ActiveSet.HoraryHouse[1] - 1] + " " + this.HeaderTexts[9];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[11]);
				grid.Children.Add(txtblk);
				tmpSt = "";
				for (i = 0; i < 9; i++)
				{
					if (i == 0 && house2List1[i] == 0)
					{
						if (tmpSt == "")
						{
							tmpSt = tmpSt + this.HoraryTexts[3];
						}
						else
						{
							tmpSt = tmpSt + " " + this.HoraryTexts[3];
						}
						break;
					}
					tmpSt = tmpSt + this.PlanetNames2[house2List1[i]];
					if (house2List1[i + 1] == 0)
					{
						break;
					}
					tmpSt = tmpSt + this.ListSeparator + " ";
				}
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				txtblk.Text = this.HeaderTexts[4];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[12]);
				grid.Children.Add(txtblk);
				tmpSt = "";
				if (this.ChartType == 0 || this.ChartType == 4 || this.ChartType == 5 || this.ChartType == 6 || this.ChartType == 11 || this.ChartType == 12)
				{
					tmpSt = tmpSt + "In ";
				}
				// house2Data[1] and house2Data[2] play the same roles as in the first section: the
				// house number starting at 1, and the SpareNameListO index.
				tmpSt = tmpSt + this.HouseNames2[house2Data[1] - 1] + " " + this.SpareNameListO[9] + " " + this.SpareNameListO[house2Data[2]];
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				txtblk.Text = this.HeaderTexts[10];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[13]);
				grid.Children.Add(txtblk);
				tmpSt = "";
				// house2List2 is joined for the second section's last row, with score
				// factorValues[14].
				for (i = 0; i < 9; i++)
				{
					if (i == 0 && house2List2[i] == 0)
					{
						if (tmpSt == "")
						{
							tmpSt = tmpSt + this.HoraryTexts[3];
						}
						else
						{
							tmpSt = tmpSt + " " + this.HoraryTexts[3];
						}
						break;
					}
					tmpSt = tmpSt + this.PlanetNames2[house2List2[i]];
					if (house2List2[i + 1] == 0)
					{
						break;
					}
					tmpSt = tmpSt + this.ListSeparator + " ";
				}
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				txtblk.Text = this.HeaderTexts[10] + " " + this.HeaderTexts[7];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[14]);
				grid.Children.Add(txtblk);
			}
			// The third house section follows the same four-row pattern with the house3 arrays and
			// factorValues 15 to 18. It appears only when HoraryHouse has a third entry and that
			// entry is nonzero.
			if (GlobalFunction.ActiveSet.HoraryHouse.Length > 2 && GlobalFunction.ActiveSet.HoraryHouse[2] != 0)
			{
				tmpSt = this.HoraryTexts[house3Data[0]];
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				txtblk.Text = this.HouseNames2[GlobalFunction.ActiveSet.HoraryHouse[2] - 1] + " " + this.HeaderTexts[9];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[15]);
				grid.Children.Add(txtblk);
				tmpSt = "";
				for (i = 0; i < 9; i++)
				{
					if (i == 0 && house3List1[i] == 0)
					{
						if (tmpSt == "")
						{
							tmpSt = tmpSt + this.HoraryTexts[3];
						}
						else
						{
							tmpSt = tmpSt + " " + this.HoraryTexts[3];
						}
						break;
					}
					tmpSt = tmpSt + this.PlanetNames2[house3List1[i]];
					if (house3List1[i + 1] == 0)
					{
						break;
					}
					tmpSt = tmpSt + this.ListSeparator + " ";
				}
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				txtblk.Text = this.HeaderTexts[4];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[16]);
				grid.Children.Add(txtblk);
				tmpSt = "";
				if (this.ChartType == 0 || this.ChartType == 4 || this.ChartType == 5 || this.ChartType == 6 || this.ChartType == 11 || this.ChartType == 12)
				{
					tmpSt = tmpSt + "In ";
				}
				// house3Data[1] and house3Data[2] are the house number starting at 1 and the
				// SpareNameListO index for this placement row.
				tmpSt = tmpSt + this.HouseNames2[house3Data[1] - 1] + " " + this.SpareNameListO[9] + " " + this.SpareNameListO[house3Data[2]];
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				txtblk.Text = this.HeaderTexts[10];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[17]);
				grid.Children.Add(txtblk);
				tmpSt = "";
				// house3List2 feeds the last row of the third house section, with score
				// factorValues[18].
				for (i = 0; i < 9; i++)
				{
					if (i == 0 && house3List2[i] == 0)
					{
						if (tmpSt == "")
						{
							tmpSt = tmpSt + this.HoraryTexts[3];
						}
						else
						{
							tmpSt = tmpSt + " " + this.HoraryTexts[3];
						}
						break;
					}
					tmpSt = tmpSt + this.PlanetNames2[house3List2[i]];
					if (house3List2[i + 1] == 0)
					{
						break;
					}
					tmpSt = tmpSt + this.ListSeparator + " ";
				}
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				txtblk.Text = this.HeaderTexts[10] + " " + this.HeaderTexts[7];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[18]);
				grid.Children.Add(txtblk);
			}
			// The first planet section has three rows instead of four, built from planet1Data,
			// planet1List and factorValues 19 to 21. HoraryPlanet[0] is read without a length
			// check, so the planet array needs at least one element. The planet number indexes
			// PlanetNames2 directly.
			if (GlobalFunction.ActiveSet.HoraryPlanet[0] != 0)
			{
				tmpSt = this.HoraryTexts[planet1Data[0]];
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				// The section's heading row is the planet name followed by HeaderTexts[11]. Its
				// value is HoraryTexts[planet1Data[0]].
				txtblk.Text = this.PlanetNames2[(int)GlobalFunction.ActiveSet.HoraryPlanet[0]] + " " + this.HeaderTexts[11];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[19]);
				grid.Children.Add(txtblk);
				tmpSt = "";
				if (this.ChartType == 0 || this.ChartType == 4 || this.ChartType == 5 || this.ChartType == 6 || this.ChartType == 11 || this.ChartType == 12)
				{
					tmpSt = tmpSt + "In ";
				}
				// planet1Data[1] is a house number starting at 1 and planet1Data[2] indexes
				// SpareNameListO, with the same "In " rule by chart type as every placement row.
				tmpSt = tmpSt + this.HouseNames2[planet1Data[1] - 1] + " " + this.SpareNameListO[9] + " " + this.SpareNameListO[planet1Data[2]];
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				// A planet section's placement row is labelled with the bare planet name, with no
				// header text after it.
				txtblk.Text = this.PlanetNames2[(int)GlobalFunction.ActiveSet.HoraryPlanet[0]];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[20]);
				grid.Children.Add(txtblk);
				tmpSt = "";
				// planet1List is joined with the same end-at-zero rule. HoraryTexts[3] stands in
				// when the list is empty.
				for (i = 0; i < 9; i++)
				{
					if (i == 0 && planet1List[i] == 0)
					{
						if (tmpSt == "")
						{
							tmpSt = tmpSt + this.HoraryTexts[3];
						}
						else
						{
							tmpSt = tmpSt + " " + this.HoraryTexts[3];
						}
						break;
					}
					tmpSt = tmpSt + this.PlanetNames2[planet1List[i]];
					if (planet1List[i + 1] == 0)
					{
						break;
					}
					tmpSt = tmpSt + this.ListSeparator + " ";
				}
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				// The list row's label is the planet name followed by HeaderTexts[7], the same
				// suffix used on the main and house second-list rows.
				txtblk.Text = this.PlanetNames2[(int)GlobalFunction.ActiveSet.HoraryPlanet[0]] + " " + this.HeaderTexts[7];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[21]);
				grid.Children.Add(txtblk);
			}
			// The second planet section repeats the three-row pattern with the planet2 arrays and
			// factorValues 22 to 24. It appears only when the planet array has a second entry and
			// that entry is nonzero.
			if (GlobalFunction.ActiveSet.HoraryPlanet.Length > 1 && GlobalFunction.ActiveSet.HoraryPlanet[1] != 0)
			{
				tmpSt = this.HoraryTexts[planet2Data[0]];
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				txtblk.Text = this.PlanetNames2[(int)GlobalFunction.ActiveSet.HoraryPlanet[1]] + " " + this.HeaderTexts[11];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[22]);
				grid.Children.Add(txtblk);
				tmpSt = "";
				if (this.ChartType == 0 || this.ChartType == 4 || this.ChartType == 5 || this.ChartType == 6 || this.ChartType == 11 || this.ChartType == 12)
				{
					tmpSt = tmpSt + "In ";
				}
				// planet2Data[1] is the house number starting at 1, and planet2Data[2] indexes
				// SpareNameListO.
				tmpSt = tmpSt + this.HouseNames2[planet2Data[1] - 1] + " " + this.SpareNameListO[9] + " " + this.SpareNameListO[planet2Data[2]];
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				txtblk.Text = this.PlanetNames2[(int)GlobalFunction.ActiveSet.HoraryPlanet[1]];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[23]);
				grid.Children.Add(txtblk);
				tmpSt = "";
				// planet2List feeds the last row of the page's optional sections, with score
				// factorValues[24].
				for (i = 0; i < 9; i++)
				{
					if (i == 0 && planet2List[i] == 0)
					{
						if (tmpSt == "")
						{
							tmpSt = tmpSt + this.HoraryTexts[3];
						}
						else
						{
							tmpSt = tmpSt + " " + this.HoraryTexts[3];
						}
						break;
					}
					tmpSt = tmpSt + this.PlanetNames2[planet2List[i]];
					if (planet2List[i + 1] == 0)
					{
						break;
					}
					tmpSt = tmpSt + this.ListSeparator + " ";
				}
				grid.RowDefinitions.Add(new RowDefinition());
				row = row + 1;
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.LabelFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily03;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 0);
				txtblk.Text = this.PlanetNames2[(int)GlobalFunction.ActiveSet.HoraryPlanet[1]] + " " + this.HeaderTexts[7];
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.SmallFontSize2;
				txtblk.FontFamily = this.Fonts.TextFamily05;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 1);
				txtblk.Text = this.ValuePrefix + " " + tmpSt;
				grid.Children.Add(txtblk);
				txtblk = new TextBlock();
				txtblk.FontSize = (double)this.CellFontSize;
				txtblk.FontFamily = this.Fonts.TextFamily25;
				txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				txtblk.HorizontalAlignment = HorizontalAlignment.Left;
				txtblk.VerticalAlignment = VerticalAlignment.Center;
				txtblk.Margin = new Thickness(this.LeftMargin, 0, 0, 0);
				txtblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(txtblk, row);
				Grid.SetColumn(txtblk, 2);
				txtblk.Text = string.Format("{0:F2}", factorValues[24]);
				grid.Children.Add(txtblk);
			}
			// Two more rows are added. The first stays empty as a gap, and the second holds the
			// overall percentage. With no optional section shown, these are rows 14 and 15. Each
			// shown house section pushes them down by four and each planet section by three.
			grid.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			grid.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			// Each footer line is one TextBlock made of two Runs, so the phrase and the figure can
			// differ in family and size. It spans all three columns and is centred, and its weight
			// and slant come from style 01.
			txtblk = new TextBlock();
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle01);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle01);
			txtblk.HorizontalAlignment = HorizontalAlignment.Center;
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 0);
			Grid.SetColumnSpan(txtblk, 3);
			Run run = new Run();
			run.FontFamily = this.Fonts.TextFamily01;
			// The phrase joins HeaderTexts[12] and HeaderTexts[13] with a space, at FooterFontSize
			// in family 01.
			run.Text = this.HeaderTexts[12] + " " + this.HeaderTexts[13];
			run.FontSize = (double)this.FooterFontSize;
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			txtblk.Inlines.Add(run);
			run = new Run();
			run.FontFamily = this.Fonts.TextFamily25;
			// The figure is prefixed with a colon and followed by a percent sign.
			// over_All_Percentage 63.456 prints as ": 63.46%" on a machine whose culture uses a
			// period as the decimal separator. It uses AdjustedFontSize and family 25, like the
			// score cells.
			run.Text = ": " + string.Format("{0:F2}", over_All_Percentage) + "%";
			run.FontSize = (double)this.AdjustedFontSize;
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			txtblk.Inlines.Add(run);
			grid.Children.Add(txtblk);
			// The last row holds the most-accurate-date percentage, under the phrase
			// HeaderTexts[12] and HeaderTexts[14]. After this add, row is the index of that last
			// row.
			grid.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			txtblk = new TextBlock();
			txtblk.FontWeight = this.GetFontWeight(this.Fonts.TextStyle01);
			txtblk.FontStyle = this.GetFontStyle(this.Fonts.TextStyle01);
			txtblk.HorizontalAlignment = HorizontalAlignment.Center;
			Grid.SetRow(txtblk, row);
			Grid.SetColumn(txtblk, 0);
			Grid.SetColumnSpan(txtblk, 3);
			run = new Run();
			run.FontFamily = this.Fonts.TextFamily01;
			run.Text = this.HeaderTexts[12] + " " + this.HeaderTexts[14];
			run.FontSize = (double)this.FooterFontSize;
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			txtblk.Inlines.Add(run);
			run = new Run();
			run.FontFamily = this.Fonts.TextFamily25;
			run.Text = ": " + string.Format("{0:F2}", most_Accurate_Date_Percentage) + "%";
			run.FontSize = (double)this.AdjustedFontSize;
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			txtblk.Inlines.Add(run);
			grid.Children.Add(txtblk);
			// Without ShowBorder, the Border keeps its default zero thickness and no brush, so it
			// only wraps the grid. With it, the outline is one unit wide in ThemeColor31 with
			// rounded corners of BorderRadius.
			Border borderOut = new Border();
			if (ShowBorder)
			{
				borderOut.BorderThickness = new Thickness(1, 1, 1, 1);
				borderOut.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				borderOut.CornerRadius = new CornerRadius(BorderRadius);
			}
			// r is 2, so r + 1 is 3, which matches the grid's column count. That value is passed
			// to the rule helpers below.
			int r;
			r = 2;
			// cSpan lists row indexes at section boundaries. 1 is the last title row, 4 the
			// planets row, 6 the second header row, row - 2 the empty row before the footers, and
			// row - 1 the overall-percentage row. With no optional section, row is 16, which gives
			// 14 and 15.
			int[] cSpan =
			{
				1,
				4,
				6,
				row - 2,
				row - 1
			};
			// The last argument, 5, matches the number of entries in cSpan.
			this.AddRowRules(ref grid, cSpan, r + 1, 5);
			int col = 2;
			int[] rSpan = new int[1];
			// col 2 is the score column, and rSpan is an array with one element holding 0.
			this.AddVerticalRulesAt(ref grid, col, rSpan, 3);
			// This call receives 5, the first column-header row, and row - 1, the
			// overall-percentage row, along with r.
			this.AddVerticalRules(ref grid, 5, row - 1, r);
			// Rows 2 to 4 are the question, houses and planets rows. The next call takes 7, the
			// first scored row, through row - 2, the empty row before the footers.
			this.AddRangeRowRules(ref grid, 2, r + 1, 4);
			this.AddRangeRowRules(ref grid, 7, r + 1, row - 2);
			// The nesting is grid inside Border inside Viewbox inside outerGrid. Only outerGrid is
			// added to Page, so each call adds one child there.
			borderOut.Child = grid;
			viewbox.Child = borderOut;
			outerGrid.Children.Add(viewbox);
			this.Page.Children.Add(outerGrid);
		}
	}
}
