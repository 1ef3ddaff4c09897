/*
 * Gathers, for one order Beleg, the linked purchase Belege used in GAEB billing (partial and
 * partial final invoices, the final invoice, cancellations). It offers them as ID lists,
 * date-filtered lists, a labelled list and a table of tax values. Refresh loads one table of these
 * Belege, found through the order's positions. All lookups scan that table with First/Next, so
 * they share its cursor, and they cache their lists until the next Refresh. Column ordinals are
 * static and are set on the first Refresh of any instance. Static helpers merge or sum positions
 * per order position, and a GAEB text position saves with its own position number.
 */
using DatabaseLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WaWi.Belege;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;

namespace WaWi.Belege.Base
{
	/// <summary>
	/// Erfassung von Belegen und Daten rund um GAEB
	/// </summary>
	public class GaebSupport
	{
		/// <summary>
		/// Column ordinals shared by all instances; -1 in i_BelegID means not yet resolved, and the
		/// first Refresh fills all four, which assumes every instance's query yields the same
		/// column layout.
		/// </summary>
		private static int i_BelegID = -1;
		private static int i_BelegTyp;
		private static int i_dateErstellung;
		private static int i_eTypSchluessel;
		private readonly int auBelegID;
		private readonly DB_Connection dbConn;
		private ZephirDataTable zdt;
		private BelegController bc;
		/// <summary>
		/// Lazy caches over zdt: sreID -1 and null lists mean not yet computed, and Refresh resets
		/// them all.
		/// </summary>
		private int sreID;
		private List<int> abrIDs;
		private List<int> tsrIDs;
		private List<int> stvkIDs;
		private List<int> belegIDs;

		/// <param name="AuBelegID">Nummer des Bestellbeleges des Typs: ABRO/ABRP/EKP</param>
		public GaebSupport(DB_Connection DbConn, BelegController Belegcontroller, int AuBelegID)
		{
			dbConn = DbConn;
			auBelegID = AuBelegID;
			bc = Belegcontroller;
			Refresh();
		}

		/// <summary>
		/// Aktualisiert die Auflistung der zugeordneten Belege
		/// </summary>
		public void Refresh()
		{
			sreID = -1;
			abrIDs = null;
			tsrIDs = null;
			stvkIDs = null;
			belegIDs = null;
			// Selects Belege whose positions point to positions of this order: Einkauf Belege with
			// a TypSchlüssel between the Teilschlußrechnung and Abschlagsrechnung values, or any
			// Stornoauftrag. GROUP BY yields each Beleg once, sorted by creation date and then ID.
			zdt = new ZephirDataTable(dbConn,
							   string.Format("SELECT eb.BelegID,eb.BelegTyp,eb.eTypSchluessel,eb.dateErstellung FROM bestellungartikelpositionen bap JOIN einkaufartikelpositionen eap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID JOIN einkaufbeleg eb ON eb.BelegID=eap.BelegID WHERE bap.BestellungID={0} AND(eb.Belegtyp={1} AND eb.eTypSchluessel BETWEEN {2} AND {3} OR eb.Belegtyp={4}) GROUP BY BelegID ORDER BY dateErstellung,BelegID",
											   auBelegID, (int)BelegTyp.Einkauf, (int)TypSchlüssel.Teilschlußrechnung, (int)TypSchlüssel.Abschlagsrechnung, (int)BelegTyp.Stornoauftrag));
			if (i_BelegID == -1)
			{
				i_BelegID = zdt.GetOrdinal("BelegID");
				i_BelegTyp = zdt.GetOrdinal("BelegTyp");
				i_dateErstellung = zdt.GetOrdinal("dateErstellung");
				i_eTypSchluessel = zdt.GetOrdinal("eTypSchluessel");
			}
		}

		/// <summary>
		/// Liefert eine Liste der zugeordneten Belege
		/// </summary>
		public List<int> BelegIDs {
			get
			{
				// Built on first access in table order, i.e. by creation date; the shared cursor
				// is left at EOF afterwards.
				if (belegIDs == null) {
					belegIDs = new List<int>(zdt.RowCount);
					zdt.First();
					while (!zdt.EOF) {
						belegIDs.Add(zdt.GetInt32(i_BelegID));
						zdt.Next();
					}
				}
				return belegIDs;
			}
		}

