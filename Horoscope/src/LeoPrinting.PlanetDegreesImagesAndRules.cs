/*
 * Builds WPF elements for a printed page: a ten-row planet-degree table, an add-on image picked
 * from the install folder, single-edge rules and a rounded outline. Every method takes the same
 * six numbers and calls ComputeScale(w, h) before any scaling value is read. Each places a panel
 * with Margin (scaled x, scaled t, y, l), sized w*WidthScale by h*HeightScale, and adds it to
 * Page.Children; the two image methods add nothing when no file is chosen. Each call also rewrites
 * some of the shared font-size fields (SmallFontSize2, CellFontSize, TitleFontSize,
 * TitleFontSize2), so they hold the values of the last method run. PrintPlanetDegrees alone
 * switches the global ActiveSet and WorkingSet to another stored chart while it reads positions,
 * then rebuilds WorkingSet from a snapshot.
 */
using System;
using System.IO;
using System.Data;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Controls.Primitives;
using System.Collections;
using System.Linq;
using System.Text;
using System.Resources;

using DallaRa;
using Horoscope;

namespace Horoscope
{
    public sealed partial class LeoPrinting
    {
        /// <summary>
        /// Lays out a header row and ten planet rows (name, retro text, combust text, formatted
        /// degree, sign) for the stored chart keyed MonthOffset + 1, scaled into the slot by a
        /// Viewbox. Degrees and sign indexes come from Teva.CallPlanetDegreeCalc, while retro and
        /// combust values are read from DallaRa.GlobalFunction.ActiveSet, so that set must already
        /// be the selected chart when the rows are built.
        /// </summary>
        private void PrintPlanetDegrees(double x, double y, double t, double l, double w, double h)
        {
            // x is scaled into the left offset and t into the top offset further down, but y and l
            // go into the right and bottom margins as given, without scaling.
            double unscaledLeft = x;
            double rightMargin = y;

            BaseOffset = 0;

            // Called before ScaleX, ScaleY and the Scale helpers are used below; keep that order
            // so they reflect this slot's w and h.
            ComputeScale(w, h);

            double left = ScaleHorizontal(unscaledLeft);

            double top = ScaleVertical(t);

            // The font scale is the smaller of ScaleX and ScaleY, so text fits the tighter
            // direction. Example: ScaleX 1.5 and ScaleY 1.2 give 1.2.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            // The int cast truncates: with BaseSize + Padding at 10 and scale 1.25, 12.5 becomes
            // font size 12. CellFontSize is built the same way from ValueBaseSize and is used only
            // for the degree column.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);

            CalculationHelpers formatter = new CalculationHelpers();

            // Key of the stored chart to show: MonthOffset 0 selects SetCharts entry 1.
            int e = MonthOffset + 1;

            // df takes the current ActiveSet through the three Copy calls before the active set is
            // replaced; the same three calls rebuild WorkingSet from df at the end of the method.
            SetClass df = new SetClass();

            df.CopyInputVars(ref DallaRa.GlobalFunction.ActiveSet);
            df.CopyCalculations(ref DallaRa.GlobalFunction.ActiveSet);
            df.CopyAstroOptions(ref DallaRa.GlobalFunction.ActiveSet);

            // With no chart under key e, ActiveSet and WorkingSet are left as they are and the
            // table is computed from whatever set is already active.
            if (GlobalState.SetCharts.ContainsKey(e))
            {
                DallaRa.GlobalFunction.ActiveSet = null;

                GlobalState.SelectSet(e);

                // The new SetClass is thrown away at once, because WorkingSet ends up pointing at
                // GlobalState.CurrentSet itself and not a copy. Changes made through WorkingSet
                // therefore reach the stored chart.
                WorkingSet = null;
                WorkingSet = new SetClass();
                WorkingSet = GlobalState.CurrentSet;
                
                DallaRa.GlobalFunction.ActiveSet = WorkingSet;
                // Positions are recalculated only when the set's PlanetDegreeCalcFlag is false.
                // Astronomy is created on first need and kept in the field for later calls, and
                // InitReq is cleared after SetAstroData.
                if (!WorkingSet.PlanetDegreeCalcFlag)
                {
                    if (Astronomy == null)
                    {
                        Astronomy = new DallaRa.Astronomy();
                    }
                    Astronomy.SetAstroData();
                    WorkingSet.InitReq = false;
                }

            }

            // Set before the degree calculation and not reset in this method, so the global keeps
            // 12 afterward.
            DallaRa.GlobalFunction.gPackageType = 12;

            double[] resPldeg;
            byte[] getsnidx, res3, res4;
            int[] resretro;
            int res2;
            double res1;
            Teva tpm = new Teva();
            // Of the outputs, resPldeg feeds the degree column and getsnidx the sign column; both
            // are read at indexes 0 to 9, so each needs at least ten entries.
            tpm.CallPlanetDegreeCalc(out resPldeg, out getsnidx, out res3, out res4, out resretro, out res2, out res1);

            Grid midGrid = new Grid();

            TextBlock tbLabel;

            int rn = -1;

            LeoPrinting obn = this;

            // Header text: segments 0, 1 and 2 of the tPlanetDegree template, two spaces in place
            // of segment 3, segment 4, then segment 0 of PrnPlanetDegStr, joined by four
            // SegmentSeparator and expanded again. Index 4 is read, so the template must give at
            // least five segments.
            obn.Latitudes = GlobalState.ExpandTemplateSegments(string.Concat(new string[10] {
                               GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[0],
                               GlobalState.SegmentSeparator,
                               GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[1],
                               GlobalState.SegmentSeparator,
                               GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[2],
                               GlobalState.SegmentSeparator,
                               "  ",
                               GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[4],
                               GlobalState.SegmentSeparator,
                               GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[0]
                              }), ref LanguageResources);

            StackPanel sp = new StackPanel();
            sp.Orientation = Orientation.Vertical;
            Grid g = new Grid();
            g.RowDefinitions.Add(new RowDefinition());
            g.ColumnDefinitions.Add(new ColumnDefinition());
            // The Viewbox keeps its default Uniform stretch, so the table is scaled to fit g
            // without distorting its proportions.
            Viewbox vb = new Viewbox();

            // Thickness order is left, top, right, bottom.
            g.Margin = new Thickness(left, top, rightMargin, l);

            g.Width = w * WidthScale;
            g.Height = h * HeightScale;

            g.HorizontalAlignment = HorizontalAlignment.Left;

            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);

