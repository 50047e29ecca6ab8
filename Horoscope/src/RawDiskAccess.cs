using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
public sealed partial class RawDiskAccess
{
    public static bool IsOpen;
    public static IntPtr DiskHandle = new IntPtr(-1);
    private static int Success = 1;
    private static int Failure = 0;
    [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError=true)]
    private static extern int CloseHandle(IntPtr handle);
    [DllImport("kernel32.dll", EntryPoint = "WriteFile", SetLastError=true)]
    private static extern bool WriteFile(IntPtr handle, byte[] buffer, ushort bytesToWrite, ref ushort bytesWritten, IntPtr overlapped);
    [DllImport("kernel32.dll", EntryPoint = "ReadFile", SetLastError=true)]
    private static extern bool ReadFile(IntPtr handle, byte[] buffer, ushort bytesToRead, ref ushort bytesRead, IntPtr overlapped);
    [DllImport("Kernel32.dll", EntryPoint = "SetFilePointer", CharSet=CharSet.Auto, SetLastError=true)]
    private static extern long SetFilePointer(IntPtr handle, ushort distanceToMove, ushort distanceToMoveHigh, SeekOrigin2 moveMethod);
    [DllImport("kernel32.dll", EntryPoint = "CreateFile", SetLastError=true)]
    private static extern IntPtr CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);
    private static IntPtr OpenDevice(string name)
    {
        IntPtr ptr = CreateFile("\\\\.\\" + name, 3221225472u, 2u, IntPtr.Zero, 3u, 0u, IntPtr.Zero);
        if (ptr.ToInt32() == -1)
        {
            throw new Exception(Marshal.GetLastWin32Error().ToString());
        }
        return ptr;
    }
    private static IntPtr OpenPath(string path)
    {
        IntPtr ptr = CreateFile(path, 384u, 3u, IntPtr.Zero, 3u, 0u, IntPtr.Zero);
        if (ptr.ToInt32() == -1)
        {
            throw new Exception(Marshal.GetLastWin32Error().ToString());
        }
        return ptr;
    }
    public static bool HasHandle()
    {
        return DiskHandle.ToInt32() != -1;
    }
    private static IntPtr GetHandle(string name)
    {
        if (HasHandle())
        {
            return DiskHandle;
        }
        IntPtr ptr = OpenDevice(name);
        if (ptr.ToInt32() == -1)
        {
            return new IntPtr(-1);
        }
        return ptr;
    }
    public static void CloseDisk()
    {
        if (DiskHandle.ToInt32() != -1)
        {
            CloseHandle(DiskHandle);
            DiskHandle = new IntPtr(-1);
        }
    }
    public static void ReopenDisk(string name)
    {
        if (HasHandle())
        {
            CloseDisk();
        }
        DiskHandle = GetHandle(name);
        CloseDisk();
    }
    public static int WriteSector(byte[] buffer, ushort cylinder, ushort sector, ushort head, string driveName)
    {
        ushort num = 0;
        if (!HasHandle())
        {
            DiskHandle = GetHandle(driveName);
        }
        if (DiskHandle.ToInt32() == -1)
        {
            return Failure;
        }
        SetFilePointer(DiskHandle, (ushort)(sector * 512), 0, SeekOrigin2.Begin);
        if (WriteFile(DiskHandle, buffer, 512, ref num, IntPtr.Zero))
        {
            return Success;
        }
        return Failure;
    }
    public static int WriteSectorAlt(byte[] buffer, ushort cylinder, ushort sector, ushort head, string driveName)
    {
        ushort num = 0;
        if (!HasHandle())
        {
            DiskHandle = GetHandle(driveName);
        }
        if (DiskHandle.ToInt32() == -1)
        {
            return Failure;
        }
        SetFilePointer(DiskHandle, (ushort)(sector * 512), 0, SeekOrigin2.Begin);
        if (WriteFile(DiskHandle, buffer, 512, ref num, IntPtr.Zero))
        {
            return Success;
        }
        return Failure;
    }
    public static int ReadSector(byte[] buffer, ushort cylinder, ushort sector, ushort head, string driveName)
    {
        ushort num = 1;
        if (!HasHandle())
        {
            DiskHandle = GetHandle(driveName);
        }
        if (DiskHandle.ToInt32() == -1)
        {
            return Failure;
        }
        SetFilePointer(DiskHandle, (ushort)(sector * 512), 0, SeekOrigin2.Begin);
        if (ReadFile(DiskHandle, buffer, 512, ref num, IntPtr.Zero))
        {
            return Success;
        }
        return Failure;
    }
}
