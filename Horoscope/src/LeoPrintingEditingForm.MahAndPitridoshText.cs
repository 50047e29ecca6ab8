/*
 * Builds two report sections for the printing window by appending text to ReportText, then sets
 * labelHead and ImageSource for the section. BuildMahPredictionText works out a month and year
 * from MonthIndex2 and MonthOffset. It adds per-category monthly results from Prediction, then
 * three results for each day of that month. BuildPitridoshText adds seven Pitridosh sections from
 * the notes table: section 6 comes from Prediction, and section 4 has a shloka spliced into it.
 * After each Prediction call, both methods read the text left in GlobalFunction.gPredictionText,
 * trim trailing line breaks from each block, and join the blocks with blank lines.
 */
using System;
using System.Data;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.IO.Packaging;
using System.Windows.Forms;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrintingEditingForm.xaml
    /// </summary>
    public sealed partial class LeoPrintingEditingForm : Window
    {
        private void BuildMahPredictionText()
        {
            string PredictionResult = "";
            byte mhdark = 0;
            byte mhaksh = 0;
            byte[] sTempArr = null;
            byte k;

            Prediction obj = new Prediction();
            // The month wraps into 1..12 and the year is floored. For example, MonthIndex2 = 1 and
            // MonthOffset = 12 give a total of 12, so the month is 1 and the year is the session
            // start year plus 1. A total of -1 floors to the previous year.
            int imonth = (int)CalculationHelpers.FloorRemainderFloat(MonthIndex2 - 1 + MonthOffset, 12) + 1;
            int years = (int)Math.Floor((double)(MonthIndex2 - 1 + MonthOffset) / 12.0) + GlobalState.SessionStartTime.Year;
            obj.MahPredictionCalc(imonth, years, ref mhdark, ref mhaksh, ref sTempArr);
            // There are eight monthly categories. sTempArr is read at k - 1, so it must hold at
            // least eight entries.
            for (k = 1; k <= 8; k++)
            {
                // Category 8 is left out when ActiveSet.Sex is 0.
                if (k == 8 && GlobalFunction.ActiveSet.Sex == 0)
                {
                    continue;
                }

                PredictionResult = GlobalFunction.GetTable_Header("MahPhal", (byte)gLanguage, (byte)k);
                obj.GetMahPrediction((byte)k, mhdark, mhaksh, sTempArr[k - 1], gLanguage);
                // A subheading is added only when the text is longer than 10 characters. Shorter
                // text is still appended, just without a heading.
                if (GlobalFunction.gPredictionText.Length > 10)
                    ReportText = ReportText + @"" + WrapSubHeading(PredictionResult);
                // Trailing CRLF pairs are removed so that only the explicit separators below
                // decide the spacing between blocks.
                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                }

                ReportText = ReportText + @"" + GlobalFunction.gPredictionText;
                if (k < 8)
                    ReportText = ReportText + @"" + "\r\n\r\n";
            }

            byte[] DtArr = null;
            byte[] sECArr = null;
            byte dIndex;
            short sRunner;
            DtType CalcDt = new DtType();
            byte ith;
            obj.GetDailyPredictionCalcWithArea(imonth, years, ref DtArr, ref sECArr, ref sTempArr);
            // Index 0 is skipped, and each index from 1 up is used as the day number. DtArr,
            // sECArr and sTempArr are all read at the same day index.
            for (dIndex = 1; dIndex < DtArr.Length; dIndex++)
            {
                CalcDt.Day = (byte)(dIndex);
                CalcDt.Month = imonth;
                CalcDt.Year = years;
                // The day count from Ephemeris.Days at the birth time is adjusted by the chart's
                // zone and time correction. It is then floored modulo 7 to give an index 0..6 into
                // SignNames2.
                sRunner = (short)CalculationHelpers.FloorRemainder((Ephemeris.Days(CalcDt, GlobalFunction.ActiveSet.TOB)) + (GlobalFunction.ActiveSet.dZone / 360.0 - GlobalFunction.ActiveSet.TCor / 24.0) - 1, 7);
                PredictionResult = CalcDt.DateToStr().Replace(@"/", DateSeparator) + @" " + SignNames2[sRunner];
                ReportText = ReportText + @"" + WrapSubHeading(PredictionResult);
                // Each day gets three prediction parts, separated by blank lines.
                for (ith = 1; ith <= 3; ith++)
                {
                    obj.GetDailyPrediction(ith, DtArr[dIndex], sECArr[dIndex], sTempArr[dIndex], gLanguage);
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    }

                    ReportText = ReportText + @"" + GlobalFunction.gPredictionText;
                    if (ith < 3)
                        ReportText = ReportText + @"" + "\r\n\r\n";
                }
                // Days are separated by blank lines, with none after the last day.
                if (dIndex < (int)DtArr.Length - 1)
                    ReportText = ReportText + @"" + "\r\n\r\n";
            }
            // An empty char array makes TrimEnd remove trailing white space. This clears the
            // separator left after category 7 when category 8 is skipped.
            ReportText = ReportText.TrimEnd(new char[0]);

            PredictionResult = GlobalFunction.GetTable_Header("DailyPredictionWithArea", (byte)gLanguage, (byte)2);
            ThemePalette gTimeFunctions = new ThemePalette();
            gTimeFunctions = GlobalState.LoadFontSchemeWithCount();

            labelHead.Text = "";
            labelHead.Foreground = new System.Windows.Media.SolidColorBrush(gTimeFunctions.ThemeColor03);
            labelHead.FontWeight = FontWeights.Bold;
            // The heading is built from two runs so that the year can use TextFamily25 while the
            // header and month name use TextFamily08.
            System.Windows.Documents.Run myRun = new System.Windows.Documents.Run();
            myRun.Text = PredictionResult + @" " + MonthNames[imonth - 1];
            myRun.FontFamily = gTimeFunctions.TextFamily08;
            labelHead.Inlines.Add(myRun);
            myRun = new System.Windows.Documents.Run();
            myRun.Text = @" " + years.ToString();
            myRun.FontFamily = gTimeFunctions.TextFamily25;
            labelHead.Inlines.Add(myRun);

            ImageSource = gTimeFunctions.TextFamily11.Source;
        }

        private void BuildPitridoshText()
        {
            string PredictionResult = "";
            byte j;

            Prediction obj = new Prediction();
            // k is 0 for language 0 or 11 and 1 for every other language. It selects both the
            // English or Hindi resource set and the table language used for the notes and headers.
            byte k = (byte)(gLanguage == 0 || gLanguage == 11 ? 0 : 1);
            string yogaSymbol = DallaRa.GlobalFunction.GetTable_Notes("Pitridosh", k, (byte)8);
            string karakaName = DallaRa.GlobalFunction.GetTable_Notes("Pitridosh", k, (byte)9);
            ResourceManager rResourceAstroPlanetNm;
            if (k == 0)
            {
                rResourceAstroPlanetNm = GlobalState.GetLanguageResourceManager("English");

            }
            else
            {
                rResourceAstroPlanetNm = GlobalState.GetLanguageResourceManager("Hindi");
            }
            string[] AstroPlanetNm = GlobalState.ExpandTemplateSegments(rResourceAstroPlanetNm.GetString("AstroPlanetNm"), ref rResourceAstroPlanetNm);
            // Index 0 is empty, 1 and 2 are planet names 7 and 8, and 3 joins both names with
            // karakaName between them.
            string[] PlTakenNames = new string[] { "", AstroPlanetNm[7], AstroPlanetNm[8], AstroPlanetNm[7] + @" " + karakaName + @" " + AstroPlanetNm[8] };

            string[] accPlTakenNames = GlobalState.ExpandTemplateSegments(rResourceAstroPlanetNm.GetString("HouseReadingOptNm"), ref rResourceAstroPlanetNm);
            for (j = 1; j <= 7; j++)
            {
                // Section 6 is generated by GetPitridoshPrediction rather than read from the notes
                // table. Note 6 is instead used as the shloka inside section 4.
                if (j == 6)
                {
                    PredictionResult = GlobalFunction.GetTable_Header("Pitridosh", k, (byte)j);
                    ReportText = ReportText + @"" + WrapSubHeadingLeft(PredictionResult);
                    obj.GetPitridoshPrediction(k, PlanetNames, PlTakenNames, accPlTakenNames, karakaName, ListSeparator, yogaSymbol);

                }
                else
                {
                    PredictionResult = GlobalFunction.GetTable_Header("Pitridosh", k, (byte)j);
                    ReportText = ReportText + @"" + WrapSubHeadingLeft(PredictionResult);
                    GlobalFunction.gPredictionText = GlobalFunction.GetTable_Notes("Pitridosh", k, (byte)j);
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    }
                    if (j == 4)
                    {
                        // Section 4's note must contain the "<Shloka>" marker, since PText[1] is
                        // read. Text after a second marker would be dropped.
                        string[] PText = GlobalFunction.gPredictionText.Split(new string[] { "<Shloka>" }, StringSplitOptions.None);
                        ReportText = ReportText + @"" + PText[0];
                        string Shloka = GlobalFunction.GetTable_Notes("Pitridosh", k, (byte)6);
                        ReportText = ReportText + @"" + WrapShloka(Shloka, 0);
                        ReportText = ReportText + @"" + PText[1];
                        ReportText = ReportText + @"" + "\r\n\r\n";
                        // Section 4 has already added its text and separator, so the shared append
                        // below is skipped.
                        continue;
                    }
                }
                // For section 6, the text appended here is what GetPitridoshPrediction left in
                // gPredictionText, without the trailing-break trimming the other sections get.
                ReportText = ReportText + @"" + GlobalFunction.gPredictionText;
                if (j < 7)
                    ReportText = ReportText + @"" + "\r\n\r\n";
            }

            ReportText = ReportText.TrimEnd(new char[0]);
            // The title passes gLanguage directly rather than the reduced k used for the sections.
            PredictionResult = GlobalFunction.GetTable_Header("Pitridosh", (byte)gLanguage, (byte)0);
            ThemePalette gTimeFunctions = new ThemePalette();
            gTimeFunctions = GlobalState.LoadFontSchemeWithCount();

            labelHead.Text = "";
            labelHead.Foreground = new System.Windows.Media.SolidColorBrush(gTimeFunctions.ThemeColor03);
            labelHead.FontWeight = FontWeights.Bold;
            System.Windows.Documents.Run myRun = new System.Windows.Documents.Run();
            myRun.Text = PredictionResult;
            myRun.FontFamily = gTimeFunctions.TextFamily08;
            labelHead.Inlines.Add(myRun);

            ImageSource = gTimeFunctions.TextFamily11.Source;
        }

    }
}
