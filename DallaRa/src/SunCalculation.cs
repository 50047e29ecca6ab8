/*
 * Computes sun, moon, lunar node and five planet longitudes, retrograde flags, a sunrise offset
 * and an ascendant-style longitude, all from an Ahargan built by GetAhargan. CalPlanetDegree and
 * CalRetro read the site longitude from GlobalFunction.ActiveSet and subtract 75.7684565 to get an
 * offset. They compute the sun's mean longitude once and pass it, with the Ahargan, to one of nine
 * per-body routines chosen by PNo 1–9. The planet routines apply one shared epicycle-style
 * correction in four ordered steps. CalcAscendant chains astro.SunRise, the 108-part correction,
 * two sun longitudes and the house cusp search, which uses the rising-time helpers at the end.
 */
using System;

namespace DallaRa
{
	/// <summary>
	/// Sun, moon and planetary position calculations.
	/// </summary>
	public class SunCalculation { 

		/// <summary>
		/// Supplies WholePart and SunRise to the methods here; created in the constructor and not
		/// reassigned.
		/// </summary>
		Astronomy astro;
		
		/// <summary>
		/// Constuctor
		/// </summary>
		public SunCalculation(){
			astro = new Astronomy();
		}

		/// <summary>
		/// Get AHargan value from Day Number
		/// </summary>
		/// <param name="DayNum">Day Number</param>
	 	/// <returns>AHargan value.</returns>
		public double GetAhargan(double DayNum){
			double returnVal = 0;
            double epoch = 1863079;
			// Adds the Ahargan for day zero plus 5.5/24 of a day, so DayNum 0 gives
			// 1863079.2291667 and each whole DayNum adds exactly 1; AyanamsaAtAhargan undoes this
			// same sum.
			returnVal = epoch + DayNum + (5.5/24);
			return returnVal;
		}

		/// <summary>
		/// Calculating planetary position.
	 	/// </summary>
        /// <param name="Ahargan">AHargan value.</param>
        /// <param name="PNo">Planet ID.</param>
	 	/// <returns>Calculation result.</returns>
		public double CalPlanetDegree(double Ahargan, byte PNo){
			double returnVal = 0;

			try{
				// Offset in degrees between the active site's longitude and 75.7684565; every
				// per-body routine uses it to shift its mean motions. If reading ActiveSet throws,
				// the outer catch returns 0.
				double hjawa = GlobalFunction.ActiveSet.dLongitude - 75.7684565;
                // Mean sun longitude, computed once and passed as the sun argument to the planet
                // routines (PNo 3–7); the sun and moon paths recompute what they need.
                double ret = ComputeMeanLongitude(Ahargan, hjawa);

				// retro and x receive the retrograde flag and the sun's anomaly; this method
				// discards both and returns only the longitude in returnVal.
				byte retro = 0;
				double x = 0;

				try{
					// Following the routines' own summaries, PNo 1 is the sun, 2 the moon, 3 Mars,
					// 4 Mercury, 5 Jupiter, 6 Venus, 7 Saturn, 8 the opposite lunar node and 9 the
					// lunar node; any other value leaves returnVal at 0.
					if(PNo == 1){
						ComputeTwoBodyLongitudes(Ahargan ,hjawa, ref returnVal, ref x);						
					} else if(PNo == 2){
						ComputeMoonLongitude(Ahargan, hjawa, ref returnVal);
					} else if(PNo == 3){
						ComputeMarsPosition(Ahargan ,hjawa, ret, ref returnVal, ref retro);
					} else if(PNo == 4){
						ComputeMercuryPosition(Ahargan, hjawa, ret, ref returnVal, ref retro);
					} else if(PNo == 5){ 
						ComputeJupiterPosition(Ahargan ,hjawa, ret, ref returnVal, ref retro);
					} else if(PNo == 6){ 
						ComputeVenusPosition(Ahargan, hjawa, ret, ref returnVal, ref retro);
					} else if(PNo == 7){
						ComputeSaturnPosition(Ahargan, hjawa, ret, ref returnVal, ref retro);
					} else if(PNo == 8){
						ComputeOppositeLunarNode(Ahargan ,hjawa, ref returnVal);
					} else if(PNo == 9){
						ComputeLunarNode(Ahargan ,hjawa, ref returnVal);
					}
				} catch(Exception){}

				// An exception inside a routine is swallowed, so the value returned is whatever
				// the routine had written into returnVal through its ref parameter before failing,
				// or 0.
				return returnVal;
			} catch(Exception){
				return 0; 
			}
		}

		/// <summary>
		/// Calculating planetary position.
	 	/// </summary>
        /// <param name="Ahargan">AHargan value.</param>
        /// <param name="PNo">Planet ID.</param>
	 	/// <returns>Retrograde flag.</returns>
        public byte CalRetro(double Ahargan, byte PNo)
        {
            double  hjawa, ret;
            // Stays 0 unless one of the planet routines (PNo 3–7) sets it; the sun, moon and node
            // branches reset it to 0, and an exception or unknown PNo also yields 0.
            byte retro = 0;

			try{
                hjawa = GlobalFunction.ActiveSet.dLongitude - 75.7684565;
                ret = ComputeMeanLongitude(Ahargan, hjawa);
                // The longitude and anomaly outputs are scratch values; only retro leaves the
                // method, so it repeats the work CalPlanetDegree does for the same inputs.
                double dM = 0, x = 0;

                if (PNo == 1)
                {
					ComputeTwoBodyLongitudes(Ahargan ,hjawa, ref dM ,ref x);
					retro = 0;
				}
                else if (PNo == 2)
                {
					ComputeMoonLongitude(Ahargan, hjawa, ref dM);
					retro = 0;
				}
                else if (PNo == 3)
                {
					ComputeMarsPosition(Ahargan ,hjawa, ret, ref dM, ref retro);
				}
                else if (PNo == 4)
                {
					ComputeMercuryPosition(Ahargan, hjawa, ret, ref dM, ref retro);
				}
                else if (PNo == 5)
                {
					ComputeJupiterPosition(Ahargan ,hjawa, ret, ref dM, ref retro);
				}
                else if (PNo == 6)
                {
					ComputeVenusPosition(Ahargan, hjawa, ret, ref dM, ref retro);
				}
                else if (PNo == 7)
                {
					ComputeSaturnPosition(Ahargan, hjawa, ret, ref dM, ref retro);
				}
                else if (PNo == 8)
                {
					ComputeOppositeLunarNode(Ahargan ,hjawa, ref dM);
					retro = 0;
				}
                else if (PNo == 9)
                {
					ComputeLunarNode(Ahargan ,hjawa, ref dM);
					retro = 0;
				}
			} catch(Exception){}

			return retro;
		}
        
        
        //Periodic correction from a 108 part cycle
        //d	Ahargan value
        internal double ComputeSegment108(double d) {
            double result = 0;
            // Divides the Ahargan by 365.258756481482 and 7200, subtracts astro.WholePart of that
            // quotient and multiplies by 108, giving a position r along a 108-step cycle.
            result = ((d / 365.258756481482 / 7200.0) - (astro.WholePart(d / 365.258756481482 / 7200))) * 108;
            // The branches fold r into a triangle wave bounded by ±27: r = 10 gives −10, r = 40
            // gives 40 − 54 = −14, r = 90 gives 108 − 90 = 18, and r = 0 matches no test and stays
            // 0.
            if (result > 0 && result <= 27) {
                result = -result;
            } else if (result > 27 && result <= 81) {
                result = result - 54;
            } else {
                if (result > 81 && result <= 108) {
                    result = 108 - result;
                }

                // Negative r is folded with mirrored signs: −10 gives 10, −40 gives 14, −90 gives
                // −18. A value made non-negative by the step above never matches these tests,
                // since each needs r < 0.
                if (result < 0 && result >= -27) {
                    result = Math.Abs(result);
                }

                if (result < -27 && result >= -81) {
                    result = 54 + result;
                }

                if (result < -81 && result >= -108) {
                    result = -(108 + result);
                }
            }

            return result;
        }

