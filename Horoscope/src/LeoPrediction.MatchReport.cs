/*
 * Builds a compatibility report from rows of the [Matching] table and renders it into
 * PredictionDocument. BuildPrediction2 reads score and flag fields of the control and fetches the
 * Text and Text1 columns of chosen [Case] rows. Every fetch passes its result through the shared
 * GlobalFunction.gPredictionText. The method fills placeholder tags with entries of HouseNames,
 * RasiNames and PlanetNames, and cuts conditional <IF(...)>…<ENDIF> and <ELSE> blocks by plain
 * string search. OptMatchingStyle selects one of two sets of cases, and both end with case 46. The
 * joined text is then split into lines, turned into runs of a single paragraph, and stored back on
 * the control.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>Interaction logic for LeoPrediction.xaml</summary>
    public sealed partial class LeoPrediction : UserControl, IComponentConnector
    {
        /// <summary>
        /// Rebuilds the whole report on each call, clearing earlier text and blocks first so old
        /// and new sections never mix. It must run after the score and flag fields it reads have
        /// been set, since it only chooses cases and fills placeholders from them. It also writes
        /// the fields MatchingCountH, MatchingCountI and MatchingCountJ.
        /// </summary>
        private void BuildPrediction2()
        {
            // gPredictionText is both the channel each fetch writes into and the final output, so
            // it is emptied before anything is read.
            GlobalFunction.gPredictionText = "";
            PredictionDocument.Blocks.Clear();
            // text collects every section in order, and a section is normally closed by a blank
            // line ("\r\n\r\n").
            string text = "";
            // section holds the part of a template that follows an <IF(...)> marker, from which
            // the text up to <ENDIF> is cut.
            string section = "";
            string tableName = "Matching";
            // reference is passed by ref to every fetch and is not read anywhere else in this
            // method.
            string reference = "";
            // Reads one column of one [Case] row. For column "Text1" and case 42 the query is
            // Select Text1 from [Matching] where [Case]=42. The lines after each call read
            // GlobalFunction.gPredictionText, so the code relies on the call leaving the row text
            // there, and each fetch replaces what the previous one left. Most sections read Text
            // and then Text1 of the same case.
            Action<string, object> fetch = (column, caseNumber) =>
                GlobalFunction.GetUserPredictionWithColumnName(
                    string.Concat("Select ", column, " from [", tableName, "] where [Case]=", caseNumber),
                    tableName, column, ref reference, PredictionDatabase);

            // Style 0 first adds male sections: case 42 or 43, then MatchingCountG, then cases 4
            // to 9. Female sections follow: case 44 or 45, then MatchingCountH, then cases 17 to
            // 22. Cases 12, 10, 11, 13, 23, 24 and 26 come next, and case 46 closes the report.
            // Any other style uses cases 51 to 76 and then 46. Sections appear in the order of the
            // if statements, not in case-number order.
            if (GlobalFunction.ActiveSet.OptMatchingStyle == 0)
            {
                // ManglikScoreA is used as a 1-based house: HouseNames[ManglikScoreA - 1] turns 7
                // into index 6. Values 1, 4, 7, 8 and 12 read case 42, and any other value reads
                // case 43. Both branches index HouseNames the same way, so the value must lie in
                // 1–12 on either path.
                if (ManglikScoreA == 1 || ManglikScoreA == 4 || ManglikScoreA == 7 || ManglikScoreA == 8 || ManglikScoreA == 12)
                {
                    fetch("Text1", 42);
                    text = string.Concat(text, GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", HouseNames[ManglikScoreA - 1]), "\r\n\r\n");
                }
                else
                {
                    fetch("Text1", 43);
                    text = string.Concat(text, GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", HouseNames[ManglikScoreA - 1]), "\r\n\r\n");
                }
                // MatchingCountG is used directly as the case number, so 0 skips this section and
                // 2 reads case 2.
                if (MatchingCountG > 0)
                {
                    fetch("Text", MatchingCountG);
                    text += GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", HouseNames[ManglikScoreA - 1]);
                    // The Text line gets its own line break only when it has more than one
                    // character, so an empty Text column adds nothing here.
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", MatchingCountG);
                    text += GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", HouseNames[ManglikScoreA - 1]);
                    // This Replace runs on the whole accumulated text, not only on the body just
                    // fetched, so a <Rasi[MPariharRasi(0)]> tag anywhere earlier is filled as
                    // well, with RasiNames[NadiScore - 1].
                    text = string.Concat(text.Replace("<Rasi[MPariharRasi(0)]>", RasiNames[NadiScore - 1]), "\r\n\r\n");
                }
                if (BhakootFlag > 0)
                {
                    fetch("Text", 4);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 4);
                    // PlanetPairsA[5] holds a 1-based house, so a value of 9 selects
                    // HouseNames[8].
                    text = string.Concat(text, GlobalFunction.gPredictionText.Replace("<Position[MHouse(5)]>", HouseNames[PlanetPairsA[5] - 1]), "\r\n\r\n");
                }
                // Any of the three conditions enables case 5. Its Text1 is a template: shared
                // lead-in text, then three marked blocks for the retrograde, combust and dignity-7
                // cases, which must appear in that order.
                if (MaleMarsRetrograde > 0 || GrahaScore > 0 || MaleMarsDignity == 7)
                {
                    fetch("Text", 5);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 5);
                    // The text before the first <IF( is always kept. gPredictionText is then cut
                    // to begin at that marker, so the following IndexOf calls search only the
                    // conditional part.
                    text += GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.IndexOf("<IF("));
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF("));
                    section = "";
                    if (MaleMarsRetrograde > 0)
                    {
                        // The offset 19 is the length of "<IF(MMRetrog(0)>0)>", and the block ends
                        // at the next <ENDIF>. After the block is taken, the template is cut to
                        // the combust marker so the next search starts past it. When this flag is
                        // 0 no cut happens, and the combust marker is simply found further on.
                        section = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF(MMRetrog(0)>0)>") + 19);
                        text += section.Substring(0, section.IndexOf("<ENDIF>"));
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF(MMCombust(0)>0)>"));
                    }
                    if (GrahaScore > 0)
                    {
                        // The offset 20 is the length of "<IF(MMCombust(0)>0)>". The same
                        // cut-and-advance step then moves the template to the dignity-7 marker.
                        section = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF(MMCombust(0)>0)>") + 20);
                        text += section.Substring(0, section.IndexOf("<ENDIF>"));
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF(MMExaownDeb(0)=7)>"));
                    }
                    if (MaleMarsDignity == 7)
                    {
                        // The offset 22 is the length of "<IF(MMExaownDeb(0)=7)>". As the last
                        // block, it needs no further cut.
                        section = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF(MMExaownDeb(0)=7)>") + 22);
                        text += section.Substring(0, section.IndexOf("<ENDIF>"));
                    }
                    // The chosen blocks are joined with no separator between them, and a single
                    // blank line closes the section.
                    text += "\r\n\r\n";
                }
                // Case 6 uses the same template scheme for MaleMarsDignity 1 or 3. The enclosing
                // test means exactly one block is taken. The =1 block must still come before the
                // =3 marker, because the =1 branch cuts the template to that marker.
                if (MaleMarsDignity == 1 || MaleMarsDignity == 3)
                {
                    fetch("Text", 6);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 6);
                    text += GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.IndexOf("<IF("));
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF("));
                    section = "";
                    if (MaleMarsDignity == 1)
                    {
                        section = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF(MMExaownDeb(0)=1)>") + 22);
                        text += section.Substring(0, section.IndexOf("<ENDIF>"));
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF(MMExaownDeb(0)=3)>"));
                    }
                    if (MaleMarsDignity == 3)
                    {
                        section = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF(MMExaownDeb(0)=3)>") + 22);
                        text += section.Substring(0, section.IndexOf("<ENDIF>"));
                    }
                    text += "\r\n\r\n";
                }
                // The conjunction value is used directly as the PlanetNames index, with no 1
                // subtracted, unlike the house and sign lookups.
                if (MaleMarsConjunction > 0)
                {
                    fetch("Text", 7);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 7);
                    text = string.Concat(text, GlobalFunction.gPredictionText.Replace("<Planet[MMYuti(0)]>", PlanetNames[(int)MaleMarsConjunction]), "\r\n\r\n");
                }
                // Cases 8 and 9 append their Text1 unchanged, with no placeholders filled.
                if (VarnaScore > 0)
                {
                    fetch("Text", 8);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 8);
                    text = string.Concat(text, GlobalFunction.gPredictionText, "\r\n\r\n");
                }
                if (VashyaScore > 0)
                {
                    fetch("Text", 9);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 9);
                    text = string.Concat(text, GlobalFunction.gPredictionText, "\r\n\r\n");
                }
                // This is the female counterpart of the first male section. It uses ManglikScoreC,
                // cases 44 and 45, and the FMarsHouseLagna tag.
                if (ManglikScoreC == 1 || ManglikScoreC == 4 || ManglikScoreC == 7 || ManglikScoreC == 8 || ManglikScoreC == 12)
                {
                    fetch("Text1", 44);
                    text = string.Concat(text, GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", HouseNames[ManglikScoreC - 1]), "\r\n\r\n");
                }
                else
                {
                    fetch("Text1", 45);
                    text = string.Concat(text, GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", HouseNames[ManglikScoreC - 1]), "\r\n\r\n");
                }
                if (MatchingCountH > 0)
                {
                    // In MatchingMode 0 the field MatchingCountH itself is raised by 13 before
                    // use, so a value of 2 reads case 15. Because a field is changed rather than a
                    // local, the raised value remains after the method returns.
                    if (MatchingMode == 0)
                        MatchingCountH += 13;
                    fetch("Text", MatchingCountH);
                    text += GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", HouseNames[ManglikScoreC - 1]);
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", MatchingCountH);
                    // A trailing line break in this Text1 is dropped, so that appending "\r\n\r\n"
                    // still leaves exactly one blank line after the section.
                    if (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    text += GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", HouseNames[ManglikScoreC - 1]);
                    // As in the male section, this Replace covers the whole report so far, and
                    // fills the tag with RasiNames[YoniFlag - 1].
                    text = string.Concat(text.Replace("<Rasi[FPariharRasi(0)]>", RasiNames[YoniFlag - 1]), "\r\n\r\n");
                }
                if (PlanetPairE > 0)
                {
                    fetch("Text", 17);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 17);
                    // PlanetPairsB[5] is the female-side 1-based house for case 17, in the same
                    // way that PlanetPairsA[5] is for case 4.
                    text = string.Concat(text, GlobalFunction.gPredictionText.Replace("<Position[FHouse(5)]>", HouseNames[PlanetPairsB[5] - 1]), "\r\n\r\n");
                }
                // Case 18 repeats the template scheme of case 5 with FM markers.
                // FemaleMarsRetrograde, FemaleMarsCombust and VarnaFlag == 7 select the blocks,
                // and the same marker lengths and block order apply.
                if (FemaleMarsRetrograde > 0 || FemaleMarsCombust > 0 || VarnaFlag == 7)
                {
                    fetch("Text", 18);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 18);
                    text += GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.IndexOf("<IF("));
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF("));
                    section = "";
                    if (FemaleMarsRetrograde > 0)
                    {
                        section = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF(FMRetrog(0)>0)>") + 19);
                        text += section.Substring(0, section.IndexOf("<ENDIF>"));
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF(FMCombust(0)>0)>"));
                    }
                    if (FemaleMarsCombust > 0)
                    {
                        section = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF(FMCombust(0)>0)>") + 20);
                        text += section.Substring(0, section.IndexOf("<ENDIF>"));
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF(FMExaownDeb(0)=7)>"));
                    }
                    if (VarnaFlag == 7)
                    {
                        section = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF(FMExaownDeb(0)=7)>") + 22);
                        text += section.Substring(0, section.IndexOf("<ENDIF>"));
                    }
                    text += "\r\n\r\n";
                }
                // Case 19 mirrors case 6, with VarnaFlag 1 or 3 choosing exactly one of the =1 and
                // =3 blocks.
                if (VarnaFlag == 1 || VarnaFlag == 3)
                {
                    fetch("Text", 19);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 19);
                    text += GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.IndexOf("<IF("));
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF("));
                    section = "";
                    if (VarnaFlag == 1)
                    {
                        section = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF(FMExaownDeb(0)=1)>") + 22);
                        text += section.Substring(0, section.IndexOf("<ENDIF>"));
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF(FMExaownDeb(0)=3)>"));
                    }
                    if (VarnaFlag == 3)
                    {
                        section = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<IF(FMExaownDeb(0)=3)>") + 22);
                        text += section.Substring(0, section.IndexOf("<ENDIF>"));
                    }
                    text += "\r\n\r\n";
                }
                if (FemaleMarsConjunction > 0)
                {
                    fetch("Text", 20);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 20);
                    // FemaleMarsConjunction is used directly as the PlanetNames index, the same
                    // way as the male conjunction.
                    text = string.Concat(text, GlobalFunction.gPredictionText.Replace("<Planet[FMYuti(0)]>", PlanetNames[(int)FemaleMarsConjunction]), "\r\n\r\n");
                }
                // Cases 21 and 22 append their Text1 as fetched.
                if (MaitriFlag > 0)
                {
                    fetch("Text", 21);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 21);
                    text = string.Concat(text, GlobalFunction.gPredictionText, "\r\n\r\n");
                }
                if (PlanetPairA > 0)
                {
                    fetch("Text", 22);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 22);
                    text = string.Concat(text, GlobalFunction.gPredictionText, "\r\n\r\n");
                }
                if (TaraScore > 0)
                {
                    fetch("Text", 12);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 12);
                    // The <MarksObtained(8)> tag receives MarksObtained converted to text.
                    text = string.Concat(text, GlobalFunction.gPredictionText.Replace("<MarksObtained(8)>", MarksObtained.ToString()), "\r\n\r\n");
                }
                // GanaFlag, and NadiFlag below, are used as 1-based houses, so a value of 4 gives
                // HouseNames[3].
                if (GanaFlag > 0)
                {
                    fetch("Text", 10);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 10);
                    text = string.Concat(text, GlobalFunction.gPredictionText.Replace("<Position[RinF147812(0)]>", HouseNames[GanaFlag - 1]), "\r\n\r\n");
                }
                if (NadiFlag > 0)
                {
                    fetch("Text", 11);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 11);
                    text = string.Concat(text, GlobalFunction.gPredictionText.Replace("<Position[SinF147812(0)]>", HouseNames[NadiFlag - 1]), "\r\n\r\n");
                }
                if (FemalePlanetIn3611 > 0)
                {
                    fetch("Text", 13);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 13);
                    // FemalePlanetIn3611 fills two tags. It is the PlanetNames index, and also the
                    // index into PlanetPairsB, whose entry is a 1-based house. For example, with
                    // value 3 and PlanetPairsB[3] equal to 6, the house tag becomes HouseNames[5].
                    text = string.Concat(text, GlobalFunction.gPredictionText.Replace("<Planet[PinF3611(0)]>", PlanetNames[(int)FemalePlanetIn3611]).Replace("<Position[FHouse[PinF3611(0)]>", HouseNames[PlanetPairsB[(int)FemalePlanetIn3611] - 1]), "\r\n\r\n");
                }
                // PlanetPairD, and PlanetPairC below, are used as 1-based houses for cases 23 and
                // 24.
                if (PlanetPairD > 0)
                {
                    fetch("Text", 23);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 23);
                    text = string.Concat(text, GlobalFunction.gPredictionText.Replace("<Position[RinM147812(0)]>", HouseNames[PlanetPairD - 1]), "\r\n\r\n");
                }
                if (PlanetPairC > 0)
                {
                    fetch("Text", 24);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 24);
                    text = string.Concat(text, GlobalFunction.gPredictionText.Replace("<Position[SinM147812(0)]>", HouseNames[PlanetPairC - 1]), "\r\n\r\n");
                }
                if (PlanetPairB > 0)
                {
                    fetch("Text", 26);
                    text += GlobalFunction.gPredictionText;
                    if (GlobalFunction.gPredictionText.Length > 1)
                        text += "\r\n";
                    fetch("Text1", 26);
                    // PlanetPairB works the same way for case 26, but takes its house from
                    // PlanetPairsA.
                    text = string.Concat(text, GlobalFunction.gPredictionText.Replace("<Planet[PinM3611(0)]>", PlanetNames[(int)PlanetPairB]).Replace("<Position[FHouse[PinM3611(0)]]>", HouseNames[PlanetPairsA[(int)PlanetPairB] - 1]), "\r\n\r\n");
                }
                // Case 46 is a closing template split at <ELSE>. With ChoiceMode 0, the
                // <IF(<Flag1=0>)> tag is removed and the part before <ELSE> is kept. Otherwise
                // everything after the 6-character <ELSE> is kept, with <ENDIF> removed.
                fetch("Text1", 46);
                if (ChoiceMode == 0)
                {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<IF(<Flag1=0>)>", "");
                    text += GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.IndexOf("<ELSE>"));
                }
                else
                    text += GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<ELSE>") + 6).Replace("<ENDIF>", "");
                text += "\r\n\r\n";
            }
            else
            {
                // The first section picks one of four cases by whether ManglikScoreA and
                // ManglikScoreB each fall in 1, 4, 7, 8 or 12. Both in the set reads case 51, only
                // A reads 53, only B reads 54, and neither reads 52. text is assigned here rather
                // than appended, which makes no difference since it is still empty.
                if (ManglikScoreA == 1 || ManglikScoreA == 4 || ManglikScoreA == 7 || ManglikScoreA == 8 || ManglikScoreA == 12)
                {
                    if (ManglikScoreB == 1 || ManglikScoreB == 4 || ManglikScoreB == 7 || ManglikScoreB == 8 || ManglikScoreB == 12)
                    {
                        fetch("Text1", 51);
                        text = GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", HouseNames[ManglikScoreA - 1]);
                    }
                    else
                    {
                        fetch("Text1", 53);
                        text = GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", HouseNames[ManglikScoreA - 1]);
                    }
                }
                else if (ManglikScoreB == 1 || ManglikScoreB == 4 || ManglikScoreB == 7 || ManglikScoreB == 8 || ManglikScoreB == 12)
                {
                    fetch("Text1", 54);
                    text = GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", HouseNames[ManglikScoreA - 1]);
                }
                else
                {
                    fetch("Text1", 52);
                    text = GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", HouseNames[ManglikScoreA - 1]);
                }
                // This runs after the choice, so the <Position[MMovesinChalit(0)]> tag is filled
                // whichever case was read. ManglikScoreB must therefore be 1–12 on every path.
                text = text.Replace("<Position[MMovesinChalit(0)]>", HouseNames[ManglikScoreB - 1]);
                text += "\r\n\r\n";
                // MatchingCountI keeps ManglikScoreF only when PlanetPairH is 0 and PlanetPairF is
                // 1, 4, 7, 8 or 12. In every other case it is 0, and it gates cases 56 and 57.
                MatchingCountI = 0;
                if (PlanetPairH == 0)
                {
                    if (PlanetPairF == 1 || PlanetPairF == 4 || PlanetPairF == 7 || PlanetPairF == 8 || PlanetPairF == 12)
                        MatchingCountI = ManglikScoreF;
                    else
                        MatchingCountI = 0;
                }
                // When ManglikPointsA is 1, case 55 is read with its sign taken from
                // RasiNames[ManglikFlagsA[3] - 1], and case 56 follows if MatchingCountI is
                // positive. Otherwise case 57 alone is added when MatchingCountI is positive, and
                // nothing is added when it is 0.
                if (ManglikPointsA == 1)
                {
                    fetch("Text1", 55);
                    text += GlobalFunction.gPredictionText.Replace("<Rasi[MMarsRasi(0)]>", RasiNames[ManglikFlagsA[3] - 1]);
                    if (MatchingCountI > 0)
                    {
                        fetch("Text1", 56);
                        text += GlobalFunction.gPredictionText.Replace("<Position[MMovesinChalit(0)]>", HouseNames[ManglikScoreF - 1]);
                    }
                    text += "\r\n\r\n";
                }
                else if (MatchingCountI > 0)
                {
                    fetch("Text1", 57);
                    text += GlobalFunction.gPredictionText.Replace("<Position[MMovesinChalit(0)]>", HouseNames[ManglikScoreF - 1]);
                    text += "\r\n\r\n";
                }
                // The female mirror of the first section uses ManglikScoreC and ManglikScoreD.
                // Both in the set reads case 58, only C reads 60, only D reads 61, and neither
                // reads 59. The FMarsHouseMoon tag is then filled from ManglikScoreD.
                if (ManglikScoreC == 1 || ManglikScoreC == 4 || ManglikScoreC == 7 || ManglikScoreC == 8 || ManglikScoreC == 12)
                {
                    if (ManglikScoreD == 1 || ManglikScoreD == 4 || ManglikScoreD == 7 || ManglikScoreD == 8 || ManglikScoreD == 12)
                    {
                        fetch("Text1", 58);
                        text += GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", HouseNames[ManglikScoreC - 1]);
                    }
                    else
                    {
                        fetch("Text1", 60);
                        text += GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", HouseNames[ManglikScoreC - 1]);
                    }
                }
                else if (ManglikScoreD == 1 || ManglikScoreD == 4 || ManglikScoreD == 7 || ManglikScoreD == 8 || ManglikScoreD == 12)
                {
                    fetch("Text1", 61);
                    text += GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", HouseNames[ManglikScoreC - 1]);
                }
                else
                {
                    fetch("Text1", 59);
                    text += GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", HouseNames[ManglikScoreC - 1]);
                }
                text = text.Replace("<Position[FMarsHouseMoon(0)]>", HouseNames[ManglikScoreD - 1]);
                text += "\r\n\r\n";
                // MatchingCountJ follows the same rule as MatchingCountI, using PlanetPairI,
                // PlanetPairG and ManglikScoreE, and gates cases 62 to 64.
                MatchingCountJ = 0;
                if (PlanetPairI == 0)
                {
                    if (PlanetPairG == 1 || PlanetPairG == 4 || PlanetPairG == 7 || PlanetPairG == 8 || PlanetPairG == 12)
                        MatchingCountJ = ManglikScoreE;
                    else
                        MatchingCountJ = 0;
                }
                if (ManglikPointsB == 1)
                {
                    fetch("Text1", 62);
                    text += GlobalFunction.gPredictionText.Replace("<Rasi[FMarsRasi(0)]>", RasiNames[ManglikFlagsB[3] - 1]);
                    if (MatchingCountJ > 0)
                    {
                        fetch("Text1", 63);
                        text += GlobalFunction.gPredictionText.Replace("<Position[FMovesinChalit(0)]>", HouseNames[ManglikScoreE - 1]);
                    }
                    text += "\r\n\r\n";
                }
                else if (MatchingCountJ > 0)
                {
                    fetch("Text1", 64);
                    text += GlobalFunction.gPredictionText.Replace("<Position[FMovesinChalit(0)]>", HouseNames[ManglikScoreE - 1]);
                    text += "\r\n\r\n";
                }
                // Only the first positive value among MatchingCountC, A, F, D, B and E, checked in
                // that order, adds a section. The first three choose their case by ManglikScoreA
                // and the last three by ManglikScoreC, using the same in-set test. The count
                // itself then fills that section's tag.
                if (MatchingCountC > 0)
                {
                    if (ManglikScoreA == 1 || ManglikScoreA == 4 || ManglikScoreA == 7 || ManglikScoreA == 8 || ManglikScoreA == 12)
                    {
                        fetch("Text1", 65);
                        text += GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", HouseNames[ManglikScoreA - 1]);
                    }
                    else
                    {
                        fetch("Text1", 66);
                        text += GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", HouseNames[ManglikScoreA - 1]);
                    }
                    // MatchingCountC is used directly as the PlanetNames index, and this Replace,
                    // like the ones below, scans the whole report.
                    text = text.Replace("<Planet[FSunKet(0)]>", PlanetNames[(int)MatchingCountC]);
                }
                else if (MatchingCountA > 0)
                {
                    if (ManglikScoreA == 1 || ManglikScoreA == 4 || ManglikScoreA == 7 || ManglikScoreA == 8 || ManglikScoreA == 12)
                    {
                        fetch("Text1", 67);
                        text += GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", HouseNames[ManglikScoreA - 1]);
                    }
                    else
                    {
                        fetch("Text1", 68);
                        text += GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", HouseNames[ManglikScoreA - 1]);
                    }
                    // The house lookups in this chain index HouseNames with the count itself, with
                    // no 1 subtracted, so 3 selects HouseNames[3].
                    text = text.Replace("<Position[FSaturn(0)]>", HouseNames[(int)MatchingCountA]);
                }
                else if (MatchingCountF > 0)
                {
                    if (ManglikScoreA == 1 || ManglikScoreA == 4 || ManglikScoreA == 7 || ManglikScoreA == 8 || ManglikScoreA == 12)
                    {
                        fetch("Text1", 69);
                        text += GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", HouseNames[ManglikScoreA - 1]);
                    }
                    else
                    {
                        fetch("Text1", 70);
                        text += GlobalFunction.gPredictionText.Replace("<Position[MMarsHouseLagna(0)]>", HouseNames[ManglikScoreA - 1]);
                    }
                    text = text.Replace("<Position[FRahu(0)]>", HouseNames[(int)MatchingCountF]);
                }
                else if (MatchingCountD > 0)
                {
                    if (ManglikScoreC == 1 || ManglikScoreC == 4 || ManglikScoreC == 7 || ManglikScoreC == 8 || ManglikScoreC == 12)
                    {
                        fetch("Text1", 71);
                        text += GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", HouseNames[ManglikScoreC - 1]);
                    }
                    else
                    {
                        fetch("Text1", 72);
                        text += GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", HouseNames[ManglikScoreC - 1]);
                    }
                    text = text.Replace("<Planet[MSunKet(0)]>", PlanetNames[(int)MatchingCountD]);
                }
                else if (MatchingCountB > 0)
                {
                    if (ManglikScoreC == 1 || ManglikScoreC == 4 || ManglikScoreC == 7 || ManglikScoreC == 8 || ManglikScoreC == 12)
                    {
                        fetch("Text1", 73);
                        text += GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", HouseNames[ManglikScoreC - 1]);
                    }
                    else
                    {
                        fetch("Text1", 74);
                        text += GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", HouseNames[ManglikScoreC - 1]);
                    }
                    text = text.Replace("<Position[MSaturn(0)]>", HouseNames[(int)MatchingCountB]);
                }
                else if (MatchingCountE > 0)
                {
                    if (ManglikScoreC == 1 || ManglikScoreC == 4 || ManglikScoreC == 7 || ManglikScoreC == 8 || ManglikScoreC == 12)
                    {
                        fetch("Text1", 75);
                        text += GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", HouseNames[ManglikScoreC - 1]);
                    }
                    else
                    {
                        fetch("Text1", 76);
                        text += GlobalFunction.gPredictionText.Replace("<Position[FMarsHouseLagna(0)]>", HouseNames[ManglikScoreC - 1]);
                    }
                    text = text.Replace("<Position[MRahu(0)]>", HouseNames[(int)MatchingCountE]);
                }
                // The closing case 46 works as in style 0, but here it directly follows the
                // previous section with no blank line in between.
                fetch("Text1", 46);
                if (ChoiceMode == 0)
                {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<IF(<Flag1=0>)>", "");
                    text += GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.IndexOf("<ELSE>"));
                }
                else
                    text += GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("<ELSE>") + 6).Replace("<ENDIF>", "");
            }

            // Every trailing line break is stripped, so a report ending in "\r\n\r\n" loses both
            // and no empty line is rendered at the end.
            while (text.EndsWith("\r\n"))
                text = text.Substring(0, text.Length - 2);
            GlobalFunction.gPredictionText = text;
            // The joined text is passed through ReplaceNamePlaceholders before rendering, and that
            // result becomes the stored report.
            GlobalFunction.gPredictionText = ReplaceNamePlaceholders(GlobalFunction.gPredictionText);
            // Colours come from GlobalState.FontScheme. The separate scheme loaded below is used
            // only to choose the font family.
            PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDocument.FontSize = PredictionFontSize;
            PredictionDocument.TextAlignment = TextAlignment.Justify;
            // A default FontFamily stays in use unless PredictionFontFamily is 1 or 2, and its
            // Source is what FormatRuns receives.
            FontFamily fontFamily = new FontFamily();
            ThemePalette fontScheme = GlobalState.LoadDefaultFontScheme();
            if (GlobalFunction.PredictionFontFamily == 1)
                fontFamily = fontScheme.TextFamily11;
            else if (GlobalFunction.PredictionFontFamily == 2)
                fontFamily = fontScheme.TextFamily16;
            // The whole report goes into this one paragraph, and line breaks are kept as text
            // inside its runs.
            Paragraph paragraph = new Paragraph();
            // Splitting on <Bold> removes those tags, and each piece then receives the same line
            // handling below. Empty pieces, such as the one produced by a tag at the very start,
            // are skipped.
            string[] boldParts = GlobalFunction.gPredictionText.Split(new string[] { "<Bold>" }, StringSplitOptions.None);
            for (int i = 0; i < boldParts.Length; i++)
            {
                if (boldParts[i] != "")
                {
                    // Each line gets its "\r\n" back when it becomes a run, so the line structure
                    // of the report survives the split.
                    string[] lines = boldParts[i].Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    for (int j = 0; j < lines.Length; j++)
                    {
                        string line = lines[j];
                        // A line carrying <Font> or </Font> becomes one run in
                        // PredictionFonts.TextFamily12 with the theme colours. "<Font> " is
                        // removed together with the space that follows it.
                        if (lines[j].Contains("<Font>") || lines[j].Contains("</Font>"))
                        {
                            line = line.Replace("<Font> ", "").Replace("</Font>", "");
                            Run run = new Run();
                            run.Text = line + "\r\n";
                            run.FontFamily = PredictionFonts.TextFamily12;
                            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                            run.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                            paragraph.Inlines.Add(run);
                            if (paragraph.Parent == null)
                                PredictionDocument.Blocks.Add(paragraph);
                        }
                        else
                        {
                            // FormatRuns receives the line, the chosen font's Source,
                            // PredictionFontSize, the names from MaleSet and FemaleSet, and the
                            // Source of TextFamily25. It returns a list of runs for that line.
                            string[] names = new string[2];
                            names[0] = GlobalFunction.MaleSet.Name;
                            names[1] = GlobalFunction.FemaleSet.Name;
                            List<Run> runs = TextLayout.FormatRuns(line + "\r\n", fontFamily.Source, PredictionFontSize, names, GlobalState.FontScheme.TextFamily25.Source);
                            foreach (Run item in runs)
                                paragraph.Inlines.Add(item);
                            // All runs go into the one paragraph created above, and that same
                            // paragraph object is added here only once.
                            if (paragraph.Parent == null)
                                PredictionDocument.Blocks.Add(paragraph);
                        }
                    }
                }
            }
            // The flag is cleared and copied to FromDatabase, so a report built here is marked as
            // not coming from the database. PredictionText keeps the final text.
            // DocumentFontFamily records the document's current family, which this method does not
            // set itself.
            GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = GlobalFunction.PredictionFromDBFlag;
            PredictionText = GlobalFunction.gPredictionText;
            DocumentFontFamily = PredictionDocument.FontFamily;
        }
    }
}
