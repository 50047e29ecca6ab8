/*
 * Builds two kinds of printable elements for a Hindi horoscope page and adds each one to Page.
 * AddHoroscopePanel loads a Hindi text template from resources and replaces its placeholders with
 * birth data, Panchang results, Teva avakhada and ghatak results and the dasha balance. It also
 * resolves the template's If/Else/Endif blocks, then splits the text into styled runs inside a
 * TextBlock. AddChartCell builds a grid with a title row above a Viewbox that holds a LeoChart
 * configured from the cell size and shared flags. Both methods call SetupScale before reading
 * WidthScale, HeightScale, ScaleLeft and ScaleTop, and both overwrite the shared SmallFontSize2
 * field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Resources;
using System.Text.RegularExpressions;
using System.Printing;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Fills a scaled StackPanel with the Hindi horoscope text for GlobalFunction.ActiveSet.
        /// The margins and panel size are in unscaled units, and only the left and top margins are
        /// passed through the scale helpers.
        /// </summary>
        private void AddHoroscopePanel(double leftMargin, double rightMargin, double topMargin, double bottomMargin, double panelWidth, double panelHeight)
        {
            double left = leftMargin;
            double right = rightMargin;
            double bottom = bottomMargin;
            // BaseOffset is cleared and SetupScale is called before any of the scale values below
            // are read, in the same order AddChartCell uses.
            BaseOffset = 0;
            SetupScale(panelWidth, panelHeight);
            double scaledLeft = ScaleLeft(left);
            double scaledTop = ScaleTop(topMargin);
            // The font scale is the larger of the two axis scales, so text grows with whichever
            // direction is stretched more.
            double fontScale = WidthScale;
            if (HeightScale > WidthScale)
                fontScale = HeightScale;
            // For example, with Padding 0 and a scale of 1.0 this gives 19 and 22. With a scale of
            // 0.4 it gives (int)7.6 = 7, which is then clamped to 10.
            SmallFontSize2 = (int)((19 + Padding) * fontScale);
            TitleFontSize2 = (int)(22 * fontScale);
            // The small size is clamped to 10..26. Only at the clamped ends are TitleFontSize and
            // TitleFontSize2 forced to fixed pairs (16/12 or 36/30). Between the ends,
            // TitleFontSize keeps whatever value it already had.
            if (SmallFontSize2 < 10)
            {
                SmallFontSize2 = 10;
                TitleFontSize = 16;
                TitleFontSize2 = 12;
            }
            else if (SmallFontSize2 > 26)
            {
                SmallFontSize2 = 26;
                TitleFontSize = 36;
                TitleFontSize2 = 30;
            }
            // The cell font is always 3 points below the clamped small size, so it falls in 7..23.
            CellFontSize = SmallFontSize2 - 3;

            StackPanel rc = new StackPanel();
            rc.Width = panelWidth * WidthScale;
            rc.Height = panelHeight * HeightScale;
            // Right and bottom margins are applied unscaled, while left and top use the scaled
            // values.
            rc.Margin = new Thickness(scaledLeft, scaledTop, right, bottom);
            rc.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            rc.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            // The same ResourceManager is passed by ref to every ExpandTemplateSegments call. Each
            // call returns a string array, and the name lists below are indexed by the codes
            // computed later.
            ResourceManager tx = GlobalState.GetLanguageResourceManager("Hindi");
            string @add = "";
            // Only element 0 of the expanded template is used. All later steps are literal Replace
            // calls, so nested placeholders such as <DayNm(<Day>)> must appear in the template
            // exactly as written here.
            string tevaText = GlobalState.ExpandTemplateSegments(tx.GetString("PrnTevaHindiStr"), ref tx)[0];
            string[] planetNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroPlanetNm"), ref tx);
            string[] rasiNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroRasiNm"), ref tx);
            string[] nakshatraNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroNakshatraNm"), ref tx);
            string[] yogaNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroYogaNm"), ref tx);
            string[] karanNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroKaranNm"), ref tx);
            string[] ganNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroGanNm"), ref tx);
            string[] nadiNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroNadiNm"), ref tx);
            string[] varanNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroVaranNm"), ref tx);
            string[] vargaNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroVargaNm"), ref tx);
            string[] yoniNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroYoniNm"), ref tx);
            string[] alphabetNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroAlphabetNm"), ref tx);
            string[] alphabetNamesM = GlobalState.ExpandTemplateSegments(tx.GetString("AstroAlphabetNmM"), ref tx);
            string[] alphabetNamesF = GlobalState.ExpandTemplateSegments(tx.GetString("AstroAlphabetNmF"), ref tx);
            string[] yunjaNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroYunjaNm"), ref tx);
            string[] hansakNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroHansakNm"), ref tx);
            string[] mahNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroMahNm"), ref tx);
            string[] dayNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroDayNm"), ref tx);
            string[] stoneWearingDayNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroDayNm3"), ref tx);
            string[] ayanNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroAyanNm"), ref tx);
            string[] seasonNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroSeasonNm"), ref tx);
            string[] pakshaNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroPakshaNm"), ref tx);
            string[] houseNames = GlobalState.ExpandTemplateSegments(tx.GetString("AstroHouseNm"), ref tx);

            // Day
            tevaText = tevaText.Replace("<DOB(Day)>", $"{GlobalFunction.ActiveSet.DOB.Day:D2}")
                     .Replace("<DOB(Month)>", $"{GlobalFunction.ActiveSet.DOB.Month:D2}")
                     .Replace("<DOB(Year)>", GlobalFunction.ActiveSet.DOB.Year.ToString());

            // Sunrise and sunset are computed for the birth DayNum. The sunrise value is converted
            // to a date so its day can be compared with the birth day.
            double sunRise = Astronomy.SunRise(GlobalFunction.ActiveSet.DayNum);
            double sunSet = Astronomy.SunSet(GlobalFunction.ActiveSet.DayNum);
            DtType sunRiseDtTm = new DtType(); // Sun Rise 
            sunRiseDtTm.NumToDateType(sunRise);
            // The weekday index is DayNum shifted by dZone/360 minus TCor/24, minus 1, reduced
            // with FloorRemainder by 7. The short cast drops the fraction, and the result indexes
            // dayNames.
            short infoWeekDay = (short)CalculationHelpers.FloorRemainder(GlobalFunction.ActiveSet.DayNum + (GlobalFunction.ActiveSet.dZone / 360.0 - GlobalFunction.ActiveSet.TCor / 24.0) - 1.0, 7.0);
            short i = 0;

            // When the birth day differs from the sunrise day, the previous weekday and the
            // current one are both printed, joined by Separator. Index 0 wraps to 6, so
            // infoWeekDay 0 gives dayNames[6] + Separator + dayNames[0].
            if (sunRiseDtTm.Day == GlobalFunction.ActiveSet.DOB.Day) // Sun rise day and birth day is the same
            {
                @add = dayNames[infoWeekDay];
            }
            else if (infoWeekDay == 0)
            {
                i = 6;
                @add = dayNames[i] + Separator + dayNames[infoWeekDay];
            }
            else
            {
                i = (short)(infoWeekDay - 1);
                @add = dayNames[i] + Separator + dayNames[infoWeekDay];
            }
            tevaText = tevaText.Replace("<DayNm(<Day>)>", @add);

            // <Time>==> Born - day
            @add = "<IF(<TOB(0)>>=<SunRise(0)> and <TOB(0)><=<SunSet(0)>)>";
            var expLen = @add.Length;
            var pos = tevaText.IndexOf(@add);
            // A birth DayNum between sunrise and sunset inclusive keeps the If part; any other
            // value keeps the Else part.
            if (GlobalFunction.ActiveSet.DayNum >= sunRise && GlobalFunction.ActiveSet.DayNum <= sunSet)
            {
                // Find "<Else>" and "<Endif>"
                tevaText = tevaText.Substring(0, pos) +
                       tevaText.Substring((pos + expLen), tevaText.IndexOf("<Else>") - (pos + expLen)) +
                       tevaText.Substring(tevaText.IndexOf("<Endif>") + 7);
            }
            else
            {
                // Find "<Else>" and "<Endif>"
                tevaText = tevaText.Substring(0, pos) +
                       tevaText.Substring(tevaText.IndexOf("<Else>") + 6, tevaText.IndexOf("<Endif>") - (tevaText.IndexOf("<Else>") + 6)) +
                       tevaText.Substring(tevaText.IndexOf("<Endif>") + 7);
            }

            tevaText = tevaText.Replace("<TOB(Hour)>", $"{GlobalFunction.ActiveSet.TOB.Hour:D2}")
                     .Replace("<TOB(Minute)>", $"{GlobalFunction.ActiveSet.TOB.Minute:D2}"); // born time
            // nd2 first holds the local mean time of the birth moment from Astronomy.Days. Its
            // hour fills the (Deg) slot and its minute fills the (Min) slot.
            TmType nd2 = new TmType(); // Local time
            nd2.NumToLMT(Astronomy.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB));
            tevaText = tevaText.Replace("<LocalTime(Deg)>", $"{nd2.Hour:D2}")
                     .Replace("<LocalTime(Min)>", $"{nd2.Minute:D2}");

            // nd2 is reused to hold sunrise, overwriting the local-time fields that were already
            // inserted.
            nd2.NumToTimeType(sunRise); // Sun rise
            tevaText = tevaText.Replace("<Sunrise(Deg)>", $"{nd2.Hour:D2}")
                     .Replace("<Sunrise(Min)>", $"{nd2.Minute:D2}");

            // The direction label list is expanded again for each of the three replacements. Each
            // one is indexed by DirectionLbl of the matching coordinate's Direction.
            tevaText = tevaText.Replace("<Longitude(DIR)>", GlobalState.ExpandTemplateSegments(tx.GetString("DirectionLabelsFullNm"), ref tx)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)]);
            tevaText = tevaText.Replace("<Latitude(DIR)>", GlobalState.ExpandTemplateSegments(tx.GetString("DirectionLabelsFullNm"), ref tx)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)]);
            tevaText = tevaText.Replace("<Zone(DIR)>", GlobalState.ExpandTemplateSegments(tx.GetString("DirectionLabelsFullNm"), ref tx)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)]);
            CalculationHelpers calcHelpers = new CalculationHelpers();
            int paksha = 0, tithi = 0, vikrami = 0, saka = 0, mah = 0, adhik = 0;
            double[] infoPanchang1, infoPanchang2;
            Panchang calPanchang = new global::DallaRa.Panchang();
            // lagna is PlanetDegree[1] plus Dayan, reduced by 360.
            double lagna = CalculationHelpers.FloorRemainder((GlobalFunction.ActiveSet.PlanetDegree[1] + GlobalFunction.ActiveSet.Dayan), 360.0);
            // indAyan comes out as 1 or 2, and inSea as 1..6; both are used minus 1 below. For
            // lagna 100: (190 / 180) + 1 = 2.05, giving 2, and (190 / 60) + 1 = 4.17, giving 4.
            short indAyan = (short)(CalculationHelpers.FloorRemainder(lagna + 90.0, 360.0) / 180.0 + 1.0);
            short inSea = (short)(CalculationHelpers.FloorRemainder(lagna + 90.0, 360.0) / 60.0 + 1.0);
            // The two Panchang calls fill the infoPanchang arrays and the calendar outputs. mah
            // and paksha are read as 1-based indices later, while the array codes are used as
            // 0-based indices.
            calPanchang.CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out infoPanchang1, out infoPanchang2);
            calPanchang.CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out paksha, out tithi, out vikrami, out saka, out mah, out adhik);
            // yrs is (vikrami + 9) reduced by 60 and indexes SamvatsarNm. For example, vikrami
            // 2080 gives 2089 mod 60 = 49.
            int yrs = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(vikrami + 9, 60.0f));
            // Samvatsar
            tevaText = tevaText.Replace("<VikramiSamvat>", vikrami.ToString())
                     .Replace("<Saka>", saka.ToString());
            tevaText = tevaText.Replace("<Samvatsar>", GlobalState.ExpandTemplateSegments(tx.GetString("SamvatsarNm"), ref tx)[yrs]);
            // Ayan
            tevaText = tevaText.Replace("<AyanNm(<SunPosition-Ayan>)>", ayanNames[indAyan - 1])
                     .Replace("<SeasonNm(<Season>)>", seasonNames[inSea - 1]);
            // Hindu masa
            tevaText = tevaText.Replace("<MahNm(<Mah>)>", mahNames[mah - 1])
                     .Replace("<PakshaNm(<Paksh>)>", pakshaNames[paksha - 1]);
            // Tithi
            tevaText = tevaText.Replace("<TithiAtSunrise>", infoPanchang1[4].ToString());
            // Only the first two split parts of each ending time reach the template; sc is filled
            // but not printed here.
            calcHelpers.SplitDegreeMinuteSecond(infoPanchang2[0], out int hr, out int mn, out int sc);
            tevaText = tevaText.Replace("<TithiEndingTime-Ghati(Deg)>", hr.ToString())
                     .Replace("<TithiEndingTime-Ghati(Min)>", mn.ToString());
            tevaText = tevaText.Replace("<TithiAtBirth>", infoPanchang1[6].ToString());
            tevaText = tevaText.Replace("<StoneWearingDayNm(<Day>)>", stoneWearingDayNames[(int)infoPanchang1[7]]);
            // Nakshatra
            tevaText = tevaText.Replace("<NakshatraNm(<NakshatraAtSunRise>)>", nakshatraNames[(int)infoPanchang1[9]]);
            calcHelpers.SplitDegreeMinuteSecond(infoPanchang2[1], out hr, out mn, out sc);
            tevaText = tevaText.Replace("<NakshatraEndingTime-Ghati(Deg)>", hr.ToString())
                     .Replace("<NakshatraEndingTime-Ghati(Min)>", mn.ToString());
            // CallAvakhadaCalc fills a byte array. Most entries index the name lists directly, but
            // infoTeva[5] is 1-based and is reduced by 1 before indexing houseNames.
            byte[] infoTeva;
            Teva calTeva = new global::DallaRa.Teva();
            calTeva.CallAvakhadaCalc(out infoTeva);
            tevaText = tevaText.Replace("<NakshatraNm(<Nakshatra>)>", nakshatraNames[(int)infoTeva[4]].ToString());
            tevaText = tevaText.Replace("<PositionNm(<Charan>)>", houseNames[infoTeva[5] - 1].ToString());
            // Yoga
            tevaText = tevaText.Replace("<YogaNm(<YogaAtSunRise>)>", yogaNames[(int)infoPanchang1[12]]);
            calcHelpers.SplitDegreeMinuteSecond(infoPanchang2[2], out hr, out mn, out sc);
            tevaText = tevaText.Replace("<YogaEndingTime-Ghati(Deg)>", hr.ToString())
                     .Replace("<YogaEndingTime-Ghati(Min)>", mn.ToString());
            tevaText = tevaText.Replace("<YogaNm(<YogaAtBirth>)>", yogaNames[(int)infoPanchang1[14]]);
            // karan
            tevaText = tevaText.Replace("<KaranNm(<KaranAtBirth>)>", karanNames[(int)infoPanchang1[17]]);
            // The sunset-minus-sunrise TimeNum difference is multiplied by 2.5, so a difference of
            // 12 becomes 30.
            double dayLengthGhati = (Astronomy.TimeNum(sunSet) - Astronomy.TimeNum(sunRise)) * 2.5; // Divide day into 30 ghataka
            calcHelpers.SplitDegreeMinuteSecond(Convert.ToDouble(dayLengthGhati), out hr, out mn, out sc);
            tevaText = tevaText.Replace("<DayDuration-Ghati(Deg)>", hr.ToString())
                     .Replace("<DayDuration-Ghati(Min)>", mn.ToString());

            // Rasi
            tevaText = tevaText.Replace("<RasiNm(<Rasi>)>", rasiNames[(int)infoTeva[2]])
                     .Replace("<YoniNm(<Yoni>)>", yoniNames[(int)infoTeva[10]]);
            tevaText = tevaText.Replace("<GanNm(<Gan>)>", ganNames[(int)infoTeva[9]])
                     .Replace("<VaranNm(<Varan>)>", varanNames[(int)infoTeva[12]]);
            tevaText = tevaText.Replace("<VargaNm(<Varga>)>", vargaNames[(int)infoTeva[14]])
                     .Replace("<YunjaNm(<Yunja>)>", yunjaNames[(int)infoTeva[15]]);
            tevaText = tevaText.Replace("<HansakNm(<Hansak>)>", hansakNames[(int)infoTeva[16]])
                     .Replace("<NadiNm(<Nadi>)>", nadiNames[(int)infoTeva[11]]);

            // Janma Chart
            tevaText = tevaText.Replace("<RasiNm(<SunSign>)>", rasiNames[GlobalFunction.ActiveSet.Rasi[1] - 1]);
            // num30 is the degree within its 30-degree sign; for example, 45.5 reduces to 15.5
            // before it is split into degree, minute and second.
            double num30 = CalculationHelpers.FloorRemainder(GlobalFunction.ActiveSet.PlanetDegree[1], 30.0);
            calcHelpers.SplitDegreeMinuteSecond(num30, out hr, out mn, out sc);
            tevaText = tevaText.Replace("<SunDegree(Deg)>", hr.ToString())
                     .Replace("<SunDegree(Min)>", mn.ToString())
                     .Replace("<SunDegree(Sec)>", sc.ToString());
            // num30 is reused for the birth time converted to ghati; only hour and minute are
            // printed.
            num30 = Astronomy.TimeToGhati(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
            calcHelpers.SplitDegreeMinuteSecond(num30, out hr, out mn, out sc); // Ghatak
            tevaText = tevaText.Replace("<TimeInGhati(Deg)>", hr.ToString())
                     .Replace("<TimeInGhati(Min)>", mn.ToString());
            tevaText = tevaText.Replace("<RasiNm(<Ascendant>)>", rasiNames[(int)infoTeva[0]]);

            // <If(<Sex>=0)>
            @add = "<If(<Sex>=0)>";
            expLen = @add.Length;
            for (int i2 = 0; i2 < 2; i2++)
            {
                pos = tevaText.IndexOf(@add);
                if (GlobalFunction.ActiveSet.Sex == (sbyte)0)
                {  // Pick If statement (Not else and Endif)
                    tevaText = tevaText.Substring(0, pos) +
                        tevaText.Substring((pos + expLen), tevaText.IndexOf("<Else>") - (pos + expLen)) +
                        tevaText.Substring(tevaText.IndexOf("<Endif>") + 7);
                }
                else
                { // Pick Else statement (Not if and Endif)
                    tevaText = tevaText.Substring(0, pos) +
                        tevaText.Substring(tevaText.IndexOf("<Else>") + 6, tevaText.IndexOf("<Endif>") - (tevaText.IndexOf("<Else>") + 6)) +
                        tevaText.Substring(tevaText.IndexOf("<Endif>") + 7);
                }
            }

            // Alphabet of name
            tevaText = tevaText.Replace("<Name-AlphabetNm(<NameAlphabet>)>", alphabetNames[(int)infoTeva[17]]);
            // A third sex conditional wraps the gender-specific name string. Only the placeholder
            // inside the kept branch is replaced, using the M list when Sex is 0 and the F list
            // otherwise, each indexed by the same infoTeva[17].
            @add = "<If(<Sex>=0)>";
            expLen = @add.Length;
            pos = tevaText.IndexOf(@add);
            if (GlobalFunction.ActiveSet.Sex == (sbyte)0) // Pick If statement (Not else and Endif)
            {
                tevaText = tevaText.Substring(0, pos) +
                    tevaText.Substring((pos + expLen), tevaText.IndexOf("<Else>") - (pos + expLen)) +
                    tevaText.Substring(tevaText.IndexOf("<Endif>") + 7);
                tevaText = tevaText.Replace("<Name-StringM(<NameAlphabet>)>", alphabetNamesM[(int)infoTeva[17]]);
            }
            else // Pick Else statement (Not if and Endif)
            {
                tevaText = tevaText.Substring(0, pos) +
                    tevaText.Substring(tevaText.IndexOf("<Else>") + 6, tevaText.IndexOf("<Endif>") - (tevaText.IndexOf("<Else>") + 6)) +
                    tevaText.Substring(tevaText.IndexOf("<Endif>") + 7);
                tevaText = tevaText.Replace("<Name-StringF(<NameAlphabet>)>", alphabetNamesF[(int)infoTeva[17]]);
            }
            // The avakhada array is dropped before CallGhatakCalc refills infoTeva with a
            // different layout.
            infoTeva = null;

            // Ghatak
            calTeva.CallGhatakCalc(out infoTeva);
            string tmpStr = tevaText.Replace("<MahNm(<Ghatak.Month>)>", mahNames[(int)infoTeva[0]]);
            // The tithi slot receives three numeric entries joined by Separator, for example "a" +
            // Separator + "b" + Separator + "c".
            tevaText = tmpStr.Replace("<Ghatak.Tithi>(TITHI)", String.Concat(infoTeva[1], Separator, infoTeva[2], Separator, infoTeva[3]));
            tevaText = tevaText.Replace("<StoneWearingDayNm(<Ghatak.Day>)>", stoneWearingDayNames[(int)infoTeva[4]]);
            tevaText = tevaText.Replace("<NakshatraNm(<Ghatak.Nakshatra>)>", nakshatraNames[(int)infoTeva[5]]);
            tevaText = tevaText.Replace("<YogaNm(<Ghatak.Yoga>)>", yogaNames[(int)infoTeva[6]]);
            tevaText = tevaText.Replace("<KaranNm(<Ghatak.Karan>)>", karanNames[(int)infoTeva[7]].ToString());
            tevaText = tevaText.Replace("<PositionNm(<Ghatak.Prahar>)>", houseNames[infoTeva[8] - 1]);
            tevaText = tevaText.Replace("<RasiNm(<Ghatak.Moon>)>", rasiNames[(int)infoTeva[12]].ToString());

            // Balance of dasa
            LeoDashaDisplay calDasa = new LeoDashaDisplay();
            // The dasha outputs reuse the earlier variables. sc is printed as years, mn as months,
            // hr as days, and pos becomes the planet index into planetNames.
            calDasa.GetBalanceOfDashaStr(out hr, out mn, out sc, out pos);
            tevaText = tevaText.Replace("<BalenceOfDasha-Year>", sc.ToString())
                     .Replace("<BalenceOfDasha-Month>", mn.ToString())
                     .Replace("<BalenceOfDasha-Day>", hr.ToString());
            tevaText = tevaText.Replace("<PlanetNm(<BalenceOfDasha-Planet>)>", planetNames[pos]);

            // Insert String at actual place
            string[] tmpStrArr1 = new string[] { "<Name>", "<City>", "<Caste>", "<Gotra>",
                                     "<GrandFatherName>", "<FatherName>", "<MotherName>",
                                     "<Latitude>", "<Longitude>", "<Zone>" };
            string[] tmpStrArr2 = new string[] { GlobalFunction.ActiveSet.Name, GlobalFunction.ActiveSet.City, GlobalState.DataServerInfoValue.Caste, GlobalState.DataServerInfoValue.Gotra,
                                     GlobalState.DataServerInfoValue.GrandFatherName, GlobalState.DataServerInfoValue.FatherName, GlobalState.DataServerInfoValue.MotherName,
                                     GlobalFunction.ActiveSet.Latitude.LatLongToStrShort(),
                                     GlobalFunction.ActiveSet.Longitude.LatLongToStrShort(),
                                     GlobalFunction.ActiveSet.Zone.LatLongToStrShort() };
            // Split input string into key-value pair at '<' and '>' and display it.
            TextBlock tb = new TextBlock();
            // The outer TextBlock takes the panel's full scaled size and collects every inline
            // piece produced below.
            tb.Width = rc.Width;
            tb.Height = rc.Height;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            tb.TextAlignment = TextAlignment.Justify;

            // Add multi-line strings
            @add = GlobalState.ExpandTemplateSegments(tx.GetString("PrnTevaStrHeading"), ref tx)[0];
            TextBlock tb2 = new TextBlock();
            tb2.FontFamily = Fonts.TextFamily27;
            tb2.Width = rc.Width;
            tb2.Text = @add + "\r\n";
            tb2.TextWrapping = TextWrapping.Wrap;
            tb2.TextAlignment = TextAlignment.Center;
            tb2.FontSize = TitleFontSize2;
            tb2.FontWeight = System.Windows.FontWeights.Bold;
            tb2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // Adding a TextBlock to Inlines wraps it in an InlineUIContainer, so the bold centred
            // heading sits inline ahead of the body text.
            tb.Inlines.Add(tb2);

            // The alternatives are capturing groups, so Regex.Split keeps each matched token as
            // its own array element between the text pieces.
            var expr1 = @"(<Bold>)|(<Name>)|(<City>)|(<Caste>)|(<Gotra>)|(<GrandFatherName>)|(<FatherName>)|(<MotherName>)|(<Latitude>)|(<Longitude>)|(<Zone>)";
            string[] tmpStrArr3 = Regex.Split(tevaText, expr1);

            // Print
            foreach (string tmp in tmpStrArr3)
            {
                // A piece counts as a token when it is a substring of the pattern string. <Bold>
                // and empty pieces have no entry in tmpStrArr1, so they emit nothing and act only
                // as separators.
                if (expr1.Contains(tmp))
                {
                    Run run1 = new Run();
                    run1.FontFamily = Fonts.TextFamily25;
                    for (int j = 0; j < tmpStrArr1.Length; j++)
                    {
                        if (tmp == tmpStrArr1[j])
                        {
                            // An empty field value is replaced in the array by an underscore line
                            // for hand filling. The replacement is stored, so a repeated token
                            // reuses it.
                            if (tmpStrArr2[j] == "")
                            {
                                tmpStrArr2[j] = "__________________";
                            }
                            run1.Text = tmpStrArr2[j];
                            run1.FontSize = CellFontSize;
                            run1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
                            tb.Inlines.Add(run1);
                        }
                    }
                }
                else if (tmp.Contains("</Bold>"))
                {
                    // Text after a <Bold> token runs up to </Bold>. That part is drawn in
                    // ThemeColor03 and the remainder in ThemeColor27. The offset 7 is the length
                    // of "</Bold>".
                    Run run2 = new Run();
                    run2.FontFamily = Fonts.TextFamily27;
                    run2.Text = tmp.Substring(0, tmp.IndexOf("</Bold>"));
                    run2.FontSize = SmallFontSize2;
                    run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    tb.Inlines.Add(run2);
                    run2 = new Run();
                    run2.FontFamily = Fonts.TextFamily27;
                    run2.Text = tmp.Substring(tmp.IndexOf("</Bold>") + 7);
                    run2.FontSize = SmallFontSize2;
                    run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
                    tb.Inlines.Add(run2);
                }
                else
                {
                    Run run2 = new Run();
                    run2.FontFamily = Fonts.TextFamily27;
                    run2.Text = tmp;
                    run2.FontSize = SmallFontSize2;
                    run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
                    tb.Inlines.Add(run2);
                }
            }
            // The panel becomes visible only once it is added to Page. Each call adds a new panel
            // rather than replacing an old one.
            rc.Children.Add(tb);
            Page.Children.Add(rc);
        }
        // Print chart
        private void AddChartCell(byte chartType, byte chartLayout, double leftMargin, double rightMargin, double topMargin, double bottomMargin, double cellWidth, double cellHeight)
        {
            // Places one chart cell with a title row. The same margin and scaling rules apply as
            // in AddHoroscopePanel: scaled left and top, unscaled right and bottom.
            double left = leftMargin;
            double right = rightMargin;
            double bottom = bottomMargin;
            BaseOffset = 0;
            SetupScale(cellWidth, cellHeight);
            double scaledLeft = ScaleLeft(left);
            double scaledTop = ScaleTop(topMargin);

            // The larger axis scale is snapped into steps. Below 1.0 becomes 1.0; values strictly
            // between 1.0 and 1.6 become 1.6; values above 2.8 become 2.8. For example, 1.2
            // becomes 1.6 and 2.0 is kept.
            double fontScale = 0.0;
            if (FontScaleX >= FontScaleY)
                fontScale = FontScaleX;
            else
                fontScale = FontScaleY;
            if (fontScale < 1.0)
                fontScale = 1.0;
            else if ((fontScale > 1.0 && fontScale < 1.6))
                fontScale = 1.6;
            else if (fontScale > 2.8)
                fontScale = 2.8;
            // This overwrites the shared SmallFontSize2, so a later panel or cell sees the value
            // set by the last call.
            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);

            ResourceManager tx = GlobalState.GetLanguageResourceManager("Hindi");
            // The title is element 1 of PrnTevaStrHeading, or element 2 when chartType is 64.
            int indH = 1;
            if (chartType == 64)
                indH = 2;
            var cellTitle = GlobalState.ExpandTemplateSegments(tx.GetString("PrnTevaStrHeading"), ref tx)[indH];
            // Row 0 of the inner grid is fixed at the title font size plus 2. The second row takes
            // the remaining height for the chart.
            Grid topTitleGrid = new Grid();
            RowDefinition topTitleRow = new RowDefinition();
            topTitleRow.Height = new System.Windows.GridLength((SmallFontSize2 + 2));
            topTitleGrid.RowDefinitions.Add(topTitleRow);
            topTitleGrid.RowDefinitions.Add(new RowDefinition());
            topTitleGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock telugu;
            StackPanel sp;
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewBox;

            // The outer single-cell grid carries the page position and the scaled cell size. The
            // inner grid fills it.
            grid.Margin = new Thickness(scaledLeft, scaledTop, right, bottom);
            grid.Width = cellWidth * WidthScale;
            grid.Height = cellHeight * HeightScale;
            grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            // Title Ind (on the top)
            Grid.SetRow(topTitleGrid, 0);
            Grid.SetColumn(topTitleGrid, 0);
            // A Uniform Viewbox shrinks or enlarges the title to fit its row without distorting
            // the text.
            Viewbox viewBoxTitle = new Viewbox();
            sp = new StackPanel();
            telugu = new TextBlock();
            telugu.FontSize = SmallFontSize2;
            telugu.FontFamily = Fonts.TextFamily27;
            telugu.FontWeight = System.Windows.FontWeights.Bold;
            telugu.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            telugu.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            telugu.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            telugu.Margin = new Thickness(0, 0, 0, 2);
            telugu.Text = cellTitle;
            sp.Children.Add(telugu);
            viewBoxTitle.Stretch = System.Windows.Media.Stretch.Uniform;
            Grid.SetRow(viewBoxTitle, 0);
            Grid.SetColumn(viewBoxTitle, 0);
            viewBoxTitle.Child = sp;
            topTitleGrid.Children.Add(viewBoxTitle);

            bool nhd1;
            bool nhd2;
            bool nhd3;
            // Both chart flags follow ShowChartDegrees only for chart types 65 and 0. The third
            // flag follows ShowHouseDegrees for types 65, 0, 61, 62 and 83. Every other type
            // forces these flags off.
            if ((chartType == 65) || (chartType == 00))
            {
                nhd1 = GlobalState.ShowChartDegrees;
                nhd2 = GlobalState.ShowChartDegrees;
            }
            else
            {
                nhd1 = false;
                nhd2 = false;
            }

            if ((chartType == 65) || (chartType == 00) || (chartType == 61) || (chartType == 62) || (chartType == 83))
            {
                nhd3 = GlobalState.ShowHouseDegrees;
            }
            else
            {
                nhd3 = false;
            }

            // Chart
            sp = new StackPanel();
            viewBox = new Viewbox();
            Grid.SetRow(viewBox, 1);
            Grid.SetColumn(viewBox, 0);
            // A Fill Viewbox stretches the chart to the whole second row, even when that changes
            // its aspect ratio.
            viewBox.Stretch = System.Windows.Media.Stretch.Fill;
            LeoChart nw = new LeoChart();
            nw.SetDesignWidth(cellWidth * WidthScale);
            // The design height excludes the title row (SmallFontSize2 + 2) before scaling, while
            // the layout height is the full scaled cell.
            nw.SetDesignHeight((cellHeight - (SmallFontSize2 + 2)) * HeightScale);
            nw.SetLayoutHeight(cellHeight * HeightScale);
            nw.SetOriginX(0);
            nw.SetOriginY(0);
            nw.UseAltTheme = true;
            nw.ShowPlanets = nhd1;
            nw.ShowAspects = nhd2;
            nw.ShowLabels = nhd3;
            nw.SetColorScheme(ColorScheme);
            nw.SetChartTitle("");
            nw.SetVarshPhal(varshPhal);
            nw.SetChartIndex(Padding);
            nw.SetPackageType(GlobalFunction.gPackageType);
            nw.SetLanguage((byte)1);
            nw.SetChartLayout(chartLayout);
            nw.SetTransitFlag(TransitFlag);
            nw.SetVarshYear(StartYear);
            nw.SetChartType(chartType);
            sp.Children.Add(nw);
            sp.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            // A background brush is set for every chart type except 84, and except type 13 on
            // pages whose name starts with "Varsh".
            if (chartType != 84)
            {
                if (!((PageName.StartsWith("Varsh")) && (chartType == 13)))
                {
                    sp.Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor32);
                }
            }
            viewBox.Child = sp;
            // The chart goes into row 1 of the same inner grid as the title, so the title and
            // chart always move together.
            topTitleGrid.Children.Add(viewBox);

            grid.Children.Add(topTitleGrid);
            // The finished cell is appended to Page; placement comes only from the grid's margin
            // and size.
            Page.Children.Add(grid);
        }
    }
}
