/*
 * Declares an empty holder class for machine technology values together with the differentiated
 * full-cost calculation. That calculation derives from KalkulationKomplex, carries a
 * TechnologiegrößenDifferenziert object through a property and overrides Kalkulieren. Its
 * constructor calls init, and the Teilkosten variant inherits this behaviour.
 */
using PPS.Planung.Technologien.Kalkulation2.Collections;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	#region TechnologiegrößenMaschinen
	/// <summary>
	/// Klasse für die Aufnahme von Maschinentechnologiegrößen
	/// </summary>
	public class TechnologiegrößenMaschinen
	{
		public TechnologiegrößenMaschinen()
		{
		}
	}
	#endregion //TechnologiegrößenMaschinen

	/// <summary>
	/// Zusammenfassung für DifferenzierteZuschlagskalkulationVK.
	/// </summary>
	public class DifferenzierteZuschlagskalkulationVK : KalkulationKomplex
	{
		#region Member
		private TechnologiegrößenDifferenziert technologiegrößenDifferenziert;
		#endregion //Member

		#region Konstruktor
		public DifferenzierteZuschlagskalkulationVK()
		{
			init();
		}
		#endregion //Konstruktor

		#region Properties
		public TechnologiegrößenDifferenziert TechnologiegrößenDifferenziert
		{
			get{return technologiegrößenDifferenziert;}
			set{technologiegrößenDifferenziert = value;}
		}
		#endregion //Properties

		#region Methoden
		private void init()
		{
		}
		#endregion //Methoden
		#region KalkulierenDiffVK
		public override void Kalkulieren()
		{
		}
		#endregion //KalkulierenDiffVK
	}
}
