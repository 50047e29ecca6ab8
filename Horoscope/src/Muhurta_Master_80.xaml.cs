/*
 * Gives the Muhurta_Master control small static helpers that apply the shared theme palette to
 * ColorCheckBox controls, turn objects into text and parse strings into bytes. Every colour they
 * use is read through ChartData.ChartPalette, which refers directly to GlobalState.ThemeColors, so
 * the helpers pick up whatever theme is current at the moment they are called. None of the helpers
 * keeps state of its own, and each of the numbered byte parsers hands its string straight to
 * Convert.ToByte.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Controls;
using System.Drawing.Imaging;
namespace Horoscope
{
    public partial class Muhurta_Master : UserControl
    {
        /// <summary>The theme colours that this screen reads as ChartData.ChartPalette: GlobalState.ThemeColors.</summary>
        private static class ChartData
        {
            /// <summary>
            /// Returns a reference to the GlobalState.ThemeColors storage itself rather than a
            /// copy. Each read therefore sees the current theme, and anything assigned through this
            /// property changes the global palette.
            /// </summary>
            public static ref ThemePalette ChartPalette => ref GlobalState.ThemeColors;
        }


        /// <summary>
        /// Builds a new SolidColorBrush on every call. A box styled here keeps its old colours
        /// after a theme change until this helper runs on it again.
        /// </summary>
        static private void ApplyCheckBoxBrushes(ColorCheckBox ccb)
        {
            ccb.UnCheckBoxFillColor = new SolidColorBrush(ChartData.ChartPalette.MyClrBg3);
            ccb.UnCheckBoxOutlineColor = new SolidColorBrush(ChartData.ChartPalette.MyClrBg4);
        }
        /// <summary>
        /// Uses the object's own ToString override. Because the call is made on v itself, a null
        /// argument throws NullReferenceException instead of returning empty text.
        /// </summary>
        static private string ObjectToText(object v)
        {
            return (v.ToString());
        }
        /// <summary>
        /// Works exactly like ObjectToText, so the same null rule applies and both produce
        /// identical strings for the same value.
        /// </summary>
        static private string ObjectToLabel(object v)
        {
            return (v.ToString());
        }
        /// <summary>
        /// Collapsed, unlike Hidden, also removes the box from layout, so neighbouring elements
        /// close up the space it occupied.
        /// </summary>
        static private void CollapseCheckBox(ColorCheckBox ccb)
        {
            ccb.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Assigns the palette value directly without wrapping it in a brush. The box sees the
        /// colour current at this call, not later theme changes.
        /// </summary>
        static private void SetCheckBoxFirstValue(ColorCheckBox ccb)
        {
            ccb.CheckBoxYesColor = ChartData.ChartPalette.MyBtIcoClr3;
        }
        /// <summary>
        /// Pairs with SetCheckBoxFirstValue. The yes and no colours are set separately, so a box
        /// styled by only one keeps its previous colour for the other state.
        /// </summary>
        static private void SetCheckBoxSecondValue(ColorCheckBox ccb)
        {
            ccb.CheckBoxNoColor = ChartData.ChartPalette.MyBtHvrClr1;
        }
        /// <summary>
        /// Convert.ToByte accepts only whole numbers from 0 to 255 in the current culture. For
        /// example, "12" gives 12, "256" throws OverflowException, "abc" throws FormatException,
        /// and a null string gives 0.
        /// </summary>
        static private byte ParseByteValue1(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue2(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue3(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue4(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue5(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue6(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue7(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue8(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue9(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue10(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue11(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue12(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue13(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue14(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue15(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue16(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue17(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue18(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue19(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue20(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue21(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue22(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue23(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue24(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue25(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue26(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue27(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        static private byte ParseByteValue28(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same conversion rules as ParseByteValue1, so callers must still catch format and
        /// overflow failures themselves.
        /// </summary>
        static private byte ParseByteValue29(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }

    }
}
