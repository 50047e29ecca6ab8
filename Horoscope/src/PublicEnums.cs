using Horoscope;
using System;
using System.Linq;

internal struct PacketHeader
{
    public UInt16 Size;
    public UInt16 Flags;
    public HeaderFlags Payload;
    public UInt16 Reserved;
    public UInt32 Length;
    public UInt32 Checksum;
    public void UpdateSize()
    {
        // The stored size counts Size itself and is the marshalled size, which need not equal the
        // managed size.
        this.Size = (ushort)System.Runtime.InteropServices.Marshal.SizeOf(this);
    }
}

public struct ConfigRecord
{
    public string Title;
    public string Artist;
    public string Album;
    public string Genre;
    public string Comment;
    public TagCollection Tags;
    public string Url;
    public string RawText;
    public string Source;
    public string Target;
    public string Owner;
    public string Region;
    public string Label;

    /// <summary>
    /// Fields are set here because a default ConfigRecord holds null strings, which Serialize would
    /// write as entries with empty values, and a null Tags would throw there.
    /// </summary>
    public ConfigRecord(int b)
    {
        Title = String.Empty;
        Artist = String.Empty;
        Album = String.Empty;
        Genre = String.Empty;
        Source = String.Empty;
        Target = String.Empty;
        Owner = String.Empty;
        Region = String.Empty;
        Label = String.Empty;
        Comment = String.Empty;
        Tags = new TagCollection(0);
        Url = String.Empty;
        RawText = String.Empty;
    }

    /// <summary>
    /// Every field is reset first, so a key missing from val leaves that field empty rather than
    /// keeping its earlier value; RawText keeps the whole input.
    /// </summary>
    public void Parse(string val)
    {
        Title = String.Empty;
        Artist = String.Empty;
        Album = String.Empty;
        Genre = String.Empty;
        Source = String.Empty;
        Target = String.Empty;
        Owner = String.Empty;
        Region = String.Empty;
        Label = String.Empty;
        Comment = String.Empty;
        Tags = new TagCollection(0);
        Url = String.Empty;
        RawText = val;

        string[] entrySeparator = new string[] { "$#%" };
        string[] valueSeparator = new string[] { "#:@" };
        // Serialize puts "$#%" before every entry, so its output always starts with an empty piece
        // here. A key that appears twice ends with its last value.
        foreach (string entry in val.Split(entrySeparator, StringSplitOptions.None))
        {
            // Only the first two pieces are read: an entry with no "#:@" gets an empty value, and
            // text after a second "#:@" is dropped. Values holding either separator therefore do
            // not read back as written.
            string[] parts = entry.Split(valueSeparator, StringSplitOptions.None);
            string key = parts[0];
            string sVal = "";
            if (parts.Length > 1)
            {
                sVal = parts[1];
            }

            // The indices 0 to 11 must match those Serialize passes to AppendEntry, or fields swap
            // on a round trip.
            if (key == GlobalState.PrintTemplateNames[0])
                Title = sVal;
            else if (key == GlobalState.PrintTemplateNames[1])
                Artist = sVal;
            else if (key == GlobalState.PrintTemplateNames[2])
                Album = sVal;
            else if (key == GlobalState.PrintTemplateNames[3])
                Genre = sVal;
            else if (key == GlobalState.PrintTemplateNames[4])
                Comment = sVal;
            else if (key == GlobalState.PrintTemplateNames[5])
                Tags.Parse(sVal);
            else if (key == GlobalState.PrintTemplateNames[6])
                Url = sVal;
            else if (key == GlobalState.PrintTemplateNames[7])
                Source = sVal;
            else if (key == GlobalState.PrintTemplateNames[8])
                Target = sVal;
            else if (key == GlobalState.PrintTemplateNames[9])
                Owner = sVal;
            else if (key == GlobalState.PrintTemplateNames[10])
                Region = sVal;
            else if (key == GlobalState.PrintTemplateNames[11])
                Label = sVal;
        }
    }

    private static string AppendEntry(string rc, int keyIndex, string value)
    {
        return String.Concat(rc, "$#%", GlobalState.PrintTemplateNames[keyIndex], "#:@", value);
    }

    /// <summary>
    /// Empty fields are left out, and Parse turns missing keys back into empty strings, so such
    /// fields still read back the same.
    /// </summary>
    public string Serialize()
    {
        string rc;

        rc = "";
        if (Title != "")
            rc = AppendEntry(rc, 0, Title);
        if (Artist != "")
            rc = AppendEntry(rc, 1, Artist);
        if (Album != "")
            rc = AppendEntry(rc, 2, Album);
        if (Genre != "")
            rc = AppendEntry(rc, 3, Genre);
        if (Comment != "")
            rc = AppendEntry(rc, 4, Comment);
        // This tests Tags.Text but writes Tags.Serialize().
        if (Tags.Text != "")
            rc = AppendEntry(rc, 5, Tags.Serialize());
        if (Url != "")
            rc = AppendEntry(rc, 6, Url);
        if (Source != "")
            rc = AppendEntry(rc, 7, Source);
        if (Target != "")
            rc = AppendEntry(rc, 8, Target);
        if (Owner != "")
            rc = AppendEntry(rc, 9, Owner);
        if (Region != "")
            rc = AppendEntry(rc, 10, Region);
        if (Label != "")
            rc = AppendEntry(rc, 11, Label);
        return rc;
    }

