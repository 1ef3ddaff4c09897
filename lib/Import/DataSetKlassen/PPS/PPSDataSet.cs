using System;
using System.Data;

namespace Import.DataSetKlassen.PPS
{
	/// <summary>
	/// The production records of an import file (tools, machines, operations, technologies and their positions), which Import.ImportFactorys.PPS.PPSImport writes to the PPS tables.
	/// </summary>
	public class PPSDataSet : DataSet
	{
		private readonly WerkzeugDataTable tWerkzeug = new WerkzeugDataTable();
		private readonly MaschineDataTable tMaschine = new MaschineDataTable();
		private readonly ArbeitsgangDataTable tArbeitsgang = new ArbeitsgangDataTable();
		private readonly TechnologieDataTable tTechnologie = new TechnologieDataTable();
		private readonly TechnologiePositionDataTable tTechnologiePosition = new TechnologiePositionDataTable();

		public PPSDataSet()
			: base("PPSDataSet")
		{
			Tables.Add(tWerkzeug);
			Tables.Add(tMaschine);
			Tables.Add(tArbeitsgang);
			Tables.Add(tTechnologie);
			Tables.Add(tTechnologiePosition);
		}

		public WerkzeugDataTable Werkzeug
		{
			get { return tWerkzeug; }
		}

		public MaschineDataTable Maschine
		{
			get { return tMaschine; }
		}

		public ArbeitsgangDataTable Arbeitsgang
		{
			get { return tArbeitsgang; }
		}

		public TechnologieDataTable Technologie
		{
			get { return tTechnologie; }
		}

		public TechnologiePositionDataTable TechnologiePosition
		{
			get { return tTechnologiePosition; }
		}

		public class WerkzeugDataTable : ImportTabelle<WerkzeugRow>
		{
			public WerkzeugDataTable()
				: base("Werkzeug", b => new WerkzeugRow(b), "Werkzeugnummer", typeof(string), "Bezeichnung", typeof(string), "Kosten", typeof(decimal), "Notiz", typeof(string))
			{
			}

			public WerkzeugRow NewWerkzeugRow()
			{
				return NeueZeile();
			}
		}

		public class WerkzeugRow : ImportZeile
		{
			internal WerkzeugRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Werkzeugnummer { get { return Wert<string>("Werkzeugnummer"); } set { this["Werkzeugnummer"] = (object)value ?? DBNull.Value; } }
			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public decimal Kosten { get { return Wert<decimal>("Kosten"); } set { this["Kosten"] = value; } }
			public bool IsKostenNull() { return IsNull("Kosten"); }
			public string Notiz { get { return Wert<string>("Notiz"); } set { this["Notiz"] = (object)value ?? DBNull.Value; } }
			public bool IsNotizNull() { return IsNull("Notiz"); }
		}

		public class MaschineDataTable : ImportTabelle<MaschineRow>
		{
			public MaschineDataTable()
				: base("Maschine", b => new MaschineRow(b), "Maschinennummer", typeof(string), "Bezeichnung", typeof(string), "Matchcode", typeof(string), "_Serien_Nr_", typeof(string), "Kosten_TS_pro_Minute", typeof(decimal), "Kosten_TP_pro_Minute", typeof(decimal), "Kosten_Fix", typeof(decimal))
			{
			}

			public MaschineRow NewMaschineRow()
			{
				return NeueZeile();
			}
		}

		public class MaschineRow : ImportZeile
		{
			internal MaschineRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Maschinennummer { get { return Wert<string>("Maschinennummer"); } set { this["Maschinennummer"] = (object)value ?? DBNull.Value; } }
			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public string Matchcode { get { return Wert<string>("Matchcode"); } set { this["Matchcode"] = (object)value ?? DBNull.Value; } }
			public bool IsMatchcodeNull() { return IsNull("Matchcode"); }
			public string _Serien_Nr_ { get { return Wert<string>("_Serien_Nr_"); } set { this["_Serien_Nr_"] = (object)value ?? DBNull.Value; } }
			public bool Is_Serien_Nr_Null() { return IsNull("_Serien_Nr_"); }
			public decimal Kosten_TS_pro_Minute { get { return Wert<decimal>("Kosten_TS_pro_Minute"); } set { this["Kosten_TS_pro_Minute"] = value; } }
			public bool IsKosten_TS_pro_MinuteNull() { return IsNull("Kosten_TS_pro_Minute"); }
			public decimal Kosten_TP_pro_Minute { get { return Wert<decimal>("Kosten_TP_pro_Minute"); } set { this["Kosten_TP_pro_Minute"] = value; } }
			public bool IsKosten_TP_pro_MinuteNull() { return IsNull("Kosten_TP_pro_Minute"); }
			public decimal Kosten_Fix { get { return Wert<decimal>("Kosten_Fix"); } set { this["Kosten_Fix"] = value; } }
			public bool IsKosten_FixNull() { return IsNull("Kosten_Fix"); }
		}

