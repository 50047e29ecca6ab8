/*
 * Turns marked-up strings into WPF text elements: styled runs, justified wrapping TextBlocks, and
 * FlowDocument paragraphs. Inline tags (<SplitChar>, <Bold>, <Eng>, <Font>) or a set of symbol
 * strings decide where a string is cut and how each piece is styled. WrapJustifiedText and
 * AppendLines add text to a target TextBlock and return how many characters they placed;
 * AppendLines stops at a character budget. Whether those two append a closing white run depends on
 * LeoPrinting.HasMoreText, which must hold the wanted value before the call.
 */
using Horoscope;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

internal sealed class TextLayout
{
  /// <summary>
  /// Scratch state shared by every method. Each method assigns what it uses before reading it, so
  /// nothing carries from one call to the next. SplitRunsByPattern returns the runs list itself; a
  /// caller's list stays intact because later calls assign a new list rather than clearing it.
  /// </summary>
  private static Run accentRun;
  private static Run plainRun;
  private static List<Run> runs;
  /// <summary>
  /// Regular expression built from symbol strings; rebuilt at the start of both methods that use
  /// it.
  /// </summary>
  private static string pattern;

  /// <summary>
  /// Cuts text at each &lt;SplitChar&gt; and appends one run per piece, in order, to target, then
  /// returns target itself. A piece containing &lt;Bold&gt; becomes a bold run in font and
  /// fontColor. Otherwise, a piece containing &lt;Eng&gt; uses engFont and engColor, and any other
  /// piece uses font with engColor. For example "A&lt;SplitChar&gt;&lt;Bold&gt;B&lt;SplitChar&gt;C"
  /// gives plain "A", bold "B" and plain "C". Empty pieces, such as those from a leading tag, still
  /// become empty runs.
  /// </summary>
  public static TextBlock AppendFormattedRuns(string text, FontFamily engFont, int size, FontFamily font, Color fontColor, Color engColor, TextBlock target)
  {
    TextLayout.runs = new List<Run>();
    foreach (string part in text.Split(new string[1]
    {
      "<SplitChar>"
    }, StringSplitOptions.None))
    {
      if (part.Contains("<Bold>"))
      {
        TextLayout.accentRun = new Run();
        TextLayout.accentRun.FontFamily = font;
        // Only the <Bold> tag is removed, so a piece holding both tags is styled bold and keeps a
        // literal <Eng> in its text.
        TextLayout.accentRun.Text = part.ToString().Replace("<Bold>", "");
        TextLayout.accentRun.FontWeight = FontWeights.Bold;
        TextLayout.accentRun.FontSize = size;
        TextLayout.accentRun.Foreground = new SolidColorBrush(fontColor);
        TextLayout.runs.Add(TextLayout.accentRun);
      }
      else if (part.Contains("<Eng>"))
      {
        TextLayout.accentRun = new Run();
        TextLayout.accentRun.FontFamily = engFont;
        TextLayout.accentRun.Text = part.ToString().Replace("<Eng>", "");
        TextLayout.accentRun.FontSize = size;
        TextLayout.accentRun.Foreground = new SolidColorBrush(engColor);
        TextLayout.runs.Add(TextLayout.accentRun);
      }
      else
      {
        TextLayout.plainRun = new Run();
        TextLayout.plainRun.FontFamily = font;
        TextLayout.plainRun.Text = part.ToString();
        TextLayout.plainRun.FontSize = size;
        TextLayout.plainRun.Foreground = new SolidColorBrush(engColor);
        TextLayout.runs.Add(TextLayout.plainRun);
      }
    }
    // Runs are collected first and appended only after every piece is styled; appending leaves
    // target's existing inlines ahead of them.
    foreach (Inline run in TextLayout.runs)
      target.Inlines.Add(run);
    return target;
  }

