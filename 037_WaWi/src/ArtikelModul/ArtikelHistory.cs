/*
 * Ties the generic change-history base class to base articles: the constructor passes the article,
 * a description of the entity (its name, table and grammatical gender) and the ArtikelID and
 * HistoryID columns of the article-to-history assignment table on to the base class.
 */
using WindowsControlLibrary.Base.Helper;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using FormularModul;
using LagerModul;
using Logistik;
using Stammdaten;
using WindowsControlLibrary.Base;
using Fenvito.Dal;
using Fenvito.Dal.Schema;

namespace ArtikelModul
{
	public class ArtikelHistory : WindowsControlLibrary.Änderungsverfolgung.History
	{
		public const string Zeichnungsnummer = "Zeichnungsnummer";

		/// <summary>
		/// Builds a fresh instance on every access, so no caller shares or alters one stored
		/// object.
		/// </summary>
		private static EntityParams EntityParams
		{
			get { return new EntityParams { EntityBezeichnung = "Artikel", Tabelle = Fenvito.Dal.Schema.Tables.Basisartikel, EntityGeschlecht = Geschlecht.Neuter }; }
		}

		public ArtikelHistory(BasisArtikel basisartikel) : base(basisartikel, EntityParams, Fenvito.Dal.Schema.Tables.Artikelhistoryzuordnung.ArtikelID, Fenvito.Dal.Schema.Tables.Artikelhistoryzuordnung.HistoryID) { }
		public ArtikelHistory() : this(null) { }
	}
}
