/*
 * Data holders for wage pools. LohnPoolDaten keeps a pool's ID, name, staff count, hours, wage,
 * times, per-minute wage rate, operation count and member collection. LohnPoolDatenDifferenziert
 * adds a cost centre, its name, a surcharge rate and its own member collection. Values are only
 * stored and returned; nothing is computed.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;


namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	public class LohnPoolCollectionDifferenziertProAG
	{
		public LohnPoolCollectionDifferenziertProAG()
		{

		}
	}

	public class LohnPoolDaten
	{
		#region member
		private int lohnpoolID;
		private string strLohnPoolName = "";
		private int anzahlEingesetzteMitarbeiter;
		private WertEinheit arbeitsStunden;
		private WertEinheit lohn;
		private WertEinheit bearbeitungszeit;
		private WertEinheit rüstzeit;
		private decimal lohnMinutenSatz;
		private decimal anzahlArbeitsgänge;
		public poolTyp PoolTyp;
		private FertigungsCollectionProAG mitglieder;
		#endregion

		#region construction
		/// <summary>
		/// Only this constructor creates the member collection. Lohn goes through its property
		/// while arbeitsStunden is assigned directly; staff count, times and rates keep their
		/// defaults.
		/// </summary>
		public LohnPoolDaten(int lohnpoolID, string strLohnPoolName, WertEinheit lohnPoolStd, WertEinheit lohnPoolLohn)
		{
			this.lohnpoolID = lohnpoolID;
			this.strLohnPoolName = strLohnPoolName;
			this.arbeitsStunden = lohnPoolStd;
			this.Lohn = lohnPoolLohn;
			Mitglieder = new FertigungsCollectionProAG();
		}


		/// <summary>
		/// Leaves Mitglieder null, so a caller must assign a collection before adding members.
		/// </summary>
		public LohnPoolDaten()
		{
		
		}
		#endregion

		#region Properties
		public int LohnpoolID
		{
			get{return lohnpoolID;}
			set{lohnpoolID = value;}
		}
		public string StrLohnPoolName
		{
			get{return strLohnPoolName;}
			set{strLohnPoolName = value;}
		}
		public int AnzahlEingesetzteMitarbeiter
		{
			get{return anzahlEingesetzteMitarbeiter;}
			set{anzahlEingesetzteMitarbeiter = value;}
		}
		public WertEinheit ArbeitsStunden
		{
			get{return arbeitsStunden;}
			set{arbeitsStunden = value;}
		}
		public WertEinheit Lohn
		{
			get{return lohn;}
			set{lohn = value;}
		}
		public WertEinheit Bearbeitungszeit
		{
			get{return bearbeitungszeit;}
			set{bearbeitungszeit = value;}
		}
		public WertEinheit Rüstzeit
		{
			get{return rüstzeit;}
			set{rüstzeit = value;}
		}
		public decimal LohnMinutenSatz
		{
			get{return lohnMinutenSatz;}
			set{lohnMinutenSatz = value;}
		}
		public decimal AnzahlArbeitsgänge
		{
			get{return anzahlArbeitsgänge;}
			set{anzahlArbeitsgänge = value;}
		}
		public FertigungsCollectionProAG Mitglieder
		{
			get{return mitglieder;}
			set{mitglieder = value;}
		}
		#endregion
	}

	public class LohnPoolDatenDifferenziert : LohnPoolDaten
	{
		#region member
		private int kostenstellenID;	
		private string kostenstellenbezeichnung = "";
		private decimal gemeinkostenzuschlagssatz;
		/// <summary>
		/// Separate from the base class's mitglieder field; the parameterless base constructor
		/// leaves that one null too.
		/// </summary>
		private FertigungsCollectionDifferenziertProAG mitglieder;
		#endregion

		#region construction
		public LohnPoolDatenDifferenziert()
			:base()
		{}
		#endregion

		#region Properties

		public int KostenstellenID
		{
			get{return kostenstellenID;}
			set{kostenstellenID = value;}
		}
		public string Kostenstellenbezeichnung
		{
			get{return kostenstellenbezeichnung;}
			set{kostenstellenbezeichnung = value;}
		}
		public decimal Gemeinkostenzuschlagssatz
		{
			get{return gemeinkostenzuschlagssatz;}
			set{gemeinkostenzuschlagssatz = value;}
		}
		/// <summary>
		/// Hides the base Mitglieder with new, so code holding a LohnPoolDaten reference reads the
		/// base collection, not this one. The same object can therefore return two different
		/// collections.
		/// </summary>
		public new FertigungsCollectionDifferenziertProAG Mitglieder
		{
			get{return mitglieder;}
			set{mitglieder = value;}
		}

		#endregion
	}
}