		/// <summary>
		/// Bestellbeleg-ID
		/// </summary>
		public int AU_BelegID { get { return auBelegID; } }

		/// <summary>
		/// Stornorechnung-Belege.
		/// </summary>
		public List<int> STvk_IDs {
			get
			{
				// The result is stored back into the field, so Get_IDs hands out the same cached
				// list on later calls until Refresh.
				return stvkIDs = Get_IDs(BelegTyp.Stornoauftrag, TypSchlüssel.verkauf);
			}
		}

		/// <summary>
		/// Abschlagsrechnung-Belege.
		/// </summary>
		public List<int> ABR_IDs {
			get
			{
				return abrIDs = Get_IDs(default(BelegTyp), TypSchlüssel.Abschlagsrechnung);
			}
		}

		/// <summary>
		/// Teilschlußrechnung-Belege.
		/// </summary>
		public List<int> TSR_IDs {
			get
			{
				return tsrIDs = Get_IDs(default(BelegTyp), TypSchlüssel.Teilschlußrechnung);
			}
		}

		/// <summary>
		/// Schlußrechnung-Beleg. Kann nur einer sein.
		/// </summary>
		public int SRE_ID {
			get
			{
				// Returns the first Beleg whose TypSchlüssel is Schlußrechnung; with none it stays
				// -1, so the scan repeats on every call.
				if (sreID == -1) {
					zdt.First();
					while (!zdt.EOF) {
						if (zdt.GetInt32(i_eTypSchluessel) == (int)TypSchlüssel.Schlußrechnung) {
							sreID = zdt.GetInt32(i_BelegID);
							break;
						}
						zdt.Next();
					}
				}
				return sreID;
			}
		}

		/// <summary>
		/// Liste der ABR-BelegIDs
		/// </summary>
		/// <param name="Von">Datum Beginn der Sichtung</param>
		/// <param name="Bis">Datum Ende der Sichtung</param>
		public List<int> Get_ABR_IDs(ZephirDate Von, ZephirDate Bis)
		{
			return Get_IDs(ABR_IDs, Von, Bis);
		}

		/// <summary>
		/// Liste der TSR-BelegIDs
		/// </summary>
		/// <param name="Von">Datum Beginn der Sichtung</param>
		/// <param name="Bis">Datum Ende der Sichtung</param>
		public List<int> Get_TSR_IDs(ZephirDate Von, ZephirDate Bis)
		{
			return Get_IDs(TSR_IDs, Von, Bis);
		}

		/// <summary>
		/// Liste der Stornorechnung-BelegIDs
		/// </summary>
		/// <param name="Von">Datum Beginn der Sichtung</param>
		/// <param name="Bis">Datum Ende der Sichtung</param>
		public List<int> Get_STvk_IDs(ZephirDate Von, ZephirDate Bis)
		{
			return Get_IDs(STvk_IDs, Von, Bis);
		}

		/// <summary>
		/// Liste der BelegIDs, keine weitere Filterung nach Datum
		/// </summary>
		/// <param name="BlgTyp">Belegtyp (Warenwirtschaft)</param>
		/// <param name="Typ">Belegtyp (GAEB)</param>
		List<int> Get_IDs(BelegTyp BlgTyp, TypSchlüssel Typ)
		{
			// Only Stornoauftrag or the ABR/TSR kinds are served; any other combination gets a new
			// empty list that is not cached.
			if ((int)BlgTyp != (int)BelegTyp.Stornoauftrag && Typ != TypSchlüssel.Abschlagsrechnung && Typ != TypSchlüssel.Teilschlußrechnung)
				return new List<int>();

			// Picks the field cache matching the request; a filled cache is returned as it is, the
			// same list instance each time.
			List<int> lid = (int)BlgTyp == (int)BelegTyp.Stornoauftrag ? stvkIDs :
				Typ == TypSchlüssel.Abschlagsrechnung ? abrIDs : tsrIDs;

			if (lid == null) {
				lid = new List<int>();
				zdt.First();
				while (!zdt.EOF) {
					// A row matches if either its BelegTyp equals BlgTyp or its eTypSchluessel
					// equals Typ.
					if (zdt.GetInt32(i_BelegTyp) == (int)BlgTyp || zdt.GetInt32(i_eTypSchluessel) == (int)Typ)
						lid.Add(zdt.GetInt32(i_BelegID));
					zdt.Next();
				}
			}
			return lid;
		}

