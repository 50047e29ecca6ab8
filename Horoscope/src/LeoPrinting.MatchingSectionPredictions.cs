/*
 * Turns the matching results for a male and a female chart into printed prediction text that can
 * run over several pages. A single method makes three passes over a section counter. Each pass
 * takes computed flags and codes from a DallaRa.Matrimony instance, picks template texts from the
 * Matching table by case number and swaps placeholders for localized names. It then feeds the text
 * line by line through AppendFittedLine and TextLayout.AddFormattedText into the shared
 * PredictionBlock, calling FinishPageAndStart when a line does not fit. Fetched templates arrive
 * through the static DallaRa.GlobalFunction.gPredictionText, so each lookup is read before the
 * next one overwrites it.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the three matching sections in a fixed order: point matching (1), Mars affliction
        /// with remedies (2), and conclusion (3). Each section looks up texts by case number in the
        /// "Matching" table, fills placeholders, and flows the result into PredictionBlock. When
        /// that block runs out of height, the current page is closed and a new one started.
        /// </summary>
        private void BuildMatchingPredictions(double left, double top, double right, double bottom, double scale, double availableHeight)
		{
			// Out targets for the Matrimony calls, each filled by a call before this method reads
			// it. resultCodes is written twice: by CallAshtakootChartPrediction in section 1 and
			// by CallMatchingConclusionCalc in section 3. Which codes it holds therefore depends
			// on the section that is running.
			short[] maleData = default, femaleData = default;
			string[] kootaFlags = default, kootaNames = default;
			string kootaSummary = default;
			short[] resultCodes = default;
			short maleNakshatraFlag = default, femaleNakshatraFlag = default, maleMarsRasiFlag = default, femaleMarsRasiFlag = default;
			byte[] maleMarsData = default, femaleMarsData = default;
			// The column layout is set up before the MixMode check below. An early return from
			// that check still leaves the layout and HeaderTexts changed, but adds nothing to
			// Page.
			SetupColumnLayout(left, top, right, bottom, scale, availableHeight);
			HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("MatchingPredOptNm"), ref LanguageStrings);
			DallaRa.Matrimony matrimony = new DallaRa.Matrimony();
			// In MixMode the report goes ahead only when LeoStarEvaluationData returns true. A
			// false result, or any exception from that call, leaves evaluationBlocked set. The
			// method then returns before any template is fetched or any element is attached.
			if (GlobalState.CalculationMode == "MixMode")
			{
				bool evaluationBlocked = true;
				try
				{
					if (matrimony.LeoStarEvaluationData())
					{
						evaluationBlocked = false;
					}
				}
				catch (Exception)
				{
					evaluationBlocked = true;
				}
				if (evaluationBlocked) return;
			}
			// Runs the Ashtakoot chart calculation once up front. Section 1 then calls
			// CallAshtakootChartPrediction, which writes maleData, femaleData and kootaFlags again
			// before this method reads them.
			matrimony.CallAshtakootChartCalc(out maleData, out femaleData, out kootaFlags, out kootaNames, out kootaSummary);
			// Count of characters that the last AddFormattedText call placed. It is used to cut
			// the printed part off the line being laid out, so any leftover moves to a new page.
			int consumed = 0;
			int section = 1;
			float obtainedMarks = 0f;
			// Holders passed by ref to CallManglikMatchingPrediction, which starts from these zero
			// values. House values are read 1-based through houseNames[house - 1], so a house used
			// in text must be 1 to 12, or the lookup throws IndexOutOfRangeException.
			short maleMarsHouse = 0;
			short maleMarsMoonHouse = 0;
			short femaleMarsHouse = 0;
			short femaleMarsMoonHouse = 0;
			short femaleChalitHouse = 0;
			short maleChalitHouse = 0;
			short malePariharRasi = 0;
			short maleMarsConjunction = 0;
			short maleMarsDignity = 0;
			short maleMarsRetrograde = 0;
			short maleMarsCombust = 0;
			short maleCase8Flag = 0;
			short maleCase9Flag = 0;
			short marksFlag = 0;
			short femalePlanetIn3611 = 0;
			short femaleSaturnIn147812 = 0;
			short femaleRahuIn147812 = 0;
			short maleFifthHouseFlag = 0;
			short femalePariharRasi = 0;
			short femaleMarsConjunction = 0;
			short femaleMarsDignity = 0;
			short femaleMarsRetrograde = 0;
			short femaleMarsCombust = 0;
			short femaleCase21Flag = 0;
			short femaleCase22Flag = 0;
			short malePlanetIn3611 = 0;
			short maleSaturnIn147812 = 0;
			short maleRahuIn147812 = 0;
			short femaleFifthHouseFlag = 0;
			short maleChalitCheckHouse = 0;
			short femaleChalitCheckHouse = 0;
			short maleChalitCancel = 0;
			short femaleChalitCancel = 0;
			// House tables with 13 slots, read by direct index: slot 5, and the planet numbers
			// from femalePlanetIn3611 and malePlanetIn3611. Any index from 1 to 12 is therefore in
			// range.
			short[] maleHouses = new short[13];
			short[] femaleHouses = new short[13];
			short manglikResult = 0;
			short femaleSaturnHouse = 0;
			short maleSaturnHouse = 0;
			short femaleSunKetu = 0;
			short maleSunKetu = 0;
			short maleRahuHouse = 0;
			short femaleRahuHouse = 0;
			short maleRemedyCase = 0;
			short femaleRemedyCase = 0;
			// These are given by the Manglik call but are rebuilt from the cancel and check-house
			// values in the second matching style before they are read.
			short maleChalitShift = 0;
			short femaleChalitShift = 0;
			// Localized name lists split from single resource strings by ExpandTemplateSegments.
			// Result codes index them in two ways: resultCodes[0] to [7] are used from 0, while
			// resultCodes[8] and every house number are used from 1. A code past the end of its
			// list throws IndexOutOfRangeException.
			string[] severityNames = GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("AstroSeverityNm"), ref LanguageStrings);
			string[] reasonNames = GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("AstroReasonNm"), ref LanguageStrings);
			string[] ashtakootResultNames = GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("AstroAshtakootResultNm"), ref LanguageStrings);
			string[] vargaRelationshipNames = GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("AstroVargaRelationshipNm"), ref LanguageStrings);
			string[] houseNames = GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("AstroHouseNm"), ref LanguageStrings);
			// prediction collects one section's text. query, tableName, column and columnValue are
			// the lookup arguments, rebuilt for every fetch. For example, column Text1 with case
			// 35 gives "Select Text1 from [Matching] where [Case]=35".
			string prediction = string.Empty;
			string header = "";
			string query = "";
			string tableName = "Matching";
			string column = "Text1";
			string columnValue = "";
			ResetMeasure();
			
			String[] lines = null;
			string remaining = "";
			// One TextBlock receives every formatted line of the current page. Its height starts
			// at BlockHeight2, the room left in the column, and its width is taken from
			// ContentPanel so justified text wraps at the panel width.
			PredictionFont = Fonts.BodyFont;
			SectionStack = new StackPanel();
			PredictionBlock = new TextBlock();
			PredictionBlock.Height = BlockHeight2;
			PredictionBlock.Width = ContentPanel.Width;
			PredictionBlock.TextWrapping = TextWrapping.Wrap;
			PredictionBlock.TextAlignment = TextAlignment.Justify;
			PredictionBlock.FontWeight = GetFontWeight(Fonts.BodyStyle);
			PredictionBlock.FontStyle = GetFontStyle(Fonts.BodyStyle);
			string fitted;
			// Spacer inline that closes sections 1 and 2. It is recreated after each of those
			// sections.
			TextBlock spacer = new TextBlock();
			// Runs once per section. The break at the bottom stops it after section 3. Page state
			// such as BlockHeight2 and OverflowState carries over from one section to the next.
			while (true)
			{
				// Scratch values for one pass. parts and queryParts are reused for both query
				// building and line splitting.
				byte maleNakshatra, femaleNakshatra;
				int lineIndex;
				string[] boldParts;
				int partIndex, segmentLineIndex, conclusionLineIndex;
				string[] parts;
				object[] queryParts;
				if (section == 1)
				{
					// Reloads chart data, koota flags and result codes for the prediction text. A
					// "*" in kootaFlags[5], [6] or [7] asks for that koota's paragraph.
					matrimony.CallAshtakootChartPrediction(out maleData, out femaleData, out kootaFlags, out resultCodes, out maleNakshatraFlag, out femaleNakshatraFlag);
					// Flag 5 maps to case 35, with severity and reason taken from resultCodes[0]
					// and [1]. Flags 6 and 7 follow the same form with cases 36 and 39 and code
					// pairs [2],[3] and [4],[5]. For example, resultCodes[0] = 2 puts
					// severityNames[2] in place of the severity tag.
					if (kootaFlags[5] == "*")
					{
						column = "Text1";
						parts = new string[5];
						parts[0] = "Select ";
						parts[1] = column;
						parts[2] = " from [";
						parts[3] = tableName;
						parts[4] = "] where [Case]=35";
						query = string.Concat(parts);
						// The lookup leaves its text in gPredictionText, which the next line reads
						// at once. Each paragraph is closed with a CRLF pair so an empty line
						// separates it from the next.
						DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
						prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Severity[Severity(5)]>", severityNames[(int)resultCodes[0]]).Replace("<Reason[Reason(5)]>", reasonNames[(int)resultCodes[1]]), "\r\n\r\n");
					}
					if (kootaFlags[6] == "*")
					{
						column = "Text1";
						parts = new string[5];
						parts[0] = "Select ";
						parts[1] = column;
						parts[2] = " from [";
						parts[3] = tableName;
						parts[4] = "] where [Case]=36";
						query = string.Concat(parts);
						DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
						prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Severity[Severity(6)]>", severityNames[(int)resultCodes[2]]).Replace("<Reason[Reason(6)]>", reasonNames[(int)resultCodes[3]]), "\r\n\r\n");
					}
					if (kootaFlags[7] == "*")
					{
						column = "Text1";
						parts = new string[5];
						parts[0] = "Select ";
						parts[1] = column;
						parts[2] = " from [";
						parts[3] = tableName;
						parts[4] = "] where [Case]=39";
						query = string.Concat(parts);
						DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
						prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Severity[Severity(7)]>", severityNames[(int)resultCodes[4]]).Replace("<Reason[Reason(7)]>", reasonNames[(int)resultCodes[5]]), "\r\n\r\n");
					}
					// Only a value of exactly 1 adds case 40. That paragraph is added as fetched,
					// without placeholder filling.
					if (resultCodes[6] == 1)
					{
						column = "Text1";
						parts = new string[5];
						parts[0] = "Select ";
						parts[1] = column;
						parts[2] = " from [";
						parts[3] = tableName;
						parts[4] = "] where [Case]=40";
						query = string.Concat(parts);
						DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
						prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText, "\r\n\r\n");
					}
					// Style 0 adds nakshatra notes. The number is degree * 3 / 40, floored, plus
					// one. For example, 100 degrees gives 7.5, floor 7, so nakshatra 8. A degree
					// from 0 up to just under 360 gives 1 to 27, which is then read 1-based in
					// NakshatraNames3.
					if (DallaRa.GlobalFunction.ActiveSet.OptMatchingStyle == 0)
					{
						maleNakshatra = (byte)(Math.Floor(DallaRa.GlobalFunction.MaleSet.PlanetDegree[2] * 3.0 / 40.0) + 1.0);
						femaleNakshatra = (byte)(Math.Floor(DallaRa.GlobalFunction.FemaleSet.PlanetDegree[2] * 3.0 / 40.0) + 1.0);
						// Each partner's flag is checked on its own, so both case 37 and case 38
						// can appear, with the male one first.
						if (maleNakshatraFlag > 0 || femaleNakshatraFlag > 0)
						{
							if (maleNakshatraFlag > 0)
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=37";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Nakshatra[MNakshatra(0)]>", NakshatraNames3[maleNakshatra - 1]), "\r\n\r\n");
							}
							if (femaleNakshatraFlag > 0)
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=38";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Nakshatra[FNakshatra(0)]>", NakshatraNames3[femaleNakshatra - 1]), "\r\n\r\n");
							}
						}
					}
					// Case 41 is added on every pass, whatever the flags. It gets no trailing CRLF
					// pair because it ends the section's text. Both varga values are 1-based
					// indexes into VargaNames.
					column = "Text1";
					parts = new string[5];
					parts[0] = "Select ";
					parts[1] = column;
					parts[2] = " from [";
					parts[3] = tableName;
					parts[4] = "] where [Case]=41";
					query = string.Concat(parts);
					DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
					prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Varga[Maledata(8)]>", VargaNames[maleData[8] - 1]).Replace("<Varga[Femaledata(8)]>", VargaNames[femaleData[8] - 1]);
					// This replace runs over all the text collected so far, not only case 41, so
					// the tags are filled wherever an earlier paragraph used them. resultCodes[7]
					// indexes vargaRelationshipNames from 0, while resultCodes[8] is 1-based.
					prediction = prediction.Replace("<VargaRelationship[VargaRelationship(0)]>", vargaRelationshipNames[(int)resultCodes[7]]).Replace("<AshtakootResult[AshtakootResult(0)]>", ashtakootResultNames[resultCodes[8] - 1]);
					// The finished text is written back into the shared gPredictionText, then
					// partner names are substituted by ReplaceNamePlaceholders before layout.
					DallaRa.GlobalFunction.gPredictionText = prediction;
					DallaRa.GlobalFunction.gPredictionText = ReplaceNamePlaceholders(DallaRa.GlobalFunction.gPredictionText);
					// Strips every trailing CRLF pair so the split below yields no empty lines at
					// the end. For example, "A" followed by two CRLF pairs becomes "A".
					while (true)
					{
						if (!DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
						{
							break;
						}
						DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
					}
					string predictionText = DallaRa.GlobalFunction.gPredictionText;
					parts = new string[1];
					parts[0] = "\r\n";
					// Splitting with StringSplitOptions.None keeps the empty entries between
					// paragraphs. For example, A, CRLF, CRLF, B gives the three lines "A", "" and
					// "B".
					lines = predictionText.Split(parts, StringSplitOptions.None);
					for (lineIndex = 0; lineIndex < lines.Length; lineIndex++)
					{
						remaining = lines[lineIndex];
						// Empty lines are laid out only while OverflowState is nonzero. While it
						// is 0 they are skipped. An empty line that is laid out raises
						// EmptyLineCount and hands an empty string to AddFormattedText.
						if (OverflowState != 0 || !(lines[lineIndex] == ""))
						{
							if (remaining.Length == 0)
							{
								EmptyLineCount++;
							}
							// Places one source line, across pages if needed. AppendFittedLine
							// measures the line plus a CRLF against BlockHeight2, returns in
							// fitted the part that fits and may change OverflowState. lines.Length
							// is passed as the line count.
							do
							{
								if (remaining.Length > 0)
								{
									AppendFittedLine(scale * ScaleX, BlockHeight2, string.Concat(remaining, "\r\n"), LineSpacing2, out fitted, ref OverflowState, lines.Length);
								}
								else
								{
									fitted = "";
								}
								// Drops the CRLF added before measuring, so only the line's own
								// text reaches AddFormattedText.
								if (fitted.EndsWith("\r\n"))
								{
									fitted = fitted.Substring(0, fitted.Length - 2);
								}
								string lineText = fitted;
								string fontSource = PredictionFont.Source;
								int sizeIndex = SmallFontSize2;
								double lineHeight = LineSpacing * FontScale;
								parts = new string[2];
								parts[0] = DallaRa.GlobalFunction.MaleSet.Name;
								parts[1] = DallaRa.GlobalFunction.FemaleSet.Name;
								// AddFormattedText writes the line into PredictionBlock, setting
								// both partners' names in the name font and colours. It returns
								// how many characters it used, which are cut from "remaining" so
								// any leftover goes on the next page.
								consumed = TextLayout.AddFormattedText(lineText, fontSource, sizeIndex, lineHeight, parts, Fonts.NameFont.Source, GlobalState.DefaultScheme.PrimaryBrushColor, GlobalState.DefaultScheme.SecondaryBrushColor, ChartType, PredictionBlock);
								remaining = remaining.Substring(consumed);
								// The line is finished once nothing remains, unless OverflowState
								// is 100 and this is not the last line. In that case a new page is
								// started even though the line fit, and the do-while then ends
								// because remaining is empty.
								if (remaining.Length <= 0 && (OverflowState != 100 || lineIndex >= lines.Length - 1))
								{
									break;
								}
								// Otherwise the page is full. The next page gets the whole
								// PrintableHeight, BlockHeight2 is reset to it, and the loop tries
								// the leftover text again there.
								availableHeight = PrintableHeight;
								BlockHeight2 = availableHeight;
								FinishPageAndStart(left, 0.0, 0.0, 0.0, scale, availableHeight);
							} while (remaining.Length > 0);
						}
					}
					// Closes section 1 with an empty inline TextBlock, sized 6 times FontScale
					// with half the normal line height, as a small gap before section 2.
					// EmptyLineCount is raised to account for it.
					EmptyLineCount++;
					fitted = "";
					spacer = new TextBlock();
					spacer.FontSize = 6.0 * FontScale;
					spacer.Text = fitted;
					spacer.LineHeight = LineSpacing * FontScale / 2.0;
					spacer.Width = ContentPanel.Width;
					PredictionBlock.Inlines.Add(spacer);
				}
				else if (section == 2)
				{
					// One call returns every Manglik input for both partners: marks, rasi flags
					// and Mars data come back as out values, the rest by ref. Its return value,
					// manglikResult, later picks between the two halves of case 46.
					manglikResult = matrimony.CallManglikMatchingPrediction(out obtainedMarks, out maleMarsRasiFlag, out maleMarsData, out femaleMarsRasiFlag, out femaleMarsData, ref maleMarsHouse, ref maleRemedyCase,
						ref femaleMarsHouse, ref femaleRemedyCase, ref maleMarsMoonHouse, ref maleChalitCancel, ref maleChalitCheckHouse, ref maleChalitHouse, ref femaleMarsMoonHouse, ref femaleChalitCancel, ref femaleChalitCheckHouse, ref femaleChalitHouse, ref femaleSunKetu,
						ref femaleSaturnHouse, ref femaleRahuHouse, ref maleSunKetu, ref maleSaturnHouse, ref maleRahuHouse, ref malePariharRasi, ref maleMarsConjunction, ref maleMarsDignity, ref maleMarsRetrograde, ref maleMarsCombust, ref maleCase8Flag, ref maleCase9Flag, ref marksFlag, ref femalePlanetIn3611,
						ref femaleSaturnIn147812, ref femaleRahuIn147812, ref maleFifthHouseFlag, ref femalePariharRasi, ref femaleMarsConjunction, ref femaleMarsDignity, ref femaleMarsRetrograde, ref femaleMarsCombust, ref femaleCase21Flag, ref femaleCase22Flag, ref malePlanetIn3611, ref maleSaturnIn147812,
						ref maleRahuIn147812, ref femaleFifthHouseFlag, ref maleHouses, ref femaleHouses, ref maleChalitShift, ref femaleChalitShift);
					// prediction is cleared so the section 1 text, already laid out, is not
					// printed again.
					prediction = string.Empty;
					// Style 0 builds one paragraph per condition from fixed case numbers. Any
					// other style uses the matrix of cases 51 to 76 further down.
					if (DallaRa.GlobalFunction.ActiveSet.OptMatchingStyle == 0)
					{
						// Houses 1, 4, 7, 8 and 12 choose case 42, and any other house chooses
						// case 43. Both fill the same tag with houseNames[maleMarsHouse - 1], so
						// Mars in house 7 shows houseNames[6].
						if (maleMarsHouse == 1 || maleMarsHouse == 4 || maleMarsHouse == 7 || maleMarsHouse == 8 || maleMarsHouse == 12)
						{
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=42";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse - 1]), "\r\n\r\n");
						}
						else
						{
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=43";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse - 1]), "\r\n\r\n");
						}
						// The remedy value is used directly as the Case key for both columns. For
						// example, maleRemedyCase 2 fetches Text and then Text1 of case 2. The
						// object array lets string.Concat turn the short value into text.
						if (maleRemedyCase > 0)
						{
							column = "Text";
							queryParts = new object[6];
							queryParts[0] = "Select ";
							queryParts[1] = column;
							queryParts[2] = " from [";
							queryParts[3] = tableName;
							queryParts[4] = "] where [Case]=";
							queryParts[5] = maleRemedyCase;
							query = string.Concat(queryParts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse - 1]);
							// Text is a lead line. A line break follows it only when it holds more
							// than one character, so an empty or one-character lead adds no gap.
							// Every Text/Text1 pair below uses the same rule.
							if(DallaRa.GlobalFunction.gPredictionText.Length >1 ) prediction +="\r\n";
							column = "Text1";
							queryParts = new object[6];
							queryParts[0] = "Select ";
							queryParts[1] = column;
							queryParts[2] = " from [";
							queryParts[3] = tableName;
							queryParts[4] = "] where [Case]=";
							queryParts[5] = maleRemedyCase;
							query = string.Concat(queryParts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse - 1]);
							
							// This replace covers everything built so far. It needs
							// malePariharRasi from 1 to 12 whenever a remedy case is set, because
							// RasiNames is read 1-based.
							prediction = string.Concat(prediction.Replace("<Rasi[MPariharRasi(0)]>", RasiNames[malePariharRasi - 1]), "\r\n\r\n");
						}
						// Cases 4 to 9 each print a Text lead and a Text1 body for one male
						// condition. Case 4 fills its house tag from maleHouses[5], read 1-based
						// in houseNames.
						if (maleFifthHouseFlag > 0)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=4";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=4";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Position[MHouse(5)]>", houseNames[maleHouses[5] - 1]), "\r\n\r\n");
						}
						// Case 5 carries conditional blocks. The text before the first "<IF(" is
						// kept. Then, for each flag that is set, the body between that flag's
						// marker and the next "<ENDIF>" is added, and the markers themselves are
						// never printed.
						if (maleMarsRetrograde > 0 || maleMarsCombust > 0 || maleMarsDignity == 7)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=5";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=5";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							// Needs at least one "<IF(" in the Text1 template. If IndexOf returned
							// -1, Substring would throw ArgumentOutOfRangeException.
							prediction += DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF("));
							DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF("));
							fitted = "";
							// The offsets 19, 20 and 22 are the lengths of the retrograde, combust
							// and dignity-7 markers, so each body starts right after its marker.
							// After a used block, the text is moved on to the next marker, so the
							// template must list the three markers in that order.
							if (maleMarsRetrograde > 0)
							{
								fitted = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF(MMRetrog(0)>0)>") + 19);
								prediction += fitted.Substring(0, fitted.IndexOf("<ENDIF>"));
								DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF(MMCombust(0)>0)>"));
							}
							if (maleMarsCombust > 0)
							{
								fitted = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF(MMCombust(0)>0)>") + 20);
								prediction += fitted.Substring(0, fitted.IndexOf("<ENDIF>"));
								DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF(MMExaownDeb(0)=7)>"));
							}
							// For example, with "Intro " followed by the three blocks holding R, C
							// and D, and with retrograde and dignity 7 set, the result is "Intro
							// RD".
							if (maleMarsDignity == 7)
							{
								fitted = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF(MMExaownDeb(0)=7)>") + 22);
								prediction += fitted.Substring(0, fitted.IndexOf("<ENDIF>"));
							}
							prediction += "\r\n\r\n";
						}
						// Case 6 uses the same block scheme for dignity 1 and 3, each marker being
						// 22 characters long. With dignity 3 alone, its marker is found from the
						// start of the conditional text.
						if (maleMarsDignity == 1 || maleMarsDignity == 3)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=6";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=6";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF("));
							DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF("));
							fitted = "";
							if (maleMarsDignity == 1)
							{
								fitted = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF(MMExaownDeb(0)=1)>") + 22);
								prediction += fitted.Substring(0, fitted.IndexOf("<ENDIF>"));
								DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF(MMExaownDeb(0)=3)>"));
							}
							if (maleMarsDignity == 3)
							{
								fitted = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF(MMExaownDeb(0)=3)>") + 22);
								prediction += fitted.Substring(0, fitted.IndexOf("<ENDIF>"));
							}
							prediction += "\r\n\r\n";
						}
						// maleMarsConjunction is a planet number used directly as the PlanetNames
						// index.
						if (maleMarsConjunction > 0)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=7";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=7";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Planet[MMYuti(0)]>", PlanetNames[(int)maleMarsConjunction]), "\r\n\r\n");
						}
						// Cases 8 and 9 are added as fetched, with no placeholder filling.
						if (maleCase8Flag > 0)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=8";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=8";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText, "\r\n\r\n");
						}
						if (maleCase9Flag > 0)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=9";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=9";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText, "\r\n\r\n");
						}
						// The female part mirrors the male one, using cases 44/45 and 17 to 22 in
						// place of 42/43 and 4 to 9, with the same 1, 4, 7, 8, 12 house set.
						if (femaleMarsHouse == 1 || femaleMarsHouse == 4 || femaleMarsHouse == 7 || femaleMarsHouse == 8 || femaleMarsHouse == 12)
						{
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=44";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse - 1]), "\r\n\r\n");
						}
						else
						{
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=45";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse - 1]), "\r\n\r\n");
						}
						// With RemedyStyle 0 the female remedy value is raised by 13 before both
						// lookups, so remedy 3 reads case 16. Otherwise it is used as given.
						if (femaleRemedyCase > 0)
						{
							if (RemedyStyle == 0)
							{
								femaleRemedyCase += 13;
							}
							column = "Text";
							queryParts = new object[6];
							queryParts[0] = "Select ";
							queryParts[1] = column;
							queryParts[2] = " from [";
							queryParts[3] = tableName;
							queryParts[4] = "] where [Case]=";
							queryParts[5] = femaleRemedyCase;
							query = string.Concat(queryParts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse - 1]);
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							queryParts = new object[6];
							queryParts[0] = "Select ";
							queryParts[1] = column;
							queryParts[2] = " from [";
							queryParts[3] = tableName;
							queryParts[4] = "] where [Case]=";
							queryParts[5] = femaleRemedyCase;
							query = string.Concat(queryParts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							// One trailing CRLF is removed from the Text1 body, so the paragraph
							// ends with just the CRLF pair appended after the rasi replace.
							if(DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
							 DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
					        prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse - 1]);
							prediction = string.Concat(prediction.Replace("<Rasi[FPariharRasi(0)]>", RasiNames[femalePariharRasi - 1]), "\r\n\r\n");
						}
						if (femaleFifthHouseFlag > 0)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=17";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=17";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Position[FHouse(5)]>", houseNames[femaleHouses[5] - 1]), "\r\n\r\n");
						}
						if (femaleMarsRetrograde > 0 || femaleMarsCombust > 0 || femaleMarsDignity == 7)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=18";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=18";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF("));
							DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF("));
							fitted = "";
							if (femaleMarsRetrograde > 0)
							{
								fitted = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF(FMRetrog(0)>0)>") + 19);
								prediction += fitted.Substring(0, fitted.IndexOf("<ENDIF>"));
								DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF(FMCombust(0)>0)>"));
							}
							if (femaleMarsCombust > 0)
							{
								fitted = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF(FMCombust(0)>0)>") + 20);
								prediction += fitted.Substring(0, fitted.IndexOf("<ENDIF>"));
								DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF(FMExaownDeb(0)=7)>"));
							}
							if (femaleMarsDignity == 7)
							{
								fitted = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF(FMExaownDeb(0)=7)>") + 22);
								prediction += fitted.Substring(0, fitted.IndexOf("<ENDIF>"));
							}
							prediction += "\r\n\r\n";
						}
						if (femaleMarsDignity == 1 || femaleMarsDignity == 3)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=19";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=19";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF("));
							DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF("));
							fitted = "";
							if (femaleMarsDignity == 1)
							{
								fitted = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF(FMExaownDeb(0)=1)>") + 22);
								prediction += fitted.Substring(0, fitted.IndexOf("<ENDIF>"));
								DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF(FMExaownDeb(0)=3)>"));
							}
							if (femaleMarsDignity == 3)
							{
								fitted = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<IF(FMExaownDeb(0)=3)>") + 22);
								prediction += fitted.Substring(0, fitted.IndexOf("<ENDIF>"));
							}
							prediction += "\r\n\r\n";
						}
						if (femaleMarsConjunction > 0)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=20";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=20";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Planet[FMYuti(0)]>", PlanetNames[(int)femaleMarsConjunction]), "\r\n\r\n");
						}
						if (femaleCase21Flag > 0)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=21";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=21";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText, "\r\n\r\n");
						}
						if (femaleCase22Flag > 0)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=22";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=22";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText, "\r\n\r\n");
						}
						// marksFlag adds case 12 with obtainedMarks. float.ToString follows the
						// current culture, so 18.5 may print as "18.5" or "18,5".
						if (marksFlag > 0)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=12";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=12";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<MarksObtained(8)>", obtainedMarks.ToString()), "\r\n\r\n");
						}
						// The Rahu and Saturn values from the Manglik call are house numbers, read
						// 1-based in houseNames. Cases 10 and 11 serve the female chart, and 23
						// and 24 the male chart.
						if (femaleRahuIn147812 > 0)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=10";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=10";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Position[RinF147812(0)]>", houseNames[femaleRahuIn147812 - 1]), "\r\n\r\n");
						}
						if (femaleSaturnIn147812 > 0)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=11";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=11";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Position[SinF147812(0)]>", houseNames[femaleSaturnIn147812 - 1]), "\r\n\r\n");
						}
						// femalePlanetIn3611 is used twice: as the PlanetNames index, and as the
						// index into femaleHouses, whose value, read 1-based, picks the house
						// name. For example, planet 4 in house 6 gives PlanetNames[4] and
						// houseNames[5].
						if (femalePlanetIn3611 > 0)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=13";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=13";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Planet[PinF3611(0)]>", PlanetNames[(int)femalePlanetIn3611]).Replace("<Position[FHouse[PinF3611(0)]>", houseNames[femaleHouses[(int)femalePlanetIn3611] - 1]), "\r\n\r\n");
						}
						if (maleRahuIn147812 > 0)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=23";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=23";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Position[RinM147812(0)]>", houseNames[maleRahuIn147812 - 1]), "\r\n\r\n");
						}
						if (maleSaturnIn147812 > 0)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=24";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=24";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Position[SinM147812(0)]>", houseNames[maleSaturnIn147812 - 1]), "\r\n\r\n");
						}
						// Male counterpart of case 13, using case 26. The planet indexes
						// PlanetNames, and its entry in maleHouses supplies the house name.
						if (malePlanetIn3611 > 0)
						{
							column = "Text";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=26";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText;
							if (DallaRa.GlobalFunction.gPredictionText.Length > 1) prediction += "\r\n";
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=26";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = string.Concat(prediction, DallaRa.GlobalFunction.gPredictionText.Replace("<Planet[PinM3611(0)]>", PlanetNames[(int)malePlanetIn3611]).Replace("<Position[FHouse[PinM3611(0)]]>", houseNames[maleHouses[(int)malePlanetIn3611] - 1]), "\r\n\r\n");
						}
						// Case 46 ends the style-0 text. Its Text1 holds two alternatives split by
						// "<ELSE>". manglikResult 0 keeps the part before it, with the opening IF
						// tag removed. Any other result keeps the part after it, with "<ENDIF>"
						// removed. For example, IF-tag, X, ELSE, Y, ENDIF gives X or Y.
						column = "Text1";
						parts = new string[5];
						parts[0] = "Select ";
						parts[1] = column;
						parts[2] = " from [";
						parts[3] = tableName;
						parts[4] = "] where [Case]=46";
						query = string.Concat(parts);
						DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
						if (manglikResult == 0)
						{
							DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Replace("<IF(<Flag1=0>)>", "");
							// If "<ELSE>" is missing, IndexOf returns -1 and Substring throws, so
							// the template must contain it.
							prediction += DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.IndexOf("<ELSE>"));
						}
						else
						{
							prediction += DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<ELSE>") + 6).Replace("<ENDIF>", "");
						}
						prediction += "\r\n\r\n";
					}
					else if (DallaRa.GlobalFunction.ActiveSet.OptMatchingStyle != 0)
					{
						// In the other style the male text is one of four cases, depending on
						// whether maleMarsHouse and maleMarsMoonHouse are in 1, 4, 7, 8 or 12.
						// Both in the set give 51, only the first gives 53, only the second gives
						// 54, and neither gives 52. Assignment here starts prediction afresh.
						if (maleMarsHouse == 1 || maleMarsHouse == 4 || maleMarsHouse == 7 || maleMarsHouse == 8 || maleMarsHouse == 12)
						{
							if (maleMarsMoonHouse == 1 || maleMarsMoonHouse == 4 || maleMarsMoonHouse == 7 || maleMarsMoonHouse == 8 || maleMarsMoonHouse == 12)
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=51";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction = DallaRa.GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse - 1]);
							}
							else
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=53";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction = DallaRa.GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse - 1]);
							}
						}
						else if (maleMarsMoonHouse == 1 || maleMarsMoonHouse == 4 || maleMarsMoonHouse == 7 || maleMarsMoonHouse == 8 || maleMarsMoonHouse == 12)
						{
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=54";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = DallaRa.GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse - 1]);
						}
						else
						{
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=52";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction = DallaRa.GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse - 1]);
						}
						// The chalit tag in this paragraph is filled from maleMarsMoonHouse, so
						// that value must be 1 to 12 whenever the paragraph uses the tag.
						prediction = prediction.Replace("<Position[MMovesinChalit(0)]>", houseNames[maleMarsMoonHouse - 1]);
						prediction += "\r\n\r\n";
						// The shift returned by the Manglik call is replaced. It becomes
						// maleChalitHouse only when the cancel value is 0 and the check house is
						// 1, 4, 7, 8 or 12, and 0 otherwise. For example, cancel 0, check house 8
						// and chalit house 9 give a shift of 9.
						maleChalitShift = 0;
						if (maleChalitCancel == 0 && (maleChalitCheckHouse == 1 || maleChalitCheckHouse == 4 || maleChalitCheckHouse == 7 || maleChalitCheckHouse == 8 || maleChalitCheckHouse == 12))
						{
							maleChalitShift = maleChalitHouse;
						}
						// Rasi flag 1 prints case 55, with the rasi from maleMarsData[3] read
						// 1-based, followed in the same paragraph by case 56 when a shift is set.
						// Without the flag, a shift alone prints case 57.
						if (maleMarsRasiFlag == 1)
						{
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=55";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Rasi[MMarsRasi(0)]>", RasiNames[maleMarsData[3] - 1]);
							if (maleChalitShift > 0)
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=56";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[MMovesinChalit(0)]>", houseNames[maleChalitHouse - 1]);
							}
							prediction += "\r\n\r\n";
						}
						else if (maleChalitShift > 0)
						{
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=57";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[MMovesinChalit(0)]>", houseNames[maleChalitHouse - 1]);
							prediction += "\r\n\r\n";
						}
						// Female matrix over the same house set: both values in the set give 58,
						// only femaleMarsHouse gives 60, only femaleMarsMoonHouse gives 61, and
						// neither gives 59.
						if (femaleMarsHouse == 1 || femaleMarsHouse == 4 || femaleMarsHouse == 7 || femaleMarsHouse == 8 || femaleMarsHouse == 12)
						{
							if (femaleMarsMoonHouse == 1 || femaleMarsMoonHouse == 4 || femaleMarsMoonHouse == 7 || femaleMarsMoonHouse == 8 || femaleMarsMoonHouse == 12)
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=58";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse - 1]);
							}
							else
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=60";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse - 1]);
							}
						}
						else if (femaleMarsMoonHouse == 1 || femaleMarsMoonHouse == 4 || femaleMarsMoonHouse == 7 || femaleMarsMoonHouse == 8 || femaleMarsMoonHouse == 12)
						{
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=61";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse - 1]);
						}
						else
						{
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=59";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse - 1]);
						}
						// This replace runs over the whole text, the male paragraphs included. It
						// reads femaleMarsMoonHouse 1-based.
						prediction = prediction.Replace("<Position[FMarsHouseMoon(0)]>", houseNames[femaleMarsMoonHouse - 1]);
						prediction += "\r\n\r\n";
						// Same shift rule as for the male chart, built from femaleChalitCancel,
						// femaleChalitCheckHouse and femaleChalitHouse.
						femaleChalitShift = 0;
						if (femaleChalitCancel == 0 && (femaleChalitCheckHouse == 1 || femaleChalitCheckHouse == 4 || femaleChalitCheckHouse == 7 || femaleChalitCheckHouse == 8 || femaleChalitCheckHouse == 12))
						{
							femaleChalitShift = femaleChalitHouse;
						}
						// Female rasi and chalit paragraphs, using cases 62, 63 and 64 with the
						// same structure as 55, 56 and 57.
						if (femaleMarsRasiFlag == 1)
						{
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=62";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Rasi[FMarsRasi(0)]>", RasiNames[femaleMarsData[3] - 1]);
							if (femaleChalitShift > 0)
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=63";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[FMovesinChalit(0)]>", houseNames[femaleChalitHouse - 1]);
							}
							prediction += "\r\n\r\n";
						}
						else if (femaleChalitShift > 0)
						{
							column = "Text1";
							parts = new string[5];
							parts[0] = "Select ";
							parts[1] = column;
							parts[2] = " from [";
							parts[3] = tableName;
							parts[4] = "] where [Case]=64";
							query = string.Concat(parts);
							DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
							prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[FMovesinChalit(0)]>", houseNames[femaleChalitHouse - 1]);
							prediction += "\r\n\r\n";
						}
						// Only the first nonzero value among femaleSunKetu, femaleSaturnHouse,
						// femaleRahuHouse, maleSunKetu, maleSaturnHouse and maleRahuHouse, in that
						// order, adds a paragraph. A female value picks its case by the male Mars
						// house, and a male value by the female Mars house. For example,
						// femaleSunKetu with male Mars in house 7 gives case 65, and in house 5
						// gives case 66.
						if (femaleSunKetu > 0)
						{
							if (maleMarsHouse == 1 || maleMarsHouse == 4 || maleMarsHouse == 7 || maleMarsHouse == 8 || maleMarsHouse == 12)
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=65";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse - 1]);
							}
							else
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=66";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse - 1]);
							}
							// The planet value indexes PlanetNames directly. As with the other
							// cross-partner paragraphs, no CRLF pair follows, so case 46 runs on
							// in the same paragraph.
							prediction = prediction.Replace("<Planet[FSunKet(0)]>", PlanetNames[(int)femaleSunKetu]);
						}
						else if (femaleSaturnHouse > 0)
						{
							if (maleMarsHouse == 1 || maleMarsHouse == 4 || maleMarsHouse == 7 || maleMarsHouse == 8 || maleMarsHouse == 12)
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=67";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse - 1]);
							}
							else
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=68";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse - 1]);
							}
							prediction = prediction.Replace("<Position[FSaturn(0)]>", houseNames[(int)femaleSaturnHouse]);
						}
						else if (femaleRahuHouse > 0)
						{
							if (maleMarsHouse == 1 || maleMarsHouse == 4 || maleMarsHouse == 7 || maleMarsHouse == 8 || maleMarsHouse == 12)
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=69";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse - 1]);
							}
							else
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=70";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse - 1]);
							}
							prediction = prediction.Replace("<Position[FRahu(0)]>", houseNames[(int)femaleRahuHouse]);
						}
						else if (maleSunKetu > 0)
						{
							if (femaleMarsHouse == 1 || femaleMarsHouse == 4 || femaleMarsHouse == 7 || femaleMarsHouse == 8 || femaleMarsHouse == 12)
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=71";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse - 1]);
							}
							else
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=72";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse - 1]);
							}
							prediction = prediction.Replace("<Planet[MSunKet(0)]>", PlanetNames[(int)maleSunKetu]);
						}
						else if (maleSaturnHouse > 0)
						{
							if (femaleMarsHouse == 1 || femaleMarsHouse == 4 || femaleMarsHouse == 7 || femaleMarsHouse == 8 || femaleMarsHouse == 12)
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=73";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse - 1]);
							}
							else
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=74";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse - 1]);
							}
							prediction = prediction.Replace("<Position[MSaturn(0)]>", houseNames[(int)maleSaturnHouse]);
						}
						else if (maleRahuHouse > 0)
						{
							if (femaleMarsHouse == 1 || femaleMarsHouse == 4 || femaleMarsHouse == 7 || femaleMarsHouse == 8 || femaleMarsHouse == 12)
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=75";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse - 1]);
							}
							else
							{
								column = "Text1";
								parts = new string[5];
								parts[0] = "Select ";
								parts[1] = column;
								parts[2] = " from [";
								parts[3] = tableName;
								parts[4] = "] where [Case]=76";
								query = string.Concat(parts);
								DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
								prediction += DallaRa.GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse - 1]);
							}
							prediction = prediction.Replace("<Position[MRahu(0)]>", houseNames[(int)maleRahuHouse]);
						}
						// Same case 46 choice as in style 0. No blank line is added after it,
						// since the trim below would remove trailing CRLF pairs anyway.
						column = "Text1";
						parts = new string[5];
						parts[0] = "Select ";
						parts[1] = column;
						parts[2] = " from [";
						parts[3] = tableName;
						parts[4] = "] where [Case]=46";
						query = string.Concat(parts);
						DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
						if (manglikResult == 0)
						{
							DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Replace("<IF(<Flag1=0>)>", "");
							prediction += DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.IndexOf("<ELSE>"));
						} 
						else
						{
							prediction += DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("<ELSE>") + 6).Replace("<ENDIF>", "");
						}
					}
					// Removes trailing CRLF pairs so that no segment split below ends in empty
					// lines.
					while (true)
					{
						if (!prediction.EndsWith("\r\n"))
						{
							break;
						}
						prediction = prediction.Substring(0, prediction.Length - 2);
					}
					DallaRa.GlobalFunction.gPredictionText = prediction;
					DallaRa.GlobalFunction.gPredictionText = ReplaceNamePlaceholders(DallaRa.GlobalFunction.gPredictionText);
					// Section 2 prints a centred heading taken from the Matching table's header
					// with index 1 before its text. Section 3 uses index 2.
					header = DallaRa.GlobalFunction.GetTable_Header(tableName, "Text1", ChartType, 1);
					AddCenteredSection(header, scale * ScaleX, Fonts.HeadingFont, left, 0.0, scale, availableHeight);
					string predictionText = DallaRa.GlobalFunction.gPredictionText;
					parts = new string[1];
					parts[0] = "<Bold>";
					// The text is cut at each "<Bold>" marker, and the markers are dropped. Each
					// non-empty piece is then split into lines and laid out like section 1, so a
					// marker at the very start only yields an empty first piece, which is skipped.
					boldParts = predictionText.Split(parts, StringSplitOptions.None);
					for (partIndex = 0; partIndex < boldParts.Length; partIndex++)
					{
						if (!(boldParts[partIndex] == ""))
						{
							string segment = boldParts[partIndex];
							parts = new string[1];
							parts[0] = "\r\n";
							lines = segment.Split(parts, StringSplitOptions.None);
							for (segmentLineIndex = 0; segmentLineIndex < lines.Length; segmentLineIndex++)
							{
								remaining = lines[segmentLineIndex];
								if (OverflowState != 0 || !(lines[segmentLineIndex] == ""))
								{
									// The last line of a segment is skipped when it is empty, as
									// happens when a segment ends with a CRLF right before a
									// "<Bold>" marker.
									if (segmentLineIndex != lines.Length - 1 || !(lines[segmentLineIndex] == ""))
									{
										if (remaining.Length == 0)
										{
											EmptyLineCount++;
										}
										// A line carrying a Font tag becomes a heading through
										// AddHeading instead of going through the fitting loop.
										// The opening tag with the space after it, and the closing
										// tag, are removed first. This line is not split across
										// pages here.
										if (lines[segmentLineIndex].Contains("<Font>") || lines[segmentLineIndex].Contains("</Font>"))
										{
											remaining = remaining.Replace("<Font> ", "").Replace("</Font>", "");
											AddHeading(remaining, scale * ScaleX, left, right, scale, availableHeight);
										}
										else
										{
											// Same page-splitting loop as in section 1, including
											// the forced page break when OverflowState is 100
											// before the last line.
											do
											{
												if (remaining.Length > 0)
												{
													AppendFittedLine(scale * ScaleX, BlockHeight2, string.Concat(remaining, "\r\n"), LineSpacing2, out fitted, ref OverflowState, lines.Length);
												}
												else
												{
													fitted = "";
												}
												if (fitted.EndsWith("\r\n"))
												{
													fitted = fitted.Substring(0, fitted.Length - 2);
												}
												string lineText = fitted;
												string fontSource = PredictionFont.Source;
												int sizeIndex = SmallFontSize2;
												double lineHeight = LineSpacing * FontScale;
												parts = new string[2];
												parts[0] = DallaRa.GlobalFunction.MaleSet.Name;
												parts[1] = DallaRa.GlobalFunction.FemaleSet.Name;
												consumed = TextLayout.AddFormattedText(lineText, fontSource, sizeIndex, lineHeight, parts, Fonts.NameFont.Source, GlobalState.DefaultScheme.PrimaryBrushColor, GlobalState.DefaultScheme.SecondaryBrushColor, ChartType, PredictionBlock);
												remaining = remaining.Substring(consumed);
												if (remaining.Length <= 0 && (OverflowState != 100 || segmentLineIndex >= lines.Length - 1))
												{
													break;
												}
												availableHeight = PrintableHeight;
												BlockHeight2 = availableHeight;
												FinishPageAndStart(left, 0.0, 0.0, 0.0, scale, availableHeight);
											} while (remaining.Length > 0);
										}
									}
								}
							}
						}
					}
					// Closes section 2 with the same small empty inline spacer used after section
					// 1.
					EmptyLineCount++;
					fitted = "";
					spacer = new TextBlock();
					spacer.FontSize = 6.0 * FontScale;
					spacer.Text = fitted;
					spacer.LineHeight = LineSpacing * FontScale / 2.0;
					spacer.Width = ContentPanel.Width;
					PredictionBlock.Inlines.Add(spacer);
				}
				else if (section == 3)
				{
					// The conclusion reloads manglikResult, resultCodes and obtainedMarks from
					// CallMatchingConclusionCalc, replacing the values used by sections 1 and 2.
					header = DallaRa.GlobalFunction.GetTable_Header(tableName, "Text1", ChartType, 2);
					AddCenteredSection(header, scale * ScaleX, Fonts.HeadingFont, left, 0.0, scale, availableHeight);
					matrimony.CallMatchingConclusionCalc(out manglikResult, out resultCodes, out obtainedMarks);
					prediction = string.Empty;
					// resultCodes[8] compared with 4, together with manglikResult, picks one of
					// four cases: 4 with 1 gives 47, below 4 with 0 gives 48, below 4 with 1 gives
					// 49, and 4 with 0 gives 50. Any other pair leaves prediction empty. That
					// splits into one empty line, which is not printed while OverflowState is 0.
					if (resultCodes[8] == 4 && manglikResult == 1)
					{
						column = "Text1";
						parts = new string[5];
						parts[0] = "Select ";
						parts[1] = column;
						parts[2] = " from [";
						parts[3] = tableName;
						parts[4] = "] where [Case]=47";
						query = string.Concat(parts);
						DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
						prediction += DallaRa.GlobalFunction.gPredictionText;
					}
					else if (resultCodes[8] < 4 && manglikResult == 0)
					{
						column = "Text1";
						parts = new string[5];
						parts[0] = "Select ";
						parts[1] = column;
						parts[2] = " from [";
						parts[3] = tableName;
						parts[4] = "] where [Case]=48";
						query = string.Concat(parts);
						DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
						prediction += DallaRa.GlobalFunction.gPredictionText;
					}
					else if (resultCodes[8] < 4 && manglikResult == 1)
					{
						column = "Text1";
						parts = new string[5];
						parts[0] = "Select ";
						parts[1] = column;
						parts[2] = " from [";
						parts[3] = tableName;
						parts[4] = "] where [Case]=49";
						query = string.Concat(parts);
						DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
						prediction += DallaRa.GlobalFunction.gPredictionText;
					}
					else if (resultCodes[8] == 4 && manglikResult == 0)
					{
						column = "Text1";
						parts = new string[5];
						parts[0] = "Select ";
						parts[1] = column;
						parts[2] = " from [";
						parts[3] = tableName;
						parts[4] = "] where [Case]=50";
						query = string.Concat(parts);
						DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, column, ref columnValue, ChartType);
						prediction += DallaRa.GlobalFunction.gPredictionText;
					}
					// Strips trailing CRLF pairs before the conclusion is split into lines.
					while (true)
					{
						if (!prediction.EndsWith("\r\n"))
						{
							break;
						}
						prediction = prediction.Substring(0, prediction.Length - 2);
					}
					DallaRa.GlobalFunction.gPredictionText = prediction;
					DallaRa.GlobalFunction.gPredictionText = ReplaceNamePlaceholders(DallaRa.GlobalFunction.gPredictionText);
					string predictionText = DallaRa.GlobalFunction.gPredictionText;
					parts = new string[1];
					parts[0] = "\r\n";
					lines = predictionText.Split(parts, StringSplitOptions.None);
					// Same line fitting as in section 1, with no bold splitting and no spacer
					// after the last line.
					for (conclusionLineIndex = 0; conclusionLineIndex < lines.Length; conclusionLineIndex++)
					{
						remaining = lines[conclusionLineIndex];
						if (OverflowState != 0 || !(lines[conclusionLineIndex] == ""))
						{
							if (remaining.Length == 0)
							{
								EmptyLineCount++;
							}
							do
							{
								if (remaining.Length > 0)
								{
									AppendFittedLine(scale * ScaleX, BlockHeight2, string.Concat(remaining, "\r\n"), LineSpacing2, out fitted, ref OverflowState, lines.Length);
								}
								else
								{
									fitted = "";
								}
								if (fitted.EndsWith("\r\n"))
								{
									fitted = fitted.Substring(0, fitted.Length - 2);
								}
								string lineText = fitted;
								string fontSource = PredictionFont.Source;
								int sizeIndex = SmallFontSize2;
								double lineHeight = LineSpacing * FontScale;
								parts = new string[2];
								parts[0] = DallaRa.GlobalFunction.MaleSet.Name;
								parts[1] = DallaRa.GlobalFunction.FemaleSet.Name;
								consumed = TextLayout.AddFormattedText(lineText, fontSource, sizeIndex, lineHeight, parts, Fonts.NameFont.Source, GlobalState.DefaultScheme.PrimaryBrushColor, GlobalState.DefaultScheme.SecondaryBrushColor, ChartType, PredictionBlock);
								remaining = remaining.Substring(consumed);
								if (remaining.Length <= 0 && (OverflowState != 100 || conclusionLineIndex >= lines.Length - 1))
								{
									break;
								}
								availableHeight = PrintableHeight;
								BlockHeight2 = availableHeight;
								FinishPageAndStart(left, 0.0, 0.0, 0.0, scale, availableHeight);
							} while (remaining.Length > 0);
						}
					}
				}
				// Ends after the conclusion. Otherwise the next section runs in the same loop,
				// starting from the page state the previous one left behind.
				if (section >= 3) break;
				section++;
			}
            
			// After all sections, the block in use at the end is attached through SectionStack and
			// ContentPanel to Page. These three adds run once per call.
			SectionStack.Children.Add(PredictionBlock);
			ContentPanel.Children.Add(SectionStack);
			Page.Children.Add(ContentPanel);
		}
    }
}
