using System;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Controls;
using System.Drawing.Imaging;
namespace Horoscope
{
    public partial class Muhurta_Master : UserControl, System.Windows.Markup.IComponentConnector
    {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal Delegate _CreateDelegate(Type delegateType, string handler)
        {
                // The handler is bound to this instance by name. The name must be an instance
                // method here whose signature fits delegateType, or CreateDelegate throws
                // ArgumentException.
                return global::System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        [global::System.Diagnostics.DebuggerNonUserCode()]  
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]  
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]  
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            // Each id must match the position of a named or event-wired element in the markup. If
            // the markup is reordered while these cases stay the same, a field gets the wrong
            // element, or the cast throws InvalidCastException because the types differ.
            switch (connectionId)
            {
                // Case 1 is the root control itself, so Muhurta_Master_Loaded runs when the whole
                // screen is loaded.
                case 1:
                    ((System.Windows.Controls.UserControl)(target)).Loaded += 
                           new System.Windows.RoutedEventHandler(this.Muhurta_Master_Loaded);
                    break;
                case 2:
                    this.ContentGrid = ((System.Windows.Controls.Grid)(target));
                    break;
                case 3:
                    this.FirstDayLabel = ((System.Windows.Controls.Label)(target));
                    break;
                case 4:
                    this.FirstTimeLabel = ((System.Windows.Controls.Label)(target));
                    break;
                case 5:
                    
                    this.cmbCategory = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbCategory.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbCategory_SelectionChanged);
                    break;
                case 6:
                    this.lblMuhurta = ((System.Windows.Controls.Label)(target));
                    break;
                case 7:
                    
