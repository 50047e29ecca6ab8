/*
 * Scores pairs of birth charts for the research view and shows the results in grids. Two methods
 * score the currently selected chart sets 1 and 2, either from computed planet degrees or through
 * a named formula table, and show the breakdown in MatchDetails. Two more methods score every
 * stored pair of records from the cached match or test tables, fill the matchus grid, and count
 * each pair by subgroup and by the sign of its total. The set-based methods go through
 * GlobalState.SelectSet and leave set 2 selected. The record-based methods write their counts into
 * the shared gMatchTotalNo field. Small static helpers test column names, turn degrees into
 * 1-based sign and nakshatra numbers, step bytes down and build ten-slot arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Data;
using DallaRa;
using System.Windows.Input.StylusPlugIns;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.IO.Compression;
using PdfSharp.Pdf;
using System.Data.OleDb;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;


namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Research_Control.xaml
    /// </summary>
    public partial class Research_Control : UserControl
    {
        /// <summary>
        /// Returns a status line such as "GT: 3.46, Prob: 40%" for sets 1 and 2, and loads the
        /// per-rule breakdown into MatchDetails. On any exception it shows a message box and
        /// returns the empty string, or whatever status was built before the failure.
        /// </summary>
        public string ComputeResearchTableOnMatchSet(ref DataTable dtData, string RuleName)
        {
            string lblStatus_msg = "";
            int rProbable = 0;
            try
            {
                DataTable dtMatchData = new DataTable();
                new ChartDataBuilder();
            
                int []temp = null;

                // Runs first, on the caller's table with ruleSetNo, so an exception here skips all
                // set work and the grid update.
                ComputeResultMatchGrandTotal(ref dtData, RuleName, GlobalState.SqlCache.ruleSetNo, out temp);

                Astronomy Obj = new Astronomy();
                // SelectSet changes the global current set, and CopyInputVars then copies it into
                // a fresh ActiveSet, so these calls must stay in this order.
                GlobalState.SelectSet(CurrentSetNo1);
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = new SetClass();

                GlobalFunction.ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
                Obj.SetAstroData();
                // Set 1's degree strings are joined now, because the second SelectSet below
                // replaces ActiveSet and its PlanetDegree.
                string sPdeg = String.Join(",", GlobalFunction.ActiveSet.PlanetDegree);

                double dblDays = Obj.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                // The day count from DOB and TOB drives the second degree list, which is kept
                // apart from PlanetDegree as sPsdeg.
                double[] pdeg = Obj.CalcPlnDegreeSayan(dblDays, 2);
                string sPsdeg = String.Join(",", pdeg);

                // Set 2 repeats the same four steps. GlobalState is left on set 2 when the method
                // ends.
                GlobalState.SelectSet(CurrentSetNo2);
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = new SetClass();

                GlobalFunction.ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
                Obj.SetAstroData();
                string pdeg1 = String.Join(",", GlobalFunction.ActiveSet.PlanetDegree);
                dblDays = Obj.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                pdeg = Obj.CalcPlnDegreeSayan(dblDays, 2);
                string psdeg1 = String.Join(",", pdeg);

                float _GrandTotal = 0;

                // Takes all four comma-joined degree lists plus the rule name and returns both the
                // detail table and the grand total used for banding.
                dtMatchData = CalculationForMatchDetailsGraph(sPdeg, sPsdeg, pdeg1, psdeg1, RuleName, out _GrandTotal);

                // A positive total takes the value of the first of 21 bands whose upper bound it
                // does not exceed. For example, with bounds starting 5, 10, 15, a total of 12.5
                // passes 5 and 10 and stops at index 2. A total above every bound keeps
                // probability 0.
                if(_GrandTotal > 0 )
                {
                    for (int j = 0; j < 21; j++)
                    {
                        if (_GrandTotal <= GlobalState.SqlCache.PositiveBandBounds[j])
                        {
                            rProbable = GlobalState.SqlCache.PositiveBandValues[j];
                            break;
                        }
                    }
                }
                else
                {
                    // A total of zero or less scans the test bands up to LastBandIndex and
                    // takes the first lower bound the total reaches. If it reaches none, the
                    // probability stays 0.
                    for (int r = 0; r <= GlobalState.SqlCache.LastBandIndex; r++)
                    {
                        if (_GrandTotal >= GlobalState.SqlCache.NegativeBandBounds[r])
                        {
                            rProbable = GlobalState.SqlCache.NegativeBandValues[r];

                            break;
                        }
                    }
                }

                // f2 rounds the total to two places for display only. For example, 3.456 is shown
                // as "GT: 3.46".
                lblStatus_msg = "GT: " + string.Format("{0:f2}", _GrandTotal) + ", Prob: " + rProbable + "%";
               
                MatchDetails.ItemsSource = null;
                
                // Shows the details panel and hides both result panels, so only one of the three
                // grids is visible after a run.
                MatchDetails.ItemsSource = dtMatchData.DefaultView;
                grid_MatchDetails.Visibility = Visibility.Visible;
                grid_MatchResult.Visibility = Visibility.Collapsed;
                grid_MatchResult_DB.Visibility = Visibility.Collapsed;
                MatchDetails.Height = Gridheight;

            }
            catch (Exception ex)
            {
                // new StackFrame() with no arguments reports this method's own name, so the box
                // shows the error text followed by the method name.
                MessageBox.Show(ex.Message + " " + (new System.Diagnostics.StackFrame()).GetMethod().Name);
            }
            return (lblStatus_msg);
        }

        /// <summary>
        /// Scores sets 1 and 2 through a formula table instead of computed degrees, and returns the
        /// same kind of status string. It copies the sets into local objects, so
        /// GlobalFunction.ActiveSet is not changed, although the global selection ends on set 2.
        /// </summary>
        public string ComputeResearch_DBTableOnMatchSet(string TableName)
        {
            string msg = "";
            SetClass curSet1, curSet2;
            int rProbable = 0;
            try
            {
                DataTable dtMatchData = new DataTable();

                 new Astronomy();
                GlobalState.SelectSet(CurrentSetNo1);
                // Each set gets its own SetClass copy, so curSet1 keeps set 1's inputs after the
                // selection moves to set 2.
                curSet1 = new SetClass();
                curSet1.CopyInputVars(ref GlobalState.CurrentSet);

                GlobalState.SelectSet(CurrentSetNo2);
                curSet2 = new SetClass();
                curSet2.CopyInputVars(ref GlobalState.CurrentSet);

                float _GrandTotal = 0;

                ResearchFormula rF = new ResearchFormula();

                // Every input is passed as text (date, time, full latitude, longitude and zone
                // strings, the time-correction string) with sex as an int. The callee returns the
                // table, grand total and probability, so no banding happens here.
                dtMatchData = rF.GetResultOnMatchData(curSet1.DOB.DateToStr(), curSet1.TOB.TimeToStr(), curSet1.Latitude.LatLongToStrFull(), curSet1.Longitude.LatLongToStrFull(), curSet1.Zone.LatLongToStrFull(), curSet1.TCorString, (int)curSet1.Sex,
                                        curSet2.DOB.DateToStr(), curSet2.TOB.TimeToStr(), curSet2.Latitude.LatLongToStrFull(), curSet2.Longitude.LatLongToStrFull(), curSet2.Zone.LatLongToStrFull(), curSet2.TCorString, (int)curSet2.Sex,
                                        GlobalState.SqlCache.ruleNo, TableName, out _GrandTotal, out rProbable);


                msg = "GT: " + string.Format("{0:f2}", _GrandTotal) + ", Prob: " + rProbable + "%";
                MatchDetails.ItemsSource = null;
                MatchDetails.ItemsSource = dtMatchData.DefaultView;
                grid_MatchDetails.Visibility = Visibility.Visible;
                grid_MatchResult.Visibility = Visibility.Collapsed;
                grid_MatchResult_DB.Visibility = Visibility.Collapsed;
                MatchDetails.Height = Gridheight;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + (new System.Diagnostics.StackFrame()).GetMethod().Name);
            }
            return (msg);
        }


        /// <summary>
        /// Scores every stored pair in MatchRecords with the formula table _TableName and builds
        /// one grid row per pair. TotalRec returns the pair counts for subgroups 1 and 2. The
        /// returned array is gMatchTotalNo: group 1 pairs with a negative total, then group 2 pairs
        /// with a total of zero or more.
        /// </summary>
        public int[] ComputeResult_MatchDBGrandTotal(ref DataTable dtData, string _TableName, int RecFilterNo, out int[] TotalRec)
        {
            // gMatchTotalNo is replaced on each call, so a caller keeping the earlier array does
            // not see later counts.
            gMatchTotalNo = new int[2];
            int[] negativeCount = new int[2];
            int[] positiveCount = new int[2];
            TotalRec = new int[2];

            dtData = new DataTable();
            dtData.Columns.AddRange(new DataColumn[]
            {
                new DataColumn("SNo", typeof(int)),
                new DataColumn("Name1", typeof(string)),
                new DataColumn("Sex1", typeof(string)),
                new DataColumn("DOB1", typeof(string)),
                new DataColumn("TOB1", typeof(string)),
                new DataColumn("Name2", typeof(string)),
                new DataColumn("Sex2", typeof(string)),
                new DataColumn("DOB2", typeof(string)),
                new DataColumn("TOB2", typeof(string)),
                new DataColumn("SubGroupNo", typeof(int)),
                new DataColumn("Pa_Pair", typeof(int)),
                new DataColumn("GrandTotal", typeof(double)),
                new DataColumn("Probability", typeof(int)),
                new DataColumn("Percent", typeof(double)),
                new DataColumn("Place1", typeof(string)),
                new DataColumn("Place2", typeof(string))
            });

            // Sorting by Pa_Pair keeps the two rows of a pair next to each other. The loop below
            // consumes rows two at a time, so the row count must be even. An odd count makes the
            // inner loop index past the end and throw.
            DataRow[] rows = GlobalState.SqlCache.MatchRecords.Select("SubGroupNo>0", "Pa_Pair ASC");

            double GrandTotal = 0;
            float matchTotal = 0;
            int probability = 0;
            FormulaTable fTableM = new FormulaTable((byte)1);

            ResearchFormula rF = new ResearchFormula();
            DataTable dtResultFormula = new DataTable();
            // The formula table is read once and fTableM is filled by ref. Both are then reused
            // for every pair.
            dtResultFormula = rF.ReadTable(_TableName, ref fTableM);

            int city = 0;
            int srNo = 1;
            string[] strData = null;
            string[] strData2 = null;
            DtType dtT = new DtType();
            DtType dtT2 = new DtType();
            string AltLanguageName = "";

            // The first row is made before the loop, and each pass makes the next one. The row
            // made after the last pair is never added, because NewRow only creates a detached row.
            DataRow dr = dtData.NewRow();
            dr["SNo"] = srNo++;
            while (city < rows.Length)
            {
                for (int DevCount = 0; DevCount < 2; DevCount++)
                {
                    // SubDirDetail is comma-separated. Field 0 is a sex code, field 1 a date
                    // string, field 2 the time, and fields 3 to 9 place data. A row whose field 0
                    // is 0 fills side 1, and any other value fills side 2. Each pair needs one row
                    // of each kind, or that side keeps the previous pair's values.
                    if (Convert.ToInt32(rows[city]["SubDirDetail"].ToString().Split(',')[0]) == 0)
                    {
                        strData = rows[city]["SubDirDetail"].ToString().Split(',');
                        dtT = new DtType();
                        dtT.StrToDtType(strData[1]);
                        dr["Name1"] = rows[city]["SubDirName"].ToString();
                        dr["DOB1"] = string.Format("{0:D4}/{1:D2}/{2:D2}", dtT.Year, dtT.Month, dtT.Day);
                        dr["TOB1"] = strData[2];
                        dr["Sex1"] = Convert.ToByte(strData[0]) == (byte)Gender.Male ? "Male" : "Female";
                        // The place column joins fields 3 to 9 back with commas. Only fields 6 to
                        // 9 are passed to the scoring call.
                        dr["Place1"] = strData[3] + "," + strData[4] + "," + strData[5] + "," + strData[6] + "," + strData[7] + "," + strData[8] + "," + strData[9];
                        string temp1 = rows[city]["PlanetDegree"].ToString();
                        temp1 = rows[city]["HelioDegree"].ToString();
                    }
                    else
                    {
                        strData2 = rows[city]["SubDirDetail"].ToString().Split(',');
                        dtT2 = new DtType();
                        dtT2.StrToDtType(strData2[1]);
                        dr["Name2"] = rows[city]["SubDirName"].ToString();
                        dr["DOB2"] = string.Format("{0:D4}/{1:D2}/{2:D2}", dtT2.Year, dtT2.Month, dtT2.Day);
                        dr["TOB2"] = strData2[2];
                        dr["Sex2"] = Convert.ToByte(strData2[0]) == (byte)Gender.Male ? "Male" : "Female";
                        dr["Place2"] = strData2[3] + "," + strData2[4] + "," + strData2[5] + "," + strData2[6] + "," + strData2[7] + "," + strData2[8] + "," + strData2[9];
                        string temp1 = rows[city]["PlanetDegree"].ToString();
                        temp1 = rows[city]["HelioDegree"].ToString();
                    }
                    // Both rows of a pair write SubGroupNo and Pa_Pair, so the second row's values
                    // win. The counts below also use rows[city - 1], the second row.
                    dr["SubGroupNo"] = Convert.ToInt32(rows[city]["SubGroupNo"]);
                    dr["Pa_Pair"] = Convert.ToInt32(rows[city]["Pa_Pair"]);
                    Convert.ToByte(rows[city]["SubGroupNo"]);
                    AltLanguageName = "";
                    // When an event name is set, the event column of the second row supplies the
                    // name passed to scoring. Otherwise it stays empty.
                    if (GlobalState.SqlCache.EventName != "")
                    {
                        AltLanguageName = rows[city][GlobalState.SqlCache.EventColumnName].ToString();
                    }
                    city++;
                }

                // Scores the pair from the two sides' date, time, place fields 6 to 9 and sex, and
                // returns the total and probability through out parameters.
                rF.GetResultOnMatchTable(dtT.DateToStr(), strData[2], strData[6], strData[7], strData[8], strData[9], (int)Convert.ToByte(strData[0]), dtT2.DateToStr(), strData2[2], strData2[6], strData2[7], strData2[8], strData2[9], (int)Convert.ToByte(strData2[0]), AltLanguageName, _TableName, out matchTotal, out probability, ref fTableM, dtResultFormula);
                GrandTotal = matchTotal;

                // A total of exactly zero counts as positive. Subgroups other than 1 and 2 are
                // still listed but not counted. For example, a subgroup 2 pair at -3.4 adds one to
                // negativeCount[1] and one to TotalRec[1].
                if (Convert.ToInt32(rows[city - 1]["SubGroupNo"]) == 1 && GrandTotal < 0)
                {
                    negativeCount[0]++;
                }
                else if (Convert.ToInt32(rows[city - 1]["SubGroupNo"]) == 1 && GrandTotal >= 0)
                {
                    positiveCount[0]++;
                }
                else if (Convert.ToInt32(rows[city - 1]["SubGroupNo"]) == 2 && GrandTotal < 0)
                {
                    negativeCount[1]++;
                }
                else if (Convert.ToInt32(rows[city - 1]["SubGroupNo"]) == 2 && GrandTotal >= 0)
                {
                    positiveCount[1]++;
                }

                // Rewritten after every pair, so the array stays current even though only the
                // final values are returned.
                gMatchTotalNo[0] = negativeCount[0];
                gMatchTotalNo[1] = positiveCount[1];

                if (Convert.ToInt32(rows[city - 1]["SubGroupNo"]) == 1)
                {
                    TotalRec[0]++;
                }
                else if (Convert.ToInt32(rows[city - 1]["SubGroupNo"]) == 2)
                {
                    TotalRec[1]++;
                }

                // Formatting to f2 and parsing back rounds the stored value. For example, 3.456
                // becomes 3.46. Both steps use the current culture, so the decimal separator
                // round-trips.
                dr["GrandTotal"] = Convert.ToDouble(string.Format("{0:f2}", GrandTotal));
                dr["Probability"] = probability;
                dtData.Rows.Add(dr);

                GrandTotal = 0;
                matchTotal = 0;
                dr = dtData.NewRow();
                dr["SNo"] = srNo++;
            }
            // The grid is rebound to the new table even when no pairs matched, and then shows an
            // empty view.
            matchus.ItemsSource = null;
            matchus.ItemsSource = dtData.DefaultView;
            return gMatchTotalNo;
        }

        /// <summary>
        /// Does the same pairing, scoring and counting as ComputeResult_MatchDBGrandTotal, but over
        /// TestMatchRecords. Its table has no Percent column, and it rebinds the same matchus grid,
        /// replacing any result shown from the match records.
        /// </summary>
        public int[] ComputeResult_MatchDBTestTotal(ref DataTable dtData, string _TableName, int RecFilterNo, out int[] TotalRec)
        {
            DataRow dr;

            gMatchTotalNo = new int[2];
            int[] negativeCount = new int[2];
            int[] positiveCount = new int[2];
            TotalRec = new int[2];

            dtData = new DataTable();
            dtData.Columns.AddRange(new DataColumn[]
            {
                new DataColumn("SNo", typeof(int)),
                new DataColumn("Name1", typeof(string)),
                new DataColumn("Sex1", typeof(string)),
                new DataColumn("DOB1", typeof(string)),
                new DataColumn("TOB1", typeof(string)),
                new DataColumn("Name2", typeof(string)),
                new DataColumn("Sex2", typeof(string)),
                new DataColumn("DOB2", typeof(string)),
                new DataColumn("TOB2", typeof(string)),
                new DataColumn("SubGroupNo", typeof(int)),
                new DataColumn("Pa_Pair", typeof(int)),
                new DataColumn("GrandTotal", typeof(double)),
                new DataColumn("Probability", typeof(int)),
                new DataColumn("Place1", typeof(string)),
                new DataColumn("Place2", typeof(string))
            });

            // The same ordering rule applies: rows must come in adjacent pairs, with an even count
            // in total.
            DataRow[] rows = GlobalState.SqlCache.TestMatchRecords.Select("SubGroupNo>0", "Pa_Pair ASC");

            double GrandTotal = 0;
            float matchTotal = 0;
            int probability = 0;

            FormulaTable fTableM = new FormulaTable((byte)1);

            ResearchFormula rF = new ResearchFormula();
            DataTable dtResultFormula = new DataTable();
            dtResultFormula = rF.ReadTable(_TableName, ref fTableM);

            int city = 0;
            int srNo = 1;
            string[] strData = null;
            string[] strData2 = null;
            DtType dtT = new DtType();
            DtType dtT2 = new DtType();
            string AltLanguageName = "";

            dr = dtData.NewRow();
            dr["SNo"] = srNo++;
            // Each outer pass consumes exactly two rows and adds one grid row. Side 1 or side 2 is
            // chosen by whether SubDirDetail field 0 is 0.
            while (city < rows.Length)
            {
                for (int DevCount = 0; DevCount < 2; DevCount++)
                {
                    if (Convert.ToInt32(rows[city]["SubDirDetail"].ToString().Split(',')[0]) == 0)
                    {
                        strData = rows[city]["SubDirDetail"].ToString().Split(',');
                        dtT = new DtType();
                        dtT.StrToDtType(strData[1]);
                        dr["Name1"] = rows[city]["SubDirName"].ToString();
                        dr["DOB1"] = string.Format("{0:D4}/{1:D2}/{2:D2}", dtT.Year, dtT.Month, dtT.Day);
                        dr["TOB1"] = strData[2];
                        dr["Sex1"] = Convert.ToByte(strData[0]) == (byte)Gender.Male ? "Male" : "Female";
                        dr["Place1"] = strData[3] + "," + strData[4] + "," + strData[5] + "," + strData[6] + "," + strData[7] + "," + strData[8] + "," + strData[9];
                        string temp1 = rows[city]["PlanetDegree"].ToString();
                        temp1 = rows[city]["HelioDegree"].ToString();
                    }
                    else
                    {
                        strData2 = rows[city]["SubDirDetail"].ToString().Split(',');
                        dtT2 = new DtType();
                        dtT2.StrToDtType(strData2[1]);
                        dr["Name2"] = rows[city]["SubDirName"].ToString();
                        dr["DOB2"] = string.Format("{0:D4}/{1:D2}/{2:D2}", dtT2.Year, dtT2.Month, dtT2.Day);
                        dr["TOB2"] = strData2[2];
                        dr["Sex2"] = Convert.ToByte(strData2[0]) == (byte)Gender.Male ? "Male" : "Female";
                        dr["Place2"] = strData2[3] + "," + strData2[4] + "," + strData2[5] + "," + strData2[6] + "," + strData2[7] + "," + strData2[8] + "," + strData2[9];
                        string temp1 = rows[city]["PlanetDegree"].ToString();
                        temp1 = rows[city]["HelioDegree"].ToString();
                    }
                    dr["SubGroupNo"] = Convert.ToInt32(rows[city]["SubGroupNo"]);
                    dr["Pa_Pair"] = Convert.ToInt32(rows[city]["Pa_Pair"]);
                    Convert.ToByte(rows[city]["SubGroupNo"]);
                    AltLanguageName = "";
                    if( GlobalState.SqlCache.EventName != "")
                    {
                        AltLanguageName = rows[city][GlobalState.SqlCache.EventColumnName].ToString();
                    }
                    city++;
                }

                // Uses the formula table read once above, the same way the match-record method
                // does.
                rF.GetResultOnMatchTable(dtT.DateToStr(), strData[2], strData[6], strData[7], strData[8], strData[9], (int)Convert.ToByte(strData[0]), dtT2.DateToStr(), strData2[2], strData2[6], strData2[7], strData2[8], strData2[9], (int)Convert.ToByte(strData2[0]), AltLanguageName, _TableName, out matchTotal, out probability, ref fTableM, dtResultFormula);
                GrandTotal = matchTotal;

                if (Convert.ToInt32(rows[city - 1]["SubGroupNo"]) == 1 && GrandTotal < 0)
                {
                    negativeCount[0]++;
                }
                else if (Convert.ToInt32(rows[city - 1]["SubGroupNo"]) == 1 && GrandTotal >= 0)
                {
                    positiveCount[0]++;
                }
                else if (Convert.ToInt32(rows[city - 1]["SubGroupNo"]) == 2 && GrandTotal < 0)
                {
                    negativeCount[1]++;
                }
                else if (Convert.ToInt32(rows[city - 1]["SubGroupNo"]) == 2 && GrandTotal >= 0)
                {
                    positiveCount[1]++;
                }

                // The returned counts hold group 1 negatives and group 2 positives, as in the
                // match-record method.
                gMatchTotalNo[0] = negativeCount[0];
                gMatchTotalNo[1] = positiveCount[1];

                if (Convert.ToInt32(rows[city - 1]["SubGroupNo"]) == 1)
                {
                    TotalRec[0]++;
                }
                else if (Convert.ToInt32(rows[city - 1]["SubGroupNo"]) == 2)
                {
                    TotalRec[1]++;
                }

                dr["GrandTotal"] = Convert.ToDouble(string.Format("{0:f2}", GrandTotal));
                dr["Probability"] = probability;
                dtData.Rows.Add(dr);

                GrandTotal = 0;
                matchTotal = 0;
                dr = dtData.NewRow();
                dr["SNo"] = srNo++;
            }
            matchus.ItemsSource = null;
            matchus.ItemsSource = dtData.DefaultView;
            return (gMatchTotalNo);
        }

        /// <summary>
        /// Hides the element and frees its layout space, unlike Hidden, which keeps the space.
        /// </summary>
        private static void CollapseElement(UIElement element)
        {
            element.Visibility = Visibility.Collapsed;
        }

        private static void CollapseElementCopy(UIElement element)
        {
            element.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Returns true when the third character of the name is an underscore, as in "PD_Sun", or
        /// when the name starts with "PlanetDegree". A name shorter than three characters throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static bool IsPlanetDegreeColumn(DataColumn column)
        {
            if (column.ColumnName[2] == '_')
            {
                return true;
            }
            return column.ColumnName.StartsWith("PlanetDegree");
        }

        private static string GetColumnName(DataColumn column)
        {
            return column.ColumnName;
        }

        private static string GetColumnKey(DataColumn column)
        {
            return column.ColumnName;
        }

        private static string GetColumnLabel(DataColumn column)
        {
            return column.ColumnName;
        }

        private static double ParseDegree(string text)
        {
            return Convert.ToDouble(text);
        }

        /// <summary>
        /// Subtracts without a floor: 5 gives 4, and 0 wraps to 255 in an unchecked context.
        /// </summary>
        private static byte PreviousByte(byte value)
        {
            return (byte)(value - 1);
        }

        /// <summary>
        /// True only for names whose third character is an underscore and that do not start with
        /// "PD_". For example, "Ab_x" gives true, while "PD_x" and "Name1" give false. Names under
        /// three characters throw.
        /// </summary>
        private static bool IsNonPdDataColumn(DataColumn column)
        {
            if (column.ColumnName[2] != '_')
            {
                return false;
            }
            return !column.ColumnName.StartsWith("PD_");
        }

        private static string GetColumnTitle(DataColumn column)
        {
            return column.ColumnName;
        }

        /// <summary>
        /// Case-sensitive suffix test, so "HelioDegree" matches and "heliodegree" does not.
        /// </summary>
        private static bool IsDegreeColumn(DataColumn column)
        {
            return column.ColumnName.EndsWith("Degree");
        }

        private static string GetColumnId(DataColumn column)
        {
            return column.ColumnName;
        }

        /// <summary>
        /// Maps each 30-degree span to a 1-based number. For example, 45 gives floor(1.5) + 1 = 2,
        /// and 359.9 gives 12. A degree of 360 gives 13, and a negative degree makes Convert.ToByte
        /// throw.
        /// </summary>
        private static byte ToSignNumber(double degree)
        {
            return Convert.ToByte(Math.Floor(degree / 30) + 1);
        }

        /// <summary>
        /// degree * 3 / 40 divides by 13 1/3. For example, 45 gives floor(3.375) + 1 = 4, and 359.9
        /// gives 27.
        /// </summary>
        private static byte ToNakshatraNumber(double degree)
        {
            return Convert.ToByte(Math.Floor(degree * 3 / 40) + 1);
        }

        /// <summary>
        /// Stops at zero instead of wrapping: 0 stays 0, and 5 gives 4.
        /// </summary>
        private static byte PreviousByteClamped(byte value)
        {
            if (value <= 0)
            {
                return value;
            }
            return (byte)(value - 1);
        }

        /// <summary>
        /// Same arithmetic as ToSignNumber, so 45 also gives 2.
        /// </summary>
        private static byte ToSignNumberAlt(double degree)
        {
            return Convert.ToByte(Math.Floor(degree / 30) + 1);
        }

        /// <summary>
        /// Same arithmetic as ToNakshatraNumber, so 45 also gives 4.
        /// </summary>
        private static byte ToNakshatraNumberAlt(double degree)
        {
            return Convert.ToByte(Math.Floor(degree * 3 / 40) + 1);
        }

        private static double PassThroughDegree(double degree)
        {
            return degree;
        }

        /// <summary>
        /// Returns a fresh zero-filled array of ten ints.
        /// </summary>
        private static int[] CreateTenSlots(int[] slots)
        {
            return new int[10];
        }

        /// <summary>
        /// Builds a ten-entry jagged array by calling the BuildIntArray delegate with each index
        /// from 0 to 9.
        /// </summary>
        private static int[][] BuildArrayTable(int[][] table)
        {
            // The delegate field is set to CreateBuffer10 only on first use, and later calls reuse
            // it.
            if (BuildIntArray == null)
            {
                BuildIntArray = CreateBuffer10;
            }
            // ToArray runs the delegate at once, so every call returns ten newly built entries.
            return Enumerable.Range(0, 10).Select(BuildIntArray).ToArray();
        }
    }
}
