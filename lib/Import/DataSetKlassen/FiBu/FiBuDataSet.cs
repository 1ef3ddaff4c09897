using System;
using System.Data;

namespace Import.DataSetKlassen.FiBu
{
	/// <summary>
	/// The accounting records of an import file (cost centres, ledger accounts, tax keys, terms of payment, postings), which Import.ImportFactorys.FiBu.FiBuImport writes to the FiBu tables.
	/// </summary>
	public class FiBuDataSet : DataSet
	{
		private readonly KostenstelleDataTable tKostenstelle = new KostenstelleDataTable();
		private readonly SachkontoDataTable tSachkonto = new SachkontoDataTable();
		private readonly SteuerschlüsselDataTable tSteuerschlüssel = new SteuerschlüsselDataTable();
		private readonly ZahlungsbedingungDataTable tZahlungsbedingung = new ZahlungsbedingungDataTable();
		private readonly BuchungDataTable tBuchung = new BuchungDataTable();

		public FiBuDataSet()
			: base("FiBuDataSet")
		{
			Tables.Add(tKostenstelle);
			Tables.Add(tSachkonto);
			Tables.Add(tSteuerschlüssel);
			Tables.Add(tZahlungsbedingung);
			Tables.Add(tBuchung);
		}

		public KostenstelleDataTable Kostenstelle
		{
			get { return tKostenstelle; }
		}

		public SachkontoDataTable Sachkonto
		{
			get { return tSachkonto; }
		}

		public SteuerschlüsselDataTable Steuerschlüssel
		{
			get { return tSteuerschlüssel; }
		}

		public ZahlungsbedingungDataTable Zahlungsbedingung
		{
			get { return tZahlungsbedingung; }
		}

		public BuchungDataTable Buchung
		{
			get { return tBuchung; }
		}

		public class KostenstelleDataTable : ImportTabelle<KostenstelleRow>
		{
			public KostenstelleDataTable()
				: base("Kostenstelle", b => new KostenstelleRow(b), "_Kostenbreich__Typ_", typeof(string), "Nummer", typeof(int), "Bezeichnung", typeof(string), "Beschreibung", typeof(string), "Plan_gesamt", typeof(decimal), "Plan_aktuelles_Jahr", typeof(decimal), "Plan_Vorjahr", typeof(decimal), "Eröffnungswert", typeof(decimal), "Lohnkostenzuschlagssatz", typeof(decimal))
			{
			}

			public KostenstelleRow NewKostenstelleRow()
			{
				return NeueZeile();
			}
		}

		public class KostenstelleRow : ImportZeile
		{
			internal KostenstelleRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string _Kostenbreich__Typ_ { get { return Wert<string>("_Kostenbreich__Typ_"); } set { this["_Kostenbreich__Typ_"] = (object)value ?? DBNull.Value; } }
			public int Nummer { get { return Wert<int>("Nummer"); } set { this["Nummer"] = value; } }
			public bool IsNummerNull() { return IsNull("Nummer"); }
			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
			public string Beschreibung { get { return Wert<string>("Beschreibung"); } set { this["Beschreibung"] = (object)value ?? DBNull.Value; } }
			public bool IsBeschreibungNull() { return IsNull("Beschreibung"); }
			public decimal Plan_gesamt { get { return Wert<decimal>("Plan_gesamt"); } set { this["Plan_gesamt"] = value; } }
			public bool IsPlan_gesamtNull() { return IsNull("Plan_gesamt"); }
			public decimal Plan_aktuelles_Jahr { get { return Wert<decimal>("Plan_aktuelles_Jahr"); } set { this["Plan_aktuelles_Jahr"] = value; } }
			public bool IsPlan_aktuelles_JahrNull() { return IsNull("Plan_aktuelles_Jahr"); }
			public decimal Plan_Vorjahr { get { return Wert<decimal>("Plan_Vorjahr"); } set { this["Plan_Vorjahr"] = value; } }
			public bool IsPlan_VorjahrNull() { return IsNull("Plan_Vorjahr"); }
			public decimal Eröffnungswert { get { return Wert<decimal>("Eröffnungswert"); } set { this["Eröffnungswert"] = value; } }
			public bool IsEröffnungswertNull() { return IsNull("Eröffnungswert"); }
			public decimal Lohnkostenzuschlagssatz { get { return Wert<decimal>("Lohnkostenzuschlagssatz"); } set { this["Lohnkostenzuschlagssatz"] = value; } }
			public bool IsLohnkostenzuschlagssatzNull() { return IsNull("Lohnkostenzuschlagssatz"); }
		}

