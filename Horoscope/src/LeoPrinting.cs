/*
 * Builds the paged print preview for a comma-separated list of package names. Each package is
 * looked up in ModelMaster to get a semicolon list of page names and start pages. Each page name
 * is resolved to a PageMaster row for the current language group, and every screen entry in that
 * row is drawn through PrintChartPage between StartPage and AddCurrentPage. Position in the output
 * is carried in shared instance fields such as PageNumber, ChartMonth, MonthOffset, MonthOffset2,
 * StartYear and PageLabels, which the drawing helpers read. Pages with printMode 3 temporarily
 * switch the global ActiveSet to a VarshPhal set and restore it from a snapshot. After the main
 * pass the method adds an optional note page, the end pages and an index page, then fills the page
 * selector.
 */
namespace Horoscope
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Controls;

    public sealed partial class LeoPrinting : UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// packageList is split on commas only, with no trimming, so "A, B" looks up " B" with its
        /// leading space. Each name is matched as a LIKE pattern against ModelName. Any exception
        /// raised anywhere in the run is caught at the end and shown in a message box, and the page
        /// selector is then left unfilled.
        /// </summary>
        private void PrintPages(string packageList)
        {
            // These locals are declared outside the try block. tmpClass ends up holding a snapshot
            // of the VarshPhal set taken before a monthly prediction runs. offset is the
            // page-group stride that NextPageNumber computes lazily.
            string[] packages=null;
            string groupName=null;
            DallaRa.SetClass tmpClass=null;
            int offset=0;

            try
            {
                // The table is recreated on every call, so rows from an earlier run do not
                // survive. Its columns hold a page number, an address string and an X/Y/W/H
                // rectangle.
                PrintTable=new DataTable();
                PrintTable.Columns.AddRange(
                    new DataColumn[]
                    {
                        new DataColumn("PageNo",typeof(int)),
                        new DataColumn("Address",typeof(string)),
                        new DataColumn("X",typeof(int)),
                        new DataColumn("Y",typeof(int)),
                        new DataColumn("W",typeof(int)),
                        new DataColumn("H",typeof(int))
                    });
                string strExecSQL="";
                // Each element becomes one ModelMaster query in the outer loop, processed in the
                // order given.
                packages=packageList.Split(new char[] { ',' });
                DataTable tmpDt=new DataTable();
                // Runs before the year checks below, which compare against WorkingSet.DOB.
                LoadSetData();
                groupName="";
                // tmpPck is overwritten from each package's PackageNo before it is read, so the
                // initial 1 is never used in a comparison.
                byte tmpPck=1;
                tmpClass=new DallaRa.SetClass();
                offset=0;
                // pageGroup is the n taken from a "[n]" suffix on a page name and is 0 for
                // unsuffixed pages. It multiplies offset to place a screen within a run of grouped
                // pages.
                int pageGroup=0;
                // PrevVGroup remembers the MonthOffset2 value for which a monthly prediction was
                // last computed. A V screen therefore only triggers a new prediction when the
                // group number changes.
                int PrevVGroup=0;
                // Maps a page number to the package entry name shown beside it in the page
                // selector. The first screen placed on a page claims the label.
                PageLabels=new System.Collections.Hashtable();
                string calcFont="";

                //if the year value specified is junk, substitute current year
                if(Year<WorkingSet.DOB.Year)
                {
                    if(layoutMode!=8)
                        SetYear((short)(DateTime.Now.Year));
                }

                // The same sanity check is applied to the session start. Its month and year seed
                // pgModMonth and ItemCounter for every page below.
                if(GlobalState.SessionStartTime.Year<WorkingSet.DOB.Year)
                    GlobalState.SessionStartTime=DateTime.Now;
                RenderPages();

                // Cleared here and set again when a page entry named "Index…" is met. That flag
                // decides whether the index page pass runs after the main loop.
                IsPrinting=false;
                for(int j=0;j<packages.Length;j++)
                {
                    // DisplayFlag must be at least GlobalState.MinDisplayFlag, which hides models
                    // below the session's display level.
                    strExecSQL="Select [value],[StartPageNo],[PackageNo] from ModelMaster where ModelName like '"+EscapeSqlText(packages[j])+"' and DisplayFlag>="+GlobalState.MinDisplayFlag;
                    DataTable tmpPgInfo=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                    // A package name with no matching model is skipped without any message. When
                    // several rows match, only the first row is used.
                    if(tmpPgInfo.Rows.Count>0)
                    {
                        // Value lists the page names and StartPageNo lists a start page for each
                        // of them. Both are semicolon lists that are read in parallel by index.
                        string tmp=tmpPgInfo.Rows[0]["Value"].ToString();
                        string[] tmpPackage=tmp.Split(new char[] { ';' });
                        string tmp2=tmpPgInfo.Rows[0]["StartPageNo"].ToString();
                        string[] strStartPgs=tmp2.Split(new char[] { ';' });
                        tmpPck=System.Convert.ToByte((tmpPgInfo.Rows[0]["PackageNo"]));
                        // Start pages are discarded and every entry is set to "0" when the two
                        // lists differ in length. Example: Value "A;B;C" with StartPageNo "5;7"
                        // gives three zeros. Value "A" with an empty StartPageNo splits to one
                        // empty string each, so the lengths match, and the second test is what
                        // turns that case into "0".
                        if(strStartPgs.Length!=tmpPackage.Length||(tmpPackage.Length==1&&strStartPgs[0]==""))
                        {
                            strStartPgs=new string[tmpPackage.Length];
                            for(int k=0;k<strStartPgs.Length;k++)
                            {
                                strStartPgs[k]="0";
                            }
                        }
                        // Package type 9 needs the parsed date inputs before any of its pages is
                        // laid out.
                        if(tmpPck==9)
                            ParseInputs();
                        // Each page name resets the per-page counters below, so a page never
                        // inherits PageNumber2 or ExcludePages from the previous page.
                        for(int i=0;i<tmpPackage.Length;i++)
                        {
                            PageNumber2=0;
                            PageLabelPrefix=tmpPackage[i];
                            ExcludePages=0;
                            // An empty start entry can still reach this point when the lists match
                            // in length, for example "3;;5". In that case ExcludePages stays 0.
                            if(strStartPgs[i].Length>0)
                                ExcludePages=System.Convert.ToInt32(strStartPgs[i]);
                            // The month, year and column counters restart from the session start
                            // for every page. An indexed page then shifts ItemCounter and
                            // StartYear by its index.
                            pgModMonth=GlobalState.SessionStartTime.Month;
                            ItemCounter=GlobalState.SessionStartTime.Year;
                            ColumnCounter=1;
                            StartYear=Year;
                            // A page name such as "Yearly[2]" is split at '[' into "Yearly" and
                            // "2]". The closing bracket is dropped, giving PageIndex 2. That makes
                            // ItemCounter the session year plus 2, StartYear equal to Year plus 2
                            // and NextPgSplit 1. MonthOffset2, ChartYear and pageGroup all become
                            // 2.
                            if(tmpPackage[i].Contains("["))
                            {
                                string[] splitPages=tmpPackage[i].Split(new char[] { '[' });
                                // The stored name loses its suffix, so the PageMaster lookups
                                // below use the base name.
                                tmpPackage[i]=splitPages[0];
                                PageIndex=System.Convert.ToInt32((splitPages[1].Substring(0,splitPages[1].Length-1)));
                                ItemCounter=System.Convert.ToInt16(ItemCounter+PageIndex);
                                pgModMonth=GlobalState.SessionStartTime.Month;
                                ColumnCounter=1;

                                // Consecutive indexed entries share the same base key. Once
                                // HasEmptyDate is set for that key, the remaining indexed copies
                                // are skipped. HasEmptyDate is only cleared when an unsuffixed
                                // page is reached.
                                if(CurrentKey==tmpPackage[i]&&HasEmptyDate)
                                    continue;
                                StartYear=System.Convert.ToInt16(Year+PageIndex);
                                NextPgSplit=Convert.ToInt32(PageIndex)-1;
                                MonthOffset2=Convert.ToInt32(PageIndex);
                                ChartYear=Convert.ToInt32(PageIndex);
                                pageGroup=Convert.ToInt32(PageIndex);
                            }
                            else
                            {
                                // An unsuffixed page resets all group state, including offset, so
                                // NextPageNumber recomputes the stride for this page's screens.
                                HasEmptyDate=false;
                                MonthOffset=0;
                                ChartMonth=0;
                                ChartYear=0;
                                MonthOffset2=0;
                                PrevVGroup=0;
                                offset=0;
                                pageGroup=0;
                                PageIndex=0;
                            }
                            // Stored after the suffix has been removed, which lets the skip test
                            // above compare base names.
                            CurrentKey=tmpPackage[i];
                            // The index entry is still printed in the normal way below. This block
                            // only records where it sits: PageIndex2 is the field Offset plus the
                            // current PageNumber. It also records its name so the index page can
                            // be rebuilt after all other pages exist.
                            if(CurrentKey.StartsWith("Index"))
                            {
                                IsPrinting=true;
                                PageIndex2=Offset+PageNumber;
                                IndexPageName=CurrentKey;
                            }
                            // These branches settle groupName, which the PageMaster query after
                            // them uses. groupName is passed by ref so QueryPageMaster can choose
                            // it. A ChartType that is in neither list leaves groupName as it was
                            // from the previous page, or the empty string set before the loop.
                            if(ChartType==0||ChartType==4||ChartType==5||ChartType==11||ChartType==12||ChartType==13)
                            {
                                //ChartType 0= English
                                //ChartType 4= Tamil
                                //ChartType 5= Telugu
                                if(ChartType==4)
                                {
                                    // A language with its own group first tries an exact
                                    // PageMaster row for that group. When no such row exists, it
                                    // falls back to QueryPageMaster with mode 1, which may rewrite
                                    // groupName.
                                    groupName="Tam";
                                    strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(tmpPackage[i])+"' and GroupName like '"+groupName+"'";
                                    tmpDt=new DataTable();
                                    tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                                    if(tmpDt.Rows.Count==0)
                                    {
                                        tmpDt=QueryPageMaster(tmpPackage[i],1,ref groupName);
                                    }
                                }
                                else if(ChartType==5)
                                {
                                    groupName="Tel";
                                    strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(tmpPackage[i])+"' and GroupName like '"+groupName+"'";
                                    tmpDt=new DataTable();
                                    tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                                    if(tmpDt.Rows.Count==0)
                                    {
                                        tmpDt=QueryPageMaster(tmpPackage[i],1,ref groupName);
                                    }
                                }
                                else if(ChartType==11)
                                {
                                    groupName="Spa";
                                    strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(tmpPackage[i])+"' and GroupName like '"+groupName+"'";
                                    tmpDt=new DataTable();
                                    tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                                    if(tmpDt.Rows.Count==0)
                                    {
                                        tmpDt=QueryPageMaster(tmpPackage[i],1,ref groupName);
                                    }
                                }
                                else
                                {
                                    // ChartType 0, 12 and 13 resolve the group through
                                    // QueryPageMaster with mode 0.
                                    tmpDt=QueryPageMaster(tmpPackage[i],0,ref groupName);
                                }
                            }
                            else if(ChartType==1||ChartType==2||ChartType==3||ChartType==8||ChartType==9||
                                ChartType==7||ChartType==10)
                            {
                                //ChartType 1= Kannada
                                //ChartType 2= Gujarati
                                //ChartType 3= Marathi
                                //ChartType 8= Punjabi
                                //ChartType 9= Nepali
                                //ChartType 7 = Bengali
                                //ChartType 10 = Oriya
                                if(ChartType==9)
                                {
                                    // This list mirrors the one above: Nep, Guj, Pun, Mar, Ben and
                                    // Ori each try their own group first and fall back to mode 1.
                                    groupName="Nep";
                                    strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(tmpPackage[i])+"' and GroupName like '"+groupName+"'";
                                    tmpDt=new DataTable();
                                    tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                                    if(tmpDt.Rows.Count==0)
                                    {
                                        tmpDt=QueryPageMaster(tmpPackage[i],1,ref groupName);
                                    }
                                }
                                else if(ChartType==2)
                                {
                                    groupName="Guj";
                                    strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(tmpPackage[i])+"' and GroupName like '"+groupName+"'";
                                    tmpDt=new DataTable();
                                    tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                                    if(tmpDt.Rows.Count==0)
                                    {
                                        tmpDt=QueryPageMaster(tmpPackage[i],1,ref groupName);
                                    }
                                }
                                else if(ChartType==8)
                                {
                                    groupName="Pun";
                                    strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(tmpPackage[i])+"' and GroupName like '"+groupName+"'";
                                    tmpDt=new DataTable();
                                    tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                                    if(tmpDt.Rows.Count==0)
                                    {
                                        tmpDt=QueryPageMaster(tmpPackage[i],1,ref groupName);
                                    }
                                }
                                else if(ChartType==3)
                                {
                                    groupName="Mar";
                                    strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(tmpPackage[i])+"' and GroupName like '"+groupName+"'";
                                    tmpDt=new DataTable();
                                    tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                                    if(tmpDt.Rows.Count==0)
                                    {
                                        tmpDt=QueryPageMaster(tmpPackage[i],1,ref groupName);
                                    }
                                }
                                else if(ChartType==7)
                                {
                                    groupName="Ben";
                                    strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(tmpPackage[i])+"' and GroupName like '"+groupName+"'";
                                    tmpDt=new DataTable();
                                    tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                                    if(tmpDt.Rows.Count==0)
                                    {
                                        tmpDt=QueryPageMaster(tmpPackage[i],1,ref groupName);
                                    }
                                }
                                else if(ChartType==10)
                                {
                                    groupName="Ori";
                                    strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(tmpPackage[i])+"' and GroupName like '"+groupName+"'";
                                    tmpDt=new DataTable();
                                    tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                                    if(tmpDt.Rows.Count==0)
                                    {
                                        tmpDt=QueryPageMaster(tmpPackage[i],1,ref groupName);
                                    }
                                }
                                else
                                {
                                    //its kannada
                                    tmpDt=QueryPageMaster(tmpPackage[i],1,ref groupName);
                                }
                            }
                            // Location, Sizes, Value and Remarks are semicolon lists with one
                            // entry per screen on the page, read in parallel by screen index. A
                            // page name with no row in the chosen group adds no page at all.
                            string strSQL="Select Location,Sizes,Value,PackageNo,PageSize,PageHeader,PageFooter,Remarks from PageMaster where PageName like '"+EscapeSqlText(tmpPackage[i])+"' and GroupName like '"+EscapeSqlText(groupName)+"'";
                            tmpDt=new DataTable();
                            tmpDt=DallaRa.DBModule.GetDataTable(strSQL,"LeoMaster",true);
                            if(tmpDt.Rows.Count>0)
                            {
                                string[] strDestination=tmpDt.Rows[0]["Location"].ToString().Split(new char[] { ';' });
                                string[] strSize=tmpDt.Rows[0]["Sizes"].ToString().Split(new char[] { ';' });
                                string[] strValue=tmpDt.Rows[0]["Value"].ToString().Split(new char[] { ';' });
                                string[] mRemarks=tmpDt.Rows[0]["Remarks"].ToString().Split(new char[] { ';' });
                                // When Remarks does not line up with Value, it is replaced by the
                                // screen indices as strings. Example: three screens with Remarks
                                // "x" become "0", "1", "2", so mRemarks[i1] stays in range.
                                if(mRemarks.Length!=strValue.Length)
                                {
                                    mRemarks=Enumerable.Range(0,strValue.Length)
                                    .Select(str => str.ToString()).ToArray();
                                }
                                // printMode is the installed package type whose code in ms_pCode
                                // matches the row's PackageNo, and the first match wins. It stays
                                // 0, and the page is skipped, when no installed code matches.
                                printMode=0;
                                // PageHeader and PageFooter are read as integers into PrintStage
                                // and EndPage.
                                PrintStage=System.Convert.ToInt32((tmpDt.Rows[0]["PageHeader"]));
                                EndPage=System.Convert.ToInt32((tmpDt.Rows[0]["PageFooter"]));
                                for(int j1=0;j1<GlobalState.InstalledPackageTypes.Length;j1++)
                                {
                                    if(ms_pCode[j1]==tmpDt.Rows[0]["PackageNo"].ToString())
                                    {
                                        printMode=GlobalState.InstalledPackageTypes[j1];
                                        break;
                                    }
                                }
                                // With type 1 installed and type 6 absent, a "KPS" page that
                                // matched nothing is printed as type 6.
                                if(GlobalState.InstalledPackageTypes.Contains((byte)1)&&!GlobalState.InstalledPackageTypes.Contains((byte)6))
                                {
                                    if(tmpDt.Rows[0]["PackageNo"].ToString()=="KPS"&&printMode==0)
                                    {
                                        printMode=6;
                                    }
                                }
                                if(printMode!=0)
                                {
                                    // For type 9 with IsDisabled set, only the first page of the
                                    // package is laid out and the rest of its page names are
                                    // abandoned.
                                    if(printMode==9&&i>0&&IsDisabled)
                                    {
                                        break;
                                    }
                                    if(printMode==9)
                                    {
                                        // The date table is parsed lazily, because package type 9
                                        // may already have filled it before the page loop.
                                        if(dateTable==null)
                                            ParseInputs();
                                        // Example: the page "X[4]" gives NextPgSplit 3. With three
                                        // date rows the last valid index is 2, so the rest of this
                                        // package is abandoned. layoutMode 8 ignores the limit.
                                        if(NextPgSplit>dateTable.Rows.Count-1&&layoutMode!=8)
                                        {
                                            break;
                                        }
                                    }
                                    // PageSize holds two comma-separated numbers, which are stored
                                    // as MaxHeight and ColumnCount.
                                    string[] pgSizes=tmpDt.Rows[0]["PageSize"].ToString().Split(new char[] { ',' });
                                    MaxHeight=Convert.ToDouble(pgSizes[0]);
                                    ColumnCount=Convert.ToDouble(pgSizes[1]);
                                    // This is the first comma field of the whole Value column,
                                    // which is the name of the page's first screen.
                                    string sscptVal=tmpDt.Rows[0]["Value"].ToString().Split(new char[] { ',' })[0];
                                    calcFont=sscptVal;
                                    // Type 8 pages only open a new page when that first screen
                                    // name contains "Template", "_FS" or "_FP". Every other type
                                    // always opens one.
                                    if(printMode!=8||(printMode==8 && (calcFont.Contains("Template") || calcFont.Contains("_FS") || calcFont.Contains("_FP")) )){
                                      StartPage();
                                    }
                                    // Each page starts drawing against WorkingSet. The VarshPhal
                                    // and prediction branches below move ActiveSet away from it
                                    // and clear it afterwards.
                                    DallaRa.GlobalFunction.ActiveSet=null;
                                    DallaRa.GlobalFunction.ActiveSet=WorkingSet;
                                    // InitReq is cleared first and then set by the first
                                    // difference found between SpareSetData and WorkingSet. The
                                    // checks run in order over birth date, birth time, the Varsh
                                    // latitude, longitude and zone (degrees, minutes, seconds and
                                    // direction), and then VarshTCor. The else-if chain stops at
                                    // the first difference.
                                    if (printMode==3)
                                    {
                                        SpareSetData.InitReq=false;
                                        if (SpareSetData.DOB.Year!=WorkingSet.DOB.Year ||
                                            SpareSetData.DOB.Month!=WorkingSet.DOB.Month || 
                                            SpareSetData.DOB.Day!=WorkingSet.DOB.Day)
                                        {
                                            SpareSetData.InitReq=true;
                                        }
                                        else if (SpareSetData.TOB.Hour!=WorkingSet.TOB.Hour ||
                                                 SpareSetData.TOB.Minute!=WorkingSet.TOB.Minute || 
                                                 SpareSetData.TOB.Second!=WorkingSet.TOB.Second)
                                        {
                                            SpareSetData.InitReq=true;
                                        }
                                        else if (SpareSetData.VarshLatitude.Deg!=WorkingSet.VarshLatitude.Deg ||
                                                 SpareSetData.VarshLatitude.Min!=WorkingSet.VarshLatitude.Min || 
                                                 SpareSetData.VarshLatitude.Sec!=WorkingSet.VarshLatitude.Sec|| 
                                                 SpareSetData.VarshLatitude.Direction!=WorkingSet.VarshLatitude.Direction)

                                        {
                                            SpareSetData.InitReq=true;
                                        }
                                        else if (SpareSetData.VarshLongitude.Deg!=WorkingSet.VarshLongitude.Deg ||
                                                 SpareSetData.VarshLongitude.Min!=WorkingSet.VarshLongitude.Min || 
                                        SpareSetData.VarshLongitude.Sec!=WorkingSet.VarshLongitude.Sec|| SpareSetData.VarshLongitude.Direction!=WorkingSet.VarshLongitude.Direction)
                                        {
                                            SpareSetData.InitReq=true;
                                        }
                                        else if (SpareSetData.VarshZone.Deg!=WorkingSet.VarshZone.Deg ||
                                                 SpareSetData.VarshZone.Min!=WorkingSet.VarshZone.Min || 
                                                 SpareSetData.VarshZone.Sec!=WorkingSet.VarshZone.Sec|| 
                                                 SpareSetData.VarshZone.Direction!=WorkingSet.VarshZone.Direction)
                                        {
                                            SpareSetData.InitReq=true;
                                        }
                                        else if (SpareSetData.VarshTCor!=WorkingSet.VarshTCor)
                                        {
                                            SpareSetData.InitReq=true;
                                        }
                                        if (SpareSetData.InitReq)
                                        {
                                            // When anything differs, the spare set is refilled
                                            // from WorkingSet and becomes the global VarshPhalSet.
                                            // Unchanged inputs keep the previous VarshPhal
                                            // results.
                                            SpareSetData.CopyInputVars(ref WorkingSet);
                                            SpareSetData.CopyAstroOptions(ref WorkingSet);
                                            SpareSetData.CopyCalculations(ref WorkingSet);
                                            SpareSetData.CopyVarshCityToLocalCity();
                                            DallaRa.GlobalFunction.VarshPhalSet=null;
                                            DallaRa.GlobalFunction.VarshPhalSet=SpareSetData;
                                        }
                                        // Created on first use and reused for later pages and
                                        // screens.
                                        if (varshPhal==null)
                                            varshPhal=new DallaRa.VarshPhal();
                                        // The astronomy data is recomputed while ActiveSet points
                                        // at the VarshPhal set, and only when that set reports its
                                        // planet degrees as not yet calculated.
                                        DallaRa.GlobalFunction.ActiveSet=null;
                                        DallaRa.GlobalFunction.ActiveSet=DallaRa.GlobalFunction.VarshPhalSet;
                                        if (DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag!=true)
                                        {
                                            if (Astronomy==null)
                                                Astronomy=new DallaRa.Astronomy();
                                            Astronomy.SetAstroData();
                                        }
                                        // The prediction year and the birth year are both forced
                                        // to Year, and PrevVarshYear is zeroed, before
                                        // SetVarshphalDateTime recomputes the VarshPhal date and
                                        // time.
                                        DallaRa.GlobalFunction.VarshPhalSet.OptPredictionYear=Year;
                                        DallaRa.GlobalFunction.PrevVarshYear=0;
                                        DallaRa.GlobalFunction.VarshPhalSet.DOB.Year=Year;
                                        varshPhal.SetVarshphalDateTime();
                                        // This snapshot of the VarshPhal set is taken before
                                        // CallMonthlyPrediction changes it. It is copied back
                                        // after the page's screens are drawn.
                                        tmpClass=new DallaRa.SetClass();
                                        tmpClass.CopyAstroOptions(ref DallaRa.GlobalFunction.VarshPhalSet);
                                        tmpClass.CopyCalculations(ref DallaRa.GlobalFunction.VarshPhalSet);
                                        tmpClass.CopyHoraryData(ref DallaRa.GlobalFunction.VarshPhalSet);
                                        tmpClass.CopyInputVars(ref DallaRa.GlobalFunction.VarshPhalSet);
                                        // MonthOffset2 is cast to byte, so only values from 0 to
                                        // 255 keep their meaning. The call fills the From and To
                                        // date and time fields. PrevVGroup then records the group
                                        // so the screens below do not repeat it.
                                        varshPhal.CallMonthlyPrediction((byte)MonthOffset2,out ToDate,out ToTime,out FromDate,out FromTime);
                                        PrevVGroup=MonthOffset2;
                                        DallaRa.GlobalFunction.ActiveSet=null;
                                    }
                                    // Each pass handles one screen entry, which is a comma list
                                    // whose first field is the screen name and whose second field
                                    // is a count.
                                    for (int i1=0;i1<strValue.Length;i1++)
                                    {
                                        // For Image and Text screens the name, index and size are
                                        // published for PrintChartPage. Example: "Text[3],12"
                                        // gives pg_Place_Name "Text", pg_Index 3 and pg_Font_Size
                                        // 12. Without a suffix pg_Index is 0.
                                        if (strValue[i1].Split(new char[] { ',' })[0].StartsWith("Image")||
                                            strValue[i1].Split(new char[] { ',' })[0].StartsWith("Text"))
                                        {
                                            if (strValue[i1].Split(new char[] { ',' })[0].Contains("["))
                                            {
                                                string[] chkDataIndex=strValue[i1].Split(new char[] { ',' })[0].Split(new char[] { '[' });
                                                pg_Place_Name=chkDataIndex[0];
                                                pg_Index=Convert.ToInt32(chkDataIndex[1].Substring(0,chkDataIndex[1].Length-1));
                                            }
                                            else
                                            {
                                                pg_Place_Name=strValue[i1].Split(new char[] { ',' })[0];
                                                pg_Index=0;
                                            }
                                            pg_Font_Size=System.Convert.ToInt32(strValue[i1].Split(new char[] { ',' })[1]);
                                        }
                                        // An indexed screen such as "Chart[1],1" sets StartYear to
                                        // Year plus 1. With pageGroup 2 and offset 4 it gives
                                        // ChartMonth 2*4+1 = 9. MonthOffset uses ChartYear, which
                                        // equals pageGroup on indexed pages, so it is also 9.
                                        if (strValue[i1].Split(new char[] { ',' })[0].Contains("["))
                                        {
                                            string[] chkDataIndex=strValue[i1].Split(new char[] { ',' })[0].Split(new char[] { '[' });

                                            string fVals="";
                                            string[] refinedVal=strValue[i1].Split(new char[] { ',' });
                                            refinedVal[0]=chkDataIndex[0];
                                            StartYear=Convert.ToInt16(Year+Convert.ToInt16(chkDataIndex[1].Substring(0,chkDataIndex[1].Length-1)));
                                            // The stride is computed once per unsuffixed page and
                                            // then shared by that page and the indexed pages after
                                            // it. It is recomputed only after the reset for the
                                            // next unsuffixed page.
                                            if(offset==0)
                                            {
                                                offset=NextPageNumber(strValue);
                                            }
                                            ChartMonth=pageGroup*offset+Convert.ToInt32(Convert.ToInt32(chkDataIndex[1].Substring(0,chkDataIndex[1].Length-1)));
                                            MonthOffset=ChartYear*offset+Convert.ToInt32(Convert.ToInt32(chkDataIndex[1].Substring(0,chkDataIndex[1].Length-1)));
                                            // The entry is rebuilt with the suffix removed from
                                            // its first field, for example "VChart[1],1,x" becomes
                                            // "VChart,1,x". The trailing comma left by the loop is
                                            // cut off. This matters because PrintChartPage and the
                                            // ScreenMaster lookup receive the cleaned string.
                                            for(int cValtmp=0;cValtmp<refinedVal.Length;cValtmp++)
                                            {
                                                fVals=fVals+refinedVal[cValtmp]+",";
                                            }
                                            fVals=fVals.Substring(0,fVals.Length-1);
                                            strValue[i1]=fVals;
                                            // V screens compute their own month group as
                                            // MonthOffset2 = pageGroup*offset + n. The monthly
                                            // prediction is only recomputed when this differs from
                                            // PrevVGroup and is positive.
                                            if (chkDataIndex[0].StartsWith("V")&&(!chkDataIndex[0].StartsWith("Dasha")))
                                            {
                                                MonthOffset2=pageGroup*offset+Convert.ToInt32(Convert.ToInt32(chkDataIndex[1].Substring(0,chkDataIndex[1].Length-1)));
                                                if (PrevVGroup!=MonthOffset2&&MonthOffset2>0)

                                                {
                                                    if (varshPhal==null)
                                                        varshPhal=new DallaRa.VarshPhal();
                                                    DallaRa.GlobalFunction.ActiveSet=null;
                                                    DallaRa.GlobalFunction.ActiveSet=DallaRa.GlobalFunction.VarshPhalSet;
                                                    if (DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag!=true)
                                                    {
                                                        if (Astronomy==null)
                                                            Astronomy=new DallaRa.Astronomy();
                                                        Astronomy.SetAstroData();
                                                    }
                                                    DallaRa.GlobalFunction.VarshPhalSet.OptPredictionYear=Year;
                                                    DallaRa.GlobalFunction.PrevVarshYear=0;
                                                    DallaRa.GlobalFunction.VarshPhalSet.DOB.Year=Year;
                                                    varshPhal.SetVarshphalDateTime();
                                                    if (MonthOffset2>0)
                                                        varshPhal.CallMonthlyPrediction((byte)MonthOffset2,out ToDate,out ToTime,out FromDate,out FromTime);
                                                    // ActiveSet is cleared again after the prediction so
                                                    // later steps do not keep drawing against the
                                                    // VarshPhal set.
                                                    DallaRa.GlobalFunction.ActiveSet=null;
                                                    PrevVGroup=MonthOffset2;
                                                }
                                            }
                                        }
                                        else if (PageIndex>0)
                                        {
                                            if(offset==0)
                                            {
                                                offset=NextPageNumber(strValue);
                                            }
                                            ChartMonth=pageGroup*offset;
                                            MonthOffset=ChartYear*offset;
                                            if (strValue[i1].Split(new char[] { ',' })[0].StartsWith("V"))
                                            {
                                                if (strValue[i1].Split(new char[] { ',' })[0].StartsWith("Dasha")!=true)
                                                {
                                                    MonthOffset2=pageGroup*offset;
                                                    if (PrevVGroup!=MonthOffset2&&MonthOffset2>0)
                                                    {
                                                        if (varshPhal==null)
                                                            varshPhal=new DallaRa.VarshPhal();
                                                        DallaRa.GlobalFunction.ActiveSet=null;
                                                        DallaRa.GlobalFunction.ActiveSet=DallaRa.GlobalFunction.VarshPhalSet;
                                                        if (DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag!=true)
                                                        {
                                                            if (Astronomy==null)
                                                                Astronomy=new DallaRa.Astronomy();
                                                            Astronomy.SetAstroData();
                                                        }
                                                        DallaRa.GlobalFunction.VarshPhalSet.OptPredictionYear=Year;
                                                        DallaRa.GlobalFunction.PrevVarshYear=0;
                                                        DallaRa.GlobalFunction.VarshPhalSet.DOB.Year=Year;
                                                        varshPhal.SetVarshphalDateTime();
                                                        if (MonthOffset2>0)
                                                            varshPhal.CallMonthlyPrediction((byte)MonthOffset2,out ToDate,out ToTime,out FromDate,out FromTime);
                                                        DallaRa.GlobalFunction.ActiveSet=null;
                                                        PrevVGroup=MonthOffset2;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // On unindexed pages, each Dasha screen recomputes
                                            // offset from the screen list and sets ChartMonth from
                                            // it.
                                            if (strValue[i1].Split(new char[] { ',' })[0].StartsWith("Dasha"))
                                            {
                                                offset=NextPageNumber(strValue);
                                                ChartMonth=pageGroup*offset;
                                            }
                                        }
                                        // The second comma field becomes RepeatCount. Every entry
                                        // must have at least two fields, or indexing [1] throws.
                                        RepeatCount=System.Convert.ToInt32(strValue[i1].Split(new char[] { ',' })[1]);
                                        // The screen's own package decides whether it is drawn.
                                        // Unlike the page-level match, this loop has no break, so
                                        // the last installed type whose code matches is the one
                                        // used. It is also published as gPackageType.
                                        string pkgNos="Select PackageNo from ScreenMaster where Screens like '"+EscapeSqlText(strValue[i1].Split(new char[] { ',' })[0])+"'";
                                        tmpDt=new DataTable();
                                        tmpDt=DallaRa.DBModule.GetDataTable(pkgNos,"LeoMaster",true);
                                        PageSizeCode=0;
                                        for(int j1=0;j1<GlobalState.InstalledPackageTypes.Length;j1++)
                                        {
                                            if(ms_pCode[j1]==tmpDt.Rows[0]["PackageNo"].ToString())
                                            {
                                                DallaRa.GlobalFunction.gPackageType=GlobalState.InstalledPackageTypes[j1];
                                                PageSizeCode=GlobalState.InstalledPackageTypes[j1];
                                            }
                                        }
                                        // Applies the same KPS fallback as the page-level check,
                                        // but per screen.
                                        if (GlobalState.InstalledPackageTypes.Contains((byte)1)&&!GlobalState.InstalledPackageTypes.Contains((byte)6))
                                        {
                                            if (tmpDt.Rows[0]["PackageNo"].ToString()=="KPS"&&PageSizeCode==0)
                                            {
                                                PageSizeCode=6;
                                            }
                                        }
                                        // A screen whose package is not installed is skipped
                                        // without drawing, and the page's other screens still
                                        // print.
                                        if (PageSizeCode!=0)
                                        {
                                            // Both branches label the page the first time a screen
                                            // lands on it and then draw the screen. Only screens
                                            // whose name ends in "prediction" (case-insensitive)
                                            // continue onto a fresh page afterwards.
                                            if (!strValue[i1].Split(new char[] { ',' })[0].ToLower().EndsWith("prediction"))
                                            {
                                                if (!PageLabels.Contains(PageNumber))
                                                {
                                                    PageLabels.Add(PageNumber,PageLabelPrefix);
                                                }
                                                PrintChartPage(strValue[i1],strDestination[i1],strSize[i1],mRemarks[i1]);
                                            }
                                            else
                                            {
                                                if (!PageLabels.Contains(PageNumber))
                                                {
                                                    PageLabels.Add(PageNumber,PageLabelPrefix);
                                                }
                                                PrintChartPage(strValue[i1],strDestination[i1],strSize[i1],mRemarks[i1]);
                                                // Each prediction screen except the last one closes
                                                // the current page and opens the next. The last
                                                // screen's page is closed by the step after the
                                                // loop, so no blank page is added.
                                                if (i1<strValue.Length-1)
                                                {
                                                    PageNumber=PageNumber+1;
                                                    AddCurrentPage();
                                                    StartPage();
                                                    DallaRa.GlobalFunction.ActiveSet=null;
                                                    DallaRa.GlobalFunction.ActiveSet=WorkingSet;
                                                }
                                            }
                                        }
                                    }
                                    // After a type 3 page that used a monthly group, VarshPhalSet
                                    // is replaced by a new set copied from the snapshot taken
                                    // before CallMonthlyPrediction. tmpClass is then dropped. With
                                    // MonthOffset2 at 0 the VarshPhal set is left as it is.
                                    if (printMode==3&&MonthOffset2>0)
                                    {
                                        DallaRa.GlobalFunction.VarshPhalSet=null;
                                        DallaRa.GlobalFunction.VarshPhalSet=new DallaRa.SetClass();
                                        DallaRa.GlobalFunction.VarshPhalSet.CopyAstroOptions(ref tmpClass);
                                        DallaRa.GlobalFunction.VarshPhalSet.CopyCalculations(ref tmpClass);
                                        DallaRa.GlobalFunction.VarshPhalSet.CopyHoraryData(ref tmpClass);
                                        DallaRa.GlobalFunction.VarshPhalSet.CopyInputVars(ref tmpClass);
                                        tmpClass=null;
                                    }
                                    // Every laid-out page, including pages with no drawn screens,
                                    // advances PageNumber and is added once here.
                                    PageNumber=PageNumber+1;
                                    AddCurrentPage();
                                }
                            }
                        }
                    }
                }

                // printMode holds the value from the last page processed. A disabled type 9 run
                // ends with a note page sized from the MuNote row of ScreenMaster, whose
                // ScreenSize is "width,height".
                if(printMode==9 && IsDisabled)
                {
                    StartPage();
                    strExecSQL="Select distinct ScreenSize from [ScreenMaster] where Screens like 'MuNote'";
                    strExecSQL=DallaRa.DBModule.GetExecuteScalar(strExecSQL,"LeoMaster",true).ToString();
                    string pgSize=strExecSQL;
                    string[] pgDims=pgSize.Split(new char[] { ',' });
                    PageWidth2=Convert.ToDouble(pgDims[0]);
                    MunuNote_sHeight=Convert.ToDouble(pgDims[1]);
                    // The note dimensions also replace MaxHeight and ColumnCount, in the same way
                    // a page's PageSize does.
                    MaxHeight=PageWidth2;
                    ColumnCount=MunuNote_sHeight;
                    AddNoteBlock(PageWidth2,MunuNote_sHeight);
                    PageNumber=PageNumber+1;
                    AddCurrentPage();
                }
                // End pages are added after all package pages. The default offsets are then
                // restored before the index page is built.
                PrintEndPages();
                RestoreDefaultOffsets();
                // The page count is saved so the index page added below does not change
                // PageNumber. It is restored after the index pass.
                int prevPageCnt=PageNumber;
                if (IsPrinting==true)
                {
                    // The index page is only built when an "Index…" entry was seen. It resolves
                    // its group the same way as the main loop, using the saved IndexPageName.
                    StartPageWithOffset();

                    // This list has no ChartType 13, so for 13 groupName keeps the value left by
                    // the last page processed.
                    if(ChartType==0||ChartType==4||ChartType==5 || ChartType==11 || ChartType==12)
                    {	//ChartType 0= English
                        //ChartType 4= Tamil
                        //ChartType 5= Telugu
                        if(ChartType==4)
                        {
                            groupName="Tam";
                            strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(IndexPageName)+"' and GroupName like '"+groupName+"'";
                            tmpDt=new DataTable();
                            tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                            if(tmpDt.Rows.Count==0)
                            {
                                tmpDt=QueryPageMaster(IndexPageName,1,ref groupName);
                            }
                        }
                        else if(ChartType==5)
                        {
                            groupName="Tel";
                            strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(IndexPageName)+"' and GroupName like '"+groupName+"'";
                            tmpDt=new DataTable();
                            tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                            if(tmpDt.Rows.Count==0)
                            {
                                tmpDt=QueryPageMaster(IndexPageName,1,ref groupName);
                            }
                        }
                        else if(ChartType==11)
                        {
                            groupName="Spa";
                            strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(IndexPageName)+"' and GroupName like '"+groupName+"'";
                            tmpDt=new DataTable();
                            tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                            if(tmpDt.Rows.Count==0)
                            {
                                tmpDt=QueryPageMaster(IndexPageName,1,ref groupName);
                            }
                        }
                        else
                        {
                            tmpDt=QueryPageMaster(IndexPageName,0,ref groupName);
                        }
                    }
                    else if(ChartType==1||ChartType==2||ChartType==3||ChartType==8||ChartType==9||
                        ChartType==7 || ChartType==10)
                    {
                        //ChartType 1= Kannada
                        //ChartType 2= Gujarati
                        //ChartType 3= Marathi
                        //ChartType 8= Punjabi
                        //ChartType 9= Nepali
                        //ChartType 7 = Bengali
                        //ChartType 10 = Oriya
                        if(ChartType==9)
                        {
                            groupName="Nep";
                            strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(IndexPageName)+"' and GroupName like '"+groupName+"'";
                            tmpDt=new DataTable();
                            tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                            if(tmpDt.Rows.Count==0)
                            {
                                tmpDt=QueryPageMaster(IndexPageName,1,ref groupName);
                            }
                        }
                        else if(ChartType==2)
                        {
                            groupName="Guj";
                            strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(IndexPageName)+"' and GroupName like '"+groupName+"'";
                            tmpDt=new DataTable();
                            tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                            if(tmpDt.Rows.Count==0)
                            {
                                tmpDt=QueryPageMaster(IndexPageName,1,ref groupName);
                            }
                        }
                        else if(ChartType==8)
                        {
                            groupName="Pun";
                            strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(IndexPageName)+"' and GroupName like '"+groupName+"'";
                            tmpDt=new DataTable();
                            tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                            if(tmpDt.Rows.Count==0)
                            {
                                tmpDt=QueryPageMaster(IndexPageName,1,ref groupName);
                            }
                        }
                        else if(ChartType==3)
                        {
                            groupName="Mar";
                            strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(IndexPageName)+"' and GroupName like '"+groupName+"'";
                            tmpDt=new DataTable();
                            tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                            if(tmpDt.Rows.Count==0)
                            {
                                tmpDt=QueryPageMaster(IndexPageName,1,ref groupName);
                            }
                        }
                        else if(ChartType==7)
                        {
                            groupName="Ben";
                            strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(IndexPageName)+"' and GroupName like '"+groupName+"'";
                            tmpDt=new DataTable();
                            tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                            if(tmpDt.Rows.Count==0)
                            {
                                tmpDt=QueryPageMaster(IndexPageName,1,ref groupName);
                            }
                        }
                        else if(ChartType==10)
                        {
                            groupName="Ori";
                            strExecSQL="Select * from PageMaster where PageName like '"+EscapeSqlText(IndexPageName)+"' and GroupName like '"+groupName+"'";
                            tmpDt=new DataTable();
                            tmpDt=DallaRa.DBModule.GetDataTable(strExecSQL,"LeoMaster",true);
                            if(tmpDt.Rows.Count==0)
                            {
                                tmpDt=QueryPageMaster(IndexPageName,1,ref groupName);
                            }
                        }
                        else
                        {
                            //its kannada
                            tmpDt=QueryPageMaster(IndexPageName,1,ref groupName);
                        }
                    }
                    // The index page reads the same parallel Location, Sizes, Value and Remarks
                    // lists as a normal page.
                    string strSQL="Select Location,Sizes,Value,PackageNo,PageSize,PageHeader,PageFooter,Remarks from PageMaster where PageName like '"+EscapeSqlText(IndexPageName)+"' and GroupName like '"+EscapeSqlText(groupName)+"'";
                    tmpDt=new DataTable();
                    tmpDt=DallaRa.DBModule.GetDataTable(strSQL,"LeoMaster",true);
                    if(tmpDt.Rows.Count>0)
                    {
                        string[] strDestination=tmpDt.Rows[0]["Location"].ToString().Split(new char[] { ';' });
                        string[] strSize=tmpDt.Rows[0]["Sizes"].ToString().Split(new char[] { ';' });
                        string[] strValue=tmpDt.Rows[0]["Value"].ToString().Split(new char[] { ';' });
                        string[] mRemarks=tmpDt.Rows[0]["Remarks"].ToString().Split(new char[] { ';' });
                        if(mRemarks.Length!=strValue.Length)
                        {
                            mRemarks=Enumerable.Range(0,strValue.Length)
                            .Select(str => str.ToString()).ToArray();
                        }
                        // printMode is matched with the first-match rule, but the KPS fallback is
                        // not applied here.
                        printMode=0;
                        PrintStage=System.Convert.ToInt32((tmpDt.Rows[0]["PageHeader"]));
                        EndPage=System.Convert.ToInt32((tmpDt.Rows[0]["PageFooter"]));
                        for(int j2=0;j2<GlobalState.InstalledPackageTypes.Length;j2++)
                        {
                            if(ms_pCode[j2]==tmpDt.Rows[0]["PackageNo"].ToString())
                            {
                                printMode=GlobalState.InstalledPackageTypes[j2];
                                break;
                            }
                        }
                        // The index page's size replaces MaxHeight and ColumnCount before its
                        // screens are drawn.
                        string[] pgSizes=tmpDt.Rows[0]["PageSize"].ToString().Split(new char[] { ',' });
                        MaxHeight=Convert.ToDouble(pgSizes[0]);
                        ColumnCount=Convert.ToDouble(pgSizes[1]);
                        string sscptVal=tmpDt.Rows[0]["Value"].ToString().Split(new char[] { ',' })[0];
                        calcFont=sscptVal;
                        DallaRa.GlobalFunction.ActiveSet=null;
                        DallaRa.GlobalFunction.ActiveSet=WorkingSet;
                        // This mirrors the main screen loop without the VarshPhal handling, the
                        // page labels or the installed-package check before drawing. The StartYear
                        // and ChartMonth values derived from suffixes are computed the same way.
                        for(int i2=0;i2<strValue.Length;i2++)
                        {
                            if (strValue[i2].Split(new char[] { ',' })[0].StartsWith("Image")||
                                strValue[i2].Split(new char[] { ',' })[0].StartsWith("Text"))
                            {
                                if (strValue[i2].Split(new char[] { ',' })[0].Contains("["))
                                {
                                    string[] chkDataIndex=strValue[i2].Split(new char[] { ',' })[0].Split(new char[] { '[' });
                                    pg_Place_Name=chkDataIndex[0];
                                    pg_Index=Convert.ToInt32(chkDataIndex[1].Substring(0,chkDataIndex[1].Length-1));
                                }
                                else
                                {
                                    pg_Place_Name=strValue[i2].Split(new char[] { ',' })[0];
                                    pg_Index=0;
                                }
                                pg_Font_Size=System.Convert.ToInt32(strValue[i2].Split(new char[] { ',' })[1]);
                            }
                            if (strValue[i2].Split(new char[] { ',' })[0].Contains("["))
                            {
                                string[] chkDataIndex=strValue[i2].Split(new char[] { ',' })[0].Split(new char[] { '[' });

                                string fVals="";
                                string[] refinedVal=strValue[i2].Split(new char[] { ',' });
                                refinedVal[0]=chkDataIndex[0];
                                StartYear=Convert.ToInt16(Year+Convert.ToInt16(chkDataIndex[1].Substring(0,chkDataIndex[1].Length-1)));
                                // offset still holds the last stride computed in the main loop and
                                // is only recomputed when it is 0.
                                if(offset==0)
                                {
                                    offset=NextPageNumber(strValue);
                                }
                                ChartMonth=pageGroup*offset+Convert.ToInt32(Convert.ToInt32(chkDataIndex[1].Substring(0,chkDataIndex[1].Length-1)));
                                MonthOffset=ChartYear*offset+Convert.ToInt32(Convert.ToInt32(chkDataIndex[1].Substring(0,chkDataIndex[1].Length-1)));
                                for(int cValtmp=0;cValtmp<refinedVal.Length;cValtmp++)
                                {
                                    fVals=fVals+refinedVal[cValtmp]+",";
                                }
                                fVals=fVals.Substring(0,fVals.Length-1);
                                strValue[i2]=fVals;
                            }
                            else
                            {
                                if (strValue[i2].Split(new char[] { ',' })[0].StartsWith("Dasha"))
                                {
                                    offset=NextPageNumber(strValue);
                                    ChartMonth=pageGroup*offset;
                                }
                            }
                            // PageSizeCode and gPackageType are set from ScreenMaster as in the
                            // main loop, but drawing below does not depend on them.
                            RepeatCount=System.Convert.ToInt32(strValue[i2].Split(new char[] { ',' })[1]);
                            string pkgNos="Select PackageNo from ScreenMaster where Screens like '"+EscapeSqlText(strValue[i2].Split(new char[] { ',' })[0])+"'";
                            tmpDt=new DataTable();
                            tmpDt=DallaRa.DBModule.GetDataTable(pkgNos,"LeoMaster",true);
                            PageSizeCode=0;
                            for(int j1=0;j1<GlobalState.InstalledPackageTypes.Length;j1++)
                            {
                                if(ms_pCode[j1]==tmpDt.Rows[0]["PackageNo"].ToString())
                                {
                                    DallaRa.GlobalFunction.gPackageType=GlobalState.InstalledPackageTypes[j1];
                                    PageSizeCode=GlobalState.InstalledPackageTypes[j1];
                                }
                            }
                            // Prediction screens are left out of the index page, and a prediction
                            // never opens an extra page here.
                            if (!strValue[i2].Split(new char[] { ',' })[0].ToLower().EndsWith("prediction"))

                            {
                                PrintChartPage(strValue[i2],strDestination[i2],strSize[i2],mRemarks[i2]);
                            }
                        }
                        // The index page goes straight into PageList without AddCurrentPage and
                        // without advancing PageNumber.
                        PageList.Add(Page);
                    }
                }

                PageNumber=prevPageCnt;
                // IsReady is true only while the selector is refilled and its selection set, and
                // is cleared again before the print button is updated.
                IsReady=true;
                cboPage.Items.Clear();
                // Entries run from CurrentPageIndex+1 up to PageNumber-1, each as "number- label".
                // Example: CurrentPageIndex 0 with PageNumber 4 lists pages 1, 2 and 3. Pages that
                // never received a label show only "number- ".
                for(int i1=(CurrentPageIndex+1);i1<PageNumber;i1++)
                {
                    if(PageLabels.ContainsKey(i1))
                    {
                        cboPage.Items.Add(System.Convert.ToInt32(i1)+"- "+PageLabels[i1]);
                    }
                    else
                    {
                        cboPage.Items.Add(System.Convert.ToInt32(i1)+"- ");
                    }
                }
                // Selects the first entry, so at least one page must have been produced, or
                // setting index 0 on an empty list throws.
                cboPage.SelectedIndex=0;
                // The maximum page shown is CurrentPageIndex plus the number of labelled pages.
                // Pages without a label are not counted here.
                cboPage.ToolTip="Max Page "+System.Convert.ToInt32(CurrentPageIndex+PageLabels.Count).ToString();
                DateLabel.Content=System.Convert.ToInt32(CurrentPageIndex+PageLabels.Count).ToString();
                PageBox.Text="1";
                IsReady=false;
                UpdatePrintButton();
            }
            catch(Exception ex)
            {
                // The message shows the exception text followed by the name of the method whose
                // frame is current, which here is PrintPages.
                System.Windows.MessageBox.Show(ex.Message+" "+new StackFrame().GetMethod().Name);
            }
        }
    }
}
