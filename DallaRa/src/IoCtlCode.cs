namespace DallaRa
{
	/// <summary>
	/// Each value is a complete packed control code. Copy them whole rather than editing parts.
	/// </summary>
	public enum IoCtlCode : uint
	{
		SffdiskQueryDeviceProtocol = 466560u,
		SffdiskDeviceCommand = 499332u,
		VolumeGetVolumeDiskExtents = 5636096u
	}
}
