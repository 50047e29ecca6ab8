/*
 * Builds research and statistics grids whose cells read "value / total (percent%)", and switches
 * the control's content area between a chart, a mundane prediction and a mundane chart view. The
 * two grid builders differ only in the denominator: one uses the column's own sum, the other a
 * count passed in per column. CallSamvatsarChartPrediction makes a new SetClass the global active
 * set and stores the mundane parameters on the control before choosing a view by SrNo.
 * OnChartStyleClick cycles the chart style or sub-option for the current package and selection,
 * then always rebuilds through GetPackageOnSelection unless the layout is landscape.
 */
using System;

using System.Windows.Controls;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows;

using DallaRa;
using CityDB;
using System.Reflection.Emit;
using System.Data.SqlTypes;





namespace Horoscope
{
    /// <summary>
    /// Interaction logic for FrmShow.xaml
    /// </summary>
    public partial class FrmShow : UserControl
    {
       /// <summary>
       /// One column per SubGroupNames entry and one row per entry of result[0]. value and result are indexed
       /// [column][row], so each must hold at least SubGroupNames.Count arrays, each at least
       /// result[0].Length long. An empty result throws on result[0].
       /// </summary>
       private void BuildPercentGrid(double[][] value, double[][] result, ref Research_Control Rh, string[] Head)
       {
           DataTable dt = new DataTable();
           for (int i = 0; i < GlobalState.SqlCache.SubGroupNames.Count; i++)
           {
               dt.Columns.Add((new DataColumn(GlobalState.SqlCache.SubGroupNames[i].ToString(), typeof(string))));
           }

           for (int j = 0; j < result[0].Length; j++)
           {
               DataRow dr = dt.NewRow();
               for (int i = 0; i < GlobalState.SqlCache.SubGroupNames.Count; i++)
               {
                   // FormatSum puts value[i][j] over the sum of the whole value[i] array, and the
                   // percent comes separately from result, rounded to two places. For example,
                   // value[i] = {2, 3, 5}, j = 1 and result[i][1] = 33.3333 give "3 / 10
                   // (33.33%)".
                   dr[i] =  FormatSum(j, value[i]) + " (" +  Math.Round(result[i][j], 2) + "%)";

               }
               dt.Rows.Add(dr);
           }
           // Rh is passed by ref, but only its grid table and row header are set. The table has
           // result[0].Length rows, and Head's length is not checked against that here.
           Rh.SetGridDataTable = dt;
           Rh.SetGridRowHeader = Head;
       }
       #region Used for Researchs / Statistics
       /*Used for Researchs / Statistics START */
       private void BuildPercentGridWithCounts(double[][] value, double[][] result, ref Research_Control Rh, string[] Head, int[] Count)
       {
           // The layout matches BuildPercentGrid. Count must hold at least SubGroupNames.Count
           // entries, one total per column.
           DataTable dt = new DataTable();
           for (int i = 0; i < GlobalState.SqlCache.SubGroupNames.Count; i++)
           {
               dt.Columns.Add((new DataColumn(GlobalState.SqlCache.SubGroupNames[i].ToString(), typeof(string))));
           }

           for (int j = 0; j < result[0].Length; j++)
           {
               DataRow dr = dt.NewRow();
               for (int i = 0; i < GlobalState.SqlCache.SubGroupNames.Count; i++)
               {
                   
                   // The denominator is Count[i], not the sum of value[i]. For example,
                   // value[i][j] = 4, Count[i] = 20 and result[i][j] = 20 give "4 / 20 (20%)".
                   dr[i] = FormatValueOfTotal(j, value[i],Count[i])+ " (" + Math.Round(result[i][j], 2) + "%)";
               }
               dt.Rows.Add(dr);
           }
           Rh.SetGridDataTable = dt;
           Rh.SetGridRowHeader = Head;
       }
       /* FromGrid Function for Research / Stats END */
       private int RoundUpScale(int n)
       {
           // Divides by 10 with rounding until n is at most 10, counting the steps, then adds 1
           // and scales back up. For example, 347 becomes 35 and then 4 (Math.Round(3.5) rounds to
           // even), so the result is 5 * 100 = 500. Math.Round(2.5) gives 2, so 25 returns 30, and
           // any n up to 10 returns n + 1.
           int iStart = 0; 
           while(n > 10)
           {
               iStart++;
               n = (int)Math.Round((double)n / 10);
           }
           n = n + 1;
           n *= (int)Math.Pow(10, iStart);
           return n;
       }
       #endregion
       //----------------------
       private string FormatSum(int index, double[] value)
       {
           string VD = string.Empty;
           // value.Sum() is recomputed on every call, so each column is summed once per row. An
           // index past the array's end throws.
           VD = value[index]   + " / " + value.Sum();
           return VD;
       }
       private string FormatValueOfTotal(int index, double[] value, int count)
       {
           string VD = string.Empty;
           // No division is done here; count is appended as the total, whatever its relation to
           // the values.
           VD = value[index] + " / " + count;
           return VD;
       }
       private string[] ToStringArray(ArrayList value)
       {
           string[] result = new string[value.Count];
           for (int i = 0; i < value.Count; i++)
           {
               // An element that is null throws here, because ToString is called on every entry.
               result[i] = value[i].ToString();
           }
           return result;
       }

       


