using System;
using System.Data;

namespace Import.DataSetKlassen.Personal
{
	/// <summary>
	/// The staff records of an import file, which Import.ImportFactorys.Personal.PersonalImport writes to the personnel tables.
	/// </summary>
	public class PersonalDataSet : DataSet
	{
		private readonly PersonalDataTable tPersonal = new PersonalDataTable();

		public PersonalDataSet()
			: base("PersonalDataSet")
		{
			Tables.Add(tPersonal);
		}

		public PersonalDataTable Personal
		{
			get { return tPersonal; }
		}

		public class PersonalDataTable : ImportTabelle<PersonalRow>
		{
			public PersonalDataTable()
				: base("Personal", b => new PersonalRow(b), "Personalnummer", typeof(int), "Matchcode", typeof(string), "Anrede", typeof(string), "Titel", typeof(string), "Nachname", typeof(string), "Vorname", typeof(string), "Straße", typeof(string), "Postleitzahl", typeof(string), "Ort", typeof(string), "Telefon_Vorwahl", typeof(string), "Telefon", typeof(string), "Telefon_Vorwahl_privat", typeof(string), "Telefon_Privat", typeof(string), "Mobil_Vorwahl_privat", typeof(string), "Mobil_privat", typeof(string), "Fax_Vorwahl_privat", typeof(string), "Fax_privat", typeof(string), "_E_Mail", typeof(string), "Email_privat", typeof(string), "Web_privat", typeof(string), "Geburtstag", typeof(System.DateTime), "Eintritt", typeof(System.DateTime), "Austritt", typeof(System.DateTime), "Ausweistyp", typeof(int), "Ausweisnummer", typeof(string), "Sozialversicherungsnummer", typeof(string), "Rentenversicherungsnummer", typeof(string), "SteuerID", typeof(string), "Steuerklasse", typeof(string), "Kinder", typeof(string), "Krankenkasse", typeof(string), "Gefahrentarifstelle", typeof(string), "Kontotyp", typeof(int), "Bankleitzahl", typeof(string), "Kontonummer", typeof(string), "IBAN", typeof(string), "SWIFT", typeof(string), "Stundenlohn", typeof(decimal), "_Lohnkosten_pro_min_", typeof(decimal), "Arbeitskraft_in_PPS", typeof(string))
			{
			}

			public PersonalRow NewPersonalRow()
			{
				return NeueZeile();
			}
		}

