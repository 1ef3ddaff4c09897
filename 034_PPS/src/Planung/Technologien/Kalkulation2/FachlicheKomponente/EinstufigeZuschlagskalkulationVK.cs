using PPS.Planung.Technologien.Kalkulation2.Collections;
using WindowsControlLibrary.Globalization;
namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>
	/// VK
	/// Berücksichtigt Einzelkosten, Gemeinkosten
	/// </summary>
	public class EinstufigeZuschlagskalkulationVK : KalkulationKomplex 
	{
		/// <summary>
		/// Selects whether material or labour is the base for the single overall surcharge.
		/// </summary>
		public enum Einzelkostenbasis{Material, Lohn};

		/// <summary>
		/// Defaults to Material, the first enum value, when not set.
		/// </summary>
		private Einzelkostenbasis einzelkostenbasis;
		private decimal gesamteEinzelkosten;
		/// <summary>
		/// Percentage; nothing in this class applies it to GesamteEinzelkosten, because Kalkulieren
		/// is not overridden here.
		/// </summary>
		private decimal gesamtkostenzuschlagssatz;
		private decimal gemeinkosten;
		/// <summary>
		/// Null until assigned.
		/// </summary>
		private FachlicheKomponente.Technologiegrößen technologiegrößen;
		
		public EinstufigeZuschlagskalkulationVK()
		{
		}

		public Einzelkostenbasis EinzelKostenbasis
		{
			get	{return einzelkostenbasis;}
			set	{einzelkostenbasis = value;}
		}

		/// <summary>
		/// Liefert die gesamten Einzelkosten
		/// </summary>
		public decimal GesamteEinzelkosten
		{
			get {return gesamteEinzelkosten;}
			set {gesamteEinzelkosten = value;}
		}

		/// <summary>
		/// Liefert den Gesamtkostenzuschlagssatz
		/// </summary>
		public decimal Gesamtkostenzuschlagssatz
		{
			get {return gesamtkostenzuschlagssatz;}
			set {gesamtkostenzuschlagssatz = value;}
		}

		/// <summary>
		/// Liefert die insgesamt bestimmten Gemeinkosten
		/// </summary>
		public decimal Gemeinkosten
		{
			get {return gemeinkosten;}
			set {gemeinkosten = value;}
		}

		/// <summary>
		/// Liefert die Technologiegrößen
		/// </summary>
		public Technologiegrößen Technologiegrößen
		{
			get { return technologiegrößen; }
			set { technologiegrößen = value; }
		}
	}
}
