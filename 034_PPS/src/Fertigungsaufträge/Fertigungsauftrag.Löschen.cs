/*
 * Deletes a production order together with its sub-orders, dispositions, scheduled work steps,
 * main position and language texts, and can first correct stock for material that was already
 * withdrawn and record those changes in the history log. Delete is the central path: it captures
 * text and technology IDs while the objects still exist, checks that every sub-order may be
 * deleted, decides on stock care (asking the user at most once per tree), recurses into
 * sub-orders, and then deletes inside a database transaction that is rolled back and rethrown as
 * ApplicationException on failure. The remaining members remove document assignments and document
 * files, delete sub-orders while collecting messages in the shared message and history fields,
 * start or clear material disposition with user prompts, save print flags, and read positions from
 * the main position tree. Every position getter returns a new empty list when there is no main
 * position.
 */
#region Using-Direktiven
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;
using PPS.Konstanten;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Grobterminierung;
using PPS.Planung.Technologien.Logging;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using CallaTia;
#endregion

namespace PPS.Fertigungsaufträge {
	public partial class Fertigungsauftrag : ILockableDatensatz, ICustomizedRecord, IFertigungsauftrag {
        /// <summary>
        /// Unteraufträgelöschen also deletes sub-orders, Lagerpflege selects stock correction (case
        /// 1) or plain deletion (case 2), PflegeWahl holds three user choices, PhiIndex passes a
        /// choice index chosen by a parent order and TechSchonGefunden tells whether a parent
        /// already found withdrawn material and asked the user. Returns false when deletion is
        /// refused or cancelled and true after commit.
        /// </summary>
        public bool Delete(bool Unteraufträgelöschen, bool Lagerpflege, bool[] PflegeWahl, int PhiIndex, bool TechSchonGefunden)
        {
            // These IDs are read before deletion because the technology and long-text fields are
            // nulled at the end, and the IDs are still needed for the sprachtext deletes; each
            // stays 0 when its object is absent.
            int iLangTextIDAlt = 0;
            int iLangTextIDTechAlt = 0;
            int iKurzTextIDTechAlt = 0;
            int iTechID = 0;
            if (LangText != null)
                iLangTextIDAlt = LangText.ID;
            if (Technologie != null)
            {
                iTechID = Technologie.ID;
                if (Technologie.KurzBeschreibung != null)
                    iKurzTextIDTechAlt = Technologie.KurzBeschreibung.ID;
                if (Technologie.LangBeschreibung != null)
                    iLangTextIDTechAlt = Technologie.LangBeschreibung.ID;
            }

            // Every sub-order must pass CanDelete before anything changes; the first one that
            // fails shows a notification and the method returns false with nothing deleted.
            if (Unteraufträgelöschen)
            {
                foreach (Fertigungsauftrag Ufa in UnterAufträge)
                {
                    if (!Ufa.CanDelete())
                    {
                        FenvitoEvents.Notification(Sprachtools.Translate("Es ist mindestens ein Unterauftrag eingesteuert. Der Hauptfertigungsauftrag kann daher nicht gelöscht werden!"));
                        return false;
                    }
                }
            }   
            // After the assignment PflegeWahlA refers to the caller's array, so the caller's
            // choices are the starting point for this order and are handed on to sub-orders.
            bool[] PflegeWahlA = new bool[3];
            PflegeWahlA = PflegeWahl;

            bool Hatmaterial = false;

            // Lagerpflege true maps to case 1 and false to case 2; the default branch cannot be
            // reached by this expression.
            switch ((Lagerpflege) ? 1 : 2)
            {
                case 1:
                    // TechGefunden becomes true when some material position has a nonzero actual
                    // quantity, meaning stock was already withdrawn; the search is skipped when a
                    // parent has already found such material.
                    bool TechGefunden = TechSchonGefunden;
                    if (!TechSchonGefunden)
                    {
                        foreach (FertigungsauftragPosition faPos in GetAllePositionen())
                        {
                            if (faPos.IstMenge.Wert != 0 && faPos.Typ == FAPositionsTyp.Material)
                            {
                                TechGefunden = true;
                                break;
                            }
                        }
                    }

                    // With nothing withdrawn, each sub-order is deleted with stock care on,
                    // PhiIndex 0 and TechSchonGefunden false, so each runs its own search; this
                    // order then continues to the stock-correction section below.
                    if (Unteraufträgelöschen && !TechGefunden)
                    {
                        foreach (Fertigungsauftrag Ufa in UnterAufträge)
                        {
                            Ufa.Delete(true, !TechGefunden , PflegeWahlA, 0, false);
                        }
                        ResetUnteraufträge();
                    }
                    else
                    {
                        //Komponenten Prüfen für Dialogfrage in den Unteraufträgen
                        ArrayList Komponenten = new ArrayList();
                        Komponenten.Add(FAPositionsTyp.Arbeitsgang);
                        Komponenten.Add(FAPositionsTyp.Technologie);
                        Komponenten = GetAllePositionen(Komponenten);

                        // The dialog appears only when this order itself found withdrawn material
                        // and no ancestor has asked yet; with an empty position list there is no
                        // dialog and the choices stay as passed in.
                        if (!TechSchonGefunden & TechGefunden)
                        {
                            foreach (FertigungsauftragPosition Fap in Komponenten)
                            {
                                PflegeWahlA = AskLagerpflegeWahl(PflegeWahlA, Fap);

                                // All three choices false counts as a cancel: the method returns
                                // false before any sub-order or row is deleted.
                                int Kanncnter = 0;
                                for (int i = 0; i < 3; i++)
                                {
                                    if (PflegeWahlA[i] == false)
                                        Kanncnter++;
                                }
                                if (Kanncnter == 3)
                                    return false;

                                TechSchonGefunden = true;
                                break;
                            }
                        }

                        // PflegeIndex is the inherited PhiIndex when nonzero, otherwise the index
                        // of the first true choice, and stays 0 when none is true; for example
                        // choices {false, false, true} with PhiIndex 0 give index 2.
                        int PflegeIndex = 0;
                        if (PhiIndex != 0)
                        {
                            PflegeIndex = PhiIndex;
                        }
                        else
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                if (PflegeWahlA[i] == true)
                                {
                                    PflegeIndex = i;
                                    break;
                                }
                            }
                        }

                        // The if governs only the foreach, so ResetUnteraufträge below runs in
                        // either case.
                        if (Unteraufträgelöschen)
                        foreach (Fertigungsauftrag Ufa in UnterAufträge)
                        {
                            // Sub-orders get PflegeWahlA[PflegeIndex] as their stock-care flag,
                            // except that index 2 uses PflegeWahlA[0]; with {false, true, false}
                            // and index 1 they get true, with {false, false, true} and index 2
                            // they get false and take the plain path. Passing PflegeIndex and
                            // TechSchonGefunden keeps them from asking again.
                            Ufa.Delete(true, ((PflegeIndex == 2) ? PflegeWahlA[0] : PflegeWahlA[PflegeIndex]), PflegeWahlA, PflegeIndex, TechSchonGefunden);
                        }
                        ResetUnteraufträge();

                        // Index 2 skips stock correction for this order and jumps to the plain
                        // deletion; Hatmaterial tells case 2 that the sub-orders were already
                        // handled here.
                        if (PflegeIndex == 2)
                        {
                            Hatmaterial = true;
                            goto case 2;
                        }
						
                    }

