using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using DallaRa;
using System.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Resources;
using System.Windows.Shapes;
using System.IO;

namespace Horoscope
{
	public sealed partial class LeoChart : UserControl
	{
		void PlotChart2(double twidth, double theight, double vpp)
		{
			string sql = "";
			DataTable styleTable, designTable;
			try
			{
				// Single quotes are doubled so a style name containing one stays inside the SQL
				// literal.
				sql = "Select DesignName from StyleMaster where Chart like 'Miscellaneous' and DesignName like 'Shannadi%' and Style like '"
					+ Convert.ToString(GlobalState.ChartStyleName).Replace("'", "''") + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
				styleTable = DallaRa.DBModule.GetDataTable(sql, "LeoMaster", true);
				// If no style row matches, Rows[0] throws and the catch below reports the message.
				sql = "Select * from ChartDesign where ChartStyle like 'Miscellaneous' and DesignName like '"
					+ styleTable.Rows[0]["DesignName"].ToString().Replace("'", "''") + "'";
				designTable = DallaRa.DBModule.GetDataTable(sql, "ChartMaster", false);
				double wf = 1, hf = 1, lf = 1;
				if (designTable.Rows.Count > 0)
				{
					aisp = Convert.ToDouble(designTable.Rows[0]["ChartX"]);
					aisq = Convert.ToDouble(designTable.Rows[0]["ChartY"]);
					aisr = Convert.ToDouble(designTable.Rows[0]["ChartW"]);
					aiss = Convert.ToDouble(designTable.Rows[0]["ChartH"]);
					// Design coordinates are scaled to the control per axis. For example, a
					// 500x300 control with a 250x250 design gives wf = 2 and hf = 1.2.
					wf = aisv / aisr;
					hf = aisw / aiss;
					// Stroke widths use the smaller factor, 1.2 in that example, so lines do not
					// thicken past the tighter axis.
					lf = wf;
					if (wf > hf)
						lf = hf;
					aiti.Children.Clear();
					double x1 = 0, x2 = 0, y1 = 0, y2 = 0, w = 0, h = 0;
					foreach (DataRow dr in designTable.Rows)
					{
						// The design offset is added before scaling, so the offset is stretched
						// along with the coordinates.
						x1 = (Convert.ToDouble(dr["X1"]) + aist) * wf;
						x2 = (Convert.ToDouble(dr["X2"]) + aist) * wf;
						y1 = (Convert.ToDouble(dr["Y1"]) + aisu) * hf;
						y2 = (Convert.ToDouble(dr["Y2"]) + aisu) * hf;
						w = Math.Abs(Convert.ToDouble(dr["X2"]) - Convert.ToDouble(dr["X1"])) * wf;
						h = Math.Abs(Convert.ToDouble(dr["Y2"]) - Convert.ToDouble(dr["Y1"])) * hf;
						string objName = dr["ObjectName"].ToString();
						// The shape name joins the object type and its sequence, for example
						// "line" and "3" give "line3".
						string shapeName = objName + dr["ObjectSeq"].ToString();
						if (objName == "line")
						{
							LineShape = new Line();
							LineShape.Name = shapeName;
							LineShape.Stroke = GetChartBrush(dr["LineColor"].ToString());
							LineShape.StrokeThickness = Convert.ToDouble(dr["LineWidth"].ToString()) * lf;
							LineShape.StrokeDashArray = GlobalState.GetDashArray(dr["LineStyle"].ToString());
							LineShape.X1 = x1;
							LineShape.Y1 = y1;
							LineShape.X2 = x2;
							LineShape.Y2 = y2;
							aiti.Children.Add(LineShape);
						}
						else if (objName == "Rect" || objName == "FRect")
						{
							aisy = new Rectangle();
							aisy.Name = shapeName;
							if (objName == "FRect")
								aisy.Fill = GetChartBrush(dr["LineColor"].ToString());
							// The smaller corner becomes the top-left, so a row stored with its
							// corners reversed still draws in place.
							Canvas.SetLeft(aisy, x1 < x2 ? x1 : x2);
							Canvas.SetTop(aisy, y1 < y2 ? y1 : y2);
							aisy.Stroke = GetChartBrush(dr["LineColor"].ToString());
							aisy.StrokeThickness = Convert.ToDouble(dr["LineWidth"].ToString()) * lf;
							aisy.StrokeDashArray = GlobalState.GetDashArray(dr["LineStyle"].ToString());
							aisy.Width = w;
							aisy.Height = h;
							aiti.Children.Add(aisy);
						}
						else if (objName == "Circle" || objName == "FCircle" || objName == "Oval" || objName == "FOval")
						{
							aita = new Ellipse();
							aita.Name = shapeName;
							if (objName == "FCircle" || objName == "FOval")
								aita.Fill = GetChartBrush(dr["LineColor"].ToString());
							Canvas.SetLeft(aita, x1 < x2 ? x1 : x2);
							Canvas.SetTop(aita, y1 < y2 ? y1 : y2);
							aita.Stroke = GetChartBrush(dr["LineColor"].ToString());
							aita.StrokeThickness = Convert.ToDouble(dr["LineWidth"].ToString()) * lf;
							aita.StrokeDashArray = GlobalState.GetDashArray(dr["LineStyle"].ToString());
							aita.Width = w;
							// A circle takes its width as its height, so Y1 and Y2 are ignored for
							// its size.
							if (objName == "Circle" || objName == "FCircle")
								aita.Height = w;
							else
								aita.Height = h;
							aiti.Children.Add(aita);
						}
						else if (objName == "Poly")
						{
							// The Polygon field needs at least four comma-separated numbers: x and
							// y of the first control point, then x and y of the second.
							string[] ctrl = dr["Polygon"].ToString().Split(',');
							double cx1 = (Convert.ToDouble(ctrl[0]) + aist) * wf;
							double cx2 = (Convert.ToDouble(ctrl[2]) + aist) * wf;
							double cy1 = (Convert.ToDouble(ctrl[1]) + aisu) * hf;
							double cy2 = (Convert.ToDouble(ctrl[3]) + aisu) * hf;
							aitc = new System.Windows.Shapes.Path();
							aitc.Name = shapeName;
							PathFigure figure = new PathFigure();
							figure.StartPoint = new Point(x1, y1);
							// This draws a cubic Bezier from (X1,Y1) to (X2,Y2), bent by the two
							// control points.
							BezierSegment curve = new BezierSegment();
							curve.Point1 = new Point(cx1, cy1);
							curve.Point2 = new Point(cx2, cy2);
							curve.Point3 = new Point(x2, y2);
							figure.Segments.Add(curve);
							PathGeometry geometry = new PathGeometry();
							geometry.Figures.Add(figure);
							aitc.Stroke = GetChartBrush(dr["LineColor"].ToString());
							aitc.StrokeThickness = Convert.ToDouble(dr["LineWidth"].ToString()) * lf;
							aitc.StrokeDashArray = GlobalState.GetDashArray(dr["LineStyle"].ToString());
							aitc.Data = geometry;
							aiti.Children.Add(aitc);
						}
						else if (objName.StartsWith("Img-"))
						{
							ImageBrush imgBrush = new ImageBrush();
							imgBrush.ImageSource = new BitmapImage(new Uri(aiqu + dr["ImgName"].ToString()));
							// The image becomes the canvas background. If several Img- rows exist,
							// the last one processed wins.
							aiti.Background = imgBrush;
						}
					}
					// The population layout is taken from the first design row only.
					PlotPopulation3(vpp, designTable.Rows[0]["PopulationName"].ToString());
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + "PlotChartChalit()");
			}
		}

