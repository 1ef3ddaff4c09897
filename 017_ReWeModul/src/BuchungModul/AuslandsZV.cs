/*
 * Loads or creates the single OPAuslandsZV row that belongs to one OPID, keeps its columns in
 * fields exposed as properties, and writes them back with Save. The constructor either reads the
 * existing row or inserts a new one holding only OPID and fills the fields with defaults in
 * memory. Save updates by the key taken in the constructor, so it must run after construction and
 * persists defaults as well as edits. Meldedatensätze and AnzahlMeldedatensätze query the database
 * again on every access.
 */
using System.Windows.Forms;
using System.Data;
using System.Xml.Serialization;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using FormularModul;
using WindowsControlLibrary.Benutzerverwaltung;


namespace BuchungModul
{
	/// <summary>
	/// Summary description for AuslandsZV.
	/// </summary>
	public class AuslandsZV
	{
		private int weisungsschlüssel=0;
		private string zusatzInfo;
		private Kostenverrechnung kostenverrechnung;
		private bool angabenBeschränken;
		private bool istZahlungspflichtig;

		private string ansprechpartner="";
		private string bundesland="";
		private string firmennummer="";
		private string zahlungsartschlüssel="";

		private int auslandsZVID;
		private int opID;

		public AuslandsZV(int opID)
		{
			this.opID=opID;
			// Only the first row found for this OPID is read; any further rows with the same OPID
			// are ignored.
			using (IDataReaderEx r=User.Current.Datenbankverbindung.getResultReaderEx(" select * from OPAuslandsZV where OPID = "+opID.ToString())) 
			{
				if(!r.Read())
				{
					// With no row, one is inserted right away so Save always has a key to update;
					// the defaults below exist only in memory until Save writes them.
					auslandsZVID=User.Current.Datenbankverbindung.InsertValues_ID("OPAuslandsZV",new Parameter[] {
																													  new Parameter("OPID",this.opID)
																											  }
																	);
					weisungsschlüssel=0;
					kostenverrechnung=Kostenverrechnung.Entgelt00;
					angabenBeschränken=true;
					ansprechpartner="";
					bundesland="";
					firmennummer="";
					zusatzInfo="";
					zahlungsartschlüssel="";
					istZahlungspflichtig=true;
				}
				else
				{
					auslandsZVID=r.GetInt32("OPauslandsZVID");
					weisungsschlüssel=r.GetInt32("WeisungsSchluessel");
					// The column stores the Kostenverrechnung ID as an int, which GetByID maps
					// back to the matching instance.
					kostenverrechnung=Kostenverrechnung.GetByID(r.GetInt32("eKostenverrechnung"));
					angabenBeschränken=r.GetBoolean("bAngabenBeschraenken");
					ansprechpartner=r.GetString("aAnsprechpartner");
					bundesland=r.GetString("aBundesland");
					firmennummer=r.GetString("aFirmennummer");
					zusatzInfo=r.GetString("aZusatzInfo");
					zahlungsartschlüssel=r.GetString("aZahlungsartschluessel");
					istZahlungspflichtig=r.GetBoolean("bZahlungspflichtig");
				}
			}
		}

		public void Save()
		{	
			// Every column is written on each call, and the column names must match those read in
			// the constructor.
			User.Current.Datenbankverbindung.UpdateValues("OPAuslandsZV","OPauslandsZVID = "+this.auslandsZVID.ToString(),new Parameter[]{	
																									  new Parameter("WeisungsSchluessel",this.weisungsschlüssel),
																									  new Parameter("eKostenverrechnung",this.kostenverrechnung),
																									  new Parameter("bAngabenBeschraenken",this.angabenBeschränken),
																									  new Parameter("aAnsprechpartner",this.ansprechpartner),
																									  new Parameter("aBundesland",this.bundesland),
																									  new Parameter("aFirmennummer",this.firmennummer),
																									  new Parameter("aZusatzInfo",this.zusatzInfo),
																									  new Parameter("aZahlungsartschluessel",this.zahlungsartschlüssel),
																									  new Parameter("bZahlungspflichtig",this.istZahlungspflichtig)
																								  });
		}

		public int ID
		{
			get{return this.auslandsZVID;}
		}

		/// <summary>
		/// Holds a bit set of Weisungsschlüssel IDs combined with OR, for example WS01 | WS91 =
		/// 0x0001 | 0x0800 = 0x0801.
		/// </summary>
		public int Weisungsschlüssel
		{
			get{return this.weisungsschlüssel;}
			set{this.weisungsschlüssel=value;}
		}

		public bool EURO_Gegenwert
		{
			get
			{
				// True only when the WS91 bit 0x0800 is set: 0x0801 gives true and 0x0001 gives
				// false, because the loop tests each known key but returns only on WS91.
				foreach(Weisungsschlüssel ws in BuchungModul.Weisungsschlüssel.GetValues())
				{
					if((this.weisungsschlüssel & ws.ID)!=0 && object.ReferenceEquals(ws,BuchungModul.Weisungsschlüssel.WS91))
						return true;
				}
				return false;
			}
		}

		public Kostenverrechnung Kostenverrechnung
		{
			get{return this.kostenverrechnung;}
			set{this.kostenverrechnung=value;}
		}

		public string ZusatzInfo
		{
			get{return this.zusatzInfo;}
			set{this.zusatzInfo=value;}
		}

		public bool AngabenBeschränken
		{
			get{return this.angabenBeschränken;}
			set{this.angabenBeschränken=value;}
		}

		public bool IstZahlungspflichtig
		{
			get{return this.istZahlungspflichtig;}
			set{this.istZahlungspflichtig=value;}
		}

		public string Ansprechpartner
		{
			get{return this.ansprechpartner;}
			set{this.ansprechpartner=value;}
		}

		public string Bundesland
		{
			get{return this.bundesland;}
			set{this.bundesland=value;}
		}

		public string Firmennummer
		{
			get{return this.firmennummer;}
			set{this.firmennummer=value;}
		}

		public string Zahlungsartschlüssel
		{
			get{return this.zahlungsartschlüssel;}
			set{this.zahlungsartschlüssel=value;}
		}

		/// <summary>
		/// Builds the whole table through Meldedatensätze, with a fresh query, just to count its
		/// rows.
		/// </summary>
		public int AnzahlMeldedatensätze
		{
			get{return this.Meldedatensätze.RowCount;}
		}

		public FenvitoDataTable Meldedatensätze
		{
			get
			{
				// Rows are selected by the OPID, not by this object's own key.
				return new FenvitoDataTable(User.Current.Datenbankverbindung,"select * from opmeldedatensatz where opid = "+this.opID.ToString());
			}
		}

	}
}