  /// <summary>
  /// Cuts text around each occurrence of an aspects entry that is bordered by a space or tab. It
  /// builds one justified, wrapping TextBlock as wide as target from the pieces and adds it to
  /// target. Tokens whose trimmed text equals aspects[0] or aspects[1] are shown in symbolFont,
  /// with their whitespace kept; other pieces use fontName, size and textColor. It returns fitted,
  /// the characters placed. aspects needs at least two entries, at least one of them non-empty,
  /// otherwise the trailing-bar cut gets length -1 and Substring throws.
  /// </summary>
  public static int WrapJustifiedText(string text, string fontName, int size, double lineHeight, string[] aspects, string symbolFont, Color fontColor, Color textColor, byte aspect, TextBlock target)
  {
    int consumed = 0;
    int fitted = 0;
    int length = 0;
    string part;
    string chunk;
    TextLayout.pattern = "";
    for (int index = 0; index < aspects.Length; ++index)
    {
      // Each non-empty entry adds four alternatives, each its own capturing group: space on both
      // sides, space after, space before, or tab before and space after. Entries go in unescaped,
      // so characters with regex meaning are read as regex syntax. Every alternative ends in a
      // bar, and the last bar is cut off next.
      if (aspects[index].Length > 0)
        TextLayout.pattern = TextLayout.pattern + "( " + aspects[index] + " )|(" + aspects[index] + " )|( " + aspects[index] + ")|(\t" + aspects[index] + " )|";
    }
    TextLayout.pattern = TextLayout.pattern.Substring(0, TextLayout.pattern.Length - 1);
    // Because each alternative is a capturing group, Regex.Split also returns each matched token,
    // whitespace included, as its own element. With aspects {"x", "y"} and text "a x b", the first
    // alternative matches " x " and the parts are "a", " x ", "b".
    string[] parts = Regex.Split(text, TextLayout.pattern);
    TextBlock textBlock1 = new TextBlock();
    textBlock1.FontFamily = new FontFamily(fontName);
    textBlock1.Width = target.Width;
    textBlock1.TextAlignment = TextAlignment.Justify;
    textBlock1.TextWrapping = TextWrapping.Wrap;
    textBlock1.LineHeight = lineHeight;
    textBlock1.Foreground = new SolidColorBrush(textColor);
    for (int index = 0; index < parts.Length; ++index)
    {
      part = parts[index];
      // Only the first two entries get symbolFont; a token matching a later entry fails this test
      // and becomes a plain run with its spaces.
      if (part.Trim() == aspects[0] || part.Trim() == aspects[1])
      {
        // The run sets no Foreground, so it takes textBlock1's textColor through WPF property
        // inheritance.
        TextLayout.accentRun = new Run();
        TextLayout.accentRun.FontFamily = new FontFamily(symbolFont);
        // Tokens keep the full size when aspect is 0, 11 or 12, and are 4 smaller otherwise; size
        // 16 becomes 12.
        switch (aspect)
        {
          case 0:
          case 11:
          case 12:
            TextLayout.accentRun.FontSize = size;
            break;
          default:
            TextLayout.accentRun.FontSize = size - 4;
            break;
        }
        // Since the outer test passed, this loop always stops at the first or second entry; its
        // effect is to count and add the token once.
        for (int index1 = 0; index1 < aspects.Length; ++index1)
        {
          if (part.Trim() == aspects[index1])
          {
            chunk = part.ToString();
            consumed += chunk.Length;
            length = chunk.Length;
            fitted += chunk.Length;
            TextLayout.accentRun.Text = part;
            textBlock1.Inlines.Add(TextLayout.accentRun);
            break;
          }
        }
      }
      else
      {
        chunk = part.ToString();
        consumed += chunk.Length;
        length = chunk.Length;
        // Once the running count passes text.Length, the else branch keeps only the characters up
        // to it. With text 10 long, a 5-character piece that lifts consumed to 12 gives length 10
        // - (12 - 5) = 3.
        if (consumed <= text.Length)
        {
          fitted += chunk.Length;
          // True only for an empty text, whose sole piece is empty. A 6-point empty TextBlock with
          // half the line height is then added directly to target as a small gap, outside
          // textBlock1.
          if (chunk == "" && parts.Length == 1)
          {
            TextBlock spacer = new TextBlock();
            spacer.FontSize = 6.0;
            spacer.Text = "";
            spacer.LineHeight = lineHeight / 2.0;
            spacer.Width = target.Width;
            target.Inlines.Add(spacer);
          }
          else
          {
            TextLayout.plainRun = new Run();
            TextLayout.plainRun.FontFamily = new FontFamily(fontName);
            TextLayout.plainRun.Text = chunk;
            TextLayout.plainRun.FontSize = size;
            TextLayout.plainRun.Foreground = new SolidColorBrush(textColor);
            textBlock1.Inlines.Add(TextLayout.plainRun);
          }
        }
        else
        {
          length = text.Length - (consumed - length);
          fitted += length;
          chunk = part.ToString().Substring(0, length);
          TextLayout.plainRun = new Run();
          TextLayout.plainRun.FontFamily = new FontFamily(fontName);
          TextLayout.plainRun.Text = chunk;
          TextLayout.plainRun.FontSize = size;
          TextLayout.plainRun.Foreground = new SolidColorBrush(textColor);
          textBlock1.Inlines.Add(TextLayout.plainRun);
        }
      }
    }
    // When LeoPrinting.HasMoreText is false, a fixed run painted white, in the body font and size,
    // follows the last piece inside textBlock1.
    if (!LeoPrinting.HasMoreText)
    {
      chunk = "                                                           |      .                    .                      .";
      TextLayout.accentRun = new Run();
      TextLayout.accentRun.FontFamily = new FontFamily(fontName);
      TextLayout.accentRun.Text = chunk;
      TextLayout.accentRun.FontSize = size;
      TextLayout.accentRun.Foreground = new SolidColorBrush(Colors.White);
      textBlock1.Inlines.Add(TextLayout.accentRun);
    }
    // textBlock1 reaches target unless text was empty; in that case only the spacer is added, and
    // a white run built above is not shown.
    if (parts.Length == 1 && parts[0].Length > 0 || parts.Length > 1)
      target.Inlines.Add(textBlock1);
    return fitted;
  }

