/*
 * Lets the user pick an image from a folder and make it the current Ganeshji image by copying it
 * over a fixed file name in ganeshDir. The constructor reads the language, font size, extensions,
 * target file name and folder from GlobalState.ThemeColors. On load the control binds a
 * FileSystemList for that folder and selects the first entry, applies texts, brushes and fonts,
 * then shows the current image. FirstImage previews the list selection, and SecondImage shows the
 * file at ganeshDir/fileName. Browsing rebinds the list to another folder, with DoNothing muting
 * the selection handler while ItemsSource is cleared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DallaRa;

namespace Horoscope
{
public partial class Ganesh_Master : UserControl
{
    /// <summary>
    /// Taken from ThemeColors.yyLang in the constructor; LoadResources uses it to choose the
    /// resource manager.
    /// </summary>
    public byte LanguageCode;
    string[] extensions;
    string fileName;
    int FontSize;
    FontFamily ft_Ganesha;
    string ganeshDir;


    //resource manager for the language
    System.Resources.ResourceManager res_mgr;
    //if true selected index will do nothing
    bool DoNothing = false;


    internal void LoadResources()
    {
        try
        {
            // res_mgr must be assigned before SetTitles runs, because SetTitles reads every label
            // text through it.
            this.res_mgr = GlobalState.GetResourceManager(this.LanguageCode);
            GlobalState.ResetLanguage();
            SetTitles();
        }
        catch (Exception ex) { MessageBox.Show(ex.Message + " " + (new System.Diagnostics.StackFrame().GetMethod().Name)); }
    }

    //set all colors
    internal void ApplyBrushes()
    {
        try
        {
            this.Background = new SolidColorBrush(GlobalState.ThemeColors.AbW);
              
            FirstLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AbYLbl);
            FirstLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.AbYCtlB);
            SecondLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AbYLbl);
            SecondLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.AbYCtlB);
            
            BrowseButton.Background = new SolidColorBrush(GlobalState.ThemeColors.AbYBtn);
            SetButton.Background = new SolidColorBrush(GlobalState.ThemeColors.AbYBtn);
            CloseButton.Background = new SolidColorBrush(GlobalState.ThemeColors.AbYBtn);
            
            BrowseButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AbYBtnF);
            SetButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AbYBtnF);
            CloseButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AbYBtnF);

            FirstSplitter.Background = new SolidColorBrush(GlobalState.ThemeColors.AbYBtn);
            SecondSplitter.Background = new SolidColorBrush(GlobalState.ThemeColors.AbYBtn);
            ThirdSplitter.Background = new SolidColorBrush(GlobalState.ThemeColors.AbYBtn);

            FirstSplitter.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AbYBtnF);
            SecondSplitter.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AbYBtnF);
            ThirdSplitter.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AbYBtnF);
        }
        catch (Exception ex) { MessageBox.Show(ex.Message + " " + (new System.Diagnostics.StackFrame().GetMethod().Name)); }
    }//eof set all colors

    //loaded
    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        try
        {
            // If ganeshDir is null, this throws and the catch below shows the message, so the
            // list, texts, brushes and image are all skipped.
            FolderPathBox.Text = ganeshDir.ToString();
            ImageList.ItemsSource = new FileSystemList(FolderPathBox.Text, this.extensions, this.fileName);
            // Selecting index 0 raises lst_files_SelectionChanged, which loads the left preview.
            ImageList.SelectedIndex = 0;
            // Resources and brushes are applied before the current image, so a failure while
            // loading that image does not skip them.
            LoadResources();
            ApplyBrushes();
            ShowSelectedImage();
        }
        catch (Exception ex) { MessageBox.Show(ex.Message + " " + (new System.Diagnostics.StackFrame().GetMethod().Name)); }
    }//eof loaded      

    //set ganesh png
    private void btn_Set_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // When the selected file already is the target path (compared case-insensitively), no
            // copy is made and success is reported, because File.Copy onto the same file raises an
            // IOException.
            if (ImageList.SelectedItem == null) MessageBox.Show("Please select an image", "Select", MessageBoxButton.OK, MessageBoxImage.Hand);
            else if (string.Equals(((System.IO.FileSystemInfo)ImageList.SelectedItem).FullName, System.IO.Path.GetFullPath(System.IO.Path.Combine(this.ganeshDir, this.fileName)), StringComparison.OrdinalIgnoreCase)) MessageBox.Show("Ganeshji Image Set", "Success", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            else
            {
                // Reads the entry by index from the bound FileSystemList, which is the same entry
                // the null check above tested through SelectedItem.
                FileSystemInfo sel_img_file = ((FileSystemList)ImageList.ItemsSource)[ImageList.SelectedIndex];
                // Overwrite is true, so an existing target file is replaced.
                File.Copy(sel_img_file.FullName, System.IO.Path.Combine(this.ganeshDir, this.fileName), true);
                // Reloads SecondImage from the freshly copied target file.
                ShowSelectedImage();
                MessageBox.Show("Ganeshji Image Set", "Success", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }
        catch (Exception ex) { MessageBox.Show(ex.Message + " " + (new System.Diagnostics.StackFrame().GetMethod().Name)); }
    }//end of click

    //show selected png as current ganeshji
    private void ShowSelectedImage()
    {
        //standard coding not to block the file
        BitmapImage bitmap = new BitmapImage();
        bitmap.BeginInit();
        // The bytes are read fully into memory, so no handle stays open on the target file and a
        // later File.Copy can overwrite it. A missing file throws here, and the exception goes to
        // the caller's catch because this method has none.
        bitmap.StreamSource = new MemoryStream(File.ReadAllBytes(System.IO.Path.Combine(this.ganeshDir, this.fileName)));
        bitmap.EndInit();
        SecondImage.Source = bitmap;
    }//end of show
    //change font size & family
    void SetFonts()
    {
        try
        {
            FirstLabel.FontFamily = GlobalState.ThemeColors.yCFtBold;
            FirstLabel.FontSize = FontSize;
            SecondLabel.FontFamily = GlobalState.ThemeColors.yCFtBold;
            SecondLabel.FontSize = FontSize;
            BrowseButton.FontFamily = GlobalState.ThemeColors.yTFtBtn;
            BrowseButton.FontSize = FontSize;
            SetButton.FontFamily = GlobalState.ThemeColors.yTFtBtn;
            SetButton.FontSize = FontSize;
            CloseButton.FontFamily = GlobalState.ThemeColors.yTFtBtn;
            CloseButton.FontSize = FontSize;
        }
        catch (Exception ex) { MessageBox.Show(ex.Message + " " + (new System.Diagnostics.StackFrame().GetMethod().Name)); }
    }//eof set fonts
    //titles
    void SetTitles()
    {
        try
        {
            // The resource string must split into at least five parts. With fewer, an index
            // exception is caught below, and the remaining labels and SetFonts are skipped.
            string[] strs = GlobalState.SplitLines(res_mgr.GetString("GaneshMasterStr"), ref res_mgr);
            FirstLabel.Content = strs[0];
            SecondLabel.Content = strs[1];
            BrowseButton.Content = strs[2];
            SetButton.Content = strs[3];
            CloseButton.Content = strs[4];
            // Fonts are applied after the texts inside the same try, so a failed text lookup also
            // leaves the default fonts.
            SetFonts();
        }
        catch (Exception ex) { MessageBox.Show(ex.Message + " " + (new System.Diagnostics.StackFrame().GetMethod().Name)); }
    }//eof set titles

    //browse
    private void btn_Select_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            System.Windows.Forms.FolderBrowserDialog folder = new System.Windows.Forms.FolderBrowserDialog();
            folder.Description = "Select folder which contains your Ganeshji Images. The format should be png(Portable Network Group).";
            folder.ShowNewFolderButton = false;
            folder.SelectedPath = FolderPathBox.Text;

            if (folder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FolderPathBox.Text = folder.SelectedPath;
                // Path.GetExtension keeps the dot and the match is an exact string match. For
                // example, "a.png" yields ".png" and matches a ".png" entry, but "A.PNG" yields
                // ".PNG" and matches only if that exact form is listed.
                string[] filenames = Directory.GetFiles(folder.SelectedPath, "*.*", SearchOption.TopDirectoryOnly).Where(s => this.extensions.Contains(System.IO.Path.GetExtension(s))).ToArray();
                if (filenames.Length < 1)
                {
                    // Clearing ItemsSource raises SelectionChanged. Without this flag the handler
                    // would cast the now-null source and index it, which throws.
                    this.DoNothing = true;
                    ImageList.ItemsSource = null;
                    this.DoNothing = false;
                    // The left preview is cleared, but SecondImage keeps the current Ganeshji
                    // image, and FolderPathBox already shows the empty folder.
                    FirstImage.Source = null;
                    MessageBox.Show("Sorry!!!!. No png images in this folder");
                }
                else
                {
                    this.DoNothing = true;
                    ImageList.ItemsSource = null;
                    this.DoNothing = false;
                    // Built from FolderPathBox.Text, which was set to the chosen folder above.
                    ImageList.ItemsSource = new FileSystemList(FolderPathBox.Text, this.extensions, this.fileName);
                    // Fires the selection handler again, which previews the first image of the new
                    // folder.
                    ImageList.SelectedIndex = 0;
                }
            }
        }
        catch (System.Exception ex) { System.Windows.MessageBox.Show(ex.Message + " " + (new System.Diagnostics.StackFrame().GetMethod().Name)); }
    }//eof browse click

    //close click
    void btn_Close_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // Removes the control from the nearest Panel above it. If no such panel is found, the
            // exception is caught and shown.
            ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
        }
        catch (Exception ex) { MessageBox.Show(ex.Message + " " + (new System.Diagnostics.StackFrame().GetMethod().Name)); }
    }//eof close click

    //selection changed
    void lst_files_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Set only while ItemsSource is being cleared in btn_Select_Click.
        if (this.DoNothing) return;
        BitmapImage preview = new BitmapImage();
        preview.BeginInit();
        // With OnLoad, the whole file is decoded at EndInit, so the preview does not keep the file
        // locked.
        preview.CacheOption = BitmapCacheOption.OnLoad;
        preview.UriSource = new Uri(((FileSystemList)ImageList.ItemsSource)[ImageList.SelectedIndex].FullName);
        preview.EndInit();
        FirstImage.Source = preview;
    }//end of selection changed

    //constructor
    public Ganesh_Master()
    {
        // These values are read before InitializeComponent and are used later by Loaded, Set and
        // Browse.
        this.LanguageCode = GlobalState.ThemeColors.yyLang;
        this.FontSize = GlobalState.ThemeColors.yCFtSize;
        this.ft_Ganesha = GlobalState.ThemeColors.yGFtFamily;
        this.extensions = GlobalState.ThemeColors.yGanesh_Ext;
        this.fileName = GlobalState.ThemeColors.yGanesh_FileName;
        this.ganeshDir = GlobalState.ThemeColors.zoGanesh_Dir;
        InitializeComponent();
    }//eof constructor

}//eof class ganesh_master

}//eof namespace
