using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
namespace Horoscope
{
	public partial class Page_Binding : System.Windows.Controls.UserControl
	{
		private static string GetPageType(System.Data.DataRow b)
		{
			return b["pagetype"].ToString();
		}
		/// <summary>The filter of the page-entry query, made once from IsNotNull.</summary>
		private static Func<string, bool> filterPredicate;
		private static bool IsNotNull(string b)
		{
			return b != null;
		}
		private static bool HasContent(string b)
		{
			return b != null;
		}
	    // Handlers that the decompiled Connect wired inline
        private void PageNumberCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
        {
        					if (this.isLoading)
        					{
        						return;
        					}
        					this.RenderSheet();
        				}
        private void CountPagesButton_Click(object sender, System.Windows.RoutedEventArgs args)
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
        private void pageCountBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs args)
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
        private void AlignBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
        {
        					if (this.isLoading)
        					{
        						return;
        					}
        					this.ApplyBackSides();
        					this.ApplyPageLayout();
        				}
        private void BackSheetGrid_CurrentCellChanged(object sender, System.EventArgs args)
        {
        					this.ApplyPageLayout();
        				}
        private void ModeCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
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
        				}
        private void CategoryBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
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
        				}
        private void BunchBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
        {
        					if (this.isLoading)
        					{
        						return;
        					}
        					this.pageCountBox.Text = System.Convert.ToString(System.Convert.ToInt32(this.PageCountCombo.SelectedItem) * 2 * System.Convert.ToInt32(this.CopiesCombo.SelectedItem));
        					this.ApplyPageLayout();
        				}
        private void CopiesCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
        {
        					if (this.isLoading)
        					{
        						return;
        					}
        					this.pageCountBox.Text = System.Convert.ToString(System.Convert.ToInt32(this.PageCountCombo.SelectedItem) * 2 * System.Convert.ToInt32(this.CopiesCombo.SelectedItem));
        					this.ApplyPageLayout();
        				}
        private void FontCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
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
        				}
        private void JustifyCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
        {
        					if (this.isLoading)
        					{
        						return;
        					}
        					this.foldMarkColor = this.JustifyCombo.SelectedItem.ToString();
        					this.ApplyPageLayout();
        				}
        private void CaptionBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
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
        				}
        private void BorderBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
        {
        					if (this.isLoading)
        					{
        						return;
        					}
        					this.labelBackground = this.BorderBox.SelectedItem.ToString();
        					this.ApplyPageLayout();
        				}
        private void FirstOptionComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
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
        				}
        private void AltColorCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
        {
        					if (this.isLoading)
        					{
        						return;
        					}
        					this.altColor = this.AltColorCombo.SelectedItem.ToString();
        					this.ApplyPageLayout();
        				}
        private void ButtonTwo_Click(object sender, System.Windows.RoutedEventArgs args)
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
    }
}
