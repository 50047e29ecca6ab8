/*
 * Keeps one chart's whole working state in a single mutable object. That state covers the person
 * and birthplace inputs, a second place and moment under the Varsh prefix, the option settings,
 * and every array that the calculation stages fill. The constructor allocates each result array at
 * a fixed size, and the Copy methods then write element by element into those existing arrays, so
 * they rely on both instances having been built by this constructor. Boolean flags record which
 * stages hold results, and ReSetAllCalcFlag clears them. CopyInputVars, CopyAstroOptions,
 * CopyCalculations and CopyHoraryData discard any exception, so a failure part way keeps whatever
 * was copied before it.
 */
using System;
using System.Drawing;

namespace DallaRa
{
    /// <summary>
    /// Every member is a field with no validation, so callers read and write them directly. The
    /// three internal flags can be set only from this assembly, and CopyCalculations carries them
    /// over from another instance.
    /// </summary>
    public class SetClass
    {
        /// <summary>
        /// Starts as an empty string, while Country, City and the other place strings start null.
        /// CopyVarshCityToLocalCity overwrites it with VarshName.
        /// </summary>
        public string Name = String.Empty;
        public byte gActiveSetNo;
        public string Country;
        public string CountryCode;
        public string City;
        public string State;
        public string StateCode;
        public string District;
        /// <summary>
        /// The three time-correction strings start empty rather than null. They move as a group in
        /// CopyInputVars and in both place-swap methods.
        /// </summary>
        public string CityTimeCorr = String.Empty;
        public string StateTimeCorr = String.Empty;
        public string CountryTimeCorr = String.Empty;
        /// <summary>
        /// TCorString and TCor are copied together by every place method, but nothing here converts
        /// one into the other, so each must be set on its own.
        /// </summary>
        public string TCorString;
        public string GroupName;
        public string GroupPathArray;
        public string TempCountry;
        public string TempCity;
        public string TempState;
        public byte Sex;
        public byte OptAstPaddhatiType;
        /// <summary>
        /// The birth date and time are not part of the place swaps. The Varsh moment is held only
        /// in VarshDOB and VarshTOB.
        /// </summary>
        public DtType DOB;
        public TmType TOB;
        public LatLongType Longitude;
        public LatLongType Latitude;
        public LatLongType Zone;
        public double TCor;
        public int GroupId;
        public int CustId;
        public int ParentId;
        /// <summary>
        /// Both stay null until CopyHoraryData copies from an instance whose HoraryHouse is set, or
        /// until a caller assigns them. The constructor does not allocate them.
        /// </summary>
        public byte[] HoraryPlanet = null;
        public byte[] HoraryHouse = null;
        public string HoraryQuestion;   //used in Astro Calc
        public string HoraryCategory1;  //used in Astro Calc
        public int HoraryCategoryNo;
        public int HoraryQuestionNo;
        //OPTIONS DATA
        public bool OptAshtakVarga;
        public bool OptSunRise;
        public byte OptChartStyle;
        public byte OptMatchingStyle;
        public byte OptVarshphalMethod;
        public short OptPredictionYear;
        public bool OptCalculationMode;
        public byte OptCombustionMode;
        public byte OptCalanderMode;
        public byte OptAshtottariMode;
        public byte OptAstHouse;
        /// <summary>
        /// These two are the only option fields that start at 1 instead of 0.
        /// </summary>
        public byte OptAstPlanetOrd = 1;
        public byte OptAstRasiOrd = 1;
        public DtType OptDashaDate;
        //Calculation
        public double TotCor;
        /// <summary>
        /// CopyCalculations copies these scalars along with TotCor. CopyInputVars copies only
        /// inputs such as TCor, Longitude and Zone, so after an input copy these still hold the
        /// destination's earlier values.
        /// </summary>
        public double dTCor;
        public double DayNum;
        public double Dayan;
        public double dLongitude;
        public double dLatitude;
        public double dZone;
        public double Rlst;
        public double Lmt;
        /// <summary>
        /// No method here copies InitReq, and ReSetAllCalcFlag does not clear it. BCFlag is copied
        /// with the inputs.
        /// </summary>
        public bool InitReq;
        public bool BCFlag;
        /// <summary>
        /// CopyInputVars assigns this reference, so two instances then share one Bitmap object, and
        /// disposing it through either affects both.
        /// </summary>
        public Bitmap img = null;
        //2012 Force
        public double[] ForceX;
        /// <summary>
        /// The force arrays hold ten entries each, against thirteen for the per-planet arrays
        /// below. CopyCalculations does not copy them or ForceCalcFlag, so a copied instance keeps
        /// its own force values.
        /// </summary>
        public double[] ForceY;
        public double[] ForceZ;
        public double[] ForceR;
        public double[] ForceTheeta;
        public double[] ForcePlanetLatitude;
        public double[] ForcePlanetLongitude;
        public double[] ForceDistance;
        public double[] PlanetMass;
        /// <summary>
            /// The Bool Flag of the Planets 0-9 Borer
            /// </summary>
        public bool ForceCalcFlag;
        /// <summary>
        /// Every per-planet array from here to RasiLord holds 13 entries, as do plnZen, the three
        /// cusp arrays and the three Incusp arrays. That gives indexes 0 to 12, which is exactly
        /// the range CopyCalculations copies.
        /// </summary>
        public double[] RetroDegree;
        public double[] PlanetDistance;
        public double[] PlanetLat;
        public double[] PlanetSpeed;
        public double[] PlanetDegree;
        public byte[] Retro;
        /// <summary>
        /// The constructor replaces this null with a 13-entry array at once. Speed and PlanetSpeed
        /// are separate arrays, and both are copied.
        /// </summary>
        public double[] Speed = null;
        public byte[] Rasi;
        public byte[] Nakshatra;
        public byte[] Combust;
        public byte[] NakshatraLord;
        public byte[] SubLord;
        public byte[] SubSubLord;
        public byte[] RasiLord;
        /// <summary>
            /// PlanetZenith gets the zenith location of the planet in SetClass for easy Calcultions.
            /// </summary>
        public double[] plnZen = null;
        /// <summary>
        /// Cleared on construction and by ReSetAllCalcFlag. CopyCalculations copies it after the
        /// planet loop, so the destination reports the same completed state as its source.
        /// </summary>
        public bool PlanetDegreeCalcFlag;
        /// <summary>
        /// The constructor replaces this null initializer, giving Cusp, Cusp0 and Cusp249 13
        /// doubles each.
        /// </summary>
        public double[] Cusp = null;
        public double[] Cusp0;
        public double[] Cusp249;
        /// <summary>
            /// Planet incusp 1 to 12 Caclulates (True Location)
            /// </summary>
        public byte[] PlanetIncusp;
        /// <summary>
            /// Planet incusp 0 to 11 calcualtes (Stable Location)
            /// </summary>
        public byte[] PlanetIncusp0;
        /// <summary>
            /// Planet incusp 2 to 13 calculates (Contradictory Location)
            /// </summary>
        public byte[] PlanetIncusp249;
        /// <summary>
        /// A single value, not one per planet. The constructor sets it to 0, and CopyCalculations
        /// takes it from the source.
        /// </summary>
        public byte KPNo;
        /// <summary>
        /// A jagged table of 26 rows by 8 columns, and CopyCalculations copies exactly that shape.
        /// If a source row is shorter, the copy throws and stops at that point.
        /// </summary>
        public double[][] SHAD;
        /// <summary>
        /// Six rows of twelve doubles, copied in that same shape.
        /// </summary>
        public double[][] Bhava;
        /// <summary>
        /// Cleared by ReSetAllCalcFlag. CopyCalculations copies it right after the Bhava table.
        /// </summary>
        internal bool StrengthsCalculated = false;
        /// <summary>
        /// A three-level jagged array of 8 by 10 by 14 shorts. The constructor allocates every
        /// inner array, so all three levels can be indexed without null checks.
        /// </summary>
        public short[][][] PPOS;
        /// <summary>
        /// Ten rows of fourteen ints, jagged, while Trikona and Ekadhipatya below use the same 10
        /// by 14 shape as rectangular arrays.
        /// </summary>
        public int[][] SarvAshtak;
        public int[,] Trikona;
        public int[,] Ekadhipatya;
        /// <summary>
        /// The three pinda arrays hold ten ints each.
        /// </summary>
        public int[] RASHIPINDA;
        public int[] GRAHAPINDA;
        public int[] SHODYAPINDA;
        /// <summary>
        /// Cleared on construction and reset, and copied only after all the ashtakvarga tables
        /// above it have been copied.
        /// </summary>
        public bool AshtakVargaCalcFlag;
        /// <summary>
        /// The Varsh fields hold a second place and moment. The two local/Varsh swap methods move
        /// only the place fields between the sets, never VarshDOB or VarshTOB.
        /// </summary>
        public DtType VarshDOB;
        public TmType VarshTOB;
        public LatLongType VarshLongitude;
        public LatLongType VarshLatitude;
        public LatLongType VarshZone;
        public double VarshTCor;
        public string VarshName = String.Empty;
        public string VarshCountry = String.Empty;
        public string VarshCountryCode = String.Empty;
        public string VarshCity = String.Empty;
        public string VarshState = String.Empty;
        public string VarshDistrict = String.Empty;
        public string VarshStateCode = String.Empty;
        public string VarshTCorString = String.Empty;
        public string VarshCityTimeCorr = String.Empty;
        public string VarshStateTimeCorr = String.Empty;
        public string VarshCountryTimeCorr = String.Empty;
        /// <summary>
        /// Sixteen rows of ten bytes, all allocated by the constructor.
        /// </summary>
        public byte[][] ChartMatrix;
        internal bool ShodashChartsBuilt = false;
        /// <summary>
        /// Each friendship table is 10 by 10. CopyCalculations replaces all four with new arrays
        /// before copying, so any reference to the old tables held elsewhere no longer sees this
        /// instance's values.
        /// </summary>
        public int[][] FriendTemporary;
        public int[][] FriendPermanent;
        public int[][] FriendFiveFold;
        public int[][] ttklk;
        internal bool FriendshipTablesBuilt = false;
        /// <summary>
        /// Melapak and Dosha hold eight entries each, and the Dosha strings start null.
        /// </summary>
        public float[] Melapak;
        public string[] Dosha;
        /// <summary>
        /// MaleArr, FemaleArr and Value hold nine shorts each.
        /// </summary>
        public short[] MaleArr;
        public short[] FemaleArr;
        /// <summary>
        /// No method in this class copies or resets Tr360.
        /// </summary>
        public double Tr360;
        public short[] Value;