		public class SachkontoDataTable : ImportTabelle<SachkontoRow>
		{
			public SachkontoDataTable()
				: base("Sachkonto", b => new SachkontoRow(b), "Kontonummer", typeof(int), "Bezeichnung", typeof(string), "Bilanz_1", typeof(int), "Bilanz_2", typeof(int), "Betriebswirtschaftliche_Auswertung", typeof(int), "Gewinn_und_Verlustrechnung", typeof(int), "Plan_Jahr", typeof(decimal), "Plan_Monat", typeof(decimal), "Buchungstext", typeof(string), "Datum_des_letzten_Umsatzes", typeof(System.DateTime), "Kontoklasse", typeof(int), "Steuerschlüsselnummer", typeof(string))
			{
			}

			public SachkontoRow NewSachkontoRow()
			{
				return NeueZeile();
			}
		}

		public class SachkontoRow : ImportZeile
		{
			internal SachkontoRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public int Kontonummer { get { return Wert<int>("Kontonummer"); } set { this["Kontonummer"] = value; } }
			public bool IsKontonummerNull() { return IsNull("Kontonummer"); }
			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
			public int Bilanz_1 { get { return Wert<int>("Bilanz_1"); } set { this["Bilanz_1"] = value; } }
			public bool IsBilanz_1Null() { return IsNull("Bilanz_1"); }
			public int Bilanz_2 { get { return Wert<int>("Bilanz_2"); } set { this["Bilanz_2"] = value; } }
			public bool IsBilanz_2Null() { return IsNull("Bilanz_2"); }
			public int Betriebswirtschaftliche_Auswertung { get { return Wert<int>("Betriebswirtschaftliche_Auswertung"); } set { this["Betriebswirtschaftliche_Auswertung"] = value; } }
			public bool IsBetriebswirtschaftliche_AuswertungNull() { return IsNull("Betriebswirtschaftliche_Auswertung"); }
			public int Gewinn_und_Verlustrechnung { get { return Wert<int>("Gewinn_und_Verlustrechnung"); } set { this["Gewinn_und_Verlustrechnung"] = value; } }
			public bool IsGewinn_und_VerlustrechnungNull() { return IsNull("Gewinn_und_Verlustrechnung"); }
			public decimal Plan_Jahr { get { return Wert<decimal>("Plan_Jahr"); } set { this["Plan_Jahr"] = value; } }
			public bool IsPlan_JahrNull() { return IsNull("Plan_Jahr"); }
			public decimal Plan_Monat { get { return Wert<decimal>("Plan_Monat"); } set { this["Plan_Monat"] = value; } }
			public bool IsPlan_MonatNull() { return IsNull("Plan_Monat"); }
			public string Buchungstext { get { return Wert<string>("Buchungstext"); } set { this["Buchungstext"] = (object)value ?? DBNull.Value; } }
			public bool IsBuchungstextNull() { return IsNull("Buchungstext"); }
			public System.DateTime Datum_des_letzten_Umsatzes { get { return Wert<System.DateTime>("Datum_des_letzten_Umsatzes"); } set { this["Datum_des_letzten_Umsatzes"] = value; } }
			public bool IsDatum_des_letzten_UmsatzesNull() { return IsNull("Datum_des_letzten_Umsatzes"); }
			public int Kontoklasse { get { return Wert<int>("Kontoklasse"); } set { this["Kontoklasse"] = value; } }
			public bool IsKontoklasseNull() { return IsNull("Kontoklasse"); }
			public string Steuerschlüsselnummer { get { return Wert<string>("Steuerschlüsselnummer"); } set { this["Steuerschlüsselnummer"] = value; } }
			public bool IsSteuerschlüsselnummerNull() { return IsNull("Steuerschlüsselnummer"); }
		}

