using System;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;
using PPS.Enumerations;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Kalkulation2.Anwendungsfallsteuerung
{
	/// <summary>
	/// This Class is used to create different Kostenträgerläufen(Calculation Runs)
	/// with the inserted Form of Calculation and the Calculation Base. Only With
	/// An Auswahldaten(SelectionObject) you can create a Calculation.
	/// </summary>
	public abstract class KalkulationsFactory
	{

		#region Method
		/// <summary>
		/// Creates a Calculation Run with the KalkulationK Class. Concrete
		/// "KalkulationsKlassen" are generated with the framed Selection 
		/// Criterion.
		/// </summary>
		/// <param name="auswahldaten"></param>
		/// <returns></returns>
		public static KalkulationK CreateKalkObjekt(Auswahldaten auswahldaten)
		{
			// Maps the pair of costing basis and costing method to a concrete calculation class.
			KalkulationK kalk = null;

			// Without selection data no calculation can be chosen, so null is rejected up front.
			if(auswahldaten == null)
				throw new System.InvalidOperationException(Sprachtools.Translate("Keine Erzeugung ohne Auswahldaten möglich"));

			if(auswahldaten.Kalkulationsbasis == KalkBasis.Vollkosten
				&& auswahldaten.Kalkulationsverfahren == Kalkulationsverfahren.Einstufig)
			{
				kalk = new EinstufigeZuschlagskalkulationVK();
			}
			else if(auswahldaten.Kalkulationsbasis == KalkBasis.Teilkosten
				&& auswahldaten.Kalkulationsverfahren == Kalkulationsverfahren.Einstufig)
			{
				kalk = new EinstufigeZuschlagskalkulationTK();
			}
			else if(auswahldaten.Kalkulationsbasis == KalkBasis.Vollkosten
				&& auswahldaten.Kalkulationsverfahren == Kalkulationsverfahren.Mehrstufig)
			{
				kalk = new MehrstufigeZuschlagskalkulationVK();
			}
			else if(auswahldaten.Kalkulationsbasis == KalkBasis.Teilkosten
				&& auswahldaten.Kalkulationsverfahren == Kalkulationsverfahren.Mehrstufig)
			{
				kalk = new MehrstufigeZuschlagskalkulationTK();
			}
			else if(auswahldaten.Kalkulationsbasis == KalkBasis.Vollkosten
				&& auswahldaten.Kalkulationsverfahren == Kalkulationsverfahren.Differenziert)
			{
				kalk = new DifferenzierteZuschlagskalkulationVK();
			}
			else if(auswahldaten.Kalkulationsbasis == KalkBasis.Teilkosten
				&& auswahldaten.Kalkulationsverfahren == Kalkulationsverfahren.Differenziert)
			{
				kalk = new DifferenzierteZuschlagskalkulationTK();
			}
			else if(auswahldaten.Kalkulationsbasis == KalkBasis.Vollkosten
				&& auswahldaten.Kalkulationsverfahren == Kalkulationsverfahren.Maschine)
			{
				kalk = new MehrstufigeZuschlagskalkulationVK();
			}
			else if(auswahldaten.Kalkulationsbasis == KalkBasis.Teilkosten
				&& auswahldaten.Kalkulationsverfahren == Kalkulationsverfahren.Maschine)
			{
				kalk = new MehrstufigeZuschlagskalkulationTK();
			}
			// A combination matched by none of the branches leaves kalk null, and this assignment
			// then throws a NullReferenceException.
			kalk.Auswahldaten = auswahldaten;

			return kalk;
		}
		#endregion //Method
	}
}
