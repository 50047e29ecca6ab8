/*
 * Builds the header band of a four-month almanac page and adds it to Page.
 * BuildPanchangReportHeader sizes its fonts from the smaller of the two scale factors. It picks a
 * start date 4 × MonthOffset2 months after January of Year and asks Panchang for the Samvat of
 * that date. It then lays out a two-row, five-column Grid. The top row holds two month pairs
 * around a centred title with year and Samvat; the second row holds boxed captions at both ends,
 * calendar captions, and the place with its latitude and longitude. The grid sits in a uniformly
 * stretched Viewbox inside a StackPanel sized and placed from the arguments.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Documents;
using DallaRa;

namespace Horoscope
{
  public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Only left and top go through ScaleHorizontal and ScaleVertical before becoming margins;
        /// right and bottom are used as margins unscaled. Panel and grid sizes are width times
        /// WidthScale and height times HeightScale.
        /// </summary>
        private void BuildPanchangReportHeader (double left, double right, double top, double bottom, double width, double height)
		{
			double margId = left;
			double leftId = right;
			double topId = top;
			double bottomId = bottom;
			// BaseOffset is reset and ComputeScale runs before any of the scale-derived values
			// below are read.
			BaseOffset = 0;
			ComputeScale(width, height);
			// scl is the smaller of ScaleX and ScaleY. This keeps text from growing past the tighter
			// of the two scales.
			double scl = ScaleX;
			if (ScaleX > ScaleY)
				scl = ScaleY;
			// Chart types 0 and 11 take the second branch with smaller base sizes; every other
			// type takes this one. The int cast truncates, e.g. a base sum of 12 at scl 0.8 gives
			// 9.6, stored as 9.
			if ((ChartType != 0) && (ChartType != 11))
			{
				SmallFontSize2 = (int)((BaseSize + Padding) * scl);
				TitleFontSize = (int)((TitleFontBase - 1 + Padding) * scl);
				TitleFontSize2 = (int)((TitleBaseSize - 2) * scl);
				CellFontSize = (int)((ValueBaseSize + Padding) * scl);
			}
			else
			{
				SmallFontSize2 = (int)((BaseSize - 2 + Padding) * scl);
				TitleFontSize = (int)((HeaderFontBase - 1) * scl);
				TitleFontSize2 = (int)((TitleBaseSize - 1) * scl);
				CellFontSize = (int)((ValueBaseSize - 2 + Padding) * scl);
			}
			// Only the left and top offsets are scaled; the right and bottom margin values stay as
			// passed in.
			double leftSecId = ScaleHorizontal(margId);
			double topSecId = ScaleVertical(topId);
			System.Windows.Controls.StackPanel stckPanl = new System.Windows.Controls.StackPanel();
			stckPanl.Width = width * this.WidthScale;
			stckPanl.Height = height * this.HeightScale;
			
			stckPanl.Margin = new System.Windows.Thickness(leftSecId, topSecId, leftId, bottomId);
			stckPanl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			// tx sizes the year and the bracket runs of the title. For chart types other than 0
			// and 11 it is four points below TitleFontSize; otherwise it equals it.
			int tx = TitleFontSize;
			if ((ChartType != 0) && (ChartType != 11))
				tx = TitleFontSize - 4;
			// Each step of MonthOffset2 moves four months from January 1 of Year: 0 gives January,
			// 1 gives May, 2 gives September, 3 gives January of Year + 1.
			int monthShift = 4 * MonthOffset2;
			System.DateTime curDt = new System.DateTime(Year, 1, 1);
			curDt = curDt.AddMonths(monthShift);
			// The Samvat lookup gets a DtType holding the same day, month and year as curDt, so it
			// always refers to the first day of the period.
			DtType samvatDt = new DtType();
			samvatDt.Day = curDt.Day;
			samvatDt.Month = curDt.Month;
			samvatDt.Year = curDt.Year;
			Panchang panchang = new Panchang();
			int ref_Samvat = 0;
			// ref_Samvat starts at 0 and is replaced by the value CallForSamvat writes to its out
			// parameter.
			panchang.CallForSamvat(samvatDt, out ref_Samvat);
			System.Windows.Controls.TextBlock cav;
			System.Windows.Controls.Grid grdSts = new System.Windows.Controls.Grid();
			grdSts.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			grdSts.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

			System.Windows.Controls.Viewbox viImg = new System.Windows.Controls.Viewbox();
			grdSts.Margin = new System.Windows.Thickness(leftSecId, topSecId, leftId, bottomId);
			grdSts.Width = (width * this.WidthScale);
			grdSts.Height = height * this.HeightScale;
			grdSts.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			System.Windows.Controls.Grid.SetRow(viImg, 0);
			System.Windows.Controls.Grid.SetColumn(viImg, 0);
			viImg.Stretch = System.Windows.Media.Stretch.Uniform;
			// rowIdx starts at -1 and is raised before each row is filled, so the first row uses
			// index 0 and the second index 1.
			int rowIdx = -1;
			System.Windows.Controls.Grid grdIn = new System.Windows.Controls.Grid();
			grdIn.Width = width * this.WidthScale;
			grdIn.Height = height * this.HeightScale;
			System.Windows.Controls.ColumnDefinition colIn = new System.Windows.Controls.ColumnDefinition();
			// The five columns are 40, 120, 320, 120 and 40 units, 640 * ScaleX in all. The Viewbox
			// below stretches uniformly, so the whole grid is scaled to fit. Only the ratios
			// between the columns decide the layout, not the absolute widths.
			colIn.Width = new System.Windows.GridLength((double)(40 * this.ScaleX));
			grdIn.ColumnDefinitions.Add(colIn);
			colIn = new System.Windows.Controls.ColumnDefinition();
			colIn.Width = new System.Windows.GridLength((double)(120 * this.ScaleX));
			grdIn.ColumnDefinitions.Add(colIn);
			colIn = new System.Windows.Controls.ColumnDefinition();
			colIn.Width = new System.Windows.GridLength((double)(320 * this.ScaleX));
			grdIn.ColumnDefinitions.Add(colIn);

			colIn = new System.Windows.Controls.ColumnDefinition();
			colIn.Width = new System.Windows.GridLength((double)(120 * this.ScaleX));
			grdIn.ColumnDefinitions.Add(colIn);

			colIn = new System.Windows.Controls.ColumnDefinition();
			colIn.Width = new System.Windows.GridLength((double)(40 * this.ScaleX));
			grdIn.ColumnDefinitions.Add(colIn);

			grdIn.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

			rowIdx = rowIdx + 1;
			cav = new System.Windows.Controls.TextBlock();
			cav.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cav.VerticalAlignment = System.Windows.VerticalAlignment.Top;
			cav.Margin = new System.Windows.Thickness(4.0, 0.0, 0.0, 0.0);
			System.Windows.Controls.Grid.SetRow(cav, rowIdx);
			System.Windows.Controls.Grid.SetColumn(cav, 0);
			// The left month pair spans columns 0 and 1, the 40- and 120-unit columns, and is
			// left-aligned with a 4-unit inset.
			System.Windows.Controls.Grid.SetColumnSpan(cav, 2);
			System.Windows.Documents.Run rnSts = new System.Windows.Documents.Run();
			rnSts.FontSize = (TitleFontSize - 2);
			rnSts.FontWeight = System.Windows.FontWeights.Bold;
			rnSts.FontFamily = this.Fonts.TextFamily11;
			rnSts.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

			// MonthNames is indexed from 0, hence Month - 1 (0 to 11). AddMonths wraps December to
			// January, so the index stays in range even across a year boundary.
			rnSts.Text = MonthNames[curDt.Month - 1] + " " + Separator + " ";
            // The second name is the month after curDt, e.g. for MonthOffset2 = 1 the left label
            // reads May, Separator, June.
            rnSts.Text += MonthNames[curDt.AddMonths(1).Month - 1];
            cav.Inlines.Add(rnSts);
			grdIn.Children.Add(cav);
			// This title TextBlock never gets Grid.SetRow, so it takes the default row 0. It sits
			// alone in the 320-unit middle column, centred.
			cav = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetColumn(cav, 2);
			cav.FontWeight = System.Windows.FontWeights.Bold;
			cav.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cav.VerticalAlignment = System.Windows.VerticalAlignment.Top;

			rnSts = new System.Windows.Documents.Run();
			rnSts.FontFamily = Fonts.TextFamily11;
			// The title word is segment 7 of the expanded DBPackageTypeNm resource, trimmed, with
			// a space appended so the year run does not touch it.
			rnSts.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBPackageTypeNm"), ref LanguageResources)[7].Trim() + " ";

			rnSts.FontSize = this.TitleFontSize;
			rnSts.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			cav.Inlines.Add(rnSts);

			rnSts = new System.Windows.Documents.Run();
			rnSts.FontFamily = this.Fonts.TextFamily25;
			// The year comes from curDt, not Year, so with MonthOffset2 = 3 the title shows Year +
			// 1.
			rnSts.Text = curDt.Year.ToString();
			rnSts.FontSize = tx;
			rnSts.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			cav.Inlines.Add(rnSts);

			rnSts = new System.Windows.Documents.Run();
			rnSts.FontSize = tx;
			rnSts.FontFamily = Fonts.TextFamily25;
			rnSts.FontWeight = FontWeights.Bold;
			rnSts.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			rnSts.Text = " (";
			cav.Inlines.Add(rnSts);

			// Only the first period of the year shows a two-year Samvat span; the later periods
			// show the single value.
			if ((MonthOffset2 == 0))
			{
				rnSts = new System.Windows.Documents.Run();
				rnSts.FontSize = TitleFontSize;
				rnSts.FontFamily = Fonts.TextFamily09;
				rnSts.FontWeight = FontWeights.Bold;
				rnSts.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				// Substring(2) keeps the digits after the first two of the next year, e.g.
				// ref_Samvat 2080 prints 2080, Separator, then 81.
				rnSts.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Samvat"), ref LanguageResources)[0] + " " + ref_Samvat + this.Separator + (ref_Samvat + 1).ToString().Substring(2);
				cav.Inlines.Add(rnSts);
			}
			else
			{
				rnSts = new System.Windows.Documents.Run();
				rnSts.FontSize = TitleFontSize;
				rnSts.FontFamily = Fonts.TextFamily09;
				rnSts.FontWeight = FontWeights.Bold;
				rnSts.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				rnSts.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Samvat"), ref LanguageResources)[0] + " " + ref_Samvat;
				cav.Inlines.Add(rnSts);
			}
                // The closing bracket is added after either branch, matching the " (" run opened
                // before the Samvat text, and completes the title before it joins the grid.
                rnSts = new System.Windows.Documents.Run();
                rnSts.FontSize = tx;
                rnSts.FontFamily = Fonts.TextFamily25;
                rnSts.FontWeight = FontWeights.Bold;
                rnSts.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                rnSts.Text = ")";
                cav.Inlines.Add(rnSts);
                grdIn.Children.Add(cav);
                cav = new System.Windows.Controls.TextBlock();
                cav.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                cav.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                cav.Margin = new System.Windows.Thickness(0.0, 0.0, 4.0, 0.0);
                System.Windows.Controls.Grid.SetRow(cav, rowIdx);
                System.Windows.Controls.Grid.SetColumn(cav, 3);
                // The right month pair mirrors the left one: columns 3 and 4, right-aligned, with
                // a 4-unit inset on the right.
                System.Windows.Controls.Grid.SetColumnSpan(cav, 2);
                rnSts = new System.Windows.Documents.Run();
                rnSts.FontSize = (TitleFontSize - 2);
                rnSts.FontWeight = FontWeights.Bold;
                rnSts.FontFamily = Fonts.TextFamily11;
                rnSts.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // These are the third and fourth months of the period, e.g. for MonthOffset2 = 2
                // the names of November and December. AddMonths wraps them past December as in the
                // left label.
                rnSts.Text = MonthNames[curDt.AddMonths(2).Month - 1] + " " + Separator + " " + MonthNames[curDt.AddMonths(3).Month - 1];
                cav.Inlines.Add(rnSts);
                grdIn.Children.Add(cav);
                string sCap;
                string sCap2;
                // The box caption depends only on ChartType. Chart types other than 0 and 11 get a
                // fixed string; types 0 and 11 get Latin text.
                if ((ChartType != 0) && (ChartType != 11))
                {
                    sCap = "ekl";
                }
                else
                {
                    sCap = "Maas";
                }

                // The second row carries the boxed captions in the outer columns and three
                // TextBlocks sharing the middle area.
                grdIn.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                rowIdx = rowIdx + 1;
                // The left box in column 0 has only a thin ThemeColor34 outline and no background.
                // The right box further down fills its background with ThemeColor33.
                System.Windows.Controls.Border brdr = new System.Windows.Controls.Border();
                brdr.Margin = new System.Windows.Thickness(4.0, 2.0, 0.0, 2.0);
                brdr.BorderThickness = new System.Windows.Thickness(0.25, 0.25, 0.25, 0.25);
                brdr.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(brdr, rowIdx);
                System.Windows.Controls.Grid.SetColumn(brdr, 0);
                cav = new System.Windows.Controls.TextBlock();
                cav.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cav.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cav.Text = sCap;
                cav.FontSize = (SmallFontSize2);
                cav.FontWeight = System.Windows.FontWeights.Bold;
                cav.FontFamily = this.Fonts.TextFamily08;
                cav.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                brdr.Child = cav;
                grdIn.Children.Add(brdr);

                // As with sCap, the left calendar caption is a fixed string for chart types other
                // than 0 and 11 and Latin text for types 0 and 11.
                if ((ChartType != 0) && (ChartType != 11))
                {
                    sCap2 = "iwf.kZekUr@Ñ\".kkfn@pS=kfn";
                }
                else
                {
                    sCap2 = "Purnimaant/Krishnadi";
                }
                cav = new System.Windows.Controls.TextBlock();
                cav.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cav.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                System.Windows.Controls.Grid.SetRow(cav, rowIdx);
                System.Windows.Controls.Grid.SetColumn(cav, 1);
                // This caption spans columns 1 and 2 left-aligned, while the place line below also
                // sits in column 2. They do not overlap on the page only because one is
                // left-aligned and the other centred.
                System.Windows.Controls.Grid.SetColumnSpan(cav, 2);
                rnSts = new System.Windows.Documents.Run();
                rnSts.FontSize = SmallFontSize2;
                rnSts.FontWeight = System.Windows.FontWeights.Bold;
                rnSts.FontFamily = this.Fonts.TextFamily08;
                rnSts.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                rnSts.Text = " " + sCap2;
                cav.Inlines.Add(rnSts);
                grdIn.Children.Add(cav);
                cav = new System.Windows.Controls.TextBlock();
                cav.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cav.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                System.Windows.Controls.Grid.SetRow(cav, rowIdx);
                System.Windows.Controls.Grid.SetColumn(cav, 2);
                // Delhi and Ujjain are matched by exact, case-sensitive comparison and shown as
                // fixed strings in TextFamily08 at SmallFontSize2. Any other city, including an
                // empty one, is printed as stored in TextFamily25 at CellFontSize.
                if (GlobalFunction.MaleSet.City == "Delhi")
                {
                    rnSts = new System.Windows.Documents.Run();
                    rnSts.FontSize = SmallFontSize2;
                    rnSts.FontWeight = FontWeights.Bold;
                    rnSts.FontFamily = this.Fonts.TextFamily08;
                    rnSts.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    rnSts.Text = "fnYyh";
					cav.Inlines.Add(rnSts);
					
                }
                else if(GlobalFunction.MaleSet.City == "Ujjain")
                {
                    rnSts = new System.Windows.Documents.Run();
                    rnSts.FontSize = SmallFontSize2;
                    rnSts.FontWeight = FontWeights.Bold;
                    rnSts.FontFamily = this.Fonts.TextFamily08;
                    rnSts.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    rnSts.Text = "mTtSu";
					cav.Inlines.Add(rnSts);
                    
                }
                else
                {
                    rnSts = new System.Windows.Documents.Run();
                    rnSts.FontSize = CellFontSize;
                    rnSts.FontWeight = FontWeights.Bold;
                    rnSts.FontFamily = this.Fonts.TextFamily25;
                    rnSts.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    rnSts.Text = GlobalFunction.MaleSet.City;
                    cav.Inlines.Add(rnSts);

                }

                // The latitude number follows the city after a comma. Its hemisphere word comes
                // from a separate run so the number and the label can use different fonts and
                // sizes.
                rnSts = new System.Windows.Documents.Run();
                rnSts.FontSize = CellFontSize;
                rnSts.FontWeight = FontWeights.Bold;
                rnSts.FontFamily = this.Fonts.TextFamily25;
                rnSts.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                rnSts.Text = ", " + GlobalFunction.MaleSet.Latitude.LatLongToStr1() + " ";
                cav.Inlines.Add(rnSts);

                rnSts = new System.Windows.Documents.Run();
                rnSts.FontSize = SmallFontSize2;
                rnSts.FontWeight = FontWeights.Bold;
                rnSts.FontFamily = this.Fonts.TextFamily08;
                rnSts.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // The direction word is chosen by the int value of DirectionLbl applied to the
                // latitude's Direction. That value indexes the segments of DirectionLabelsFullNm,
                // so it must fall within the number of segments the resource expands to.
                rnSts.Text = 
					GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.MaleSet.Latitude.Direction)];
                cav.Inlines.Add(rnSts);
                // Longitude repeats the latitude pattern, a comma, the formatted number, then its
                // direction word from the same resource, and all of it goes into the same centred
                // TextBlock.
                rnSts = new System.Windows.Documents.Run();
                rnSts.FontSize = CellFontSize;
                rnSts.FontWeight = FontWeights.Bold;
                rnSts.FontFamily = this.Fonts.TextFamily25;
                rnSts.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                rnSts.Text = ", " + GlobalFunction.MaleSet.Longitude.LatLongToStr1() + " ";
                cav.Inlines.Add(rnSts);
                rnSts = new System.Windows.Documents.Run();
                rnSts.FontSize = (SmallFontSize2);
                rnSts.FontWeight = System.Windows.FontWeights.Bold;
                rnSts.FontFamily = this.Fonts.TextFamily08;
                rnSts.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                rnSts.Text = 
					GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.MaleSet.Longitude.Direction)];
                cav.Inlines.Add(rnSts);
                grdIn.Children.Add(cav);

                // The right calendar caption follows the same ChartType rule and fills columns 2
                // and 3, right-aligned, with a trailing space before the box in column 4.
                if ((ChartType != 0) && (ChartType != 11))
                {
                    sCap2 = "vekUr@'kqDykfn@dkfrZdkfn";
                }
                else
                {
                    sCap2 = "Amaant/Shukladi/Kartikadi";
                }
                cav = new System.Windows.Controls.TextBlock();
                cav.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                cav.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                System.Windows.Controls.Grid.SetRow(cav, rowIdx);
                System.Windows.Controls.Grid.SetColumn(cav, 2);
                System.Windows.Controls.Grid.SetColumnSpan(cav, 2);
                rnSts = new System.Windows.Documents.Run();
                rnSts.FontSize = SmallFontSize2;
                rnSts.FontWeight = System.Windows.FontWeights.Bold;
                rnSts.FontFamily = this.Fonts.TextFamily08;
                rnSts.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                rnSts.Text = sCap2 + " ";
                cav.Inlines.Add(rnSts);
                grdIn.Children.Add(cav);

                // sCap is chosen again with the same condition, so both boxes always show the same
                // caption.
                if ((ChartType != 0) && (ChartType != 11))
                {
                    sCap = "ekl";
                }
                else
                {
                    sCap = "Maas";
                }
                // The right box mirrors the left one in column 4, with the 4-unit margin moved to
                // the right side and a filled background.
                brdr = new System.Windows.Controls.Border();
                brdr.Margin = new System.Windows.Thickness(0.0, 2.0, 4.0, 2.0);
                brdr.BorderThickness = new System.Windows.Thickness(0.25, 0.25, 0.25, 0.25);
                brdr.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor33);
                brdr.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor33);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(brdr, rowIdx);
                System.Windows.Controls.Grid.SetColumn(brdr, 4);
                cav = new System.Windows.Controls.TextBlock();
                cav.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cav.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cav.Text = sCap;
                cav.FontSize = (SmallFontSize2);
                cav.FontWeight = FontWeights.Bold;
                cav.FontFamily = Fonts.TextFamily08;
                cav.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                brdr.Child = cav;
                grdIn.Children.Add(brdr);

                // The grid goes into the Viewbox, the Viewbox into the StackPanel, and only the
                // last step puts anything on Page. Each call adds one more StackPanel to Page.
                viImg.Child = grdIn;
                stckPanl.Children.Add(viImg);
                Page.Children.Add(stckPanl);
	}
    }
}