		/// <summary>
		/// Liste der gesuchten BelegIDs
		/// </summary>
		/// <param name="Von">Datum Beginn der Sichtung</param>
		/// <param name="Bis">Datum Ende der Sichtung</param>
		public List<int> Get_IDs(List<int> IdList, ZephirDate Von, ZephirDate Bis)
		{
			List<int> li = new List<int>(zdt.RowCount);
			// A null bound means no limit on that side, and Von later than Bis gives an empty
			// result. Only the date part is compared, so a Beleg created late on the Bis day is
			// still included.
			DateTime vonDate = Von != null ? Von.Date : DateTime.MinValue;
			DateTime bisDate = Bis != null ? Bis.Date : DateTime.MaxValue;
			if (vonDate <= bisDate) {
				// Without IdList, every table row in range is taken, in table order.
				if (IdList == null) {
					zdt.First();
					while (!zdt.EOF) {
						DateTime dat = zdt.GetZephirDate(i_dateErstellung).Date;
						if (vonDate <= dat && dat <= bisDate)
							li.Add(zdt.GetInt32(i_BelegID));
						zdt.Next();
					}
				} else {
					// For each given ID the whole table is scanned again to find its creation
					// date, so the result keeps IdList's order and IDs absent from the table drop
					// out.
					foreach (int id in IdList) {
						zdt.First();
						while (!zdt.EOF) {
							if (zdt.GetInt32(i_BelegID) == id) {
								DateTime dat = zdt.GetZephirDate(i_dateErstellung).Date;
								if (vonDate <= dat && dat <= bisDate)
									li.Add(id);
							}
							zdt.Next();
						}
					}
				}
			}
			// Capacity was reserved for all rows; TrimExcess releases the unused part.
			li.TrimExcess();

			return li;
		}

		/// <summary>
		/// Liste der Abschlag-/Teilschluß- und Endrechnungen
		/// </summary>
		public List<KeyValuePair<int, string>> BelegeListe(ZephirDate BisDatum)
		{
			return BelegeListe(bc, BisDatum);
		}

		/// <summary>
		/// Liste der Abschlag-/Teilschluß- und Endrechnungen
		/// </summary>
		/// <param name="BisDatum">notwendiges Enddatum, da keine ABR's und TSR's mehr geimportiert werden dürfen, wenn eine SR existiert.</param>
		public List<KeyValuePair<int, string>> BelegeListe(BelegController BC, ZephirDate BisDatum)
		{
			// Keyed by each Beleg's ExtendedID, so the final list is sorted by it across all three
			// kinds; two Belege with the same ExtendedID would make Add throw.
			SortedDictionary<long, KeyValuePair<int, string>> sd = new SortedDictionary<long, KeyValuePair<int, string>>();

			//ABR's dürfen nur bis zum Enddatum für eine potentielle SR-Zuordnung erlaubt sein.
			int count = 0;
			// ABR and TSR Belege are limited to BisDatum, cancellations are not. Each kind is
			// counted from 1 on its own, so the second ABR is labelled "2. Abschlagsrechnung "
			// followed by its number and date text.
			foreach (int id in Get_ABR_IDs(null, BisDatum)) {
				BelegBase blg = BC.Lade_Beleg(id);
				sd.Add(blg.ExtendedID, new KeyValuePair<int, string>(id, Sprachtools.Translate("{0}. Abschlagsrechnung ", ++count) + Sprachtools.Translate("{0} vom {1}", blg.BelegNummer, blg.BelegDatum.Date.ToShortDateString())));
			}

			count = 0;
			foreach (int id in Get_TSR_IDs(null, BisDatum)) {
				BelegBase blg = BC.Lade_Beleg(id);
				sd.Add(blg.ExtendedID, new KeyValuePair<int, string>(id, Sprachtools.Translate("{0}. Teilschlussrechnung ", ++count) + Sprachtools.Translate("{0} vom {1}", blg.BelegNummer, blg.BelegDatum.Date.ToShortDateString())));
			}

			count = 0;
			foreach (int id in STvk_IDs) {
				BelegBase blg = BC.Lade_Beleg(id);
				sd.Add(blg.ExtendedID, new KeyValuePair<int, string>(id, Sprachtools.Translate("{0}. Stornierungsauftrag ", ++count) + Sprachtools.Translate("{0} vom {1}", blg.BelegNummer, blg.BelegDatum.Date.ToShortDateString())));
			}

			List<KeyValuePair<int, string>> li = new List<KeyValuePair<int, string>>();
			// Copies the values in ascending key order.
			foreach (long lkey in sd.Keys)
				li.Add(sd[lkey]);

			return li;
		}

