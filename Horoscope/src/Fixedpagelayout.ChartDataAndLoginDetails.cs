using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Printing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

using CityDB;

using Microsoft.Win32;
using Microsoft.Windows.Controls.Ribbon;

using DallaRa;

namespace Horoscope
{
    public sealed partial class Fixedpagelayout : Window, IComponentConnector
    {
        private string BuildPlanetSignList(byte[] bs, int dRasi)
        {
            string text = "";
            byte rasi = (byte)dRasi;
            byte type = (byte)CalculationHelpers.FloorRemainderFloat(rasi + 6, 12f);
            for (int i = 1; i < 8; i++)
            {
                if (bs[i] == type)
                {
                    text = string.Concat(new object[]
                    {
                        text,
                        i,
                        ","
                    });
                }
            }
            if (CalculationHelpers.FloorRemainderFloat(bs[3] + 3, 12f) == rasi || CalculationHelpers.FloorRemainderFloat(bs[3] + 7, 12f) == rasi)
            {
                text += "3,";
            }
            if (CalculationHelpers.FloorRemainderFloat(bs[5] + 4, 12f) == rasi || CalculationHelpers.FloorRemainderFloat(bs[5] + 8, 12f) == rasi)
            {
                text += "5,";
            }
            if (CalculationHelpers.FloorRemainderFloat(bs[7] + 2, 12f) == rasi || CalculationHelpers.FloorRemainderFloat(bs[7] + 9, 12f) == rasi)
            {
                text += "7,";
            }
            if (text.Length > 0)
            {
                text = text.Substring(0, text.Length - 1);
            }
            else
            {
                text = "0";
            }
            return text;
        }

        private byte ComputeHouseValue(byte tRsi, byte tRsiTmp, string tCase)
        {
            byte result;
            if (tCase == "H")
            {
                result = (byte)(CalculationHelpers.FloorRemainderFloat(tRsi + tRsiTmp - 2, 12f) + 1f);
            }
            else
            {
                result = tRsiTmp;
            }
            return result;
        }

