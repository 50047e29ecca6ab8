/*
 * A WPF dialog that shows editable text in textBox1, which callers read and replace through
 * GetTextBoxText and SetTextBoxText. When the window loads, chklang maps the public lang field to
 * a language: values 1 to 9 select Hindi and are reset to 1, and any other value selects English
 * and is reset to 0. It then publishes the language name to SharedState, looks up the matching
 * font scheme, loads shared fonts and colours, and sizes the text box from the chosen base size.
 * Exceptions are caught and shown in a message box together with the name of the failing method,
 * and the button simply closes the window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;
using System.Resources;
using System.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media.Effects;
namespace DrariVo
{
    /// <summary>
    /// Interaction logic for MyMessageBox.xaml
    /// </summary>
    public partial class MyMessageBox : Window
    {
         /// <summary>
         /// Callers set this between construction and showing the window, because it is only read
         /// when the Loaded event runs chklang.
         /// </summary>
         public byte lang = 0; 
         ResourceManager rm;
         System.Windows.Media.FontFamily lmf = new System.Windows.Media.FontFamily("LeopalmEng01");
         /// <summary>
         /// Base size that chklang sets to 18 for Hindi or 12 for English, before fonts()
         /// multiplies it by 1.2 (12 gives 14.4, 18 gives 21.6).
         /// </summary>
         int fs = 20;
         public MyMessageBox()
        {
            this.InitializeComponent();
        }

        public string GetTextBoxText()
        {
            return this.textBox1.Text;
        }
        public void SetTextBoxText(string a)
        {
            this.textBox1.Text = a;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // The language setup runs on Loaded rather than in the constructor, so a lang value
            // assigned after construction still takes effect.
            chklang();
        }
        internal void chklang()
        {
            try
            {
                switch (lang)
                {
                    case 1://for hindi
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        {
                            SharedState.LanguageName = "Hindi";
                            rm = Globals.GetResourceManager("Hindi");
                            lmf = new System.Windows.Media.FontFamily("LeoPalmHindi01K010");
                            fs = 18;
                            lang = 1;
                            break;
                        }
                    default://for english
                        {
                            SharedState.LanguageName = "English";
                            this.rm = Globals.GetResourceManager("English");

                            this.lmf = new System.Windows.Media.FontFamily("LeopalmEng01");
                            this.fs = 12;
                            this.lang = 0;
                            break;
                        }
                }
                // This must follow the switch because the query text is built from the SharedState.LanguageName
                // value set just above.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();
                fonts();
            }
            catch (Exception exp)
            {
                // Frame 0 of a new StackTrace is the current method, so the message ends with
                // chklang.
                MessageBox.Show(exp.Message+" "+(new System.Diagnostics.StackTrace()).GetFrame(0).GetMethod().Name);
            }
        }
        private void fonts()//fonts for lap style
        {
            try
            {
                // The font family is taken from the shared theme that LoadFonts filled, not from
                // lmf; only the size depends on this window's fs.
                textBox1.FontFamily = SharedState.Theme.jo;
                textBox1.FontSize = fs*1.2;

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message+" "+(new System.Diagnostics.StackTrace()).GetFrame(0).GetMethod().Name);
            }
        }
       
       

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