		/// <summary>
		/// Auflistung der Abschlag-/Teilschluß- und Stornobelege mit ihren Steuerwerten.
		/// </summary>
		public ZephirDataTable SRE_TSR_Belege_Abschluss(int HauptbelegID, int BelegID)
		{
			ColumnDescriptor[] coldesc = new ColumnDescriptor[] {
				new ColumnDescriptor("BelegID","int"),
				new ColumnDescriptor("DateFB","datetime"),
				new ColumnDescriptor("Belegnummer","string"),
				new ColumnDescriptor("fpStSchlWert1","decimal"),
				new ColumnDescriptor("fpStSchlSteuerbetrag1","decimal"),
				new ColumnDescriptor("fpSteuersatz1","decimal"),
				new ColumnDescriptor("fpStSchlWert2","decimal"),
				new ColumnDescriptor("fpStSchlSteuerbetrag2","decimal"),
				new ColumnDescriptor("fpSteuersatz2","decimal"),
				new ColumnDescriptor("fpStSchlWert3","decimal"),
				new ColumnDescriptor("fpStSchlSteuerbetrag3","decimal"),
				new ColumnDescriptor("fpSteuersatz3","decimal"),
				new ColumnDescriptor("fpGesamtwert","decimal"),
				new ColumnDescriptor("fpGesamtwert2","decimal"),
				new ColumnDescriptor("eBruttoNetto","int"),
				new ColumnDescriptor("BelegTyp","int"),
				new ColumnDescriptor("eTypSchluessel","int"),
				new ColumnDescriptor("StSchlNr1","int"),
				new ColumnDescriptor("StSchlNr2","int"),
				new ColumnDescriptor("StSchlNr3","int")
			};
			// A new local table, separate from the zdt field that holds the linked Belege; the
			// BelegeListe call below still moves the field's cursor.
			ZephirDataTable zdt = new ZephirDataTable(dbConn, null, coldesc);
			// With a null end date there is no upper bound, so every ABR, TSR and cancellation
			// Beleg is listed and then loaded again here to read its values.
			List<KeyValuePair<int, string>> zeilen = BelegeListe(null);
			foreach (KeyValuePair<int, string> kvp in zeilen) {
				zdt.AddRow();
				int id = kvp.Key;
				BelegBase blg = bc.Lade_Beleg(id);

				zdt["DateFB"] = blg.BelegDatum;
				zdt["BelegID"] = id;
				// Looks up the label BelegeListe built for this ID; it is always present, since
				// the rows come from the same list.
				for (int i = 0; i < zeilen.Count; i++) {
					if (zeilen[i].Key == id) {
						zdt["Belegnummer"] = zeilen[i].Value;
						break;
					}
				}

				// Cancellation rows get zeros for tax key 1 and DBNull for keys 2 and 3.
				if (blg.BelegTyp == BelegTyp.Stornoauftrag/*Positionens-stvk*/) {
					for (int i = 1; i < 4; i++) {
						string stsl = i.ToString();
						if (i == 1) {
							zdt["fpStSchlWert1"] = 0;
							zdt["fpSteuersatz1"] = 0;
							zdt["fpStSchlSteuerbetrag1"] = 0;
							zdt["StSchlNr1"] = 0;
						} else {
							zdt["fpStSchlWert" + stsl] = DBNull.Value;
							zdt["fpSteuersatz" + stsl] = DBNull.Value;
							zdt["fpStSchlSteuerbetrag" + stsl] = DBNull.Value;
							zdt["StSchlNr" + stsl] = DBNull.Value;
						}
					}
				} else {
					Steuerschlüsselwrapper sw = blg.Steuerschlüssel;
					decimal[] gw = blg.SteuerschlüsselGesamtWert;
					decimal[] sb = blg.SteuerschlüsselSteuerBetrag;
					// Columns are numbered from 1 while the arrays are indexed from 0, so index i
					// fills the columns ending in i + 1; a missing tax key leaves its four columns
					// DBNull.
					for (int i = 0; i < sw.Length; i++) {
						string stsl = (i + 1).ToString();
						if (sw[i] == null) {
							zdt["fpStSchlWert" + stsl] = DBNull.Value;
							zdt["fpSteuersatz" + stsl] = DBNull.Value;
							zdt["fpStSchlSteuerbetrag" + stsl] = DBNull.Value;
							zdt["StSchlNr" + stsl] = DBNull.Value;
							continue;
						}
						zdt["fpStSchlWert" + stsl] = gw[i];
						zdt["fpSteuersatz" + stsl] = sw[i].Steuersatz;
						zdt["fpStSchlSteuerbetrag" + stsl] = sb[i];
						zdt["StSchlNr" + stsl] = sw[i].StSchlNr;
					}
				}

				zdt["fpGesamtwert2"] = 0;
				zdt["fpGesamtwert"] = blg.Gesamtwert;
				zdt["eBruttoNetto"] = (int)blg.BruttoNetto;
				zdt["eTypSchluessel"] = blg.TypSchlüssel;
				zdt["BelegTyp"] = blg.BelegTyp;
			}

			return zdt;
		}

