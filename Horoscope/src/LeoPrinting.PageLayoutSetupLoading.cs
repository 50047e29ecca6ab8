/*
 * Reads the saved page design for the current paper from PageDesign_SetUpMaster and applies it to
 * the page numbered PageNumber. LoadPageLayout picks one row: a "PageNo-n" row for that exact
 * page, else an Even or Odd row by parity, else an All row. For each chosen row it first calls
 * LoadPageSetup2, which reads the same PageSize text into a second set of fields and derives
 * ColumnGap2 and PrintableHeight. It then splits the row's Location, Sizes, Value and Border texts
 * on ';' into parallel lists and passes each Value entry to PrintElement with the Location and
 * Sizes entries at the same index. When akwn and GlobalState.PrintOption call for it, a Blank page
 * is emitted, the page is finished and a new one started, and the method returns before the normal
 * elements are printed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Printing;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using DallaRa;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>

    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Does nothing when the paper has no rows at all. There is no catch here, so any malformed
        /// field throws out to the caller. Examples are a PageType without '-', a PageSize with
        /// fewer than seven parts, or non-numeric text.
        /// </summary>
        private void LoadPageLayout()
        {
            DataTable pageNoData;
            double[] getSize;
            string pgBorder = "";
            // Location, Sizes and Values must stay index-aligned, because entry i of each
            // describes one element. They stay null until a row is chosen, which is why the final
            // loop checks Values for null.
            string[] Location = null, Sizes = null, Values = null, border = null;

            // Single quotes in PaperName are doubled, so a name with an apostrophe stays one SQL
            // string literal. A null PaperName is searched as "".
            string sPageNoQue = "Select * from PageDesign_SetUpMaster where PaperName='" + (PaperName ?? "").Replace("'", "''") + "' order by PageType DESC";

            pageNoData = new DataTable();
            pageNoData = DBModule.GetDataTable(sPageNoQue, "LeoMaster", true);
            // blank turns true once a PageNo row matched PageNumber. While it is false, control
            // falls through to the Even/Odd/All choice below.
            bool blank = false;


            if (pageNoData.Rows.Count > 0)
            {
                // DataTable.Select filters the rows already loaded, so no second query is made.
                // Any PageType starting with "PageNo" is taken.
                DataRow[] dr = pageNoData.Select("PageType like 'PageNo%'");

                if (dr.Length > 0)
                {
                    blank = false;
                    // LoadPageSetup2 runs only for the PageNo row that matches, so the fields it
                    // sets and the local layout arrays hold the values of the same row.
                    for (int x = 0; x < dr.Length; x++)
                    {
                        string pageType = dr[x]["PageType"].ToString();
                        string[] tempType;
                        // PageType must have the form "PageNo-<n>". "PageNo-4" splits to
                        // ["PageNo","4"] and matches when PageNumber is 4. A value with no '-'
                        // throws IndexOutOfRangeException, and a non-integer part throws
                        // FormatException.
                        tempType = pageType.Split('-');
                        if (Convert.ToInt32(tempType[1]) == PageNumber)
                        {
                            // The loop does not stop at the first match. If two PageNo rows name
                            // the same page, LoadPageSetup2 runs for both and the later row's
                            // values are the ones left.
                            LoadPageSetup2(PaperName, dr[x]["PageType"].ToString());
                            // PageSize needs at least seven ';' parts, all numeric in the current
                            // culture, since index 0 is parsed too but not used here. For example,
                            // "0;1100;850;40;30;40;50" gives pageHeight 1100, alco 850, and
                            // margins left 40, top 30, right 40 and bottom 50.
                            getSize = dr[x]["PageSize"].ToString().Split(';').Select(n => Convert.ToDouble(n)).ToArray();
                            alco = Convert.ToDouble(getSize[2]);
                            pageHeight = Convert.ToDouble(getSize[1]);

                            marginLeft = Convert.ToDouble(getSize[3]);
                            marginTop = Convert.ToDouble(getSize[4]);
                            marginRight = Convert.ToDouble(getSize[5]);
                            marginBottom = Convert.ToDouble(getSize[6]);

                            Location = dr[x]["Location"].ToString().Split(';');
                            Sizes = dr[x]["Sizes"].ToString().Split(';');
                            Values = dr[x]["Value"].ToString().Split(';');
                            border = dr[x]["Border"].ToString().Split(';');
                            // The first Border part is the border choice. BorderValue ends as the
                            // last non-empty part after it: "Default;;Thin;" gives pgBorder
                            // "Default" and BorderValue "Thin". A Border with one part leaves
                            // BorderValue as "".
                            pgBorder = border[0];
                            BorderValue = "";
                            if (border.Length > 1)
                            {
                                for (int y = 1; y < border.Length; y++)
                                {
                                    if (border[y] != "")
                                        BorderValue = border[y];
                                }
                            }
                            blank = true;
                        }
                    }
                    // The fallback when no PageNo row matched works by parity. Even pages (2, 4,
                    // …) try an Even row and then All, and odd pages try Odd and then All. Only
                    // the first row returned by each Select is used. If none exists, no setup is
                    // loaded and Values stays null.
                    if (blank == false)
                    {
                        if (PageNumber % 2 == 0)
                        {
                            dr = pageNoData.Select("PageType='Even'");
                            if (dr.Length > 0)
                            {
                                LoadPageSetup2(PaperName, dr[0]["PageType"].ToString());
                                double[] psSz = dr[0]["PageSize"].ToString().Split(';').Select(n => Convert.ToDouble(n)).ToArray();
                                alco = Convert.ToDouble(psSz[2]);
                                pageHeight = Convert.ToDouble(psSz[1]);
                                marginLeft = Convert.ToDouble(psSz[3]);
                                marginTop = Convert.ToDouble(psSz[4]);
                                marginRight = Convert.ToDouble(psSz[5]);
                                marginBottom = Convert.ToDouble(psSz[6]);

                                Location = dr[0]["Location"].ToString().Split(';');
                                Sizes = dr[0]["Sizes"].ToString().Split(';');
                                Values = dr[0]["Value"].ToString().Split(';');
                                border = dr[0]["Border"].ToString().Split(';');
                                pgBorder = border[0];
                                BorderValue = "";
                                if (border.Length > 1)
                                {
                                    for (int y = 1; y < border.Length; y++)
                                    {
                                        if (border[y] != "")
                                            BorderValue = border[y];
                                    }
                                }
                            }
                            else
                            {
                                dr = pageNoData.Select("PageType='All'");
                                if (dr.Length > 0)
                                {
                                    LoadPageSetup2(PaperName, dr[0]["PageType"].ToString());
                                    double[] psSz = dr[0]["PageSize"].ToString().Split(';').Select(n => Convert.ToDouble(n)).ToArray();
                                    alco = Convert.ToDouble(psSz[2]);
                                    pageHeight = Convert.ToDouble(psSz[1]);
                                    marginLeft = Convert.ToDouble(psSz[3]);
                                    marginTop = Convert.ToDouble(psSz[4]);
                                    marginRight = Convert.ToDouble(psSz[5]);
                                    marginBottom = Convert.ToDouble(psSz[6]);

                                    Location = dr[0]["Location"].ToString().Split(';');
                                    Sizes = dr[0]["Sizes"].ToString().Split(';');
                                    Values = dr[0]["Value"].ToString().Split(';');
                                    border = dr[0]["Border"].ToString().Split(';');
                                    pgBorder = border[0];
                                    BorderValue = "";
                                    if (border.Length > 1)
                                    {
                                        for (int y = 1; y < border.Length; y++)
                                        {
                                            if (border[y] != "")
                                                BorderValue = border[y];
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            dr = pageNoData.Select("PageType='Odd'");
                            if (dr.Length > 0)
                            {
                                LoadPageSetup2(PaperName, dr[0]["PageType"].ToString());
                                double[] psSz = dr[0]["PageSize"].ToString().Split(';').Select(n => Convert.ToDouble(n)).ToArray();
                                alco = Convert.ToDouble(psSz[2]);
                                pageHeight = Convert.ToDouble(psSz[1]);
                                marginLeft = Convert.ToDouble(psSz[3]);
                                marginTop = Convert.ToDouble(psSz[4]);
                                marginRight = Convert.ToDouble(psSz[5]);
                                marginBottom = Convert.ToDouble(psSz[6]);

                                Location = dr[0]["Location"].ToString().Split(';');
                                Sizes = dr[0]["Sizes"].ToString().Split(';');
                                Values = dr[0]["Value"].ToString().Split(';');
                                border = dr[0]["Border"].ToString().Split(';');
                                pgBorder = border[0];
                                BorderValue = "";

                                if (border.Length > 1)
                                {
                                    for (int y = 1; y < border.Length; y++)
                                    {
                                        if (border[y] != "")
                                            BorderValue = border[y];
                                    }
                                }
                            }
                            else
                            {
                                dr = pageNoData.Select("PageType='All'");
                                if (dr.Length > 0)
                                {
                                    LoadPageSetup2(PaperName, dr[0]["PageType"].ToString());
                                    double[] psSz = dr[0]["PageSize"].ToString().Split(';').Select(n => Convert.ToDouble(n)).ToArray();
                                    alco = Convert.ToDouble(psSz[2]);
                                    pageHeight = Convert.ToDouble(psSz[1]);
                                    marginLeft = Convert.ToDouble(psSz[3]);
                                    marginTop = Convert.ToDouble(psSz[4]);
                                    marginRight = Convert.ToDouble(psSz[5]);
                                    marginBottom = Convert.ToDouble(psSz[6]);

                                    Location = dr[0]["Location"].ToString().Split(';');
                                    Sizes = dr[0]["Sizes"].ToString().Split(';');
                                    Values = dr[0]["Value"].ToString().Split(';');
                                    border = dr[0]["Border"].ToString().Split(';');
                                    pgBorder = border[0];
                                    BorderValue = "";
                                    if (border.Length > 1)
                                    {
                                        for (int y = 1; y < border.Length; y++)
                                        {
                                            if (border[y] != "")
                                                BorderValue = border[y];
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                else
                {
                    // The parity fallback is repeated here for papers that have no PageNo rows at
                    // all. It uses the same Even/Odd then All order and the same field parsing.
                    if (PageNumber % 2 == 0)
                    {
                        dr = pageNoData.Select("PageType='Even'");
                        if (dr.Length > 0)
                        {
                            LoadPageSetup2(PaperName, dr[0]["PageType"].ToString());
                            double[] psSz = dr[0]["PageSize"].ToString().Split(';').Select(n => Convert.ToDouble(n)).ToArray();
                            alco = Convert.ToDouble(psSz[2]);
                            pageHeight = Convert.ToDouble(psSz[1]);
                            marginLeft = Convert.ToDouble(psSz[3]);
                            marginTop = Convert.ToDouble(psSz[4]);
                            marginRight = Convert.ToDouble(psSz[5]);
                            marginBottom = Convert.ToDouble(psSz[6]);

                            Location = dr[0]["Location"].ToString().Split(';');
                            Sizes = dr[0]["Sizes"].ToString().Split(';');
                            Values = dr[0]["Value"].ToString().Split(';');
                            border = dr[0]["Border"].ToString().Split(';');
                            pgBorder = border[0];
                            BorderValue = "";
                            if (border.Length > 1)
                            {
                                for (int y = 1; y < border.Length; y++)
                                {
                                    if (border[y] != "")
                                        BorderValue = border[y];
                                }
                            }
                        }
                        else
                        {
                            dr = pageNoData.Select("PageType='All'");
                            if (dr.Length > 0)
                            {
                                LoadPageSetup2(PaperName, dr[0]["PageType"].ToString());
                                double[] psSz = dr[0]["PageSize"].ToString().Split(';').Select(n => Convert.ToDouble(n)).ToArray();
                                alco = Convert.ToDouble(psSz[2]);
                                pageHeight = Convert.ToDouble(psSz[1]);
                                marginLeft = Convert.ToDouble(psSz[3]);
                                marginTop = Convert.ToDouble(psSz[4]);
                                marginRight = Convert.ToDouble(psSz[5]);
                                marginBottom = Convert.ToDouble(psSz[6]);

                                Location = dr[0]["Location"].ToString().Split(';');
                                Sizes = dr[0]["Sizes"].ToString().Split(';');
                                Values = dr[0]["Value"].ToString().Split(';');
                                border = dr[0]["Border"].ToString().Split(';');
                                pgBorder = border[0];
                                BorderValue = "";
                                if (border.Length > 1)
                                {
                                    for (int y = 1; y < border.Length; y++)
                                    {
                                        if (border[y] != "")
                                            BorderValue = border[y];
                                    }
                                }
                            }
                        }
                    }
                    else if (PageNumber % 2 != 0)
                    {
                        dr = pageNoData.Select("PageType='Odd'");
                        if (dr.Length > 0)
                        {
                            LoadPageSetup2(PaperName, dr[0]["PageType"].ToString());
                            double[] psSz = dr[0]["PageSize"].ToString().Split(';').Select(n => Convert.ToDouble(n)).ToArray();
                            alco = Convert.ToDouble(psSz[2]);
                            pageHeight = Convert.ToDouble(psSz[1]);
                            marginLeft = Convert.ToDouble(psSz[3]);
                            marginTop = Convert.ToDouble(psSz[4]);
                            marginRight = Convert.ToDouble(psSz[5]);
                            marginBottom = Convert.ToDouble(psSz[6]);

                            Location = dr[0]["Location"].ToString().Split(';');
                            Sizes = dr[0]["Sizes"].ToString().Split(';');
                            Values = dr[0]["Value"].ToString().Split(';');
                            border = dr[0]["Border"].ToString().Split(';');
                            pgBorder = border[0];
                            BorderValue = "";
                            if (border.Length > 1)
                            {
                                for (int y = 1; y < border.Length; y++)
                                {
                                    if (border[y] != "")
                                        BorderValue = border[y];
                                }
                            }
                        }
                        else
                        {
                            dr = pageNoData.Select("PageType='All'");
                            if (dr.Length > 0)
                            {
                                LoadPageSetup2(PaperName, dr[0]["PageType"].ToString());
                                double[] psSz = dr[0]["PageSize"].ToString().Split(';').Select(n => Convert.ToDouble(n)).ToArray();
                                alco = Convert.ToDouble(psSz[2]);
                                pageHeight = Convert.ToDouble(psSz[1]);
                                marginLeft = Convert.ToDouble(psSz[3]);
                                marginTop = Convert.ToDouble(psSz[4]);
                                marginRight = Convert.ToDouble(psSz[5]);
                                marginBottom = Convert.ToDouble(psSz[6]);

                                Location = dr[0]["Location"].ToString().Split(';');
                                Sizes = dr[0]["Sizes"].ToString().Split(';');
                                Values = dr[0]["Value"].ToString().Split(';');
                                border = dr[0]["Border"].ToString().Split(';');
                                pgBorder = border[0];
                                BorderValue = "";
                                if (border.Length > 1)
                                {
                                    for (int y = 1; y < border.Length; y++)
                                    {
                                        if (border[y] != "")
                                            BorderValue = border[y];
                                    }
                                }
                            }
                        }
                    }
                }

                // "None" clears the border, "Default" takes DefaultBorderName, and any other text is used as
                // given. A paper with no matching row leaves pgBorder as "", which falls into the
                // first branch and also sets PageBorderName to "".
                if (pgBorder != "None" && pgBorder != "Default")
                {
                    PageBorderName = pgBorder;
                }
                else if (pgBorder == "None")
                {
                    PageBorderName = "";
                }
                else if (pgBorder == "Default")
                {
                    PageBorderName = DefaultBorderName;

                }
                // A blank page is inserted when akwn is 1 and PageNumber is even, or when akwn is
                // 2 and PageNumber is odd. For example, with akwn 1, page 4 takes this path while
                // page 5 gets its normal layout. The check runs after the border has been set from
                // the layout chosen above.
                if (akwn > 0 && GlobalState.PrintOption == 1)
                {
                    if ((akwn == 1 && PageNumber % 2 == 0) || (akwn == 2 && PageNumber % 2 != 0))
                    {
                        // Without a Blank row, the only thing recorded for the page is an empty
                        // PageLabels entry. It is added only when PageLabels does not already
                        // contain PageNumber.
                        DataRow[] dataRows = pageNoData.Select("PageType='Blank'");
                        if (dataRows.Length == 0)
                        {
                            if (!PageLabels.Contains(PageNumber))
                                PageLabels.Add(PageNumber, "");
                        }
                        else
                        {
                            // The Blank row is loaded with the same PageSize, Location, Sizes,
                            // Value and Border rules as the other rows. Its elements are printed
                            // with the same entry handling as the main loop at the end of the
                            // method.
                            LoadPageSetup2(PaperName, "Blank");
                            getSize = dataRows[0]["PageSize"].ToString().Split(';').Select(n => Convert.ToDouble(n)).ToArray();
                            alco = Convert.ToDouble(getSize[2]);
                            pageHeight = Convert.ToDouble(getSize[1]);
                            marginLeft = Convert.ToDouble(getSize[3]);
                            marginTop = Convert.ToDouble(getSize[4]);
                            marginRight = Convert.ToDouble(getSize[5]);
                            marginBottom = Convert.ToDouble(getSize[6]);

                            Location = dataRows[0]["Location"].ToString().Split(';');
                            Sizes = dataRows[0]["Sizes"].ToString().Split(';');
                            Values = dataRows[0]["Value"].ToString().Split(';');
                            border = dataRows[0]["Border"].ToString().Split(';');
                            pgBorder = border[0];
                            BorderValue = "";
                            if (border.Length > 1)
                            {
                                for (int y = 1; y < border.Length; y++)
                                {
                                    if (border[y] != "")
                                        BorderValue = border[y];
                                }
                            }

                            if (pgBorder != "None" && pgBorder != "Default")
                            {
                                PageBorderName = pgBorder;
                            }
                            else if (pgBorder == "None")
                            {
                                PageBorderName = "";
                            }
                            else if (pgBorder == "Default")
                            {
                                PageBorderName = DefaultBorderName;
                            }
                            // The offsets are reset before the Blank entries are walked. Because
                            // these are fields, a MoveHeading from an earlier page would otherwise
                            // still apply to entries that come before any MoveHeading here.
                            moveHeadingX = 0; moveHeadingY = 0;

                            for (int y = 0; y < Values.Length; y++)
                            {
                                RepeatCount = 0;
                                // Image and Text elements also set ElementName, ElementIndex and ImageStretch. For
                                // example, "Text[3],12" gives ElementName "Text", ElementIndex 3 and ImageStretch 12. An
                                // entry without brackets gives ElementIndex 0. The second comma field must
                                // be an integer.
                                if (Values[y].Split(',')[0].StartsWith("Image") || Values[y].Split(',')[0].StartsWith("Text"))
                                {
                                    if (Values[y].Split(',')[0].Contains("["))
                                    {
                                        string[] getSubF = Values[y].Split(',')[0].Split('[');
                                        ElementName = getSubF[0];
                                        ElementIndex = Convert.ToInt32(getSubF[1].Substring(0, getSubF[1].Length - 1));
                                    }
                                    else
                                    {
                                        ElementName = Values[y].Split(',')[0];
                                        ElementIndex = 0;
                                    }
                                    ImageStretch = Convert.ToInt32(Values[y].Split(',')[1]);
                                }

                                // An entry with brackets has its index stripped and stored as
                                // RepeatCount, for example "Text[3],12" becomes "Text,12" with
                                // RepeatCount 3. This applies to any element name, not only Image
                                // or Text.
                                if (Values[y].Split(',')[0].Contains("["))
                                {
                                    string[] getSubF = Values[y].Split(',')[0].Split('[');
                                    string sampFolder = "";
                                    string[] valSep = Values[y].Split(',');
                                    valSep[0] = getSubF[0];
                                    RepeatCount = Convert.ToInt32(getSubF[1].Substring(0, getSubF[1].Length - 1));
                                    for (int z = 0; z < valSep.Length; z++)
                                    {
                                        sampFolder += valSep[z] + ",";
                                    }
                                    sampFolder = sampFolder.Substring(0, sampFolder.Length - 1);
                                    Values[y] = sampFolder;
                                }

                                if (Values[y].Split(',')[0].StartsWith("MoveHeading"))
                                {
                                    string[] locByte = Location[y].Split(',');
                                    moveHeadingX = Convert.ToDouble(locByte[0]);
                                    moveHeadingY = Convert.ToDouble(locByte[1]);
                                }

                                if (!Values[y].Split(',')[0].StartsWith("MoveHeading"))
                                {
                                    PrintElement(Values[y], Location[y], Sizes[y]);
                                }
                            }
                        }
                        // PageNumber is advanced before AddCurrentPage and InitializePage run, so
                        // both see the next number. akwn is reset, so the next call takes the
                        // normal path. The return skips the final loop, so the layout chosen above
                        // for the old PageNumber is not printed in this call.
                        PageNumber += 1;

                        AddCurrentPage();
                        akwn = 0;
                        InitializePage();
                        return;

                    }
                }

                // The offsets are reset to 0, so elements listed before any MoveHeading entry are
                // printed while moveHeadingX and moveHeadingY are 0. Offsets set on a previous
                // page do not carry over.
                moveHeadingX = 0;
                moveHeadingY = 0;
                // Values is null when no row was chosen, and then nothing is printed. Location and
                // Sizes must have at least as many ';' parts as Values, or indexing them throws.
                for (int i = 0; Values != null && i < Values.Length; i++)
                {
                    RepeatCount = 0;
                    // Image and Text entries set ElementName, ElementIndex and ImageStretch before
                    // printing. "Image[2],1" gives ElementName "Image", ElementIndex 2 and
                    // ImageStretch 1. Without brackets the index is 0, and the second comma field
                    // must be an integer.
                    if (Values[i].Split(',')[0].StartsWith("Image") || Values[i].Split(',')[0].StartsWith("Text"))
                    {
                        if (Values[i].Split(',')[0].Contains("["))
                        {
                            string[] getSubF = Values[i].Split(',')[0].Split('[');
                            ElementName = getSubF[0];
                            ElementIndex = Convert.ToInt32(getSubF[1].Substring(0, getSubF[1].Length - 1));
                        }
                        else
                        {
                            ElementName = Values[i].Split(',')[0];
                            ElementIndex = 0;
                        }
                        ImageStretch = Convert.ToInt32(Values[i].Split(',')[1]);
                    }

                    // The bracket suffix is removed from the first field and its number becomes
                    // RepeatCount. Substring drops the last character, expected to be ']'. The
                    // fields are rejoined with ',', so "Text[3],12,x" is written back into Values
                    // as "Text,12,x" with RepeatCount 3. Entries without brackets keep RepeatCount
                    // 0 from the reset above.
                    if (Values[i].Split(',')[0].Contains("["))
                    {
                        string[] getSubF = Values[i].Split(',')[0].Split('[');
                        string sampFolder = "";
                        string[] valSep = Values[i].Split(',');
                        valSep[0] = getSubF[0];
                        RepeatCount = Convert.ToInt32(getSubF[1].Substring(0, getSubF[1].Length - 1));
                        for (int z = 0; z < valSep.Length; z++)
                        {
                            sampFolder += valSep[z] + ",";
                        }
                        sampFolder = sampFolder.Substring(0, sampFolder.Length - 1);
                        Values[i] = sampFolder;
                    }

                    // A MoveHeading entry is not printed. Its Location must be "x,y" with two
                    // numbers, and it sets moveHeadingX and moveHeadingY for the entries after it
                    // in Values. Entries before it were already passed to PrintElement while the
                    // earlier values were in place, so the order of entries in the Value text
                    // matters.
                    if (Values[i].Split(',')[0].StartsWith("MoveHeading"))
                    {
                        string[] locByte = Location[i].Split(',');
                        moveHeadingX = Convert.ToDouble(locByte[0]);
                        moveHeadingY = Convert.ToDouble(locByte[1]);
                    }

                    if (!Values[i].Split(',')[0].StartsWith("MoveHeading"))
                    {
                        // Each element gets its rewritten Value entry plus the Location and Sizes
                        // text at the same index. Those entries stay as raw comma-separated
                        // strings for PrintElement to read.
                        PrintElement(Values[i], Location[i], Sizes[i]);
                    }

                }
            }
        }
        /// <summary>
        /// Re-reads the PageSize text for a paper and page type and maps its parts to page setup
        /// fields by position. It then derives ColumnGap2 and PrintableHeight and copies the
        /// default offsets. It uses the same PageSize parts that LoadPageLayout reads: index 1
        /// there becomes pageHeight and here akve, index 2 is alco and PageWidth, and indexes 3 to
        /// 6 are the margins and MarginLeft, ActiveOffsetY, LeftMargin and FooterBandHeight.
        /// </summary>
        private void LoadPageSetup2(string pname, string ptype)
        {
            try
            {
                string[] getData;

                // Both names are compared with LIKE, so any % or _ inside a stored name acts as a
                // wildcard. Single quotes are doubled to keep each name one string literal.
                string str3 = "Select distinct PageSize from PageDesign_SetUpMaster "
                    + "where PaperName like '" + (pname ?? "").Replace("'", "''") + "' and PageType like '" + (ptype ?? "").Replace("'", "''") + "'";
                // If the scalar call returns null, ToString throws, and the catch below reports it
                // before PaperName is changed.
                string res = DBModule.GetExecuteScalar(str3, "LeoMaster", true).ToString();
                PaperName = pname;

                getData = res.Split(';');

                // k starts at 1, so part 0 is ignored, and parts past index 6 are ignored too.
                // With fewer parts, the fields for the missing positions keep their previous
                // values. For example, "0;1100;850;40;30;40;50" gives akve 1100, PageWidth 850,
                // MarginLeft 40, ActiveOffsetY 30, LeftMargin 40 and FooterBandHeight 50.
                for (int k = 1; k < getData.Length; k++)
                {
                    switch (k)
                    {
                        case 1:
                            akve = Convert.ToSingle(getData[k]);
                            break;
                        case 2:
                            PageWidth = Convert.ToSingle(getData[k]);
                            break;
                        case 3:
                            MarginLeft = Convert.ToSingle(getData[k]);
                            break;
                        case 4:
                            ActiveOffsetY = Convert.ToSingle(getData[k]);
                            break;
                        case 5:
                            LeftMargin = Convert.ToSingle(getData[k]);
                            break;
                        case 6:
                            FooterBandHeight = Convert.ToSingle(getData[k]);
                            break;
                    }
                }

                // With the example above, ColumnGap2 is 850 − (40 + 30) = 780. PrintableHeight is
                // 1100 − (40 + 50) = 1010 when ColumnGap, BlockHeight, FooterHeight and
                // BindingWidth are all 0. Those four are read as they stand at this call and are
                // not set here.
                ColumnGap2 = Convert.ToSingle(PageWidth - (MarginLeft + ActiveOffsetY));
                PrintableHeight = Convert.ToSingle(akve - (LeftMargin + FooterBandHeight + ColumnGap + BlockHeight + FooterHeight + BindingWidth));

                // The default offsets are taken from PageSize parts 3 and 4 through MarginLeft and
                // ActiveOffsetY. A PageSize with fewer parts leaves them at the values from an
                // earlier row.
                DefaultOffsetX = MarginLeft;
                DefaultOffsetY = ActiveOffsetY;
            }
            catch (Exception e)
            {
                // Any failure, such as a null result or a non-numeric part in the current culture,
                // shows e.Message with a fixed suffix. Fields assigned before the failure keep
                // their new values, while the later assignments and derived values are skipped.
                // LoadPageLayout then carries on with its own parsing.
                MessageBox.Show(e.Message + " SetPageSetupControls()");
            }
        }

    }
}
