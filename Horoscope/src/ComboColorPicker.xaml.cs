/*
 * Wraps a combo box named ColorPalette that holds ColorViewModel items, and keeps two dependency
 * properties, SelectedBrush and SelectedColor, in step. Setting SelectedBrush copies its colour
 * into SelectedColor. Setting SelectedColor appends the colour to the list if it is missing,
 * replaces SelectedBrush and raises the bubbling ColorChanged routed event. A selection change in
 * the combo raises the plain SelectionChanged event with the current SelectedColor.
 * InitializeColors fills the list and selects the first entry.
 */
namespace Horoscope
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for ComboColorPicker.xaml
    /// </summary>
    public partial class ComboColorPicker : UserControl
    {
        public ComboColorPicker()
        {
            InitializeComponent();
        }

        public event RoutedPropertyChangedEventHandler<Color> ColorChanged
        {
            add { AddHandler(ColorChangedEvent, value); }
            remove { RemoveHandler(ColorChangedEvent, value); }
        }

        public delegate void SelectionChangedHandler(object sender, Color newColor);

        public event SelectionChangedHandler SelectionChanged;
        public static readonly RoutedEvent ColorChangedEvent = EventManager.RegisterRoutedEvent(
        "ColorChanged",
        RoutingStrategy.Bubble,
        typeof(RoutedPropertyChangedEventHandler<Color>),
        typeof(ComboColorPicker));

        /// <summary>
        /// Write-only and hides the inherited Background. Code typed as ComboColorPicker styles the
        /// inner combo, while code using the UserControl type still sets this control's own
        /// background. Foreground below works the same way.
        /// </summary>
        public Brush Background
        {
            set
            {
                this.ColorPalette.Background = value;
            }
        }

        public Brush Foreground
        {
            set
            {
                this.ColorPalette.Foreground = value;
            }
        }

        public int ItemCount
        {
            get
            {
                return this.ColorPalette.Items.Count;
            }
        }

        public Brush SelectedBrush
        {
            get { return (Brush)GetValue(SelectedBrushProperty); }
            set { SetValue(SelectedBrushProperty, value); }
        }

        public static readonly DependencyProperty SelectedBrushProperty =
            DependencyProperty.Register("SelectedBrush", typeof(Brush), typeof(ComboColorPicker), new FrameworkPropertyMetadata(new PropertyChangedCallback(SelectedColorBrush_PropertyChanged)));

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ComboColorPicker), new FrameworkPropertyMetadata(new PropertyChangedCallback(SelectedColorChanged_PropertyChanged)));

        public int SelectedIndex
        {
            get
            {
                return this.ColorPalette.SelectedIndex;
            }
            set
            {
                this.ColorPalette.SelectedIndex = value;
            }
        }

        public void Clear()
        {
            this.ColorPalette.Items.Clear();
        }

        /// <summary>
        /// Adds one item per pair, using the key as the colour and the value as the display name,
        /// then selects index 0. Items are appended after any already present, so call Clear first
        /// to replace the list.
        /// </summary>
        public void InitializeColors(KeyValuePair<Color, string>[] colorsList)
        {
            System.Array.ForEach(colorsList, item => AddColor(item.Key, item.Value));

            this.ColorPalette.SelectedValuePath = "Color";
            this.ColorPalette.SelectedIndex = 0;
        }

        protected virtual void OnColorChanged(Color oldValue, Color newValue)
        {
            RoutedPropertyChangedEventArgs<Color> args = new RoutedPropertyChangedEventArgs<Color>(oldValue, newValue);
            args.RoutedEvent = ColorChangedEvent;
            RaiseEvent(args);
        }

        /// <summary>
        /// Casts the new value to SolidColorBrush, so any other brush type throws
        /// InvalidCastException. The inequality test ends the round trip between the two callbacks:
        /// SelectedColorChanged assigns a new brush whose colour already equals SelectedColor, so
        /// this callback stops there.
        /// </summary>
        private static void SelectedColorBrush_PropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (ComboColorPicker)target;
            var brush = (SolidColorBrush)e.NewValue;

            if (ctrl.SelectedColor != brush.Color)
                ctrl.SelectedColor = brush.Color;
        }

        /// <summary>
        /// Returns early when the colour is unchanged. Otherwise a colour not yet listed is
        /// appended and named by its ToString text, for example "#FFFF0000" for opaque red. The
        /// selected index is not changed. SelectedBrush is then rebuilt and ColorChanged is raised
        /// with the old and new colours.
        /// </summary>
        private static void SelectedColorChanged_PropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = target as ComboColorPicker;
            var newValue = (Color)e.NewValue;
            var oldValue = (Color)e.OldValue;

            if (newValue == oldValue)
                return;

            var item = ctrl.ColorPalette.SelectedValue as ColorViewModel;
            if (item == null || item.Color != newValue)
            {
                if (!ctrl.ContainsColor(newValue))
                    ctrl.AddColor(newValue, newValue.ToString());
            }

            ctrl.SelectedBrush = new SolidColorBrush(newValue);
            ctrl.OnColorChanged(oldValue, newValue);
        }

        private void AddColor(Color c, string name)
        {
            ColorViewModel item = new ColorViewModel();
            item.Color = c;
            item.Name = name;
            this.ColorPalette.Items.Add(item);
        }

        /// <summary>
        /// Passes the value of the SelectedColor property at the moment the combo's selection
        /// changes.
        /// </summary>
        private void ColorPalette_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, SelectedColor);
            }
        }

        /// <summary>
        /// Linear scan of the combo's items. Entries that are not ColorViewModel are skipped.
        /// </summary>
        private bool ContainsColor(Color color)
        {
            foreach (var item in this.ColorPalette.Items)
            {
                var model = item as ColorViewModel;
                if (model != null)
                {
                    if (model.Color == color)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
