/*
 * Builds the blocks of a printed Lal Kitab special-prediction page onto the shared Page panel:
 * title rows, an image, centered headings and long prediction text that can run over several
 * pages. Each Add method takes a box (left, right, top, bottom, width, height) and calls
 * ComputeScale. It maps left and top through ScaleHorizontal and ScaleVertical, wraps its content
 * in a StackPanel sized width*WidthScale by height*HeightScale, and appends that to Page. The font
 * sizes and BaseOffset are class fields, so each call overwrites what the last one set. The two
 * prediction methods call CallGetLkVarshReadingSpl, then read
 * DallaRa.GlobalFunction.gPredictionText and flow it through AppendFittedLine and
 * TextLayout.AppendLines into PredictionBlock, calling FinishPageAndStart whenever more text
 * remains.
 */
namespace Horoscope
{
	public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
	{
        #region Lal Kitab Prediction

        /// <summary>
        /// Draws one title line, segment 9 of the expanded PrnLKHeadStr resource. The line sits in
        /// a Uniform Viewbox inside a fixed-size Border, so the text is scaled to fill the box
        /// while keeping its proportions.
        /// </summary>
        private void AddHeaderBlock2(double left, double right, double top, double bottom, double width, double height)
		{
			double leftPos = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			// BaseOffset is a shared field that every layout method in this file resets to 0
			// before computing its scale and position.
			BaseOffset = 0;
			ComputeScale(width, height);
			// The smaller of the two axis factors is used so the font fits both the width and the
			// height of the box; for example, ScaleX 1.2 and ScaleY 0.9 give scale 0.9.
			double scale = ScaleX;
			bool useHeightScale = ScaleX > ScaleY;
			if (useHeightScale)
			{
				scale = ScaleY;
			}
			// The cast truncates toward zero; for example, TitleBaseSize 14 plus Padding 2 at
			// scale 0.9 gives 14.4, stored as 14.
			TitleFontSize = (int)((double)(TitleBaseSize + Padding) * scale);
			double x = ScaleHorizontal(leftPos);
			double y = ScaleVertical(top);
			System.Windows.Controls.StackPanel container = new System.Windows.Controls.StackPanel();
			container.Width = width * WidthScale;
			container.Height = height * HeightScale;
			// Only left and top are converted to page units; the right and bottom arguments are
			// used as given.
			container.Margin = new System.Windows.Thickness(x, y, rightMargin, bottomMargin);
			// Chart types 0 and 11 always take the Hindi resources, whatever LanguageResources holds.
			bool useHindi = ChartType == 0 || ChartType == 11;
			System.Resources.ResourceManager resources;
			if (useHindi)
			{
				// The Hindi manager is fetched by language name each time this branch runs, rather
				// than taken from LanguageResources.
				System.Resources.ResourceManager hindiRes = GlobalState.GetLanguageResourceManager("Hindi");
				resources = hindiRes;
			}
			else
			{
				resources = LanguageResources;
			}
			System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
			viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
			System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
			panel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			panel.VerticalAlignment = System.Windows.VerticalAlignment.Top;
			System.Windows.Controls.Border border = new System.Windows.Controls.Border();
			border.Width = width * WidthScale;
			border.Height = height * HeightScale;
			System.Windows.Controls.TextBlock text = new System.Windows.Controls.TextBlock();
			text.FontSize = (double)TitleFontSize;
			text.FontFamily = Fonts.TextFamily26;
			text.FontWeight = GetFontWeight(Fonts.TextStyle06);
			text.FontStyle = GetFontStyle(Fonts.TextStyle06);
			text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			// resources is passed by ref, so the expansion call may replace the local manager. The
			// expanded segments must include index 9 or the indexer fails before anything is added
			// to Page.
			text.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PrnLKHeadStr"), ref resources)[9];
			text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			text.TextAlignment = System.Windows.TextAlignment.Justify;
			text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			// Nesting order is text, Viewbox, Border, StackPanel, container, Page; the Border's
			// fixed size is what the Viewbox stretches the text to.
			viewbox.Child = text;
			border.Child = viewbox;
			panel.Children.Add(border);
			container.Children.Add(panel);
			Page.Children.Add(container);
		}

		/// <summary>
		/// Draws a header row of three equal columns: segment 10 of PrnLKHeadStr on the left, the
		/// "@" character in the LeoPalmSymbol font in the middle, and segment 11 on the right. The
		/// same scale and margin rules as AddHeaderBlock2 apply.
		/// </summary>
		private void AddThreeColumnRow(double left, double right, double top, double bottom, double width, double height)
		{
			double leftPos = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			BaseOffset = 0;
			ComputeScale(width, height);
			double scale = ScaleX;
			bool useHeightScale = ScaleX > ScaleY;
			if (useHeightScale)
			{
				scale = ScaleY;
			}
			TitleFontSize = (int)((double)(TitleBaseSize + Padding) * scale);
			double x = ScaleHorizontal(leftPos);
			double y = ScaleVertical(top);
			System.Windows.Controls.StackPanel container = new System.Windows.Controls.StackPanel();
			container.Width = width * WidthScale;
			container.Height = height * HeightScale;
			container.Margin = new System.Windows.Thickness(x, y, rightMargin, bottomMargin);
			string leftText = "";
			string rightText = "";
			bool useHindi = ChartType == 0 || ChartType == 11;
			System.Resources.ResourceManager resources;
			if (useHindi)
			{
				System.Resources.ResourceManager hindiRes = GlobalState.GetLanguageResourceManager("Hindi");
				resources = hindiRes;
			}
			else
			{
				resources = LanguageResources;
			}
			// The template is expanded twice, and the second call works with whatever manager the
			// first left in resources through its ref argument. The segment list needs at least
			// twelve entries for index 11.
			leftText = GlobalState.ExpandTemplateSegments(resources.GetString("PrnLKHeadStr"), ref resources)[10];
			rightText = GlobalState.ExpandTemplateSegments(resources.GetString("PrnLKHeadStr"), ref resources)[11];
			System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
			// ColumnDefinitions added with no width default to one star each, so every column gets
			// a third of the grid width.
			grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			grid.Width = width * WidthScale;
			grid.Height = height * HeightScale;
			System.Windows.Controls.StackPanel cell = new System.Windows.Controls.StackPanel();
			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
			viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
			System.Windows.Controls.TextBlock text = new System.Windows.Controls.TextBlock();
			text.FontSize = (double)TitleFontSize;
			text.FontFamily = Fonts.TextFamily26;
			text.FontWeight = GetFontWeight(Fonts.TextStyle06);
			text.FontStyle = GetFontStyle(Fonts.TextStyle06);
			text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			text.Text = leftText;
			text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			text.TextAlignment = System.Windows.TextAlignment.Justify;
			text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Children.Add(text);
			// Each cell has its own Uniform Viewbox, so the three texts are scaled independently
			// and can appear at different sizes even though all use TitleFontSize.
			viewbox.Child = cell;
			System.Windows.Controls.Grid.SetRow(viewbox, 0);
			System.Windows.Controls.Grid.SetColumn(viewbox, 0);
			grid.Children.Add(viewbox);
			// The cell, viewbox and text variables are reused for new instances; the earlier
			// objects stay in the grid's Children.
			cell = new System.Windows.Controls.StackPanel();
			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			viewbox = new System.Windows.Controls.Viewbox();
			viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
			text = new System.Windows.Controls.TextBlock();
			text.FontSize = (double)TitleFontSize;
			// The middle cell takes its font family by name instead of from Fonts.TextFamily26, so
			// the "@" renders as whatever glyph that font maps to it.
			text.FontFamily = new System.Windows.Media.FontFamily("LeoPalmSymbol");
			text.FontWeight = GetFontWeight(Fonts.TextStyle06);
			text.FontStyle = GetFontStyle(Fonts.TextStyle06);
			text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			text.Text = "@";
			text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			text.TextAlignment = System.Windows.TextAlignment.Justify;
			text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Children.Add(text);
			viewbox.Child = cell;
			System.Windows.Controls.Grid.SetRow(viewbox, 0);
			System.Windows.Controls.Grid.SetColumn(viewbox, 1);
			grid.Children.Add(viewbox);
			cell = new System.Windows.Controls.StackPanel();
			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			viewbox = new System.Windows.Controls.Viewbox();
			viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
			text = new System.Windows.Controls.TextBlock();
			text.FontSize = (double)TitleFontSize;
			text.FontFamily = Fonts.TextFamily26;
			text.FontWeight = GetFontWeight(Fonts.TextStyle06);
			text.FontStyle = GetFontStyle(Fonts.TextStyle06);
			text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			text.Text = rightText;
			text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			text.TextAlignment = System.Windows.TextAlignment.Justify;
			text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Children.Add(text);
			viewbox.Child = cell;
			System.Windows.Controls.Grid.SetRow(viewbox, 0);
			System.Windows.Controls.Grid.SetColumn(viewbox, 2);
			grid.Children.Add(viewbox);
			container.Children.Add(grid);
			Page.Children.Add(container);
		}

		/// <summary>
		/// Shows Ganeshji.png from the install folder's Database\Images\Ganeshji folder, scaled
		/// into the box. It also sets three font-size fields that it does not use itself.
		/// </summary>
		private void AddGaneshjiImage(double left, double right, double top, double bottom, double width, double height)
		{
			double leftPos = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			BaseOffset = 0;
			ComputeScale(width, height);
			double scale = ScaleX;
			bool useHeightScale = ScaleX > ScaleY;
			if (useHeightScale)
			{
				scale = ScaleY;
			}
			// In this file only this method assigns SmallFontSize2, which both prediction methods
			// pass to TextLayout.AppendLines. For example, BaseSize 10 at scale 0.85 gives 8.5,
			// truncated to 8.
			SmallFontSize2 = (int)((double)BaseSize * scale);
			TitleFontSize = (int)((double)(HeaderFontBase + Padding) * scale);
			TitleFontSize2 = (int)((double)(TitleBaseSize + Padding) * scale);
			double x = ScaleHorizontal(leftPos);
			double y = ScaleVertical(top);
			System.Windows.Controls.StackPanel container = new System.Windows.Controls.StackPanel();
			container.Width = width * WidthScale;
			container.Height = height * HeightScale;
			container.Margin = new System.Windows.Thickness(x, y, rightMargin, bottomMargin);
			double imageHeight = height * HeightScale;
			System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
			System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
			panel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			panel.VerticalAlignment = System.Windows.VerticalAlignment.Top;
			System.Windows.Controls.Border border = new System.Windows.Controls.Border();
			border.Width = width * WidthScale;
			border.Height = imageHeight;
			// The path is built by plain concatenation onto GlobalState.InstallFolder, so
			// InstallFolder must not already end with a backslash for a clean path.
			string imageFolder = GlobalState.InstallFolder + "\\Database\\Images\\Ganeshji\\";
			System.Windows.Media.ImageBrush brush = new System.Windows.Media.ImageBrush();
			System.Windows.Media.Imaging.BitmapImage bitmap = new System.Windows.Media.Imaging.BitmapImage();
			// StreamSource may only be set between BeginInit and EndInit; EndInit is where the
			// bitmap is built from the stream.
			bitmap.BeginInit();
			// File.ReadAllBytes loads the whole file into a MemoryStream. If the file is missing
			// it throws here, before the container reaches Page.
			bitmap.StreamSource = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(imageFolder + "Ganeshji.png"));
			bitmap.EndInit();
			brush.ImageSource = bitmap;
			// Uniform stretch keeps the image's aspect ratio inside the border. TileMode None
			// draws it once instead of repeating it.
			brush.Stretch = System.Windows.Media.Stretch.Uniform;
			brush.TileMode = System.Windows.Media.TileMode.None;
			border.Background = brush;
			panel.Children.Add(border);
			grid.Children.Add(panel);
			container.Children.Add(grid);
			Page.Children.Add(container);
		}

