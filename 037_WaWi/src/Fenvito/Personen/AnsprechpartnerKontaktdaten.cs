/*
 * Adapts an Ansprechpartner to the Kontaktdaten base type, so code that works on contact data can
 * read its name, address and function and can read or write its phone, fax, mobile and email
 * fields. Every property forwards straight to the wrapped object without caching, so a write
 * changes that object at once.
 */
using GeschäftspartnerModul;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;

namespace Fenvito.Personen
{
	public class AnsprechpartnerKontaktdaten : Kontaktdaten
	{
		Ansprechpartner gp;

		public AnsprechpartnerKontaktdaten(Ansprechpartner gp)
		{
			this.gp = gp;
		}

		public override Anschrift Anschrift
		{
			get {return gp.Anschrift;}
		}

		public override string VollName
		{
			get {return gp.VollName;}
		}

		public override string Nachname
		{
			get {return gp.Nachname;}
		}

		public override string Vorname
		{
			get {return gp.Vorname;}
		}

		public override string Funktion
		{
			get {return gp.Funktion;}
		}

		public override string Telefon
		{
			get {return gp.Telefon;}
			set {gp.Telefon = value;}
		}

		/// <summary>
		/// The area code maps onto the wrapped object's Vorw field.
		/// </summary>
		public override string TelefonVorw
		{
			get {return gp.Vorw;}
			set {gp.Vorw = value;}
		}

		public override string Fax
		{
			get {return gp.Fax;}
			set {gp.Fax = value;}
		}
		public override string FaxVorw
		{
			get {return gp.FaxVorw;}
			set {gp.FaxVorw = value;}
		}

		/// <summary>
		/// Mobil and MobilVorw map onto the wrapped object's Handy fields.
		/// </summary>
		public override string Mobil
		{
			get {return gp.Handy;}
			set {gp.Handy = value;}
		}

		public override string MobilVorw
		{
			get {return gp.HandyVorw;}
			set {gp.HandyVorw = value;}
		}


		public override string Email
		{
			get {return gp.EMail;}
			set {gp.EMail = value;}
		}
	}
}
