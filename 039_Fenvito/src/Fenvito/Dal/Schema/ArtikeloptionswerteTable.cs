/*
 * Describes the artikeloptionswerte table under a given alias as eleven column objects, with
 * ArtikelOptionsWerteID as primaryKey and autoInc set.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class ArtikeloptionswerteTable : Table
	{
		public readonly TableColumn ArtikelOptionsWerteID;
		public readonly TableColumn WerteID;
		public readonly TableColumn ArtikelOptionID;
		public readonly TableColumn fpEK;
		public readonly TableColumn fpPL1;
		public readonly TableColumn fpPL2;
		public readonly TableColumn fpPL3;
		public readonly TableColumn fpPL4;
		public readonly TableColumn fpPl5;
		public readonly TableColumn fpPL6;
		public readonly TableColumn AufschlagInProzent;

		/// <summary>
		/// The base constructor runs before this body, so the table name and alias are already in
		/// place when each TableColumn receives this.
		/// </summary>
		public ArtikeloptionswerteTable(string alias) : base("artikeloptionswerte", alias)
		{
			ArtikelOptionsWerteID = new TableColumn(this, "ArtikelOptionsWerteID");
			this.primaryKey = ArtikelOptionsWerteID;
			this.autoInc = true;

			WerteID = new TableColumn(this, "WerteID");

			// This column name matches the key column of ArtikeloptionTable, but this class
			// declares no link between the two tables.
			ArtikelOptionID = new TableColumn(this, "ArtikelOptionID");

			fpEK = new TableColumn(this, "fpEK");

			fpPL1 = new TableColumn(this, "fpPL1");

			fpPL2 = new TableColumn(this, "fpPL2");

			fpPL3 = new TableColumn(this, "fpPL3");

			fpPL4 = new TableColumn(this, "fpPL4");

			fpPl5 = new TableColumn(this, "FPPL5");

			fpPL6 = new TableColumn(this, "fpPL6");

			AufschlagInProzent = new TableColumn(this, "AufschlagInProzent");
		}
	}
}
