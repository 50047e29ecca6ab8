/// <summary>
/// Only one DiskExtent is held inline, so a volume spanning several disks reports just its first
/// extent here.
/// </summary>
public struct VolumeDiskExtents
{
	public int NumberOfDiskExtents;

	public DiskExtent Extents;

	// The names under which VolumeMapper (__rlib.cs) reads the struct: its size, the extent count, the inline extent.
	public static int aff()
	{
		return System.Runtime.InteropServices.Marshal.SizeOf(typeof(VolumeDiskExtents));
	}

	public int afd { get { return NumberOfDiskExtents; } }

	public DiskExtent afe { get { return Extents; } }
}
