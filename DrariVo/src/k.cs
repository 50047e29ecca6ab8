/*
 * Declares Win32 entry points from kernel32. ga maps to CreateFile, and gb, gc, gd and ge are four
 * signatures of DeviceIoControl that differ only in how their input and output buffers are passed.
 * A caller opens a device with ga and passes the returned SafeFileHandle to one of the others.
 * SetLastError is set on each, so after a false return Marshal.GetLastWin32Error gives the reason.
 */
using System;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using CityDB;
using DallaRa;
using Microsoft.VisualBasic;
using Microsoft.Win32.SafeHandles;
using System.Resources;


namespace DrariVo
{
    internal sealed class k
    {
        // Methods
        [DllImport("kernel32", EntryPoint = "CreateFile", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern SafeFileHandle ga(string p0, AccessRights p1, ShareModes p2, IntPtr p3, CreationDisposition p4, int p5, IntPtr p6);
        [DllImport("kernel32", EntryPoint = "DeviceIoControl", SetLastError = true)]
        public static extern bool gb(SafeFileHandle p0, IoCtlCode p1, IntPtr p2, int p3, ref ProtocolInfo p4, int p5, out int p6, IntPtr p7);
        [DllImport("kernel32", EntryPoint = "DeviceIoControl", SetLastError = true)]
        public static extern bool gc(SafeFileHandle p0, IoCtlCode p1, IntPtr p2, int p3, out VolumeDiskExtents p4, int p5, out int p6, IntPtr p7);
        [DllImport("kernel32", EntryPoint = "DeviceIoControl", SetLastError = true)]
        public static extern bool gd(SafeFileHandle p0, IoCtlCode p1, IntPtr p2, int p3, IntPtr p4, int p5, out int p6, IntPtr p7);
        /// <summary>
        /// Byte arrays serve as the input and output buffers; p3 and p5 give their sizes in bytes,
        /// and p6 receives the number of bytes written.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "DeviceIoControl", SetLastError = true)]
        public static extern bool ge(SafeFileHandle p0, IoCtlCode p1, byte[] p2, int p3, byte[] p4, int p5, out int p6, IntPtr p7);
    }

    internal delegate void bb();

}
