/*
 * Describes a machine pool used in a work step. MaschinenPoolDaten carries the pool's ID and name,
 * the number of machines used, hours, costs, times, rates and cost centre, plus a member list of
 * MaschinenDaten. All members store values without checks or calculation.
 * MaschinenPoolCollectionProAG declares only an empty constructor, so it offers no storage or
 * enumeration of pools.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	public class MaschinenPoolCollectionProAG
	{
		public MaschinenPoolCollectionProAG()
		{
		}
	}

	public class MaschinenPoolDaten
	{
		private int maschinenPoolID;
		private string strMaschinenPoolName = "";

		/// <summary>
		/// Stored separately from Mitglieder; nothing here keeps it equal to Mitglieder.Count.
		/// </summary>
		private int anzahlEingesetzteMaschinen;
	
		private WertEinheit einsatzStunden;
		private WertEinheit einsatzKosten;
		private WertEinheit bearbeitungsZeit;
		private	WertEinheit rüstZeit;
		private decimal bearbeitungsSatz;
		private decimal rüstSatz;
		private decimal anzahlArbeitsgänge;
	
		private int kostenstellenID;
		/// <summary>
		/// Starts as an empty string, like strMaschinenPoolName, so the getter returns "" until a
		/// value is set.
		/// </summary>
		private string kostenstellenbezeichnung = "";

		/// <summary>
		/// Null after construction because the constructor creates no list; callers must assign a
		/// MaschinenCollectionProAG before adding members.
		/// </summary>
		private MaschinenCollectionProAG mitglieder;


		/// <summary>
		/// The only constructor; strings stay empty, numbers stay zero and the WertEinheit fields
		/// keep their defaults.
		/// </summary>
		public MaschinenPoolDaten()
		{}


		public int MaschinenPoolID
		{
			get {return this.maschinenPoolID;}
			set {this.maschinenPoolID = value;}
		}

		public string StrMaschinenPoolName
		{
			get {return this.strMaschinenPoolName;}
			set {this.strMaschinenPoolName = value;}
		}

		public int AnzahlEingesetzteMaschinen
		{
			get {return this.anzahlEingesetzteMaschinen;}
			set {this.anzahlEingesetzteMaschinen = value;}
		}

		public WertEinheit EinsatzStunden
		{
			get {return this.einsatzStunden;}
			set {this.einsatzStunden = value;}
		}

		public WertEinheit EinsatzKosten
		{
			get {return this.einsatzKosten;}
			set {this.einsatzKosten = value;}
		}


		public WertEinheit BearbeitungsZeit
		{
			get {return this.bearbeitungsZeit;}
			set {this.bearbeitungsZeit = value;}
		}


		public WertEinheit RüstZeit
		{
			get {return this.rüstZeit;}
			set {this.rüstZeit = value;}
		}


		public decimal BearbeitungsSatz
		{
			get {return this.bearbeitungsSatz;}
			set {this.bearbeitungsSatz = value;}
		}


		public decimal RüstSatz
		{
			get {return this.rüstSatz;}
			set {this.rüstSatz = value;}
		}


		public decimal AnzahlArbeitsgänge
		{
			get {return this.anzahlArbeitsgänge;}
			set {this.anzahlArbeitsgänge = value;}
		}

		public int KostenStellenID
		{
			get {return this.kostenstellenID;}
			set {this.kostenstellenID = value;}
		}

		public string KostenStellenBezeichnung
		{
			get { return kostenstellenbezeichnung; }
			set { kostenstellenbezeichnung = value; }
		}

		/// <summary>
		/// The setter replaces the whole list reference. Members are added through
		/// MaschinenCollectionProAG.Add, whose Remove throws ApplicationException when the machine
		/// is not in the list.
		/// </summary>
		public MaschinenCollectionProAG Mitglieder
		{
			get { return mitglieder;}
			set { mitglieder = value;}
		}
	}
}
