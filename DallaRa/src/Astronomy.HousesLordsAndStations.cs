/*
 * Gathers chart calculations on the partial Astronomy class: a moonset search for a date at the
 * active location, an ayanamsa value written into GlobalFunction.ActiveSet.Dayan, house counts on
 * a twelve-sign ring, sign lordship tables, searches for the day a planet's speed changes sign,
 * boundaries of signs and smaller spans, iterative solvers for the day a body reaches a target
 * longitude, and a batch of 13 longitudes for research use. Every longitude taken from
 * GlobalFunction.SwissEph is shifted by CalcAyanamsa plus CalcNutation minus CalcCustomAyanamsa
 * for the same day whenever OptAyanamsaIndex is positive. House positions all go through Mod,
 * counting from slot 0 of a sign array, and Lord_of_House feeds Lord_of_Signs into Mod. Several
 * methods read or write GlobalFunction state shared with the rest of the program, so their results
 * depend on what was set there before the call.
 */
using System;

namespace DallaRa
{
    public partial class Astronomy
    {
        /// <summary>
        /// Finds the moonset hour for MyDate at the active chart location by sampling the Moon's
        /// place three times, half a day apart, then scanning the day hour by hour for a change in
        /// sign of its altitude. Returns the decimal hour of the last setting crossing found, or 0
        /// if none is found or an exception occurs.
        /// </summary>
        public double MoonSetInDouble(DtType MyDate)
        {
            bool zeronext;
            // moonPos rows 1 to 3 hold the three Moon samples, and columns 1 to 3 hold right
            // ascension, declination and distance. Index 0 of either dimension is never read.
            double[,] moonPos = new double[4, 4];
            double twoPi;
            double degToRad;
            double hourStep;
            double latitude;
            double longitude;
            double zoneHours;
            double zoneDays;
            double year;
            double month;
            double day;
            double gregorian;
            double dayInt;
            double dayFrac;
            double julianDay;
            double monthSign;
            double monthOffset;
            double days;
            double centuries;
            double siderealFraction;
            double siderealAngle;
            double meanLongitude;
            double moonAnomaly;
            double argLatitude;
            double elongation;
            double nodeLongitude;
            double sunAnomaly;
            double termW;
            double termU;
            double termV;
            double ratio;
            double rightAscension;
            double declination;
            double distance;
            double zenithAngle;
            double sinLat;
            double cosLat;
            double cosZenith;
            double prevRa;
            double prevDec;
            double fraction;
            double first;
            double second;
            double third;
            double diff1;
            double diff2;
            double ra;
            double dec;
            double startAngle;
            double endAngle;
            double startHourAngle;
            double endHourAngle;
            double midHourAngle;
            double midDec;
            double altitude;
            double midAltitude;
            double quadA;
            double quadB;
            double discriminant;
            double root;
            double hh;
            double mm;
            double ss;
            double eventHourAngle;
            double azimuthY;
            double azimuthX;
            double azimuth;
            int step;
            int hour;
            TmType eventTime;

            // gregorianCorrection stays 0 for years before 1582, where it is multiplied by
            // gregorian 0 anyway. prevAltitude is set at hour 0 before it is first compared.
            // setHour stays 0 when no setting is found.
            double gregorianCorrection = 0;
            double prevAltitude = 0;
            double eventHour = 0;
            double setHour = 0;

            eventTime = new TmType();

            try
            {
                zeronext = false;
                twoPi = 6.283185307179586;
                degToRad = 0.017453292519943295;
                // This is the sidereal angle gained per solar hour: 15 degrees times the
                // sidereal-to-solar rate 1.0027379, in radians. Hour n of the day therefore starts
                // at siderealAngle + n * hourStep.
                hourStep = 15 * degToRad * 1.0027379;
                latitude = GlobalFunction.ActiveSet.Latitude.Min;
                // Minutes are divided by 60, so Deg 10 with Min 30 gives 10.5.
                latitude = GlobalFunction.ActiveSet.Latitude.Deg + latitude / 60;
                // Longitude is built the same way. Because minutes are simply added to degrees,
                // Deg -10 with Min 30 gives -9.5, not -10.5.
                longitude = GlobalFunction.ActiveSet.Longitude.Min;
                longitude = GlobalFunction.ActiveSet.Longitude.Deg + longitude / 60;
                // The zone offset is fixed at -5.5 hours whatever the chart location. It is used
                // below as a fraction of a day, -5.5 / 24 = -0.229.
                zoneHours = -5.5;
                // Longitude becomes a fraction of a full turn: 76.5 degrees gives 0.2125. That
                // fraction is later scaled by 86400 seconds.
                longitude = longitude / 360;
                zoneDays = zoneHours / 24;
                year = MyDate.Year;
                month = MyDate.Month;
                day = MyDate.Day;
                // Dates before 1582 are taken as Julian-calendar dates, judged by the year alone.
                // gregorian then acts as a 0 or 1 multiplier in the day-number sum.
                gregorian = 1;
                if (year < (Double)1582)
                    gregorian = 0;
                dayInt = Math.Floor(day);
                // A whole day number gives dayFrac -0.5. The check after the sum turns that into
                // 0.5 and takes one off julianDay, so the count ends in .5 and marks the start of
                // the civil day.
                dayFrac = day - dayInt - 0.5;
                // The integer Julian day is built from year, month and day with floor divisions.
                // The month-9 sign and offset computed next feed the century correction, which
                // only the Gregorian branch adds.
                julianDay = -Math.Floor(7 * (Math.Floor((month + 9) / 12) + year) / 4);
                if (gregorian != 0)
                {
                    if (month - 9 < 0)
                    {
                        monthSign = -1;
                    }
                    else
                    {
                        if (month - 9 == 0)
                        {
                            monthSign = 0;
                        }
                        else
                        {
                            monthSign = 1;
                        }
                    }
                    monthOffset = Math.Abs(month - 9);
                    gregorianCorrection = Math.Floor(year + monthSign * Math.Floor(monthOffset / 7));
                    gregorianCorrection = -Math.Floor((Math.Floor(gregorianCorrection / 100) + 1) * 3 / 4);
                }
                julianDay = julianDay + Math.Floor(275 * month / 9) + dayInt + gregorian * gregorianCorrection;
                // Adding 1721027, plus 2 for Gregorian dates, plus 367 per year completes the day
                // count. Every term is whole, so julianDay stays integral until dayFrac joins it.
                julianDay = julianDay + 1721027 + 2 * gregorian + 367 * year;
                if (dayFrac < 0)
                {
                    dayFrac = dayFrac + 1;
                    julianDay = julianDay - 1;
                }
                // days counts from Julian day 2451545 (the J2000.0 epoch), and centuries divides
                // that by 36525, the Julian century.
                days = julianDay - 2451545 + dayFrac;
                centuries = days / 36525;
                // Sidereal time at 0h is computed in seconds, as 24110.5 plus 8640184.813 per
                // century.
                siderealFraction = 24110.5 + 8640184.813 * centuries;
                // The zone offset is added at 86636.6 sidereal seconds per solar day, and the
                // longitude at 86400 seconds per turn.
                siderealFraction = siderealFraction + 86636.6 * zoneDays + 86400 * longitude;
                siderealFraction = siderealFraction / 86400;
                // Only the fraction of a sidereal day is kept, then it is turned into an angle in
                // radians.
                siderealFraction = siderealFraction - Math.Floor(siderealFraction);
                siderealAngle = siderealFraction * 360 * degToRad;
                // From here days includes the zone offset, so the three samples below fall at
                // days, days + 0.5 and days + 1 after that shift.
                days = days + zoneDays;
                // Three Moon positions, at the start, middle and end of the day, are all the
                // quadratic interpolation in the hour loop needs.
                for (step = 1; step <= 3; step++)
                {
                    // Each argument is linear in days and measured in revolutions. The whole turns
                    // are dropped and the rest is turned into radians, so large day counts do not
                    // reach Sin and Cos as huge angles.
                    meanLongitude = 0.606434 + 0.03660110129 * days;
                    moonAnomaly = 0.374897 + 0.03629164709 * days;
                    argLatitude = 0.259091 + 0.0367481952 * days;
                    elongation = 0.827362 + 0.03386319198 * days;
                    nodeLongitude = 0.347343 - 0.00014709391 * days;
                    sunAnomaly = 0.993126 + 0.0027377785 * days;
                    meanLongitude = meanLongitude - Math.Floor(meanLongitude);
                    moonAnomaly = moonAnomaly - Math.Floor(moonAnomaly);
                    argLatitude = argLatitude - Math.Floor(argLatitude);
                    elongation = elongation - Math.Floor(elongation);
                    nodeLongitude = nodeLongitude - Math.Floor(nodeLongitude);
                    sunAnomaly = sunAnomaly - Math.Floor(sunAnomaly);
                    meanLongitude = meanLongitude * twoPi;
                    moonAnomaly = moonAnomaly * twoPi;
                    argLatitude = argLatitude * twoPi;
                    elongation = elongation * twoPi;
                    nodeLongitude = nodeLongitude * twoPi;
                    sunAnomaly = sunAnomaly * twoPi;
                    // termW, termU and termV are periodic sums over those arguments. Declination
                    // comes from W over the square root of U, right ascension is an offset from
                    // meanLongitude, and distance comes from the square root of U.
                    termW = 0.39558 * Math.Sin(argLatitude + nodeLongitude);
                    termW = termW + 0.082 * Math.Sin(argLatitude);
                    termW = termW + 0.03257 * Math.Sin(moonAnomaly - argLatitude - nodeLongitude);
                    termW = termW + 0.01092 * Math.Sin(moonAnomaly + argLatitude + nodeLongitude);
                    termW = termW + 0.00666 * Math.Sin(moonAnomaly - argLatitude);
                    termW = termW - 0.00644 * Math.Sin(moonAnomaly + argLatitude - 2 * elongation + nodeLongitude);
                    termW = termW - 0.00331 * Math.Sin(argLatitude - 2 * elongation + nodeLongitude);
                    termW = termW - 0.00304 * Math.Sin(argLatitude - 2 * elongation);
                    termW = termW - 0.0024 * Math.Sin(moonAnomaly - argLatitude - 2 * elongation - nodeLongitude);
                    termW = termW + 0.00226 * Math.Sin(moonAnomaly + argLatitude);
                    termW = termW - 0.00108 * Math.Sin(moonAnomaly + argLatitude - 2 * elongation);
                    termW = termW - 0.00079 * Math.Sin(argLatitude - nodeLongitude);
                    termW = termW + 0.00078 * Math.Sin(argLatitude + 2 * elongation + nodeLongitude);
                    termU = 1 - 0.10828 * Math.Cos(moonAnomaly);
                    termU = termU - 0.0188 * Math.Cos(moonAnomaly - 2 * elongation);
                    termU = termU - 0.01479 * Math.Cos(2 * elongation);
                    termU = termU + 0.00181 * Math.Cos(2 * moonAnomaly - 2 * elongation);
                    termU = termU - 0.00147 * Math.Cos(2 * moonAnomaly);
                    termU = termU - 0.00105 * Math.Cos(2 * elongation - sunAnomaly);
                    termU = termU - 0.00075 * Math.Cos(moonAnomaly - 2 * elongation + sunAnomaly);
                    termV = 0.10478 * Math.Sin(moonAnomaly);
                    termV = termV - 0.04105 * Math.Sin(2 * argLatitude + 2 * nodeLongitude);
                    termV = termV - 0.0213 * Math.Sin(moonAnomaly - 2 * elongation);
                    termV = termV - 0.01779 * Math.Sin(2 * argLatitude + nodeLongitude);
                    termV = termV + 0.01774 * Math.Sin(nodeLongitude);
                    termV = termV + 0.00987 * Math.Sin(2 * elongation);
                    termV = termV - 0.00338 * Math.Sin(moonAnomaly - 2 * argLatitude - 2 * nodeLongitude);
                    termV = termV - 0.00309 * Math.Sin(sunAnomaly);
                    termV = termV - 0.0019 * Math.Sin(2 * argLatitude);
                    termV = termV - 0.00144 * Math.Sin(moonAnomaly + nodeLongitude);
                    termV = termV - 0.00144 * Math.Sin(moonAnomaly - 2 * argLatitude - nodeLongitude);
                    termV = termV - 0.00113 * Math.Sin(moonAnomaly + 2 * argLatitude + 2 * nodeLongitude);
                    termV = termV - 0.00094 * Math.Sin(moonAnomaly - 2 * elongation + sunAnomaly);
                    termV = termV - 0.00092 * Math.Sin(2 * moonAnomaly - 2 * elongation);
                    ratio = termV / Math.Sqrt(termU - termW * termW);
                    // Atan(x / Sqrt(1 - x*x)) equals the arcsine of x. So right ascension is
                    // meanLongitude plus asin(V / sqrt(U - W*W)), and declination below is asin(W
                    // / sqrt(U)).
                    rightAscension = meanLongitude + Math.Atan(ratio / Math.Sqrt(1 - ratio * ratio));
                    ratio = termW / Math.Sqrt(termU);
                    declination = Math.Atan(ratio / Math.Sqrt(1 - ratio * ratio));
                    // Only row 2's distance, the midday sample, is read later, in zenithAngle.
                    distance = 60.40974 * Math.Sqrt(termU);
                    moonPos[step, 1] = rightAscension;
                    moonPos[step, 2] = declination;
                    moonPos[step, 3] = distance;
                    // Advancing half a day makes the next pass sample the middle of the day, then
                    // the end.
                    days = days + 0.5;
                }
                // Right ascension can wrap from near 2pi to near 0 within the day. Adding 2pi
                // keeps the three samples increasing, so the interpolation does not swing
                // backwards round the circle: 6.2 followed by 0.1 becomes 6.2 followed by 6.383.
                if (!(moonPos[2, 1] > moonPos[1, 1]))
                {
                    moonPos[2, 1] = moonPos[2, 1] + twoPi;
                }
                if (!(moonPos[3, 1] > moonPos[2, 1]))
                {
                    moonPos[3, 1] = moonPos[3, 1] + twoPi;
                }
                // The horizon is a zenith distance of 90.567 degrees less 41.685 degrees divided
                // by the midday distance, so the threshold moves with the Moon's distance.
                // cosZenith is subtracted in every altitude value, which puts each event where
                // that value crosses 0.
                zenithAngle = degToRad * (90.567 - 41.685 / moonPos[2, 3]);
                sinLat = Math.Sin(latitude * degToRad);
                cosLat = Math.Cos(latitude * degToRad);
                cosZenith = Math.Cos(zenithAngle);
                prevRa = moonPos[1, 1];
                prevDec = moonPos[1, 2];
                // Each pass covers one hour, from hour to hour + 1. The values for the hour's
                // start come from the previous pass in prevRa, prevDec and prevAltitude.
                for (hour = 0; hour <= 23; hour++)
                {
                    // This is the interpolation parameter at the end of the current hour. Fraction
                    // 0 is the first sample, 0.5 the second and 1 the third.
                    fraction = (hour + 1) / (double)24;
                    first = moonPos[1, 1];
                    second = moonPos[2, 1];
                    third = moonPos[3, 1];
                    diff1 = second - first;
                    diff2 = third - second - diff1;
                    // This is a quadratic through the three samples. At fraction 0.5 it gives
                    // first + diff1 = second, and at 1 it gives first + 2*diff1 + diff2 = third.
                    ra = first + fraction * (2 * diff1 + diff2 * (2 * fraction - 1));
                    first = moonPos[1, 2];
                    second = moonPos[2, 2];
                    third = moonPos[3, 2];
                    diff1 = second - first;
                    diff2 = third - second - diff1;
                    dec = first + fraction * (2 * diff1 + diff2 * (2 * fraction - 1));
                    startAngle = siderealAngle + hour * hourStep;
                    endAngle = startAngle + hourStep;
                    // This keeps the interpolated right ascension from dropping below the previous
                    // hour's value when the samples straddle the wrap point.
                    if (ra < prevRa)
                    {
                        ra = ra + 6.283185307179586;
                    }
                    // Hour angle is the local sidereal angle minus right ascension. It is taken at
                    // the hour's start with the carried values and at its end with the new ones.
                    startHourAngle = startAngle - prevRa;
                    endHourAngle = endAngle - ra;
                    midHourAngle = (endHourAngle + startHourAngle) / 2;
                    midDec = (dec + prevDec) / 2;
                    // Only hour 0 computes the starting altitude. Later hours reuse the end
                    // altitude of the hour before.
                    if (hour <= 0)
                    {
                        prevAltitude = sinLat * Math.Sin(prevDec) + cosLat * Math.Cos(prevDec) * Math.Cos(startHourAngle) - cosZenith;
                    }
                    // sinLat*sin(dec) + cosLat*cos(dec)*cos(H) is the cosine of the zenith
                    // distance. This value is therefore positive when the Moon is above the chosen
                    // horizon and negative below it.
                    altitude = sinLat * Math.Sin(dec) + cosLat * Math.Cos(dec) * Math.Cos(endHourAngle) - cosZenith;
                    // The three tests pass only when the hour's endpoints are not both below, not
                    // both exactly 0 and not both above. A sign change, or one endpoint at exactly
                    // 0 with the other not, goes on to the root search.
                    if (!(prevAltitude < 0) || !(altitude < 0))
                    {
                        if (prevAltitude != 0 || altitude != 0)
                        {
                            if (!(prevAltitude > 0) || !(altitude > 0))
                            {
                                // A third altitude at the hour's midpoint fixes a parabola through
                                // t = 0, 0.5 and 1, with coefficients quadA, quadB and
                                // prevAltitude. At t = 1 it gives quadA + quadB + prevAltitude =
                                // altitude, and at t = 0.5 it gives midAltitude.
                                midAltitude = sinLat * Math.Sin(midDec) + cosLat * Math.Cos(midDec) * Math.Cos(midHourAngle) - cosZenith;
                                quadA = 2 * altitude - 4 * midAltitude + 2 * prevAltitude;
                                quadB = 4 * midAltitude - 3 * prevAltitude - altitude;
                                discriminant = quadB * quadB - 4 * quadA * prevAltitude;
                                // A negative discriminant means the parabola has no real root, and
                                // this hour yields no event.
                                if (!(discriminant < 0))
                                {
                                    discriminant = Math.Sqrt(discriminant);
                                    // A below-to-above change marks a rise. The flag is read and
                                    // cleared a few lines down.
                                    if (prevAltitude < 0 && altitude > 0)
                                    {
                                        zeronext = true;
                                    }
                                    // Root t is the fraction of the hour at which the crossing
                                    // happens. The first root is taken if it lies in 0..1,
                                    // otherwise the other one.
                                    root = (-quadB + discriminant) / (2 * quadA);
                                    if (root > 1 || root < 0)
                                    {
                                        root = (-quadB - discriminant) / (2 * quadA);
                                    }
                                    // This adds 1/120 hour (30 seconds), so flooring into minutes
                                    // below rounds to the nearest minute. Hour 19 with root 0.4
                                    // gives 19.4083, about 19 h 24 min 30 s.
                                    eventHour = hour + root + 0.008333333333333333;
                                    hh = Math.Floor(eventHour);
                                    mm = Math.Floor((eventHour - hh) * 60);
                                    ss = Math.Floor(((eventHour - hh) * 60 - mm) * 60);
                                    // eventTime and setHour, which is returned, receive only
                                    // crossings that are not rises.
                                    if (zeronext)
                                    {
                                        zeronext = false;
                                    }
                                    else
                                    { eventTime.Hour = Convert.ToInt32(hh);
                                      eventTime.Minute = Convert.ToInt32(mm);
                                      eventTime.Second = Convert.ToInt32(ss);
                                      setHour = eventHour; }
                                    eventHourAngle = startHourAngle + root * (endHourAngle - startHourAngle);
                                    azimuthY = -Math.Cos(midDec) * Math.Sin(eventHourAngle);
                                    azimuthX = cosLat * Math.Sin(midDec) - sinLat * Math.Cos(midDec) * Math.Cos(eventHourAngle);
                                    azimuth = Math.Atan(azimuthY / azimuthX) / degToRad;
                                    if (azimuthX < 0)
                                    {
                                        azimuth = azimuth + 180;
                                    }
                                    if (azimuth < 0)
                                    {
                                        azimuth = azimuth + 360;
                                    }
                                    if (azimuth > 360)
                                    {
                                        azimuth = azimuth - 360;
                                    }
                                }
                            }
                        }
                    }
                    // The end of this hour becomes the start of the next, so adjacent hours share
                    // an endpoint.
                    prevRa = ra;
                    prevDec = dec;
                    prevAltitude = altitude;
                }
            }
            catch (Exception ex)
            {
            }

            // On exception, returns whatever setHour had reached.
            return setHour;
        }

