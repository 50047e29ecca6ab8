using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
namespace Horoscope
{
	public partial class Page_Binding : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
	{
		internal System.Windows.Controls.ComboBox PageCountCombo;
		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		void System.Windows.Markup.IComponentConnector.Connect(int b, object e)
		{
			int p = b;
			switch (p)
			{
			default:
				break;
			case 1:
				((Page_Binding)e).Loaded += new System.Windows.RoutedEventHandler(OnLoaded);
				return;
			case 2:
				this.LayoutGrid = (System.Windows.Controls.Grid)e;
				return;
			case 3:
				this.BackButton = (System.Windows.Controls.Button)e;
				this.BackButton.Click += new System.Windows.RoutedEventHandler(OnFlipClick);
				return;
			case 4:
				this.TitleLabel = (System.Windows.Controls.Label)e;
				return;
			case 5:
				this.PageNumberCombo = (System.Windows.Controls.ComboBox)e;
				PageNumberCombo.SelectionChanged += delegate(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
				{
					if (this.isLoading)
					{
						return;
					}
					this.RenderSheet();
				};
				return;
			case 6:
				this.CountPagesButton = (System.Windows.Controls.Button)e;
				this.CountPagesButton.Click += new System.Windows.RoutedEventHandler(delegate(object sender, System.Windows.RoutedEventArgs args)
				{
					if (PageCountCombo.SelectedIndex > 0)
					{
						this.ComputeLayout();
						this.ComputeGridLayout();
						string text = GlobalState.InstallFolder + "\\Horoscope\\pdfmain.pdf";
						this.ExportBlankPdf(text);
						System.Threading.Thread.Sleep(1000);
						PdfSharp.Drawing.XPdfForm form = PdfSharp.Drawing.XPdfForm.FromFile(text);
						int pageCount = form.PageCount;
						this.pageCountBox.Text = pageCount.ToString();
						this.GeneratePages();
						this.ExportLayoutPdf(text);
						return;
					}
					this.GeneratePdf();
				}
				);
				return;
			case 7:
				this.NameLabel = (System.Windows.Controls.Label)e;
				return;
			case 8:
				this.pageCountBox = (System.Windows.Controls.TextBox)e;
				this.pageCountBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(delegate(object sender, System.Windows.Controls.TextChangedEventArgs args)
				{
					try
					{
						if (this.pageCountBox.Text == "")
						{
							return;
						}
						if (this.isLoading)
						{
							return;
						}
						this.GeneratePages();
						this.RenderSheet();
					}
					catch (System.Exception)
					{
					}
				}
				);
				return;
			case 9:
				this.LeftBorder = (System.Windows.Controls.Border)e;
				return;
			case 10:
				this.ContentGrid = (System.Windows.Controls.Grid)e;
				return;
			case 11:
				this.FoldLayerBorder = (System.Windows.Controls.Border)e;
				return;
			case 12:
				this.FooterLabel = (System.Windows.Controls.Label)e;
				return;
			case 13:
				this.DetailGrid = (System.Windows.Controls.Grid)e;
				return;
			case 14:
				this.FirstSplitter = (System.Windows.Controls.GridSplitter)e;
				return;
			case 15:
				this.ChildGrid = (System.Windows.Controls.Grid)e;
				return;
			case 16:
				this.ListLabel = (System.Windows.Controls.Label)e;
				return;
			case 17:
				this.NameLabel2 = (System.Windows.Controls.Label)e;
				return;
			case 18:
				this.NameComboBox = (System.Windows.Controls.ComboBox)e;
				this.NameComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnPageNameSelectionChanged);
				return;
			case 19:
				this.NameHintLabel = (System.Windows.Controls.Label)e;
				return;
			case 20:
				this.ColumnLabel = (System.Windows.Controls.Label)e;
				return;
			case 21:
				this.PageWidthBox = (System.Windows.Controls.TextBox)e;
				this.PageWidthBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnPageTextChanged);
				this.PageWidthBox.KeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				this.PageWidthBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				return;
			case 22:
				this.FieldLabel = (System.Windows.Controls.Label)e;
				return;
			case 23:
				this.FieldCaption = (System.Windows.Controls.Label)e;
				return;
			case 24:
				this.PageHeightBox = (System.Windows.Controls.TextBox)e;
				this.PageHeightBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnPageTextChanged);
				this.PageHeightBox.KeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				this.PageHeightBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				return;
			case 25:
				this.AddButton = (System.Windows.Controls.Button)e;
				this.AddButton.Click += new System.Windows.RoutedEventHandler(this.OnUnitChanged);
				return;
			case 26:
				this.ApplyButton = (System.Windows.Controls.Button)e;
				this.ApplyButton.Click += new System.Windows.RoutedEventHandler(this.OnOrientationClick);
				return;
			case 27:
				this.SignLabel = (System.Windows.Controls.Label)e;
				return;
			case 28:
				this.LeftMarginBox = (System.Windows.Controls.TextBox)e;
				this.LeftMarginBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnPageTextChanged);
				this.LeftMarginBox.KeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				this.LeftMarginBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				return;
			case 29:
				this.HeightLabel = (System.Windows.Controls.Label)e;
				return;
			case 30:
				this.RightMarginBox = (System.Windows.Controls.TextBox)e;
				this.RightMarginBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnPageTextChanged);
				this.RightMarginBox.KeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				this.RightMarginBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				return;
			case 31:
				this.OffsetLabel = (System.Windows.Controls.Label)e;
				return;
			case 32:
				this.TopMarginBox = (System.Windows.Controls.TextBox)e;
				this.TopMarginBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnPageTextChanged);
				this.TopMarginBox.KeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				this.TopMarginBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				return;
			case 33:
				this.PeriodLabel = (System.Windows.Controls.Label)e;
				return;
			case 34:
				this.BottomMarginBox = (System.Windows.Controls.TextBox)e;
				this.BottomMarginBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnPageTextChanged);
				this.BottomMarginBox.KeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				this.BottomMarginBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				return;
			case 35:
				this.OrientationLabel = (System.Windows.Controls.Label)e;
				return;
			case 36:
				this.OrientationCombo = (System.Windows.Controls.ComboBox)e;
				return;
			case 37:
				this.CellLabel = (System.Windows.Controls.Label)e;
				return;
			case 38:
				this.FrontSheetGrid = (System.Windows.Controls.DataGrid)e;
				this.FrontSheetGrid.CurrentCellChanged += new System.EventHandler<System.EventArgs>(this.OnAutoFillChanged);
				return;
			case 39:
				this.MarginHeaderLabel = (System.Windows.Controls.Label)e;
				return;
			case 40:
				this.AlignBox = (System.Windows.Controls.ComboBox)e;
				AlignBox.SelectionChanged += delegate(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
				{
					if (this.isLoading)
					{
						return;
					}
					this.ApplyBackSides();
					this.ApplyPageLayout();
				};
				return;
			case 41:
				this.AlignLabel = (System.Windows.Controls.Label)e;
				return;
			case 42:
				this.ApplyCheckBox = (System.Windows.Controls.CheckBox)e;
				return;
			case 43:
				this.BackSheetGrid = (System.Windows.Controls.DataGrid)e;
				this.BackSheetGrid.CurrentCellChanged += delegate(object sender, System.EventArgs args)
				{
					this.ApplyPageLayout();
				};
				return;
			case 44:
				this.PageLabel = (System.Windows.Controls.Label)e;
				return;
			case 45:
				this.ModeCombo = (System.Windows.Controls.ComboBox)e;
				ModeCombo.SelectionChanged += delegate(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
				{
					if (this.isLoading)
					{
						return;
					}
					if (this.CategoryBox.SelectedIndex == 1 && this.ModeCombo.SelectedIndex == 0)
					{
						this.CategoryPanel.Visibility = System.Windows.Visibility.Visible;
						return;
					}
					this.CategoryPanel.Visibility = System.Windows.Visibility.Collapsed;
				};
				return;
			case 46:
				this.ModeLabel = (System.Windows.Controls.Label)e;
				return;
			case 47:
				this.PageCountCombo = (System.Windows.Controls.ComboBox)e;
				this.PageCountCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnPageCountChanged);
				return;
			case 48:
				this.DetailPanel = (System.Windows.Controls.StackPanel)e;
				return;
			case 49:
				this.DetailLabel = (System.Windows.Controls.Label)e;
				return;
			case 50:
				this.DetailTextBox = (System.Windows.Controls.TextBox)e;
				this.DetailTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnPageTextChanged);
				this.DetailTextBox.KeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				this.DetailTextBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				return;
			case 51:
				this.DetailHintLabel = (System.Windows.Controls.Label)e;
				return;
			case 52:
				this.CategoryBox = (System.Windows.Controls.ComboBox)e;
				CategoryBox.SelectionChanged += delegate(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
				{
					if (this.isLoading)
					{
						return;
					}
					if (this.CategoryBox.SelectedIndex == 1 && this.ModeCombo.SelectedIndex == 0)
					{
						this.CategoryPanel.Visibility = System.Windows.Visibility.Visible;
					}
					else
					{
						this.CategoryPanel.Visibility = System.Windows.Visibility.Collapsed;
					}
					this.ApplyPageLayout();
				};
				return;
			case 53:
				this.CategoryPanel = (System.Windows.Controls.StackPanel)e;
				return;
			case 54:
				this.ColorLabel = (System.Windows.Controls.Label)e;
				return;
			case 55:
				this.ColorCombo = (System.Windows.Controls.ComboBox)e;
				return;
			case 56:
				this.ExtraHintLabel = (System.Windows.Controls.Label)e;
				return;
			case 57:
				this.BunchBox = (System.Windows.Controls.ComboBox)e;
				BunchBox.SelectionChanged += delegate(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
				{
					if (this.isLoading)
					{
						return;
					}
					this.pageCountBox.Text = System.Convert.ToString(System.Convert.ToInt32(this.PageCountCombo.SelectedItem) * 2 * System.Convert.ToInt32(this.CopiesCombo.SelectedItem));
					this.ApplyPageLayout();
				};
				return;
			case 58:
				this.ResultLabel = (System.Windows.Controls.Label)e;
				return;
			case 59:
				this.CopiesCombo = (System.Windows.Controls.ComboBox)e;
				CopiesCombo.SelectionChanged += delegate(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
				{
					if (this.isLoading)
					{
						return;
					}
					this.pageCountBox.Text = System.Convert.ToString(System.Convert.ToInt32(this.PageCountCombo.SelectedItem) * 2 * System.Convert.ToInt32(this.CopiesCombo.SelectedItem));
					this.ApplyPageLayout();
				};
				return;
			case 60:
				this.FontCombo = (System.Windows.Controls.ComboBox)e;
				this.FontCombo.SelectionChanged += delegate(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
				{
					if (this.isLoading)
					{
						return;
					}
					if (this.FontCombo.SelectedIndex == 0)
					{
						this.FoldLayerBorder.BorderThickness = new System.Windows.Thickness(0.1);
						this.showCellBorders = true;
					}
					else
					{
						this.showCellBorders = false;
						this.FoldLayerBorder.BorderThickness = new System.Windows.Thickness(0.0);
					}
					if (this.PageCountCombo.SelectedIndex > 0)
					{
						this.ApplyPageLayout();
					}
				};
				return;
			case 61:
				this.BorderColorCombo = (System.Windows.Controls.ComboBox)e;
				this.BorderColorCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnBorderColorChanged);
				return;
			case 62:
				this.AlignCombo = (System.Windows.Controls.ComboBox)e;
				this.AlignCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnCenterLineChanged);
				return;
			case 63:
				this.JustifyCombo = (System.Windows.Controls.ComboBox)e;
				JustifyCombo.SelectionChanged += delegate(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
				{
					if (this.isLoading)
					{
						return;
					}
					this.foldMarkColor = this.JustifyCombo.SelectedItem.ToString();
					this.ApplyPageLayout();
				};
				return;
			case 64:
				this.CaptionBox = (System.Windows.Controls.ComboBox)e;
				this.CaptionBox.SelectionChanged += delegate(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
				{
					if (this.isLoading)
					{
						return;
					}
					if (this.CaptionBox.SelectedIndex == 0)
					{
						this.FooterLabel.Visibility = System.Windows.Visibility.Visible;
						this.showLabels = true;
					}
					else
					{
						this.FooterLabel.Visibility = System.Windows.Visibility.Collapsed;
						this.showLabels = false;
					}
					if (this.PageCountCombo.SelectedIndex > 0)
					{
						this.ApplyPageLayout();
					}
				};
				return;
			case 65:
				this.BorderBox = (System.Windows.Controls.ComboBox)e;
				this.BorderBox.SelectionChanged += delegate(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
				{
					if (this.isLoading)
					{
						return;
					}
					this.labelBackground = this.BorderBox.SelectedItem.ToString();
					this.ApplyPageLayout();
				};
				return;
			case 66:
				this.FirstOptionComboBox = (System.Windows.Controls.ComboBox)e;
				this.FirstOptionComboBox.SelectionChanged += delegate(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
				{
					if (this.isLoading)
					{
						return;
					}
					if (this.FirstOptionComboBox.SelectedIndex == 0)
					{
						this.isFirstOptionSet = true;
					}
					else
					{
						this.isFirstOptionSet = false;
					}
					if (this.PageCountCombo.SelectedIndex > 0)
					{
						this.ApplyPageLayout();
					}
				};
				return;
			case 67:
				this.AltColorCombo = (System.Windows.Controls.ComboBox)e;
				this.AltColorCombo.SelectionChanged += delegate(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
				{
					if (this.isLoading)
					{
						return;
					}
					this.altColor = this.AltColorCombo.SelectedItem.ToString();
					this.ApplyPageLayout();
				};
				return;
			case 68:
				this.FirstLabel = (System.Windows.Controls.Label)e;
				return;
			case 69:
				this.leftOffsetBox = (System.Windows.Controls.TextBox)e;
				this.leftOffsetBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnPageTextChanged);
				this.leftOffsetBox.KeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				this.leftOffsetBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				return;
			case 70:
				this.PageTextLabel = (System.Windows.Controls.Label)e;
				return;
			case 71:
				this.BleedTopBox = (System.Windows.Controls.TextBox)e;
				this.BleedTopBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnPageTextChanged);
				this.BleedTopBox.KeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				this.BleedTopBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				return;
			case 72:
				this.OffsetLabel2 = (System.Windows.Controls.Label)e;
				return;
			case 73:
				this.BleedRightBox = (System.Windows.Controls.TextBox)e;
				this.BleedRightBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnPageTextChanged);
				this.BleedRightBox.KeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				this.BleedRightBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				return;
			case 74:
				this.FourthLabel = (System.Windows.Controls.Label)e;
				return;
			case 75:
				this.bottomOffsetBox = (System.Windows.Controls.TextBox)e;
				this.bottomOffsetBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnPageTextChanged);
				this.bottomOffsetBox.KeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				this.bottomOffsetBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.HandleNumericKeyDown);
				return;
			case 76:
				this.ButtonOne = (System.Windows.Controls.Button)e;
				this.ButtonOne.Click += new System.Windows.RoutedEventHandler(this.CopyPage_Click);
				return;
			case 77:
				this.ButtonTwo = (System.Windows.Controls.Button)e;
				this.ButtonTwo.Click += new System.Windows.RoutedEventHandler(delegate(object sender, System.Windows.RoutedEventArgs args)
				{
					try
					{
						this.currentPageType = this.NameComboBox.Text;
						this.SaveMode = 0;
						string[] array = new string[3];
						array[0] = "Enter the name of the Page that you want to rename.\nYour current Page will be renameed to this Page.";
						array[1] = "Rename Page";
						array[2] = this.NameComboBox.Text;
						DialogOutcome outcome = InputDialog.Prompt(array);
						if (outcome.Result != System.Windows.MessageBoxResult.OK)
						{
							return;
						}
						this.SaveMode = 1;
						this.NameComboBox.Text = outcome.Message;
					}
					catch (System.Exception ex)
					{
						System.Windows.MessageBox.Show(string.Concat(new string[]
						{
							ex.Message,
							" ",
							new System.Diagnostics.StackFrame().GetMethod().Name
						}));
					}
				}
				);
				return;
			case 78:
				this.ButtonThree = (System.Windows.Controls.Button)e;
				this.ButtonThree.Click += new System.Windows.RoutedEventHandler(this.OnSaveClick);
				return;
			case 79:
				this.ButtonFour = (System.Windows.Controls.Button)e;
				this.ButtonFour.Click += new System.Windows.RoutedEventHandler(this.DeleteButton_Click);
				return;
			case 80:
				this.BackButton2 = (System.Windows.Controls.Button)e;
				this.BackButton2.Click += new System.Windows.RoutedEventHandler(this.Close_Click);
				return;
			case 81:
				this.BottomSplitter = (System.Windows.Controls.GridSplitter)e;
				return;
			}
			this.isComponentLoaded = true;
		}
		private static string GetPageType(System.Data.DataRow b)
		{
			return b["pagetype"].ToString();
		}
		private static bool IsNotNull(string b)
		{
			return b != null;
		}
		private static bool HasContent(string b)
		{
			return b != null;
		}
	}
}
