using WindowsControlLibrary.Globalization;
namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>
	/// Holds the cost lines of a multi-line cost sheet; the values are only stored here and are
	/// filled by the Kalkulieren of a subclass.
	/// </summary>
	public abstract class KalkulationKomplex : KalkulationK
	{
		// Materialkosten allgemein
		private decimal materialeinzelkosten;
		/// <summary>
		/// Percentages: subclasses divide by 100, so 12 means 12 percent.
		/// </summary>
		private decimal materialgemeinkostenzuschlagssatz;
		private decimal materialgemeinkosten;
		private decimal materialkosten;
		// Fertigungskosten allgemein
		private decimal fertigungseinzelkosten;
		private decimal fertigungssondereinzelkosten;
		/// <summary>
		/// Total manufacturing cost, sum of direct labour, overhead and special direct costs as
		/// computed by the subclass.
		/// </summary>
		private decimal fertigungskosten;
		// Herstellkosten allgemein
		private decimal herstellkosten;
		// Verwaltungskosten allgemein
		private decimal verwaltungsgemeinkostenzuschlagssatz;
		private decimal verwaltungsgemeinkosten;
		/// <summary>
		/// In the calculation shown this is set equal to Verwaltungsgemeinkosten; there are no
		/// separate administrative direct costs.
		/// </summary>
		private decimal verwaltungskosten;
		// Vertiebskosten allgemein
		private decimal vertriebsgemeinkostenzuschlagssatz;
		private decimal vertriebsgemeinkosten;
		/// <summary>
		/// Added unchanged to the sales overhead to give Vertriebskosten; it is not raised by any
		/// percentage.
		/// </summary>
		private decimal vertriebssondereinzelkosten;
		private decimal vertriebskosten;

		public KalkulationKomplex()
		{
		}

		#region Liefert- bzw. Setzt Materialkosten allgemein
		/// <summary>
		/// Liefert den Wert der Einzelmaterialeinkosten.
		/// </summary>
		public decimal Materialeinzelkosten
		{
			get	{return materialeinzelkosten;}
			set	{materialeinzelkosten = value;}
		}

		/// <summary>
		/// Liefert den Wert der Gemeinkosten zu den Materialkosten
		/// </summary>
		public decimal Materialgemeinkosten
		{
			get	{return materialgemeinkosten;}
			set	{materialgemeinkosten = value;}
		}

		/// <summary>
		/// Liefert den Wert der Materialgesamtkosten
		/// </summary>
		public decimal Materialkosten
		{
			get	{return materialkosten;}
			set	{materialkosten = value;}
		}

		/// <summary>
		/// Liefert den Wert des Gemeinkostenzuschlagssatzes für Material
		/// </summary>
		public decimal Materialgemeinkostenzuschlagssatz
		{
			get	{return materialgemeinkostenzuschlagssatz;}
			set	{materialgemeinkostenzuschlagssatz = value;}
		}
		#endregion

		#region Liefert- bzw. Setzt Fertigungskosten allgemein
		/// <summary>
		/// Liefert den Wert der Fertigungseinzelkosten
		/// </summary>
		public decimal Fertigungseinzelkosten
		{
			get	{return fertigungseinzelkosten;}
			set	{fertigungseinzelkosten = value;}
		}

		public decimal Fertigungssondereinzelkosten
		{
			get	{return fertigungssondereinzelkosten;}
			set	{fertigungssondereinzelkosten = value;}
		}

		/// <summary>
		/// Liefert den Wert der Fertigungsgesamtkosten.
		/// </summary>
		public decimal Fertigungskosten
		{
			get	{return fertigungskosten;}
			set	{fertigungskosten = value;}
		}
		#endregion

		/// <summary>
		/// Liefert den Wert der Herstellkosten
		/// </summary>
		public decimal Herstellkosten
		{
			get	{return herstellkosten;}
			set	{herstellkosten = value;}
		}

		#region Liefert- bzw. Setzt VerwaltungsKosten allgemein
		/// <summary>
		/// Liefert den Zuschlagssatz für die Verwaltungsgemeinkosten
		/// </summary>
		public decimal Verwaltungsgemeinkostenzuschlagssatz
		{
			get	{return verwaltungsgemeinkostenzuschlagssatz;}
			set	{verwaltungsgemeinkostenzuschlagssatz = value;}
		}

		/// <summary>
		/// Liefert den Wert der Verwaltungsgemeinkosten
		/// </summary>
		public decimal Verwaltungsgemeinkosten
		{
			get	{return verwaltungsgemeinkosten;}
			set	{verwaltungsgemeinkosten = value;}
		}

		public decimal Verwaltungskosten
		{
			get {return verwaltungskosten;}
			set {verwaltungskosten = value;}
		}
		#endregion

		#region Liefer- bzw. Setzt Vertriebskosten allgemein
		/// <summary>
		/// Liefert den Wert der Vertriebsgemeinkosten
		/// </summary>
		public decimal Vertriebsgemeinkosten
		{
			get	{return vertriebsgemeinkosten;}
			set	{vertriebsgemeinkosten = value;}
		}

		/// <summary>
		/// Liefert den Zuschlagssatz für die Vertriebsgemeinkosten
		/// </summary>
		public decimal Vertriebsgemeinkostenzuschlagssatz
		{
			get	{return vertriebsgemeinkostenzuschlagssatz;}
			set	{vertriebsgemeinkostenzuschlagssatz = value;}
		}

		/// <summary>
		/// Liefert bzw. Setzt den Wert der Vertriebssondereinzelkosten
		/// </summary>
		public decimal Vertriebssondereinzelkosten
		{
			get	{return vertriebssondereinzelkosten;}
			set	{vertriebssondereinzelkosten = value;}
		}

		/// <summary>
		/// Liefert bzw. Setzt den Wert der Vertriebskosten
		/// </summary>
		public decimal Vertriebskosten
		{
			get	{return vertriebskosten;}
			set	{vertriebskosten = value;}
		}
		#endregion
	}
}
