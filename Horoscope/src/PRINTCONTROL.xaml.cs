/*
 * Hosts a tab control that builds detail views (birth details, horary, street muhurat, varshphal)
 * into panels on demand, and lets the user edit remark fields and event or particular records for
 * the current set. The language resources and font scheme are loaded at construction and loaded
 * again whenever the language-change flag is set to 1; every tab header, label text, colour and
 * font below comes from them. SetDesireDetail, or a tab click routed through
 * tblControl_SelectionChanged, clears one panel and adds a cached child view to it again, with
 * _loadingTab stopping re-entry. Remark text moves between GlobalState.SetBuffers (keyed by Nele)
 * and the text boxes through the shared GlobalState.DataServerInfoValue. Event and particular
 * records are held in datadictionary and written back through the birth details page.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.Timers;
using System.Management;
using System.Resources;
using Microsoft.VisualBasic;
using DallaRa;

namespace Horoscope
{
    public partial class PrintControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Language index passed to the resource lookup and to every child view. It is 0 until
        /// SetLanguageCode is set, so the constructor always loads language 0 first.
        /// </summary>
        byte lang;
        /// <summary>
        /// Set through SetLanguageChangeFlag. PrintHorary hands it on to the horary view and then
        /// resets it to 0.
        /// </summary>
        byte FlgLangChange;
        /// <summary>
        /// Holds every column whose name has '_' at index 2 (for example "Ev_..." and "Pa_..."),
        /// keyed by the full column name, with the value taken from row 0. It is rebuilt by
        /// FillDictionary and edited by the add-event and add-particular buttons.
        /// </summary>
        public Dictionary<string, string> datadictionary = new Dictionary<string, string>();
        /// <summary>
        /// Holds the "PD_..." columns and the "PlanetDegree" column from row 0. It is handed to the
        /// birth details page with datadictionary on every save of an event or particular.
        /// </summary>
        public Dictionary<string, string> datadictionaryResearch = new Dictionary<string, string>();
        /// <summary>
        /// Font size for tab headers, labels and buttons. dfnt2Size is the size for text boxes,
        /// combo boxes, the date picker and the title labels.
        /// </summary>
        int dfntSize = 15;
        int dfnt2Size = 14;
        /// <summary>
        /// nv1 and nv2 are passed to the street muhurat view as its primary and secondary index.
        /// nv1 is also the set number given to the remark editor.
        /// </summary>
        int nv1 = 1;
        int nv2 = 2;
        /// <summary>
        /// Key into GlobalState.SetBuffers and the set index for the birth details and varshphal
        /// views. It is cast to byte when passed to those views, so values above 255 wrap in the
        /// default unchecked context.
        /// </summary>
        int Nele = 1;
        /// <summary>
        /// Used as the right and bottom margin of every child view added to a panel.
        /// </summary>
        double Blwd = 2;
        /// <summary>
        /// The nine remark strings below are filled from the set buffer (or blanked) in
        /// datatabloadRemark and copied into the text boxes by datatabloadReamrkData.
        /// </summary>
        string txtplace = "";
        string txtDateOB = "";
        string txttimeOB = "";
        string txtDayOB = "";
        string txtDST = "";
        string txtLat = "";
        string txtLong = "";
        string txtTZ = "";
        string txtPlanetSet = "";
        ResourceManager myResourceset;
        ThemePalette mycitydb;
        /// <summary>
        /// Tab header texts in the order birth details, muhurat, street, dasha, event, horary,
        /// varshphal, matching the assignments in RefreshSetting.
        /// </summary>
        string[] myStrL;
        public int SetDetailIndex = 1;
        public PrintControl()
        {           
            // InitSetting needs the named controls, so it must run after InitializeComponent.
            // MuhurtaDisplayFlag is still false at this point, so its hiding rule only takes
            // effect on a later refresh.
            InitializeComponent();
            InitSetting();
        }
        /// <summary>
        /// Setting this property alone does not reload anything. Set it before setting
        /// SetLanguageChangeFlag to 1 so that the reload uses the new language.
        /// </summary>
        public byte SetLanguageCode
        {
            get { return this.lang; }
            set {this.lang=value;}
        }
        public byte SetLanguageChangeFlag
        {
            get { return this.FlgLangChange; }
            set {this.FlgLangChange=value;
                // Only the value 1 triggers a reload. Any other value is just stored, and
                // PrintHorary forwards it to the horary view.
                if (FlgLangChange == 1)
                {
                    InitSetting();
                }
            }
        }
        void InitSetting()
        {
            // The resource set must be loaded before RefreshSetting, because every text and font
            // it applies comes from myResourceset and mycitydb.
            myResourceset = GlobalState.SetLanguageByIndex(lang);
            mycitydb = GlobalState.BuildControlFontScheme();
            RefreshSetting();
        }
        void RefreshSetting()
        {
            // The "DBPackageTypeNm" resource must expand to at least 14 segments, because indexes
            // 2, 3, 8, 10 and 13 are read. The TevaOptNm segment at index 6 is the only header
            // that is not trimmed.
            string[] myStr = GlobalState.ExpandTemplateSegments(myResourceset.GetString("DBPackageTypeNm"), ref myResourceset);
            myStrL = new string[] { myStr[10].Trim(), myStr[3].Trim(), myStr[8].Trim(), GlobalState.ExpandTemplateSegments(myResourceset.GetString("InfoStr"), ref myResourceset)[0].Trim(), myStr[13].Trim(), GlobalState.ExpandTemplateSegments(myResourceset.GetString("TevaOptNm"), ref myResourceset)[6], myStr[2].Trim() };
            //data tab
            tab.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01); birthDetailsTab.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); birthDetailsTab.FontFamily = mycitydb.TextFamily15; birthDetailsTab.FontSize = dfntSize;
            muhuratTab.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); muhuratTab.FontFamily = mycitydb.TextFamily15; muhuratTab.FontSize = dfntSize;
            streetTab.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); streetTab.FontFamily = mycitydb.TextFamily15; streetTab.FontSize = dfntSize;
            dashaTab.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); dashaTab.FontFamily = mycitydb.TextFamily15; dashaTab.FontSize = dfntSize;
            eventTab.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); eventTab.FontFamily = mycitydb.TextFamily15; eventTab.FontSize = dfntSize;
            horaryTab.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); horaryTab.FontFamily = mycitydb.TextFamily15; horaryTab.FontSize = dfntSize;
            varshphalTab.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); varshphalTab.FontFamily = mycitydb.TextFamily15; varshphalTab.FontSize = dfntSize;
            birthDetailsTab.Header = CalculationHelpers.EscapeUnderscores(myStrL[0]);
            muhuratTab.Header = CalculationHelpers.EscapeUnderscores(myStrL[1]);
            streetTab.Header = CalculationHelpers.EscapeUnderscores(myStrL[2]);
            dashaTab.Header = CalculationHelpers.EscapeUnderscores(myStrL[3]);
            eventTab.Header = CalculationHelpers.EscapeUnderscores(myStrL[4]);
            horaryTab.Header = CalculationHelpers.EscapeUnderscores(myStrL[5]);
            varshphalTab.Header = CalculationHelpers.EscapeUnderscores(myStrL[6]);
            
            // The muhurat, street, event and varshphal tabs start hidden and are shown again only
            // for matching installed package codes. The birth details, dasha and horary tabs keep
            // their markup visibility.
            TabItem tbi2 = muhuratTab, tbi3 = streetTab, tbi4 = eventTab, tbi7 = varshphalTab;
            Visibility tbv1 = Visibility.Hidden, tbv2 = Visibility.Hidden, tbv3 = Visibility.Hidden, tbv4 = Visibility.Hidden;
            tbi2.Visibility = tbv1;             tbi4.Visibility = tbv2;	            
            tbi3.Visibility = tbv3;             tbi7.Visibility = tbv4;

            // Package code 3 shows varshphal, 4 muhurat, 9 street and 14 event; any other code is
            // ignored. With codes {4, 9}, for example, only muhurat and street become visible
            // among these four. Hidden rather than Collapsed keeps a tab's layout space.
            foreach (byte code in GlobalState.InstalledPackageTypes)
            {
                int codeValue = (int)code;
                switch (codeValue)
                {
                    case 3:
                        varshphalTab.Visibility = Visibility.Visible;
                        break;
                    case 4:
                        muhuratTab.Visibility = Visibility.Visible;
                        break;
                    case 9:
                        streetTab.Visibility = Visibility.Visible;
                        break;
                    case 14:
                        eventTab.Visibility = Visibility.Visible;
                        break;
                    default:
                        break;
                }
            }

            // This check runs after the package loop, so it hides the muhurat and event tabs even
            // when their packages are installed.
            if(MuhurtaDisplayFlag)
            {
                muhuratTab.Visibility = Visibility.Hidden;
                eventTab.Visibility = Visibility.Hidden;
            }
            //data tab controls color
            contentLabelTwo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); contentLabelThree.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); contentLabelOne.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            nameLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); dateLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); timeLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); detailLabelFour.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            detailLabelFive.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); subTitleLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03); titleLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            
            contentLabelTwo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); contentLabelThree.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); contentLabelOne.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            nameLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); dateLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); timeLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); detailLabelFour.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            detailLabelFive.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); subTitleLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02); titleLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02);

            contentTextMiddle.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); contentTextTwo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); contentTextOne.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            nameTextBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); dateTextBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); timeTextBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); detailTextFour.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); detailTextFive.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

            contentTextMiddle.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); contentTextTwo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); contentTextOne.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            nameTextBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); dateTextBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); timeTextBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); detailTextFour.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); detailTextFive.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            //data tab labels 
            string[] myLStr = GlobalState.ExpandTemplateSegments(myResourceset.GetString("InfoStr"), ref myResourceset);
            // Joins the first five segments of "PrnBirthDetailStr" with the segment separator and
            // expands the result again, giving five label texts in indexes 0 to 4. The resource is
            // fetched and expanded five times to do this.
            string[] myLStr1 = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(myResourceset.GetString("PrnBirthDetailStr"), ref myResourceset)[0] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(myResourceset.GetString("PrnBirthDetailStr"), ref myResourceset)[1] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(myResourceset.GetString("PrnBirthDetailStr"), ref myResourceset)[2] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(myResourceset.GetString("PrnBirthDetailStr"), ref myResourceset)[3] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(myResourceset.GetString("PrnBirthDetailStr"), ref myResourceset)[4], ref myResourceset);
            // InfoStr index 0 is the dasha tab header, and indexes 1 to 3 label the three content
            // rows.
            contentLabelOne.Content = myLStr[1];
            contentLabelTwo.Content = myLStr[2];
            contentLabelThree.Content = myLStr[3];
            nameLabel.Content = myLStr1[0];
            dateLabel.Content = myLStr1[1];
            timeLabel.Content = myLStr1[2];
            detailLabelFour.Content = myLStr1[3];
            detailLabelFive.Content = myLStr1[4];
            contentLabelTwo.FontFamily = mycitydb.TextFamily03; contentLabelTwo.FontSize = dfntSize;
            contentTextMiddle.FontFamily = mycitydb.TextFamily25; contentTextMiddle.FontSize = dfnt2Size;
            contentLabelThree.FontFamily = mycitydb.TextFamily03; contentLabelThree.FontSize = dfntSize;
            contentTextTwo.FontFamily = mycitydb.TextFamily25; contentTextTwo.FontSize = dfnt2Size;
            contentLabelOne.FontFamily = mycitydb.TextFamily03; contentLabelOne.FontSize = dfntSize;
            titleLabel.FontFamily = mycitydb.TextFamily25; titleLabel.FontSize = dfnt2Size;
            subTitleLabel.FontFamily = mycitydb.TextFamily25; subTitleLabel.FontSize = dfnt2Size;
            contentTextOne.FontFamily = mycitydb.TextFamily25; contentTextOne.FontSize = dfnt2Size;
            nameTextBox.FontFamily = mycitydb.TextFamily25; nameTextBox.FontSize = dfnt2Size;
            dateTextBox.FontFamily = mycitydb.TextFamily25; dateTextBox.FontSize = dfnt2Size;
            timeTextBox.FontFamily = mycitydb.TextFamily25; timeTextBox.FontSize = dfnt2Size;
            detailTextFour.FontFamily = mycitydb.TextFamily25; detailTextFour.FontSize = dfnt2Size;
            detailTextFive.FontFamily = mycitydb.TextFamily25; detailTextFive.FontSize = dfnt2Size;
            //event tab color
            eventLabelOne.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); eventLabelTwo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); eventLabelThree.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            eventLabelFour.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); eventLabelFive.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); eventLabelSix.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            eventLabelOne.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); eventLabelTwo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); eventLabelThree.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            eventLabelFour.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); eventLabelFive.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); eventLabelSix.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);

            particularsComboBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20); eventComboBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            particularsComboBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19); eventComboBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);

            particularsTextBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); particularsTextBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            addParticularButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15); addEventButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            addParticularButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14); addEventButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            eventDatePicker.CalendarStyle = LanguageHelpers.CalendarStyle();
            eventSplitter.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            eventSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            //event tab label
            myLStr = GlobalState.ExpandTemplateSegments(myResourceset.GetString("EventStr"), ref myResourceset);
            eventLabelOne.Content = myLStr[0];
            eventLabelTwo.Content = myLStr[1];
            eventLabelThree.Content = myLStr[2];
            addParticularButton.Content = myLStr[6];
            eventLabelFour.Content = myLStr[3];
            eventLabelFive.Content = myLStr[4];
            eventLabelSix.Content = myLStr[5];
            addEventButton.Content = myLStr[6];

            eventLabelOne.FontFamily = mycitydb.TextFamily03; eventLabelOne.FontSize = dfntSize;
            eventLabelTwo.FontFamily = mycitydb.TextFamily03; eventLabelTwo.FontSize = dfntSize;
            particularsComboBox.FontFamily = mycitydb.TextFamily25; particularsComboBox.FontSize = dfnt2Size;
            eventLabelThree.FontFamily = mycitydb.TextFamily03; eventLabelThree.FontSize = dfntSize;
            particularsTextBox.FontFamily = mycitydb.TextFamily25; particularsTextBox.FontSize = dfnt2Size;
            addParticularButton.FontFamily = mycitydb.TextFamily03; addParticularButton.FontSize = dfntSize;
            eventLabelFour.FontFamily = mycitydb.TextFamily03; eventLabelFour.FontSize = dfntSize;
            eventLabelFive.FontFamily = mycitydb.TextFamily03; eventLabelFive.FontSize = dfntSize;
            eventComboBox.FontFamily = mycitydb.TextFamily25; eventComboBox.FontSize = dfnt2Size;
            eventLabelSix.FontFamily = mycitydb.TextFamily03; eventLabelSix.FontSize = dfntSize;
            eventDatePicker.FontFamily = mycitydb.TextFamily25; eventDatePicker.FontSize = dfnt2Size;
            addEventButton.FontFamily = mycitydb.TextFamily03; addEventButton.FontSize = dfntSize;
        }
        
        public int SetNoOnLoad
        {
            get { return this.Nele; }
            set { this.Nele = value; }
        }
        public int SetNative1
        {
            get { return this.nv1; }
            set { this.nv1 = value; }
        }
        public int SetNative2
        {
            get { return this.nv2; }
            set { this.nv2 = value; }
        }
        public double SetBorderWidth
        {
            get { return this.Blwd; }
            set { this.Blwd = value; }
        }
        public BirthDetails birthDetailsPage;
        public bool IsTimeToolOn = false;
        public bool IsOuterLoad = false;
        public int MuPrintFlag = 0;
        MuhuratBirthDetails MuhBirthDetails;
        public bool MuhurtaDisplayFlag;
        public string gRem;

        /// <summary>
        /// Builds or reuses the birth details view for set Nele, adds it to birthDetailsPanel, and
        /// loads the remark fields from the set buffer. The caller must clear birthDetailsPanel
        /// first, because a WPF element can have only one parent and adding it twice throws.
        /// </summary>
        void datatabloadRemark()
        {
            // FillDictionary runs only when the view is first created. Later calls reuse the event
            // and particular data already loaded, even if Nele has changed.
            if (birthDetailsPage == null)
            {
                birthDetailsPage = new BirthDetails();
                birthDetailsPage.SetLanguage(lang);
                birthDetailsPage.OnInitialUpdate();
                birthDetailsPage.SetActiveSetIndex((byte)Nele);
                FillDictionary(birthDetailsPage.GetQueryText(), birthDetailsPage.GetDataFilePath());
            }
            else if (IsTimeToolOn == true)
            {
                birthDetailsPage.SetLanguage(lang);
                birthDetailsPage.SetTimeToolSet((byte)Nele);
            }
            else
            {
                birthDetailsPage.SetLanguage(lang);
                birthDetailsPage.SetActiveSetIndex((byte)Nele);
            }
            // Any DataFilter or PlaceFinder found inside the view is removed from contentGrid, so
            // the hosted view does not show those controls.
            if (ArrayHelpers.lFindChild<DataFilter>(birthDetailsPage) != null)
            {
                birthDetailsPage.contentGrid.Children.Remove(ArrayHelpers.lFindChild<DataFilter>(birthDetailsPage));
            }
            if (ArrayHelpers.lFindChild<PlaceFinder>(birthDetailsPage) != null)
            {
                birthDetailsPage.contentGrid.Children.Remove(ArrayHelpers.lFindChild<PlaceFinder>(birthDetailsPage));
            }
            // Of the view's panels, only AlternateViewbox is left visible.
            birthDetailsPage.Visibility = Visibility.Visible;
            birthDetailsPage.DatePanel.Visibility = Visibility.Hidden;
            birthDetailsPage.AlternateViewbox.Visibility = Visibility.Visible;
            birthDetailsPage.RightPanel.Visibility = Visibility.Hidden;
            birthDetailsPage.chartViewbox.Visibility = Visibility.Hidden;
            birthDetailsPage.ChartPanel.Visibility = Visibility.Hidden;
            birthDetailsPage.CalendarPanel.Visibility = Visibility.Hidden;
            birthDetailsPage.GridTab.Visibility = Visibility.Hidden;
            // The cancel and print flags are read here at load time, so changing them later has no
            // effect until the next load.
            birthDetailsPage.SetDisplayCancelFlag(mCancelFlag);
            birthDetailsPage.SetDisplayPrintFlag(mPrintFlag);
            birthDetailsPage.SetControlsColor();
            birthDetailsPage.Margin = new System.Windows.Thickness(0, 0, Blwd, Blwd);
            birthDetailsPanel.Children.Add(birthDetailsPage);
            //set notional data in Remarks
            if (GlobalState.SetBuffers.ContainsKey(Nele))
            {
                // GetbufferNotational parses the stored buffer into the shared
                // DataServerInfoValue, and its public string fields are then copied into the local
                // remark strings.
                GlobalState.DataServerInfoValue.GetbufferNotational(GlobalState.SetBuffers[Nele].ToString());
                txtplace = GlobalState.DataServerInfoValue.pub_StrBPlace;
                txtDateOB = GlobalState.DataServerInfoValue.pub_StrDateOB;
                txttimeOB = GlobalState.DataServerInfoValue.pub_StrTimeOb;
                txtDayOB = GlobalState.DataServerInfoValue.pub_StrBDay;
                txtDST = GlobalState.DataServerInfoValue.pub_StrDSTstatus;
                txtLat = GlobalState.DataServerInfoValue.pub_StrLat;
                txtLong = GlobalState.DataServerInfoValue.pub_StrLong;
                txtTZ = GlobalState.DataServerInfoValue.pub_StrTZ;
                txtPlanetSet = GlobalState.DataServerInfoValue.pub_StrPlanetSet;
            }
            else
            {

                // With no buffer stored for Nele, all nine fields are blanked, so values from a
                // previously shown set do not carry over.
                txtplace =string.Empty;
                txtDateOB = string.Empty;
                txttimeOB = string.Empty;
                txtDayOB = string.Empty;
                txtDST = string.Empty;
                txtLat = string.Empty;
                txtLong = string.Empty;
                txtTZ = string.Empty;
                txtPlanetSet = string.Empty;
            }
            datatabloadReamrkData();
        }
        
        /// <summary>
        /// Creates the birth details view if needed, without adding it to a panel or filling the
        /// dictionaries, and then asks it to update its buffer information.
        /// </summary>
        public void CallSave()
        {
            if (birthDetailsPage == null)
            {
                birthDetailsPage = new BirthDetails();
                birthDetailsPage.SetLanguage(lang);
                birthDetailsPage.OnInitialUpdate();
                birthDetailsPage.SetActiveSetIndex((byte)Nele);
                
            }
            birthDetailsPage.UpdateBufferInfo();
        }

        void datatabloadReamrkData()
        {
            // Date of birth goes to contentTextMiddle, time to contentTextTwo and place to
            // contentTextOne. DST goes to nameTextBox, latitude to dateTextBox, longitude to
            // timeTextBox, time zone to detailTextFour and planet set to detailTextFive. The
            // handlers further below write each box back to that same field.
            contentTextMiddle.Text = txtDateOB;
            contentTextTwo.Text = txttimeOB;
            contentTextOne.Text = txtplace;
            nameTextBox.Text = txtDST;
            dateTextBox.Text = txtLat;
            timeTextBox.Text = txtLong;
            detailTextFour.Text = txtTZ;
            detailTextFive.Text = txtPlanetSet;
            // The day-of-birth string is not shown in a text box. It is handed to the remark
            // editor as its saved format.
            datatabloadRemarkimg(txtDayOB);
        }
        /// <summary>
        /// Write-only flags, read when a child view is loaded. They control the cancel and print or
        /// generate buttons of the hosted views.
        /// </summary>
        bool mCancelFlag = false;
        public bool SetDisplayCancelFlag
        {
            set { mCancelFlag = value; }
        }
        bool mPrintFlag = false;
        public bool SetDisplayPrintFlag
        {
            set { mPrintFlag = value; }
        }
        
        void loadstreetmuhurt()
        {
            // SetDesireDetail hides the close button of the enclosing FrmShow for every index, so
            // only this street view shows it again.
            FrmShow gframe = ArrayHelpers.FindAncestor<FrmShow>(this);
            if (gframe != null)
            {
                gframe.CloseButton.Visibility = System.Windows.Visibility.Visible;
            }

            // The view is created once and reused. LoadCategories receives true only on that first
            // creation and false on every reuse.
            if (MuhBirthDetails == null)
            {
                MuhBirthDetails = new MuhuratBirthDetails();
                MuhBirthDetails.Name = "frmPrintMuBirth";
                MuhBirthDetails.cellGrid.Visibility = System.Windows.Visibility.Visible;
                MuhBirthDetails.SetPrimaryIndex(nv1);
                MuhBirthDetails.SetSecondaryIndex(nv2);
                // The muhurat string is fetched again on every load, so changes in global state
                // show up each time the tab is opened.
                MuhBirthDetails.GMainframe = GlobalState.GetMuhurtaString();
                MuhBirthDetails.SetLanguage(lang);
                MuhBirthDetails.InitializeBirthDetails();
                MuhBirthDetails.LoadCategories(true);
            }
            else
            {
                MuhBirthDetails.cellGrid.Visibility = System.Windows.Visibility.Visible;
                MuhBirthDetails.SetPrimaryIndex(nv1);
                MuhBirthDetails.SetSecondaryIndex(nv2);
                MuhBirthDetails.GMainframe = GlobalState.GetMuhurtaString();
                MuhBirthDetails.SetLanguage(lang);
                MuhBirthDetails.InitializeBirthDetails();
                MuhBirthDetails.LoadCategories(false);
            }
            MuhBirthDetails.SetClosePopupVisible(mCancelFlag);
            MuhBirthDetails.SetGenerateVisible(mPrintFlag);
            MuhBirthDetails.ApplyColorTheme();
            MuhBirthDetails.MuPrintFlag = MuPrintFlag;

            MuhBirthDetails.Margin = new System.Windows.Thickness(0, 0, Blwd, Blwd);
            streetPanel.Children.Add(MuhBirthDetails);

        }
        Horary_Master objHorary;
        /// <summary>
        /// Reuses one horary view and reconfigures it on every load. The caller clears
        /// horaryHostPanel before this adds the view again.
        /// </summary>
        void PrintHorary()
        {
            if (objHorary == null)
            {
                objHorary = new Horary_Master();
            }
            objHorary.Name = "frmPrintHorary";
            objHorary.LanguageCode = lang;
            // The language-change flag is forwarded once and then reset to 0 at the end of this
            // method, so later loads do not repeat the language change.
            objHorary.SetLanguageChangeFlag = FlgLangChange;
            objHorary.SetDisplayCancelFlag = mCancelFlag;
            objHorary.SetDisplayPrintFlag = mPrintFlag;
            objHorary.LoadData(true);           
            objHorary.Margin = new System.Windows.Thickness(0, 0, Blwd, Blwd);
            horaryHostPanel.Children.Add(objHorary);
            FlgLangChange = 0;
        }
        EditableBox objEditableBox;
        /// <summary>
        /// Clears remarkPanel itself before adding the reused editor back, so this method can be
        /// called repeatedly without a parent conflict.
        /// </summary>
        void datatabloadRemarkimg(string txt)
        {
            remarkPanel.Children.Clear();
            if (objEditableBox == null)
            {
                objEditableBox = new EditableBox();
            }
            objEditableBox.Name = "frmRem";
            objEditableBox.PopulateFontLists();
            objEditableBox.LoadFontSettings();
            // The editor's set number comes from nv1, not from Nele.
            objEditableBox.SetSetNo(nv1);
            // txt carries the day-of-birth string from the set buffer, or an empty string when no
            // buffer exists.
            objEditableBox.SetSavedFormat(txt);
            objEditableBox.SetPrintButtonVisibility(Visibility.Visible);
            objEditableBox.Margin = new System.Windows.Thickness(0, 0, Blwd, Blwd);
            remarkPanel.Children.Add(objEditableBox);
        }
        VarshphalBirthDetail Varshphalbd;
        /// <summary>
        /// Builds or reuses the varshphal view for set Nele in the current-year page style. Only
        /// first creation calls OnInitialUpdate; every call sets the language and set number and
        /// calls SetDataChange.
        /// </summary>
        private void loadVarshphalBD()
        {
            if (Varshphalbd == null)
            {
                Varshphalbd = new VarshphalBirthDetail();
                Varshphalbd.SetLangCode(lang);
                Varshphalbd.OnInitialUpdate();
                Varshphalbd.SetNo((byte)Nele);
                Varshphalbd.SetPageStyle(Fixedpagelayout.CurrentYear);
                Varshphalbd.SetDataChange();
            }
            else
            {
                Varshphalbd.SetLangCode(lang);
                Varshphalbd.SetNo((byte)Nele);
                Varshphalbd.SetPageStyle(Fixedpagelayout.CurrentYear);
                Varshphalbd.SetDataChange();
            }
            // As on the birth details page, any DataFilter or PlaceFinder inside the view is
            // removed, here from cellGrid.
            if (ArrayHelpers.lFindChild<DataFilter>(Varshphalbd) != null)
            {
                Varshphalbd.cellGrid.Children.Remove(ArrayHelpers.lFindChild<DataFilter>(Varshphalbd));
            }
            if (ArrayHelpers.lFindChild<PlaceFinder>(Varshphalbd) != null)
            {
                Varshphalbd.cellGrid.Children.Remove(ArrayHelpers.lFindChild<PlaceFinder>(Varshphalbd));
            }
            Varshphalbd.Visibility = Visibility.Visible;
            Varshphalbd.Grid2.Visibility = Visibility.Visible;
            // Patrikacontrol is hidden while Grid2 is shown.
            Varshphalbd.Patrikacontrol.Visibility = System.Windows.Visibility.Hidden;
            Varshphalbd.SetControlsColor();
            Varshphalbd.Margin = new System.Windows.Thickness(0, 0, Blwd, Blwd);
            varshphalPanel.Children.Add(Varshphalbd);
        }
        /// <summary>
        /// Loads a detail view by index: 1 birth details, 2 horary, 3 street muhurat, 4 varshphal.
        /// Any other index only hides the close button and stores the index.
        /// </summary>
        public void SetDesireDetail(int index1)
        {
            FrmShow gframe = ArrayHelpers.FindAncestor<FrmShow>(this);
            if (gframe != null)
            {
                gframe.CloseButton.Visibility = System.Windows.Visibility.Hidden;
            }
            SetDetailIndex = index1;
            // Selecting a tab below raises tblControl_SelectionChanged. The flag makes that
            // handler return at once, so it does not call back into this method.
            _loadingTab = true;
            switch (index1)
            {
                // Each case clears its own panel before adding the cached view again, because a
                // WPF element can have only one parent.
                case 1:
                    birthDetailsPanel.Children.Clear();
                    datatabloadRemark();
                    birthDetailsTab.IsSelected = true;
                    break;
                // Index 2 loads the horary view into horaryHostPanel and selects muhuratTab.
                case 2:
                    horaryHostPanel.Children.Clear();
                    PrintHorary();
                    muhuratTab.IsSelected = true;
                    // ActualHeight is 0 before the first layout pass. The viewbox is sized to
                    // layoutViewbox only after layout and is then stretched to fill it.
                    if (layoutViewbox.ActualHeight > 0)
                    {
                        muhuratViewbox.Height = layoutViewbox.ActualHeight; muhuratViewbox.Width = layoutViewbox.ActualWidth; muhuratViewbox.Stretch = System.Windows.Media.Stretch.Fill;
                    }
                    break;
                case 3:
                    streetPanel.Children.Clear();
                    loadstreetmuhurt();
                    streetTab.IsSelected = true;
                    if (layoutViewbox.ActualHeight > 0)
                    {
                        streetViewbox.Height = layoutViewbox.ActualHeight; streetViewbox.Width = layoutViewbox.ActualWidth; streetViewbox.Stretch = System.Windows.Media.Stretch.Fill;
                    }
                    break;
                case 4:
                    varshphalPanel.Children.Clear();
                    loadVarshphalBD();
                    varshphalTab.IsSelected = true;
                    if (layoutViewbox.ActualHeight > 0)
                    {
                        varshphalViewbox.Height = layoutViewbox.ActualHeight; varshphalViewbox.Width = layoutViewbox.ActualWidth; varshphalViewbox.Stretch = System.Windows.Media.Stretch.Fill;
                    }
                    break;
            }
            _loadingTab = false;
        }
        /// <summary>
        /// All eight handlers follow one pattern. Each copies one box into a field of the shared
        /// DataServerInfoValue, serialises that whole object, and stores the result under Nele,
        /// replacing any existing buffer or adding a new one. Fields the handler does not touch
        /// keep whatever the shared object last held, such as the values loaded in
        /// datatabloadRemark.
        /// </summary>
        void TextboxPn_textchanged(object sender, TextChangedEventArgs e)
        {
            GlobalState.DataServerInfoValue.pub_StrBPlace = contentTextOne.Text;
            if (GlobalState.SetBuffers.ContainsKey(Nele))
                GlobalState.SetBuffers[Nele] = GlobalState.DataServerInfoValue.SaveNotifybuffer();
            else
                GlobalState.SetBuffers.Add(Nele, GlobalState.DataServerInfoValue.SaveNotifybuffer());
        }

        void txtdateOB_textchanged(object sender, TextChangedEventArgs e)
        {
            GlobalState.DataServerInfoValue.pub_StrDateOB = contentTextMiddle.Text;
            if (GlobalState.SetBuffers.ContainsKey(Nele))
                GlobalState.SetBuffers[Nele] = GlobalState.DataServerInfoValue.SaveNotifybuffer();
            else
                GlobalState.SetBuffers.Add(Nele, GlobalState.DataServerInfoValue.SaveNotifybuffer());
        }

        void txttimeOB_textchanged(object sender, TextChangedEventArgs e)
        {
            GlobalState.DataServerInfoValue.pub_StrTimeOb = contentTextTwo.Text;
            if (GlobalState.SetBuffers.ContainsKey(Nele))
                GlobalState.SetBuffers[Nele] = GlobalState.DataServerInfoValue.SaveNotifybuffer();
            else
                GlobalState.SetBuffers.Add(Nele, GlobalState.DataServerInfoValue.SaveNotifybuffer());
        }

        void txtdst_textchanged(object sender, TextChangedEventArgs e)
        {
            // nameTextBox holds the DST status (see datatabloadReamrkData).
            GlobalState.DataServerInfoValue.pub_StrDSTstatus = nameTextBox.Text;
            if (GlobalState.SetBuffers.ContainsKey(Nele))
                GlobalState.SetBuffers[Nele] = GlobalState.DataServerInfoValue.SaveNotifybuffer();
            else
                GlobalState.SetBuffers.Add(Nele, GlobalState.DataServerInfoValue.SaveNotifybuffer());
        }

        void txtlat_textchanged(object sender, TextChangedEventArgs e)
        {
            // dateTextBox holds the latitude.
            GlobalState.DataServerInfoValue.pub_StrLat = dateTextBox.Text;
            if (GlobalState.SetBuffers.ContainsKey(Nele))
                GlobalState.SetBuffers[Nele] = GlobalState.DataServerInfoValue.SaveNotifybuffer();
            else
                GlobalState.SetBuffers.Add(Nele, GlobalState.DataServerInfoValue.SaveNotifybuffer());
        }

        void txtlong_textchanged(object sender, TextChangedEventArgs e)
        {
            // timeTextBox holds the longitude.
            GlobalState.DataServerInfoValue.pub_StrLong = timeTextBox.Text;
            if (GlobalState.SetBuffers.ContainsKey(Nele))
                GlobalState.SetBuffers[Nele] = GlobalState.DataServerInfoValue.SaveNotifybuffer();
            else
                GlobalState.SetBuffers.Add(Nele, GlobalState.DataServerInfoValue.SaveNotifybuffer());
        }

        void txtplanetset_textchanged(object sender, TextChangedEventArgs e)
        {
            GlobalState.DataServerInfoValue.pub_StrPlanetSet = detailTextFive.Text;
            if (GlobalState.SetBuffers.ContainsKey(Nele))
                GlobalState.SetBuffers[Nele] = GlobalState.DataServerInfoValue.SaveNotifybuffer();
            else
                GlobalState.SetBuffers.Add(Nele, GlobalState.DataServerInfoValue.SaveNotifybuffer());
        }

        void txttimeZone_textchanged(object sender, TextChangedEventArgs e)
        {
            // detailTextFour holds the time zone.
            GlobalState.DataServerInfoValue.pub_StrTZ = detailTextFour.Text;
            if (GlobalState.SetBuffers.ContainsKey(Nele))
                GlobalState.SetBuffers[Nele] = GlobalState.DataServerInfoValue.SaveNotifybuffer();
            else
                GlobalState.SetBuffers.Add(Nele, GlobalState.DataServerInfoValue.SaveNotifybuffer());
        }

        /// <summary>
        /// Saves through CallSave, which creates the birth details view first if it does not exist
        /// yet.
        /// </summary>
        private void saveButton_Click(object sender, RoutedEventArgs e)
        {
            CallSave();
        }

        /// <summary>
        /// Rebuilds both dictionaries and both combo boxes from the first row of the query result.
        /// The table must have at least one row, and every column name must be at least three
        /// characters long, because index 2 of each name is read.
        /// </summary>
        public void FillDictionary(string strSql, string MyFile)
        {
            // While this flag is set, the event combo's selection handler ignores the combo being
            // cleared and refilled.
            _fillingDictionary = true;
            DataTable tbl = DallaRa.DBModule.GetDataTable(strSql, MyFile, false);
            datadictionary.Clear();
            datadictionaryResearch.Clear();
            eventComboBox.Items.Clear();
            particularsComboBox.Items.Clear();
            tbl.Columns.Cast<DataColumn>().ToList().ForEach(p =>
            {
                // For example, a column "Ev_Marriage" becomes the dictionary key "Ev_Marriage" and
                // the event item "Marriage". A column "PD_x" also has '_' at index 2, so it goes
                // into both dictionaries.
                if (p.ColumnName[2] == '_')
                {
                    datadictionary.Add(p.ColumnName, tbl.Rows[0][p].ToString());
                    if (p.ColumnName.StartsWith("Ev_"))
                    {
                        eventComboBox.Items.Add(p.ColumnName.Replace("Ev_", ""));
                    }
                    else if (p.ColumnName.StartsWith("Pa_"))
                    {
                        particularsComboBox.Items.Add(p.ColumnName.Replace("Pa_", ""));
                    }
                }
                // "PlanetDegree" has no '_' at index 2, so it reaches only the research
                // dictionary.
                if (p.ColumnName.StartsWith("PD_") || p.ColumnName == "PlanetDegree")
                {
                    datadictionaryResearch.Add(p.ColumnName, tbl.Rows[0][p].ToString());
                }
            });

            // Selecting the first item makes the particulars handler fill particularsTextBox. The
            // event handler is still suppressed at this point, because the flag is cleared only on
            // the next line.
            eventComboBox.SelectedIndex = 0;
            particularsComboBox.SelectedIndex = 0;

            _fillingDictionary = false;
        }

        /// <summary>
        /// Stores the typed particular value under "Pa_" plus the combo text. A new name is also
        /// added to the combo. When the birth details page exists, both dictionaries are written
        /// through it and then reloaded from the database, which rebuilds the combos.
        /// </summary>
        private void cmdev1_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            //Create Particulars
            if (string.IsNullOrEmpty(particularsComboBox.Text))
            {
                System.Windows.MessageBox.Show("Please enter new name in Particular's Field\n\nOR\n\n Select from drop down list", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                particularsComboBox.Text = "";
                particularsComboBox.Focus();
                return;
            }
            if (string.IsNullOrEmpty(particularsTextBox.Text))
            {
                System.Windows.MessageBox.Show("Please enter value for Particular's Field", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                particularsTextBox.Text = "";
                particularsTextBox.Focus();
                return;
            }

            // An existing name has its value replaced; no duplicate key or combo item is created.
            if (datadictionary.ContainsKey("Pa_" + particularsComboBox.Text))
            {
                datadictionary["Pa_" + particularsComboBox.Text] = particularsTextBox.Text;
            }
            else
            {
                datadictionary.Add("Pa_" + particularsComboBox.Text, particularsTextBox.Text);
                particularsComboBox.Items.Add(particularsComboBox.Text);
            }
            // Without a birth details page, the change stays only in memory and is lost at the
            // next FillDictionary.
            if (birthDetailsPage != null)
            {
                birthDetailsPage.UpdateResearchRecords(ref datadictionary, ref datadictionaryResearch);
                FillDictionary(birthDetailsPage.GetQueryText(), birthDetailsPage.GetDataFilePath());
            }


        }

        bool _loadingTab = false;
        bool _fillingDictionary = false;
        /// <summary>
        /// Shows the stored date of the selected event, or clears the picker when the stored value
        /// is empty. Convert.ToDateTime parses the string using the current culture.
        /// </summary>
        private void cmbev7_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_fillingDictionary)
                return;
            // The indexer cannot miss here, because every combo item was added from an existing
            // "Ev_" key.
            eventDatePicker.SelectedDate = (eventComboBox.SelectedItem != null && !string.IsNullOrEmpty(datadictionary["Ev_" + eventComboBox.SelectedItem.ToString()])) ? Convert.ToDateTime(datadictionary["Ev_" + eventComboBox.SelectedItem.ToString()]) : (DateTime?)null;
        }

        /// <summary>
        /// Shows the stored value of the selected particular, or an empty string. This handler has
        /// no _fillingDictionary check, so it also runs while the combo is being refilled.
        /// </summary>
        private void cmbev3_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            particularsTextBox.Text = (particularsComboBox.SelectedItem != null && !string.IsNullOrEmpty(datadictionary["Pa_" + particularsComboBox.SelectedItem.ToString()])) ? datadictionary["Pa_" + particularsComboBox.SelectedItem.ToString()] : "";
        }

        /// <summary>
        /// Stores the picked date under "Ev_" plus the combo text as a "dd/MM/yyyy" string, adding
        /// the name to the combo if it is new. It then writes back and reloads in the same way as
        /// the particulars button.
        /// </summary>
        private void cmdev8_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(eventComboBox.Text))
            {
                System.Windows.MessageBox.Show("Please enter new name in Event's Field \n\nOR\n\n Select from drop down list", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                eventComboBox.Text = "";
                eventComboBox.Focus();
                return;
            }
            // The method stops when no date is picked, so SelectedDate.Value below always has a
            // value.
            var datecal = eventDatePicker.SelectedDate;
            if (datecal == null)
            {
                System.Windows.MessageBox.Show("Please select date for event", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                eventDatePicker.Focus();
                return;
            }

            if (datadictionary.ContainsKey("Ev_" + eventComboBox.Text))
            {
                // In a custom .NET format, "/" is replaced by the current culture's date
                // separator. A date of 5 March 2020 is therefore written as "05/03/2020" under a
                // culture that uses "/".
                datadictionary["Ev_" + eventComboBox.Text] = eventDatePicker.SelectedDate.Value.ToString("dd/MM/yyyy");
            }
            else
            {
                datadictionary.Add("Ev_" + eventComboBox.Text, eventDatePicker.SelectedDate.Value.ToString("dd/MM/yyyy"));

                eventComboBox.Items.Add(eventComboBox.Text);
            }
            if (birthDetailsPage != null)
            {
                birthDetailsPage.UpdateResearchRecords(ref datadictionary, ref datadictionaryResearch);
                FillDictionary(birthDetailsPage.GetQueryText(), birthDetailsPage.GetDataFilePath());
            }

        }
        /// <summary>
        /// SelectionChanged is a bubbling routed event, so combo boxes inside the tabs also raise
        /// it here. The TabItem type check keeps those from reloading a view.
        /// </summary>
        private void tblControl_SelectionChanged(System.Object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The flag is set while SetDesireDetail selects a tab, which stops this handler from
            // calling it recursively.
            if (_loadingTab == true)
            {
                return;
            }
            if (e.AddedItems.Count > 0)
            {
                if (e.AddedItems[0].GetType() == typeof(TabItem))
                {
                    // Only the birth details, muhurat, street and varshphal tabs load a view. The
                    // dasha, event and horary tabs only get the viewbox sizing below.
                    string tabname = ((TabItem)e.AddedItems[0]).Name.ToString();
                    switch (tabname)
                    {
                        case "birthDetailsTab":
                            SetDetailIndex = 1;
                            SetDesireDetail(SetDetailIndex);
                            birthDetailsTab.IsSelected = true;
                            break;
                        case "muhuratTab":
                            SetDetailIndex = 2;
                            SetDesireDetail(SetDetailIndex);
                            muhuratTab.IsSelected = true;
                            break;
                        case "streetTab":
                            SetDetailIndex = 3;
                            SetDesireDetail(SetDetailIndex);
                            streetTab.IsSelected = true;
                            break;
                        case "varshphalTab":
                            SetDetailIndex = 4;
                            SetDesireDetail(SetDetailIndex);
                            varshphalTab.IsSelected = true;
                            break;
                    }
                }
                // The event, dasha and horary viewboxes are sized to layoutViewbox after layout
                // for every added item, including selections that bubble up from combo boxes. The
                // event viewbox keeps its aspect ratio, while the other two are stretched to fill.
                if (layoutViewbox.ActualHeight > 0)
                {
                    eventViewbox.Height = layoutViewbox.ActualHeight; eventViewbox.Width = layoutViewbox.ActualWidth; eventViewbox.Stretch = System.Windows.Media.Stretch.Uniform;
                    dashaViewbox.Height = layoutViewbox.ActualHeight; dashaViewbox.Width = layoutViewbox.ActualWidth; dashaViewbox.Stretch = System.Windows.Media.Stretch.Fill;
                    horaryViewbox.Height = layoutViewbox.ActualHeight; horaryViewbox.Width = layoutViewbox.ActualWidth; horaryViewbox.Stretch = System.Windows.Media.Stretch.Fill;
                }
            }
        }

        /// <summary>
        /// Focus on the label refreshes the global display tab, and losing focus resets it.
        /// </summary>
        private void Label_GotFocus_1(object sender, RoutedEventArgs e)
        {
            GlobalState.RefreshDisplayTab();
        }

        private void Label_LostFocus_1(object sender, RoutedEventArgs e)
        {
            GlobalState.ResetDisplayTab();
        }





    }
}

namespace Horoscope
{
    /// <summary>
    /// The names under which BirthDetails fills the eight note boxes of the dasha tab, in the order
    /// of the notes (date of birth, time, place, DST, latitude, longitude, zone, planet set); time
    /// and longitude it names as this class does (contentTextTwo, timeTextBox).
    /// </summary>
    public partial class PrintControl
    {
        /// <summary>
        /// Aliases onto this class's boxes: subTitleTextBox is contentTextMiddle, which holds the
        /// date of birth.
        /// </summary>
        internal TextBox subTitleTextBox { get { return contentTextMiddle; } }
        /// <summary>
        /// titleTextBox is contentTextOne, which holds the place.
        /// </summary>
        internal TextBox titleTextBox { get { return contentTextOne; } }
        /// <summary>
        /// contentTextThree is nameTextBox, which holds the DST status.
        /// </summary>
        internal TextBox contentTextThree { get { return nameTextBox; } }
        /// <summary>
        /// contentTextFour is dateTextBox, which holds the latitude.
        /// </summary>
        internal TextBox contentTextFour { get { return dateTextBox; } }
        /// <summary>
        /// contentTextFive is detailTextFour, which holds the time zone.
        /// </summary>
        internal TextBox contentTextFive { get { return detailTextFour; } }
        /// <summary>
        /// contentTextSix is detailTextFive, which holds the planet set.
        /// </summary>
        internal TextBox contentTextSix { get { return detailTextFive; } }
    }
}
