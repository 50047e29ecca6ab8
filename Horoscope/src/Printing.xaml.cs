using System;
using System.Resources;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Microsoft.Win32;
using System.Windows.Media;
using System.Windows.Xps;
using System.Xml.XPath;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Printing.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Lays out a full cover page sized to width x height: a Hindi title band 40 units tall, a
        /// picture filling what remains after 100 units, and a 60-unit double-bordered package-name
        /// box. Vertical units are multiplied by ScaleY and horizontal insets by ScaleX.
        /// </summary>
        private void AddCoverPage(double width, double height)
        {
            var originX = 0.0d;
            var originY = 0.0d;
            var marginBottom = 0.0d;
            this.BaseOffset = 0;
            this.ComputeScale(width, height);
            var marginLeft = this.ScaleHorizontal(originX);
            var marginTop = this.ScaleVertical(originY);
            var prediction = new global::DallaRa.Prediction();
            var coverPanel = new StackPanel();
            coverPanel.Width = width;
            coverPanel.Height = height;
            coverPanel.Margin = new Thickness(marginLeft, marginTop, originY, marginBottom);
            var scale = this.ScaleX;
            if (this.ScaleX > this.ScaleY)
            {
                scale = this.ScaleY;
            }
            // Averaging with 1.0 halves the distance from full size, so fonts shrink or grow more
            // gently than the page. For example, a scale of 0.6 becomes 0.8 and a scale of 2.0
            // becomes 1.5.
            scale = (scale + 1.0d) / 2.0d;
            this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * scale);
            this.TitleFontSize = (int)((this.HeaderFontBase + this.Padding) * scale);
            this.TitleFontSize2 = (int)(this.TitleFontBase * scale);
            // The three sizes are clamped together and not one by one. When the small size falls
            // under 10 or rises above 26, all three are replaced with a fixed matching set, so the
            // title never ends up smaller than the body text.
            if (this.SmallFontSize2 < 10)
            {
                this.SmallFontSize2 = 8;
                this.TitleFontSize = 14;
                this.TitleFontSize2 = 12;
            }
            else
            {
                if (this.SmallFontSize2 > 26)
                {
                    this.SmallFontSize2 = 26;
                    this.TitleFontSize = 36;
                    this.TitleFontSize2 = 30;
                }
            }

            var hindiStrings = GlobalState.GetLanguageResourceManager("Hindi");
            var headerPanel = new StackPanel();
            headerPanel.HorizontalAlignment = HorizontalAlignment.Center;
            headerPanel.Width = width;
            // The header height scales with ScaleY only. Width is already the full page width, so
            // only the vertical factor is applied.
            headerPanel.Height = 40.0d * this.ScaleY;
            headerPanel.VerticalAlignment = VerticalAlignment.Top;
            var headerBorder = new Border();
            headerBorder.Width = width;
            headerBorder.Height = 40.0d * this.ScaleY;
            var headerBox = new Viewbox();
            headerBox.Stretch = System.Windows.Media.Stretch.Uniform;

            var titleText = new TextBlock()
            {
                FontSize = (double)TitleFontSize
            };
            titleText.FontFamily = Fonts.TextFamily26;
            titleText.FontWeight = GetFontWeight(Fonts.TextStyle09);
            titleText.FontStyle = GetFontStyle(Fonts.TextStyle09);
            titleText.HorizontalAlignment = HorizontalAlignment.Center;
            // The title is the 13th comma-separated entry of the Hindi header string. An entry
            // with fewer than 13 parts throws IndexOutOfRangeException.
            titleText.Text = hindiStrings.GetString("PrnLKHeadStr").Split(',')[12];
            titleText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            titleText.TextAlignment = TextAlignment.Justify;
            titleText.VerticalAlignment = VerticalAlignment.Center;
            headerBox.Child = titleText;
            headerBorder.Child = headerBox;
            headerPanel.Children.Add(headerBorder);
            coverPanel.Children.Add(headerPanel);
            // The picture gets whatever height is left after a 100-unit reserve. That is 40 for
            // the header and 60 for the footer, so the three bands add up to the page height. If
            // ScaleY is large enough for 100 * ScaleY to exceed height, this goes negative.
            var imageHeight = height - 100.0d * this.ScaleY;
            var imageGrid = new Grid();
            imageGrid.Width = width;
            imageGrid.Height = imageHeight;
            var imagePanel = new StackPanel();
            imagePanel.HorizontalAlignment = HorizontalAlignment.Stretch;
            imagePanel.VerticalAlignment = VerticalAlignment.Top;
            var imageBox = new Viewbox();
            imageBox.Stretch = System.Windows.Media.Stretch.Uniform;
            var imageBorder = new Border();
            imageBorder.Width = width;
            imageBorder.Height = imageHeight;
            var imageFolder = GlobalState.InstallFolder + "\\Database\\Images\\Ganeshji\\";
            var imageBrush = new ImageBrush();
            imageBrush.ImageSource = new BitmapImage(new Uri(imageFolder + "Ganeshji.png"));
            imageBorder.Background = imageBrush;
            imageBox.Child = imageBorder;
            imagePanel.Children.Add(imageBox);
            imageGrid.Children.Add(imagePanel);
            coverPanel.Children.Add(imageGrid);
            var outerBorder = new Border();
            outerBorder.BorderThickness = new Thickness(1, 1, 1, 1);
            outerBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            outerBorder.Width = width;
            outerBorder.Height = 60.0d * this.ScaleY;
            var innerBorder = new Border();
            innerBorder.BorderThickness = new Thickness(1, 1, 1, 1);
            innerBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            // The inner border is inset by 10 units on each axis. The horizontal inset is scaled
            // by ScaleX and the vertical one by ScaleY, which produces the double-line frame.
            innerBorder.Width = width - 10.0d * this.ScaleX;
            innerBorder.Height = 60.0d * this.ScaleY - 10.0d * this.ScaleY;
            outerBorder.Child = innerBorder;
            var footerPanel = new StackPanel();
            footerPanel.Width = width;
            footerPanel.Height = 60.0d * this.ScaleY;
            footerPanel.VerticalAlignment = VerticalAlignment.Top;
            var footerBox = new Viewbox();
            footerBox.Stretch = System.Windows.Media.Stretch.Uniform;
            var packageText = new TextBlock()
            {
                FontSize = (double)TitleFontSize
            };
            packageText.FontFamily = Fonts.TextFamily09;
            packageText.FontWeight = GetFontWeight(Fonts.TextStyle09);
            packageText.FontStyle = GetFontStyle(Fonts.TextStyle09);
            packageText.HorizontalAlignment = HorizontalAlignment.Center;
            // The package name is the fifth segment returned by ExpandTemplateSegments, trimmed.
            // The resource manager is passed by ref, so the call can replace LanguageResources.
            packageText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBPackageTypeNm"), ref LanguageResources)[4].Trim();
            packageText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            packageText.TextAlignment = TextAlignment.Justify;
            packageText.VerticalAlignment = VerticalAlignment.Center;
            footerBox.Child = packageText;
            innerBorder.Child = footerBox;
            footerPanel.Children.Add(outerBorder);
            coverPanel.Children.Add(footerPanel);
            Page.Children.Add(coverPanel);
        }

        /// <summary>
        /// Draws the same double-bordered package-name box as the cover footer, but at a
        /// caller-given position and size. It takes the smaller of ScaleX and ScaleY without the
        /// averaging step, so its font follows the page scale at full strength.
        /// </summary>
        private void AddBorderedCell(double left, double right, double top, double bottom, double width, double height)
        {
            this.BaseOffset = 0;
            this.ComputeScale(width, height);
            var scale = this.ScaleX;
            if (this.ScaleX > this.ScaleY)
            {
                scale = this.ScaleY;
            }
            // Only TitleFontSize is recomputed here, with no clamp. This also overwrites the
            // shared field that later layouts read.
            this.TitleFontSize = (int)((this.HeaderFontBase + this.Padding) * scale);
            var marginLeft = this.ScaleHorizontal(left);
            var marginTop = this.ScaleVertical(top);
            var cellPanel = new StackPanel();
            // Width is multiplied by WidthScale and height by HeightScale, which keeps the cell, the
            // border and the content panel the same size.
            cellPanel.Width = width * this.WidthScale;
            cellPanel.Height = height * this.HeightScale;
            // The left and top margins are converted through ScaleHorizontal and ScaleVertical. The right and bottom
            // margins are passed through unchanged.
            cellPanel.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            var outerBorder = new Border();
            outerBorder.BorderThickness = new Thickness(1, 1, 1, 1);
            outerBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            outerBorder.Width = width * this.WidthScale;
            outerBorder.Height = height * this.HeightScale;
            var innerBorder = new Border();
            innerBorder.BorderThickness = new Thickness(1, 1, 1, 1);
            innerBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            innerBorder.Width = width * this.WidthScale - 10.0d * this.ScaleX;
            innerBorder.Height = height * this.HeightScale - 10.0d * this.ScaleY;
            outerBorder.Child = innerBorder;
            var contentPanel = new StackPanel();
            contentPanel.Width = width * this.WidthScale;
            contentPanel.Height = height * this.HeightScale;
            contentPanel.VerticalAlignment = VerticalAlignment.Top;
            var textBox = new Viewbox();
            textBox.Stretch = System.Windows.Media.Stretch.Uniform;
            var labelText = new TextBlock()
            {
                FontSize = (double)TitleFontSize
            };
            labelText.FontFamily = Fonts.TextFamily09;
            labelText.FontWeight = GetFontWeight(Fonts.TextStyle09);
            labelText.FontStyle = GetFontStyle(Fonts.TextStyle09);
            labelText.HorizontalAlignment = HorizontalAlignment.Center;
            labelText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBPackageTypeNm"), ref LanguageResources)[4].Trim();
            labelText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            labelText.TextAlignment = TextAlignment.Justify;
            labelText.VerticalAlignment = VerticalAlignment.Center;
            textBox.Child = labelText;
            innerBorder.Child = textBox;
            contentPanel.Children.Add(outerBorder);
            cellPanel.Children.Add(contentPanel);
            Page.Children.Add(cellPanel);
        }

        /// <summary>
        /// Shows the package-name segment as a plain stretched title, with no border.
        /// </summary>
        private void AddPackageLabel(double left, double right, double top, double bottom, double width, double height)
        {
            this.AddStretchedTitle(GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DBPackageTypeNm"), ref LanguageResources)[4].Trim(), left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Draws a centred bold Hindi heading. Its font size comes from SmallFontSize, and the same
        /// softened scale is used as on the cover page.
        /// </summary>
        private void AddHindiHeading(double left, double right, double top, double bottom, double width, double height)
        {
            this.BaseOffset = 0;
            this.ComputeScale(width, height);
            var scale = this.ScaleX;
            if (this.ScaleX > this.ScaleY)
            {
                scale = this.ScaleY;
            }
            scale = (scale + 1.0d) / 2.0d;
            this.TitleFontSize2 = (int)((this.SmallFontSize + this.Padding) * scale);
            var marginLeft = this.ScaleHorizontal(left);
            var marginTop = this.ScaleVertical(top);
            var headingPanel = new StackPanel();
            headingPanel.Width = width * this.WidthScale;
            headingPanel.Height = height * this.HeightScale;
            headingPanel.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            var headingBox = new Viewbox();
            headingBox.Stretch = System.Windows.Media.Stretch.Uniform;
            var headingStrings = default(ResourceManager);
            // For chart types 0 and 11, the heading text comes from the Hindi resources. For every
            // other type it comes from LanguageResources, so for those the heading follows LanguageResources's language.
            if (ChartType == 0 || ChartType == 11)
            {
                headingStrings = GlobalState.GetLanguageResourceManager("Hindi");
            }
            else
            {
                headingStrings = LanguageResources;
            }
            var textPanel = new StackPanel();
            textPanel.Width = width * this.WidthScale;
            textPanel.Height = height * this.HeightScale;
            textPanel.HorizontalAlignment = HorizontalAlignment.Center;
            var headingText = new TextBlock()
            {
                FontSize = (double)TitleFontSize2
            };
            headingText.FontFamily = Fonts.TextFamily26;
            headingText.FontWeight = FontWeights.Bold;
            headingText.HorizontalAlignment = HorizontalAlignment.Center;
            headingText.TextAlignment = TextAlignment.Center;
            headingText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            // Only the first template segment is shown as the heading.
            headingText.Text = GlobalState.ExpandTemplateSegments(headingStrings.GetString("PrnLKHindiHead"), ref headingStrings)[0];
            textPanel.Children.Add(headingText);
            headingBox.Child = textPanel;
            headingPanel.Children.Add(headingBox);
            Page.Children.Add(headingPanel);
        }

        /// <summary>
        /// Draws the English section heading from the first segment of LanguageResources's header string. It
        /// sizes its font from TitleBaseSize using the softened scale, and uses the TextFamily06 font and
        /// style.
        /// </summary>
        private void AddEnglishHeading(double left, double right, double top, double bottom, double width, double height)
        {
            this.BaseOffset = 0;
            this.ComputeScale(width, height);
            var scale = this.ScaleX;
            if (this.ScaleX > this.ScaleY)
            {
                scale = this.ScaleY;
            }
            scale = (scale + 1.0d) / 2.0d;
            this.TitleFontSize2 = (int)((this.TitleBaseSize + this.Padding) * scale);
            var marginLeft = this.ScaleHorizontal(left);
            var marginTop = this.ScaleVertical(top);
            var headingPanel = new StackPanel();
            headingPanel.Width = width * this.WidthScale;
            headingPanel.Height = height * this.HeightScale;
            headingPanel.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            var headingBox = new Viewbox();
            headingBox.Stretch = System.Windows.Media.Stretch.Uniform;
            var textPanel = new StackPanel();
            textPanel.Width = width * this.WidthScale;
            textPanel.Height = height * this.HeightScale;
            textPanel.HorizontalAlignment = HorizontalAlignment.Center;
            var headingText = new TextBlock();
            headingText.FontSize = (double)TitleFontSize2;
            headingText.FontFamily = Fonts.TextFamily06;
            headingText.FontWeight = GetFontWeight(Fonts.TextStyle06);
            headingText.FontStyle = GetFontStyle(Fonts.TextStyle06);
            headingText.HorizontalAlignment = HorizontalAlignment.Center;
            headingText.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            headingText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnLKHeadStr"), ref LanguageResources)[0];
            textPanel.Children.Add(headingText);
            headingBox.Child = textPanel;
            headingPanel.Children.Add(headingBox);
            Page.Children.Add(headingPanel);
        }
    }
}
