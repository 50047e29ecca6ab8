/*
 * Declares kernel32 entry points: CreateFile opens a device or file as a SafeFileHandle, and
 * DeviceIoControl overloads send control codes to that handle with differently typed buffers. A
 * handle from CreateFile is what each DeviceIoControl overload takes first. SetLastError lets
 * callers read Marshal.GetLastWin32Error after a false return or an invalid handle.
 */
using System;
using DallaRa;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using System.Windows;
using PdfSharp.Drawing.Layout;
using System.Windows.Interop;

internal sealed class NativeMethods {
	/// <summary>
	/// With CharSet.Unicode and inexact spelling, the marshaler binds to CreateFileW. On failure
	/// the returned handle reports IsInvalid, so check it before use.
	/// </summary>
	[DllImport("kernel32", EntryPoint = "CreateFile", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = false)]
	public static extern SafeFileHandle CreateFile(string fileName, AccessRights desiredAccess, ShareModes shareMode, IntPtr securityAttributes, CreationDisposition creationDisposition, int flagsAndAttributes, IntPtr templateFile);

	/// <summary>
	/// outBufferSize should equal Marshal.SizeOf of ProtocolInfo. Because the struct is
	/// passed by ref, the caller can fill it in before the call.
	/// </summary>
	[DllImport("kernel32", EntryPoint = "DeviceIoControl", SetLastError = true)]
	public static extern bool DeviceIoControl(SafeFileHandle device, IoCtlCode controlCode, IntPtr inBuffer, int inBufferSize, ref ProtocolInfo outBuffer, int outBufferSize, out int bytesReturned, IntPtr overlapped);

	/// <summary>
	/// Because the struct is an out parameter, nothing is copied in before the call; only the
	/// result is copied back.
	/// </summary>
	[DllImport("kernel32", EntryPoint = "DeviceIoControl", SetLastError = true)]
	public static extern bool DeviceIoControl(SafeFileHandle device, IoCtlCode controlCode, IntPtr inBuffer, int inBufferSize, out DiskExtentList outBuffer, int outBufferSize, out int bytesReturned, IntPtr overlapped);

	/// <summary>
	/// The caller allocates and frees the unmanaged buffers, and both sizes are counts of bytes.
	/// </summary>
	[DllImport("kernel32", EntryPoint = "DeviceIoControl", SetLastError = true)]
	public static extern bool DeviceIoControl(SafeFileHandle device, IoCtlCode controlCode, IntPtr inBuffer, int inBufferSize, IntPtr outBuffer, int outBufferSize, out int bytesReturned, IntPtr overlapped);

	/// <summary>
	/// The byte arrays are marshaled for the call's duration, and each size is a byte count within
	/// its array's length.
	/// </summary>
	[DllImport("kernel32", EntryPoint = "DeviceIoControl", SetLastError = true)]
	public static extern bool DeviceIoControl(SafeFileHandle device, IoCtlCode controlCode, byte[] inBuffer, int inBufferSize, byte[] outBuffer, int outBufferSize, out int bytesReturned, IntPtr overlapped);
}
