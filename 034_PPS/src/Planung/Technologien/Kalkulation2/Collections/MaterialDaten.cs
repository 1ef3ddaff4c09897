/*
 * Plain data holder for one material entry of a work step: an id, a description, a value with
 * unit, variable and fixed quantities, a unit price, a work-step count and an amount. Each sits
 * behind a get/set property with no checks or computation.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	#region MaterialDaten
	public class MaterialDaten
	{

		private int matID;
		/// <summary>
		/// Starts as an empty string, so the description is not null unless a caller sets it to
		/// null.
		/// </summary>
		private string strMatBezeichnung = "";
		private WertEinheit wertEinh;
		private WertEinheit mengeVar;
		private WertEinheit mengeFix;
		/// <summary>
		/// Price and amount are stored independently; nothing here multiplies quantity by unit
		/// price, so callers keep DecBetrag consistent themselves.
		/// </summary>
		private decimal einzelpreis;
		private decimal anzahlArbeitsgänge;
		private decimal decBetrag;

		public MaterialDaten()
		{
		}
		
		public int MatID
		{
			get{return matID; }
			set{matID = value; }
		}

		public string StrMatBezeichnung
		{
			get{return strMatBezeichnung; }
			set{strMatBezeichnung = value; }
		}

		public WertEinheit WertEinh
		{
			get{return wertEinh; }
			set{wertEinh = value; }
		}

		public decimal DecBetrag
		{
			get{return decBetrag; }
			set{decBetrag = value; }
		}
		
		public WertEinheit MengeVar
		{
			get{return mengeVar; }
			set{mengeVar = value; }
		}

		public WertEinheit MengeFix
		{
			get{return mengeFix; }
			set{mengeFix = value; }
		}
		
		public decimal Einzelpreis
		{
			get{return einzelpreis; }
			set{einzelpreis = value; }
		}

		public decimal AnzahlArbeitsgänge
		{
			get{return anzahlArbeitsgänge; }
			set{anzahlArbeitsgänge = value; }
		}
	}
	#endregion //MaterialDaten

}