		public class SteuerschlüsselDataTable : ImportTabelle<SteuerschlüsselRow>
		{
			public SteuerschlüsselDataTable()
				: base("Steuerschlüssel", b => new SteuerschlüsselRow(b), "Steuerschlüsselnummer", typeof(int), "Bezeichnung", typeof(string), "Steuerschlüsselart", typeof(int), "Datev", typeof(int), "Steuersatz", typeof(decimal))
			{
			}

			public SteuerschlüsselRow NewSteuerschlüsselRow()
			{
				return NeueZeile();
			}
		}

		public class SteuerschlüsselRow : ImportZeile
		{
			internal SteuerschlüsselRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public int Steuerschlüsselnummer { get { return Wert<int>("Steuerschlüsselnummer"); } set { this["Steuerschlüsselnummer"] = value; } }
			public bool IsSteuerschlüsselnummerNull() { return IsNull("Steuerschlüsselnummer"); }
			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
			public int Steuerschlüsselart { get { return Wert<int>("Steuerschlüsselart"); } set { this["Steuerschlüsselart"] = value; } }
			public bool IsSteuerschlüsselartNull() { return IsNull("Steuerschlüsselart"); }
			public int Datev { get { return Wert<int>("Datev"); } set { this["Datev"] = value; } }
			public bool IsDatevNull() { return IsNull("Datev"); }
			public decimal Steuersatz { get { return Wert<decimal>("Steuersatz"); } set { this["Steuersatz"] = value; } }
			public bool IsSteuersatzNull() { return IsNull("Steuersatz"); }
		}

		public class ZahlungsbedingungDataTable : ImportTabelle<ZahlungsbedingungRow>
		{
			public ZahlungsbedingungDataTable()
				: base("Zahlungsbedingung", b => new ZahlungsbedingungRow(b), "Bezeichnung", typeof(string), "Beschreibung", typeof(string), "Matchcode", typeof(string), "Netto_Tage", typeof(int), "Skonto_Tage", typeof(int), "Skonto_Satz_1", typeof(decimal), "Skonto_Tage_2", typeof(int), "Skonto_Satz_2", typeof(decimal), "Fixe_Termine", typeof(bool), "Folgemonat", typeof(bool))
			{
			}

			public ZahlungsbedingungRow NewZahlungsbedingungRow()
			{
				return NeueZeile();
			}
		}

		public class ZahlungsbedingungRow : ImportZeile
		{
			internal ZahlungsbedingungRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
			public string Beschreibung { get { return Wert<string>("Beschreibung"); } set { this["Beschreibung"] = (object)value ?? DBNull.Value; } }
			public bool IsBeschreibungNull() { return IsNull("Beschreibung"); }
			public string Matchcode { get { return Wert<string>("Matchcode"); } set { this["Matchcode"] = (object)value ?? DBNull.Value; } }
			public bool IsMatchcodeNull() { return IsNull("Matchcode"); }
			public int Netto_Tage { get { return Wert<int>("Netto_Tage"); } set { this["Netto_Tage"] = value; } }
			public bool IsNetto_TageNull() { return IsNull("Netto_Tage"); }
			public int Skonto_Tage { get { return Wert<int>("Skonto_Tage"); } set { this["Skonto_Tage"] = value; } }
			public bool IsSkonto_TageNull() { return IsNull("Skonto_Tage"); }
			public decimal Skonto_Satz_1 { get { return Wert<decimal>("Skonto_Satz_1"); } set { this["Skonto_Satz_1"] = value; } }
			public bool IsSkonto_Satz_1Null() { return IsNull("Skonto_Satz_1"); }
			public int Skonto_Tage_2 { get { return Wert<int>("Skonto_Tage_2"); } set { this["Skonto_Tage_2"] = value; } }
			public bool IsSkonto_Tage_2Null() { return IsNull("Skonto_Tage_2"); }
			public decimal Skonto_Satz_2 { get { return Wert<decimal>("Skonto_Satz_2"); } set { this["Skonto_Satz_2"] = value; } }
			public bool IsSkonto_Satz_2Null() { return IsNull("Skonto_Satz_2"); }
			public bool Fixe_Termine { get { return Wert<bool>("Fixe_Termine"); } set { this["Fixe_Termine"] = value; } }
			public bool IsFixe_TermineNull() { return IsNull("Fixe_Termine"); }
			public bool Folgemonat { get { return Wert<bool>("Folgemonat"); } set { this["Folgemonat"] = value; } }
			public bool IsFolgemonatNull() { return IsNull("Folgemonat"); }
		}