        /// <summary>
        /// Allocates every result array at the sizes the Copy methods assume and clears the stage
        /// flags. Input fields, options and the Varsh date and time keep their default values, and
        /// the horary arrays stay null.
        /// </summary>
        public SetClass()
        {
            //CALCULATIONS
            PlanetDegree = new double[13];
            Retro = new byte[13]; ;
            RetroDegree = new double[13];
            PlanetDistance = new double[13];
            PlanetLat = new double[13];
            PlanetSpeed = new double[13];
            Speed = new double[13];
            Rasi = new byte[13];
            Nakshatra = new byte[13];
            Combust = new byte[13];
            NakshatraLord = new byte[13];
            RasiLord = new byte[13];
            SubLord = new byte[13];
            SubSubLord = new byte[13];
            plnZen = new double[13];
            PlanetDegreeCalcFlag = false;
            Cusp = new double[13];
            Cusp0 = new double[13];
            Cusp249 = new double[13];
            PlanetIncusp = new byte[13];
            PlanetIncusp0 = new byte[13];
            PlanetIncusp249 = new byte[13];
            KPNo = 0;
            // Each of the 26 rows gets its own 8-entry array. Without this loop the rows would be
            // null and any access such as SHAD[i][j] would throw.
            SHAD = new double[26][];
            for (int iCounter = 0; iCounter < SHAD.Length; iCounter++)
                SHAD[iCounter] = new double[8];
            Bhava = new double[6][];
            for (int iCounter = 0; iCounter < Bhava.Length; iCounter++)
                Bhava[iCounter] = new double[12];
            StrengthsCalculated = false;
            PPOS = new short[8][][];
            SarvAshtak = new int[10][];
            for (int Counter = 0; Counter < 10; Counter++) SarvAshtak[Counter] = new int[14];
            // PPOS needs two nested passes to reach its 14-entry leaves: first the 10 middle
            // arrays per outer slot, then the shorts.
            for (int Counter = 0; Counter < 8; Counter++) PPOS[Counter] = new short[10][];
            for (int Counter = 0; Counter < 8; Counter++)
                for (int Counter2 = 0; Counter2 < 10; Counter2++) PPOS[Counter][Counter2] = new short[14];
            Trikona = new int[10, 14];
            Ekadhipatya = new int[10, 14];
            RASHIPINDA = new int[10];
            GRAHAPINDA = new int[10];
            SHODYAPINDA = new int[10];
            AshtakVargaCalcFlag = false;
            ChartMatrix = new byte[16][];
            // A byte counter is enough here because the bound is 16.
            for (byte Counter = 0; Counter < 16; Counter++) ChartMatrix[Counter] = new byte[10];
            ShodashChartsBuilt = false;
            FriendFiveFold = new int[10][];
            for (int i = 0; i < FriendFiveFold.Length; i++) FriendFiveFold[i] = new int[10];
            FriendPermanent = new int[10][];
            for (int i = 0; i < FriendPermanent.Length; i++) FriendPermanent[i] = new int[10];
            FriendTemporary = new int[10][];
            for (int i = 0; i < FriendTemporary.Length; i++) FriendTemporary[i] = new int[10];
            ttklk = new int[10][];
            for (int i = 0; i < ttklk.Length; i++) ttklk[i] = new int[10];
            FriendshipTablesBuilt = false;
            Melapak = new float[8];
            Dosha = new string[8];
            MaleArr = new short[9];
            FemaleArr = new short[9];
            Value = new short[9];
            //Initialization
            ForceCalcFlag = false;
            // Ten entries each, matching PlanetMass and the other force arrays.
            ForcePlanetLatitude = new double[10];
            ForcePlanetLongitude = new double[10];
            ForceX = new double[10];
            ForceY = new double[10];
            ForceZ = new double[10];
            ForceR = new double[10];
            ForceTheeta = new double[10];
            ForceDistance = new double[10];
            PlanetMass = new double[10];
        }

