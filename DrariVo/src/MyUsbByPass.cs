/*
 * Uses WMI to find logical drives on USB disks and reports each one as its drive letter followed
 * by a serial cut from the disk's PNP device ID. FindUsbPath first runs FilterUsbSerialNo, which
 * refills three shared fields by joining Win32_LogicalDiskToPartition to Win32_DiskDrive on the
 * physical drive number, and then reads those fields out. Separate helpers sum a byte-based
 * checksum of a string, turn a volume number string into a long, and look up a disk's TotalSectors
 * by serial number.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Management;


public sealed class MyUsbByPass
{
    public MyUsbByPass()
    {
    }

    public string[] FindUsbPath()
    {
        FilterUsbSerialNo();

        // Letter and serial are joined with no separator, e.g. "E:" and "ABC123" give "E:ABC123".
        string[] strSerialNoAndDriveLetter = new string[fUsbCount];
        for (int i = 0; i < fUsbCount; i++)
            strSerialNoAndDriveLetter[i] = fUsbDriveLetter[i] + fUsbSerialNo[i];

        return strSerialNoAndDriveLetter;

    }

    /// <summary>
    /// Adds each UTF-8 byte mod 9, so each byte contributes 0–8; e.g. "AB" gives 65%9 + 66%9 = 2 +
    /// 3 = 5. A null text throws inside the try and returns 0.
    /// </summary>
    internal static int HashString(string text)
    {
        int v = 0;
        try
        {
            byte[] ba = Encoding.UTF8.GetBytes(text);

            for (int i = 0; i < ba.Length; i++)
            {
                v = v + ((int)(ba[i]) % 9);
            }
        }
        catch (Exception ex)
        {
            //do nothing
        }


        return v;
    }

    /// <summary>
    /// Written by FilterUsbSerialNo and read by FindUsbPath; fUsbCount says how many leading slots
    /// of the two arrays are valid.
    /// </summary>
    private int fUsbCount = 0;
    private string[] fUsbSerialNo = new string[10];
    private string[] fUsbDriveLetter = new string[10];

    private void FilterUsbSerialNo()
    {
        fUsbCount = 0;

        foreach (ManagementObject o in new ManagementObjectSearcher("SELECT * FROM Win32_LogicalDiskToPartition").Get())
        {
            string[] DriveOuput = null;
            string sSerialNo;
            string sDriveLetter;

            //Windows drive letter like: [;Win32_LogicalDisk.DeviceID="C:"]
            sDriveLetter = GetQuotedString(o["Dependent"].ToString());
            //Disk no like: Disk #1, Partition #0
            DriveOuput = GetQuotedString(o["Antecedent"].ToString()).Split(new Char[] { ',' });
            //number of the disk here
            sSerialNo = DriveOuput[0].Remove(0, 6).Trim(); //Remove chars DISK #

            //comparing no. of disk with USB drive
            foreach (ManagementObject o1 in new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive").Get())
            {
                // Matches the partition's disk number to the physical drive name, e.g. "1" to
                // \\.\PHYSICALDRIVE1, and keeps only disks whose interface is USB.
                if ((o1["Name"].ToString() == ("\\\\.\\PHYSICALDRIVE" + sSerialNo)) & (o1["InterfaceType"].ToString() == "USB"))
                {
                    //Save USB drive serial no and drive letter
                    fUsbSerialNo[fUsbCount] = CutSerialNoFromPNPID(o1["PNPDeviceID"].ToString());
                    fUsbDriveLetter[fUsbCount] = sDriveLetter;
                    fUsbCount++;
                }
            }
        }
    }

    private string CutSerialNoFromPNPID(string st)
    {
        string[] parts = st.Split('\\');
        // Keeps the last backslash-separated segment up to its first '&', e.g. a PNP ID ending in
        // \ABC123&0 yields ABC123.
        st = parts[parts.Length - 1].Split('&')[0];
        return st;
    }

    private string GetQuotedString(string s)
    {
        string str = "";

        int pos1 = 0;
        int pos2 = 0;

        // Takes the text between the first two double quotes in a WMI object path.
        pos1 = s.IndexOf("\"");
        pos2 = s.IndexOf("\"", pos1 + 1);
        str = s.Substring(pos1 + 1, pos2 - pos1 - 1);
        return str;
    }

    public long GetClusterSN(string _volumeNumber)
    {
        string hexString = "0123456789";

        string digitPart = "";
        string intPart = "";
        string hexPart = "";

        // Inputs shorter than 10 characters return 0. Decimal digits in the last 8 characters are
        // concatenated; the other characters there are appended to the prefix, and each one's char
        // code is added. E.g. "AB12C3D4E5" gives digits "12345" and extra "ABCDE" (65+66+67+68+69
        // = 335), so 12680.
        if (_volumeNumber.Length < 10)
            return 0;

        int len = _volumeNumber.Length;
        intPart = _volumeNumber.Substring(0, len - 8);
        hexPart = _volumeNumber.Substring(len - 8, 8);

        for (int i = 0; i < hexPart.Length; i++)
        {
            if (hexString.Contains(hexPart.Substring(i, 1)))
                digitPart += hexPart.Substring(i, 1);
            else
                intPart += hexPart.Substring(i, 1);
        }

        long sn = Convert.ToInt64(digitPart);
        for (int i = 0; i < intPart.Length; i++)
            sn += Convert.ToInt16(Convert.ToChar(intPart.Substring(i, 1)));

        return sn;
    }


    public string GetDriveStatus(string _serialNo)
    {
        string ret = "Error";

        try
        {
            // Backslashes and single quotes are escaped so the serial stays inside the quoted WQL
            // literal; a null serial becomes empty.
            string safeSerialNo = (_serialNo ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
            System.Management.ManagementObjectSearcher objDisks = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive WHERE SerialNumber = '" + safeSerialNo + "'");
            using (System.Management.ManagementObjectCollection.ManagementObjectEnumerator oRDisks = objDisks.Get().GetEnumerator())
            {
                // If several disks match, the last one's TotalSectors is returned; no match or any
                // exception leaves "Error".
                while (oRDisks.MoveNext())
                {
                    System.Management.ManagementObject objDisk = (System.Management.ManagementObject)oRDisks.Current;
                    ret = objDisk["TotalSectors"].ToString();
                }
            }
        }
        catch (Exception ex)
        {
            ret = "Error";
        }

        return ret;
    }
}
