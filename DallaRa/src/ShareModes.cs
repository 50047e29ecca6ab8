namespace DallaRa
{
	public enum ShareModes : uint
	{
		FileShareRead = 1u,
		/// <summary>
		/// FileShareWrite is implicitly 2, which keeps the three members usable as combinable bit
		/// flags.
		/// </summary>
		FileShareWrite,
		FileShareDelete = 4u
	}
}
