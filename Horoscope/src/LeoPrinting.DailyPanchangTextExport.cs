/*
 * Builds a plain-text daily panchang report for the active chart's date into a caller-supplied
 * StringBuilder. A DataTable is filled by Panchang.CallPanchDetailsForDailyPanchang, then queried
 * by Category (sometimes also Name) and sorted by SNO. Each row's numeric Value is turned into a
 * name through the control's name arrays or localized resource lists, and each Time has ":"
 * swapped for Colon. ChartType picks the heading strings and which name arrays the same Panchang
 * instance receives before PanchangMonthWise builds the closing "Important Details" block. The
 * shared Latitudes field is reused as a scratch label array and replaced before each section that
 * reads it.
 */
using System;
using System.Collections;
using System.Data;
using System.Printing;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;
using PdfSharp.Pdf;
using System.Printing.IndexedProperties;
using Microsoft.Win32;
using System.Windows.Xps;
using System.IO.Packaging;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Documents;
using System.Windows.Resources;
using Color = System.Windows.Media.Color;
using FontFamily = System.Windows.Media.FontFamily;
using Panel = System.Windows.Controls.Panel;
using Size = System.Windows.Size;
using MenuItem = System.Windows.Controls.MenuItem;
using ComboBox = System.Windows.Controls.ComboBox;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using TextDataFormat = System.Windows.TextDataFormat;
using Window = System.Windows.Window;
using FlowDirection = System.Windows.FlowDirection;
using Paragraph = System.Windows.Documents.Paragraph;
using FontWeights = System.Windows.FontWeights;
using Rectangle = System.Windows.Shapes.Rectangle;
using Newtonsoft.Json;
using Point = System.Windows.Point;
using System.Drawing;
using System.Windows.Threading;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Appends every section in a fixed order. Most categories are read through r[0] (and some
        /// through r[1]) with no length check, so the table must hold those rows or the method
        /// throws IndexOutOfRangeException. These include Day, Mah, Paksh, Tithi, the Calendar
        /// rows, Karan, the rise/set times, the three Kaal periods and both Abhijit rows.
        /// </summary>
        private void AppendPanchangReport3(ref StringBuilder b)
        {
            DataRow[] r;
            Panchang lPanchang = new Panchang();

            DataTable lPanchDailyTable = new DataTable();
            // The same Panchang instance fills this table and later receives the name arrays for
            // PanchangMonthWise, so it stays alive for the whole method.
            lPanchang.CallPanchDetailsForDailyPanchang(ref lPanchDailyTable);

            // Sorting by "SNO ASC" makes r[0] the earliest row of a category. Later sections treat
            // r[0] as the value in force and its ending time, and r[1] as the following entry.
            r = lPanchDailyTable.Select("Category='Day'", "SNO ASC");

            string lTitle = "Daily Panchang Date ";
            // Only ChartType 0 keeps the English title here. The section headings further down
            // also keep English for ChartType 11, so chart 11 mixes this alternate title with
            // English headings.
            if (ChartType != 0)
                lTitle = "nSfud iapkax fnukad ";

            b.Append("\t\t\t\t\t" + lTitle + " ");
            // The Day value is 1-based, so Value 1 selects DayNames[0]. The "/" in the date string
            // is swapped for DateSeparator.
            b.Append(GlobalFunction.ActiveSet.DOB.DateToStr().Replace("/", DateSeparator) + " " + DayNames[Convert.ToInt32(r[0]["Value"]) - 1] + "\r\n");

            r = lPanchDailyTable.Select("Category='Mah'", "SNO ASC");

            // Mah and Paksh values are also 1-based indexes into FestivalNames and PakshaNames.
            b.Append(FestivalNames[Convert.ToInt32(r[0]["Value"]) - 1] + " ");

            int lPaksh = 0;
            r = lPanchDailyTable.Select("Category='Paksh'", "SNO ASC");
            lPaksh = Convert.ToInt32(r[0]["Value"]);

            b.Append(PakshaNames[lPaksh - 1] + " ");
            r = lPanchDailyTable.Select("Category='Tithi'", "SNO ASC");

            // lTithis is split once from the "PanchKaranTithiNm" resource and reused for the
            // detailed tithi line further down.
            string[] lTithis = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchKaranTithiNm"), ref LanguageResources);
            int lTithi = Convert.ToInt32(r[0]["Value"]);
            // A tithi value of 30 is remapped to 16, so it prints lTithis[15]; every other value
            // indexes lTithis[value - 1] directly.
            if (lTithi == 30)
                lTithi = 16;
            b.Append(lTithis[lTithi - 1] + "   ");

            // Latitudes[0] joins element 13 of SamvatsarNm with the first Samvat entry, [1] is
            // that Samvat entry alone, and [2] is the first Saka entry.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("SamvatsarNm"), ref LanguageResources)[13] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Samvat"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Samvat"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Saka"), ref LanguageResources)[0] };
            // The Calendar rows named '6' need at least two matches. r[1] is printed after the
            // Saka label and r[0] after the combined label, in that order.
            r = lPanchDailyTable.Select("Category='Calendar' and Name='6'", "SNO ASC");


            b.Append(Latitudes[2] + " " + r[1]["Value"].ToString() + "   " + Latitudes[0] + " " + r[0]["Value"].ToString() + "   ");
            r = lPanchDailyTable.Select("Category='Calendar' and Name='7'", "SNO ASC");


            // The single Calendar row named '7' is labelled with element 7 of AstroCalendarTypeNm
            // followed by the Samvat label.
            b.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[7] + " " + Latitudes[1] + " " + r[0]["Value"].ToString());



            // Labels for the next block, used in this order: [0] tithi line, [1] moon nakshatra,
            // [2] yoga, [3] karan, [4] moon rasi, [5] and [6] the two sun rasi values, [7] sun
            // nakshatra, [8] ayan, [9] gola, [10] season.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[1], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[10], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[7], PlanetNames[1] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[7], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuOptionStr"), ref LanguageResources)[6], PlanetNames[1] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[4], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[2] };

            // lRd follows each printed time and lThen joins the current entry to the next one.
            // ChartType 0 empties lRd and uses the English "then"; every other chart type keeps
            // the alternate strings.
            string lRd = "rd";
            string lThen = "rnqijkUr";
            if (ChartType == 0)
            {
                lRd = "";
                lThen = "then";
            }

            r = lPanchDailyTable.Select("Category='Tithi'", "SNO ASC");
            lTithi = Convert.ToInt32(r[0]["Value"]);
            if (lTithi == 30)
                lTithi = 16;
            // Prints the current tithi with r[0]["Time"], then lThen. The tithi line reads the row
            // afresh but reuses the 30-to-16 remap from above.
            b.Append("\r\n" + Latitudes[0] + "\t\t" + lTithis[lTithi - 1] + "\t\t" + r[0]["Time"].ToString().Replace(":", Colon) + " " + lRd + " " + lThen + " ");
            // The following tithi is Value + 1, wrapped through FloorRemainderFloat against 15
            // only when it exceeds 15. The 30-to-16 remap is not applied to this successor value.
            lTithi = Convert.ToInt32(r[0]["Value"]) + 1;
            if (lTithi > 15)
                lTithi = (int)CalculationHelpers.FloorRemainderFloat(lTithi, 15f);
            b.Append(lTithis[lTithi - 1] + " ");
            // A second ending time is appended only when a second Tithi row exists; otherwise the
            // line ends after the following tithi's name.
            if (r.Length > 1)
                b.Append(r[1]["Time"].ToString().Replace(":", Colon) + " " + lRd);

            r = lPanchDailyTable.Select("Category='Nakshatra' and Name='Moon'", "SNO ASC");
            // Nakshatra, yoga and rasi values are used as 0-based indexes, unlike tithi, karan,
            // day, ayan, gola and season, which subtract 1.
            int lNak = Convert.ToInt32(r[0]["Value"]);
            b.Append("\r\n" + Latitudes[1] + "\t\t" + NakshatraNames3[lNak] + "\t\t" + r[0]["Time"].ToString().Replace(":", Colon) + " " + lRd + " " + lThen + " ");
            lNak = Convert.ToInt32(r[0]["Value"]) + 1;
            // Unlike the tithi successor, this value is always passed through FloorRemainderFloat
            // against 27, not only when it exceeds the range.
            lNak = (int)CalculationHelpers.FloorRemainderFloat(lNak, 27f);
            b.Append(NakshatraNames3[lNak] + " ");
            if (r.Length > 1)
                b.Append(r[1]["Time"].ToString().Replace(":", Colon) + " " + lRd);

            r = lPanchDailyTable.Select("Category='Yoga'", "SNO ASC");
            int lYoga = Convert.ToInt32(r[0]["Value"]);
            b.Append("\r\n" + Latitudes[2] + "\t\t" + YogaNames[lYoga] + "\t\t" + r[0]["Time"].ToString().Replace(":", Colon) + " " + lRd + " " + lThen + " ");
            lYoga = Convert.ToInt32(r[0]["Value"]) + 1;
            // Yoga uses the same successor rule as nakshatra: Value + 1, always passed through
            // FloorRemainderFloat against 27.
            lYoga = (int)CalculationHelpers.FloorRemainderFloat(lYoga, 27f);
            b.Append(YogaNames[lYoga] + " ");
            if (r.Length > 1)
                b.Append(r[1]["Time"].ToString().Replace(":", Colon) + " " + lRd);

            r = lPanchDailyTable.Select("Category='Karan'", "SNO ASC");
            int lKaran = Convert.ToInt32(r[0]["Value"]);
            b.Append("\r\n" + Latitudes[3] + "\t\t" + KaranNames[lKaran - 1] + "\t\t" + r[0]["Time"].ToString().Replace(":", Colon) + " " + lRd + " " + lThen + " ");
            // Karan always reads r[1] without a length check, so at least two Karan rows are
            // required. A third row, if present, is chained on with another lThen.
            lKaran = Convert.ToInt32(r[1]["Value"]);
            b.Append(KaranNames[lKaran - 1] + " " + r[1]["Time"].ToString().Replace(":", Colon) + " " + lRd);
            if (r.Length > 2)
            {
                lKaran = Convert.ToInt32(r[2]["Value"]);
                b.Append(" " + lThen + " " + KaranNames[lKaran - 1] + " " + r[2]["Time"].ToString().Replace(":", Colon) + " " + lRd);
            }

            r = lPanchDailyTable.Select("Category='Rasi' and Name='Moon'", "SNO ASC");
            int lRasi = Convert.ToInt32(r[0]["Value"]);
            b.Append("\r\n" + Latitudes[4] + "\t\t" + RasiNames[lRasi] + "\t\t");
            // An empty moon-rasi time is shown as "---", and in that case no successor sign or
            // second time is printed. Replace leaves an empty string empty, so the check still
            // works after the colon swap.
            string lVarjyam = r[0]["Time"].ToString().Replace(":", Colon);
            if (lVarjyam == "")
                lVarjyam = "---";
            b.Append(lVarjyam);
            if (lVarjyam != "---")
            {
                b.Append(" " + lRd + " " + lThen + " ");
                lRasi = Convert.ToInt32(r[0]["Value"]) + 1;
                // The successor sign is Value + 1 passed through FloorRemainderFloat against 12,
                // then used as a 0-based RasiNames index.
                lRasi = (int)CalculationHelpers.FloorRemainderFloat(lRasi, 12f);
                b.Append(RasiNames[lRasi] + " ");
                if (r.Length > 1)
                    b.Append(r[1]["Time"].ToString().Replace(":", Colon) + " " + lRd);
            }

            r = lPanchDailyTable.Select("Category='SunRasi' and Name='Niryan'", "SNO ASC");
            lRasi = Convert.ToInt32(r[0]["Value"]);
            // The Niryan and Sayan sun signs share one line, each label joined to its name by
            // Separator rather than tabs.
            b.Append("\r\n" + Latitudes[5] + Separator + RasiNames[lRasi] + "\t\t");
            r = lPanchDailyTable.Select("Category='SunRasi' and Name='Sayan'", "SNO ASC");
            lRasi = Convert.ToInt32(r[0]["Value"]);
            b.Append(Latitudes[6] + Separator + RasiNames[lRasi]);

            r = lPanchDailyTable.Select("Category='Nakshatra' and Name='Sun'", "SNO ASC");
            lNak = Convert.ToInt32(r[0]["Value"]);
            // The sun nakshatra line ends with two tabs and no time. The next append starts a new
            // line for Ayan.
            b.Append("\r\n" + Latitudes[7] + "\t\t" + NakshatraNames3[lNak] + "\t\t");
            r = lPanchDailyTable.Select("Category='Ayan'", "SNO ASC");
            lRasi = Convert.ToInt32(r[0]["Value"]);
            b.Append("\r\n" + Latitudes[8] + "\t\t" + AyanNames[lRasi - 1]);

            r = lPanchDailyTable.Select("Category='Gola'", "SNO ASC");
            lNak = Convert.ToInt32(r[0]["Value"]);
            // Gola and season names are 1-based, and their label is printed both before and after
            // the name.
            b.Append("\r\n" + Latitudes[9] + "\t\t" + GolaNames[lNak - 1] + " " + Latitudes[9]);

            r = lPanchDailyTable.Select("Category='Season'", "SNO ASC");
            lNak = Convert.ToInt32(r[0]["Value"]);
            b.Append("\r\n" + Latitudes[10] + "\t\t" + SeasonNames[lNak - 1] + " " + Latitudes[10]);


            string lLable = "GandMool, Bhadra and Panchak";
            // Section headings stay English for ChartType 0 and 11; every other chart type uses
            // the alternate heading strings.
            if (ChartType != 0 && ChartType != 11)
                lLable = "xaMewy] Hknzk ,oa iapd";
            b.Append("\r\n\r\n" + "\t\t\t\t" + lLable);
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ReportsOptNm"), ref LanguageResources)[10], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ReportsOptNm"), ref LanguageResources)[11], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ReportsOptNm"), ref LanguageResources)[12] };
            string[] lPanchLable = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchLableNm"), ref LanguageResources);
            // When the category has no rows, the entry shows three Separators in place of a time.
            string lGandmool = Separator + Separator + Separator;
            r = lPanchDailyTable.Select("Category='Gandmool'", "SNO ASC");
            if (r.Length > 0)
            {
                // Only r[0] is examined. GandmoolStart prints lPanchLable[0] before the time,
                // GandmoolEnd prints the time followed by lPanchLable[1], and any other name
                // prints lPanchLable[2] alone with no time.
                if (r[0]["Name"].ToString() == "GandmoolStart")
                {
                    lGandmool = r[0]["Time"].ToString().Replace(":", Colon);
                    lGandmool = lPanchLable[0] + " " + lGandmool;
                }
                else if (r[0]["Name"].ToString() == "GandmoolEnd")
                {
                    lGandmool = r[0]["Time"].ToString().Replace(":", Colon);
                    lGandmool = lGandmool + " " + lPanchLable[1];
                }
                else
                    lGandmool = lPanchLable[2];
            }
            b.Append("\r\n" + Latitudes[0] + "\t\t" + lGandmool);
            string lBhadra = Separator + Separator + Separator;
            r = lPanchDailyTable.Select("Category='Bhadra'", "SNO ASC");
            // With two or more Bhadra rows, the first two times are shown as a range joined by
            // Separator. With one row, any name other than BhadraStart is treated as an end time,
            // so no row here falls through to lPanchLable[2].
            if (r.Length > 1)
            {
                lBhadra = r[0]["Time"].ToString().Replace(":", Colon) + Separator + r[1]["Time"].ToString().Replace(":", Colon);
            }
            else if (r.Length > 0)
            {
                if (r[0]["Name"].ToString() == "BhadraStart")
                {
                    lBhadra = r[0]["Time"].ToString().Replace(":", Colon);
                    lBhadra = lPanchLable[0] + " " + lBhadra;
                }
                else
                {
                    lBhadra = r[0]["Time"].ToString().Replace(":", Colon);
                    lBhadra = lBhadra + " " + lPanchLable[1];
                }
            }
            b.Append("\r\n" + Latitudes[1] + "\t\t" + lBhadra);
            string lPanchak = Separator + Separator + Separator;
            r = lPanchDailyTable.Select("Category='Panchak'", "SNO ASC");
            if (r.Length > 0)
            {

                // Panchak follows the same three-way rule as Gandmool: start label, end label, or
                // lPanchLable[2] for any other name.
                if (r[0]["Name"].ToString() == "PanchakStart")
                {
                    lPanchak = r[0]["Time"].ToString().Replace(":", Colon);
                    lPanchak = lPanchLable[0] + " " + lPanchak;
                }
                else if (r[0]["Name"].ToString() == "PanchakEnd")
                {
                    lPanchak = r[0]["Time"].ToString().Replace(":", Colon);
                    lPanchak = lPanchak + " " + lPanchLable[1];
                }
                else
                    lPanchak = lPanchLable[2];
            }
            b.Append("\r\n" + Latitudes[2] + "\t\t" + lPanchak);


            lLable = "Sun, Moon - Rise-Set";
            if (ChartType != 0 && ChartType != 11)
                lLable = "lw;Z] pUnz & mn;kLr";
            b.Append("\r\n\r\n" + "\t\t\t\t" + lLable);
            // The rise/set labels come from elements 2 and 3 of lSeasons for the sun and elements
            // 2 and 3 of tPanchangMoonRise for the moon.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangMoonRise"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangMoonRise"), ref LanguageResources)[3] };
            r = lPanchDailyTable.Select("Category='SunRise'", "SNO ASC");
            lVarjyam = r[0]["Time"].ToString().Replace(":", Colon);
            b.Append("\r\n" + Latitudes[0] + "\t\t" + lVarjyam);
            r = lPanchDailyTable.Select("Category='SunSet'", "SNO ASC");
            lVarjyam = r[0]["Time"].ToString().Replace(":", Colon);
            b.Append("\r\n" + Latitudes[1] + "\t\t" + lVarjyam);

            r = lPanchDailyTable.Select("Category='MoonRise'", "SNO ASC");
            lVarjyam = r[0]["Time"].ToString().Replace(":", Colon);
            b.Append("\r\n" + Latitudes[2] + "\t\t" + lVarjyam);
            r = lPanchDailyTable.Select("Category='MoonSet'", "SNO ASC");
            lVarjyam = r[0]["Time"].ToString().Replace(":", Colon);
            b.Append("\r\n" + Latitudes[3] + "\t\t" + lVarjyam);


            lLable = "Inauspicious Time";
            if (ChartType != 0 && ChartType != 11)
                lLable = "v'kqHk le;";

            b.Append("\r\n\r\n" + "\t\t\t\t" + lLable);
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[9], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[10], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[11] };
            r = lPanchDailyTable.Select("Category='RahuKaal'", "SNO ASC");
            // RahuKaal and GulikKaal each need two rows, start and end. The colon swap is applied
            // to each time separately.
            lVarjyam = r[0]["Time"].ToString().Replace(":", Colon) + Separator + r[1]["Time"].ToString().Replace(":", Colon);
            b.Append("\r\n" + Latitudes[0] + "\t\t" + lVarjyam);
            r = lPanchDailyTable.Select("Category='GulikKaal'", "SNO ASC");
            lVarjyam = r[0]["Time"].ToString().Replace(":", Colon) + Separator + r[1]["Time"].ToString().Replace(":", Colon);
            b.Append("\r\n" + Latitudes[1] + "\t\t" + lVarjyam);
            r = lPanchDailyTable.Select("Category='YamKaal'", "SNO ASC");
            lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
            b.Append("\r\n" + Latitudes[2] + "\t\t" + lVarjyam.Replace(":", Colon));

            r = lPanchDailyTable.Select("Category='Mrityu'", "SNO ASC");
            // Each bad yoga is printed only when its category has exactly two rows, start and end.
            // Labels come from TablesBadYoga elements 0 to 5, in the order these blocks appear.
            if (r.Length == 2)
            {
                lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
                b.Append("\r\n" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesBadYoga"), ref LanguageResources)[0] + "\t\t" + lVarjyam.Replace(":", Colon));
            }
            r = lPanchDailyTable.Select("Category='KaalYoga'", "SNO ASC");
            if (r.Length == 2)
            {
                lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
                b.Append("\r\n" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesBadYoga"), ref LanguageResources)[1] + "\t\t" + lVarjyam.Replace(":", Colon));
            }
            r = lPanchDailyTable.Select("Category='Dagdha'", "SNO ASC");
            if (r.Length == 2)
            {
                lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
                b.Append("\r\n" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesBadYoga"), ref LanguageResources)[2] + "\t\t" + lVarjyam.Replace(":", Colon));
            }
            r = lPanchDailyTable.Select("Category='Vish'", "SNO ASC");
            if (r.Length == 2)
            {
                lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
                b.Append("\r\n" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesBadYoga"), ref LanguageResources)[3] + "\t\t" + lVarjyam.Replace(":", Colon));
            }
            r = lPanchDailyTable.Select("Category='Hutashan'", "SNO ASC");
            if (r.Length == 2)
            {
                lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
                b.Append("\r\n" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesBadYoga"), ref LanguageResources)[4] + "\t\t" + lVarjyam.Replace(":", Colon));
            }
            r = lPanchDailyTable.Select("Category='Yamghant'", "SNO ASC");
            if (r.Length == 2)
            {
                lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
                b.Append("\r\n" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesBadYoga"), ref LanguageResources)[5] + "\t\t" + lVarjyam.Replace(":", Colon));
            }



            lLable = "Auspicious Time";
            if (ChartType != 0 && ChartType != 11)
                lLable = "'kqHk le;";

            // This heading ends with its own line break, so each entry below adds a trailing
            // "\r\n" instead of the leading one used in earlier sections.
            b.Append("\r\n\r\n" + "\t\t\t\t" + lLable + "\r\n");

            // Latitudes now holds the whole TablesGoodYoga list; elements 0 to 6 label the entries
            // below.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources);
            r = lPanchDailyTable.Select("Category='SarvSiddhi'", "SNO ASC");
            // As with the bad yogas, each good yoga appears only when exactly two rows exist.
            // Zero, one or three rows silently omit it.
            if (r.Length == 2)
            {
                lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
                b.Append(Latitudes[0] + "\t\t" + lVarjyam.Replace(":", Colon));
                b.Append("\r\n");
            }
            r = lPanchDailyTable.Select("Category='Siddhi'", "SNO ASC");
            if (r.Length == 2)
            {
                lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
                b.Append(Latitudes[1] + "\t\t" + lVarjyam.Replace(":", Colon));
                b.Append("\r\n");
            }
            r = lPanchDailyTable.Select("Category='Amrit'", "SNO ASC");
            if (r.Length == 2)
            {
                lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
                b.Append(Latitudes[2] + "\t\t" + lVarjyam.Replace(":", Colon));
                b.Append("\r\n");
            }
            r = lPanchDailyTable.Select("Category='Tripuskar'", "SNO ASC");
            if (r.Length == 2)
            {
                lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
                b.Append(Latitudes[3] + "\t\t" + lVarjyam.Replace(":", Colon));
                b.Append("\r\n");
            }
            r = lPanchDailyTable.Select("Category='Dwipuskar'", "SNO ASC");
            if (r.Length == 2)
            {
                lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
                b.Append(Latitudes[4] + "\t\t" + lVarjyam.Replace(":", Colon));
                b.Append("\r\n");
            }
            r = lPanchDailyTable.Select("Category='AmritSiddhi'", "SNO ASC");
            if (r.Length == 2)
            {
                lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
                b.Append(Latitudes[5] + "\t\t" + lVarjyam.Replace(":", Colon));
                b.Append("\r\n");
            }
            r = lPanchDailyTable.Select("Category='RaviPushya'", "SNO ASC");
            if (r.Length == 2)
            {
                lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
                // The Ravi, Guru and Raj entries join PanchOthersYogaNm element 0, 1 or 2 with the
                // shared element 3.
                b.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[0] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[3] + "\t\t" + lVarjyam.Replace(":", Colon));
                b.Append("\r\n");
            }
            r = lPanchDailyTable.Select("Category='GuruPushya'", "SNO ASC");
            if (r.Length == 2)
            {
                lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
                b.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[1] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[3] + "\t\t" + lVarjyam.Replace(":", Colon));
                b.Append("\r\n");
            }
            r = lPanchDailyTable.Select("Category='RajPrad'", "SNO ASC");
            if (r.Length == 2)
            {
                lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
                b.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[2] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[3] + "\t\t" + lVarjyam.Replace(":", Colon));
                b.Append("\r\n");
            }
            r = lPanchDailyTable.Select("Category='Prashast'", "SNO ASC");
            if (r.Length == 2)
            {
                lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
                b.Append(Latitudes[6] + "\t\t" + lVarjyam.Replace(":", Colon));
                b.Append("\r\n");
            }
            r = lPanchDailyTable.Select("Category='SidhiNakshtra'", "SNO ASC");
            if (r.Length == 2)
            {
                lVarjyam = r[0]["Time"].ToString() + Separator + r[1]["Time"].ToString();
                // SidhiNakshtra re-reads TablesGoodYoga for element 9 rather than using Latitudes,
                // which already holds the same list.
                b.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[9] + "\t\t" + lVarjyam.Replace(":", Colon));
                b.Append("\r\n");
            }
            r = lPanchDailyTable.Select("Category='Abhijit' and Name='Day'", "SNO ASC");
            // Each Abhijit period is a single row with the start in Value and the end in Time. The
            // Day and Night rows are both required.
            lVarjyam = r[0]["Value"].ToString() + Separator + r[0]["Time"].ToString();
            b.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[12] + "\t\t" + lVarjyam.Replace(":", Colon));
            b.Append("\r\n");
            r = lPanchDailyTable.Select("Category='Abhijit' and Name='Night'", "SNO ASC");
            lVarjyam = r[0]["Value"].ToString() + Separator + r[0]["Time"].ToString();
            b.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[13] + "\t\t" + lVarjyam.Replace(":", Colon));

            // These empty tables are replaced through the out parameters of PanchangMonthWise.
            Hashtable lKaranSet = new Hashtable();
            Hashtable lNakshatraSet = new Hashtable();
            Hashtable lRasiSet = new Hashtable();
            Hashtable lRasi3Set = new Hashtable();
            Hashtable lYogaSet = new Hashtable();
            // For every ChartType except 1, English name lists loaded through the resource manager
            // for language index 0 are handed to Panchang. ChartType 1 passes the control's own
            // arrays, including NakshatraNames2 and SignNames.
            if (ChartType != 1)
            {
                ResourceManager rmEn = GlobalState.SetLanguageByIndex(0);
                string[] lKaranArr, lNakshatraArr, lRasi3Arr, lRasiArr, lYogaArr;
                lKaranArr = GlobalState.ExpandTemplateSegments(rmEn.GetString("AstroKaranNm"), ref rmEn);
                lNakshatraArr = GlobalState.ExpandTemplateSegments(rmEn.GetString("AstroNakshatraNm3"), ref rmEn);
                lRasi3Arr = GlobalState.ExpandTemplateSegments(rmEn.GetString("AstroRasiNm3"), ref rmEn);
                lRasiArr = GlobalState.ExpandTemplateSegments(rmEn.GetString("AstroRasiNm"), ref rmEn);
                lYogaArr = GlobalState.ExpandTemplateSegments(rmEn.GetString("AstroYogaNm"), ref rmEn);

                lPanchang.SetKaranNm = lKaranArr;
                lPanchang.SetNakshatraNm = lNakshatraArr;
                lPanchang.SetRasiNm = lRasiArr;
                lPanchang.SetRasiNm3 = lRasi3Arr;
                lPanchang.SetYogaNm = lYogaArr;
            }
            else
            {
                lPanchang.SetKaranNm = KaranNames;
                lPanchang.SetNakshatraNm = NakshatraNames2;
                lPanchang.SetRasiNm = RasiNames;
                lPanchang.SetRasiNm3 = SignNames;
                lPanchang.SetYogaNm = YogaNames;
            }

            // FillSubEventFlag is cleared before PanchangMonthWise runs for the chart's date with
            // "All" and 0. ChartType is passed through as well.
            lPanchang.FillSubEventFlag = false;
            lPanchang.PanchangMonthWise(GlobalFunction.ActiveSet.DOB, "All", 0, out lKaranSet, out lNakshatraSet, out lRasiSet, out lRasi3Set, out lYogaSet, ChartType);

            string lString = "";
            // Each set is read by integer keys 0 to Count - 1, so its keys must be consecutive
            // from 0. A missing key returns null from the Hashtable indexer and ToString then
            // throws.
            if (lKaranSet.Count > 0)
            {
                for (int i = 0; i < lKaranSet.Count; i++)
                {
                    // For ChartType 1, ":" becomes Colon and "," becomes separatorText inside each
                    // entry; other chart types append entries unchanged. Every entry is followed
                    // by separatorText and a space, including the last one.
                    if (ChartType == 1)
                        lString += lKaranSet[i].ToString().Replace(":", Colon).Replace(",", separatorText) + separatorText + " ";
                    else
                        lString += lKaranSet[i].ToString() + separatorText + " ";
                }
            }
            if (lNakshatraSet.Count > 0)
            {
                for (int i = 0; i < lNakshatraSet.Count; i++)
                {
                    if (ChartType == 1)
                        lString += lNakshatraSet[i].ToString().Replace(":", Colon).Replace(",", separatorText) + separatorText + " ";
                    else
                        lString += lNakshatraSet[i].ToString() + separatorText + " ";
                }
            }
            if (lRasiSet.Count > 0)
            {
                for (int i = 0; i < lRasiSet.Count; i++)
                {
                    if (ChartType == 1)
                        lString += lRasiSet[i].ToString().Replace(":", Colon).Replace(",", separatorText) + separatorText + " ";
                    else
                        lString += lRasiSet[i].ToString() + separatorText + " ";
                }
            }
            if (lRasi3Set.Count > 0)
            {
                for (int i = 0; i < lRasi3Set.Count; i++)
                {
                    if (ChartType == 1)
                        lString += lRasi3Set[i].ToString().Replace(":", Colon).Replace(",", separatorText) + separatorText + " ";
                    else

                        lString += lRasi3Set[i].ToString() + separatorText + " ";
                }
            }
            if (lYogaSet.Count > 0)
            {
                for (int i = 0; i < lYogaSet.Count; i++)
                {
                    if (ChartType == 1)
                        lString += lYogaSet[i].ToString().Replace(":", Colon).Replace(",", separatorText) + separatorText + " ";
                    else
                        lString += lYogaSet[i].ToString() + separatorText + " ";
                }
            }
            // The Important Details heading and line are emitted only when at least one of the
            // five sets produced text.
            if (lString.Length > 0)
            {
                lLable = "Important Details";
                if (ChartType != 0 && ChartType != 11)
                    lLable = "eq[; fooj.k";
                b.Append("\r\n\r\n" + "\t\t\t\t" + lLable);
                b.Append("\r\n" + lString);
            }
        }
    }
}
