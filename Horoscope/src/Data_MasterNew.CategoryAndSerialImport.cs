/*
 * Imports client birth records from a Jet .mdb file into the LeoPalmData table, which is written
 * through DBModule using the path "Data\" plus ably.Text. Both import methods read the category
 * table, then read each category's own table over accessConnection, and store two kinds of rows:
 * folder rows, which hold a name and a SubDirNo, and detail rows, which hold a comma-joined birth
 * record under a folder number. ImportByCategory puts every client of a category straight under
 * that category's folder. ImportBySerialNumber puts a folder per serial number under the category
 * folder and the clients under that. Each run resets processedCount, rebuilds countryDb and opens
 * a new connection before any query, and closes the connection once the loop finishes. The two
 * click handlers only reset the source path text and the file filter.
 */
using DallaRa;
using Microsoft.Win32;
using System;
using System.Data;
using System.Globalization;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Data_MasterNew.xaml
    /// </summary>
    public partial class Data_MasterNew : System.Windows.Controls.UserControl
    {
        // Escapes a value for use inside a quoted SQL string literal
        private static string SqlText(string value)
        {
            // Doubling each single quote keeps the value inside a quoted literal: O'Neil becomes
            // O''Neil, so a WHERE clause on it matches the stored O'Neil. A null value gives an
            // empty string, so it compares against an empty field instead of throwing.
            return value == null ? "" : value.Replace("'", "''");
        }

        // Wraps a table name in brackets for use as an identifier; Access names cannot contain brackets
        private static string TableName(string name)
        {
            // A bracket in the name would close the bracketed identifier early, so such names are
            // refused before they reach a query. "Friends" becomes "[Friends]", while "a]b"
            // throws. Neither import catches the exception, so it ends the whole run at that
            // category.
            if (name == null || name.IndexOfAny(new[] { '[', ']' }) >= 0)
            {
                throw new ArgumentException("Invalid table name: " + name);
            }
            return "[" + name + "]";
        }

        // Imports the client records of every category table of the .mdb file
        private void ImportByCategory()
        {
            // Opening Connection
            processedCount = 0;
            // Resetting the counter here means the total shown covers only this run. The country
            // list is rebuilt each time before any row needs a country code.
            countryDb = new CityDB.Country(15026574);
            // The Data Source is whatever path abma.Text holds. An empty or missing path makes
            // Open throw before anything is written.
            accessConnectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + abma.Text + ";" + "Jet OLEDB:Database Password=DATABASE_PASSWORD";
            accessConnection = new OleDbConnection(accessConnectionString);
            accessConnection.Open();

            // tNo holds the current category's folder number. Every detail row of that category is
            // stored with it as DirNo.
            int tNo = 0;
            // subDirNo is never changed in this method, so every detail row it inserts gets
            // SubDirNo 0, and the duplicate checks below also filter on 0.
            int subDirNo = 0;
            // tNo3 receives the duplicate count for one client slot. It is reset before each
            // check.
            int tNo3 = 0;

            // The pattern removes either a brace group that starts with a backslash, up to the
            // first closing brace, or a backslash followed by text up to the next word boundary.
            // For example, "\b0 Ram." loses "\b0" and becomes " Ram.". The dot and space are
            // stripped by the Replace chain and Trim below, leaving "Ram".
            Regex test = new Regex(@"({\\)(.+?)(})|(\\)(.+?)(\b)");
            // Each row of the category table names one table of the same .mdb file. That table is
            // read for client rows further down.
            accessQuery = "select category from category";

            DataTable dt = new System.Data.DataTable();
            accessAdapter = new System.Data.OleDb.OleDbDataAdapter(accessQuery, accessConnection);
            accessAdapter.Fill(dt);
            var c0 = "";
            int oldval = 0;
            // Progress runs from oldval (0) to maxval (100), shared evenly across all categories,
            // whether or not they are skipped.
            int tot = dt.Rows.Count; int maxval = 100;
            int newvalue = 0;
            SetProgressValue(newvalue);
            abmg.Content = "Total Record- " + processedCount.ToString();
            // processedCount counts categories and client rows together, so the label shows work
            // done rather than the number of clients imported.
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                processedCount++;
                c0 = dt.Rows[j][0].ToString();
                // The Contains test is case-sensitive. A category whose name contains "Photo" gets
                // no folder, no rows and no progress step of its own.
                if (!c0.Contains("Photo"))
                {
                    // Top-level folders are rows with DirNo 0 and a name made of a backslash plus
                    // the category, for example "\Friends".
                    accessQuery = "select  count(*) from LeoPalmData where DirNo=0 and SubDirName='\\" + SqlText(c0) + "'";
                    // A count above zero means the folder already exists, and its SubDirNo is
                    // reused. A second run therefore adds to the same folder instead of creating
                    // another one.
                    if (Convert.ToInt32(DBModule.GetExecuteScalar(accessQuery,@"Data\"+ably.Text,false))>0)
                    {
                        accessQuery = "select SubDirNo  from LeoPalmData where DirNo=0 and SubDirName='\\" + SqlText(c0) + "'";
                        tNo = Convert.ToInt32(DBModule.GetExecuteScalar(accessQuery, @"Data\" + ably.Text, false));                      
                    }
                    else
                    {
                        // A new folder number is the largest SubDirNo in the whole table plus one.
                        // ifnull turns the null of an empty table into 0, so the first folder gets
                        // 1. With folders 1 to 5 present, the next one gets 6.
                        accessQuery = "select ifnull(Max(SubDirNo),0)  from LeoPalmData";
                        tNo = Convert.ToInt32(DBModule.GetExecuteScalar(accessQuery, @"Data\" + ably.Text, false))+1;
                        var cname = "\\" +c0;
                        // The timestamp is formatted with the invariant culture in day/month/year
                        // order, so the stored text has the same shape whatever the machine's
                        // regional settings are.
                        accessQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,modifydate) values(0,'" + SqlText(cname.ToString()) + "'," + tNo + ",'" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "')";
                        DBModule.GetExecuteNonQuery(accessQuery, @"Data\"+ ably.Text,false);
                    }
                    SetProgressValue(newvalue);
                    abmg.Content = "Total Record- " + processedCount.ToString();
                    // The name is validated before it is put into the query, so a bad category
                    // name throws here rather than producing broken SQL.
                    var table = TableName(c0);                    

                    // Rows come back in descending serial, then descending version order. Where
                    // two clients share the same birth detail, the one with the highest serial and
                    // version is inserted first, and the count check below skips the later ones.
                    accessQuery = "select [Serial Number], [Version Number],Model,[Client Name1],[Client Name2],[Client Sex1],[Client Sex2],[Client Dob1],[Client Dob2],[Client Tob1],[Client Tob2],[Client Birth City1],[Client Birth City2],[Client Birth District1],[Client Birth District2],[Client Birth State1],[Client Birth State2],[Client Birth Country1],[Client Birth Country2],[Client Latitude1],[Client Latitude2],[Client Longitude1],[Client Longitude2],[Client Zone1],[Client Zone2],[Client Correction1],[Client Correction2] from " + table + "  order by [Serial Number] desc,[Version Number] desc";

                    DataTable dt2 = new System.Data.DataTable();
                    accessAdapter = new System.Data.OleDb.OleDbDataAdapter(accessQuery, accessConnection);
                    accessAdapter.Fill(dt2);
                    // Each source row holds up to two clients, in columns ending in 1 and 2. The
                    // two slots are handled separately, with the same steps.
                    for (int i = 0; i < dt2.Rows.Count; i++)
                    {
                        processedCount++;
                        // Besides the regex, the chain removes font tags, braces, dots,
                        // apostrophes, backslashes and line breaks. "J. O'Rao" becomes "J ORao".
                        // Convert.ToString turns DBNull into an empty string, so a missing name
                        // ends up empty.
                        string row = test.Replace(Convert.ToString(dt2.Rows[i]["Client Name1"]), "").Replace("<Font.Transparent>", "").Replace("{", "").Replace("}", "").Replace(".", "").Replace("'", "").Replace("\r\n", "").Replace("\n", "").Replace("\\","").Trim();
                        string row2 = test.Replace(Convert.ToString(dt2.Rows[i]["Client Name2"]), "").Replace("<Font.Transparent>", "").Replace("{", "").Replace("}", "").Replace(".", "").Replace("'", "").Replace("\r\n", "").Replace("\n", "").Replace("\\","").Trim();                       

                        // A slot whose cleaned name is empty is skipped, even if its birth fields
                        // are filled.
                        if (row != "")
                        {
                            tNo3 = 0;
                            // The stored name joins the cleaned name, serial and version with
                            // hyphens. Name Ram, serial 12 and version 3 give "Ram-12-3".
                            var cname = row + "-" + dt2.Rows[i]["Serial Number"].ToString() + "-" + dt2.Rows[i]["Version Number"].ToString();
                            // Only these six labels are turned into letters. Any other text,
                            // including an empty or DBNull value, becomes "S". The change is made
                            // in dt2 in memory only, because nothing here writes dt2 back to the
                            // .mdb file.
                            switch (dt2.Rows[i]["Client Correction1"].ToString())
                            {
                                case "Day Light":
                                    dt2.Rows[i]["Client Correction1"] = "D";
                                    break;
                                case "Double Day":
                                    dt2.Rows[i]["Client Correction1"] = "T";
                                    break;
                                case "Half Day":
                                    dt2.Rows[i]["Client Correction1"] = "H";
                                    break;
                                case "Local Time":
                                    dt2.Rows[i]["Client Correction1"] = "L";
                                    break;
                                case "Standard Time":
                                    dt2.Rows[i]["Client Correction1"] = "S";
                                    break;
                                case "War Time":
                                    dt2.Rows[i]["Client Correction1"] = "W";
                                    break;
                                default:
                                    dt2.Rows[i]["Client Correction1"] = "S";
                                    break;
                            }
                            // The three dotted abbreviations are rewritten to full names before
                            // the country lookup below reads the column. Only these exact
                            // spellings change; "USA" without dots, for example, is passed on as
                            // it is.
                            if (dt2.Rows[i]["Client Birth Country1"].ToString() == "U.S.A.")
                            {
                                dt2.Rows[i]["Client Birth Country1"] = "United States";
                            }
                            else if (dt2.Rows[i]["Client Birth Country1"].ToString() == "U.K.")
                            {
                                dt2.Rows[i]["Client Birth Country1"] = "United Kingdom";
                            }
                            else if (dt2.Rows[i]["Client Birth Country1"].ToString() == "U.A.E.")
                            {
                                dt2.Rows[i]["Client Birth Country1"] = "United Arab Emirates";
                            }

                            // The country is stored as a code from countryDb, not as the name, so the
                            // detail string depends on the country list countryDb was built with.
                            var value = countryDb.CountryCode[countryDb.GetCountryIndexOnCountryName(dt2.Rows[i]["Client Birth Country1"].ToString())].ToString();
                            // The detail text is ten fields in fixed order, each followed by a
                            // comma, trailing comma included: sex, date, time, country code,
                            // state, city, latitude, longitude, zone, correction letter. The
                            // duplicate check compares this exact string, so any change to the
                            // field order or separators stops it from matching rows stored
                            // earlier.
                            var cval = dt2.Rows[i]["Client Sex1"].ToString() + "," + dt2.Rows[i]["Client DOB1"].ToString() + "," + dt2.Rows[i]["Client TOB1"].ToString() + "," + value + "," + dt2.Rows[i]["Client Birth State1"].ToString() + "," + dt2.Rows[i]["Client Birth City1"].ToString() + "," + dt2.Rows[i]["Client Latitude1"].ToString() + "," + dt2.Rows[i]["Client Longitude1"].ToString() + "," + dt2.Rows[i]["Client Zone1"].ToString() + "," + dt2.Rows[i]["Client Correction1"].ToString() + ",";

                            // A row counts as a duplicate when it has the same detail text in the
                            // same folder, whatever its name. Two differently named clients with
                            // identical birth data therefore end up as one row.
                            accessQuery = "select count(*) from LeoPalmData where SubDirDetail='" + SqlText(cval) + "' and DirNo=" + tNo + " and SubDirNo=" + subDirNo;
                            tNo3 = Convert.ToInt32(DBModule.GetExecuteScalar(accessQuery, @"Data\" + ably.Text, false));
                            // The insert runs only when no matching row exists, which lets the
                            // import be re-run without piling up copies.
                            if (tNo3 < 1)
                            {
                                // The detail row is stored under the category folder (DirNo =
                                // tNo), with the display name and SubDirNo 0.
                                accessQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,modifydate) values(" + tNo + ",'" + SqlText(cname) + "'," + subDirNo + ",'" + SqlText(cval) + "','" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "')";
                                DBModule.GetExecuteNonQuery(accessQuery, @"Data\" + ably.Text, false);
                            }
                        }
                        // Second slot of the same source row. It follows the same steps on the
                        // columns ending in 2. If both slots hold the same birth detail, only the
                        // first one is inserted.
                        if (row2 != "")
                        {
                            tNo3 = 0;
                            var cname = row2 + "-" + dt2.Rows[i]["Serial Number"].ToString() + "-" + dt2.Rows[i]["Version Number"].ToString();
                            switch (dt2.Rows[i]["Client Correction2"].ToString())
                            {
                                case "Day Light":
                                    dt2.Rows[i]["Client Correction2"] = "D";
                                    break;
                                case "Double Day":
                                    dt2.Rows[i]["Client Correction2"] = "T";
                                    break;
                                case "Half Day":
                                    dt2.Rows[i]["Client Correction2"] = "H";
                                    break;
                                case "Local Time":
                                    dt2.Rows[i]["Client Correction2"] = "L";
                                    break;
                                case "Standard Time":
                                    dt2.Rows[i]["Client Correction2"] = "S";
                                    break;
                                case "War Time":
                                    dt2.Rows[i]["Client Correction2"] = "W";
                                    break;
                                default:
                                    dt2.Rows[i]["Client Correction2"] = "S";
                                    break;
                            }
                            if (dt2.Rows[i]["Client Birth Country2"].ToString() == "U.S.A.")
                            {
                                dt2.Rows[i]["Client Birth Country2"] = "United States";
                            }
                            else if (dt2.Rows[i]["Client Birth Country2"].ToString() == "U.K.")
                            {
                                dt2.Rows[i]["Client Birth Country2"] = "United Kingdom";
                            }
                            else if (dt2.Rows[i]["Client Birth Country2"].ToString() == "U.A.E.")
                            {
                                dt2.Rows[i]["Client Birth Country2"] = "United Arab Emirates";
                            }

                            // The country code again depends on the rewritten name in the column,
                            // so the rewrite above must stay before this lookup.
                            var value = countryDb.CountryCode[countryDb.GetCountryIndexOnCountryName(dt2.Rows[i]["Client Birth Country2"].ToString())].ToString();
                            var cval = dt2.Rows[i]["Client Sex2"].ToString() + "," + dt2.Rows[i]["Client DOB2"].ToString() + "," + dt2.Rows[i]["Client TOB2"].ToString() + "," + value + "," + dt2.Rows[i]["Client Birth State2"].ToString() + "," + dt2.Rows[i]["Client Birth City2"].ToString() + "," + dt2.Rows[i]["Client Latitude2"].ToString() + "," + dt2.Rows[i]["Client Longitude2"].ToString() + "," + dt2.Rows[i]["Client Zone2"].ToString() + "," + dt2.Rows[i]["Client Correction2"].ToString() + ",";
                            accessQuery = "select count(*) from LeoPalmData where SubDirDetail='" + SqlText(cval) + "' and DirNo=" + tNo + " and SubDirNo=" + subDirNo;
                            tNo3 = Convert.ToInt32(DBModule.GetExecuteScalar(accessQuery, @"Data\" + ably.Text, false));
                            if (tNo3 < 1)
                            {
                                accessQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,modifydate) values(" + tNo + ",'" + SqlText(cname) + "'," + subDirNo + ",'" + SqlText(cval) + "','" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "')";
                                DBModule.GetExecuteNonQuery(accessQuery, @"Data\" + ably.Text, false);
                            }
                        }
                        // Inside a category only the count label changes. The progress value is
                        // the same one set after the previous category.
                        SetProgressValue(newvalue);                        
                        abmg.Content = "Total Record- " + processedCount.ToString();
                    }
                    // The position is the share of categories finished. With 4 categories, j = 0
                    // gives 25, j = 1 gives 50 and j = 3 gives 100. With 3 categories, j = 0 gives
                    // 33 after the int cast drops the fraction.
                    newvalue = (int)(oldval + (((j + 1) / (double)tot) * (maxval - oldval)));
                    // A value that reaches maxval is not shown here. The final update after the
                    // loop shows it.
                    if (newvalue < maxval)
                    {
                        SetProgressValue(newvalue);                        
                        abmg.Content = "Total Record- " + processedCount.ToString();
                    }
                }
            }
            // newvalue is whatever the last non-Photo category set. If the last category is a
            // Photo one, the bar keeps the value from the category before it.
            SetProgressValue(newvalue);            
            abmg.Content = "Total Record- " + processedCount.ToString();
            accessConnection.Close();
            // The message box blocks until it is dismissed. The Stop button is shown only after
            // that.
            MessageBox.Show("done");
            ButtonStop.Visibility = Visibility.Visible;
        }

        // Imports the client records of every category, grouped by serial number
        private void ImportBySerialNumber()
        {
            // The setup matches ImportByCategory: a fresh counter, a rebuilt country list and a
            // new connection to the path in abma.Text.
            processedCount = 0;
            countryDb = new CityDB.Country(15026574);
            accessConnectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + abma.Text + ";" + "Jet OLEDB:Database Password=DATABASE_PASSWORD";
            accessConnection = new OleDbConnection(accessConnectionString);
            accessConnection.Open();

            // tNo1 is the category folder number and tNo is the current serial folder number.
            // Detail rows are stored under tNo, which is the serial folder.
            int tNo = 0; int tNo1 = 0;            
            var cname2 = "";
           int tNo3 = 0;
            // subDirNo stays 0 in this method too, so detail rows and their duplicate checks use
            // SubDirNo 0.
            int subDirNo = 0;
            var row = "";
            Regex test = new Regex(@"({\\)(.+?)(})|(\\)(.+?)(\b)");
            accessQuery = "select category from category";

            DataTable dt = new System.Data.DataTable();
            accessAdapter = new System.Data.OleDb.OleDbDataAdapter(accessQuery, accessConnection);
            accessAdapter.Fill(dt);
            var c0 = "";
            int oldval = 0; int tot = dt.Rows.Count; int finalval = 100;
            int newvalue = 0;
            SetProgressValue(newvalue);
            abmg.Content = "Total Record- " + processedCount.ToString();
            // processedCount here counts categories, serial numbers and client rows together.
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                c0 = "";
                processedCount++;
                c0 = dt.Rows[j][0].ToString();
                if (!c0.Contains("Photo"))
                {
                    // The category folder is found or created exactly as in ImportByCategory. Its
                    // number is kept in tNo1 so that it can be the parent of the serial folders.
                    accessQuery = "select  count(*) from LeoPalmData where DirNo=0 and SubDirName='\\" + SqlText(c0) + "'";
                    if (Convert.ToInt32(DBModule.GetExecuteScalar(accessQuery, @"Data\" + ably.Text, false)) > 0)
                    {
                        accessQuery = "select SubDirNo  from LeoPalmData where DirNo=0 and SubDirName='\\" + SqlText(c0) + "'";
                        tNo1 = Convert.ToInt32(DBModule.GetExecuteScalar(accessQuery, @"Data\" + ably.Text, false));
                    }
                    else
                    {
                        accessQuery = "select ifnull(Max(SubDirNo),0)  from LeoPalmData";
                        tNo1 = Convert.ToInt32(DBModule.GetExecuteScalar(accessQuery, @"Data\" + ably.Text, false)) + 1;
                        var cname = "\\" + c0;
                        accessQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,modifydate) values(0,'" + SqlText(cname.ToString()) + "'," + tNo1 + ",'" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "')";
                        DBModule.GetExecuteNonQuery(accessQuery, @"Data\" + ably.Text,false);
                    }

                    // Each serial number appears once, however many versions it has. Rows with
                    // serial 12 at versions 1 and 2, plus one row with serial 15, give two
                    // entries: 12 and 15.
                    accessQuery = "select distinct [Serial Number] from " + TableName(c0);

                    DataTable dt1 = new System.Data.DataTable();
                    accessAdapter = new System.Data.OleDb.OleDbDataAdapter(accessQuery, accessConnection);
                    accessAdapter.Fill(dt1);
                    cname2 = "";
                    SetProgressValue(newvalue);
                    abmg.Content = "Total Record- " + processedCount.ToString();
                    for (int k = 0; k < dt1.Rows.Count; k++)
                    {
                        processedCount++;
                        // cname2 holds the serial number while its folder is found or made and its
                        // rows are read. Inside the row loop it is then reused for the client
                        // display name.
                        cname2 = dt1.Rows[k][0].ToString();
                        // A serial number containing "Photo" is skipped, with the same
                        // case-sensitive test used for categories.
                        if (!cname2.Contains("Photo"))
                        {
                            // The lookup is limited to the current category's folder. The same
                            // serial number under two categories therefore gets two separate
                            // folders.
                            accessQuery = "select  count(*) from LeoPalmData where  SubDirName='\\" + SqlText(cname2) + "' and DirNo=" + tNo1;
                            if (Convert.ToInt32(DBModule.GetExecuteScalar(accessQuery, @"Data\" + ably.Text, false)) > 0)
                            {
                                accessQuery = "select SubDirNo  from LeoPalmData where  SubDirName='\\" + SqlText(cname2) + "' and DirNo=" + tNo1 + "";
                                tNo = Convert.ToInt32(DBModule.GetExecuteScalar(accessQuery, @"Data\" + ably.Text,false));
                            }
                            else
                            {
                                // Serial folders take their numbers from the same table-wide
                                // maximum as category folders, so both kinds share one numbering.
                                // With folders 1 to 7 present, the next serial folder is 8.
                                accessQuery = "select ifnull(Max(SubDirNo),0)  from LeoPalmData";
                                tNo = Convert.ToInt32(DBModule.GetExecuteScalar(accessQuery, @"Data\" + ably.Text, false)) + 1;
                                var cname = "\\" + cname2;
                                // The new serial folder is stored with the category's folder
                                // number as its DirNo, which places it under that category.
                                accessQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,modifydate) values(" + tNo1 + ",'" + SqlText(cname.ToString()) + "'," + tNo + ",'" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "')";
                                DBModule.GetExecuteNonQuery(accessQuery, @"Data\" + ably.Text, false);
                            }
                            // Only the versions of this serial are read, compared as quoted text.
                            // They are again in descending version order, so the newest version of
                            // a duplicated detail is the one inserted.
                            accessQuery = "select [Serial Number], [Version Number],Model,[Client Name1],[Client Name2],[Client Sex1],[Client Sex2],[Client Dob1],[Client Dob2],[Client Tob1],[Client Tob2],[Client Birth City1],[Client Birth City2],[Client Birth District1],[Client Birth District2],[Client Birth State1],[Client Birth State2],[Client Birth Country1],[Client Birth Country2],[Client Latitude1],[Client Latitude2],[Client Longitude1],[Client Longitude2],[Client Zone1],[Client Zone2],[Client Correction1],[Client Correction2] from " + TableName(c0) + " where [serial number]= '" + SqlText(cname2) + "'  order by [Serial Number] desc,[Version Number] desc";

                            DataTable dt2 = new System.Data.DataTable();
                            accessAdapter = new System.Data.OleDb.OleDbDataAdapter(accessQuery, accessConnection);
                            accessAdapter.Fill(dt2);
                            for (int i = 0; i < dt2.Rows.Count; i++)
                            {
                                processedCount++;

                                // The name cleanup is the same as in ImportByCategory. "\b0 Ram."
                                // becomes "Ram".
                                row = test.Replace(Convert.ToString(dt2.Rows[i]["Client Name1"]), "").Replace("<Font.Transparent>", "").Replace("{", "").Replace("}", "").Replace(".", "").Replace("'", "").Replace("\r\n", "").Replace("\n", "").Replace("\\","").Trim();
                                var row2 = test.Replace(Convert.ToString(dt2.Rows[i]["Client Name2"]), "").Replace("<Font.Transparent>", "").Replace("{", "").Replace("}", "").Replace(".", "").Replace("'", "").Replace("\r\n", "").Replace("\n", "").Replace("\\","").Trim();
                                                          
                                if (row != "")
                                {
                                    tNo3 = 0;
                                    // The name leaves out the serial, which the folder already
                                    // carries. Name Ram at version 3 gives "Ram-3".
                                    cname2 = row + "-" + dt2.Rows[i]["Version Number"].ToString();
                                    switch (dt2.Rows[i]["Client Correction1"].ToString())
                                    {
                                        case "Day Light":
                                            dt2.Rows[i]["Client Correction1"] = "D";
                                            break;
                                        case "Double Day":
                                            dt2.Rows[i]["Client Correction1"] = "T";
                                            break;
                                        case "Half Day":
                                            dt2.Rows[i]["Client Correction1"] = "H";
                                            break;
                                        case "Local Time":
                                            dt2.Rows[i]["Client Correction1"] = "L";
                                            break;
                                        case "Standard Time":
                                            dt2.Rows[i]["Client Correction1"] = "S";
                                            break;
                                        case "War Time":
                                            dt2.Rows[i]["Client Correction1"] = "W";
                                            break;
                                        default:
                                            dt2.Rows[i]["Client Correction1"] = "S";
                                            break;
                                    }
                                    if (dt2.Rows[i]["Client Birth Country1"].ToString() == "U.S.A.")
                                    {
                                        dt2.Rows[i]["Client Birth Country1"] = "United States";
                                    }
                                    else if (dt2.Rows[i]["Client Birth Country1"].ToString() == "U.K.")
                                    {
                                        dt2.Rows[i]["Client Birth Country1"] = "United Kingdom";
                                    }
                                    else if (dt2.Rows[i]["Client Birth Country1"].ToString() == "U.A.E.")
                                    {
                                        dt2.Rows[i]["Client Birth Country1"] = "United Arab Emirates";
                                    }

                                    var value = countryDb.CountryCode[countryDb.GetCountryIndexOnCountryName(dt2.Rows[i]["Client Birth Country1"].ToString())].ToString();
                                    var cval = dt2.Rows[i]["Client Sex1"].ToString() + "," + dt2.Rows[i]["Client DOB1"].ToString() + "," + dt2.Rows[i]["Client TOB1"].ToString() + "," + value + "," + dt2.Rows[i]["Client Birth State1"].ToString() + "," + dt2.Rows[i]["Client Birth City1"].ToString() + "," + dt2.Rows[i]["Client Latitude1"].ToString() + "," + dt2.Rows[i]["Client Longitude1"].ToString() + "," + dt2.Rows[i]["Client Zone1"].ToString() + "," + dt2.Rows[i]["Client Correction1"].ToString() + ",";
                                    // Duplicates are checked only within the current serial
                                    // folder. The same birth detail under two different serials is
                                    // inserted once in each.
                                    accessQuery = "select count(*) from LeoPalmData where SubDirDetail='" + SqlText(cval) + "' and DirNo=" + tNo + " and SubDirNo=" + subDirNo;
                                    tNo3 = Convert.ToInt32(DBModule.GetExecuteScalar(accessQuery, @"Data\" + ably.Text,false));
                                    if (tNo3 < 1)
                                    {
                                        accessQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,modifydate) values(" + tNo + ",'" + SqlText(cname2) + "'," + subDirNo + ",'" + SqlText(cval) + "','" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "')";
                                        DBModule.GetExecuteNonQuery(accessQuery, @"Data\" + ably.Text, false);
                                    }
                                   
                                }
                                // Second slot of the same row, using the columns ending in 2 and
                                // the same folder tNo.
                                if (row2 != "")
                                {
                                    tNo3 = 0;
                                    cname2 = row2 + "-" + dt2.Rows[i]["Version Number"].ToString();
                                    switch (dt2.Rows[i]["Client Correction2"].ToString())
                                    {
                                        case "Day Light":
                                            dt2.Rows[i]["Client Correction2"] = "D";
                                            break;
                                        case "Double Day":
                                            dt2.Rows[i]["Client Correction2"] = "T";
                                            break;
                                        case "Half Day":
                                            dt2.Rows[i]["Client Correction2"] = "H";
                                            break;
                                        case "Local Time":
                                            dt2.Rows[i]["Client Correction2"] = "L";
                                            break;
                                        case "Standard Time":
                                            dt2.Rows[i]["Client Correction2"] = "S";
                                            break;
                                        case "War Time":
                                            dt2.Rows[i]["Client Correction2"] = "W";
                                            break;
                                        default:
                                            dt2.Rows[i]["Client Correction2"] = "S";
                                            break;
                                    }
                                    if (dt2.Rows[i]["Client Birth Country2"].ToString() == "U.S.A.")
                                    {
                                        dt2.Rows[i]["Client Birth Country2"] = "United States";
                                    }
                                    else if (dt2.Rows[i]["Client Birth Country2"].ToString() == "U.K.")
                                    {
                                        dt2.Rows[i]["Client Birth Country2"] = "United Kingdom";
                                    }
                                    else if (dt2.Rows[i]["Client Birth Country2"].ToString() == "U.A.E.")
                                    {
                                        dt2.Rows[i]["Client Birth Country2"] = "United Arab Emirates";
                                    }

                                    var value = countryDb.CountryCode[countryDb.GetCountryIndexOnCountryName(dt2.Rows[i]["Client Birth Country2"].ToString())].ToString();
                                    var cval = dt2.Rows[i]["Client Sex2"].ToString() + "," + dt2.Rows[i]["Client DOB2"].ToString() + "," + dt2.Rows[i]["Client TOB2"].ToString() + "," + value + "," + dt2.Rows[i]["Client Birth State2"].ToString() + "," + dt2.Rows[i]["Client Birth City2"].ToString() + "," + dt2.Rows[i]["Client Latitude2"].ToString() + "," + dt2.Rows[i]["Client Longitude2"].ToString() + "," + dt2.Rows[i]["Client Zone2"].ToString() + "," + dt2.Rows[i]["Client Correction2"].ToString() + ",";
                                    accessQuery = "select count(*) from LeoPalmData where SubDirDetail='" + SqlText(cval) + "' and DirNo=" + tNo + " and SubDirNo=" + subDirNo;
                                    tNo3 = Convert.ToInt32(DBModule.GetExecuteScalar(accessQuery, @"Data\" + ably.Text, false));
                                    if (tNo3 < 1)
                                    {
                                        accessQuery = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,modifydate) values(" + tNo + ",'" + SqlText(cname2) + "'," + subDirNo + ",'" + SqlText(cval) + "','" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "')";
                                        DBModule.GetExecuteNonQuery(accessQuery, @"Data\" + ably.Text, false);
                                    }
                                }
                              
                            }                            
                            // The progress value is still the one from the previous category; only
                            // the count label moves per serial.
                            SetProgressValue(newvalue);
                            abmg.Content = "Total Record- " + processedCount.ToString();
                        }
                    }                    
                    // The formula is the same as in ImportByCategory: with 4 categories, finishing
                    // the second one gives 50.
                    newvalue = (int)(oldval + ((j + 1) / (double)tot) * (finalval - oldval));
                    if (newvalue < finalval)
                    {
                        SetProgressValue(newvalue);
                        abmg.Content = "Total Record- " + processedCount.ToString();
                    }
                }
            }
            // Unlike newvalue, finalval is always 100, so the bar ends full even when the last
            // category is skipped.
            SetProgressValue(finalval);
            abmg.Content = "Total Record- " + processedCount.ToString();
            accessConnection.Close();
            MessageBox.Show("done");
            ButtonStop.Visibility = Visibility.Visible;
        }

        //Events
        private void OnInputFileClick(object sender, RoutedEventArgs e)
        {
            // The handler only prepares the form: it clears the source path, restricts the file
            // filter to .mdb files and sets the labels. No dialog is opened here.
            ButtonStop.Visibility = Visibility.Visible;
            ablv.Visibility = Visibility.Visible;
            abma.Text = "";
            fileDialog.Filter = "db Files (*.mdb)|*.mdb";
            DetailLabelOne.Content = "OutPut File";
            abmd.Content = "Input File";

        }

        /// <summary>
        /// This handler makes the same changes as OnInputFileClick, labels included, so both
        /// buttons leave the form in the same state.
        /// </summary>
        private void OnOutputFileClick(object sender, RoutedEventArgs e)
        {
            ButtonStop.Visibility = Visibility.Visible;
            ablv.Visibility = Visibility.Visible;
            abma.Text = "";
            fileDialog.Filter = "db Files (*.mdb)|*.mdb";
            DetailLabelOne.Content = "OutPut File";
            abmd.Content = "Input File";
        }
    }
}
