/*
 * Renders a five-column table into ChartGrid and builds a tab-separated text copy of the same
 * content in ExportText. BuildLayout6 writes two centred bold heading rows (month, year, latitude,
 * longitude and zone), then a column-header row, then one row for each index from 0 to RowCount -
 * 1. Row values come from keyed collections on the control (DateStrings, SignIndexes, ajky,
 * EndDegrees), so these must be filled before the call. Every label is taken from resource strings
 * split by GlobalState.ExpandTemplateSegments and picked by index. Colours come from
 * GlobalState.FontScheme, and fonts and sizes from fontSettings.
 */
using System;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using System.Windows.Documents;
using System.Windows.Automation.Peers;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using PdfSharp;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.Windows.Media.Animation;
using System.Windows.Forms;
using PixelFormat = System.Windows.Media.PixelFormat;
using Color = System.Windows.Media.Color;
using Image = System.Windows.Controls.Image;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using ListBox = System.Windows.Controls.ListBox;
using ListViewItem = System.Windows.Controls.ListViewItem;
using UserControl = System.Windows.Controls.UserControl;
using DallaRa;


namespace Horoscope
{
	public sealed partial class LeoPlanetDegree : UserControl
	{
		#region GenerateReport

		/// <summary>
		/// Each call replaces the previous layout instead of adding to it: ExportText is a new
		/// builder, and the grid's children, rows and columns are all cleared first, so the row
		/// indices counted below match only the definitions added in this call.
		/// </summary>
		void BuildLayout6()
		{
			// fontHight is the index of the grid row being filled. It starts at -1 and goes up by
			// one right after each RowDefinition is added, so it always names the newest row: 0
			// and 1 for the headings, 2 for the column titles, and 3 + i for data row i.
			int fontHight=-1;
			string line=" ";
			ExportText = new StringBuilder();
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();
			Viewbox v = new Viewbox();
			v.Stretch = Stretch.Uniform;
			// The five columns are default star-sized, so they share the width equally. Columns 0
			// to 4 take the DateStrings, SignNames2, ajky number, YogaNames and EndDegrees values
			// in the loop below.
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			fontHight++;
			// line is used only for the export copy, and it puts DateSeparator where the grid
			// heading shows a comma. Months 1 to 12 map to indices 0 to 11 of the DBMonthNm
			// segments, so March (3) reads index 2.
			line = "01 "+ GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1] + DateSeparator + "   " + BirthDate.Year + DateSeparator + "  ";
			// Sizes the number runs at full size only for SignIndex 0 or 11, and 3 points smaller
			// otherwise. For example, a TextSize21 of 20 gives TextFontSize = 20 or 17. The value is
			// truncated to int.
			if (SignIndex == 0 || SignIndex == 11)
				TextFontSize = (int)fontSettings.TextSize21;
			else
				TextFontSize = (int)(fontSettings.TextSize21 -3);
			// Heading row 0 spans all five columns. Numbers use TextFamily25 at size TextFontSize, and
			// words use TextFamily21 at the full TextSize21.
			TextBlock textBlock = new TextBlock();
            textBlock.FontWeight = FontWeights.Bold;
            Grid.SetRow(textBlock, fontHight);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 5);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Each run gets its own font, size and brush, so numbers and words can use different
            // families inside one centred line.
            System.Windows.Documents.Run run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = "01 ";
            run.FontSize = (double)TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
			run.FontFamily =fontSettings.TextFamily21;
			run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1];
			run.FontSize = fontSettings.TextSize21;
			run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = ",   " + BirthDate.Year + ",  ";
            run.FontSize = (double)TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = fontSettings.TextFamily21;
			// Segment 7 of lBirthDetails is the label put before the latitude. Segments 8 and 9
			// play the same part for longitude and zone in the next row.
			run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7];
			run.FontSize = fontSettings.TextSize21;
			run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = fontSettings.TextFamily25;
			run.Text = " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
			run.FontSize = (double)TextFontSize;
			run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = fontSettings.TextFamily21;
			// DirectionLbl turns the coordinate's Direction into an integer index into the
			// DirectionLabels segments. The same lookup is repeated when the export text is built.
			run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " ";
			run.FontSize =fontSettings.TextSize21;
			run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
			ChartGrid.Children.Add(textBlock);
			// In the export copy of row 0, TimeSeparator replaces the colon in two places: as the
			// separator after the label, and inside the coordinate text returned by
			// LatLongToStrShort.
			ExportText.Append(line + " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7]
				+ " " + TimeSeparator + " " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", TimeSeparator)
				+ " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + "\r\n");
			// Row 1 holds longitude and zone and is built the same way as row 0, with a word run,
			// a number run and a direction run for each value.
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			fontHight++;
			textBlock = new TextBlock();
			textBlock.FontWeight = FontWeights.Bold;
			Grid.SetRow(textBlock, fontHight);
			Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 5);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			run = new System.Windows.Documents.Run();
			run.FontFamily = fontSettings.TextFamily21;
			run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8];
			run.FontSize = fontSettings.TextSize21;
			run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = fontSettings.TextFamily25;
			run.Text = " : " +GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
			run.FontSize =(double)TextFontSize;
			run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = fontSettings.TextFamily21;
			run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + " ";
			run.FontSize = fontSettings.TextSize21;
			run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = fontSettings.TextFamily21;
			run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9];
			run.FontSize = fontSettings.TextSize21;
			run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = fontSettings.TextFamily25;
			run.Text =" : " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
			run.FontSize = (double)TextFontSize;
			run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = fontSettings.TextFamily21;
			run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
			run.FontSize = fontSettings.TextSize21;
			run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
			ChartGrid.Children.Add(textBlock);
			// Longitude and zone share one export line, which ends with CRLF like the first.
			ExportText.Append(GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8]
				+ " " + TimeSeparator + " " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().Replace(":", TimeSeparator) + " "
				+ GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)]
				+ " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9] + " " + TimeSeparator + " "
				+ GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", TimeSeparator) + " "
				+ GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)] + "\r\n");
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			fontHight++;
            // Each segment of tPanchangYoga becomes one bold header cell, and segment oc goes in
            // column oc.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangYoga"), ref resources);
			string b = "";
			for (byte oc = 0; oc < HeaderLabels.Length; oc++)
			{
				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize22;
				textBlock.FontFamily = fontSettings.TextFamily22;
				textBlock.FontWeight = FontWeights.Bold;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				Grid.SetRow(textBlock, fontHight);
				Grid.SetColumn(textBlock, (int)oc);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.Text = HeaderLabels[oc];
				ChartGrid.Children.Add(textBlock);
				b += HeaderLabels[oc] + "\t";
			}
			// The header export line gets no CRLF here. Each data row below begins with one
			// instead, so no blank line appears, and the last row ends with a tab rather than a
			// newline.
			ExportText.Append(b);
			// A splitter one pixel high at the bottom of the header row draws the rule under the
			// column titles across all five columns.
			GridSplitter gridSplitter = new GridSplitter();
			gridSplitter.Height = 1;
			gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
			gridSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			gridSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
			Grid.SetRow(gridSplitter, fontHight);
			Grid.SetColumn(gridSplitter, 0);
            Grid.SetColumnSpan(gridSplitter, 5);
			ChartGrid.Children.Add(gridSplitter);
			// Same size rule as the heading, now based on TextSize23. It sizes the number columns
			// 0, 2 and 4, while columns 1 and 3 keep the full TextSize23.
			if (SignIndex == 0 || SignIndex == 11)
				TextFontSize = (int)fontSettings.TextSize23;
			else
				TextFontSize = (int)(fontSettings.TextSize23 -3);
			b ="";
			// Data row i goes in grid row 3 + i. A key that Contains(i) does not find gives an
			// empty cell. ajky[i] is read for column 2 on every row.
			for (int i = 0; i < this.RowCount; i++)
			{
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				fontHight++;
				// The CRLF comes first, so it ends the header line or the previous row before this
				// row's cells are appended.
				ExportText.Append("\r\n");
				if (DateStrings.Contains(i))
					b = DateStrings[i].ToString();
				else
					b = "";
				textBlock = new TextBlock();
				textBlock.FontSize = TextFontSize;
				textBlock.FontFamily = fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, fontHight);
				Grid.SetColumn(textBlock, 0);
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.Text = b;
				ChartGrid.Children.Add(textBlock);
				ExportText.Append(b + "\t");
				// SignIndexes[i] is converted to int and used as an index into SignNames2.
				if (SignIndexes.Contains(i))
					b = SignNames2[Convert.ToInt32(SignIndexes[i])] ;
				else
					b = "";
				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize23;
				textBlock.FontFamily = fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, fontHight);
				Grid.SetColumn(textBlock, 1);
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.Text = b;
				ChartGrid.Children.Add(textBlock);
				ExportText.Append(b + "\t");
				textBlock = new TextBlock();
				textBlock.FontSize = TextFontSize;
				textBlock.FontFamily = fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, fontHight);
				Grid.SetColumn(textBlock, 2);
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				// The zero-based ajky value is shown one-based and zero-padded: a stored 4 gives
				// "05", and 26 gives "27".
				b = string.Format("{0:D2}", Convert.ToInt32(ajky[i]) + 1);
				textBlock.Text = b;
				ChartGrid.Children.Add(textBlock);
				ExportText.Append(b + "\t");
				// The YogaNames entry appears only when both EndDegrees and ajky have key i. In
				// every other case the cell is left empty.
				if (EndDegrees.Contains(i))
				{
					if (ajky.Contains(i))
						b = YogaNames[Convert.ToInt32(ajky[i])];
					else
						b = "";
				}
				else
					b ="";
				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize23;
				textBlock.FontFamily = fontSettings.TextFamily23 ;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, fontHight);
				Grid.SetColumn(textBlock, 3);
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.Text = b;
				ChartGrid.Children.Add(textBlock);
				ExportText.Append(b + "\t");
				b = "";
				if (EndDegrees.Contains(i))
				{
					// degreeFormatter writes a non-zero end degree as degrees, minutes and
					// seconds, and an exact 0 shows as "---". A negative value counts as non-zero
					// because only the test uses Math.Abs, and the value itself is passed on
					// unchanged.
					if (Math.Abs(Convert.ToDouble(EndDegrees[i])) > 0)
						degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(EndDegrees[i]), out b);
					else
						b = "---";
				}
				else
					b = "";
				textBlock = new TextBlock();
				textBlock.FontSize = TextFontSize;
				textBlock.FontFamily = fontSettings.TextFamily25 ;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, fontHight);
				Grid.SetColumn(textBlock, 4);
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.Text = b;
				ChartGrid.Children.Add(textBlock);
				// Only the export copy swaps ':' for TimeSeparator. The grid keeps the formatter's
				// text as it is.
				ExportText.Append(b.Replace(":", TimeSeparator) + "\t");
				// The border goes at the bottom of the previous row (fontHight - 1), so it draws
				// under data rows 4, 9, 14 and so on. For example, at i = 5 fontHight is 8, and
				// the line goes under grid row 7, which holds data row 4. Setting hideSeparators
				// turns these lines off.
				if(!hideSeparators && i>0 && i % 5 ==0)
				{
					Border border =new Border();
					border.BorderThickness = new Thickness(0, 0, 0, 1);
					border.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
					border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
					border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
					Grid.SetRow(border, fontHight - 1);
					Grid.SetColumn(border, 0);
                    Grid.SetColumnSpan(border, 5);
					this.ChartGrid.Children.Add(border);
				}
			}
			// Four vertical splitters, each one pixel wide, sit on the left edge of columns 1 to 4
			// and draw the column dividers. They start at grid row 3, the first data row, so the
			// heading and title rows are not divided.
			for(int j = 1; j<5; j++)
			{
				gridSplitter = new GridSplitter();
				gridSplitter.Width = 1;
				gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
				gridSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				gridSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				Grid.SetRow(gridSplitter, 3);
				Grid.SetColumn(gridSplitter, j);
				Grid.SetRowSpan(gridSplitter, fontHight + 1);
				ChartGrid.Children.Add(gridSplitter);
			}
			int NoOfCol = 4;
			// Passes the first data row (3), the column count (4 + 1 = 5) and the last row index
			// (fontHight, which is 2 + RowCount) to AddHorizontalSeparatorsFrom, with ChartGrid
			// passed by ref.
			AddHorizontalSeparatorsFrom(ref ChartGrid, 3, NoOfCol + 1, fontHight);
		}


		#endregion
	}
}
