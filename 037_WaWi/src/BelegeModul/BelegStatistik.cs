/*
 * Holds the totals for one document's evaluation as plain public fields: purchase total, gross and
 * net values, profit and margin, tax amounts and two cash-discount tiers.
 */
namespace BelegeModul 
{
	using System;

	/// <summary>
	/// Statistikdaten zur Auswertung eines Beleges
	/// </summary>
	public class BelegStatistik
	{
		public decimal EkpTotal;

		public decimal BruttoGesamtWert;
		public decimal NettoGesamtWert;
		
		public decimal RohGesamtWertNetto;
		public decimal RohGesamtWertBrutto;

		public decimal Rohgewinn;
		public decimal Marge;

		
		/// <summary>
		/// Each array has exactly three slots, indexed 0 to 2, one per tax key.
		/// </summary>
		public decimal[] StSchlGesamtWert = new Decimal[3];
		public decimal[] StSchlSteuerBetrag = new Decimal[3];

		public decimal SteuerBetrag;

		public decimal Skontobetrag1;
		public decimal Skontobetrag2;
		public decimal Skontiert1;
		public decimal Skontiert2;

		public BelegStatistik()
		{}

	}
}
