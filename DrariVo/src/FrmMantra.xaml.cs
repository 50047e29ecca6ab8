/*
 * A WPF user control that plays audio chants picked by group and subgroup from the LeoMantra
 * table, with a chosen repeat count and a progress slider. On Loaded, SetControlsLanguageFont
 * picks resources and sizes, then SetLanguageFont fills the repeat list and group combo, builds
 * one button per subgroup and reads the current chant's file and length. The sSql and tbl fields
 * are reused by every query, so each reader must use tbl before the next query replaces it.
 * Playback moves through MediaOpened and MediaEnded, which count repeats in repeatcount, can
 * insert Shankh.mp3 and end with Chimes.mp3.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DrariVo {
    
    
    /// <summary>
    /// FrmMantra
    /// </summary>
    public partial class FrmMantra : System.Windows.Controls.UserControl {
        
        #region Fields
        
        /// <summary>
        /// Ticks once a second and adds 1 to sldmantra, so the slider shows elapsed seconds only
        /// while the timer runs.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer timer;

        /// <summary>
        /// Compared against EnumLanguage values; it must be set before Loaded, because Loaded
        /// builds the whole display from it.
        /// </summary>
        public byte LanguageCode;

        private System.Resources.ResourceManager RM;

        private System.Windows.Media.FontFamily fnthindi = new System.Windows.Media.FontFamily("LeoPalmHindi01");

        private System.Windows.Media.FontFamily fnteng = new System.Windows.Media.FontFamily("LeopalmEng01");

        private System.Windows.Media.FontFamily fnthindikrutidev = new System.Windows.Media.FontFamily("LeoPalmHindi01k010");

        private int ContentFontSize = 20;

        /// <summary>
        /// Shared by every query method; each call overwrites the previous statement.
        /// </summary>
        private string sSql = "";
        
        private string groupByField = "";

        private string mPath;

        /// <summary>
        /// True while SetLanguageFont fills the combos, so both SelectionChanged handlers return at
        /// once instead of stopping playback and recomputing.
        /// </summary>
        private bool isdbinc;

        private bool isinfinite;

        /// <summary>
        /// Holds the last query's rows; group, subgroup and chant queries all write here.
        /// </summary>
        private System.Data.DataTable tbl;

        private float duration;

        /// <summary>
        /// Chant plays per run; the repeat combo's item at index repeat-1 holds this value.
        /// </summary>
        private int repeat = 1;

        /// <summary>
        /// 1-based count of the current chant play. MediaEnded compares it with repeat; MediaOpened
        /// can lower it by one.
        /// </summary>
        private int repeatcount = 1;

        /// <summary>
        /// Extra seconds added to the shown length and slider range: 14 for group 1 subgroup 1, 3
        /// otherwise, 0 when infinite.
        /// </summary>
        private int taiki;

        /// <summary>
        /// False means MediaOpened may still insert Shankh.mp3 for group 1 subgroup 1; set true
        /// once it has.
        /// </summary>
        private bool isshankh;

        private int groupno = 1;

        private int subgroupno = 1;

        private string filename = string.Empty;
        
        #endregion
        
        #region Constructor
        
        public FrmMantra()
        {
            this.InitializeComponent();

            timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 1);
            timer.Tick += delegate
            {
                sldmantra.Value = sldmantra.Value + 1;
            };

            this.Background = SharedState.ScreenBackground;
            InputLanguageSelector.LanguageSelector.SetKeyBoardLanguage(SharedState.LanguageName);
        }
        private void frmMatra_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            mPath = System.IO.Path.Combine(SharedState.MainPath, @"Database\Mantra");
            SetControlsLanguageFont();
        }

        /// <summary>
        /// Casting Parent to Grid throws if the parent is any other type; clearing its Children
        /// removes this control and every sibling.
        /// </summary>
        private void btnContainerClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ((Grid)this.Parent).Children.Clear();
        }

        #endregion

        #region Property
        internal void SetControlsLanguageFont()
        {
            try
            {
                // The languages listed share the Hindi resources and font size 18; English and
                // every other code use the English resources and size 12.
                switch (LanguageCode)
                {
                    case (byte)EnumLanguage.Hindi:
                    case (byte)EnumLanguage.Marathi:
                    case (byte)EnumLanguage.Bangle:
                    case (byte)EnumLanguage.Urdu:
                    case (byte)EnumLanguage.Arabic:
                    case (byte)EnumLanguage.Oriya:
                    case (byte)EnumLanguage.Tamil:
                    case (byte)EnumLanguage.Telegu:
                    case (byte)EnumLanguage.Malayalam:
                        SharedState.LanguageName = "Hindi";
                        RM = Globals.GetResourceManager("Hindi");
                        ContentFontSize = 18; //18
                        break;
                    default:
                        SharedState.LanguageName = "English";
                        RM = Globals.GetResourceManager(SharedState.LanguageName);
                        ContentFontSize = 12;
                        break;
                }
                // The chosen scheme is the font-scheme row whose schlang matches the name just set
                // and whose schselect is at least 1.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();

                SetLanguageFont();
            }
            catch (Exception ex)
            {
                // Any failure while loading resources, fonts or data is shown with this method's
                // name appended and not rethrown.
                MessageBox.Show(ex.Message + " SetControlsLanguageFont()");
            }
        }

        private void SetLanguageFont()
        {
            // Bangle, Urdu and Arabic take the Hindi resources above, but here they read the
            // English-named columns and labels.
            if (LanguageCode == (byte)EnumLanguage.English || LanguageCode == (byte)EnumLanguage.Bangle || LanguageCode == (byte)EnumLanguage.Urdu || LanguageCode == (byte)EnumLanguage.Arabic)
            {
                sldblock.Text = "Duration";
                groupByField = "GroupName";
            }
            else
            {
                sldblock.Text = "@mÂb";
                groupByField = "GroupNameH";
            }

            isdbinc = true;

            cboNoOfRepeat.Items.Clear();
            // Items 1 to 108 sit at indexes 0 to 107, so the index is always the count minus 1;
            // the extra last item at index 108 stands for endless play.
            for (int i = 1; i <= 108; i++)
            {
                this.cboNoOfRepeat.Items.Add(i);
            }
            this.cboNoOfRepeat.Items.Add(LanguageCode == (byte)EnumLanguage.English ? "Infinite" : "@cã_");

            this.cboNoOfRepeat.SelectedIndex = isinfinite ? cboNoOfRepeat.Items.Count - 1 : repeat - 1;

            sSql = "Select Distinct [" + groupByField + "] as GroupName, GroupNo from LeoMantra order by GroupNo";

            tbl = DallaRa.DBModule.GetDataTable(sSql, "LeoMaster", true);

            this.cboGroup.ItemsSource = null;
            this.cboGroup.ItemsSource = tbl.DefaultView;
            this.cboGroup.DisplayMemberPath = "GroupName";
            this.cboGroup.SelectedValuePath = "GroupNo";
            // isdbinc is still true, so selecting index 0 does not run cboGroup_SelectionChanged;
            // groupno and subgroupno keep their current values.
            this.cboGroup.SelectedIndex = 0;


            isdbinc = false;
            // The order matters: the flag is cleared first, then subgroup buttons and chant data
            // are loaded for the current groupno and subgroupno.
            SetStackPanelGroup();

            SetupMantra();

            SetFontSizeForControls();
        }

        private void SetFontSizeForControls()
        {
            if (LanguageCode == (byte)EnumLanguage.English || LanguageCode == (byte)EnumLanguage.Bangle || LanguageCode == (byte)EnumLanguage.Urdu || LanguageCode == (byte)EnumLanguage.Arabic)
            {
                cboGroup.FontFamily = fnteng;
                cboGroup.FontSize = 9;

                cboNoOfRepeat.FontFamily = fnteng;
                cboNoOfRepeat.FontSize = 10;

                sldblock.FontFamily = fnteng;
                sldblock.FontSize = 10;
            }
            else
            {
                cboGroup.FontFamily = fnthindikrutidev;
                cboGroup.FontSize = ContentFontSize;

                cboNoOfRepeat.FontFamily = fnthindi;
                cboNoOfRepeat.FontSize = 12;

                sldblock.FontFamily = fnthindi;
                sldblock.FontSize = 15;
            }
            // This overrides the size set in either branch, so cboGroup always ends at
            // ContentFontSize.
            cboGroup.FontSize = ContentFontSize;

        }

        private void SetStackPanelGroup()
        {
            string subgrpname = LanguageCode == (byte)EnumLanguage.English || LanguageCode == (byte)EnumLanguage.Bangle || LanguageCode == (byte)EnumLanguage.Urdu || LanguageCode == (byte)EnumLanguage.Arabic ? "SubGroupName" : "SubGroupNameH";

            // groupno goes straight into the statement text; rows come back ordered by SubGroupNo,
            // so buttons appear in that order.
            sSql = "Select Distinct [" + subgrpname + "] as SubGroupName, SubGroupNo from LeoMantra where GroupNo=" + groupno + " order by SubGroupNo";
            tbl = DallaRa.DBModule.GetDataTable(sSql, "LeoMaster", true);

            stackpanelbutton.Children.Clear();
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                //create a new Button
                Button btEdit = new Button();
                // The click handler gets the subgroup number back by splitting this name on '_',
                // so a name such as "btn_7" gives 7.
                btEdit.Name = "btn_" + tbl.Rows[i]["SubGroupNo"].ToString();
                btEdit.Content = tbl.Rows[i]["SubGroupName"].ToString();
                btEdit.FontFamily = (LanguageCode == (byte)EnumLanguage.English || LanguageCode == (byte)EnumLanguage.Bangle || LanguageCode == (byte)EnumLanguage.Urdu || LanguageCode == (byte)EnumLanguage.Arabic ? fnteng : fnthindikrutidev);
                btEdit.FontSize = ContentFontSize;

                btEdit.Click += delegate(object sender, RoutedEventArgs e)
                {
                    string[] arStr = ((Button)sender).Name.Split('_');
                    subgroupno = Convert.ToInt32(arStr[1]);
                    // SetupMantra runs first so filename and the slider range belong to the new
                    // subgroup before the source is set.
                    SetupMantra();
                    sldmantra.Value = 0;
                    repeatcount = 1;
                    // Clearing isshankh only for group 1 subgroup 1 lets MediaOpened play
                    // Shankh.mp3 once before the chant.
                    isshankh = groupno == 1 && subgroupno == 1 ? false : true;
                    meMantra.Source = new Uri(System.IO.Path.Combine(mPath, filename + ".mp3"));
                    PlayMantra();
                };
                stackpanelbutton.Children.Add(btEdit);                
            }
        }

        private void SetupMantra()
        {
            sSql = "Select FileName,Duration,Shloka,ShlokaH from LeoMantra where GroupNo=" + groupno + " and SubGroupNo=" + subgroupno;
            tbl = DallaRa.DBModule.GetDataTable(sSql, "LeoMaster", true);
            // Only the first row is read; an empty result throws here, and SetControlsLanguageFont
            // shows it as a message box.
            filename = tbl.Rows[0]["FileName"].ToString();
            duration = Convert.ToSingle(tbl.Rows[0]["Duration"]);
            txtstitle.Text = tbl.Rows[0]["Shloka"].ToString();
            txtstitleH.Text = tbl.Rows[0]["ShlokaH"].ToString();
            if (isinfinite)
            {
                repeat = 1;
                taiki = 0;
            }
            else
            {
                taiki = groupno == 1 && subgroupno == 1 ? 14 : 3;
            }

            // Seconds times 10,000,000 gives TimeSpan ticks. For example, duration 65.5, repeat 2
            // and taiki 3 give 134 seconds, shown as "0:2:14" because the parts are not
            // zero-padded.
            TimeSpan spn = new TimeSpan(Convert.ToInt64((Convert.ToSingle(duration * repeat + taiki )) * 10000000));
            DurationBlock.Text = spn.Hours + ":" + spn.Minutes + ":" + spn.Seconds;

            // The slider range uses whole seconds: floor(65.5)*2+3 = 133. TickFrequency is then
            // 133/15, about 8.87, as Maximum is a double.
            sldmantra.Maximum = Convert.ToInt32(Convert.ToSingle((Math.Floor((double)duration)) * repeat + taiki));
            sldmantra.TickFrequency = sldmantra.Maximum > 15 ? (sldmantra.Maximum / 15) : 1;
        }
        private void cboGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isdbinc)
                return;
            StopPlay();
            groupno = Convert.ToInt32(cboGroup.SelectedValue);
            SetStackPanelGroup();
            // tbl now holds the subgroup rows from SetStackPanelGroup, so row 0 is the group's
            // first subgroup; this must follow that call.
            if (tbl.Rows.Count > 0)
                subgroupno = Convert.ToInt32(tbl.Rows[0]["SubGroupNo"]);
            SetupMantra();
        }
        private void cboNoOfRepeat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isdbinc)
                return;

            StopPlay();

            // The last item is the endless choice, which forces one repeat and no extra seconds.
            if (cboNoOfRepeat.SelectedIndex == cboNoOfRepeat.Items.Count - 1)
            {
                isinfinite = true;
                repeat = 1;
                taiki = 0;
            }
            else
            {
                isinfinite = false;
                repeat = Convert.ToInt32(cboNoOfRepeat.SelectedItem.ToString());
                taiki = groupno == 1 && subgroupno == 1 ? 14 : 3;
            }
            repeatcount = 1;
            isshankh = groupno == 1 && subgroupno == 1 ? false : true;

            // Repeats the length and slider calculation from SetupMantra, using the chant duration
            // already loaded.
            TimeSpan spn = new TimeSpan(Convert.ToInt64((Convert.ToSingle(duration * repeat + taiki)) * 10000000));
            DurationBlock.Text = spn.Hours + ":" + spn.Minutes + ":" + spn.Seconds;
            sldmantra.Maximum = Convert.ToInt32(Convert.ToSingle((Math.Floor((double)duration)) * repeat + taiki));
            sldmantra.TickFrequency = sldmantra.Maximum > 15 ? (sldmantra.Maximum / 15) : 1;
        }

        private void btnplayMantra_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A null Tag means there is no paused playback, so the chant is loaded again and the
            // slider starts from 0; "Paused" resumes at the current position.
            if (this.meMantra.Tag == null)
            {
                this.meMantra.Source = new Uri(System.IO.Path.Combine(mPath, filename + ".mp3"));
                sldmantra.Value = 0;
                isshankh = groupno == 1 && subgroupno == 1 ? false : true;
            }
            else
            {
                if (meMantra.Tag !=null && meMantra.Tag.ToString() == "Paused")
                {
                    meMantra.Tag = null;//sets back to its original state.
                }
            }

            this.meMantra.Play();            
            timer.IsEnabled = true;
            timer.Start(); 
        }

        private void btnpausemantra_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.meMantra.Pause();
            // The Tag marks a paused state for the Play button; StopPlay and resuming clear it.
            meMantra.Tag = "Paused";

            timer.IsEnabled = false;
        }

        private void btnstopmantra_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            StopPlay();
        }

        private void meMantra_MediaEnded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Endless mode rewinds and replays without counting. Otherwise, with repeat 2, plays
            // end with counts 1 and 2, then Chimes.mp3 plays at count 3, and its end brings the
            // count past repeat and stops.
            if (isinfinite)
            {
                meMantra.Position = new TimeSpan(0);
                meMantra.Play();
            }
            else if (repeatcount > repeat)
            {
                repeatcount = 1;
                // The chant is loaded back after Chimes.mp3 so the next Play starts from it.
                meMantra.Source = new Uri(System.IO.Path.Combine(mPath, filename + ".mp3")); ;
                StopPlay();
            }
            else if (repeatcount < repeat)
            {
                repeatcount = repeatcount + 1;
                meMantra.Source = new Uri(System.IO.Path.Combine(mPath, filename + ".mp3"));
                meMantra.Position = new TimeSpan(0);
                meMantra.Play();
            }
            else if (repeatcount == repeat)
            {
                repeatcount = repeatcount + 1;
                meMantra.Source = new Uri(System.IO.Path.Combine(mPath, "Chimes.mp3"));
                meMantra.Play();
            }
        }
        void meMantra_MediaOpened(object sender, System.Windows.RoutedEventArgs e)
        {
            // For group 1, subgroup 1 (not infinite), Shankh.mp3 is swapped in the first time the
            // chant opens. Lowering repeatcount means the Shankh does not use up a repeat: when it
            // ends, MediaEnded raises the count back and loads the chant. isshankh stops this from
            // happening again until a subgroup button, a repeat change or a fresh start clears it.
            if (groupno == 1 && subgroupno == 1 && !isinfinite && !isshankh && !meMantra.Source.ToString().Contains("Shankh.mp3"))
            {
                meMantra.Source = new Uri(System.IO.Path.Combine(mPath, "Shankh.mp3"));
                meMantra.Play();
                isshankh = true;
                repeatcount = repeatcount - 1;
            }
        }

        private void sldMatraVolume_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            // Slider values are passed through as they are, so its range must fit MediaElement's 0
            // to 1 volume.
            this.meMantra.Volume = sldMatraVolume.Value;
        }
        
        /// <summary>
        /// Resets the media, pause marker, timer, slider and repeat count so the next run starts
        /// from the beginning.
        /// </summary>
        private void StopPlay()
        {
            meMantra.Stop();
            meMantra.Tag = null;
            timer.Stop();
            timer.IsEnabled = false;
            sldmantra.Value = 0;
            repeatcount = 1;
        }
        /// <summary>
        /// Starts both media and timer together so the slider stays in step with the audio.
        /// </summary>
        private void PlayMantra()
        {
            meMantra.Play();
            timer.IsEnabled = true;
            timer.Start();
        }
        #endregion
    }
}