            vb.HorizontalAlignment = HorizontalAlignment.Left;
            vb.VerticalAlignment = VerticalAlignment.Top;
            midGrid.VerticalAlignment = VerticalAlignment.Top;

            midGrid.Width = w * WidthScale;
            midGrid.Height = h * HeightScale;

            string line = "";

            // Five columns at 30, 10, 15, 60 and 35 times ScaleX hold name, retro, combust, degree
            // and sign; with ScaleX 2 they are 60, 20, 30, 120 and 70, totalling 300.
            ColumnDefinition columnDef = new ColumnDefinition();
            // Column widths use ScaleX directly, while font sizes use the capped scale. Above
            // ScaleY the columns keep growing but the text does not.
            columnDef.Width = new GridLength(30 * ScaleX);
            midGrid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(10 * ScaleX);
            midGrid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(15 * ScaleX);
            midGrid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(60 * ScaleX);
            midGrid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(35 * ScaleX);
            midGrid.ColumnDefinitions.Add(columnDef);

            // rn starts at -1, so this increment makes the header row 0 and the planet rows 1 to
            // 10.
            midGrid.RowDefinitions.Add(new RowDefinition());
            rn++;

            // Header segment cc goes to column cc; a Grid places any segment past the fifth in its
            // last column.
            for (int cc = 0; cc < Latitudes.Length; cc++)
            {
                tbLabel = new TextBlock();
                tbLabel.FontSize = SmallFontSize2;
                tbLabel.FontFamily = Fonts.TextFamily08;
                tbLabel.FontWeight = GetFontWeight(Fonts.TextStyle08);
                tbLabel.FontStyle = GetFontStyle(Fonts.TextStyle08);

                Grid.SetRow(tbLabel, rn);
                Grid.SetColumn(tbLabel, cc);
                tbLabel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                tbLabel.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tbLabel.Text = Latitudes[cc].Trim();
                midGrid.Children.Add(tbLabel);
            }

