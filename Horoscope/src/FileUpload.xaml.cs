/*
 * A bordered WPF control pairs a text box holding a file path with a button that opens a file
 * dialog. The filter set through SetFilter is passed to the dialog. A confirmed pick writes the
 * path into the box and then raises the private change event for handlers added with
 * AddFileUploaded. LoadResources uses LanguageIndex to choose the resource manager, then sets the
 * button caption and font. ApplyTheme paints colours from GlobalState when the control loads.
 */
namespace Horoscope
{
    using System;
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Microsoft.Win32;

    public sealed partial class FileUpload : Border
    {
        /// <summary>
        /// Applied to the button only when positive; at zero the button keeps its own font size.
        /// </summary>
        private int ENGLISH_FONT_SIZE;
        private FontFamily ENGLISH_FONT_FAMILY;
        private ResourceManager LOCALIZATION_MANAGER;
        private event EventHandler onFileChanged;
        private string fileFilter;
        /// <summary>
        /// Read only by LoadResources, so a new value takes effect on the next call to it.
        /// </summary>
        public byte LanguageIndex;
        public void AddFileUploaded(EventHandler eventListenerInvoker)
        {
            this.onFileChanged += eventListenerInvoker;
        }

        public void RemoveFileUploaded(EventHandler eventListenerInvoker)
        {
            this.onFileChanged -= eventListenerInvoker;
        }

        public FileUpload()
        {
            InitializeComponent();
        }

        public string GetFilter()
        {
            return this.fileFilter;
        }

        public void SetFilter(string fileFilter)
        {
            this.fileFilter = fileFilter;
        }

        public string GetFilePath()
        {
            return FilePathBox.Text;
        }

        public void SetFilePath(string name)
        {
            FilePathBox.Text = name;
        }

        internal void LoadResources()
        {
            // The manager must be stored first, because languageChangeListener reads it to fetch
            // the caption.
            this.LOCALIZATION_MANAGER = GlobalState.SetLanguageByIndex(this.LanguageIndex);
            GlobalState.BuildControlFontScheme();
            this.languageChangeListener();
        }

        internal void ApplyTheme()
        {
            Background = new SolidColorBrush(GlobalState.ThemeColors.ScreenBackground);
            btnChooseFile.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            btnChooseFile.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            FilePathBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
            FilePathBox.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
        }

        private void FileUpload_Loaded(object sender, RoutedEventArgs e)
        {
            ApplyTheme();
        }

        private void BtnChooseFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = GetFilter();
            openFileDialog.AddExtension = true;
            // Cancelling leaves the path unchanged and raises no event.
            if (openFileDialog.ShowDialog().Value)
            {
                // The path is stored before handlers run, so a handler that calls GetFilePath sees
                // the new file.
                SetFilePath(openFileDialog.FileName);
                if (this.onFileChanged != null)
                {
                    this.onFileChanged(this, new EventArgs());
                }
            }
        }

        private void setLocalizedFontProperties()
        {
            btnChooseFile.FontFamily = GlobalState.ThemeColors.zct;
            if (this.ENGLISH_FONT_SIZE > 0)
            {
                btnChooseFile.FontSize = this.ENGLISH_FONT_SIZE;
            }
        }

        private void languageChangeListener()
        {
            string template = this.LOCALIZATION_MANAGER.GetString("LanguageTranslator");
            // The button caption is the segment at index 7 of the expanded template.
            btnChooseFile.Content = GlobalState.ExpandTemplateSegments(template, ref this.LOCALIZATION_MANAGER)[7];
            this.setLocalizedFontProperties();
        }

        private void TxtFileTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }
    }
}
