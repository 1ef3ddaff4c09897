using DatabaseLibrary;

namespace Webshop.Shopware
{
	/// <summary>
	/// Der Export der Artikel in den Shop: der Modus des laufenden Exports und die Auswahl der
	/// Varianten, die in den Shop gehören.
	/// </summary>
	public static class ExportGenerator
	{
		/// <summary>
		/// Was der laufende Export schreibt.
		/// </summary>
		public static swModus Modus = swModus.alle;

		/// <summary>
		/// Legt die temporäre Tabelle der zu exportierenden Varianten an (VariantenID,
		/// Kundenartikel 0: die Varianten der Artikel mit dem Kennzeichen Webshop) und gibt ihren
		/// Namen zurück.
		/// </summary>
		public static string Prepare(DB_Connection dbConn)
		{
			const string tabelle = "tmpWebshopExport";
			dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS " + tabelle);
			dbConn.nonquery("CREATE TEMPORARY TABLE " + tabelle + " SELECT v.VariantenID, 0 AS Kundenartikel FROM varianten v " +
				"JOIN basisartikel b ON b.BasisArtikelID = v.BasisArtikelID WHERE b.bWebshop = @webshop", new Parameter("webshop", 1));
			return tabelle;
		}
	}
}
