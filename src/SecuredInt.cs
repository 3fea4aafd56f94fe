namespace EldaDor
{
	/// <summary>An int kept in a wrapper the screens use for amounts shown while they roll.</summary>
	public struct SecuredInt
	{
		public int Data { get; set; }

		public static implicit operator SecuredInt(int value)
		{
			SecuredInt secured = new SecuredInt();
			secured.Data = value;
			return secured;
		}
	}
}
