namespace DallaRa
{
	public enum SdCommandClass : uint
	{
		/// <summary>
		/// Standard is 0, so an unset field reads as Standard.
		/// </summary>
		Standard,
		AppCmd
	}
}