  /// <summary>
  /// Splits text at CRLF and adds one justified, wrapping TextBlock per line to target while
  /// counting characters. When the count would pass visibleText.Length, that line is cut to the
  /// remaining characters and added, and the loop stops; only visibleText's length is read. The
  /// count excludes the CRLF pairs. For a visibleText of 10 with lines "abcdef" and "ghijkl", it
  /// adds "abcdef" and then "ghij", and returns 10.
  /// </summary>
  public static int AppendLines(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target)
  {
    int consumed = 0;
    int fitted = 0;
    int length = 0;
    string line = "";
    string[] lines = text.Split(new string[1] {
      "\r\n"
    }, StringSplitOptions.None);
    TextBlock textBlock = new TextBlock();
    foreach (string entry in lines)
    {
      line = entry.ToString();
      consumed += line.Length;
      length = line.Length;
      // A line ending exactly on the budget is added whole. The next line then takes the else
      // branch with length 0, giving an empty cut line that can still carry the white run.
      if (consumed <= visibleText.Length)
      {
        fitted += entry.Length;
        if (line == "")
        {
          textBlock = new TextBlock();
          textBlock.FontSize = 6.0 * (lineHeight / 24.0);
          textBlock.Text = "";
          textBlock.LineHeight = lineHeight / 2.0;
          textBlock.Width = target.Width;
          target.Inlines.Add(textBlock);
        }
        else
        {
          textBlock = new TextBlock();
          textBlock.FontFamily = new FontFamily(fontName);
          textBlock.Width = target.Width;
          textBlock.Text = line;
          textBlock.TextAlignment = TextAlignment.Justify;
          textBlock.TextWrapping = TextWrapping.Wrap;
          textBlock.FontSize = size;
          textBlock.LineHeight = lineHeight;
          textBlock.Foreground = new SolidColorBrush(fontColor);
          target.Inlines.Add(textBlock);
        }
      }
      else
      {
        // Here the text sits in a run rather than in Text, so the white run can follow it inside
        // the same block.
        length = visibleText.Length - (consumed - length);
        fitted += length;
        line = entry.ToString().Substring(0, length);
        textBlock = new TextBlock();
        textBlock.FontFamily = new FontFamily(fontName);
        textBlock.Width = target.Width;
        textBlock.TextAlignment = TextAlignment.Justify;
        textBlock.TextWrapping = TextWrapping.Wrap;
        textBlock.FontSize = size;
        textBlock.LineHeight = lineHeight;
        TextLayout.plainRun = new Run();
        TextLayout.plainRun.FontFamily = new FontFamily(fontName);
        TextLayout.plainRun.Text = line;
        TextLayout.plainRun.FontSize = size;
        TextLayout.plainRun.Foreground = new SolidColorBrush(fontColor);
        textBlock.Inlines.Add(TextLayout.plainRun);
        // Only the cut line can carry the white run, and only when LeoPrinting.HasMoreText is
        // false; if every line fits, no white run is added.
        if (!LeoPrinting.HasMoreText)
        {
          line = "                                                           |      .               .                          .";
          TextLayout.accentRun = new Run();
          TextLayout.accentRun.FontFamily = new FontFamily(fontName);
          TextLayout.accentRun.Text = line;
          TextLayout.accentRun.FontSize = size;
          TextLayout.accentRun.Foreground = new SolidColorBrush(Colors.White);
          textBlock.Inlines.Add(TextLayout.accentRun);
        }
        target.Inlines.Add(textBlock);
        break;
      }
    }
    // Equals visibleText.Length when the budget ran out; otherwise it is the total length of all
    // lines.
    return fitted;
  }