        /// <summary>
        /// Copies the person, place, time and Varsh inputs from obj by plain assignment. Calculated
        /// arrays and stage flags are left as they were, so they still describe the earlier inputs
        /// until recomputed or cleared with ReSetAllCalcFlag. obj is passed by ref but never
        /// reassigned. A null obj throws on the first read, and the catch then leaves every field
        /// unchanged.
        /// </summary>
        public void CopyInputVars(ref SetClass obj)
        {
            try
            {
                Name = obj.Name;
                Country = obj.Country;
                CountryCode = obj.CountryCode;
                City = obj.City;
                State = obj.State;
                StateCode = obj.StateCode;
                District = obj.District;
                TCorString = obj.TCorString;

                Sex = obj.Sex;
                DOB = obj.DOB;
                TOB = obj.TOB;
                Latitude = obj.Latitude;
                Longitude = obj.Longitude;
                Zone = obj.Zone;
                TCor = obj.TCor;
                img = obj.img;

                ParentId = obj.ParentId;
                GroupId = obj.GroupId;
                CustId = obj.CustId;
                GroupName = obj.GroupName;
                GroupPathArray = obj.GroupPathArray;

                CountryTimeCorr = obj.CountryTimeCorr;
                CityTimeCorr = obj.CityTimeCorr;
                StateTimeCorr = obj.StateTimeCorr;

                BCFlag = obj.BCFlag;

                // This Varsh block copies the same fields, in the same way, as CopyVarshCity.
                VarshName = obj.VarshName;
                VarshCountry = obj.VarshCountry;
                VarshCountryCode = obj.VarshCountryCode;
                VarshCity = obj.VarshCity;
                VarshState = obj.VarshState;
                VarshStateCode = obj.VarshStateCode;
                VarshDistrict = obj.VarshDistrict;
                VarshTCorString = obj.VarshTCorString;
                VarshCityTimeCorr = obj.VarshCityTimeCorr;
                VarshStateTimeCorr = obj.VarshStateTimeCorr;
                VarshCountryTimeCorr = obj.VarshCountryTimeCorr;
                VarshLongitude = obj.VarshLongitude;
                VarshLatitude = obj.VarshLatitude;
                VarshZone = obj.VarshZone;
                VarshTCor = obj.VarshTCor;
                VarshDOB = obj.VarshDOB;
                VarshTOB = obj.VarshTOB;
            }
            catch (Exception exp)
            {
            }

        }