            // Ten planet rows; PlanetNames2, Retro, Combust, resPldeg and getsnidx are each read
            // at i from 0 to 9.
            for (int i = 0; i <= 9; i++)
            {
                midGrid.RowDefinitions.Add(new RowDefinition());
                rn++;


                tbLabel = new TextBlock();
                tbLabel.FontSize = SmallFontSize2;
                tbLabel.FontFamily = Fonts.TextFamily03;
                tbLabel.FontWeight = GetFontWeight(Fonts.TextStyle03);
                tbLabel.FontStyle = GetFontStyle(Fonts.TextStyle03);

                Grid.SetRow(tbLabel, rn);
                Grid.SetColumn(tbLabel, 0);
                tbLabel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                tbLabel.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                tbLabel.Text = PlanetNames2[i];
                midGrid.Children.Add(tbLabel);

                tbLabel = new TextBlock();
                tbLabel.FontSize = SmallFontSize2;
                tbLabel.FontFamily = Fonts.TextFamily05;
                tbLabel.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tbLabel.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(tbLabel, rn);
                Grid.SetColumn(tbLabel, 1);
                // The retro text spans columns 1 and 2, so it shares column 2 with the combust
                // text placed next.
                Grid.SetColumnSpan(tbLabel, 2);

                tbLabel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tbLabel.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                // Retro[i] is used as an index into RetroNames, so each value must be a valid index
                // of that array. The same holds for Combust with CombustNames and getsnidx with
                // SignNames.
                tbLabel.Text = RetroNames[DallaRa.GlobalFunction.ActiveSet.Retro[i]];
                midGrid.Children.Add(tbLabel);


                tbLabel = new TextBlock();
                tbLabel.FontSize = SmallFontSize2;
                tbLabel.FontFamily = Fonts.TextFamily05;
                tbLabel.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tbLabel.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(tbLabel, rn);
                Grid.SetColumn(tbLabel, 2);


                tbLabel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tbLabel.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                tbLabel.Text = CombustNames[DallaRa.GlobalFunction.ActiveSet.Combust[i]];
                midGrid.Children.Add(tbLabel);

                // Writes the text for resPldeg[i] into line, which the degree cell below shows.
                formatter.FormatHourMinuteSecondRound(resPldeg[i], out line);

                tbLabel = new TextBlock();
                // Only the degree cell uses CellFontSize and TextFamily25; its weight and style
                // still come from TextStyle05.
                tbLabel.FontSize = CellFontSize;
                tbLabel.FontFamily = Fonts.TextFamily25;
                tbLabel.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tbLabel.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(tbLabel, rn);
                Grid.SetColumn(tbLabel, 3);

                tbLabel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tbLabel.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                tbLabel.Text = line;
                midGrid.Children.Add(tbLabel);

                tbLabel = new TextBlock();
                tbLabel.FontSize = SmallFontSize2;
                tbLabel.FontFamily = Fonts.TextFamily05;
                tbLabel.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tbLabel.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(tbLabel, rn);
                Grid.SetColumn(tbLabel, 4);
                tbLabel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                tbLabel.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                tbLabel.Text = SignNames[getsnidx[i]];
                midGrid.Children.Add(tbLabel);
            }

            // Nesting is g, then vb, then midGrid; only g, sized and margined for the slot, is
            // added to Page.
            vb.Child = midGrid;
            g.Children.Add(vb);

            Page.Children.Add(g);

            // The active set is cleared and WorkingSet is rebuilt from the df copy, but ActiveSet
            // itself is not set back here. Whatever runs next has to restore it.
            DallaRa.GlobalFunction.ActiveSet = null;
            WorkingSet = null;
            WorkingSet = new SetClass();
            WorkingSet.CopyInputVars(ref df);
            WorkingSet.CopyCalculations(ref df);
            WorkingSet.CopyAstroOptions(ref df);
        }

