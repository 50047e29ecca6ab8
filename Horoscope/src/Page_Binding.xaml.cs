/*
 * A WPF page for binding settings that switches language-dependent sizes, paints theme colours
 * onto its controls, and converts measurements with two-decimal rounding at each step. It also
 * deletes the selected page's records and prompts for a copy name. Deleting first reads the
 * matching master rows, then removes them, then writes each one to the user store marked "Del", so
 * the read must come first. Every method catches its own exceptions and shows the message with the
 * current method's name, taken from a new StackFrame.
 */
using DallaRa;
using Microsoft.Win32;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Brushes = System.Windows.Media.Brushes;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using DataGrid = System.Windows.Controls.DataGrid;
using Label = System.Windows.Controls.Label;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;

namespace Horoscope
{
	public partial class Page_Binding : UserControl
	{
		// Fields that the pieces read and set and that none of them declared.

		public byte LanguageCode;

		/// <summary>
		/// Not assigned anywhere in this class.
		/// </summary>
		private byte Unit;

		private byte SaveMode;

		/// <summary>
		/// Default of 20 lasts only until ApplyLanguage, which always overwrites it with 12 or 18.
		/// </summary>
		private int headerHeight = 20;

		/// <summary>
		/// Default of 12 lasts only until ApplyLanguage, which sets 12 or 14.
		/// </summary>
		private int fontSize = 12;

		private string[] UnitLabels;

		private string currentPageType = string.Empty;

		private Key lastKey;

		/// <summary>
		/// Raised by DeleteButton_Click only while it resets NameComboBox.SelectedIndex, then
		/// lowered before SelectPageName is called directly.
		/// </summary>
		private bool isRefreshing;

		private bool isInitializing;

		private ResourceManager resourceManager;

		/// <summary>
		/// True only while LoadModes fills and selects ModeCombo.
		/// </summary>
		private bool isLoading;

		/// <summary>
		/// Each Order array is a permutation of 1..n, where n is the array length: 4 for V and H, 8
		/// for VH, HV and HHVV, 16 for VHV and HVH, and 32 for VHVH and HVHV.
		/// </summary>
		private int[] OrderVIndexes = new[] { 4, 1, 2, 3 };

		private int[] OrderHIndexes = new[] { 4, 1, 3, 2 };

		private int[] OrderVHIndexes = new[] { 4, 5, 1, 8, 2, 7, 3, 6 };

		private int[] OrderHVIndexes = new[] { 5, 8, 4, 1, 3, 2, 6, 7 };
		private int[] OrderHHVVIndexes = new[] { 4, 5, 8, 1, 3, 6, 7, 2 };
		private int[] OrderVHVIndexes = new[] { 5, 4, 12, 13, 9, 16, 8, 1, 7, 2, 10, 15, 11, 14, 6, 3 };
		private int[] OrderHVHIndexes = new[] { 8, 9, 12, 5, 1, 16, 13, 4, 2, 15, 14, 3, 7, 10, 11, 6 };
		private int[] OrderVHVHIndexes = new[] { 5, 28, 29, 4, 12, 21, 20, 13, 9, 24, 17, 16, 8, 25, 32, 1, 7, 26, 31, 2, 10, 23, 18, 15, 11, 22, 19, 14, 6, 27, 30, 3 };
		private int[] OrderHVHVIndexes = new[] { 1, 16, 13, 4, 32, 17, 20, 29, 25, 24, 21, 28, 8, 9, 12, 5, 7, 10, 11, 6, 26, 23, 22, 27, 31, 18, 19, 30, 2, 15, 14, 3 };

		bool isFront = true;

		bool showCellBorders = true;
		bool drawCenterLine = true;
		bool isFirstOptionSet = true;
		bool showLabels = true;
		bool isLandscape = true;
		private string borderColor = "Blue";
		private string labelBackground = "Blue";
		private string foldMarkColor = "Black";
		private string altColor = "Black";

		/// <summary>
		/// Static, so the two outer slots are shared by every instance; the inner arrays are not
		/// allocated here.
		/// </summary>
		private static string[][][] baseCoordinates = new string[2][][];

		private static string[][][] endPoints = new string[2][][];

		/// <summary>
		/// These cell and gap sizes are static and so shared by all instances of the page.
		/// </summary>
		private static double CellWidth;

		private static double CellHeight;
		private static double CutGapX;
		private static double CutGapY;

		private string[] labelEntries;

		/// <summary>
		/// Starts at 4; nothing in this class changes it.
		/// </summary>
		private int defaultColumns=4;

		public Page_Binding()
		{
			// If InitializeComponent throws, the error is only shown, and the control is still
			// created with its named elements possibly unset.
			try
			{
				InitializeComponent();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
			}
		}

