/*
 * Finds the times on a given date when the Moon crosses a horizon threshold, using two methods
 * that share the same pipeline. Each turns the date into a day count from the J2000 epoch and
 * derives local sidereal time at the start of the day. It then evaluates a short trigonometric
 * series for the Moon's right ascension, declination and distance at three instants half a day
 * apart. Next it steps through 24 hours, interpolating position and altitude, and where the
 * altitude changes sign within an hour it fits a quadratic through the hour's start, middle and
 * end altitudes to find the crossing. CalculateSunTimes takes coordinates as arguments and writes
 * both upward and downward crossings into ref strings, while MoonSet reads coordinates from
 * GlobalFunction.ActiveSet and returns only the downward crossing as a TmType; both use a fixed
 * -5.5 hour zone and swallow any exception.
 */
using System;

namespace DallaRa
{
    public partial class Astronomy
    {
        // Moon Rise and Set
        internal void CalculateSunTimes(LatLongType latitude, LatLongType longitude, DtType date, ref string riseTime, ref string setTime)
        {
            // isRise marks that the crossing just found goes from below the threshold to above it;
            // it is cleared again once that rise has been stored.
            bool isRise;
            // Rows 1 to 3 hold the three lunar samples, and columns 1 to 3 hold right ascension,
            // declination and distance.
            double[,] moonData = new double[4, 4];
            // Stays 0 for years before 1582, where it is also multiplied by the zero gregorian
            // flag, so it adds nothing to the day count.
            double centuryCorrection = 0;
            // Altitude at the start of the current hour; it is seeded at hour 0 and afterwards
            // carried over from each hour's end.
            double prevAltitude = 0;
            try
            {
                // Both outputs start from the same value returned by HouseSystemCodes.ahw and keep
                // it when no crossing of that kind is found or an exception stops the method
                // early.
                riseTime = HouseSystemCodes.ahw(340676661);
                setTime = HouseSystemCodes.ahw(340676661);
                isRise = false;
                double twoPi = 6.283185307179586;
                double radConv = 0.017453292519943295;
                // Radians of sidereal rotation per solar hour: 15 degrees per hour scaled by
                // 1.0027379, used to advance local sidereal time hour by hour.
                double minuteFactor = 15 * radConv * 1.0027379;
                // Minutes are divided by 60, so Deg 28 with Min 36 gives 28.6.
                double latitudeValue = latitude.Min;
                latitudeValue = latitude.Deg + latitudeValue / 60;
                double longitudeValue = longitude.Min;
                longitudeValue = longitude.Deg + longitudeValue / 60;
                // The time zone is fixed here rather than taken from the inputs; as a day fraction
                // it becomes -5.5/24, about -0.229.
                double timeZoneValue = -5.5;
                // Longitude becomes a fraction of a full turn, so 90 degrees gives 0.25, which the
                // 86400 factor below turns into seconds of sidereal time.
                longitudeValue /= 360;
                double timeZoneFraction = timeZoneValue / 24;
                double year = date.Year;
                double month = date.Month;
                double day = date.Day;
                double gregorian = 1;
                // Only the year is tested, so every date in 1582 or later gets the Gregorian
                // century correction, whatever its month or day.
                if (year < 1582)
                {
                    gregorian = 0;
                }
                double dayFloored = Math.Floor(day);
                // The offset is measured from noon because the day count built below runs from
                // noon; a whole day number gives -0.5, which the check after the count turns into
                // 0.5 of the previous day.
                double dayFraction = day - dayFloored - 0.5;
                // Worked example for 1 January 2000: this term is -floor(7*(0+2000)/4) = -3500.
                // Adding floor(275/9) = 30, day 1 and the century term -15 gives -3484, and the
                // constants bring this to 2451545. The negative fraction then yields 2451544 with
                // fraction 0.5, so daysSinceEpoch is -0.5.
                double julianDay = -Math.Floor(7 * (Math.Floor((month + 9) / 12) + year) / 4);
                if (gregorian != 0)
                {
                    double signValue;
                    // With floor(|month-9|/7), only January and February count toward the previous
                    // year: month 1 in 2000 gives 2000 - floor(8/7) = 1999, while March gives
                    // floor(6/7) = 0 and keeps the year.
                    if (month - 9 < 0)
                    {
                        signValue = -1;
                    }
                    else if (month - 9 == 0)
                    {
                        signValue = 0;
                    }
                    else
                    {
                        signValue = 1;
                    }
                    double monthDiff = Math.Abs(month - 9);
                    centuryCorrection = Math.Floor(year + signValue * Math.Floor(monthDiff / 7));
                    // Century correction: for 1999 this is -floor((19+1)*3/4) = -15.
                    centuryCorrection = -Math.Floor((Math.Floor(centuryCorrection / 100) + 1) * 3 / 4);
                }
                julianDay = julianDay + Math.Floor(275 * month / 9) + dayFloored + gregorian * centuryCorrection;
                julianDay = julianDay + 1.721027E+06 + 2 * gregorian + 367 * year;
                // When the date has no afternoon fraction, the count moves back a day and the
                // fraction forward by 1, keeping dayFraction between 0 and 1.
                if (dayFraction < 0)
                {
                    dayFraction += 1;
                    julianDay -= 1;
                }
                // Days from the epoch day number 2451545, including the fraction; dividing by
                // 36525 below gives centuries.
                double daysSinceEpoch = julianDay - 2.451545E+06 + dayFraction;
                double centuries = daysSinceEpoch / 36525;
                // Sidereal time in seconds, linear in centuries; the zone term scales the day
                // fraction by 86636.6 sidereal seconds per day, and the longitude term adds the
                // observer's share of a turn.
                double siderealTime = 24110.5 + 8.640184813E+06 * centuries;
                siderealTime = siderealTime + 86636.6 * timeZoneFraction + 86400 * longitudeValue;
                // Dividing by 86400 and dropping the whole part folds any number of elapsed days
                // into a fraction of a turn before it is converted to radians.
                siderealTime /= 86400;
                siderealTime -= Math.Floor(siderealTime);
                double localSidereal = siderealTime * 360 * radConv;
                // From here the day count carries the zone shift too, so the lunar samples are
                // taken at that shifted start and then 0.5 and 1.0 days later.
                daysSinceEpoch += timeZoneFraction;

                for (int i = 1; i <= 3; i++)
                {
                    // Each angle is a linear function of days, counted in revolutions; keeping the
                    // fractional part holds it within one turn before it is scaled to radians.
                    double meanLongitude = 0.606434 + 0.03660110129 * daysSinceEpoch;
                    double meanAnomaly = 0.374897 + 0.03629164709 * daysSinceEpoch;
                    double argLatitude = 0.259091 + 0.0367481952 * daysSinceEpoch;
                    double elongation = 0.827362 + 0.03386319198 * daysSinceEpoch;
                    double node = 0.347343 - 0.00014709391 * daysSinceEpoch;
                    double sunAnomaly = 0.993126 + 0.0027377785 * daysSinceEpoch;
                    meanLongitude -= Math.Floor(meanLongitude);
                    meanAnomaly -= Math.Floor(meanAnomaly);
                    argLatitude -= Math.Floor(argLatitude);
                    elongation -= Math.Floor(elongation);
                    node -= Math.Floor(node);
                    sunAnomaly -= Math.Floor(sunAnomaly);
                    meanLongitude *= twoPi;
                    meanAnomaly *= twoPi;
                    argLatitude *= twoPi;
                    elongation *= twoPi;
                    node *= twoPi;
                    sunAnomaly *= twoPi;
                    // latTerm, distTerm and lonTerm are fixed periodic sums of the six angles,
                    // with the coefficients applied exactly as written.
                    double latTerm = 0.39558 * Math.Sin(argLatitude + node);
                    latTerm += 0.082 * Math.Sin(argLatitude);
                    latTerm += 0.03257 * Math.Sin(meanAnomaly - argLatitude - node);
                    latTerm += 0.01092 * Math.Sin(meanAnomaly + argLatitude + node);
                    latTerm += 0.00666 * Math.Sin(meanAnomaly - argLatitude);
                    latTerm -= 0.00644 * Math.Sin(meanAnomaly + argLatitude - 2 * elongation + node);
                    latTerm -= 0.00331 * Math.Sin(argLatitude - 2 * elongation + node);
                    latTerm -= 0.00304 * Math.Sin(argLatitude - 2 * elongation);
                    latTerm -= 0.0024 * Math.Sin(meanAnomaly - argLatitude - 2 * elongation - node);
                    latTerm += 0.00226 * Math.Sin(meanAnomaly + argLatitude);
                    latTerm -= 0.00108 * Math.Sin(meanAnomaly + argLatitude - 2 * elongation);
                    latTerm -= 0.00079 * Math.Sin(argLatitude - node);
                    latTerm += 0.00078 * Math.Sin(argLatitude + 2 * elongation + node);
                    double distTerm = 1 - 0.10828 * Math.Cos(meanAnomaly);
                    distTerm -= 0.0188 * Math.Cos(meanAnomaly - 2 * elongation);
                    distTerm -= 0.01479 * Math.Cos(2 * elongation);
                    distTerm += 0.00181 * Math.Cos(2 * meanAnomaly - 2 * elongation);
                    distTerm -= 0.00147 * Math.Cos(2 * meanAnomaly);
                    distTerm -= 0.00105 * Math.Cos(2 * elongation - sunAnomaly);
                    distTerm -= 0.00075 * Math.Cos(meanAnomaly - 2 * elongation + sunAnomaly);
                    double lonTerm = 0.10478 * Math.Sin(meanAnomaly);
                    lonTerm -= 0.04105 * Math.Sin(2 * argLatitude + 2 * node);
                    lonTerm -= 0.0213 * Math.Sin(meanAnomaly - 2 * elongation);
                    lonTerm -= 0.01779 * Math.Sin(2 * argLatitude + node);
                    lonTerm += 0.01774 * Math.Sin(node);
                    lonTerm += 0.00987 * Math.Sin(2 * elongation);
                    lonTerm -= 0.00338 * Math.Sin(meanAnomaly - 2 * argLatitude - 2 * node);
                    lonTerm -= 0.00309 * Math.Sin(sunAnomaly);
                    lonTerm -= 0.0019 * Math.Sin(2 * argLatitude);
                    lonTerm -= 0.00144 * Math.Sin(meanAnomaly + node);
                    lonTerm -= 0.00144 * Math.Sin(meanAnomaly - 2 * argLatitude - node);
                    lonTerm -= 0.00113 * Math.Sin(meanAnomaly + 2 * argLatitude + 2 * node);
                    lonTerm -= 0.00094 * Math.Sin(meanAnomaly - 2 * elongation + sunAnomaly);
                    lonTerm -= 0.00092 * Math.Sin(2 * meanAnomaly - 2 * elongation);
                    // Math.Atan(x / Math.Sqrt(1 - x*x)) equals the arcsine of x for |x| below 1.
                    // Right ascension is therefore the mean longitude plus an arcsine correction,
                    // and declination is the arcsine of latTerm divided by the root of distTerm.
                    double ratio = lonTerm / Math.Sqrt(distTerm - latTerm * latTerm);
                    double rightAscension = meanLongitude + Math.Atan(ratio / Math.Sqrt(1 - ratio * ratio));
                    ratio = latTerm / Math.Sqrt(distTerm);
                    double declination = Math.Atan(ratio / Math.Sqrt(1 - ratio * ratio));
                    // The distance only feeds the threshold angle computed after the loop, and
                    // only the middle sample's value is used there.
                    double distance = 60.40974 * Math.Sqrt(distTerm);
                    moonData[i, 1] = rightAscension;
                    moonData[i, 2] = declination;
                    moonData[i, 3] = distance;
                    daysSinceEpoch += 0.5;
                }
                // Forces right ascension to rise across the samples so the interpolation does not
                // jump at the 0/2π seam: samples 6.2 and 0.1 become 6.2 and 0.1+2π ≈ 6.383.
                if (!(moonData[2, 1] > moonData[1, 1]))
                {
                    moonData[2, 1] += twoPi;
                }
                if (!(moonData[3, 1] > moonData[2, 1]))
                {
                    moonData[3, 1] += twoPi;
                }
                // Threshold zenith angle in radians: 90.567 degrees less 41.685 divided by the
                // middle distance. Altitude values below are the cosine of the Moon's zenith angle
                // minus this angle's cosine, so they are zero at the threshold and positive above
                // it.
                double horizonAdjust = radConv * (90.567 - 41.685 / moonData[2, 3]);
                double latSin = Math.Sin(latitudeValue * radConv);
                double latCos = Math.Cos(latitudeValue * radConv);
                double horizonCos = Math.Cos(horizonAdjust);
                // Start-of-hour position, seeded from the first sample and later replaced by each
                // hour's end position.
                double prevRightAscension = moonData[1, 1];
                double prevDeclination = moonData[1, 2];
                for (int hour = 0; hour <= 23; hour++)
                {
                    // Fraction of the whole day at the end of this hour, from 1/24 for hour 0 up
                    // to 1 for hour 23.
                    double fraction = (hour + 1) / 24d;
                    double a1 = moonData[1, 1];
                    double a2 = moonData[2, 1];
                    double a3 = moonData[3, 1];
                    double b = a2 - a1;
                    double c = a3 - a2 - b;
                    // Quadratic through samples half a day apart: fraction 0 gives a1, fraction
                    // 0.5 gives a1+b = a2, and fraction 1 gives a1+2b+c = a3.
                    double rightAscension = a1 + fraction * (2 * b + c * (2 * fraction - 1));
                    a1 = moonData[1, 2];
                    a2 = moonData[2, 2];
                    a3 = moonData[3, 2];
                    b = a2 - a1;
                    c = a3 - a2 - b;
                    double declination = a1 + fraction * (2 * b + c * (2 * fraction - 1));
                    // Local sidereal angle at the start and end of the hour, advanced by
                    // minuteFactor for each hour.
                    double hourStart = localSidereal + hour * minuteFactor;
                    double hourEnd = hourStart + minuteFactor;
                    // Keeps the interpolated right ascension from falling below the previous one,
                    // matching the seam correction applied to the samples.
                    if (rightAscension < prevRightAscension)
                    {
                        rightAscension += twoPi;
                    }
                    // Hour angle is sidereal angle minus right ascension; the start uses the
                    // previous hour's position and the end uses this hour's.
                    double hourAngleStart = hourStart - prevRightAscension;
                    double hourAngleEnd = hourEnd - rightAscension;
                    double hourAngleMean = (hourAngleEnd + hourAngleStart) / 2;
                    double declinationMean = (declination + prevDeclination) / 2;
                    // Only the first hour computes a start altitude; every later hour reuses the
                    // previous end altitude.
                    if (hour <= 0)
                    {
                        prevAltitude = latSin * Math.Sin(prevDeclination) + latCos * Math.Cos(prevDeclination) * Math.Cos(hourAngleStart) - horizonCos;
                    }

                    double altitude = latSin * Math.Sin(declination) + latCos * Math.Cos(declination) * Math.Cos(hourAngleEnd) - horizonCos;
                    // The three nested checks pass only when the start and end altitudes are not
                    // both below, not both zero and not both above the threshold, so the sign
                    // changes or one end is exactly zero.
                    if (!(prevAltitude < 0d) || !(altitude < 0d))
                    {
                        if (prevAltitude != 0d || altitude != 0d)
                        {
                            if (!(prevAltitude > 0d) || !(altitude > 0d))
                            {
                                // Altitude at mid-hour, taken from the averaged declination and
                                // hour angle.
                                double midAltitude = latSin * Math.Sin(declinationMean) + latCos * Math.Cos(declinationMean) * Math.Cos(hourAngleMean) - horizonCos;
                                // Coefficients of y = quadA t² + quadB t + prevAltitude through t
                                // = 0, 0.5 and 1: at t = 0.5 this gives quadA/4 + quadB/2 +
                                // prevAltitude = midAltitude.
                                double quadA = 2 * altitude - 4 * midAltitude + 2 * prevAltitude;
                                double quadB = 4 * midAltitude - 3 * prevAltitude - altitude;
                                double disc = quadB * quadB - 4 * quadA * prevAltitude;
                                // A negative discriminant means the fitted curve never reaches
                                // zero, so no event is recorded for this hour.
                                if (!(disc < 0d))
                                {
                                    disc = Math.Sqrt(disc);
                                    // Only a climb from below to above counts as a rise; every
                                    // other case that passes the checks, including one touching
                                    // zero, is written as a set.
                                    if (prevAltitude < 0d && altitude > 0d)
                                    {
                                        isRise = true;
                                    }
                                    // Takes the + root unless it lies outside the hour (0 to 1),
                                    // in which case the - root is used.
                                    double root = (-quadB + disc) / (2 * quadA);
                                    if (root > 1 || root < 0)
                                    {
                                        root = (-quadB - disc) / (2 * quadA);
                                    }
                                    // Adds 1/120 hour (30 seconds) before flooring so minutes
                                    // round to the nearest. Hour 5 with root 0.4 gives 5.40833,
                                    // which is 5 h, floor(24.5) = 24 min and 30 s.
                                    double eventTime = hour + root + (1 / 120.0);
                                    double eventHour = Math.Floor(eventTime);
                                    double eventMinute = Math.Floor((eventTime - eventHour) * 60);
                                    double eventSecond = Math.Floor(((eventTime - eventHour) * 60 - eventMinute) * 60);
                                    // A later crossing of the same kind within the day overwrites
                                    // an earlier one, so each output keeps the last one found.
                                    if (isRise == true)
                                    {
                                        TmType Mt = new TmType();
                                        Mt.Hour = (int)eventHour;
                                        Mt.Minute = (int)eventMinute;
                                        Mt.Second = (int)eventSecond;
                                        // GlobalFunction.OptCalculationMode chooses which TmType
                                        // formatter produces the stored string.
                                        if (GlobalFunction.OptCalculationMode == false)
                                        {
                                            riseTime = Mt.TimeToStr();
                                        }
                                        else
                                        {
                                            riseTime = Mt.TimeToStrFull();
                                        }
                                        isRise = false;
                                    }
                                    else
                                    {
                                        TmType Mt = new TmType();
                                        Mt.Hour = (int)eventHour;
                                        Mt.Minute = (int)eventMinute;
                                        Mt.Second = (int)eventSecond;
                                        if (GlobalFunction.OptCalculationMode == false)
                                        {
                                            setTime = Mt.TimeToStr();
                                        }
                                        else
                                        {
                                            setTime = Mt.TimeToStrFull();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // End values become the next hour's start values, which is why only the first
                    // hour needs the seeding above.
                    prevRightAscension = rightAscension;
                    prevDeclination = declination;
                    prevAltitude = altitude;
                }
            }
            catch (Exception)
            {
            }
        }

        public TmType MoonSet(DtType MyDate)
        {
            // Flags an upward crossing so that the step below skips it rather than treating it as
            // a set.
            bool blnSetAlready;
            double[,] dMoonData = new double[4, 4];
            double dayAdjustValue = 0;
            // Altitude at the start of the current hour; it is seeded at hour 0 and then carried
            // over from each hour's end.
            double hourFractionSinCalc = 0;
            // Returned as created unless a downward crossing is stored, which is what callers get
            // when there is none or an exception comes first.
            TmType Mt = new TmType();
            try
            {
                blnSetAlready = false;
                double twoPi = 6.283185307179586;
                double radConv = 0.017453292519943295;
                double minuteFactor = 15 * radConv * 1.0027379;
                // Location comes from GlobalFunction.ActiveSet rather than from parameters,
                // converted as degrees plus minutes over 60.
                double latCopyValue = GlobalFunction.ActiveSet.Latitude.Min;
                latCopyValue = GlobalFunction.ActiveSet.Latitude.Deg + latCopyValue / 60;
                double longCopyValue = GlobalFunction.ActiveSet.Longitude.Min;
                longCopyValue = GlobalFunction.ActiveSet.Longitude.Deg + longCopyValue / 60;
                // Uses the same fixed -5.5 hour zone as the method above.
                double timeZoneValue = -5.5;
                longCopyValue /= 360;
                double setTimeTZ = timeZoneValue / 24;
                // monthDay holds the year and is used as the year throughout the day-count steps.
                double monthDay = MyDate.Year;
                double monthNumber = MyDate.Month;
                double day = MyDate.Day;
                double adjustValueReverse = 1;
                if (monthDay < 1582)
                {
                    adjustValueReverse = 0;
                }
                double dayFloored = Math.Floor(day);
                double adjustValue = day - dayFloored - 0.5;
                // Same day-count steps as in CalculateSunTimes, giving 2451544 with fraction 0.5
                // for 1 January 2000.
                double dayAdjust1 = -Math.Floor(7 * (Math.Floor((monthNumber + 9) / 12) + monthDay) / 4);
                if (adjustValueReverse != 0)
                {
                    double signValue;
                    if (monthNumber - 9 < 0)
                    {
                        signValue = -1;
                    }
                    else
                    {
                        if (monthNumber - 9 == 0)
                        {
                            signValue = 0;
                        }
                        else
                        {
                            signValue = 1;
                        }
                    }
                    double monthDiffValue = Math.Abs(monthNumber - 9);
                    dayAdjustValue = Math.Floor(monthDay + signValue * Math.Floor(monthDiffValue / 7));
                    dayAdjustValue = -Math.Floor((Math.Floor(dayAdjustValue / 100) + 1) * 3 / 4);
                }
                dayAdjust1 = dayAdjust1 + Math.Floor((double)275 * monthNumber / 9) + dayFloored + adjustValueReverse * dayAdjustValue;
                dayAdjust1 = dayAdjust1 + 1.721027E+06 + 2 * adjustValueReverse + 367 * monthDay;
                if (adjustValue < 0)
                {
                    adjustValue += 1;
                    dayAdjust1 -= 1;
                }
                // monthSinceJ2000 counts days, not months, from the epoch day number.
                double monthSinceJ2000 = dayAdjust1 - 2.451545E+06 + adjustValue;
                double century = monthSinceJ2000 / 36525; // computes the number of centuries between JD and Jan12000
                double sidTimeValue = 24110.5 + 8.640184813E+06 * century; // converts for sidereal time
                sidTimeValue = sidTimeValue + 86636.6 * setTimeTZ + 86400 * longCopyValue;
                sidTimeValue /= 86400;
                sidTimeValue -= Math.Floor(sidTimeValue); //check for days > one, eliminate
                // From here on, century holds the local sidereal angle in radians rather than
                // centuries, and the hourly loop reads it as its start angle.
                century = sidTimeValue * 360 * radConv; // final st=LST
                monthSinceJ2000 += setTimeTZ;
                double alp;
                double dec;
                double earthDist;
                // Inside this loop monthNumber, adjustValue and day are overwritten with the
                // second, third and fourth series angles, so their input values are gone
                // afterwards; only the day count is needed from here.
                for (int i = 1; i <= 3; i++)
                {

                    double lPrime = 0.606434 + 0.03660110129 * monthSinceJ2000; // moon's mean longitude
                    monthNumber = 0.374897 + 0.03629164709 * monthSinceJ2000;
                    adjustValue = 0.259091 + 0.0367481952 * monthSinceJ2000;
                    day = 0.827362 + 0.03386319198 * monthSinceJ2000;
                    double elongationValue = 0.347343 - 0.00014709391 * monthSinceJ2000;
                    double v = 0.993126 + 0.0027377785 * monthSinceJ2000;

                    lPrime -= Math.Floor(lPrime);
                    monthNumber -= Math.Floor(monthNumber);
                    adjustValue -= Math.Floor(adjustValue);
                    day -= Math.Floor(day);
                    elongationValue -= Math.Floor(elongationValue);
                    v -= Math.Floor(v);
                    lPrime = lPrime * twoPi; // radian conversion
                    monthNumber = monthNumber * twoPi;
                    adjustValue = adjustValue * twoPi;
                    day = day * twoPi;
                    elongationValue = elongationValue * twoPi;
                    v = v * twoPi;

                    // Same series as in CalculateSunTimes: thetaTValue feeds the declination,
                    // deltaSum the distance and the square roots, and gammaValue the right
                    // ascension correction.
                    double thetaTValue = 0.39558 * Math.Sin(adjustValue + elongationValue);
                    thetaTValue += 0.082 * Math.Sin(adjustValue);
                    thetaTValue += 0.03257 * Math.Sin(monthNumber - adjustValue - elongationValue);
                    thetaTValue += 0.01092 * Math.Sin(monthNumber + adjustValue + elongationValue);
                    thetaTValue += 0.00666 * Math.Sin(monthNumber - adjustValue);
                    thetaTValue -= 0.00644 * Math.Sin(monthNumber + adjustValue - 2 * day + elongationValue);
                    thetaTValue -= 0.00331 * Math.Sin(adjustValue - 2 * day + elongationValue);
                    thetaTValue -= 0.00304 * Math.Sin(adjustValue - 2 * day);
                    thetaTValue -= 0.0024 * Math.Sin(monthNumber - adjustValue - 2 * day - elongationValue);
                    thetaTValue += 0.00226 * Math.Sin(monthNumber + adjustValue);
                    thetaTValue -= 0.00108 * Math.Sin(monthNumber + adjustValue - 2 * day);
                    thetaTValue -= 0.00079 * Math.Sin(adjustValue - elongationValue);
                    thetaTValue += 0.00078 * Math.Sin(adjustValue + 2 * day + elongationValue);

                    double deltaSum = 1 - 0.10828 * Math.Cos(monthNumber);
                    deltaSum -= 0.0188 * Math.Cos(monthNumber - 2 * day);
                    deltaSum -= 0.01479 * Math.Cos(2 * day);
                    deltaSum += 0.00181 * Math.Cos(2 * monthNumber - 2 * day);
                    deltaSum -= 0.00147 * Math.Cos(2 * monthNumber);
                    deltaSum -= 0.00105 * Math.Cos(2 * day - v);
                    deltaSum -= 0.00075 * Math.Cos(monthNumber - 2 * day + v);

                    double gammaValue = 0.10478 * Math.Sin(monthNumber);
                    gammaValue -= 0.04105 * Math.Sin(2 * adjustValue + 2 * elongationValue);
                    gammaValue -= 0.0213 * Math.Sin(monthNumber - 2 * day);
                    gammaValue -= 0.01779 * Math.Sin(2 * adjustValue + elongationValue);
                    gammaValue += 0.01774 * Math.Sin(elongationValue);
                    gammaValue += 0.00987 * Math.Sin(2 * day);
                    gammaValue -= 0.00338 * Math.Sin(monthNumber - 2 * adjustValue - 2 * elongationValue);
                    gammaValue -= 0.00309 * Math.Sin(v);
                    gammaValue -= 0.0019 * Math.Sin(2 * adjustValue);
                    gammaValue -= 0.00144 * Math.Sin(monthNumber + elongationValue);
                    gammaValue -= 0.00144 * Math.Sin(monthNumber - 2 * adjustValue - elongationValue);
                    gammaValue -= 0.00113 * Math.Sin(monthNumber + 2 * adjustValue + 2 * elongationValue);
                    gammaValue -= 0.00094 * Math.Sin(monthNumber - 2 * day + v);
                    gammaValue -= 0.00092 * Math.Sin(2 * monthNumber - 2 * day);

                    // Arcsine written with Math.Atan, as in the other method.
                    double ratio = gammaValue / Math.Sqrt(deltaSum - thetaTValue * thetaTValue);
                    alp = lPrime + Math.Atan(ratio / Math.Sqrt(1 - ratio * ratio));
                    ratio = thetaTValue / Math.Sqrt(deltaSum);
                    dec = Math.Atan(ratio / Math.Sqrt(1 - ratio * ratio));
                    earthDist = 60.40974 * Math.Sqrt(deltaSum);

                    dMoonData[i, 1] = alp;
                    dMoonData[i, 2] = dec;
                    dMoonData[i, 3] = earthDist;
                    // Advances half a day so that the three rows hold samples at 0, 0.5 and 1 day.
                    monthSinceJ2000 += 0.5;

                }
                // Same 2π correction, so right ascension rises across the three samples.
                if (!(dMoonData[2, 1] > dMoonData[1, 1]))
                {
                    dMoonData[2, 1] += twoPi;
                }
                if (!(dMoonData[3, 1] > dMoonData[2, 1]))
                {
                    dMoonData[3, 1] += twoPi;
                }
                // Threshold taken from the middle sample's distance; it and the latitude sine and
                // cosine are reused every hour.
                double adjustDec = radConv * (90.567 - 41.685 / dMoonData[2, 3]);
                double latSin = Math.Sin(latCopyValue * radConv);
                double lattCos = Math.Cos(latCopyValue * radConv);
                double delCos = Math.Cos(adjustDec);
                // setHour1 and deltaTime1 are the start-of-hour right ascension and declination,
                // seeded from the first sample.
                double setHour1 = dMoonData[1, 1];
                double deltaTime1 = dMoonData[1, 2];
                for (int j = 0; j <= 23; j++)
                {

                    // pValue runs from 1/24 to 1 and drives the same three-point interpolation,
                    // which returns the middle sample exactly at 0.5.
                    double pValue = (double)(j + 1) / 24;
                    double a1 = dMoonData[1, 1];
                    double a2 = dMoonData[2, 1];
                    double a3 = dMoonData[3, 1];
                    double b = a2 - a1;
                    double c = a3 - a2 - b;
                    double x1 = a1 + pValue * (2 * b + c * (2 * pValue - 1)); // will be interpolating each hour
                    double setHourApprox = x1;

                    a1 = dMoonData[1, 2];
                    a2 = dMoonData[2, 2];
                    a3 = dMoonData[3, 2];
                    b = a2 - a1;
                    c = a3 - a2 - b;
                    x1 = a1 + pValue * (2 * b + c * (2 * pValue - 1));
                    double deltaTimeApprox = x1;
                    // Local sidereal angle at the start and end of hour j.
                    double hourFractionBeg = century + j * minuteFactor;
                    double hourFractionEnd = hourFractionBeg + minuteFactor;
                    // Keeps right ascension from dropping below the previous hour's value.
                    if (setHourApprox < setHour1)
                    {
                        setHourApprox += twoPi;
                    }
                    double hourAngleBeg = hourFractionBeg - setHour1;
                    double hourAngleEnd = hourFractionEnd - setHourApprox;
                    double hourAngleMeanValue = (hourAngleEnd + hourAngleBeg) / 2;
                    double declineMeanValue = (deltaTimeApprox + deltaTime1) / 2;
                    double hourFractionEndSinCalc;
                    double hourFractionEndSinCalcMeanValue;
                    // Only hour 0 computes a start altitude; later hours reuse the previous end
                    // altitude.
                    if (j <= 0)
                    {
                        hourFractionSinCalc = latSin * Math.Sin(deltaTime1) + lattCos * Math.Cos(deltaTime1) * Math.Cos(hourAngleBeg) - delCos;
                    }
                    hourFractionEndSinCalc = latSin * Math.Sin(deltaTimeApprox) + lattCos * Math.Cos(deltaTimeApprox) * Math.Cos(hourAngleEnd) - delCos;

                    // Proceeds only when the hour's end altitudes are not both negative, not both
                    // zero and not both positive.
                    if (!(hourFractionSinCalc < 0) || !(hourFractionEndSinCalc < 0))
                    {
                        if (hourFractionSinCalc != 0 || hourFractionEndSinCalc != 0)
                        {
                            if (!(hourFractionSinCalc > 0) || !(hourFractionEndSinCalc > 0))
                            {
                                hourFractionEndSinCalcMeanValue = latSin * Math.Sin(declineMeanValue) + lattCos * Math.Cos(declineMeanValue) * Math.Cos(hourAngleMeanValue) - delCos;
                                // a1 and b are reused here as the quadratic's t² and t
                                // coefficients, fitted through the start, middle and end altitudes
                                // at t = 0, 0.5 and 1.
                                a1 = 2 * hourFractionEndSinCalc - 4 * hourFractionEndSinCalcMeanValue + 2 * hourFractionSinCalc;
                                b = 4 * hourFractionEndSinCalcMeanValue - 3 * hourFractionSinCalc - hourFractionEndSinCalc;
                                double Disc = b * b - 4 * a1 * hourFractionSinCalc;

                                if (!(Disc < 0))
                                {
                                    Disc = Math.Sqrt(Disc);
                                    // An upward crossing is flagged here and skipped below; every
                                    // other crossing that passes the checks is taken as a set.
                                    if (hourFractionSinCalc < 0 && hourFractionEndSinCalc > 0)
                                    {
                                        blnSetAlready = true;
                                    }

                                    // Uses the + root unless it falls outside 0 to 1, in which
                                    // case the - root is used.
                                    double E1 = (-b + Disc) / (2 * a1);
                                    if (E1 > 1 || E1 < 0)
                                    {
                                        E1 = (-b + -Disc) / (2 * a1);
                                    }
                                    // 0.008333… is 1/120 hour, or 30 seconds, so flooring to
                                    // minutes rounds to the nearest minute.
                                    double moonSetHours = j + E1 + 0.008333333333333333;
                                    double Mnhour = Math.Floor(moonSetHours);
                                    double Mnminute = Math.Floor((moonSetHours - Mnhour) * 60);
                                    double Mnsecs = Math.Floor(((moonSetHours - Mnhour) * 60 - Mnminute) * 60);
                                    // Upward crossings only clear the flag, while downward ones
                                    // overwrite Mt, so the last set in the day is the one
                                    // returned.
                                    if (blnSetAlready == true)
                                    {
                                        blnSetAlready = false;
                                    }
                                    else
                                    {
                                        Mt.Hour = (int)Mnhour;
                                        Mt.Minute = (int)Mnminute;
                                        Mt.Second = (int)Mnsecs;
                                    }
                                }
                            }
                        }
                    }
                    // End values carry into the next hour's start.
                    setHour1 = setHourApprox;
                    deltaTime1 = deltaTimeApprox;
                    hourFractionSinCalc = hourFractionEndSinCalc;
                }
            }
            catch (Exception)
            {
            }
            // Returns Mt after the loop or after a swallowed exception, holding whatever set time
            // had been stored by then.
            return Mt;
        }
    }
}
