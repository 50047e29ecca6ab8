using System;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Data;
#region Newwins
using Image = System.Drawing.Image;
using TLabel = System.Windows.Controls.Label;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using DallaRa;
using System.Runtime.CompilerServices;
using CityDB;
#endregion
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for BirthDetails.xaml
    /// </summary>
    public sealed partial class BirthDetails : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((BirthDetails)(target)).Loaded += new System.Windows.RoutedEventHandler(this.UserControl_Loaded);
                    return;
                case 2:
                    this.MainGrid = ((System.Windows.Controls.Grid)(target));
                    return;
                case 3:
                    this.mainViewbox = ((System.Windows.Controls.Viewbox)(target));
                    return;
                case 4:
                    this.contentGrid = ((System.Windows.Controls.Grid)(target));
                    return;
                case 5:
                    this.DatePanel = ((System.Windows.Controls.Viewbox)(target));
                    return;
                case 6:
                    this.ResultsGrid = ((System.Windows.Controls.DataGrid)(target));
                    this.ResultsGrid.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.GridBirthlist_MouseDoubleClick);
                    return;
                case 7:
                    this.toolbarPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 8:
                    this.ResultsSaveButton = ((System.Windows.Controls.Button)(target));
                    this.ResultsSaveButton.Click += new System.Windows.RoutedEventHandler(this.btnAddnew_Click);
                    return;
                case 9:
                    this.ResultsPrintButton = ((System.Windows.Controls.Button)(target));
                    this.ResultsPrintButton.Click += new System.Windows.RoutedEventHandler(this.btnEdit_Click);
                    return;
                case 10:
                    this.ResultsCopyButton = ((System.Windows.Controls.Button)(target));
                    this.ResultsCopyButton.Click += new System.Windows.RoutedEventHandler(this.btnRemove_Click);
                    return;
                case 11:
                    this.navPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 12:
                    this.ResultsEditButton = ((System.Windows.Controls.Button)(target));
                    this.ResultsEditButton.Click += new System.Windows.RoutedEventHandler(this.btnchaneg_Click);
                    return;
                case 13:
                    this.ResultsDeleteButton = ((System.Windows.Controls.Button)(target));
                    this.ResultsDeleteButton.Click += new System.Windows.RoutedEventHandler(this.btnexit_Click);
                    return;
                case 14:
                    this.ResultsRefreshButton = ((System.Windows.Controls.Button)(target));
                    this.ResultsRefreshButton.Click += new System.Windows.RoutedEventHandler(this.btnselect_Click);
                    return;
                case 15:
                    this.AlternateViewbox = ((System.Windows.Controls.Viewbox)(target));
                    return;
                case 16:
                    this.LocationGrid = ((System.Windows.Controls.Grid)(target));
                    return;
                case 17:
                    this.cloudOpenButton = ((System.Windows.Controls.Button)(target));
                    this.cloudOpenButton.Click += new System.Windows.RoutedEventHandler(this.btnLogin_Click);
                    return;
                case 18:
                    this.cloudSaveButton = ((System.Windows.Controls.Button)(target));
                    this.cloudSaveButton.Click += new System.Windows.RoutedEventHandler(this.btnLogin_Click);
                    return;
                case 19:
                    this.DirectoryCombo = ((System.Windows.Controls.ComboBox)(target));
                    this.DirectoryCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbCategory_SelectionChanged);
                    return;
                case 20:
                    this.PathTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.PathTextBox.PreviewMouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.textCategory_PreviewMouseRightButtonDown);
                    return;
                case 21:
                    this.groupAddButton = ((System.Windows.Controls.Button)(target));
                    this.groupAddButton.Click += new System.Windows.RoutedEventHandler(this.btnup_Click);
                    return;
                case 22:
                    this.LocationBrowseButton = ((System.Windows.Controls.Button)(target));
                    this.LocationBrowseButton.Click += new System.Windows.RoutedEventHandler(this.btName_Click);
                    return;
                case 23:
                    this.nameComboBox = ((System.Windows.Controls.ComboBox)(target));
                    this.nameComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbName_SelectionChanged);
                    return;
                case 24:
                    this.nameTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.nameTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txtName_TextChanged);
                    this.nameTextBox.GotFocus += new System.Windows.RoutedEventHandler(this.txtName_GotFocus);
                    this.nameTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.txtName_LostFocus);
                    return;
                case 25:
                    this.DatabaseCreateButton = ((System.Windows.Controls.Button)(target));
                    this.DatabaseCreateButton.Click += new System.Windows.RoutedEventHandler(this.btnSex_Click);
                    return;
                case 26:
                    this.DatabaseOpenButton = ((System.Windows.Controls.Button)(target));
                    this.DatabaseOpenButton.Click += new System.Windows.RoutedEventHandler(this.btnCalendar_Click);
                    return;
                case 27:
                    this.DatabaseBrowseButton = ((System.Windows.Controls.Button)(target));
                    this.DatabaseBrowseButton.Click += new System.Windows.RoutedEventHandler(this.btTime_Click);
                    return;
                case 28:
                    this.DatabaseBorder = ((System.Windows.Controls.Border)(target));
                    return;
                case 29:
                    this.dayTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.dayTextBox.GotFocus += new System.Windows.RoutedEventHandler(this.txt_GotFocus);
                    this.dayTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.txtDD_LostFocus);
                    this.dayTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txtDD_TextChanged);
                    this.dayTextBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.txtDate_KeyDown);
                    return;
                case 30:
                    this.FirstNameLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 31:
                    this.monthTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.monthTextBox.GotFocus += new System.Windows.RoutedEventHandler(this.txt_GotFocus);
                    this.monthTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.txtMM_LostFocus);
                    this.monthTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txtMM_TextChanged);
                    this.monthTextBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.txtDate_KeyDown);
                    return;
                case 32:
                    this.LastNameLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 33:
                    this.YearBox = ((System.Windows.Controls.TextBox)(target));
                    this.YearBox.GotFocus += new System.Windows.RoutedEventHandler(this.txt_GotFocus);
                    this.YearBox.LostFocus += new System.Windows.RoutedEventHandler(this.txtYYYY_LostFocus);
                    this.YearBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txtYYYY_TextChanged);
                    this.YearBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.txtDate_KeyDown);
                    return;
                case 34:
                    this.BirthDatePicker = ((System.Windows.Controls.DatePicker)(target));
                    this.BirthDatePicker.SelectedDateChanged += new System.EventHandler<System.Windows.Controls.SelectionChangedEventArgs>(this.dtp_SelectedDateChanged);
                    this.BirthDatePicker.CalendarOpened += new System.Windows.RoutedEventHandler(this.dtp_CalendarOpened);
                    return;
                case 35:
                    this.EraButton = ((System.Windows.Controls.Button)(target));
                    this.EraButton.Click += new System.Windows.RoutedEventHandler(this.btnADBC_Click);
                    return;
                case 36:
                    this.timeBorder = ((System.Windows.Controls.Border)(target));
                    return;
                case 37:
                    this.hourTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.hourTextBox.GotFocus += new System.Windows.RoutedEventHandler(this.txt_GotFocus);
                    this.hourTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.txtHH_LostFocus);
                    this.hourTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txtHH_TextChanged);
                    this.hourTextBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.txtTime_KeyDown);
                    return;
                case 38:
                    this.DateLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 39:
                    this.minuteTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.minuteTextBox.GotFocus += new System.Windows.RoutedEventHandler(this.txt_GotFocus);
                    this.minuteTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.txtmm_LostFocus);
                    this.minuteTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txtmm_TextChanged);
                    this.minuteTextBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.txtTime_KeyDown);
                    return;
                case 40:
                    this.TimeLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 41:
                    this.secondTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.secondTextBox.GotFocus += new System.Windows.RoutedEventHandler(this.txt_GotFocus);
                    this.secondTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.txtSS_LostFocus);
                    this.secondTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txtSS_TextChanged);
                    this.secondTextBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.txtTime_KeyDown);
                    return;
                case 42:
                    this.BirthMeridiemButton = ((System.Windows.Controls.Button)(target));
                    this.BirthMeridiemButton.Click += new System.Windows.RoutedEventHandler(this.btnTAPM_Click);
                    return;
                case 43:
                    this.timeClearButton = ((System.Windows.Controls.Button)(target));
                    this.timeClearButton.Click += new System.Windows.RoutedEventHandler(this.btnNow_Click);
                    return;
                case 44:
                    this.BirthImage = ((System.Windows.Controls.Image)(target));
                    this.BirthImage.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.pictureBox1_MouseDown);
                    return;
                case 45:
                    this.SexButton = ((System.Windows.Controls.Button)(target));
                    this.SexButton.Click += new System.Windows.RoutedEventHandler(this.btCountry_Click);
                    return;
                case 46:
                    this.CountryCombo = ((System.Windows.Controls.ComboBox)(target));
                    this.CountryCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbCountry_SelectionChanged);
                    return;
                case 47:
                    this.CountryButton = ((System.Windows.Controls.Button)(target));
                    this.CountryButton.Click += new System.Windows.RoutedEventHandler(this.btCity_Click);
                    return;
                case 48:
                    this.StateCombo = ((System.Windows.Controls.ComboBox)(target));
                    this.StateCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbCity_SelectionChanged);
                    this.StateCombo.GotFocus += new System.Windows.RoutedEventHandler(this.cmbCity_GotFocus);
                    return;
                case 49:
                    this.CityTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.CityTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txtCityNew_TextChanged);
                    this.CityTextBox.GotFocus += new System.Windows.RoutedEventHandler(this.txt_GotFocus);
                    return;
                case 50:
                    this.StateButton = ((System.Windows.Controls.Button)(target));
                    this.StateButton.Click += new System.Windows.RoutedEventHandler(this.btCityfinder_Click);
                    return;
                case 51:
                    this.CityButton = ((System.Windows.Controls.Button)(target));
                    return;
                case 52:
                    this.CityBox = ((System.Windows.Controls.ComboBox)(target));
                    this.CityBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbState_SelectionChanged);
                    this.CityBox.GotFocus += new System.Windows.RoutedEventHandler(this.cmbState_GotFocus);
                    return;
                case 53:
                    this.CityPickButton = ((System.Windows.Controls.Button)(target));
                    return;
                case 54:
                    this.LatitudeBox = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 55:
                    this.LatitudeDirectionBox = ((System.Windows.Controls.TextBox)(target));
                    this.LatitudeDirectionBox.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.textLatDir_MouseLeftButtonDown);
                    return;
                case 56:
                    this.LongitudeBox = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 57:
                    this.LatitudeButton = ((System.Windows.Controls.Button)(target));
                    return;
                case 58:
                    this.ZoneBox = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 59:
                    this.ZoneButton = ((System.Windows.Controls.Button)(target));
                    return;
                case 60:
                    this.LongitudeBox2 = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 61:
                    this.LongitudeDirectionBox = ((System.Windows.Controls.TextBox)(target));
                    this.LongitudeDirectionBox.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.textLongDir_MouseLeftButtonDown);
                    return;
                case 62:
                    this.dstButton = ((System.Windows.Controls.Button)(target));
                    return;
                case 63:
                    this.TimeCorrectionCombo = ((System.Windows.Controls.ComboBox)(target));
                    this.TimeCorrectionCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbTimeCorr_SelectionChanged);
                    return;
                case 64:
                    this.zoneLabelButton = ((System.Windows.Controls.Button)(target));
                    return;
                case 65:
                    this.zoneTextBox = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 66:
                    this.DirectionLabelBox = ((System.Windows.Controls.TextBox)(target));
                    this.DirectionLabelBox.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.textZoneDir_MouseLeftButtonDown);
                    return;
                case 67:
                    this.ChartSaveButton = ((System.Windows.Controls.Button)(target));
                    this.ChartSaveButton.Click += new System.Windows.RoutedEventHandler(this.btnAddcity_Click);
                    return;
                case 68:
                    this.ChartPrintButton = ((System.Windows.Controls.Button)(target));
                    this.ChartPrintButton.Click += new System.Windows.RoutedEventHandler(this.btnsetdefaultcity_Click);
                    return;
                case 69:
                    this.ChartCopyButton = ((System.Windows.Controls.Button)(target));
                    this.ChartCopyButton.Click += new System.Windows.RoutedEventHandler(this.btndefaultdata_Click);
                    return;
                case 70:
                    this.ChartExportButton = ((System.Windows.Controls.Button)(target));
                    this.ChartExportButton.Click += new System.Windows.RoutedEventHandler(this.btnsave_Click);
                    return;
                case 71:
                    this.ChartSettingsButton = ((System.Windows.Controls.Button)(target));
                    this.ChartSettingsButton.Click += new System.Windows.RoutedEventHandler(this.btnnew_Click);
                    return;
                case 72:
                    this.ChartInfoButton = ((System.Windows.Controls.Button)(target));
                    this.ChartInfoButton.Click += new System.Windows.RoutedEventHandler(this.btnDel_Click);
                    return;
                case 73:
                    this.ChartHelpButton = ((System.Windows.Controls.Button)(target));
                    this.ChartHelpButton.Click += new System.Windows.RoutedEventHandler(this.btnList_Click);
                    return;
                case 74:
                    this.ChartRefreshButton = ((System.Windows.Controls.Button)(target));
                    this.ChartRefreshButton.Click += new System.Windows.RoutedEventHandler(this.btnPrintShow_Click);
                    return;
                case 75:
                    this.showButton = ((System.Windows.Controls.Button)(target));
                    this.showButton.Click += new System.Windows.RoutedEventHandler(this.btnShow_Click);
                    return;
                case 76:
                    this.calendarViewbox = ((System.Windows.Controls.Viewbox)(target));
                    return;
                case 77:
                    this.MainGrid2 = ((System.Windows.Controls.Grid)(target));
                    return;
                case 78:
                    this.CalcLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 79:
                    this.GregorianLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 80:
                    this.DateCombo = ((System.Windows.Controls.ComboBox)(target));
                    this.DateCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbDate_SelectionChanged);
                    return;
                case 81:
                    this.DateOptionsCombo = ((System.Windows.Controls.ComboBox)(target));
                    this.DateOptionsCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.combMonth_SelectionChanged);
                    this.DateOptionsCombo.GotFocus += new System.Windows.RoutedEventHandler(this.combMonth_GotFocus);
                    return;
                case 82:
                    this.YearTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.YearTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.ctxtYear_TextChanged);
                    this.YearTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.ctxtYear_LostFocus);
                    this.YearTextBox.GotFocus += new System.Windows.RoutedEventHandler(this.ctxtYear_GotFocus);
                    return;
                case 83:
                    this.EraButton2 = ((System.Windows.Controls.Button)(target));
                    this.EraButton2.Click += new System.Windows.RoutedEventHandler(this.btnADBCCalander_Click);
                    return;
                case 84:
                    this.DayLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 85:
                    this.WeekdayTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.WeekdayTextBox.GotFocus += new System.Windows.RoutedEventHandler(this.txtDay_GotFocus);
                    return;
                case 86:
                    this.CalcTitleLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 87:
                    this.CalendarTypeCombo = ((System.Windows.Controls.ComboBox)(target));
                    this.CalendarTypeCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.CalcUserCmbo_SelectionChanged);
                    return;
                case 88:
                    this.HinduMonthLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 89:
                    this.SakaTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.SakaTextBox.GotFocus += new System.Windows.RoutedEventHandler(this.txtSamvat_GotFocus);
                    return;
                case 90:
                    this.HinduYearLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 91:
                    this.VikramTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.VikramTextBox.GotFocus += new System.Windows.RoutedEventHandler(this.txtKaliyuga_GotFocus);
                    return;
                case 92:
                    this.SakaLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 93:
                    this.KaliTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.KaliTextBox.GotFocus += new System.Windows.RoutedEventHandler(this.txtSaka_GotFocus);
                    return;
                case 94:
                    this.KaliLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 95:
                    this.HinduMonthComboBox = ((System.Windows.Controls.ComboBox)(target));
                    this.HinduMonthComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.combMah_SelectionChanged);
                    this.HinduMonthComboBox.GotFocus += new System.Windows.RoutedEventHandler(this.combMah_GotFocus);
                    return;
                case 96:
                    this.AdhikMonthLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 97:
                    this.MahAdhikButton = ((System.Windows.Controls.Button)(target));
                    this.MahAdhikButton.Click += new System.Windows.RoutedEventHandler(this.btnMahAdhik_Click);
                    return;
                case 98:
                    this.PakshaLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 99:
                    this.PakshaCombo = ((System.Windows.Controls.ComboBox)(target));
                    this.PakshaCombo.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.combPaksha_SelectionChanged);
                    this.PakshaCombo.GotFocus += new System.Windows.RoutedEventHandler(this.combPaksha_GotFocus);
                    return;
                case 100:
                    this.MahAdhikInfoLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 101:
                    this.DateLabel2 = ((System.Windows.Controls.Label)(target));
                    return;
                case 102:
                    this.AdhikComboBox = ((System.Windows.Controls.ComboBox)(target));
                    this.AdhikComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.combTithi_SelectionChanged);
                    this.AdhikComboBox.GotFocus += new System.Windows.RoutedEventHandler(this.combTithi_GotFocus);
                    return;
                case 103:
                    this.TithiAdhikButton = ((System.Windows.Controls.Button)(target));
                    this.TithiAdhikButton.Click += new System.Windows.RoutedEventHandler(this.btntithiAdhik_Click);
                    return;
                case 104:
                    this.TithiAdhikLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 105:
                    this.NationalLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 106:
                    this.NationalMonthLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 107:
                    this.DayOfWeekLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 108:
                    this.traitButton = ((System.Windows.Controls.Button)(target));
                    this.traitButton.Click += new System.Windows.RoutedEventHandler(this.btnDown10_Click);
                    return;
                case 109:
                    this.traitAddButton = ((System.Windows.Controls.Button)(target));
                    this.traitAddButton.Click += new System.Windows.RoutedEventHandler(this.btnDown1_Click);
                    return;
                case 110:
                    this.traitRemoveButton = ((System.Windows.Controls.Button)(target));
                    this.traitRemoveButton.Click += new System.Windows.RoutedEventHandler(this.cbtnNow_Click);
                    return;
                case 111:
                    this.reportButton = ((System.Windows.Controls.Button)(target));
                    this.reportButton.Click += new System.Windows.RoutedEventHandler(this.btnUp1_Click);
                    return;
                case 112:
                    this.shareButton = ((System.Windows.Controls.Button)(target));
                    this.shareButton.Click += new System.Windows.RoutedEventHandler(this.btnUp10_Click);
                    return;
                case 113:
                    this.calendarOkButton = ((System.Windows.Controls.Button)(target));
                    this.calendarOkButton.Click += new System.Windows.RoutedEventHandler(this.btnOk_Click);
                    return;
                case 114:
                    this.calendarCancelButton = ((System.Windows.Controls.Button)(target));
                    this.calendarCancelButton.Click += new System.Windows.RoutedEventHandler(this.btnCancel_Click);
                    return;
                case 115:
                    this.CalendarPanel = ((System.Windows.Controls.Viewbox)(target));
                    return;
                case 116:
                    this.monthCalendarGrid = ((System.Windows.Controls.Grid)(target));
                    return;
                case 117:
                    this.BirthCalendar = ((System.Windows.Controls.Calendar)(target));
                    this.BirthCalendar.SelectedDatesChanged += new System.EventHandler<System.Windows.Controls.SelectionChangedEventArgs>(this.monthCalendar1_SelectedDatesChanged);
                    return;
                case 118:
                    this.calPrevButton = ((System.Windows.Controls.Button)(target));
                    this.calPrevButton.Click += new System.Windows.RoutedEventHandler(this.btndown10Year_Click);
                    return;
                case 119:
                    this.calNextButton = ((System.Windows.Controls.Button)(target));
                    this.calNextButton.Click += new System.Windows.RoutedEventHandler(this.btndown1Year_Click);
                    return;
                case 120:
                    this.calTodayButton = ((System.Windows.Controls.Button)(target));
                    this.calTodayButton.Click += new System.Windows.RoutedEventHandler(this.btnNowDate_Click);
                    return;
                case 121:
                    this.calUpOneButton = ((System.Windows.Controls.Button)(target));
                    this.calUpOneButton.Click += new System.Windows.RoutedEventHandler(this.btnUP1Year_Click);
                    return;
                case 122:
                    this.calCloseButton = ((System.Windows.Controls.Button)(target));
                    this.calCloseButton.Click += new System.Windows.RoutedEventHandler(this.btnUp10Year_Click);
                    return;
                case 123:
                    this.calHoursLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 124:
                    this.calMinutesLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 125:
                    this.calDayLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 126:
                    this.calWeekLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 127:
                    this.HoursBox = ((System.Windows.Controls.TextBox)(target));
                    this.HoursBox.GotFocus += new System.Windows.RoutedEventHandler(this.gtxtHrs_GotFocus);
                    this.HoursBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.gtxtHrs_TextChanged);
                    this.HoursBox.LostFocus += new System.Windows.RoutedEventHandler(this.gtxtHrs_LostFocus);
                    return;
                case 128:
                    this.MinutesBox = ((System.Windows.Controls.TextBox)(target));
                    this.MinutesBox.GotFocus += new System.Windows.RoutedEventHandler(this.gtxtMin_GotFocus);
                    this.MinutesBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.gtxtMin_TextChanged);
                    this.MinutesBox.LostFocus += new System.Windows.RoutedEventHandler(this.gtxtMin_LostFocus);
                    return;
                case 129:
                    this.SecondsBox = ((System.Windows.Controls.TextBox)(target));
                    this.SecondsBox.GotFocus += new System.Windows.RoutedEventHandler(this.gtxtSec_GotFocus);
                    this.SecondsBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.gtxtSec_TextChanged);
                    this.SecondsBox.LostFocus += new System.Windows.RoutedEventHandler(this.gtxtSec_LostFocus);
                    return;
                case 130:
                    this.EnteredMeridiemButton = ((System.Windows.Controls.Button)(target));
                    this.EnteredMeridiemButton.Click += new System.Windows.RoutedEventHandler(this.btnAPM_Click);
                    return;
                case 131:
                    this.calHeaderLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 132:
                    this.calFooterLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 133:
                    this.calNoteLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 134:
                    this.calHintLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 135:
                    this.GhatiHoursBox = ((System.Windows.Controls.TextBox)(target));
                    this.GhatiHoursBox.GotFocus += new System.Windows.RoutedEventHandler(this.txtGhati_GotFocus);
                    this.GhatiHoursBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txtGhati_TextChanged);
                    this.GhatiHoursBox.LostFocus += new System.Windows.RoutedEventHandler(this.txtGhati_LostFocus);
                    return;
                case 136:
                    this.GhatiMinutesBox = ((System.Windows.Controls.TextBox)(target));
                    this.GhatiMinutesBox.GotFocus += new System.Windows.RoutedEventHandler(this.txtPal_GotFocus);
                    this.GhatiMinutesBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txtPal_TextChanged);
                    this.GhatiMinutesBox.LostFocus += new System.Windows.RoutedEventHandler(this.txtPal_LostFocus);
                    return;
                case 137:
                    this.GhatiSecondsBox = ((System.Windows.Controls.TextBox)(target));
                    this.GhatiSecondsBox.GotFocus += new System.Windows.RoutedEventHandler(this.txtVipal_GotFocus);
                    this.GhatiSecondsBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txtVipal_TextChanged);
                    this.GhatiSecondsBox.LostFocus += new System.Windows.RoutedEventHandler(this.txtVipal_LostFocus);
                    return;
                case 138:
                    this.calTimeButton = ((System.Windows.Controls.Button)(target));
                    this.calTimeButton.Click += new System.Windows.RoutedEventHandler(this.btnValue_Click);
                    return;
                case 139:
                    this.calTimeLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 140:
                    this.calZoneButton = ((System.Windows.Controls.Button)(target));
                    this.calZoneButton.Click += new System.Windows.RoutedEventHandler(this.gbtnOk_Click);
                    return;
                case 141:
                    this.calResetButton = ((System.Windows.Controls.Button)(target));
                    this.calResetButton.Click += new System.Windows.RoutedEventHandler(this.gbtnCancel_Click);
                    return;
                case 142:
                    this.chartViewbox = ((System.Windows.Controls.Viewbox)(target));
                    return;
                case 143:
                    this.chartGrid = ((System.Windows.Controls.Grid)(target));
                    return;
                case 144:
                    this.chartScroll = ((System.Windows.Controls.ScrollViewer)(target));
                    return;
                case 145:
                    this.chartCanvas = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 146:
                    this.birthImage = ((System.Windows.Controls.Image)(target));
                    this.birthImage.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MainImage_MouseDown);
                    this.birthImage.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.MainImage_MouseUp);
                    return;
                case 147:
                    this.chartLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 148:
                    this.zoomSlider = ((System.Windows.Controls.Slider)(target));
                    this.zoomSlider.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.Slider_ValueChanged);
                    return;
                case 149:
                    this.zoomInButton = ((System.Windows.Controls.Button)(target));
                    this.zoomInButton.Click += new System.Windows.RoutedEventHandler(this.btnbrowse_Click);
                    return;
                case 150:
                    this.zoomOutButton = ((System.Windows.Controls.Button)(target));
                    this.zoomOutButton.Click += new System.Windows.RoutedEventHandler(this.btnRotateL_Click);
                    return;
                case 151:
                    this.zoomResetButton = ((System.Windows.Controls.Button)(target));
                    this.zoomResetButton.Click += new System.Windows.RoutedEventHandler(this.btnRotateR_Click);
                    return;
                case 152:
                    this.panLeftButton = ((System.Windows.Controls.Button)(target));
                    this.panLeftButton.Click += new System.Windows.RoutedEventHandler(this.btnMirror_Click);
                    return;
                case 153:
                    this.panRightButton = ((System.Windows.Controls.Button)(target));
                    this.panRightButton.Click += new System.Windows.RoutedEventHandler(this.btnundo_Click);
                    return;
                case 154:
                    this.panUpButton = ((System.Windows.Controls.Button)(target));
                    this.panUpButton.Click += new System.Windows.RoutedEventHandler(this.btnGrayScale_Click);
                    return;
                case 155:
                    this.panDownButton = ((System.Windows.Controls.Button)(target));
                    this.panDownButton.Click += new System.Windows.RoutedEventHandler(this.btnSepiaTone_Click);
                    return;
                case 156:
                    this.rotateLeftButton = ((System.Windows.Controls.Button)(target));
                    this.rotateLeftButton.Click += new System.Windows.RoutedEventHandler(this.btnDelete_Click);
                    return;
                case 157:
                    this.rotateRightButton = ((System.Windows.Controls.Button)(target));
                    this.rotateRightButton.Click += new System.Windows.RoutedEventHandler(this.btnstretch_Click);
                    return;
                case 158:
                    this.exportChartButton = ((System.Windows.Controls.Button)(target));
                    this.exportChartButton.Click += new System.Windows.RoutedEventHandler(this.btnUniform_Click);
                    return;
                case 159:
                    this.chartNameBox = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 160:
                    this.chartNoteBox = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 161:
                    this.saveChartButton = ((System.Windows.Controls.Button)(target));
                    this.saveChartButton.Click += new System.Windows.RoutedEventHandler(this.Crop_Click);
                    return;
                case 162:
                    this.loadChartButton = ((System.Windows.Controls.Button)(target));
                    this.loadChartButton.Click += new System.Windows.RoutedEventHandler(this.btnSave_Click_1);
                    return;
                case 163:
                    this.deleteChartButton = ((System.Windows.Controls.Button)(target));
                    this.deleteChartButton.Click += new System.Windows.RoutedEventHandler(this.btnCancelpic_Click);
                    return;
                case 164:
                    this.renameChartButton = ((System.Windows.Controls.Button)(target));
                    this.renameChartButton.Click += new System.Windows.RoutedEventHandler(this.btnOK_Click_1);
                    return;
                case 165:
                    this.RightPanel = ((System.Windows.Controls.Viewbox)(target));
                    return;
                case 166:
                    this.savedDataGrid = ((System.Windows.Controls.DataGrid)(target));
                    this.savedDataGrid.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.GridSavedDatalist_SelectionChanged);
                    this.savedDataGrid.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.GridSavedDatalist_MouseDoubleClick);
                    return;
                case 167:
                    this.historyPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 168:
                    this.HistoryAddButton = ((System.Windows.Controls.Button)(target));
                    this.HistoryAddButton.Click += new System.Windows.RoutedEventHandler(this.btnlistPrev10_Click);
                    return;
                case 169:
                    this.HistoryDeleteButton = ((System.Windows.Controls.Button)(target));
                    this.HistoryDeleteButton.Click += new System.Windows.RoutedEventHandler(this.btnlistPrev1_Click);
                    return;
                case 170:
                    this.datePicker = ((System.Windows.Controls.DatePicker)(target));
                    this.datePicker.SelectedDateChanged += new System.EventHandler<System.Windows.Controls.SelectionChangedEventArgs>(this.dtpickFilter_SelectedDateChanged);
                    return;
                case 171:
                    this.HistoryEditButton = ((System.Windows.Controls.Button)(target));
                    this.HistoryEditButton.Click += new System.Windows.RoutedEventHandler(this.btnNowFilter_Click);
                    return;
                case 172:
                    this.firstTabButton = ((System.Windows.Controls.Button)(target));
                    this.firstTabButton.Click += new System.Windows.RoutedEventHandler(this.btnDailyFilter_Click);
                    return;
                case 173:
                    this.historyClearButton = ((System.Windows.Controls.Button)(target));
                    this.historyClearButton.Click += new System.Windows.RoutedEventHandler(this.btnMonthlyFilter_Click);
                    return;
                case 174:
                    this.HistoryFirstButton = ((System.Windows.Controls.Button)(target));
                    this.HistoryFirstButton.Click += new System.Windows.RoutedEventHandler(this.btnlistNext1_Click);
                    return;
                case 175:
                    this.HistoryPrevButton = ((System.Windows.Controls.Button)(target));
                    this.HistoryPrevButton.Click += new System.Windows.RoutedEventHandler(this.btnlistNext10_Click);
                    return;
                case 176:
                    this.filterPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 177:
                    this.HistoryNextButton = ((System.Windows.Controls.Button)(target));
                    this.HistoryNextButton.Click += new System.Windows.RoutedEventHandler(this.btnlistClose_Click);
                    return;
                case 178:
                    this.HistoryLastButton = ((System.Windows.Controls.Button)(target));
                    this.HistoryLastButton.Click += new System.Windows.RoutedEventHandler(this.btnlistSelect_Click);
                    return;
                case 179:
                    this.ChartPanel = ((System.Windows.Controls.Viewbox)(target));
                    return;
                case 180:
                    this.popup = ((System.Windows.Controls.Primitives.Popup)(target));
                    return;
            }
            this.isComponentLoaded = true;
        }
        private static string GetColumnName(DataColumn c)
        {
            return c.ColumnName;
        }

        private static string FormatKeyValueAssignment(KeyValuePair<string, string> fieldData)
        {
            return string.IsNullOrEmpty(fieldData.Value) ?
                fieldData.Key + " = NULL" :
                fieldData.Key + " = '" + fieldData.Value.Replace("'", "''") + "'";
        }

        private static string FormatKeyNull(KeyValuePair<string, string> fieldData)
        {
            return fieldData.Key + " = NULL";
        }

        private static string GetColumnTitle(DataColumn c)
        {
            return c.ColumnName;
        }

        private static string FormatKeyValuePair(KeyValuePair<string, string> fieldData)
        {
            return string.IsNullOrEmpty(fieldData.Value) ?
                fieldData.Key + " = NULL" :
                fieldData.Key + " = '" + fieldData.Value.Replace("'", "''") + "'";
        }
    }
}