        ///
        ///<param name="DayNum">ജൂലിയൻ ദിനം</param> 
        ///<param name="AType">അയനാംശ മൂല്യം</param> 
        ///<returns>അയനാംശ മൂല്യം ഞാൻമൂല്യം</returns>

        public double Ayanamsa(double DayNum, char AType)
        {


            // The result is written into GlobalFunction.ActiveSet.Dayan and that field is
            // returned, so later readers of Dayan see the same value.
            try
            {
                double dn, TimeT, L, D, M, Maa, F, dp, dq, dr, Ds, dt, du, dv, dw;
                // Length / 3 drops any trailing elements that do not make a full triple.
                DtType[] pdl = new DtType[GlobalFunction.AyanamsaEpochs.Length / 3];
                Byte i;

                // AyanamsaEpochs is read as triples of year, month and day, giving one epoch date for each
                // table entry.
                for (i = 0; i < GlobalFunction.AyanamsaEpochs.Length / 3; i++)
                {
                    pdl[i].Year = GlobalFunction.AyanamsaEpochs[i * 3];
                    pdl[i].Month = GlobalFunction.AyanamsaEpochs[i * 3 + 1];
                    pdl[i].Day = GlobalFunction.AyanamsaEpochs[i * 3 + 2];
                }

                // pR, ps1 and ps2 serve only the fallback branch, which is taken when
                // GetAyanamsaIndex gives no positive index.
                int pr = 0;
                DtType pR = new DtType();
                pR.Day = 10; pR.Month = 10; pR.Year = 10;
                double ps1 = 0;
                double ps2 = 0;

                // Any Lmt1 other than 10964 returns 0 at once and leaves Dayan as it was.
                if (GlobalFunction.Lmt1 != 10964)
                {
                    return 0;
                }
                else
                {
                    if (AType == 'L')
                    {
                        // dn counts Julian centuries from DayNum, offset by 1 so DayNum 0 gives 1.
                        // Every 'L' term below is a polynomial in it.
                        dn = DayNum / (double)36525 + 1;
                        TimeT = dn;
                        // Modulo reduces the large linear part to within a turn before the small
                        // terms are added. The M and F lines do the same by subtracting Floor(x /
                        // 360) * 360 directly.
                        dp = Modulo(36000.768925 * dn, 360);
                        L = 279.01334444444444 + dp + 0.0003025 * dn * dn;
                        D = (double)281 + 1.719175 * dn + 1.63 / (double)3600 * dn * dn + 0.012 / (double)3600 * dn * dn * dn;

                        dp = Modulo(481267.88314166665 * TimeT, 360);
                        Maa = 270.0008305555556 + dp - 4.08 / (double)3600 * TimeT * TimeT + 0.0068 / (double)3600 * TimeT * TimeT * TimeT;

                        dp = 4069.0340333333334 * TimeT - Math.Floor(4069.0340333333334 * TimeT / 360) * 360;
                        M = 334.0128888888889 + dp - 0.010325 * TimeT * TimeT - 0.045 / (double)3600 * TimeT * TimeT * TimeT;

                        dp = 1934.1420083333335 * TimeT - Math.Floor(1934.1420083333335 * TimeT / 360) * 360;
                        F = 259.01660833333335 - dp + 7.48 / (double)3600 * TimeT * TimeT + 0.008000001 / (double)3600 * TimeT * TimeT * TimeT;

                        // The arguments go to radians for Sin; 0.0174532925199433 is pi/180.
                        L = 0.0174532925199433 * L;
                        Maa = 0.0174532925199433 * Maa;

                        D = 0.0174532925199433 * D;
                        M = 0.0174532925199433 * M;
                        F = 0.0174532925199433 * F;

                        // This base value in degrees is linear plus quadratic in TimeT. The
                        // periodic series below are in arcseconds and are divided by 3600 before
                        // being added.
                        GlobalFunction.ActiveSet.Dayan = 22.46045833333333 + 1.3960416666666666 * TimeT + 1.11 / (double)3600 * TimeT * TimeT;
                        dp = -(17.2327 + 0.01737 * TimeT) * Math.Sin(F) + 0.2088 * Math.Sin(2 * F);
                        dq = -1.2729 * Math.Sin(2 * L) + 0.1261 * Math.Sin(L - D) - 0.0497 * Math.Sin(3 * L - D);
                        dr = 0.0214 * Math.Sin(L + D) + 0.0124 * Math.Sin(2 * L - F);
                        // Ds sums the series in F, L and D, and dw those in Maa and M. Both are
                        // now in degrees.
                        Ds = (dp + dq + dr) / (double)3600;
                        dt = -0.2037 * Math.Sin(2 * Maa) + 0.0675 * Math.Sin(Maa - M) - 0.0342 * Math.Sin(2 * Maa - F);
                        du = 0.0261 * Math.Sin(3 * Maa - M) + 0.0149 * Math.Sin(Maa + M - 2 * L);
                        dv = 0.0114 * Math.Sin(Maa + M);
                        dw = (dt + du + dv) / (double)3600;

                        GlobalFunction.ActiveSet.Dayan = dw + Ds + GlobalFunction.ActiveSet.Dayan;
                    }
                    else if (AType == '.')
                    {
                        // '.' uses the same linear base as 'L', with its constants rounded, and
                        // leaves out the quadratic and periodic terms.
                        GlobalFunction.ActiveSet.Dayan = 22.46045833 + 1.396041666 * ((DayNum / (double)36525) + 1);
                    }
                    else
                    {
                        // This looks up the table index for AType. Only a positive index reads the
                        // tables, so table entry 0 is never read here.
                        pr = GetAyanamsaIndex(AType);
                        // With rate r and epoch value v, a date 365 days after the epoch gives v +
                        // 365r. Dates before the epoch give a negative day count and extrapolate
                        // backwards.
                        if (pr > 0)
                        {
                            // Table systems are linear in time: the rate AyanamsaDailyRates multiplied by the
                            // days since the epoch pdl, plus the value AyanamsaEpochValues at the epoch.
                            GlobalFunction.ActiveSet.Dayan = (DayNum - MidnightDayNum(pdl[pr])) * GlobalFunction.AyanamsaDailyRates[pr] + GlobalFunction.AyanamsaEpochValues[pr];

                        }
                        else
                        {
                            // With ps1 and ps2 both 0 as set above, this branch gives 0 for any
                            // finite day count.
                            GlobalFunction.ActiveSet.Dayan = ps1 + ((DayNum - MidnightDayNum(pR)) * (ps2 / (double)1314900));

                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // The return is also reached after the catch, so an exception yields whatever Dayan
            // held before.
            return GlobalFunction.ActiveSet.Dayan;


        }  //Calculation of Ayanamsa on a Dayan

        /// <summary>
        /// ഗ്രന്ഥ ജോതിഷത്തിന്റെ ഹൗസുകളെ ഉൾക്കൊള്ളാനുളള സ്ഥാനം
        /// </summary>
        /// <param name="pPlnNo">ഗ്രഹം</param>
        /// <param name="pIncrease">ഹൗസ് സ്ഥാനത്തിന്റെ 1, 12 വീടുകൾ തമ്മിലുള്ള വ്യത്യാസം അർത്ഥമാക്കുന്നത് 1 (അല്ലെങ്കിൽ) 11 വീടുകൾ തമ്മിലുള്ള വ്യത്യാസം 10 ആണ്.</param>
        /// <returns>ഗ്രന്ഥ ജോതിഷത്തിന്റെ ഹൗസുകളെ ഉൾക്കൊള്ളാനുളള സ്ഥാനം</returns>
        public int GetHousePosition(Byte pPlnNo, bool pIncrease)
        {
            // This gives the house of planet pPlnNo counted from the sign in slot 0. Rasi[0] 4
            // with Rasi[pPlnNo] 7 gives 3, or 4 with pIncrease.
            return Mod(GlobalFunction.ActiveSet.Rasi[pPlnNo], GlobalFunction.ActiveSet.Rasi[0], 12, pIncrease);
        }

        /// <summary>
        /// ഗ്രന്ഥ ജോതിഷത്തിന്റെ ഹൗസുകളെ ഉൾക്കൊള്ളാനുളള സ്ഥാനം
        /// </summary>
        /// <param name="pPlnNo">ഗ്രഹം</param>
        /// <param name="pIncrease">ഹൗസ് സ്ഥാനത്തിന്റെ 1, 12 വീടുകൾ തമ്മിലുള്ള വ്യത്യാസം അർത്ഥമാക്കുന്നത് 1 (അല്ലെങ്കിൽ) 11 വീടുകൾ തമ്മിലുള്ള വ്യത്യാസം 10 ആണ്.</param>
        /// <param name="pRasi">വീട് കേന്ദ്രമായിരിക്കും</param>
        /// <returns>ഗ്രന്ഥ ജോതിഷത്തിന്റെ ഹൗസുകളെ ഉൾക്കൊള്ളാനുളള സ്ഥാനം</returns>
        public int GetHousePosition(Byte pPlnNo, byte[] pRasi, bool pIncrease)
        {
            // The count is the same but over a caller-supplied array, so pRasi[0] is the reference
            // and pPlnNo must index inside pRasi.
            return Mod(pRasi[pPlnNo], pRasi[0], 12, pIncrease);
        }

        /// <summary>
        /// With increase false the result lies in 1..number, and equal Forward and Backward give
        /// number, not 0. With increase true it matches Mod. Forward 5, Backward 5, number 12 gives
        /// 12 without increase and 1 with it.
        /// </summary>
        public static int Modwrong(byte Forward, byte Backward, byte number, bool increase)
        {
            if (increase == false)
                return (((Forward - Backward + number) - 1) % number) + 1;
            else
                return ((Forward - Backward + number) % number) + 1;
        }

        /// <summary>
        /// Counts the places from Backward to Forward on a ring of size number. With increase false
        /// the result is 0..number-1, and with increase true it is 1..number. For example, Forward
        /// 3, Backward 11, number 12 gives 4, or 5 with increase. The + number keeps the sum
        /// non-negative only while Forward and Backward are each at most number.
        /// </summary>
        /// <summary>Mod counted from 0 (Research_Control indexes its twelve houses with it).</summary>
        public static int Mod(byte Forward, byte Backward, byte number) { return Mod(Forward, Backward, number, false); }

        /// <summary>
        /// The House helpers pass slot 0 of a sign array as Backward. Forward 1, Backward 12 gives
        /// 1, or 2 with increase.
        /// </summary>
        public static int Mod(byte Forward, byte Backward, byte number, bool increase)
        {

            if (increase == false)
                return (((Forward - Backward + number)) % number);
            else
                return ((Forward - Backward + number) % number) + 1;
        }

        /// <summary>
        /// This returns the signs 1 to 12 ruled by planet number 1 to 7 as a new array on each
        /// call: one sign for 1 and 2, two for the rest. Any other number gives null, which
        /// Lord_of_House tests for.
        /// </summary>
        public int[] Lord_of_Signs(int Planet)
        {

            //1 is Sun, 2 is Moon, 3 is Mars, 4 is Mercury, 5 is Jupiter, 6 is Venus, 7 is Saturn, Otherwise Zero.
            int ipp = Planet;
            switch (ipp)
            {

                case 1:
                    return new int[] { 5 };
                case 2:
                    return new int[] { 4 };
                case 3:
                    return new int[] { 1, 8 };
                case 4:
                    return new int[] { 3, 6 };
                case 5:
                    return new int[] { 9, 12 };
                case 6:
                    return new int[] { 2, 7 };
                case 7:
                    return new int[] { 10, 11 };
                default:
                    return null;
            }
        }

        /// <summary>
        /// This is the inverse of Lord_of_Signs. Each sign 1 to 12 maps back to the planet whose
        /// array holds it, so every valid sign appears in Lord_of_Signs of the planet returned.
        /// </summary>
        public int Lord_of_Planet(int Signs)
        {

            //1 is Leo, 2 is Cancer, 3 is Aries and Scorpio, 4 is Gemini and Virgo, 5 is Sagittarius and Pisces, 6 is Libra and Taurus, 7 is Capricorn and Aquarius, Otherwise Zero.
            int par1 = Signs;
            switch (par1)
            {

                case 5:
                    return 1;
                case 4:
                    return 2;
                case 1:
                case 8:
                    return 3;
                case 3:
                case 6:
                    return 4;
                case 9:
                case 12:
                    return 5;
                case 2:
                case 7:
                    return 6;
                case 10:
                case 11:
                    return 7;
                default:
                    return 0;
            }
        }

        /// <summary>IM function Sign/House of Lord of P1</summary>
        /// <param name="Planet">ഗ്രഹത്തിന് 1 സൂര്യൻ, 2 ചന്ദ്രൻ, 3 ചൊവ്വ, 4 ബുധൻ, 5 വ്യാഴം, 6 ശുക്രൻ, 7 ശനി, മറ്റൊന്ന് പൂജ്യം</param>
        /// <param name="pIncrease">ഒന്നും പന്ത്രണ്ടും വീടുകൾ തമ്മുള്ള വ്യത്യാസം 1 ആണ് (അല്ലങ്കിൽ) ഒന്നും, പതിനോന്നും വീടുകൾ തമ്മുള്ള വ്യത്യാസം 10 ആണ്</param>
        /// <returns>ഹൗസ് സ്ഥാനം</returns>
        public int[] Lord_of_House(int Planet, bool pIncrease)
        {
            // Each ruled sign is counted from slot 0 of ActiveSet.Rasi with Mod. Mars (3) with
            // Rasi[0] 4 has signs 1 and 8, which give 9 and 4, or 10 and 5 with pIncrease.
            int[] pPlunait = Lord_of_Signs(Planet);
            int[] pr = null;

            // An unknown planet number leaves pr null, and null is returned.
            if (pPlunait != null)
            {
                pr = new int[pPlunait.Length];
                for (int i = 0; i < pPlunait.Length; i++)
                {
                    pr[i] = Mod((byte)pPlunait[i], GlobalFunction.ActiveSet.Rasi[0], 12, pIncrease);
                }
            }
            return pr;
        }


        /// <summary>IM function Sign/House of Lord of P1</summary>
        /// <param name="Planet">ഗ്രഹത്തിന് 1 സൂര്യൻ, 2 ചന്ദ്രൻ, 3 ചൊവ്വ, 4 ബുധൻ, 5 വ്യാഴം, 6 ശുക്രൻ, 7 ശനി, മറ്റൊന്ന് പൂജ്യം</param>
        /// <param name="pRasi">വീട് കേന്ദ്രമായിരിക്കും</param>
        /// <param name="pIncrease">ഒന്നും പന്ത്രണ്ടും വീടുകൾ തമ്മുള്ള വ്യത്യാസം 1 ആണ് (അല്ലങ്കിൽ) ഒന്നും, പതിനോന്നും വീടുകൾ തമ്മുള്ള വ്യത്യാസം 10 ആണ്</param>
        /// <returns>ഹൗസ് സ്ഥാനം</returns>

        public int[] Lord_of_House(int Planet, byte[] pRasi, bool pIncrease)
        {


            // This is the overload above, counted from pRasi[0] instead of the active set.
            int[] pPlunait = Lord_of_Signs(Planet);
            int[] pr = null;

            if (pPlunait != null)
            {
                pr = new int[pPlunait.Length];
                for (int i = 0; i < pPlunait.Length; i++)
                {
                    pr[i] = Mod((byte)pPlunait[i], pRasi[0], 12, pIncrease);

                }
            }



            return pr;


        }

        /// <summary>
        /// Finds when a planet's speed changes sign after startDay. It steps forward until the
        /// speeds at the two ends differ in sign, bisects that bracket down to 0.0001 day, then
        /// interpolates the speed to zero. On return, day is that moment, degree the longitude
        /// there, and direction 0 if the speed before the change was negative, else 1.
        /// </summary>
        internal void FindStation(byte planetNo, double startDay, ref byte direction, ref double day, ref double degree)
        {
            int searchMode = 0;
            int finalMode = 1;
            double stepDays = 0;
            double speedLow = 0;
            double degreeMid = 0;
            double speedMid = 0;
            double degreeHigh = 0;
            double speedHigh = 0;
            double dayHigh = 0;
            double dayMid = 0;
            byte planet = planetNo;


            day = startDay;
            // Step sizes in days by planet number: 4 takes 2, 6 takes 5, 8 and 9 take 3, 3 takes
            // 10, all others 20. If two sign changes fall within one step, the scan passes over
            // both.
            if (planet == 4) { stepDays = 2; }
            else if (planet == 6) { stepDays = 5; } else if (planet == 8 || planet == 9) { stepDays = 3; } else if (planet == 3) { stepDays = 10; } else { stepDays = 20; }
            // searchMode is used while bracketing and finalMode only for the last evaluation.
            // speedLow receives the speed at startDay through ref.
            degree = GlobalFunction.SwissEph.CalcPlanetDegreeRetro(day + GlobalFunction.DayOffset, planet, ref speedLow, searchMode, GlobalFunction.OptRahu);
            // With a selected ayanamsa, the longitude is corrected by the same CalcAyanamsa + CalcNutation - CalcCustomAyanamsa
            // terms used at every evaluation in this file.
            if (GlobalFunction.OptAyanamsaIndex > 0)
            {
                degree = degree + CalcAyanamsa(day) + CalcNutation(day) - CalcCustomAyanamsa(day, GlobalFunction.OptAyanamsaIndex);
            }

            speedHigh = speedLow;
            dayHigh = day;
            // A product of 0 or more means no sign change yet, including when either speed is
            // exactly 0. speedLow keeps the start speed, whose sign still matches the speed at day
            // because no change has occurred.
            while (speedLow * speedHigh >= 0)
            {
                day = dayHigh;
                dayHigh = stepDays + day;
                degreeHigh = GlobalFunction.SwissEph.CalcPlanetDegreeRetro(dayHigh + GlobalFunction.DayOffset, planet, ref speedHigh, searchMode, GlobalFunction.OptRahu);
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    degreeHigh = degreeHigh + CalcAyanamsa(dayHigh) + CalcNutation(dayHigh) - CalcCustomAyanamsa(dayHigh, GlobalFunction.OptAyanamsaIndex);
                }
            }

            // Bisection keeps speedLow and speedHigh at opposite ends with opposite signs. The
            // 0.0001 day limit is 8.64 seconds.
            while (dayHigh - day > 0.0001)
            {
                dayMid = (day + dayHigh) / 2;
                degreeMid = GlobalFunction.SwissEph.CalcPlanetDegreeRetro(dayMid + GlobalFunction.DayOffset, planet, ref speedMid, searchMode, GlobalFunction.OptRahu);
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    degreeMid = degreeMid + CalcAyanamsa(dayMid) + CalcNutation(dayMid) - CalcCustomAyanamsa(dayMid, GlobalFunction.OptAyanamsaIndex);
                }

                if (speedLow * speedMid >= 0)
                {
                    day = dayMid;
                    degree = degreeMid;
                    speedLow = speedMid;
                }
                else
                {
                    dayHigh = dayMid;
                    degreeHigh = degreeMid;
                    speedHigh = speedMid;
                }
            }
            if (speedLow < 0) { direction = 0; } else { direction = 1; }
            // This is the linear zero of the speed across the final bracket. Speeds 0.02 and -0.01
            // give ratio 2/3, placing the result two-thirds of the way to dayHigh.
            double ratio = Math.Abs(speedLow) / (Math.Abs(speedLow) + Math.Abs(speedHigh));
            day = day + (dayHigh - day) * ratio;
            // The final longitude uses finalMode, and speedLow is overwritten with the speed at
            // that day.
            degree = GlobalFunction.SwissEph.CalcPlanetDegreeRetro(day + GlobalFunction.DayOffset, planet, ref speedLow, finalMode, GlobalFunction.OptRahu);
            if (GlobalFunction.OptAyanamsaIndex > 0)
            {
                degree = degree + CalcAyanamsa(day) + CalcNutation(day) - CalcCustomAyanamsa(day, GlobalFunction.OptAyanamsaIndex);
            }
        }
        /// <summary>
        /// Runs the same search as FindStation with longer steps: 15 for 4, 30 for 6, 60 for 3 and
        /// 90 for others, while 8 and 9 keep 3. Fewer calls reach a bracket, but sign changes
        /// closer together than one step go unseen.
        /// </summary>
        internal void FindStationLongStep(byte planetNo, double startDay, ref byte direction, ref double day, ref double degree)
        {
            int searchMode = 0;
            int finalMode = 1;
            double stepDays = 0;
            double speedLow = 0;
            double degreeMid = 0;
            double speedMid = 0;
            double degreeHigh = 0;
            double speedHigh = 0;
            double dayHigh = 0;
            double dayMid = 0;
            byte planet = planetNo;



            day = startDay;
            if (planet == 4) { stepDays = 15; }
            else if (planet == 6) { stepDays = 30; } else if (planet == 8 || planet == 9) { stepDays = 3; } else if (planet == 3) { stepDays = 60; } else { stepDays = 90; }


            degree = GlobalFunction.SwissEph.CalcPlanetDegreeRetro(day + GlobalFunction.DayOffset, planet, ref speedLow, searchMode, GlobalFunction.OptRahu);
            if (GlobalFunction.OptAyanamsaIndex > 0)
            {
                degree = degree + CalcAyanamsa(day) + CalcNutation(day) - CalcCustomAyanamsa(day, GlobalFunction.OptAyanamsaIndex);
            }

            speedHigh = speedLow;
            dayHigh = day;
            while (speedLow * speedHigh >= 0)
            {
                day = dayHigh;
                dayHigh = stepDays + day;
                degreeHigh = GlobalFunction.SwissEph.CalcPlanetDegreeRetro(dayHigh + GlobalFunction.DayOffset, planet, ref speedHigh, searchMode, GlobalFunction.OptRahu);
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    degreeHigh = degreeHigh + CalcAyanamsa(dayHigh) + CalcNutation(dayHigh) - CalcCustomAyanamsa(dayHigh, GlobalFunction.OptAyanamsaIndex);
                }

            }

            while (dayHigh - day > 0.0001)
            {
                dayMid = (day + dayHigh) / 2;
                degreeMid = GlobalFunction.SwissEph.CalcPlanetDegreeRetro(dayMid + GlobalFunction.DayOffset, planet, ref speedMid, searchMode, GlobalFunction.OptRahu);
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    degreeMid = degreeMid + CalcAyanamsa(dayMid) + CalcNutation(dayMid) - CalcCustomAyanamsa(dayMid, GlobalFunction.OptAyanamsaIndex);
                }

                if (speedLow * speedMid >= 0)
                {
                    day = dayMid;
                    degree = degreeMid;
                    speedLow = speedMid;
                }
                else
                {
                    dayHigh = dayMid;
                    degreeHigh = degreeMid;
                    speedHigh = speedMid;
                }
            }
            if (speedLow < 0) { direction = 0; } else { direction = 1; }
            double ratio = Math.Abs(speedLow) / (Math.Abs(speedLow) + Math.Abs(speedHigh));
            day = day + (dayHigh - day) * ratio;
            degree = GlobalFunction.SwissEph.CalcPlanetDegreeRetro(day + GlobalFunction.DayOffset, planet, ref speedLow, finalMode, GlobalFunction.OptRahu);
            if (GlobalFunction.OptAyanamsaIndex > 0)
            {
                degree = degree + CalcAyanamsa(day) + CalcNutation(day) - CalcCustomAyanamsa(day, GlobalFunction.OptAyanamsaIndex);
            }
        }

