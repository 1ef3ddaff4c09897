/*
 * Exposes the contact fields of a Kontaktadressen object through the Kontaktdaten base. Every
 * property reads from, and where it has a setter writes to, the object passed to the constructor,
 * with no copy or check in between. Anschrift and VollName are read-only here; the phone, fax,
 * mobile and email values can be changed through it.
 */
using Fenvito.Interfaces;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;

namespace Fenvito.Personen
{
	public class KontaktadressenKontaktdaten: Kontaktdaten
	{
		/// <summary>
		/// Each property reads and writes through this instance, so changes show up on it
		/// immediately.
		/// </summary>
		private Stammdaten.Kontaktadressen.Kontaktadressen gp;

		public KontaktadressenKontaktdaten(Stammdaten.Kontaktadressen.Kontaktadressen gp)
		{
			this.gp = gp;
		}
		#region IKontaktdaten Members

		public override Anschrift Anschrift
		{
			get
			{
				return gp.Anschrift;
			}
			
		}

		public override string VollName
		{
			get
			{
				return gp.VollName;
			}
		}

		public override string Telefon
		{
			get
			{
				return gp.Telefon;
			}
			set
			{
				gp.Telefon = value;
			}
		}

		public override string TelefonVorw
		{
			get
			{
				return gp.TelefonVorw;
			}
			set
			{
				gp.TelefonVorw = value;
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
				return gp.Mobil;
			}
			set
			{
				gp.Mobil = value;
			}
		}

		public override string MobilVorw
		{
			get
			{
				return gp.MobilVorw;
			}
			set
			{
				gp.MobilVorw = value;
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

		#endregion
	}
}
