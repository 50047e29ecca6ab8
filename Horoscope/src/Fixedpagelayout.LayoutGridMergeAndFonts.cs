/*
 * Handles two layout jobs for the page window. The first merges a chart cell of LayoutGrid with
 * its neighbour below or to its right. The second fills a ribbon gallery with font schemes that
 * apply themselves when picked. Merging finds grid splitters and FrmShow charts only by names of
 * the form kind_row_col, removes the neighbour's chart and splitters, and then stretches and
 * renames the pieces that remain so later lookups by name still find them. The gallery is filled
 * on a mouse event while it is empty, and each entry's click handler stores the scheme, updates
 * the fontmaster selection counters, recomputes font sizes and refreshes the print views and
 * template grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.TextFormatting;
using Newtonsoft.Json.Linq;
using Microsoft.Win32;

using System.Windows.Controls.Primitives;
using Microsoft.Windows.Controls.Ribbon;
using Newtonsoft.Json;
using System.Linq;
namespace Horoscope
{
    public sealed partial class Fixedpagelayout : Window, IComponentConnector
    {
		 /// <summary>
		 /// Splitter names hold a direction and a cell index as "row_i_j" or "col_i_j". The chart
		 /// is looked up as "Chart_i_j", but its real grid row, column and spans decide which
		 /// neighbouring cells are absorbed.
		 /// </summary>
		 private void MergeSpanClick(object b, MouseButtonEventArgs e)
        {
            GridSplitter gg = (GridSplitter)b;
            string[] ssf = gg.Name.Split('_');
            string vvv = ssf[0].ToString();
            int ii = Convert.ToInt32(ssf[1].ToString());
            int jj = Convert.ToInt32(ssf[2].ToString());
            // Button2 makes Cancel the default, so pressing Enter does not merge.
            System.Windows.Forms.DialogResult eopt = System.Windows.Forms.MessageBox.Show("Do you want to merge Row-" + ii.ToString() + " Col- " + jj.ToString(), "Span", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (eopt == System.Windows.Forms.DialogResult.Cancel)
                return;
            int jjj = 0;
            int rowsp, colsp;
            int r1 = 0, c1 = 0;
            string inm = "", pnm = "", cnm = "";
            cnm = "Chart_" + ii.ToString() + "_" + jj.ToString();
            // ii and jj come from the splitter name, while r1 and c1 below are the chart's grid
            // cell; after earlier merges these can differ, because merged pieces are renamed after
            // the last row or column they cover.
            FrmShow ff = (FrmShow)LogicalTreeHelper.FindLogicalNode(LayoutGrid, cnm);
            colsp = Grid.GetColumnSpan(ff);
            rowsp = Grid.GetRowSpan(ff);
            r1 = Grid.GetRow(ff);
            c1 = Grid.GetColumn(ff);
            GridSplitter gs;
            string pi = "";
            string ci = "";
            if (vvv == "row")
            {
                // No row exists below the chart's bottom edge, so there is nothing to merge into
                // and nothing is changed.
                if (r1 + rowsp >= LayoutGrid.RowDefinitions.Count)
                    return;
                // Example: splitter row_2_3 on Chart_2_3 at row 2, column 3 with column span 2
                // gives jjj 3; the loop removes col_3_3, Chart_3_3, col_3_4, Chart_3_4 and
                // row_3_4, and keeps row_3_3 as the new bottom splitter.
                jjj = ii + 1;
                pnm = "row_" + ii.ToString() + "_" + jj.ToString();
                gs = (GridSplitter)LogicalTreeHelper.FindLogicalNode(LayoutGrid, pnm);
                // The splitter between the chart and the row below has no use once the two cells
                // are one.
                if (gs != null)
                    LayoutGrid.Children.Remove(gs);

                // One pass for each column the chart spans, so every cell beneath its full width
                // is cleared.
                for (int cc = 0; cc < colsp; cc++)
                {
                    inm = "col_" + jjj.ToString() + "_" + (c1 + cc).ToString();
                    cnm = "Chart_" + jjj.ToString() + "_" + (c1 + cc).ToString();
                    gs = (GridSplitter)LogicalTreeHelper.FindLogicalNode(LayoutGrid, inm);
                    ff = (FrmShow)LogicalTreeHelper.FindLogicalNode(LayoutGrid, cnm);
                    if (gs != null)
                        LayoutGrid.Children.Remove(gs);
                    if (ff != null)
                        LayoutGrid.Children.Remove(ff);

                    // Only the first column keeps its bottom splitter; the others are removed
                    // because that one splitter is widened to the chart's span further down.
                    if (c1 < (c1 + cc))
                    {
                        pnm = "row_" + jjj.ToString() + "_" + (c1 + cc).ToString();
                        gs = (GridSplitter)LogicalTreeHelper.FindLogicalNode(LayoutGrid, pnm);
                        if (gs != null)
                            LayoutGrid.Children.Remove(gs);
                        
                    }
                    else
                    {
                        // pi and ci are set only in the first pass; ci joins the new row with the
                        // name's column jj, so the merged pieces are renamed to end at row jjj.
                        pi = "row_" + jjj.ToString() + "_" + (c1 + cc).ToString();
                        ci = jjj + "_" + jj;
                    }
                }
            }
            int kk;
            if (vvv == "col")
            {
                // The same guard for columns: a chart touching the last column has no right
                // neighbour.
                if (c1 + colsp >= LayoutGrid.ColumnDefinitions.Count)
                    return;
                // Mirror of the row case: kk is the column to the right, and each row the chart
                // spans loses its chart and bottom splitter there.
                kk = jj + 1;
                inm = "col_" + ii.ToString() + "_" + jj.ToString();               
                gs = (GridSplitter)LogicalTreeHelper.FindLogicalNode(LayoutGrid, inm);
                if (gs != null)
                    LayoutGrid.Children.Remove(gs);
                for (int rr = 0; rr < rowsp; rr++)
                {

                    pnm = "row_" + (r1+rr).ToString() + "_" + kk.ToString();
                    cnm = "Chart_" + (r1+rr).ToString() + "_" + kk.ToString();
                    gs = (GridSplitter)LogicalTreeHelper.FindLogicalNode(LayoutGrid, pnm);
                    ff = (FrmShow)LogicalTreeHelper.FindLogicalNode(LayoutGrid, cnm);
                    if (gs != null)
                        LayoutGrid.Children.Remove(gs);
                    if (ff != null)
                        LayoutGrid.Children.Remove(ff);
                    // Right-hand splitters after the first row are removed; the first one, stored
                    // in pi, is later stretched over all rowsp rows.
                    if (r1< (r1 + rr))
                    {
                    inm = "col_" + (r1+rr).ToString() + "_" + kk.ToString();
                    gs = (GridSplitter)LogicalTreeHelper.FindLogicalNode(LayoutGrid, inm);
                    if (gs != null)
                        LayoutGrid.Children.Remove(gs);
                    }
                    else
                    {
                        pi = "col_" + (r1+rr).ToString() + "_" + kk.ToString();
                        ci = ii + "_" + kk;
                    }
                }
            }

            // The chart and its right splitter take the name with ci and grow one row, so
            // Chart_2_3 becomes Chart_3_3 spanning two rows. The kept bottom splitter, still found
            // by its old name pi, becomes row_ci and spans colsp columns.
            if (vvv == "row")
            {
                inm = "col_" + ii.ToString() + "_" + jj.ToString();
                cnm = "Chart_" + ii.ToString() + "_" + jj.ToString();
                gs = (GridSplitter)LogicalTreeHelper.FindLogicalNode(LayoutGrid, inm);
                ff = (FrmShow)LogicalTreeHelper.FindLogicalNode(LayoutGrid, cnm);
                if (gs != null)
                {
                    gs.Name = "col_" + ci;
                    Grid.SetRowSpan(gs, Grid.GetRowSpan(gs) + 1);
                }
                if (ff != null)
                {
                    ff.Name = "Chart_" + ci;
                    Grid.SetRowSpan(ff, Grid.GetRowSpan(ff) + 1);
                }
                if (pi != "")
                {
                    gs = (GridSplitter)LogicalTreeHelper.FindLogicalNode(LayoutGrid, pi);
                    if (gs != null)
                    {
                        gs.Name = "row_" + (ci);
                        Grid.SetColumnSpan(gs, colsp);
                    }
                }
            }
            // Column counterpart: the chart and its bottom splitter grow one column and take the
            // name with column kk, and the kept right splitter pi spans rowsp rows.
            if (vvv == "col")
            {
                pnm = "row_" + ii.ToString() + "_" + jj.ToString();
                cnm = "Chart_" + ii.ToString() + "_" + jj.ToString();
                gs = (GridSplitter)LogicalTreeHelper.FindLogicalNode(LayoutGrid, pnm);
                ff = (FrmShow)LogicalTreeHelper.FindLogicalNode(LayoutGrid, cnm);
                if (gs != null)
                {
                    Grid.SetColumnSpan(gs, Grid.GetColumnSpan(gs) + 1);
                    gs.Name = "row_" + ci;
                }
                if (ff != null)
                {
                    Grid.SetColumnSpan(ff, Grid.GetColumnSpan(ff) + 1);
                    ff.Name = "Chart_" + ci;
                }
                if (pi != "")
                {
                    gs = (GridSplitter)LogicalTreeHelper.FindLogicalNode(LayoutGrid, pi);
                    if (gs != null)
                    {
                        gs.Name = "col_" + ci;
                        Grid.SetRowSpan(gs, rowsp);
                    }
                }
            }
        }

		/// <summary>
		/// The gallery is filled only when it has no items, so repeated mouse events do not add
		/// duplicate entries.
		/// </summary>
		private void LoadFontsIfEmpty(object b, MouseButtonEventArgs e)
        {
            if (this.FontGalleryCategory.Items.Count == 0)
                PopulateFontGallery();
        }
		        private void PopulateFontGallery()
        {
            string surl = "pack://application:,,,/icons/Masters/";
            // Lists schemes for SchemeLanguageCode whose DisplayFlag is at least
            // GlobalState.MinDisplayFlag, sorted by SchName, which sets the gallery order.
            string s2 = "select * from fontmaster where DisplayFlag>=" + GlobalState.MinDisplayFlag + 
                " and SchLangCode=" + this.SchemeLanguageCode + " order by SchName";
            DataTable d = new DataTable();
            d = DallaRa.DBModule.GetDataTable(s2, "LeoMaster", true);
            for (int i = 0; i < d.Rows.Count; i++)
            {
                RibbonGalleryItem g = new RibbonGalleryItem();
                RibbonButton c = new RibbonButton();
              
                // The handler reads the scheme name from the clicked button's label, so all
                // buttons share the same code.
                c.Click += (b, e) =>
                {
                    try
                    {
                        RibbonButton r = (RibbonButton)b;
                        this.FontSchemeButton.Label = r.Label;
                        string f = r.Label;
                        GlobalState.FontSchemeName = f;
                        // Fonts is rebuilt after the scheme is applied and before any of the sizes
                        // below are read from it.
                        GlobalState.ApplyFontScheme();
                        Fonts = GlobalState.BuildControlFontScheme();
                        // Selection counters for LanguageCode: rows at 1 drop to 0 and rows above
                        // 2 drop by one, then the chosen scheme rises by one. For example, a
                        // chosen scheme at 0 ends at 1, another scheme at 3 ends at 2, and one at
                        // 2 is unchanged. Each count only skips an update that would touch no
                        // rows.
                        if (DallaRa.DBModule.CountRecord("select count(*) from fontmaster where SchSelect=1 and schlangCode=" + this.LanguageCode, "LeoMaster", true) > 0)
                        {
                            DallaRa.DBModule.GetExecuteNonQuery("update fontmaster set schselect=schselect-1 where schselect=1 and schlangCode=" + LanguageCode, "LeoMaster", true);
                        }
                        if (DallaRa.DBModule.CountRecord("select count(*) from fontmaster where SchSelect>2 and schlangCode=" + this.LanguageCode, "LeoMaster", true) > 0)
                        {
                            DallaRa.DBModule.GetExecuteNonQuery("update fontmaster set schselect=schselect-1 where schselect>2 and schlangCode=" + LanguageCode, "LeoMaster", true);
                        }
                        // Quotes in the name are doubled so it stays a valid SQL string literal.
                        DallaRa.DBModule.GetExecuteNonQuery("update fontmaster set schselect=schselect+1 where schlangCode=" + LanguageCode + " and schname='" + f.Replace("'", "''") + "'", "LeoMaster", true);
                        // For language codes 0 and 11 all three sizes equal TextSize15; for any
                        // other code the heading is 4 smaller, so a TextSize15 of 18 gives a
                        // heading of 14.
                        if (LanguageCode == 0 || LanguageCode == 11)
                        {
                            BodyFontSize = (int)Fonts.TextSize15;
                            HeadingFontSize = (int)Fonts.TextSize15;
                            DefaultFontSize = (int)Fonts.TextSize15;
                        }
                        else
                        { 
                            BodyFontSize = (int)Fonts.TextSize15;
                            HeadingFontSize = (int)Fonts.TextSize15 - 4;
                            DefaultFontSize = (int)Fonts.TextSize15;
                        }
                        ApplyLanguageFonts();
                         RefreshPrintForms(0);
                        ShowPrintingOptions(1);
                        // Packages 14 and 16 show the combo box in TextFamily25 at heading size;
                        // all others use TextFamily14 at body size.
                        if (packageNumber == 14 || packageNumber == 16)
                        {
                            FontComboBox.FontFamily = Fonts.TextFamily25;
                            FontComboBox.FontSize = HeadingFontSize;
                        }
                        else
                        {
                            FontComboBox.FontFamily = Fonts.TextFamily14;
                            FontComboBox.FontSize = BodyFontSize;
                        }
                        LoadTemplateGrid();
                    }
                    catch (Exception rr)
                    {
                        // A failure at any step is shown as a message, and database updates made
                        // before it stay in place.
                        System.Windows.MessageBox.Show(rr.Message);
                    }
                };
                c.Cursor = System.Windows.Input.Cursors.Hand;
                // Each button carries its row's SchName as its label, which the click handler
                // later reads back as the scheme name.
                c.Label = d.Rows[i]["SchName"].ToString();
                c.LargeImageSource = new BitmapImage(new Uri(surl + "Font-Master.png"));
                g.Content = c;
                FontGalleryCategory.Items.Add(g);
            }
        }
    }
}