  /// <summary>
  /// Cuts text around symbols[0] and symbols[1] and returns one run per piece: the symbols in
  /// symbolFont, the rest in fontName, all at size and with no colour of their own. Both symbols go
  /// into the regex unescaped, each in a capturing group, so matches come back as their own pieces.
  /// The list returned is the shared runs field.
  /// </summary>
  public static List<Run> SplitRunsByPattern(string text, string fontName, int size, string[] symbols, string symbolFont)
  {
    TextLayout.runs = new List<Run>();
    TextLayout.pattern = "(" + symbols[0] + ")|(" + symbols[1] + ")";
    foreach (string part in Regex.Split(text, TextLayout.pattern))
    {
      // This is plain string containment in the pattern text, not a regex match. Empty pieces, and
      // any piece found inside the pattern string that equals neither symbol, take this branch and
      // produce no run.
      if (TextLayout.pattern.Contains(part))
      {
        TextLayout.accentRun = new Run();
        TextLayout.accentRun.FontFamily = new FontFamily(symbolFont);
        if (part == symbols[0])
        {
          TextLayout.accentRun.Text = symbols[0];
          TextLayout.accentRun.FontSize = size;
          TextLayout.runs.Add(TextLayout.accentRun);
        }
        else if (part == symbols[1])
        {
          TextLayout.accentRun.Text = symbols[1];
          TextLayout.accentRun.FontSize = size;
          TextLayout.runs.Add(TextLayout.accentRun);
        }
      }
      else
      {
        TextLayout.plainRun = new Run();
        TextLayout.plainRun.FontFamily = new FontFamily(fontName);
        TextLayout.plainRun.Text = part;
        TextLayout.plainRun.FontSize = size;
        TextLayout.runs.Add(TextLayout.plainRun);
      }
    }
    return TextLayout.runs;
  }

  /// <summary>
  /// Cuts text at each &lt;Bold&gt; and styles each piece as a heading or body run. The runs are
  /// added as one new Paragraph at the end of document, which is returned. A piece holding
  /// &lt;Font&gt; becomes a bold heading 3 larger than size, in the font named between
  /// "&lt;Font&gt;&lt;" and "/&gt;". A piece holding only &lt;/Font&gt; becomes a bold heading in
  /// fontName at size. Other pieces are body runs in textColor. Everything up to the next
  /// &lt;Bold&gt;, text after &lt;/Bold&gt; included, goes into one run.
  /// </summary>
  public static FlowDocument BuildFlowDocument(string text, string fontName, int size, Color headingColor, Color textColor, FlowDocument document)
  {
    string fontPart = "";
    TextLayout.runs = new List<Run>();
    string[] parts = text.Split(new string[1]
    {
      "<Bold>"
    }, StringSplitOptions.None);
    int index;
    for (index = 0; index < parts.Length; ++index)
    {
      if (parts[index].Contains("<Font>"))
      {
        // For "<Font><Serif/>Title</Font></Bold>", IndexOf("<Font><") is 0 and IndexOf("/>") is
        // 12, so the name is the 5 characters from index 7, "Serif", and stripping the tags leaves
        // "Title". Both markers must be present, in that order, or Substring throws.
        fontPart = parts[index].Substring(parts[index].IndexOf("<Font><") + 7, parts[index].IndexOf("/>") - parts[index].IndexOf("<Font><") - 7);
        TextLayout.accentRun = new Run();
        TextLayout.accentRun.FontFamily = new FontFamily(fontPart);
        TextLayout.accentRun.Text = parts[index].ToString().Replace("</Bold>", "").Replace("<Font>", "").Replace("</Font>", "").Replace("<" + fontPart + "/>", "");
        TextLayout.accentRun.FontWeight = FontWeights.Bold;
        TextLayout.accentRun.FontSize = size + 3;
        TextLayout.accentRun.Foreground = new SolidColorBrush(headingColor);
        TextLayout.runs.Add(TextLayout.accentRun);
      }
      else if (parts[index].Contains("</Font>"))
      {
        fontPart = parts[index].ToString().Replace("</Font>", "");
        // A piece of two characters or fewer once </Font> is removed, such as a bare "\r\n", is
        // dropped.
        if (fontPart.Length > 2)
        {
          TextLayout.accentRun = new Run();
          TextLayout.accentRun.FontFamily = new FontFamily(fontName);
          TextLayout.accentRun.Text = parts[index].ToString().Replace("</Bold>", "").Replace("<Font>", "").Replace("</Font>", "");
          TextLayout.accentRun.FontWeight = FontWeights.Bold;
          TextLayout.accentRun.FontSize = size;
          TextLayout.accentRun.Foreground = new SolidColorBrush(headingColor);
          TextLayout.runs.Add(TextLayout.accentRun);
        }
      }
      else
      {
        // Body pieces are used as they are, so a stray </Bold> in one stays in its text.
        TextLayout.plainRun = new Run();
        TextLayout.plainRun.FontFamily = new FontFamily(fontName);
        TextLayout.plainRun.Text = parts[index].ToString();
        TextLayout.plainRun.FontSize = size;
        TextLayout.plainRun.Foreground = new SolidColorBrush(textColor);
        TextLayout.runs.Add(TextLayout.plainRun);
      }
    }
    Paragraph paragraph = new Paragraph();
    foreach (Inline run in TextLayout.runs)
      paragraph.Inlines.Add(run);
    document.Blocks.Add(paragraph);
    return document;
  }

