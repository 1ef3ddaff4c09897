using System;
using System.Data;

namespace Import.DataSetKlassen.Stammdaten
{
	/// <summary>
	/// The master data records of an import file (places, contact addresses, raw material prices, appointments), which Import.ImportFactorys.Stammdaten.StammdatenImport writes to ort, kontaktadressen, rohstoffpreise and termine.
	/// </summary>
	public class StammdatenDataSet : DataSet
	{
		private readonly OrtDataTable tOrt = new OrtDataTable();
		private readonly KontaktadressenDataTable tKontaktadressen = new KontaktadressenDataTable();
		private readonly RohstoffpreisDataTable tRohstoffpreis = new RohstoffpreisDataTable();
		private readonly TermineDataTable tTermine = new TermineDataTable();

		public StammdatenDataSet()
			: base("StammdatenDataSet")
		{
			Tables.Add(tOrt);
			Tables.Add(tKontaktadressen);
			Tables.Add(tRohstoffpreis);
			Tables.Add(tTermine);
		}

		public OrtDataTable Ort
		{
			get { return tOrt; }
		}

		public KontaktadressenDataTable Kontaktadressen
		{
			get { return tKontaktadressen; }
		}

		public RohstoffpreisDataTable Rohstoffpreis
		{
			get { return tRohstoffpreis; }
		}

		public TermineDataTable Termine
		{
			get { return tTermine; }
		}

		public class OrtDataTable : ImportTabelle<OrtRow>
		{
			public OrtDataTable()
				: base("Ort", b => new OrtRow(b), "Ortsname", typeof(string), "Postleitzahl", typeof(string), "Vorwahl", typeof(string), "Land", typeof(string), "Bundesland", typeof(string))
			{
			}

			public OrtRow NewOrtRow()
			{
				return NeueZeile();
			}
		}

		public class OrtRow : ImportZeile
		{
			internal OrtRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Ortsname { get { return Wert<string>("Ortsname"); } set { this["Ortsname"] = (object)value ?? DBNull.Value; } }
			public bool IsOrtsnameNull() { return IsNull("Ortsname"); }
			public string Postleitzahl { get { return Wert<string>("Postleitzahl"); } set { this["Postleitzahl"] = (object)value ?? DBNull.Value; } }
			public string Vorwahl { get { return Wert<string>("Vorwahl"); } set { this["Vorwahl"] = (object)value ?? DBNull.Value; } }
			public string Land { get { return Wert<string>("Land"); } set { this["Land"] = (object)value ?? DBNull.Value; } }
			public string Bundesland { get { return Wert<string>("Bundesland"); } set { this["Bundesland"] = (object)value ?? DBNull.Value; } }
		}

		public class KontaktadressenDataTable : ImportTabelle<KontaktadressenRow>
		{
			public KontaktadressenDataTable()
				: base("Kontaktadressen", b => new KontaktadressenRow(b), "Name", typeof(string), "Vorname", typeof(string), "Geburtstag", typeof(System.DateTime), "Straße", typeof(string), "Postfach", typeof(string), "Postleitzahl", typeof(string), "Ort", typeof(string), "Bundesland", typeof(string), "Land", typeof(string), "Email", typeof(string), "Telefonvorwahl", typeof(string), "Telefon", typeof(string), "MobilVorwahl", typeof(string), "Mobil", typeof(string), "Faxvorwahl", typeof(string), "Fax", typeof(string), "Notizen", typeof(string))
			{
			}

			public KontaktadressenRow NewKontaktadressenRow()
			{
				return NeueZeile();
			}
		}