		/// <summary>
		/// Places each house label and its number, then a header, using ChartPopMaster rows for
		/// Population 2.
		/// </summary>
		void PlotPopulation3(double vpp, string popName)
		{
			DallaRa.Astrology ast = new DallaRa.Astrology();

			try
			{
				int[] ShannadiChakra = null;
				ast.CallShannadiChakra(out ShannadiChakra);
				string[] ShanFcts = GlobalState.ExpandTemplateSegments(aisg.GetString("PrnShannadiNm"), ref aisg);
				string ShanHeader = GlobalState.ExpandTemplateSegments(aisg.GetString("PrnShannadiHead"), ref aisg)[0];
				int MX = 0;
				int MY = 0;
				double[] pdata = null;
				string tl = "Su";
				aips = new int[13, 2];
				aipt = new int[12, 2];
				aioh = airm;
				DataTable DallaRaTabel = new DataTable();
				DataRow[] dra;

				double wf = 1, hf = 1;
				wf = aisv / aisr;
				hf = aisw / aiss;
				// ScaleX and aisk are overwritten here with control coordinates. A later call
				// applies the scaling again unless they are reset first.
				ScaleX = aist + (ScaleX * wf);
				aisk = aisu + (aisk * hf);
				// Font sizes use the mean of both factors. With wf = 2 and hf = 1.2, tf is 1.6.
				double tf = (wf + hf) / 2;
				double fs = aisf.TextSize10 - GlobalState.BitFieldWidth + aisa;
				aisd = (int)(aisf.TextSize10);
				// Variants other than 0 and 11 use a number font 5 points smaller here, and 0.8 of
				// the size further down.
				if (ChartVariant != 0 && ChartVariant != 11)
					aisd = (int)(aisf.TextSize10 - 5);
				aisd = aisd + aisa;
				aisd = (int)(aisd * tf);
				fs = (int)(fs * tf);
				TextBlock tx;
				string sql = "";
				AltCounter = 0;
				sql = "Select * from ChartPopMaster where PopulationName like '" + (popName ?? "").Replace("'", "''") + "' and LanguageCode=0 order by PopulationNo";
				DallaRaTabel = DallaRa.DBModule.GetDataTable(sql, "ChartMaster", false);
				if (DallaRaTabel.Rows.Count > 0)
				{
					// ShannadiChakra is indexed in the same loop, so it must have at least as many
					// entries as ShanFcts.
					for (HouseIndex = 0; HouseIndex < ShanFcts.Length; HouseIndex++)
					{
						AltCounter = 0;
						// Houses are stored one-based. Row 0 holds the label layout and row
						// AltCounter (1) holds the number layout.
						dra = DallaRaTabel.Select("HouseNo=" + (HouseIndex + 1) + " and Population=2", "PopulationNo ASC");
						tl = ShanFcts[HouseIndex];
						MX = 0;
						MY = 0;
						if (dra.Length > 0)
						{
							// The stored FontSize is an offset added to the base text size, and
							// the sum is then scaled by tf.
							fs = (Convert.ToInt32(dra[0]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * tf;
							aisd = Convert.ToInt32((Convert.ToInt32(dra[0]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * tf);
							if (ChartVariant != 0 && ChartVariant != 11)
								aisd = (int)(aisd * 0.8);
							pdata = CalculatePopulationOffset(Convert.ToInt32(dra[0]["X"]), Convert.ToInt32(dra[0]["Y"]),
								dra[0]["Align"].ToString(), tf, tl.Length, ScaleX, aisk, wf, hf, Convert.ToDouble(dra[0]["Width"]));
							// Convert.ToInt32 rounds to the nearest integer, with halves going to
							// even, so positions snap to whole pixels.
							MX = Convert.ToInt32(pdata[0]);
							MY = Convert.ToInt32(pdata[1]);
						}
						aipt[HouseIndex, 0] = MX;
						aipt[HouseIndex, 1] = MY;
						tx = new TextBlock();
						tx.Uid = "tx" + HouseIndex.ToString();
						tx.Text = ShanFcts[HouseIndex];
						tx.Foreground = new SolidColorBrush(airi.ThemeColor10);
						tx.FontFamily = aisf.TextFamily10;
						tx.FontSize = fs;
						// With no layout row, the text sits at 0,0 and is centred.
						if (dra.Length > 0)
							ApplyTextLayout(dra[0]["Align"].ToString(), wf, hf, Convert.ToDouble(dra[0]["Width"]), Convert.ToDouble(dra[0]["Height"]), Convert.ToInt32(dra[0]["Angle"]), ref tx);
						else
							tx.TextAlignment = TextAlignment.Center;
						Canvas.SetLeft(tx, MX);
						Canvas.SetTop(tx, MY);
						aiti.Children.Add(tx);
						AltCounter++;
						// Only the length of tl is used for the offset, so it holds the number
						// text before placement.
						tl = ShannadiChakra[HouseIndex].ToString();
						MX = 0;
						MY = 0;
						if (dra.Length > 0)
						{
							fs = (Convert.ToInt32(dra[AltCounter]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * tf;
							aisd = Convert.ToInt32((Convert.ToInt32(dra[AltCounter]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * tf);
							if (ChartVariant != 0 && ChartVariant != 11)
								aisd = (int)(aisd * 0.8);
							pdata = CalculatePopulationOffset(Convert.ToInt32(dra[AltCounter]["X"]), Convert.ToInt32(dra[AltCounter]["Y"]),
								dra[AltCounter]["Align"].ToString(), tf, tl.Length, ScaleX, aisk, wf, hf, Convert.ToDouble(dra[AltCounter]["Width"]));
							MX = Convert.ToInt32(pdata[0]);
							MY = Convert.ToInt32(pdata[1]);
						}
						aipt[HouseIndex, 0] = MX;
						aipt[HouseIndex, 1] = MY;
						tx = new TextBlock();
						tx.Uid = "tx" + HouseIndex.ToString();
						// The chakra value is shown plus one. For example, a stored 0 displays as
						// 1.
						tx.Text = Convert.ToString(ShannadiChakra[HouseIndex] + 1);
						tx.Foreground = new SolidColorBrush(airi.ThemeColor05);
						tx.FontFamily = aisf.TextFamily25;
						tx.FontSize = aisd;
						if (dra.Length > 0)
							ApplyTextLayout(dra[AltCounter]["Align"].ToString(), wf, hf, Convert.ToDouble(dra[AltCounter]["Width"]), Convert.ToDouble(dra[AltCounter]["Height"]), Convert.ToInt32(dra[AltCounter]["Angle"]), ref tx);
						else
							tx.TextAlignment = TextAlignment.Center;
						Canvas.SetLeft(tx, MX);
						Canvas.SetTop(tx, MY);
						aiti.Children.Add(tx);
					}
					// The header reuses the layout rows of house 7.
					dra = DallaRaTabel.Select("HouseNo=7 and Population=2", "PopulationNo ASC");
					tl = ShanHeader;
					MX = 0;
					MY = 0;
					if (dra.Length > 0)
					{
						fs = (Convert.ToInt32(dra[0]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * tf;
						aisd = Convert.ToInt32((Convert.ToInt32(dra[0]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * tf);
						if (ChartVariant != 0 && ChartVariant != 11)
							aisd = (int)(aisd * 0.8);
						pdata = CalculatePopulationOffset(Convert.ToInt32(dra[0]["X"]), Convert.ToInt32(dra[0]["Y"]),
							dra[0]["Align"].ToString(), tf, tl.Length, ScaleX, aisk, wf, hf, Convert.ToDouble(dra[0]["Width"]));
						MX = Convert.ToInt32(pdata[0]);
						MY = Convert.ToInt32(pdata[1]);
					}
					aipt[HouseIndex, 0] = MX;
					aipt[HouseIndex, 1] = MY;
					tx = new TextBlock();
					tx.Uid = "tx" + HouseIndex.ToString();
					tx.Text = ShanHeader;
					tx.Foreground = new SolidColorBrush(airi.ThemeColor10);
					tx.FontFamily = aisf.TextFamily10;
					tx.FontSize = fs;
					if (dra.Length > 0)
						ApplyTextLayout(dra[0]["Align"].ToString(), wf, hf, Convert.ToDouble(dra[0]["Width"]), Convert.ToDouble(dra[0]["Height"]), Convert.ToInt32(dra[0]["Angle"]), ref tx);
					else
						tx.TextAlignment = TextAlignment.Center;
					Canvas.SetLeft(tx, MX);
					Canvas.SetTop(tx, MY);
					aiti.Children.Add(tx);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + "PlotPopulationChalit()");
			}
		}


		public double GetDesignWidth()
		{
			return aish;
		}

		public void SetDesignWidth(double value)
		{
			aish = value;
			this.Width = aish;
			aiti.Width = aish;
			aitg.Width = aish;
			// aisl is the width per 1/250 of the design. For example, a width of 500 gives 2.
			aisl = aish / 250;
		}


		public double GetDesignHeight()
		{
			return aisi;
		}

		public void SetDesignHeight(double value)
		{
			aisi = value;
			// Setting the height also resets BorderScale, so SetLayoutHeight must be called
			// afterwards to override it.
			BorderScale = aisi;
			this.Height = aisi;
			aiti.Height = aisi;
			aitg.Height = aisi;
			aism = aisi / 250;
		}

		public double GetOriginX()
		{
			return ScaleX;
		}

		public void SetOriginX(double value)
		{
			ScaleX = value;
		}


		public double GetOriginY()
		{
			return aisk;
		}

		public void SetOriginY(double value)
		{
			aisk = value;
		}

		public double GetLayoutHeight()
		{
			return BorderScale;
		}

		public void SetLayoutHeight(double value)
		{
			BorderScale = value;
		}


	}
}
