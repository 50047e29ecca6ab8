using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for ImageCropper.xaml
    /// </summary>
    public partial class ImageCropper : UserControl
    {
        public ImageCropper()
        {
            InitializeComponent();
            wm_cropCanvas = new SelectionCanvas();
            wm_dragCanvas = new DragCanvas();
        }

       
    
        public static readonly DependencyProperty CropperStyleProperty = DependencyProperty.Register("CropperStyle", typeof(Style), typeof(ImageCropper), new UIPropertyMetadata(null, OnCropperStyleChanged));

        public Style CropperStyle
        { get { return (Style)GetValue(CropperStyleProperty); } set { SetValue(CropperStyleProperty, value); } }

        static void OnCropperStyleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var style = e.NewValue as Style;

            // A null style is ignored, so the previous selection style stays in place.
            if (style != null)
            {
                var cropper = (ImageCropper)sender;
                cropper.wm_cropCanvas.SetSelectionStyle(style);

            }
        }
        /// <summary>
        /// Holds the ImageUrl of the ImageCropper Control
        /// </summary>
        private string wm_imageUrl;

        /// <summary>
        /// Holds the BitmapImage loaded from the Source File
        /// </summary>
        BitmapImage wm_bitmapImg;

        /// <summary>
        /// Canvas on which the crop area is selected
        /// </summary>
        SelectionCanvas wm_cropCanvas;

        /// <summary>
        /// DragCanvas Object that holds the child controls and are dragging functionalities are enabled on it
        /// </summary>
        DragCanvas wm_dragCanvas;

        /// <summary>
        /// Image control used to show the image
        /// </summary>
        System.Windows.Controls.Image wm_capImg;

        /// <summary>
        /// Defines the crop area and maintaines its aspect ratio, and default size
        /// </summary>
        Shape wm_cropArea;

        /// <summary>
        /// Left point of Crop Area to crop the image, details should be mapped with the Real Image Size
        /// </summary>
        double wm_left_pt;

        /// <summary>
        /// Top point of Crop Area to crop the image, details should be mapped with the Real Image Size
        /// </summary>
        double wm_top_pt;
               
        string newFileName;
        string OPFolderPath;
                
      public string strImgName;

        double wm_zoomFactor, wm_wFact, wm_hFact; 
        public double increamentVal;
        double wm_prevZoomFactor;
        /// <summary>
        /// Set the ZoomFactor of the image
        /// </summary>
        public double SetZoomFactor
        {
            get { return wm_zoomFactor; }
            set
            {
                wm_prevZoomFactor = wm_zoomFactor;
                wm_zoomFactor = value;
                SetImage();
            }
        }

        /// <summary>
        /// Image to crop, should be available in URL otherwise doesn't crop
        /// </summary>
        public string ImageUrl
        {
            get { return wm_imageUrl; }
            set
            {
                wm_imageUrl = value;
                // Only the empty string clears the control; any other value is loaded as a URI.
                if (wm_imageUrl == "")
                {
                    wm_bitmapImg = null;
                    wm_capImg = null;
                    outerCanvas.Children.Clear();
                    wm_cropCanvas.Children.Clear();
                    wm_dragCanvas.Children.Clear();
                    return;
                }
                cropperGrid.Visibility = Visibility.Hidden;
                CreateImage();
                DisplayImage();
                // Applies only when no style is set; a default that is found then reaches the
                // selection canvas through OnCropperStyleChanged.
                if (CropperStyle == null)
                {
                    var style = rootGrid.TryFindResource("defaultCropperStyle") as Style;
                    if (style != null) { CropperStyle = style; }

                }

            }
        }
        /// <summary>
        /// Width factor that keeps the aspect ratio of the crop area.
        /// </summary>
        public double SetWFact
        {
            get { return wm_wFact; }
            set { wm_wFact = value; }
        }


        public double SetHFact
        {
            get { return wm_hFact; }
            set { wm_hFact = value; }
        }
        /// <summary>
        /// Perfoems internal scaling of image/crop area, 
        /// </summary>
        private void SetImage()
        {
            // The scale center is (0.5, 0.5) in element units, so the image grows from its
            // top-left corner, in step with the canvas sizes set below.
            wm_capImg.RenderTransform = new ScaleTransform(wm_zoomFactor, wm_zoomFactor, .5, .5);

            wm_cropCanvas.Width = wm_bitmapImg.Width * wm_zoomFactor;
            wm_cropCanvas.Height = wm_bitmapImg.Height * wm_zoomFactor;
            outerCanvas.Width = wm_cropCanvas.Width;
            outerCanvas.Height = wm_cropCanvas.Height;

            if (wm_cropArea != null)
            {
                // Scales the current size by the change from the previous zoom, so setting the
                // zoom to 2 twice keeps a 100-wide area at 200.
                wm_cropArea.Width = wm_cropArea.Width * wm_zoomFactor / wm_prevZoomFactor;
                wm_cropArea.Height = wm_cropArea.Height * wm_zoomFactor / wm_prevZoomFactor;
                AdjustCropArea();
            }
        }

        /// <summary>
        /// Allows cropping of the child cropping area
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCrop_Click(object sender, RoutedEventArgs e)
        {
            // Index 1 is the selection shape, added after the image at index 0; without a
            // selection this throws.
            wm_cropArea = (Shape)wm_cropCanvas.Children[1];
            AdjustCropArea();
        }

        /// <summary>
        /// Creates a new Image
        /// </summary>
        private void CreateImage()
        {
            wm_bitmapImg = new BitmapImage(new Uri(wm_imageUrl));
            wm_capImg = new System.Windows.Controls.Image();
            wm_capImg.Source = wm_bitmapImg;

            wm_capImg.RenderTransform = new ScaleTransform(wm_zoomFactor, wm_zoomFactor, .5, .5);
        }
        /// <summary>
        /// Updates the Image and displays it
        /// </summary>
        private void DisplayImage()
        {
            // Builds a new image element, since the old one may still belong to wm_dragCanvas.
            CreateImage();
            wm_cropCanvas.Width = wm_bitmapImg.Width * wm_zoomFactor;
            wm_cropCanvas.Height = wm_bitmapImg.Height * wm_zoomFactor;

            wm_cropCanvas.Children.Clear();
            wm_cropCanvas.SelectionShape = null;
            wm_cropCanvas.Children.Add(wm_capImg);
            outerCanvas.Children.Clear();
            outerCanvas.Width = wm_cropCanvas.Width;
            outerCanvas.Height = wm_cropCanvas.Height;
            // outerCanvas holds one canvas at a time: wm_cropCanvas while selecting and
            // wm_dragCanvas while adjusting.
            outerCanvas.Children.Add(wm_cropCanvas);
        }

        private void AdjustCropArea()
        {

            wm_dragCanvas.Width = wm_bitmapImg.Width * wm_zoomFactor;
            wm_dragCanvas.Height = wm_bitmapImg.Height * wm_zoomFactor;
            outerCanvas.Width = wm_dragCanvas.Width;
            outerCanvas.Height = wm_dragCanvas.Height;
            // A fresh image element is needed because the previous one is still a child of a
            // canvas.
            CreateImage();
            // A shape can have only one parent, so it must leave wm_cropCanvas before it is added
            // to wm_dragCanvas.
            wm_cropCanvas.Children.Remove(wm_cropArea);

            wm_dragCanvas.Children.Clear();
            wm_dragCanvas.Children.Add(wm_capImg);
            wm_dragCanvas.Children.Add(wm_cropArea);

            outerCanvas.Children.Clear();
            outerCanvas.Children.Add(wm_dragCanvas);
        }

        /// <summary>
        /// Deletes tempPath + fixedTempName + i + ".jpg" for each i below CurrentFixedTempIdx, with
        /// no separator added between the parts. For example, "img" and 3 remove img0.jpg to
        /// img2.jpg. The first failure ends the loop and is swallowed.
        /// </summary>
        public void CleanUp(string tempPath, string fixedTempName, long CurrentFixedTempIdx)
        {
            try
            {
                string CurrFilePath = string.Empty;
                for (int i = 0; i < CurrentFixedTempIdx; i++)
                {
                    CurrFilePath = tempPath + fixedTempName + i.ToString() + ".jpg";
                    System.IO.File.Delete(CurrFilePath);
                }
            }
            catch (Exception)
            {


            }
        }
        /// <summary>
        /// Saves the current cropped image to the photo folder and shows it
        /// </summary>
        public void SaveCroppedImage()
        {
            if (resultImage.Source != null)
                resultImage.Source = null;
            try
            {
                wm_left_pt = (Double)wm_cropArea.GetValue(Canvas.LeftProperty);
                wm_top_pt = (Double)wm_cropArea.GetValue(Canvas.TopProperty);

                using (Bitmap orgImg = new Bitmap(wm_imageUrl))
                {
                    // The output size is the crop area's on-screen size, truncated to whole
                    // pixels.
                    Bitmap bitmapImage = new Bitmap((int)wm_cropArea.Width, (int)wm_cropArea.Height);
                    // This is the ratio of the original's dpi to the output's dpi, which converts
                    // WPF units to source pixels. A 300 dpi original against a 96 dpi output gives
                    // 3.125.
                    float fScaleX = 1F / (bitmapImage.HorizontalResolution / orgImg.HorizontalResolution);
                    float fScaleY = 1F / (bitmapImage.VerticalResolution / orgImg.VerticalResolution);
                    // Despite its name, this is the destination passed to DrawImage: the whole
                    // output bitmap.
                    RectangleF sourceRect = new RectangleF(0, 0, bitmapImage.Width, bitmapImage.Height);

                    float fScaleFactorX = (1F / (float)wm_zoomFactor);
                    float fScaleFactorY = (1F / (float)wm_zoomFactor);

                    // This is the region read from the original, in its pixels. Dividing by the
                    // zoom undoes the on-screen scaling, and the dpi ratio turns WPF units into
                    // source pixels. With zoom 2, ratio 1 and left 100, reading starts at x 50.
                    RectangleF destinationRect = new RectangleF(
                    fScaleX * (float)wm_left_pt * (fScaleFactorX), fScaleY * (float)wm_top_pt * (fScaleFactorY),
                   fScaleX * (float)wm_cropArea.Width * fScaleFactorX, fScaleY * (float)wm_cropArea.Height * fScaleFactorY);

                    using (Graphics graphics = System.Drawing.Graphics.FromImage(bitmapImage))
                    {
                        graphics.DrawImage(orgImg, sourceRect, destinationRect, System.Drawing.GraphicsUnit.Pixel);
                    }

                    // Save:
                    OPFolderPath = GlobalState.InstallFolder + "\\Photo";
                    if (!System.IO.Directory.Exists(OPFolderPath))
                    {
                        // if this path is Invalid,         
                        System.IO.Directory.CreateDirectory(OPFolderPath);
                    }

                    OPFolderPath += "\\";

                    OPFolderPath += strImgName + "_Cropped.png";
                    // Removed first so the save replaces an earlier crop with the same name.
                    if (File.Exists(OPFolderPath))
                    {
                        File.Delete(OPFolderPath);
                    }
                    bitmapImage.Save(OPFolderPath, ImageFormat.Png);
                    wm_dragCanvas.ContextMenu = null;

                    BitmapImage bitmapI = new BitmapImage(new Uri(OPFolderPath));
                    resultImage.Source = bitmapI;
                   
                    bitmapI = null;
                    cropperGrid.Visibility = Visibility.Visible;
                    // Clearing this lets the next mouse release pick up a new selection.
                    wm_cropArea = null;
                    // Each later save adds another suffix, so a reloaded crop is never written
                    // over the file it was loaded from.
                    strImgName = strImgName + "_Cropped";
                    bitmapImage = null;




                }
            }
            catch (Exception er)
            {

                // Errors are only shown here; fields set before the failure keep their values.
                MessageBox.Show(er.Message);
            }
        }
        /// <summary>
        /// Loads the cropped image so that it can be cropped again
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDel_Click(object sender, RoutedEventArgs e)
        {
            wm_bitmapImg = null;
            wm_capImg = null;
            // OPFolderPath must be read before it is cleared below; this reloads the saved PNG as
            // the image to crop.
            ImageUrl = OPFolderPath;
            resultImage.Source = null;
            OPFolderPath = "";
            cropperGrid.Visibility = Visibility.Hidden;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            CancelSelection();
        }

        /// <summary>
        /// Keeps wm_cropArea, unlike CancelSelection; after a save it is already null.
        /// </summary>
        private void hintLabel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            cropperGrid.Visibility = Visibility.Hidden;
            DisplayImage();
        }

        public void CancelSelection()
        {
            cropperGrid.Visibility = Visibility.Hidden;
            wm_cropArea = null;
            DisplayImage();
        }


        private void wm_cropCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Acts only while no crop area is held and the result is hidden, so releasing the
            // mouse while adjusting does not pick a new area.
            if (cropperGrid.Visibility == Visibility.Hidden && wm_cropArea == null)
            {
                wm_cropArea = (Shape)wm_cropCanvas.Children[1];
                // Keeps the drawn width and derives the height from the ratio. With factors 4 and
                // 3 and a width of 200, the step count is 50 and the height is 150. wm_wFact must
                // be non-zero.
                increamentVal = wm_cropArea.Width / wm_wFact;
                wm_cropArea.Width = increamentVal * wm_wFact;
                wm_cropArea.Height = increamentVal * wm_hFact;
                AdjustCropArea();
            }
        }

        public void SetDimensions()
        {
            
            // Does nothing until a crop area has been picked.
            if (wm_cropArea != null)
            {
                wm_cropArea.Width = increamentVal * wm_wFact;
                wm_cropArea.Height = increamentVal * wm_hFact;
                AdjustCropArea();
            }
        }

        /// <summary>
        /// One step changes the width by wm_wFact and the height by wm_hFact, which keeps the
        /// ratio; no bound is applied here.
        /// </summary>
        public void ImgSizeUp()
        {
            increamentVal = increamentVal + 1;
            SetDimensions();
        }

        public void ImgSizeDown()
        {
            increamentVal = increamentVal - 1;
            SetDimensions();
        }
    }
}
