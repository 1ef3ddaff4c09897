/*
 * Describes the ausleihe table under a given alias as thirteen column objects. AusleiheID is set
 * as primaryKey, but unlike most tables here, autoInc is not set in this constructor, so it keeps
 * whatever the base class holds.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class AusleiheTable : Table
	{
		public readonly TableColumn AusleiheID;
		public readonly TableColumn AusstattungsID;
		public readonly TableColumn PersID;
		public readonly TableColumn LeihArbID;
		public readonly TableColumn aNachname;
		public readonly TableColumn aVorname;
		public readonly TableColumn dateAusleihe;
		public readonly TableColumn dateRueckgabe;
		public readonly TableColumn dateRueckgabefrist;
		public readonly TableColumn aBemerkungen;
		public readonly TableColumn fpGesamtmenge;
		public readonly TableColumn fpAusgebucht;
		public readonly TableColumn fpRestmenge;

		/// <summary>
		/// Columns are created in declaration order, and each TableColumn receives this, so the
		/// finished instance owns all thirteen of them.
		/// </summary>
		public AusleiheTable(string alias) : base("ausleihe", alias)
		{
			AusleiheID = new TableColumn(this, "AusleiheID");
			this.primaryKey = AusleiheID;

			AusstattungsID = new TableColumn(this, "AusstattungsID");

			PersID = new TableColumn(this, "PersID");

			LeihArbID = new TableColumn(this, "LeihArbID");

			aNachname = new TableColumn(this, "aNachname");

			aVorname = new TableColumn(this, "aVorname");

			dateAusleihe = new TableColumn(this, "dateAusleihe");

			dateRueckgabe = new TableColumn(this, "dateRueckgabe");

			dateRueckgabefrist = new TableColumn(this, "dateRueckgabefrist");

			aBemerkungen = new TableColumn(this, "aBemerkungen");

			// fpGesamtmenge, fpAusgebucht and fpRestmenge are three independent columns. Nothing
			// in this class computes one from the others.
			fpGesamtmenge = new TableColumn(this, "fpGesamtmenge");

			fpAusgebucht = new TableColumn(this, "fpAusgebucht");

			fpRestmenge = new TableColumn(this, "fpRestmenge");
		}
	}
}
