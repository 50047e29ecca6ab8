using System;
using System.Data;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
/// <summary>
/// The colour master: the colour schemes of the colormaster table (LeoMaster), where SchValue holds
/// the colours of a scheme separated by commas, in the order of ThemePalette's colour fields. The
/// screen (opened from Fixedpagelayout's Colour Master button) lists the schemes, shows the colours
/// of the chosen one in a palette, lets a cell's colour be typed (#RRGGBB) and saves the scheme
/// back. ColorSplitter is the splitter that the other screens call.
/// </summary>
public partial class Colour_Master : UserControl
{
	private ResourceManager resourceManager;
	private Color[] schemeColors = new Color[0];

	public byte LanguageCode { get; set; }

	public Colour_Master()
	{
		InitializeComponent();
		Palette.ColorPaletteSelect += (sender, color) => ColourText.Text = color.ToString();
		Loaded += (sender, e) =>
		{
			ChangeLanguage();
			SetColourMasterColor();
			LoadSchemes();
		};
	}

	/// <summary>The captions in the language of LanguageCode.</summary>
	public void ChangeLanguage()
	{
		resourceManager = GlobalState.SetLanguageByIndex(LanguageCode);
		SetButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("OK"), ref resourceManager)[0];
		SaveButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Save"), ref resourceManager)[0];
	}

	/// <summary>The screen in the current theme's colours.</summary>
	public void SetColourMasterColor()
	{
		RootGrid.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
		foreach (Control control in new Control[] { SchemeCombo, ColourText, SetButton, SaveButton })
			control.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
	}

	private void LoadSchemes()
	{
		DataTable schemes = DBModule.GetDataTable("select SchName from colormaster where DisplayFlag>=@p1", new string[] { "@p1" }, new object[] { GlobalState.MinDisplayFlag }, "LeoMaster", true);
		SchemeCombo.Items.Clear();
		foreach (DataRow row in schemes.Rows)
			SchemeCombo.Items.Add(row["SchName"].ToString());
		if (SchemeCombo.Items.Count > 0)
			SchemeCombo.SelectedIndex = 0;
	}

	private void SchemeCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		if (SchemeCombo.SelectedItem == null)
			return;
		object value = DBModule.GetExecuteScalar("select SchValue from colormaster where SchName like @p1", new string[] { "@p1" }, new object[] { SchemeCombo.SelectedItem.ToString() }, "LeoMaster", true);
		schemeColors = ColorSplitter(value == null ? "" : value.ToString());
		Palette.ColorCount = schemeColors.Length;
		Palette.InitializeColors(schemeColors);
	}

	/// <summary>The typed colour goes into the highlighted cell of the palette.</summary>
	private void SetButton_Click(object sender, RoutedEventArgs e)
	{
		Color[] typed = ColorSplitter(ColourText.Text);
		if (typed.Length == 1 && typed[0] != Colors.Transparent)
			Palette.SetColour(typed[0]);
	}

	private void SaveButton_Click(object sender, RoutedEventArgs e)
	{
		if (SchemeCombo.SelectedItem == null)
			return;
		Color[] colors = Palette.GetColours();
		string[] items = new string[colors.Length];
		for (int i = 0; i < colors.Length; i++)
			items[i] = colors[i].ToString();
		DBModule.GetExecuteNonQuery("update colormaster set SchValue=@p1 where SchName like @p2", new string[] { "@p1", "@p2" }, new object[] { string.Join(",", items), SchemeCombo.SelectedItem.ToString() }, "LeoMaster", true);
	}

	/// <summary>
	/// The colours of a SchValue text, in order. An empty or unreadable item gives a transparent
	/// colour, so the indexes of the others stay in place.
	/// </summary>
	public static Color[] ColorSplitter(string schValue)
	{
		string[] items = (schValue ?? string.Empty).Split(',');
		Color[] colors = new Color[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			try
			{
				colors[i] = (Color)ColorConverter.ConvertFromString(items[i].Trim());
			}
			catch (FormatException)
			{
				colors[i] = Colors.Transparent;
			}
			catch (NotSupportedException)
			{
				colors[i] = Colors.Transparent;
			}
		}
		return colors;
	}
}
}
