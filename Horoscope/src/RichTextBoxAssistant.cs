/*
 * Keeps a RichTextBox in step with a string attached property, BoundDocument, which binds two-way
 * by default. When the property changes, the callback loads the text into the box as a XAML
 * Section. Edits in the box are saved back as XAML on LostFocus or on TextChanged, depending on
 * the binding's UpdateSourceTrigger. Values pass through DocumentTextEncoder.muo on the way in and
 * DocumentTextDecoder.msc on the way out. The static isWritingBack flag stops a TextChanged
 * write-back from reloading the document it came from.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Markup;
using DallaRa;

namespace Horoscope
{
    public static class RichTextboxAssistant
    {
        public static readonly DependencyProperty BoundDocument = DependencyProperty.RegisterAttached("BoundDocument", typeof(string), typeof(RichTextboxAssistant), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, BoundDocumentChangedCallback));

        /// <summary>
        /// Ignores objects that are not a RichTextBox. It also ignores changes raised by
        /// rtb_TextChanged's own write-back, since reloading then would rebuild the document while
        /// the user types. The handler is taken off before the blocks are cleared and added back
        /// after loading. This keeps the load from triggering a save, and keeps each box subscribed
        /// once.
        /// </summary>
        private static void BoundDocumentChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            RichTextBox rtb = obj as RichTextBox;
            if (rtb == null || isWritingBack) { return; }
            RemoveHandler(rtb);
            string documentXaml = GetBoundDocument(obj);
            rtb.Document.Blocks.Clear();
            // A null or empty value leaves the document with no blocks.
            if (!string.IsNullOrEmpty(documentXaml))
            {
                // The XAML is encoded as UTF-8 here and decoded as UTF-8 when saved back.
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(documentXaml)))
                {
                    // The default and "x" namespaces are registered so that saved Section XAML
                    // without its own namespace declarations can still be parsed.
                    var context = new ParserContext();
                    context.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                    context.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                    Section sec = XamlReader.Load(stream, context) as Section;
                    rtb.Document.Blocks.Add(sec);
                }
            }
            AddHandler(rtb);
        }

        /// <summary>
        /// Shared by every bound box. It is set only around the TextChanged write-back, so a
        /// LostFocus write-back does run the callback and reloads the document from the saved text.
        /// </summary>
        private static bool isWritingBack;

        /// <summary>
        /// Must choose the same event as AddHandler for a given binding, or the earlier
        /// subscription stays attached. If no binding is set, nothing is removed.
        /// </summary>
        private static void RemoveHandler(RichTextBox rtb)
        {
            Binding binding = BindingOperations.GetBinding(rtb, BoundDocument);
            if (binding != null)
            {
                if (binding.UpdateSourceTrigger == UpdateSourceTrigger.Default || binding.UpdateSourceTrigger == UpdateSourceTrigger.LostFocus)
                    rtb.LostFocus -= rtb_DocumentChanged;
                else
                    rtb.TextChanged -= rtb_TextChanged;
            }
        }

        /// <summary>
        /// Default and LostFocus triggers save on LostFocus. Every other trigger, such as
        /// PropertyChanged or Explicit, saves on each TextChanged. If no binding is set, no handler
        /// is attached and edits are not saved back.
        /// </summary>
        private static void AddHandler(RichTextBox rtb)
        {
            Binding binding = BindingOperations.GetBinding(rtb, BoundDocument);
            if (binding != null)
            {
                if (binding.UpdateSourceTrigger == UpdateSourceTrigger.Default || binding.UpdateSourceTrigger == UpdateSourceTrigger.LostFocus)
                    rtb.LostFocus += rtb_DocumentChanged;
                else
                    rtb.TextChanged += rtb_TextChanged;
            }
        }

        /// <summary>
        /// Serializes the whole document range as XAML into memory, then reads the bytes as UTF-8
        /// text.
        /// </summary>
        private static void rtb_DocumentChanged(object sender, RoutedEventArgs e)
        {
            RichTextBox rtb = sender as RichTextBox;
            TextRange documentTextRange = new TextRange(rtb.Document.ContentStart, rtb.Document.ContentEnd);
            using (var ms = new MemoryStream())
            {
                documentTextRange.Save(ms, DataFormats.Xaml);
                string content = Encoding.UTF8.GetString(ms.ToArray());
                SetBoundDocument(rtb, content);
            }
        }

        private static void rtb_TextChanged(object sender, RoutedEventArgs e)
        {
            RichTextBox rtb = sender as RichTextBox;
            TextRange documentTextRange = new TextRange(rtb.Document.ContentStart, rtb.Document.ContentEnd);
            using (var ms = new MemoryStream())
            {
                documentTextRange.Save(ms, DataFormats.Xaml);
                string content = Encoding.UTF8.GetString(ms.ToArray());
                // The flag is cleared in finally so that a failing setter cannot leave later
                // changes ignored.
                isWritingBack = true;
                try { SetBoundDocument(rtb, content); }
                finally { isWritingBack = false; }
            }
        }
        /// <summary>
        /// Returns string.Empty for a null or empty stored value. Otherwise it returns the result
        /// of DocumentTextDecoder.msc on the stored string.
        /// </summary>
        public static string GetBoundDocument(DependencyObject dp)
        {
            string BO = dp.GetValue(BoundDocument) as string;

            string ret = string.Empty;
            if (!String.IsNullOrEmpty(BO))
            {
                ret = DocumentTextDecoder.msc(BO, false);
            }

            return ret;
        }

        /// <summary>
        /// The property holds the output of DocumentTextEncoder.muo, not the raw value, so
        /// GetBoundDocument must be used to read it back.
        /// </summary>
        public static void SetBoundDocument(DependencyObject dp, string value)
        {
            string BO = value;

            string v = DocumentTextEncoder.muo(BO, false);

            dp.SetValue(BoundDocument, v);
        }
    }
}