  // The names under which the report pieces call the five methods above (one job, several names).
  public static TextBlock RenderFormattedText(string text, FontFamily engFont, int size, FontFamily font, Color fontColor, Color engColor, TextBlock target) => AppendFormattedRuns(text, engFont, size, font, fontColor, engColor, target);
  public static int AppendNamedText(string text, string fontName, int size, double lineHeight, string[] aspects, string symbolFont, Color fontColor, Color textColor, byte aspect, TextBlock target) => WrapJustifiedText(text, fontName, size, lineHeight, aspects, symbolFont, fontColor, textColor, aspect, target);
  public static int AddFormattedText(string text, string fontName, int size, double lineHeight, string[] aspects, string symbolFont, Color fontColor, Color textColor, byte aspect, TextBlock target) => WrapJustifiedText(text, fontName, size, lineHeight, aspects, symbolFont, fontColor, textColor, aspect, target);
  public static int QueText_Put(string text, string fontName, int size, double lineHeight, string[] aspects, string symbolFont, Color fontColor, Color textColor, byte aspect, TextBlock target) => WrapJustifiedText(text, fontName, size, lineHeight, aspects, symbolFont, fontColor, textColor, aspect, target);
  public static int AppendText(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int AddFittedText(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int FillTextBlock(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int AddFittedRun(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int WieVielPasstRein(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int AppendWrappedText(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int LayoutLine(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int GenerateBlocks(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int AddPredictionLine(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int MeasureNonMCLText_fontWidth(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int FitText(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int AddPredictionText(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int FormatText(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int AddWrappedText(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int AddTextCell(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int GetLinesFilled(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int CalculateSubstringIndex(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int AppendRuns(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int TextIntoParagraph(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int FillParagraph(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int GetLoc(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static int RenderFittedText(string visibleText, string text, string fontName, int size, double lineHeight, Color fontColor, TextBlock target) => AppendLines(visibleText, text, fontName, size, lineHeight, fontColor, target);
  public static List<Run> FillRunObjects(string text, string fontName, int size, string[] symbols, string symbolFont) => SplitRunsByPattern(text, fontName, size, symbols, symbolFont);
  /// <summary>
  /// size is cast to int, dropping the fraction, so 10.7 becomes 10.
  /// </summary>
  public static List<Run> FormatRuns(string text, string fontName, double size, string[] symbols, string symbolFont) => SplitRunsByPattern(text, fontName, (int)size, symbols, symbolFont);
  /// <summary>
  /// The same truncation happens before the heading's +3, so 10.7 gives headings of 13.
  /// </summary>
  public static FlowDocument MakeColouredText(string text, string fontName, double size, Color headingColor, Color textColor, FlowDocument document) => BuildFlowDocument(text, fontName, (int)size, headingColor, textColor, document);
  public static FlowDocument RTFText(string text, string fontName, double size, Color headingColor, Color textColor, FlowDocument document) => BuildFlowDocument(text, fontName, (int)size, headingColor, textColor, document);
  public static FlowDocument AddParagraphToFlowDocument(string text, string fontName, double size, Color headingColor, Color textColor, FlowDocument document) => BuildFlowDocument(text, fontName, (int)size, headingColor, textColor, document);
}
