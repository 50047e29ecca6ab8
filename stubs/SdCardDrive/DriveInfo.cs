namespace SdCardDrive
{
    /// <summary>
    /// Stand-in for the drive and volume library that DallaRa's SdCardId (the licence SD card's
    /// identification) reads the card's volume serial from: no file holds it, and it is the licence
    /// layer's device access. It lists no drive, so GetSdCardId gives 0 (no card) and GetCardPath
    /// stays empty: any check on the card refuses.
    /// </summary>
    public sealed class DriveInfo
    {
        private DriveInfo()
        {
        }

        public static DriveInfo[] GetDrives()
        {
            return new DriveInfo[0];
        }

        public void Refresh()
        {
        }

        public VolumeInfo GetVolumeInfo()
        {
            return new VolumeInfo();
        }

        public System.IO.DriveInfo GetDriveInfo()
        {
            return null;
        }

        /// <summary>A drive's volume; the stand-in's has no serial (0).</summary>
        public sealed class VolumeInfo
        {
            public uint GetSerialNumber()
            {
                return 0;
            }
        }
    }
}
