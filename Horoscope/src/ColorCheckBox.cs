using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// The check box of the muhurta settings (Muhurta_Master): a box (BoxLabel) and a caption
    /// (CaptionLabel). Each click steps its weight from 0 up to the highest weight and back to 0;
    /// weight 4 means that the group is not applied and stays as it is. The box shows the weight
    /// in the colour of the group's mode, the colours that Muhurta_Master.ColorMaster gives the
    /// Apply button. The pieces of Muhurta_Master name the same value
    /// under two names (SetColorMode/Index/SettingFontSize, SetStateCount/Category and
    /// SettingFontWeight as the highest weight, SetState/CompareWith/SettingWeight).
    /// The box is filled with UnCheckBoxFillColor at weight 0, CheckBoxYesColor at weight 1 and
    /// CheckBoxNoColor at weight 2 or more.
    /// </summary>
    public class ColorCheckBox : StackPanel
    {
        public Label BoxLabel = new Label { Width = 24, HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center, BorderThickness = new System.Windows.Thickness(1), BorderBrush = Brushes.Gray };
        public Label CaptionLabel = new Label();
        private byte state;
        private byte colorMode;
        private byte highestState = 1;
        private Brush uncheckedFill = Brushes.White;
        private Color yesColor = Colors.LightGreen;
        private Color noColor = Colors.LightPink;

        public ColorCheckBox()
        {
            Orientation = Orientation.Horizontal;
            Children.Add(BoxLabel);
            Children.Add(CaptionLabel);
            ShowState();
        }

        public Label Caption { get { return CaptionLabel; } }

        public Brush UnCheckBoxFillColor
        {
            get { return uncheckedFill; }
            set { uncheckedFill = value; ShowState(); }
        }

        public Brush UnCheckBoxOutlineColor
        {
            get { return BoxLabel.BorderBrush; }
            set { BoxLabel.BorderBrush = value; }
        }

        public Color CheckBoxYesColor
        {
            get { return yesColor; }
            set { yesColor = value; ShowState(); }
        }

        public Color CheckBoxNoColor
        {
            get { return noColor; }
            set { noColor = value; ShowState(); }
        }

        public string Text
        {
            get { return CaptionLabel.Content as string; }
            set { CaptionLabel.Content = value; }
        }

        /// <summary>The group's colour mode (0 red, 1 orange, 2 green, 3 blue, else black).</summary>
        public byte Index
        {
            get { return colorMode; }
            set { SetColorMode(value); }
        }

        /// <summary>How many weights a click steps through (2: 0 and 1; 3: 0 to 2).</summary>
        public byte Category
        {
            get { return (byte)(highestState + 1); }
            set { SetStateCount(value); }
        }

        public byte CompareWith
        {
            get { return state; }
            set { SetState(value); }
        }

        public void SetState(byte value)
        {
            state = value;
            ShowState();
        }

        public void SettingWeight(byte value)
        {
            SetState(value);
        }

        public void SetStateCount(int count)
        {
            highestState = (byte)(count - 1);
        }

        public void SettingFontWeight(byte highest)
        {
            highestState = highest;
        }

        public void SetColorMode(byte mode)
        {
            colorMode = mode;
            ShowState();
        }

        public void SettingFontSize(byte mode)
        {
            SetColorMode(mode);
        }

        public byte IfSelected()
        {
            return state;
        }

        /// <summary>
        /// Runs before the screen's own MouseLeftButtonDown handlers, which then read the new
        /// weight with IfSelected.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (state != 4)
            {
                state = (byte)(state >= highestState ? 0 : state + 1);
                ShowState();
            }
            base.OnMouseLeftButtonDown(e);
        }

        private void ShowState()
        {
            BoxLabel.Content = state == 4 ? "-" : (state == 0 ? "" : state.ToString());
            BoxLabel.Background = state == 0 || state == 4 ? uncheckedFill : new SolidColorBrush(state == 1 ? yesColor : noColor);
            switch (colorMode)
            {
                case 0: BoxLabel.Foreground = Brushes.Red; break;
                case 1: BoxLabel.Foreground = Brushes.Orange; break;
                case 2: BoxLabel.Foreground = Brushes.Green; break;
                case 3: BoxLabel.Foreground = Brushes.Blue; break;
                default: BoxLabel.Foreground = Brushes.Black; break;
            }
        }
    }
}
