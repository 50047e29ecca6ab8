/*
 * Shows a strip of ColorPaletteItem cells in ColourPanel. Setting ColorCount rebuilds the strip,
 * sizing each cell from CellWidth and CellHeight and tagging it with its position as TabIndex.
 * Clicking a cell stores its fill colour, highlights the cell and raises ColorPaletteSelect.
 * Hovering raises ColorPaletteMouseMove with the hovered colour, and leaving raises it with a
 * default colour. The selected cell is tracked twice: by SelectedTabIndex and by a border
 * thickness of 1. findColour can search by either one.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Customised_ColorPalette.xaml
    /// </summary>
    public partial class Customised_ColorPalette : UserControl
    {
        public delegate void ColorPaletteMouseMoveHandler(object sender, System.Windows.Media.Color newColor);
        public delegate void ColorPaletteSelectHandler(object sender, System.Windows.Media.Color newColor);
        public event ColorPaletteMouseMoveHandler ColorPaletteMouseMove;
        public event ColorPaletteSelectHandler ColorPaletteSelect;
        public double CellHeight
        {
            get { return cellHeight; }
            set { cellHeight = value; }
        }
        public double CellWidth
        {
            get { return cellWidth; }
            set { cellWidth = value; }
        }
        public Color CurrentColor
        {
            get { return selectedColor; }
            set { selectedColor = value; }
        }
        public double PaletteHeight
        {
            get { return paletteHeight; }
            set { paletteHeight = value; }
        }
        public System.Windows.Media.Color SelectedColor
        {
            get { return colour; }
            set { colour = value; }
        }

        public double PaletteWidth
        {
            get { return paletteWidth; }
            set { paletteWidth = value; }
        }
        /// <summary>
        /// Write-only. Each assignment clears and rebuilds every cell, and the size properties are
        /// read only here. Set PaletteWidth, PaletteHeight, CellWidth and CellHeight before
        /// ColorCount, because later changes do not reach existing cells.
        /// </summary>
        public int ColorCount
        {
            set
            {
                numberOfColours = value;
                ConstructionColourPanel();
            }
        }
        public int SelectedIndex
        {
            get { return SelectedTabIndex; }
            set
            {
                SelectedTabIndex = value;
                SetControl(value);
            }
        }
        /// <summary>
        /// The public field behind SelectedIndex. SetControl overwrites it with the TabIndex of the
        /// cell it finds.
        /// </summary>
        public int SelectedTabIndex = 0;
        private double cellHeight;
        private double cellWidth;
        private Color selectedColor;
        private double paletteHeight;
        private Color colour;
        private double paletteWidth;
        private int numberOfColours;
        /// <summary>
        /// Stays 1 throughout. SetControl uses it as the selected cell's border thickness, while
        /// unselected cells get 0.2, and SetColour locates the selected cell by matching that
        /// thickness.
        /// </summary>
        private int tabIndex = 1;

        public Customised_ColorPalette()
        {
            InitializeComponent();
            paletteHeight = 20;
            paletteWidth = 410;
            cellHeight = 10;
            cellWidth = 10;
        }

        /// <summary>
        /// Looks up the cell whose TabIndex equals SelectedTabIndex. If no cell matches, the colour
        /// is read from a new item that is not in the panel.
        /// </summary>
        public System.Windows.Media.Color GetColour()
        {
            ColorPaletteItem Result = new ColorPaletteItem();
            Result = findColour(SelectedTabIndex, true);

            return System.Windows.Media.Color.FromRgb(Result.txtRed(), Result.txtGreen(), Result.txtBlue());

        }
        public System.Windows.Media.Color[] GetColours()
        {
            // Builds one entry per cell, in panel order. Any child that is not a ColorPaletteItem
            // makes the cast throw.
            System.Windows.Media.Color[] Result = new Color[ColourPanel.Children.Count];

            for (int i = 0; i < Result.Count(); i = i + 1)
            {
                Result[i] = System.Windows.Media.Color.FromRgb(((ColorPaletteItem)ColourPanel.Children[i]).txtRed(), ((ColorPaletteItem)ColourPanel.Children[i]).txtGreen(), ((ColorPaletteItem)ColourPanel.Children[i]).txtBlue());
            }

            return Result;
        }
        /// <summary>
        /// Stops at the shorter of the two sequences. With 5 cells and 3 colours, only the first 3
        /// cells change and the last 2 keep their colours.
        /// </summary>
        public void InitializeColors(System.Windows.Media.Color[] clr)
        {
            UIElementCollection UIE = ColourPanel.Children;

            for (int i = 0; i < UIE.Count && i < clr.Length; i++)
            {
                var x = (ColorPaletteItem)UIE[i];
                x.SetItem(clr[i]);
            }
        }
        /// <summary>
        /// Targets the highlighted cell, the one whose border thickness equals tabIndex. If no cell
        /// is highlighted, the colour goes to an item outside the panel and the strip does not
        /// change.
        /// </summary>
        public void SetColour(System.Windows.Media.Color clr)
        {
            ColorPaletteItem Result = new ColorPaletteItem();
            Result = findColour(tabIndex, false);
            Result.SetItem(clr);

        }
        /// <summary>
        /// First resets every border to a thin black stroke. Then it outlines the chosen cell in
        /// the inverse of its colour: a cell of RGB (200, 50, 0) gets a (55, 205, 255) stroke.
        /// </summary>
        public void SetControl(int TabIndex)
        {
            foreach (UIElement UI in ColourPanel.Children)
            {
                ColorPaletteItem CPI = (ColorPaletteItem)UI;
                CPI.border.Stroke = Brushes.Black;
                CPI.border.StrokeThickness = .2;
            }

            ColorPaletteItem Item = new ColorPaletteItem();
            Item = findColour(TabIndex, true);
            Item.border.Stroke = new SolidColorBrush(Color.FromRgb(Convert.ToByte(255 - Item.txtRed()), Convert.ToByte(255 - Item.txtGreen()), Convert.ToByte(255 - Item.txtBlue())));
            Item.border.StrokeThickness = tabIndex;
            SelectedTabIndex = Item.TabIndex;

        }

        private void ConstructionColourPanel()
        {
            ColourPanel.Children.Clear();
            ColorPaletteItem CPI = null;
            ColourPanel.Width = paletteWidth;
            paletteBorder.Width = paletteWidth;
            ColourPanel.Height = paletteHeight;
            // The border height is fixed at 20, whatever PaletteHeight holds.
            paletteBorder.Height = 20;

            for (int i = 0; i < numberOfColours; i++)
            {
                CPI = new ColorPaletteItem();
                CPI.TabIndex = i;
                CPI.AssignHeight = cellHeight;
                CPI.AssignWidth = cellWidth;
                ColourPanel.Children.Add(CPI);
            }

        }
        /// <summary>
        /// When SI is false, cells are matched by border thickness; when it is true, they are
        /// matched by TabIndex. Value is a double so it can be compared with both. The first match
        /// wins. With no match the method returns a new item that is not in the panel, so callers
        /// always get a non-null result.
        /// </summary>
        private ColorPaletteItem findColour(double Value, bool SI)
        {
            bool SI1 = true;
            ColorPaletteItem Result = new ColorPaletteItem();
            if (SI == false)
            {
                foreach (UIElement UI in ColourPanel.Children)
                {
                    if (((ColorPaletteItem)UI).border.StrokeThickness == Value)
                    {
                        Result = (ColorPaletteItem)UI;
                        break;
                    }
                }
            }
            else if (SI == SI1)
            {
                foreach (UIElement UI in ColourPanel.Children)
                {
                    if (((ColorPaletteItem)UI).TabIndex == Value)
                    {
                        Result = (ColorPaletteItem)UI;
                        break;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// e.Source must be a ColorPaletteItem whose border Fill is a SolidColorBrush, or the casts
        /// throw. The colour is stored in SelectedColor's backing field before the cell is
        /// highlighted and listeners are notified.
        /// </summary>
        private void ALL_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ColorPaletteItem ALL = null;
            ALL = (ColorPaletteItem)e.Source;
            SolidColorBrush ALL1 = null;
            ALL1 = (SolidColorBrush)ALL.border.Fill;
            colour = ALL1.Color;
            SetControl(ALL.TabIndex);
            if (ColorPaletteSelect != null)
            {
                this.ColorPaletteSelect(this, this.colour);
            }
        }

        /// <summary>
        /// The hovered colour goes into CurrentColor's backing field, and SelectedColor is not
        /// changed.
        /// </summary>
        private void ColourPanel_MouseMove(object sender, MouseEventArgs e)
        {
            ColorPaletteItem ALL = null;
            ALL = (ColorPaletteItem)e.Source;
            SolidColorBrush ALL1 = null;
            ALL1 = (SolidColorBrush)ALL.border.Fill;
            selectedColor = ALL1.Color;
            if (ColorPaletteMouseMove != null)
            {
                this.ColorPaletteMouseMove(this, this.selectedColor);
            }
        }

        /// <summary>
        /// Reports a default Color, with all four channels zero, in place of a hovered colour.
        /// </summary>
        private void ELLIPSE_MouseLeave(object sender, MouseEventArgs e)
        {
            if (ColorPaletteMouseMove != null)
            {
                this.ColorPaletteMouseMove(this, new System.Windows.Media.Color());
            }
        }


    }
}
