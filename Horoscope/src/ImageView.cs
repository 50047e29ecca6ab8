/*
 * Defines a ListView view whose own style and item style are looked up as resources keyed by this
 * type plus a name.
 */
using System.Windows.Controls;
using System.Windows;


namespace Horoscope
{
    public sealed class ImageView : ViewBase
    {
        protected override object DefaultStyleKey
        {
            get { return new ComponentResourceKey(GetType(), "ImageView"); }
        }

        /// <summary>
        /// Each item container takes the resource keyed "ImageViewItem" under this type.
        /// </summary>
        protected override object ItemContainerDefaultStyleKey
        {
            get { return new ComponentResourceKey(GetType(), "ImageViewItem"); }
        }
    }
}
