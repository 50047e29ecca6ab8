using System;
using System.Data;
using System.IO;

namespace DallaRa
{
    /// <summary>
    /// The reader of the binary transit file that the muhurta search and the panchang read
    /// (Transit.bin in the database folder, DBModule.DBPath). The file is not shipped; with no
    /// file the header stays empty and every read returns false. Layout, little-endian: a header
    /// of four entries, one per record kind 1..4, each (double first date, double last date,
    /// int count, long offset of the first record); then the records of each kind in date order:
    /// kind 1 (N1TD) double Date, bytes Karan (half-tithi 0..59), Yoga, Mah, Eclipse, SunRasiNx,
    /// MonRasiNx; kind 2 (N2TD) double Date, short SunDeg (the sun's whole degree reached);
    /// kind 3 (N3TD) double Date, 13 bytes SRNP (per planet the packed sign/nakshatra position
    /// 0..35, +36 retrograde, +72 combust); kind 4 (N4TD) double Date, double SunDeg.
    /// Also the copies of the muhurta and vivah rows that MuhurtaProcess inserts while it splits
    /// a time span.
    /// </summary>
    public partial class AccessingBinaryFile
    {
        public struct TransitHeader
        {
            public double StDateN1, EndDateN1, StDateN2, EndDateN2, StDateN3, EndDateN3, StDateN4, EndDateN4;
        }

        public struct Type1Record { public double Date; public byte Karan, Yoga, Mah, Eclipse, SunRasiNx, MonRasiNx; }
        public struct Type2Record { public double Date; public short SunDeg; }
        public struct Type3Record { public double Date; public byte[] SRNP; }
        public struct Type4Record { public double Date; public double SunDeg; }

        private static readonly int[] RecordSize = { 0, 14, 10, 21, 16 };

        public string FileName = Path.Combine(DBModule.DBPath ?? string.Empty, "Transit.bin");
        public TransitHeader TH;
        public Type1Record N1TD;
        public Type2Record N2TD;
        public Type3Record N3TD;
        public Type4Record N4TD;
        /// <summary>The record number (within its kind) last read.</summary>
        public long CurrRec;
        /// <summary>The kind 2 records of the range of the last ReadForward(2, from, to): MuDayNum and "degree,next degree".</summary>
        public DataTable Type2Rows = new DataTable();

        private readonly int[] count = new int[5];
        private readonly long[] offset = new long[5];
        private readonly long[] current = new long[5];

        /// <summary>Reads the header; with no file every kind is empty.</summary>
        public void ReadFileHeader()
        {
            Array.Clear(count, 0, count.Length);
            TH = new TransitHeader();
            if (!File.Exists(FileName))
                return;
            using (BinaryReader reader = new BinaryReader(File.OpenRead(FileName)))
            {
                double[] dates = new double[8];
                for (int kind = 1; kind <= 4; kind++)
                {
                    dates[kind * 2 - 2] = reader.ReadDouble();
                    dates[kind * 2 - 1] = reader.ReadDouble();
                    count[kind] = reader.ReadInt32();
                    offset[kind] = reader.ReadInt64();
                }
                TH.StDateN1 = dates[0]; TH.EndDateN1 = dates[1]; TH.StDateN2 = dates[2]; TH.EndDateN2 = dates[3];
                TH.StDateN3 = dates[4]; TH.EndDateN3 = dates[5]; TH.StDateN4 = dates[6]; TH.EndDateN4 = dates[7];
            }
        }

        /// <summary>
        /// Goes to the record of a kind in force at FromDate (the last one at or before it, else
        /// the first) and reads it; for kind 2 also lists the records up to ToDate in Type2Rows. False
        /// when the kind has no record or that record lies after ToDate.
        /// </summary>
        public bool ReadForward(short Kind, double FromDate, double ToDate)
        {
            if (count[Kind] == 0)
                return false;
            long record = 0;
            while (record + 1 < count[Kind] && DateOf(Kind, record + 1) <= FromDate)
                record++;
            if (Kind == 2)
            {
                Type2Rows = new DataTable();
                Type2Rows.Columns.Add("MuDayNum", typeof(double));
                Type2Rows.Columns.Add("PrevNextZero", typeof(string));
                for (long r = record; r < count[2] && DateOf(2, r) <= ToDate; r++)
                {
                    Read(2, r);
                    short degree = N2TD.SunDeg;
                    short next = r + 1 < count[2] ? Read(2, r + 1).N2TD.SunDeg : degree;
                    Type2Rows.Rows.Add(DateOf(2, r), degree + "," + next);
                }
            }
            Read(Kind, record);
            return DateOf(Kind, record) <= ToDate;
        }

        /// <summary>Reads the next record of a kind; false after the last.</summary>
        public bool ReadForward(short Kind)
        {
            if (current[Kind] + 1 >= count[Kind])
                return false;
            Read(Kind, current[Kind] + 1);
            return true;
        }

        /// <summary>Goes back to a record read before.</summary>
        public void SetPosToRecordNo(long Record, int Kind)
        {
            if (Record >= 0 && Record < count[Kind])
                Read((short)Kind, Record);
        }

        private double DateOf(short Kind, long Record)
        {
            using (BinaryReader reader = Open(Kind, Record))
                return reader.ReadDouble();
        }

        private BinaryReader Open(short Kind, long Record)
        {
            BinaryReader reader = new BinaryReader(File.OpenRead(FileName));
            reader.BaseStream.Seek(offset[Kind] + Record * RecordSize[Kind], SeekOrigin.Begin);
            return reader;
        }

        private AccessingBinaryFile Read(short Kind, long Record)
        {
            using (BinaryReader reader = Open(Kind, Record))
            {
                double date = reader.ReadDouble();
                switch (Kind)
                {
                    case 1:
                        N1TD = new Type1Record { Date = date, Karan = reader.ReadByte(), Yoga = reader.ReadByte(), Mah = reader.ReadByte(), Eclipse = reader.ReadByte(), SunRasiNx = reader.ReadByte(), MonRasiNx = reader.ReadByte() };
                        break;
                    case 2:
                        N2TD = new Type2Record { Date = date, SunDeg = reader.ReadInt16() };
                        break;
                    case 3:
                        N3TD = new Type3Record { Date = date, SRNP = reader.ReadBytes(13) };
                        break;
                    default:
                        N4TD = new Type4Record { Date = date, SunDeg = reader.ReadDouble() };
                        break;
                }
            }
            current[Kind] = Record;
            CurrRec = Record;
            return this;
        }
    }
}