                    // Used as a flag: it is raised once, when the header text is first written.
                    int Lageränderungen = 0;

                    //Lagerpflege durchführen

                    Materialentnahmeschein MES = MaterialEntnahmeSchein;
                    // Stock correction and history logging happen only when the order has a
                    // material withdrawal slip; without one the code goes straight to the
                    // transaction.
                    if (MES != null)
                    {
                        StringBuilder Kopf = new StringBuilder();
                        // One slot per slip position; slots for skipped positions stay null and
                        // are filtered out when the log is written.
                        StringBuilder[] Details = new StringBuilder[MaterialEntnahmeSchein.Positionen.Count];
                        int l = 0;
                        
                        foreach (EntnahmeEinlagerungZuo Entnahme in MES.Positionen)
                        {
                            FertigungsauftragPosition Fap = Entnahme.Auftragsposition;
                            LagerPlatz LP = Entnahme.Lagerplatz;
                            WaWi.Artikel.Artikelstamm.Artikel Art = (Fap != null) ? Fap.WaWiArtikel : null;
                            // Entries missing the order position, its type or its article are
                            // skipped.
                            if (Fap != null && Fap.Typ != null && Art != null)
                            {
                                if (LP == null)
                                {
                                    // A missing storage location falls back to the standard
                                    // warehouse of the storage configuration.
                                    LP = LagerEinrichtung.GetEinrichtung().Standardlager;
                                }
                                // Only technology positions and material positions with
                                // KomponentenID greater than 1 are corrected.
                                if (Fap.Typ == FAPositionsTyp.Technologie || (Fap.Typ == FAPositionsTyp.Material && Fap.KomponentenID > 1))
                                {
                                    if (Fap.ID > 0 && LP.ID > 0 && Art.VariantenID > 0)
                                    {
                                        // The three-argument overload decides whether a correction
                                        // applies and the five-argument overload returns its text
                                        // line; a null line ends the method with false before the
                                        // deletion transaction begins.
                                        if (KorrigiertLagerPflege(Fap.ID, LP.ID, Art.VariantenID))
                                        {
                                            StringBuilder Lagerzeile = KorrigiertLagerPflege(Fap.ID, LP.ID, Art.VariantenID, true, this.AuftragNummer.ToString());
                                            if (Lagerzeile != null)
                                            {
                                                if (Lageränderungen == 0)
                                                {
                                                    Kopf.Append(Sprachtools.Translate("Lagerbestand wurde geändert: ") +
                                                        Sprachtools.Translate("Auftragsnummer: ") + this.VolleNummer + ":");
                                                    Lageränderungen++;
                                                }
                                                StringBuilder Detail = new StringBuilder();
                                                Detail.Append(Sprachtools.Translate("Artikel: ") + Fap.KomponentenNummer + " - ");
                                                Detail.Append(Fap.Bezeichnung + ": " + Lagerzeile.ToString());
                                                Details[l] = Detail;
                                                l++;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The deletion entry is always logged here; the header and the non-empty
                        // detail lines follow only when at least one stock change was recorded.
                        StringBuilder LogString = new StringBuilder();
                        LogString.Append(FertigungsauftragKonstanten.PROPERTYNAME_FERTIGUNGELÖSCHT +
                            Sprachtools.Translate(" Auftragsnummer") + ": " + this.VolleNummer + " ");

                        LogString.Append(Environment.NewLine);
                        Planung.Technologien.Logging.History.SaveLogInfo(LogString.ToString(), this, HistoryTables.Fertigungsauftrag);

                        if (Lageränderungen > 0)
                        {
                            Planung.Technologien.Logging.History.SaveLogInfo(Kopf.ToString(), this, HistoryTables.Fertigungsauftrag);
                            for (int n = 0; n < Details.Length; n++)
                            {
                                if (Details[n] != null && Details[n].Length >= 1)
                                {
                                    Planung.Technologien.Logging.History.SaveLogInfo(Details[n].ToString(), this, HistoryTables.Fertigungsauftrag);
                                }
                            }
                        }
                    }

                    // Steps run in this order inside one transaction: dispositions, status change
                    // from Eingesteuert to Ausgesteuert, the reset call on the main position while
                    // it still exists, scheduled work steps, the order row, the main position, the
                    // order's long text and finally the technology texts. Any exception rolls
                    // everything back and is rethrown as a translated ApplicationException.
                    try
                    {
                        dbConn.BeginTransaction();
                        PPS.Fertigungsaufträge.Disposition.Programmgesteuert.DispoLöschen.Löschen(this, true, false);
                        if (Status == FertigungsauftragStatus.Eingesteuert)
                        {
                            FAStatiChanger.Eingesteuert2Ausgesteuert(this, true);
                        }

                        if (HauptPosition != null)
                        {
                            FAStatiChanger.artikelInProduktionRücksetzen(this);
                        }
                        TerminierterArbeitsgang.DeleteTerminierteAGbyAuftrag(this.auftragID);
                        dbConn.DeleteRow("Fertigungsauftrag", "AuftragID = " + this.auftragID);

                        if (HauptPosition != null)
                        {
                            HauptPosition.DeleteFromDB();
                        }
                        dbConn.nonquery("DELETE FROM sprachtext WHERE texteID = " + iLangTextIDAlt);
                        // The count comes back as text and is parsed; zero means no technology row
                        // with that ID remains, so its short and long texts are deleted as well.
                        if (int.Parse(dbConn.gettext("SELECT COUNT(TechnologieID) FROM technologie WHERE TechnologieID = " + iTechID)) == 0)
                        {
                            dbConn.nonquery("DELETE FROM sprachtext WHERE texteID = " + iLangTextIDTechAlt + " OR texteID = " + iKurzTextIDTechAlt);
                        }
                        // Clearing the fields stops the in-memory object from pointing at the
                        // technology and text that were just deleted.
                        technologie = null;
                        langText = null;
                        dbConn.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        dbConn.Rollback();
                        throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen des Auftrages: {0}",
                                                                                ex.Message));
                    }

                // Plain deletion without stock correction, reached directly when Lagerpflege is
                // false or by the jump from case 1; sub-orders are deleted with the parameterless
                // Delete inside this transaction unless case 1 already did it.
                case 2:
                    try
                    {
                        dbConn.BeginTransaction();
                        if (Unteraufträgelöschen && !Hatmaterial)
                        {
                            foreach (Fertigungsauftrag Ufa in UnterAufträge)
                            {
                                Ufa.Delete();
                            }
                            ResetUnteraufträge();
                        }
                        PPS.Fertigungsaufträge.Disposition.Programmgesteuert.DispoLöschen.Löschen(this, true, false);
                        if (Status == FertigungsauftragStatus.Eingesteuert)
                        {
                            FAStatiChanger.Eingesteuert2Ausgesteuert(this, true);
                        }

                        if (HauptPosition != null)
                        {
                            FAStatiChanger.artikelInProduktionRücksetzen(this);
                        }
                        TerminierterArbeitsgang.DeleteTerminierteAGbyAuftrag(this.auftragID);
                        dbConn.DeleteRow("Fertigungsauftrag", "AuftragID = " + this.auftragID);
                        
                        if (HauptPosition != null)
                        {
                            HauptPosition.DeleteFromDB();
                        }
                        dbConn.nonquery("DELETE FROM sprachtext WHERE texteID = " + iLangTextIDAlt);
                        if (int.Parse(dbConn.gettext("SELECT COUNT(TechnologieID) FROM technologie WHERE TechnologieID = " + iTechID)) == 0)
                        {
                            dbConn.nonquery("DELETE FROM sprachtext WHERE texteID = " + iLangTextIDTechAlt + " OR texteID = " + iKurzTextIDTechAlt);
                        }
                        technologie = null;
                        langText = null;
                        dbConn.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        dbConn.Rollback();
                        throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen des Auftrages: {0}",
                                                                                ex.Message));
                    }

                default:
                    return false;
			}
        }

