using WindowsControlLibrary.Globalization;
using PPS.Planung.Technologien.Kalkulation2.Collections;
namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>
	/// Multi-stage overhead calculation over the operations in Technologiegrößen; rates must be set
	/// before Kalkulieren, otherwise they count as 0.
	/// </summary>
	public class MehrstufigeZuschlagskalkulationVK : KalkulationKomplex
	{
		private decimal fertigungsgemeinkostenzuschlagssatz;
		private decimal fertigungsgemeinkosten;
		/// <summary>
		/// Must be set before Kalkulieren; a null value makes the foreach throw
		/// NullReferenceException.
		/// </summary>
		private FachlicheKomponente.Technologiegrößen technologiegrößen;

		public MehrstufigeZuschlagskalkulationVK()
		{
		}

		/// <summary>
		/// LIefert den Wert der Fertigungsgemeinkosten
		/// </summary>
		public decimal Fertigungsgemeinkosten
		{
			get	{return fertigungsgemeinkosten;}
			set	{fertigungsgemeinkosten = value;}
		}

		/// <summary>
		/// Liefert den Zuschlagssatz der Gemeinkosten für die Fertigung
		/// </summary>
		public decimal Fertigungsgemeinkostenzuschlagssatz
		{
			get	{return fertigungsgemeinkostenzuschlagssatz;}
			set	{fertigungsgemeinkostenzuschlagssatz = value;}
		}

		/// <summary>
		/// Liefert die Technologiegrößen
		/// </summary>
		public Technologiegrößen Technologiegrößen
		{
			get	{return technologiegrößen;}
			set	{technologiegrößen = value;}
		}

		/// <summary>
		/// Zuschlagskalkulation VK
		/// Berücksichtigt nur Einzelkosten und Gemeinkosten.
		/// Im Gegensatz zur TK VK kennt diese keine Fixkosten.
		/// 
		/// Die Kalkulation geht von Ag mit Technologiedaten aus.
		/// 
		/// MATERIAL:
		/// Materialkosten (Material + Material Gemeinkosten (%))
		/// 
		/// FERTIGUNG:
		/// Fertigungskosten (Lohn + Gemeinkosten (%) + Sondereinzelkosten)
		/// 
		/// HERSTELLUNGSKOSTEN:
		/// Materialkosten + Fertigungkosten
		/// 
		/// Verwaltungskosten (Herstellkosten * v %)
		/// 
		/// VK:
		/// Vertriebskosten (Herstellkosten * vk % + Sondereinzelkosten)
		/// 
		/// SELBSTKOSTEN:
		/// Herstellkosten + VWK + VK
		/// </summary>
		public override void Kalkulieren ()
		{
			// Both sums start at 0, so an empty Technologiegrößen yields costs made only of the
			// special direct costs.
			decimal materialgesamtkosten = 0; 
			decimal lohngesamtkosten = 0; 

			foreach(FachlicheKomponente.AG_mit_Technologiedaten agMitTechnologie in this.technologiegrößen) 
			{								
				// Each operation's material collection must be non-null, or iteration throws.
				foreach(PPS.Planung.Technologien.Kalkulation2.Collections.MaterialDaten materialDaten in agMitTechnologie.MaterialCollectionProAG)
				{
					materialgesamtkosten += materialDaten.DecBetrag;
				}				

				foreach(PPS.Planung.Technologien.Kalkulation2.Collections.FertigungsDaten fertigungsDaten in agMitTechnologie.FertigungsCollectionProAG)
				{
					// Lohn must be non-null on every entry; its Wert is summed as direct labour.
					lohngesamtkosten += fertigungsDaten.Lohn.Wert;
				}

				foreach(PPS.Planung.Technologien.Kalkulation2.Collections.LohnPoolDaten lohnpoolDaten in agMitTechnologie.LohnPoolCollectionProAG)
				{
					lohngesamtkosten += lohnpoolDaten.Lohn.Wert;
				}
			}

			Materialeinzelkosten = materialgesamtkosten;
			// Example: material 1000 at rate 10 gives overhead 100 and material cost 1100.
			Materialgemeinkosten = materialgesamtkosten*
				this.Materialgemeinkostenzuschlagssatz / 100;
			Materialkosten = materialgesamtkosten +
				this.Materialgemeinkosten;

			Fertigungseinzelkosten = lohngesamtkosten;
			// Example: labour 500 at rate 120 gives overhead 600; with special direct costs 50,
			// Fertigungskosten are 1150.
			this.fertigungsgemeinkosten = lohngesamtkosten * 
				this.Fertigungsgemeinkostenzuschlagssatz / 100;
			Fertigungskosten = lohngesamtkosten +
				this.fertigungsgemeinkosten + this.Fertigungssondereinzelkosten;

			// Must run after material and manufacturing are set, because administration and sales
			// overhead both use Herstellkosten.
			Herstellkosten = this.Materialkosten + this.Fertigungskosten;		
			// Example: Herstellkosten 2250 at rate 8 gives 180.
			this.Verwaltungsgemeinkosten = this.Herstellkosten * 
				this.Verwaltungsgemeinkostenzuschlagssatz / 100; 
			Verwaltungskosten = this.Verwaltungsgemeinkosten; 
			// Example: Herstellkosten 2250 at rate 5 gives 112.5; with special direct costs 20,
			// Vertriebskosten are 132.5.
			Vertriebsgemeinkosten = this.Herstellkosten * 
				this.Vertriebsgemeinkostenzuschlagssatz / 100; 
			Vertriebskosten = this.Vertriebsgemeinkosten +
				Vertriebssondereinzelkosten;

			// Example continued: 2250 + 180 + 132.5 = 2562.5.
			Selbstkosten = this.Herstellkosten + this.Verwaltungsgemeinkosten
				+ this.Vertriebskosten;
		}
	}
}
