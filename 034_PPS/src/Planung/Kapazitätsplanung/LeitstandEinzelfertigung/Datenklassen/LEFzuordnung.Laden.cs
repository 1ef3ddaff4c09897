/*
 * Loads planning assignment segments from the lefzuordnung table and works out net working minutes
 * for a time span. Most loaders turn their arguments into a SQL condition and pass it to Load.
 * That condition is usually a local time window converted to UTC plus optional IDs, and Load also
 * gets a second condition, an operation filter, the order getter, user settings, a message list
 * and a search type. LadeEinträgeMaschineLightWeight instead chains LightWeightLoad and
 * AddEinzeltage over shared collections. BerechneNettoAusBrutto walks the span one local day at a
 * time. Before it does, SortiereEinzeltageFallsNötig must have left einzeltage sorted by date with
 * no two entries on the same date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Stammdaten;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
	public partial class LEFzuordnung : IFertigungsauftragGetter, DatabaseLibrary.Base.IDatensatz
	{
		/// <summary>
		/// Splits the UTC span into slices, one per local calendar day, and turns each slice's
		/// minutes into net minutes. netto uses the day-type ratio fields and nettoMax uses the
		/// maximum ratios. nettoMin only grows on single-day override entries. Example: Friday
		/// 22:00 to Saturday 02:00 local gives 120 minutes at the weekday ratio plus 120 minutes at
		/// the Saturday ratio.
		/// </summary>
		private void BerechneNettoAusBrutto(out double netto, out double nettoMin,out double nettoMax,out double maxFaktor, DateTime startZeitUTC, DateTime endeZeitUTC)
		{
			netto = 0;
			nettoMin = 0;
			nettoMax = 0;
			// A non-machine assignment returns all sums as zero with a factor of 1. For machine
			// assignments GetRaten overwrites maxFaktor.
			maxFaktor = 1;

			if (!IstMaschinenZuordnung) {
				return; 
			}

			//Mehrtägige Bearbeitungszeiten berücksichtigen
			SortiereEinzeltageFallsNötig();

			// The holiday index below only moves forward, so the scan expects these dates in
			// ascending order and at local midnight.
			List<DateTime> feiertage = GetFeiertage(startZeitUTC, endeZeitUTC);

			double t;
			double maxW, stdMaxS, stdMaxSo, stdMaxF;

			// The four ratio fields are passed by ref, so GetRaten can change them before the day
			// loop multiplies with them.
			GetRaten(ref tsMaschNettoRatioWerktag, ref tsMaschNettoRatioSamstag, ref tsMaschNettoRatioSonntag, ref tsMaschNettoRatioFeiertag, out maxW, out stdMaxS, out stdMaxSo, out stdMaxF, out maxFaktor);
			// tag and z are the local dates of start and end, and the loop visits every local day
			// from tag to z inclusive.
			DateTime tag = startZeitUTC.ToLocalTime().Date;

			DateTime z = endeZeitUTC.ToLocalTime().Date;
			// lets is the UTC instant where the current slice begins. It is the real start for the
			// first day and the previous day's end after that.
			DateTime lets = startZeitUTC;
			DateTime dt, pdt, tagEndeUTC;
			int feInd = 0;
			int einzInd = 0;
			bool einzeltagHier, feiertagHier;
			// pdt is the current local midnight and dt the next one. If the span ends exactly at a
			// local midnight, the last pass gets t = 0 and adds nothing.
			for (pdt = tag; pdt <= z; pdt = dt)
			{//jeden Tag einzeln
				dt = pdt.AddDays(1);
				// Converting the next local midnight to UTC makes a daylight-saving day count 23
				// or 25 hours. t is therefore the minutes that really pass.
				tagEndeUTC = dt.ToUniversalTime();
				if (tagEndeUTC > endeZeitUTC)
				{//letzter Tag
					tagEndeUTC = endeZeitUTC;
				}
				// Example: start 10:00 local and end 06:00 the next day gives t = 840 for the
				// first day and t = 360 for the second.
				t = (tagEndeUTC - lets).TotalMinutes;

				// Einzeltage
				if (einzeltage.Count > 0)
				{
					// Both the days and einzeltage run ascending, so einzInd only moves forward.
					// It stops at the last entry so the index stays in range, and the equality
					// test then decides whether this day has an override.
					while (einzInd < einzeltage.Count - 1 && einzeltage[einzInd].DatumLokal < pdt)
					{
						einzInd++;
					}
					einzeltagHier = einzeltage[einzInd].DatumLokal == pdt;
				}
				else
				{
					einzeltagHier = false;
				}

				
				if (einzeltagHier) {
					// A single-day entry takes priority over holiday and weekday rules. Its result
					// is added to all three sums.
					double erg = einzeltage[einzInd].NettoMinuten(t);
					netto += erg;
					nettoMin += erg;
					nettoMax += erg;
				}
				else
				{// kein Einzeltag
					// Feiertage
					if (feiertage.Count > 0)
					{
						// This is the same forward scan as for single days. It stops at the last
						// holiday, and an exact date match is needed.
						while (feInd < feiertage.Count - 1 && feiertage[feInd] < pdt)
						{
							feInd++;
						}
						feiertagHier = feiertage[feInd] == pdt;
					}
					else
					{
						feiertagHier = false;
					}

					//Wochenendberechnung
					if (feiertagHier)
					{//feiertag
						// A holiday takes priority over Saturday and Sunday, so a holiday falling
						// on a weekend uses the holiday ratio.
						netto += t * tsMaschNettoRatioFeiertag;
						nettoMax += t * stdMaxF;
					}
					else
					{ //kein Feiertag
						// The weekday is taken from the local date pdt, not from the UTC slice
						// bounds.
						if (pdt.DayOfWeek == DayOfWeek.Saturday)
						{//Samstag
							netto += t * tsMaschNettoRatioSamstag;
							nettoMax += t * stdMaxS;
						}
						else
						{
							if (pdt.DayOfWeek == DayOfWeek.Sunday)
							{//Sonntag
								netto += t * tsMaschNettoRatioSonntag;
								nettoMax += t * stdMaxSo;
							}
							else
							{//Wochentag
								netto += t * tsMaschNettoRatioWerktag;
								nettoMax += t * maxW;
							}
						}
					}
				}
				// The next day's slice starts where this one ended, so the slices cover the span
				// without gaps.
				lets = tagEndeUTC;
			}
		}
		
		/// <summary>
		/// Zeigt an, ob sich dieser Zuordnungsbereich mit dem Übergebenen kollidiert.
		/// </summary>
		public bool KollidiertMit(LEFzuordnung lefz)
		{
			// The first clause is an open-interval overlap test: each segment starts before the
			// other ends. Segments that only touch, where one's end equals the other's start, do
			// not collide under it.
			return ((lefz.endeZeitUTC > this.startZeitUTC && lefz.startZeitUTC < this.endeZeitUTC) ||
				(this.startZeitUTC > lefz.endeZeitUTC && this.endeZeitUTC < lefz.startZeitUTC));
		}

		/// <summary>
		/// True when the drawn rectangle meets the panel viewport shifted by the scroll offsets.
		/// Edges that only touch count as visible.
		/// </summary>
		public bool IsVisible(int offsetX, int offsetY, int widthDrawPanel, int heightDrawPanel)
		{
			return (DrawCoordRight >= offsetX && DrawCoordLeft <= widthDrawPanel + offsetX && DrawCoordBottom >= offsetY && DrawCoordTop <= heightDrawPanel + offsetY);
		}

		/// <summary>
		/// Counts the assignment rows that point to the given storage ID. Returns 0 if the reader
		/// yields no row.
		/// </summary>
		public static int LEFablageBenutzt(int lefAblageID)
		{
			using (DataReaderEx datareader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT COUNT(*) AS CNT FROM lefzuordnung WHERE lefablageid=" + lefAblageID.ToString()))
			{
				if (datareader.Read())
				{
					return datareader.GetInt32("CNT");
				}
			}
			return 0;
		}

		/// <summary>
		/// Gibt die Netto-Minuten zurück, welche für ein bestimmtes Angebot + AG gelten.
		/// </summary>
		public static int LadeNettoMinutenLautAG(LEFzuordnung lefz, Bearbeitungstyp bearbTyp)
		{
			string agWhere;
			// A positive order-position operation ID is the preferred key. Otherwise the row is
			// matched by order article position together with the position operation text.
			if (lefz.fapAgID > 0)
			{
				agWhere = "fapagID=" + lefz.fapAgID.ToString();
			}
			else
			{
				agWhere = "BestellungArtikelPositionID=" + lefz.WaWiAngebotPositionID.ToString() + " AND apositionAGinFA='" + DbTools.Escape(lefz.PositionAGinFA) + "'";
			}
			// Returns the original net duration of the first matching row for the given processing
			// type, or 0 when none matches.
			string sql = "SELECT dauerNettoAGorig FROM lefzuordnung WHERE " + agWhere + " AND bbearbTyp=" + ((int)bearbTyp).ToString() + " LIMIT 1";
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				if (reader.Read())
				{
					return reader.GetInt32("dauerNettoAGorig");
				}
			}
			return 0;
		}

		/// <summary>
		/// A null list becomes an empty one, so callers can always use Count and indexers.
		/// Same-date duplicates are removed, and Delete is called on each removed entry. Of two
		/// adjacent entries with the same date, the earlier one in list order is kept.
		/// </summary>
		private void SortiereEinzeltageFallsNötig()
		{
			if (einzeltage == null)
			{
				einzeltage = new List<LEFzuordnungTag>();
				return;
			}
			if (einzeltage.Count < 2)
			{
				return;
			}
			bool schonSortiert = true;
			DateTime letzDat = einzeltage[0].DatumLokal;
			for (int i = 1; i < einzeltage.Count; ++i)
			{
				// The comparison is against the last kept date, so only duplicates sitting next to
				// each other are caught in this pass.
				if (einzeltage[i].DatumLokal == letzDat)
				{
					einzeltage[i].Delete();
					einzeltage.RemoveAt(i);
					// Stepping back keeps i on the element that moved into the freed slot, so that
					// element is not skipped.
					--i;
				}
				else
				{
					if (einzeltage[i].DatumLokal < letzDat)
					{
						schonSortiert = false;
					}
					letzDat = einzeltage[i].DatumLokal;
				}
			}
			if (!schonSortiert)
			{
				// Sorting happens after the duplicate removal. Duplicates that were not adjacent
				// before sorting end up side by side after it, so a second pass removes them.
				einzeltage = QuickSortEinzeltage(einzeltage);
				// After sorting, the second call finds the list in order, so the recursion stops
				// after one extra pass.
				SortiereEinzeltageFallsNötig();
			}
		}

		/// <summary>
		/// A three-way quicksort that partitions around the date of the element at the middle
		/// index. Entries with equal dates stay together in middle. Example: dates 3,1,2 use pivot
		/// 1 to give [] [1] [3,2]; the right part uses pivot 2 to give [2,3], so the result is
		/// 1,2,3.
		/// </summary>
		private List<LEFzuordnungTag> QuickSortEinzeltage(List<LEFzuordnungTag> list)
		{
			if (list.Count < 2)
			{
				return list;
			}
			List<LEFzuordnungTag> left = new List<LEFzuordnungTag>(list.Count);
			List<LEFzuordnungTag> right = new List<LEFzuordnungTag>(list.Count);
			List<LEFzuordnungTag> middle = new List<LEFzuordnungTag>(1);
			foreach (LEFzuordnungTag item in list)
			{
				if (item.DatumLokal < list[list.Count >> 1].DatumLokal)
				{
					left.Add(item);
				}
				else
				{
					if (item.DatumLokal > list[list.Count >> 1].DatumLokal)
					{
						right.Add(item);
					}
					else
					{
						middle.Add(item);
					}
				}
			}
			if (left.Count > 1)
			{
				left = QuickSortEinzeltage(left);
			}
			left.AddRange(middle);
			if (right.Count > 1)
			{
				right = QuickSortEinzeltage(right);
			}
			left.AddRange(right);
			return left;
		}

		/// <summary>
		/// Lädt Zuordnungssegmente zu dem Ereignis von <paramref name="lefzID"/>,<br/>
		/// entweder zu der Maschine, welche die Anfrage einplante<br/>
		/// oder zu dem Maschinenyp YG (gilt für alle Maschinen, welche zu YG gehören).
		/// </summary>
		public static IList<LEFzuordnung> LadeEinträgeVerwandt(int lefzID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
		{
			// Reads the keys of the given row and loads every other row that shares its
			// order-position operation ID. If that ID is null, it matches on the article position
			// and position text instead. The row itself is excluded.
			string sql = "SELECT fapagid, bestellungartikelpositionid, apositionaginfa FROM lefzuordnung WHERE lefzuordnungid=" + lefzID.ToString();
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				if (reader.Read())
				{
					if (!reader.IsDBNull("fapagID"))
					{
						return Load(null, "lefz.fapagID=" + reader.GetInt32("fapagID").ToString() + " AND LEFzuordnungID != " + lefzID.ToString(), "", 0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.ALLES);
					}
					else if (!reader.IsDBNull("BestellungArtikelPositionID"))
					{
						return Load(null, "lefz.BestellungArtikelPositionID=" + reader.GetInt32("BestellungArtikelPositionID").ToString() + " AND lefz.apositionAGinFA='" + DbTools.Escape(reader.GetString("apositionAGinFA")) + "'" + " AND LEFzuordnungID != " + lefzID.ToString(), "", 0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.ALLES);
					}
				}
			}
			// An empty list is returned when the row does not exist or both key columns are null.
			return new List<LEFzuordnung>();
		}

		public static IList<LEFzuordnung> LadeEinträgeOhneBezug(SortedList<int, LEFfehlerArbeitsgang> meldungsListe, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
		{
			// Selects rows that have neither a machine nor a storage, which are segments not yet
			// placed.
			return Load(null, "lefz.lefMaschineID IS NULL AND lefz.LEFablageID IS NULL", "", 0, faGetter, nutzerEinstellungen, meldungsListe, LEFsuchtyp.ALLES);
		}

		public static IList<LEFzuordnung> LadeEinträge(DateTime vonLokal, DateTime bisLokal, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, LEFsuchtyp suchTyp, int kundeID, int arbeitsgangID, int variantenID, int fertigungsauftragID, int lefMaschineID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
		{
			// A row is kept when it starts at or before bis and ends at or after von. Unlike
			// KollidiertMit, a row that only touches the window is included.
			string whereZu = "(lefz.lefMaschineID IS NOT NULL OR lefz.LEFablageID IS NOT NULL) AND  " +
					"lefz.dateStartUTC<= '" + DbTools.DateTimeToDBValue(bisLokal.ToUniversalTime()) + "' AND " +
					"lefz.dateEndeUTC>= '" + DbTools.DateTimeToDBValue(vonLokal.ToUniversalTime()) + "'";
			// The customer filter goes into Load's third argument instead of whereZu. An empty
			// string means no customer restriction. Zero or negative IDs add no condition.
			string whereJoins = kundeID > 0 ?
					"b.geschaeftspartnerID=" + kundeID.ToString() : "";
			if (variantenID > 0)
			{
				whereZu += " AND v.variantenid=" + variantenID.ToString();
			}
			if (fertigungsauftragID > 0)
			{
				whereZu += " AND lefz.faid=" + fertigungsauftragID.ToString();
			}
			if (lefMaschineID > 0)
			{
				whereZu += " AND lefz.lefmaschineid=" + lefMaschineID.ToString();
			}

			// laden der LEFzuordnungen
			return Load(null, whereZu, whereJoins, arbeitsgangID, faGetter, nutzerEinstellungen, meldungsListe, suchTyp);
		}
		/// <summary>
		/// The machine list and the storage list become IN clauses joined by OR. The whole group is
		/// wrapped in parentheses so it is ANDed with the time window. Null or empty arrays leave
		/// only the window as the restriction.
		/// </summary>
		public static IList<LEFzuordnung> LadeEinträge(DateTime vonLokal, DateTime bisLokal, int[] lefMaschinenIDs, int[] lefAblageIDs, bool nurMitArbeitskräften, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
		{
			string where = "";

			if (lefMaschinenIDs != null && lefMaschinenIDs.Length > 0)
			{
				where = "lefz.lefMaschineID IN (" + lefMaschinenIDs[0].ToString();
				for (int i = 1; i < lefMaschinenIDs.Length; i++)
				{
					where += "," + lefMaschinenIDs[i].ToString();
				}
				where += ")";
			}

			if (lefAblageIDs != null && lefAblageIDs.Length > 0)
			{
				// OR means a row matches if it is on one of the machines or in one of the
				// storages.
				if (where != "")
					where += " OR ";
				where += "lefz.lefAblageID IN (" + lefAblageIDs[0].ToString();
				for (int i = 1; i < lefAblageIDs.Length; i++)
				{
					where += "," + lefAblageIDs[i].ToString();
				}
				where += ")";
			}

			return Load(null,
				"(lefz.lefMaschineID IS NOT NULL OR lefz.LEFablageID IS NOT NULL) AND  " +
				"lefz.dateStartUTC<= '" + DbTools.DateTimeToDBValue(bisLokal.ToUniversalTime()) + "' AND " +
				"lefz.dateEndeUTC>= '" + DbTools.DateTimeToDBValue(vonLokal.ToUniversalTime()) + "'" +
				(nurMitArbeitskräften ? " AND lefz.anzahlMitarbeiter>0" : "") +
				(where == "" ? "" : " AND (" + where + ")"),
				"", 0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.ALLES);
		}

		/// <summary>
		/// Unlike the general loader, this one accepts only rows placed on the given machine, not
		/// storage rows.
		/// </summary>
		public static IList<LEFzuordnung> LadeEinträgeMaschine(DateTime vonLokal, DateTime bisLokal, int lefMaschID, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
		{
			return Load(null, " lefz.lefMaschineID=" + lefMaschID.ToString() + " AND  " +
				"lefz.dateStartUTC<= '" + DbTools.DateTimeToDBValue(bisLokal.ToUniversalTime()) + "' AND " +
				"lefz.dateEndeUTC>= '" + DbTools.DateTimeToDBValue(vonLokal.ToUniversalTime()) + "'",
				"", 0, faGetter, nutzerEinstellungen, meldungsListe, LEFsuchtyp.ALLES);
		}

		/// <summary> Lädt alle <see cref="LEFzuordnung"/>en folgender Art:<br/>
		/// - Zeitraum kollidiert mit <paramref name="vonLokal"/>...<paramref name="bisLokal"/><br/>
		/// - in der Ressource <paramref name="lefMaschID"/><br/>
		/// - befüllt das Feld <see cref="LEFzuordnung.einzeltage"/><br/>
		/// </summary>
		public static IList<LEFzuordnung> LadeEinträgeMaschineLightWeight(DateTime vonLokal, DateTime bisLokal, int lefMaschID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen, bool arbeitsgangDaten)
		{
			// LightWeightLoad fills lefzsPerQuickID and lefzs. AddEinzeltage then attaches the
			// single days through the keyed list, so the two calls must run in this order.
			SortedList<int, LEFzuordnung> lefzsPerQuickID = new SortedList<int, LEFzuordnung>();
			List<LEFzuordnung> lefzs = new List<LEFzuordnung>();
			List<int> TeiledAGIDs = new List<int>();
			LightWeightLoad(TeiledAGIDs, lefzsPerQuickID, lefzs, faGetter, nutzerEinstellungen, lefMaschID, vonLokal, bisLokal, arbeitsgangDaten);

			// Einzeltage anhängen
			AddEinzeltage(lefzsPerQuickID, lefzs);
			return lefzs;
		}

		/// <summary>
		/// Lädt alle Zuordnungssegmente eines Fertigungsauftrages.
		/// </summary>
		public static IList<LEFzuordnung> LadeEinträgeFA(int faID, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen, bool nurInÜbersicht)
		{
			// With nurInÜbersicht set, only rows with a positive storage or machine ID are loaded.
			return Load(null,
				"lefz.faid=" + faID.ToString() + (nurInÜbersicht ? " AND (lefz.lefAblageID>0 OR lefz.lefMaschineID>0)" : ""),
				"", 0, faGetter, nutzerEinstellungen, meldungsListe, LEFsuchtyp.AUFTRÄGE);
		}

		/// <summary>
		/// Lädt alle Zuordnungssegmente der FA-Positions-Arbeitsgang-Kombination und Maschine.
		/// </summary>
		public static IList<LEFzuordnung> LadeEinträgeFapMasch(int fapID, int lefMaschID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
		{
			return Load(null, "lefz.fapagid=" + fapID.ToString() + " AND lefz.lefMaschineID=" + lefMaschID.ToString(), "", 0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.AUFTRÄGE);
		}

		/// <summary>
		/// Lädt alle Zuordnungssegmente eines Beleg.
		/// </summary>
		public static IList<LEFzuordnung> LadeEinträgeBeleg(int belegID, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen, bool nurInÜbersicht)
		{
			// The first condition is empty here. The document condition is passed as Load's third
			// argument.
			return Load(null, "", "b.belegid=" + belegID.ToString() + (nurInÜbersicht ? " AND (lefz.lefAblageID>0 OR lefz.lefMaschineID>0)" : ""), 0, faGetter, nutzerEinstellungen, meldungsListe, LEFsuchtyp.ALLES);
		}

		/// <summary>
		/// Lädt die FAs, mit denen sich die angegebene Suche überschneiden.
		/// </summary>
		public static void LadeFaIDs(SortedList<int, LEFlightWeightFertigungsauftrag> ids, DateTime vonLokal, DateTime bisLokal, int kundeID, int arbeitsgangID, int variantenID, int fertigungsauftragID, int lefMaschineID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
		{
			// The LEFT JOIN keeps rows without storage, whose ablagetyp is then null. DISTINCT
			// together with ORDER BY faid gives one row per order and column combination, sorted
			// by order ID.
			string sql = "SELECT DISTINCT lefz.faid, lefa.eTyp AS ablagetyp,fa.estatus AS fastat,fa.eArt,fa.aAuftragNummer,fa.fpSollmenge,fa.fpSollmengeWE,fa.fpZusatzmenge,fa.fpZusatzmengeWE,fa.azeichnungsnummer FROM lefzuordnung lefz " +
				"LEFT JOIN lefablage lefa ON lefa.lefAblageID=lefz.lefAblageID " +
				"JOIN fertigungsauftrag fa ON fa.auftragid=lefz.faid ";
			if (arbeitsgangID != 0)
			{
				// With an operation filter, a row's operation matches when it has the same
				// operation number as the given master operation.
				sql += "JOIN arbeitsgang ag ON ag.arbeitsgangid=lefz.arbeitsgangid " +
					"JOIN arbeitsgang agStamm ON ag.aarbeitsgangnummer=agStamm.aarbeitsgangnummer AND agStamm.arbeitsgangid=" + arbeitsgangID.ToString() + " ";
			}
			if (kundeID != 0)
			{
				// The customer filter links the order, through its document assignment and the
				// article position of the same variant, to a purchase document of that business
				// partner.
				sql += "JOIN fertigungsauftragsposition fap ON fap.positionid=lefz.fapagid " +
					"JOIN feauftragbelegzuordnung fz ON fz.feauftragid=lefz.faid " +
					"JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND p.artikelid=lefz.variantenid " +
					"JOIN einkaufbeleg b ON p.bestellungid=b.belegid AND b.geschaeftspartnerid=" + kundeID.ToString() + " ";
			}
			sql += "WHERE (lefz.lefMaschineID IS NOT NULL OR lefz.LEFablageID IS NOT NULL) AND  " +
					"lefz.dateStartUTC<= '" + DbTools.DateTimeToDBValue(bisLokal.ToUniversalTime()) + "' AND " +
					"lefz.dateEndeUTC>= '" + DbTools.DateTimeToDBValue(vonLokal.ToUniversalTime()) + "' AND " +
					"fa.bFertigungsauftragTyp=" + ((int)FertigungsauftragTyp.Fertigungsauftrag).ToString() + " AND " +
					"lefz.faid" + (fertigungsauftragID == 0 ? " IS NOT NULL" : "=" + fertigungsauftragID.ToString() + " ");
			if (lefMaschineID != 0)
			{
				sql += " AND lefz.lefMaschineID=" + lefMaschineID.ToString();
			}
			if (variantenID != 0)
			{
				sql += " AND lefz.variantenid=" + variantenID.ToString();
			}
			sql += " ORDER BY lefz.faid";

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (reader.Read())
				{
					// Rows without storage or with machine-type storage are taken. Rows in other
					// storage types are skipped.
					if (reader.IsDBNull("ablagetyp") || reader.GetInt16("ablagetyp") == (short)LEFablageTyp.MASCHINE) // nicht in interner Ablage
					{
						// ids may already hold entries from the caller. Only the first row seen
						// for each order ID is added.
						if (!ids.Keys.Contains(reader.GetInt32("faid")))
						{
							// If any read or lookup throws, that row is skipped and ids gets no
							// entry for it.
							try
							{
								LEFlightWeightFertigungsauftrag fa = new LEFlightWeightFertigungsauftrag();
								fa.ID = reader.GetInt32("faid");
								// The quantity is the planned quantity plus the extra quantity,
								// each read as a value with its unit.
								fa.SollmengePlusMehrarbeit = WindowsControlLibrary.Misc.WE.GetWertEinheit(reader, "fpSollmenge") + WindowsControlLibrary.Misc.WE.GetWertEinheit(reader, "fpZusatzmenge");
								// The full number is the order kind's abbreviation followed
								// directly by the order number as text.
								fa.VolleNummer = WindowsControlLibrary.Interfaces.FertigungsauftragArt.GetByID(reader.GetInt32("eArt")).Kürzel + reader.GetInt32("aAuftragNummer").ToString();
								fa.Status = WindowsControlLibrary.Interfaces.FertigungsauftragStatus.GetByID(reader.GetInt32("fastat"));
								fa.Zeichnungsnummer = reader.GetNullsafeString("azeichnungsnummer");
								ids.Add(fa.ID, fa);
							}
							catch { }
						}
					}
				}
			}
		}
	}
}