        /// <summary>
        /// The ayanamsa (degrees) at an Ahargan: 23.853 at 1 January 2000, growing 50.29" a year.
        /// </summary>
        internal double AyanamsaAtAhargan(double Ahargan)
        {
            // Inverts GetAhargan to recover the day number, so the epoch and the 5.5/24 shift must
            // stay in step with that method.
            double dayNum = Ahargan - 1863079 - (5.5 / 24);
            // Grows by 50.29 arcseconds per 365.25 days: 365.25 days past the base gives 23.853 +
            // 50.29/3600 ≈ 23.86697 degrees, and negative day numbers reduce it.
            return 23.853 + dayNum * 50.29 / 3600 / 365.25;
        }

        //P14.1 Rise Time of the Sun
        public double SunRise(double Ahargan) {
            double result = 0;
            // Uses the same longitude offset as CalPlanetDegree; latitude and offset go to
            // ComputeAscendantTime, whose five-pass loop produces the returned value.
            double hjawa = GlobalFunction.ActiveSet.dLongitude - 75.7684565;
            result = ComputeAscendantTime(Ahargan, GlobalFunction.ActiveSet.dLatitude, hjawa);
            return result;
        }

        /// <summary>
        /// Turns a day number into a longitude by measuring the time elapsed since astro.SunRise.
        /// It hands that time, two sun longitudes and the 108-part correction to
        /// ComputeHouseCuspLongitude.
        /// </summary>
        public double CalcAscendant(double DayNum) {
            double Ahargan = this.GetAhargan(DayNum);
            double profh = 0;
            // Correction in degrees that ComputeHouseCuspLongitude adds to the sun's longitude
            // before the sign search and subtracts from its result again.
            double Profv = this.ComputeSegment108(Ahargan);
            double telu = astro.SunRise(DayNum);
            // Shifts the Ahargan back by the day fraction separating DayNum from the sunrise
            // value, so e4 is the sun at that earlier moment and e3 the sun at DayNum.
            double P2 = Ahargan - (DayNum - telu);
            double e3 = this.CalPlanetDegree(Ahargan, 1);
            double e4 = this.CalPlanetDegree(P2, 1);
            // Elapsed time since sunrise times 60; ComputeHouseCuspLongitude multiplies by 24
            // again, so 0.25 day becomes DF = 15 and X4 = 360, on the same scale as the twelve
            // sign times, which total 1440.
            double DF = (DayNum - telu) * 60;
            profh = this.ComputeHouseCuspLongitude(DF, GlobalFunction.ActiveSet.dLatitude, e3, e4, Profv);
            return profh;
        }

        internal double ComputeMoonCorrection(double DahAhargan, double DahHjaLat, double DahLaji, double DahLuwk) {
            double hasil = 0;
            double b, b2, mb, d, d2, d3, d4, d5;
            double rd = 57.2957795130823;
            double LS = 24.00;
            double k2 = 0.018984000805087;
            double GL = DahLuwk;
            // The sum is brought below 360 by a single subtraction; every later term is a sine or
            // cosine of a multiple of SL, so a larger sum gives the same values.
            double SL = DahHjaLat + DahLaji;
            if (SL >= 360) {
                SL -= 360;
            }
            // d is tan² of half the 24° angle (about 0.04518) and weights the 2·SL and 4·SL terms,
            // while k2 weights the GL terms.
            d = Math.Pow(Math.Tan(LS / rd / 2), 2);
            d2 = Math.Cos(2 * (SL / rd));
            d3 = Math.Sin(2 * (SL / rd));
            d4 = Math.Sin(4 * (SL / rd));
            d5 = Math.Sin(GL / rd);
            b = Math.Sin(2 * (GL / rd));
            b2 = (d * d3) - (.5 * d * d) * (d4) - (2 * (k2 * (d5))) - (1.25 * k2 * k2) * (b);
            b2 += (4 * d * k2 * d5 * d2);
            // b2 is in radians; multiplying by rd gives degrees and the factor 4 scales that, so
            // b2 = 0.01 gives 0.01 × 57.2958 × 4 ≈ 2.292.
            mb = b2 * rd * 4;
            hasil = mb;
            return hasil;
        }

        /// <summary>
        /// Sun's true longitude (in degrees)         
        /// </summary>
        /// <param name="d">double, Ahargan value.</param>
        /// <param name="w">double, longitude difference in degree.</param>
        /// <param name="hasil">double (ref), true longitude of the sun.</param>
        /// <param name="retro">double (ref), anomaly of the sun.</param>
        internal void ComputeTwoBodyLongitudes(double d, double w, ref double hasil, ref double retro)
        {
            double SecF;
            // Mean longitude from ComputeMeanLongitude; the final value is this plus the signed
            // correction EOT.
            double ew = this.ComputeMeanLongitude(d, w);
            double m;
            double alpha;

            // m is (1955880000 + d/365.2587...) / 4320000000 × 387 minus astro.WholePart of the
            // same product, times 360; the loops below bring it into 0–360.
            m = ((1955880000 + (d / 365.2587564814815)) / 4320000000 * 387 - astro.WholePart((1955880000 + (d / 365.2587564814815)) / 4320000000 * 387)) * 360;
            do
            {
                if (m >= 360)
                {
                    m -= 360;
                } 
            } while (m >= 360);
            do
            {
                if (m < 0)
                {
                    m += 360;
                }
            } while (m < 0);

            do
            {
                // m and ew both lie in [0, 360) here, so one addition of 360 always makes alpha
                // non-negative and the loop body runs once.
                alpha = m - ew;
                if (alpha < 0)
                {
                    alpha += 360;
                }
            } while (alpha < 0);
            
            // Reports the unfolded angle between m and the mean longitude before the quadrant
            // folding below changes alpha.
            retro = alpha;

            // Folds alpha into 0–90 and records a sign: up to 180 keeps +1, above 180 takes −1. So
            // 200 becomes 20 with SecF −1, and 120 becomes 60 with SecF +1.
            if (alpha <= 90) {
                SecF = 1;
            } else {
                if (alpha > 90 && alpha <= 180) {
                    alpha = 180 - alpha;
                    SecF = 1;
                } else {
                    if (alpha > 180 && alpha <= 270) {
                        alpha = alpha - 180;
                        SecF = -1;
                    } else {
                        if (alpha > 270 && alpha <= 360) {
                            alpha = 360 - alpha;
                            SecF = -1;
                        } else {
                            SecF = 0;
                        }
                    }
                }
            }
            
            double Alfa, EN, EOT;
            // The 6383.396... factors cancel, leaving Alfa = 1 / (1 − c·cos alpha) with c = 1 −
            // 9/(8π²) ≈ 0.886; alpha 90 gives 1 and alpha 0 about 8.77.
            Alfa = 6383.39600310841 / (1 - ((1 - 1 / (8 * Math.Pow(3.14159265358979, 2) / 9)) * Math.Cos(alpha / 57.2957795130823))) / 6383.39600310841;
            EN = 4904.05431317952 + (alpha * 2.04862282821986 / 90) + ((13.9626340159546 - (0.00332582160003707 * alpha)) * Alfa);
            // EN·sin(alpha)/129600 is turned into degrees by the arcsine identity atan(v/√(1−v²));
            // at alpha 90, EN ≈ 4919.77 and the correction is about 2.176°, signed by SecF.
            EOT = ((EN * Math.Sin(alpha / 57.2957795130823)) / 129600);
            EOT = Math.Atan(EOT / Math.Sqrt(-EOT * EOT + 1)) * 57.2957795130823 * SecF;

            // Wrapped once each way; EN·sin(alpha) stays below about 5027, so |EOT| stays under
            // about 2.23° and one step suffices.
            hasil = ew + EOT;
            if (hasil < 0) {
                hasil = hasil + 360;
            }
            if (hasil >= 360) {
                hasil = hasil - 360;
            }
        }

        /// <summary>
        /// Ecliptic Longitude of Mean Sun (in degrees)        
        /// </summary>
        /// <param name="d">double, Ahargan value.</param>
        /// <param name="x">double, longitude difference in degree.</param>
        /// <returns>double, result in double.</returns>
        internal double ComputeMeanLongitude(double d, double x) {
            // Takes d / 365.2587564814815 minus astro.WholePart of it, times 360; a quotient of
            // 10.25 whose whole part is 10 gives w = 90.
            double w = ((d / 365.2587564814815) - (astro.WholePart(d / 365.2587564814815))) * 360;
            do {
                if (w < 0) {
                    w += 360;
                }
            } while (w < 0);
            // Subtracts x/360 degrees for the site offset, so x = 36 moves 90 to 89.9. For |x|
            // below 360 the shift is under one degree, so one wrap each way follows.
            w = w - (x / 360);
            if (w < 0) {
                w += 360;
            }
            if (w >= 360) {
                w -= 360;
            }
            return w;
        }
       
