using System;
using System.Data;

namespace Import.DataSetKlassen.PPS
{
	/// <summary>
	/// The technologies read from a project export (TechnologieReader, TechImportController), which Import.ImportFactorys.PPS.TechnologieImport writes to the technology tables.
	/// </summary>
	public class TechnologieDataSet : DataSet
	{
		private readonly TechnologieDataTable tTechnologie = new TechnologieDataTable();
		private readonly TechnologiePositionDataTable tTechnologiePosition = new TechnologiePositionDataTable();

		public TechnologieDataSet()
			: base("TechnologieDataSet")
		{
			Tables.Add(tTechnologie);
			Tables.Add(tTechnologiePosition);
			// A position belongs to the head of its technology number: one without head is refused
			// (InvalidConstraintException, which TechImportController counts as a conflict).
			Relations.Add("Technologie_TechnologiePosition", tTechnologie.Columns["Nummer"], tTechnologiePosition.Columns["Technologienummer"]);
		}

		public TechnologieDataTable Technologie
		{
			get { return tTechnologie; }
		}

		public TechnologiePositionDataTable TechnologiePosition
		{
			get { return tTechnologiePosition; }
		}

		public class TechnologieDataTable : ImportTabelle<TechnologieRow>
		{
			public TechnologieDataTable()
				: base("Technologie", b => new TechnologieRow(b), "Nummer", typeof(string), "Matchcode", typeof(string), "Bezeichnung", typeof(string), "Losgröße_Einheit", typeof(string), "Bearbeiternummer", typeof(string), "Bemerkung", typeof(string))
			{
			}

			public TechnologieRow NewTechnologieRow()
			{
				return NeueZeile();
			}
		}

		public class TechnologieRow : ImportZeile
		{
			internal TechnologieRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Nummer { get { return Wert<string>("Nummer"); } set { this["Nummer"] = (object)value ?? DBNull.Value; } }
			public string Matchcode { get { return Wert<string>("Matchcode"); } set { this["Matchcode"] = (object)value ?? DBNull.Value; } }
			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public string Losgröße_Einheit { get { return Wert<string>("Losgröße_Einheit"); } set { this["Losgröße_Einheit"] = (object)value ?? DBNull.Value; } }
			public string Bearbeiternummer { get { return Wert<string>("Bearbeiternummer"); } set { this["Bearbeiternummer"] = (object)value ?? DBNull.Value; } }
			public string Bemerkung { get { return Wert<string>("Bemerkung"); } set { this["Bemerkung"] = (object)value ?? DBNull.Value; } }
		}

		public class TechnologiePositionDataTable : ImportTabelle<TechnologiePositionRow>
		{
			public TechnologiePositionDataTable()
				: base("TechnologiePosition", b => new TechnologiePositionRow(b), "Technologienummer", typeof(string), "Menge", typeof(decimal), "Nummer", typeof(string), "Bezeichnung", typeof(string), "Einheit", typeof(string), "Bemerkung", typeof(string))
			{
			}

			public TechnologiePositionRow NewTechnologiePositionRow()
			{
				return NeueZeile();
			}
		}

		public class TechnologiePositionRow : ImportZeile
		{
			internal TechnologiePositionRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Technologienummer { get { return Wert<string>("Technologienummer"); } set { this["Technologienummer"] = (object)value ?? DBNull.Value; } }
			public decimal Menge { get { return Wert<decimal>("Menge"); } set { this["Menge"] = value; } }
			public string Nummer { get { return Wert<string>("Nummer"); } set { this["Nummer"] = (object)value ?? DBNull.Value; } }
			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public string Einheit { get { return Wert<string>("Einheit"); } set { this["Einheit"] = (object)value ?? DBNull.Value; } }
			public string Bemerkung { get { return Wert<string>("Bemerkung"); } set { this["Bemerkung"] = (object)value ?? DBNull.Value; } }
		}
	}
}
