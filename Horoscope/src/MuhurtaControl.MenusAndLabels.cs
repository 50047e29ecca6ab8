using System;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using DallaRa;
namespace Horoscope
{
public sealed partial class MuhurtaControl : System.Windows.Controls.UserControl
{
	private void AppendPlanetRuns(DallaRa._VivahArray vivah, ref TextBlock textBlock, System.Windows.Media.Color color)
	{
		string text = "";
		if (Category == 0 || Category == 11)
		{
			CellFontSize = (int)fontSettings.TextSize23;
		}
		else
		{
			CellFontSize = (int)(fontSettings.TextSize23 - 3d);
		}
		text = vivah.RekhaTotal.ToString();
		text = text + "-" + vivah.Rekhaye[0].ToString();
		Run run = new Run();
		run.FontFamily = fontSettings.TextFamily25;
		run.Text = text;
		run.FontSize = (double)CellFontSize;
		run.Foreground = new System.Windows.Media.SolidColorBrush(color);
		textBlock.Inlines.Add(run);
		int[] firstDigit = new int[] { 1, 3, 4, 5 };
		int[] lastDigit = new int[] { 3, 4, 5, 10 };
		for (int group = 0; group < 4; group++)
		{
			for (int slot = group * 3; slot < group * 3 + 3; slot++)
			{
				if (vivah.RekhaPlanet[slot] > 0)
				{
					text = planetNames[(int)vivah.RekhaPlanet[slot]];
					run = new Run();
					run.FontFamily = fontSettings.TextFamily23;
					run.Text = text;
					run.FontSize = fontSettings.TextSize23;
					run.Foreground = new System.Windows.Media.SolidColorBrush(color);
					textBlock.Inlines.Add(run);
				}
			}
			text = "";
			for (int digit = firstDigit[group]; digit < lastDigit[group]; digit++)
			{
				text += vivah.Rekhaye[digit].ToString();
			}
			run = new Run();
			run.FontFamily = fontSettings.TextFamily25;
			run.Text = text;
			run.FontSize = (double)CellFontSize;
			run.Foreground = new System.Windows.Media.SolidColorBrush(color);
			textBlock.Inlines.Add(run);
		}
	}

	private string JoinDaanPlanets(DallaRa._AfterLagnaShudhi shudhi)
	{
		string result = "";
		for (int i = 0; i < 5; i++)
		{
			if (shudhi.DaanPlanet[i] > 0)
			{
				result = result + planetNames[(int)shudhi.DaanPlanet[i]] + Separator;
			}
		}
		if (result != "")
		{
			return result.Substring(0, result.Length - 1);
		}
		return result;
	}

	private System.Windows.Media.Color GetStatusColor(byte b)
	{
		switch (b)
		{
			case 1:
				return System.Windows.Media.Color.FromRgb(240, 0, 0);
			case 2:
				return System.Windows.Media.Color.FromRgb(255, 120, 0);
			case 3:
				return System.Windows.Media.Colors.Green;
			case 4:
				return System.Windows.Media.Colors.Blue;
			default:
				return System.Windows.Media.Colors.Black;
		}
	}

	private string GetMuhuratLabel(byte b)
	{
		string result;
		if (b != 1)
		{
			result = "";
		}
		else
		{
			result = GlobalState.ExpandTemplateSegments(resources.GetString("MuhuratTmStr"), ref resources)[6];
		}
		return result;
	}

	private void OnCycleClick(object sender, System.Windows.RoutedEventArgs e)
	{
		if (cycleState == 0)
		{
			cycleState = 1;
		}
		else if (cycleState == 1)
		{
			cycleState = 2;
		}
		else
		{
			cycleState = 0;
		}
		FrmMuhurat frmMuhurat = (FrmMuhurat)(((ScrollViewer)(((Viewbox)(((Grid)base.Parent).Parent)).Parent)).Parent);
		frmMuhurat.SetDateMode(cycleState);
	}

	private void OnNextClick(object sender, RoutedEventArgs e)
	{
		Mouse.OverrideCursor = Cursors.Wait;
		if (viewMode == 1 || viewMode == 2)
		{
			dayIndex++;
			if (dayIndex >= MuhurtaTable.Rows.Count)
			{
				dayIndex = MuhurtaTable.Rows.Count - 1;
			}
			selectedTimeIndex = 0;
		}
		else if (viewMode == 6)
		{
			MuhurtaIndex++;
			if (MuhurtaIndex >= muhurtaProcess.MuhurtaArray.Count)
			{
				MuhurtaIndex = muhurtaProcess.MuhurtaArray.Count - 1;
			}
		}
		else if (viewMode == 3)
		{
			selectedTimeIndex++;
			if (selectedTimeIndex >= hourTable.Rows.Count)
			{
				selectedTimeIndex = hourTable.Rows.Count - 1;
			}
		}
		else if (viewMode == 7)
		{
			detailEntryIndex++;
			if (detailEntryIndex >= muhurtaProcess.Alf.Count)
			{
				detailEntryIndex = muhurtaProcess.Alf.Count - 1;
			}
		}
		else if (viewMode == 4 && pageStartRow + 15 < MuhurtaTable.Rows.Count)
		{
			pageStartRow += 15;
		}
		FrmMuhurat frmMuhurat = ArrayHelpers.FindAncestor<FrmMuhurat>(this);
		if (viewMode == 1 || viewMode == 2 || viewMode == 3)
		{
			FrmMuhurat.SetMuhurtaMode(viewMode);
			frmMuhurat.SetTimeIndex(dayIndex, selectedTimeIndex);
		}
		else
		{
			RefreshWithActiveSet();
		}
		Mouse.OverrideCursor = null;
	}

