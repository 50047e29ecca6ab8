/*
 * Builds single text blocks on a print page: rotated headers and set or gender names, a
 * right-aligned header, centred body text, justified body text that can run onto new pages, and
 * edited text kept in a separate database. The drawing methods share the same steps. They refresh
 * LanguageResources and look up the font scheme FontSchemeName plus "1" for the current table
 * language, falling back to the Fonts field when no row exists. Then they set up the column,
 * derive sizes scaled by FontScale, load a colour scheme and call ResetMeasure. Finally they fill
 * PredictionBlock and add ContentPanel to Page. Text from the Strings table arrives through
 * GlobalFunction.GetUserPrediction, which leaves it in gPredictionText.
 */
using System;
using System.Data;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Documents.Serialization;
using System.IO.Packaging;
using DallaRa;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Windows.Xps.Serialization;
using System.Windows.Annotations;
using System.Data.SQLite;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting
    {

        /// <summary>
        /// Draws the Header column of the Strings row whose SelectionType matches modelName,
        /// left-aligned and turned a quarter turn, in the fixed print colour scheme; the title size
        /// is 0.6 of TextSize02 plus Padding, scaled by FontScale.
        /// </summary>
        private void PrintHeaderLeft(double left, double top, double width, double height, double spanX, double spanY)
        {
            // Refreshed on each call from ChartType, the same value later passed to
            // GetUserPrediction.
            LanguageResources = GlobalState.SetLanguageByIndex(ChartType);
            ThemePalette fonts = default(ThemePalette);
            string fontSchemeName = FontSchemeName + "1";
            DataTable dataTable = new DataTable();
            // The scheme name and the language are both quoted inside the SQL text, so both go
            // through EscapeSqlText; only the row count of the result is used, never the schval
            // value.
            dataTable = DBModule.GetDataTable(string.Concat(new string[]
			{
				"select schval from fontmaster where Schname='",
				EscapeSqlText(fontSchemeName),
				"' and schlang='",
				EscapeSqlText(GlobalState.TableLangName),
				"'"
			}), "LeoMaster", true);
            // A matching row means the scheme exists for this language: the global scheme name is
            // set first, then ApplyFontScheme and BuildControlFontScheme run, and the palette they
            // build replaces the default.
            if (dataTable.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                fonts = GlobalState.BuildControlFontScheme();
            }
            else
            {
                // No row for this language: the page's own Fonts palette is used and the global
                // font state is left as it was.
                fonts = Fonts;
            }
            // Runs before ContentPanel.Width is read for the TextBlock below.
            SetupColumnLayoutA(left, top, width, height, spanY, spanX);
            // The cast truncates. Example: TextSize02 20, Padding 2, FontScale 1.5 gives (12 + 2)
            // * 1.5 = 21; with TextSize02 15 it gives 11 * 1.5 = 16.5, stored as 16.
            TitleFontSize = (int)((((double)fonts.TextSize02 * 0.6) + (double)Padding) * FontScale);
            // Starts from the default palette, which is swapped for the fixed print scheme only
            // when colormaster holds a row with that name.
            ThemePalette colors = GlobalState.DefaultScheme;
            string colorSchemeName = "Print-spl-color1";
            dataTable = new DataTable();
            // The scheme name is a constant here, so it goes into the query unescaped; with no
            // wildcard in it, like compares against the whole name.
            dataTable = DBModule.GetDataTable("select schvalue from colormaster where schname like '" + colorSchemeName + "'",  "LeoMaster", true);
            if (dataTable.Rows.Count > 0)
            {
                colors = GlobalState.LoadColorSettings(colorSchemeName);
            }

            ResetMeasure();

            // LayoutTransform rotates before layout, so the 90 degree clockwise turn also swaps
            // the block's measured width and height, and the Width taken from ContentPanel becomes
            // the length of the vertical run of text. The fixed LineHeight of 6 applies to each
            // wrapped line.
            PredictionBlock = new TextBlock
            {
                Width = ContentPanel.Width,
                TextWrapping = TextWrapping.Wrap,
                Foreground = new SolidColorBrush(colors.ThemeColor05),
                FontSize = TitleFontSize,
                FontFamily = fonts.TextFamily09,
                TextAlignment = TextAlignment.Left,
                FontWeight = GetFontWeight(fonts.TextStyle08),
                FontStyle = GetFontStyle(fonts.TextStyle08),
                LayoutTransform = new RotateTransform(90.0),
                LineHeight = 6.0
            };

            string query = "";
            string tableName = "Strings";
            // Selects the Header column keyed by modelName, not by CurrentKey as PrintHeaderRight
            // does; the escaped value is quoted as a like pattern.
            query = string.Concat(new string[]
            {
                "Select Header from ",
                tableName,
                " where SelectionType like '",
                EscapeSqlText(modelName),
                "'"
            });

            // GetUserPrediction returns nothing; its result is read from the shared
            // gPredictionText, so the assignment on the next line must follow this call.
            GlobalFunction.GetUserPrediction(query, tableName, ChartType);
            PredictionBlock.Text = GlobalFunction.gPredictionText;
            // The block goes into ContentPanel, and ContentPanel into Page, which puts it on the
            // printed page.
            ContentPanel.Children.Add(PredictionBlock);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Draws the active set's name, rotated a quarter turn and right-aligned, always bold
        /// whatever TextStyle08 says, in the fixed print scheme colours. The text comes straight
        /// from GlobalFunction.ActiveSet.Name with no Strings lookup.
        /// </summary>
        private void PrintSetNameRight(double left, double top, double width, double height, double spanX, double spanY)
        {
            LanguageResources = GlobalState.SetLanguageByIndex(ChartType);
            ThemePalette fonts = default(ThemePalette);
            string fontSchemeName = FontSchemeName + "1";
            DataTable dataTable = new DataTable();
            dataTable = DBModule.GetDataTable(string.Concat(new string[]
			{
				"select schval from fontmaster where Schname='",
				EscapeSqlText(fontSchemeName),
				"' and schlang='",
				EscapeSqlText(GlobalState.TableLangName),
				"'"
			}), "LeoMaster", true);
            if (dataTable.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                fonts = GlobalState.BuildControlFontScheme();
            }
            else
            {
                fonts = Fonts;
            }
            SetupColumnLayoutA(left, top, width, height, spanY, spanX);
            // Example: TextSize02 20, Padding 2, FontScale 1.5 gives (8 + 2) * 1.5 = 15.
            TitleFontSize = (int)((((double)fonts.TextSize02 * 0.4) + (double)Padding) * FontScale);
            // SmallFontSize2 and CellFontSize are both TextSize25 scaled by FontScale with no
            // Padding, e.g. 14 * 1.5 = 21; they are shared fields and the block built here does
            // not read them.
            SmallFontSize2 = (int)((double)fonts.TextSize25 * FontScale);
            CellFontSize = (int)((double)fonts.TextSize25 * FontScale);
            ThemePalette colors = GlobalState.DefaultScheme;
            string colorSchemeName = "Print-spl-color1";
            dataTable = new DataTable();
            dataTable = DBModule.GetDataTable("select schvalue from colormaster where schname like '" + colorSchemeName + "'",
				"LeoMaster", true);
            if (dataTable.Rows.Count > 0)
            {
                colors = GlobalState.LoadColorSettings(colorSchemeName);
            }

            ResetMeasure();
            // The family comes from TextFamily25 while the style still follows TextStyle08; weight
            // is fixed to bold.
            PredictionBlock = new TextBlock
            {
                Width = ContentPanel.Width,
                TextWrapping = TextWrapping.Wrap,
                Foreground = new SolidColorBrush(colors.ThemeColor05),
                FontSize = TitleFontSize,
                FontFamily = fonts.TextFamily25,
                TextAlignment = TextAlignment.Right,
                FontWeight = FontWeights.Bold,
                FontStyle = GetFontStyle(fonts.TextStyle08),
                LayoutTransform = new RotateTransform(90.0),
                Text = GlobalFunction.ActiveSet.Name
            };
            ContentPanel.Children.Add(PredictionBlock);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Draws the male and female set names, one per line, centred, bold and rotated a quarter
        /// turn, in the fixed print scheme colours.
        /// </summary>
        private void PrintGendersCentered(double left, double top, double width, double height, double spanX, double spanY)
        {
            LanguageResources = GlobalState.SetLanguageByIndex(ChartType);
            ThemePalette fonts = default(ThemePalette);
            string fontSchemeName = FontSchemeName + "1";
            DataTable dataTable = new DataTable();
            dataTable = DBModule.GetDataTable(string.Concat(new string[]
			{
				"select schval from fontmaster where Schname='",
				EscapeSqlText(fontSchemeName),
				"' and schlang='",
				EscapeSqlText(GlobalState.TableLangName),
				"'"
			}), "LeoMaster", true);
            if (dataTable.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                fonts = GlobalState.BuildControlFontScheme();
            }
            else
            {
                fonts = Fonts;
            }
            SetupColumnLayoutA(left, top, width, height, spanY, spanX);
            // Smallest of the rotated titles: TextSize02 20, Padding 2, FontScale 1.5 gives (6 +
            // 2) * 1.5 = 12.
            TitleFontSize = (int)((((double)fonts.TextSize02 * 0.3) + (double)Padding) * FontScale);
            SmallFontSize2 = (int)((double)fonts.TextSize25 * FontScale);
            CellFontSize = (int)((double)fonts.TextSize25 * FontScale);
            ThemePalette colors = GlobalState.DefaultScheme;
            string colorSchemeName = "Print-spl-color1";
            dataTable = new DataTable();
            dataTable = DBModule.GetDataTable("select schvalue from colormaster where schname like '" + colorSchemeName + "'",
				"LeoMaster", true);
            if (dataTable.Rows.Count > 0)
            {
                colors = GlobalState.LoadColorSettings(colorSchemeName);
            }

            ResetMeasure();
            // The two names are joined by CRLF, which the TextBlock renders as a line break, so
            // each name starts its own line before any wrapping.
            PredictionBlock = new TextBlock
            {
                Width = ContentPanel.Width,
                TextWrapping = TextWrapping.Wrap,
                Foreground = new SolidColorBrush(colors.ThemeColor05),
                FontSize = TitleFontSize,
                FontFamily = fonts.TextFamily25,
                TextAlignment = TextAlignment.Center,
                FontWeight = FontWeights.Bold,
                FontStyle = GetFontStyle(fonts.TextStyle08),
                LayoutTransform = new RotateTransform(90.0),
                Text = GlobalFunction.MaleSet.Name + "\r\n" + GlobalFunction.FemaleSet.Name
            };
            ContentPanel.Children.Add(PredictionBlock);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Draws the active set's name rotated a quarter turn in the named font LeoPalmEng05 rather
        /// than a scheme family.
        /// </summary>
        private void PrintPalmSetName(double left, double top, double width, double height, double spanX, double spanY)
        {
            LanguageResources = GlobalState.SetLanguageByIndex(ChartType);
            ThemePalette fonts = default(ThemePalette);
            string fontSchemeName = FontSchemeName + "1";
            DataTable dataTable = new DataTable();
            dataTable = DBModule.GetDataTable(string.Concat(new string[]
			{
				"select schval from fontmaster where Schname='",
				EscapeSqlText(fontSchemeName),
				"' and schlang='",
				EscapeSqlText(GlobalState.TableLangName),
				"'"
			}), "LeoMaster", true);
            if (dataTable.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                fonts = GlobalState.BuildControlFontScheme();
            }
            else
            {
                fonts = Fonts;
            }
            // SetupColumnLayout here, not SetupColumnLayoutA as in the three methods above.
            SetupColumnLayout(left, top, width, height, spanX, spanY);
            // Full TextSize08 with no multiplier: TextSize08 20, Padding 2, FontScale 1.5 gives 22
            // * 1.5 = 33.
            TitleFontSize = (int)(((double)fonts.TextSize08 + (double)Padding) * FontScale);
            ThemePalette colors = GlobalState.DefaultScheme;
            string colorSchemeName = "Print-spl-color1";
            dataTable = new DataTable();
            dataTable = DBModule.GetDataTable("select schvalue from colormaster where schname like '" + colorSchemeName + "'",
				"LeoMaster", true);
            if (dataTable.Rows.Count > 0)
            {
                colors = GlobalState.LoadColorSettings(colorSchemeName);
            }

            ResetMeasure();

            // Only the family is fixed; weight and style still follow TextStyle08 from whichever
            // palette was chosen above.
            PredictionBlock = new TextBlock
            {
                Width = ContentPanel.Width,
                TextWrapping = TextWrapping.Wrap,
                Foreground = new SolidColorBrush(colors.ThemeColor05),
                FontSize = TitleFontSize,
                FontFamily = new FontFamily("LeoPalmEng05"),
                TextAlignment = TextAlignment.Left,
                FontWeight = GetFontWeight(fonts.TextStyle08),
                FontStyle = GetFontStyle(fonts.TextStyle08),
                LayoutTransform = new RotateTransform(90.0),
                Text = GlobalFunction.ActiveSet.Name
            };
            ContentPanel.Children.Add(PredictionBlock);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Same steps as PrintPalmSetName, but the text is the male and female set names on two
        /// lines.
        /// </summary>
        private void PrintPalmGenders(double left, double top, double width, double height, double spanX, double spanY)
        {
            LanguageResources = GlobalState.SetLanguageByIndex(ChartType);
            ThemePalette fonts = default(ThemePalette);
            string fontSchemeName = FontSchemeName + "1";
            DataTable dataTable = new DataTable();
            dataTable = DBModule.GetDataTable(string.Concat(new string[]
			{
				"select schval from fontmaster where Schname='",
				EscapeSqlText(fontSchemeName),
				"' and schlang='",
				EscapeSqlText(GlobalState.TableLangName),
				"'"
			}), "LeoMaster", true);
            if (dataTable.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                fonts = GlobalState.BuildControlFontScheme();
            }
            else
            {
                fonts = Fonts;
            }
            SetupColumnLayout(left, top, width, height, spanX, spanY);
            TitleFontSize = (int)(((double)fonts.TextSize08 + (double)Padding) * FontScale);
            ThemePalette colors = GlobalState.DefaultScheme;
            string colorSchemeName = "Print-spl-color1";
            dataTable = new DataTable();
            dataTable = DBModule.GetDataTable("select schvalue from colormaster where schname like '" + colorSchemeName + "'",
				"LeoMaster", true);
            if (dataTable.Rows.Count > 0)
            {
                colors = GlobalState.LoadColorSettings(colorSchemeName);
            }

            ResetMeasure();
            PredictionBlock = new TextBlock
            {
                Width = ContentPanel.Width,
                TextWrapping = TextWrapping.Wrap,
                Foreground = new SolidColorBrush(colors.ThemeColor05),
                FontSize = TitleFontSize,
                FontFamily = new FontFamily("LeoPalmEng05"),
                TextAlignment = TextAlignment.Left,
                FontWeight = GetFontWeight(fonts.TextStyle08),
                FontStyle = GetFontStyle(fonts.TextStyle08),
                LayoutTransform = new RotateTransform(90.0),
                Text = GlobalFunction.MaleSet.Name + "\r\n" + GlobalFunction.FemaleSet.Name
            };
            ContentPanel.Children.Add(PredictionBlock);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Prints the unrotated, right-aligned header for CurrentKey. Colours come from the
        /// ColorSchemeName-based scheme, not the fixed print scheme.
        /// </summary>
        private void PrintHeaderRight(double left, double top, double width, double height, double spanX, double spanY)
        {
            LanguageResources = GlobalState.SetLanguageByIndex(ChartType);
            ThemePalette fonts = default(ThemePalette);
            string fontSchemeName = FontSchemeName + "1";
            DataTable dataTable = new DataTable();
            dataTable = DBModule.GetDataTable(string.Concat(new string[]
			{
				"select schval from fontmaster where Schname='",
				EscapeSqlText(fontSchemeName),
				"' and schlang='",
				EscapeSqlText(GlobalState.TableLangName),
				"'"
			}), "LeoMaster", true);
            if (dataTable.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                fonts = GlobalState.BuildControlFontScheme();
            }
            else
            {
                fonts = Fonts;
            }
            SetupColumnLayout(left, top, width, height, spanX, spanY);
            // TextSize09 is used in full, e.g. (18 + 2) * 1.5 = 30.
            TitleFontSize = (int)(((double)fonts.TextSize09 + (double)Padding) * FontScale);
            ThemePalette colors = GlobalState.DefaultScheme;
            // This scheme name follows ColorSchemeName, so it is escaped before being quoted,
            // unlike the constant print scheme name.
            string colorSchemeName = ColorSchemeName + "1";
            dataTable = new DataTable();
            dataTable = DBModule.GetDataTable("select schvalue from colormaster where schname like '" + EscapeSqlText(colorSchemeName) + "'",
				"LeoMaster", true);
            if (dataTable.Rows.Count > 0)
            {
                colors = GlobalState.LoadColorSettings(colorSchemeName);
            }

            ResetMeasure();

            // No LayoutTransform, so the text runs horizontally; ThemeColor03 and TextStyle09 set
            // it apart from the body text, which uses ThemeColor10.
            PredictionBlock = new TextBlock
            {
                Width = ContentPanel.Width,
                TextWrapping = TextWrapping.Wrap,
                Foreground = new SolidColorBrush(colors.ThemeColor03),
                FontSize = TitleFontSize,
                FontFamily = fonts.TextFamily09,
                TextAlignment = TextAlignment.Right,
                FontWeight = GetFontWeight(fonts.TextStyle09),
                FontStyle = GetFontStyle(fonts.TextStyle09),
                LineHeight = 6.0
            };

            string query = "";
            string tableName = "Strings";
            // Same Header column as PrintHeaderLeft, keyed by CurrentKey instead of modelName.
            query = string.Concat(new string[]
            {
                "Select Header from ",
                tableName,
                " where SelectionType like '",
                EscapeSqlText(CurrentKey),
                "'"
            });

            GlobalFunction.GetUserPrediction(query, tableName, ChartType);
            PredictionBlock.Text = GlobalFunction.gPredictionText;
            ContentPanel.Children.Add(PredictionBlock);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Prints the Text column for CurrentKey, centred with a fixed line height of 30. Unlike
        /// the header methods, the layout is set up before the scheme lookups.
        /// </summary>
        private void PrintCenteredText2(double left, double top, double width, double height, double spanX, double spanY)
        {
            SetupColumnLayout(left, top, width, height, spanX, spanY);
            LanguageResources = GlobalState.SetLanguageByIndex(ChartType);
            ThemePalette fonts = default(ThemePalette);
            string fontSchemeName = FontSchemeName + "1";
            DataTable dataTable = new DataTable();
            dataTable = DBModule.GetDataTable(string.Concat(new string[]
			{
				"select schval from fontmaster where Schname='",
				EscapeSqlText(fontSchemeName),
				"' and schlang='",
				EscapeSqlText(GlobalState.TableLangName),
				"'"
			}), "LeoMaster", true);
            if (dataTable.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                fonts = GlobalState.BuildControlFontScheme();
            }
            else
            {
                fonts = Fonts;
            }
            // PredictionFont is a shared field; it is set here so the block built after the
            // lookups uses TextFamily06.
            PredictionFont = fonts.TextFamily06;
            // Example: TextSize06 12, Padding 2, FontScale 1.5 gives 14 * 1.5 = 21.
            SmallFontSize2 = (int)(((double)fonts.TextSize06 + (double)Padding) * FontScale);
            ThemePalette colors = GlobalState.DefaultScheme;
            string colorSchemeName = ColorSchemeName + "1";
            dataTable = new DataTable();
            dataTable = DBModule.GetDataTable("select schvalue from colormaster where schname like '" + EscapeSqlText(colorSchemeName) + "'",
				"LeoMaster", true);
            if (dataTable.Rows.Count > 0)
            {
                colors = GlobalState.LoadColorSettings(colorSchemeName);
            }

            string query = "";
            string tableName = "Strings";
            query = string.Concat(new string[]
            {
                "Select Text from ",
                tableName,
                " where SelectionType like '",
                EscapeSqlText(CurrentKey),
                "'"
            });

            GlobalFunction.GetUserPrediction(query, tableName, ChartType);
            // Strips every trailing CRLF pair, two characters at a time, so the centred block ends
            // on text: a value ending in two CRLF pairs loses both. An empty value stops the loop
            // at once.
            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }

            ResetMeasure();
            // SectionStack is replaced on each call, so it holds only this block.
            SectionStack = new StackPanel();
            // LineHeight is fixed at 30 and is not scaled by FontScale, while the font size is.
            PredictionBlock = new TextBlock
            {
                Width = ContentPanel.Width,
                TextWrapping = TextWrapping.Wrap,
                Foreground = new SolidColorBrush(colors.ThemeColor10),
                FontSize = SmallFontSize2,
                LineHeight = 30.0,
                FontFamily = PredictionFont,
                TextAlignment = TextAlignment.Center,
                FontWeight = GetFontWeight(fonts.TextStyle06),
                FontStyle = GetFontStyle(fonts.TextStyle06),
                Text = GlobalFunction.gPredictionText
            };

            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Prints the Text1 column for CurrentKey as justified text, fitting it line by line and
        /// starting new pages as needed through FinishPageAndStart.
        /// </summary>
        private void PrintJustifiedText2(double left, double top, double width, double height, double spanX, double spanY)
        {
            SetupColumnLayout(left, top, width, height, spanX, spanY);
            // Holds how many characters of the current line the layout placed; it drives the
            // carry-over below.
            int consumed = 0;
            LanguageResources = GlobalState.SetLanguageByIndex(ChartType);
            ThemePalette fonts = default(ThemePalette);
            string fontSchemeName = FontSchemeName + "1";
            DataTable dataTable = new DataTable();
            dataTable = DBModule.GetDataTable(string.Concat(new string[]
			{
				"select schval from fontmaster where Schname='",
				EscapeSqlText(fontSchemeName),
				"' and schlang='",
				EscapeSqlText(GlobalState.TableLangName),
				"'"
			}), "LeoMaster", true);
            if (dataTable.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemeName + "1";
                GlobalState.ApplyFontScheme();
                fonts = GlobalState.BuildControlFontScheme();
            }
            else
            {
                fonts = Fonts;
            }
            PredictionFont = fonts.TextFamily03;
            // Example: TextSize03 12, Padding 2, FontScale 1.5 gives 14 * 1.5 = 21.
            SmallFontSize2 = (int)(((double)fonts.TextSize03 + (double)Padding) * FontScale);
            ThemePalette colors = GlobalState.DefaultScheme;
            string colorSchemeName = ColorSchemeName + "1";
            dataTable = new DataTable();
            dataTable = DBModule.GetDataTable("select schvalue from colormaster where schname like '" + EscapeSqlText(colorSchemeName) + "'",
				"LeoMaster", true);
            if (dataTable.Rows.Count > 0)
            {
                colors = GlobalState.LoadColorSettings(colorSchemeName);
            }

            string query = "";
            string tableName = "Strings";
            query = string.Concat(new string[]
            {
                "Select Text1 from ",
                tableName,
                " where SelectionType like '",
                EscapeSqlText(CurrentKey),
                "'"
            });

            GlobalFunction.GetUserPrediction(query, tableName, ChartType);
            // Trailing CRLF pairs are removed before the split below; otherwise each would become
            // an empty last entry, be counted in EmptyLineCount and take part in the last-line
            // test of the page-break check.
            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }

            ResetMeasure();
            SectionStack = new StackPanel();
            // Its Text is not set here; the block is handed to TextLayout.AppendLines on each pass
            // below.
            PredictionBlock = new TextBlock
            {
                Width = ContentPanel.Width,
                TextWrapping = TextWrapping.Wrap,
                Foreground = new SolidColorBrush(colors.ThemeColor10),
                FontSize = SmallFontSize2,
                FontFamily = PredictionFont,
                TextAlignment = TextAlignment.Justify,
                FontWeight = GetFontWeight(fonts.TextStyle03),
                FontStyle = GetFontStyle(fonts.TextStyle03)
            };

            string line = "";
            string fittedText = "";
            // StringSplitOptions.None keeps empty entries, so a blank source line survives: "A",
            // two CRLFs, "B" splits into "A", an empty entry and "B".
            string[] lines = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                line = lines[lineIndex];
                // EmptyLineCount is a shared counter that this method only increments, once per
                // blank entry, and never resets.
                if (line.Length == 0)
                {
                    EmptyLineCount += 1.0;
                }

                // A do-while is used so that an empty line still makes one pass through AppendLines.
                do
                {
                    if (line.Length > 0)
                    {
                        // Only non-empty lines go to the fitter, and "\r\n" is added back because
                        // Split removed it. The available width is spanX times ScaleX.
                        AppendFittedLine(spanX * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                    }
                    else
                    {
                        // An empty line places nothing. It is still handed to AppendLines below with an
                        // empty fitted text, and the blank line is counted in EmptyLineCount.
                        fittedText = "";
                    }

                    // TextLayout.AppendLines returns how many characters of the source line it placed. The
                    // rest of the line is carried into the next pass of this loop, so a long line
                    // can be split across pages.
                    consumed = TextLayout.AppendLines(fittedText, line, PredictionFont.Source, SmallFontSize2, 26.0 * FontScale, colors.ThemeColor10, PredictionBlock);
                    // Example: a 120-character line of which 80 are placed leaves the last 40
                    // characters in line for the next pass, after a new page is started.
                    line = line.Substring(consumed);
                    // Ends this line when nothing is left, unless OverflowState is 100 and more
                    // lines follow. In that case a new page is started even though the line
                    // fitted, and the while test then exits so the next line begins on that page.
                    // On the last line, a full fit always ends the loop.
                    if (line.Length <= 0 && (OverflowState != 100 || lineIndex >= lines.Length - 1))
                    {
                        break;
                    }

                    // Starts the next page at the same left and width with top and height 0; any
                    // remaining part of the line is fitted on it in the next pass.
                    FinishPageAndStart(left, 0.0, width, 0.0, spanX, spanY);
                } while (line.Length > 0);
            }

            // The block is added to the containers only after every line has been processed,
            // including any pages started in the loop.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Looks for edited text for this page: counts EditedPrediction rows matching PageNumber3,
        /// CurrentKey, ChartType and PageIndex, and when exactly one exists, draws its Text through
        /// RenderText and returns true. Zero or several matches return false and draw nothing.
        /// </summary>
        private bool TryPrintEditedPrediction(double left, double top, double width, double height, double spanX, double spanY)
        {
            // The SQL is kept in the FooterText field, which the second query overwrites; only
            // CurrentKey is quoted and escaped, while the three numbers are inserted as they are.
            FooterText = "Select Count(*) from EditedPrediction where SrNo=" + PageNumber3 + " and PageName='" + EscapeSqlText(CurrentKey) + "' and LanguageCode=" + ChartType + " and PageIndex=" + PageIndex;
            // Count(*) always yields one number, so count is 0 when no edited text exists for this
            // page.
            int count = Convert.ToInt32(DBModule.GetExecuteScalar(FooterText, "LeoPredictionEditor", false));
            string text = "";
            // Exactly one row is required; with duplicates the count is above 1 and the edited
            // text is skipped.
            if (count == 1)
            {
                FooterText = "Select Text from EditedPrediction where SrNo=" + PageNumber3 + " and PageName='" + EscapeSqlText(CurrentKey) + "' and LanguageCode=" + ChartType + " and PageIndex=" + PageIndex;
                // Uses the same filters as the count query, so it reads the single row just
                // counted.
                text = DBModule.GetExecuteScalar(FooterText, "LeoPredictionEditor", false).ToString();
                RenderText(text, left, top, width, height, spanX, spanY);
                return true;
            }

            return false;
        }
    }
}