		public class PersonalRow : ImportZeile
		{
			internal PersonalRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public int Personalnummer { get { return Wert<int>("Personalnummer"); } set { this["Personalnummer"] = value; } }
			public bool IsPersonalnummerNull() { return IsNull("Personalnummer"); }
			public string Matchcode { get { return Wert<string>("Matchcode"); } set { this["Matchcode"] = (object)value ?? DBNull.Value; } }
			public bool IsMatchcodeNull() { return IsNull("Matchcode"); }
			public string Anrede { get { return Wert<string>("Anrede"); } set { this["Anrede"] = (object)value ?? DBNull.Value; } }
			public bool IsAnredeNull() { return IsNull("Anrede"); }
			public string Titel { get { return Wert<string>("Titel"); } set { this["Titel"] = (object)value ?? DBNull.Value; } }
			public bool IsTitelNull() { return IsNull("Titel"); }
			public string Nachname { get { return Wert<string>("Nachname"); } set { this["Nachname"] = (object)value ?? DBNull.Value; } }
			public bool IsNachnameNull() { return IsNull("Nachname"); }
			public string Vorname { get { return Wert<string>("Vorname"); } set { this["Vorname"] = (object)value ?? DBNull.Value; } }
			public bool IsVornameNull() { return IsNull("Vorname"); }
			public string Straße { get { return Wert<string>("Straße"); } set { this["Straße"] = (object)value ?? DBNull.Value; } }
			public bool IsStraßeNull() { return IsNull("Straße"); }
			public string Postleitzahl { get { return Wert<string>("Postleitzahl"); } set { this["Postleitzahl"] = (object)value ?? DBNull.Value; } }
			public bool IsPostleitzahlNull() { return IsNull("Postleitzahl"); }
			public string Ort { get { return Wert<string>("Ort"); } set { this["Ort"] = (object)value ?? DBNull.Value; } }
			public bool IsOrtNull() { return IsNull("Ort"); }
			public string Telefon_Vorwahl { get { return Wert<string>("Telefon_Vorwahl"); } set { this["Telefon_Vorwahl"] = (object)value ?? DBNull.Value; } }
			public bool IsTelefon_VorwahlNull() { return IsNull("Telefon_Vorwahl"); }
			public string Telefon { get { return Wert<string>("Telefon"); } set { this["Telefon"] = (object)value ?? DBNull.Value; } }
			public bool IsTelefonNull() { return IsNull("Telefon"); }
			public string Telefon_Vorwahl_privat { get { return Wert<string>("Telefon_Vorwahl_privat"); } set { this["Telefon_Vorwahl_privat"] = (object)value ?? DBNull.Value; } }
			public bool IsTelefon_Vorwahl_privatNull() { return IsNull("Telefon_Vorwahl_privat"); }
			public string Telefon_Privat { get { return Wert<string>("Telefon_Privat"); } set { this["Telefon_Privat"] = (object)value ?? DBNull.Value; } }
			public bool IsTelefon_PrivatNull() { return IsNull("Telefon_Privat"); }
			public string Mobil_Vorwahl_privat { get { return Wert<string>("Mobil_Vorwahl_privat"); } set { this["Mobil_Vorwahl_privat"] = (object)value ?? DBNull.Value; } }
			public bool IsMobil_Vorwahl_privatNull() { return IsNull("Mobil_Vorwahl_privat"); }
			public string Mobil_privat { get { return Wert<string>("Mobil_privat"); } set { this["Mobil_privat"] = (object)value ?? DBNull.Value; } }
			public bool IsMobil_privatNull() { return IsNull("Mobil_privat"); }
			public string Fax_Vorwahl_privat { get { return Wert<string>("Fax_Vorwahl_privat"); } set { this["Fax_Vorwahl_privat"] = (object)value ?? DBNull.Value; } }
			public bool IsFax_Vorwahl_privatNull() { return IsNull("Fax_Vorwahl_privat"); }
			public string Fax_privat { get { return Wert<string>("Fax_privat"); } set { this["Fax_privat"] = (object)value ?? DBNull.Value; } }
			public bool IsFax_privatNull() { return IsNull("Fax_privat"); }
			public string _E_Mail { get { return Wert<string>("_E_Mail"); } set { this["_E_Mail"] = (object)value ?? DBNull.Value; } }
			public bool Is_E_MailNull() { return IsNull("_E_Mail"); }
			public string Email_privat { get { return Wert<string>("Email_privat"); } set { this["Email_privat"] = (object)value ?? DBNull.Value; } }
			public bool IsEmail_privatNull() { return IsNull("Email_privat"); }
			public string Web_privat { get { return Wert<string>("Web_privat"); } set { this["Web_privat"] = (object)value ?? DBNull.Value; } }
			public bool IsWeb_privatNull() { return IsNull("Web_privat"); }
			public System.DateTime Geburtstag { get { return Wert<System.DateTime>("Geburtstag"); } set { this["Geburtstag"] = value; } }
			public bool IsGeburtstagNull() { return IsNull("Geburtstag"); }
			public System.DateTime Eintritt { get { return Wert<System.DateTime>("Eintritt"); } set { this["Eintritt"] = value; } }
			public bool IsEintrittNull() { return IsNull("Eintritt"); }
			public System.DateTime Austritt { get { return Wert<System.DateTime>("Austritt"); } set { this["Austritt"] = value; } }
			public bool IsAustrittNull() { return IsNull("Austritt"); }
			public int Ausweistyp { get { return Wert<int>("Ausweistyp"); } set { this["Ausweistyp"] = value; } }
			public bool IsAusweistypNull() { return IsNull("Ausweistyp"); }
			public string Ausweisnummer { get { return Wert<string>("Ausweisnummer"); } set { this["Ausweisnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsAusweisnummerNull() { return IsNull("Ausweisnummer"); }
			public string Sozialversicherungsnummer { get { return Wert<string>("Sozialversicherungsnummer"); } set { this["Sozialversicherungsnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsSozialversicherungsnummerNull() { return IsNull("Sozialversicherungsnummer"); }
			public string Rentenversicherungsnummer { get { return Wert<string>("Rentenversicherungsnummer"); } set { this["Rentenversicherungsnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsRentenversicherungsnummerNull() { return IsNull("Rentenversicherungsnummer"); }
			public string SteuerID { get { return Wert<string>("SteuerID"); } set { this["SteuerID"] = (object)value ?? DBNull.Value; } }
			public bool IsSteuerIDNull() { return IsNull("SteuerID"); }
			public string Steuerklasse { get { return Wert<string>("Steuerklasse"); } set { this["Steuerklasse"] = (object)value ?? DBNull.Value; } }
			public bool IsSteuerklasseNull() { return IsNull("Steuerklasse"); }
			public string Kinder { get { return Wert<string>("Kinder"); } set { this["Kinder"] = (object)value ?? DBNull.Value; } }
			public bool IsKinderNull() { return IsNull("Kinder"); }
			public string Krankenkasse { get { return Wert<string>("Krankenkasse"); } set { this["Krankenkasse"] = (object)value ?? DBNull.Value; } }
			public bool IsKrankenkasseNull() { return IsNull("Krankenkasse"); }
			public string Gefahrentarifstelle { get { return Wert<string>("Gefahrentarifstelle"); } set { this["Gefahrentarifstelle"] = (object)value ?? DBNull.Value; } }
			public bool IsGefahrentarifstelleNull() { return IsNull("Gefahrentarifstelle"); }
			public int Kontotyp { get { return Wert<int>("Kontotyp"); } set { this["Kontotyp"] = value; } }
			public bool IsKontotypNull() { return IsNull("Kontotyp"); }
			public string Bankleitzahl { get { return Wert<string>("Bankleitzahl"); } set { this["Bankleitzahl"] = (object)value ?? DBNull.Value; } }
			public bool IsBankleitzahlNull() { return IsNull("Bankleitzahl"); }
			public string Kontonummer { get { return Wert<string>("Kontonummer"); } set { this["Kontonummer"] = (object)value ?? DBNull.Value; } }
			public bool IsKontonummerNull() { return IsNull("Kontonummer"); }
			public string IBAN { get { return Wert<string>("IBAN"); } set { this["IBAN"] = (object)value ?? DBNull.Value; } }
			public bool IsIBANNull() { return IsNull("IBAN"); }
			public string SWIFT { get { return Wert<string>("SWIFT"); } set { this["SWIFT"] = (object)value ?? DBNull.Value; } }
			public bool IsSWIFTNull() { return IsNull("SWIFT"); }
			public decimal Stundenlohn { get { return Wert<decimal>("Stundenlohn"); } set { this["Stundenlohn"] = value; } }
			public bool IsStundenlohnNull() { return IsNull("Stundenlohn"); }
			public decimal _Lohnkosten_pro_min_ { get { return Wert<decimal>("_Lohnkosten_pro_min_"); } set { this["_Lohnkosten_pro_min_"] = value; } }
			public bool Is_Lohnkosten_pro_min_Null() { return IsNull("_Lohnkosten_pro_min_"); }
			public string Arbeitskraft_in_PPS { get { return Wert<string>("Arbeitskraft_in_PPS"); } set { this["Arbeitskraft_in_PPS"] = (object)value ?? DBNull.Value; } }
			public bool IsArbeitskraft_in_PPSNull() { return IsNull("Arbeitskraft_in_PPS"); }
		}
	}
}