        /// <summary>
        /// Deletes the assignment row and removes it from the collection; when the last assignment
        /// is gone the order becomes a stock order (Lagerauftrag) and is saved with SaveNoPos.
        /// </summary>
        public void DeleteBelegZuordnung(BelegZuordnung Belz)
        {
            dbConn.nonquery("Delete from FeAuftragBelegzuordnung where ZuordnungID =" + Belz.ZuordnungID);
            this.BelegZuordnungCollection.Remove(Belz);
            if (this.BelegZuordnungCollection.Count == 0)
            {
                this.Art = FertigungsauftragArt.Lagerauftrag;
                this.SaveNoPos();
            }
        }
        
        /// <summary>
        /// Removes the document rows whose dokumentenid equals this order's ID and then deletes the
        /// files directly inside the folder named after the ID below the configured production
        /// document path.
        /// </summary>
        public void DeleteDoks()
        {
            dbConn.DeleteMultipleRows("fertigungsdokumente", "dokumentenid = " + this.ID);
            // nun noch unter dateisystem löschen
            String sDocPfad = new DocPfad(User.Current).PPS_Fertigung;
            if (sDocPfad != null)
            {
                // A backslash is appended when missing so the ID folder name can be concatenated
                // directly.
                if (sDocPfad.Substring(sDocPfad.Length-1, 1) != "\\")
                    sDocPfad += "\\";

                string[] dateien = new string[0];
                if (System.IO.Directory.Exists(sDocPfad + this.ID.ToString()))
                {
                    if ((dateien = System.IO.Directory.GetFiles(sDocPfad + this.ID.ToString())) != null)
                    {
                        for (int i = 0; i < dateien.Length; i++)
                        {
                            if (dateien[i] != null)
                                System.IO.File.Delete(dateien[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a full deletion including sub-orders with all three choices false, no inherited
        /// index and no earlier find, so this order does its own material search and dialog; the
        /// result mirrors Delete.
        /// </summary>
        public bool DeleteUndLagerPflege(bool Lagerpflege)
		{
            bool[] PflegeWahl = new bool[3];
			if (this.Delete(true, Lagerpflege, PflegeWahl, 0, false))
			{
				return true;
			}
			return false;
		}
        
		/// <summary>
		/// Rekursives Löschen der Unteraufträge
		/// </summary>
		/// <param name="Unterauftrag"></param>
		private void DeleteUnteraufträge(Fertigungsauftrag Unterauftrag)
		{
			// Depth-first: each child's own sub-orders are handled before the child. A child in
			// status Eingesteuert is kept, reported in message, and the parent passed in is cut
			// from its root; any other child is deleted with Delete(false) and recorded in
			// history.
			foreach (Fertigungsauftrag fa in Unterauftrag.UnterAufträge)
			{
				DeleteUnteraufträge(fa);
				if (fa.Status == FertigungsauftragStatus.Eingesteuert)
				{
					message.Append("Unterauftrag \"" + fa.VolleNummer + "\" konnte wegen Status \"" + fa.Status.ToString() + "\" nicht gelöscht werden.\r\n");
					Unterauftrag.CutFromRoot();
				}
				else
				{
					fa.Delete(false);
					history.Add("Unterauftrag \"" + fa.VolleNummer + "\" gelöscht.");
				}
			}
		}

		/// <summary>
		/// Löscht alle Unteraufträge von Unterauftrag und legt in der History ab
		/// </summary>
		/// <param name="Unterauftrag"></param>
		/// <param name="Fap"></param>
		private void DeleteUnteraufträge(Fertigungsauftrag Unterauftrag, FertigungsauftragPosition Fap)
		{
			// Writes a heading to history, handles each child and its descendants through the
			// one-argument overload, then treats the sub-order itself the same way.
			history.Add("Folgende Unteraufträge für die Position \"" + Fap.ToString() + "\" wurden gelöscht:");
			foreach (Fertigungsauftrag fa in Unterauftrag.UnterAufträge)
			{
				this.DeleteUnteraufträge(fa);
				if (fa.Status == FertigungsauftragStatus.Eingesteuert)
				{
					message.Append("Unterauftrag \"" + fa.VolleNummer + "\" konnte wegen Status \"" + fa.Status.ToString() + "\" nicht gelöscht werden.\r\n");
				}
				else
				{
					fa.Delete(false);
					history.Add("Unterauftrag \"" + fa.VolleNummer + "\" gelöscht.");
				}
			}
			if (Unterauftrag.Status == FertigungsauftragStatus.Eingesteuert)
			{
				message.Append("Unterauftrag \"" + Unterauftrag.VolleNummer + "\" konnte wegen Status \"" + Unterauftrag.Status.ToString() + "\" nicht gelöscht werden. Er wurde aber von der Liste entfernt.");
				Unterauftrag.CutFromRoot();
			}
			else
			{
				Unterauftrag.Delete(false);
				this.history.Add("Unterauftrag \"" + Unterauftrag.VolleNummer + "\" gelöscht");
			}
			// More than one entry means something beyond the heading was recorded; only then is
			// each entry saved to the order's history log, prefixed with the order number.
			if (history.Count > 1)
			{
				foreach (string huh in history)
				{
					Planung.Technologien.Logging.History.SaveLogInfo(this.VolleNummer + ": " + huh, this, PPS.Planung.Technologien.Logging.HistoryTables.Fertigungsauftrag);
				}
			}
			// Clearing history afterwards keeps entries from the next call from mixing with this
			// one, since the list is shared.
			this.ResetUnteraufträge();
			history.Clear();
		}

		/// <summary>
		/// Löscht Unterauftrag UnterAuftrag
		/// </summary>
		/// <param name="UnterAuftrag">Unterfertigungsauftrag</param>
		/// <returns>retunr true wenn der UnterAuftrag gelöscht werden konnte</returns>
		public bool DeleteUnterauftrag(Fertigungsauftrag UnterAuftrag)
		{
			// Sub-orders are matched by ID, not by reference; the match is removed from the field
			// list and deleted, and the loop is left right after the removal. ResetUnteraufträge
			// runs only when no match is found.
			foreach (Fertigungsauftrag fa in this.UnterAufträge)
			{
				if (fa.ID == UnterAuftrag.ID)
				{
					unterAufträge.Remove(fa);  
					fa.Delete();
					return true;
				}
			}
			this.ResetUnteraufträge();
			return false;
		}

		/// <summary>
		/// Clears the disposition of this order and its sub-orders, then resets the cached
		/// sub-order list so it is read again.
		/// </summary>
		public void DispoLöschen()
		{
			this.AufträgeDispoLöschen();
			this.ResetUnteraufträge();
		}

        /// <summary>
        /// Allowed only in status Disponiert or Ausgesteuert; the confirmation about releasing
        /// reservations is shown only for Disponiert, while Ausgesteuert clears without asking.
        /// </summary>
        public void DispoLöschenMitAbfrage()
        {
            if (this.Status != FertigungsauftragStatus.Disponiert && this.Status != FertigungsauftragStatus.Ausgesteuert)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Der Auftrag muss den Status 'disponiert' oder 'ausgesteuert' besitzen damit die Disposition gelöscht werden kann!"));
                return;
            }
            if (this.Status != FertigungsauftragStatus.Ausgesteuert && MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Sämtliche Reservierungen von Materialien und Baugruppen werden aufgehoben. Möchten Sie fortfahren?"),
                Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                return;
            }    
            this.DispoLöschen();
        }

		/// <summary>
		/// Returns true only when a disposition ran or the dialog closed without Cancel.
		/// Termingründe starts true and turns false once the licensed, non-simulated check passes,
		/// and it is handed to both the automatic and the dialog-based disposition.
		/// </summary>
		public bool Disponieren(bool AutoDispo)
		{
			bool Termingründe = true;
            // The sub-order list is reset first so the checks and disposition see current
            // sub-orders.
            this.ResetUnteraufträge();
			//Vorab prüfen ob eine Disposition sinnvoll ist.
			if (this.Disponiert & AutoDispo)
			{
                FenvitoEvents.Notification(Sprachtools.Translate("Der aktuelle Auftrag wurde schon disponiert bzw. enthält keine Materialpositionen, die disponiert werden müssen."));
				return false;
			}

			/*************************************************************
			 * 
			 *  Disposition Programmgesteuert nur  mit PPS-Lizenz zulässig **/
			if(!this.Simuliert)
				if(CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.PPS)>0)
				{
					// The question is asked only when neither FIFO start date nor rough scheduling
					// is configured and the order is neither Disponiert nor Terminiert; answering
					// No aborts, every other path sets Termingründe to false.
					if(!PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().FifoStartDate &&
					!PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().GrobTerminierung &&
					this.Status != FertigungsauftragStatus.Disponiert && this.Status != FertigungsauftragStatus.Terminiert &&
					MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate(
						"Der Auftrag wurde noch nicht terminiert dadurch stehen der Disposition keine Werte bereit.\n" +
						"Soll trotzdem disponiert werden?"),
						Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
					{
						return false;
					}
					Termingründe = false;
				}

			//manuelle Planung auf alle Materialien
			if (!AutoDispo && PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().AutomatischAuslagernBeiBDE)
			{
				//Vorab prüfen ob eine Disposition sinnvoll ist.
				if (this.Status != FertigungsauftragStatus.Terminiert & 
					this.Status != FertigungsauftragStatus.Erstellt &
					this.Status != FertigungsauftragStatus.Ausgesteuert)
				{
					MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate(
						"Im Menü PPS-Einrichtung wurde die automatische Material- bzw. Baugruppenentnahme eingeschaltet.\r\n" +
						"Somit kann keine manuelle Materialdisposition durchgeführt werden."),
						Sprachtools.Translate("Automatische Disposition"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				else
				{
					//Meldung
					if (DialogResult.Yes != MessageBox.Show(FenvitoBaseForm4.MainWindow, 
						Sprachtools.Translate("Im Menü PPS-Einrichtung wurde die automatische Material- bzw. Baugruppenentnahme eingeschaltet.\r\n" +
						"Somit kann keine manuelle Materialdisposition durchgeführt werden.") +
						Sprachtools.Translate("Soll eine automatische Disposition durchgeführt werden?"),
						Sprachtools.Translate("Automatische Disposition"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
					{
						return false;
					}
					else
					{
						return this.AutoDispo(Termingründe);
					}
				}
			}
			if (AutoDispo)
			{
				return this.AutoDispo(Termingründe);
			}

			//manuelle Planung auf Baugruppenmaterialien und automatische Disposition
			try
			{
				// The dialog form performs the manual disposition; Cancel returns false, and any
				// exception is shown to the user and also returns false.
				using (PPS.Fertigungsaufträge.Disposition.Programmgesteuert.DispoControlFormular DCF =
					new PPS.Fertigungsaufträge.Disposition.Programmgesteuert.DispoControlFormular(Termingründe, this))
				{
					if (DCF.ShowDialog(FenvitoBaseForm4.MainWindow) == DialogResult.Cancel)
						return false;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("{0} Die Diposition wird abgebrochen!",
					ex.Message ), Sprachtools.Translate("Abbruch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Durchgeführt Dispositionen werden für das aktelle Fertigungsauftrag diponiert.
		/// </summary>
		public void DispositionNachholen()
		{
			// Only orders not yet disposed and in status Eingesteuert, Ausgesteuert or
			// Abgeschlossen are processed; a missing desired start date is set to the database's
			// current time before the automatic disposition without messages runs.
			if (!this.Disponiert)
			{
				if (this.Status == FertigungsauftragStatus.Eingesteuert ||
					this.Status == FertigungsauftragStatus.Ausgesteuert ||
					this.Status == FertigungsauftragStatus.Abgeschlossen)
				{
					if (this.dateWunschStart == null)
					{
						this.dateWunschStart = new FenvitoDate(dbConn.GetDateTime());
					}
					this.AutoDisponierenOhneMeldung();
				}
			}
		}
		#region Drucken

		#region Drucken Status

		/// <summary>
		/// Writes all five printed flags of this order in a single update; any failure is rethrown
		/// as a translated ApplicationException.
		/// </summary>
		internal void DruckstatusSichern()
		{
			try
			{
				Parameter[] para = new Parameter[]{
															  new Parameter("bMaterialschein",this.MaterialGedruckt),
							  new Parameter("bLohnschein",this.LohnscheinGedruckt),
							  new Parameter("bKooperation",this.KooperationGedruckt),
							  new Parameter("bDurchlauf",this.DurchlaufGedruckt),
							  new Parameter("bPackanweisung",this.PackanweisungGedruckt)};
				dbConn.UpdateValues("Fertigungsauftrag", "AuftragID="+this.ID, para);
			}
			catch (Exception ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Sichern des Druckstatus:\n{0}",ex.Message));
			}
		}

		#endregion

		#endregion

		/// <summary>
		/// Searches only the work-step positions directly below the main position and returns the
		/// first whose TechPosID matches, or null.
		/// </summary>
		public FertigungsauftragPosition FindFapByTechPosID(int TechPosID) 
		{
			foreach (FertigungsauftragPosition u in this.GetDirekteAGPositionen())
			{
				if (u.TechPosID == TechPosID)
				{
					return u;
				}
			}
			return null;
		}

		/// <summary>
		/// Alle Fertigungsauftragspositionen dieses Auftrages.
		/// Materialkomponenten und Arbeitsgänge und zukünftig auch Gemeinkosten!
		/// </summary>
		/// <returns>Liste mit Fertigungsauftragspositionen</returns>
		public ArrayList GetAllePositionen()
		{
			if (this.HauptPosition == null)
            {
                return new ArrayList();
            }
			// Returns whatever GetPositionen of the main position yields, materials and work steps
			// included.
			return this.HauptPosition.GetPositionen();
		}

		/// <summary>
		/// Typen is a list of FAPositionsTyp values that filters the positions returned, as in the
		/// call from Delete.
		/// </summary>
		public ArrayList GetAllePositionen(ArrayList Typen)
		{
			if (HauptPosition == null)
                return new ArrayList();
			else
				return HauptPosition.GetPositionen(Typen);
		}

		/// <summary>
		/// Alle Fertigungsauftragspositionen dieses Auftrages inclusive der Positionen die aus den
		/// Vorgaben von Technologien gelöscht worden sind.
		/// </summary>
		/// <returns>Liste an Fertigungsauftragspositionen</returns>
		public ArrayList GetAllePositionenInclGelöschte()
		{
			if (this.HauptPosition == null)
            {
                return new ArrayList();
            }
            return this.HauptPosition.GetPositionenInclGelöschte();
		}

		/// <summary>
		/// Arbeitsgangpositionen direkt unterhalb der Hauptposition
		/// </summary>
		/// <returns>Liste mit Arbeitsgangpositionen ( FertigungsauftragPosition )</returns>
		public ArrayList GetDirekteAGPositionen()
		{
			if (this.HauptPosition == null)
            {
				return new ArrayList();
            }
            // Returns the main position's UnterPositionen list as it is.
            return this.HauptPosition.UnterPositionen;
		}

		/// <summary>
		/// Daten der Dispo im Fertigungsauftrag hinterlegt Key:PositionID,
		/// Wert:Datum der DispoMaterialReseviert
		/// </summary>
		/// <returns></returns>
		public Hashtable GetDispositionsDaten()
		{
            // Maps each matposid to its earliest reserved date from lagerplanung for this order;
            // GROUP BY yields one row per position, and rows with a null date are left out of the
            // table.
            Hashtable Vergleich = new Hashtable();
            using (IDataReaderEx Reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT MIN(datetermin) AS datum, matposid FROM lagerplanung WHERE eplanungstyp=" + WaWi.Artikel.Lagerverwaltung.Lagerplanung.LagerplanungsTyp.Reserviert.ID + " AND fertigungsauftragid=" + this.ID + " GROUP BY matposid"))
            {
                while (Reader.Read())
                {
                    if (!Reader.IsDBNull("datum"))
                    {
                        Vergleich.Add(Reader.GetNullsafeInt("matposid"), Reader.GetDateTime("datum"));
                    }
                }
            }
			return Vergleich;
		}

		/// <summary>
		/// Gelöschte Arbeitsgangpositionen (Überbleibsel aus der Technologie)
		/// </summary>
		/// <returns>Liste mit gelöschten AGPositionen ( FertigungsuaftragPosition )</returns>
		public ArrayList GetGelöschteAGPositionen()
		{
			if (this.HauptPosition == null)
            {
				return new ArrayList();
            }
            // Returns the main position's hidden sub-positions, which hold the positions removed
            // from the technology defaults.
            return this.HauptPosition.VerdeckteUnterPositionen;
		}

		/// <summary>
		/// Alle Materialpositionen inclusieve der Materialpositionen die in Unteraufträgen
		/// enthalten oder nicht.
		/// </summary>
		/// <param name="AuchUnterauftrg"></param>
		/// <returns></returns>
		public ArrayList GetGesamtMaterial(bool AuchUnterauftrg)
		{
			// Walks each direct child of the main position and its positions; material is
			// collected, and when AuchUnterauftrg is set a technology position pulls in,
			// recursively, the material of every sub-order whose technology ID equals the
			// position's KomponentenID.
			ArrayList materialpositionen = new ArrayList();
			if (this.HauptPosition == null)
				return materialpositionen;
			foreach (FertigungsauftragPosition fap in this.HauptPosition.UnterPositionen)
			{
				foreach (FertigungsauftragPosition mp in fap.GetPositionen())
				{
					if (mp.Typ == FAPositionsTyp.Material)
                    {
						materialpositionen.Add(mp);
                    }
                    else if (AuchUnterauftrg && mp.Typ == FAPositionsTyp.Technologie && this.UnterAufträge != null)
					{
						foreach (Fertigungsauftrag unterfa in this.unterAufträge)
						{
							if (unterfa.Technologie.ID == mp.KomponentenID)
							{
								materialpositionen.AddRange(unterfa.GetGesamtMaterial(AuchUnterauftrg));
							}
						}
					}
				}
			}
			return materialpositionen;
		}

        public List<grobterminierungPosition> getGrobterminierungPosition()
        {
            // Rows are ordered by datestart and then by gtPositionid descending, and each row is
            // turned into an object from its ID alone.
            List<grobterminierungPosition> gtPos = new List<grobterminierungPosition>();
            using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT * FROM grobterminierungposition WHERE auftragid = "+
                    this.ID +" ORDER BY datestart, gtPositionid DESC"))
            {
                while (reader.Read())
                {
                    grobterminierungPosition gtPosi = new grobterminierungPosition(reader.GetInt32("gtPositionid"));
                    gtPos.Add(gtPosi);
                }
            }
            return gtPos;
        }

		/// <summary>
		/// Follows the root column upward by recursion; when root is not a valid ID, FA itself is
		/// the main order. For example C with root B, B with root A and A without a valid root
		/// gives Hauptfa = A. If no row is found Hauptfa stays as passed in.
		/// </summary>
		public void GetHauptFEA(Fertigungsauftrag FA, ref Fertigungsauftrag Hauptfa)
		{
			string xsql = "SELECT root AS AuftragID FROM Fertigungsauftrag WHERE AuftragID =" + FA.ID;

			Fertigungsauftrag XFA = null;
			using (IDataReaderEx dr = dbConn.getResultReaderEx(xsql))
			{
				while(dr.Read())
				{
					int AID = dr.GetNullsafeInt("AuftragID");
					if (DatensatzToolkit.IsValidID(AID))
					{
						XFA = new Fertigungsauftrag(AID);
						GetHauptFEA(XFA, ref Hauptfa);
					}
					else
					{
						Hauptfa = FA;
					}
				}
			}
		}
	}
}
