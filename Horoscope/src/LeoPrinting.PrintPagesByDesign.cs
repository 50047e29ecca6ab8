/*
 * Chooses the layout row for the current PageNumber from the PageDesign_SetUpMaster rows of the
 * current paper, applies it, and draws each of its elements. The search tries a "PageNo-N" row
 * whose number equals PageNumber first, then an Even or Odd row by parity, then an All row. The
 * chosen row holds semicolon lists: PageSize fills alco, pageHeight and the four margins, Border
 * fills PageBorderName and BorderValue, and Value, Location and Sizes are read in parallel and
 * passed to PrintElement one entry at a time. When akwn is set and PrintOption is 1, a page of the
 * wrong parity gets the Blank design instead: PageNumber is advanced, AddCurrentPage and StartPage
 * are called, and the method returns without drawing the chosen layout. Any exception stops the
 * work and is shown in a message box.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Reflection;
using System.Data.SqlClient;
using System.Windows.Media.Effects;
using System.Drawing.Printing;
using System.Printing;
using System.Drawing.Drawing2D;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        #region Method
        #region PrintPages
        /// <summary>
        /// Reads PaperName, PageNumber, akwn, DefaultBorderName and GlobalState.PrintOption. Writes
        /// the page geometry, border and element fields before each PrintElement call, so
        /// PrintElement sees the state of the current entry.
        /// </summary>
        private void PrintPages()
        {
            // The border style of the chosen row. It stays empty when no row matches, and
            // PageBorderName is then set to that empty string.
            string borderd = "";
            string[] location = null;
            string[] sizes = null;
            string[] valuesplit = null;
            // PaperName goes into the SQL literal with single quotes doubled, so a name such as
            // O'Neil stays inside the quotes. A null name becomes an empty string. The DESC order
            // only affects which row comes first when several rows share a PageType, because the
            // code below takes PageSem[0].
            string sql = "Select * from PageDesign_SetUpMaster where PaperName='" + (PaperName ?? "").Replace("'", "''") + "' order by PageType DESC";
            DataTable dt = new DataTable();
            dt = DallaRa.DBModule.GetDataTable(sql, "LeoMaster", true);
            // Becomes true only when a PageNo row matches PageNumber. When it stays false, the
            // parity and All fallbacks run.
            Boolean pagefind = false;
            try
            {
                // With no rows for this paper, nothing is changed or drawn. The border fields and
                // geometry keep the values left by the previous page.
                if (dt.Rows.Count > 0)
                {
                    // LIKE 'PageNo%' keeps only rows whose PageType begins with PageNo. The loop
                    // below expects the form PageNo-5.
                    DataRow[] PageSem = dt.Select("PageType like 'PageNo%'");
                    if (PageSem.Length > 0)
                    {
                        pagefind = false;
                        // The loop does not stop at a match. If two rows carry the same page
                        // number, each is loaded in turn and the later one's values remain.
                        for (int i = 0; i < PageSem.Length; i++)
                        {
                            string cc = PageSem[i]["PageType"].ToString();
                            // The text after the first '-' is parsed as the page number, so
                            // "PageNo-7" matches when PageNumber is 7. A PageType with no '-' or a
                            // non-numeric suffix throws, and the exception goes to the catch at
                            // the end.
                            if (Convert.ToInt32(cc.Split('-')[1]) == PageNumber)
                            {
                                // LoadPageSetup runs only for the matching row, so its fields
                                // and the layout arrays hold the values of the same row.
                                LoadPageSetup(PaperName, PageSem[i]["PageType"].ToString());
                                String[] jj = PageSem[i]["PageSize"].ToString().Split(';');
                                Double[] origin = (from n in jj select Convert.ToDouble(n)).ToArray();
                                alco = Convert.ToDouble(origin[1]);
                                pageHeight = Convert.ToDouble(origin[2]);
                                marginLeft = origin[3];
                                marginTop = origin[4];
                                marginRight = origin[5];
                                marginBottom = origin[6];
                                // These three lists are parallel: entry i of Value is drawn at
                                // entry i of Location with entry i of Sizes. Location and Sizes
                                // therefore need at least as many entries as Value, or indexing
                                // throws during drawing.
                                location = PageSem[i]["Location"].ToString().Split(';');
                                sizes = PageSem[i]["Sizes"].ToString().Split(';');
                                valuesplit = PageSem[i]["Value"].ToString().Split(';');
                                // The first Border entry is the style. BorderValue becomes the
                                // last non-empty entry after it, so "Double;;5;" gives style
                                // Double and BorderValue "5", while "None" alone leaves
                                // BorderValue empty.
                                String[] borderspilt = PageSem[i]["Border"].ToString().Split(';');
                                borderd = borderspilt[0];
                                // Cleared first, so a border with no value part does not keep the
                                // previous page's BorderValue.
                                BorderValue = "";
                                if (borderspilt.Length > 1)
                                    for (int k = 1; k < borderspilt.Length; k++)
                                    {
                                        if (borderspilt[k] != "")
                                            BorderValue = borderspilt[k];
                                    }

                                // Set inside the loop, so pagefind is true when any row matched,
                                // not only the last one checked.
                                pagefind = true;
                            }
                        }
                        // PageNo rows exist but none is for this page, so the same fallback as the
                        // no-PageNo case is used.
                        if (!pagefind)
                        {
                            // Even page numbers try Even and odd ones try Odd. A negative odd
                            // number gives a remainder of -1, not 0, so it goes to the Odd branch.
                            if (PageNumber % 2 == 0)
                            {
                                // Only the first Even row is used.
                                PageSem = dt.Select("PageType='Even'");
                                if (PageSem.Length > 0)
                                {
                                    LoadPageSetup(PaperName, PageSem[0]["PageType"].ToString());
                                    // Same PageSize layout and seven-entry requirement as the
                                    // PageNo branch.
                                    String[] jj = PageSem[0]["PageSize"].ToString().Split(';');
                                    Double[] origin = (from n in jj select Convert.ToDouble(n)).ToArray();
                                    alco = Convert.ToDouble(origin[1]);
                                    pageHeight = Convert.ToDouble(origin[2]);
                                    marginLeft = origin[3];
                                    marginTop = origin[4];
                                    marginRight = origin[5];
                                    marginBottom = origin[6];
                                    location = PageSem[0]["Location"].ToString().Split(';');
                                    sizes = PageSem[0]["Sizes"].ToString().Split(';');
                                    valuesplit = PageSem[0]["Value"].ToString().Split(';');
                                    // Same Border rule: the style comes first, and the last
                                    // non-empty later entry becomes BorderValue.
                                    String[] borderspilt = PageSem[0]["Border"].ToString().Split(';');
                                    borderd = borderspilt[0];
                                    BorderValue = "";
                                    if (borderspilt.Length > 1)
                                        for (int i = 1; i < borderspilt.Length; i++)
                                        {
                                            if (borderspilt[i] != "")
                                                BorderValue = borderspilt[i];
                                        }
                                }
                                else
                                {
                                    // Even pages with no Even row fall back to All. If All is also
                                    // missing, location, sizes and valuesplit stay null and
                                    // nothing is drawn.
                                    PageSem = dt.Select("PageType='All'");
                                    if (PageSem.Length > 0)
                                    {
                                        LoadPageSetup(PaperName, PageSem[0]["PageType"].ToString());
                                        String[] jj = PageSem[0]["PageSize"].ToString().Split(';');
                                        Double[] origin = (from n in jj select Convert.ToDouble(n)).ToArray();
                                        alco = Convert.ToDouble(origin[1]);
                                        pageHeight = Convert.ToDouble(origin[2]);
                                        marginLeft = origin[3];
                                        marginTop = origin[4];
                                        marginRight = origin[5];
                                        marginBottom = origin[6];
                                        location = PageSem[0]["Location"].ToString().Split(';');
                                        sizes = PageSem[0]["Sizes"].ToString().Split(';');
                                        valuesplit = PageSem[0]["Value"].ToString().Split(';');
                                        String[] borderspilt = PageSem[0]["Border"].ToString().Split(';');
                                        borderd = borderspilt[0];
                                        BorderValue = "";
                                        if (borderspilt.Length > 1)
                                            for (int i = 1; i < borderspilt.Length; i++)
                                            {
                                                if (borderspilt[i] != "")
                                                    BorderValue = borderspilt[i];
                                            }
                                    }
                                }
                            }
                            else
                            {
                                // Odd pages use the first Odd row, parsed exactly like the Even
                                // branch.
                                PageSem = dt.Select("PageType='Odd'");
                                if (PageSem.Length > 0)
                                {
                                    LoadPageSetup(PaperName, PageSem[0]["PageType"].ToString());
                                    String[] jj = PageSem[0]["PageSize"].ToString().Split(';');
                                    Double[] origin = (from n in jj select Convert.ToDouble(n)).ToArray();
                                    alco = Convert.ToDouble(origin[1]);
                                    pageHeight = Convert.ToDouble(origin[2]);
                                    marginLeft = origin[3];
                                    marginTop = origin[4];
                                    marginRight = origin[5];
                                    marginBottom = origin[6];
                                    location = PageSem[0]["Location"].ToString().Split(';');
                                    sizes = PageSem[0]["Sizes"].ToString().Split(';');
                                    valuesplit = PageSem[0]["Value"].ToString().Split(';');
                                    String[] borderspilt = PageSem[0]["Border"].ToString().Split(';');
                                    borderd = borderspilt[0];
                                    BorderValue = "";
                                    if (borderspilt.Length > 1)
                                        for (int i = 1; i < borderspilt.Length; i++)
                                        {
                                            if (borderspilt[i] != "")
                                                BorderValue = borderspilt[i];
                                        }
                                }
                                else
                                {
                                    // Odd pages with no Odd row fall back to All, with the same
                                    // empty result when that is missing too.
                                    PageSem = dt.Select("PageType='All'");
                                    if (PageSem.Length > 0)
                                    {
                                        LoadPageSetup(PaperName, PageSem[0]["PageType"].ToString());
                                        String[] jj = PageSem[0]["PageSize"].ToString().Split(';');
                                        Double[] origin = (from n in jj select Convert.ToDouble(n)).ToArray();
                                        alco = Convert.ToDouble(origin[1]);
                                        pageHeight = Convert.ToDouble(origin[2]);
                                        marginLeft = origin[3];
                                        marginTop = origin[4];
                                        marginRight = origin[5];
                                        marginBottom = origin[6];
                                        location = PageSem[0]["Location"].ToString().Split(';');
                                        sizes = PageSem[0]["Sizes"].ToString().Split(';');
                                        valuesplit = PageSem[0]["Value"].ToString().Split(';');
                                        String[] borderspilt = PageSem[0]["Border"].ToString().Split(';');
                                        borderd = borderspilt[0];
                                        BorderValue = "";
                                        if (borderspilt.Length > 1)
                                            for (int i = 1; i < borderspilt.Length; i++)
                                            {
                                                if (borderspilt[i] != "")
                                                    BorderValue = borderspilt[i];
                                            }

                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        // Reached when the paper has no PageNo rows at all. The parity and All
                        // lookup here match the fallback used when no PageNo row matched.
                        if (PageNumber % 2 == 0)
                        {
                            // Even page with no PageNo rows: the first Even row is used.
                            PageSem = dt.Select("PageType='Even'");
                            if (PageSem.Length > 0)
                            {
                                LoadPageSetup(PaperName, PageSem[0]["PageType"].ToString());
                                String[] jj = PageSem[0]["PageSize"].ToString().Split(';');
                                Double[] origin = (from n in jj select Convert.ToDouble(n)).ToArray();
                                alco = Convert.ToDouble(origin[1]);
                                pageHeight = Convert.ToDouble(origin[2]);
                                marginLeft = origin[3];
                                marginTop = origin[4];
                                marginRight = origin[5];
                                marginBottom = origin[6];
                                location = PageSem[0]["Location"].ToString().Split(';');
                                sizes = PageSem[0]["Sizes"].ToString().Split(';');
                                valuesplit = PageSem[0]["Value"].ToString().Split(';');
                                String[] borderspilt = PageSem[0]["Border"].ToString().Split(';');
                                borderd = borderspilt[0];
                                BorderValue = "";
                                if (borderspilt.Length > 1)
                                    for (int i = 1; i < borderspilt.Length; i++)
                                    {
                                        if (borderspilt[i] != "")
                                            BorderValue = borderspilt[i];
                                    }
                            }
                            else
                            {
                                // No Even row: the first All row is used.
                                PageSem = dt.Select("PageType='All'");
                                if (PageSem.Length > 0)
                                {
                                    LoadPageSetup(PaperName, PageSem[0]["PageType"].ToString());
                                    String[] jj = PageSem[0]["PageSize"].ToString().Split(';');
                                    Double[] origin = (from n in jj select Convert.ToDouble(n)).ToArray();
                                    alco = Convert.ToDouble(origin[1]);
                                    pageHeight = Convert.ToDouble(origin[2]);
                                    marginLeft = origin[3];
                                    marginTop = origin[4];
                                    marginRight = origin[5];
                                    marginBottom = origin[6];
                                    location = PageSem[0]["Location"].ToString().Split(';');
                                    sizes = PageSem[0]["Sizes"].ToString().Split(';');
                                    valuesplit = PageSem[0]["Value"].ToString().Split(';');
                                    String[] borderspilt = PageSem[0]["Border"].ToString().Split(';');
                                    borderd = borderspilt[0];
                                    BorderValue = "";
                                    if (borderspilt.Length > 1)
                                        for (int i = 1; i < borderspilt.Length; i++)
                                        {
                                            if (borderspilt[i] != "")
                                                BorderValue = borderspilt[i];
                                        }
                                }
                            }
                        }
                        else if (PageNumber % 2 != 0)
                        {
                            // Odd page with no PageNo rows: the first Odd row is used.
                            PageSem = dt.Select("PageType='Odd'");
                            if (PageSem.Length > 0)
                            {
                                LoadPageSetup(PaperName, PageSem[0]["PageType"].ToString());
                                String[] jj = PageSem[0]["PageSize"].ToString().Split(';');
                                Double[] origin = (from n in jj select Convert.ToDouble(n)).ToArray();
                                alco = Convert.ToDouble(origin[1]);
                                pageHeight = Convert.ToDouble(origin[2]);
                                marginLeft = origin[3];
                                marginTop = origin[4];
                                marginRight = origin[5];
                                marginBottom = origin[6];
                                location = PageSem[0]["Location"].ToString().Split(';');
                                sizes = PageSem[0]["Sizes"].ToString().Split(';');
                                valuesplit = PageSem[0]["Value"].ToString().Split(';');
                                String[] borderspilt = PageSem[0]["Border"].ToString().Split(';');
                                borderd = borderspilt[0];
                                BorderValue = "";
                                if (borderspilt.Length > 1)
                                    for (int i = 1; i < borderspilt.Length; i++)
                                    {
                                        if (borderspilt[i] != "")
                                            BorderValue = borderspilt[i];
                                    }
                            }
                            else
                            {
                                // No Odd row: the first All row is used, with the same parsing.
                                PageSem = dt.Select("PageType='All'");
                                if (PageSem.Length > 0)
                                {
                                    LoadPageSetup(PaperName, PageSem[0]["PageType"].ToString());
                                    String[] jj = PageSem[0]["PageSize"].ToString().Split(';');
                                    Double[] origin = (from n in jj select Convert.ToDouble(n)).ToArray();
                                    alco = Convert.ToDouble(origin[1]);
                                    pageHeight = Convert.ToDouble(origin[2]);
                                    marginLeft = origin[3];
                                    marginTop = origin[4];
                                    marginRight = origin[5];
                                    marginBottom = origin[6];
                                    location = PageSem[0]["Location"].ToString().Split(';');
                                    sizes = PageSem[0]["Sizes"].ToString().Split(';');
                                    valuesplit = PageSem[0]["Value"].ToString().Split(';');
                                    String[] borderspilt = PageSem[0]["Border"].ToString().Split(';');
                                    borderd = borderspilt[0];
                                    BorderValue = "";
                                    if (borderspilt.Length > 1)
                                        for (int i = 1; i < borderspilt.Length; i++)
                                        {
                                            if (borderspilt[i] != "")
                                                BorderValue = borderspilt[i];
                                        }

                                }
                            }
                        }
                        else
                        {
                            PageSem = dt.Select("PageType='All'");
                            if (PageSem.Length > 0)
                            {
                                LoadPageSetup(PaperName, PageSem[0]["PageType"].ToString());
                                String[] jj = PageSem[0]["PageSize"].ToString().Split(';');
                                Double[] origin = (from n in jj select Convert.ToDouble(n)).ToArray();
                                alco = Convert.ToDouble(origin[1]);
                                pageHeight = Convert.ToDouble(origin[2]);
                                marginLeft = origin[3];
                                marginTop = origin[4];
                                marginRight = origin[5];
                                marginBottom = origin[6];
                                location = PageSem[0]["Location"].ToString().Split(';');
                                sizes = PageSem[0]["Sizes"].ToString().Split(';');
                                valuesplit = PageSem[0]["Value"].ToString().Split(';');
                                String[] borderspilt = PageSem[0]["Border"].ToString().Split(';');
                                borderd = borderspilt[0];
                                BorderValue = "";
                                if (borderspilt.Length > 1)
                                    for (int i = 1; i < borderspilt.Length; i++)
                                    {
                                        if (borderspilt[i] != "")
                                            BorderValue = borderspilt[i];
                                    }
                            }
                        }
                    }
                    // "None" clears the border and "Default" uses the value held in DefaultBorderName. Any
                    // other text is used directly as the border style. An empty style, when no row
                    // was found, is copied through as it is.
                    if (borderd != "None" && borderd != "Default")
                    {
                        PageBorderName = borderd;
                    }
                    else
                        if (borderd == "None")
                            PageBorderName = "";
                        else
                            if (borderd == "Default")
                                PageBorderName = DefaultBorderName;

                    // Inserts one blank page when the parity is wrong for the current setting.
                    // akwn 1 rejects even pages and akwn 2 rejects odd ones, so akwn 1 with
                    // PageNumber 4 takes this path, while PageNumber 5 prints normally.
                    if (akwn > 0 && GlobalState.PrintOption == 1)
                    {
                        // Only a page whose parity conflicts with akwn is replaced. Otherwise the
                        // normal drawing below runs.
                        if (((akwn == 1) && (PageNumber % 2 == 0)) || ((akwn == 2) && (PageNumber % 2 != 0)))
                        {
                            // An optional design for the blank page. Without it, the page is only
                            // recorded in PageLabels.
                            DataRow[] Semantic = dt.Select("PageType='Blank'");

                            if (Semantic.Length == 0)
                            {
                                // The Contains check ensures each page number is added to
                                // PageLabels only once, with an empty text.
                                if (!PageLabels.Contains(PageNumber))
                                {
                                    PageLabels.Add(PageNumber, "");
                                }
                            }
                            else
                            {
                                // The Blank row is parsed with the same rules as the other layouts
                                // and overwrites the geometry and border set for the originally
                                // chosen row.
                                LoadPageSetup(PaperName, "Blank");
                                // Needs the same seven-entry PageSize as the other rows.
                                String[] KK = Semantic[0]["PageSize"].ToString().Split(';');
                                Double[] Origin = (from n in KK select Convert.ToDouble(n)).ToArray();
                                alco = Convert.ToDouble(Origin[1]);
                                pageHeight = Convert.ToDouble(Origin[2]);
                                marginLeft = Origin[3];
                                marginTop = Origin[4];
                                marginRight = Origin[5];
                                marginBottom = Origin[6];
                                location = Semantic[0]["Location"].ToString().Split(';');
                                sizes = Semantic[0]["Sizes"].ToString().Split(';');
                                // A local list, so valuesplit of the regular layout is left
                                // untouched. Because of the return below, that layout is never
                                // drawn on this call.
                                String[] values = Semantic[0]["Value"].ToString().Split(';');
                                String[] borderspilt = Semantic[0]["Border"].ToString().Split(';');
                                // The Blank row's border replaces the one resolved above, with the
                                // same None and Default rules.
                                borderd = borderspilt[0];
                                BorderValue = "";
                                if (borderspilt.Length > 1)
                                    for (int i = 1; i < borderspilt.Length; i++)
                                    {
                                        if (borderspilt[i] != "")
                                            BorderValue = borderspilt[i];
                                    }
                                if (borderd != "None" && borderd != "Default")
                                {
                                    PageBorderName = borderd;
                                }
                                else
                                    if (borderd == "None")
                                        PageBorderName = "";
                                    else
                                        if (borderd == "Default")
                                            PageBorderName = DefaultBorderName;
                                // The heading offsets start at zero for each design. An offset set
                                // by a MoveHeading entry is in effect only for the PrintElement
                                // calls that come after it.
                                moveHeadingX = 0; moveHeadingY = 0;
                                for (int i = 0; i < values.Length; i++)
                                {
                                    // Reset for every entry, so only a bracketed entry passes a
                                    // non-zero RepeatCount to PrintElement.
                                    RepeatCount = 0;
                                    // For Image and Text entries, a name like "Text[3]" stores the
                                    // base name in ElementName and the number in ElementIndex. The second field
                                    // of the value must be an integer, which goes into ImageStretch. The
                                    // closing ']' is assumed to be the last character of the name.
                                    if (values[i].Split(',')[0].StartsWith("Image") || values[i].Split(',')[0].StartsWith("Text"))
                                    {
                                        if (values[i].Split(',')[0].Contains("["))
                                        {
                                            String[] k = values[i].Split(',')[0].Split('[');
                                            ElementName = k[0];
                                            ElementIndex = Convert.ToInt32(k[1].Substring(0, k[1].Length - 1));
                                        }
                                        else
                                        {
                                            ElementName = values[i].Split(',')[0];
                                            ElementIndex = 0;
                                        }
                                        ImageStretch = Convert.ToInt32(values[i].Split(',')[1]);
                                    }
                                    // A bracketed name has its count removed before drawing.
                                    // "Text[3],1,Bold" gives RepeatCount 3 and is rewritten to
                                    // "Text,1,Bold". For an Image or Text entry the same 3 also
                                    // went into ElementIndex above.
                                    if (values[i].Split(',')[0].Contains("["))
                                    {
                                        String[] k = values[i].Split(',')[0].Split('[');
                                        String Norm = "";
                                        String[] Otr = values[i].Split(',');
                                        Otr[0] = k[0];
                                        // The bracket text minus its last character must be an
                                        // integer. "Text[x]" or a missing ']' makes this throw.
                                        RepeatCount = Convert.ToInt32(k[1].Substring(0, k[1].Length - 1));
                                        for (byte j = 0; j < Otr.Length; j++)
                                        {
                                            Norm = Norm + Otr[j] + ",";
                                        }
                                        // Drops the trailing comma left by the join loop, so the
                                        // rebuilt entry has the same fields as before, minus the
                                        // bracket.
                                        Norm = Norm.Substring(0, Norm.Length - 1);
                                        values[i] = Norm;
                                    }
                                    // For a MoveHeading entry, its Location entry must be "x,y".
                                    // For example, "15,-10" sets moveHeadingX 15 and moveHeadingY
                                    // -10.
                                    if (values[i].Split(',')[0].StartsWith("MoveHeading"))
                                    {
                                        String[] MP = location[i].Split(',');
                                        moveHeadingX = Convert.ToDouble(MP[0]);
                                        moveHeadingY = Convert.ToDouble(MP[1]);
                                    }
                                    // A MoveHeading entry only sets offsets and is not passed to
                                    // PrintElement.
                                    if (!values[i].Split(',')[0].StartsWith("MoveHeading"))
                                        PrintElement(values[i], location[i], sizes[i]);
                                }
                            }
                            // The blank page takes the current number, so the counter moves past
                            // it before AddCurrentPage and StartPage run for the next page.
                            PageNumber++;
                            AddCurrentPage();
                            // Cleared so the blank insertion happens once per setting of akwn.
                            akwn = 0;
                            // The return skips the regular layout's drawing for the page number
                            // that was replaced by the blank.
                            StartPage();
                            return;
                        }
                    }
                    // This is the normal path: it draws every element of the chosen layout with
                    // the same name parsing and MoveHeading handling as the Blank design above. If
                    // no layout row matched, valuesplit is null and nothing is drawn.
                    moveHeadingX = 0; moveHeadingY = 0;
                    // The null check covers the case where no layout row matched: location, sizes
                    // and valuesplit were never assigned.
                    for (int i = 0; valuesplit != null && i < valuesplit.Length; i++)
                    {
                        RepeatCount = 0;
                        // StartsWith also matches longer names such as "TextBox", which then parse
                        // their second field as ImageStretch too. Any entry with fewer than two
                        // fields makes that parse throw.
                        if (valuesplit[i].Split(',')[0].StartsWith("Image") || valuesplit[i].Split(',')[0].StartsWith("Text"))
                        {
                            if (valuesplit[i].Split(',')[0].Contains("["))
                            {
                                String[] k = valuesplit[i].Split(',')[0].Split('[');
                                ElementName = k[0];
                                ElementIndex = Convert.ToInt32(k[1].Substring(0, k[1].Length - 1));
                            }
                            else
                            {
                                ElementName = valuesplit[i].Split(',')[0];
                                ElementIndex = 0;
                            }
                            ImageStretch = Convert.ToInt32(valuesplit[i].Split(',')[1]);
                        }
                        // Same bracket removal as in the Blank design: "Image[2],0" becomes
                        // "Image,0" with RepeatCount 2. The rewritten text is stored back into
                        // valuesplit.
                        if (valuesplit[i].Split(',')[0].Contains("["))
                        {
                            String[] k = valuesplit[i].Split(',')[0].Split('[');
                            String Norm = "";
                            String[] Otr = valuesplit[i].Split(',');
                            Otr[0] = k[0];
                            RepeatCount = Convert.ToInt32(k[1].Substring(0, k[1].Length - 1));
                            for (byte j = 0; j < Otr.Length; j++)
                            {
                                Norm = Norm + Otr[j] + ",";
                            }
                            Norm = Norm.Substring(0, Norm.Length - 1);
                            valuesplit[i] = Norm;

                        }
                        // The Location entry at the same index must hold two numbers separated by
                        // a comma.
                        if (valuesplit[i].Split(',')[0].StartsWith("MoveHeading"))
                        {
                            String[] MP = location[i].Split(',');
                            moveHeadingX = Convert.ToDouble(MP[0]);
                            moveHeadingY = Convert.ToDouble(MP[1]);
                        }
                        // Each non-MoveHeading entry is drawn with its Location and Sizes entry at
                        // the same index, using the ElementName, ElementIndex, ImageStretch,
                        // RepeatCount and offset values set so far.
                        if (!valuesplit[i].Split(',')[0].StartsWith("MoveHeading"))
                            PrintElement(valuesplit[i], location[i], sizes[i]);
                    }
                }
            }
            catch (Exception e)
            {
                // The message shows the exception text and the name of this method. Fields already
                // set before the failure keep their values, and the remaining elements of the page
                // are not drawn.
                MessageBox.Show(e.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        #endregion
        #endregion
    }
}
