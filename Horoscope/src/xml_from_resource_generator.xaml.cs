/*
 * Converts .resx resource files to an XML format made of <string name="..."> elements, and
 * converts that XML back to .resx files, name=value text files, or both. The host calls SetupView,
 * which loads the language resources and font scheme, colours the controls and fills the
 * line-break replacement table. The browse handlers then fill the two file lists and enable the
 * matching convert button. Both convert handlers pass each value through ConvertLineBreaks, which
 * uses the shared replacements table to swap CR LF for a character-reference string on the way to
 * XML and back again on the way out. Each output file is written beside its source, with only the
 * extension changed.
 */
using System;
using DallaRa;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Media;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.Resources;
using System.Collections;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for XML_from_Resource_Generator.xaml
    /// </summary>
    public sealed partial class XML_from_Resource_Generator : UserControl
    {
        /// <summary>
        /// Chooses the UI language passed to GlobalState.SetLanguageByIndex, so it must be set
        /// before SetupView runs.
        /// </summary>
        public byte LanguageIndex;
        /// <summary>
        /// Applied to the five buttons in ApplyFonts; the file lists get a font family but keep
        /// their own size.
        /// </summary>
        int fontSize = 20;
        FontFamily hindiFont = new FontFamily("LeopalmHindi");
        private ResourceManager resourceManager;
        /// <summary>
        /// Maps literal text to its escaped form. ConvertLineBreaks applies the keys to values
        /// toward XML and the values to keys on the way back. Until InitializeReplacements runs,
        /// the table is empty and conversion leaves text unchanged.
        /// </summary>
        Dictionary<string, string> replacements = new Dictionary<string, string>();
        public XML_from_Resource_Generator()
        {
            InitializeComponent();
        }
        internal void InitializeResources()
        {
            // resourceManager must be assigned here before ApplyLanguage, which reads its strings
            // from it.
            resourceManager = GlobalState.SetLanguageByIndex(LanguageIndex);
            GlobalState.BuildControlFontScheme();
            ApplyLanguage();
        }
        /// <summary>
        /// Reads colours from GlobalState.FontScheme, so it belongs after InitializeResources has
        /// called BuildControlFontScheme.
        /// </summary>
        internal void ApplyBrushes()
        {
            Background = new SolidColorBrush(GlobalState.FontScheme.ScreenBackground);
            OutputLabel.Background = new SolidColorBrush(GlobalState.FontScheme.CaptionBackground);
            OutputLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.CaptionForeground);
            BrowseResxButton.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
            BrowseResxButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
            ConvertResxButton.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
            ConvertResxButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
            BrowseXmlButton.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
            BrowseXmlButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
            ConvertXmlButton.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
            ConvertXmlButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
            CloseButton.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
            CloseButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
            InputLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.CaptionForeground);
            InputLabel.Background = new SolidColorBrush(GlobalState.FontScheme.CaptionBackground);
            LeftSplitter.Background= new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
            RightSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
        }
        private void InitializeReplacements()
        {
            // Only the CR LF pair is handled; a lone \n or \r passes through both directions
            // unchanged.
            replacements.Add("\r\n", "&#13;&#10;");
        }
        private void CloseButton_Click(object b, RoutedEventArgs e)
        {
            // Closes the view by removing it from the nearest ancestor Panel that
            // ArrayHelpers.FindAncestor returns.
            ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
        }
        private void BrowseResxButton_Click(object b, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Resource File(*.resx)|*.resx";
            dialog.Multiselect = true;
            dialog.RestoreDirectory = true;
            // ShowDialog returns a nullable bool; cancelling gives false, which leaves the list
            // and the button as they were.
            if (dialog.ShowDialog().Value)
            {
                // A name typed into the dialog can get past the filter, so every chosen path is
                // checked again; one wrong file clears the whole selection and disables
                // conversion.
                if (dialog.FileNames.Length > 0 && dialog.FileNames.All(IsResxFile))
                {
                    ResxFileList.ItemsSource = dialog.FileNames;
                    ConvertResxButton.IsEnabled = true;
                }
                else
                {
                    ResxFileList.ItemsSource = null;
                    ConvertResxButton.IsEnabled = false;
                    MessageBox.Show("Please select only Resource Files (*.resx)", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        private void ConvertResxButton_Click(object sender, RoutedEventArgs e)
        {
            bool b = false;
            using (new DisposableScope())
            {
                foreach (string file in ResxFileList.Items)
                {
                    // Reads every entry of the file and sorts them by key string, so the XML lists
                    // its strings in key order.
                    var l = from DictionaryEntry de in new ResXResourceReader(file).OfType<DictionaryEntry>() orderby de.Key.ToString() select de;
                    XmlDocument doc = new XmlDocument();
                    XmlElement root = doc.CreateElement("resources");
                    foreach (var v in l)
                    {
                        XmlElement entry = doc.CreateElement("string");
                        entry.SetAttribute("name", v.Key.ToString());
                        entry.SetAttribute("formatted", "false");
                        // The replacement text is stored as literal characters, and XmlDocument
                        // escapes the '&'. For example, "a\r\nb" becomes the text "a&#13;&#10;b",
                        // which is saved as "a&amp;#13;&amp;#10;b". Reading it back with XmlReader
                        // returns "a&#13;&#10;b", which the backward replace restores to "a\r\nb".
                        entry.InnerText = ConvertLineBreaks(v.Value.ToString(), true);
                        root.AppendChild(entry);
                    }
                    // The declaration is appended before the root so that it is the document's
                    // first node.
                    doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
                    doc.AppendChild(root);
                    // For example, "C:\res\Strings.resx" is saved as "C:\res\Strings.xml",
                    // replacing any file already there.
                    doc.Save(Path.ChangeExtension(file, "xml"));
                    // b records that at least one file was written, so an empty list shows no
                    // success message. Exceptions are not caught here, so a failing file stops the
                    // loop, and earlier files stay saved.
                    b = true;
                }
            }
            if (b)
            {
                MessageBox.Show("Conversion Complete", "Success", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        private void BrowseXmlButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "XML File(*.xml)|*.xml";
            dialog.Multiselect = true;
            if (dialog.ShowDialog().Value)
            {
                if (dialog.FileNames.Length > 0 && dialog.FileNames.All(IsXmlFile))
                {
                    XmlFileList.ItemsSource = dialog.FileNames;
                    ConvertXmlButton.IsEnabled = true;
                }
                else
                {
                    XmlFileList.ItemsSource = null;
                    ConvertXmlButton.IsEnabled = false;
                    MessageBox.Show("Please select only XML Files (*.xml)", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        private void ConvertXmlButton_Click(object sender, RoutedEventArgs e)
        {
            bool b = false;
            try
            {
                // The Text or Both option sets toText, and the Both or Resx option sets toResx;
                // with Both, each file yields a .resx file and a .txt file.
                bool toText = TxtOutputRadio.IsChecked.HasValue && TxtOutputRadio.IsChecked.Value || BothOutputRadio.IsChecked.HasValue && BothOutputRadio.IsChecked.Value;
                bool toResx = BothOutputRadio.IsChecked.GetValueOrDefault() || ResxOutputRadio.IsChecked.Value;
                using (new DisposableScope())
                {
                    foreach (string file in XmlFileList.Items)
                    {
                        string regfile = "";
                        // The output goes beside the XML file; for example, "Strings.xml" becomes
                        // "Strings.resx".
                        ResXResourceWriter writer = new ResXResourceWriter(Path.ChangeExtension(file, ".resx"));
                        using (XmlReader rtr = XmlReader.Create(file))
                        {
                            while (rtr.Read())
                            {
                                // Any element named "string" is taken, at any depth, not only a
                                // direct child of resources.
                                if (rtr.NodeType == XmlNodeType.Element && rtr.Name == "string")
                                {
                                    string key = rtr.GetAttribute("name");
                                    // ReadString returns the element's text with entities decoded,
                                    // and the backward replace then turns the character-reference
                                    // sequence back into CR LF.
                                    string vl = ConvertLineBreaks(rtr.ReadString(), false);
                                    if (toText)
                                    {
                                        // Each pair becomes one "key=value" line, so a value that
                                        // holds CR LF spans several lines in the text file.
                                        regfile = regfile + key + "=" + vl + Environment.NewLine;
                                    }
                                    if (toResx)
                                    {
                                        writer.AddResource(key, vl);
                                    }
                                }
                            }
                            if (toResx)
                            {
                                // Generate writes the resources gathered so far into the .resx
                                // file, and Close then releases it.
                                writer.Generate();
                                writer.Close();
                            }
                            if (toText)
                            {
                                File.WriteAllText(Path.ChangeExtension(file, ".txt"), regfile);
                            }
                            b = true;
                        }
                    }
                }
                if (b)
                {
                    MessageBox.Show("Conversion Complete", "Success", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                // A failure stops the remaining files, outputs already written stay on disk, and
                // the message puts "Error" directly in front of the exception text.
                MessageBox.Show("Error" + ex.Message);
            }
        }
        private void ApplyLanguage()
        {
            // Both browse buttons show the first segment that ExpandTemplateSegments returns for
            // the "BirthInputStr" resource string.
            BrowseResxButton.Content = BrowseXmlButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("BirthInputStr"), ref resourceManager)[0];
            ApplyFonts();
        }
        private void ApplyFonts()
        {
            BrowseResxButton.FontFamily = GlobalState.FontScheme.zct;
            BrowseResxButton.FontSize = fontSize;
            ConvertResxButton.FontFamily = GlobalState.FontScheme.zct;
            ConvertResxButton.FontSize = fontSize;
            BrowseXmlButton.FontFamily = GlobalState.FontScheme.zct;
            BrowseXmlButton.FontSize = fontSize;
            ConvertXmlButton.FontFamily = GlobalState.FontScheme.zct;
            ConvertXmlButton.FontSize = fontSize;
            CloseButton.FontFamily = GlobalState.FontScheme.zct;
            CloseButton.FontSize = fontSize;
            ResxFileList.FontFamily = GlobalState.FontScheme.zcz;
            XmlFileList.FontFamily = GlobalState.FontScheme.zcz;
        }
        /// <summary>
        /// When e is true, each replacement runs forward from key to value; when e is false, it
        /// runs backward from value to key. For example, forward turns "a\r\nb" into
        /// "a&amp;#13;&amp;#10;b", and backward turns it back. The local functions update the
        /// captured result, so each replacement acts on the output of the one before it.
        /// </summary>
        private string ConvertLineBreaks(string b, bool e)
        {
            string result = b;
            if (e)
                ArrayHelpers.ForEachItem<KeyValuePair<string, string>>(replacements, ReplaceForward);
            else
                ArrayHelpers.ForEachItem<KeyValuePair<string, string>>(replacements, ReplaceBackward);
            return result;
            void ReplaceForward(KeyValuePair<string, string> j)
            {
                result = result.Replace(j.Key, j.Value);
            }
            void ReplaceBackward(KeyValuePair<string, string> j)
            {
                result = result.Replace(j.Value, j.Key);
            }
        }

        /// <summary>
        /// Order matters here: the resources and font scheme come first because ApplyBrushes and
        /// ApplyFonts read GlobalState.FontScheme. The replacements table must be filled before
        /// either convert button is used.
        /// </summary>
        public void SetupView()
        {
            InitializeResources();
            ApplyBrushes();
            InitializeReplacements();
        }

        private void UserControl_Loaded(object b, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The comparison is case-sensitive, so "Strings.RESX" has the extension ".RESX" and is
        /// rejected.
        /// </summary>
        private static bool IsResxFile(string path)
        {
            return Path.GetExtension(path) == ".resx";
        }

        /// <summary>
        /// Case-sensitive like IsResxFile, so "a.XML" is rejected.
        /// </summary>
        private static bool IsXmlFile(string path)
        {
            return Path.GetExtension(path) == ".xml";
        }
    }
}
