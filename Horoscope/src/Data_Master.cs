/*
 * Copies person records from a password-protected Access (.mdb) source file into the LeoPalmData
 * table of a target file under Data\, building a tree in which each row's DirNo holds its parent's
 * SubDirNo and top-level rows use DirNo 0. The two import routines follow the same path. Each
 * opens the source through OleDb at the path held in abfr and reads the category list. For every
 * non-Photo category it creates or reuses a root entry, then reads that category's table, cleans
 * the names, normalises the correction and country fields, and inserts each person whose detail
 * string is not already stored. ImportCategoryData places people directly under the category,
 * while ImportSerialData puts a per-serial level between them. Both report through
 * SetProgressValue and ProgressLabel and set abfy visible when finished, and ResetForm restores
 * the form's defaults.
 */
namespace Horoscope
{
    using CityDB;
    using DallaRa;
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;

    public sealed partial class Data_Master : UserControl
    {
        /// <summary>
        /// Example: O'Brien becomes O''Brien, which reads back as O'Brien once the database parses
        /// the quoted literal. Person names have their quotes stripped before they get here, so
        /// this matters mostly for detail strings and category names.
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal; null
            // becomes an empty string so callers can concatenate without a check.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Imports every non-Photo category as one level under the root: each person in a category
        /// table is stored under that category's SubDirNo. Each source row can give up to two
        /// people, Name1 and Name2.
        /// </summary>
        private void ImportCategoryData()

