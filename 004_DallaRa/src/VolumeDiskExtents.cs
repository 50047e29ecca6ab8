/// <summary>
/// Only one DiskExtent is held inline, so a volume spanning several disks reports just its first
/// extent here.
/// </summary>
public struct VolumeDiskExtents
{
	public int NumberOfDiskExtents;

	public DiskExtent Extents;
}
