namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Eine Position eines Fertigungsauftrags, wie sie andere Programmteile weiterreichen.
	/// </summary>
	public interface IFertigungsauftragPositionWCL
	{
	}
}
