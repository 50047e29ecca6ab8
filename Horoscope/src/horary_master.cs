/*
 * Provides a WPF screen for editing horary questions: a category list and a question list, where
 * each question carries an ordered list of houses and planets. LoadData rebuilds the shared static
 * QuestionTable, applies the language strings, separator, planet names and fonts, then fills
 * category, question and house/planet in that order, because each step reads the selection the
 * step before it set. The isFilling flag stops the combo selection handlers from starting a second
 * fill while a fill is running. Moving items between the paired "all" and "selected" list boxes
 * rewrites HouseText and PlanetText through UpdateHousePlanet. Save and Delete send those texts to
 * DallaRa.GlobalFunction.SaveDataToHoraryMaster. OK and Print copy the current selection into
 * LeoPrintingOpt statics, which FillCategory and FillQuestion read back on the next load to
 * restore that selection.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Horoscope
{
	public partial class Horary_Master : System.Windows.Controls.UserControl
{
	/// <summary>
	/// Category captions filled by reference in FillCategory; position i matches CategoryCombo
	/// index i, and SetHoraryDetailsForPrintVariables reads the caption by the combo's
	/// SelectedIndex.
	/// </summary>
	private System.Collections.ArrayList categoryNames = new System.Collections.ArrayList();

	/// <summary>
	/// Chooses the resource language and is passed to every data call; it must be set before
	/// LoadData, and codes 0 and 11 get the smaller font sizes in ChangeLanguage.
	/// </summary>
	public byte LanguageCode;

	/// <summary>
	/// Holds 1 to 12 once SetLanguageChanges has run; btnLeftHouse_Click rebuilds the available
	/// house list as this set minus the selected houses.
	/// </summary>
	private int[] allHouseNumbers;

	/// <summary>
	/// Full localized planet list from the "AstroPlanetNm" resource; GetPlanetNum turns a displayed
	/// name into its position in this array, and that position is what gets stored.
	/// </summary>
	private string[] allPlanetNames;

	/// <summary>
	/// Starting value only; ChangeLanguage replaces it with 12 or 18 before any font is applied.
	/// </summary>
	private int controlFontSize = 20;

	/// <summary>
	/// Used only for the two house list boxes, set after the grid font pass; ChangeLanguage sets it
	/// to 12 or 14.
	/// </summary>
	private int listFontSize = 12;

	/// <summary>
	/// The first ten entries of allPlanetNames, the only planets offered for selection;
	/// GetPlanetName uses a stored number as an index into this array, so a stored number outside 0
	/// to 9 cannot be shown.
	/// </summary>
	private string[] selectablePlanetNames;

	/// <summary>
	/// Only the value 1 has an effect, and only at the moment it is assigned through
	/// SetLanguageChangeFlag.
	/// </summary>
	private byte languageChangeFlag = 0;

	private System.Resources.ResourceManager resourceManager;

	/// <summary>
	/// Static, so every instance shares one table; LoadData replaces it, and FillQuestion refills
	/// it by reference for the selected category.
	/// </summary>
	internal static System.Data.DataTable QuestionTable;

	/// <summary>
	/// Set while combos and lists are being repopulated so the SelectionChanged handlers return
	/// without refilling.
	/// </summary>
	private bool isFilling;

	/// <summary>
	/// When true the close button reads Cancel and closes the host instead of opening the printing
	/// options.
	/// </summary>
	private bool displayCancelFlag = false;

	/// <summary>
	/// When true the Print button replaces the Delete button; SetLanguageChanges reads it, so it
	/// must be set before LoadData.
	/// </summary>
	private bool displayPrintFlag = false;

	/// <summary>
	/// Localized list separator from the "Comma" resource; it splits and joins house and planet
	/// text and the stored planet string, whereas GetPlanetNum joins with a literal comma.
	/// </summary>
	private string separator;

	public Horary_Master()
	{
		try
		{
			this.InitializeComponent();
		}
		catch (Exception ex)
		{
			// new StackFrame().GetMethod().Name gives the name of the method that is running, so
			// the message shows where the error came from; the same catch-and-show pattern recurs
			// in most methods below, and none of them rethrows.
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	/// <summary>
	/// Assigning 1 reloads everything, colours included, so a host can switch LanguageCode and
	/// refresh the screen; other values are only stored.
	/// </summary>
	public byte SetLanguageChangeFlag
	{
		get
		{
			return this.languageChangeFlag;
		}
		set
		{
			this.languageChangeFlag = value;
			if (this.languageChangeFlag == 1)
			{
				this.LoadData(true);
			}
		}
	}

	/// <summary>
	/// Full refresh. ChangeColourFlag is false after Save or Delete, because the colours are
	/// already in place then.
	/// </summary>
	public void LoadData(bool ChangeColourFlag)
	{
		try
		{
			// A fresh six-column table is needed before FillQuestion, which fills it by reference;
			// the columns hold 1-based category and question numbers, their texts, and the house
			// and planet strings.
			Horary_Master.QuestionTable = new DataTable();
			Horary_Master.QuestionTable.Columns.AddRange(new DataColumn[] { new DataColumn("Sno_Cat", typeof(int)), new DataColumn("Sno_Ques", typeof(int)), new DataColumn("Category", typeof(string)), new DataColumn("Question", typeof(string)), new DataColumn("House", typeof(string)), new DataColumn("Planet", typeof(string)) });
			// Must run before the fills: the separator, planet name arrays and house numbers that
			// FillHousePlanet and GetPlanetName depend on are set here.
			this.ChangeLanguage();
			if (ChangeColourFlag)
			{
				this.SetHoraryMasterColor();
			}
			// Order matters: questions are loaded for the category selected here, and the
			// house/planet row is found using both selections.
			this.FillCategory();
			this.FillQuestion();
			this.FillHousePlanet();
			// Writes the loaded selection straight into LeoPrintingOpt, so the print settings
			// match the screen even before the user changes anything.
			this.SetHoraryDetailsForPrintVariables();
			// In "MixMode" the whole ButtonPanel is disabled after loading, so the record can be
			// viewed but its buttons cannot be used.
			if (GlobalState.CalculationMode == "MixMode")
			{
				this.ButtonPanel.IsEnabled = false;
			}
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	/// <summary>
	/// Runs through the children of InputGrid, DetailsGrid and ActionGrid and colours each one by
	/// its exact runtime type; GetType() equality means subclasses of these controls are skipped. A
	/// Viewbox must wrap a StackPanel, and that StackPanel, like a StackPanel placed directly in a
	/// grid, must hold only Buttons; otherwise a cast throws and the catch skips all remaining
	/// styling.
	/// </summary>
	internal void SetHoraryMasterColor()
	{
		try
		{
			foreach (UIElement uIElement in this.InputGrid.Children)
			{
				if (uIElement.GetType() == typeof(System.Windows.Controls.Label))
				{
					System.Windows.Controls.Label label = (System.Windows.Controls.Label)uIElement;
					label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.LabelForegroundColor);
					label.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.LabelBackgroundColor);
				}
				else if (uIElement.GetType() == typeof(System.Windows.Controls.TextBox))
				{
					System.Windows.Controls.TextBox textBox = (System.Windows.Controls.TextBox)uIElement;
					textBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.TextBoxBackgroundColor);
					textBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.TextBoxForegroundColor);
				}
				else if (uIElement.GetType() == typeof(System.Windows.Controls.ComboBox))
				{
					System.Windows.Controls.ComboBox comboBox = (System.Windows.Controls.ComboBox)uIElement;
					comboBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ComboBoxBackgroundColor);
					comboBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ComboBoxForegroundColor);
				}
				else if (uIElement.GetType() == typeof(System.Windows.Controls.Button))
				{
					System.Windows.Controls.Button button = (System.Windows.Controls.Button)uIElement;
					button.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsBackgroundColor);
					button.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsForegroundColor);
				}
				else if (uIElement.GetType() == typeof(Viewbox))
				{
					foreach (System.Windows.Controls.Button button2 in ((System.Windows.Controls.StackPanel)((Viewbox)uIElement).Child).Children)
					{
						button2.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsBackgroundColor);
						button2.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsForegroundColor);
					}
				}
				else if (uIElement.GetType() == typeof(System.Windows.Controls.StackPanel))
				{
					foreach (System.Windows.Controls.Button button3 in ((System.Windows.Controls.StackPanel)uIElement).Children)
					{
						button3.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsBackgroundColor);
						button3.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsForegroundColor);
					}
				}
				else if (uIElement.GetType() == typeof(System.Windows.Controls.ListBox))
				{
					System.Windows.Controls.ListBox listBox = (System.Windows.Controls.ListBox)uIElement;
					// List boxes take the combo box colours; the scheme has no list box entry used
					// here.
					listBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ComboBoxForegroundColor);
					listBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ComboBoxBackgroundColor);
				}
			}
			foreach (UIElement uIElement2 in this.DetailsGrid.Children)
			{
				if (uIElement2.GetType() == typeof(System.Windows.Controls.Label))
				{
					System.Windows.Controls.Label label2 = (System.Windows.Controls.Label)uIElement2;
					label2.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.LabelForegroundColor);
					label2.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.LabelBackgroundColor);
				}
				else if (uIElement2.GetType() == typeof(System.Windows.Controls.TextBox))
				{
					System.Windows.Controls.TextBox textBox2 = (System.Windows.Controls.TextBox)uIElement2;
					textBox2.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.TextBoxBackgroundColor);
					textBox2.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.TextBoxForegroundColor);
				}
				else if (uIElement2.GetType() == typeof(System.Windows.Controls.ComboBox))
				{
					System.Windows.Controls.ComboBox comboBox2 = (System.Windows.Controls.ComboBox)uIElement2;
					comboBox2.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ComboBoxBackgroundColor);
					comboBox2.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ComboBoxForegroundColor);
				}
				else if (uIElement2.GetType() == typeof(System.Windows.Controls.Button))
				{
					System.Windows.Controls.Button button4 = (System.Windows.Controls.Button)uIElement2;
					button4.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsBackgroundColor);
					button4.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsForegroundColor);
				}
				else if (uIElement2.GetType() == typeof(Viewbox))
				{
					foreach (System.Windows.Controls.Button button5 in ((System.Windows.Controls.StackPanel)((Viewbox)uIElement2).Child).Children)
					{
						button5.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsBackgroundColor);
						button5.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsForegroundColor);
					}
				}
				else if (uIElement2.GetType() == typeof(System.Windows.Controls.StackPanel))
				{
					foreach (System.Windows.Controls.Button button6 in ((System.Windows.Controls.StackPanel)uIElement2).Children)
					{
						button6.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsBackgroundColor);
						button6.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsForegroundColor);
					}
				}
				else if (uIElement2.GetType() == typeof(System.Windows.Controls.ListBox))
				{
					System.Windows.Controls.ListBox listBox2 = (System.Windows.Controls.ListBox)uIElement2;
					listBox2.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ComboBoxForegroundColor);
					listBox2.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ComboBoxBackgroundColor);
				}
			}
			foreach (UIElement uIElement3 in this.ActionGrid.Children)
			{
				if (uIElement3.GetType() == typeof(System.Windows.Controls.Label))
				{
					System.Windows.Controls.Label label3 = (System.Windows.Controls.Label)uIElement3;
					label3.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.LabelForegroundColor);
					label3.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.LabelBackgroundColor);
				}
				else if (uIElement3.GetType() == typeof(System.Windows.Controls.TextBox))
				{
					System.Windows.Controls.TextBox textBox3 = (System.Windows.Controls.TextBox)uIElement3;
					textBox3.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.TextBoxBackgroundColor);
					textBox3.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.TextBoxForegroundColor);
				}
				else if (uIElement3.GetType() == typeof(System.Windows.Controls.ComboBox))
				{
					System.Windows.Controls.ComboBox comboBox3 = (System.Windows.Controls.ComboBox)uIElement3;
					comboBox3.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ComboBoxBackgroundColor);
					comboBox3.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ComboBoxForegroundColor);
				}
				else if (uIElement3.GetType() == typeof(System.Windows.Controls.Button))
				{
					System.Windows.Controls.Button button7 = (System.Windows.Controls.Button)uIElement3;
					button7.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsBackgroundColor);
					button7.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsForegroundColor);
				}
				else if (uIElement3.GetType() == typeof(Viewbox))
				{
					foreach (System.Windows.Controls.Button button8 in ((System.Windows.Controls.StackPanel)((Viewbox)uIElement3).Child).Children)
					{
						button8.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsBackgroundColor);
						button8.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsForegroundColor);
					}
				}
				else if (uIElement3.GetType() == typeof(System.Windows.Controls.StackPanel))
				{
					foreach (System.Windows.Controls.Button button9 in ((System.Windows.Controls.StackPanel)uIElement3).Children)
					{
						button9.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsBackgroundColor);
						button9.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsForegroundColor);
					}
				}
				else if (uIElement3.GetType() == typeof(System.Windows.Controls.ListBox))
				{
					System.Windows.Controls.ListBox listBox3 = (System.Windows.Controls.ListBox)uIElement3;
					listBox3.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ComboBoxForegroundColor);
					listBox3.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ComboBoxBackgroundColor);
				}
			}
			// Header label and the five named buttons are coloured explicitly after the grid
			// passes, so they get these colours wherever they sit in the tree.
			this.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.MainBackgroundColor);
			this.CategoryLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.Header1BackgroundColor);
			this.CategoryLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.Header1ForegroundColor);
			this.NewButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsBackgroundColor);
			this.NewButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsForegroundColor);
			this.SaveButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsBackgroundColor);
			this.SaveButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsForegroundColor);
			this.DeleteButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsBackgroundColor);
			this.DeleteButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsForegroundColor);
			this.CloseButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsBackgroundColor);
			this.CloseButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsForegroundColor);
			this.PrintButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsBackgroundColor);
			this.PrintButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ButtonsForegroundColor);
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	/// <summary>
	/// With displayCancelFlag false this acts as OK: it stores the selection for printing and asks
	/// the enclosing Fixedpagelayout to show its printing options. With the flag true it cancels:
	/// it closes an enclosing Popup and re-enables the chart tab control, or, with no popup, clears
	/// the parent Grid's children, which removes this control along with any siblings.
	/// </summary>
	private void btnClose_Click(object sender, System.Windows.RoutedEventArgs e)
	{
		try
		{
			if (!this.displayCancelFlag)
			{
				this.SetHoraryDetailsForPrintVariables();
				Fixedpagelayout visualAncestor = PageFinder.FindAncestor<Fixedpagelayout>(this);
				visualAncestor.ApplyMatchingSets();
				visualAncestor.ShowPrintingOptions(0);
			}
			else if (PageFinder.FindAncestor<System.Windows.Controls.Primitives.Popup>(this) != null)
			{
				PageFinder.FindAncestor<System.Windows.Controls.Primitives.Popup>(this).IsOpen = false;
				PageFinder.FindAncestor<Fixedpagelayout>(this).CombinedChart_TabControl.IsEnabled = true;
			}
			else if (this.Parent.GetType() == typeof(System.Windows.Controls.Grid))
			{
				((System.Windows.Controls.Grid)this.Parent).Children.Clear();
			}
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	/// <summary>
	/// Copies the current selection into LeoPrintingOpt as 1-based numbers and byte arrays. It has
	/// no catch of its own, so a failed conversion reaches the caller. Example: planets at
	/// positions 2 and 5 of allPlanetNames give "2,5" and the bytes {2, 5}; a house text of
	/// "1,7,10" with a comma separator gives {1, 7, 10}.
	/// </summary>
	private void SetHoraryDetailsForPrintVariables()
	{
		LeoPrintingOpt.UsrHoraryById = this.CategoryCombo.SelectedIndex + 1;
		// A SelectedIndex of -1 makes this indexer throw, so a category must be selected.
		LeoPrintingOpt.UsrHoraryByStr = this.categoryNames[this.CategoryCombo.SelectedIndex].ToString();
		LeoPrintingOpt.UsrHoraryQNum = this.QuestionCombo.SelectedIndex + 1;
		LeoPrintingOpt.UsrHoraryQStr = this.QuestionCombo.Text;
		string[] array = null;
		string planetNum = this.GetPlanetNum();
		// GetPlanetNum joins with a literal comma, so the split here uses ',' and not the
		// localized separator; an empty result gives one empty element, and Convert.ToByte throws
		// on that.
		array = planetNum.Split(new char[] { ',' });
		LeoPrintingOpt.UsrHoraryPNumArray = new byte[array.Length];
		for (int i = 0; i < array.Length; i = checked(i + 1))
		{
			LeoPrintingOpt.UsrHoraryPNumArray[i] = System.Convert.ToByte(array[i]);
		}
		string text2 = this.HouseText.Text.Trim();
		string[] array2 = new string[] { this.separator };
		// House text is split on the localized separator because UpdateHousePlanet and the stored
		// data join with it; each part must be a number from 0 to 255 or Convert.ToByte throws.
		array = text2.Split(array2, System.StringSplitOptions.None);
		LeoPrintingOpt.UsrHoraryHNumArray = new byte[array.Length];
		for (int num = 0; num < array.Length; num = checked(num + 1))
		{
			LeoPrintingOpt.UsrHoraryHNumArray[num] = System.Convert.ToByte(array[num]);
		}
	}

	private void btnDelete_Click(object sender, System.Windows.RoutedEventArgs e)
	{
		try
		{
			// Mode 1 asks SaveDataToHoraryMaster to delete the record named by these values;
			// planets go as a comma-joined index list and the category as a 1-based number. Only
			// return codes 0, 1 and 2 produce a message; any other value does nothing.
			int num = DallaRa.GlobalFunction.SaveDataToHoraryMaster(1, this.CategoryCombo.Text, this.QuestionCombo.Text, this.HouseText.Text, this.GetPlanetNum(), this.CategoryCombo.SelectedIndex + 1, this.LanguageCode);
			switch (num)
			{
			case 0:
				System.Windows.MessageBox.Show("No Change");
				break;
			case 1:
				System.Windows.MessageBox.Show("Please change either Category or Question");
				break;
			case 2:
				System.Windows.MessageBox.Show("Record Deleted");
				// After a successful delete the screen reloads without recolouring, and
				// FillCategory and FillQuestion restore the selection saved in LeoPrintingOpt.
				this.LoadData(false);
				break;
			}
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	private void btnDown_Click(object sender, System.Windows.RoutedEventArgs e)
	{
		try
		{
			// The target list is chosen by the sender's Name: any button whose name contains
			// "House" moves houses, every other sender moves planets, so renaming a button changes
			// which list it acts on.
			System.Windows.Controls.ListBox listBox = (((System.Windows.Controls.Button)sender).Name.Contains("House") ? this.SelectedHousesList : this.SelectedPlanetsList);
			int i = listBox.SelectedIndex;
			// Nothing moves when there is no selection (-1) or when the last item is selected.
			// Example: with 3 items and index 1 selected, the item is removed and re-inserted at
			// 2, and the selection follows it.
			if (i < (checked(listBox.Items.Count - 1)) && i > -1)
			{
				object selectedItem = listBox.SelectedItem;
				listBox.Items.RemoveAt(i);
				listBox.Items.Insert(checked(i + 1), selectedItem);
				listBox.SelectedItem = selectedItem;
				// Keeps HouseText or PlanetText in step with the new order, since order in the
				// list is the stored order.
				this.UpdateHousePlanet();
			}
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	private void btnLeftHouse_Click(object sender, System.Windows.RoutedEventArgs e)
	{
		try
		{
			if (this.SelectedHousesList.SelectedItem != null)
			{
				// At least one house must stay selected.
				if (this.SelectedHousesList.Items.Count <= 1)
				{
					System.Windows.MessageBox.Show("Minimum 1 is allowed");
				}
				else
				{
					string text = this.SelectedHousesList.SelectedItem.ToString();
					int selectedIndex = this.SelectedHousesList.SelectedIndex;
					// A selected index is always below Items.Count, so this gives selectedIndex -
					// 1; removing the first item gives -1, which leaves nothing selected.
					int selectedIndex2 = ((selectedIndex == this.SelectedHousesList.Items.Count) ? this.SelectedHousesList.Items.Count : checked(selectedIndex - 1));
					selectedIndex = selectedIndex2;
					// Removes by value, so the first item equal to the selected text is removed.
					this.SelectedHousesList.Items.Remove(text);
					// Rebuilds the available list as 1 to 12 minus the remaining selected houses,
					// in ascending order, so the returned house regains its numeric position.
					// Example: selected {1, 7, 10}, remove 7, available becomes 2 to 9, 11, 12.
					// Each selected item must parse as an integer or Convert.ToInt32 throws.
					int[] array = System.Linq.Enumerable.ToArray<int>(System.Linq.Enumerable.Except<int>(this.allHouseNumbers, System.Linq.Enumerable.ToArray<int>(System.Linq.Enumerable.Select<string, int>(System.Linq.Enumerable.OfType<string>(this.SelectedHousesList.Items), (string b) => System.Convert.ToInt32(b)))));
					this.AllHousesList.Items.Clear();
					System.Array.ForEach<int>(array, delegate(int b)
					{
						this.AllHousesList.Items.Add(System.Convert.ToString(b));
					});
					// Selects the house that was just returned so it can be moved back in one
					// step.
					this.AllHousesList.SelectedItem = text;
					this.SelectedHousesList.SelectedIndex = selectedIndex;
					this.UpdateHousePlanet();
				}
			}
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	private void btnLeftPlanet_Click(object sender, System.Windows.RoutedEventArgs e)
	{
		try
		{
			if (this.SelectedPlanetsList.SelectedItem != null)
			{
				// At least one planet must stay selected.
				if (this.SelectedPlanetsList.Items.Count <= 1)
				{
					System.Windows.MessageBox.Show("Minimum 1 is allowed");
				}
				else
				{
					string text = this.SelectedPlanetsList.SelectedItem.ToString();
					int selectedIndex = this.SelectedPlanetsList.SelectedIndex;
					int selectedIndex2 = ((selectedIndex == this.SelectedPlanetsList.Items.Count) ? this.SelectedPlanetsList.Items.Count : checked(selectedIndex - 1));
					selectedIndex = selectedIndex2;
					this.SelectedPlanetsList.Items.Remove(text);
					this.AllPlanetsList.Items.Clear();
					// The available list is rebuilt as the ten selectable planets minus those
					// still selected, in resource order.
					System.Array.ForEach<string>(System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.Except<string>(this.selectablePlanetNames, System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.OfType<string>(this.SelectedPlanetsList.Items)))), delegate(string b)
					{
						this.AllPlanetsList.Items.Add(b);
					});
					this.AllPlanetsList.SelectedItem = text;
					this.SelectedPlanetsList.SelectedIndex = selectedIndex;
					this.UpdateHousePlanet();
				}
			}
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	/// <summary>
	/// Clears only the question text and focuses it; the category and the current house and planet
	/// choices remain, so a following Save sends them with whatever question is typed.
	/// </summary>
	private void btnNew_Click(object sender, System.Windows.RoutedEventArgs e)
	{
		try
		{
			this.QuestionCombo.Text = "";
			this.QuestionCombo.Focus();
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	private void btnRightHouse_Click(object sender, System.Windows.RoutedEventArgs e)
	{
		try
		{
			if (this.AllHousesList.SelectedItem != null)
			{
				// Six is the most houses a question can hold; the Add is refused when the list is
				// full.
				if (this.SelectedHousesList.Items.Count == 6)
				{
					System.Windows.MessageBox.Show("Maximum 6 are allowed");
				}
				else
				{
					string text = this.AllHousesList.SelectedItem.ToString();
					System.Collections.IList items = this.SelectedHousesList.Items;
					int selectedIndex = this.SelectedHousesList.SelectedIndex;
					int index;
					// With no selection the new house goes to the end; otherwise it goes directly
					// after the selected house.
					if (selectedIndex == -1)
					{
						index = this.SelectedHousesList.Items.Count;
					}
					else
					{
						index = checked(this.SelectedHousesList.SelectedIndex + 1);
					}
					items.Insert(index, text);
					// Moves the selection onto the item just inserted. Example: selected [1, 7]
					// with 1 highlighted, adding 4 gives [1, 4, 7] with 4 highlighted.
					this.SelectedHousesList.SelectedIndex = ((this.SelectedHousesList.SelectedIndex == -1) ? checked(this.SelectedHousesList.Items.Count + -1) : checked(this.SelectedHousesList.SelectedIndex + 1));
					string text2 = text;
					// Restoring the old index after the removal highlights the next available
					// house, so repeated clicks add consecutive entries.
					int selectedIndex2 = this.AllHousesList.SelectedIndex;
					this.AllHousesList.Items.Remove(text2);
					this.AllHousesList.SelectedIndex = selectedIndex2;
					this.UpdateHousePlanet();
				}
			}
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	private void btnRightPlanet_Click(object sender, System.Windows.RoutedEventArgs e)
	{
		try
		{
			if (this.AllPlanetsList.SelectedItem != null)
			{
				// Same limit of six as for houses.
				if (this.SelectedPlanetsList.Items.Count == 6)
				{
					System.Windows.MessageBox.Show("Maximum 6 are allowed");
				}
				else
				{
					string text = this.AllPlanetsList.SelectedItem.ToString();
					System.Collections.IList items = this.SelectedPlanetsList.Items;
					// Insert after the selected planet, or at the end when none is selected.
					int selectedIndex = this.SelectedPlanetsList.SelectedIndex;
					int index;
					if (selectedIndex == -1)
					{
						index = this.SelectedPlanetsList.Items.Count;
					}
					else
					{
						index = checked(this.SelectedPlanetsList.SelectedIndex + 1);
					}
					items.Insert(index, text);
					// Highlights the inserted planet, as in the house case.
					this.SelectedPlanetsList.SelectedIndex = ((this.SelectedPlanetsList.SelectedIndex == -1) ? checked(this.SelectedPlanetsList.Items.Count + -1) : checked(this.SelectedPlanetsList.SelectedIndex + 1));
					string text2 = text;
					// Keeps the same position in the available list so the next planet is ready to
					// add.
					int selectedIndex2 = this.AllPlanetsList.SelectedIndex;
					this.AllPlanetsList.Items.Remove(text2);
					this.AllPlanetsList.SelectedIndex = selectedIndex2;
					this.UpdateHousePlanet();
				}
			}
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	private void btnSave_Click(object sender, System.Windows.RoutedEventArgs e)
	{
		try
		{
			// Mode 0 asks SaveDataToHoraryMaster to save; return code 1 means a predefined
			// question was targeted, 2 means saved and triggers a reload without recolouring, and
			// any other value is ignored.
			int num = DallaRa.GlobalFunction.SaveDataToHoraryMaster(0, this.CategoryCombo.Text, this.QuestionCombo.Text, this.HouseText.Text, this.GetPlanetNum(), this.CategoryCombo.SelectedIndex + 1, this.LanguageCode);
			switch (num)
			{
			case 0:
				System.Windows.MessageBox.Show("No Change");
				break;
			case 1:
				System.Windows.MessageBox.Show("Predefined Questions cannot be modified. Please change either Category or Question");
				break;
			case 2:
				System.Windows.MessageBox.Show("Record Saved");
				this.LoadData(false);
				break;
			}
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	private void btnUp_Click(object sender, System.Windows.RoutedEventArgs e)
	{
		try
		{
			// Same sender-name rule as btnDown_Click.
			System.Windows.Controls.ListBox listBox = (((System.Windows.Controls.Button)sender).Name.Contains("House") ? this.SelectedHousesList : this.SelectedPlanetsList);
			int i = listBox.SelectedIndex;
			// Index 0 (already first) and -1 (no selection) both do nothing.
			if (i > 0)
			{
				object selectedItem = listBox.SelectedItem;
				listBox.Items.RemoveAt(i);
				// Example: index 2 becomes index 1; the item object is reselected so the highlight
				// moves with it.
				listBox.Items.Insert(checked(i - 1), selectedItem);
				listBox.SelectedItem = selectedItem;
				this.UpdateHousePlanet();
			}
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	private void ChangeLanguage()
	{
		try
		{
			// Loads the resource set for LanguageCode; every caption, the separator and the planet
			// names come from this manager in SetLanguageChanges.
			this.resourceManager = GlobalState.SetLanguageByIndex(this.LanguageCode);
			GlobalState.BuildControlFontScheme();
			// Codes 0 and 11 use 12 for both controls and lists; every other language uses 18 and
			// 14.
			if (this.LanguageCode == 0 || this.LanguageCode == 11)
			{
				this.controlFontSize = 12;
				this.listFontSize = 12;
			}
			else
			{
				this.controlFontSize = 18;
				this.listFontSize = 14;
			}
			// Runs last because SetLanguageChanges applies the fonts, which need the sizes chosen
			// just above.
			this.SetLanguageChanges();
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	private void cmbCategory_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
	{
		try
		{
			// Skipped while a fill is running; otherwise a category change reloads its questions
			// and then the house and planet lists for the first or restored question.
			if (!this.isFilling)
			{
				this.FillQuestion();
				this.FillHousePlanet();
			}
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	private void cmbQuestion_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
	{
		try
		{
			// Skipped while a fill is running; a question change only reloads its house and planet
			// lists.
			if (!this.isFilling)
			{
				this.FillHousePlanet();
			}
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	private void FillCategory()
	{
		try
		{
			// The category list comes back through the ref argument, replacing categoryNames.
			DallaRa.GlobalFunction.GetCategoryFromHMaster(ref this.categoryNames, this.LanguageCode);
			this.isFilling = true;
			this.CategoryCombo.Items.Clear();
			System.Array.ForEach<string>((string[])this.categoryNames.ToArray(typeof(string)), delegate(string b)
			{
				this.CategoryCombo.Items.Add(b);
			});
			// A null planet array is taken to mean no earlier selection, so the first category is
			// shown; otherwise the saved 1-based id is restored, for example UsrHoraryById 3
			// selects index 2.
			if (LeoPrintingOpt.UsrHoraryPNumArray == null)
			{
				this.CategoryCombo.SelectedIndex = 0;
			}
			else
			{
				this.CategoryCombo.SelectedIndex = checked((int)(LeoPrintingOpt.UsrHoraryById - 1));
			}
			// Cleared only after the SelectedIndex change, so cmbCategory_SelectionChanged did
			// nothing and LoadData's own calls do the refilling.
			this.isFilling = false;
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	/// <summary>
	/// Shows the houses and planets for the selected category and question in the four list boxes.
	/// The row is found by 1-based combo positions, so Sno_Cat and Sno_Ques must number rows in the
	/// same order the combos list them.
	/// </summary>
	private void FillHousePlanet()
	{
		try
		{
			this.isFilling = true;
			System.Data.DataRow[] array = Horary_Master.QuestionTable.Select("Sno_Cat=" + System.Convert.ToString(this.CategoryCombo.SelectedIndex + 1) + " and Sno_Ques=" + System.Convert.ToString(this.QuestionCombo.SelectedIndex + 1));
			// With no matching row, for example after New, the current HouseText and PlanetText
			// are kept and the lists are rebuilt from them.
			if (array.Length > 0)
			{
				this.HouseText.Text = array[0]["House"].ToString();
				// The table stores planets as index numbers; they are turned into display names
				// here.
				this.PlanetText.Text = this.GetPlanetName(array[0]["Planet"].ToString());
			}
			this.AllHousesList.Items.Clear();
			this.SelectedHousesList.Items.Clear();
			string text = this.HouseText.Text.Trim();
			string[] array2 = new string[] { this.separator };
			string[] array3 = text.Split(array2, System.StringSplitOptions.None);
			// Selected houses keep the stored order; an empty text yields one empty item, which
			// the numeric check below cannot convert, so the catch ends the fill.
			System.Array.ForEach<string>(array3, delegate(string b)
			{
				this.SelectedHousesList.Items.Add(b);
			});
			bool flag = false;
			// Adds each house from 1 to 12 that is not selected, in ascending order. Example:
			// selected {1, 7, 10} gives 2, 3, 4, 5, 6, 8, 9, 11, 12.
			for (int num = 1; num <= 12; num++)
			{
				flag = false;
				for (int num4 = 0; num4 < this.SelectedHousesList.Items.Count; num4++)
				{
					if (System.Convert.ToInt32(this.SelectedHousesList.Items[num4]) == num)
					{
						flag = true;
					}
				}
				if (!flag)
				{
					this.AllHousesList.Items.Add(System.Convert.ToString(num));
				}
			}
			this.AllPlanetsList.Items.Clear();
			this.SelectedPlanetsList.Items.Clear();
			string text2 = this.PlanetText.Text;
			array2 = new string[] { this.separator };
			array3 = text2.Split(array2, System.StringSplitOptions.None);
			// Available planets are the selectable ten minus the selected names, kept in resource
			// order.
			System.Array.ForEach<string>(System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.Except<string>(this.selectablePlanetNames, array3)), delegate(string b)
			{
				this.AllPlanetsList.Items.Add(b);
			});
			string[] array4 = array3;
			System.Array.ForEach<string>(array4, delegate(string b)
			{
				this.SelectedPlanetsList.Items.Add(b);
			});
			this.isFilling = false;
		}
		catch (Exception ex)
		{
			// Cleared here too, so an error does not leave the selection handlers switched off.
			this.isFilling = false;
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	private void FillQuestion()
	{
		try
		{
			// Questions for the 1-based category number are loaded by reference into the shared
			// QuestionTable.
			DallaRa.GlobalFunction.GetQuestionsFromHMaster(this.CategoryCombo.SelectedIndex + 1, ref Horary_Master.QuestionTable, this.LanguageCode);
			this.isFilling = true;
			this.QuestionCombo.Items.Clear();
			// An unfiltered Select returns every row, so the combo lists questions in table order
			// and position i must match Sno_Ques i + 1 for FillHousePlanet.
			System.Data.DataRow[] array = Horary_Master.QuestionTable.Select();
			System.Array.ForEach<System.Data.DataRow>(array, delegate(System.Data.DataRow b)
			{
				this.QuestionCombo.Items.Add(b["Question"].ToString());
			});
			// The presence of the house array is taken to mean a prior selection exists. The saved
			// question number is reused only while the saved category is selected.
			if (LeoPrintingOpt.UsrHoraryHNumArray == null || this.CategoryCombo.SelectedIndex + 1 != LeoPrintingOpt.UsrHoraryById)
			{
				this.QuestionCombo.SelectedIndex = 0;
			}
			else
			{
				// Example: a saved UsrHoraryQNum of 4 selects index 3.
				this.QuestionCombo.SelectedIndex = checked((int)(LeoPrintingOpt.UsrHoraryQNum - 1));
			}
			this.isFilling = false;
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	/// <summary>
	/// Turns a stored list of planet numbers into names joined by the separator. Example with a
	/// comma separator: "0,3" becomes the names at positions 0 and 3 of selectablePlanetNames,
	/// joined by a comma. A number of 10 or more, or text that is not a number, throws; the message
	/// is shown and an empty string is returned.
	/// </summary>
	private string GetPlanetName(string planets)
	{
		string result = string.Empty;
		try
		{
			System.Collections.ArrayList plSRN = new System.Collections.ArrayList();
			string[] array = new string[] { this.separator };
			System.Array.ForEach<string>(planets.Split(array, System.StringSplitOptions.None), delegate(string b)
			{
				plSRN.Add(this.selectablePlanetNames[System.Convert.ToInt32(b)]);
			});
			result = string.Join(this.separator, plSRN.ToArray());
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
		return result;
	}

	/// <summary>
	/// Turns the selected planet names into a comma-joined list of their positions in
	/// allPlanetNames. The array is rewritten in place: each name is found and replaced by its
	/// index, for example names at positions 4 and 1 give "4,1". A name not found gives -1. On
	/// error the result is an empty string.
	/// </summary>
	private string GetPlanetNum()
	{
		string result;
		try
		{
			string[] array;
			System.Array.ForEach<string>(array = System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.OfType<string>(this.SelectedPlanetsList.Items)), delegate(string b)
			{
				int num = System.Array.IndexOf<string>(array, b);
				int num2 = System.Array.IndexOf<string>(this.allPlanetNames, b);
				array[num] = num2.ToString();
			});
			result = string.Join(",", array);
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
			result = string.Empty;
		}
		return result;
	}

	private void Horary_Master_Loaded(object sender, System.Windows.RoutedEventArgs e)
	{
	}

	private void lstAllHouse_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		try
		{
			if (this.AllHousesList.SelectedItem != null)
			{
				// Acts only when the double-click landed inside a ListBoxItem, so clicks on other
				// parts of the list box do not move anything; it then reuses the button handler,
				// which does not read its sender.
				if (PageFinder.FindAncestorName<System.Windows.Controls.ListBoxItem>(e.OriginalSource as DependencyObject) == "ListBoxItem")
				{
					this.btnRightHouse_Click(sender, e);
				}
			}
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	private void lstAllPlanet_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		try
		{
			if (this.AllPlanetsList.SelectedItem != null)
			{
				// Same ListBoxItem check; a double-click adds the highlighted planet.
				if (PageFinder.FindAncestorName<System.Windows.Controls.ListBoxItem>(e.OriginalSource as DependencyObject) == "ListBoxItem")
				{
					this.btnRightPlanet_Click(sender, e);
				}
			}
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	private void lstSelectedHouse_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		try
		{
			if (this.SelectedHousesList.SelectedItem != null)
			{
				// Same check; a double-click sends the highlighted house back, subject to the
				// minimum of one.
				if (PageFinder.FindAncestorName<System.Windows.Controls.ListBoxItem>(e.OriginalSource as DependencyObject) == "ListBoxItem")
				{
					this.btnLeftHouse_Click(sender, e);
				}
			}
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	private void lstSelectedPlanet_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		try
		{
			if (this.SelectedPlanetsList.SelectedItem != null)
			{
				// Same check; a double-click sends the highlighted planet back.
				if (PageFinder.FindAncestorName<System.Windows.Controls.ListBoxItem>(e.OriginalSource as DependencyObject) == "ListBoxItem")
				{
					this.btnLeftPlanet_Click(sender, e);
				}
			}
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	/// <summary>
	/// Sets font family and size on the three grids' children by exact type. InputGrid covers
	/// labels, combos, Viewbox buttons and text boxes; DetailsGrid and ActionGrid cover labels,
	/// combos, Viewbox buttons and list boxes. Every grid control gets controlFontSize.
	/// </summary>
	private void SetHoraryMasterFont()
	{
		try
		{
			foreach (UIElement uIElement in this.InputGrid.Children)
			{
				if (uIElement.GetType() == typeof(System.Windows.Controls.Label))
				{
					System.Windows.Controls.Label label = (System.Windows.Controls.Label)uIElement;
					label.FontFamily = GlobalState.FontScheme.LabelFontFamily;
					label.FontSize = (double)this.controlFontSize;
				}
				else if (uIElement.GetType() == typeof(System.Windows.Controls.ComboBox))
				{
					System.Windows.Controls.ComboBox comboBox = (System.Windows.Controls.ComboBox)uIElement;
					comboBox.FontFamily = GlobalState.FontScheme.ComboBoxFontFamily;
					comboBox.FontSize = (double)this.controlFontSize;
				}
				else if (uIElement.GetType() == typeof(Viewbox))
				{
					foreach (System.Windows.Controls.Button button in ((System.Windows.Controls.StackPanel)((Viewbox)uIElement).Child).Children)
					{
						button.FontFamily = GlobalState.FontScheme.ComboBoxFontFamily;
						button.FontSize = (double)this.controlFontSize;
					}
				}
				else if (uIElement.GetType() == typeof(System.Windows.Controls.TextBox))
				{
					System.Windows.Controls.TextBox textBox = (System.Windows.Controls.TextBox)uIElement;
					textBox.FontFamily = GlobalState.FontScheme.TextBoxListBoxFontFamily;
					textBox.FontSize = (double)this.controlFontSize;
				}
			}
			foreach (UIElement uIElement2 in this.DetailsGrid.Children)
			{
				if (uIElement2.GetType() == typeof(System.Windows.Controls.Label))
				{
					System.Windows.Controls.Label label2 = (System.Windows.Controls.Label)uIElement2;
					label2.FontFamily = GlobalState.FontScheme.LabelFontFamily;
					label2.FontSize = (double)this.controlFontSize;
				}
				else if (uIElement2.GetType() == typeof(System.Windows.Controls.ComboBox))
				{
					System.Windows.Controls.ComboBox comboBox2 = (System.Windows.Controls.ComboBox)uIElement2;
					comboBox2.FontFamily = GlobalState.FontScheme.ComboBoxFontFamily;
					comboBox2.FontSize = (double)this.controlFontSize;
				}
				else if (uIElement2.GetType() == typeof(Viewbox))
				{
					foreach (System.Windows.Controls.Button button2 in ((System.Windows.Controls.StackPanel)((Viewbox)uIElement2).Child).Children)
					{
						button2.FontFamily = GlobalState.FontScheme.ComboBoxFontFamily;
						button2.FontSize = (double)this.controlFontSize;
					}
				}
				else if (uIElement2.GetType() == typeof(System.Windows.Controls.ListBox))
				{
					System.Windows.Controls.ListBox listBox = (System.Windows.Controls.ListBox)uIElement2;
					listBox.FontFamily = GlobalState.FontScheme.TextBoxListBoxFontFamily;
					listBox.FontSize = (double)this.controlFontSize;
				}
			}
			foreach (UIElement uIElement3 in this.ActionGrid.Children)
			{
				if (uIElement3.GetType() == typeof(System.Windows.Controls.Label))
				{
					System.Windows.Controls.Label label3 = (System.Windows.Controls.Label)uIElement3;
					label3.FontFamily = GlobalState.FontScheme.LabelFontFamily;
					label3.FontSize = (double)this.controlFontSize;
				}
				else if (uIElement3.GetType() == typeof(System.Windows.Controls.ComboBox))
				{
					System.Windows.Controls.ComboBox comboBox3 = (System.Windows.Controls.ComboBox)uIElement3;
					comboBox3.FontFamily = GlobalState.FontScheme.ComboBoxFontFamily;
					comboBox3.FontSize = (double)this.controlFontSize;
				}
				else if (uIElement3.GetType() == typeof(Viewbox))
				{
					foreach (System.Windows.Controls.Button button3 in ((System.Windows.Controls.StackPanel)((Viewbox)uIElement3).Child).Children)
					{
						button3.FontFamily = GlobalState.FontScheme.ComboBoxFontFamily;
						button3.FontSize = (double)this.controlFontSize;
					}
				}
				else if (uIElement3.GetType() == typeof(System.Windows.Controls.ListBox))
				{
					System.Windows.Controls.ListBox listBox2 = (System.Windows.Controls.ListBox)uIElement3;
					listBox2.FontFamily = GlobalState.FontScheme.TextBoxListBoxFontFamily;
					listBox2.FontSize = (double)this.controlFontSize;
				}
			}
			// Set after the loops, so these values replace anything the loops gave the same
			// controls; only the two house lists use listFontSize.
			this.AllHousesList.FontFamily = GlobalState.FontScheme.ListBoxFontFamily;
			this.AllHousesList.FontSize = (double)this.listFontSize;
			this.SelectedHousesList.FontFamily = GlobalState.FontScheme.ListBoxFontFamily;
			this.SelectedHousesList.FontSize = (double)this.listFontSize;
			this.HouseText.FontFamily = GlobalState.FontScheme.ComboBoxFontFamily;
			this.HouseText.FontSize = (double)this.controlFontSize;
			this.CategoryLabel.FontFamily = GlobalState.FontScheme.HeaderFontFamily;
			this.CategoryLabel.FontSize = (double)this.controlFontSize;
			this.HousesTitleLabel.FontFamily = GlobalState.FontScheme.HeaderFontFamily;
			this.HousesTitleLabel.FontSize = (double)this.controlFontSize;
			this.SelectedHouseLabel.FontFamily = GlobalState.FontScheme.HeaderFontFamily;
			this.SelectedHouseLabel.FontSize = (double)this.controlFontSize;
			this.NewButton.FontFamily = GlobalState.FontScheme.ComboBoxFontFamily;
			this.NewButton.FontSize = (double)this.controlFontSize;
			this.SaveButton.FontFamily = GlobalState.FontScheme.ComboBoxFontFamily;
			this.SaveButton.FontSize = (double)this.controlFontSize;
			this.DeleteButton.FontFamily = GlobalState.FontScheme.ComboBoxFontFamily;
			this.DeleteButton.FontSize = (double)this.controlFontSize;
			this.CloseButton.FontFamily = GlobalState.FontScheme.ComboBoxFontFamily;
			this.CloseButton.FontSize = (double)this.controlFontSize;
			this.PrintButton.FontFamily = GlobalState.FontScheme.ComboBoxFontFamily;
			this.PrintButton.FontSize = (double)this.controlFontSize;
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	/// <summary>
	/// Write-only; it takes effect on the close button caption at the next LoadData and on
	/// btnClose_Click behaviour immediately.
	/// </summary>
	public bool SetDisplayCancelFlag
	{
		set
		{
			this.displayCancelFlag = value;
		}
	}

	/// <summary>
	/// Write-only; it takes effect at the next LoadData, when Print and Delete visibility are set.
	/// </summary>
	public bool SetDisplayPrintFlag
	{
		set
		{
			this.displayPrintFlag = value;
		}
	}

	private void SetLanguageChanges()
	{
		try
		{
			// ExpandTemplateSegments returns the segments of one resource string; captions are
			// taken by fixed position, so the resource must keep this segment order.
			string[] array = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("HoraryControlsStrings"), ref this.resourceManager);
			this.CategoryLabel.Content = array[0];
			this.SerialLabel.Content = array[1];
			this.QuestionLabel.Content = array[2];
			this.HouseTextLabel.Content = array[3];
			this.PlanetTextLabel.Content = array[4];
			// Sets the separator used throughout for splitting and joining house and planet text.
			this.separator = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("Comma"), ref this.resourceManager)[0];
			this.NewButton.Content = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("New"), ref this.resourceManager)[0];
			this.SaveButton.Content = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("Save"), ref this.resourceManager)[0];
			this.DeleteButton.Content = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("Delete"), ref this.resourceManager)[0];
			// Position 10 of the shared printing strings is the Print caption.
			this.PrintButton.Content = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("GlobalPrintingStr"), ref this.resourceManager)[10];
			// Print and Delete are never both visible; the print flag decides which one shows.
			if (this.displayPrintFlag)
			{
				this.PrintButton.Visibility = Visibility.Visible;
				this.DeleteButton.Visibility = Visibility.Collapsed;
			}
			else
			{
				this.PrintButton.Visibility = Visibility.Collapsed;
				this.DeleteButton.Visibility = Visibility.Visible;
			}
			if (this.displayCancelFlag)
			{
				this.CloseButton.Content = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("Cancel"), ref this.resourceManager)[0];
			}
			else
			{
				this.CloseButton.Content = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("OK"), ref this.resourceManager)[0];
			}
			array = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("HoraryHPStr"), ref this.resourceManager);
			this.HousesTitleLabel.Content = array[0];
			this.HouseNumberLabel.Content = array[1];
			this.HouseListLabel.Content = array[2];
			this.SelectedHouseLabel.Content = array[3];
			this.PlanetNumberLabel.Content = array[4];
			this.PlanetListLabel.Content = array[5];
			// The first ten localized planet names become the selectable set; Array.Copy throws if
			// the resource yields fewer than ten.
			this.selectablePlanetNames = new string[10];
			this.allPlanetNames = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("AstroPlanetNm"), ref this.resourceManager);
			System.Array.Copy(this.allPlanetNames, 0, this.selectablePlanetNames, 0, 10);
			this.allHouseNumbers = new int[12];
			for (int i = 0; i < 12; i = checked(i + 1))
			{
				this.allHouseNumbers[i] = i + 1;
			}
			// Fonts are applied last, after sizes and captions are in place.
			this.SetHoraryMasterFont();
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	/// <summary>
	/// Writes both lists back into the text boxes in list order, joined by the separator.
	/// PlanetText holds names, while Save and Delete send planets as numbers through GetPlanetNum.
	/// </summary>
	private void UpdateHousePlanet()
	{
		try
		{
			this.HouseText.Text = string.Join(this.separator, System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.OfType<string>(this.SelectedHousesList.Items)));
			this.PlanetText.Text = string.Join(this.separator, System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.OfType<string>(this.SelectedPlanetsList.Items)));
		}
		catch (Exception ex)
		{
			System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
		}
	}

	/// <summary>
	/// Same steps as the OK path of btnClose_Click, then it prints directly, showing the wait
	/// cursor while PrintHoroscope runs and clearing it once the call returns.
	/// </summary>
	private void btnPrint_Click(object sender, System.Windows.RoutedEventArgs e)
	{
		this.SetHoraryDetailsForPrintVariables();
		Fixedpagelayout visualAncestor = PageFinder.FindAncestor<Fixedpagelayout>(this);
		visualAncestor.ApplyMatchingSets();
		visualAncestor.ShowPrintingOptions(0);
		System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
		visualAncestor.PrintingOptions.PrintHoroscope(GlobalState.DisplayColorSchemeAlt, GlobalState.DisplayBorderName, GlobalState.PrintFontScheme);
		System.Windows.Input.Mouse.OverrideCursor = null;
	}
}
}