       ////////////////////////////////////////////////////////////////////////////
       public void CallSamvatsarChartPrediction(int SrNo, double dayNum, int pStrength, int pCouncilNo, String pTableName, String pColumnName)
        {
            // A new SetClass, filled from LocalActiveSet, becomes GlobalFunction.ActiveSet.
            // UpdateActiveSetDate below therefore writes into predictionSet, not into the
            // LocalActiveSet object.
            predictionSet = new SetClass();
            predictionSet.CopyInputVars(ref LocalActiveSet);
            predictionSet.CopyCalculations(ref LocalActiveSet);

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = predictionSet;

            

            // Both containers are cleared before the branch. An SrNo other than 0, 1 or 2 leaves
            // the area empty but still stores the fields below.
            ContentPanel.Children.Clear();
            ContentGrid.Children.Clear();

            // These fields are kept on the control. The mundane prediction below reads mundaneStrength, mundaneCouncilNo,
            // mundaneTableName and mundaneColumnName.
            DayNumber = dayNum;
            mundaneTableName = pTableName;
            mundaneColumnName = pColumnName;
            mundaneStrength  = pStrength;
            mundaneCouncilNo = pCouncilNo;
                       
            if (SrNo == 0)
            {
                // shownViewKind records which view is showing: 1 chart, 2 prediction, 3 mundane chart.
                shownViewKind = 1;
                ResetLayout();
                // Only the first chart is used in this path; lChartNo is reset here and passed to
                // SetChartType.
                lChartNo = 0;

                // Each view is created once and reused on later calls, so all of its settings are
                // applied again every time.
                if (chartView == null)
                {
                    chartView = new LeoChart();
                }

                // Only the chart branch moves the active set to dayNum. The other branches store
                // DayNumber but don't call UpdateActiveSetDate.
                UpdateActiveSetDate(dayNum);
                chartView.SetDesignWidth(chartWidth);
                chartView.SetDesignHeight(chartHeight);
                chartView.SetOriginX(0);
                chartView.SetOriginY(0);
                
                chartView.UseAltTheme = false;
                                                
                chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                               
                chartView.SetPackageType(gPackageType);
                chartView.SetLanguage(LanguageCode);
                chartView.SetChartLayout(ChartType);
                chartView.SetTransitFlag(LanguageChangeFlag);
                chartView.SetChartType(lChartNo);

                ContentPanel.Children.Add(chartView);
            }
            else if (SrNo == 1)
            {
                shownViewKind = 2;
                ResetLayout();
                if (predictionView == null)
                {
                    predictionView = new LeoPrediction();
                }
                predictionView.SetPackageType(gPackageType);
                predictionView.SetLanguageCode(LanguageCode);
                predictionView.AyanamsaValue = TemplateWidth;
          
                predictionView.SetDisplayMode(LanguageChangeFlag);
                predictionView.SetRawValue(CouncilIndex);

                // Each enabled flag is set to false just before its selector is passed in.
                predictionView.primaryEnabled = false;
                predictionView.SetPrimarySelector(optMain);
                predictionView.secondaryEnabled = false;
                predictionView.SetSecondarySelector(optSub);
                //////////////////////////////////////////////
                predictionView.ShowMundanePrediction(mundaneStrength, mundaneCouncilNo, mundaneTableName, mundaneColumnName);

                ContentGrid.Children.Add(predictionView);

               // Only this branch collapses ContentScrollViewer; this method doesn't touch it in
               // the other branches.
               ContentScrollViewer.Visibility = System.Windows.Visibility.Collapsed;

            }
            else if (SrNo == 2) 
            {
                shownViewKind = 3;
                ResetLayout();
                if (mundaneChartView == null)
                {
                    mundaneChartView = new MundaneChart();                   
                }


                mundaneChartView.SetPackageType(gPackageType);

                mundaneChartView.SetLanguageIndex(LanguageCode);
                
                mundaneChartView.SetDisplayMode(LanguageChangeFlag);

                // The chart is rendered before it is added to ContentPanel.
                mundaneChartView.RenderChart(); 
                 ContentPanel.Children.Add(mundaneChartView);                
            }
        }

        private void UpdateActiveSetDate(double Day)
        {
            // The same day number supplies both the date and the time. The flag is cleared and
            // SetAstroData is called only after both values are in place.
            GlobalFunction.ActiveSet.DOB.NumToDateType(Day);
            GlobalFunction.ActiveSet.TOB.NumToTimeType(Day);
            GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            panchangAstro.SetAstroData();
        }

