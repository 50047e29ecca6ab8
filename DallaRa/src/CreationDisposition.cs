namespace DallaRa
{
	/// <summary>
	/// Values start at 1 with no zero member, so default(CreationDisposition) matches no named
	/// value.
	/// </summary>
	public enum CreationDisposition : uint
	{
		CreateNew = 1u,
		CreateAlways = 2u,
		OpenExisting = 3u,
		OpenAlways = 4u,
		TruncateExisting = 5u
	}
}