        /// <summary>
        /// Returns a boundary at or below the longitude one degree back. divisionType 0 gives the
        /// 30-degree sign start, 1 the 40/3-degree span start, 2 the later of those two, 3 the
        /// shifted degree as a whole number, and 4 the 10/3-degree part start. Any other type gives
        /// the shifted degree.
        /// </summary>
        internal double DivisionStart(double degree, byte divisionType)
        {
            if (divisionType == 3)
            {
                // Convert.ToInt32 rounds to the nearest integer, with ties to even; it does not
                // truncate.
                degree = Convert.ToInt32(Modulo(degree - 1, 360));
            }
            else
            {
                double shifted = Modulo(degree - 1d, 360d);
                // For degree 45, shifted is 44: 44*3/40 = 3.3 truncates to 3, giving 40, and the
                // sign start is 30, so type 2 gives 40 and type 4 gives 13*10/3 = 43.333. Because
                // of the one-degree shift, degree 40 itself yields 26.667.
                double starBoundary = Modulo((int)(shifted * 3d / 40d) * 40d / 3d, 360d);
                double signBoundary = Modulo((int)(shifted / 30d) * 30d, 360d);
                degree = shifted;
                if (divisionType == 0) { degree = signBoundary; }
                if (divisionType == 1) { degree = starBoundary; }
                if (divisionType == 2)
                {
                    if (starBoundary > signBoundary) { degree = starBoundary; } else { degree = signBoundary; }
                }
                if (divisionType == 4) { degree = Modulo((int)(shifted * 3d / 10d) * 10d / 3d, 360d); }
            }
            return degree;

        }