		public class BuchungDataTable : ImportTabelle<BuchungRow>
		{
			public BuchungDataTable()
				: base("Buchung", b => new BuchungRow(b), "Konto_Soll", typeof(int), "Kontoart_Soll", typeof(string), "Konto_Haben", typeof(int), "Kontoart_Haben", typeof(string), "_Kennzeichen_Soll_Haben", typeof(string), "Kennzeichen_Vortrag", typeof(string), "Betrag", typeof(decimal), "Belegnummer_1", typeof(string), "Belegnummer_2", typeof(string), "Belegdatum", typeof(System.DateTime), "Buchungstext", typeof(string), "Kostenstelle", typeof(string), "Kostenträger", typeof(string))
			{
			}

			public BuchungRow NewBuchungRow()
			{
				return NeueZeile();
			}
		}

		public class BuchungRow : ImportZeile
		{
			internal BuchungRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public int Konto_Soll { get { return Wert<int>("Konto_Soll"); } set { this["Konto_Soll"] = value; } }
			public string Kontoart_Soll { get { return Wert<string>("Kontoart_Soll"); } set { this["Kontoart_Soll"] = (object)value ?? DBNull.Value; } }
			public bool IsKontoart_SollNull() { return IsNull("Kontoart_Soll"); }
			public int Konto_Haben { get { return Wert<int>("Konto_Haben"); } set { this["Konto_Haben"] = value; } }
			public string Kontoart_Haben { get { return Wert<string>("Kontoart_Haben"); } set { this["Kontoart_Haben"] = (object)value ?? DBNull.Value; } }
			public bool IsKontoart_HabenNull() { return IsNull("Kontoart_Haben"); }
			public string _Kennzeichen_Soll_Haben { get { return Wert<string>("_Kennzeichen_Soll_Haben"); } set { this["_Kennzeichen_Soll_Haben"] = (object)value ?? DBNull.Value; } }
			public string Kennzeichen_Vortrag { get { return Wert<string>("Kennzeichen_Vortrag"); } set { this["Kennzeichen_Vortrag"] = (object)value ?? DBNull.Value; } }
			public bool IsKennzeichen_VortragNull() { return IsNull("Kennzeichen_Vortrag"); }
			public decimal Betrag { get { return Wert<decimal>("Betrag"); } set { this["Betrag"] = value; } }
			public string Belegnummer_1 { get { return Wert<string>("Belegnummer_1"); } set { this["Belegnummer_1"] = (object)value ?? DBNull.Value; } }
			public string Belegnummer_2 { get { return Wert<string>("Belegnummer_2"); } set { this["Belegnummer_2"] = (object)value ?? DBNull.Value; } }
			public bool IsBelegnummer_2Null() { return IsNull("Belegnummer_2"); }
			public System.DateTime Belegdatum { get { return Wert<System.DateTime>("Belegdatum"); } set { this["Belegdatum"] = value; } }
			public string Buchungstext { get { return Wert<string>("Buchungstext"); } set { this["Buchungstext"] = (object)value ?? DBNull.Value; } }
			public string Kostenstelle { get { return Wert<string>("Kostenstelle"); } set { this["Kostenstelle"] = (object)value ?? DBNull.Value; } }
			public bool IsKostenstelleNull() { return IsNull("Kostenstelle"); }
			public string Kostenträger { get { return Wert<string>("Kostenträger"); } set { this["Kostenträger"] = (object)value ?? DBNull.Value; } }
			public bool IsKostenträgerNull() { return IsNull("Kostenträger"); }
		}
	}
}
