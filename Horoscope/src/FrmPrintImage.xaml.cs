/*
 * Hosts an ImageCropper control inside PreviewViewer so the user can zoom, choose one of five
 * frame proportions, then crop or save an image. The caller fills SavedImageUrl and ImageName
 * before showing the window, and the Loaded handler builds the cropper and hands it that URL. The
 * frame thumbnails all follow the same steps: reset every border, highlight the clicked one, then
 * push width and height factors and an increment into the cropper before SetDimensions. Crop
 * leaves the cropper's current URL in SavedImageUrl on close, while Done leaves it empty.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace Horoscope
{
    public sealed partial class FrmPrintImage : Window
    {
        public FrmPrintImage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only created in OnImageCroperLoaded, so every other handler here relies on Loaded having
        /// already run.
        /// </summary>
        ImageCropper _imageCropper;
        /// <summary>
        /// Serves as both input and output: it is read on load, and it is overwritten by Crop or
        /// Done just before the window closes.
        /// </summary>
        public string SavedImageUrl;
        /// <summary>
        /// Passed to the cropper before saving and read back afterwards, so it ends up holding
        /// whatever name the cropper settled on.
        /// </summary>
        public string ImageName;
        /// <summary>
        /// True while SetThumbnails refills the combo box, so the SelectionChanged events raised by
        /// ItemsSource and SelectedIndex do not push a zoom into the cropper.
        /// </summary>
        private bool _inProcess;
        /// <summary>
        /// Matches the combo box labels by index, for example index 3 "75%" maps to 0.75.
        /// </summary>
        private double[] _zoomFactorArray;
        /// <summary>
        /// 1 means the frame uses the full width, and 0.9 or 0.8 narrows it; _hFact does the same
        /// for height.
        /// </summary>
        private double _wFact;
        private double _hFact;
        private void OnDoneButtonClick(object sender, RoutedEventArgs e)
        {
            this.SavedImageUrl = "";
            this._imageCropper.ImageUrl = "";
            PreviewViewer.Content = null;
            this.Close();
        }

        /// <summary>
        /// The highlight and factors set here repeat the state that OnThumbnail1MouseUp produces,
        /// so the dialog opens in full-size mode.
        /// </summary>
        private void OnImageCroperLoaded(object sender, RoutedEventArgs e)
        {
            this._imageCropper = new ImageCropper();
            this.SetThumbnails();
            this.SetBorderDefaults();
            FullSizeBorder.BorderBrush = Brushes.Blue;
            FullSizeBorder.BorderThickness = new System.Windows.Thickness(1.5);
            this._wFact = 1;
            this._hFact = 1;
            // 100 is the increment paired with the full-size frame; the 90% frames use 30 and the
            // 80% frames use 10.
            this._imageCropper.increamentVal = 100;
            this._imageCropper.ImageUrl = this.SavedImageUrl;
            // The URL is assigned before the cropper is placed in the viewer.
            PreviewViewer.Content = this._imageCropper;
        }

        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            // Only clears the current selection, and the window stays open.
            this._imageCropper.CancelSelection();
        }

        private void OnCropButtonClick(object sender, RoutedEventArgs e)
        {
            // The URL must be copied before the next line blanks it on the cropper.
            this.SavedImageUrl = this._imageCropper.ImageUrl;
            this._imageCropper.ImageUrl = "";
            PreviewViewer.Content = null;
            this.Close();
        }

        private void OnIncrementZoomButtonClick(object sender, RoutedEventArgs e)
        {
            this._imageCropper.ImgSizeUp();
        }
 
        private void OnDecrementZoomButtonClick(object sender, RoutedEventArgs e)
        {
            this._imageCropper.ImgSizeDown();
        }
        private void OnFitToScreenButtonClick(object sender, RoutedEventArgs e)
        {
        }
        private void OnTextZoomComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this._inProcess)
                return;
            // Maps the chosen row to its factor, for example selecting "50%" (index 4) sets 0.5.
            this._imageCropper.SetZoomFactor = (this._zoomFactorArray[this.zoomComboBox.SelectedIndex]);
        }

        private void SetThumbnails()
        {
            var strArray = new string[14];
            strArray[0] = "200%";
            strArray[1] = "150%";
            strArray[2] = "100%";
            strArray[3] = "75%";
            strArray[4] = "50%";
            strArray[5] = "45%";
            strArray[6] = "40%";
            strArray[7] = "35%";
            strArray[8] = "30%";
            strArray[9] = "25%";
            strArray[10] = "20%";
            strArray[11] = "15%";
            strArray[12] = "10%";
            strArray[13] = "5%";
          
            string[] strArray1 = strArray;
            this._zoomFactorArray = new double[] { 2, 1.5, 1, 0.75, 0.5, 0.45, 0.4, 0.35, 0.3, 0.25, 0.2, 0.15, 0.1, 0.05 };
            // Raise the guard before touching ItemsSource, because clearing and refilling it fires
            // SelectionChanged.
            this._inProcess = true;
            zoomComboBox.ItemsSource = null;
            zoomComboBox.ItemsSource = strArray1;
            // Index 2 is "100%", which is factor 1.
            zoomComboBox.SelectedIndex = 2;
            this._inProcess = false;
        }
        /// <summary>
        /// Sets all five thumbnails to a thin black border, so that after a thumbnail handler runs
        /// only one thumbnail is highlighted.
        /// </summary>
        private void SetBorderDefaults()
        {
            this.FullSizeBorder.BorderBrush = Brushes.Black;
            FullSizeBorder.BorderThickness = new System.Windows.Thickness(0.5);
            this.WidthNinetyBorder.BorderBrush = Brushes.Black;
            WidthNinetyBorder.BorderThickness = new System.Windows.Thickness(0.5);
            this.WidthEightyBorder.BorderBrush = Brushes.Black;
            WidthEightyBorder.BorderThickness = new System.Windows.Thickness(0.5);
            this.HeightNinetyBorder.BorderBrush = Brushes.Black;
            HeightNinetyBorder.BorderThickness = new System.Windows.Thickness(0.5);
            this.HeightEightyBorder.BorderBrush = Brushes.Black;
            HeightEightyBorder.BorderThickness = new System.Windows.Thickness(0.5);
        }
        private void OnThumbnail1MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.SetBorderDefaults();
            FullSizeBorder.BorderBrush = Brushes.Blue;
            FullSizeBorder.BorderThickness =new System.Windows.Thickness(1.5);
            this._wFact = 1;
            this._hFact = 1;
            this._imageCropper.increamentVal = 100;
            // Both factors have to be set before SetDimensions, which is called last.
            this._imageCropper.SetWFact=(this._wFact);
            this._imageCropper.SetHFact=(this._hFact);
            this._imageCropper.SetDimensions();
        }

        private void OnThumbnail2MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.SetBorderDefaults();

            WidthNinetyBorder.BorderBrush =Brushes.Blue;
            WidthNinetyBorder.BorderThickness = new System.Windows.Thickness(1.5);
            this._wFact = 0.9;
            this._hFact = 1;
            this._imageCropper.increamentVal = 30;
            this._imageCropper.SetWFact=(this._wFact);
            this._imageCropper.SetHFact=(this._hFact);
            this._imageCropper.SetDimensions();
        }

        private void OnThumbnail3MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.SetBorderDefaults();

            WidthEightyBorder.BorderBrush =Brushes.Blue;
            WidthEightyBorder.BorderThickness = new System.Windows.Thickness(1.5);
            this._wFact = 0.8;
            this._hFact = 1;
            this._imageCropper.increamentVal = 10;
            this._imageCropper.SetWFact = (this._wFact);
            this._imageCropper.SetHFact = (this._hFact);
            this._imageCropper.SetDimensions();
        }

        private void OnThumbnail4MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.SetBorderDefaults();

            HeightNinetyBorder.BorderBrush = Brushes.Blue;
            HeightNinetyBorder.BorderThickness = new System.Windows.Thickness(1.5);
            this._wFact = 1;
            this._hFact = 0.9;
            this._imageCropper.increamentVal = 30;
            this._imageCropper.SetWFact=(this._wFact);
            this._imageCropper.SetHFact=(this._hFact);
            this._imageCropper.SetDimensions();
        }

        private void OnThumbnail5MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.SetBorderDefaults();

            HeightEightyBorder.BorderBrush = Brushes.Blue;
            HeightEightyBorder.BorderThickness = new System.Windows.Thickness(1.5);
            this._wFact = 1;
            this._hFact = 0.8;
            this._imageCropper.increamentVal = 10;
            this._imageCropper.SetWFact=(this._wFact);
            this._imageCropper.SetHFact=(this._hFact);
            this._imageCropper.SetDimensions();
        }

        /// <summary>
        /// Saving does not close the window, so the user can keep cropping or press Crop or Done
        /// afterwards.
        /// </summary>
        private void OnSaveButtonClick(object sender, RoutedEventArgs e)
        {
            _imageCropper.strImgName = ImageName;
            _imageCropper.SaveCroppedImage();
            ImageName = _imageCropper.strImgName;
        }
    }
}
