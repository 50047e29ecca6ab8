/*
 * Saves, overwrites, renames and deletes chart records and directory entries in the LeoPalmData
 * table of the data file under Data\, and writes research values into extra columns of that table.
 * FileSave is the entry point: it branches on whether the name is already listed in nameComboBox,
 * whether a path is selected, and whether the name begins with a backslash, which marks a
 * directory. From there it calls SaveBirthDetails, SavePhoto, RemoveDeletedRecord or runs SQL
 * inline. Writes go through DBModule with the path @"Data\" + DataFileName, and rows are addressed
 * by DirNo plus a LIKE match on SubDirName. The methods share form state: DirNo, groupName,
 * groupPath, imageBuffer, loadedPhotoBytes, PhotoChanged and researchUpdatePending. FileRead
 * reloads the list after a change, and RemoveDeletedRecord and the record-rename branch copy the
 * row to LeoPalmDataLog before changing it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Runtime;
using System.Management;
using System.Security.Principal;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using DallaRa;
using CityDB;
using Microsoft.Win32;

namespace Horoscope
{
    public sealed partial class BirthDetails
    {
        /// <summary>
        /// strRecordName is matched against the nameComboBox items after lower-casing and trimming,
        /// so "Ram " and "ram" count as the same entry. A listed name leads to overwrite or delete.
        /// Otherwise a path must be selected, and a leading backslash switches to directory
        /// handling. Any exception is shown in a message box with " FileSave()" appended and is not
        /// rethrown.
        /// </summary>
        private void FileSave(string strRecordName)
        {
            string sql;
            string dirNumbers = "";
            int iCount = 0;
            bool RecordFound = false;
            DtType dt = new DtType();
            TmType tm = new TmType();
            string ModifyDate = "";
            try
            {
                dt.Day = System.DateTime.Now.Day;
                dt.Month = System.DateTime.Now.Month;
                dt.Year = System.DateTime.Now.Year;
                tm.Hour = System.DateTime.Now.Hour;
                tm.Minute = System.DateTime.Now.Minute;
                tm.Second = System.DateTime.Now.Second;
                ModifyDate = dt.DateToStr() + " " + tm.TimeToStrFull();
                // This flag is cleared at the start and set again only on the paths that store a
                // record's chart buffer: overwrite, new record and rename. Cancelling leaves it
                // false.
                researchUpdatePending = false;
                string[] spar = new string[] { "@p1", "@p2", "@p3" };
                object[] ob = new object[3];
                for (iCount = 0; iCount < nameComboBox.Items.Count; iCount++)
                {
                    if (((nameComboBox.Items[iCount].ToString()).ToLower().Trim()) ==
                        (strRecordName.ToLower().Trim()))
                    {
                        RecordFound = true; break;
                    }
                }

                if (RecordFound == true)
                {
                    // A directory name that matches an existing entry is refused outright, because
                    // directories have no overwrite path.
                    if (strRecordName.StartsWith(@"\") == true)
                    {
                        System.Windows.Forms.MessageBox.Show("DIR with this name already exist.......");
                        return;
                    }

                    System.Windows.Forms.DialogResult res =
                         System.Windows.Forms.MessageBox.Show("Record with the same name already exist.\r\nOverwrite it....",
                         "Confirm", System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                         System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    // Yes overwrites in place. The serialized IdGenerator state, the detail text
                    // and the timestamp replace the stored ones, and SubDirName is kept.
                    if (res == System.Windows.Forms.DialogResult.Yes)
                    {
                        string buffer = ChartData.IdGenerator.Serialize();
                        sql = "Update LeoPalmData set SubDirDetail=@p3,buffer=@p4,ModifyDate=@p5 where DirNo=@p1 and SubDirName like @p2";
                        // ob pairs by position with the spar array built two lines down:
                        // @p1=DirNo, @p2=strRecordName, @p3=subDirDetail, @p4=buffer,
                        // @p5=ModifyDate.
                        ob = new Object[] { DirNo, strRecordName, subDirDetail, buffer, ModifyDate };
                        // spar is rebuilt with five names because ob now holds five values, so the
                        // three-element arrays made above are not used here.
                        spar = new string[5];
                        for (int i = 0; i < 5; i++) { spar[i] = "@p" + (i + 1); }
                        DBModule.GetExecuteNonQuery(sql, spar, ob, @"Data\" + DataFileName);
                        PhotoChanged = false;
                        // The photo counts as changed only when it differs byte by byte from loadedPhotoBytes.
                        // Equal length with equal bytes leaves PhotoChanged false.
                        if (imageBuffer.Length == loadedPhotoBytes.Length)
                        {

                            for (long uBoundCount = 0; uBoundCount < imageBuffer.Length; uBoundCount++)
                            {
                                if (imageBuffer[uBoundCount] != loadedPhotoBytes[uBoundCount])
                                { PhotoChanged = true; break; }
                            }
                        }
                        // When imageBuffer has the default photo's length, PhotoChanged is reset
                        // and this comparison replaces the one against loadedPhotoBytes. A buffer
                        // identical to the default photo therefore counts as unchanged.
                        if (imageBuffer.Length == ChartData.DefaultPhoto.Length)
                        {
                            PhotoChanged = false;
                            for (long uBoundCount = 0; uBoundCount < imageBuffer.Length; uBoundCount++)
                            {
                                if (imageBuffer[uBoundCount] != ChartData.DefaultPhoto[uBoundCount])
                                { PhotoChanged = true; break; }
                            }
                        }

                        // The photo is written when its length differs from the loaded one or a
                        // byte comparison flagged a change. For example, a loaded 1-byte
                        // placeholder and a new 5000-byte image differ in length, so SavePhoto
                        // runs.
                        if ((imageBuffer.Length != loadedPhotoBytes.Length) || (PhotoChanged == true))
                        { SavePhoto(DirNo, strRecordName, imageBuffer); }
                        // The list is reloaded first so that the saved name is again an item that
                        // can be selected.
                        FileRead(DataFileName);
                        nameComboBox.SelectedItem = nameTextBox.Text;
                        researchUpdatePending = true;
                    }
                    else if (res == System.Windows.Forms.DialogResult.No)
                    {
                        // No in the overwrite prompt means delete. A second prompt confirms it,
                        // and the row removed is the one named by nameTextBox.Text. Both outcomes
                        // return, so the rest of FileSave is skipped.
                        if (MessageBox.Show("Do you want to Delete this record?",
                            "Question", MessageBoxButton.YesNo, MessageBoxImage.Exclamation)
                            == MessageBoxResult.Yes)
                        {
                            RemoveDeletedRecord(DirNo, nameTextBox.Text);
                            FileRead(DataFileName);
                            nameTextBox.Text = "";
                        }
                        return;
                    }
                    // Cancel also ends here without any write.
                    return;
                }

                // From here on the name is not listed. An empty path, or "*", means no directory
                // is selected, and nothing is saved.
                if (PathTextBox.Text != "*" && PathTextBox.Text != "")
                {
                    if (strRecordName.StartsWith(@"\") == true)
                    {
                        // The last path segment is the current directory's name. It is compared
                        // with the typed name minus its leading backslash: path "\A\B" with typed
                        // "\b" gives "b" == "b", so the typed name is the current directory and
                        // the prompt offers create or delete.
                        string[] FileTree = PathTextBox.Text.Split('\\');
                        if (FileTree[FileTree.Length - 1].ToLower() == nameTextBox.Text.Substring(1).ToLower())
                        {
                            System.Windows.Forms.DialogResult res =
                            System.Windows.Forms.MessageBox.Show("Press 'Yes' to create new Directory.\r\nPress 'No' to Delete the current directory.",
                            "Message", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Exclamation,
                            System.Windows.Forms.MessageBoxDefaultButton.Button1);
                            if (res == System.Windows.Forms.DialogResult.Yes)
                            {
                                // A new folder number is one above the highest in the table. On an
                                // empty table max() is NULL, ifnull takes it as 0, and the
                                // first folder gets 1.
                                sql = "Select ifnull(max(SubDirNo),0)+1 from LeoPalmData";
                                // MaxINo becomes the SubDirNo of the new directory row. Directory
                                // rows are stored with empty detail and buffer and a one-byte
                                // photo.
                                int MaxINo = Convert.ToInt32(DBModule.GetExecuteScalar(sql, @"Data\" + DataFileName));

                                // After creating the directory, execution leaves this if chain and
                                // reaches the photo reset and FileRead near the end of the try
                                // block.
                                SaveBirthDetails(DirNo, strRecordName, MaxINo, "", "", new byte[1]);
                            }
                            else if (res == System.Windows.Forms.DialogResult.No)
                            {

                                int parentDirNo;

                                parentDirNo = DirNo;

                                // The count covers entries directly inside the open directory. It
                                // only decides whether the "not empty" warning appears.
                                sql = "Select count(*) from LeoPalmData where DirNo=" + parentDirNo;
                                int iRecCount = Convert.ToInt32(DBModule.GetExecuteScalar(sql, @"Data\" + DataFileName));
                                if (iRecCount > 0)
                                {
                                    MessageBoxResult mre = MessageBox.Show(
                                        "This directory is not empty.\r\nDo you still want to delete Directory?",
                                        "Warning", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                                    if (mre == MessageBoxResult.Cancel)
                                    { return; }
                                }
                                // GetAllDirNo fills dirNumbers with the directory numbers to
                                // remove, starting from parentDirNo. The last character is cut off
                                // when the string is longer than one character, and the result
                                // goes straight into the IN list.
                                GetAllDirNo(ref dirNumbers, parentDirNo);
                                if (dirNumbers.Length > 1) { dirNumbers = dirNumbers.Substring(0, dirNumbers.Length - 1); }
                                // This deletes every row stored inside those directories. These
                                // rows are not copied to LeoPalmDataLog.
                                sql = "Delete from LeoPalmData where DirNo in(" + dirNumbers + ")";
                                DBModule.GetExecuteNonQuery(sql, @"Data\" + DataFileName);

                                // groupName holds backslash-separated names and groupPath holds
                                // comma-separated numbers, and the last of each belongs to the
                                // directory being removed. For example, groupName "\A\B" and
                                // groupPath "0,3,7" give rdel "\B", groupName "\A", groupPath
                                // "0,3" and DirNo 3.
                                string rdel = groupName.Substring(groupName.LastIndexOf(@"\"));
                                groupName = groupName.Substring(0, groupName.LastIndexOf(@"\"));
                                groupPath = groupPath.Substring(0, groupPath.LastIndexOf(","));
                                string[] spFlg = groupPath.Split(',');
                                DirNo = Convert.ToInt32(spFlg[spFlg.Length - 1]);
                                // The directory itself is a row in its parent, named with its
                                // leading backslash, so it is logged and deleted there.
                                RemoveDeletedRecord(DirNo, rdel);
                                FileRead(DataFileName);
                                PathTextBox.Text = groupName;

                                // The caret and selection move to the end so the tail of the
                                // shortened path stays visible.
                                PathTextBox.CaretIndex = PathTextBox.Text.Length;
                                PathTextBox.ScrollToEnd();
                                PathTextBox.Focus();
                                PathTextBox.SelectionStart = PathTextBox.Text.Length;
                                nameTextBox.Text = "";
                                return;
                            }
                        }
                        else
                        {
                            // Here the typed directory name differs from the current directory.
                            // Yes creates it inside DirNo; No renames the current directory to it.
                            System.Windows.Forms.DialogResult res =
                            System.Windows.Forms.MessageBox.Show("Press 'Yes' to create new Directory.\r\nPress 'No' to rename the current directory.",
                            "Message", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Exclamation,
                            System.Windows.Forms.MessageBoxDefaultButton.Button1);
                            if (res == System.Windows.Forms.DialogResult.Yes)
                            {
                                sql = "Select ifnull(max(SubDirNo),0)+1 from LeoPalmData";
                                int MaxINo = Convert.ToInt32(DBModule.GetExecuteScalar(sql, @"Data\" + DataFileName));

                                SaveBirthDetails(DirNo, strRecordName, MaxINo, "", "", new byte[1]);

                            }
                            else if (res == System.Windows.Forms.DialogResult.No)
                            {
                                // The row for the current directory lives in its parent, so DirNo
                                // switches to the parent for the update and is restored
                                // afterwards. For example, groupName "\A\B" with typed "\C" gives
                                // rnam "\B", then groupName "\A" + "\C" = "\A\C".
                                int oldDirNo = 0;
                                oldDirNo = DirNo;
                                string rnam = groupName.Substring(groupName.LastIndexOf(@"\"));
                                groupName = groupName.Substring(0, groupName.LastIndexOf(@"\"));
                                groupPath = groupPath.Substring(0, groupPath.LastIndexOf(","));
                                string[] spFlg = groupPath.Split(',');
                                DirNo = Convert.ToInt32(spFlg[spFlg.Length - 1]);
                                sql = "Update LeoPalmData Set SubDirName=@p1 where DirNo=@p2 and SubDirName like @p3";
                                DBModule.GetExecuteNonQuery(sql, new string[] { "@p1", "@p2", "@p3" },
                                    new object[] { strRecordName, DirNo, rnam }, @"Data\" + DataFileName);
                                // Renaming keeps the directory's number, so the same number is
                                // restored and appended back onto groupPath.
                                DirNo = oldDirNo;
                                selectedGroupId = DirNo;
                                ActiveSet.GroupId = selectedGroupId;
                                groupPath = groupPath + "," + DirNo.ToString();
                                groupName = groupName + strRecordName;
                                PathTextBox.Text = groupName;
                                PathTextBox.CaretIndex = PathTextBox.Text.Length;
                                PathTextBox.ScrollToEnd();
                                PathTextBox.Focus();
                                PathTextBox.SelectionStart = PathTextBox.Text.Length;
                                FileRead(DataFileName);
                                nameTextBox.Text = "";
                                return;
                            }
                        }
                    }
                    else
                    {
                        // For a normal record, PhotoChanged is recomputed only when imageBuffer
                        // has the default photo's length; otherwise it keeps its previous value.
                        if (imageBuffer.Length == ChartData.DefaultPhoto.Length)
                        {
                            PhotoChanged = false;
                            for (long uBoundCount = 0; uBoundCount < imageBuffer.Length; uBoundCount++)
                            {
                                if (imageBuffer[uBoundCount] != ChartData.DefaultPhoto[uBoundCount])
                                { PhotoChanged = true; break; }
                            }
                        }

                        // Empty combo text means no record is loaded, so the only choice offered
                        // is to insert a new one.
                        if (nameComboBox.Text == "")
                        {
                            System.Windows.Forms.DialogResult res =
                            System.Windows.Forms.MessageBox.Show("Do you want to save this record.",
                            "Message", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation,
                            System.Windows.Forms.MessageBoxDefaultButton.Button1);
                            if (res == System.Windows.Forms.DialogResult.OK)
                            {
                                string buffer;
                                buffer = ChartData.IdGenerator.Serialize();
                                // An unchanged photo is stored as a one-byte placeholder rather
                                // than a copy of the default image.
                                if (PhotoChanged == false) { imageBuffer = new byte[1]; }
                                // Records are inserted with SubDirNo 0; only directory rows get a
                                // number from max(SubDirNo)+1.
                                SaveBirthDetails(DirNo, strRecordName, 0, subDirDetail, buffer, imageBuffer);
                                researchUpdatePending = true;
                                FileRead(DataFileName);



                                // This is set after FileRead so that the combo shows the name just
                                // saved.
                                nameComboBox.Text = nameTextBox.Text;

                            }
                            return;
                        }

                        System.Windows.Forms.DialogResult res1 =
                                System.Windows.Forms.MessageBox.Show("Press 'Yes' to save this record as new record.\r\nPress 'No' to overwrite this record with the current record.",
                                "Message", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Exclamation,
                                System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        // Yes inserts another row under the typed name and leaves the loaded
                        // record, the one named in the combo, as it is.
                        if (res1 == System.Windows.Forms.DialogResult.Yes)
                        {
                            string buffer;
                            buffer = ChartData.IdGenerator.Serialize();
                            if (PhotoChanged == false) { imageBuffer = new byte[1]; }
                            SaveBirthDetails(DirNo, strRecordName, 0, subDirDetail, buffer, imageBuffer);
                            researchUpdatePending = true;
                        }
                        else if (res1 == System.Windows.Forms.DialogResult.No)
                        {
                            // No renames the loaded record, found by nameComboBox.Text, to
                            // strRecordName and replaces its detail. The log row comes first. It
                            // holds the old name, the new detail, ModifyDate, the new name as
                            // Remark and Action 'Rename', and copies Buffer and BufferImg from the
                            // current row.
                            if (nameComboBox.Text != "")
                            {
                                sql = "Insert into LeoPalmDataLog(DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,ModifyDate,Remark,Action) " +
                                "select DirNo,@p1,SubDirNo,@p2,Buffer,BufferImg,@p3,@p4,'Rename' from LeoPalmData where DirNo=@p5" +
                                " and SubDirName like @p6";
                                DBModule.GetExecuteNonQuery(sql, new string[] { "@p1", "@p2", "@p3", "@p4", "@p5", "@p6" },
                                    new object[] { nameComboBox.Text, subDirDetail ?? "", ModifyDate, strRecordName, DirNo, nameComboBox.Text },
                                    @"Data\" + DataFileName);

                                // Only the name, detail and date change, so the stored chart
                                // buffer from before is kept.
                                sql = "Update LeoPalmData " +
                                "Set SubDirName=@p1,SubDirDetail=@p2,ModifyDate=@p3 where DirNo=@p4" +
                                " and SubDirName like @p5";
                                DBModule.GetExecuteNonQuery(sql, new string[] { "@p1", "@p2", "@p3", "@p4", "@p5" },
                                    new object[] { strRecordName, subDirDetail ?? "", ModifyDate, DirNo, nameComboBox.Text },
                                    @"Data\" + DataFileName);
                                researchUpdatePending = true;
                                // The photo is saved under strRecordName because the row has
                                // already been renamed by the update above.
                                if ((imageBuffer.Length != loadedPhotoBytes.Length) || (PhotoChanged == true))
                                { SavePhoto(DirNo, strRecordName, imageBuffer); }
                            }
                            else
                            { System.Windows.Forms.MessageBox.Show("No record found for overwriting"); }
                        }
                        else { return; }
                    }
                    // Once a changed photo has been handled, imageBuffer becomes a fresh copy of
                    // the default photo, so the next entry starts from the default. This runs
                    // after the directory branches as well.
                    if (PhotoChanged == true)
                    {
                        PhotoChanged = false;

                        imageBuffer = new byte[ChartData.DefaultPhoto.Length];
                        for (long uBoundCount = 0; uBoundCount < ChartData.DefaultPhoto.Length; uBoundCount++)
                        {
                            imageBuffer[uBoundCount] = ChartData.DefaultPhoto[uBoundCount];
                        }
                    }
                    FileRead(DataFileName);
                    nameComboBox.Text = nameTextBox.Text;
                }
                else
                {
                    // This message is shown when no path is selected.
                    System.Windows.MessageBox.Show("Select Root File First, then click 'Save'.");
                }
                return;
            }
            catch (Exception exc) { System.Windows.MessageBox.Show(exc.Message + " FileSave()"); }
        }

        /// <summary>
        /// The method runs only when the control's parent is exactly a StackPanel and ResearchData
        /// has entries. It needs a selected nameComboBox item and a PrintControl ancestor, and it
        /// ends by reloading that control's dictionary from the updated row.
        /// </summary>
        private void UpdateResearchRecords()
        {
            if (this.Parent != null)
            {
                if (this.Parent.GetType() == typeof(StackPanel))
                {
                    if (ResearchData.Count > 0)
                    {
                        PrintControl pc = PageFinder.FindAncestor<PrintControl>(this);
                        string sql,sql1;
                        // Single quotes in the name are doubled so the string literal stays
                        // intact. The row read here is used only for its column names.
                        sql = "Select * from LeoPalmData where DirNo=" + DirNo + " and SubDirName like '" +
                        nameComboBox.SelectedItem.ToString().Replace("'", "''") + "'";
                        DataTable sDt = DBModule.GetDataTable(sql, @"Data\" + DataFileName);
                        // A TEXT column is added for each ResearchData key that is not yet a
                        // column. With keys {"Sun", "Moon"} and "Sun" already present, one ALTER
                        // adds "Moon". Keys of pc.datadictionaryResearch are not checked here.
                        ResearchData.Keys.Except(from c in sDt.Columns.Cast<DataColumn>()
                                                 select c.ColumnName).ToList
                            ().ForEach((string b) =>
                            { DBModule.GetExecuteNonQuery("Alter table LeoPalmData add column " + b + " TEXT", @"Data\" + DataFileName); });
                        // sql1 serves only as text to search. "PlanetDegree" anywhere in a key or
                        // value of datadictionaryResearch enables the second update below.
                        sql1 = string.Join(", ", from i in pc.datadictionaryResearch select (i.Key + "=" + @"""" + i.Value + @""""));

                        UpdateResearchColumns(ResearchData, nameComboBox.SelectedItem.ToString());
                        if (sql1.Contains("PlanetDegree"))
                        {
                            UpdateResearchColumns(pc.datadictionaryResearch, nameComboBox.SelectedItem.ToString());
                        }

                        pc.FillDictionary("Select * from LeoPalmData where DirNo=" + DirNo + " and SubDirName like '" +
                            nameComboBox.SelectedItem.ToString().Replace("'", "''") + "'", @"Data\" + DataFileName);
                    }
                }
            }
        }


        /// <summary>
        /// This works like the private overload but takes the dictionaries from the caller and
        /// skips the parent and empty checks. At the end it records the query and data path through
        /// SetQueryText and SetDataFilePath instead of filling a PrintControl. Neither ref argument
        /// is reassigned.
        /// </summary>
        public void UpdateResearchRecords(ref Dictionary<string, string> values, ref Dictionary<string, string> extraValues)
        {
            string sql1;
            DataTable sDt = DBModule.GetDataTable("Select * from LeoPalmData where DirNo=" + DirNo + " and SubDirName like '" +
                nameComboBox.SelectedItem.ToString().Replace("'", "''") + "'", @"Data\" + DataFileName);
            values.Keys.Except(from c in sDt.Columns.Cast<DataColumn>() select c.ColumnName).ToList().ForEach
                ((string u) => { DBModule.GetExecuteNonQuery("Alter table LeoPalmData add column " + u + " TEXT", @"Data\" + DataFileName); });

            // As above, the joined text only decides whether extraValues is written too.
            sql1 = string.Join(", ", from i in extraValues select (i.Key + "=" + @"""" + i.Value + @""""));

            UpdateResearchColumns(values, nameComboBox.SelectedItem.ToString());
            if (sql1.Contains("PlanetDegree"))
            {
                UpdateResearchColumns(extraValues, nameComboBox.SelectedItem.ToString());
            }
            SetQueryText("Select * from LeoPalmData where DirNo=" + DirNo + " and SubDirName like '" +
                nameComboBox.SelectedItem.ToString().Replace("'", "''") + "'");
            SetDataFilePath(@"Data\" + DataFileName);
        }

        private void UpdateResearchColumns(Dictionary<string, string> values, string recordName)
        {
            List<string> parameters = new List<string>();
            List<object> arguments = new List<object>();
            List<string> assignments = new List<string>();
            // Keys go into the SQL text as column names and only the values are parameters. Null
            // values are stored as empty strings.
            foreach (KeyValuePair<string, string> i in values)
            {
                string parameter = "@p" + (parameters.Count + 1);
                assignments.Add(i.Key + "=" + parameter);
                parameters.Add(parameter);
                arguments.Add(i.Value ?? "");
            }
            parameters.Add("@dirNo");
            arguments.Add(DirNo);
            parameters.Add("@recordName");
            arguments.Add(recordName);
            string sql = "Update LeoPalmData Set " + string.Join(", ", assignments) +
                " where DirNo=@dirNo and SubDirName like @recordName";
            DBModule.GetExecuteNonQuery(sql, parameters.ToArray(), arguments.ToArray(), @"Data\" + DataFileName);
        }

        /// <summary>
        /// Only the serialized chart state of the record named in nameTextBox is rewritten. Names
        /// starting with a backslash are directories and are skipped.
        /// </summary>
        public void UpdateBufferInfo()
        {
            string sql;
            string recordName = nameTextBox.Text;
            if (nameTextBox.Text.StartsWith(@"\") == false)
            {
                string buffer = ChartData.IdGenerator.Serialize();
                sql = "Update LeoPalmData set buffer=@p3 where DirNo=@p1 and SubDirName like @p2";
                string[] spar = new string[] { "@p1", "@p2", "@p3" };
                Object[] ob = new Object[] { DirNo, recordName, buffer };
                DBModule.GetExecuteNonQuery(sql, spar, ob, @"Data\" + DataFileName);
            }
        }


        /// <summary>
        /// This inserts one row and is used both for records, with subDirNo 0, and for directories,
        /// with max(SubDirNo)+1. It does no duplicate check; FileSave decides beforehand through
        /// the combo list.
        /// </summary>
        private void SaveBirthDetails(int dirNo, string recordName, int subDirNo,
            string details, string buffer, byte[] photo)
        {
            DtType dt = new DtType(); DateTime d = new DateTime();
            d = System.DateTime.Now; dt.Day = d.Day;
            TmType tm = new TmType(); tm.Hour = System.DateTime.Now.Hour;
            d = System.DateTime.Now; dt.Month = d.Month;
            d = System.DateTime.Now; dt.Year = d.Year;
            d = System.DateTime.Now; tm.Minute = d.Minute;
            tm.Second = System.DateTime.Now.Second;
            // The timestamp uses the same DtType and TmType formatting as FileSave and modifydate,
            // so the stored dates share one format.
            string ModifyDate = dt.DateToStr() + " " + tm.TimeToStrFull();

            string[] dk = new string[] { "@p1", "@p2", "@p3", "@p4", "@p5", "@p6", "@p7" };
            Object[] newObj = new Object[] { dirNo, recordName, subDirNo, details, buffer, photo, ModifyDate };
            string e = "insert into [LeoPalmData](DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,Modifydate) " +
                "values(@p1,@p2,@p3,@p4,@p5,@p6,@p7)";

            DBModule.GetExecuteNonQuery(e, dk, newObj, @"Data\" + DataFileName);
        }


        /// <summary>
        /// This returns the current date and time in the ModifyDate format. RemoveDeletedRecord
        /// uses it for the log entry.
        /// </summary>
        string modifydate()
        {
            DtType dt = new DtType(); DateTime d = new DateTime();
            d = System.DateTime.Now; dt.Day = d.Day;
            TmType tm = new TmType(); tm.Hour = System.DateTime.Now.Hour;
            d = System.DateTime.Now; dt.Month = d.Month;
            d = System.DateTime.Now; dt.Year = d.Year;
            d = System.DateTime.Now; tm.Minute = d.Minute;
            tm.Second = System.DateTime.Now.Second;
            string ModifyDate = dt.DateToStr() + " " + tm.TimeToStrFull();
            return ModifyDate;
        }


        /// <summary>
        /// Every row in dirNo whose name matches recordName by LIKE gets the new BufferImg. Errors
        /// are shown with " SavePhoto()" and swallowed, so callers carry on.
        /// </summary>
        private void SavePhoto(int dirNo, string recordName, byte[] photo)
        {
            try
            {
                string sql = "Update LeoPalmData set BufferImg=@Photograph where DirNo=@p1 and SubDirName like @p2";
                string[] param = new string[] { "@Photograph", "@p1", "@p2" };
                object[] imgValue = new object[] { photo, dirNo, recordName };

                DBModule.GetExecuteNonQuery(sql, param, imgValue, @"Data\" + DataFileName);
            }
            catch (Exception ce) { System.Windows.MessageBox.Show(ce.Message + " SavePhoto()"); }
        }

        private void RemoveDeletedRecord(int dirNo, string recordName)
        {
            string sql;
            try
            {
                // Backslashes are escaped first, then % and _, so the added escape characters are
                // not doubled. For example, "\B_1" becomes "\\B\_1", which with escape '\' matches
                // the literal text "\B_1".
                string namePattern = recordName.Replace(@"\", @"\\").Replace("%", @"\%").Replace("_", @"\_");
                // The row is copied to the log before it is deleted. The copy gets the current
                // time as ModifyDate, its name as remark and Action 'Delete'.
                sql = "Insert into LeoPalmDataLog(DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,ModifyDate,remark,Action) " +
                "select DirNo,SubDirName,SubDirNo,SubDirDetail,Buffer,BufferImg,@p1,SubDirName,'Delete' from LeoPalmData" +
                " where DirNo=@p2 and SubDirName like @p3 escape '\\'";
                DBModule.GetExecuteNonQuery(sql, new string[] { "@p1", "@p2", "@p3" },
                    new object[] { modifydate(), dirNo, namePattern }, @"Data\" + DataFileName);
                // The same DirNo and pattern are used as in the log insert, so exactly the rows
                // that were logged are removed.
                sql = "Delete From LeoPalmData where DirNo=@p1 and SubDirName like @p2 escape '\\'";
                DBModule.GetExecuteNonQuery(sql, new string[] { "@p1", "@p2" },
                    new object[] { dirNo, namePattern }, @"Data\" + DataFileName);

            }
            catch (Exception ce) { System.Windows.MessageBox.Show(ce.Message + " RemoveDeletedRecord()"); }

        }



        /// <summary>
        /// Only the first character is checked, when the text is one character long. A leading
        /// backslash is allowed for directory names. Otherwise the lower-cased character must equal
        /// one of the characters of aace (IndexOf on a one-character string returns 0 only on a
        /// match), or the box is cleared.
        /// </summary>
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            if (nameTextBox.Text.Length == 1)
            {
                if (!nameTextBox.Text.StartsWith(@"\"))
                {
                    int nvr1 = 0;
                    for (int cny = 0; cny < aace.Length; cny++)
                    {
                        if (nameTextBox.Text.Substring(0, 1).ToLower().IndexOf
                                (aace.Substring(cny, 1)) == 0)
                        {
                            nvr1 = nvr1 + 1; break;
                        }
                    }
                    if (nvr1 == 0)
                    {
                        System.Windows.MessageBox.Show("Only Alpha-Numeric Values are accepted for Name...");
                        nameTextBox.Text = "";
                        return;
                    }
                }
            }
        }


        private void btCity_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Setdefault();
        }
    }
}
