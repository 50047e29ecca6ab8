/*
 * Lists the rows of a print log table in a data grid, narrows them by a date range and by chosen
 * users, astrologers, models and languages, and can render the listed rows as a paginated fixed
 * document. LoadData fills the grid and the four filter lists. Each filter control then calls
 * SearchButton_Click, which rebuilds the SQL text from the checkboxes, the date pickers and the
 * quoted value lists that the list box handlers keep in fields. The search also leaves a
 * '$'-separated summary in rptHead. PrintOnPDF turns that summary into the report heading, after
 * PageDesignSet has loaded the page metrics and created the document. The clbln flag marks date
 * changes made in code, so the date picker handlers don't start extra searches.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.IO;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Resources;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrintAccount : UserControl
    {
        public LeoPrintAccount()
        {
            InitializeComponent();
        }

        #region "Variable"
        /// <summary>
        /// Database name passed to every DBModule query; LoadData also uses it to build the ".db"
        /// file path it checks before loading anything.
        /// </summary>
        string dbname;
        /// <summary>
        /// Passed with dbname to DBModule.GetDataTable on every grid and filter list query.
        /// </summary>
        bool LeoMaster;
        /// <summary>
        /// Guard set to true while code itself writes to the date pickers. Both SelectedDateChanged
        /// handlers return at once while it is true, so a From change made in code neither
        /// recomputes To nor runs a search. Every writer resets it to false before calling
        /// SearchButton_Click.
        /// </summary>
        bool clbln;

        /// <summary>
        /// Step of the date window: 1 or 7 days, 30 for monthly windows, or 0 in free Date mode.
        /// The value 30 is never added as days; every reader calls AddMonths(1) for it instead, so
        /// a monthly step follows calendar months.
        /// </summary>
        int iMoveDays;
        /// <summary>
        /// Summary of the active filters, rebuilt by every search. Each part begins with '$', for
        /// example "$PrintDate : From A to B$Model : 'X','Y'", and PrintOnPDF splits it on '$' to
        /// print one line per part.
        /// </summary>
        string rptHead;
        /// <summary>
        /// Comma-separated, single-quoted list of the selected items of one filter list box, built
        /// by that box's SelectionChanged handler and pasted by the search into an "in(...)"
        /// clause. This field and the next three hold the user, astrologer, model and language
        /// selections.
        /// </summary>
        string paraUserAccess;
        string astrolog;
        string model;
        string lang;
        /// <summary>
        /// Page counter for the footer. PrintOnPDF resets it to 0 and raises it before each footer
        /// is drawn, so the first page is numbered 1.
        /// </summary>
        int LoadPageNo;

        /// <summary>
        /// Page metrics filled by PageDesignSet from the stored page setup. PrintOnPDF and
        /// footerSignature read them, so PageDesignSet must run first.
        /// </summary>
        double PageMGap;
        double PageLowerMGap;
        double PageHeaderHeight;
        double PageFooterHeight;

        double HeadY;
        double HeadX;
        double LettGridHeight;
        double LettGridWidth;

        double PageWidth;
        double PageHeight;

        /// <summary>
        /// PageWidth less both side gaps; used as the footer width.
        /// </summary>
        double HedWidth;
        double BodyWidth;

        /// <summary>
        /// Document built by PrintOnPDF. PageDesignSet replaces it with a new empty one, so each
        /// print starts with no pages.
        /// </summary>
        FixedDocument fixeddoc;
        /// <summary>
        /// The page currently being filled. footerSignature adds its footer to whatever fxdPg
        /// holds, so the field must still point at the page being finished when the footer is
        /// drawn.
        /// </summary>
        PageContent pgContent = new PageContent();
        FixedPage fxdPg = new FixedPage();

        /// <summary>
        /// Scale factors. XMagCal multiplies the report's 730- and 690-unit design widths and
        /// PageLeft's offset, YMagCal multiplies PageTop's offset, and PageWidthP multiplies each
        /// table column width.
        /// </summary>
        double XMagCal;
        double YMagCal;
        double PageWidthP;
        double PageMagY;
        double PageMagX;

        #endregion
        #region "Procedure"

        /// <summary>
        /// Fills the grid with all rows ordered by SrNo, sets both date pickers to today, refills
        /// the four filter lists and puts the filter panels in their disabled state. Nothing is
        /// loaded when the database file is missing, but the theme colours are applied in either
        /// case. Call it before the search or print code runs, since both read the grid source and
        /// filter state it sets.
        /// </summary>
        public void LoadData()
        {
            string LoadGridQr;

            LoadGridQr = "Select SrNo,Name1,Name2,Model,Astrologer,Language,User,OtherInfo,PrintDate,PrintPages,FileType from [PrintAccount] order by SrNo";

            // The path is the global database folder, a backslash, dbname and ".db"; without that
            // file the grid keeps whatever source it had.
            if (File.Exists(GlobalFunction.SetDBPath + "\\" + dbname + ".db"))
            {
                // The grid is bound to the table's default view; each later search replaces this
                // view with a new one.
                DataTable dt1 = DBModule.GetDataTable(LoadGridQr, dbname, LeoMaster);

                PrintAccountGrid.ItemsSource = dt1.DefaultView;

                // The guard stops the date handlers from recomputing To and searching while both
                // pickers are set to today.
                clbln = true;
                FromDateDP.SelectedDate = new System.DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                ToDateDP.SelectedDate = new System.DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                clbln = false;

                // The lists are filled before the filter handlers run, so that a later check of a
                // filter can select every item already present.
                LoadModleCombo();
                LoadAstrologerCombo();
                LoadLanguageCombo();
                LoadUserCombo();
                // Each Unchecked handler disables its controls and runs a search, so these five
                // calls issue five queries. The last one decides the grid's rows, using whatever
                // checkboxes are checked at this point.
                AstrologerFilterCheckBox_Unchecked(null, null);
                DateRangeCheckBox_Unchecked(null, null);
                LanguageFilterCheckBox_Unchecked(null, null);
                ModelFilterCheckBox_Unchecked(null, null);
                UserFilterCheckBox_Unchecked(null, null);
            }

            SetButtonColor();

        }


        /// <summary>
        /// Paints the control and its children with brushes made from the current
        /// GlobalState.ThemeColors values. The colours are read once per call, so the controls show
        /// the theme that was in force when it ran.
        /// </summary>
        private void SetButtonColor()
        {
            this.Background = new SolidColorBrush(GlobalState.ThemeColors.CSBackColor);
            ResultsLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSTextColor);
            OpenRecordButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSButtonText);
            OpenRecordButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CSButtonBack);
            AstrologerFilterCheckBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSTextColor);
            AstrologerFilterCheckBox.Background = new SolidColorBrush(GlobalState.ThemeColors.CSTextBackColor);
            DateRangeCheckBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSTextColor);
            DateRangeCheckBox.Background = new SolidColorBrush(GlobalState.ThemeColors.CSTextBackColor);
            LanguageFilterCheckBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSTextColor);
            LanguageFilterCheckBox.Background = new SolidColorBrush(GlobalState.ThemeColors.CSTextBackColor);
            ModelFilterCheckBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSTextColor);
            ModelFilterCheckBox.Background = new SolidColorBrush(GlobalState.ThemeColors.CSTextBackColor);
            UserFilterCheckBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSTextColor);
            UserFilterCheckBox.Background = new SolidColorBrush(GlobalState.ThemeColors.CSTextBackColor);
            DateRangeLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSLabelColor);
            StartDateLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSLabelColor);
            FromDateDP.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSGridTextColor);
            ToDateDP.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSGridTextColor);
            TodayButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSButtonText);
            TodayButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CSButtonBack);
            NextRangeButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSButtonText);
            NextRangeButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CSButtonBack);
            PreviousRangeButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSButtonText);
            PreviousRangeButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CSButtonBack);
            SearchButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSButtonText);
            SearchButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CSButtonBack);
            PrintBt.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSButtonText);
            PrintBt.Background = new SolidColorBrush(GlobalState.ThemeColors.CSButtonBack);
            ReturnButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSButtonText);
            ReturnButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CSButtonBack);
            AstrologerListBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSGridTextColor);
            LanguageListBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSGridTextColor);
            ModelListBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSGridTextColor);
            UserListBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSGridTextColor);
            DateRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSLabelColor);
            DateRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.CSButtonColor);
            OneDayRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSLabelColor);
            OneDayRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.CSButtonColor);
            OneMonthRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSLabelColor);
            OneMonthRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.CSButtonColor);
            OneWeekRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSLabelColor);
            OneWeekRadio.Background = new SolidColorBrush(GlobalState.ThemeColors.CSButtonColor);
            PrintAccountGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSGridTextColor);
            PrintAccountGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.CSGridColor);
            PrintAccountGrid.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.CSGridColor);
            // Header styles come from LanguageHelpers.ControlStyle rather than from the theme
            // colours.
            PrintAccountGrid.ColumnHeaderStyle = LanguageHelpers.ControlStyle();
            PrintAccountGrid.RowHeaderStyle = LanguageHelpers.ControlStyle();
            PrintAccountGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.CSGridLineColor);
            PrintAccountGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.CSGridLineColor);
        }

        /// <summary>
        /// Refills the model list with the distinct Model values, sorted. The list is cleared first
        /// so that a reload does not duplicate items. A null value shows as an empty string,
        /// because DBNull converts to "".
        /// </summary>
        private void LoadModleCombo()
        {
            string SelectDBQueryString;
            SelectDBQueryString = "Select distinct Model from [PrintAccount] order by Model";

            DataTable DTCounty = DBModule.GetDataTable(SelectDBQueryString, dbname, LeoMaster);
            ModelListBox.Items.Clear();
            for (int i = 0; i < DTCounty.Rows.Count; i++)
            {
                ModelListBox.Items.Add(DTCounty.Rows[i][0].ToString());
            }
        }
        /// <summary>
        /// Same pattern as LoadModleCombo, for the distinct Astrologer values.
        /// </summary>
        private void LoadAstrologerCombo()
        {
            string SelectDBQueryString;
            SelectDBQueryString = "Select distinct Astrologer from [PrintAccount] order by Astrologer";

            DataTable DTCounty = DBModule.GetDataTable(SelectDBQueryString, dbname, LeoMaster);
            AstrologerListBox.Items.Clear();
            for (int i = 0; i < DTCounty.Rows.Count; i++)
            {
                AstrologerListBox.Items.Add(DTCounty.Rows[i][0].ToString());
            }
        }

        /// <summary>
        /// Same pattern as LoadModleCombo, for the distinct Language values.
        /// </summary>
        private void LoadLanguageCombo()
        {
            string SelectDBQueryString;
            SelectDBQueryString = "Select distinct Language from [PrintAccount] order by Language";

            DataTable DTCounty = DBModule.GetDataTable(SelectDBQueryString, dbname, LeoMaster);
            LanguageListBox.Items.Clear();
            for (int i = 0; i < DTCounty.Rows.Count; i++)
            {
                LanguageListBox.Items.Add(DTCounty.Rows[i][0].ToString());
            }
        }

        /// <summary>
        /// Same pattern as LoadModleCombo, for the distinct User values.
        /// </summary>
        private void LoadUserCombo()
        {
            string SelectDBQueryString;
            SelectDBQueryString = "Select distinct User from [PrintAccount] order by User";

            DataTable DTCounty = DBModule.GetDataTable(SelectDBQueryString, dbname, LeoMaster);
            UserListBox.Items.Clear();
            for (int i = 0; i < DTCounty.Rows.Count; i++)
            {
                UserListBox.Items.Add(DTCounty.Rows[i][0].ToString());
            }
        }

        #endregion

        #region "Common User Event"

        /// <summary>
        /// Walks up the visual tree with ArrayHelpers.FindAncestor to the enclosing Fixedpagelayout
        /// and asks it to show its preview panel.
        /// </summary>
        private void close_Click(object sender, RoutedEventArgs e)
        {
            ArrayHelpers.FindAncestor<Fixedpagelayout>(this).ShowPreviewPanel();
        }
        #endregion
        #region "Grid Event"

        /// <summary>
        /// Opens the row of the first selected cell in the enclosing Fixedpagelayout. The cell's
        /// Item is the DataRowView from the grid's DataView; it is passed to LoadRecordPage, and
        /// then the preview panel is shown. With no cell selected the method returns before the
        /// cursor is changed.
        /// </summary>
        private void PrintPDF(object sender, RoutedEventArgs e)
        {
            if (PrintAccountGrid.SelectedCells.Count == 0)
            {
                return;
            }
            // The wait cursor is shown while the record loads and is cleared after the preview
            // panel appears.
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            Fixedpagelayout pageWork = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            var cellInfo = PrintAccountGrid.SelectedCells.ElementAt(0);
            pageWork.LoadRecordPage((System.Data.DataRowView)cellInfo.Item);
            ArrayHelpers.FindAncestor<Fixedpagelayout>(this).ShowPreviewPanel();
            Mouse.OverrideCursor = null;
        }

        #endregion

        #region "Report Form Button Event"

        /// <summary>
        /// From is set to today under the guard. Outside free Date mode, To is set to From plus one
        /// step, and the search then runs.
        /// </summary>
        private void todaybt_Click(object sender, RoutedEventArgs e)
        {
            // The guard keeps FromDateDP's handler from setting To a second time, and from
            // searching before both dates are in place.
            clbln = true;
            FromDateDP.SelectedDate = new System.DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            if ((bool)DateRadio.IsChecked == false)
            {
                DateTime tmpfdate = (DateTime)(FromDateDP.SelectedDate);
                // A step of 30 adds one calendar month, so From on the 31st gives To on the last
                // day of the next month when that month is shorter.
                tmpfdate = (iMoveDays == 30) ? tmpfdate.AddMonths(1) : tmpfdate.AddDays(iMoveDays);
                ToDateDP.SelectedDate = new System.DateTime(tmpfdate.Year, tmpfdate.Month, tmpfdate.Day);
            }
            clbln = false;
            SearchButton_Click(null, null);
        }
        /// <summary>
        /// Moves the window back one step. From goes back by iMoveDays days, or by one month when
        /// the step is 30, and To is then set to the new From plus one step, so the window keeps
        /// its length. Example with a weekly step: From D and To D+7 become From D-7 and To D. The
        /// search runs once both pickers are set.
        /// </summary>
        private void PreviousRangeButton_Click(object sender, RoutedEventArgs e)
        {
            DateTime tmpfdate;
            clbln = true;
            tmpfdate = (DateTime)(FromDateDP.SelectedDate);

            if (iMoveDays == 30)
            {
                tmpfdate = tmpfdate.AddMonths(-1);
            }
            else
            {
                tmpfdate = tmpfdate.AddDays(-iMoveDays);
            }

            FromDateDP.SelectedDate = new System.DateTime(tmpfdate.Year, tmpfdate.Month, tmpfdate.Day);
            // Reads From back from the picker, which now holds a date with no time part, so To is
            // derived from the stored value.
            tmpfdate = (DateTime)(FromDateDP.SelectedDate);

            if (iMoveDays == 30)
            {
                tmpfdate = tmpfdate.AddMonths(1);
            }
            else
            {
                tmpfdate = tmpfdate.AddDays(iMoveDays);
            }

            ToDateDP.SelectedDate = new System.DateTime(tmpfdate.Year, tmpfdate.Month, tmpfdate.Day);
            clbln = false;
            SearchButton_Click(null, null);
        }

        /// <summary>
        /// Moves the window forward one step, then sets To to the new From plus one step. Example
        /// with a monthly step: From on the 1st of a month becomes the 1st of the next month, and
        /// To becomes the 1st of the month after that.
        /// </summary>
        private void NextRangeButton_Click(object sender, RoutedEventArgs e)
        {
            DateTime tmpfdate;
            clbln = true;
            tmpfdate = (DateTime)(FromDateDP.SelectedDate);

            if (iMoveDays == 30)
            {
                tmpfdate = tmpfdate.AddMonths(1);
            }
            else
            {
                tmpfdate = tmpfdate.AddDays(iMoveDays);
            }

            FromDateDP.SelectedDate = new System.DateTime(tmpfdate.Year, tmpfdate.Month, tmpfdate.Day);
            tmpfdate = (DateTime)(FromDateDP.SelectedDate);

            if (iMoveDays == 30)
            {
                tmpfdate = tmpfdate.AddMonths(1);
            }
            else
            {
                tmpfdate = tmpfdate.AddDays(iMoveDays);
            }

            ToDateDP.SelectedDate = new System.DateTime(tmpfdate.Year, tmpfdate.Month, tmpfdate.Day);
            clbln = false;
            SearchButton_Click(null, null);
        }

        /// <summary>
        /// Rebuilds the query from scratch on every call, rebinds the grid, and rebuilds rptHead
        /// for PrintOnPDF. Each enabled filter appends one clause. The first clause begins with "
        /// where" and later ones with " and"; which one is used depends on whether the text built
        /// so far already contains "where". Clauses come in the order date, user, astrologer,
        /// model, language, and the result is sorted by SrNo and then PrintDate.
        /// </summary>
        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {
            string strbysql, tmpstr;
            DateTime tmpfdate;
            DataTable sdt;

            rptHead = "";
            strbysql = "";
            tmpstr = "Select SrNo,Name1,Name2,Model,Astrologer,Language,User,OtherInfo,PrintDate,PrintPages,FileType from [PrintAccount]";

            if ((bool)DateRangeCheckBox.IsChecked == true)
            {
                string[] strstr = new string[5];
                // The date test is half-open: rows dated on or after From and strictly before To.
                // With From on day D and To on day D+1, only day D's rows match; with To equal to
                // From, none match. The picker values are written as yyyy-MM-dd, a text form that
                // sorts in calendar order, and both sides pass through date().
                strstr[0] = " where date(PrintDate)>=date('";
                tmpfdate = (DateTime)(FromDateDP.SelectedDate);
                strstr[1] = tmpfdate.ToString("yyyy-MM-dd");
                strstr[2] = "') and date(PrintDate)<date('";
                tmpfdate = (DateTime)(ToDateDP.SelectedDate);
                strstr[3] = tmpfdate.ToString("yyyy-MM-dd");
                strstr[4] = "')";
                strbysql = String.Concat(strstr);

                tmpstr += strbysql;

                // One-day mode shows a single date in the heading; other modes show From and To as
                // stored. A weekly range from D therefore reads "From D to D+7", even though day
                // D+7 itself is excluded.
                if ((bool)OneDayRadio.IsChecked == true)
                {
                    rptHead += "$PrintDate : " + ((DateTime)FromDateDP.SelectedDate).ToString("yyyy-MM-dd");
                }
                else
                {
                    rptHead += "$PrintDate : From " + ((DateTime)FromDateDP.SelectedDate).ToString("yyyy-MM-dd") + " to " + ((DateTime)ToDateDP.SelectedDate).ToString("yyyy-MM-dd");
                }

            }

            strbysql = "";
            // The value list is pasted as it stands; the list box handler has already quoted it
            // and doubled its single quotes. With no item selected the field is empty and the
            // clause becomes "in()".
            if ((bool)UserFilterCheckBox.IsChecked == true)
            {
                if (tmpstr.Contains("where"))
                {
                    strbysql = " and User in(" + paraUserAccess + ")";
                }
                else
                {
                    strbysql = " where User in(" + paraUserAccess + ")";
                }
                tmpstr += strbysql;
                // Only the user part of the heading ends with ", ".
                rptHead += "$Users : " + paraUserAccess + ", ";
            }

            if ((bool)AstrologerFilterCheckBox.IsChecked == true)
            {
                if (tmpstr.Contains("where"))
                {
                    strbysql = " and Astrologer in(" + astrolog + ")";
                }
                else
                {
                    strbysql = " where Astrologer in(" + astrolog + ")";
                }
                tmpstr += strbysql;
                rptHead += "$Astrologer : " + astrolog;
            }

            if ((bool)ModelFilterCheckBox.IsChecked == true)
            {
                if (tmpstr.Contains("where"))
                {
                    strbysql = " and Model in(" + model + ")";
                }
                else
                {
                    strbysql = " where Model in(" + model + ")";
                }
                tmpstr += strbysql;
                rptHead += "$Model : " + model;
            }

            if ((bool)LanguageFilterCheckBox.IsChecked == true)
            {
                if (tmpstr.Contains("where"))
                {
                    strbysql = " and Language in(" + lang + ")";
                }
                else
                {
                    strbysql = " where Language in(" + lang + ")";
                }
                tmpstr += strbysql;
                rptHead += "$Language : " + lang;
            }

            // The sort order is always appended last, after every where and and clause.
            tmpstr += " order by SrNo,PrintDate";

            sdt = DBModule.GetDataTable(tmpstr, dbname, LeoMaster);
            this.PrintAccountGrid.ItemsSource = null;
            this.PrintAccountGrid.ItemsSource = sdt.DefaultView;
        }

        /// <summary>
        /// Runs when the user picks a From date. It reads the step from the radio buttons, sets To
        /// to From plus that step under the guard, and then searches. In Date mode the step is 0,
        /// so To becomes equal to From and the half-open range matches nothing until a later To is
        /// chosen.
        /// </summary>
        private void FromDateDP_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (clbln)
            {
                return;
            }
            DateTime clDate;
            if ((bool)OneDayRadio.IsChecked == true)
            {
                iMoveDays = 1;
            }
            else if ((bool)OneWeekRadio.IsChecked == true)
            {
                iMoveDays = 7;
            }
            else if ((bool)OneMonthRadio.IsChecked == true)
            {
                iMoveDays = 30;
            }
            else
            {
                iMoveDays = 0;
            }
            clbln = true;
            clDate = (DateTime)FromDateDP.SelectedDate;
            // A step of 30 adds one calendar month; From on the 31st gives the last day of a
            // shorter next month.
            clDate = (iMoveDays == 30) ? clDate.AddMonths(1) : clDate.AddDays(iMoveDays);
            ToDateDP.SelectedDate = new System.DateTime(clDate.Year, clDate.Month, clDate.Day);
            clbln = false;
            SearchButton_Click(null, null);
        }

        /// <summary>
        /// A To change made by the user only triggers a search and never moves From; changes made
        /// under the guard are ignored.
        /// </summary>
        private void ToDateDP_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (clbln)
            {
                return;
            }
            SearchButton_Click(null, null);
        }

        /// <summary>
        /// Switches to monthly windows. To becomes From plus one calendar month, its picker is
        /// locked, and the step buttons are enabled. The To change is made under the guard and no
        /// search is called here, so the grid keeps its rows until the next search.
        /// </summary>
        private void OneMonthRadio_Checked(object sender, RoutedEventArgs e)
        {
            iMoveDays = 30;
            DateTime clDate;
            clbln = true;
            clDate = (DateTime)FromDateDP.SelectedDate;
            clDate = clDate.AddMonths(1);
            ToDateDP.SelectedDate = new System.DateTime(clDate.Year, clDate.Month, clDate.Day);
            clbln = false;

            ToDateDP.IsEnabled = false;
            PreviousRangeButton.IsEnabled = true;
            NextRangeButton.IsEnabled = true;
        }

        /// <summary>
        /// Free Date mode: the user sets both pickers, and the step buttons are disabled, since a
        /// zero step would not move the window.
        /// </summary>
        private void DateRadio_Checked(object sender, RoutedEventArgs e)
        {
            iMoveDays = 0;
            ToDateDP.IsEnabled = true;
            PreviousRangeButton.IsEnabled = false;
            NextRangeButton.IsEnabled = false;
        }

        /// <summary>
        /// Enables the date panel; the To picker is editable only in Date mode. When no mode radio
        /// is checked, one-day mode is selected, which fires OneDayRadio_Checked and sets To to
        /// From plus one day before the search runs. The step buttons are enabled here whatever the
        /// mode.
        /// </summary>
        private void DateRangeCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            DateRangeLabel.IsEnabled = true;
            StartDateLabel.IsEnabled = true;
            FromDateDP.IsEnabled = true;
            if ((bool)DateRadio.IsChecked == true)
            {
                ToDateDP.IsEnabled = true;
            }
            else
            {
                ToDateDP.IsEnabled = false;
            }
            TodayButton.IsEnabled = true;
            NextRangeButton.IsEnabled = true;
            PreviousRangeButton.IsEnabled = true;
            OneDayRadio.IsEnabled = true;
            OneWeekRadio.IsEnabled = true;
            OneMonthRadio.IsEnabled = true;
            DateRadio.IsEnabled = true;
            if ((bool)DateRadio.IsChecked == false)
            {
                if ((bool)OneDayRadio.IsChecked == false)
                {
                    if ((bool)OneMonthRadio.IsChecked == false)
                    {
                        if ((bool)OneWeekRadio.IsChecked == false)
                        {
                            OneDayRadio.IsChecked = true;
                        }
                    }
                }
            }

            SearchButton_Click(null, null);
        }

        /// <summary>
        /// Disables the whole date panel and searches. The pickers keep their values, and the
        /// search leaves out the date clause because the checkbox is now unchecked.
        /// </summary>
        private void DateRangeCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            DateRangeLabel.IsEnabled = false;
            StartDateLabel.IsEnabled = false;
            FromDateDP.IsEnabled = false;
            ToDateDP.IsEnabled = false;
            TodayButton.IsEnabled = false;
            NextRangeButton.IsEnabled = false;
            PreviousRangeButton.IsEnabled = false;
            OneDayRadio.IsEnabled = false;
            OneWeekRadio.IsEnabled = false;
            OneMonthRadio.IsEnabled = false;
            DateRadio.IsEnabled = false;
            SearchButton_Click(null, null);
        }

        /// <summary>
        /// Weekly counterpart of OneMonthRadio_Checked: To becomes From plus 7 days, and the grid
        /// is not refreshed here.
        /// </summary>
        private void OneWeekRadio_Checked(object sender, RoutedEventArgs e)
        {
            iMoveDays = 7;
            DateTime clDate;
            clbln = true;
            clDate = (DateTime)FromDateDP.SelectedDate;
            clDate = clDate.AddDays(iMoveDays);
            ToDateDP.SelectedDate = new System.DateTime(clDate.Year, clDate.Month, clDate.Day);
            clbln = false;
            ToDateDP.IsEnabled = false;
            PreviousRangeButton.IsEnabled = true;
            NextRangeButton.IsEnabled = true;
        }

        /// <summary>
        /// Daily counterpart of OneMonthRadio_Checked: To becomes From plus one day, so the
        /// half-open range covers From's day alone.
        /// </summary>
        private void OneDayRadio_Checked(object sender, RoutedEventArgs e)
        {
            iMoveDays = 1;
            DateTime clDate;
            clbln = true;
            clDate = (DateTime)FromDateDP.SelectedDate;
            clDate = clDate.AddDays(iMoveDays);
            ToDateDP.SelectedDate = new System.DateTime(clDate.Year, clDate.Month, clDate.Day);
            clbln = false;
            ToDateDP.IsEnabled = false;
            PreviousRangeButton.IsEnabled = true;
            NextRangeButton.IsEnabled = true;
        }
        #endregion
        #region "Filter Event"

        /// <summary>
        /// Rebuilds the user list text from the current selection. Each item is wrapped in single
        /// quotes with its own quotes doubled and is followed by a comma; the final comma is then
        /// cut. Example: items A and B'C give 'A','B''C'. It only stores the text; the grid changes
        /// at the next search.
        /// </summary>
        private void UserListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            paraUserAccess = "";
            for (int i = 0; i < UserListBox.SelectedItems.Count; i++)
            {
                paraUserAccess += "'" + UserListBox.SelectedItems[i].ToString().Replace("'", "''") + "',";
            }
            // Any result from a selected item is at least 3 characters long ('' plus a comma), so
            // this check trims the comma whenever something was selected and leaves an empty
            // selection as "".
            if (paraUserAccess.Length > 2)
            {
                paraUserAccess = paraUserAccess.Substring(0, paraUserAccess.Length - 1);
            }
        }

        /// <summary>
        /// Same quoting as UserListBox_SelectionChanged, for the astrologer list.
        /// </summary>
        private void AstrologerListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            astrolog = "";
            for (int i = 0; i < AstrologerListBox.SelectedItems.Count; i++)
            {
                astrolog += "'" + AstrologerListBox.SelectedItems[i].ToString().Replace("'", "''") + "',";
            }
            if (astrolog.Length > 2)
            {
                astrolog = astrolog.Substring(0, astrolog.Length - 1);
            }
        }

        /// <summary>
        /// Same quoting as UserListBox_SelectionChanged, for the model list.
        /// </summary>
        private void ModelListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            model = "";
            for (int i = 0; i < ModelListBox.SelectedItems.Count; i++)
            {
                model += "'" + ModelListBox.SelectedItems[i].ToString().Replace("'", "''") + "',";
            }
            if (model.Length > 2)
            {
                model = model.Substring(0, model.Length - 1);
            }
        }

        /// <summary>
        /// Same quoting as UserListBox_SelectionChanged, for the language list.
        /// </summary>
        private void LanguageListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lang = "";
            for (int i = 0; i < LanguageListBox.SelectedItems.Count; i++)
            {
                lang += "'" + LanguageListBox.SelectedItems[i].ToString().Replace("'", "''") + "',";
            }
            if (lang.Length > 2)
            {
                lang = lang.Substring(0, lang.Length - 1);
            }
        }

        /// <summary>
        /// Enabling the filter selects every item. That fires SelectionChanged, which fills
        /// paraUserAccess with all listed users before the search runs, so the filter starts by
        /// including every listed value and narrows only as items are deselected.
        /// </summary>
        private void UserFilterCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            UserListBox.IsEnabled = true;
            UserListBox.SelectAll();
            SearchButton_Click(null, null);
        }

        /// <summary>
        /// Same as UserFilterCheckBox_Checked, for the astrologer list and astrolog.
        /// </summary>
        private void AstrologerFilterCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            AstrologerListBox.IsEnabled = true;
            AstrologerListBox.SelectAll();
            SearchButton_Click(null, null);
        }

        /// <summary>
        /// Same as UserFilterCheckBox_Checked, for the model list and model.
        /// </summary>
        private void ModelFilterCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            ModelListBox.IsEnabled = true;
            ModelListBox.SelectAll();
            SearchButton_Click(null, null);
        }

        /// <summary>
        /// Same as UserFilterCheckBox_Checked, for the language list and lang.
        /// </summary>
        private void LanguageFilterCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            LanguageListBox.IsEnabled = true;
            LanguageListBox.SelectAll();
            SearchButton_Click(null, null);
        }

        /// <summary>
        /// Disables the list and searches without the language clause. The text in lang is kept,
        /// but SelectAll replaces it when the filter is checked again.
        /// </summary>
        private void LanguageFilterCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            LanguageListBox.IsEnabled = false;
            SearchButton_Click(null, null);
        }
        private void ModelFilterCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            ModelListBox.IsEnabled = false;
            SearchButton_Click(null, null);
        }
        private void UserFilterCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            UserListBox.IsEnabled = false;
            SearchButton_Click(null, null);
        }
        private void AstrologerFilterCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            AstrologerListBox.IsEnabled = false;
            SearchButton_Click(null, null);
        }

        #endregion
        #region "PDF Event"

        /// <summary>
        /// PageDesignSet must come first: it loads the A4 metrics and creates the empty document
        /// that PrintOnPDF fills.
        /// </summary>
        private void PrintBt_Click(object sender, RoutedEventArgs e)
        {
            PageDesignSet("A4");
            PrintOnPDF();
        }
        /// <summary>
        /// Lays out the rows behind the grid as a table across fixed pages and shows the document.
        /// The first page starts with a "Report Based On" title, one line per rptHead part (or "All
        /// Selection"), and a column header row; later pages carry data rows only. A page is closed
        /// once its row index passes 26, and every page gets vertical column rules and a numbered
        /// footer.
        /// </summary>
        private void PrintOnPDF()
        {
            // DataView.Table is the whole underlying table, so rows print in query order (SrNo,
            // PrintDate) even if the grid on screen has been re-sorted by a column header click.
            DataTable sdt = ((DataView)this.PrintAccountGrid.ItemsSource).Table;
            string showlabel;
            LoadPageNo = 0;
            pgContent = new PageContent();
            fxdPg = new FixedPage();
            fxdPg.Width = fixeddoc.DocumentPaginator.PageSize.Width;
            fxdPg.Height = fixeddoc.DocumentPaginator.PageSize.Height;
            #region Page Setup
            double LblFontSize = 0;
            // The eight column widths below add up to 730 (90+120+120+80+70+80+80+90), matching
            // this design width, so the grid and its columns scale together.
            LblFontSize = 730;
            double x = 0;
            double y = 0;
            double Width = 0;
            double Height = 0;
            Grid GrdBody = new Grid();
            GrdBody.Width = LblFontSize * XMagCal;
            ColumnDefinition clDf = new ColumnDefinition();
            clDf.Width = new GridLength(90 * PageWidthP);
            GrdBody.ColumnDefinitions.Add(clDf);
            clDf = new ColumnDefinition();
            clDf.Width = new GridLength(120 * PageWidthP);
            GrdBody.ColumnDefinitions.Add(clDf);
            clDf = new ColumnDefinition();
            clDf.Width = new GridLength(120 * PageWidthP);
            GrdBody.ColumnDefinitions.Add(clDf);
            clDf = new ColumnDefinition();
            clDf.Width = new GridLength(80 * PageWidthP);
            GrdBody.ColumnDefinitions.Add(clDf);
            clDf = new ColumnDefinition();
            clDf.Width = new GridLength(70 * PageWidthP);
            GrdBody.ColumnDefinitions.Add(clDf);
            clDf = new ColumnDefinition();
            clDf.Width = new GridLength(80 * PageWidthP);
            GrdBody.ColumnDefinitions.Add(clDf);
            clDf = new ColumnDefinition();
            clDf.Width = new GridLength(80 * PageWidthP);
            GrdBody.ColumnDefinitions.Add(clDf);
            clDf = new ColumnDefinition();
            clDf.Width = new GridLength(90 * PageWidthP);
            GrdBody.ColumnDefinitions.Add(clDf);
            // Header texts for columns 0 to 7; the data cells in the main loop use the same column
            // order.
            string[] showlarr = new string[8] { "SrNo", "Name1", "Name2", "Model", "Language", "Astrologer", "PrintDate", "File Type" };
            double MarginLeft = PageLeft(x);
            double MarginTop = PageTop(y);
            Grid MarainGrid = new Grid();
            MarainGrid.RowDefinitions.Add(new RowDefinition());
            MarainGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vbx = new Viewbox();
            // The table is offset by the page's left gap and header height; Width and Height are
            // 0, so there is no right or bottom margin.
            MarainGrid.Margin = new Thickness(MarginLeft, MarginTop, Width, Height);
            MarainGrid.Width = LblFontSize * XMagCal;
            MarainGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(vbx, 0); Grid.SetColumn(vbx, 0);
            vbx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            vbx.Stretch = System.Windows.Media.Stretch.Uniform;
            int irow = -1;
            LblFontSize = 12;
            // Two rows are added, and the title spans both of them, rows 0 and 1.
            GrdBody.RowDefinitions.Add(new RowDefinition());
            irow += 1;
            GrdBody.RowDefinitions.Add(new RowDefinition());
            irow += 1;
            TextBlock lbl = new TextBlock();
            lbl.FontSize = 18;
            lbl.FontWeight = FontWeights.Bold;
            lbl.FontFamily = GlobalState.ThemeColors.CSFont;
            lbl.HorizontalAlignment = HorizontalAlignment.Center;
            lbl.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSTextColor);
            Grid.SetRow(lbl, irow - 1);
            Grid.SetRowSpan(lbl, 2);
            Grid.SetColumn(lbl, 0);
            Grid.SetColumnSpan(lbl, 8);
            lbl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            lbl.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            lbl.Text = "Report Based On";
            GrdBody.Children.Add(lbl);

            // rptHead starts with '$', so the first element of the split is empty and prints as a
            // blank line above the filter lines. With a date filter and a model filter the split
            // gives three elements, and three rows are added.
            String[] rptHeadArr = rptHead.Split('$');
            if (rptHead.Length > 0)
            {
                for (int i = 0; i < rptHeadArr.Length; i++)
                {
                    GrdBody.RowDefinitions.Add(new RowDefinition());
                    irow += 1;
                    lbl = new TextBlock();
                    lbl.FontSize = 14;
                    lbl.FontWeight = FontWeights.Bold;
                    lbl.FontFamily = GlobalState.ThemeColors.CSFont;
                    lbl.HorizontalAlignment = HorizontalAlignment.Left;
                    lbl.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSGridTextColor);
                    lbl.Margin = new Thickness(3, 0, 3, 0);
                    lbl.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    lbl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    Grid.SetRow(lbl, irow);
                    Grid.SetColumn(lbl, 0);
                    Grid.SetColumnSpan(lbl, 8);
                    lbl.Text = rptHeadArr[i];
                    GrdBody.Children.Add(lbl);
                }
            }
            else
            {
                // With no filter active, a single "All Selection" line is added; its row span of 2
                // also covers the spacer row added next.
                GrdBody.RowDefinitions.Add(new RowDefinition());
                irow += 1;
                lbl = new TextBlock();
                lbl.FontSize = 14;
                lbl.FontWeight = FontWeights.Bold;
                lbl.FontFamily = GlobalState.ThemeColors.CSFont;
                lbl.HorizontalAlignment = HorizontalAlignment.Left;
                lbl.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSGridTextColor);
                lbl.Margin = new Thickness(3, 0, 3, 0);
                lbl.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lbl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                Grid.SetRow(lbl, irow);
                Grid.SetRowSpan(lbl, 2);
                Grid.SetColumn(lbl, 0);
                Grid.SetColumnSpan(lbl, 8);
                lbl.Text = "All Selection";
                GrdBody.Children.Add(lbl);
            }

            // A spacer row and then the column header row are added; irow ends on the header row.
            GrdBody.RowDefinitions.Add(new RowDefinition());
            irow += 1;
            GrdBody.RowDefinitions.Add(new RowDefinition());
            irow += 1;
            for (int i = 0; i < showlarr.Length; i++)
            {
                lbl = new TextBlock();
                lbl.FontSize = 14;
                lbl.FontWeight = FontWeights.Bold;
                lbl.FontFamily = GlobalState.ThemeColors.CSFont;
                lbl.HorizontalAlignment = HorizontalAlignment.Center;
                lbl.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSTextColor);
                Grid.SetRow(lbl, irow);
                Grid.SetColumn(lbl, i);
                lbl.Text = showlarr[i];
                GrdBody.Children.Add(lbl);
            }
            // rowl records where the vertical column rules start: the header row on the first
            // page, and row 0 on later pages.
            int rowl = irow;
            GridSplitter gs = new GridSplitter();
            gs.Height = 0.5; gs.Background = new SolidColorBrush(GlobalState.ThemeColors.CSGridLineColor);
            gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            gs.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            // The horizontal rule sits along the bottom of the header row; the Grid clamps a
            // column span larger than its eight columns.
            Grid.SetRow(gs, irow); Grid.SetColumn(gs, 0); Grid.SetColumnSpan(gs, 10);
            GrdBody.Children.Add(gs);
            showlabel = "";
            #endregion
            #region Main Loop
            for (int i = 0; i < sdt.Rows.Count; i++)
            {
                #region Page Header
                // The break test runs before each data row is added. With no filters, the first
                // page's data rows take indices 5 to 27, 23 rows. With a one-line filter heading
                // (two split parts) they start at 6, giving 22 rows. Later pages start at -1 and
                // hold indices 0 to 27, 28 rows.
                if (irow > 26)
                {
                    // Seven vertical rules, one on the right edge of each of columns 0 to 6, run
                    // down from rowl and separate the eight columns.
                    gs = new GridSplitter();
                    gs.Width = 0.5; gs.Background = new SolidColorBrush(GlobalState.ThemeColors.CSGridLineColor);
                    gs.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    Grid.SetRow(gs, rowl); Grid.SetColumn(gs, 0);
                    Grid.SetRowSpan(gs, irow + 1);
                    GrdBody.Children.Add(gs);
                    gs = new GridSplitter();
                    gs.Width = 0.5; gs.Background = new SolidColorBrush(GlobalState.ThemeColors.CSGridLineColor);
                    gs.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    Grid.SetRow(gs, rowl); Grid.SetColumn(gs, 1);
                    Grid.SetRowSpan(gs, irow + 1);
                    GrdBody.Children.Add(gs);
                    gs = new GridSplitter();
                    gs.Width = 0.5; gs.Background = new SolidColorBrush(GlobalState.ThemeColors.CSGridLineColor);
                    gs.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    Grid.SetRow(gs, rowl); Grid.SetColumn(gs, 2);
                    Grid.SetRowSpan(gs, irow + 1);
                    GrdBody.Children.Add(gs);
                    gs = new GridSplitter();
                    gs.Width = 0.5; gs.Background = new SolidColorBrush(GlobalState.ThemeColors.CSGridLineColor);
                    gs.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    Grid.SetRow(gs, rowl); Grid.SetColumn(gs, 3);
                    Grid.SetRowSpan(gs, irow + 1);
                    GrdBody.Children.Add(gs);
                    gs = new GridSplitter();
                    gs.Width = 0.5; gs.Background = new SolidColorBrush(GlobalState.ThemeColors.CSGridLineColor);
                    gs.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    Grid.SetRow(gs, rowl); Grid.SetColumn(gs, 4);
                    Grid.SetRowSpan(gs, irow + 1);
                    GrdBody.Children.Add(gs);
                    gs = new GridSplitter();
                    gs.Width = 0.5; gs.Background = new SolidColorBrush(GlobalState.ThemeColors.CSGridLineColor);
                    gs.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    Grid.SetRow(gs, rowl); Grid.SetColumn(gs, 5);
                    Grid.SetRowSpan(gs, irow + 1);
                    GrdBody.Children.Add(gs);
                    gs = new GridSplitter();
                    gs.Width = 0.5; gs.Background = new SolidColorBrush(GlobalState.ThemeColors.CSGridLineColor);
                    gs.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    Grid.SetRow(gs, rowl); Grid.SetColumn(gs, 6);
                    Grid.SetRowSpan(gs, irow + 1);
                    GrdBody.Children.Add(gs);
                    // The order matters. The table is placed on the page, the page number is
                    // raised, the footer is added to the same fxdPg, and only then is the page
                    // wrapped and appended. fxdPg and pgContent are replaced afterwards for the
                    // next page.
                    MarainGrid.Children.Add(GrdBody);
                    fxdPg.Children.Add(MarainGrid);
                    LoadPageNo += 1;
                    footerSignature(HedWidth, 30, LoadPageNo);
                    pgContent.Child = fxdPg;
                    fixeddoc.Pages.Add(pgContent);
                    pgContent = new PageContent();
                    fxdPg = new FixedPage();
                    fxdPg.Width = fixeddoc.DocumentPaginator.PageSize.Width;
                    fxdPg.Height = fixeddoc.DocumentPaginator.PageSize.Height;
                    LblFontSize = 0;
                    // Continuation pages use a 690-unit design width, and their last column is 50
                    // instead of 90, so the columns again add up to the grid width.
                    LblFontSize = 690;
                    GrdBody = new Grid();
                    GrdBody.Width = LblFontSize * XMagCal;
                    clDf = new ColumnDefinition();
                    clDf.Width = new GridLength(90 * PageWidthP);
                    GrdBody.ColumnDefinitions.Add(clDf);
                    clDf = new ColumnDefinition();
                    clDf.Width = new GridLength(120 * PageWidthP);
                    GrdBody.ColumnDefinitions.Add(clDf);
                    clDf = new ColumnDefinition();
                    clDf.Width = new GridLength(120 * PageWidthP);
                    GrdBody.ColumnDefinitions.Add(clDf);
                    clDf = new ColumnDefinition();
                    clDf.Width = new GridLength(80 * PageWidthP);
                    GrdBody.ColumnDefinitions.Add(clDf);
                    clDf = new ColumnDefinition();
                    clDf.Width = new GridLength(70 * PageWidthP);
                    GrdBody.ColumnDefinitions.Add(clDf);
                    clDf = new ColumnDefinition();
                    clDf.Width = new GridLength(80 * PageWidthP);
                    GrdBody.ColumnDefinitions.Add(clDf);
                    clDf = new ColumnDefinition();
                    clDf.Width = new GridLength(80 * PageWidthP);
                    GrdBody.ColumnDefinitions.Add(clDf);
                    clDf = new ColumnDefinition();
                    clDf.Width = new GridLength(50 * PageWidthP);
                    GrdBody.ColumnDefinitions.Add(clDf);
                    MarginLeft = PageLeft(x);
                    MarginTop = PageTop(y);
                    MarainGrid = new Grid();
                    MarainGrid.RowDefinitions.Add(new RowDefinition());
                    MarainGrid.ColumnDefinitions.Add(new ColumnDefinition());
                    vbx = new Viewbox();
                    MarainGrid.Margin = new Thickness(MarginLeft, MarginTop, Width, Height);
                    MarainGrid.Width = LblFontSize * XMagCal;
                    MarainGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    Grid.SetRow(vbx, 0); Grid.SetColumn(vbx, 0);
                    vbx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    vbx.Stretch = System.Windows.Media.Stretch.Uniform;
                    // Resetting irow to -1 makes the next data row index 0, and rowl 0 starts the
                    // vertical rules at the top, since these pages have no heading.
                    irow = -1;
                    rowl = 0;
                }
                #endregion
                GrdBody.RowDefinitions.Add(new RowDefinition());
                irow += 1;
                LblFontSize = 12;
                // showlabel is cleared at the start of each row, so the previous row's Name2 text
                // does not carry into Name1.
                showlabel = "";
                lbl = new TextBlock();
                lbl.FontSize = LblFontSize;
                lbl.FontFamily = GlobalState.ThemeColors.CSFont;
                lbl.HorizontalAlignment = HorizontalAlignment.Center;
                lbl.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSLabelColor);
                Grid.SetRow(lbl, irow); Grid.SetColumn(lbl, 0);
                lbl.Text = sdt.Rows[i]["SrNo"].ToString();
                GrdBody.Children.Add(lbl);

                lbl = new TextBlock();
                lbl.FontSize = LblFontSize;
                lbl.TextWrapping = TextWrapping.Wrap;
                lbl.FontFamily = GlobalState.ThemeColors.CSFont;
                lbl.HorizontalAlignment = HorizontalAlignment.Left;
                lbl.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSGridTextColor);
                lbl.Margin = new Thickness(3, 0, 3, 0);
                Grid.SetRow(lbl, irow); Grid.SetColumn(lbl, 1);
                // Only the first five comma-separated parts are printed, each followed by a comma.
                // Examples: "a,b,c,d,e,f" prints "a,b,c,d,e,", a value without commas such as "a"
                // prints "a,", and an empty value prints ",".
                foreach (string let in sdt.Rows[i]["Name1"].ToString().Split(',').Take(5).ToArray())
                {
                    showlabel += let + ",";
                }
                lbl.Text = showlabel;
                GrdBody.Children.Add(lbl);
                showlabel = "";

                lbl = new TextBlock();
                lbl.FontSize = LblFontSize;
                lbl.TextWrapping = TextWrapping.Wrap;
                lbl.FontFamily = GlobalState.ThemeColors.CSFont;
                lbl.HorizontalAlignment = HorizontalAlignment.Left;
                lbl.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSGridTextColor);
                lbl.Margin = new Thickness(3, 0, 3, 0);
                Grid.SetRow(lbl, irow); Grid.SetColumn(lbl, 2);
                foreach (string let in sdt.Rows[i]["Name2"].ToString().Split(',').Take(5).ToArray())
                {
                    showlabel += let + ",";
                }
                lbl.Text = showlabel;
                GrdBody.Children.Add(lbl);

                lbl = new TextBlock();
                lbl.FontSize = LblFontSize;
                lbl.FontFamily = GlobalState.ThemeColors.CSFont;
                lbl.HorizontalAlignment = HorizontalAlignment.Left;
                lbl.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSGridTextColor);
                lbl.Margin = new Thickness(3, 0, 0, 0);
                Grid.SetRow(lbl, irow); Grid.SetColumn(lbl, 3);
                lbl.Text = sdt.Rows[i]["Model"].ToString();
                GrdBody.Children.Add(lbl);

                lbl = new TextBlock();
                lbl.FontSize = LblFontSize;
                lbl.FontFamily = GlobalState.ThemeColors.CSFont;
                lbl.HorizontalAlignment = HorizontalAlignment.Left;
                lbl.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSGridTextColor);
                lbl.Margin = new Thickness(3, 0, 0, 0);
                Grid.SetRow(lbl, irow); Grid.SetColumn(lbl, 4);
                lbl.Text = sdt.Rows[i]["Language"].ToString();
                GrdBody.Children.Add(lbl);

                lbl = new TextBlock();
                lbl.FontSize = LblFontSize;
                lbl.FontFamily = GlobalState.ThemeColors.CSFont;
                lbl.HorizontalAlignment = HorizontalAlignment.Left;
                lbl.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSGridTextColor);
                lbl.Margin = new Thickness(3, 0, 0, 0);
                Grid.SetRow(lbl, irow); Grid.SetColumn(lbl, 5);
                lbl.Text = sdt.Rows[i]["Astrologer"].ToString();
                GrdBody.Children.Add(lbl);

                lbl = new TextBlock();
                lbl.FontSize = LblFontSize;
                lbl.FontFamily = GlobalState.ThemeColors.CSFont;
                lbl.HorizontalAlignment = HorizontalAlignment.Left;
                lbl.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSGridTextColor);
                lbl.Margin = new Thickness(3, 0, 0, 0);
                Grid.SetRow(lbl, irow); Grid.SetColumn(lbl, 6);
                // Keeps the text before the first space of the value's string form, which drops a
                // time part written after the date.
                lbl.Text = sdt.Rows[i]["PrintDate"].ToString().Split(' ')[0];
                GrdBody.Children.Add(lbl);

                lbl = new TextBlock();
                lbl.FontSize = LblFontSize;
                lbl.FontFamily = GlobalState.ThemeColors.CSFont;
                lbl.HorizontalAlignment = HorizontalAlignment.Left;
                lbl.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSGridTextColor);
                lbl.Margin = new Thickness(3, 0, 0, 0);
                Grid.SetRow(lbl, irow); Grid.SetColumn(lbl, 7);
                lbl.Text = sdt.Rows[i]["FileType"].ToString();
                GrdBody.Children.Add(lbl);
            }
            #endregion
            #region "Page Bottom"
            // The last page is closed the same way as a full page inside the loop, whether it is
            // partly filled or, when there are no rows, holds only the headings.
            gs = new GridSplitter();
            gs.Width = 0.5; gs.Background = new SolidColorBrush(GlobalState.ThemeColors.CSGridLineColor);
            gs.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            Grid.SetRow(gs, rowl); Grid.SetColumn(gs, 0);
            Grid.SetRowSpan(gs, irow + 1);
            GrdBody.Children.Add(gs);
            gs = new GridSplitter();
            gs.Width = 0.5; gs.Background = new SolidColorBrush(GlobalState.ThemeColors.CSGridLineColor);
            gs.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            Grid.SetRow(gs, rowl); Grid.SetColumn(gs, 1);
            Grid.SetRowSpan(gs, irow + 1);
            GrdBody.Children.Add(gs);
            gs = new GridSplitter();
            gs.Width = 0.5; gs.Background = new SolidColorBrush(GlobalState.ThemeColors.CSGridLineColor);
            gs.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            Grid.SetRow(gs, rowl); Grid.SetColumn(gs, 2);
            Grid.SetRowSpan(gs, irow + 1);
            GrdBody.Children.Add(gs);
            gs = new GridSplitter();
            gs.Width = 0.5; gs.Background = new SolidColorBrush(GlobalState.ThemeColors.CSGridLineColor);
            gs.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            Grid.SetRow(gs, rowl); Grid.SetColumn(gs, 3);
            Grid.SetRowSpan(gs, irow + 1);
            GrdBody.Children.Add(gs);
            gs = new GridSplitter();
            gs.Width = 0.5; gs.Background = new SolidColorBrush(GlobalState.ThemeColors.CSGridLineColor);
            gs.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            Grid.SetRow(gs, rowl); Grid.SetColumn(gs, 4);
            Grid.SetRowSpan(gs, irow + 1);
            GrdBody.Children.Add(gs);
            gs = new GridSplitter();
            gs.Width = 0.5; gs.Background = new SolidColorBrush(GlobalState.ThemeColors.CSGridLineColor);
            gs.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            Grid.SetRow(gs, rowl); Grid.SetColumn(gs, 5);
            Grid.SetRowSpan(gs, irow + 1);
            GrdBody.Children.Add(gs);
            gs = new GridSplitter();
            gs.Width = 0.5; gs.Background = new SolidColorBrush(GlobalState.ThemeColors.CSGridLineColor);
            gs.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            Grid.SetRow(gs, rowl); Grid.SetColumn(gs, 6);
            Grid.SetRowSpan(gs, irow + 1);
            GrdBody.Children.Add(gs);
            MarainGrid.Children.Add(GrdBody);
            fxdPg.Children.Add(MarainGrid);
            LoadPageNo += 1;
            footerSignature(HedWidth, 30, LoadPageNo);
            pgContent.Child = fxdPg;
            fixeddoc.Pages.Add(pgContent);
            #endregion
            // The finished document goes to the enclosing layout's viewer.
            PdfView(fixeddoc);
        }
        /// <summary>
        /// Adds a page-number footer to the page currently held in fxdPg. The footer grid is
        /// HeadWidth wide and LettGridHeight high. It sits at the left gap, with a top offset of
        /// PageHeight minus LettGridHeight and PageFooterHeight, so its bottom edge lies
        /// PageFooterHeight above the page's bottom. For example, a page height of 1100, a 30-unit
        /// footer grid and a 40-unit footer area put its top at 1030.
        /// </summary>
        private void footerSignature(double HeadWidth, double HeadHeight, int PageNo)
        {
            double x = 0;
            double y = 0;
            double Width = 0;
            double Height = PageHeight - (LettGridHeight + PageFooterHeight);
            double MarginLeft = PageLeft(x);
            Grid mgrd = new Grid();
            mgrd.ColumnDefinitions.Add(new ColumnDefinition());
            // Three equal rows are created; the label goes in the last one, row 2, so it sits at
            // the bottom of the footer.
            for (int i = 0; i < 3; i++)
            {
                mgrd.RowDefinitions.Add(new RowDefinition());
            }
            mgrd.Width = HeadWidth;
            mgrd.Height = LettGridHeight;
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;

            Grid marainGrid = new Grid();
            marainGrid.RowDefinitions.Add(new RowDefinition());
            marainGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox VBF = new Viewbox();
            marainGrid.Margin = new Thickness(MarginLeft, Height, Width, y);
            marainGrid.Width = HeadWidth;
            marainGrid.Height = LettGridHeight;
            marainGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            marainGrid.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(VBF, 0); Grid.SetColumn(VBF, 0);
            VBF.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;

            TextBlock tb = new TextBlock();
            tb.HorizontalAlignment = HorizontalAlignment.Right;
            tb.Margin = new Thickness(10, 0, 0, 0);
            Grid.SetRow(tb, 2);

            // The word and the number are separate runs, so "Page" can use the CSMangal font while
            // " : n" uses the theme font; both runs share size, weight and colour.
            Run Rn = new Run();
            Rn.FontFamily = GlobalState.ThemeColors.CSMangal;
            Rn.Text = "Page";
            Rn.FontSize = 12;
            Rn.FontWeight = FontWeights.Bold;
            Rn.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSPageNoColor);
            tb.Inlines.Add(Rn);
            Rn = new Run();
            Rn.FontFamily = GlobalState.ThemeColors.CSFont;
            Rn.Text = " : " + PageNo.ToString();
            Rn.FontSize = 12;
            Rn.FontWeight = FontWeights.Bold;
            Rn.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSPageNoColor);
            tb.Inlines.Add(Rn);
            mgrd.Children.Add(tb);

            // The Viewbox scales the footer grid into the outer grid and is aligned to the right.
            VBF.Child = mgrd;
            marainGrid.Children.Add(VBF);
            fxdPg.Children.Add(marainGrid);
        }
        /// <summary>
        /// Converts an x offset in design units to a left page position: the offset is scaled by
        /// XMagCal and then shifted by the left gap. With x = 0, as in each call here, it returns
        /// PageMGap alone, which PageDesignSet sets to 40.
        /// </summary>
        private double PageLeft(double x)
        {
            double f1 = x;
            return f1 = f1 * XMagCal + PageMGap;
        }
        /// <summary>
        /// Same for the top: the offset is scaled by YMagCal and PageHeaderHeight is added, so an
        /// offset of 0 returns the header height.
        /// </summary>
        private double PageTop(double x)
        {
            double f1 = x;
            return f1 = f1 * YMagCal + PageHeaderHeight;
        }
        /// <summary>
        /// Loads the stored setup for a page type, derives the widths the report uses, and creates
        /// a new FixedDocument of that page size. The setup is one ';'-separated string. Element 0
        /// is skipped, and elements 1 to 10 fill the page fields in a fixed order, so the stored
        /// text must keep that order.
        /// </summary>
        private void PageDesignSet(string pageType)
        {
            string QueryString;
            // Single quotes in the page type are doubled before it goes into the LIKE pattern.
            // This query reads the "LeoMaster" database by name rather than dbname.
            QueryString = "Select [value] from PageSetUp where PageType like '" + pageType.Replace("'", "''") + "'";

            string str = DBModule.GetExecuteScalar(QueryString, "LeoMaster", true).ToString();
            if (str.Length >= 0)
            {
                string[] words = str.Split(new char[] { ';' });
                // Entries past index 10 are ignored; when fewer entries are stored, the fields for
                // the missing ones keep their earlier values.
                for (byte iwhile = 1; iwhile < words.Length; iwhile++)
                {
                    string s = words[iwhile];
                    switch (iwhile)
                    {
                        case 1:
                            PageWidth = Convert.ToSingle(s);
                            break;
                        case 2:
                            PageHeight = Convert.ToSingle(s);
                            break;
                        case 3:
                            // Both gaps are set to 40, whatever text is stored at positions 3 and
                            // 4.
                            PageMGap = 40;
                            break;
                        case 4:
                            PageLowerMGap = 40;
                            break;
                        case 5:
                            PageHeaderHeight = Convert.ToSingle(s);
                            break;
                        case 6:
                            PageFooterHeight = Convert.ToSingle(s);
                            break;
                        case 7:
                            HeadY = Convert.ToSingle(s);
                            break;
                        case 8:
                            LettGridHeight = Convert.ToSingle(s);
                            break;
                        case 9:
                            HeadX = Convert.ToSingle(s);
                            break;
                        case 10:
                            LettGridWidth = Convert.ToSingle(s);
                            break;
                    }
                }
                // Example: a stored width of 800 gives HedWidth 800 - (40 + 40) = 720. BodyWidth
                // is the page height less the header and footer heights.
                HedWidth = Convert.ToSingle(PageWidth - (PageMGap + PageLowerMGap));
                BodyWidth = Convert.ToSingle(PageHeight - (PageHeaderHeight + PageFooterHeight));
            }
            // A new document is created here, so the pages of any earlier print are dropped.
            fixeddoc = new FixedDocument();
            fixeddoc.DocumentPaginator.PageSize = new Size(PageWidth, PageHeight);
            PageMagX = Convert.ToDouble(780);
            PageMagY = Convert.ToDouble(890);
        }
        /// <summary>
        /// Shows the document in the enclosing Fixedpagelayout's viewer. It hides the content, menu
        /// and chart panes, shows the divider and the zoom bar, styles the zoom bar with theme
        /// colours and fonts, and labels it with the "Close" text from the resource set returned
        /// for language index 0.
        /// </summary>
        private void PdfView(FixedDocument PDocument)
        {
            GlobalState.OptionFlags = 1;
            ResourceManager PdfRm1 = GlobalState.SetLanguageByIndex(0);
            Fixedpagelayout clF = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            clF.pdfViewer.Document = PDocument;
            Grid.SetColumn(clF.pdfViewer, 0);
            clF.pdfViewer.BringIntoView();
            Panel.SetZIndex(clF.LeftGrid, 0);
            clF.contentGrid.Visibility = Visibility.Hidden;
            clF.LoadHMenu.Visibility = Visibility.Hidden;
            clF.ChartTabControl.Visibility = Visibility.Hidden;
            clF.Divsplitter.Visibility = Visibility.Visible;
            clF.zoomscroll.Visibility = Visibility.Visible;
            clF.zoomscroll.FontFamily = GlobalState.ThemeColors.CSFont;
            clF.zoomscroll.FontSize = GlobalState.ThemeColors.CSStatusFont;
            clF.zoomscroll.Background = new SolidColorBrush(GlobalState.ThemeColors.CSButtonBack);
            clF.zoomscroll.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CSButtonText);
            // ExpandTemplateSegments returns several texts; only the first becomes the label.
            clF.zoomscroll.Content = GlobalState.ExpandTemplateSegments(PdfRm1.GetString("Close"), ref PdfRm1)[0];

        }

        #endregion
    }
}
