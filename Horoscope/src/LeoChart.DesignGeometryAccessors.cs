/*
 * Draws a design-driven chart onto the aiti panel and lays out its text labels. PlotChart2 takes a
 * design name whose name starts with Shannadi from StyleMaster, loads that design's rows from
 * ChartDesign, scales each row from design units to InnerWidth/InnerHeight and adds lines,
 * rectangles, ellipses, Bezier paths or a background image. It then passes the design's
 * PopulationName to PlotPopulation3, which places a name label and a value label for each entry,
 * then a header, using ChartPopMaster layout rows. PlotChart2 must run first because it sets
 * DesignChartWidth/Height, which PlotPopulation3 divides by; PlotPopulation3 also rescales
 * OriginX/OriginY in place. The accessors below resize the control and both canvases or store
 * origin and BorderScale values.
 */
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
				// Single quotes are doubled so the style name stays inside its SQL literal.
				// Rows[0] throws when no design matches; the catch below shows that as a message
				// box and nothing is drawn.
				sql = "Select DesignName from StyleMaster where Chart like 'Miscellaneous' and DesignName like 'Shannadi%' and Style like '"
					+ Convert.ToString(GlobalState.ChartStyleName).Replace("'", "''") + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
				styleTable = DallaRa.DBModule.GetDataTable(sql, "LeoMaster", true);
				sql = "Select * from ChartDesign where ChartStyle like 'Miscellaneous' and DesignName like '"
					+ styleTable.Rows[0]["DesignName"].ToString().Replace("'", "''") + "'";
				designTable = DallaRa.DBModule.GetDataTable(sql, "ChartMaster", false);
				// wf and hf map design units to pixels on each axis, and lf is the smaller of the
				// two, used for stroke thickness. Example: InnerWidth 500 over ChartW 250 gives wf
				// 2, InnerHeight 300 over ChartH 250 gives hf 1.2, so lf is 1.2.
				double wf = 1, hf = 1, lf = 1;
				if (designTable.Rows.Count > 0)
				{
					aisp = Convert.ToDouble(designTable.Rows[0]["ChartX"]);
					aisq = Convert.ToDouble(designTable.Rows[0]["ChartY"]);
					DesignChartWidth = Convert.ToDouble(designTable.Rows[0]["ChartW"]);
					DesignChartHeight = Convert.ToDouble(designTable.Rows[0]["ChartH"]);
					wf = InnerWidth / DesignChartWidth;
					hf = InnerHeight / DesignChartHeight;
					lf = wf;
					if (wf > hf)
						lf = hf;
					// Clearing first keeps a replot from stacking shapes; a background image set
					// by an earlier call is not cleared here.
					aiti.Children.Clear();
					double x1 = 0, x2 = 0, y1 = 0, y2 = 0, w = 0, h = 0;
					foreach (DataRow dr in designTable.Rows)
					{
						// The offset is added before scaling, so DesignOffsetX/Y are in design
						// units. Example: X1 10, offset 5, wf 2 gives 30.
						x1 = (Convert.ToDouble(dr["X1"]) + DesignOffsetX) * wf;
						x2 = (Convert.ToDouble(dr["X2"]) + DesignOffsetX) * wf;
						y1 = (Convert.ToDouble(dr["Y1"]) + DesignOffsetY) * hf;
						y2 = (Convert.ToDouble(dr["Y2"]) + DesignOffsetY) * hf;
						// Size comes from the raw difference, where the offset cancels out; Abs
						// lets the two corners come in either order, and the shapes below are
						// placed at the smaller corner.
						w = Math.Abs(Convert.ToDouble(dr["X2"]) - Convert.ToDouble(dr["X1"])) * wf;
						h = Math.Abs(Convert.ToDouble(dr["Y2"]) - Convert.ToDouble(dr["Y1"])) * hf;
						string objName = dr["ObjectName"].ToString();
						string shapeName = objName + dr["ObjectSeq"].ToString();
						// Matching is exact and case-sensitive, and rows with any other ObjectName
						// add nothing.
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
							DrawnRectangle = new Rectangle();
							DrawnRectangle.Name = shapeName;
							// Filled variants reuse LineColor for the fill as well as the stroke.
							if (objName == "FRect")
								DrawnRectangle.Fill = GetChartBrush(dr["LineColor"].ToString());
							Canvas.SetLeft(DrawnRectangle, x1 < x2 ? x1 : x2);
							Canvas.SetTop(DrawnRectangle, y1 < y2 ? y1 : y2);
							DrawnRectangle.Stroke = GetChartBrush(dr["LineColor"].ToString());
							DrawnRectangle.StrokeThickness = Convert.ToDouble(dr["LineWidth"].ToString()) * lf;
							DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(dr["LineStyle"].ToString());
							DrawnRectangle.Width = w;
							DrawnRectangle.Height = h;
							aiti.Children.Add(DrawnRectangle);
						}
						else if (objName == "Circle" || objName == "FCircle" || objName == "Oval" || objName == "FOval")
						{
							DrawnEllipse = new Ellipse();
							DrawnEllipse.Name = shapeName;
							if (objName == "FCircle" || objName == "FOval")
								DrawnEllipse.Fill = GetChartBrush(dr["LineColor"].ToString());
							Canvas.SetLeft(DrawnEllipse, x1 < x2 ? x1 : x2);
							Canvas.SetTop(DrawnEllipse, y1 < y2 ? y1 : y2);
							DrawnEllipse.Stroke = GetChartBrush(dr["LineColor"].ToString());
							DrawnEllipse.StrokeThickness = Convert.ToDouble(dr["LineWidth"].ToString()) * lf;
							DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dr["LineStyle"].ToString());
							DrawnEllipse.Width = w;
							// Circles take their height from the scaled width, so they stay round
							// even when wf and hf differ and the row's Y extent is ignored.
							if (objName == "Circle" || objName == "FCircle")
								DrawnEllipse.Height = w;
							else
								DrawnEllipse.Height = h;
							aiti.Children.Add(DrawnEllipse);
						}
						else if (objName == "Poly")
						{
							// Polygon holds the two Bezier control points as x1,y1,x2,y2 in design
							// units, scaled like the endpoints; fewer than four values throws and
							// ends plotting.
							string[] ctrl = dr["Polygon"].ToString().Split(',');
							double cx1 = (Convert.ToDouble(ctrl[0]) + DesignOffsetX) * wf;
							double cx2 = (Convert.ToDouble(ctrl[2]) + DesignOffsetX) * wf;
							double cy1 = (Convert.ToDouble(ctrl[1]) + DesignOffsetY) * hf;
							double cy2 = (Convert.ToDouble(ctrl[3]) + DesignOffsetY) * hf;
							DrawnPath = new System.Windows.Shapes.Path();
							DrawnPath.Name = shapeName;
							PathFigure figure = new PathFigure();
							figure.StartPoint = new Point(x1, y1);
							BezierSegment curve = new BezierSegment();
							curve.Point1 = new Point(cx1, cy1);
							curve.Point2 = new Point(cx2, cy2);
							curve.Point3 = new Point(x2, y2);
							figure.Segments.Add(curve);
							PathGeometry geometry = new PathGeometry();
							geometry.Figures.Add(figure);
							DrawnPath.Stroke = GetChartBrush(dr["LineColor"].ToString());
							DrawnPath.StrokeThickness = Convert.ToDouble(dr["LineWidth"].ToString()) * lf;
							DrawnPath.StrokeDashArray = GlobalState.GetDashArray(dr["LineStyle"].ToString());
							DrawnPath.Data = geometry;
							aiti.Children.Add(DrawnPath);
						}
						else if (objName.StartsWith("Img-"))
						{
							ImageBrush imgBrush = new ImageBrush();
							// ImgName is appended straight to ChartImageFolder with no separator
							// added, and the result must form an absolute URI. Each image row
							// replaces the background, so the last one wins.
							imgBrush.ImageSource = new BitmapImage(new Uri(ChartImageFolder + dr["ImgName"].ToString()));
							aiti.Background = imgBrush;
						}
					}
					// Labels take their layout from the population named in the first design row.
					PlotPopulation3(vpp, designTable.Rows[0]["PopulationName"].ToString());
				}
			}
			catch (Exception ex)
			{
				// Any failed query or conversion stops plotting at that row; shapes already added
				// stay on the canvas.
				MessageBox.Show(ex.Message + "PlotChartChalit()");
			}
		}

		void PlotPopulation3(double vpp, string popName)
		{
			DallaRa.Astrology ast = new DallaRa.Astrology();

			try
			{
				int[] ShannadiChakra = null;
				// ShannadiChakra is indexed by each entry of ShanFcts, so it needs at least that
				// many values.
				ast.CallShannadiChakra(out ShannadiChakra);
				string[] ShanFcts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShannadiNm"), ref LanguageResources);
				string ShanHeader = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShannadiHead"), ref LanguageResources)[0];
				int MX = 0;
				int MY = 0;
				double[] position = null;
				string tl = "Su";
				PlanetTextPositions = new int[13, 2];
				HouseTextPositions = new int[12, 2];
				ActiveStyleCode = ChartStyleNo;
				DataTable DallaRaTabel = new DataTable();
				DataRow[] popRows;

				double wf = 1, hf = 1;
				// These divide by the design size that PlotChart2 stored, so calling this method
				// before it has run uses whatever values those fields hold.
				wf = InnerWidth / DesignChartWidth;
				hf = InnerHeight / DesignChartHeight;
				// OriginX and OriginY are overwritten here with control coordinates. A later call
				// applies the scaling again unless they are reset first.
				OriginX = DesignOffsetX + (OriginX * wf);
				OriginY = DesignOffsetY + (OriginY * hf);
				// tf, the mean of both scales, sizes the text. Example: wf 2 and hf 1.2 give tf
				// 1.6.
				double tf = (wf + hf) / 2;
				// fs is the name-label size used when a house has no layout row.
				double fs = ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset;
				CurrentFontSize = (int)(ChartFonts.TextSize10);
				if (ChartVariant != 0 && ChartVariant != 11)
					CurrentFontSize = (int)(ChartFonts.TextSize10 - 5);
				CurrentFontSize = CurrentFontSize + FontSizeOffset;
				CurrentFontSize = (int)(CurrentFontSize * tf);
				fs = (int)(fs * tf);
				TextBlock tx;
				string sql = "";
				AltCounter = 0;
				// Only language 0 rows are read, ordered by PopulationNo.
				sql = "Select * from ChartPopMaster where PopulationName like '" + (popName ?? "").Replace("'", "''") + "' and LanguageCode=0 order by PopulationNo";
				DallaRaTabel = DallaRa.DBModule.GetDataTable(sql, "ChartMaster", false);
				if (DallaRaTabel.Rows.Count > 0)
				{
					for (HouseIndex = 0; HouseIndex < ShanFcts.Length; HouseIndex++)
					{
						AltCounter = 0;
						// HouseNo is 1-based. The sort puts the name label's row at index 0 and
						// the value label's row at index 1.
						popRows = DallaRaTabel.Select("HouseNo=" + (HouseIndex + 1) + " and Population=2", "PopulationNo ASC");
						tl = ShanFcts[HouseIndex];
						MX = 0;
						MY = 0;
						if (popRows.Length > 0)
						{
							// The size is the row's FontSize plus the base size, times tf.
							// Example: FontSize 2, TextSize10 12, BitFieldWidth 2, FontSizeOffset
							// 0, tf 1.5 gives (2 + 10) * 1.5 = 18.
							fs = (Convert.ToInt32(popRows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * tf;
							CurrentFontSize = Convert.ToInt32((Convert.ToInt32(popRows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * tf);
							if (ChartVariant != 0 && ChartVariant != 11)
								CurrentFontSize = (int)(CurrentFontSize * 0.8);
							// The text length goes in so the offset can allow for the label's
							// width.
							position = CalculatePopulationOffset(Convert.ToInt32(popRows[0]["X"]), Convert.ToInt32(popRows[0]["Y"]),
								popRows[0]["Align"].ToString(), tf, tl.Length, OriginX, OriginY, wf, hf, Convert.ToDouble(popRows[0]["Width"]));
							MX = Convert.ToInt32(position[0]);
							MY = Convert.ToInt32(position[1]);
						}
						// These are overwritten by the value label below, so the array ends up
						// holding the value label's position for each house.
						HouseTextPositions[HouseIndex, 0] = MX;
						HouseTextPositions[HouseIndex, 1] = MY;
						tx = new TextBlock();
						tx.Uid = "tx" + HouseIndex.ToString();
						tx.Text = ShanFcts[HouseIndex];
						tx.Foreground = new SolidColorBrush(ColorScheme.ThemeColor10);
						tx.FontFamily = ChartFonts.TextFamily10;
						tx.FontSize = fs;
						if (popRows.Length > 0)
							ApplyTextLayout(popRows[0]["Align"].ToString(), wf, hf, Convert.ToDouble(popRows[0]["Width"]), Convert.ToDouble(popRows[0]["Height"]), Convert.ToInt32(popRows[0]["Angle"]), ref tx);
						else
							tx.TextAlignment = TextAlignment.Center;
						Canvas.SetLeft(tx, MX);
						Canvas.SetTop(tx, MY);
						aiti.Children.Add(tx);
						// AltCounter becomes 1, so the value label reads the second layout row; a
						// house with a layout row therefore needs at least two.
						AltCounter++;
						// The length is taken from the raw value while the text shown adds one, so
						// 9 is measured as "9" but drawn as "10".
						tl = ShannadiChakra[HouseIndex].ToString();
						MX = 0;
						MY = 0;
						if (popRows.Length > 0)
						{
							fs = (Convert.ToInt32(popRows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * tf;
							CurrentFontSize = Convert.ToInt32((Convert.ToInt32(popRows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * tf);
							if (ChartVariant != 0 && ChartVariant != 11)
								CurrentFontSize = (int)(CurrentFontSize * 0.8);
							position = CalculatePopulationOffset(Convert.ToInt32(popRows[AltCounter]["X"]), Convert.ToInt32(popRows[AltCounter]["Y"]),
								popRows[AltCounter]["Align"].ToString(), tf, tl.Length, OriginX, OriginY, wf, hf, Convert.ToDouble(popRows[AltCounter]["Width"]));
							MX = Convert.ToInt32(position[0]);
							MY = Convert.ToInt32(position[1]);
						}
						HouseTextPositions[HouseIndex, 0] = MX;
						HouseTextPositions[HouseIndex, 1] = MY;
						tx = new TextBlock();
						tx.Uid = "tx" + HouseIndex.ToString();
						tx.Text = Convert.ToString(ShannadiChakra[HouseIndex] + 1);
						tx.Foreground = new SolidColorBrush(ColorScheme.ThemeColor05);
						tx.FontFamily = ChartFonts.TextFamily25;
						// The value label uses CurrentFontSize, which is cut to 80% for variants
						// other than 0 and 11, while the name label uses fs.
						tx.FontSize = CurrentFontSize;
						if (popRows.Length > 0)
							ApplyTextLayout(popRows[AltCounter]["Align"].ToString(), wf, hf, Convert.ToDouble(popRows[AltCounter]["Width"]), Convert.ToDouble(popRows[AltCounter]["Height"]), Convert.ToInt32(popRows[AltCounter]["Angle"]), ref tx);
						else
							tx.TextAlignment = TextAlignment.Center;
						Canvas.SetLeft(tx, MX);
						Canvas.SetTop(tx, MY);
						aiti.Children.Add(tx);
					}
					// The header's layout comes from the rows stored under house 7.
					popRows = DallaRaTabel.Select("HouseNo=7 and Population=2", "PopulationNo ASC");
					tl = ShanHeader;
					MX = 0;
					MY = 0;
					if (popRows.Length > 0)
					{
						fs = (Convert.ToInt32(popRows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * tf;
						CurrentFontSize = Convert.ToInt32((Convert.ToInt32(popRows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * tf);
						if (ChartVariant != 0 && ChartVariant != 11)
							CurrentFontSize = (int)(CurrentFontSize * 0.8);
						position = CalculatePopulationOffset(Convert.ToInt32(popRows[0]["X"]), Convert.ToInt32(popRows[0]["Y"]),
							popRows[0]["Align"].ToString(), tf, tl.Length, OriginX, OriginY, wf, hf, Convert.ToDouble(popRows[0]["Width"]));
						MX = Convert.ToInt32(position[0]);
						MY = Convert.ToInt32(position[1]);
					}
					// After the loop HouseIndex equals ShanFcts.Length, so the header's position
					// goes to that index.
					HouseTextPositions[HouseIndex, 0] = MX;
					HouseTextPositions[HouseIndex, 1] = MY;
					tx = new TextBlock();
					tx.Uid = "tx" + HouseIndex.ToString();
					tx.Text = ShanHeader;
					tx.Foreground = new SolidColorBrush(ColorScheme.ThemeColor10);
					tx.FontFamily = ChartFonts.TextFamily10;
					tx.FontSize = fs;
					if (popRows.Length > 0)
						ApplyTextLayout(popRows[0]["Align"].ToString(), wf, hf, Convert.ToDouble(popRows[0]["Width"]), Convert.ToDouble(popRows[0]["Height"]), Convert.ToInt32(popRows[0]["Angle"]), ref tx);
					else
						tx.TextAlignment = TextAlignment.Center;
					Canvas.SetLeft(tx, MX);
					Canvas.SetTop(tx, MY);
					aiti.Children.Add(tx);
				}
			}
			catch (Exception ex)
			{
				// A failure leaves the labels drawn so far in place.
				MessageBox.Show(ex.Message + "PlotPopulationChalit()");
			}
		}


		public double GetDesignWidth()
		{
			return DesignWidth;
		}

		/// <summary>
		/// The control and both canvases take the new width together.
		/// </summary>
		public void SetDesignWidth(double value)
		{
			DesignWidth = value;
			this.Width = DesignWidth;
			aiti.Width = DesignWidth;
			aitg.Width = DesignWidth;
			// WidthUnit is the width per 1/250 of the design. For example, a width of 500 gives 2.
			WidthUnit = DesignWidth / 250;
		}


		public double GetDesignHeight()
		{
			return DesignHeight;
		}

		public void SetDesignHeight(double value)
		{
			DesignHeight = value;
			// Setting the height also resets BorderScale, so SetLayoutHeight must come after this
			// call to keep a different value.
			BorderScale = DesignHeight;
			this.Height = DesignHeight;
			aiti.Height = DesignHeight;
			aitg.Height = DesignHeight;
			// As with the width, a height of 500 gives a HeightUnit of 2.
			HeightUnit = DesignHeight / 250;
		}

		public double GetOriginX()
		{
			return OriginX;
		}

		/// <summary>
		/// PlotPopulation3 rescales OriginX in place, so it must be set again before each replot.
		/// </summary>
		public void SetOriginX(double value)
		{
			OriginX = value;
		}


		public double GetOriginY()
		{
			return OriginY;
		}

		public void SetOriginY(double value)
		{
			OriginY = value;
		}

		public double GetLayoutHeight()
		{
			return BorderScale;
		}

		/// <summary>
		/// Only BorderScale changes; the control and canvas heights stay as they are.
		/// </summary>
		public void SetLayoutHeight(double value)
		{
			BorderScale = value;
		}


	}
}
