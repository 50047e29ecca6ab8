/*
 * Builds one of three planet tables inside the shared ChartGrid, each method clearing and
 * rebuilding it from scratch. Each builder first writes a header row whose labels come from a
 * resource template expanded by GlobalState.ExpandTemplateSegments. It then writes one row per
 * planet index from 1 upward, reading degrees, Distances, DateNumbers and DignityIndexes and
 * formatting them through degreeFormatter. Finally it draws grid lines with the separator helpers.
 * ChartGrid, HeaderLabels and valueFontSize are instance state overwritten by whichever builder
 * ran last, and the value arrays are only read here, so they must be filled before a builder is
 * called.
 */
using DallaRa;
using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Horoscope
{
	public sealed partial class LeoPlanetDegree : UserControl
	{
		/// <summary>
		/// Three-column table: planet name, a signed value from degrees, and a value from
		/// Distances. If GlobalFunction.OptUNP is set it has 12 data rows, otherwise 9, plus the
		/// header row.
		/// </summary>
		private void BuildAscensionTable()
		{
			try
			{
				// Children, rows and columns are all cleared first so a table built earlier leaves
				// no cells or stale definitions behind; if an exception is thrown later, the grid
				// stays partly built.
				this.ChartGrid.Children.Clear();
				this.ChartGrid.RowDefinitions.Clear();
				this.ChartGrid.ColumnDefinitions.Clear();
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				// num2 tracks the index of the last row added; it starts at -1 and becomes 0 once
				// the header row exists, so after the loop num2 equals the number of data rows.
				int num = -1;
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				int num2 = num + 1;
				// Exactly three labels are read below, so the expanded template needs at least
				// three segments; fewer raise an IndexOutOfRangeException, which the catch block
				// turns into a message box.
				this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tRADeclination"), ref this.resources);
				int num3 = 0;
				while (num3 < 3)
				{
					TextBlock textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					textBlock.FontSize = this.fontSettings.TextSize22;
					textBlock.FontFamily = this.fontSettings.TextFamily22;
					Grid.SetRow(textBlock, num2);
					Grid.SetColumn(textBlock, num3);
					textBlock.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.HeaderLabels[num3];
					this.ChartGrid.Children.Add(textBlock);
					num3++;
				}
				string empty = string.Empty;
				int num4;
				// The row count selects planet indexes 1..12 or 1..9; index 0 of every data array
				// is never shown, so each array needs at least num4 + 1 entries.
				if (GlobalFunction.OptUNP)
				{
					num4 = 12;
				}
				else
				{
					num4 = 9;
				}
				// Value cells use full TextSize23 only for SignIndex 0 or 11 and are 3 points
				// smaller otherwise, truncated to int; for example, 18.5 gives 18 or 15.
				if (this.SignIndex == 0 || this.SignIndex == 11)
				{
					this.valueFontSize = (int)this.fontSettings.TextSize23;
				}
				else
				{
					this.valueFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
				}
				for (int i = 1; i < num4 + 1; i++)
				{
					this.ChartGrid.RowDefinitions.Add(new RowDefinition());
					num2++;
					TextBlock textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
					textBlock.FontSize = this.fontSettings.TextSize21;
					textBlock.FontFamily = this.fontSettings.TextFamily21;
					Grid.SetRow(textBlock, num2);
					Grid.SetColumn(textBlock, 0);
					textBlock.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					// Planet names are indexed by the same i as the data arrays, so their
					// positions must line up.
					textBlock.Text = this.planetNames[i];
					this.ChartGrid.Children.Add(textBlock);
					// empty serves as the out buffer for every formatter call in the loop; each
					// call overwrites it before the next cell reads it.
					this.degreeFormatter.FormatSignedHms(this.degrees[i], out empty);
					textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.FontSize = (double)this.valueFontSize;
					textBlock.FontFamily = this.fontSettings.TextFamily25;
					Grid.SetRow(textBlock, num2);
					Grid.SetColumn(textBlock, 1);
					textBlock.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					// Non-negative values get one leading space and negative values are shown as
					// formatted; a value of exactly 0.0 takes the padded branch.
					if (this.degrees[i] < 0.0)
					{
						textBlock.Text = empty;
					}
					else
					{
						textBlock.Text = " " + empty;
					}
					this.ChartGrid.Children.Add(textBlock);
					// Distances use the three-digit form with no sign padding, so this cell's text
					// is the formatter output as is.
					this.degreeFormatter.FormatThreeDigitHms(this.Distances[i], out empty);
					textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.FontSize = (double)this.valueFontSize;
					textBlock.FontFamily = this.fontSettings.TextFamily25;
					Grid.SetRow(textBlock, num2);
					Grid.SetColumn(textBlock, 2);
					textBlock.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = empty;
					this.ChartGrid.Children.Add(textBlock);
				}
				// num5 is the last column index (2 for three columns), and num2 + 1 is the total
				// row count including the header; with OptUNP set that is 13 rows.
				int num5 = 2;
				this.AddVerticalSeparators(ref this.ChartGrid, 0, num2 + 1, num5);
				this.AddHorizontalSeparators(ref this.ChartGrid, new int[1], num5 + 1, 1);
				this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num5 + 1, num2);
			}
			catch (Exception ex)
			{
				// The method tag is appended straight after the exception message with no
				// separator.
				MessageBox.Show(ex.Message + "Ascension()");
			}
		}

		/// <summary>
		/// Six-column variant: name, dignity, motion symbol, signed degree value, Distances and
		/// DateNumbers, with the same row count rule (12 or 9) and the same font-size rule as the
		/// ascension table.
		/// </summary>
		private void BuildZenithTable()
		{
			try
			{
				this.ChartGrid.Children.Clear();
				this.ChartGrid.RowDefinitions.Clear();
				this.ChartGrid.ColumnDefinitions.Clear();
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				int num = -1;
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				int num2 = num + 1;
				// The header loop reads indexes 0 to 5, so the expanded template needs at least
				// six segments, or the catch block reports the resulting exception.
				this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tCombustion"), ref this.resources);
				int num3 = 0;
				while (num3 < 6)
				{
					TextBlock textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					textBlock.FontSize = this.fontSettings.TextSize22;
					textBlock.FontFamily = this.fontSettings.TextFamily22;
					Grid.SetRow(textBlock, num2);
					Grid.SetColumn(textBlock, num3);
					textBlock.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.HeaderLabels[num3];
					this.ChartGrid.Children.Add(textBlock);
					num3++;
				}
				string empty = string.Empty;
				int num4;
				if (GlobalFunction.OptUNP)
				{
					num4 = 12;
				}
				else
				{
					num4 = 9;
				}
				if (this.SignIndex == 0 || this.SignIndex == 11)
				{
					this.valueFontSize = (int)this.fontSettings.TextSize23;
				}
				else
				{
					this.valueFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
				}
				for (int i = 1; i < num4 + 1; i++)
				{
					this.ChartGrid.RowDefinitions.Add(new RowDefinition());
					num2++;
					TextBlock textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
					textBlock.FontSize = this.fontSettings.TextSize21;
					textBlock.FontFamily = this.fontSettings.TextFamily21;
					Grid.SetRow(textBlock, num2);
					Grid.SetColumn(textBlock, 0);
					textBlock.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.planetNames[i];
					this.ChartGrid.Children.Add(textBlock);
					textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					// Dignity and motion cells always use TextSize23 and TextFamily23; they ignore
					// the SignIndex-based valueFontSize that the numeric columns use.
					textBlock.FontSize = (double)this.fontSettings.TextSize23;
					textBlock.FontFamily = this.fontSettings.TextFamily23;
					Grid.SetRow(textBlock, num2);
					Grid.SetColumn(textBlock, 1);
					textBlock.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					// DignityIndexes[i] is cast to int and used directly as an index into
					// dignityNames, so each stored value must fall within that array's bounds.
					textBlock.Text = this.dignityNames[(int)this.DignityIndexes[i]];
					this.ChartGrid.Children.Add(textBlock);
					textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.FontSize = (double)this.fontSettings.TextSize23;
					textBlock.FontFamily = this.fontSettings.TextFamily23;
					Grid.SetRow(textBlock, num2);
					Grid.SetColumn(textBlock, 2);
					textBlock.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					// The speed is read from GlobalFunction.ActiveSet rather than from this
					// control's arrays; negative speed picks motionSymbols[1], and zero or
					// positive picks motionSymbols[0].
					if (GlobalFunction.ActiveSet.PlanetSpeed[i] < 0.0)
					{
						textBlock.Text = this.motionSymbols[1];
					}
					else
					{
						textBlock.Text = this.motionSymbols[0];
					}
					this.ChartGrid.Children.Add(textBlock);
					this.degreeFormatter.FormatSignedHms(this.degrees[i], out empty);
					textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.FontSize = (double)this.valueFontSize;
					textBlock.FontFamily = this.fontSettings.TextFamily25;
					Grid.SetRow(textBlock, num2);
					Grid.SetColumn(textBlock, 3);
					textBlock.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					if (this.degrees[i] < 0.0)
					{
						textBlock.Text = empty;
					}
					else
					{
						textBlock.Text = " " + empty;
					}
					this.ChartGrid.Children.Add(textBlock);
					this.degreeFormatter.FormatThreeDigitHms(this.Distances[i], out empty);
					textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.FontSize = (double)this.valueFontSize;
					textBlock.FontFamily = this.fontSettings.TextFamily25;
					Grid.SetRow(textBlock, num2);
					Grid.SetColumn(textBlock, 4);
					textBlock.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = empty;
					this.ChartGrid.Children.Add(textBlock);
					// DateNumbers goes through the same three-digit formatter as Distances and is
					// written unpadded into the last column.
					this.degreeFormatter.FormatThreeDigitHms(this.DateNumbers[i], out empty);
					textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.FontSize = (double)this.valueFontSize;
					textBlock.FontFamily = this.fontSettings.TextFamily25;
					Grid.SetRow(textBlock, num2);
					Grid.SetColumn(textBlock, 5);
					textBlock.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = empty;
					this.ChartGrid.Children.Add(textBlock);
				}
				// Five is the last index of the six columns, passed to the separator helpers
				// together with the row count num2 + 1.
				int num5 = 5;
				this.AddVerticalSeparators(ref this.ChartGrid, 0, num2 + 1, num5);
				this.AddHorizontalSeparators(ref this.ChartGrid, new int[1], num5 + 1, 1);
				this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num5 + 1, num2);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + "Disp_Zenieth()");
			}
		}

		/// <summary>
		/// Four-column variant that reuses degrees, Distances and DateNumbers but formats degrees
		/// with FormatDegreeTimeSpan, which returns its text instead of filling an out buffer.
		/// </summary>
		private void BuildAngularDistanceTable()
		{
			try
			{
				this.ChartGrid.Children.Clear();
				this.ChartGrid.RowDefinitions.Clear();
				this.ChartGrid.ColumnDefinitions.Clear();
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				int num = -1;
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				int num2 = num + 1;
				this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tAngularDistance"), ref this.resources);
				// Unlike the other two builders, the header loop follows HeaderLabels.Length, so
				// the number of header cells depends on the resource template rather than a fixed
				// count.
				for (byte b = 0; b < this.HeaderLabels.Length; b += 1)
				{
					TextBlock textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					textBlock.FontSize = this.fontSettings.TextSize22;
					textBlock.FontFamily = this.fontSettings.TextFamily22;
					Grid.SetRow(textBlock, num2);
					Grid.SetColumn(textBlock, (int)b);
					textBlock.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.HeaderLabels[(int)b];
					this.ChartGrid.Children.Add(textBlock);
				}
				string empty = string.Empty;
				int num3;
				if (GlobalFunction.OptUNP)
				{
					num3 = 12;
				}
				else
				{
					num3 = 9;
				}
				if (this.SignIndex == 0 || this.SignIndex == 11)
				{
					this.valueFontSize = (int)this.fontSettings.TextSize23;
				}
				else
				{
					this.valueFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
				}
				// The byte loop runs b from 1 to 12 or 1 to 9, but indexes 8 and 9 are skipped, so
				// no row is created for them and num2 advances only for the rows kept.
				for (byte b = 1; b < (byte)(num3 + 1); b += 1)
				{
					// Skipped indexes add no RowDefinition, so the grid has no gaps: with OptUNP
					// set there are 10 data rows (12 minus 2), otherwise 7 (9 minus 2).
					if (b != 8 && b != 9)
					{
						this.ChartGrid.RowDefinitions.Add(new RowDefinition());
						num2++;
						TextBlock textBlock = new TextBlock();
						textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
						textBlock.FontSize = this.fontSettings.TextSize21;
						textBlock.FontFamily = this.fontSettings.TextFamily21;
						Grid.SetRow(textBlock, num2);
						Grid.SetColumn(textBlock, 0);
						textBlock.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
						textBlock.VerticalAlignment = VerticalAlignment.Center;
						textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
						textBlock.Text = this.planetNames[(int)b];
						this.ChartGrid.Children.Add(textBlock);
						textBlock = new TextBlock();
						textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						textBlock.FontSize = (double)this.valueFontSize;
						textBlock.FontFamily = this.fontSettings.TextFamily25;
						Grid.SetRow(textBlock, num2);
						Grid.SetColumn(textBlock, 1);
						textBlock.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
						textBlock.VerticalAlignment = VerticalAlignment.Center;
						textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
						// The same padding rule as the other tables applies: a non-negative degree
						// value gets one leading space.
						if (this.degrees[(int)b] < 0.0)
						{
							textBlock.Text = this.degreeFormatter.FormatDegreeTimeSpan(this.degrees[(int)b]);
						}
						else
						{
							textBlock.Text = " " + this.degreeFormatter.FormatDegreeTimeSpan(this.degrees[(int)b]);
						}
						this.ChartGrid.Children.Add(textBlock);
						this.degreeFormatter.FormatThreeDigitHms(this.Distances[(int)b], out empty);
						textBlock = new TextBlock();
						textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						textBlock.FontSize = (double)this.valueFontSize;
						textBlock.FontFamily = this.fontSettings.TextFamily25;
						Grid.SetRow(textBlock, num2);
						Grid.SetColumn(textBlock, 2);
						textBlock.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
						textBlock.VerticalAlignment = VerticalAlignment.Center;
						textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
						textBlock.Text = empty;
						this.ChartGrid.Children.Add(textBlock);
						// The DateNumbers value is written to column 4, while the Distances value
						// goes to column 2.
						this.degreeFormatter.FormatThreeDigitHms(this.DateNumbers[(int)b], out empty);
						textBlock = new TextBlock();
						textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						textBlock.FontSize = (double)this.valueFontSize;
						textBlock.FontFamily = this.fontSettings.TextFamily25;
						Grid.SetRow(textBlock, num2);
						Grid.SetColumn(textBlock, 4);
						textBlock.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
						textBlock.VerticalAlignment = VerticalAlignment.Center;
						textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
						textBlock.Text = empty;
						this.ChartGrid.Children.Add(textBlock);
					}
				}
				// Three is the last column index of the four defined columns; num2 + 1 is 11 or 8
				// rows here because of the skipped indexes.
				int num4 = 3;
				this.AddVerticalSeparators(ref this.ChartGrid, 0, num2 + 1, num4);
				this.AddHorizontalSeparators(ref this.ChartGrid, new int[1], num4 + 1, 1);
				this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num4 + 1, num2);
			}
			catch (Exception ex)
			{
				// The reported name comes from a new StackFrame, which resolves to this method at
				// run time instead of a fixed string.
				MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
			}
		}
	}
}
