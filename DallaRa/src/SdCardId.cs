#region Namespaces


using System;
using SdCardDrive;

#endregion




namespace DallaRa                                  
{
    #region Class SdCardId
    public class SdCardId
    {
        #region Static Fields
        static string sdPath;
        #endregion

        #region Public Methdos
        //********************************************************************
        // Function: GetSdCardId()
        /// <summary>
        /// Gets the Card's SerialId, which is also called the volume ID.
        /// </summary>
        /// <returns>
        /// Returns the Card's SerialId if the device is accessible 
        /// and there are no errors; 0 otherwise.
        /// </returns>
        //********************************************************************
        public static uint GetSdCardId()
        {
            uint cardid = 0;
            try
            {
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    drive.Refresh();
                    // The serial is rendered as hex and parsed back, giving the same number; the
                    // first drive with a nonzero serial wins.
                    cardid = Convert.ToUInt32(Convert.ToString((long)drive.GetVolumeInfo().GetSerialNumber(), 16).PadLeft(8, '0'), 16);
                    if (cardid > 0)
                    {

                        // The root path is cached for GetCardPath, so that returns null until
                        // GetSdCardId has found a drive.
                        sdPath = drive.GetDriveInfo().RootDirectory.ToString();
                        break;
                    }
                }
            }
            catch (Exception)
            {

            }
            return cardid;
        }


        public static string GetCardPath()
        {
            string path = string.Empty;
            path = sdPath;
            return path;
        }

        #endregion


    }
    #endregion
}