        /// <summary>
        /// Copies all fifteen fields whose names start with Opt. No stage flag changes, so results
        /// computed under the old options still report as complete.
        /// </summary>
        public void CopyAstroOptions(ref SetClass obj)
        {
            try
            {
                OptCalculationMode = obj.OptCalculationMode;
                OptAshtakVarga = obj.OptAshtakVarga;
                OptSunRise = obj.OptSunRise;
                OptChartStyle = obj.OptChartStyle;
                OptMatchingStyle = obj.OptMatchingStyle;
                OptVarshphalMethod = obj.OptVarshphalMethod;
                OptPredictionYear = obj.OptPredictionYear;
                OptDashaDate = obj.OptDashaDate;
                OptAstPaddhatiType = obj.OptAstPaddhatiType;
                OptCombustionMode = obj.OptCombustionMode;
                OptAshtottariMode = obj.OptAshtottariMode;
                OptCalanderMode = obj.OptCalanderMode;
                OptAstHouse = obj.OptAstHouse;
                OptAstPlanetOrd = obj.OptAstPlanetOrd;
                OptAstRasiOrd = obj.OptAstRasiOrd;

            }
            catch (Exception exp)
            {
            }
        }

        /// <summary>
        /// Copies calculated results from obj into this instance's existing arrays element by
        /// element, so afterwards both instances hold equal values in separate arrays. Each stage
        /// flag is copied after that stage's data. A source array smaller than the constructor's
        /// shape throws, and the catch ends the copy there, with earlier stages already copied.
        /// </summary>
        public void CopyCalculations(ref SetClass obj)
        {
            try
            {
                DayNum = obj.DayNum;
                Dayan = obj.Dayan;
                dLongitude = obj.dLongitude;
                dLatitude = obj.dLatitude;
                dZone = obj.dZone;
                Rlst = obj.Rlst;
                Lmt = obj.Lmt;
                dTCor = obj.dTCor;
                TotCor = obj.TotCor;
                // PLANET 0 TO 12 INITIALIZATION
                for (byte iCounter = 0; iCounter <= 12; iCounter++)
                {
                    PlanetDegree[iCounter] = obj.PlanetDegree[iCounter];
                    Retro[iCounter] = obj.Retro[iCounter];
                    Cusp[iCounter] = obj.Cusp[iCounter];
                    PlanetIncusp[iCounter] = obj.PlanetIncusp[iCounter];
                    RetroDegree[iCounter] = obj.RetroDegree[iCounter];
                    PlanetDistance[iCounter] = obj.PlanetDistance[iCounter];
                    PlanetLat[iCounter] = obj.PlanetLat[iCounter];
                    PlanetSpeed[iCounter] = obj.PlanetSpeed[iCounter];
                    Speed[iCounter] = obj.Speed[iCounter];
                    Rasi[iCounter] = obj.Rasi[iCounter];
                    Nakshatra[iCounter] = obj.Nakshatra[iCounter];
                    Combust[iCounter] = obj.Combust[iCounter];
                    NakshatraLord[iCounter] = obj.NakshatraLord[iCounter];
                    RasiLord[iCounter] = obj.RasiLord[iCounter];
                    SubLord[iCounter] = obj.SubLord[iCounter];
                    SubSubLord[iCounter] = obj.SubSubLord[iCounter];
                    plnZen[iCounter] = obj.plnZen[iCounter];
                    SubSubLord[iCounter] = obj.SubSubLord[iCounter];
                    Cusp[iCounter] = obj.Cusp[iCounter];
                    Cusp0[iCounter] = obj.Cusp0[iCounter];
                    Cusp249[iCounter] = obj.Cusp249[iCounter];
                    PlanetIncusp[iCounter] = obj.PlanetIncusp[iCounter];
                    PlanetIncusp0[iCounter] = obj.PlanetIncusp0[iCounter];
                    PlanetIncusp249[iCounter] = obj.PlanetIncusp249[iCounter];
                    // KPNo is a single value, so setting it on each of the 13 passes gives the
                    // same result as setting it once.
                    KPNo = obj.KPNo;

                }
                PlanetDegreeCalcFlag = obj.PlanetDegreeCalcFlag;
                // SHAD INITIALIZATION
                for (int Counter = 0; Counter < 26; Counter++)
                {
                    for (int Counter1 = 0; Counter1 < 8; Counter1++)
                    {
                        SHAD[Counter][Counter1] = obj.SHAD[Counter][Counter1];
                    }
                }
                // BHAVA INITIALIZATION
                for (int Counter1 = 0; Counter1 < 6; Counter1++)
                    for (int Counter2 = 0; Counter2 < 12; Counter2++)
                        Bhava[Counter1][Counter2] = obj.Bhava[Counter1][Counter2];
                StrengthsCalculated = obj.StrengthsCalculated;
                // SARVASHTAK INITIALIZATION
                for (byte Counter = 0; Counter < 10; Counter++)
                    for (byte Counter1 = 0; Counter1 < 14; Counter1++)
                        SarvAshtak[Counter][Counter1] = obj.SarvAshtak[Counter][Counter1];
                // PPOS INITIALIZATION
                for (byte Counter = 0; Counter < 8; Counter++)
                    for (byte Counter1 = 0; Counter1 < 10; Counter1++)
                        for (byte Counter2 = 0; Counter2 < 14; Counter2++)
                            PPOS[Counter][Counter1][Counter2] = obj.PPOS[Counter][Counter1][Counter2];
                // TRIKONAYA INITIALIZATION
                for (byte Counter = 0; Counter < 10; Counter++)
                    for (byte Counter1 = 0; Counter1 < 14; Counter1++)
                    {
                        Trikona[Counter, Counter1] = obj.Trikona[Counter, Counter1];
                        Ekadhipatya[Counter, Counter1] = obj.Ekadhipatya[Counter, Counter1];
                    }
                // PINDA INITIALIZATION
                for (byte Counter = 0; Counter < 10; Counter++)
                {
                    RASHIPINDA[Counter] = obj.RASHIPINDA[Counter];
                    GRAHAPINDA[Counter] = obj.GRAHAPINDA[Counter];
                    SHODYAPINDA[Counter] = obj.SHODYAPINDA[Counter];
                }
                AshtakVargaCalcFlag = obj.AshtakVargaCalcFlag;
                // MATRIX INITIALIZATION
                for (byte Counter = 0; Counter < 16; Counter++)
                    for (byte Counter1 = 0; Counter1 < 10; Counter1++)
                        ChartMatrix[Counter][Counter1] = obj.ChartMatrix[Counter][Counter1];
                ShodashChartsBuilt = obj.ShodashChartsBuilt;
                // INITILIZATION OF FRIENDSHIP TABLE
                FriendFiveFold = new int[10][];
                // Together with the allocation before it, this loop builds fresh friendship tables
                // rather than reusing the constructor's. The copy below then fills them.
                for (int i = 0; i < FriendFiveFold.Length; i++) FriendFiveFold[i] = new int[10];
                FriendPermanent = new int[10][];
                for (int i = 0; i < FriendPermanent.Length; i++) FriendPermanent[i] = new int[10];
                FriendTemporary = new int[10][];
                for (int i = 0; i < FriendTemporary.Length; i++) FriendTemporary[i] = new int[10];
                ttklk = new int[10][];
                for (int i = 0; i < ttklk.Length; i++) ttklk[i] = new int[10];
                // Inclusive bounds of 9 cover all ten rows and columns.
                for (byte Counter = 0; Counter <= 9; Counter++)
                    for (byte Counter1 = 0; Counter1 <= 9; Counter1++)
                    {
                        FriendFiveFold[Counter][Counter1] = obj.FriendFiveFold[Counter][Counter1];
                        FriendPermanent[Counter][Counter1] = obj.FriendPermanent[Counter][Counter1];
                        FriendTemporary[Counter][Counter1] = obj.FriendTemporary[Counter][Counter1];
                        ttklk[Counter][Counter1] = obj.ttklk[Counter][Counter1];

                    }
                FriendshipTablesBuilt = obj.FriendshipTablesBuilt;
                // MANGLIK DOSHA INITIALIZATION
                for (byte Counter = 0; Counter < 8; Counter++)
                {
                    Melapak[Counter] = obj.Melapak[Counter];
                    // Dosha strings are copied as references, and because strings are immutable
                    // the two instances cannot affect each other through them.
                    Dosha[Counter] = obj.Dosha[Counter];
                }
                // ASHTAKAVARGA INTITILAZIATION
                for (byte Counter = 0; Counter < 9; Counter++)
                {
                    // Nine entries per array, matching the constructor's sizes.
                    MaleArr[Counter] = obj.MaleArr[Counter];
                    FemaleArr[Counter] = obj.FemaleArr[Counter];
                    Value[Counter] = obj.Value[Counter];
                }
            }
            catch (Exception exp)
            {
            }
        }

