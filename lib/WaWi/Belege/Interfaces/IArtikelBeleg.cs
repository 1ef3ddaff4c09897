namespace WaWi.Belege.Interfaces
{
	/// <summary>
	/// Ein Beleg, der Artikelpositionen führt (alle Belege auf BelegBase; nicht die nur gelesenen Beleg_aus_DB).
	/// Lieferbelege gelten damit als in Rechnung gestellt, Rechnungsbelege als retourefähig (BasisArtikelPosition.Save).
	/// </summary>
	public interface IArtikelBeleg : IBeleg
	{
	}
}

namespace WaWi.Belege.Base
{
	public abstract partial class BelegBase : WaWi.Belege.Interfaces.IArtikelBeleg
	{
	}
}