        {
            // The counter is an instance field, so it must be reset here or the label would
            // continue from a previous run's total.
            this.processedCount = 0;
            // Country lookup used to map birth-country names to codes for the stored detail.
            this.countryDb = new CityDB.Country(15026574);
            // The Data Source is whatever path abfr holds at call time. An empty or wrong path
            // makes Open below throw before anything is written.
            this.accessConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + this.abfr.Text + ";Jet OLEDB:Database Password=YOUR_DB_PASSWORD";
            this.accessConnection = new OleDbConnection(this.accessConnectionString);
            // This connection serves only the reads from the source file. All lookups and inserts
            // against LeoPalmData go through DBModule with the Data\ path built from
            // CategoryTextBox, so the two files are handled separately.
            this.accessConnection.Open();
            int initial = 0;
            string entryName = "";
            
            string entryText = "";
            string name1 = "";
            int subDirNo = 0;
            int nRecords = 0;
            string name2 = "";
            // The first alternative removes a brace group that starts with a backslash, up to the
            // first closing brace. The second removes a backslash plus at least one character up
            // to the next word boundary. Example: "\b Ravi" loses "\b" and leaves " Ravi", which
            // Trim later turns into "Ravi". Note that "{\b Ravi}" is removed whole, name included.
            Regex regex = new Regex(@"({\\)(.+?)(})|(\\)(.+?)(\b)");
            // Each row's first column is a category name, which is also the name of a source table
            // read further down.
            this.accessQuery = "select category from category";
            string countryCode = null;
            DataTable dataTable = new DataTable();
            this.accessAdapter = new OleDbDataAdapter(this.accessQuery, this.accessConnection);
            this.accessAdapter.Fill(dataTable);
            string subdir = "";
            int minprogress = 0;
            // The denominator counts every category, Photo ones included, so the bar's scale is
            // set by the full category list.
            int maxprogress = dataTable.Rows.Count;
            int maxPermit = 100;
            int currentprogress = 0;
            this.SetProgressValue(currentprogress);
            this.ProgressLabel.Content = "Total Record- " + this.processedCount.ToString();
            // alpha indexes the category rows and also drives the progress share computed after
            // each non-Photo category.
            for (int alpha = 0; alpha < dataTable.Rows.Count; alpha++)
            {
                // The running count includes category rows as well as source rows, so the label
                // shows rows visited, not records inserted.
                this.processedCount++;
                // String.Contains is ordinal and case-sensitive, so a category spelled "photo" or
                // "PHOTO" is not skipped and is imported like any other.
                subdir = dataTable.Rows[alpha][0].ToString();
                // Categories whose name contains "Photo" are skipped entirely and add nothing
                // beyond the count already taken.
                if (!subdir.Contains("Photo"))
                {
                    // The stored category name carries a leading backslash, so the lookup must add
                    // it too. Without it, an existing category row would not match and a second
                    // one would be inserted.
                    this.accessQuery = "select  count(*) from LeoPalmData where DirNo=0 and SubDirName='" + @"\" + EscapeSql(subdir) + "'";
                    // A count above zero means this category already has a root entry, for example
                    // from an earlier run, and that entry is reused rather than inserted again.
                    if (Convert.ToInt32(DBModule.GetExecuteScalar(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false)) > 0)
                    {
                        this.accessQuery = "select SubDirNo  from LeoPalmData where DirNo=0 and SubDirName='" + @"\" + EscapeSql(subdir) + "'";
                        // initial now holds the category's number. Every person row inserted below
                        // uses it as its DirNo, which is what ties those rows to this category.
                        initial = Convert.ToInt32(DBModule.GetExecuteScalar(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false));
                    }
                    else
                    {
                        // ifnull turns the Max of an empty table into 0, so the first category
                        // ever stored gets 1. If the current maximum is 41, the new category gets
                        // 42.
                        this.accessQuery = "select ifnull(Max(SubDirNo),0)  from LeoPalmData";
                        // A new category gets the next free SubDirNo across the whole table, taken
                        // as the current maximum plus one, so numbers stay unique between
                        // categories and entries.
                        initial = Convert.ToInt32(DBModule.GetExecuteScalar(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false)) + 1;
                        // entryText is reused here only as the stored category name. The person
                        // loop overwrites it with detail strings later.
                        entryText = @"\" + subdir;
                        // Top-level categories are stored with DirNo 0; the SubDirNo written here
                        // is the key that person rows use as their DirNo.
                        this.accessQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,modifydate) values(0,'" + EscapeSql(entryText) + "'," + initial + ",'" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "')";
                        // The custom format's "/" and ":" are replaced by the current culture's
                        // date and time separators, so modifydate text can differ between machines
                        // with different regional settings.
                        DBModule.GetExecuteNonQuery(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false);
                    }
                    // The value has not changed at this point; the call mainly refreshes the label
                    // with the new count.
                    this.SetProgressValue(currentprogress);
                    this.ProgressLabel.Content = "Total Record- " + this.processedCount.ToString();
                    // Brackets are added only after the LeoPalmData lookups, which need the bare
                    // name; the source query needs the brackets because category names are used as
                    // table names.
                    subdir = "[" + subdir + "]";
                    // Rows come newest serial and version first, so within a run later versions
                    // are inserted before older ones.
                    this.accessQuery = "select [Serial Number], [Version Number],Model,[Client Name1],[Client Name2],[Client Sex1],[Client Sex2],[Client Dob1],[Client Dob2],[Client Tob1],[Client Tob2],[Client Birth City1],[Client Birth City2],[Client Birth District1],[Client Birth District2],[Client Birth State1],[Client Birth State2],[Client Birth Country1],[Client Birth Country2],[Client Latitude1],[Client Latitude2],[Client Longitude1],[Client Longitude2],[Client Zone1],[Client Zone2],[Client Correction1],[Client Correction2] from " + subdir + "  order by [Serial Number] desc,[Version Number] desc";
                    // A fresh table per category keeps one category's rows from mixing with the
                    // next one's.
                    DataTable table2 = new DataTable();
                    this.accessAdapter = new OleDbDataAdapter(this.accessQuery, this.accessConnection);
                    this.accessAdapter.Fill(table2);
                    // Each source row is counted once, whether it yields zero, one or two inserted
                    // people.
                    for (int recordRow = 0; recordRow < table2.Rows.Count; recordRow++)
                    {
                        this.processedCount++;
                        // Strips rich-text control groups ({\...} and \word) with the regex, then
                        // braces, dots, quotes, line breaks and stray backslashes. An empty result
                        // means no person is stored for that slot.
                        name1 = regex.Replace(Convert.ToString(table2.Rows[recordRow]["Client Name1"]), "").Replace(@"<Font.Transparent>", "").Replace("{", "").Replace("}", "").Replace(".", "").Replace("'", "").Replace("\r\n", "").Replace("\n", "").Replace(@"\", "").Trim();
                        // Convert.ToString returns an empty string for a DBNull name, so a missing
                        // Name2 simply leaves the second slot empty and skips it.
                        name2 = regex.Replace(Convert.ToString(table2.Rows[recordRow]["Client Name2"]), "").Replace(@"<Font.Transparent>", "").Replace("{", "").Replace("}", "").Replace(".", "").Replace("'", "").Replace("\r\n", "").Replace("\n", "").Replace(@"\", "").Trim();
                        if (name1 != "")
                        {
                            // Reset so the count from the previous person cannot leak into this
                            // insert decision.
                            nRecords = 0;
                            // The stored name joins the cleaned name, serial number and version
                            // number with dashes, so versions of the same serial stay apart.
                            entryName = name1 + "-" + table2.Rows[recordRow]["Serial Number"].ToString() + "-" + table2.Rows[recordRow]["Version Number"].ToString();
                            // The code is written back into the DataRow itself because the detail
                            // string below reads the column again. Example: "War Time" becomes
                            // "W", and "Daylight" (no space) becomes "S".
                            string correction1 = table2.Rows[recordRow]["Client Correction1"].ToString();
                            // Correction texts become one-letter codes. Any unknown or empty value
                            // falls back to "S", the same code used for "Standard Time".
                            switch (correction1)
                            {
                                case "Day Light":
                                    table2.Rows[recordRow]["Client Correction1"] = "D";
                                    break;

                                case "Double Day":
                                    table2.Rows[recordRow]["Client Correction1"] = "T";
                                    break;

                                case "Half Day":
                                    table2.Rows[recordRow]["Client Correction1"] = "H";
                                    break;

                                case "Local Time":
                                    table2.Rows[recordRow]["Client Correction1"] = "L";
                                    break;

                                case "Standard Time":
                                    table2.Rows[recordRow]["Client Correction1"] = "S";
                                    break;

                                case "War Time":
                                    table2.Rows[recordRow]["Client Correction1"] = "W";
                                    break;

                                default:
                                    table2.Rows[recordRow]["Client Correction1"] = "S";
                                    break;
                            }
                            // Dotted abbreviations are spelled out so the country lookup below can
                            // find them; other names pass through unchanged.
                            if (table2.Rows[recordRow]["Client Birth Country1"].ToString() == "U.S.A.")
                            {
                                table2.Rows[recordRow]["Client Birth Country1"] = "United States";

                            }
                            else if (table2.Rows[recordRow]["Client Birth Country1"].ToString() == "U.K.")
                            {
                                table2.Rows[recordRow]["Client Birth Country1"] = "United Kingdom";
                            }
                            else if (table2.Rows[recordRow]["Client Birth Country1"].ToString() == "U.A.E.")
                            {
                                table2.Rows[recordRow]["Client Birth Country1"] = "United Arab Emirates";
                            }
                            // The country name is turned into a code through the Country lookup;
                            // this only works for names that lookup knows, so the rewrites just
                            // above must run first.
                            countryCode = this.countryDb.CountryCode[this.countryDb.GetCountryIndexOnCountryName(table2.Rows[recordRow]["Client Birth Country1"].ToString())].ToString();
                            // Field order and the trailing comma form the stored detail layout,
                            // and the duplicate check compares the whole string, so a change here
                            // stops matching records already stored.
                            entryText = table2.Rows[recordRow]["Client Sex1"].ToString() + "," + table2.Rows[recordRow]["Client DOB1"].ToString() + "," + table2.Rows[recordRow]["Client TOB1"].ToString() + "," + countryCode + "," + table2.Rows[recordRow]["Client Birth State1"].ToString() + "," + table2.Rows[recordRow]["Client Birth City1"].ToString() + "," + table2.Rows[recordRow]["Client Latitude1"].ToString() + "," + table2.Rows[recordRow]["Client Longitude1"].ToString() + "," + table2.Rows[recordRow]["Client Zone1"].ToString() + "," + table2.Rows[recordRow]["Client Correction1"].ToString() + ",";
                            // The duplicate check matches on the full detail string within this
                            // category, so a record is skipped only when every field, after
                            // normalisation, matches a stored one. The name is not part of the
                            // match.
                            this.accessQuery = "select count(*) from LeoPalmData where SubDirDetail='" + EscapeSql(entryText) + "' and DirNo=" + initial + " and SubDirNo=" + subDirNo;
                            nRecords = Convert.ToInt32(DBModule.GetExecuteScalar(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false));
                            // Zero matches means a new person. Because corrections are normalised
                            // first, a stored row with "Standard Time" and a new one with an empty
                            // correction both hold "S" and count as the same record when all other
                            // fields agree.
                            if (nRecords < 1)
                            {
                                // subDirNo is never reassigned in this method, so person rows are
                                // stored with SubDirNo 0, and the duplicate query above filters on
                                // 0 as well.
                                this.accessQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,modifydate) values(" + initial + ",'" + EscapeSql(entryName) + "'," + subDirNo + ",'" + EscapeSql(entryText) + "','" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "')";
                                DBModule.GetExecuteNonQuery(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false);
                            }
                        }
                        // The second person runs through the same steps as the first using the *2
                        // columns, and is checked for duplicates on its own.
                        if (name2 != "")
                        {
                            nRecords = 0;
                            entryName = name2 + "-" + table2.Rows[recordRow]["Serial Number"].ToString() + "-" + table2.Rows[recordRow]["Version Number"].ToString();
                            string correction2 = table2.Rows[recordRow]["Client Correction2"].ToString();
                            // The mapping matches the first person's switch, so both slots of a
                            // row produce the same letter for the same text.
                            switch (correction2)
                            {
                                case "Day Light":
                                    table2.Rows[recordRow]["Client Correction2"] = "D";
                                    break;

                                case "Double Day":
                                    table2.Rows[recordRow]["Client Correction2"] = "T";
                                    break;

                                case "Half Day":
                                    table2.Rows[recordRow]["Client Correction2"] = "H";
                                    break;

                                case "Local Time":
                                    table2.Rows[recordRow]["Client Correction2"] = "L";
                                    break;

                                case "Standard Time":
                                    table2.Rows[recordRow]["Client Correction2"] = "S";
                                    break;

                                case "War Time":
                                    table2.Rows[recordRow]["Client Correction2"] = "W";
                                    break;

                                default:
                                    table2.Rows[recordRow]["Client Correction2"] = "S";
                                    break;
                            }
                            // These rewrites affect only the second person's country column, even
                            // when the first slot held the same abbreviation.
                            if (table2.Rows[recordRow]["Client Birth Country2"].ToString() == "U.S.A.")
                            {
                                table2.Rows[recordRow]["Client Birth Country2"] = "United States";
                            }
                            else if (table2.Rows[recordRow]["Client Birth Country2"].ToString() == "U.K.")
                            {
                                table2.Rows[recordRow]["Client Birth Country2"] = "United Kingdom";
                            }
                            else if (table2.Rows[recordRow]["Client Birth Country2"].ToString() == "U.A.E.")
                            {
                                table2.Rows[recordRow]["Client Birth Country2"] = "United Arab Emirates";
                            }
                            // The lookup runs on the rewritten name, so "U.K." is searched as
                            // "United Kingdom".
                            countryCode = this.countryDb.CountryCode[this.countryDb.GetCountryIndexOnCountryName(table2.Rows[recordRow]["Client Birth Country2"].ToString())].ToString();
                            // DBNull fields turn into empty text through ToString, which leaves an
                            // empty position between commas rather than dropping the field, so the
                            // positions stay fixed.
                            entryText = table2.Rows[recordRow]["Client Sex2"].ToString() + "," + table2.Rows[recordRow]["Client DOB2"].ToString() + "," + table2.Rows[recordRow]["Client TOB2"].ToString() + "," + countryCode + "," + table2.Rows[recordRow]["Client Birth State2"].ToString() + "," + table2.Rows[recordRow]["Client Birth City2"].ToString() + "," + table2.Rows[recordRow]["Client Latitude2"].ToString() + "," + table2.Rows[recordRow]["Client Longitude2"].ToString() + "," + table2.Rows[recordRow]["Client Zone2"].ToString() + "," + table2.Rows[recordRow]["Client Correction2"].ToString() + ",";
                            // This uses the same scope as the first person: the detail string,
                            // this category's number as DirNo, and SubDirNo 0.
                            this.accessQuery = "select count(*) from LeoPalmData where SubDirDetail='" + EscapeSql(entryText) + "' and DirNo=" + initial + " and SubDirNo=" + subDirNo;
                            nRecords = Convert.ToInt32(DBModule.GetExecuteScalar(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false));
                            if (nRecords < 1)
                            {
                                // The name written here comes from name2 with the row's serial and
                                // version, so both people from one source row share the same
                                // suffix.
                                this.accessQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,modifydate) values(" + initial + ",'" + EscapeSql(entryName) + "'," + subDirNo + ",'" + EscapeSql(entryText) + "','" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "')";
                                DBModule.GetExecuteNonQuery(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false);
                            }
                        }
                        // This call runs once per source row to keep the label's count current
                        // while the bar itself moves only per category.
                        this.SetProgressValue(currentprogress);
                        this.ProgressLabel.Content = "Total Record- " + this.processedCount.ToString();
                    }
                    // Progress is the share of categories done, scaled to 0..100. Example: 3 of 12
                    // categories gives (3/12)*100 = 25. Photo categories skip this step, so the
                    // bar does not move for them.
                    currentprogress = (int)(minprogress + (((double)(alpha + 1)) / ((double)maxprogress)) * (maxPermit - minprogress));
                    // Values at 100 are held back here and set once after the loop.
                    if (currentprogress < maxPermit)
                    {
                        this.SetProgressValue(currentprogress);
                        this.ProgressLabel.Content = "Total Record- " + this.processedCount.ToString();
                    }
                }
            }
            // This sets the last share that was computed. When the final categories are Photo ones
            // it can stay below 100; for example, with 4 categories where the last is Photo, the
            // bar ends at 75.
            this.SetProgressValue(currentprogress);
            this.ProgressLabel.Content = "Total Record- " + this.processedCount.ToString();
            // The source connection is closed only on this normal path, after every category has
            // been read.
            this.accessConnection.Close();
            // MessageBox.Show is modal, so the next line runs only after the user dismisses the
            // message.
            MessageBox.Show("done");
            // This is the same visibility setting that ResetForm applies.
            this.abfy.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Imports with one extra level: each category becomes a root entry, each distinct serial
        /// number under it becomes a child, and that serial's people are stored under the child.
        /// Names here omit the serial, since the parent entry already carries it.
        /// </summary>
        private void ImportSerialData()