    // The record (a set's buffer, SetBuffers / LeoPalmData.Buffer) under the names other screens
    // give its fields: EditableBox keeps the remark in Title, Data_Master the phone in Artist
    // and the e-mail in Album, LeoPrinting.LagnaPatrikaAndOilBath the grandfather in Source and the father in
    // Target, which the print pieces read as GrandFatherName and FatherName. Reading the text
    // is Parse, writing it Serialize.
    public string GrandFatherName { get { return Source; } set { Source = value; } }
    public string FatherName { get { return Target; } set { Target = value; } }
    public void getData_Buffer(string val) { Parse(val); }
    public void SetBuffer(string val) { Parse(val); }
    public void Reset(string val) { Parse(val); }
    public string A_setBufferData_ListStr() { return Serialize(); }
    // BirthDetails.FileReadAndInfoDisplay's nine detail lines and Data_MasterNew.SubDirectoriesAndPhotos's two ids: the sources name no
    // slots for them; they read the string fields in declaration order (Tags, a list, aside).
    public string getData_Buffer_1 { get { return Title; } set { Title = value; } }
    public string getData_Buffer_2 { get { return Artist; } set { Artist = value; } }
    public string getData_Buffer_3 { get { return Album; } set { Album = value; } }
    public string getData_Buffer_Dispose { get { return Genre; } set { Genre = value; } }
    public string getData_Buffer_5 { get { return Comment; } set { Comment = value; } }
    public string getData_Buffer_6 { get { return Url; } set { Url = value; } }
    public string getData_Buffer_7 { get { return Source; } set { Source = value; } }
    public string getData_Buffer_8 { get { return Target; } set { Target = value; } }
    public string getData_Buffer_9 { get { return Owner; } set { Owner = value; } }
    public string RowId { get { return Region; } set { Region = value; } }
    public string CheckData { get { return Label; } set { Label = value; } }
    // Read by the print pieces (LeoPrinting.TevaHindiTextAndChartCell, LeoPrinting.BirthDetailsBrief); no screen of the sources stores them.
    public string Caste, Gotra, MotherName, BirthDetail1, BirthDetail2, BirthDetail3, BirthDetail4, BirthDetail5;

    // PRINTCONTROL's notes of a set (place, date, time, day, DST, latitude, longitude, zone,
    // planet set): more values than the record's free fields, so they are entries of their own
    // in the same text (Parse passes over keys it does not know, so the record's fields are kept).
    public string pub_StrBPlace, pub_StrDateOB, pub_StrTimeOb, pub_StrBDay, pub_StrDSTstatus, pub_StrLat, pub_StrLong, pub_StrTZ, pub_StrPlanetSet;
    private static readonly string[] NotationalKeys = { "BPlace", "DateOB", "TimeOb", "BDay", "DSTstatus", "Lat", "Long", "TZ", "PlanetSet" };

    public void GetbufferNotational(string val)
    {
        Parse(val);
        string[] values = new string[NotationalKeys.Length];
        foreach (string entry in val.Split(new string[] { "$#%" }, StringSplitOptions.None))
        {
            string[] parts = entry.Split(new string[] { "#:@" }, StringSplitOptions.None);
            int n = Array.IndexOf(NotationalKeys, parts[0]);
            if (n >= 0)
                values[n] = parts.Length > 1 ? parts[1] : "";
        }
        pub_StrBPlace = values[0] ?? ""; pub_StrDateOB = values[1] ?? ""; pub_StrTimeOb = values[2] ?? ""; pub_StrBDay = values[3] ?? "";
        pub_StrDSTstatus = values[4] ?? ""; pub_StrLat = values[5] ?? ""; pub_StrLong = values[6] ?? ""; pub_StrTZ = values[7] ?? ""; pub_StrPlanetSet = values[8] ?? "";
    }

    public string SaveNotifybuffer()
    {
        string rc = Serialize();
        string[] values = { pub_StrBPlace, pub_StrDateOB, pub_StrTimeOb, pub_StrBDay, pub_StrDSTstatus, pub_StrLat, pub_StrLong, pub_StrTZ, pub_StrPlanetSet };
        for (int n = 0; n < values.Length; n++)
            if (!String.IsNullOrEmpty(values[n]))
                rc = String.Concat(rc, "$#%", NotationalKeys[n], "#:@", values[n]);
        return rc;
    }
    // Leo_Printing's split prediction ("font*$*...*$*heading*$*body"): read only, no screen stores it.
    public string PredictionData;

    /// <summary>
    /// Before a record is saved on the cloud: makes GlobalState.ServerMessage name the user's
    /// current cloud data file, which the save sends as its "file" value.
    /// </summary>
    public void GenerateId()
    {
        GlobalState.FetchServerMessage();
    }
}

public sealed class TextHolder2
{
    private String Value;

    public TextHolder2()
    {
    }

    public TextHolder2(String val)
    {
        this.Value = val;
    }

    public String GetText()
    {
        return this.Value;
    }

    public void SetText(String val)
    {
        this.Value = val;
    }

    public override string ToString()
    {
        return this.GetText();
    }
}