		public class ArbeitsgangDataTable : ImportTabelle<ArbeitsgangRow>
		{
			public ArbeitsgangDataTable()
				: base("Arbeitsgang", b => new ArbeitsgangRow(b), "Nummer", typeof(string), "Bezeichnung", typeof(string), "Ausbringeinheit", typeof(string), "TS", typeof(decimal), "TP_Lohn", typeof(decimal), "TP_Maschine", typeof(decimal), "Maschinennummer", typeof(string), "Maschinenkosten_TS_pro_Minute", typeof(decimal), "Maschinenkosten_TP_pro_Minute", typeof(decimal), "Maschinenkosten_Fix", typeof(decimal), "Personalnummer", typeof(string), "Lohnkosten_pro_Minute", typeof(decimal))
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
			public string Ausbringeinheit { get { return Wert<string>("Ausbringeinheit"); } set { this["Ausbringeinheit"] = (object)value ?? DBNull.Value; } }
			public decimal TS { get { return Wert<decimal>("TS"); } set { this["TS"] = value; } }
			public bool IsTSNull() { return IsNull("TS"); }
			public decimal TP_Lohn { get { return Wert<decimal>("TP_Lohn"); } set { this["TP_Lohn"] = value; } }
			public bool IsTP_LohnNull() { return IsNull("TP_Lohn"); }
			public decimal TP_Maschine { get { return Wert<decimal>("TP_Maschine"); } set { this["TP_Maschine"] = value; } }
			public bool IsTP_MaschineNull() { return IsNull("TP_Maschine"); }
			public string Maschinennummer { get { return Wert<string>("Maschinennummer"); } set { this["Maschinennummer"] = (object)value ?? DBNull.Value; } }
			public bool IsMaschinennummerNull() { return IsNull("Maschinennummer"); }
			public decimal Maschinenkosten_TS_pro_Minute { get { return Wert<decimal>("Maschinenkosten_TS_pro_Minute"); } set { this["Maschinenkosten_TS_pro_Minute"] = value; } }
			public bool IsMaschinenkosten_TS_pro_MinuteNull() { return IsNull("Maschinenkosten_TS_pro_Minute"); }
			public decimal Maschinenkosten_TP_pro_Minute { get { return Wert<decimal>("Maschinenkosten_TP_pro_Minute"); } set { this["Maschinenkosten_TP_pro_Minute"] = value; } }
			public bool IsMaschinenkosten_TP_pro_MinuteNull() { return IsNull("Maschinenkosten_TP_pro_Minute"); }
			public decimal Maschinenkosten_Fix { get { return Wert<decimal>("Maschinenkosten_Fix"); } set { this["Maschinenkosten_Fix"] = value; } }
			public bool IsMaschinenkosten_FixNull() { return IsNull("Maschinenkosten_Fix"); }
			public string Personalnummer { get { return Wert<string>("Personalnummer"); } set { this["Personalnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsPersonalnummerNull() { return IsNull("Personalnummer"); }
			public decimal Lohnkosten_pro_Minute { get { return Wert<decimal>("Lohnkosten_pro_Minute"); } set { this["Lohnkosten_pro_Minute"] = value; } }
			public bool IsLohnkosten_pro_MinuteNull() { return IsNull("Lohnkosten_pro_Minute"); }
		}

		public class TechnologieDataTable : ImportTabelle<TechnologieRow>
		{
			public TechnologieDataTable()
				: base("Technologie", b => new TechnologieRow(b), "Technologienummer", typeof(string), "Bezeichnung", typeof(string), "Losgröße_Wert", typeof(decimal), "Losgröße_Einheit", typeof(string), "Bemerkung", typeof(string))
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

			public string Technologienummer { get { return Wert<string>("Technologienummer"); } set { this["Technologienummer"] = (object)value ?? DBNull.Value; } }
			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
			public decimal Losgröße_Wert { get { return Wert<decimal>("Losgröße_Wert"); } set { this["Losgröße_Wert"] = value; } }
			public bool IsLosgröße_WertNull() { return IsNull("Losgröße_Wert"); }
			public string Losgröße_Einheit { get { return Wert<string>("Losgröße_Einheit"); } set { this["Losgröße_Einheit"] = (object)value ?? DBNull.Value; } }
			public bool IsLosgröße_EinheitNull() { return IsNull("Losgröße_Einheit"); }
			public string Bemerkung { get { return Wert<string>("Bemerkung"); } set { this["Bemerkung"] = (object)value ?? DBNull.Value; } }
			public bool IsBemerkungNull() { return IsNull("Bemerkung"); }
		}

		public class TechnologiePositionDataTable : ImportTabelle<TechnologiePositionRow>
		{
			public TechnologiePositionDataTable()
				: base("TechnologiePosition", b => new TechnologiePositionRow(b), "Technologienummer", typeof(string), "Nummer", typeof(string), "Bezeichnung", typeof(string), "Menge", typeof(decimal))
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
			public bool IsTechnologienummerNull() { return IsNull("Technologienummer"); }
			public string Nummer { get { return Wert<string>("Nummer"); } set { this["Nummer"] = (object)value ?? DBNull.Value; } }
			public bool IsNummerNull() { return IsNull("Nummer"); }
			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
			public decimal Menge { get { return Wert<decimal>("Menge"); } set { this["Menge"] = value; } }
			public bool IsMengeNull() { return IsNull("Menge"); }
		}
	}
}
