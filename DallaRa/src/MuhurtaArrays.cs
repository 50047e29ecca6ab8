using System;

namespace DallaRa
{
    /// <summary>
    /// One row of a muhurta search: the moment (MuDayNum), its panchang (Vaar, Tithi, Nakshatra,
    /// Yoga, Karan, Mah, Hora, Chaughariya), the doshas found (flags set to 1) and the marks of
    /// each rule (Marks out of MaxMarks, FlagRej 1 when the rule rejects). MuhurtaProcess fills
    /// it, and the screens show it.
    /// </summary>
    public class _MuhurtaArray
    {
        public double MuDayNum;
        public byte Vaar, Tithi, Yoga, Karan, Mah, Hora, Chaughariya, Sankranti, TithiEnd, TithiGandaant, NakshatraEnd, NakshatraGandaant;
        public byte[] Nakshatra = new byte[13];
        public byte[] Rasi = new byte[13];
        public byte[] Rasi_Sayan = new byte[13];
        public byte[] Retro = new byte[13];
        public byte[] CombustFromTable = new byte[13];
        public byte[] FlagRej = new byte[128];
        public byte[] Marks = new byte[128];
        public byte[] MaxMarks = new byte[128];
        public int Points;
        public byte FlagReject, PaadVedh, Adhik, Ayan_Gola, JupInLeo, MahPakshFlag, Paksh13Day, Paat, TithiAdhik_Kshay, Parigh_VishkumbhYoga;
        public byte AgniBaan, ChorBaan, MrityuBaan, NripBaan, RogaBaan, EclipseNakshatra, Full_PartialEclipse, KrantiSamya;
        public byte GulikKaal, RahuKaal, YumghantakKaal;
        public byte SunVedh, MarsVedh, SatVedh, RahuVedh, KetuVedh, MarsYuti, SatYuti, RahuYuti, KetuYuti;
        public byte PanchShalaka_SunVedh, PanchShalaka_MarsVedh, PanchShalaka_SatVedh, PanchShalaka_RahuVedh, PanchShalaka_KetuVedh;
    }

    /// <summary>The rekha (line) count of a marriage muhurta row: by planet, in total and by kind.</summary>
    public class _VivahArray
    {
        public byte[] RekhaPlanet = new byte[12];
        public byte RekhaTotal;
        public byte[] Rekhaye = new byte[10];
    }

    /// <summary>
    /// A lagna span of a muhurta day after the lagna-shuddhi test: its end (ToTime), lagna, the
    /// muhurta and vivah rows it stands for, its marks and the planets to give in charity (DaanPlanet).
    /// </summary>
    public class _AfterLagnaShudhi
    {
        public double DayNum;
        public double ToTime;
        public byte Lagna;
        public byte IshtaGrahNo;
        public byte[] LagnaShuddhiFlag = new byte[13];
        public byte[] DaanPlanet = new byte[13];
        public byte[] FlagRej = new byte[128];
        public byte[] Marks = new byte[128];
        public byte[] MaxMarks = new byte[128];
        public int Points;
        public double Vimshopakbala;
        public _MuhurtaArray MuArr = new _MuhurtaArray();
        public _VivahArray VivArr = new _VivahArray();
    }

    public partial class AccessingBinaryFile
    {
        /// <summary>A copy of a muhurta row with its own arrays.</summary>
        public static _MuhurtaArray CopyMuhurtaArrayObject(_MuhurtaArray Row)
        {
            _MuhurtaArray copy = (_MuhurtaArray)Row.GetType().GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(Row, null);
            copy.Nakshatra = (byte[])Row.Nakshatra.Clone();
            copy.Rasi = (byte[])Row.Rasi.Clone();
            copy.Rasi_Sayan = (byte[])Row.Rasi_Sayan.Clone();
            copy.Retro = (byte[])Row.Retro.Clone();
            copy.CombustFromTable = (byte[])Row.CombustFromTable.Clone();
            copy.FlagRej = (byte[])Row.FlagRej.Clone();
            copy.Marks = (byte[])Row.Marks.Clone();
            copy.MaxMarks = (byte[])Row.MaxMarks.Clone();
            return copy;
        }

        /// <summary>A copy of a vivah row with its own arrays.</summary>
        public static _VivahArray CopyVivahArrayObject(_VivahArray Row)
        {
            _VivahArray copy = new _VivahArray();
            copy.RekhaPlanet = (byte[])Row.RekhaPlanet.Clone();
            copy.RekhaTotal = Row.RekhaTotal;
            copy.Rekhaye = (byte[])Row.Rekhaye.Clone();
            return copy;
        }
    }
}