        /// <summary>
        /// Copies the horary question text and numbers. It then copies the house and planet arrays
        /// only when obj has a HoraryHouse array. If that array is null, this instance's own horary
        /// arrays are left as they were.
        /// </summary>
        public void CopyHoraryData(ref SetClass obj)
        {
            try
            {
                HoraryQuestion = obj.HoraryQuestion;
                HoraryCategory1 = obj.HoraryCategory1;
                HoraryCategoryNo = obj.HoraryCategoryNo;
                HoraryQuestionNo = obj.HoraryQuestionNo;
                // Horary
                if (obj.HoraryHouse != null)
                {
                    // New six-entry arrays are made on each copy, so the instances never share
                    // them. The loop runs to obj.HoraryHouse.Length and reads obj.HoraryPlanet at
                    // the same index, so the source's planet array must be at least as long as its
                    // house array.
                    HoraryHouse = new byte[6];
                    HoraryPlanet = new byte[6];
                    for (byte Counter = 0; Counter < obj.HoraryHouse.Length; Counter++)
                    {
                        HoraryHouse[Counter] = obj.HoraryHouse[Counter];
                        HoraryPlanet[Counter] = obj.HoraryPlanet[Counter];
                    }
                }
                // Horary
            }
            catch (Exception exp)
            {
            }
        }

