/*
 * Builds two kinds of print page content for LeoPrinting: a bhava bala table and flowing yoga
 * prediction text. BuildBhavaBalaGrid runs the bhava bala calculation twice. The first run uses
 * the ActiveSet in effect on entry. The second uses a copy of WorkingSet moved to a date and time
 * returned by Panchang.ComputeTransit. It then lays out a 13-column grid of the second run's six
 * rows, plus a sum row and a rank row that combine both runs. RenderPopularYogas draws only a
 * centred header. RenderYogaPredictions asks Yogas for the yoga list and appends a heading and
 * three text parts for each yoga, starting a new page through FinishPageAndStart when fitted text
 * spills over. The grid builder leaves GlobalFunction.ActiveSet pointing at its transit copy and
 * rewrites the shared font-size fields.
 */
using System;
using System.Data;
using DallaRa;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Resources;
using MessageBox = System.Windows.MessageBox;
using Horoscope;
namespace Horoscope
{
	public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Lays out the bhava bala table inside the page margins and adds it to Page. The grid has
		/// a 160-unit label column and twelve 40-unit value columns, 640 units before ScaleX. Its
		/// twelve rows are: title over rows 0 and 1, sign abbreviations in row 2, sign numbers in
		/// row 3, six Bhava rows in rows 4 to 9, a sum row in 10 and a rank row in 11.
		/// </summary>
		private void BuildBhavaBalaGrid(double leftMarg, double rightMarg, double topMarg, double botMarg, double InnerPageWidth, double InnerPageHeight)
		{
			// Only the left and top margins go through ScaleHorizontal and ScaleVertical; the
			// right and bottom margins go into cGrid.Margin as given.
			double TMarg = leftMarg;
			double RMarg = rightMarg;
			double BMarg = botMarg;
			BaseOffset = 0;
			ComputeScale(InnerPageWidth, InnerPageHeight);
			double LMarg = ScaleHorizontal(TMarg);
			double TopMarg = ScaleVertical(topMarg);
			// Font sizes scale by the screen aspect ratio, capped at ScaleY so text stops
			// growing on very wide screens. Column widths below still use the uncapped
			// ScaleX.
			double scaleRatio = ScaleX;
			if (ScaleX > ScaleY)
			{
				scaleRatio = ScaleY;
			}
			// Each size is (base + Padding) times the ratio, truncated by the int cast; e.g. base
			// 10, Padding 2 and ratio 0.9 give 10.8, stored as 10.
			SmallFontSize2 = (int) ((BaseSize + Padding) * scaleRatio);
			HeaderFontSize = (int) ((HeaderFontBase + Padding) * scaleRatio);
			LabelFontSize = (int) ((LabelBaseSize + Padding) * scaleRatio);
			TitleFontSize2 = (int) ((TitleBaseSize + Padding) * scaleRatio);
			CellFontSize = (int) ((ValueBaseSize + Padding) * scaleRatio);
			Grid gridCP = new Grid();
			gridCP.Width = InnerPageWidth * ScaleX;
			gridCP.Height = InnerPageHeight * HeightScale;
			ColumnDefinition cd = new ColumnDefinition();
			cd.Width = new GridLength(160.0 * ScaleX);
			gridCP.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(40.0 * ScaleX);
			gridCP.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(40.0 * ScaleX);
			gridCP.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(40.0 * ScaleX);
			gridCP.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(40.0 * ScaleX);
			gridCP.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(40.0 * ScaleX);
			gridCP.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(40.0 * ScaleX);
			gridCP.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(40.0 * ScaleX);
			gridCP.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(40.0 * ScaleX);
			gridCP.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(40.0 * ScaleX);
			gridCP.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(40.0 * ScaleX);
			gridCP.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(40.0 * ScaleX);
			gridCP.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(40.0 * ScaleX);
			gridCP.ColumnDefinitions.Add(cd);
			TextBlock tx;
			// i holds the index of the last row added: every RowDefinition is followed by i += 1,
			// so the first row is 0.
			int i = -1;
			gridCP.RowDefinitions.Add(new RowDefinition());
			i += 1;
			StackPanel sp = new StackPanel();
			sp.Orientation = System.Windows.Controls.Orientation.Vertical;
			sp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			Grid cGrid = new Grid();
			cGrid.RowDefinitions.Add(new RowDefinition());
			cGrid.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox cNamaFont = new Viewbox();
			cGrid.Margin = new Thickness(LMarg, TopMarg, RMarg, BMarg);
			cGrid.Width = InnerPageWidth * ScaleX;
			cGrid.Height = InnerPageHeight * HeightScale;
			cGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			Grid.SetRow(cNamaFont, 0);
			Grid.SetColumn(cNamaFont, 0);
			cNamaFont.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cNamaFont.Stretch = System.Windows.Media.Stretch.Fill;
			// Latitudes supplies the six labels for rows 4 to 9, so the expanded resource string
			// needs at least six segments.
			Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBhavaBalaStr"), ref LanguageResources);
			Astronomy uc = new Astronomy();
			// First bhava bala run, on the ActiveSet in effect on entry; its Bhava[3] values are
			// kept in dgr (rounded) and per (exact) before ActiveSet is replaced below.
			uc.CallBhavaBalaCalc();
			int[] dgr = new int[12];
			double[] per = new double[12];
			int i1;
			for (i1 = 0; i1 <= 11; i1++)
			{
				// Rounding goes through an F0 string that Convert.ToInt32 then parses; e.g. 47.6
				// becomes "48" and then 48.
				dgr[i1] = Convert.ToInt32(string.Format("{0:F0}", GlobalFunction.ActiveSet.Bhava[3][i1]));
				per[i1] = GlobalFunction.ActiveSet.Bhava[3][i1];
			}
			int tDegree;
			int tMinute;
			int tSecond;
			int tSignNum;
			double Degree;
			double tLatitude;
			// Splits PlanetDegree[0] of WorkingSet into sign, degree, minute and second; e.g. 95.5
			// gives sign 3, 5 degrees, 30 minutes, 0 seconds. Each step is floored, so the parts
			// are truncated, not rounded.
			tLatitude = WorkingSet.PlanetDegree[0];
			tSignNum = (int) (Math.Floor(tLatitude / 30.0));
			Degree = tLatitude - tSignNum * 30;
			tDegree = (int) (Math.Floor(Degree));
			double tTempMin = (Degree - tDegree) * 60;
			tMinute = (int) (Math.Floor(tTempMin));
			tSecond = (int) (Math.Floor((tTempMin - tMinute) * 60));
			// The search date is the session start moved by MonthOffset2 days; only its day, month
			// and year are passed on.
			DateTime tDT = GlobalState.SessionStartTime.AddDays(MonthOffset2);
			DtType tDoB;
			tDoB = new DtType();
			tDoB.Day = tDT.Day;
			tDoB.Month = tDT.Month;
			tDoB.Year = tDT.Year;
			// TempSet copies the inputs of WorkingSet, and only its date is changed. It is installed as
			// ActiveSet so that SetAstroData recomputes positions for the derived date. Clearing
			// PlanetDegreeCalcFlag comes before SetAstroData so the positions are recalculated
			// instead of reused.
			SetClass TempSet = new SetClass();
			TempSet.CopyInputVars(ref WorkingSet);
			TempSet.DOB = tDoB;
			GlobalFunction.ActiveSet = new SetClass();
			GlobalFunction.ActiveSet = TempSet;
			GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
			Astronomy.SetAstroData();
			// After the recompute, PlanetDegree[0] and DayNum for the derived date are passed to
			// ComputeTransit. The sign, degree, minute and second taken from WorkingSet go with
			// them, and the call returns a date in tDOB and a time in tSunRise.
			tLatitude = GlobalFunction.ActiveSet.PlanetDegree[0];
			double tEvenDayNum = GlobalFunction.ActiveSet.DayNum;
			DtType tDOB;
			tDOB = new DtType();
			double tSunRise = 0.0;
			Panchang pn = new Panchang();
			pn.ComputeTransit(tLatitude, (byte) (tSignNum), tDegree, tMinute, tSecond, tEvenDayNum, out tDOB, out tSunRise);

			string tSrStr = "";
			CalculationHelpers formatter = new CalculationHelpers();
			// FormatDegreeMinuteSecond turns tSunRise into the string that TOB.StrToTmType parses
			// below.
			formatter.FormatDegreeMinuteSecond(tSunRise, out tSrStr);
			// Second install of TempSet, now with the date and time from ComputeTransit. The bhava
			// bala run after it fills the Bhava rows printed below, and ActiveSet stays set to
			// TempSet when this method returns.
			TempSet.DOB = tDOB;
			TempSet.TOB.StrToTmType(tSrStr);
			GlobalFunction.ActiveSet = new SetClass();
			GlobalFunction.ActiveSet = TempSet;
			GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
			Astronomy.SetAstroData();
			uc.CallBhavaBalaCalc();
			gridCP.RowDefinitions.Add(new RowDefinition());
			i += 1;
			tx = new TextBlock();
			tx.FontSize = TitleFontSize2;
			tx.FontFamily = Fonts.TextFamily06;
			tx.FontWeight = GetFontWeight(Fonts.TextStyle06);
			tx.FontStyle = GetFontStyle(Fonts.TextStyle06);
			tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			// The title row sits at i - 1 = 0 with a span of 2, so it covers rows 0 and 1 across
			// all 13 columns.
			Grid.SetRow(tx, i - 1);
			Grid.SetRowSpan(tx, 2);
			Grid.SetColumn(tx, 0);
			Grid.SetColumnSpan(tx, 13);
			tx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ShadbalOptNm"), ref LanguageResources)[2];
			gridCP.Children.Add(tx);
			gridCP.RowDefinitions.Add(new RowDefinition());
			i += 1;
			int a;
			for (a = 0; a <= 11; a++)
			{
				tx = new TextBlock();
				tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				tx.FontSize = CellFontSize;
				tx.FontFamily = Fonts.TextFamily25;
				tx.FontWeight = GetFontWeight(Fonts.TextStyle08);
				tx.FontStyle = GetFontStyle(Fonts.TextStyle08);
				Grid.SetRow(tx, i);
				Grid.SetColumn(tx, a + 1);
				tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				tx.Margin = new Thickness(0, 0, BorderPadRight, 0);
				tx.Text = SignAbbreviations[a];
				gridCP.Children.Add(tx);
			}
			gridCP.RowDefinitions.Add(new RowDefinition());
			i += 1;
			tx = new TextBlock();
			tx.FontSize = LabelFontSize;
			tx.FontFamily = Fonts.TextFamily03;
			tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
			tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
			tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(tx, i);
			Grid.SetColumn(tx, 0);
			tx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[3];
			gridCP.Children.Add(tx);
			// Sign numbers start at Rasi[0] of the transit set; each next one is the remainder by
			// 12 plus one, so 5 is followed by 6 and 12 by 1.
			int signNumber = GlobalFunction.ActiveSet.Rasi[0];
			int z;
			for (z = 0; z <= 11; z++)
			{
				tx = new TextBlock();
				tx.FontSize = CellFontSize;
				tx.FontFamily = Fonts.TextFamily25;
				tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
				tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
				tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(tx, i);
				Grid.SetColumn(tx, z + 1);
				tx.Text = signNumber.ToString();
				gridCP.Children.Add(tx);
				signNumber = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(signNumber, 12f) + 1f);
			}
			// Adds rows 4 to 9 with their labels; i ends at 9.
			for (z = 0; z <= 5; z++)
			{
				gridCP.RowDefinitions.Add(new RowDefinition());
				i += 1;
				tx = new TextBlock();
				tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				tx.FontSize = LabelFontSize;
				tx.FontFamily = Fonts.TextFamily03;
				tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
				tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
				Grid.SetRow(tx, i);
				Grid.SetColumn(tx, 0);
				tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				tx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				tx.Text = Latitudes[z];
				gridCP.Children.Add(tx);
			}
			int[] val = new int[12];
			int[] tSubaPravesam = new int[12];
			double[] per1 = new double[12];
			int[] tDegree1 = new int[12];
			double[] per2 = new double[12];
			// i is rewound to 3 so the value loop, which adds no rows, fills the same rows 4 to 9
			// that the label loop created.
			i = 3;
			byte j;
			for (j = 0; j <= 5; j++)
			{
				i += 1;
				for (a = 0; a <= 11; a++)
				{
					tx = new TextBlock();
					tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					tx.FontSize = CellFontSize;
					tx.FontFamily = Fonts.TextFamily25;
					tx.FontWeight = GetFontWeight(Fonts.TextStyle05);
					tx.FontStyle = GetFontStyle(Fonts.TextStyle05);
					Grid.SetRow(tx, i);
					Grid.SetColumn(tx, a + 1);
					tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					tx.Margin = new Thickness(0, 0, BorderPadRight, 0);
					// Bhava row 4 is printed with one decimal, the other rows rounded to whole
					// numbers.
					if (j == 4)
					{
						tx.Text = string.Format("{0:F1}", GlobalFunction.ActiveSet.Bhava[j][a]);
					}
					else
					{
						tx.Text = string.Format("{0:F0}", GlobalFunction.ActiveSet.Bhava[j][a]);
					}
					// Row 3 of the transit run is kept as tDegree1 (rounded) and per1 (exact) for
					// the sum row.
					if (j == 3)
					{
						tDegree1[a] = Convert.ToInt32(string.Format("{0:F0}", GlobalFunction.ActiveSet.Bhava[3][a]));
						per1[a] = GlobalFunction.ActiveSet.Bhava[3][a];
					}
					gridCP.Children.Add(tx);
				}
			}
			// The bottom rule goes on row 9, the value of i after the loop, separating the Bhava
			// rows from the sum and rank rows.
			Border b = new Border();
			b.BorderThickness = new Thickness(0, 0, 0, 1);
			b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor33);
			b.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			b.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
			Grid.SetRow(b, i);
			Grid.SetColumn(b, 0);
			Grid.SetColumnSpan(b, 13);
			gridCP.Children.Add(b);
			gridCP.RowDefinitions.Add(new RowDefinition());
			i += 1;
			tx = new TextBlock();
			tx.FontSize = LabelFontSize;
			tx.FontFamily = Fonts.TextFamily03;
			tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
			tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
			tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(tx, i);
			Grid.SetColumn(tx, 0);
			tx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRashmi"), ref LanguageResources)[4];
			gridCP.Children.Add(tx);
			for (a = 0; a <= 11; a++)
			{
				tx = new TextBlock();
				tx.FontSize = CellFontSize;
				tx.FontFamily = Fonts.TextFamily25;
				tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
				tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
				tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(tx, i);
				Grid.SetColumn(tx, a + 1);
				// The sum row shows the rounded parts added, e.g. 48 + 52 = 100. per2 keeps the
				// exact sum, e.g. 47.6 + 51.8 = 99.4, for ranking, so the printed sum can differ
				// by one from the rounded exact sum.
				tSubaPravesam[a] = dgr[a] + tDegree1[a];
				per2[a] = per[a] + per1[a];
				tx.Text = tSubaPravesam[a].ToString();
				gridCP.Children.Add(tx);
			}
			int tst;
			for (a = 0; a <= 11; a++)
			{
				val[a] = 0;
			}
			// Dense ranking of per2 from highest. Each pass finds the largest sum still unranked,
			// gives rank k to every column equal to it, and raises k only if something matched.
			// Ties share a rank, e.g. sums 70, 70, 50, 30 get 1, 1, 2, 3. Because s starts at 0,
			// the search only picks up positive sums, and negative sums keep rank 0.
			int k = 1;
			double s = 0.0;
			for (tst = 0; tst <= 11; tst++)
			{
				bool vp51 = false;
				for (a = 0; a <= 11; a++)
				{
					if (per2[a] > s && val[a] == 0)
					{
						s = per2[a];
					}
				}
				for (a = 0; a <= 11; a++)
				{
					if (per2[a] == s)
					{
						val[a] = k;
						vp51 = true;
					}
				}
				if (vp51)
				{
					k += 1;
				}
				s = 0;
			}
			gridCP.RowDefinitions.Add(new RowDefinition());
			i += 1;
			tx = new TextBlock();
			tx.FontSize = LabelFontSize;
			tx.FontFamily = Fonts.TextFamily03;
			tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
			tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
			tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(tx, i);
			Grid.SetColumn(tx, 0);
			tx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuhuratTableHeader"), ref LanguageResources)[6];
			gridCP.Children.Add(tx);
			for (a = 0; a <= 11; a++)
			{
				tx = new TextBlock();
				tx.FontSize = CellFontSize;
				tx.FontFamily = Fonts.TextFamily25;
				tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
				tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
				tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(tx, i);
				Grid.SetColumn(tx, a + 1);
				tx.Text = val[a].ToString();
				gridCP.Children.Add(tx);
			}
			// With gBorder set, the grid is wrapped in a rounded Border and rules are added. i + 1
			// is the row count of 12, and j1 + 1 is 13, matching the column count.
			if (gBorder)
			{
				b = new Border();
				b.BorderThickness = new Thickness(1, 1, 1, 1);
				b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				b.CornerRadius = new CornerRadius(BorderRadius);
				int j1 = 12;
				AddVerticalRules(ref gridCP, 2, i + 1, j1);
				int[] r = new int[2];
				r[0] = 1;
				r[1] = 2;
				AddRowRules(ref gridCP, r, j1 + 1, 2);
				AddRangeRowRules(ref gridCP, 3, j1 + 1, i);
				b.Child = gridCP;
				cNamaFont.Child = b;
			}
			else
			{
				cNamaFont.Child = gridCP;
			}
			// The Viewbox, set to Stretch.Fill, scales the grid or its border to the space cGrid
			// gives it, and cGrid carries the page margins.
			cGrid.Children.Add(cNamaFont);
			Page.Children.Add(cGrid);
		}
		/// <summary>
		/// Draws only the centred popular-yoga table header, looked up for the current ChartType,
		/// in TextFamily09 of the loaded font scheme.
		/// </summary>
		private void RenderPopularYogas(double leftMarg, double rightMarg, double topMarg, double botMarg, double InnerPageWidth, double InnerPageHeight)
		{
			string tableHeader = GlobalFunction.GetTable_Header("Yoga_Popular", ChartType, 0);
			ThemePalette fontScheme = GlobalState.LoadFontSchemeWithCount();
			AddCenteredText(fontScheme.TextFamily09, tableHeader, leftMarg, rightMarg, topMarg, botMarg, InnerPageWidth, InnerPageHeight);
		}
		/// <summary>
		/// Lays out yoga predictions as a flowing text column. Each entry from CallYogaCalc becomes
		/// a centred heading, followed by three parts: text part 2 from GetPredictionText, the full
		/// prediction drawn by RenderFullPrediction, and text part 3. Parts 1 and 3 are added as
		/// inlines of PredictionBlock.
		/// </summary>
		private void RenderYogaPredictions(double leftMarg, double rightMarg, double topMarg, double botMarg, double InnerPageWidth, double InnerPageHeight)
		{
			int tLength = 0;
			SetupColumnLayout(leftMarg, rightMarg, topMarg, botMarg, InnerPageWidth, InnerPageHeight);
			short YogaID = 0;
			// Positions are computed only when ActiveSet has not done so yet, creating the
			// Astronomy member first if it is null.
			if (!GlobalFunction.ActiveSet.PlanetDegreeCalcFlag)
			{
				if (Astronomy == null)
				{
					Astronomy = new Astronomy();
				}
				Astronomy.SetAstroData();
			}
			string[] Tmp_Prediction;
			Yogas yoga = new Yogas();
			yoga.CallYogaCalc(out Tmp_Prediction, ChartType, YogaID);
			FontFamily tFonts = new FontFamily();
			ThemePalette fontScheme = GlobalState.LoadFontSchemeWithCount();
			// Any PredictionFontFamily other than 1 or 2 leaves tFonts as a default FontFamily.
			if (GlobalFunction.PredictionFontFamily == 1)
			{
				tFonts = fontScheme.TextFamily11;
			}
			else if (GlobalFunction.PredictionFontFamily == 2)
			{
				tFonts = fontScheme.TextFamily16;
			}
			int TextPos = 0;
			ResetMeasure();
			string[] SplitArray = null;
			string tText = "";
			SectionStack = new StackPanel();
			PredictionBlock = new TextBlock();
			PredictionBlock.Height = BlockHeight2;
			PredictionBlock.Width = ContentPanel.Width;
			PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
			PredictionBlock.TextAlignment = TextAlignment.Justify;
			PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
			PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
			string tTemp;
			TextBlock Tmp_LB = new TextBlock();
			for (int I = 0; I < Tmp_Prediction.Length; I++)
			{
				// TextPos walks 1, 2, 3 for each yoga; the do loop ends once it reaches 4.
				TextPos = 1;
				tText = Tmp_Prediction[I];
				AddCenteredSection(tText, InnerPageWidth * ScaleX, tFonts, leftMarg, topMarg, InnerPageWidth, InnerPageHeight);
				do
				{
					if (TextPos == 1)
					{
						GlobalFunction.gPredictionText = GetPredictionText(I, 2, ref yoga);
						//Remove trailing CrLfs
						while (true)
						{
							if (!GlobalFunction.gPredictionText.EndsWith("\r\n"))
							{
								break;
							}
							GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
						}
					}
					else if (TextPos == 2)
					{
						RenderFullPrediction(I, ref yoga, InnerPageWidth * ScaleX, leftMarg, topMarg, InnerPageWidth, InnerPageHeight);
					}
					else if (TextPos == 3)
					{
						GlobalFunction.gPredictionText = GetPredictionText(I, 3, ref yoga);
						//Remove trailing CrLfs
						while (true)
						{
							if (!GlobalFunction.gPredictionText.EndsWith("\r\n"))
							{
								break;
							}
							GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
						}
					}
					PredictionFont = tFonts;
					// Parts 1 and 3 are split on CRLF and fitted line by line; part 2 was already
					// drawn by RenderFullPrediction.
					if (TextPos != 2)
					{
						int hh;
						int cnt;
						if (TextPos == 1)
						{
							SplitArray = GlobalFunction.gPredictionText.Split(new[] {"\r\n"}, StringSplitOptions.None);
							for (cnt = 0; cnt <= SplitArray.Length - 1; cnt++)
							{
								// Part 1 lines get tab indents chosen by the scaled width: two
								// tabs above 550, none below 400, otherwise one. The last line
								// gets a deeper indent of four, one or three tabs instead; e.g. at
								// width 600 a three-line text is indented 2, 2 and 4 tabs.
								if (InnerPageWidth * ScaleX > 550)
								{
									tText = "\t\t" + SplitArray[cnt];
								}
								else if (InnerPageWidth * ScaleX < 400)
								{
									tText = SplitArray[cnt];
								}
								else
								{
									tText = "\t" + SplitArray[cnt];
								}
								if (cnt == SplitArray.Length - 1)
								{
									if (InnerPageWidth * ScaleX > 550)
									{
										tText = "\t\t\t\t" + SplitArray[cnt];
									}
									else if (InnerPageWidth * ScaleX < 400)
									{
										tText = "\t" + SplitArray[cnt];
									}
									else
									{
										tText = "\t\t\t" + SplitArray[cnt];
									}
								}
								// Empty lines are dropped unless OverflowState is non-zero, in
								// which case they are kept and counted in EmptyLineCount.
								if (OverflowState != 0 || !(SplitArray[cnt] == ""))
								{
									if (tText.Length == 0)
									{
										EmptyLineCount += 1;
									}
									do
									{
										if (tText.Length > 0)
										{
											// AppendFittedLine puts the part that fits into tTemp
											// and may update OverflowState. The CRLF added here is
											// stripped again below before the text is shown.
											AppendFittedLine(InnerPageWidth * ScaleX, BlockHeight2, tText + "\r\n", LineSpacing2, out tTemp, ref OverflowState, SplitArray.Length);
										}
										else
										{
											tTemp = "";
										}
										while (true)
										{
											if (!tTemp.EndsWith("\r\n"))
											{
												break;
											}
											tTemp = tTemp.Substring(0, tTemp.Length - 2);
										}
										if (TextPos == 1)
										{
											// Part 1 lines are added as separate left-aligned
											// TextBlocks in the heading font, and the whole fitted
											// string counts as consumed.
											Tmp_LB = new TextBlock();
											Tmp_LB.Width = ContentPanel.Width;
											Tmp_LB.FontSize = HeadingFontSize;
											Tmp_LB.FontFamily = Fonts.TextFamily12;
											Tmp_LB.LineHeight = LineSpacing * FontScale;
											Tmp_LB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
											Tmp_LB.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor30);
											Tmp_LB.Text = tTemp;
											Tmp_LB.TextAlignment = TextAlignment.Left;
											PredictionBlock.Inlines.Add(Tmp_LB);
											tLength = tTemp.Length;
										}
										else
										{
											// TextIntoParagraph returns how many characters of
											// tText it placed, and those are cut from the front of
											// tText.
											tLength = TextLayout.TextIntoParagraph(tTemp, tText, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
										}
										tText = tText.Substring(tLength);
										// The loop stops when the line is used up, unless
										// OverflowState is 100 on a line that is not the last. In
										// that case, and whenever text remains, FinishPageAndStart
										// begins a new page and any remainder is fitted there.
										if (tText.Length <= 0 && (OverflowState != 100 || cnt >= SplitArray.Length - 1))
										{
											break;
										}
										FinishPageAndStart(leftMarg, 0, topMarg, 0, InnerPageWidth, InnerPageHeight);
									} while (tText.Length > 0);
								}
							}
							// An empty spacer inline, with 6 * FontScale font size and half the
							// line height, separates this part from the next.
							EmptyLineCount += 1;
							tTemp = "";
							Tmp_LB = new TextBlock();
							Tmp_LB.FontSize = 6 * FontScale;
							Tmp_LB.Text = tTemp;
							Tmp_LB.LineHeight = LineSpacing * FontScale / 2;
							Tmp_LB.Width = ContentPanel.Width;
							PredictionBlock.Inlines.Add(Tmp_LB);
						}
						else
						{
							// Part 3 uses the same fitting loop as part 1 but takes its lines as
							// they are, without tab indents.
							SplitArray = GlobalFunction.gPredictionText.Split(new[] {"\r\n"}, StringSplitOptions.None);
							for (hh = 0; hh <= SplitArray.Length - 1; hh++)
							{
								tText = SplitArray[hh];
								if (OverflowState != 0 || !(SplitArray[hh] == ""))
								{
									if (tText.Length == 0)
									{
										EmptyLineCount += 1;
									}
									do
									{
										if (tText.Length > 0)
										{
											AppendFittedLine(InnerPageWidth * ScaleX, BlockHeight2, tText + "\r\n", LineSpacing2, out tTemp, ref OverflowState, SplitArray.Length);
										}
										else
										{
											tTemp = "";
										}
										while (true)
										{
											if (!tTemp.EndsWith("\r\n"))
											{
												break;
											}
											tTemp = tTemp.Substring(0, tTemp.Length - 2);
										}
										if (TextPos == 1)
										{
											Tmp_LB = new TextBlock();
											Tmp_LB.Width = ContentPanel.Width;
											Tmp_LB.FontSize = HeadingFontSize;
											Tmp_LB.FontFamily = Fonts.TextFamily12;
											Tmp_LB.LineHeight = LineSpacing * FontScale;
											Tmp_LB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
											Tmp_LB.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
											Tmp_LB.Text = tTemp;
											Tmp_LB.TextAlignment = TextAlignment.Left;
											PredictionBlock.Inlines.Add(Tmp_LB);
											tLength = tTemp.Length;
										}
										else
										{
											tLength = TextLayout.TextIntoParagraph(tTemp, tText, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
										}
										tText = tText.Substring(tLength);
										if (tText.Length <= 0 && (OverflowState != 100 || hh >= SplitArray.Length - 1))
										{
											break;
										}
										FinishPageAndStart(leftMarg, 0, topMarg, 0, InnerPageWidth, InnerPageHeight);
									} while (tText.Length > 0);
								}
							}
							EmptyLineCount += 1;
							tTemp = "";
							Tmp_LB = new TextBlock();
							Tmp_LB.FontSize = 6 * FontScale;
							Tmp_LB.Text = tTemp;
							Tmp_LB.LineHeight = LineSpacing * FontScale / 2;
							Tmp_LB.Width = ContentPanel.Width;
							PredictionBlock.Inlines.Add(Tmp_LB);
						}
					}
					TextPos++;
				} while (TextPos < 4);
			}
			// After every prediction is laid out, the single act block goes into SectionStack,
			// SectionStack into ContentPanel, and ContentPanel onto the page, in that order.
			PredictionFont = tFonts;
			SectionStack.Children.Add(PredictionBlock);
			ContentPanel.Children.Add(SectionStack);
			Page.Children.Add(ContentPanel);
		}
	}
}
