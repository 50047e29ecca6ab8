namespace DallaRa
{
	public enum SdTransferType : uint
	{
		/// <summary>
		/// Members are implicitly numbered, so reordering them changes their values.
		/// </summary>
		Unspecified,
		CmdOnly,
		SingleBlock,
		MultiBlock,
		MultiBlockNoCmd12
	}
}