        {
            // The setup matches ImportCategoryData. The difference is that subdirs holds the
            // category number and initial holds the per-serial entry number.
            this.processedCount = 0;
            this.countryDb = new CityDB.Country(15026574);
            this.accessConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + this.abfr.Text + ";Jet OLEDB:Database Password=YOUR_DB_PASSWORD";
            this.accessConnection = new OleDbConnection(this.accessConnectionString);
            this.accessConnection.Open();
            int initial = 0;
            // subdirs becomes the DirNo of serial entries, while initial becomes the DirNo of
            // person rows.
            int subdirs = 0;
            string entryName = "";

            string entryText = "";
            string name1 = "";
            int subDirNo = 0;
            int nRecords = 0;
            string name2 = "";
            Regex regex = new Regex(@"({\\)(.+?)(})|(\\)(.+?)(\b)");
            this.accessQuery = "select category from category";
            string countryCode = null;
            DataTable dataTable = new DataTable();
            this.accessAdapter = new OleDbDataAdapter(this.accessQuery, this.accessConnection);
            this.accessAdapter.Fill(dataTable);
            string subdir = "";
            
            int minprogress = 0;
            int maxprogress = dataTable.Rows.Count;
            int maxPermit = 100;
            int currentprogress = 0;
            this.SetProgressValue(currentprogress);
            this.ProgressLabel.Content = "Total Record- " + this.processedCount.ToString();
            // The outer loop goes over categories. Progress is computed per category here as well,
            // not per serial.
            for (int alpha = 0; alpha < dataTable.Rows.Count; alpha++)
            {
                this.processedCount++;
                subdir = "";
                subdir = dataTable.Rows[alpha][0].ToString();
                if (!subdir.Contains("Photo"))
                {
                    // The root lookup and name format match ImportCategoryData, so both import
                    // modes find and reuse the same category entry.
                    this.accessQuery = "select  count(*) from LeoPalmData where DirNo=0 and SubDirName='" + @"\" + EscapeSql(subdir) + "'";
                    if (Convert.ToInt32(DBModule.GetExecuteScalar(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false)) > 0)
                    {
                        this.accessQuery = "select SubDirNo  from LeoPalmData where DirNo=0 and SubDirName='" + @"\" + EscapeSql(subdir) + "'";
                        // The category's own SubDirNo is read back so that the serial entries
                        // below can point to it.
                        subdirs = Convert.ToInt32(DBModule.GetExecuteScalar(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false));
                    }
                    else
                    {
                        this.accessQuery = "select ifnull(Max(SubDirNo),0)  from LeoPalmData";
                        // With a current maximum of 41, the category gets 42, and a serial created
                        // right after it gets 43 from the same maximum.
                        subdirs = Convert.ToInt32(DBModule.GetExecuteScalar(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false)) + 1;
                        entryText = @"\" + subdir;
                        // The root entry is inserted with DirNo 0, just like in the one-level
                        // import.
                        this.accessQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,modifydate) values(0,'" + EscapeSql(entryText) + "'," + subdirs + ",'" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "')";
                        DBModule.GetExecuteNonQuery(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false);
                    }
                    
                    // Distinct serials decide the middle level; each serial then has its own query
                    // below, so one category issues one source query per serial.
                    this.accessQuery = "select distinct [Serial Number] from [" + subdir + "]";
                    // The serial list is read through the same open source connection as the
                    // category list.
                    DataTable subdataTable = new DataTable();
                    this.accessAdapter = new OleDbDataAdapter(this.accessQuery, this.accessConnection);
                    this.accessAdapter.Fill(subdataTable);

                    string subdatadir = "";
                    // This refreshes the label after the root entry is settled and before any
                    // serial is processed.
                    this.SetProgressValue(currentprogress);
                    this.ProgressLabel.Content = "Total Record- " + this.processedCount.ToString();
                    // Each serial counts once toward processedCount, in addition to the counts for
                    // its source rows.
                    for (int alphax = 0; alphax < subdataTable.Rows.Count; alphax++)
                    {
                        this.processedCount++;
                        // The serial is taken as text. A DBNull serial yields an empty string,
                        // which is not skipped by the Photo check.
                        subdatadir = subdataTable.Rows[alphax][0].ToString();
                        // Serials containing "Photo" are skipped just like Photo categories.
                        if (!subdatadir.Contains("Photo"))
                        {
                            // The serial entry is looked up under this category's number only, so
                            // the same serial under another category gets its own entry.
                            this.accessQuery = "select  count(*) from LeoPalmData where  SubDirName='" + @"\" + EscapeSql(subdatadir) + "' and DirNo=" + subdirs;
                            // A count above zero reuses the existing serial entry, so running the
                            // import again does not add a second child for the same serial.
                            if (Convert.ToInt32(DBModule.GetExecuteScalar(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false)) > 0)
                            {
                                this.accessQuery = "select SubDirNo  from LeoPalmData where  SubDirName='" + @"\" + EscapeSql(subdatadir) + "' and DirNo=" + subdirs;
                                // initial now names the serial entry, and person rows use it as
                                // their DirNo.
                                initial = Convert.ToInt32(DBModule.GetExecuteScalar(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false));
                            }
                            else
                            {
                                // ifnull covers the empty-table case here too, which gives 1 if
                                // nothing is stored yet.
                                this.accessQuery = "select ifnull(Max(SubDirNo),0)  from LeoPalmData";
                                // Serial entries take numbers from the same global maximum as
                                // categories, which keeps every SubDirNo in the table unique.
                                initial = Convert.ToInt32(DBModule.GetExecuteScalar(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false)) + 1;
                                entryText = @"\" + subdatadir;
                                // The DirNo is the category number, which is what links this
                                // serial entry to its root.
                                this.accessQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,modifydate) values(" + subdirs + ",'" + EscapeSql(entryText) + "'," + initial + ",'" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "')";
                                DBModule.GetExecuteNonQuery(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false);
                            }

                            // Only rows for this serial are read, newest version first; the serial
                            // is compared as quoted text.
                            this.accessQuery = "select [Serial Number], [Version Number],Model,[Client Name1],[Client Name2],[Client Sex1],[Client Sex2],[Client Dob1],[Client Dob2],[Client Tob1],[Client Tob2],[Client Birth City1],[Client Birth City2],[Client Birth District1],[Client Birth District2],[Client Birth State1],[Client Birth State2],[Client Birth Country1],[Client Birth Country2],[Client Latitude1],[Client Latitude2],[Client Longitude1],[Client Longitude2],[Client Zone1],[Client Zone2],[Client Correction1],[Client Correction2] from [" + subdir + "] where [serial number]= '" + EscapeSql(subdatadir) + "'  order by [Serial Number] desc,[Version Number] desc";
                            // The query is filtered to one serial, so this table holds only that
                            // serial's versions.
                            DataTable table2 = new DataTable();
                            this.accessAdapter = new OleDbDataAdapter(this.accessQuery, this.accessConnection);
                            this.accessAdapter.Fill(table2);
                            // Rows arrive newest version first, so later versions are inserted
                            // before older ones within the serial.
                            for (int recordRow = 0; recordRow < table2.Rows.Count; recordRow++)
                            {
                                this.processedCount++;
                                // The cleaning matches the one-level import, so the same raw name
                                // gives the same stored name in both modes.
                                name1 = regex.Replace(Convert.ToString(table2.Rows[recordRow]["Client Name1"]), "").Replace(@"<Font.Transparent>", "").Replace("{", "").Replace("}", "").Replace(".", "").Replace("'", "").Replace("\r\n", "").Replace("\n", "").Replace(@"\", "").Trim();
                                name2 = regex.Replace(Convert.ToString(table2.Rows[recordRow]["Client Name2"]), "").Replace(@"<Font.Transparent>", "").Replace("{", "").Replace("}", "").Replace(".", "").Replace("'", "").Replace("\r\n", "").Replace("\n", "").Replace(@"\", "").Trim();
                                // An empty cleaned name stores nothing for this slot. Otherwise, a
                                // name "Ravi" with version 3 is stored as "Ravi-3" under the
                                // serial entry.
                                if (name1 != "")
                                {
                                    nRecords = 0;
                                    // The name carries only the version, because the serial is
                                    // already the parent entry's name.
                                    entryName = name1 + "-" + table2.Rows[recordRow]["Version Number"].ToString();
                                    string correction1 = table2.Rows[recordRow]["Client Correction1"].ToString();
                                    // The correction mapping is the same as in the one-level
                                    // import, with "S" used for unknown or empty values.
                                    switch (correction1)
                                    {
                                        case "Day Light":
                                            table2.Rows[recordRow]["Client Correction1"] = "D";
                                            break;

                                        case "Double Day":
                                            table2.Rows[recordRow]["Client Correction1"] = "T";
                                            break;

                                        case "Half Day":
                                            table2.Rows[recordRow]["Client Correction1"] = "H";
                                            break;

                                        case "Local Time":
                                            table2.Rows[recordRow]["Client Correction1"] = "L";
                                            break;

                                        case "Standard Time":
                                            table2.Rows[recordRow]["Client Correction1"] = "S";
                                            break;

                                        case "War Time":
                                            table2.Rows[recordRow]["Client Correction1"] = "W";
                                            break;

                                        default:
                                            table2.Rows[recordRow]["Client Correction1"] = "S";
                                            break;
                                    }
                                    // The rewrites must run before the lookup below, or the
                                    // abbreviation itself is passed to the country lookup.
                                    if (table2.Rows[recordRow]["Client Birth Country1"].ToString() == "U.S.A.")
                                    {
                                        table2.Rows[recordRow]["Client Birth Country1"] = "United States";

                                    }
                                    else if (table2.Rows[recordRow]["Client Birth Country1"].ToString() == "U.K.")
                                    {
                                        table2.Rows[recordRow]["Client Birth Country1"] = "United Kingdom";
                                    }
                                    else if (table2.Rows[recordRow]["Client Birth Country1"].ToString() == "U.A.E.")
                                    {
                                        table2.Rows[recordRow]["Client Birth Country1"] = "United Arab Emirates";
                                    }
                                    // The code comes from the rewritten country name; only the
                                    // resulting code goes into the detail string.
                                    countryCode = this.countryDb.CountryCode[this.countryDb.GetCountryIndexOnCountryName(table2.Rows[recordRow]["Client Birth Country1"].ToString())].ToString();
                                    // The layout is identical to the one-level import, so detail
                                    // strings match across both modes.
                                    entryText = table2.Rows[recordRow]["Client Sex1"].ToString() + "," + table2.Rows[recordRow]["Client DOB1"].ToString() + "," + table2.Rows[recordRow]["Client TOB1"].ToString() + "," + countryCode + "," + table2.Rows[recordRow]["Client Birth State1"].ToString() + "," + table2.Rows[recordRow]["Client Birth City1"].ToString() + "," + table2.Rows[recordRow]["Client Latitude1"].ToString() + "," + table2.Rows[recordRow]["Client Longitude1"].ToString() + "," + table2.Rows[recordRow]["Client Zone1"].ToString() + "," + table2.Rows[recordRow]["Client Correction1"].ToString() + ",";
                                    // The duplicate match is scoped to this serial's entry number,
                                    // so identical details under a different serial are still
                                    // inserted.
                                    this.accessQuery = "select count(*) from LeoPalmData where SubDirDetail='" + EscapeSql(entryText) + "' and DirNo=" + initial + " and SubDirNo=" + subDirNo;
                                    // A count of zero leads to the insert; any match skips this
                                    // person.
                                    nRecords = Convert.ToInt32(DBModule.GetExecuteScalar(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false));
                                    if (nRecords < 1)
                                    {
                                        // subDirNo stays 0 in this method as well, so person rows
                                        // carry SubDirNo 0 and sit under the serial through DirNo
                                        // alone.
                                        this.accessQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,modifydate) values(" + initial + ",'" + EscapeSql(entryName) + "'," + subDirNo + ",'" + EscapeSql(entryText) + "','" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "')";
                                        DBModule.GetExecuteNonQuery(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false);
                                    }
                                }
                                // The second person goes through the same correction, country and
                                // duplicate steps with the *2 columns.
                                if (name2 != "")
                                {
                                    nRecords = 0;
                                    // As with the first person, only the version is appended,
                                    // because the serial is already the parent entry's name.
                                    entryName = name2 + "-" + table2.Rows[recordRow]["Version Number"].ToString();
                                    string correction2 = table2.Rows[recordRow]["Client Correction2"].ToString();
                                    switch (correction2)
                                    {
                                        case "Day Light":
                                            table2.Rows[recordRow]["Client Correction2"] = "D";
                                            break;

                                        case "Double Day":
                                            table2.Rows[recordRow]["Client Correction2"] = "T";
                                            break;

                                        case "Half Day":
                                            table2.Rows[recordRow]["Client Correction2"] = "H";
                                            break;

                                        case "Local Time":
                                            table2.Rows[recordRow]["Client Correction2"] = "L";
                                            break;

                                        case "Standard Time":
                                            table2.Rows[recordRow]["Client Correction2"] = "S";
                                            break;

                                        case "War Time":
                                            table2.Rows[recordRow]["Client Correction2"] = "W";
                                            break;

                                        default:
                                            table2.Rows[recordRow]["Client Correction2"] = "S";
                                            break;
                                    }
                                    if (table2.Rows[recordRow]["Client Birth Country2"].ToString() == "U.S.A.")
                                    {
                                        table2.Rows[recordRow]["Client Birth Country2"] = "United States";
                                    }
                                    else if (table2.Rows[recordRow]["Client Birth Country2"].ToString() == "U.K.")
                                    {
                                        table2.Rows[recordRow]["Client Birth Country2"] = "United Kingdom";
                                    }
                                    else if (table2.Rows[recordRow]["Client Birth Country2"].ToString() == "U.A.E.")
                                    {
                                        table2.Rows[recordRow]["Client Birth Country2"] = "United Arab Emirates";
                                    }
                                    countryCode = this.countryDb.CountryCode[this.countryDb.GetCountryIndexOnCountryName(table2.Rows[recordRow]["Client Birth Country2"].ToString())].ToString();
                                    entryText = table2.Rows[recordRow]["Client Sex2"].ToString() + "," + table2.Rows[recordRow]["Client DOB2"].ToString() + "," + table2.Rows[recordRow]["Client TOB2"].ToString() + "," + countryCode + "," + table2.Rows[recordRow]["Client Birth State2"].ToString() + "," + table2.Rows[recordRow]["Client Birth City2"].ToString() + "," + table2.Rows[recordRow]["Client Latitude2"].ToString() + "," + table2.Rows[recordRow]["Client Longitude2"].ToString() + "," + table2.Rows[recordRow]["Client Zone2"].ToString() + "," + table2.Rows[recordRow]["Client Correction2"].ToString() + ",";
                                    // The check uses the same scope as the first person: the
                                    // detail string, this serial's entry number, and SubDirNo 0.
                                    this.accessQuery = "select count(*) from LeoPalmData where SubDirDetail='" + EscapeSql(entryText) + "' and DirNo=" + initial + " and SubDirNo=" + subDirNo;
                                    nRecords = Convert.ToInt32(DBModule.GetExecuteScalar(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false));
                                    if (nRecords < 1)
                                    {
                                        this.accessQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,modifydate) values(" + initial + ",'" + EscapeSql(entryName) + "'," + subDirNo + ",'" + EscapeSql(entryText) + "','" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "')";
                                        DBModule.GetExecuteNonQuery(this.accessQuery, @"Data\" + this.CategoryTextBox.Text, false);
                                    }

                                }
                            }

                            // This updates the label once per serial. The bar value only changes
                            // after the whole category is done.
                            this.SetProgressValue(currentprogress);
                            this.ProgressLabel.Content = "Total Record- " + this.processedCount.ToString();
                        }
                    }
                    // The cast truncates. Example: 1 of 3 categories gives 33.33, which shows as
                    // 33, and 2 of 5 gives 40.
                    currentprogress = (int)(minprogress + (((double)(alpha + 1)) / ((double)maxprogress)) * (maxPermit - minprogress));

                    // When the value reaches 100 it is not set here; the call after the loop sets
                    // the bar to 100.
                    if (currentprogress < maxPermit)
                    {
                        this.SetProgressValue(currentprogress);
                        this.ProgressLabel.Content = "Total Record- " + this.processedCount.ToString();
                    }
                }
            }

