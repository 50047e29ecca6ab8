/*
 * Plays a chosen mantra audio file a chosen number of times inside a WPF user control, showing its
 * text, total time and a progress slider. On load it applies the language settings, fills the
 * group and repetition combos from LeoMantra, builds one button per subgroup and loads the mantra
 * row for the current GroupNo and SubGroupNo. Subgroup buttons and Start set the media source and
 * start playback along with a one-second timer that advances the slider. MediaEnded then drives
 * the repeats, a closing Chimes.mp3 and the final Stop. Every query overwrites the shared dt
 * field, so a caller must read it before the next load.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Windows.Shapes;
using System.Resources;
using System.IO;
using System.Windows.Media;
using System.Windows.Threading;
using DallaRa;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for frmmantra_old.xaml
    /// </summary>
    public sealed partial class FrmMantra_old : UserControl
    {
        #region VariableDeclaration
        FontFamily EngFont = new FontFamily("LeopalmEng01");
        /// <summary>
        /// HinFont and HinFontSize are passed by ref to SharedState.SetLanguage, so they may be
        /// reassigned there before any control uses them.
        /// </summary>
        FontFamily HinFont = new FontFamily("LeoPalmHindi01");
        FontFamily HinkFont = new FontFamily("LeoPalmHindi01k010");
        int HinFontSize = 20;
        
        /// <summary>
        /// Values 0, 4, 5 and 6 select the non-H database columns and EngFont; any other value
        /// selects the H columns and the Hindi fonts.
        /// </summary>
        public byte Language = 00; //0=English , 1=Hindi
        private ResourceManager rmAsanaList;
        string MantraPath;
        string sqlQry = "";
        string Qry_GroupCol = "";
        private string MantraAudioPath = string.Empty;
        /// <summary>
        /// Set while the combos are being filled, so their SelectionChanged handlers return early
        /// instead of stopping playback and reloading.
        /// </summary>
        private bool IsLoading;
        private bool IsInfinite;
        /// <summary>
        /// Shared result of the latest query: groups, then subgroups, then the mantra row.
        /// </summary>
        private DataTable dt;
        /// <summary>
        /// Length in seconds of one play of the mantra, read from the Duration column.
        /// </summary>
        private float duration;
        /// <summary>
        /// Extra seconds added to the total time: MantraShankh for group 1 subgroup 1, Delay
        /// otherwise, 0 when infinite.
        /// </summary>
        private int shankh;
        /// <summary>
        /// False only while the Shankh.mp3 intro is still due for group 1 subgroup 1.
        /// </summary>
        private bool isChecked;
        private int count = 1;
        /// <summary>
        /// Position in the playback sequence; MediaEnded compares it with count to choose between
        /// repeat, chimes or stop.
        /// </summary>
        private int toCount = 1;
        /// <summary>
        /// Both start at 1, so the first load shows group 1 subgroup 1.
        /// </summary>
        private int GroupNo = 1;
        private int SubGroupNo = 1;

        const int MantraShankh = 14;
        const int Delay = 3;

        #endregion

        #region Events

        /// <summary>
        /// This object will be used to control the sequence of audio & Shlokas
        /// </summary>
        DispatcherTimer dispatcherTimer = new DispatcherTimer();

        /// <summary>
        /// Constructor
        /// </summary>
        public FrmMantra_old()
        {
            InitializeComponent();            

            // A one-second interval matches the slider maximum, which is counted in whole seconds.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            this.Background = SharedState.ScreenBackground;
        }

        #endregion

        /// <summary>
        /// This event will be used to reset the progress slider value for every second.
        /// </summary>
        /// <param name="sender">Sender object name</param>
        /// <param name="e">Events name</param>
        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Each tick moves the slider one second; Pause disables the timer and Stop resets the
            // value to 0.
            progindicator.Value = progindicator.Value + 1;
        }

        /// <summary>
        /// This event will be used to call the SetControlsLanguageFont() function on 
        /// Load event of this User control.
        /// </summary>
        /// <param name="sender">Sender object name</param>
        /// <param name="e">Events name</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // All audio is resolved in this folder: the mantra's FileName plus ".mp3", Shankh.mp3
            // and Chimes.mp3.
            MantraPath = System.IO.Path.Combine(SharedState.MainPath, @"Database\Mantra");

            SetControlsLanguageFont();
        }


        /// <summary>
        /// This event will be used to close the screen.
        /// </summary>
        /// <param name="sender">Sender object name</param>
        /// <param name="e">Events name</param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the parent Grid removes this control along with any siblings; the code
            // assumes the parent is a Grid.
            var elm = this.Parent as Grid;
            elm.Children.Clear();
        }

        /// <summary>
        /// This function will be used to set language font to all the screen controls.
        /// </summary>
        internal void SetControlsLanguageFont()
        {
            try
            {
                // Language, the resource manager and the Hindi font settings are passed by ref, so
                // SetValuesInControls runs with the values this call leaves behind.
                SharedState.SetLanguage(
                 ref Language,
                 ref rmAsanaList,
                 ref HinFont,
                 ref HinFontSize);

                // Single quotes in the language name are doubled so the value stays inside the SQL
                // string literal.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + (SharedState.LanguageName ?? string.Empty).Replace("'", "''") + "' and schselect!=0");
                SharedState.LoadFonts();
                SharedState.LoadColours();

                SetValuesInControls();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " SetControlsLanguageFont()"); }
        }

        /// <summary>
        /// This function will be used to fill all the lovs
        /// </summary>
        void SetValuesInControls()
        {
            // The chosen column name is spliced into the group query below.
            if (Language == 0 || Language == 4 || Language == 5 || Language == 6)
            {
                Qry_GroupCol = "GroupName";
                lblduration.Text = "Duration";
            }
            else
            {
                Qry_GroupCol = "GroupNameH";
                lblduration.Text = "@mÂb";
            }

            IsLoading = true;

            cmbCount.Items.Clear();
            // Items 1 to 108 sit at indexes 0 to 107, so a count of n is selected with index n-1.
            for (int i = 1; i <= 108; i++)
            {
                cmbCount.Items.Add(i);
            }

            // The extra last item stands for endless repetition; it gets the English label only
            // when Language is 0.
            cmbCount.Items.Add(Language == 0 ? "Infinite" : "@cã_");
            // For example, count 5 selects index 4, and IsInfinite selects the last index, 108.
            cmbCount.SelectedIndex = IsInfinite ? cmbCount.Items.Count - 1 : count - 1;

            sqlQry = "Select Distinct [" + Qry_GroupCol + "] as GroupName, GroupNo from LeoMantra order by GroupNo";

            dt = DBModule.GetDataTable(sqlQry, "MantraMaster", true);

            cmbGroup.ItemsSource = null;
            // Clearing ItemsSource first forces the combo to rebind when the method runs again
            // after a language change.
            cmbGroup.ItemsSource = dt.DefaultView;
            cmbGroup.DisplayMemberPath = "GroupName";
            cmbGroup.SelectedValuePath = "GroupNo";
            cmbGroup.SelectedIndex = 0;

            // Loading ends before the subgroup and mantra loads, which use GroupNo and SubGroupNo
            // as they currently stand rather than the combo selection.
            IsLoading = false;

            LoadSubGroup();

            LoadMantra();

            SetMantraFonts();

        }

        void SetMantraFonts()
        {
            if (Language == 0 || Language == 4 || Language == 5 || Language == 6)
            {
                cmbGroup.FontFamily = EngFont;
                cmbGroup.FontSize = 9;
                cmbCount.FontFamily = EngFont;
                cmbCount.FontSize = 10;
                lblduration.FontFamily = EngFont;
                lblduration.FontSize = 10;
            }
            else
            {
                cmbGroup.FontFamily = HinkFont;
                cmbGroup.FontSize = HinFontSize;
                cmbCount.FontFamily = HinFont;
                cmbCount.FontSize = 12;
                lblduration.FontFamily = HinFont;
                lblduration.FontSize = 15;
            }

            cmbGroup.FontSize = HinFontSize;
        }

        #region Groups

        void LoadSubGroup()
        {
            
            Qry_GroupCol = Language == 0 || Language == 4 || Language == 5 || Language == 6 ?
                "SubGroupName" : "SubGroupNameH";

            // GroupNo is an int, so concatenating it into the SQL yields only digits.
            sqlQry = "Select Distinct [" + Qry_GroupCol + "] as SubGroupName, SubGroupNo from LeoMantra where GroupNo=" + GroupNo + " order by SubGroupNo";

            dt = DBModule.GetDataTable(sqlQry, "MantraMaster", true);

            spSubGroup.Children.Clear();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                var subGroup = new Button();
                // btnSubGroup_Click splits this name on '_' to recover the subgroup number, e.g.
                // "btn_7" gives 7.
                subGroup.Name = "btn_" + dt.Rows[i]["SubGroupNo"].ToString();
                Button btnSubGroup = subGroup;
                btnSubGroup.Content = dt.Rows[i]["SubGroupName"].ToString();
                btnSubGroup.FontFamily = Language == 0 || Language == 4 || Language == 5 || Language == 6 ? EngFont : HinkFont;
                btnSubGroup.FontSize = HinFontSize;
                btnSubGroup.Click += new RoutedEventHandler(btnSubGroup_Click);

                spSubGroup.Children.Add(btnSubGroup);
            }
        }

        void LoadMantra()
        {
            sqlQry = "Select FileName,Duration,Shloka,ShlokaH from LeoMantra where " +
                "GroupNo=" + GroupNo + " and SubGroupNo=" + SubGroupNo;

            dt = DBModule.GetDataTable(sqlQry, "MantraMaster", true);

            // Only the first row is used; if the query returns no row, indexing Rows[0] throws.
            MantraAudioPath = dt.Rows[0]["FileName"].ToString();
            duration = Convert.ToSingle(dt.Rows[0]["Duration"]);
            txtMantra.Text = dt.Rows[0]["Shloka"].ToString();
            txtMantraH.Text = dt.Rows[0]["ShlokaH"].ToString();

            // Infinite mode shows the length of a single play with no extra seconds, because
            // MediaEnded loops the file itself.
            if (IsInfinite)
            {
                count = 1;
                shankh = 0;
            }
            else
            {
                shankh = GroupNo == 1 && SubGroupNo == 1 ? MantraShankh : Delay;
            }

            // Example: duration 12.5, count 3, shankh 3 gives 40.5 s, or 405,000,000 ticks, shown
            // as "0:0:40" (parts are not zero-padded).
            TimeSpan t = new TimeSpan(Convert.ToInt64((duration * count + shankh) * 10000000));
            lblTime.Text = t.Hours + ":" + t.Minutes + ":" + t.Seconds;
            // The slider uses the whole seconds of each play: floor(12.5)*3+3 = 39.
            progindicator.Maximum = Convert.ToInt32(Convert.ToSingle((Math.Floor(duration) * count + shankh)));
            // This keeps about 15 ticks on the slider, e.g. 39/15 = 2.6; maxima of 15 or less get
            // one tick per second.
            progindicator.TickFrequency = progindicator.Maximum > 15 ? progindicator.Maximum / 15 : 1;
        }

        #endregion

        #region  Events

        /// <summary>
        /// This function will be used to load the Subgroup for selected group or not.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoading)
                return;

            // Stopping first keeps the old mantra from playing while the new group's data is
            // shown.
            Stop();

            GroupNo = Convert.ToInt32(cmbGroup.SelectedValue);

            LoadSubGroup();

            // Must run before LoadMantra, which overwrites dt with the mantra row; a group with no
            // subgroups keeps the previous SubGroupNo.
            if (dt.Rows.Count > 0)
                SubGroupNo = Convert.ToInt32(dt.Rows[0]["SubGroupNo"]);

            LoadMantra();
        }

        /// <summary>
        /// This function will be used to play the 
        /// selected mantra fromthe given list.
        /// </summary>
        /// <param name="sender">Sender object name</param>
        /// <param name="e">Events name</param>
        private void btnSubGroup_Click(object sender, RoutedEventArgs e)
        {
            var sg = sender as Button;
            // The subgroup number comes from the "btn_" name that LoadSubGroup gave the button.
            SubGroupNo = Convert.ToInt32(sg.Name.Split('_')[1]);

            LoadMantra();
            progindicator.Value = 0;

            toCount = 1;
            // Group 1 subgroup 1 starts with isChecked false, so MediaOpened inserts the
            // Shankh.mp3 intro before the mantra.
            isChecked = GroupNo == 1 && SubGroupNo == 1 ? false : true;
            mediaElement1.Source = new Uri(System.IO.Path.Combine(MantraPath, MantraAudioPath + ".mp3"));

            PlayMediaElement();
        }


        /// <summary>
        /// This function will be used to load selected no of times for the mantra . .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbCount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoading)
                return;

            Stop();

            
            // The last item is the infinite entry added after the 108 numbers.
            if (cmbCount.SelectedIndex == cmbCount.Items.Count - 1)
            {
                IsInfinite = true;
                count = 1;
                shankh = 0;
            }
            else
            {
                IsInfinite = false;
                // Items are ints boxed in the combo, so their text parses back to the repetition
                // count.
                count = Convert.ToInt32(cmbCount.SelectedItem.ToString());
                shankh = GroupNo == 1 && SubGroupNo == 1 ? MantraShankh : Delay;
            }

            

            toCount = 1;
            isChecked = GroupNo == 1 && SubGroupNo == 1 ? false : true;

            // Same total-time and slider calculation as LoadMantra, redone because count and
            // shankh have changed.
            TimeSpan t = new TimeSpan(Convert.ToInt64((duration * count + shankh) * 10000000));
            lblTime.Text = t.Hours + ":" + t.Minutes + ":" + t.Seconds;

            progindicator.Maximum = Convert.ToInt32(Convert.ToSingle((Math.Floor(duration) * count + shankh)));
            progindicator.TickFrequency = progindicator.Maximum > 15 ? progindicator.Maximum / 15 : 1;
        }


        /// <summary>
        /// Start playing the audio
        /// </summary>
        /// <param name="sender">Sender object name</param>
        /// <param name="e">Events name</param>
        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            // A null Tag means the control is stopped or not yet started, so the sequence restarts
            // from the mantra file with a fresh count and slider.
            if (mediaElement1.Tag == null)
            {
                mediaElement1.Source = new Uri(System.IO.Path.Combine(MantraPath, MantraAudioPath + ".mp3"));
                progindicator.Value = 0;
                toCount = 1;
                isChecked = GroupNo == 1 && SubGroupNo == 1 ? false : true;
            }
            else if (mediaElement1.Tag != null && mediaElement1.Tag.ToString() == "Paused")
            {
                mediaElement1.Tag = null;
            }            

            // A paused Tag only clears the flag, so playback and the slider resume where they left
            // off.
            mediaElement1.Play();

            dispatcherTimer.IsEnabled = true;
            dispatcherTimer.Start();
        }

        /// <summary>
        /// Pauses the currently playing audio
        /// </summary>
        /// <param name="sender">Sender object name</param>
        /// <param name="e">Events name</param>
        private void btnPause_Click(object sender, RoutedEventArgs e)
        {
            mediaElement1.Pause();
            // The "Paused" tag tells btnStart_Click to resume rather than restart.
            mediaElement1.Tag = "Paused";

            dispatcherTimer.IsEnabled = false;
        }

        /// <summary>
        /// Stops the playback of currently playing audio
        /// </summary>
        /// <param name="sender">Sender object name</param>
        /// <param name="e">Events name</param>
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            Stop();
        }

        /// <summary>
        /// Intially this event will play the Shankh.mp3 once
        /// </summary>
        /// <param name="sender">Object name</param>
        /// <param name="e">Events name</param>
        private void mediaElement1_MediaOpened(object sender, RoutedEventArgs e)
        {
            // When the mantra file opens for group 1 subgroup 1, the source is switched to
            // Shankh.mp3 so the intro plays first; the Contains check stops the switch from
            // repeating when Shankh.mp3 itself opens.
            if (GroupNo == 1 && SubGroupNo == 1
                && !IsInfinite
                && !isChecked
                && !mediaElement1.Source.ToString().Contains("Shankh.mp3"))
            {
                mediaElement1.Source = new Uri(System.IO.Path.Combine(MantraPath, "Shankh.mp3"));
                mediaElement1.Play();

                isChecked = true;
                // toCount drops to 0, so when Shankh.mp3 ends, MediaEnded's toCount<count branch
                // raises it back to 1 and the mantra still plays count times.
                toCount--;
            }
        }


        /// <summary>
        /// This event will play as per the selected option of count and repeat 
        /// </summary>
        /// <param name="sender">Sender object name</param>
        /// <param name="e">Events name</param>
        private void mediaElement1_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Infinite mode rewinds and replays the same file without counting.
            if (IsInfinite)
            {
                mediaElement1.Position = new TimeSpan(0);
                mediaElement1.Play();
                return;
            }

            // toCount only exceeds count after Chimes.mp3 has played; the source is reset to the
            // mantra before Stop so a later Start begins cleanly.
            if (toCount > count)
            {
                toCount = 1;
                mediaElement1.Source = new Uri(System.IO.Path.Combine(MantraPath, MantraAudioPath + ".mp3"));
                Stop();
                return;
            }
            

            // Example with count 2: end of play 1 gives toCount 2 and a replay, end of play 2
            // gives toCount 3 and chimes, and the end of the chimes stops playback.
            if (toCount < count)
            {

                toCount++;
                mediaElement1.Source = new Uri(System.IO.Path.Combine(MantraPath, MantraAudioPath + ".mp3"));
                mediaElement1.Position = new TimeSpan(0);
                mediaElement1.Play();
            }
            else if (toCount == count)
            {
                // Raising toCount past count marks the chimes as the last item, which the toCount
                // > count branch then stops.
                toCount++;
                mediaElement1.Source = new Uri(System.IO.Path.Combine(MantraPath, "Chimes.mp3"));
                mediaElement1.Play();
            }

            
        }                             

        /// <summary>
        /// This function will be user to set volume of audio being play.
        /// </summary>
        private void sliderVolume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider value is copied straight into MediaElement.Volume.
            mediaElement1.Volume = (double)sliderVolume.Value;
        }

        #endregion


        /// <summary>
        /// Shared reset used by the Stop button, both combo changes and the end of the sequence.
        /// </summary>
        void Stop()
        {
            mediaElement1.Stop();
            // Clearing the Tag makes the next Start reload the source and reset the counters.
            mediaElement1.Tag = null;
            dispatcherTimer.Stop();
            dispatcherTimer.IsEnabled = false;
            progindicator.Value = 0;
        }

        /// <summary>
        /// Starts the media and the one-second slider timer together so the slider follows the
        /// audio.
        /// </summary>
        void PlayMediaElement()
        {
            mediaElement1.Play();
            dispatcherTimer.IsEnabled = true;
            dispatcherTimer.Start();
        }
    }
}
