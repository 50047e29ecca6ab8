/*
 * A plain data record of directory and subdirectory numbers, names, detail and buffer text. Each
 * property just reads or writes its private field with no validation.
 */
using System;

public sealed class DirectoryEntry {
    private int dirNo, subDirNo;
    private string subDirName, subDirDetail, buffer, modifyDate;

    public int DirNo {
        get { return dirNo; }
        set { dirNo = value; }
    }

    public int SubDirNo {
        get { return subDirNo; }
        set { subDirNo = value; }
    }

    public string SubDirName {
        get { return subDirName; }
        set { subDirName = value; }
    }

    public string SubDirDetail {
        get { return subDirDetail; }
        set { subDirDetail = value; }
    }

    public string Buffer {
        get { return buffer; }
        set { buffer = value; }
    }

    /// <summary>
    /// Kept as text, so no date format is checked.
    /// </summary>
    public string ModifyDate {
        get { return modifyDate; }
        set { modifyDate = value; }
    }
}
