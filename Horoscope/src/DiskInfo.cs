/*
 * Finds logical drives on USB physical disks through WMI, pairing each drive name with a serial
 * cut from the disk's PNPDeviceID. GetDriveEntries runs LoadUsbDrives, which refills the shared
 * driveCount, driveNames and serials, then joins the first driveCount pairs. The remaining methods
 * are standalone helpers.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;

public sealed class DiskInfo {
    private int driveCount;

    public string[] GetDriveEntries() {
        LoadUsbDrives();

        string[] hdd = new string[driveCount];
        for (int i = 0; i < driveCount; i++)
            hdd[i] = driveNames[i] + serials[i];

        return hdd;
    }

    /// <summary>
    /// Adds each UTF-8 byte modulo 9, so "AB" gives 2 + 3 = 5. A null string throws inside the try
    /// and yields 0.
    /// </summary>
    internal static int ChecksumMod9(string str) {
        int sum;
        sum = 0;

        try {
            byte[] ascii;
            ascii = System.Text.Encoding.UTF8.GetBytes(str);

            for (int i = 0; i < ascii.Length; i++) {
                sum = sum + (ascii[i] % 9);
            }
        } catch (Exception) {
        }

        return sum;
    }

    /// <summary>
    /// These have a fixed capacity of ten, and an eleventh matching partition throws
    /// IndexOutOfRangeException.
    /// </summary>
    private string[] serials = new string[10];
    private string[] driveNames = new string[10];

	private void LoadUsbDrives() {
		driveCount = 0;

        string[] driveLetter;
        string driveName;
        string diskNoStr;

        string pathPartition, pathDiskDrive;
        pathPartition = "SELECT * FROM Win32_LogicalDiskToPartition";
        pathDiskDrive = "SELECT * FROM Win32_DiskDrive";

		System.Management.ManagementObjectSearcher objPartition =
			new System.Management.ManagementObjectSearcher(pathPartition);

		System.Management.ManagementObjectSearcher objDiskDrive;

		foreach (System.Management.ManagementObject objPart in objPartition.Get()) {
            driveLetter = null;

            // An antecedent such as "Disk #1, Partition #0" is cut to "Disk #1", and Remove(0, 6)
            // drops "Disk #" to leave "1".
            driveName = ExtractQuotedValue(objPart["Dependent"].ToString());
            diskNoStr = ExtractQuotedValue(objPart["Antecedent"].ToString());
            driveLetter = diskNoStr.Split(new Char[] { ',' });
            diskNoStr = driveLetter[0].Remove(0, 6).Trim();

			objDiskDrive = new System.Management.ManagementObjectSearcher(pathDiskDrive);

			foreach (System.Management.ManagementObject objDrive in objDiskDrive.Get()) {
				// & evaluates both sides. The name must be \\.\PHYSICALDRIVE followed by that disk
				// number.
				if ((objDrive["Name"].ToString() == ("\\\\.\\PHYSICALDRIVE" + diskNoStr)) &
                    (objDrive["InterfaceType"].ToString() == "USB")) {
                        serials[driveCount] = ExtractSerial(objDrive["PNPDeviceID"].ToString());
                        driveNames[driveCount] = driveName;
                    driveCount++;
				}
			}
		}
    }

	/// <summary>
	/// Keeps the last backslash segment up to its first '&amp;', so "USBSTOR\X\ABC123&amp;0" yields
	/// "ABC123".
	/// </summary>
	private string ExtractSerial(string str) {
		string serial;
		string[] endSplit, endSplit2;

		endSplit = str.Split(new Char[] { '\\' });
		endSplit2 = endSplit[(endSplit.Length - 1)].Split(new Char[] { '&' });

		serial = endSplit2[0];

		return serial;
	}

    /// <summary>
    /// Returns the text between the first two double quotes. With fewer than two quotes the length
    /// goes negative and Substring throws.
    /// </summary>
    private string ExtractQuotedValue(string str) {
        string result = "";
        int a, b;

        a = str.IndexOf("\"");
        b = str.IndexOf("\"", (a + 1));

        result = str.Substring(a + 1, (b - a) - 1);
        return result;
    }

    /// <summary>
    /// Strings shorter than 10 return 0. Digits among the last eight characters form one number,
    /// and every other character adds its character code, so "AB12C34567" gives 1234567 + 65 + 66 +
    /// 67 = 1234765. If none of those eight is a digit, Convert.ToInt64 throws.
    /// </summary>
    public long ComputeSerialSum(string str) {
        string ch1 = "0123456789", ch2 = "";
        long val2 = 0;

        if (str.Length < 10)
            return 0;

        long len = str.Length, j = 0;
        string str1 = str.Substring(0, (int)(len - 8));
        string str2 = str.Substring((int)(len - 8), 8);

        for (int i = 0; i < str2.Length; i++) {
            if (ch1.Contains(str2.Substring(i, 1)))
                ch2 = ch2 + str2.Substring(i, 1);
            else
                str1 = str1 + str2.Substring(i, 1);
        }

        val2 = Convert.ToInt64(ch2);
        for (int i = 0; i < str1.Length; i++)
            val2 = val2 + Convert.ToInt16(Convert.ToChar(str1.Substring(i, 1)));

        return val2;
    }

    public string GetSectorCount(string serialNumber) {
        string val = "Error";
        try {
            // Escapes backslashes and single quotes for the WQL literal, with null counting as
            // empty. The last matching drive's TotalSectors wins, and "Error" means no match or an
            // exception.
            string escapedSerial = (serialNumber ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
            System.Management.ManagementObjectSearcher objPartition =
                new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive WHERE SerialNumber = '" + escapedSerial + "'");

            foreach (System.Management.ManagementObject objPart in objPartition.Get())
                val = objPart["TotalSectors"].ToString();
        }
        catch (Exception) {
            val = "Error";
        }

        return val;
    }
}
