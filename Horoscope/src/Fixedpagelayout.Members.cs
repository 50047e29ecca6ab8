/*
 * Copies data between in-memory tables and the database selected in
 * masterControl.cmbDataBaseNames. It supports three operations: importing a loaded source table by
 * updating or inserting each of its rows, dropping a table or rebuilding it without one column,
 * and copying a table and its _Header companion under a new name. Each operation reads column
 * names and types from schema rows in dtTablesSchema. Each builds SQL text with @p0, @p1 …
 * placeholders whose order matches the parameter arrays passed to DBModule. Table bookkeeping in
 * PredictionTableGroup lives in the LeoMaster database, in a column named after the selected
 * database name minus its first three characters. The fields query, q1 and dtTablesSchema are
 * shared with other members of the class and are overwritten here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using DallaRa;
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO;
using System.Diagnostics;
using System.Windows.Xps.Packaging;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Windows.Threading;

using System.Windows.Xps;
using System.Printing;
using System.Globalization;

namespace Horoscope
{
    public sealed partial class Fixedpagelayout : Window
    {
       /// <summary>
       /// Turns a cell value into a literal for a SQL WHERE clause. Numeric-looking text is
       /// returned bare, and anything else is wrapped in single quotes. For example, 12.5 gives
       /// 12.5, while O'Neil gives 'O''Neil'.
       /// </summary>
       private static string ToFilterLiteral(object value)
       {
           // A null reference yields an empty string here, and so does DBNull, so both end up as
           // the quoted empty literal ''.
           string text = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
           decimal number;
           // Only a leading sign and a decimal point are accepted. So "-3.5" stays bare, while
           // "1,000", "1e5" or " 7" with a space fail to parse and get quoted.
           if (decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
               return text;
           // Doubling each embedded quote keeps the value inside one SQL string literal.
           return "'" + text.Replace("'", "''") + "'";
       }

       /// <summary>
       /// Pushes every row of SourceTable into table TableName in the selected database. Each row
       /// is matched against existing rows on all non-blob/text columns. A match updates only the
       /// row's blob/text columns; no match inserts the whole row. One ProgressDialog2 serves as
       /// confirmation prompt, per-row question and progress window. At the end the method reports
       /// how many rows were updated and how many were inserted.
       /// </summary>
       public void ImportRecords()
       {
           // flag2 0 means each matching row is asked about, and 1 (set by Abort) means later
           // matches are updated without asking. breakFlag records a Cancel. value counts inserts
           // and value1 counts updates.
           int flag2=0;
           int breakFlag=0;
           int value = 0;
           int value1 = 0;
           string strFilter;
           string strSql;
           // This dialog instance is reused for the whole run. Its panels and buttons are toggled
           // before each ShowDialog or Show.
           ProgressDialog2 prg = new ProgressDialog2();
           prg.groupBox.Visible = false;
           prg.buttonPanel.Visible = true;
           prg.SetLayoutMode(0);
           prg.ShowYesNoButtons();
           prg.Text = "Question";
           prg.messageLabel.Text = "Do you want to insert this file's data to database?";
          
           // Declining the first question ends the method with nothing written.
           if (prg.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
           {
               byte[] xBuffer = null;
               // Schema rows for the target table. Their order fixes both the filter columns and
               // the @p numbering of inserts.
               DataRow[] dr = dtTablesSchema.Select("TABLE_NAME='" + TableName + "'");
               try
               {
                   prg.progressBar.Minimum = 0;
                   prg.progressBar.Maximum = SourceTable.Rows.Count;
                   prg.progressBar.Value = 0;
                   for (int i = 0; i < SourceTable.Rows.Count; i++)
                   {
                       strFilter = "";
                       string hName="";
                       DataTable dt = new DataTable();

                       // Splits columns by type. Types not starting with blob or text become
                       // equality conditions in the WHERE filter. Blob and text columns form the
                       // select list, and those are the columns an update rewrites.
                       for (int itt = 0; itt < dr.Length; itt++)
                       {
                           if (!dr[itt]["DATA_TYPE"].ToString().ToLower().StartsWith("blob") && !dr[itt]["DATA_TYPE"].ToString().ToLower().StartsWith("text"))
                           {
                               // With key columns Id=5 and Sign=Leo, the filter grows to " [Id]=5
                               // and [Sign]='Leo' and". Trimming three characters then leaves "
                               // [Id]=5 and [Sign]='Leo' " with a trailing space.
                               strFilter = strFilter + " [" + dr[itt]["COLUMN_NAME"].ToString() + "]=" + ToFilterLiteral(SourceTable.Rows[i][dr[itt]["COLUMN_NAME"].ToString()]) + " and";
                           }
                           if (dr[itt]["DATA_TYPE"].ToString().ToLower().StartsWith("blob") || dr[itt]["DATA_TYPE"].ToString().ToLower().StartsWith("text"))
                           {
                               hName = hName + dr[itt]["COLUMN_NAME"].ToString() + ",";
                           }
                       }
                       // The trim assumes at least one key column was appended, so the string ends
                       // in " and".
                       strFilter = strFilter.Substring(0, strFilter.Length - 3);
                       // Trims the trailing comma. With no blob/text columns, * is selected,
                       // because only the row count matters for the existence test.
                       hName = hName.Length > 0 ? hName.Substring(0, hName.Length - 1) : "*";
                       strSql = "Select " + hName + " from " + TableName + " where " + strFilter;
                       dt = DBModule.GetDataTable(strSql, masterControl.cmbDataBaseNames.SelectedItem.ToString(), true);

                       // Any row matching all key columns counts as existing. Otherwise the row is
                       // inserted in the else branch below.
                       if (dt.Rows.Count > 0)
                       {
                           // Only reached while no Abort has been chosen. Each existing row is
                           // then asked about separately and shows its filter in the message.
                           if (flag2 == 0)
                           {
                               prg.Text = "Updating Records..";
                               prg.messageLabel.Text = strFilter + " value is going to update..";
                               prg.groupBox.Visible = true;
                               prg.SetLayoutMode(0);
                               prg.ShowAllButtons();
                               prg.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                               // The dialog may still be visible from an earlier modeless Show
                               // after an insert. ShowDialog on a visible WinForms form throws, so
                               // it is hidden first.
                               prg.Hide();
                               System.Windows.Forms.DialogResult rs = prg.ShowDialog();
                               // Yes updates this row only. flag2 stays 0, so the next matching
                               // row prompts again. A No result falls through every branch and
                               // leaves the row untouched.
                               if (rs == System.Windows.Forms.DialogResult.Yes)
                               {
                                   // Called before each header lookup. The Encoding row is then
                                   // read from GlobalFunction.dtHeaderTable, which has one column
                                   // per data column naming its storage mode.
                                   GlobalFunction.GetConnectionForTable(TableName, masterControl.cmbDataBaseNames.SelectedItem.ToString().Substring(3));
                                   DataRow[] drEnc = GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");
                                   for (int it = 0; it < dr.Length; it++)
                                   {
                                       string colName = dr[it]["COLUMN_NAME"].ToString();
                                       byte EncStat = 0;
                                       q1 = (SourceTable.Rows[i][colName]).ToString();

                                       // Only columns whose type is exactly blob or text are
                                       // rewritten. The key columns are left as the filter matched
                                       // them.
                                       if (dr[it]["DATA_TYPE"].ToString().ToLower() == "blob" || dr[it]["DATA_TYPE"].ToString().ToLower() == "text")
                                       {
                                           // PredictionUpdateQueryStr is shared static state. It
                                           // must be set before UpdatePrediction runs, since that
                                           // call receives only the value and the mode, with @p1
                                           // as the placeholder.
                                           GlobalFunction.PredictionUpdateQueryStr = ("Update [" + TableName + "] set [" + colName + "]=@p1 where " + strFilter);
                                           // Maps the header text to a mode number. Encoded gives
                                           // 1, Encoding+Compression gives 2, and anything else
                                           // gives 0 for plain storage.
                                           if (drEnc[0][colName].ToString() == "Encoded")
                                               EncStat = 1;
                                           else if (drEnc[0][colName].ToString() == "Encoding+Compression")
                                               EncStat = 2;
                                           else
                                               EncStat = 0;
                                           GlobalFunction.UpdatePrediction(q1, EncStat);
                                       }
                                   }
                                   value1 += 1;
                               }
                               else if (rs == System.Windows.Forms.DialogResult.Abort)
                               {
                                   // Abort means update this row and every later match without
                                   // asking. The dialog then switches to a modeless progress
                                   // window.
                                   flag2 = 1;
                                   GlobalFunction.GetConnectionForTable(TableName, masterControl.cmbDataBaseNames.SelectedItem.ToString().Substring(3));
                                   DataRow[] drEnc = GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");
                                   for (int it = 0; it < dr.Length; it++)
                                   {
                                       string colName = dr[it]["COLUMN_NAME"].ToString();
                                       byte EncStat = 0;
                                       q1 = (SourceTable.Rows[i][colName]).ToString();
                                       if (dr[it]["DATA_TYPE"].ToString().ToLower() == "blob" || dr[it]["DATA_TYPE"].ToString().ToLower() == "text")
                                       {
                                           GlobalFunction.PredictionUpdateQueryStr = ("Update [" + TableName + "] set [" + colName + "]=@p1 where " + strFilter);
                                           if (drEnc[0][colName].ToString() == "Encoded")
                                               EncStat = 1;
                                           else if (drEnc[0][colName].ToString() == "Encoding+Compression")
                                               EncStat = 2;
                                           else
                                               EncStat = 0;
                                           GlobalFunction.UpdatePrediction(q1, EncStat);
                                       }
                                   }
                                   value1 += 1;
                                   prg.Text = "Process may take few seconds...";
                                   prg.buttonPanel.Visible = false;
                                   prg.groupBox.Visible = true;
                                   prg.SetLayoutMode(0);
                                   prg.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                                   prg.Show();
                               }
                               else if (rs == System.Windows.Forms.DialogResult.Cancel)
                               {
                                   // Cancel leaves the row loop at once. Rows already written stay
                                   // written, and the partial counts are reported as cancelled.
                                   breakFlag = 1;
                                   break;
                               }
                           }
                           else
                           {
                               // Reached after an earlier Abort. It performs the same
                               // column-by-column update as the Yes branch, without showing the
                               // dialog.
                               if (flag2 == 1)
                               {
                                   GlobalFunction.GetConnectionForTable(TableName,
                                                                        masterControl.cmbDataBaseNames.SelectedItem.ToString()
                                                                            .Substring(3));
                                   DataRow[] drEnc = GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");
                                   for (int it = 0; it < dr.Length; it++)
                                   {

                                       var colName = dr[it]["COLUMN_NAME"].ToString();
                                       byte EncStat = 0;
                                       q1 = (SourceTable.Rows[i][colName]).ToString();
                                       if (dr[it]["DATA_TYPE"].ToString().ToLower() == "blob" ||
                                           dr[it]["DATA_TYPE"].ToString().ToLower() == "text")
                                       {
                                           GlobalFunction.PredictionUpdateQueryStr = ("Update [" + TableName + "] set [" + colName + "]=@p1 where " + strFilter);
                                           if (drEnc[0][colName].ToString() == "Encoded")
                                               EncStat = 1;
                                           else if (drEnc[0][colName].ToString() == "Encoding+Compression")
                                               EncStat = 2;
                                           else
                                               EncStat = 0;
                                           GlobalFunction.UpdatePrediction(q1, EncStat);
                                       }
                                   }
                                   value1 += 1;
                               }
                           }
                       }
                       else
                       {
                           // Builds the insert over every schema column in schema order. For
                           // columns Id, Sign, Text the result is insert into
                           // [T]([Id],[Sign],[Text]) values(@p0,@p1,@p2).
                           GlobalFunction.PredictionUpdateQueryStr = "insert into [" + TableName + "](";
                           for (int it = 0; it < dr.Length; it++)
                           {
                               GlobalFunction.PredictionUpdateQueryStr = GlobalFunction.PredictionUpdateQueryStr + "[" + dr[it]["COLUMN_NAME"].ToString() + "],";
                           }
                           // The Substring calls strip the trailing comma that each loop leaves
                           // behind.
                           GlobalFunction.PredictionUpdateQueryStr = GlobalFunction.PredictionUpdateQueryStr.Substring(0, GlobalFunction.PredictionUpdateQueryStr.Length - 1) + ") values(";
                           for (int it = 0; it < dr.Length; it++)
                           {
                               GlobalFunction.PredictionUpdateQueryStr = GlobalFunction.PredictionUpdateQueryStr + "@p" + it.ToString() + ",";
                           }
                           GlobalFunction.PredictionUpdateQueryStr = GlobalFunction.PredictionUpdateQueryStr.Substring(0, GlobalFunction.PredictionUpdateQueryStr.Length - 1) + ")";
                           GlobalFunction.GetConnectionForTable(TableName, masterControl.cmbDataBaseNames.SelectedItem.ToString().Substring(3));
                           DataRow[] drEnc = GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");
                           // strParam and param are indexed alike. So @pN is bound to the value of
                           // the Nth schema column.
                           string[] strParam = new string[dr.Length];
                           object[] param = new object[dr.Length];
                           string strName = "";
                           for (int it = 0; it < dr.Length; it++)
                           {
                               strName = "@p" + it.ToString();

                               strParam[it] = strName;
                               q1 = (SourceTable.Rows[i][dr[it]["COLUMN_NAME"].ToString()]).ToString();

                               // Blob columns are converted to bytes according to the Encoding
                               // header. Text and every other type pass the source cell as it is.
                               if (dr[it]["DATA_TYPE"].ToString().ToLower() == "blob")
                               {
                                   if (drEnc[0][dr[it]["COLUMN_NAME"].ToString()].ToString() == "Encoded")
                                       xBuffer = DBModule.GetEncodedBytes(q1);
                                   else if (drEnc[0][dr[it]["COLUMN_NAME"].ToString()].ToString() == "Encoding+Compression")
                                       xBuffer = DBModule.GetCompressedBytes(q1);
                                   else
                                   {
                                       // Plain storage takes one byte per character from its Asc
                                       // code, narrowed to a byte; "AB" becomes {65, 66}.
                                       xBuffer = new byte[q1.Length];
                                       for (int count = 0; count < q1.Length; count++)
                                       {
                                           xBuffer[count] = (byte)Microsoft.VisualBasic.Strings.Asc(q1.Substring(count, 1));
                                       }
                                   }
                                   param[it] = xBuffer;
                               }
                               else
                               {
                                   param[it] = (SourceTable.Rows[i][dr[it]["COLUMN_NAME"].ToString()]);
                               }
                           }
                           // One insert per missing row. The same statement text is rebuilt for
                           // every such row.
                           DBModule.GetExecuteNonQuery(GlobalFunction.PredictionUpdateQueryStr, strParam, param, masterControl.cmbDataBaseNames.SelectedItem.ToString(), true);
                           value += 1;
                           prg.Text = "Process may take few seconds...";
                           prg.buttonPanel.Visible = false;
                           prg.groupBox.Visible = true;
                           prg.SetLayoutMode(0);
                           prg.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                           // After an insert the dialog stays up modelessly as a progress window.
                           // This is why the update prompt above calls Hide before ShowDialog.
                           prg.Show();
                       }


                       // Progress counts source rows handled. Skipped rows advance it just as
                       // written ones do.
                       prg.progressBar.Value = i + 1;
                   }
                   prg.Close();
                   prg.Dispose();
                   // The summary uses the update and insert counters as they stand, whether the
                   // loop finished or was cancelled.
                   if (breakFlag == 0)
                       MessageBox.Show("File Uploding Process is Complete......\r\n" + (value1) + " Records are Updated and " + value + " Records are inserted.");
                   else
                       MessageBox.Show("File Uploding Process is Cancelled.\r\n" + (value1) + " Records are Updated and " + value + " Records are inserted.");

                   // After the import, the text view is shown and the result box collapsed.
                   txtNonQuickQuota.Visibility = Visibility.Visible;
                   ResultBox.Visibility = Visibility.Collapsed;

               }
               catch (Exception exc)
               {
                   // Any exception ends the import with the rows written so far kept. The message
                   // names the current method, read from the stack frame.
                   MessageBox.Show(exc.Message + " " + new StackFrame().GetMethod().Name);
               }
           }

       }

       /// <summary>
       /// Lets the user either drop the selected quota table, or rebuild it without one column. SQL
       /// has no simple column drop here, so the rebuild creates Temp1 with the remaining columns,
       /// copies every row, and then swaps table names.
       /// </summary>
       public void DeleteTableOrColumn()
       {
           var res = MessageBox.Show(
                              "Press 'YES' to Delete 'Table' or\r\nPress 'NO' to Delete 'Column'", "Confirm",
                              MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);

           // Yes chooses the table, No chooses a column, and Cancel does nothing except reset the
           // cursor at the end.
           if (res == MessageBoxResult.Yes)
           {
               if (
                   MessageBox.Show(
                       "'" + masterControl.cmbQuotaNames.SelectedItem.ToString()+
                          "' Table and it's data will permanently be removed.\r\nDo you still want to delete this Table?","Question",
                       MessageBoxButton.YesNo, MessageBoxImage.Question,
                       MessageBoxResult.No) == MessageBoxResult.Yes)
               {
                   // The data table and its companion _Header table are dropped as a pair.
                   string q1 = "drop table [" + masterControl.cmbQuotaNames.SelectedItem.ToString() + "]";
                   DBModule.GetExecuteNonQuery(q1, masterControl.cmbDataBaseNames.SelectedItem.ToString(),true);

                   q1 = "drop table [" + masterControl.cmbQuotaNames.SelectedItem.ToString() + "_Header]";
                   DBModule.GetExecuteNonQuery(q1, masterControl.cmbDataBaseNames.SelectedItem.ToString(), true);

                   // The table stays listed in PredictionTableGroup but is marked N for this
                   // database. The column name is the database name minus its first three
                   // characters, and the table name is bound as @p0.
                   q1 = "Update [PredictionTableGroup] set [" +
                   masterControl.cmbDataBaseNames.SelectedItem.ToString().Substring(3) +
                   "]='N' where [Tables]=@p0";
                   DBModule.GetExecuteNonQuery(q1, new string[] { "@p0" }, new object[] { masterControl.cmbQuotaNames.SelectedItem.ToString() }, "LeoMaster", true);

                   // Reloads the view after the table list changed.
                   ResolveLanguageTable();
               }
           }
           else if (res == MessageBoxResult.No)
           {
               if (
                   MessageBox.Show(
                       "If you delete the column of Table '" +
                       masterControl.cmbQuotaNames.SelectedItem.ToString() +
                       "',it may effect the table by creating duplicate rows.\r\nAre you want to continue?", "Warning",
                       MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK)
               {
                   // dg.Message carries the column name typed by the user.
                   DialogOutcome dg = InputDialog.Prompt(new string[] { "Enter the name of the 'Column' that you want to Delete.", "Alter Table", "<ColumnName>" });
                   if (dg.Result == MessageBoxResult.OK)
                   {
                       Mouse.OverrideCursor = Cursors.Wait;

                       string strRepColName = dg.Message;

                       // The schema is re-read so that the column list reflects the current table.
                       // The refresh also replaces the shared dtTablesSchema.
                       dtTablesSchema = DBModule.GetDataTableSchema("Columns", masterControl.cmbDataBaseNames.SelectedItem.ToString(), true);
                       DataRow[] dr = dtTablesSchema.Select("TABLE_NAME='" + masterControl.cmbQuotaNames.SelectedItem.ToString() + "'");
                       string strColumns = "";
                       string q1 = "";

                       string strParam = "";
                       // The column to drop is matched by exact, case-sensitive equality. A name
                       // that matches nothing rebuilds the table with all its columns.
                       for (int it = 0; it < dr.Length; it++)
                       {
                           if (dr[it]["COLUMN_NAME"].ToString() != strRepColName)
                               strColumns = strColumns + "[" + dr[it]["COLUMN_NAME"].ToString() + "] " + dr[it]["DATA_TYPE"].ToString() + ",";

                       }

                       // Assumes at least one column remains. Each kept column keeps its original
                       // declared type.
                       strColumns = strColumns.Substring(0, (strColumns.Length - 1));
                       q1 = "Create Table [Temp1](" + strColumns + ")";
                       DBModule.GetExecuteNonQuery(q1, masterControl.cmbDataBaseNames.SelectedItem.ToString(), true);

                       // All rows of the original table are loaded into memory before copying.
                       query = "Select * from [" + masterControl.cmbQuotaNames.SelectedItem.ToString() + "]";
                       DataTable dtQuota = new DataTable();
                       dtQuota = DBModule.GetDataTable(query, masterControl.cmbDataBaseNames.SelectedItem.ToString(), true);

                       strColumns = "";
                       q1 = "";
                       strParam = "";
                       int otValu;

                       // Copies row by row. The insert text is rebuilt for every row but comes out
                       // the same each time.
                       for (int i = 0; i < dtQuota.Rows.Count; i++)
                       {
                           q1 = "insert into [TEMP1](";
                           strColumns = "";
                           strParam = "";
                           otValu = 0;
                           // otValu counts only kept columns, so placeholders stay consecutive.
                           // Dropping B from A, B, C gives [A],[C] values(@p0,@p1).
                           for (int it = 0; it < dr.Length; it++)
                           {
                               if (dr[it]["COLUMN_NAME"].ToString() != strRepColName)
                               {
                                   strColumns = strColumns + "[" + dr[it]["COLUMN_NAME"].ToString() + "],";
                                   strParam = strParam + "@p" + otValu + ",";
                                   otValu++;
                               }
                           }
                           strColumns = strColumns.Substring(0, (strColumns.Length - 1));
                           strParam = strParam.Substring(0, (strParam.Length - 1));
                           q1 = q1 + " " + strColumns + ") values(" + strParam + ")";

                           // Names the placeholders in the same order as the column list above.
                           string[] str = new string[otValu];
                           otValu = 0;
                           for (int it = 0; it < dr.Length; it++)
                           {
                               if (dr[it]["COLUMN_NAME"].ToString() != strRepColName)
                               {
                                   strParam = "@p" + otValu;
                                   str[otValu] = strParam;
                                   otValu++;
                               }
                           }

                           // Fills the values in the same order as the names. All three passes
                           // skip the same column, so indexes line up.
                           otValu = 0;
                           object[] params_ = new object[str.Length];
                           for (int it = 0; it < dr.Length; it++)
                           {
                               if (dr[it]["COLUMN_NAME"].ToString() != strRepColName)
                               {
                                   // Blob cells are passed as byte arrays, or as DBNull when
                                   // empty. Other types are passed as stored.
                                   if (dr[it]["DATA_TYPE"].ToString().ToLower() != "blob")
                                       params_[otValu] = dtQuota.Rows[i][dr[it]["COLUMN_NAME"].ToString()];
                                   else
                                       params_[otValu] = dtQuota.Rows[i][dr[it]["COLUMN_NAME"].ToString()] == DBNull.Value ? (object)DBNull.Value : (byte[])dtQuota.Rows[i][dr[it]["COLUMN_NAME"].ToString()];
                                   otValu++;
                               }
                           }
                           DBModule.GetExecuteNonQuery(q1, str, params_, masterControl.cmbDataBaseNames.SelectedItem.ToString(), true);
                       }

                       // The original is renamed aside before Temp1 takes its name. The old copy
                       // is dropped only after the swap.
                       query = "ALTER TABLE [" + masterControl.cmbQuotaNames.SelectedItem.ToString() + "] RENAME TO TEMP";
                       DBModule.GetExecuteNonQuery(query, masterControl.cmbDataBaseNames.SelectedItem.ToString(), true);
                       query = "ALTER TABLE [TEMP1] RENAME TO [" + masterControl.cmbQuotaNames.SelectedItem.ToString() + "]";
                       DBModule.GetExecuteNonQuery(query, masterControl.cmbDataBaseNames.SelectedItem.ToString(), true);

                       // Only the final drop and the view reload are guarded. Failures in the
                       // earlier steps propagate out of this method.
                       try
                       {
                           query = "drop table [TEMP]";
                           DBModule.GetExecuteNonQuery(query, masterControl.cmbDataBaseNames.SelectedItem.ToString(), true);

                           Mouse.OverrideCursor = null;

                           ResolveLanguageTable();
                       }
                       catch (Exception exc)
                       {
                           Mouse.OverrideCursor = null;
                           MessageBox.Show(exc.Message + " " + new StackFrame().GetMethod().Name);
                       }

                   }
               }
           }

           // Resets the wait cursor on every path that returns normally.
           Mouse.OverrideCursor = null;
       }

       /// <summary>
       /// Copies the selected table into a new table with a user-chosen name and registers that
       /// name in PredictionTableGroup. It then copies the matching _Header table to the new name
       /// plus "_Header". Spaces in column names become underscores in the copies.
       /// </summary>
       public void BackUpTable()
       {
           if (MessageBox.Show("Do you want to BackUp '" + masterControl.cmbQuotaNames.SelectedItem.ToString() + "' Table?",
                           "Question",
                           MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) ==
               MessageBoxResult.Yes)
           {
               // The name prompt is prefilled with the selected table name plus _BKP.
               DialogOutcome dg = InputDialog.Prompt(new string[] { "Enter the name of the BackUpTable that you want to create.", "BackUp Table", masterControl.cmbQuotaNames.SelectedItem.ToString()+"_BKP" });
               if (dg.Result == MessageBoxResult.OK)
               {
                   var mph = masterControl.cmbQuotaNames.SelectedItem.ToString();
                   string backUptableName = dg.Message;

                   // Reloads all column schemas. dtbl then records, for each column, the type the
                   // backup will use.
                   dtTablesSchema = DBModule.GetDataTableSchema("Columns", masterControl.cmbDataBaseNames.SelectedItem.ToString(), true);

                   DataTable dtbl = new DataTable();
                   // dtbl is a scratch list of the types and names used for both backups. Lookups
                   // such as dr2["COLUMN_NAME"] resolve to Column_Name because DataTable column
                   // names are matched case-insensitively when no exact match exists.
                   dtbl.Columns.AddRange(new DataColumn[] { new DataColumn("Data_Type", typeof(string)), new DataColumn("Column_Name", typeof(string)) });
                   DataRow dr2;
                   DataRow[] dr = dtTablesSchema.Select("TABLE_NAME='" + mph + "'");

                   for (int it = 0; it < dr.Length; it++)
                   {
                       dr2 = dtbl.NewRow();
                       // In the data backup, integer and numeric columns become INTEGER and every
                       // other type becomes BLOB.
                       if ((dr[it]["Data_Type"].ToString().ToLower() == "integer") || dr[it]["Data_Type"].ToString().ToLower() == "numeric")
                           dr2["Data_Type"] = "INTEGER";
                       else
                           dr2["Data_Type"] = "BLOB";
                       dr2["COLUMN_NAME"] = dr[it]["COLUMN_NAME"];

                       dtbl.Rows.Add(dr2);
                   }

                   string strColumns = "";
                   string dataType = "";
                   for (int it = 0; it < dtbl.Rows.Count; it++)
                   {
                       dataType = dtbl.Rows[it]["Data_Type"].ToString();
                       // Spaces become underscores in the new column names. Values are still read
                       // from the source by the original names.
                       strColumns = strColumns + "[" + dtbl.Rows[it]["Column_Name"].ToString().Replace(' ', '_') + "] " + dataType + ",";
                   }

                   strColumns = strColumns.Substring(0, (strColumns.Length - 1));
                   // Creates the backup table in the selected database. An existing table of the
                   // same name is not checked here.
                   var q1 = "Create Table [" + backUptableName + "](" + strColumns + ")";
                   DBModule.GetExecuteNonQuery(q1, masterControl.cmbDataBaseNames.SelectedItem.ToString(), true);

                   query = "Select * from [" + mph+ "]";
                   DataTable dtQuota = new DataTable();
                   dtQuota = DBModule.GetDataTable(query, masterControl.cmbDataBaseNames.SelectedItem.ToString(), true);

                   strColumns = "";
                   q1 = "";
                   dataType = "";
                   byte[] buffer=null;
                   string stri = "";

                   // The placeholder and value arrays are sized once and refilled for each row.
                   // Every index is overwritten on each pass, because each dtbl type is INTEGER or
                   // BLOB.
                   string[] str = new string[dtbl.Rows.Count];
                   object[] param = new object[dtbl.Rows.Count];
                   for (int i = 0; i < dtQuota.Rows.Count; i++)
                   {
                       q1 = "insert into [" + backUptableName + "](";
                       strColumns = "";
                       dataType = "";

                       for (int it = 0; it < dtbl.Rows.Count; it++)
                       {
                           strColumns = strColumns + "[" + dtbl.Rows[it]["Column_Name"].ToString().Replace(' ', '_') + "],";
                           dataType = dataType + "@p" + it + ",";
                       }

                       strColumns = strColumns.Substring(0, (strColumns.Length - 1));
                       dataType = dataType.Substring(0, (dataType.Length - 1));
                       q1 = q1 + " " + strColumns + ") values(" + dataType + ")";

                       for (int it = 0; it < dtbl.Rows.Count; it++)
                       {
                           stri = "@p" + it;
                           str[it] = stri;
                       }

                       // INTEGER cells are copied as stored. BLOB cells are passed as byte arrays
                       // when they hold one, and otherwise as their original value, so text and
                       // DBNull keep their form.
                       for (int it = 0; it < dtbl.Rows.Count; it++)
                       {
                           if (dtbl.Rows[it]["Data_Type"].ToString().Trim() == "INTEGER")
                               param[it] = dtQuota.Rows[i][dtbl.Rows[it]["Column_Name"].ToString()];
                           else if (dtbl.Rows[it]["Data_Type"].ToString().Trim() == "STRING")
                           {
                               stri = (dtQuota.Rows[i][dtbl.Rows[it]["Column_Name"].ToString()]).ToString();
                               buffer = new byte[stri.Length];
                               for (int z = 0; z < stri.Length; z++)
                                   buffer[z] = (byte)Microsoft.VisualBasic.Strings.Asc(stri.Substring(z, 1));
                               param[it] = buffer;
                           }
                           else if (dtbl.Rows[it]["Data_Type"].ToString().Trim() == "BLOB")
                           {
                               stri = "";
                               buffer = dtQuota.Rows[i][dtbl.Rows[it]["Column_Name"].ToString()] as byte[];
                               param[it] = buffer != null ? (object)buffer : dtQuota.Rows[i][dtbl.Rows[it]["Column_Name"].ToString()];
                           }
                       }
                       DBModule.GetExecuteNonQuery(q1, str, param, masterControl.cmbDataBaseNames.SelectedItem.ToString(), true);
                   }

                   // Counts existing registrations for the backup name. The name is embedded as a
                   // literal with its quotes doubled.
                   query = "Select Count(*) from [PredictionTableGroup] where [Tables]='" + backUptableName.Replace("'", "''") + "'";
                   var cnt = Convert.ToInt32(DBModule.GetExecuteScalar(query, "LeoMaster", true));

                   // A new name gets a row marked Y for this database, under the group currently
                   // selected in cmbQuotaGroups. An existing name is switched to Y instead.
                   if (cnt == 0)
                   {
                       query = "insert into PredictionTableGroup([Tables],[" + masterControl.cmbDataBaseNames.SelectedItem.ToString().Substring(3) + "],GroupName) values(@p0,'Y',@p1)";
                       DBModule.GetExecuteNonQuery(query, new string[] { "@p0", "@p1" }, new object[] { backUptableName, masterControl.cmbQuotaGroups.SelectedItem.ToString() }, "LeoMaster", true);
                   }
                   else
                   {
                       query = "Update [PredictionTableGroup] set [" + masterControl.cmbDataBaseNames.SelectedItem.ToString().Substring(3) + "]='Y' where Tables=@p0";
                       DBModule.GetExecuteNonQuery(query, new string[] { "@p0" }, new object[] { backUptableName }, "LeoMaster", true);
                   }

                   // dtbl is cleared and reused for the _Header table. Both the source and the
                   // target name gain the _Header suffix.
                   dtbl.Rows.Clear();
                   mph = masterControl.cmbQuotaNames.SelectedItem.ToString() + "_Header";
                   backUptableName = dg.Message + "_Header";

                   dr = dtTablesSchema.Select("TABLE_NAME='" + mph + "'");
                   for (int it = 0; it < dr.Length; it++)
                   {
                       dr2 = dtbl.NewRow();
                       // Header columns keep their own types, upper-cased, instead of the
                       // INTEGER/BLOB mapping used for the data table.
                       dr2["Data_Type"] = dr[it]["Data_Type"].ToString().ToUpper();
                       dr2["COLUMN_NAME"] = dr[it]["COLUMN_NAME"];

                       dtbl.Rows.Add(dr2);
                   }

                   strColumns = "";
                   dataType = "";
                   for (int it = 0; it < dtbl.Rows.Count; it++)
                   {
                       dataType = dtbl.Rows[it]["Data_Type"].ToString();
                       strColumns = strColumns + "[" + dtbl.Rows[it]["Column_Name"].ToString().Replace(' ', '_') + "] " + dataType + ",";
                   }
                   strColumns = strColumns.Substring(0, (strColumns.Length - 1));
                   q1 = "Create Table [" + backUptableName + "](" + strColumns + ")";
                   DBModule.GetExecuteNonQuery(q1, masterControl.cmbDataBaseNames.SelectedItem.ToString(), true);

                   query = "Select * from [" + mph + "]";
                   dtQuota = new DataTable();
                   dtQuota = DBModule.GetDataTable(query, masterControl.cmbDataBaseNames.SelectedItem.ToString(), true);

                   strColumns = "";
                   q1 = "";
                   dataType = "";
                   buffer = null;
                   stri = "";
                   str = new string[dtbl.Rows.Count];
                   param = new object[dtbl.Rows.Count];
                   for (int i = 0; i < dtQuota.Rows.Count; i++)
                   {
                       q1 = "insert into [" + backUptableName + "](";
                       strColumns = "";
                       dataType = "";
                       for (int it = 0; it < dtbl.Rows.Count; it++)
                       {
                           strColumns = strColumns + "[" + dtbl.Rows[it]["Column_Name"].ToString().Replace(' ', '_') + "],";
                           dataType = dataType + "@p" + it + ",";
                       }

                       strColumns = strColumns.Substring(0, (strColumns.Length - 1));
                       dataType = dataType.Substring(0, (dataType.Length - 1));
                       q1 = q1 + " " + strColumns + ") values(" + dataType + ")";

                       for (int it = 0; it < dtbl.Rows.Count; it++)
                       {
                           stri = "@p" + it;
                           str[it] = stri;
                       }

                       for (int it = 0; it < dtbl.Rows.Count; it++)
                       {
                           // Non-BLOB header values are copied as they are. The BLOB cast requires
                           // every such cell to hold a byte array.
                           if (dtbl.Rows[it]["Data_Type"].ToString().Trim() != "BLOB")
                               param[it] = dtQuota.Rows[i][dtbl.Rows[it]["Column_Name"].ToString()];
                           else if (dtbl.Rows[it]["Data_Type"].ToString().Trim() == "BLOB")
                           {
                               stri = "";
                               buffer = (byte[])dtQuota.Rows[i][dtbl.Rows[it]["Column_Name"].ToString()];
                               param[it] = buffer;
                           }
                       }

                       DBModule.GetExecuteNonQuery(q1, str, param, masterControl.cmbDataBaseNames.SelectedItem.ToString(), true);
                   }
               }

               // This message and the reload run after the first confirmation, whether or not the
               // name prompt was accepted.
               MessageBox.Show("BackUp Create..");
               ResolveLanguageTable();
           }
       }
    
    }
}
