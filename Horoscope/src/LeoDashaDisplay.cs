/*
 * Computes dasha periods through a DallaRa Dashas instance and shows them in DashaGrid, either as
 * an interactive on-screen table or as a print layout. Callers store settings through the Set
 * properties, then assign SetDashaName or SetDashaNameForPrint, which calls CallDashaCalc to fill
 * DashaFillArray and TotN by reference and then redraws. The drawing methods read fixed slots of
 * DashaFillArray and map lord indices to localized name tables that ApplyLocalLanguage loads.
 * Clicks on the screen grid move between levels and sets, redraw, and copy the new state back to
 * the enclosing FrmShow. The GetBalanceOfDashaStr family reuses the same fields to return single
 * text summaries for other screens.
 */
using DallaRa;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Resources;

namespace Horoscope
{
    public partial class LeoDashaDisplay : UserControl
	{
		public LeoDashaDisplay()
		{
			// The name tables, Minus, tDasha and fontScheme stay null until ApplyLocalLanguage
			// runs, so SetLocalLanguage or one of the Get methods must run before the first draw.
			this.InitializeComponent();
			this.dash = new Dashas();
		}
		/// <summary>
		/// Stores the date used only by the calcSetting == 2 calculation path. Setting it does not
		/// trigger a redraw.
		/// </summary>
		public DtType SetDashaDate
		{
			get
			{
				return this.dashaDate;
			}
			set
			{
				this.dashaDate = value;
			}
		}
        /// <summary>
        /// Either recalculates into DashaFillArray and TotN or reuses the current data, then
        /// redraws the screen table.
        /// </summary>
        public void SetDashaArray()
        {
            // In landscape layout it redraws from the data already in DashaFillArray and runs no
            // calculation.
            if (Fixedpagelayout.IsLandscape)
            {
                SetDashaDisplay();
                return;
            }
            // A non-zero changeLanguageParent skips the calculation, so only the labels are
            // rebuilt from the existing numbers.
            if (this.changeLanguageParent == 0)
            {
                // calcSetting picks the CallDashaCalc overload: 1 passes calcSetting and nextSet,
                // 2 also passes dashaDate, 0 passes only nextSet, and any other value passes just
                // level and system.
                if (this.calcSetting == 1)
                {
                    this.dash.CallDashaCalc(this.calcSetting, this.nextSet, this.dashaLevel, this.dashaSystem, ref this.DashaFillArray, ref this.TotN);
                }
                else if (this.calcSetting == 2)
                {
                    this.dash.CallDashaCalc(this.dashaDate, this.calcSetting, this.nextSet, this.dashaLevel, this.dashaSystem, ref this.DashaFillArray, ref this.TotN);
                }
                else if (this.calcSetting == 0)
                {
                    this.dash.CallDashaCalc(this.nextSet, this.dashaLevel, this.dashaSystem, ref this.DashaFillArray, ref this.TotN);
                }
                else
                {
                    this.dash.CallDashaCalc(this.dashaLevel, this.dashaSystem, ref this.DashaFillArray, ref this.TotN);
                }
            }
            this.SetDashaDisplay();
        }