        /// <summary>
        /// Longitude of the moon, mean longitude corrected by its anomaly.
        /// </summary>
        /// <param name="d">double, Ahargan value.</param>
        /// <param name="n">double, longitude difference in degree.</param>
        /// <param name="x">double (ref), longitude of the moon.</param>
        internal void ComputeMoonLongitude(double d, double n, ref double x) {
            double diengo;
            // pF9 and l11 come from separate cycles: pF9 from 488203000 × (1955880000 +
            // d/365.258756481482) / 4320000000, l11 from d / 27.321674162683866, each as quotient
            // minus astro.WholePart, times 360.
            double pF9 = (((488203000 * ((1955880000 + (d / 365.258756481482)) / 4320000000)) - (astro.WholePart(488203000 * ((1955880000 + (d / 365.258756481482)) / 4320000000)))) * 360);
            double l11 = (((d / 27.321674162683866)) - (astro.WholePart(d / 27.321674162683866))) * 360;
            // diengo grows linearly with the count 1955880000 + d/365.2587564814815 and is added
            // to pF9 only.
            diengo = -(780.380064202824 * (1955880000 + (d / 365.2587564814815))) / 1000000000000;
            // Both angles are shifted by n/360 times a per-angle rate, then wrapped once each way.
            l11 = l11 - (n / 360 * 13.368827777777778);
            pF9 = pF9 - (n / 360 * .1130099537037037) + diengo;
            if (l11 < 0) {
                l11 += 360;
            }
            if (pF9 < 0) {
                pF9 += 360;
            }
            if (l11 >= 360) {
                l11 -= 360;
            }
            if (pF9 >= 360) {
                pF9 -= 360;
            }

            double alpha;
            double Taufl = 0;
            // The difference pF9 − l11 is folded into 0–90, with Taufl +1 up to 180 and −1 beyond,
            // the same folding ComputeTwoBodyLongitudes uses.
            alpha = pF9 - l11;
            if (alpha < 0) {
                alpha += 360;
            }
            if (alpha <= 90) {
                Taufl = 1;
            } else {
                if (alpha > 90 && alpha <= 180) {
                    alpha = 180 - alpha;
                    Taufl = 1;
                } else {
                    if (alpha > 180 && alpha <= 270) {
                        alpha = alpha - 180;
                        Taufl = -1;
                    } else {
                        if (alpha > 270) {
                            alpha = 360 - alpha;
                            Taufl = -1;
                        }
                    }
                }
            }

            double korre;
            double rd = 57.2957795130823;
            // An exact zero is nudged to 1e-11; the correction is then effectively zero, as the
            // sine of the folded angle is.
            if (alpha == 0) {
                alpha = 0.00000000001;
            }
            // Epicycle form atan(r·sin a′ / (R + r·cos a′)) with R = 3437.7468 (rd × 60), r = R ×
            // (32 − 0.3335·sin α)/360 and a′ = α + 5.0464·sin α; at α = 90 this gives about 5.05°.
            korre = rd * Math.Atan(((32 - .3335309975909 * Math.Sin(alpha / rd)) / 360 * (3437.74677078494) * Math.Sin((alpha + 5.046428631 * Math.Sin(alpha / rd)) / rd)) / (3437.74677078494 + ((32 - .3335309975909 * Math.Sin(alpha / rd)) / 360 * 3437.74677078494 * Math.Cos((alpha + 5.046428631 * Math.Sin(alpha / rd)) / rd))));

            // The correction, signed by Taufl, is applied to l11 and the sum wrapped once each
            // way.
            x = l11 + (korre * Taufl);
            if (x < 0) {
                x = x + 360;
            }
            if (x >= 360) {
                x = x - 360;
            }
        }

        /// <summary>
        /// Planet Mars position     
        /// </summary>
        /// <param name="d">double, Ahargan value.</param>
        /// <param name="n">double, longitude difference in degre.</param>
        /// <param name="x">double, mean longitude of the sun.</param>
        /// <param name="y">double (ref), longitude result in degre.</param>
        /// <param name="retro">byte (ref), retrograde result.</param>
        internal void ComputeMarsPosition(double d, double n, double x, ref double y, ref byte retro) {
            double M0, M2, V, e, f, EMC, Alpha2, ret, X6, NP, Q, CN, vk;
            double SecF = 0;
            // M0 is d over 686.9974939394784 minus astro.WholePart of it, times 360.
            M0 = ((d / 686.9974939394784) - (astro.WholePart(d / 686.9974939394784))) * 360;
            // Convert.ToInt64 rounds the year count minus 3179 to the nearest integer and M2 keeps
            // the remainder. So 1955883179 + rounded + M2 equals 1955880000 + d/365.2587564814815,
            // and V is that count times a small per-planet rate.
            M2 = d / 365.2587564814815 - (3179.0 + Convert.ToInt64((d / 365.258756481482 - 3179.0)));
            V = 7.1151017357437E-10 * (1955883179 + Convert.ToInt64((d / 365.258756481482 - 3179.0)) + M2);
            // The site offset n shifts M0 by n/360 times a per-planet rate; V is added, then one
            // wrap each way follows.
            M0 = M0 - (n / 360 * .5316740740740741) + V;
            if (M0 < 0) {
                M0 += 360;
            }
            if (M0 >= 360) {
                M0 -= 360;
            }
            // M2 is reused as a second angle: the same count times 204, in the pattern used for
            // the sun's m. The multiplier is 387 for the sun, 368 for Mercury, 900 for Jupiter,
            // 535 for Venus and 39 for Saturn.
            M2 = ((1955880000 + (d / 365.2587564814815)) / 4320000000 * 204 - astro.WholePart((1955880000 + (d / 365.2587564814815)) / 4320000000 * 204)) * 360;
            if (M2 >= 360) {
                M2 -= 360;
            }
            if (M2 < 0) {
                M2 += 360;
            }
            // Step 1: the angle from the planet's mean position to the mean sun x, folded into
            // 0–180 with SecF −1 when it was above 180.
            ret = x - M0;
            if (ret < 0) {
                ret += 360;
            }
            if (ret <= 180) {
                SecF = 1;
            } else {
                if (ret > 180 && ret <= 360) {
                    ret = 360 - ret;
                    SecF = -1;
                }
            }

            double rd = 57.2957795130823;
            e = 235.0;
            f = 232.0;
            EMC = 0;
            Alpha2 = ret;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            // Shared correction kernel: rd·atan(p·sin A′ / (1 + p·cos A′)), with p = (e − (e −
            // f)·sin A)/360 and A′ = A + EMC·sin A (the rd × 60 factors cancel). With e = 235, f =
            // 232 and EMC 0 at A = 90 it gives atan(0.6444) ≈ 32.8°.
            X6 = rd * Math.Atan(((e - ((e - f) * Math.Sin(Alpha2 / rd))) / 360 * ((rd * 60) * Math.Sin(((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd)))) / (rd * 60 + ((e - ((e - f) * Math.Sin(Alpha2 / rd))) / 360 * ((rd * 60)) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))));
            // Only half of this first correction is applied here; the full value comes in the last
            // step.
            y = M0 + X6 / 2 * SecF;
            if (y >= 360) {
                y = y - 360;
            }
            if (y < 0) {
                y = y + 360;
            }

            // Step 2: the angle from the half-corrected position to M2, folded the same way,
            // drives the second correction with e = 75, f = 72 and EMC = 5.7697.
            ret = M2 - y;
            if (ret < 0) {
                ret += 360;
            }
            if (ret <= 180) {
                SecF = 1;
            }
            if (ret > 180 && ret < 360) {
                SecF = -1;
            }
            if (ret > 180) {
                ret = 360 - ret;
            }

            e = 75.0;
            f = 72.0;
            EMC = 5.769713121;
            Alpha2 = ret;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            X6 = rd * Math.Atan((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd) / (rd * 60 + (e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd)));

            // Half of the second correction gives NP, which is measured against M2 again to
            // recompute that correction.
            NP = (y + (X6 / 2 * SecF));
            if (NP >= 360) {
                NP = NP - 360;
            }
            if (NP < 0) {
                NP = NP + 360;
            }

            ret = M2 - NP;
            if (ret < 0) {
                ret += 360;
            }
            if (ret <= 180) {
                SecF = 1;
            }
            if (ret > 180 && ret < 360) {
                SecF = -1;
            }
            if (ret > 180) {
                ret = 360 - ret;
            }

            EMC = 5.769713121;
            Alpha2 = ret;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            X6 = rd * Math.Atan((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd) / (rd * 60 + (e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd)));
            // Step 3: the full second correction is applied to the mean M0, not to the
            // intermediate NP, giving CN.
            NP = (M0 + X6 * SecF);
            if (NP >= 360) {
                NP = NP - 360;
            }
            if (NP < 0) {
                NP = NP + 360;
            }
            CN = NP;
            // Step 4: fold the angle from CN to the mean sun; the folded Q both sets the
            // retrograde flag and feeds the final full first correction.
            Q = x - CN;
            if (Q < 0) {
                Q += 360;
            }
            if (Q <= 180) {
                SecF = 1;
            }
            if (Q > 180 && Q < 360) {
                SecF = -1;
            }
            if (Q > 180) {
                Q = 360 - Q;
            }
            vk = 169.392457108346;
            e = 190.607542891654;
            retro = 0;
            // e doubles as the upper bound of the retrograde window here and is reset to 235 right
            // after, so the order of these assignments matters.
            if (Q >= vk && Q < e) {
                retro = 1;
            }

            e = 235;
            f = 232;
            EMC = 0;
            Alpha2 = Q;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            X6 = rd * Math.Atan((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd) / (rd * 60 + (e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd)));
            // The final longitude is CN plus the full first correction, wrapped once each way.
            y = (CN + X6 * SecF);
            if (y >= 360) {
                y = y - 360;
            }
            if (y < 0) {
                y = y + 360;
            }
        }

