/*
 * Describes the artikelkategorienzuordnung table under a given alias as three column objects, each
 * created in the constructor and bound to this instance.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class ArtikelkategorienzuordnungTable : Table
	{
		public readonly TableColumn KategorienID;
		public readonly TableColumn BasisArtikelID;
		public readonly TableColumn bStruktur;

		public ArtikelkategorienzuordnungTable(string alias) : base("artikelkategorienzuordnung", alias)
		{
			KategorienID = new TableColumn(this, "KategorienID");
			this.primaryKey = KategorienID;

			BasisArtikelID = new TableColumn(this, "BasisArtikelID");
			this.primaryKey = BasisArtikelID;

			bStruktur = new TableColumn(this, "bStruktur");
		}
	}
}
