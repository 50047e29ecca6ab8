/*
 * Builds printable fixed pages from page-design rows in the LeoMaster database. Each row holds
 * semicolon-separated lists for page size, element locations, element sizes, element values and a
 * border setting. BuildPageLayout reads one row for a paper name and page type, fills the size,
 * margin and border fields, prepares WorkingSet and the astronomy data, then walks the value list
 * in step with the location and size lists, handing each entry to PrintElement. PrintElement reads
 * the element's screen size, points GlobalFunction.ActiveSet at the chart set chosen by printMode,
 * and dispatches on the element name to a drawing method, or to AddHyperlinkRow, which records a
 * row in PrintTable. PrintEndPages instead loops over the "End" page types, wrapping each in
 * StartSpreadPage and AddCurrentPage around ProcessItems. Errors inside the try blocks are shown
 * in a message box with the method name and are not rethrown.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Linq.Expressions;
using System.Windows.Documents;
using System.Windows.Annotations;
using System.Data;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Doubles every single quote so the text can sit inside a quoted SQL literal, so "it's"
        /// becomes "it''s"; null comes back as null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// Returns the page built from the design row matching paper name b and page type e. With
        /// no matching row the result is a new FixedPage with no size set; if a later entry throws,
        /// the elements already drawn stay on the returned page.
        /// </summary>
        internal FixedPage BuildPageLayout(string b, string e)
        {
            string[] p, s, by;
            string fnt = "";
            string[] as2, vbPos;
            string sql8 = "Select * from [PageDesign_SetUpMaster] where PaperName='" + EscapeSqlLiteral(b) + "' and PageType='" + EscapeSqlLiteral(e) + "'";
            DataTable selDT8 = new DataTable();
            // This query runs outside the try block, so a database failure here reaches the caller
            // instead of the message box.
            selDT8 = DallaRa.DBModule.GetDataTable(sql8, "LeoMaster", true);
            WorkingSet = null;
            // WorkingSet is read from GlobalState.CurrentSet after SelectSet(1) and made the
            // ActiveSet, so the astronomy setup below works against it.
            GlobalState.SelectSet(1);
            WorkingSet = GlobalState.CurrentSet;
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = WorkingSet;

            // The flag is cleared just before it is tested, so the branch is taken on every call
            // and SetAstroData runs for each page built.
            DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            if (DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag == false)
            {
                Astronomy = new DallaRa.Astronomy();
                Astronomy.SetAstroData();
            }
            // ActiveSet is left null here; PrintElement assigns it again for each element before
            // drawing.
            DallaRa.GlobalFunction.ActiveSet = null;
            // Assigned before the try block, so a page object is returned even when no design row
            // matches.
            Page = new FixedPage();
            try
            {
                if (selDT8.Rows.Count > 0)
                {
                    // PageSize is parsed with the current culture. The first field is not read;
                    // fields 1 and 2 are width and height, and 3 to 6 are the left, top, right and
                    // bottom margins, so "x;794;1123;20;30;20;30" gives a 794 by 1123 page with 20
                    // left and 30 top. Fewer than seven fields throws IndexOutOfRange, which the
                    // catch below reports.
                    var pageSize = selDT8.Rows[0]["PageSize"].ToString().Split(';').Select(a => Double.Parse(a)).ToArray();
                    Page = new System.Windows.Documents.FixedPage();
                    Page.Width = Convert.ToDouble(pageSize[1]);
                    Page.Height = Convert.ToDouble(pageSize[2]);
                    marginLeft = Convert.ToDouble(pageSize[3]);
                    marginTop = Convert.ToDouble(pageSize[4]);
                    marginRight = Convert.ToDouble(pageSize[5]);
                    marginBottom = Convert.ToDouble(pageSize[6]);
                    // PageWidth and akve mirror the page size for the drawing methods, and alco
                    // and pageHeight are set to the same values further down.
                    PageWidth = Page.Width;
                    akve = Page.Height;

                    // Location, Sizes and Value are parallel lists. Value entry n uses Location
                    // entry n as "x,y" and Sizes entry n as "w,h", so a shorter Location or Sizes
                    // list throws and ends the loop at that entry.
                    p = selDT8.Rows[0]["Location"].ToString().Split(';');

                    s = selDT8.Rows[0]["Sizes"].ToString().Split(';');

                    as2 = selDT8.Rows[0]["Value"].ToString().Split(';');

                    // Here a Border containing ';' is treated as "Default", while PrintEndPages
                    // splits the same column and keeps its later part as BorderValue.
                    fnt = selDT8.Rows[0]["Border"].ToString();
                    if (fnt.Contains(";"))
                    {
                        fnt = "Default";
                    }
                    alco = Convert.ToDouble(pageSize[1]);
                    pageHeight = Convert.ToDouble(pageSize[2]);

                    // "None" clears PageBorderName, "Default" copies DefaultBorderName into it, and any other text is
                    // used as is.
                    if (fnt != "None" && fnt != "Default")
                    {
                        PageBorderName = fnt;
                    }
                    else if (fnt == "None")
                    {
                        PageBorderName = "";
                    }
                    else if (fnt == "Default")
                    {
                        PageBorderName = DefaultBorderName;
                    }
                    // The heading offsets are reset for each page, so a MoveHeading entry only
                    // affects the page that lists it.
                    moveHeadingX = 0;
                    moveHeadingY = 0;
                    for (int pCt = 0; pCt < as2.Length; pCt++)
                    {
                        // Reset for every entry, so only entries with a bracket suffix leave a
                        // nonzero RepeatCount.
                        RepeatCount = 0;
                        // For Image and Text entries, a bracket suffix on the name carries a
                        // number. "Image[3],1" gives ElementName "Image", ElementIndex 3 and ImageStretch 1. Without
                        // brackets, ElementIndex is 0.
                        if (as2[pCt].Split(',')[0].StartsWith("Image") || as2[pCt].Split(',')[0].StartsWith("Text"))
                        {
                            if (as2[pCt].Split(',')[0].Contains("["))
                            {
                                by = as2[pCt].Split(',')[0].Split('[');
                                ElementName = by[0];
                                ElementIndex = Convert.ToInt32(by[1].Substring(0, by[1].Length - 1));
                            }
                            else
                            {
                                ElementName = as2[pCt].Split(',')[0];
                                ElementIndex = 0;
                            }
                            // The second comma field must parse as an integer; otherwise the
                            // exception ends the whole loop, not just this entry.
                            ImageStretch = Convert.ToInt32(as2[pCt].Split(',')[1]);
                        }

                        // Any bracketed name is rewritten in place without its suffix, and the
                        // number goes into RepeatCount. "Text[2],0" becomes "Text,0" with
                        // RepeatCount 2, so the MoveHeading test and the switch in PrintElement
                        // see the plain name.
                        if (as2[pCt].Split(',')[0].Contains("["))
                        {
                            by = as2[pCt].Split(',')[0].Split('[');
                            string replaceVal = "";
                            vbPos = as2[pCt].Split(',');
                            vbPos[0] = by[0];
                            RepeatCount = Convert.ToInt32(by[1].Substring(0, by[1].Length - 1));
                            for (byte rc = 0; rc < vbPos.Length; rc++)
                            {
                                replaceVal = replaceVal + vbPos[rc] + ",";
                            }
                            // Drops the trailing comma added after the last field by the loop
                            // above.
                            replaceVal = replaceVal.Substring(0, replaceVal.Length - 1);
                            as2[pCt] = replaceVal;
                        }
                        // A MoveHeading entry draws nothing. Its Location "x,y" is kept in
                        // moveHeadingX and moveHeadingY for the rest of this page's loop, and its
                        // Sizes entry is not read.
                        if (as2[pCt].Split(',')[0].StartsWith("MoveHeading"))
                        {
                            string[] xyValue = p[pCt].Split(',');
                            moveHeadingX = Convert.ToDouble(xyValue[0]);
                            moveHeadingY = Convert.ToDouble(xyValue[1]);
                        }
                        if (!as2[pCt].Split(',')[0].StartsWith("MoveHeading"))
                        {
                            PrintElement(as2[pCt], p[pCt], s[pCt]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message names the method that caught the error, taken from the current stack
                // frame.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
            return Page;
        }
        /// <summary>
        /// Adds one finished page for each design row of PaperName whose PageType starts with
        /// "End".
        /// </summary>
        private void PrintEndPages()
        {
            string[] b, e, p, s;
            string temp = "";
            string sql = "Select * from PageDesign_SetUpMaster where PaperName='" + EscapeSqlLiteral(PaperName) + "' order by PageType DESC";
            DataTable selDT = new DataTable();
            selDT = DallaRa.DBModule.GetDataTable(sql, "LeoMaster", true);
            try
            {
                if (selDT.Rows.Count > 0)
                {
                    // Select re-sorts the rows ascending as strings, which replaces the SQL
                    // ordering; "End10" therefore comes before "End2".
                    DataRow[] dr = selDT.Select("PageType like 'End%'", "PageType ASC");
                    if (dr.Length > 0)
                    {
                        for (int i = 0; i < dr.Length; i++)
                        {
                            // StartSpreadPage and AddCurrentPage bracket each page, so each End
                            // row produces its own page.
                            StartSpreadPage();
                            // Same PageSize layout as in BuildPageLayout, but no FixedPage is
                            // created here; the width goes only into alco.
                            var pageSize = dr[i]["PageSize"].ToString().Split(';').Select(a => Double.Parse(a)).ToArray();
                            alco = Convert.ToDouble(pageSize[1]);
                            pageHeight = Convert.ToDouble(pageSize[2]);
                            marginLeft = Convert.ToDouble(pageSize[3]);
                            marginTop = Convert.ToDouble(pageSize[4]);
                            marginRight = Convert.ToDouble(pageSize[5]);
                            marginBottom = Convert.ToDouble(pageSize[6]);

                            b = dr[i]["Location"].ToString().Split(';');

                            e = dr[i]["Sizes"].ToString().Split(';');

                            p = dr[i]["Value"].ToString().Split(';');

                            // The first Border part goes to ProcessItems as the border name.
                            // BorderValue becomes the last non-empty part after it, so "None;;x;"
                            // gives "None" and "x".
                            s = dr[i]["Border"].ToString().Split(';');
                            temp = s[0];
                            // Cleared for every page so a value from the previous End row does not
                            // carry over.
                            BorderValue = "";
                            if (s.Length > 1)
                            {
                                for (int i1 = 1; i1 < s.Length; i1++)
                                {
                                    if (s[i1] != "")
                                    {
                                        BorderValue = s[i1];
                                    }
                                }
                            }
                            ProcessItems(b, e, p, temp);
                            AddCurrentPage();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining End pages; pages already added stay in place.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// b is a Value entry whose fields are the element name and a person index, e is its "x,y"
        /// location and p its "w,h" size.
        /// </summary>
        private void PrintElement(string b, string e, string p)
        {
            try
            {
                // For Image and Text entries the second field is the ImageStretch number read in
                // BuildPageLayout, and the person-index test below reads that same number.
                string[] s = b.Split(',');
                string[] as2 = e.Split(',');
                string[] by = p.Split(',');
                // rc2 and tx are x and y, while add and for2 are width and height. Every drawing
                // call gets them as (x, 0, y, 0, width, height).
                double rc2 = 0, tx = 0, add = 0, for2 = 0;
                rc2 = Convert.ToDouble(as2[0]);
                tx = Convert.ToDouble(as2[1]);
                add = Convert.ToDouble(by[0]);
                for2 = Convert.ToDouble(by[1]);
                // The screen size stored as "width,height" for this element name gives ScaleWidth
                // and ScaleHeight. LIKE is used, so wildcard characters in the name act as a pattern.
                string get = "Select distinct ScreenSize from [ScreenMaster] where Screens like '" + EscapeSqlLiteral(s[0]) + "'";
                // With no matching ScreenMaster row the scalar is null and ToString throws, so the
                // element is reported and not drawn.
                get = DallaRa.DBModule.GetExecuteScalar(get, "LeoMaster", true).ToString();
                var img = get.Split(',');
                ScaleWidth = Convert.ToDouble(img[0]);
                ScaleHeight = Convert.ToDouble(img[1]);
                // In mode 2, person 0 prints the male chart and person 1 the female chart. Mode 3
                // always prints VarshPhalSet whatever the index. Every other case falls back to
                // WorkingSet. The index must still parse as a byte, or the element is skipped by the
                // catch below.
                if (Convert.ToByte(s[1]) == 0 && printMode == 2)
                {
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
                }
                else if (Convert.ToByte(s[1]) == 1 && printMode == 2)
                {
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
                }
                else if (printMode == 3)
                {
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.VarshPhalSet;
                }
                else
                {
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = WorkingSet;
                }
                // The name has already lost any bracket suffix in BuildPageLayout. A name not
                // listed below falls through to default and draws nothing.
                switch (s[0])
                {
                    case "Image":
                        PrintFrameImage(rc2, 0, tx, 0, add, for2);
                        break;
                    case "Border":
                        DrawImageFrame(rc2, 0, tx, 0, add, for2);
                        break;
                    case "EndPage":
                        AddSignLinesCentered(rc2, 0, tx, 0, add, for2);
                        break;
                    case "NameHeader":
                        PrintSetNameAltLayout(rc2, 0, tx, 0, add, for2);
                        break;
                    case "NativeNameHeader":
                        PrintSetNameAltPlain(rc2, 0, tx, 0, add, for2);
                        break;
                    case "NameHeaderWhite":
                        PrintName(rc2, 0, tx, 0, add, for2);
                        break;
                    case "PageNo":
                        AddValueRow(rc2, 0, tx, 0, add, for2);
                        break;
                    case "Text":
                        AddMultiLineTextAlt(rc2, 0, tx, 0, add, for2);
                        break;
                    case "LineColumn":
                        PrintLeftRule(rc2, 0, tx, 0, add, for2);
                        break;
                    case "LineRow":
                        PrintBottomRule(rc2, 0, tx, 0, add, for2);
                        break;
                    case "Rectangle":
                        PrintRoundedFrame(rc2, 0, tx, 0, add, for2);
                        break;
                    case "SrNo":
                        AddSerialLabelDim(rc2, 0, tx, 0, add, for2);
                        break;
                    case "ModelName":
                        PrintModel(rc2, 0, tx, 0, add, for2);
                        break;
                    case "PrintDate":
                        PrintDateCompact(rc2, 0, tx, 0, add, for2);
                        break;
                    case "DateOfBirth":
                        DrawDateLabel(rc2, 0, tx, 0, add, for2);
                        break;
                    case "TimeOfBirth":
                        DrawDateTimeLabel(rc2, 0, tx, 0, add, for2);
                        break;
                    case "PlaceOfBirth":
                        DrawCityLabelAlt(rc2, 0, tx, 0, add, for2);
                        break;
                    case "DateTimePlaceDetails":
                        PrintBirthDetails(rc2, 0, tx, 0, add, for2);
                        break;
                    case "BorderHeading":
                        DrawMonthHeaderBlock(rc2, 0, tx, 0, add, for2);
                        break;
                    case "BorderHeadingMatching":
                        DrawNameBlockPlain(rc2, 0, tx, 0, add, for2);
                        break;
                    case "Hyperlink":
                        AddHyperlinkRow(rc2, 0, tx, 0, add, for2);
                        break;
                    case "PrintDateWhite":
                        AddDateStampScaled(rc2, 0, tx, 0, add, for2);
                        break;
                    case "SrNoWhite":
                        PrintSerialNumber(rc2, 0, tx, 0, add, for2);
                        break;
                    case "ModelContent":
                        AddPredictionLines(rc2, 0, tx, 0, add, for2);
                        break;
                    case "PageStartModelName":
                        AddRightAlignedHeader(rc2, 0, tx, 0, add, for2);
                        break;
                    case "SpecialHeadingMatching":
                        AddGenderSymbols(rc2, 0, tx, 0, add, for2);
                        break;
                    case "BlankNotes":
                        PrintCenteredBlock(rc2, 0, tx, 0, add, for2);
                        break;
                    case "BackPageName":
                        PrintHeaderLeft(rc2, 0, tx, 0, add, for2);
                        break;
                    case "NameRotated":
                        PrintSetNameRight(rc2, 0, tx, 0, add, for2);
                        break;
                    case "NativePhoto":
                        PrintBorderedImage(rc2, 0, tx, 0, add, for2);
                        break;
                    case "MatchingNameRotated":
                        PrintGendersCentered(rc2, 0, tx, 0, add, for2);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Draws nothing. It adds a PrintTable row holding the current PageNumber, BorderValue as
        /// the address, and the element's x, y, width and height. BuildPageLayout does not set
        /// BorderValue, so on those pages the address is whatever the field last held.
        /// </summary>
        private void AddHyperlinkRow(double b, double e, double p, double s, double fnt, double as2)
        {
            DataRow dr = PrintTable.NewRow();
            dr["PageNo"] = PageNumber;
            dr["Address"] = BorderValue;
            dr["X"] = b;
            dr["Y"] = p;
            dr["W"] = fnt;
            dr["H"] = as2;
            PrintTable.Rows.Add(dr);
        }
        /// <summary>
        /// Returns one more than the bracket number of the last bracketed name in the list, not the
        /// largest. For "Text[2],0", "Image[5],1" and "Border,0" the result is 6, and with no
        /// brackets it is 1.
        /// </summary>
        private int NextPageNumber(string[] b)
        {
            int p = 0;
            for (int i = 0; i < b.Length; i++)
            {
                string[] s = b[i].Split(',')[0].Split('[');
                if (s.Length > 1)
                {
                    // Substring drops the last character, which is expected to be the closing
                    // bracket.
                    p = Convert.ToInt32(s[1].Substring(0, s[1].Length - 1));
                }
            }
            return p + 1;
        }
    }
}
