/*
 * Adapts a Leiharbeiter to the Kontaktdaten base type by forwarding each overridden member to the
 * object held in gp. Setters write straight through to that object, and getters read it at call
 * time. Some names differ: Nachname reads Name, Mobil maps to Handy and TelefonVorw maps to Vorw.
 * Anschrift, the name properties and Nummer can only be read here.
 */
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Interfaces;
using Fenvito.Personen;

using DatabaseLibrary.Base;

namespace PersonalModul.Leiharbeiter
{
	/// <summary>
	/// Beschreibung für Kontaktdaten.
	/// </summary>
	public class LeiharbeiterKontaktdaten : Kontaktdaten
	{
		private Leiharbeiter gp;

		/// <summary>
		/// Keeps the passed object itself rather than a copy, so later changes made elsewhere show
		/// up through these properties.
		/// </summary>
		public LeiharbeiterKontaktdaten(Leiharbeiter GP)
		{
			this.gp = GP;
		}

		#region Kontaktdaten Members

		public override Anschrift Anschrift
		{
			get
			{
				return gp.Anschrift;
			}
		}

		public override string Email
		{
			get
			{
				return gp.Email;
			}
			set
			{
				gp.Email = value;
			}
		}

		public override string Fax
		{
			get
			{
				return gp.Fax;
			}
			set
			{
				gp.Fax = value;
			}
		}

		public override string FaxVorw
		{
			get
			{
				return gp.FaxVorw;
			}
			set
			{
				gp.FaxVorw = value;
			}
		}

		public override string Mobil
		{
			get
			{
				return gp.Handy;
			}
			set
			{
				gp.Handy = value;
			}
		}

		public override string MobilVorw
		{
			get
			{
				return gp.HandyVorw;
			}
			set
			{
				gp.HandyVorw = value;
			}
		}

		public override string Nachname
		{
			get
			{
				return gp.Name;
			}
		}

		public override string Nummer
		{
			get
			{
				// The number is converted to text, for example 42 becomes "42".
				return gp.Nummer.ToString();
			}
		}

		public override string Telefon
		{
			get
			{
				return gp.Tel;
			}
			set
			{
				gp.Tel = value;
			}
		}

		public override string TelefonVorw
		{
			get
			{
				return gp.Vorw;
			}
			set
			{
				gp.Vorw = value;
			}
		}

		public override string VollName
		{
			get
			{
				return gp.VollName;
			}
		}

		public override string Vorname
		{
			get
			{
				return gp.Vorname;
			}
		}
		#endregion
	}
}
