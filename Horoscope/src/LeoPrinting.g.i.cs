#pragma warning disable 1591

namespace Horoscope {
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {

        private string GetChartLabel(byte chartIndex) {
            string label = default(string);

            string empty = "";

            label = empty;

            string[] chartNames;
            if (!this.albu.StartsWith("Varsh"))
            {
                byte selectedChart = chartIndex;
                switch(selectedChart)
                {
                    case 0:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[1] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[1]));
                        }
                        break;
                    case 2:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[6]));
                        }
                        break;
                    case 3:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[7] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[7]));
                        }
                        break;
                    case 4:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[8] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[8]));
                        }
                        break;
                    case 5:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[9] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[9]));
                        }
                        break;
                    case 6:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[10] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[10]));
                        }
                        break;
                    case 7:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[11] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[11]));
                        }
                        break;
                    case 8:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[12] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[12]));
                        }
                        break;
                    case 9:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[13] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[13]));
                        }
                        break;
                    case 10:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[14] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[14]));
                        }
                        break;
                    case 11:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[15] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[15]));
                        }
                        break;
                    case 12:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[16] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[16]));
                        }
                        break;
                    case 13:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[17] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[17]));
                        }
                        break;
                    case 14:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[18] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[18]));
                        }
                        break;
                    case 15:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[19] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[19]));
                        }
                        break;
                    case 16:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[20] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[20]));
                        }
                        break;
                    case 17:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[21] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[21]));
                        }
                        break;
                    case 18:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[22] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[22]));
                        }
                        break;
                    case 19:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[23] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[23]));
                        }
                        break;
                    case 20:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[24] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[24]));
                        }
                        break;
                    case 31:
                        chartNames = System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.Take<string>(System.Linq.Enumerable.Skip<string>(GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources), 1), 3));
                        label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("NatalOptNm"), ref this.LanguageResources)[0] + ("%" + (chartNames[((int)(DallaRa.GlobalFunction.OptLKCalc))] + "%")));
                        break;
                    case 32:
                        label = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("NatalOptNm"), ref this.LanguageResources)[2];
                        break;
                    case 33:
                        chartNames = System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.Take<string>(System.Linq.Enumerable.Skip<string>(GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources), 1), 3));
                        label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("LkVarshPhalOptNm"), ref this.LanguageResources)[3] + ("%" + (chartNames[((int)(DallaRa.GlobalFunction.OptLKCalc))] + ("%" + (GlobalState.AppendSegment(this.StartYear.ToString(), this.ChartType) + (" " + (this.Separator + (" " + GlobalState.AppendSegment(System.Convert.ToString((this.StartYear + 1)), this.ChartType)))))))));
                        break;
                    case 34:
                        label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("LkVarshPhalOptNm"), ref this.LanguageResources)[4] + (" " + (GlobalState.AppendSegment(this.StartYear.ToString(), this.ChartType) + (" " + (this.Separator + (" " + GlobalState.AppendSegment(System.Convert.ToString((this.StartYear + 1)), this.ChartType)))))));
                        break;
                    case 61:
                    case 83:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[2] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[2]));
                        }
                        break;
                    case 62:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[3] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[3]));
                        }
                        break;
                    case 63:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[4] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[4]));
                        }
                        break;
                    case 64:
                        if ((this.ChartType != 11))
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[5] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                        }
                        else
                        {
                            label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[5]));
                        }
                        break;
                    case 81:
                        label = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("JaiminiOptNm"), ref this.LanguageResources)[6];
                        break;
                    case 82:
                        label = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("JaiminiOptNm"), ref this.LanguageResources)[5];
                        break;
                    case 65:
                        label = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[0];
                        break;
                    case 70:
                        label = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAshtakvargaGraphStr"), ref this.LanguageResources)[2];
                        break;
                    case 71:
                        label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPrashtaChartStr"), ref this.LanguageResources)[1] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPrashtaChartStr"), ref this.LanguageResources)[8]));
                        break;
                    case 72:
                        label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPrashtaChartStr"), ref this.LanguageResources)[2] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPrashtaChartStr"), ref this.LanguageResources)[8]));
                        break;
                    case 73:
                        label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPrashtaChartStr"), ref this.LanguageResources)[3] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPrashtaChartStr"), ref this.LanguageResources)[8]));
                        break;
                    case 74:
                        label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPrashtaChartStr"), ref this.LanguageResources)[4] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPrashtaChartStr"), ref this.LanguageResources)[8]));
                        break;
                    case 75:
                        label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPrashtaChartStr"), ref this.LanguageResources)[5] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPrashtaChartStr"), ref this.LanguageResources)[8]));
                        break;
                    case 76:
                        label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPrashtaChartStr"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPrashtaChartStr"), ref this.LanguageResources)[8]));
                        break;
                    case 77:
                        label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPrashtaChartStr"), ref this.LanguageResources)[7] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPrashtaChartStr"), ref this.LanguageResources)[8]));
                        break;
                    case 78:
                        label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPrashtaChartStr"), ref this.LanguageResources)[0] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPrashtaChartStr"), ref this.LanguageResources)[8]));
                        break;
                    case 30:
                    case 29:
                    case 28:
                    case 27:
                    case 26:
                    case 25:
                    case 24:
                    case 23:
                    case 22:
                    case 21:
                    case 1:
                    default:
                        break;
                }
            }
            else
            {
                if ((this.ChartType != 11))
                {
                    label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("VPChartsOptNm"), ref this.LanguageResources)[chartIndex] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6]));
                }
                else
                {
                    label = (GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[6] + (" " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("VPChartsOptNm"), ref this.LanguageResources)[chartIndex]));
                }
            }

            return label;
        }

        private void AddBalanceWithTextBox(byte titleIndex, byte dashaKind, int dashaIndex, double left, double right, double top, double bottom, double width, double height) {
            double leftInput = left;

            double rightMargin = right;

            double bottomMargin = bottom;

            BaseOffset = 0;

            ComputeScale(width, height);

            double scale = this.ScaleX;

            if ((this.ScaleX > this.ScaleY))
            {
                scale = this.ScaleY;
            }

            TitleFontSize2 = ((int)(((this.HeaderFontBase + this.Padding) 
                            * scale)));

            if (((this.ChartType != 0) 
                        && (this.ChartType != 11)))
            {
                CellFontSize = ((int)(((this.HeaderFontBase - 4 + this.Padding) 
                                * scale)));
            }
            else
            {
                CellFontSize = ((int)(((this.HeaderFontBase + this.Padding) 
                                * scale)));
            }

            double marginLeft = ScaleHorizontal(leftInput);

            double marginTop = ScaleVertical(top);

            System.Windows.Controls.StackPanel container = new System.Windows.Controls.StackPanel();

            container.Width = (width * this.WidthScale);

            container.Height = (height * this.HeightScale);

            container.Margin = new System.Windows.Thickness(marginLeft, marginTop, rightMargin, bottomMargin);

            container.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();

            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            LeoDashaDisplay dashaDisplay = new LeoDashaDisplay();

            System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();

            panel.Width = (width * this.WidthScale);

            panel.Height = (height * this.HeightScale);

            panel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();

            textBlock.FontWeight = GetFontWeight(this.Fonts.TextStyle08);

            textBlock.FontStyle = GetFontStyle(this.Fonts.TextStyle08);

            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            System.Windows.Documents.Run run = new System.Windows.Documents.Run();

            run.FontFamily = this.Fonts.TextFamily08;

            run.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnBalanceDashaStr"), ref this.LanguageResources)[titleIndex];

            run.FontSize = ((double)(this.TitleFontSize2));

            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            textBlock.Inlines.Add(run);

            run = new System.Windows.Documents.Run();

            run.FontFamily = this.Fonts.TextFamily25;

            run.Text = " : ";

            run.FontSize = ((double)(this.CellFontSize));

            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            textBlock.Inlines.Add(run);

            this.AppendDashaRuns(GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnBalanceDashaStr"), ref this.LanguageResources), this.ChartType, dashaKind, dashaIndex, ref textBlock, this.TitleFontSize2, this.CellFontSize);

            panel.Children.Add(textBlock);

            viewbox.Child = panel;

            container.Children.Add(viewbox);

            this.Page.Children.Add(container);
        }

        private void AddBalanceCompact(byte titleIndex, byte dashaKind, int dashaIndex, double left, double right, double top, double bottom, double width, double height) {
            double leftInput = left;

            double rightMargin = right;

            double bottomMargin = bottom;

            BaseOffset = 0;

            ComputeScale(width, height);

            double scale = this.ScaleX;

            if ((this.ScaleX > this.ScaleY))
            {
                scale = this.ScaleY;
            }

            TitleFontSize2 = ((int)(((this.HeaderFontBase + this.Padding) 
                            * scale)));

            if (((this.ChartType != 0) 
                        && (this.ChartType != 11)))
            {
                CellFontSize = ((int)(((this.HeaderFontBase - 4 + this.Padding) 
                                * scale)));
            }
            else
            {
                CellFontSize = ((int)(((this.HeaderFontBase + this.Padding) 
                                * scale)));
            }

            double marginLeft = ScaleHorizontal(leftInput);

            double marginTop = ScaleVertical(top);

            System.Windows.Controls.StackPanel container = new System.Windows.Controls.StackPanel();

            container.Width = (width * this.WidthScale);

            container.Height = (height * this.HeightScale);

            container.Margin = new System.Windows.Thickness(marginLeft, marginTop, rightMargin, bottomMargin);

            container.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            LeoDashaDisplay dashaDisplay = new LeoDashaDisplay();

            System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();

            panel.Width = (width * this.WidthScale);

            panel.Height = (height * this.HeightScale);

            panel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();

            textBlock.FontWeight = GetFontWeight(this.Fonts.TextStyle08);

            textBlock.FontStyle = GetFontStyle(this.Fonts.TextStyle08);

            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            this.AppendDashaRuns(GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnBalanceDashaStr"), ref this.LanguageResources), this.ChartType, dashaKind, dashaIndex, ref textBlock, this.TitleFontSize2, this.CellFontSize);

            panel.Children.Add(textBlock);

            container.Children.Add(panel);

            this.Page.Children.Add(container);
        }
    }
}

#pragma warning restore 1591
