/*
 * Builds two parts of a printed prediction page: the annual yoga prediction text and the heading
 * block for a monthly prediction. BuildYogaText takes the yoga results from varshPhal and fills
 * localized templates with planet, sign, house and degree names. It stores the finished text in
 * DallaRa.GlobalFunction.gPredictionText rather than returning it. AddPredictionBlock sizes fonts
 * from the page scale, builds a title row and a notes row in a Viewbox, and adds the result to
 * Page. Both methods read ChartType and the shared resource and font-size fields of the control.
 */
using System; 
using System.IO.Compression; 
using System.Linq; 
using System.IO.IsolatedStorage; 
using System.Text; 
using System.Resources; 
using System.Drawing; 
using System.Windows; 
using System.Windows.Documents; 
using System.Windows.Xps.Packaging; 
using System.Windows.Controls; 
using System.Windows.Media; 
using Horoscope; 
using System.Windows.Markup;

namespace Horoscope
{ 
public sealed partial class LeoPrinting : UserControl {

    /// <summary>
    /// Builds the prediction text for one yoga, numbered from 1 to 16. An introductory text is
    /// always written first. Then the yoga's detail text is added if its flag slot is set, or the
    /// VPYogaDetail17 text if it is not.
    /// </summary>
    void BuildYogaText(byte yogaNumber) 
    {
        short[] yogaFlags; 
        short[][] yogaPlanets; 
        short[][] yogaHouses; 
        short[][] yogaSigns; 
        short[] yogaCodes; 
        double[][] yogaDegrees; 
        string degreeText; 
        string[][] degreeStrings = new string[1][]; 

        // The flag slots are grouped by yoga: slots 0–1 are yogas 1–2, slots 2–9 are yoga 3, slots
        // 10–17 are yoga 4, and slots 18–29 are yogas 5–16. The planet, house, sign, code and
        // degree arrays are read with the same slot index.
        varshPhal.CallVPYoga(out yogaFlags, out yogaPlanets, out yogaHouses, out yogaSigns, out yogaCodes, out yogaDegrees);
         
        // GetUpperBound(0) + 1 is the row count, so there is one pair of strings per degree row.
        // If yogaDegrees is empty, both loops do nothing.
        degreeStrings = new string[yogaDegrees.GetUpperBound(0) + 1][]; 
        for (ushort i = 0; i <= degreeStrings.GetUpperBound(0); i++) 
        {
            degreeStrings[i] = new string[2]; 
        }

        CalculationHelpers helpers = new CalculationHelpers(); 
        // Column 0 and column 1 of each row become the first and second position texts. Only yogas
        // 3 and 4 use them, and later code splits them on ':'.
        for (ushort i = 0; i <= yogaDegrees.GetUpperBound(0); i++) 
        {
            helpers.FormatHourMinuteSecondRound(yogaDegrees[i][0], out degreeStrings[i][0]);
            helpers.FormatHourMinuteSecondRound(yogaDegrees[i][1], out degreeStrings[i][1]);
        }

        String details; 
        String[] parts; 

        // The introduction comes from "VarshYoga1" with isDetail false. It is added for every
        // yogaNumber, found or not, and is followed by a blank line.
        string fileName = "VarshYoga1"; StringBuilder text = new StringBuilder();
        bool isDetail = false;
        details = varshPhal.CallVPYogaDetails(fileName, yogaNumber, isDetail, ChartType); 
        text.Append(details + "\r\n\r\n"); 

        // The resource manager must be loaded before any GetString call below. yogaNames is
        // indexed with a 1-based code minus one, in case 3 and in case 11.
        LanguageResources = GlobalState.GetCurrentResourceManager(); 
        LoadResourceStrings(); 
        String[] yogaNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VarshYogaStr"), ref LanguageResources); 
        ushort yogaFound = 0; 
        // Finds the flag for the requested yoga. For example, yogaNumber 2 reads slot 1,
        // yogaNumber 3 takes the first nonzero slot in 2–9, and yogaNumber 7 reads slot 20.
        if (yogaNumber <= 2) 
        {
            // yogaNumber 0 gives index -1 here and throws.
            yogaFound = (ushort)yogaFlags[yogaNumber - 1]; 
        } 
        else 
        {
            if (yogaNumber == 3) 
            {
                // Only the first nonzero flag decides whether yoga 3 is found. The detail loop
                // later writes one entry for every positive slot in the same range.
                for (ushort i = 2; i <= 9; i++) 
                {
                    if (yogaFlags[i] != 0) 
                    {
                        yogaFound = (ushort)yogaFlags[i]; 
                        break; 
                    }
                }
            } 
            else if (yogaNumber == 4) 
            {
                for (ushort i = 10; i <= 17; i++) 
                {
                    if (yogaFlags[i] != 0) 
                    {
                        yogaFound = (ushort)yogaFlags[i]; 
                        break; 
                    }
                }
            } 
            else 
            {
                // yogaNumber + 13 maps yogas 5–16 to slots 18–29, the same index each case below
                // sets. A number above 16 still reads a slot here, but no case matches it, so only
                // the introduction is written.
                yogaFound = (ushort)yogaFlags[yogaNumber + 13]; 
            }
        }

        // The short flag is cast to ushort, so any nonzero flag counts as found, negative ones
        // included. The loops in cases 3 and 4 only print slots whose flag is greater than zero.
        if (yogaFound > 0) 
        {
            // Detail texts come from "VarshYoga" with isDetail true, unlike the introduction.
            fileName = "VarshYoga"; 
            isDetail = true; 
            switch (yogaNumber) 
            {
                // Cases 1, 2, 15 and 16 add a fixed localized heading and the details, with
                // nothing to substitute.
                case 1:
                    details = varshPhal.CallVPYogaDetails(fileName, yogaNumber, isDetail, ChartType); 
                    text.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail1"), ref LanguageResources)[0]); text.Append(details); 
                    break;
                case 2:
                    details = varshPhal.CallVPYogaDetails(fileName, yogaNumber, isDetail, ChartType); 
                    text.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail2"), ref LanguageResources)[0]); text.Append(details); 
                    break;
                case 3:
                    // Each positive slot in 2–9 adds its own heading, two planet/sign/degree
                    // triples and its own details.
                    for (ushort i = 2; i <= 9; i++) 
                    {
                        if (yogaFlags[i] > 0) 
                        {
                            // {0} is the yoga name from yogaNames, chosen by yogaPlanets[i][2]
                            // minus one. Planet codes index PlanetNames2 directly, while sign
                            // codes are reduced by one before indexing SignNames.
                            text.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail3"), ref LanguageResources)[0].Replace("{0}", yogaNames[yogaPlanets[i][2] - 1])); 
                            // Each degree string is split on ':' into three fields. Each field is
                            // padded to two places and joined with Colon. The string needs at least
                            // two colons or parts[2] throws.
                            parts = degreeStrings[i][0].Split(':'); 
                            // Each field is padded to width 2, so "5:3:12" becomes something like
                            // "05:03:12" with Colon as the separator, depending on
                            // AppendTextWithPadding.
                            degreeText = GlobalState.AppendTextWithPadding(parts[0], 2, ChartType) + Colon + GlobalState.AppendTextWithPadding(parts[1], 2, ChartType) + Colon + GlobalState.AppendTextWithPadding(parts[2], 2, ChartType); 
                            // StringBuilder.Replace works on all text built so far, not only on
                            // the template just added. It replaces every {1}–{3} left anywhere,
                            // including in earlier details.
                            text = text.Replace("{1}", PlanetNames2[yogaPlanets[i][0]]).Replace("{2}", SignNames[yogaSigns[i][0] - 1]).Replace("{3}", degreeText); 

                            parts = degreeStrings[i][1].Split(':'); 
                            degreeText = GlobalState.AppendTextWithPadding(parts[0], 2, ChartType) + Colon + GlobalState.AppendTextWithPadding(parts[1], 2, ChartType) + Colon + GlobalState.AppendTextWithPadding(parts[2], 2, ChartType); 
                            text = text.Replace("{4}", PlanetNames2[yogaPlanets[i][1]]).Replace("{5}", SignNames[yogaSigns[i][1] - 1]).Replace("{6}", degreeText); 
                            // The details are looked up by this slot's yogaCodes value cast to
                            // byte, not by yogaNumber, so each slot gets its own text.
                            details = varshPhal.CallVPYogaDetails(fileName, (byte)yogaCodes[i], isDetail, ChartType); 
                            text.Append(details);
                        }
                    } 
                    break;
                case 4:
                    for (ushort i = 10; i <= 17; i++) 
                    {
                        if (yogaFlags[i] > 0) 
                        {
                            // Works like case 3, but {0}–{2} are filled in on the template string
                            // before it is appended. Only {3}–{5} are replaced across the whole
                            // builder.
                            parts = degreeStrings[i][0].Split(':'); 
                            degreeText = GlobalState.AppendTextWithPadding(parts[0], 2, ChartType) + Colon + GlobalState.AppendTextWithPadding(parts[1], 2, ChartType) + Colon + GlobalState.AppendTextWithPadding(parts[2], 2, ChartType); 
                            text.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail4"), ref LanguageResources)[0].
                                Replace("{0}", PlanetNames2[yogaPlanets[i][0]]).Replace("{1}", SignNames[yogaSigns[i][0] - 1]).Replace("{2}", degreeText)); 
                            parts = degreeStrings[i][1].Split(':'); 
                            degreeText = GlobalState.AppendTextWithPadding(parts[0], 2, ChartType) + Colon + GlobalState.AppendTextWithPadding(parts[1], 2, ChartType) + Colon + GlobalState.AppendTextWithPadding(parts[2], 2, ChartType); 
                            text = text.Replace("{3}", PlanetNames2[yogaPlanets[i][1]]).Replace("{4}", SignNames[yogaSigns[i][1] - 1]).Replace("{5}", degreeText); 
                            details = varshPhal.CallVPYogaDetails(fileName, (byte)yogaCodes[i], isDetail, ChartType); 
                            text.Append(details);
                        }
                    } 
                    break;
                case 5:
                    // From here on each case reads the single slot yogaNumber + 13 and fills the
                    // planet names of that slot into its template.
                    ushort index = 18; 
                    text.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail5"), ref LanguageResources)[0].Replace("{0}", PlanetNames2[yogaPlanets[index][0]]).Replace("{1}", PlanetNames2[yogaPlanets[index][1]]).
                        Replace("{2}", PlanetNames2[yogaPlanets[index][2]])); 
                    details = varshPhal.CallVPYogaDetails(fileName, yogaNumber, isDetail, ChartType); text.Append(details); 
                    break;
                case 6:
                    index = 19; 
                    text.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail6"), ref LanguageResources)[0].Replace("{0}", PlanetNames2[yogaPlanets[index][0]]).Replace("{1}", PlanetNames2[yogaPlanets[index][1]]).
                        Replace("{2}", PlanetNames2[yogaPlanets[index][2]])); 
                    details = varshPhal.CallVPYogaDetails(fileName, yogaNumber, isDetail, ChartType); text.Append(details); 
                    break;
                case 7:
                    index = 20; 
                    text.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail7"), ref LanguageResources)[0].Replace("{0}", PlanetNames2[yogaPlanets[index][0]]).Replace("{1}", PlanetNames2[yogaPlanets[index][1]]).
                        Replace("{2}", PlanetNames2[yogaPlanets[index][2]])); 
                    // The details are fetched before {3} is replaced but appended after it, so
                    // this Replace never touches the new details text.
                    details = varshPhal.CallVPYogaDetails(fileName, yogaNumber, isDetail, ChartType); 
                    text = text.Replace("{3}", PlanetNames2[yogaPlanets[index][3]]); 
                    text.Append(details); 
                    break;
                case 8:
                    index = 21; 
                    text.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail8"), ref LanguageResources)[0].
                        Replace("{0}", PlanetNames2[yogaPlanets[index][0]]).Replace("{1}", PlanetNames2[yogaPlanets[index][1]]).Replace("{2}", PlanetNames2[yogaPlanets[index][2]])); 
                    details = varshPhal.CallVPYogaDetails(fileName, yogaNumber, isDetail, ChartType); text.Append(details); 
                    break;
                case 9:
                    index = 22; 
                    text.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail9"), ref LanguageResources)[0].Replace("{0}", PlanetNames2[yogaPlanets[index][0]]).Replace("{1}", PlanetNames2[yogaPlanets[index][1]]).
                        Replace("{2}", PlanetNames2[yogaPlanets[index][2]])); 
                    details = varshPhal.CallVPYogaDetails(fileName, yogaNumber, isDetail, ChartType); text.Append(details); 
                    break;
                case 10:
                    index = 23; 
                    // Case 10 fills only two planet placeholders.
                    text.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail10"), ref LanguageResources)[0].Replace("{0}", PlanetNames2[yogaPlanets[index][0]]).Replace("{1}", PlanetNames2[yogaPlanets[index][1]])); 
                    details = varshPhal.CallVPYogaDetails(fileName, yogaNumber, isDetail, ChartType); text.Append(details); 
                    break;
                case 11:
                    index = 24; 
                    text.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail11"), ref LanguageResources)[0].Replace("{0}", PlanetNames2[yogaPlanets[index][0]]).Replace("{1}", PlanetNames2[yogaPlanets[index][1]]).
                        Replace("{2}", PlanetNames2[yogaPlanets[index][2]])); 
                    details = varshPhal.CallVPYogaDetails(fileName, yogaNumber, isDetail, ChartType); 
                    // {3} is a name from yogaNames, chosen by the first house code of the slot
                    // minus one.
                    text = text.Replace("{3}", yogaNames[yogaHouses[index][0] - 1]); 
                    text.Append(details); 
                    break;
                case 12:
                    index = 25; 
                    text.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail12"), ref LanguageResources)[0].Replace("{0}", PlanetNames2[yogaPlanets[index][0]]).Replace("{1}", PlanetNames2[yogaPlanets[index][1]])); 
                    // {2} and {3} are replaced across the whole builder after the template with
                    // {0} and {1} filled in has been appended.
                    text = text.Replace("{2}", PlanetNames2[yogaPlanets[index][2]]).Replace("{3}", PlanetNames2[yogaPlanets[index][3]]); 
                    details = varshPhal.CallVPYogaDetails(fileName, yogaNumber, isDetail, ChartType); text.Append(details); 
                    break;
                case 13:
                    index = 26; 
                    // Case 13 fills only two planet placeholders.
                    text.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail13"), ref LanguageResources)[0].Replace("{0}", PlanetNames2[yogaPlanets[index][0]]).Replace("{1}", PlanetNames2[yogaPlanets[index][1]])); 
                    details = varshPhal.CallVPYogaDetails(fileName, yogaNumber, isDetail, ChartType); text.Append(details); 
                    break;
                case 14:
                    index = 27; 
                    text.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail14"), ref LanguageResources)[0].Replace("{0}", PlanetNames2[yogaPlanets[index][0]]).Replace("{1}", PlanetNames2[yogaPlanets[index][1]]).
                        Replace("{2}", PlanetNames2[yogaPlanets[index][2]])); 
                    // As in case 7, {3} is replaced before the details are appended.
                    details = varshPhal.CallVPYogaDetails(fileName, yogaNumber, isDetail, ChartType); text = text.Replace("{3}", PlanetNames2[yogaPlanets[index][3]]); 
                    text.Append(details); 
                    break;
                case 15:
                    index = 28; 
                    details = varshPhal.CallVPYogaDetails(fileName, yogaNumber, isDetail, ChartType); text.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail15"), ref LanguageResources)[0]); 
                    text.Append(details); 
                    break;
                case 16:
                    index = 29;
                    details = varshPhal.CallVPYogaDetails(fileName, yogaNumber, isDetail, ChartType); 
                    text.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail16"), ref LanguageResources)[0]); text.Append(details); 
                    break;
            }
        }
        else
        {
            // When no flag is set, the VPYogaDetail17 text follows the introduction.
            text.Append((GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail17"), ref LanguageResources))[0]); 
        } 
        SelectResourceByLanguage(); 
        // The text goes into a shared static instead of being returned, so readers must call this
        // method first.
        DallaRa.GlobalFunction.gPredictionText = text.ToString();
    }

    /// <summary>
    /// Adds the monthly prediction heading to Page. It has a title row and a notes row in which the
    /// tokens &lt;FromDate&gt; and &lt;ToDate&gt; are replaced by the from and to date and time. It
    /// sets the shared font-size fields as a side effect.
    /// </summary>
    void AddPredictionBlock(double left, double right, double top, double bottom, double width, double height) 
    {
        double leftOffset = left; 
        double rightMargin = right; 
        double bottomMargin = bottom; 
        BaseOffset = 0; 
         
        // CalculateScale sets ScaleX and ScaleY, which are read on the next lines.
        CalculateScale(width, height); 
        double scale = ScaleX;
         
        // The smaller of ScaleX and ScaleY is used, so the text fits in both directions.
        if (ScaleX > ScaleY) scale = ScaleY; 
        // Font sizes are the base size plus Padding times the scale, truncated to int. For
        // example, a base of 14, a Padding of 2 and a scale of 0.9 give 16 × 0.9 = 14.4, which
        // becomes 14.
        TitleFontSize = (int)((HeaderFontBase + Padding) * scale); 
        TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale); 
        CellFontSize = (int)((TitleBaseSize + Padding) * scale); 
        // CellFontSize uses a base 4 smaller unless ChartType is 0 or 11. With the numbers above,
        // (14 − 4 + 2) × 0.9 = 10.8, which becomes 10.
        if (ChartType != 0) if (ChartType != 11) CellFontSize = (int)((TitleBaseSize - 4 + Padding) * scale); 
         
        // Only left and top are moved by the heading offsets and converted with ToPageX/ToPageY.
        // Right and bottom go into the margin as given.
        double marginLeft = ToPageX(leftOffset + moveHeadingX); 
        double marginTop = ToPageY(top + moveHeadingY); 
         
        Grid container = new Grid(); 
        container.RowDefinitions.Add(new RowDefinition()); 
        container.ColumnDefinitions.Add(new ColumnDefinition()); 
         
        Viewbox viewbox = new Viewbox(); 
        container.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin); 
        // The container, the viewbox and the inner grid all get the same scaled size. Uniform
        // stretch then scales the content to fit without distortion.
        container.Width = (width * WidthScale); 
        container.Height = (height * HeightScale); 
        container.HorizontalAlignment = HorizontalAlignment.Stretch; 
        // The container has a single row and column, so the viewbox fills its only cell.
        Grid.SetRow(viewbox, 0); 
        Grid.SetColumn(viewbox, 0); 
         
        viewbox.Width = (width * WidthScale); 
        viewbox.Height = (height * HeightScale); 
        viewbox.HorizontalAlignment = HorizontalAlignment.Left; 
        viewbox.Stretch = Stretch.Uniform; 
         
        Grid innerGrid = new Grid(); 
        innerGrid.Width = (width * WidthScale); 
        innerGrid.Height = (height * HeightScale); 
        innerGrid.ColumnDefinitions.Add(new ColumnDefinition()); 
        TextBlock textBlock; 
        // row starts at -1 and is increased before each row is used, so the title is in row 0 and
        // the notes are in row 1.
        int row = -1; 
        innerGrid.RowDefinitions.Add(new RowDefinition()); 
        row++; 
        String title = ""; 
        String dateText = ""; 
        // The month passed to the header is MonthOffset2 + 1.
        title = DallaRa.GlobalFunction.GetTable_Header("Monthly_Prediction", ChartType, (byte)(MonthOffset2 + 1)); 
        ThemePalette fonts = new ThemePalette(); 
        // The scheme returned here replaces the ThemePalette created on the line above.
        fonts = GlobalState.LoadFontSchemeWithCount(); 
        textBlock = new TextBlock(); 
        textBlock.FontSize = TitleFontSize; 
        textBlock.FontFamily = fonts.TextFamily09; 
        textBlock.FontWeight = GetFontWeight(fonts.TextStyle09); 
        textBlock.FontStyle = GetFontStyle(fonts.TextStyle09); 
        textBlock.HorizontalAlignment = HorizontalAlignment.Center; 
        textBlock.VerticalAlignment = VerticalAlignment.Top; 
        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); 
        Grid.SetRow(textBlock, row); 
        Grid.SetColumn(textBlock, 0); 
        textBlock.Text = title; 
        innerGrid.Children.Add(textBlock); 

        Run run = new Run(); 
        System.Collections.Generic.List<Run> runs = new System.Collections.Generic.List<Run>(); 
        // The notes text reuses the title variable. The title has already been copied into the
        // first TextBlock.
        title = DallaRa.GlobalFunction.GetTable_Notes("Monthly_Prediction", ChartType, 0); 

        String[] words; 
        String notes = title; 
        // Splitting on single spaces turns repeated spaces into empty words. Each empty word
        // becomes a run holding one space.
        words = notes.Split(' '); 
        for (ushort w = 0; w <= words.GetUpperBound(0); w++) 
        {
            // A word counts as a token only if it both starts with '<' and ends with '>'. A word
            // such as "<ToDate>," with a trailing comma is printed as plain text.
            if ((!words[w].StartsWith("<"))| (!words[w].EndsWith(">")))
            {
                run = new Run(); 
                run.FontSize = TitleFontSize2; 
                run.FontFamily = fonts.TextFamily06; 
                run.Text = words[w] + " "; 
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); 

                runs.Add(run); 
            } 
            else 
            {
                // Any other token reuses the previous dateText, which is empty if no date token
                // has come before it.
                if (words[w] == "<FromDate>")
                    dateText = FromDate.DateToStr() + " " + FromTime.TimeToStrFull() + " "; 
                else if (words[w] == "<ToDate>")
                    dateText = ToDate.DateToStr() + " " + ToTime.TimeToStrFull() + " "; 
                    
                // Date runs use CellFontSize and TextFamily25, while plain words use
                // TitleFontSize2 and TextFamily06.
                run = new Run(); 
                run.FontFamily = fonts.TextFamily25; 
                run.Text = dateText; 
                run.FontSize = CellFontSize; 
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); 
                runs.Add(run); 
            }
        }

        innerGrid.RowDefinitions.Add(new RowDefinition()); 
        row++; 
        // No font size or family is set on this TextBlock, so each run keeps its own. The weight
        // and style from TextStyle06 set here are inherited by the runs.
        textBlock = new TextBlock(); 
        textBlock.FontWeight = GetFontWeight(fonts.TextStyle06); 
        textBlock.FontStyle = GetFontStyle(fonts.TextStyle06); 
        textBlock.HorizontalAlignment = HorizontalAlignment.Center; 
        textBlock.VerticalAlignment = VerticalAlignment.Top; 
        Grid.SetRow(textBlock, row); 
        Grid.SetColumn(textBlock, 0); 
        foreach (Run item in runs) 
        {
            textBlock.Inlines.Add(item); 
        }

        innerGrid.Children.Add(textBlock); 
        // The nesting is inner grid in viewbox in container. The block shows on the page only once
        // it is added to Page.Children.
        viewbox.Child = innerGrid; 
        container.Children.Add(viewbox); 
        Page.Children.Add(container); 
    }
}
}
