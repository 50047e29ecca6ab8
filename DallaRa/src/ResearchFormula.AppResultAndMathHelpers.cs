/*
 * Computes a research score, a probability and a smoothed timing series for one birth record. It
 * also copies a local SQLite research table to a SQL Server database, and holds small numeric
 * helpers. GetCancerResultForApp parses the birth inputs into a SetClass and copies it into the
 * shared GlobalFunction.ActiveSet, which later steps read from. It then scores the rules table and
 * walks up to 1200 transit rows, starting at the birth month, through the timing table.
 * DataTableUpload reads the local table ordered by CID, prepares the remote table and inserts each
 * row with parameters. The smoothing, age-bucket and maximum helpers work on float arrays, and the
 * V-numbered helpers bucket degree values, step bytes down or parse strings.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace DallaRa
{
    public partial class ResearchFormula
    {
        /// <summary>
        /// Calculates the research result and the smoothed timing data for the app
        /// </summary>
        public void GetCancerResultForApp(string DOB, string TOB, string Latitude, string Longitude, string Zone, string strTCor, int Sex, string EventDate,
            string TableName, string TimingTable, out float GrandAvgTotal, out int Probability, out ArrayList _SmoothMax, out ArrayList _MaxDate, out float[] DataArray)
        { 
            // The inputs are strings parsed into a local SetClass first; nothing reaches the
            // shared ActiveSet until CopyInputVars below.
            SetClass m_SetClass = new SetClass();
            m_SetClass.Sex = (byte)Sex;
            m_SetClass.DOB.StrToDtType(DOB);
            m_SetClass.TOB.StrToTmType(TOB);
            m_SetClass.Latitude.StrToLatLongType(Latitude);
            m_SetClass.Longitude.StrToLatLongType(Longitude);
            m_SetClass.Zone.StrToLatLongType(Zone);
            // Picks the time-correction mode. Any string not listed, including null, falls back to
            // GMT with a correction of 0.
            switch (strTCor)
            {
                case "East":
                    m_SetClass.TCorString = "East";
                    m_SetClass.TCor = -1;
                    break;
                case "West":
                    m_SetClass.TCorString = "West";
                    m_SetClass.TCor = -2;
                    break;
                case "IST":
                    m_SetClass.TCorString = "IST";
                    m_SetClass.TCor = -0.5;
                    break;
                case "LMT":
                    m_SetClass.TCorString = "LMT";
                    m_SetClass.dZone = m_SetClass.Zone.StrDeg();
                    m_SetClass.dLongitude = m_SetClass.Longitude.StrDeg();
                    // The correction is the difference between zone and longitude divided by 15,
                    // so a zone of 82.5 and a longitude of 77.25 give (82.5 - 77.25) / 15 = 0.35.
                    m_SetClass.TCor = (m_SetClass.dZone - m_SetClass.dLongitude) / 15;
                    break;
                case "GMT":
                    m_SetClass.TCorString = "GMT";
                    m_SetClass.TCor = 0;
                    break;
                case "UTC":
                    m_SetClass.TCorString = "UTC";
                    m_SetClass.TCor = 0;
                    break;
                default:
                    m_SetClass.TCorString = "GMT";
                    m_SetClass.TCor = 0;
                    break;
            }
            Astronomy Astro = new Astronomy();
            // ActiveSet is shared state: it is replaced with a fresh SetClass holding this call's
            // inputs before any astronomy step runs, so the steps below read this call's values.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = new SetClass();
            GlobalFunction.ActiveSet.CopyInputVars(ref m_SetClass);
            Astro.SetAstroData();
            //Calculation starts from here
            string CrrPlDg = String.Join(";", GlobalFunction.ActiveSet.PlanetDegree);
            double JD = Astro.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
            // A second set of planet degrees is computed from the Julian day value JD and passed
            // on alongside the first.
            double[] PlanetDegree_Sayan = Astro.CalcPlnDegreeSayan(JD, 2);
            string CrrPlDgSayan = String.Join(";", PlanetDegree_Sayan);
            GrandAvgTotal = 0f;
            // GrandAvgTotal and Probability come straight from the rule scoring against TableName;
            // the rest of the method only builds DataArray and the two lists.
            ScoreResearchRules(CrrPlDg, CrrPlDgSayan, JD, TableName, EventDate, Sex, out GrandAvgTotal, out Probability);
            string strDate = string.Empty;
            int DateRowIndex = 0;
            int DateRowMax = 1200;
            // The search date is the 15th of the birth month. For example, a DOB in March 1985
            // gives "19850315", which must match the Date column text exactly.
            DateTime curDate = new DateTime(Convert.ToInt32(GlobalFunction.ActiveSet.DOB.Year), Convert.ToInt32(GlobalFunction.ActiveSet.DOB.Month), 15);
            string strQuery = "Select Date,PlanetDegree,HelioDegree from TransitPlanetLongitude";
            DataTable dt = new DataTable();
            SQLiteDataAdapter TransitPlanetadp = new SQLiteDataAdapter(strQuery, ConnStr);
            dt = DBModule.GetDataTable(strQuery, "TransitPlanetLongitude", true);
            strDate = curDate.AddMonths(0).ToString("yyyyMMdd");
            // If no row matches the date, DateRowIndex ends past the last row, and the copy below
            // takes no rows.
            for (int row = 0; row < dt.Rows.Count; row++)
            {
                // Matching is a plain string comparison, so the table's Date values must use the
                // same yyyyMMdd form.
                if (dt.Rows[row]["Date"].ToString() == strDate)
                {
                    break;
                }
                DateRowIndex = DateRowIndex + 1;
            }
            TransitData _TransitData = new TransitData();
            // Takes up to 1200 consecutive transit rows from the birth-month row onward, stopping at
            // the end of the table; slots left empty are skipped by the scoring.
            _TransitData._TransitDataArr = new TransitDataArray[DateRowMax];
            for (int i = 0; i < DateRowMax && DateRowIndex + i < dt.Rows.Count; i++)
            {
                _TransitData._TransitDataArr[i] = new TransitDataArray();
                _TransitData._TransitDataArr[i].TransitDate = dt.Rows[DateRowIndex + i]["Date"].ToString();
                _TransitData._TransitDataArr[i].TransitPlanetDegree = dt.Rows[DateRowIndex + i]["PlanetDegree"].ToString();
                _TransitData._TransitDataArr[i].TransitHelioDegree = dt.Rows[DateRowIndex + i]["HelioDegree"].ToString();
            }
            float[] DAsha = new float[400];
            _SmoothMax = new ArrayList();
            _MaxDate = new ArrayList();
            FormulaTable _RFT = new FormulaTable(1);
            DataTable dtFormltimg = new DataTable();
            // ReadTable loads the timing table and also fills _RFT through the ref parameter,
            // which is then passed on to the timing calculation.
            dtFormltimg = ReadTable(TimingTable,ref _RFT);
            // DAsha, _SmoothMax and _MaxDate are all assigned by this call through out parameters,
            // replacing the objects created just above.
            DataTable dTable = Planet_Final_Result_vs_Transit_3(GlobalFunction.ActiveSet.DOB, CrrPlDg, CrrPlDgSayan, JD, dtFormltimg, _TransitData, Sex, out DAsha, ref _RFT,
               out _SmoothMax, out _MaxDate);

            // DataArray has one entry per row of the returned table, taken from its Smooth column
            // in row order.
            DataArray = new float[dTable.Rows.Count];
            for (int i = 0; i < dTable.Rows.Count; i++)
            {
                DataArray[i] = Convert.ToSingle(dTable.Rows[i]["Smooth"]);
            }
        }

        /// <summary>
        /// To Upload Local Database to Cloud DB
        /// </summary>
        public void DataTableUpload(string TableName)
        {
            DataTable dTable = new DataTable();
            string strQuery = string.Empty;
            // The table name is bracket-quoted once here and reused in every statement below, for
            // both the SQLite and the SQL Server queries.
            string SafeTableName = QuoteTableName(TableName);
            // Ordering by CID makes the rows reach the remote table in CID order.
            strQuery = "Select * from " + SafeTableName + " Order by CID;";
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(strQuery, ConnStr);
            adapter.Fill(dTable);
            string connection = "Data Source=tcp:dbserver.example,1433; Initial Catalog=DallaRa; Persist Security Info=True; User ID=<user>; Password=<password>";
            System.Data.SqlClient.SqlConnection db_connection = new System.Data.SqlClient.SqlConnection(connection);
            // Counts remote rows with cid = 1. A zero count takes the Create Table branch; any
            // other count empties the table first, so each upload replaces the remote contents.
            strQuery = "Select count(*) from " + SafeTableName + " where cid=1;";
            System.Data.SqlClient.SqlCommand db_cmd = new System.Data.SqlClient.SqlCommand(strQuery, db_connection);
            db_connection.Open();
            int RecordCount = Convert.ToInt32(db_cmd.ExecuteScalar());
            db_cmd.CommandType = CommandType.Text;
            if (RecordCount == 0)
            {
                strQuery = "Create Table " + SafeTableName + "(CID Integer,ID nvarchar(50),Personality nvarchar(50),Condition int,HitNUmber int, BPID nvarchar(50),BSpouseId Integer,EventID nvarchar(50), ELongitude nvarchar(50), ELatitude nvarchar(50), EventDate nvarchar(50), EventTime int,sex int, Diseases nvarchar(500),Activity nvarchar(50), Shadbala_Threshold nvarchar(50),Threshold Float, Shadbala_Result nvarchar(50), PBT_Result int, ThresholdValue int, TransitTime int, PAT_Result int, Probability_Result int, EQuality nvarchar(50), TTime int, PBT int, Eligible nvarchar(500), The_Score int, Description nvarchar(500), World_Info nvarchar(500));";
                db_cmd.CommandText = strQuery;
                db_cmd.ExecuteNonQuery();
            }
            else if (RecordCount > 0)
            {
                strQuery = "Delete from " + SafeTableName + ";";
                db_cmd.CommandText = strQuery;
                db_cmd.ExecuteNonQuery();
            }
            // Only 17 of the table's columns are copied; the rest, Eligible included, are left
            // null.
            strQuery = "Insert into " + SafeTableName + " (CID,ID,Personality,Condition,HitNUmber,BPID,BSpouseId,EventID,ELongitude,ELatitude,EventDate,EventTime,Diseases,Activity,Shadbala_Threshold,Threshold,sex) Values (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17);";
            // Holds the parameter names @p1 to @p17. Index k here, Test[k] and the k-th column in
            // the insert list must stay in the same order.
            string[] sqlFormattedDate = new string[17];
            for (int p = 0; p < sqlFormattedDate.Length; p++)
            {
                sqlFormattedDate[p] = "@p" + (p + 1);
            }
            object[] Test = new object[sqlFormattedDate.Length];
            db_cmd.CommandText = strQuery;
            for (int i = 0; i < dTable.Rows.Count; i++)
            {
                Test[0] = dTable.Rows[i]["CID"];
                Test[1] = dTable.Rows[i]["ID"];
                Test[2] = dTable.Rows[i]["Personality"];
                Test[3] = dTable.Rows[i]["Condition"];
                Test[4] = dTable.Rows[i]["HitNUmber"];
                Test[5] = dTable.Rows[i]["BPID"];
                Test[6] = dTable.Rows[i]["BSpouseId"];
                Test[7] = dTable.Rows[i]["EventID"];
                Test[8] = dTable.Rows[i]["ELongitude"];
                Test[9] = dTable.Rows[i]["ELatitude"];
                Test[10] = dTable.Rows[i]["EventDate"];
                Test[11] = dTable.Rows[i]["EventTime"];
                Test[12] = dTable.Rows[i]["Diseases"];
                Test[13] = dTable.Rows[i]["Activity"];
                Test[14] = dTable.Rows[i]["Shadbala_Threshold"];
                Test[15] = dTable.Rows[i]["Threshold"];
                Test[16] = dTable.Rows[i]["sex"];
                // The same command object is reused for every row, so the previous row's
                // parameters are cleared before the new ones are added.
                db_cmd.Parameters.Clear();
                for (int k = 0; k < sqlFormattedDate.Length; k++)
                {
                    // AddWithValue takes the type from each value, so a DBNull in the local row is
                    // inserted as NULL.
                    db_cmd.Parameters.AddWithValue(sqlFormattedDate[k], Test[k]);

                }
                db_cmd.ExecuteNonQuery();
            }
            db_connection.Close();
        }

    #region : Private Functions :
    #region Cal_Leos_PLongitude_DTable;

    /// <summary>
    /// Wraps the name in square brackets and doubles any closing bracket inside it, so "a]b"
    /// becomes "[a]]b]" and a null name becomes "[]".
    /// </summary>
    private static string QuoteTableName(string TableName)
    {
        return "[" + (TableName ?? string.Empty).Replace("]", "]]") + "]";
    }

    /// <summary>
    /// Applies a centered moving average over a window of 2 * SmoothingLength + 1 values, then
    /// scales the result by 100 / SetCnt. Near the ends, out-of-range positions add nothing, but
    /// the divisor stays the full window width. For example, with SmoothingLength 2, index 0 is (v0
    /// + v1 + v2) / 5. Because the division is in float, a SetCnt of 0 gives infinity or NaN rather
    /// than an exception.
    /// </summary>
    internal float[] GetSmoothingBySMA(float[] Vector, int SetCnt , int SmoothingLength)
            {
                float[] Smooth = new Single[Vector.Length];
                int SmLength = SmoothingLength;
                float Sum = 0;
                for (int i = 0; i < Vector.Length; i++)
                {
                    Sum = 0;
                    for (int j = (i - SmLength); j <= (i + SmLength); j++)
                    {
                        if (j >= 0 && j < Vector.Length)
                        {
                            Sum = Sum + Vector[j];
                        }
                    }
                    Smooth[i] = (Sum / ((2 * SmLength + 1) )) * 100 / SetCnt;
                }
                return Smooth;
            }

    /// <summary>
    /// Same moving average and 100 / SetCnt scaling as the single-array overload, applied
    /// separately to columns 0 and 1 of each row. Every row of Vector must have at least two
    /// entries.
    /// </summary>
    internal float[][] GetSmoothingBySMA(float[][] Vector, int SetCnt, int SmoothingLength)
    {
        float[][] Smooth = (from item in Enumerable.Range(0, Vector.Length) select new float[2]).ToArray();
        int SmLength = SmoothingLength;
        float Sum = 0;
        for (int i = 0; i < Vector.Length; i++)
        {
            for (int k = 0; k < 2; k++)
            {
                Sum = 0;
                for (int j = (i - SmLength); j <= (i + SmLength); j++)
                {
                    if (j >= 0 && j < Vector.Length)
                    {
                        Sum = Sum + Vector[j][k];
                    }
                }
                Smooth[i][k] = (Sum / ((2 * SmLength + 1) )) * 100 / SetCnt;
            }
        }
        return Smooth;
    }

    /// <summary>
    /// Counts rows into 100 one-year age buckets, with two columns chosen by sex.
    /// </summary>
    internal float[][] Generate100x2Tbl(DataTable InDt, string AvgDtMonthSt)
    {
        float[][] tbl = (from item in Enumerable.Range(0, 100) select new float[2]).ToArray();
        DtType MoonDate = new DtType();
        DtType EventDate;
        EventDate = new DtType();
        int diff = 0;
        try
        {
            byte Sex = 0;
            for (int i = 0; i < InDt.Rows.Count; i++)
            {
                // The ID column must hold a comma-separated value whose second part is the start
                // date; the age is measured from that date.
                string msdt = InDt.Rows[i]["ID"].ToString();
                string[] sdts = msdt.Split(',');
                MoonDate.StrToDtType(sdts[1]);
                DateTime MoonDateCorrected = new DateTime(MoonDate.Year, MoonDate.Month, MoonDate.Day);
                // When no event-date column name is given, today's date is used as the end date.
                string mdt = DateTime.Now.ToString("yyyyMMdd");
                Sex = Convert.ToByte(InDt.Rows[i]["sex"]);
                if (AvgDtMonthSt != string.Empty)
                {
                    EventDate.StrToDtType(InDt.Rows[i][AvgDtMonthSt].ToString());
                }
                else
                {
                    EventDate.StrToDtType(mdt);
                }
                // If any part of the event date is zero, the start date is used instead, so the
                // age is 0 and the row lands in bucket 0.
                if (EventDate.Year == 0 || EventDate.Month == 0 || EventDate.Day == 0)
                {
                    DateTime DOBDate = new DateTime(MoonDate.Year, MoonDate.Month, MoonDate.Day);
                    EventDate.Year = DOBDate.Year;
                    EventDate.Month = DOBDate.Month;
                    EventDate.Day = DOBDate.Day;

                }
                DateTime ActiveSetDate = new DateTime(EventDate.Year, EventDate.Month, EventDate.Day);
                // Whole years are floor(days / 365.0). For example, 14610 days gives 40.03, so the
                // row goes to bucket 40. Results above 99 are clamped to bucket 99, and negative
                // results go to bucket 0.
                diff = (int)Math.Floor((ActiveSetDate.Subtract(MoonDateCorrected).Days / 365.0));
                // Sex 1 counts in column 0 and sex 2 in column 1; rows with sex 0 are skipped.
                if (Sex > 0)
                {
                    if (diff >= 99)
                    {
                        tbl[99][Sex - 1] += 1;
                    }
                    else if (diff < 0)
                    {
                        tbl[0][Sex - 1] += 1;
                    }
                    else
                    {
                        tbl[diff][Sex - 1] += 1;
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        return tbl;
    }

    /// <summary>
    /// Returns the largest absolute value in the array, or 0 for an empty array.
    /// </summary>
    internal float GetMaxValue(float[] Data)
    {
        float MaxVal = 0;
        for (int i = 0; i < Data.Length; i++)
        {
            if (MaxVal < Math.Abs(Data[i]))
            {
                MaxVal = Math.Abs(Data[i]);
            }
        }
        return MaxVal;
    }

    /// <summary>
    /// Returns the largest value in the array, but starts from 0, so an empty or all-negative array
    /// gives 0.
    /// </summary>
    internal float GetMaxSomedValue(float[] Data)
    {
        float MaxVal = 0;
        for (int i = 0; i < Data.Length; i++)
        {
            if (MaxVal < Data[i])
            {
                MaxVal = Data[i];
            }
        }
        return MaxVal;
    }

    
/// <summary>
/// Each of these string overloads only parses the string as a double and applies no further math.
/// </summary>
private static double DegToRad(string d)
{
    return Convert.ToDouble(d);
}

private static double Deg(string d)
{
    return Convert.ToDouble(d);
}

private static double Modulus(string d)
{
    return Convert.ToDouble(d);
}
private static double Truncate(string d)
{
    return Convert.ToDouble(d);
}
private static double ACos(string d)
{
    return Convert.ToDouble(d);
}
private static double ATan2(string d)
{
    return Convert.ToDouble(d);
}
private static double RadToDeg(string d)
{
    return Convert.ToDouble(d);
}



/// <summary>
/// Returns its argument unchanged.
/// </summary>
private static double DegToRadV1(double d)
{
    return d;
}

/// <summary>
/// Buckets the value into 1-based steps of 30: 0 to 29.99 gives 1, 45 gives 2, and 359 gives 12.
/// Convert.ToByte throws for results below 0 or above 255, such as input -31.
/// </summary>
private static byte DegV1(double d)
{

    return Convert.ToByte((Math.Floor((d / 30)) + 1));
}

/// <summary>
/// Buckets the value into 1-based steps of 40/3: 100 gives floor(7.5) + 1 = 8, and 359 gives 27.
/// Results outside 0 to 255 throw.
/// </summary>
private static byte ModulusV1(double d)
{
    return Convert.ToByte((Math.Floor((d * 3 / 40)) + 1));
}

/// <summary>
/// Computes exactly the same bucket as ModulusV1(double).
/// </summary>
private static byte TruncateV1(double d)
{
    return Convert.ToByte((Math.Floor((d * 3 / 40)) + 1));
}


private static byte DegToRadV1(byte d)
{

    return d;
}



/// <summary>
/// Ignores its input and returns a new array of ten zeros.
/// </summary>
private static int[] DegV1(int[] d)
{

    int[] dmeax = new int[10];
    return dmeax;
}


/// <summary>
/// Ignores its input and returns a new 10 by 10 array of zeros.
/// </summary>
private static int[][] Deg360V1(int[][] d)
{


    return (from item in Enumerable.Range(0, 10)
            select new int[10]).ToArray();
}

/// <summary>
/// Steps a positive byte down by one and leaves 0 at 0, so 5 becomes 4 and no underflow can occur.
/// </summary>
private static byte ModulusV1(byte d)
{
    if (d > 0)
    {
        d = Convert.ToByte(d - 1);
    }
    return d;
}



/// <summary>
/// Convert.ToInt32 throws on text that is not an integer, such as "1.5".
/// </summary>
private static int TruncateV1(string d)
{

    return Convert.ToInt32(d);
}

private static float ACosV1(string d)
{
    return Convert.ToSingle(d);
}

private static int ATan2V1(string d)
{

    return Convert.ToInt32(d);
}

private static float RadToDegV1(string d)
{
    return Convert.ToSingle(d);
}


/// <summary>
/// The V2 to V7 helpers below repeat the V1 computations under new names: bucket of 30, bucket of
/// 40/3, pass-through, byte step-down and string parsing.
/// </summary>
private static double DegToRadV2(double d)
{

    return d;
}

/// <summary>
/// Same 1-based bucket of 30 as DegV1(double).
/// </summary>
private static byte DegV2(double d)
{
    return Convert.ToByte((Math.Floor((d / 30)) + 1));
}

private static byte ModulusV2(double d)
{
    return Convert.ToByte((Math.Floor((d * 3 / 40)) + 1));
}

private static byte TruncateV2(double d)
{
    return Convert.ToByte((Math.Floor((d * 3 / 40)) + 1));
}


private static byte DegToRadV2(byte d)
{

    return d;
}



private static int[] DegV2(int[] d)
{

    int[] dmeax = new int[10];
    return dmeax;
}


private static int[][] Deg360V2(int[][] d)
{


    return (from item in Enumerable.Range(0, 10)
            select new int[10]).ToArray();
}

/// <summary>
/// Same byte step-down as ModulusV1(byte).
/// </summary>
private static byte ModulusV2(byte d)
{
    if (d > 0)
    {
        d = Convert.ToByte(d - 1);
    }
    return d;
}



private static int TruncateV2(string d)
{

    return Convert.ToInt32(d);
}

private static float ACosV2(string d)
{

    return Convert.ToSingle(d);
}

private static int ATan2V2(string d)
{

    return Convert.ToInt32(d);
}

private static float RadToDegV2(string d)
{

    return Convert.ToSingle(d);
}


private static double DegToRadV3(double d)
{

    return d;
}

private static byte DegV3(double d)
{
    return Convert.ToByte((Math.Floor((d / 30)) + 1));
}

private static byte ModulusV3(double d)
{
    return Convert.ToByte((Math.Floor((d * 3 / 40)) + 1));
}


private static byte DegToRadV3(byte d)
{

    return d;
}

/// <summary>
/// Returns the byte unchanged; unlike DegV3(double), no bucketing is applied.
/// </summary>
private static byte DegV3(byte d)
{

    return d;
}

private static byte ModulusV3(byte d)
{
    if (d > 0)
    {
        d = Convert.ToByte(d - 1);
    }
    return d;
}


/// <summary>
/// Same 1-based bucket of 30 as DegV1(double).
/// </summary>
private static byte DegV4(double d)
{
    return Convert.ToByte((Math.Floor((d / 30)) + 1));
}

private static byte ModulusV4(double d)
{
    return Convert.ToByte((Math.Floor((d * 3 / 40)) + 1));
}

private static double DegToRadV4(double d)
{

    return d;
}

private static byte DegToRadV4(byte d)
{

    return d;
}

/// <summary>
/// Same byte step-down as ModulusV1(byte).
/// </summary>
private static byte ModulusV4(byte d)
{
    if (d > 0)
    {
        d = Convert.ToByte(d - 1);
    }
    return d;
}


private static int TruncateV4(string d)
{

    return Convert.ToInt32(d);
}

private static float ACosV4(string d)
{

    return Convert.ToSingle(d);
}

private static int ATan2V4(string d)
{

    return Convert.ToInt32(d);
}

private static float RadToDegV4(string d)
{

    return Convert.ToSingle(d);
}


private static double DegToRadV5(double d)
{

    return d;
}

/// <summary>
/// Same 1-based bucket of 30 as DegV1(double).
/// </summary>
private static byte DegV5(double d)
{
    return Convert.ToByte((Math.Floor((d / 30)) + 1));
}

private static byte ModulusV5(double d)
{
    return Convert.ToByte((Math.Floor((d * 3 / 40)) + 1));
}
private static byte TruncateV5(double d)
{
    return Convert.ToByte((Math.Floor((d * 3 / 40)) + 1));
}


private static byte DegToRadV5(byte d)
{

    return d;
}

private static byte ModulusV5(byte d)
{
    if (d > 0)
    {
        d = Convert.ToByte(d - 1);
    }
    return d;
}


private static double DegToRadV6(double d)
{
    return d;
}

private static byte DegV6(double d)
{
    return Convert.ToByte((Math.Floor((d / 30)) + 1));
}

private static byte ModulusV6(double d)
{
    return Convert.ToByte((Math.Floor((d * 3 / 40)) + 1));
}

private static byte TruncateV6(double d)
{
    return Convert.ToByte((Math.Floor((d * 3 / 40)) + 1));
}

/// <summary>
/// Same byte step-down as ModulusV1(byte).
/// </summary>
private static byte ModulusV6(byte d)
{
    if (d > 0)
    {
        d = Convert.ToByte(d - 1);
    }
    return d;
}


private static int TruncateV6(string d)
{

    return Convert.ToInt32(d);
}

private static float ACosV6(string d)
{

    return Convert.ToSingle(d);
}

private static int ATan2V6(string d)
{

    return Convert.ToInt32(d);
}

private static float RadToDegV6(string d)
{

    return Convert.ToSingle(d);
}


private static double DegToRadV7(double d)
{

    return d;
}

private static byte DegV7(double d)
{
    return Convert.ToByte((Math.Floor((d / 30)) + 1));
}

private static byte ModulusV7(double d)
{
    return Convert.ToByte((Math.Floor((d * 3 / 40)) + 1));
}

private static byte TruncateV7(double d)
{
    return Convert.ToByte((Math.Floor((d * 3 / 40)) + 1));
}

private static byte DegToRadV7(byte d)
{

    return d;
}



/// <summary>
/// Like DegV1(int[]), returns ten zeros whatever the input.
/// </summary>
private static int[] DegV7(int[] d)
{
    int[] dmeax = new int[10];
    return dmeax;
}


/// <summary>
/// Like Deg360V1, returns a 10 by 10 zero array whatever the input.
/// </summary>
private static int[][] Deg360V7(int[][] d)
{


    return (from item in Enumerable.Range(0, 10)
            select new int[10]).ToArray();
}

private static byte ModulusV7(byte d)
{
    if (d > 0)
    {
        d = Convert.ToByte(d - 1);
    }
    return d;
}

/// <summary>
/// Parses the string as a float, and throws on text that is not a number.
/// </summary>
private static float ACosV7(string d)
{

    return Convert.ToSingle(d);
}

#endregion
    #endregion
}
}
