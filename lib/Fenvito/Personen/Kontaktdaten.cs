using System;
using WindowsControlLibrary.AnschriftControls;

namespace Fenvito.Personen
{
	/// <summary>
	/// Name, Anschrift und Telefon-, Fax-, Mobil- und E-Mail-Angaben einer Person, gleich ob Mitarbeiter, Ansprechpartner,
	/// Geschäftspartner oder Kontaktadresse. Die abgeleiteten Klassen reichen die Werte ihres Objekts durch; diese
	/// Klasse selbst hält sie in Feldern (für Kontaktdaten ohne eigenes Objekt).
	/// </summary>
	public class Kontaktdaten
	{
		private Anschrift anschrift;
		private string nummer = "";
		private string vorname = "";
		private string nachname = "";
		private string funktion = "";
		private string telefon = "";
		private string telefonVorw = "";
		private string mobil = "";
		private string mobilVorw = "";
		private string fax = "";
		private string faxVorw = "";
		private string email = "";

		public virtual Anschrift Anschrift
		{
			get { return anschrift; }
			set { anschrift = value; }
		}

		public virtual string Nummer
		{
			get { return nummer; }
			set { nummer = value ?? ""; }
		}

		public virtual string Vorname
		{
			get { return vorname; }
			set { vorname = value ?? ""; }
		}

		public virtual string Nachname
		{
			get { return nachname; }
			set { nachname = value ?? ""; }
		}

		/// <summary>Vor- und Nachname.</summary>
		public virtual string VollName
		{
			get { return (Vorname + " " + Nachname).Trim(); }
		}

		/// <summary>Die Funktion der Person (z.B. "Einkauf").</summary>
		public virtual string Funktion
		{
			get { return funktion; }
			set { funktion = value ?? ""; }
		}

		public virtual string Telefon
		{
			get { return telefon; }
			set { telefon = value ?? ""; }
		}

		public virtual string TelefonVorw
		{
			get { return telefonVorw; }
			set { telefonVorw = value ?? ""; }
		}

		public virtual string Mobil
		{
			get { return mobil; }
			set { mobil = value ?? ""; }
		}

		public virtual string MobilVorw
		{
			get { return mobilVorw; }
			set { mobilVorw = value ?? ""; }
		}

		public virtual string Fax
		{
			get { return fax; }
			set { fax = value ?? ""; }
		}

		public virtual string FaxVorw
		{
			get { return faxVorw; }
			set { faxVorw = value ?? ""; }
		}

		public virtual string Email
		{
			get { return email; }
			set { email = value ?? ""; }
		}

		/// <summary>Die Telefonnummer mit Vorwahl ("0711 123456").</summary>
		public string TelefonKomplett
		{
			get { return (TelefonVorw + " " + Telefon).Trim(); }
		}

		public override string ToString()
		{
			return VollName;
		}
	}
}