		public class KontaktadressenRow : ImportZeile
		{
			internal KontaktadressenRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Name { get { return Wert<string>("Name"); } set { this["Name"] = (object)value ?? DBNull.Value; } }
			public bool IsNameNull() { return IsNull("Name"); }
			public string Vorname { get { return Wert<string>("Vorname"); } set { this["Vorname"] = (object)value ?? DBNull.Value; } }
			public bool IsVornameNull() { return IsNull("Vorname"); }
			public System.DateTime Geburtstag { get { return Wert<System.DateTime>("Geburtstag"); } set { this["Geburtstag"] = value; } }
			public bool IsGeburtstagNull() { return IsNull("Geburtstag"); }
			public string Straße { get { return Wert<string>("Straße"); } set { this["Straße"] = (object)value ?? DBNull.Value; } }
			public bool IsStraßeNull() { return IsNull("Straße"); }
			public string Postfach { get { return Wert<string>("Postfach"); } set { this["Postfach"] = (object)value ?? DBNull.Value; } }
			public bool IsPostfachNull() { return IsNull("Postfach"); }
			public string Postleitzahl { get { return Wert<string>("Postleitzahl"); } set { this["Postleitzahl"] = (object)value ?? DBNull.Value; } }
			public bool IsPostleitzahlNull() { return IsNull("Postleitzahl"); }
			public string Ort { get { return Wert<string>("Ort"); } set { this["Ort"] = (object)value ?? DBNull.Value; } }
			public bool IsOrtNull() { return IsNull("Ort"); }
			public string Bundesland { get { return Wert<string>("Bundesland"); } set { this["Bundesland"] = (object)value ?? DBNull.Value; } }
			public bool IsBundeslandNull() { return IsNull("Bundesland"); }
			public string Land { get { return Wert<string>("Land"); } set { this["Land"] = (object)value ?? DBNull.Value; } }
			public bool IsLandNull() { return IsNull("Land"); }
			public string Email { get { return Wert<string>("Email"); } set { this["Email"] = (object)value ?? DBNull.Value; } }
			public bool IsEmailNull() { return IsNull("Email"); }
			public string Telefonvorwahl { get { return Wert<string>("Telefonvorwahl"); } set { this["Telefonvorwahl"] = (object)value ?? DBNull.Value; } }
			public bool IsTelefonvorwahlNull() { return IsNull("Telefonvorwahl"); }
			public string Telefon { get { return Wert<string>("Telefon"); } set { this["Telefon"] = (object)value ?? DBNull.Value; } }
			public bool IsTelefonNull() { return IsNull("Telefon"); }
			public string MobilVorwahl { get { return Wert<string>("MobilVorwahl"); } set { this["MobilVorwahl"] = (object)value ?? DBNull.Value; } }
			public bool IsMobilVorwahlNull() { return IsNull("MobilVorwahl"); }
			public string Mobil { get { return Wert<string>("Mobil"); } set { this["Mobil"] = (object)value ?? DBNull.Value; } }
			public bool IsMobilNull() { return IsNull("Mobil"); }
			public string Faxvorwahl { get { return Wert<string>("Faxvorwahl"); } set { this["Faxvorwahl"] = (object)value ?? DBNull.Value; } }
			public bool IsFaxvorwahlNull() { return IsNull("Faxvorwahl"); }
			public string Fax { get { return Wert<string>("Fax"); } set { this["Fax"] = (object)value ?? DBNull.Value; } }
			public bool IsFaxNull() { return IsNull("Fax"); }
			public string Notizen { get { return Wert<string>("Notizen"); } set { this["Notizen"] = (object)value ?? DBNull.Value; } }
			public bool IsNotizenNull() { return IsNull("Notizen"); }
		}

		public class RohstoffpreisDataTable : ImportTabelle<RohstoffpreisRow>
		{
			public RohstoffpreisDataTable()
				: base("Rohstoffpreis", b => new RohstoffpreisRow(b), "Bezeichnung", typeof(string), "pro_Kilogramm", typeof(decimal), "Wert", typeof(decimal))
			{
			}

			public RohstoffpreisRow NewRohstoffpreisRow()
			{
				return NeueZeile();
			}
		}

