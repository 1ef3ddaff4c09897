/*
 * Describes the bonitaet table. The constructor forwards the table name and alias to Table,
 * creates a TableColumn bound to this instance for every readonly field, and marks BoniID as the
 * auto-increment primary key.
 */
namespace Fenvito.Dal.Schema
{
	using DatabaseLibrary.Dal;

	public sealed class BonitaetTable : Table
	{
		public readonly TableColumn BoniID;
		public readonly TableColumn ZErfID;
		public readonly TableColumn LiefererfahrungID;
		public readonly TableColumn dateAnfragedatum;
		public readonly TableColumn MitarbID;
		public readonly TableColumn aBoniInfo;
		public readonly TableColumn fpKapital;
		public readonly TableColumn fpKreditLimit;
		public readonly TableColumn fpKreditAuskunft;
		public readonly TableColumn aUmsatzJahr;
		public readonly TableColumn aBoniIndex;
		public readonly TableColumn aHandelsRegNr;

		public BonitaetTable(string alias)
			: base("bonitaet", alias)
		{
			// The primaryKey and autoInc assignments that follow rely on this field already
			// holding the column. The remaining columns may be created in any order, since each
			// only receives this and its name.
			BoniID = new TableColumn(this, "BoniID");
			this.primaryKey = BoniID;
			this.autoInc = true;
			ZErfID = new TableColumn(this, "ZErfID");
			LiefererfahrungID = new TableColumn(this, "LiefererfahrungID");
			dateAnfragedatum = new TableColumn(this, "dateAnfragedatum");
			MitarbID = new TableColumn(this, "MitarbID");
			aBoniInfo = new TableColumn(this, "aBoniInfo");
			fpKapital = new TableColumn(this, "fpKapital");
			fpKreditLimit = new TableColumn(this, "fpKreditLimit");
			fpKreditAuskunft = new TableColumn(this, "fpKreditAuskunft");
			aUmsatzJahr = new TableColumn(this, "aUmsatzJahr");
			aBoniIndex = new TableColumn(this, "aBoniIndex");
			aHandelsRegNr = new TableColumn(this, "aHandelsRegNr");
		}
	}
}