        /// <summary>
        /// Shows an image from the Adds folder named imagePrefix followed by imageIndex, filling a
        /// border box of the slot's size; for Image0 while State is 0 it shows ImagePath instead.
        /// Nothing is added to Page unless a matching file exists in the Adds folder, even in the
        /// ImagePath case.
        /// </summary>
        private void PrintAddImage(double x, double y, double t, double l, double w, double h)
        {
            double unscaledLeft = x;
            double rightMargin = y;

            BaseOffset = 0;
            ComputeScale(w, h);

            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            // Unlike the degree table, Padding is not added to BaseSize here. This method draws no
            // text; the font fields are only stored for later code.
            SmallFontSize2 = (int)(BaseSize * scale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((HeaderFontBase2 + Padding) * scale);

            double left = ScaleHorizontal(unscaledLeft);

            double top = ScaleVertical(t);


            StackPanel panel = new StackPanel();
            panel.Width = w * WidthScale;
            panel.Height = h * HeightScale;
            panel.Margin = new Thickness(left, top, rightMargin, l);

            double boxHeight = h * HeightScale;


            Grid midGrid = new Grid();
            StackPanel dp = new StackPanel();
            dp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            dp.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            Border b = new Border();
            b.Width = w * WidthScale;
            b.Height = boxHeight;



            // InstallFolder plus \Database\Images\Adds\, ending in a backslash so a bare file name
            // can be appended directly.
            string path = GlobalState.InstallFolder + @"\Database\Images\Adds\";
            string img = "";
            string img1 = "";

            string[] fl;
            ArrayList fl1 = new ArrayList();

            string[] imgarr = null;

            string[] imgs = null;

            try
            {
                imgarr = new string[9] { "jpg", "tif", "png", "jpeg", "jpe", "jfif", "gif", "tiff", "bmp" };


                // For imagePrefix "Image" and imageIndex 0 the pattern is Image0.*, matching for
                // example Image0.png and Image0.jpg.
                fl = System.IO.Directory.GetFiles(path, imagePrefix + imageIndex + ".*");

                foreach (string str in fl)
                {
                    // Only the part after the last backslash is kept, so fl1 holds bare file
                    // names.
                    string[] x1 = str.Split('\\');
                    fl1.Add(x1[x1.Length - 1]);
                }

                // With several matches the extension list decides: the outer loop walks imgarr in
                // order, so Image0.png and Image0.jpg together give Image0.jpg. The piece between
                // the first and second dot is compared exactly and case-sensitively, so Image0.JPG
                // matches no entry, and if nothing matches img stays empty. A single match is used
                // whatever its extension.
                if (fl1.Count > 1)
                {
                    for (int j = 0; j < imgarr.Length; j++)
                    {
                        for (int i = 0; i < fl1.Count; i++)
                        {
                            string[] arrjtmp1 = (fl1[i].ToString()).Split('.');
                            img1 = arrjtmp1[1];

                            if (imgarr[j] == img1)
                            {
                                img = fl1[i].ToString();
                                break;
                            }
                        }
                        if (img != "")
                        {
                            break;
                        }
                    }

                }
                else if (fl1.Count > 0)
                {
                    img = fl1[0].ToString();
                }
                else
                {
                    img = "";
                }

            }
            catch (Exception ex)
            {
                // Any failure in the search, such as a missing Adds folder, is shown in a message
                // box and the method goes on with img as it stood.
                System.Windows.MessageBox.Show(ex.Message);
            }

            // When img is still empty, path + img is the folder itself, which File.Exists does not
            // report as a file, so nothing is drawn.
            if (System.IO.File.Exists(path + img))
            {
                ImageBrush myBrush = new ImageBrush();
                // For Image0 while State is 0, ImagePath is tried first with a 15-unit themed border.
                // If loading ImagePath throws, the catch falls back to the Adds file with no border.
                if ((State == 0) && (imagePrefix + imageIndex == "Image0"))
                {
                    try
                    {
                        // The Uri constructor needs an absolute path or URI; a relative ImagePath
                        // throws here and sends control to the catch below before any border is
                        // set.
                        myBrush.ImageSource = new BitmapImage(new Uri(ImagePath));
                        myBrush.Stretch = Stretch.Fill;
                        myBrush.TileMode = TileMode.None;
                        b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor56);
                        b.BorderThickness = new Thickness(15);
                        b.Background = myBrush;
                        dp.Children.Add(b);
                    }
                    catch (Exception)
                    {
                        // This fallback load has no try of its own, so an exception here leaves
                        // the method.
                        myBrush.ImageSource = new BitmapImage(new Uri(path + img));
                        // ImageStretch 0 keeps the aspect ratio with Uniform. Any other value stretches the
                        // image to fill the box.
                        if (ImageStretch == 0)
                        {
                            myBrush.Stretch = Stretch.Uniform;
                        }
                        else
                        {
                            myBrush.Stretch = Stretch.Fill;
                        }
                        myBrush.TileMode = TileMode.None;

                        b.Background = myBrush;
                        dp.Children.Add(b);
                    }


                }
                else
                {

                    myBrush.ImageSource = new BitmapImage(new Uri(path + img));
                    if (ImageStretch == 0)
                    {
                        myBrush.Stretch = Stretch.Uniform;
                    }
                    else
                    {
                        myBrush.Stretch = Stretch.Fill;
                    }
                    myBrush.TileMode = TileMode.None;

                    b.Background = myBrush;
                    dp.Children.Add(b);
                }

                // dp centres the bordered box horizontally inside midGrid, which sits in the
                // slot-sized panel.
                midGrid.Children.Add(dp);

                panel.Children.Add(midGrid);
                Page.Children.Add(panel);
            }
        }

