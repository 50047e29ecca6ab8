/*
 * Checks for a USB key by comparing a number with values derived from the serial strings of
 * attached disks, and reads a 512-byte block from the matching drive. WMI queries map each logical
 * disk's partition to its physical disk number, keep the USB drives, and store the last segment of
 * each device ID in a shared ten-slot array that IsValidUsbKey scans. FindMatchingDrive and
 * BuildKeyBlock instead walk DiskInfo entries and compare ComputeSerialKey of each entry's serial
 * with GlobalState.LaunchTicks. The class also holds a seeded index generator and URL-safe Base64
 * helpers.
 */
using Horoscope;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Windows;
using System.Security.Cryptography;
using System.Windows.Controls;
using System.Collections;

public sealed class UsbKeyValidator
{
    #region Usb Key Read Sn
    /// <summary>
    /// Filled by GetDiskBySn in discovery order; slots it does not fill stay null, and
    /// IsValidUsbKey skips them.
    /// </summary>
    string[] jp = new string[10];
    public UsbKeyValidator()
    {
    }

    /// <summary>
    /// Refills the shared array and returns the field itself, not a copy.
    /// </summary>
    string[] ReadDriveSn()
    {
        GetDiskBySn();
        return jp;
    }
    void GetDiskBySn()
    { 
        string[] retArr;
        string driveNumber;
        int num = 0;
        ManagementObjectSearcher ler = new ManagementObjectSearcher("SELECT * FROM Win32_LogicalDiskToPartition");

        foreach (ManagementObject bat in ler.Get())
        {
            retArr = null;
            GetBaseId(bat["Dependent"].ToString());

            string ant = GetBaseId(bat["Antecedent"].ToString());
            retArr = ant.Split(new char[] { ',' });

            // The Antecedent path quotes an ID such as "Disk #1, Partition #0"; the text before
            // the comma is "Disk #1", and removing "Disk #" leaves "1".
            driveNumber = retArr[0].Remove(0, "Disk #".Length).Trim();

            try
            {
                ManagementObjectSearcher disks = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
                foreach (ManagementObject diskdrive in disks.Get())
                {
                    // A drive counts only when its name is the physical drive for that number and
                    // WMI reports a USB interface.
                    if ((diskdrive["Name"].ToString() == "\\\\.\\PHYSICALDRIVE" + driveNumber) && (diskdrive["InterfaceType"].ToString() == "USB"))
                    {
                        jp[num++] = DealUsbHid(diskdrive["PNPDeviceID"].ToString());
                    }
                }

            }
            catch (System.Exception e)
            {
               
            }
        }

    }
    /// <summary>
    /// Returns the serial of the first DiskInfo entry whose derived key equals
    /// GlobalState.LaunchTicks, or an empty string when none does.
    /// </summary>
    internal string FindMatchingDrive()
    {
        string result = "";

        DiskInfo c = new DiskInfo();
        string[] ssn = c.GetDriveEntries();
        string SN1 = "";
        string SN2 = "";
        for (int zz = 0; zz < ssn.Length; zz++)
        {
            // Each entry is read as a two-character prefix followed by the serial; BuildKeyBlock
            // uses the same prefix as its drive.
            SN1 = ssn[zz].Substring(0, 2);
            SN2 = ssn[zz].Substring(2);

            SN1 = SN1.Trim();
            SN2 = SN2.Trim();

            if (GlobalState.LaunchTicks == ComputeSerialKey(SN2))
            {
                result = SN2;
                break;
            }
        }

        return result;
    }
    /// <summary>
    /// Keeps the text after the last backslash, up to the first '&amp;'; for example,
    /// "USBSTOR\X\12345&amp;0" gives "12345".
    /// </summary>
    string DealUsbHid(string fid)
    {
        string[] datas = fid.Split(new char[] { '\\' });
        string res = datas[datas.Length - 1].Split(new char[] { '&' })[0];
        return res;
    }
    /// <summary>
    /// Returns the text between the first two double quotes of a WMI object path.
    /// </summary>
    string GetBaseId(string text)
    {
        string driveNumber;
        int sta1 = 0;
        int end2 = 0;
        sta1 = text.IndexOf("\"");
        end2 = text.IndexOf("\"", sta1 + 1);
        driveNumber = text.Substring(sta1 + 1, end2 - sta1 - 1);
        return driveNumber;
    }
    /// <summary>
    /// Example: for "AB12CD345678", the last eight characters give the digits "345678" and the
    /// letters "CD", and the first four give "12" and "AB". The number becomes 34567812, and adding
    /// 67+68+65+66 yields 34568078. Input shorter than ten characters yields 0.
    /// </summary>
    long ComputeSerialKey(string sNumber)
    {
        string suffixDigits = "";
        string prefixDigits = "";
        string otherChars = "";
        string Number = "";
        // '0' is not in this set, so zeros are added by their character code, like letters.
        string digits = "123456789";
        if (sNumber.Length >= 10)
        {
            int NumberCount = sNumber.Length;
            string SerNumber = sNumber.Substring(0, NumberCount - 8);

            string SerBUUNumber = sNumber.Substring(NumberCount - 8, 8);
            for (int i = 0; i < SerBUUNumber.Length; i++)
            {
                if (digits.Contains(SerBUUNumber.Substring(i, 1)))
                {
                    suffixDigits += SerBUUNumber.Substring(i, 1);
                }
                else
                {
                    otherChars += SerBUUNumber.Substring(i, 1);
                }
            }
            for (int a = 0; a < SerNumber.Length; a++)
            {
                if (digits.Contains(SerNumber.Substring(a, 1)))
                {
                    prefixDigits += SerNumber.Substring(a, 1);
                }
                else
                {
                    otherChars += SerNumber.Substring(a, 1);
                }
            }
            Number = suffixDigits + prefixDigits;
            // Only nine digits are kept for parsing; any extra digits are added by their character
            // code instead.
            if (Number.Length > 9)
            {
                otherChars += Number.Substring(9);
                Number = Number.Substring(0, 9);
            }
            long key = System.Convert.ToInt64(Number);
            for (int i = 0; i < otherChars.Length; i++)
            {
                key += System.Convert.ToInt16(System.Convert.ToChar(otherChars.Substring(i, 1)));
            }
            return key;
        }
        return 0;
    }