		public class RohstoffpreisRow : ImportZeile
		{
			internal RohstoffpreisRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public decimal pro_Kilogramm { get { return Wert<decimal>("pro_Kilogramm"); } set { this["pro_Kilogramm"] = value; } }
			public decimal Wert { get { return Wert<decimal>("Wert"); } set { this["Wert"] = value; } }
		}

		public class TermineDataTable : ImportTabelle<TermineRow>
		{
			public TermineDataTable()
				: base("Termine", b => new TermineRow(b), "Betreff", typeof(string), "Bemerkung", typeof(string), "Datum", typeof(System.DateTime), "Uhrzeit", typeof(System.DateTime), "Uhrzeit_Ende", typeof(System.DateTime), "Datum_der_Erinnerung", typeof(System.DateTime), "Dringlichkeit", typeof(int), "Erinnerung", typeof(bool), "Erledigt", typeof(bool), "Periodisch", typeof(bool), "Priorität", typeof(string), "Warnsignal_der_Erinnerung", typeof(bool), "Teilnehmertyp", typeof(string))
			{
			}

			public TermineRow NewTermineRow()
			{
				return NeueZeile();
			}
		}

		public class TermineRow : ImportZeile
		{
			internal TermineRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Betreff { get { return Wert<string>("Betreff"); } set { this["Betreff"] = (object)value ?? DBNull.Value; } }
			public bool IsBetreffNull() { return IsNull("Betreff"); }
			public string Bemerkung { get { return Wert<string>("Bemerkung"); } set { this["Bemerkung"] = (object)value ?? DBNull.Value; } }
			public bool IsBemerkungNull() { return IsNull("Bemerkung"); }
			public System.DateTime Datum { get { return Wert<System.DateTime>("Datum"); } set { this["Datum"] = value; } }
			public System.DateTime Uhrzeit { get { return Wert<System.DateTime>("Uhrzeit"); } set { this["Uhrzeit"] = value; } }
			public System.DateTime Uhrzeit_Ende { get { return Wert<System.DateTime>("Uhrzeit_Ende"); } set { this["Uhrzeit_Ende"] = value; } }
			public System.DateTime Datum_der_Erinnerung { get { return Wert<System.DateTime>("Datum_der_Erinnerung"); } set { this["Datum_der_Erinnerung"] = value; } }
			public bool IsDatum_der_ErinnerungNull() { return IsNull("Datum_der_Erinnerung"); }
			public int Dringlichkeit { get { return Wert<int>("Dringlichkeit"); } set { this["Dringlichkeit"] = value; } }
			public bool IsDringlichkeitNull() { return IsNull("Dringlichkeit"); }
			public bool Erinnerung { get { return Wert<bool>("Erinnerung"); } set { this["Erinnerung"] = value; } }
			public bool IsErinnerungNull() { return IsNull("Erinnerung"); }
			public bool Erledigt { get { return Wert<bool>("Erledigt"); } set { this["Erledigt"] = value; } }
			public bool IsErledigtNull() { return IsNull("Erledigt"); }
			public bool Periodisch { get { return Wert<bool>("Periodisch"); } set { this["Periodisch"] = value; } }
			public bool IsPeriodischNull() { return IsNull("Periodisch"); }
			public string Priorität { get { return Wert<string>("Priorität"); } set { this["Priorität"] = (object)value ?? DBNull.Value; } }
			public bool IsPrioritätNull() { return IsNull("Priorität"); }
			public bool Warnsignal_der_Erinnerung { get { return Wert<bool>("Warnsignal_der_Erinnerung"); } set { this["Warnsignal_der_Erinnerung"] = value; } }
			public bool IsWarnsignal_der_ErinnerungNull() { return IsNull("Warnsignal_der_Erinnerung"); }
			public string Teilnehmertyp { get { return Wert<string>("Teilnehmertyp"); } set { this["Teilnehmertyp"] = (object)value ?? DBNull.Value; } }
			public bool IsTeilnehmertypNull() { return IsNull("Teilnehmertyp"); }
		}
	}
}
