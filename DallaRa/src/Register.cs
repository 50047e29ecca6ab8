namespace DallaRa
{
	public enum Register : byte
	{
		CSD = 9,
		/// <summary>
		/// CID takes the implicit value 10. Inserting members before it shifts that value.
		/// </summary>
		CID
	}
}
