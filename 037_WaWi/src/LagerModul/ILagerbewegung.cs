namespace LagerModul
{
	/// <summary>
	/// IBeleg inherits this, so every document must provide GetBewegungsObjekt.
	/// </summary>
	public interface ILagerbewegung
	{
		Bewegungsobjekt GetBewegungsObjekt();
	} // public interface ILagerbewegung
}