        /// <summary>
        /// Mirrors DivisionStart: the next boundary above the longitude one degree ahead. Type 2
        /// picks whichever of the next span and sign boundaries comes first.
        /// </summary>
        internal double DivisionEnd(double degree, byte divisionType)
        {
            if (divisionType == 3)
            {
                degree = Convert.ToInt32(Modulo(degree + 1d, 360));
            }
            else
            {
                double shifted = Modulo(degree + 1d, 360d);
                // For degree 45, shifted is 46: the span boundary is (3+1)*40/3 = 53.333 and the
                // sign boundary 60. Type 2 sees a negative difference and returns 53.333, and type
                // 4 gives (13+1)*10/3 = 46.667.
                double starBoundary = Modulo(((int)(shifted * 3d / 40d) + 1) * 40d / 3d, 360d);
                double signBoundary = Modulo(((int)(shifted / 30d) + 1) * 30d, 360d);
                degree = shifted;
                if (divisionType == 0) { degree = signBoundary; }
                if (divisionType == 1) { degree = starBoundary; }
                if (divisionType == 2)
                {
                    degree = starBoundary - signBoundary;
                    if (degree < 0 || degree > 180) { degree = starBoundary; } else { degree = signBoundary; }
                }
                if (divisionType == 4) { degree = Modulo(((int)(shifted * 3d / 10d) + 1) * 10d / 3d, 360d); }

            }
            return degree;
        }

