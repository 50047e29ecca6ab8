/*
 * Lays out two printed items on the LeoPrinting control's Page panel: a text page of maha dasa
 * readings for the male and female sets, and a scaled astro bar graph chart. BuildPredictionPage
 * computes both sets' dasa periods and picks the periods around GlobalFunction.LKVarshYear. It
 * then flows each reading's lines into one justified TextBlock, starting a new page when text
 * overflows. Both methods depend on GlobalFunction.ActiveSet being switched before the calls that
 * read it, so the active set decides whose data and name appear. BuildDasaChart builds a two-row
 * grid with a title above a LeoBarPrintGraph, which starts from a month or year taken from the
 * session start.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl, IComponentConnector
	{
		private void BuildPredictionPage(double originX, double originY, double left, double right, double top, double bottom)
		{
			// SelectionKey is recorded in RenderedKeys at most once, even when the edited
			// prediction is printed instead of the computed one.
			if (!RenderedKeys.Contains(SelectionKey))
			{
				RenderedKeys.Add(SelectionKey);
			}
			// Computed readings are built only when TryPrintEditedPrediction returns false.
			if (!TryPrintEditedPrediction(originX, originY, left, right, top, bottom))
			{
				double[] maleDasaValues = null;
				double[] femaleDasaValues = null;
				int startDasaRetnCode = 0;
				// Dates hold ten entries for nine planets, so entries n and n+1 bound dasa n, as
				// the <Date1>/<Date2> replacement below uses.
				string[] maleDasaDates = new string[10];
				short[] maleDasaPlanets = new short[9];
				string[] femaleDasaDates = new string[10];
				short[] femaleDasaPlanets = new short[9];
				Prediction prediction = new Prediction();
				DashaData = new Dashas();
				// ActiveSet is switched to each set before its CallDashaPredictionCalc call.
				// startDasaRetnCode is shared, so the female call leaves its own value there.
				GlobalFunction.ActiveSet = null;
				GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
				DashaData.CallDashaPredictionCalc(1, 0 , ref maleDasaValues, ref startDasaRetnCode, ref maleDasaDates, ref maleDasaPlanets, 1);
				GlobalFunction.ActiveSet = null;
				GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
				DashaData.CallDashaPredictionCalc(1, 0 , ref femaleDasaValues, ref startDasaRetnCode, ref femaleDasaDates, ref femaleDasaPlanets, 1);
				int lKVarshYear = GlobalFunction.LKVarshYear;
				// The printed range [startIndex, endIndex) runs from the dasa before the first one
				// dated in or after LKVarshYear up to the first one dated in or after the next
				// year. With LKVarshYear 2024 and years 2015, 2019, 2023, 2025, startIndex is 2
				// and endIndex is 3, so only the dasa from 2023 prints. A positive MonthOffset2
				// shifts both ends equally. If no date qualifies, both stay 0 and nothing prints.
				int startIndex = 0;
				int endIndex = 0;
				for (int index = 0; index < 9; index++)
				{
					string dateText = maleDasaDates[index].ToString();
					// The third '/'-separated field is parsed as the year. A date with fewer
					// fields, or with a non-numeric year, throws here.
					if (Convert.ToInt32(dateText.Split('/')[2]) < lKVarshYear)
					{
						continue;
					}
					startIndex = index - 1;
					if (startIndex < 0)
					{
						startIndex = 0;
					}
					if (MonthOffset2 > 0)
					{
						startIndex += MonthOffset2;
					}
					break;
				}
				for (int index = 0; index < 9; index++)
				{
					string dateText = maleDasaDates[index].ToString();
					if (Convert.ToInt32(dateText.Split('/')[2]) < lKVarshYear + 1)
					{
						continue;
					}
					endIndex = index;
					if (endIndex < 0)
					{
						endIndex = 0;
					}
					if (MonthOffset2 > 0)
					{
						endIndex += MonthOffset2;
					}
					break;
				}
				string[] lines = null;
				string outputText = "";
				SetupColumnLayout(originX, originY, left, right , top, bottom);
				string aHeader = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[11];
				SectionStack = new StackPanel();
				PredictionBlock = new TextBlock();
				PredictionBlock.Height = BlockHeight2;
				PredictionBlock.Width = ContentPanel.Width;
				PredictionBlock.TextWrapping = TextWrapping.Wrap;
				PredictionBlock.TextAlignment = TextAlignment.Justify;
				PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
				PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
				ResetMeasure();
				int personIndex = 0;
				// Pass 0 prints the male set and pass 1 the female set. The range for pass 1 is
				// recomputed from the female dates at the end of pass 0.
				while (personIndex < 2)
				{
					// Indices are cast to byte for GetDasaReading. When endIndex is not above
					// startIndex, no section prints for that set.
					for (byte dasaIndex = (byte)startIndex; dasaIndex < (byte)endIndex; dasaIndex++)
					{
						outputText = DallaRa.GlobalFunction.GetTable_Header("MahaDasaSmall", ChartType, 1);
						if (personIndex == 0)
						{
							GlobalFunction.ActiveSet = null;
							GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
							prediction.GetDasaReading(2, ChartType, dasaIndex, maleDasaPlanets, maleDasaValues);
							// Resources are reloaded after each reading and before
							// SetMahaDasaString2 and PlanetNames are used for the heading.
							LanguageResources = GlobalState.GetCurrentResourceManager();
							LoadResourceStrings();
							SetMahaDasaString2(maleDasaDates, dasaIndex);
							outputText = outputText.Replace("<Planet1>", PlanetNames[maleDasaPlanets[dasaIndex]]);
						}
						else
						{
							GlobalFunction.ActiveSet = null;
							GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
							prediction.GetDasaReading(2, ChartType, dasaIndex, femaleDasaPlanets, femaleDasaValues);
							LanguageResources = GlobalState.GetCurrentResourceManager();
							LoadResourceStrings();
							SetMahaDasaString2(femaleDasaDates, dasaIndex);
							outputText = outputText.Replace("<Planet1>", PlanetNames[femaleDasaPlanets[dasaIndex]]);
						}
						// Each dasa section is laid out as the active set's name, then the planet
						// heading, then the date range, so ActiveSet must already point at the set
						// being printed.
						AddCenteredSection(GlobalFunction.ActiveSet.Name, top * ScaleX , Fonts.TextFamily25, originX, left, top, bottom);
						ThemePalette palette = default(ThemePalette);
						palette = GlobalState.LoadFontSchemeWithCount();
						// PredictionFont changes only for values 1 and 2. Any other value keeps
						// whatever font was set before.
						if (GlobalFunction.PredictionFontFamily == 1)
						{
							PredictionFont = palette.TextFamily11;
						}
						else if (GlobalFunction.PredictionFontFamily == 2)
						{
							PredictionFont = palette.TextFamily16;
						}
						AddHeadingBlock(outputText, top * ScaleX , palette.TextFamily04, originX, left, top, bottom);
						// Only chart types 0 and 11 use the full title size. For example, with
						// TitleFontBase 14 and FontScale 1.5, those give 21 and the others give
						// 15.
						CellFontSize = ((ChartType != 0 && ChartType != 11) ? ((int)((TitleFontBase - 4) * FontScale)) : ((int)(TitleFontBase * FontScale)));
						outputText = GlobalFunction.GetTable_Header("MahaDasaSmall", ChartType, 2);
						if (personIndex == 0)
						{
							outputText = outputText.Replace("<Date1>", maleDasaDates[dasaIndex]).Replace("<Date2>", maleDasaDates[dasaIndex + 1]);
						}
						else
						{
							outputText = outputText.Replace("<Date1>", femaleDasaDates[dasaIndex]).Replace("<Date2>", femaleDasaDates[dasaIndex + 1]);
						}
						AddSizedSection(outputText, top * ScaleX , palette.TextFamily25, CellFontSize, originX, left, top, bottom);
						// Trailing CRLF pairs are stripped so the split yields no trailing empty
						// lines. Blank lines inside the text remain.
						while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
						{
							DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
						}
						lines = DallaRa.GlobalFunction.gPredictionText.Split(new string[1] { "\r\n" }, StringSplitOptions.None);
						int i = 0;
						for (int lineCount = lines.Length; i < lineCount; i++)
						{
							string remainingText = lines[i];
							// While OverflowState is 0, blank lines are dropped. Once it is
							// nonzero they are kept, and each one adds to EmptyLineCount.
							if (OverflowState == 0 && lines[i] == "")
							{
								continue;
							}
							if (remainingText.Length == 0)
							{
								EmptyLineCount += 1.0;
							}
							// Each pass appends as much of the line as fits. Leftover text, or
							// OverflowState 100 on a line that is not the last, finishes the page
							// through FinishPageAndStart, and the remainder continues on the next
							// page.
							do
							{
								if (remainingText.Length > 0)
								{
									AppendFittedLine(top * ScaleX , BlockHeight2, remainingText + "\r\n", LineSpacing2, out outputText, ref OverflowState, lines.Length);
								}
								else
								{
									outputText = "";
								}
								// AppendLines returns how many characters of the line fit. Only those
								// characters are removed, and the rest goes on to a new page.
								int consumed = TextLayout.AppendLines(outputText, remainingText, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
								remainingText = remainingText.Substring(consumed);
								// The page is kept open when the line is used up and either no
								// overflow is flagged or this is the last line.
								if (remainingText.Length <= 0 && (OverflowState != 100 || i >= lines.Length - 1))
								{
									break;
								}
								FinishPageAndStart(originX, 0.0, left, 0.0, top, bottom);
							}
							while (remainingText.Length > 0);
						}
					}
					// After each set, a half-line-height spacer is added to PredictionBlock to
					// separate the two sets.
					EmptyLineCount += 1.0;
					outputText = "";
					TextBlock spacer = new TextBlock();
					spacer.FontSize = 6.0 * FontScale;
					spacer.Text = outputText;
					spacer.LineHeight = LineSpacing * FontScale / 2.0;
					spacer.Width = ContentPanel.Width;
					PredictionBlock.Inlines.Add(spacer);
					// Loops that find no qualifying female date keep the previous startIndex and
					// endIndex values.
					for (int j = 0; j < 9; j++)
					{
						string dateText = femaleDasaDates[j].ToString();
						if (Convert.ToInt32(dateText.Split('/')[2]) < lKVarshYear)
						{
							continue;
						}
						startIndex = j - 1;
						if (startIndex < 0)
						{
							startIndex = 0;
						}
						if (MonthOffset2 > 0)
						{
							startIndex += MonthOffset2;
						}
						break;
					}
					for (int k = 0; k < 9; k++)
					{
						string dateText = femaleDasaDates[k].ToString();
						if (Convert.ToInt32(dateText.Split('/')[2]) < lKVarshYear + 1)
						{
							continue;
						}
						endIndex = k;
						if (endIndex < 0)
						{
							endIndex = 0;
						}
						if (MonthOffset2 > 0)
						{
							endIndex += MonthOffset2;
						}
						break;
					}
					personIndex++;
				}
				// The block is nested into SectionStack, ContentPanel and Page only after all
				// inlines for both sets are added.
				SelectResourceByLanguage();
				SectionStack.Children.Add(PredictionBlock);
				ContentPanel.Children.Add(SectionStack);
				Page.Children.Add(ContentPanel);
			}
		}

		private void BuildDasaChart(byte chartType, byte displayMode, double left, double right, double top, double bottom, double width, double height)
		{
			double leftEdge = left;
			double rightEdge = right;
			double bottomEdge = bottom;
			// When IsDisabled is set, nothing is added to Page and the scale fields stay as they
			// were.
			if (IsDisabled)
			{
				return;
			}
			BaseOffset = 0;
			ComputeScale(width, height);
			double marginX = ScaleHorizontal(leftEdge);
			double marginY = ScaleVertical(top);
			double scale = WidthScale;
			// The larger of WidthScale and HeightScale is used as the scale, so fonts follow whichever
			// dimension grows more.
			if (HeightScale > WidthScale)
			{
				scale = HeightScale;
			}
			// Fonts follow the larger scale. With WidthScale 1.2, HeightScale 1.5, BaseSize 10 and
			// Padding 2, SmallFontSize2 is (10+2)*1.5 = 18.
			SmallFontSize2 = (int)((BaseSize + Padding) * scale);
			TitleFontSize = (int)((TitleBaseSize + Padding) * scale);
			Grid chartGrid = new Grid();
			RowDefinition titleRow = new RowDefinition();
			// The title row is two units taller than the title font. The second, star-sized row
			// takes the rest of the height for the graph.
			titleRow.Height = new GridLength(TitleFontSize + 2);
			chartGrid.RowDefinitions.Add(titleRow);
			chartGrid.RowDefinitions.Add(new RowDefinition());
			chartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			chartGrid.Width = width * WidthScale;
			chartGrid.Height = height * HeightScale;
			StackPanel stackPanel = new StackPanel();
			Grid outerGrid = new Grid();
			outerGrid.RowDefinitions.Add(new RowDefinition());
			outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
			// The left and top margins are scaled, while the right and bottom margins are passed
			// through unscaled.
			outerGrid.Margin = new Thickness(marginX, marginY, rightEdge, bottomEdge);
			outerGrid.Width = width * WidthScale;
			outerGrid.Height = height * HeightScale;
			outerGrid.HorizontalAlignment = HorizontalAlignment.Left;
			Grid.SetRow(chartGrid, 0);
			Grid.SetColumn(chartGrid, 0);
			Viewbox viewbox = new Viewbox();
			stackPanel = new StackPanel();
			TextBlock titleBlock = new TextBlock();
			titleBlock.FontSize = TitleFontSize;
			titleBlock.FontFamily = Fonts.TextFamily25;
			titleBlock.FontWeight = FontWeights.Bold;
			titleBlock.HorizontalAlignment = HorizontalAlignment.Center;
			titleBlock.VerticalAlignment = VerticalAlignment.Center;
			titleBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			titleBlock.Margin = new Thickness(0.0, 0.0, 0.0, 2.0);
			titleBlock.Text = DallaRa.GlobalFunction.ActiveSet.Name;
			stackPanel.Children.Add(titleBlock);
			// Uniform stretch keeps the title's proportions; the graph's viewbox below uses Fill
			// instead.
			viewbox.Stretch = Stretch.Uniform;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.Child = stackPanel;
			chartGrid.Children.Add(viewbox);
			// The start is the first of the session month. Chart type 3 moves it MonthOffset
			// months, and chart type 4 uses 1 January moved MonthOffset years. For example, a
			// March session with type 3 and offset 2 starts on 1 May.
			DateTime startDate = new DateTime(GlobalState.SessionStartTime.Year, GlobalState.SessionStartTime.Month, 1);
			if (chartType == 3)
			{
				startDate = startDate.AddMonths(MonthOffset);
			}
			else if (chartType == 4)
			{
				startDate = new DateTime(GlobalState.SessionStartTime.Year, 1, 1);
				startDate = startDate.AddYears(MonthOffset);
			}
			int daysInMonth = 0;
			// DaysInMonth is shared and indexed by month number, with index 2 for February. It is
			// reset on every call so that a leap-year value does not carry over, for example
			// giving 29 only when the start year is a leap year.
			GlobalState.DaysInMonth[2] = 28;
			if (CalculationHelpers.IsLeapYear(startDate.Year))
			{
				GlobalState.DaysInMonth[2] = 29;
			}
			daysInMonth = Convert.ToInt32(GlobalState.DaysInMonth[startDate.Month]);
			DallaRa.DtType startDay = default(DallaRa.DtType);
			startDay.Day = startDate.Day;
			startDay.Month = startDate.Month;
			startDay.Year = startDate.Year;
			LeoBarPrintGraph graph = new LeoBarPrintGraph();
			stackPanel = new StackPanel();
			viewbox = new Viewbox();
			Grid.SetRow(viewbox, 1);
			Grid.SetColumn(viewbox, 0);
			viewbox.Stretch = Stretch.Fill;
			graph.SetSchemaName(FontSchemeName);
			graph.SetPackageType(1);
			graph.SetCultureId(ChartType);
			graph.SetChartCultureId(1);
			graph.SetGraphCategory(1);
			graph.SetChartType(chartType);
			graph.SetDisplayMode(displayMode);
			graph.SetLineOneText(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[2]);
			graph.SetLineTwoText(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[3]);
			graph.SetBirthDate(startDay);
			graph.SetAddedDayCount(1);
			graph.SetMonthlyDayCount(daysInMonth);
			// The graph is drawn at the scaled size using SmallFontSize2 and the ScaleX and ScaleY
			// factors.
			graph.ShowAstroGraph(width * WidthScale, height * HeightScale, SmallFontSize2, ScaleX, ScaleY);
			stackPanel.Children.Add(graph);
			viewbox.Child = stackPanel;
			chartGrid.Children.Add(viewbox);
			outerGrid.Children.Add(chartGrid);
			Page.Children.Add(outerGrid);
		}
	}
}
