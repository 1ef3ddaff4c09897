using System;
using System.Data;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Data of the calculation print (TechnologieDruck.CreateDataSet): one row per printed quantity tier,
	/// the costed positions of each tier and the work steps that could not be costed, handed to the report.
	/// </summary>
	public class KalkulationDataSet : DataSet
	{
		public readonly NichtKalkPositionenDataTable NichtKalkPositionen = new NichtKalkPositionenDataTable();
		public readonly KalkulationsStaffelDataTable KalkulationsStaffel = new KalkulationsStaffelDataTable();
		public readonly KalkPositionenDataTable KalkPositionen = new KalkPositionenDataTable();

		public KalkulationDataSet() : base("KalkulationDataSet")
		{
			Tables.Add(NichtKalkPositionen);
			Tables.Add(KalkulationsStaffel);
			Tables.Add(KalkPositionen);
		}

		public class NichtKalkPositionenDataTable : DataTable
		{
			public NichtKalkPositionenDataTable() : base("NichtKalkPositionen")
			{
				Columns.Add("ArbeitsgangNummer", typeof(string));
				Columns.Add("Bezeichnung", typeof(string));
			}

			public NichtKalkPositionenRow NewNichtKalkPositionenRow() { return (NichtKalkPositionenRow)NewRow(); }
			public void AddNichtKalkPositionenRow(NichtKalkPositionenRow row) { Rows.Add(row); }
			protected override Type GetRowType() { return typeof(NichtKalkPositionenRow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new NichtKalkPositionenRow(builder); }
		}

		public class NichtKalkPositionenRow : DataRow
		{
			internal NichtKalkPositionenRow(DataRowBuilder builder) : base(builder) { }

			public string ArbeitsgangNummer { get { return (string)this["ArbeitsgangNummer"]; } set { this["ArbeitsgangNummer"] = value; } }
			public string Bezeichnung { get { return (string)this["Bezeichnung"]; } set { this["Bezeichnung"] = value; } }
		}

		public class KalkulationsStaffelDataTable : DataTable
		{
			public KalkulationsStaffelDataTable() : base("KalkulationsStaffel")
			{
				Columns.Add("ID", typeof(int));
				Columns.Add("TechNummer", typeof(string));
				Columns.Add("TechBezeichnung", typeof(string));
				Columns.Add("ZeichnNummer", typeof(string));
				Columns.Add("Kurztext", typeof(string));
				Columns.Add("Kommentar", typeof(string));
				Columns.Add("MengeWert", typeof(decimal));
				Columns.Add("MengeEinheit", typeof(string));
				Columns.Add("KalkuliertAm", typeof(DateTime));
				Columns.Add("KalkuliertDurch", typeof(string));
				Columns.Add("Strategie", typeof(string));
				Columns.Add("AusschussGenauigkeit", typeof(string));
				Columns.Add("GesamtDurchlaufzeit", typeof(string));
				Columns.Add("NichtKalkuliert", typeof(int));
				Columns.Add("MaterialKostenberechnung", typeof(bool));
				Columns.Add("LohnKostenberechnung", typeof(bool));
				Columns.Add("MaschinenKostenberechnung", typeof(bool));
				Columns.Add("FremdleistungsKostenBerechnung", typeof(bool));
				Columns.Add("ZuschlagMaterial", typeof(decimal));
				Columns.Add("ZuschlagLohn", typeof(decimal));
				Columns.Add("ZuschlagMasch", typeof(decimal));
				Columns.Add("ZuschlagFL", typeof(decimal));
				Columns.Add("KostenMaterialOhneZuschlag", typeof(decimal));
				Columns.Add("KostenMaterialMitZuschlag", typeof(decimal));
				Columns.Add("KostenLohnOhneZuschlag", typeof(decimal));
				Columns.Add("KostenLohnMitZuschlag", typeof(decimal));
				Columns.Add("KostenMaschOhneZuschlag", typeof(decimal));
				Columns.Add("KostenMaschMitZuschlag", typeof(decimal));
				Columns.Add("KostenFLOhneZuschlag", typeof(decimal));
				Columns.Add("KostenFLMitZuschlag", typeof(decimal));
				Columns.Add("KostenGesamtOhneZuschlag", typeof(decimal));
				Columns.Add("KostenGesamtMitZuschlag", typeof(decimal));
			}

			public KalkulationsStaffelRow NewKalkulationsStaffelRow() { return (KalkulationsStaffelRow)NewRow(); }
			public void AddKalkulationsStaffelRow(KalkulationsStaffelRow row) { Rows.Add(row); }
			protected override Type GetRowType() { return typeof(KalkulationsStaffelRow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new KalkulationsStaffelRow(builder); }
		}

		public class KalkulationsStaffelRow : DataRow
		{
			internal KalkulationsStaffelRow(DataRowBuilder builder) : base(builder) { }

			public int ID { get { return (int)this["ID"]; } set { this["ID"] = value; } }
			public string TechNummer { get { return (string)this["TechNummer"]; } set { this["TechNummer"] = value; } }
			public string TechBezeichnung { get { return (string)this["TechBezeichnung"]; } set { this["TechBezeichnung"] = value; } }
			public string ZeichnNummer { get { return (string)this["ZeichnNummer"]; } set { this["ZeichnNummer"] = value; } }
			public string Kurztext { get { return (string)this["Kurztext"]; } set { this["Kurztext"] = value; } }
			public string Kommentar { get { return (string)this["Kommentar"]; } set { this["Kommentar"] = value; } }
			public decimal MengeWert { get { return (decimal)this["MengeWert"]; } set { this["MengeWert"] = value; } }
			public string MengeEinheit { get { return (string)this["MengeEinheit"]; } set { this["MengeEinheit"] = value; } }
			public DateTime KalkuliertAm { get { return (DateTime)this["KalkuliertAm"]; } set { this["KalkuliertAm"] = value; } }
			public string KalkuliertDurch { get { return (string)this["KalkuliertDurch"]; } set { this["KalkuliertDurch"] = value; } }
			public string Strategie { get { return (string)this["Strategie"]; } set { this["Strategie"] = value; } }
			public string AusschussGenauigkeit { get { return (string)this["AusschussGenauigkeit"]; } set { this["AusschussGenauigkeit"] = value; } }
			public string GesamtDurchlaufzeit { get { return (string)this["GesamtDurchlaufzeit"]; } set { this["GesamtDurchlaufzeit"] = value; } }
			public int NichtKalkuliert { get { return (int)this["NichtKalkuliert"]; } set { this["NichtKalkuliert"] = value; } }
			public bool MaterialKostenberechnung { get { return (bool)this["MaterialKostenberechnung"]; } set { this["MaterialKostenberechnung"] = value; } }
			public bool LohnKostenberechnung { get { return (bool)this["LohnKostenberechnung"]; } set { this["LohnKostenberechnung"] = value; } }
			public bool MaschinenKostenberechnung { get { return (bool)this["MaschinenKostenberechnung"]; } set { this["MaschinenKostenberechnung"] = value; } }
			public bool FremdleistungsKostenBerechnung { get { return (bool)this["FremdleistungsKostenBerechnung"]; } set { this["FremdleistungsKostenBerechnung"] = value; } }
			public decimal ZuschlagMaterial { get { return (decimal)this["ZuschlagMaterial"]; } set { this["ZuschlagMaterial"] = value; } }
			public decimal ZuschlagLohn { get { return (decimal)this["ZuschlagLohn"]; } set { this["ZuschlagLohn"] = value; } }
			public decimal ZuschlagMasch { get { return (decimal)this["ZuschlagMasch"]; } set { this["ZuschlagMasch"] = value; } }
			public decimal ZuschlagFL { get { return (decimal)this["ZuschlagFL"]; } set { this["ZuschlagFL"] = value; } }
			public decimal KostenMaterialOhneZuschlag { get { return (decimal)this["KostenMaterialOhneZuschlag"]; } set { this["KostenMaterialOhneZuschlag"] = value; } }
			public decimal KostenMaterialMitZuschlag { get { return (decimal)this["KostenMaterialMitZuschlag"]; } set { this["KostenMaterialMitZuschlag"] = value; } }
			public decimal KostenLohnOhneZuschlag { get { return (decimal)this["KostenLohnOhneZuschlag"]; } set { this["KostenLohnOhneZuschlag"] = value; } }
			public decimal KostenLohnMitZuschlag { get { return (decimal)this["KostenLohnMitZuschlag"]; } set { this["KostenLohnMitZuschlag"] = value; } }
			public decimal KostenMaschOhneZuschlag { get { return (decimal)this["KostenMaschOhneZuschlag"]; } set { this["KostenMaschOhneZuschlag"] = value; } }
			public decimal KostenMaschMitZuschlag { get { return (decimal)this["KostenMaschMitZuschlag"]; } set { this["KostenMaschMitZuschlag"] = value; } }
			public decimal KostenFLOhneZuschlag { get { return (decimal)this["KostenFLOhneZuschlag"]; } set { this["KostenFLOhneZuschlag"] = value; } }
			public decimal KostenFLMitZuschlag { get { return (decimal)this["KostenFLMitZuschlag"]; } set { this["KostenFLMitZuschlag"] = value; } }
			public decimal KostenGesamtOhneZuschlag { get { return (decimal)this["KostenGesamtOhneZuschlag"]; } set { this["KostenGesamtOhneZuschlag"] = value; } }
			public decimal KostenGesamtMitZuschlag { get { return (decimal)this["KostenGesamtMitZuschlag"]; } set { this["KostenGesamtMitZuschlag"] = value; } }
		}

		public class KalkPositionenDataTable : DataTable
		{
			public KalkPositionenDataTable() : base("KalkPositionen")
			{
				Columns.Add("KalkStaffelID", typeof(int));
				Columns.Add("Position", typeof(string));
				Columns.Add("Typ", typeof(string));
				Columns.Add("Nummer", typeof(string));
				Columns.Add("Bezeichnung", typeof(string));
				Columns.Add("ZeichnungsNummer", typeof(string));
				Columns.Add("Beschreibung", typeof(string));
				Columns.Add("Durchlaufzeit", typeof(string));
				Columns.Add("AusschussFix", typeof(string));
				Columns.Add("AusschussQuote", typeof(string));
				Columns.Add("Einzelkosten", typeof(decimal));
				Columns.Add("Summenkosten", typeof(decimal));
			}

			public KalkPositionenRow NewKalkPositionenRow() { return (KalkPositionenRow)NewRow(); }
			public void AddKalkPositionenRow(KalkPositionenRow row) { Rows.Add(row); }
			protected override Type GetRowType() { return typeof(KalkPositionenRow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new KalkPositionenRow(builder); }
		}

		public class KalkPositionenRow : DataRow
		{
			internal KalkPositionenRow(DataRowBuilder builder) : base(builder) { }

			public int KalkStaffelID { get { return (int)this["KalkStaffelID"]; } set { this["KalkStaffelID"] = value; } }
			public string Position { get { return (string)this["Position"]; } set { this["Position"] = value; } }
			public string Typ { get { return (string)this["Typ"]; } set { this["Typ"] = value; } }
			public string Nummer { get { return (string)this["Nummer"]; } set { this["Nummer"] = value; } }
			public string Bezeichnung { get { return (string)this["Bezeichnung"]; } set { this["Bezeichnung"] = value; } }
			public string ZeichnungsNummer { get { return (string)this["ZeichnungsNummer"]; } set { this["ZeichnungsNummer"] = value; } }
			public string Beschreibung { get { return (string)this["Beschreibung"]; } set { this["Beschreibung"] = value; } }
			public string Durchlaufzeit { get { return (string)this["Durchlaufzeit"]; } set { this["Durchlaufzeit"] = value; } }
			public string AusschussFix { get { return (string)this["AusschussFix"]; } set { this["AusschussFix"] = value; } }
			public string AusschussQuote { get { return (string)this["AusschussQuote"]; } set { this["AusschussQuote"] = value; } }
			public decimal Einzelkosten { get { return (decimal)this["Einzelkosten"]; } set { this["Einzelkosten"] = value; } }
			public decimal Summenkosten { get { return (decimal)this["Summenkosten"]; } set { this["Summenkosten"] = value; } }
		}
	}
}