		/// <summary>
		/// Positionsliste ohne Mengenausgleich bei gleicher EP, aber mind. einem Teilschein
		/// </summary>
		/// <param name="Positionen">Positionsliste</param>
		/// <param name="DictCollectorPos">Liste BestellungsPositionenID gegen Menge</param>
		public static List<IPosition> Pos_Collector_Menge(List<IPosition> Positionen, out Dictionary<int, GaebValueCache> DictCollectorPos)
		{
			List<IPosition> lip = new List<IPosition>();
			DictCollectorPos = new Dictionary<int, GaebValueCache>();
			IArtikelPosition curri = null;

			foreach (IPosition pos in Positionen) {
				IArtikelPosition ip = pos as IArtikelPosition;
				if (ip != null) {
					int curISubPos = ip.BestellungsPosition.ID;
					// Consecutive article positions of the same order position and the same unit
					// price are folded into the first one: its Menge grows by the follower's, and
					// the follower is left out of the result. This changes the passed-in position
					// objects. A follower with another price stays in the list but does not become
					// the new reference. Example, order position 8: A (3 at 10), B (2 at 10), C (1
					// at 12) gives A with 5, B dropped, C kept.
					if (curri != null && curri.BestellungsPosition.ID == curISubPos) {
						if (curri.EinzelPreis == ip.EinzelPreis) {
							curri.Menge += ip.Menge;
							continue;
						}
					} else {
						curri = ip;
						// Keeps the reference position's Menge as it was before merging, keyed by
						// that position's ID; a repeated ID would make Add throw.
						DictCollectorPos.Add(curri.ID, new GaebValueCache { Menge = ip.Menge });
					}
				}
				// Non-article positions and unmerged article positions pass through in their
				// original order.
				lip.Add(pos);
			}

			return lip;
		}

