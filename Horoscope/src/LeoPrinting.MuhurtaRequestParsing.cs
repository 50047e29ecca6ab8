/*
 * Turns one comma-separated muhurta request line into the control's working state: a location set,
 * a start and end date, two time labels and a series of numeric options. The location set is then
 * published to DallaRa.GlobalFunction.ActiveSet before astronomy data is set up and the muhurta
 * process reads the same raw line. Last, dateMode is set and FillDatesForPanch runs, so a caller
 * needs only this one method to load a request.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Media;
using System.Windows.Threading;

using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Drawing;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        void ParseInputSet(string line)
        {
            string[] MuToTimeString = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuToTime"), ref LanguageResources);
            string[] MuFromTimeString = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuFromTime"), ref LanguageResources);
            
            // The first field, up to the first comma, is read as a number. A line with no comma
            // makes IndexOf return -1, and Substring then throws.
            int MuhurtaNumber = Convert.ToInt32(line.Substring(0, line.IndexOf(",")));

            DallaRa.TmType TmBlank = new DallaRa.TmType();
            TmBlank.Hour = 12; TmBlank.Minute = 0; TmBlank.Second = 0;

            DallaRa.GlobalFunction.Lmt = 12964;
            DallaRa.GlobalFunction.Lmt1 = DallaRa.GlobalFunction.Lmt - 2000;
            string str = line.Substring(line.IndexOf(",") + 1);

            // The fields after the first comma are indexed from zero: 0 is the category, 1 the
            // subindex, 2 to 4 latitude, longitude and zone, 5 TCor, 6 and 7 the start and end
            // dates, 8 and 9 time-label indexes, 10 to 17 options, and 18 an optional location
            // string.
            string[] strHeading = str.Split(',');
            CategoryIndex = Convert.ToInt32(strHeading[0]);
            subIndex = Convert.ToInt32(strHeading[1]);

            string[] strTemp;

            activeSet = new DallaRa.SetClass();
            string latitude = strHeading[2];
            // Each coordinate has the form deg:min:secD, where the final character is the
            // direction. For example, "12:58:30N" gives Deg 12, Min 58, Sec 30 and Direction 'N'.
            strTemp = latitude.Split(':');
            activeSet.Latitude.Deg = Convert.ToInt32(strTemp[0]);
            activeSet.Latitude.Min = Convert.ToInt32(strTemp[1]);
            activeSet.Latitude.Sec = Convert.ToInt32(strTemp[2].Substring(0, strTemp[2].Length - 1));
            activeSet.Latitude.Direction = Convert.ToChar(strTemp[2].Substring(strTemp[2].Length - 1, 1));

            string longitude = strHeading[3];
            strTemp = longitude.Split(':');
            activeSet.Longitude.Deg = Convert.ToInt32(strTemp[0]);
            activeSet.Longitude.Min = Convert.ToInt32(strTemp[1]);
            activeSet.Longitude.Sec = Convert.ToInt32(strTemp[2].Substring(0, strTemp[2].Length - 1));
            activeSet.Longitude.Direction = Convert.ToChar(strTemp[2].Substring(strTemp[2].Length - 1, 1));

            string zone = strHeading[4];
            strTemp = zone.Split(':');
            activeSet.Zone.Deg = Convert.ToInt32(strTemp[0]);
            activeSet.Zone.Min = Convert.ToInt32(strTemp[1]);
            activeSet.Zone.Sec = Convert.ToInt32(strTemp[2].Substring(0, strTemp[2].Length - 1));
            activeSet.Zone.Direction = Convert.ToChar(strTemp[2].Substring(strTemp[2].Length - 1, 1));

            activeSet.TCor = Convert.ToDouble(strHeading[5]);

            StartDate.StrToDtType(strHeading[6]);
            EndDate.StrToDtType(strHeading[7]);

            // Fields 8 and 9 are indexes into the segment arrays expanded from the language
            // resources. An index outside an array throws.
            alac = MuFromTimeString[Convert.ToInt32(strHeading[8])];
            alad = MuToTimeString[Convert.ToInt32(strHeading[9])];

            // The set's date comes from the start-date field, and its time comes from the default
            // time text instead of the request.
            activeSet.DOB.StrToDtType(strHeading[6]);
            activeSet.TOB.StrToTmType(GlobalState.DefaultTimeText);
            alae = Convert.ToSByte(strHeading[10]);
            alag = Convert.ToSByte(strHeading[11]);
            akur.Sex = Convert.ToByte(strHeading[12]);
            alaf = Convert.ToSByte(strHeading[13]);
            alah = Convert.ToSByte(strHeading[14]);
            akut.Sex = Convert.ToByte(strHeading[15]);
            alai = Convert.ToInt32(strHeading[16]);
            alaj = Convert.ToInt32(strHeading[17]);

            Country = new CityDB.Country(15026574);
            SelectedState = new CityDB.StateCode();

            string zTimeZone;
            string newString;
            // Field 18 is present only on longer lines. It splits on '#' into country, state,
            // city, district and TCor text, so it needs at least five parts.
            if (strHeading.Length > 18)
            {
                newString = strHeading[18];
                strTemp = newString.Split('#');
                activeSet.CountryCode = strTemp[0];
                activeSet.State = strTemp[1];
                activeSet.City = strTemp[2];
                activeSet.District = strTemp[3];
                activeSet.TCorString = strTemp[4];

                zTimeZone = Country.GetZoneOnCountryCode(strTemp[0]);


                // The raw latitude and longitude text from fields 2 and 3 is passed on, together
                // with the zone looked up from the country code.
                ApplyStateData(activeSet.CountryCode, strHeading[2], strHeading[3], zTimeZone, activeSet.City, activeSet.State, activeSet.TCorString);

            }
            muhurtaProcess = new DallaRa.MuhurtaProcess();

            DallaRa.GlobalFunction.GetConnectionForMuhurta();

            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = activeSet;

            // The Astronomy instance is created once and kept for later calls. SetAstroData runs
            // on every call.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            Astronomy.SetAstroData();
            // The full original line, including the leading number, is passed to the muhurta
            // process.
            MuhurtaResult = muhurtaProcess.InitializeMuhurtaInputVariables(line);

            dateMode = 1;
            FillDatesForPanch();
        
        }
    }
}
