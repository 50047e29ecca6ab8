/*
 * Builds printable fixed pages from layout rows stored in the LeoMaster database. RenderPages
 * reads the PageDesign_SetUpMaster rows for the current PaperName. For each chosen row it starts a
 * page, loads the page size and margins into shared fields, and passes the row's semicolon lists
 * to ProcessItems, which sets the border and calls PrintElement per item. The filled Page is then
 * appended to PageList and Offset is advanced. QueryPageMaster separately fetches PageMaster rows
 * for a page name, falling back through group names. Page, PageList, Offset, PageNumber, the
 * margin fields and the Element fields are shared state, so a page must be started before its
 * items are processed and added only afterwards.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        #region Global Methods
        /// <summary>
        /// Runs up to three queries, stopping at the first that returns rows, and reports the group
        /// used through groupname. For example, with Pos 0 and no "Eng" rows it tries "Eng like"
        /// and then "All".
        /// </summary>
        private System.Data.DataTable QueryPageMaster(string PageName, int Pos, ref string groupname)
        {
            string tempm = "";
            string strQry = "";
            DataTable dtStart = new DataTable();
            // Only single quotes are doubled; PageName is still used as a LIKE pattern, so any
            // wildcard characters in it take effect.
            PageName = EscapeSqlText(PageName);
            // Pos 0 takes the Eng chain; any other value, negatives included, takes the Hnd chain.
            if (Pos == 0)     //Eng
            {
                tempm = "Eng";
                strQry = "Select * from PageMaster where PageName like '" + PageName + "' and GroupName like '" + tempm + "'";

                dtStart = new DataTable();
                dtStart = DallaRa.DBModule.GetDataTable(strQry, "LeoMaster", true);
                if (dtStart.Rows.Count == 0)
                {
                    // "Eng like" has no wildcard, so it only matches a GroupName with exactly that
                    // text.
                    tempm = "Eng like";
                    strQry = "Select * from PageMaster where PageName like '" + PageName + "' and GroupName like '" + tempm + "'";

                    dtStart = new DataTable();
                    dtStart = DallaRa.DBModule.GetDataTable(strQry, "LeoMaster", true);
                }
                if (dtStart.Rows.Count == 0)
                {
                    tempm = "All";
                    strQry = "Select * from PageMaster where PageName like '" + PageName + "' and GroupName like '" + tempm + "'";

                    dtStart = new DataTable();
                    dtStart = DallaRa.DBModule.GetDataTable(strQry, "LeoMaster", true);
                }
            }
            else
            {
                tempm = "Hnd";
                strQry = "Select * from PageMaster where PageName like '" + PageName + "' and GroupName like '" + tempm + "'";

                dtStart = new DataTable();
                dtStart = DallaRa.DBModule.GetDataTable(strQry, "LeoMaster", true);
                if (dtStart.Rows.Count == 0)
                {
                    tempm = "Hnd like";
                    strQry = "Select * from PageMaster where PageName like '" + PageName + "' and GroupName like '" + tempm + "'";

                    dtStart = new DataTable();
                    dtStart = DallaRa.DBModule.GetDataTable(strQry, "LeoMaster", true);
                }
                if (dtStart.Rows.Count == 0)
                {
                    tempm = "All";
                    strQry = "Select * from PageMaster where PageName like '" + PageName + "' and GroupName like '" + tempm + "'";

                    dtStart = new DataTable();
                    dtStart = DallaRa.DBModule.GetDataTable(strQry, "LeoMaster", true);
                }
            }
            // Holds the group of the last query run. It is "All" even when that query also found
            // nothing, so callers must check Rows.Count rather than rely on the name.
            groupname = tempm;
            return dtStart;
        }

        /// <summary>
        /// Null becomes an empty string, and each quote is doubled so the value stays inside a
        /// quoted SQL literal, e.g. Leo's becomes Leo''s.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Appends the page currently being built; call it only once that page is filled, since the
        /// next Start method replaces Page with a new object.
        /// </summary>
        private void AddCurrentPage()
        {
            PageList.Add(Page);
        }
        #endregion

        #region Starting Page Creation
        /// <summary>
        /// Replaces the current page with an empty one sized to the paginator's page size, then
        /// calls PrintPages on it.
        /// </summary>
        private void StartPage()
        {
            CurrentPageContent = new System.Windows.Documents.PageContent();
            Page = new System.Windows.Documents.FixedPage();
            this.Page.Width = PrintDocument.DocumentPaginator.PageSize.Width;
            this.Page.Height = PrintDocument.DocumentPaginator.PageSize.Height;

            PrintPages();
        }

        private void StartPageWithOffset()
        {
            CurrentPageContent = new System.Windows.Documents.PageContent();
            Page = new System.Windows.Documents.FixedPage();
            this.Page.Width = PrintDocument.DocumentPaginator.PageSize.Width;
            this.Page.Height = PrintDocument.DocumentPaginator.PageSize.Height;
            // Same as StartPage, except that PageNumber is first taken relative to the pages
            // already counted in Offset, e.g. PageIndex2 5 and Offset 2 give PageNumber 3.
            PageNumber = PageIndex2 - Offset;

            PrintPages();
        }

        /// <summary>
        /// Unlike the other two starters, it does not call PrintPages and does not change
        /// PageNumber. It only sizes a new page and picks the offsets for its side of the spread.
        /// </summary>
        private void StartSpreadPage()
        {
            CurrentPageContent = new System.Windows.Documents.PageContent();
            Page = new System.Windows.Documents.FixedPage();
            this.Page.Width = PrintDocument.DocumentPaginator.PageSize.Width;
            this.Page.Height = PrintDocument.DocumentPaginator.PageSize.Height;

            // Even page numbers from 2 upward get swapped offsets; pages 1, 3, 5 and any number
            // below 2 get the defaults.
            if ((PageNumber) > 1 && PageNumber % 2 == 0)
            {
                SwapOffsets();
            }
            else
            {
                RestoreDefaultOffsets();
            }


        }
        #endregion

        #region Page Maker
        /// <summary>
        /// Only the Match Start rows (with layoutMode 2) or only the Horo Start rows are rendered,
        /// never both. Each row becomes one page added to PageList.
        /// </summary>
        private void RenderPages()
        {
            DataRow[] dr;
            DataTable Result;
            int i;
            try
            {
                // The paper name is quote-escaped before being placed in the query; rows come back
                // ordered by PageType descending.
                string strQry = "Select * from [PageDesign_SetUpMaster] where PaperName='" + EscapeSqlText(PaperName) + "' order by PageType DESC";
                Result = new DataTable();
                Result = DallaRa.DBModule.GetDataTable(strQry, "LeoMaster", true);
                if (Result.Rows.Count > 0)
                {
                    // The Match Start rows are re-sorted ascending by PageType, so the pages are
                    // produced in that order.
                    dr = Result.Select("PageType like 'Match Start%'", "PageType ASC");
                    // With layoutMode other than 2, or with no Match Start rows, control falls to
                    // the Horo Start branch.
                    if (dr.Length > 0 && (layoutMode) == 2)
                    {
                        for (i = 0; i < dr.Length; i++)
                        {
                            StartSpreadPage();

                            string strValue = dr[i]["PageSize"].ToString();
                            string[] strAvailValuenew = strValue.Split(';');
                            // Every semicolon part must parse as a number under the current
                            // culture. An empty part, such as one left by a trailing semicolon,
                            // throws and ends rendering through the catch below.
                            double[] the = strAvailValuenew.Select(n => double.Parse(n)).ToArray<double>();
                            // Index 0 is not read. PageSize needs at least seven numbers: alco,
                            // page height, then left, top, right and bottom margins.
                            alco = Convert.ToDouble(the[1]);
                            pageHeight = Convert.ToDouble(the[2]);
                            marginLeft = Convert.ToDouble(the[3]);
                            marginTop = Convert.ToDouble(the[4]);
                            marginRight = Convert.ToDouble(the[5]);
                            marginBottom = Convert.ToDouble(the[6]);

                            string pageType = dr[i]["PageType"].ToString();
                            string[] segments = pageType.Split('-');

                            // Location, Sizes and Value are parallel lists. ProcessItems walks the
                            // Value entries by index, so Location and Sizes need at least as many
                            // parts.
                            string strLoc = dr[i]["Location"].ToString();
                            string[] strAvailLoc = strLoc.Split(';');

                            string strSz = dr[i]["Sizes"].ToString();
                            string[] strAvailSz = strSz.Split(';');

                            string strVal = dr[i]["Value"].ToString();
                            string[] strAvailVal = strVal.Split(';');

                            string str = dr[i]["Border"].ToString();
                            string[] strAvailBor = str.Split(';');
                            // The first Border part is the description given to ProcessItems.
                            // BorderValue takes the last non-empty later part, e.g.
                            // "Default;Gold;;Red;" gives "Default" and "Red".
                            string desc = strAvailBor[0];
                            BorderValue = "";
                            if (strAvailBor.Length > 1)
                            {
                                for (int j = 1; j < strAvailBor.Length; j++)
                                {
                                    if (strAvailBor[j] != "")
                                        BorderValue = strAvailBor[j];
                                }
                            }

                            ProcessItems(strAvailLoc, strAvailSz, strAvailVal, desc);
                            AddCurrentPage();
                            // Offset counts the pages this method has added, which
                            // StartPageWithOffset subtracts from PageIndex2.
                            Offset++;
                        }
                    }
                    else
                    {
                        // No sort is passed here, unlike the Match Start selection.
                        dr = Result.Select("PageType like 'Horo Start%'");
                        if (dr.Length > 0)
                        {
                            for (i = 0; i < dr.Length; i++)
                            {
                                StartSpreadPage();

                                string strValue = dr[i]["PageSize"].ToString();
                                string[] strAvailValuenew = strValue.Split(';');
                                double[] the = strAvailValuenew.Select(n => double.Parse(n)).ToArray<double>();
                                alco = Convert.ToDouble(the[1]);
                                pageHeight = Convert.ToDouble(the[2]);
                                marginLeft = Convert.ToDouble(the[3]);
                                marginTop = Convert.ToDouble(the[4]);
                                marginRight = Convert.ToDouble(the[5]);
                                marginBottom = Convert.ToDouble(the[6]);

                                string pageType = dr[i]["PageType"].ToString();
                                string[] segments = pageType.Split('-');

                                string strLoc = dr[i]["Location"].ToString();
                                string[] strAvailLoc = strLoc.Split(';');

                                string strSz = dr[i]["Sizes"].ToString();
                                string[] strAvailSz = strSz.Split(';');

                                string strVal = dr[i]["Value"].ToString();
                                string[] strAvailVal = strVal.Split(';');

                                string str = dr[i]["Border"].ToString();
                                string[] strAvailBor = str.Split(';');
                                string desc = strAvailBor[0];
                                BorderValue = "";
                                if (strAvailBor.Length > 1)
                                {
                                    for (int j = 1; j < strAvailBor.Length; j++)
                                    {
                                        if (strAvailBor[j] != "")
                                            BorderValue = strAvailBor[j];
                                    }
                                }
                                ProcessItems(strAvailLoc, strAvailSz, strAvailVal, desc);
                                AddCurrentPage();
                                Offset++;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception stops all remaining rows. Pages already added stay in PageList, and
                // the message names the current method.
                MessageBox.Show(e.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Returns the last bracket split made during the call, or null if no item had a bracket.
        /// Entries of AvailUserPrintValue that had a bracket are rewritten in the caller's array.
        /// </summary>
        private string[] ProcessItems(string[] strAvailLoc, string[] strAvailSz, string[] AvailUserPrintValue, string strPosV)
        {
            string[] arr_Str = null;
            string udValue;
            int i;
            try
            {
                // Print mode 3 keeps SpareSetData in step with WorkingSet. The three Copy calls
                // run only when some birth date, time, latitude, longitude, zone or TCor field
                // differs.
                if (printMode == 3)
                {
                    SpareSetData.InitReq = false;
                    if (WorkingSet.DOB.Year != SpareSetData.DOB.Year ||
                        WorkingSet.DOB.Month != SpareSetData.DOB.Month ||
                        WorkingSet.DOB.Day != SpareSetData.DOB.Day ||
                        WorkingSet.TOB.Hour != SpareSetData.TOB.Hour ||
                        WorkingSet.TOB.Minute != SpareSetData.TOB.Minute ||
                        WorkingSet.TOB.Second != SpareSetData.TOB.Second ||
                        WorkingSet.Latitude.Deg != SpareSetData.Latitude.Deg ||
                        WorkingSet.Latitude.Min != SpareSetData.Latitude.Min ||
                        WorkingSet.Latitude.Sec != SpareSetData.Latitude.Sec ||
                        WorkingSet.Latitude.Direction != SpareSetData.Latitude.Direction ||
                        WorkingSet.Longitude.Deg != SpareSetData.Longitude.Deg ||
                        WorkingSet.Longitude.Min != SpareSetData.Longitude.Min ||
                        WorkingSet.Longitude.Sec != SpareSetData.Longitude.Sec ||
                        WorkingSet.Longitude.Direction != SpareSetData.Longitude.Direction ||
                        WorkingSet.Zone.Deg != SpareSetData.Zone.Deg ||
                        WorkingSet.Zone.Min != SpareSetData.Zone.Min ||
                        WorkingSet.Zone.Sec != SpareSetData.Zone.Sec ||
                        WorkingSet.Zone.Direction != SpareSetData.Zone.Direction ||
                        WorkingSet.TCor != SpareSetData.TCor
                        )
                    {
                        SpareSetData.InitReq = true;
                    }
                    if (SpareSetData.InitReq == true)
                    {
                        SpareSetData.CopyInputVars(ref WorkingSet);
                        SpareSetData.CopyAstroOptions(ref WorkingSet);
                        SpareSetData.CopyCalculations(ref WorkingSet);
                        // VarshPhalSet is pointed at SpareSetData only when it was unset, and only
                        // on a call where the data differed.
                        if (DallaRa.GlobalFunction.VarshPhalSet == null)
                        {
                            DallaRa.GlobalFunction.VarshPhalSet = null;
                            DallaRa.GlobalFunction.VarshPhalSet = SpareSetData;
                        }
                    }
                }


                // "None" clears PageBorderName, "Default" takes DefaultBorderName, and any other description is used as
                // given.
                if ((strPosV != "None") && (strPosV != "Default"))
                {
                    PageBorderName = strPosV;
                }
                else if (strPosV == "None")
                {
                    PageBorderName = "";
                }
                else if (strPosV == "Default")
                {
                    PageBorderName = DefaultBorderName;
                }

                // Reset per call so a heading shift read on an earlier page does not linger in
                // these fields.
                moveHeadingX = 0;
                moveHeadingY = 0;
                for (i = 0; i < AvailUserPrintValue.Length; i++)
                {
                    // RepeatCount goes back to 0 for each item and is set only when the item has a
                    // bracket.
                    RepeatCount = 0;

                    // Element fields are set only for entries whose first field starts with Image
                    // or Text; other kinds leave the previous values in place.
                    if (AvailUserPrintValue[i].Split(',')[0].StartsWith("Image") ||
                        AvailUserPrintValue[i].Split(',')[0].StartsWith("Text"))
                    {
                        if (((AvailUserPrintValue[i].Split(',')[0].Contains("["))))
                        {
                            arr_Str = AvailUserPrintValue[i].Split(',')[0].Split('[');
                            ElementName = arr_Str[0];
                            // The closing bracket is dropped before parsing, so "Image[2]" splits
                            // into "Image" and "2]" and gives ElementIndex 2.
                            ElementIndex = Convert.ToInt32(arr_Str[1].Substring(0, arr_Str[1].Length - 1));
                        }
                        else
                        {
                            ElementName = AvailUserPrintValue[i].Split(',')[0];
                            ElementIndex = 0;
                        }
                        // An Image or Text entry needs a second comma field; without it indexing
                        // throws and the remaining items are skipped.
                        ImageStretch = Convert.ToInt32(AvailUserPrintValue[i].Split(',')[1]);
                    }

                    // An entry such as "Text[3],12" sets ElementName to "Text", ElementIndex to 3 and ImageStretch to 12,
                    // sets RepeatCount to 3, and is rewritten in place to "Text,12". PrintElement
                    // therefore never sees the bracket, and the item's repeat count is left in
                    // RepeatCount.
                    if (((AvailUserPrintValue[i].Split(',')[0].Contains("["))))
                    {
                        arr_Str = AvailUserPrintValue[i].Split(',')[0].Split('[');
                        udValue = "";
                        string[] udAvailUserPrintValue = AvailUserPrintValue[i].Split(',');
                        udAvailUserPrintValue[0] = arr_Str[0];

                        RepeatCount = Convert.ToInt32(arr_Str[1].Substring(0, arr_Str[1].Length - 1));

                        for (int j = 0; j < udAvailUserPrintValue.Length; j++)
                        {
                            udValue += udAvailUserPrintValue[j].ToString() + ",";
                        }
                        // The join leaves a trailing comma, which is trimmed here; there is always
                        // at least one field, so the string is never empty.
                        udValue = udValue.Substring(0, udValue.Length - 1);
                        AvailUserPrintValue[i] = udValue;
                    }

                    // A MoveHeading item is not printed. Its Location part gives the X and Y
                    // shift, which stays set for the items after it in this call.
                    if (AvailUserPrintValue[i].Split(',')[0].StartsWith("MoveHeading"))
                    {
                        string[] strAvail = strAvailLoc[i].Split(',');
                        moveHeadingX = Convert.ToDouble(strAvail[0]);
                        moveHeadingY = Convert.ToDouble(strAvail[1]);
                    }
                    if (!(AvailUserPrintValue[i].Split(',')[0].StartsWith("MoveHeading")))
                    {
                        // Each item is printed with the Location and Sizes parts at its own index.
                        PrintElement(AvailUserPrintValue[i], strAvailLoc[i], strAvailSz[i]);
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
            // Also reached after an exception, returning whatever split was made before the
            // failure.
            return arr_Str;
        }
        #endregion
    }
}
