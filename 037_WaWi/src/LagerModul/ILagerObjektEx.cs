namespace LagerModul
{
	/// <summary>
	/// Adds Save to ILagerObjekt, which itself declares no persistence member.
	/// </summary>
	public interface ILagerObjektEx:ILagerObjekt
	{
		void Save();
	} // public interface ILagerObjektEx
}
