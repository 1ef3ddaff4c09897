using System;
using System.Data;

namespace Import.DataSetKlassen.PPS
{
	/// <summary>
	/// The tools read from a project export, which Import.ImportFactorys.PPS.WerkzeugImport writes to the tool master data.
	/// </summary>
	public class WerkzeugDataSet : DataSet
	{
		private readonly WerkzeugDataTable tWerkzeug = new WerkzeugDataTable();

		public WerkzeugDataSet()
			: base("WerkzeugDataSet")
		{
			Tables.Add(tWerkzeug);
		}

		public WerkzeugDataTable Werkzeug
		{
			get { return tWerkzeug; }
		}

		public class WerkzeugDataTable : ImportTabelle<WerkzeugRow>
		{
			public WerkzeugDataTable()
				: base("Werkzeug", b => new WerkzeugRow(b), "Nummer", typeof(string), "Bezeichnung", typeof(string), "Kosten", typeof(decimal), "Notiz", typeof(string))
			{
			}

			public WerkzeugRow NewWerkzeugRow()
			{
				return NeueZeile();
			}

			public void AddWerkzeugRow(WerkzeugRow row)
			{
				Rows.Add(row);
			}
		}

		public class WerkzeugRow : ImportZeile
		{
			internal WerkzeugRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Nummer { get { return Wert<string>("Nummer"); } set { this["Nummer"] = (object)value ?? DBNull.Value; } }
			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public decimal Kosten { get { return Wert<decimal>("Kosten"); } set { this["Kosten"] = value; } }
			public string Notiz { get { return Wert<string>("Notiz"); } set { this["Notiz"] = (object)value ?? DBNull.Value; } }
		}
	}
}
