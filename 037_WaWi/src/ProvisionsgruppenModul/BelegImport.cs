/*
 * Assigns sales representatives to a sales document and stores one VertreterBelege record for each
 * assignment, with a percentage share. Belege_zuordnen drives the work. It first applies direct
 * assignments from each position's VertreterID1/VertreterID2 columns, which also lowers the
 * document totals. It then matches the customer, and each position's article, bill of materials,
 * cost center and project, against representative conditions found through
 * Provision_Hilfsmethoden. When several representatives match, Anteil_festlegen splits
 * gesamtProzent evenly or through a dialog, and the dialog's choices stay in fields for later
 * calls on the same instance. Vertreter objects are cached by id, so every saved record is added
 * to the same in-memory Vertreter.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using KundenModul.ProvisionsgruppenModul;
using KundenModul.ProvisionsgruppenModul.VertreterControls;
using System.Windows.Forms;
using DatabaseLibrary;
using BelegeModul;
using Control = System.Windows.Forms.Control;
using PositionsTyp = WindowsControlLibrary.Belege.PositionsTyp;
using ProvisionsgruppenModul;
using WindowsControlLibrary.Globalization;


namespace WaWi.Geschäftspartner.ProvisionsgruppenModul {
	public class BelegImport {
		Benutzerverwaltung.User user;
		DB_Connection dbConn;
		/// <summary>
		/// Shares from the latest Anteil_festlegen call, rebuilt by each assignment method before
		/// its save loop.
		/// </summary>
		Anteil[] anteil;
		Provision_Hilfsmethoden phm;
		/// <summary>
		/// Maps a representative id to an int share; filled after a dialog confirmed in manual mode
		/// and read in later calls; being static, it is shared by all instances.
		/// </summary>
		internal static Hashtable vertreterAnteilZuordnung    = new Hashtable();
		/// <summary>
		/// Mode picked in the dialog; decides whether stored manual shares replace the even split.
		/// </summary>
		AnteilZuordnung       anteilZuordnung;
		/// <summary>
		/// Once the dialog returns with JedePositionEinzelnAbfragen cleared, no further dialogs
		/// appear for this instance.
		/// </summary>
		bool dialogAnzeigen = true;

		/// <summary>
		/// Set when the dialog is cancelled; nothing here resets it, so the instance stays aborted.
		/// </summary>
		bool abbruch;
		/// <summary>
		/// Total percentage divided among matching representatives; the dialog may change it for
		/// later calls.
		/// </summary>
		decimal gesamtProzent = 100;

		/// <summary>
		/// Keyed by representative id so repeated lookups return the same Vertreter object.
		/// </summary>
		Hashtable vertreterObjektCache = new Hashtable();

		public BelegImport(Benutzerverwaltung.User user) {
			// An ApplicationException is rethrown as a new one carrying only the message.
			try {
				this.user = user;
				this.dbConn = user.Datenbankverbindung;
				phm = new Provision_Hilfsmethoden(this.user);
			}
			catch (ApplicationException e1) {
				throw new ApplicationException(e1.Message);
			}
		}


		public void Belege_zurücksetzen() {
			try {
				// For each unbooked (bVerbucht = 0) row, deletes all Vertreterprovision rows with
				// bAbgeschlossen = 0 and then that Vertreterbelege row; if there are no unbooked
				// rows, nothing is deleted.
				IList belegeID = dbConn.getSingleColumn("select belegeID from Vertreterbelege where bVerbucht = 0", null);
				foreach (string id in belegeID) {
					dbConn.DeleteMultipleRows("Vertreterprovision", "bAbgeschlossen = 0");
					dbConn.DeleteRow("Vertreterbelege", "belegeID = " + id);
				}
			}
			catch (Exception e1) {
				throw e1;
			}
		}



		/// <summary>
		/// Returns false if the user cancels a share dialog. Direktbelege_zuordnen reads from the
		/// table's current row without rewinding, so the cursor must start at the first position.
		/// </summary>
		public bool Belege_zuordnen(ZephirDataTable zdtPositionen, ZephirDataRow zdrBeleg) {
			try {
				// Must run before the customer assignment, because it subtracts directly assigned
				// amounts from fpGesamtwert/fpRohgewinn, which the customer records then use.
				Direktbelege_zuordnen(ref zdtPositionen, ref zdrBeleg);
				// Rewinds because the direct pass leaves the cursor at EOF.
				zdtPositionen.First();
				string kundennummer = dbConn.gettext("SELECT nummer FROM kunden WHERE KundenID = " + zdrBeleg.GetNullsafeInt("GeschaeftspartnerID"), null);
				ZephirDataTable zdt = phm.Test_Kunde_in_welchen_Kundenbereich(kundennummer, zdrBeleg.GetNullsafeInt("GeschaeftspartnerID"));
				// Customer records are written only when at least one representative's customer
				// range matches.
				if (zdt.RowCount > 0) {
					Kunde_Vertreter_zuordnen(zdt, zdrBeleg);
				}

				while (!zdtPositionen.EOF) {
					// Article positions match by article number against article ranges and product
					// groups; bill-of-materials positions match by ArtikelID.
					if (zdtPositionen.GetInt32("ePositionstyp") == (int)PositionsTyp.Artikel) {
						zdt = phm.Test_Artikel_in_welchen_Artikelbereich_Warengruppe(zdtPositionen.GetString("aArtikelnummer"));
						if (zdt.RowCount > 0) {
							Position_Vertreter_zuordnen(zdt, zdtPositionen.CurrentDataRow, zdrBeleg, PositionTyp.Artikel, zdtPositionen.GetString("aArtikelnummer"), zdtPositionen.GetNullsafeInt("ArtikelID"));
						}
					}
					else if (zdtPositionen.GetInt32("ePositionstyp") == (int)PositionsTyp.Stückliste) {
						zdt = phm.Test_Stückliste_in_welche_Stückliste(zdtPositionen.GetNullsafeInt("ArtikelID"));
						if (zdt.RowCount > 0) {
							Position_Vertreter_zuordnen(zdt, zdtPositionen.CurrentDataRow, zdrBeleg, PositionTyp.Stückliste, zdtPositionen.GetString("aArtikelnummer"), zdtPositionen.GetNullsafeInt("ArtikelID"));
						}
					}

					// Cost center and project are checked whatever the position type, so one
					// position can give article, cost center and project records.
					if (zdtPositionen.GetNullsafeInt("KostenstelleID") != 0) {
						zdt = phm.Test_Kst_in_welchen_KstBereich(zdtPositionen.GetString("kst"), KonditionenTyp.Kostenstelle);
						if (zdt.RowCount > 0) {
							Position_Vertreter_zuordnen(zdt, zdtPositionen.CurrentDataRow, zdrBeleg, PositionTyp.Kostenstelle, zdtPositionen.GetString("kst"), zdtPositionen.GetNullsafeInt("KostenstelleID"));
						}
					}

					if (zdtPositionen.GetNullsafeInt("ProjektID") != 0) {
						zdt = phm.Test_Kst_in_welchen_KstBereich(zdtPositionen.GetString("projekt"), KonditionenTyp.Projekt);
						if (zdt.RowCount > 0) {
							Position_Vertreter_zuordnen(zdt, zdtPositionen.CurrentDataRow, zdrBeleg, PositionTyp.Projekt, zdtPositionen.GetString("projekt"), zdtPositionen.GetNullsafeInt("ProjektID"));
						}
					}
					zdtPositionen.Next();

					// The check follows Next, so records for the position where the dialog was
					// cancelled are already saved.
					if (abbruch) {
						return false;
					}
				}
			}
			catch (ApplicationException e1) {
				throw e1;
			}

			return !abbruch;
		}

		/// <summary>
		/// Writes one record per matching representative at Positionsnummer 0, using the document
		/// totals. Any exception is replaced by a translated message, and the original is lost.
		/// </summary>
		public void Kunde_Vertreter_zuordnen(ZephirDataTable zdtVertreter, ZephirDataRow beleg) {
			try {
				Kunden Kunde = new Kunden(beleg.GetNullsafeInt("GeschaeftspartnerID"));
				anteil = new Anteil[zdtVertreter.RowCount];
				// After a cancelled dialog, anteil is empty and the loop below saves nothing.
				Anteil_festlegen(ref anteil, zdtVertreter, beleg.GetNullsafeInt("Belegnummer"), 0);

				foreach (Anteil a in anteil) {
					Vertreter vertreter = GetVertreter(a.vertreterID);
					VertreterBelege vBeleg = new VertreterBelege(vertreter);

					// Link types other than these four leave Herkunft at its default.
					if (a.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Nachrang) {
						vBeleg.Herkunft = ZuweisungsHerkunft.KonditionenNachrang;
					}
					if (a.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Nicht) {
						vBeleg.Herkunft = ZuweisungsHerkunft.KonditionenNicht;
					}
					if (a.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Und) {
						vBeleg.Herkunft = ZuweisungsHerkunft.KonditionenUnd;
					}
					if (a.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Vorrang) {
						vBeleg.Herkunft = ZuweisungsHerkunft.KonditionenVorrang;
					}

					vBeleg.Belegnummer = beleg.GetNullsafeInt("Belegnummer");
					vBeleg.UrsprBelegID = beleg.GetNullsafeInt("BelegID");
					vBeleg.Positionsnummer = 0;
					// This total has already been reduced by the direct position assignments.
					vBeleg.Umsatz = beleg.GetDecimal("fpGesamtwert");
					vBeleg.Rohgewinn = beleg.GetDecimal("fpRohgewinn");
					vBeleg.PositionTyp = PositionTyp.Kunde;
					vBeleg.Objekt = Kunde.Nummer.ToString();
					vBeleg.FremdID = Kunde.ID;
					vBeleg.VertreterKonditionID = a.VertreterKonditionID;
					vBeleg.Datebuchung = beleg.GetZephirDate("dateAusgang");
					vBeleg.Anteil = a.anteil;
					vBeleg.Save();
					vertreter.Vertreterbelege.Add(vBeleg);
				}
			}
			catch (Exception) {
				throw new ApplicationException(Sprachtools.Translate("Fehler bei der Kundenzuweisung aufgetreten!"));
			}
		}

		// Methode Position_Vertreter_zuordnen für Artikel, Stückliste, Kst, Projekt wird verwendet!
		public void Position_Vertreter_zuordnen(ZephirDataTable zdtVertreter, ZephirDataRow positioneink, ZephirDataRow positionbeleg, PositionTyp positionTyp, string objekt, int objektID) {
			// Shared by the article, bill-of-materials, cost center and project matches;
			// positioneink supplies the position amounts and positionbeleg the document header.
			try {
				//deaktivierte Kondition löschen
				zdtVertreter.First();
				while (!zdtVertreter.EOF) {
					if (!GetVertreter(zdtVertreter.GetInt32("vertreterID")).PositionGültigFürVertreter(positionbeleg.GetZephirDate("dateAusgang"))) {
						zdtVertreter.DeleteRow();
					}
					zdtVertreter.Next();
				}

				anteil = new Anteil[zdtVertreter.RowCount];
				// The position number is used only in the dialog title.
				Anteil_festlegen(ref anteil, zdtVertreter, positionbeleg.GetNullsafeInt("Belegnummer"), positioneink.GetNullsafeInt("Belegposition"));

				foreach (Anteil a in anteil) {
					Vertreter vertreter = GetVertreter(a.vertreterID);
					VertreterBelege vBeleg = new VertreterBelege(vertreter);

					if (a.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Nachrang) {
						vBeleg.Herkunft = ZuweisungsHerkunft.KonditionenNachrang;
					}
					if (a.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Nicht) {
						vBeleg.Herkunft = ZuweisungsHerkunft.KonditionenNicht;
					}
					if (a.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Und) {
						vBeleg.Herkunft = ZuweisungsHerkunft.KonditionenUnd;
					}
					if (a.VerknüpfungsTyp == KonditionenVerknüpfungsTyp.Vorrang) {
						vBeleg.Herkunft = ZuweisungsHerkunft.KonditionenVorrang;
					}

					vBeleg.Belegnummer = positionbeleg.GetNullsafeInt("Belegnummer");
					vBeleg.Positionsnummer = positioneink.GetNullsafeInt("Belegposition");
					vBeleg.UrsprBelegID = positionbeleg.GetNullsafeInt("BelegID");
					vBeleg.Umsatz = positioneink.GetDecimal("fpGesamtpreis");
					vBeleg.Rohgewinn = positioneink.GetDecimal("fpRohertrag");
					vBeleg.PositionTyp = positionTyp;
					vBeleg.Objekt = objekt;
					vBeleg.FremdID = objektID;
					vBeleg.Datebuchung = positionbeleg.GetZephirDate("dateAusgang");
					vBeleg.VertreterKonditionID = a.VertreterKonditionID;
					vBeleg.Anteil = a.anteil;
					vBeleg.Save();
					vertreter.Vertreterbelege.Add(vBeleg);
				}
			}
			catch (Exception) {
				throw new ApplicationException(Sprachtools.Translate("Fehler bei der Artikelzuweisung aufgetreten!"));
			}
		}

		/// <summary>
		/// Fills the array that the caller sized to the row count. The even share is
		/// Math.Round(gesamtProzent / rows) on decimals, which rounds half to even. Examples: 3
		/// reps give 33.33, stored as 33 each; 8 reps give 12.5, stored as 12.
		/// </summary>
		void Anteil_festlegen(ref Anteil[] anteil, ZephirDataTable zdtVertreter, int belegnummer, int posnummer) {
			// With no rows, the array stays length 0 and no dialog is shown.
			if (zdtVertreter.RowCount == 0) {
				return;
			}

			int counter = 0;
			zdtVertreter.First();
			try {
				int berechneterProzent = (int)Math.Round(gesamtProzent / zdtVertreter.RowCount) ;
				while (!zdtVertreter.EOF) {
					Anteil a = new Anteil();
					a.vertreterID = zdtVertreter.GetNullsafeInt("VertreterID");
					a.VertreterKonditionID = zdtVertreter.GetNullsafeInt("VertreterKonditionID");
					a.VerknüpfungsTyp = KonditionenVerknüpfungsTyp.GetByID(zdtVertreter.GetInt32("eVerknuepfung"));

					// In manual mode, a representative with a stored share keeps it; others get
					// the even share.
					if (anteilZuordnung == AnteilZuordnung.ManuellZuordnen && vertreterAnteilZuordnung.ContainsKey(a.vertreterID)) {
						a.anteil = (int)vertreterAnteilZuordnung[a.vertreterID];
					}
					else {
						a.anteil = berechneterProzent;
					}
					anteil[counter] = a;

					counter++;
					zdtVertreter.Next();
				}

				// One representative gets round(gesamtProzent / 1), which is 100 by default,
				// without a dialog.
				if (zdtVertreter.RowCount > 1 && dialogAnzeigen) {
					AnteilZuordnungsDlg bav = new AnteilZuordnungsDlg(anteil, gesamtProzent, "Vertreteranteil Beleg: " + belegnummer + ", Position: " + posnummer);
					bav.JedePositionEinzelnAbfragen = dialogAnzeigen;
					bav.AnteilZuordnung = this.anteilZuordnung;
					if (bav.ShowDialog() == DialogResult.OK) {
						dialogAnzeigen = bav.JedePositionEinzelnAbfragen;
						gesamtProzent = bav.GesamtProzentsatz;
						this.anteilZuordnung = bav.AnteilZuordnung;
						if (this.anteilZuordnung == AnteilZuordnung.ManuellZuordnen) {
							// Stores the array entries as they are after the dialog, so later
							// positions reuse these shares in manual mode.
							foreach (Anteil a in anteil) {
								vertreterAnteilZuordnung[a.vertreterID] = a.anteil;
							}
						}
					}
					else {
						abbruch = true;
						// Replacing the ref array with an empty one makes the caller's save loop
						// do nothing.
						anteil = new Anteil[0];
					}
				}
			}
			catch (Exception e1) {
				throw new ApplicationException(Sprachtools.Translate("Fehler bei der Anteilfestlegung aufgetreten: {0}", e1.Message));
			}
		}

		/// <summary>
		/// New Vertreter objects are built with User.Current, not the user passed to the
		/// constructor.
		/// </summary>
		Vertreter GetVertreter(int vertreterID) {
			if (vertreterObjektCache.ContainsKey(vertreterID)) {
				return vertreterObjektCache[vertreterID] as Vertreter;
			}
			else {
				Vertreter vertreter = new Vertreter(Benutzerverwaltung.User.Current, vertreterID);
				vertreterObjektCache[vertreterID] = vertreter;
				return vertreter;
			}
		}

		public void Direktbelege_zuordnen(ref ZephirDataTable zdtArtikelPos, ref ZephirDataRow zdrBeleg) {
			try {
				// The vertreter_zugeordnet result is not read after each call.
				while (!zdtArtikelPos.EOF) {
					bool vertreter_zugeordnet = false;
					DirektPositionen_Vertreter_zuordnen((PositionsTyp)zdtArtikelPos.GetInt32("ePositionstyp"), ref vertreter_zugeordnet, ref zdtArtikelPos, ref zdrBeleg);
					zdtArtikelPos.Next();
				}

			}
			catch (Exception) {
				throw new ApplicationException(Sprachtools.Translate("Fehler bei der Direktzuweisung aufgetreten!"));
			}
		}

		/// <summary>
		/// Creates direct records for one position from its VertreterID1/VertreterID2 columns. The
		/// share split is 100 - ProzentFuerVertreter2 and ProzentFuerVertreter2.
		/// </summary>
		public void DirektPositionen_Vertreter_zuordnen(PositionsTyp art, ref bool vertreter_zugeordnet, ref ZephirDataTable zdtArtikelPos, ref ZephirDataRow zdrBeleg) {
			try {
				// Direktprovison für Artikel und Textartikel vorhanden
				ZephirDataTable zdtVertreterKondition;

				// VertreterID2 counts only when VertreterID1 is set; if VertreterID1 is null,
				// there are no direct representatives.
				short vertreteranzahl = 0;
				if (!zdtArtikelPos.IsDBNull("VertreterID1")) {
					if (!zdtArtikelPos.IsDBNull("VertreterID2")) {
						vertreteranzahl = 2;
					}
					else {
						vertreteranzahl = 1;
					}
				}

				List<int> vertreterIDs = new List<int>();

				int vertreterID1 = 0, vertreterID2 = 0;
				switch (vertreteranzahl) {
					case 0:
						vertreter_zugeordnet = false;
						break;
					case 1:
						vertreterID1 = zdtArtikelPos.GetNullsafeInt("VertreterID1");
						vertreterIDs.Add(vertreterID1);
						vertreter_zugeordnet = true;
						break;
					case 2:
						vertreterID1 = zdtArtikelPos.GetNullsafeInt("VertreterID1");
						vertreterID2 = zdtArtikelPos.GetNullsafeInt("VertreterID2");
						vertreterIDs.Add(vertreterID1);
						vertreterIDs.Add(vertreterID2);
						vertreter_zugeordnet = true;
						break;
				}

				int vertreterDurchlauf = 0;

				decimal entferneterRohgewinn = 0, entfernterUmsatz = 0;
				foreach (int vertreterID in vertreterIDs) {
					// A description-text position is turned into an article, and the change is
					// written back to the row, so the later pass in Belege_zuordnen also treats it
					// as an article. Other types except bill of materials are skipped.
					if (art == PositionsTyp.Beschreibungstext) {
						art = PositionsTyp.Artikel;
						zdtArtikelPos["ePositionsTyp"] = (int)art;
					}
					else if (art != PositionsTyp.Artikel && art != PositionsTyp.Stückliste) {
						continue;
					}

					Vertreter vertreter = GetVertreter(vertreterID);
					
					// A skipped representative does not advance vertreterDurchlauf. For example,
					// if rep 1 is invalid, rep 2 takes the first slot's share, 100 -
					// ProzentFuerVertreter2.
					if (!vertreter.PositionGültigFürVertreter(zdrBeleg.GetZephirDate("dateAusgang"))) {
						continue;
					}

					VertreterBelege vertBeleg = new VertreterBelege(vertreter);

					vertBeleg.Belegnummer = zdrBeleg.GetNullsafeInt("Belegnummer");
					// Direct records store Belegposition + 1, whereas condition-based records
					// store Belegposition unchanged.
					vertBeleg.Positionsnummer = zdtArtikelPos.GetNullsafeInt("Belegposition") + 1;
					vertBeleg.UrsprBelegID = zdrBeleg.GetNullsafeInt("BelegID");
					vertBeleg.Umsatz = zdtArtikelPos.GetDecimal("fpGesamtpreis");
					vertBeleg.Rohgewinn = zdtArtikelPos.GetDecimal("fpRohertrag");


					switch (art) {
						case (PositionsTyp.Artikel):
							vertBeleg.PositionTyp = PositionTyp.Artikel;
							// ArtikelID 0 marks a free-text article; its description becomes the
							// object and no condition is linked.
							if (zdtArtikelPos.GetNullsafeInt("ArtikelID") == 0) {
								vertBeleg.Objekt = zdtArtikelPos.GetString("aBez1");
								vertBeleg.VertreterKonditionID = 0;
							}
							else {
								vertBeleg.Objekt = zdtArtikelPos.GetString("aArtikelnummer");

								/*	Wichtig: es müssen immer zwei Objektprovisionen überprüft werden! 
								 *  1) ArtikelID = ObjektvonID 
								 *  2) ArtikelID >= aObjektVon && ArtikelID <= aObjektBis */

								zdtVertreterKondition = new ZephirDataTable(dbConn, "select vertreterKonditionID, ObjektvonID, aObjektVon, aObjektBis, eVerknuepfung from Vertreterkonditionen where vertreterID = " + vertreterID + " and (eArt = " + KonditionenTyp.Artikel.ID + " or  eArt = " + KonditionenTyp.Warengruppe.ID + ")");
								// && binds tighter than ||, so a condition is kept if its
								// ObjektvonID is nonzero and matches the article's product group,
								// or if the article number lies in aObjektVon..aObjektBis; the
								// cursor advances only on keep.
								while (!zdtVertreterKondition.EOF) {
									if (zdtVertreterKondition.GetNullsafeInt("ObjektvonID") != 0 && phm.Artikel_in_Warengruppe(zdtVertreterKondition.GetInt32("ObjektvonID"), zdtArtikelPos.GetString("aArtikelnummer")) || phm.Artikel_in_Artikelbereich(zdtVertreterKondition.GetString("aObjektVon"), zdtVertreterKondition.GetString("aObjektBis"), zdtArtikelPos.GetString("aArtikelnummer"))) { 
										zdtVertreterKondition.Next();
									}
									else {
										zdtVertreterKondition.CurrentDataRow.Delete();
									}
								}

								// The first remaining condition is linked; with none left, the
								// link is 0.
								if (zdtVertreterKondition.RowCount > 0) {
									zdtVertreterKondition.First();
									vertBeleg.VertreterKonditionID = zdtVertreterKondition.GetNullsafeInt("VertreterKonditionID");
								}
								else {
									vertBeleg.VertreterKonditionID = 0;
								}
							}
							vertBeleg.FremdID = zdtArtikelPos.GetNullsafeInt("ArtikelID");
							break;
						case PositionsTyp.Stückliste:
							vertBeleg.PositionTyp = PositionTyp.Stückliste;
							vertBeleg.Objekt = zdtArtikelPos.GetString("aArtikelnummer");
							vertBeleg.FremdID = zdtArtikelPos.GetNullsafeInt("ArtikelID");

							zdtVertreterKondition = new ZephirDataTable(dbConn, "select vertreterKonditionID, ObjektvonID, aObjektVon, aObjektBis, eVerknuepfung from Vertreterkonditionen where vertreterID = " + vertreterID + " and eArt = " + KonditionenTyp.Stückliste.ID);
							while (!zdtVertreterKondition.EOF) {
								// Artikel > 0
								// FremdID = Artikel.ArtikelID
								// FremdID != 0
								if (zdtVertreterKondition.GetNullsafeInt("ObjektvonID") != 0 && zdtArtikelPos.GetNullsafeInt("ArtikelID") != 0 && zdtArtikelPos.GetNullsafeInt("ArtikelID") == zdtVertreterKondition.GetNullsafeInt("ObjektvonID")) {
									zdtVertreterKondition.Next();
								}
								else {
									zdtVertreterKondition.CurrentDataRow.Delete();
								}
							}

							if (zdtVertreterKondition.RowCount > 0) {
								zdtVertreterKondition.First();
								vertBeleg.VertreterKonditionID = zdtVertreterKondition.GetNullsafeInt("VertreterKonditionID");
							}
							else {
								vertBeleg.VertreterKonditionID = 0;
							}
							break;
						default:
							vertBeleg.Delete();
							continue;
					}

					vertBeleg.Datebuchung = zdrBeleg.GetZephirDate("dateAusgang");
					vertBeleg.Herkunft = ZuweisungsHerkunft.Direkt;

					// Example: with ProzentFuerVertreter2 = 30, the first record gets 70 and the
					// second 30; a single representative with 0 gets 100.
					if (vertreterDurchlauf == 0) {
						vertBeleg.Anteil = 100 - zdtArtikelPos.GetSByte("ProzentFuerVertreter2");
					}
					if (vertreterDurchlauf == 1) {
						vertBeleg.Anteil = zdtArtikelPos.GetSByte("ProzentFuerVertreter2");
					}

					vertBeleg.Save();
					vertreter.Vertreterbelege.Add(vertBeleg);

					vertreterDurchlauf++;

					// Every record of this position carries the same position amounts, so
					// assigning (not adding) subtracts the position once below.
					entfernterUmsatz = vertBeleg.Umsatz;
					entferneterRohgewinn = vertBeleg.Rohgewinn;
				}

				// If no record was saved, both values are 0 and the document totals stay
				// unchanged.
				zdrBeleg["fpGesamtwert"] = zdrBeleg.GetDecimal("fpGesamtwert") - entfernterUmsatz;
				zdrBeleg["fpRohgewinn"] = zdrBeleg.GetDecimal("fpRohgewinn") - entferneterRohgewinn;
			}
			catch (Exception) {
				throw new ApplicationException(Sprachtools.Translate("Fehler bei der Direktzuweisung aufgetreten!"));
			}
		}

	}
}
