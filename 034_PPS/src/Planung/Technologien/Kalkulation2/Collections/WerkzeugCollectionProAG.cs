using System;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	/// <summary>
	/// WerkzeugCollectionProAG ist eine ArrayList, in der Instanzen der Klasse WerkzeugDaten gespeichert werden.
	/// </summary>
	public class WerkzeugCollectionProAG
	{
		/// <summary>
		/// Backing list for the tools of one operation; it is created in the constructor and never
		/// replaced, so it is never null after construction.
		/// </summary>
		private ArrayList alWerkzeugDatenCollectionProAG;
		
		public WerkzeugCollectionProAG()
		{
			this.alWerkzeugDatenCollectionProAG = new ArrayList();
		}

		/// <summary>
		/// Holt die Anzahl der in der ArrayList enthaltenen Werkzeuge ab.
		/// </summary>
		public int Count
		{
			get {return this.alWerkzeugDatenCollectionProAG.Count;}
		}
		
		/// <summary>
		/// Fügt das WerkzeugDaten Objekt zur ArrayList hinzu.
		/// </summary>
		/// <param name="wd">Technologiedaten des Werkzeugs</param>
		public void Add(WerkzeugDaten wd)
		{
			this.alWerkzeugDatenCollectionProAG.Add(wd);
		}

		/// <summary>
		/// Überprüft ob die das WerkzeugDaten Objekt schon in der Collection enthalten ist. Wird das Objekt gefunden, dann wird es aus der Collection gelöscht, anderenfalls wird die Exception geworfen.
		/// </summary>
		/// <param name="wd">Technologiedaten des Werkzeugs</param>
		public void Remove(WerkzeugDaten wd)
		{
			// Contains and Remove compare by Equals, which for WerkzeugDaten is reference
			// equality, so only the very instance that was added can be removed; an equal-looking
			// copy throws.
			if (this.alWerkzeugDatenCollectionProAG != null && this.alWerkzeugDatenCollectionProAG.Contains(wd))
			{
				// ArrayList.Remove drops only the first occurrence; Add does not reject
				// duplicates, so a tool added twice needs two Remove calls.
				this.alWerkzeugDatenCollectionProAG.Remove(wd);
			}
			else
				throw new ApplicationException(Sprachtools.Translate("Diese Fertigungseinheit ist nicht in dem Arbeitsgang enthalten."));
		}
	

		/// <summary>
		/// Liefert einen IEnumerator, der als GetEnumerator der Arraylist aufgerufen wird.
		/// IEnumerator wird von der Klasse benötigt, damit diese foreach-fähig wird.
		/// </summary>
		/// <returns>IEnumerator</returns>
		public IEnumerator GetEnumerator()
		{
			// Enumerates the underlying ArrayList directly; adding or removing tools during a
			// foreach makes the enumerator throw InvalidOperationException.
			return this.alWerkzeugDatenCollectionProAG.GetEnumerator();
		}

		/// <summary>
		/// Der Indexer ermöglicht das Ansprechen der einzelnen Objekte in der ArrayList über einen Index.
		/// </summary>
		public WerkzeugDaten this[int index]
		{
			get
			{
				// Checked here so callers get a translated message instead of the
				// ArgumentOutOfRangeException ArrayList would throw; with Count 0 every index
				// fails.
				if (index < 0 || index > (this.Count - 1))
				{
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				}
			
				// The cast cannot fail for entries added through Add, since Add only accepts
				// WerkzeugDaten; a null passed to Add comes back as null.
				return ((WerkzeugDaten)this.alWerkzeugDatenCollectionProAG[index]);					 			
			}
		}
	}



	/// <summary>
	/// Data for one tool planned in an operation; all values are plain settable fields with no
	/// validation, and WertEinheit fields stay null unless set.
	/// </summary>
	public class WerkzeugDaten
	{
		private int werkzeugID;
		private string strWerkzeugBezeichnung = "";
		private WertEinheit einsatzStunden;
		private WertEinheit einsatzKosten;
		private WertEinheit bearbeitungsZeit;
		private	WertEinheit rüstZeit;
		private decimal bearbeitungsSatz;
		private decimal rüstSatz;
		private decimal anzahlArbeitsgänge;
		private int kostenstellenID;
		private string kostenstellenBezeichnung = "";

		/// <summary>
		/// Übergabeklasse für Werkzeuge, die im Arbeitsgang verplant sind.
		/// Für die Kalkulation ist nur die WerkzeugID wichtig.
		/// </summary>
		public WerkzeugDaten(int WerkzeugID, string WerkzeugBezeichnung, WertEinheit einsatzStunden, WertEinheit einsatzKosten)
		{
			// Goes through the property setter, unlike the other assignments, which write the
			// fields; both end in the same field.
			this.WerkzeugID = WerkzeugID;
			this.strWerkzeugBezeichnung = WerkzeugBezeichnung;
			this.einsatzStunden = einsatzStunden;
			this.einsatzKosten = einsatzKosten;
		}

		/// <summary>
		/// Leaves the WertEinheit fields null; callers must set them before reading Wert from them.
		/// </summary>
		public WerkzeugDaten()
		{}

		public int WerkzeugID
		{
			get {return this.werkzeugID;}
			set {this.werkzeugID = value;}
		}

		public string StrWerkzeugBezeichnung
		{
			get {return this.strWerkzeugBezeichnung;}
			set {this.strWerkzeugBezeichnung = value;}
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

		public int KostenstellenID
		{
			get {return this.kostenstellenID;}
			set {this.kostenstellenID =value;}
		}

		public string KostenstellenBezeichnung
		{
			get { return kostenstellenBezeichnung; }
			set { this.kostenstellenBezeichnung = value; }
		}
	}
}