	private void ClearContextMenu(ref ContextMenu oPopupMenu)
	{
	}

	private void BuildMenuForMode(byte bVal, ref MenuItem menu)
	{
		if (bVal == 0)
		{
			BuildCategoryItems(ref menu);
			return;
		}
		BuildPlaceItems(ref menu);
	}

	private void BuildCategoryItems(ref MenuItem menu)
	{
		menu.Items.Clear();
		for (int i = 0; i < categoryNames.Length; i++)
		{
			MenuItem obj = new MenuItem();
			obj.Header = categoryNames[i];
			obj.Tag = GlobalState.InstalledLanguageCodes[i];
			obj.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
			obj.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
			obj.Click += delegate(object sender, RoutedEventArgs e)
			{
				if (Category != Convert.ToByte(((MenuItem)sender).Tag))
				{
					Category = Convert.ToByte(((MenuItem)sender).Tag);
					apxe = 1;
					ReloadLanguage();
					RefreshDisplay();
				}
			};
			menu.Items.Add((object)obj);
			menu.FontFamily = fontSettings.TextFamily15;
			menu.FontSize = fontSettings.TextSize15;
		}
	}

	private void BuildPlaceItems(ref MenuItem menu)
	{
		menu.Items.Clear();
		for (int i = 0; i < placeNames.Length; i++)
		{
			MenuItem obj = new MenuItem();
			obj.Header = placeNames[i];
			obj.Tag = i;
			obj.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
			obj.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
			BuildOptionItems(ref obj);
			obj.PreviewMouseLeftButtonUp += OnPlaceItemPreview;
			menu.Items.Add((object)obj);
			menu.FontFamily = fontSettings.TextFamily15;
			menu.FontSize = fontSettings.TextSize15;
		}
	}

	private void BuildOptionItems(ref MenuItem menu)
	{
		menu.Items.Clear();
		for (int i = 0; i < 2; i++)
		{
			MenuItem obj = new MenuItem();
			obj.Header = optionNames[i];
			obj.Tag = i;
			obj.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
			obj.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
			obj.PreviewMouseLeftButtonUp += OnOptionSelected;
			menu.Items.Add((object)obj);
			menu.FontFamily = fontSettings.TextFamily15;
			menu.FontSize = fontSettings.TextSize15;
		}
	}

	private void OnPlaceItemPreview(object sender, MouseButtonEventArgs e)
	{
		selectedItemIndex = Convert.ToInt32(((MenuItem)sender).Tag);
	}

	private void OnOptionSelected(object sender, MouseButtonEventArgs e)
	{
		detailSetting = Convert.ToInt32(((MenuItem)sender).Tag);
		RefreshDisplay();
	}

	private void OnToggleClick(object sender, RoutedEventArgs e)
	{
		if (spareFlag == 0)
		{
			spareFlag++;
			muhuratButton.Content = buttonLabels[10];
		}
		else
		{
			spareFlag = 0;
			muhuratButton.Content = buttonLabels[9];
		}
		RefreshWithActiveSet();
	}


    // Handlers that the decompiled Connect wired inline
        private void leftButton_Click(object sender, RoutedEventArgs e)
        {
        					System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
        					if (viewMode == 1 || viewMode == 2)
        					{
        						dayIndex--;
        						if (dayIndex < 0)
        						{
        							dayIndex = 0;
        						}
        						selectedTimeIndex = 0;
        					}
        					else if (viewMode == 6)
        					{
        						MuhurtaIndex--;
        						if (MuhurtaIndex <= 0)
        						{
        							MuhurtaIndex = 1;
        						}
        					}
        					else if (viewMode == 3)
        					{
        						selectedTimeIndex--;
        						if (selectedTimeIndex < 0)
        						{
        							selectedTimeIndex = 0;
        						}
        					}
        					else if (viewMode == 7)
        					{
        						detailEntryIndex--;
        						if (detailEntryIndex <= 0)
        						{
        							detailEntryIndex = 1;
        						}
        					}
        					else if (viewMode == 4)
        					{
        						if (pageStartRow - 15 < 0)
        						{
        							pageStartRow = 0;
        						}
        						else
        						{
        							pageStartRow -= 15;
        						}
        					}
        					FrmMuhurat frmMuhurat = ArrayHelpers.FindAncestor<FrmMuhurat>(this);
        					if (viewMode == 1 || viewMode == 2 || viewMode == 3)
        					{
        						FrmMuhurat.SetMuhurtaMode(viewMode);
        						frmMuhurat.SetTimeIndex(dayIndex, selectedTimeIndex);
        					}
        					else
        					{
        						RefreshWithActiveSet();
        					}
        					System.Windows.Input.Mouse.OverrideCursor = null;
        				}
    }
}