        /// <summary>
        /// Print counterpart of SetDashaArray. It has no landscape short-cut and no calcSetting == 2
        /// branch, and it draws through SetDashaDisplayForPrint.
        /// </summary>
        public void SetDashaArrayForPrint()
		{
			// A calcSetting of 2 falls into the final else here, so dashaDate is not used when
			// printing.
			if (this.changeLanguageParent == 0)
			{
				if (this.calcSetting == 1)
				{
					this.dash.CallDashaCalc(this.calcSetting, this.nextSet, this.dashaLevel, this.dashaSystem, ref this.DashaFillArray, ref this.TotN);
				}
				else
				{
					if (this.calcSetting == 0)
					{
						this.dash.CallDashaCalc(this.nextSet, this.dashaLevel, this.dashaSystem, ref this.DashaFillArray, ref this.TotN);
					}
					else
					{
						this.dash.CallDashaCalc(this.dashaLevel, this.dashaSystem, ref this.DashaFillArray, ref this.TotN);
					}
				}
			}
			this.SetDashaDisplayForPrint();
		}
		/// <summary>
		/// Returns the date and time strings for one stored period boundary.
		/// </summary>
		internal void FormatDateAndTime(double p, out string d, out string t)
		{
			// For this exact constant no conversion is attempted, and fixed zero strings are
			// returned. SetDashaDisplay checks for the same "00/00/0000" text to leave a lord name
			// blank.
			if (p == -9.999999999E+09)
			{
				d = "00/00/0000";
				t = "00:00";
				return;
			}
			this.convertPrice(p, out d, out t);
		}
		/// <summary>
		/// Reads the same double twice, once as a date and once as a time, each time into a fresh
		/// default struct.
		/// </summary>
		private void convertPrice(double p, out string date, out string time)
		{
			DtType dtType = default(DtType);
			TmType tmType = default(TmType);
			dtType.NumToDateType(p);
			tmType.NumToTimeType(p);
			date = dtType.DateToStr();
			time = tmType.TimeToStr();
		}
		/// <summary>
		/// Rebuilds the screen grid: a header row, a start-date row, an end-date row, then one row
		/// for each sub-period with its lord name in column 0 and its date in column 1. Each cell
		/// sits in a clickable Border whose Tag is its row index plus one, and
		/// GridMouseLeftButtonUp reads that Tag.
		/// </summary>
		private void SetDashaDisplay()
		{
			// The starting value 12 is always replaced below by the language-dependent size before
			// it is used.
			int num = 12;
			this.DashaGrid.Children.Clear();
			this.DashaGrid.RowDefinitions.Clear();
			// num2 is the index of the last row added. It starts at -1 so the first row added is
			// row 0.
			int num2 = -1;
			int num3 = 0;
            TextBlock txb11 = new TextBlock();
            // Thirteen even slots, 20 through 44, become DispDtWise[0..12]: i = 20 fills slot 0
            // and i = 44 fills slot 12.
            for (int i = 20; i <= 44; i += 2)
			{
				this.FormatDateAndTime(this.DashaFillArray[i], out this.DispDtWise[num3], out this.DispTmWise[num3]);
				num3++;
			}
			// The name tables depend on the system in dashaSystem. System 7 uses 8 yogini names in slots
			// 1..8. Systems 8 and 9 use 12 sign names in slots 1..12. All others use 13 planet
			// names in slots 0..12. Slots the chosen branch does not write keep values from an
			// earlier draw. DashaFillArray lord indices must fall inside the range that was
			// filled.
			if (this.dashaSystem == 7)
			{
				for (int i = 1; i <= 8; i++)
				{
					this.DashaLsWise[i] = this.yogini[i - 1];
					if (this.dashaLevel < 3)
					{
						this.DashaNameWise[i] = this.yoglsShrt[i - 1];
					}
					else
					{
						this.DashaNameWise[i] = this.yogini[i - 1];
					}
				}
			}
			else if (this.dashaSystem > 7 && this.dashaSystem < 10)
			{
				for (int i = 1; i <= 12; i++)
				{
					this.DashaLsWise[i] = this.yoglsnmNo[i - 1];
					if (this.dashaLevel < 3)
					{
						this.DashaNameWise[i] = this.yoglstNo[i - 1];
					}
					else
					{
						this.DashaNameWise[i] = this.yoglsnmNo[i - 1];
					}
				}
			}
			else
			{
				for (int i = 0; i <= 12; i++)
				{
					this.DashaLsWise[i] = this.planets3[i];
					if (this.dashaLevel < 3)
					{
						this.DashaNameWise[i] = this.planets[i];
					}
					else
					{
						this.DashaNameWise[i] = this.planets3[i];
					}
				}
			}
			// For languageCode 0 and 11 the number font keeps its full size. Every other language drops it
			// by 3 points so mixed scripts stay aligned.
			if (this.languageCode == 0 || this.languageCode == 11)
			{
				// The cast truncates, so a TextSize22 of 15.5 gives 15 here, and 12.5 - 3 gives 9
				// for other languages.
				num = (int)this.fontScheme.TextSize22;
			}
			else
			{
				num = (int)(this.fontScheme.TextSize22 - 3.0);
			}
			string text = "";
			// Level 1 outside system 11 shows a balance line: the lord named by slot 14, then the
			// numbers in slots 6, 7 and 8, each followed by its tDasha label 1 to 3. Names use
			// TextFamily22 and numbers use TextFamily25 at the reduced size.
			if (this.dashaLevel == 1 && this.dashaSystem != 11)
			{
				int num4 = (int)this.DashaFillArray[14];
				text = this.DashaNameWise[num4];
				text += " ";
                    Run run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily22,
                        Text = text,
                        FontSize = this.fontScheme.TextSize22,
                        Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03)
                    };
                    txb11.Inlines.Add(run);
				text = this.DashaFillArray[6].ToString() + " ";
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily25,
                        Text = text,
                        FontSize = (double)num,
                        Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03)
                    };
                    txb11.Inlines.Add(run);
				text = this.tDasha[1] + " ";
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily22,
                        Text = text,
                        FontSize = this.fontScheme.TextSize22,
                        Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03)
                    };
                    txb11.Inlines.Add(run);
				text = this.DashaFillArray[7].ToString() + " ";
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily25,
                        Text = text,
                        FontSize = (double)num,
                        Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03)
                    };
                    txb11.Inlines.Add(run);
				text = this.tDasha[2] + " ";
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily22,
                        Text = text,
                        FontSize = this.fontScheme.TextSize22,
                        Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03)
                    };
                    txb11.Inlines.Add(run);
				text = this.DashaFillArray[8].ToString() + " ";
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily25,
                        Text = text,
                        FontSize = (double)num,
                        Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03)
                    };
                    txb11.Inlines.Add(run);
				text = this.tDasha[3];
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily22,
                        Text = text,
                        FontSize = this.fontScheme.TextSize22,
                        Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03)
                    };
                    txb11.Inlines.Add(run);
			}
			else
			{
				// Otherwise the header joins lord names from slots 15 onward with Minus. Level 3
				// shows two names, 4 shows three, 5 shows four, and the default case (level 2, or
				// level 1 under system 11) shows one name.
				text = this.Minus;
				byte level = this.dashaLevel;
				switch (level)
				{
				case 3:
					text = this.DashaNameWise[(int)this.DashaFillArray[15]] + this.Minus + this.DashaNameWise[(int)this.DashaFillArray[16]];
					break;
				case 4:
					text = string.Concat(new string[]
					{
						this.DashaNameWise[(int)this.DashaFillArray[15]],
						this.Minus,
						this.DashaNameWise[(int)this.DashaFillArray[16]],
						this.Minus,
						this.DashaNameWise[(int)this.DashaFillArray[17]]
					});
					break;
				case 5:
					text = string.Concat(new string[]
					{
						this.DashaNameWise[(int)this.DashaFillArray[15]],
						this.Minus,
						this.DashaNameWise[(int)this.DashaFillArray[16]],
						this.Minus,
						this.DashaNameWise[(int)this.DashaFillArray[17]],
						this.Minus,
						this.DashaNameWise[(int)this.DashaFillArray[18]]
					});
					break;
				default:
					text = this.DashaNameWise[(int)this.DashaFillArray[15]];
					break;
				}
                    Run run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily22,
                        Text = text,
                        FontSize = this.fontScheme.TextSize22,
                        Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03)
                    };
                    txb11.Inlines.Add(run);
			}

			// Header row 0 gets Tag 1, and a click on it moves up one level.
			this.DashaGrid.RowDefinitions.Add(new RowDefinition());
			num2++;

			Border border; border = new Border();
			border.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.GridMouseLeftButtonUp);
			border.Cursor = Cursors.Hand;
			// Tag stores row index + 1. GridMouseLeftButtonUp subtracts 3 from tags above 3 to get
			// the 1-based sub-period number.
			border.Tag = num2 + 1;
			Grid.SetRow(border, num2);
			Grid.SetColumn(border, 0);
			Grid.SetColumnSpan(border, 2);
			txb11.HorizontalAlignment = HorizontalAlignment.Center;
			border.Child = txb11;
			this.DashaGrid.Children.Add(border);

            // This zero-content splitter, 0.5 high and anchored to the bottom, works as a thin
            // rule under the header row.
            GridSplitter cvo = new GridSplitter();
			cvo.Height = 0.5;
			cvo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
			cvo.HorizontalAlignment = HorizontalAlignment.Stretch;
			cvo.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(cvo, num2);
			Grid.SetColumn(cvo, 0);
			Grid.SetColumnSpan(cvo, 2);
			this.DashaGrid.Children.Add(cvo);

			// num5 is the last sub-period number shown and the index of the end date. System 8
			// forces 12 and system 11 above level 1 forces 3, whatever TotN holds.
			int num5 = this.TotN;
			if (this.dashaSystem == 8)
			{
				num5 = 12;
			}
			else if (this.dashaSystem == 11 && this.dashaLevel > 1)
			{
				num5 = 3;
			}
			// Up to level 3 the start and end rows show dates only. Deeper levels add the time,
			// because periods get shorter.
			if (this.dashaLevel <= 3)
			{
				this.DashaGrid.RowDefinitions.Add(new RowDefinition());
				num2++;
				txb11 = new TextBlock();
				txb11.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				border = new Border();
				border.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.GridMouseLeftButtonUp);
				border.Cursor = Cursors.Hand;
				// Row 1 gets Tag 2, which selects the previous set when clicked.
				border.Tag = num2 + 1;
				txb11.FontSize = (double)num;
				txb11.FontFamily = this.fontScheme.TextFamily25;
				Grid.SetRow(border, num2);
				Grid.SetColumn(border, 0);
				Grid.SetColumnSpan(border, 2);
				txb11.HorizontalAlignment = HorizontalAlignment.Center;
				txb11.Text = this.DispDtWise[0];
				border.Child = txb11;
				this.DashaGrid.Children.Add(border);

				this.DashaGrid.RowDefinitions.Add(new RowDefinition());
				num2++;
				txb11 = new TextBlock();
				txb11.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				border = new Border();
				border.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.GridMouseLeftButtonUp);
				border.Cursor = Cursors.Hand;
				// Row 2 gets Tag 3, which selects the next set when clicked.
				border.Tag = num2 + 1;
				txb11.FontSize = (double)num;
				txb11.FontFamily = this.fontScheme.TextFamily25;
				Grid.SetRow(border, num2);
				Grid.SetColumn(border, 0);
				Grid.SetColumnSpan(border, 2);
				txb11.HorizontalAlignment = HorizontalAlignment.Center;
				// The end date is the boundary at num5. For example, with TotN = 9 the text is
				// DispDtWise[9], taken from DashaFillArray[38].
				txb11.Text = this.DispDtWise[num5];
				txb11.Margin = new Thickness(0.0, 0.0, 0.0, 2.0);
				border.Child = txb11;
				this.DashaGrid.Children.Add(border);
			}
			else
			{
				this.DashaGrid.RowDefinitions.Add(new RowDefinition());
				num2++;
				txb11 = new TextBlock();
				txb11.HorizontalAlignment = HorizontalAlignment.Center;
				txb11.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				border = new Border();
				border.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.GridMouseLeftButtonUp);
				border.Cursor = Cursors.Hand;
				border.Tag = num2 + 1;
				txb11.FontSize = (double)num;
				txb11.FontFamily = this.fontScheme.TextFamily25;
				Grid.SetRow(border, num2);
				Grid.SetColumn(border, 0);
				Grid.SetColumnSpan(border, 2);
				txb11.Text = this.DispDtWise[0] + " " + this.DispTmWise[0];
				border.Child = txb11;
				this.DashaGrid.Children.Add(border);

				this.DashaGrid.RowDefinitions.Add(new RowDefinition());
				num2++;
				txb11 = new TextBlock();
				txb11.HorizontalAlignment = HorizontalAlignment.Center;
				txb11.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				txb11.FontSize = (double)num;
				txb11.FontFamily = this.fontScheme.TextFamily25;
				border = new Border();
				border.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.GridMouseLeftButtonUp);
				border.Cursor = Cursors.Hand;
				border.Tag = num2 + 1;
				Grid.SetRow(border, num2);
				Grid.SetColumn(border, 0);
				Grid.SetColumnSpan(border, 2);
				txb11.Text = this.DispDtWise[num5] + " " + this.DispTmWise[num5];
				txb11.Margin = new Thickness(0.0, 0.0, 0.0, 2.0);
				border.Child = txb11;
				this.DashaGrid.Children.Add(border);
			}

			// A second thin rule goes under whichever end-date row was just added.
			GridSplitter gridSplitter = new GridSplitter();
			gridSplitter.Height = 0.5;
			gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
			gridSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
			gridSplitter.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(gridSplitter, num2);
			Grid.SetColumn(gridSplitter, 0);
			Grid.SetColumnSpan(gridSplitter, 2);
			this.DashaGrid.Children.Add(gridSplitter);

			// num3 walks the sub-periods from 1. The row font switches to TextSize23, with the
			// same -3 rule for other languages.
			num3 = 1;
			if (this.languageCode == 0 || this.languageCode == 11)
			{
				num = (int)this.fontScheme.TextSize23;
			}
			else
			{
				num = (int)(this.fontScheme.TextSize23 - 3.0);
			}
			// Odd slots 21 to 43 hold up to 12 lord indices. The lord at slot i pairs with the
			// date from slot i + 1: i = 21 uses DispDtWise[1], which came from slot 22.
			for (int i = 21; i <= 43; i += 2)
			{
				if (this.dashaLevel <= 3)
				{
					this.DashaGrid.RowDefinitions.Add(new RowDefinition());
					num2++;
					txb11 = new TextBlock();
					txb11.HorizontalAlignment = HorizontalAlignment.Left;
					txb11.VerticalAlignment = VerticalAlignment.Center;
					txb11.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					txb11.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
					txb11.FontSize = this.fontScheme.TextSize21;
					txb11.FontFamily = this.fontScheme.TextFamily21;
					border = new Border();
					border.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.GridMouseLeftButtonUp);
					border.Cursor = Cursors.Hand;
					border.Tag = num2 + 1;
					Grid.SetRow(border, num2);
					Grid.SetColumn(border, 0);
					// The lord name is left empty when the date is the zero placeholder or equals
					// the active birth date string, but the date cell is still drawn.
					// GlobalFunction.ActiveSet must be non-null here.
					if (!(this.DispDtWise[num3] == "00/00/0000") && !(this.DispDtWise[num3] == GlobalFunction.ActiveSet.DOB.DateToStr()))
					{
						// The index must fall inside the slots the name tables filled for this
						// system, or the text is null or out of range.
						txb11.Text = this.DashaLsWise[(int)this.DashaFillArray[i]];
					}
					else
					{
						txb11.Text = "";
					}
					border.Child = txb11;
					this.DashaGrid.Children.Add(border);

					txb11 = new TextBlock();
					txb11.HorizontalAlignment = HorizontalAlignment.Right;
					txb11.VerticalAlignment = VerticalAlignment.Center;
					txb11.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					txb11.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					txb11.FontSize = (double)num;
					txb11.FontFamily = this.fontScheme.TextFamily25;
					border = new Border();
					border.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.GridMouseLeftButtonUp);
					border.Cursor = Cursors.Hand;
					border.Tag = num2 + 1;
					Grid.SetRow(border, num2);
					Grid.SetColumn(border, 1);
					txb11.Text = this.DispDtWise[num3];
					border.Child = txb11;
					this.DashaGrid.Children.Add(border);
				}
				else
				{
					this.DashaGrid.RowDefinitions.Add(new RowDefinition());
					num2++;
					txb11 = new TextBlock();
					txb11.HorizontalAlignment = HorizontalAlignment.Left;
					txb11.VerticalAlignment = VerticalAlignment.Center;
					txb11.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					txb11.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
					txb11.FontSize = this.fontScheme.TextSize21;
					txb11.FontFamily = this.fontScheme.TextFamily21;
					border = new Border();
					border.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.GridMouseLeftButtonUp);
					border.Cursor = Cursors.Hand;
					border.Tag = num2 + 1;
					Grid.SetRow(border, num2);
					Grid.SetColumn(border, 0);
					if (!(this.DispDtWise[num3] == "00/00/0000") && !(this.DispDtWise[num3] == GlobalFunction.ActiveSet.DOB.DateToStr()))
					{
						txb11.Text = this.DashaLsWise[(int)this.DashaFillArray[i]];
					}
					else
					{
						txb11.Text = "";
					}
					border.Child = txb11;
					this.DashaGrid.Children.Add(border);

					txb11 = new TextBlock();
					txb11.HorizontalAlignment = HorizontalAlignment.Right;
					txb11.VerticalAlignment = VerticalAlignment.Center;
					txb11.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					txb11.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					txb11.FontSize = (double)num;
					txb11.FontFamily = this.fontScheme.TextFamily25;
					border = new Border();
					border.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.GridMouseLeftButtonUp);
					border.Cursor = Cursors.Hand;
					border.Tag = num2 + 1;
					Grid.SetRow(border, num2);
					Grid.SetColumn(border, 1);
					txb11.Text = this.DispDtWise[num3] + " " + this.DispTmWise[num3];
					border.Child = txb11;
					this.DashaGrid.Children.Add(border);
				}
				num3++;
				// The loop stops after TotN or num5 rows, whichever is smaller, and never after
				// more than 12. With TotN = 9 the rows are periods 1 to 9.
				if (num3 > this.TotN)
				{
					break;
				}
				if (num3 > num5)
				{
					break;
				}
			}
			// Draws one vertical line at the right edge of column 0 from row 3 down across num2 +
			// 1 rows. It then draws bottom lines under rows 3 to num2 - 1 that span both columns.
			// Both draw only when setTableF is true.
			int num6 = 1;
			this.setTable(ref this.DashaGrid, 3, num2 + 1, num6);
			this.setTableLE(ref this.DashaGrid, 3, num6 + 1, num2);
		}
		/// <summary>
		/// Turns a click into navigation. Tags 4 and up drill into that sub-period, tag 1 goes up a
		/// level, and tags 2 and 3 step to the previous or next set. After each change it
		/// recalculates, redraws, and writes the new state to the ancestor FrmShow, which must
		/// exist.
		/// </summary>
		private void GridMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			this.RowClicked = Convert.ToInt32(((Border)sender).Tag);
			FrmShow frmShow = ArrayHelpers.FindAncestor<FrmShow>(this);
			// When no chart is active, the form's LocalActiveSet is used for this click. ActiveSet
			// is set to null again at the end.
			if (GlobalFunction.ActiveSet == null)
			{
				GlobalFunction.ActiveSet = null;
				GlobalFunction.ActiveSet = frmShow.LocalActiveSet;
			}
			// Example: the third sub-period row is grid row 5 and has Tag 6, so RowClicked becomes
			// 3. At level 2, dashaLevel becomes 3 and CallDashaCalc receives period 3.
			if (this.RowClicked > 3)
			{
				this.RowClicked -= 3;
				// Level is capped at 5. A click at level 5 still recalculates with the chosen row
				// but stays at level 5.
				if (this.dashaLevel < 5)
				{
					this.dashaLevel += 1;
				}
				this.dash.CallDashaCalc(this.dashaLevel, this.dashaSystem, ref this.DashaFillArray, ref this.TotN, this.RowClicked);
				this.SetDashaDisplay();
			}
			else if (this.RowClicked == 1)
			{
				// Going up from level 1 is clamped back to 1, so the click only recalculates the
				// same level with RowClicked = 1.
				this.dashaLevel -= 1;
				if (this.dashaLevel < 1)
				{
					this.dashaLevel = 1;
				}
				this.RowClicked = 1;
				this.dash.CallDashaCalc(this.dashaLevel, this.dashaSystem, ref this.DashaFillArray, ref this.TotN, this.RowClicked);
				this.SetDashaDisplay();
			}
			else if (this.RowClicked == 2)
			{
				// Previous set (nextSet = -1) and next set (nextSet = 1) both reset calcSetting to 0, so
				// later calls to SetDashaArray use the nextSet-based calculation.
				this.nextSet = -1;
				this.calcSetting = 0;
				this.dash.CallDashaCalc(this.nextSet, this.dashaLevel, this.dashaSystem, ref this.DashaFillArray, ref this.TotN);
				this.SetDashaDisplay();
			}
			else if (this.RowClicked == 3)
			{
				this.nextSet = 1;
				this.calcSetting = 0;
				this.dash.CallDashaCalc(this.nextSet, this.dashaLevel, this.dashaSystem, ref this.DashaFillArray, ref this.TotN);
				this.SetDashaDisplay();
			}
			frmShow.DashaLevel = this.dashaLevel;
			frmShow.NextSet = this.nextSet;
			frmShow.settingType = this.calcSetting;
			GlobalFunction.ActiveSet = null;
		}
		/// <summary>
		/// Print version of SetDashaDisplay with the same row order. It uses plain TextBlocks with
		/// no Borders or click handlers, DefaultScheme colours, and the SetFontSize and
		/// SetFontSizeE sizes instead of the font scheme's.
		/// </summary>
		private void SetDashaDisplayForPrint()
		{
			this.DashaGrid.Children.Clear();
			this.DashaGrid.RowDefinitions.Clear();
            TextBlock txb11 = new TextBlock();
            int num = -1;
			int num2 = 0;
			for (int i = 20; i <= 44; i += 2)
			{
				this.FormatDateAndTime(this.DashaFillArray[i], out this.DispDtWise[num2], out this.DispTmWise[num2]);
				num2++;
			}
			if (this.dashaSystem == 7)
			{
				for (int i = 1; i <= 8; i++)
				{
					this.DashaLsWise[i] = this.yogini[i - 1];
					if (this.dashaLevel < 3)
					{
						this.DashaNameWise[i] = this.yoglsShrt[i - 1];
					}
					else
					{
						this.DashaNameWise[i] = this.yogini[i - 1];
					}
				}
			}
			else if (this.dashaSystem > 7 && this.dashaSystem < 10)
			{
				for (int i = 1; i <= 12; i++)
				{
					this.DashaLsWise[i] = this.yoglsnmNo[i - 1];
					if (this.dashaLevel < 3)
					{
						this.DashaNameWise[i] = this.yoglstNo[i - 1];
					}
					else
					{
						this.DashaNameWise[i] = this.yoglsnmNo[i - 1];
					}
				}
			}
			else
			{
				for (int i = 0; i <= 12; i++)
				{
					this.DashaLsWise[i] = this.planets3[i];
					if (this.dashaLevel < 3)
					{
						this.DashaNameWise[i] = this.planets[i];
					}
					else
					{
						this.DashaNameWise[i] = this.planets3[i];
					}
				}
			}
			// Names use localSetFontSize and numbers use localSetFontSizeE, with no language-based
			// size change.
			Run run;
			string text = "";
			if (this.dashaLevel == 1 && this.dashaSystem != 11)
			{
				int num3 = (int)this.DashaFillArray[14];
				text = this.DashaNameWise[num3];
				text += " ";
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily08,
                        Text = text,
                        FontSize = (double)this.localSetFontSize,
                        Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
                    };
                    txb11.Inlines.Add(run);
				text = this.DashaFillArray[6].ToString() + " ";
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily25,
                        Text = text,
                        FontSize = (double)this.localSetFontSizeE,
                        Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
                    };
                    txb11.Inlines.Add(run);
				text = this.tDasha[1] + " ";
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily08,
                        Text = text,
                        FontSize = (double)this.localSetFontSize,
                        Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
                    };
                    txb11.Inlines.Add(run);
				text = this.DashaFillArray[7].ToString() + " ";
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily25,
                        Text = text,
                        FontSize = (double)this.localSetFontSizeE,
                        Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
                    };
                    txb11.Inlines.Add(run);
				text = this.tDasha[2] + " ";
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily08,
                        Text = text,
                        FontSize = (double)this.localSetFontSize,
                        Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
                    };
                    txb11.Inlines.Add(run);
				text = this.DashaFillArray[8].ToString() + " ";
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily25,
                        Text = text,
                        FontSize = (double)this.localSetFontSizeE,
                        Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
                    };
                    txb11.Inlines.Add(run);
				text = this.tDasha[3];
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily08,
                        Text = text,
                        FontSize = (double)this.localSetFontSize,
                        Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
                    };
                    txb11.Inlines.Add(run);
			}
			else
			{
				text = this.Minus;
				byte level = this.dashaLevel;
				switch (level)
				{
				case 3:
					text = this.DashaNameWise[(int)this.DashaFillArray[15]] + this.Minus + this.DashaNameWise[(int)this.DashaFillArray[16]];
					break;
				case 4:
					text = string.Concat(new string[]
					{
						this.DashaNameWise[(int)this.DashaFillArray[15]],
						this.Minus,
						this.DashaNameWise[(int)this.DashaFillArray[16]],
						this.Minus,
						this.DashaNameWise[(int)this.DashaFillArray[17]]
					});
					break;
				case 5:
					text = string.Concat(new string[]
					{
						this.DashaNameWise[(int)this.DashaFillArray[15]],
						this.Minus,
						this.DashaNameWise[(int)this.DashaFillArray[16]],
						this.Minus,
						this.DashaNameWise[(int)this.DashaFillArray[17]],
						this.Minus,
						this.DashaNameWise[(int)this.DashaFillArray[18]]
					});
					break;
				default:
					text = this.DashaNameWise[(int)this.DashaFillArray[15]];
					break;
				}
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily08,
                        Text = text,
                        FontSize = (double)this.localSetFontSize,
                        Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
                    };
                    txb11.Inlines.Add(run);
			}

			this.DashaGrid.RowDefinitions.Add(new RowDefinition());
			num++;
			Grid.SetRow(txb11, num);
			Grid.SetColumn(txb11, 0);
			Grid.SetColumnSpan(txb11, 2);
			txb11.HorizontalAlignment = HorizontalAlignment.Center;
			txb11.VerticalAlignment = VerticalAlignment.Center;
			txb11.Margin = new Thickness(0.0, 0.0, 0.0, 2.0);
			this.DashaGrid.Children.Add(txb11);
			// Same end-index rule as on screen: 12 for system 8, 3 for system 11 above level 1,
			// otherwise TotN.
			int num4 = this.TotN;
			if (this.dashaSystem == 8)
			{
				num4 = 12;
			}
			else if (this.dashaSystem == 11 && this.dashaLevel > 1)
			{
				num4 = 3;
			}
			if (this.dashaLevel <= 3)
			{
				this.DashaGrid.RowDefinitions.Add(new RowDefinition());
				num++;
				txb11 = new TextBlock();
				txb11.FontSize = (double)this.localSetFontSizeE;
				txb11.FontFamily = this.fontScheme.TextFamily25;
				Grid.SetRow(txb11, num);
				Grid.SetColumn(txb11, 0);
				Grid.SetColumnSpan(txb11, 2);
				txb11.HorizontalAlignment = HorizontalAlignment.Center;
				txb11.VerticalAlignment = VerticalAlignment.Center;
				txb11.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				txb11.Text = this.DispDtWise[0];
				this.DashaGrid.Children.Add(txb11);

				this.DashaGrid.RowDefinitions.Add(new RowDefinition());
				num++;
				txb11 = new TextBlock();
				txb11.FontSize = (double)this.localSetFontSizeE;
				txb11.FontFamily = this.fontScheme.TextFamily25;
				Grid.SetRow(txb11, num);
				Grid.SetColumn(txb11, 0);
				Grid.SetColumnSpan(txb11, 2);
				txb11.HorizontalAlignment = HorizontalAlignment.Center;
				txb11.VerticalAlignment = VerticalAlignment.Center;
				txb11.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				txb11.Text = this.DispDtWise[num4];
				txb11.Margin = new Thickness(0.0, 0.0, 0.0, 2.0);
				this.DashaGrid.Children.Add(txb11);
			}
			else
			{
				this.DashaGrid.RowDefinitions.Add(new RowDefinition());
				num++;
				txb11 = new TextBlock();
				txb11.HorizontalAlignment = HorizontalAlignment.Center;
				txb11.VerticalAlignment = VerticalAlignment.Center;
				txb11.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				txb11.FontSize = (double)this.localSetFontSizeE;
				txb11.FontFamily = this.fontScheme.TextFamily25;
				Grid.SetRow(txb11, num);
				Grid.SetColumn(txb11, 0);
				Grid.SetColumnSpan(txb11, 2);
				txb11.Text = this.DispDtWise[0] + " " + this.DispTmWise[0];
				this.DashaGrid.Children.Add(txb11);

				this.DashaGrid.RowDefinitions.Add(new RowDefinition());
				num++;
				txb11 = new TextBlock();
				txb11.HorizontalAlignment = HorizontalAlignment.Center;
				txb11.VerticalAlignment = VerticalAlignment.Center;
				txb11.FontSize = (double)this.localSetFontSizeE;
				txb11.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				txb11.FontFamily = this.fontScheme.TextFamily25;
				Grid.SetRow(txb11, num);
				Grid.SetColumn(txb11, 0);
				Grid.SetColumnSpan(txb11, 2);
				txb11.Text = this.DispDtWise[num4] + " " + this.DispTmWise[num4];
				txb11.Margin = new Thickness(0.0, 0.0, 0.0, 2.0);
				this.DashaGrid.Children.Add(txb11);
			}
			num2 = 1;
			for (int i = 21; i <= 43; i += 2)
			{
				if (this.dashaLevel <= 3)
				{
					this.DashaGrid.RowDefinitions.Add(new RowDefinition());
					num++;
					txb11 = new TextBlock();
					txb11.HorizontalAlignment = HorizontalAlignment.Left;
					txb11.VerticalAlignment = VerticalAlignment.Center;
					txb11.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 2.0);
					txb11.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
					txb11.FontSize = (double)this.localSetFontSize;
					txb11.FontFamily = this.fontScheme.TextFamily03;
					Grid.SetRow(txb11, num);
					Grid.SetColumn(txb11, 0);
					// Unlike the screen version, the lord name is shown even when the date is the
					// zero placeholder or the birth date.
					txb11.Text = this.DashaLsWise[(int)this.DashaFillArray[i]];
					this.DashaGrid.Children.Add(txb11);

					txb11 = new TextBlock();
					txb11.HorizontalAlignment = HorizontalAlignment.Right;
					txb11.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 2.0);
					txb11.VerticalAlignment = VerticalAlignment.Center;
					txb11.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					txb11.FontSize = (double)this.localSetFontSizeE;
					txb11.FontFamily = this.fontScheme.TextFamily25;
					Grid.SetRow(txb11, num);
					Grid.SetColumn(txb11, 1);
					txb11.Text = this.DispDtWise[num2];
					this.DashaGrid.Children.Add(txb11);
				}
				else
				{
					this.DashaGrid.RowDefinitions.Add(new RowDefinition());
					num++;
					txb11 = new TextBlock();
					txb11.HorizontalAlignment = HorizontalAlignment.Left;
					txb11.VerticalAlignment = VerticalAlignment.Center;
					txb11.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 2.0);
					txb11.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
					txb11.FontSize = (double)this.localSetFontSize;
					txb11.FontFamily = this.fontScheme.TextFamily03;
					Grid.SetRow(txb11, num);
					Grid.SetColumn(txb11, 0);
					txb11.Text = this.DashaLsWise[(int)this.DashaFillArray[i]];
					this.DashaGrid.Children.Add(txb11);

					txb11 = new TextBlock();
					txb11.HorizontalAlignment = HorizontalAlignment.Right;
					txb11.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 2.0);
					txb11.VerticalAlignment = VerticalAlignment.Center;
					txb11.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					txb11.FontSize = (double)this.localSetFontSizeE;
					txb11.FontFamily = this.fontScheme.TextFamily25;
					Grid.SetRow(txb11, num);
					Grid.SetColumn(txb11, 1);
					txb11.Text = this.DispDtWise[num2] + " " + this.DispTmWise[num2];
					this.DashaGrid.Children.Add(txb11);
				}
				num2++;
				if (num2 > this.TotN)
				{
					break;
				}
				if (num2 > num4)
				{
					break;
				}
			}
			// Adds thin horizontal rules in row 0 (header) and row 2 (end date).
			int[] array = new int[]
			{
				0,
				2
			};
			for (int i = 0; i < 2; i++)
			{
                Border border = new Border();
                border.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.5);
                border.CornerRadius = new CornerRadius(3.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, array[i]);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 2);
                this.DashaGrid.Children.Add(border);
			}

			// Same grid lines as the screen version, drawn with DefaultScheme colours, and only
			// when setTableF is true.
			int num5 = 1;
			this.setTable1(ref this.DashaGrid, 3, num + 1, num5);
			this.setTableLE1(ref this.DashaGrid, 3, num5 + 1, num);
		}
		/// <summary>
		/// Name-text size for the print layout, read only by SetDashaDisplayForPrint.
		/// </summary>
		public int SetFontSize
		{
			get
			{
				return this.localSetFontSize;
			}
			set
			{
				this.localSetFontSize = value;
			}
		}
		/// <summary>
		/// Number and date size for the print layout.
		/// </summary>
		public int SetFontSizeE
		{
			get
			{
				return this.localSetFontSizeE;
			}
			set
			{
				this.localSetFontSizeE = value;
			}
		}
		public double SetMLeft
		{
			get
			{
				return this.marginLeft;
			}
			set
			{
				this.marginLeft = value;
			}
		}
		public double SetMRight
		{
			get
			{
				return this.marginRight;
			}
			set
			{
				this.marginRight = value;
			}
		}
		/// <summary>
		/// Switching grid lines on widens the cell margins to 3, and switching them off sets 2. The
		/// change shows at the next redraw.
		/// </summary>
		public bool setTableFlag
		{
			get
			{
				return this.setTableF;
			}
			set
			{
				this.setTableF = value;
				if (this.setTableF)
				{
					this.marginLeft = 3.0;
					this.marginRight = 3.0;
					return;
				}
				this.marginLeft = 2.0;
				this.marginRight = 2.0;
			}
		}
		/// <summary>
		/// Sets the same grid-line flag as setTableFlag but leaves the margins as they are.
		/// </summary>
		public bool setTableFlagForPrint
		{
			get
			{
				return this.setTableF;
			}
			set
			{
				this.setTableF = value;
			}
		}
		/// <summary>
		/// Parameter roles follow the code: cl is the first row, rx the row span, and colx the
		/// number of columns that get a right-edge line, counted from column 0.
		/// </summary>
		private void setTable(ref Grid grdTest, int cl, int rx, int colx)
		{
			if (!this.setTableF)
			{
				return;
			}
			for (int i = 0; i < colx; i++)
			{
				Border border = new Border();
				border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
				border.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
				border.HorizontalAlignment = HorizontalAlignment.Right;
				border.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(border, cl);
				Grid.SetColumn(border, i);
				Grid.SetRowSpan(border, rx);
				grdTest.Children.Add(border);
			}
		}
		/// <summary>
		/// Here cl is the first row and colx the row where drawing stops, which is excluded. rx is
		/// the number of columns each bottom line spans. If colx is 3 or less, nothing is drawn.
		/// </summary>
		private void setTableLE(ref Grid grdTest, int cl, int rx, int colx)
		{
			if (!this.setTableF)
			{
				return;
			}
			for (int i = cl; i < colx; i++)
			{
				Border border = new Border();
				border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
				border.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
				border.HorizontalAlignment = HorizontalAlignment.Stretch;
				border.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(border, i);
				Grid.SetColumn(border, 0);
				Grid.SetColumnSpan(border, rx);
				grdTest.Children.Add(border);
			}
		}
		/// <summary>
		/// Same as setTable but coloured from DefaultScheme for printing.
		/// </summary>
		private void setTable1(ref Grid grdTest, int cl, int rx, int colx)
		{
			if (!this.setTableF)
			{
				return;
			}
			for (int i = 0; i < colx; i++)
			{
				Border border = new Border();
				border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor33);
				border.HorizontalAlignment = HorizontalAlignment.Right;
				border.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(border, cl);
				Grid.SetColumn(border, i);
				Grid.SetRowSpan(border, rx);
				grdTest.Children.Add(border);
			}
		}
		/// <summary>
		/// Same as setTableLE but coloured from DefaultScheme for printing.
		/// </summary>
		private void setTableLE1(ref Grid grdTest, int cl, int rx, int colx)
		{
			if (!this.setTableF)
			{
				return;
			}
			for (int i = cl; i < colx; i++)
			{
				Border border = new Border();
				border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor33);
				border.HorizontalAlignment = HorizontalAlignment.Stretch;
				border.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(border, i);
				Grid.SetColumn(border, 0);
				Grid.SetColumnSpan(border, rx);
				grdTest.Children.Add(border);
			}
		}
		/// <summary>
		/// Returns the level-1 balance text for the given language, level and system, or an empty
		/// string for other levels or system 11. It overwrites this control's language, level,
		/// system, tables and DashaFillArray, so a later redraw uses these values.
		/// </summary>
		public string GetBalanceOfDashaStr(byte pLangCode, byte pDashaLevel, int pDashaName)
		{
			string result = "";
			this.languageCode = pLangCode;
			this.ApplyLocalLanguage();
            this.dashaLevel = pDashaLevel;
            this.dashaSystem = pDashaName;
			// Uses the calcSetting 1 overload with nextSet 0.
			this.dash.CallDashaCalc(1, 0, this.dashaLevel, this.dashaSystem, ref this.DashaFillArray, ref this.TotN);
			string[] array = this.tDasha;
			int num = 0;
			for (int i = 20; i <= 44; i += 2)
			{
				this.FormatDateAndTime(this.DashaFillArray[i], out this.DispDtWise[num], out this.DispTmWise[num]);
				num++;
			}
			// Only the long name tables are loaded here, whatever the level.
			if (this.dashaSystem == 7)
			{
				for (int i = 1; i <= 8; i++)
				{
					this.DashaNameWise[i] = this.yogini[i - 1];
				}
			}
			else if (this.dashaSystem > 7 && this.dashaSystem < 10)
			{
				for (int i = 1; i <= 12; i++)
				{
					this.DashaNameWise[i] = this.yoglsnmNo[i - 1];
				}
			}
			else
			{
				for (int i = 0; i <= 12; i++)
				{
					this.DashaNameWise[i] = this.planets3[i];
				}
			}
			new Run();
			string text = "";
			if (this.dashaLevel == 1 && this.dashaSystem != 11)
			{
				int num2 = (int)this.DashaFillArray[14];
				text = this.DashaNameWise[num2];
				text += " ";
				// The string matches the screen header: name, slot 6, tDasha[1], slot 7,
				// tDasha[2], slot 8, tDasha[3], separated by spaces.
				text = text + this.DashaFillArray[6].ToString() + " ";
				text = text + array[1] + " ";
				text = text + this.DashaFillArray[7].ToString() + " ";
				text = text + array[2] + " ";
				text = text + this.DashaFillArray[8].ToString() + " ";
				text += array[3];
			}
			result = text;
			return result;
		}
		/// <summary>
		/// Builds the same balance line as styled runs and appends them to tx without clearing what
		/// tx already holds. It returns the same tx. Nothing is added for levels other than 1 or
		/// for system 11.
		/// </summary>
		public TextBlock GetBalanceOfDashaStr(byte pLangCode, byte pDashaLevel, int pDashaName, ref TextBlock tx, int fnt, int fntE)
		{
			this.languageCode = pLangCode;
			this.ApplyLocalLanguage();
            this.dashaLevel = pDashaLevel;
            this.dashaSystem = pDashaName;
			this.dash.CallDashaCalc(1, 0, this.dashaLevel, this.dashaSystem, ref this.DashaFillArray, ref this.TotN);
			string[] array = this.tDasha;
			int num = 0;
			for (int i = 20; i <= 44; i += 2)
			{
				this.FormatDateAndTime(this.DashaFillArray[i], out this.DispDtWise[num], out this.DispTmWise[num]);
				num++;
			}
			if (this.dashaSystem == 7)
			{
				for (int i = 1; i <= 8; i++)
				{
					this.DashaNameWise[i] = this.yogini[i - 1];
				}
			}
			else if (this.dashaSystem > 7 && this.dashaSystem < 10)
			{
				for (int i = 1; i <= 12; i++)
				{
					this.DashaNameWise[i] = this.yoglsnmNo[i - 1];
				}
			}
			else
			{
				for (int i = 0; i <= 12; i++)
				{
					this.DashaNameWise[i] = this.planets3[i];
				}
			}
			Run run = new Run();
			string text = "";
			if (this.dashaLevel == 1 && this.dashaSystem != 11)
			{
				int num2 = (int)this.DashaFillArray[14];
				text = this.DashaNameWise[num2];
				text += " ";
                    // Names and labels use TextFamily23 at size fnt, and numbers use TextFamily25
                    // at size fntE, all in DefaultScheme ThemeColor10.
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily23,
                        Text = text,
                        FontSize = (double)fnt,
                        Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
                    };
                    tx.Inlines.Add(run);
				text = this.DashaFillArray[6].ToString() + " ";
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily25,
                        Text = text,
                        FontSize = (double)fntE,
                        Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
                    };
                    tx.Inlines.Add(run);
				text = array[1] + " ";
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily23,
                        Text = text,
                        FontSize = (double)fnt,
                        Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
                    };
                    tx.Inlines.Add(run);
				text = this.DashaFillArray[7].ToString() + " ";
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily25,
                        Text = text,
                        FontSize = (double)fntE,
                        Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
                    };
                    tx.Inlines.Add(run);
				text = array[2] + " ";
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily23,
                        Text = text,
                        FontSize = (double)fnt,
                        Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
                    };
                    tx.Inlines.Add(run);
				text = this.DashaFillArray[8].ToString() + " ";
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily25,
                        Text = text,
                        FontSize = (double)fntE,
                        Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
                    };
                    tx.Inlines.Add(run);
				text = array[3];
                    run = new Run
                    {
                        FontFamily = this.fontScheme.TextFamily23,
                        Text = text,
                        FontSize = (double)fnt,
                        Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10)
                    };
                    tx.Inlines.Add(run);
			}
			return tx;
		}
        /// <summary>
        /// Calculates level 1 of system 0 and returns the lord index from slot 14. Slots 6, 7 and 8
        /// are truncated to int and returned as pYear, pMonth and pDay. It also leaves dashaLevel
        /// at 1 and dashaSystem at 0 on this control.
        /// </summary>
        public void GetBalanceOfDashaStr(out int pDay, out int pMonth, out int pYear, out int pPlnNo)
        {
            int day = 0;
            int num3 = 0;
            int year = 0;
            int num5 = 0;
            this.dashaLevel = 1;
            this.dashaSystem = 0;
            this.dash.CallDashaCalc(1, 0, this.dashaLevel, this.dashaSystem, ref this.DashaFillArray, ref this.TotN);
            if (this.dashaLevel == 1)
            {
                if (this.dashaSystem != 11)
                {
                    num5 = (int)this.DashaFillArray[14];
                    year = (int)this.DashaFillArray[6];
                    num3 = (int)this.DashaFillArray[7];
                    day = (int)this.DashaFillArray[8];
                }
            }
            pPlnNo = num5;
            pYear = year;
            pMonth = num3;
            pDay = day;
        }
        /// <summary>
        /// Like the string GetBalanceOfDashaStr, but the three numbers come from
        /// GetBhayatBhabhogBalanceDasha, called with the active birth date and slot 6.
        /// GlobalFunction.ActiveSet must be non-null.
        /// </summary>
        public string GetBhayatBhabhogBalanceOfDashaStr(byte pLangCode, byte pDashaLevel, int pDashaName)
        {
            string result = "";
            this.languageCode = pLangCode;
            this.ApplyLocalLanguage();
            this.dashaLevel = pDashaLevel;
            this.dashaSystem = pDashaName;
            this.dash.CallDashaCalc(1, 0, this.dashaLevel, this.dashaSystem, ref this.DashaFillArray, ref this.TotN);
            string[] array = this.tDasha;
            int num = 0;
            for (int i = 20; i <= 44; i += 2)
            {
                this.FormatDateAndTime(this.DashaFillArray[i], out this.DispDtWise[num], out this.DispTmWise[num]);
                num++;
            }
            if (this.dashaSystem == 7)
            {
                for (int i = 1; i <= 8; i++)
                {
                    this.DashaNameWise[i] = this.yogini[i - 1];
                }
            }
            else if (this.dashaSystem > 7 && this.dashaSystem < 10)
            {
                for (int i = 1; i <= 12; i++)
                {
                    this.DashaNameWise[i] = this.yoglsnmNo[i - 1];
                }
            }
            else
            {
                for (int i = 0; i <= 12; i++)
                {
                    this.DashaNameWise[i] = this.planets3[i];
                }
            }
            new Run();
            double[] array2 = this.dash.GetBhayatBhabhogBalanceDasha(GlobalFunction.ActiveSet.DOB, this.DashaFillArray[6]);
            string text = "";
            if (this.dashaLevel == 1 && this.dashaSystem != 11)
            {
                int num2 = (int)this.DashaFillArray[14];
                text = this.DashaNameWise[num2];
                text += " ";
                text = text + array2[0].ToString() + " ";
                text = text + array[1] + " ";
                text = text + array2[1].ToString() + " ";
                text = text + array[2] + " ";
                text = text + array2[2].ToString() + " ";
                text += array[3];
            }
            result = text;
            return result;

        }

        /// <summary>
        /// Calculates level 2 and returns the name of the lord in slot 15. It reads the short
        /// tables, as the display does below level 3, except for system 7, which reads yogini.
        /// </summary>
        public string GetCurrentDashaStr(byte pLangCode, int pDashaName)
        {
            string result = "";
            this.languageCode = pLangCode;
            this.ApplyLocalLanguage();
            this.dashaLevel = 2;
            this.dashaSystem = pDashaName;
            this.dash.CallDashaCalc(1, 0, this.dashaLevel, this.dashaSystem, ref this.DashaFillArray, ref this.TotN);
            int num = 0;
            for (int i = 20; i <= 44; i += 2)
            {
                this.FormatDateAndTime(this.DashaFillArray[i], out this.DispDtWise[num], out this.DispTmWise[num]);
                num++;
            }
            if (this.dashaSystem == 7)
            {
                for (int i = 1; i <= 8; i++)
                {
                    this.DashaNameWise[i] = this.yogini[i - 1];
                }
            }
            else if (this.dashaSystem > 7 && this.dashaSystem < 10)
            {
                for (int i = 1; i <= 12; i++)
                {
                    this.DashaNameWise[i] = this.yoglstNo[i - 1];
                }
            }
            else
            {
                for (int i = 0; i <= 12; i++)
                {
                    this.DashaNameWise[i] = this.planets[i];
                }
            }
            string text = "";
            text = this.DashaNameWise[(int)this.DashaFillArray[15]];
            result = text;
            return result;
        }

		/// <summary>
		/// Assigning this recalculates and redraws at once, so level, set, calcSetting, date and
		/// language should be set first.
		/// </summary>
		public int SetDashaName
		{
			get
			{
				return this.dashaSystem;
			}
			set
			{
				this.dashaSystem = value;
				this.SetDashaArray();
			}
		}
		/// <summary>
		/// Assigning this recalculates and redraws the print layout.
		/// </summary>
		public int SetDashaNameForPrint
		{
			get
			{
				return this.dashaSystem;
			}
			set
			{
				this.dashaSystem = value;
				this.SetDashaArrayForPrint();
			}
		}
		/// <summary>
		/// Reloads the resource manager, font scheme and every name table. Nothing is redrawn until
		/// the next SetDashaArray.
		/// </summary>
		public byte SetLocalLanguage
		{
			get
			{
				return this.languageCode;
			}
			set
			{
				this.languageCode = value;
				this.ApplyLocalLanguage();
			}
		}
		/// <summary>
		/// -1 means the previous set and 1 the next. The value is used only when calcSetting is 0.
		/// </summary>
		public sbyte SetNextSet
		{
			get
			{
				return this.nextSet;
			}
			set
			{
				this.nextSet = value;
			}
		}
		/// <summary>
		/// Stores the level only. Values above 5 fall to the default header case and show dates
		/// with times.
		/// </summary>
		public byte SetDashaLevel
		{
			get
			{
				return this.dashaLevel;
			}
            set
            {
                this.dashaLevel = value;
            }
		}
		/// <summary>
		/// 0 uses nextSet, 1 passes calcSetting with nextSet, 2 adds SetDashaDate, and other values
		/// use only level and system.
		/// </summary>
		public short SetCalcSetting
		{
			set
			{
				this.calcSetting = value;
			}
		}
		public byte SetLanguageChange
		{
			get
			{
				return this.changeLanguageParent;
			}
			set
			{
				this.changeLanguageParent = value;
			}
		}
		/// <summary>
		/// Also writes the value to GlobalFunction.gPackageType, so it affects state shared outside
		/// this control.
		/// </summary>
		public byte SetLocalPackage
		{
			set
			{
				this.localPackageType = value;
				GlobalFunction.gPackageType = this.localPackageType;
			}
		}
        /// <summary>
        /// Each table is split from one resource string by ExpandTemplateSegments. Minus keeps only
        /// the first segment.
        /// </summary>
        public void SetLocalVariables()
        {
            this.planets = GlobalState.ExpandTemplateSegments(this.rm.GetString("AstroPlanetNm"), ref this.rm);
            this.planets3 = GlobalState.ExpandTemplateSegments(this.rm.GetString("AstroPlanetNm3"), ref this.rm);
            this.planets2 = GlobalState.ExpandTemplateSegments(this.rm.GetString("AstroPlanetNm2"), ref this.rm);
            this.yoglsnmNo = GlobalState.ExpandTemplateSegments(this.rm.GetString("AstroRasiNm3"), ref this.rm);
            this.yoglstNo = GlobalState.ExpandTemplateSegments(this.rm.GetString("AstroRasiNm"), ref this.rm);
            this.yogini = GlobalState.ExpandTemplateSegments(this.rm.GetString("AstroYoginiNm"), ref this.rm);
            this.yoglsShrt = GlobalState.ExpandTemplateSegments(this.rm.GetString("AstroYoginiNm1"), ref this.rm);
            this.tDasha = GlobalState.ExpandTemplateSegments(this.rm.GetString("tDasha"), ref this.rm);
            this.Minus = GlobalState.ExpandTemplateSegments(this.rm.GetString("Minus"), ref this.rm)[0];
        }
        /// <summary>
        /// The order matters: the resource manager for languageCode must exist before the font scheme and
        /// the name tables are built from it.
        /// </summary>
        private void ApplyLocalLanguage()
        {
            this.rm = GlobalState.SetLanguageByIndex(this.languageCode);
            this.fontScheme = GlobalState.BuildControlFontScheme();
            this.SetLocalVariables();
        }
		private DallaRa.Dashas dash;
		private short calcSetting;
		private DallaRa.DtType dashaDate;
		/// <summary>
		/// Filled by CallDashaCalc. Slots 6 to 8 hold the balance numbers, 14 the level-1 lord, and
		/// 15 to 18 the lords along the current level chain. Odd slots 21 to 43 hold sub-period
		/// lords and even slots 20 to 44 hold boundary dates.
		/// </summary>
		public double[] DashaFillArray;
		private sbyte nextSet;
        private int dashaSystem; 
		/// <summary>
		/// Number of sub-periods CallDashaCalc reported. It limits how many rows are drawn.
		/// </summary>
		public int TotN;
		/// <summary>
		/// 1-based sub-period number after a drill-down click. After an up-level click it holds 1,
		/// and after a set click it holds the raw tag.
		/// </summary>
		public int RowClicked;
		private bool setTableF;
		private double marginLeft;
		private double marginRight;
		private byte localPackageType;
		private string[] planets;
		private string[] planets3;
		private string[] planets2;
		private string[] yoglsnmNo;
		private string[] yoglstNo;
		private string[] yogini;
		private string[] yoglsShrt;
		private string[] tDasha;
		/// <summary>
		/// Indexed by lord number. Only the slots the current system fills are refreshed on each
		/// draw, and the rest keep older text.
		/// </summary>
		string[] DashaNameWise = new string[13];
		string[] DashaLsWise = new string[13];
		/// <summary>
		/// DispDtWise and DispTmWise hold the 13 boundary dates and times in the order of the even
		/// DashaFillArray slots.
		/// </summary>
		string[] DispDtWise = new string[13];
		string[] DispTmWise = new string[13];
		private string Minus;
		/// <summary>
		/// Starts at level 2 until a caller or a click changes it.
		/// </summary>
		private byte dashaLevel = 2;
		private int localSetFontSize = 12;
		private int localSetFontSizeE = 12;

        private byte languageCode;
        private byte changeLanguageParent;
        private ThemePalette fontScheme;
        private ResourceManager rm;

		/// <summary>
		/// Plain holder for two strings, set and read through method pairs.
		/// </summary>
		public sealed class DashaTextPair
		{
            private string firstText;
            private string secondText;
			public string GetFirstText()
			{
                return this.firstText;
			}
			public void SetFirstText(string value)
			{
                this.firstText = value;
			}
			public string GetSecondText()
			{
                return this.secondText;
			}
			public void SetSecondText(string value)
			{
                this.secondText = value;
			}
		}
		/// <summary>
		/// Plain holder for one label string.
		/// </summary>
		public sealed class DashaLabelHolder
		{
            private string label;
			public string GetLabel()
			{
                return this.label;
			}
			public void SetLabel(string value)
			{
                this.label = value;
			}
		}
	}
}
