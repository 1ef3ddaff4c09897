using System;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	/// <summary>
	/// MaschinenCollectionProAG ist eine ArrayList, in der Instanzen der Klasse MaschinenDaten gespeichert werden.
	/// </summary>
	public class MaschinenCollectionProAG
	{
		/// <summary>
		/// Created in the constructor and never reassigned, so it is never null after construction.
		/// </summary>
		private ArrayList alMaschinenDatenCollectionProAG;
		
		public MaschinenCollectionProAG()
		{
			this.alMaschinenDatenCollectionProAG = new ArrayList();
		}

		/// <summary>
		/// Holt die Anzahl der in der ArrayList enthaltenen Maschinen ab.
		/// </summary>
		public int Count
		{
			get {return this.alMaschinenDatenCollectionProAG.Count;}
		}
		
		/// <summary>
		/// Fügt das MaschinenDaten Objekt zur ArrayList hinzu.
		/// </summary>
		/// <param name="md">Technologiedaten der Maschine</param>
		public void Add(MaschinenDaten md)
		{
			// Does not reject null or duplicate entries; the same machine may be added more than
			// once.
			this.alMaschinenDatenCollectionProAG.Add(md);
		}

		/// <summary>
		/// Überprüft ob die das MaschinenDaten Objekt schon in der Collection enthalten ist. Wird das Objekt gefunden, dann wird es aus der Collection gelöscht, anderenfalls wird die Exception geworfen.
		/// </summary>
		/// <param name="md">Technologiedaten der Maschine</param>
		public void Remove(MaschinenDaten md)
		{
			// Contains uses Equals, which is reference equality for MaschinenDaten, so only the
			// instance that was added is found.
			if (this.alMaschinenDatenCollectionProAG != null && this.alMaschinenDatenCollectionProAG.Contains(md))
			{
				// Removes only the first occurrence of a duplicated entry.
				this.alMaschinenDatenCollectionProAG.Remove(md);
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
			// Changing the collection during a foreach makes the ArrayList enumerator throw.
			return this.alMaschinenDatenCollectionProAG.GetEnumerator();
		}

		/// <summary>
		/// Der Indexer ermöglicht das Ansprechen der einzelnen Objekte in der ArrayList über einen Index.
		/// </summary>
		public MaschinenDaten this[int index]
		{
			get
			{
				// Gives a translated message instead of ArrayList's own exception; on an empty
				// collection every index throws.
				if (index < 0 || index > (this.Count - 1))
				{
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				}
			
				return ((MaschinenDaten)this.alMaschinenDatenCollectionProAG[index]);					 			
			}
		}
	}

	
	
	/// <summary>
	/// Data for one machine planned in an operation; the fields are plain values with no
	/// validation.
	/// </summary>
	public class MaschinenDaten
	{
		private int maschinenID;
		private string strMaschinenBezeichnung = "";
		private	WertEinheit einsatzStunden;
		private WertEinheit einsatzKosten;
		private WertEinheit bearbeitungsZeit;
		private	WertEinheit rüstZeit;
		private decimal bearbeitungsSatz;
		private decimal rüstSatz;
		private decimal anzahlArbeitsgänge;
		private int kostenstellenID;
		private string kostenstellenBezeichnung = "";

		/// <summary>
		/// Übergabeklasse für Maschinen, die im Arbeitsgang verplant sind.
		/// Für die Kalkulation ist nur die MaschinenID wichtig.
		/// </summary>
		public MaschinenDaten(int maschinenID, string maschinenBezeichnung, WertEinheit einsatzStunden, WertEinheit einsatzKosten)
		{
			// Writes the fields directly; BearbeitungsZeit, RüstZeit and the rates keep their
			// defaults (null or 0) until set.
			this.maschinenID = maschinenID;
			this.strMaschinenBezeichnung = maschinenBezeichnung;
			this.einsatzStunden = einsatzStunden;
			this.einsatzKosten = einsatzKosten;
		}

		/// <summary>
		/// Leaves every WertEinheit field null.
		/// </summary>
		public MaschinenDaten()
		{}

		public int MaschinenID
		{
			get {return this.maschinenID;}
			set {this.maschinenID = value;}
		}

		public string StrMaschinenBezeichnung
		{
			get {return this.strMaschinenBezeichnung;}
			set {this.strMaschinenBezeichnung = value;}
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
			set { kostenstellenBezeichnung = value; }
		}
		
	}
}
