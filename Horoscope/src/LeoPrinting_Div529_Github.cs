/*
 * Lays out printed horoscope pages from PageMaster layout rows and turns the finished fixed
 * document into XPS or PDF files that are printed, e-mailed or opened, logging each output in a
 * PrintAccount table. RenderPage looks up one page's layout row, splits it into parallel lists and
 * passes each entry to PrintChartPage between StartPage/AddTitle and
 * AddSignSection/AddCurrentPage. The export methods write PrintViewer.Document to an XPS file
 * named from modelName and PageNumber3, and the PDF variants convert it with PrintUtility.exe and
 * delete the XPS. PageNumber3 is both the file-name suffix and the log serial number, and a logged
 * export moves it on by one, so the next logged export gets a new file name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using DallaRa;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Horoscope
{
   /// <summary>
   /// Interaction logic for LeoPrinting.xaml
   /// </summary>
   public sealed partial class LeoPrinting : UserControl
   {
      /// <summary>
      /// Doubles every single quote so the text can sit inside a quoted SQL literal in the
      /// concatenated queries; for example O'Neil becomes O''Neil.
      /// </summary>
      private static string SqlText(object value)
      {
         return Convert.ToString(value).Replace("'", "''");
      }

      /// <summary>
      /// The page name may carry bracketed suffixes. For "Page[2][5]", the year offset is 2 and the
      /// page limit is 5. The pages array holds only the one name, so the outer loop runs once.
      /// </summary>
      private void RenderPage(string pageName)
      {
         string query = "";
         string[] pages = new string[1];
         pages[0] = pageName;
         DataTable table = new DataTable();
         LoadSetData();
         string language = "";
         int pageHeader = 1;
         int pageFooter = 1;
         SetClass varshSet = new SetClass();
         int pageStep = 0;
         int yearOffset = 0;

         for (int pageIndex = 0; pageIndex < pages.Length; pageIndex++)
         {
            // Page counters are reset per page so values from an earlier call do not leak into
            // this layout.
            PageNumber2 = 0;
            MaxPages = 0;
            MonthOffset = 0;
            yearOffset = 0;
            ChartMonth = 0;
            ChartYear = 0;
            MonthOffset2 = 0;
            pageStep = 0;
            StartYear = Year;

            // Worked trace for "Page[2][5]": Split('[') gives "Page", "2]", "5]". offsetText is
            // "2", so StartYear = Year + 2, MaxPages = 5, SelectedDateIndex = 1, and MonthOffset2,
            // ChartYear and yearOffset are 2. With only "Page[2]", MaxPages is also 2. A
            // non-numeric offset makes Convert throw FormatException.
            if (pages[pageIndex].Contains("["))
            {
               string[] parts = pages[pageIndex].Split('[');
               pages[pageIndex] = parts[0];
               string offsetText = parts[1].Substring(0, parts[1].Length - 1);
               StartYear = Convert.ToInt16(Year + Convert.ToInt16(offsetText));
               if (parts.Length > 2)
               {
                  MaxPages = Convert.ToInt32(parts[2].Substring(0, parts[2].Length - 1));
               }
               else
               {
                  MaxPages = Convert.ToInt32(offsetText);
               }
               SelectedDateIndex = Convert.ToInt32(offsetText) - 1;
               MonthOffset2 = Convert.ToInt32(offsetText);
               ChartYear = Convert.ToInt32(offsetText);
               yearOffset = Convert.ToInt32(offsetText);
            }

            // Lookup order for ChartType 0, 4, 5 and 11 is group "Eng", then "Eng like", then
            // "All"; the first group that returns rows decides the language. ChartType values in
            // neither list leave language empty for the query below.
            if (ChartType == 0 || ChartType == 4 || ChartType == 5 || ChartType == 11)
            {
               language = "Eng";
               query = "Select * from PageMaster where PageName like '" + SqlText(pages[pageIndex]) + "' and GroupName like '" + language + "'";
               table = DBModule.GetDataTable(query, "LeoMaster", true);
               if (table.Rows.Count == 0)
               {
                  language = "Eng like";
                  query = "Select * from PageMaster where PageName like '" + SqlText(pages[pageIndex]) + "' and GroupName like '" + language + "'";
                  table = DBModule.GetDataTable(query, "LeoMaster", true);
               }
               if (table.Rows.Count == 0)
               {
                  language = "All";
                  query = "Select * from PageMaster where PageName like '" + SqlText(pages[pageIndex]) + "' and GroupName like '" + language + "'";
                  table = DBModule.GetDataTable(query, "LeoMaster", true);
               }
            }
            else if (ChartType == 1 || ChartType == 2 || ChartType == 3 || ChartType == 8 || ChartType == 9 || ChartType == 7 || ChartType == 10)
            {
               language = "Hnd";
               query = "Select * from PageMaster where PageName like '" + SqlText(pages[pageIndex]) + "' and GroupName like '" + language + "'";
               table = DBModule.GetDataTable(query, "LeoMaster", true);
               if (table.Rows.Count == 0)
               {
                  language = "Hnd like";
                  query = "Select * from PageMaster where PageName like '" + SqlText(pages[pageIndex]) + "' and GroupName like '" + language + "'";
                  table = DBModule.GetDataTable(query, "LeoMaster", true);
               }
               if (table.Rows.Count == 0)
               {
                  language = "All";
                  query = "Select * from PageMaster where PageName like '" + SqlText(pages[pageIndex]) + "' and GroupName like '" + language + "'";
                  table = DBModule.GetDataTable(query, "LeoMaster", true);
               }
            }

            // Reads only the layout columns for the chosen group. If that query returns no rows,
            // the page is skipped: nothing is started, titled or counted.
            query = "Select Location,Sizes,Value,PackageNo,PageSize,PageHeader,PageFooter,Remarks from PageMaster where PageName like '" + SqlText(pages[pageIndex]) + "' and GroupName like '" + language + "'";
            table = DBModule.GetDataTable(query, "LeoMaster", true);
            if (table.Rows.Count == 0)
            {
               continue;
            }

            // Only the first matching row is used. Locations, sizes and remarks are indexed in
            // step with values, so locations and sizes need at least as many entries as values.
            // Otherwise PrintChartPage's arguments go out of range.
            DataRow row = table.Rows[0];
            string[] locations = row["Location"].ToString().Split(';');
            string[] sizes = row["Sizes"].ToString().Split(';');
            string[] values = row["Value"].ToString().Split(';');
            string[] remarks = row["Remarks"].ToString().Split(';');
            // A remarks list of a different length is replaced by one text per value, produced by
            // GetPlaceholderText from its index.
            if (remarks.Length != values.Length)
            {
               remarks = Enumerable.Range(0, values.Length).Select<int, string>(GetPlaceholderText).ToArray();
            }
            pageHeader = Convert.ToInt32(row["PageHeader"]);
            pageFooter = Convert.ToInt32(row["PageFooter"]);
            // The row's PackageNo is matched against PackageNames, and the matching index picks
            // printMode from InstalledPackageTypes. If there are duplicates, the last match wins.
            // If nothing matches, printMode keeps the value it already had.
            for (int packageIndex = 0; packageIndex < PackageNames.Length; packageIndex++)
            {
               if (PackageNames[packageIndex] == row["PackageNo"].ToString())
               {
                  printMode = GlobalState.InstalledPackageTypes[packageIndex];
               }
            }
            if (printMode == 9 && pageIndex > 0 && IsDisabled)
            {
               return;
            }
            // Mode 9 stops the whole method when the selected date index is past the last row of
            // dateTable, before any page is started.
            if (printMode == 9 && SelectedDateIndex > dateTable.Rows.Count - 1)
            {
               return;
            }
            // PageSize is "height,columns". For example, "1100,2" gives MaxHeight 1100 and
            // ColumnCount 2. In print mode 8, StartPage is not called here.
            string[] pageSize = row["PageSize"].ToString().Split(',');
            MaxHeight = Convert.ToDouble(pageSize[0]);
            ColumnCount = Convert.ToDouble(pageSize[1]);
            if (printMode != 8)
            {
               StartPage();
            }
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = WorkingSet;
            // The header uses AddGenderTitle in mode 2 and AddTitle otherwise, always drawn with
            // WorkingSet as the active set.
            if (pageHeader == 1)
            {
               if (printMode == 2)
               {
                  AddGenderTitle(ColumnGap2, BlockHeight);
               }
               else
               {
                  AddTitle(ColumnGap2, BlockHeight);
               }
            }

            // Print mode 3 needs a yearly chart set. It is rebuilt from WorkingSet only when a birth
            // date, time, place, zone or time correction field differs, so repeated pages for the
            // same person reuse the earlier calculation.
            if (printMode == 3)
            {
               SpareSetData.InitReq = false;
               if (SpareSetData.DOB.Year != WorkingSet.DOB.Year || SpareSetData.DOB.Month != WorkingSet.DOB.Month || SpareSetData.DOB.Day != WorkingSet.DOB.Day)
               {
                  SpareSetData.InitReq = true;
               }
               else if (SpareSetData.TOB.Hour != WorkingSet.TOB.Hour || SpareSetData.TOB.Minute != WorkingSet.TOB.Minute || SpareSetData.TOB.Second != WorkingSet.TOB.Second)
               {
                  SpareSetData.InitReq = true;
               }
               else if (SpareSetData.Latitude.Deg != WorkingSet.Latitude.Deg || SpareSetData.Latitude.Min != WorkingSet.Latitude.Min || SpareSetData.Latitude.Sec != WorkingSet.Latitude.Sec || SpareSetData.Latitude.Direction != WorkingSet.Latitude.Direction)
               {
                  SpareSetData.InitReq = true;
               }
               else if (SpareSetData.Longitude.Deg != WorkingSet.Longitude.Deg || SpareSetData.Longitude.Min != WorkingSet.Longitude.Min || SpareSetData.Longitude.Sec != WorkingSet.Longitude.Sec || SpareSetData.Longitude.Direction != WorkingSet.Longitude.Direction)
               {
                  SpareSetData.InitReq = true;
               }
               else if (SpareSetData.Zone.Deg != WorkingSet.Zone.Deg || SpareSetData.Zone.Min != WorkingSet.Zone.Min || SpareSetData.Zone.Sec != WorkingSet.Zone.Sec || SpareSetData.Zone.Direction != WorkingSet.Zone.Direction)
               {
                  SpareSetData.InitReq = true;
               }
               else if (SpareSetData.TCor != WorkingSet.TCor)
               {
                  SpareSetData.InitReq = true;
               }
               // When a field differed, SpareSetData is filled from WorkingSet and becomes
               // VarshPhalSet. Otherwise the VarshPhalSet from the earlier call stays in use.
               if (SpareSetData.InitReq)
               {
                  SpareSetData.CopyInputVars(ref WorkingSet);
                  SpareSetData.CopyAstroOptions(ref WorkingSet);
                  SpareSetData.CopyCalculations(ref WorkingSet);
                  GlobalFunction.VarshPhalSet = null;
                  GlobalFunction.VarshPhalSet = SpareSetData;
               }
               // The VarshPhal and Astronomy helpers are created on first need and reused across
               // calls.
               if (varshPhal == null)
               {
                  varshPhal = new VarshPhal();
               }
               GlobalFunction.ActiveSet = null;
               GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
               // Planet degrees are computed only when the active set's flag shows they are not
               // yet done.
               if (!GlobalFunction.ActiveSet.PlanetDegreeCalcFlag)
               {
                  if (Astronomy == null)
                  {
                     Astronomy = new DallaRa.Astronomy();
                  }
                  Astronomy.SetAstroData();
               }
               // The prediction year and the set's birth year are forced to Year, and
               // PrevVarshYear is cleared, before SetVarshphalDateTime runs.
               GlobalFunction.VarshPhalSet.OptPredictionYear = Year;
               GlobalFunction.PrevVarshYear = 0;
               GlobalFunction.VarshPhalSet.DOB.Year = Year;
               varshPhal.SetVarshphalDateTime();
               // varshSet is a snapshot taken right after the date setup. It is used after the
               // chart loop to rebuild VarshPhalSet.
               varshSet = new SetClass();
               varshSet.CopyAstroOptions(ref GlobalFunction.VarshPhalSet);
               varshSet.CopyCalculations(ref GlobalFunction.VarshPhalSet);
               varshSet.CopyHoraryData(ref GlobalFunction.VarshPhalSet);
               varshSet.CopyInputVars(ref GlobalFunction.VarshPhalSet);
               // MonthOffset2 is cast to byte, so values above 255 wrap. The call fills ToDate,
               // ToTime, FromDate and FromTime.
               varshPhal.CallMonthlyPrediction((byte)MonthOffset2, out ToDate, out ToTime, out FromDate, out FromTime);
               GlobalFunction.ActiveSet = null;
            }

            // Each value is comma-separated, and its first field may end in "[n]". The suffix is
            // stripped before PrintChartPage sees the value.
            for (int valueIndex = 0; valueIndex < values.Length; valueIndex++)
            {
               if (values[valueIndex].Split(',')[0].Contains("["))
               {
                  string[] parts = values[valueIndex].Split(',')[0].Split('[');
                  string[] fields = values[valueIndex].Split(',');
                  fields[0] = parts[0];
                  values[valueIndex] = string.Join(",", fields);
                  string offsetText = parts[1].Substring(0, parts[1].Length - 1);
                  StartYear = Convert.ToInt16(Year + Convert.ToInt16(offsetText));
                  // Example with ChartYear 2 and offset 3: MonthOffset = 2 * 4 + 3 = 11.
                  MonthOffset = ChartYear * 4 + Convert.ToInt32(offsetText);
                  // pageStep is computed once per page by NextPageNumber. It receives the array
                  // with this entry's suffix already removed.
                  if (pageStep == 0)
                  {
                     pageStep = NextPageNumber(values);
                  }
                  // Example with yearOffset 2, pageStep 6 and offset 3: ChartMonth = 2 * 6 + 3 =
                  // 15. Names starting with "V" also set MonthOffset2 to that value.
                  ChartMonth = yearOffset * pageStep + Convert.ToInt32(offsetText);
                  if (parts[0].StartsWith("V") && !parts[0].StartsWith("Dasha"))
                  {
                     MonthOffset2 = yearOffset * pageStep + Convert.ToInt32(offsetText);
                  }
               }
               // Both branches print the entry. A first field ending in "prediction" (any case)
               // also closes the current page, unless it is the last entry. The page gets its sign
               // section and a new page is started and titled, whatever the PageHeader and
               // PageFooter settings say.
               if (!values[valueIndex].Split(',')[0].ToLower().EndsWith("prediction"))
               {
                  PrintChartPage(values[valueIndex], locations[valueIndex], sizes[valueIndex], remarks[valueIndex]);
               }
               else
               {
                  PrintChartPage(values[valueIndex], locations[valueIndex], sizes[valueIndex], remarks[valueIndex]);
                  if (valueIndex < values.Length - 1)
                  {
                     AddSignSection(ColumnGap2, ColumnGap, PageNumber);
                     PageNumber++;
                     AddCurrentPage();
                     StartPage();
                     GlobalFunction.ActiveSet = null;
                     GlobalFunction.ActiveSet = WorkingSet;
                     if (printMode == 2)
                     {
                        AddGenderTitle(ColumnGap2, BlockHeight);
                     }
                     else
                     {
                        AddTitle(ColumnGap2, BlockHeight);
                     }
                  }
               }
            }

            // After a mode-3 page that used a month offset, VarshPhalSet is rebuilt as a new
            // SetClass from the snapshot. The next page then starts from the state captured before
            // the monthly prediction and chart printing.
            if (printMode == 3 && MonthOffset2 > 0)
            {
               GlobalFunction.VarshPhalSet = null;
               GlobalFunction.VarshPhalSet = new SetClass();
               GlobalFunction.VarshPhalSet.CopyAstroOptions(ref varshSet);
               GlobalFunction.VarshPhalSet.CopyCalculations(ref varshSet);
               GlobalFunction.VarshPhalSet.CopyHoraryData(ref varshSet);
               GlobalFunction.VarshPhalSet.CopyInputVars(ref varshSet);
               varshSet = null;
            }
            // The footer is optional, but PageNumber and AddCurrentPage advance for every rendered
            // page.
            if (pageFooter == 1)
            {
               AddSignSection(ColumnGap2, ColumnGap, PageNumber);
            }
            PageNumber++;
            AddCurrentPage();
         }
      }

      /// <summary>
      /// Returns the next serial number. The output file is
      /// InstallFolder\Horoscope\&lt;modelName&gt;_&lt;PageNumber3&gt;.pdf.
      /// </summary>
      public int ExportPdf(string fileType, ref string filePath)
      {
         // A leading "~" marks the name for cleanup: every "~" is removed and ':' becomes ','. For
         // example, "~A:B" becomes "A,B". The field itself is changed, so later calls see the
         // cleaned name.
         if (modelName.StartsWith("~"))
         {
            modelName = modelName.Replace("~", "").Replace(':', ',');
         }
         string pdfPath = GlobalState.InstallFolder + "\\Horoscope\\" + modelName + "_" + PageNumber3 + ".pdf";
         string xpsPath = GlobalState.InstallFolder + "\\Horoscope\\" + modelName + "_" + PageNumber3 + ".xps";
         // An existing XPS at the path is deleted so the package is written fresh rather than
         // opened as the old file.
         if (File.Exists(xpsPath))
         {
            File.Delete(xpsPath);
         }
         FixedDocument document = (FixedDocument)PrintViewer.Document;
         XpsDocument xpsDocument = new XpsDocument(xpsPath, FileAccess.ReadWrite);
         XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
         writer.Write(document);
         // The package is closed before the converter runs so that the converter reads a complete
         // file.
         xpsDocument.Close();
         if (File.Exists(pdfPath))
         {
            File.Delete(pdfPath);
         }
         // The converter gets pdfwrite arguments with quoted output and input paths. WaitForExit
         // blocks until conversion ends, so the temporary XPS can then be deleted.
         Process converter = new Process();
         converter.StartInfo.FileName = GlobalState.InstallFolder + "\\PrintUtility.exe";
         converter.StartInfo.Arguments = "-sDEVICE=pdfwrite -sOutputFile=\"" + pdfPath + "\" -dNOPAUSE \"" + xpsPath + "\"";
         converter.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
         converter.Start();
         converter.WaitForExit();
         if (File.Exists(xpsPath))
         {
            File.Delete(xpsPath);
         }
         // The export is logged with the current PageNumber3 as its serial number. The field then
         // advances, so the next export writes to a new file name.
         PageNumber3 = LogPrintAccount(fileType);
         filePath = pdfPath;
         return PageNumber3;
      }

      /// <summary>
      /// Like ExportPdf, but keeps the XPS as the output. Only fileType "XPS" asks whether to open
      /// it.
      /// </summary>
      public int ExportXps(string fileType, ref string filePath)
      {
         if (modelName.StartsWith("~"))
         {
            modelName = modelName.Replace("~", "").Replace(':', ',');
         }
         string xpsPath = GlobalState.InstallFolder + "\\Horoscope\\" + modelName + "_" + PageNumber3 + ".xps";
         if (File.Exists(xpsPath))
         {
            File.Delete(xpsPath);
         }
         FixedDocument document = (FixedDocument)PrintViewer.Document;
         XpsDocument xpsDocument = new XpsDocument(xpsPath, FileAccess.ReadWrite);
         XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
         writer.Write(document);
         xpsDocument.Close();
         PageNumber3 = LogPrintAccount(fileType);
         filePath = xpsPath;
         if (fileType == "XPS" && MessageBox.Show("File Created At the Location :- " + filePath + "\r\nDo you want to Open it?", "Question", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
         {
            OpenFile(filePath);
         }
         return PageNumber3;
      }

      /// <summary>
      /// Opens the file through the shell "Open" verb, so the application registered for its
      /// extension handles it.
      /// </summary>
      internal void OpenFile(string path)
      {
         ProcessStartInfo startInfo = new ProcessStartInfo();
         startInfo.UseShellExecute = true;
         startInfo.Verb = "Open";
         startInfo.CreateNoWindow = true;
         startInfo.WindowStyle = ProcessWindowStyle.Hidden;
         startInfo.FileName = path;
         Process.Start(startInfo);
      }

      /// <summary>
      /// When GlobalState.nav holds a page selection, the PDF is cut to those pages and saved over
      /// itself before printing. Any exception in that step shows the driver message and cancels
      /// printing. Printing goes through the shell "Print" verb.
      /// </summary>
      private void PrintFile(string path)
      {
         PrintDialog dialog = new PrintDialog();
         try
         {
            if (GlobalState.nav == "")
            {
               dialog.PageRangeSelection = PageRangeSelection.AllPages;
               dialog.UserPageRangeEnabled = false;
            }
            else
            {
               PdfDocument document = LoadPdfRange(path);
               document.Save(path);
            }
         }
         catch (Exception)
         {
            MessageBox.Show("Your Printer Drivers are not installed Properly.\r\nPlease set default settings manually-(Orientaion to Landscape and PageSize to A4) for book size printing.");
            return;
         }
         ProcessStartInfo startInfo = new ProcessStartInfo();
         startInfo.UseShellExecute = true;
         startInfo.Verb = "Print";
         startInfo.CreateNoWindow = true;
         startInfo.WindowStyle = ProcessWindowStyle.Hidden;
         startInfo.FileName = path;
         Process.Start(startInfo);
      }

      /// <summary>
      /// Kills only the first running process with that exact name that has not exited, then
      /// returns. Other processes with the same name keep running.
      /// </summary>
      public void KillProcess(string processName)
      {
         foreach (Process process in Process.GetProcesses())
         {
            if (process.ProcessName == processName)
            {
               if (!process.HasExited)
               {
                  process.Kill();
                  process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                  return;
               }
            }
         }
      }

      /// <summary>
      /// nav formats: "1,3,5" selects those pages, "2-4" expands to "2","3","4", and "7" selects
      /// one page. A comma takes precedence, so "1,3-5" yields the entries "1" and "3-5", and the
      /// second matches no page. Matching is by exact string, so " 3" with a space does not match
      /// page 3.
      /// </summary>
      private PdfDocument LoadPdfRange(string path)
      {
         PdfDocument source = PdfReader.Open(path, PdfDocumentOpenMode.Modify);
         PdfDocument result = PdfReader.Open(path, PdfDocumentOpenMode.Modify);
         if (GlobalState.nav != "")
         {
            string[] selectedPages = null;
            if (GlobalState.nav.Contains(','))
            {
               selectedPages = GlobalState.nav.Split(',');
            }
            else if (GlobalState.nav.Contains('-'))
            {
               int firstPage = Convert.ToInt32(GlobalState.nav.Split('-')[0]);
               int lastPage = Convert.ToInt32(GlobalState.nav.Split('-')[1]);
               selectedPages = new string[lastPage - firstPage + 1];
               for (int index = 0; index < lastPage - firstPage + 1; index++)
               {
                  selectedPages[index] = (firstPage + index).ToString();
               }
            }
            else if (GlobalState.nav.Length > 0)
            {
               selectedPages = new string[1];
               selectedPages[0] = GlobalState.nav;
            }
            // Pages are removed from the last one down, so the 1-based numbers of pages not yet
            // checked still match their positions. The second opened document is used only for its
            // page count.
            for (int pageNo = source.PageCount; pageNo > 0; pageNo--)
            {
               if (!selectedPages.Contains(pageNo.ToString()))
               {
                  result.Pages.Remove(result.Pages[pageNo - 1]);
               }
            }
         }
         return result;
      }

      /// <summary>
      /// Inserts one PrintAccount row whose SrNo is the current PageNumber3, and returns
      /// PageNumber3 + 1 without changing the field. Callers store the returned value.
      /// </summary>
      public int LogPrintAccount(string fileType)
      {
         DtType printDate = default(DtType);
         printDate.Day = DateTime.Now.Day;
         printDate.Month = DateTime.Now.Month;
         printDate.Year = DateTime.Now.Year;
         // The date has no zero padding, so month 3 appears as "-3-" rather than "-03-".
         string dateText = printDate.Year + "-" + printDate.Month + "-" + printDate.Day;
         // A page selection is recorded in Line03, which fills the PrintPages column.
         if (GlobalState.nav != "")
         {
            GlobalState.CurrentOptions.Line03 = GlobalState.nav;
         }
         string query = "Insert into [PrintAccount](SrNo,Name1,Name2,PrintPages,OtherInfo,PrintDate,Astrologer,Model,Language,User,FileType) values("
            + PageNumber3 + ",'"
            + SqlText(GlobalState.CurrentOptions.Line01) + "','"
            + SqlText(GlobalState.CurrentOptions.Line02) + "','"
            + SqlText(GlobalState.CurrentOptions.Line03) + "','"
            + SqlText(GlobalState.CurrentOptions.Line04) + "','"
            + dateText + "','"
            + SqlText(GlobalState.CurrentOptions.Line05) + "','"
            + SqlText(GlobalState.CurrentOptions.Line06) + "','"
            + SqlText(GlobalState.CurrentOptions.Line07) + "','"
            + SqlText(GlobalState.CurrentOptions.Line08) + "','"
            + SqlText(fileType) + "')";
         // CreateTableAccount is called before the insert runs against ReportDatabaseName.
         DBModule.CreateTableAccount("PrintAccount");
         DBModule.GetExecuteNonQuery(query, ReportDatabaseName, false);
         return PageNumber3 + 1;
      }

      private void OnNoOpClick(object sender, RoutedEventArgs e)
      {
      }

      private void OnEmailClick(object sender, RoutedEventArgs e)
      {
         ShowEmailComposer("");
      }

      /// <summary>
      /// The earlier composer, found by its name "lEmail", is removed first so only one is ever
      /// shown. An empty attachment first exports a PDF into ExportPath to attach.
      /// </summary>
      private void ShowEmailComposer(string attachment)
      {
         if (attachment == "")
         {
            ExportPdf("print", ref ExportPath);
         }
         Email_Composer oldComposer = (Email_Composer)LogicalTreeHelper.FindLogicalNode(LayoutRoot, "lEmail");
         LayoutRoot.Children.Remove(oldComposer);
         EmailComposer = new Email_Composer();
         EmailComposer.Name = "lEmail";
         // The attachment box shows ExportPath, not the argument. EmailPdf sets ExportPath before
         // calling, so both name the same file.
         EmailComposer.AttachmentsTextBox.Text = ExportPath;
         EmailComposer.RemoveAttachmentButton.IsEnabled = true;
         EmailComposer.SetLanguage(ChartType);
         // The document view is hidden and the composer takes row 0 of LayoutRoot in its place.
         DocumentHost.Visibility = Visibility.Collapsed;
         Grid.SetRow(EmailComposer, 0);
         LayoutRoot.Children.Add(EmailComposer);
      }

      /// <summary>
      /// Builds the PDF the same way as ExportPdf, opens the composer with it, and then logs an
      /// "EMail" entry. The attached file therefore carries the serial number from before the log
      /// advanced it.
      /// </summary>
      public int EmailPdf()
      {
         if (modelName.StartsWith("~"))
         {
            modelName = modelName.Replace("~", "").Replace(':', ',');
         }
         string pdfPath = GlobalState.InstallFolder + "\\Horoscope\\" + modelName + "_" + PageNumber3 + ".pdf";
         string xpsPath = GlobalState.InstallFolder + "\\Horoscope\\" + modelName + "_" + PageNumber3 + ".xps";
         if (File.Exists(xpsPath))
         {
            File.Delete(xpsPath);
         }
         FixedDocument document = (FixedDocument)PrintViewer.Document;
         XpsDocument xpsDocument = new XpsDocument(xpsPath, FileAccess.ReadWrite);
         XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
         writer.Write(document);
         xpsDocument.Close();
         if (File.Exists(pdfPath))
         {
            File.Delete(pdfPath);
         }
         Process converter = new Process();
         converter.StartInfo.FileName = GlobalState.InstallFolder + "\\PrintUtility.exe";
         converter.StartInfo.Arguments = "-sDEVICE=pdfwrite -sOutputFile=\"" + pdfPath + "\" -dNOPAUSE \"" + xpsPath + "\"";
         converter.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
         converter.Start();
         converter.WaitForExit();
         if (File.Exists(xpsPath))
         {
            File.Delete(xpsPath);
         }
         ExportPath = pdfPath;
         ShowEmailComposer(ExportPath);
         PageNumber3 = LogPrintAccount("EMail");
         return PageNumber3;
      }

      private void OnPdfClick(object sender, RoutedEventArgs e)
      {
         // ExportPdf already stores the advanced serial number; the assignment stores the same
         // value again.
         PageNumber3 = ExportPdf("PDF", ref ExportPath);
      }

      private void OnPrintClick(object sender, RoutedEventArgs e)
      {
         // The PDF is built and logged as "print", and the file at ExportPath is then sent to the
         // printer.
         ExportPdf("print", ref ExportPath);
         PrintFile(ExportPath);
      }

      /// <summary>
      /// Builds the PDF like ExportPdf, but writes no log entry, so
      /// PageNumber3 does not advance.
      /// </summary>
      public string CreatePdfFile()
      {
         if (modelName.StartsWith("~"))
         {
            modelName = modelName.Replace("~", "").Replace(':', ',');
         }
         // Without logging, PageNumber3 stays put, so repeated calls write to the same file name
         // and replace the earlier PDF.
         string pdfPath = GlobalState.InstallFolder + "\\Horoscope\\" + modelName + "_" + PageNumber3 + ".pdf";
         string xpsPath = GlobalState.InstallFolder + "\\Horoscope\\" + modelName + "_" + PageNumber3 + ".xps";
         if (File.Exists(xpsPath))
         {
            File.Delete(xpsPath);
         }
         FixedDocument document = (FixedDocument)PrintViewer.Document;
         XpsDocument xpsDocument = new XpsDocument(xpsPath, FileAccess.ReadWrite);
         XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
         writer.Write(document);
         xpsDocument.Close();
         if (File.Exists(pdfPath))
         {
            File.Delete(pdfPath);
         }
         Process converter = new Process();
         converter.StartInfo.FileName = GlobalState.InstallFolder + "\\PrintUtility.exe";
         converter.StartInfo.Arguments = "-sDEVICE=pdfwrite -sOutputFile=\"" + pdfPath + "\" -dNOPAUSE \"" + xpsPath + "\"";
         converter.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
         converter.Start();
         converter.WaitForExit();
         if (File.Exists(xpsPath))
         {
            File.Delete(xpsPath);
         }
         return pdfPath;
      }

      private void OnCloseClick(object sender, RoutedEventArgs e)
      {
         // Closes the ShowHoro window that contains this control.
         ShowHoro owner = ArrayHelpers.FindAncestor<ShowHoro>(this);
         owner.Close();
      }

      private void OnEditClick(object sender, RoutedEventArgs e)
      {
         // The editing form receives the current indexes, model name, language, Year, PageNumber3
         // and session values as they stand. It is shown before this view closes.
         LeoPrintingEditingForm form = new LeoPrintingEditingForm();
         form.SetMaleSetIndex(MaleSetIndex);
         form.SetFemaleSetIndex(FemaleSetIndex);
         form.modelNames = modelName;
         form.SetLanguageCode(GlobalState.LanguageIndex);
         form.SetTransitSign(Year);
         form.SetVarshYear(Year);
         form.SetDasaOffset(PageNumber3);
         form.SetNatalSign(GlobalState.SessionStartTime.Year);
         form.SetSelectedDasa(GlobalState.SessionStartTime.Month);
         form.SetFontPath(GlobalState.DisplayColorSchemeAlt);
         form.SetChartFile(GlobalState.PrintFontScheme);
         form.LoadModelList();
         form.RefreshPage();
         form.Show();
         OnCloseClick(null, null);
      }

      /// <summary>
      /// EditButton ends up collapsed whichever of the two flags is set.
      /// </summary>
      private void UpdatePrintButton()
      {
         EditButton.Visibility = Visibility.Collapsed;
         if (GlobalState.ShowGrid || GlobalState.CompactMode)
         {
            EditButton.Visibility = Visibility.Collapsed;
         }
      }
   }
}