        private void OnChartStyleClick(object sender, RoutedEventArgs e)
        {
            // In landscape the click does nothing, and GetPackageOnSelection is skipped too.
            if (Fixedpagelayout.IsLandscape)
            {
                return;
            }
            else
            {
                if (gPackageType == 1)
                {
                    if (optMain == 7 || optMain == 8 || optMain == 9 || optMain == 13)
                    {
                        // ChartStyle cycles 0 to 5 (from 5 it goes to 6, then wraps to 0), and
                        // ChartType stays one higher, 1 to 6. ChartStyleNames needs at least six
                        // entries.
                        ChartStyle = Convert.ToByte(ChartStyle + 1);
                        if (ChartStyle > 5) ChartStyle = 0;
                        ChartStyleButton.Content = ChartStyleNames[ChartStyle].ToString();
                        ChartType = Convert.ToByte(ChartStyle + 1);
                    }
                    else if (optMain == 12)
                    {
                        // optSubSub cycles 0, 1, 2, so SubSubLabels needs at least three entries.
                        optSubSub = Convert.ToByte(optSubSub + 1);
                        if (optSubSub == 3) optSubSub = 0;
                        ChartStyleButton.Content = SubSubLabels[optSubSub].ToString();
                    }
                }
                else if (gPackageType == 4)
                {
                    if (optMain == 3)
                    {
                        ChartStyle = Convert.ToByte(ChartStyle + 1);
                        if (ChartStyle > 5) ChartStyle = 0;
                        ChartStyleButton.Content = ChartStyleNames[ChartStyle].ToString();
                        ChartType = Convert.ToByte(ChartStyle + 1);
                    }
                }
                else if (gPackageType == 5)
                {
                    // Under package 5, only selections with optMain 0 and optSub below 4, or
                    // optMain 3 with optSub 3, 4 or 7, cycle the style.
                    if ((optMain == 0 && optSub < 4) || (optMain == 3 && (optSub == 3 || optSub == 4 || optSub == 7)))
                    {
                        ChartStyle = Convert.ToByte(ChartStyle + 1);
                        if (ChartStyle > 5) ChartStyle = 0;
                        ChartStyleButton.Content = ChartStyleNames[ChartStyle].ToString();
                        ChartType = Convert.ToByte(ChartStyle + 1);
                    }
                }

                else if (gPackageType == 3)
                {
                    if (optMain == 0)
                    {
                        ChartStyle = Convert.ToByte(ChartStyle + 1);
                        if (ChartStyle > 5) ChartStyle = 0;
                        ChartStyleButton.Content = ChartStyleNames[ChartStyle].ToString();
                        ChartType = Convert.ToByte(ChartStyle + 1);
                    }
                }

                else if (gPackageType == 12)
                {
                    if (optMain == 0)
                    {
                        ChartStyle = Convert.ToByte(ChartStyle + 1);
                        if (ChartStyle > 5) ChartStyle = 0;
                        ChartStyleButton.Content = ChartStyleNames[ChartStyle].ToString();
                        ChartType = Convert.ToByte(ChartStyle + 1);
                    }
                }

                else if (gPackageType == 13 || gPackageType == 6)
                {
                    // Packages 13 and 6 cycle the style whatever the selection is.
                    ChartStyle = Convert.ToByte(ChartStyle + 1);
                    if (ChartStyle > 5) ChartStyle = 0;
                    ChartStyleButton.Content = ChartStyleNames[ChartStyle].ToString();
                    ChartType = Convert.ToByte(ChartStyle + 1);
                }
            }
            // This runs after every non-landscape click, even when no branch changed a value, for
            // example package 1 with optMain 0.
            GetPackageOnSelection();
            
        }

        internal static byte MapSignCode(byte bpDegSeq)
        {
            // Any input not listed, such as 27 or anything above 33, returns 0, the same as input
            // 1. Inputs 3 and 30 both return 62, so the mapping can't be reversed uniquely.
            byte n1 = 0;
            byte n = bpDegSeq;
            switch (n)
            {
                case 0: n1 = 65; break;
                case 1: n1 = 00; break;
                case 2: n1 = 61; break;
                case 3: n1 = 62; break;
                case 4: n1 = 63; break;
                case 5: n1 = 64; break;
                case 6: n1 = 02; break;
                case 7: n1 = 03; break;
                case 8: n1 = 04; break;
                case 9: n1 = 05; break;
                case 10: n1 = 06; break;
                case 11: n1 = 07; break;
                case 12: n1 = 08; break;
                case 13: n1 = 09; break;
                case 14: n1 = 10; break;
                case 15: n1 = 11; break;
                case 16: n1 = 12; break;
                case 17: n1 = 13; break;
                case 18: n1 = 14; break;
                case 19: n1 = 15; break;
                case 20: n1 = 16; break;
                case 21: n1 = 17; break;
                case 22: n1 = 18; break;
                case 23: n1 = 19; break;
                case 24: n1 = 20; break;
                case 25: n1 = 100; break;
                case 26: n1 = 83; break;
                case 28: n1 = 101; break;
                case 29: n1 = 102; break;
                case 30: n1 = 62; break;
                case 31: n1 = 84; break;
                case 32: n1 = 85; break;
                case 33: n1 = 86; break;
            }
            
            return n1;
        }

    }
}
