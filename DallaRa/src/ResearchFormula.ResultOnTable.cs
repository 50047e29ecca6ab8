/*
 * Turns string birth details into a set, picks a time correction from its label and copies the set
 * into the shared GlobalFunction.ActiveSet. From that set it takes two comma-joined planet degree
 * lists, one read after SetAstroData and one computed as sayan degrees for the same birth moment,
 * and passes them with the Julian day to ExecuteFormulas for scoring.
 */
using System;
using System.Linq;
using System.Data;

namespace DallaRa
{
    public partial class ResearchFormula
    {

        /// <summary>
        /// Builds one natal chart and scores it against the rule table for the event date; both out
        /// values come only from ExecuteFormulas.
        /// </summary>
        public void GetResultOnTable(string DOB, string TOB, string Latitude, string Longitude, string Zone, string strTCor, int Sex, int SubGroupNo, string EventDate, string TableName, out float GrandAvgTotal, out int Probability, ref DallaRa.FormulaTable _formulaTable, System.Data.DataTable dtRuleTable)
        {
            SetClass objSetClass = new SetClass();

            objSetClass.Sex = (Byte)Sex;
            objSetClass.DOB.StrToDtType(DOB);
            objSetClass.TOB.StrToTmType(TOB);
            objSetClass.Latitude.StrToLatLongType(Latitude);
            objSetClass.Longitude.StrToLatLongType(Longitude);
            objSetClass.Zone.StrToLatLongType(Zone);

            // The label sets TCor: "Real Time" and "Custom Time" both give -1, and any unknown
            // label falls back to Sidereal Time with 0.
            switch (strTCor)
            {
                case "Real Time":
                    objSetClass.TCorString = "Real Time";
                    objSetClass.TCor = -1;
                    break;
                case "Shadow Time":
                    objSetClass.TCorString = "Shadow Time";
                    objSetClass.TCor = -2;
                    break;
                case "Daylight Time":
                    objSetClass.TCorString = "Daylight Time";
                    objSetClass.TCor = -0.5;
                    break;
                case "Standard Time":
                    objSetClass.TCorString = "Standard Time";
                    objSetClass.dZone = objSetClass.Zone.StrDeg();
                    objSetClass.dLongitude = objSetClass.Longitude.StrDeg();
                    // The degree gap is turned into hours at 15 degrees per hour, e.g. zone 82.5
                    // and longitude 77.5 give (82.5 - 77.5) / 15 ≈ 0.333.
                    objSetClass.TCor = (objSetClass.dZone - objSetClass.dLongitude) / 15;
                    break;
                case "Sidereal Time":
                    objSetClass.TCorString = "Sidereal Time";
                    objSetClass.TCor = 0;
                    break;
                case "Custom Time":
                    objSetClass.TCorString = "Custom Time";
                    objSetClass.TCor = -1;
                    break;
                default:
                    objSetClass.TCorString = "Sidereal Time";
                    objSetClass.TCor = 0;
                    break;
            }


            Astronomy objAstroclass = new Astronomy();
            GlobalFunction.ActiveSet = null;
            // ActiveSet is static shared state, so it is replaced and filled before SetAstroData
            // runs; PlanetDegree is then read from it.
            GlobalFunction.ActiveSet = new SetClass();

            GlobalFunction.ActiveSet.CopyInputVars(ref  objSetClass);
            objAstroclass.SetAstroData();

            string SourcePeopleDegree = string.Join(",", GlobalFunction.ActiveSet.PlanetDegree);

            // The Julian day comes from the copied DOB and TOB, so the sayan degrees below
            // describe the same moment as the source list.
            double DateJulian = objAstroclass.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
            double[] PlanetSayanDegrees = objAstroclass.CalcPlnDegreeSayan(DateJulian, 2);
            string DestPeopleDegree = string.Join(",", PlanetSayanDegrees);


            GrandAvgTotal = 0;

            // Both out values are assigned only by this call.
            ExecuteFormulas(SourcePeopleDegree, DestPeopleDegree, DateJulian, dtRuleTable, EventDate, SubGroupNo, out GrandAvgTotal, out Probability, ref _formulaTable);



        }
    }
}