        /// <summary>
        /// Iterates toward the day a body's longitude equals targetLongitude, starting from
        /// resultDay with longitude1 as the longitude there. Each pass divides the remaining arc by
        /// a rate in degrees per day and moves resultDay by the result. It then re-evaluates, for
        /// at most 9 passes or until a step is under 0.00001 day.
        /// </summary>
        internal void RefineTransitTime(double date1, double longitude1, double date2, double longitude2, ref double resultDay, double targetLongitude, byte planet)
        {
            // Planet (0 Aya, 1 Sun, 2 Mon, 3 Mar, 4 Mer, 5 Jup, 6 Ven, 7 Sat, 8 Rahu, 9 Ketu)
            // Date1, Date2 (Time Limits)
            // Sphuta Initial Longitude
            // DayY (Actual Time)
            Astronomy calc = new Astronomy();
            double delta_t = 0;
            double FD = 0;
            Int16 fp;
            double deta = 0;
            double fc;

            // Bodies 0 to 2 and the nodes use fixed starting rates and do not reset resultDay, so
            // the caller's resultDay must already match longitude1. Other bodies start at date1
            // with a rate taken from the two samples.
            if (planet < 3)
            {
                if (planet == 1) { deta = 1; }
                if (planet == 2) { deta = 13; }
                if (planet == 0) { deta = 360; }
            }
            else if (planet == 8 || planet == 9)
            {
                deta = -0.053; // Average movement per day
            }
            else
            {
                resultDay = date1;
                // The rate takes the shorter way round: 350 at date1 and 10 two days later give
                // (10 - 350 + 360) / 2 = 10 degrees per day.
                if (Math.Abs(longitude2 - longitude1) < 180)
                {
                    deta = (longitude2 - longitude1) / (date2 - date1);
                }
                else if (longitude2 - longitude1 > 180)
                {
                    deta = (longitude2 - longitude1 - 360) / (date2 - date1);
                }
                else
                {
                    deta = (longitude2 - longitude1 + 360) / (date2 - date1);
                }
                // Over long sample spans, the averaged rate for 3 and 6 is replaced by a fixed 0.5
                // and 1 degree per day.
                if (planet == 3 && date2 - date1 > 90) { deta = 0.5; }
                if (planet == 6 && date2 - date1 > 60) { deta = 1; }
            }

            for (fp = 1; fp < 10; fp++)
            {
                // The arc still to go is folded toward -180..180, so the step takes the shorter
                // direction: target 5 with longitude1 355 gives 10, not -350.
                fc = targetLongitude - longitude1;
                if (fc > 180)
                {
                    fc = fc - 360;
                }
                else if (fc < -180) { fc = fc + 360; }
                // At 1 degree per day, 5 degrees to go moves resultDay by 5 days.
                delta_t = fc / deta;
                if (!(Math.Abs(delta_t) > 0.00001)) { break; }
                resultDay = resultDay + delta_t;

                // Body 0 is re-evaluated with CalcAscendant and keeps its starting rate. Other
                // bodies get a new longitude and their speed FD.
                if (planet == 0) { longitude1 = calc.CalcAscendant(resultDay); }
                else
                {
                    longitude1 = GlobalFunction.SwissEph.CalcPlanetDegreeRetro(resultDay + GlobalFunction.DayOffset, planet, ref FD, 1, GlobalFunction.OptRahu);
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                    {
                        longitude1 = longitude1 + CalcAyanamsa(resultDay) + CalcNutation(resultDay) - CalcCustomAyanamsa(resultDay, GlobalFunction.OptAyanamsaIndex);

                    }
                    // The rate becomes the mean of the old rate and the latest speed, while the
                    // nodes keep -0.053.
                    if (planet == 8 || planet == 9) { deta = -0.053; } else { deta = (deta + FD) / 2; }

                }

            }
        }

