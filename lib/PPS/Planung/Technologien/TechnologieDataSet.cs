using System;
using System.Data;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Data of the technology print (TechnologieDruck.TechDrucken): the technology's head and its positions
	/// (work steps with their resources, materials and assemblies), handed to the report.
	/// </summary>
	public class TechnologieDataSet : DataSet
	{
		public readonly TechnologieDataTable Technologie = new TechnologieDataTable();
		public readonly TechnologiePositionDataTable TechnologiePosition = new TechnologiePositionDataTable();

		public TechnologieDataSet() : base("TechnologieDataSet")
		{
			Tables.Add(Technologie);
			Tables.Add(TechnologiePosition);
		}

		public class TechnologieDataTable : DataTable
		{
			public TechnologieDataTable() : base("Technologie")
			{
				Columns.Add("DatumVon", typeof(DateTime));
				Columns.Add("Nummer", typeof(string));
				Columns.Add("Bezeichnung", typeof(string));
				Columns.Add("ZeichNummer", typeof(string));
				Columns.Add("GültigVon", typeof(DateTime));
				Columns.Add("GültigBis", typeof(DateTime));
				Columns.Add("Bearbeiter", typeof(string));
				Columns.Add("Losgröße", typeof(string));
				Columns.Add("Version", typeof(int));
				Columns.Add("Kurztext", typeof(string));
				Columns.Add("Langtext", typeof(string));
			}

			public TechnologieRow NewTechnologieRow() { return (TechnologieRow)NewRow(); }
			public void AddTechnologieRow(TechnologieRow row) { Rows.Add(row); }
			protected override Type GetRowType() { return typeof(TechnologieRow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TechnologieRow(builder); }
		}

		public class TechnologieRow : DataRow
		{
			internal TechnologieRow(DataRowBuilder builder) : base(builder) { }

			public DateTime DatumVon { get { return (DateTime)this["DatumVon"]; } set { this["DatumVon"] = value; } }
			public string Nummer { get { return (string)this["Nummer"]; } set { this["Nummer"] = value; } }
			public string Bezeichnung { get { return (string)this["Bezeichnung"]; } set { this["Bezeichnung"] = value; } }
			public string ZeichNummer { get { return (string)this["ZeichNummer"]; } set { this["ZeichNummer"] = value; } }
			public DateTime GültigVon { get { return (DateTime)this["GültigVon"]; } set { this["GültigVon"] = value; } }
			public DateTime GültigBis { get { return (DateTime)this["GültigBis"]; } set { this["GültigBis"] = value; } }
			public string Bearbeiter { get { return (string)this["Bearbeiter"]; } set { this["Bearbeiter"] = value; } }
			public string Losgröße { get { return (string)this["Losgröße"]; } set { this["Losgröße"] = value; } }
			public int Version { get { return (int)this["Version"]; } set { this["Version"] = value; } }
			public string Kurztext { get { return (string)this["Kurztext"]; } set { this["Kurztext"] = value; } }
			public string Langtext { get { return (string)this["Langtext"]; } set { this["Langtext"] = value; } }
		}

		public class TechnologiePositionDataTable : DataTable
		{
			public TechnologiePositionDataTable() : base("TechnologiePosition")
			{
				Columns.Add("PositionsNummer", typeof(string));
				Columns.Add("Typ", typeof(string));
				Columns.Add("Nummer", typeof(string));
				Columns.Add("Bezeichnung", typeof(string));
				Columns.Add("Beschreibung", typeof(string));
				Columns.Add("Kurztext", typeof(string));
				Columns.Add("Langtext", typeof(string));
			}

			public TechnologiePositionRow NewTechnologiePositionRow() { return (TechnologiePositionRow)NewRow(); }
			public void AddTechnologiePositionRow(TechnologiePositionRow row) { Rows.Add(row); }
			protected override Type GetRowType() { return typeof(TechnologiePositionRow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TechnologiePositionRow(builder); }
		}

		public class TechnologiePositionRow : DataRow
		{
			internal TechnologiePositionRow(DataRowBuilder builder) : base(builder) { }

			public string PositionsNummer { get { return (string)this["PositionsNummer"]; } set { this["PositionsNummer"] = value; } }
			public string Typ { get { return (string)this["Typ"]; } set { this["Typ"] = value; } }
			public string Nummer { get { return (string)this["Nummer"]; } set { this["Nummer"] = value; } }
			public string Bezeichnung { get { return (string)this["Bezeichnung"]; } set { this["Bezeichnung"] = value; } }
			public string Beschreibung { get { return (string)this["Beschreibung"]; } set { this["Beschreibung"] = value; } }
			public string Kurztext { get { return (string)this["Kurztext"]; } set { this["Kurztext"] = value; } }
			public string Langtext { get { return (string)this["Langtext"]; } set { this["Langtext"] = value; } }
		}
	}
}
