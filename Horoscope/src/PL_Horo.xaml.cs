/*
 * Builds one printed page holding a 24-row table of hour headings and formatted degree values for
 * a single latitude, and places it on Page. It derives scale and font sizes from the page size,
 * then lays out a nine-column Grid with a two-row title. The data rows come from the arrays that
 * panch.CallAscTableReportForPrint fills for a fixed date and location, laid out in three blocks
 * of eight rows. The global OptAyanamsaIndex is set to 7 for the whole build and the saved value
 * is written back at the end. The table sits inside an optional rounded Border, a filling Viewbox
 * and a holder Grid positioned by margins.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope {
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public partial class LeoPrinting : UserControl {
        /// <param name="left">Left</param>
        /// <param name="right">Right</param>
        /// <param name="top">Top</param>
        /// <param name="bottom">Bottom</param>
        /// <param name="width">Width</param>
        /// <param name="height">Height</param>
        private void BuildAscTablePage2(double left, double right, double top, double bottom, double width, double height) {
            // BaseOffset is cleared first, so this page starts from zero rather than from whatever
            // value the field holds from an earlier call.
            BaseOffset = 0;
            // InitScale runs before ScaleX and ScaleY are read below, for the font sizes, the
            // column widths and the title row heights.
            InitScale(width, height);
            // Only left and top are converted to page units; right and bottom go into the holder
            // margin exactly as passed.
            double pageLeft = ToPageX(left);
            double pageTop = ToPageY(top);
            // The smaller of ScaleX and ScaleY scales the fonts, so text grows only as far
            // as the tighter of the two directions allows. For example, ScaleX 1.2 and
            // ScaleY 0.9 give a scale of 0.9.
            double fontScale = ScaleX;

            if (ScaleX > ScaleY) {
                fontScale = ScaleY;
            }

            // Chart types other than 0 and 11 get a larger small font and a smaller cell font (+5
            // and +1 over BaseSize, against +3 and +3 in the other branch), and their second title
            // size is built from TitleBaseSize instead of BaseSize. Each sum is multiplied by
            // fontScale and the int cast truncates: with BaseSize 10, Padding 0 and fontScale 0.9,
            // SmallFontSize2 here is (int)(15 × 0.9) = (int)13.5 = 13.
            if (ChartType != 0 && ChartType != 11) {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * fontScale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * fontScale);
                TitleFontSize2 = (int)((TitleBaseSize + Padding) * fontScale);
                CellFontSize = (int)((BaseSize + 1 + Padding) * fontScale);
            } else {
                // Types 0 and 11 land here; for example, BaseSize 10, Padding 0 and fontScale 0.9
                // give CellFontSize (int)(13 × 0.9) = (int)11.7 = 11.
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * fontScale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * fontScale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                CellFontSize = (int)((BaseSize + 3 + Padding) * fontScale);
            }

            // The helper formats both kinds of cell below: the hour headings and the degree
            // values.
            CalculationHelpers helper = new CalculationHelpers();
            // The table is sized to the page area times WidthScale and HeightScale, the same size
            // given to the holder, and the Viewbox then stretches it to fill that holder.
            Grid table = new Grid {
                Width = width * WidthScale,
                Height = height * HeightScale
            };

            // Column 0, 40 × ScaleX wide, carries the block heading and the 00 to 50 row labels;
            // the eight columns that follow, each 75 × ScaleX, carry the data. The nine columns
            // match the span of 9 used by the title and by every full-width rule.
            ColumnDefinition columnDef = new ColumnDefinition {
                Width = new GridLength(40 * ScaleX)
            };
            table.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition {
                Width = new GridLength(75 * ScaleX)
            };
            table.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition {
                Width = new GridLength(75 * ScaleX)
            };
            table.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition {
                Width = new GridLength(75 * ScaleX)
            };
            table.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition {
                Width = new GridLength(75 * ScaleX)
            };
            table.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition {
                Width = new GridLength(75 * ScaleX)
            };
            table.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition {
                Width = new GridLength(75 * ScaleX)
            };
            table.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition {
                Width = new GridLength(75 * ScaleX)
            };
            table.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition {
                Width = new GridLength(75 * ScaleX)
            };
            table.ColumnDefinitions.Add(columnDef);

            TextBlock text;
            // row starts at -1 so that the first increment below lands on row 0.
            int row = -1;

            // The holder is a one-cell Grid whose margin places the table on the page and whose
            // size matches the table's size.
            Grid holder = new Grid();
            holder.RowDefinitions.Add(new RowDefinition());
            holder.ColumnDefinitions.Add(new ColumnDefinition());
            // With Stretch.Fill the Viewbox scales its content to the holder's width and height
            // independently, without keeping the aspect ratio.
            Viewbox box = new Viewbox();
            holder.Margin = new Thickness(pageLeft, pageTop, right, bottom);
            holder.Width = width * WidthScale;
            holder.Height = height * HeightScale;
            holder.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(box, 0);
            Grid.SetColumn(box, 0);
            box.HorizontalAlignment = HorizontalAlignment.Left;
            box.Stretch = Stretch.Fill;

            // Latitudes has one entry, matching the single pass of the loop below. latitudeLabels,
            // cityNotes and cityNames are indexed by the same i, so an entry added to one array
            // needs a matching entry in each of the others.
            Latitudes = new string[] { "30:56N" };
            string[] latitudeLabels = new string[] { "30:56" };
            string[] cityNotes;
            string[] cityNames;
            string cellText;

            // Only ChartType 0 gets the first pair of strings; every other type, including 11,
            // gets the second pair.
            if (ChartType == 0) {
                cityNotes = new string[] { "(Amritsar 31:38, Chandigarh 30:44, Shimla 31:06, Kullu 31:58)" };
                cityNames = new string[] { "Ludhiana" };
            } else {
                cityNotes = new string[] { "¼ve`rlj 31%38] p.Mhx<+ 30%44] f'keyk 31%06] dqYyw 31%58½" };
                cityNames = new string[] { "yqfÄ;kuk" };
            }

            int blockStart;
            Border rule;
            Run run;

            DallaRa.Panchang panch = new DallaRa.Panchang();
            DallaRa.DtType det = new DallaRa.DtType();
            DallaRa.SetClass set = new DallaRa.SetClass();
            // Astronomy is created only when the field is still null, and the instance is kept in
            // the field for later calls.
            if (Astronomy == null) {
                Astronomy = new DallaRa.Astronomy();
            }

            DallaRa.TmType TimeObj = new DallaRa.TmType();

            double[] ascTimes = null;
            double[] ascDegrees = null;

            // The global option is saved and set to 7 before the report call below. Everything
            // between here and the end of the method runs with 7 in place.
            byte savedAyanamsa = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;

            // The loop makes one pass, with i = 0 indexing each of the single-entry arrays above.
            for (int i = 0; i < 1; i++) {
                // These two title rows have a fixed height of 16 × ScaleY. The 24 data rows added
                // later keep the default star height and share the height that remains.
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                table.RowDefinitions[row].Height = new GridLength(16 * ScaleY);
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                table.RowDefinitions[row].Height = new GridLength(16 * ScaleY);

                text = new TextBlock {
                    Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center
                };
                // The title starts at row - 1, which is row 0, and spans both title rows and all
                // nine columns.
                Grid.SetRow(text, row - 1);
                Grid.SetRowSpan(text, 2);
                Grid.SetColumn(text, 0);
                Grid.SetColumnSpan(text, 9);

                // Segment 7 of the expanded lBirthDetails string opens the title; its text comes
                // from LanguageResources.
                text.Inlines.Add(new Run {
                    Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7],
                    FontFamily = Fonts.TextFamily11,
                    FontSize = TitleFontSize2,
                    FontWeight = FontWeights.Bold
                });
                // The latitude label is drawn in TextFamily25. For chart types other than 0 and 11
                // it is 4 units smaller than the rest of the title.
                text.Inlines.Add(new Run {
                    Text = " " + latitudeLabels[i] + " ",
                    FontFamily = Fonts.TextFamily25,
                    FontSize = (ChartType == 0 || ChartType == 11) ? TitleFontSize2 : TitleFontSize2 - 4,
                    FontWeight = FontWeights.Bold
                });
                // The direction word comes from the latitude this table is computed for.
                set.Latitude.StrToLatLongType(Latitudes[i]);
                // DirectionLbl turns the parsed Direction into an index into the expanded
                // DirectionLabelsFullNm segments.
                text.Inlines.Add(new Run {
                    Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(set.Latitude.Direction)],
                    FontFamily = Fonts.TextFamily11,
                    FontSize = TitleFontSize2,
                    FontWeight = FontWeights.Bold
                });
                // An empty name or an empty note adds no run, so the separator appears only in
                // front of a city name that is present.
                if (cityNames[i] != "") {
                    text.Inlines.Add(new Run {
                        Text = separatorText + " " + cityNames[i],
                        FontFamily = Fonts.TextFamily11,
                        FontSize = TitleFontSize2,
                        FontWeight = FontWeights.Bold
                    });
                }
                if (cityNotes[i] != "") {
                    text.Inlines.Add(new Run {
                        Text = " " + cityNotes[i],
                        FontFamily = Fonts.TextFamily11,
                        FontSize = (ChartType == 0 || ChartType == 11) ? SmallFontSize2 - 1 : SmallFontSize2 + 1
                    });
                }
                table.Children.Add(text);

                // This thin rule runs along the bottom of row 1, under the title.
                rule = new Border {
                    BorderThickness = new Thickness(0, 0.25, 0, 0),
                    CornerRadius = new CornerRadius(cornerRadius),
                    BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Bottom
                };
                Grid.SetRow(rule, row);
                Grid.SetColumn(rule, 0);
                Grid.SetColumnSpan(rule, 9);
                table.Children.Add(rule);

                // These three labels fill the units row when ChartType is not 0 and are used in
                // order 0, 1, 2.
                string[] unitLabels = new string[] { "jk", "d", "fo" };

                // The 24 data rows form three blocks of eight rows: one hour-heading row, one
                // units row and six value rows. With the two title rows the grid has 26 rows,
                // numbered 0 to 25.
                for (int r = 0; r < 24; r++) {
                    table.RowDefinitions.Add(new RowDefinition());
                }
                // row moves from 1 to 2, the first data row. blockStart records it so that each
                // column can rewind to the top of its block.
                row++;
                blockStart = row;

                // The heading from segment 1 of PanchHMS goes into column 0 of row 2, so only the
                // first block has one.
                text = new TextBlock {
                    FontSize = SmallFontSize2,
                    FontFamily = Fonts.TextFamily06,
                    FontWeight = FontWeights.Bold,
                    Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1]
                };
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                table.Children.Add(text);

                // A fresh SetClass replaces the one used for the title. It holds a fixed date of
                // 01/01/2001 at 00:00:00, longitude and zone 82:30E and no time correction. Its
                // 00:00N latitude is overwritten a few lines below by Latitudes[i], so the data
                // matches the latitude shown in the title.
                set = new DallaRa.SetClass();
                set.DOB.StrToDtType("01/01/2001");
                set.TOB.StrToTmType("00:00:00");
                set.Latitude.StrToLatLongType("00:00N");
                set.Longitude.StrToLatLongType("82:30E");
                set.Zone.StrToLatLongType("82:30E");
                set.City = "Delhi";
                set.Country = "India";
                set.TCor = 0;
                set.Latitude.StrToLatLongType(Latitudes[i]);
                // ActiveSet is cleared and then pointed at this set before SetAstroData and the
                // report call, so both of them run while this set is the active one.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = set;
                Astronomy.SetAstroData();
                // det takes the set's date through its string form.
                det.StrToDtType(set.DOB.DateToStr());
                // The report fills both arrays. The layout below reads ascDegrees at indices 0 to
                // 143 (3 blocks × 8 columns × 6 rows). It reads ascTimes only at 0, 6, 12 … 138,
                // the value of index at the start of each column.
                panch.CallAscTableReportForPrint(det, out ascTimes, out ascDegrees);

                // index is shared by both arrays and advances only in the six-row value loop, once
                // per value cell.
                int index = 0;
                // Within each of the three blocks, every column writes rows blockStart to
                // blockStart + 7 and then rewinds row, so the eight columns sit side by side.
                for (int block = 0; block < 3; block++) {
                    for (int col = 1; col < 9; col++) {
                        text = new TextBlock {
                            Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                            HorizontalAlignment = HorizontalAlignment.Center,
                            VerticalAlignment = VerticalAlignment.Center
                        };
                        Grid.SetRow(text, row);
                        Grid.SetColumn(text, col);

                        // The time value is formatted, parsed back into TimeObj, and only its Hour
                        // part is shown, followed by TimeUnitLabels[0]. In the second column index
                        // is 6, so that heading shows the hour of ascTimes[6].
                        cellText = helper.FormatMinuteSecondRounded(ascTimes[index]);
                        TimeObj.StrToTmType(cellText);
                        text.Inlines.Add(new Run(TimeObj.Hour + " ") {
                            FontSize = CellFontSize,
                            FontWeight = FontWeights.Bold,
                            FontFamily = Fonts.TextFamily25
                        });
                        text.Inlines.Add(new Run {
                            Text = TimeUnitLabels[0],
                            FontSize = SmallFontSize2,
                            FontWeight = FontWeights.Bold,
                            FontFamily = Fonts.TextFamily05
                        });
                        table.Children.Add(text);

                        // Rules are added at both the top and the bottom of the heading row across
                        // all nine columns. Each of the eight columns in a block adds the same
                        // pair at the same place.
                        rule = new Border {
                            BorderThickness = new Thickness(0, 0.25, 0, 0),
                            CornerRadius = new CornerRadius(cornerRadius),
                            BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),
                            HorizontalAlignment = HorizontalAlignment.Stretch,
                            VerticalAlignment = VerticalAlignment.Top
                        };
                        Grid.SetRow(rule, row);
                        Grid.SetColumn(rule, 0);
                        Grid.SetColumnSpan(rule, 9);
                        table.Children.Add(rule);

                        rule = new Border {
                            BorderThickness = new Thickness(0, 0.25, 0, 0),
                            CornerRadius = new CornerRadius(cornerRadius),
                            BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),
                            HorizontalAlignment = HorizontalAlignment.Stretch,
                            VerticalAlignment = VerticalAlignment.Bottom
                        };
                        Grid.SetRow(rule, row);
                        Grid.SetColumn(rule, 0);
                        Grid.SetColumnSpan(rule, 9);
                        table.Children.Add(rule);

                        // row moves to the units row just under the heading.
                        row++;

                        // Type 0 shows separators with half-size superscript marks. Every other
                        // type shows the three unitLabels with " : " between them, one size
                        // smaller than the cell and small fonts.
                        if (ChartType == 0) {
                            text = new TextBlock {
                                FontSize = CellFontSize,
                                FontFamily = Fonts.TextFamily25,
                                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                                HorizontalAlignment = HorizontalAlignment.Center,
                                VerticalAlignment = VerticalAlignment.Center
                            };
                            Grid.SetRow(text, row);
                            Grid.SetColumn(text, col);
                            text.Inlines.Add(new Run("s  :  ") {
                                BaselineAlignment = BaselineAlignment.Center,
                                FontSize = CellFontSize,
                                FontWeight = FontWeights.Bold,
                                FontFamily = Fonts.TextFamily25
                            });
                            text.Inlines.Add(new Run("o") {
                                BaselineAlignment = BaselineAlignment.Superscript,
                                FontSize = CellFontSize * 0.5,
                                FontWeight = FontWeights.Bold,
                                FontFamily = Fonts.TextFamily25
                            });
                            text.Inlines.Add(new Run("  :  ") {
                                BaselineAlignment = BaselineAlignment.Center,
                                FontSize = CellFontSize,
                                FontWeight = FontWeights.Bold,
                                FontFamily = Fonts.TextFamily25
                            });
                            text.Inlines.Add(new Run("'") {
                                BaselineAlignment = BaselineAlignment.Superscript,
                                FontSize = CellFontSize * 0.5,
                                FontWeight = FontWeights.Bold,
                                FontFamily = Fonts.TextFamily25
                            });
                            table.Children.Add(text);
                        } else {
                            text = new TextBlock {
                                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                                HorizontalAlignment = HorizontalAlignment.Center,
                                VerticalAlignment = VerticalAlignment.Center
                            };
                            Grid.SetRow(text, row);
                            Grid.SetColumn(text, col);
                            text.Inlines.Add(new Run {
                                Text = unitLabels[0],
                                FontSize = SmallFontSize2 - 1,
                                FontWeight = FontWeights.Bold,
                                FontFamily = Fonts.TextFamily06
                            });
                            text.Inlines.Add(new Run(" : ") {
                                FontSize = CellFontSize - 1,
                                FontWeight = FontWeights.Bold,
                                FontFamily = Fonts.TextFamily25
                            });
                            text.Inlines.Add(new Run {
                                Text = unitLabels[1],
                                FontSize = SmallFontSize2 - 1,
                                FontWeight = FontWeights.Bold,
                                FontFamily = Fonts.TextFamily06
                            });
                            text.Inlines.Add(new Run(" : ") {
                                FontSize = CellFontSize - 1,
                                FontWeight = FontWeights.Bold,
                                FontFamily = Fonts.TextFamily25
                            });
                            text.Inlines.Add(new Run {
                                Text = unitLabels[2],
                                FontSize = SmallFontSize2 - 1,
                                FontWeight = FontWeights.Bold,
                                FontFamily = Fonts.TextFamily06
                            });
                            table.Children.Add(text);
                        }

                        // There are six value rows per column. Only column 1 also writes the row
                        // label into column 0, as step × 10 with two digits: step 0 gives "00",
                        // step 3 gives "30" and step 5 gives "50".
                        for (int step = 0; step < 6; step++) {
                            row++;
                            if (col == 1) {
                                text = new TextBlock {
                                    FontSize = CellFontSize,
                                    FontFamily = Fonts.TextFamily25,
                                    Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05),
                                    HorizontalAlignment = HorizontalAlignment.Center,
                                    VerticalAlignment = VerticalAlignment.Center,
                                    Text = string.Format("{0:D2}", step * 10)
                                };
                                Grid.SetRow(text, row);
                                Grid.SetColumn(text, 0);
                                table.Children.Add(text);
                            }
                            // Each value cell takes the next degree value and then advances index.
                            // The first column of the first block uses ascDegrees[0] to [5], and
                            // the second column uses [6] to [11].
                            cellText = helper.FormatZodiacPosition(ascDegrees[index]);
                            index++;
                            text = new TextBlock {
                                FontSize = CellFontSize,
                                FontFamily = Fonts.TextFamily25,
                                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10),
                                HorizontalAlignment = HorizontalAlignment.Center,
                                VerticalAlignment = VerticalAlignment.Center,
                                Text = cellText
                            };
                            Grid.SetRow(text, row);
                            Grid.SetColumn(text, col);
                            table.Children.Add(text);
                        }

                        // After column 1, the right edge of column 0 gets a rule spanning the
                        // block. row - blockStart + 1 is 8 here, for example rows 2 to 9 in the
                        // first block.
                        if (col == 1) {
                            rule = new Border {
                                BorderThickness = new Thickness(0.25, 0, 0, 0),
                                BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),
                                HorizontalAlignment = HorizontalAlignment.Right,
                                VerticalAlignment = VerticalAlignment.Stretch
                            };
                            Grid.SetRow(rule, blockStart);
                            Grid.SetColumn(rule, 0);
                            Grid.SetRowSpan(rule, row - blockStart + 1);
                            table.Children.Add(rule);
                        }

                        // Every data column gets a rule on its right edge covering the same eight
                        // rows.
                        rule = new Border {
                            BorderThickness = new Thickness(0.25, 0, 0, 0),
                            BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),
                            HorizontalAlignment = HorizontalAlignment.Right,
                            VerticalAlignment = VerticalAlignment.Stretch
                        };
                        Grid.SetRow(rule, blockStart);
                        Grid.SetColumn(rule, col);
                        Grid.SetRowSpan(rule, row - blockStart + 1);
                        table.Children.Add(rule);

                        // Columns 1 to 7 rewind row to blockStart for the next column. After
                        // column 8, row stays on the block's last value row.
                        if (col < 8) {
                            row = blockStart;
                        }
                    }
                    // The increment moves row to the next block's first row: 9 → 10, then 17 → 18,
                    // and after the third block 25 → 26, which is the value row holds after the
                    // loop.
                    row++;
                    blockStart = row;
                }
            }

            // A rule twice as thick runs along the top of row 2 and separates the title from the
            // data.
            rule = new Border {
                BorderThickness = new Thickness(0, 0.5, 0, 0),
                CornerRadius = new CornerRadius(cornerRadius),
                BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Top
            };
            Grid.SetRow(rule, 2);
            Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 9);
            table.Children.Add(rule);

            rule = new Border {
                BorderThickness = new Thickness(0, 0.5, 0, 0.5),
                CornerRadius = new CornerRadius(cornerRadius),
                BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Bottom
            };
            // row + 1 is 27 here, past the last row, 25. A Grid places a row index beyond its rows
            // in the last one, so this rule, with both edges set, is drawn in row 25 and sits
            // along the bottom of the table.
            Grid.SetRow(rule, row + 1);
            Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 9);
            table.Children.Add(rule);

            // Without the rounded frame, straight side rules start at row 2 and run downward. With
            // the rounded frame, the frame Border draws the outline instead.
            if (!roundedFrame) {
                rule = new Border {
                    BorderThickness = new Thickness(0.5, 0, 0.5, 0),
                    BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Stretch
                };
                Grid.SetRow(rule, 2);
                Grid.SetColumn(rule, 0);
                Grid.SetRowSpan(rule, row + 1);
                table.Children.Add(rule);

                rule = new Border {
                    BorderThickness = new Thickness(0.5, 0, 0.5, 0),
                    BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),
                    HorizontalAlignment = HorizontalAlignment.Right,
                    VerticalAlignment = VerticalAlignment.Stretch
                };
                Grid.SetRow(rule, 2);
                Grid.SetColumn(rule, 14);
                Grid.SetRowSpan(rule, row + 1);
                table.Children.Add(rule);
            }

            // The frame always wraps the table, but it gets a thickness, a brush and rounded
            // corners only when roundedFrame is set.
            Border frame = new Border();
            if (roundedFrame) {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(cornerRadius);
            }

            // The rule helpers take the table by reference and work from the same count of nine
            // columns; the row arguments come from the final row value of 26, passed either as is
            // or plus one.
            int columnCount = 9;
            AddVerticalRules(ref table, 4, row + 1, columnCount);
            AddRowRules(ref table, new int[] { 1, 2, 3 }, columnCount + 1, 3);
            AddRangeRowRules(ref table, 5, columnCount + 1, row);
            AddVerticalRulesAt(ref table, 3, new int[] { 17, 20, 23 }, 1);

            // The nesting is table inside frame inside Viewbox inside holder. The holder is the
            // one element added to Page, so its margin gives the page position.
            frame.Child = table;
            box.Child = frame;
            holder.Children.Add(box);
            Page.Children.Add(holder);
            // The saved option value is written back only here, after the page has been built.
            DallaRa.GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
        }
    }
}
