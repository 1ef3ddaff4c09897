using System;
using System.Data;

namespace Import.DataSetKlassen.PPS
{
	/// <summary>
	/// The operations read from a project export, which Import.ImportFactorys.PPS.ArbeitsgangImport writes to the operation master data.
	/// </summary>
	public class ArbeitsgangDataSet : DataSet
	{
		private readonly ArbeitsgangDataTable tArbeitsgang = new ArbeitsgangDataTable();

		public ArbeitsgangDataSet()
			: base("ArbeitsgangDataSet")
		{
			Tables.Add(tArbeitsgang);
		}

		public ArbeitsgangDataTable Arbeitsgang
		{
			get { return tArbeitsgang; }
		}

		public class ArbeitsgangDataTable : ImportTabelle<ArbeitsgangRow>
		{
			public ArbeitsgangDataTable()
				: base("Arbeitsgang", b => new ArbeitsgangRow(b), "Nummer", typeof(string), "Bezeichnung", typeof(string), "TS", typeof(decimal), "TP_Lohn", typeof(decimal), "TP_Maschine", typeof(decimal), "Ausbringeinheit", typeof(string), "Maschinennummer", typeof(string), "_Maschinenkosten_TP__min", typeof(decimal), "_Maschinenkosten_TS__min", typeof(decimal), "Maschinenkosten_Fix", typeof(decimal), "Personalnummer", typeof(string), "_Lohnkosten__min", typeof(decimal))
			{
			}

			public ArbeitsgangRow NewArbeitsgangRow()
			{
				return NeueZeile();
			}
		}

		public class ArbeitsgangRow : ImportZeile
		{
			internal ArbeitsgangRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Nummer { get { return Wert<string>("Nummer"); } set { this["Nummer"] = (object)value ?? DBNull.Value; } }
			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
			public decimal TS { get { return Wert<decimal>("TS"); } set { this["TS"] = value; } }
			public bool IsTSNull() { return IsNull("TS"); }
			public decimal TP_Lohn { get { return Wert<decimal>("TP_Lohn"); } set { this["TP_Lohn"] = value; } }
			public bool IsTP_LohnNull() { return IsNull("TP_Lohn"); }
			public decimal TP_Maschine { get { return Wert<decimal>("TP_Maschine"); } set { this["TP_Maschine"] = value; } }
			public bool IsTP_MaschineNull() { return IsNull("TP_Maschine"); }
			public string Ausbringeinheit { get { return Wert<string>("Ausbringeinheit"); } set { this["Ausbringeinheit"] = (object)value ?? DBNull.Value; } }
			public string Maschinennummer { get { return Wert<string>("Maschinennummer"); } set { this["Maschinennummer"] = (object)value ?? DBNull.Value; } }
			public bool IsMaschinennummerNull() { return IsNull("Maschinennummer"); }
			public decimal _Maschinenkosten_TP__min { get { return Wert<decimal>("_Maschinenkosten_TP__min"); } set { this["_Maschinenkosten_TP__min"] = value; } }
			public bool Is_Maschinenkosten_TP__minNull() { return IsNull("_Maschinenkosten_TP__min"); }
			public decimal _Maschinenkosten_TS__min { get { return Wert<decimal>("_Maschinenkosten_TS__min"); } set { this["_Maschinenkosten_TS__min"] = value; } }
			public bool Is_Maschinenkosten_TS__minNull() { return IsNull("_Maschinenkosten_TS__min"); }
			public decimal Maschinenkosten_Fix { get { return Wert<decimal>("Maschinenkosten_Fix"); } set { this["Maschinenkosten_Fix"] = value; } }
			public bool IsMaschinenkosten_FixNull() { return IsNull("Maschinenkosten_Fix"); }
			public string Personalnummer { get { return Wert<string>("Personalnummer"); } set { this["Personalnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsPersonalnummerNull() { return IsNull("Personalnummer"); }
			public decimal _Lohnkosten__min { get { return Wert<decimal>("_Lohnkosten__min"); } set { this["_Lohnkosten__min"] = value; } }
			public bool Is_Lohnkosten__minNull() { return IsNull("_Lohnkosten__min"); }
		}
	}
}
