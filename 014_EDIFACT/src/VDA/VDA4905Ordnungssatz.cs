/*
 * Parses fixed-width VDA 4905 records of types 511 to 519 from a StreamReader into internal record
 * objects, and exposes the data to other modules through VDA4905Ordnungssatz. That class groups a
 * 512 header record, a 513 schedule that 514 records extend, a 515 record, a list of 517 packaging
 * records and a list of text lines. Each ReadStream method expects the stream to sit just after
 * the three-character record type. It writes that type back into positions 0 to 2 so the field
 * offsets match the record layout. Problems are appended to a shared messages string, and a false
 * return means the record was too short or a required field was invalid. Satz513 turns its date
 * slots into Abrufdatum objects that point back to their owning VDA4905Ordnungssatz, and they
 * surface as Liefertermine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using ArtikelModul;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Belege.Interfaces;
using WaWi.Pakete;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace VDA
{
    #region public VDA4905Ordnungssatz
    /// <summary>
	/// Ordnungssatz 511, 512, 513, 514, 515, 517, 518, 519
	/// </summary>
	public class VDA4905Ordnungssatz : IVDA4905Ordnungssatz
	{
		/// <summary>
		/// The 512 header record; it stays null until one is attached, and the header-based getters
		/// below return defaults while it is null.
		/// </summary>
		internal Satz512 hauptdaten = null;
		/// <summary>
		/// The 513 schedule record, whose abrufdaten list also receives the slots of any 514
		/// continuation records.
		/// </summary>
		internal Satz513 abgrenzungsdaten = null;
        internal Satz515 labinformationen = null;
        /// <summary>
        /// Set by internal code only; it reads 0 until then, just as abrufdatumAltLautDB reads
        /// DateTime.MinValue.
        /// </summary>
        internal int abrufnummerAltLautDB = 0;
        internal int sendungKundenID = 0;
        private Artikel artikel = null;
        public Artikel Artikel { get { return artikel; } set { artikel = value; } }
		/// <summary>
		/// Packaging records and free text lines; Text joins the text lines in list order.
		/// </summary>
		internal List<Satz517> packmitteldaten = new List<Satz517>();
		internal List<string> textdaten = new List<string>();
        internal DateTime abrufdatumAltLautDB = DateTime.MinValue;
        /// <summary>
        /// Starts as true, so a record counts as to be imported unless a caller clears it through
        /// Importieren.
        /// </summary>
        private bool importieren = true;
        private string meldung = "";
		#region public
		/// <summary>
		/// Builds the first three characters of WerkKunde, padded with spaces, followed by up to
		/// five characters of Abladestelle, then trims only the outer ends. For example, WerkKunde
		/// "07" and Abladestelle "A12" give "07 A12", and WerkKunde "1" with no unloading point
		/// gives "1".
		/// </summary>
		public string WerkAbSt
		{
			get 
			{
				string ret = "";
				for(int i = 0; i < 3; i++)
				{
					ret += (WerkKunde.Length > i) ? WerkKunde[i] : ' ';
				}
				for(int i = 0; (i < 5) && (i < Abladestelle.Length); i++)
				{
					ret += Abladestelle[i];
				}
				return ret.Trim();
			}
		}
		public string WerkKunde 
		{ 
			get 
			{ 
				if(hauptdaten == null) return "";
				return hauptdaten.werkKunde; 
			}
		}
		public string ZeichenKunde
		{ 
			get 
			{ 
				if(hauptdaten == null) return "";
				return hauptdaten.zeichenKunde; 
			}
		}
		public string LagerKunde 
		{ 
			get 
			{ 
				if(hauptdaten == null) return "";
				return hauptdaten.lager; 
			}
		}
		public string Abladestelle
		{ 
			get 
			{ 
				if(hauptdaten == null) return "";
				return hauptdaten.abladestelle; 
			}
		}
		public string MatNr
		{ 
			get 
			{ 
				if(hauptdaten == null) return "";
				return hauptdaten.sachnummerKunde; 
			}
		}
		public ulong AuftrNr		
		{ 
			get 
			{ 
				if(hauptdaten == null) return 0;
				return hauptdaten.bestellnummer; 
			}
		}

        /// <summary>
        /// Returns the schedule's own list, so changes a caller makes to it change the record.
        /// Without a 513 record, each call returns a new empty list.
        /// </summary>
        public List<IVDAabrufdatum> Liefertermine
		{ 
			get 
			{ 
				if(abgrenzungsdaten == null) return new List<IVDAabrufdatum>();
				return abgrenzungsdaten.abrufdaten; 
			}
		}

		/// <summary>
		/// Returns -1 while no 513 schedule is attached; otherwise it returns the new call-off
		/// number taken from the 512 header.
		/// </summary>
		public int AbrufnummerNeu
		{ 
			get 
			{
				if(abgrenzungsdaten == null) return -1;
				return hauptdaten.lieferabrufnummerNeu;
			}
		}
		public int AbrufnummerAlt			
		{ 
			get 
			{ 
				if(abgrenzungsdaten == null) return -1;
				return hauptdaten.lieferabrufnummerAlt; 
			} 
		}
		public DateTime AbrufdatumNeu		
		{ 
			get 
			{ 
				if(abgrenzungsdaten == null) return DateTime.MinValue;
				return hauptdaten.lieferabrufdatumNeu; 
			} 
		}
		public DateTime AbrufdatumAlt		
		{ 
			get 
			{ 
				if(abgrenzungsdaten == null) return DateTime.MinValue;
				return hauptdaten.lieferabrufdatumAlt; 
			} 
		}
        public int AbrufnummerAltLautDB
        {
            get { return abrufnummerAltLautDB; }
        }
        public DateTime AbrufdatumAltLautDB 
        { 
            get { return abrufdatumAltLautDB; } 
        }

		/// <summary>
		/// Joins the text lines with no separator between them and, when a header exists, appends a
		/// line naming its unit.
		/// </summary>
		public string Text
		{
			get 
			{ 
				string tmp = "";
				foreach(string t in textdaten) tmp += t;
				if(hauptdaten != null) tmp += "\r\n"+ "Einheit: " + hauptdaten.einheit.Bezeichnung;
				return tmp;
			}
		}

		public VDAverwendungsschlüssel Verwendungsschlüssel
		{ 
			get 
			{ 
				if(hauptdaten == null) return VDAverwendungsschlüssel.Serie;
				return hauptdaten.verwendungschlüssel; 
			}
		}

		public VDAanlieferungsIntervall AnlieferungsIntervall
		{ 
			get 
			{ 
				if(hauptdaten == null) return VDAanlieferungsIntervall.Gemäß_Lieferdatum;
				return hauptdaten.anlieferung; 
			}
		}

		/// <summary>
		/// Without a header it falls back to unit ID 32, the same default that Satz512.einheit
		/// starts with.
		/// </summary>
		public Einheit Einheit
		{ 
			get 
			{ 
				if(hauptdaten == null) return EinheitenTabelle.GetEinheitByID(32);
				return hauptdaten.einheit; 
			}
		}
        public int SendungKundenID
        {
            get { return sendungKundenID; }
        }

        public bool Importieren
        {
            get { return importieren; }
            set { importieren = value; }
        }
        public string Meldung
        {
            get { return meldung; }
            set { meldung = value; }
        }
		#endregion public
	}
	#endregion public VDA4905Ordnungssatz

	#region internal Ordnungssätze
	/// <summary>
	/// Ordnungssatz 511
	/// </summary>
	internal class Satz511
	{
		internal int versionsnummer;
		internal string kundennummer;
		internal string lieferantennummer;
		internal int ünummerAlt;
		internal int ünummerNeu;
		internal DateTime üdatum;
		internal DateTime nulldatum;

		/// <summary>
		/// The 128-character buffer is pre-filled with the type characters, and the remaining 125
		/// characters are read into it. A shorter read fails the record. A zero new transmission
		/// number also fails it, and so does an unparsable transmission date at offset 33. The date
		/// at offset 39 is stored without any check.
		/// </summary>
		internal bool ReadStream(StreamReader sr, ref string messages)
		{
			char[] record = new char[128];
			record[0] = '5';
			record[1] = '1';
			record[2] = '1';
			int len = sr.Read(record, 3, 125);
			if(len < 125)
			{
				messages += Sprachtools.Translate("Initialsatz 511 zu kurz ({0} statt 128 Bytes).", len + 3) + "\r\n";
				return false;
			}
			// Layout: version 3-4, customer number 5-13, supplier number 14-22, old transmission
			// number 23-27, new transmission number 28-32.
			versionsnummer = VDA4905.ParseNatural(record, 3, 2);
			kundennummer = VDA4905.CharArray2String(record, 5, 9).Trim();
			lieferantennummer = VDA4905.CharArray2String(record, 14, 9).Trim();
			ünummerAlt = VDA4905.ParseNatural(record, 23, 5);
			ünummerNeu = VDA4905.ParseNatural(record, 28, 5);
			if(ünummerNeu == 0)
			{
				messages += Sprachtools.Translate("Initialsatz 511: Übertragungsnummer Neu darf nicht 0 sein.", len + 3) + "\r\n";
				return false;
			}
			üdatum = VDA4905.ParseDateYYMMDD(record, 33);
			if(üdatum == DateTime.MinValue)
			{
				messages += Sprachtools.Translate("Initialsatz 511: Ungültiges Datumsformat {0}", VDA4905.CharArray2String(record, 33, 6)) + "\r\n";
				return false;
			}
			nulldatum = VDA4905.ParseDateYYMMDD(record, 39);
			return true;
		}
	}

	/// <summary>
	/// Ordnungssatz 512
	/// </summary>
	internal class Satz512
	{
		internal int versionsnummer;
		internal string werkKunde;
		internal int lieferabrufnummerNeu;
		internal DateTime lieferabrufdatumNeu;
		internal int lieferabrufnummerAlt;
		internal DateTime lieferabrufdatumAlt;

		internal string sachnummerKunde;
		internal string sachnummerLieferant;
		internal ulong bestellnummer;
		internal string abladestelle;
		internal string zeichenKunde;
		internal VDAanlieferungsIntervall anlieferung;
		internal Einheit einheit = EinheitenTabelle.GetEinheitByID(32);
		internal VDAverwendungsschlüssel verwendungschlüssel = VDAverwendungsschlüssel.Serie;

		internal int fertigungsfreigabe;
		internal int materialfreigabe;
		internal string kontierungsschlüssel;
		internal string lager;

		/// <summary>
		/// Forces werkKunde to exactly three characters and writes the result back into the field.
		/// For example, "1234" becomes "123" and "7" becomes "7" followed by two spaces.
		/// </summary>
		public string Werk3char 
		{
			get
			{
				if(werkKunde.Length != 3)
				{
					if(werkKunde.Length > 3) 
						werkKunde = werkKunde.Substring(0, 3);
					else
						while(werkKunde.Length < 3)
							werkKunde += " ";
				}
				return werkKunde;
			}
		}

		/// <summary>
		/// Only a short record or an unparsable new call-off date at offset 17 fails the read. The
		/// old call-off date at offset 32 is stored unchecked, and an unknown unit or usage key
		/// only adds a message.
		/// </summary>
		internal bool ReadStream(StreamReader sr, ref string messages)
		{
			char[] record = new char[128];
			record[0] = '5';
			record[1] = '1';
			record[2] = '2';
			int len = sr.Read(record, 3, 125);
			if(len < 125)
			{
				messages += Sprachtools.Translate("Satz 512 zu kurz ({0} statt 128 Bytes).", len + 3) + "\r\n";
				return false;
			}
			versionsnummer = VDA4905.ParseNatural(record, 3, 2);
			werkKunde = VDA4905.CharArray2String(record, 5, 3);
			lieferabrufnummerNeu = VDA4905.ParseNatural(record, 8, 9);
			lieferabrufdatumNeu = VDA4905.ParseDateYYMMDD(record, 17);
			if(lieferabrufdatumNeu == DateTime.MinValue)
			{
				messages += Sprachtools.Translate("Satz 512: Ungültiges Datumsformat {0}", VDA4905.CharArray2String(record, 17, 6)) + "\r\n";
				return false;
			}
			lieferabrufnummerAlt = VDA4905.ParseNatural(record, 23, 9);
			lieferabrufdatumAlt = VDA4905.ParseDateYYMMDD(record, 32);
			// Part numbers are 22 characters each at offsets 38 and 60, and the order number is 12
			// digits at offset 82.
			sachnummerKunde = VDA4905.CharArray2String(record, 38, 22).Trim();
			sachnummerLieferant = VDA4905.CharArray2String(record, 60, 22).Trim();
			bestellnummer = VDA4905.ParseUlong(record, 82, 12);
			abladestelle =  VDA4905.CharArray2String(record, 94, 5).Trim();
			zeichenKunde = VDA4905.CharArray2String(record, 99, 4).Trim();
            // The two-character unit code at offsets 103-104 is mapped to an Einheit, and parsing
            // continues whatever that lookup reports.
            string einh = VDA4905.CharArray2String(record, 103, 2);
			bool einheitOK;
			einheit = VDAhelper.Kurzzeichen2Einheit(einh, out einheitOK);
			if(!einheitOK) 
				messages += Sprachtools.Translate("Satz 512: Unbekanntes Anlieferungsintervall: {0}.", ""+record[105]) + "\r\n";
			fertigungsfreigabe = VDA4905.ParseNatural(record, 106, 1);
			materialfreigabe = VDA4905.ParseNatural(record, 107, 1);
			// The usage key at offset 108 is matched without regard to case. 'S' and any unknown
			// character leave the default Serie, and an unknown one also adds a message.
			if(record[108] == 'S' || record[108] == 's') //Serie
			{
				//Default-Wert
			}
			else if(record[108] == 'E' || record[108] == 'e') //Ersatz, allgemein
			{
				verwendungschlüssel = VDAverwendungsschlüssel.Ersatz_allgemein;
			}
			else if(record[108] == 'U' || record[108] == 'u') //Serie & Ersatz
			{
				verwendungschlüssel = VDAverwendungsschlüssel.Serie_und_Ersatz;
			}
			else if(record[108] == 'V' || record[108] == 'v') //Platz für besondere Anforderungen
			{
				verwendungschlüssel = VDAverwendungsschlüssel.Versuch;
			}
			else if(record[108] == 'P' || record[108] == 'p') //Platz für besondere Anforderungen
			{
				verwendungschlüssel = VDAverwendungsschlüssel.Pilot;
			}
			else if(record[108] == 'Z' || record[108] == 'z') //Platz für besondere Anforderungen
			{
				verwendungschlüssel = VDAverwendungsschlüssel.Zusatzbedarf;
			}
			else if(record[108] == 'M' || record[108] == 'm') //Platz für besondere Anforderungen
			{
				verwendungschlüssel = VDAverwendungsschlüssel.Erstmuster;
			}
			else if(record[108] == 'Y' || record[108] == 'y') //Platz für besondere Anforderungen
			{
				verwendungschlüssel = VDAverwendungsschlüssel.Muster;
			}
			else if(record[108] == 'X' || record[108] == 'x') //Sonstiges
			{
				verwendungschlüssel = VDAverwendungsschlüssel.Sonstige;
			}
			else
			{
				messages += Sprachtools.Translate("Satz 512: Unbekannter Verwendungsschlüssel: {0}, verwende 'Serie'", ""+record[108]) + "\r\n";
			}
			// The account key takes offsets 109-115 and the store takes offsets 116-122;
			// characters 123-127 are not read.
			kontierungsschlüssel = VDA4905.CharArray2String(record, 109, 7).Trim();
			lager = VDA4905.CharArray2String(record, 116, 7).Trim();
			return true;
		}
	}

	/// <summary>
	/// Ordnungssatz 513
	/// </summary>
	internal class Satz513
	{
		internal int versionsnummer;
		internal DateTime letzterEingang;
		internal int lieferscheinnummer;
		internal DateTime letzterVersand;
		internal decimal mengeLetzterEingang;
		internal int eingangFortschritt;
		/// <summary>
		/// Once a 555555 marker sets this flag, every later dated slot becomes a period. That holds
		/// for later slots in this record and, because the flag is never reset, for slots read by
		/// ReadStream514 on the same object.
		/// </summary>
		internal bool zeitraum;
		internal VDA4905Ordnungssatz satz;
        internal List<IVDAabrufdatum> abrufdaten = new List<IVDAabrufdatum>();

		/// <summary>
		/// The owning record is handed to every Abrufdatum this schedule creates, so each slot can
		/// reach its header data.
		/// </summary>
		internal Satz513(VDA4905Ordnungssatz satz)
		{
			this.satz = satz;
		}
		/// <summary>
		/// Five slots of 15 characters start at offset 47 (47, 62, 77, 92, 107), each made of a
		/// 6-character date or key and a 9-digit quantity. For example, slots "240115", "555555"
		/// and a period give one Normal entry, no entry for the marker, and then one Zeitraum
		/// entry.
		/// </summary>
		internal bool ReadStream(StreamReader sr, ref string messages)
		{
			char[] record = new char[128];
			record[0] = '5';
			record[1] = '1';
			record[2] = '3';
			int len = sr.Read(record, 3, 125);
			if(len < 125)
			{
				messages += Sprachtools.Translate("Satz 513 zu kurz ({0} statt 128 Bytes).", len + 3) + "\r\n";
				return false;
			}
			versionsnummer = VDA4905.ParseNatural(record, 3, 2);
			letzterEingang = VDA4905.ParseDateYYMMDD(record, 5);
			lieferscheinnummer = VDA4905.ParseNatural(record, 11, 8);
			letzterVersand = VDA4905.ParseDateYYMMDD(record, 19);
			mengeLetzterEingang = VDA4905.ParseIntAsDecimal(record, 25, 12, 3);
			// The explicit decimal-to-int conversion throws OverflowException if the 10-digit
			// value exceeds the Int32 range.
			eingangFortschritt = (int)VDA4905.ParseIntAsDecimal(record, 37, 10, 0);
			string value = "";
			for(int i = 0; i < 5; i++)
			{
				value = VDA4905.CharArray2String(record, 47 + i*15, 6);
				// Either code stops the whole scan, so no later slot is read even if it holds
				// data.
				if(value == "000000" || value == "222222")
				{
					break; //wie leer behandeln
				}
				else if(value == "555555")
				{
					// The marker slot only sets the flag and adds no entry of its own.
					zeitraum = true;
				}
				else
				{
					Abrufdatum abruf = new Abrufdatum(satz);
					if(value == "333333") abruf.Schlüssel = WaWi.Belege.Interfaces.VDAdatumSchlüssel.Rückstand;
					else if(value == "444444") abruf.Schlüssel = WaWi.Belege.Interfaces.VDAdatumSchlüssel.Sofort;
					else if(value == "999999") abruf.Schlüssel = WaWi.Belege.Interfaces.VDAdatumSchlüssel.Vorschau;
					else if(zeitraum)          abruf.Schlüssel = WaWi.Belege.Interfaces.VDAdatumSchlüssel.Zeitraum;
					else                       abruf.Schlüssel = WaWi.Belege.Interfaces.VDAdatumSchlüssel.Normal;
					
					if(abruf.Schlüssel == WaWi.Belege.Interfaces.VDAdatumSchlüssel.Normal)
					{
						abruf.AbrufDatumVon = VDA4905.ParseDateYYMMDD(record, 47 + i*15);
					}  
					else if(abruf.Schlüssel == WaWi.Belege.Interfaces.VDAdatumSchlüssel.Zeitraum)
					{
						VDA4905.ParseDateVonBis(record, 47 + i*15, ref abruf.AbrufDatumVon, ref abruf.AbrufDatumBis);
					}
					// A date that fails to parse ends the slot list, so a later valid slot in the
					// same record is never read. A backlog, immediate or preview key has no date.
					if(abruf.AbrufDatumVon == DateTime.MinValue && (abruf.Schlüssel == WaWi.Belege.Interfaces.VDAdatumSchlüssel.Normal || abruf.Schlüssel == WaWi.Belege.Interfaces.VDAdatumSchlüssel.Zeitraum)) 
					{
						break;
					}

					// The quantity is read only after the date check, so a slot rejected there
					// adds no entry.
					abruf.Abrufmenge = VDA4905.ParseNatural(record, 53 + i*15, 9);
					abrufdaten.Add(abruf);
				}
			}
			return true;
		}
		/// <summary>
		/// A 514 record carries eight slots starting at offset 5 (5, 20, ... 110), each with its
		/// quantity 6 characters further on. Its slots are appended after the 513 entries in the
		/// same list, and it uses the same codes and break rules.
		/// </summary>
		internal bool ReadStream514(StreamReader sr, ref string messages)
		{
			char[] record = new char[128];
			record[0] = '5';
			record[1] = '1';
			record[2] = '4';
			int len = sr.Read(record, 3, 125);
			if(len < 125)
			{
				messages += Sprachtools.Translate("Satz 514 zu kurz ({0} statt 128 Bytes).", len + 3) + "\r\n";
				return false;
			}
			versionsnummer = VDA4905.ParseNatural(record, 3, 2);
			string value = "";
			for(int i = 0; i < 8; i++)
			{
				value = VDA4905.CharArray2String(record, 5 + i*15, 6);
				if(value == "000000" || value == "222222")
				{
					break; //wie leer behandeln
				}
				else if(value == "555555")
				{
					zeitraum = true;
				}
				else
				{
					Abrufdatum abruf = new Abrufdatum(satz);
					if(value == "333333") abruf.Schlüssel = WaWi.Belege.Interfaces.VDAdatumSchlüssel.Rückstand;
					else if(value == "444444") abruf.Schlüssel = WaWi.Belege.Interfaces.VDAdatumSchlüssel.Sofort;
					else if(value == "999999") abruf.Schlüssel = WaWi.Belege.Interfaces.VDAdatumSchlüssel.Vorschau;
					else if(zeitraum)          abruf.Schlüssel = WaWi.Belege.Interfaces.VDAdatumSchlüssel.Zeitraum;
					else                       abruf.Schlüssel = WaWi.Belege.Interfaces.VDAdatumSchlüssel.Normal;
					
					if(abruf.Schlüssel == WaWi.Belege.Interfaces.VDAdatumSchlüssel.Normal)
					{
						abruf.AbrufDatumVon = VDA4905.ParseDateYYMMDD(record, 5 + i*15);
					}  
					else if(abruf.Schlüssel == WaWi.Belege.Interfaces.VDAdatumSchlüssel.Zeitraum)
					{
						VDA4905.ParseDateVonBis(record, 5 + i*15, ref abruf.AbrufDatumVon, ref abruf.AbrufDatumBis);
					}
					if(abruf.AbrufDatumVon == DateTime.MinValue && (abruf.Schlüssel == WaWi.Belege.Interfaces.VDAdatumSchlüssel.Normal || abruf.Schlüssel == WaWi.Belege.Interfaces.VDAdatumSchlüssel.Zeitraum)) 
					{
						break;
					}

					abruf.Abrufmenge = VDA4905.ParseNatural(record, 11 + i*15, 9);
					abrufdaten.Add(abruf);

				}
			}
			return true;
		}
	}

	/// <summary>
	/// Ordnungssatz 515
	/// </summary>
	internal class Satz515
	{
		internal int versionsnummer;
		internal DateTime fertigungsfreigabeVon;
		internal DateTime fertigungsfreigabeBis;
        internal ulong fertigungsfreigabeFortschritt;
		internal DateTime materialfreigabeVon;
		internal DateTime materialfreigabeBis;
        internal ulong materialfreigabeFortschritt;
		internal string sachnummer;
		internal string zwischenlieferantNummer;
		internal DateTime planungsende;
		internal string verbrauchsstelle;
        internal ulong nullstellungFortschritt;

		/// <summary>
		/// Only a short record fails; dates and numbers that do not parse are stored as the parse
		/// helpers return them, with no message.
		/// </summary>
		internal bool ReadStream(StreamReader sr, ref string messages)
		{
			char[] record = new char[128];
			record[0] = '5';
			record[1] = '1';
			record[2] = '5';
			int len = sr.Read(record, 3, 125);
			if(len < 125)
			{
				messages += Sprachtools.Translate("Satz 515 zu kurz ({0} statt 128 Bytes).", len + 3) + "\r\n";
				return false;
			}
			versionsnummer = VDA4905.ParseNatural(record, 3, 2);
			fertigungsfreigabeVon = VDA4905.ParseDateYYMMDD(record, 5);
			fertigungsfreigabeBis = VDA4905.ParseDateYYMMDD(record, 11);
			// Fields: production release period at 5-16 with its cumulative quantity at 17-26,
			// material release period at 27-38 with its quantity at 39-48.
			fertigungsfreigabeFortschritt = VDA4905.ParseUlong(record, 17, 10);
			materialfreigabeVon = VDA4905.ParseDateYYMMDD(record, 27);
			materialfreigabeBis = VDA4905.ParseDateYYMMDD(record, 33);
			materialfreigabeFortschritt = VDA4905.ParseUlong(record, 39, 10);
			sachnummer = VDA4905.CharArray2String(record, 49, 22).Trim();
			zwischenlieferantNummer = VDA4905.CharArray2String(record, 71, 9).Trim();
			planungsende = VDA4905.ParseDateYYMMDD(record, 80);
			verbrauchsstelle = VDA4905.CharArray2String(record, 86, 14).Trim();
			nullstellungFortschritt = VDA4905.ParseUlong(record, 100, 10);
			return true;
		}
	}
	/// <summary>
	/// Ordnungssatz 517
	/// </summary>
	internal class Satz517
	{
		internal int versionsnummer;
		internal string packmittelnummerKunde;
		internal string packmittelnummerLieferant;
		internal int fassungsvermögen;

		internal bool ReadStream(StreamReader sr, ref string messages)
		{
			char[] record = new char[128];
			record[0] = '5';
			record[1] = '1';
			record[2] = '7';
			int len = sr.Read(record, 3, 125);
			if(len < 125)
			{
				messages += Sprachtools.Translate("Satz 517 zu kurz ({0} statt 128 Bytes).", len + 3) + "\r\n";
				return false;
			}
			versionsnummer = VDA4905.ParseNatural(record, 3, 2);
			packmittelnummerKunde = VDA4905.CharArray2String(record, 5, 22).Trim();
			packmittelnummerLieferant = VDA4905.CharArray2String(record, 27, 22).Trim();
			// Capacity is a 7-digit number at offsets 49-55; both packaging numbers are 22
			// characters, trimmed.
			fassungsvermögen = VDA4905.ParseNatural(record, 49, 7);
			return true;
		}
	}

	/// <summary>
	/// Ordnungssatz 518
	/// Texte
	/// </summary>
	internal class Satz518
	{
		internal int versionsnummer;
        internal string Text1 = "";
        internal string Text2 = "";
        internal string Text3 = "";
		/// <summary>
		/// Three 40-character text blocks start at offsets 5, 45 and 85. Each block is trimmed, but
		/// it keeps one leading space when exactly one space comes before the text, and one
		/// trailing space when exactly one space ends it. So " Teil " stays " Teil ", while a fully
		/// blank block gives an empty string, because its second and next-to-last characters are
		/// spaces too.
		/// </summary>
		internal bool ReadStream(StreamReader sr, ref string messages)
		{
			char[] record = new char[128];
			record[0] = '5';
			record[1] = '1';
			record[2] = '8';
			int len = sr.Read(record, 3, 125);
			if(len < 125)
			{
				messages += Sprachtools.Translate("Satz 518 zu kurz ({0} statt 128 Bytes).", len + 3) + "\r\n";
				return false;
			}
			versionsnummer = VDA4905.ParseNatural(record, 3, 2);
			string tmp = VDA4905.CharArray2String(record, 5, 40);
			Text1 = ((tmp[0] == ' ') && (tmp[1] != ' ') ? " " : "") + tmp.Trim() + ((tmp[39] == ' ') && (tmp[38] != ' ') ? " " : "");
			tmp = VDA4905.CharArray2String(record, 45, 40);
			Text2 = ((tmp[0] == ' ') && (tmp[1] != ' ') ? " " : "") + tmp.Trim() + ((tmp[39] == ' ') && (tmp[38] != ' ') ? " " : "");
			tmp = VDA4905.CharArray2String(record, 85, 40);
			Text3 = ((tmp[0] == ' ') && (tmp[1] != ' ') ? " " : "") + tmp.Trim() + ((tmp[39] == ' ') && (tmp[38] != ' ') ? " " : "");
			return true;
		}
	}
	
	/// <summary>
	/// Ordnungssatz 519
	/// Datensatzanzahl
	/// </summary>
	internal class Satz519
	{
		internal int versionsnummer;
		internal int C511;
		internal int C512;
		internal int C513;
		internal int C514;
		internal int C517;
		internal int C518;
		internal int C519;
		internal int C515;

		/// <summary>
		/// This record reads only 58 characters after the type, 61 in all, and leaves the stream
		/// just past character 61. The eight 7-digit counts start at offset 5, with the 515 count
		/// last at offsets 54-60.
		/// </summary>
		internal bool ReadStream(StreamReader sr, ref string messages)
		{
			char[] record = new char[128];
			record[0] = '5';
			record[1] = '1';
			record[2] = '9';
			int len = sr.Read(record, 3, 58);
			if(len < 58)
			{
				messages += Sprachtools.Translate("Satz 519 zu kurz ({0} statt 61 Bytes).", len + 3) + "\r\n";
				return false;
			}
			versionsnummer = VDA4905.ParseNatural(record, 3, 2);
			C511 = VDA4905.ParseNatural(record, 5, 7);
			C512 = VDA4905.ParseNatural(record, 12, 7);
			C513 = VDA4905.ParseNatural(record, 19, 7);
			C514 = VDA4905.ParseNatural(record, 26, 7);
			C517 = VDA4905.ParseNatural(record, 33, 7);
			C518 = VDA4905.ParseNatural(record, 40, 7);
			C519 = VDA4905.ParseNatural(record, 47, 7);
			C515 = VDA4905.ParseNatural(record, 54, 7);
			return true;
		}
	}

	/// <summary>
	/// One delivery slot of a schedule. It keeps its owning record for Satz, and BelegPos, Meldung
	/// and Typ are left for callers to set, with Typ starting as Neu.
	/// </summary>
	public class Abrufdatum : IVDAabrufdatum
	{
        /// <summary>
        /// Filled directly by Satz513, partly through ref arguments. Slots without a date, such as
        /// backlog, immediate and preview, leave both dates at DateTime.MinValue.
        /// </summary>
        internal DateTime AbrufDatumVon = DateTime.MinValue;
        internal DateTime AbrufDatumBis = DateTime.MinValue;
        internal int Abrufmenge = 0;
        internal WaWi.Belege.Interfaces.VDAdatumSchlüssel Schlüssel;
		private VDA4905Ordnungssatz satz;
		private IArtikelPosition belegPos;
		private VDA4905ImportHistorie historie;

		internal Abrufdatum(VDA4905Ordnungssatz satz)
		{
			this.satz = satz;
		}
        private string meldung = "";
        private VDAabrufdatumTyp typ = VDAabrufdatumTyp.Neu;
		public System.DateTime LieferVon
		{
			get { return AbrufDatumVon; }
		}
		/// <summary>
		/// When no end date was parsed, it falls back to the start date. For example, a Normal slot
		/// for 15 Jan 2024 gives both LieferVon and LieferBis as 15 Jan 2024.
		/// </summary>
		public System.DateTime LieferBis
		{
			get { return (AbrufDatumBis == DateTime.MinValue ? AbrufDatumVon : AbrufDatumBis); }
		}
		public int Menge
		{
			get { return Abrufmenge; }
		}
		public WaWi.Belege.Interfaces.VDAdatumSchlüssel DatumSchlüssel
		{
			get { return Schlüssel; }
		}
        public string Meldung 
        {
            get { return meldung; }
            set { meldung = value; }
        }
		public IVDA4905Ordnungssatz Satz 
		{ 
			get { return satz; }
		}
		public IArtikelPosition BelegPos 
		{ 
			get { return belegPos; }
			set { belegPos = value; }
		}
		public VDAabrufdatumTyp Typ
		{
			get { return typ; }
			set { typ = value; }
		}
	}


	#endregion
}
