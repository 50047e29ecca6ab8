/*
 * Builds the printable reading sections of the LeoPrinting control: a multi-part nakshatra reading
 * with shlokas, a Rudraksh reading, and centred headers for the Rudraksh and Sadesati pages. Each
 * reading method first calls SetupColumnLayout and ResetMeasure, then asks the DallaRa library to
 * load text into the shared GlobalFunction.gPredictionText and reads it right after. It trims and
 * splits that text and places it line by line into one PredictionBlock. AppendFittedLine,
 * OverflowState and FinishPageAndStart decide when a page is full and a new one starts. At the end
 * the block is nested into SectionStack, ContentPanel and Page, in that order.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data.SQLite;
using System.Collections;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Windows.Ink;
using DallaRa;
using CityDB;
using System.Drawing;
using Color = System.Windows.Media.Color;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using Printing = System.Printing;
using Draw=System.Drawing;
using System.Windows.Media.Effects;
using Brushes = System.Windows.Media.Brushes;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Walks the code list P and appends one section per code to PredictionBlock. Codes 1 to 19
        /// are nakshatra prediction sections, 0 is the next shloka, 20 is Paya, and 30, 40 and 50
        /// are the Moon, Sun and Mars readings. A section whose text is shorter than 5 characters
        /// is skipped together with its trailing spacer.
        /// </summary>
        private void BuildNakshatraReading(double iXini, double iXinc, double iYini, double iYinc, double iMaxWidth, double iMaxHeight)
        {
  // Despite its name, this holds the number of characters the last placed piece consumed, and it
  // is used to cut that piece off the front of arg2.
  int ilineHeight = 0;
  SetupColumnLayout(iXini, iXinc, iYini, iYinc, iMaxWidth, iMaxHeight);
  byte[] dRecord;
  Teva aNumber = new Teva();
  // dRecord is read by index below: 4 and 5 for nakshatra text, 2, 9, 10 and 3 for shlokas, 18 for
  // Paya. Most values are passed one higher than stored.
  aNumber.CallAvakhadaCalc(out dRecord);
  string arg1 = "Nakshatra_Reading";
  string arg2 = "";
  string outLine;
  
  // The sixteen zeros line up exactly with the shloka sequence below: five nakshatra, eight rashi,
  // one gana, one yoni, one planet. For example, the zero after 6 is the first rashi shloka and
  // the last zero is the planet shloka. Adding or removing a zero shifts every later shloka.
  int[] P = new int[] { 1, 0, 2, 0, 3,0, 4,0, 5,0,20,6,0, 7,0, 8,0, 9,0, 10,0, 11,0, 12,0, 14,0, 15,0, 16,0,30,40,50,17,0 };
  // odd picks the shloka category (0 to 4) and count is the 1-based shloka number within it. Both
  // advance only on zero codes.
  int odd = 0;
  int count = 1;
  // Records the length of the most recent nakshatra prediction text; the zero-code branch tests
  // this value instead of the shloka's own text.
  int tempLen = 0;
  

  ResetMeasure();
  
  SectionStack = new StackPanel();
  
  PredictionBlock = new TextBlock();
  
  // All sections of this reading share this single justified block, sized to the content panel
  // width and the BlockHeight2 page block height.
  PredictionBlock.Height = BlockHeight2;
  PredictionBlock.Width = ContentPanel.Width;
  PredictionBlock.TextWrapping = TextWrapping.Wrap;
  PredictionBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
  PredictionBlock.FontFamily = Fonts.TextFamily11;
  PredictionBlock.TextAlignment = TextAlignment.Justify;
  PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
  PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
  
  for (int k = 0; k < P.Length; k++)
  {
      if ((P[k]>0)&&(P[k] < 20))
      {
          arg1 = "Nakshatra_Reading";
          // Loads into gPredictionText the paragraph numbered P[k], using the nakshatra value and
          // dRecord[5]. The text must be read before the next DallaRa call overwrites it.
          DallaRa.GlobalFunction.GetNakshatraPrediction(arg1, (ushort)(dRecord[4] + 1), (ushort)dRecord[5], (ushort)(Convert.ToByte(P[k])), ChartType);
          tempLen = DallaRa.GlobalFunction.gPredictionText.Length;
          ThemePalette nff = default(ThemePalette);
          nff = GlobalState.LoadFontSchemeWithCount();
          // Value 1 selects TextFamily11 and 2 selects TextFamily16. Any other value keeps the
          // PredictionFont already set.
          if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
              PredictionFont = nff.TextFamily11;
          else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
              PredictionFont = nff.TextFamily16;
          // Strips trailing CRLF pairs so Split does not yield empty trailing lines, e.g.
          // "A\r\nB\r\n\r\n" becomes "A\r\nB" and splits into two lines.
          while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
              DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
          if (DallaRa.GlobalFunction.gPredictionText.Length < 5)    //if less than 5 characters
                continue;
          string[] arr = DallaRa.GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
          for (int i = 0; i < arr.Length; i++)
          {
              arg2 = arr[i];
              // Blank lines are dropped while no overflow is in progress. With OverflowState
              // nonzero they are kept and counted in EmptyLineCount.
              if ((OverflowState == 0) && (arr[i] == ""))
                  continue;
              if (arg2.Length == 0)
                EmptyLineCount++;
              
              // Places one paragraph in pieces. Each pass fits as much as the remaining width and
              // height allow, then either stops or starts a new page and places the rest.
              do
              {
                  if (arg2.Length > 0)
                      AppendFittedLine(iMaxWidth * ScaleX, BlockHeight2, arg2 + "\r\n", LineSpacing2, out outLine, ref OverflowState, arr.Length);
                  else
                      outLine = "";
                  // AddPredictionLine returns how many characters of arg2 it consumed, and the
                  // next line uses that count to drop them.
                  ilineHeight = TextLayout.AddPredictionLine(outLine, arg2, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                  arg2 = arg2.Substring(ilineHeight);           //Prepare for the subsequent strings.
                  // The loop exits only once the line is fully placed and, in addition, either no
                  // overflow is pending (OverflowState is not 100) or this is the final line. If a
                  // line is fully placed while an overflow is still pending, a page break is
                  // forced anyway. This test uses "i >= arr.Length - 1", as the other blocks do.
                  if ((arg2.Length <= 0) && (OverflowState != 100 || i >= (arr.Length - 1)))
                      break;
                  
                  // Closes the current page and opens a new one at the initial origin with zero
                  // increments. The remainder of arg2 then continues on the new page.
                  FinishPageAndStart(iXini, 0, iYini, 0, iMaxWidth, iMaxHeight);
              } while (arg2.Length > 0);
          }
      }
        else if (P[k] == 0)
        {
            // Each zero code emits exactly one shloka and advances the category counters.
            // Nakshatra shlokas run 1 to 5, rashi 1 to 8, and gana, yoni and planet have one each.
            if (odd == 0)
            {
                arg1 = "Shlokas_on_Nakshatra";
                DallaRa.GlobalFunction.GetShlokas(arg1, (ushort)(dRecord[4] + 1),(ushort) count, ChartType);
                count++;
                if (count > 5)
                {
                    odd++;
                    count=1;
                }
            }
            else if (odd == 1)
            {
                arg1 = "Shlokas_on_Rashi";
                DallaRa.GlobalFunction.GetShlokas(arg1, (ushort)(dRecord[2] + 1), (ushort)count, ChartType);
                count++;
                if (count > 8)
                {
                    odd++;
                    count = 1;
                }
            }
           else if (odd == 2)
            {
                arg1 = "Shlokas_on_Gana";
                DallaRa.GlobalFunction.GetShlokas(arg1, (ushort)(dRecord[9] + 1), (ushort)count, ChartType);
                count++;
                // This check and the three after it end their categories after a single shloka
                // because count starts at 1.
                if (count > 1)
                {
                    odd++;
                    count=1;
                }
            }
            else if (odd == 3)
           {
               arg1 = "Shlokas_on_Yoni";
               DallaRa.GlobalFunction.GetShlokas(arg1, (ushort)(dRecord[10] + 1), (ushort)count, ChartType);
               count++;
               if (count > 1)
               {
                   odd++;
                   count = 1;
               }
           }
           else if (odd == 4)
           {
               arg1 = "Shlokas_on_Planet";
               // Unlike the other lookups, dRecord[3] is passed without adding one.
               DallaRa.GlobalFunction.GetShlokas(arg1, (ushort)dRecord[3], (ushort)count, ChartType);
               count++;
               if (count > 1)
               {
                   odd++;
                   count = 1;
               }
           }
            // If the last nakshatra text was short, the shloka text is cleared and the section and
            // its spacer are skipped.
            if (tempLen < 5)  // if less than 5 characters
            {
                DallaRa.GlobalFunction.gPredictionText = "";
            continue;
            }
            
            while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);

            string[] arr = DallaRa.GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            for (int i = 0; i < arr.Length; i++)
            {
                // Shloka lines are indented with a tab. A final line under 15 characters gets
                // three tabs instead, so a short closing line sits further right.
                arg2 = "\t" + arr[i];
                if ((i == arr.Length - 1) && (arr[i].Length < 15))
                    arg2 = "\t\t\t" + arr[i];
                if ((OverflowState == 0) && (arr[i] == ""))
                    continue;
                if (arg2.Length == 0)
                    EmptyLineCount++;
               
                do
                {
                    if (arg2.Length > 0)
                        AppendFittedLine(iMaxWidth * ScaleX, BlockHeight2, arg2 + "\r\n", LineSpacing2, out outLine, ref OverflowState, arr.Length + 9);
                    else
                        outLine = "";

                    while (outLine.EndsWith("\r\n"))
                        outLine = outLine.Substring(0, outLine.Length - 2);
                    
                    // Each shloka piece becomes its own left-aligned TextBlock in the heading font
                    // and ThemeColor30. It is embedded inline so it stands apart from the
                    // justified prose.
                    TextBlock tbox1 = new TextBlock();
                    tbox1.Width = ContentPanel.Width;
                    tbox1.FontSize = (HeadingFontSize);
                    tbox1.FontFamily = Fonts.TextFamily12;
                    tbox1.FontWeight = GetFontWeight(Fonts.TextStyle12);
                    tbox1.FontStyle = GetFontStyle(Fonts.TextStyle12);
                    tbox1.LineHeight = LineSpacing * FontScale;
                    tbox1.TextWrapping = TextWrapping.Wrap;
                    tbox1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    tbox1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor30);
                    tbox1.Text = outLine;
                    tbox1.TextAlignment = TextAlignment.Left;
                    PredictionBlock.Inlines.Add(tbox1);
                    
                    // Here the consumed count is just the trimmed piece length, because the shloka
                    // is not measured through AddPredictionLine.
                    ilineHeight = outLine.Length;
                    arg2 = arg2.Substring(ilineHeight);
                    if ((arg2.Length <= 0) && (OverflowState != 100 || i >= (arr.Length - 1)))
                        break;
                    
                    FinishPageAndStart(iXini, 0, iYini, 0, iMaxWidth, iMaxHeight);
                } while (arg2.Length > 0);
            }
      }
      else if (P[k] == 20)  //Paya predictions
      {
          arg1 = "Paya_Vichar";
          // Paya text is selected by dRecord[18] plus one. It is then laid out exactly like a
          // nakshatra section.
          DallaRa.GlobalFunction.GetPayaVicharPrediction(arg1, (ushort)(dRecord[18] + 1), ChartType);

          ThemePalette nff = default(ThemePalette);
          nff = GlobalState.LoadFontSchemeWithCount();
          if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
              PredictionFont = nff.TextFamily11;
          else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
              PredictionFont = nff.TextFamily16;
          while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
              DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
          if (DallaRa.GlobalFunction.gPredictionText.Length < 5)    //if less than 5 characters
              continue;
          string[] arr = DallaRa.GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
          for (int i = 0; i < arr.Length; i++)
          {
              arg2 = arr[i];

              if ((OverflowState == 0) && (arr[i] == ""))
                  continue;

              if (arg2.Length == 0)
                  EmptyLineCount++;

              do
              {
                  if (arg2.Length > 0)
                      AppendFittedLine(iMaxWidth * ScaleX, BlockHeight2, arg2 + "\r\n", LineSpacing2, out outLine, ref OverflowState, arr.Length);
                  else
                      outLine = "";
                  ilineHeight = TextLayout.AddPredictionLine(outLine, arg2, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                  arg2 = arg2.Substring(ilineHeight);           //Prepare for the subsequent strings.
                  if ((arg2.Length <= 0) && (OverflowState != 100 || i >= (arr.Length - 1)))
                      break;

                  FinishPageAndStart(iXini, 0, iYini, 0, iMaxWidth, iMaxHeight);
              } while (arg2.Length > 0);
          }
      }
        else if (P[k] == 30)
        {
            arg1 = "Moon_Reading";
            // Moon's Rasi entry minus the entry at index 0 is reduced by FloorRemainderFloat with
            // 12 and shifted up by one. This gives a 1-based value relative to Rasi[0], which
            // selects the Moon reading.
            ushort rasi = (ushort)(CalculationHelpers.FloorRemainderFloat(DallaRa.GlobalFunction.ActiveSet.Rasi[2] - DallaRa.GlobalFunction.ActiveSet.Rasi[0], 12f) + 1f);
            DallaRa.GlobalFunction.GetSunMoonMarsPrediction(arg1, rasi, 1, ChartType);
            ThemePalette nff = default(ThemePalette);
            nff = GlobalState.LoadFontSchemeWithCount();
            if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                PredictionFont = nff.TextFamily11;
            else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                PredictionFont = nff.TextFamily16;
            while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
            if (DallaRa.GlobalFunction.gPredictionText.Length < 5)    //if less than 5 characters
                continue;
            string[] arr = DallaRa.GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            for (int i = 0; i < arr.Length; i++)
            {
                arg2 = arr[i];
                if ((OverflowState == 0) && (arr[i] == ""))
                    continue;
                if (arg2.Length == 0)
                    EmptyLineCount++;
                
                do
                {
                    if (arg2.Length > 0)
                        AppendFittedLine(iMaxWidth * ScaleX, BlockHeight2, arg2 + "\r\n", LineSpacing2, out outLine, ref OverflowState, arr.Length);
                    else
                        outLine = "";
                    ilineHeight = TextLayout.AddPredictionLine(outLine, arg2, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    arg2 = arg2.Substring(ilineHeight);           //Prepare for the subsequent strings.
                    if ((arg2.Length <= 0) && (OverflowState != 100 || i >= (arr.Length - 1)))
                        break;
                    
                    FinishPageAndStart(iXini, 0, iYini, 0, iMaxWidth, iMaxHeight);
                } while (arg2.Length > 0);
            }
        }
        else if (P[k] == 40)
        {
            arg1 = "Sun_Reading";
            // Same relative calculation as the Moon reading, using Rasi[1] for the Sun.
            ushort rasi = (ushort)(CalculationHelpers.FloorRemainderFloat(DallaRa.GlobalFunction.ActiveSet.Rasi[1] - DallaRa.GlobalFunction.ActiveSet.Rasi[0], 12f) + 1f);
            DallaRa.GlobalFunction.GetSunMoonMarsPrediction(arg1, rasi, 1, ChartType);
            ThemePalette nff = default(ThemePalette);
            nff = GlobalState.LoadFontSchemeWithCount();
            if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                PredictionFont = nff.TextFamily11;
            else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                PredictionFont = nff.TextFamily16;
            while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
            if (DallaRa.GlobalFunction.gPredictionText.Length < 5)    //if less than 5 characters
                continue;
            string[] arr = DallaRa.GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            for (int i = 0; i < arr.Length; i++)
            {
                arg2 = arr[i];
                if ((OverflowState == 0) && (arr[i] == ""))
                    continue;
                if (arg2.Length == 0)
                    EmptyLineCount++;
                
                do
                {
                    if (arg2.Length > 0)
                        AppendFittedLine(iMaxWidth * ScaleX, BlockHeight2, arg2 + "\r\n", LineSpacing2, out outLine, ref OverflowState, arr.Length);
                    else
                        outLine = "";
                    ilineHeight = TextLayout.AddPredictionLine(outLine, arg2, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    arg2 = arg2.Substring(ilineHeight);           //Prepare for the subsequent strings.
                    if ((arg2.Length <= 0) && (OverflowState != 100 || i >= (arr.Length - 1)))
                        break;
                    
                    FinishPageAndStart(iXini, 0, iYini, 0, iMaxWidth, iMaxHeight);
                } while (arg2.Length > 0);
            }
        }
        else if (P[k] == 50)
        {
            arg1 = "Mars_Reading";
            // Same relative calculation using Rasi[3] for Mars.
            ushort rasi = (ushort)(CalculationHelpers.FloorRemainderFloat(DallaRa.GlobalFunction.ActiveSet.Rasi[3] - DallaRa.GlobalFunction.ActiveSet.Rasi[0], 12f) + 1f);
            DallaRa.GlobalFunction.GetSunMoonMarsPrediction(arg1, rasi, 1, ChartType);
            ThemePalette nff = default(ThemePalette);
            nff = GlobalState.LoadFontSchemeWithCount();
            if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                PredictionFont = nff.TextFamily11;
            else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                PredictionFont = nff.TextFamily16;
            while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
            if (DallaRa.GlobalFunction.gPredictionText.Length < 5)    //if less than 5 characters
                continue;
            string[] arr = DallaRa.GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            for (int i = 0; i < arr.Length; i++)
            {
                arg2 = arr[i];
                if ((OverflowState == 0) && (arr[i] == ""))
                    continue;

                if (arg2.Length == 0)
                    EmptyLineCount++;
                
                do
                {
                    if (arg2.Length > 0)
                        AppendFittedLine(iMaxWidth * ScaleX, BlockHeight2, arg2 + "\r\n", LineSpacing2, out outLine, ref OverflowState, arr.Length);
                    else
                        outLine = "";
                    ilineHeight = TextLayout.AddPredictionLine(outLine, arg2, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    arg2 = arg2.Substring(ilineHeight);           //Prepare for the subsequent strings.
                    if ((arg2.Length <= 0) && (OverflowState != 100 || i >= (arr.Length - 1)))
                        break;

                    FinishPageAndStart(iXini, 0, iYini, 0, iMaxWidth, iMaxHeight);
                } while (arg2.Length > 0);
            }
        }
      // Adds a small empty inline, 6 points scaled with half line height, as the gap after each
      // placed section. Sections that were skipped by continue get no gap.
      EmptyLineCount++;
      outLine = "";
      TextBlock tb = new TextBlock();
      tb.FontSize = (6 * FontScale);
      tb.Text = outLine;
      tb.LineHeight = (LineSpacing * FontScale) / 2;
      tb.Width = ContentPanel.Width;
      PredictionBlock.Inlines.Add(tb);
  }
   
  // The block is attached only after all sections are placed, so every inline added above ends up
  // in this nesting.
  SectionStack.Children.Add(PredictionBlock);
  ContentPanel.Children.Add(SectionStack);
  Page.Children.Add(ContentPanel);        
 }

        /// <summary>
        /// Fetches the Rudraksh table header for the current chart type and draws it centred in the
        /// TextFamily09 font of a freshly loaded scheme.
        /// </summary>
        private void BuildRudrakshHeader(double iXini, double iXinc, double iYini, double iYinc, double iMaxWidth, double iMaxHeight)
        {
  string arg = DallaRa.GlobalFunction.GetTable_Header("Rudraksh", ChartType, 0);
  ThemePalette sniff = default(ThemePalette);
  sniff = GlobalState.LoadFontSchemeWithCount();
  AddCenteredText(sniff.TextFamily09, arg, iXini, iXinc, iYini, iYinc, iMaxWidth, iMaxHeight);
        }
        /// <summary>
        /// Builds the Rudraksh reading from four prediction texts, numbered 1 to 4. A centred notes
        /// section comes before the third, and a list of recommended items is substituted into the
        /// fourth.
        /// </summary>
        private void BuildRudrakshReading(double iXini, double iXinc, double iYini, double iYinc, double iMaxWidth, double iMaxHeight)
        {
  string arg2 = "";
  // Records the current key once, even if this method is called again for the same key.
  if (!RenderedKeys.Contains(CurrentKey))
    RenderedKeys.Add(CurrentKey);
  // When an edited version of this prediction is printed instead, none of the layout below runs
  // and nothing more is added.
  if (TryPrintEditedPrediction(iXini, iXinc, iYini, iYinc, iMaxWidth, iMaxHeight))
    return;
  // Layout setup comes after the edited-text check, so it runs only when generated text is
  // printed.
  SetupColumnLayout(iXini, iXinc, iYini, iYinc, iMaxWidth, iMaxHeight);
  int ilineHeight = 0;
  DallaRa.Prediction aNumber = new DallaRa.Prediction();
  
  ResetMeasure();
  SectionStack = new StackPanel();

  PredictionBlock = new TextBlock();

  PredictionBlock.Height = BlockHeight2;
  PredictionBlock.Width = ContentPanel.Width;
  PredictionBlock.TextWrapping = TextWrapping.Wrap;
  PredictionBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
  PredictionBlock.FontFamily = Fonts.TextFamily11;
  PredictionBlock.TextAlignment = TextAlignment.Justify;
  PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
  PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
  string outLine = "";
for (int x = 0; x < 4; x++)
{
  // Each pass loads text number x+1 into gPredictionText, overwriting the previous pass's text.
  aNumber.CallRudrakshPrediction((byte)(x+1),ChartType);
  if (x == 2)
  {
      // Before the third text, the Rudraksh table notes are inserted as a centred section. It uses
      // the PredictionFont chosen in the previous pass, because this pass selects its font only
      // later.
      outLine = DallaRa.GlobalFunction.GetTable_Notes("Rudraksh", ChartType, 1);
      AddCenteredSection(outLine, iMaxWidth * ScaleX, PredictionFont, iXini, iYini, iMaxWidth, iMaxHeight);
      
  }
    if (x == 3)
    {
        // Joins the reading items with separatorText and a space, then drops the last two
        // characters. For example, with items A and B and a comma separator, "A, B, " becomes "A,
        // B". An empty list leaves the text empty.
        ArrayList rRec = aNumber.GetRudrakshReading();
        outLine = "";
        for (int j = 0; j < rRec.Count; j++)
            outLine += rRec[j].ToString() + separatorText + " ";
        if (outLine.Length > 1)
            outLine = outLine.Substring(0, outLine.Length - 2);

        // The joined list replaces every "<Rudraksh>" placeholder in the fourth text.
        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Replace("<Rudraksh>", outLine);
    }
    // Trailing CRLF pairs are trimmed so that Split produces no empty final lines.
    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
      
    ThemePalette nff = default(ThemePalette);
    nff = GlobalState.LoadFontSchemeWithCount();
    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
        PredictionFont = nff.TextFamily11;
    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
        PredictionFont = nff.TextFamily16;
    // Unlike the nakshatra sections, there is no minimum-length check here, so even short text is
    // split and placed.
    string[] arr = DallaRa.GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
    for (int i = 0; i < arr.Length; i++)
    {
        arg2 = arr[i];
        if ((OverflowState == 0) && (arr[i] == ""))
            continue;
        if (arg2.Length == 0)
            EmptyLineCount++;
      
        do
        {
            if (arg2.Length > 0)
                AppendFittedLine(iMaxWidth * ScaleX, BlockHeight2, arg2 + "\r\n", LineSpacing2, out outLine, ref OverflowState, arr.Length);
            else
                outLine = "";
            // Returns the number of characters consumed. arg2 is cut by that amount, and when a
            // piece is left over and a new page is needed the loop continues on the next page.
            ilineHeight = TextLayout.AddPredictionLine(outLine, arg2, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

          arg2 = arg2.Substring(ilineHeight);           //Prepare for the subsequent strings.
        if (arg2.Length <= 0 && ( OverflowState != 100 || i >= (arr.Length - 1)))
          break;
        
        FinishPageAndStart(iXini, 0, iYini, 0, iMaxWidth, iMaxHeight);
      } while (arg2.Length > 0);
    }
    // Spacers follow only the first three texts, so no gap is left after the last one.
    if (x < 3)
    {
        EmptyLineCount++;
        outLine = "";
        TextBlock tb = new TextBlock();
        tb.FontSize = (6 * FontScale);
        tb.Text = outLine;
        tb.LineHeight = (LineSpacing * FontScale) / 2;
        tb.Width = ContentPanel.Width;
        PredictionBlock.Inlines.Add(tb);
    }
}
  // Attaches the finished block the same way as the nakshatra reading, after all four texts are
  // placed.
  SectionStack.Children.Add(PredictionBlock);
  ContentPanel.Children.Add(SectionStack);
  Page.Children.Add(ContentPanel);
        }
        /// <summary>
        /// Fetches the Sadesati prediction table header for the current chart type and draws it
        /// centred in TextFamily09, the same way as the Rudraksh header.
        /// </summary>
        private void BuildSadesatiHeader(double iXini, double iXinc, double iYini, double iYinc, double iMaxWidth, double iMaxHeight)
        {
  string arg = DallaRa.GlobalFunction.GetTable_Header("Sadesati_Prediction", ChartType, 0);
  ThemePalette sniff = default(ThemePalette);
  sniff = GlobalState.LoadFontSchemeWithCount();
  AddCenteredText(sniff.TextFamily09, arg, iXini, iXinc, iYini, iYinc, iMaxWidth, iMaxHeight);
        }
    }
}