        /// <summary>
        /// Planet Mercury   
        ///  mean longitude and anomaly, correction eccentricity
        ///  and  ecliptical longitude    
        /// </summary>
        /// <param name="d">double, Ahargan value.</param>
        /// <param name="n">double, longitude difference in degre.</param>
        /// <param name="x">double, mean longitude of the sun.</param>
        /// <param name="y">double (ref), longitude result in degre.</param>
        /// <param name="retro">byte (ref), retrograde result.</param>
        internal void ComputeMercuryPosition(double d, double n, double x, ref double y, ref byte retro) {
            double M0, M2, V, e, f, EMC, Alpha2, ret, X6, NP, Q, CN, vk;
            double SecF = 0;
            // Follows Mars' four steps with the mean sun x and M0 exchanged: the folded angles run
            // from x to M0, and the corrections build on x rather than M0.
            M0 = ((d / 87.96970228119882) - (astro.WholePart(d / 87.96970228119882))) * 360;
            M2 = d / 365.2587564814815 - (3179 + Convert.ToInt64((d / 365.258756481482 - 3179)));
            V = 3.1215202568113E-09 * (1955883179 + Convert.ToInt64((d / 365.258756481482 - 3179.0)) + M2);
            M0 = M0 - (n / 360 * 4.152097222222222) + V;
            if (M0 < 0) {
                M0 += 360;
            }
            if (M0 >= 360) {
                M0 -= 360;
            }
            M2 = ((1955880000 + (d / 365.2587564814815)) / 4320000000 * 368 - astro.WholePart((1955880000 + (d / 365.2587564814815)) / 4320000000 * 368)) * 360;
            if (M2 >= 360) {
                M2 -= 360;
            }
            if (M2 < 0) {
                M2 += 360;
            }
            ret = M0 - x;
            if (ret < 0) {
                ret += 360;
            }
            if (ret <= 180) {
                SecF = 1;
            }
            if (ret > 180 && ret <= 360) {
                ret = 360 - ret;
                SecF = -1;
            }

            double rd = 57.2957795130823;
            // First correction uses e = 133, f = 132 and EMC 0; at A = 90, p = 132/360 and the
            // kernel gives about 20.1°.
            e = 133;
            f = 132;
            EMC = 0;
            Alpha2 = ret;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            X6 = rd * Math.Atan(((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))) / (rd * 60 + ((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60)) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))));

            y = x + (X6 / 2 * SecF);
            if (y >= 360) {
                y = y - 360;
            }
            if (y < 0) {
                y = y + 360;
            }

            ret = M2 - y;
            if (ret < 0) {
                ret += 360;
            }
            if (ret <= 180) {
                SecF = 1;
            }
            if (ret > 180 && ret < 360) {
                SecF = -1;
            }
            if (ret > 180) {
                ret = 360 - ret;
            }

            // Second correction uses e = 30, f = 28 and EMC = 2.2297; e and f keep these values
            // for the repeat below, where only EMC is set again.
            e = 30;
            f = 28;
            EMC = 2.229731213;
            Alpha2 = ret;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            X6 = rd * Math.Atan((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd) / (rd * 60 + (e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd)));

            NP = (y + (X6 / 2 * SecF));
            if (NP >= 360) {
                NP = NP - 360;
            }
            if (NP < 0) {
                NP = NP + 360;
            }
            ret = M2 - NP;
            if (ret < 0) {
                ret += 360;
            }
            if (ret <= 180) {
                SecF = 1;
            }
            if (ret > 180 && ret < 360) {
                SecF = -1;
            }
            if (ret > 180) {
                ret = 360 - ret;
            }
            EMC = 2.229731213;
            Alpha2 = ret;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            X6 = rd * Math.Atan((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd) / (rd * 60 + (e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd)));

            // The full second correction is applied to the mean sun x to form CN.
            NP = (x + X6 * SecF);
            if (NP >= 360) {
                NP = NP - 360;
            }
            if (NP < 0) {
                NP = NP + 360;
            }
            CN = NP;
            Q = M0 - CN;
            if (Q < 0) {
                Q += 360;
            }
            if (Q <= 180) {
                SecF = 1;
            }
            if (Q > 180 && Q < 360) {
                SecF = -1;
            }
            if (Q > 180) {
                Q = 360 - Q;
            }
            // The retrograde window is [145.003089170517, 214.996910829483); e doubles as the
            // upper bound and is reset to 133 afterwards.
            vk = 145.003089170517;
            e = 214.996910829483;
            retro = 0;
            if (Q >= vk && Q < e) {
                retro = 1;
            }

            e = 133;
            f = 132;
            EMC = 0;
            Alpha2 = Q;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            X6 = rd * Math.Atan(((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))) / (rd * 60 + ((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60)) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))));

            y = (CN + X6 * SecF);
            if (y >= 360) {
                y = y - 360;
            }
            if (y < 0) {
                y = y + 360;
            }
        }

        /// <summary>
        /// Planet Jupiter
        ///  mean longitude and anomaly, correction eccentricity
        ///  and  ecliptical longitude    
        /// </summary>
        /// <param name="d">double, Ahargan value.</param>
        /// <param name="n">double, longitude difference in degre.</param>
        /// <param name="x">double, mean longitude of the sun.</param>
        /// <param name="y">double (ref), longitude result in degre.</param>
        /// <param name="retro">byte (ref), retrograde result.</param>
        internal void ComputeJupiterPosition(double d, double n, double x, ref double y, ref byte retro) {
            double M0, M2, V, e, f, EMC, Alpha2, ret, X6, NP, Q, CN, vk;
            double SecF = 0;
            // Same orientation as Mars (angles from M0 to the mean sun, corrections applied to
            // M0), with a period of 4332.320652352973 days.
            M0 = ((d / 4332.320652352973) - (astro.WholePart(d / 4332.320652352973))) * 360;
            M2 = d / 365.2587564814815 - (3179 + Convert.ToInt64((d / 365.258756481482 - 3179)));
            V = -1.56076012840565E-09 * (1955883179 + Convert.ToInt64((d / 365.258756481482 - 3179.0)) + M2);
            M0 = M0 - (n / 360 * .08431018518518518) + V;
            if (M0 < 0) {
                M0 += 360;
            }
            if (M0 >= 360) {
                M0 -= 360;
            }

            M2 = ((1955880000 + (d / 365.2587564814815)) / 4320000000 * 900 - astro.WholePart((1955880000 + (d / 365.2587564814815)) / 4320000000 * 900)) * 360;

            if (M2 >= 360) {
                M2 -= 360;
            }
            if (M2 < 0) {
                M2 += 360;
            }

            ret = x - M0;
            if (ret < 0) {
                ret += 360;
            }
            if (ret <= 180) {
                SecF = 1;
            }
            if (ret > 180 && ret <= 360) {
                ret = 360 - ret;
                SecF = -1;
            }

            double rd = 57.2957795130823;
            // Here e < f, so p = (70 + 2·sin A)/360 grows with A instead of shrinking; at A = 90,
            // p = 72/360 and the kernel gives about 11.3°.
            e = 70;
            f = 72;
            EMC = 0;
            Alpha2 = ret;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            X6 = rd * Math.Atan(((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))) / (rd * 60 + ((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60)) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))));
            y = M0 + X6 / 2 * SecF;
            // These are while loops, so any number of whole turns is removed from y, unlike the
            // single wraps elsewhere.
            while (y >= 360) {
                y = y - 360;
            }
            while (y < 0) {
                y = y + 360;
            }

            ret = M2 - y;
            if (ret < 0) {
                ret += 360;
            }
            if (ret <= 180) {
                SecF = 1;
            }
            if (ret > 180 && ret < 360) {
                SecF = -1;
            }
            if (ret > 180) {
                ret = 360 - ret;
            }

            // Second correction uses e = 33, f = 32 and EMC = 2.5473, unchanged in the repeat
            // below.
            e = 33;
            f = 32;
            EMC = 2.547318183;
            Alpha2 = ret;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            X6 = rd * Math.Atan((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd) / (rd * 60 + (e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd)));

            NP = (y + (X6 / 2 * SecF));
            if (NP >= 360) {
                NP = NP - 360;
            }
            if (NP < 0) {
                NP = NP + 360;
            }
            ret = M2 - NP;
            if (ret < 0) {
                ret += 360;
            }
            if (ret <= 180) {
                SecF = 1;
            }
            if (ret > 180 && ret < 360) {
                SecF = -1;
            }
            if (ret > 180) {
                ret = 360 - ret;
            }
            EMC = 2.547318183;
            Alpha2 = ret;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            X6 = rd * Math.Atan((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd) / (rd * 60 + (e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd)));
            NP = (M0 + X6 * SecF);
            if (NP >= 360) {
                NP = NP - 360;
            }
            if (NP < 0) {
                NP = NP + 360;
            }
            CN = NP;
            Q = x - CN;
            if (Q < 0) {
                Q += 360;
            }
            if (Q <= 180) {
                SecF = 1;
            }
            if (Q > 180 && Q < 360) {
                SecF = -1;
            }
            if (Q > 180) {
                Q = 360 - Q;
            }

            // The retrograde window is [123.999650368356, 236.000349631644); e is then restored to
            // 70 for the final correction.
            vk = 123.999650368356;
            e = 236.000349631644;
            retro = 0;
            if (Q >= vk && Q < e) {
                retro = 1;
            }


            e = 70;
            f = 72;
            EMC = 0;
            Alpha2 = Q;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            X6 = rd * Math.Atan(((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))) / (rd * 60 + ((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60)) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))));

            y = (CN + X6 * SecF);
            if (y >= 360) {
                y = y - 360;
            }
            if (y < 0) {
                y = y + 360;
            }
        }

        /// <summary>
        /// Planet Venus     
        ///  mean longitude and anomaly, correction eccentricity
        ///  and  ecliptical longitude
        /// </summary>
        /// <param name="d">double, Ahargan value.</param>
        /// <param name="n">double, longitude difference in degre.</param>
        /// <param name="x">double, mean longitude of the sun.</param>
        /// <param name="y">double (ref), longitude result in degre.</param>
        /// <param name="retro">byte (ref), retrograde result.</param>
        internal void ComputeVenusPosition(double d, double n, double x, ref double y, ref byte retro) {
            double M0, M2, V, e, f, EMC, Alpha2, ret, X6, NP, Q, CN, vk;
            double SecF = 0;
            // Same orientation as Mercury: angles run from the mean sun x to M0 and the
            // corrections build on x. The period is 224.6985675503562 days.
            M0 = ((d / 224.6985675503562) - (astro.WholePart(d / 224.6985675503562))) * 360;
            M2 = d / 365.2587564814815 - (3179 + Convert.ToInt64((d / 365.258756481482 - 3179)));
            V = -2.34114019260847E-09 * (1955883179 + Convert.ToInt64((d / 365.258756481482 - 3179.0)) + M2);
            M0 = M0 - (n / 360 * 1.62555) + V;
            
            if (M0 < 0) {
                M0 += 360;
            }
            if (M0 >= 360) {
                M0 -= 360;
            }
            
            M2 = ((1955880000 + (d / 365.2587564814815)) / 4320000000 * 535 - astro.WholePart((1955880000 + (d / 365.2587564814815)) / 4320000000 * 535)) * 360;
            if (M2 >= 360) {
                M2 -= 360;
            }
            
            if (M2 < 0) {
                M2 += 360;
            }

            ret = M0 - x;
            if (ret < 0) {
                ret += 360;
            }
            if (ret <= 180) {
                SecF = 1;
            }
            
            if (ret > 180 && ret <= 360) {
                ret = 360 - ret;
                SecF = -1;
            }

            double rd = 57.2957795130823;
            // First correction uses e = 262 and f = 260; at A = 90, p = 260/360 and the kernel
            // gives about 35.8°.
            e = 262;
            f = 260;
            EMC = 0;
            Alpha2 = ret;
            
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            
            X6 = rd * Math.Atan(((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))) / (rd * 60 + ((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60)) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))));
            y = x + (X6 / 2 * SecF);
           
            if (y >= 360) {
                y = y - 360;
            }
            if (y < 0) {
                y = y + 360;
            }

            ret = M2 - y;
            if (ret < 0) {
                ret += 360;
            }
            if (ret <= 180) {
                SecF = 1;
            }
            if (ret > 180 && ret < 360) {
                SecF = -1;
            }
            if (ret > 180) {
                ret = 360 - ret;
            }

            // Second correction uses e = 12, f = 11 and EMC = 0.8753862433, also reused in the
            // repeat.
            e = 12;
            f = 11;
            EMC = 0.8753862433;
            Alpha2 = ret;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            X6 = rd * Math.Atan((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd) / (rd * 60 + (e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd)));

            NP = (y + (X6 / 2 * SecF));
            if (NP >= 360) {
                NP = NP - 360;
            }
            if (NP < 0) {
                NP = NP + 360;
            }
            ret = M2 - NP;
            if (ret < 0) {
                ret += 360;
            }
            if (ret <= 180) {
                SecF = 1;
            }
            if (ret > 180 && ret < 360) {
                SecF = -1;
            }
            if (ret > 180) {
                ret = 360 - ret;
            }
            EMC = 0.8753862433;
            Alpha2 = ret;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            X6 = rd * Math.Atan((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd) / (rd * 60 + (e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * (rd * 60) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd)));
            NP = (x + X6 * SecF);
           
            if (NP >= 360) {
                NP = NP - 360;
            }
            
            if (NP < 0) {
                NP = NP + 360;
            }
            
            CN = NP;
            Q = M0 - CN;
            if (Q < 0) {
                Q += 360;
            }
            if (Q <= 180) {
                SecF = 1;
            }
            if (Q > 180 && Q < 360) {
                SecF = -1;
            }
            if (Q > 180) {
                Q = 360 - Q;
            }
            // The retrograde window is [167, 193); e returns to 262 afterwards.
            vk = 167;
            e = 193;
            retro = 0;
            if (Q >= vk && Q < e) {
                retro = 1;
            }

            e = 262;
            f = 260;
            EMC = 0;
            Alpha2 = Q;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            X6 = rd * Math.Atan(((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))) / (rd * 60 + ((e - (e - f) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60)) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))));

            y = (CN + X6 * SecF);
            if (y >= 360) {
                y = y - 360;
            }
            if (y < 0) {
                y = y + 360;
            }
        }

        /// <summary>
        /// Planet Saturn
        ///  mean longitude and anomaly, correction eccentricity
        ///  and  ecliptical longitude    
        /// </summary>
        /// <param name="d">double, Ahargan value.</param>
        /// <param name="n">double, longitude difference in degre.</param>
        /// <param name="x">double, mean longitude of the sun.</param>
        /// <param name="y">double (ref), longitude result in degre.</param>
        /// <param name="retro">byte (ref), retrograde result.</param>
        internal void ComputeSaturnPosition(double d, double n, double x, ref double y, ref byte retro) {
            double M0, M2, V;
            int SecF = 0;
            // Same four steps and orientation as Mars, with a period of 10765.773074613831 days
            // and SecF held as an int.
            M0 = ((d / 10765.773074613831) - (astro.WholePart(d / 10765.773074613831))) * 360;
            M2 = d / 365.2587564814815 - (3179 + Convert.ToInt64(d / 365.258756481482 - 3179));
            V = 2.34114019260847E-09 * (1955883179 + Convert.ToInt64(d / 365.258756481482 - 3179) + M2);
            M0 = M0 - (n / 360 * .03392777777777778) + V;
            if (M0 < 0) {
                M0 += 360;
            }
            if (M0 >= 360) {
                M0 -= 360;
            }

            M2 = ((1955880000 + (d / 365.2587564814815)) / 4320000000 * 39 - astro.WholePart((1955880000 + (d / 365.2587564814815)) / 4320000000 * 39)) * 360;
            if (M2 >= 360) {
                M2 -= 360;
            }
            if (M2 < 0) {
                M2 += 360;
            }
            double Ret = x - M0;

            if (Ret < 0) {
                Ret += 360;
            }

            if (Ret <= 180) {
                SecF = 1;
            }

            if (Ret > 180 & Ret <= 360) {
                Ret = 360 - Ret;
                SecF = -1;
            }

            double Alpha2, EMC, f, NP, CN1, NP3, Ret2, e, e5, rd = 57.2957795130823;
            f = 39;
            e = 40;
            EMC = 0;
            Alpha2 = Ret;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            // The kernel is written with f first, p = (f − (f − e)·sin A)/360, so f = 39, e = 40
            // makes p = (39 + sin A)/360; at A = 90 the correction is about 6.3°.
            e5 = rd * Math.Atan(((f - (f - e) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))) / (rd * 60 + ((f - (f - e) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60)) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))));

            NP = (M0 + e5 / 2 * SecF);
            if (NP >= 360) {
                NP = NP - 360;
            }
            if (NP < 0) {
                NP = NP + 360;
            }
            CN1 = NP;
            NP3 = (M2 - NP);

            if (NP3 < 0) {
                NP3 += 360;
            }

            if (NP3 <= 180) {
                SecF = 1;
            }
            
            if (NP3 > 180 && NP3 < 360) {
                SecF = -1;
            }

            if (NP3 > 180) {
                NP3 = 360 - NP3;
            }

            Ret2 = NP3;
            // Second correction uses f = 49, e = 48 and EMC = 3.8226 for both its passes.
            f = 49;
            e = 48;
            EMC = 3.822553729;

            Alpha2 = Ret2;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            e5 = rd * Math.Atan(((f - (f - e) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))) / (rd * 60 + ((f - (f - e) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60)) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))));
            // Half of the second correction is added to CN1, the half-corrected position, before
            // the angle to M2 is measured again.
            NP = (CN1 + e5 * SecF / 2);
            NP3 = (M2 - NP);

            // NP is left unwrapped, so the range checks act on NP3 instead.
            if (NP3 >= 360) {
                NP3 = NP3 - 360;
            }

            if (NP3 < 0) {
                NP3 = NP3 + 360;
            }

            if (NP3 <= 180) {
                SecF = 1;
            }

            if (NP3 > 180 && NP3 < 360) {
                SecF = -1;
            }

            if (NP3 > 180) {
                NP3 = 360 - NP3;
            }

            EMC = 3.822553729;
            Alpha2 = NP3;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            
            e5 = rd * Math.Atan(((f - (f - e) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))) / (rd * 60 + ((f - (f - e) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60)) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))));
            // The full second correction on the mean M0 gives CB.
            double CB = (M0 + e5 * SecF);

            if (CB >= 360) {
                CB = CB - 360;
            }
            
            if (CB < 0) {
                CB = CB + 360;
            }
            
            y = CB;
            double vk2 = x - y;
            
            if (vk2 < 0) {
                vk2 += 360;
            }
            if (vk2 <= 180) {
                SecF = 1;
            }

            if (vk2 > 180 & vk2 < 360) {
                SecF = -1;
            }

            if (vk2 > 180) {
                vk2 = 360 - vk2;
            }

            // The retrograde window is [114.8, 245.2), on the folded angle between the mean sun
            // and CB.
            double vk3 = 114.8;
            double vk4 = 245.2;
            retro = 0;
            if (vk2 >= vk3 && vk2 < vk4) {
                retro = 1;
            }
            f = 39; 
            e = 40; 
            EMC = 0;

            Alpha2 = vk2;
            if (Alpha2 == 0) {
                Alpha2 = 0.00000000001;
            }
            e5 = rd * Math.Atan(((f - (f - e) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60) * Math.Sin((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))) / (rd * 60 + ((f - (f - e) * Math.Sin(Alpha2 / rd)) / 360 * ((rd * 60)) * Math.Cos((Alpha2 + EMC * Math.Sin(Alpha2 / rd)) / rd))));
            // The final full first correction is added to CB, held in y, then wrapped once each
            // way.
            y = (y + e5 * SecF);

            if (y >= 360) {
                y = y - 360;
            }

            if (y < 0) {
                y = y + 360;
            }
        }

        /// <summary>
        /// Longitude of the lunar node
        /// </summary>
        /// <param name="d">double, Ahargan value.</param>
        /// <param name="n">double, longitude difference in degree.</param>
        /// <param name="x">double (ref), longitude of the node.</param>
        internal void ComputeLunarNode(double d, double n, ref double x) {
            double ecl, NendSun, FNS, DNS;
            // The divisor is negative, so the angle runs backward as d grows; it is the quotient
            // minus astro.WholePart of it, times 360.
            ecl = ((d / -6794.39983120764) - (astro.WholePart(d / -6794.39983120764))) * 360;
            // Uses the same rounding split as the planet routines: 1955883179 + rounded count +
            // NendSun equals 1955880000 + d/365.2587564814815, scaled into FNS by a negative rate.
            NendSun = d / 365.2587564814815 - (3179 + Convert.ToInt64(d / 365.258756481482 - 3179));
            FNS = -7.80380064202824E-10 * (1955883179 + Convert.ToInt64(d / 365.258756481482 - 3179) + NendSun);

            // The rate is negative too, so a positive offset n increases ecl; each wrap is written
            // twice, allowing up to two turns of correction each way.
            ecl = ecl - (n / 360 * -.0537587962962963) + FNS;
            if (ecl < 0) {
                ecl += 360;
            }
            if (ecl < 0) {
                ecl += 360;
            }
            if (ecl >= 360) {
                ecl -= 360;
            }
            if (ecl >= 360) {
                ecl -= 360;
            }
            DNS = ecl;
            x = DNS;
        }

        /// <summary>
        /// Longitude of the opposite lunar node
        /// </summary>
        /// <param name="d">double, Ahargan value.</param>
        /// <param name="n">double, longitude difference in degree.</param>
        /// <param name="x">double (ref), longitude of the opposite node.</param>
        internal void ComputeOppositeLunarNode(double d, double n, ref double x) {
            double s4 = 0, s5;
            ComputeLunarNode(d, n, ref s4);
            // Shifts the node from ComputeLunarNode by 180 degrees through Astronomy.Modulo with
            // 360.
            s5 = Astronomy.Modulo(s4 - 180, 360.0);

            x = s5;
        }

        /// <summary>
        /// Sun rise time correction
        /// </summary>
        /// <param name="d">double, Ahargan value.</param>
        /// <param name="n">double, geographic latitude in degre.</param>
        /// <param name="x">double, longitude difference in degree.</param>
        internal double ComputeAscendantTime(double d, double n, double x) {
            double rd = (57.29577951308232);

            double k = 0, h = 0, s, os = 0, om = 0, vv;
            double NS, Cos, GNSun, hasil;
            int IF2 = 0;
            int repat = 0;

            // Keeps the caller's Ahargan as the upper limit, since d itself is overwritten on each
            // pass.
            vv = d;

            // Runs exactly five passes. Each pass rebuilds d from astro.WholePart of the previous d plus
            // os/60, so the sun is re-evaluated at the offset found last time. A d beyond the
            // input vv is pulled back one day.
            do {
                d = astro.WholePart(d) + os / 60;

                if (d > vv) {
                    d = d - 1;
                }


                // s is the sun's true longitude k plus the correction from ComputeSegment108,
                // which stays within ±27.
                NS = ComputeSegment108(d);
                ComputeTwoBodyLongitudes(d, x, ref k, ref h);

                s = NS + k;
                if (s > 360) {
                    s -= 360;
                }


                // om folds s into 0–90, and IF2 is +1 for s up to 180 and −1 beyond; s = 200 gives
                // om 20 and IF2 −1.
                if (s <= 90) {
                    om = s;
                }
                else {
                    if (s > 90 && s <= 180) {
                        om = 180 - s;
                    } else {
                        if (s > 180 && s <= 270) {
                            om = s - 180;
                        } else {
                            if (s > 270 && s <= 360) {
                                om = 360 - s;
                            }
                        }
                    }
                }


                if (s <= 180) {
                    IF2 = 1;
                }
                else {
                    if (s > 180) {
                        IF2 = -1;
                    }
                }

                // Takes arcsin(sin om · sin 24°) in degrees, then 10 × arcsin(tan of that · tan
                // latitude). The first product is at most sin 24°, so the first arcsine is always
                // defined.
                Cos = Math.Sin(om / rd) * Math.Sin(24 / rd);
                Cos = rd * Math.Atan(Cos / Math.Sqrt(-Cos * Cos + 1));

                GNSun = Math.Tan(Cos / rd) * Math.Tan(n / rd);
                // Clamped just below 1 so the arcsine identity atan(v/√(1−v²)) never divides by
                // zero.
                if (GNSun >= 1) { GNSun = 0.99999999999999; }

                GNSun = 10 * rd * Math.Atan(GNSun / Math.Sqrt(-GNSun * GNSun + 1));

                // With om 0 or latitude 0, GNSun is 0, hasil 45 and os 15, so the next pass
                // evaluates the sun at WholePart(d) + 0.25; the method then returns os / 2.5, here
                // 6.
                hasil = 45 + (GNSun / 60) * IF2;
                os = 60 - hasil;
                repat = repat + 1;
            } while (repat != 5);
            return (os / 2.5);
        }
       
        /// <summary>
        /// Ascensional differences of the first three signs
        /// </summary>
        /// <param name="d">double, geographic latitude in degre.</param>
        /// <param name="n">double, degrees per radian.</param>
        /// <param name="x">double (ref), difference for the first sign.</param>
        /// <param name="y">double (ref), difference for the second sign.</param>
        /// <param name="x4">double (ref), difference for the third sign.</param>
        private void ComputeAscensionalDifferences(double d, double n, ref double x, ref double y, ref double x4) {
            double Cos,ChToProce,Cos2;

            // For ecliptic points 30°, 60° and 90°, arcsin(sin λ · sin 24°) gives an angle δ, and
            // 4 × arcsin(tan δ · tan latitude) in degrees gives a cumulative value.
            Cos = (Math.Sin(30 / n) * (Math.Sin(24 / n)));
            Cos2 = n * Math.Atan(Cos / (Math.Sqrt(-Cos * Cos + 1)));

            ChToProce = Math.Tan(Cos2 / n) * Math.Tan(d / n);
            // Clamped just below 1 so the arcsine identity never divides by zero.
            if (ChToProce >= 1) {
                ChToProce = 0.999999999999999;
            }

            // x covers 0–30°, y the 30–60° increment and x4 the 60–90° increment, so x + y + x4
            // equals the cumulative value at 90°; latitude 0 makes all three 0.
            x = 4 * n * Math.Atan(ChToProce / (Math.Sqrt(-ChToProce * ChToProce + 1)));

            Cos = (Math.Sin(60 / n) * Math.Sin(24 / n));
            Cos2 = n * Math.Atan(Cos / (Math.Sqrt(-Cos * Cos + 1)));
            ChToProce = (Math.Tan(Cos2 / n) * (Math.Tan(d / n)));
            if (ChToProce >= 1) { ChToProce = 0.999999999999999; }

            y = 4 * n * Math.Atan(ChToProce / Math.Sqrt(-ChToProce * ChToProce + 1)) - x;

            Cos = (Math.Sin(90 / n) * (Math.Sin(24 / n)));
            Cos2 = n * Math.Atan(Cos / (Math.Sqrt(-Cos * Cos + 1)));
            double ChToProce2 = Math.Tan(Cos2 / n) * Math.Tan(d / n);
            if (ChToProce2 >= 1) {
                ChToProce2 = 0.999999999999999;
            }

            x4 = 4 * n * Math.Atan(ChToProce2 / Math.Sqrt(-ChToProce2 * ChToProce2 + 1)) - x - y;
        }

        /// <summary>
        /// Returns an offset for ecliptic longitude x at latitude d, with n degrees per radian and
        /// y = ±1 setting the sign of the latitude term. ComputeHouseCuspLongitude and
        /// ComputeCuspIteration subtract two such offsets to get an elapsed time.
        /// </summary>
        private double ComputeRisingTimeOffset(double d, double n, double x, double y) {
            double result = 0;
            double f = 0;
            double ve = 24;

            double nevas;
            // nevas = arcsin(sin 24° · sin x), and the latitude term is to = y × 4 × arcsin(tan d
            // · tan nevas).
            double GNAng1 = Math.Sin(ve / n) * Math.Sin(x / n);
            nevas = n * Math.Atan(GNAng1 / Math.Sqrt(-GNAng1 * GNAng1 + 1));
            double ChToProce = Math.Tan(d / n) * Math.Tan(nevas / n);
            double to = y * (4 * n * Math.Atan(ChToProce / Math.Sqrt(-ChToProce * ChToProce + 1)));

            // Divides sin x · cos 24° by cos(24° · sin x), then takes 4 × arcsin in degrees; at x
            // = 90 the ratio is mathematically cos 24°/cos 24° = 1.
            double GNAng2 = Math.Sin(x / n) * Math.Cos(ve / n) / Math.Cos(ve * Math.Sin(x / n) / n);
            // Exact ±1 become ±360, i.e. 4 × 90; x = 0 gives 0, and x = 90 at latitude 0 gives
            // about 360.
            if (GNAng2 == 1) {
                f = 360;
            }
            if (GNAng2 == -1) {
                f = -360;
            }
            if (GNAng2 != 1 && GNAng2 != -1) {
                f = 4 * n * Math.Atan(GNAng2 / Math.Sqrt(-GNAng2 * GNAng2 + 1));
            }
            result = f + to;
            return result;
        }

        /// <summary>
        /// Longitude reached inside a sign for a given rising time
        /// </summary>
        /// <param name="d">double, geographic latitude in degre.</param>
        /// <param name="n">double, degrees per radian.</param>
        /// <param name="x">double, rising time value.</param>
        /// <param name="y">double, sign number.</param>
        /// <param name="d4">double, position inside the sign.</param>
        /// <param name="x4">double, remaining time.</param>
        /// <param name="X6">double, correction in degre.</param>
        private double ComputeCuspIteration(double d, double n, double x, double y, double d4, double x4, double X6) {
            double result = 0, x3 = 0, GNSun = d4, Step = 0;
            // X1 = y·30 is the end of sign y, the boundary from which the remaining time x4 is
            // measured. x3 is −1 below 90° or from 270° on and +1 between, matching the sign
            // choice in ComputeHouseCuspLongitude.
            double X1 = y * 30;
            if (X1 < 90 || X1 >= 270) {
                x3 = -1;
            }
            else {
                x3 = 1;
            }
            // p1 holds the offset at that boundary, against which each later offset is compared.
            x = ComputeRisingTimeOffset(d, n, X1, x3);

            double p1 = x;
            X1 = y * 30 + GNSun;

            double PerText, Abs8, PerProce;
            // Secant-style search starting GNSun degrees past the boundary. Each pass measures the
            // time elapsed since the boundary, takes its shortfall against x4 and moves X1 by
            // shortfall × GNSun/x4 degrees; it stops once a step is 0.000138 or smaller.
            do {
                X1 = X1 + Step;
                if (X1 < 90 || X1 >= 270) {
                    x3 = -1;
                }
                else {
                    x3 = 1;
                }

                x = ComputeRisingTimeOffset(d, n, X1, x3);
                PerText = x;
                Abs8 = Math.Abs(PerText - p1);
                PerProce = x4 - Abs8;
                Step = PerProce * GNSun / x4;
            } while (Math.Abs(Step) > 0.000138);

            // The last step is added once more, then the correction X6 is removed and the
            // longitude wrapped into 0–360.
            double X8 = X1 + Step - X6;

            if (X8 < 0) { X8 += 360; }
            if (X8 >= 360) { X8 -= 360; }
            result = X8;
            return result;
        }

        /// <summary>
        /// Finds the longitude reached after time d·24 from the corrected sun position y + X1, then
        /// adds back the sun's motion x − y. CalcAscendant passes DF, the latitude, the two sun
        /// longitudes and the 108-part correction.
        /// </summary>
        internal double ComputeHouseCuspLongitude(double d, double n, double x, double y, double X1) {
            double result = 0;
            double f = 0;
            double rd = 57.29577951308232;
            
            double Y1 = y + X1;
            if (Y1 >= 360) { Y1 -= 360; }
            // X3 is the 1-based sign holding Y1 (Y1 = 100 gives 1 + 3 = 4), and X3·30 = 120 is
            // that sign's end; f is −1 for signs 1–3 and 10–12.
            double X3 = 1 + astro.WholePart(Y1 / 30);
            
            double X4 = d * 24; 
            if (X3 <= 3 || X3 > 9) { f = -1; } else { f = 1; }

            double p1 = Y1;
            // AK and AT are the offsets at Y1 and at the sign's end; EQ, their difference, is the
            // time needed to reach the end of the current sign.
            double PerText = ComputeRisingTimeOffset(n, rd, p1, f);
            double AK = PerText;

            p1 = X3 * 30;
            PerText = ComputeRisingTimeOffset(n, rd, p1, f);
            double AT = PerText;
            double EQ = Math.Abs(AT - AK);

            // Y1, X3, X4 and f are recomputed from the same inputs and so hold the same values as
            // above.
            Y1 = y + X1;
            if (Y1 >= 360) {
                Y1 -= 360;
            }

            X3 = 1 + astro.WholePart(Y1 / 30);
            X4 = d * 24;
            if (X3 <= 3 || X3 > 9) { f = -1; } else { f = 1; }


            // The time falls inside the current sign: a linear share of the degrees left, PL =
            // X4/EQ × (X3·30 − Y1), is refined twice by the time still unaccounted for. With EQ
            // 100, X4 25 and 20 degrees left, PL = 5.
            if (X4 <= EQ) {
                double PL = X4 / EQ * (X3 * 30 - Y1);
                double PM = 0;
                p1 = Y1 + PL + PM;
                PerText = ComputeRisingTimeOffset(n, rd, p1, f);
                double AS = PerText;
                double PN = Math.Abs(AK - AS);
                double PO = X4 - PN;
                double QP;
                // X4 = 0 would divide by zero in the scaling, so PL is used unscaled.
                if (X4 == 0) {
                    QP = PL;
                }
                else {
                    QP = PL * (PO / X4);
                };

                p1 = Y1 + PL + PM + QP;
                PerText = ComputeRisingTimeOffset(n, rd, p1, f);
                double AY = PerText;
                double SY = Math.Abs(AK - AY);
                double PZ = X4 - SY;
                double AB;
                if (X4 == 0) {
                    AB = PL;
                }
                else {
                    AB = PL * (PZ / X4);
                }

                // X1 is taken off again, since the search started from the sun's longitude plus
                // that correction.
                result = Y1 + PL + PM + QP + AB - X1;

                if (result < 0) {
                    result += 360;
                }
                
            }
            else {
                // The time runs past the current sign. AC[1..12] lists sign numbers starting at
                // the current one and wrapping after 12, so Y1 = 100 gives 4, 5, …, 12, 1, 2, 3.
                double[] AC = new double[13];
                double[] AD = new double[13];
                AC[1] = 1 + astro.WholePart(Y1 / 30);
                if (AC[1] > 12) { AC[1] = AC[1] - 12; }

                AC[2] = 1 + AC[1];
                if (AC[2] > 12) { AC[2] = AC[2] - 12; }

                AC[3] = 1 + AC[2];
                if (AC[3] > 12) { AC[3] = AC[3] - 12; }

                AC[4] = 1 + AC[3];
                if (AC[4] > 12) { AC[4] = AC[4] - 12; }

                AC[5] = 1 + AC[4];
                if (AC[5] > 12) { AC[5] = AC[5] - 12; }

                AC[6] = 1 + AC[5];
                if (AC[6] > 12) { AC[6] = AC[6] - 12; }

                AC[7] = 1 + AC[6];
                if (AC[7] > 12) { AC[7] = AC[7] - 12; }

                AC[8] = 1 + AC[7];
                if (AC[8] > 12) { AC[8] = AC[8] - 12; }

                AC[9] = 1 + AC[8];
                if (AC[9] > 12) { AC[9] = AC[9] - 12; }

                AC[10] = 1 + AC[9];
                if (AC[10] > 12) { AC[10] = AC[10] - 12; }

                AC[11] = 1 + AC[10];
                if (AC[11] > 12) { AC[11] = AC[11] - 12; }

                AC[12] = 1 + AC[11];
                if (AC[12] > 12) { AC[12] = AC[12] - 12; }

                double SS = 0;
                double ST = 0;
                double SU = 0;
                double SV = 0;
                ComputeAscensionalDifferences(n, rd, ref SS, ref ST, ref SU);

                // Signs mirrored around the circle share a base (BX, BZ or CB), minus the
                // ascensional difference for signs 1–3 and 10–12 and plus it for 4–9. The bases
                // sum to 360 and the differences cancel, so the twelve AD values total 1440.
                double BX = 111.35305984450467;
                double BZ = 119.86064432039869;
                double CB = 128.78629583509664;
                int i;
                for (i = 1; i <= 12; i++) {
                    if (AC[i] == 1 || AC[i] == 12) {
                        AD[i] = BX - SS;
                    }
                    if (AC[i] == 2 || AC[i] == 11) {
                        AD[i] = BZ - ST;
                    }
                    if (AC[i] == 3 || AC[i] == 10) {
                        AD[i] = CB - SU;
                    }
                    if (AC[i] == 4 || AC[i] == 9) {
                        AD[i] = CB + SU;
                    }
                    if (AC[i] == 5 || AC[i] == 8) {
                        AD[i] = BZ + ST;
                    }
                    if (AC[i] == 6 || AC[i] == 7) {
                        AD[i] = BX + SS;
                    }
                }

                // SV is the time left once the current sign has been crossed.
                if (X4 > EQ) {
                    SV = X4 - EQ;
                }

                int ND, NE, NF;
				double CF;
                // Walks forward sign by sign. If SV fits in the next sign's time AD[NE],
                // ComputeCuspIteration searches from the end of sign AC[ND], starting at
                // SV·30/AD[NE] degrees; otherwise that time is used up and the following sign is
                // tried the same way.
                for (ND = 1; ND <= 12; ND++) {
                    NE = ND + 1; NF = ND + 2;
                    if (NE == 13) { NE = 1; }
                    if (NF == 13) { NF = 1; }
                    if (NF == 14) { NF = 2; }
                    if (SV <= AD[NE]) {
                        CF = SV * 30 / AD[NE];
                        X3 = AC[ND];
                        result = ComputeCuspIteration(n, rd, AT, X3, CF, SV, X1);
                        // A result of exactly 0 counts as not found, and the walk continues.
                        if (result != 0) {
                            break;
                        }
                    }
                    if (SV >= AD[NE]) {
                        SV = SV - AD[NE];
                    }
                    if (SV < AD[NF]) {
                        double CG = SV * 30 / AD[NF];
                        X3 = AC[NE];
                        result = ComputeCuspIteration(n, rd, AT, X3, CG, SV, X1);
                        if (result != 0) {
                            break;
                        }
                    }
                }
            }

            // Adds the sun's motion between the two moments (x − y, wrapped into 0–360) to the
            // found longitude, then wraps once each way.
            double AQ2 = x - y;
            if (AQ2 < 0) {
                AQ2 += 360;
            }
            result = result + AQ2;

            if (result >= 360) { result -= 360; }

            if (result < 0)
            {
                result += 360;
            }

            return result;
        }
	}
}