		internal void ApplyLanguage()
		{
			try
			{
				// The resource manager is fetched for the current LanguageCode, so callers must
				// set LanguageCode before calling this method.
				resourceManager = GlobalState.GetResourceManager(LanguageCode);
				{
					GlobalState.ResetLanguage();
					// Codes 0 and 11 get the compact 12/12 header height and font size; any other
					// code gets 18/14.
					if (LanguageCode == 0 || LanguageCode == 11)
					{
						headerHeight = 12;
						fontSize = 12;
					}
					else
					{
						headerHeight = 18;
						fontSize = 14;
					}

					// Runs after the sizes are chosen, so LoadResources sees the values for the
					// new language.
					this.LoadResources();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
			}
		}

		private void LoadModes()
		{
			isLoading = true;

			// Index 0 is "Simplex", so the combo always starts on Simplex.
			string[] Pagetype = new string[2] { "Simplex", "Duplex" };

			ModeCombo.ItemsSource = Pagetype;
			ModeCombo.SelectedIndex = 0;

			isLoading = false;
		}

		internal void ApplyTheme()
		{
			try
			{
				foreach (UIElement item in ChildGrid.Children)
				{
					// Matching uses the exact runtime type, so subclasses of Label, TextBox,
					// ComboBox or Button are skipped.
					if (item.GetType() == typeof(Label))
					{
						Label lab = (Label)item;
						lab.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
						lab.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
						continue;
					}
					else if (item.GetType() == typeof(TextBox))
					{
						TextBox tb = (TextBox)item;
						tb.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
						tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
						continue;
					}
					else if (item.GetType() == typeof(ComboBox))
					{
						ComboBox cb = (ComboBox)item;
						cb.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
						cb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
						continue;
					}
					else if (item.GetType() == typeof(Button))
					{
						Button clr = (Button)item;
						clr.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
						clr.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
						continue;
					}
					else if (item.GetType() == typeof(Viewbox))
					{
						// Assumes the Viewbox holds a StackPanel of Buttons only. Any other child
						// makes the cast throw, the catch shows it, and the rest of the theming is
						// skipped.
						foreach (Button button in ((StackPanel)((Viewbox)item).Child).Children)
						{
							button.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
							button.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
						}
					}
				}

				this.Background = new SolidColorBrush(GlobalState.ThemeColors.ScreenBackground);
				this.ListLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.CaptionBackground);
				this.ListLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
				this.DetailLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.CaptionBackground);
				this.DetailLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
				this.CellLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.CaptionBackground);
				this.CellLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
				this.MarginHeaderLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.CaptionBackground);
				this.MarginHeaderLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
				this.AlignLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
				this.AlignLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
				this.TitleLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
				this.TitleLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
				this.NameLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);
				this.NameLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
				this.ApplyCheckBox.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
				this.ApplyCheckBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
				this.ColumnLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.zab);
				this.FieldCaption.Background = new SolidColorBrush(GlobalState.ThemeColors.zab);

				this.FoldLayerBorder.BorderBrush = new SolidColorBrush(GlobalState.ThemeColors.zab);
				this.LeftBorder.BorderBrush = new SolidColorBrush(GlobalState.ThemeColors.zab);

				this.CountPagesButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
				this.CountPagesButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
				this.AddButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
				this.AddButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
				this.ApplyButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
				this.ApplyButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
				this.BackButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
				this.BackButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);

				this.OptionCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
				this.OptionCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
				this.PageNumberCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
				this.PageNumberCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
				this.AlignBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
				this.AlignBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);

				this.pageCountBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
				this.pageCountBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);

				this.FooterLabel.BorderBrush = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
				this.FooterLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);

				this.FirstSplitter.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);

				this.BottomSplitter.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);

				// One style object is shared as both the column and the row header style of both
				// grids.
				Style columnHeaderStyle = LanguageHelpers.ControlStyle();
				this.FrontSheetGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
				this.FrontSheetGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
				this.FrontSheetGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
				this.FrontSheetGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
				this.FrontSheetGrid.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
				this.FrontSheetGrid.ColumnHeaderStyle = columnHeaderStyle;
				this.FrontSheetGrid.RowHeaderStyle = columnHeaderStyle;

				this.BackSheetGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
				this.BackSheetGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
				this.BackSheetGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
				this.BackSheetGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
				this.BackSheetGrid.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
				this.BackSheetGrid.ColumnHeaderStyle = columnHeaderStyle;
				this.BackSheetGrid.RowHeaderStyle = columnHeaderStyle;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
			}
		}

		internal static double InchesToMm(double value)
		{
			try
			{
				// The product is formatted to two decimals and parsed back, so the result is
				// rounded. For example, 1 gives 25.40. Format and parse both use the current
				// culture, so the round trip holds under a comma decimal separator too.
				return Convert.ToDouble(string.Format("{0:f2}", value * 25.4));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
				return 0;
			}
		}

		internal static double RatioToTwips(double value)
		{
			try
			{
				// Multiplies by 99.27 and rounds to two decimals the same way, so 1 gives 99.27.
				return Convert.ToDouble(string.Format("{0:f2}", value * 99.27));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
				return 0;
			}
		}

		internal static double MmToInches(double value)
		{
			try
			{
				// Divides by 25.4 and rounds to two decimals, so 10 gives 0.39.
				return Convert.ToDouble(string.Format("{0:f2}", value / 25.4));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
				return 0;
			}
		}

		internal static double InchesToTwips(double value)
		{
			try
			{
				// The input is first divided by 25.4 and then multiplied by 99.27, with rounding
				// after each step. For example, 10 becomes 0.39 and then 38.72, where exact
				// arithmetic would give 39.08.
				return RatioToTwips(MmToInches(value));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
				return 0;
			}
		}

		internal static double TwipsToRatio(double value)
		{
			try
			{
				// Divides by 99.27 and rounds to two decimals, so 99.27 gives 1.00.
				return Convert.ToDouble(string.Format("{0:f2}", value / 99.27));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
				return 0;
			}
		}

		internal static double TwipsToInches(double value)
		{
			try
			{
				// Reverses InchesToTwips: the input is divided by 99.27 and then multiplied by
				// 25.4. For example, 99.27 becomes 1.00 and then 25.40.
				return InchesToMm(TwipsToRatio(value));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
				return 0;
			}
		}

		private static string EscapeSql(object value)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal. A null
			// object becomes an empty string, because Convert.ToString(object) returns
			// String.Empty for null.
			return Convert.ToString(value).Replace("'", "''");
		}

		private void DeleteButton_Click(Object sender, RoutedEventArgs e)
		{
			String ModifyDate, recordType;

			try
			{
				if (MessageBox.Show("Are you sure to delete this record?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
				{
					recordType = "Del";

					String NewName = "";

					// The timestamp is built without zero padding, so five seconds past the minute
					// is written as "5", not "05".
					ModifyDate = DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day + " " + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second;

					// Ensures the table exists before it is queried.
					DBModule.CreateTable("page_Binding");

					// A null SelectedItem throws here, before anything is deleted, and the catch
					// reports it.
					String Sql = "Select * from [page_Binding]  where pagetype='" + EscapeSql(NameComboBox.SelectedItem.ToString()) + "'";
					// The rows are loaded before the delete below, because they are the only copy
					// left to write to the user store afterwards.
					DataTable dt = DBModule.GetDataTable(Sql, "LeoMaster", true);

					Sql = "Delete from page_Binding where pagetype = '" + EscapeSql(NameComboBox.SelectedItem.ToString()) + "'";
					DBModule.GetExecuteNonQuery(Sql, "LeoMaster", true);

					for (int i = 0; i < dt.Rows.Count; i++)
					{
						// DisplayFlag is inserted without quotes, so its value goes into the SQL
						// as it is. The other copied columns are quoted and escaped.
						Sql = "Insert into [page_Binding](pagetype,value,Modifydate,DisplayFlag,RecordType,NewName) Values('" + EscapeSql(dt.Rows[i]["pagetype"]) + "','" + EscapeSql(dt.Rows[i]["value"]) + "','" + ModifyDate + "'," + dt.Rows[i]["DisplayFlag"] + ",'" + recordType + "','" + NewName + "')";
						// Rows go to the "LeoUser" connection with RecordType "Del" and an empty
						// NewName, while the delete above ran against "LeoMaster".
						DBModule.GetExecuteNonQuery(Sql, "LeoUser", true, "LeoStar");
					}
					isRefreshing = true;
					NameComboBox.SelectedIndex = 0;
					isRefreshing = false;
					// The page is reloaded directly from the combo's new text, and then the
					// printing options are reapplied.
					SelectPageName(NameComboBox.Text);
					this.ApplyPrintingOptions();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Create New Page
		/// </summary>
		private void CopyPage_Click(Object sender, RoutedEventArgs e)
		{
			// Holds the dialog's result code and the text that was entered.
			DialogOutcome dt;

			try
			{
				SaveMode = 0;
				String[] msg = new string[3];
				msg[0] = "Enter the name of the new Page that you want to create.\nYour current Page will be copied to the new Page.";
				msg[1] = "New Page";
				// The suggested name is the current name with "-1" appended, so "A4" offers
				// "A4-1".
				msg[2] = NameComboBox.Text + "-" + "1";
				dt = InputDialog.fwe(msg);
				// On any result other than OK, nothing changes except SaveMode, which is already
				// 0.
				if (dt.Result == MessageBoxResult.OK)
				{
					SaveMode = 0;
					// Only the combo text changes here; this handler writes nothing to storage.
					NameComboBox.Text = dt.Message;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
			}
		}

		private void Close_Click(Object sender, RoutedEventArgs e)
		{
			try
			{
				// Detaches this control from the nearest enclosing Panel found by FindAncestor.
				ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
			}
		}
	}
}
