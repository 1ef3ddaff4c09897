using DatabaseLibrary.Base;

namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Verweis-Steuerelement (z.B. E-Mail- oder Telefonverweis), das für einen Teilnehmer
	/// eine Aktion auslöst: es kennt den Datensatz, den Typ des Teilnehmers, den
	/// Ansprechpartner und den angezeigten Namen.
	/// </summary>
	public interface IZephirLinkControl
	{
		IDatensatz Datensatz { set; }

		TeilnehmerTyp TeilnehmerTyp { set; }

		int AnspID { set; }

		string Vollname { get; set; }
	}
}
