/*
 * Fills the control's PredictionDocument with prediction text for a day, a week, a year, or a
 * detailed view that adds a month-by-month part. Each Build method clears the document and calls
 * DallaRa.Prediction methods in turn. After each call it reads the shared static
 * GlobalFunction.gPredictionText before making the next call, so the order of calls matters. Each
 * piece of text becomes a TextBlock in one Paragraph: headings are centred in ThemeColor03, and
 * body text is justified in ThemeColor27. ReplacePlaceholders fills tag markers in one transit
 * reading with localized names, then restores LanguageResources through SelectLanguageResources.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Documents.Serialization;
using System.Windows.Shell;
using System.Data.SQLite;
using System.Xml.XPath;
using System.Security.Principal;
using System.Resources;
using DallaRa;

using Microsoft.Win32;

using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Printing;

namespace Horoscope
{
  public sealed partial class LeoPrediction : UserControl
  {
    /// <summary>
    /// Builds the one-day view. It shows a heading with the date and a weekday name, then one
    /// justified block holding the three daily prediction parts joined in order.
    /// </summary>
    private void BuildDailyPrediction()
    {
      string text = "";
      // Clearing first makes each build replace the document's content instead of appending to it.
      this.PredictionDocument.Blocks.Clear();
      string text2;
      DallaRa.Prediction prediction = new DallaRa.Prediction();
      DallaRa.Astronomy astronomy = new DallaRa.Astronomy();
      ThemePalette palette = default(ThemePalette);
      byte area1 = 0;
      byte area2 = 0;
      byte area3 = 0;
      // The arguments go in the order month, year, day. The three area bytes start at 0 and are
      // filled through ref. They are then passed unchanged to every GetDailyPrediction call below,
      // so this call has to come before the loop.
      prediction.GetDailyPredictionCalcWithArea(this.ReferenceDate.Month, this.ReferenceDate.Year, this.ReferenceDate.Day, ref area1, ref area2, ref area3);
      Paragraph paragraph = new Paragraph();
      TextBlock textBlock = new TextBlock();
      FontFamily fontFamily = new FontFamily();
      DallaRa.DtType dtType = default(DallaRa.DtType);
      dtType.Day = this.ReferenceDate.Day;
      dtType.Month = this.ReferenceDate.Month;
      dtType.Year = this.ReferenceDate.Year;
      // Every "/" in the DateToStr result is replaced with akei. ReplacePlaceholders applies the
      // same substitution to the dates it inserts.
      text2 = dtType.DateToStr().Replace("/", this.akei);
      // The weekday index is the remainder by 7 of the Astronomy.Days count, shifted by dZone/360
      // minus TCor/24 and by one day. The cast to short drops the fraction. For example, a shifted
      // value of 9.3 leaves 2.3 and selects akef[2].
      short weekDay = (short)CalculationHelpers.FloorRemainder(astronomy.Days(dtType, DallaRa.GlobalFunction.ActiveSet.TOB) + ((double)DallaRa.GlobalFunction.ActiveSet.dZone / 360.0 - (double)DallaRa.GlobalFunction.ActiveSet.TCor / 24.0) - 1.0, 7.0);
      textBlock = new TextBlock();
      // The heading uses TextFamily11 from akeq and the fixed width AyanamsaValue. The body block
      // below has no width set.
      textBlock.FontFamily = this.akeq.TextFamily11;
      textBlock.FontSize = (double)this.aken;
      textBlock.Width = this.AyanamsaValue;
      textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
      textBlock.TextAlignment = TextAlignment.Justify;
      textBlock.TextWrapping = TextWrapping.Wrap;
      textBlock.Text = text2 + " " + this.akef[(int)weekDay] + "\r\n";
      paragraph.Inlines.Add(textBlock);
      text2 = "";
      // Each part's text is read from gPredictionText right after its GetDailyPrediction call and
      // appended with a line break. After parts 1, 2 and 3, text2 holds three lines in that order.
      DallaRa.GlobalFunction.gPredictionText = "";
      byte part = 1;
      while (part <= 3)
      {
        prediction.GetDailyPrediction(part, area1, area2, area3, this.akem);
        text2 = text2 + DallaRa.GlobalFunction.gPredictionText + "\r\n";
        part++;
      }
      // A PredictionFontFamily of 1 picks TextFamily11 and 2 picks TextFamily16. Any other value
      // leaves fontFamily as the default-constructed FontFamily created above.
      palette = GlobalState.LoadDefaultFontScheme();
      if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
      {
        fontFamily = palette.TextFamily11;
      }
      else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
      {
        fontFamily = palette.TextFamily16;
      }
      textBlock = new TextBlock();
      textBlock.FontFamily = fontFamily;
      textBlock.FontSize = (double)this.aken;
      textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
      textBlock.TextAlignment = TextAlignment.Justify;
      textBlock.TextWrapping = TextWrapping.Wrap;
      // The daily parts are used as returned, with no trimming of trailing line breaks, unlike the
      // yearly and transit text.
      textBlock.Text = text2;
      paragraph.Inlines.Add(textBlock);
      this.PredictionDocument.FontSize = (double)this.aken;
      this.PredictionDocument.Background = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
      this.PredictionDocument.Blocks.Add(paragraph);
      // FromDatabase copies the global flag only after all prediction calls have run. aket keeps
      // the document's font family as it stands after the build.
      this.FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;
      this.akes = text;
      this.aket = this.PredictionDocument.FontFamily;
    }

    /// <summary>
    /// Builds the weekly view from one GetWeeklyPrediction call. MatchingIndex and monthIndex are
    /// passed one-based, so index 0 becomes 1. The resulting text becomes a single justified block
    /// with no heading.
    /// </summary>
    private void BuildWeeklyPrediction()
    {
      string text = "";
      this.PredictionDocument.Blocks.Clear();
      DallaRa.Prediction prediction = new DallaRa.Prediction();
      ThemePalette palette = default(ThemePalette);
      prediction.GetWeeklyPrediction(this.MatchingIndex + 1, (int)this.Variant, this.monthIndex + 1, this.akem);
      Paragraph paragraph = new Paragraph();
      TextBlock textBlock = new TextBlock();
      FontFamily fontFamily = new FontFamily();
      palette = GlobalState.LoadDefaultFontScheme();
      // Uses the same font rule as the daily view: 1 gives TextFamily11, 2 gives TextFamily16, and
      // otherwise the default FontFamily is kept.
      if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
      {
        fontFamily = palette.TextFamily11;
      }
      else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
      {
        fontFamily = palette.TextFamily16;
      }
      textBlock = new TextBlock();
      textBlock.FontFamily = fontFamily;
      textBlock.FontSize = (double)this.aken;
      textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
      textBlock.TextAlignment = TextAlignment.Justify;
      textBlock.TextWrapping = TextWrapping.Wrap;
      textBlock.Text = DallaRa.GlobalFunction.gPredictionText + "\r\n";
      paragraph.Inlines.Add(textBlock);
      this.PredictionDocument.FontSize = (double)this.aken;
      this.PredictionDocument.Background = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
      this.PredictionDocument.Blocks.Add(paragraph);
      this.FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;
      this.akes = text;
      this.aket = this.PredictionDocument.FontFamily;
    }

    /// <summary>
    /// Builds the yearly view. When CheckDetailedPredictionAvalability returns true, nine yearly
    /// sections numbered 0 to 8 are shown. Otherwise six transit readings numbered 1 to 6 from
    /// GetGocharReading are shown instead.
    /// </summary>
    private void BuildYearlyPrediction()
    {
      string text = "";
      this.PredictionDocument.Blocks.Clear();
      string text2;
      DallaRa.Prediction prediction = new DallaRa.Prediction();
      new DallaRa.Astronomy();
      ThemePalette palette = default(ThemePalette);
      Paragraph paragraph = new Paragraph();
      TextBlock textBlock = new TextBlock();
      FontFamily fontFamily = new FontFamily();
      if (prediction.CheckDetailedPredictionAvalability((int)this.Variant, this.akem))
      {
        byte section = 0;
        while (section < 9)
        {
          // The section number is passed as both the second and third argument. The text read
          // below belongs to this section because it is read before the next iteration's call
          // overwrites gPredictionText.
          prediction.GetYearlyPrediction((int)this.Variant, section, section, this.akem);
          palette = GlobalState.LoadDefaultFontScheme();
          // The font is chosen again on each pass. When PredictionFontFamily is neither 1 nor 2,
          // the previous pass's value, or the default, carries over.
          if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
          {
            fontFamily = palette.TextFamily11;
          }
          else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
          {
            fontFamily = palette.TextFamily16;
          }
          // Removes every trailing CRLF pair, and exactly one is appended below, so each block
          // ends with a single line break. For example, "text\r\n\r\n" becomes "text" and then
          // "text\r\n". An empty string stays empty because EndsWith is false for it.
          while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
          {
            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
          }
          // Section 0 never gets a heading. A later section gets one only when its trimmed text is
          // longer than two characters. A section trimmed to "" still adds a body block, holding
          // just "\r\n".
          if (section > 0 && DallaRa.GlobalFunction.gPredictionText.Length > 2)
          {
            // The heading text comes from the "YearlyPredictionNew" table, keyed by the language
            // value akem and the section number.
            text2 = DallaRa.GlobalFunction.GetTable_Header("YearlyPredictionNew", this.akem, section);
            palette = default(ThemePalette);
            palette = GlobalState.LoadDefaultFontScheme();
            textBlock = new TextBlock();
            textBlock.FontFamily = fontFamily;
            textBlock.FontSize = (double)this.aken;
            textBlock.Width = this.AyanamsaValue;
            textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textBlock.TextAlignment = TextAlignment.Center;
            textBlock.TextWrapping = TextWrapping.Wrap;
            textBlock.Text = text2 + "\r\n";
            paragraph.Inlines.Add(textBlock);
          }
          text2 = DallaRa.GlobalFunction.gPredictionText + "\r\n";
          textBlock = new TextBlock();
          textBlock.FontFamily = fontFamily;
          textBlock.FontSize = (double)this.aken;
          textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
          textBlock.TextAlignment = TextAlignment.Justify;
          textBlock.TextWrapping = TextWrapping.Wrap;
          textBlock.Text = text2;
          paragraph.Inlines.Add(textBlock);
          section = (byte)(section + 1);
        }
      }
      else
      {
        // Transit readings 1, 2 and 3 are requested one at a time. Each call overwrites
        // gPredictionText, so its text is trimmed and turned into a block before the next request.
        prediction.GetGocharReading(this.Variant, 1, this.akem);
        palette = GlobalState.LoadDefaultFontScheme();
        if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
        {
          fontFamily = palette.TextFamily11;
        }
        else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
        {
          fontFamily = palette.TextFamily16;
        }
        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
        {
          DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
        }
        text2 = DallaRa.GlobalFunction.gPredictionText + "\r\n";
        textBlock = new TextBlock();
        textBlock.FontFamily = fontFamily;
        textBlock.FontSize = (double)this.aken;
        textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
        textBlock.TextAlignment = TextAlignment.Justify;
        textBlock.TextWrapping = TextWrapping.Wrap;
        textBlock.Text = text2;
        paragraph.Inlines.Add(textBlock);
        prediction.GetGocharReading(this.Variant, 2, this.akem);
        palette = GlobalState.LoadDefaultFontScheme();
        if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
        {
          fontFamily = palette.TextFamily11;
        }
        else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
        {
          fontFamily = palette.TextFamily16;
        }
        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
        {
          DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
        }
        text2 = DallaRa.GlobalFunction.gPredictionText + "\r\n";
        textBlock = new TextBlock();
        textBlock.FontFamily = fontFamily;
        textBlock.FontSize = (double)this.aken;
        textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
        textBlock.TextAlignment = TextAlignment.Justify;
        textBlock.TextWrapping = TextWrapping.Wrap;
        textBlock.Text = text2;
        paragraph.Inlines.Add(textBlock);
        prediction.GetGocharReading(this.Variant, 3, this.akem);
        palette = GlobalState.LoadDefaultFontScheme();
        if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
        {
          fontFamily = palette.TextFamily11;
        }
        else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
        {
          fontFamily = palette.TextFamily16;
        }
        // Only reading 3 goes through ReplacePlaceholders, which rewrites gPredictionText in
        // place. It has to run after the GetGocharReading call for reading 3 and before the
        // trimming loop reads the text.
        this.ReplacePlaceholders();
        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
        {
          DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
        }
        text2 = DallaRa.GlobalFunction.gPredictionText + "\r\n";
        textBlock = new TextBlock();
        textBlock.FontFamily = fontFamily;
        textBlock.FontSize = (double)this.aken;
        textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
        textBlock.TextAlignment = TextAlignment.Justify;
        textBlock.TextWrapping = TextWrapping.Wrap;
        textBlock.Text = text2;
        paragraph.Inlines.Add(textBlock);
        // Readings 4, 5 and 6 follow, numbered as 4 + reading for reading values 0, 1 and 2. Each
        // is handled the same way as readings 1 and 2.
        byte reading = 0;
        while (reading < 3)
        {
          prediction.GetGocharReading(this.Variant, (byte)(4 + reading), this.akem);
          palette = GlobalState.LoadDefaultFontScheme();
          if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
          {
            fontFamily = palette.TextFamily11;
          }
          else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
          {
            fontFamily = palette.TextFamily16;
          }
          while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
          {
            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
          }
          text2 = DallaRa.GlobalFunction.gPredictionText + "\r\n";
          textBlock = new TextBlock();
          textBlock.FontFamily = fontFamily;
          textBlock.FontSize = (double)this.aken;
          textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
          textBlock.TextAlignment = TextAlignment.Justify;
          textBlock.TextWrapping = TextWrapping.Wrap;
          textBlock.Text = text2;
          paragraph.Inlines.Add(textBlock);
          reading = (byte)(reading + 1);
        }
      }
      // The paragraph is added to the document only once, after every block for either branch has
      // been appended to it.
      this.PredictionDocument.FontSize = (double)this.aken;
      this.PredictionDocument.Background = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
      this.PredictionDocument.Blocks.Add(paragraph);
      this.FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;
      this.akes = text;
      this.aket = this.PredictionDocument.FontFamily;
    }

    /// <summary>
    /// Builds the detailed view. It starts with the same yearly sections or transit readings as
    /// BuildYearlyPrediction, chosen by the same availability check, and then adds a twelve-month
    /// part with up to eight headed readings per month.
    /// </summary>
    private void BuildDetailedPrediction()
    {
      string text = "";
      byte narashamsaAtEnd = 0;
      byte narashamsaAtStart = 0;
      this.PredictionDocument.Blocks.Clear();
      string text2;
      DallaRa.Prediction prediction = new DallaRa.Prediction();
      new DallaRa.Astronomy();
      ThemePalette palette = default(ThemePalette);
      Paragraph paragraph = new Paragraph();
      TextBlock textBlock = new TextBlock();
      FontFamily fontFamily = new FontFamily();
      // This branch repeats the yearly view's steps exactly: the same section loop, heading rule,
      // trimming, and placeholder filling for transit reading 3.
      if (prediction.CheckDetailedPredictionAvalability((int)this.Variant, this.akem))
      {
        byte section = 0;
        while (section < 9)
        {
          prediction.GetYearlyPrediction((int)this.Variant, section, section, this.akem);
          palette = GlobalState.LoadDefaultFontScheme();
          if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
          {
            fontFamily = palette.TextFamily11;
          }
          else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
          {
            fontFamily = palette.TextFamily16;
          }
          while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
          {
            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
          }
          if (section > 0 && DallaRa.GlobalFunction.gPredictionText.Length > 2)
          {
            text2 = DallaRa.GlobalFunction.GetTable_Header("YearlyPredictionNew", this.akem, section);
            palette = default(ThemePalette);
            palette = GlobalState.LoadDefaultFontScheme();
            textBlock = new TextBlock();
            textBlock.FontFamily = fontFamily;
            textBlock.FontSize = (double)this.aken;
            textBlock.Width = this.AyanamsaValue;
            textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textBlock.TextAlignment = TextAlignment.Center;
            textBlock.TextWrapping = TextWrapping.Wrap;
            textBlock.Text = text2 + "\r\n";
            paragraph.Inlines.Add(textBlock);
          }
          text2 = DallaRa.GlobalFunction.gPredictionText + "\r\n";
          textBlock = new TextBlock();
          textBlock.FontFamily = fontFamily;
          textBlock.FontSize = (double)this.aken;
          textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
          textBlock.TextAlignment = TextAlignment.Justify;
          textBlock.TextWrapping = TextWrapping.Wrap;
          textBlock.Text = text2;
          paragraph.Inlines.Add(textBlock);
          section = (byte)(section + 1);
        }
      }
      else
      {
        prediction.GetGocharReading(this.Variant, 1, this.akem);
        palette = GlobalState.LoadDefaultFontScheme();
        if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
        {
          fontFamily = palette.TextFamily11;
        }
        else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
        {
          fontFamily = palette.TextFamily16;
        }
        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
        {
          DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
        }
        text2 = DallaRa.GlobalFunction.gPredictionText + "\r\n";
        textBlock = new TextBlock();
        textBlock.FontFamily = fontFamily;
        textBlock.FontSize = (double)this.aken;
        textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
        textBlock.TextAlignment = TextAlignment.Justify;
        textBlock.TextWrapping = TextWrapping.Wrap;
        textBlock.Text = text2;
        paragraph.Inlines.Add(textBlock);
        prediction.GetGocharReading(this.Variant, 2, this.akem);
        palette = GlobalState.LoadDefaultFontScheme();
        if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
        {
          fontFamily = palette.TextFamily11;
        }
        else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
        {
          fontFamily = palette.TextFamily16;
        }
        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
        {
          DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
        }
        text2 = DallaRa.GlobalFunction.gPredictionText + "\r\n";
        textBlock = new TextBlock();
        textBlock.FontFamily = fontFamily;
        textBlock.FontSize = (double)this.aken;
        textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
        textBlock.TextAlignment = TextAlignment.Justify;
        textBlock.TextWrapping = TextWrapping.Wrap;
        textBlock.Text = text2;
        paragraph.Inlines.Add(textBlock);
        prediction.GetGocharReading(this.Variant, 3, this.akem);
        palette = GlobalState.LoadDefaultFontScheme();
        if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
        {
          fontFamily = palette.TextFamily11;
        }
        else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
        {
          fontFamily = palette.TextFamily16;
        }
        this.ReplacePlaceholders();
        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
        {
          DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
        }
        text2 = DallaRa.GlobalFunction.gPredictionText + "\r\n";
        textBlock = new TextBlock();
        textBlock.FontFamily = fontFamily;
        textBlock.FontSize = (double)this.aken;
        textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
        textBlock.TextAlignment = TextAlignment.Justify;
        textBlock.TextWrapping = TextWrapping.Wrap;
        textBlock.Text = text2;
        paragraph.Inlines.Add(textBlock);
        for (byte reading = 0; reading < 3; reading = (byte)(reading + 1))
        {
          prediction.GetGocharReading(this.Variant, (byte)(4 + reading), this.akem);
          palette = GlobalState.LoadDefaultFontScheme();
          if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
          {
            fontFamily = palette.TextFamily11;
          }
          else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
          {
            fontFamily = palette.TextFamily16;
          }
          while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
          {
            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
          }
          text2 = DallaRa.GlobalFunction.gPredictionText + "\r\n";
          textBlock = new TextBlock();
          textBlock.FontFamily = fontFamily;
          textBlock.FontSize = (double)this.aken;
          textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
          textBlock.TextAlignment = TextAlignment.Justify;
          textBlock.TextWrapping = TextWrapping.Wrap;
          textBlock.Text = text2;
          paragraph.Inlines.Add(textBlock);
        }
      }
      // adaptedPlanets starts null and is filled through ref by MahPredictionCalc for each month.
      // It is indexed with phal - 1 below, so it needs eight entries when reading 8 is shown and
      // seven when it is skipped.
      byte[] adaptedPlanets = null;
      for (int month = 0; month < 12; month++)
      {
        int monthNumber = month + 1;
        // Each month's heading is entry 2 of the "DailyPredictionWithArea" table, followed by the
        // month name and the Variant value, separated by spaces. The first pass (month 0,
        // monthNumber 1) uses monthNames[0].
        text2 = DallaRa.GlobalFunction.GetTable_Header("DailyPredictionWithArea", this.akem, 2);
        string[] array = new string[5] { text2, " ", this.monthNames[monthNumber - 1], " ", this.Variant.ToString() };
        text2 = string.Concat(array);
        palette = default(ThemePalette);
        palette = GlobalState.LoadDefaultFontScheme();
        if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
        {
          fontFamily = palette.TextFamily11;
        }
        else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
        {
          fontFamily = palette.TextFamily16;
        }
        textBlock = new TextBlock();
        textBlock.FontFamily = fontFamily;
        textBlock.FontSize = (double)this.aken;
        textBlock.Width = this.AyanamsaValue;
        textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
        textBlock.TextAlignment = TextAlignment.Center;
        textBlock.TextWrapping = TextWrapping.Wrap;
        textBlock.Text = text2 + "\r\n";
        paragraph.Inlines.Add(textBlock);
        // narashamsaAtEnd and narashamsaAtStart start at 0 and go through ref. The values one
        // month's call leaves behind are passed into the next month's call and into every
        // GetMahPrediction call of the current month.
        prediction.MahPredictionCalc(monthNumber, (int)this.Variant, ref narashamsaAtEnd, ref narashamsaAtStart, ref adaptedPlanets);
        for (byte phal = 1; phal <= 8; phal = (byte)(phal + 1))
        {
          // Reading 8 is skipped when ActiveSet.Sex is 0, so each month then shows seven headed
          // readings instead of eight.
          if (phal == 8 && DallaRa.GlobalFunction.ActiveSet.Sex == 0)
          {
            continue;
          }
          // Each reading's heading comes from the "MahPhal" table, keyed by akem and the reading
          // number 1 to 8.
          text2 = DallaRa.GlobalFunction.GetTable_Header("MahPhal", this.akem, phal);
          palette = GlobalState.LoadDefaultFontScheme();
          if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
          {
            fontFamily = palette.TextFamily11;
          }
          else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
          {
            fontFamily = palette.TextFamily16;
          }
          textBlock = new TextBlock();
          textBlock.FontFamily = fontFamily;
          textBlock.FontSize = (double)this.aken;
          textBlock.Width = this.AyanamsaValue;
          textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
          textBlock.TextAlignment = TextAlignment.Center;
          textBlock.TextWrapping = TextWrapping.Wrap;
          textBlock.Text = text2 + "\r\n";
          paragraph.Inlines.Add(textBlock);
          // The text for this reading is read right after the call. Unlike the yearly and transit
          // text, it is used without removing trailing line breaks.
          prediction.GetMahPrediction(phal, narashamsaAtEnd, narashamsaAtStart, adaptedPlanets[phal - 1], this.akem);
          textBlock = new TextBlock();
          textBlock.FontFamily = fontFamily;
          textBlock.FontSize = (double)this.aken;
          textBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
          textBlock.TextAlignment = TextAlignment.Justify;
          textBlock.TextWrapping = TextWrapping.Wrap;
          textBlock.Text = DallaRa.GlobalFunction.gPredictionText + "\r\n";
          paragraph.Inlines.Add(textBlock);
        }
      }
      this.PredictionDocument.FontSize = (double)this.aken;
      this.PredictionDocument.Background = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
      this.PredictionDocument.Blocks.Add(paragraph);
      this.FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;
      this.akes = text;
      this.aket = this.PredictionDocument.FontFamily;
    }

    /// <summary>
    /// Replaces tag markers in gPredictionText with localized names and dates from
    /// GetRecForTransitReadingDasa, then writes the result back. Tags with suffix 1 to 3 read
    /// entries 1 to 3 of each array, so each array needs at least four entries, and entry 0 is
    /// never read here.
    /// </summary>
    private void ReplacePlaceholders()
    {
      DallaRa.Prediction prediction = new DallaRa.Prediction();
      int[] plPDIRM = null;
      int[] plPDIRA = null;
      int[] plPDIRA2 = null;
      int[] plPDIRM2 = null;
      string[] plDatesDIRM = null;
      // In this argument order plPDIRM2 comes first and plPDIRM second. M planet tags use plPDIRM
      // and S planet tags use plPDIRM2. M position tags use plPDIRA and S position tags use
      // plPDIRA2.
      prediction.GetRecForTransitReadingDasa(this.Variant, ref plPDIRM2, ref plPDIRM, ref plDatesDIRM, ref plPDIRA, ref plPDIRA2);
      string text = DallaRa.GlobalFunction.gPredictionText;
      // Names are taken from the current resource manager for the replacement;
      // SelectLanguageResources at the end then switches LanguageResources back to the language chosen by akem.
      this.LanguageResources = GlobalState.GetCurrentResourceManager();
      this.LoadResourceStrings();
      // Planet tags index aked directly with the planet number held in the array, with no offset.
      if (text.Contains("<PlanetM1>"))
      {
        text = text.Replace("<PlanetM1>", this.aked[plPDIRM[1]]);
      }
      if (text.Contains("<PlanetM2>"))
      {
        text = text.Replace("<PlanetM2>", this.aked[plPDIRM[2]]);
      }
      if (text.Contains("<PlanetM3>"))
      {
        text = text.Replace("<PlanetM3>", this.aked[plPDIRM[3]]);
      }
      if (text.Contains("<PlanetS1>"))
      {
        text = text.Replace("<PlanetS1>", this.aked[plPDIRM2[1]]);
      }
      if (text.Contains("<PlanetS2>"))
      {
        text = text.Replace("<PlanetS2>", this.aked[plPDIRM2[2]]);
      }
      if (text.Contains("<PlanetS3>"))
      {
        text = text.Replace("<PlanetS3>", this.aked[plPDIRM2[3]]);
      }
      // Position values are treated as one-based, so a value of 1 selects akeb[0].
      if (text.Contains("<PositionM1>"))
      {
        text = text.Replace("<PositionM1>", this.akeb[plPDIRA[1] - 1]);
      }
      if (text.Contains("<PositionM2>"))
      {
        text = text.Replace("<PositionM2>", this.akeb[plPDIRA[2] - 1]);
      }
      if (text.Contains("<PositionM3>"))
      {
        text = text.Replace("<PositionM3>", this.akeb[plPDIRA[3] - 1]);
      }
      if (text.Contains("<PositionS1>"))
      {
        text = text.Replace("<PositionS1>", this.akeb[plPDIRA2[1] - 1]);
      }
      if (text.Contains("<PositionS2>"))
      {
        text = text.Replace("<PositionS2>", this.akeb[plPDIRA2[2] - 1]);
      }
      if (text.Contains("<PositionS3>"))
      {
        text = text.Replace("<PositionS3>", this.akeb[plPDIRA2[3] - 1]);
      }
      // A Rasi tag looks up the planet's entry in ActiveSet.Rasi and subtracts one. A Rasi value
      // of 5 therefore selects akec[4].
      if (text.Contains("<RasiM1>"))
      {
        text = text.Replace("<RasiM1>", this.akec[DallaRa.GlobalFunction.ActiveSet.Rasi[plPDIRM[1]] - 1]);
      }
      if (text.Contains("<RasiM2>"))
      {
        text = text.Replace("<RasiM2>", this.akec[DallaRa.GlobalFunction.ActiveSet.Rasi[plPDIRM[2]] - 1]);
      }
      if (text.Contains("<RasiM3>"))
      {
        text = text.Replace("<RasiM3>", this.akec[DallaRa.GlobalFunction.ActiveSet.Rasi[plPDIRM[3]] - 1]);
      }
      if (text.Contains("<RasiS1>"))
      {
        text = text.Replace("<RasiS1>", this.akec[DallaRa.GlobalFunction.ActiveSet.Rasi[plPDIRM2[1]] - 1]);
      }
      if (text.Contains("<RasiS2>"))
      {
        text = text.Replace("<RasiS2>", this.akec[DallaRa.GlobalFunction.ActiveSet.Rasi[plPDIRM2[2]] - 1]);
      }
      if (text.Contains("<RasiS3>"))
      {
        text = text.Replace("<RasiS3>", this.akec[DallaRa.GlobalFunction.ActiveSet.Rasi[plPDIRM2[3]] - 1]);
      }
      // Dates get the same "/" to akei substitution as the daily heading.
      if (text.Contains("<Date1>"))
      {
        text = text.Replace("<Date1>", plDatesDIRM[1].Replace("/", this.akei));
      }
      if (text.Contains("<Date2>"))
      {
        text = text.Replace("<Date2>", plDatesDIRM[2].Replace("/", this.akei));
      }
      if (text.Contains("<Date3>"))
      {
        text = text.Replace("<Date3>", plDatesDIRM[3].Replace("/", this.akei));
      }
      // The filled text is written back before the language switch, so the caller reads it from
      // gPredictionText right after this method returns.
      DallaRa.GlobalFunction.gPredictionText = text;
      this.SelectLanguageResources();
    }

    /// <summary>
    /// Sets LanguageResources from akem. Values 1 to 12 choose the named languages, and any other
    /// value, including 0, falls back to English. LoadResourceStrings then runs with the newly
    /// chosen manager.
    /// </summary>
    private void SelectLanguageResources()
    {
      switch (this.akem)
      {
        case 1:
          this.LanguageResources = GlobalState.GetLanguageResourceManager("Hindi");
          break;
        case 2:
          this.LanguageResources = GlobalState.GetLanguageResourceManager("Gujarati");
          break;
        case 3:
          this.LanguageResources = GlobalState.GetLanguageResourceManager("Marathi");
          break;
        case 4:
          this.LanguageResources = GlobalState.GetLanguageResourceManager("Tamil");
          break;
        case 5:
          this.LanguageResources = GlobalState.GetLanguageResourceManager("Telugu");
          break;
        case 6:
          this.LanguageResources = GlobalState.GetLanguageResourceManager("Thai");
          break;
        case 7:
          this.LanguageResources = GlobalState.GetLanguageResourceManager("Bengali");
          break;
        case 8:
          this.LanguageResources = GlobalState.GetLanguageResourceManager("Punjabi");
          break;
        case 9:
          this.LanguageResources = GlobalState.GetLanguageResourceManager("Nepali");
          break;
        case 10:
          this.LanguageResources = GlobalState.GetLanguageResourceManager("Oriya");
          break;
        case 11:
          this.LanguageResources = GlobalState.GetLanguageResourceManager("Spanish");
          break;
        case 12:
          this.LanguageResources = GlobalState.GetLanguageResourceManager("Malayalam");
          break;
        default:
          this.LanguageResources = GlobalState.GetLanguageResourceManager("English");
          break;
      }
      this.LoadResourceStrings();
    }
  }
}
