/*
 * Builds the printed marriage-matching report for the LeoPrinting control. A DallaRa.Matrimony
 * object supplies the computed matching values. For each case that applies, prose is looked up in
 * the Matching table with DallaRa.GlobalFunction.GetUserPredictionWithColumnName, and its
 * placeholders are filled from name arrays built from language resources. Every lookup's text is
 * read back from the shared DallaRa.GlobalFunction.gPredictionText, so each result is appended to
 * predictionText before the next lookup replaces it. Each section's text is split into lines,
 * fitted against the block height and laid out into one PredictionBlock, with FinishPageAndStart
 * starting a new page when a line is not fully used. Only after the last section is that block
 * attached to SectionStack, ContentPanel and Page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Data.SQLite;
using System.Data.OleDb;
using System.Data;

using System.Text;


using Microsoft.Win32;
using Microsoft.VisualBasic;

using System.Drawing;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Windows.Media.Effects;

using System.Drawing.Printing;

using Horoscope;
using System.Data.SqlClient;
 
namespace Horoscope {
    public sealed partial class LeoPrinting : UserControl {
       

       /// <summary>
       /// Prints the marriage-compatibility report in three sections, each pass of the loop below
       /// handling one: 1 is the ashtakoot factors, 2 is the Mars affliction of both charts, 3 is
       /// the conclusion. All three sections add their text to the single PredictionBlock, and that
       /// block is attached to the page only after the last section.
       /// </summary>
       private void PrintMatchingReport (double marginLeft, double marginTop, double marginRight, double marginBottom, double scale, double pageHeight) {
          // These out targets start at their default values only to satisfy definite assignment.
          // CallAshtakootChartPrediction, CallManglikMatchingPrediction and
          // CallMatchingConclusionCalc assign the ones each section reads before they are read.
          short[] maleData = default( short[] ), femaleData = default( short[] );
          string[] kootFlags = default( string[] ), kootNames = default( string[] );
          string kootSummary = default( string );
          short[] predictionCodes = default( short[] );
          short maleNakshatraDosha = default( short ), femaleNakshatraDosha = default( short ), maleMarsRasiFlag = default( short ), femaleMarsRasiFlag = default( short );
          byte[] maleRasis = default( byte[] ), femaleRasis = default( byte[] );
          
          // The column layout has to be set up before any text is measured, because
          // ContentPanel.Width and the block heights used below come from it.
          SetupColumnLayout (marginLeft, marginTop, marginRight, marginBottom, scale, pageHeight);
          
          // The option names are expanded into an array and kept in the HeaderTexts field; the
          // loop below does not read that field again.
          HeaderTexts = GlobalState.ExpandTemplateSegments (LanguageResources.GetString ("MatchingPredOptNm"), ref LanguageResources);
          
          // One Matrimony instance serves every step: the evaluation check, the ashtakoot calls,
          // the Mars call and the conclusion call.
          DallaRa.Matrimony matrimony = new DallaRa.Matrimony ();
          
          // stopPrinting is only used by the MixMode check just below; in any other calculation
          // mode it is never set or read.
          Boolean stopPrinting;
          
          // The comparison is exact and case-sensitive, so only the string "MixMode" triggers the
          // check. In that mode the report prints only if LeoStarEvaluationData returns true; in
          // every other mode printing goes ahead without the check.
          if ((GlobalState.CalculationMode == "MixMode")) {
             // stopPrinting starts true so that both a false return and an exception leave it set.
             stopPrinting = true;
             
             // Wrapping the call makes an exception count the same as a false result, instead of
             // leaving the method.
             try {
                if (matrimony.LeoStarEvaluationData ()) {
                   stopPrinting = false;
                }
             }
             catch (Exception) {
                stopPrinting = true;
             }
             
             // The early return comes after SetupColumnLayout and the HeaderTexts assignment have
             // run but before anything is added to Page, so the page receives no report content.
             if (stopPrinting) return;
          }
          
          // This call fills maleData, femaleData and kootFlags, and section 1 then calls
          // CallAshtakootChartPrediction, which assigns the same three variables again before they
          // are read.
          matrimony.CallAshtakootChartCalc (out maleData, out femaleData, out kootFlags, out kootNames, out kootSummary);
          
          // consumed holds how many characters of the current line the last WrapJustifiedText call
          // used; section picks the branch of the loop below and runs from 1 to 3.
          int consumed = 0;
          int section = 1;
          
          // marksObtained is set by the section 2 call and set again by the section 3 call;
          // section 2 prints it through row 12 of the table.
          float marksObtained = 0;
          // All of these start at zero because CallManglikMatchingPrediction takes them by ref,
          // and C# requires a ref argument to be assigned before the call. Their values are
          // meaningful only after that call in section 2.
          short maleMarsHouse = 0, maleMarsChalitHouse = 0, femaleMarsHouse = 0, femaleMarsHouseMoon = 0, femaleShiftHouse = 0, maleShiftHouse = 0, maleParihaarRasi = 0, maleMarsConjunctPlanet = 0, maleMarsDignity = 0, maleMarsRetrograde = 0, maleMarsCombust = 0, conditionCase8 = 0, conditionCase9 = 0, marksCondition = 0, planetInFemale3611 = 0, saturnInFemale147812 = 0, rahuInFemale147812 = 0, maleHouseCondition = 0, femaleParihaarRasi = 0, femaleMarsConjunctPlanet = 0, femaleMarsDignity = 0, femaleMarsRetrograde = 0, femaleMarsCombust = 0, conditionCase21 = 0, conditionCase22 = 0, planetInMale3611 = 0, saturnInMale147812 = 0, rahuInMale147812 = 0, femaleHouseCondition = 0, maleChalitLagnaHouse = 0, femaleChalitLagnaHouse = 0, maleChalitOption = 0, femaleChalitOption = 0, manglikResult = 0, femaleSaturn = 0, maleSaturn = 0, femaleSunKetu = 0, maleSunKetu = 0, maleRahu = 0, femaleRahu = 0, maleParihaarCase = 0, femaleParihaarCase = 0, maleShift = 0, femaleShift = 0;
          // Thirteen slots let indexes 1 to 12 be used directly. Section 2 indexes these arrays
          // with house numbers and with planet numbers, e.g. primaryHouses[5] and
          // secondaryHouses[planetInFemale3611].
          short[] primaryHouses=new short[13], secondaryHouses=new short[13];
          
          // Each resource string is expanded into a name array. Codes are used as indexes in two
          // ways: severityNames, reasonNames and vargaRelationshipNames take the code as it is,
          // while ashtakootResultNames and houseNames take the code minus 1, so house 1 shows
          // element 0.
          string[] severityNames = GlobalState.ExpandTemplateSegments (LanguageResources.GetString ("AstroSeverityNm"), ref LanguageResources), reasonNames = GlobalState.ExpandTemplateSegments (LanguageResources.GetString ("AstroReasonNm"), ref LanguageResources), ashtakootResultNames = GlobalState.ExpandTemplateSegments (LanguageResources.GetString ("AstroAshtakootResultNm"), ref LanguageResources), vargaRelationshipNames = GlobalState.ExpandTemplateSegments (LanguageResources.GetString ("AstroVargaRelationshipNm"), ref LanguageResources), houseNames = GlobalState.ExpandTemplateSegments (LanguageResources.GetString ("AstroHouseNm"), ref LanguageResources);
          // Every query is built from tableName, columnName and a case number. Sections 1 and 3
          // read only the Text1 column; many section 2 cases first read the Text column of the
          // same row and then its Text1 column.
          string predictionText=String.Empty, sectionTitle="", query="", tableName="Matching", columnName="Text1", userPrediction="";
          
          ResetMeasure();
          string[] lines=null;
          // remaining is the part of the current line still to be laid out, and fittedLine is the
          // piece that AppendFittedLine returns as fitting the current block.
          string remaining="", fittedLine;
          
          // PredictionFont supplies the font family that every WrapJustifiedText call below
          // receives through PredictionFont.Source.
          PredictionFont=Fonts.zch;
          
          // A new StackPanel and TextBlock are created on every call, so no inlines from an
          // earlier report end up in this one.
          SectionStack=new StackPanel();
          PredictionBlock=new TextBlock();
          // The block starts at BlockHeight2, the same height AppendFittedLine is given to measure
          // against, and takes the column width that SetupColumnLayout gave ContentPanel.
          PredictionBlock.Height=BlockHeight2;
          PredictionBlock.Width=ContentPanel.Width;
          PredictionBlock.TextWrapping=TextWrapping.Wrap;
          PredictionBlock.TextAlignment=TextAlignment.Justify;
          // Weight and style come from Fonts.zcj, while the family passed to the layout calls
          // comes from PredictionFont.
          PredictionBlock.FontWeight = GetFontWeight (Fonts.zcj);
          PredictionBlock.FontStyle = GetFontStyle (Fonts.zcj);
          
          // Each gap between sections gets its own new TextBlock at the bottom of the loop,
          // assigned to this variable.
          TextBlock spacer=new TextBlock();
          
          // Runs once per section. After section 3 the loop breaks before reaching the spacer
          // code, so spacers fall only between sections 1 and 2 and between sections 2 and 3.
          while (true) {
             if (section==1) {
                // Supplies the per-koot flags, the prediction codes that pick severity, reason,
                // relationship and result names, and the two nakshatra dosha values used later in
                // this section.
                matrimony.CallAshtakootChartPrediction (out maleData, out femaleData, out kootFlags, out predictionCodes, out maleNakshatraDosha, out femaleNakshatraDosha);
                
                // A "*" in kootFlags[5], [6] or [7] adds the paragraph from row 35, 36 or 39
                // respectively. Their placeholders take codes from predictionCodes in pairs: 0 and
                // 1 for flag 5, 2 and 3 for flag 6, 4 and 5 for flag 7. For example,
                // predictionCodes[0]=2 fills the severity placeholder with severityNames[2].
                if (kootFlags[5]=="*") {
                   columnName="Text1";
                   query="Select " + columnName + " from [" + tableName + "] where [Case]=35";
                   // The text is read back from DallaRa.GlobalFunction.gPredictionText on the next
                   // line; the following lookup overwrites that field, so it has to be appended to
                   // predictionText first.
                   DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                   // Each paragraph ends with "\r\n\r\n", which Split later turns into a line
                   // followed by an empty entry, separating the paragraphs.
                   predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Severity[Severity(5)]>", severityNames[predictionCodes[0]]).Replace ("<Reason[Reason(5)]>", reasonNames[predictionCodes[1]]) + "\r\n\r\n";
                }
                
                if (kootFlags[6]=="*") {
                   columnName="Text1";
                   query="Select " + columnName + " from [" + tableName + "] where [Case]=36";
                   DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                   predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Severity[Severity(6)]>", severityNames[predictionCodes[2]]).Replace ("<Reason[Reason(6)]>", reasonNames[predictionCodes[3]]) + "\r\n\r\n";
                }
                
                if (kootFlags[7]=="*") {
                   columnName="Text1";
                   query="Select " + columnName + " from [" + tableName + "] where [Case]=39";
                   DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                   predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Severity[Severity(7)]>", severityNames[predictionCodes[4]]).Replace ("<Reason[Reason(7)]>", reasonNames[predictionCodes[5]]) + "\r\n\r\n";
                }
                
                // Row 40 has no placeholders and is added only when predictionCodes[6] is exactly
                // 1.
                if (predictionCodes[6]==1) {
                   columnName="Text1";
                   query="Select " + columnName + " from [" + tableName + "] where [Case]=40";
                   DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                   predictionText+=DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n";
                }
                
                // Only matching style 0 prints the nakshatra dosha rows 37 and 38.
                if (DallaRa.GlobalFunction.ActiveSet.OptMatchingStyle==0) {
                   Byte maleNakshatra, femaleNakshatra;
                   // Converts the degree at index 2 into a 1-based number by cutting the circle
                   // into spans of 40/3 degrees. For 100 degrees: 100*3/40 = 7.5, floored to 7,
                   // plus 1 gives 8, shown as NakshatraNames3[7]. A degree from 0 up to but not
                   // including 360 gives 1 to 27.
                   maleNakshatra=(Byte) (Math.Floor (DallaRa.GlobalFunction.MaleSet.PlanetDegree[2]*3/40)+1);
                   femaleNakshatra=(Byte) (Math.Floor (DallaRa.GlobalFunction.FemaleSet.PlanetDegree[2]*3/40)+1);
                   
                   // The outer test only groups the two inner ones; each partner's row is added
                   // independently when that partner's dosha value is above zero.
                   if (maleNakshatraDosha>0 || femaleNakshatraDosha>0) {
                      if (maleNakshatraDosha>0) {
                         columnName="Text1";
                         query="Select " + columnName + " from [" + tableName + "] where [Case]=37";
                         DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                         // NakshatraNames3 is indexed with the 1-based number minus 1, in the same
                         // way as houseNames.
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Nakshatra[MNakshatra(0)]>", NakshatraNames3[maleNakshatra-1]) + "\r\n\r\n";
                      }
                      
                      if (femaleNakshatraDosha>0) {
                         columnName="Text1";
                         query="Select " + columnName + " from [" + tableName + "] where [Case]=38";
                         DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Nakshatra[FNakshatra(0)]>", NakshatraNames3[femaleNakshatra-1]) + "\r\n\r\n";
                      }
                   }
                }
                
                // Row 41 is always added. Its two varga placeholders are filled from maleData[8]
                // and femaleData[8], both 1-based. No paragraph break follows it because it ends
                // the section text.
                columnName="Text1";
                query="Select " + columnName + " from [" + tableName + "] where [Case]=41";
                DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Varga[Maledata(8)]>", VargaNames[maleData[8]-1]).Replace ("<Varga[Femaledata(8)]>", VargaNames[femaleData[8]-1]);
                // These two Replace calls run over all text gathered so far, not only row 41, so
                // the relationship and result placeholders are filled wherever they appear in
                // earlier rows as well. predictionCodes[7] is used as a 0-based index and
                // predictionCodes[8] as 1-based.
                predictionText=predictionText.Replace ("<VargaRelationship[VargaRelationship(0)]>", vargaRelationshipNames[predictionCodes[7]]).Replace ("<AshtakootResult[AshtakootResult(0)]>", ashtakootResultNames[predictionCodes[8]-1]);
                
                // Strips every trailing "\r\n" pair, so "A\r\n\r\n" becomes "A". Otherwise Split
                // would produce empty trailing entries, and each would be laid out and counted as
                // an empty line whenever OverflowState is nonzero.
                while (true) {
                   if (!predictionText.EndsWith ("\r\n")) break;
                   
                   predictionText=predictionText.Substring (0, predictionText.Length-2);
                }
                
                DallaRa.GlobalFunction.gPredictionText=predictionText;
                
                // The finished text goes back through the shared gPredictionText so that
                // ReplaceNamePlaceholders can put the partners' names in before layout.
                DallaRa.GlobalFunction.gPredictionText=ReplaceNamePlaceholders (DallaRa.GlobalFunction.gPredictionText);
                
                // Split keeps empty entries, so "A\r\n\r\nB" gives "A", "" and "B"; the empty
                // middle entry stands for the gap between paragraphs.
                lines=DallaRa.GlobalFunction.gPredictionText.Split (new string[] {"\r\n"}, StringSplitOptions.None);
                
                for (int lineIndex=0; lineIndex<lines.Length; lineIndex++) {
                   remaining=lines[lineIndex];
                   
                   // Empty entries are skipped while OverflowState is 0. When it is nonzero they
                   // are processed like any other line, with an empty fittedLine.
                   if (OverflowState!=0 || lines[lineIndex]!="") {
                      if (remaining.Length==0) {
                         // EmptyLineCount only counts empty entries that get past the test above,
                         // which requires OverflowState to be nonzero.
                         EmptyLineCount++;
                      }
                      
                      // Each pass fits as much of remaining as the block allows, lays that piece
                      // out, and drops the consumed characters.
                      do {
                         // AppendFittedLine receives the line with "\r\n" put back on its end,
                         // together with the total number of lines. It returns the piece that fits
                         // in fittedLine and can change OverflowState through the ref argument. An
                         // empty remaining skips the call and lays out an empty string.
                         if (remaining.Length>0) AppendFittedLine (scale*ScaleX, BlockHeight2, remaining + "\r\n", LineSpacing2, out fittedLine, ref OverflowState, lines.Length);
                         else fittedLine="";
                         
                         // The line break added for measuring is removed again before layout, so
                         // it is not drawn as part of the line.
                         if (fittedLine.EndsWith ("\r\n")) fittedLine=fittedLine.Substring (0, fittedLine.Length-2);
                         
                         // WrapJustifiedText lays out fittedLine into PredictionBlock, with both partners' names
                         // as the strings it treats specially, and returns how many characters of
                         // it were used. That count is what moves "remaining" forward.
                         consumed=TextLayout.WrapJustifiedText (fittedLine, PredictionFont.Source, SmallFontSize2, LineSpacing*FontScale, new string[] {DallaRa.GlobalFunction.MaleSet.Name, DallaRa.GlobalFunction.FemaleSet.Name}, Fonts.zdx.Source, GlobalState.Palette.PrimaryBrushColor, GlobalState.Palette.yzs, ChartType, PredictionBlock);
                         
                         // For a 120-character line of which 80 fit, the next pass starts at
                         // character 80 with 40 left. When remaining is empty, consumed must be 0
                         // for this Substring to succeed.
                         remaining=remaining.Substring (consumed);
                         
                         // A fully used line ends the loop, except when OverflowState is 100 and
                         // more lines follow; in that case the page is finished first. When
                         // characters remain, the page is finished and the do-while continues with
                         // the rest.
                         if (remaining.Length<=0 && (OverflowState!=100 || lineIndex>=lines.Length-1)) break;
                         
                         // Sections 1 and 3 start the new page with marginLeft and marginRight and
                         // zero top and bottom margins.
                         FinishPageAndStart (marginLeft, 0, marginRight, 0, scale, pageHeight);
                      }
                      while (remaining.Length>0);
                   }
                }
                
             }
             else if (section==2) {
                sectionTitle=GlobalState.ExpandTemplateSegments (LanguageResources.GetString ("PrnMatchStr"), ref LanguageResources) [4];
                
                // Returns manglikResult, which later chooses the closing text of this section. It
                // sets marksObtained, both Mars rasi flags and both rasi arrays as out values, and
                // fills every ref value declared above. Those house, condition and planet values
                // decide which rows are added below.
                manglikResult=matrimony.CallManglikMatchingPrediction (out marksObtained, out maleMarsRasiFlag, out maleRasis, out femaleMarsRasiFlag, out femaleRasis, ref maleMarsHouse, ref maleParihaarCase, ref femaleMarsHouse, ref femaleParihaarCase, ref maleMarsChalitHouse, ref maleChalitOption, ref maleChalitLagnaHouse, ref maleShiftHouse, ref femaleMarsHouseMoon, ref femaleChalitOption, ref femaleChalitLagnaHouse, ref femaleShiftHouse, ref femaleSunKetu, ref femaleSaturn, ref femaleRahu, ref maleSunKetu, ref maleSaturn, ref maleRahu, ref maleParihaarRasi, ref maleMarsConjunctPlanet, ref maleMarsDignity, ref maleMarsRetrograde, ref maleMarsCombust, ref conditionCase8, ref conditionCase9, ref marksCondition, ref planetInFemale3611, ref saturnInFemale147812, ref rahuInFemale147812, ref maleHouseCondition, ref femaleParihaarRasi, ref femaleMarsConjunctPlanet, ref femaleMarsDignity, ref femaleMarsRetrograde, ref femaleMarsCombust, ref conditionCase21, ref conditionCase22, ref planetInMale3611, ref saturnInMale147812, ref rahuInMale147812, ref femaleHouseCondition, ref primaryHouses, ref secondaryHouses, ref maleShift, ref femaleShift);
                // predictionText is emptied so that section 1's text, already laid out, is not
                // repeated.
                predictionText=String.Empty;
                
                // Style 0 builds its text from lagna houses, remedy cases and condition flags,
                // using rows 4 to 26 and 42 to 45. Any other style compares lagna houses with
                // chalit and Moon-based houses, using rows 51 to 76. Both styles end with row 46.
                if (DallaRa.GlobalFunction.ActiveSet.OptMatchingStyle==0) {
                   // Houses 1, 4, 7, 8 and 12 choose row 42, and any other house chooses row 43;
                   // both fill the same placeholder. houseNames is indexed with maleMarsHouse-1,
                   // so the value must be 1 to 12: house 7 shows houseNames[6].
                   switch (maleMarsHouse) {
                      case 1:
                      case 4:
                      case 7:
                      case 8:
                      case 12:
                         columnName="Text1";
                         query="Select " + columnName + " from [" + tableName + "] where [Case]=42";
                         DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse-1]) + "\r\n\r\n";
                         break;
                      
                      default:
                         columnName="Text1";
                         query="Select " + columnName + " from [" + tableName + "] where [Case]=43";
                         DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse-1]) + "\r\n\r\n";
                         break;
                   }
                   
                   // maleParihaarCase is used as the row number itself, so the Matrimony call
                   // decides which row is read. The Text column of that row goes first, followed
                   // by its Text1 column with the same house placeholder.
                   if (maleParihaarCase>0) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=" + maleParihaarCase;
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse-1]);
                      // The separator is added only when the Text column gave more than one
                      // character, so an empty Text column adds no blank line above the Text1
                      // paragraph.
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=" + maleParihaarCase;
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse-1]);
                      // This Replace runs over the whole accumulated text. It fills the remedy
                      // sign wherever it occurs, using RasiNames 1-based, so maleParihaarRasi must be 1
                      // or higher whenever this runs.
                      predictionText=predictionText.Replace ("<Rasi[MPariharRasi(0)]>", RasiNames[maleParihaarRasi-1]) + "\r\n\r\n";
                   }
                   
                   // Row 4 pairs its Text heading with a Text1 paragraph whose house placeholder
                   // is filled from primaryHouses[5].
                   if (maleHouseCondition>0) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=4";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=4";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[MHouse(5)]>", houseNames[primaryHouses[5]-1]) + "\r\n\r\n";
                   }
                   
                   // Row 5 is a single template covering three conditions. It is read once when
                   // any of them holds, and only the parts for the conditions that hold are kept.
                   if (maleMarsRetrograde>0 || maleMarsCombust>0 || maleMarsDignity==7) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=5";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=5";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      // The Text1 template is a lead-in followed by a run of "<IF(...)>...<ENDIF>"
                      // blocks. The lead-in is appended, and gPredictionText is cut to start at
                      // the first block. The text must contain "<IF(", because IndexOf would
                      // otherwise return -1 and Substring would throw.
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (0, DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("));
                      DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("));
                      
                      if (maleMarsRetrograde>0) {
                         // Since the text now begins with "<IF(", the first IndexOf returns 0 and
                         // the position of "<ENDIF>" serves as the length. For
                         // "<IF(A)>xyz<ENDIF><IF(B)>..." the "<ENDIF>" sits at 10, so Substring(0,
                         // 10) gives "<IF(A)>xyz", and removing the condition marker leaves "xyz".
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("), DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ENDIF>")).Replace ("<IF(MMRetrog(0)>0)>", "");
                         // Skips the 7 characters of "<ENDIF>", then any text up to the next
                         // "<IF(", so that the next test starts at the next block.
                         DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ENDIF>")+7);
                         DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("));
                      }
                      
                      if (maleMarsCombust>0) {
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("), DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ENDIF>")).Replace ("<IF(MMCombust(0)>0)>", "");
                         DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ENDIF>")+7);
                         DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("));
                      }
                      
                      // This test takes whichever block is at the front of the remaining text at
                      // this point and removes only its own condition marker from it.
                      if (maleMarsDignity==7) {
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("), DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ENDIF>")).Replace ("<IF(MMExaownDeb(0)=7)>", "");
                      }
                      
                      // A single paragraph break follows all the blocks chosen from row 5.
                      predictionText+="\r\n\r\n";
                   }
                   
                   // Row 6 uses the same lead-in and block scheme for dignity values 1 and 3.
                   // Because maleMarsDignity cannot be both, at most one block is appended. The
                   // value 1 block is skipped before the value 3 test runs.
                   if (maleMarsDignity==1 || maleMarsDignity==3) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=6";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=6";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (0, DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("));
                      DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("));
                      
                      if (maleMarsDignity==1) {
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("), DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ENDIF>")).Replace ("<IF(MMExaownDeb(0)=1)>", "");
                         DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ENDIF>")+7);
                         DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("));
                      }
                      
                      if (maleMarsDignity==3) {
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("), DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ENDIF>")).Replace ("<IF(MMExaownDeb(0)=3)>", "");
                      }
                      
                      predictionText+="\r\n\r\n";
                   }
                   
                   // Row 7 is added when maleMarsConjunctPlanet is above zero, and that value also
                   // chooses the planet name placed in the Text1 paragraph.
                   if (maleMarsConjunctPlanet>0) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=7";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=7";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      // PlanetNames is indexed directly by the planet number with no -1, unlike
                      // houseNames and RasiNames.
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Planet[MMYuti(0)]>", PlanetNames[maleMarsConjunctPlanet]) + "\r\n\r\n";
                   }
                   
                   // Rows 8 and 9 are fixed texts with no placeholders. Each is added when its own
                   // flag from the Matrimony call is above zero.
                   if (conditionCase8>0) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=8";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=8";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n";
                   }
                   
                   if (conditionCase9>0) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=9";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=9";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n";
                   }
                   
                   // The female chart follows the male pattern with rows 44 and 45, so
                   // femaleMarsHouse must also be 1 to 12.
                   switch (femaleMarsHouse) {
                      case 1:
                      case 4:
                      case 7:
                      case 8:
                      case 12:
                         columnName="Text1";
                         query="Select " + columnName + " from [" + tableName + "] where [Case]=44";
                         DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse-1]) + "\r\n\r\n";
                         break;
                      
                      default:
                         columnName="Text1";
                         query="Select " + columnName + " from [" + tableName + "] where [Case]=45";
                         DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse-1]) + "\r\n\r\n";
                         break;
                   }
                   
                   if (femaleParihaarCase>0) {
                      // When TransitFlag is 0, the female remedy case number is shifted up by 13, which
                      // selects a different group of rows in the table.
                      if (TransitFlag==0) femaleParihaarCase+=13;
                      
                      // With the shift applied, a remedy case of 2 reads row 15 when TransitFlag
                      // is 0 and row 2 otherwise. The Text and Text1 queries both use the adjusted
                      // number.
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=" + femaleParihaarCase;
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse-1]);
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=" + femaleParihaarCase;
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      // A trailing "\r\n" on the Text1 result is removed before appending, so it
                      // does not add to the paragraph break that follows.
                      if (DallaRa.GlobalFunction.gPredictionText.EndsWith ("\r\n")) DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Substring (0, DallaRa.GlobalFunction.gPredictionText.Length-2);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse-1]);
                      // As on the male side, this Replace covers all the text so far, and
                      // femaleParihaarRasi must be 1 or higher because RasiNames is read with that
                      // value minus 1.
                      predictionText=predictionText.Replace ("<Rasi[FPariharRasi(0)]>", RasiNames[femaleParihaarRasi-1]) + "\r\n\r\n";
                   }
                   
                   // Row 17 is the female counterpart of row 4, with its house placeholder filled
                   // from primaryHouses[4].
                   if (femaleHouseCondition>0) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=17";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=17";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[FHouse(5)]>", houseNames[primaryHouses[4]-1]) + "\r\n\r\n";
                   }
                   
                   // Row 18 uses the same lead-in and "<IF(...)>...<ENDIF>" extraction as row 5,
                   // with the female retrograde, combust and dignity markers.
                   if (femaleMarsRetrograde>0 || femaleMarsCombust>0 || femaleMarsDignity==7) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=18";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=18";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (0, DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("));
                      DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("));
                      
                      if (femaleMarsRetrograde>0) {
                         // As on the male side, the block starts at index 0, so the "<ENDIF>"
                         // index is the block length.
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("), DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ENDIF>")).Replace ("<IF(FMRetrog(0)>0)>", "");
                         DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ENDIF>")+7);
                         DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("));
                      }
                      
                      if (femaleMarsCombust>0) {
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("), DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ENDIF>")).Replace ("<IF(FMCombust(0)>0)>", "");
                         DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ENDIF>")+7);
                         DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("));
                      }
                      
                      if (femaleMarsDignity==7) {
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("), DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ENDIF>")).Replace ("<IF(FMExaownDeb(0)=7)>", "");
                      }
                      
                      predictionText+="\r\n\r\n";
                   }
                   
                   // Row 19 mirrors row 6 for femaleMarsDignity values 1 and 3; at most one of the
                   // two blocks is appended.
                   if (femaleMarsDignity==1 || femaleMarsDignity==3) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=19";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=19";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (0, DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("));
                      DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("));
                      
                      if (femaleMarsDignity==1) {
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("), DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ENDIF>")).Replace ("<IF(FMExaownDeb(0)=1)>", "");
                         DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ENDIF>")+7);
                         DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("));
                      }
                      
                      if (femaleMarsDignity==3) {
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<IF("), DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ENDIF>")).Replace ("<IF(FMExaownDeb(0)=3)>", "");
                      }
                      
                      predictionText+="\r\n\r\n";
                   }
                   
                   // Row 20 mirrors row 7, with PlanetNames indexed directly by
                   // femaleMarsConjunctPlanet.
                   if (femaleMarsConjunctPlanet>0) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=20";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=20";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Planet[FMYuti(0)]>", PlanetNames[femaleMarsConjunctPlanet]) + "\r\n\r\n";
                   }
                   
                   // Rows 21 and 22 are fixed texts like rows 8 and 9, each added when its own
                   // flag is above zero.
                   if (conditionCase21>0) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=21";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=21";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n";
                   }
                   
                   if (conditionCase22>0) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=22";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=22";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n";
                   }
                   
                   // Row 12 prints the score. float.ToString uses the current culture, so 18.5
                   // appears as "18.5" or "18,5" depending on the machine's regional settings.
                   if (marksCondition>0) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=12";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=12";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<MarksObtained(8)>", marksObtained.ToString ()) + "\r\n\r\n";
                   }
                   
                   // The remaining rows are added in code order, not row order: female rows 10, 11
                   // and 13, then male rows 23, 24 and 26. Where one of these values is above
                   // zero, it is also the house or planet number put into the text.
                   if (rahuInFemale147812>0) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=10";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=10";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[RinF147812(0)]>", houseNames[rahuInFemale147812-1]) + "\r\n\r\n";
                   }
                   
                   if (saturnInFemale147812>0) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=11";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=11";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[SinF147812(0)]>", houseNames[saturnInFemale147812-1]) + "\r\n\r\n";
                   }
                   
                   // Row 13 fills two placeholders: the planet name from
                   // PlanetNames[planetInFemale3611], and the house found by looking up that
                   // planet number in secondaryHouses. If the value is 5 and secondaryHouses[5] is
                   // 3, the text shows PlanetNames[5] and houseNames[2].
                   if (planetInFemale3611>0) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=13";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=13";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Planet[PinF3611(0)]>", PlanetNames[planetInFemale3611]).Replace ("<Position[FHouse[PinF3611(0)]>", houseNames[secondaryHouses[planetInFemale3611]-1]) + "\r\n\r\n";
                   }
                   
                   if (rahuInMale147812>0) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=23";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=23";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[RinM147812(0)]>", houseNames[rahuInMale147812-1]) + "\r\n\r\n";
                   }
                   
                   if (saturnInMale147812>0) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=24";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=24";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[SinM147812(0)]>", houseNames[saturnInMale147812-1]) + "\r\n\r\n";
                   }
                   
                   // Row 26 repeats that lookup for the male chart, but takes the house from
                   // primaryHouses.
                   if (planetInMale3611>0) {
                      columnName="Text";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=26";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText;
                      if (DallaRa.GlobalFunction.gPredictionText.Length>1) predictionText+="\r\n";
                      
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=26";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Planet[PinM3611(0)]>", PlanetNames[planetInMale3611]).Replace ("<Position[FHouse[PinM3611(0)]]>", houseNames[primaryHouses[planetInMale3611]-1]) + "\r\n\r\n";
                   }
                   
                   // Row 46 is a two-way template of the form "<IF(<Flag1=0>)>...<ELSE>...<ENDIF>"
                   // that closes the section, and manglikResult decides which half is kept.
                   columnName="Text1";
                   query="Select " + columnName + " from [" + tableName + "] where [Case]=46";
                   DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                   
                   // When manglikResult is 0, the IF marker is removed and the text before
                   // "<ELSE>" is kept. Any other value keeps the text after "<ELSE>", skipping its
                   // 6 characters, with "<ENDIF>" removed. Either way the row must contain
                   // "<ELSE>".
                   if (manglikResult==0) {
                      DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Replace ("<IF(<Flag1=0>)>", "");
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (0, DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ELSE>"));
                   }
                   else {
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ELSE>")+6).Replace ("<ENDIF>", "");
                   }
                   
                   predictionText+="\r\n\r\n";
                   
                }
                else if (DallaRa.GlobalFunction.ActiveSet.OptMatchingStyle!=0) {
                   // Two house values pick one of four rows. If the lagna house and the chalit
                   // house are both among 1, 4, 7, 8 and 12, row 51 is used. If only the lagna
                   // house is, row 53 is used, if only the chalit house is, row 54, and if neither
                   // is, row 52. For a lagna house of 7 and a chalit house of 6, the row is 53.
                   switch (maleMarsHouse) {
                      case 1:
                      case 4:
                      case 7:
                      case 8:
                      case 12:
                         switch (maleMarsChalitHouse) {
                            case 1:
                            case 4:
                            case 7:
                            case 8:
                            case 12:
                               columnName="Text1";
                               query="Select " + columnName + " from [" + tableName + "] where [Case]=51";
                               DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                               // This branch assigns rather than appends; since predictionText was
                               // emptied just before the style test, the result is the same.
                               predictionText=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse-1]);
                               break;
                            
                            default:
                               columnName="Text1";
                               query="Select " + columnName + " from [" + tableName + "] where [Case]=53";
                               DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                               predictionText=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse-1]);
                               break;
                         }
                         break;
                      
                      default:
                         switch (maleMarsChalitHouse) {
                            case 1:
                            case 4:
                            case 7:
                            case 8:
                            case 12:
                               columnName="Text1";
                               query="Select " + columnName + " from [" + tableName + "] where [Case]=54";
                               DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                               predictionText=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse-1]);
                               break;
                            
                            default:
                               columnName="Text1";
                               query="Select " + columnName + " from [" + tableName + "] where [Case]=52";
                               DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                               predictionText=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse-1]);
                               break;
                         }
                         break;
                   }
                   
                   // The chalit placeholder is filled across the whole text, so
                   // maleMarsChalitHouse must be 1 to 12 in this style.
                   predictionText=predictionText.Replace ("<Position[MMovesinChalit(0)]>", houseNames[maleMarsChalitHouse-1]);
                   predictionText+="\r\n\r\n";
                   
                   // maleShift takes maleShiftHouse only when maleChalitOption is 0 and
                   // maleChalitLagnaHouse is among 1, 4, 7, 8 and 12; otherwise it stays 0. For
                   // option 0, chalit lagna house 8 and shift house 9, maleShift becomes 9 and row
                   // 56 or 57 names houseNames[8].
                   maleShift=0;
                   
                   if (maleChalitOption==0) {
                      switch (maleChalitLagnaHouse) {
                         case 1:
                         case 4:
                         case 7:
                         case 8:
                         case 12:
                            maleShift=maleShiftHouse;
                            break;
                         
                         default:
                            maleShift=0;
                            break;
                      }
                   }
                   
                   // With the rasi flag set, row 55 names the sign from maleRasis[3], read
                   // 1-based, and row 56 is joined to it in the same paragraph when a shift
                   // applies. Without the flag, a shift alone prints row 57. With neither, nothing
                   // is added here.
                   if (maleMarsRasiFlag==1) {
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=55";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Rasi[MMarsRasi(0)]>", RasiNames[maleRasis[3]-1]);
                      
                      if (maleShift>0) {
                         columnName="Text1";
                         query="Select " + columnName + " from [" + tableName + "] where [Case]=56";
                         DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[MMovesinChalit(0)]>", houseNames[maleShiftHouse-1]);
                      }
                      
                      predictionText+="\r\n\r\n";
                   }
                   else if (maleShift>0) {
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=57";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[MMovesinChalit(0)]>", houseNames[maleShiftHouse-1]);
                      predictionText+="\r\n\r\n";
                   }
                   
                   // The female chart compares its lagna house with its Moon-based house instead
                   // of a chalit house. Row 58 is used when both are among 1, 4, 7, 8 and 12, row
                   // 60 when only the lagna house is, row 61 when only the Moon-based house is,
                   // and row 59 when neither is. These rows are appended to the male text.
                   switch (femaleMarsHouse) {
                      case 1:
                      case 4:
                      case 7:
                      case 8:
                      case 12:
                         switch (femaleMarsHouseMoon) {
                            case 1:
                            case 4:
                            case 7:
                            case 8:
                            case 12:
                               columnName="Text1";
                               query="Select " + columnName + " from [" + tableName + "] where [Case]=58";
                               DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                               predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse-1]);
                               break;
                            
                            default:
                               columnName="Text1";
                               query="Select " + columnName + " from [" + tableName + "] where [Case]=60";
                               DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                               predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse-1]);
                               break;
                         }
                         break;
                      
                      default:
                         switch (femaleMarsHouseMoon) {
                            case 1:
                            case 4:
                            case 7:
                            case 8:
                            case 12:
                               columnName="Text1";
                               query="Select " + columnName + " from [" + tableName + "] where [Case]=61";
                               DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                               predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse-1]);
                               break;
                            
                            default:
                               columnName="Text1";
                               query="Select " + columnName + " from [" + tableName + "] where [Case]=59";
                               DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                               predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse-1]);
                               break;
                         }
                         break;
                   }
                   
                   // femaleMarsHouseMoon must be 1 to 12 for this lookup.
                   predictionText=predictionText.Replace ("<Position[FMarsHouseMoon(0)]>", houseNames[femaleMarsHouseMoon-1]);
                   predictionText+="\r\n\r\n";
                   
                   // femaleShift follows the same rule as maleShift, using femaleChalitOption,
                   // femaleChalitLagnaHouse and femaleShiftHouse.
                   femaleShift=0;
                   
                   if (femaleChalitOption==0) {
                      switch (femaleChalitLagnaHouse) {
                         case 1:
                         case 4:
                         case 7:
                         case 8:
                         case 12:
                            femaleShift=femaleShiftHouse;
                            break;
                         
                         default:
                            femaleShift=0;
                            break;
                      }
                   }
                   
                   // Rows 62, 63 and 64 mirror rows 55, 56 and 57 for the female chart, with the
                   // sign taken from femaleRasis[3].
                   if (femaleMarsRasiFlag==1) {
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=62";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Rasi[FMarsRasi(0)]>", RasiNames[femaleRasis[3]-1]);
                      
                      if (femaleShift>0) {
                         columnName="Text1";
                         query="Select " + columnName + " from [" + tableName + "] where [Case]=63";
                         DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                         predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[FMovesinChalit(0)]>", houseNames[femaleShiftHouse-1]);
                      }
                      
                      predictionText+="\r\n\r\n";
                   }
                   else if (femaleShift>0) {
                      columnName="Text1";
                      query="Select " + columnName + " from [" + tableName + "] where [Case]=64";
                      DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[FMovesinChalit(0)]>", houseNames[femaleShiftHouse-1]);
                      predictionText+="\r\n\r\n";
                   }
                   
                   // This is an else-if chain, so only the first nonzero value among
                   // femaleSunKetu, femaleSaturn, femaleRahu, maleSunKetu, maleSaturn and maleRahu
                   // adds text. If femaleSaturn is 3 and maleRahu is 5, only row 67 or 68 appears.
                   // The female values choose their row by maleMarsHouse, and the male values by
                   // femaleMarsHouse.
                   if (femaleSunKetu>0) {
                      switch (maleMarsHouse) {
                         case 1:
                         case 4:
                         case 7:
                         case 8:
                         case 12:
                            columnName="Text1";
                            query="Select " + columnName + " from [" + tableName + "] where [Case]=65";
                            DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                            predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse-1]);
                            break;
                         
                         default:
                            columnName="Text1";
                            query="Select " + columnName + " from [" + tableName + "] where [Case]=66";
                            DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                            predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse-1]);
                            break;
                      }
                      
                      // The planet placeholder uses femaleSunKetu directly as the PlanetNames
                      // index. No paragraph break follows any branch of this chain, so the row 46
                      // text continues straight on from it.
                      predictionText=predictionText.Replace ("<Planet[FSunKet(0)]>", PlanetNames[femaleSunKetu]);
                   }
                   else if (femaleSaturn>0) {
                      switch (maleMarsHouse) {
                         case 1:
                         case 4:
                         case 7:
                         case 8:
                         case 12:
                            columnName="Text1";
                            query="Select " + columnName + " from [" + tableName + "] where [Case]=67";
                            DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                            predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse-1]);
                            break;
                         
                         default:
                            columnName="Text1";
                            query="Select " + columnName + " from [" + tableName + "] where [Case]=68";
                            DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                            predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse-1]);
                            break;
                      }
                      
                      predictionText=predictionText.Replace ("<Position[FSaturn(0)]>", houseNames[femaleSaturn]);
                   }
                   else if (femaleRahu>0) {
                      switch (maleMarsHouse) {
                         case 1:
                         case 4:
                         case 7:
                         case 8:
                         case 12:
                            columnName="Text1";
                            query="Select " + columnName + " from [" + tableName + "] where [Case]=69";
                            DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                            predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse-1]);
                            break;
                         
                         default:
                            columnName="Text1";
                            query="Select " + columnName + " from [" + tableName + "] where [Case]=70";
                            DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                            predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[MMarsHouseLagna(0)]>", houseNames[maleMarsHouse-1]);
                            break;
                      }
                      
                      predictionText=predictionText.Replace ("<Position[FRahu(0)]>", houseNames[femaleRahu]);
                   }
                   else if (maleSunKetu>0) {
                      switch (femaleMarsHouse) {
                         case 1:
                         case 4:
                         case 7:
                         case 8:
                         case 12:
                            columnName="Text1";
                            query="Select " + columnName + " from [" + tableName + "] where [Case]=71";
                            DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                            predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse-1]);
                            break;
                         
                         default:
                            columnName="Text1";
                            query="Select " + columnName + " from [" + tableName + "] where [Case]=72";
                            DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                            predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse-1]);
                            break;
                      }
                      
                      predictionText=predictionText.Replace ("<Planet[MSunKet(0)]>", PlanetNames[maleSunKetu]);
                   }
                   else if (maleSaturn>0) {
                      switch (femaleMarsHouse) {
                         case 1:
                         case 4:
                         case 7:
                         case 8:
                         case 12:
                            columnName="Text1";
                            query="Select " + columnName + " from [" + tableName + "] where [Case]=73";
                            DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                            predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse-1]);
                            break;
                         
                         default:
                            columnName="Text1";
                            query="Select " + columnName + " from [" + tableName + "] where [Case]=74";
                            DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                            predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse-1]);
                            break;
                      }
                      
                      predictionText=predictionText.Replace ("<Position[MSaturn(0)]>", houseNames[maleSaturn]);
                   }
                   else if (maleRahu>0) {
                      switch (femaleMarsHouse) {
                         case 1:
                         case 4:
                         case 7:
                         case 8:
                         case 12:
                            columnName="Text1";
                            query="Select " + columnName + " from [" + tableName + "] where [Case]=75";
                            DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                            predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse-1]);
                            break;
                         
                         default:
                            columnName="Text1";
                            query="Select " + columnName + " from [" + tableName + "] where [Case]=76";
                            DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                            predictionText+=DallaRa.GlobalFunction.gPredictionText.Replace ("<Position[FMarsHouseLagna(0)]>", houseNames[femaleMarsHouse-1]);
                            break;
                      }
                      
                      predictionText=predictionText.Replace ("<Position[MRahu(0)]>", houseNames[maleRahu]);
                   }
                   
                   // Row 46 closes this style too, with the same choice by manglikResult but
                   // without a paragraph break afterwards.
                   columnName="Text1";
                   query="Select " + columnName + " from [" + tableName + "] where [Case]=46";
                   DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                   
                   if (manglikResult==0) {
                      DallaRa.GlobalFunction.gPredictionText=DallaRa.GlobalFunction.gPredictionText.Replace ("<IF(<Flag1=0>)>", "");
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (0, DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ELSE>"));
                   }
                   else {
                      predictionText+=DallaRa.GlobalFunction.gPredictionText.Substring (DallaRa.GlobalFunction.gPredictionText.IndexOf ("<ELSE>")+6).Replace ("<ENDIF>", "");
                   }
                }
                
                // Trailing breaks are stripped for the same reason as in section 1.
                while (true) {
                   if (!predictionText.EndsWith ("\r\n")) break;
                   
                   predictionText=predictionText.Substring (0, predictionText.Length-2);
                }
                
                DallaRa.GlobalFunction.gPredictionText=predictionText;
                
                DallaRa.GlobalFunction.gPredictionText=ReplaceNamePlaceholders (DallaRa.GlobalFunction.gPredictionText);
                
                // The section title comes from GetTable_Header for the Text1 column of the
                // Matching table and the current chart type, and it is printed centred above the
                // body.
                sectionTitle=DallaRa.GlobalFunction.GetTable_Header (tableName, "Text1", ChartType, 1);
                
                // The title is added with a right margin of 0, while section 3 passes marginRight.
                AddCenteredSection (sectionTitle, scale*ScaleX, Fonts.zbm, marginLeft, 0, scale, pageHeight);
                
                // The text is first split on "<Bold>" markers and each part is then split into
                // lines. An empty part, such as the one in front of a leading "<Bold>", is
                // skipped.
                lines=DallaRa.GlobalFunction.gPredictionText.Split (new string[] {"<Bold>"}, StringSplitOptions.None);
                
                for (int partIndex=0; partIndex<lines.Length; partIndex++) {
                   if (lines[partIndex]!="") {
                      
                      string[] partLines;
                      partLines = lines[partIndex].Split (new string[] {"\r\n"}, StringSplitOptions.None);
                      for (int lineIndex=0; lineIndex<partLines.Length; lineIndex++) {
                         remaining=partLines[lineIndex];
                         
                         if (OverflowState!=0 || partLines[lineIndex]!="") {
                            // Within a part, the last line is skipped when it is empty, so a part
                            // that ends in "\r\n" adds no extra empty line before the next part.
                            if (lineIndex!=partLines.Length-1 || partLines[lineIndex]!="") {
                               if (remaining.Length==0) {
                                  EmptyLineCount++;
                               }
                               
                               // A line that carries "<Font>" or "</Font>" is printed as a heading
                               // through AddHeading instead of as justified text. The opening
                               // marker is removed together with the one space after it, so
                               // "<Font> Title</Font>" becomes "Title".
                               if (partLines[lineIndex].Contains ("<Font>") || partLines[lineIndex].Contains ("</Font>")) {
                                  remaining=remaining.Replace ("<Font> ", "").Replace ("</Font>", "");
                                  
                                  AddHeading (remaining, scale*ScaleX, marginLeft, marginRight, scale, pageHeight);
                               }
                               else {
                                  // The fitting loop works as in section 1, except for the steps
                                  // taken before a new page is started.
                                  do {
                                     if (remaining.Length>0) AppendFittedLine (scale*ScaleX, BlockHeight2, remaining + "\r\n", LineSpacing2, out fittedLine, ref OverflowState, partLines.Length);
                                     else fittedLine="";
                                     
                                     if (fittedLine.EndsWith ("\r\n")) fittedLine=fittedLine.Substring (0, fittedLine.Length-2);
                                     
                                     consumed=TextLayout.WrapJustifiedText (fittedLine, PredictionFont.Source, SmallFontSize2, LineSpacing*FontScale, new string[] {DallaRa.GlobalFunction.MaleSet.Name, DallaRa.GlobalFunction.FemaleSet.Name}, Fonts.zdx.Source, GlobalState.Palette.PrimaryBrushColor, GlobalState.Palette.yzs, ChartType, PredictionBlock);
                                     
                                     remaining=remaining.Substring (consumed);
                                     
                                     if (remaining.Length<=0 && (OverflowState!=100 || lineIndex>=partLines.Length-1)) break;
                                     
                                     // Before each page break in this section, pageHeight and
                                     // BlockHeight2 are set to PrintableHeight, so the next block
                                     // and every later fit use the full printable height. Because
                                     // pageHeight is this method's own parameter, the new value
                                     // also reaches the AddCenteredSection and FinishPageAndStart
                                     // calls in section 3.
                                     pageHeight=PrintableHeight;
                                     BlockHeight2=pageHeight;
                                     // Here the right margin passed is 0, while sections 1 and 3
                                     // pass marginRight.
                                     FinishPageAndStart (marginLeft, 0, 0, 0, scale, pageHeight);
                                  }
                                  while (remaining.Length>0);
                               }
                            }
                         }
                      }
                   }
                }
                
             }
             else if (section==3) {
                // Section 3 takes its title from element 5 of the same PrnMatchStr array and
                // prints it before anything is computed.
                sectionTitle=GlobalState.ExpandTemplateSegments (LanguageResources.GetString ("PrnMatchStr"), ref LanguageResources) [5];
                
                AddCenteredSection (sectionTitle, scale*ScaleX, Fonts.zbm, marginLeft, marginRight, scale, pageHeight);
                
                // The conclusion call overwrites manglikResult, predictionCodes and marksObtained
                // with its own values; predictionCodes[8] and manglikResult then choose a single
                // row.
                matrimony.CallMatchingConclusionCalc (out manglikResult, out predictionCodes, out marksObtained);
                
                predictionText=String.Empty;
                
                // Four combinations select rows 47 to 50. A code of 4 with result 1 gives row 47,
                // a code below 4 with result 0 gives 48, a code below 4 with result 1 gives 49,
                // and a code of 4 with result 0 gives 50. A code above 4, or a result other than 0
                // or 1, adds nothing. The body is then a single empty line, skipped while
                // OverflowState is 0.
                if (predictionCodes[8]==4 && manglikResult==1) {
                   columnName="Text1";
                   query="Select " + columnName + " from [" + tableName + "] where [Case]=47";
                   DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                   predictionText+=DallaRa.GlobalFunction.gPredictionText;
                }
                else if (predictionCodes[8]<4 && manglikResult==0) {
                   columnName="Text1";
                   query="Select " + columnName + " from [" + tableName + "] where [Case]=48";
                   DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                   predictionText+=DallaRa.GlobalFunction.gPredictionText;
                }
                else if (predictionCodes[8]<4 && manglikResult==1) {
                   columnName="Text1";
                   query="Select " + columnName + " from [" + tableName + "] where [Case]=49";
                   DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                   predictionText+=DallaRa.GlobalFunction.gPredictionText;
                }
                else if (predictionCodes[8]==4 && manglikResult==0) {
                   columnName="Text1";
                   query="Select " + columnName + " from [" + tableName + "] where [Case]=50";
                   DallaRa.GlobalFunction.GetUserPredictionWithColumnName(query, tableName, columnName, ref userPrediction, ChartType);
                   predictionText+=DallaRa.GlobalFunction.gPredictionText;
                }
                
                // Trailing breaks are stripped as in the other sections, so no empty trailing
                // entries reach the layout loop.
                while (true) {
                   if (!predictionText.EndsWith ("\r\n")) break;
                   
                   predictionText=predictionText.Substring (0, predictionText.Length-2);
                }
                
                DallaRa.GlobalFunction.gPredictionText=predictionText;
                
                // Names are put into the conclusion text in the same way as in the earlier
                // sections.
                DallaRa.GlobalFunction.gPredictionText=ReplaceNamePlaceholders (DallaRa.GlobalFunction.gPredictionText);
                
                lines=DallaRa.GlobalFunction.gPredictionText.Split (new string[] {"\r\n"}, StringSplitOptions.None);
                
                // Layout is the same as in section 1: the text is handled line by line, and
                // FinishPageAndStart runs whenever characters are left over.
                for (int lineIndex=0; lineIndex<lines.Length; lineIndex++) {
                   remaining=lines[lineIndex];
                   
                   if (OverflowState!=0 || lines[lineIndex]!="") {
                      if (remaining.Length==0) {
                         EmptyLineCount++;
                      }
                      
                      do {
                         if (remaining.Length>0) AppendFittedLine (scale*ScaleX, BlockHeight2, remaining + "\r\n", LineSpacing2, out fittedLine, ref OverflowState, lines.Length);
                         else fittedLine="";
                         
                         if (fittedLine.EndsWith ("\r\n")) fittedLine=fittedLine.Substring (0, fittedLine.Length-2);
                         
                         consumed=TextLayout.WrapJustifiedText (fittedLine, PredictionFont.Source, SmallFontSize2, LineSpacing*FontScale, new string[] {DallaRa.GlobalFunction.MaleSet.Name, DallaRa.GlobalFunction.FemaleSet.Name}, Fonts.zdx.Source, GlobalState.Palette.PrimaryBrushColor, GlobalState.Palette.yzs, ChartType, PredictionBlock);
                         
                         remaining=remaining.Substring (consumed);
                         
                         if (remaining.Length<=0 && (OverflowState!=100 || lineIndex>=lines.Length-1)) break;
                         
                         FinishPageAndStart (marginLeft, 0, marginRight, 0, scale, pageHeight);
                      }
                      while (remaining.Length>0);
                   }
                }
                
             }
             
             // Leaving here, before the spacer code, means no spacer follows the last section.
             if (section>=3) break;
             
             // The blank spacer between sections is a short line at half the normal line spacing,
             // added inline to the same PredictionBlock.
             EmptyLineCount++;
             fittedLine="";
             spacer=new TextBlock();
             // The font size of 6 and the line height are both multiplied by FontScale, so the gap
             // scales with the rest of the text. EmptyLineCount is raised just above, so the
             // spacer counts as one of the empty lines.
             spacer.FontSize=6*FontScale;
             spacer.Text=fittedLine;
             spacer.LineHeight=LineSpacing*FontScale/2;
             spacer.Width=ContentPanel.Width;
             // InlineCollection.Add with a UIElement wraps the spacer in an InlineUIContainer, so
             // it sits inline in the same block between the sections' text.
             PredictionBlock.Inlines.Add (spacer);
             // Moving to the next section makes the next pass of the loop take the following
             // branch.
             section++;
          }
          
          // Only here is the filled PredictionBlock attached: it goes into SectionStack,
          // SectionStack goes into ContentPanel, and ContentPanel goes onto Page. The early return
          // in MixMode leaves Page without any of this content.
          SectionStack.Children.Add (PredictionBlock);
          ContentPanel.Children.Add (SectionStack);
          Page.Children.Add (ContentPanel);
          
       }
    }
}
