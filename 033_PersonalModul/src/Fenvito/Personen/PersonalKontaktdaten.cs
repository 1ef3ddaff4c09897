/*
 * Adapts a PersonalModul.Personal record to the Kontaktdaten contract. Each override reads from
 * the wrapped object, and each writable one writes straight to it, so changes made through this
 * adapter land on that object with no copy in between. Nummer, Anschrift and the name properties
 * are read-only here.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;

namespace Fenvito.Personen
{
	#region class PersonalKontaktdaten
	/// <summary>
	/// Summary description for PersonalKontaktdaten.
	/// </summary>
	public class PersonalKontaktdaten : Kontaktdaten
	{
		/// <summary>
		/// Wrapped record that every property reads or writes directly, so it must be set before
		/// any member is used.
		/// </summary>
		PersonalModul.Personal gp;
		public PersonalKontaktdaten(PersonalModul.Personal gp)
		{
			this.gp = gp;
		}

		public override string Nummer
		{
			// Nummer is turned into text with ToString because the base contract exposes it as a
			// string.
			get { return gp.Nummer.ToString(); }
		}
		public override Anschrift Anschrift
		{
			get { return gp.Anschrift; }
		}
		public override string  VollName
		{
			get { return gp.VollName; }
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
				// Mobil maps onto the Handy field, just as MobilVorw maps onto HandyVorw.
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
		public override string Vorname
		{
			get
			{
				return gp.Vorname;
			}
			
		}
		public override string Nachname
		{
			get
			{
				// Nachname is served from the Name field.
				return gp.Name;
			}		
		}
	}
	#endregion
}
