using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace DallaRa
{
    /// <summary>
    /// The MuhurtaProcess members that its pieces and the muhurta screens use:
    /// the search's state, the rule settings of the chosen category (the mm* arrays, read from
    /// MuhurthaAccess of LeoMaster), the building of the period rows (MakeMuhurtaArray, which then
    /// runs the pieces' rules and marking), the lagna spans of a chosen day (DesiredDateDetail) and
    /// the time helpers.
    /// </summary>
    public partial class MuhurtaProcess
    {
        /// <summary>The period rows of the search, each ending at its MuDayNum; Cntr is the last index.</summary>
        public List<_MuhurtaArray> MuhurtaArray = new List<_MuhurtaArray>();
        public List<_VivahArray> VivahArray = new List<_VivahArray>();
        /// <summary>The lagna spans of the day chosen by CallFillTime, and their maximum marks.</summary>
        public List<_AfterLagnaShudhi> Alf = new List<_AfterLagnaShudhi>();
        public List<int> AlfTotMaxMarks = new List<int>();
        public byte[] TotMaxMarks = new byte[0];
        public InputValues Input;
        public int Cntr;

        // The rule settings of the category, one comma list per MuhurthaAccess column; a value
        // of 4 switches a rule (or, at the group's last index, the group) off.
        public byte[] mmNakshatra, mmTithi, mmKaran, mmYoga, mmVaar, mmSuninSign, mmTara, mmMoonfromMoon,
            mmSunfromMoon, mmVivahSpecial, mmYatra, mmPlanetCombust, mmYogaInausp, mmInAuspicious, mmYogaAusp,
            mmAuspicious, mmMoonInHouse, mmLagnaNature, mmPlanetInHouse, mmChaugharia, mmHora, mmRahuKaal,
            mmDirection, mmMoninSign, mmSpecialCheck, mmEclipse, mmMahPaksh, mmSuninSign_Sayan, mmVastuSpecial;

        /// <summary>The time-of-day labels of the search's start and end (list positions of the input).</summary>
        private string[] StartTimeLabels = new string[] { "SR", "SR+1", "SR+2", "SR+3", "SR+4", "SR+5", "SR+6", "SR+7", "SR+8",
            "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8" };
        private string[] EndTimeLabels = new string[] { "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS",
            "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8", "SR-8", "SR-7", "SR-6", "SR-5", "SR-4", "SR-3", "SR-2", "SR-1", "SR" };

        private Astronomy Astro = new Astronomy();
        private AccessingBinaryFile TransitFile;
        private DataTable DatesTable, TimesTable;
        private int awt, DaySpan, LagnaSpanIndex;
        private byte YatraDirectionGroup, YatraDirection, LastMoonNak, LastYoga;
        private bool MoonRunMarked;
        private byte[] DoshVector = new byte[10];
        /// <summary>The zone in degrees east, and the search's first and last day numbers.</summary>
        private double Zone, MuFromDate, MuToDate;
        /// <summary>The allowed start and end of the chosen day, in hours from its midnight.</summary>
        private double MuFt, MuTt;
        private DateTime DesiredDate;

        private string MuFromTime { get { return Input.FromTime; } }
        private string MuToTime { get { return Input.ToTime; } }

        /// <summary>The day whose lagna spans DesiredDateDetail builds.</summary>
        private DateTime SetDesiredDate { set { DesiredDate = value; } }

        /// <summary>Reads the rule settings of a category and subcategory from MuhurthaAccess.</summary>
        void ReadRuleSettings(byte Category, byte SubCategory)
        {
            DataTable dt = DBModule.GetDataTable("select * from MuhurthaAccess where CategoryIndex=@Category and SubIndex=@SubCategory", new[] { "@Category", "@SubCategory" }, new object[] { Category, SubCategory }, "LeoMaster", true);
            DataRow row = dt.Rows.Count > 0 ? dt.Rows[0] : null;
            Func<string, int, byte[]> read = (column, length) =>
            {
                byte[] values = Enumerable.Repeat((byte)4, length).ToArray();
                if (row != null && dt.Columns.Contains(column))
                {
                    string[] parts = row[column].ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < parts.Length && i < length; i++)
                        values[i] = Convert.ToByte(parts[i].Trim());
                }
                return values;
            };
            mmNakshatra = read("Nakshatra", 28); mmTithi = read("Tithi", 31); mmKaran = read("Karan", 12);
            mmYoga = read("Yoga", 28); mmVaar = read("Vaar", 8); mmSuninSign = read("SunInSign", 13);
            mmTara = read("TaraBala", 11); mmMoonfromMoon = read("ChandraBala", 14); mmSunfromMoon = read("SuryaBala", 14);
            mmVivahSpecial = read("VivahSpecial", 5); mmYatra = read("YatraSpecialCheck", 7); mmPlanetCombust = read("PlanetCombust", 7);
            mmYogaInausp = read("InauspiciousYoga", 7); mmInAuspicious = read("InauspiciousTithi", 27); mmYogaAusp = read("AuspiciousYoga", 10);
            mmAuspicious = read("AuspiciousTithi", 32); mmMoonInHouse = read("MoonInHouse", 13); mmLagnaNature = read("LagnaNature", 13);
            mmPlanetInHouse = read("PlanetInHouse", 13); mmChaugharia = read("Chaugharia", 11); mmHora = read("Hora", 8);
            mmRahuKaal = read("RahuKaal", 2); mmDirection = read("Direction_TimeSetting", 2); mmMoninSign = read("MoonInSign", 13);
            mmSpecialCheck = read("SpecialCheck", 22); mmEclipse = read("Eclipse", 5); mmMahPaksh = read("MahPaksh", 27);
            mmSuninSign_Sayan = read("SunInSign_Sayan", 13); mmVastuSpecial = read("VastuSpecial", 5);
        }

        /// <summary>The day number of the midnight that begins a day number's day.</summary>
        double DayStart(double DayNum)
        {
            return Math.Floor(DayNum);
        }

        /// <summary>Decimal hours of a clock time "HH:MM" or "HH:MM:SS".</summary>
        double TimeToHours(string Time)
        {
            string[] parts = Time.Split(':');
            double hours = 0;
            for (int i = 0; i < parts.Length && i < 3; i++)
                hours += Convert.ToDouble(parts[i], CultureInfo.InvariantCulture) / Math.Pow(60, i);
            return hours;
        }

        /// <summary>The local clock time "HH:MM:SS" of a day number.</summary>
        string TimeStr(double DayNum)
        {
            TmType time = new TmType();
            time.NumToTimeType(DayNum);
            return time.TimeToStrFull();
        }

        /// <summary>Hours (24 and more after midnight) as "HH:MM".</summary>
        public string MyDegStr(double Hours)
        {
            int minutes = (int)Math.Round(Hours * 60);
            return string.Format("{0:D2}:{1:D2}", minutes / 60, minutes % 60);
        }

        /// <summary>
        /// The tithi changes between two day numbers, from the tithi in force at the first: TD the
        /// change, TString the tithi (1..30) that begins, TDDayOfWeek its weekday (0 Sunday).
        /// </summary>
        DataTable TithiChanges(double FromDay, double ToDay, int Tithi)
        {
            DataTable dt = new DataTable();
            dt.Columns.AddRange(new DataColumn[] { new DataColumn("TD", typeof(double)), new DataColumn("TString", typeof(int)), new DataColumn("TDDayOfWeek", typeof(byte)) });
            Func<double, int> tithiAt = d => PanchangAt(d)[1];
            double t = FromDay;
            int current = tithiAt(t);
            dt.Rows.Add(t, current, WeekDayOf(t));
            while (t < ToDay)
            {
                double next = Math.Min(t + 0.25, ToDay);
                int value = tithiAt(next);
                if (value != current)
                {
                    double change = FindChange(t, next, d => tithiAt(d) != current);
                    dt.Rows.Add(change, value, WeekDayOf(change));
                    current = value;
                }
                t = next;
            }
            return dt;
        }

        private byte WeekDayOf(double DayNum)
        {
            return (byte)Astronomy.Modulo(DayStart(DayNum + Zone / 360) + 6, 7);
        }

        /// <summary>
        /// The panchang of a moment from the sidereal longitudes: [0] the weekday of its sunrise
        /// (0 Sunday), [1] tithi 1..30, [2] the moon's nakshatra 0..26, [3] yoga 0..26, [4] karana
        /// 0..59 (the half-tithi), [5] the sun's sign 0..11.
        /// </summary>
        private int[] PanchangAt(double DayNum)
        {
            double[] deg = Astro.CalcPlnDegreeSayan(DayNum, 1);
            double elong = Astronomy.Modulo(deg[2] - deg[1], 360);
            double rise = Astro.SunRise(DayStart(DayNum) + 0.5);
            double dayStart = DayNum < rise ? DayStart(DayNum) - 1 : DayStart(DayNum);
            return new int[] {
                WeekDayOf(dayStart + 0.5), (int)(elong / 12) + 1, (int)(deg[2] * 3 / 40),
                (int)(Astronomy.Modulo(deg[1] + deg[2], 360) * 3 / 40), (int)(elong / 6), (int)(deg[1] / 30) };
        }

        /// <summary>The moment (within a minute) in (From, To] at which Changed becomes true.</summary>
        private static double FindChange(double From, double To, Func<double, bool> Changed)
        {
            while (To - From > 1.0 / 1440)
            {
                double mid = (From + To) / 2;
                if (Changed(mid)) To = mid; else From = mid;
            }
            return To;
        }

        /// <summary>
        /// Builds the period rows from the first day's sunrise to the sunrise after the last day,
        /// cut at every change of weekday (sunrise), tithi, the moon's nakshatra, yoga, karana and
        /// the sun's sign; each row holds the panchang and planets of the span it ends. Then runs
        /// the pieces' rules and the marking.
        /// </summary>
        void MakeMuhurtaArray()
        {
            Zone = Input.zone.StrDeg();
            MuFromDate = Astro.SunRise(Astro.MidnightDayNum(Input.FromDt) + 0.5);
            MuToDate = Astro.SunRise(Astro.MidnightDayNum(Input.ToDt) + 1.5);
            MuhurtaArray = new List<_MuhurtaArray>();
            MuhurtaArray.Add(MakeRow(MuFromDate, MuFromDate, null));
            double t = MuFromDate;
            int[] state = PanchangAt(t + 0.0001);
            while (t < MuToDate)
            {
                double next = Math.Min(t + 1.0 / 24, MuToDate);
                int[] nextState = PanchangAt(next);
                if (!nextState.SequenceEqual(state))
                {
                    int[] before = state;
                    double change = FindChange(t, next, d => !PanchangAt(d).SequenceEqual(before));
                    MuhurtaArray.Add(MakeRow(change, (t + change) / 2, before));
                    state = PanchangAt(change + 0.0001);
                    t = change;
                    continue;
                }
                if (next >= MuToDate)
                    MuhurtaArray.Add(MakeRow(next, (t + next) / 2, state));
                t = next;
            }
            Cntr = MuhurtaArray.Count - 1;
            VivahArray = MuhurtaArray.Select(r => new _VivahArray()).ToList();

            ReadPlanetStatesFromTable();
            ReadSayanSunSigns();
            ApplySpecialChecks();
            CutAtTithiAndNakshatraChanges();
            MarkNakshatraGandaant();
            MarkTithiGandaant();
            MarkSolarEclipses();
            MarkNakshatraGrahan();
            MarkThirteenDayPaksha();
            MarkVivahSpecials();
            MrityuChakraPoints();
            AgniChakraPoints();
            ChorChakraPoints();
            MarkSpecialYogas();
            MarkMahPaksh();
            MarkChaugharia();
            AssignHora();
            MarkCombustDays();
            MarkJupiterInLeo();
            if (VivahArray.Count != MuhurtaArray.Count)
                VivahArray = MuhurtaArray.Select((r, i) => i < VivahArray.Count ? VivahArray[i] : new _VivahArray()).ToList();
            InitMarking();
        }

        /// <summary>A row ending at DayNum, with the panchang State and the planets at Moment.</summary>
        private _MuhurtaArray MakeRow(double DayNum, double Moment, int[] State)
        {
            int[] p = State ?? PanchangAt(Moment);
            double[] deg = Astro.CalcPlnDegreeSayan(Moment, 1);
            double[] sayan = Astro.CalcPlnDegreeSayan(Moment, 2);
            _MuhurtaArray row = new _MuhurtaArray();
            row.MuDayNum = DayNum;
            row.Vaar = (byte)p[0];
            row.Tithi = (byte)p[1];
            row.Yoga = (byte)p[3];
            // Karana kinds: the seven movable ones (0..6) repeat from the second half-tithi, then
            // Shakuni (7), Chatushpada (8), Naga (9), and Kimstughna (10) on the first.
            row.Karan = (byte)(p[4] == 0 ? 10 : p[4] >= 57 ? p[4] - 50 : (p[4] - 1) % 7);
            for (int i = 0; i < 13; i++)
            {
                row.Rasi[i] = (byte)(Astronomy.Modulo(deg[i], 360) / 30);
                row.Rasi_Sayan[i] = (byte)(Astronomy.Modulo(sayan[i], 360) / 30);
                row.Nakshatra[i] = (byte)(Astronomy.Modulo(deg[i], 360) * 3 / 40);
            }
            row.Nakshatra[2] = (byte)p[2];
            row.Rasi[1] = (byte)p[5];
            // The lunar month (0 Chaitra): the sign after the sun's at the last new moon, the sun
            // having moved elongation / 12.19 times its daily 0.9856 degrees since.
            double elong = Astronomy.Modulo(deg[2] - deg[1], 360);
            row.Mah = (byte)Astronomy.Modulo(Math.Floor(Astronomy.Modulo(deg[1] - elong * 0.9856 / 12.19, 360) / 30) + 1, 12);
            if (State != null && MuhurtaArray.Count > 0 && MuhurtaArray[MuhurtaArray.Count - 1].Rasi[1] != p[5])
                row.Sankranti = (byte)(p[5] + 1);
            return row;
        }

        /// <summary>
        /// Builds Alf, the lagna spans of the chosen day from its sunrise to the next: each span's
        /// end in hours from the day's midnight (24 and more after it), its lagna, the period row
        /// in force, and its marks with the lagna rules (nature of the lagna, house of the moon).
        /// </summary>
        void DesiredDateDetail()
        {
            Alf = new List<_AfterLagnaShudhi>();
            AlfTotMaxMarks = new List<int>();
            DtType date = new DtType();
            date.Day = DesiredDate.Day; date.Month = DesiredDate.Month; date.Year = DesiredDate.Year;
            double midnight = Astro.MidnightDayNum(date);
            double from = Astro.SunRise(midnight + 0.5), to = Astro.SunRise(midnight + 1.5);
            Func<double, int> lagnaAt = d => (int)(Astronomy.Modulo(Astro.CalcPlnDegreeSayan(d, 1)[0], 360) / 30);
            AddSpan(from, midnight, lagnaAt(from - 0.0001));
            double t = from;
            int lagna = lagnaAt(t + 0.0001);
            while (t < to)
            {
                double next = Math.Min(t + 1.0 / 48, to);
                int value = lagnaAt(next);
                if (value != lagna || next >= to)
                {
                    int current = lagna;
                    double end = value != lagna ? FindChange(t, next, d => lagnaAt(d) != current) : next;
                    AddSpan(end, midnight, current);
                    lagna = lagnaAt(end + 0.0001);
                    t = end;
                    continue;
                }
                t = next;
            }
        }

        private void AddSpan(double End, double Midnight, int Lagna)
        {
            int index = MuhurtaArray.FindIndex(r => r.MuDayNum >= End - 0.00001);
            if (index < 0) index = MuhurtaArray.Count - 1;
            _MuhurtaArray row = MuhurtaArray[index];
            _AfterLagnaShudhi span = new _AfterLagnaShudhi();
            span.DayNum = End;
            span.ToTime = (End - Midnight) * 24;
            span.Lagna = (byte)Lagna;
            span.MuArr = AccessingBinaryFile.CopyMuhurtaArrayObject(row);
            span.MuArr.Rasi[0] = (byte)Lagna;
            span.VivArr = index < VivahArray.Count ? VivahArray[index] : new _VivahArray();
            span.FlagRej = (byte[])row.FlagRej.Clone();
            span.Marks = (byte[])row.Marks.Clone();
            span.MaxMarks = (byte[])row.MaxMarks.Clone();
            int house = (int)Astronomy.Modulo(row.Rasi[2] - Lagna, 12);
            LagnaMark(span, 116, mmLagnaNature[12], mmLagnaNature[Lagna]);
            LagnaMark(span, 117, mmMoonInHouse[12], mmMoonInHouse[house]);
            span.Points = row.Points + span.Marks[116] + span.Marks[117];
            if (span.FlagRej[116] == 1 || span.FlagRej[117] == 1)
                span.MuArr.FlagReject = 1;
            Alf.Add(span);
            AlfTotMaxMarks.Add((index < TotMaxMarks.Length ? TotMaxMarks[index] : 0) + span.MaxMarks[116] + span.MaxMarks[117]);
        }

        /// <summary>A lagna rule's marks, graded as MarkWeekdaySlot grades the weekday (mode 4 leaves it out).</summary>
        private static void LagnaMark(_AfterLagnaShudhi Span, int Slot, byte Mode, byte Grade)
        {
            Span.Marks[Slot] = 0; Span.MaxMarks[Slot] = 0; Span.FlagRej[Slot] = 5;
            if (Mode == 0)
            {
                Span.MaxMarks[Slot] = 10;
                Span.Marks[Slot] = (byte)(Grade == 0 ? 0 : Grade == 1 ? 5 : 10);
                Span.FlagRej[Slot] = (byte)(Grade == 0 ? 1 : Grade == 1 ? 2 : 3);
            }
            else if (Mode == 1)
            {
                Span.MaxMarks[Slot] = 5;
                Span.Marks[Slot] = (byte)(Grade == 0 ? 0 : Grade == 1 ? 3 : 5);
                Span.FlagRej[Slot] = 2;
            }
        }
    }
}