            // Set to 100 outright, since the loop never reports the final value.
            this.SetProgressValue(maxPermit);
            // The label shows the final count, which includes categories, serials and source rows.
            this.ProgressLabel.Content = "Total Record- " + this.processedCount.ToString();
            // The connection is closed only after all categories and serials have been read.
            this.accessConnection.Close();
            MessageBox.Show("done");
            // The form ends in the same state as after the one-level import.
            this.abfy.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Puts the form back to its starting state: panels shown, input path cleared, file dialog
        /// limited to .mdb files, and default button captions restored.
        /// </summary>
        private void ResetForm(object sender, RoutedEventArgs e)
        {
            // abfy is made visible here too, the same state both import routines leave it in.
            this.abfy.Visibility = Visibility.Visible;
            this.OptionsPanel.Visibility = Visibility.Visible;
            // Clearing the path means a new source must be chosen before the next import can open
            // a connection.
            this.abfr.Text = "";
            // The filter string is a description and a pattern separated by "|", so the dialog
            // lists only .mdb files.
            this.importFileDialog.Filter = "db Files (*.mdb)|*.mdb";
            // This restores the default caption on abft.
            this.abft.Content = "OutPut File";
            // This restores the default caption on abfu.
            this.abfu.Content = "Input File";
        }
    }
}