    /// <summary>
    /// True when any non-empty slot derives a key equal to the given number.
    /// </summary>
    public bool IsValidUsbKey(long Number)
    {
        string[] mm = ReadDriveSn();
        long ss = Number;
        long ff = 0;
        bool b = false;
        for (int i = 0; i < mm.Length; i++)
        {
            if (!string.IsNullOrEmpty(mm[i]))
            {
                ff = ComputeSerialKey(mm[i]);
                if (ff == ss)
                {
                    b = true;
                    break;
                }
            }
        }
        return b;
    }

    #endregion


    #region Key block
    /// <summary>
    /// Picks the prefix of the entry whose serial derives to GlobalState.LaunchTicks, falling back
    /// to "J:". It then reopens that disk and passes a 512-byte buffer to ReadSector. A tag of 0 is
    /// raised to 1.
    /// </summary>
    internal byte[] BuildKeyBlock(ushort tagNum)
    {
        byte[] returendBin = new byte[512];
        ushort transferNum = 1;
        ushort senseNum = 1;

        string power = "J:";
        DiskInfo ch = new DiskInfo();
        string[] ssn = ch.GetDriveEntries();
        string SN1 = "";
        string SN2 = "";

        if (tagNum == (ushort)0)
        {
            tagNum = (ushort)1;
        }


        for (int zz = 0; zz < ssn.Length; zz++)
        {
            SN1 = ssn[zz].Substring(0, 2);
            SN2 = ssn[zz].Substring(2);

            SN1 = SN1.Trim();
            SN2 = SN2.Trim();

            if (GlobalState.LaunchTicks == ComputeSerialKey(SN2))
            {
                power = SN1;
                break;
            }
        }



        RawDiskAccess.ReopenDisk(power);

        RawDiskAccess.ReadSector(returendBin, transferNum, tagNum, senseNum, power);
        return returendBin;
    }
    #endregion

    #region Usb Shu Zu 随机数
    /// <summary>
    /// The first draw is always kept, then 10*ct+1 further draws each add a value not yet present.
    /// The same seed and ct always give the same order, but a value below ct may never be drawn.
    /// </summary>
    internal System.Collections.ArrayList GenerateRandomIndexes(int ct, int seed)
    {

        System.Collections.ArrayList al = new System.Collections.ArrayList();
        Random r = new Random(seed);
        int sn = r.Next(0, ct);
        al.Add(sn);


        int mm = 0;
        do
        {
            sn = r.Next(0, ct);
            if (!al.Contains(sn))
            {
                al.Add(sn);
            }
            mm++;
        } while (mm <= 10 * ct);


        return al;
    }
    #endregion
}

static class Base64UrlEncoder
{
    /// <summary>
    /// Example: bytes FB FF encode as "+/8=", which becomes "-_8".
    /// </summary>
    internal static string EncodeBase64Url(byte[] b)
    {
        string l = Convert.ToBase64String(b);
        l = l.Split(new char[] { '=' })[0]; // Remove any trailing '='s.
        l = l.Replace('+', '-'); // 62nd char of encoding.
        l = l.Replace('/', '_'); // 63rd char of encoding.
        return l;
    }

    internal static byte[] DecodeBase64Url(string s)
    {
        string text = s;

        try
        {
            text = text.Replace('-', '+'); // 62nd char of encoding.
            text = text.Replace('_', '/'); // 63rd char of encoding.
            // A remainder of 1 gets no padding, so FromBase64String throws outside the try.
            switch (text.Length % 4) // Pad with the appropriate number of '='s.
            {
                case 0: break; // No '='s need to be added.
                case 2: text += "=="; break; // Two '='s need to be added.
                case 3: text += "="; break; // One '=' needs to be added.
            }
        }
        catch (System.Exception e1)
        {
        }

        byte[] b = Convert.FromBase64String(text); // Convert from mime64.
        return b;
    }
}
