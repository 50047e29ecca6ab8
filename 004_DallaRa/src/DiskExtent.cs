internal struct DiskExtent
{
	/// <summary>
	/// The 4-byte int is followed by 8-byte longs, so default packing pads this struct before
	/// StartingOffset.
	/// </summary>
	public int DiskNumber;

	public long StartingOffset;

	public long ExtentLength;
}
