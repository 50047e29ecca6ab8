/*
 * Shows a stored prediction, held as RTF, in a rich text box for a chosen set number. SetMyCurSet
 * stores the set and calls ShowCurPrediction. That method reads the set's record from a template
 * database, fetches a buffer from the data file the record names, passes it to o.wv and loads the
 * RTF that comes back. loadFonts fills the font combo with system fonts whose names start with a
 * fixed prefix. SavePrediction copies the text back into GlobalFunction.PredictionEditText.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Predictions form
    /// </summary>
    public partial class PredictionMaster : UserControl
    {
        int MyCurSet = 1;
        int MyTCol;
        string MyDefClr = "";
        string MyFD = "";
        string MyStr = "";
        string MyCurFName = "";
        string MyBuf1;
        string MyDefClr1;
        string MyStr1;
        string MyStr2;
        /// <summary>
        /// True only while loadFonts is filling the combo, so cmbFonts_SelectionChanged skips the
        /// selection changes that filling causes.
        /// </summary>
        bool MyLoadHandler = false;
        public PredictionMaster()
        {
            InitializeComponent();
        }
        public void loadFonts()
        {
            MyLoadHandler = true;
            cmbFonts.Items.Clear();
            foreach (System.Windows.Media.FontFamily tmpfont in Fonts.SystemFontFamilies)
            {
                if (tmpfont.ToString().StartsWith("LeoPalm"))
                    cmbFonts.Items.Add(tmpfont.ToString());
            }
            cmbFonts.SelectedIndex = 0;
            MyLoadHandler = false;
        }
        private void SavePrediction(object sender, RoutedEventArgs e)
        {
            // Only the text of the first run in the first paragraph is copied; later runs, later
            // paragraphs and all formatting are left out.
            GlobalFunction.PredictionEditText = ((Run)((Paragraph)RTxtPredictions.Document.Blocks.FirstBlock).Inlines.FirstInline).Text;

        }
        public int GetMyCurSet()
        {
            return MyCurSet;
        }
        public void SetMyCurSet(int Set)
        {
            MyCurSet = Set;
            ShowCurPrediction();
        }
        private void ShowCurPrediction()
        {
            string MyFName = "";
            string sql = "Select SetDetails from SetDetails where SetNo=" + MyCurSet;
            object MyPredSetData = DBModule.GetExecuteScalar(sql, "LeoTemplate", false);
            if (MyPredSetData != null)
            {
                // Text before the first "$" is a comma list and the part after it becomes MyStr.
                // Field 0 is matched against SubDirName, field 12 is the directory number and
                // field 13 is the file path.
                string[] xx = MyPredSetData.ToString().Split(Convert.ToChar("$"));
                string[] yy = xx[0].Split(Convert.ToChar(","));
                MyDefClr = yy[0];
                if (yy.Length > 12)
                {
                    MyTCol = Convert.ToInt32(yy[12]);
                    MyFD = yy[13];
                    MyStr = xx[1];
                    if (MyFD != "")
                    {
                        // Drops the first two characters and keeps the text up to the first
                        // backslash, e.g. "xxAbc\Def" gives "Abc", which names the database under
                        // the Data folder.
                        MyCurFName = MyFD.Substring(2).Split(Convert.ToChar("\\"))[0];
                        // Single quotes in the field are doubled so the value stays inside the SQL
                        // string literal.
                        string sql1 = "Select Buffer from LeoPalmData where DirNo=" + MyTCol + " and SubDirName like '" + MyDefClr.Replace("'", "''") + "'";
                        System.Data.DataTable tmpData = DBModule.GetDataTable(sql1, "Data\\" + MyCurFName, false);
                        o.wv.PutValues(tmpData.Rows[0]["Buffer"].ToString());
                        MyStr1 = o.wv.MyBuf1;
                        MyStr2 = o.wv.MyBuf2;
                        MyDefClr1 = o.wv.MyStr;
                        MyBuf1 = o.wv.MyBuf;
                        MyFName = o.wv.MyBuf;
                        RTxtPredictions.Document.Blocks.Clear();
                        if (MyFName.Length > 0)
                        {
                            // The buffer is turned into ASCII bytes and loaded as RTF into the
                            // selection, which spans the empty document after the clear above.
                            MemoryStream contents = new MemoryStream(Encoding.ASCII.GetBytes(MyFName));
                            RTxtPredictions.Selection.Load(contents, DataFormats.Rtf);
                            TextRange range = new TextRange(RTxtPredictions.Document.ContentStart, RTxtPredictions.Document.ContentEnd);
                            // Every character is recoloured after loading, which overrides any
                            // colours stored in the RTF.
                            range.ApplyPropertyValue(FlowDocument.ForegroundProperty, new SolidColorBrush(o.vk.ho));
                            // Setting the combo to the loaded font raises
                            // cmbFonts_SelectionChanged while the flag is down, so that same font
                            // is applied to the selection.
                            this.cmbFonts.SelectedItem = ((FontFamily)this.RTxtPredictions.Selection.GetPropertyValue(Control.FontFamilyProperty)).Source;
                        }
                    }
                }
                else
                {
                    // With 12 or fewer fields, the directory, path and tail are reset and the
                    // editor keeps its previous content.
                    MyTCol = 0;
                    MyFD = "";
                    MyStr = "";
                }
            }
        }
        private void cmbFonts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (MyLoadHandler == true)
                return;
            String newFont = (string)this.cmbFonts.SelectedItem;
            if (newFont != null)
            {
                this.RTxtPredictions.Selection.ApplyPropertyValue(Control.FontFamilyProperty, newFont);
            }
        }
        private void Calculate(object sender, RoutedEventArgs e)
        {

        }
        private void Update(object sender, RoutedEventArgs e)
        {

        }
        private void Quit(object sender, RoutedEventArgs e)
        {

        }
        private void Reset(object sender, RoutedEventArgs e)
        {

        }
        private void CancelEdit(object sender, RoutedEventArgs e)
        {

        }
    }
}
