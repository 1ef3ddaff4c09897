/*
 * Holds the figures of one hourly-rate calculation for a resource as plain read/write properties.
 * These cover usage times, depreciation inputs, the interest rate, and fixed and variable cost
 * items. No setter checks or converts its value, so a negative or zero figure is stored exactly as
 * given and has to be caught wherever the values are later used.
 */
namespace PPS.Ressourcen.Ressourcenstundensatzrechnung
{
	public class RessourcenstundensatzWerte
	{
		#region Variable deklarationen
		private decimal ts;
		private decimal ta;
		/// <summary>
		/// Both useful-life figures are whole numbers, unlike the decimal cost and time fields;
		/// GetRestnutzungsdauer in the formula class also works on int, while
		/// GetAbschreibungBilanziell takes the balance-sheet life as decimal.
		/// </summary>
		private int nutzungsdauerKalkulatorisch;
		private int nutzungsdauerBilanziell;
		/// <summary>
		/// A calendar year as an int, the same kind of value RessourcenstundensatzrechnungDaten
		/// derives from the year part of the asset's purchase date.
		/// </summary>
		private int anschaffungsjahr;
		private decimal anschaffungskosten;
		private decimal wiederbeschaffungskosten;
		private decimal schrottwert;
		/// <summary>
		/// The interest formulas in RessourcenstundensatzrechnungFormeln divide their rate by 100,
		/// so a rate meant for them is a percentage such as 6, not 0.06.
		/// </summary>
		private decimal zinssatz;
		private decimal laufzeit;
		private decimal rüstzeit;
		private decimal bearbeitungszeit;
		private decimal instandhaltungskostenProJahr;
		/// <summary>
		/// Stored as a bare decimal, whereas RessourcenstundensatzrechnungDaten exposes the floor
		/// space as a WertEinheit.
		/// </summary>
		private decimal flächenbedarf;
		private decimal sonstigeKostenProJahr;
		private decimal stromverbrauchRüsten;
		private decimal stromverbrauchBearbeiten;
		private decimal sonstigeKostenProStundeRüsten;
		private decimal sonstigeKostenProStundeBearbeiten;
		#endregion

		#region Propertys
		public decimal Ts
		{
			get { return ts; }
			set { ts = value; }
		}
		
		public decimal Ta
		{
			get { return ta; }
			set { ta = value; }
		}
		
		public int NutzungsdauerKalkulatorisch
		{
			get { return nutzungsdauerKalkulatorisch; }
			set { nutzungsdauerKalkulatorisch = value; }
		}
		
		public int NutzungsdauerBilanziell
		{
			get { return nutzungsdauerBilanziell; }
			set { nutzungsdauerBilanziell = value; }
		}
		
		public int Anschaffungsjahr
		{
			get { return anschaffungsjahr; }
			set { anschaffungsjahr = value; }
		}
		
		public decimal Anschaffungskosten
		{
			get { return anschaffungskosten; }
			set { anschaffungskosten = value; }
		}
		
		public decimal Wiederbeschaffungskosten
		{
			get { return wiederbeschaffungskosten; }
			set { wiederbeschaffungskosten = value; }
		}
		
		public decimal Schrottwert
		{
			get { return schrottwert; }
			set { schrottwert = value; }
		}
		
		public decimal Zinssatz
		{
			get { return zinssatz; }
			set { zinssatz = value; }
		}
		
		public decimal Laufzeit
		{
			get { return laufzeit; }
			set { laufzeit = value; }
		}
		
		public decimal Rüstzeit
		{
			get { return rüstzeit; }
			set { rüstzeit = value; }
		}
		
		public decimal Bearbeitungszeit
		{
			get { return bearbeitungszeit; }
			set { bearbeitungszeit = value; }
		}
		
		public decimal InstandhaltungskostenProJahr
		{
			get { return instandhaltungskostenProJahr; }
			set { instandhaltungskostenProJahr = value; }
		}
		
		public decimal Flächenbedarf
		{
			get { return flächenbedarf; }
			set { flächenbedarf = value; }
		}
		
		public decimal SonstigeKostenProJahr
		{
			get { return sonstigeKostenProJahr; }
			set { sonstigeKostenProJahr = value; }
		}

		public decimal StromverbrauchRüsten
		{
			get { return stromverbrauchRüsten; }
			set { stromverbrauchRüsten = value; }
		}

		public decimal StromverbrauchBearbeiten
		{
			get { return stromverbrauchBearbeiten; }
			set { stromverbrauchBearbeiten = value; }
		}

		public decimal SonstigeKostenProStundeRüsten
		{
			get { return sonstigeKostenProStundeRüsten; }
			set { sonstigeKostenProStundeRüsten = value; }
		}

		public decimal SonstigeKostenProStundeBearbeiten
		{
			get { return sonstigeKostenProStundeBearbeiten; }
			set { sonstigeKostenProStundeBearbeiten = value; }
		}

		#endregion

		/// <summary>
		/// Leaves every field at its default of zero.
		/// </summary>
		public RessourcenstundensatzWerte()
		{}

		public RessourcenstundensatzWerte(IKostenRessource r)
		{
			RessourcenstundensatzrechnungDaten daten = new RessourcenstundensatzrechnungDaten(r);
		}
	}
}
