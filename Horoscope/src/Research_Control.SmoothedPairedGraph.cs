/*
 * Turns three series of grand totals in a DataTable into chart columns for two people and their
 * combined series. Each row's totals are scaled against MaxVal3 into Percent columns, and
 * ChartDataBuilder smooths the three percent series and the age table at SmoothLevel. A second
 * pass reads each row's year, derives each person's age from their birth date, and weights raw and
 * smoothed values by the age table entry for that person's Sex column. The compound columns
 * average the two people, and the filled table is then rebound to asug.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using DallaRa;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Printing;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Research_Control.xaml
    /// </summary>
    public partial class Research_Control : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// Rows must already carry the GrandTotal1..3, Date, Sex1 and Sex2 values and the Percent,
        /// Smooth, AgeGraphVal and SmoothAge columns. Results are written back into the same rows.
        /// </summary>
        public void PairedGraphAfterSmooth(ref System.Data.DataTable dtData, float[][] AgeGraph, Byte SmoothLevel, DallaRa.DtType dtDOB1, DallaRa.DtType dtDOB2, float MaxVal3)
        {
            float[] PercentVal1 = new float[dtData.Rows.Count], PercentVal2 = new float[dtData.Rows.Count], PercentVal3 = new float[dtData.Rows.Count];
            //----Make Graphs
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                if (Convert.ToSingle(dtData.Rows[i]["GrandTotal1"]) != 0)
                {
                    // The total is scaled against MaxVal3 and rounded to two decimals through
                    // formatting. For example, a total of 45 with MaxVal3 90 gives 45 / 90 * 10 =
                    // 5.00, and a total equal to MaxVal3 gives 10.
                    dtData.Rows[i]["Percent1"] = Convert.ToSingle(String.Format("{0:f2}", Convert.ToSingle(dtData.Rows[i]["GrandTotal1"]) / MaxVal3 * 10));
                }
                else
                {
                    dtData.Rows[i]["Percent1"] = Convert.ToSingle("0.00");
                }

                if (Convert.ToSingle(dtData.Rows[i]["GrandTotal2"]) != 0)
                {
                    dtData.Rows[i]["Percent2"] = Convert.ToSingle(String.Format("{0:f2}", Convert.ToSingle(dtData.Rows[i]["GrandTotal2"]) / MaxVal3 * 10));
                }
                else
                {
                    dtData.Rows[i]["Percent2"] = Convert.ToSingle("0.00");
                }

                if (Convert.ToSingle(dtData.Rows[i]["GrandTotal3"]) != 0)
                {
                    dtData.Rows[i]["Percent3"] = Convert.ToSingle(String.Format("{0:f2}", Convert.ToSingle(dtData.Rows[i]["GrandTotal3"]) / MaxVal3 * 10));
                }
                else
                {
                    dtData.Rows[i]["Percent3"] = Convert.ToSingle("0.00");
                }

                // The rounded percentages are kept in row order so they line up index for index
                // with the smoothed arrays read in the second loop.
                PercentVal1[i] = Convert.ToSingle(dtData.Rows[i]["Percent1"]);
                PercentVal2[i] = Convert.ToSingle(dtData.Rows[i]["Percent2"]);
                PercentVal3[i] = Convert.ToSingle(dtData.Rows[i]["Percent3"]);
            }

            ChartDataBuilder PDS = new ChartDataBuilder();
            float[] Smooth1 = PDS.SmoothPercentages(PercentVal1, PercentVal1.Length, SmoothLevel);
            float[] Smooth2 = PDS.SmoothPercentages(PercentVal2, PercentVal2.Length, SmoothLevel);
            float[] Smooth3 = PDS.SmoothPercentages(PercentVal3, PercentVal3.Length, SmoothLevel);

            float[][] AgeGraphSmooth = PDS.SmoothPairedPercentages(AgeGraph, AgeGraph.Length, SmoothLevel);

            int Age = 0;
            DtType dtTemp;
            dtTemp = new DtType();
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                //----Person1
                dtData.Rows[i]["Smooth1"] = Convert.ToSingle(String.Format("{0:f2}", Smooth1[i]));
                // dtTemp is parsed once per row, and its year serves both persons below.
                dtTemp.StrToDtType(dtData.Rows[i]["Date"].ToString());

                Age = dtTemp.Year - dtDOB1.Year;
                // The cap means a row year 120 above the birth year still reads AgeGraph[99]. The
                // Sex column value picks the inner entry.
                if (Age > 99) { Age = 99; }
                dtData.Rows[i]["AgeGraphVal1"] = Convert.ToSingle(String.Format("{0:f2}", AgeGraph[Age][Convert.ToByte(dtData.Rows[i]["Sex1"])] * PercentVal1[i]));
                dtData.Rows[i]["SmoothAge1"] = Convert.ToSingle(String.Format("{0:f2}", Convert.ToSingle(Smooth1[i]) * AgeGraphSmooth[Age][Convert.ToByte(dtData.Rows[i]["Sex1"])]));


                //----Person2
                dtData.Rows[i]["Smooth2"] = Convert.ToSingle(String.Format("{0:f2}", Smooth2[i]));


                Age = dtTemp.Year - dtDOB2.Year;
                if (Age > 99) { Age = 99; }
                dtData.Rows[i]["AgeGraphVal2"] = Convert.ToSingle(String.Format("{0:f2}", AgeGraph[Age][Convert.ToByte(dtData.Rows[i]["Sex2"])] * PercentVal2[i]));
                dtData.Rows[i]["SmoothAge2"] = Convert.ToSingle(String.Format("{0:f2}", Convert.ToSingle(Smooth2[i]) * AgeGraphSmooth[Age][Convert.ToByte(dtData.Rows[i]["Sex2"])]));


                //----Compound
                dtData.Rows[i]["Smooth3"] = Convert.ToSingle(String.Format("{0:f2}", Smooth3[i]));

                // The already rounded person values are read back from the row and averaged, so
                // person 1 at 3.00 and person 2 at 5.00 give 4.00.
                dtData.Rows[i]["AgeGraphVal3"] = Convert.ToSingle(String.Format("{0:f2}", (Convert.ToSingle(dtData.Rows[i]["AgeGraphVal1"]) + Convert.ToSingle(dtData.Rows[i]["AgeGraphVal2"])) / 2));
                dtData.Rows[i]["SmoothAge3"] = Convert.ToSingle(String.Format("{0:f2}", (Convert.ToSingle(dtData.Rows[i]["SmoothAge1"]) + Convert.ToSingle(dtData.Rows[i]["SmoothAge2"])) / 2));
            } // For Loop

            // Clearing ItemsSource first makes the grid rebind even though the same DefaultView is
            // assigned again.
            asug.ItemsSource = null;
            asug.ItemsSource = dtData.DefaultView;
        }
    }
}