        /// <summary>
        /// This method resets all the flag.
        /// </summary>
        public void ReSetAllCalcFlag()
        {
            // Clears all six stage flags, ForceCalcFlag included, but leaves the result arrays
            // holding their old values. InitReq and BCFlag are not touched.
            PlanetDegreeCalcFlag = false;
            AshtakVargaCalcFlag = false;
            ShodashChartsBuilt = false;
            FriendshipTablesBuilt = false;
            StrengthsCalculated = false;
            ForceCalcFlag = false;
        }

        /// <summary>
        /// Makes the Varsh place the current one by overwriting Name, the place strings, the
        /// coordinates, the zone and the time correction. DOB and TOB stay as they were. No stage
        /// flag is cleared, so results still describe the old place until reset or recomputed.
        /// </summary>
        public void CopyVarshCityToLocalCity()
        {
            Name = VarshName;
            Country = VarshCountry;
            CountryCode = VarshCountryCode;
            City = VarshCity;
            State = VarshState;
            StateCode = VarshStateCode;
            District = VarshDistrict;
            CityTimeCorr = VarshCityTimeCorr;
            StateTimeCorr = VarshStateTimeCorr;
            CountryTimeCorr = VarshCountryTimeCorr;
            Longitude = VarshLongitude;
            Latitude = VarshLatitude;
            Zone = VarshZone;
            TCor = VarshTCor;
            TCorString = VarshTCorString;

        }