                    this.ComboBox2 = ((System.Windows.Controls.ComboBox)(target));
                    this.ComboBox2.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbSubCategory_SelectionChanged);
                    break;
                case 8:
                    this.FourthTitleLabel = ((System.Windows.Controls.Label)(target));
                    break;
                case 9:
                    
                    this.ComboBox3 = ((System.Windows.Controls.ComboBox)(target));
                    this.ComboBox3.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbMuOptions_SelectionChanged);
                    break;
                case 10:
                    this.ApplyButton = ((System.Windows.Controls.Button)(target));
                    
                    this.ApplyButton.Click += new System.Windows.RoutedEventHandler(this.cmdOptions_Click);
                    break;
                case 11:
                    this.ClearButton = ((System.Windows.Controls.Button)(target));
                    
                    this.ClearButton.Click += new System.Windows.RoutedEventHandler(this.btnHelp_Click);
                    break;
                case 12:
                    this.CheckBoxGrid = ((System.Windows.Controls.Grid)(target));
                    break;
                case 13:
                    // This element must be declared as ColorCheckBox in the markup. A plain
                    // CheckBox would make the cast throw.
                    this.chkFull_T1 = ((ColorCheckBox)(target));
                    break;
                case 14:
                    this.chkFull_T2 = ((ColorCheckBox)(target));
                    break;
                case 15:
                    this.chkFull_T3 = ((ColorCheckBox)(target));
                    break;
                case 16:
                    this.chkFull_T4 = ((ColorCheckBox)(target));
                    break;
                case 17:
                    this.ckkFull_T5 = ((ColorCheckBox)(target));
                    break;
                case 18:
                    this.chkFull_T6 = ((ColorCheckBox)(target));
                    break;
                case 19:
                    this.chkFull_T7 = ((ColorCheckBox)(target));
                    break;
                case 20:
                    this.ckkFull_T8 = ((ColorCheckBox)(target));
                    break;
                case 21:
                    this.chkFull_T9 = ((ColorCheckBox)(target));
                    break;
                case 22:
                    this.ckkFull_T10 = ((ColorCheckBox)(target));
                    break;
                case 23:
                    this.chkFull_T11 = ((ColorCheckBox)(target));
                    break;
                case 24:
                    this.chkFull_T12 = ((ColorCheckBox)(target));
                    break;
                case 25:
                    this.chkFull_T13 = ((ColorCheckBox)(target));
                    break;
                case 26:
                    this.chkFull_T14 = ((ColorCheckBox)(target));
                    break;
                case 27:
                    this.chkFull_T15 = ((ColorCheckBox)(target));
                    break;
                case 28:
                    this.chkFull_T16 = ((ColorCheckBox)(target));
                    break;
                case 29:
                    this.ZodiacCheck17 = ((ColorCheckBox)(target));
                    break;
                case 30:
                    this.chkFull_T18 = ((ColorCheckBox)(target));
                    break;
                case 31:
                    this.chkFull_T19 = ((ColorCheckBox)(target));
                    break;
                case 32:
                    this.ckkFull_T20 = ((ColorCheckBox)(target));
                    break;
                case 33:
                    this.chkFull_T21 = ((ColorCheckBox)(target));
                    break;
                case 34:
                    this.ckkFull_T22 = ((ColorCheckBox)(target));
                    break;
                case 35:
                    this.chkFull_T23 = ((ColorCheckBox)(target));
                    break;
                case 36:
                    this.chkFull_T24 = ((ColorCheckBox)(target));
                    break;
                case 37:
                    this.chkFull_T25 = ((ColorCheckBox)(target));
                    break;
                case 38:
                    this.chkFull_T26 = ((ColorCheckBox)(target));
                    break;
                case 39:
                    this.chkFull_T27 = ((ColorCheckBox)(target));
                    break;
                case 40:
                    this.ckkFull_T28 = ((ColorCheckBox)(target));
                    break;
                case 41:
                    this.ckkFull_T29 = ((ColorCheckBox)(target));
                    break;
                case 42:
                    this.chkFull_T30 = ((ColorCheckBox)(target));
                    break;
                case 43:
                    this.GrdSet = ((System.Windows.Controls.Grid)(target));
                    break;
                case 44:
                    this.FirstPanelRadioA = ((System.Windows.Controls.RadioButton)(target));
                    
                    // All three setting radios share rdSet_Click, so the handler has to tell them
                    // apart by sender.
                    this.FirstPanelRadioA.Click += new System.Windows.RoutedEventHandler(this.rdSet_Click);
                    break;
                case 45:
                    this.rdSet2 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rdSet2.Click += new System.Windows.RoutedEventHandler(this.rdSet_Click);
                    break;
                case 46:
                    this.rdSet3 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rdSet3.Click += new System.Windows.RoutedEventHandler(this.rdSet_Click);
                    break;
                case 47:
                    this.grdMon = ((System.Windows.Controls.Grid)(target));
                    break;
                case 48:
                    this.CalendarRadio1 = ((System.Windows.Controls.RadioButton)(target));
                    
                    // These month-system radios use Checked, not Click, so their handlers also run
                    // when IsChecked is set from code, not only when the user clicks.
                    this.CalendarRadio1.Checked += new System.Windows.RoutedEventHandler(this.rdChaitradi_Checked);
                    break;
                case 49:
                    this.rdMon3 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rdMon3.Checked += new System.Windows.RoutedEventHandler(this.rdKartikadi_Checked);
                    break;
                case 50:
                    this.GrdFrTo = ((System.Windows.Controls.Grid)(target));
                    break;
                case 51:
                    this.lblFromTime = ((System.Windows.Controls.Label)(target));
                    break;
                case 52:
                    
                    this.cmbFromTime = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbFromTime.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbFromTime_SelectionChanged);
                    break;
                case 53:
                    this.lblToTime = ((System.Windows.Controls.Label)(target));
                    break;
                case 54:
                    
                    this.cmbToTime = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbToTime.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbToTime_SelectionChanged);
                    break;
                case 55:
                    this.ItemLabel6 = ((System.Windows.Controls.Label)(target));
                    break;
                case 56:
                    
                    this.cmbTimePeriod = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbTimePeriod.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbTimePeriod_SelectionChanged);
                    break;
                case 57:
                    this.lblDir4 = ((System.Windows.Controls.Label)(target));
                    break;
                case 58:
                    this.rdDir1 = ((System.Windows.Controls.RadioButton)(target));
                    
                    // All five direction radios share rdDir4_Click, so that handler must inspect
                    // the sender to know which one was picked.
                    this.rdDir1.Click += new System.Windows.RoutedEventHandler(this.rdDir4_Click);
                    break;
                case 59:
                    this.rdDir2 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rdDir2.Click += new System.Windows.RoutedEventHandler(this.rdDir4_Click);
                    break;
                case 60:
                    this.DirectionRadio3 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.DirectionRadio3.Click += new System.Windows.RoutedEventHandler(this.rdDir4_Click);
                    break;
                case 61:
                    this.rdDir4 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rdDir4.Click += new System.Windows.RoutedEventHandler(this.rdDir4_Click);
                    break;
                case 62:
                    this.rdDir5 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rdDir5.Click += new System.Windows.RoutedEventHandler(this.rdDir4_Click);
                    break;
                case 63:
                    this.lblDir8 = ((System.Windows.Controls.Label)(target));
                    break;
                case 64:
                    this.Direction8Radio1 = ((System.Windows.Controls.RadioButton)(target));
                    
                    // All nine radios in this direction group share rdDir8_Click. It is a
                    // different handler from the five-way group above.
                    this.Direction8Radio1.Click += new System.Windows.RoutedEventHandler(this.rdDir8_Click);
                    break;
                case 65:
                    this.Direction8Radio2 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.Direction8Radio2.Click += new System.Windows.RoutedEventHandler(this.rdDir8_Click);
                    break;
                case 66:
                    this.Direction8Radio3 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.Direction8Radio3.Click += new System.Windows.RoutedEventHandler(this.rdDir8_Click);
                    break;
                case 67:
                    this.Direction8Radio4 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.Direction8Radio4.Click += new System.Windows.RoutedEventHandler(this.rdDir8_Click);
                    break;
                case 68:
                    this.Direction8Radio5 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.Direction8Radio5.Click += new System.Windows.RoutedEventHandler(this.rdDir8_Click);
                    break;
                case 69:
                    this.Direction8Radio6 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.Direction8Radio6.Click += new System.Windows.RoutedEventHandler(this.rdDir8_Click);
                    break;
                case 70:
                    this.Direction8Radio7 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.Direction8Radio7.Click += new System.Windows.RoutedEventHandler(this.rdDir8_Click);
                    break;
                case 71:
                    this.Direction8Radio8 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.Direction8Radio8.Click += new System.Windows.RoutedEventHandler(this.rdDir8_Click);
                    break;
                case 72:
                    this.Direction8Radio9 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.Direction8Radio9.Click += new System.Windows.RoutedEventHandler(this.rdDir8_Click);
                    break;
                case 73:
                    this.FourthPanel = ((System.Windows.Controls.Grid)(target));
                    break;
                case 74:
                    this.NotesTextBox = ((System.Windows.Controls.RichTextBox)(target));
                    break;
                case 75:
                    this.FilterGrid = ((System.Windows.Controls.Grid)(target));
                    break;
                case 76:
                    this.ColorCheck1 = ((ColorCheckBox)(target));
                    break;
                case 77:
                    this.FifthPanelRadioA = ((System.Windows.Controls.RadioButton)(target));
                    
                    // Each eclipse radio has its own Checked handler, so setting IsChecked in code
                    // runs that radio's handler. In a shared group it also unchecks the others
                    // without raising their Checked events.
                    this.FifthPanelRadioA.Checked += new System.Windows.RoutedEventHandler(this.rbFullEcp1_Checked);
                    break;
                case 78:
                    this.FifthPanelRadioB = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.FifthPanelRadioB.Checked += new System.Windows.RoutedEventHandler(this.rbFullEcp2_Checked);
                    break;
                case 79:
                    this.FifthPanelRadioC = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.FifthPanelRadioC.Checked += new System.Windows.RoutedEventHandler(this.rbFullEcp3_Checked);
                    break;
                case 80:
                    this.FifthPanelRadioD = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.FifthPanelRadioD.Checked += new System.Windows.RoutedEventHandler(this.rbFullEcp4_Checked);
                    break;
                case 81:
                    this.FifthPanelRadioE = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.FifthPanelRadioE.Checked += new System.Windows.RoutedEventHandler(this.rbPartEcp1_Checked);
                    break;
                case 82:
                    this.FifthPanelRadioF = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.FifthPanelRadioF.Checked += new System.Windows.RoutedEventHandler(this.rbPartEcp2_Checked);
                    break;
                case 83:
                    this.FifthPanelRadioG = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.FifthPanelRadioG.Checked += new System.Windows.RoutedEventHandler(this.rbPartEcp3_Checked);
                    break;
                case 84:
                    this.FifthPanelRadioH = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.FifthPanelRadioH.Checked += new System.Windows.RoutedEventHandler(this.rbPartEcp4_Checked);
                    break;
                case 85:
                    this.chkJupiterGC = ((ColorCheckBox)(target));
                    break;
                case 86:
                    this.HoraGrid = ((System.Windows.Controls.Grid)(target));
                    break;
                case 87:
                    this.ColorCheck3 = ((ColorCheckBox)(target));
                    break;
                case 88:
                    this.HoraRadio01 = ((System.Windows.Controls.RadioButton)(target));
                    
                    // Each combustion radio for this planet has its own Checked handler. Handlers
                    // run on programmatic checks as well as user clicks.
                    this.HoraRadio01.Checked += new System.Windows.RoutedEventHandler(this.rbJupCmbst1_Checked);
                    break;
                case 89:
                    this.HoraRadio02 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.HoraRadio02.Checked += new System.Windows.RoutedEventHandler(this.rbJupCmbst2_Checked);
                    break;
                case 90:
                    this.HoraRadio03 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.HoraRadio03.Checked += new System.Windows.RoutedEventHandler(this.rbJupCmbst3_Checked);
                    break;
                case 91:
                    this.rbJupCmbst4 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rbJupCmbst4.Checked += new System.Windows.RoutedEventHandler(this.rbJupCmbst4_Checked);
                    break;
                case 92:
                    this.rbJupCmbstAfter1 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rbJupCmbstAfter1.Checked += new System.Windows.RoutedEventHandler(this.rbJupCmbstAfter1_Checked);
                    break;
                case 93:
                    this.rbJupCmbstAfter2 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rbJupCmbstAfter2.Checked += new System.Windows.RoutedEventHandler(this.rbJupCmbstAfter2_Checked);
                    break;
                case 94:
                    this.rbJupCmbstAfter3 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rbJupCmbstAfter3.Checked += new System.Windows.RoutedEventHandler(this.rbJupCmbstAfter3_Checked);
                    break;
                case 95:
                    this.rbJupCmbstAfter4 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rbJupCmbstAfter4.Checked += new System.Windows.RoutedEventHandler(this.rbJupCmbstAfter4_Checked);
                    break;
                case 96:
                    this.chkVenusGC = ((ColorCheckBox)(target));
                    break;
                case 97:
                    this.rbVenCmbst1 = ((System.Windows.Controls.RadioButton)(target));
                    
                    // The Venus combustion radios follow the same one-handler-per-radio rule as
                    // the group above.
                    this.rbVenCmbst1.Checked += new System.Windows.RoutedEventHandler(this.rbVenCmbst1_Checked);
                    break;
                case 98:
                    this.rbVenCmbst2 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rbVenCmbst2.Checked += new System.Windows.RoutedEventHandler(this.rbVenCmbst2_Checked);
                    break;
                case 99:
                    this.rbVenCmbst3 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rbVenCmbst3.Checked += new System.Windows.RoutedEventHandler(this.rbVenCmbst3_Checked);
                    break;
                case 100:
                    this.HoraRadio12 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.HoraRadio12.Checked += new System.Windows.RoutedEventHandler(this.rbVenCmbst4_Checked);
                    break;
                case 101:
                    this.rbVenCmbstAfter1 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rbVenCmbstAfter1.Checked += new System.Windows.RoutedEventHandler(this.rbVenCmbstAfter1_Checked);
                    break;
                case 102:
                    this.rbVenCmbstAfter2 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rbVenCmbstAfter2.Checked += new System.Windows.RoutedEventHandler(this.rbVenCmbstAfter2_Checked);
                    break;
                case 103:
                    this.rbVenCmbstAfter3 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rbVenCmbstAfter3.Checked += new System.Windows.RoutedEventHandler(this.rbVenCmbstAfter3_Checked);
                    break;
                case 104:
                    this.rbVenCmbstAfter4 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rbVenCmbstAfter4.Checked += new System.Windows.RoutedEventHandler(this.rbVenCmbstAfter4_Checked);
                    break;
                case 105:
                    this.GrdSpec2 = ((System.Windows.Controls.Grid)(target));
                    break;
                case 106:
                    this.chkTaradhipati = ((ColorCheckBox)(target));
                    break;
                case 107:
                    this.ColorCheck6 = ((ColorCheckBox)(target));
                    break;
                case 108:
                    this.chkDagDude = ((ColorCheckBox)(target));
                    break;
                case 109:
                    this.chkMoonAsc = ((ColorCheckBox)(target));
                    break;
                case 110:
                    this.chkGulika = ((ColorCheckBox)(target));
                    break;
                case 111:
                    this.chkVMSChk = ((ColorCheckBox)(target));
                    break;
                case 112:
                    this.grdTithPreMah = ((System.Windows.Controls.Grid)(target));
                    break;
                case 113:
                    this.chkTithPreMah = ((ColorCheckBox)(target));
                    break;
                case 114:
                    
                    this.cmbMah1 = ((System.Windows.Controls.ComboBox)(target));
                    // Each lunar-day row has its own month, fortnight and day combos, and each
                    // combo has its own SelectionChanged handler.
                    this.cmbMah1.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbMah1_SelectionChanged);
                    break;
                case 115:
                    
                    this.cmbPaksh1 = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbPaksh1.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbPaksh1_SelectionChanged);
                    break;
                case 116:
                    
                    this.ComboBox7 = ((System.Windows.Controls.ComboBox)(target));
                    this.ComboBox7.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbTithi1_SelectionChanged);
                    break;
                case 117:
                    this.grdTithNextMah = ((System.Windows.Controls.Grid)(target));
                    break;
                case 118:
                    this.AyanamsaCheck = ((ColorCheckBox)(target));
                    break;
                case 119:
                    
                    this.cmbMah2 = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbMah2.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbMah2_SelectionChanged);
                    break;
                case 120:
                    
                    this.cmbPaksh2 = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbPaksh2.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbPaksh2_SelectionChanged);
                    break;
                case 121:
                    
                    this.cmbTithi2 = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbTithi2.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbTithi2_SelectionChanged);
                    break;
                case 122:
                    this.grdTithLastMah = ((System.Windows.Controls.Grid)(target));
                    break;
                case 123:
                    this.chkTithLastMah = ((ColorCheckBox)(target));
                    break;
                case 124:
                    
                    this.cmbMah3 = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbMah3.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbMah3_SelectionChanged);
                    break;
                case 125:
                    
                    this.cmbPaksh3 = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbPaksh3.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbPaksh3_SelectionChanged);
                    break;
                case 126:
                    
                    this.ComboBox13 = ((System.Windows.Controls.ComboBox)(target));
                    this.ComboBox13.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbTithi3_SelectionChanged);
                    break;
                case 127:
                    this.grdTithInMah = ((System.Windows.Controls.Grid)(target));
                    break;
                case 128:
                    this.chkTithInMah = ((ColorCheckBox)(target));
                    break;
                case 129:
                    
                    this.cmbMah4 = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbMah4.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbMah4_SelectionChanged);
                    break;
                case 130:
                    
                    this.cmbPaksh4 = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbPaksh4.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbPaksh4_SelectionChanged);
                    break;
                case 131:
                    
                    this.cmbTithi4 = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbTithi4.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbTithi4_SelectionChanged);
                    break;
                case 132:
                    this.GrdAmruta = ((System.Windows.Controls.Grid)(target));
                    break;
                case 133:
                    this.chkAmruta = ((ColorCheckBox)(target));
                    break;
                case 134:
                    
                    this.cmbMah5 = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbMah5.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbMah5_SelectionChanged);
                    break;
                case 135:
                    
                    this.cmbPaksh5 = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbPaksh5.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbPaksh5_SelectionChanged);
                    break;
                case 136:
                    
                    this.cmbTithi5 = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbTithi5.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbTithi5_SelectionChanged);
                    break;
                case 137:
                    this.GrdSdhya = ((System.Windows.Controls.Grid)(target));
                    break;
                case 138:
                    this.AspectCheck = ((ColorCheckBox)(target));
                    break;
                case 139:
                    
                    this.cmbMah6 = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbMah6.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbMah6_SelectionChanged);
                    break;
                case 140:
                    
                    this.AspectCombo02 = ((System.Windows.Controls.ComboBox)(target));
                    this.AspectCombo02.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbPaksh6_SelectionChanged);
                    break;
                case 141:
                    
                    this.cmbTithi6 = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbTithi6.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbTithi6_SelectionChanged);
                    break;
                case 142:
                    this.RemedyGrid = ((System.Windows.Controls.Grid)(target));
                    break;
                case 143:
                    this.rdUserMon1 = ((System.Windows.Controls.RadioButton)(target));
                    
                    // The user month-system radios use Checked, like the main month radios. They
                    // have separate handlers, so choosing one here does not run
                    // rdChaitradi_Checked or rdKartikadi_Checked.
                    this.rdUserMon1.Checked += new System.Windows.RoutedEventHandler(this.rdUserChaitradi_Checked);
                    break;
                case 144:
                    this.rdUserMon3 = ((System.Windows.Controls.RadioButton)(target));
                    
                    this.rdUserMon3.Checked += new System.Windows.RoutedEventHandler(this.rdUserKartikadi_Checked);
                    break;
                case 145:
                    this.stkpnlUserOptions = ((System.Windows.Controls.StackPanel)(target));
                    break;
                case 146:
                    this.btnAdd = ((System.Windows.Controls.Button)(target));
                    
                    this.btnAdd.Click += new System.Windows.RoutedEventHandler(this.btnAdd_Click);
                    break;
                case 147:
                    this.btnSave = ((System.Windows.Controls.Button)(target));
                    
                    this.btnSave.Click += new System.Windows.RoutedEventHandler(this.btnSave_Click);
                    break;
                case 148:
                    this.btnEdit = ((System.Windows.Controls.Button)(target));
                    
                    this.btnEdit.Click += new System.Windows.RoutedEventHandler(this.btnEdit_Click);
                    break;
                case 149:
                    this.btnDelete = ((System.Windows.Controls.Button)(target));
                    
                    this.btnDelete.Click += new System.Windows.RoutedEventHandler(this.btnDelete_Click);
                    break;
                case 150:
                    this.btnExit = ((System.Windows.Controls.Button)(target));
                    
                    this.btnExit.Click += new System.Windows.RoutedEventHandler(this.btnExit_Click);
                    break;
                case 151:
                    this.lblSelTitleDiv = ((System.Windows.Controls.Label)(target));
                    break;
                case 152:
                    this.InfoLabel02 = ((System.Windows.Controls.Label)(target));
                    break;
                case 153:
                    this.InfoLabel03 = ((System.Windows.Controls.Label)(target));
                    break;
                case 154:
                    this.lblTNPhN = ((System.Windows.Controls.Label)(target));
                    break;
                case 155:
                    this.lblEcp = ((System.Windows.Controls.Label)(target));
                    break;
                case 156:
                    this.GrdPrntScr = ((System.Windows.Controls.Grid)(target));
                    break;
                case 157:
                    // This viewer holds the printable result shown inside GrdPrntScr.
                    // btnPrnScrClose is wired to btnPrnScrClose_Click.
                    this.dlgViewer = ((System.Windows.Controls.DocumentViewer)(target));
                    break;
                case 158:
                    this.btnPrnScrClose = ((System.Windows.Controls.Button)(target));
                    
                    this.btnPrnScrClose.Click += new System.Windows.RoutedEventHandler(this.btnPrnScrClose_Click);
                    break;
                default:
                    // Any connection id outside 1 to 158 lands here and sets isInitialized to
                    // true. The ids 1 to 158 each break out of their own case, so they never reach
                    // this branch.
                    this.isInitialized = true;
                    break;
            }
        }


        /// <summary>
        /// This sets the unchecked fill and outline from the current palette. New brushes are made
        /// on each call, so a later palette change does not reach a box until this runs again.
        /// </summary>
        static private void ApplyCheckBoxBrushes(ColorCheckBox ccb)
        {
            // The fill uses Bg3 and the outline uses Bg4. Keep the two distinct, or the box edge
            // will not show against its fill.
            ccb.UnCheckBoxFillColor = new SolidColorBrush(ChartData.ChartPalette.MyClrBg3);
            ccb.UnCheckBoxOutlineColor = new SolidColorBrush(ChartData.ChartPalette.MyClrBg4);
        }
        static private string ObjectToText(object v)
        {
            // The argument must not be null, or ToString throws NullReferenceException. The text
            // follows the object's own ToString override.
            return (v.ToString());
        }
        static private string ObjectToLabel(object v)
        {
            // This has the same rule as ObjectToText: a null argument throws, and the result is
            // the object's ToString.
            return (v.ToString());
        }
        static private void CollapseCheckBox(ColorCheckBox ccb)
        {
            // Collapsed takes no layout space, so the other items in the grid close up around the
            // hidden box.
            ccb.Visibility = Visibility.Collapsed;
        }
        static private void SetCheckBoxFirstValue(ColorCheckBox ccb)
        {
            // This sets only the checked colour. The unchecked colours come from
            // ApplyCheckBoxBrushes.
            ccb.CheckBoxYesColor = ChartData.ChartPalette.MyBtIcoClr3;
        }
        static private void SetCheckBoxSecondValue(ColorCheckBox ccb)
        {
            // This sets only the no-state colour. The palette value is read at call time.
            ccb.CheckBoxNoColor = ChartData.ChartPalette.MyBtHvrClr1;
        }
        /// <summary>
        /// Convert.ToByte(string) returns 0 for null and uses the current culture. Empty or
        /// non-numeric text throws FormatException. A value outside 0 to 255 throws
        /// OverflowException, so "255" gives 255 while "256" and "-1" throw.
        /// </summary>
        static private byte ParseByteValue1(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same conversion and rules as ParseByteValue1: null gives 0, bad text throws
        /// FormatException, and values above 255 throw OverflowException.
        /// </summary>
        static private byte ParseByteValue2(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules: the value must be a whole number from 0 to 255.
        /// </summary>
        static private byte ParseByteValue3(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules: null gives 0, and anything not in 0 to 255 throws.
        /// </summary>
        static private byte ParseByteValue4(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue5(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue6(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue7(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue8(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue9(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue10(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue11(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue12(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue13(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue14(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue15(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue16(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue17(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue18(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue19(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue20(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue21(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue22(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue23(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue24(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue25(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue26(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue27(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue28(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }
        /// <summary>
        /// Same rules as ParseByteValue1.
        /// </summary>
        static private byte ParseByteValue29(string tmpStr)
        {
            return (System.Convert.ToByte(tmpStr));
        }

    }
}
