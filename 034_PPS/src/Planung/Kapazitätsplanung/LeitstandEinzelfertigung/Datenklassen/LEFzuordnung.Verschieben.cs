/*
 * Plans and changes time slots (start, end, net minutes) for work-step assignments on machines and
 * storage areas, and builds new unscheduled ones from the operations of an offer position. For a
 * block move, the slots that overlap a time window are collected first, then the later slots that
 * share their machine, storage area, production order or document position are merged in by start
 * time, and then each one is pushed to begin after the window or after its predecessor's new end.
 * Merging combines two slots into this one, deletes the other and saves. Neighbour lookup and
 * offer import work straight on the database table.
 */
using PPS.Ressourcen.Maschinen;
using System;
using System.Collections.Generic;
using System.Drawing;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Interfaces;
using WaWi.Belege.Base;
using WaWi.Artikel.Artikelstamm;
using PPS.Fertigungsaufträge;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
	public partial class LEFzuordnung : IFertigungsauftragGetter, IDatensatz, IDatabaseRow
	{
		/// <summary>
		/// Returns only the entries whose blockVerschiebenMarker is set: every slot loaded in the
		/// window, plus each later slot that actually had to move. The times are changed in memory
		/// only; nothing is saved here.
		/// </summary>
		public static SchnellspeicherListeLEFzuordnung BlockVerschieben(DateTime vonLokal, DateTime bisLokal, List<int> lefmIDs, List<int> lefaIDs, IFertigungsauftragGetter getter, bool trennen, bool keineAngebote)
		{
			/*
			 * 1. Alle markieren die zwischen von und bis liegen
			 * 2. nochmal durchgehen
			 *    2.1: wenn einer vor von liegt: markieren, teilen, nach bis einfügen und bis weiter auf die rechte Ressource bringen
			 *    2.2: wenn einer vor von liegt und 1. nich trennen soll: einfügen und bis weiter auf die rechte Ressource bringen
			 *    2.3: sonst bis weiter auf die rechte Ressource bringen
			 *    Wichtig: Auf die rechte Ressource bedeutet hier, dass wir egal ob wir auf Ablage oder Maschine bis sortieren die Sortierung der Maschine genommen wird für den Fall, dass sowohl die Ablage also auch die Maschine markiert gewesen sein sollten (kommt bei gefärbten ZO im Kalender vor, die sind dann noch auf Ablage und Maschine gleichzeitig)
			 */

			SchnellspeicherListeLEFzuordnung block = new SchnellspeicherListeLEFzuordnung();

			// An empty or reversed window (vonLokal >= bisLokal) returns an empty block without
			// touching the database.
			if (vonLokal < bisLokal)
			{
				// Entry times are compared in UTC, but LadeEinträge gets the local bounds, widened
				// by one minute on each side.
				DateTime von = vonLokal.ToUniversalTime();
				DateTime bis = bisLokal.ToUniversalTime();

				List<LEFzuordnung> liste;

				SortedList<int, int> faIDs = new SortedList<int, int>();
				SortedList<int, int> belegPosIDs = new SortedList<int, int>();
				SortedList<int, int> maschIDs = new SortedList<int, int>();
				SortedList<int, int> ablagIDs = new SortedList<int, int>();
				// bereits in die Liste aufgenommene Zuordnungen
				SortedList<int, int> checkedLZsIDs = new SortedList<int, int>();
				LEFsuchtyp suchTyp = keineAngebote ? LEFsuchtyp.AUFTRÄGE : LEFsuchtyp.ALLES;//zum Einlesen kommen alle Einträge, also auch Angebotspositionen.

				LeitstandEFNutzereinstellungen leEinstellungen = LeitstandEFNutzereinstellungen.GetNutzereinstellungen(0);
				List<LEFzuordnung> zuordnungsListe = new List<LEFzuordnung>();
				zuordnungsListe.AddRange(LEFzuordnung.LadeEinträge(vonLokal.AddMinutes(-1), bisLokal.AddMinutes(1), lefmIDs.ToArray(), lefaIDs.ToArray(), false, getter, leEinstellungen));

				if (trennen || keineAngebote)
				{
					// The loop runs backwards so that RemoveAt doesn't shift entries not yet
					// visited, and split-off parts added at the end are never visited again.
					for (int i = zuordnungsListe.Count - 1; i >= 0; i--)
					{
						// A slot that starts before von is split at von when trennen is set; the
						// part returned by Teilen joins the list.
						if (trennen && zuordnungsListe[i].startZeitUTC < von)
							zuordnungsListe.Add(zuordnungsListe[i].Teilen(zuordnungsListe[i].startZeitUTC, von, zuordnungsListe[i].endeZeitUTC, false));

						if (keineAngebote && zuordnungsListe[i].faID == 0) //also ein Angebot ist
							zuordnungsListe.RemoveAt(i);
					}
				}

				// Sorting by start time is what the merge steps below depend on when they insert
				// reloaded entries in order.
				liste = LEFzuordnung.QuickSort(zuordnungsListe, LEFsortierung.STARTZEIT);

				// All slots in the window are marked and recorded, so they are returned even if
				// they don't move, and later reloads don't insert them a second time.
				foreach (LEFzuordnung lefagnd in liste)
				{
					if (!checkedLZsIDs.ContainsKey(lefagnd.id))
						checkedLZsIDs.Add(lefagnd.id, lefagnd.id);

					lefagnd.blockVerschiebenMarker = true;
				}

				// liste grows inside this loop, so Count is read again on each pass and inserted
				// entries are handled in turn.
				for (int i = 0; i < liste.Count; i++)
				{
					zuordnungsListe.Clear();

					// Later slots are loaded once per machine; the storage area is used only when
					// the entry has no machine or its machine has already been loaded.
					if (liste[i].lefMaschineID > 0 && !maschIDs.ContainsKey(liste[i].lefMaschineID))
					{
						zuordnungsListe = LEFzuordnung.QuickSort(LEFzuordnung.LadeEinträgeBlockVerschieben(liste[i].endeZeitUTC, liste[i].lefMaschineID, 0, 0, 0, getter, leEinstellungen, suchTyp), LEFsortierung.STARTZEIT);
						maschIDs.Add(liste[i].lefMaschineID, liste[i].lefMaschineID);
					}
					else if (liste[i].lefAblageID > 0 && !ablagIDs.ContainsKey(liste[i].lefAblageID))
					{
						zuordnungsListe = LEFzuordnung.QuickSort(LEFzuordnung.LadeEinträgeBlockVerschieben(liste[i].endeZeitUTC, 0, liste[i].lefAblageID, 0, 0, getter, leEinstellungen, suchTyp), LEFsortierung.STARTZEIT);
						ablagIDs.Add(liste[i].lefAblageID, liste[i].lefAblageID);
					}

					if (zuordnungsListe.Count > 0)
					{
						int il = i + 1;
						int a;

						// Ordered merge: walk liste after i and insert the next loaded entry
						// before the first element that starts later. Ids already in liste are
						// skipped but still consume a loaded entry.
						for (a = 0; il < liste.Count && a < zuordnungsListe.Count; il++)
						{
							if (liste[il].startZeitUTC > zuordnungsListe[a].startZeitUTC)
							{
								if (!checkedLZsIDs.ContainsKey(zuordnungsListe[a].id))
								{
									// After the insert, liste[il] is the new entry, so il++ moves
									// on to the element that was just compared.
									liste.Insert(il, zuordnungsListe[a]);
									checkedLZsIDs.Add(zuordnungsListe[a].id, zuordnungsListe[a].id);
								}
								a++;
							}
						}

						// Loaded entries that start after every remaining element go to the end,
						// in their sorted order.
						for (int k = a; k < zuordnungsListe.Count; k++)
							liste.Add(zuordnungsListe[k]);

						zuordnungsListe.Clear();
					}

					// The same merge again, loaded once per production order, or per document
					// position when the entry has no order or its order was already loaded.
					if (liste[i].faID > 0 && !faIDs.ContainsKey(liste[i].faID))
					{
						zuordnungsListe = LEFzuordnung.QuickSort(LEFzuordnung.LadeEinträgeBlockVerschieben(liste[i].endeZeitUTC, 0, 0, liste[i].faID, 0, getter, leEinstellungen, suchTyp), LEFsortierung.STARTZEIT);
						faIDs.Add(liste[i].faID, liste[i].faID);
					}
					else if (liste[i].belegPosID > 0 && !belegPosIDs.ContainsKey(liste[i].belegPosID))
					{
						zuordnungsListe = LEFzuordnung.QuickSort(LEFzuordnung.LadeEinträgeBlockVerschieben(liste[i].endeZeitUTC, 0, 0, 0, liste[i].belegPosID, getter, leEinstellungen, suchTyp), LEFsortierung.STARTZEIT);
						belegPosIDs.Add(liste[i].belegPosID, liste[i].belegPosID);
					}

					if (zuordnungsListe.Count > 0)
					{
						int il = i + 1;
						int a;

						for (a = 0; il < liste.Count && a < zuordnungsListe.Count; il++)
						{
							if (liste[il].startZeitUTC > zuordnungsListe[a].startZeitUTC)
							{
								if (!checkedLZsIDs.ContainsKey(zuordnungsListe[a].id))
								{
									liste.Insert(il, zuordnungsListe[a]);
									checkedLZsIDs.Add(zuordnungsListe[a].id, zuordnungsListe[a].id);
								}
								a++;
							}
						}

						for (int k = a; k < zuordnungsListe.Count; k++)
							liste.Add(zuordnungsListe[k]);
					}

					// Only slots that end after the window start get pushed. Example: window
					// 8:00–10:00, slot 9:00–9:30: its minimum start becomes 10:00, so it is moved.
					if (liste[i].endeZeitUTC > von)
					{
						if (liste[i].blockVerschiebenMinStartZeitUTC < bis)
							liste[i].blockVerschiebenMinStartZeitUTC = bis;

						// A slot whose start already meets the minimum stays where it is and
						// unmarked, unless it came from the window itself.
						if (liste[i].blockVerschiebenMinStartZeitUTC > liste[i].startZeitUTC)
						{
							List<LEFzuordnung> folgende = new List<LEFzuordnung>();
							for (int k = i + 1; k < liste.Count; k++)
							{
								// Followers are picked with the old end, before the move: later
								// slots in liste that start at or after it and share the order,
								// the document position or the machine.
								if (liste[i].endeZeitUTC <= liste[k].startZeitUTC
									&& ((liste[i].faID > 0 && liste[i].faID == liste[k].faID)
									 || (liste[i].belegPosID > 0 && liste[i].belegPosID == liste[k].belegPosID)
									 || (liste[i].lefMaschineID > 0 && liste[i].lefMaschineID == liste[k].lefMaschineID)))
								{
									folgende.Add(liste[k]);
								}
							}

							// ÄNDERE_ENDEZEIT keeps the length and moves the end, and the new end
							// becomes the lower limit for the followers. Example: moved to 10:00
							// and ending 10:30, a follower at 9:45 gets a minimum of 10:30.
							liste[i].SetStartZeitUTC(liste[i].blockVerschiebenMinStartZeitUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
							liste[i].blockVerschiebenMarker = true;

							foreach (LEFzuordnung lefz in folgende)
								if (lefz.blockVerschiebenMinStartZeitUTC < liste[i].endeZeitUTC)
									lefz.blockVerschiebenMinStartZeitUTC = liste[i].endeZeitUTC;
						}
					}
				}

				// Collects the marked entries in liste order, which is start order with the
				// inserted entries merged in.
				for (int i = 0; i < liste.Count; i++)
				{
					if (liste[i].blockVerschiebenMarker)
						block.liste.Add(liste[i]);
				}
			}

			return block;
		}

		private static IList<LEFzuordnung> LadeEinträgeBlockVerschieben(DateTime beginntNachUTC, int lefMaschineID, int lefAblageID, int faID, int belegPositionID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen, LEFsuchtyp suchTyp)
		{
			// Loads every slot starting at or after beginntNachUTC. Each ID above zero adds one
			// AND filter, and an ID of zero leaves that column unfiltered.
			return LEFzuordnung.Load(null, " lefz.dateStartUTC>= '" + DbTools.DateTimeToDBValue(beginntNachUTC) + "'" + (lefMaschineID > 0 ? " AND lefz.lefMaschineID=" + lefMaschineID.ToString() : "") + (lefAblageID > 0 ? " AND lefz.lefAblageID=" + lefAblageID.ToString() : "") + (belegPositionID > 0 ? " AND lefz.bestellungartikelpositionid=" + belegPositionID.ToString() : "") + (faID > 0 ? " AND lefz.faid=" + faID.ToString() : ""), "", 0, faGetter, nutzerEinstellungen, null, suchTyp);

		}

		/// <summary>
		/// Merges lef into this slot, deletes lef and saves this one. Returns false, with nothing
		/// changed, if exactly one of the two is own work or if this slot's gross minutes can't be
		/// determined.
		/// </summary>
		public bool VerbindenUndSpeichern(LEFzuordnung lef, Bearbeitungstyp bearbeitungsTyp)
		{
			if (this.IsEigenleistung != lef.IsEigenleistung || !this.BruttoMinutenBestimmbar)
				return false;

			if (!lef.IsEigenleistung)
				bearbeitungsTyp = Bearbeitungstyp.Durchlauf;

			//Bruttozeiten je Tagesart berechnen
			double b1Wt = 0;		//eigentlicher Zeitraum
			double b1Sa = 0;		//eigentlicher Zeitraum
			double b1So = 0;		//eigentlicher Zeitraum
			double b1Fe = 0;		//eigentlicher Zeitraum
			double b1Alles = 0;		//eigentlicher Zeitraum
			double b1Summe = 0;		//eigentlicher Zeitraum
			double b2Wt = 0;		//Zeitraum aus "lef"
			double b2Sa = 0;		//Zeitraum aus "lef"
			double b2So = 0;		//Zeitraum aus "lef"
			double b2Fe = 0;		//Zeitraum aus "lef"
			double b2Alles = 0;     //Zeitraum aus "lef"
			double b2Summe = 0;     //Zeitraum aus "lef"

			this.BerechneBruttozeitenNachTagesart(ref b1Wt, ref b1Sa, ref b1So, ref b1Fe, ref b1Alles, ref b1Summe);
			// Where a day-type ratio differs and lef has gross time, the ratio becomes the mean
			// weighted by gross total. Example: 1.0 over 60 min and 0.5 over 30 min gives
			// (60+15)/90 ≈ 0.833.
			lef.BerechneBruttozeitenNachTagesart(ref b2Wt, ref b2Sa, ref b2So, ref b2Fe, ref b2Alles, ref b2Summe);

			//Wenn Feiertagsverhältnis differiert
			if (this.tsMaschNettoRatioFeiertag != lef.tsMaschNettoRatioFeiertag && b2Summe > 0)
				this.tsMaschNettoRatioFeiertag = (tsMaschNettoRatioFeiertag * b1Summe + lef.tsMaschNettoRatioFeiertag * b2Summe) / (b1Summe + b2Summe);
			//Wenn Sonntagsverhältnis differiert
			if (this.tsMaschNettoRatioSonntag != lef.tsMaschNettoRatioSonntag && b2Summe > 0)
				this.tsMaschNettoRatioSonntag = (tsMaschNettoRatioSonntag * b1Summe + lef.tsMaschNettoRatioSonntag * b2Summe) / (b1Summe + b2Summe);
			//wenn Samstagsverhältns differiert
			if (this.tsMaschNettoRatioSamstag != lef.tsMaschNettoRatioSamstag && b2Summe > 0)
				this.tsMaschNettoRatioSamstag = (tsMaschNettoRatioSamstag * b1Summe + lef.tsMaschNettoRatioSamstag * b2Summe) / (b1Summe + b2Summe);
			//wenn Werktagsverhältnis differiert
			if (this.tsMaschNettoRatioWerktag != lef.tsMaschNettoRatioWerktag && b2Summe > 0)
				this.tsMaschNettoRatioWerktag = (tsMaschNettoRatioWerktag * b1Summe + lef.tsMaschNettoRatioWerktag * b2Summe) / (b1Summe + b2Summe);

			//Start und Ende anpassen, falls der lef länger ist
			if (this.startZeitUTC > lef.startZeitUTC)
				this.startZeitUTC = lef.startZeitUTC;
			// The merged span covers both slots, including any gap between them.
			if (this.endeZeitUTC < lef.endeZeitUTC)
				this.endeZeitUTC = lef.endeZeitUTC;

			// Net minutes are added, not recalculated from the widened span.
			this.nettoMinuten = this.nettoMinuten + lef.nettoMinuten;

			//Einzeltage übernehmen
			foreach (LEFzuordnungTag lt in lef.einzeltage)
			{
				// A day from lef is copied, bound to this slot, only if no day with the same local
				// date is already present.
				bool gefunden = false;
				foreach (LEFzuordnungTag lt2 in this.einzeltage)
				{
					if (lt2.DatumLokal == lt.DatumLokal)
					{
						gefunden = true;
						break;
					}
				}
				if (!gefunden)
					this.einzeltage.Add(
						new LEFzuordnungTag(lt, this)
						);
			}
			// The start is set again with ÄNDERE_ZEITSPANNE after the span, minutes and days have
			// been combined.
			this.SetStartZeitUTC(this.startZeitUTC, LEFzeitberechnung.ÄNDERE_ZEITSPANNE);

			// lef is deleted before this slot is saved; if saving fails, lef is already gone.
			lef.Delete();

			this.Save(true, true);

			return true;
		}

		public void SetZeichenObjekt(ZeichenObjekt zo)
		{
			// A machine object wins: its machine is set and the storage area cleared. For a
			// storage object the assignment type follows from the storage type.
			if (zo != null && zo is MaschinenObjekt && ((MaschinenObjekt)zo).LEFMaschine != null)
			{
				this.LefMaschineID = ((MaschinenObjekt)zo).LEFMaschine.ID;
				this.lefAblageID = 0;
				this.zuordTyp = LEFzuordnungTyp.MASCHINE;
			}
			else if (zo != null && zo is AblageObjekt && ((AblageObjekt)zo).LEFablage != null)
			{
				this.LefMaschineID = 0;
				this.lefAblageID = ((AblageObjekt)zo).LEFablage.ID;
				this.zuordTyp = LeitstandEF.AblageTyp2ZuordnungTyp(((AblageObjekt)zo).LEFablage.LEFablageTyp);
			}
			else
			{
				// A null object, any other object, or one without a machine or storage area leaves
				// the slot on neither and sets it to labour.
				this.LefMaschineID = 0;
				this.lefAblageID = 0;
				this.zuordTyp = LEFzuordnungTyp.ARBEITSKRAFT;
			}
		}

		public DateTime NachbarUTC(bool links)
		{
			// If there is no neighbour, the slot's own start (left) or end (right) is returned, so
			// the gap is zero.
			DateTime result = links ? this.startZeitUTC : this.endeZeitUTC;

			// Left neighbour: latest end at or before this start; right: earliest start at or
			// after this end, on the same machine, otherwise on the same storage area, excluding
			// this slot.
			using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT "
				+ (links ? "MAX(dateEndeUTC)" : "MIN(dateStartUTC)")
				+ " AS time "
				+ "FROM lefzuordnung "
				+ "WHERE "
				+ (this.lefMaschineID > 0 ? "lefmaschineID=" + this.lefMaschineID.ToString() : "lefablageID=" + this.lefAblageID.ToString()) + " AND "
				+ (links ? "dateEndeUTC <= '" + DbTools.DateTimeToDBValue(this.startZeitUTC) + "'" : "dateStartUTC >= '" + DbTools.DateTimeToDBValue(this.endeZeitUTC) + "'") + " AND NOT "
				+ "lefzuordnungid=" + this.id.ToString()
				))
			{
				//sollte nur einen Datensatz geben.
				if (dr.Read() && !dr.IsDBNull("time"))
					result = dr.GetDateTime("time");
			}

			return result;
		}

		/// <summary>
		/// Erzeugt LEF-Zuordnungen aus den Arbeitsgängen einer Angebotsposition.
		/// </summary>
		public static List<LEFzuordnung> ErzeugeAusAngebot(List<LEFangebotAGzuordnung> list, BasisArtikelPosition belegPos, decimal mengePPS, bool aufteilen, out string messages, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
		{
			List<LEFzuordnung> listZuordnungenNeu = new List<LEFzuordnung>();
			messages = "";

			decimal minusSumme;
			decimal positiveMenge;
			// With aufteilen, one set of slots is made per unit of quantity, and the last unit may
			// be fractional.
			if (aufteilen)
			{
				// mit Bagatellgrenze
				minusSumme = decimal.Round(mengePPS - new decimal(5, 0, 0, false, 3), 2, MidpointRounding.AwayFromZero);
				positiveMenge = decimal.One;
			}
			else
			{
				// ohne Bagatellgrenze
				minusSumme = decimal.One;
				// Without aufteilen a single pass runs, with the minutes scaled by the full
				// mengePPS.
				positiveMenge = mengePPS;
			}

			while (minusSumme > 0)
			{
				List<LEFzuordnung> listZuordnungenNeuMenge = new List<LEFzuordnung>();

				foreach (LEFangebotAGzuordnung lagz in list)
				{
					if (lagz.Neu)
					{
						// Set when an own-work set-up slot is made and the weekday ratio is above
						// zero, so the do-loop runs once more to add the processing slot.
						bool sonderteil = false;
						do
						{
							int minuten;
							Bearbeitungstyp bearbeitungstyp;

							double tsmaschnettowt = (double)lagz.TSmaschNettoRatioWerktag;
							double tsmaschnettofa = (double)lagz.TSmaschNettoRatioSamstag;
							double tsmaschnettofe = (double)lagz.TSmaschNettoRatioSonntag;
							double tsmaschnettosa = (double)lagz.TSmaschNettoRatioFeiertag;

							if (sonderteil)
							{
								// Bearbeitungszeit einplanen
								sonderteil = false;
								bearbeitungstyp = Bearbeitungstyp.Durchlauf;
								// Convert.ToInt32 on a decimal rounds to the nearest integer, with
								// ties going to the even value.
								minuten = aufteilen ? Convert.ToInt32(Convert.ToDecimal(lagz.BearbeitungsZeitMinuten) * Math.Min(decimal.One, minusSumme)) : Convert.ToInt32(Convert.ToDecimal(lagz.BearbeitungsZeitMinuten) * positiveMenge);
							}
							else
							{
								if (lagz.Eigenleistung)
								{
									if (lagz.RüstZeitMinuten > 0)
									{
										// Rüstzeit einplanen
										if (tsmaschnettowt > 0)
											sonderteil = true;

										// Set-up minutes aren't scaled by quantity, so with
										// aufteilen each unit pass gets a full set-up slot.
										bearbeitungstyp = Bearbeitungstyp.Rüst;
										minuten = lagz.RüstZeitMinuten;
									}
									else
									{
										if (tsmaschnettowt == 0)
										{
											messages += Sprachtools.Translate("Position {0} ist weder Rüst- noch Bearbeitungszeit hinterlegt.", new object[] { lagz.PositionNr + " - \"" + lagz.Bezeichnung + "\"" }) + "\r\n";
											// With no set-up time and a weekday ratio of zero,
											// this operation gets no slot. With aufteilen the
											// message is added once per pass.
											break;
										}
										else
										{
											// Bearbeitungszeit einplanen
											bearbeitungstyp = Bearbeitungstyp.Durchlauf;
											minuten = aufteilen ? Convert.ToInt32(Convert.ToDecimal(lagz.BearbeitungsZeitMinuten) * Math.Min(decimal.One, minusSumme)) : Convert.ToInt32(Convert.ToDecimal(lagz.BearbeitungsZeitMinuten) * positiveMenge);
										}
									}
								}
								else
								{
									// Bearbeitungszeit einplanen
									bearbeitungstyp = Bearbeitungstyp.Durchlauf;
									// Work by others becomes one processing slot whose minutes
									// come from RüstZeitMinuten, scaled like processing time.
									minuten = aufteilen ? Convert.ToInt32(Convert.ToDecimal(lagz.RüstZeitMinuten) * Math.Min(decimal.One, minusSumme)) : Convert.ToInt32(Convert.ToDecimal(lagz.RüstZeitMinuten) * positiveMenge);
								}
							}

							//LEF-Zuordnung zunächst ohne Start- und Endezeit erstellen

							WaWi.Artikel.Artikelstamm.Artikel posArtikel = belegPos.Artikel;

							LEFzuordnung lefz = new LEFzuordnung(
								faGetter,
								nutzerEinstellungen);

							// With colouring by order, every new slot gets the colour for order 0,
							// since it has no order yet.
							Color bgColor = nutzerEinstellungen.FarbeNachFA ? LeitstandEFfarben.GetFarbeFertigungsauftrag(0) : LeitstandEFfarben.GetFarbeArbeitsgang(Arbeitsgang.GetStammArbeitsgangID(lagz.ArbeitsgangID));
							lefz.agID = lagz.ArbeitsgangID;
							// Processing slots take AnzahlAKTS as their staff count, set-up slots
							// AnzahlAKTA.
							lefz.anzahlMitarbeiter = bearbeitungstyp == Bearbeitungstyp.Durchlauf ? lagz.AnzahlAKTS : lagz.AnzahlAKTA;
							lefz.artikelNummer = posArtikel.Nummer;
							lefz.artikelBezeichnung = posArtikel.Bezeichnung;
							lefz.bearbTyp = bearbeitungstyp;
							lefz.belegPosID = belegPos.ID;
							lefz.bezAG = lagz.Bezeichnung;
							lefz.bezeichnung = lagz.Bezeichnung;
							lefz.bezFA = "";
							lefz.endeZeitUTC = LeitstandEF.MINDATE;
							lefz.fertigungsauftragTyp = default(FertigungsauftragTyp);
							lefz.fertigungsauftragStatus = FertigungsauftragStatus.Erstellt;
							lefz.faID = 0;
							lefz.fapAgID = 0;
							lefz.IsEigenleistung = lagz.Eigenleistung;
							lefz.kommentar = lagz.Kommentar;
							lefz.lefAblageID = 0;
							lefz.lefMaschineID = 0;
							lefz.mengeAGsoll = 1;
							lefz.nettoMinutenAGEL = minuten;
							lefz.nettoMinuten = minuten;
							lefz.nummerAG = lagz.ArbeitsgangNr;
							lefz.PositionAGinFA = lagz.PositionNr;
							lefz.preisFL = 0;
							// Each ratio is written back to the day type it was read from; set-up
							// slots get 1 for every day type.
							lefz.tsMaschNettoRatioFeiertag = bearbeitungstyp == Bearbeitungstyp.Rüst ? 1f : tsmaschnettosa;
							lefz.tsMaschNettoRatioSamstag = bearbeitungstyp == Bearbeitungstyp.Rüst ? 1f : tsmaschnettofa;
							lefz.tsMaschNettoRatioSonntag = bearbeitungstyp == Bearbeitungstyp.Rüst ? 1f : tsmaschnettofe;
							lefz.tsMaschNettoRatioWerktag = bearbeitungstyp == Bearbeitungstyp.Rüst ? 1f : tsmaschnettowt;
							lefz.startZeitUTC = LeitstandEF.MINDATE;
							lefz.variantenID = posArtikel.ID;
							lefz.zeiterfassungAbgeschlossenFA = false;
							lefz.ZeiterfassungAbgeschlossenManuell = false;
							lefz.ZeiterfassungAusFA = false;
							// No start, no end, no machine and no storage area: the slot still has
							// to be placed on the board.
							lefz.zuordTyp = lefz.IsEigenleistung ? LEFzuordnungTyp.MASCHINE : LEFzuordnungTyp.ARBEITSKRAFT;	//"Leerzuordnung", weil sie für den LeitstandEF noch zuweisen sein müssen.
							lefz.BgColor = bgColor;
							lefz.fertigungsauftrag = null;
							lefz.faEnde = DateTime.MinValue;
							lefz.zeichnungsnummer = "";

							// Unit price is total price divided by quantity, or the total when the
							// quantity is zero or less; the quantity is converted by
							// FaktorLagerZuPPS when that factor is positive.
							decimal posPreisInHW = belegPos.GesamtPreis;
							if (belegPos.Menge > decimal.Zero)
								posPreisInHW = posPreisInHW / belegPos.Menge;

							decimal posMenge = belegPos.Menge;
							if (posArtikel.BasisArtikel.FaktorLagerZuPPS > decimal.Zero)
								posMenge = posMenge / posArtikel.BasisArtikel.FaktorLagerZuPPS;
							lefz.belegZuordnungen.Add(new LEFbelegZuordnung(0, belegPos.ID, belegPos.BelegPositionsNummer,
								BelegeToolkit.BelegTypKurzzeichen(belegPos.Beleg.BelegTyp) + belegPos.Beleg.BelegNummer.ToString(),
								belegPos.Beleg.Lieferantennummer.ToString(), belegPos.Beleg.LieferantenBez, posPreisInHW, posMenge,
								posArtikel.ID, belegPos.FälligkeitsDatum2 == null ? DateTime.MinValue : belegPos.FälligkeitsDatum2.Date));

							listZuordnungenNeuMenge.Add(lefz);
						}
						while (sonderteil);
					}
					else
					{
						// Operations that already exist only get their new position number written
						// to all their slots. Example: ids 5, 8, 9 give IN(5,8,9).
						if (lagz.PositionNr != lagz.OriginalPosNr && lagz.LefZuordnungIDs.Count > 0)
						{
							string ids = "";
							for (int i = 1; i < lagz.LefZuordnungIDs.Count; i++)
								ids += "," + lagz.LefZuordnungIDs[i].ToString();
							User.Current.Datenbankverbindung.nonquery("UPDATE lefzuordnung SET aPositionAGinFA = '" + DbTools.Escape(lagz.PositionNr) + "' WHERE LEFzuordnungID IN(" + lagz.LefZuordnungIDs[0].ToString() + ids + ")");
						}
					}
				}   // foreach Arbeitsgang

				// Each pass's slots are sorted on their own and appended, so the result stays
				// grouped by unit.
				listZuordnungenNeu.AddRange(QuickSortNachZugehörigkeit(listZuordnungenNeuMenge, LEFzugehörigkeit.IGNORIEREN, true, false));

				// One unit is used up per pass; once the remainder is zero or below, the loop
				// ends.
				minusSumme--;

				if (!aufteilen)
					break;  // while (minusSumme > 0) 
			}

			return listZuordnungenNeu;
		}
	}
}
