namespace DallaRa
{
	public enum AccessRights : uint
	{
		/// <summary>
		/// These are single high bits and can be OR'ed together. The uint base is needed because
		/// 2147483648 exceeds int.
		/// </summary>
		GenericRead = 2147483648u,
		GenericWrite = 1073741824u,
		GenericExecute = 536870912u,
		GenericAll = 268435456u
	}
}
