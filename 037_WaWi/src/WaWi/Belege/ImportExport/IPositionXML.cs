/*
 * XML position contract that exposes only a read-only integer BelegPosition.
 */
namespace WaWi.Belege.ImportExport
{
    public interface IPositionXML
	{
		int BelegPosition { get; }
	}
}
