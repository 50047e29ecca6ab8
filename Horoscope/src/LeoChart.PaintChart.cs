/*
 * Draws a twelve-house chart onto ChartCanvas as positioned TextBlocks. PaintChart first reads the
 * chart's left, top, width and height for the current StyleIndex from the chartstyle table and
 * derives font sizes from the zoom factors. It then walks the twelve houses, advancing a sign
 * number cyclically through 1–12 from a start sign. Layouts 1, 4 and 5 place a sign label and the
 * planets of each house into per-house slot tables, and layouts 2 and 3 place text into tables
 * indexed by sign number. Control fields such as HouseIndex, LoopIndex, AltCounter and CenterY
 * serve as loop counters and keep their last values after the call, and any exception stops
 * drawing and is shown in a message box.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Ink;
using DallaRa;

namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoChart.xaml
	/// </summary>
	public sealed partial class LeoChart : UserControl
	{
		/// <summary>
		/// Reads ChartMode, StyleIndex, ChartCaption, the zoom factors and the sign arrays as
		/// inputs. StyleIndex must be 1–5, because for any other value ChartLeft, SignWidthY,
		/// ChartWidth and ChartHeight are not assigned here and keep whatever they held before.
		/// </summary>
		internal void PaintChart()

		{
			try
			{
			// gt holds the caller's ChartMode so that the temporary switch to 0 around
			// UpdateChartType (mode 62 with style 2) is undone by the restore just below.
			byte gt;
			gt = ChartMode;
			if (ChartMode == 62)

				if (StyleIndex == 2)
				{
					ChartMode = 0;
					UpdateChartType();

				}
			ChartMode = gt;
			string ss;

			// Both tables are indexed by planet number 1–9 and compared with that planet's sign.
			// Entry 0 holds 0, which cannot equal a sign in 1–12, so it only pads the index.
			ushort[] exaltationSigns = { 0, 1, 2, 10, 6, 4, 12, 7, 3, 9 };
			ushort[] debilitationSigns = { 0, 7, 8, 4, 12, 10, 6, 1, 9, 3 };

			LoadChartLabels();

			int x = 0;
			int y = 0;

			// Both arrays are allocated fresh on every paint: one row for each planet index 0–12
			// and one for each of the 12 houses, with column 0 holding X and column 1 holding Y.
			LabelPositions = new int[13, 2];      // 0 = X , 1= Y

			HouseLabelPositions = new int[12, 2];      // 0 = X , 1= Y


			ShiftY = 0F;

				ScaleY = 0F;

				// 250 is the base chart size that the style's width and height are divided by
				// further down to give RatioX and RatioY.
				OffsetX = 250F;     // CanvasSize

				CanvasHeight = 250F;     // CanvasSize



			string s, sql;

			DataTable styleTable = new DataTable();


			// Single quotes are doubled so the caption stays one SQL string literal. Because the
			// match uses LIKE, any % or _ in the caption would act as a wildcard.
			sql = "select * from chartstyle where ChartStyleName like '" + (ChartCaption ?? string.Empty).Replace("'", "''") + "'";
			styleTable = DallaRa.DBModule.GetDataTable(sql, "LeoMaster", true);

			// Each style keeps four comma-separated integers in its own column (N, S, B, O, W for
			// styles 1 to 5): left, top, width, height. For example "10,20,400,400" gives
			// ChartLeft 10, SignWidthY 20, ChartWidth 400 and ChartHeight 400. A missing row, a
			// field that is not an integer, or fewer than four fields throws, and the catch at the
			// end reports it.
			if (StyleIndex == 1)
			{

				string leftText = styleTable.Rows[0]["N"].ToString();

				ChartLeft = System.Convert.ToSingle(System.Convert.ToInt32(leftText.Split(',')[0]));
				string topText = styleTable.Rows[0]["N"].ToString();
				SignWidthY = System.Convert.ToSingle(System.Convert.ToInt32(topText.Split(',')[1]));
				string widthText = styleTable.Rows[0]["N"].ToString();
				ChartWidth = System.Convert.ToSingle(System.Convert.ToInt32(widthText.Split(',')[2]));
				string heightText = styleTable.Rows[0]["N"].ToString();
				ChartHeight = System.Convert.ToSingle(System.Convert.ToInt32(heightText.Split(',')[3]));
			}
			else if (StyleIndex == 2)
			{
				string leftText = styleTable.Rows[0]["S"].ToString();

				ChartLeft = System.Convert.ToSingle(System.Convert.ToInt32(leftText.Split(',')[0]));
				string topText = styleTable.Rows[0]["S"].ToString();
				SignWidthY = System.Convert.ToSingle(System.Convert.ToInt32(topText.Split(',')[1]));
				string widthText = styleTable.Rows[0]["S"].ToString();
				ChartWidth = System.Convert.ToSingle(System.Convert.ToInt32(widthText.Split(',')[2]));
				string heightText = styleTable.Rows[0]["S"].ToString();
				ChartHeight = System.Convert.ToSingle(System.Convert.ToInt32(heightText.Split(',')[3]));

			}
			else if (StyleIndex == 3)
			{
				string leftText = styleTable.Rows[0]["B"].ToString();

				ChartLeft = System.Convert.ToSingle(System.Convert.ToInt32(leftText.Split(',')[0]));
				string topText = styleTable.Rows[0]["B"].ToString();
				SignWidthY = System.Convert.ToSingle(System.Convert.ToInt32(topText.Split(',')[1]));
				string widthText = styleTable.Rows[0]["B"].ToString();
				ChartWidth = System.Convert.ToSingle(System.Convert.ToInt32(widthText.Split(',')[2]));
				string heightText = styleTable.Rows[0]["B"].ToString();
				ChartHeight = System.Convert.ToSingle(System.Convert.ToInt32(heightText.Split(',')[3]));
			}
			else if
			   (StyleIndex == 4)
			{
				string leftText = styleTable.Rows[0]["O"].ToString();
				ChartLeft = System.Convert.ToSingle(System.Convert.ToInt32(leftText.Split(',')[0]));
				string topText = styleTable.Rows[0]["O"].ToString();
				SignWidthY = System.Convert.ToSingle(System.Convert.ToInt32(topText.Split(',')[1]));
				string widthText = styleTable.Rows[0]["O"].ToString();
				ChartWidth = System.Convert.ToSingle(System.Convert.ToInt32(widthText.Split(',')[2]));
				string heightText = styleTable.Rows[0]["O"].ToString();
				ChartHeight = System.Convert.ToSingle(System.Convert.ToInt32(heightText.Split(',')[3]));
			}
			else if (StyleIndex == 5)
			{
				string leftText = styleTable.Rows[0]["W"].ToString();
				ChartLeft = System.Convert.ToSingle(System.Convert.ToInt32(leftText.Split(',')[0]));
				string topText = styleTable.Rows[0]["W"].ToString();
				SignWidthY = System.Convert.ToSingle(System.Convert.ToInt32(topText.Split(',')[1]));
				string widthText = styleTable.Rows[0]["W"].ToString();
				ChartWidth = System.Convert.ToSingle(System.Convert.ToInt32(widthText.Split(',')[2]));
				string heightText = styleTable.Rows[0]["W"].ToString();
				ChartHeight = System.Convert.ToSingle(System.Convert.ToInt32(heightText.Split(',')[3]));
			}


			// The ratios compare the style's size with the 250 base, so ChartWidth 400 gives
			// RatioX 1.6.
			RatioX = ChartWidth / OffsetX;
			RatioY = ChartHeight / CanvasHeight;

			// The tests are checked in order, so package type 3 wins over modes 81 and 82 and over
			// OptUNP. PlanetCount sets the highest planet index scanned in each house.
			if (DallaRa.GlobalFunction.gPackageType == 3)
				PlanetCount = 10;
			else if (ChartMode == 81 || DallaRa.GlobalFunction.OptUNP)
				PlanetCount = 12;
			else if (ChartMode == 82)
				PlanetCount = 10;
			else
				PlanetCount = 9;

			// The labels are copied into PlanetLabels so that the mode 81 and 82 replacements made
			// later change only the working copy. HouseIndex is left at 13 by this loop and is
			// reset by the house loop below.
			for (HouseIndex = 0; HouseIndex <= 12; HouseIndex++)
				PlanetLabels[HouseIndex] = BaseLabels[HouseIndex];

			if (DallaRa.GlobalFunction.gPackageType == 3)
			{
				// Only the first segment of the expanded resource text is used, and it becomes the
				// label for index 10.
				AscendantName = GlobalState.ExpandTemplateSegments(LabelResources.GetString("AstroMunthaNm"), ref LabelResources)[0];
				PlanetLabels[10] = AscendantName;
			}
			else
				PlanetLabels[10] = BaseLabels[10];


			// The layout number equals the style number. Every branch below tests LayoutType
			// rather than StyleIndex.
			LayoutType = StyleIndex;

			double netak = ZoomX;
			if (ZoomY < ZoomX)
				netak = ZoomY;

			// netak ends up as the average of the two zoom factors, for example ZoomX 1.0 and
			// ZoomY 1.5 give 1.25.
			netak = (ZoomX + ZoomY) / 2;

			double nsz;  // sign size
			double nspace;  // symbol size

			// nspace sizes planet text, DegreeSize sizes sign and degree text, and nsz sizes the
			// legend. All three include FontSizeOffset before scaling.
			nspace = ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset;

			DegreeSize = (int)(ChartFonts.TextSize10);
			if (ChartVariant != 0 && ChartVariant != 11)
				DegreeSize = (int)(ChartFonts.TextSize10 - 3); //degree (-3)

			DegreeSize = DegreeSize + FontSizeOffset;
			nsz = ChartFonts.TextSize07 + FontSizeOffset;

			// Each size is scaled by netak and truncated. For example TextSize10 12,
			// FontSizeOffset 2 and ChartVariant 0 give DegreeSize 14, which with netak 1.25
			// becomes 17.5 and then 17.
			DegreeSize = (int)(DegreeSize * netak);  //degree
			nspace = (int)(nspace * netak);  // symbol
			nsz = (int)(nsz * netak);  //sign


			// The legend is drawn only for layout 2 in modes 0, 61, 62, 99 and 65, unless the
			// alternate theme or package type 13 is active. It lists entries 0–9 in two columns of
			// five.
			if ((UseAltTheme == false) && (DallaRa.GlobalFunction.gPackageType != 13))
			{
				if (LayoutType == 2)
				{
					if ((ChartMode == 0) || (ChartMode == 61) || (ChartMode == 62) || (ChartMode == 99) || (ChartMode == 65))
					{
						// Convert.ToInt32 rounds to the nearest integer. For example ChartWidth
						// 400, ChartLeft 10 and ZoomX 1 put the first column at 100 + 10 + 10 =
						// 120.
						LoopIndex = System.Convert.ToInt32(ChartWidth / 4 + ChartLeft + 10 * ZoomX);
						AltCounter = System.Convert.ToInt32(ChartHeight / 4 + SignWidthY + 10 * ZoomY);

						for (HouseIndex = 0; HouseIndex <= 9; HouseIndex++)
						{
							LegendText = LegendValues[HouseIndex];

							TextBlock Textblock1 = new TextBlock();
							Run rh = new Run();
							var fm0 = ChartFonts.TextFamily10;
							rh.FontFamily = fm0;
							rh.Text = PlanetLabels[HouseIndex];
							rh.FontSize = nsz;
							rh.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[HouseIndex]);
							Textblock1.Inlines.Add(rh);

							rh = new Run();
							var fm1 = ChartFonts.TextFamily25;
							rh.FontFamily = fm1;
							// The value run uses a different font and is made 3 × netak smaller
							// for chart variants other than 0 and 11, so the label run stays at
							// the full nsz.
							rh.Text = " " + LegendValues[HouseIndex];
							if (ChartVariant != 0 && ChartVariant != 11)
								rh.FontSize = nsz - 3 * netak;
							else
								rh.FontSize = nsz;

							rh.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[HouseIndex]);
							Textblock1.Inlines.Add(rh);

							Textblock1.Uid = HouseIndex.ToString();

							Textblock1.TextAlignment = TextAlignment.Center;
							Canvas.SetLeft(Textblock1, LoopIndex);
							Canvas.SetTop(Textblock1, AltCounter);
							ChartCanvas.Children.Add(Textblock1);

							// Each entry moves down 20 × ZoomY, rounded.
							AltCounter = AltCounter + System.Convert.ToInt32(20 * ZoomY);

							// After the fifth entry the second column starts at half the width
							// (200 + 10 + 10 = 220 in the example above), and Y returns to the
							// first row.
							if (HouseIndex == 4)
							{
								LoopIndex = System.Convert.ToInt32(ChartWidth / 4 * 2 + ChartLeft + 10 * ZoomX);
								AltCounter = System.Convert.ToInt32(ChartHeight / 4 + SignWidthY + 10 * ZoomY);

							}

						}

					}

				}

			}


			// The first house starts at HouseSequence[1] in mode 62 and at PlanetSigns[0]
			// otherwise. CenterY then steps through the signs from there.
			if (ChartMode == 62)
				CurrentSign = HouseSequence[1];
			else
				CurrentSign = PlanetSigns[0];

			CenterY = CurrentSign;

			AltCounter = 0;
			Cursor = 0;
			// DerivedSign and Cursor advance across all houses. Cursor is never reset inside the
			// loop, so derived labels are taken from DerivedHouseLabels in order.
			DerivedSign = HouseSequence[1]; // Derived Ascendant start with 1

			// For each house, occupancy is counted first, then slot tables are chosen from that
			// count, then the sign label and planets are drawn, and finally the sign counters
			// advance.
			for (HouseIndex = 0; HouseIndex <= 11; HouseIndex++)
			{
				HouseOccupancy = 0;
				if (HouseIndex == 0)
				{
					// House 0 in layouts 1, 4 and 5 starts with one extra occupied slot, which
					// pushes it into a roomier table earlier than the other houses.
					if ((LayoutType == 1) || (LayoutType == 4) || (LayoutType == 5))
						HouseOccupancy = 1;
				}


				// Occupancy counts the planet indices whose sign equals the current sign. Modes
				// from 70 upward, other than 81 and 82, skip the count and use a fixed 2.
				if ((ChartMode < 70) || (ChartMode == 81) || (ChartMode == 82))
				{
					if (ChartMode == 62)
					{
						for (LoopIndex = 1; LoopIndex <= 12; LoopIndex++)
						{
							if (PlanetSigns[LoopIndex] == CenterY)
								HouseOccupancy++;
						}
					}
					else
						if ((LayoutType == 2) || (LayoutType == 3))
						for (LoopIndex = 0; LoopIndex <= 12; LoopIndex++)
						{
							// Layouts 2 and 3 also count entry 0 here, because their planet loop
							// further down draws index 0 as well.
							if (PlanetSigns[LoopIndex] == CenterY)
								HouseOccupancy++;
						}
					else
						for (LoopIndex = 1; LoopIndex <= 12; LoopIndex++)
						{
							if (PlanetSigns[LoopIndex] == CurrentSign)
								HouseOccupancy++;
						}
				}
				else
					HouseOccupancy = 2;

				// Index 0 selects the first X,Y column pair, which holds the sign label's slot.
				LoopIndex = 0;

					// The added 1 accounts for the sign label itself.
					if ((LayoutType == 1) || (LayoutType == 4) || (LayoutType == 5))
					{
						// degree and second row
						HouseOccupancy = HouseOccupancy + 1;

						// The larger the occupancy, the more slots the chosen table offers. In
						// layout 1 a house other than 0 with two planets gives 0 + 2 + 1 = 3,
						// which selects SignGlyphPoints, while house 0 with the same two planets
						// gives 4, which selects MidGlyphPoints.
						switch (LayoutType)
						{
							case 1:
								if (HouseOccupancy <= 3)
								{
									x = GetChartX(SignGlyphPoints[HouseIndex, LoopIndex]);
									y = GetChartY(SignGlyphPoints[HouseIndex, LoopIndex + 1]);
								}
								else
									if (HouseOccupancy <= 5)
								{
									x = GetChartX(MidGlyphPoints[HouseIndex, LoopIndex]);
									y = GetChartY(MidGlyphPoints[HouseIndex, LoopIndex + 1]);
								}
								else
										if (HouseOccupancy <= 7)
								{
									x = GetChartX(PlanetGlyphPoints[HouseIndex, LoopIndex]);
									y = GetChartY(PlanetGlyphPoints[HouseIndex, LoopIndex + 1]);
								}
								else
								{
									x = GetChartX(AspectGlyphPoints[HouseIndex, LoopIndex]);
									y = GetChartY(AspectGlyphPoints[HouseIndex, LoopIndex + 1]);
								}
								break;
							case 4:
								if (HouseOccupancy <= 6)
								{
									x = GetChartX(RingPoints[HouseIndex, LoopIndex]);
									y = GetChartY(RingPoints[HouseIndex, LoopIndex + 1]);
								}
								else
								{
									x = GetChartX(LabelPoints[HouseIndex, LoopIndex]);
									y = GetChartY(LabelPoints[HouseIndex, LoopIndex + 1]);
								}
								break;

							case 5:
								if (HouseOccupancy <= 6)
								{
									x = GetChartX(HousePolygon[HouseIndex, LoopIndex]);
									y = GetChartY(HousePolygon[HouseIndex, LoopIndex + 1]);
								}
								else
								{
									x = GetChartX(PlanetPolygon[HouseIndex, LoopIndex]);
									y = GetChartY(PlanetPolygon[HouseIndex, LoopIndex + 1]);
								}
								break;
						}

						// CurrentSign must be 1–12 here, since it indexes SignLabels and
						// ColorRampB at CurrentSign − 1.
						s = SignLabels[CurrentSign - 1];
						HouseLabelPositions[HouseIndex, 0] = x;
						HouseLabelPositions[HouseIndex, 1] = y;


						TextBlock Textblock1 = new TextBlock();

						Textblock1.Uid = "tx" + HouseIndex.ToString();
						Textblock1.Text = SignLabels[CurrentSign - 1].ToString();
						Textblock1.TextAlignment = TextAlignment.Center;
						Textblock1.Foreground = new SolidColorBrush(ColorScheme.ColorRampB[CurrentSign - 1]);
						Textblock1.FontFamily = ChartFonts.TextFamily25;
						Textblock1.FontSize = DegreeSize;
						Canvas.SetLeft(Textblock1, x);
						Canvas.SetTop(Textblock1, y);
						ChartCanvas.Children.Add(Textblock1);


						// In this branch every planet in the house is drawn from the same table
						// that was chosen for the sign label, so all slots of one house come from
						// one table.
						if ((ChartMode < 70) || (ChartMode == 81) || (ChartMode == 82))
						{
							AltCounter = 0;

							for (LoopIndex = 1; LoopIndex <= PlanetCount; LoopIndex++)
							{
								if (PlanetSigns[LoopIndex] == CenterY)
								{
									// AltCounter is advanced before it is used, so planets start
									// at columns 2,3 after the sign label at 0,1. For example the
									// third planet in a house uses columns 6,7.
									AltCounter = AltCounter + 2;

									// Modes 81 and 82 swap in their own label sets. SatArthaLabels
									// is read one index lower than HoraLabels.
									if (ChartMode == 81)
										PlanetLabels[LoopIndex] = SatArthaLabels[LoopIndex - 1];
									else
										if (ChartMode == 82)
										PlanetLabels[LoopIndex] = HoraLabels[LoopIndex];

									s = "";
									// In mode 65 a Minus or Plus prefix from the resources is
									// added when GetPlanetSign2 returns 0 or 2, and nothing is
									// added for any other code.
									if (ChartMode == 65)     //special hora for combust
									{
										AspectCode = GetPlanetSign2(LoopIndex);
										if (AspectCode == 0)
											s = s + GlobalState.ExpandTemplateSegments(LabelResources.GetString("Minus"), ref LabelResources)[0];
										else
											if (AspectCode == 2)
											s = s + GlobalState.ExpandTemplateSegments(LabelResources.GetString("Plus"), ref LabelResources)[0];


									}

									s = s + PlanetLabels[LoopIndex];

									switch (LayoutType)
									{
										case 1:
											if (HouseOccupancy <= 3)
											{
												x = GetChartX(SignGlyphPoints[HouseIndex, AltCounter]);
												y = GetChartY(SignGlyphPoints[HouseIndex, AltCounter + 1]);
											}
											else
										if (HouseOccupancy <= 5)
											{
												x = GetChartX(MidGlyphPoints[HouseIndex, AltCounter]);
												y = GetChartY(MidGlyphPoints[HouseIndex, AltCounter + 1]);
											}
											else
										if (HouseOccupancy <= 7)
											{
												x = GetChartX(PlanetGlyphPoints[HouseIndex, AltCounter]);
												y = GetChartY(PlanetGlyphPoints[HouseIndex, AltCounter + 1]);
											}
											else
										if (AltCounter < 18)  //to avoid index [,] out of range
											{
												// When AltCounter reaches 18 in the largest layout 1
												// table, no new position is read, and x and y keep
												// the previous planet's values.
												x = GetChartX(AspectGlyphPoints[HouseIndex, AltCounter]);
												y = GetChartY(AspectGlyphPoints[HouseIndex, AltCounter + 1]);
											}

											break;
										case 4:
											if (HouseOccupancy <= 6)
											{
												x = GetChartX(RingPoints[HouseIndex, AltCounter]);
												y = GetChartY(RingPoints[HouseIndex, AltCounter + 1]);
											}
											else
											{
												x = GetChartX(LabelPoints[HouseIndex, AltCounter]);
												y = GetChartY(LabelPoints[HouseIndex, AltCounter + 1]);
											}
											break;

										case 5:
											if (HouseOccupancy <= 6)
											{
												x = GetChartX(HousePolygon[HouseIndex, AltCounter]);
												y = GetChartY(HousePolygon[HouseIndex, AltCounter + 1]);
											}
											else
											{
												x = GetChartX(PlanetPolygon[HouseIndex, AltCounter]);
												y = GetChartY(PlanetPolygon[HouseIndex, AltCounter + 1]);
											}
											break;
									}

									// The recorded position is the top-left point the label was
									// placed at, stored under the planet's index.
									LabelPositions[LoopIndex, 0] = x;
									LabelPositions[LoopIndex, 1] = y;

									Textblock1 = new TextBlock();

									Textblock1.Uid = HouseIndex.ToString();
									if (ShowPlanets || ShowAspects)
									{
										if (ShowAspects)
										{
                                            // The Retro and Combust values of the active set index
                                            // the marker arrays, so each must lie within
                                            // RetroMarks and AspectNamesLong. The markers are
                                            // drawn at half size on the text top line.
                                            Run retroRun = new Run(RetroMarks[(int)DallaRa.GlobalFunction.ActiveSet.Retro[LoopIndex]] +
                                                                AspectNamesLong[(int)DallaRa.GlobalFunction.ActiveSet.Combust[LoopIndex]]);
											retroRun.BaselineAlignment = BaselineAlignment.TextTop;
											retroRun.FontSize = nspace * 0.5;
											Textblock1.Inlines.Add(retroRun);

											// Only planets 1–9 have entries in the exaltation and
											// debilitation tables. A glyph from the LeoPalmSymbol
											// font is added when the sign matches either table.
											if (LoopIndex < 10)
											{
												if (PlanetSigns[LoopIndex] == exaltationSigns[LoopIndex])
												{
													ss = "\\";
													retroRun = new Run(ss);
													retroRun.BaselineAlignment = BaselineAlignment.TextTop;
													retroRun.FontSize = nspace * 0.5;
													retroRun.FontFamily = new FontFamily("LeoPalmSymbol");
													Textblock1.Inlines.Add(retroRun);
												}
												else if (PlanetSigns[LoopIndex] == debilitationSigns[LoopIndex])
												{
													ss = "]";
													retroRun = new Run(ss);
													retroRun.BaselineAlignment = BaselineAlignment.TextTop;
													retroRun.FontSize = nspace * 0.5;
													retroRun.FontFamily = new FontFamily("LeoPalmSymbol");
													Textblock1.Inlines.Add(retroRun);
												}

											}
										}



										Run runt = new Run(s);
										Textblock1.Inlines.Add(runt);
										if (ShowPlanets)
										{
											string ss1;
											// Only the degree within the sign is shown. For
											// example 75.4° gives a remainder of 15.4 before
											// formatting.
											Options.FormatWholeDegrees(CalculationHelpers.FloorRemainder(DallaRa.GlobalFunction.ActiveSet.PlanetDegree[LoopIndex], 30d), out ss1);
											Run runu = new Run(ss1);
											runu.BaselineAlignment = BaselineAlignment.Center;
											runu.FontSize = DegreeSize * 0.5;
											runu.FontFamily = ChartFonts.TextFamily25;
											Textblock1.Inlines.Add(runu);
											// The "o" run is raised to the text top at half
											// DegreeSize and serves as the degree mark.
											Run runv = new Run("o");
											runv.BaselineAlignment = BaselineAlignment.TextTop;
											runv.FontSize = DegreeSize * 0.5;
											runv.FontFamily = ChartFonts.TextFamily25;

											Textblock1.Inlines.Add(runv);
										}
									}
									else
										Textblock1.Text = s;


									Textblock1.Uid = HouseIndex.ToString();

									// The block's font family and size apply to runs that do not
									// set their own, which here are the label run and any marker
									// run without a family.
									Textblock1.FontFamily = ChartFonts.TextFamily10;
									Textblock1.FontSize = nspace;
									Textblock1.TextAlignment = TextAlignment.Center;

									// Planet text is coloured by planet index, while the sign
									// label above is coloured by sign.
									Textblock1.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[LoopIndex]);

									Canvas.SetLeft(Textblock1, x);
									Canvas.SetTop(Textblock1, y);
									ChartCanvas.Children.Add(Textblock1);
								}
							}

						}
						else
						{


							// For modes 70 and above (other than 81 and 82), each house shows a
							// single bold value in column pair 2,3 of the layout's first table.
							AltCounter = 2;
							// The sign number is wrapped into 1–12. For example PlanetSigns[0] 10
							// and HouseIndex 5 give 15, which becomes 3.
							AspectCode = PlanetSigns[0] + HouseIndex;
							if (AspectCode > 12) AspectCode = AspectCode - 12;
							// The displayed text is the number stored in PlanetSigns at that sign
							// position.
							s = PlanetSigns[AspectCode].ToString();

							switch (LayoutType)
							{
								case 1:
									x = GetChartX(SignGlyphPoints[HouseIndex, AltCounter]);
									y = GetChartY(SignGlyphPoints[HouseIndex, AltCounter + 1]);
									break;
								case 4:
									x = GetChartX(RingPoints[HouseIndex, AltCounter]);
									y = GetChartY(RingPoints[HouseIndex, AltCounter + 1]);
									break;

								case 5:
									x = GetChartX(HousePolygon[HouseIndex, AltCounter]);
									y = GetChartY(HousePolygon[HouseIndex, AltCounter + 1]);
									break;

							}
							Textblock1 = new TextBlock();
							Textblock1.Uid = HouseIndex.ToString();
							Textblock1.Text = s;
							Textblock1.Uid = HouseIndex.ToString();

							Textblock1.FontFamily = ChartFonts.TextFamily25;
							Textblock1.FontSize = DegreeSize;
							Textblock1.FontWeight = FontWeights.Bold;
							Textblock1.TextAlignment = TextAlignment.Center;
							Textblock1.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[AspectCode]);
							Canvas.SetLeft(Textblock1, x);
							Canvas.SetTop(Textblock1, y);
							ChartCanvas.Children.Add(Textblock1);
						}

					}
					else
					   if ((ChartMode < 70) || (ChartMode == 81) || (ChartMode == 82))
					{
						// Layouts 2 and 3 index their point tables by sign number minus 1 rather
						// than by house, and their slots start at column 0.
						AltCounter = 0;


						// Mode 62 first draws one label for each position in HouseSequence whose
						// value equals DerivedSign, and adds those labels to the occupancy before
						// the tables are chosen.
						if (ChartMode == 62)
						{
							for (TopPadding = 1; TopPadding <= 12; TopPadding++)
							{
								if (DerivedSign == HouseSequence[TopPadding])
								{
									HouseOccupancy++;
								}
							}

							for (TopPadding = 1; TopPadding <= 12; TopPadding++)
							{
								if (DerivedSign == HouseSequence[TopPadding])
								{
									// Cursor counts matches across all houses, so the n-th match
									// overall takes DerivedHouseLabels[n − 1].
									Cursor = Cursor + 1;
									if (LabelStyle == 0 || LabelStyle == 5 || LabelStyle == 6)
									{
										s = DerivedHouseLabels[Cursor - 1];
									}
									else
									{
										s = DerivedHouseLabels[Cursor - 1];
									}
									// Layout 2 moves to its second table once six or more items
									// are present, while layout 3 does so only above six.
									if (LayoutType == 2)
									{
										if (HouseOccupancy < 6)
										{
											x = GetChartX(SignBorderPoints[DerivedSign - 1, AltCounter]);
											y = GetChartY(SignBorderPoints[DerivedSign - 1, AltCounter + 1]);
										}
										else
										{
											x = GetChartX(HouseBorderPoints[DerivedSign - 1, AltCounter]);
											y = GetChartY(HouseBorderPoints[DerivedSign - 1, AltCounter + 1]);
										}
									}
									if (LayoutType == 3)
									{
										if (HouseOccupancy <= 6)
										{
											x = GetChartX(PlanetBorderPoints[DerivedSign - 1, AltCounter]);
											y = GetChartY(PlanetBorderPoints[DerivedSign - 1, AltCounter + 1]);
										}
										else
										{
											x = GetChartX(SymbolPoints[DerivedSign - 1, AltCounter]);
											y = GetChartY(SymbolPoints[DerivedSign - 1, AltCounter + 1]);
										}
									}

									TextBlock Textblock1 = new TextBlock();
									Textblock1.Uid = HouseIndex.ToString();
									Textblock1.Text = s;
									Textblock1.FontFamily = ChartFonts.TextFamily10;
									Textblock1.FontSize = nspace;
									Textblock1.TextAlignment = TextAlignment.Center;
									Textblock1.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[CurrentSign - 1]);

									Canvas.SetLeft(Textblock1, x);
									Canvas.SetTop(Textblock1, y);
									ChartCanvas.Children.Add(Textblock1);

									// Each drawn label takes the next X,Y column pair, so the
									// planets that follow continue after the derived labels.
									AltCounter = AltCounter + 2;
								}


							}

						}

						// Entry 0 is included in these layouts except in mode 62, where the loop
						// jumps straight to index 1.
						for (LoopIndex = 0; LoopIndex <= PlanetCount; LoopIndex++)  //counter each house based on cusp advanced
						{
							if (ChartMode == 62 && LoopIndex == 0)
								LoopIndex = LoopIndex + 1;
							if (PlanetSigns[LoopIndex] == CenterY)
							{
								if ((ChartMode == 81) && (LoopIndex != 0))
									PlanetLabels[LoopIndex] = SatArthaLabels[LoopIndex - 1];
								else
									if ((ChartMode == 82) && (LoopIndex != 0))
									PlanetLabels[LoopIndex] = HoraLabels[LoopIndex];

								s = "";

								if (ChartMode == 65)
								{
									AspectCode = GetPlanetSign2(LoopIndex);
									if (AspectCode == 0)
										s = s + GlobalState.ExpandTemplateSegments(LabelResources.GetString("Minus"), ref LabelResources)[0];
									else
										if (AspectCode == 2)
										s = s + GlobalState.ExpandTemplateSegments(LabelResources.GetString("Plus"), ref LabelResources)[0];
								}

								s = s + PlanetLabels[LoopIndex];

								// The row is CenterY − 1, so CenterY must be 1–12 here.
								if (LayoutType == 2)
								{
									if (HouseOccupancy < 6)
									{
										x = GetChartX(SignBorderPoints[CenterY - 1, AltCounter]);
										y = GetChartY(SignBorderPoints[CenterY - 1, AltCounter + 1]);
									}
									else
									{
										x = GetChartX(HouseBorderPoints[CenterY - 1, AltCounter]);
										y = GetChartY(HouseBorderPoints[CenterY - 1, AltCounter + 1]);
									}
								}
								if (LayoutType == 3)
								{
									if (HouseOccupancy <= 6)
									{
										x = GetChartX(PlanetBorderPoints[CenterY - 1, AltCounter]);
										y = GetChartY(PlanetBorderPoints[CenterY - 1, AltCounter + 1]);
									}
									else
									{
										x = GetChartX(SymbolPoints[CenterY - 1, AltCounter]);
										y = GetChartY(SymbolPoints[CenterY - 1, AltCounter + 1]);
									}
								}

								LabelPositions[LoopIndex, 0] = x;
								LabelPositions[LoopIndex, 1] = y;

								TextBlock Textblock1 = new TextBlock();

								Textblock1.Uid = HouseIndex.ToString();
								if (ShowPlanets || ShowAspects)
								{
									if (ShowAspects)
									{
										Run retroRun = new Run(RetroMarks[(int)DallaRa.GlobalFunction.ActiveSet.Retro[LoopIndex]] +
															AspectNamesLong[(int)DallaRa.GlobalFunction.ActiveSet.Combust[LoopIndex]]);
										retroRun.BaselineAlignment = BaselineAlignment.TextTop;
										retroRun.FontSize = nspace * 0.5;
										Textblock1.Inlines.Add(retroRun);
										if (LoopIndex < 10)
										{
											if (PlanetSigns[LoopIndex] == exaltationSigns[LoopIndex])
											{
												ss = "\\";
												retroRun = new Run(ss);
												retroRun.BaselineAlignment = BaselineAlignment.TextTop;
												retroRun.FontSize = nspace * 0.5;
												retroRun.FontFamily = new FontFamily("LeoPalmSymbol");
												Textblock1.Inlines.Add(retroRun);
											}
											else if (PlanetSigns[LoopIndex] == debilitationSigns[LoopIndex])
											{
												ss = "]";
												retroRun = new Run(ss);
												retroRun.BaselineAlignment = BaselineAlignment.TextTop;
												retroRun.FontSize = nspace * 0.5;
												retroRun.FontFamily = new FontFamily("LeoPalmSymbol");
												Textblock1.Inlines.Add(retroRun);
											}

										}

									}

									Run rh = new Run(s);
									Textblock1.Inlines.Add(rh);

									if (ShowPlanets)
									{
										string ss2;
										Options.FormatWholeDegrees(CalculationHelpers.FloorRemainder(DallaRa.GlobalFunction.ActiveSet.PlanetDegree[LoopIndex], 30), out ss2);
										Run rk = new Run(ss2);
										rk.BaselineAlignment = BaselineAlignment.Center;
										rk.FontSize = DegreeSize * 0.5;
										rk.FontFamily = ChartFonts.TextFamily25;
										Textblock1.Inlines.Add(rk);
										Run rl = new Run("o");
										rl.BaselineAlignment = BaselineAlignment.TextTop;
										rl.FontSize = DegreeSize * 0.5;
										rl.FontFamily = ChartFonts.TextFamily25;

										Textblock1.Inlines.Add(rl);
									}
								}
								else
									Textblock1.Text = s;


								Textblock1.FontFamily = ChartFonts.TextFamily10;
								Textblock1.FontSize = nspace;
								Textblock1.TextAlignment = TextAlignment.Center;

								Textblock1.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[LoopIndex]);

								Canvas.SetLeft(Textblock1, x);
								Canvas.SetTop(Textblock1, y);
								ChartCanvas.Children.Add(Textblock1);

								// The slot advances only for planets that were drawn, so no gaps
								// are left between labels.
								AltCounter = AltCounter + 2;
							}
						}

					}
					else
					{
						// For modes 70 and above in layouts 2 and 3, each sign shows its stored
						// number, and the sign matching PlanetSigns[0] is also marked with
						// BaseLabels[0].
						AltCounter = 0;

						AspectCode = PlanetSigns[0] + HouseIndex;
						if (AspectCode > 12) AspectCode = AspectCode - 12;
						// Because of the wrap, AspectCode equals PlanetSigns[0] only when
						// HouseIndex is 0, so the bold BaseLabels[0] marker is drawn once and
						// pushes the number to the next slot.
						if (AspectCode == PlanetSigns[0])
						{
							s = BaseLabels[0];
							if (LayoutType == 2)
							{
								if ((ChartMode >= 70 && ChartMode <= 78) || (ChartMode == 81))
								{
									x = GetChartX(SignBorderPoints[AspectCode - 1, AltCounter]);
									y = GetChartY(SignBorderPoints[AspectCode - 1, AltCounter + 1]);
								}
								else
								{
									x = GetChartX(SignBorderPoints[AspectCode - 1, AltCounter]);
									y = GetChartY(SignBorderPoints[AspectCode - 1, AltCounter + 1]);
								}
							}
							if (LayoutType == 3)
							{
								if ((ChartMode >= 70 && ChartMode <= 78) || (ChartMode == 81))
								{
									x = GetChartX(PlanetBorderPoints[AspectCode - 1, AltCounter]);
									y = GetChartY(PlanetBorderPoints[AspectCode - 1, AltCounter + 1]);
								}
								else
								{
									x = GetChartX(PlanetBorderPoints[AspectCode - 1, AltCounter]);
									y = GetChartY(PlanetBorderPoints[AspectCode - 1, AltCounter + 1]);
								}
							}

							TextBlock Textblock1 = new TextBlock();

							Textblock1.Uid = HouseIndex.ToString();
							Textblock1.Text = s;
							Textblock1.FontFamily = ChartFonts.TextFamily10;
							Textblock1.FontSize = nspace;
							Textblock1.FontWeight = FontWeights.Bold;
							Textblock1.TextAlignment = TextAlignment.Center;

							Textblock1.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[0]);

							Canvas.SetLeft(Textblock1, x);
							Canvas.SetTop(Textblock1, y);
							ChartCanvas.Children.Add(Textblock1);

							AltCounter = AltCounter + 2;
						}


						// The number drawn for each sign is the value PlanetSigns holds at that
						// sign position, coloured by ColorRampA at the same index.
						s = PlanetSigns[AspectCode].ToString();

						if (LayoutType == 2)
						{
							x = GetChartX(SignBorderPoints[AspectCode - 1, AltCounter]);
							y = GetChartY(SignBorderPoints[AspectCode - 1, AltCounter + 1]);
						}
						if (LayoutType == 3)
						{
							x = GetChartX(PlanetBorderPoints[AspectCode - 1, AltCounter]);
							y = GetChartY(PlanetBorderPoints[AspectCode - 1, AltCounter + 1]);
						}

						TextBlock Textblock2 = new TextBlock();


						Textblock2.Uid = HouseIndex.ToString();
						Textblock2.Text = s;
						Textblock2.FontWeight = FontWeights.Bold;
						Textblock2.FontFamily = ChartFonts.TextFamily10;
						Textblock2.FontSize = nspace;

						Textblock2.TextAlignment = TextAlignment.Center;

						Textblock2.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[AspectCode]);

						Canvas.SetLeft(Textblock2, x);
						Canvas.SetTop(Textblock2, y);
						ChartCanvas.Children.Add(Textblock2);

						AltCounter = AltCounter + 2;

					}
					// advance the zodiac counter


					CenterY = CenterY + 1;
					// The sign counters wrap from 12 back to 1, for example 12 + 1 = 13 becomes 1.
					if (CenterY > 12) CenterY = CenterY - 12;
					DerivedSign = DerivedSign + 1;
					if (DerivedSign > 12) DerivedSign = DerivedSign - 12;

					// In mode 62 the next house's sign comes from HouseSequence, offset by 2
					// because the loop counter starts at 0 and entry 0 is skipped. Past the end it
					// falls back to 0. Other modes simply follow CenterY.
					if (ChartMode == 62)
					{
						if (HouseIndex + 2 < HouseSequence.Length) //because HouseSequence index 0 omitted
							CurrentSign = HouseSequence[HouseIndex + 2];
						else
							CurrentSign = 0;
					}
					else
						CurrentSign = CenterY;

			}
			}
			catch (Exception ex)
			{
				// Any exception ends the paint at that point. TextBlocks already added stay on the
				// canvas, and only the message is shown.
				MessageBox.Show(ex.Message + "OnPaintKP()");

			}

		}
	}
}
