/*
 * Builds the name label for a printed page as WPF elements and adds them to Page. The single-label
 * methods pick the text from WorkingSet, the female set or a year-range string. They call
 * ComputeScale, derive font sizes from the larger of ScaleX and ScaleY, and nest a TextBlock in a
 * Grid, inside a Viewbox, inside an outer Grid placed by margins. Two single-label methods hand
 * certain printMode or layoutMode values to a two-name layout, which shows the male name, the
 * female name or both, chosen by the ending of PageLabelPrefix. Every layout writes the shared
 * BaseOffset, SmallFontSize2 and CellFontSize fields, and the date helpers turn one stored number
 * into date and time text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Management;
using System.Printing;
using System.Windows.Markup;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, System.Windows.Markup.IComponentConnector
    {
        
        /// <summary>
        /// Lays out a single centred name label, unless printMode asks for both genders; in that
        /// case the whole job is handed to PrintBothGenderStack. The left and top inputs are
        /// scaled, while right and bottom are used as given.
        /// </summary>
        private void PrintSetNameFirstLayout(double left, double right, double top, double bottom, double width, double height)
        {
            // With RepeatCount other than 1 and printMode other than 3, the label shows
            // WorkingSet.Name unchanged.
            string setName = this.WorkingSet.Name;
            // When RepeatCount is 1 the female set's name is used instead of WorkingSet.Name. Mode 3
            // below can still override it.
            if ((this.RepeatCount == 1))
            {
                setName = DallaRa.GlobalFunction.FemaleSet.Name;
            }
            // This check comes after the RepeatCount check and always starts from WorkingSet.Name, so in
            // mode 3 the female name chosen above is dropped. With Year 2020 the text is
            // "Name(Year 2020-2021)", with no space before the bracket.
            if ((this.printMode == 3))
            {
                setName = (this.WorkingSet.Name + ("(Year " 
                            + (this.Year + ("-" 
                            + ((this.Year + 1) + ")")))));
            }

            // The || and && short-circuit, so ChartSourceText is converted only when printMode is
            // 9. Convert.ToInt32 turns a null string into 0, which keeps the single label, and it
            // throws FormatException for text that is not an integer.
            if (((this.printMode == 2) 
                        || ((this.printMode == 9) 
                        && (System.Convert.ToInt32(GlobalState.ChartSourceText) > 0))))
            {
                // The two-name layout reads the male and female set names itself, so the setName
                // chosen above plays no part on this path.
                this.PrintBothGenderStack(left, right, top, bottom, width, height);
                return;
            }
            double rightMargin;
            double bottomMargin;
            double scale;
            double leftMargin;
            double topMargin;
            Grid outerGrid;
            Viewbox viewbox;
            Grid innerGrid;
            TextBlock label;
            // Only left and top pass through ScaleHorizontal and ScaleVertical; right and bottom
            // go into the margin exactly as the caller gave them.
            rightMargin = right;
            bottomMargin = bottom;
            // Resetting BaseOffset on every call means a value left by an earlier print call does
            // not carry into this one.
            this.BaseOffset = 0;
            // ScaleX and ScaleY are read only after this call, so keep the call ahead of the scale
            // lines.
            this.ComputeScale(width, height);
            // The scale is the larger of ScaleX and ScaleY. Sizes keep growing with whichever value is
            // bigger.
            scale = this.ScaleX;
            if ((this.ScaleX < this.ScaleY))
            {
                scale = this.ScaleY;
            }
            // The product is cast to int, which drops the fraction. For example, BaseSize 10 with
            // scale 1.25 gives 12, and ValueBaseSize 14 with the same scale gives 17. Both values
            // are written to instance fields, so they stay set after this method returns.
            this.SmallFontSize2 = ((int)((this.BaseSize * scale)));
            this.CellFontSize = ((int)((this.ValueBaseSize * scale)));
            // ComputeScale has already run, so these conversions can use the scale state it set.
            leftMargin = this.ScaleHorizontal(left);
            topMargin = this.ScaleVertical(top);
            outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            viewbox = new Viewbox();
            // The margin positions the outer grid inside Page. Its width and height are the
            // caller's size multiplied by WidthScale and HeightScale, and the inner grid below
            // gets the same products.
            outerGrid.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            outerGrid.Width = (width * this.WidthScale);
            outerGrid.Height = (height * this.HeightScale);
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            // With Stretch.Uniform the Viewbox scales the inner grid to fit the outer grid's
            // single cell and keeps its aspect ratio. Both grids have the same width and height.
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            innerGrid = new Grid();
            innerGrid.Width = (width * this.WidthScale);
            innerGrid.Height = (height * this.HeightScale);
            innerGrid.RowDefinitions.Add(new RowDefinition());
            innerGrid.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            label = new TextBlock();
            label.FontSize = this.CellFontSize;
            label.FontFamily = this.Fonts.TextFamily25;
            label.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            label.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            label.Text = setName;
            label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            // The TextBlock has no set width and is centred, so it is as wide as its text and sits
            // in the middle of the inner grid. Justify does not stretch a single line.
            label.TextAlignment = System.Windows.TextAlignment.Justify;
            label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(label, 0);
            Grid.SetColumn(label, 0);
            innerGrid.Children.Add(label);
            viewbox.Child = innerGrid;
            outerGrid.Children.Add(viewbox);
            // Each call adds a new outer grid to Page, so calling a layout twice leaves two labels
            // on the page.
            this.Page.Children.Add(outerGrid);
        }

        /// <summary>
        /// Chooses the text the same way as PrintSetNameFirstLayout but has no two-name branch.
        /// With printMode 2 or 9, this method still draws one label.
        /// </summary>
        private void PrintSetNameLayout(double left, double right, double top, double bottom, double width, double height)
        {
            String setName = WorkingSet.Name;

            if ((this.RepeatCount == 1))
            {
                setName = DallaRa.GlobalFunction.FemaleSet.Name;
            }

            if ((this.printMode == 3))
            {
                setName = (this.WorkingSet.Name + ("(Year " 
                            + (this.Year + ("-" 
                            + ((this.Year + 1) + ")")))));
            }
            double rightMargin;
            double bottomMargin;
            double scale;
            double leftMargin;
            double topMargin;
            Grid outerGrid;
            Viewbox viewbox;
            Grid innerGrid;
            TextBlock label;
            rightMargin = right;
            bottomMargin = bottom;
            this.BaseOffset = 0;
            // ScaleX and ScaleY are read just after this call, so the call has to stay ahead of
            // the scale lines.
            this.ComputeScale(width, height);
            scale = this.ScaleX;
            if ((this.ScaleX < this.ScaleY))
            {
                scale = this.ScaleY;
            }
            // Here too the int cast drops the fraction, and the two font-size fields are
            // overwritten for anything that reads them afterwards.
            this.SmallFontSize2 = ((int)((this.BaseSize * scale)));
            this.CellFontSize = ((int)((this.ValueBaseSize * scale)));
            leftMargin = this.ScaleHorizontal(left);
            topMargin = this.ScaleVertical(top);
            outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            viewbox = new Viewbox();
            outerGrid.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            outerGrid.Width = (width * this.WidthScale);
            outerGrid.Height = (height * this.HeightScale);
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            innerGrid = new Grid();
            innerGrid.Width = (width * this.WidthScale);
            innerGrid.Height = (height * this.HeightScale);
            innerGrid.RowDefinitions.Add(new RowDefinition());
            innerGrid.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            label = new TextBlock();
            label.FontSize = this.CellFontSize;
            label.FontFamily = this.Fonts.TextFamily25;
            label.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            label.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            label.Text = setName;
            label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            label.TextAlignment = System.Windows.TextAlignment.Justify;
            label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(label, 0);
            Grid.SetColumn(label, 0);
            innerGrid.Children.Add(label);
            viewbox.Child = innerGrid;
            outerGrid.Children.Add(viewbox);
            // The nesting order matches the first layout: the label goes in the inner grid, the
            // inner grid in the Viewbox, the Viewbox in the outer grid, and the outer grid in
            // Page.
            this.Page.Children.Add(outerGrid);
        }
        
        /// <summary>
        /// Draws the male and female names for a page. The box uses the unscaled width and
        /// BlockHeight, not the WidthScale and HeightScale products the single-label layouts use. It is
        /// centred instead of left-aligned, and the text is always bold at SmallFontSize2.
        /// </summary>
        private void PrintBothGenderStack(double left, double right, double top, double bottom, double width, double height)
        {
            double leftInput;
            double rightMargin;
            double bottomMargin;

            // The height argument is used only by ComputeScale below; the box height comes from
            // BlockHeight.
            leftInput = left;
            rightMargin = right;
            bottomMargin = bottom;
            this.BaseOffset = 0;
            this.ComputeScale(width, height);
            double scale;
            double leftMargin;
            double topMargin;
            Grid nameGrid;
            TextBlock label;
            scale = this.ScaleX;
            if ((this.ScaleX < this.ScaleY))
            {
                scale = this.ScaleY;
            }
            this.SmallFontSize2 = ((int)((this.BaseSize * scale)));
            this.CellFontSize = ((int)((this.ValueBaseSize * scale)));
            // Only the left and top margins are scaled; right and bottom are used as passed in.
            leftMargin = this.ScaleHorizontal(leftInput);
            topMargin = this.ScaleVertical(top);
            nameGrid = new Grid();
            // nameGrid and container both take the raw width, while the single-label layouts
            // multiply it by WidthScale.
            nameGrid.Width = width;
            nameGrid.Height = this.BlockHeight;
            // Two ColumnDefinitions with default star widths split the row into equal halves.
            // These halves hold the male and female names when both are shown.
            nameGrid.ColumnDefinitions.Add(new ColumnDefinition());
            nameGrid.ColumnDefinitions.Add(new ColumnDefinition());
            StackPanel stack = new StackPanel();
            int row ;
            Grid container;
            // row starts at -1 and is raised once after the single RowDefinition is added, so
            // every label below lands in row 0.
            row=-1;
            container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox;
            // The margin combines the scaled left and top values with the raw right and bottom
            // values. HorizontalAlignment.Center then centres the container instead of pinning it
            // to the left.
            container.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            container.Width = width;
            container.Height = this.BlockHeight;
            container.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // The row and column set here place the StackPanel in the container's single cell.
            // Inside the StackPanel, the Viewbox holding nameGrid is its only child.
            Grid.SetRow(stack, 0);
            Grid.SetColumn(stack, 0);
            nameGrid.RowDefinitions.Add(new RowDefinition());
            row=row + 1;
            viewbox = new Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            // EndsWith is case-sensitive here, so a lowercase ending matches neither branch and
            // both names are shown. PageLabelPrefix must not be null, since EndsWith is called on
            // it directly.
            if (this.PageLabelPrefix.EndsWith("M"))
            {
                label = new TextBlock();
                label.FontSize = this.SmallFontSize2;
                label.FontFamily = this.Fonts.TextFamily25;
                label.FontWeight = System.Windows.FontWeights.Bold;
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                label.Text = DallaRa.GlobalFunction.MaleSet.Name;
                Grid.SetRow(label, row);
                Grid.SetColumn(label, 0);
                // A span of 2 lets the one name use the full width of both columns, so it is
                // centred across the whole box.
                Grid.SetColumnSpan(label, 2);
                nameGrid.Children.Add(label);
            }
            else
            {
                // This check is reached only when the prefix does not end in "M", so a prefix
                // ending in "M" never shows the female name alone.
                if (this.PageLabelPrefix.EndsWith("F"))
                {
                    label = new TextBlock();
                    label.FontSize = this.SmallFontSize2;
                    label.FontFamily = this.Fonts.TextFamily25;
                    label.FontWeight = System.Windows.FontWeights.Bold;
                    label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    label.Text = DallaRa.GlobalFunction.FemaleSet.Name;
                    Grid.SetRow(label, row);
                    Grid.SetColumn(label, 0);
                    Grid.SetColumnSpan(label, 2);
                    nameGrid.Children.Add(label);
                }
                else
                {
                    // With any other ending, the male name goes in column 0 and the female name in
                    // column 1, each centred in its own half.
                    label = new TextBlock();
                    label.FontSize = this.SmallFontSize2;
                    label.FontFamily = this.Fonts.TextFamily25;
                    label.FontWeight = System.Windows.FontWeights.Bold;
                    label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    label.Text = DallaRa.GlobalFunction.MaleSet.Name;
                    Grid.SetRow(label, row);
                    Grid.SetColumn(label, 0);
                    nameGrid.Children.Add(label);

                    label = new TextBlock();
                    label.FontSize = this.SmallFontSize2;
                    label.FontFamily = this.Fonts.TextFamily25;
                    label.FontWeight = System.Windows.FontWeights.Bold;
                    label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    label.Text = DallaRa.GlobalFunction.FemaleSet.Name;
                    // The zero margin adds no spacing, so the female label sits in its column just
                    // as the male label does.
                    label.Margin = new System.Windows.Thickness(0, 0, 0, 0);
                    Grid.SetRow(label, row);
                    Grid.SetColumn(label, 1);
                    nameGrid.Children.Add(label);
                }
            }
            // The Viewbox wraps nameGrid, the StackPanel wraps the Viewbox, and the container is
            // the one element added to Page.
            viewbox.Child = nameGrid;
            stack.Children.Add(viewbox);
            container.Children.Add(stack);
            this.Page.Children.Add(container);
        }

        /// <summary>
        /// This is the alternate placement of the name label. It uses ComputeScale, ScaleHorizontal and ScaleVertical instead
        /// of ComputeScale, ScaleHorizontal and ScaleVertical, and otherwise builds the same single centred label.
        /// </summary>
        private void PrintSetNameAltLayout(double left, double right, double top, double bottom, double width, double height)
        {
            string setName = this.WorkingSet.Name;

            if ((this.RepeatCount == 1))
            {
                setName = DallaRa.GlobalFunction.FemaleSet.Name;
            }
            if ((this.printMode == 3))
            {
                setName = (this.WorkingSet.Name + ("(Year " 
                            + (this.Year + ("-" 
                            + ((this.Year + 1) + ")")))));
            }
            // This condition adds layoutMode 2 to the printMode checks of the first layout, so
            // layoutMode 2 alone is enough to switch to two names. ChartSourceText is still
            // converted only when printMode is 9 and no earlier operand was true.
            if (((this.printMode == 2) 
                        || ((this.layoutMode == 2) 
                        || ((this.printMode == 9) 
                        && (System.Convert.ToInt32(GlobalState.ChartSourceText) > 0)))))
            {
                // The two-name grid picks its own names from MaleSet and FemaleSet, so setName is
                // not passed on.
                this.PrintBothGenderGrid(left, right, top, bottom, width, height);
                return;
            }
            double rightMargin;
            double bottomMargin;
            double scale;
            double leftMargin;
            double topMargin;
            Grid outerGrid;
            Viewbox viewbox;
            Grid innerGrid;
            TextBlock label;
            rightMargin = right;
            bottomMargin = bottom;
            this.BaseOffset = 0;
            // ScaleX and ScaleY are read after this call. Moving the scale lines above it would break
            // that order.
            this.ComputeScale(width, height);
            // Taking the larger factor means the font grows with whichever axis scaled more. For
            // example, ScaleX 0.8 and ScaleY 1.1 give scale 1.1.
            scale = this.ScaleX;
            if ((this.ScaleX < this.ScaleY))
            {
                scale = this.ScaleY;
            }
            this.SmallFontSize2 = ((int)((this.BaseSize * scale)));
            this.CellFontSize = ((int)((this.ValueBaseSize * scale)));
            leftMargin = this.ScaleHorizontal(left);
            topMargin = this.ScaleVertical(top);
            outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            viewbox = new Viewbox();
            outerGrid.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            outerGrid.Width = (width * this.WidthScale);
            outerGrid.Height = (height * this.HeightScale);
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            innerGrid = new Grid();
            innerGrid.Width = (width * this.WidthScale);
            innerGrid.Height = (height * this.HeightScale);
            innerGrid.RowDefinitions.Add(new RowDefinition());
            innerGrid.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            label = new TextBlock();
            label.FontSize = this.CellFontSize;
            label.FontFamily = this.Fonts.TextFamily25;
            label.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            label.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            label.Text = setName;
            label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            label.TextAlignment = System.Windows.TextAlignment.Justify;
            label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(label, 0);
            Grid.SetColumn(label, 0);
            innerGrid.Children.Add(label);
            viewbox.Child = innerGrid;
            outerGrid.Children.Add(viewbox);
            this.Page.Children.Add(outerGrid);
        }

        /// <summary>
        /// Builds the same single label as PrintSetNameAltLayout, but has no two-name branch.
        /// printMode 2 or 9 and layoutMode 2 leave the label as one name.
        /// </summary>
        private void PrintSetNameAltPlain(double left, double right, double top, double bottom, double width, double height)
        {
            string setName = this.WorkingSet.Name;
            if ((this.RepeatCount == 1))
            {
                setName = DallaRa.GlobalFunction.FemaleSet.Name;
            }
            if ((this.printMode == 3))
            {
                setName = (this.WorkingSet.Name + ("(Year " 
                            + (this.Year + ("-" 
                            + ((this.Year + 1) + ")")))));
            }
            double rightMargin;
            double bottomMargin;
            double scale;
            double leftMargin;
            double topMargin;
            Grid outerGrid;
            Viewbox viewbox;
            Grid innerGrid;
            TextBlock label;
            rightMargin = right;
            bottomMargin = bottom;
            this.BaseOffset = 0;
            // ScaleX and ScaleY are read only after this call, so the call must stay ahead of the
            // comparison below.
            this.ComputeScale(width, height);
            scale = this.ScaleX;
            if ((this.ScaleX < this.ScaleY))
            {
                scale = this.ScaleY;
            }
            this.SmallFontSize2 = ((int)((this.BaseSize * scale)));
            this.CellFontSize = ((int)((this.ValueBaseSize * scale)));
            leftMargin = this.ScaleHorizontal(left);
            topMargin = this.ScaleVertical(top);
            outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            viewbox = new Viewbox();
            outerGrid.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            outerGrid.Width = (width * this.WidthScale);
            outerGrid.Height = (height * this.HeightScale);
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            innerGrid = new Grid();
            innerGrid.Width = (width * this.WidthScale);
            innerGrid.Height = (height * this.HeightScale);
            innerGrid.RowDefinitions.Add(new RowDefinition());
            innerGrid.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            label = new TextBlock();
            label.FontSize = this.CellFontSize;
            label.FontFamily = this.Fonts.TextFamily25;
            label.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            label.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // The text here has already gone through the RepeatCount and printMode 3 choices
            // above, in that order.
            label.Text = setName;
            label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            label.TextAlignment = System.Windows.TextAlignment.Justify;
            label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(label, 0);
            Grid.SetColumn(label, 0);
            innerGrid.Children.Add(label);
            viewbox.Child = innerGrid;
            outerGrid.Children.Add(viewbox);
            this.Page.Children.Add(outerGrid);
        }

        /// <summary>
        /// This is the two-name layout for the alternate placement. Unlike the stack version, it
        /// sizes the box by WidthScale and HeightScale and uses CellFontSize with the TextStyle05 weight
        /// and style, so both names match the single-label look.
        /// </summary>
        private void PrintBothGenderGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double leftInput;
            double rightMargin;
            double bottomMargin;

            leftInput = left;
            rightMargin = right;
            bottomMargin = bottom;
            // BaseOffset is set to zero before scaling, as in the other layouts, so an earlier
            // value does not carry over.
            this.BaseOffset = 0;
            // ScaleX and ScaleY are read only after this call. Keep it before the scale calculation.
            this.ComputeScale(width, height);
            double scale;
            double leftMargin;
            double topMargin;
            Grid outerGrid;
            Viewbox viewbox;
            TextBlock label;
            int row;
            // row starts at -1 and is raised to 0 after the one RowDefinition is added, so all
            // labels share that row.
            row=-1;
            Grid nameGrid;
            outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            viewbox = new Viewbox();
            scale = this.ScaleX;
            if ((this.ScaleX < this.ScaleY))
            {
                scale = this.ScaleY;
            }
            this.SmallFontSize2 = ((int)((this.BaseSize * scale)));
            this.CellFontSize = ((int)((this.ValueBaseSize * scale)));
            // Only the left and top inputs are scaled; the right and bottom margins are the raw
            // arguments.
            leftMargin = this.ScaleHorizontal(leftInput);
            topMargin = this.ScaleVertical(top);
            outerGrid.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            // The outer grid and nameGrid both use width times WidthScale and height times
            // HeightScale, so this box matches the size of the single-label layouts.
            outerGrid.Width = (width * this.WidthScale);
            outerGrid.Height = (height * this.HeightScale);
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            // Stretch alignment here differs from the Left alignment of the single-label Viewbox,
            // so the Viewbox fills the outer grid's width.
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            viewbox.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            nameGrid = new Grid();
            nameGrid.Width = (width * this.WidthScale);
            nameGrid.Height = (height * this.HeightScale);
            // The two default star columns split nameGrid in half, for the male and female names.
            nameGrid.ColumnDefinitions.Add(new ColumnDefinition());
            nameGrid.ColumnDefinitions.Add(new ColumnDefinition());
            nameGrid.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            nameGrid.RowDefinitions.Add(new RowDefinition());
            row=row + 1;
            // Same case-sensitive ending test as the stack layout: "M" gives the male name across
            // both columns, "F" gives the female name, and any other ending gives both. A null
            // PageLabelPrefix cannot reach the else branch, because EndsWith is called on it
            // first.
            if (this.PageLabelPrefix.EndsWith("M"))
            {
                label = new TextBlock();
                label.FontSize = this.CellFontSize;
                label.FontFamily = this.Fonts.TextFamily25;
                label.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
                label.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                label.Text = DallaRa.GlobalFunction.MaleSet.Name;
                Grid.SetRow(label, row);
                Grid.SetColumn(label, 0);
                Grid.SetColumnSpan(label, 2);
                nameGrid.Children.Add(label);
            }
            else
            {
                if (this.PageLabelPrefix.EndsWith("F"))
                {
                    label = new global::System.Windows.Controls.TextBlock();
                    label.FontSize = this.CellFontSize;
                    label.FontFamily = this.Fonts.TextFamily25;
                    label.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
                    label.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
                    label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    label.Text = DallaRa.GlobalFunction.FemaleSet.Name;
                    Grid.SetRow(label, row);
                    Grid.SetColumn(label, 0);
                    Grid.SetColumnSpan(label, 2);
                    nameGrid.Children.Add(label);
                }
                else
                {
                    // The male name goes in column 0, and the female name follows in column 1.
                    // Both labels use CellFontSize with the TextStyle05 weight and style.
                    label = new TextBlock();
                    label.FontSize = this.CellFontSize;
                    label.FontFamily = this.Fonts.TextFamily25;
                    label.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
                    label.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
                    label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    label.Text = DallaRa.GlobalFunction.MaleSet.Name;
                    Grid.SetRow(label, row);
                    Grid.SetColumn(label, 0);
                    nameGrid.Children.Add(label);

                    label = new TextBlock();
                    label.FontSize = this.CellFontSize;
                    label.FontFamily = this.Fonts.TextFamily25;
                    label.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
                    label.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
                    label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    label.Text = DallaRa.GlobalFunction.FemaleSet.Name;
                    label.Margin = new System.Windows.Thickness(0, 0, 0, 0);
                    Grid.SetRow(label, row);
                    Grid.SetColumn(label, 1);
                    nameGrid.Children.Add(label);
                }
            }
            // Only the outer grid is added to Page. nameGrid reaches the page through the Viewbox.
            viewbox.Child = nameGrid;
            outerGrid.Children.Add(viewbox);
            this.Page.Children.Add(outerGrid);
        }
        /// <summary>
        /// Gives date and time text for a stored number. Both out strings are assigned on each
        /// path, so callers can read them without checking which path ran.
        /// </summary>
        internal void GetDateAndTimeText(double value, out string dateText, out string timeText)
        {
            double number;
            number = value;
            // The test is exact equality on a double, so only this exact value returns the fixed
            // zero strings; any other number, even one very close to it, goes to
            // FormatDateAndTime.
            if ((number == -9999999999))
            {
                dateText = "00/00/0000";
                timeText = "00:00";
            }
            else
            {
                // Every other value, including zero and negative numbers, is passed unchanged to
                // the DallaRa conversion.
                this.FormatDateAndTime(value, out dateText, out timeText);
            }
        }
        
        /// <summary>
        /// Converts one stored number into date text and time text through DallaRa's date and time
        /// types. Callers that need the unknown-value check go through GetDateAndTimeText.
        /// </summary>
        private void FormatDateAndTime(double value, out string dateText, out string timeText)
        {
            DallaRa.DtType date;
            date = new DallaRa.DtType();
            DallaRa.TmType time;
            time = new DallaRa.TmType();
            double dateNumber;
            dateNumber = value;
            // The same number goes to both the date conversion and the time conversion below.
            date.NumToDateType(dateNumber);
            double timeNumber;
            timeNumber = value;
            time.NumToTimeType(timeNumber);
            // The text comes from the DallaRa types' own DateToStr and TimeToStr, so its format is
            // set by those types, not by this method.
            dateText = date.DateToStr();
            timeText = time.TimeToStr();
        }
    }
}
