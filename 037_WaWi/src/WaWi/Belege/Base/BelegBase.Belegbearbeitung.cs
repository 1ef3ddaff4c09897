/*
 * Loads a document's header and positions from the database, fills in its business partner and
 * contact person from a source document, and releases edit locks on the document and on its main
 * documents. LadeBelegkopf reads one row of einkaufbeleg into the header fields. LadePositionen
 * then rebuilds the position collections through Load_Belegpositionen_Intern and
 * SortierePositionen. Kunde_AP_ermitteln works out the partner and contact person in a fixed
 * priority order, and only then writes them into the document's properties. The LeaveEditmode
 * overloads share the list of locked main documents, which MarkiereHauptbelegAlsGesperrt adds to,
 * and the row lock token.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Zahlungsbedingungen;
using Stammdaten;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using WindowsControlLibrary;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.AnschriftControls;
using FiBuModul.Base;
using FiBuModul.Steuerschlüssel;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Serials;

namespace WaWi.Belege.Base {
	public abstract partial class BelegBase: BelegExt, IBeleg {
		/// <summary>
		/// Takes partner and contact data from QuellBeleg only when both documents are on the same
		/// side, both purchase or both not purchase. The result is built in the locals Adr,
		/// AnspNeu, AnspBezTemp and NeueAnschrift, and written back to the document only at the
		/// end. Otherwise nothing is copied, and the method throws when no partner has been chosen
		/// yet.
		/// </summary>
		public void Kunde_AP_ermitteln(IBeleg QuellBeleg, BelegAdressKopf BelegAdressKopf) {
			if (BelegTypen.IsEinkaufbeleg(QuellBeleg.BelegTyp) == BelegTypen.IsEinkaufbeleg(belegTyp)) {
				// Null when no address header is passed, so the ZahlungAn branch below is then
				// skipped.
				Geschäftspartner.Geschäftspartner AdrQuell = BelegAdressKopf?.Geschäftspartner;
				Geschäftspartner.Geschäftspartner Adr = Geschäftspartner;
				Ansprechpartner AnspNeu = Ansprechpartner;
				string AnspBezTemp = LieferantenAnsp;
				bool NeueAnschrift = false;
				// Invoice documents look for the billing partner in this order: the source's own
				// invoice partner, then the header partner's ZahlungAn, then the source partner
				// when there is no header, and last the header partner itself.
				if (BelegTypen.IsRechnungsbeleg(belegTyp)) {
					if (QuellBeleg.RechnungGeschäftspartner != null) {
						Adr = QuellBeleg.RechnungGeschäftspartner;
						if (QuellBeleg.RechnungAnsp != null) AnspNeu = QuellBeleg.RechnungAnsp;
						else AnspNeu = QuellBeleg.Ansprechpartner;
						AnspBezTemp = QuellBeleg.RechnungAnspBezeichnung;
					}
					else if (AdrQuell != null && AdrQuell.ZahlungAn != null) {
						NeueAnschrift = false;
						Adr = AdrQuell.ZahlungAn;
						AnspNeu = AP_für_Belegtyp_ermitteln(Adr);
						if (AnspNeu != null) AnspBezTemp = AnspNeu.VollName;
					}
					else if (BelegAdressKopf == null) {
						// Without a header, the source partner is used only if the source has
						// positions; with no positions, Adr takes AdrQuell, which is null here.
						if (QuellBeleg.Positionen.Count > 0) {
							// Kopf aus Positionen erstellt
							Adr = QuellBeleg.Geschäftspartner; // Adr wegen Rechnungsstellung im Kopf belassen
							AnspNeu = AP_für_Belegtyp_ermitteln(Adr);
							if (AnspNeu != null) AnspBezTemp = AnspNeu.VollName;
						}
						else {
							Adr = AdrQuell;
						}
					}
					else {
						Adr = BelegAdressKopf.Geschäftspartner;
						AnspNeu = AP_für_Belegtyp_ermitteln(Adr);
						// No contact person is configured for this document type at the header
						// partner, so the header's own contact person and name are taken, and its
						// address is copied further below.
						if (AnspNeu == null) {
							AnspNeu = BelegAdressKopf.Ansprechpartner;
							AnspBezTemp = BelegAdressKopf.ApName;
							NeueAnschrift = true;
						}
						else AnspBezTemp = AnspNeu.VollName;
					}
				}
				else if (Geschäftspartner == null && Adr == null) {
					Adr = QuellBeleg.Geschäftspartner;
					NeueAnschrift = true;
				}

				// For documents other than invoices that still have no contact person, one is
				// looked up by document type. A source of type Inventur_A is looked up as
				// Inventur_Abgang.
				if (AnspNeu == null && Adr != null && !BelegTypen.IsRechnungsbeleg(belegTyp)) {
					BelegTyp AnspBelegTyp = (QuellBeleg.BelegTyp == BelegTyp.Inventur_A ? BelegTyp.Inventur_Abgang : belegTyp);
					Ansprechpartner AP_QuellKunde = AP_für_Belegtyp_ermitteln(AnspBelegTyp, Adr);
					if (AP_QuellKunde == null) {
						// The fallback by name runs only while the document has no partner yet. It
						// takes the first contact of Adr whose VollName exactly matches the
						// source's LieferantenAnsp text. A blank text skips the search.
						if (Geschäftspartner == null) {
							AnspBezTemp = QuellBeleg.LieferantenAnsp;
							if (AnspBezTemp != null && AnspBezTemp.Trim() != "") {
								foreach(Ansprechpartner AP in Adr.Ansprechpartner) {
									if (AnspBezTemp == AP.VollName) {
										AnspNeu = AP;
										break;
									}
								}
							}
						}
					}
					else {
						AnspNeu = AP_QuellKunde;
						AnspBezTemp = AnspNeu.VollName;
						NeueAnschrift = false;
					}
				}

				// The partner is assigned only when the comparison reports a difference, which
				// keeps an existing equal partner object in place.
				if (!DatensatzToolkit.Vergleich(Geschäftspartner, Adr)) {
					Geschäftspartner = Adr;
				}

				// The contact person is taken only if it belongs to the partner that is now set,
				// so a contact of another company never ends up on this document.
				if (AnspNeu != null && DatensatzToolkit.Vergleich(Geschäftspartner, AnspNeu.Firma)) {
					Ansprechpartner = AnspNeu;
				}

				// The header address is copied only when a contact person was found and one of the
				// branches that use the header's own data set NeueAnschrift.
				if (BelegAdressKopf != null && AnspNeu != null && NeueAnschrift) {
					anschrift.Übernehmen(BelegAdressKopf.Anschrift);
				}

				// Runs on every same-side call, so the contact label is overwritten even when no
				// contact person was found; it may then become null or the source's text.
				LieferantenAnsp = AnspBezTemp;
			}
			else {
				if (this.Geschäftspartner == null) 
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Es muss erst ein {0} ausgewählt werden.", GeschäftspartnerBez));
			}
		}

		/// <summary>
		/// Reads the header row for ID and resets the warning state. With PositionenZurücksetzen
		/// the position collections are dropped, and LadePositionen later creates them again.
		/// History is switched off while the fields are set and switched back on only after a
		/// successful load. Any exception is recorded as a warning and then thrown again.
		/// </summary>
		public void LadeBelegkopf(bool PositionenZurücksetzen) {
			History.Enabled = false;
			if (PositionenZurücksetzen) {
				positionen = null;
				artikelPositionen = null;
			}

			warningMessage = "";
			fehlerTypen = KonsistenzFehlerTyp.Fehlerfrei;

			try {
				int AnschriftID;
				// Holds the three tax key IDs; each is resolved to a Steuerschlüssel object only
				// after the reader is closed.
				int[] StSchlIDs = new int[3];
				int ztmpLagerplatzID = -1;
				int ZahlungsBedID;
				using (IDataReaderEx readerEx = dbConn.getResultReaderEx("SELECT * FROM einkaufbeleg LEFT JOIN ort ON ort.OrtID = einkaufbeleg.OrtID WHERE BelegID=" + ID.ToString())) {
					// A missing row is an error, not an empty document.
					if (!readerEx.Read()) throw new ApplicationException(Sprachtools.Translate("Der Beleg mit der ID '{0}' konnte nicht gefunden werden.", belegID));
					belegTyp = (BelegTyp)readerEx.GetInt32("BelegTyp");
					// Runs before BelegNummer is read, so the number in the trace text is the
					// value the field held before this load.
					Trace.WriteLine("LadeBelegkopf(" + PositionenZurücksetzen.ToString() + ") für " + BelegeToolkit.BelegTypKurzzeichenExt(belegTyp) + " " + belegnummer.ToString() + " [" + belegID.ToString() + "]", "><<°> BelegBase");
					typSchlüssel = (TypSchlüssel)readerEx.GetInt32("eTypSchluessel");
					belegnummer = readerEx.GetInt64("BelegNummer");
					bearbeiterID = readerEx.GetNullsafeInt("BearbeiterID");
					betreuerID = readerEx.GetNullsafeInt("BetreuerID");
					bruttoNetto = BruttoNetto.GetByID(readerEx.GetInt32("eBruttoNetto"));
					this.BelegDatum = DB_Connection.DBStringToZephirDate(readerEx["DateAusgang"]);
					geändert = DB_Connection.DBStringToZephirDate(readerEx["DateLetzteAenderung"]);
					erstellt = DB_Connection.DBStringToZephirDate(readerEx["DateErstellung"]);
					fälligkeitsDatum = readerEx.GetZephirDate("dateFaellig");
					fälligkeitsDatum2 = readerEx.GetZephirDate("dateFaellig2");
					fälligkeitsDatumBestätigt = readerEx.GetZephirDate("dateBestFaellig");
					abgeschlossen = readerEx.GetBoolean("bGebucht");
					archiv = readerEx.GetBoolean("bArchiv");
					nettoGesamtWert = readerEx.GetDecimal("fpGesamtWert");
					rohgewinn = readerEx.GetDecimal("fpRohGewinn");
					steuerBetrag = readerEx.GetDecimal("fpSteuerBetrag");
					belegRabatt = readerEx.GetDecimal("fpRabatt");
					energiekostenZuschlag = readerEx.GetDecimal("fpEnergieZuschlag");
					proformarechnungBetrag = readerEx.GetNullsafeDecimal("fpProformarechnungsBetrag");
					notizen = readerEx.GetString("aNotizen");
					lieferantenBez = readerEx.GetString("aLieferantenBez");
					lieferantenBez2 = readerEx.GetString("aLieferantenBez2");
					lieferantenBez3 = readerEx.GetString("aLieferantenBez3");
					lieferantennummer = readerEx.GetInt32("kundennummer");
					lieferantenAnsp = readerEx.GetString("aLieferantenAnsp");
					version = readerEx.GetInt32("version");
					ausgedruckt = readerEx.GetBoolean("druckstatus"); 
					bestätigt = readerEx.GetBoolean("bBestaetigt");
					geschützt = readerEx.GetBoolean("bGeschuetzt");
					rechnungErhalten = readerEx.GetBoolean("bRechnungErhalten");
					wareErhalten = readerEx.GetBoolean("bWareErhalten");
					vorgangAbgeschlossen = readerEx.GetBoolean("bVorgangAbgeschlossen");
					verbucht = readerEx.GetBoolean("bVerbucht");
					bezahlt = readerEx.GetBoolean("bBezahlt");
					bereitsBezahlt = readerEx.GetNullsafeDecimal("fpBezahlt");
					wechselgeld = readerEx.GetNullsafeDecimal("fpRueckgeld");
					datevAusgelagert = readerEx.GetBoolean("bDatevAusgelagert");
					rechnungexportiert = readerEx.GetBoolean("eUBLXMLExportstatus");
					vertreterAbgerechnet = readerEx.GetBoolean("bVertreterabgerechnet");
					istFix = readerEx.GetBoolean("bFix");
					zahlungsart = ZahlungsArt.GetByID(readerEx.GetInt32("eZahlungsart"));
					belegnummer2 = readerEx.GetString("belegnummer2");
					fakturahinweis = readerEx.GetString("aFakturahinweis");

					defaultVertreterID1 = readerEx.GetNullsafeInt("defaultVertreterID1");
					defaultVertreterID2 = readerEx.GetNullsafeInt("defaultVertreterID2");
					defaultVertreterAnteil2 = readerEx.GetNullsafeInt("ProzentFuerVertreter2");

					defaultArtikelDruckAnsicht = (ArtikelDruckAnsicht)readerEx.GetInt32("xDefaultArtikelDruckAnsicht");
					defaultArtikelDruckAnsichtVorbeleg = (ArtikelDruckAnsicht)readerEx.GetInt32("xDefaultArtikelDruckAnsichtVorbeleg");
					belegDruckeinstellungen = (BelegDruckeinstellungen)readerEx.GetInt32("xBelegDruckeinstellungen");

					vertragid = readerEx.GetNullsafeInt("VertragID");
					projektID = readerEx.GetNullsafeInt("defaultProjektID");
					gesamtGewicht = WE.GetWertEinheit(readerEx, "fpGesamtgewicht");
					defaultLieferanschriftID = readerEx.GetNullsafeInt("StandardlieferanschriftID");
					chargenVorgabe = ChargenVorgabe.GetByID(readerEx.GetInt32("eChargenVorgabe"));
					chargenAddon = readerEx.GetInt32("chargenAddon");
					serialVorgabe = SerialVorgabe.GetByID(readerEx.GetInt32("eSerialVorgabe"));
					serialAddon = readerEx.GetInt32("serialAddon");

					// Column names are numbered from 1, so index 0 reads StSchlID1, index 1 reads
					// StSchlID2, and so on; the two loops below use the same numbering for the
					// value and tax amount columns.
					for (int i = 0; i < StSchlIDs.Length; i++) {
						StSchlIDs[i] = DB_Connection.DBToInt(readerEx["StSchlID" + (i + 1).ToString()]);
					}
					for (int i = 0; i < stSchlGesamtWert.Length; i++) {
						stSchlGesamtWert[i] = readerEx.GetDecimal("fpStSchlWert" + (i + 1).ToString());
					}
					for (int i = 0; i < stSchlSteuerBeträge.Length; i++) {
						stSchlSteuerBeträge[i] = readerEx.GetDecimal("fpStSchlSteuerBetrag" + (i + 1).ToString());
					}

					qStGewinnBetrag = readerEx.GetNullsafeDecimal("fpBetragQStGewinn");
					qStMwStBetrag = readerEx.GetNullsafeDecimal("fpBetragQStMwSt");
					qStGwStBetrag = readerEx.GetNullsafeDecimal("fpBetragQStGwSt");

					ztmpLagerplatzID = DB_Connection.DBToInt(readerEx["defaultLagerplatzID"]);
					kostenstelleID = DB_Connection.DBToInt(readerEx["defaultKostenstelleID"]);
					kostenträgerID = DB_Connection.DBToInt(readerEx["defaultKostentraegerID"]);
					kostenstelleID2 = DB_Connection.DBToInt(readerEx["defaultKostenstelleID2"]);
					kostenträgerID2 = DB_Connection.DBToInt(readerEx["defaultKostentraegerID2"]);
					kostenstelleID3 = DB_Connection.DBToInt(readerEx["defaultKostenstelleID3"]);
					kostenträgerID3 = DB_Connection.DBToInt(readerEx["defaultKostentraegerID3"]);
					ortID = readerEx.GetNullsafeInt("OrtID");
					ortName = readerEx.GetNullsafeString("aOrt");

					artikelpositionsAnzahl = readerEx.GetInt32("Positionen");

					ZahlungsBedID = readerEx.GetNullsafeInt("ZahlungsBedID");

					preisliste = readerEx.GetInt32("Preisliste");
					komplettLieferung = readerEx.GetBoolean("bKomplettLieferung");
					konsignation = readerEx.GetBoolean("bKonsignation");
					direktLieferung = readerEx.GetBoolean("bDirektLieferung");
					objektBezeichnung = readerEx.GetString("aObjektBez");
					chance = readerEx.GetInt32("Chance");
					anspID = readerEx.GetNullsafeInt("AnspID");

					kurs = readerEx.GetDecimal("fpKurs");
					kursDatum = readerEx.GetZephirDate("dateKursVom");
					währungID = readerEx.GetInt32("WaehrungID");
					isFremdwährung = readerEx.GetBoolean("bIsFremdwaehrung");

					aUBestätigtAm = readerEx.GetZephirDate("dateAUbestAm");
					positionsnummernSchrittweite = readerEx.GetInt32("positionsnummernSchrittweite");
					angebotsstatusID = readerEx.GetNullsafeInt(table.AngebotAblehnungsgrundID.ColumnName);
					letzteZahlung = readerEx.GetZephirDate("dateLetzteZahlung");

					geschäftspartnerID = DB_Connection.DBToInt(readerEx["GeschaeftspartnerID"]);
					AnschriftID = readerEx.GetNullsafeInt("AnschriftID");

					fixeLieferanschriftID = readerEx.GetNullsafeInt("FixeLieferanschriftID");
					rechnunggeschäftspartnerID = readerEx.GetNullsafeInt("RechnungGeschaeftspartnerID");
					rechnungansprID = readerEx.GetNullsafeInt("RechnungAnsprechID");
					rechnungAnspBez = readerEx.GetString("aRechnungAnspBez");

					gaebFormat = readerEx.GetString("aGaebFormat");

				}
				// Drops the cached delivery addresses so that none from the previous state stay
				// attached after a reload.
				if (lieferAnschriften != null) {
					lieferAnschriften.Clear();
					lieferAnschriften = null;
				}
				for (int i = 0; i < StSchlIDs.Length; i++) {
					// An ID of -1 leaves that tax key slot null.
					stSchl[i] = (StSchlIDs[i] == -1 ? null : FiBuModul.Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(StSchlIDs[i]));
				}
				anschrift = new Anschrift(AnschriftID, History);

				// The payment terms object is reused when its ID has not changed, and created
				// again otherwise.
				if (zahlungsbedingung == null || (ZahlungsBedID != zahlungsbedingung.ID)) zahlungsbedingung = new Zahlungsbedingung(user, ZahlungsBedID);

				if (ztmpLagerplatzID != -1) defaultLagerplatz = LagerManager.GetLagerPlatz(ztmpLagerplatzID);

				// Only for a P_WE document with at least one main document, and only for type key
				// Waren or GEAB, the table is loaded. It lists every P_WE receipt that references
				// a position of the first main document, limited to the type keys in abr_tsr and
				// ordered by BelegID. In all other cases zdtGEAB is null.
				if (HauptbelegeIDs != null && HauptbelegeIDs.Count > 0 && belegTyp == BelegTyp.P_WE) {
					if ((TypSchlüssel == TypSchlüssel.Waren) || (TypSchlüssel == TypSchlüssel.GEAB)) {
						zdtGEAB = new ZephirDataTable(dbConn, "SELECT b.BestellungArtikelPositionenID," +
							"e1.EinkaufArtikelPositionenID,e1.fpGesamtpreis,e1.fpRohertrag,eb1.BelegID,eb1.BelegNummer,eb1.dateErstellung,eb1.eTypSchluessel" +
							" FROM bestellungartikelpositionen b " +
							"JOIN einkaufartikelpositionen e1 ON e1.BestellungArtikelPositionenID=b.BestellungArtikelPositionenID " +
							"JOIN einkaufbeleg eb1 ON eb1.BelegID=e1.BelegID " +
							"WHERE b.BestellungID=" + HauptbelegeIDs[0] +
							" AND eb1.Belegtyp=" + ((int)BelegTyp.P_WE) +
							" AND eb1.eTypSchluessel IN" + abr_tsr +
							" ORDER BY BelegID");
					}
					else {
						zdtGEAB = null;
					}
				}
				else {
					zdtGEAB = null;
				}
			}
			catch(Exception E) {
				AddWarning(E.ToString(), KonsistenzFehlerTyp.Anderes);
				throw E;
			}
			History.Enabled = true;
		}

		/// <summary>
		/// When CacheDataFromDB is false the main document list is cleared. An existing position
		/// collection is emptied and reused; otherwise a new one is created together with its
		/// article list. The positions are then read in again.
		/// </summary>
		public void LadePositionen() {
			Trace.WriteLine("LadePositionen() für " + BelegeToolkit.BelegTypKurzzeichenExt(belegTyp) + " " + belegnummer.ToString() + " [" + belegID.ToString() + "]", "BelegBase");
			if (!CacheDataFromDB && hauptBelege != null) hauptBelege.Clear();
			if (positionen == null) {
				positionen = new PositionsCollection(this, out artikelPositionen);
			}
			else {
				positionen.Clear();
			}
			Load_Belegpositionen_Intern();
		}

		/// <summary>
		/// The short overloads unlock the main documents only when at least one is locked, never
		/// pass the NurHauptbelegeEntsperren flag, and default to the row lock's own token.
		/// </summary>
		public void LeaveEditmode() {
			LeaveEditmode(gesperrteHauptBelege.Count > 0, false, rowLocker.Token, this);
		}
		public void LeaveEditmode(IBeleg MasterBeleg) {
			LeaveEditmode(gesperrteHauptBelege.Count > 0, false, rowLocker.Token, MasterBeleg);
		}

		public void LeaveEditmode(bool HauptbelegeEntsperren, IBeleg MasterBeleg) {
			LeaveEditmode(HauptbelegeEntsperren, false, rowLocker.Token, MasterBeleg);
		}

		public void LeaveEditmode(bool HauptbelegeEntsperren, Token Token, IBeleg MasterBeleg) {
			LeaveEditmode(HauptbelegeEntsperren, false, Token, MasterBeleg);
		}

		public void LeaveEditmode(BelegController BC, Token Token, IBeleg MasterBeleg) {
			LeaveEditmode(true, BC, Token, MasterBeleg);
		}

		/// <summary>
		/// A null controller falls back to the overload that does not use a controller. Otherwise
		/// the method unlocks only those locked main documents that the controller does not hold,
		/// without going on to their own main documents. It releases this document's row lock only
		/// if the controller does not contain this document either.
		/// </summary>
		public void LeaveEditmode(bool HauptbelegeEntsperren, BelegController BC, Token Token, IBeleg MasterBeleg) {
			if (BC == null) {
				LeaveEditmode(HauptbelegeEntsperren, Token, MasterBeleg);
				return;
			}
			if (HauptbelegeEntsperren) {
				List<int> remove = new List<int>();
				foreach (int id in gesperrteHauptBelege) {
					if (!BC.ContainsBeleg(id)) {
						IBeleg HB = GetGesperrtenBeleg(id);
						HB.LeaveEditmode(false, false, Token, MasterBeleg);
						remove.Add(id);
					}
				}
				// IDs are removed after the loop so that the collection being enumerated does not
				// change during the loop.
				foreach (int id in remove) RemoveGesperrtenBeleg(id);
			}
			if (!BC.ContainsBeleg(ID)) {
				rowLocker.LeaveEditmode(Token);
			}
		}

		/// <summary>
		/// Each locked main document other than this one is loaded through the controller and
		/// leaves edit mode in turn, together with its own main documents. When the row lock
		/// reports that it was released, the controller drops this document from its lock list.
		/// </summary>
		public void LeaveEditmode(bool HauptbelegeEntsperren, bool NurHauptbelegeEntsperren, Token Token, IBeleg MasterBeleg) {
			if (HauptbelegeEntsperren) {
				List<int> remove = new List<int>();
				foreach (int id in gesperrteHauptBelege) {
					IBeleg HB = belegController.Lade_Beleg(id);
					if (!this.Equals(HB)) {
						HB.LeaveEditmode(true, NurHauptbelegeEntsperren, Token, MasterBeleg);
						remove.Add(id);
					}
				}
				foreach (int id in remove) gesperrteHauptBelege.Remove(id);
			}
			if (rowLocker.LeaveEditmode(Token, NurHauptbelegeEntsperren)) {
				belegController.RemoveGesperrtenBeleg(belegID);
			}
			// Once edit mode has ended, this document's own ID is also removed from the list of
			// locked main documents.
			if (!Editiermodus) gesperrteHauptBelege.Remove(belegID);
		}

		/// <summary>
		/// Deletes every delivery address that is neither the default nor used by any article
		/// position. The deletes run only after the scan has finished. Every article position must
		/// carry a delivery address here, because its ID is read without a null check.
		/// </summary>
		public void LieferanschriftenLöschen() {
			List<Lieferanschrift> remClr = new List<Lieferanschrift>();
			foreach (Lieferanschrift ladr in Lieferanschriften) {
				bool remove = false;
				foreach (IArtikelPosition artP in ArtikelPositionen) {
					if (artP.Lieferanschrift.ID == ladr.ID) {
						remove = true;
						break;
					}
				}
				if (!remove && !ladr.IsDefault) {
					remClr.Add(ladr);
				}
			}
			foreach (Lieferanschrift ladrRem in remClr) {
				ladrRem.Delete();
			}
		}

		/// <summary>
		/// Loads four kinds of position for belegID in a fixed order, then sorts them once. Base
		/// article positions are added to the article collection and base text positions to
		/// positionen. After them come the follow-up article positions, joined to their base
		/// position for BestellungID and its quantity, and the follow-up text positions.
		/// </summary>
		private void Load_Belegpositionen_Intern() {
			if (positionen == null || artikelPositionen == null) {
				positionen = new PositionsCollection(this, out artikelPositionen);
				positionen.GetEnumerator();
			}
			using (DataReaderEx readerEx = dbConn.getResultReaderEx("SELECT bap.*,bapv.BestellungID AS VgBelegID,o.aOrt FROM bestellungartikelpositionen bap LEFT JOIN bestellungartikelpositionen bapv ON bap.VorgaengerArtikelPositionenID=bapv.BestellungArtikelPositionenID LEFT JOIN ort o ON o.OrtID=bap.OrtID" + string.Format(" WHERE bap.BestellungID={0}", belegID)))
				while (readerEx.Read())
					artikelPositionen.Add(new BasisArtikelPosition(this, readerEx));
			using (DataReaderEx readerEx = dbConn.getResultReaderEx(string.Format("SELECT * FROM bestellungtextpositionen WHERE BestellungID={0}", belegID)))
				while (readerEx.Read())
					positionen.Add(new BestellungTextPosition(this, readerEx));
			using (DataReaderEx readerEx = dbConn.getResultReaderEx("SELECT eap.*,bap.BestellungID,bap.fpMenge AS fpPosMengeImHB,eapv.BelegID AS VgBelegID FROM einkaufartikelpositionen eap JOIN bestellungartikelpositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID LEFT JOIN einkaufartikelpositionen eapv ON eap.VorgaengerPositionID=eapv.EinkaufArtikelPositionenID" + string.Format(" WHERE eap.BelegID={0}", belegID)))
				while (readerEx.Read())
					artikelPositionen.Add(new FolgeArtikelPosition(this, readerEx));
			// Only follow-up text rows whose own aText is NULL are loaded; they bring in the base
			// position's text as aBestellungPosText.
			using (DataReaderEx readerEx = dbConn.getResultReaderEx("SELECT et.*,bt.aText AS aBestellungPosText FROM einkauftextpositionen et LEFT JOIN bestellungtextpositionen bt ON bt.BestellungTextPositionenID=et.BestellungTextPositionenID" + string.Format(" WHERE et.aText IS NULL AND et.BelegID={0}", belegID)))
				while (readerEx.Read())
					positionen.Add(new BelegTextPosition(this, readerEx));
			SortierePositionen();
		}

		/// <summary>
		/// Without the ManuellePositionsnummern flag the standard order is used, and GAEB documents
		/// with the flag always use the GAEB order. Other documents with the flag use the GAEB
		/// order only if every article and text position has an alternative number. For example,
		/// one text position with an empty alternative number switches the whole list back to
		/// Compare.
		/// </summary>
		public void SortierePositionen() {
			if ((belegDruckeinstellungen & BelegDruckeinstellungen.ManuellePositionsnummern) == 0) {
				positionen.Sort(IPositionsSorter.Compare);
			}
			else if (BelegTypen.IstGAEB_Beleg(typSchlüssel)) {
				positionen.Sort(IPositionsSorter.CompareGaeb);
			}
			else {
				bool manuellSortieren = false;
				foreach (IPosition position in positionen) {
					if (position is IArtikelPosition && string.IsNullOrEmpty(((IArtikelPosition)position).BelegPositionsNummerAlternativ)) {
						manuellSortieren = true;
						break;
					}
					else if (position is ITextPosition && string.IsNullOrEmpty(((ITextPosition)position).BelegPositionsNummerAlternativ)) {
						manuellSortieren = true;
						break;
					}
				}
				if (manuellSortieren) {
					positionen.Sort(IPositionsSorter.Compare);
				}
				else {
					positionen.Sort(IPositionsSorter.CompareGaeb);
				}
			}
		}

		public void PositionenSortieren_GAEB() {
			positionen.Sort(IPositionsSorter.CompareGaeb);
		}

		/// <summary>
		/// Returns false if the ID is not one of this document's main documents or is already
		/// marked. Otherwise the main document is loaded, QueryEditmode(false) is called on it if
		/// it is in edit mode, and its ID is recorded.
		/// </summary>
		public bool MarkiereHauptbelegAlsGesperrt(int HauptbelegID) {
			if (!HauptBelege.ContainsKey(HauptbelegID) || gesperrteHauptBelege.ContainsKey(HauptbelegID)) return false;
			IBeleg HB = belegController.Lade_Beleg(HauptbelegID);
			if (HB.Editiermodus) HB.QueryEditmode(false);
			AddGesperrtenBeleg(HB.ID);
			return true;
		}

		/// <summary>
		/// Uses this document's type and type key, with both flags set to false.
		/// </summary>
		public decimal MaxÜberführungsmenge(IArtikelPosition Pos) {
			return MaxÜberführungsmenge(belegTyp, Pos, false, false, this.TypSchlüssel);
		}

		/// <summary>
		/// Setting needStatsUpdate first makes UpdateStats do the full recalculation.
		/// </summary>
		public void NeuBerechnen()
		{
			needStatsUpdate = true;
			UpdateStats();
		}
	}
}
