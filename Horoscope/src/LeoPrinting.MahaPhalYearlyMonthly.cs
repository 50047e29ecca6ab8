/*
 * Lays out prediction text for printed pages: maha-dasa readings for a month, with or without four
 * weekly readings, nine yearly detail sections, one yearly section followed by twelve monthly
 * readings, a few header lines, and a markup string covering twelve months. Each layout method
 * asks a DallaRa.Prediction object for text, which arrives in the shared
 * DallaRa.GlobalFunction.gPredictionText and must be read before the next prediction call
 * overwrites it. The text is trimmed of trailing CRLF pairs and split into lines. Each line then
 * goes through AppendFittedLine and TextLayout.AppendLines into one justified PredictionBlock,
 * with FinishPageAndStart breaking to a new page when the text does not fit. The fields
 * OverflowState, EmptyLineCount, PredictionFont and SmallFontSize2 carry over between lines,
 * sections and calls. The block is attached to SectionStack, ContentPanel and Page only once, at
 * the end.
 */
namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
		#region Printing Funcions
		/// <summary>
		/// Prints up to eight maha-dasa sections for one month. Each section has a centered heading
		/// when its text is long enough, and all sections flow into a single PredictionBlock that
		/// may span several pages.
		/// </summary>
		private void AddMahaPhalWithSections(double x, double y, double width, double height, double scale, double pageHeight)
		{
			// MahPredictionCalc fills these by ref once, and every section's GetMahPrediction call
			// then gets the same pair.
			byte lordIndex = 0, subIndex = 0;
			// SelectionKey is recorded once in RenderedKeys. The check keeps repeated layout passes from adding it
			// twice.
			if (!RenderedKeys.Contains (SelectionKey)) 
			{
				RenderedKeys.Add (SelectionKey);
			}
			// When an edited prediction is printed instead, the method returns before any layout
			// is built. RenderedKeys has already been updated by then.
			if (TryPrintEditedPrediction(x, y, width, height, scale, pageHeight)) 
			{
				return;
			}
			// SetupColumnLayout has to run first because the block's width is read from
			// ContentPanel.Width just below.
			SetupColumnLayout(x, y, width, height, scale, pageHeight);
			int consumed = 0;
			DallaRa.Prediction prediction = new DallaRa.Prediction();
			ResetMeasure ();
			// A fresh stack and block replace any left from an earlier call. They are only
			// attached to the page after every section has been added.
			SectionStack = new System.Windows.Controls.StackPanel();							// initialize
			PredictionBlock = new System.Windows.Controls.TextBlock(); 
			// The height is the same BlockHeight2 that AppendFittedLine receives as its fitting
			// height.
			PredictionBlock.Height = BlockHeight2; PredictionBlock.Width = ContentPanel.Width; PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap; PredictionBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
			PredictionBlock.FontFamily = Fonts.TextFamily11; PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify; PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11); PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

			// Month and year come from startMonth - 1 + MonthOffset2 with a floored remainder and
			// floored division, so the month is always 1..12 and the year carries over. For
			// example, startMonth = 11 and MonthOffset2 = 3 give 13: month (13 mod 12) + 1 = 2 and year
			// offset floor(13 / 12) = 1.
			string line = ""; string text = ""; byte[] dasaValues = null; ThemePalette palette = new ThemePalette() ; int month = (int)(CalculationHelpers.FloorRemainderFloat(startMonth - 1 + MonthOffset2, 12)) + 1; int yearOffset = (int)System.Math.Floor((double)(startMonth - 1 + MonthOffset2) / 12); int year = GlobalState.SessionStartTime.Year + yearOffset; palette = new ThemePalette();  prediction.MahPredictionCalc(month, year, ref lordIndex, ref subIndex, ref dasaValues);
			// Sections run 1 to 8, so section - 1 indexes dasaValues from 0 to 7.
			for (int section = 1; section <= 8; section++) 
			{ 
				// Section 8 is skipped only when ActiveSet.Sex is 0. Sections 1 to 7 are always
				// processed.
				if (!(section == 8 && DallaRa.GlobalFunction.ActiveSet.Sex == 0))
				{															
					text = DallaRa.GlobalFunction.GetTable_Header ("MahPhal", ChartType, (byte)section);
					// GetMahPrediction writes its result into gPredictionText, which the following
					// lines read. The palette is reloaded for each section.
					palette = GlobalState.LoadFontSchemeWithCount(); prediction.GetMahPrediction((byte)section, lordIndex, subIndex, dasaValues[section - 1], ChartType);
					// The heading needs more than 10 characters of text. A section with, for
					// example, 8 characters gets no heading, but its lines are still flowed below.
					if (DallaRa.GlobalFunction.gPredictionText.Length > 10)  
					{
						AddCenteredSection(text, scale * ScaleX, palette.TextFamily04, x, width, scale, pageHeight);
					}
					// Removing every trailing CRLF pair keeps the split from producing empty
					// entries at the end. For example, "A\r\nB\r\n\r\n" becomes "A\r\nB", which
					// splits into two lines.
					while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))  
					{
						DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
					} 
					palette = new ThemePalette();  
					palette = GlobalState.LoadFontSchemeWithCount(); 
					// StringSplitOptions.None keeps blank lines in the middle as empty strings,
					// and the filter below acts on them.
					string[] lines = DallaRa.GlobalFunction.gPredictionText.Split (new string[]{ "\r\n" }, System.StringSplitOptions.None);
									for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
									{
										line = lines[lineIndex];
										// While OverflowState is 0, empty lines are dropped.
										// Otherwise they pass through and are counted in
										// EmptyLineCount.
										if (OverflowState != 0 || (lines[lineIndex] != ""))
										{
											if (line.Length == 0) 
											{
												EmptyLineCount++;
											}
											// Each pass places as much of the line as fits. Any
											// remainder, or an OverflowState of 100 with lines
											// still to come, leads to FinishPageAndStart and
											// another pass.
											do 
											{
												// PredictionFontFamily 1 selects TextFamily11 and 2
												// selects TextFamily16, and any other value keeps
												// the previous font and size. The size is (TextSize
												// + Padding) * FontScale, truncated: TextSize11 =
												// 10, Padding = 2 and FontScale = 1.5 give 18.
												if (DallaRa.GlobalFunction.PredictionFontFamily == (byte)1) 
												{
													PredictionFont = palette.TextFamily11;
													SmallFontSize2 = (int)((palette.TextSize11 + Padding) * FontScale);
												}
												else if (DallaRa.GlobalFunction.PredictionFontFamily == (byte)2)
												{
													PredictionFont = palette.TextFamily16;
													SmallFontSize2 = (int)((palette.TextSize16 + Padding) * FontScale);
												}
												if (line.Length > 0) {
													// A CRLF is added back to the line before fitting.
													// AppendFittedLine returns the text to place through
													// out text and updates OverflowState by ref.
													AppendFittedLine(scale * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out text, ref OverflowState, lines.Length);
												}
												else {
													// An empty line passes empty text. Its remainder
													// stays empty, so the loop leaves at the break
													// check, or after one FinishPageAndStart when
													// OverflowState is 100 and lines remain.
													text = "";
												}
												consumed = TextLayout.AppendLines(text, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
												// AppendLines returns how many characters it placed, and the
												// rest is carried into the next pass. A return of 0
												// on a non-empty line leaves the line unchanged.
												line = line.Substring(consumed);
												// Stopping needs the line to be used up, and either
												// OverflowState other than 100 or this being the
												// last line. With lines.Length = 5, lineIndex = 2
												// and OverflowState = 100, the page is finished even
												// though the line is done.
												if (line.Length <= 0 && (OverflowState != 100 || lineIndex >= lines.Length - 1))
													break;
												// The y and height arguments are passed as 0.0. Only
												// x, width, scale and pageHeight carry over to the
												// new page.
												FinishPageAndStart(x, 0.0, width, 0.0, scale, pageHeight);
											} while (line.Length > 0);
										}
									}
					// After each section, a 6-point empty inline with half the line spacing is
					// added as a small gap, and EmptyLineCount is incremented for it.
					EmptyLineCount++;	 
					text = "";
					System.Windows.Controls.TextBlock spacer = new System.Windows.Controls.TextBlock();
					spacer.FontSize = 6 * FontScale;
					spacer.Text = text;
					spacer.LineHeight = LineSpacing * FontScale / 2;
					spacer.Width = ContentPanel.Width; 
					PredictionBlock.Inlines.Add(spacer);															 
				}
			}
			// The block, stack and panel are nested in this order and added to Page only once,
			// after all sections.
			SectionStack.Children.Add(PredictionBlock); ContentPanel.Children.Add(SectionStack);
		 	Page.Children.Add(ContentPanel);
		}
		
		/// <summary>
		/// Prints the same eight maha-dasa sections as the sectioned version. After them come an
		/// overall weekly title and four weekly readings for the same month and year.
		/// </summary>
		private void AddMahaPhalWithWeekly(double x, double y, double width, double height, double scale, double pageHeight) 
		{
			byte lordIndex = 0, subIndex = 0;
			if (!RenderedKeys.Contains (SelectionKey)) 
			{
				RenderedKeys.Add (SelectionKey);
			}
			if (TryPrintEditedPrediction(x, y, width, height, scale, pageHeight)) 
			{
				return;
			}
			SetupColumnLayout(x, y, width, height, scale, pageHeight);
			int consumed = 0;
			DallaRa.Prediction prediction = new DallaRa.Prediction();
			ResetMeasure();
			SectionStack = new System.Windows.Controls.StackPanel();	// initialize
			PredictionBlock = new System.Windows.Controls.TextBlock(); 
			PredictionBlock.Height = BlockHeight2; PredictionBlock.Width = ContentPanel.Width; PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap; PredictionBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
			PredictionBlock.FontFamily = Fonts.TextFamily11; PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify; PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11); PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
			string line = "";  string text = "";  string[] lines; byte[] dasaValues = null; ThemePalette palette = new ThemePalette() ; 
			int lineIndex; System.Windows.Controls.TextBlock spacer; int week; 
			// This month and year are also used for GetWeeklyPrediction further down.
			int month = (int)(CalculationHelpers.FloorRemainderFloat(startMonth - 1 + MonthOffset2, 12)) + 1; 
			int yearOffset = (int)System.Math.Floor((double)(startMonth - 1 + MonthOffset2) / 12); int year = GlobalState.SessionStartTime.Year + yearOffset; palette = new ThemePalette();  prediction.MahPredictionCalc(month, year, ref lordIndex, ref subIndex, ref dasaValues);
			for (int section = 1; section <= 8; section++) 
			{ 
				if (!(section == 8 && DallaRa.GlobalFunction.ActiveSet.Sex == 0))
				{
					text = DallaRa.GlobalFunction.GetTable_Header ("MahPhal", ChartType, (byte)section);
					palette = GlobalState.LoadFontSchemeWithCount(); prediction.GetMahPrediction((byte)section, lordIndex, subIndex, dasaValues[section - 1], ChartType);
					if (DallaRa.GlobalFunction.gPredictionText.Length > 10)  
					{
						AddCenteredSection(text, scale * ScaleX, palette.TextFamily04, x, width, scale, pageHeight);
					}
					while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))  
					{
						DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
					} 
					palette = new ThemePalette();  
					palette = GlobalState.LoadFontSchemeWithCount(); 
					lines = DallaRa.GlobalFunction.gPredictionText.Split (new string[]{ "\r\n" }, System.StringSplitOptions.None);
									for (lineIndex = 0; lineIndex < lines.Length; lineIndex++)
									{
										line = lines[lineIndex];
										// This is the same filter as in the sectioned version,
										// written as a negation: empty lines are dropped only
										// while OverflowState is 0.
										if (!(OverflowState == 0 && (lines[lineIndex] == "")))
										{
											if (line.Length == 0) 
											{
												EmptyLineCount++;
											}
											do 
											{
												if (DallaRa.GlobalFunction.PredictionFontFamily == (byte)1) 
												{
													PredictionFont = palette.TextFamily11;
													SmallFontSize2 = (int)((palette.TextSize11 + Padding) * FontScale);
												}
												else if (DallaRa.GlobalFunction.PredictionFontFamily == (byte)2)
												{
													PredictionFont = palette.TextFamily16;
													SmallFontSize2 = (int)((palette.TextSize16 + Padding) * FontScale);
												}
												if (line.Length > 0) 
												{
													AppendFittedLine(scale * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out text, ref OverflowState, lines.Length);
												}
												else {
													text = "";
												}
												consumed = TextLayout.AppendLines(text, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
												line = line.Substring(consumed);
												if (line.Length <= 0 && (OverflowState != 100 || lineIndex >= lines.Length - 1))
													break;											
												FinishPageAndStart(x, 0.0, width, 0.0, scale, pageHeight);
											} while (line.Length > 0);
										}
									}
					EmptyLineCount++;	 
					text = "";
																	// new line after every dasa - no book keeping
					spacer = new System.Windows.Controls.TextBlock();
					spacer.FontSize = 6 * FontScale;
					spacer.Text = text;
					spacer.LineHeight = LineSpacing * FontScale / 2;
					spacer.Width = ContentPanel.Width; 
					PredictionBlock.Inlines.Add(spacer);															// add a line feed and gather  
				}
			}
			// so far we added the mahadasa predictions
			// time to write the weekly predictions
			text = DallaRa.GlobalFunction.GetTable_Header("WeeklyPredictionText", ChartType, (byte)0);		 
			// The weekly title, from header index 0, is printed without any length check, unlike
			// the per-week headings.
			palette = GlobalState.LoadFontSchemeWithCount(); AddCenteredSection(text, scale * ScaleX, palette.TextFamily04, x, width, scale, pageHeight);
			// Weeks run 1 to 4. The week number selects both the heading row and the weekly
			// reading.
			for (week = 1; week < 5; week++) {
				text = DallaRa.GlobalFunction.GetTable_Header("WeeklyPredictionText", ChartType, (byte)week);	 
				// GetWeeklyPrediction replaces gPredictionText, so the maha-dasa text from the
				// loop above is no longer held there.
				palette = GlobalState.LoadFontSchemeWithCount(); prediction.GetWeeklyPrediction(month, year, week, ChartType);
				if (DallaRa.GlobalFunction.gPredictionText.Length > 10) 
				{
					AddCenteredSection(text, scale * ScaleX, palette.TextFamily04, x, width, scale, pageHeight);
				}
				while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))  
				{
					DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
				} 
				palette = new ThemePalette();  
				palette = GlobalState.LoadFontSchemeWithCount();	 
				lines = DallaRa.GlobalFunction.gPredictionText.Split (new string[]{ "\r\n" }, System.StringSplitOptions.None);
				for (int weekLineIndex = 0; weekLineIndex < lines.Length; weekLineIndex++)
				{
					line = lines[weekLineIndex];
					if (!(OverflowState == 0 && (lines[weekLineIndex] == "")))
					{
						if (line.Length == 0) 
						{
							EmptyLineCount++;
						}
						do 
						{
							if (DallaRa.GlobalFunction.PredictionFontFamily == (byte)1) 
							{
								PredictionFont = palette.TextFamily11;
								SmallFontSize2 = (int)((palette.TextSize11 + Padding) * FontScale);
							}
							else if (DallaRa.GlobalFunction.PredictionFontFamily == (byte)2)
							{
								PredictionFont = palette.TextFamily16;
								SmallFontSize2 = (int)((palette.TextSize16 + Padding) * FontScale);
							}
							if (line.Length > 0) 
							{
								AppendFittedLine(scale * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out text, ref OverflowState, lines.Length);
							}
							else {
									text = "";
								}
							consumed = TextLayout.AppendLines(text, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
							line = line.Substring(consumed);
							// Here the last-line test uses weekLineIndex, the index of the weekly
							// loop.
							if (line.Length <= 0 && (OverflowState != 100 || weekLineIndex >= lines.Length - 1))
								break;
							FinishPageAndStart(x, 0.0, width, 0.0, scale, pageHeight);
						} while (line.Length > 0);
					}
				}
				EmptyLineCount++;	 
				text = "";
				System.Windows.Controls.TextBlock weekSpacer = new System.Windows.Controls.TextBlock();
				weekSpacer.FontSize = 6 * FontScale;
				weekSpacer.Text = text;
				weekSpacer.LineHeight = LineSpacing * FontScale / 2;
				weekSpacer.Width = ContentPanel.Width; 
				PredictionBlock.Inlines.Add(weekSpacer);															// add a line feed and gather
			} // end of Weekly 					
				
			// The maha-dasa and weekly text share one PredictionBlock, which is attached once
			// here.
			SectionStack.Children.Add(PredictionBlock); ContentPanel.Children.Add(SectionStack);
			Page.Children.Add(ContentPanel);

		}

		/// <summary>
		/// Prints a one-line header reading "header - ItemCounter". When no detailed prediction
		/// exists for ItemCounter and ChartType, it stores ItemCounter in StartYear and prints a
		/// table header instead.
		/// </summary>
		private void AddYearlyPrediction(double x, double y, double width, double height, double scale, double pageHeight)
		{
			DallaRa.Prediction prediction = new DallaRa.Prediction() ;
			if (!prediction.CheckDetailedPredictionAvalability (ItemCounter, ChartType)) 
			{
				// ItemCounter is narrowed to short for StartYear.
				StartYear = (short)ItemCounter; PrintTableHeader(x, y, width, height, scale, pageHeight); return;
			}

			string header = DallaRa.GlobalFunction.GetTable_Header("YearlyPredictionNew", ChartType, (byte)0);
			ThemePalette palette = new ThemePalette(); palette = GlobalState.LoadFontSchemeWithCount();
			// The header is printed in two runs: the header in TextFamily09 and " - ItemCounter"
			// in TextFamily25. The second run uses HeaderFontBase when ChartType is 0 and three
			// less otherwise, so HeaderFontBase 16 with ChartType 1 gives 16 and 13.
			AddStyledRuns(new string[]{ header, " - " + ItemCounter.ToString()}, new System.Windows.Media.FontFamily[]{ palette.TextFamily09, palette.TextFamily25}, new int[]{ HeaderFontBase, (ChartType == (byte)0 ? HeaderFontBase : HeaderFontBase - 3)}, x, y, width, height, scale, pageHeight);
			
		}
		
		/// <summary>
		/// Prints nine yearly detail sections for ItemCounter into one block. The edited-prediction
		/// check comes before the availability check here, and PrintGocharReadings is the fallback.
		/// </summary>
		private void AddYearlyDetailed(double x, double y, double width, double height, double scale, double pageHeight) 
		{
			if (!RenderedKeys.Contains (SelectionKey)) 
			{
				RenderedKeys.Add (SelectionKey);
			}
			if (TryPrintEditedPrediction(x, y, width, height, scale, pageHeight)) 
			{
				return;
			}
			DallaRa.Prediction prediction = new DallaRa.Prediction(); 
			if (!prediction.CheckDetailedPredictionAvalability (ItemCounter, ChartType))
			{
				// ItemCounter becomes StartYear before the fallback output is printed.
				StartYear = (short)ItemCounter; PrintGocharReadings(x, y, width, height, scale, pageHeight); return;
			}

			SetupColumnLayout(x, y, width, height, scale, pageHeight);
			int consumed = 0;
			ResetMeasure();
			SectionStack = new System.Windows.Controls.StackPanel();	// initialize
			PredictionBlock = new System.Windows.Controls.TextBlock(); 
			PredictionBlock.Height = BlockHeight2; PredictionBlock.Width = ContentPanel.Width; PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap; PredictionBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
			PredictionBlock.FontFamily = Fonts.TextFamily11; PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify; PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11); PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

			string line = "";  string text = ""; string[] lines; string tableName = "";
			// Sections run 0 to 8, and the section byte is passed as both the second and third
			// arguments of GetYearlyPrediction.
			for (byte section = 0; section < 9; section++) 
			{
				prediction.GetYearlyPrediction(ItemCounter, section, section, ChartType);
				while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))  
				{
					DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
				} 
				ThemePalette palette = new ThemePalette(); palette = GlobalState.LoadFontSchemeWithCount();
				// Only the font family is chosen here. SmallFontSize2 keeps whatever value earlier
				// code left in it.
				if (DallaRa.GlobalFunction.PredictionFontFamily == (byte)1) {
					PredictionFont = palette.TextFamily11;
				}
				else if (DallaRa.GlobalFunction.PredictionFontFamily == (byte)2)
				{
					PredictionFont = palette.TextFamily16;
				}
				// Section 0 never gets a heading. The other sections need more than 2 characters
				// of text for one.
				if ((section > (byte)0 && DallaRa.GlobalFunction.gPredictionText.Length > 2))
				{
					tableName = "YearlyPredictionNew";
					text = DallaRa.GlobalFunction.GetTable_Header(tableName, ChartType, section); palette = new ThemePalette(); palette = GlobalState.LoadFontSchemeWithCount();
					AddCenteredSection(text, scale * ScaleX, palette.TextFamily04, x, width, scale, pageHeight);
				}

				string predictionText = DallaRa.GlobalFunction.gPredictionText;
				System.Windows.Controls.TextBlock spacer;
				string[] separators = new string[]{ "\r\n" };int lineIndex;
				lines = predictionText.Split(separators, System.StringSplitOptions.None);
				for (lineIndex = 0; lineIndex < lines.Length; lineIndex++)
				{
					line = lines[lineIndex];
					if (!(OverflowState == 0 && (lines[lineIndex] == "")))
					{
						if (line.Length == 0) 
						{
							EmptyLineCount++;
						}
						do 
						{
							if (line.Length > 0) 
							{
								AppendFittedLine(scale * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out text, ref OverflowState, lines.Length);
							}
							else 
							{
								text = "";
							}
							// This uses the SmallFontSize2 left by earlier code, because this
							// method does not recompute it.
							consumed = TextLayout.AppendLines(text, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
							line = line.Substring(consumed);
							if (line.Length <= 0 && (OverflowState != 100 || lineIndex >= lines.Length - 1))
								break;											
							FinishPageAndStart(x, 0.0, width, 0.0, scale, pageHeight);
						} while (line.Length > 0);
					}
				}
				EmptyLineCount++;	 
				text = "";
				spacer = new System.Windows.Controls.TextBlock();
				spacer.FontSize = 6 * FontScale;
				spacer.Text = text;
				spacer.LineHeight = LineSpacing * FontScale / 2;
				spacer.Width = ContentPanel.Width; 
				PredictionBlock.Inlines.Add(spacer);
			}
			SectionStack.Children.Add(PredictionBlock); ContentPanel.Children.Add(SectionStack);
			Page.Children.Add(ContentPanel);
		}
		
		/// <summary>
		/// Prints the same two-run header as the yearly version, but takes its first part from the
		/// "MahPhal" table row for the given section. It does no availability check.
		/// </summary>
		private void AddMahaPhalHeader(double x, double y, double width, double height, double scale, double pageHeight, int section)
		{
			string header = DallaRa.GlobalFunction.GetTable_Header("MahPhal", ChartType, (byte)section);
			ThemePalette palette = new ThemePalette(); palette = GlobalState.LoadFontSchemeWithCount();
			AddStyledRuns(new string[]{ header, " - " + ItemCounter.ToString()}, new System.Windows.Media.FontFamily[]{ palette.TextFamily09, palette.TextFamily25}, new int[]{ HeaderFontBase, (ChartType == (byte)0 ? HeaderFontBase : HeaderFontBase - 3)}, x, y, width, height, scale, pageHeight);
			
		}
		
		/// <summary>
		/// Prints one yearly section for StartYear, then twelve monthly headings, each followed by
		/// one maha-dasa section, all in a single PredictionBlock.
		/// </summary>
		private void AddMonthlyPredictions(double x, double y, double width, double height, double scale, double pageHeight, int sectionIndex) 
		{
			byte lordIndex = 0, subIndex = 0;
			if (!RenderedKeys.Contains (SelectionKey)) 
			{
				RenderedKeys.Add (SelectionKey);
			}
			if (TryPrintEditedPrediction(x, y, width, height, scale, pageHeight)) 
			{
				return;
			}
			
			SetupColumnLayout(x, y, width, height, scale, pageHeight);
			int consumed = 0;
			DallaRa.Prediction prediction = new DallaRa.Prediction();
			ResetMeasure ();
			SectionStack = new System.Windows.Controls.StackPanel();			// initialize
			PredictionBlock = new System.Windows.Controls.TextBlock(); 
			PredictionBlock.Height = BlockHeight2; PredictionBlock.Width = ContentPanel.Width; PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap; PredictionBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
			PredictionBlock.FontFamily = Fonts.TextFamily11; PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify; PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11); PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

			string line; string text; string[] lines; byte[] dasaValues = null; int year = StartYear; 
			// The yearly part uses sectionIndex only through this table, so it must be 0 to 6. For
			// example, sectionIndex 1 gives code 5 and sectionIndex 3 gives code 1.
			byte[] sectionCodes = new byte[] { (byte)0, (byte)5, (byte)2, (byte)1, (byte)6, (byte)0, (byte)3 };

			byte[] sections = sectionCodes;
			// The year comes from StartYear, not ItemCounter, and the third argument is 0.
			prediction.GetYearlyPrediction (year, sections[sectionIndex], (byte)0, ChartType);
			
			while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n") ) 
			{
				DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
			} 
			
			ThemePalette palette = new ThemePalette (); palette = GlobalState.LoadFontSchemeWithCount ();
			// The font is chosen once for the yearly text. SmallFontSize2 is not set here and
			// keeps its previous value.
			if (DallaRa.GlobalFunction.PredictionFontFamily == (byte)1) 
			{
				PredictionFont = palette.TextFamily11;
			}
			else if (DallaRa.GlobalFunction.PredictionFontFamily == (byte)2)
			{
				PredictionFont = palette.TextFamily16;
			}
			string predictionText = DallaRa.GlobalFunction.gPredictionText;
			int lineIndex;System.Windows.Controls.TextBlock spacer;
			string[] separators = new string[] { "\r\n" }; int section; System.DateTime monthDate; int monthIndex;int monthLineIndex;

			lines = predictionText.Split(separators, System.StringSplitOptions.None);
			for (lineIndex = 0; lineIndex < lines.Length; lineIndex++) 
			{
				line = lines[lineIndex];
				if (!(OverflowState == 0 && (lines[lineIndex] == "")))
				{
					if (line.Length == 0) 
					{
						EmptyLineCount++;
					}
					do 
					{
						if (line.Length > 0) 
						{
							AppendFittedLine(scale * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out text, ref OverflowState, lines.Length);
						}
						else 
						{
							text = "";
						}
						consumed = TextLayout.AppendLines(text, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
						line = line.Substring(consumed);
						if (line.Length <= 0 && (OverflowState != 100 || lineIndex >= lines.Length - 1))
							break;											
						FinishPageAndStart(x, 0.0, width, 0.0, scale, pageHeight);
					} while (line.Length > 0);
				}
			}
			EmptyLineCount++;	 
			text = "";
																// new line after every dasa - no book keeping
			spacer = new System.Windows.Controls.TextBlock();
			// This is a single gap between the yearly text and the first monthly heading.
			spacer.FontSize = 6 * FontScale; spacer.Text = text; spacer.LineHeight = LineSpacing * FontScale / 2; spacer.Width = ContentPanel.Width; PredictionBlock.Inlines.Add(spacer);															// add a line feed and gather
			
			// Prepare Month by Month Description
			section = sectionIndex; monthDate = new System.DateTime((int)StartYear, 1, 1); monthDate = monthDate.AddMonths(0);
			// monthIndex 0 to 11 steps through January to December of StartYear. For example,
			// monthIndex 3 gives MonthNumber 4.
			for (monthIndex = 0; monthIndex < 12; monthIndex++)  
			{
				// The date is rebuilt from January 1 of StartYear on each pass, so the year stays
				// StartYear for all twelve months.
				monthDate = new System.DateTime((int)StartYear, 1, 1); monthDate = monthDate.AddMonths(monthIndex);
				// MonthNumber is a field, and after the loop it still holds 12.
				MonthNumber = monthDate.Month;
				// The template's <MonthYear> placeholder is filled just below with the month name
				// and year.
				text = DallaRa.GlobalFunction.GetTable_Notes("Monthly_Prediction", ChartType, (byte)1);
				palette = GlobalState.LoadFontSchemeWithCount(); 
				// MonthNames is indexed by MonthNumber - 1 and so needs 12 month names.
				text = text.Replace("<MonthYear>", MonthNames[MonthNumber - 1] + " " + monthDate.Year.ToString()); 
				// Every month heading is printed, with no check on the length of the month's text.
				AddSectionHeading(text, scale * ScaleX, palette.TextFamily04, x, width, scale, pageHeight);

				// The lord, sub-index and dasaValues are recalculated for each month.
				prediction.MahPredictionCalc(MonthNumber, monthDate.Year, ref lordIndex, ref subIndex, ref dasaValues);
				
				// The monthly part uses sectionIndex itself, not its sectionCodes value, so it
				// reads dasaValues[sectionIndex - 1].
				prediction.GetMahPrediction((byte)section, lordIndex, subIndex, dasaValues[section - 1], ChartType);

				while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))  
				{
					DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
				} 
				palette = new ThemePalette(); 
				palette = GlobalState.LoadFontSchemeWithCount();																		
				string monthText = DallaRa.GlobalFunction.gPredictionText; 
				string[] monthSeparators = new string[] { "\r\n" }; 
				lines = monthText.Split(monthSeparators, System.StringSplitOptions.None);
				for (monthLineIndex = 0; monthLineIndex < lines.Length; monthLineIndex++) {
					line = lines[monthLineIndex];
					if (!(OverflowState == 0 && (lines[monthLineIndex] == ""))) {
						if (line.Length == 0) {
							EmptyLineCount++;
						}
						do {
							// In the monthly loop both the font and SmallFontSize2 are recomputed
							// on every pass.
							if (DallaRa.GlobalFunction.PredictionFontFamily == (byte)1) {
								PredictionFont = palette.TextFamily11;
								SmallFontSize2 = (int)((palette.TextSize11 + Padding) * FontScale);
							}
							else if (DallaRa.GlobalFunction.PredictionFontFamily == (byte)2)
							{
								PredictionFont = palette.TextFamily16;
								SmallFontSize2 = (int)((palette.TextSize16 + Padding) * FontScale);
							}
							if (line.Length > 0) {
								AppendFittedLine(scale * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out text, ref OverflowState, lines.Length);
							}
							else {
								text = "";
							}
							consumed = TextLayout.AppendLines(text, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
							line = line.Substring(consumed);
							if (line.Length <= 0 && (OverflowState != 100 || monthLineIndex >= lines.Length - 1))
								break;
							FinishPageAndStart(x, 0.0, width, 0.0, scale, pageHeight);
						} while (line.Length > 0);
					}
				}
				EmptyLineCount++;	 
				text = "";
				// new line after every dasa - no book keeping
				spacer = new System.Windows.Controls.TextBlock();
				spacer.FontSize = 6 * FontScale;
				spacer.Text = text;
				spacer.LineHeight = LineSpacing * FontScale / 2;
				spacer.Width = ContentPanel.Width; 
				PredictionBlock.Inlines.Add(spacer);
				// add a line feed and gather

			}
			// The yearly and monthly text is attached in one block at the end.
			SectionStack.Children.Add(PredictionBlock); ContentPanel.Children.Add(SectionStack);
			Page.Children.Add(ContentPanel);
		}

		/// <summary>
		/// This builds markup text for 12 months starting from the date
		/// ItemCounter/startMonth/ColumnCounter. Months with no reading are left out, and each month that
		/// has one is followed by its daily text.
		/// </summary>
		private string BuildMonthlyPredictionText2()
		{
			// Headings come from the English resource set.
			string heading; System.Resources.ResourceManager resources = GlobalState.GetLanguageResourceManager ("English");
			string result = "";
			// ItemCounter, startMonth and ColumnCounter have to form a valid date, or the DateTime
			// constructor throws.
			System.DateTime startDate = new System.DateTime(ItemCounter, startMonth, ColumnCounter);

			// Rasi[0] is used as the offset for each month's position.
			int rasi = (int) DallaRa.GlobalFunction.ActiveSet.Rasi[0]; double monthPosition = 0;
			if (varshPhal == null) 
			{
				varshPhal = new DallaRa.VarshPhal();
			} System.DateTime date = startDate.AddMonths(0);
			for (int monthIndex = 0; monthIndex < 12; monthIndex++) 
			{
				date = startDate.AddMonths(monthIndex); MonthNumber = (int)date.Month;
				// The position always lands in 1..12. With MonthNumber 3 and rasi 2: (3 - 5) mod
				// 12 = 10, then 10 - 2 + 1 = 9, 9 mod 12 = 9, and 9 + 1 = 10.
				monthPosition = CalculationHelpers.FloorRemainderFloat (CalculationHelpers.FloorRemainderFloat (MonthNumber - 5, 12f) - rasi + 1f, 12f) + 1f;
				// The first argument is (Rasi[2] + year) mod 12, so it lies in 0..11.
				varshPhal.CallMonthlyPredictionText ((int)CalculationHelpers.FloorRemainderFloat (DallaRa.GlobalFunction.ActiveSet.Rasi [2] + date.Year, 12f), (int)monthPosition, (byte)0);
				if (DallaRa.GlobalFunction.gPredictionText != "") 
				{
					// Segment [2] of the expanded template is used, with {0} replaced by the full
					// month name, Separator and the year.
					heading = GlobalState.ExpandTemplateSegments (resources.GetString ("PrnMonthlyPredictionStr"), ref resources) [2].Replace ("{0}", date.ToString ("MMMMM") + " " + Separator + " " + date.Year.ToString ());
					// Each month's block starts with the <SplitChar> and <Bold> markers before its
					// heading.
					result = result + "<SplitChar>\r\n\r\n\t\t\t <Bold> " + heading + "<SplitChar>\r\n";
					result = result + "\r\n" + DallaRa.GlobalFunction.gPredictionText + "\r\n";
					// The daily text for the first day of the month is appended after the month's
					// reading.
					result = result + "\r\n" + GetDailyPredictionText (date.Year, date.Month, 1);
				}
			}
			return result;
		}

		
		/// <summary>
		/// Creates PredictionData on first use and reuses it afterwards. It returns the
		/// gPredictionText that DailyPrediction leaves, which it takes in month, year, day order.
		/// </summary>
		private string GetDailyPredictionText(int year, int month, int day) 
		{
			if (PredictionData == null) 
			{
				PredictionData = new DallaRa.Prediction();
			}
			PredictionData.DailyPrediction(month, year, day, DayNames);
			return DallaRa.GlobalFunction.gPredictionText;
		}


		/// <summary>
		/// Prints the maha-dasa summary header, row 0 of "MahaDasaSmall", centered in TextFamily09.
		/// </summary>
		private void AddMahaDasaSummary(double x, double y, double width, double height, double scale, double pageHeight) 
		{
			string header = DallaRa.GlobalFunction.GetTable_Header("MahaDasaSmall", ChartType, (byte)0);
			ThemePalette palette = new ThemePalette(); palette = GlobalState.LoadFontSchemeWithCount();
			AddCenteredText (palette.TextFamily09, header, x, y, width, height, scale, pageHeight);
		}
		#endregion
	}

}
