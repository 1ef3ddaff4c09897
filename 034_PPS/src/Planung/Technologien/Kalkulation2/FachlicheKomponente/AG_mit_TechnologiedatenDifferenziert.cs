/*
 * Carries the data of one work step for a differentiated calculation. It holds the step's ID and
 * name, the needed, order and fixed quantities, the number of runs, the output, flags for in-house
 * or external production, and prices for external services. It also keeps references to material,
 * production and wage-pool collections. Every member is a plain stored value with no calculation
 * or checks. AG_mit_TechnologiedatenMSSR derives from it and adds machine, machine-pool and tool
 * collections.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	public class AG_mit_TechnologiedatenDifferenziert
	{
		private int arbeitsgangID;
		private string strArbeitsgangBezeichnung = "";		
		/// <summary>
		/// The quantity fields are plain decimals with no range check, so zero or negative values
		/// are kept exactly as given.
		/// </summary>
		private decimal mengeVarBenötigteStück;
		private decimal mengeAuftragDurchLosgröße;
		private decimal mengeFixGesamt;
		private decimal anzahlDurchläufe;
		private WertEinheit ausbringmengeProAG;
		/// <summary>
		/// Fremdgefertigt and Eigengefertigt are independent flags; nothing here keeps them
		/// exclusive, so both can be true or both false at once.
		/// </summary>
		private bool fremdgefertigt;
		private bool eigengefertigt;
		private WertEinheit mengeFremdfertigungGesamt;
		private decimal preisFremdleistung;
		/// <summary>
		/// PreisFremdleistungGesamt is stored on its own. It is not derived here from
		/// PreisFremdleistung and MengeFremdfertigungGesamt, so callers must keep the three values
		/// consistent.
		/// </summary>
		private decimal preisFremdleistungGesamt;

		/// <summary>
		/// All three collection references are null after construction because the constructor
		/// creates none; callers assign them before enumerating or adding items.
		/// </summary>
		private Collections.MaterialCollectionProAG materialCollectionProAG;
		/// <summary>
		/// FertigungsCollectionDifferenziertProAG declares only a constructor, so this reference
		/// offers no Add, Count or enumeration.
		/// </summary>
		private Collections.FertigungsCollectionDifferenziertProAG fertigungsCollectionDifferenziertProAG;
		private Collections.LohnPoolCollectionDifferenziertProAG lohnPoolCollectionDifferenziertProAG;


		public AG_mit_TechnologiedatenDifferenziert()
		{

		}
		public Collections.MaterialCollectionProAG MaterialCollectionProAG
		{
			get	{return materialCollectionProAG;}
			set	{materialCollectionProAG = value;}
		}

		/// <summary>
		/// The setters replace the whole collection reference; the previous collection is simply
		/// dropped from this object.
		/// </summary>
		public Collections.FertigungsCollectionDifferenziertProAG FertigungsCollectionDifferenziertProAG
		{
			get	{return fertigungsCollectionDifferenziertProAG;}
			set	{fertigungsCollectionDifferenziertProAG = value;}
		}

		public Collections.LohnPoolCollectionDifferenziertProAG LohnPoolCollectionDifferenziertProAG
		{
			get	{return lohnPoolCollectionDifferenziertProAG;}
			set	{lohnPoolCollectionDifferenziertProAG = value;}
		}

		public int ArbeitsgangID
		{
			get { return arbeitsgangID; }
			set { arbeitsgangID = value; }
		}

		public string StrArbeitsgangBezeichnung
		{
			get { return strArbeitsgangBezeichnung; }
			set { strArbeitsgangBezeichnung = value; }
		}

		/// <summary>
		/// Liefert die in diesem Arbeitsgang benötigte variable Menge
		/// </summary>
		public decimal MengeVarBenötigteStück
		{
			get { return mengeVarBenötigteStück; }
			set { mengeVarBenötigteStück = value; }
		}

		/// <summary>
		/// Liefert die für den Auftrag resultierende Menge
		/// </summary>
		public decimal MengeAuftragDurchLosgröße
		{
			get { return mengeAuftragDurchLosgröße; }
			set { mengeAuftragDurchLosgröße = value; }
		}
		/// <summary>
		/// Holt oder setzt die Fixmenge Gesamt.
		/// </summary>
		public decimal MengeFixGesamt
		{
			get { return mengeFixGesamt; }
			set { mengeFixGesamt = value; }
		}

		/// <summary>
		/// Liefert die Anzahl Durchläufe.
		/// </summary>
		public decimal AnzahlDurchläufe
		{
			get { return anzahlDurchläufe; }
			set { anzahlDurchläufe = value; }
		}



		public bool Fremdgefertigt
		{
			get	{return fremdgefertigt;}
			set	{fremdgefertigt = value;}
		}

		public bool Eigengefertigt
		{
			get	{return eigengefertigt;}
			set	{eigengefertigt = value;}
		}

		/// <summary>
		/// Holt die Ausbringmenge des AG.
		/// </summary>
		public WertEinheit AusbringmengeProAG
		{
			get	{return ausbringmengeProAG;}
			set	{ausbringmengeProAG = value;}
		}

		/// <summary>
		/// Holt oder setzt die Fremdfertigungsmenge des AG
		/// </summary>
		public WertEinheit MengeFremdfertigungGesamt
		{
			get { return mengeFremdfertigungGesamt; }
			set { mengeFremdfertigungGesamt = value; }
		}

		/// <summary>
		/// Holt oder setzt den Einzelpreis bei Fremdleistung.
		/// </summary>
		public decimal PreisFremdleistung
		{
			get { return preisFremdleistung; }
			set { preisFremdleistung = value; }
		}

		/// <summary>
		/// Holt oder setzt den gesamten Fremdleistungspreis.
		/// </summary>
		public decimal PreisFremdleistungGesamt
		{
			get { return preisFremdleistungGesamt; }
			set { preisFremdleistungGesamt = value; }
		}
	}
}