        /// <summary>
        /// Mirrors CopyVarshCityToLocalCity field for field, saving the current place into the
        /// Varsh set. Running one after the other brings back the same values.
        /// </summary>
        public void CopyLocalCityToVarshCity()
        {
            VarshName = Name;
            VarshCountry = Country;
            VarshCountryCode = CountryCode;
            VarshCity = City;
            VarshState = State;
            VarshStateCode = StateCode;
            VarshDistrict = District;
            VarshCityTimeCorr = CityTimeCorr;
            VarshStateTimeCorr = StateTimeCorr;
            VarshCountryTimeCorr = CountryTimeCorr;
            VarshLongitude = Longitude;
            VarshLatitude = Latitude;
            VarshZone = Zone;
            VarshTCor = TCor;
            VarshTCorString = TCorString;
        }

        /// <summary>
        /// Copies the Varsh place together with VarshDOB and VarshTOB from obj. It has no try
        /// block, so a null obj throws to the caller.
        /// </summary>
        public void CopyVarshCity(ref SetClass obj)
        {
            VarshName = obj.VarshName;
            VarshCountry = obj.VarshCountry;
            VarshCountryCode = obj.VarshCountryCode;
            VarshCity = obj.VarshCity;
            VarshState = obj.VarshState;
            VarshStateCode = obj.VarshStateCode;
            VarshDistrict = obj.VarshDistrict;
            VarshTCorString = obj.VarshTCorString;
            VarshCityTimeCorr = obj.VarshCityTimeCorr;
            VarshStateTimeCorr = obj.VarshStateTimeCorr;
            VarshCountryTimeCorr = obj.VarshCountryTimeCorr;
            VarshLongitude = obj.VarshLongitude;
            VarshLatitude = obj.VarshLatitude;
            VarshZone = obj.VarshZone;
            VarshTCor = obj.VarshTCor;
            VarshDOB = obj.VarshDOB;
            VarshTOB = obj.VarshTOB;

        }

    }
}
