/*
 * Holds the calculation figures of one operation: three per-operation collections for material,
 * single workers and wage pools, plus quantities, the in-house and external flags, and external
 * prices, each exposed through a plain get/set property with no checks.
 * ControlMehrstufigeZuschlagskalkulationVK creates one per qualifying position and sets every
 * property. The collections stay null until assigned, and the constructor gives only the two
 * WertEinheit fields an initial new WertEinheit().
 */
using System.Data.SqlClient;
using DatabaseLibrary;
using WindowsControlLibrary;
using ArtikelModul;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation2.Dialogsteuerung;
using PPS.Planung.Technologien.Kalkulation2.Collections;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>
	/// Kapselt die für die Kalkulation relevanten Daten des Arbeitsgangs.
	/// </summary>
	public class AG_mit_Technologiedaten
	{

		/// <summary>
		/// Diese Collection enthält Materialien und ihre errechneten Werte, die für die Kalkulation herangezogen werden müssen.
		/// </summary>
		MaterialCollectionProAG materialCollectionProAG=null;
		public PPS.Planung.Technologien.Kalkulation2.Collections.MaterialCollectionProAG MaterialCollectionProAG
		{
			set{materialCollectionProAG=value;}
			get{return materialCollectionProAG;}
		}
        
		FertigungsCollectionProAG fertigungsCollectionProAG=null;
		public FertigungsCollectionProAG FertigungsCollectionProAG
		{
			set{fertigungsCollectionProAG=value;}
			get{return fertigungsCollectionProAG;}
		}

		LohnPoolCollectionProAG lohnPoolCollectionProAG=null;
		public LohnPoolCollectionProAG LohnPoolCollectionProAG
		{
			set{lohnPoolCollectionProAG=value;}
			get{return lohnPoolCollectionProAG;}
		}
	
		int arbeitsgangID=0;

		public int ArbeitsgangID
		{
			set{arbeitsgangID=value;}
			get{return arbeitsgangID;}
		}

		string strArbeitsgangBezeichnung="";
		public string StrArbeitsgangBezeichnung
		{
			set{strArbeitsgangBezeichnung=value;}
			get{return strArbeitsgangBezeichnung;}
		}


		

		/// <summary>
		/// The calculation control sets this to position.MengeVar for in-house positions and leaves
		/// 0 otherwise.
		/// </summary>
		decimal mengeVarBenötigteStück=0m;
		public decimal MengeVarBenötigteStück
		  {
			set{mengeVarBenötigteStück=value;}
			get{return mengeVarBenötigteStück;}
			}
		/// <summary>
		/// The control fills this with MengeAb divided by the lot size for in-house positions, and
		/// leaves 0 otherwise.
		/// </summary>
		decimal mengeAuftragDurchLosgröße=0m;
		public decimal MengeAuftragDurchLosgröße
		  {
			set{mengeAuftragDurchLosgröße=value;}
			get{return mengeAuftragDurchLosgröße;}
		  }
		decimal mengeFixGesamt=0m;
		public decimal MengeFixGesamt
		  {
			set{mengeFixGesamt=value;}
			get{return mengeFixGesamt;}
		  }
		/// <summary>
		/// This is the multiplier the control applied to every per-run quantity of this operation.
		/// </summary>
		decimal anzahlDurchläufe=0m;
		public decimal AnzahlDurchläufe
		  {
			set{anzahlDurchläufe=value;}
			get{return anzahlDurchläufe;}
		  }

		/// <summary>
		/// When filled by the calculation control, Fremdgefertigt and Eigengefertigt are never both
		/// true, because the in-house branch requires that external work is not allowed.
		/// </summary>
		bool fremdgefertigt=false;
		public bool Fremdgefertigt
		  {
			set{fremdgefertigt=value;}
			get{return fremdgefertigt;}
		  }

		bool eigengefertigt=false;
		public bool Eigengefertigt
		  {
			set{eigengefertigt=value;}
			get{return eigengefertigt;}
		  }

		WertEinheit ausbringmengeProAG;
		public WertEinheit AusbringmengeProAG
		  {
			set{ausbringmengeProAG=value;}
			get{return ausbringmengeProAG;}
		  }
		WertEinheit mengeFremdfertigungGesamt;
		public WertEinheit MengeFremdfertigungGesamt
		  {
			set{mengeFremdfertigungGesamt=value;}
			get{return mengeFremdfertigungGesamt;}
		  }
		decimal preisFremdleistung=0m;
		public decimal PreisFremdleistung
		  {
			set{preisFremdleistung=value;}
			get{return preisFremdleistung;}
		  }
	
		/// <summary>
		/// No initializer is needed here, since a decimal field starts at 0.
		/// </summary>
		decimal preisFremdleistungGesamt;

		public decimal PreisFremdleistungGesamt
		  {
			set{preisFremdleistungGesamt=value;}
			get{return preisFremdleistungGesamt;}
		  }


		///Konstruktor 
		public AG_mit_Technologiedaten()
		{
			// These two start as new instances, but the calculation control overwrites them with
			// null for positions without external work.
			ausbringmengeProAG=new WertEinheit();
			mengeFremdfertigungGesamt=new WertEinheit();
		}
	}//end class

}//end namespace