        /// <summary>
        /// Same file choice as PrintAddImage, but the position comes from the Alt row and column
        /// helpers. For Image0 while State is 0, the ImagePath image gets a thin 2-unit border and is
        /// stretched with Uniform rather than Fill.
        /// </summary>
        private void PrintFrameImage(double x, double y, double t, double l, double w, double h)
        {
            double unscaledLeft = x;
            double rightMargin = y;

            BaseOffset = 0;
            ComputeScale(w, h);

            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            SmallFontSize2 = (int)(BaseSize * scale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((HeaderFontBase2 + Padding) * scale);

            double left = ScaleHorizontal(unscaledLeft);

            double top = ScaleVertical(t);


            StackPanel panel = new StackPanel();
            panel.Width = w * WidthScale;
            panel.Height = h * HeightScale;
            panel.Margin = new Thickness(left, top, rightMargin, l);

            double boxHeight = h * HeightScale;


            Grid midGrid = new Grid();
            StackPanel dp = new StackPanel();
            dp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            dp.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            Border b = new Border();
            b.Width = w * WidthScale;
            b.Height = boxHeight;



            string path = GlobalState.InstallFolder + @"\Database\Images\Adds\";
            string img = "";
            string img1 = "";

            string[] fl;
            ArrayList fl1 = new ArrayList();

            string[] imgarr = null;

            string[] imgs = null;

            try
            {
                imgarr = new string[9] { "jpg", "tif", "png", "jpeg", "jpe", "jfif", "gif", "tiff", "bmp" };


                // Same file search and extension priority as PrintAddImage, with the same message
                // box when the search throws.
                fl = System.IO.Directory.GetFiles(path, imagePrefix + imageIndex + ".*");

                foreach (string str in fl)
                {
                    string[] x1 = str.Split('\\');
                    fl1.Add(x1[x1.Length - 1]);
                }

                if (fl1.Count > 1)
                {
                    for (int j = 0; j < imgarr.Length; j++)
                    {
                        for (int i = 0; i < fl1.Count; i++)
                        {
                            string[] arrjtmp1 = (fl1[i].ToString()).Split('.');
                            img1 = arrjtmp1[1];

                            if (imgarr[j] == img1)
                            {
                                img = fl1[i].ToString();
                                break;
                            }
                        }
                        if (img != "")
                        {
                            break;
                        }
                    }

                }
                else if (fl1.Count > 0)
                {
                    img = fl1[0].ToString();
                }
                else
                {
                    img = "";
                }

            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }

            if (System.IO.File.Exists(path + img))
            {
                ImageBrush myBrush = new ImageBrush();
                if ((State == 0) && (imagePrefix + imageIndex == "Image0"))
                {
                    try
                    {
                        myBrush.ImageSource = new BitmapImage(new Uri(ImagePath));
                        myBrush.Stretch = Stretch.Uniform;
                        myBrush.TileMode = TileMode.None;
                        b.BorderThickness = new Thickness(2);
                        b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor35);
                    }
                    catch (Exception)
                    {
                        myBrush.ImageSource = new BitmapImage(new Uri(path + img));
                        if (ImageStretch == 0)
                        {
                            myBrush.Stretch = Stretch.Uniform;
                        }
                        else
                        {
                            myBrush.Stretch = Stretch.Fill;
                        }
                        myBrush.TileMode = TileMode.None;
                    }


                }
                else
                {
                    myBrush.ImageSource = new BitmapImage(new Uri(path + img));
                    if (ImageStretch == 0)
                    {
                        myBrush.Stretch = Stretch.Uniform;
                    }
                    else
                    {
                        myBrush.Stretch = Stretch.Fill;
                    }
                    myBrush.TileMode = TileMode.None;
                }

                // Here the brush is attached after the branch, so the ImagePath image and the Adds
                // image share this one assignment and the same container steps.
                b.Background = myBrush;
                dp.Children.Add(b);

                midGrid.Children.Add(dp);

                panel.Children.Add(midGrid);
                Page.Children.Add(panel);
            }
        }

