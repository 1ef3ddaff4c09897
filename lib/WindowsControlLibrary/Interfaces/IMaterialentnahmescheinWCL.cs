namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Materialentnahmeschein eines Fertigungsauftrags (über ObjectSupport geladen).
	/// </summary>
	public interface IMaterialentnahmescheinWCL
	{
	}
}
