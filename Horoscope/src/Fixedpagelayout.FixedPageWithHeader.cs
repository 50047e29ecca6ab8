/*
 * Builds a printable fixed page from the chart panels the user has laid out. In the first pass,
 * each FrmShow in LayoutGrid becomes one row of a local DataTable. A row holds the panel's grid
 * cell, spans, actual cell size, set numbers and option bytes, plus two comma-joined strings:
 * PageDesign, and a package-dependent ExtraOptions. In the second pass, that table alone drives
 * the page: a header, an optional astro-grid band, a grid scaled from window size to printable
 * size, and a freshly configured FrmShow per row. The ExtraOptions writer chain and the reader
 * chain must agree, field by field, on order for each package and option combination. The method
 * also writes the shared fields printSetNumbers, extraOptions and GlobalState.DefaultFontSize, and
 * the static FrmShow.OuterCall.
 */
#pragma warning disable 1591

using System;
using System.Linq;
using System.Windows;

namespace Horoscope
{
	/// <summary>
	/// Fixedpagelayout
	/// </summary>
	public sealed partial class Fixedpagelayout : System.Windows.Window, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Reads the live layout, then replaces pageContent and fixedPage and appends the new page
		/// to fixedDocument. PageViewer ends up showing that document, and ShowCloseLayout runs
		/// last.
		/// </summary>
		private void BuildPageLayout()
		{
			// Staging table for the two passes. Later code indexes columns as "row", "optsub" and
			// so on; DataColumnCollection lookup ignores case when no two names differ only by
			// case, so those lookups find "Row" and "OptSub".
			System.Data.DataTable tempdatatable = new System.Data.DataTable();
			tempdatatable.Columns.AddRange(new System.Data.DataColumn[]
			{
				new System.Data.DataColumn("templatename",typeof(string)),
				new System.Data.DataColumn("rowspan", typeof(int)),
				new System.Data.DataColumn("Row", typeof(int)),
				new System.Data.DataColumn("RowHeight", typeof(double)),
				new System.Data.DataColumn("Column", typeof(int)),
				new System.Data.DataColumn("ColumnWidth", typeof(double)),
				new System.Data.DataColumn("ColumnSpan", typeof(int)),
				new System.Data.DataColumn("SetNo", typeof(string)),
				new System.Data.DataColumn("MaleSetNo", typeof(byte)),
				new System.Data.DataColumn("FemaleSetNo", typeof(byte)),
				new System.Data.DataColumn("PackageNo", typeof(byte)),
				new System.Data.DataColumn("LanguageCode", typeof(byte)),
				new System.Data.DataColumn("OptMain", typeof(byte)),
				new System.Data.DataColumn("OptSub", typeof(byte)),
				new System.Data.DataColumn("OptSubSub", typeof(byte)),
				new System.Data.DataColumn("ExtraOptions",typeof(string)),
				new System.Data.DataColumn("PageDesign",typeof(string))
			});
			// If LayoutGrid holds no FrmShow, the table stays empty. The max counters then stay 0,
			// so the page gets a header and band but an empty grid.
			FrmShow frmShow = null;
			string PageDL = "D";
			string PageDesign = "";
			// Reset on every call so that it lists each set number shown on this page once.
			// Entries are boxed ints; ArrayList.Contains compares with Equals, so the (int) casts
			// keep values of the same type and duplicates are caught.
			printSetNumbers = new System.Collections.ArrayList();
			int maxrow = 0;
			int maxrowspan = 0;
			int maxcolumn = 0;
			int maxcolumnspan = 0;
			// Only children whose exact runtime type is FrmShow are captured; other children and
			// subclasses of FrmShow are skipped.
			for (int i = 0; i < LayoutGrid.Children.Count; i++)
			{
				if (LayoutGrid.Children[i].GetType() == typeof(FrmShow))
				{
					frmShow = (FrmShow)LayoutGrid.Children[i];
					// Each panel overwrites the global font size. PageDesign records it per panel,
					// so the second pass can restore each panel's own size.
					GlobalState.DefaultFontSize = frmShow.SetFontSize;
					// PageDesign ends with four comma-separated fields: day-button label,
					// layoutOption, font size and the scroll flag appended below. For example,
					// "300,2,12,V". The reader uses field 0 as a height through Convert.ToInt32,
					// so a non-numeric label throws there. Field 1 is not read back.
					PageDesign = ((Microsoft.Windows.Controls.Ribbon.RibbonMenuButton)DaySplitButton).Label + "," + layoutOption + "," + GlobalState.DefaultFontSize;
					PageDL = frmShow.FlagScroll;
					if (!printSetNumbers.Contains((int)frmShow.lActiveSetNo))
					{
						printSetNumbers.Add((int)frmShow.lActiveSetNo);
					}
					PageDesign += "," + PageDL;
					var dataRow = tempdatatable.NewRow();
					dataRow["templatename"] = TemplateNameBox.Text;
					dataRow["row"] = System.Windows.Controls.Grid.GetRow(frmShow);
					dataRow["column"] = System.Windows.Controls.Grid.GetColumn(frmShow);
					// Remembers the highest starting row and column. The page grid's row and
					// column counts are later derived from these plus the spans of the panels that
					// start there.
					if (System.Windows.Controls.Grid.GetRow(frmShow) > maxrow)
					{
						maxrow = System.Windows.Controls.Grid.GetRow(frmShow);
					}
					if (System.Windows.Controls.Grid.GetColumn(frmShow) > maxcolumn)
					{
						maxcolumn = System.Windows.Controls.Grid.GetColumn(frmShow);
					}
					// Stores the actual size of only the starting row and column, not the spanned
					// total. The second pass multiplies these by rowScale and columnScale.
					dataRow["rowheight"] = System.Convert.ToDouble(LayoutGrid.RowDefinitions[System.Convert.ToInt32(dataRow["row"])].ActualHeight);
					dataRow["columnwidth"] = System.Convert.ToDouble(LayoutGrid.ColumnDefinitions[System.Convert.ToInt32(dataRow["column"])].ActualWidth);
					dataRow["rowspan"] = System.Windows.Controls.Grid.GetRowSpan(frmShow);
					dataRow["columnspan"] = System.Windows.Controls.Grid.GetColumnSpan(frmShow);
					dataRow["SetNo"] = frmShow.lActiveSetNo.ToString();
					// For package type 2, the male and female set numbers also join
					// printSetNumbers, besides the active set.
					if (frmShow.gPackageType == 2)
					{
						if (!printSetNumbers.Contains((int)frmShow.gMaleSetNo))
						{
							printSetNumbers.Add((int)frmShow.gMaleSetNo);
						}
						if (!printSetNumbers.Contains((int)frmShow.gFemaleSetNo))
						{
							printSetNumbers.Add((int)frmShow.gFemaleSetNo);
						}
					}
					dataRow["MaleSetNo"] = frmShow.gMaleSetNo;
					dataRow["FemaleSetNo"] = frmShow.gFemaleSetNo;
					dataRow["PackageNo"] = frmShow.gPackageType;
					dataRow["LanguageCode"] = frmShow.LanguageCode;
					dataRow["optMain"] = frmShow.optMain;
					dataRow["optsub"] = frmShow.optSub;
					dataRow["optsubsub"] = frmShow.optSubSub;
					dataRow["PageDesign"] = PageDesign;
					// extraOptions is a field shared across iterations. Resetting it here keeps
					// one panel's string from leaking into the next panel whose branch writes
					// nothing.
					extraOptions = null;
					// Writer chain. Each branch comma-joins values in exactly the order the
					// matching reader branch parses them by index. For example, package 12 with
					// optMain 0 writes "chartNo,type,style,graphMode,chartIndex", and the reader
					// takes these as extraopt[0] to [4].
					if (frmShow.gPackageType == 12)
					{
						// && binds tighter than ||, so optMain 0 matches for any optSub, while
						// optMain 8 matches only for optSub 5, 6 or 7.
						if (frmShow.optMain == 0 || frmShow.optMain == 8 && frmShow.optSub > 4 && frmShow.optSub < 8)
						{
							extraOptions = frmShow.lChartNo.ToString();
							extraOptions = extraOptions + "," + frmShow.ChartType.ToString();
							extraOptions = extraOptions + "," + frmShow.ChartStyle.ToString();
							extraOptions += "," + frmShow.GetGraphMode();
							extraOptions += "," + frmShow.GetChartIndex();
						}
						else if (frmShow.optMain == 1)
						{
							// Dasha layout of seven fields: level, optSub, NextSet, settingType,
							// date, TotN, then DashaFillArray joined with '#'. The '#' keeps the
							// array's values from colliding with the comma separator. For example,
							// {1.5, 2} is written as "1.5#2".
							extraOptions = frmShow.DashaLevel.ToString();
							extraOptions = extraOptions + "," + frmShow.optSub.ToString();
							extraOptions = extraOptions + "," + frmShow.NextSet.ToString();
							extraOptions = extraOptions + "," + frmShow.settingType.ToString();
							extraOptions = extraOptions + "," + frmShow.CurrentDate.DateToStr();
							extraOptions += "," + frmShow.lDasha.TotN;
							extraOptions = extraOptions + "," + string.Join<double>("#", frmShow.lDasha.DashaFillArray);
						}
					}
					else if (frmShow.gPackageType == 1)
					{
						// Matches optMain 8 with optSub 5–7, or optMain 9 with optSub above 4. The
						// reader restores only field 0 (lChartNo) for this case.
						if (frmShow.optMain == 8 && frmShow.optSub > 4 && frmShow.optSub < 8 || frmShow.optMain == 9 && frmShow.optSub > 4)
						{
							extraOptions = frmShow.lChartNo.ToString();
							extraOptions = extraOptions + "," + frmShow.ChartType.ToString();
						}
						else if (frmShow.optMain == 6)
						{
							this.extraOptions = frmShow.SetGraphDisplayFlag.ToString();
							extraOptions = extraOptions + "," + frmShow.GraphIndex.ToString();
						}
						else if (frmShow.optMain == 7)
						{
							// Writes four fields: counter, ashtakvarga flag as "1" or "0",
							// paddhati type and graph display flag. The reader turns field 0 equal
							// to 1 into the astakvarga chart flag, field 1 into OptAshtakVarga,
							// and field 3 only when more than three fields exist.
							extraOptions = frmShow.TableChartGraphCounter.ToString();
							if (frmShow.LocalActiveSet.OptAshtakVarga)
							{
								extraOptions += ",1";
							}
							else
							{
								extraOptions += ",0";
							}
							extraOptions = extraOptions + "," + frmShow.LocalActiveSet.OptAstPaddhatiType.ToString();
							extraOptions += ("," + frmShow.SetGraphDisplayFlag);
						}
						else if (frmShow.optMain == 14)
						{
							extraOptions = frmShow.lGraphCategory.ToString();
							extraOptions += ("," + frmShow.lAstroGraphType);
							extraOptions += ("," + frmShow.LineBarGraphType);
							extraOptions = extraOptions + "," + frmShow.BirthDate.DateToStr();
						}
						else if (frmShow.optMain == 10 && frmShow.optSub == 3)
						{
							extraOptions = frmShow.optSubSub.ToString();
							extraOptions += ("," + frmShow.MahaLevel);
							extraOptions += ("," + frmShow.AntarLevel);
						}
						else if (frmShow.optMain == 13)
						{
							extraOptions = frmShow.TransitHseOption.ToString();
						}
						else
						{
							// Fallback for every other optMain in package 1. The reader restores
							// this value into ActiveYear, not SetVarshYear.
							this.extraOptions = frmShow.SetVarshYear.ToString();
						}
					}
					else if (frmShow.gPackageType == 3)
					{
						// Packages 3, 5 and 6 put a leading value first (varsh year or KP number),
						// so their dasha and chart fields sit one index later. For example,
						// lChartNo is read from extraopt[1] instead of [0].
						this.extraOptions = frmShow.SetVarshYear.ToString();
						if (frmShow.optMain == 6)
						{
							extraOptions = extraOptions + "," + frmShow.DashaLevel.ToString();
							extraOptions = extraOptions + "," + frmShow.optSub.ToString();
							extraOptions = extraOptions + "," + frmShow.NextSet.ToString();
							extraOptions = extraOptions + "," + frmShow.settingType.ToString();
							extraOptions = extraOptions + "," + frmShow.CurrentDate.DateToStr();
							extraOptions += "," + frmShow.lDasha.TotN;
							extraOptions = extraOptions + "," + string.Join<double>("#", frmShow.lDasha.DashaFillArray);
						}
						else if (frmShow.optMain == 0)
						{
							extraOptions = extraOptions + "," + frmShow.lChartNo.ToString();
							extraOptions = extraOptions + "," + frmShow.ChartType.ToString();
							extraOptions = extraOptions + "," + frmShow.ChartStyle.ToString();
						}
					}
					else if (frmShow.gPackageType == 4)
					{
						if (frmShow.optMain == 4)
						{
							extraOptions = frmShow.DashaLevel.ToString();
							extraOptions = extraOptions + "," + frmShow.optSub.ToString();
							extraOptions = extraOptions + "," + frmShow.NextSet.ToString();
							extraOptions = extraOptions + "," + frmShow.settingType.ToString();
							extraOptions = extraOptions + "," + frmShow.CurrentDate.DateToStr();
							extraOptions += "," + frmShow.lDasha.TotN;
							extraOptions = extraOptions + "," + string.Join<double>("#", frmShow.lDasha.DashaFillArray);
						}
						else if (frmShow.optMain == 3)
						{
							extraOptions = frmShow.lChartNo.ToString();
							extraOptions = extraOptions + "," + frmShow.ChartType.ToString();
							extraOptions = extraOptions + "," + frmShow.ChartStyle.ToString();
						}
					}
					else if (frmShow.gPackageType == 6)
					{
						this.extraOptions = frmShow.SetKPNo.ToString();
						if (frmShow.optMain == 11)
						{
							extraOptions = extraOptions + "," + frmShow.DashaLevel.ToString();
							extraOptions = extraOptions + "," + frmShow.optSub.ToString();
							extraOptions = extraOptions + "," + frmShow.NextSet.ToString();
							extraOptions = extraOptions + "," + frmShow.settingType.ToString();
							extraOptions = extraOptions + "," + frmShow.CurrentDate.DateToStr();
							extraOptions += "," + frmShow.lDasha.TotN;
							extraOptions = extraOptions + "," + string.Join<double>("#", frmShow.lDasha.DashaFillArray);
						}
						else if (frmShow.optMain > 4 && frmShow.optMain < 9)
						{
							extraOptions = extraOptions + "," + frmShow.lChartNo.ToString();
							extraOptions = extraOptions + "," + frmShow.ChartType.ToString();
							extraOptions = extraOptions + "," + frmShow.ChartStyle.ToString();
						}
					}
					else if (frmShow.gPackageType == 5)
					{
						this.extraOptions = frmShow.SetVarshYear.ToString();
						if (frmShow.optMain == 0 && frmShow.optSub == 11 || frmShow.optMain == 3 && frmShow.optSub == 5)
						{
							extraOptions = extraOptions + "," + frmShow.DashaLevel.ToString();
							extraOptions = extraOptions + "," + frmShow.optSub.ToString();
							extraOptions = extraOptions + "," + frmShow.NextSet.ToString();
							extraOptions = extraOptions + "," + frmShow.settingType.ToString();
							extraOptions = extraOptions + "," + frmShow.CurrentDate.DateToStr();
							extraOptions += "," + frmShow.lDasha.TotN;
							extraOptions = extraOptions + "," + string.Join<double>("#", frmShow.lDasha.DashaFillArray);
						}
						else if (frmShow.optMain == 0 && frmShow.optSub < 4 || frmShow.optMain == 3 && (frmShow.optSub == 3 || frmShow.optSub == 4 || frmShow.optSub == 7))
						{
							extraOptions = extraOptions + "," + frmShow.lChartNo.ToString();
							extraOptions = extraOptions + "," + frmShow.ChartType.ToString();
							extraOptions = extraOptions + "," + frmShow.ChartStyle.ToString();
						}
					}
					else if (frmShow.gPackageType == 8)
					{
						// The date always comes first for package 8. PanchangFestivalStr must
						// contain no comma, or the reader's split would shift the field after it.
						extraOptions = frmShow.CurrentDate.DateToStr();
						if (frmShow.optMain == 7)
						{
							extraOptions = extraOptions + "," + frmShow.PanchangFestivalStr;
							extraOptions = extraOptions + "," + frmShow.optSub.ToString();
						}
					}
					else if (frmShow.gPackageType == 13)
					{
						// Precedence groups this as (optMain 0 and optSub 1–2) or optMain 2 for
						// any optSub, or (optMain 3 and optSub 1). The reader repeats the same
						// test with gFlag1 and gFlag2.
						if (frmShow.optMain == 0 && frmShow.optSub > 0 && frmShow.optSub < 3 || (frmShow.optMain == 2 || frmShow.optMain == 3 && frmShow.optSub == 1))
						{
							extraOptions = frmShow.lChartNo.ToString();
							extraOptions = extraOptions + "," + frmShow.ChartType.ToString();
							extraOptions = extraOptions + "," + frmShow.ChartStyle.ToString();
						}
					}
					else if (frmShow.gPackageType == 14)
					{
						// optMain 0 qualifies for optSub 7–20 or 26 and stores one planet value.
						// optMain 4 with optSub 1–4 adds the _M planet as a second field.
						if (frmShow.optMain == 0 && (frmShow.optSub > 6 && frmShow.optSub < 21 || frmShow.optSub == 26))
						{
							extraOptions = frmShow.optsubsubsubPlanet.ToString();
						}
						else if (frmShow.optMain == 4 && (frmShow.optSub >= 1 && frmShow.optSub < 5))
						{
							extraOptions = frmShow.optsubsubsubPlanet.ToString();
							extraOptions = extraOptions + "," + frmShow.optsubsubsubPlanet_M.ToString();
						}
					}
					else if (frmShow.gPackageType == 15)
					{
						if (frmShow.optMain == 1)
						{
							// This reads SelectedDate, or the panel's CurrentDate when no date is
							// picked. The reader restores this field into CurrentDate.
							extraOptions = frmShow.DatePickerControl.SelectedDate.HasValue ? frmShow.DatePickerControl.SelectedDate.Value.ToString("dd/MM/yyyy") : frmShow.CurrentDate.DateToStr();
						}
						else
						{
							this.extraOptions = frmShow.SetVarshYear.ToString();
						}
					}
					// Package types with no branch, or options that no branch matches, leave
					// extraOptions as set at the reset above.
					dataRow["ExtraOptions"] = extraOptions;
					tempdatatable.Rows.Add(dataRow);
				}
			}
			// A new page and content wrapper each call, sized to the paginator's page size so that
			// later width and height math works in page units.
			pageContent = new System.Windows.Documents.PageContent();
			fixedPage = new System.Windows.Documents.FixedPage();
			fixedPage.Width = fixedDocument.DocumentPaginator.PageSize.Width;
			fixedPage.Height = fixedDocument.DocumentPaginator.PageSize.Height;
			// Only the first expanded segment of the "Minus" resource is used. The title reads as
			// selected item, that text, then a trailing space, with headerText taken from the text
			// box.
			string strMinus = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Minus"), ref resourceManager)[0];
			headerTitle = SelectionCombo.SelectedItem.ToString() + " " + strMinus + " ";
			headerText = SelectionTextBox.Text;
			AddHeaderBlock(printWidth, 40.0);
			// The stored screen size is a comma-separated width and height, for example "800,600",
			// which is split into [0] width and [1] height. A value with fewer than two parts
			// throws IndexOutOfRangeException at the height line.
			string sql = "Select distinct ScreenSize from [ScreenMaster] where Screens like 'PrintScrBirthDetail'";
			sql = ((object)DallaRa.DBModule.GetExecuteScalar(sql, "LeoMaster", true)).ToString();
			var array = sql.Split(new char[]
			{
				','
			});
			screenSizeWidth = System.Convert.ToDouble(array[0]);
			screenSizeHeight = System.Convert.ToDouble(array[1]);
			double bl = 0.0;
			// Layout types 14 and 16 get no astro-grid band (bl stays 0). Otherwise, bl is the
			// height BuildAstroGrid reports plus 20 units of spacing. bl then pushes the chart
			// grid down and shrinks its height.
			if (layoutType == 14 || layoutType == 16)
			{
				bl = 0.0;
			}
			else
			{
				bl = BuildAstroGrid(screenSizeWidth, screenSizeHeight, 1.0) + 20.0;
			}
			double left = 0.0;
			double asd = 0.0;
			left = printWidth;
			// The printable grid height is page height minus both margins and the band. For
			// example, 1056 − (48 + 48 + 300) = 660, while the width is printWidth.
			asd = fixedDocument.DocumentPaginator.PageSize.Height - (marginTop + marginBottom + bl);
			double top = 0.0;
			double bottom = 0.0;
			// The window's usable area excludes MaxLineLength and the ribbon height. The scales
			// map on-screen cell sizes to page units; for example, a 660 print height over an 800
			// window height gives rowScale 0.825.
			PageHeight = this.ActualHeight - GlobalState.MaxLineLength - RibbonBar.ActualHeight;
			PageWidth = this.ActualWidth;
			screenHeight = asd;
			screenWidth = left;
			rowScale = screenHeight / PageHeight;
			columnScale = screenWidth / PageWidth;
			var g3 = new System.Windows.Controls.Grid();
			g3.Width = left;
			g3.Height = asd;
			// Only panels starting on the last row decide the extra rows. For example, with panels
			// starting at rows 0 and 2 and the row-2 panel spanning 1, rowCount = 2 + 1 = 3.
			// Columns follow the same rule.
			System.Data.DataRow[] companyRows = tempdatatable.Select("row=" + maxrow);
			for (int t = 0; t < companyRows.Length; t++)
			{
				if (maxrowspan < System.Convert.ToInt32(companyRows[t]["rowspan"]))
				{
					maxrowspan = System.Convert.ToInt32(companyRows[t]["rowspan"]);
				}
			}
			companyRows = tempdatatable.Select("column=" + maxcolumn);
			for (int t = 0; t < companyRows.Length; t++)
			{
				if (maxcolumnspan < System.Convert.ToInt32(companyRows[t]["columnspan"]))
				{
					maxcolumnspan = System.Convert.ToInt32(companyRows[t]["columnspan"]);
				}
			}
			rowCount = maxrow + maxrowspan;
			columnCount = maxcolumn + maxcolumnspan;
			for (int i = 0; i < rowCount; i++)
			{
				var row = new System.Windows.Controls.RowDefinition();
				g3.RowDefinitions.Add(row);
			}
			for (int i2 = 0; i2 < columnCount; i2++)
			{
				var column = new System.Windows.Controls.ColumnDefinition();
				g3.ColumnDefinitions.Add(column);
			}
			// bottom is 0 here, so the left margin equals marginLeft. The top margin adds the band
			// height plus 10 so that the grid starts below the header and astro band.
			double tra = bottom * columnScale + marginLeft;
			Thickness viewMargin = new Thickness(tra, marginTop + bl + 10.0, marginRight, top);
			// gd is a single-cell wrapper. It carries the page margins and fixed size so that g3
			// only has to lay out the panel cells inside it.
			var gd = new System.Windows.Controls.Grid();
			gd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			gd.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			gd.Margin = viewMargin;
			gd.Width = left;
			gd.Height = asd;
			gd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			System.Windows.Controls.Grid.SetRow(g3, 0);
			System.Windows.Controls.Grid.SetColumn(g3, 0);
			int gFlag1 = 0;
			int gFlag2 = 0;
			int gFlag3 = 0;
			// Second pass. Each panel is rebuilt only from the stored row, not from the live
			// FrmShow, so anything not captured in the table is lost on the page.
			for (int f = 0; f < tempdatatable.Rows.Count; f++)
			{
				int row2 = System.Convert.ToInt32(tempdatatable.Rows[f]["row"]);
				int column2 = System.Convert.ToInt32(tempdatatable.Rows[f]["column"]);
				int rowspan = System.Convert.ToInt32(tempdatatable.Rows[f]["rowspan"]);
				int columnspan = System.Convert.ToInt32(tempdatatable.Rows[f]["columnspan"]);
				string[] tempPageDesgin = tempdatatable.Rows[f]["Pagedesign"].ToString().Split(new char[]
				{
					','
				});
				// Field 0 of PageDesign becomes the minimum height of the list box and the
				// header's first row. Field 2 resets the global font size per row, so after the
				// loop it holds the last row's size.
				int height = System.Convert.ToInt32(tempPageDesgin[0]);
				GlobalState.DefaultFontSize = System.Convert.ToInt32(tempPageDesgin[2]);
				PageDL = tempPageDesgin[3].ToString();
				FrmShow dwf = new FrmShow();
				dwf.ListViewbox.MinHeight = height;
				dwf.HeaderGrid.RowDefinitions[0].MinHeight = height;
				// Maps the stored flag to SetScrollFlag: "D" gives 0, "F" gives 1, "V" and "VD"
				// give 2, and "H", "HD", "B" and "BD" give 3. Any other string leaves FrmShow's
				// default.
				if (PageDL == "D")
				{
					dwf.SetScrollFlag = 0;
				}
				else if (PageDL == "F")
				{
					dwf.SetScrollFlag = 1;
				}
				else if (PageDL == "V")
				{
					dwf.SetScrollFlag = 2;
				}
				else if (PageDL == "VD")
				{
					dwf.SetScrollFlag = 2;
				}
				else if (PageDL == "H")
				{
					dwf.SetScrollFlag = 3;
				}
				else if (PageDL == "HD")
				{
					dwf.SetScrollFlag = 3;
				}
				else if (PageDL == "B")
				{
					dwf.SetScrollFlag = 3;
				}
				else if (PageDL == "BD")
				{
					dwf.SetScrollFlag = 3;
				}
				// Names use the bottom-right cell the panel covers. For example, row 1 with span 2
				// and column 0 with span 1 gives "Chart_2_0"; both splitters share the same
				// suffix.
				dwf.Name = "Chart_" + (row2 + rowspan - 1).ToString() + "_" + (column2 + columnspan - 1).ToString();
				dwf.Margin = new Thickness(1.0, 1.0, 1.0, 1.0);
				// OuterCall is static and shared by all FrmShow instances. It is cleared before
				// setup, raised only while a package panel is configured and shown, and cleared
				// again after CallShow.
				FrmShow.OuterCall = false;
				System.Windows.Controls.Grid.SetRow(dwf, row2);
				System.Windows.Controls.Grid.SetColumn(dwf, column2);
				System.Windows.Controls.Grid.SetRowSpan(dwf, rowspan);
				System.Windows.Controls.Grid.SetColumnSpan(dwf, columnspan);
				// A zero-width splitter on the right edge of the panel's last column, spanning its
				// rows, in the theme's grid line color. bd2 below does the same along the bottom
				// row.
				var bd = new System.Windows.Controls.GridSplitter();
				bd.Name = "col_" + (row2 + rowspan - 1).ToString() + "_" + (column2 + columnspan - 1).ToString();
				bd.Width = 0.0;
				bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				bd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				bd.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.GridLineColor);
				System.Windows.Controls.Grid.SetRow(bd, row2);
				System.Windows.Controls.Grid.SetColumn(bd, System.Convert.ToInt32(column2 + columnspan - 1));
				System.Windows.Controls.Grid.SetRowSpan(bd, rowspan);
				g3.Children.Add(bd);
				var bd2 = new System.Windows.Controls.GridSplitter();
				bd2.Name = "row_" + (row2 + rowspan - 1).ToString() + "_" + (column2 + columnspan - 1).ToString();
				bd2.Height = 0.0;
				bd2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				bd2.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
				bd2.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.GridLineColor);
				System.Windows.Controls.Grid.SetRow(bd2, System.Convert.ToInt32(row2 + rowspan - 1));
				System.Windows.Controls.Grid.SetColumn(bd2, column2);
				System.Windows.Controls.Grid.SetColumnSpan(bd2, columnspan);
				g3.Children.Add(bd2);
				// Each row and column height is set from its starting panel, scaled. When several
				// panels start on the same row, the last one processed wins; for example, a stored
				// 200 with rowScale 0.825 gives 165.
				if (System.Convert.ToInt32(tempdatatable.Rows[f]["row"]) < rowCount)
				{
					g3.RowDefinitions[System.Convert.ToInt32(tempdatatable.Rows[f]["row"])].Height = new System.Windows.GridLength(System.Convert.ToDouble(tempdatatable.Rows[f]["rowheight"]) * rowScale);
				}
				if (System.Convert.ToInt32(tempdatatable.Rows[f]["column"]) < columnCount)
				{
					g3.ColumnDefinitions[System.Convert.ToInt32(tempdatatable.Rows[f]["column"])].Width = new System.Windows.GridLength(System.Convert.ToDouble(tempdatatable.Rows[f]["columnwidth"]) * columnScale);
				}
				dwf.optOnOff = optionOnOff;
				// Rows with package number 0 get layout, margins and the optOnOff setting only; no
				// options are restored and CallShow is not called.
				if (System.Convert.ToInt32(tempdatatable.Rows[f]["packageno"]) > 0)
				{
					FrmShow.OuterCall = true;
					dwf.gPackageType = System.Convert.ToByte(tempdatatable.Rows[f]["packageno"]);
					dwf.LanguageCode = languageCode;
					string[] extraopt = tempdatatable.Rows[f]["extraoptions"].ToString().Split(new char[]
					{
						','
					});
					gFlag1 = System.Convert.ToByte(tempdatatable.Rows[f]["optmain"]);
					gFlag2 = System.Convert.ToByte(tempdatatable.Rows[f]["optsub"]);
					gFlag3 = System.Convert.ToByte(tempdatatable.Rows[f]["optsubsub"]);
					// Uses the first comma part of SetNo. If that number exceeds
					// GlobalState.SetCharts.Count, the male set label's value is used instead.
					dwf.SetCurrentActiveSetNo = System.Convert.ToByte(tempdatatable.Rows[f]["setno"].ToString().Split(new char[]
					{
						','
					})[0]);
					if (System.Convert.ToByte(tempdatatable.Rows[f]["setno"]) > GlobalState.SetCharts.Count)
					{
						dwf.SetCurrentActiveSetNo = System.Convert.ToByte(MaleSetLabel.Content);
					}
					// For package 2, the stored male and female set numbers are pushed into the
					// window labels, and the active set is chosen from them. SetNo 1 picks the
					// male set and anything above 1 picks the female set; for example, "2" selects
					// FemaleSetLabel.
					if (System.Convert.ToInt32(tempdatatable.Rows[f]["packageno"]) == 2)
					{
						dwf.SetCurrentActiveSetNo = System.Convert.ToByte(tempdatatable.Rows[f]["setno"].ToString().Split(new char[]
						{
							','
						})[0]);
						MaleSetLabel.Content = tempdatatable.Rows[f]["malesetno"].ToString();
						FemaleSetLabel.Content = tempdatatable.Rows[f]["femalesetno"].ToString();
						dwf.SetMaleSetNo = System.Convert.ToByte(MaleSetLabel.Content);
						dwf.SetFemaleSetNo = System.Convert.ToByte(FemaleSetLabel.Content);
						if (System.Convert.ToByte(tempdatatable.Rows[f]["setno"].ToString().Split(new char[]
						{
							','
						})[0]) == 1)
						{
							dwf.SetCurrentActiveSetNo = System.Convert.ToByte(MaleSetLabel.Content);
						}
						if (System.Convert.ToByte(tempdatatable.Rows[f]["setno"].ToString().Split(new char[]
						{
							','
						})[0]) > 1)
						{
							dwf.SetCurrentActiveSetNo = System.Convert.ToByte(FemaleSetLabel.Content);
						}
					}
					// Defaults taken from the global chart style. Package branches that stored
					// their own chart type and style overwrite them below.
					dwf.ChartType = (byte)(DallaRa.GlobalFunction.OptChartStyle + 1);
					dwf.ChartStyle = DallaRa.GlobalFunction.OptChartStyle;
					if (System.Convert.ToInt32(tempdatatable.Rows[f]["packageno"]) == 12)
					{
						// Reader chain. Each branch parses extraopt by the same indices its writer
						// branch used. This one runs only when more than one field was stored.
						if (extraopt.Length > 1)
						{
							if (gFlag1 == 0 || gFlag1 == 8 && gFlag2 > 4 && gFlag2 < 8)
							{
								dwf.lChartNo = System.Convert.ToByte(extraopt[0]);
								dwf.ChartType = System.Convert.ToByte(extraopt[1]);
								dwf.ChartStyle = System.Convert.ToByte(extraopt[2]);
								dwf.SetGraphMode(System.Convert.ToInt32(extraopt[3]));
								dwf.SetChartIndex(System.Convert.ToInt32(extraopt[4]));
							}
							else if (gFlag1 == 1)
							{
								dwf.DashaLevel = System.Convert.ToByte(extraopt[0]);
								dwf.optSub = System.Convert.ToByte(extraopt[1]);
								dwf.NextSet = System.Convert.ToSByte(extraopt[2]);
								dwf.settingType = System.Convert.ToInt16(extraopt[3]);
								dwf.CurrentDate = default(DallaRa.DtType);
								dwf.CurrentDate.StrToDtType(extraopt[4]);
								dwf.lDasha = new LeoDashaDisplay();
								dwf.lDasha.TotN = System.Convert.ToInt32(extraopt[5]);
								var array2 = extraopt[6].Split(new char[]
								{
									'#'
								});
								// Turns the '#' list back into doubles, one per part. For example,
								// "1.5#2" becomes {1.5, 2.0}.
								dwf.lDasha.DashaFillArray = Enumerable.ToArray<double>(Enumerable.Select<int, double>(Enumerable.Range(0, array2.Length), new Func<int, double>(gt => System.Convert.ToDouble(array2[gt]))));
							}
						}
					}
					else if (System.Convert.ToInt32(tempdatatable.Rows[f]["packageno"]) == 1)
					{
						if (extraopt.Length > 0)
						{
							if (gFlag1 == 8 && gFlag2 > 4 && gFlag2 < 8 || gFlag1 == 9 && gFlag2 > 4)
							{
								dwf.lChartNo = System.Convert.ToByte(extraopt[0]);
							}
							else if (gFlag1 == 6)
							{
								// An empty first field skips the restore for optMain 6, leaving
								// the panel's defaults.
								if (extraopt[0] != "")
								{
									dwf.SetGraphDisplayFlag = System.Convert.ToInt32(extraopt[0]);
									dwf.GraphIndex = System.Convert.ToInt32(extraopt[1]);
								}
							}
							else if (gFlag1 == 7)
							{
								// Field 0 here is the TableChartGraphCounter the writer stored. A
								// value of 1 turns the chart flag on with counter 1; any other
								// value gives false and 0.
								if (System.Convert.ToInt32(extraopt[0]) == 1)
								{
									dwf.gAstakvargaChartFlag = true;
									dwf.TableChartGraphCounter = 1;
								}
								else
								{
									dwf.gAstakvargaChartFlag = false;
									dwf.TableChartGraphCounter = 0;
								}
								if (System.Convert.ToInt32(extraopt[1]) == 1)
								{
									dwf.LocalActiveSet.OptAshtakVarga = true;
								}
								else
								{
									dwf.LocalActiveSet.OptAshtakVarga = false;
								}
								dwf.LocalActiveSet.OptAstPaddhatiType = System.Convert.ToByte(extraopt[2]);
								if (extraopt.Length > 3)
								{
									dwf.SetGraphDisplayFlag = System.Convert.ToInt32(extraopt[3]);
								}
							}
							else if (gFlag1 == 14)
							{
								dwf.lGraphCategory = System.Convert.ToInt32(extraopt[0]);
								dwf.lAstroGraphType = System.Convert.ToInt32(extraopt[1]);
								dwf.LineBarGraphType = System.Convert.ToByte(extraopt[2]);
								// Field 3 is the birth date text the writer produced with
								// DateToStr.
								dwf.BirthDate.StrToDtType(extraopt[3]);
							}
							else if (gFlag1 == 10 && gFlag2 == 3)
							{
								dwf.optSubSub = System.Convert.ToByte(extraopt[0]);
								dwf.MahaLevel = System.Convert.ToByte(extraopt[1]);
								dwf.AntarLevel = System.Convert.ToByte(extraopt[2]);
							}
							else if (gFlag1 == 13)
							{
								dwf.TransitHseOption = System.Convert.ToInt32(extraopt[0]);
							}
							else
							{
								dwf.ActiveYear = System.Convert.ToInt32(extraopt[0]);
							}
						}
					}
					else if (System.Convert.ToInt32(tempdatatable.Rows[f]["packageno"]) == 3)
					{
						if (extraopt.Length > 0)
						{
							dwf.SetVarshYear = System.Convert.ToInt32(extraopt[0]);
							if (gFlag1 == 6)
							{
								dwf.DashaLevel = System.Convert.ToByte(extraopt[1]);
								dwf.optSub = System.Convert.ToByte(extraopt[2]);
								dwf.NextSet = System.Convert.ToSByte(extraopt[3]);
								dwf.settingType = System.Convert.ToInt16(extraopt[4]);
								dwf.CurrentDate = default(DallaRa.DtType);
								dwf.CurrentDate.StrToDtType(extraopt[5]);
								dwf.lDasha = new LeoDashaDisplay();
								dwf.lDasha.TotN = System.Convert.ToInt32(extraopt[6]);
								var array3 = extraopt[7].Split(new char[]
								{
									'#'
								});
								dwf.lDasha.DashaFillArray = Enumerable.ToArray<double>(Enumerable.Select<int, double>(Enumerable.Range(0, array3.Length), new Func<int, double>(ss => System.Convert.ToDouble(array3[ss]))));
							}
							else if (gFlag1 == 0)
							{
								dwf.lChartNo = System.Convert.ToByte(extraopt[1]);
								dwf.ChartType = System.Convert.ToByte(extraopt[2]);
								dwf.ChartStyle = System.Convert.ToByte(extraopt[3]);
							}
						}
					}
					else if (System.Convert.ToInt32(tempdatatable.Rows[f]["packageno"]) == 4)
					{
						if (extraopt.Length > 1)
						{
							if (gFlag1 == 4)
							{
								dwf.DashaLevel = System.Convert.ToByte(extraopt[0]);
								dwf.optSub = System.Convert.ToByte(extraopt[1]);
								dwf.NextSet = System.Convert.ToSByte(extraopt[2]);
								dwf.settingType = System.Convert.ToInt16(extraopt[3]);
								dwf.CurrentDate = default(DallaRa.DtType);
								dwf.CurrentDate.StrToDtType(extraopt[4]);
								dwf.lDasha = new LeoDashaDisplay();
								dwf.lDasha.TotN = System.Convert.ToInt32(extraopt[5]);
								var array4 = extraopt[6].Split(new char[]
								{
									'#'
								});
								dwf.lDasha.DashaFillArray = Enumerable.ToArray<double>(Enumerable.Select<int, double>(Enumerable.Range(0, array4.Length), new Func<int, double>(sss => System.Convert.ToDouble(array4[sss]))));
							}
							else if (gFlag1 == 3)
							{
								dwf.lChartNo = System.Convert.ToByte(extraopt[0]);
								dwf.ChartType = System.Convert.ToByte(extraopt[1]);
								dwf.ChartStyle = System.Convert.ToByte(extraopt[2]);
							}
						}
					}
					else if (System.Convert.ToInt32(tempdatatable.Rows[f]["packageno"]) == 6)
					{
						if (extraopt.Length > 0)
						{
							dwf.SetKPNo = System.Convert.ToByte(extraopt[0]);
							if (gFlag1 == 11)
							{
								dwf.DashaLevel = System.Convert.ToByte(extraopt[1]);
								dwf.optSub = System.Convert.ToByte(extraopt[2]);
								dwf.NextSet = System.Convert.ToSByte(extraopt[3]);
								dwf.settingType = System.Convert.ToInt16(extraopt[4]);
								dwf.CurrentDate = default(DallaRa.DtType);
								dwf.CurrentDate.StrToDtType(extraopt[5]);
								dwf.lDasha = new LeoDashaDisplay();
								dwf.lDasha.TotN = System.Convert.ToInt32(extraopt[6]);
								var array5 = extraopt[7].Split(new char[]
								{
									'#'
								});
								dwf.lDasha.DashaFillArray = Enumerable.ToArray<double>(Enumerable.Select<int, double>(Enumerable.Range(0, array5.Length), new Func<int, double>(ssss => System.Convert.ToDouble(array5[ssss]))));
							}
							else if (gFlag1 > 4 && gFlag1 < 9)
							{
								dwf.lChartNo = System.Convert.ToByte(extraopt[1]);
								dwf.ChartType = System.Convert.ToByte(extraopt[2]);
								dwf.ChartStyle = System.Convert.ToByte(extraopt[3]);
							}
						}
					}
					else if (System.Convert.ToInt32(tempdatatable.Rows[f]["packageno"]) == 5)
					{
						if (extraopt.Length > 0)
						{
							// For package 5, field 0 restores the panel's varsh year.
							dwf.SetVarshYear = System.Convert.ToInt32(extraopt[0]);
							if (gFlag1 == 0 && gFlag2 == 11 || gFlag1 == 3 && gFlag2 == 5)
							{
								dwf.DashaLevel = System.Convert.ToByte(extraopt[1]);
								dwf.optSub = System.Convert.ToByte(extraopt[2]);
								dwf.NextSet = System.Convert.ToSByte(extraopt[3]);
								dwf.settingType = System.Convert.ToInt16(extraopt[4]);
								dwf.CurrentDate = default(DallaRa.DtType);
								dwf.CurrentDate.StrToDtType(extraopt[5]);
								dwf.lDasha = new LeoDashaDisplay();
								dwf.lDasha.TotN = System.Convert.ToInt32(extraopt[6]);
								var array6 = extraopt[7].Split(new char[]
								{
									'#'
								});
								dwf.lDasha.DashaFillArray = Enumerable.ToArray<double>(Enumerable.Select<int, double>(Enumerable.Range(0, array6.Length), new Func<int, double>(sssss => System.Convert.ToDouble(array6[sssss]))));
							}
							else if (gFlag1 == 0 && gFlag2 < 4 || gFlag1 == 3 && (gFlag2 == 3 || gFlag2 == 4 || gFlag2 == 7))
							{
								dwf.lChartNo = System.Convert.ToByte(extraopt[1]);
								dwf.ChartType = System.Convert.ToByte(extraopt[2]);
								dwf.ChartStyle = System.Convert.ToByte(extraopt[3]);
							}
						}
					}
					else if (System.Convert.ToInt32(tempdatatable.Rows[f]["packageno"]) == 8)
					{
						if (extraopt.Length > 0)
						{
							dwf.CurrentDate = default(DallaRa.DtType);
							dwf.CurrentDate.StrToDtType(extraopt[0]);
							if (gFlag1 == 7)
							{
								dwf.PanchangFestivalStr = extraopt[1];
								dwf.optSubSub = System.Convert.ToByte(extraopt[2]);
							}
						}
					}
					else if (System.Convert.ToInt32(tempdatatable.Rows[f]["packageno"]) == 11)
					{
						// Package 11 stores no extra options. The cancel and print display flags
						// are turned off on the copy placed on the page.
						dwf.SetDisplayCancelFlag = false;
						dwf.SetDisplayPrintFlag = false;
					}
					else if (System.Convert.ToInt32(tempdatatable.Rows[f]["packageno"]) == 13)
					{
						if (gFlag1 == 0 && gFlag2 > 0 && gFlag2 < 3 || (gFlag1 == 2 || gFlag1 == 3 && gFlag2 == 1))
						{
							if (extraopt.Length > 1)
							{
								dwf.lChartNo = System.Convert.ToByte(extraopt[0]);
								dwf.ChartType = System.Convert.ToByte(extraopt[1]);
								dwf.ChartStyle = System.Convert.ToByte(extraopt[2]);
							}
						}
					}
					else if (System.Convert.ToInt32(tempdatatable.Rows[f]["packageno"]) == 14)
					{
						// An empty first field skips the restore. The second field is read only in
						// the optMain 4, optSub 1–4 case, matching the writer.
						if (extraopt.Length > 0 && extraopt[0] != "")
						{
							dwf.optsubsubsubPlanet = System.Convert.ToInt32(extraopt[0]);
							if (gFlag1 == 4 && (gFlag2 >= 1 && gFlag2 < 5))
							{
								dwf.optsubsubsubPlanet_M = System.Convert.ToInt32(extraopt[1]);
							}
						}
					}
					else if (System.Convert.ToInt32(tempdatatable.Rows[f]["packageno"]) == 15)
					{
						if (extraopt.Length > 0)
						{
							if (gFlag1 == 1)
							{
								dwf.CurrentDate.StrToDtType(extraopt[0].ToString());
							}
							else
							{
								dwf.ActiveYear = System.Convert.ToInt32(extraopt[0]);
							}
						}
					}
					// Restored values must be in place before CallSetOptIndex and CallShow,
					// because CallShow runs with whatever options and fields the panel holds at
					// that point.
					dwf.SetTableON = tableOn;
					dwf.SetFontSize = GlobalState.DefaultFontSize;
					dwf.CallSetOptIndex((byte)gFlag1, (byte)gFlag2, (byte)gFlag3);
					dwf.CallShow();
					FrmShow.OuterCall = false;
				}
				// Re-read from the year button label on every row. The label must parse as an
				// integer.
				CurrentYear = System.Convert.ToInt32(((Microsoft.Windows.Controls.Ribbon.RibbonMenuButton)YearSplitButton).Label);
				dwf.Margin = new Thickness(2.0, 2.0, 2.0, 2.0);
				g3.Children.Add(dwf);
			}
			// Nesting order is g3 inside gd inside fixedPage. The astrology section is added after
			// the grid, and then the page is appended to fixedDocument. Pages.Add appends, so each
			// call adds another page rather than replacing one.
			gd.Children.Add(g3);
			fixedPage.Children.Add(gd);
			AddAstrologySection(printWidth, 60.0, 1);
			pageContent.Child = fixedPage;
			fixedDocument.Pages.Add(pageContent);
			PageViewer.Document = fixedDocument;
			System.Windows.Controls.Grid.SetColumn(PageViewer, 0);
			ShowCloseLayout();
		}
	}
}
#pragma warning restore 1591
