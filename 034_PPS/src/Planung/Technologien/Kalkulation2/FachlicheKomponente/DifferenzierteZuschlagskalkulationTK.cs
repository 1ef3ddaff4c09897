/*
 * Extends the differentiated full-cost calculation with three decimal values: variable cost price,
 * fixed-cost surcharge rate and fixed costs. Each is a plain property that starts at zero, and
 * Kalkulieren is inherited unchanged from the base class, so creating this type also runs the base
 * constructor.
 */
using PPS.Planung.Technologien.Kalkulation2.Collections;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>
	/// Zusammenfassung für DifferenzierteZuschlagskalkulationTK.
	/// </summary>
	public class DifferenzierteZuschlagskalkulationTK : DifferenzierteZuschlagskalkulationVK
	{
		#region Member
		private decimal selbstkostenVariabel;
		private decimal fixkostenzuschlagssatz;
		private decimal fixkosten;
		#endregion //Member

		#region Konstruktor
		public DifferenzierteZuschlagskalkulationTK()
		{
		}
		#endregion //Konstruktor

		#region Properties
		public decimal SelbstkostenVariabel
		{
			get{return selbstkostenVariabel;}
			set{selbstkostenVariabel = value;}
		}
		public decimal Fixkostenzuschlagssatz
		{
			get{return fixkostenzuschlagssatz;}
			set{fixkostenzuschlagssatz = value;}
		}
		public decimal Fixkosten
		{
			get{return fixkosten;}
			set{fixkosten = value;}
		}
		#endregion //Properties
		
	}
}
