using System.Collections.Generic;
using System.IO;

/// <summary>
/// The removable drives that VolumeLocator (DriveManager.cs) reads the USB licence key from: each
/// drive derives its keys and hands back the primary one. This is the licence layer, and no file
/// holds it: this stand-in finds no drive, so no key is read, FindVolumeSerial gives 0 and the
/// USB-key check stays refused.
/// </summary>
public sealed class RemovableDrive
{
    private RemovableDrive()
    {
    }

    public static List<RemovableDrive> GetRemovableDrives()
    {
        return new List<RemovableDrive>();
    }

    public void DeriveKeys()
    {
    }

    public DriveKey GetPrimaryKey()
    {
        return new DriveKey();
    }

    public DriveInfo GetDrive()
    {
        return null;
    }

    /// <summary>A key of a drive; the stand-in holds none (0).</summary>
    public sealed class DriveKey
    {
        public long GetValue()
        {
            return 0;
        }
    }
}
