/*
 * Builds a page with a 24-row table. Each row gives a name, father, mother and place, plus five
 * dates found for the Panchang samvat year that starts on or after the year of the active birth
 * date. The row data comes from parallel arrays. Each date comes from an Eventmaster row that
 * Panchang turns into a date inside the samvat range. It goes into a DataTable, which is then
 * drawn as a WPF Grid of TextBlocks and rule lines inside a Border, a Viewbox and an outer Grid
 * added to Page. ChartType chooses the text set and font sizes, BordersEnabled chooses the
 * framing, and GlobalFunction.ActiveSet is read first and cleared at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
using System.Resources;
using System.Collections;
using System.Data;
using Newtonsoft.Json;


namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Fills the page in three stages: it finds the samvat date range, builds the 24-row
        /// DataTable, then lays the table out on Page. StartPage and ComputeScale must run before
        /// the margins and font sizes are read. ActiveSet is set to null before returning, so it
        /// has to be set again before another call, because the first statement reads
        /// ActiveSet.DOB.
        /// </summary>
        void RenderFestivalChart(double left, double right, double top, double bottom, double width, double height)
        {
            DateTime birthDate = default;
            Hashtable festivalDates = null;
            DtType samvatStart = default;
            DtType samvatEnd = default;

            // Only the year, month and day of DOB are kept, so the time of birth has no effect on
            // the samvat range.
            birthDate = new DateTime(DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, DallaRa.GlobalFunction.ActiveSet.DOB.Day);
            samvatStart.Day = birthDate.Day;
            samvatStart.Month = birthDate.Month;
            samvatStart.Year = birthDate.Year;

            int fifthResult = 0, secondResult = 0, fourthResult = 0, sixthResult = 0, firstResult = 0, samvatYear = 0; //year
            Panchang panchang = new Panchang();
            // Of the six out values, only the third (samvatYear) is read later. The other five are
            // filled and then left unused.
            panchang.CallAfterCalanderChange(samvatStart, out firstResult, out secondResult, out samvatYear, out fourthResult, out fifthResult, out sixthResult);

            // The start date of samvatYear is found first. If it falls in a calendar year before
            // the birth year, the next samvat is used instead. For example, with DOB in 2000 and a
            // start that lands in 1999, the range becomes samvat N+1 to N+2 rather than N to N+1.
            samvatStart = panchang.GetStartDateOfSamvat(samvatStart, samvatYear);
            if (samvatStart.Year < DallaRa.GlobalFunction.ActiveSet.DOB.Year)
            {
                samvatYear = samvatYear + 1;
                // The second argument is the new samvatYear, and the first is the start date just
                // computed.
                samvatStart = panchang.GetStartDateOfSamvat(samvatStart, samvatYear);
            }
            // The end of the range is the start of the following samvat, so the range always
            // covers exactly one samvat year from samvatStart.
            samvatYear = samvatYear + 1;
            samvatEnd = panchang.GetStartDateOfSamvat(samvatStart, samvatYear);

            DataTable festivalTable = new DataTable();
            DataColumnCollection columns = festivalTable.Columns;
            // The column order matters: Garbh to Moksh sit at indexes 5 to 9. The fill loop writes
            // dates by index as eventIndex + 5, so inserting a column before them would shift
            // every date into the wrong field.
            festivalTable.Columns.AddRange(new DataColumn[10]
            {
                new DataColumn("SNo", typeof(int)),
                new DataColumn("FestivalName", typeof(string)),
                new DataColumn("Father", typeof(string)),
                new DataColumn("Mother", typeof(string)),
                new DataColumn("Place", typeof(string)),
                new DataColumn("Garbh", typeof(string)),
                new DataColumn("Janma", typeof(string)),
                new DataColumn("Tap", typeof(string)),
                new DataColumn("Gyan", typeof(string)),
                new DataColumn("Moksh", typeof(string))
            });
            // These locals are reused for every event of every row, and each is overwritten before
            // it is read.
            int monthIndex = 0;
            DataRow row = null;
            int eventValue = 0;
            int eventCategory = 0;
            int eventId = 0;
            string eventText = "";
            // Every ID in eventIdGroups must appear in this IN list. If one is missing, its Select
            // finds no row and matches[0] throws IndexOutOfRangeException. The list only needs to
            // cover the groups, so its order and gaps do not matter.
            string query = "select EventName,EventID,EventCategory,EventVal,EventText from Eventmaster where EventID in (36097,36098,36099,36100,36101,36102,36103,36104,36105,36106,36107,36108,36109,36110,36111,36112,36113,36114,36115,36116,36117,36118,36119,36120,36121,36122,36123,36124,36125,36126,36127,36128,36129,36130,36131,36132,36133,36134,36135,36136,36137,36138,36139,36141,36142,36143,36144,36145,36146,36147,36148,36149,36150,36151,36152,36153,36154,36155,36156,36157,36158,36159,36160,36161,36162,36163,36164,36165,36166,36167,36168,36169,36170,36171,36172,36173,36174,36175,36176,36177,36178,36179,36180,36181,36182,36183,36184,36185,36186,36187,36188,36189,36190,36191,36192,36193,36194,36195,36196,36197,36198,36199,36200,36201,36202,36203,36204,36205,36206,36207,36208,36209,36210,36211,36212,36213,36214,36215,36216,36217) order by eventid";
            // The whole event set is fetched once, and each event is then picked out of this
            // in-memory table by Select. This avoids one query per event.
            DataTable eventTable = DallaRa.DBModule.GetDataTable(query, "LeoMaster", true);
            // There are 24 groups of exactly five comma-separated IDs, one group per table row. An
            // ID's position in its group picks the date column (first is Garbh, fifth is Moksh),
            // not its numeric value. For example, in "36107,36109,36110,36108,36111", 36108 fills
            // the fourth date column (Gyan).
            string[,] eventIdGroups = new string[24, 1] {
                    {"36097,36098,36099,36100,36101"},
                    {"36102,36103,36104,36105,36106"},
                    {"36107,36109,36110,36108,36111"},
                    {"36112,36113,36114,36115,36116"},
                    {"36117,36118,36119,36120,36121"},
                    {"36122,36123,36124,36125,36126"},
                    {"36127,36128,36129,36130,36131"},
                    {"36132,36133,36134,36135,36136"},
                    {"36137,36138,36139,36142,36141"},
                    {"36143,36144,36145,36146,36147"},
			        {"36148,36149,36217,36150,36151"},
                    {"36152,36153,36154,36155,36156"},
                    {"36157,36158,36159,36160,36161"},
                    {"36162,36163,36164,36216,36165"},
                    {"36166,36167,36168,36169,36170"},
                    { "36171,36172,36173,36174,36175"},
                    { "36176,36177,36178,36179,36180"},
                    { "36181,36182,36183,36184,36185"},
                    { "36186,36187,36188,36189,36190"},
                    { "36191,36192,36193,36194,36195"},
                    { "36196,36197,36198,36199,36200"},
                    { "36201,36202,36203,36204,36205"},
                    { "36206,36207,36208,36209,36210"},
                    { "36211,36212,36213,36214,36215"}
            };
            new DegreeFormatter();
            string[] tirthankarNames;
            // ChartType 0 selects the English strings. Any other value selects the second set,
            // which is drawn with the same Fonts.zch family as the headers.
            if (ChartType == 0)
            {
                // Index i of tirthankarNames, fatherNames, motherNames, birthPlaces and
                // eventIdGroups all describe the same row, so each array must keep 24 entries in
                // the same order.
                tirthankarNames = new string[24] {
                   "Sri. Rishabhdev Ji", "Sri. Ajitnath Ji", "Sri. Sambhavnath Ji",
                   "Sri. Abhinandan nath Ji", "Sri. Sumatinath Ji", "Sri. Padma prabhu Ji",
                   "Sri. Suparshwa nath Ji","Sri. Chandra prabhu Ji", "Sri. Pushpdant Ji",
                   "Sri. Sheetalnath Ji","Sri. Shreyaans nath Ji", "Sri. Vasupujya Ji",
                   "Sri. Vimalnath Ji", "Sri. Anantnath Ji","Sri. Dharmnath Ji", "Sri. Shantinath Ji",
                   "Sri. Kunthunath Ji","Sri. Arahnath Ji", "Sri. Mallinath Ji","Sri. Munisuvrat nath Ji",
                   "Sri. Naminath Ji", "Sri. Neminath Ji","Sri. Parshwanath Ji", "Sri. Mahavir Ji"
            };
            }
            else
            {
                tirthankarNames = new string[24] {
                   "Jh _\"kHknso th","Jh vftrukFk th","Jh lEHkoukFk th","Jh vfHkuanuukFk th","Jh lqefrukFk th",
                   "Jh in~eÁHkq th","Jh lqik'oZukFk th","Jh panzÁHkq th","Jh iq\"inar th","Jh 'khryukFk th",
                   "Jh Js;kalukFk th","Jh oklqiwT; th","Jh foeyukFk th","Jh vuarukFk th","Jh ÄeZukFk th",
                   "Jh 'kkafrukFk th","Jh dqaFkqukFk th","Jh vjgukFk th","Jh efYyukFk th","Jh eqfulqozrukFk th",
                   "Jh ufeukFk th","Jh usfeukFk th","Jh ik'oZukFk th","Jh egkohj th"
            };
            }
            // Nine header texts are stored in Latitudes. The header loop places header i in column
            // i + 1, so column 0 (serial number) gets no header and "Name" sits over column 1.
            if (ChartType == 0)
            {
                LeoPrinting owner = this;
                string[] headers = new string[9] {
                "Name",
                "Father",
                "Mother",
                "Place",
                "Garbh",
                "Janma",
                "Tap",
                "Gyan",
                "Moksh"
            };
                owner.Latitudes = headers;
            }
            else
            {
                // This is the same nine-column header set as the English branch, in the same
                // order, so the column mapping does not change with ChartType.
                LeoPrinting owner = this;
                string[] headers = new string[9] {
                "uke rhFkZdj",
                "firk",
                "ekrk" ,
                "tUe LFkku",
                "xHkZ dY;k.kd",
                "tUe dY;k.kd",
                "ri dY;k.kd",
                "Kku dY;k.kd",
                "e¨{k dY;k.kd"
            };

                owner.Latitudes = headers;
            }

            // The father names are chosen by ChartType in the same way as the names, and they are
            // indexed by row number.
            string[] fatherNames = null;
            if (ChartType == 0)
            {
                fatherNames = new string[24] {
                    "Sri Nabhiraj",
                    "Sri Jitshatru",
                    "Sri Jitari",
                    "Sri Sanvar",
                    "Sri Meghprabh",
                    "Sri Dharan",
                    "Sri Supratishtha",
                    "Sri Mahasen",
                    "Sri Sugreev",
                    "Sri Drarastha",
                    "Sri Vishnu",
                    "Sri Vasupujya",
                    "Sri Kritverma",
                    "Sri Singhsen",
                    "Sri Bhanuraj",
                    "Sri Vishwasen",
                    "Sri Soorsen",
                    "Sri Sudarshan",
                    "Sri Kumbharaj",
                    "Sri Sumitra",
                    "Sri Vijay",
                    "Sri Samudravijay",
                    "Sri Ashwasen",
                    "Sri Siddharth"
                };

            }
            else
            {
                fatherNames = new string[24] {
                "Jh ukfHkjkt","Jh ftr'k=q","Jh ftrkfj","Jh laoj","Jh es?kizHk","Jh /kj.k",
                "Jh lqizfr\"B","Jh egklsu","Jh lqxzho","Jh nz.kLFk","Jh fo\".kq","Jh olqiqT;",
                "Jh ÑroekZ","Jh flaglsu","Jh Hkkuqjkt","Jh fo'olsu","Jh lwjlsu","Jh lqn'kZu",
                "Jh dqaHkjkt","Jh lqfe=","Jh fot;","Jh leqnzfot;","Jh v'olsu","Jh fl)kFkZ"
            };
            }
            // The mother names are indexed by row like the other arrays. Only ChartType 0 gives
            // the plain English spellings.
            string[] motherNames = null;
            if (ChartType == 0)
            {
                motherNames = new string[24] {
                    "Marudevi",
                    "Vijaya",
                    "Susena",
                    "Siddhartha",
                    "Mangala",
                    "Suseema",
                    "Prithvi",
                    "Laxmimati",
                    "Rama",
                    "Nanda",
                    "Venu Devi",
                    "Jaya",
                    "Jayshyama",
                    "Sarvayasha",
                    "Suvrata",
                    "Ara",
                    "Shrimati",
                    "Mitra",
                    "Prabhavati",
                    "Padma",
                    "Vaprila",
                    "Shivadevi",
                    "Vamadevi",
                    "Trishala"
                };

            }
            else
            {
                motherNames = new string[24] {
                "e#nsoh","fot;k","lqlsuk","fl)kFkkZ","eaxyk","lqlhek","i`Foh","y{eherh","jkek",
                "uank","os.kq nsoh","t;k","t;';kek","loZ;'kk","lqozrk",",sjk","Jherh",
                "fe=k","izHkkorh","in~ek","ofizyk","f'koknsoh","okeknsoh","f='kyk"
            };
            }
            // Several rows share a place (for example, indexes 0, 1, 3, 4 and 13). Duplicates are
            // expected here because each row reads its own entry.
            string[] birthPlaces = null;
            if (ChartType == 0)
            {
                birthPlaces = new string[24] {
                    "Ayodhya",
                    "Ayodhya",
                    "Shravasti",
                    "Ayodhya",
                    "Ayodhya",
                    "Kausaambi",
                    "Varanasi",
                    "Chandrapur",
                    "Kaakandi",
                    "Bhadril",
                    "Singhpur",
                    "Champapur",
                    "Kampil Ji",
                    "Ayodhya",
                    "Ratnapur",
                    "Hastinapur",
                    "Hastinapur",
                    "Hastinapur",
                    "Mithalaapuri",
                    "Rajgrah",
                    "Mithaalapuri",
                    "Shouripur",
                    "Varanasi",
                    "Kundalpur"
                };
            }
            else
            {
                birthPlaces = new string[24] {
                    "v;ks/;k","v;ks/;k","JkoLrh","v;ks/;k","v;ks/;k","dkSlkEch","okjk.klh","panziqj",
                    "dkdanh","Hkfnzy","flagiqj","pEikiqj","dfEiy th","v;ks/;k","jRuiqj","gfLrukiqj","gfLrukiqj",
                    "gfLrukiqj","feFkykiqjh","jktx`g","feFkykiqjh","'kkSjhiqj","okjk.klh","dqaMyiqj"
                };
            }
            DataRow[] matches = null;
            string[] eventIds = null;
            // FillSubEventFlag starts false and is set to true after every Panchang call. So only
            // the very first event of the first row is computed with it false, and all later
            // events are computed with it true.
            panchang.FillSubEventFlag = false;
            int tirthankarIndex;
            int eventIndex;
            // Each iteration builds one DataRow: four text fields from the arrays, then five dates
            // looked up through the row's ID group.
            for (tirthankarIndex = 0; tirthankarIndex < 24; tirthankarIndex = tirthankarIndex + 1)
            {
                row = festivalTable.NewRow();
                row["SNo"] = tirthankarIndex + 1;
                row["FestivalName"] = tirthankarNames[tirthankarIndex];
                row["Father"] = fatherNames[tirthankarIndex];
                row["Mother"] = motherNames[tirthankarIndex];
                row["Place"] = birthPlaces[tirthankarIndex];
                // Splitting gives exactly five ID strings, and the inner loop reads indexes 0 to
                // 4. A group with fewer than five IDs would throw IndexOutOfRangeException.
                eventIds = eventIdGroups[tirthankarIndex, 0].Split(',');
                for (eventIndex = 0; eventIndex < 5; eventIndex = eventIndex + 1)
                {
                    // The filter text becomes, for example, "EventID=36097". Convert.ToInt32
                    // throws FormatException if an ID string has spaces or other non-digit text.
                    matches = eventTable.Select("EventID=" + Convert.ToInt32(eventIds[eventIndex]) + "");
                    // Only the first matching row is used. If Eventmaster held two rows for one
                    // ID, only the first would take effect.
                    eventCategory = Convert.ToInt32(matches[0]["EventCategory"]);
                    eventValue = Convert.ToInt32(matches[0]["EventVal"]);
                    eventId = Convert.ToInt32(matches[0]["EventID"]);
                    eventText = matches[0]["EventText"].ToString();
                    // Panchang returns the dates of this event that fall between samvatStart and
                    // samvatEnd. The results come back in a Hashtable that the code below reads by
                    // key.
                    panchang.PanchangFestivalWise_JainSamvatWise(samvatStart, samvatEnd, eventValue, eventCategory, eventId, eventText, out festivalDates);
                    panchang.FillSubEventFlag = true;
                    // festivalDates[0] is a Hashtable lookup by the key 0, not by position. So a
                    // non-empty result must hold its first date under integer key 0, or the
                    // indexer returns null and ToString throws.
                    if (festivalDates.Count > 0)
                    {
                        // Each date is read as "day/month/year" text, and the month (1-12) indexes
                        // AlternateMonthNames. For example, "5/3/2024" gives "05 " + AlternateMonthNames[2] + " 2024": the day
                        // is padded to two digits and the year is printed as a number.
                        monthIndex = Convert.ToInt32(festivalDates[0].ToString().Split('/')[1]);
                        // eventIndex + 5 maps the five events onto the Garbh, Janma, Tap, Gyan and
                        // Moksh columns. Only the first date found is printed, even if Panchang
                        // returns several.
                        row[eventIndex + 5] = string.Format("{0:D2}", Convert.ToInt32(festivalDates[0].ToString().Split('/')[0])) + " " + AlternateMonthNames[monthIndex - 1] + " " + Convert.ToInt32(festivalDates[0].ToString().Split('/')[2]);
                    }
                    else
                    {
                        // An event with no date in this samvat year leaves its cell empty, and the
                        // row is still added.
                        row[eventIndex + 5] = "";
                    }
                }
                festivalTable.Rows.Add(row);
            }
            // These margins are applied to outerGrid further down. left goes through ScaleHorizontal first,
            // while right and bottom are used as given.
            double leftEdge = left;
            // These are copied unscaled, unlike left and top, which go through ScaleHorizontal and
            // ScaleVertical.
            double rightMargin = right;
            double bottomMargin = bottom;

            // The page is started and measured with ComputeScale before the margins and scales below are
            // read, because those are computed from that setup.
            StartPage();
            // BaseOffset is reset to 0 before ComputeScale, so the scales below do not carry an
            // offset from an earlier page.
            BaseOffset = 0;
            ComputeScale(width, height);

            double marginLeft = ScaleHorizontal(leftEdge);
            double marginTop = ScaleVertical(top);
            // The smaller of ScaleX and ScaleY is used for fonts, so text fits both directions.
            // For example, ScaleX 1.2 and ScaleY 0.9 give scale 0.9.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // ChartType 0 and 11 get the smaller set of sizes, and every other type gets the
            // larger one. The cast truncates. For example, with BaseSize 10, Padding 0 and scale
            // 0.9, SmallFontSize2 is (int)9.0 = 9 here but (int)8.1 = 8 in the other branch.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize - 3 + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase - 1 + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * scale);
            }
            // The inner grid gets the same scaled size as outerGrid. The Viewbox then scales this
            // content uniformly to fit.
            System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
            grid.Width = width * WidthScale;
            grid.Height = height * HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            // There are ten columns: 30 units for the serial number, 98 for the name and 64 for
            // each of the other eight. All of them are scaled by ScaleX. For example, with ScaleX = 1
            // the table is 30 + 98 + 8 × 64 = 640 units wide before the Viewbox scales it.
            column.Width = new GridLength(30 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            // Columns must be added in this order. Every Grid.SetColumn below (0 for the serial, 1
            // for the name, 2 to 4 for parents and place, 5 to 9 for dates) refers to these
            // positions.
            column = new ColumnDefinition();
            column.Width = new GridLength(98 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64 * ScaleX);
            grid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64 * ScaleX);
            grid.ColumnDefinitions.Add(column);

            // rowIndex starts at -1 and is raised each time a RowDefinition is added, so it always
            // holds the index of the last row. After the header and 24 data rows it is 24, and
            // rowIndex + 1 (25) is the row count used by the full-height rules.
            int rowIndex = -1;
            System.Windows.Controls.StackPanel stackPanel = new System.Windows.Controls.StackPanel();
            stackPanel.Orientation = System.Windows.Controls.Orientation.Vertical;
            stackPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // outerGrid has one cell that holds only the Viewbox, and it carries the page margins
            // and size.
            System.Windows.Controls.Grid outerGrid = new System.Windows.Controls.Grid();
            outerGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            outerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            outerGrid.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Uniform stretch keeps the table's width-to-height ratio while fitting it into
            // outerGrid. Left alignment pins any spare width to the right.
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            // Row 0 is the header row, and data rows start at 1.
            grid.RowDefinitions.Add(new RowDefinition());
            rowIndex = rowIndex + 1;
            int[] ruleColumns = null;
            monthIndex = 0;

            int headerIndex;
            int rowNumber;
            // The loop runs over Latitudes.Length (nine headers), so it covers columns 1 to 9
            // whichever ChartType set the headers.
            for (headerIndex = 0; headerIndex < Latitudes.Length; headerIndex = headerIndex + 1)
            {
                System.Windows.Controls.TextBlock text = new System.Windows.Controls.TextBlock();
                text.FontSize = TitleFontSize2;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.CaptionForeground);
                text.FontFamily = Fonts.zch;
                text.FontWeight = System.Windows.FontWeights.Bold;
                System.Windows.Controls.Grid.SetRow(text, rowIndex);
                System.Windows.Controls.Grid.SetColumn(text, headerIndex + 1);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = Latitudes[headerIndex];
                grid.Children.Add(text);
            }

            // Each data row adds a RowDefinition, ten TextBlocks (one per column, in DataTable
            // column order) and a thin rule along its bottom edge.
            for (rowNumber = 0; rowNumber < festivalTable.Rows.Count; rowNumber++)
            {

                grid.RowDefinitions.Add(new RowDefinition());
                rowIndex = rowIndex + 1;

                // The serial number is the only cell that uses Fonts.zdx and CellFontSize. The
                // other nine cells use Fonts.zch and SmallFontSize2.
                System.Windows.Controls.TextBlock text = new System.Windows.Controls.TextBlock();
                text.FontSize = CellFontSize;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                text.FontFamily = Fonts.zdx;
                text.Margin = new Thickness(8, 0, 0, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                System.Windows.Controls.Grid.SetColumn(text, 0);
                System.Windows.Controls.Grid.SetRow(text, rowIndex);
                // SNo is 1-based, so rows read "1." to "24.".
                text.Text = festivalTable.Rows[rowNumber]["SNo"].ToString() + ".";
                grid.Children.Add(text);

                text = new System.Windows.Controls.TextBlock();
                text.FontSize = SmallFontSize2;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                text.FontFamily = Fonts.zch;
                text.Margin = new Thickness(8, 0, 0, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                System.Windows.Controls.Grid.SetColumn(text, 1);
                System.Windows.Controls.Grid.SetRow(text, rowIndex);
                text.Text = festivalTable.Rows[rowNumber]["FestivalName"].ToString();
                grid.Children.Add(text);

                // The Father cell and the five date cells use a left margin of 5, while the name,
                // mother and place cells use 8.
                text = new System.Windows.Controls.TextBlock();
                text.FontSize = SmallFontSize2;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                text.FontFamily = Fonts.zch;
                text.Margin = new Thickness(5, 0, 0, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                System.Windows.Controls.Grid.SetColumn(text, 2);
                System.Windows.Controls.Grid.SetRow(text, rowIndex);
                text.Text = festivalTable.Rows[rowNumber]["Father"].ToString();
                grid.Children.Add(text);

                text = new System.Windows.Controls.TextBlock();
                text.FontSize = SmallFontSize2;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                text.FontFamily = Fonts.zch;
                text.Margin = new Thickness(8, 0, 0, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                System.Windows.Controls.Grid.SetColumn(text, 3);
                System.Windows.Controls.Grid.SetRow(text, rowIndex);
                text.Text = festivalTable.Rows[rowNumber]["Mother"].ToString();
                grid.Children.Add(text);

                text = new System.Windows.Controls.TextBlock();
                text.FontSize = SmallFontSize2;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                text.FontFamily = Fonts.zch;
                text.Margin = new Thickness(8, 0, 0, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                System.Windows.Controls.Grid.SetColumn(text, 4);
                System.Windows.Controls.Grid.SetRow(text, rowIndex);
                text.Text = festivalTable.Rows[rowNumber]["Place"].ToString();
                grid.Children.Add(text);

                // Columns 5 to 9 read the date fields filled by the event loop. An empty string
                // there gives a blank cell.
                text = new System.Windows.Controls.TextBlock();
                text.FontSize = SmallFontSize2;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                text.FontFamily = Fonts.zch;
                text.Margin = new Thickness(5, 0, 0, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                System.Windows.Controls.Grid.SetColumn(text, 5);
                System.Windows.Controls.Grid.SetRow(text, rowIndex);
                text.Text = festivalTable.Rows[rowNumber]["Garbh"].ToString();
                grid.Children.Add(text);

                text = new System.Windows.Controls.TextBlock();
                text.FontSize = SmallFontSize2;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                text.FontFamily = Fonts.zch;
                text.Margin = new Thickness(5, 0, 0, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                System.Windows.Controls.Grid.SetColumn(text, 6);
                System.Windows.Controls.Grid.SetRow(text, rowIndex);
                text.Text = festivalTable.Rows[rowNumber]["Janma"].ToString();
                grid.Children.Add(text);

                text = new System.Windows.Controls.TextBlock();
                text.FontSize = SmallFontSize2;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                text.FontFamily = Fonts.zch;
                text.Margin = new Thickness(5, 0, 0, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                System.Windows.Controls.Grid.SetColumn(text, 7);
                System.Windows.Controls.Grid.SetRow(text, rowIndex);
                text.Text = festivalTable.Rows[rowNumber]["Tap"].ToString();
                grid.Children.Add(text);

                text = new System.Windows.Controls.TextBlock();
                text.FontSize = SmallFontSize2;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                text.FontFamily = Fonts.zch;
                text.Margin = new Thickness(5, 0, 0, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                System.Windows.Controls.Grid.SetColumn(text, 8);
                System.Windows.Controls.Grid.SetRow(text, rowIndex);
                text.Text = festivalTable.Rows[rowNumber]["Gyan"].ToString();
                grid.Children.Add(text);

                text = new System.Windows.Controls.TextBlock();
                text.FontSize = SmallFontSize2;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                text.FontFamily = Fonts.zch;
                text.Margin = new Thickness(5, 0, 0, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                System.Windows.Controls.Grid.SetColumn(text, 9);
                System.Windows.Controls.Grid.SetRow(text, rowIndex);
                text.Text = festivalTable.Rows[rowNumber]["Moksh"].ToString();
                grid.Children.Add(text);

                // A 0.5-thick line along the bottom of this row spans all ten columns and
                // separates it from the next row.
                System.Windows.Controls.Border rule = new System.Windows.Controls.Border();
                rule.BorderThickness = new Thickness(0, 0.5, 0, 0);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(rule, rowIndex);
                System.Windows.Controls.Grid.SetColumn(rule, 0);
                System.Windows.Controls.Grid.SetColumnSpan(rule, 10);
                grid.Children.Add(rule);
            }
            // Draws vertical rules on the right edge of columns 0 to 8, full height from the
            // header to the last row. The right edge of column 9 is only drawn further down, when
            // BordersEnabled is false.
            ruleColumns = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            int ruleIndex;
            for (ruleIndex = 0; ruleIndex < ruleColumns.Length; ruleIndex = ruleIndex + 1)
            {
                System.Windows.Controls.Border rule = new System.Windows.Controls.Border();
                rule.BorderThickness = new Thickness(0.5, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(rule, 0);
                System.Windows.Controls.Grid.SetColumn(rule, ruleColumns[ruleIndex]);
                // The span of rowIndex + 1 (25 after all rows) makes each vertical rule run from
                // the header to the last data row.
                System.Windows.Controls.Grid.SetRowSpan(rule, rowIndex + 1);
                grid.Children.Add(rule);
            }

            {
                // A 1-thick rule sits along the top of the header row.
                System.Windows.Controls.Border rule = new System.Windows.Controls.Border();
                rule.BorderThickness = new Thickness(0, 1, 0, 0);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                rule.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                System.Windows.Controls.Grid.SetRow(rule, 0);
                System.Windows.Controls.Grid.SetColumn(rule, 0);
                System.Windows.Controls.Grid.SetColumnSpan(rule, 10);
                grid.Children.Add(rule);
            }
            {
                // A 1-thick rule sits under the header row and is drawn over the 0.5 rule used
                // between data rows.
                System.Windows.Controls.Border rule = new System.Windows.Controls.Border();
                rule.BorderThickness = new Thickness(0, 1, 0, 0);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(rule, 0);
                System.Windows.Controls.Grid.SetColumn(rule, 0);
                System.Windows.Controls.Grid.SetColumnSpan(rule, 10);
                grid.Children.Add(rule);
            }
            {
                // A 1-thick rule sits under the last data row, at the same place as that row's 0.5
                // rule from the loop, so the bottom edge appears heavier.
                System.Windows.Controls.Border rule = new System.Windows.Controls.Border();
                rule.BorderThickness = new Thickness(0, 1, 0, 0);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(rule, rowIndex);
                System.Windows.Controls.Grid.SetColumn(rule, 0);
                System.Windows.Controls.Grid.SetColumnSpan(rule, 10);
                grid.Children.Add(rule);
            }
            // Without the framed style, the outer left and right edges are drawn as rules. With
            // BordersEnabled, the frame border below draws all four sides instead.
            if (!BordersEnabled)
            {
                {
                    // This is the right edge of the last column. The loop above stops at column 8,
                    // so this is the only rule on column 9's right side.
                    System.Windows.Controls.Border rule = new System.Windows.Controls.Border();
                    rule.BorderThickness = new Thickness(1, 0, 0, 0);
                    rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
                    rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    System.Windows.Controls.Grid.SetRow(rule, 0);
                    System.Windows.Controls.Grid.SetColumn(rule, 9);
                    System.Windows.Controls.Grid.SetRowSpan(rule, rowIndex + 1);
                    grid.Children.Add(rule);
                }
                {
                    // This is the left edge of column 0. The loop only draws right edges, so the
                    // table's outer left side comes from here.
                    System.Windows.Controls.Border rule = new System.Windows.Controls.Border();
                    rule.BorderThickness = new Thickness(1, 0, 0, 0);
                    rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
                    rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    System.Windows.Controls.Grid.SetRow(rule, 0);
                    System.Windows.Controls.Grid.SetColumn(rule, 0);
                    System.Windows.Controls.Grid.SetRowSpan(rule, rowIndex + 1);
                    grid.Children.Add(rule);
                }
            }
            {
                System.Windows.Controls.Border frame;
                frame = new System.Windows.Controls.Border();
                // The frame stays an empty Border with no border drawn unless BordersEnabled is set. It
                // still wraps the grid either way.
                if (BordersEnabled)
                {
                    frame.BorderThickness = new Thickness(1, 1, 1, 1);
                    frame.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
                    frame.CornerRadius = new CornerRadius(BorderRadius);
                }

                // With rowIndex at 24, the calls below receive (3, 25, 13) and (4, 14, 24), so the
                // helpers work on rows split around row 13.
                int dividerRow = 13;

                // grid is passed by ref, so these helpers work on the same grid before it is
                // placed in the frame.
                AddVerticalRules(ref grid, 3, rowIndex + 1, dividerRow);
                AddRangeRowRules(ref grid, 4, dividerRow + 1, rowIndex);

                // The nesting is grid inside frame inside viewbox inside outerGrid, which is added
                // to Page. The whole table therefore scales as one unit, border included.
                frame.Child = grid;
                viewbox.Child = frame;
                outerGrid.Children.Add(viewbox);
                Page.Children.Add(outerGrid);
            }

            // The page background is set after the content is added, from ScreenBackground in the
            // chart colors.
            Page.Background = new SolidColorBrush(ChartData.ChartColors.ScreenBackground);
            // The shared active set is cleared once the page is built. Any later code that reads
            // GlobalFunction.ActiveSet, this method included, needs it assigned again first.
            GlobalFunction.ActiveSet = null;
        }
    }
}
