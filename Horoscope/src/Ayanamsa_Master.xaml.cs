/*
 * Shows a WPF panel for viewing, adding, overwriting and deleting ayanamsa records in the
 * Ayanamsa_Master table of the LeoMaster database. Each record's Value column is a
 * semicolon-separated string of name, date, decimal degrees and speed. fnFindData and fntemp split
 * that string into the text boxes and the grid, and SaveData builds it again from them. Loading
 * runs ApplyLanguage, ApplyColors and fnFillCombo in that order. The combo box and grid follow
 * each other's row, and the InitialLoad flag silences the combo handler while code changes its
 * selection. Saves and deletes also write log rows tagged Add, Upd or Del into the LeoUser
 * database, then reload the global ayanamsa table and the parent page layout.
 */
namespace Horoscope
{
    using System;
    using DallaRa;
    using System.Data;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    public partial class Ayanamsa_Master : UserControl
    {
        /// <summary>
        /// Index passed to GlobalState.SetLanguageByIndex. It is read only when ApplyLanguage runs,
        /// so set it before the control loads or call ApplyLanguage again. Codes 0 and 11 give a
        /// font size of 12; all other codes give 18.
        /// </summary>
        public byte LanguageCode = 0;
        /// <summary>
        /// Guard for CmbPlanetSelection: while it is false the handler returns at once. Code sets
        /// it false around its own changes to the selector so they do not reload the fields.
        /// </summary>
        private bool InitialLoad = true;

        /// <summary>
        /// Each lost-focus check of the speed box resets this to 0 and sets it to 1 if the check
        /// fails. SaveData reads it with iRowValue to choose its warning text.
        /// </summary>
        private int iRowOut;
        /// <summary>
        /// Each lost-focus check of the value box resets this to 0 and sets it to 1 if the check
        /// fails. SaveData reads it to choose its warning text.
        /// </summary>
        private int iRowValue;

        /// <summary>
        /// ApplyLanguage replaces this starting value before it calls LangString1, which applies it
        /// to labels and buttons through fnChangeLanguage.
        /// </summary>
        int intReadFontSize = 20;

        /// <summary>
        /// Resource set returned for the current language. LangString1 reads every label and button
        /// text from it, so ApplyLanguage assigns it first.
        /// </summary>
        System.Resources.ResourceManager Rm;

        /// <summary>
        /// Row key used by SaveData. It is set from the selector index in CmbPlanetSelection, or to
        /// Max(f2)+1 by NewRow, and it is written as f2 when a new row is inserted.
        /// </summary>
        short SI;

        string CommaText;

        public Ayanamsa_Master()
        {
            InitializeComponent();

            // In MixMode the New, Save and Delete buttons are disabled, so the panel can only be
            // viewed and closed with OK.
            if (GlobalState.CalculationMode == "MixMode")
            {
                newButton.IsEnabled = false;
                saveButton.IsEnabled = false;
                deleteButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Language comes first because it sets Rm and the font sizes. Colours come next, and
        /// fnFillCombo then loads the records and selects the first one.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                SI = 0;
                ApplyLanguage();
                ApplyColors();
                fnFillCombo();
            }
            catch (Exception ex)
            {
                // A StackTrace created inside the catch has the catching method as frame 0, so
                // every error box in this class ends with the name of the method that caught it.
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        /// <summary>
        /// Formats decimal degrees as D:M:S text. For example, 23.5 gives "23:30:0" and -1.25 gives
        /// "-01:15:0". Degrees and minutes are padded to two digits; seconds are not padded.
        /// </summary>
        internal static void ToDmsString(double Degree, out string DDMMSS)
        {
            string Sign = string.Empty;

            try
            {
                // The sign is split off and the magnitude is used, so Math.Floor cuts toward zero.
                // Without this, -1.25 would floor to -2 instead of giving degree 1.
                if (Degree < 0)
                {
                    Sign = "-";
                    Degree = Math.Abs(Degree);
                }
                else
                {
                    Sign = string.Empty;
                    Degree = Math.Abs(Degree);
                }
                int Deg = (int)Math.Floor(Degree);
                double temp = Degree - Deg;
                temp *= 60;
                int Min = (int)Math.Floor(temp);
                double Sec = temp - Min;
                Sec *= 60;
                double dblSec = Sec;

                // Convert.ToInt32 rounds the seconds. When they round past 59, a minute is
                // carried, and a minute count of 60 is carried into the degree.
                if (Convert.ToInt32(dblSec) > 59)
                {
                    Min++;
                    if (Min > 59)
                    {
                        Deg++;
                        Min = Min - 60;
                    }

                    dblSec -= 60;
                }

                Sign += Deg.ToString("D2") + ":" + Min.ToString("D2") + ":";
                // Seconds are written in fixed point with up to 14 decimals (never in exponent
                // form), so callers cut the string to 14 characters.
                Sign += dblSec.ToString("0.##############");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
            // The assignment comes after the catch, so if formatting throws, the caller still gets
            // whatever text was built so far.
            DDMMSS = Sign;
        }

        internal void ApplyLanguage()
        {
            try
            {
                Rm = GlobalState.SetLanguageByIndex(LanguageCode);

                GlobalState.BuildControlFontScheme();

                // This must be set before LangString1, because fnChangeLanguage, called from
                // there, applies intReadFontSize to labels and buttons.
                if (LanguageCode == 0 || LanguageCode == 11)
                {
                    intReadFontSize = 12;
                }
                else
                    intReadFontSize = 18;

                LangString1();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        /// <summary>
        /// Paints the panel, labels, text boxes, combo box, buttons, splitters and grid with
        /// brushes from GlobalState.ThemeColors. Header labels use the grid header colours.
        /// </summary>
        internal void ApplyColors()
        {
            Style RSt = null;

            try
            {
                Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.FormBack);

                nameLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.GridHFore);
                nameLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.GridHBack);

                categoryLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelFore);
                degreeLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelFore);
                minuteLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelFore);
                secondLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelFore);
                valueLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelFore);
                noteLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelFore);
                speedLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelFore);
                infoLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelFore);

                categoryLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBack);
                degreeLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBack);
                minuteLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBack);
                secondLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBack);
                valueLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBack);
                noteLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBack);
                speedLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBack);
                infoLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBack);

                datePicker.CalendarStyle = LanguageHelpers.CalendarStyle();

                inputBorder.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.TextBoxBack);
                inputBorder.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.TextBoxBack);

                nameTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.TextBoxFore);
                valueTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.TextBoxFore);
                speedTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.TextBoxFore);

                valueTextBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.TextBoxBack);
                speedTextBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.TextBoxBack);

                ayanamsaSelector.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ComboBack);
                ayanamsaSelector.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ComboFore);

                newButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
                saveButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
                deleteButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
                okButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonBack);

                newButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonFore);
                saveButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonFore);
                deleteButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonFore);
                okButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonFore);

                leftSplitter.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
                rightSplitter.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
                leftSplitter.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonFore);
                rightSplitter.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonFore);

                headerLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.GridHFore);
                headerLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.GridHBack);

                // A single style from LanguageHelpers is shared by the grid's column headers and
                // row headers.
                RSt = LanguageHelpers.ControlStyle();

                ayanamsaGrid.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.TextBoxBack);
                ayanamsaGrid.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.TextBoxFore);
                ayanamsaGrid.HorizontalGridLinesBrush = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.GridLines);
                ayanamsaGrid.VerticalGridLinesBrush = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.GridLines);
                ayanamsaGrid.RowBackground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.TextBoxBack);
                ayanamsaGrid.ColumnHeaderStyle = RSt; ayanamsaGrid.RowHeaderStyle = RSt;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        /// <summary>
        /// Grid-to-combo half of the two-way sync. This works because the grid and combo box list
        /// the same rows in the same order (DisplayFlag filter, order by f2).
        /// </summary>
        private void GDataPlanetSelectionChange(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ayanamsaSelector.SelectedIndex = ayanamsaGrid.SelectedIndex;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        /// <summary>
        /// Checks the speed text's integer part, the text before the first '.'. A zero integer part
        /// skips the check. Otherwise the part must be 49 to 52, so "50.23" passes and "48.9"
        /// fails. Returns false on failure.
        /// </summary>
        private bool fnValidateOut(string Inputx, bool lostfocus)
        {
            string[] txttemp;
            txttemp = Inputx.Split('.');
            // Each lost-focus check starts the counter again, so iRowOut reflects only the latest
            // check.
            if (lostfocus == true)
                iRowOut = 0;
            try
            {
                if (Convert.ToInt64(txttemp[0]) != 0)
                {
                    if (Convert.ToInt64(txttemp[0]) < 49 || Convert.ToInt64(txttemp[0]) > 52)
                    {
                        MessageBox.Show("This value must be in between 49 to 52 only", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        if (lostfocus == true)
                            iRowOut++;
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
            return true;
        }

        /// <summary>
        /// Checks D:M:S text part by part against upper bounds only: degree at most 359, minute at
        /// most 59, second at most 59.99. The first part that fails shows its message and returns
        /// false.
        /// </summary>
        private bool fnValidateDMS(string Inputx, bool lostfocus)
        {
            string[] txttemp;
            txttemp = Inputx.Split(':');
            if (lostfocus == true)
                iRowValue = 0;
            try
            {
                if (Convert.ToInt32(txttemp[0]) > 359)
                {
                    MessageBox.Show("Degree should not be greater than 359", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    if (lostfocus == true)
                        iRowValue++;
                    return false;
                }

                if (Convert.ToInt32(txttemp[1]) > 59)
                {
                    MessageBox.Show("Minute should not be greater than 59", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    if (lostfocus == true)
                        iRowValue++;
                    return false;
                }

                if (Convert.ToDouble(txttemp[2]) > 59.99)
                {
                    MessageBox.Show("Second should not be greater than 59.99", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    if (lostfocus == true)
                        iRowValue++;
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
            return true;
        }

        /// <summary>
        /// Loads the chosen ayanamsa into the text boxes and moves the grid to the same row.
        /// </summary>
        private void CmbPlanetSelection(object sender, SelectionChangedEventArgs e)
        {
            string sel;
            string date = string.Empty; string value = string.Empty; string speed = string.Empty;

            try
            {
                // Code that changes the selector clears InitialLoad first, so those changes end
                // here.
                if (InitialLoad == false)
                    return;

                // The index is below 0 when nothing is selected. The guard is turned off while
                // forcing index 0, so the SelectionChanged event raised by that change returns
                // early, and then it is restored.
                InitialLoad = false;
                if (ayanamsaSelector.SelectedIndex < 0)
                    ayanamsaSelector.SelectedIndex = 0;
                InitialLoad = true;

                SI = (short)ayanamsaSelector.SelectedIndex;

                // Combo-to-grid half of the sync; GDataPlanetSelectionChange does the reverse.
                ayanamsaGrid.SelectedIndex = SI;

                sel = ayanamsaSelector.SelectedItem.ToString();
                fnFindData(System.Convert.ToInt16(ayanamsaSelector.SelectedIndex), ref sel, ref date, ref value, ref speed);

                fnDisplay(date, value, speed);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        private void CmbPlanetDateSelect(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The invariant culture keeps '/' as the separator, which DatePickerCalendarOpened
                // depends on when it splits the text.
                nameTextBox.Text = datePicker.SelectedDate.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        private void DatePickerCalendarOpened(object sender, RoutedEventArgs e)
        {
            string[] parts;
            try
            {
                parts = nameTextBox.Text.Split('/');
                // Reads the text back as day/month/year (parts 0, 1, 2) so the calendar opens on
                // the date shown in nameTextBox.
                datePicker.SelectedDate = new DateTime(Convert.ToInt32(parts[2]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[0]));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        private void fnvalidDMS(string Input, out double Output)
        {
            string[] Array;

            double Value = default;
            try
            {
                Array = Input.Split(':');
                // Decimal degrees = D + M/60 + S/3600. For example "23:51:30" gives 23.858333. A
                // missing or non-numeric part throws, and Output is NaN.
                Value += Convert.ToDouble(Array[0]) + (Convert.ToDouble(Array[1]) / 60 + Convert.ToDouble(Array[2]) / 3600);
            }
            catch (Exception ex)
            {
                Value = double.NaN;
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
            Output = Value;
        }

        /// <summary>
        /// Doubles single quotes so text can be placed inside a quoted SQL literal; for example,
        /// a'b becomes a''b.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Deletes the category-6 rows whose f3 matches catg. Before deleting, it copies each
        /// matching row into the LeoUser log with RecordType "Del". Returns true only if every step
        /// ran without an exception.
        /// </summary>
        private bool fnDeleteRecord(ref string catg)
        {
            DataTable dt; string insertquery;

            var Added = "Del"; string strNewName = "";

            bool passed = false;
            try
            {
                // Timestamp in the form yyyy/M/d H:m:s, with no zero padding, so single-digit
                // parts stay one digit.
                string modifyDate = System.DateTime.Now.Year + "/" + System.DateTime.Now.Month + "/" + System.DateTime.Now.Day + " " + System.DateTime.Now.Hour + ":" + System.DateTime.Now.Minute + ":" + System.DateTime.Now.Second;

                dt = DallaRa.DBModule.GetDataTable("Select * from [Ayanamsa_Master] " + "where category=6 and f3 like '" + SqlText(catg) + "'", "LeoMaster", true);
                DallaRa.DBModule.CreateTable("Ayanamsa_Master");

                // The log rows are written before the delete, so the deleted data survives in the
                // log even after it leaves the master table.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    insertquery = "Insert into [Ayanamsa_Master]" + "(category,f2,f3,f4,Value,Modifydate,DisplayFlag,RecordType,NewName) Values(" + dt.Rows[i]["category"] + "," + dt.Rows[i]["f2"] + ",'" + SqlText(dt.Rows[i]["f3"]) + "'," + dt.Rows[i]["f4"] + ",'" + SqlText(dt.Rows[i]["Value"]) + "','" + modifyDate + "'," + dt.Rows[i]["DisplayFlag"] + ",'" + Added + "','" + strNewName + "')";

                    DallaRa.DBModule.GetExecuteNonQuery(insertquery, "LeoUser", true, "LeoStar");
                }

                // The delete uses the same category and f3 match as the select above, so it
                // removes exactly the rows that were just logged.
                string delquery = "delete from [Ayanamsa_Master] where category=6 and f3 like '" + SqlText(catg) + "'";

                DallaRa.DBModule.GetExecuteNonQuery(delquery, "LeoMaster", true);
                passed = true;
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
            return passed;
        }

        /// <summary>
        /// Reloads the combo box with record names, selects the first one, shows its fields, then
        /// rebuilds the grid through fntemp.
        /// </summary>
        private bool fnFillCombo()
        {
            string sel;
            string date = string.Empty; string value = string.Empty; string speed = string.Empty;

            try
            {
                // The guard is cleared while ItemsSource and SelectedIndex change, so
                // CmbPlanetSelection does not run on half-loaded items.
                InitialLoad = false;
                ayanamsaSelector.ItemsSource = null;

                // Names come from f3 of rows with DisplayFlag >= GlobalState.MinDisplayFlag,
                // ordered by f2. fntemp uses the same filter and order, so combo indexes line up
                // with grid rows.
                ayanamsaSelector.ItemsSource = DallaRa.DBModule.GetDataTable("Select * from [Ayanamsa_Master] where DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by f2", "LeoMaster", true).Select().Select(row => row["f3"].ToString());
                ayanamsaSelector.SelectedIndex = 0;
                InitialLoad = true;

                sel = ayanamsaSelector.Text;

                fnFindData((short)ayanamsaSelector.SelectedIndex, ref sel, ref date, ref value, ref speed);

                fnDisplay(date, value, speed);

                this.fntemp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
            return true;
        }

        /// <summary>
        /// Builds the grid table. It reads Name and the raw Value string V, adds Date, Value and
        /// Speed columns filled from V, then drops V and binds the result.
        /// </summary>
        private void fntemp()
        {
            System.Data.DataTable dt; string[] Array;

            System.Data.DataRow drow; char[] splitchar;

            string actual;
            try
            {
                dt = DallaRa.DBModule.GetDataTable("Select f3 as 'Name', Value as 'V' from [Ayanamsa_Master] where DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by f2", "LeoMaster", true);

                dt.Columns.AddRange(new System.Data.DataColumn[] { new System.Data.DataColumn("Date", typeof(string)), new System.Data.DataColumn("Value", typeof(string)), new System.Data.DataColumn("Speed", typeof(string)) });

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    drow = dt.Rows[i];

                    splitchar = new char[] { ';' };
                    // V is stored as name;date;degrees;speed; so index 1 is the date, 2 the
                    // decimal degrees and 3 the speed, and index 0 is not used here.
                    Array = dt.Rows[i]["V"].ToString().Split(splitchar);

                    drow["Date"] = Array[1];

                    actual = string.Empty;
                    ToDmsString(Convert.ToDouble(Array[2]), out actual);

                    // Only the first 14 characters of the DMS text are kept, which cuts long
                    // seconds fractions. For example, "23:51:29.9988012" becomes "23:51:29.99880".
                    if (actual.Length > 14)
                        actual = actual.Substring(0, 14);

                    dt.Rows[i]["Value"] = actual;
                    // The stored speed is scaled by 3600 × 365.25 = 1314900 for display, so
                    // 0.0000382 shows as about 50.23. SaveData divides by 1314900.0 to reverse
                    // this.
                    dt.Rows[i]["Speed"] = (Convert.ToDouble(Array[3]) * 3600 * 365.25).ToString();
                }

                // After V is removed, the grid shows only Name, Date, Value and Speed.
                dt.Columns.Remove("V");

                ayanamsaGrid.ItemsSource = null; ayanamsaGrid.ItemsSource = dt.DefaultView;

                ayanamsaGrid.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        /// <summary>
        /// Fetches a record's Value string by name and splits it into date, degrees and speed. It
        /// returns false and leaves the ref outputs unchanged when no record matches.
        /// </summary>
        private bool fnFindData(short Planetindex, ref string sel, ref string date, ref string var, ref string Records)
        {
            string result;

            string[] F;

            char[] dem;

            bool passed = false;
            try
            {
                // Only sel, the name, takes part in the lookup; Planetindex is passed through as
                // iCateg, which the query does not use.
                result = fnGetHRecord(6, Planetindex, sel, "Ayanamsa_Master");
                if (result.Length > 0)
                {
                    dem = new char[] { ';' };
                    F = result.Split(dem);
                    date = F[1];
                    var = F[2];
                    Records = F[3];

                    passed = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
            return passed;
        }

        /// <summary>
        /// Returns the Value column of the row that matches Category, the name pattern in
        /// CategorizedField and DisplayFlag &gt;= GlobalState.MinDisplayFlag. Returns an empty
        /// string when the scalar is null.
        /// </summary>
        private string fnGetHRecord(short Category, short iCateg, string CategorizedField, string TableName)
        {
            object O; object[] values;

            string Records = string.Empty;
            try
            {
                values = new object[] { "Select value from [", TableName, "] where category=", Category, " and f3 like '", SqlText(CategorizedField), "' and DisplayFlag>=", GlobalState.MinDisplayFlag };
                O = DallaRa.DBModule.GetExecuteScalar(string.Concat(values), "LeoMaster", true);

                if (O != null)
                    Records = O.ToString();
                else
                    Records = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }

            return Records;
        }

        private void DeleteCatg(object sender, RoutedEventArgs e)
        {
            string newcatg;
            bool var;
            try
            {
                newcatg = ayanamsaSelector.Text;

                // Deleting is offered only for selector indexes above 9, and only after the user
                // confirms. Lower indexes, or a No answer, show the no-update message.
                if (ayanamsaSelector.SelectedIndex > 9 && MessageBox.Show("Are you sure you want to delete this Ayanamsa", "Delete Ayanamsa", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    var = fnDeleteRecord(ref newcatg);

                    if (var == true)
                    {
                        // After a delete, the global ayanamsa table, the combo box, the grid and
                        // the parent page layout are all reloaded so they drop the removed record.
                        GlobalState.LoadAyanamsaTable();

                        fnFillCombo();

                        fnfilterdata();
                    }
                }
                else
                {
                    MessageBox.Show("No Updations Occurs For This Ayanamsa", "No Updation", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        /// <summary>
        /// Prepares a new entry. It puts a name with a numeric suffix one higher into the selector
        /// text, and sets SI to the next free f2, so that SaveData will insert rather than update.
        /// </summary>
        private void NewRow(object sender, RoutedEventArgs e)
        {
            string[] Planets;
            short category;
            char[] dash;

            try
            {
                string Text = ayanamsaSelector.Text;

                dash = new char[] { '-' };
                Planets = Text.Split(dash);

                category = 0;

                // The suffix is the text after the first '-'. For example, "Name-2" becomes
                // "Name-3", while "Name" and "Name-x" both become "Name-1".
                if (Planets.Length > 1)
                {
                    if (ArrayHelpers.IsNumeric(Planets[1]) == true)
                    {
                        category = System.Convert.ToInt16(Planets[1]);
                    }
                }

                category++;

                // The guard stays off while the text is replaced, so CmbPlanetSelection does not
                // reload the old record over the new name.
                InitialLoad = false;

                ayanamsaSelector.Text = Planets[0] + "-" + category;
                InitialLoad = true;

                // Takes the highest f2 plus one; for example, a maximum of 14 gives SI = 15, which
                // passes the SI > 9 test in SaveData.
                SI = System.Convert.ToInt16(DallaRa.DBModule.GetExecuteScalar("select Max(f2)+1 from [Ayanamsa_Master]", "LeoMaster", true));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        private void CloseDB(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing removes this control from the Children of its nearest Panel ancestor.
                ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        /// <summary>
        /// Saves the fields under the selector text. It inserts a new row when the name is not
        /// found, and overwrites an existing row only after a second confirmation. Both paths
        /// require an f2 key above 9.
        /// </summary>
        private void SaveData(object sender, RoutedEventArgs e)
        {
            string Planetcatg;
            Planetcatg = string.Empty;

            string delete;
            delete = string.Empty;

            string warning;
            warning = string.Empty;

            string message = "Already Exit, Overwrite it?";

            double out1, out2; string passvalue;

            try
            {
                // The iRow counters come from the last lost-focus checks. The save still goes
                // ahead if the user confirms, even when a field is out of range; a value that
                // cannot be read at all stops it below.
                if (iRowOut > 0 && iRowValue > 0)
                    warning = "Are you sure to save these data as VALUE and SPEED both have invalid data?";
                else if (iRowValue > 0 && iRowOut == 0)
                    warning = "Are you sure to save these data as VALUE has invalid data?";
                else if (iRowOut > 0 && iRowValue == 0)
                    warning = "Are you sure to save these data as SPEED has invalid data?";
                else
                    warning = "Are you sure to save this data?";

                // Yes is the default button; any answer other than No carries on.
                if (MessageBox.Show(warning, "Warning", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.No)
                    return;

                Planetcatg = ayanamsaSelector.Text;

                fnvalidDMS(valueTextBox.Text, out out1);
                if (double.IsNaN(out1))
                    return;
                // The reverse of the display scaling, since 1314900 = 3600 × 365.25. For example,
                // 50.22918 becomes 0.0000382.
                out2 = Convert.ToDouble(speedTextBox.Text) / 1314900.0;

                if (Planetcatg.Length > 0)
                {
                    // Builds the same layout the readers split: name;date;degrees;speed; with a
                    // trailing ';'.
                    passvalue = Planetcatg + ";" + nameTextBox.Text + ";" + out1.ToString() + ";" + out2.ToString() + ";";

                    if (SI > 9)
                    {
                        // Checks whether the name already exists in category 6. An empty result
                        // means the row is inserted with SI as its f2.
                        delete = fnGetHRecord(6, SI, Planetcatg, "Ayanamsa_Master");

                        if (delete.Length == 0)
                        {
                            fnPut(0, 6, SI, Planetcatg, 1, passvalue, "Ayanamsa_Master");
                        }
                        else
                        {
                            if (MessageBox.Show(message, "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                            {
                                // For an overwrite, the f2 key is read again from the existing row
                                // with this name, and the update goes ahead only if that key is
                                // above 9.
                                SI = System.Convert.ToInt16(DallaRa.DBModule.GetExecuteScalar("Select f2 from [Ayanamsa_Master] where f3 like '" + SqlText(Planetcatg) + "'", "LeoMaster", true));

                                if (SI > 9)
                                {
                                    fnPut(1, 6, SI, Planetcatg, 1, passvalue, "Ayanamsa_Master");
                                }
                                else
                                {
                                    MessageBox.Show("No Updations Occurs For This Ayanamsa", "No Updation", MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                            }
                        }

                        // The reload runs whenever SI > 9, including when the user declined to
                        // overwrite.
                        GlobalState.LoadAyanamsaTable();

                        fnFillCombo();

                        fnfilterdata();
                    }
                    else
                    {
                        MessageBox.Show("No Updations Occurs For This Ayanamsa", "No Updation", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        /// <summary>
        /// Asks the nearest Fixedpagelayout ancestor to rebuild its page layout after a save or
        /// delete.
        /// </summary>
        private void fnfilterdata()
        {
            Fixedpagelayout Parent = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);

            Parent.ResetPageLayout();
        }

        /// <summary>
        /// Shows a record's date in nameTextBox, its degrees as DMS text cut to 14 characters in
        /// valueTextBox, and its speed scaled by 3600 × 365.25 in speedTextBox.
        /// </summary>
        private void fnDisplay(string Input1, string Input2, string Input3)
        {
            string DDMMSS = string.Empty; string temp;

            try
            {
                nameTextBox.Text = Input1;

                ToDmsString(System.Convert.ToDouble(Input2), out DDMMSS); string by = DDMMSS.Length > 14 ? DDMMSS.Substring(0, 14) : DDMMSS;

                temp = by; valueTextBox.Text = temp;

                speedTextBox.Text = System.Convert.ToString(System.Convert.ToDouble(Input3) * 3600 * 365.25);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        /// <summary>
        /// Sets fonts for this control. Labels use the IndianLanguages or Tamil families at
        /// intReadFontSize, the input boxes and grid use English, and the buttons use English2 at
        /// intReadFontSize.
        /// </summary>
        internal void fnChangeLanguage()
        {
            try
            {
                nameLabel.FontFamily = GlobalState.FontScheme.IndianLanguages;
                nameLabel.FontSize = intReadFontSize;

                headerLabel.FontFamily = GlobalState.FontScheme.IndianLanguages;
                headerLabel.FontSize = intReadFontSize;

                categoryLabel.FontFamily = GlobalState.FontScheme.Tamil;
                categoryLabel.FontSize = intReadFontSize;
                degreeLabel.FontFamily = GlobalState.FontScheme.Tamil;
                degreeLabel.FontSize = intReadFontSize;
                minuteLabel.FontFamily = GlobalState.FontScheme.Tamil;
                minuteLabel.FontSize = intReadFontSize;
                secondLabel.FontFamily = GlobalState.FontScheme.Tamil;
                secondLabel.FontSize = intReadFontSize;
                valueLabel.FontFamily = GlobalState.FontScheme.Tamil;
                valueLabel.FontSize = intReadFontSize;
                speedLabel.FontFamily = GlobalState.FontScheme.Tamil;
                speedLabel.FontSize = intReadFontSize;

                ayanamsaSelector.FontFamily = GlobalState.FontScheme.English;
                nameTextBox.FontFamily = GlobalState.FontScheme.English;
                valueTextBox.FontFamily = GlobalState.FontScheme.English;
                speedTextBox.FontFamily = GlobalState.FontScheme.English;

                newButton.FontFamily = GlobalState.FontScheme.English2;
                newButton.FontSize = intReadFontSize;
                deleteButton.FontFamily = GlobalState.FontScheme.English2;
                deleteButton.FontSize = intReadFontSize;
                saveButton.FontFamily = GlobalState.FontScheme.English2;
                saveButton.FontSize = intReadFontSize;
                okButton.FontFamily = GlobalState.FontScheme.English2;
                okButton.FontSize = intReadFontSize;

                ayanamsaGrid.FontFamily = GlobalState.FontScheme.English;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        private void LangString1()
        {
            string[] TabNames;

            try
            {
                // "AyanMasterStr" expands into at least eight segments. Indexes 0 to 6 go to the
                // field labels in the fixed order below, and index 7 goes to the header.
                TabNames = GlobalState.ExpandTemplateSegments(Rm.GetString("AyanMasterStr"), ref Rm);

                CommaText = GlobalState.ExpandTemplateSegments(Rm.GetString("Comma"), ref Rm)[0];

                nameLabel.Content = TabNames[0];
                categoryLabel.Content = TabNames[1];
                minuteLabel.Content = TabNames[2];
                degreeLabel.Content = TabNames[3];
                secondLabel.Content = TabNames[4];
                speedLabel.Content = TabNames[5];
                valueLabel.Content = TabNames[6];

                newButton.Content = GlobalState.ExpandTemplateSegments(Rm.GetString("New"), ref Rm)[0];
                saveButton.Content = GlobalState.ExpandTemplateSegments(Rm.GetString("Save"), ref Rm)[0];
                deleteButton.Content = GlobalState.ExpandTemplateSegments(Rm.GetString("Delete"), ref Rm)[0];
                okButton.Content = GlobalState.ExpandTemplateSegments(Rm.GetString("OK"), ref Rm)[0];

                headerLabel.Content = TabNames[7];

                // Fonts are set last, once the text is in place, using intReadFontSize from
                // ApplyLanguage.
                fnChangeLanguage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        /// <summary>
        /// Writes one record to the master database. ADN 0 inserts a row; any other ADN updates the
        /// row that matches category, f2 and name. In both cases it then adds a log row to LeoUser
        /// tagged Add or Upd.
        /// </summary>
        private void fnPut(byte ADN, short Category, short iCateg, string value, short sType, string Data, string TableName)
        {
            string Added = "Add";

            string NewName = "";

            string insertquery;

            string modifyDate;

            try
            {
                modifyDate = System.DateTime.Now.Year + "/" + System.DateTime.Now.Month + "/" + System.DateTime.Now.Day + " " + System.DateTime.Now.Hour + ":" + System.DateTime.Now.Minute + ":" + System.DateTime.Now.Second;

                DallaRa.DBModule.CreateTable(TableName);

                if (ADN == 0)
                {
                    // New rows get DisplayFlag = GlobalState.MinPrintFlag. The lists show only
                    // rows with DisplayFlag >= GlobalState.MinDisplayFlag, so a new row appears
                    // only when that comparison holds.
                    insertquery = "Insert into [" + TableName + "]" + "(category,f2,f3,f4,Value,Modifydate,DisplayFlag) Values(" + Category + "," + iCateg + ",'" + SqlText(value) + "'," + sType + ",'" + SqlText(Data) + "','" + modifyDate + "'," + GlobalState.MinPrintFlag + ")";

                    DallaRa.DBModule.GetExecuteNonQuery(insertquery, "LeoMaster", true);
                }
                else
                {
                    Added = "Upd";

                    // The update changes only f4, Value and ModifyDate; category, f2, f3 and
                    // DisplayFlag keep their stored values.
                    insertquery = "Update [" + TableName + "] Set f4=" + sType + ",[value]='" + SqlText(Data) + "',ModifyDate='" + modifyDate + "' where category=" + Category + " and f2=" + iCateg + " and f3 like '" + SqlText(value) + "'";

                    DallaRa.DBModule.GetExecuteNonQuery(insertquery, "LeoMaster", true);
                }

                // The log insert runs after either branch, with RecordType set to Added and
                // NewName empty.
                insertquery = "Insert into [" + TableName + "]" + "(category,f2,f3,f4,Value,Modifydate,DisplayFlag,RecordType," + "NewName) Values(" + Category + "," + iCateg + ",'" + SqlText(value) + "'," + sType + ",'" + SqlText(Data) + "','" + modifyDate + "'," + GlobalState.MinPrintFlag + ",'" + Added + "','" + NewName + "')";

                DallaRa.DBModule.GetExecuteNonQuery(insertquery, "LeoUser", true, "LeoStar");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        private void ValueLostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The returned bool is not used; the check matters only for the message it shows
                // and the iRowValue counter it sets for SaveData.
                fnValidateDMS(valueTextBox.Text, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        private void SpeedLostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The returned bool is not used; the check matters only for the message it shows
                // and the iRowOut counter it sets for SaveData.
                fnValidateOut(speedTextBox.Text, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }
    }
}