        /// <summary>
        /// Draws a horizontal 1-unit rule in ThemeColor31 along the bottom edge of the slot, using
        /// a slot-sized Border with only its bottom side set.
        /// </summary>
        private void PrintBottomRuleWide(double x, double y, double t, double l, double w, double h)
        {
            double unscaledLeft = x;
            double rightMargin = y;

            BaseOffset = 0;
            ComputeScale(w, h);

            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            // Font fields are recomputed even though no text is drawn, so any rule method changes
            // SmallFontSize2 and the title sizes seen by later code.
            SmallFontSize2 = (int)(BaseSize * scale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((HeaderFontBase2 + Padding) * scale);

            double left = ScaleHorizontal(unscaledLeft);

            double top = ScaleVertical(t);


            StackPanel panel = new StackPanel();
            panel.Width = w * WidthScale;
            panel.Height = h * HeightScale;
            panel.Margin = new Thickness(left, top, rightMargin, l);

            double boxHeight = h * HeightScale;

            Grid midGrid = new Grid();
            midGrid.Width = w * WidthScale;
            midGrid.Height = h * HeightScale;

            Viewbox dp = new Viewbox();
            // Fill lets the Viewbox stretch midGrid in width and height independently.
            dp.Stretch = Stretch.Fill;

            Border b = new Border();
            b.Width = w * WidthScale;
            b.Height = boxHeight;

            b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            // Thickness order is left, top, right, bottom, so only the bottom side is drawn.
            b.BorderThickness = new Thickness(0, 0, 0, 1);
            b.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            b.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(b, 0);
            Grid.SetColumn(b, 0);
            Grid.SetColumnSpan(b, 2);

            midGrid.Children.Add(b);

            dp.Child = midGrid;
            panel.Children.Add(dp);

            Page.Children.Add(panel);
        }

        /// <summary>
        /// Draws a vertical 1-unit rule in ThemeColor31: only the left side of the slot-sized
        /// Border is set, so the line runs down the left edge of the slot.
        /// </summary>
        private void PrintTopRule(double x, double y, double t, double l, double w, double h)
        {
            double unscaledLeft = x;
            double rightMargin = y;

            BaseOffset = 0;
            ComputeScale(w, h);

            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            SmallFontSize2 = (int)(BaseSize * scale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((HeaderFontBase2 + Padding) * scale);

            double left = ScaleHorizontal(unscaledLeft);

            double top = ScaleVertical(t);


            StackPanel panel = new StackPanel();
            panel.Width = w * WidthScale;
            panel.Height = h * HeightScale;
            panel.Margin = new Thickness(left, top, rightMargin, l);

            double boxHeight = h * HeightScale;

            Grid midGrid = new Grid();
            midGrid.Width = w * WidthScale;
            midGrid.Height = h * HeightScale;

            Viewbox dp = new Viewbox();
            dp.Stretch = Stretch.Fill;

            Border b = new Border();
            b.Width = w * WidthScale;
            b.Height = boxHeight;

            b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            b.BorderThickness = new Thickness(1, 0, 0, 0);
            // b has an explicit Width equal to midGrid's, so Center alignment leaves the line on
            // the left edge.
            b.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            b.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

            Grid.SetRow(b, 0);
            Grid.SetColumn(b, 0);
            Grid.SetRowSpan(b, 2);

            midGrid.Children.Add(b);

            dp.Child = midGrid;
            panel.Children.Add(dp);

            Page.Children.Add(panel);
        }

        /// <summary>
        /// Builds the same element tree as PrintTopRule: a 1-unit line on the left side of a
        /// slot-sized Border in ThemeColor31.
        /// </summary>
        private void PrintLeftRule(double x, double y, double t, double l, double w, double h)
        {
            double unscaledLeft = x;
            double rightMargin = y;

            BaseOffset = 0;
            ComputeScale(w, h);

            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            SmallFontSize2 = (int)(BaseSize * scale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((HeaderFontBase2 + Padding) * scale);

            double left = ScaleHorizontal(unscaledLeft);

            double top = ScaleVertical(t);


            StackPanel panel = new StackPanel();
            panel.Width = w * WidthScale;
            panel.Height = h * HeightScale;
            panel.Margin = new Thickness(left, top, rightMargin, l);

            double boxHeight = h * HeightScale;

            Grid midGrid = new Grid();
            midGrid.Width = w * WidthScale;
            midGrid.Height = h * HeightScale;

            Viewbox dp = new Viewbox();
            dp.Stretch = Stretch.Fill;

            Border b = new Border();
            b.Width = w * WidthScale;
            b.Height = boxHeight;

            b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            // Left side only, written with double literals; the result matches Thickness(1, 0, 0,
            // 0).
            b.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
            b.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            b.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

            Grid.SetRow(b, 0);
            Grid.SetColumn(b, 0);
            Grid.SetRowSpan(b, 2);

            midGrid.Children.Add(b);

            dp.Child = midGrid;
            panel.Children.Add(dp);

            Page.Children.Add(panel);
        }

        /// <summary>
        /// Builds the same element tree as PrintBottomRuleWide: a 1-unit line on the bottom side of
        /// a slot-sized Border in ThemeColor31.
        /// </summary>
        private void PrintBottomRule(double x, double y, double t, double l, double w, double h)
        {
            double unscaledLeft = x;
            double rightMargin = y;

            BaseOffset = 0;
            ComputeScale(w, h);

            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            SmallFontSize2 = (int)(BaseSize * scale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((HeaderFontBase2 + Padding) * scale);

            double left = ScaleHorizontal(unscaledLeft);

            double top = ScaleVertical(t);


            StackPanel panel = new StackPanel();
            panel.Width = w * WidthScale;
            panel.Height = h * HeightScale;
            panel.Margin = new Thickness(left, top, rightMargin, l);

            double boxHeight = h * HeightScale;

            Grid midGrid = new Grid();
            midGrid.Width = w * WidthScale;
            midGrid.Height = h * HeightScale;

            Viewbox dp = new Viewbox();
            dp.Stretch = Stretch.Fill;

            Border b = new Border();
            b.Width = w * WidthScale;
            b.Height = boxHeight;

            b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            // Bottom side only, matching Thickness(0, 0, 0, 1) in PrintBottomRuleWide.
            b.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
            b.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            b.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(b, 0);
            Grid.SetColumn(b, 0);
            Grid.SetColumnSpan(b, 2);

            midGrid.Children.Add(b);

            dp.Child = midGrid;
            panel.Children.Add(dp);

            Page.Children.Add(panel);
        }

        /// <summary>
        /// Draws a 1-unit outline around the whole slot with corners rounded by BorderRadius. The Viewbox
        /// with Fill scales the corners along with the box, so a slot that is not square gives
        /// uneven corners.
        /// </summary>
        private void PrintRoundedFrame(double x, double y, double t, double l, double w, double h)
        {
            double unscaledLeft = x;
            double rightMargin = y;

            BaseOffset = 0;
            ComputeScale(w, h);

            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            SmallFontSize2 = (int)(BaseSize * scale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((HeaderFontBase2 + Padding) * scale);

            double left = ScaleHorizontal(unscaledLeft);

            double top = ScaleVertical(t);


            StackPanel panel = new StackPanel();
            panel.Width = w * WidthScale;
            panel.Height = h * HeightScale;
            panel.Margin = new Thickness(left, top, rightMargin, l);

            double boxHeight = h * HeightScale;

            Grid midGrid = new Grid();
            midGrid.Width = w * WidthScale;
            midGrid.Height = h * HeightScale;

            Viewbox dp = new Viewbox();
            dp.Stretch = Stretch.Fill;

            Border b = new Border();
            b.Width = w * WidthScale;
            b.Height = boxHeight;

            // Same ThemeColor31 as the rules, drawn on all four sides.
            b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            b.BorderThickness = new Thickness(1);
            // BorderRadius is read at the time of the call, so setting it beforehand sets this
            // frame's corners.
            b.CornerRadius = new CornerRadius(BorderRadius);

            Grid.SetRow(b, 0);
            Grid.SetColumn(b, 0);

            midGrid.Children.Add(b);


            dp.Child = midGrid;
            panel.Children.Add(dp);

            Page.Children.Add(panel);
        }
    }
}
