/*
 * Builds a 37-entry table of coded strings, and scores a pair of birth charts. For each person,
 * the inputs are parsed into a SetClass and given a time correction picked from a fixed set of
 * labels. That set is copied into the shared GlobalFunction.ActiveSet and run through
 * Astronomy.SetAstroData, and its PlanetDegree plus a separate CalcPlnDegreeSayan result are
 * joined into comma strings. The first person's values must be read out of ActiveSet before the
 * second person replaces it. The four strings, the second person's day count, the table name and
 * the event date then go to Formula, which fills both out values.
 */
using System;
using System.Management;

namespace DallaRa
{
    public partial class ResearchFormula
    {
        /// <summary>
        /// Returns 37 strings: index 0 is "1", and each index i from 1 to 36 joins a prefix, the
        /// literal "12" and a suffix, both chosen from i.
        /// </summary>
        public string[] GetNak36CaseArr()
        {
            string[] _num1to9arr = {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "30",
            "32",
            "34",
            "6 ",
            "8 ",
            "10 ",
            "12 ",
            "14 "
        };
            // Index 0 is used only for slot 0, because the loop's prefix index starts at 1. Index
            // 12 is empty, so slots 34 to 36 have no prefix.
            string[] _num3wise36arr = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "" };

            byte _digit1 = 0;
            byte _digit2 = 0;
            string[] _field = (new string[36 + 1]);
            _field[0] = _num3wise36arr[0];
            for (int i = 1; i <= 36; i++)
            {
                // Groups i in threes: i of 1 to 3 gives 1, 4 to 6 gives 2, and so on up to 34 to
                // 36, which gives 12.
                _digit1 = Convert.ToByte(Math.Floor(((i + 2) / 3f)));
                // The suffix index is i minus floor(3*_digit1/4). For i=36 that is 36-9=27, the
                // last entry of _num1to9arr, so the index stays in range. For i=1 the prefix is
                // "2" and the suffix is "2", giving "2122".
                _digit2 = Convert.ToByte(i - Convert.ToByte(Math.Floor(((_digit1 * 3) / 4f))));

                _field[i] = _num3wise36arr[_digit1] + "12" + _num1to9arr[_digit2];
            }
            return _field;
        }

