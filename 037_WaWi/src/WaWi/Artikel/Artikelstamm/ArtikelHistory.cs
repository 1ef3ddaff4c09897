/*
 * Ties an article's change history to the generic History base. The constructor passes the
 * article, entity parameters for the Varianten table, and the Artikelhistoryzuordnung columns that
 * link article IDs to history IDs.
 */
using DatabaseLibrary.Dal;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Änderungsverfolgung;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base.Helper;

namespace WaWi.Artikel.Artikelstamm
{
public class ArtikelHistory : History
{
	public const string Zeichnungsnummer = "Zeichnungsnummer";

	/// <summary>
	/// Delegates to the main constructor with a null article.
	/// </summary>
	public ArtikelHistory() : this(null)
	{
	}

	public ArtikelHistory(Artikel Artikel) : base(Artikel, EntityParams, Fenvito.Dal.Schema.Tables.Artikelhistoryzuordnung.ArtikelID, Fenvito.Dal.Schema.Tables.Artikelhistoryzuordnung.HistoryID)
	{
	}

	/// <summary>
	/// Builds a new EntityParams instance on every access.
	/// </summary>
	private static EntityParams EntityParams
	{
		get
		{
			return new EntityParams() { EntityBezeichnung = "Artikel", Tabelle = Fenvito.Dal.Schema.Tables.Varianten, EntityGeschlecht = Geschlecht.Maennlich };
		}
	}
}
}
