/*
 * Turns the chart panels on ChartGrid into a printable page. BuildPageLayout2 copies each FrmShow
 * into a DataTable row, then builds matching panels on a Grid sized for the printed page and
 * appends that page to fixedDocument. The copy pass also fills acsu with the set numbers in use.
 * It packs options for each package into comma-separated strings, which the rebuild pass splits by
 * position, so the field order written in one pass must match the order read in the other. Shared
 * state is set per panel and restored: FrmShow.OuterCall and CurrentYear are reset after every
 * panel, while GlobalState.DefaultFontSize is left holding the last panel's size.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
using Microsoft.Windows.Controls.Ribbon;
namespace Horoscope
{
	public sealed partial class Fixedpagelayout : Window
	{
		/// <summary>
		/// Two passes. The first records every FrmShow on ChartGrid as one DataTable row: its cell,
		/// span, live pixel size and display options. The second builds a fresh FrmShow from each
		/// row, scales it onto one FixedPage and shows that page in documentViewer. If ChartGrid holds no
		/// FrmShow, the table stays empty, RowCount and ColumnCount become 0 and an empty grid is
		/// placed on the page.
		/// </summary>
		private void BuildPageLayout2()
		{
			// Each FrmShow gets one row. Later code also uses lower-case names such as "row" and
			// "packageno"; these still find the mixed-case columns because DataColumnCollection
			// falls back to a case-insensitive match.
			DataTable dataTable = new DataTable();
			dataTable.Columns.AddRange(new DataColumn[]
			{
				new DataColumn("templatename", typeof(string)),
				new DataColumn("rowspan", typeof(int)),
				new DataColumn("Row", typeof(int)),
				new DataColumn("RowHeight", typeof(double)),
				new DataColumn("Column", typeof(int)),
				new DataColumn("ColumnWidth", typeof(double)),
				new DataColumn("ColumnSpan", typeof(int)),
				new DataColumn("SetNo", typeof(string)),
				new DataColumn("MaleSetNo", typeof(byte)),
				new DataColumn("FemaleSetNo", typeof(byte)),
				new DataColumn("PackageNo", typeof(byte)),
				new DataColumn("LanguageCode", typeof(byte)),
				new DataColumn("OptMain", typeof(byte)),
				new DataColumn("OptSub", typeof(byte)),
				new DataColumn("OptSubSub", typeof(byte)),
				new DataColumn("ExtraOptions", typeof(string)),
				new DataColumn("PageDesign", typeof(string))
			});
			// acsu is rebuilt on every call. It holds boxed ints, and ArrayList.Contains compares
			// them by value, so each set number appears once.
			this.acsu = new ArrayList();
			// num and num2 track the highest row and column index any panel starts in. With no
			// panels they stay 0.
			int num = 0;
			int num2 = 0;
			for (int i = 0; i < this.ChartGrid.Children.Count; i++)
			{
				// The type must match exactly, so other children such as splitters are skipped.
				if (this.ChartGrid.Children[i].GetType() == typeof(FrmShow))
				{
					FrmShow frmShow = null;
					frmShow = (FrmShow)this.ChartGrid.Children[i];
					// This overwrites the global font size for every panel. The value written into
					// PageDesign field 2 is therefore this panel's own size.
					GlobalState.DefaultFontSize = frmShow.SetFontSize;
					string s = string.Concat(new object[]
					{
						((RibbonMenuButton)this.DaySplitButton).Label,
						",",
						this.splitterThickness,
						",",
						GlobalState.DefaultFontSize,
						","
					});
					// FlagScroll replaces the "D" default. If it is null, concatenation adds
					// nothing, so field 3 is empty, matches no rebuild branch, and SetScrollFlag
					// keeps its default.
					string value = "D";
					value = frmShow.FlagScroll;
					if (!this.acsu.Contains((int)frmShow.lActiveSetNo))
					{
						this.acsu.Add((int)frmShow.lActiveSetNo);
					}
					s += value;
					DataRow dataRow = dataTable.NewRow();
					dataRow["templatename"] = this.TemplateNameBox.Text;
					dataRow["row"] = Grid.GetRow(frmShow);
					dataRow["column"] = Grid.GetColumn(frmShow);
					// Example: panels starting at rows 0 and 2 leave num at 2. RowCount is later
					// derived from this value.
					if (Grid.GetRow(frmShow) > num)
					{
						num = Grid.GetRow(frmShow);
					}
					if (Grid.GetColumn(frmShow) > num2)
					{
						num2 = Grid.GetColumn(frmShow);
					}
					// Only the height of the row the panel starts in is recorded, not the sum over
					// its span. That ActualHeight is in screen pixels and is scaled by rowScale
					// during rebuild.
					dataRow["rowheight"] = Convert.ToDouble(this.ChartGrid.RowDefinitions[Convert.ToInt32(dataRow["row"])].ActualHeight);
					dataRow["columnwidth"] = Convert.ToDouble(this.ChartGrid.ColumnDefinitions[Convert.ToInt32(dataRow["column"])].ActualWidth);
					dataRow["rowspan"] = Grid.GetRowSpan(frmShow);
					dataRow["columnspan"] = Grid.GetColumnSpan(frmShow);
					dataRow["SetNo"] = frmShow.lActiveSetNo.ToString();
					// For package 2 the male and female sets are also recorded in acsu, besides
					// the active set added above.
					if (frmShow.gPackageType == 2)
					{
						if (!this.acsu.Contains((int)frmShow.gMaleSetNo))
						{
							this.acsu.Add((int)frmShow.gMaleSetNo);
						}
						if (!this.acsu.Contains((int)frmShow.gFemaleSetNo))
						{
							this.acsu.Add((int)frmShow.gFemaleSetNo);
						}
					}
					dataRow["MaleSetNo"] = frmShow.gMaleSetNo;
					dataRow["FemaleSetNo"] = frmShow.gFemaleSetNo;
					dataRow["PackageNo"] = frmShow.gPackageType;
					dataRow["LanguageCode"] = frmShow.LanguageCode;
					dataRow["OptMain"] = frmShow.optMain;
					dataRow["OptSub"] = frmShow.optSub;
					dataRow["OptSubSub"] = frmShow.optSubSub;
					// PageDesign is "label,splitterThickness,fontsize,flag". The rebuild pass reads field 0 as
					// an integer minimum header height, field 2 as the font size and field 3 as
					// the scroll flag. DaySplitButton's label must therefore parse as an integer,
					// and none of the four parts may contain a comma.
					dataRow["PageDesign"] = s;
					// extraOptions is a field reused for every panel, so it is cleared first.
					// Package and option combinations matched by no branch below store an empty
					// string. Package 11 writes nothing here, so the rebuild's empty check leaves
					// SetDetailIndex unset.
					this.extraOptions = "";
					// Package 12 chart layout has four fields: chart number, type, style, graph
					// mode. Its dasha layout has five: level, optSub, NextSet, settingType, date.
					// The rebuild branch reads them by these positions.
					if (frmShow.gPackageType == 12)
					{
						if (frmShow.optMain == 0 || (frmShow.optMain == 8 && frmShow.optSub > 4 && frmShow.optSub < 8))
						{
							this.extraOptions = frmShow.lChartNo.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.ChartType.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.ChartStyle.ToString();
							this.extraOptions = string.Concat(new object[]
							{
								this.extraOptions,
								",",
								frmShow.GetGraphMode()
							});
						}
						else if (frmShow.optMain == 1)
						{
							this.extraOptions = frmShow.DashaLevel.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.optSub.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.NextSet.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.settingType.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.CurrentDate.DateToStr();
						}
					}
					else if (frmShow.gPackageType == 1)
					{
						// Package 1 stores chart number and type, but the rebuild reads only field
						// 0 into lChartNo.
						if ((frmShow.optMain == 8 && frmShow.optSub > 4 && frmShow.optSub < 8) || (frmShow.optMain == 9 && frmShow.optSub > 4))
						{
							this.extraOptions = frmShow.lChartNo.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.ChartType.ToString();
						}
						else if (frmShow.optMain == 6)
						{
							this.extraOptions = frmShow.SetGraphDisplayFlag.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.GraphIndex.ToString();
						}
						else if (frmShow.optMain == 7)
						{
							// Field order for optMain 7 is: counter, ashtak varga as 1 or 0,
							// paddhati type, graph display flag. The rebuild reads the fourth
							// field only if it is present.
							this.extraOptions = frmShow.TableChartGraphCounter.ToString();
							if (frmShow.LocalActiveSet.OptAshtakVarga)
							{
								this.extraOptions += ",1";
							}
							else
							{
								this.extraOptions += ",0";
							}
							this.extraOptions = this.extraOptions + "," + frmShow.LocalActiveSet.OptAstPaddhatiType.ToString();
							this.extraOptions = string.Concat(new object[]
							{
								this.extraOptions,
								",",
								frmShow.SetGraphDisplayFlag
							});
						}
						else if (frmShow.optMain == 14)
						{
							// Field order for optMain 14 is: graph category, astro graph type,
							// line or bar type, birth date. The rebuild reads them by these
							// indexes.
							this.extraOptions = frmShow.lGraphCategory.ToString();
							this.extraOptions = string.Concat(new object[]
							{
								this.extraOptions,
								",",
								frmShow.lAstroGraphType
							});
							this.extraOptions = string.Concat(new object[]
							{
								this.extraOptions,
								",",
								frmShow.LineBarGraphType
							});
							this.extraOptions = this.extraOptions + "," + frmShow.BirthDate.DateToStr();
						}
					}
					else if (frmShow.gPackageType == 3)
					{
						// Packages 3 and 5 always start with the Varsh year. Every following field
						// therefore sits one position later than in package 4, and the rebuild
						// indexes from 1.
						this.extraOptions = frmShow.SetVarshYear.ToString();
						if (frmShow.optMain == 6)
						{
							this.extraOptions = this.extraOptions + "," + frmShow.DashaLevel.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.optSub.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.NextSet.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.settingType.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.CurrentDate.DateToStr();
						}
						else if (frmShow.optMain == 0)
						{
							this.extraOptions = this.extraOptions + "," + frmShow.lChartNo.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.ChartType.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.ChartStyle.ToString();
						}
					}
					else if (frmShow.gPackageType == 4)
					{
						if (frmShow.optMain == 4)
						{
							this.extraOptions = frmShow.DashaLevel.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.optSub.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.NextSet.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.settingType.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.CurrentDate.DateToStr();
						}
						else if (frmShow.optMain == 3)
						{
							this.extraOptions = frmShow.lChartNo.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.ChartType.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.ChartStyle.ToString();
						}
					}
					else if (frmShow.gPackageType == 6)
					{
						// Package 6 always starts with SetKPNo, so its dasha and chart fields
						// start at index 1 in the rebuild.
						this.extraOptions = frmShow.SetKPNo.ToString();
						if (frmShow.optMain == 11)
						{
							this.extraOptions = this.extraOptions + "," + frmShow.DashaLevel.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.optSub.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.NextSet.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.settingType.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.CurrentDate.DateToStr();
						}
						else if (frmShow.optMain > 4 && frmShow.optMain < 9)
						{
							this.extraOptions = this.extraOptions + "," + frmShow.lChartNo.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.ChartType.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.ChartStyle.ToString();
						}
					}
					else if (frmShow.gPackageType == 5)
					{
						this.extraOptions = frmShow.SetVarshYear.ToString();
						if ((frmShow.optMain == 0 && frmShow.optSub == 11) || (frmShow.optMain == 3 && frmShow.optSub == 5))
						{
							this.extraOptions = this.extraOptions + "," + frmShow.DashaLevel.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.optSub.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.NextSet.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.settingType.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.CurrentDate.DateToStr();
						}
						else if ((frmShow.optMain == 0 && frmShow.optSub < 4) || (frmShow.optMain == 3 && (frmShow.optSub == 3 || frmShow.optSub == 4 || frmShow.optSub == 7)))
						{
							this.extraOptions = this.extraOptions + "," + frmShow.lChartNo.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.ChartType.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.ChartStyle.ToString();
						}
					}
					else if (frmShow.gPackageType == 8)
					{
						// Package 8 starts with the date. For optMain 7, PanchangFestivalStr must
						// not contain a comma, or the rebuild would read part of it as the next
						// field. The trailing optSub is read back into optSubSub.
						this.extraOptions = frmShow.CurrentDate.DateToStr();
						if (frmShow.optMain == 7)
						{
							this.extraOptions = this.extraOptions + "," + frmShow.PanchangFestivalStr;
							this.extraOptions = this.extraOptions + "," + frmShow.optSub.ToString();
						}
					}
					else if (frmShow.gPackageType == 13)
					{
						if ((frmShow.optMain == 0 && frmShow.optSub > 0 && frmShow.optSub < 3) || frmShow.optMain == 2 || (frmShow.optMain == 3 && frmShow.optSub == 1))
						{
							this.extraOptions = frmShow.lChartNo.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.ChartType.ToString();
							this.extraOptions = this.extraOptions + "," + frmShow.ChartStyle.ToString();
						}
					}
					else if (frmShow.gPackageType == 14)
					{
						// The first field for package 14 is 100 when the panel is not busy and 101
						// when it is. The rebuild uses 100 to decide whether to call
						// btnGraphorGrid_Click after CallShow.
						if (!frmShow.IsBusy)
						{
							this.extraOptions = "100";
						}
						else
						{
							this.extraOptions = "101";
						}
						// The second field is the planet. Only for optMain 4 with optSub 1 to 4 is
						// a third field, the M planet, added. The rebuild reads index 2 only in
						// that same case.
						if ((frmShow.optMain == 0 && ((frmShow.optSub > 6 && frmShow.optSub < 21) || frmShow.optSub == 26)) || (frmShow.optMain == 4 && frmShow.optSub >= 1 && frmShow.optSub < 5))
						{
							this.extraOptions = this.extraOptions + "," + frmShow.optsubsubsubPlanet.ToString();
							if (frmShow.optMain == 4 && frmShow.optSub >= 1 && frmShow.optSub < 5)
							{
								this.extraOptions = this.extraOptions + "," + frmShow.optsubsubsubPlanet_M.ToString();
							}
						}
					}
					dataRow["ExtraOptions"] = this.extraOptions;
					dataTable.Rows.Add(dataRow);
				}
			}
			// A new page is created on each call, sized to the paginator's page size. It is
			// appended to fixedDocument below, not swapped in for an existing page.
			this.pageContent = new PageContent();
			this.fixedPage = new FixedPage();
			this.fixedPage.Width = this.fixedDocument.DocumentPaginator.PageSize.Width;
			this.fixedPage.Height = this.fixedDocument.DocumentPaginator.PageSize.Height;
			// text is the first segment of the "Minus" resource. It serves as the separator in
			// both header strings.
			string text = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("Minus"), ref this.resourceManager)[0];
			string[] array = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("DBPackageTypeNm"), ref this.resourceManager);
			// Looks up the display name for package code 14, using the code minus one as the index
			// into DBPackageTypeNm. If 14 is not in InstalledPackageTypes, headerTitle keeps its earlier
			// value before the separator is appended.
			for (int i = 0; i < GlobalState.InstalledPackageTypes.Length; i++)
			{
				if (GlobalState.InstalledPackageTypes[i] == 14)
				{
					this.headerTitle = array[(int)(GlobalState.InstalledPackageTypes[i] - 1)].TrimStart(new char[0]);
					break;
				}
			}
			this.headerTitle = this.headerTitle + " " + text + " ";
			// The header text is built from the two selections in researchControl, joined by the same
			// separator.
			this.headerText = string.Concat(new string[]
			{
				this.researchControl.FirstComboBox.SelectedItem.ToString(),
				" ",
				text,
				" ",
				this.researchControl.PageComboBox.SelectedItem.ToString()
			});
			// The header block is added with a height of 40. The chart grid's vertical offset
			// below uses actb instead of this 40.
			this.AddHeaderBlock(this.printWidth, 40.0);
			// num3 stays 0, so it adds nothing to the height or offset sums below.
			double num3 = 0.0;
			num3 = 0.0;
			double num4 = 0.0;
			double num5 = 0.0;
			num4 = this.printWidth;
			// The chart grid's height is the page height minus actb and scaleFactor, which leaves room
			// for the header and footer blocks.
			num5 = this.fixedDocument.DocumentPaginator.PageSize.Height - (this.actb + this.scaleFactor + num3);
			// num6 and page stay 0. The left offset is therefore just marginLeft, and the bottom
			// margin is 0.
			double num6 = 0.0;
			double page = 0.0;
			// MaxLineLength and PageHostGrid's height are subtracted so the ratio uses only the screen
			// height available to the charts, not the whole window.
			this.PageHeight = base.ActualHeight - GlobalState.MaxLineLength - this.PageHostGrid.ActualHeight;
			this.PageWidth = base.ActualWidth;
			this.acpl = num5;
			this.screenWidth = num4;
			// Vertical scale is printable height over usable screen height. Example: acpl 900 and
			// PageHeight 600 give 1.5, so a 200-pixel row prints 300 high. If PageHeight is 0,
			// double division yields Infinity instead of throwing.
			this.rowScale = this.acpl / this.PageHeight;
			// Horizontal scale is the header width printWidth over the window width. Every column width
			// recorded from the screen is multiplied by it.
			this.columnScale = this.screenWidth / this.PageWidth;
			// grid holds the rebuilt panels and gets the same cell layout as ChartGrid, with
			// absolute sizes set per panel below.
			Grid grid = new Grid();
			grid.Width = num4;
			grid.Height = num5;
			// Only panels starting in the last row are checked for their largest row span.
			// Example: panels at rows 0 and 1, with the row-1 panel spanning 2, give RowCount 1 +
			// 2 = 3.
			DataRow[] array2 = dataTable.Select("row=" + num);
			int num7 = 0;
			for (int i = 0; i < array2.Length; i++)
			{
				if (num7 < Convert.ToInt32(array2[i]["rowspan"]))
				{
					num7 = Convert.ToInt32(array2[i]["rowspan"]);
				}
			}
			array2 = dataTable.Select("column=" + num2);
			int num8 = 0;
			for (int i = 0; i < array2.Length; i++)
			{
				if (num8 < Convert.ToInt32(array2[i]["columnspan"]))
				{
					num8 = Convert.ToInt32(array2[i]["columnspan"]);
				}
			}
			// With an empty table both Select calls return nothing, so the counts are 0 and no
			// definitions are added.
			this.RowCount = num + num7;
			this.ColumnCount = num2 + num8;
			// New definitions keep the default star size until a panel starting in that row or
			// column gives them an absolute size.
			for (int num9 = 0; num9 < this.RowCount; num9++)
			{
				RowDefinition rowDefinition = new RowDefinition();
				grid.RowDefinitions.Add(rowDefinition);
			}
			for (int num10 = 0; num10 < this.ColumnCount; num10++)
			{
				ColumnDefinition columnDefinition = new ColumnDefinition();
				grid.ColumnDefinitions.Add(columnDefinition);
			}
			double num11 = this.columnScale;
			double num12 = this.rowScale;
			double num13 = num6 * this.columnScale + this.marginLeft;
			// The grid starts 10 units below actb.
			double num14 = this.actb + num3 + 10.0;
			// grid2 is a single-cell wrapper that carries the page margins around grid.
			Grid grid2 = new Grid();
			grid2.RowDefinitions.Add(new RowDefinition());
			grid2.ColumnDefinitions.Add(new ColumnDefinition());
			new StackPanel();
			grid2.Margin = new Thickness(num13, num14, this.marginRight, page);
			grid2.Width = num4;
			grid2.Height = num5;
			grid2.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(grid, 0);
			Grid.SetColumn(grid, 0);
			int optMain = 0;
			int optSub = 0;
			int optSubSub = 0;
			// Rows are rebuilt in table order, which is ChartGrid's child order. This matters
			// where several panels share a row or column, because the last one's size wins.
			for (int k = 0; k < dataTable.Rows.Count; k++)
			{
				int num15 = Convert.ToInt32(dataTable.Rows[k]["row"]);
				int num16 = Convert.ToInt32(dataTable.Rows[k]["column"]);
				int num17 = Convert.ToInt32(dataTable.Rows[k]["rowspan"]);
				int num18 = Convert.ToInt32(dataTable.Rows[k]["columnspan"]);
				// Split gives four parts, because s ends with a comma before the flag. Part 1, the
				// splitter thickness, is not read.
				string s = dataTable.Rows[k]["Pagedesign"].ToString();
				char[] separator = new char[]
				{
					','
				};
				string[] array3 = s.Split(separator);
				int minHeight = Convert.ToInt32(array3[0]);
				GlobalState.DefaultFontSize = Convert.ToInt32(array3[2]);
				string s2 = array3[3].ToString();
				FrmShow frmShow2 = new FrmShow();
				frmShow2.ListViewbox.MinHeight = (double)minHeight;
				frmShow2.HeaderGrid.RowDefinitions[0].MinHeight = (double)minHeight;
				// D maps to 0 and F to 1. V and VD map to 2. H, HD, B and BD map to 3. Any other
				// value leaves SetScrollFlag at its default.
				if (s2 == "D")
				{
					frmShow2.SetScrollFlag = 0;
				}
				else if (s2 == "F")
				{
					frmShow2.SetScrollFlag = 1;
				}
				else if (s2 == "V")
				{
					frmShow2.SetScrollFlag = 2;
				}
				else if (s2 == "VD")
				{
					frmShow2.SetScrollFlag = 2;
				}
				else if (s2 == "H")
				{
					frmShow2.SetScrollFlag = 3;
				}
				else if (s2 == "HD")
				{
					frmShow2.SetScrollFlag = 3;
				}
				else if (s2 == "B")
				{
					frmShow2.SetScrollFlag = 3;
				}
				else if (s2 == "BD")
				{
					frmShow2.SetScrollFlag = 3;
				}
				// Names use the panel's bottom-right cell. Example: row 1, rowspan 2, column 0,
				// columnspan 1 give "Chart_2_0". The two splitters below reuse the same suffix.
				frmShow2.Name = "Chart_" + (num15 + num17 - 1) + "_" + (num16 + num18 - 1);
				frmShow2.Margin = new Thickness(1.0, 1.0, 1.0, 1.0);
				// OuterCall is cleared before configuration. It is set true only for panels with a
				// package number and cleared again after their CallShow.
				FrmShow.OuterCall = false;
				Grid.SetRow(frmShow2, num15);
				Grid.SetColumn(frmShow2, num16);
				Grid.SetRowSpan(frmShow2, num17);
				Grid.SetColumnSpan(frmShow2, num18);
				// A zero-width splitter at the right edge of the panel's last spanned column, in
				// the theme's rule line color.
				GridSplitter gridSplitter = new GridSplitter();
				gridSplitter.Name = "col_" + (num15 + num17 - 1) + "_" + (num16 + num18 - 1);
				gridSplitter.Width = 0.0;
				gridSplitter.HorizontalAlignment = HorizontalAlignment.Right;
				gridSplitter.VerticalAlignment = VerticalAlignment.Stretch;
				gridSplitter.Background = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
				Grid.SetRow(gridSplitter, num15);
				Grid.SetColumn(gridSplitter, Convert.ToInt32(num16 + num18 - 1));
				Grid.SetRowSpan(gridSplitter, num17);
				grid.Children.Add(gridSplitter);
				// A zero-height splitter along the bottom of the panel's last spanned row.
				GridSplitter gridSplitter2 = new GridSplitter();
				gridSplitter2.Name = "row_" + (num15 + num17 - 1) + "_" + (num16 + num18 - 1);
				gridSplitter2.Height = 0.0;
				gridSplitter2.HorizontalAlignment = HorizontalAlignment.Stretch;
				gridSplitter2.VerticalAlignment = VerticalAlignment.Bottom;
				gridSplitter2.Background = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
				Grid.SetRow(gridSplitter2, Convert.ToInt32(num15 + num17 - 1));
				Grid.SetColumn(gridSplitter2, num16);
				Grid.SetColumnSpan(gridSplitter2, num18);
				grid.Children.Add(gridSplitter2);
				if (Convert.ToInt32(dataTable.Rows[k]["row"]) < this.RowCount)
				{
					// The row height becomes an absolute length: the recorded screen height times
					// rowScale. Example: 200 × 1.5 = 300.
					grid.RowDefinitions[Convert.ToInt32(dataTable.Rows[k]["row"])].Height = new GridLength(Convert.ToDouble(dataTable.Rows[k]["rowheight"]) * num12);
				}
				if (Convert.ToInt32(dataTable.Rows[k]["column"]) < this.ColumnCount)
				{
					// The column width becomes an absolute length: the recorded width times
					// columnScale.
					grid.ColumnDefinitions[Convert.ToInt32(dataTable.Rows[k]["column"])].Width = new GridLength(Convert.ToDouble(dataTable.Rows[k]["columnwidth"]) * num11);
				}
				frmShow2.optOnOff = this.optionOnOff;
				bool flag = true;
				// Package number 0 leaves the panel unconfigured and not shown, but it is still
				// placed in the grid.
				if (Convert.ToInt32(dataTable.Rows[k]["packageno"]) > 0)
				{
					FrmShow.OuterCall = true;
					frmShow2.gPackageType = Convert.ToByte(dataTable.Rows[k]["packageno"]);
					frmShow2.LanguageCode = this.DisplayLanguageCode;
					string s3 = dataTable.Rows[k]["extraoptions"].ToString();
					separator = new char[]
					{
						','
					};
					// Splitting an empty string yields one empty element, so the Length > 0 checks
					// below still pass when no options were stored.
					string[] array4 = s3.Split(separator);
					optMain = Convert.ToByte(dataTable.Rows[k]["optmain"]);
					optSub = Convert.ToByte(dataTable.Rows[k]["optsub"]);
					optSubSub = Convert.ToByte(dataTable.Rows[k]["optsubsub"]);
					FrmShow frmShow3 = frmShow2;
					string s4 = dataTable.Rows[k]["setno"].ToString();
					separator = new char[]
					{
						','
					};
					// SetNo holds a single number, so element 0 of the split is the whole value.
					frmShow3.SetCurrentActiveSetNo = Convert.ToByte(s4.Split(separator)[0]);
					string s5 = dataTable.Rows[k]["setno"].ToString();
					separator = new char[]
					{
						','
					};
					// A stored set number larger than the number of loaded sets falls back to the
					// set shown in RowsButton.
					if (Convert.ToByte(s5.Split(separator)[0]) > GlobalState.SetCharts.Count)
					{
						// RowsButton.Content must convert to a byte, or Convert.ToByte throws.
						frmShow2.SetCurrentActiveSetNo = Convert.ToByte(this.RowsButton.Content);
					}
					// For package 2 the male and female sets always come from RowsButton and ColumnsButton. A
					// stored set number of 1 selects RowsButton and anything above 1 selects ColumnsButton. A
					// stored 0 keeps the value assigned above.
					if (Convert.ToInt32(dataTable.Rows[k]["packageno"]) == 2)
					{
						FrmShow frmShow4 = frmShow2;
						string s6 = dataTable.Rows[k]["setno"].ToString();
						separator = new char[]
						{
							','
						};
						frmShow4.SetCurrentActiveSetNo = Convert.ToByte(s6.Split(separator)[0]);
						frmShow2.SetMaleSetNo = Convert.ToByte(this.RowsButton.Content);
						frmShow2.SetFemaleSetNo = Convert.ToByte(this.ColumnsButton.Content);
						string s7 = dataTable.Rows[k]["setno"].ToString();
						separator = new char[]
						{
							','
						};
						if (Convert.ToByte(s7.Split(separator)[0]) == 1)
						{
							frmShow2.SetCurrentActiveSetNo = Convert.ToByte(this.RowsButton.Content);
						}
						string s8 = dataTable.Rows[k]["setno"].ToString();
						separator = new char[]
						{
							','
						};
						if (Convert.ToByte(s8.Split(separator)[0]) > 1)
						{
							frmShow2.SetCurrentActiveSetNo = Convert.ToByte(this.ColumnsButton.Content);
						}
					}
					// These defaults apply when no chart branch below overrides ChartType and
					// ChartStyle from stored fields.
					frmShow2.ChartType = (byte)(DallaRa.GlobalFunction.OptChartStyle + 1);
					frmShow2.ChartStyle = DallaRa.GlobalFunction.OptChartStyle;
					if (Convert.ToInt32(dataTable.Rows[k]["packageno"]) == 12)
					{
						if (array4.Length > 1)
						{
							if (optMain == 0 || (optMain == 8 && optSub > 4 && optSub < 8))
							{
								frmShow2.lChartNo = Convert.ToByte(array4[0]);
								frmShow2.ChartType = Convert.ToByte(array4[1]);
								frmShow2.ChartStyle = Convert.ToByte(array4[2]);
								frmShow2.SetGraphMode(Convert.ToInt32(array4[3]));
							}
							else if (optMain == 1)
							{
								frmShow2.DashaLevel = Convert.ToByte(array4[0]);
								frmShow2.optSub = Convert.ToByte(array4[1]);
								frmShow2.NextSet = Convert.ToSByte(array4[2]);
								frmShow2.settingType = Convert.ToInt16(array4[3]);
								// CurrentDate is reset to default(DtType) before the stored date
								// text is parsed into it.
								frmShow2.CurrentDate = default(DtType);
								frmShow2.CurrentDate.StrToDtType(array4[4]);
							}
						}
					}
					else if (Convert.ToInt32(dataTable.Rows[k]["packageno"]) == 1)
					{
						if (array4.Length > 0)
						{
							if ((optMain == 8 && optSub > 4 && optSub < 8) || (optMain == 9 && optSub > 4))
							{
								frmShow2.lChartNo = Convert.ToByte(array4[0]);
							}
							else if (optMain == 6)
							{
								// An empty first field skips both assignments.
								if (array4[0] != "")
								{
									frmShow2.SetGraphDisplayFlag = Convert.ToInt32(array4[0]);
									frmShow2.GraphIndex = Convert.ToInt32(array4[1]);
								}
							}
							else if (optMain == 7)
							{
								// The stored counter doubles as the ashtak varga chart flag: 1
								// sets the flag and counter to 1, and any other value sets them to
								// false and 0.
								if (Convert.ToInt32(array4[0]) == 1)
								{
									frmShow2.gAstakvargaChartFlag = true;
									frmShow2.TableChartGraphCounter = 1;
								}
								else
								{
									frmShow2.gAstakvargaChartFlag = false;
									frmShow2.TableChartGraphCounter = 0;
								}
								if (Convert.ToInt32(array4[1]) == 1)
								{
									frmShow2.LocalActiveSet.OptAshtakVarga = true;
								}
								else
								{
									frmShow2.LocalActiveSet.OptAshtakVarga = false;
								}
								frmShow2.LocalActiveSet.OptAstPaddhatiType = Convert.ToByte(array4[2]);
								if (array4.Length > 3)
								{
									frmShow2.SetGraphDisplayFlag = Convert.ToInt32(array4[3]);
								}
							}
							else if (optMain == 14)
							{
								frmShow2.lGraphCategory = Convert.ToInt32(array4[0]);
								frmShow2.lAstroGraphType = Convert.ToInt32(array4[1]);
								frmShow2.LineBarGraphType = Convert.ToByte(array4[2]);
								frmShow2.BirthDate.StrToDtType(array4[3]);
							}
						}
					}
					else if (Convert.ToInt32(dataTable.Rows[k]["packageno"]) == 3)
					{
						if (array4.Length > 0)
						{
							// CurrentYear is set here so this panel's CallShow uses the stored
							// year. It is restored from StartYearSplitButton after each panel, so the stored year
							// affects only that panel.
							CurrentYear = Convert.ToInt32(array4[0]);
							if (optMain == 6)
							{
								frmShow2.DashaLevel = Convert.ToByte(array4[1]);
								frmShow2.optSub = Convert.ToByte(array4[2]);
								frmShow2.NextSet = Convert.ToSByte(array4[3]);
								frmShow2.settingType = Convert.ToInt16(array4[4]);
								frmShow2.CurrentDate = default(DtType);
								frmShow2.CurrentDate.StrToDtType(array4[5]);
							}
							else if (optMain == 0)
							{
								frmShow2.lChartNo = Convert.ToByte(array4[1]);
								frmShow2.ChartType = Convert.ToByte(array4[2]);
								frmShow2.ChartStyle = Convert.ToByte(array4[3]);
							}
						}
					}
					else if (Convert.ToInt32(dataTable.Rows[k]["packageno"]) == 4)
					{
						if (array4.Length > 1)
						{
							if (optMain == 4)
							{
								frmShow2.DashaLevel = Convert.ToByte(array4[0]);
								frmShow2.optSub = Convert.ToByte(array4[1]);
								frmShow2.NextSet = Convert.ToSByte(array4[2]);
								frmShow2.settingType = Convert.ToInt16(array4[3]);
								frmShow2.CurrentDate = default(DtType);
								frmShow2.CurrentDate.StrToDtType(array4[4]);
							}
							else if (optMain == 3)
							{
								frmShow2.lChartNo = Convert.ToByte(array4[0]);
								frmShow2.ChartType = Convert.ToByte(array4[1]);
								frmShow2.ChartStyle = Convert.ToByte(array4[2]);
							}
						}
					}
					else if (Convert.ToInt32(dataTable.Rows[k]["packageno"]) == 6)
					{
						if (array4.Length > 0)
						{
							frmShow2.SetKPNo = Convert.ToByte(array4[0]);
							if (optMain == 11)
							{
								frmShow2.DashaLevel = Convert.ToByte(array4[1]);
								frmShow2.optSub = Convert.ToByte(array4[2]);
								frmShow2.NextSet = Convert.ToSByte(array4[3]);
								frmShow2.settingType = Convert.ToInt16(array4[4]);
								frmShow2.CurrentDate = default(DtType);
								frmShow2.CurrentDate.StrToDtType(array4[5]);
							}
							else if (optMain > 4 && optMain < 9)
							{
								frmShow2.lChartNo = Convert.ToByte(array4[1]);
								frmShow2.ChartType = Convert.ToByte(array4[2]);
								frmShow2.ChartStyle = Convert.ToByte(array4[3]);
							}
						}
					}
					else if (Convert.ToInt32(dataTable.Rows[k]["packageno"]) == 5)
					{
						if (array4.Length > 0)
						{
							CurrentYear = Convert.ToInt32(array4[0]);
							if ((optMain == 0 && optSub == 11) || (optMain == 3 && optSub == 5))
							{
								frmShow2.DashaLevel = Convert.ToByte(array4[1]);
								frmShow2.optSub = Convert.ToByte(array4[2]);
								frmShow2.NextSet = Convert.ToSByte(array4[3]);
								frmShow2.settingType = Convert.ToInt16(array4[4]);
								frmShow2.CurrentDate = default(DtType);
								frmShow2.CurrentDate.StrToDtType(array4[5]);
							}
							else if ((optMain == 0 && optSub < 4) || (optMain == 3 && (optSub == 3 || optSub == 4 || optSub == 7)))
							{
								frmShow2.lChartNo = Convert.ToByte(array4[1]);
								frmShow2.ChartType = Convert.ToByte(array4[2]);
								frmShow2.ChartStyle = Convert.ToByte(array4[3]);
							}
						}
					}
					else if (Convert.ToInt32(dataTable.Rows[k]["packageno"]) == 8)
					{
						if (array4.Length > 0)
						{
							frmShow2.CurrentDate = default(DtType);
							frmShow2.CurrentDate.StrToDtType(array4[0]);
							if (optMain == 7)
							{
								frmShow2.PanchangFestivalStr = array4[1];
								// The third stored field goes into optSubSub, while optSub comes
								// from the table's OptSub column.
								frmShow2.optSubSub = Convert.ToByte(array4[2]);
							}
						}
					}
					else if (Convert.ToInt32(dataTable.Rows[k]["packageno"]) == 11)
					{
						// Package 11 turns off the cancel and print displays whatever options were
						// stored.
						frmShow2.SetDisplayCancelFlag = false;
						frmShow2.SetDisplayPrintFlag = false;
						if (array4.Length > 0 && array4[0] != "")
						{
							frmShow2.SetDetailIndex = Convert.ToInt32(array4[0]);
						}
					}
					else if (Convert.ToInt32(dataTable.Rows[k]["packageno"]) == 13)
					{
						if (array4.Length > 1 && ((optMain == 0 && optSub > 0 && optSub < 3) || optMain == 2 || (optMain == 3 && optSub == 1)))
						{
							frmShow2.lChartNo = Convert.ToByte(array4[0]);
							frmShow2.ChartType = Convert.ToByte(array4[1]);
							frmShow2.ChartStyle = Convert.ToByte(array4[2]);
						}
					}
					else if (Convert.ToInt32(dataTable.Rows[k]["packageno"]) == 14)
					{
						// array4[0] must be numeric here. An empty string would make
						// Convert.ToInt32 throw.
						if (Convert.ToInt32(array4[0]) == 100)
						{
							flag = false;
						}
						if (array4.Length > 1 && array4[1] != "")
						{
							if (optMain == 0)
							{
								if ((optSub > 6 && optSub < 21) || optSub == 26)
								{
									frmShow2.optsubsubsubPlanet = Convert.ToInt32(array4[1]);
								}
							}
							if (optMain == 4 && optSub >= 1 && optSub < 5)
							{
								frmShow2.optsubsubsubPlanet = Convert.ToInt32(array4[1]);
								frmShow2.optsubsubsubPlanet_M = Convert.ToInt32(array4[2]);
							}
						}
					}
					// All stored properties are set before CallSetOptIndex and CallShow, so the
					// show call sees the complete configuration.
					frmShow2.SetTableON = this.tableOn;
					frmShow2.SetFontSize = GlobalState.DefaultFontSize;
					frmShow2.CallSetOptIndex((byte)optMain, (byte)optSub, (byte)optSubSub);
					frmShow2.CallShow();
					// Only a package 14 panel that stored 100 takes this path: after showing, it
					// is marked busy and btnGraphorGrid_Click is called with its Rescon.
					if (Convert.ToInt32(dataTable.Rows[k]["packageno"]) == 14 && !flag)
					{
						frmShow2.IsBusy = true;
						frmShow2.btnGraphorGrid_Click(frmShow2.Rescon);
					}
					FrmShow.OuterCall = false;
				}
				// CurrentYear is restored for every row, even package 0 rows.
				// StartYearSplitButton's label must parse as an integer.
				CurrentYear = Convert.ToInt32(((RibbonMenuButton)this.StartYearSplitButton).Label);
				// This replaces the margin of 1 set earlier in the loop.
				frmShow2.Margin = new Thickness(2.0, 2.0, 2.0, 2.0);
				grid.Children.Add(frmShow2);
			}
			grid2.Children.Add(grid);
			this.fixedPage.Children.Add(grid2);
			// The astrology section is added after the chart grid, with height 60 and argument 1.
			this.AddAstrologySection(this.printWidth, 60.0, 1);
			// The page is attached to its PageContent and the document before the document is
			// handed to the viewer, so documentViewer shows the completed page.
			this.pageContent.Child = this.fixedPage;
			this.fixedDocument.Pages.Add(this.pageContent);
			this.documentViewer.Document = this.fixedDocument;
			Grid.SetColumn(this.documentViewer, 0);
			// ShowCloseLayout runs last, once the viewer already holds the finished document.
			this.ShowCloseLayout();
		}
	}
}
