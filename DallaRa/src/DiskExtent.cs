public struct DiskExtent
{
	/// <summary>
	/// The 4-byte int is followed by 8-byte longs, so default packing pads this struct before
	/// StartingOffset.
	/// </summary>
	public int DiskNumber;

	public long StartingOffset;

	public long ExtentLength;

	public static int GetStructSize()
	{
		return System.Runtime.InteropServices.Marshal.SizeOf(typeof(DiskExtent));
	}

	// The names under which VolumeMapper (__rlib.cs) reads the struct: its size and the disk number.
	public static int afj() { return GetStructSize(); }

	public int afg { get { return DiskNumber; } }
}