        /// <summary>
        /// Runs the same iteration as RefineTransitTime, with two differences. The nodes use the
        /// fixed -0.053 rate only when OptRahu is false and otherwise take the two-sample rate. A
        /// pass whose remaining arc exceeds prev_delta doubles the rate and undoes the previous
        /// step before stepping again.
        /// </summary>
        internal void RefineTransitTimeDamped(double date1, double longitude1, double date2, double longitude2, ref double resultDay, double targetLongitude, byte planet)
        {
            Astronomy calc = new Astronomy();
            double delta_t = 0;
            double FD = 0;
            Int16 fp;
            double deta = 0;
            double fc = 0;
            // prev_delta starts at 1000 and is updated only in the fixed-rate node branch. For all
            // other bodies, the test below compares against 1000.
            double prev_delta = 1000;
            if (planet < 3)
            {
                if (planet == 1) { deta = 1; }
                if (planet == 2) { deta = 13; }
                if (planet == 0) { deta = 360; }
            }
            else if ((planet == 8 || planet == 9) && GlobalFunction.OptRahu == false)
            {
                deta = -0.053; // Average movement per day
            }
            else
            {
                resultDay = date1;
                if (Math.Abs(longitude2 - longitude1) < 180)
                {
                    deta = (longitude2 - longitude1) / (date2 - date1);
                }
                else if (longitude2 - longitude1 > 180)
                {
                    deta = (longitude2 - longitude1 - 360) / (date2 - date1);
                }
                else
                {
                    deta = (longitude2 - longitude1 + 360) / (date2 - date1);
                }
                if (planet == 3 && date2 - date1 > 90) { deta = 0.5; }
                if (planet == 6 && date2 - date1 > 60) { deta = 1; }
            }


            for (fp = 1; fp < 10; fp++)
            {
                fc = targetLongitude - longitude1;
                if (fc > 180)
                {
                    fc = fc - 360;
                }
                else if (fc < -180) { fc = fc + 360; }
                // The arc grew since the last node pass, so the previous step is taken back and
                // the next one is halved by doubling the rate.
                if (System.Math.Abs(prev_delta) < System.Math.Abs(fc))
                {
                    deta *= 2; resultDay = resultDay - delta_t;
                }
                delta_t = fc / deta;
                if (!(Math.Abs(delta_t) > 0.00001)) { break; }
                resultDay = resultDay + delta_t;

                if (planet == 0) { longitude1 = calc.CalcAscendant(resultDay); }
                else
                {
                    longitude1 = GlobalFunction.SwissEph.CalcPlanetDegreeRetro(resultDay + GlobalFunction.DayOffset, planet, ref FD, 1, GlobalFunction.OptRahu);
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                    {
                        longitude1 = longitude1 + CalcAyanamsa(resultDay) + CalcNutation(resultDay) - CalcCustomAyanamsa(resultDay, GlobalFunction.OptAyanamsaIndex);
                    }
                    if ((planet == 8 || planet == 9) && GlobalFunction.OptRahu == false) { deta = -0.053; prev_delta = fc; } else { deta = (deta + FD) / 2; }

                }
            }
        }


