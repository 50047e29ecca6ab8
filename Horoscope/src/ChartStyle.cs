using System.Drawing;

namespace Horoscope
{
    /// <summary>
    /// The photo that BirthDetails edits (rotate, crop, tone) before it is saved with the birth
    /// record. BirthDetails keeps one as imageEditor and clears it when
    /// the user deletes the photo, before the stored default photo is painted again.
    /// </summary>
    public sealed class ChartStyle
    {
        /// <summary>The image being edited; null when there is none.</summary>
        public Image EditedImage;

        /// <summary>Drops the edited image and frees its bitmap.</summary>
        public void ClearImage()
        {
            if (EditedImage != null)
            {
                EditedImage.Dispose();
                EditedImage = null;
            }
        }
    }
}
