namespace DallaRa
{
	public enum SdResponseType : uint
	{
		/// <summary>
		/// Unspecified is 0, so default values read as Unspecified.
		/// </summary>
		Unspecified,
		None,
		R1,
		R1b,
		R2,
		R3,
		R4,
		R5,
		R5b,
		R6
	}
}
