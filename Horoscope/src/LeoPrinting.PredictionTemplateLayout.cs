/*
 * Builds printed prediction pages from a template whose rows are separated by '@' and whose fields
 * are separated by "*#*". Most fields are "label:value" pairs that set alignment, bold, italic, a
 * font size increment, two yes/no flags and a start and end year. If a row gives a year range, the
 * rows are printed once per period in that range, and rows after an <ADLoop> row are printed once
 * per sub-period. Otherwise the rows are printed once. Each row runs a directive, prints a header
 * caption, or prints the prediction text for each key in BuiltQueries. All output goes into
 * PredictionBlock, which is attached to Page at the end.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
/// <summary>
/// left, top, width and height are passed again to every FinishPageAndStart call, so continued
/// pages keep the same geometry. right and bottom reach only SetupColumnLayout. Rows with fewer
/// than five fields are ignored. For the other rows, fields 2 to 7 and the last field are read by
/// position, and fields 8 and 9 hold the year range.
/// </summary>
private void RenderPredictionTemplate(double left, double right, double top, double bottom, double width, double height, string template)
		{
			double marginLeft = left;
			this.BaseOffset = 0;
			this.ApplyPageScale(width, height);
			// ApplyPageScale runs before ScaleX is read, so scale reflects this page's width and
			// height. Every font size computed below is multiplied by this value.
			double scale = this.ScaleX;
			this.ScaleHorizontal(marginLeft);
			this.ScaleVertical(top);
			// "rowA@rowB" gives two rows. An empty template gives one empty row, which fails the
			// five-field check, so only an empty PredictionBlock is attached.
			string[] rows = template.Split(new char[]
			{
				'@'
			});
			// The separator is three characters long, so it is split with the string overload, and
			// a lone '*' or '#' inside a field does not split that field.
			string fieldSeparator = "*#*";
			string[] fields = null;
			string[] parts = null;
			FontWeight weight = FontWeights.Normal;
			FontStyle style = FontStyles.Normal;
			TextAlignment alignment = TextAlignment.Center;
			string columnName;
			string tableInfo;
			string databaseName;
			byte language = 0;
			this.SetupColumnLayout(left, right, top, bottom, width, height);
			int consumed = 0;
			this.ResetMeasure();
			string[] lines = null;
			string lineText = "";
			// Captions, predictions and spacers are all added as inlines of PredictionBlock.
			// PredictionBlock wraps and justifies at ContentPanel's current width and takes its
			// weight and style from TextStyle11, while each caption block sets its own.
			this.SectionStack = new StackPanel();
			this.PredictionBlock = new TextBlock();
			this.PredictionBlock.Width = this.ContentPanel.Width;
			this.PredictionBlock.TextWrapping = TextWrapping.Wrap;
			this.PredictionBlock.TextAlignment = TextAlignment.Justify;
			this.PredictionBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle11);
			this.PredictionBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle11);
			string buffer;
			TextBlock block = new TextBlock();
			ThemePalette scheme = default(ThemePalette);
			int lineLimit = 0;
			bool parsedFlag = false;
			// rangeFound is set by the first row that names a start kind, and it decides which of
			// the two print loops below runs.
			bool rangeFound = false;
			// inSubLoop is false while the rows of a period are printed and true once an <ADLoop>
			// row switches to sub-periods. It selects which dates, planets and values feed the
			// query and token helpers.
			bool inSubLoop = false;
			// Period and sub-period dates, planets and values come back through the out parameters
			// of FindDashaIndexes and FindSubDashaIndexes. These arrays hold only their defaults
			// until those calls replace them.
			string[] dashaDates = new string[10];
			short[] dashaPlanets = new short[9];
			double[] dashaValues = null;
			string[] subDates = new string[10];
			short[] subPlanets = new short[9];
			double[] subValues = null;
			// Bounds are half-open: period i runs from firstDasha to lastDasha - 1 and sub-period
			// j from firstSub to lastSub - 1. The starting values 0 and 1 therefore give exactly
			// one pass.
			int firstDasha = 0;
			int lastDasha = 1;
			int firstSub = 0;
			int lastSub = 1;
			// sizeIncrement is the number of points added to each base font size before scaling.
			// An empty size value leaves it at 0.
			int sizeIncrement = 0;
			// This first pass only finds the year range. The first row with at least five fields
			// whose start field has a non-empty kind fixes startYear and endYear. Later rows
			// cannot change the range, because rangeFound is then true.
			for (int rowIndex = 0; rowIndex < rows.Length; rowIndex++)
			{
				string[] rowFields = rows[rowIndex].Split(new string[]
				{
					fieldSeparator
				}, StringSplitOptions.None);
				// The start field is split on ':' and its second piece is the kind. A row whose
				// kind is empty does not set the range.
				if (rowFields.Length >= 5 && !rangeFound && rowFields[8].Split(new char[]
				{
					':'
				})[1].Length > 0)
				{
					rangeFound = true;
					// For kind "Any", the year is the third '/'-piece of the third ':'-piece, so
					// "From:Any:15/08/1990" gives 1990. "DOB" uses the active set's birth year and
					// "Current" uses this year. Any other kind leaves startYear as it was.
					if (rowFields[8].Split(new char[]
					{
						':'
					})[1] == "Any")
					{
						this.startYear = Convert.ToInt32(rowFields[8].Split(new char[]
						{
							':'
						})[2].Split(new char[]
						{
							'/'
						})[2]);
					}
					else
					{
						if (rowFields[8].Split(new char[]
						{
							':'
						})[1] == "DOB")
						{
							this.startYear = DallaRa.GlobalFunction.ActiveSet.DOB.Year;
						}
						else
						{
							if (rowFields[8].Split(new char[]
							{
								':'
							})[1] == "Current")
							{
								this.startYear = DateTime.Now.Year;
							}
						}
					}
					// The end field uses the same three kinds, and an unknown kind leaves endYear
					// unchanged.
					if (rowFields[9].Split(new char[]
					{
						':'
					})[1] == "Any")
					{
						this.endYear = Convert.ToInt32(rowFields[9].Split(new char[]
						{
							':'
						})[2].Split(new char[]
						{
							'/'
						})[2]);
					}
					else
					{
						if (rowFields[9].Split(new char[]
						{
							':'
						})[1] == "DOB")
						{
							this.endYear = DallaRa.GlobalFunction.ActiveSet.DOB.Year;
						}
						else
						{
							if (rowFields[9].Split(new char[]
							{
								':'
							})[1] == "Current")
							{
								this.endYear = DateTime.Now.Year;
							}
						}
					}
					string lastField = rowFields[rowFields.Length - 1];
					char[] array = new char[1];
					array[0] = '$';
					parts = lastField.Split(array);
					// Returns the half-open period range between the two years, with each period's
					// dates, planets and values. dashaDates[i] and dashaDates[i + 1] are later
					// read as the start and end of period i.
					this.FindDashaIndexes(this.startYear, this.endYear, out firstDasha, out lastDasha, out dashaDates, out dashaPlanets, out dashaValues);
				}
			}
			int startRow;
			// With a range, every row is printed once for each period, and each period except the
			// last ends with a page break.
			if (rangeFound)
			{
				for (int dashaIndex = firstDasha; dashaIndex < lastDasha; dashaIndex++)
				{
					// Each period restarts at the first row, outside the sub loop, with a single
					// pass from 0 to 1 until an <ADLoop> row widens it.
					startRow = 0;
					inSubLoop = false;
					firstSub = 0;
					lastSub = 1;
					for (int subIndex = firstSub; subIndex < lastSub; subIndex++)
					{
						// The first pass of a period always runs. In sub-period passes, a
						// sub-period whose start or end date is "00/00/0000" is skipped, so
						// subDates must hold an entry at subIndex + 1.
						if (!inSubLoop || (!(subDates[subIndex] == "00/00/0000") && !(subDates[subIndex + 1] == "00/00/0000")))
						{
							// Rows before startRow were already printed for this period. After
							// <ADLoop>, printing resumes just below that row.
							for (int rowIndex = startRow; rowIndex < rows.Length; rowIndex++)
							{
								fields = rows[rowIndex].Split(new string[]
								{
									fieldSeparator
								}, StringSplitOptions.None);
								// Rows with fewer than five fields print nothing, such as the
								// empty row left by a trailing '@'.
								if (fields.Length >= 5)
								{
									// Alignment defaults to Center, and an unknown value in field
									// 2 also leaves it centered. A centered row sends its text
									// down the single-block path below.
									alignment = TextAlignment.Center;
									if (fields[2].Split(new char[]
									{
										':'
									})[1] == "Left")
									{
										alignment = TextAlignment.Left;
									}
									else
									{
										if (fields[2].Split(new char[]
										{
											':'
										})[1] == "Right")
										{
											alignment = TextAlignment.Right;
										}
										else
										{
											if (fields[2].Split(new char[]
											{
												':'
											})[1] == "Center")
											{
												alignment = TextAlignment.Center;
											}
											else
											{
												if (fields[2].Split(new char[]
												{
													':'
												})[1] == "Justify")
												{
													alignment = TextAlignment.Justify;
												}
											}
										}
									}
									// Bold and italic are turned on only for the exact value
									// "Yes".
									weight = FontWeights.Normal;
									if (fields[3].Split(new char[]
									{
										':'
									})[1] == "Yes")
									{
										weight = FontWeights.Bold;
									}
									style = FontStyles.Normal;
									if (fields[4].Split(new char[]
									{
										':'
									})[1] == "Yes")
									{
										style = FontStyles.Italic;
									}
									// A non-empty size value goes through Convert.ToInt32, so it
									// must be an integer. It may be negative to shrink the text.
									sizeIncrement = 0;
									if (fields[5].Split(new char[]
									{
										':'
									})[1] != "")
									{
										sizeIncrement = Convert.ToInt32(fields[5].Split(new char[]
										{
											':'
										})[1]);
									}
									// Both option flags are reset to "No" on every row, so a
									// setting never carries over from the previous row.
									this.firstOptionFlag = "No";
									if (fields[6].Split(new char[]
									{
										':'
									})[1] == "Yes")
									{
										this.firstOptionFlag = "Yes";
									}
									this.secondOptionFlag = "No";
									if (fields[7].Split(new char[]
									{
										':'
									})[1] == "Yes")
									{
										this.secondOptionFlag = "Yes";
									}
									// With smallFontBase 10, sizeIncrement 2 and scale 1.5, the
									// size is (10 + 2) * 1.5 = 18. The int cast truncates, so 17.9
									// becomes 17. Both title sizes get the same formula from
									// TitleFontBase.
									this.SmallFontSize2 = (int)(((double)this.smallFontBase + (double)sizeIncrement) * scale);
									this.TitleFontSize = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
									this.TitleFontSize2 = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
									// The last field is split on '$'. A single piece is a
									// directive. Otherwise the second-last piece names the
									// prediction table, or a header table when it ends with
									// "_Header".
									parts = fields[fields.Length - 1].Split(new char[]
									{
										'$'
									});
									// The row's first field picks the language: "English Like"
									// gives 0, "Hindi Like" gives 1, and any other label uses
									// ChartType.
									language = 0;
									if (fields[0] == "English Like")
									{
										language = 0;
									}
									else
									{
										if (fields[0] == "Hindi Like")
										{
											language = 1;
										}
										else
										{
											language = this.ChartType;
										}
									}
									if (parts.Length == 1)
									{
										// <PageBreak> ends the current page and starts another
										// with the same margins and size. The three sizes are then
										// set again with the row's increment.
										if (parts[0] == "<PageBreak>")
										{
											this.FinishPageAndStart(left, 0.0, top, 0.0, width, height);
											this.SmallFontSize2 = (int)(((double)this.smallFontBase + (double)sizeIncrement) * scale);
											this.TitleFontSize = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
											this.TitleFontSize2 = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
										}
										else
										{
											if (parts[0] == "<ADLoop>")
											{
												// The sub-periods of this period come back between
												// the same years. The enclosing for statement
												// re-reads firstSub and lastSub on every test, so
												// the new bounds take effect at once.
												this.FindSubDashaIndexes(this.startYear, this.endYear, dashaIndex, out firstSub, out lastSub, out subDates, out subPlanets, out subValues);
												startRow = rowIndex + 1;
												// The for statement's increment brings subIndex
												// up to firstSub. The
												// next pass starts at the row after <ADLoop> and
												// uses the sub-period bounds just fetched. Rows
												// above <ADLoop> are therefore printed once per
												// period, and rows below it once per sub-period.
												subIndex = firstSub - 1;
												inSubLoop = true;
												break;
											}
											// <NewPara> adds an empty spacer block with font size
											// 6 * FontScale and half the normal line height, and
											// counts it in EmptyLineCount.
											if (parts[0] == "<NewPara>")
											{
												this.EmptyLineCount++;
												buffer = "";
												block = new TextBlock();
												block.FontSize = 6.0 * this.FontScale;
												block.Text = buffer;
												block.LineHeight = this.LineSpacing * this.FontScale / 2.0;
												block.Width = this.ContentPanel.Width;
												this.PredictionBlock.Inlines.Add(block);
											}
										}
									}
									else
									{
										// Rows whose table name lacks "_Header" print predictions;
										// the others print a single caption.
										if (!parts[parts.Length - 2].EndsWith("_Header"))
										{
											if (!inSubLoop)
											{
												// Outside the sub loop the query is built for the
												// period; inside it, for the sub-period. The
												// resulting queries are read from BuiltQueries.
												buffer = this.BuildSimpleQuery(fields[fields.Length - 1], dashaIndex, dashaPlanets, dashaValues);
											}
											else
											{
												buffer = this.BuildSimpleQuery(fields[fields.Length - 1], subIndex, subPlanets, subValues);
											}
											// Each key built for this row is looked up in turn, so
											// a row whose query builds no keys prints nothing.
											for (int keyIndex = 0; keyIndex < this.BuiltQueries.Count; keyIndex++)
											{
												buffer = this.BuiltQueries[keyIndex].ToString();
												if (parts.Length > 1)
												{
													// The prediction is read afterwards from the shared
													// gPredictionText. That field links this lookup, the
													// token replacement and the printing below.
													DallaRa.GlobalFunction.GetUserPrediction(buffer, parts[parts.Length - 2], language);
													if (!inSubLoop)
													{
														this.BuildDashaText(dashaDates, (byte)dashaIndex, language);
													}
													else
													{
														// In a sub-period, ReplaceDashaTokens rewrites the
														// text from the period and sub-period dates, the
														// sub-period planet and subValues[15], each cast to
														// byte. subValues therefore needs at least 16
														// entries.
														DallaRa.GlobalFunction.gPredictionText = this.ReplaceDashaTokens(DallaRa.GlobalFunction.gPredictionText, dashaDates, (byte)dashaIndex, subDates, (byte)subIndex, (byte)subValues[15], (byte)subPlanets[subIndex], language);
													}
												}
												else
												{
													DallaRa.GlobalFunction.gPredictionText = "";
												}
												// Empty text prints nothing for this key, not even a
												// spacer.
												if (!(DallaRa.GlobalFunction.gPredictionText == ""))
												{
													// Trailing line breaks are removed two characters at
													// a time, so "Text\r\n\r\n" becomes "Text" and no
													// blank lines follow the last real one.
													while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
													{
														DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
													}
													// PredictionFontFamily 1 or 2 picks a family from
													// the freshly loaded scheme. Any other value keeps
													// whatever PredictionFont already held.
													scheme = GlobalState.LoadFontSchemeWithCount();
													if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
													{
														this.PredictionFont = scheme.TextFamily11;
													}
													else
													{
														if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
														{
															this.PredictionFont = scheme.TextFamily16;
														}
													}
													// Centered text is printed whole as one block in the
													// title size instead of being wrapped line by line.
													if (alignment == TextAlignment.Center)
													{
														lineText = DallaRa.GlobalFunction.gPredictionText;
														lineLimit = 0;
														// The text is measured against the scaled width.
														// When OverflowState comes back as 100, the page is
														// finished and the same text is fitted again on the
														// new page.
														this.AppendFittedLine(width * this.ScaleX, this.BlockHeight2, lineText + "\r\n", this.LineSpacing2, out buffer, ref this.OverflowState, 1);
														if (this.OverflowState == 100)
														{
															this.FinishPageAndStart(left, 0.0, top, 0.0, width, height);
															this.SmallFontSize2 = (int)(((double)this.smallFontBase + (double)sizeIncrement) * scale);
															this.TitleFontSize = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
															this.TitleFontSize2 = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
															this.AppendFittedLine(width * this.ScaleX, this.BlockHeight2, lineText + "\r\n", this.LineSpacing2, out buffer, ref this.OverflowState, 1);
														}
														else
														{
															// If the first fit did not signal 100,
															// GetVisibleLineLimitShort can still request a new
															// page by returning 100, and the text is then fitted
															// again.
															this.GetVisibleLineLimitShort(ref lineLimit);
															if (lineLimit == 100)
															{
																this.FinishPageAndStart(left, 0.0, top, 0.0, width, height);
																this.SmallFontSize2 = (int)(((double)this.smallFontBase + (double)sizeIncrement) * scale);
																this.TitleFontSize = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
																this.TitleFontSize2 = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
																this.AppendFittedLine(width * this.ScaleX, this.BlockHeight2, lineText + "\r\n", this.LineSpacing2, out buffer, ref this.OverflowState, 1);
															}
														}
														// The caption block uses TitleFontSize2,
														// ThemeColor03 and the row's style, weight and
														// alignment. A half-height spacer follows it.
														block = new TextBlock();
														block.Width = this.ContentPanel.Width;
														block.FontSize = (double)this.TitleFontSize2;
														block.FontFamily = this.PredictionFont;
														block.FontStyle = style;
														block.FontWeight = weight;
														block.LineHeight = this.LineSpacing * this.FontScale;
														block.HorizontalAlignment = HorizontalAlignment.Center;
														block.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
														block.Text = lineText;
														block.TextAlignment = alignment;
														this.PredictionBlock.Inlines.Add(block);
														this.EmptyLineCount++;
														buffer = "";
														block = new TextBlock();
														block.FontSize = 6.0 * this.FontScale;
														block.Text = buffer;
														block.LineHeight = this.LineSpacing * this.FontScale / 2.0;
														block.Width = this.ContentPanel.Width;
														this.PredictionBlock.Inlines.Add(block);
													}
													else
													{
														// Doubling ']' keeps the table name inside the
														// bracketed identifier. The query reads the "Vars"
														// row of that table's header table from the database
														// named "Leo" plus the language name.
														buffer = "Select * from [" + parts[parts.Length - 2].Replace("]", "]]") + "_Header] where [TableInfo]='Vars'";
														databaseName = "Leo" + GlobalState.IntToLanguageName((int)language);
														DataTable dataTable = DallaRa.DBModule.GetDataTable(buffer, databaseName, true);
														// Empty entries are kept, so "A\r\n\r\nB" gives "A",
														// "" and "B", and the blank middle line can still
														// matter below.
														lines = DallaRa.GlobalFunction.gPredictionText.Split(new string[]
														{
															"\r\n"
														}, StringSplitOptions.None);
														for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
														{
															// Each line's tags are expanded with the row's last
															// field, the second column of the first Vars row and
															// the scaled width. The Vars query must return at
															// least one row.
															lineText = this.ReplaceTemplateTags(lines[lineIndex], fields[fields.Length - 1], dataTable.Rows[0][1].ToString(), width * this.ScaleX, this.Fonts.TextFamily04, left, top, width, height);
															// An empty source line is skipped while
															// OverflowState is 0 but still processed when an
															// overflow is pending. An empty expansion is counted
															// in EmptyLineCount.
															if (this.OverflowState != 0 || !(lines[lineIndex] == ""))
															{
																if (lineText.Length == 0)
																{
																	this.EmptyLineCount++;
																}
																do
																{
																	if (lineText.Length > 0)
																	{
																		this.AppendFittedLine(width * this.ScaleX, this.BlockHeight2, lineText + "\r\n", this.LineSpacing2, out buffer, ref this.OverflowState, lines.Length);
																	}
																	else
																	{
																		buffer = "";
																	}
																	// consumed is a character count into lineText, and
																	// Substring(consumed) keeps the rest for the next
																	// page. It must not exceed the length of lineText.
																	consumed = TextLayout.AppendWrappedText(buffer, lineText, this.PredictionFont.Source, this.SmallFontSize2, this.LineSpacing * this.FontScale, GlobalState.DefaultScheme.ThemeColor27, this.PredictionBlock);
																	lineText = lineText.Substring(consumed);
																	if (lineText.Length <= 0 && (this.OverflowState != 100 || lineIndex >= lines.Length - 1))
																	{
																		break;
																	}
																	this.FinishPageAndStart(left, 0.0, top, 0.0, width, height);
																	this.SmallFontSize2 = (int)(((double)this.smallFontBase + (double)sizeIncrement) * scale);
																	this.TitleFontSize = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
																	this.TitleFontSize2 = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
																}
																while (lineText.Length > 0);
															}
														}
														// A spacer is added between rows unless the
														// template's final row is a <NewPara>. The check
														// looks at the last row of the whole template, not
														// the next row.
														if (rowIndex < rows.Length - 1)
														{
															string[] lastRowFields = rows[rows.Length - 1].Split(new string[]
															{
																fieldSeparator
															}, StringSplitOptions.None);
															string[] lastRowParts = lastRowFields[lastRowFields.Length - 1].Split(new char[]
															{
																'$'
															});
															if (lastRowParts[0] != "<NewPara>")
															{
																if (rowIndex <= rows.Length - 2)
																{
																	this.EmptyLineCount++;
																	buffer = "";
																	block = new TextBlock();
																	block.FontSize = 6.0 * this.FontScale;
																	block.Text = buffer;
																	block.LineHeight = this.LineSpacing * this.FontScale / 2.0;
																	block.Width = this.ContentPanel.Width;
																	this.PredictionBlock.Inlines.Add(block);
																}
															}
														}
													}
												}
											}
										}
										else
										{
											// The third-last '$'-piece has the form
											// "TableInfo:Column". Its first part selects a
											// dtHeaderTable row, with single quotes doubled for
											// the filter syntax, and its second part names the
											// column holding the caption.
											string[] tableInfoParts = parts[parts.Length - 3].Split(new char[]
											{
												':'
											});
											columnName = tableInfoParts[1];
											tableInfoParts = parts[parts.Length - 3].Split(new char[]
											{
												':'
											});
											tableInfo = tableInfoParts[0];
											DataRow[] headerRows = DallaRa.GlobalFunction.dtHeaderTable.Select("TableInfo='" + tableInfo.Replace("'", "''") + "'");
											lineText = headerRows[0][columnName].ToString();
											// Language resources are switched to the row's
											// language before tags are replaced.
											// SelectResourceByLanguage runs only after the caption
											// text is final.
											DallaRa.GlobalFunction.TableLangName = GlobalState.IntToLanguageName((int)language);
											this.LanguageResources = GlobalState.GetCurrentResourceManager();
											this.LoadResourceStrings();
											// Planet tags take the names of the period planet and
											// the sub-period planet from PlanetNames. Date tags
											// are checked only when no planet tag is present, and
											// take the start and end of the current period or, in
											// the sub loop, of the current sub-period.
											if (lineText.Contains("<Planet"))
											{
												lineText = this.ReplacePlanetAndDateTags(lineText, this.PlanetNames[(int)dashaPlanets[dashaIndex]], this.PlanetNames[(int)subPlanets[subIndex]]);
											}
											else
											{
												if (lineText.Contains("<Date"))
												{
													if (!inSubLoop)
													{
														lineText = this.ReplacePlanetAndDateTags(lineText, dashaDates[dashaIndex], dashaDates[dashaIndex + 1]);
													}
													else
													{
														lineText = this.ReplacePlanetAndDateTags(lineText, subDates[subIndex], subDates[subIndex + 1]);
													}
												}
											}
											this.SelectResourceByLanguage();
											buffer = "";
											lineLimit = 0;
											// Captions use the same fit-then-break sequence as
											// centered predictions, so a caption that does not fit
											// moves to a new page.
											this.AppendFittedLine(width * this.ScaleX, this.BlockHeight2, lineText + "\r\n", this.LineSpacing2, out buffer, ref this.OverflowState, 1);
											if (this.OverflowState == 100)
											{
												this.FinishPageAndStart(left, 0.0, top, 0.0, width, height);
												this.SmallFontSize2 = (int)(((double)this.smallFontBase + (double)sizeIncrement) * scale);
												this.TitleFontSize = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
												this.TitleFontSize2 = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
												this.AppendFittedLine(width * this.ScaleX, this.BlockHeight2, lineText + "\r\n", this.LineSpacing2, out buffer, ref this.OverflowState, 1);
											}
											else
											{
												this.GetVisibleLineLimitShort(ref lineLimit);
												if (lineLimit == 100)
												{
													this.FinishPageAndStart(left, 0.0, top, 0.0, width, height);
													this.SmallFontSize2 = (int)(((double)this.smallFontBase + (double)sizeIncrement) * scale);
													this.TitleFontSize = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
													this.TitleFontSize2 = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
													this.AppendFittedLine(width * this.ScaleX, this.BlockHeight2, lineText + "\r\n", this.LineSpacing2, out buffer, ref this.OverflowState, 1);
												}
											}
											// The caption's font family comes from the same column
											// of the "TableFont" row, so each header column
											// carries its own font.
											headerRows = DallaRa.GlobalFunction.dtHeaderTable.Select("TableInfo='TableFont'");
											buffer = headerRows[0][columnName].ToString();
											block = new TextBlock();
											block.Width = this.ContentPanel.Width;
											block.FontSize = (double)this.TitleFontSize2;
											block.FontFamily = new FontFamily(buffer);
											block.FontStyle = style;
											block.FontWeight = weight;
											block.LineHeight = this.LineSpacing * this.FontScale;
											block.HorizontalAlignment = HorizontalAlignment.Center;
											block.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
											block.Text = lineText;
											block.TextAlignment = alignment;
											this.PredictionBlock.Inlines.Add(block);
										}
									}
								}
							}
						}
					}
					// With three periods, two breaks are taken: after the first and after the
					// second. The last period continues straight into whatever follows.
					if (dashaIndex < lastDasha - 1)
					{
						this.FinishPageAndStart(left, 0.0, top, 0.0, width, height);
						this.SmallFontSize2 = (int)(((double)this.smallFontBase + (double)sizeIncrement) * scale);
						this.TitleFontSize = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
						this.TitleFontSize2 = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
					}
				}
			}
			else
			{
				// Without a range, the rows are printed once. There are no period or sub-period
				// tokens, no <ADLoop> handling and no switch of language resources for captions.
				for (int rowIndex = 0; rowIndex < rows.Length; rowIndex++)
				{
					fields = rows[rowIndex].Split(new string[]
					{
						fieldSeparator
					}, StringSplitOptions.None);
					if (fields.Length >= 5)
					{
						alignment = TextAlignment.Center;
						if (fields[2].Split(new char[]
						{
							':'
						})[1] == "Left")
						{
							alignment = TextAlignment.Left;
						}
						else
						{
							if (fields[2].Split(new char[]
							{
								':'
							})[1] == "Right")
							{
								alignment = TextAlignment.Right;
							}
							else
							{
								if (fields[2].Split(new char[]
								{
									':'
								})[1] == "Center")
								{
									alignment = TextAlignment.Center;
								}
								else
								{
									if (fields[2].Split(new char[]
									{
										':'
									})[1] == "Justify")
									{
										alignment = TextAlignment.Justify;
									}
								}
							}
						}
						weight = FontWeights.Normal;
						if (fields[3].Split(new char[]
						{
							':'
						})[1] == "Yes")
						{
							weight = FontWeights.Bold;
						}
						style = FontStyles.Normal;
						if (fields[4].Split(new char[]
						{
							':'
						})[1] == "Yes")
						{
							style = FontStyles.Italic;
						}
						sizeIncrement = 0;
						if (fields[5].Split(new char[]
						{
							':'
						})[1] != "")
						{
							sizeIncrement = Convert.ToInt32(fields[5].Split(new char[]
							{
								':'
							})[1]);
						}
						this.firstOptionFlag = "No";
						if (fields[6].Split(new char[]
						{
							':'
						})[1] == "Yes")
						{
							this.firstOptionFlag = "Yes";
						}
						this.secondOptionFlag = "No";
						if (fields[7].Split(new char[]
						{
							':'
						})[1] == "Yes")
						{
							this.secondOptionFlag = "Yes";
						}
						// rangeFound is set by the first row with at least five fields, so only
						// that row's fields 8 and 9 are checked for years here.
						if (!rangeFound)
						{
							rangeFound = true;
							string[] startField = fields[8].Split(new char[]
							{
								':'
							});
							if (startField[1].Length > 0)
							{
								if (fields[8].Split(new char[]
								{
									':'
								})[1] == "Any")
								{
									this.startYear = Convert.ToInt32(fields[8].Split(new char[]
									{
										':'
									})[2].Split(new char[]
									{
										'/'
									})[2]);
								}
								else
								{
									if (fields[8].Split(new char[]
									{
										':'
									})[1] == "DOB")
									{
										this.startYear = DallaRa.GlobalFunction.ActiveSet.DOB.Year;
									}
									else
									{
										if (fields[8].Split(new char[]
										{
											':'
										})[1] == "Current")
										{
											this.startYear = DateTime.Now.Year;
										}
									}
								}
								if (fields[9].Split(new char[]
								{
									':'
								})[1] == "Any")
								{
									this.endYear = Convert.ToInt32(fields[9].Split(new char[]
									{
										':'
									})[2].Split(new char[]
									{
										'/'
									})[2]);
								}
								else
								{
									if (fields[9].Split(new char[]
									{
										':'
									})[1] == "DOB")
									{
										this.endYear = DallaRa.GlobalFunction.ActiveSet.DOB.Year;
									}
									else
									{
										if (fields[9].Split(new char[]
										{
											':'
										})[1] == "Current")
										{
											this.endYear = DateTime.Now.Year;
										}
									}
								}
							}
						}
						// Sizes are recomputed per row from the bases, so one row's increment
						// never carries over to the next.
						this.SmallFontSize2 = (int)(((double)this.smallFontBase + (double)sizeIncrement) * scale);
						this.TitleFontSize = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
						this.TitleFontSize2 = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
						parts = fields[fields.Length - 1].Split(new char[]
						{
							'$'
						});
						language = 0;
						if (fields[0] == "English Like")
						{
							language = 0;
						}
						else
						{
							if (fields[0] == "Hindi Like")
							{
								language = 1;
							}
							else
							{
								language = this.ChartType;
							}
						}
						if (parts.Length == 1)
						{
							if (parts[0] == "<PageBreak>")
							{
								this.FinishPageAndStart(left, 0.0, top, 0.0, width, height);
								this.SmallFontSize2 = (int)(((double)this.smallFontBase + (double)sizeIncrement) * scale);
								this.TitleFontSize = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
								this.TitleFontSize2 = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
							}
							else
							{
								if (parts[0] == "<NewPara>")
								{
									this.EmptyLineCount++;
									buffer = "";
									block = new TextBlock();
									block.FontSize = 6.0 * this.FontScale;
									block.Text = buffer;
									block.LineHeight = this.LineSpacing * this.FontScale / 2.0;
									block.Width = this.ContentPanel.Width;
									this.PredictionBlock.Inlines.Add(block);
								}
							}
						}
						else
						{
							if (!parts[parts.Length - 2].EndsWith("_Header"))
							{
								// Fills BuiltQueries with the keys for this query; each key's
								// prediction is printed in turn.
								buffer = this.ParsePredictionQuery(fields[fields.Length - 1], out parsedFlag);
								// Each key's prediction is printed as it was fetched, without date
								// or planet token replacement.
								for (int keyIndex = 0; keyIndex < this.BuiltQueries.Count; keyIndex++)
								{
									buffer = this.BuiltQueries[keyIndex].ToString();
									if (parts.Length > 1)
									{
										DallaRa.GlobalFunction.GetUserPrediction(buffer, parts[parts.Length - 2], language);
									}
									else
									{
										DallaRa.GlobalFunction.gPredictionText = "";
									}
									if (!(DallaRa.GlobalFunction.gPredictionText == ""))
									{
										while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
										{
											DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
										}
										scheme = GlobalState.LoadFontSchemeWithCount();
										if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
										{
											this.PredictionFont = scheme.TextFamily11;
										}
										else
										{
											if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
											{
												this.PredictionFont = scheme.TextFamily16;
											}
										}
										// This is the same single-block path as in the period
										// loop: fit the text, break on 100 from either check, then
										// add the caption and a spacer.
										if (alignment == TextAlignment.Center)
										{
											lineText = DallaRa.GlobalFunction.gPredictionText;
											lineLimit = 0;
											this.AppendFittedLine(width * this.ScaleX, this.BlockHeight2, lineText + "\r\n", this.LineSpacing2, out buffer, ref this.OverflowState, 1);
											if (this.OverflowState == 100)
											{
												this.FinishPageAndStart(left, 0.0, top, 0.0, width, height);
												this.SmallFontSize2 = (int)(((double)this.smallFontBase + (double)sizeIncrement) * scale);
												this.TitleFontSize = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
												this.TitleFontSize2 = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
												this.AppendFittedLine(width * this.ScaleX, this.BlockHeight2, lineText + "\r\n", this.LineSpacing2, out buffer, ref this.OverflowState, 1);
											}
											else
											{
												this.GetVisibleLineLimitShort(ref lineLimit);
												if (lineLimit == 100)
												{
													this.FinishPageAndStart(left, 0.0, top, 0.0, width, height);
													this.SmallFontSize2 = (int)(((double)this.smallFontBase + (double)sizeIncrement) * scale);
													this.TitleFontSize = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
													this.TitleFontSize2 = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
													this.AppendFittedLine(width * this.ScaleX, this.BlockHeight2, lineText + "\r\n", this.LineSpacing2, out buffer, ref this.OverflowState, 1);
												}
											}
											block = new TextBlock();
											block.Width = this.ContentPanel.Width;
											block.FontSize = (double)this.TitleFontSize2;
											block.FontFamily = this.PredictionFont;
											block.FontStyle = style;
											block.FontWeight = weight;
											block.LineHeight = this.LineSpacing * this.FontScale;
											block.HorizontalAlignment = HorizontalAlignment.Center;
											block.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
											block.Text = lineText;
											block.TextAlignment = alignment;
											this.PredictionBlock.Inlines.Add(block);
											this.EmptyLineCount++;
											buffer = "";
											block = new TextBlock();
											block.FontSize = 6.0 * this.FontScale;
											block.Text = buffer;
											block.LineHeight = this.LineSpacing * this.FontScale / 2.0;
											block.Width = this.ContentPanel.Width;
											this.PredictionBlock.Inlines.Add(block);
										}
										else
										{
											// Here the Vars row comes from the in-memory
											// dtHeaderTable rather than a database query, and its
											// second column feeds ReplaceTemplateTags.
											DataRow[] headerRows = DallaRa.GlobalFunction.dtHeaderTable.Select("TableInfo='Vars'");
											lines = DallaRa.GlobalFunction.gPredictionText.Split(new string[]
											{
												"\r\n"
											}, StringSplitOptions.None);
											for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
											{
												lineText = this.ReplaceTemplateTags(lines[lineIndex], fields[fields.Length - 1], headerRows[0][1].ToString(), width * this.ScaleX, this.Fonts.TextFamily04, left, top, width, height);
												if (this.OverflowState != 0 || !(lines[lineIndex] == ""))
												{
													if (lineText.Length == 0)
													{
														this.EmptyLineCount++;
													}
													// This is the same fit-and-wrap loop as for periods:
													// characters left after a page break continue on the
													// new page.
													do
													{
														if (lineText.Length > 0)
														{
															this.AppendFittedLine(width * this.ScaleX, this.BlockHeight2, lineText + "\r\n", this.LineSpacing2, out buffer, ref this.OverflowState, lines.Length);
														}
														else
														{
															buffer = "";
														}
														consumed = TextLayout.AppendWrappedText(buffer, lineText, this.PredictionFont.Source, this.SmallFontSize2, this.LineSpacing * this.FontScale, GlobalState.DefaultScheme.ThemeColor27, this.PredictionBlock);
														lineText = lineText.Substring(consumed);
														if (lineText.Length <= 0 && (this.OverflowState != 100 || lineIndex >= lines.Length - 1))
														{
															break;
														}
														this.FinishPageAndStart(left, 0.0, top, 0.0, width, height);
														this.SmallFontSize2 = (int)(((double)this.smallFontBase + (double)sizeIncrement) * scale);
														this.TitleFontSize = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
														this.TitleFontSize2 = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
													}
													while (lineText.Length > 0);
												}
											}
											// A spacer follows every prediction row except the
											// template's last row, with no <NewPara> check.
											if (rowIndex < rows.Length - 1)
											{
												this.EmptyLineCount++;
												buffer = "";
												block = new TextBlock();
												block.FontSize = 6.0 * this.FontScale;
												block.Text = buffer;
												block.LineHeight = this.LineSpacing * this.FontScale / 2.0;
												block.Width = this.ContentPanel.Width;
												this.PredictionBlock.Inlines.Add(block);
											}
										}
									}
								}
							}
							else
							{
								// Captions here use the header column's text exactly as stored,
								// without planet or date tag replacement.
								string[] array = parts[parts.Length - 3].Split(new char[]
								{
									':'
								});
								columnName = array[1];
								array = parts[parts.Length - 3].Split(new char[]
								{
									':'
								});
								tableInfo = array[0];
								DataRow[] headerRows = DallaRa.GlobalFunction.dtHeaderTable.Select("TableInfo='" + tableInfo.Replace("'", "''") + "'");
								lineText = headerRows[0][columnName].ToString();
								buffer = "";
								lineLimit = 0;
								this.AppendFittedLine(width * this.ScaleX, this.BlockHeight2, lineText + "\r\n", this.LineSpacing2, out buffer, ref this.OverflowState, 1);
								if (this.OverflowState == 100)
								{
									this.FinishPageAndStart(left, 0.0, top, 0.0, width, height);
									this.SmallFontSize2 = (int)(((double)this.smallFontBase + (double)sizeIncrement) * scale);
									this.TitleFontSize = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
									this.TitleFontSize2 = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
									this.AppendFittedLine(width * this.ScaleX, this.BlockHeight2, lineText + "\r\n", this.LineSpacing2, out buffer, ref this.OverflowState, 1);
								}
								else
								{
									this.GetVisibleLineLimitShort(ref lineLimit);
									if (lineLimit == 100)
									{
										this.FinishPageAndStart(left, 0.0, top, 0.0, width, height);
										this.SmallFontSize2 = (int)(((double)this.smallFontBase + (double)sizeIncrement) * scale);
										this.TitleFontSize = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
										this.TitleFontSize2 = (int)(((double)this.TitleFontBase + (double)sizeIncrement) * scale);
										this.AppendFittedLine(width * this.ScaleX, this.BlockHeight2, lineText + "\r\n", this.LineSpacing2, out buffer, ref this.OverflowState, 1);
									}
								}
								// The caption font again comes from the "TableFont" row under the
								// same column.
								headerRows = DallaRa.GlobalFunction.dtHeaderTable.Select("TableInfo='TableFont'");
								buffer = headerRows[0][columnName].ToString();
								block = new TextBlock();
								block.Width = this.ContentPanel.Width;
								block.FontSize = (double)this.TitleFontSize2;
								block.FontFamily = new FontFamily(buffer);
								block.FontStyle = style;
								block.FontWeight = weight;
								block.LineHeight = this.LineSpacing * this.FontScale;
								block.HorizontalAlignment = HorizontalAlignment.Center;
								block.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
								block.Text = lineText;
								block.TextAlignment = alignment;
								this.PredictionBlock.Inlines.Add(block);
							}
						}
					}
				}
			}
			// The nesting runs from the inside out: the text block goes into the section stack,
			// the stack into ContentPanel, and the panel into Page.
			this.SectionStack.Children.Add(this.PredictionBlock);
			this.ContentPanel.Children.Add(this.SectionStack);
			this.Page.Children.Add(this.ContentPanel);
		}
    }
}
