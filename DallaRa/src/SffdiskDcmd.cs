namespace DallaRa
{
	public enum SffdiskDcmd : uint
	{
		/// <summary>
		/// Values follow declaration order from 0, so keep this order.
		/// </summary>
		GetVersion,
		LockChannel,
		UnlockChannel,
		DeviceCommand
	}
}