        /// <summary>To Mod 12 calculation ராசிகள் கணக்கிடுவதற்கான சூத்திரம் (அடிப்படை 12 ராசிகள்)</summary>
        public static int MOD12(int Dx)
        {
            // C# % keeps the sign of Dx, so Ans lies in -11..11 here. Zero and negatives then move
            // up by 12, giving 1..12: 24 gives 12, -1 gives 11, 13 gives 1.
            int Ans = Dx % 12;

            if (Ans <= 0) { Ans = Ans + 12; }
            return Ans;
        }


        /// <summary>To Mod Dx Dy Dx Dy suthram kanakkukootal</summary>

        public static int MOD12(int Dx, int Dy)
        {
            // Floor division keeps the result in 1..Dy for positive Dy: Dx 14 gives 3, Dx -1 gives
            // 12, Dx 12 gives 1 (with Dy 12). So unlike MOD12(int), a multiple of Dy maps to 1. Dy
            // 0 throws DivideByZeroException from the decimal division.
            return Dx - (int)Math.Floor((decimal)Dx / Convert.ToDecimal(Dy)) * Dy + 1;
        }

        /// <summary>ഗവേണത്തിനായി ഗ്രഹണ കോൾ</summary>
        /// <param name="MyDayNum">എനിക്ക് ദിവസം</param>
        /// <param name="MyPlanetDeg">ഗ്രഹ ഡിഗ്രീ മൂല്യങ്ങൾ മുഴുവൻ റിട്ടേൺ</param>
        /// <param name="MyPlanetRasi">ഗ്രഹ ഭാഗങ്ങൾ റിട്ടേൺ</param>
        public void CallPlanetDegreeCalcForResearch(double MyDayNum, out double[] MyPlanetDeg, out byte[] MyPlanetRasi)
        {
            // Fills 13 longitudes and their signs for MyDayNum. Slot 0 comes from CalcAscendant(day), and
            // the others from the planet routine.
            MyPlanetDeg = new double[13];
            MyPlanetRasi = new byte [13];
            // One four-element buffer is passed by ref to every PlanetPosition call, so any call
            // may overwrite what the previous one left there.
            double[] ResWeekDeg = new double[4];
            InitCombust();
            for (int ix = 0; ix < 13; ix++)
            {
                if (ix == 0)
                {
                    MyPlanetDeg[0] = this.CalcAscendant(MyDayNum);
                    // Slot 0 gets the ayanamsa shift but, unlike the other slots, is not passed
                    // through Modulo.
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                    {
                        MyPlanetDeg[0] = MyPlanetDeg[0] + this.CalcAyanamsa(MyDayNum) + this.CalcNutation(MyDayNum) - this.CalcCustomAyanamsa(MyDayNum, GlobalFunction.OptAyanamsaIndex);
                    }
                }
                else
                {
                    // Slots 8 and 9 are a pair. Slot 8 is body 8 when OptRahu is true and body 9
                    // otherwise, and slot 9 is that same position minus 180 degrees, so the two
                    // stay opposite after the shared shift.
                    if (ix == 8 || ix == 9)
                    {
                        if (GlobalFunction.OptRahu)
                        {
                            if (ix == 8)
                            {
                                MyPlanetDeg[ix] = this.PlanetPosition((byte)8, MyDayNum, ref ResWeekDeg);
                            }
                            else
                            {
                                MyPlanetDeg[ix] = Astronomy.Modulo(this.PlanetPosition((byte)8, MyDayNum, ref ResWeekDeg) - 180, 360);
                            }
                        }
                        else
                        {
                            if (ix == 8)
                            {
                                MyPlanetDeg[ix] = this.PlanetPosition((byte)9, MyDayNum, ref ResWeekDeg);
                            }
                            else
                            {
                                MyPlanetDeg[ix] = Astronomy.Modulo(this.PlanetPosition((byte)9, MyDayNum, ref ResWeekDeg) - 180, 360);
                            }
                        }
                    }
                    else
                    {
                        MyPlanetDeg[ix] = this.PlanetPosition((byte)ix, MyDayNum, ref ResWeekDeg);
                    }
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                    {
                        MyPlanetDeg[ix] = MyPlanetDeg[ix] + this.CalcAyanamsa(MyDayNum) + this.CalcNutation(MyDayNum) - this.CalcCustomAyanamsa(MyDayNum, GlobalFunction.OptAyanamsaIndex);
                    }
                    // After the shift, every slot from 1 to 12 is folded into a full turn.
                    MyPlanetDeg[ix] = Astronomy.Modulo(MyPlanetDeg[ix], 360);
                }
            }
            for (int ix = 0; ix < 13; ix++)
            {
                // The sign number comes from 30-degree parts: 0 to 29.99 gives 1, 45 gives 2,
                // 359.5 gives 12.
                MyPlanetRasi[ix] = (byte)(Math.Floor(MyPlanetDeg[ix] / 30.0) + 1);
            }
        }

    }
}