        public void RebuildChartData()
        {
            int count = GlobalState.ServiceClient.ResultTable.Rows.Count;
            GlobalState.ServiceClient.zfz = GlobalState.ServiceClient.zfw;
            GlobalState.ServiceClient.RowChartBuffers = new DataBuffers[count];
            for (int i = 0; i < count; i++)
            {
                GlobalState.ServiceClient.RowChartBuffers[i].Samples01 = new double[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Samples04 = new double[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Samples03 = new double[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Samples05 = new double[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob01 = new byte[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob05 = new byte[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob06 = new byte[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob03 = new byte[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob07 = new byte[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob08 = new byte[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob14 = new byte[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Indices = new int[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Weights = new float[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Samples02 = new double[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob02 = new byte[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob09 = new byte[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob10 = new byte[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob04 = new byte[13];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob13 = new byte[2];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob11 = new byte[2];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob12 = new byte[2];
                Astronomy astronomy = new Astronomy();
                string[] parts = GlobalState.ServiceClient.ResultTable.Rows[i]["PlanetDegree"].ToString().Split(new char[]
                {
                    ','
                });
                double[] degrees = new double[13];
                byte[] rasis = new byte[13];
                byte[] nakshatras = new byte[13];
                byte[] nakshatraLords = new byte[13];
                byte[] retro = new byte[13];
                byte[] combust = new byte[13];
                for (int j = 0; j < parts.Length; j++)
                {
                    degrees[j] = Convert.ToDouble(parts[j]);
                }
                parts = GlobalState.ServiceClient.ResultTable.Rows[i]["Rasi"].ToString().Split(new char[]
                {
                    ','
                });
                for (int j = 0; j < parts.Length; j++)
                {
                    rasis[j] = Convert.ToByte(parts[j]);
                }
                parts = GlobalState.ServiceClient.ResultTable.Rows[i]["Nakshatra"].ToString().Split(new char[]
                {
                    ','
                });
                for (int j = 0; j < parts.Length; j++)
                {
                    nakshatras[j] = Convert.ToByte(parts[j]);
                }
                parts = GlobalState.ServiceClient.ResultTable.Rows[i]["NakshatraLord"].ToString().Split(new char[]
                {
                    ','
                });
                for (int j = 0; j < parts.Length; j++)
                {
                    nakshatraLords[j] = Convert.ToByte(parts[j]);
                }
                parts = GlobalState.ServiceClient.ResultTable.Rows[i]["Retro"].ToString().Split(new char[]
                {
                    ','
                });
                for (int j = 0; j < parts.Length; j++)
                {
                    retro[j] = Convert.ToByte(parts[j]);
                }
                parts = GlobalState.ServiceClient.ResultTable.Rows[i]["Combust"].ToString().Split(new char[]
                {
                    ','
                });
                for (int j = 0; j < parts.Length; j++)
                {
                    combust[j] = Convert.ToByte(parts[j]);
                }
                GlobalState.ServiceClient.RowChartBuffers[i].Flag04 = Convert.ToByte(GlobalState.ServiceClient.ResultTable.Rows[i]["Sex"]);
                byte[] aspects = new byte[13];
                Teva teva = new Teva();
                teva.GetPlacement(ref aspects, rasis, degrees);
                double distance = 0.0;
                int maxValue = 0;
                int minValue = 0;
                int k = 0;
                while (k < 13)
                {
                    GlobalState.ServiceClient.RowChartBuffers[i].Samples01[k] = degrees[k];
                    GlobalState.ServiceClient.RowChartBuffers[i].Blob01[k] = rasis[k];
                    GlobalState.ServiceClient.RowChartBuffers[i].Blob05[k] = nakshatras[k];
                    GlobalState.ServiceClient.RowChartBuffers[i].Blob06[k] = nakshatraLords[k];
                    GlobalState.ServiceClient.RowChartBuffers[i].Blob03[k] = (byte)(CalculationHelpers.FloorRemainderFloat(rasis[k] - rasis[0], 12f) + 1f);
                    GlobalState.ServiceClient.RowChartBuffers[i].Blob07[k] = retro[k];
                    GlobalState.ServiceClient.RowChartBuffers[i].Blob08[k] = combust[k];
                    GlobalState.ServiceClient.RowChartBuffers[i].Blob14[k] = aspects[k];
                    if (aspects[k] == 1)
                    {
                        GlobalState.ServiceClient.RowChartBuffers[i].Indices[k] += 3;
                    }
                    else
                    {
                        if (aspects[k] == 2 || aspects[k] == 3)
                        {
                            GlobalState.ServiceClient.RowChartBuffers[i].Indices[k] += 2;
                        }
                        else
                        {
                            if (aspects[k] == 4)
                            {
                                GlobalState.ServiceClient.RowChartBuffers[i].Indices[k]++;
                            }
                            else
                            {
                                if (aspects[k] == 5)
                                {
                                    GlobalState.ServiceClient.RowChartBuffers[i].Indices[k] += 0;
                                }
                                else
                                {
                                    if (aspects[k] == 6)
                                    {
                                        GlobalState.ServiceClient.RowChartBuffers[i].Indices[k]--;
                                    }
                                    else
                                    {
                                        if (aspects[k] == 7)
                                        {
                                            GlobalState.ServiceClient.RowChartBuffers[i].Indices[k] += -3;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (GlobalState.ServiceClient.RowChartBuffers[i].Blob08[k] == 1)
                    {
                        GlobalState.ServiceClient.RowChartBuffers[i].Indices[k]--;
                    }
                    if (k > 1)
                    {
                        distance = CalculationHelpers.FloorRemainder(degrees[k] - degrees[1], 360.0);
                        if (distance >= 357.0 || distance <= 3.0)
                        {
                            GlobalState.ServiceClient.RowChartBuffers[i].Indices[k] += -2;
                        }
                    }
                    if (k == 2)
                    {
                        distance = CalculationHelpers.FloorRemainder(degrees[k] - degrees[1], 360.0);
                        if (distance >= 168.0 && distance <= 192.0)
                        {
                            GlobalState.ServiceClient.RowChartBuffers[i].Indices[k]++;
                        }
                    }
                    if (maxValue < GlobalState.ServiceClient.RowChartBuffers[i].Indices[k])
                    {
                        maxValue = GlobalState.ServiceClient.RowChartBuffers[i].Indices[k];
                        GlobalState.ServiceClient.RowChartBuffers[i].Flag05 = (byte)k;
                    }
                    if (minValue > GlobalState.ServiceClient.RowChartBuffers[i].Indices[k])
                    {
                        minValue = GlobalState.ServiceClient.RowChartBuffers[i].Indices[k];
                        GlobalState.ServiceClient.RowChartBuffers[i].Flag06 = (byte)k;
                    }
                    k++;
                }
                byte rasi = rasis[0];
                string starList = "";
                parts = null;
                maxValue = 0;
                minValue = 0;
                for (k = 1; k < 13; k++)
                {
                    for (int j = 1; j < 13; j++)
                    {
                        if (rasi == rasis[j])
                        {
                            GlobalState.ServiceClient.RowChartBuffers[i].Weights[k] += GlobalState.ServiceClient.RowChartBuffers[i].Indices[j];
                        }
                    }
                    starList = this.BuildPlanetSignList(rasis, rasi);
                    parts = starList.Split(new char[]
                    {
                        ','
                    });
                    for (int j = 0; j < parts.Length; j++)
                    {
                        GlobalState.ServiceClient.RowChartBuffers[i].Weights[k] += GlobalState.ServiceClient.RowChartBuffers[i].Indices[Convert.ToInt32(parts[j])] / 2f;
                    }
                    if (maxValue < GlobalState.ServiceClient.RowChartBuffers[i].Weights[k])
                    {
                        maxValue = Convert.ToInt32(GlobalState.ServiceClient.RowChartBuffers[i].Weights[k]);
                        GlobalState.ServiceClient.RowChartBuffers[i].Flag07 = (byte)k;
                    }
                    if (minValue > GlobalState.ServiceClient.RowChartBuffers[i].Weights[k])
                    {
                        minValue = Convert.ToInt32(GlobalState.ServiceClient.RowChartBuffers[i].Weights[k]);
                        GlobalState.ServiceClient.RowChartBuffers[i].Flag08 = (byte)k;
                    }
                    rasi = (byte)CalculationHelpers.ModuloOneBasedNegative(rasi, 12);
                }
                byte[] dasaLords = new byte[5];
                DtType birthDate = default(DtType);
                TmType birthTime = default(TmType);
                birthDate.StrToDtType(GlobalState.ServiceClient.ResultTable.Rows[i]["DOB"].ToString());
                birthTime.StrToTmType(GlobalState.ServiceClient.ResultTable.Rows[i]["TOB"].ToString());
                string[] subDirDetail = GlobalState.ServiceClient.ResultTable.Rows[i]["SubDirDetail"].ToString().Split(new char[]
                {
                    ','
                });
                SetClass setClass = null;
                setClass = new SetClass();
                setClass.Sex = Convert.ToByte(subDirDetail[0]);
                setClass.DOB.StrToDtType(subDirDetail[1]);
                setClass.TOB.StrToTmType(subDirDetail[2]);
                setClass.CountryCode = subDirDetail[3];
                setClass.State = subDirDetail[4];
                setClass.City = subDirDetail[5];
                setClass.Latitude.StrToLatLongType(subDirDetail[6]);
                setClass.Longitude.StrToLatLongType(subDirDetail[7]);
                setClass.Zone.StrToLatLongType(subDirDetail[8]);
                setClass.TCorString = subDirDetail[9];
                setClass.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(subDirDetail[9])));
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = setClass;
                double birthDays = astronomy.Days(birthDate, birthTime);
                DtType eventDate = default(DtType);
                TmType eventTime = default(TmType);
                if (GlobalState.ServiceClient.EventColumnName != "")
                {
                    eventDate.StrToDtType(GlobalState.ServiceClient.ResultTable.Rows[i][GlobalState.ServiceClient.EventColumnName].ToString());
                }
                else
                {
                    eventDate.StrToDtType(DateTime.Now.ToString("dd/MM/yyyy"));
                }
                eventTime.StrToTmType("23:00:00");
                double eventDays = astronomy.Days(eventDate, eventTime);
                DateTime birthDay = new DateTime(birthDate.Year, birthDate.Month, birthDate.Day);
                DateTime eventDay;
                if (eventDate.Year == 0 || eventDate.Month == 0 || eventDate.Day == 0)
                {
                    eventDay = new DateTime(birthDate.Year, birthDate.Month, birthDate.Day);
                    eventDate.Year = eventDay.Year;
                    eventDate.Month = eventDay.Month;
                    eventDate.Day = eventDay.Day;
                }
                else
                {
                    eventDay = new DateTime(eventDate.Year, eventDate.Month, eventDate.Day);
                }
                GlobalState.ServiceClient.RowChartBuffers[i].Index = (int)Math.Floor(eventDay.Subtract(birthDay).Days / 365.0);
                new DashasResearch().GetDasaDetailsForResearch(4, degrees[2], birthDays, eventDays, out dasaLords);
                GlobalState.ServiceClient.RowChartBuffers[i].Flag01 = dasaLords[1];
                GlobalState.ServiceClient.RowChartBuffers[i].Flag02 = dasaLords[2];
                GlobalState.ServiceClient.RowChartBuffers[i].Flag03 = dasaLords[3];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob11[0] = dasaLords[1];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob11[1] = dasaLords[2];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob13[0] = dasaLords[1];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob13[1] = dasaLords[2];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob12[0] = dasaLords[2];
                GlobalState.ServiceClient.RowChartBuffers[i].Blob12[1] = dasaLords[3];
                House_KP houseKp = new House_KP();
                double[] chalitDegrees;
                double[] chalitValues;
                houseKp.CallChalitDegreesCalc_ForTransit(out chalitDegrees, out chalitValues);
                for (k = 0; k < 13; k++)
                {
                    GlobalState.ServiceClient.RowChartBuffers[i].Samples03[k] = chalitDegrees[k];
                    GlobalState.ServiceClient.RowChartBuffers[i].Samples04[k] = chalitValues[k];
                }
                houseKp.CallCuspCalc_ForTransit(out chalitDegrees);
                for (k = 0; k < 13; k++)
                {
                    GlobalState.ServiceClient.RowChartBuffers[i].Samples05[k] = chalitDegrees[k];
                }
                parts = GlobalState.ServiceClient.ResultTable.Rows[i]["EventPlanetDegree"].ToString().Split(new char[]
                {
                    ','
                });
                for (int j = 0; j < parts.Length; j++)
                {
                    degrees[j] = Convert.ToDouble(parts[j]);
                }
                parts = GlobalState.ServiceClient.ResultTable.Rows[i]["EventRasi"].ToString().Split(new char[]
                {
                    ','
                });
                for (int j = 0; j < parts.Length; j++)
                {
                    rasis[j] = Convert.ToByte(parts[j]);
                }
                parts = GlobalState.ServiceClient.ResultTable.Rows[i]["EventNakshatra"].ToString().Split(new char[]
                {
                    ','
                });
                for (int j = 0; j < parts.Length; j++)
                {
                    nakshatras[j] = Convert.ToByte(parts[j]);
                }
                parts = GlobalState.ServiceClient.ResultTable.Rows[i]["EventNakshatraLord"].ToString().Split(new char[]
                {
                    ','
                });
                for (int j = 0; j < parts.Length; j++)
                {
                    nakshatraLords[j] = Convert.ToByte(parts[j]);
                }
                for (int j = 0; j < 13; j++)
                {
                    GlobalState.ServiceClient.RowChartBuffers[i].Samples02[j] = degrees[j];
                    GlobalState.ServiceClient.RowChartBuffers[i].Blob02[j] = rasis[j];
                    GlobalState.ServiceClient.RowChartBuffers[i].Blob09[j] = nakshatras[j];
                    GlobalState.ServiceClient.RowChartBuffers[i].Blob10[j] = nakshatraLords[j];
                    GlobalState.ServiceClient.RowChartBuffers[i].Blob04[j] = (byte)(CalculationHelpers.FloorRemainderFloat(rasis[j] - GlobalState.ServiceClient.RowChartBuffers[i].Blob01[0], 12f) + 1f);
                }
            }
        }

        private void ApplyToFormsInGrid(Grid LeftGPanel)
        {
            IEnumerable<FrmShow> source = LeftGPanel.Children.OfType<FrmShow>();
            if (formAction == null)
            {
                formAction = new Action<FrmShow>(ShowStatisticsForPackage);
            }
            ArrayHelpers.ForEachItem<FrmShow>(source, formAction);
        }

        public void ShowYogaMasterView()
        {
            if (this.contentGrid.Visibility == Visibility.Hidden)
            {
                this.contentGrid.Visibility = Visibility.Visible;
                this.ReportTabs.Visibility = Visibility.Collapsed;
                if (this.contentGrid.Children.Count > 0 && this.contentGrid.Children[0].GetType() == typeof(YogaMaster))
                {
                    return;
                }
                this.contentGrid.Children.Clear();
                this.contentGrid.Children.Add(new YogaMaster
                {
                    setGroupName = this.yogaControl.ayey.SelectedItem.ToString(),
                    setSubGroupName = this.yogaControl.SignSecondCombo.SelectedItem.ToString()
                });
                return;
            }
            else
            {
                this.ShowChartView();
            }
        }

        public void ShowChartView()
        {
            YogaOnParticularsUserControl.ayeg = false;
            this.contentGrid.Visibility = Visibility.Hidden;
            this.ReportTabs.Visibility = Visibility.Visible;
            this.LoadTemplateGrid2();
        }

        public void UpdateTabFlags()
        {
            if (TabCounter2 <= 0)
            {
                return;
            }
            for (int i = 1; i <= TabCounter2; i++)
            {
                if (this.ChartOptionTable.ContainsKey(i))
                {
                    this.ChartOptionTable[i] = 1;
                }
            }
            this.ChartOptionTable[Convert.ToInt32(this.CurrentTab.Name.Split(new char[]
            {
                '_'
            })[1])] = 0;
            this.ApplyTabFontFamily();
        }

        private void ApplyTabFontFamily()
        {
            foreach (object obj in this.ReportTabs.Items)
            {
                ((TabItem)obj).FontFamily = this.Fonts.TextFamily25;
            }
        }

        public void SaveSetData(string SetId, string EventDateStr, string strData, int ToSetNo)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            SetClass setClass = null;
            setClass = (SetClass)GlobalState.SetCharts[ToSetNo];
            new DateTime(setClass.DOB.Year, setClass.DOB.Month, setClass.DOB.Day, setClass.TOB.Hour, setClass.TOB.Minute, setClass.TOB.Second);
            string[] fields = strData.Split(new char[]
            {
                ','
            });
            StateCode stateCode = new StateCode();
            setClass.Name = SetId;
            setClass.DOB.StrToDtType(fields[1]);
            setClass.TOB.StrToTmType(fields[2]);
            setClass.CountryCode = fields[3];
            stateCode.InitializeStateArray(setClass.CountryCode, 15026574);
            string stateCodeOnStateName = stateCode.GetStateCodeOnStateName(fields[4]);
            if (stateCodeOnStateName == "")
            {
                setClass.State = stateCode.GetStateNameOnStateCode(fields[4]);
                setClass.StateCode = fields[4];
            }
            else
            {
                setClass.State = fields[4];
                setClass.StateCode = stateCodeOnStateName;
            }
            setClass.City = fields[5];
            setClass.Latitude.StrToLatLongType(fields[6]);
            setClass.Longitude.StrToLatLongType(fields[7]);
            setClass.Zone.StrToLatLongType(fields[8]);
            setClass.TCorString = fields[9];
            setClass.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(fields[9])));
            setClass.GroupId = this.DirNo;
            setClass.GroupName = this.yogaControl.ayff.Text;
            setClass.GroupPathArray = this.SubDirNoList;
            string setDetail = string.Concat(new object[]
            {
                setClass.Name?.Replace(',', ';'),
                ",",
                setClass.Sex,
                ",",
                setClass.DOB.DateToStr(),
                ",",
                setClass.TOB.TimeToStrFull(),
                ",",
                setClass.City?.Replace(',', ';'),
                ",",
                setClass.State,
                ",",
                setClass.District,
                ",",
                setClass.CountryCode,
                ",",
                setClass.Latitude.LatLongToStrFull(),
                ",",
                setClass.Longitude.LatLongToStrFull(),
                ",",
                setClass.Zone.LatLongToStrFull(),
                ",",
                setClass.TCorString,
                ",",
                setClass.GroupId.ToString(),
                ",",
                setClass.GroupName,
                "$",
                setClass.GroupPathArray
            });
            GlobalState.SetNames.Add(ToSetNo);
            GlobalState.SetDetails.Remove(ToSetNo);
            GlobalState.SetDetails.Add(ToSetNo, setDetail);
            GlobalState.SetCharts.Remove(ToSetNo);
            GlobalState.SetObjects.Remove(ToSetNo);
            setClass.ReSetAllCalcFlag();
            setClass.InitReq = true;
            setClass.PlanetDegreeCalcFlag = false;
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = setClass;
            Astronomy astronomy = new Astronomy();
            astronomy.SetAstroData();
            GlobalFunction.ActiveSet = null;
            GlobalState.SetCharts.Add(ToSetNo, setClass);
            setClass = null;
            GlobalState.SelectSet(ToSetNo);
            setClass = null;
            setClass = new SetClass();
            setClass.CopyInputVars(ref GlobalState.CurrentSet);
            GlobalState.SetObjects.Add(ToSetNo, setClass);
            this.RebuildEntryList();
            this.RebuildValueGrid();
            this.CurrentFocusedSetNo = Convert.ToByte(ToSetNo);
            this.ResetPageFlags();
            this.RefreshFormsAfterSetChange(EventDateStr);
            Mouse.OverrideCursor = null;
            this.showWindow = null;
        }

        public void RefreshFormsAfterSetChange(string EventDateStr)
        {
            FrmShow.OuterCall = true;
            for (int i = 0; i < this.ChartGrid2.Children.Count; i++)
            {
                if (this.ChartGrid2.Children[i].GetType() == typeof(FrmShow))
                {
                    byte gpackageType = ((FrmShow)this.ChartGrid2.Children[i]).gPackageType;
                    byte optMain = ((FrmShow)this.ChartGrid2.Children[i]).optMain;
                    if (EventDateStr != "")
                    {
                        ((FrmShow)this.ChartGrid2.Children[i])._eventDateForStatistics = EventDateStr;
                    }
                    if (gpackageType >= 1)
                    {
                        if (gpackageType != 17 || optMain >= 2)
                        {
                            ((FrmShow)this.ChartGrid2.Children[i]).CallAfterSetChange();
                        }
                    }
                }
            }
            FrmShow.OuterCall = false;
            this.ResetPageFlags();
            this.RefreshChartSettings();
            this.ApplySchemeColors();
            this.acoz[Convert.ToInt32(this.acun.Name.Split(new char[]
            {
                '_'
            })[1])] = 0;
        }

        public void OnRibbonSelectionChanged()
        {
            if (this.yogaControl.ayer.SelectedIndex < 0)
            {
                return;
            }
            if (this.yogaControl.ayer.SelectedIndex == 13)
            {
                this.packageNumber = this.packageCodes[14];
                this.RBStatistics.IsSelected = true;
                return;
            }
            this.homeRibbonTab.IsSelected = true;
            this.packageNumber = this.packageCodes[this.yogaControl.ayer.SelectedIndex];
            this.SyncPackageSelection();
            if (this.TemplateComboBox.Items.Count > 0)
            {
                this.LoadTemplateGrid();
            }
        }

        public void ApplySetNoToForms(byte MaleIndex, byte FemaleIndex)
        {
            FrmShow.OuterCall = true;
            for (int i = 0; i < this.ChartGrid2.Children.Count; i++)
            {
                if (this.ChartGrid2.Children[i].GetType() == typeof(FrmShow))
                {
                    bool flag = false;
                    byte setCurrentActiveSetNo = ((FrmShow)this.ChartGrid2.Children[i]).SetCurrentActiveSetNo;
                    byte optMain = ((FrmShow)this.ChartGrid2.Children[i]).optMain;
                    byte gpackageType = ((FrmShow)this.ChartGrid2.Children[i]).gPackageType;
                    ((FrmShow)this.ChartGrid2.Children[i]).Native1Button.ContextMenu = this.gridContextMenu;
                    ((FrmShow)this.ChartGrid2.Children[i]).CloseButton.ContextMenu = this.gridContextMenu;
                    if (gpackageType == 2)
                    {
                        if (optMain > 3)
                        {
                            byte setMaleSetNo = ((FrmShow)this.ChartGrid2.Children[i]).SetMaleSetNo;
                            if (MaleIndex == setMaleSetNo)
                            {
                                ((FrmShow)this.ChartGrid2.Children[i]).SetMaleSetNo = MaleIndex;
                                flag = true;
                            }
                            setMaleSetNo = ((FrmShow)this.ChartGrid2.Children[i]).SetFemaleSetNo;
                            if (FemaleIndex == setMaleSetNo && !flag)
                            {
                                ((FrmShow)this.ChartGrid2.Children[i]).SetFemaleSetNo = FemaleIndex;
                            }
                            ((FrmShow)this.ChartGrid2.Children[i]).CallAfterMatchingSetChanged();
                            continue;
                        }
                    }
                    if (MaleIndex == setCurrentActiveSetNo)
                    {
                        ((FrmShow)this.ChartGrid2.Children[i]).SetCurrentActiveSetNo = MaleIndex;
                    }
                    else
                    {
                        if (FemaleIndex == setCurrentActiveSetNo)
                        {
                            ((FrmShow)this.ChartGrid2.Children[i]).SetCurrentActiveSetNo = FemaleIndex;
                        }
                    }
                    ((FrmShow)this.ChartGrid2.Children[i]).settingType = 1;
                    ((FrmShow)this.ChartGrid2.Children[i]).NextSet = 0;
                    ((FrmShow)this.ChartGrid2.Children[i]).CallAfterSetChange();
                }
            }
            FrmShow.OuterCall = false;
        }

        public void ApplyCurrentTabSelection()
        {
            Grid grid = null;
            if (this.yogaControl.ayff.Text != null && this.yogaControl.DetailsSecondCombo.SelectedItem != null)
            {
                if (this.yogaControl.AspectCombo.SelectedItem != null || this.yogaControl.HouseThirdCombo.SelectedItem != null)
                {
                    DisposableScope scope = new DisposableScope();
                    try
                    {
                        grid = (Grid)((TabItem)this.ReportTabs.SelectedItem).Content;
                        if (grid != null)
                        {
                            this.ApplyToFormsInGrid(grid);
                        }
                        this.UpdateTabFlags();
                    }
                    finally
                    {
                        if (scope != null)
                        {
                            ((IDisposable)scope).Dispose();
                        }
                    }
                    return;
                }
            }
            MessageBox.Show("Please select correct option");
        }

        private void EnsureLoginTable()
        {
            DataTable dataTableSchema = DBModule.GetDataTableSchema("Tables", "LeoMaster", true);
            if (dataTableSchema.Select("Table_Name ='LoginDetail' ").Length < 1)
            {
                DBModule.GetExecuteNonQuery("CREATE TABLE LoginDetail(Name TEXT,MobileNo TEXT,EmailID TEXT,LoginStatus NUMERIC,IsCloudSelected NUMERIC)", "LeoMaster", true);
            }
        }

        private void LoadLoginDetails()
        {
            string sqlText = "select count(*) from LoginDetail";
            int count = Convert.ToInt32(DBModule.GetExecuteScalar(sqlText, "LeoMaster", true).ToString());
            if (count > 0)
            {
                sqlText = "select * from LoginDetail";
                DataTable dataTable = DBModule.GetDataTable(sqlText, "LeoMaster", true);
                GlobalState.CurrentUserCity = dataTable.Rows[0]["EmailID"].ToString();
                GlobalState.CurrentUserName = dataTable.Rows[0]["MobileNo"].ToString();
                GlobalState.DatabasePort = Convert.ToInt32(dataTable.Rows[0]["LoginStatus"]);
                GlobalState.StartPageName = dataTable.Rows[0]["EmailID"].ToString();
                GlobalState.CurrentUserState = dataTable.Rows[0]["Name"].ToString();
                GlobalState.LoginAttempts = Convert.ToInt32(dataTable.Rows[0]["IsCloudSelected"]);
            }
            else
            {
                GlobalState.CurrentUserCity = "";
                GlobalState.CurrentUserName = "";
                GlobalState.DatabasePort = 0;
                GlobalState.StartPageName = "SignIn";
                GlobalState.CurrentUserState = "";
                GlobalState.LoginAttempts = 0;
            }
            if (GlobalState.LoginAttempts == 1)
            {
                GlobalState.FetchServerMessage();
            }
        }
    }
}
