namespace LagerModul
{
	/// <summary>
	/// IPositionsEinzelObjekt does not inherit this; it declares its own Lagerplatz.
	/// </summary>
	public interface IHasLagerPlatz
	{
		LagerPlatz Lagerplatz { get; set; }
	} // public interface IHasLagerPlatz

}
