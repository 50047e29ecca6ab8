using ChartMaster;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Shapes;
using System.Windows.Shell;


namespace ChartMaster {
    public partial class BorderMaster : System.Windows.Window {
        
        private string imgName = "";
        private System.Windows.Media.ImageBrush imgBrush = new System.Windows.Media.ImageBrush();
        
        public BorderMaster() {
            InitializeComponent();
        }
        
        private void LoadForm(object sender, System.Windows.RoutedEventArgs e) {
            DrawInnerRectangle();
        }
        
        private void btnSetBorderSize_Click(object sender, System.Windows.RoutedEventArgs e) {
            PreviewBorder.Width = System.Convert.ToInt32(LeftBorderBox.Text) + System.Convert.ToInt32(RightBorderBox.Text) + 2;
            PreviewBorder.Height = System.Convert.ToInt32(TopBorderBox.Text) + System.Convert.ToInt32(BottomBorderBox.Text) + 2;
        }
        
        private void btnDrawRect_Click(object sender, System.Windows.RoutedEventArgs e) {
            if (imgName == "") {
                PreviewBorder.Width = System.Convert.ToInt32(InnerWidthBox.Text) + System.Convert.ToInt32(InnerXBox.Text) + 2;
                PreviewBorder.Height = System.Convert.ToInt32(InnerHeightBox.Text) + System.Convert.ToInt32(InnerYBox.Text) + 2;
            }
            InnerCanvas.Width = System.Convert.ToInt32(InnerWidthBox.Text);
            InnerCanvas.Height = System.Convert.ToInt32(InnerHeightBox.Text);
            DrawInnerRectangle();
        }
        
        private void OpenFile_Click(object sender, System.Windows.RoutedEventArgs e) {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = "Image Files|*.jpg;*.gif;*.png;*.bmp";
            dialog.RestoreDirectory = true;
            dialog.FilterIndex = 1;
            dialog.InitialDirectory = System.IO.Directory.GetCurrentDirectory() + "\\DataBase";
            imgName = "";
            if (dialog.ShowDialog().Value) {
                string[] parts = dialog.FileName.Split(new char[] { '\\' });
                imgName = parts[parts.Length - 1];
                imgBrush.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(dialog.FileName));
                PreviewBorder.Background = imgBrush;
                PreviewBorder.Width = System.Convert.ToInt32(LeftBorderBox.Text) + System.Convert.ToInt32(RightBorderBox.Text) + 2;
                PreviewBorder.Height = System.Convert.ToInt32(TopBorderBox.Text) + System.Convert.ToInt32(BottomBorderBox.Text) + 2;
            }
        }
        
        private void btnSave_Click(object sender, System.Windows.RoutedEventArgs e) {
            if (System.Windows.MessageBox.Show("Do you want to save it?", "Question", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) != System.Windows.MessageBoxResult.Yes) {
                return;
            }
            string sql = "Select count(*) from BorderDesign where BorderName like '" + imgName.Replace("'", "''") + "'";
            int count = System.Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(sql, "ChartMaster", false));
            if (count == 0) {
                string[] names = new string[8];
                object[] values = new object[8];
                for (int i = 0; i < names.Length; i++) {
                    names[i] = "@p" + (i + 1);
                }
                sql = "insert into BorderDesign(BorderName,BorderW,BorderH,InnerX,InnerY,InnerW,InnerH,SelectedFlag) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8)";
                values[0] = imgName;
                values[1] = System.Convert.ToInt32(LeftBorderBox.Text);
                values[2] = System.Convert.ToInt32(TopBorderBox.Text);
                values[3] = System.Convert.ToInt32(InnerXBox.Text);
                values[4] = System.Convert.ToInt32(InnerYBox.Text);
                values[5] = System.Convert.ToInt32(InnerWidthBox.Text);
                values[6] = System.Convert.ToInt32(InnerHeightBox.Text);
                values[7] = 0;
                DallaRa.DBModule.GetExecuteNonQuery(sql, names, values, "ChartMaster", false);
            }
            else {
                string[] names = new string[7];
                object[] values = new object[7];
                for (int i = 0; i < names.Length; i++) {
                    names[i] = "@p" + (i + 1);
                }
                sql = "Update BorderDesign set BorderW=@p2,BorderH=@p3,InnerX=@p4,InnerY=@p5,InnerW=@p6,InnerH=@p7 where BorderName=@p1";
                values[0] = imgName;
                values[1] = System.Convert.ToInt32(LeftBorderBox.Text);
                values[2] = System.Convert.ToInt32(TopBorderBox.Text);
                values[3] = System.Convert.ToInt32(InnerXBox.Text);
                values[4] = System.Convert.ToInt32(InnerYBox.Text);
                values[5] = System.Convert.ToInt32(InnerWidthBox.Text);
                values[6] = System.Convert.ToInt32(InnerHeightBox.Text);
                DallaRa.DBModule.GetExecuteNonQuery(sql, names, values, "ChartMaster", false);
            }
        }
        
        private void btnDelete_Click(object sender, System.Windows.RoutedEventArgs e) {
            imgName = "";
            PreviewBorder.Background = null;
            PreviewBorder.Width = System.Convert.ToInt32(InnerWidthBox.Text) + System.Convert.ToInt32(InnerXBox.Text) + 2;
            PreviewBorder.Height = System.Convert.ToInt32(InnerHeightBox.Text) + System.Convert.ToInt32(InnerYBox.Text) + 2;
        }
        
        private void DrawInnerRectangle() {
            InnerCanvas.Children.Clear();
            System.Windows.Shapes.Rectangle rect = new System.Windows.Shapes.Rectangle();
            rect.Name = "rect";
            System.Windows.Controls.Canvas.SetLeft(rect, System.Convert.ToDouble(InnerXBox.Text));
            System.Windows.Controls.Canvas.SetTop(rect, System.Convert.ToDouble(InnerYBox.Text));
            rect.Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
            rect.StrokeThickness = 1d;
            rect.Width = System.Convert.ToDouble(InnerWidthBox.Text);
            rect.Height = System.Convert.ToDouble(InnerHeightBox.Text);
            InnerCanvas.Children.Add(rect);
        }
    }
}