        /// <summary>
        /// Fills the shared GlobalFunction.ActiveSet once for each person, and only then scores the
        /// pair through Formula.
        /// </summary>
        public void GetResultOnMatchTable(string DOB1, string TOB1, string Latitude1, string Longitude1, string Zone1, string strTCor1, int Sex1,
string DOB2, string TOB2, string Latitude2, string Longitude2, string Zone2, string strTCor2, int Sex2,
string EventDate,
string TableName, out float GrandAvgTotal, out int Probability, ref FormulaTable _formulaTable, System.Data.DataTable dtRuleTable)
        {
            SetClass prnt1 = new SetClass(); ;
            prnt1.Sex = (byte)Sex1;
            prnt1.DOB.StrToDtType(DOB1);
            prnt1.TOB.StrToTmType(TOB1);
            prnt1.Latitude.StrToLatLongType(Latitude1);
            prnt1.Longitude.StrToLatLongType(Longitude1);
            prnt1.Zone.StrToLatLongType(Zone1);

            // Labels are matched exactly and case-sensitively. An unknown or null label falls to
            // default, which sets the same values as "No TCor".
            switch (strTCor1)
            {
                case "0530":
                    prnt1.TCorString = "0530";
                    prnt1.TCor = -1;
                    break;
                case "1030":
                    prnt1.TCorString = "1030";
                    prnt1.TCor = -2;
                    break;
                case "5 Min":
                    prnt1.TCorString = "5 Min";
                    prnt1.TCor = -0.5f;
                    break;
                case "Actual TCor":
                    prnt1.TCorString = "Actual TCor";
                    prnt1.dZone = prnt1.Zone.StrDeg();
                    prnt1.dLongitude = prnt1.Longitude.StrDeg();
                    // Takes zone minus longitude and divides by 15; for example, zone 82.5 and
                    // longitude 77.25 give 0.35.
                    prnt1.TCor = Convert.ToDouble((prnt1.dZone - prnt1.dLongitude) / 15);
                    break;
                case "No TCor":
                    prnt1.TCorString = "No TCor";
                    prnt1.TCor = 0f;
                    break;
                case "1 Hour":
                    prnt1.TCorString = "1 Hour";
                    prnt1.TCor = -1f;
                    break;
                default:
                    prnt1.TCorString = "No TCor";
                    prnt1.TCor = 0f;
                    break;
            }

            // One Astronomy instance serves both people, reading whichever set
            // GlobalFunction.ActiveSet holds at the time.
            Astronomy _astr = new Astronomy();

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = new SetClass();
            GlobalFunction.ActiveSet.CopyInputVars(ref prnt1);
            // Called only once ActiveSet holds this person's inputs, and PlanetDegree is read from
            // ActiveSet right after it.
            _astr.SetAstroData();

            // Captured now because the second person's setup below replaces ActiveSet.
            string Pln1SayCal = String.Join(",", GlobalFunction.ActiveSet.PlanetDegree);

            double Days1 = _astr.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
            // A second list of degrees, computed from the day count with argument 2 and kept apart
            // from PlanetDegree.
            double[] Planet_Sayan1 = _astr.CalcPlnDegreeSayan(Days1, 2);
            string Pln1Sayan = String.Join(",", Planet_Sayan1);


            SetClass prnt2 = new SetClass();
            prnt2.Sex = (byte)Sex2;
            prnt2.DOB.StrToDtType(DOB2);
            prnt2.TOB.StrToTmType(TOB2);
            prnt2.Latitude.StrToLatLongType(Latitude2);
            prnt2.Longitude.StrToLatLongType(Longitude2);
            prnt2.Zone.StrToLatLongType(Zone2);
            switch (strTCor2)
            {
                case "0530":
                    prnt2.TCorString = "0530";
                    prnt2.TCor = -1f;
                    break;
                case "1030":
                    prnt2.TCorString = "1030";
                    prnt2.TCor = -2f;
                    break;
                case "5 Min":
                    prnt2.TCorString = "5 Min";
                    prnt2.TCor = -0.5f;
                    break;
                case "Actual TCor":
                    prnt2.TCorString = "Actual TCor";
                    prnt2.dZone = prnt2.Zone.StrDeg();
                    prnt2.dLongitude = prnt2.Longitude.StrDeg();
                    prnt2.TCor = Convert.ToDouble((prnt2.dZone - prnt2.dLongitude) / 15);
                    break;
                case "No TCor":
                    prnt2.TCorString = "No TCor";
                    prnt2.TCor = 0f;
                    break;
                case "1 Hour":
                    prnt2.TCorString = "1 Hour";
                    prnt2.TCor = -1f;
                    break;
                default:
                    prnt2.TCorString = "No TCor";
                    prnt2.TCor = 0f;
                    break;
            }

            // Replacing ActiveSet drops the first person's set, so only the strings captured above
            // carry the first person forward.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = new SetClass();
            GlobalFunction.ActiveSet.CopyInputVars(ref prnt2);
            _astr.SetAstroData();

            string Pln2SayCal = String.Join(",", GlobalFunction.ActiveSet.PlanetDegree);

            double Days2 = _astr.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
            double[] Planet_Sayan2 = _astr.CalcPlnDegreeSayan(Days2, 2);
            string Pln2Sayan = String.Join(",", Planet_Sayan2);

            // Formula assigns this out value itself, so this starting zero is not what the
            // caller receives.
            GrandAvgTotal = 0;
            // Formula receives both pairs of degree strings but only the second person's day
            // count.
            Formula(Pln1SayCal, Pln1Sayan, Pln2SayCal, Pln2Sayan, Days2, TableName, EventDate, out GrandAvgTotal, out Probability);

        }
    }
}
