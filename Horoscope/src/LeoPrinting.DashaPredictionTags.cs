/*
 * Turns prediction templates into printable text and builds a framed page of header lines for the
 * print view. Two index finders read the dasha date lists that a Dashas instance fills, and pick
 * the period slots that cover a start year and an end year. Those slot numbers then select the
 * dates that ReplaceDashaTokens and BuildDashaText write into tags such as "<MahaDasaFrom[n]>" or
 * "<MDFrom>". The other replace methods each handle one family of tags (debt condition, names,
 * readings, bold font runs, prediction years, planets and dates) and return the changed text.
 * BuildDashaText instead rewrites the shared GlobalFunction.gPredictionText in place.
 * BuildPageLayout scales fonts and sizes from the page size and adds a bordered five-row grid of
 * text to Page.
 */
using Microsoft.Win32;
using System.Diagnostics;
using System;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
using System.Data;
using System.Reflection;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Returns two slot numbers from the date list that CallDashaPredictionCalc writes into
        /// strOutAntar. intOutMD is the slot running during intStartYear, and intOutMDEnd is the
        /// first slot whose year reaches intEndYear. Each entry is read as a '/'-separated date
        /// whose third field is the year, and only the first nine of the ten entries are checked.
        /// An entry that is null or has fewer than three fields makes the method throw.
        /// </summary>
        private void FindDashaIndexes(int intStartYear, int intEndYear, out int intOutMD, out int intOutMDEnd, out string[] strOutAntar, out short[] shrOutAntarSDLord, out double[] dblOutAntarLords)
        {
            // Each call replaces the DashaCalculator field with a new Dashas instance.
            DashaCalculator = new Dashas();

            strOutAntar = new string[10];
            shrOutAntarSDLord = new short[9];
            // The lord array starts null. Whatever the call below assigns to it through ref is
            // what the caller receives.
            dblOutAntarLords = null;
            int shrRetAnt = 0;

            // All arrays and the count are passed by ref, so the values this call stores in them
            // are what the loops below read and the caller gets back.
            DashaCalculator.CallDashaPredictionCalc(1, 0, ref dblOutAntarLords, ref shrRetAnt, ref strOutAntar, ref shrOutAntarSDLord, 1);
            // Both outputs are set after the call, so they keep 0 when no entry qualifies in the
            // loops below.
            intOutMD = 0;
            intOutMDEnd = 0;

            int intMD = intStartYear;
            for (int intMDCntr = 0; intMDCntr < 9; intMDCntr++)
            {
                string bla = strOutAntar[intMDCntr].ToString();
                string[] bl = bla.Split('/');
                // The slot before the first date reaching the start year is the one running in
                // that year. Example: with years 1985, 1992 and 2008 in slots 0 to 2 and a start
                // year of 2000, slot 2 is the first at or past 2000, so intOutMD becomes 1, the
                // slot that begins in 1992.
                if (Convert.ToInt32(bl[2]) >= intMD)
                {
                    intOutMD = intMDCntr - 1;
                    // When slot 0 already reaches the start year, the index minus one is -1, so
                    // the result is clamped to slot 0.
                    if (intOutMD >= 0)
                    {
                        break;
                    }
                    else
                    {
                        intOutMD = 0;
                        break;
                    }
                }
            }

            for (int intMDEnd = 0; intMDEnd < 9; intMDEnd++)
            {
                string tt = strOutAntar[intMDEnd].ToString();
                string[] t = tt.Split('/');
                // The end slot is the first date at or after intEndYear itself, not the one before
                // it. With the years above and an end year of 2000, intOutMDEnd is 2.
                if (Convert.ToInt32(t[2]) >= intEndYear)
                {
                    intOutMDEnd = intMDEnd;
                    if (intOutMDEnd >= 0)
                    {
                        break;
                    }
                    else
                    {
                        intOutMDEnd = 0;
                        return;
                    }
                }
            }
        } //end method FindDashaIndexes

        /// <summary>
        /// Does for the sub-periods of one main period what FindDashaIndexes does for main periods.
        /// intOutAD is the slot running at intStartYear, and intOutSDEnd is the first slot whose
        /// year reaches intEndYear. It uses its own Dashas instance, so the DashaCalculator field
        /// is not touched. Unlike FindDashaIndexes, when no entry reaches the end year, intOutSDEnd
        /// ends as 8, the last slot checked, rather than 0.
        /// </summary>
        private void FindSubDashaIndexes(int intStartYear, int intEndYear, int intMDCntr, out int intOutAD, out int intOutSDEnd, out string[] strOutAntar, out short[] shrOutAntarSDLord, out double[] dblOutAntarLords)
        {
            Dashas _SubDashaObject = new Dashas();

            string[] strTempOutAntar = new string[10];
            short[] shrTempOutAntarSDLord = new short[9];
            double[] dblTempLords = null;

            strOutAntar = new string[10];
            shrOutAntarSDLord = new short[9];
            dblOutAntarLords = null;

            int retAnt = 0;
            int retSub = 0;
            int intMD = intStartYear;

            // Runs on the same instance before CallDashaCalc and writes into the Temp arrays. The
            // arrays returned to the caller are filled only by the next call.
            _SubDashaObject.CallDashaPredictionCalc(1, 0, ref dblTempLords, ref retAnt, ref strTempOutAntar, ref shrTempOutAntarSDLord);
            // intMDCntr is zero-based, as FindDashaIndexes returns it, and is passed one-based, so
            // main slot 0 becomes 1. The byte cast keeps the value only while intMDCntr stays
            // within -1 to 254.
            _SubDashaObject.CallDashaCalc(2, 0, (byte)(intMDCntr+1), ref dblOutAntarLords, ref retSub, ref strOutAntar, ref shrOutAntarSDLord);

            intOutAD = 0;
            intOutSDEnd = 0;

            for (int intAntarDCntr = 0; intAntarDCntr < 9; intAntarDCntr++)
            {
                string bla = strOutAntar[intAntarDCntr].ToString();
                string[] bl = bla.Split('/');
                // Same rule as the main-period search: take the slot before the first one whose
                // year reaches intStartYear, clamped to 0.
                if (Convert.ToInt32(bl[2]) >= intMD)
                {
                    intOutAD = intAntarDCntr - 1;
                    if (intOutAD >= 0)
                    {
                        break;
                    }
                    else
                    {
                        intOutAD = 0;
                        break;
                    }
                }
            }


            for (int intSDEnd = 0; intSDEnd < 9; intSDEnd++)
            {
                string tt = strOutAntar[intSDEnd].ToString();
                string[] t = tt.Split('/');
                if (Convert.ToInt32(t[2]) >= intEndYear)
                {
                    intOutSDEnd = intSDEnd;
                    if (intOutSDEnd >= 0)
                    {
                        break;
                    }
                    else
                    {
                        intOutSDEnd = 0;
                        return;
                    }
                }
                // Reached only when this entry's year is below intEndYear. A loop with no match
                // therefore leaves 8, the last slot checked. Example: if every sub-period year
                // falls before an end year of 2050, intOutSDEnd is 8.
                intOutSDEnd = intSDEnd;
            }
        } //end method FindSubDashaIndexes

        /// <summary>
        ///  Convert prediction text to actual prediction values.
        /// </summary>
        /// <param name="strPredictionText"></param>
        /// <param name="strVariables"></param>
        /// <param name="strVarType"></param>
        /// <param name="dblPlanetpos"></param>
        /// <param name="fnt"></param>
        /// <param name="intPgNo"></param>
        /// <param name="dblWidth"></param>
        /// <param name="dblAW"></param>
        /// <param name="dblAH"></param>
        /// <returns></returns>
        private string ReplaceTemplateTags(string strPredictionText, string strVariables, string strVarType, double dblPlanetpos, FontFamily fnt, double intPgNo, double dblWidth, double dblAW, double dblAH)
        {
            char[] delimiter = new char[1];

            int intCntr = 0;
            int elseIndex = 0;
            int endIfIndex = 0;
            int intDebtNo = 0;
            int intDebtvalues = 0;

            // The text is returned unchanged unless a branch below matches. Only one branch runs
            // per call, in this order: for AstroVars, the debt condition, then the name tags, then
            // the reading tag; for PrintVars, the bold font run. Any other variable type returns
            // the input as it is.
            string strResult = strPredictionText;
            delimiter[0] = '$';
            // strVariables is a '$'-separated list of entries. Each entry is read below as
            // ':'-separated fields, with the tag name in the first field and its value in the
            // third.
            string[] strVarList = strVariables.Split(delimiter);
            if (strVarType == "AstroVars only")
            {
                if (strPredictionText.Contains("<If(Rina=1)>"))
                {
                    // The last two '$' pieces are skipped. Every other piece must have at least
                    // three ':' fields, or indexing parts[2] throws. If several entries are named
                    // "[DebtNo]", the last non-empty one wins; without one, the number stays 0.
                    for (intCntr = 0; intCntr < strVarList.Length - 2; intCntr++)
                    {
                        string variable = strVarList[intCntr];
                        string[] parts = variable.Split(':');

                        if (parts[2].Length > 0)
                        {
                            if (parts[0] == "[DebtNo]")
                            {
                                intDebtNo = Convert.ToInt32(parts[2]);
                            }
                        }
                    }
                    // The debt number picks the column name: a DebtNo of 3 reads DebtsNo3 from
                    // PredictionKeys, with "LeoMaster" passed to GetExecuteScalar. The scalar is
                    // then converted to an int.
                    string sql = "select DebtsNo" + intDebtNo + " from [PredictionKeys]";

                    intDebtvalues = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(sql, "LeoMaster", true));

                    // endIfIndex is still 0 here, so the search for "<Else>" starts at the
                    // beginning of the text.
                    elseIndex = strPredictionText.IndexOf("<Else>", endIfIndex);
                    // A stored value of 1 keeps the if part: the text from index 12, the length of
                    // "<If(Rina=1)>", up to "<Else>". This means the If tag must open the text.
                    // Any other value keeps the part between "<Else>", which is six characters
                    // long, and "<EndIf>".
                    if (intDebtvalues == 1)
                    {
                        strResult = strPredictionText.Substring(12, elseIndex - 12);
                    }
                    else
                    {
                        endIfIndex = strPredictionText.IndexOf("<EndIf>", 0);
                        strResult = strPredictionText.Substring(elseIndex + 6, endIfIndex - (elseIndex + 6));
                    }
                }
                else if(strPredictionText.Contains("<Name.1>")||strPredictionText.Contains("<Name.2>"))
                {
                    // Both name tags are replaced in one pass, with the male and female set names.
                    // Either tag alone is enough to enter this branch.
                    strResult=strPredictionText.Replace("<Name.1>",GlobalFunction.MaleSet.Name).Replace("<Name.2>",GlobalFunction.FemaleSet.Name);
                }
                else if(strPredictionText.Contains("<Rudraksh>"))
                {
                    Prediction rudraksh = new Prediction();
                    System.Collections.ArrayList readings = rudraksh.GetRudrakshReading();
                    string readingText = "";
                    // Each reading is followed by "] ", and the last two characters are dropped at
                    // the end. Example: readings "A" and "B" give "A] B] ", trimmed to "A] B".
                    // With no readings the tag is replaced by an empty string.
                    for (int i = 0; i < readings.Count; i++)
                        readingText = readingText + readings[i].ToString() + "] ";
                    if (readingText.Length > 1)
                        readingText = readingText.Substring(0, readingText.Length - 2);
                    strResult = strPredictionText.Replace("<Rudraksh>",readingText);
                }
            }
            else if (strVarType == "PrintVars only" && strPredictionText.Contains("<Bold>"))
            {
                // This text is drawn right away by AddFontText rather than returned, so the method
                // gives back an empty string in this case.
                string plainText = strPredictionText.Replace("<Bold>", "");
                // The font name is taken from after "<Font><", which is seven characters, up to
                // the first "/>". Example: "<Font><X/>Hi</Font>" gives the name "X", and removing
                // the tags leaves "Hi" for drawing.
                string fontName = plainText.Substring(plainText.IndexOf("<Font><") + 7, plainText.IndexOf("/>") - plainText.IndexOf("<Font><") - 7);
                plainText = plainText.ToString().Replace("</Bold>", "").Replace("<Font>", "").Replace("</Font>", "").Replace("<" + fontName + "/>", "");
                AddFontText(plainText, dblPlanetpos, fnt, intPgNo, dblWidth, dblAW, dblAH);
                strResult = "";
            }
            return strResult;
        } //end method ReplaceTemplateTags

        /// <summary>
        /// Replace the prediction year tags
        /// </summary>
        /// <param name="strPredictionText"></param>
        /// <param name="dblPlanetpos"></param>
        /// <param name="fnt"></param>
        /// <param name="dblWidth"></param>
        /// <param name="dblNo"></param>
        /// <param name="dblOne"></param>
        /// <param name="dblTwo"></param>
        /// <returns></returns>
        private string ReplacePredictionYear(string strPredictionText, double dblPlanetpos, FontFamily fnt, double dblWidth, double dblNo, double dblOne, double dblTwo)
        {
            // Year plus PageIndex gives the year shown on the current page, and
            // "<PredictionYearTo>" gets the year after it. Example: Year 2024 and PageIndex 2 give
            // From 2026 and To 2027. Because of the else, "<PredictionYearFrom>" is left in place
            // when "<PredictionYear>" is also present.
            if (strPredictionText.Contains("<PredictionYear>"))
            {
                strPredictionText = strPredictionText.Replace("<PredictionYear>", (Year + PageIndex).ToString());
            }
            else if (strPredictionText.Contains("<PredictionYearFrom>"))
            {
                strPredictionText = strPredictionText.Replace("<PredictionYearFrom>", (Year + PageIndex).ToString());
            }
            if (strPredictionText.Contains("<PredictionYearTo>"))
            {
                strPredictionText = strPredictionText.Replace("<PredictionYearTo>", (Year + 1 + PageIndex).ToString());
            }
            return strPredictionText;
        } //end method ReplacePredictionYear

        /// <summary>
        /// Replace Planet 1 / Planet 2 and Date 1 / Date 2 tags
        /// </summary>
        /// <param name="strPredictionText"></param>
        /// <param name="strPlname"></param>
        /// <param name="strPrdkey"></param>
        /// <returns></returns>
        private string ReplacePlanetAndDateTags(string strPredictionText, string strPlname, string strPrdkey)
        {
            // Returns an empty string, not the input, when neither pair of tags is present. Planet
            // tags take priority: if both pairs occur, the date tags are left in the result.
            // strPlname fills the first tag of each pair and strPrdkey the second.
            string strResult="";
            if (strPredictionText.Contains("<Planet1>") || strPredictionText.Contains("<Planet2>"))
            {
                strResult = strPredictionText.Replace("<Planet1>", strPlname).Replace("<Planet2>", strPrdkey);
            }
            else if (strPredictionText.Contains("<Date1>") || strPredictionText.Contains("<Date2>"))
            {
                strResult = strPredictionText.Replace("<Date1>", strPlname).Replace("<Date2>", strPrdkey);
            }
            return strResult;
        } //end method ReplacePlanetAndDateTags

        /// <summary>
        /// Gathering the variable values for prediction text.
        /// </summary>
        /// <param name="strDates"></param>
        /// <param name="bytMD"></param>
        /// <param name="intPredPgValue"></param>
        private void BuildDashaText(string[] strDates, byte bytMD, byte intPredPgValue)
        {
            try
            {
                int intTemp = 0;
                int intIF = GlobalFunction.gPredictionText.Length;
                string strResult = "";
                int intStart = 0;
                bool blnFirstBranch = false;

                // Step counter for one pass over gPredictionText. Each step searches for one tag
                // starting at intStart: 0 "<MDFrom>", 1 "<MDTo>", 2 the age If tag, 3 the else
                // tag, 4 "<EndIf>". Because each search starts after the last tag found, tags are
                // handled only in this order. A tag placed before an earlier one is left as it is.
                byte bytMDExtraSpasces = 0;
                while (0 == 0)
                {
                    switch (bytMDExtraSpasces)
                    {
                        case 0:
                            intTemp = GlobalFunction.gPredictionText.IndexOf("<MDFrom>", intStart);
                            break;
                        case 1:
                            intTemp = GlobalFunction.gPredictionText.IndexOf("<MDTo>", intStart);
                            break;
                        case 2:

                            intTemp = GlobalFunction.gPredictionText.IndexOf("<If(VPYear-DOB>30)>", intStart);
                            // The over-30 test is taken first and kept even when neither If tag
                            // exists. With the under-30 tag the test is reversed. At exactly 30
                            // years both tests are false, so the else part is kept. Example: born
                            // 1995 with prediction year 2025 gives 30.
                            blnFirstBranch = GlobalFunction.ActiveSet.OptPredictionYear - GlobalFunction.ActiveSet.DOB.Year > 30;
                            if (intTemp == -1)
                            {
                                intTemp = GlobalFunction.gPredictionText.IndexOf("<If(VPYear-DOB<30)>", intStart);
                                if (intTemp != -1) blnFirstBranch = GlobalFunction.ActiveSet.OptPredictionYear - GlobalFunction.ActiveSet.DOB.Year < 30;
                            }
                            break;
                        case 3:
                            // Either spelling of the else tag is accepted, upper case first. Both
                            // are six characters long.
                            intTemp = GlobalFunction.gPredictionText.IndexOf("<ELSE>", intStart);
                            if (intTemp == -1) // either-or
                            {
                                intTemp = GlobalFunction.gPredictionText.IndexOf("<Else>", intStart);
                            }
                            break;
                        case 4:
                            intTemp = GlobalFunction.gPredictionText.IndexOf("<EndIf>", intStart);
                            break;
                    }
                    
                    if (intTemp != -1)
                    {
                        // This is the age branch. Text before the else tag, which is the if part,
                        // is kept only when the prediction year minus the birth year meets the
                        // condition of the If tag found (over 30 or under 30). Text before
                        // "<EndIf>", which is the else part, is kept only when it does not.
                        // Example: born 1990 with prediction year 2025 gives 35, so with the
                        // over-30 tag the if part is kept.
                        if (bytMDExtraSpasces >= 3 && !((bytMDExtraSpasces == 3 && blnFirstBranch) || (bytMDExtraSpasces == 4 && !blnFirstBranch))) { }
                        else
                        {
                            strResult += GlobalFunction.gPredictionText.Substring(intStart, intTemp - intStart);
                        }
                    }

                    // Dates take their separator from the "MahaDasaSmall" note for this page
                    // value, with the text "DateSeparator=" removed. Every '/' in a date is
                    // replaced by it. The note is read again on each of the five steps.
                    string strDateSeparator = GlobalFunction.GetTable_Notes("MahaDasaSmall", intPredPgValue, 0);
                    strDateSeparator = strDateSeparator.Replace("DateSeparator=", "");

                    if (bytMDExtraSpasces == 0 && intTemp != -1)
                    {
                        // strDates[bytMD] is the start of the period and strDates[bytMD + 1] its
                        // end, so bytMD must be below the last index. Adding 8, the length of
                        // "<MDFrom>", moves past the tag so it is not copied.
                        strResult += GlobalState.AppendText(strDates[bytMD], intPredPgValue).Replace("/", strDateSeparator);
                        intTemp += 8;
                    }
                    else if (bytMDExtraSpasces == 1 && intTemp != -1)
                    {
                        strResult += GlobalState.AppendText(strDates[bytMD + 1], intPredPgValue).Replace("/", strDateSeparator);
                        // 6 is the length of "<MDTo>".
                        intTemp += 6;
                    }
                    else if (bytMDExtraSpasces == 2)
                    {
                        if (intTemp != -1)
                        {
                            // 19 is the length of either age If tag. No text is inserted in its
                            // place.
                            intTemp += 19;
                        }
                    }
                    else if (bytMDExtraSpasces == 3)
                    {
                        if (intTemp != -1)
                        {
                            // Skips the six-character else tag so it does not reach the result.
                            intTemp += 6;
                        }
                    }
                    else
                    {
                        if (bytMDExtraSpasces == 4)
                        {
                            if (intTemp != -1)
                            {
                                // 7 is the length of "<EndIf>".
                                intTemp += 7;
                            }
                        }
                    }

                    // intStart moves only when a tag was found. A missing tag leaves the next
                    // search starting at the same place, and the text it would have bounded is
                    // copied later.
                    if (intTemp != -1)
                    {
                        intStart = intTemp;
                    }

                    bytMDExtraSpasces++;
                    if (bytMDExtraSpasces >= 5)
                    {
                        break;
                    }
                }

                // After the last step, the rest of the text is appended, up to the end.
                if (intTemp == -1) { intTemp = intIF; }
                strResult += GlobalFunction.gPredictionText.Substring(intStart);
                if (GlobalFunction.gPredictionText == "")
                {
                    GlobalFunction.gPredictionText = String.Empty;
                }
                // The shared text is replaced by the result, so a second call finds none of these
                // tags left. If an exception is raised first, the text stays as it was, and the
                // message box shows the error with this method's name.
                GlobalFunction.gPredictionText = strResult;
            }
            catch (Exception es)
            {
                MessageBox.Show(es.Message + " " + new StackFrame().GetMethod().Name);
            }
        } //end method BuildDashaText

        /// <summary>
        /// Fills the main-period and sub-period date tags and at most one planet mantra tag, for
        /// the page whose lord is intPPgValue. The sub-period tag number is how many steps
        /// bytSubLord lies after intPPgValue in the cycle held by inan. The tags expected are
        /// "&lt;SubDasaLord{n}Date[{lord}]&gt;" for the start date and n+1 for the end date.
        /// </summary>
        private string ReplaceDashaTokens(string strPredictionText, string[] strOutAntar, byte bytMD, string[] strOut, byte bytAD, byte intPPgValue, byte bytSubLord, byte intPg)
        {
            // The cycle repeats its first value at the end. Because later matches overwrite
            // earlier ones, a lord equal to that value is found at the last index. A value not in
            // the array leaves its index at 0.
            byte[] inan = { 4, 9, 6, 1, 2, 3, 8, 5, 7, 4 };
            string ssab = "";
            int intAD = 0;
            int intMD = 0;
            int intOut = 0;

            for (int intloop = 0; intloop < inan.Length; intloop++)
            {
                if (inan[intloop] == intPPgValue)
                {
                    intMD = intloop;
                }
                if (inan[intloop] == bytSubLord)
                {
                    intAD = intloop;
                }
            }
            // intOut is the forward distance around the nine-step cycle. Example: lord 6 at index
            // 2 and sub-lord 9 at index 1 give 1 - 2 + 9 = 8, while sub-lord 2 at index 4 gives 2.
            // Equal indexes leave 0.
            if (intAD > intMD)
            {
                intOut = intAD - intMD;
            }
            if (intMD > intAD)
            {
                intOut = intAD - intMD + (inan.Length - 1);
            }
            string tempStrSubDasa = "<SubDasaLord" + intOut + "Date[" + intPPgValue + "]>";
            string tempStrSubDasa2 = "<SubDasaLord" + (intOut + 1) + "Date[" + intPPgValue + "]>";

            // Dates on this page use the separator from the "AntarDasaSmall" note for page intPg,
            // with "DateSeparator=" removed.
            ssab = DallaRa.GlobalFunction.GetTable_Notes("AntarDasaSmall", intPg, 0);
            ssab = ssab.Replace("DateSeparator=", "");

            // The check uses only the tag's prefix, but the replacement matches just the tag
            // indexed with intPPgValue, so a tag for another lord stays in the text. bytMD picks
            // the start date and bytMD + 1 the end date.
            if (strPredictionText.Contains("<MahaDasaFrom"))
            {
                string strDate5 = GlobalState.AppendText(strOutAntar[bytMD], intPg);
                strPredictionText = strPredictionText.Replace("<MahaDasaFrom[" + intPPgValue + "]>", strDate5.Replace("/", ssab));
            }

            if (strPredictionText.Contains("<MahaDasaTo"))
            {
                string strDate6 = GlobalState.AppendText(strOutAntar[bytMD + 1], intPg);
                strPredictionText = strPredictionText.Replace("<MahaDasaTo[" + intPPgValue + "]>", strDate6.Replace("/", ssab));
            }

            // strOut holds the sub-period dates: entry bytAD for the sub-period's start and bytAD
            // + 1 for its end.
            if (strPredictionText.Contains(tempStrSubDasa))
            {
                string strDate1 = GlobalState.AppendText(strOut[bytAD], intPg);
                strPredictionText = strPredictionText.Replace(tempStrSubDasa, strDate1.Replace("/", ssab));
            }
            if (strPredictionText.Contains(tempStrSubDasa2))
            {
                string strDate2 = GlobalState.AppendText(strOut[bytAD + 1], intPg);
                strPredictionText = strPredictionText.Replace(tempStrSubDasa2, strDate2.Replace("/", ssab));
            }

            // The resource manager is reloaded before the mantra names are read.
            // SelectResourceByLanguage runs after the replacements, just before returning.
            LanguageResources = GlobalState.GetCurrentResourceManager();
            LoadResourceStrings();
            string[] strPlanetMantraSmall = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBPlanetMantraSmallNm"), ref LanguageResources);
            // Only the first PlanetMantraSmall tag found is replaced per call, checking numbers 0
            // to 8 in order. Every copy of that tag is replaced, but a tag with a different number
            // stays.
            if (strPredictionText.Contains("<AstroStrings."))
            {
                if (strPredictionText.Contains("<AstroStrings.PlanetMantraSmall(0)>"))
                {
                    strPredictionText = strPredictionText.Replace("<AstroStrings.PlanetMantraSmall(0)>", strPlanetMantraSmall[0]);
                }
                else if (strPredictionText.Contains("<AstroStrings.PlanetMantraSmall(1)>"))
                {
                    strPredictionText = strPredictionText.Replace("<AstroStrings.PlanetMantraSmall(1)>", strPlanetMantraSmall[1]);
                }
                else if (strPredictionText.Contains("<AstroStrings.PlanetMantraSmall(2)>"))
                {
                    strPredictionText = strPredictionText.Replace("<AstroStrings.PlanetMantraSmall(2)>", strPlanetMantraSmall[2]);
                }
                else if (strPredictionText.Contains("<AstroStrings.PlanetMantraSmall(3)>"))
                {
                    strPredictionText = strPredictionText.Replace("<AstroStrings.PlanetMantraSmall(3)>", strPlanetMantraSmall[3]);
                }
                else if (strPredictionText.Contains("<AstroStrings.PlanetMantraSmall(4)>"))
                {
                    strPredictionText = strPredictionText.Replace("<AstroStrings.PlanetMantraSmall(4)>", strPlanetMantraSmall[4]);
                }
                else if (strPredictionText.Contains("<AstroStrings.PlanetMantraSmall(5)>"))
                {
                    strPredictionText = strPredictionText.Replace("<AstroStrings.PlanetMantraSmall(5)>", strPlanetMantraSmall[5]);
                }
                else if (strPredictionText.Contains("<AstroStrings.PlanetMantraSmall(6)>"))
                {
                    strPredictionText = strPredictionText.Replace("<AstroStrings.PlanetMantraSmall(6)>", strPlanetMantraSmall[6]);
                }
                else if (strPredictionText.Contains("<AstroStrings.PlanetMantraSmall(7)>"))
                {
                    strPredictionText = strPredictionText.Replace("<AstroStrings.PlanetMantraSmall(7)>", strPlanetMantraSmall[7]);
                }
                else if (strPredictionText.Contains("<AstroStrings.PlanetMantraSmall(8)>"))
                {
                    strPredictionText = strPredictionText.Replace("<AstroStrings.PlanetMantraSmall(8)>", strPlanetMantraSmall[8]);
                }
            }
            SelectResourceByLanguage();
            return strPredictionText;
        } //end method ReplaceDashaTokens

        /// <summary>
        /// Builds a framed block at the scaled position with five centred lines and adds it to
        /// Page. The lines are the header title, the active chart's name, a creator line, the model
        /// name, and the install note with the page number.
        /// </summary>
        private void BuildPageLayout(double dblX, double dblXF, double dblY, double dblYF, double dblWidth, double dblHeight)
        {
            BaseOffset = 0;

            // ScaleX and ScaleY are read only after ComputeScale runs. The smaller of the two
            // factors is used, so fonts keep their proportions. Example: ScaleX 1.2 and ScaleY 0.9
            // with a BaseSize of 20 give a small font size of 18; the int cast drops any fraction.
            ComputeScale(dblWidth, dblHeight);

            double _xx = ScaleX;

            if (_xx > ScaleY)
            {
                _xx = ScaleY;
            }

            SmallFontSize2 = (int)(BaseSize * _xx);
            TitleFontSize = (int)((HeaderFontBase + Padding) * _xx);
            TitleFontSize2 = (int)((SubHeaderFontBase + Padding) * _xx);

            // Left and top margins are scaled through ScaleHorizontal and ScaleVertical, while
            // dblXF and dblYF are used as given for the right and bottom margins.
            double intdblX = ScaleHorizontal(dblX);
            double intdblY = ScaleVertical(dblY);

            StackPanel sp = new StackPanel();
            sp.Width = dblWidth * WidthScale;
            sp.Height = dblHeight * HeightScale;
            sp.Margin = new Thickness(intdblX, intdblY, dblXF, dblYF);

            Border bdr = new Border();
            bdr.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
            bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bdr.Width = dblWidth * WidthScale;
            bdr.Height = dblHeight * HeightScale;

            Border bdr2 = new Border();
            bdr2.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
            bdr2.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            // The inner border is 10 scaled units smaller than the outer one in each direction,
            // which gives a double frame.
            bdr2.Width = (dblWidth * WidthScale) - 10 * ScaleX;
            bdr2.Height = (dblHeight * HeightScale) - 10 * ScaleY;

            bdr.Child = bdr2;

            StackPanel sp1 = new StackPanel();
            sp1.Width = dblWidth * WidthScale;
            sp1.Height = dblHeight * HeightScale;
            sp1.VerticalAlignment = VerticalAlignment.Top;
            
            StackPanel sp2 = new StackPanel();
            sp2.VerticalAlignment = VerticalAlignment.Top;
            sp2.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid grd = new Grid();
            // The grid matches the inner border's size and is split into five equal rows, one for
            // each line of text.
            grd.Width = (dblWidth * WidthScale) - 10 * (ScaleX);
            grd.Height = (dblHeight * HeightScale) - 10 * (ScaleY);
            grd.ColumnDefinitions.Add(new ColumnDefinition()); // column 0
            grd.RowDefinitions.Add(new RowDefinition()); //title
            grd.RowDefinitions.Add(new RowDefinition()); //name
            grd.RowDefinitions.Add(new RowDefinition()); //created by
            grd.RowDefinitions.Add(new RowDefinition()); //model
            grd.RowDefinitions.Add(new RowDefinition()); //page

            #region Title
            // Each row wraps its TextBlock in a StackPanel inside a Viewbox with uniform stretch,
            // so the text is scaled to fit its row while keeping its shape.
            Viewbox vbTitle = new Viewbox();
            vbTitle.Stretch = Stretch.Uniform;
            TextBlock blkBlock = new TextBlock();
            blkBlock.FontSize = SmallFontSize2;
            blkBlock.FontFamily = Fonts.TextFamily11;
            blkBlock.FontWeight = FontWeights.Bold;
            blkBlock.HorizontalAlignment = HorizontalAlignment.Center;
            // The title is segment 10 of the expanded "PrnAstroHeader" resource, trimmed. Fewer
            // than eleven segments would make the index throw.
            blkBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[10].Trim();
            blkBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            blkBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            blkBlock.VerticalAlignment = VerticalAlignment.Center;

            Grid.SetRow(vbTitle, 0);
            Grid.SetColumn(vbTitle, 0);

            sp2.Children.Add(blkBlock);
            vbTitle.Child = sp2;
            grd.Children.Add(vbTitle);

            #endregion Title

            #region DETAILS

            // A new panel, viewbox and text block are made for every row, because a WPF element
            // can have only one parent.
            sp2 = new StackPanel();
            sp2.VerticalAlignment = VerticalAlignment.Top;
            sp2.HorizontalAlignment = HorizontalAlignment.Stretch;

            vbTitle = new Viewbox();
            vbTitle.Stretch = Stretch.Uniform;

            blkBlock = new TextBlock();
            blkBlock.FontSize = SmallFontSize2;
            blkBlock.FontFamily = Fonts.TextFamily25;
            blkBlock.FontWeight = FontWeights.Bold;
            blkBlock.HorizontalAlignment = HorizontalAlignment.Center;
            blkBlock.Text = GlobalFunction.ActiveSet.Name;
            blkBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            blkBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            blkBlock.VerticalAlignment = VerticalAlignment.Center;

            Grid.SetRow(vbTitle, 1);
            Grid.SetColumn(vbTitle, 0);

            sp2.Children.Add(blkBlock);
            vbTitle.Child = sp2;
            grd.Children.Add(vbTitle);


            sp2 = new StackPanel();
            sp2.VerticalAlignment = VerticalAlignment.Top;
            sp2.HorizontalAlignment = HorizontalAlignment.Stretch;

            vbTitle = new Viewbox();
            vbTitle.Stretch = Stretch.Uniform;

            blkBlock = new TextBlock();
            blkBlock.FontSize = SmallFontSize2;
            blkBlock.FontFamily = Fonts.TextFamily25;
            blkBlock.HorizontalAlignment = HorizontalAlignment.Center;
            blkBlock.Text = "Created By: www.starchart-press.example";

            blkBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            blkBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            blkBlock.VerticalAlignment = VerticalAlignment.Center;

            Grid.SetRow(vbTitle, 2);
            Grid.SetColumn(vbTitle, 0);

            sp2.Children.Add(blkBlock);
            vbTitle.Child = sp2;
            grd.Children.Add(vbTitle);


            sp2 = new StackPanel();
            sp2.VerticalAlignment = VerticalAlignment.Top;
            sp2.HorizontalAlignment = HorizontalAlignment.Stretch;

            vbTitle = new Viewbox();
            vbTitle.Stretch = Stretch.Uniform;

            blkBlock = new TextBlock();
            blkBlock.FontSize = SmallFontSize2;
            blkBlock.FontFamily = Fonts.TextFamily25;
            blkBlock.HorizontalAlignment = HorizontalAlignment.Center;
            blkBlock.Text = "Model: " + modelName;

            blkBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            blkBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            blkBlock.VerticalAlignment = VerticalAlignment.Center;

            Grid.SetRow(vbTitle, 3);
            Grid.SetColumn(vbTitle, 0);

            sp2.Children.Add(blkBlock);
            vbTitle.Child = sp2;
            grd.Children.Add(vbTitle);

            sp2 = new StackPanel();
            sp2.VerticalAlignment = VerticalAlignment.Top;
            sp2.HorizontalAlignment = HorizontalAlignment.Stretch;

            vbTitle = new Viewbox();
            vbTitle.Stretch = Stretch.Uniform;

            blkBlock = new TextBlock();
            blkBlock.FontSize = SmallFontSize2;
            blkBlock.FontFamily = Fonts.TextFamily25;
            blkBlock.HorizontalAlignment = HorizontalAlignment.Center;
            // The bottom row joins the install note and PageNumber3 with " / ".
            blkBlock.Text = GlobalState.InstallNote + " / " + PageNumber3;

            blkBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            blkBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            blkBlock.VerticalAlignment = VerticalAlignment.Center;

            Grid.SetRow(vbTitle, 4);
            Grid.SetColumn(vbTitle, 0);

            sp2.Children.Add(blkBlock);
            vbTitle.Child = sp2;
            grd.Children.Add(vbTitle);
            #endregion
            // Nesting from the inside out is grid, inner border, outer border, sp1, then sp. Only
            // sp is added to Page.
            bdr2.Child = grd;
            sp1.Children.Add(bdr);
            sp.Children.Add(sp1);
            Page.Children.Add(sp);
        } //end method BuildPageLayout
    }
}