		/// <summary>
		/// Draws a heading from the LkVarshPredictSpecial table in palette font TextFamily09,
		/// passing 1 where AddSpecialPrediction passes 0. The font scheme is loaded again on each
		/// call.
		/// </summary>
		private void AddSpecialPredictionAlt(double left, double right, double top, double bottom, double width, double height)
		{
			string header = DallaRa.GlobalFunction.GetTable_Header("LkVarshPredictSpecial", ChartType, 1);
			ThemePalette palette = default(ThemePalette);
			palette = GlobalState.LoadFontSchemeWithCount();
			AddCenteredText(palette.TextFamily09, header, left, right, top, bottom, width, height);
		}

		/// <summary>
		/// Lays out the special yearly prediction text (reading 3, item 16) as justified lines in
		/// PredictionBlock. When the text overflows, FinishPageAndStart starts a new page.
		/// </summary>
		private void AddPredictionParagraphs(double left, double right, double top, double bottom, double width, double height)
		{
			// SelectionKey is recorded in RenderedKeys once, so repeated calls for the same key do not add
			// duplicates.
			bool isNewKey = !RenderedKeys.Contains(SelectionKey);
			if (isNewKey)
			{
				RenderedKeys.Add(SelectionKey);
			}
			// An edited prediction, when TryPrintEditedPrediction reports one was printed, takes
			// the place of the generated text. SelectionKey has already been recorded by then.
			bool printedEdited = TryPrintEditedPrediction(left, right, top, bottom, width, height);
			if (printedEdited)
			{
				return;
			}
			// SetupColumnLayout runs before PredictionBlock is sized from ContentPanel.Width
			// below.
			SetupColumnLayout(left, right, top, bottom, width, height);
			int consumed = 0;
			DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
			ResetMeasure();
			string[] lines = null;
            // A fresh SectionStack and PredictionBlock are built for each call. The block's fixed
            // Height is BlockHeight2, the same height limit later passed to AppendFittedLine.
            SectionStack = new System.Windows.Controls.StackPanel();
            PredictionBlock = new System.Windows.Controls.TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            // The reading call must come before gPredictionText is read below, since the text is
            // taken from that global after this call.
            lalKitab.CallGetLkVarshReadingSpl(3, ChartType, 16, StartYear);
            string line;
            ThemePalette palette = default(ThemePalette);
            palette = GlobalState.LoadFontSchemeWithCount();
            // Only values 1 and 2 choose a family; any other value leaves PredictionFont as an
            // earlier call set it, and its Source is still used for every line.
            bool useFamily1 = DallaRa.GlobalFunction.PredictionFontFamily == 1;
            if (useFamily1)
            {
                PredictionFont = palette.TextFamily11;
            }
            else
            {
                bool useFamily2 = DallaRa.GlobalFunction.PredictionFontFamily == 2;
                if (useFamily2)
                {
                    PredictionFont = palette.TextFamily16;
                }
            }
            string fittedText;
            string predictionText = DallaRa.GlobalFunction.gPredictionText;
            int index;
            string[] separators = new string[]
            {
                "\r\n"
            };
            // StringSplitOptions.None keeps empty entries and only "\r\n" splits. For example,
            // "A\r\n\r\nB" gives "A", "", "B", while a lone "\n" stays inside a line.
            lines = predictionText.Split(separators, System.StringSplitOptions.None);
            for (index = 0; index < lines.Length; index++)
            {
                line = lines[index];
                // Blank lines are dropped while OverflowState is 0. Once it is nonzero they pass
                // through, add 1 to EmptyLineCount, and reach AppendLines with an empty
                // fittedText.
                bool skipLine = OverflowState == 0 && lines[index] == "";
                if (!skipLine)
                {
                    bool isEmpty = line.Length == 0;
                    if (isEmpty)
                    {
                        EmptyLineCount += 1.0;
                    }
                    do
                    {
                        bool hasText = line.Length > 0;
                        if (hasText)
                        {
                            // The CRLF removed by Split is added back before fitting.
                            // AppendFittedLine returns the part that fits through fittedText and
                            // updates OverflowState by ref.
                            AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                        }
                        else
                        {
                            fittedText = "";
                        }
                        consumed = TextLayout.AppendLines(fittedText, line, PredictionFont.Source, SmallFontSize2, (double)LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        // AppendLines returns how many characters of the line it placed in PredictionBlock; the rest
                        // is carried to the next page. If it returns 0 for a non-empty line while
                        // the page keeps overflowing, this loop restarts pages without progress.
                        line = line.Substring(consumed);
                        // A line ends the inner loop when it is used up and either OverflowState
                        // is not 100 or it is the last line. A fully placed line that leaves
                        // OverflowState at 100 on a middle line still triggers FinishPageAndStart
                        // before the loop condition exits.
                        bool done = line.Length <= 0 && (OverflowState != 100 || index >= lines.Length - 1);
                        if (done)
                        {
                            break;
                        }
                        // The new page keeps the original left, top, width and height but passes
                        // 0.0 for the right and bottom margins.
                        FinishPageAndStart(left, 0.0, top, 0.0, width, height);
                    }
                    while (line.Length > 0);
                }
            }
            // Whatever PredictionBlock holds after the last line is attached through SectionStack
            // and ContentPanel to Page.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
		}

		private void AddSpecialPrediction(double left, double right, double top, double bottom, double width, double height)
		{
			string header = DallaRa.GlobalFunction.GetTable_Header("LkVarshPredictSpecial", ChartType, 0);
			ThemePalette palette = default(ThemePalette);
			palette = GlobalState.LoadFontSchemeWithCount();
			AddCenteredText(palette.TextFamily09, header, left, right, top, bottom, width, height);
		}

		/// <summary>
		/// Uses the same paging scheme as AddPredictionParagraphs, for two readings of item 17
		/// (reading 3, then reading 4). Both go into one PredictionBlock, with a small spacer after
		/// each.
		/// </summary>
		private void AddPredictionSections(double left, double right, double top, double bottom, double width, double height)
		{
			bool isNewKey = !RenderedKeys.Contains(SelectionKey);
			if (isNewKey)
			{
				RenderedKeys.Add(SelectionKey);
			}
			bool printedEdited = TryPrintEditedPrediction(left, right, top, bottom, width, height);
			if (printedEdited)
			{
				return;
			}
			SetupColumnLayout(left, right, top, bottom, width, height);
			int consumed = 0;
			ResetMeasure();
			string[] lines = null;
            SectionStack = new System.Windows.Controls.StackPanel();
            PredictionBlock = new System.Windows.Controls.TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            string line;
            string fittedText;
            System.Windows.Controls.TextBlock spacer;
            DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
            // section counts the passes; the loop breaks once it reaches 2, so the body runs
            // exactly twice.
            int section = 0;
            while (true)
            {
                bool isFirstSection = section == 0;
                if (isFirstSection)
                {
                    lalKitab.CallGetLkVarshReadingSpl(3, ChartType, 17, StartYear);
                }
                else
                {
                    lalKitab.CallGetLkVarshReadingSpl(4, ChartType, 17, StartYear);
                }
                // The font scheme is reloaded on each pass, so PredictionFont is chosen again
                // before the second reading's lines are laid out.
                ThemePalette palette = default(ThemePalette);
                palette = GlobalState.LoadFontSchemeWithCount();
                bool useFamily1 = DallaRa.GlobalFunction.PredictionFontFamily == 1;
                if (useFamily1)
                {
                    PredictionFont = palette.TextFamily11;
                }
                else
                {
                    bool useFamily2 = DallaRa.GlobalFunction.PredictionFontFamily == 2;
                    if (useFamily2)
                    {
                        PredictionFont = palette.TextFamily16;
                    }
                }
                string predictionText = DallaRa.GlobalFunction.gPredictionText;
                int index;
                string[] separators = new string[]
                {
                    "\r\n"
                };
                // The second pass overwrites lines with the second reading's text, read from the
                // same global after the new reading call.
                lines = predictionText.Split(separators, System.StringSplitOptions.None);
                for (index = 0; index < lines.Length; index++)
                {
                    line = lines[index];
                    // OverflowState is not reset between sections, so a nonzero value left by the
                    // first reading lets blank lines of the second reading through.
                    bool skipLine = OverflowState == 0 && lines[index] == "";
                    if (!skipLine)
                    {
                        bool isEmpty = line.Length == 0;
                        if (isEmpty)
                        {
                            EmptyLineCount += 1.0;
                        }
                        do
                        {
                            bool hasText = line.Length > 0;
                            if (hasText)
                            {
                                AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                            }
                            else
                            {
                                fittedText = "";
                            }
                            consumed = TextLayout.AppendLines(fittedText, line, PredictionFont.Source, SmallFontSize2, (double)LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            line = line.Substring(consumed);
                            // The same completion rule as the single-reading method applies: a
                            // used-up line on a non-last line still breaks the page while
                            // OverflowState is 100.
                            bool done = line.Length <= 0 && (OverflowState != 100 || index >= lines.Length - 1);
                            if (done)
                            {
                                break;
                            }
                            FinishPageAndStart(left, 0.0, top, 0.0, width, height);
                        }
                        while (line.Length > 0);
                    }
                }
                // A spacer follows every section, including the last. It adds 1 to EmptyLineCount
                // and inserts an empty TextBlock whose line height is half a line; for example,
                // LineSpacing 20 with FontScale 1.5 gives 15.
                EmptyLineCount += 1.0;
                fittedText = "";
                spacer = new System.Windows.Controls.TextBlock();
                spacer.FontSize = 6.0 * FontScale;
                spacer.Text = fittedText;
                spacer.LineHeight = (double)LineSpacing * FontScale / 2.0;
                spacer.Width = ContentPanel.Width;
                // Adding a UIElement to Inlines wraps it in an InlineUIContainer, so the spacer
                // sits in the text flow of PredictionBlock.
                PredictionBlock.Inlines.Add(spacer);
                section++;
                bool allSectionsDone = section >= 2;
                if (allSectionsDone)
                {
                    break;
                }
            }
            // After both sections, the final PredictionBlock is attached through SectionStack and
            // ContentPanel to Page, as in the single-reading method.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
		}
		#endregion
	}
}