		/// <summary>
		/// Liefert Preissumme für Hauptpos
		/// </summary>
		/// <param name="Positionen">Positionsliste</param>
		/// <param name="BestellungArtikelPositionenID">ID der Hauptleistungsposition</param>
		/// <returns>Gesamtpreisnetto der Teilscheine</returns>
		public static decimal Pos_Collector_Preis(List<IPosition> Positionen, int BestellungArtikelPositionenID)
		{
			decimal preis = 0m;

			// Sums GesamtPreisNetto over every article position tied to the given order position,
			// adjacent or not; with no match the result is 0.
			foreach (IPosition pos in Positionen) {
				IArtikelPosition ip = pos as IArtikelPosition;
				if (ip != null) {
					if (BestellungArtikelPositionenID == ip.BestellungsPosition.ID) {
						preis += ip.GesamtPreisNetto;
					}
				}
			}

			return preis;
		}

		/// <summary>
		/// Liefert Mengensumme einer BELegliste für eine HauptPos
		/// </summary>
		/// <param name="BelegIdListe">Teilscheine des betrachteten Typs</param>
		/// <param name="BestellungsPositionID">Bestpos des EK</param>
		public decimal MengenSumme(List<int> BelegIdListe, int BestellungsPositionID)
		{
			decimal summe = 0m;
			// Loads each Beleg through the controller and adds the Menge of those article
			// positions that reference the order position; an empty ID list gives 0.
			foreach (int id in BelegIdListe) {
				BelegBase blg = bc.Lade_Beleg(id);
				var al = blg.ArtikelPositionen;
				foreach (IArtikelPosition ip in al) {
					if (ip.BestellungsPositionID == BestellungsPositionID)
						summe += ip.Menge;
				}
			}
			return summe;
		}
	}

	/// <summary>
	/// Order text position that also carries a GAEB position number; its Save hides the base Save
	/// with new, so it runs only when called through this type.
	/// </summary>
	public class GAEBTextPosition : BestellungTextPosition
	{
		public GAEBTextPosition(IBeleg beleg)
			: base(beleg)
		{

		}

		public string Positionsnummer {
			get
			{
				// Never null, so the saved aPositionsnummer is at least an empty string.
				return positionsnummer ?? "";
			}
			set
			{
				positionsnummer = value;
			}
		}

		/// <summary>
		/// Schreibt die aktuellen Daten in die Datenbank
		/// </summary>
		public new void Save()
		{
			// The Beleg is marked modified before writing; SetModifiedExt follows only when a row
			// was inserted or an update changed at least one row.
			beleg.SetModified();
			string text = Rtf == null ? "" : Rtf;
			// The line subtype is stored only for line positions; every other format type saves
			// null there.
			bool isLinie = (int)formatPositionsTyp == (int)FormatPositionsTyp.Linie;
			Parameter[] parameters = new Parameter[] 
			{
				new Parameter("QuellBelegID", DB_Connection.NullsafeInt(quellBelegID)),
				new Parameter("BestellungID", beleg.ID),
				new Parameter("aText", text),
				new Parameter("BelegPosition", belegPosition),
				new Parameter("xDruckansicht", artikelDruckAnsicht),
				new Parameter("aBezeichnung", bezeichnung),
				new Parameter("eFormatPositionsTyp", formatPositionsTyp),
				new Parameter("eFormatLiniePositionsTyp", isLinie ? formatLiniePositionsTyp : null),
				new Parameter("TextBausteinID", DB_Connection.NullsafeInt(textBausteinID)),
				new Parameter("eVertragsstatus", vertragsStatus),
				new Parameter("aPositionsnummer",Positionsnummer)
			};

			// A new position is inserted and takes the generated ID, then counts as existing, so
			// the next Save updates that row by its ID.
			if (isnew) {
				id = dbConn.InsertValues_ID("BestellungTextPositionen", parameters);
				isnew = false;
				beleg.SetModifiedExt();
			} else if (dbConn.UpdateValues("bestellungtextpositionen", "BestellungTextPositionenID=" + ID, parameters) > 0) {
				beleg.SetModifiedExt();
			}
		}
	}
}
