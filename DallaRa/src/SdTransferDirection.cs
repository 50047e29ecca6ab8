namespace DallaRa
{
	public enum SdTransferDirection : uint
	{
		/// <summary>
		/// Unspecified is 0, so default values read as Unspecified.
		/// </summary>
		Unspecified,
		Read,
		Write
	}
}
